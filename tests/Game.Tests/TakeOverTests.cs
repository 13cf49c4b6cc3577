/*
 * Moves an account between two TestGames that share one server. The old one sets a password and is
 * shown a take-over code, and the new one, started to the title, enters both. The helpers walk the
 * pages in order and leave the final wait to the caller, since success and error lead to different
 * pages. The tests check the refused passwords, that the new phone gets the same User object, and
 * that the old phone is stopped with the take-over abort code.
 */
using Xunit;

namespace Game.Tests
{
	// Moving an account: the old phone issues a take-over code, a new phone enters it.
	public class TakeOverTests
	{
		// On the old phone: the code and password it shows.
		static (string, string) IssueCode(TestGame phone, string password)
		{
			OpenPasswords(phone);
			EnterPasswords(phone, password, password);
			phone.RunUntil("OptionDeviceChange2");
			return (phone.Text("Title_Takeover_ID_W/Num_General"), phone.Text("TItle_Password_W/Num_General"));
		}

		// From the top page to the old phone's password entry.
		static void OpenPasswords(TestGame phone)
		{
			phone.StartAtTopPage();
			phone.Tap("Btn_Option");
			phone.RunUntil("Option");
			phone.Tap("Btn_Model");
			phone.RunUntil("OptionDeviceChange0");
			phone.Tap("Btn_Next");
			phone.RunUntil("OptionDeviceChange1");
		}

		/// <summary>
		/// The caller waits for either OptionDeviceChange1_E or OptionDeviceChange2.
		/// </summary>
		static void EnterPasswords(TestGame phone, string password, string confirmation)
		{
			phone.Type("Title_Password_W/InputField", password);
			phone.Type("Title_PassSet_W/InputField", confirmation);
			phone.Tap("Btn_OK");
		}

		// On a new phone at the title: enter a code and password.
		static void EnterCode(TestGame phone, string code, string password)
		{
			phone.Tap("Btn_Takeover");
			phone.RunUntil("DeviceChangeConfirm");
			phone.Tap("Btn_TakeOver");
			phone.RunUntil("DeviceChangeInput");
			phone.Type("Title_Takeover_ID_W/InputField", code);
			phone.Type("Title_Password_W/InputField", password);
			phone.Tap("Btn_OK");
		}

		[Fact]
		public void IssuingShowsTheCodeAndPassword_ShortOrDifferentPasswordsAreRefused()
		{
			using(TestGame phone = new TestGame()) {
				OpenPasswords(phone);
				// Six characters are refused, and so are eight that differ from the confirmation.
				// Eight matching characters pass.
				EnterPasswords(phone, "abc123", "abc123");
				phone.RunUntil("OptionDeviceChange1_E");
				phone.Tap("Btn_OK");
				phone.RunUntil("OptionDeviceChange1");
				EnterPasswords(phone, "abcd1234", "abcd1235");
				phone.RunUntil("OptionDeviceChange1_E");
				phone.Tap("Btn_OK");
				phone.RunUntil("OptionDeviceChange1");
				EnterPasswords(phone, "abcd1234", "abcd1234");
				phone.RunUntil("OptionDeviceChange2");
				// The shown code is the one now stored on the server User.
				Assert.Equal(phone.User.TakeOverCode, phone.Text("Title_Takeover_ID_W/Num_General"));
				Assert.Equal("abcd1234", phone.Text("TItle_Password_W/Num_General"));
			}
		}

		[Fact]
		public void TheNewPhoneBecomesTheSameUser_TheOldOneIsStoppedOnItsNextRequest()
		{
			using(TestGame oldPhone = new TestGame())
			using(TestGame newPhone = new TestGame(oldPhone.Server)) {
				(string code, string password) = IssueCode(oldPhone, "pass1234");
				GameServer.User account = oldPhone.User;

				newPhone.StartToTitle();
				EnterCode(newPhone, code, password);
				newPhone.RunUntil("DeviceChangeResult");
				Assert.Equal(account.Name, newPhone.Text("Title_Nickname/Text"));
				Assert.Equal(account.Id, newPhone.Text("Title_Use_ID/Num_Gene"));
				newPhone.Tap("Btn_OK");
				newPhone.RunUntil("Title");
				// Assert.Same shows the new phone holds the very User object of the old account.
				Assert.Same(account, newPhone.User);

				// The old phone's next start is stopped with AbortCodeUserTakeOver, and answering
				// ok on its dialog quits.
				oldPhone.Start();
				oldPhone.Host.Run(300);
				Assert.Equal(SceneController.AbortCodeUserTakeOver, SceneController.AbortCode);
				Assert.NotNull(MobileNativeMessage.Open);
				oldPhone.Host.Answer("ok");
				Assert.True(oldPhone.Host.Quit);
			}
		}

		[Fact]
		public void AWrongPasswordShowsItsErrorAndReturnsToTheInput()
		{
			using(TestGame oldPhone = new TestGame())
			using(TestGame newPhone = new TestGame(oldPhone.Server)) {
				(string code, string password) = IssueCode(oldPhone, "pass1234");
				GameServer.User account = oldPhone.User;
				newPhone.StartToTitle();
				EnterCode(newPhone, code, "wrong999");
				newPhone.RunUntil("DeviceChangeError2");
				newPhone.Tap("Btn_OK");
				newPhone.RunUntil("DeviceChangeInput");
				// After a wrong password, the new phone keeps its own user, whose DeviceId differs
				// from the account's.
				Assert.NotEqual(account.DeviceId, newPhone.User.DeviceId);
			}
		}
	}
}
