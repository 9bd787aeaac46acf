/*
 * Defines the in-game message types. Each class states its number in a const msg, holds its
 * payload as public fields, and hands out one shared instance through GetInstance, created on
 * first use. Every request_ class has a result_ partner that adds a define.eResultMsg status,
 * while call_ classes carry no status field. protocol_def.eCV_Msg copies each msg value, so
 * renumbering a class renumbers that enum entry.
 */
using System.Collections;

public class request_ui_visible_c_v : Protocol
{
	public const int msg = 0;
	
	public	uidefine.eUIID	m_eId;
	/// <summary>
	/// Kept as a byte, a width PacketReader and PacketWriter both handle; neither of them has a
	/// bool read or write.
	/// </summary>
	public 	byte			m_bVisible;
	
	
	private static request_ui_visible_c_v	ms_pThis = null;
	/// <summary>
	/// The shared object means every caller writes into the same fields, so a field not set for
	/// this send still holds the value from the previous one.
	/// </summary>
	public static request_ui_visible_c_v GetInstance() { if( ms_pThis == null ) ms_pThis = new request_ui_visible_c_v(); return ms_pThis; }
}

public class result_ui_visible_v_c : Protocol
{
	/// <summary>
	/// Most results in this file take their request's number plus one, as 0 and 1 here.
	/// </summary>
	public const int msg = 1;
	
	/// <summary>
	/// Result classes carry this status beside a copy of the request's fields, here m_eId and
	/// m_bVisible.
	/// </summary>
	public define.eResultMsg	m_ePacketMsg;
	
	public	uidefine.eUIID	m_eId;
	public 	byte			m_bVisible;
	
	
	private static result_ui_visible_v_c	ms_pThis = null;
	public static result_ui_visible_v_c GetInstance() { if( ms_pThis == null ) ms_pThis = new result_ui_visible_v_c(); return ms_pThis; }
}


public class request_ui_updatecontents_c_v : Protocol
{
	public const int msg = 2;
	
	public	uidefine.eUIID	m_eId;
	
	
	private static request_ui_updatecontents_c_v	ms_pThis = null;
	public static request_ui_updatecontents_c_v GetInstance() { if( ms_pThis == null ) ms_pThis = new request_ui_updatecontents_c_v(); return ms_pThis; }
}

public class result_ui_updatecontents_v_c : Protocol
{
	public const int msg = 3;
	
	public define.eResultMsg	m_ePacketMsg;
	
	public	uidefine.eUIID	m_eId;
	
	
	private static result_ui_updatecontents_v_c	ms_pThis = null;
	public static result_ui_updatecontents_v_c GetInstance() { if( ms_pThis == null ) ms_pThis = new result_ui_updatecontents_v_c(); return ms_pThis; }
}

/// <summary>
/// Has no payload; msg alone identifies it.
/// </summary>
public class request_inven_items_c_v : Protocol
{
	public const int msg = 20;

	private static request_inven_items_c_v	ms_pThis = null;
	public static request_inven_items_c_v GetInstance() { if( ms_pThis == null ) ms_pThis = new request_inven_items_c_v(); return ms_pThis; }
}

public class result_inven_items_v_c : Protocol
{
	public const int msg = 21;
	
	public define.eResultMsg m_ePacketMsg;

	public	int		m_iNewItemCount;//# 새롭게 획득한 아이템 갯수 +
	public	int		m_iPrevItemCount;//# 지난 Play에서의 아이템 수
	
	private static result_inven_items_v_c	ms_pThis = null;
	public static result_inven_items_v_c GetInstance() { if( ms_pThis == null ) ms_pThis = new result_inven_items_v_c(); return ms_pThis; }
}

/// <summary>
/// Holds the same two counts as result_inven_items_v_c, without the status field.
/// </summary>
public class call_inven_items_v_c : Protocol
{
	public const int msg = 22;
	
