// Part of the stand-in for the game's server (stubs/GameServer, see Program.cs).
// Sign-up, login, progress, names, the top page and my page: Entries/, Logins/,
// Progresses/saveData/, Options/executeChangeUserName/, Toppages/, Mypages/.
using System;
using System.Collections.Generic;
using System.Text.Json;
using static GameServer.Reply;

namespace GameServer
{
	public static class AccountApi
	{
		public static void Register(Server server)
		{
			server.Handle("Entries", (user, request) => {
				User created = server.Users.Create();
				return D("TUser", D("user_id", created.Id, "device_id", created.DeviceId));
			});
			server.Handle("Logins", (user, request) => Login(server, user));
			server.Handle("Mypages", (user, request) => MyPage(user));
			server.Handle("Toppages", (user, request) => {
				if(server.Review) {
					server.Review = false;
					user.ReviewDue = true;
				}
				return D(
					"TUser", TUser(user, "name", user.Name, "level", user.Level, "exp", user.Exp, "coin", user.Coin, "diamond", user.Diamond + user.DiamondCharge, "sound_bgm", 1, "sound_se", 1),
					"friend_count_app", 0,
					"present_count_close", user.Presents.Count,
					"TitanOnslaughtArray", server.Onslaught == null ? new List<object>() : new List<object> { server.Onslaught },
					"BannerArray", new List<object> {
						D("banner_id", "bn001", "banner_k", 0, "param", string.Empty),
						D("banner_id", "bn002", "banner_k", 2, "param", "ShopDiamond"),
						D("banner_id", "bn003", "banner_k", 2, "param", "Gacha"),
					});
			});
			server.Handle("Progresses/saveData", (user, request) => {
				if(Text(request, "progression_id") == "pr001") user.Progress = Int(request, "progression_value");
				return D("TUser", TUser(user, "ProgressInfo", D("progression_id", "pr001", "progression_value", user.Progress, "complete_flg", user.Progress >= 3 ? 1 : 0)));
			});
			server.Handle("Options/executeChangeUserName", (user, request) => {
				user.Name = AcceptName(Text(request, "user_name"));
				return D("TUser", TUser(user, "name", user.Name));
			});
		}

		// A name is 1 to 10 characters, not only spaces; another asks the player to enter it again.
		public const int NameLengthMax = 10;

		static string AcceptName(string name)
		{
			if(name.Trim().Length == 0 || name.Length > NameLengthMax) throw new ApiError(4030, "その名前は使用できません。");
			return name;
		}

		// Every fifth day of logins brings the next skin.
		const int TotalBonusDays = 5;
		// The limited campaign's days (diamonds) and the month's (coins), as the game's reward
		// screens count them.
		const int LimitedBonusDays = 3;
		const int LimitedBonusDiamonds = 10;
		const int MonthlyBonusDays = 12;
		const int MonthlyBonusCoins = 500;

