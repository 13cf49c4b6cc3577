// Stand-in for the engine's services: application, time, screen, input, saved preferences,
// device information, the log, scenes and the yield instructions of coroutines. The values that
// describe the device come from settings (environment variables) read when the host starts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsEditor = 7,
		Android = 11,
	}

	public static class Application
	{
		public static int targetFrameRate;

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static string persistentDataPath
		{
			get { return EngineLoop.DataPath; }
		}

		public static string temporaryCachePath
		{
			get { return Path.Combine(EngineLoop.DataPath, "cache"); }
		}

		public static void OpenURL(string url)
		{
			EngineLoop.OpenedURLs.Add(url);
			Debug.Log("OpenURL " + url);
		}

		public static void Quit()
		{
			EngineLoop.QuitRequested = true;
		}
	}

	public static class Time
	{
		public const float FrameStep = 1f / 60f;
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }

		public static float deltaTime
		{
			get { return FrameStep * timeScale; }
		}

		public static float unscaledDeltaTime
		{
			get { return FrameStep; }
		}
	}

	public static class Screen
	{
		public static int width { get { return EngineLoop.ScreenWidth; } }
		public static int height { get { return EngineLoop.ScreenHeight; } }
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}

	// What the host set for this frame: the pointer and the keys.
	public static class Input
	{
		public static bool multiTouchEnabled;
		internal static Vector3 pointer;
		internal static bool held;
		internal static bool pressed;
		internal static bool released;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition
		{
			get { return pointer; }
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && pressed;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && held;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && released;
		}

		public static bool GetKey(KeyCode key)
		{
			return keys.Contains(key);
		}
	}

	// Kept in a file in the data folder, so that a second start finds what the first one saved.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath
		{
			get { return Path.Combine(EngineLoop.DataPath, "PlayerPrefs.json"); }
		}

		static Dictionary<string, string> Values
		{
			get {
				if(values == null) {
					values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		internal static void Forget()
		{
			values = null;
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			Directory.CreateDirectory(EngineLoop.DataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}

		public static string GetString(string key)
		{
			return Values.TryGetValue(key, out string v) ? v : string.Empty;
		}

		public static float GetFloat(string key)
		{
			return Values.TryGetValue(key, out string v) ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : 0f;
		}

		public static int GetInt(string key)
		{
			return Values.TryGetValue(key, out string v) ? int.Parse(v) : 0;
		}

		public static void SetString(string key, string value)
		{
			Set(key, value ?? string.Empty);
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value.ToString());
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return EngineLoop.Setting("GAME_DEVICE_MODEL", "Stand-in Phone"); } }
		public static string operatingSystem { get { return "Android OS 7.0 / API-24"; } }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			EngineLoop.Log?.WriteLine(message);
		}

		public static void LogError(object message)
		{
			EngineLoop.Log?.WriteLine("ERROR " + message);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal bool finished;
	}

	// Runs one coroutine: nested enumerators, waits for seconds of scaled time, a WWW or an
	// asynchronous operation until it is done.
	internal sealed class CoroutineRunner
	{
		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly Coroutine handle = new Coroutine();
		object waiting;
		float waitUntil;

		public CoroutineRunner(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		bool Ready()
		{
			switch(waiting) {
			case WaitForSeconds _:
				return Time.time >= waitUntil;
			case WWW www:
				return www.isDone;
			case AsyncOperation operation:
				return operation.isDone;
			case Coroutine other:
				return other.finished;
			default:
				return true;
			}
		}

		// Runs the coroutine until its next yield; false once it has ended.
		public bool Step()
		{
			if(handle.finished) return false;
			if(!Ready()) return true;
			waiting = null;
			while(stack.Count > 0) {
				IEnumerator top = stack.Peek();
				if(!top.MoveNext()) {
					stack.Pop();
					continue;
				}
				object current = top.Current;
				if(current is IEnumerator nested) {
					stack.Push(nested);
					continue;
				}
				waiting = current;
				if(current is WaitForSeconds wait) waitUntil = Time.time + wait.seconds;
				return true;
			}
			handle.finished = true;
			return false;
		}

		public bool Alive
		{
			get { return owner != null && owner.gameObject.activeInHierarchy; }
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			EngineLoop.PendingScene = sceneName;
		}
	}
}