	public	int		m_iNewItemCount;//# 새롭게 획득한 아이템 갯수 +
	public	int		m_iPrevItemCount;//# 지난 Play에서의 아이템 수
	
	
	private static call_inven_items_v_c	ms_pThis = null;
	public static call_inven_items_v_c GetInstance() { if( ms_pThis == null ) ms_pThis = new call_inven_items_v_c(); return ms_pThis; }
}

/// <summary>
/// The request and result for item use both carry an eCamp; the result adds only the status.
/// </summary>
public class request_item_use_c_v : Protocol
{
	public const int msg = 23;
	
	public define.eCamp m_eCmp;

	private static request_item_use_c_v	ms_pThis = null;
	public static request_item_use_c_v GetInstance() { if( ms_pThis == null ) ms_pThis = new request_item_use_c_v(); return ms_pThis; }
}

public class result_item_use_v_c : Protocol
{
	public const int msg = 24;
	
	public define.eResultMsg m_ePacketMsg;
	public define.eCamp m_eCmp;

	private static result_item_use_v_c	ms_pThis = null;
	public static result_item_use_v_c GetInstance() { if( ms_pThis == null ) ms_pThis = new result_item_use_v_c(); return ms_pThis; }
}

public class request_entry_c_v : Protocol
{
	public const int msg = 42;

	private static request_entry_c_v	ms_pThis = null;
	public static request_entry_c_v GetInstance() { if( ms_pThis == null ) ms_pThis = new request_entry_c_v(); return ms_pThis; }
}

public class result_entry_v_c : Protocol
{
	public const int msg = 43;
	
	public define.eResultMsg m_ePacketMsg;

	/// <summary>
	/// m_iCount is a separate field, not tied to m_tElem.Count, so whoever fills the message sets
	/// both.
	/// </summary>
	public	int	m_iCount;
	/// <summary>
	/// Created once with the shared instance and never cleared in this class, so a reused message
	/// keeps earlier entries until the caller clears them. ArrayList items come back as object and
	/// need a cast to Elem.
	/// </summary>
	public ArrayList m_tElem = new ArrayList();
	
	/// <summary>
	/// One win, lose and tie count per entry, the same trio that call_entry_v_c sends singly with
	/// an eVs.
	/// </summary>
	public class Elem
	{
		public int m_iWin;
		public int m_iLose;
		public int m_iTie;		
	}
	
	private static result_entry_v_c	ms_pThis = null;
	public static result_entry_v_c GetInstance() { if( ms_pThis == null ) ms_pThis = new result_entry_v_c(); return ms_pThis; }
}

public class call_entry_v_c : Protocol
{
	public const int msg = 44;
	
	public	define.eVs	m_eVs;

	public int m_iWin;
	public int m_iLose;
	public int m_iTie;

	private static call_entry_v_c	ms_pThis = null;
	public static call_entry_v_c GetInstance() { if( ms_pThis == null ) ms_pThis = new call_entry_v_c(); return ms_pThis; }
}

public class request_change_vs_c_v : Protocol
{
	public const int msg = 45;
	
	public	define.eVs	m_eVs;

	private static request_change_vs_c_v	ms_pThis = null;
	public static request_change_vs_c_v GetInstance() { if( ms_pThis == null ) ms_pThis = new request_change_vs_c_v(); return ms_pThis; }
}

public class result_change_vs_v_c : Protocol
{
	public const int msg = 46;

	public define.eResultMsg m_ePacketMsg;
	public	define.eVs	m_eVs;

	private static result_change_vs_v_c	ms_pThis = null;
	public static result_change_vs_v_c GetInstance() { if( ms_pThis == null ) ms_pThis = new result_change_vs_v_c(); return ms_pThis; }
}

public class request_curr_vs_c_v : Protocol
{
	public const int msg = 47;

	private static request_curr_vs_c_v	ms_pThis = null;
	public static request_curr_vs_c_v GetInstance() { if( ms_pThis == null ) ms_pThis = new request_curr_vs_c_v(); return ms_pThis; }
}

public class result_curr_vs_v_c : Protocol
{
	public const int msg = 48;

