// Part of the stand-in for the game's server (stubs/GameServer, see Program.cs).
// The shops: diamonds from the store (Stores/getList/, Stores/notice/, Stores/purchase/), and
// diamonds exchanged for coins or stamina (Exchanges/getListCoin/, Exchanges/getListAp/,
// Exchanges/exchangeCoin/, Exchanges/exchangeAp/).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using static GameServer.Reply;

namespace GameServer
{
	public static class ShopApi
	{
		class Offer
		{
			public string Id;
			public int Prize;
			public int Bonus;
			public int Price;
		}

		// The store's products (ids and prices as the billing client lists them) and what they give.
		static readonly List<Offer> products = new List<Offer> {
			new Offer { Id = "shingeki0001", Prize = 10, Bonus = 0, Price = 120 },
			new Offer { Id = "shingeki0002", Prize = 50, Bonus = 2, Price = 600 },
			new Offer { Id = "shingeki0003", Prize = 100, Bonus = 8, Price = 1200 },
			new Offer { Id = "shingeki0004", Prize = 250, Bonus = 28, Price = 3000 },
			new Offer { Id = "shingeki0005", Prize = 400, Bonus = 58, Price = 4800 },
			new Offer { Id = "shingeki0006", Prize = 650, Bonus = 108, Price = 7800 },
			new Offer { Id = "shingeki0007", Prize = 820, Bonus = 180, Price = 9800 },
		};

		// Coins and stamina for diamonds.
		static readonly List<Offer> coinOffers = new List<Offer> {
			new Offer { Id = "exc001", Prize = 1000, Bonus = 0, Price = 10 },
			new Offer { Id = "exc002", Prize = 5000, Bonus = 500, Price = 45 },
			new Offer { Id = "exc003", Prize = 12000, Bonus = 3000, Price = 100 },
		};
		static readonly List<Offer> staminaOffers = new List<Offer> {
			new Offer { Id = "exa001", Prize = 1, Bonus = 0, Price = 5 },
			new Offer { Id = "exa002", Prize = 5, Bonus = 1, Price = 20 },
		};

		// Notice tokens waiting for their purchase, and the product each names.
		static readonly Dictionary<string, string> tokens = new Dictionary<string, string>();

		public static void Register(Server server)
		{
			server.Handle("Stores/getList", (user, request) => D("TUser", TUser(user), "StoreListArray", Rows(products, "product_id")));
			server.Handle("Stores/notice", (user, request) => {
				Offer product = Find(products, Text(request, "product_id"), Text(request, "sale_id"));
				string token = System.Guid.NewGuid().ToString("N");
				tokens[token] = product.Id;
				return D("token", token, "possible_flg", 1);
			});
			server.Handle("Stores/purchase", (user, request) => Purchase(user, request));
			server.Handle("Exchanges/getListCoin", (user, request) => CoinList(user));
			server.Handle("Exchanges/getListAp", (user, request) => StaminaList(user));
			server.Handle("Exchanges/exchangeCoin", (user, request) => {
				Offer offer = Find(coinOffers, Text(request, "exchange_id"), Text(request, "sale_id"));
				Pay(user, offer.Price);
				user.Coin += offer.Prize + offer.Bonus;
				return CoinList(user);
			});
			server.Handle("Exchanges/exchangeAp", (user, request) => {
				Offer offer = Find(staminaOffers, Text(request, "exchange_id"), Text(request, "sale_id"));
				user.RecoverHp();
				Pay(user, offer.Price);
				user.Hp += offer.Prize + offer.Bonus;
				return StaminaList(user);
			});
		}

		static List<object> Rows(List<Offer> offers, string idKey)
		{
			return offers.Select(o => (object)D(idKey, o.Id, "prize_count", o.Prize, "bonus_count", o.Bonus, "price", o.Price,
				"sale_id", string.Empty, "sale_flg", 0, "ex_sale_message", string.Empty, "ex_sale_term_start", 0, "ex_sale_term_end", 0)).ToList();
		}

		static object CoinList(User user)
		{
			return D("TUser", TUser(user, "dia_count", user.Diamond + user.DiamondCharge, "coin_count", user.Coin), "ExchangeListArray", Rows(coinOffers, "exchange_id"));
		}

		static object StaminaList(User user)
		{
			return D("TUser", TUser(user, "dia_count", user.Diamond + user.DiamondCharge), "ExchangeListArray", Rows(staminaOffers, "exchange_id"));
		}

		// An offer on sale now; none runs a sale, so any sale id names one that has ended (4049).
		static Offer Find(List<Offer> offers, string id, string saleId)
		{
			if(saleId != string.Empty) throw new ApiError(4049, "セールは終了しました。");
			return offers.Find(o => o.Id == id) ?? throw new ApiError(4048, "その商品はありません。");
		}

		// Diamonds are spent, free ones first; too few is 4006.
		public static void Pay(User user, int diamonds)
		{
			if(user.Diamond + user.DiamondCharge < diamonds) throw new ApiError(4006, "ダイヤが足りません。");
			int free = System.Math.Min(user.Diamond, diamonds);
			user.Diamond -= free;
			user.DiamondCharge -= diamonds - free;
		}

		// A store purchase counts when its receipt is Google Play's for the product the notice token
		// names, and paid; then the prize comes as bought diamonds and the bonus as free ones.
		static object Purchase(User user, JsonElement request)
		{
			string token = Text(request, "token");
			int result = 1;
			string cause = "invalid receipt";
			if(tokens.TryGetValue(token, out string productId) && productId == Text(request, "product_id")) {
				JsonElement receipt = JsonDocument.Parse(Text(request, "receipt")).RootElement;
				JsonElement purchase = receipt.GetProperty("Payload").GetProperty("json");
				if(receipt.GetProperty("Store").GetString() == "GooglePlay" && purchase.GetProperty("productId").GetString() == productId && purchase.GetProperty("purchaseState").GetInt32() == 0) {
					Offer product = products.Find(o => o.Id == productId);
					user.DiamondCharge += product.Prize;
					user.Diamond += product.Bonus;
					tokens.Remove(token);
					result = 0;
					cause = string.Empty;
				}
			}
			return D("token", token, "ValidationResult", D("result", result, "cause", cause),
				"ItemInfo", D("dia_count_charge", user.DiamondCharge, "dia_count_free", user.Diamond, "dia_count", user.Diamond + user.DiamondCharge));
		}
	}
}
