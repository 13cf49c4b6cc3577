// Part of the stand-in for the game's server (stubs/GameServer, see Program.cs).
// The options screens: Options/, Options/purchaseInfo/, Options/getSkinList/, Options/changeSkin/,
// Options/userRecord/, Options/subjugationDetail/, Options/getCharaList/, Options/firstView/, and
// moving an account to another device: Options/issueTakeOver/, Options/executeTakeOver/.
using System;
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
			server.Handle("Options/issueTakeOver", (user, request) => {
				user.TakeOverPassword = Text(request, "pass");
				user.TakeOverCode = Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();
				return D("TUser", TUser(user, "name", user.Name, "password", user.TakeOverPassword, "take_over_cord", user.TakeOverCode));
			});
			server.Handle("Options/executeTakeOver", (user, request) => TakeOver(server, user, Text(request, "take_over_cord").Trim(), Text(request, "pass").Trim()));
			server.Handle("Options/getCharaList", (user, request) => CharacterList(user));
			server.Handle("Options/firstView", (user, request) => {
				if(user.Characters.TryGetValue(Text(request, "character_id"), out OwnedCharacter chara)) chara.New = false;
				return CharacterList(user);
			});
		}

		// The new device takes over an account: a code nobody issued is 4041, a wrong password 4039,
		// the device's own code 4042. The account moves to the new device's id; the sign-up the new
		// device made for itself is dropped.
		static object TakeOver(Server server, User user, string code, string password)
		{
			User account = server.Users.All.FirstOrDefault(u => u.TakeOverCode != null && u.TakeOverCode == code);
			if(account == null) throw new ApiError(4041, "引き継ぎコードが見つかりません。");
			if(account == user) throw new ApiError(4042, "この端末のコードは使えません。");
			if(account.TakeOverPassword != password) throw new ApiError(4039, "パスワードが違います。");
			account.DeviceId = user.DeviceId;
			account.TakeOverCode = account.TakeOverPassword = null;
			server.Users.Remove(user);
			return D("TUser", D("level", account.Level, "name", account.Name, "take_over_user_id", account.Id));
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
