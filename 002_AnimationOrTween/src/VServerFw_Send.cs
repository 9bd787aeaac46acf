/*
 * Serializes each outgoing message into the single shared m_pWriter and queues it on m_pMsgHandler
 * under the CV_MSG group with its own message id. Every method resets the writer first, then
 * appends the fields in a fixed order, which is the wire format the client must read back. It then
 * passes the writer's buffer and size to Push. result_ packets start with the m_ePacketMsg code,
 * while call_ packets carry only their data. Because the writer is shared, each Send fills and
 * pushes it within one call before the next Send resets it.
 */
using UnityEngine;

public partial class VServerFw
{
	public void Send_result_ui_visible_v_c(result_ui_visible_v_c s)
	{
		m_pWriter.Reset();
		
		m_pWriter.AddInt((int)s.m_ePacketMsg);
		m_pWriter.AddInt((int)s.m_eId);
		// The visibility flag goes out as a single byte; every other field in these packets is
		// written with AddInt.
		m_pWriter.AddByte(s.m_bVisible);
		
		m_pMsgHandler.Push(
			(byte)(protocol_def.eGroup.CV_MSG), 
			(byte)(protocol_def.eCV_Msg.RESULT_UI_VISIBLE_V_C), 
			m_pWriter.GetPacketData(), 
			m_pWriter.GetPacketSize()
		);
	}
	
	public void Send_result_ui_updatecontents_v_c(result_ui_updatecontents_v_c s)
	{
		m_pWriter.Reset();
		
		m_pWriter.AddInt((int)s.m_ePacketMsg);
		m_pWriter.AddInt((int)s.m_eId);
		
		m_pMsgHandler.Push(
			(byte)(protocol_def.eGroup.CV_MSG), 
			(byte)(protocol_def.eCV_Msg.RESULT_UI_UPDATECONTENTS_V_C), 
			m_pWriter.GetPacketData(), 
			m_pWriter.GetPacketSize()
		);
	}
	
	public void Send_result_inven_items_v_c(result_inven_items_v_c s)
	{
		m_pWriter.Reset();
		
		m_pWriter.AddInt((int)s.m_ePacketMsg);
		m_pWriter.AddInt(s.m_iNewItemCount);
		m_pWriter.AddInt(s.m_iPrevItemCount);
		
		m_pMsgHandler.Push(
			(byte)(protocol_def.eGroup.CV_MSG), 
			(byte)(protocol_def.eCV_Msg.RESULT_INVEN_ITEMS_V_C), 
			m_pWriter.GetPacketData(), 
			m_pWriter.GetPacketSize()
		);
	}
	
	public void Send_call_inven_items_v_c(call_inven_items_v_c s)
	{
		m_pWriter.Reset();
		
		// No result code here: this is the notice sent after an item is used, and that caller
		// fills in only m_iPrevItemCount.
		m_pWriter.AddInt(s.m_iNewItemCount);
		m_pWriter.AddInt(s.m_iPrevItemCount);
		
		m_pMsgHandler.Push(
			(byte)(protocol_def.eGroup.CV_MSG), 
			(byte)(protocol_def.eCV_Msg.CALL_INVEN_ITEMS_V_C), 
			m_pWriter.GetPacketData(), 
			m_pWriter.GetPacketSize()
		);
	}
	
	public void Send_result_item_use_v_c(result_item_use_v_c s)
	{
		m_pWriter.Reset();
		
		m_pWriter.AddInt((int)s.m_ePacketMsg);
		m_pWriter.AddInt((int)s.m_eCmp);
		
		m_pMsgHandler.Push(
			(byte)(protocol_def.eGroup.CV_MSG), 
			(byte)(protocol_def.eCV_Msg.RESULT_ITEM_USE_V_C), 
			m_pWriter.GetPacketData(), 
			m_pWriter.GetPacketSize()
		);
	}
	
	public void Send_result_entry_v_c(result_entry_v_c s)
	{
		m_pWriter.Reset();
		
		m_pWriter.AddInt((int)s.m_ePacketMsg);
		// Layout is code, m_iCount, then win, lose and tie per entry; with 3 entries that is 2 + 9
		// = 11 ints. m_iCount comes from the caller while the loop writes m_tElem.Count entries,
		// so the two must agree for the reader.
		m_pWriter.AddInt(s.m_iCount);
		
		for(int i = 0; i < s.m_tElem.Count; i++)
		{
			result_entry_v_c.Elem elem = s.m_tElem[i] as result_entry_v_c.Elem;
			
			m_pWriter.AddInt(elem.m_iWin);
			m_pWriter.AddInt(elem.m_iLose);
			m_pWriter.AddInt(elem.m_iTie);
		}
		
		m_pMsgHandler.Push(
			(byte)(protocol_def.eGroup.CV_MSG), 
			(byte)(protocol_def.eCV_Msg.RESULT_ENTRY_V_C), 
			m_pWriter.GetPacketData(), 
			m_pWriter.GetPacketSize()
		);
	}
	
