/*
 * Drives the game from the main menu through a TestGame: each test taps New, then taps board cells
 * and the menu, message box and back-key paths, and checks the text dump that Screen returns, in
 * which a shown panel appears as a "== Name" line and a widget as a "path: value" line. Tests that
 * use the board read stone counts from that dump and the turn count from the board itself. The
 * back-key test leaves the host quit, so it reopens the game with Restart to read what was saved.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Issue 4: the in-game menu, the board and the message box, played from the main menu.
/// </summary>
public class GameScreenTests
{
	private const string BOX = "MessageBoxUI/SpringPanel/";

	/// <summary>
	/// Counts dump lines for a stone of one colour under any board cell; the optional minus signs
	/// let cells such as c_-3_2 match, and the trailing space keeps "Black [sprite]" from matching
	/// another child name that only starts with the colour.
	/// </summary>
	private static int Stones(string tScreen, string tColor)
	{
		return Regex.Matches(tScreen, "OmokPanUI/Board/c_-?\\d+_-?\\d+/" + tColor + " ").Count;
	}

	private static TestGame Challenge()
	{
		TestGame g = new TestGame();
		g.Click("MainMenuUI/SpringPanel/NewBtn");
		return g;
	}

	[Fact]
	public void Challenge_ShowsMenuAndBoard_AndEachStoneGetsAnAnswer()
	{
		using (TestGame g = Challenge())
		{
			string tScreen = g.Screen();
			Assert.Contains("== OmokMenuUI", tScreen);
			Assert.Contains("== OmokPanUI", tScreen);
			Assert.DoesNotContain("== MainMenuUI", tScreen);
			Assert.Contains("OmokMenuUI/SpringPanel/VsName: Beginner Bo", tScreen);
			Assert.Contains("OmokMenuUI/SpringPanel/ItemCount: 10", tScreen);
			Assert.Contains("OmokMenuUI/SpringPanel/RestartBtn/Title: Rematch", tScreen);
			Assert.Equal(0, Stones(tScreen, "Black") + Stones(tScreen, "White"));

			// Capture collects stdout while the tap runs; the stub AudioSource prints "[sound]
			// <clip name>" on each Play, so two DownSton lines mean the user's stone and the white
			// reply both sounded.
			string tOut = TestGame.Capture(delegate { g.Click("OmokPanUI/Board/c_0_0"); });
			tScreen = g.Screen();
			Assert.Contains("OmokPanUI/Board/c_0_0/Black [sprite]", tScreen);
			Assert.Equal(1, Stones(tScreen, "White"));
			Assert.Equal(2, Regex.Matches(tOut, "\\[sound\\] DownSton").Count);

			g.Click("OmokMenuUI/SpringPanel/RestartBtn");
			Assert.Equal(0, Stones(g.Screen(), "Black") + Stones(g.Screen(), "White"));
		}
	}

	[Fact]
	public void Undo_WithoutItems_SaysSo()
	{
		using (TestGame g = Challenge())
		{
			g.Click("OmokPanUI/Board/c_0_0");
			// The item count is cleared after the first move so that Undo meets the no-items
			// branch; the turn count staying at 2 (black's stone and white's answer) shows that
			// nothing was taken back.
			g.Client().GetUser().SetItemCount(0);
			g.Click("OmokMenuUI/SpringPanel/UndoBtn");
			Assert.Contains(BOX + "Message: No items left. Tap the ad to get more.", g.Screen());
			Assert.Equal(2, g.Board().GetTurnCount());
		}
	}

	[Fact]
	public void BackDuringAGame_AsksFirst_AndOkScoresALossAndReturns()
	{
		using (TestGame g = Challenge())
		{
			g.Click("OmokPanUI/Board/c_0_0");
			g.Click("OmokMenuUI/SpringPanel/BackBtn");
			Assert.Contains(BOX + "Message: Leaving now counts as a loss.", g.Screen());
			g.Click(BOX + "CancelBtn");
			Assert.DoesNotContain("MessageBoxUI", g.Screen());
			Assert.Contains("== OmokPanUI", g.Screen());

			g.Click("OmokMenuUI/SpringPanel/BackBtn");
			g.Click(BOX + "OkBtn");
			string tScreen = g.Screen();
			Assert.Contains("== MainMenuUI", tScreen);
			Assert.DoesNotContain("OmokPanUI", tScreen);
			Assert.Contains(BOX + "Message: You lose.", tScreen);
			Assert.Equal(1, g.Client().GetUser().GetLoseCount(define.eVs.VS_1));
		}
	}

	[Fact]
	public void BackKey_AsksToQuit_CancelStays_OkQuitsAndSaves()
	{
		// Not wrapped in using, because the OK tap below quits the host and g is then replaced by
		// the game Restart returns.
		TestGame g = Challenge();
		g.m_pHost.Back();
		Assert.Contains(BOX + "Message: Quit the game?", g.Screen());
		g.Click(BOX + "CancelBtn");
		Assert.Contains("== OmokPanUI", g.Screen());

		// With no stone down, the back key gives the plain quit question; after this turn it gives
		// the game-in-progress warning instead.
		g.Click("OmokPanUI/Board/c_0_0");
		g.m_pHost.Back();
		Assert.Contains(BOX + "Message: A game is in progress. Quit anyway?", g.Screen());
		g.Click(BOX + "OkBtn");
		Assert.True(g.m_pHost.m_IsQuit);

		// Leaving a game that had a turn is stored as a loss.
		using (g = g.Restart())
		{
			Assert.Equal(1, g.Client().GetUser().GetLoseCount(define.eVs.VS_1));
		}
	}
}
