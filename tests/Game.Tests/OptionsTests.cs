/*
 * Drives the options page of a TestGame by tapping named buttons and running frames until the next
 * named page appears. It then checks both the screen and the server-side User. Every test starts
 * with OpenOptions, and each tap is followed by a RunUntil before the next tap relies on the new
 * page. Sprite returns the sprite name of an Image found by path, and the skin and character tests
 * compare ids with it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// The options: sound, how to play, help, nickname, skin, records and characters.
	public class OptionsTests
	{
		static void OpenOptions(TestGame phone)
		{
			phone.StartAtTopPage();
			phone.Tap("Btn_Option");
			phone.RunUntil("Option");
		}

		/// <summary>
		/// If the path is not found or has no Image, this throws instead of returning a name, so a
		/// missing element fails the test.
		/// </summary>
		static string Sprite(TestGame phone, string path)
		{
			return phone.Host.Find(path).GetComponent<Image>().sprite.name;
		}

		[Fact]
		public void TheBgmVolumeSetToZeroIsKeptForTheNextStart_PagesAndHelpOpen()
		{
			using(TestGame phone = new TestGame()) {
				OpenOptions(phone);
				// Slide reports whether the slider was found and moved. The value 0 is what must
				// survive the restart checked at the end.
				Assert.True(phone.Host.Slide("Slider_Bgm", 0f));
				phone.Tap("Btn_Howtoplay");
				phone.RunUntil("OptionHowToPlay");
				phone.Tap("Btn_Basicplay");
				phone.RunUntil("OptionHowToPlayBasic0");
				phone.Tap("Btn_Next");
				phone.RunUntil("OptionHowToPlayBasic1");
				phone.Tap("Btn_Prev");
				phone.RunUntil("OptionHowToPlayBasic0");
				phone.Tap("Btn_Back");
				phone.RunUntil("OptionHowToPlay");
				phone.Tap("Btn_Back");
				phone.RunUntil("Option");
				phone.Tap("Btn_Help");
				phone.RunUntil("OptionHelp");
				phone.Tap("Btn_Service");
				phone.RunUntil("OptionHelpTerms");
				// Twenty frames let the terms page open its web view before the URL is read.
				// Single fails if no view, or more than one, is visible.
				phone.Host.Run(20);
				Assert.Equal(Config.DefineURLTerms, Resources.FindObjectsOfTypeAll<WebViewObject>().Single(view => view.Visible).Url);

				// A second Start on the same TestGame keeps its saved preferences. The zero volume
				// must therefore come back both in Preferences and on the Bgm audio source.
				phone.Start();
				phone.RunUntil("Title");
				Assert.Equal(0f, Preferences.BgmVolume);
				Assert.Equal(0f, GameObject.Find("Bgm").GetComponent<AudioSource>().volume);
			}
		}

		[Fact]
		public void ANewNicknameShowsInTheHeaderAndOnTheServer_ARejectedOneReturnsToTheInput()
		{
			using(TestGame phone = new TestGame()) {
				OpenOptions(phone);
				phone.Tap("Btn_Rename");
				phone.RunUntil("OptionNameChange");
				phone.Type("Page_Option_Rename/Wrap_Contents/InputField", string.Empty);
				// With an empty field the change button is not on the page at all, so Find returns
				// null.
				Assert.Null(phone.Host.Find("Page_Option_Rename/Wrap_Contents/Btn_Henkou"));
				// A name this long is refused with the error page, and OK returns to the same
				// input.
				phone.Type("Page_Option_Rename/Wrap_Contents/InputField", "とても長すぎる名前の兵士です");
				phone.Tap("Btn_Henkou");
				phone.RunUntil("OptionNameChangeCom_E");
				phone.Tap("Btn_OK");
				phone.RunUntil("OptionNameChange");

				phone.Type("Page_Option_Rename/Wrap_Contents/InputField", "新しい名前");
				phone.Tap("Btn_Henkou");
				phone.RunUntil("Option");
				// Two more frames let the header refresh before its text is compared with the name
				// stored on the server.
				phone.Host.Run(2);
				Assert.Equal("新しい名前", phone.Text("Parts_Header/Btn_Username"));
				Assert.Equal("新しい名前", phone.User.Name);
			}
		}

		[Fact]
		public void ChoosingAnotherOwnedSkinShowsItOnMyPage()
		{
			using(TestGame phone = new TestGame()) {
				OpenOptions(phone);
				// The skin is added on the server before the design list opens, so the list is
				// built with it owned.
				phone.User.Skins.Add("skn003");
				phone.Tap("Btn_Design");
				phone.RunUntil("DesignSelect");
				Assert.Equal("デザイン3", phone.Text("Mypage_Design_02/Title_Scene_W/Text_Design_Title"));
				Assert.Null(phone.Host.Find("Mypage_Design_01/Btn_Design_Set"));
				phone.Tap("Mypage_Design_02/Btn_Design_Set");
				phone.RunUntil("DesignSelect");
				// Setting the design stays on DesignSelect. The current mark then sits on
				// Mypage_Design_02 and is gone from Mypage_Design_00.
				Assert.NotNull(phone.Host.Find("Mypage_Design_02/Img_Current_Set"));
				Assert.Null(phone.Host.Find("Mypage_Design_00/Img_Current_Set"));
				phone.Tap("Btn_Close");
				phone.RunUntil("Option");
				phone.Tap("Btn_Mypage");
				phone.RunUntil("MyPage");
				// My page's background sprite is named by the chosen skin id.
				Assert.Equal("skn003", Sprite(phone, "BackGroundMP/Mypage_Bg_000"));
			}
		}

		[Fact]
		public void TheRecordsShowTheServersNumbersAndTheDefeatedTitans()
		{
			using(TestGame phone = new TestGame()) {
				OpenOptions(phone);
				// The record values are written on the server before the Performance page is
				// requested, so the page shows them.
				phone.User.MaxChain = 12;
				phone.User.PlayCount = 3;
				phone.User.Titans["ch902001"] = new GameServer.TitanRecord { Count = 4, Score = 600 };
				phone.User.Titans["ch904001"] = new GameServer.TitanRecord { Count = 2, Score = 900 };
				phone.Tap("Btn_Performance");
				phone.RunUntil("Performance");
				Assert.Equal("12", phone.Text("Wrap_Max_Chain/Text_Max_Chain/Num_General"));
				Assert.Equal("3", phone.Text("Wrap_Total_Play_Count/Text_Total_Play_Count/Num_General"));
				phone.Tap("Btn_Detail");
				phone.RunUntil("PerformanceTitanList");
				// Element0 shows ch902001 with a count of 4, matching the record set above,
				// although the button keeps the name Btn_ch901001.
				Assert.Equal("ch902001", Sprite(phone, "Element0/Btn_ch901001"));
				Assert.Equal("4", phone.Text("Text_Titan_Attack_Count/Num_General"));
				phone.Tap("Btn_Chara_Info");
				phone.RunUntil("PerformanceTitanInformation");
				Assert.StartsWith("巨人Bのプロフィール", phone.Text("Page_TitanInfo/Wrap_Contents/Bg_Window_Small/Text_Chara_Prof"));
				// Closed, the detail leaves a list that answers again.
				phone.Tap("Btn_Close");
				phone.RunUntil("PerformanceTitanList");
				// Tapping Element1 selects the second row, and the info page then shows that row's
				// profile.
				phone.Tap("Element1/Btn_ch901001");
				phone.Tap("Btn_Chara_Info");
				phone.RunUntil("PerformanceTitanInformation");
				Assert.StartsWith("巨人Dのプロフィール", phone.Text("Page_TitanInfo/Wrap_Contents/Bg_Window_Small/Text_Chara_Prof"));
				phone.Tap("Btn_Close");
				phone.RunUntil("PerformanceTitanList");
				phone.Tap("Btn_Back");
				phone.RunUntil("Performance");
			}
		}

		[Fact]
		public void TheCharacterListShowsTheUsersCharactersAndTheirProfiles()
		{
			using(TestGame phone = new TestGame()) {
				OpenOptions(phone);
				phone.Tap("Btn_Character");
				phone.RunUntil("CharacterList");
				// Five cells are read and sorted. The assert below therefore holds only if the
				// user owns exactly five characters, in any order.
				string[] shown = Enumerable.Range(0, 5).Select(i => Sprite(phone, "Wrap_Windows/Element" + i + "/ch001001/Img")).OrderBy(id => id).ToArray();
				Assert.Equal(phone.User.Characters.Keys.OrderBy(id => id).ToArray(), shown);
				// Tapping a cell puts that character into Support1's picture, and the info page
				// then describes it.
				phone.Tap("Wrap_Windows/Element2");
				string selected = Sprite(phone, "Page_CharaList/Wrap_Chara/Support1/Parts_Chara_Img_Human/ch001001/Img");
				Assert.Equal(Sprite(phone, "Wrap_Windows/Element2/ch001001/Img"), selected);
				phone.Tap("Btn_Chara_Info");
				phone.RunUntil("CharacterInformation");
				// The master data keeps the profile at index 2 with literal backslash-n pairs, and
				// the page shows them as line breaks.
				Assert.Equal(CommonController.MasterCharacters[selected][2].Replace("\\n", "\n"), phone.Text("Page_CharaInfo/Wrap_Contents/Bg_Window_Small/Text_Chara_Prof"));
			}
		}
	}
}
