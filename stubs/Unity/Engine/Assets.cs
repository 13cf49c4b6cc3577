// Stand-in for the engine's assets: Resources (read from the game's Resources folder), text
// assets, sprites, audio clips, asset bundles (plain zip archives of named entries) and prefab
// files.
//
// Files under Resources, found by their path without the extension:
//   *.txt *.csv *.json *.bytes  a TextAsset
//   *.sheet                     a sprite sheet: one sprite name a line
//   *.font                      a font: the characters it has, as ranges of hexadecimal
//                               code points (0020-007E), one range a line
//   *.prefab                    a prefab, one line an object:
//                                 path | token token ...
//                               The first line is the root; a path names each object from the
//                               root down with '/' between names (missing parents are made
//                               empty). Tokens: a component type name (engine or game), an
//                               Animator with its controller Animator[State,Trigger>State,
//                               State~State] (the first plain state is where it starts; a
//                               trigger leads to a state; '~' names the state that follows by
//                               itself), Camera[orthographicSize], Image[sprite name],
//                               Text[text], RectTransform[width,height], Position[x,y] (local),
//                               "inactive" and tag=Name.
//                               Lines starting with '#' are comments.
// A sprite or audio clip that no file describes is a blank placeholder named after its path.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] data;

		public TextAsset(string name, byte[] data)
		{
			objectName = name;
			this.data = data;
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(data); }
		}

		public byte[] bytes
		{
			get { return data; }
		}
	}

	public class Sprite : Object
	{
		public Sprite(string name)
		{
			objectName = name;
		}
	}

	public class Font : Object
	{
		List<(int, int)> ranges = new List<(int, int)>();

		internal Font(string name, string text)
		{
			objectName = name;
			foreach(string line in Resources.SheetNames(text)) {
				string[] ends = line.Split('-');
				ranges.Add((int.Parse(ends[0], NumberStyles.HexNumber), int.Parse(ends[ends.Length - 1], NumberStyles.HexNumber)));
			}
		}

		public bool HasCharacter(char c)
		{
			return ranges.Any(r => c >= r.Item1 && c <= r.Item2);
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;

		public AudioClip(string name)
		{
			objectName = name;
		}
	}

	public static class Resources
	{
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly string[] textExtensions = { ".txt", ".csv", ".json", ".bytes" };

		static string Locate(string path, params string[] extensions)
		{
			foreach(string extension in extensions) {
				string file = Path.Combine(EngineLoop.ResourcesPath, path + extension);
				if(File.Exists(file)) return file;
			}
			return null;
		}

		public static Object Load(string path)
		{
			string file = Locate(path, ".prefab");
			if(file != null) return LoadPrefab(path, file);
			file = Locate(path, textExtensions);
			if(file != null) return new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
			return null;
		}

		public static T Load<T>(string path) where T : Object
		{
			if(typeof(T) == typeof(Sprite)) return new Sprite(Path.GetFileName(path)) as T;
			if(typeof(T) == typeof(AudioClip)) return new AudioClip(Path.GetFileName(path)) as T;
			if(typeof(T) == typeof(Font)) {
				string file = Locate(path, ".font");
				return file == null ? null : new Font(Path.GetFileName(path), File.ReadAllText(file)) as T;
			}
			return Load(path) as T;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			if(typeof(T) != typeof(Sprite)) return new T[0];
			string file = Locate(path, ".sheet");
			if(file == null) return new T[0];
			return SheetNames(File.ReadAllText(file)).Select(n => new Sprite(n) as T).ToArray();
		}

		internal static IEnumerable<string> SheetNames(string text)
		{
			return text.Split('\n').Select(l => l.Trim()).Where(l => l != string.Empty);
		}

		// Every object of the type in the scenes, inactive ones included.
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			if(typeof(T) == typeof(GameObject)) return EngineLoop.Objects.Cast<T>().ToArray();
			return EngineLoop.Objects.SelectMany(go => go.GetComponents<T>()).ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation { isDone = true };
		}

		static GameObject LoadPrefab(string path, string file)
		{
			if(prefabs.TryGetValue(path, out GameObject cached)) return cached;
			GameObject root = null;
			foreach(string raw in File.ReadAllLines(file)) {
				string line = raw.Trim();
				if(line == string.Empty || line.StartsWith("#")) continue;
				int bar = line.IndexOf('|');
				string objectPath = (bar < 0 ? line : line.Substring(0, bar)).Trim();
				string[] tokens = bar < 0 ? new string[0] : line.Substring(bar + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries);
				GameObject target;
				if(root == null) {
					target = root = new GameObject(objectPath, true);
				}
				else {
					target = root;
					foreach(string part in objectPath.Split('/')) {
						Transform child = target.transform.Find(part);
						if(child == null) {
							child = new GameObject(part, true).transform;
							child.AttachTo(target.transform);
						}
						target = child.gameObject;
					}
				}
				foreach(string token in tokens) Apply(target, token, path);
			}
			prefabs[path] = root;
			return root;
		}

		static void Apply(GameObject target, string token, string path)
		{
			if(token == "inactive") {
				target.selfActive = false;
				return;
			}
			if(token.StartsWith("Position[")) {
				string[] xy = token.Substring(9).TrimEnd(']').Split(',');
				target.transform.localPosition = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0f);
				return;
			}
			if(token.StartsWith("RectTransform[")) {
				string[] size = token.Substring(14).TrimEnd(']').Split(',');
				((RectTransform)target.transform).sizeDelta = new Vector2(float.Parse(size[0], CultureInfo.InvariantCulture), float.Parse(size[1], CultureInfo.InvariantCulture));
				return;
			}
			if(token.StartsWith("tag=")) {
				target.tag = token.Substring(4);
				return;
			}
			string typeName = token;
			string args = null;
			int open = token.IndexOf('[');
			if(open >= 0) {
				typeName = token.Substring(0, open);
				args = token.Substring(open + 1).TrimEnd(']');
			}
			Type type = EngineLoop.FindType(typeName);
			if(type == null) throw new InvalidDataException("prefab " + path + ": no component type " + typeName);
			Component component = target.AddComponent(type);
			if(component is Animator animator && args != null) animator.controller = new AnimatorController(args);
			if(component is Camera camera && args != null) camera.orthographicSize = float.Parse(args, CultureInfo.InvariantCulture);
			if(component is UI.Image image && args != null) image.sprite = new Sprite(args);
			if(component is UI.Text text && args != null) text.text = args;
		}
	}

	// A bundle is a plain zip archive; each entry is an asset named after the entry.
	public class AssetBundle : Object
	{
		Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>();

		internal AssetBundle(byte[] archive)
		{
			using(ZipArchive zip = new ZipArchive(new MemoryStream(archive), ZipArchiveMode.Read)) {
				foreach(ZipArchiveEntry entry in zip.Entries) {
					using(MemoryStream data = new MemoryStream()) {
						entry.Open().CopyTo(data);
						entries[entry.FullName] = data.ToArray();
					}
				}
			}
		}

		public Object LoadAsset(string name, Type type)
		{
			if(!entries.TryGetValue(name, out byte[] data)) return null;
			if(type == typeof(TextAsset)) return new TextAsset(name, data);
			if(type == typeof(AudioClip)) return new AudioClip(name);
			if(type == typeof(Sprite)) return new Sprite(name);
			return null;
		}

		public T LoadAsset<T>(string name) where T : Object
		{
			return LoadAsset(name, typeof(T)) as T;
		}

		public T[] LoadAssetWithSubAssets<T>(string name) where T : Object
		{
			if(typeof(T) != typeof(Sprite) || !entries.TryGetValue(name, out byte[] data)) return new T[0];
			return Resources.SheetNames(Encoding.UTF8.GetString(data)).Select(n => new Sprite(n) as T).ToArray();
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			entries.Clear();
		}
	}
}
