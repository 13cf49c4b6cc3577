/*
 * Tests the supporter list, the level cap release and the skill choice. Client state is read from
 * the static lists in ResponseSupporters, SceneController and ResponseSkillsGetList, and server
 * state from the User. A change made by drag stays on the client and is sent with one
 * Supporters/update call when the player leaves for my page. Sprite keeps the first eight
 * characters of the sprite name, enough for an id such as ch005001.
 */
using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// The supporters, their level cap and the skill.
	public class SupporterTests
	{
		static string Sprite(TestGame phone, string path)
		{
			return phone.Host.Find(path).GetComponent<Image>().sprite.name.Substring(0, 8);
		}

		// A long press on the grid cell of the character, then a drag onto the slot's icon.
		static void DragOnto(TestGame phone, string character, string slot)
		{
			// The grid cell index is the character's position in TUserChara. If the character is
			// absent, FindIndex gives -1 and the indexing throws.
			int cell = ResponseSupporters.TUserChara.FindIndex(c => c.character_id == character);
			Vector3 from = Camera.main.WorldToScreenPoint(SceneController.GridObjectList[cell].transform.position);
			Vector3 to = Camera.main.WorldToScreenPoint(phone.Host.Find("Page_Support/Wrap_Chara/" + slot + "/Btn_Chara_Img_Human/ch001001/Img").transform.position);
			// Holding for four frames makes a long press. The move then goes in five equal steps,
			// so with from.x 100 and to.x 300 the x values are 140, 180, 220, 260 and 300.
			phone.Host.Touch(from.x, from.y);
			phone.Host.Run(4);
			for(int i = 1; i <= 5; i++) phone.Host.Move(from.x + (to.x - from.x) * i / 5, from.y + (to.y - from.y) * i / 5);
			phone.Host.Release();
		}

		[Fact]
		public void ADraggedSubSupporterIsSavedOnLeavingAndShownOnMyPage()
		{
			using(TestGame phone = new TestGame()) {
				phone.StartAtTopPage();
				phone.Tap("Btn_Mypage");
				phone.RunUntil("MyPage");
				phone.Tap("Btn_Chara_R");
				phone.RunUntil("SupporterList");
				Assert.Equal("ch002001", ResponseSupporters.TUserChara[SceneController.Grid].character_id);
				DragOnto(phone, "ch005001", "Support2");
				phone.RunUntil("SupporterList");
				// Before leaving, the server still has the old sub, because the update is sent
				// only on leaving, and only once.
				Assert.Equal("ch002001", phone.User.SubCharacter);
				phone.Tap("Btn_Mypage");
				phone.RunUntil("MyPage");
				Assert.Equal(1, phone.CallCount("Supporters/update"));
				Assert.Equal("ch001001", phone.User.MainCharacter);
				Assert.Equal("ch005001", phone.User.SubCharacter);
				Assert.Equal("ch005001", Sprite(phone, "Btn_Chara_R/Chractor_R/Charactor_Coma_Single/Support1/Parts_Chara_Img_Human/ch001001/Img"));
			}
		}

		[Fact]
		public void TheMainSupporterCannotAlsoFillTheSubSlot()
		{
			using(TestGame phone = new TestGame()) {
				phone.StartAtTopPage();
				phone.Tap("Btn_Supporter");
				phone.RunUntil("SupporterList");
				// Dropping the main supporter on the sub slot is cancelled, and nothing is sent on
				// leaving.
				DragOnto(phone, "ch001001", "Support2");
				phone.RunUntil("SupporterListDragCancel");
				phone.RunUntil("SupporterList");
				phone.Tap("Btn_Mypage");
				phone.RunUntil("MyPage");
				Assert.Equal(0, phone.CallCount("Supporters/update"));
				Assert.Equal("ch002001", phone.User.SubCharacter);
			}
		}

		[Fact]
		public void ReleasingTheLevelCapCostsTheShownCoins_WithTooFewTheCoinShopIsOffered()
		{
			using(TestGame phone = new TestGame()) {
				phone.StartAtTopPage();
				// The main supporter is at its cap with 2000 coins. The release costs 3000, so the
				// short-of-coins page appears first and leads to the coin shop.
				OwnedCharacter main = phone.User.Characters["ch001001"];
				main.Level = main.LevelCap;
				phone.User.Coin = 2000;
				phone.Tap("Btn_Mypage");
				phone.RunUntil("MyPage");
				phone.Tap("Btn_Chara_L");
				phone.RunUntil("SupporterList");
				Assert.Equal("3,000", phone.Text("Page_Support/Wrap_Chara/Support1/Btn_Lock_Base/Txt_Lock_Num"));
				phone.Tap("Btn_Lock_Base");
				phone.RunUntil("SupporterLimitConfirm");
				phone.Tap("Btn_Yes");
				phone.RunUntil("SupporterLimitLessCoin");
				phone.Tap("Btn_Exchange_Diamond");
				phone.RunUntil("ShopCoin");
				// No release call has been made while coins were short.
				Assert.Equal(0, phone.CallCount("Options/maxLvupExecute"));
				// Buying the first coin row adds 1000, making 3000. Back on the confirm, yes
				// spends all of it, leaving 0 coins and LevelLimitRelease at 1.
				phone.Tap("Wrap_Windows_1/Element0/Btn_Bg_Window_Mid");
				phone.RunUntil("ShopCoin_C");
				phone.Tap("Btn_Yes");
				phone.RunUntil("ShopCoin_PC");
				phone.Tap("Btn_Close");
				phone.RunUntil("ShopCoin");
				phone.Tap("Btn_Back");
				phone.RunUntil("SupporterLimitConfirm");
				phone.Tap("Btn_Yes");
				phone.RunUntil("SupporterLimitDemo");
				phone.RunUntil("SupporterList");
				Assert.Equal(0, phone.User.Coin);
				Assert.Equal(1, main.LevelLimitRelease);
				Assert.Null(phone.Host.Find("Page_Support/Wrap_Chara/Support1/Btn_Lock_Base"));
				Assert.Equal("0", phone.Text("Parts_Header/Wrap_Coin/Num_General"));
			}
		}

		[Fact]
		public void SettingAnotherReleasedSkillShowsItOnMyPage()
		{
			using(TestGame phone = new TestGame()) {
				phone.StartAtTopPage();
				phone.Tap("Btn_Mypage");
				phone.RunUntil("MyPage");
				phone.Tap("Btn_Skill");
				phone.RunUntil("SkillList");
				// The row index follows the position of skl102 in the skill list. Tapping the row
				// makes one Skills/firstView call.
				int skill = ResponseSkillsGetList.SkillArray.FindIndex(s => s.skill_type_id == "skl102");
				phone.Tap("Element" + skill);
				phone.Host.Run(2);
				Assert.Equal(1, phone.CallCount("Skills/firstView"));
				phone.Tap("Btn_Set");
				phone.RunUntil("SkillListSetCom");
				phone.RunUntil("SkillList");
				Assert.Equal("skl102", phone.User.SkillTypeId);
				phone.Tap("Btn_Back");
				phone.RunUntil("MyPage");
				// My page's caption reads the first field of master skill skl10201.
				Assert.Equal(CommonController.MasterSkills["skl10201"][0], phone.Text("Parts_Skill_Name_W/skl101nw/Text_Skillname_Caption"));
			}
		}
	}
}
