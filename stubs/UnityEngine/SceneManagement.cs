// Stand-in for Unity's scene management. A scene here holds no objects (the host builds them):
// loading marks it loaded at once, unloading marks it unloaded.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AsyncOperation
	{
		/// <summary>
		/// Loads here finish at once.
		/// </summary>
		public bool isDone { get { return true; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }

		public bool IsValid() { return name != null; }
	}

	public static class SceneManager
	{
		internal static readonly List<string> s_Loaded = new List<string>();
		static string s_ActiveScene;

		public static void LoadScene(string i_SceneName, LoadSceneMode i_Mode)
		{
			if (!s_Loaded.Contains(i_SceneName))
				s_Loaded.Add(i_SceneName);
		}

		public static AsyncOperation LoadSceneAsync(string i_SceneName, LoadSceneMode i_Mode)
		{
			LoadScene(i_SceneName, i_Mode);
			return new AsyncOperation();
		}

		public static AsyncOperation UnloadSceneAsync(string i_SceneName)
		{
			s_Loaded.Remove(i_SceneName);
			return new AsyncOperation();
		}

		/// <summary>
		/// The loaded scene of that name, else an invalid one.
		/// </summary>
		public static Scene GetSceneByName(string i_SceneName)
		{
			return s_Loaded.Contains(i_SceneName) ? new Scene { name = i_SceneName } : default;
		}

		public static bool SetActiveScene(Scene i_Scene)
		{
			if (!i_Scene.IsValid())
				return false;
			s_ActiveScene = i_Scene.name;
			return true;
		}

		public static Scene GetActiveScene() { return GetSceneByName(s_ActiveScene); }
	}
}
