/*
 * Runs the main menu screen. The constructor finds its child objects by name, fills the button
 * titles from the framework's text table and puts the spring panel on screen at once.
 * SetVisibleStart moves the panel in or out. A hide is finished in OnUpdate, which calls
 * SetVisible(false) only once the spring panel is no longer enabled. UpdateContents picks the
 * title object that matches the framework language, and OnClick turns each of the three buttons
 * into a series of framework requests that hide this menu and show another UI.
 */
using UnityEngine;

public class MainMenuUI : UI
{
	private GameObject m_pSubject_k;
	private GameObject m_pSubject_e;

	private GameObject m_pNewBtn;
	private GameObject m_pRankBtn;
	private GameObject m_pOtherBtn;

	private UILabel m_pVersionTitle;

	private SpringPanel m_pSpringPanel;

	/// <summary>
	/// Direction given to MoveToScreenOut when hiding. Nothing in this class reassigns it, so it
	/// stays LEFT_IN.
	/// </summary>
	private uidefine.eSpringPanelMove m_eMove = uidefine.eSpringPanelMove.LEFT_IN;

	/// <summary>
	/// Set when an animated hide starts; OnUpdate polls it to finish the hide.
	/// </summary>
	private bool m_IsStartUnVisible;

	public MainMenuUI(	uidefine.eUIID eID,
	               		GameObject pContainer,
		                ClientFw pFW,
	               		int iVisibleLayer,
	               		int iUnVisibleLayer) : base(eID, 
		                      			      pContainer, 
		                      			      pFW, 
		                      			      iVisibleLayer, 
		                      			      iUnVisibleLayer)
	{
		m_pSpringPanel = Find.FindChildComponentSpringPanel(pContainer, "SpringPanel");

		///////////////////////////////////////////
		// Subject
		m_pSubject_k = Find.FindChildObject(pContainer, "Subject_k");
		m_pSubject_e = Find.FindChildObject(pContainer, "Subject_e");

		///////////////////////////////////////////
		// Btns
		m_pNewBtn	= Find.FindChildObject(pContainer, "NewBtn");
		m_pOtherBtn	= Find.FindChildObject(pContainer, "OtherBtn");
		m_pRankBtn	= Find.FindChildObject(pContainer, "RankBtn");

		m_pVersionTitle	= Find.FindChildComponentLabel(pContainer, "VerTitle");

		Text pText = pFW.GetText();
		UILabel pLabel = Find.FindChildComponentLabel(m_pNewBtn, "Title");
		pLabel.text = pText.m_Text.CHALLENGE;

		pLabel = Find.FindChildComponentLabel(m_pRankBtn, "Title");
		// The rank button gets the MYINFO text, not a rank string.
		pLabel.text = pText.m_Text.MYINFO;

		pLabel = Find.FindChildComponentLabel(m_pOtherBtn, "Title");
		pLabel.text = pText.m_Text.OTHERGAME;

		pLabel = Find.FindChildComponentLabel(pContainer, "Notice");
		pLabel.text = pText.m_Text.NOTICE2;

		// Uses the immediate move here, while SetVisibleStart uses the MoveToScreenIn and
		// MoveToScreenOut calls.
		Func.ImmediateMoveToScreenIn(m_pSpringPanel);
	}

	// virtual
	public override void Reset()
	{

	}

	// virtual
	protected override void OnUpdate(float dt)
	{
		// The hide is deferred until the spring panel turns off its enabled flag, so the out-move
		// plays while the UI is still visible. The flag is cleared first so SetVisible(false) runs
		// only once per hide.
		if(m_IsStartUnVisible &&
           !m_pSpringPanel.enabled)
		{
			m_IsStartUnVisible = false;

			this.SetVisible(false);
		}
	}

	// virtual
	public override void UpdateContents()
	{
		ClientFw pFramework = this.GetFramework();
		define.eLang eLang = pFramework.GetLanguage();

		switch(eLang)
		{
			case define.eLang.KOREAN :
			{
				m_pSubject_e.SetActive(false);
				m_pSubject_k.SetActive(true);
			}
			break;
		
			// Any language other than KOREAN falls here and shows the English title.
			default :	// eng
			{
				m_pSubject_e.SetActive(true);
				m_pSubject_k.SetActive(false);
			}
			break;
		}
	}

	// virtual
	public override void OnUpdateMsg(byte bGroup, byte bMsg, Protocol pMsg)
	{
	}