		// The first login of a day moves the daily bonus on (a 7-day round, coins into the present
		// box), the total login count (a skin every TotalBonusDays days), and the days of the
		// limited campaign and of the month while they run.
		static object Login(Server server, User user)
		{
			List<object> bonuses = new List<object>();
			if(user.LastLogin.Date < DateTime.Now.Date) {
				user.DailyBonusCount = user.DailyBonusCount % 7 + 1;
				user.TotalLoginCount++;
				int coin = 100 * user.DailyBonusCount;
				user.Give("it008", coin, "ログインボーナス" + user.DailyBonusCount + "日目");
				bonuses.Add(D("login_bonus_id", "dlb", "bonus_count", user.DailyBonusCount, "BonusItemArray", new List<object> {
					D("present_id", "it008", "present_category", "it", "present_num", coin, "count", user.DailyBonusCount),
				}));
				int skin = user.TotalLoginCount / TotalBonusDays;
				if(user.TotalLoginCount % TotalBonusDays == 0 && skin < GameData.Skins.Length) {
					string skinId = GameData.Skins[skin];
					if(!user.Skins.Contains(skinId)) user.Skins.Add(skinId);
					bonuses.Add(D("login_bonus_id", "tlb", "bonus_count", user.TotalLoginCount, "BonusItemArray", new List<object> {
						D("present_id", skinId, "present_category", "skn", "present_num", 1, "count", 1),
					}));
				}
				if(server.LimitedBonus != null) {
					if(user.LimitedBonusCampaign != server.LimitedBonus) {
						user.LimitedBonusCampaign = server.LimitedBonus;
						user.LimitedBonusCount = 0;
					}
					if(user.LimitedBonusCount < LimitedBonusDays) {
						user.LimitedBonusCount++;
						user.Give("it007", LimitedBonusDiamonds, "限定ログインボーナス" + user.LimitedBonusCount + "日目");
						bonuses.Add(D("login_bonus_id", "llb", "bonus_count", user.LimitedBonusCount, "BonusItemArray", BonusDays(LimitedBonusDays, user.LimitedBonusCount, "it007", LimitedBonusDiamonds)));
					}
				}
				if(server.MonthlyBonus) {
					string month = DateTime.Now.ToString("yyyy-MM");
					if(user.MonthlyBonusMonth != month) {
						user.MonthlyBonusMonth = month;
						user.MonthlyBonusCount = 0;
					}
					if(user.MonthlyBonusCount < MonthlyBonusDays) {
						user.MonthlyBonusCount++;
						user.Give("it008", MonthlyBonusCoins, "月替わりログインボーナス" + user.MonthlyBonusCount + "日目");
						bonuses.Add(D("login_bonus_id", "mlb", "bonus_count", user.MonthlyBonusCount, "BonusItemArray", BonusDays(MonthlyBonusDays, user.MonthlyBonusCount, "it008", MonthlyBonusCoins)));
					}
				}
			}
			user.LastLogin = DateTime.Now;
			return D(
				"TUser", TUser(user,
					"name", user.Name, "level", user.Level, "exp", user.Exp, "coin", user.Coin, "diamond", user.Diamond + user.DiamondCharge,
					"ProgressInfo", D("progression_id", "pr001", "progression_value", user.Progress, "complete_flg", user.Progress >= 3 ? 1 : 0),
					"MainCharaInfo", D("character_id", user.MainCharacter, "level", user.Characters[user.MainCharacter].Level),
					"SubCharaInfo", D("character_id", user.SubCharacter ?? string.Empty, "level", user.SubCharacter == null ? 0 : user.Characters[user.SubCharacter].Level)),
				"LoginBonusArray", bonuses,
				"RankingBonusArray", new List<object>());
		}

		// A campaign's days, each with its reward; count is 1 for the days already received.
		static List<object> BonusDays(int days, int received, string presentId, int num)
		{
			List<object> rows = new List<object>();
			for(int day = 1; day <= days; day++) rows.Add(D("present_id", presentId, "present_category", "it", "present_num", num, "count", day <= received ? 1 : 0));
			return rows;
		}

		static object MyPage(User user)
		{
			int review = user.ReviewDue ? 1 : 0;
			user.ReviewDue = false;
			OwnedCharacter main = user.Characters[user.MainCharacter];
			OwnedCharacter sub = user.SubCharacter == null ? null : user.Characters[user.SubCharacter];
			List<object> abilities = Abilities(main, "supporter_no", 1);
			if(sub != null) abilities.AddRange(Abilities(sub, "supporter_no", 2));
			return D(
				"TUser", TUser(user,
					"name", user.Name, "level", user.Level, "exp", user.Exp, "weekly_high_score", user.WeeklyHighScore,
					"MainCharaInfo", D("character_id", main.Id, "level", main.Level),
					"SubCharaInfo", D("character_id", sub == null ? string.Empty : sub.Id, "level", sub == null ? 0 : sub.Level),
					"SkillInfo", D("skill_id", user.SkillTypeId + "01", "skill_level", user.SkillLevel(user.SkillTypeId), "skill_max_lv", User.SkillLevelMax, "special_skill_level", 1, "special_skill_flg", 0,
						"skill_exp", user.SkillExps.GetValueOrDefault(user.SkillTypeId) % 100),
					"skin_id", user.SkinId, "coin", user.Coin, "diamond", user.Diamond + user.DiamondCharge, "sound_bgm", 1, "sound_se", 1),
				"friend_count_app", 0,
				"present_count_close", user.Presents.Count,
				"mission_flg", 0,
				"daily_mission_flg", 0,
				"event_flg", 0,
				"store_review_flg", review,
				"AbilityArray", abilities,
				"MarqueeArray", new List<object> { "ようこそ！" });
		}
	}
}