	public define.eResultMsg m_ePacketMsg;
	public	define.eVs	m_eVs;

	private static result_curr_vs_v_c	ms_pThis = null;
	public static result_curr_vs_v_c GetInstance() { if( ms_pThis == null ) ms_pThis = new result_curr_vs_v_c(); return ms_pThis; }
}

public class request_vs_info_c_v : Protocol
{
	public const int msg = 49;

	public define.eVs m_eVs;

	private static request_vs_info_c_v ms_pThis = null;
	public static request_vs_info_c_v GetInstance() { if (ms_pThis == null) ms_pThis = new request_vs_info_c_v(); return ms_pThis; }
}

public class result_vs_info_v_c : Protocol
{
	public const int msg = 49;

	public define.eResultMsg m_ePacketMsg;

	public define.eVs m_eVs;

	private static result_vs_info_v_c ms_pThis = null;
	public static result_vs_info_v_c GetInstance() { if (ms_pThis == null) ms_pThis = new result_vs_info_v_c(); return ms_pThis; }
}

public class request_game_start_c_v : Protocol
{
	public const int msg = 100;
	
	private static request_game_start_c_v	ms_pThis = null;
	public static request_game_start_c_v GetInstance() { if( ms_pThis == null ) ms_pThis = new request_game_start_c_v(); return ms_pThis; }
}

public class result_game_start_v_c : Protocol
{
	public const int msg = 101;
	
	public define.eResultMsg m_ePacketMsg;
	
	public define.eCamp m_eUserCmp;//# 유저의 Camp
	public define.eCamp m_eFirstCmp;//# 첫번째로 플레이할 Camp

	private static result_game_start_v_c	ms_pThis = null;
	public static result_game_start_v_c GetInstance() { if( ms_pThis == null ) ms_pThis = new result_game_start_v_c(); return ms_pThis; }
}

public class call_game_end_v_c : Protocol
{
	public const int msg = 102;
	
	public define.eCamp m_eVictoryCmp;

	private static call_game_end_v_c	ms_pThis = null;
	public static call_game_end_v_c GetInstance() { if( ms_pThis == null ) ms_pThis = new call_game_end_v_c(); return ms_pThis; }
}

public class request_game_restart_c_v : Protocol
{
	public const int msg = 103;
	
	private static request_game_restart_c_v	ms_pThis = null;
	public static request_game_restart_c_v GetInstance() { if( ms_pThis == null ) ms_pThis = new request_game_restart_c_v(); return ms_pThis; }
}

/// <summary>
/// Declares the same fields as result_game_start_v_c, so code reading one can read the other the
/// same way.
/// </summary>
public class result_game_restart_v_c : Protocol
{
	public const int msg = 104;
	
	public define.eResultMsg m_ePacketMsg;
	
	public define.eCamp m_eUserCmp;//# 유저의 Camp
	public define.eCamp m_eFirstCmp;//# 첫번째로 플레이할 Camp
	
	private static result_game_restart_v_c	ms_pThis = null;
	public static result_game_restart_v_c GetInstance() { if( ms_pThis == null ) ms_pThis = new result_game_restart_v_c(); return ms_pThis; }
}

public class request_force_game_escape_c_v : Protocol
{
	public const int msg = 105;
	
	private static request_force_game_escape_c_v	ms_pThis = null;
	public static request_force_game_escape_c_v GetInstance() { if( ms_pThis == null ) ms_pThis = new request_force_game_escape_c_v(); return ms_pThis; }
}

public class result_force_game_escape_v_c : Protocol
{
	public const int msg = 106;
	
	public define.eResultMsg m_ePacketMsg;

	private static result_force_game_escape_v_c	ms_pThis = null;
	public static result_force_game_escape_v_c GetInstance() { if( ms_pThis == null ) ms_pThis = new result_force_game_escape_v_c(); return ms_pThis; }
}

public class call_dangerus_ai_pawn_position_v_c : Protocol
{
	public const int msg = 109;

	/// <summary>
	/// YES is 0, so a new instance holds YES until the field is set.
	/// </summary>
	public enum eUseUndo
	{
		YES,
		NO
	}

