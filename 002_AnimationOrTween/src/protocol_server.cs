/// <summary>
/// Client and ranking server message ids, one per intro_def class, valued by its msg. They are
/// sent in group protocol_def.eGroup.USER_SERVER.
/// </summary>
public class protocol_server
{
	public enum eMsg
	{
		REQUEST_ACCOUNT_CERTIFY_U_S = request_account_certify_u_s.msg,
		RESULT_ACCOUNT_CERTIFY_S_U = result_account_certify_s_u.msg,
		REQUEST_CREATE_NEW_RANDOM_ACCOUNT_U_S = request_create_new_random_account_u_s.msg,
		RESULT_CREATE_NEW_RANDOM_ACCOUNT_S_U = result_create_new_random_account_s_u.msg,
		REQUEST_SEND_VICTORY_INFO_U_S = request_send_victory_info_u_s.msg,
		RESULT_SEND_VICTORY_INFO_S_U = result_send_victory_info_s_u.msg,
		REQUEST_RANK_LIST_U_S = request_rank_list_u_s.msg,
		RESULT_RANK_LIST_S_U = result_rank_list_s_u.msg,
		REQUEST_RANK_U_S = request_rank_u_s.msg,
		RESULT_RANK_S_U = result_rank_s_u.msg,
	}
}
