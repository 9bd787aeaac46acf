using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The local server's jobs, driven through the screens as a player does.
/// </summary>
public class VServerTests
{
	const define.eCamp B = define.eCamp.BLACK, W = define.eCamp.WHITE;

	static string Db(TestGame g) { return File.ReadAllText(Path.Combine(g.m_tDataDir, "Database.txt")); }

	static void Set(TestGame g, define.eCamp ec, int x, int y) { g.Board().GetElem(x, y).m_eCamp = ec; }

	// Cells showing the given mark on the board screen, in board order.
	static string Marks(TestGame g, string tMark)
	{
		return string.Join(" ", Regex.Matches(g.Screen(), @"c_(\S+)/" + tMark + @" \[").Select(m => m.Groups[1].Value));
	}

	[Fact]
	public void WinAgainstEachOpponentIsStoredPerOpponentAndSwapsCamp()
	{
		using (TestGame g = new TestGame())
		{
			define.eCamp eCamp = B;
			foreach (int iVs in new[] { 2, 3, 1 })
			{
				g.Click("MainMenuUI/SpringPanel/RankBtn");
				g.Click("RankUI/SpringPanel/VsBtns/" + iVs + "Btn");
				g.Click("RankUI/SpringPanel/BackBtn");
				g.Click("MainMenuUI/SpringPanel/NewBtn");
				Assert.Equal(eCamp, g.Client().GetUser().GetCamp());
				// Black opens, so as white the user meets the AI's stone already down.
				Assert.Equal(eCamp == B ? 0 : 1, g.Board().GetTurnCount());
				int y = 7;
				while (Enumerable.Range(-7, 5).Any(x => g.Board().GetElem(x, y).m_eCamp != define.eCamp.NUM_OF_CAMP)) y--;
				for (int x = -7; x < -3; x++) Set(g, eCamp, x, y);
				string tOut = TestGame.Capture(delegate { g.Click("OmokPanUI/Board/c_-3_" + y); });
				Assert.Contains("[sound] Win", tOut);
				Assert.Contains("You win!", g.Screen());
				eCamp = define.GetAgainstCamp(eCamp);
				Assert.Contains("WinCount" + (iVs - 1) + "=1", Db(g));
				Assert.Contains("UserCamp=" + (int)eCamp, Db(g));
				g.Click("MessageBoxUI/SpringPanel/OkBtn");
				g.Click("OmokMenuUI/SpringPanel/BackBtn");
			}
			Assert.DoesNotMatch("LoseCount|TieCount", Db(g));
			g.Click("MainMenuUI/SpringPanel/RankBtn");
			Assert.Equal(3, Regex.Matches(g.Screen(), @"/e\d/Win: 1\n").Count);
		}
	}

	[Fact]
	public void MoveIsTakenAndAnsweredWhileOccupiedOrOutOfTurnMovesAreRefused()
	{
		using (TestGame g = new TestGame())
		{
			g.Click("MainMenuUI/SpringPanel/NewBtn");
			OmokCtrl pBoard = g.Board();
			g.Click("OmokPanUI/Board/c_0_0");
			Assert.Equal(B, pBoard.GetElem(0, 0).m_eCamp);
			Assert.Equal(2, pBoard.GetTurnCount());
			Assert.Equal(B, g.Client().GetUser().GetCurrSq());
			string tScreen = g.Screen();
			Assert.Contains("c_0_0/Black [sprite]", tScreen);
			Assert.Single(Regex.Matches(tScreen, @"/White \["));

			g.Click("OmokPanUI/Board/c_0_0");
			// White, not on turn, asks for an empty cell.
			request_pawn_position_c_v s = request_pawn_position_c_v.GetInstance();
			s.m_ec = W;
			s.m_iX = s.m_iY = pBoard.GetElem(-7, -7).m_eCamp == W ? 7 : -7;
			g.Client().Send_request_pawn_position_c_v(s);
			g.m_pHost.Settle();
			Assert.Equal(2, pBoard.GetTurnCount());
			Assert.Equal(tScreen, g.Screen());

			// A new game asked for over this one scores this one as lost.
			g.Client().Send_request_game_start_c_v(request_game_start_c_v.GetInstance());
			g.m_pHost.Settle();
			Assert.Equal(0, pBoard.GetTurnCount());
			Assert.Contains("LoseCount0=1", Db(g));
		}
	}

	[Fact]
	public void UndoTakesBackMoveAndReplyForOneItem()
	{
		using (TestGame g = new TestGame())
		{
			g.Click("MainMenuUI/SpringPanel/NewBtn");
			g.Click("OmokPanUI/Board/c_0_0");
			g.Click("OmokMenuUI/SpringPanel/UndoBtn");
			Assert.Equal(0, g.Board().GetTurnCount());
			Assert.DoesNotMatch(@"/(Black|White) \[", g.Screen());
			Assert.Contains("ItemCount: 9", g.Screen());
			Assert.Contains("ItemCount=9", Db(g));
			// The turn stays with the user, who plays again and is answered.
			g.Click("OmokPanUI/Board/c_0_0");
			Assert.Equal(2, g.Board().GetTurnCount());
			// With nothing of the user's left, undo is refused and costs nothing.
			g.Click("OmokMenuUI/SpringPanel/UndoBtn");
			g.Click("OmokMenuUI/SpringPanel/UndoBtn");
			Assert.Contains("The item cannot be used now.", g.Screen());
			Assert.Contains("ItemCount=8", Db(g));
		}
	}

	[Fact]
	public void DangerCallsMarkFivesAndOpenFoursOfTheAI()
	{
		using (TestGame g = new TestGame())
		{
			g.Click("MainMenuUI/SpringPanel/NewBtn");
			// The user's four forces the AI to (4, 0), which makes it an open column four and a
			// diagonal four against the right edge.
			foreach (int x in new[] { 0, 1, 2 }) Set(g, B, x, 0);
			Set(g, W, -1, 0);
			foreach (int i in new[] { 1, 2, 3 })
			{
				Set(g, W, 4, i);
				Set(g, W, 4 + i, i);
			}
			g.Click("OmokPanUI/Board/c_3_0");
			Assert.Equal(W, g.Board().GetElem(4, 0).m_eCamp);
			Assert.Equal("3_-1 4_-1 4_4", Marks(g, "Danger"));
			Assert.Equal("4_-1 4_4", Marks(g, "DangerUndo"));

			// After undo the column runs (4, 1) to (4, 4), blocked above.
			Set(g, W, 4, 4);
			Set(g, B, 4, 5);
			g.Click("OmokMenuUI/SpringPanel/UndoBtn");
			Assert.Equal(define.eCamp.NUM_OF_CAMP, g.Board().GetElem(4, 0).m_eCamp);
			Assert.Equal("4_0", Marks(g, "Danger"));
			Assert.Equal("", Marks(g, "DangerUndo"));
		}
	}
}
