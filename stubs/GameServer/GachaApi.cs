// The gacha: Gachas/getList/ (and the draw, Gachas/execute/).
using System.Collections.Generic;
using static GameServer.Reply;

namespace GameServer
{
	public static class GachaApi
	{
		public const int NormalPrice = 1000;
		public const int PremiumPrice = 5000;

		public static void Register(Server server)
		{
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
