// The options screens: Options/, Options/purchaseInfo/, Options/getSkinList/, Options/changeSkin/,
// Options/userRecord/, Options/subjugationDetail/, Options/getCharaList/, Options/firstView/.
using System.Collections.Generic;
using System.Linq;
using static GameServer.Reply;

namespace GameServer
{
	public static class OptionsApi
	{
		public static void Register(Server server)
		{
			server.Handle("Options", (user, request) => D(
				"TUser", TUser(user, "name", user.Name, "sound_bgm", 1, "sound_se", 1, "total_subjugation_count", user.SubjugationCount),
				"PurchaseInfo", D("coin_free", user.Coin - user.CoinCharge, "coin_charge", user.CoinCharge, "diamond_free", user.Diamond, "diamond_charge", user.DiamondCharge),
				"Record", Record(user),
				"Titan", Titans(user),
				"LoginBonusInfo", new List<object>()));
			server.Handle("Options/purchaseInfo", (user, request) => D(
				"TUser", TUser(user, "coin_free", user.Coin - user.CoinCharge, "coin_charge", user.CoinCharge, "diamond_free", user.Diamond, "diamond_charge", user.DiamondCharge)));
			server.Handle("Options/getSkinList", (user, request) => Skins(user));
			server.Handle("Options/changeSkin", (user, request) => {
				string skin = Text(request, "skin_id");
				if(!user.Skins.Contains(skin)) throw new ApiError(4044, "そのデザインは持っていません。");
				user.SkinId = skin;
				return Skins(user);
			});
			server.Handle("Options/userRecord", (user, request) => D("TUser", TUser(user), "Record", Record(user)));
			server.Handle("Options/subjugationDetail", (user, request) => D(
				"TUser", TUser(user, "total_subjugation_count", user.SubjugationCount), "Titan", Titans(user)));
			server.Handle("Options/getCharaList", (user, request) => CharacterList(user));
			server.Handle("Options/firstView", (user, request) => {
				if(user.Characters.TryGetValue(Text(request, "character_id"), out OwnedCharacter chara)) chara.New = false;
				return CharacterList(user);
			});
		}

		static object Skins(User user)
		{
			return D("TUser", TUser(user), "SkinArray", user.Skins.Select(s => (object)D("skin_id", s, "set_flg", s == user.SkinId ? 1 : 0)).ToList());
		}

		static object Record(User user)
		{
			return D("name", user.Name, "level", user.Level, "subjugation_count", user.SubjugationCount, "titan_score_bonus", user.TitanScoreBonus,
				"high_score", user.HighScore, "max_chain", user.MaxChain, "max_combo", user.MaxCombo, "max_coin", user.MaxCoin,
				"collection_count", user.Characters.Count, "total_play_count", user.PlayCount, "del_block_count", user.DelBlockCount);
		}

		// Every titan; those not yet defeated are not shown.
		static List<object> Titans(User user)
		{
			return GameData.Titans.Append(GameData.BigTitan).Concat(GameData.EventTitans).Select(id => {
				TitanRecord record = user.Titans.TryGetValue(id, out TitanRecord r) ? r : new TitanRecord();
				return (object)D("titan_id", id, "subjugation_count", record.Count, "score", record.Score, "view_flg", record.Count > 0 ? 1 : 0);
			}).ToList();
		}

		public static object CharacterList(User user)
		{
			return D("TUser", TUser(user, "coin", user.Coin),
				"TUserChara", user.Characters.Values.Select(c => (object)Character(c, "new_flg", c.New ? 1 : 0)).ToList());
		}
	}
}
