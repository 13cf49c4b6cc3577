// Part of the stand-in for the game's server (stubs/GameServer, see Program.cs).
// Builders for the reply shapes the client's Post* methods read.
using System.Collections.Generic;
using System.Text.Json;

namespace GameServer
{
	public static class Reply
	{
		// A JSON object from alternating keys and values.
		public static Dictionary<string, object> D(params object[] pairs)
		{
			Dictionary<string, object> map = new Dictionary<string, object>();
			for(int i = 0; i + 1 < pairs.Length; i += 2) map[(string)pairs[i]] = pairs[i + 1];
			return map;
		}

		// The TUser every reply carries: stamina and the sale flags, with any extra keys.
		public static Dictionary<string, object> TUser(User user, params object[] pairs)
		{
			user.RecoverHp();
			Dictionary<string, object> map = D("hp", user.Hp, "hp_timestamp", user.HpTimestamp, "hp_sale_flg", 0, "coin_sale_flg", 0, "diamond_sale_flg", 0);
			foreach(KeyValuePair<string, object> pair in D(pairs)) map[pair.Key] = pair.Value;
			return map;
		}

		public static string Text(JsonElement request, string key)
		{
			return request.GetProperty(key).GetString();
		}

		public static int Int(JsonElement request, string key)
		{
			return request.GetProperty(key).GetInt32();
		}

		// A character of the user as the character lists show it.
		public static Dictionary<string, object> Character(OwnedCharacter chara, params object[] pairs)
		{
			CharacterData data = GameData.Character(chara.Id);
			Dictionary<string, object> row = D("character_id", chara.Id, "level", chara.Level, "level_max", chara.LevelCap,
				"level_exp", chara.LevelExp, "special_skill_level", chara.SkillLevel, "max_special_skill_level", 10, "special_skill_level_exp", chara.SkillExp,
				"level_limit_release", data.LimitReleaseCoin, "level_limit_flg", chara.Level >= chara.LevelCap ? 1 : 0, "score", data.Score + chara.Level * 5,
				"skill_type_id", data.SkillTypeId, "AbilityArray", Abilities(chara));
			foreach(KeyValuePair<string, object> pair in D(pairs)) row[pair.Key] = pair.Value;
			return row;
		}

		// The abilities of a character at its level: ability_id, ability_type_id, levels.
		public static List<object> Abilities(OwnedCharacter chara, params object[] pairs)
		{
			List<object> list = new List<object>();
			foreach(string ability in GameData.Character(chara.Id).Abilities) {
				Dictionary<string, object> row = D("ability_id", ability, "ability_type_id", "abt" + ability.Substring(2), "ability_level", chara.AbilityLevel, "ability_max_level", 5);
				foreach(KeyValuePair<string, object> pair in D(pairs)) row[pair.Key] = pair.Value;
				list.Add(row);
			}
			return list;
		}
	}
}
