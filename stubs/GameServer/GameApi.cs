// Part of the stand-in for the game's server (stubs/GameServer, see Program.cs).
// The puzzle round: the setup (Games/), the start (Games/start/), a continue
// (Games/playTimeExtend/) and the result (Games/result/), and the same for the invasion event
// (GamesTitanOnslaughts/...). A round costs one stamina, except the tutorial's practice round.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using static GameServer.Reply;

namespace GameServer
{
	public static class GameApi
	{
		// Phase times (seconds) and the blocks that fill the fever gauge.
		const int TrainingSecond = 40;
		const int TitanSecond = 20;
		const int TutorialTrainingSecond = 15;
		const int TutorialTitanSecond = 10;
		const int FeverBlockCount = 40;
		// A continue without a ticket costs the client's Config.DefineContinueDiamondCost.
		const int ContinueDiamonds = 5;
		// Experience: one point for every ExpScore of the score and ExpPerBomb for every exp bomb
		// exploded; a rank needs level × RankExp.
		const int ExpScore = 100;
		const int ExpPerBomb = 20;
		const int RankExp = 100;
		const int CharacterExpPerBlock = 2;
		const int SkillExpPerUse = 20;
		// Every TitansPerBonus defeated titans raise the score bonus by one percent.
		const int TitansPerBonus = 100;
		// What a rank-up gives: diamonds on even ranks, coins on odd ones.
		const int RankUpDiamonds = 5;
		const int RankUpCoins = 1000;
		// The invasion titan, and what it drops.
		const int EventTitanScore = 5000;
		const int EventTitanSize = 3;
		const int EventTitanHp = 8;
		const int EventDropProbability = 50;
		const int EventDropCoins = 500;

		public static void Register(Server server)
		{
			server.Handle("Games", (user, request) => Setup(user));
			server.Handle("Games/start", (user, request) => Start(user, request, Int(request, "play_mode") == 1, null));
			server.Handle("Games/playTimeExtend", (user, request) => Extend(user));
			server.Handle("Games/result", (user, request) => Result(server, user, request, null));
			server.Handle("GamesTitanOnslaughts", (user, request) => {
				Dictionary<string, object> onslaught = Event(server, Text(request, "titan_onslaught_id"));
				Dictionary<string, object> setup = Setup(user);
				setup["TitanOnslaught"] = D("titan_onslaught_id", onslaught["titan_onslaught_id"], "first_drop_flg", onslaught["first_drop_flg"],
					"chain_count", onslaught["chain_count"], "select_probability", onslaught["select_probability"]);
				return setup;
			});
			server.Handle("GamesTitanOnslaughts/start", (user, request) => Start(user, request, false, Event(server, Text(request, "titan_onslaught_id"))));
			server.Handle("GamesTitanOnslaughts/playTimeExtend", (user, request) => Extend(user));
			server.Handle("GamesTitanOnslaughts/result", (user, request) => {
				JsonElement titan = request.GetProperty("OnslaughtTitan");
				return Result(server, user, request, Event(server, Text(titan, "titan_onslaught_id")));
			});
		}

		// The invasion event running on the server: the TitanOnslaughtArray row of the top page,
		// for the event titan number (1 to 3) the setting names.
		public static Dictionary<string, object> Invasion(int number)
		{
			return D("titan_onslaught_id", "to" + number.ToString("0000"), "titan_onslaught_icon_id", "toi" + number.ToString("0000"), "titan_id", GameData.EventTitans[number - 1],
				"cutin_flg", 0, "first_access_flg", 0, "first_drop_flg", 0, "confirm_flg", 1, "chain_count", 5, "select_probability", 50);
		}

		static Dictionary<string, object> Event(Server server, string id)
		{
			if(server.Onslaught == null || (string)server.Onslaught["titan_onslaught_id"] != id) throw new ApiError(2089, "イベントは終了しました。");
			return server.Onslaught;
		}

		// The seven items, each from the user's tickets when there are any, else for coins.
		static Dictionary<string, object> Setup(User user)
		{
			user.RecoverHp();
			return D(
				"TUser", TUser(user, "dia_count", user.Diamond + user.DiamondCharge, "coin_count", user.Coin, "level", user.Level, "exp", user.Exp),
				"SaleInfo", D("item_sale_message", string.Empty, "item_sale_term_start", 0, "item_sale_term_end", 0),
				"ItemArray", GameData.Items.Select(item => {
					int tickets = user.Items.GetValueOrDefault(item.Id);
					return (object)D("item_id", item.Id, "quantity", tickets, "item_view_k", tickets > 0 ? 2 : 0, "normal_price", item.Price, "sale_price", item.Price,
						"sale_percent", 0, "explanation", string.Empty, "disable_flg", 0);
				}).ToList());
		}