	public void Send_call_entry_v_c(call_entry_v_c s)
	{
		m_pWriter.Reset();
		
		// Leads with the eVs so the totals can be matched to their entry.
		m_pWriter.AddInt((int)s.m_eVs);
		m_pWriter.AddInt(s.m_iWin);
		m_pWriter.AddInt(s.m_iLose);
		m_pWriter.AddInt(s.m_iTie);

		m_pMsgHandler.Push(
			(byte)(protocol_def.eGroup.CV_MSG), 
			(byte)(protocol_def.eCV_Msg.CALL_ENTRY_V_C), 
			m_pWriter.GetPacketData(), 
			m_pWriter.GetPacketSize()
		);
	}
	
	public void Send_result_curr_vs_v_c(result_curr_vs_v_c s)
	{
		m_pWriter.Reset();
		
		m_pWriter.AddInt((int)s.m_ePacketMsg);
		m_pWriter.AddInt((int)s.m_eVs);
		
		m_pMsgHandler.Push(
			(byte)(protocol_def.eGroup.CV_MSG), 
			(byte)(protocol_def.eCV_Msg.RESULT_CURR_VS_V_C), 
			m_pWriter.GetPacketData(), 
			m_pWriter.GetPacketSize()
		);
	}
	
	public void Send_result_change_vs_v_c(result_change_vs_v_c s)
	{
		m_pWriter.Reset();
		
		m_pWriter.AddInt((int)s.m_ePacketMsg);
		m_pWriter.AddInt((int)s.m_eVs);
		
		m_pMsgHandler.Push(
			(byte)(protocol_def.eGroup.CV_MSG), 
			(byte)(protocol_def.eCV_Msg.RESULT_CHANGE_VS_V_C), 
			m_pWriter.GetPacketData(), 
			m_pWriter.GetPacketSize()
		);
	}
	
	public void Send_result_vs_info_v_c(result_vs_info_v_c s)
	{
		m_pWriter.Reset();
		
		m_pWriter.AddInt((int)s.m_ePacketMsg);
		m_pWriter.AddInt((int)s.m_eVs);
		
		m_pMsgHandler.Push(
			(byte)(protocol_def.eGroup.CV_MSG), 
			(byte)(protocol_def.eCV_Msg.RESULT_VS_INFO_V_C), 
			m_pWriter.GetPacketData(), 
			m_pWriter.GetPacketSize()
		);
	}
	
	public void Send_result_game_start_v_c(result_game_start_v_c s)
	{
		m_pWriter.Reset();
		
		m_pWriter.AddInt((int)s.m_ePacketMsg);
		m_pWriter.AddInt((int)s.m_eUserCmp);
		m_pWriter.AddInt((int)s.m_eFirstCmp);
		
		m_pMsgHandler.Push(
			(byte)(protocol_def.eGroup.CV_MSG), 
			(byte)(protocol_def.eCV_Msg.RESULT_GAME_START_V_C), 
			m_pWriter.GetPacketData(), 
			m_pWriter.GetPacketSize()
		);
	}
	
	public void Send_result_game_restart_v_c(result_game_restart_v_c s)
	{
		m_pWriter.Reset();
		
		m_pWriter.AddInt((int)s.m_ePacketMsg);
		m_pWriter.AddInt((int)s.m_eUserCmp);
		m_pWriter.AddInt((int)s.m_eFirstCmp);
		
		m_pMsgHandler.Push(
			(byte)(protocol_def.eGroup.CV_MSG), 
			(byte)(protocol_def.eCV_Msg.RESULT_GAME_RESTART_V_C), 
			m_pWriter.GetPacketData(), 
			m_pWriter.GetPacketSize()
		);
	}
	
	public void Send_call_game_end_v_c(call_game_end_v_c s)
	{
		m_pWriter.Reset();
		
		// Carries only the winning camp; the updated totals follow in a separate call_entry_v_c.
		m_pWriter.AddInt((int)s.m_eVictoryCmp);
	
		m_pMsgHandler.Push(
			(byte)(protocol_def.eGroup.CV_MSG), 
			(byte)(protocol_def.eCV_Msg.CALL_GAME_END_V_C), 
			m_pWriter.GetPacketData(), 
			m_pWriter.GetPacketSize()
		);
	}
	
