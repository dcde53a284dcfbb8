// Stand-in for the Unity player loop and its static services (Time, Input, Debug, Application,
// Resources, coroutines and Invoke). Engine is the host side, not Unity's API: it steps frames,
// sets the mouse and resets all stand-in state for tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal sealed class Routine
		{
			public MonoBehaviour Owner;
			public IEnumerator Steps;
			public int ResumeFrame;
			public double ResumeTime;
		}

		internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<(MonoBehaviour Owner, string Method, double Due)> s_Invokes = new List<(MonoBehaviour, string, double)>();
		static readonly List<Routine> s_Routines = new List<Routine>();
		internal static int s_Frame;

		/// <summary>
		/// Set by Application.Quit; Run stops there.
		/// </summary>
		public static bool HasQuit { get; internal set; }

		internal static IEnumerable<T> LiveComponents<T>()
		{
			return s_GameObjects.ToArray().Where(gameObject => gameObject.activeInHierarchy).SelectMany(gameObject => gameObject.m_Components).OfType<T>();
		}

		/// <summary>
		/// One frame: Start for the new behaviours, Update, then the coroutines and Invokes due.
		/// </summary>
		public static void Step(float i_DeltaTime)
		{
			s_Frame++;
			Time.unscaledDeltaTime = i_DeltaTime;
			Time.deltaTime = i_DeltaTime * Time.timeScale;
			Time.s_Time += Time.deltaTime;
			RemoteSettings.OnFrame(s_Frame);
			s_Behaviours.RemoveAll(behaviour => behaviour == null);
			foreach (MonoBehaviour behaviour in s_Behaviours.ToArray().Where(behaviour => behaviour.IsRunning && !behaviour.m_IsStarted))
			{
				behaviour.m_IsStarted = true;
				behaviour.SendMessage("Start");
			}
			foreach (MonoBehaviour behaviour in s_Behaviours.ToArray().Where(behaviour => behaviour.IsRunning && behaviour.m_IsStarted))
				behaviour.SendMessage("Update");
			foreach (Routine routine in s_Routines.ToArray())
			{
				if (routine.Owner == null || !routine.Owner.gameObject.activeInHierarchy)
					s_Routines.Remove(routine);
				else if (s_Frame >= routine.ResumeFrame && Time.s_Time >= routine.ResumeTime)
					Resume(routine);
			}
			foreach (var invoke in s_Invokes.ToArray().Where(invoke => Time.s_Time >= invoke.Due))
			{
				s_Invokes.Remove(invoke);
				if (invoke.Owner != null)
					invoke.Owner.SendMessage(invoke.Method);
			}
			Input.s_WasHeld = Input.s_IsHeld;
		}

		/// <summary>
		/// Frames of 1/60 s for that long, or until the application quits.
		/// </summary>
		public static void Run(float i_Seconds)
		{
			for (int frame = 0; frame < Math.Round(i_Seconds * 60) && !HasQuit; frame++)
				Step(1f / 60);
		}

		public static void SetMouse(Vector3 i_Position, bool i_IsHeld)
		{
			Input.mousePosition = i_Position;
			Input.s_IsHeld = i_IsHeld;
		}

		/// <summary>
		/// Destroys every object and loaded asset and clears all stand-in state.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject gameObject in s_GameObjects.Where(gameObject => gameObject.transform.parent == null).ToArray())
				Object.Destroy(gameObject);
			s_GameObjects.Clear();
			s_Behaviours.Clear();
			s_Invokes.Clear();
			s_Routines.Clear();
			s_Frame = 0;
			HasQuit = false;
			Time.s_Time = 0;
			Time.timeScale = 1;
			Input.s_IsHeld = Input.s_WasHeld = false;
			Resources.Unload();
			SceneManager.s_Loaded.Clear();
			RemoteSettings.Reset();
			LayerMask.s_UserLayers.Clear();
			Firebase.RemoteConfig.FirebaseRemoteConfig.Reset();
			DG.Tweening.DOTween.KillAll();
		}

		internal static void Resume(Routine i_Routine)
		{
			s_Routines.Remove(i_Routine);
			try
			{
				if (!i_Routine.Steps.MoveNext())
					return;
			}
			catch (Exception exception)
			{
				Debug.LogError(exception);
				return;
			}
			i_Routine.ResumeFrame = s_Frame + 1;
			// Any yielded value other than WaitForSeconds waits just one frame, so a yielded
			// coroutine is not waited for, unlike in Unity.
			i_Routine.ResumeTime = i_Routine.Steps.Current is WaitForSeconds wait ? Time.s_Time + wait.m_Seconds : 0;
			s_Routines.Add(i_Routine);
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float i_Seconds) { m_Seconds = i_Seconds; }
	}

	public static class Time
	{
		internal static double s_Time;

		public static float time { get { return (float)s_Time; } }

		public static float deltaTime { get; internal set; }

		public static float unscaledDeltaTime { get; internal set; }

		/// <summary>
		/// Fixed at 0.02 and read-only here; Unity's fixedDeltaTime can be set.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }

		public static float timeScale { get; set; } = 1;
	}

	public static class Input
	{
		internal static bool s_IsHeld;
		internal static bool s_WasHeld;

		public static Vector3 mousePosition { get; internal set; }

		/// <summary>
		/// Only button 0 is ever held here; other buttons always read false, unlike in Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int i_Button) { return i_Button == 0 && s_IsHeld && !s_WasHeld; }

		public static bool GetMouseButton(int i_Button) { return i_Button == 0 && s_IsHeld; }

		public static bool GetMouseButtonUp(int i_Button) { return i_Button == 0 && !s_IsHeld && s_WasHeld; }
	}

	public static class Debug
	{
		public static void Log(object i_Message) { Console.WriteLine(i_Message); }

		public static void LogError(object i_Message) { Console.WriteLine("Error: " + i_Message); }

		public static void LogErrorFormat(string i_Format, params object[] i_Args) { LogError(string.Format(i_Format, i_Args)); }
	}

	public static class Application
	{
		/// <summary>
		/// The project's assets folder, set by the host.
		/// </summary>
		public static string dataPath { get; set; }

		/// <summary>
		/// Prints the URL instead of opening it, unlike Unity.
		/// </summary>
		public static void OpenURL(string i_Url) { Console.WriteLine("OpenURL: " + i_Url); }

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Engine.HasQuit = true;
		}
	}

	/// <summary>
	/// An asset is &lt;dataPath&gt;/Resources/&lt;path&gt;.json, read into a new object's public fields.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
		static readonly JsonSerializerOptions s_JsonOptions = new JsonSerializerOptions { IncludeFields = true };

		public static T Load<T>(string i_Path) where T : Object
		{
			if (!s_Loaded.TryGetValue(i_Path, out Object asset))
			{
				string file = Path.Combine(Application.dataPath, "Resources", i_Path + ".json");
				if (!File.Exists(file))
					return null;
				asset = Object.Create(typeof(T));
				asset.name = Path.GetFileName(i_Path);
				using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file)))
				{
					foreach (JsonProperty property in document.RootElement.EnumerateObject())
					{
						FieldInfo field = typeof(T).GetField(property.Name);
						field?.SetValue(asset, property.Value.Deserialize(field.FieldType, s_JsonOptions));
					}
				}
				s_Loaded[i_Path] = asset;
			}
			// The cache is keyed by path alone, so a path first loaded as another type gives null,
			// whereas Unity looks for an asset of type T at that path.
			return asset as T;
		}

		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			IEnumerable<Object> live = Engine.s_GameObjects.Concat<Object>(Engine.s_GameObjects.SelectMany(gameObject => gameObject.m_Components));
			return s_Loaded.Values.Concat(live).OfType<T>().ToArray();
		}

		internal static void Unload()
		{
			foreach (Object asset in s_Loaded.Values)
				asset.m_IsDestroyed = true;
			s_Loaded.Clear();
		}
	}
}
