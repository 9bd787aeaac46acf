using System.Collections;

/// <summary>
/// Keeps the board of one game against the AI and its rules. Coordinates run -7 to 7 on both axes,
/// and an empty cell holds NUM_OF_CAMP. The owner hears of every change through the callbacks.
/// </summary>
public class OmokCtrl
{
	public class Elem
	{
		public int m_iX;
		public int m_iY;
		public define.eCamp m_eCamp;
	}
	
	public CallbackStarted			m_pStarted;
	public delegate void CallbackStarted(define.eCamp eFirstSq, define.eCamp eUserCmp, define.eCamp eAICmp);
	public CallbackEnded			m_pEnded;
	public delegate void CallbackEnded(int iDropCount, float fAccumSec);
	public CallbackChangedCampSq	m_pChangedCampSq;
	public delegate void CallbackChangedCampSq(define.eCamp ePrev, define.eCamp eCurr);
	public CallbackLocatedPawn		m_pLocatedPawn;
	public delegate void CallbackLocatedPawn(define.eCamp ec, int iX, int iY);
	public CallbackGameResult		m_pGameResult;
	public delegate void CallbackGameResult(define.eCamp eVicCmp, int iDropCount, float fAccumSec);
	public CallbackChangedAccumSec	m_pChangedAccumSec;
	public delegate void CallbackChangedAccumSec(float fAccumSec);
	public CallbackChangedDropCount	m_pChangedDropCount;
	public delegate void CallbackChangedDropCount(int iDropCount);
	
	private const int HALF_SIZE = 7;
	private const int SIZE = HALF_SIZE * 2 + 1;
	
	// Steps of the four line directions; index k + 4 is the opposite of k.
	private static int[] ms_iDX = { 1, 0, 1, 1, -1, 0, -1, -1 };
	private static int[] ms_iDY = { 0, 1, 1, -1, 0, -1, -1, 1 };
	
	private OmokAI		m_pAI;
	private Elem[]		m_tElem = new Elem[SIZE * SIZE];
	/// <summary>
	/// The stones on the board in the order they were placed, so undo can take back the latest.
	/// </summary>
	private ArrayList	m_tPlaced = new ArrayList();
	private define.eCamp m_eUserCmp;
	private define.eCamp m_eCurrSq;
	private bool		m_IsStart;
	private int			m_iDropCount;
	private float		m_fAccumSec;
	
	public OmokCtrl(VServerFw pVServerFw)
	{
		for(int i = 0; i < m_tElem.Length; i++)
		{
			m_tElem[i] = new Elem();
			m_tElem[i].m_iX = i % SIZE - HALF_SIZE;
			m_tElem[i].m_iY = i / SIZE - HALF_SIZE;
		}
		
		m_pAI = new OmokAI(this);
	}
	
	/// <summary>
	/// Empties the board and clears the counts without firing any callback; no camp has the turn.
	/// </summary>
	public void Reset()
	{
		for(int i = 0; i < m_tElem.Length; i++)
			m_tElem[i].m_eCamp = define.eCamp.NUM_OF_CAMP;
		
		m_tPlaced.Clear();
		m_eCurrSq = define.eCamp.NUM_OF_CAMP;
		m_IsStart = false;
		m_iDropCount = 0;
		m_fAccumSec = 0;
	}
	
	public void Start()
	{
		m_IsStart = true;
		m_pStarted(m_eCurrSq, m_eUserCmp, GetAICamp());
	}
	
	public void End()
	{
		m_IsStart = false;
		m_pEnded(m_iDropCount, m_fAccumSec);
	}
	
	public bool IsStart() { return m_IsStart; }
	public OmokAI GetAI() { return m_pAI; }
	public void SetUserCamp(define.eCamp ec) { m_eUserCmp = ec; }
	public define.eCamp GetUserCamp() { return m_eUserCmp; }
	public define.eCamp GetAICamp() { return define.GetAgainstCamp(m_eUserCmp); }
	public int GetTurnCount() { return m_tPlaced.Count; }
	public int GetDropCount() { return m_iDropCount; }
	public float GetAccumSec() { return m_fAccumSec; }
	