		static object Start(User user, JsonElement request, bool tutorial, Dictionary<string, object> onslaught)
		{
			user.RecoverHp();
			List<string> items = request.GetProperty("ItemArray").EnumerateArray().Select(item => Text(item, "item_id")).ToList();
			int price = items.Where(id => user.Items.GetValueOrDefault(id) == 0).Sum(id => GameData.Item(id).Price);
			if(!tutorial && user.Hp < 1) throw new ApiError(4005, "スタミナが足りません。");
			if(user.Coin < price) throw new ApiError(4007, "コインが足りません。");
			if(!tutorial) {
				if(user.Hp == User.HpMax) user.HpTimestamp = User.Now();
				user.Hp--;
			}
			user.Coin -= price;
			foreach(string id in items.Where(id => user.Items.GetValueOrDefault(id) > 0)) user.Items[id]--;
			user.RoundItems = items;
			SkillData skill = GameData.Skill(user.SkillTypeId);
			List<object> charas = RoundCharacters(user).Select(c => (object)D("character_id", c.Id, "score", GameData.Character(c.Id).Score + c.Level * 5)).ToList();
			Dictionary<string, object> reply = D(
				"TUser", TUser(user,
					"dia_count", user.Diamond + user.DiamondCharge, "time_extend_count", user.TimeExtendTickets, "weekly_high_score", user.WeeklyHighScore, "high_score", user.HighScore,
					"MainCharaInfo", D("character_id", user.MainCharacter, "AbilityArray", new List<object>()),
					"SubCharaInfo", D("character_id", user.SubCharacter ?? string.Empty, "AbilityArray", new List<object>()),
					"SkillInfo", D("skill_id", skill.TypeId + "01", "skill_type_id", skill.TypeId, "skill_level", user.SkillLevel(skill.TypeId), "skill_point", skill.Point, "skill_term", skill.Term,
						"value_low", skill.ValueLow, "value_high", skill.ValueHigh, "special_skill_level", 1)),
				"Block", D(
					"CharaBlockInfo", D("CharaArray", charas, "SpCharaArray", new List<object>()),
					"TitanBlockInfo", D("TitanArray", GameData.Titans.Select(t => (object)D("titan_id", t, "titan_score", 150)).ToList(),
						"SpTitanArray", new List<object> { D("titan_id", GameData.BigTitan, "titan_score", 3000, "titan_size", 3, "titan_hp", 6) })),
				"ItemArray", items.Select(id => (object)D("item_id", id, "effect_value", GameData.Item(id).Effect)).ToList(),
				// The supporters' time-up ability (ab003) lengthens the first phase by its level in seconds.
				"Puzzle", D("time_training_mode", tutorial ? TutorialTrainingSecond : TrainingSecond + AbilityLevel(user, "ab003"), "time_titan_mode", tutorial ? TutorialTitanSecond : TitanSecond,
					"feaver_block_count", FeverBlockCount));
			if(onslaught != null) {
				reply["OnslaughtTitan"] = D("titan_onslaught_id", onslaught["titan_onslaught_id"], "titan_id", onslaught["titan_id"], "titan_score", EventTitanScore,
					"titan_size", EventTitanSize, "titan_hp", EventTitanHp, "chain_count", onslaught["chain_count"], "select_probability", onslaught["select_probability"],
					"drop_probability", EventDropProbability, "drop_effect_id", string.Empty);
			}
			return reply;
		}

		// The five characters of a round's blocks: the supporters first, then the user's others.
		static IEnumerable<OwnedCharacter> RoundCharacters(User user)
		{
			IEnumerable<string> order = new[] { user.MainCharacter, user.SubCharacter }.Where(id => id != null)
				.Concat(user.Characters.Keys.Where(id => id != user.MainCharacter && id != user.SubCharacter));
			return order.Take(5).Select(id => user.Characters[id]);
		}

		// The sum of an ability's levels over the two supporters.
		static int AbilityLevel(User user, string ability)
		{
			return RoundCharacters(user).Take(user.SubCharacter == null ? 1 : 2).Where(c => GameData.Character(c.Id).Abilities.Contains(ability)).Sum(c => c.AbilityLevel);
		}

		// A continue takes a ticket, or else diamonds (4006 when too few).
		static object Extend(User user)
		{
			if(user.TimeExtendTickets > 0) user.TimeExtendTickets--;
			else ShopApi.Pay(user, ContinueDiamonds);
			return D("TUser", TUser(user, "dia_count", user.Diamond + user.DiamondCharge, "time_extend_count", user.TimeExtendTickets));
		}

