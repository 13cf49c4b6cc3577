/*
 * Starts a TestGame as an existing player and walks the screens between the title and the top
 * page: the news web view, the daily, limited and monthly login bonuses with their stamps, the
 * news mask toggle, the banner paging, and the values in the header and on my page. Bonus state is
 * set on the server (LimitedBonus, MonthlyBonus, LastLogin, MonthlyBonusCount) before Start, and
 * rewards are read back from the User's Presents. Each bonus panel leads by Btn_Close to its
 * reward screen, and Btn_Back_L goes on to the next bonus or to the top page.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The news, the login bonuses, the top page and my page.
	public class HubTests
	{
		[Fact]
		public void ANewDayShowsTheNewsAndTheDailyBonusWithItsStamp()
		{
			using(TestGame phone = new TestGame()) {
				// Started with true, the news is followed by the daily bonus; the news-mask test,
				// started with false, goes from the news straight to the top page.
				phone.StartAsPlayer(true);
				phone.Tap("Btn_Text_TapToStart");
				phone.RunUntil("News");
				phone.Host.Run(20);
				Assert.Equal(Config.DefineURLNews, Resources.FindObjectsOfTypeAll<WebViewObject>().Single().Url);
				phone.Tap("Btn_Close");
				phone.RunUntil("LoginBonusDailyPanel");
				// Stamps on the first two boxes and none on the third mark the second day.
				Assert.NotNull(phone.Host.Find("Wrap_BoxWing_1/Ico_BoxWing_1/LoginBonus_Stamp_Anim"));
				Assert.NotNull(phone.Host.Find("Wrap_BoxWing_2/Ico_BoxWing_1/LoginBonus_Stamp_Anim"));
				Assert.Null(phone.Host.Find("Wrap_BoxWing_3/Ico_BoxWing_1/LoginBonus_Stamp_Anim"));
				phone.Tap("Btn_Close");
				phone.RunUntil("LoginBonusDailyReward02");
				phone.Tap("Btn_Back_L");
				phone.RunUntil("TopPage");
				// Two it008 presents end up in the present box.
				Assert.Equal(2, phone.User.Presents.Count(present => present.PresentId == "it008"));
			}
		}

		[Fact]
		public void ALimitedAndAMonthlyCampaignShowTheirDayAfterTheDailyBonus_TheirRewardsGoToThePresentBox()
		{
			using(TestGame phone = new TestGame()) {
				phone.Server.LimitedBonus = "テスト";
				phone.Server.MonthlyBonus = true;
				phone.StartAsPlayer(false);
				// LastLogin one day back, then a fresh Start, makes this start count as a new day;
				// nine monthly days already counted makes this the tenth.
				phone.User.LastLogin = DateTime.Now.AddDays(-1);
				phone.User.MonthlyBonusCount = 9;
				phone.Start();
				phone.RunUntil("Title");
				phone.Tap("Btn_Text_TapToStart");
				phone.RunUntil("News");
				phone.Tap("Btn_Close");
				phone.RunUntil("LoginBonusDailyPanel");
				phone.Tap("Btn_Close");
				phone.RunUntil("LoginBonusDailyReward02");
				phone.Tap("Btn_Back_L");
				phone.RunUntil("LoginBonusLimitedPanel");
				Assert.NotNull(phone.Host.Find("Wrap_BoxWing_2/Ico_BoxWing_1/LoginBonus_Stamp_Anim"));
				Assert.Null(phone.Host.Find("Wrap_BoxWing_3/Ico_BoxWing_1/LoginBonus_Stamp_Anim"));
				phone.Tap("Btn_Close");
				phone.RunUntil("LoginBonusLimitedReward02");
				phone.Tap("Btn_Back_L");
				// The month's tenth day is on the second panel.
				phone.RunUntil("LoginBonusMonthlyPanel2");
				Assert.NotNull(phone.Host.Find("Wrap_BoxWing_1/Ico_BoxWing_1/LoginBonus_Stamp_Anim"));
				Assert.Null(phone.Host.Find("Wrap_BoxWing_2/Ico_BoxWing_1/LoginBonus_Stamp_Anim"));
				phone.Tap("Btn_Close");
				phone.RunUntil("LoginBonusMonthlyReward10");
				phone.Tap("Btn_Back_L");
				phone.RunUntil("TopPage");
				// Each campaign leaves two presents whose text starts with its own prefix.
				Assert.Equal(2, phone.User.Presents.Count(present => present.Text.StartsWith("限定ログインボーナス")));
				Assert.Equal(2, phone.User.Presents.Count(present => present.Text.StartsWith("月替わりログインボーナス")));
			}
		}

		[Fact]
		public void TheNewsMaskedTodayIsSkippedOnTheNextStartThatDay()
		{
			using(TestGame phone = new TestGame()) {
				phone.StartAsPlayer(false);
				phone.Tap("Btn_Text_TapToStart");
				phone.RunUntil("News");
				phone.Host.Run(20);
				// The toggle is tapped before closing, which stores today's date as an int under
				// NewsMaskDate.
				phone.Tap("Toggle");
				phone.Tap("Btn_Close");
				phone.RunUntil("TopPage");
				Assert.Equal(Utility.DateTimeToDate(DateTime.Now), PlayerPrefs.GetInt("NewsMaskDate"));

				phone.Start();
				phone.RunUntil("Title");
				phone.Tap("Btn_Text_TapToStart");
				// The same day's next start lands on TopPageCom, and the screens shown include no
				// News.
				phone.RunUntil("TopPageCom");
				Assert.DoesNotContain("News", phone.Host.Show());
			}
		}

		// A finger drawn across the banners for half a second, then lifted.
		static void Flick(TestGame phone, float from, float to)
		{
			phone.Host.Touch(from, 640f);
			// Thirty even steps at y 640; from 600 to 200 each step moves 400 / 30, about 13.3, to
			// the left.
			for(int i = 1; i <= 30; i++) phone.Host.Move(from + (to - from) * i / 30f, 640f);
			phone.Host.Release();
		}

		[Fact]
		public void EachFlickOnTheTopPageTurnsTheBannerPage()
		{
			using(TestGame phone = new TestGame()) {
				phone.StartAtTopPage();
				// A right-to-left flick turns to page 1, and the reverse flick back to page 0.
				Flick(phone, 600f, 200f);
				Assert.Equal(1, SceneController.Page);
				Flick(phone, 200f, 600f);
				Assert.Equal(0, SceneController.Page);
			}
		}

		[Fact]
		public void TheTopPageAndMyPageShowTheUsersValuesFromTheServer()
		{
			using(TestGame phone = new TestGame()) {
				phone.StartAtTopPage();
				GameServer.User user = phone.User;
				Assert.Equal(user.Name, phone.Text("Parts_Header/Btn_Username"));
				// Coins are grouped in the #,0 format, while diamonds are shown as a plain number.
				Assert.Equal(string.Format("{0:#,0}", user.Coin), phone.Text("Parts_Header/Wrap_Coin/Num_General"));
				Assert.Equal(user.Diamond.ToString(), phone.Text("Parts_Header/Wrap_Diamond/Num_General"));
				Assert.NotNull(phone.Host.Find("Wrap_Poteto/Gau_Poteto5"));
				Assert.NotNull(phone.Host.Find("Contents/Banner2"));

				phone.Tap("Btn_Mypage");
				phone.RunUntil("MyPage");
				// Fixed object paths on my page; the shown sprite names must equal the user's main
				// and sub character ids.
				Assert.Equal(user.MainCharacter, phone.Host.Find("Btn_Chara_L/Chractor_L/Charactor_Coma_Single/Support1/Parts_Chara_Img_Human/ch001001/Img").GetComponent<UnityEngine.UI.Image>().sprite.name);
				Assert.Equal(user.SubCharacter, phone.Host.Find("Btn_Chara_R/Chractor_R/Charactor_Coma_Single/Support1/Parts_Chara_Img_Human/ch001001/Img").GetComponent<UnityEngine.UI.Image>().sprite.name);
				Assert.Equal(user.Presents.Count.ToString(), phone.Text("Wrap_Notice_Present/Text_NoticeCount"));
				phone.Tap("Btn_Top");
				phone.RunUntil("TopPage");

				// Each footer button leads to its screen.
				string[,] footer = { { "Btn_Mypage", "MyPage" }, { "Btn_Play", "GameSetUp" }, { "Btn_Supporter", "SupporterList" }, { "Btn_Gacha", "Gacha" }, { "Btn_Option", "Option" }, { "Btn_Top", "TopPage" } };
				// Each pair is a footer button and the screen it must reach, ending with Btn_Top
				// back on the top page.
				for(int i = 0; i < footer.GetLength(0); i++) {
					phone.Tap(footer[i, 0]);
					phone.RunUntil(footer[i, 1]);
				}
			}
		}
	}
}
