// Stand-in for Unity's remote settings service. Its server is a dictionary that the host or a test
// fills, null while unreachable. It fetches once when the first frame runs and again on
// ForceUpdate; a fetch completes on the next frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public static class RemoteSettings
	{
		static Dictionary<string, object> s_Values = new Dictionary<string, object>();
		static int s_CompletionFrame;

		/// <summary>
		/// Host side: the server's settings, null while the server cannot be reached.
		/// </summary>
		public static Dictionary<string, object> Server;

		public static event Action<bool, bool, int> Completed;

		public static void ForceUpdate() { s_CompletionFrame = Engine.s_Frame + 1; }

		public static bool GetBool(string i_Key, bool i_DefaultValue) { return Get(i_Key, i_DefaultValue); }

		public static int GetInt(string i_Key, int i_DefaultValue) { return Get(i_Key, i_DefaultValue); }

		public static string GetString(string i_Key, string i_DefaultValue) { return Get(i_Key, i_DefaultValue); }

		static T Get<T>(string i_Key, T i_DefaultValue)
		{
			return s_Values.TryGetValue(i_Key, out object value) ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture) : i_DefaultValue;
		}

		internal static void OnFrame(int i_Frame)
		{
			if (i_Frame == 1)
				s_CompletionFrame = 2;
			if (i_Frame != s_CompletionFrame)
				return;
			Dictionary<string, object> server = Server;
			if (server == null)
			{
				Completed?.Invoke(false, false, 0);
				return;
			}
			bool isChanged = s_Values.Count != server.Count || server.Any(setting => !s_Values.TryGetValue(setting.Key, out object value) || !Equals(value, setting.Value));
			s_Values = new Dictionary<string, object>(server);
			Completed?.Invoke(true, isChanged, 200);
		}

		internal static void Reset()
		{
			Server = null;
			Completed = null;
			s_Values = new Dictionary<string, object>();
			s_CompletionFrame = 0;
		}
	}
}