	// virtual
	public override void SetVisibleStart(bool Is)
	{
		if(Is)
		{
			SetVisible(true);

			Func.MoveToScreenIn(m_pSpringPanel);

			// Clearing the flag cancels a pending hide. Otherwise a show that interrupts an
			// unfinished out-move would be hidden again by OnUpdate once the panel stops.
			m_IsStartUnVisible = false;
		}
		else
		{
			m_IsStartUnVisible = true;	

			// The UI stays visible here. OnUpdate hides it later.
			Func.MoveToScreenOut(m_pSpringPanel, m_eMove);
		}
	}

	// virtual
	public override void OnClick(GameObject over)
	{
		// For each target UI, an update-contents request is sent before its visible request, so
		// the contents are refreshed before it is shown. The main menu is always hidden first. In
		// m_bVisible, 0 hides and 1 shows.
		if(over == m_pNewBtn)
		{
			ClientFw pFramework = GetFramework();

			{
				request_ui_visible_c_v pSend = request_ui_visible_c_v.GetInstance();
				
				pSend.m_eId 			= uidefine.eUIID.MAINMENU;
				pSend.m_bVisible 		= 0;
				
				pFramework.Send_request_ui_visible_c_v(pSend);
			}

			{
				request_ui_updatecontents_c_v pSend = request_ui_updatecontents_c_v.GetInstance();
				
				pSend.m_eId = uidefine.eUIID.OMOKMENU;
				
				pFramework.Send_request_ui_updatecontents_c_v(pSend);
			}

			{
				request_ui_visible_c_v pSend = request_ui_visible_c_v.GetInstance();
				
				pSend.m_eId 			= uidefine.eUIID.OMOKMENU;
				pSend.m_bVisible 		= 1;

				
				pFramework.Send_request_ui_visible_c_v(pSend);
			}

			{
				request_ui_updatecontents_c_v pSend = request_ui_updatecontents_c_v.GetInstance();
				
				pSend.m_eId = uidefine.eUIID.OMOKPAN;
				
				pFramework.Send_request_ui_updatecontents_c_v(pSend);
			}

			{
				request_ui_visible_c_v pSend = request_ui_visible_c_v.GetInstance();
				
				pSend.m_eId 			= uidefine.eUIID.OMOKPAN;
				pSend.m_bVisible 		= 1;

				
				pFramework.Send_request_ui_visible_c_v(pSend);
			}

			{
				// Only the new-game button sends a game-start request, and only after both
				// OMOKMENU and OMOKPAN have been updated and shown.
				request_game_start_c_v pSend = request_game_start_c_v.GetInstance();

				pFramework.Send_request_game_start_c_v(pSend);
			}
		}
		else if(over == m_pRankBtn)
		{
			// Same hide, update, show order as above, with RANK as the target.
			ClientFw pFramework = GetFramework();

			{
				request_ui_visible_c_v pSend = request_ui_visible_c_v.GetInstance();
				
				pSend.m_eId 			= uidefine.eUIID.MAINMENU;
				pSend.m_bVisible 		= 0;
				
				pFramework.Send_request_ui_visible_c_v(pSend);
			}

			{
				request_ui_updatecontents_c_v pSend = request_ui_updatecontents_c_v.GetInstance();
				
				pSend.m_eId = uidefine.eUIID.RANK;
				
				pFramework.Send_request_ui_updatecontents_c_v(pSend);
			}

			{
				request_ui_visible_c_v pSend = request_ui_visible_c_v.GetInstance();
				
				pSend.m_eId 			= uidefine.eUIID.RANK;
				pSend.m_bVisible 		= 1;

				pFramework.Send_request_ui_visible_c_v(pSend);
			}


		}
		else if(over == m_pOtherBtn)
		{
			// Same pattern again, with OTHERGAME as the target.
			ClientFw pFramework = GetFramework();
			
			{
				request_ui_visible_c_v pSend = request_ui_visible_c_v.GetInstance();
				
				pSend.m_eId 			= uidefine.eUIID.MAINMENU;
				pSend.m_bVisible 		= 0;
				
				pFramework.Send_request_ui_visible_c_v(pSend);
			}
			
			{
				request_ui_updatecontents_c_v pSend = request_ui_updatecontents_c_v.GetInstance();
				
				pSend.m_eId = uidefine.eUIID.OTHERGAME;
				
				pFramework.Send_request_ui_updatecontents_c_v(pSend);
			}

			{
				request_ui_visible_c_v pSend = request_ui_visible_c_v.GetInstance();
				
				pSend.m_eId 			= uidefine.eUIID.OTHERGAME;
				pSend.m_bVisible 		= 1;

				pFramework.Send_request_ui_visible_c_v(pSend);
			}
		}
	}
}
