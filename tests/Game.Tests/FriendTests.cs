/*
 * Runs two TestGame instances against one server by giving the second the first one's Server, so
 * whatever one phone sends shows up for the other. Relationships are set up either through the
 * screens (Search, Request, Confirm) or by writing straight into the server's User objects
 * (TwoUsers, TwoFriends). Checks read both the texts on screen and the User lists behind them.
 * OpenFriends begins with StartAtTopPage, so calling it again after the other phone has acted
 * shows the friend list as the server now holds it.
 */
using GameServer;
using Xunit;

namespace Game.Tests
{
	// Friends between two phones on one server.
	public class FriendTests
	{
		static void OpenFriends(TestGame phone)
		{
			phone.StartAtTopPage();
			phone.Tap("Btn_Top_Friend");
			phone.RunUntil("Friend");
		}

		static void OpenRequests(TestGame phone)
		{
			OpenFriends(phone);
			phone.Tap("Btn_Frind_Approval");
			phone.RunUntil("FriendApprove");
		}

		// From the friend list: a search for the id.
		static void Search(TestGame phone, string id)
		{
			phone.Tap("Btn_Frind_Search");
			phone.RunUntil("FriendSearch");
			phone.Host.Run(1);
			// The send button is absent until an id has been typed and one Host.Run step has
			// passed.
			Assert.Null(phone.Host.Find("Btn_Send_Red"));
			phone.Type("InputField", id);
			phone.Host.Run(1);
			phone.Tap("Btn_Send_Red");
		}

		// A search, then a request to the user found.
		static void Request(TestGame phone, string id)
		{
			Search(phone, id);
			phone.RunUntil("FriendSearchConfirm");
			phone.Tap("Btn_Yes");
		}

		// A button, its confirmation answered yes, and the result closed.
		static void Confirm(TestGame phone, string button, string confirm, string result, string back)
		{
			phone.Tap(button);
			phone.RunUntil(confirm);
			phone.Tap("Btn_Yes");
			phone.RunUntil(result);
			phone.Tap("Btn_Close");
			phone.RunUntil(back);
		}

		// Two users of one server, each past the tutorial; the second is named apart.
		static (User, User) TwoUsers(TestGame first, TestGame second)
		{
			first.StartAtTopPage();
			User one = first.User;
			second.StartAtTopPage();
			User two = second.User;
			two.Name = "二人目の兵士";
			return (one, two);
		}

		// Two users already friends.
		static (User, User) TwoFriends(TestGame first, TestGame second)
		{
			(User one, User two) = TwoUsers(first, second);
			// The friendship is written on both User objects directly, with no request, so each
			// list holds the other's Id.
			one.Friends.Add(two.Id);
			two.Friends.Add(one.Id);
			return (one, two);
		}

		[Fact]
		public void ARequestFoundByIdAndAcceptedPutsEachInTheOthersList()
		{
			// TwoUsers(answerer, asker) returns the answerer's user first and renames its second
			// argument, so the asker is the one carrying the second name.
			using(TestGame asker = new TestGame())
			using(TestGame answerer = new TestGame(asker.Server)) {
				(User answererUser, User askerUser) = TwoUsers(answerer, asker);
				OpenFriends(asker);
				Request(asker, answererUser.Id);
				asker.RunUntil("FriendSearchResult");
				// The search result window names the user that was found.
				Assert.Equal(answererUser.Name, asker.Text("Wrap_Contents/FriendList_Window_01/User_Name"));

				OpenRequests(answerer);
				// The asker's request is the first element of the answerer's request list; once
				// accepted, the same name heads the friend list and the count reads 1.
				Assert.Equal(askerUser.Name, answerer.Text("Element0/User_Name"));
				Confirm(answerer, "Btn_Approval", "FriendApproveAcceptConfirm", "FriendApproveAcceptResult", "Friend");
				Assert.Equal(askerUser.Name, answerer.Text("Element0/User_Name"));
				Assert.Equal("1", answerer.Text("Num_CurrentFriendCount"));

				// Opening the friend list again reloads it, and the answerer now appears there on
				// the asker's side as well.
				OpenFriends(asker);
				Assert.Equal(answererUser.Name, asker.Text("Element0/User_Name"));
			}
		}

