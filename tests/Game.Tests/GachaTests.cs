/*
 * Drives the gacha screen of one TestGame. Draw pays for a coin draw, makes the upward slide the
 * draw screen waits for and returns the mode it reaches, while Drawn reads the shown character
 * from a sprite name. The first test keeps drawing until it has seen both a new character and a
 * duplicate, checking the coin header after every draw; the second follows the path taken when the
 * coins fall short.
 */
using System.Linq;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// Drawing a character at the gacha.
	public class GachaTests
	{
		// From the gacha screen: a normal draw with its slide and release, up to the result screen.
		static string Draw(TestGame phone)
		{
			phone.Tap("Btn_Gacha_Coin");
			phone.RunUntil("GachaConfirm");
			phone.Tap("Btn_Yes");
			phone.RunUntil("GachaNormal");
			// The finger goes down at (360, 800), moves up in twelve steps of 10 to (360, 680) and
			// is lifted, then sixty Host.Run steps let the result appear.
			phone.Host.Touch(360f, 800f);
			for(int i = 1; i <= 12; i++) phone.Host.Move(360f, 800f - i * 10f);
			phone.Host.Release();
			phone.Host.Run(60);
			return phone.Host.Mode;
		}

		static string Drawn(TestGame phone)
		{
			// The image path is fixed, whatever is drawn; its sprite name begins with the
			// character's key, which the caller cuts to eight characters.
			return phone.Host.Find("Parts_Chara_Name/ch001001a").GetComponent<Image>().sprite.name;
		}

		static void OpenGacha(TestGame phone)
		{
			phone.StartAtTopPage();
			phone.Tap("Btn_Gacha");
			phone.RunUntil("Gacha");
		}

		[Fact]
		public void ACoinDrawShowsTheNewCharacterAndCostsItsPrice_AnOwnedOneLevelsUp()
		{
			using(TestGame phone = new TestGame()) {
				OpenGacha(phone);
				// The balance is set on the server after the gacha was first opened, and the round
				// trip through TopPage opens the gacha again before any draw.
				phone.User.Coin = 100000;
				phone.Tap("Btn_Top");
				phone.RunUntil("TopPage");
				phone.Tap("Btn_Gacha");
				phone.RunUntil("Gacha");
				bool sawNew = false, sawOwned = false;
				// At most 40 draws, which at 1000 coins each spends up to 40000 of the 100000.
				for(int draw = 1; draw <= 40 && !(sawNew && sawOwned); draw++) {
					int owned = phone.User.Characters.Count;
					// A level counts as 100 in this sum, so a duplicate adding 50 exp shows as +50
					// even across a level: level 2 with 80 exp is 280, and level 3 with 30 exp is
					// 330.
					int skillProgress = phone.User.Characters.Values.Sum(c => c.SkillLevel * 100 + c.SkillExp);
					string screen = Draw(phone);
					string character = Drawn(phone).Substring(0, 8);
					Assert.Contains(character, phone.User.Characters.Keys);
					// A larger collection means the character was new; otherwise the duplicate
					// must lead to the level-up result.
					if(phone.User.Characters.Count > owned) {
						Assert.Equal("GachaResult", screen);
						sawNew = true;
					}
					else {
						Assert.Equal("GachaResultLevelUp", screen);
						Assert.Equal(skillProgress + 50, phone.User.Characters.Values.Sum(c => c.SkillLevel * 100 + c.SkillExp));
						sawOwned = true;
					}
					phone.Tap("Btn_Close");
					phone.RunUntil("Gacha");
					// Each draw costs 1000, so after the third the header reads 97,000 in the
					// grouped #,0 format.
					Assert.Equal(string.Format("{0:#,0}", 100000 - draw * 1000), phone.Text("Parts_Header/Wrap_Coin/Num_General"));
				}
				Assert.True(sawNew && sawOwned);
			}
		}

		[Fact]
		public void TooFewCoinsOpenThePromptToExchangeDiamonds()
		{
			using(TestGame phone = new TestGame()) {
				phone.StartAtTopPage();
				// 500 coins is below the 1000 a draw costs; the prompt leads to the coin shop and
				// leaves the balance untouched.
				phone.User.Coin = 500;
				phone.Tap("Btn_Mypage");
				phone.RunUntil("MyPage");
				phone.Tap("Btn_Gacha");
				phone.RunUntil("Gacha");
				phone.Tap("Btn_Gacha_Coin");
				phone.RunUntil("GachaLessCoin");
				phone.Tap("Btn_Exchange_Diamond");
				phone.RunUntil("ShopCoin");
				Assert.Equal(500, phone.User.Coin);
			}
		}
	}
}
