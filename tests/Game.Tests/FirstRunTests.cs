/*
 * Drives one TestGame from the title through the first-run screens and checks each step by the
 * mode name reached and by the server-side User's Progress. AgreeToTerms and RegisterName are
 * shared steps, each ending at a known point so that a test can carry on from there. Progress is
 * expected to read 1 after the consent, 2 once the nickname is registered, and 3 when the tutorial
 * reaches the gacha. The last test also restarts the same phone to check where a returning user
 * lands.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// After the title, a new user agrees to the terms, registers a nickname and plays the tutorial.
	public class FirstRunTests
	{
		/// <summary>
		/// Rooted at the first nickname popup; the confirmation popup is read under
		/// Popup_NickName_02 instead.
		/// </summary>
		const string NameField = "Popup_NickName_01/Wrap_Contents/InputField";

		static void AgreeToTerms(TestGame phone)
		{
			phone.Tap("Btn_Text_TapToStart");
			phone.RunUntil("Regulation");
			// The consent waits twenty Host.Run steps at Regulation, as the terms test does before
			// it reads the web view's Url.
			phone.Host.Run(20);
			phone.Tap("Btn_Consent_Start");
			phone.RunUntil("NameRegist");
		}

		static void RegisterName(TestGame phone, string name)
		{
			phone.Type(NameField, name);
			phone.Tap("Btn_Next");
			phone.RunUntil("NameRegistConfirm");
			// Returns right after Btn_Yes without waiting, so the caller chooses the next
			// RunUntil: NameRegistResult on success, NameRegistCom_E on a rejection or a failed
			// request.
			phone.Tap("Btn_Yes");
		}

		[Fact]
		public void TermsOpenInTheWebView_ARefusalOnTheFirstFrameClosesIt_AgreeingSavesTheProgress()
		{
			using(TestGame phone = new TestGame()) {
				phone.StartToTitle();
				phone.Tap("Btn_Text_TapToStart");
				phone.RunUntil("Regulation");
				// Btn_UnConsent is tapped as soon as Regulation is reached, with no Host.Run in
				// between; afterwards no WebViewObject may still be visible back at the title.
				phone.Tap("Btn_UnConsent");
				phone.RunUntil("Title");
				Assert.DoesNotContain(Resources.FindObjectsOfTypeAll<WebViewObject>(), shown => shown.Visible);

				phone.Tap("Btn_Text_TapToStart");
				phone.RunUntil("Regulation");
				phone.Host.Run(20);
				Assert.Equal(Config.DefineURLTerms, Resources.FindObjectsOfTypeAll<WebViewObject>().Single(shown => shown.Visible).Url);
				phone.Tap("Btn_Consent_Start");
				phone.RunUntil("NameRegist");
				// Only the consent has been saved at this point.
				Assert.Equal(1, phone.User.Progress);
			}
		}

		[Fact]
		public void ANicknameIsConfirmedAndKeptByTheServer_AnEmptyOneCannotGoOn()
		{
			using(TestGame phone = new TestGame()) {
				phone.StartToTitle();
				AgreeToTerms(phone);
				// The emoji leaves the field's text empty, and with an empty name Btn_Next is not
				// found at all, so the flow cannot go on.
				phone.Type(NameField, "😀");
				Assert.Equal(string.Empty, Utility.GetInputFieldText(NameField));
				Assert.Null(phone.Host.Find("Popup_NickName_01/Wrap_Contents/Btn_Next"));

				RegisterName(phone, "テスト兵士");
				// Before the server is asked, the confirmation popup echoes the typed name.
				Assert.Equal("テスト兵士", phone.Text("Popup_NickName_02/Wrap_Contents/InputField/Text"));
				phone.RunUntil("NameRegistResult");
				phone.Tap("Btn_Forward");
				phone.RunUntil("Tutorial00");
				Assert.Equal("テスト兵士", phone.User.Name);
				Assert.Equal(2, phone.User.Progress);
			}
		}

		[Fact]
		public void ARejectedNameReturnsToTheEntry_ALaterFailureIsSentAgain()
		{
			using(TestGame phone = new TestGame()) {
				phone.StartToTitle();
				AgreeToTerms(phone);
				// The server rejects this long name: the error's OK returns to the entry and the
				// user's name stays empty.
				RegisterName(phone, "とても長すぎる名前の兵士です");
				phone.RunUntil("NameRegistCom_E");
				phone.Tap("Btn_OK");
				phone.RunUntil("NameRegist");
				Assert.Equal(string.Empty, phone.User.Name);

				// The server is offline only while the request is sent; it is back online before
				// Btn_OK, and that tap then reaches NameRegistResult without a retyped name, so
				// the failed request is sent again.
				phone.Server.Offline = true;
				RegisterName(phone, "テスト兵士");
				phone.RunUntil("NameRegistCom_E");
				phone.Server.Offline = false;
				phone.Tap("Btn_OK");
				phone.RunUntil("NameRegistResult");
				Assert.Equal("テスト兵士", phone.User.Name);
			}
		}

		[Fact]
		public void TheTutorialAndItsPracticeRoundLeadToTheGacha_TheNextStartGoesToTheNews()
		{
			using(TestGame phone = new TestGame()) {
				// Starts straight in the practice round; dragging a chain of three found blocks
				// must score something.
				phone.StartPracticeRound();
				phone.Drag(phone.FindChain(3));
				phone.Host.Run(60);
				Assert.True(GameController.RoundScore > 0);
				// A larger bound than the default is passed here and for Tutorial12, since these
				// screens come only after the round ends.
				phone.RunUntil("GameTutorial01", 2000);
				phone.Tap("Btn_Next");
				phone.RunUntil("Tutorial12", 2000);
				phone.Tap("Btn_Close");
				phone.RunUntil("Gacha");
				Assert.Equal(3, phone.User.Progress);
				// The practice round calls Games/start once and never Games/result.
				Assert.Equal(1, phone.CallCount("Games/start"));
				Assert.Equal(0, phone.CallCount("Games/result"));

				// A second Start on the same phone: with the tutorial done, the title tap now
				// leads to the news instead of the terms.
				phone.Start();
				phone.RunUntil("Title");
				phone.Tap("Btn_Text_TapToStart");
				phone.RunUntil("News");
			}
		}
	}
}
