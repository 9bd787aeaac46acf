using UnityEngine;


/// <summary>
/// Message box with OK, or OK and Cancel. OK hides it, re-sends the given check command and posts
/// the given event; Cancel only hides it.
/// </summary>
public class MessageBoxUI : UI
{
	public enum eType
	{
		OK = 0,
		OK_AND_CANCEL,
	}

	private GameObject m_pOkBtn;
	private GameObject m_pCancelBtn;
	private UILabel m_pMessage;

	private SpringPanel m_pSpringPanel;
	private uidefine.eSpringPanelMove m_eMove = uidefine.eSpringPanelMove.BOTTOM_IN;
	private bool m_IsStartUnVisible;

	private eType m_eType = eType.OK;
	private DataRecvCheckCmd m_pCmd = null;
	/// <summary>
	/// NUM_OF_EVENTID means no event follows OK.
	/// </summary>
	private eventdefine.eEventID m_eEvent = eventdefine.eEventID.NUM_OF_EVENTID;

	public MessageBoxUI(uidefine.eUIID eID, GameObject pContainer, ClientFw pFW, int iVisibleLayer, int iUnVisibleLayer) : base(eID, pContainer, pFW, iVisibleLayer, iUnVisibleLayer)
	{
		m_pSpringPanel	= Find.FindChildComponentSpringPanel(pContainer, "SpringPanel");
		m_pOkBtn		= Find.FindChildObject(pContainer, "OkBtn");
		m_pCancelBtn	= Find.FindChildObject(pContainer, "CancelBtn");
		m_pMessage		= Find.FindChildComponentLabel(pContainer, "Message");

		Text pText = pFW.GetText();
		UILabel pLabel	= Find.FindChildComponentLabel(m_pOkBtn, "Title");
		pLabel.text		= pText.m_Text.OK;
		pLabel			= Find.FindChildComponentLabel(m_pCancelBtn, "Title");
		pLabel.text		= pText.m_Text.CANCEL;

		Func.ImmediateMoveToScreenOut(m_pSpringPanel, m_eMove);
	}

	public override void Reset()
	{
		m_eType		= eType.OK;
		m_pCmd		= null;
		m_eEvent	= eventdefine.eEventID.NUM_OF_EVENTID;
		m_pMessage.text	= string.Empty;
	}

	public void SetBoxType(eType e, DataRecvCheckCmd pCmd, eventdefine.eEventID eEvent)
	{
		m_eType		= e;
		m_pCmd		= pCmd;
		m_eEvent	= eEvent;
	}

	public void SetMessage(string tMsg)
	{
		m_pMessage.text = tMsg;
	}

	public override void UpdateContents()
	{
		m_pCancelBtn.SetActive(m_eType == eType.OK_AND_CANCEL);
	}

	public override void OnUpdateMsg(byte bGroup, byte bMsg, Protocol pMsg)
	{
	}

	public override void OnClick(GameObject over)
	{
		if (over == m_pOkBtn)
		{
			SetVisibleStart(false);

			// The command and event are read before anything else can reset this box.
			DataRecvCheckCmd pCmd		= m_pCmd;
			eventdefine.eEventID eEvent	= m_eEvent;
			m_pCmd		= null;
			m_eEvent	= eventdefine.eEventID.NUM_OF_EVENTID;

			if (null != pCmd)
			{
				pCmd.ReSend();
			}
			if (eEvent != eventdefine.eEventID.NUM_OF_EVENTID)
			{
				GetFramework().PostEvent(eEvent);
			}
		}
		else if (over == m_pCancelBtn)
		{
			SetVisibleStart(false);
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
			m_IsStartUnVisible = false;
		}
		else
		{
			m_IsStartUnVisible = true;
			Func.MoveToScreenOut(m_pSpringPanel, m_eMove);
		}
	}
}
