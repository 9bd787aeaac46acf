/*
 * Builds and runs a record screen showing win, lose, tie, total and win-rate figures for three VS
 * modes plus an item count, all read from the framework's User object. The constructor looks up
 * child widgets by name, fills static titles from the Text table and parks the SpringPanel off
 * screen. UpdateContents lazily clones three rows from a hidden template, refreshes them, and runs
 * again whenever one of the listed server results arrives. Clicks and checkbox changes become
 * request messages sent through the framework. Hiding slides the panel out first, and OnUpdate
 * deactivates the screen only once the SpringPanel stops.
 */
using UnityEngine;

using System;
using System.Collections;


//-----------------------------------------------------------------------------
//-----------------------------------------------------------------------------
//-----------------------------------------------------------------------------
public class RankUI : UI
{
	//--------------------------------------------------
	// 클래스
	//--------------------------------------------------
	private class Elem
	{
		/// <summary>
		/// One cloned table row; these fields cache its child widgets so UpdateContents can set
		/// text without searching the hierarchy on every refresh.
		/// </summary>
		public GameObject m_pContainer;

		public GameObject m_pActiveMark;
		public UILabel m_pName;
		public UILabel m_pWin;
		public UILabel m_pLose;
		public UILabel m_pTie;
		public UILabel m_pTotalCount;
		public UILabel m_pWinRate;
	}
	//--------------------------------------------------
	// UI
	//--------------------------------------------------	
	public		GameObject 				m_pElemSrc;
	private		GameObject				m_pBackBtn;
	private 	UITable 				m_pTable;
	
  	private		GameObject					m_pVs1Btn;
  	private		GameObject					m_pVs2Btn;
  	private		GameObject					m_pVs3Btn;
	
	private		GameObject					m_pProfile1Btn;
  	private		GameObject					m_pProfile2Btn;
  	private		GameObject					m_pProfile3Btn;
  	
  	public		UILabel						m_pNotice;
  	public		UILabel						m_pItemCount;
  	
  	
  	/// <summary>
  	/// Rows in creation order; index i holds the row for (define.eVs)i, and UpdateContents fills it
  	/// to three entries.
  	/// </summary>
  	private readonly ArrayList m_tElem = new ArrayList();

	private SpringPanel m_pSpringPanel;
	/// <summary>
	/// Edge the panel slides out to, and also the edge the constructor parks it at before the first
	/// slide in.
	/// </summary>
	private uidefine.eSpringPanelMove m_eMove = uidefine.eSpringPanelMove.RIGHT_IN;
	/// <summary>
	/// Set while a slide out is in progress, so OnUpdate knows to hide the screen once the
	/// SpringPanel stops moving.
	/// </summary>
	private bool m_IsStartUnVisible;
	
