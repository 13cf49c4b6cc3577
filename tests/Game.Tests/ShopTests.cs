/*
 * Buys through the header's plus buttons. Diamonds go through UM_InAppPurchaseManager, while coins
 * and stamina are paid with diamonds. The helpers open a shop, tap a row and wait for its confirm
 * page, named by the shop plus _C. The paid test calls SetNextPurchasePaid(true), and the unpaid
 * test leaves it unset and sees the purchase stop. Results are checked both on the server User and
 * in the header text.
 */
using Xunit;

namespace Game.Tests
{
	// The header's shops: diamonds from the store, coins and stamina for diamonds.
	public class ShopTests
	{
		// Up to the confirm of the pack in the row.
		static void ChooseDiamondPack(TestGame phone, string row)
		{
			phone.StartAtTopPage();
			phone.Tap("Wrap_Diamond/Btn_Plus_Brown");
			phone.RunUntil("ShopDiamond");
			phone.Tap("Wrap_Windows_1/" + row + "/Btn_Bg_Window_Mid/Btn_Buy");
			phone.RunUntil("ShopDiamond_C");
		}

		/// <summary>
		/// Waits only for the confirm page. ExchangeFirstRow also agrees with Btn_Yes and leaves
		/// the wait for the result to the caller, because success and shortfall lead to different
		/// pages.
		/// </summary>
		static void OpenFirstRow(TestGame phone, string plusButton, string shop)
		{
			phone.Tap(plusButton);
			phone.RunUntil(shop);
			phone.Tap("Wrap_Windows_1/Element0/Btn_Bg_Window_Mid");
			phone.RunUntil(shop + "_C");
		}

		static void ExchangeFirstRow(TestGame phone, string plusButton, string shop)
		{
			OpenFirstRow(phone, plusButton, shop);
			phone.Tap("Btn_Yes");
		}

		[Fact]
		public void AnUnpaidPurchaseStopsWithTheBalanceUnchanged()
		{
			using(TestGame phone = new TestGame()) {
				ChooseDiamondPack(phone, "Element0");
				phone.Tap("Btn_Yes");
				// The header shows the total of Diamond and DiamondCharge. After the stop, that
				// total must equal the Diamond read here.
				int diamonds = phone.User.Diamond;
				phone.RunUntil("ShopDiamond_PE");
				Assert.Contains("ダイヤの購入を中止しました", phone.Text("Dialog_Text"));
				phone.Tap("Btn_OK");
				phone.RunUntil("ShopDiamond");
				Assert.Equal(diamonds, phone.User.Diamond + phone.User.DiamondCharge);
				Assert.Equal(diamonds.ToString(), phone.Text("Parts_Header/Wrap_Diamond/Num_General"));
			}
		}

		[Fact]
		public void APaidPurchaseGrantsThePrizeAndBonus()
		{
			using(TestGame phone = new TestGame()) {
				UM_InAppPurchaseManager.SetNextPurchasePaid(true);
				ChooseDiamondPack(phone, "Element1");
				// Row Element1's box shows 52, the total that the purchase then grants.
				Assert.Equal("52", phone.Text("Popup_Shop_Dia_Buy_Q/Wrap_Contents/Window_01/Btn_Bg_Window_Mid/Bg_PropatyBox/Num_General"));
				phone.Tap("Btn_Yes");
				int bought = phone.User.DiamondCharge;
				int free = phone.User.Diamond;
				phone.RunUntil("ShopDiamond_P_C");
				// The second pack: 50 bought diamonds and a bonus of 2 free ones.
				Assert.Equal(bought + 50, phone.User.DiamondCharge);
				Assert.Equal(free + 2, phone.User.Diamond);
				phone.Tap("Btn_Close");
				phone.RunUntil("ShopDiamond");
				// The header total is bought + free + 52.
				Assert.Equal((bought + free + 52).ToString(), phone.Text("Parts_Header/Wrap_Diamond/Num_General"));
			}
		}

		[Fact]
		public void DiamondsBuyTheCoinsTheRowShowed()
		{
			using(TestGame phone = new TestGame()) {
				phone.StartAtTopPage();
				int coins = phone.User.Coin;
				int diamonds = phone.User.Diamond;
				ExchangeFirstRow(phone, "Wrap_Coin/Btn_Plus_Brown", "ShopCoin");
				phone.RunUntil("ShopCoin_PC");
				// The first coin row gives 1000 coins for 10 diamonds. The coin texts group
				// thousands, so 1000 shows as 1,000.
				Assert.Equal("1,000", phone.Text("Popup_Shop_Coin_Buy_A/Wrap_Contents/Window_01/Bg_Window_Mid/Bg_PropatyBox/Num_General"));
				Assert.Equal(string.Format("{0:#,0}", coins + 1000), phone.Text("Parts_Header/Wrap_Coin/Num_General"));
				Assert.Equal((diamonds - 10).ToString(), phone.Text("Parts_Header/Wrap_Diamond/Num_General"));
			}
		}

		[Fact]
		public void DiamondsBuyTheStaminaTheRowShowed()
		{
			using(TestGame phone = new TestGame()) {
				phone.StartAtTopPage();
				OpenFirstRow(phone, "Wrap_Stamina/Btn_Plus_Brown", "ShopStamina");
				// The diamond count 5 shows on the row, on the confirm, and again on the result.
				Assert.Equal("5", phone.Text("Element0/Btn_Bg_Window_Mid/Num_DiaCount"));
				Assert.Equal("5", phone.Text("Popup_Shop_Stamina_Buy_Q/Wrap_Contents/Window_01/Num_DiaCount"));
				phone.Tap("Btn_Yes");
				phone.RunUntil("ShopStamina_PC");
				Assert.Equal("5", phone.Text("Popup_Shop_Stamina_Buy_A/Wrap_Contents/Window_01/Num_DiaCount"));
				// Stamina may pass HpMax. Being one over shows in the header's overflow field as
				// 1.
				Assert.Equal(GameServer.User.HpMax + 1, phone.User.Hp);
				Assert.Equal("1", phone.Text("Parts_Header/Wrap_Stamina/Wrap_Stamina_overflow/Num_General"));
			}
		}

		[Fact]
		public void TooFewDiamondsOpenTheNotEnoughPromptThatLeadsToTheDiamondShop()
		{
			using(TestGame phone = new TestGame()) {
				phone.StartAtTopPage();
				// Three diamonds are fewer than the 10 that the first coin row costs in the test
				// above. The shortfall page opens and nothing is spent.
				phone.User.Diamond = 3;
				ExchangeFirstRow(phone, "Wrap_Coin/Btn_Plus_Brown", "ShopCoin");
				phone.RunUntil("ShopCoin_PS");
				Assert.Equal(3, phone.User.Diamond);
				phone.Tap("Btn_Dia_Buy");
				phone.RunUntil("ShopDiamond");
			}
		}
	}
}
