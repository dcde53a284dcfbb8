// Stand-in for Odin Inspector's attributes and types (Sirenix.OdinInspector,
// Sirenix.Serialization). The attributes only shape the editor's inspector; nothing reads them here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sirenix.OdinInspector
{
	public enum InfoMessageType { None, Info, Warning, Error }

	public enum InlineEditorObjectFieldModes { Boxed, Foldout, Hidden, CompletelyHidden }

	public class ValueDropdownAttribute : Attribute { public ValueDropdownAttribute(string i_ValuesGetter) { } }

	public class OnValueChangedAttribute : Attribute { public OnValueChangedAttribute(string i_Action, bool i_IncludeChildren = false) { } }

	public class ButtonAttribute : Attribute { public ButtonAttribute(string i_Name = null) { } }

	public class ShowInInspectorAttribute : Attribute { }

	public class ReadOnlyAttribute : Attribute { }

	public class HideLabelAttribute : Attribute { }

	public class HideReferenceObjectPickerAttribute : Attribute { }

	public class TabGroupAttribute : Attribute { public TabGroupAttribute(string i_Tab) { } }

	public class TitleAttribute : Attribute { public TitleAttribute(string i_Title) { } }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class InlineButtonAttribute : Attribute { public InlineButtonAttribute(string i_Action, string i_Label = null) { } }

	public class InfoBoxAttribute : Attribute
	{
		public InfoBoxAttribute(string i_Message, string i_VisibleIf = null) { }

		public InfoMessageType InfoMessageType { get; set; }
	}

	public class LabelTextAttribute : Attribute { public LabelTextAttribute(string i_Text) { } }

	public class PropertyOrderAttribute : Attribute { public PropertyOrderAttribute(float i_Order) { } }

	public class InlineEditorAttribute : Attribute { public InlineEditorObjectFieldModes ObjectFieldMode { get; set; } }

	public class HorizontalGroupAttribute : Attribute
	{
		public HorizontalGroupAttribute(string i_Group, float i_Width = 0) { }

		public string Title { get; set; }
	}

	public class BoxGroupAttribute : Attribute { public BoxGroupAttribute(string i_Group) { } }

	/// <summary>
	/// A plain MonoBehaviour here; Odin's version also serializes fields Unity cannot, such as
	/// dictionaries.
	/// </summary>
	public class SerializedMonoBehaviour : MonoBehaviour
	{
	}

	/// <summary>
	/// A list of plain values here; Odin's is a list of items that pair each value with its display
	/// text.
	/// </summary>
	public class ValueDropdownList<T> : List<T>
	{
	}
}

namespace Sirenix.Serialization
{
	public class OdinSerializeAttribute : Attribute { }
}
