// Stand-in for Unity's script attributes and serialization callback interface. Only
// RequireComponent and SerializeField are read here (by AddComponent); the rest shape Unity's
// inspector.
using System;

namespace UnityEngine
{
	public class SerializeField : Attribute { }

	public class HideInInspector : Attribute { }

	public class MultilineAttribute : Attribute { }

	public class HeaderAttribute : Attribute { public HeaderAttribute(string i_Header) { } }

	public class TooltipAttribute : Attribute { public TooltipAttribute(string i_Tooltip) { } }

	public class RangeAttribute : Attribute { public RangeAttribute(float i_Min, float i_Max) { } }

	public class ContextMenu : Attribute { public ContextMenu(string i_ItemName) { } }

	public class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type m_Type;

		public RequireComponent(Type i_Type) { m_Type = i_Type; }
	}

	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();

		void OnAfterDeserialize();
	}
}
