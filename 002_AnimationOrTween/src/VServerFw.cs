/*
 * Runs the game side of a local omok session against an AI. OnRecvFromLocal decodes client
 * requests, drives OmokCtrl and the Database, and answers through the Send_ methods, which queue
 * packets on m_pMsgHandler for MainFw.OnRecvFromVServerToClient. OmokCtrl reports placed pawns,
 * turn changes and results back through delegates registered in the constructor, so packets go out
 * both in reply to a request and from inside OmokCtrl calls. Win, lose and tie counts are kept per
 * eVs value in the Database, and the stored user camp is swapped there after each game result.
 * OnUpdate must be called regularly to pump the message handler and advance OmokCtrl.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class VServerFw
{
	/// <summary>
	/// Owner framework; only its OnRecvFromVServerToClient is bound, and Delete nulls the
	/// reference.
	/// </summary>
	MainFw		m_pFW;
	MsgHandler	m_pMsgHandler;
	/// <summary>
	/// Holds the run count, banner and held item counts, user camp, current eVs and per-eVs win,
	/// lose and tie counts; created in the constructor and released in Delete.
	/// </summary>
	Database	m_pDB;
	OmokCtrl	m_pOmokCtrl;

	//! private
	PacketWriter m_pWriter = new PacketWriter(4000);
	/// <summary>
	/// Scratch stack shared by the danger scans in CallbackChangedCampSq and the undo handler; it
	/// is cleared before each scan and again once its cells are sent. Stack enumeration runs from
	/// the last pushed cell to the first, so pawn indices go out in reverse push order.
	/// </summary>
	Stack m_pTmpStack = new Stack();
	
	public VServerFw(MainFw pFW)
	{
		m_pFW = pFW;
		
		m_pDB = new Database();
		// On a first run (run count 0) the count becomes 1, 10 items wait as banner items and the
		// user starts as BLACK; later runs only add one, e.g. 4 becomes 5.
		if(m_pDB.GetRunCount() == 0)
		{
			m_pDB.SetRunCount(1);
			m_pDB.SetItemCountFromBanner(10);
			m_pDB.SetUserCamp((int)define.eCamp.BLACK);
		}
		else
		{
			m_pDB.SetRunCount(m_pDB.GetRunCount() + 1);
		}
		
		// The Send_ methods push outgoing packets here, and the handler passes them to MainFw
		// through this callback.
		m_pMsgHandler = new MsgHandler(100);
		m_pMsgHandler.m_pCallbackRecv = new MsgHandler.CallbackRecv(m_pFW.OnRecvFromVServerToClient);
		
		// OmokCtrl receives this object and reports game events back through the delegates
		// assigned below.
		m_pOmokCtrl = new OmokCtrl(this);
		m_pOmokCtrl.Reset();
		m_pOmokCtrl.m_pStarted = new OmokCtrl.CallbackStarted(CallbackStarted);
		m_pOmokCtrl.m_pEnded = new OmokCtrl.CallbackEnded(CallbackEnded);
		m_pOmokCtrl.m_pChangedCampSq = new OmokCtrl.CallbackChangedCampSq(CallbackChangedCampSq);
		m_pOmokCtrl.m_pLocatedPawn = new OmokCtrl.CallbackLocatedPawn(CallbackLocatedPawn);
		m_pOmokCtrl.m_pGameResult = new OmokCtrl.CallbackGameResult(CallbackGameResult);
		m_pOmokCtrl.m_pChangedAccumSec = new OmokCtrl.CallbackChangedAccumSec(CallbackChangedAccumSec);
		m_pOmokCtrl.m_pChangedDropCount = new OmokCtrl.CallbackChangedDropCount(CallbackChangedDropCount);
	}
	
	/// <summary>
	/// A game that has started and has at least one move is counted as a loss for the current eVs,
	/// and the stored user camp is swapped as after a finished game, all before the Database is
	/// released. m_pFW and m_pDB are nulled, so handlers that use the Database can't run after
	/// this.
	/// </summary>
	public void Delete()
	{
		m_pFW = null;
		
		if(m_pOmokCtrl.IsStart() && m_pOmokCtrl.GetTurnCount() > 0)
		{
			define.eVs vs = m_pOmokCtrl.GetAI().GetVs();
			m_pDB.SetLoseCount((int)vs, m_pDB.GetLoseCount((int)vs) + 1);
			
			define.eCamp againstCamp = define.GetAgainstCamp(m_pOmokCtrl.GetUserCamp());
			m_pDB.SetUserCamp((int)againstCamp);
		}
		
		m_pDB.Delete();
		m_pDB = null;
	}

	/// <summary>
	/// Pumps queued messages first, then advances OmokCtrl by dt.
	/// </summary>
	public void OnUpdate(float dt)
	{
		m_pMsgHandler.Update();
		m_pOmokCtrl.Update(dt);
	}

	void CallbackStarted(define.eCamp eFirstSq, define.eCamp eUserCmp, define.eCamp eAICmp)
	{
	}

	void CallbackEnded(int iDropCount, float fAccumSec)
	{
	}
	
	/// <summary>
	/// Tells the client where a pawn of camp ec was placed, using the board coordinates OmokCtrl
	/// reports.
	/// </summary>
	void CallbackLocatedPawn(define.eCamp ec, int iX, int iY)
	{
		call_pawn_position_v_c s = call_pawn_position_v_c.GetInstance();
		s.m_ec = ec;
		s.m_iX = iX;
		s.m_iY = iY;
		Send_call_pawn_position_v_c(s);
	}

	/// <summary>
	/// Sends the new side to move. When that side is the user, it scans every cell still marked
	/// NUM_OF_CAMP for patterns of ePrev, the side that just moved, and sends two lists of cells:
	/// eUseUndo NO from GetXMoreRockArrayCount_Enable5Array and eUseUndo YES from
	/// GetXRockArrayCount_Independence, both with 5 as the length argument. A list is sent only
	/// when its scan collected at least one cell.
	/// </summary>
	void CallbackChangedCampSq(define.eCamp ePrev, define.eCamp eCurr)
	{
		call_curr_sq_camp_v_c s = call_curr_sq_camp_v_c.GetInstance();
		s.m_ec = eCurr;
		Send_call_curr_sq_camp_v_c(s);
		
		if(eCurr == m_pOmokCtrl.GetUserCamp())
		{
			m_pTmpStack.Clear();
			
			for(int i = 0; i < m_pOmokCtrl.GetElemSize(); i++)
			{
				OmokCtrl.Elem e = m_pOmokCtrl.GetElem(i);
				// Only cells whose camp is NUM_OF_CAMP are tested; cells holding BLACK or WHITE
				// are skipped.
				if(e.m_eCamp != define.eCamp.NUM_OF_CAMP) continue;
				
				// Found cells land on m_pTmpStack, which the send below reads, so the stack
				// accumulates over all cells and the logged count is a running total.
				int iCount = m_pOmokCtrl.GetXMoreRockArrayCount_Enable5Array(e.m_iX, e.m_iY, ePrev, 5, m_pTmpStack);
				if(iCount > 0)
				{
					Debug.LogWarning("Danger : " + m_pTmpStack.Count);
				}
			}
			
			if(m_pTmpStack.Count > 0)
			{
				call_dangerus_ai_pawn_position_v_c req = call_dangerus_ai_pawn_position_v_c.GetInstance();
				req.m_eUseUndo = call_dangerus_ai_pawn_position_v_c.eUseUndo.NO;
				req.m_tPawnIndex.Clear();
				
				System.Collections.IEnumerator iter = m_pTmpStack.GetEnumerator();
				while(iter.MoveNext())
				{
					OmokCtrl.Elem e = iter.Current as OmokCtrl.Elem;
					// Converts each cell's (x, y) into the single board index the packet carries.
					int iPawnIndex = m_pOmokCtrl.GetArrayIndexFromCoord(e.m_iX, e.m_iY);
					req.m_tPawnIndex.Add(iPawnIndex);
				}
				
				// m_iSize is written ahead of the indices, so it must equal the list count; the
				// stack is emptied before the next scan reuses it.
				req.m_iSize = req.m_tPawnIndex.Count;
				m_pTmpStack.Clear();
				Send_call_dangerus_ai_pawn_position_v_c(req);
			}
			
			m_pTmpStack.Clear();
			
			for(int i = 0; i < m_pOmokCtrl.GetElemSize(); i++)
			{
				OmokCtrl.Elem e = m_pOmokCtrl.GetElem(i);
				if(e.m_eCamp != define.eCamp.NUM_OF_CAMP) continue;
				
				int iCount = m_pOmokCtrl.GetXRockArrayCount_Independence(e.m_iX, e.m_iY, ePrev, 5, m_pTmpStack);
				if(iCount > 0)
				{
					Debug.LogWarning("Danger : " + m_pTmpStack.Count);
				}
			}
			
			if(m_pTmpStack.Count > 0)
			{
				call_dangerus_ai_pawn_position_v_c req = call_dangerus_ai_pawn_position_v_c.GetInstance();
				req.m_eUseUndo = call_dangerus_ai_pawn_position_v_c.eUseUndo.YES;
				req.m_tPawnIndex.Clear();
				
				System.Collections.IEnumerator iter = m_pTmpStack.GetEnumerator();
				while(iter.MoveNext())
				{
					OmokCtrl.Elem e = iter.Current as OmokCtrl.Elem;
					int iPawnIndex = m_pOmokCtrl.GetArrayIndexFromCoord(e.m_iX, e.m_iY);
					req.m_tPawnIndex.Add(iPawnIndex);
				}
				
				req.m_iSize = req.m_tPawnIndex.Count;
				m_pTmpStack.Clear();
				Send_call_dangerus_ai_pawn_position_v_c(req);
			}
		}
	}

	/// <summary>
	/// Credits the result to the current eVs: the user's camp winning adds a win, the AI's camp a
	/// loss, and any other value, such as NUM_OF_CAMP, a tie. The stored user camp is then swapped,
	/// so a user who was BLACK this game is WHITE next time. It sends the end notice, then the
	/// refreshed totals for that eVs; the drop count and seconds are not used here.
	/// </summary>
	void CallbackGameResult(define.eCamp eVicCmp, int iDropCount, float fAccumSec)
	{
		define.eVs vs = m_pOmokCtrl.GetAI().GetVs();
		if(m_pOmokCtrl.GetUserCamp() == eVicCmp)
		{
			m_pDB.SetWinCount((int)vs, m_pDB.GetWinCount((int)vs) + 1);
		}
		else if(m_pOmokCtrl.GetAICamp() == eVicCmp)
		{
			m_pDB.SetLoseCount((int)vs, m_pDB.GetLoseCount((int)vs) + 1);
		}
		else
		{
			m_pDB.SetTieCount((int)vs, m_pDB.GetTieCount((int)vs) + 1);
		}
		
		define.eCamp eUserCmp = m_pOmokCtrl.GetUserCamp();
		m_pDB.SetUserCamp((int)define.GetAgainstCamp(eUserCmp));
		
		call_game_end_v_c s = call_game_end_v_c.GetInstance();
		s.m_eVictoryCmp = eVicCmp;
		Send_call_game_end_v_c(s);
		
		call_entry_v_c s2 = call_entry_v_c.GetInstance();
		s2.m_eVs = m_pOmokCtrl.GetAI().GetVs();
		s2.m_iWin = m_pDB.GetWinCount((int)s2.m_eVs);
		s2.m_iLose = m_pDB.GetLoseCount((int)s2.m_eVs);
		s2.m_iTie = m_pDB.GetTieCount((int)s2.m_eVs);
		
		Send_call_entry_v_c(s2);
	}

	void CallbackChangedAccumSec(float fAccumSec)
	{
	}
	
	void CallbackChangedDropCount(int iDropCount)
	{
	}
	
	/* ----------------------------------------------------------------------
		# 수신 Msg 처리	#
	---------------------------------------------------------------------- */
	public void OnRecvFromLocal(byte bGroup, byte bMsg, PacketReader pReader)
	{
		// Only the CV_MSG group is handled; other groups and unknown message ids get no reply.
		// Each case reads its payload from pReader in the field order the client wrote it.
		switch((protocol_def.eGroup)bGroup)
		{
			case protocol_def.eGroup.CV_MSG:
				switch((protocol_def.eCV_Msg)bMsg)
				{
				// Echoes the requested UI id and visibility byte back as SUCCESS; nothing changes
				// on this side.
				case protocol_def.eCV_Msg.REQUEST_UI_VISIBLE_C_V:
					{
						request_ui_visible_c_v req = request_ui_visible_c_v.GetInstance();
						req.m_eId = (uidefine.eUIID)pReader.ReadInt();
						req.m_bVisible = pReader.ReadByte();
						
						result_ui_visible_v_c s = result_ui_visible_v_c.GetInstance();
						s.m_ePacketMsg = define.eResultMsg.SUCCESS;
						s.m_eId = req.m_eId;
						s.m_bVisible = req.m_bVisible;
						Send_result_ui_visible_v_c(s);
						break;
					}
				// Acknowledges the UI id with SUCCESS and attaches nothing else.
				case protocol_def.eCV_Msg.REQUEST_UI_UPDATECONTENTS_C_V:
					{
						request_ui_updatecontents_c_v req = request_ui_updatecontents_c_v.GetInstance();
						req.m_eId = (uidefine.eUIID)pReader.ReadInt();
						
						result_ui_updatecontents_v_c s = result_ui_updatecontents_v_c.GetInstance();
						s.m_ePacketMsg = define.eResultMsg.SUCCESS;
						s.m_eId = req.m_eId;
						Send_result_ui_updatecontents_v_c(s);
						break;
					}
				// Moves banner items into the inventory: with 10 banner items and 3 held, the
				// store becomes 13 held and 0 banner, and the reply carries new 10, previous 3. At
				// most one notice follows: ITEM_UP if items arrived, else NO_ITEM for 0 or fewer
				// held, LACK_ITEM for 1 to 4, none for 5 or more.
				case protocol_def.eCV_Msg.REQUEST_INVEN_ITEMS_C_V:
					{
						request_inven_items_c_v req = request_inven_items_c_v.GetInstance();
						
						int iNewItemCount = m_pDB.GetItemCountFromBanner();
						int iPrevItemCount = m_pDB.GetItemCount();
						if(iNewItemCount > 0)
						{
							m_pDB.SetItemCountFromBanner(0);
							m_pDB.SetItemCount(iNewItemCount + iPrevItemCount);
						}
						
						result_inven_items_v_c s = result_inven_items_v_c.GetInstance();
						s.m_ePacketMsg = define.eResultMsg.SUCCESS;
						s.m_iNewItemCount = iNewItemCount;
						s.m_iPrevItemCount = iPrevItemCount;
						Send_result_inven_items_v_c(s);
						
						if(iNewItemCount > 0)
						{
							call_notice_v_c sNew = call_notice_v_c.GetInstance();
							sNew.m_eNotice = call_notice_v_c.eNotice.ITEM_UP;
							Send_call_notice_v_c(sNew);
						}
						else if(iPrevItemCount <= 0)
						{
							call_notice_v_c sNew = call_notice_v_c.GetInstance();
							sNew.m_eNotice = call_notice_v_c.eNotice.NO_ITEM;
							Send_call_notice_v_c(sNew);
						}
						else if(iPrevItemCount <= 4)
						{
							call_notice_v_c sNew = call_notice_v_c.GetInstance();
							sNew.m_eNotice = call_notice_v_c.eNotice.LACK_ITEM;
							Send_call_notice_v_c(sNew);
						}
						
						break;
					}
				// Uses one item to undo for camp m_eCmp. If OmokCtrl refuses the undo, only a FAIL
				// reply is sent and the item count is untouched. After a successful undo the count
				// drops by one and the new count is sent; when the undoing camp is the user's, the
				// two danger scans of CallbackChangedCampSq are rerun against the opposing camp.
				case protocol_def.eCV_Msg.REQUEST_ITEM_USE_C_V:
					{
						request_item_use_c_v req = request_item_use_c_v.GetInstance();
						req.m_eCmp = (define.eCamp)pReader.ReadInt();
						
						if(!m_pOmokCtrl.IsEnableUndo(req.m_eCmp))
						{
							result_item_use_v_c s2 = result_item_use_v_c.GetInstance();
							s2.m_ePacketMsg = define.eResultMsg.FAIL;
							Send_result_item_use_v_c(s2);
							return;
						}
						
						m_pOmokCtrl.Undo(req.m_eCmp);
						
						result_item_use_v_c s = result_item_use_v_c.GetInstance();
						s.m_ePacketMsg = define.eResultMsg.SUCCESS;
						s.m_eCmp = req.m_eCmp;
						Send_result_item_use_v_c(s);
						
						m_pDB.SetItemCount(m_pDB.GetItemCount() - 1);
						call_inven_items_v_c sInven = call_inven_items_v_c.GetInstance();
						sInven.m_iPrevItemCount = m_pDB.GetItemCount();
						Send_call_inven_items_v_c(sInven);
						
						if(req.m_eCmp == m_pOmokCtrl.GetUserCamp())
						{
							m_pTmpStack.Clear();
							
							for(int i = 0; i < m_pOmokCtrl.GetElemSize(); i++)
							{
								OmokCtrl.Elem e = m_pOmokCtrl.GetElem(i);
								if(e.m_eCamp != define.eCamp.NUM_OF_CAMP) continue;
								
								int iCount = m_pOmokCtrl.GetXMoreRockArrayCount_Enable5Array(e.m_iX, e.m_iY, define.GetAgainstCamp(req.m_eCmp), 5, m_pTmpStack);
								if(iCount > 0)
								{
									Debug.LogWarning("Danger : " + m_pTmpStack.Count);
								}
							}
							
							if(m_pTmpStack.Count > 0)
							{
								call_dangerus_ai_pawn_position_v_c req2 = call_dangerus_ai_pawn_position_v_c.GetInstance();
								req2.m_eUseUndo = call_dangerus_ai_pawn_position_v_c.eUseUndo.NO;
								req2.m_tPawnIndex.Clear();
								
								System.Collections.IEnumerator iter = m_pTmpStack.GetEnumerator();
								while(iter.MoveNext())
								{
									OmokCtrl.Elem e = iter.Current as OmokCtrl.Elem;
									int iPawnIndex = m_pOmokCtrl.GetArrayIndexFromCoord(e.m_iX, e.m_iY);
									req2.m_tPawnIndex.Add(iPawnIndex);
								}
								
								req2.m_iSize = req2.m_tPawnIndex.Count;
								m_pTmpStack.Clear();
								Send_call_dangerus_ai_pawn_position_v_c(req2);
							}
							
							m_pTmpStack.Clear();
							
							for(int i = 0; i < m_pOmokCtrl.GetElemSize(); i++)
							{
								OmokCtrl.Elem e = m_pOmokCtrl.GetElem(i);
								if(e.m_eCamp != define.eCamp.NUM_OF_CAMP) continue;
								
								int iCount = m_pOmokCtrl.GetXRockArrayCount_Independence(e.m_iX, e.m_iY, define.GetAgainstCamp(req.m_eCmp), 5, m_pTmpStack);
								if(iCount > 0)
								{
									Debug.LogWarning("Danger : " + m_pTmpStack.Count);
								}
							}
							
							if(m_pTmpStack.Count > 0)
							{
								call_dangerus_ai_pawn_position_v_c req2 = call_dangerus_ai_pawn_position_v_c.GetInstance();
								req2.m_eUseUndo = call_dangerus_ai_pawn_position_v_c.eUseUndo.YES;
								req2.m_tPawnIndex.Clear();
								
								System.Collections.IEnumerator iter = m_pTmpStack.GetEnumerator();
								while(iter.MoveNext())
								{
									OmokCtrl.Elem e = iter.Current as OmokCtrl.Elem;
									int iPawnIndex = m_pOmokCtrl.GetArrayIndexFromCoord(e.m_iX, e.m_iY);
									req2.m_tPawnIndex.Add(iPawnIndex);
								}
								
								req2.m_iSize = req2.m_tPawnIndex.Count;
								m_pTmpStack.Clear();
								Send_call_dangerus_ai_pawn_position_v_c(req2);
							}
						}
						break;
					}
				// Reports win, lose and tie totals for every eVs value (NUM_OF_VS, so 3 entries).
				// Entries are added only when the list is shorter than needed, so existing entries
				// are reused and overwritten in place.
				case protocol_def.eCV_Msg.REQUEST_ENTRY_C_V:
					{
						request_entry_c_v req = request_entry_c_v.GetInstance();
						
						result_entry_v_c s = result_entry_v_c.GetInstance();
						s.m_ePacketMsg = define.eResultMsg.SUCCESS;
						s.m_iCount = (int)define.eVs.NUM_OF_VS;
						for(int i = 0; i < (int)define.eVs.NUM_OF_VS; i++)
						{
							if(i >= s.m_tElem.Count)
							{
								s.m_tElem.Add(new result_entry_v_c.Elem());
							}
							
							result_entry_v_c.Elem elem = s.m_tElem[i] as result_entry_v_c.Elem;
							elem.m_iWin = m_pDB.GetWinCount(i);
							elem.m_iLose = m_pDB.GetLoseCount(i);
							elem.m_iTie = m_pDB.GetTieCount(i);
						}
						
						Send_result_entry_v_c(s);
						break;
					}
				case protocol_def.eCV_Msg.REQUEST_CURR_VS_C_V:
					{
						request_curr_vs_c_v req = request_curr_vs_c_v.GetInstance();

						result_curr_vs_v_c s = result_curr_vs_v_c.GetInstance();
						s.m_ePacketMsg = define.eResultMsg.SUCCESS;
						s.m_eVs = (define.eVs)m_pDB.GetCurrVs();
						Send_result_curr_vs_v_c(s);
						break;
					}
				// Accepts only 0 to NUM_OF_VS - 1 (0 to 2); a value such as 3 or -1 gets a FAIL
				// reply and changes nothing. A valid value is stored and applied to the AI at
				// once, even during a game.
				case protocol_def.eCV_Msg.REQUEST_CHANGE_VS_C_V:
					{
						request_change_vs_c_v req = request_change_vs_c_v.GetInstance();
						req.m_eVs = (define.eVs)pReader.ReadInt();
						
						if((int)req.m_eVs < 0 || (int)req.m_eVs >= (int)define.eVs.NUM_OF_VS)
						{
							result_change_vs_v_c s2 = result_change_vs_v_c.GetInstance();
							s2.m_ePacketMsg = define.eResultMsg.FAIL;
							Send_result_change_vs_v_c(s2);
							return;
						}
						
						m_pDB.SetCurrVs((int)req.m_eVs);
						
						m_pOmokCtrl.GetAI().SetVs(req.m_eVs);
						
						result_change_vs_v_c s = result_change_vs_v_c.GetInstance();
						s.m_ePacketMsg = define.eResultMsg.SUCCESS;
						s.m_eVs = req.m_eVs;
						Send_result_change_vs_v_c(s);
						break;
					}
				// Echoes the requested eVs with SUCCESS and attaches no other data.
				case protocol_def.eCV_Msg.REQUEST_VS_INFO_C_V:
					{
						request_vs_info_c_v req = request_vs_info_c_v.GetInstance();
						req.m_eVs = (define.eVs)pReader.ReadInt();

						result_vs_info_v_c s = result_vs_info_v_c.GetInstance();
						s.m_ePacketMsg = define.eResultMsg.SUCCESS;
						s.m_eVs = req.m_eVs;
						Send_result_vs_info_v_c(s);
						break;
					}
				// Sets up a new game. The user camp comes from the Database, where
				// CallbackGameResult swaps it after each game, and BLACK always moves first.
				case protocol_def.eCV_Msg.REQUEST_GAME_START_C_V:
					{
						request_game_start_c_v req = request_game_start_c_v.GetInstance();
						define.eCamp eUserCmp = (define.eCamp)m_pDB.GetUserCamp();
						// A game left with moves on it is read before the Reset below clears it.
						bool IsAbandoned = m_pOmokCtrl.IsStart() && m_pOmokCtrl.GetTurnCount() > 0;
						// Read before SetVs below, which may switch the AI to a different eVs.
						int vs = (int)m_pOmokCtrl.GetAI().GetVs();
						
						// Reset comes first, then the AI's eVs, user camp and first mover are set,
						// and Start comes last.
						m_pOmokCtrl.Reset();
						m_pOmokCtrl.GetAI().SetVs((define.eVs)m_pDB.GetCurrVs());
						m_pOmokCtrl.SetUserCamp(eUserCmp);
						m_pOmokCtrl.SetCurrSq(define.eCamp.BLACK);
						m_pOmokCtrl.Start();

						result_game_start_v_c s = result_game_start_v_c.GetInstance();
						s.m_ePacketMsg = define.eResultMsg.SUCCESS;
						s.m_eUserCmp = eUserCmp;
						s.m_eFirstCmp = define.eCamp.BLACK;
						Send_result_game_start_v_c(s);
						
						// The abandoned game counts as a loss against the opponent it was played with.
						if(IsAbandoned)
						{
							m_pDB.SetLoseCount(vs, m_pDB.GetLoseCount(vs) + 1);
							
							call_entry_v_c s2 = call_entry_v_c.GetInstance();
							s2.m_iWin = m_pDB.GetWinCount(vs);
							s2.m_iLose = m_pDB.GetLoseCount(vs);
							s2.m_iTie = m_pDB.GetTieCount(vs);
							Send_call_entry_v_c(s2);
						}
						break;
					}
				// Same setup as a game start, but a game in progress is dropped without recording
				// a loss or swapping the user camp.
				case protocol_def.eCV_Msg.REQUEST_GAME_RESTART_C_V:
					{
						request_game_restart_c_v req = request_game_restart_c_v.GetInstance();
						
						define.eCamp eUserCmp = (define.eCamp)m_pDB.GetUserCamp();
						
						m_pOmokCtrl.Reset();
						m_pOmokCtrl.GetAI().SetVs((define.eVs)m_pDB.GetCurrVs());
						m_pOmokCtrl.SetUserCamp(eUserCmp);
						m_pOmokCtrl.SetCurrSq(define.eCamp.BLACK);
						m_pOmokCtrl.Start();
						
						result_game_restart_v_c s = result_game_restart_v_c.GetInstance();
						s.m_ePacketMsg = define.eResultMsg.SUCCESS;
						s.m_eUserCmp = eUserCmp;
						s.m_eFirstCmp = define.eCamp.BLACK;
						Send_result_game_restart_v_c(s);
						break;
					}
				// Forfeits a started game with at least one move by reporting the AI's camp as
				// winner, which records a loss and swaps the user camp, then ends it; otherwise
				// nothing is sent. The seconds are cast to int before reaching the float
				// parameter, so 12.7 arrives as 12.
				case protocol_def.eCV_Msg.REQUEST_FORCE_GAME_ESCAPE_C_V:
					{
						request_force_game_escape_c_v req = request_force_game_escape_c_v.GetInstance();
						
						if(m_pOmokCtrl.IsStart() && m_pOmokCtrl.GetTurnCount() > 0)
						{
							CallbackGameResult(m_pOmokCtrl.GetAICamp(), m_pOmokCtrl.GetDropCount(), (int)m_pOmokCtrl.GetAccumSec());
							m_pOmokCtrl.End();
						}
						break;
					}
				// Places a pawn for camp ec at (x, y). A rejected move is echoed with FAIL and the
				// turn stays. An accepted move is echoed with SUCCESS, and unless CheckGameEnd
				// reports the end, the turn passes to the opposing camp.
				case protocol_def.eCV_Msg.REQUEST_PAWN_POSITION_C_V:
					{
						request_pawn_position_c_v req = request_pawn_position_c_v.GetInstance();
						req.m_ec = (define.eCamp)pReader.ReadInt();
						req.m_iX = pReader.ReadInt();
						req.m_iY = pReader.ReadInt();
						
						if(!m_pOmokCtrl.SetPawnPosition(req.m_ec, req.m_iX, req.m_iY))
						{
							result_pawn_position_v_c s2 = result_pawn_position_v_c.GetInstance();
							s2.m_ePacketMsg = define.eResultMsg.FAIL;
							s2.m_ec = req.m_ec;
							s2.m_iX = req.m_iX;
							s2.m_iY = req.m_iY;
							
							Send_result_pawn_position_v_c(s2);
							return;
						}
						
						result_pawn_position_v_c s = result_pawn_position_v_c.GetInstance();
						s.m_ePacketMsg = define.eResultMsg.SUCCESS;
						s.m_ec = req.m_ec;
						s.m_iX = req.m_iX;
						s.m_iY = req.m_iY;
						
						Send_result_pawn_position_v_c(s);
						if(!m_pOmokCtrl.CheckGameEnd())
						{
							m_pOmokCtrl.SetCurrSq(define.GetAgainstCamp(req.m_ec));
						}
						
						break;
					}
				}
				break;
		}
	}
}
