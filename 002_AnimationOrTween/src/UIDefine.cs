/*
 * Screen identifiers, with NUM_OF_UIID as the count and as UI's unset default, plus the four
 * spring panel entry edges.
 */
using UnityEngine;

public class uidefine
{
	//--------------------------------------------------
	// enum autosetting
	//--------------------------------------------------
	public enum eUIID {
		MAINMENU=0,
		LOADING,
		OMOKMENU,
		OMOKPAN,
		MESSAGEBOX,
		DATAREVING,
		CUTINPUT,
		RANK,
		PROFILE,
		OTHERGAME,
		NUM_OF_UIID
	};

	public enum eSpringPanelMove {
		BOTTOM_IN = 0,
		TOP_IN,
		LEFT_IN,
		RIGHT_IN,
	};
}