	public void SetCurrSq(define.eCamp ec)
	{
		define.eCamp ePrev = m_eCurrSq;
		m_eCurrSq = ec;
		
		if(ePrev != ec)
			m_pChangedCampSq(ePrev, ec);
	}
	
	public int GetXSize() { return SIZE; }
	public int GetYSize() { return SIZE; }
	public int GetElemSize() { return m_tElem.Length; }
	public Elem GetElem(int iIndex) { return m_tElem[iIndex]; }
	
	/// <summary>
	/// Returns null for a cell off the board.
	/// </summary>
	public Elem GetElem(int iX, int iY)
	{
		if(iX < -HALF_SIZE || iX > HALF_SIZE || iY < -HALF_SIZE || iY > HALF_SIZE)
			return null;
		
		return m_tElem[GetArrayIndexFromCoord(iX, iY)];
	}
	
	/// <summary>
	/// Rows of 15 from the bottom: (-7, -7) is 0, (7, -7) is 14 and (7, 7) is 224.
	/// </summary>
	public int GetArrayIndexFromCoord(int iX, int iY)
	{
		return (iY + HALF_SIZE) * SIZE + (iX + HALF_SIZE);
	}
	
	/// <summary>
	/// Refused unless a game is started, it is that camp's turn and the cell is on the board and
	/// empty. The turn is not passed here.
	/// </summary>
	public bool SetPawnPosition(define.eCamp ec, int iX, int iY)
	{
		Elem e = GetElem(iX, iY);
		if(!m_IsStart || ec != m_eCurrSq || e == null || e.m_eCamp != define.eCamp.NUM_OF_CAMP)
			return false;
		
		e.m_eCamp = ec;
		m_tPlaced.Add(e);
		
		if(ec == m_eUserCmp)
		{
			m_iDropCount++;
			m_pChangedDropCount(m_iDropCount);
		}
		
		return true;
	}
	
	/// <summary>
	/// Five or more in a row wins; a full board without one is a draw (NUM_OF_CAMP). Either way
	/// the result is reported and the game ended.
	/// </summary>
	public bool CheckGameEnd()
	{
		define.eCamp eVicCmp = define.eCamp.NUM_OF_CAMP;
		
		for(int i = 0; i < m_tElem.Length; i++)
		{
			Elem e = m_tElem[i];
			
			for(int k = 0; k < 4 && e.m_eCamp != define.eCamp.NUM_OF_CAMP; k++)
			{
				if(GetLineCount(e.m_iX, e.m_iY, k, e.m_eCamp) >= 4)
					eVicCmp = e.m_eCamp;
			}
		}
		
		if(eVicCmp == define.eCamp.NUM_OF_CAMP && m_tPlaced.Count < m_tElem.Length)
			return false;
		
		m_pGameResult(eVicCmp, m_iDropCount, m_fAccumSec);
		End();
		return true;
	}
	
	/// <summary>
	/// Counts play time and, on the AI's turn, places the AI's stone and passes the turn back.
	/// </summary>
	public void Update(float dt)
	{
		if(!m_IsStart)
			return;
		
		m_fAccumSec += dt;
		m_pChangedAccumSec(m_fAccumSec);
		
		define.eCamp eAICmp = GetAICamp();
		int iX, iY;
		if(m_eCurrSq != eAICmp || !m_pAI.DeterminPosition(eAICmp, out iX, out iY) || !SetPawnPosition(eAICmp, iX, iY))
			return;
		
		m_pLocatedPawn(eAICmp, iX, iY);
		
		if(!CheckGameEnd())
			SetCurrSq(m_eUserCmp);
	}
	