	//--------------------------------------------------
	// 초기화
	//--------------------------------------------------
	public RankUI(	uidefine.eUIID eID,
						GameObject pContainer, 
						ClientFw pFW, 
						int iVisibleLayer, 
						int iUnVisibleLayer	): base(eID, pContainer, pFW, iVisibleLayer, iUnVisibleLayer)
	{
		m_pSpringPanel = Find.FindChildComponentSpringPanel(pContainer, "SpringPanel");
		// UI 컨테이너..
		m_pElemSrc 		= Find.FindChildObject(pContainer, "Elem");
		m_pTable		= Find.FindChildComponentTable(pContainer, "Table");
		
    	// Static titles are localized once here; the per-mode row values are left to
    	// UpdateContents.
    	Text text = pFW.GetText();   
    	m_pNotice 		= Find.FindChildComponentLabel(pContainer, "Notice");
		m_pItemCount 	= Find.FindChildComponentLabel(pContainer, "ItemCount");
	
		// 로비 버튼..
		m_pBackBtn		= Find.FindChildObject(pContainer, "BackBtn");
		
		m_pVs1Btn		= Find.FindChildObject(pContainer, "1Btn");
		m_pVs2Btn		= Find.FindChildObject(pContainer, "2Btn");
		m_pVs3Btn		= Find.FindChildObject(pContainer, "3Btn");
		
		m_pProfile1Btn		= Find.FindChildObject(pContainer, "1ProfileBtn");
		m_pProfile2Btn		= Find.FindChildObject(pContainer, "2ProfileBtn");
		m_pProfile3Btn		= Find.FindChildObject(pContainer, "3ProfileBtn");
		
    	UILabel pLabel = Find.FindChildComponentLabel(m_pVs1Btn, "Title");
    	pLabel.text = text.GetVsName(define.eVs.VS_1);

    	pLabel = Find.FindChildComponentLabel(m_pVs2Btn, "Title");
    	pLabel.text = text.GetVsName(define.eVs.VS_2);
    	
     	pLabel = Find.FindChildComponentLabel(m_pVs3Btn, "Title");
    	pLabel.text = text.GetVsName(define.eVs.VS_3);
    	
    	pLabel = Find.FindChildComponentLabel(pContainer, "MainTitle");
		pLabel.text = text.m_Text.MYINFO;
	
		pLabel = Find.FindChildComponentLabel(pContainer, "RecordTitle");
		pLabel.text = text.m_Text.RECORD;	
    
     	pLabel = Find.FindChildComponentLabel(pContainer, "WinTitle");
		pLabel.text = text.m_Text.WIN;
	
		pLabel = Find.FindChildComponentLabel(pContainer, "LoseTitle");
		pLabel.text = text.m_Text.LOSE;	
	
		pLabel = Find.FindChildComponentLabel(pContainer, "TieTitle");
		pLabel.text = text.m_Text.TIE;	
	
		pLabel = Find.FindChildComponentLabel(pContainer, "TotalTitle");
		pLabel.text = text.m_Text.TOTAL;	
		
		pLabel = Find.FindChildComponentLabel(pContainer, "WinRateTitle");
		pLabel.text = text.m_Text.WINRATE;
		
		pLabel = Find.FindChildComponentLabel(pContainer, "MyItemTitle");
		pLabel.text = text.m_Text.MYITEM;	
		
		
		
		pLabel = Find.FindChildComponentLabel(pContainer, "UndoTitle");
		pLabel.text = text.m_Text.UNDO;	
		
		pLabel = Find.FindChildComponentLabel(pContainer, "OppTitle");
		pLabel.text = text.m_Text.OPPONENT;	
		
		pLabel = Find.FindChildComponentLabel(pContainer, "Notice1");
		pLabel.text = text.m_Text.NOTICE1;	
		
		pLabel = Find.FindChildComponentLabel(pContainer, "Notice2");
		pLabel.text = text.m_Text.NOTICE2;	
		
		pLabel = Find.FindChildComponentLabel(pContainer, "ChargeTitle");
		pLabel.text = text.m_Text.ITEMCHARGE;	
		
		pLabel = Find.FindChildComponentLabel(m_pBackBtn, "Title");
		pLabel.text = text.m_Text.BACK;			
		
		// 시작시 화면밖으로 위치 이동.
		Func.ImmediateMoveToScreenOut(m_pSpringPanel, m_eMove);
  	}
  	//--------------------------------------------------
	override public void Reset()
	{
	}
	//--------------------------------------------------
	public void ImmediateMoveToScreenIn()
	{
		// Snaps the panel into place with no slide, unlike the MoveToScreenIn call made by
		// SetVisibleStart(true).
		Func.ImmediateMoveToScreenIn(m_pSpringPanel);
	}
	//--------------------------------------------------
	// 내부
	//--------------------------------------------------
	private Elem CreateElem()
	{
		ClientFw pFW = GetFramework();

		// The template is switched on only for cloning, so the copy is made from an active object.
		// It is switched off again so the template itself never shows as a row in the table.
		m_pElemSrc.SetActive(true);
		GameObject pNewElemObj	= pFW.GetCloneObject(m_pTable.gameObject, m_pElemSrc);
		m_pElemSrc.SetActive(false);

		// Names follow creation order: with no rows yet the first clone is "e1", then "e2" and
		// "e3".
		pNewElemObj.name = "e" + (m_tElem.Count + 1);

		Elem pNew 	= new Elem();
		pNew.m_pContainer		= pNewElemObj;
		pNew.m_pActiveMark		= Find.FindChildObject(pNewElemObj, "Active");
		pNew.m_pName			= Find.FindChildComponentLabel(pNewElemObj, "Vs");
		pNew.m_pWin				= Find.FindChildComponentLabel(pNewElemObj, "Win");
		pNew.m_pLose			= Find.FindChildComponentLabel(pNewElemObj, "Lose");
		pNew.m_pTie				= Find.FindChildComponentLabel(pNewElemObj, "Tie");
		pNew.m_pWinRate			= Find.FindChildComponentLabel(pNewElemObj, "WinRate");
		pNew.m_pTotalCount		= Find.FindChildComponentLabel(pNewElemObj, "TotalCount");
			
		return pNew;
	}
	
