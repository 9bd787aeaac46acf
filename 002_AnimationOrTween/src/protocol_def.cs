/// <summary>
/// Numbers the message groups and the in-game messages. eGroup sets 0, 1 and 2 explicitly, and
/// NUM_OF_GROUPMSG takes the next value. Each eCV_Msg entry copies a class's const msg at compile
/// time, so renumbering a class renumbers its entry with no edit here. A new in-game message
/// therefore needs both a class with a msg constant and a matching line below. The intro_def
/// messages, whose msg is a byte, have no entries here.
/// </summary>
public class protocol_def
{
	public enum eGroup
	{
		DEV_MSG = 0,
		GAME_MSG = 1,
		USER_SERVER = GAME_MSG,	// ranking server messages; an alias, so the count stays 3
		CV_MSG = 2,

		NUM_OF_GROUPMSG
	}
	/// <summary>
	/// Client and local server message ids, one per in_game_def class, valued by its msg.
	/// </summary>
	public enum eCV_Msg
	{
		REQUEST_UI_VISIBLE_C_V = request_ui_visible_c_v.msg,
		RESULT_UI_VISIBLE_V_C = result_ui_visible_v_c.msg,
		REQUEST_UI_UPDATECONTENTS_C_V = request_ui_updatecontents_c_v.msg,
		RESULT_UI_UPDATECONTENTS_V_C = result_ui_updatecontents_v_c.msg,
		REQUEST_INVEN_ITEMS_C_V = request_inven_items_c_v.msg,
		RESULT_INVEN_ITEMS_V_C = result_inven_items_v_c.msg,
		CALL_INVEN_ITEMS_V_C = call_inven_items_v_c.msg,
		REQUEST_ITEM_USE_C_V = request_item_use_c_v.msg,
		RESULT_ITEM_USE_V_C = result_item_use_v_c.msg,
		REQUEST_ENTRY_C_V = request_entry_c_v.msg,
		RESULT_ENTRY_V_C = result_entry_v_c.msg,
		CALL_ENTRY_V_C = call_entry_v_c.msg,
		REQUEST_CHANGE_VS_C_V = request_change_vs_c_v.msg,
		RESULT_CHANGE_VS_V_C = result_change_vs_v_c.msg,
		REQUEST_CURR_VS_C_V = request_curr_vs_c_v.msg,
		RESULT_CURR_VS_V_C = result_curr_vs_v_c.msg,
		REQUEST_VS_INFO_C_V = request_vs_info_c_v.msg,
		RESULT_VS_INFO_V_C = result_vs_info_v_c.msg,
		REQUEST_GAME_START_C_V = request_game_start_c_v.msg,
		RESULT_GAME_START_V_C = result_game_start_v_c.msg,
		CALL_GAME_END_V_C = call_game_end_v_c.msg,
		REQUEST_GAME_RESTART_C_V = request_game_restart_c_v.msg,
		RESULT_GAME_RESTART_V_C = result_game_restart_v_c.msg,
		REQUEST_FORCE_GAME_ESCAPE_C_V = request_force_game_escape_c_v.msg,
		RESULT_FORCE_GAME_ESCAPE_V_C = result_force_game_escape_v_c.msg,
		CALL_DANGERUS_AI_PAWN_POSITION_V_C = call_dangerus_ai_pawn_position_v_c.msg,
		REQUEST_PAWN_POSITION_C_V = request_pawn_position_c_v.msg,
		RESULT_PAWN_POSITION_V_C = result_pawn_position_v_c.msg,
		CALL_PAWN_POSITION_V_C = call_pawn_position_v_c.msg,
		CALL_CURR_SQ_CAMP_V_C = call_curr_sq_camp_v_c.msg,
		CALL_CURR_DROPCOUNT_V_C = call_curr_dropcount_v_c.msg,
		CALL_CURR_ACCUMSEC_V_C = call_curr_accumsec_v_c.msg,
		CALL_NOTICE_V_C = call_notice_v_c.msg,
	}
}