	public void GetPawnSlotForSet(ArrayList tList)
	{
		for(int i = 0; i < m_tElem.Length; i++)
		{
			if(m_tElem[i].m_eCamp == define.eCamp.NUM_OF_CAMP)
				tList.Add(m_tElem[i]);
		}
	}
	
	public bool IsEnableUndo(define.eCamp ec)
	{
		return m_IsStart && ec == m_eCurrSq && GetLastPlaced(ec) >= 0;
	}
	
	/// <summary>
	/// Takes back the camp's last stone and every stone placed after it; the turn stays with it.
	/// </summary>
	public void Undo(define.eCamp ec)
	{
		if(!IsEnableUndo(ec))
			return;
		
		int iDropCount = m_iDropCount;
		
		for(int i = m_tPlaced.Count - 1, iLast = GetLastPlaced(ec); i >= iLast; i--)
		{
			Elem e = m_tPlaced[i] as Elem;
			if(e.m_eCamp == m_eUserCmp)
				m_iDropCount--;
			
			e.m_eCamp = define.eCamp.NUM_OF_CAMP;
			m_tPlaced.RemoveAt(i);
		}
		
		if(iDropCount != m_iDropCount)
			m_pChangedDropCount(m_iDropCount);
	}
	
	/// <summary>
	/// Directions in which a stone of the camp at this cell would make a run of iCount or more;
	/// the cell is pushed once when any matches.
	/// </summary>
	public int GetXMoreRockArrayCount_Enable5Array(int iX, int iY, define.eCamp ec, int iCount, Stack tStack)
	{
		int iMatch = 0;
		
		for(int k = 0; k < 4; k++)
		{
			if(1 + GetLineCount(iX, iY, k, ec) + GetLineCount(iX, iY, k + 4, ec) >= iCount)
				iMatch++;
		}
		
		if(iMatch > 0)
			tStack.Push(GetElem(iX, iY));
		
		return iMatch;
	}
	
	/// <summary>
	/// Directions in which an unbroken run of iCount - 1 stones of the camp ends next to this cell
	/// and the cell past its far end is empty too, so one block cannot stop it; the cell is pushed
	/// once when any matches.
	/// </summary>
	public int GetXRockArrayCount_Independence(int iX, int iY, define.eCamp ec, int iCount, Stack tStack)
	{
		int iMatch = 0;
		
		for(int k = 0; k < 4; k++)
		{
			if(IsOpenLine(iX, iY, k, ec, iCount - 1) || IsOpenLine(iX, iY, k + 4, ec, iCount - 1))
				iMatch++;
		}
		
		if(iMatch > 0)
			tStack.Push(GetElem(iX, iY));
		
		return iMatch;
	}
	
	/// <summary>
	/// Counts the camp's unbroken stones next to the cell in direction k, the cell itself left out.
	/// Empty cells never count, even for NUM_OF_CAMP.
	/// </summary>
	private int GetLineCount(int iX, int iY, int k, define.eCamp ec)
	{
		int iCount = 0;
		Elem e;
		
		while((e = GetElem(iX + ms_iDX[k] * (iCount + 1), iY + ms_iDY[k] * (iCount + 1))) != null && e.m_eCamp == ec && ec != define.eCamp.NUM_OF_CAMP)
			iCount++;
		
		return iCount;
	}
	
	private bool IsOpenLine(int iX, int iY, int k, define.eCamp ec, int iLen)
	{
		Elem e = GetElem(iX + ms_iDX[k] * (iLen + 1), iY + ms_iDY[k] * (iLen + 1));
		return GetLineCount(iX, iY, k, ec) == iLen && e != null && e.m_eCamp == define.eCamp.NUM_OF_CAMP;
	}
	
	private int GetLastPlaced(define.eCamp ec)
	{
		int i = m_tPlaced.Count - 1;
		
		while(i >= 0 && (m_tPlaced[i] as Elem).m_eCamp != ec)
			i--;
		
		return i;
	}
}
