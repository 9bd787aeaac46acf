/*
 * Shows the profile of one selected eVs value: its name, age, nature, creed and a word, plus
 * localized field titles set once in the constructor. The selection is stored by Selected or taken
 * from a successful RESULT_VS_INFO_V_C message, which also refreshes the labels. The close button
 * only asks the framework to hide PROFILE. Showing slides the spring panel in; hiding slides it
 * out and sets a flag so OnUpdate calls SetVisible(false) after the spring panel is disabled, and
 * Reset puts the panel back off-screen with that flag cleared.
 */
using static uidefine;

using static define;
using static savedefine;

using UnityEngine;

public class ProfileUI : UI
{
	private UILabel m_pName;
	private UILabel m_pAge;
	private UILabel m_pNature;
	private UILabel m_pCreed;
	private UILabel m_pSayWord;	


	private SpringPanel m_pSpringPanel;
	private bool m_IsStartUnVisible = false;
	private GameObject m_pCloseBtn;
	private eSpringPanelMove m_eMove = eSpringPanelMove.RIGHT_IN;
	
	/// <summary>
	/// NUM_OF_VS marks that nothing is selected yet.
	/// </summary>
	private eVs m_eSelected = eVs.NUM_OF_VS;
	

	public ProfileUI (eUIID eID, GameObject pContainer, ClientFw pFW, int iVisibleLayer, int iUnVisibleLayer) :
	base(eID, pContainer, pFW, iVisibleLayer, iUnVisibleLayer) 
	{
		Text tText = pFW.GetSave(eSaveID.TEXT) as Text;

		m_pSpringPanel = Find.FindChildComponent(pContainer, "SpringPanel", typeof(SpringPanel)) as SpringPanel;
		m_pCloseBtn	= Find.FindChildObject(pContainer, "OkBtn");
		m_pName	= Find.FindChildComponentLabel(pContainer, "Name");	
		m_pAge	= Find.FindChildComponentLabel(pContainer, "Age");	
		m_pNature	= Find.FindChildComponentLabel(pContainer, "Nature");	
		m_pCreed	= Find.FindChildComponentLabel(pContainer, "Creed");	
		m_pSayWord	= Find.FindChildComponentLabel(pContainer, "Word");
		
		UILabel pLabel = Find.FindChildComponentLabel(m_pCloseBtn, "Title");
		pLabel.text	= "" + tText.m_Text.CLOSE;

		pLabel	= Find.FindChildComponentLabel(pContainer, "MainTitle");  pLabel.text	= "" + tText.m_Text.PROFILE;
		pLabel	= Find.FindChildComponentLabel(pContainer, "NameTitle");  pLabel.text	= "" + tText.m_Text.NAME;
		pLabel	= Find.FindChildComponentLabel(pContainer, "AgeTitle");  pLabel.text	= "" + tText.m_Text.AGE;
		pLabel	= Find.FindChildComponentLabel(pContainer, "NatureTitle");  pLabel.text	= "" + tText.m_Text.NATURE;
		pLabel	= Find.FindChildComponentLabel(pContainer, "CreedTitle");  pLabel.text	= "" + tText.m_Text.CREED;
		pLabel	= Find.FindChildComponentLabel(pContainer, "WordTitle");  pLabel.text	= "" + tText.m_Text.SAY_A_WORD;

		// 初期は、側に.
		Func.ImmediateMoveToScreenOut(m_pSpringPanel, m_eMove);
	}

	public override void Reset()
	{
		// 初期は、側に.
		Func.ImmediateMoveToScreenOut(m_pSpringPanel, m_eMove);
		// Clearing the flag stops a pending hide from firing in OnUpdate after the reset.
		m_IsStartUnVisible = false;	
		return;	
	}

	public void Selected(eVs evs)
	{
		// Only stores the choice; labels change on the next UpdateContents.
		m_eSelected = evs;
	}
	
	public override void UpdateContents()
	{
		// With no selection yet, the labels keep their current text.
		if (m_eSelected == eVs.NUM_OF_VS)
			return;
		
		ClientFw tFW	 = GetFramework();
		User tUser	= tFW.GetUser();

		Text tText = tFW.GetText();

		m_pName.text = tText.GetVsName(m_eSelected);
		// The name comes from GetVsName; the other four fields are picked per value, so a value
		// outside VS_1 to VS_3 leaves them with their previous text.
		switch (m_eSelected)
		{
			case eVs.VS_1:
				m_pAge.text = tText.m_Text.AGE1;
				m_pNature.text	= tText.m_Text.NATURE1;
				m_pCreed.text = tText.m_Text.CREED1;
				m_pSayWord.text	= tText.m_Text.WORD1;
				break;
			case eVs.VS_2:
				m_pAge.text = tText.m_Text.AGE2;
				m_pNature.text	= tText.m_Text.NATURE2;
				m_pCreed.text = tText.m_Text.CREED2;
				m_pSayWord.text	= tText.m_Text.WORD2;
				break;
			case eVs.VS_3:
				m_pAge.text = tText.m_Text.AGE3;
				m_pNature.text	= tText.m_Text.NATURE3;
				m_pCreed.text = tText.m_Text.CREED3;
				m_pSayWord.text	= tText.m_Text.WORD3;
				break;
		}		
	}

	// プロファイル表示を閉じる
	public override void OnClick(GameObject over)
	{
		base.OnClick(over);

		if (over == m_pCloseBtn)
		{
			ClientFw	tFW  = GetFramework();
			request_ui_visible_c_v pDst = request_ui_visible_c_v.GetInstance();
			// Hiding goes through a framework request with m_bVisible 0 rather than a direct call.
			pDst.m_eId		= eUIID.PROFILE;
			pDst.m_bVisible 	= 0;
			tFW.Send_request_ui_visible_c_v(pDst);
		}
		return;	
	}

	protected override void OnUpdate(float dt)
	{
		// 後片付け.
		if(m_IsStartUnVisible && m_pSpringPanel.enabled == false)
		{
			// The flag is cleared first so SetVisible(false) runs only once after the slide-out
			// ends.
			m_IsStartUnVisible = false;
			SetVisible(false);
		}
		return;	
	}

	// ネットワーク処理.
	public override void OnUpdateMsg(byte bGroup, byte bMsg, Protocol pMsg)
	{
		
		protocol_def.eGroup	eGroup = (protocol_def.eGroup)bGroup;
		switch(eGroup)
		{
			case protocol_def.eGroup.CV_MSG:
			{		
				switch((protocol_def.eCV_Msg)bMsg)
				{
					case protocol_def.eCV_Msg.RESULT_VS_INFO_V_C:
					{
						result_vs_info_v_c pSrc = pMsg as result_vs_info_v_c;
						// A result that is not SUCCESS leaves the current selection and labels
						// unchanged.
						if(pSrc.m_ePacketMsg == eResultMsg.SUCCESS)
						{
							Selected(pSrc.m_eVs);
							UpdateContents();
						}
					}
					break;
				}

			}	
			break;
		}
		
		return;
	}

	public override void SetVisibleStart(bool Is)
	{
		if(Is)
		{
			// 可視化して、
			SetVisible(Is);
			
			// スプリングパネルで処理する.
			Func.MoveToScreenIn(m_pSpringPanel);
			
			// 開始時に見えなくしないフラグをセットしておく.
			m_IsStartUnVisible = false;
		}
		else
		{
			// スプリングパネルで処理する.
			m_IsStartUnVisible = true;
			// The flag is set above, so OnUpdate hides the UI once this slide finishes.
			Func.MoveToScreenOut(m_pSpringPanel, m_eMove);
		}
		return;
	}
}