		// The round's result from the two phases the client reports: the score with its bonuses,
		// coins, experience, records and the rank-ups, kept for the user.
		static object Result(Server server, User user, JsonElement request, Dictionary<string, object> onslaught)
		{
			List<string> clearedBefore = MissionApi.ClearedAchievements(user);
			JsonElement result = request.GetProperty("Result");
			JsonElement[] phases = { result.GetProperty("TrainingModeInfo"), result.GetProperty("TitanModeInfo") };
			List<JsonElement> blocks = phases.SelectMany(p => p.GetProperty("BlockArray").EnumerateArray()).ToList();
			int Percent(string item) => user.RoundItems.Contains(item) ? GameData.Item(item).Effect : 0;

			int baseScore = phases.Sum(p => Int(p, "score"));
			int subjugationBonusValue = baseScore * user.TitanScoreBonus / 100;
			int itemBonusValue = baseScore * Percent("item_001") / 100;
			int abilityBonusValue = baseScore * AbilityLevel(user, "ab001") / 100;
			int score = baseScore + subjugationBonusValue + itemBonusValue + abilityBonusValue;
			int coin = phases.Sum(p => Int(p, "coin"));
			coin += coin * (Percent("item_002") + AbilityLevel(user, "ab002")) / 100;
			int exp = (score / ExpScore + phases.Sum(p => Int(p, "exp_bomb_count")) * ExpPerBomb) * (100 + Percent("item_003")) / 100;
			user.Coin += coin;
			user.RoundItems = new List<string>();

			// Records, and the titans defeated: the titan blocks broken, and the event titans the
			// invasion reports.
			List<(string, int)> defeated = blocks.Where(b => Text(b, "id").StartsWith("ch9") && !GameData.EventTitans.Contains(Text(b, "id")))
				.Select(b => (Text(b, "id"), Int(b, "count"))).ToList();
			if(onslaught != null) defeated.Add(((string)onslaught["titan_id"], Int(request.GetProperty("OnslaughtTitan"), "count")));
			foreach((string id, int count) in defeated) {
				if(!user.Titans.ContainsKey(id)) user.Titans[id] = new TitanRecord();
				user.Titans[id].Count += count;
			}
			int titans = defeated.Sum(d => d.Item2);
			user.PlayCount++;
			user.MaxChain = Math.Max(user.MaxChain, phases.Max(p => Int(p, "max_chain")));
			user.MaxCombo = Math.Max(user.MaxCombo, phases.Max(p => Int(p, "max_combo")));
			user.MaxCoin = Math.Max(user.MaxCoin, coin);
			user.DelBlockCount += blocks.Sum(b => Int(b, "count"));
			int bonusBefore = user.TitanScoreBonus;
			user.SubjugationCount += titans;
			user.TitanScoreBonus = user.SubjugationCount / TitansPerBonus;

			// The weekly and all-time high scores; a new weekly best that passes another user moves
			// up the weekly ranking.
			int weeklyBefore = user.WeeklyHighScore;
			bool weeklyBest = score > user.WeeklyHighScore;
			bool best = score > user.HighScore;
			user.WeeklyHighScore = Math.Max(user.WeeklyHighScore, score);
			user.HighScore = Math.Max(user.HighScore, score);
			User passed = weeklyBest ? server.Users.All.Where(o => o != user && o.WeeklyHighScore > weeklyBefore && o.WeeklyHighScore < score)
				.OrderByDescending(o => o.WeeklyHighScore).FirstOrDefault() : null;
			int ranking = 1 + server.Users.All.Count(o => o.WeeklyHighScore > user.WeeklyHighScore);

			// The user's rank, with its reward and the skills it opens.
			int levelBefore = user.Level;
			user.Exp += exp;
			while(user.Exp >= user.Level * RankExp) {
				user.Exp -= user.Level * RankExp;
				user.Level++;
			}
			bool rankUp = user.Level > levelBefore;
			string rewardCategory = !rankUp ? string.Empty : user.Level % 2 == 0 ? "it007" : "it008";
			int reward = !rankUp ? 0 : user.Level % 2 == 0 ? RankUpDiamonds : RankUpCoins;
			if(rewardCategory == "it007") user.Diamond += reward;
			if(rewardCategory == "it008") user.Coin += reward;
			List<object> newSkills = GameData.Skills.Where(s => s.OpenLevel > levelBefore && s.OpenLevel <= user.Level).Select(s => (object)D("skill_type_id", s.TypeId)).ToList();

			// The skill learns from its uses.
			string skill = user.SkillTypeId;
			int skillLevelBefore = user.SkillLevel(skill);
			int skillExpBefore = user.SkillExps.GetValueOrDefault(skill);
			user.SkillExps[skill] = Math.Min((User.SkillLevelMax - 1) * 100, skillExpBefore + phases.Sum(p => Int(p, "skill_count")) * SkillExpPerUse);

