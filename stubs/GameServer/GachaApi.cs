// Part of the stand-in for the game's server (stubs/GameServer, see Program.cs).
// The gacha: Gachas/getList/ and the draw, Gachas/execute/. A draw takes the gacha's coins and
// gives a character from its pool: a new one joins the user, an owned one learns its skill further.
using System;
using System.Collections.Generic;
using System.Linq;
using static GameServer.Reply;

namespace GameServer
{
	public static class GachaApi
	{
		public const int NormalPrice = 1000;
		public const int PremiumPrice = 5000;

		// Skill experience an owned character gains when drawn again.
		const int SkillExpPerDraw = 50;

		static readonly Random random = new Random();

		// The premium gacha draws from the characters with the higher scores.
		static List<CharacterData> Pool(string gachaId)
		{
			return gachaId == "gc002" ? GameData.Characters.Where(c => c.Score >= 110).ToList() : GameData.Characters;
		}

		static object Draw(User user, string gachaId)
		{
			if(gachaId != "gc001" && gachaId != "gc002") throw new ApiError(4046, "そのガチャはありません。");
			int price = gachaId == "gc002" ? PremiumPrice : NormalPrice;
			if(user.Coin < price) throw new ApiError(4007, "コインが足りません。");
			user.Coin -= price;
			List<CharacterData> pool = Pool(gachaId);
			CharacterData drawn = pool[random.Next(pool.Count)];
			bool isNew = !user.Characters.ContainsKey(drawn.Id);
			if(isNew) user.Characters[drawn.Id] = new OwnedCharacter { Id = drawn.Id };
			OwnedCharacter chara = user.Characters[drawn.Id];
			int levelBefore = chara.SkillLevel;
			int expBefore = chara.SkillExp;
			if(!isNew && chara.SkillLevel < 10) {
				chara.SkillExp += SkillExpPerDraw;
				if(chara.SkillExp >= 100) {
					chara.SkillExp -= 100;
					chara.SkillLevel++;
				}
			}
			return D("TUser", TUser(user, "coin", user.Coin, "diamond", user.Diamond + user.DiamondCharge),
				"GachaResult", D("character_id", drawn.Id, "level", chara.Level, "max_level", drawn.LevelMax, "exp", chara.LevelExp,
					"special_skill_level_flg", chara.SkillLevel > levelBefore ? 1 : 0, "special_skill_level_before", levelBefore, "special_skill_level", chara.SkillLevel,
					"max_special_skill_level", 10, "special_skil_exp_before", expBefore, "special_skil_exp", chara.SkillExp,
					"level_limit_release", drawn.LimitReleaseCoin, "level_cap_flag", 0, "new", isNew ? 1 : 0));
		}

		public static void Register(Server server)
		{
			server.Handle("Gachas/execute", (user, request) => Draw(user, Text(request, "gacha_id")));
			server.Handle("Gachas/getList", (user, request) => D(
				"TUser", TUser(user, "coin", user.Coin, "diamond", user.Diamond + user.DiamondCharge),
				"MGachas", new List<object> {
					D("gacha_id", "gc001", "type", 1, "virtual_price", NormalPrice, "real_price", 0, "ticket_num", 0, "status", 0, "name", "ノーマルガチャ", "confirm_text", NormalPrice + "コインでガチャを引きますか？"),
					D("gacha_id", "gc002", "type", 2, "virtual_price", PremiumPrice, "real_price", 0, "ticket_num", 0, "status", 0, "name", "プレミアムガチャ", "confirm_text", PremiumPrice + "コインでプレミアムガチャを引きますか？##レアなキャラクターが出やすくなっています。"),
				},
				"GachaCampaign", D("name", string.Empty, "pict", string.Empty, "end_date", 0)));
		}
	}
}