		[Fact]
		public void ASecondRequestIsRefused_ADeniedRequestMakesNoFriends()
		{
			using(TestGame asker = new TestGame())
			using(TestGame answerer = new TestGame(asker.Server)) {
				(User answererUser, User askerUser) = TwoUsers(answerer, asker);
				OpenFriends(asker);
				Request(asker, answererUser.Id);
				asker.RunUntil("FriendSearchResult");
				asker.Tap("Btn_Close");
				asker.RunUntil("Friend");
				// A second request to the same id ends on FriendErrorAlreadyOffered, and the
				// server still holds only one request.
				Request(asker, answererUser.Id);
				asker.RunUntil("FriendErrorAlreadyOffered");
				Assert.Single(answererUser.FriendRequests);

				OpenRequests(answerer);
				answerer.Tap("Btn_Approval");
				answerer.RunUntil("FriendApproveAcceptConfirm");
				// Btn_Denial is tapped on the accept confirmation screen opened just before, so
				// the denial is reached from there; afterwards the list is empty and neither
				// request nor friend remains.
				Confirm(answerer, "Btn_Denial", "FriendApproveDenyConfirm", "FriendApproveDenyResult", "Friend");
				Assert.Null(answerer.Host.Find("Element0"));
				Assert.Empty(answererUser.FriendRequests);
				Assert.Empty(askerUser.Friends);
			}
		}

		[Fact]
		public void ReleasingAFriendRemovesThemFromBothLists()
		{
			using(TestGame first = new TestGame())
			using(TestGame second = new TestGame(first.Server)) {
				(User one, User two) = TwoFriends(first, second);
				OpenFriends(first);
				first.Tap("Btn_Release");
				first.RunUntil("FriendReleaseConfirm");
				// The release confirmation names the friend about to be released.
				Assert.Equal(two.Name, first.Text("Wrap_Contents/FriendList_Window_01/User_Name"));
				first.Tap("Btn_Yes");
				first.RunUntil("FriendReleaseResult");
				first.Tap("Btn_Close");
				first.RunUntil("Friend");
				Assert.Null(first.Host.Find("Element0"));
				Assert.Equal("0", first.Text("Num_CurrentFriendCount"));
				// The release also empties the other user's list on the server, not only the count
				// shown on this phone.
				Assert.Empty(two.Friends);
			}
		}

		[Fact]
		public void SearchingAnUnknownIdShowsNotFoundAndReturnsToTheSearch()
		{
			using(TestGame phone = new TestGame()) {
				OpenFriends(phone);
				// An id no user has on this server.
				Search(phone, "999999999");
				phone.RunUntil("FriendErrorNotFoundWithId");
				phone.Tap("Btn_Close");
				phone.RunUntil("FriendSearch");
			}
		}

		[Fact]
		public void TheInvitationShowsTheOwnIdAndSharesIt()
		{
			using(TestGame phone = new TestGame()) {
				OpenFriends(phone);
				phone.Tap("Btn_Friend_Application");
				phone.RunUntil("FriendInvite");
				string id = phone.User.Id;
				Assert.Equal(id, phone.Text("Wrap_Yout_ID/Num_General"));
				phone.Tap("Ico_ID_Mail");
				phone.Host.Run(1);
				// The share button must open a mailto link carrying the player's own id between 【
				// and 】.
				Assert.Contains(UnityEngine.EngineLoop.OpenedURLs, url => url.StartsWith("mailto:") && url.Contains("【" + id + "】"));
				phone.Tap("Btn_Close");
				phone.RunUntil("Friend");
			}
		}

		[Fact]
		public void StaminaSentOnceADayIsOfferedToTheFriendOutOfStamina()
		{
			// TwoFriends(taker, giver) returns the taker's user as one and the giver's as two.
			using(TestGame giver = new TestGame())
			using(TestGame taker = new TestGame(giver.Server)) {
				(User one, User two) = TwoFriends(taker, giver);
				OpenFriends(giver);
				Confirm(giver, "Btn_Stamina_Green", "FriendSendConfirm", "FriendSendResult", "Friend");
				// After one send the green stamina button is gone, which is how the once-a-day
				// rule shows on screen.
				Assert.Null(giver.Host.Find("Btn_Stamina_Green"));

				taker.StartAtTopPage();
				// Stamina is emptied on the server after the taker reaches the top page, so the
				// start check ends on GameSetUpLessStamina and offers the rescue.
				one.Hp = 0;
				taker.Tap("Btn_Play");
				taker.RunUntil("GameSetUp");
				taker.Tap("Btn_Puzzle_Start");
				taker.RunUntil("GameSetUpLessStamina");
				taker.Tap("Btn_Call_Rescue");
				taker.RunUntil("StaminaOffer");
				Assert.Equal(two.Name, taker.Text("Element0/User_Name"));
				taker.Tap("Btn_Approval");
				taker.RunUntil("StaminaOfferAcceptConfirm");
				taker.Tap("Btn_Yes");
				taker.RunUntil("StaminaOfferAcceptResult");
				// Accepting the gift raises the taker's stamina from 0 to 1, and the offer list is
				// empty once it closes.
				Assert.Equal(1, one.Hp);
				taker.Tap("Btn_Close");
				taker.RunUntil("StaminaOffer");
				Assert.Null(taker.Host.Find("Element0"));
			}
		}
	}
}
