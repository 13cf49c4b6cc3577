// Stand-in for the engine's WWW (real HTTP through HttpClient, finished on a later frame, with
// the URL map setting GAME_URL_MAP that points the game's hosts at this machine), its asset
// bundle cache in the data folder, and the Java bridge of an Android device, which answers from
// plain device settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		internal static List<WWW> pending = new List<WWW>();

		Task task;
		byte[] body = new byte[0];
		string cacheFile;
		int startedFrame;

		public string url { get; private set; }
		public string error { get; private set; }
		public bool isDone { get; private set; }
		public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, MapUrl(url));
			if(postData != null) request.Content = new ByteArrayContent(postData);
			if(headers != null) {
				foreach(KeyValuePair<string, string> header in headers) request.Headers.TryAddWithoutValidation(header.Key, header.Value);
			}
			Start(request);
		}

		WWW()
		{
		}

		void Start(HttpRequestMessage request)
		{
			startedFrame = Time.frameCount;
			task = Send(request);
			pending.Add(this);
		}

		async Task Send(HttpRequestMessage request)
		{
			try {
				using(HttpResponseMessage response = await http.SendAsync(request)) {
					body = await response.Content.ReadAsByteArrayAsync();
					foreach(var header in response.Headers.Concat(response.Content.Headers)) {
						responseHeaders[header.Key] = string.Join(",", header.Value);
					}
					if(!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch(Exception e) {
				error = e.Message;
			}
		}

		// Requests started on an earlier frame finish at the start of this one, so that a reply
		// always arrives on a later frame than its request.
		internal static void FinishPending()
		{
			foreach(WWW www in pending.ToArray()) {
				if(www.startedFrame >= Time.frameCount) continue;
				if(!www.task.Wait(TimeSpan.FromSeconds(30))) www.error = "timed out";
				if(www.cacheFile != null && www.error == null) {
					Directory.CreateDirectory(Path.GetDirectoryName(www.cacheFile));
					File.WriteAllBytes(www.cacheFile, www.body);
				}
				www.isDone = true;
				pending.Remove(www);
			}
		}

		public static string MapUrl(string url)
		{
			foreach(string rule in EngineLoop.Setting("GAME_URL_MAP", string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
				int eq = rule.IndexOf('=');
				if(eq > 0 && url.StartsWith(rule.Substring(0, eq))) return rule.Substring(eq + 1) + url.Substring(eq);
			}
			return url;
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(body); }
		}

		public byte[] bytes
		{
			get { return body; }
		}

		public float progress
		{
			get { return isDone ? 1f : 0f; }
		}

		public AssetBundle assetBundle
		{
			get { return error == null && isDone ? new AssetBundle(body) : null; }
		}

		// A bundle already kept for this URL and version is read from the data folder; otherwise
		// it is downloaded and kept.
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			string name = new Uri(MapUrl(url)).AbsolutePath.Trim('/').Replace('/', '_');
			string file = Path.Combine(EngineLoop.DataPath, "bundles", name + "." + version);
			WWW www = new WWW { url = url };
			if(File.Exists(file)) {
				www.body = File.ReadAllBytes(file);
				www.task = Task.CompletedTask;
				www.startedFrame = Time.frameCount;
				pending.Add(www);
			}
			else {
				www.cacheFile = file;
				www.Start(new HttpRequestMessage(HttpMethod.Get, MapUrl(url)));
			}
			return www;
		}

		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s);
		}

		public static string EscapeURL(string s, Encoding e)
		{
			return Uri.EscapeDataString(s);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;
		readonly object[] constructorArgs;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			constructorArgs = args;
		}

		// The Java members the game calls, answered as a device with these settings would.
		object Answer(string member, object[] args)
		{
			switch(className + "." + member) {
			case "jp.co.connote.IntentDrivenActivity.url":
				return null;
			case "com.unity3d.player.UnityPlayer.currentActivity":
				return new AndroidJavaObject("android.app.Activity");
			case "android.app.Activity.getApplicationContext":
				return new AndroidJavaObject("android.content.Context");
			case "android.content.Context.getPackageManager":
				return new AndroidJavaObject("android.content.pm.PackageManager");
			case "android.content.Context.getPackageName":
				return EngineLoop.Setting("GAME_PACKAGE_NAME", "jp.example.chainpuzzle");
			case "android.content.pm.PackageManager.GET_ACTIVITIES":
				return 1;
			case "android.content.pm.PackageManager.getPackageInfo":
				return new AndroidJavaObject("android.content.pm.PackageInfo");
			case "android.content.pm.PackageInfo.versionName":
				return EngineLoop.Setting("GAME_VERSION_NAME", "1.0.6");
			case "android.support.v4.content.ContextCompat.checkSelfPermission":
				return 0;
			case "com.veniegames.memorychecker.Main.getUsedMemorySize":
				return GC.GetTotalMemory(false) / 1024;
			case "android.os.StatFs.getBlockSize":
				return 4096;
			case "android.os.StatFs.getAvailableBlocks":
				string path = Path.GetFullPath(EngineLoop.DataPath);
				DriveInfo drive = DriveInfo.GetDrives().Where(d => path.StartsWith(d.RootDirectory.FullName)).OrderBy(d => d.RootDirectory.FullName.Length).Last();
				return (int)Math.Min(int.MaxValue, drive.AvailableFreeSpace / 4096);
			}
			throw new NotSupportedException("Java member " + className + "." + member);
		}

		static T Cast<T>(object value)
		{
			if(value == null) return default(T);
			return typeof(T) == typeof(AndroidJavaObject) || typeof(T) == typeof(string) ? (T)value : (T)Convert.ChangeType(value, typeof(T));
		}

		public T Call<T>(string methodName, params object[] args) { return Cast<T>(Answer(methodName, args)); }
		public T CallStatic<T>(string methodName, params object[] args) { return Cast<T>(Answer(methodName, args)); }
		public T Get<T>(string fieldName) { return Cast<T>(Answer(fieldName, null)); }
		public T GetStatic<T>(string fieldName) { return Cast<T>(Answer(fieldName, null)); }

		public void SetStatic<T>(string fieldName, T value)
		{
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