	public void Send_call_dangerus_ai_pawn_position_v_c(call_dangerus_ai_pawn_position_v_c s)
	{
		m_pWriter.Reset();
		
		// Layout is undo flag, m_iSize, then one int board index per cell; two cells give 4 ints
		// in all. Callers set m_iSize to the list count, so the reader's count matches what
		// follows.
		m_pWriter.AddInt((int)s.m_eUseUndo);
		m_pWriter.AddInt(s.m_iSize);
		
		for(int i = 0; i < s.m_tPawnIndex.Count; i++)
		{
			m_pWriter.AddInt((int)s.m_tPawnIndex[i]);
		}
		
		m_pMsgHandler.Push(
			(byte)(protocol_def.eGroup.CV_MSG), 
			(byte)(protocol_def.eCV_Msg.CALL_DANGERUS_AI_PAWN_POSITION_V_C), 
			m_pWriter.GetPacketData(), 
			m_pWriter.GetPacketSize()
		);
	}
	
	/// <summary>
	/// Used for both accepted and refused moves; the code field tells them apart, and camp and
	/// coordinates are echoed either way.
	/// </summary>
	public void Send_result_pawn_position_v_c(result_pawn_position_v_c s)
	{
		m_pWriter.Reset();
		
		m_pWriter.AddInt((int)s.m_ePacketMsg);
		m_pWriter.AddInt((int)s.m_ec);
		m_pWriter.AddInt(s.m_iX);
		m_pWriter.AddInt(s.m_iY);
		
		m_pMsgHandler.Push(
			(byte)(protocol_def.eGroup.CV_MSG), 
			(byte)(protocol_def.eCV_Msg.RESULT_PAWN_POSITION_V_C), 
			m_pWriter.GetPacketData(), 
			m_pWriter.GetPacketSize()
		);
	}
	
	public void Send_call_pawn_position_v_c(call_pawn_position_v_c s)
	{
		m_pWriter.Reset();
		
		m_pWriter.AddInt((int)s.m_ec);
		m_pWriter.AddInt(s.m_iX);
		m_pWriter.AddInt(s.m_iY);
		
		m_pMsgHandler.Push(
			(byte)(protocol_def.eGroup.CV_MSG), 
			(byte)(protocol_def.eCV_Msg.CALL_PAWN_POSITION_V_C), 
			m_pWriter.GetPacketData(), 
			m_pWriter.GetPacketSize()
		);
	}
	
	public void Send_call_curr_sq_camp_v_c(call_curr_sq_camp_v_c s)
	{
		m_pWriter.Reset();
		
		m_pWriter.AddInt((int)s.m_ec);
		
		m_pMsgHandler.Push(
			(byte)(protocol_def.eGroup.CV_MSG), 
			(byte)(protocol_def.eCV_Msg.CALL_CURR_SQ_CAMP_V_C), 
			m_pWriter.GetPacketData(), 
			m_pWriter.GetPacketSize()
		);
	}
	
	/// <summary>
	/// This method and the next two each carry a single int: drop count, elapsed seconds, or notice
	/// code.
	/// </summary>
	public void Send_call_curr_dropcount_v_c(call_curr_dropcount_v_c s)
	{
		m_pWriter.Reset();
		
		m_pWriter.AddInt(s.m_iDropCount);
		
		m_pMsgHandler.Push(
			(byte)(protocol_def.eGroup.CV_MSG), 
			(byte)(protocol_def.eCV_Msg.CALL_CURR_DROPCOUNT_V_C), 
			m_pWriter.GetPacketData(), 
			m_pWriter.GetPacketSize()
		);
	}
	
	public void Send_call_curr_accumsec_v_c(call_curr_accumsec_v_c s)
	{
		m_pWriter.Reset();
		
		m_pWriter.AddInt(s.m_iAccumSec);
		
		m_pMsgHandler.Push(
			(byte)(protocol_def.eGroup.CV_MSG), 
			(byte)(protocol_def.eCV_Msg.CALL_CURR_ACCUMSEC_V_C), 
			m_pWriter.GetPacketData(), 
			m_pWriter.GetPacketSize()
		);
	}
	
	public void Send_call_notice_v_c(call_notice_v_c s)
	{
		m_pWriter.Reset();
		
		m_pWriter.AddInt((int)s.m_eNotice);
		
		m_pMsgHandler.Push(
			(byte)(protocol_def.eGroup.CV_MSG), 
			(byte)(protocol_def.eCV_Msg.CALL_NOTICE_V_C), 
			m_pWriter.GetPacketData(), 
			m_pWriter.GetPacketSize()
		);
	}
}
