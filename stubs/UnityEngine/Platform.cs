// Stand-in for the Unity engine's platform services: Input, Time, Screen, Application, Debug,
// PlayerPrefs, Resources, Handheld, SceneManager, Social and the Android activity bridge
// (AndroidJavaClass, AndroidJavaObject). Not Unity: the host presses the pointer and keys, and what
// would leave the game (URLs, quitting, scene loads, activity calls) is recorded and printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum KeyCode { None, Escape, J }

	public static class Input
	{
		static readonly Queue<(char kind, Vector3 point)> pointer = new Queue<(char, Vector3)>();
		static readonly List<KeyCode> pressedKeys = new List<KeyCode>(), releasedKeys = new List<KeyCode>();
		static bool down, up, held;

		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		public static bool GetKeyUp(KeyCode key) => releasedKeys.Contains(key);

		/// <summary>Host side: the pointer goes down at a screen point in the next frame that has
		/// no earlier pointer event to take.</summary>
		public static void Press(Vector3 screenPoint) { pointer.Enqueue(('d', screenPoint)); }

		/// <summary>Host side: the held pointer moves to a screen point.</summary>
		public static void Move(Vector3 screenPoint) { pointer.Enqueue(('m', screenPoint)); }

		/// <summary>Host side: the pointer comes up at a screen point.</summary>
		public static void Release(Vector3 screenPoint) { pointer.Enqueue(('u', screenPoint)); }

		/// <summary>Host side: a key is pressed and released; GetKeyUp sees it in the next frame.</summary>
		public static void PressKey(KeyCode key) { pressedKeys.Add(key); }

		internal static void BeginFrame()
		{
			releasedKeys.AddRange(pressedKeys);
			pressedKeys.Clear();
			if (pointer.Count > 0)
			{
				(char kind, Vector3 point) = pointer.Dequeue();
				mousePosition = point;
				down = kind == 'd';
				up = kind == 'u';
				held = kind == 'd' || (kind == 'm' && held);
			}
		}

		internal static void EndFrame()
		{
			down = up = false;
			releasedKeys.Clear();
		}

		internal static void Clear()
		{
			pointer.Clear();
			pressedKeys.Clear();
			EndFrame();
			held = false;
		}
	}

	public static class Time
	{
		/// <summary>The frame's length times timeScale.</summary>
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1080;
		public static int height { get; private set; } = 1920;
		public static int sleepTimeout { get; set; }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Application
	{
		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Hangman");

		/// <summary>Recorded for the host: every URL opened.</summary>
		public static readonly List<string> openedURLs = new List<string>();
		/// <summary>Recorded for the host: Quit was called.</summary>
		public static bool quitRequested;

		/// <summary>This is the Android player, so the scripts' activity calls run.</summary>
		public static bool isEditor => false;

		/// <summary>The host may point it elsewhere (tests use a temporary folder); PlayerPrefs
		/// are kept there.</summary>
		public static string persistentDataPath
		{
			get => dataPath;
			set
			{
				dataPath = value;
				PlayerPrefs.Reload();
			}
		}

		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
			Console.Error.WriteLine("[OpenURL] " + url);
		}

		public static void Quit()
		{
			quitRequested = true;
			Console.Error.WriteLine("[Quit]");
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	/// <summary>Ints, floats and strings, kept in PlayerPrefs.json under persistentDataPath so they
	/// survive a restart.</summary>
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;

		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		static Store Prefs
		{
			get
			{
				if (store == null)
				{
					store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
				}
				return store;
			}
		}

		internal static void Reload() { store = null; }

		static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}

		public static int GetInt(string key, int defaultValue = 0) => Prefs.ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Prefs.floats.TryGetValue(key, out float v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Prefs.strings.TryGetValue(key, out string v) ? v : defaultValue;

		public static void SetInt(string key, int value)
		{
			Remove(key);
			Prefs.ints[key] = value;
			Save();
		}

		public static void SetFloat(string key, float value)
		{
			Remove(key);
			Prefs.floats[key] = value;
			Save();
		}

		public static void SetString(string key, string value)
		{
			Remove(key);
			Prefs.strings[key] = value;
			Save();
		}

		public static bool HasKey(string key) => Prefs.ints.ContainsKey(key) || Prefs.floats.ContainsKey(key) || Prefs.strings.ContainsKey(key);

		public static void DeleteKey(string key)
		{
			Remove(key);
			Save();
		}

		static void Remove(string key)
		{
			Prefs.ints.Remove(key);
			Prefs.floats.Remove(key);
			Prefs.strings.Remove(key);
		}

		public static void DeleteAll()
		{
			store = new Store();
			Save();
		}
	}

	public class TextAsset : Object
	{
		public string text { get; }

		public TextAsset(string text) { this.text = text; }

		public override string ToString() => text;
	}

	public static class Resources
	{
		/// <summary>The text of Resources/&lt;path&gt;.&lt;any extension&gt; beside the program, or
		/// null.</summary>
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(folder))
			{
				return null;
			}
			string[] files = Directory.GetFiles(folder, Path.GetFileName(path) + ".*");
			return files.Length == 0 ? null : new TextAsset(File.ReadAllText(files[0]));
		}
	}

	public static class Handheld
	{
		public static void Vibrate() { Console.Error.WriteLine("[Vibrate]"); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	/// <summary>The Android activity: every call is recorded and printed, and answers nothing.
	/// Its answers come back as messages the host sends with GameObject.SendMessage.</summary>
	public class AndroidJavaObject : IDisposable
	{
		/// <summary>Recorded for the host: "Method(arg, arg)" for each call, in order.</summary>
		public static readonly List<string> calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args) { }

		public T GetStatic<T>(string fieldName) where T : class =>
			fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject) ? new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity") as T : null;

		public void Call(string methodName, params object[] args)
		{
			string call = methodName + "(" + string.Join(", ", args) + ")";
			calls.Add(call);
			Console.Error.WriteLine("[activity] " + call);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class Social
	{
		public static SocialPlatforms.ISocialPlatform Active { get; set; }

		public static SocialPlatforms.ILocalUser localUser => Active.localUser;

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) =>
			Active.ReportProgress(achievementID, progress, callback);

		public static void ReportScore(long score, string board, Action<bool> callback) =>
			Active.ReportScore(score, board, callback);
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Recorded for the host: every scene asked for.</summary>
		public static readonly List<string> loadedScenes = new List<string>();

		public static void LoadScene(string sceneName)
		{
			loadedScenes.Add(sceneName);
			Console.Error.WriteLine("[LoadScene] " + sceneName);
		}
	}
}
