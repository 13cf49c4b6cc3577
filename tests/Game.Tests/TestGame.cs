using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using GameServer;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	// One phone with its own data folder, talking to a server stand-in started in the test on a
	// free loopback port. The game is built by the player's own scene builders and driven through
	// the player's commands.
	public sealed class TestGame : IDisposable
	{
		public readonly Server Server;
		public readonly Host Host = new Host();
		public readonly string DataPath;
		readonly bool ownsServer;

		public TestGame() : this(StartServer(), true)
		{
		}

		public TestGame(Server server) : this(server, false)
		{
		}

		TestGame(Server server, bool ownsServer)
		{
			Server = server;
			this.ownsServer = ownsServer;
			DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		}

		public static Server StartServer()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Server server = new Server(port);
			server.Start();
			return server;
		}

		// Starts the app on this phone (again, with the same data folder).
		public void Start()
		{
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
			Environment.SetEnvironmentVariable("GAME_URL_MAP",
				"https://app.game-api.example/=http://127.0.0.1:" + Server.Port + "/api/ " +
				"https://assets.game-cdn.example/=http://127.0.0.1:" + Server.Port + "/assets/");
			Server.Calls.Clear();
			foreach((FieldInfo field, object value) in initialStatics) field.SetValue(null, value);
			Host.Boot();
		}

		// A phone starts the app as a new process: the static values of the game and the engine
		// (null, numbers, text) begin again from what they were before any start in this test run.
		static readonly List<(FieldInfo, object)> initialStatics = InitialStatics(typeof(SceneController).Assembly, typeof(EngineLoop).Assembly);

		static List<(FieldInfo, object)> InitialStatics(params Assembly[] assemblies)
		{
			List<(FieldInfo, object)> values = new List<(FieldInfo, object)>();
			foreach(Type type in assemblies.SelectMany(a => a.GetTypes())) {
				if(type.IsGenericTypeDefinition || type.IsDefined(typeof(CompilerGeneratedAttribute))) continue;
				foreach(FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if(field.IsLiteral || field.IsInitOnly) continue;
					object value = field.GetValue(null);
					if(value == null || value is string || field.FieldType.IsValueType) values.Add((field, value));
				}
			}
			return values;
		}

		public void RunUntil(string mode, int limit = 3000)
		{
			Assert.True(Host.RunUntil(mode, limit), "expected mode " + mode + ", still in " + Host.Mode + "\n" + Host.Show());
		}

		public void Tap(string path)
		{
			Assert.True(Host.Tap(path), "no button " + path + " in mode " + Host.Mode + "\n" + Host.Show());
		}

		public void Type(string path, string text)
		{
			Assert.True(Host.Type(path, text), "no input field " + path + " in mode " + Host.Mode);
		}

		// A new phone's first start, up to the title.
		public void StartToTitle()
		{
			Start();
			RunUntil("Title");
		}

		// A user past the tutorial, back at the title on a later start; newDay makes it the first
		// start of a day.
		public void StartAsPlayer(bool newDay)
		{
			StartToTitle();
			User.Progress = 3;
			User.Name = "テスト兵士";
			if(newDay) User.LastLogin = DateTime.Now.AddDays(-1);
			Start();
			RunUntil("Title");
		}

		// A user past the tutorial on the top page (the news and the day's bonus already seen).
		public void StartAtTopPage()
		{
			StartAsPlayer(false);
			Tap("Btn_Text_TapToStart");
			RunUntil("News");
			Host.Run(20);
			Tap("Btn_Close");
			RunUntil("TopPage");
		}

		// A user past the terms and the name, in the tutorial's practice round.
		public void StartPracticeRound()
		{
			StartToTitle();
			User.Progress = 2;
			User.Name = "テスト兵士";
			Start();
			RunUntil("Title");
			Tap("Btn_Text_TapToStart");
			RunUntil("Tutorial00");
			Tap("Btn_Next");
			RunUntil("Tutorial01");
			Tap("Btn_Next");
			RunUntil("Tutorial02");
			Tap("Btn_Play_Way");
			for(int page = 3; page <= 11; page++) {
				RunUntil(string.Format("Tutorial{0:00}", page));
				Tap("Btn_Next");
			}
			RunUntil("GameTutorial00");
			Tap("Btn_Next");
			RunUntil("Game");
		}

		// Same-kind blocks that link one to the next, count of them, from the round's field.
		public List<Block> FindChain(int count)
		{
			List<Block> field = GameController.BlockList.Where(b => b.Size < 2 && b.Touchable && !b.CheckBreaking()).ToList();
			foreach(Block start in field) {
				List<Block> path = Extend(new List<Block> { start }, field, count);
				if(path != null) return path;
			}
			return null;
		}

		static List<Block> Extend(List<Block> path, List<Block> field, int count)
		{
			if(path.Count == count) return path;
			Block lead = path[path.Count - 1];
			foreach(Block next in field) {
				if(path.Contains(next) || next.Type != lead.Type || next.TitanType != lead.TitanType) continue;
				if(Vector2.Distance(lead.transform.position, next.transform.position) > lead.Distance + next.Distance) continue;
				List<Block> longer = Extend(new List<Block>(path) { next }, field, count);
				if(longer != null) return longer;
			}
			return null;
		}

		// A finger drawn across the blocks, in order, then lifted.
		public void Drag(List<Block> blocks)
		{
			for(int i = 0; i < blocks.Count; i++) {
				Vector3 point = SceneController.CameraGame.WorldToScreenPoint(blocks[i].transform.position);
				if(i == 0) Host.Touch(point.x, point.y);
				else Host.Move(point.x, point.y);
			}
			Host.Release();
		}

		public string Text(string path)
		{
			GameObject target = Host.Find(path);
			Assert.True(target != null, "no text " + path + " in mode " + Host.Mode);
			return target.GetComponent<UnityEngine.UI.Text>().text;
		}

		// The user this phone signed up as.
		public User User
		{
			get { return Server.Users.Find(PlayerPrefs.GetString("UserId")); }
		}

		public int CallCount(string endpoint)
		{
			return Server.Calls.Count(call => call == endpoint);
		}

		public void Dispose()
		{
			if(ownsServer) Server.Stop();
			if(Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
		}
	}
}
