// Stand-in for the Unity engine (UnityEngine): input, screen, application, time, log, saved preferences, web requests, social.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's input, screen, application, time, log, preferences, web and social classes
	/// over static state shared with Engine: the host fills the Input fields and calls EndFrame
	/// after each frame, Time is derived from Engine's frame counter, and Application and Social
	/// calls only log and leave flags or delayed callbacks for Engine.
	/// </summary>
	public enum KeyCode { Escape = 27 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		internal int fingerId;
		internal Touch(int fingerId, Vector2 position, TouchPhase phase) { this.fingerId = fingerId; this.position = position; this.phase = phase; }
		public Vector2 position { get; }
		public TouchPhase phase { get; }
	}

	// The state the host sets through Engine; the one-frame edges are cleared at the end of each frame.
	public static class Input
	{
		internal static Vector3 mouse;
		internal static bool button, buttonDown, buttonUp;
		internal static HashSet<string> keys = new HashSet<string>();
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static List<Touch> touchList = new List<Touch>();

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// The button argument is ignored, so every mouse button reads the same state, unlike
		/// Unity, which tracks buttons 0, 1 and 2 separately.
		/// </summary>
		public static bool GetMouseButton(int button) { return Input.button; }
		public static bool GetMouseButtonDown(int button) { return buttonDown; }
		public static bool GetMouseButtonUp(int button) { return buttonUp; }
		public static bool GetKey(string name) { return keys.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static Touch[] touches { get { return touchList.ToArray(); } }

		internal static void EndFrame()
		{
			buttonDown = buttonUp = false;
			pressed.Clear();
			touchList.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < touchList.Count; i++) touchList[i] = new Touch(touchList[i].fingerId, touchList[i].position, TouchPhase.Stationary);
		}

		internal static void Reset()
		{
			EndFrame();
			mouse = Vector3.zero;
			button = false;
			keys.Clear();
			touchList.Clear();
		}
	}

	public static class Screen
	{
		internal static int w = 800, h = 480;
		internal static float d;
		public static int width { get { return w; } }
		public static int height { get { return h; } }
		public static float dpi { get { return d; } }
	}

	public enum RuntimePlatform { WindowsPlayer, Android, IPhonePlayer, WP8Player }

	public static class Application
	{
		internal static RuntimePlatform m_Platform = RuntimePlatform.WindowsPlayer;
		internal static string m_DataPath = Path.Combine(Path.GetTempPath(), "engine-standin-data");
		public static RuntimePlatform platform { get { return m_Platform; } }
		public static string dataPath { get { return m_DataPath; } }
		/// <summary>
		/// Returns the same folder as dataPath, unlike Unity, where the two are separate locations.
		/// </summary>
		public static string persistentDataPath { get { return m_DataPath; } }

		public static void LoadLevel(string name)
		{
			Engine.Log("LoadLevel " + name);
			Engine.PendingLevel = name;
		}

		/// <summary>
		/// Only logs; unlike Unity, no browser is opened.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log("OpenURL " + url); }

		public static void Quit()
		{
			Engine.Log("Quit");
			// Only sets a flag for Engine; unlike Unity, the application does not exit here.
			Engine.QuitRequested = true;
		}
	}

	public static class Time
	{
		public static float time { get { return Engine.frame * Engine.FrameTime; } }
		public static float deltaTime { get { return Engine.FrameTime; } }
		public static float fixedDeltaTime { get { return Engine.FrameTime; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
	}

	// Kept in <persistentDataPath>/PlayerPrefs.txt, one "type<tab>key<tab>value" line each, written on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static string loadedFrom;

		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null && loadedFrom == File) return prefs;
				prefs = new Dictionary<string, object>();
				loadedFrom = File;
				if (System.IO.File.Exists(File))
					foreach (string line in System.IO.File.ReadAllLines(File))
					{
						string[] f = line.Split('\t');
						if (f.Length != 3) continue;
						string key = Unescape(f[1]), v = Unescape(f[2]);
						prefs[key] = f[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : f[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return prefs;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c; }
				b.Append(c);
			}
			return b.ToString();
		}

		/// <summary>
		/// Every set writes the whole file at once, unlike Unity, which keeps changes in memory
		/// until Save or a normal exit.
		/// </summary>
		static void Set(string key, object value) { Prefs[key] = value; Save(); }

		public static void Save()
		{
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> p in Prefs)
			{
				string type = p.Value is int ? "i" : p.Value is float ? "f" : "s";
				string v = p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(p.Value, CultureInfo.InvariantCulture);
				b.Append(type).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllText(File, b.ToString());
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
	}

	// A real HTTP GET run in the background; a coroutine that yields it resumes once it is done.
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		internal readonly Task task;
		string m_Text = "", m_Error;

		public WWW(string url) { task = Task.Run(() => Get(url)); }

		async Task Get(string url)
		{
			try
			{
				using (HttpResponseMessage r = await client.GetAsync(url, cancel.Token))
				{
					m_Text = await r.Content.ReadAsStringAsync();
					if (!r.IsSuccessStatusCode) m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_Error = e.Message;
			}
		}

		public bool isDone { get { return task.IsCompleted; } }
		public string text { get { return isDone ? m_Text : ""; } }
		public string error { get { return isDone ? m_Error : null; } }
		public void Dispose() { cancel.Cancel(); }
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	// A plain sign-in stand-in: the local user is signed in on the frame after asking. The achievements
	// reported are kept with the saved preferences, as the platform keeps them for its player.
	public static class Social
	{
		const string ReportedKey = "SocialReportedAchievements";

		class LocalUser : SocialPlatforms.ILocalUser
		{
			public void Authenticate(Action<bool> callback)
			{
				Engine.Log("Social Authenticate");
				Engine.Later(0, () => callback(true));
			}
		}

		class Achievement : SocialPlatforms.IAchievement
		{
		}

		public static SocialPlatforms.ILocalUser localUser { get; } = new LocalUser();

		static string[] Reported()
		{
			return PlayerPrefs.GetString(ReportedKey).Split('\n', StringSplitOptions.RemoveEmptyEntries);
		}

		public static void LoadAchievements(Action<SocialPlatforms.IAchievement[]> callback)
		{
			Engine.Log("Social LoadAchievements");
			Engine.Later(0, () => callback(Array.ConvertAll(Reported(), id => (SocialPlatforms.IAchievement)new Achievement())));
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Engine.Log("Social ReportProgress " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture));
			if (Array.IndexOf(Reported(), achievementID) < 0)
				PlayerPrefs.SetString(ReportedKey, PlayerPrefs.GetString(ReportedKey) + achievementID + "\n");
			if (callback != null) callback(true);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
	}

	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
}
