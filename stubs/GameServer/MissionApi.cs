// Part of the stand-in for the game's server (stubs/GameServer, see Program.cs).
// Missions: the day's three (Missions/getListDaily) and the achievements (Missions/getList/,
// Missions/getReward/). Rounds and logins move them on; a cleared daily mission's reward goes to
// the present box at once, an achievement's when the user takes it.
using System;
using System.Collections.Generic;
using System.Linq;
using static GameServer.Reply;

namespace GameServer
{
	public class Mission
	{
		public string Id;
		public string Text;
		public int Border;
		public Func<User, int> Progress;
		public string RewardId;
		public int RewardNum;
	}

	public static class MissionApi
	{
		static readonly List<Mission> dailies = new List<Mission> {
			new Mission { Id = "dm001", Text = "パズルを3回プレイする", Border = 3, Progress = u => u.DailyPlays, RewardId = "it008", RewardNum = 500 },
			new Mission { Id = "dm002", Text = "巨人を30体討伐する", Border = 30, Progress = u => u.DailyTitans, RewardId = "it009", RewardNum = 1 },
			new Mission { Id = "dm003", Text = "1回のパズルで10,000点以上とる", Border = 10000, Progress = u => u.DailyBestScore, RewardId = "it007", RewardNum = 1 },
		};
		static readonly List<Mission> achievements = new List<Mission> {
			new Mission { Id = "ms001", Text = "3日ログインする", Border = 3, Progress = u => u.TotalLoginCount, RewardId = "it007", RewardNum = 5 },
			new Mission { Id = "ms002", Text = "パズルを5回プレイする", Border = 5, Progress = u => u.PlayCount, RewardId = "it008", RewardNum = 1000 },
			new Mission { Id = "ms003", Text = "巨人を100体討伐する", Border = 100, Progress = u => u.SubjugationCount, RewardId = "item_005", RewardNum = 1 },
			new Mission { Id = "ms004", Text = "ランク5になる", Border = 5, Progress = u => u.Level, RewardId = "it007", RewardNum = 10 },
			new Mission { Id = "ms005", Text = "キャラクターを6人集める", Border = 6, Progress = u => u.Characters.Count, RewardId = "it008", RewardNum = 3000 },
		};

		public static void Register(Server server)
		{
			server.Handle("Missions/getListDaily", (user, request) => {
				NewDay(user);
				return D("TUser", TUser(user, "first_access_flg", 0), "mission_total_count", dailies.Count, "mission_clear_count", user.DailyCleared.Count,
					"DailyMissionArray", dailies.Select(m => (object)Row(user, m, "status", user.DailyCleared.Contains(m.Id) ? 1 : 0)).ToList());
			});
			server.Handle("Missions/getList", (user, request) => Achievements(user));
			server.Handle("Missions/getReward", (user, request) => {
				Mission mission = achievements.Find(m => m.Id == Text(request, "mission_id"));
				if(mission == null || !Cleared(user, mission) || user.MissionsTaken.Contains(mission.Id)) throw new ApiError(4020, "報酬を受け取れません。");
				user.MissionsTaken.Add(mission.Id);
				user.Give(mission.RewardId, mission.RewardNum, "ミッション「" + mission.Text + "」の報酬");
				return Achievements(user);
			});
		}

		static bool Cleared(User user, Mission mission)
		{
			return mission.Progress(user) >= mission.Border;
		}

		// The achievements cleared now, to tell after a round which ones it cleared.
		public static List<string> ClearedAchievements(User user)
		{
			return achievements.Where(m => Cleared(user, m)).Select(m => m.Id).ToList();
		}

		// A round's score and titans move the day's missions on. The result tells the first daily
		// mission the round cleared, and each achievement it cleared as one newly opened panel.
		public static void Report(User user, int score, int titans, List<string> clearedBefore, Dictionary<string, object> result)
		{
			NewDay(user);
			user.DailyPlays++;
			user.DailyTitans += titans;
			user.DailyBestScore = Math.Max(user.DailyBestScore, score);
			Dictionary<string, object> daily = D("no", 0, "item_category", string.Empty, "item_id", string.Empty, "item_count", 0);
			for(int i = 0; i < dailies.Count; i++) {
				Mission mission = dailies[i];
				if(!Cleared(user, mission) || user.DailyCleared.Contains(mission.Id)) continue;
				user.DailyCleared.Add(mission.Id);
				user.Give(mission.RewardId, mission.RewardNum, "デイリーミッション「" + mission.Text + "」の報酬");
				if((int)daily["no"] == 0) daily = D("no", i + 1, "item_category", mission.RewardId, "item_id", mission.RewardId, "item_count", mission.RewardNum);
			}
			List<object> opened = achievements.Where(m => Cleared(user, m) && !clearedBefore.Contains(m.Id)).Select(m => (object)D("mission_detail_id", m.Id, "clear_flg", 2,
				"num_low", m.Border, "mission_data", m.Progress(user), "item_category", m.RewardId, "item_id", m.RewardId, "item_count", 1)).ToList();
			result["DailyMissionInfo"] = daily;
			result["MissionArray"] = opened;
			result["mission_clear_flg"] = opened.Count > 0 ? 1 : 0;
		}

		static void NewDay(User user)
		{
			if(user.DailyDate == DateTime.Today) return;
			user.DailyDate = DateTime.Today;
			user.DailyPlays = user.DailyTitans = user.DailyBestScore = 0;
			user.DailyCleared.Clear();
		}

		// A reward can be taken (accept_status 1) once the achievement is cleared, and once only (2).
		static object Achievements(User user)
		{
			return D("TUser", TUser(user, "first_access_flg", 0), "MissionArray", achievements.Select(m => (object)Row(user, m, "mission_id", m.Id, "status", Cleared(user, m) ? 1 : 0,
				"accept_status", user.MissionsTaken.Contains(m.Id) ? 2 : Cleared(user, m) ? 1 : 0)).ToList());
		}

		static Dictionary<string, object> Row(User user, Mission mission, params object[] pairs)
		{
			int progress = Math.Min(mission.Progress(user), mission.Border);
			Dictionary<string, object> row = D("mission_text", mission.Text, "progress_value", progress, "border_value", mission.Border, "border_percent", progress * 100 / mission.Border,
				"MissionRewardArray", new List<object> { D("present_id", mission.RewardId, "present_category", "it", "present_num", mission.RewardNum) });
			foreach(KeyValuePair<string, object> pair in D(pairs)) row[pair.Key] = pair.Value;
			return row;
		}
	}
}
