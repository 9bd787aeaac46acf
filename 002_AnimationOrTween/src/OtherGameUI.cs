/*
 * Lists the entries of the OTHERGAME save table as clickable rows, each a clone of a hidden
 * template row, and opens an entry's URL when its row is clicked. UpdateContents walks the table's
 * dictionary, reusing rows by index and cloning new ones only when the table has more entries than
 * rows. The back button sends three requests in order: hide this UI, refresh the main menu, show
 * the main menu. Hiding is deferred: SetVisibleStart(false) slides the panel out and sets a flag,
 * and OnUpdate calls SetVisible(false) once the spring panel is disabled.
 */
using static uidefine;
using static define;
using static savedefine;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OtherGameUI : UI
{
	/// <summary>
	/// Ties one cloned row to its title label and the profile whose URL a click on that row opens.
	/// </summary>
	class Elem
	{
		public GameObject m_pContainer;
		public UILabel m_pTitle;
		public OtherGameTable.Profile m_pRef;
	};

	private GameObject m_pBackBtn;
	private GameObject m_pElemSrc;
	private GameObject m_pTable;
	private SpringPanel m_pSpringPanel;
	private eSpringPanelMove m_eMove = eSpringPanelMove.RIGHT_IN;
	private bool m_IsStartUnVisible = false;
	/// <summary>
	/// Rows in creation order; index i is filled from the i-th dictionary entry on each
	/// UpdateContents pass.
	/// </summary>
	private ArrayList m_tElem = new ArrayList();

	public OtherGameUI (eUIID eID, GameObject pContainer, ClientFw pFW, int iVisibleLayer, int iUnVisibleLayer) :
	base(eID, pContainer, pFW, iVisibleLayer, iUnVisibleLayer) 
	{ 
		m_pSpringPanel	= Find.FindChildComponentSpringPanel(pContainer, "SpringPanel");
		m_pBackBtn	= Find.FindChildObject(pContainer, "BackBtn");
		m_pElemSrc	= Find.FindChildObject(pContainer, "Elem");
		// The template stays inactive so only its clones show in the table.
		m_pElemSrc.SetActive(false); 
		m_pTable	= Find.FindChildObject(pContainer, "Table");

		Text tText	= pFW.GetText();
		UILabel pLabel	= Find.FindChildComponentLabel(pContainer, "MainTitle");  
		pLabel.text	= "" + tText.m_Text.OTHERGAME;
		pLabel		= Find.FindChildComponentLabel(m_pBackBtn, "Title");  
		pLabel.text	= "" + tText.m_Text.BACK;

		// Starts off-screen so the first SetVisibleStart(true) slides the panel in.
		Func.ImmediateMoveToScreenOut(m_pSpringPanel, m_eMove);
	}

	public override void Reset()
	{
		return;	
	}

	Elem CreateElem()
	{
		ClientFw tFW	 = GetFramework();

		// Objectを複製する.
		m_pElemSrc.SetActive(true);
		// The template is active only around the copy, so the clone is taken from an active object
		// while the template stays hidden.
		GameObject pDst = tFW.GetCloneObject(m_pTable.gameObject, m_pElemSrc);
		m_pElemSrc.SetActive(false);
		// Rows are named e1, e2, ...; with two rows already stored the new one is "e3".
		pDst.name	= "e" + (m_tElem.Count + 1);

		GameObject	pContainer	= pDst;
		UILabel		pTitle		= Find.FindChildComponentLabel(pContainer, "Title");  

		Elem tElem		= new Elem();
		tElem.m_pContainer	= pContainer;
		tElem.m_pTitle 		= pTitle;

		return tElem;
	}

	public override void UpdateContents()
	{
		ClientFw tFW	= GetFramework();
		Text tText	= tFW.GetText();

		OtherGameTable tTable = tFW.GetSave(eSaveID.OTHERGAME) as OtherGameTable;
		Dictionary<eGameKey, OtherGameTable.Profile> tTableDic	= tTable.GetTable();

		int i = 0;
		foreach (KeyValuePair<eGameKey, OtherGameTable.Profile> tKeyValue in tTableDic)
		{
			// With 3 stored rows and 5 table entries, this clones two new rows; otherwise existing
			// rows are reused.
			if (i >= m_tElem.Count)
			{
				// 要素を生成する.
				m_tElem.Add(CreateElem());
			}

			Elem pElem	= m_tElem[i++] as Elem;
			pElem.m_pTitle.text	= "" + tText.GetGameName(tKeyValue.Key);
			pElem.m_pRef 		= tKeyValue.Value;

			Debug.LogWarning("GameKey:" + tKeyValue.Key + ", Url:" + tKeyValue.Value.m_tUrl);
		}

		return;
	}

	public override void OnClick(GameObject over)
	{
		base.OnClick(over);

		if (m_pBackBtn == over)
		{
			ClientFw	tFW  = GetFramework();
			User		tUser = tFW.GetUser();

			{
				request_ui_visible_c_v pDst = request_ui_visible_c_v.GetInstance();
				pDst.m_eId		= eUIID.OTHERGAME;
				pDst.m_bVisible 	= 0;
				tFW.Send_request_ui_visible_c_v(pDst);
			}

			{
				// 最新の情報に
				request_ui_updatecontents_c_v pDst = request_ui_updatecontents_c_v.GetInstance();
				pDst.m_eId		= eUIID.MAINMENU;
				tFW.Send_request_ui_updatecontents_c_v(pDst);
			}

			{
				request_ui_visible_c_v pDst = request_ui_visible_c_v.GetInstance();
				pDst.m_eId	 	= eUIID.MAINMENU;
				pDst.m_bVisible	= 1;
				tFW.Send_request_ui_visible_c_v(pDst);
			}
		}
		else
		{
			// Only clicks on a row's container match; the first match opens its URL and stops the
			// search.
			for(int i = 0; i < m_tElem.Count; i++)
			{
				Elem pElem = m_tElem[i] as Elem;
				if(pElem.m_pContainer == over)
				{
					MoveUrl move = new MoveUrl();
					move.MoveToUrl(pElem.m_pRef.m_tUrl);
					Debug.Log("Click :" + pElem.m_pRef.m_tUrl);
					break;
				}
			}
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
		// No group has a case, so every message is ignored.
		protocol_def.eGroup	eGroup = (protocol_def.eGroup)bGroup;
		switch(eGroup)
		{
		default:
			break;
		}

		return;
	}

	public override void SetVisibleStart(bool Is)
	{
		if(Is)
		{
			SetVisible(Is);
			Func.MoveToScreenIn(m_pSpringPanel);
			m_IsStartUnVisible	= false;
		}
		else
		{
			// OnUpdate reads this flag to hide the UI after the slide-out.
			m_IsStartUnVisible	= true;
			Func.MoveToScreenOut(m_pSpringPanel, m_eMove);
		}
		return;
	}
}
