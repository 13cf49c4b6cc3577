// The host side of the engine stand-in: the scene registry, the frame loop and the settings.
// A host (the player program or a test) registers a builder for each scene name, starts the
// first scene and runs frames; each frame finishes the network replies that are due, calls
// Start, FixedUpdate (a fixed step of 1/60 s of scaled time), Update, the coroutines and
// LateUpdate of every active script, advances the animators, then destroys what was destroyed
// (calling OnDestroy of the scripts that had awoken) and loads a requested scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class EngineLoop
	{
		static Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static List<GameObject> objects = new List<GameObject>();
		static Dictionary<string, List<GameObject>> byName = new Dictionary<string, List<GameObject>>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Object> destroyQueue = new List<Object>();
		static Dictionary<string, Type> types = new Dictionary<string, Type>();
		static float fixedTime;

		public static string PendingScene;
		public static bool QuitRequested;
		public static List<string> OpenedURLs = new List<string>();
		public static TextWriter Log;
		public static string DataPath;
		public static string ResourcesPath;
		public static int ScreenWidth = 720;
		public static int ScreenHeight = 1280;

		public static string Setting(string name, string fallback)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? fallback : value;
		}

		public static void RegisterScene(string name, Action builder)
		{
			sceneBuilders[name] = builder;
		}

		// Clears the world and the engine's state, reads the settings and builds the first scene.
		public static void Start(string firstScene)
		{
			foreach(GameObject go in objects.ToArray()) Remove(go);
			objects.Clear();
			byName.Clear();
			behaviours.Clear();
			destroyQueue.Clear();
			WWW.pending.Clear();
			OpenedURLs.Clear();
			PlayerPrefs.Forget();
			QuitRequested = false;
			PendingScene = null;
			Time.timeScale = 1f;
			Time.frameCount = 0;
			Time.time = 0f;
			fixedTime = 0f;
			Input.keys.Clear();
			Input.held = Input.pressed = Input.released = false;
			DataPath = Path.GetFullPath(Setting("GAME_DATA_PATH", "data"));
			ResourcesPath = Setting("GAME_RESOURCES_PATH", Path.Combine(AppContext.BaseDirectory, "Resources"));
			Directory.CreateDirectory(DataPath);
			sceneBuilders[firstScene]();
		}

		public static IEnumerable<GameObject> Objects
		{
			get { return objects.Where(go => !go.destroyed); }
		}

		internal static IEnumerable<GameObject> Named(string name)
		{
			return byName.TryGetValue(name, out List<GameObject> list) ? list.ToArray() : new GameObject[0];
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			Rename(go, null, go.name);
		}

		internal static void Rename(GameObject go, string oldName, string newName)
		{
			if(oldName != null && byName.TryGetValue(oldName, out List<GameObject> old)) old.Remove(go);
			if(!byName.TryGetValue(newName, out List<GameObject> list)) byName[newName] = list = new List<GameObject>();
			list.Add(go);
		}

		internal static void AddBehaviour(MonoBehaviour behaviour)
		{
			behaviours.Add(behaviour);
		}

		// Awake for every script of an object and its active children that has not woken yet.
		internal static void Awaken(GameObject go)
		{
			if(!go.selfActive || go.destroyed) return;
			foreach(Component c in go.components.ToArray()) {
				if(c is MonoBehaviour b) Awaken(b);
			}
			foreach(Transform child in go.transform.children.ToArray()) Awaken(child.gameObject);
		}

		internal static void Awaken(MonoBehaviour behaviour)
		{
			if(behaviour.awoken || behaviour.destroyed) return;
			behaviour.awoken = true;
			behaviour.Send("Awake");
		}

		internal static void QueueDestroy(Object obj)
		{
			destroyQueue.Add(obj);
		}

		static void Remove(GameObject go)
		{
			if(go.destroyed) return;
			foreach(Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
			go.destroyed = true;
			go.transform.Detach();
			foreach(Component c in go.components) {
				c.destroyed = true;
				if(c is MonoBehaviour b && b.awoken) b.Send("OnDestroy");
			}
			if(byName.TryGetValue(go.name, out List<GameObject> list)) list.Remove(go);
		}

		public static Type FindType(string name)
		{
			if(types.TryGetValue(name, out Type found)) return found;
			foreach(System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
				found = assembly.GetType(name) ?? assembly.GetType("UnityEngine." + name) ?? assembly.GetType("UnityEngine.UI." + name);
				if(found != null && typeof(Component).IsAssignableFrom(found)) break;
				found = null;
			}
			types[name] = found;
			return found;
		}

		// The scripts that run this frame, the newest first.
		static IEnumerable<MonoBehaviour> Running()
		{
			return behaviours.ToArray().Reverse().Where(b => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy);
		}

		// Runs one frame.
		public static void Frame()
		{
			Time.frameCount++;
			Time.realtimeSinceStartup += Time.FrameStep;
			Time.time += Time.deltaTime;
			WWW.FinishPending();
			foreach(MonoBehaviour b in Running()) {
				if(!b.started) {
					b.started = true;
					b.Send("Start");
				}
			}
			fixedTime += Time.deltaTime;
			while(fixedTime >= Time.FrameStep - 0.0001f) {
				fixedTime -= Time.FrameStep;
				foreach(MonoBehaviour b in Running()) {
					if(b.started) b.Send("FixedUpdate");
				}
			}
			foreach(MonoBehaviour b in Running()) {
				if(b.started) b.Send("Update");
			}
			foreach(MonoBehaviour b in behaviours.ToArray()) {
				if(b.coroutines.Count == 0) continue;
				foreach(CoroutineRunner runner in b.coroutines.ToArray()) {
					if(!runner.Alive || !runner.Step()) b.coroutines.Remove(runner);
				}
			}
			foreach(MonoBehaviour b in Running()) {
				if(b.started) b.Send("LateUpdate");
			}
			foreach(GameObject go in objects.ToArray()) {
				if(go.destroyed || !go.activeInHierarchy) continue;
				foreach(Component c in go.components) {
					if(c is Animator animator) animator.Advance();
				}
			}
			Input.pressed = Input.released = false;
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			while(destroyQueue.Count > 0) {
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach(Object obj in queue) {
					if(obj is GameObject go) Remove(go);
					else if(obj is Component c && !c.destroyed) {
						c.destroyed = true;
						c.gameObject.components.Remove(c);
					}
					else obj.destroyed = true;
				}
			}
			objects.RemoveAll(go => go.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			if(PendingScene != null) {
				string scene = PendingScene;
				PendingScene = null;
				foreach(GameObject go in objects.ToArray()) {
					if(go.transform.parent == null && !go.keepOnLoad) Remove(go);
				}
				objects.RemoveAll(go => go.destroyed);
				behaviours.RemoveAll(b => b.destroyed);
				sceneBuilders[scene]();
			}
		}

		// The device went to the background (true) or came back (false).
		public static void Pause(bool paused)
		{
			foreach(MonoBehaviour b in Running()) b.Send("OnApplicationPause", paused);
		}

		// The host's input for the coming frame.
		public static void Pointer(float x, float y)
		{
			Input.pointer = new Vector3(x, y, 0f);
		}

		public static void Press()
		{
			Input.pressed = Input.held = true;
		}

		public static void Release()
		{
			Input.held = false;
			Input.released = true;
		}

		public static void Key(KeyCode key, bool down)
		{
			if(down) Input.keys.Add(key);
			else Input.keys.Remove(key);
		}
	}
}
