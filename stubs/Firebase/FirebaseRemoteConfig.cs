// Stand-in for the Firebase Remote Config service. Its server is a dictionary that the host or a
// test fills, null while unreachable; a fetch calls back from a worker thread, as the real one
// does, before it returns.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Firebase.RemoteConfig
{
	public static class FirebaseRemoteConfig
	{
		static readonly Dictionary<string, object> s_Defaults = new Dictionary<string, object>();
		static readonly Dictionary<string, object> s_Activated = new Dictionary<string, object>();

		/// <summary>
		/// Host side: the server's values, null while the server cannot be reached.
		/// </summary>
		public static Dictionary<string, object> Server;

		public static void SetDefaults(IDictionary<string, object> i_Defaults)
		{
			s_Defaults.Clear();
			foreach (KeyValuePair<string, object> value in i_Defaults)
				s_Defaults[value.Key] = value.Value;
		}

		/// <summary>
		/// Fetches the server's values and activates them: true when the server answered, else
		/// false with nothing changed.
		/// </summary>
		public static void FetchAndActivate(TimeSpan i_CacheExpiration, Action<bool> i_OnCompleted)
		{
			Thread worker = new Thread(() =>
			{
				Dictionary<string, object> server = Server;
				if (server != null)
				{
					s_Activated.Clear();
					foreach (KeyValuePair<string, object> value in server)
						s_Activated[value.Key] = value.Value;
				}
				i_OnCompleted(server != null);
			});
			worker.Start();
			worker.Join();
		}

		/// <summary>
		/// The activated value, else the default; null when neither is set.
		/// </summary>
		public static object GetValue(string i_Key)
		{
			return s_Activated.TryGetValue(i_Key, out object value) || s_Defaults.TryGetValue(i_Key, out value) ? value : null;
		}

		internal static void Reset()
		{
			Server = null;
			s_Defaults.Clear();
			s_Activated.Clear();
		}
	}
}
