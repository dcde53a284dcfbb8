// Stand-in for Odin's Sirenix.Utilities: ForEach and GlobalConfig, whose Instance is the asset
// Resources.Load finds under the type's name, else a new instance, kept while it lives.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sirenix.Utilities
{
	public static class EnumerableExtensions
	{
		public static void ForEach<T>(this IEnumerable<T> i_Source, Action<T> i_Action)
		{
			foreach (T item in i_Source)
				i_Action(item);
		}
	}

	public class GlobalConfigAttribute : Attribute
	{
		public GlobalConfigAttribute(string i_AssetPath) { }

		public bool UseAsset { get; set; }
	}

	public class GlobalConfig<T> : ScriptableObject where T : GlobalConfig<T>
	{
		static T s_Instance;

		public static T Instance
		{
			get
			{
				if (s_Instance == null)
					s_Instance = Resources.Load<T>(typeof(T).Name) ?? CreateInstance<T>();
				return s_Instance;
			}
		}
	}
}
