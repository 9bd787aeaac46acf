using System;
using System.Collections;
using System.Linq;
using Xunit;

/// <summary>
/// The board's rules on a bare OmokCtrl: a started game, black (the user) to move.
/// </summary>
public class OmokCtrlTests
{
	const define.eCamp B = define.eCamp.BLACK, W = define.eCamp.WHITE, N = define.eCamp.NUM_OF_CAMP;

	readonly OmokCtrl m_p = new OmokCtrl(null);
	define.eCamp m_eWinner;
	int m_iResults, m_iDrops = -1;

	public OmokCtrlTests()
	{
		m_p.m_pStarted = delegate { };
		m_p.m_pEnded = delegate { };
		m_p.m_pChangedCampSq = delegate { };
		m_p.m_pLocatedPawn = delegate { };
		m_p.m_pChangedAccumSec = delegate { };
		m_p.m_pChangedDropCount = i => m_iDrops = i;
		m_p.m_pGameResult = (ec, d, s) => { m_eWinner = ec; m_iResults++; };
		m_p.Reset();
		m_p.SetUserCamp(B);
		m_p.SetCurrSq(B);
		m_p.Start();
	}

	bool Put(define.eCamp ec, int x, int y)
	{
		m_p.SetCurrSq(ec);
		return m_p.SetPawnPosition(ec, x, y);
	}

	// Lays runs straight onto the board: "W 0 0 1 0 4" is four white stones from (0, 0) in steps of (1, 0).
	void Lay(string tRuns)
	{
		foreach (string tRun in tRuns.Split(';'))
		{
			string[] t = tRun.Trim().Split(' ');
			int[] v = Array.ConvertAll(t[1..], int.Parse);
			for (int i = 0; i < v[4]; i++) m_p.GetElem(v[0] + i * v[2], v[1] + i * v[3]).m_eCamp = t[0] == "B" ? B : W;
		}
	}

	[Theory]
	[InlineData("B 3 7 1 0 5", B)]                          // row against the right edge
	[InlineData("W -7 -7 0 1 5", W)]                        // column from the corner
	[InlineData("B -2 -2 1 1 5", B)]                        // rising diagonal
	[InlineData("W 3 7 1 -1 5", W)]                         // falling diagonal
	[InlineData("B -3 0 1 0 6", B)]                         // six
	[InlineData("B -3 0 1 0 3; B 1 0 1 0 2", N)]            // five with a gap
	[InlineData("B -3 0 1 0 4; W 1 0 1 0 1; B 2 0 1 0 1", N)] // four, then an opponent stone
	[InlineData("B 4 0 1 0 4; B -7 1 1 0 1", N)]            // four running off the edge
	public void FiveOrMoreInALineWinsAndEndsTheGame(string tRuns, define.eCamp eWinner)
	{
		Lay(tRuns);
		Assert.Equal(eWinner != N, m_p.CheckGameEnd());
		Assert.Equal(eWinner != N, !m_p.IsStart());
		Assert.Equal(eWinner != N ? 1 : 0, m_iResults);
		if (eWinner != N) Assert.Equal(eWinner, m_eWinner);
	}

	[Fact]
	public void FullBoardWithoutFiveIsADraw()
	{
		for (int i = 0; i < m_p.GetElemSize(); i++)
		{
			Assert.False(m_p.CheckGameEnd());
			OmokCtrl.Elem e = m_p.GetElem(i);
			// Rows and diagonals go BBWW, columns BW: no line longer than two.
			Assert.True(Put((e.m_iX + 2 * e.m_iY + 21) % 4 < 2 ? B : W, e.m_iX, e.m_iY));
		}
		Assert.True(m_p.CheckGameEnd());
		Assert.Equal(N, m_eWinner);
		Assert.Equal(1, m_iResults);
		Assert.False(m_p.IsStart());
	}

	[Fact]
	public void MovesOutOfTurnOffBoardOnStonesOrAfterTheGameAreRefused()
	{
		Assert.True(Put(B, 0, 0));
		Assert.False(m_p.SetPawnPosition(W, 1, 1));
		Assert.False(Put(W, 0, 0));
		Assert.False(Put(W, 8, 0));
		Assert.False(Put(W, 0, -8));
		Assert.Equal(1, m_p.GetTurnCount());
		Assert.Equal(B, m_p.GetElem(0, 0).m_eCamp);
		Assert.Equal(N, m_p.GetElem(1, 1).m_eCamp);
		m_p.End();
		Assert.False(Put(W, 1, 1));
	}

	[Fact]
	public void UndoTakesBackTheCampsLastStoneAndWhatFollowed()
	{
		Assert.False(m_p.IsEnableUndo(B));
		Put(B, 0, 0); Put(W, 1, 1); Put(B, 2, 2); Put(W, 3, 3);
		m_p.SetCurrSq(B);
		Assert.False(m_p.IsEnableUndo(W));
		m_p.Undo(W);
		Assert.Equal(4, m_p.GetTurnCount());
		m_p.Undo(B);
		Assert.Equal(2, m_p.GetTurnCount());
		Assert.Equal(1, m_p.GetDropCount());
		Assert.Equal(1, m_iDrops);
		Assert.Equal(new[] { B, W, N, N }, new[] { 0, 1, 2, 3 }.Select(i => m_p.GetElem(i, i).m_eCamp));
		Assert.True(Put(B, 3, 3));
		m_p.End();
		Assert.False(m_p.IsEnableUndo(B));
	}

	// A stone of white at the cell: iFive = directions making five or more; iOpen = directions
	// with a run of four ending there whose far end is empty.
	[Theory]
	[InlineData("W 0 0 1 0 4", 4, 0, 1, 1)]                // open four, run on the left
	[InlineData("W 0 0 1 0 4", -1, 0, 1, 1)]               // run on the right
	[InlineData("W 0 0 1 1 4", 4, 4, 1, 1)]                // rising diagonal
	[InlineData("W 0 0 1 -1 4", 4, -4, 1, 1)]              // falling diagonal
	[InlineData("W -4 0 1 0 4; W 0 -4 0 1 4", 0, 0, 2, 2)] // two lines, one cell
	[InlineData("W -7 0 1 0 4", -3, 0, 1, 0)]              // far end off the board
	[InlineData("W 0 0 1 0 4; B 4 0 1 0 1", -1, 0, 1, 0)]  // far end blocked
	[InlineData("W 0 0 1 0 2; W 3 0 1 0 2", 2, 0, 1, 0)]   // gap
	[InlineData("W -3 0 1 0 3; W 1 0 1 0 2", 0, 0, 1, 0)]  // would make six
	[InlineData("W 0 0 1 0 3", 3, 0, 0, 0)]                // three
	[InlineData("B 0 0 1 0 4", 4, 0, 0, 0)]                // the other camp's four
	public void DangerScansCountDirectionsAndPushTheCellOnce(string tRuns, int x, int y, int iFive, int iOpen)
	{
		Lay(tRuns);
		Stack s = new Stack();
		Assert.Equal(iFive, m_p.GetXMoreRockArrayCount_Enable5Array(x, y, W, 5, s));
		Assert.Equal(iFive > 0 ? new object[] { m_p.GetElem(x, y) } : new object[0], s.ToArray());
		s.Clear();
		Assert.Equal(iOpen, m_p.GetXRockArrayCount_Independence(x, y, W, 5, s));
		Assert.Equal(iOpen > 0 ? new object[] { m_p.GetElem(x, y) } : new object[0], s.ToArray());
	}
}
