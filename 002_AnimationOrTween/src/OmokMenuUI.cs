/*
 * Shows the in-game menu on a spring panel that slides in from the top. Its clicks become requests
 * to the local server or events, and replies from that server refresh the labels or report a
 * failed item use. Hiding happens in two steps. SetVisibleStart(false) starts the slide-out and
 * raises m_IsStartUnVisible, and a later OnUpdate hides the panel once the slide is over. The
 * labels hold what UpdateContents last read from User, so they change only when it runs again.
 */
using UnityEngine;


/// <summary>
/// In-game menu: the opponent's name, the user's item count, and Undo, Restart and Back.
/// </summary>
public class OmokMenuUI : UI
{
	private UILabel m_pVsName;
	private UILabel m_pItemCount;

	private GameObject m_pUndoBtn;
	private GameObject m_pRestartBtn;
	private GameObject m_pBackBtn;

	private SpringPanel m_pSpringPanel;
	private uidefine.eSpringPanelMove m_eMove = uidefine.eSpringPanelMove.TOP_IN;
	/// <summary>
	/// Raised by SetVisibleStart(false). It is lowered by OnUpdate once the panel is hidden, or by
	/// SetVisibleStart(true) if the panel comes back first.
	/// </summary>
	private bool m_IsStartUnVisible;

	public OmokMenuUI(uidefine.eUIID eID, GameObject pContainer, ClientFw pFW, int iVisibleLayer, int iUnVisibleLayer) : base(eID, pContainer, pFW, iVisibleLayer, iUnVisibleLayer)
	{
		m_pSpringPanel	= Find.FindChildComponentSpringPanel(pContainer, "SpringPanel");
		m_pVsName		= Find.FindChildComponentLabel(pContainer, "VsName");
		m_pItemCount	= Find.FindChildComponentLabel(pContainer, "ItemCount");
		m_pUndoBtn		= Find.FindChildObject(pContainer, "UndoBtn");
		m_pRestartBtn	= Find.FindChildObject(pContainer, "RestartBtn");
		m_pBackBtn		= Find.FindChildObject(pContainer, "BackBtn");

		Text pText = pFW.GetText();
		UILabel pLabel	= Find.FindChildComponentLabel(pContainer, "MyItemTitle");
		pLabel.text		= pText.m_Text.MYITEM;
		pLabel			= Find.FindChildComponentLabel(m_pUndoBtn, "Title");
		pLabel.text		= pText.m_Text.UNDO;
		pLabel			= Find.FindChildComponentLabel(m_pRestartBtn, "Title");
		pLabel.text		= pText.m_Text.RECHALLENGE;
		pLabel			= Find.FindChildComponentLabel(m_pBackBtn, "Title");
		pLabel.text		= pText.m_Text.BACK;

		// The panel starts off screen, so the first SetVisibleStart(true) slides it in.
		Func.ImmediateMoveToScreenOut(m_pSpringPanel, m_eMove);
	}

	public override void Reset()
	{
	}

	public override void UpdateContents()
	{
		ClientFw pFW	= GetFramework();
		User pUser		= pFW.GetUser();

		m_pVsName.text		= pFW.GetText().GetVsName(pUser.GetVs());
		m_pItemCount.text	= pUser.GetItemCount().ToString();
	}

	public override void OnClick(GameObject over)
	{
		ClientFw pFW	= GetFramework();
		User pUser		= pFW.GetUser();
		Text pText		= pFW.GetText();

		if (over == m_pUndoBtn)
		{
			// With no items left, no request is sent and only the box appears. With items, the
			// request names the user's camp. The stones are taken back only when the board gets a
			// successful RESULT_ITEM_USE_V_C.
			if (pUser.GetItemCount() <= 0)
			{
				pFW.ShowOneBtnMessageBox(pText.m_Text.NOT_EXIST_ITEM_SO_CLICK_AD);
			}
			else
			{
				request_item_use_c_v pSend = request_item_use_c_v.GetInstance();
				pSend.m_eCmp = pUser.GetCamp();
				pFW.Send_request_item_use_c_v(pSend);
			}
		}
		else if (over == m_pRestartBtn)
		{
			pFW.Send_request_game_restart_c_v(request_game_restart_c_v.GetInstance());
		}
		else if (over == m_pBackBtn)
		{
			// Leaving a game with a turn played scores a loss, so it is confirmed first; the
			// event itself hides the game screens and brings back the main menu.
			if (pUser.IsGaming() && pUser.GetTurnCount() > 0)
			{
				// The second argument is null, so no check command is given to the box, only the
				// event.
				pFW.ShowTwoBtnMessageBox(pText.m_Text.YOU_LOSE_IF_YOU_ESCAPE_WHEN_GAMING, null, eventdefine.eEventID.EVENT_FORCE_GAME_ESCAP);
			}
			else
			{
				pFW.SendEvent(eventdefine.eEventID.EVENT_FORCE_GAME_ESCAP);
			}
		}
	}

	public override void OnUpdateMsg(byte bGroup, byte bMsg, Protocol pMsg)
	{
		// Messages from any other group are ignored.
		if ((protocol_def.eGroup)bGroup != protocol_def.eGroup.CV_MSG)
		{
			return;
		}

		switch ((protocol_def.eCV_Msg)bMsg)
		{
			// Both inventory messages only re-read the item count and the opponent's name from
			// User.
			case protocol_def.eCV_Msg.RESULT_INVEN_ITEMS_V_C:
			case protocol_def.eCV_Msg.CALL_INVEN_ITEMS_V_C:
				UpdateContents();
				break;

			case protocol_def.eCV_Msg.RESULT_ITEM_USE_V_C:
				// Only FAIL is handled here. A successful item use is left to the board, which
				// takes back the stones.
				if ((pMsg as result_item_use_v_c).m_ePacketMsg == define.eResultMsg.FAIL)
				{
					GetFramework().ShowOneBtnMessageBox(GetFramework().GetText().m_Text.NOT_USE_ITEM);
				}
				break;
		}
	}

	protected override void OnUpdate(float dt)
	{
		// The spring panel disables itself once the slide-out is done.
		if (m_IsStartUnVisible && !m_pSpringPanel.enabled)
		{
			m_IsStartUnVisible = false;
			SetVisible(false);
		}
	}

	public override void SetVisibleStart(bool Is)
	{
		if (Is)
		{
			SetVisible(true);
			Func.MoveToScreenIn(m_pSpringPanel);
			// Lowering the flag after the slide-in starts cancels any hide still pending, so
			// OnUpdate will not hide a panel that is coming back.
			m_IsStartUnVisible = false;
		}
		else
		{
			m_IsStartUnVisible = true;
			Func.MoveToScreenOut(m_pSpringPanel, m_eMove);
		}
	}
}
