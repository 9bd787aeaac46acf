/*
 * Tests that drive a fresh TestGame through the out-of-game screens: the main menu, My Info, an
 * opponent's profile and the other-games list. Each test clicks objects by their scene path, then
 * checks the text that Screen() renders, where a line starting "== " names a screen that is
 * showing. Every TestGame gets its own store folder, so records set or chosen in one test never
 * reach another.
 */
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 2: the game starts and its out-of-game screens work as a player uses them.
/// </summary>
public class ScreenTests
{
	[Fact]
	public void Start_ShowsTheMainMenuWithItsTitles()
	{
		using (TestGame g = new TestGame())
		{
			string tScreen = g.Screen();
			Assert.StartsWith("== MainMenuUI\n", tScreen);
			Assert.Contains("MainMenuUI/SpringPanel/NewBtn/Title: Challenge", tScreen);
			Assert.Contains("MainMenuUI/SpringPanel/RankBtn/Title: My Info", tScreen);
			Assert.Contains("MainMenuUI/SpringPanel/OtherBtn/Title: Other Games", tScreen);
			Assert.DoesNotContain("LoadingUI", tScreen);

			// The title's animation, played again after a pause, runs over its frames again.
			UITransformAnimation pTitle = g.m_pHost.FindVisible("MainMenuUI/SpringPanel/Subject").GetComponent(typeof(UITransformAnimation)) as UITransformAnimation;
			pTitle.enabled = true;
			// Frames are stepped until the animation turns itself off, with a 300-frame cap so a
			// stuck animation fails the assert below instead of hanging the test; the short sleeps
			// let wall-clock time pass between frames.
			for (int i = 0; i < 300 && pTitle.enabled; ++i) { StandIn.StepFrame(OmokHost.FRAME_SEC); Thread.Sleep(5); }
			Assert.False(pTitle.enabled);
			Thread.Sleep(1100);
			pTitle.enabled = true;
			// Two frames are too few for a replay to finish, so the animation is still enabled
			// only if it started over rather than ending at once.
			for (int i = 0; i < 2; ++i) StandIn.StepFrame(OmokHost.FRAME_SEC);
			Assert.True(pTitle.enabled);
		}
	}

	[Fact]
	public void MyInfo_ShowsRecordsItemsAndTheCurrentOpponent_AndBackReturns()
	{
		using (TestGame g = new TestGame())
		{
			User pUser = g.Client().GetUser();
			// Against opponent 2: 2 wins, 1 loss and no ties make a total of 3, shown as 66.66%,
			// so the rate is cut off rather than rounded up to 66.67. Opponent 3's win and tie
			// give 50%, so ties count in the total. Opponent 1 has no games and shows 0%.
			pUser.SetWinCount(define.eVs.VS_2, 2);
			pUser.SetLoseCount(define.eVs.VS_2, 1);
			pUser.SetWinCount(define.eVs.VS_3, 1);
			pUser.SetTieCount(define.eVs.VS_3, 1);
			g.Click("MainMenuUI/SpringPanel/RankBtn");

			string tScreen = g.Screen();
			Assert.DoesNotContain("== MainMenuUI", tScreen);
			Assert.Contains("RankUI/SpringPanel/Table/e1/Active [sprite]", tScreen);
			Assert.DoesNotContain("e2/Active", tScreen);
			Assert.Contains("e2/Vs: Master Min\nRankUI/SpringPanel/Table/e2/Win: 2\nRankUI/SpringPanel/Table/e2/Lose: 1\nRankUI/SpringPanel/Table/e2/Tie: 0\nRankUI/SpringPanel/Table/e2/TotalCount: 3\nRankUI/SpringPanel/Table/e2/WinRate: 66.66%", tScreen);
			Assert.Contains("e3/WinRate: 50%", tScreen);
			Assert.Contains("e1/WinRate: 0%", tScreen);
			// A new store starts with 10 items.
			Assert.Contains("RankUI/SpringPanel/ItemCount: 10", tScreen);

			g.Click("RankUI/SpringPanel/BackBtn");
			Assert.StartsWith("== MainMenuUI\n", g.Screen());
			Assert.DoesNotContain("RankUI", g.Screen());
		}
	}

	[Fact]
	public void CheckingAnotherOpponent_ChangesIt_AndItStaysAfterARestart()
	{
		// No using here, because Restart disposes this host and returns a new game on the same
		// store; the using below then deletes that folder.
		TestGame g = new TestGame();
		g.Click("MainMenuUI/SpringPanel/RankBtn");
		g.Click("RankUI/SpringPanel/VsBtns/3Btn");
		Assert.Contains("RankUI/SpringPanel/Table/e3/Active [sprite]", g.Screen());
		Assert.DoesNotContain("e1/Active", g.Screen());

		using (g = g.Restart())
		{
			// The opponent choice was saved to the store, so it is loaded again at start.
			Assert.Equal(define.eVs.VS_3, g.Client().GetUser().GetVs());
			g.Click("MainMenuUI/SpringPanel/RankBtn");
			Assert.Contains("RankUI/SpringPanel/Table/e3/Active [sprite]", g.Screen());
			// Checking the first again is a change too: the radio group unchecked it.
			g.Click("RankUI/SpringPanel/VsBtns/1Btn");
			Assert.Contains("RankUI/SpringPanel/Table/e1/Active [sprite]", g.Screen());
		}
	}

	[Fact]
	public void ProfileButton_ShowsThatOpponent_AndCloseShutsIt()
	{
		using (TestGame g = new TestGame())
		{
			g.Click("MainMenuUI/SpringPanel/RankBtn");
			// Row 2's profile shows the same opponent as e2/Vs above.
			g.Click("RankUI/SpringPanel/2ProfileBtn");
			string tScreen = g.Screen();
			Assert.Contains("ProfileUI/SpringPanel/Name: Master Min", tScreen);
			Assert.Contains("ProfileUI/SpringPanel/Age: 35", tScreen);
			Assert.Contains("ProfileUI/SpringPanel/Nature: Calm and careful", tScreen);
			Assert.Contains("ProfileUI/SpringPanel/Creed: Think twice, place once.", tScreen);
			Assert.Contains("ProfileUI/SpringPanel/Word: Show me your best move.", tScreen);

			g.Click("ProfileUI/SpringPanel/OkBtn");
			Assert.DoesNotContain("ProfileUI", g.Screen());
			Assert.Contains("== RankUI", g.Screen());
		}
	}

	[Fact]
	public void OtherGames_ListsTheGames_OpensTheClickedOnesUrl_AndBackReturns()
	{
		using (TestGame g = new TestGame())
		{
			g.Click("MainMenuUI/SpringPanel/OtherBtn");
			string tScreen = g.Screen();
			Assert.Contains("/e1/Title: Omok Master", tScreen);
			Assert.Contains("/e2/Title: Othello Mania", tScreen);

			// The opened link is printed to the console, which Capture collects.
			string tOut = TestGame.Capture(delegate { g.Click("OtherGameUI/SpringPanel/List/Table/e2"); });
			// Carriage returns are removed so the check passes with either newline style.
			Assert.Equal("[browser] https://example.com/othello\n", tOut.Replace("\r", ""));

			g.Click("OtherGameUI/SpringPanel/BackBtn");
			Assert.StartsWith("== MainMenuUI\n", g.Screen());
			Assert.DoesNotContain("OtherGameUI", g.Screen());
		}
	}
}
