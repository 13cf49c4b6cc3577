// Part of the stand-in for the game's server (stubs/GameServer, see Program.cs).
// Supporters, their level cap and the skill: Supporters/, Supporters/update/,
// Supporters/getListBySkillId/, Options/maxLvupExecute/, Skills/getList/, Skills/firstView/,
// Skills/change/.
using System.Collections.Generic;
using System.Linq;
using static GameServer.Reply;

namespace GameServer
{
	public static class SupporterApi
	{
		public static void Register(Server server)
		{
			server.Handle("Supporters", (user, request) => Supporters(user, user.Characters.Values));
			server.Handle("Supporters/update", (user, request) => {
				string sub = Text(request, "support_id2");
				user.MainCharacter = Text(request, "support_id1");
				user.SubCharacter = sub == string.Empty ? null : sub;
				return D("TUser", TUser(user), "result", 0);
			});
			server.Handle("Supporters/getListBySkillId", (user, request) => {
				string skill = Text(request, "skill_type_id");
				return Supporters(user, user.Characters.Values.Where(c => GameData.Character(c.Id).SkillTypeId == skill));
			});
			server.Handle("Options/maxLvupExecute", (user, request) => {
				OwnedCharacter chara = user.Characters[Text(request, "character_id")];
				int price = GameData.Character(chara.Id).LimitReleaseCoin;
				if(user.Coin < price) throw new ApiError(4007, "コインが足りません。");
				user.Coin -= price;
				chara.LevelLimitRelease++;
				return OptionsApi.CharacterList(user);
			});
			server.Handle("Skills/getList", (user, request) => Skills(user));
			server.Handle("Skills/firstView", (user, request) => {
				string skill = Text(request, "skill_type_id");
				if(!user.SeenSkills.Contains(skill)) user.SeenSkills.Add(skill);
				return Skills(user);
			});
			server.Handle("Skills/change", (user, request) => {
				user.SkillTypeId = Text(request, "skill_type_id");
				return Skills(user);
			});
		}

		static object Supporters(User user, IEnumerable<OwnedCharacter> characters)
		{
			return D("TUser", TUser(user),
				"TUserSupporter", D("main_character_id", user.MainCharacter, "sub_character_id", user.SubCharacter ?? string.Empty),
				"TUserChara", characters.Select(c => (object)Character(c)).ToList());
		}

		// Every skill; a skill is released from its opening rank on.
		static object Skills(User user)
		{
			return D("TUser", TUser(user), "SkillArray", GameData.Skills.Select(s => (object)D("skill_type_id", s.TypeId, "value_low", s.ValueLow, "value_high", s.ValueHigh,
				"skill_term", s.Term, "release_flg", user.Level >= s.OpenLevel ? 1 : 0, "skill_open_level", s.OpenLevel, "skill_level", user.SkillLevel(s.TypeId), "skill_max_level", User.SkillLevelMax,
				"skill_exp", user.SkillExps.GetValueOrDefault(s.TypeId) % 100, "set_flg", s.TypeId == user.SkillTypeId ? 1 : 0, "new_flg", user.Level >= s.OpenLevel && !user.SeenSkills.Contains(s.TypeId) ? 1 : 0,
				"special_skill_level", 1)).ToList());
		}
	}
}