	//--------------------------------------------------
	override public void UpdateContents()
	{
		// UserData
		ClientFw pFW 	= GetFramework();
		User pUser 	= pFW.GetUser();

		Text pText 		= pFW.GetText();

		// Three modes are shown. A row is created only the first time its index is reached, so
		// later calls reuse the same three rows.
		for (int i = 0; i < 3; ++i)
		{
			define.eVs eIndex	= (define.eVs)i;

			if (i >= m_tElem.Count)
			{// 추가..
				m_tElem.Add(CreateElem());
			}

			Elem pElem	= m_tElem[i] as Elem;

			// Setting
			pElem.m_pName.text			= pText.GetVsName(eIndex);
			pElem.m_pWin.text			= pUser.GetWinCount(eIndex).ToString();
			pElem.m_pLose.text			= pUser.GetLoseCount(eIndex).ToString();
			pElem.m_pTie.text			= pUser.GetTieCount(eIndex).ToString();

			// Total is the sum of the three counts; for example 4 wins, 3 losses and 1 tie give 8.
			Int32 iTotalCount			= pUser.GetWinCount(eIndex) + pUser.GetLoseCount(eIndex) + pUser.GetTieCount(eIndex);
			pElem.m_pTotalCount.text	= iTotalCount.ToString();

			// Win Rate.
			if (iTotalCount <= 0)
			{
				// No games played shows "0%" without dividing by the zero total.
				pElem.m_pWinRate.text	= "0%";
			}
			else
			{
				// Two decimals are kept by truncation, not rounding. 2 wins out of 3 give
				// 66.666..., so iInteger is 66, iDecimal is 66 and the label reads "66.66%". 1 out
				// of 40 gives 2.5, shown as "2.50%" because of the "00" format. 1 out of 2 gives
				// 50.0, so iDecimal is 0 and the label reads "50%".
				Single fTemp		= 100.0f * pUser.GetWinCount(eIndex) / iTotalCount;

				int iInteger		= (int)fTemp;
				int iDecimal		= (int)((fTemp - iInteger) * 100);

				if (iDecimal > 0)
				{
					pElem.m_pWinRate.text	= iInteger.ToString() + "." + iDecimal.ToString("00") + "%";
				}
				else
				{
					pElem.m_pWinRate.text	= iInteger.ToString() + "%";
				}
			}
		}		
		
    	m_pItemCount.text	= pUser.GetItemCount().ToString();
    	
		// Checks the checkbox of the user's current mode. A mode outside the three cases leaves
		// every checkbox untouched.
		define.eVs eCurVs	= pUser.GetVs();
		switch (eCurVs)
		{
			case define.eVs.VS_1:
	        	UICheckbox check1 = m_pVs1Btn.GetComponent(typeof(UICheckbox)) as UICheckbox;
        		check1.isChecked = true;
			break;

			case define.eVs.VS_2:
	        	UICheckbox check2 = m_pVs2Btn.GetComponent(typeof(UICheckbox)) as UICheckbox;
        		check2.isChecked = true;
			break;

			case define.eVs.VS_3:
	        	UICheckbox check3 = m_pVs3Btn.GetComponent(typeof(UICheckbox)) as UICheckbox;
        		check3.isChecked = true;
			break;
		}

		
		// Current VS UI Setting.
    	define.eVs eVs	= pUser.GetVs();

		// Relies on the first loop having created all three rows. Only the row whose index matches
		// the current mode shows its active mark.
		for (int i = 0; i < 3; ++i)
		{
			Elem pElem	= m_tElem[i] as Elem;
			
			if (eVs == (define.eVs)i)
			{
				pElem.m_pActiveMark.SetActive(true);		
			}
			else
			{
				pElem.m_pActiveMark.SetActive(false);		
			}
		}	
	}
	