			// The characters of the round learn from their blocks broken, up to their level caps.
			List<object> charas = new List<object>();
			foreach(OwnedCharacter chara in RoundCharacters(user)) {
				int broken = blocks.Where(b => Text(b, "id") == chara.Id).Sum(b => Int(b, "count"));
				int level = chara.Level, levelExp = chara.LevelExp, scoreBefore = GameData.Character(chara.Id).Score + chara.Level * 5;
				chara.LevelExp += broken * CharacterExpPerBlock;
				while(chara.LevelExp >= 100 && chara.Level < chara.LevelCap) {
					chara.LevelExp -= 100;
					chara.Level++;
				}
				if(chara.Level >= chara.LevelCap) chara.LevelExp = 0;
				charas.Add(D("chara_id", chara.Id, "user_chara_flg", 1, "level_up_flg", chara.Level > level ? 1 : 0, "chara_level_before", level, "chara_level_after", chara.Level,
					"cap_level", chara.LevelCap, "chara_exp_before", levelExp, "chara_exp_after", chara.LevelExp, "level_cap_flg", chara.Level >= chara.LevelCap ? 1 : 0,
					"chara_score_before", scoreBefore, "chara_score_after", GameData.Character(chara.Id).Score + chara.Level * 5, "delete_count", broken));
			}

			OwnedCharacter passedMain = passed == null ? null : passed.Characters[passed.MainCharacter];
			Dictionary<string, object> reply = D(
				"TUser", TUser(user, "coin_count", user.Coin, "dia_count", user.Diamond + user.DiamondCharge, "level", user.Level, "exp", user.Exp),
				"Result", D(
					"PuzzleInfo", D("score", score, "subjugation_bonus", bonusBefore, "subjugation_bonus_value", subjugationBonusValue, "item_bonus", Percent("item_001"),
						"item_bonus_value", itemBonusValue, "rank_bonus", 0, "rank_bonus_value", 0, "ability_bonus_value", abilityBonusValue, "user_exp", exp, "coin", coin,
						"weekly_high_score", user.WeeklyHighScore, "high_score", user.HighScore),
					"RecordInfo", D(
						"UserLevelInfo", D("level_up_flg", rankUp ? 1 : 0, "level_before", levelBefore, "level_after", user.Level, "score_bonus", 0,
							"item_category", rewardCategory, "item_id", rewardCategory, "item_count", reward),
						"weekly_high_score_flg", weeklyBest ? 1 : 0, "high_score_flg", best ? 1 : 0, "ranking_flg", passed != null ? 1 : 0, "ranking_no", ranking,
						"ChangeUserInfo", passed == null ? D("name", string.Empty, "rank", 0, "high_score", 0, "main_character_id", string.Empty, "sub_character_id", string.Empty,
							"skill_type_id", string.Empty, "main_chara_level", 0, "main_chara_special_skill_level", 0, "ranking", 0) :
							D("name", passed.Name, "rank", passed.Level, "high_score", passed.WeeklyHighScore, "main_character_id", passed.MainCharacter,
							"sub_character_id", passed.SubCharacter ?? string.Empty, "skill_type_id", passed.SkillTypeId, "main_chara_level", passedMain.Level,
							"main_chara_special_skill_level", passedMain.SkillLevel, "ranking", ranking + 1),
						"subjugation_flg", user.TitanScoreBonus > bonusBefore ? 1 : 0, "subjugation_count", user.SubjugationCount,
						"subjugation_border", (user.TitanScoreBonus + 1) * TitansPerBonus, "subjugation_bonus_before", bonusBefore, "subjugation_bonus", user.TitanScoreBonus),
					"SkillLevelInfo", D("skill_type_id", skill, "level_up_flg", user.SkillLevel(skill) > skillLevelBefore ? 1 : 0, "skill_level_before", skillLevelBefore,
						"skill_level_after", user.SkillLevel(skill), "skill_level_max", User.SkillLevelMax, "skill_exp_before", skillExpBefore % 100,
						"skill_exp_after", user.SkillExps[skill] % 100, "NewSkillArray", newSkills),
					"CharaArray", charas));
			MissionApi.Report(user, score, titans, clearedBefore, (Dictionary<string, object>)reply["Result"]);
			// An invasion's drop puts coins in the present box.
			if(onslaught != null) {
				bool drop = Int(request.GetProperty("OnslaughtTitan"), "drop_flg") != 0;
				if(drop) user.Give("it008", EventDropCoins, "巨人襲来の戦利品");
				reply["DropItem"] = D("item_category", drop ? "it008" : string.Empty, "item_id", drop ? "it008" : string.Empty, "item_num", drop ? EventDropCoins : 0);
			}
			return reply;
		}
	}
}
