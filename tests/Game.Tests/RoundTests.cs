/*
 * Plays the tutorial's practice round with chains found by FindChain and dragged by the test. It
 * checks GameController's static state: the selection, the score, the phase, and the block counts
 * per phase that MakePhaseInfo reports.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
	// The rules of the puzzle round (GameController), played in the tutorial's practice round.
	public class RoundTests
	{
		/// <summary>
		/// Sums the count field of every row in a phase's BlockArray, so rows with counts 2 and 1
		/// give 3. The casts throw if the shape differs.
		/// </summary>
		static int Count(Dictionary<string, object> phaseInfo)
		{
			return ((List<object>)phaseInfo["BlockArray"]).Sum(row => (int)((Dictionary<string, object>)row)["count"]);
		}

		[Fact]
		public void AShortChainIsCancelled_ASameKindChainBreaksAndScores()
		{
			using(TestGame phone = new TestGame()) {
				phone.StartPracticeRound();
				// A chain of two is cancelled: no block breaks, the selection empties and the
				// score stays 0.
				List<Block> pair = phone.FindChain(2);
				phone.Drag(pair);
				phone.Host.Run(60);
				Assert.All(pair, block => Assert.False(block.CheckBreaking()));
				Assert.Empty(GameController.SelectedBlockList);
				Assert.Equal(0, GameController.RoundScore);

				List<Block> chain = phone.FindChain(3);
				phone.Drag(chain);
				Assert.All(chain, block => Assert.True(block.CheckBreaking()));
				phone.Host.Run(60);
				Assert.True(GameController.RoundScore > 0);
				// Phase 0 then counts exactly the three broken blocks.
				Assert.Equal(3, Count(GameController.MakePhaseInfo(0)));
			}
		}

		[Fact]
		public void TheTimerEndsTheRound_EachPhaseCountsItsOwnBlocks_FinishLeavesNoBlock()
		{
			using(TestGame phone = new TestGame()) {
				phone.StartPracticeRound();
				phone.Drag(phone.FindChain(3));
				phone.RunUntil("GameTutorial01", 2000);
				Assert.Equal(1, GameController.RoundPhase);
				phone.Tap("Btn_Next");
				phone.RunUntil("Game");
				phone.Host.Run(30);
				phone.Drag(phone.FindChain(4));
				phone.Host.Run(60);
				Assert.Equal(3, Count(GameController.MakePhaseInfo(0)));
				Assert.Equal(4, Count(GameController.MakePhaseInfo(1)));
				// The first row of phase 1 is keyed by an id beginning with ch90.
				Assert.StartsWith("ch90", (string)((Dictionary<string, object>)((List<object>)GameController.MakePhaseInfo(1)["BlockArray"])[0])["id"]);

				while(GameController.RoundTimer > 0f) phone.Host.Run(1);
				Assert.True(GameController.RoundMaskTouch);
				phone.RunUntil("Tutorial12", 300);
				// After the finish, no Block object remains active in the hierarchy.
				Assert.Empty(UnityEngine.Resources.FindObjectsOfTypeAll<Block>().Where(block => block.gameObject.activeInHierarchy));
			}
		}
	}
}