	//--------------------------------------------------
	override public void OnClick(GameObject over)
 	{
		ClientFw pFW		= GetFramework();
		User pUser 	= pFW.GetUser();
		
		// Back hides this screen and shows the main menu, using two separate visibility requests.
		if (over == m_pBackBtn)
		{
			request_ui_visible_c_v msg = request_ui_visible_c_v.GetInstance();
			msg.m_eId			= uidefine.eUIID.RANK;
			msg.m_bVisible		= 0;	
			pFW.Send_request_ui_visible_c_v(msg);

			request_ui_visible_c_v msg2 = request_ui_visible_c_v.GetInstance();
			msg2.m_eId			= uidefine.eUIID.MAINMENU;
			msg2.m_bVisible		= 1;	
			pFW.Send_request_ui_visible_c_v(msg2);
		}
		else if (over == m_pProfile1Btn)
		{
			// Each profile button first requests the info for its own mode, then asks for the
			// profile screen to be shown; the three branches differ only in the mode value.
			request_vs_info_c_v msg3 = request_vs_info_c_v.GetInstance();
			msg3.m_eVs = define.eVs.VS_1;
			pFW.Send_request_vs_info_c_v(msg3);
			
			
			request_ui_visible_c_v msg2 = request_ui_visible_c_v.GetInstance();
			msg2.m_eId			= uidefine.eUIID.PROFILE;
			msg2.m_bVisible		= 1;	
  			pFW.Send_request_ui_visible_c_v(msg2);	
  			
		}
		else if (over == m_pProfile2Btn)
		{
			request_vs_info_c_v msg3 = request_vs_info_c_v.GetInstance();
			msg3.m_eVs = define.eVs.VS_2;
			pFW.Send_request_vs_info_c_v(msg3);
			
			request_ui_visible_c_v msg2 = request_ui_visible_c_v.GetInstance();
			msg2.m_eId			= uidefine.eUIID.PROFILE;
			msg2.m_bVisible		= 1;	
  			pFW.Send_request_ui_visible_c_v(msg2);	
  			
		}
		else if (over == m_pProfile3Btn)
		{
			request_vs_info_c_v msg3 = request_vs_info_c_v.GetInstance();
			msg3.m_eVs = define.eVs.VS_3;
			pFW.Send_request_vs_info_c_v(msg3);
		
			request_ui_visible_c_v msg2 = request_ui_visible_c_v.GetInstance();
			msg2.m_eId			= uidefine.eUIID.PROFILE;
			msg2.m_bVisible		= 1;	
  			pFW.Send_request_ui_visible_c_v(msg2);		
		}
				
		
	}
	//--------------------------------------------------
	override public void OnActivate(GameObject over, bool IsCheck)
	{
		// Only a checkbox becoming checked sends a change request, so unchecking the previously
		// selected mode sends nothing.
		if (IsCheck)
		{
			ClientFw pFW 	= GetFramework();

			// VS Button
			if (over == m_pVs1Btn)
			{
	  			request_change_vs_c_v msg = request_change_vs_c_v.GetInstance() ;
	  			msg.m_eVs = define.eVs.VS_1;
	  			pFW.Send_request_change_vs_c_v(msg);
  			}
			else if (over == m_pVs2Btn)
			{
	  			request_change_vs_c_v msg = request_change_vs_c_v.GetInstance() ;
	  			msg.m_eVs = define.eVs.VS_2;
	  			pFW.Send_request_change_vs_c_v(msg);
  			}			
			else if (over == m_pVs3Btn)
			{
	  			request_change_vs_c_v msg = request_change_vs_c_v.GetInstance() ;
	  			msg.m_eVs = define.eVs.VS_3;
	  			pFW.Send_request_change_vs_c_v(msg);
  			}		
		}
	}
	//--------------------------------------------------
	override public void OnBannerClick(string pName)
	{
		base.OnBannerClick(pName);
	}	
	//--------------------------------------------------
	override public void OnUpdateMsg(byte bGroup, byte bMsg, Protocol pMsg)
	{
		// Only the listed CV_MSG results trigger a refresh, and the payload is not read here
		// because UpdateContents re-reads every value from the User. Other groups and messages are
		// ignored.
		protocol_def.eGroup eGroup	= (protocol_def.eGroup)bGroup;

		switch (eGroup)
		{
			case protocol_def.eGroup.CV_MSG:
				switch (bMsg) 
 				{
					case (byte)protocol_def.eCV_Msg.RESULT_CURR_VS_V_C:
					case (byte)protocol_def.eCV_Msg.RESULT_CHANGE_VS_V_C:
					case (byte)protocol_def.eCV_Msg.RESULT_ENTRY_V_C:
					case (byte)protocol_def.eCV_Msg.CALL_ENTRY_V_C:
					case (byte)protocol_def.eCV_Msg.RESULT_INVEN_ITEMS_V_C:
					case (byte)protocol_def.eCV_Msg.CALL_INVEN_ITEMS_V_C:
	 					UpdateContents();
					break;
			
	 			}
			 break;
		}
	}	
	
	/// <summary>
	/// Showing activates the screen at once and slides the panel in. Hiding only starts the slide
	/// out and leaves the screen active, so the motion stays visible until OnUpdate finishes the
	/// job.
	/// </summary>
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
	//--------------------------------------------------

	protected override void OnUpdate(float dt)
	{
		// A disabled SpringPanel is taken as the end of the slide out. The flag is cleared first
		// so the screen is hidden only once.
		if (m_IsStartUnVisible && m_pSpringPanel.enabled == false)
		{
			m_IsStartUnVisible = false;
			SetVisible(false);
		}
	}
	
}
