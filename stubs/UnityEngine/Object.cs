// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject, Transform): a plain host that lets the project's scripts run
// outside Unity, with the messages Unity sends and the defaults its serializer gives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_IsDestroyed;

		public virtual string name { get; set; }

		public static bool operator ==(Object i_Left, Object i_Right)
		{
			bool isLeftNull = i_Left is null || i_Left.m_IsDestroyed;
			bool isRightNull = i_Right is null || i_Right.m_IsDestroyed;
			return isLeftNull || isRightNull ? isLeftNull && isRightNull : ReferenceEquals(i_Left, i_Right);
		}

		public static bool operator !=(Object i_Left, Object i_Right) { return !(i_Left == i_Right); }

		public override bool Equals(object i_Other) { return i_Other is Object other ? this == other : i_Other == null && this == null; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.LiveComponents<T>().FirstOrDefault();
		}

		/// <summary>
		/// Destruction takes effect at once here: the flag is set and, for a GameObject, OnDisable
		/// is sent and the object is detached. Unity instead defers destruction to the end of the
		/// frame and sends OnDestroy, which this stub never sends. A destroyed component also stays
		/// in its GameObject's list.
		/// </summary>
		public static void Destroy(Object i_Object)
		{
			if (i_Object == null)
				return;
			if (i_Object is GameObject gameObject)
			{
				if (gameObject.activeInHierarchy)
					gameObject.Activate(false);
				gameObject.MarkDestroyed();
				gameObject.transform.SetParent(null);
			}
			i_Object.m_IsDestroyed = true;
		}

		/// <summary>
		/// Creates an object as Unity's serializer does: a null public or [SerializeField] field of
		/// a [Serializable] class gets a new instance.
		/// </summary>
		internal static Object Create(Type i_Type)
		{
			Object created = (Object)Activator.CreateInstance(i_Type, true);
			for (Type type = i_Type; type != null; type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type fieldType = field.FieldType;
					bool isSerialized = field.IsPublic || field.IsDefined(typeof(SerializeField));
					if (isSerialized && field.GetValue(created) == null && fieldType.IsClass && !fieldType.IsAbstract && fieldType.IsDefined(typeof(SerializableAttribute), false)
						&& !typeof(Object).IsAssignableFrom(fieldType) && fieldType.GetConstructor(Type.EmptyTypes) != null)
						field.SetValue(created, Activator.CreateInstance(fieldType));
				}
			}
			return created;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		bool m_IsActiveSelf = true;

		public int layer;

		public Transform transform { get; }

		public GameObject(string i_Name)
		{
			name = i_Name;
			transform = (Transform)AddComponent(typeof(Transform));
			Engine.s_GameObjects.Add(this);
		}

		public bool activeSelf { get { return m_IsActiveSelf; } }

		public bool activeInHierarchy
		{
			get { return m_IsActiveSelf && !m_IsDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool i_Value)
		{
			bool wasActive = activeInHierarchy;
			m_IsActiveSelf = i_Value;
			if (wasActive != activeInHierarchy)
				Activate(!wasActive);
		}

		/// <summary>
		/// Sends Awake / OnEnable or OnDisable down the part of the hierarchy whose state changed.
		/// </summary>
		internal void Activate(bool i_IsActive)
		{
			foreach (MonoBehaviour behaviour in m_Components.OfType<MonoBehaviour>().ToArray())
				behaviour.Activate(i_IsActive);
			foreach (Transform child in transform.m_Children.ToArray())
			{
				if (child.gameObject.m_IsActiveSelf)
					child.gameObject.Activate(i_IsActive);
			}
		}

		internal void MarkDestroyed()
		{
			foreach (Transform child in transform.m_Children)
				child.gameObject.MarkDestroyed();
			foreach (Component component in m_Components)
				component.m_IsDestroyed = true;
			m_IsDestroyed = true;
			Engine.s_GameObjects.Remove(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type i_Type)
		{
			foreach (RequireComponent required in i_Type.GetCustomAttributes<RequireComponent>(true))
			{
				if (!m_Components.Any(required.m_Type.IsInstanceOfType))
					AddComponent(required.m_Type);
			}
			Component component = (Component)Create(i_Type);
			component.gameObject = this;
			m_Components.Add(component);
			if (component is MonoBehaviour behaviour && activeInHierarchy)
				behaviour.Activate(true);
			return component;
		}

		public T GetComponent<T>()
		{
			return m_Components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// This also searches inactive children, unlike Unity, whose GetComponentInChildren by
		/// default skips components on inactive GameObjects.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.childCount; i++)
				found = transform.GetChild(i).GetComponentInChildren<T>();
			return found;
		}
	}

	public class Behaviour : Component
	{
		bool m_IsEnabled = true;

		public bool enabled
		{
			get { return m_IsEnabled; }
			set
			{
				if (m_IsEnabled == value)
					return;
				m_IsEnabled = value;
				if (this is MonoBehaviour behaviour && behaviour.m_IsAwake && gameObject.activeInHierarchy)
					behaviour.SendMessage(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Messages = new Dictionary<(Type, string), MethodInfo[]>();
		internal bool m_IsAwake;
		internal bool m_IsStarted;

		internal bool IsRunning { get { return this != null && enabled && gameObject.activeInHierarchy; } }

		internal void Activate(bool i_IsActive)
		{
			if (i_IsActive && !m_IsAwake)
			{
				m_IsAwake = true;
				Engine.s_Behaviours.Add(this);
				SendMessage("Awake");
			}
			if (enabled && m_IsAwake)
				SendMessage(i_IsActive ? "OnEnable" : "OnDisable");
		}

		/// <summary>
		/// Calls every parameterless method of that name in the class and its bases, private ones
		/// too; an overridden one once. An exception is logged, as Unity does, and not thrown on.
		/// </summary>
		internal void SendMessage(string i_Name)
		{
			if (!s_Messages.TryGetValue((GetType(), i_Name), out MethodInfo[] methods))
			{
				List<MethodInfo> found = new List<MethodInfo>();
				for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
				{
					MethodInfo method = type.GetMethod(i_Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
					if (method != null && !found.Any(known => known.GetBaseDefinition() == method.GetBaseDefinition()))
						found.Insert(0, method);
				}
				s_Messages[(GetType(), i_Name)] = methods = found.ToArray();
			}
			foreach (MethodInfo method in methods)
			{
				try
				{
					method.Invoke(this, null);
				}
				catch (TargetInvocationException exception)
				{
					Debug.LogError(exception.InnerException);
				}
			}
		}

		/// <summary>
		/// Returns nothing, unlike Unity, which returns a Coroutine handle that StopCoroutine can
		/// take.
		/// </summary>
		public void StartCoroutine(IEnumerator i_Routine)
		{
			Engine.Resume(new Engine.Routine { Owner = this, Steps = i_Routine });
		}

		public void Invoke(string i_MethodName, float i_Time)
		{
			Engine.s_Invokes.Add((this, i_MethodName, Time.s_Time + i_Time));
		}

		public void CancelInvoke(string i_MethodName)
		{
			Engine.s_Invokes.RemoveAll(invoke => invoke.Owner == this && invoke.Method == i_MethodName);
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)Create(typeof(T));
		}
	}

	/// <summary>
	/// Positions only: the world position is the parent's plus the local one.
	/// </summary>
	public class Transform : Component
	{
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Transform parent { get; private set; }

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>
		/// World position here ignores the parents' scale and rotation, which Unity applies;
		/// localScale never affects it.
		/// </summary>
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild(int i_Index) { return m_Children[i_Index]; }

		public void SetParent(Transform i_Parent)
		{
			Vector3 worldPosition = position;
			bool wasActive = gameObject.activeInHierarchy;
			parent?.m_Children.Remove(this);
			parent = i_Parent;
			i_Parent?.m_Children.Add(this);
			position = worldPosition;
			if (wasActive != gameObject.activeInHierarchy)
				gameObject.Activate(!wasActive);
		}
	}
}
