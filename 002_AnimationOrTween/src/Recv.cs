/*
 * Each call decodes one server message into a newly created result object, reading fields straight
 * from the PacketReader; the connect and close callbacks do nothing.
 */
using UnityEngine;

/// <summary>
/// Decodes ranking server messages into result objects. bGroup is not checked, and bMsg is
/// always treated as a protocol_server.eMsg value.
/// </summary>
public class Recv
{
	ClientFw	m_pFW;

	public Recv(ClientFw pFW) 
	{
		m_pFW = pFW;
	}

	public void OnConnect(NetBridge pFrom, bool IsConnected)
	{

	}

	public void OnClose(NetBridge pFrom)
	{
	}

	/// <summary>
	/// Reads must follow the sender's field order exactly, since one missing or extra read shifts
	/// every later field; an unmatched bMsg logs an error and returns null.
	/// </summary>
	public Protocol OnRecv(NetBridge pFrom, byte bGroup, byte bMsg, PacketReader pReader )
	{
		switch((protocol_server.eMsg) bMsg )
        {
		case protocol_server.eMsg.RESULT_ACCOUNT_CERTIFY_S_U:
			{
                result_account_certify_s_u pResult = new result_account_certify_s_u();
                pResult.m_ePacketMsg = (define.eResultMsg) pReader.ReadInt();

                return pResult;
			}
		case protocol_server.eMsg.RESULT_CREATE_NEW_RANDOM_ACCOUNT_S_U:
			{
				result_create_new_random_account_s_u pResult = new result_create_new_random_account_s_u();
                pResult.m_ePacketMsg = (define.eResultMsg) pReader.ReadInt();
				// Account names here and in both rank messages are read with the same fixed length
				// of 13.
				pResult.m_pAccount = pReader.ReadString(13);

				return pResult;
			}
		case protocol_server.eMsg.RESULT_SEND_VICTORY_INFO_S_U:
			{
				result_send_victory_info_s_u pResult   = new result_send_victory_info_s_u();
                pResult.m_ePacketMsg = (define.eResultMsg) pReader.ReadInt();

				return pResult;
			}
		case protocol_server.eMsg.RESULT_RANK_LIST_S_U:
			{
				result_rank_list_s_u pResult = new result_rank_list_s_u();
                pResult.m_ePacketMsg = (define.eResultMsg) pReader.ReadInt();
				pResult.m_bReq = pReader.ReadByte(); // 데이터를 요청한 페이지첸지인지 출력으로 인한 업뎃인지 판단
                pResult.m_uiPageIndex  = pReader.ReadUInt();
				pResult.m_uiCount    = pReader.ReadUInt();
                
				// The loop runs m_uiCount times as sent, appending to the new result's list, so a
				// count of 3 reads three element records in order and a count of 0 leaves the list
				// as created.
				for (uint i = 0; i < pResult.m_uiCount; ++i)
				{
					result_rank_list_s_u.Elem pElem = new result_rank_list_s_u.Elem();
					pElem.m_uiUserSerial = pReader.ReadUInt();
					pElem.m_uiNo         = pReader.ReadUInt();
					pElem.m_pAccount     = pReader.ReadString(13);
					pElem.m_usDropCount  = pReader.ReadUShort();
					pElem.m_usAccumSec   = pReader.ReadUShort();

					pResult.m_tElem.Add(pElem);
				}

				return pResult;
			}
		case protocol_server.eMsg.RESULT_RANK_S_U:
			{
				result_rank_s_u pResult = new result_rank_s_u();
                // The remaining fields are read whatever the result code is, so the message always
                // carries the full record.
                pResult.m_ePacketMsg = (define.eResultMsg)pReader.ReadInt();

				pResult.m_uiUserSerial  = pReader.ReadUInt();
				pResult.m_uiDropCountNo = pReader.ReadUInt();
                pResult.m_uiAccumSecNo  = pReader.ReadUInt();
				pResult.m_pAccount		= pReader.ReadString(13);
				pResult.m_usDropCount	= pReader.ReadUShort();
				pResult.m_usAccumSec	= pReader.ReadUShort();
				
				return pResult;
			}
		}
        Debug.LogError("GameGen.OnRecv() - return is null");
		return null;
	}
}
