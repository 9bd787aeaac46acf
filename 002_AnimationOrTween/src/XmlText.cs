/*
 * Plain holder for the game's display strings, with one public field per text key, read by Text
 * after Set. Every field starts as string.Empty, so an entry never filled in shows as blank text
 * rather than causing a null reference. Callers read the fields directly by name, with no lookup
 * or checking.
 */
using System.Xml;

// Xml Text 구조체
public class XmlText
{
	public string	OK	=	string.Empty;
	public string	CANCEL	=	string.Empty;
	public string	RESTART	=	string.Empty;
	public string	WARRING	=	string.Empty;
	public string	CLOSE	=	string.Empty;
	
	// 캐릭터 프로필
	public string	PROFILE	=	string.Empty;
	public string	NAME	=	string.Empty;
	public string	AGE	=	string.Empty;
	public string	NATURE	=	string.Empty;
	public string	CREED	=	string.Empty;
	public string	SAY_A_WORD	=	string.Empty;
	
	public string	AGE1	=	string.Empty;
	public string	AGE2	=	string.Empty;
	public string	AGE3	=	string.Empty;
	
	public string	NATURE1	=	string.Empty;
	public string	NATURE2	=	string.Empty;
	public string	NATURE3	=	string.Empty;

	public string	CREED1	=	string.Empty;
	public string	CREED2	=	string.Empty;
	public string	CREED3	=	string.Empty;
	
	public string	WORD1	=	string.Empty;
	public string	WORD2	=	string.Empty;
	public string	WORD3	=	string.Empty;
	
	/// <summary>
	/// These unit labels are passed on by Text.GetDayHourMinSecStringFromSec in day, hour, minute,
	/// second order.
	/// </summary>
	public string	TAG_D	=	string.Empty;
	public string	TAG_H	=	string.Empty;
	public string	TAG_M	=	string.Empty;
	public string	TAG_S	=	string.Empty;
	public string	ME	=	string.Empty;
	public string	COUNT	=	string.Empty;
	
	public string	NO_RANK	=	string.Empty;
	/// <summary>
	/// Text.GetVsName returns these for VS_1, VS_2 and VS_3 in that order.
	/// </summary>
	public string	VS1	=	string.Empty;
	public string	VS2	=	string.Empty;
	public string	VS3	=	string.Empty;
	public string CHALLENGE	=	string.Empty;
	public string	OTHERGAME	=	string.Empty;
	public string MYINFO	=	string.Empty;
	public string	RECORD	=	string.Empty;
	public string	WIN	=	string.Empty;
	public string	LOSE	=	string.Empty;
	public string	TIE	=	string.Empty;
	public string	TOTAL	=	string.Empty;
	public string	WINRATE	=	string.Empty;
	
	public string	OPPONENT	=	string.Empty;
	public string	MYITEM	=	string.Empty;
	public string	UNDO	=	string.Empty;
	public string	ITEM = string.Empty;
	public string	BACK	=	string.Empty;
	public string	RECHALLENGE	=	string.Empty;
	public string	ITEMCHARGE	=	string.Empty;
	public string	LOADING	=	string.Empty;
	public string	NOTICE1	=	string.Empty;
	public string	NOTICE2	=	string.Empty;
	public string REALLY_DO_GAME_EXIT = string.Empty;
	public string REALLY_DO_GAME_EXIT_OF_GAMING = string.Empty;
	public string	YOU_ARE_VICTORY	=	string.Empty;
	public string	YOU_ARE_DEFEATE	=	string.Empty;
	public string	YOU_ARE_DRAW	=	string.Empty;
	public string	YOU_CANT_SEND_MSG_SO_RESEND	=	string.Empty;
	public string NOT_EXIST_ITEM_SO_CLICK_AD = string.Empty;
	public string NOT_GET_FROM_SERVER	=	string.Empty;
	public string	NOT_USE_ITEM	=	string.Empty;
	public string	ITEMUP_TO_INVEN	=	string.Empty;
	public string	CONNECT_FAIL	=	string.Empty;
	public string	GREETINGS	=	string.Empty;
	public string	YOU_LOSE_IF_YOU_ESCAPE_WHEN_GAMING	=	string.Empty;
	public string	LACK_ITEM_SO_CLICK_AD	=	string.Empty;
	/// <summary>
	/// Text.GetGameName returns these for OMOK and OTHELLO respectively.
	/// </summary>
	public string	OMOKE_MASTER	=	string.Empty;
	public string	OTHELLO_MANIA	=	string.Empty;
	public string	TIP1	=	string.Empty;
	public string	TIP2	=	string.Empty;
	
	/// <summary>
	/// Any entry holding a {0} placeholder can be filled through Text.GetParamString. A string that
	/// Format rejects comes back unchanged.
	/// </summary>
	public string	THRER_ARE_X_PLAYER_TO_JOIN_YOUR_ALLIES	=	string.Empty;
	public string	OVER_MAX_X_TEXT	=	string.Empty;
	public string	EXIST_CAMPED_X_TROOPS	=	string.Empty;
}
