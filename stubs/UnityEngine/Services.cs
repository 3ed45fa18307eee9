// Stand-in for Unity's engine services: Time, Debug, PlayerPrefs (kept in a file), Resources
// (objects the host registered), AsyncOperation, Application, SceneManager, Input, JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
	/// <summary>Game time: one fixed step per frame, scaled by timeScale.</summary>
	public static class Time
	{
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Unity measures the real elapsed time here. This stub always reports one fixed step,
		/// whatever timeScale is.
		/// </summary>
		public static float unscaledDeltaTime { get { return fixedDeltaTime; } }
		public static float time { get; private set; }
		public static float fixedTime { get { return time; } }
		/// <summary>
		/// Same value as time in this stub, while Unity counts it from the latest scene load.
		/// </summary>
		public static float timeSinceLevelLoad { get { return time; } }
		/// <summary>
		/// Advanced by one fixed step per frame in advance(), not by wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static float unscaledTime { get { return realtimeSinceStartup; } }
		public static int frameCount { get; private set; }

		internal static void advance()
		{
			deltaTime = fixedDeltaTime * timeScale;
			time += deltaTime;
			realtimeSinceStartup += fixedDeltaTime;
			frameCount++;
		}
		internal static void reset()
		{
			timeScale = 1f;
			deltaTime = 0;
			time = 0;
			realtimeSinceStartup = 0;
			frameCount = 0;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception ex) { Console.Error.WriteLine(ex); }
	}

	/// <summary>Saved values, kept in memory and written to a file under persistentDataPath by Save().</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, object> store
		{
			get
			{
				if (values == null) {
					values = new Dictionary<string, object>();
					if (File.Exists(file))
						foreach (var pair in JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file)))
							values[pair.Key] = pair.Value is long l ? (int)l : pair.Value is double d ? (float)d : pair.Value;
				}
				return values;
			}
		}

		public static void SetInt(string key, int value) { store[key] = value; }
		public static void SetFloat(string key, float value) { store[key] = value; }
		public static void SetString(string key, string value) { store[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { object v; return store.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { object v; return store.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return store.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return store.ContainsKey(key); }
		/// <summary>The stored value of any type, or null.</summary>
		public static object get(string key) { object v; return store.TryGetValue(key, out v) ? v : null; }
		public static void DeleteKey(string key) { store.Remove(key); }
		public static void DeleteAll() { values = new Dictionary<string, object>(); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(file, JsonConvert.SerializeObject(store));
		}
		/// <summary>Forgets the in-memory values, so the next read loads the file again.</summary>
		public static void reload() { values = null; }
	}

	/// <summary>Assets by path, as the host registered them (an object, or a builder run on first load).</summary>
	public static class Resources
	{
		static Dictionary<string, Func<Object>> builders = new Dictionary<string, Func<Object>>();
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static void register(string path, Func<Object> builder) { builders[path] = builder; loaded.Remove(path); }
		internal static void clearCache() { loaded.Clear(); }

		public static Object Load(string path)
		{
			Object asset;
			if (loaded.TryGetValue(path, out asset) && asset != null)
				return asset;
			Func<Object> builder;
			if (!builders.TryGetValue(path, out builder))
				return null;
			Engine.build(() => {
				asset = builder();
				if (asset is GameObject go)
					Engine.makeAsset(go);
			});
			loaded[path] = asset;
			return asset;
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		/// <summary>
		/// Loads at once and returns a finished request, where Unity loads over later frames.
		/// </summary>
		public static ResourceRequest LoadAsync(string path) { return new ResourceRequest { asset = Load(path), isDone = true, progress = 1f }; }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path); }
		/// <summary>
		/// Unlike Unity, unloads nothing: the cache of loaded assets is kept.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		bool done;
		float doneFraction;
		public virtual bool isDone { get { return done; } internal set { done = value; } }
		public virtual float progress { get { return doneFraction; } internal set { doneFraction = value; } }
		public bool allowSceneActivation { get; set; } = true;
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor, OSXEditor, LinuxPlayer, WindowsPlayer }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string version = "1.0";
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
		public static string streamingAssetsPath = Path.Combine(Path.GetTempPath(), "game-streaming");
		public static int targetFrameRate = -1;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>The addresses opened with OpenURL, newest last.</summary>
		public static List<string> openedUrls = new List<string>();
		public static void OpenURL(string url) { openedUrls.Add(url); Debug.Log("Open URL " + url); }
		/// <summary>
		/// Only saves PlayerPrefs; unlike Unity, the program keeps running.
		/// </summary>
		public static void Quit() { PlayerPrefs.Save(); }
	}

	/// <summary>Keys the host pressed and touches it made this frame.</summary>
	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), releasing = new HashSet<KeyCode>();
		static List<Touch> touches = new List<Touch>();
		public static Vector3 acceleration;

		/// <summary>Presses a key during the next frame; it is released the frame after.</summary>
		public static void press(KeyCode key) { down.Add(key); held.Add(key); releasing.Add(key); }
		/// <summary>Holds a key down from the next frame until released.</summary>
		public static void hold(KeyCode key) { down.Add(key); held.Add(key); }
		/// <summary>Releases a held key during the next frame.</summary>
		public static void release(KeyCode key) { held.Remove(key); up.Add(key); }
		/// <summary>A touch seen during the next frame.</summary>
		public static void touch(TouchPhase phase, Vector2 position) { touches.Add(new Touch { phase = phase, position = position }); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		internal static void endFrame()
		{
			down.Clear();
			up.Clear();
			touches.Clear();
			foreach (KeyCode key in releasing)
				release(key);
			releasing.Clear();
		}
		internal static void reset() { endFrame(); up.Clear(); held.Clear(); acceleration = Vector3.zero; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None, Space, Escape, Return, KeypadEnter, LeftArrow, RightArrow, UpArrow, DownArrow, A, C, D, P,
		Alpha1, Alpha2, Alpha3, Keypad1, Keypad2, Keypad3, Joystick1Button1, Joystick1Button2, Joystick1Button3
	}

	/// <summary>JSON of an object's public fields, handed on to Newtonsoft.Json.</summary>
	public static class JsonUtility
	{
		/// <summary>
		/// Newtonsoft.Json also writes public properties and skips private [SerializeField] fields,
		/// the reverse of Unity's JsonUtility.
		/// </summary>
		public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj); }
		public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public bool isLoaded { get { return true; } }
	}

	public enum LoadSceneMode { Single, Additive }

	/// <summary>Loads scenes at the end of the frame through the host's builders.</summary>
	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
		public static void LoadScene(string sceneName) { Engine.requestScene(sceneName); }
		/// <summary>
		/// The mode is ignored, so an additive load makes the same request as a single one, unlike
		/// Unity, which keeps the current scene.
		/// </summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.requestScene(sceneName); }
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation { sceneName = sceneName, progress = 0.9f };
			Engine.requestScene(op);
			return op;
		}
	}
}