	public eUseUndo m_eUseUndo;
	/// <summary>
	/// As in result_entry_v_c, the count and the list are kept apart, and the list is never cleared
	/// here.
	/// </summary>
	public int m_iSize;
	public	ArrayList m_tPawnIndex = new ArrayList();

	private static call_dangerus_ai_pawn_position_v_c	ms_pThis = null;
	public static call_dangerus_ai_pawn_position_v_c GetInstance() { if( ms_pThis == null ) ms_pThis = new call_dangerus_ai_pawn_position_v_c(); return ms_pThis; }
}

/// <summary>
/// The request, result and call for pawn_position share m_ec, m_iX and m_iY; the result adds only
/// the status.
/// </summary>
public class request_pawn_position_c_v : Protocol
{
	public const int msg = 110;

	public define.eCamp m_ec;
	public int m_iX;
	public int m_iY;
	
	
	private static request_pawn_position_c_v	ms_pThis = null;
	public static request_pawn_position_c_v GetInstance() { if( ms_pThis == null ) ms_pThis = new request_pawn_position_c_v(); return ms_pThis; }
}

public class result_pawn_position_v_c : Protocol
{
	public const int msg = 111;
	
	public define.eResultMsg m_ePacketMsg;
	
	public define.eCamp m_ec;
	public int m_iX;
	public int m_iY;

	private static result_pawn_position_v_c	ms_pThis = null;
	public static result_pawn_position_v_c GetInstance() { if( ms_pThis == null ) ms_pThis = new result_pawn_position_v_c(); return ms_pThis; }
}

public class call_pawn_position_v_c : Protocol
{
	public const int msg = 112;

	public	define.eCamp m_ec;
	public	int m_iX;
	public	int m_iY;

	private static call_pawn_position_v_c	ms_pThis = null;
	public static call_pawn_position_v_c GetInstance() { if( ms_pThis == null ) ms_pThis = new call_pawn_position_v_c(); return ms_pThis; }
}

public class call_curr_sq_camp_v_c : Protocol
{
	public const int msg = 113;

	public define.eCamp m_ec;

	private static call_curr_sq_camp_v_c ms_pThis = null;
	public static call_curr_sq_camp_v_c GetInstance()
	{
		if (ms_pThis == null) ms_pThis = new call_curr_sq_camp_v_c();
		return ms_pThis;
	}
}

public class call_curr_dropcount_v_c : Protocol
{
	public const int msg = 114;
	
	/// <summary>
	/// An int here, while request_send_victory_info_u_s keeps its drop count and accumulated
	/// seconds as ushort. Copying this value or m_iAccumSec needs a cast, and values above 65535
	/// don't fit.
	/// </summary>
	public int m_iDropCount;
	
	private static call_curr_dropcount_v_c	ms_pThis = null;
	public static call_curr_dropcount_v_c GetInstance() { if( ms_pThis == null ) ms_pThis = new call_curr_dropcount_v_c(); return ms_pThis; }
}

public class call_curr_accumsec_v_c : Protocol
{
	public const int msg = 115;

	public int m_iAccumSec;

	private static call_curr_accumsec_v_c ms_pThis = null;
	public static call_curr_accumsec_v_c GetInstance() { if (ms_pThis == null) ms_pThis = new call_curr_accumsec_v_c(); return ms_pThis; }
}



public class call_notice_v_c : Protocol
{
	public const int msg = 200;
	
	/// <summary>
	/// Values run from 0 to 3 in declaration order, so a fresh instance holds GREETINGS.
	/// </summary>
	public enum eNotice
	{
		GREETINGS,
		NO_ITEM,
		LACK_ITEM,
		ITEM_UP
	}
	
	public call_notice_v_c.eNotice	m_eNotice;

	private static call_notice_v_c	ms_pThis = null;
	public static call_notice_v_c GetInstance() { if( ms_pThis == null ) ms_pThis = new call_notice_v_c(); return ms_pThis; }
}
