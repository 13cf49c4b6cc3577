// Stand-in for the game's server and asset host: serves the client's endpoints and bundles on a
// loopback port until it is stopped.
//   dotnet run --project stubs/GameServer -- <port>
// Settings: GAME_SERVER_APP_VERSION (the current app version, default 1.0.6),
// GAME_SERVER_MAINTENANCE (a maintenance message; the server is in maintenance while it is set),
// GAME_SERVER_NOTICE (a notice that stops the app), GAME_SERVER_STATE (a file that keeps the users
// between runs), GAME_SERVER_INVASION (1, 2 or 3: the event titan of an invasion event running now),
// GAME_SERVER_LIMITED_BONUS (the name of a limited login bonus campaign running now),
// GAME_SERVER_MONTHLY_BONUS (any value: the monthly login bonus runs), GAME_SERVER_REVIEW (any
// value: the first Mypages/ reply after the top page asks for a store review, once).
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
			Server server = new Server(port);
			server.AppVersion = Setting("GAME_SERVER_APP_VERSION", server.AppVersion);
			server.Maintenance = Setting("GAME_SERVER_MAINTENANCE", null);
			server.Notice = Setting("GAME_SERVER_NOTICE", null);
			server.Users.Load(Setting("GAME_SERVER_STATE", null));
			string invasion = Setting("GAME_SERVER_INVASION", null);
			if(invasion != null) server.Onslaught = GameApi.Invasion(int.Parse(invasion));
			server.LimitedBonus = Setting("GAME_SERVER_LIMITED_BONUS", null);
			server.MonthlyBonus = Setting("GAME_SERVER_MONTHLY_BONUS", null) != null;
			server.Review = Setting("GAME_SERVER_REVIEW", null) != null;
			server.Start();
			Console.WriteLine("game server on http://127.0.0.1:" + port + "/");
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		static string Setting(string name, string fallback)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? fallback : value;
		}
	}
}
