// Stand-in for Unity's UI and rendering components (UnityEngine.UI, UnityEngine.Events,
// CanvasGroup, MeshRenderer, Material, Sprite, Gizmos): they hold what they show; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> m_Listeners = new List<UnityAction>();

		public void AddListener(UnityAction i_Call) { m_Listeners.Add(i_Call); }

		public void RemoveListener(UnityAction i_Call) { m_Listeners.Remove(i_Call); }

		public void RemoveAllListeners() { m_Listeners.Clear(); }

		/// <summary>
		/// Only listeners added by AddListener exist here; Unity's UnityEvent also calls persistent
		/// listeners set up in the Inspector.
		/// </summary>
		public void Invoke()
		{
			foreach (UnityAction call in m_Listeners.ToArray())
				call();
		}
	}
}

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public UnityEvent onClick { get; } = new UnityEvent();
	}

	public class Text : Behaviour
	{
		public string text { get; set; }
	}

	public class Image : Behaviour
	{
		public Sprite sprite { get; set; }

		public Color color { get; set; } = Color.white;

		public float fillAmount { get; set; } = 1;
	}
}

namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1;

		public bool interactable { get; set; } = true;
	}

	public class MeshRenderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

		public void SetColor(string i_Name, Color i_Color) { m_Colors[i_Name] = i_Color; }
	}

	public class Sprite : Object
	{
	}

	public static class Gizmos
	{
		/// <summary>
		/// Draws nothing: there is no scene view.
		/// </summary>
		public static void DrawSphere(Vector3 i_Center, float i_Radius)
		{
		}
	}
}
