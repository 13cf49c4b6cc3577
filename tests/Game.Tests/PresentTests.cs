/*
 * Checks the present box against the server-side User. Presents are added with Give, the box is
 * opened from my page, and presents are received one at a time or all at once. The coin cap and
 * mission rewards also feed the box. Each test clears Presents first, so the counts and Single
 * asserts see only what the test added.
 */
using System.Linq;
using GameServer;
using Xunit;

namespace Game.Tests
{
	// The present box and the missions whose rewards arrive there.
	public class PresentTests
	{
		// My page's present box, holding what the server put there.
		static void OpenPresents(TestGame phone)
		{
			phone.Tap("Btn_Mypage");
			phone.RunUntil("MyPage");
			phone.Tap("Btn_Side_Present");
			phone.RunUntil("Present");
		}

		/// <summary>
		/// This leaves the wait for the result page to the caller, since a refused receive leads to
		/// a different page.
		/// </summary>
		static void Receive(TestGame phone)
		{
			phone.Tap("Btn_Confirmation");
			phone.RunUntil("PresentReceiveConfirm");
			phone.Tap("Btn_Get");
		}

		[Fact]
		public void ReceivingOneMovesItsCoinsToTheHeaderAndOffTheList()
		{
			using(TestGame phone = new TestGame()) {
				phone.StartAtTopPage();
				User user = phone.User;
				user.Presents.Clear();
				user.Give("it008", 1000, "テストのプレゼント");
				user.Give("it007", 3, "テストのプレゼント");
				int coins = user.Coin;
				OpenPresents(phone);
				// The badge counts the presents: 2 before receiving, and 1 after the 1000-coin
				// present leaves.
				Assert.Equal("2", phone.Text("Wrap_Others/Bg_Num/Text"));
				Receive(phone);
				phone.RunUntil("PresentReceiveResult");
				Assert.Equal(coins + 1000, user.Coin);
				// The format groups thousands, so for example 12345 coins show as 12,345.
				Assert.Equal(string.Format("{0:#,0}", coins + 1000), phone.Text("Parts_Header/Wrap_Coin/Num_General"));
				phone.Tap("Btn_Back_L");
				phone.RunUntil("Present");
				Assert.Equal("1", phone.Text("Wrap_Others/Bg_Num/Text"));
				Assert.Equal("it007", user.Presents.Single().PresentId);
			}
		}

		[Fact]
		public void ReceivingAllEmptiesTheBox_OverTheCapAPresentStays()
		{
			using(TestGame phone = new TestGame()) {
				phone.StartAtTopPage();
				User user = phone.User;
				user.Presents.Clear();
				user.Give("it008", 1000, "テストのプレゼント");
				// With coins 500 below HoldMax, another 1000 would pass the cap, so the receive is
				// refused and the present stays.
				user.Coin = PresentApi.HoldMax - 500;
				OpenPresents(phone);
				Receive(phone);
				phone.RunUntil("PresentReceiveCom_E_Over");
				phone.Tap("Btn_OK");
				phone.RunUntil("Present");
				Assert.Single(user.Presents);

				// Coins are reset to 0 so the same 1000 now fits. Receive-all takes it along with
				// it009, which adds one to Hp.
				user.Coin = 0;
				user.Give("it009", 1, "テストのプレゼント");
				int stamina = user.Hp;
				phone.Tap("Btn_Collectively_Receive");
				phone.RunUntil("PresentReceiveAllConfirm");
				phone.Tap("Btn_Get");
				phone.RunUntil("PresentReceiveAllResult");
				Assert.Empty(user.Presents);
				Assert.Equal(1000, user.Coin);
				Assert.Equal(stamina + 1, user.Hp);
				phone.Tap("Btn_Close");
				phone.RunUntil("Present");
				// Once the box is empty, the receive-all button is gone.
				Assert.Null(phone.Host.Find("Btn_Collectively_Receive"));
			}
		}

		[Fact]
		public void AClearedMissionsRewardIsTakenOnceIntoThePresentBox()
		{
			using(TestGame phone = new TestGame()) {
				phone.StartAtTopPage();
				User user = phone.User;
				user.Presents.Clear();
				// This is set before the missions open, so the achievement list is built from it.
				user.TotalLoginCount = 3;
				phone.Tap("Btn_Top_Mission");
				phone.RunUntil("MissionDaily");
				phone.Tap("Btn_Mission_Panel");
				phone.RunUntil("MissionAchievement");
				Assert.NotNull(phone.Host.Find("Element0/DailyMission_00/Btn_Reward"));
				Assert.Null(phone.Host.Find("Element1/DailyMission_00/Btn_Reward"));
				phone.Tap("Btn_Reward");
				phone.RunUntil("MissionAchievementConfirm");
				phone.Tap("Btn_Open");
				phone.RunUntil("Present");
				Assert.Equal("it007", user.Presents.Single().PresentId);
				// The reward arrives as one it007 present with Num 5. On return its button is
				// gone, so it cannot be taken twice.
				Assert.Equal(5, user.Presents.Single().Num);
				phone.Tap("Btn_Back");
				phone.RunUntil("MissionAchievement");
				Assert.Null(phone.Host.Find("Element0/DailyMission_00/Btn_Reward"));
			}
		}
	}
}
