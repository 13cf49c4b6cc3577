/*
 * Plays puzzle rounds on one TestGame and checks what the server recorded: the stamina, coins and
 * item tickets taken at the start, the score sent with the result, continues paid by ticket or by
 * diamonds, and the invasion event's titan. OpenSetUp and StartRound take a phone from the top
 * page into a running round, and LeaveResults walks the result popups back to a chosen screen.
 * ChainThrough and Linked build a drag path across a large block for the invasion round. Round
 * outcomes are read from GameController's static values and from the server's User.
 */
using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// A puzzle round from the setup to the results, and the invasion event's round.
	public class GameTests
	{
		static void OpenSetUp(TestGame phone)
		{
			phone.Tap("Btn_Play");
			phone.RunUntil("GameSetUp");
		}

		static void StartRound(TestGame phone)
		{
			phone.Tap("Btn_Puzzle_Start");
			phone.RunUntil("Game");
			phone.Host.Run(30);
		}

		// Through the result screens, tapping the popups that wait for a touch, back to where the
		// round began.
		static void LeaveResults(TestGame phone, string home)
		{
			// The Host.Tap results pick the step: the screen centre is touched only when neither
			// Btn_Next nor Btn_Close could be tapped; after 20 steps the closing RunUntil still
			// waits for home.
			for(int step = 0; step < 20 && phone.Host.Mode != home; step++) {
				if(!phone.Host.Tap("Btn_Next") && !phone.Host.Tap("Btn_Close")) {
					phone.Host.Touch(360f, 640f);
					phone.Host.Release();
				}
				phone.Host.Run(30);
			}
			phone.RunUntil(home);
		}

		// Two small blocks of one kind, each touching the big block, with the big one between them.
		static List<Block> ChainThrough(Block big)
		{
			// Candidates are small, touchable blocks that are not already breaking and that touch
			// the big block.
			List<Block> field = GameController.BlockList.Where(b => b.Size < 2 && b.Touchable && !b.CheckBreaking() && Linked(b, big)).ToList();
			foreach(Block first in field) {
				// The first pair of one Type and TitanType wins; with no such pair the result is
				// null.
				Block last = field.FirstOrDefault(b => b != first && b.Type == first.Type && b.TitanType == first.TitanType);
				if(last != null) return new List<Block> { first, big, last };
			}
			return null;
		}

		static bool Linked(Block a, Block b)
		{
			// Two blocks count as touching when their centres are no farther apart than the sum of
			// their Distance values, so 40 and 60 touch up to 100 apart.
			return Vector2.Distance(a.transform.position, b.transform.position) <= a.Distance + b.Distance;
		}

		[Fact]
		public void ARoundCostsAStaminaAndTheItemsCoins_TheResultsShowTheServersScore()
		{
			using(TestGame phone = new TestGame()) {
				phone.StartAtTopPage();
				// With one item_002 ticket and both items chosen, the header drops by only 500 and
				// the ticket count reads 0, so the ticket pays for the second item.
				phone.User.Items["item_002"] = 1;
				OpenSetUp(phone);
				int coins = phone.User.Coin;
				phone.Tap("Btn_Case_Item_1/Ico_Item");
				phone.Tap("Btn_Case_Item_2/Ico_Item");
				phone.Host.Run(1);
				Assert.Equal(string.Format("{0:#,0}", coins - 500), phone.Text("Parts_Header/Wrap_Coin/Num_General"));
				Assert.Equal("0", phone.Text("Btn_Case_Item_2/Ico_Ticket/Num_General"));
				StartRound(phone);
				// The charges are on the server once the round has started: 500 coins, the ticket,
				// and one stamina below HpMax.
				Assert.Equal(coins - 500, phone.User.Coin);
				Assert.Equal(0, phone.User.Items["item_002"]);
				Assert.Equal(User.HpMax - 1, phone.User.Hp);
				phone.Drag(phone.FindChain(3));
				phone.Host.Run(60);
				Assert.True(GameController.RoundScore > 0);
				int roundScore = GameController.RoundScore;

				phone.RunUntil("GameContinueConfirm", 6000);
				phone.Tap("Btn_No");
				phone.RunUntil("GameResultCharacterExp");
				phone.Tap("Btn_Close");
				phone.RunUntil("GameResultSkillExp");
				phone.Tap("Btn_Close");
				phone.RunUntil("GameResultScore");
				phone.Host.Run(40);
				// The score item adds its ten percent, the main supporter's score-up ability its one.
				int score = phone.User.WeeklyHighScore;
				// Integer division throughout: a round score of 1234 gives 1234 + 123 + 12 = 1369.
				Assert.Equal(roundScore + roundScore / 10 + roundScore / 100, score);
				Assert.Equal(string.Format("{0:#,0}", score), phone.Text("Wrap_Score_Result/Num_Result"));
				phone.Tap("Btn_Next");
				phone.RunUntil("GameHighScore");
				LeaveResults(phone, "GameSetUp");
				// Both play counters rise by one, and my page then shows the same score as its
				// high score.
				Assert.Equal(1, phone.User.PlayCount);
				Assert.Equal(1, phone.User.DailyPlays);

				phone.Tap("Btn_Mypage");
				phone.RunUntil("MyPage");
				Assert.Equal(string.Format("{0:#,0}", score), phone.Text("Wrap_Hiscore/Num_General"));
			}
		}

		[Fact]
		public void RetiringReturnsToTheSetUpWithNoResult_NoStaminaOrTooFewCoinsOfferTheShops()
		{
			using(TestGame phone = new TestGame()) {
				phone.StartAtTopPage();
				OpenSetUp(phone);
				StartRound(phone);
				phone.Tap("Btn_Puzzle_Stop");
				phone.RunUntil("GamePause");
				// Stamina and coins are lowered on the server during the pause; retiring goes back
				// to the setup without any Games/result call.
				phone.User.Hp = 0;
				phone.User.Coin = 100;
				phone.Tap("Btn_Retire");
				phone.RunUntil("GameSetUp");
				Assert.Equal(0, phone.CallCount("Games/result"));

				// With 100 coins the first item cannot be afforded; declining the prompt returns
				// to the setup.
				phone.Tap("Btn_Case_Item_1/Ico_Item");
				phone.RunUntil("GameSetUpLessCoin");
				phone.Tap("Btn_No");
				phone.RunUntil("GameSetUp");
				phone.Tap("Btn_Puzzle_Start");
				phone.RunUntil("GameSetUpLessStamina");
				phone.Tap("Btn_Exchange_Diamond");
				phone.RunUntil("ShopStamina");
				// The start with no stamina stops at the stamina prompt, so only the retired round
				// ever called Games/start.
				Assert.Equal(1, phone.CallCount("Games/start"));
			}
		}

		[Fact]
		public void AContinueTakesTheTicket_TheNextOneCostsDiamonds()
		{
			using(TestGame phone = new TestGame()) {
				phone.StartAtTopPage();
				// One ticket, which the first continue prompt shows and takes.
				phone.User.TimeExtendTickets = 1;
				OpenSetUp(phone);
				StartRound(phone);
				phone.Drag(phone.FindChain(3));
				phone.RunUntil("GameContinueConfirm", 6000);
				Assert.Equal("1", phone.Text("Parts_Time_Extention_Ticket/Bg_Window_Br/Bg_NameBox/Num_General"));
				phone.Tap("Btn_Yes");
				phone.RunUntil("Game");
				Assert.Equal(0, phone.User.TimeExtendTickets);
				// After the continue the round timer is back above 9 seconds.
				Assert.True(GameController.RoundTimer > 9f);

				int diamonds = phone.User.Diamond;
				// At the second prompt no ticket part is left; the diamond balance is shown, and
				// accepting costs 5 diamonds.
				phone.RunUntil("GameContinueConfirm", 1000);
				Assert.Null(phone.Host.Find("Parts_Time_Extention_Ticket"));
				Assert.Equal(diamonds.ToString(), phone.Text("Parts_Time_Extention_Dia/Bg_Window_Br/Bg_NameBox/Num_General"));
				phone.Tap("Btn_Yes");
				phone.RunUntil("Game");
				Assert.Equal(diamonds - 5, phone.User.Diamond);
			}
		}

		[Fact]
		public void AnInvasionRoundShowsTheEventTitanAndReportsItsDefeat()
		{
			using(TestGame phone = new TestGame()) {
				// The event is set on the server before StartAtTopPage, so the top page already
				// offers the invasion button.
				phone.Server.Onslaught = GameApi.Invasion(1);
				phone.Server.Onslaught["chain_count"] = 3;
				phone.Server.Onslaught["select_probability"] = 100;
				phone.StartAtTopPage();
				phone.Tap("Btn_Top_Titan_Berthold");
				phone.RunUntil("TopPageInvasion");
				phone.Tap("Btn_To_Present");
				phone.RunUntil("GameSetUp");
				StartRound(phone);
				phone.Drag(phone.FindChain(3));
				phone.Host.Run(60);
				// Exactly one block carries the event titan's character.
				Block titan = GameController.BlockList.Single(b => b.Character == "ch961001");
				// Up to three chained drags through the titan, stopping once it is breaking.
				for(int hit = 0; hit < 3 && !titan.CheckBreaking(); hit++) {
					phone.Drag(ChainThrough(titan));
					phone.Host.Run(60);
				}
				Assert.Equal(1, GameController.RoundInvasionDefeatCount);

				phone.RunUntil("GameResultCharacterExp", 6000);
				LeaveResults(phone, "TopPage");
				// The defeat is reported once to the onslaught result call and counted on the
				// User's titan record.
				Assert.Equal(1, phone.CallCount("GamesTitanOnslaughts/result"));
				Assert.Equal(1, phone.User.Titans["ch961001"].Count);
			}
		}
	}
}
