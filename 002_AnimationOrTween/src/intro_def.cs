/*
 * Defines the account, victory and ranking messages. Unlike in_game_def, msg is a byte and there
 * is no shared instance, so each message is made with new and starts from its field initializers.
 * Requests and results take consecutive numbers, and each result_ class begins with a
 * define.eResultMsg status.
 */
using System.Collections;

public class request_account_certify_u_s : Protocol
{
	public const byte msg = 0;
	
	/// <summary>
	/// Starts as "" so that a writer such as PacketWriter.AddString, whose GetBytes call throws on
	/// null, can take it unset. result_rank_s_u.m_pAccount has no such default and starts null.
	/// </summary>
	public string m_pAccount = "";
}

public class result_account_certify_s_u : Protocol
{
	public const byte msg = 1;
	
	public define.eResultMsg m_ePacketMsg;
}

public class request_create_new_random_account_u_s : Protocol
{
	public const byte msg = 2;
	
	public define.eGameKey m_eGameKey;
}

public class result_create_new_random_account_s_u : Protocol
{
	public const byte msg = 3;
	
	public define.eResultMsg m_ePacketMsg;
	public string m_pAccount = "";
}

public class request_send_victory_info_u_s : Protocol
{
	public const byte msg = 10;
	
	public ushort m_usDropCount;
	public ushort m_usAccumSec;
}

public class result_send_victory_info_s_u : Protocol
{
	public const byte msg = 11;
	
	public define.eResultMsg m_ePacketMsg;
}

public class request_rank_list_u_s : Protocol
{
	public const byte msg = 20;
	
	public byte m_bReq;
	public uint	m_uiPageIndex;
}

public class result_rank_list_s_u : Protocol
{
	public const byte msg = 21;
	
	public define.eResultMsg m_ePacketMsg;
	
	public byte m_bReq;
	public uint	m_uiPageIndex;
	
	public uint m_uiCount;
	
	public ArrayList m_tElem = new ArrayList();
	
	public class Elem
	{
		public string	m_pAccount;
		public ushort	m_usDropCount;
		public ushort	m_usAccumSec;
		/// <summary>
		/// Both start at INVALID_SERIAL rather than 0, so an entry never filled in can be told from
		/// one holding serial 0.
		/// </summary>
		public uint		m_uiUserSerial = netdefine.INVALID_SERIAL;
		public uint		m_uiNo = netdefine.INVALID_SERIAL;
	}
}

public class request_rank_u_s : Protocol
{
	public const byte msg = 22;

	public string	m_pAccount = "";
}

public class result_rank_s_u : Protocol
{
	public const byte msg = 23;
	
	public define.eResultMsg m_ePacketMsg;
	
	public string	m_pAccount;
	public ushort	m_usDropCount;
	public ushort	m_usAccumSec;
	
	public uint		m_uiUserSerial = netdefine.INVALID_SERIAL;
	public uint		m_uiDropCountNo = netdefine.INVALID_SERIAL;
	public uint		m_uiAccumSecNo = netdefine.INVALID_SERIAL;
}
