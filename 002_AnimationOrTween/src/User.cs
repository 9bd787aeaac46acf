/*
 * Holds one player's state: chosen opponent mode and camp, current side to move, turn count,
 * elapsed seconds, item count, per-mode win, lose and tie tallies, and a history of finished
 * games. Reset clears all of this except the item count. Records come from a Pool of RecordElem
 * objects filled up front in the constructor. When the pool gives none, PushRecord reuses an
 * element taken from the record queue, so the history is recycled rather than grown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// User 정보
public class User : Save
{
	// 생성자
	public User(savedefine.eSaveID e) : base(e)	
	{
		// Preallocates every record element the pool can hold, GetMaxSize() of them.
		for(int i = 0; i < m_tRecordPool.GetMaxSize(); ++i)
			m_tRecordPool.Regist(new RecordElem());
	}
	// ==========================================================

	// Reset
	// ==========================================================
	public void Reset()
	{
		// NUM_OF_ values stand for "not chosen" throughout this class.
		m_eVs = define.eVs.NUM_OF_VS;
		m_eC = define.eCamp.NUM_OF_CAMP;

		// Dropping every Elem zeroes all tallies; the next get or set for a mode recreates its
		// entry.
		m_tElem.Clear();
		m_iTurnCount = 0;
		m_iAccumSec = 0;
		m_IsGaming = false;
		m_eCurrSq = define.eCamp.NUM_OF_CAMP;

		m_tRecord.Clear();
		m_tRecordPool.ReRack();
	}
	// ==========================================================

	// Set
	// ==========================================================
	public void SetVs(define.eVs evs) { m_eVs = evs; }
	public define.eVs GetVs() { return m_eVs; }
	
	public void SetCamp(define.eCamp ec) { m_eC = ec; }
	public define.eCamp GetCamp() { return m_eC; }

	public void SetCurrSq(define.eCamp ec) { m_eCurrSq = ec; }
	public define.eCamp GetCurrSq() { return m_eCurrSq; }
	
	public void SetItemCount(int iCount) { m_iItemCount = iCount; }
	public int GetItemCount() { return m_iItemCount; }
	
	public void SetWinCount(define.eVs e, int iCount)
	{
		// A missing mode gets a zeroed Elem before the write, so setting one count leaves the
		// other two at 0.
		if(false == m_tElem.ContainsKey(e))
			m_tElem.Add(e, new Elem());

		Elem te_ = m_tElem[e];
		te_.m_iWinCount = iCount;
	}
	public int GetWinCount(define.eVs e)
	{
		// The getter also inserts a zeroed Elem, so reading an unplayed mode returns 0 and adds an
		// entry for it.
		if(false == m_tElem.ContainsKey(e))
			m_tElem.Add(e, new Elem());

		Elem te_ = m_tElem[e];
		return te_.m_iWinCount;
	}
	
	public void SetLoseCount(define.eVs e, int iCount)
	{
		if(false == m_tElem.ContainsKey(e))
			m_tElem.Add(e, new Elem());

		Elem te_ = m_tElem[e];
		te_.m_iLoseCount = iCount;
	}
	public int GetLoseCount(define.eVs e)
	{
		if(false == m_tElem.ContainsKey(e))
			m_tElem.Add(e, new Elem());

		Elem te_ = m_tElem[e];
		return te_.m_iLoseCount;
	}

	public void SetTieCount(define.eVs e, int iCount)
	{
		if(false == m_tElem.ContainsKey(e))
			m_tElem.Add(e, new Elem());

		Elem te_ = m_tElem[e];
		te_.m_iTieCount = iCount;
	}
	public int GetTieCount(define.eVs e)
	{
		if(false == m_tElem.ContainsKey(e))
			m_tElem.Add(e, new Elem());

		Elem te_ = m_tElem[e];
		return te_.m_iTieCount;
	}
	
	
	public void SetGaming(bool Is) { m_IsGaming = Is; }
	public bool IsGaming() { return m_IsGaming; }

	public void SetTurnCount(int iCount) { m_iTurnCount = iCount; }
	public int GetTurnCount() { return m_iTurnCount; }

	public void SetAccumSec(int iSec) { m_iAccumSec = iSec; }
	public int GetAccumSec() { return m_iAccumSec; }


	public void PushRecord(define.eCamp eWinCamp, define.eCamp eUserCamp, define.eVs eVs, int iBlackCount, int iWhiteCount)
	{
		RecordElem tElem = null;
		tElem = m_tRecordPool.NewInstance();

		// With nothing from the pool, the element GetFrontAndPop takes from the record queue is
		// reused and its fields are overwritten below.
		if(null == tElem)
			tElem = m_tRecord.GetFrontAndPop();

		// When both sources are empty, an error is logged and this record is dropped.
		if(null == tElem)
		{
			Debug.LogError("PushRecord()");
			return;
		}

		tElem.m_eWinCamp = eWinCamp;
		tElem.m_eUserCamp = eUserCamp;
		tElem.m_eVs = eVs;
		tElem.m_iBlackPawnCount = iBlackCount;
		tElem.m_iWhitePawnCount = iWhiteCount;

		m_tRecord.PushBack(tElem);
	}
	public bool GetBackRecord(out define.eCamp eWinCamp, out define.eCamp eUserCamp, out define.eVs eVs, out int iBlackCount, out int iWhiteCount)
	{
		// The outputs are set to the unset values first, as out parameters require, so a false
		// return still gives NUM_OF_ enums and zero counts.
		eWinCamp = define.eCamp.NUM_OF_CAMP;	
		eUserCamp = define.eCamp.NUM_OF_CAMP;	
		eVs = define.eVs.NUM_OF_VS;	
		iBlackCount = 0;
		iWhiteCount = 0;

		RecordElem tElem = m_tRecord.GetBack();
		if(null == tElem)
			return false;

		eWinCamp = tElem.m_eWinCamp;
		eUserCamp = tElem.m_eUserCamp;
		eVs = tElem.m_eVs;
		iBlackCount = tElem.m_iBlackPawnCount;
		iWhiteCount = tElem.m_iWhitePawnCount;

		return true;
	}
	// ==========================================================
	
	private class Elem
	{
		public int m_iWinCount;	
		public int m_iLoseCount;	
		public int m_iTieCount;	
		
		public Elem() { this.Reset(); }
		public void Reset() { m_iWinCount = m_iLoseCount = m_iTieCount = 0; }
	}

	private class RecordElem
	{
		public RecordElem() {}
		public define.eCamp m_eWinCamp = define.eCamp.NUM_OF_CAMP;	
		public define.eCamp m_eUserCamp = define.eCamp.NUM_OF_CAMP;	
		public define.eVs m_eVs = define.eVs.NUM_OF_VS;	
		public int m_iBlackPawnCount = 0;
		public int m_iWhitePawnCount = 0;
	}

	// 게임
	private class GameElem
	{
		public string m_tName = string.Empty;
		public string m_tUrl = string.Empty;
	}

	private define.eVs m_eVs = define.eVs.NUM_OF_VS;
	private define.eCamp m_eC = define.eCamp.NUM_OF_CAMP;
	private define.eCamp m_eCurrSq = define.eCamp.NUM_OF_CAMP;
	
	private int m_iItemCount = 0;

	private Dictionary<define.eVs, Elem> m_tElem = new Dictionary<define.eVs, Elem>();
	private bool m_IsGaming = false;
	private int m_iTurnCount = 0;
	private int m_iAccumSec = 0;

	/// <summary>
	/// Both the queue and the pool are built with 10.
	/// </summary>
	private Queue<RecordElem> m_tRecord = new Queue<RecordElem>(10);	
	private Pool<RecordElem> m_tRecordPool = new Pool<RecordElem>(10);	

	private ArrayList m_tOtherGameList = new ArrayList();
}
