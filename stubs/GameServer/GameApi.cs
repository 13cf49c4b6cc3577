// The puzzle round: Games/start/ (and, with the setup and the results, the other Games
// endpoints). A round costs one stamina, except the tutorial's practice round.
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

		public static void Register(Server server)
		{
			server.Handle("Games/start", (user, request) => Start(user, Int(request, "play_mode") == 1));
		}

		static object Start(User user, bool tutorial)
		{
			user.RecoverHp();
			if(!tutorial) {
				if(user.Hp < 1) throw new ApiError(4005, "スタミナが足りません。");
				if(user.Hp == User.HpMax) user.HpTimestamp = User.Now();
				user.Hp--;
			}
			SkillData skill = GameData.Skill(user.SkillTypeId);
			List<object> charas = RoundCharacters(user).Select(c => (object)D("character_id", c.Id, "score", GameData.Character(c.Id).Score + c.Level * 5)).ToList();
			return D(
				"TUser", TUser(user,
					"dia_count", user.Diamond + user.DiamondCharge, "time_extend_count", 0, "weekly_high_score", user.WeeklyHighScore, "high_score", user.HighScore,
					"MainCharaInfo", D("character_id", user.MainCharacter, "AbilityArray", new List<object>()),
					"SubCharaInfo", D("character_id", user.SubCharacter ?? string.Empty, "AbilityArray", new List<object>()),
					"SkillInfo", D("skill_id", skill.TypeId + "01", "skill_type_id", skill.TypeId, "skill_level", 1, "skill_point", skill.Point, "skill_term", skill.Term,
						"value_low", skill.ValueLow, "value_high", skill.ValueHigh, "special_skill_level", 1)),
				"Block", D(
					"CharaBlockInfo", D("CharaArray", charas, "SpCharaArray", new List<object>()),
					"TitanBlockInfo", D("TitanArray", GameData.Titans.Select(t => (object)D("titan_id", t, "titan_score", 150)).ToList(),
						"SpTitanArray", new List<object> { D("titan_id", GameData.BigTitan, "titan_score", 3000, "titan_size", 3, "titan_hp", 6) })),
				"ItemArray", new List<object>(),
				"Puzzle", D("time_training_mode", tutorial ? TutorialTrainingSecond : TrainingSecond, "time_titan_mode", tutorial ? TutorialTitanSecond : TitanSecond, "feaver_block_count", FeverBlockCount));
		}

		// The five characters of a round's blocks: the supporters first, then the user's others.
		static IEnumerable<OwnedCharacter> RoundCharacters(User user)
		{
			IEnumerable<string> order = new[] { user.MainCharacter, user.SubCharacter }.Where(id => id != null)
				.Concat(user.Characters.Keys.Where(id => id != user.MainCharacter && id != user.SubCharacter));
			return order.Take(5).Select(id => user.Characters[id]);
		}
	}
}
