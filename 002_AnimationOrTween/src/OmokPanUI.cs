/*
 * Draws the board from the local server's messages and sends the user's clicks to it as placement
 * requests. The constructor clones one cell per coordinate, and each cell has stone sprites and
 * danger marks. The board keeps its own record of which camp holds each cell and in what order the
 * stones came. That record follows the same numbering and the same undo range as OmokCtrl, so both
 * stay in step. Start and restart results wipe the board, placement results and calls add stones,
 * danger calls light marks, and a successful item use takes stones back.
 */
using UnityEngine;

using System.Collections.Generic;


/// <summary>
/// The board: one cell per coordinate -7..7 on both axes, each with a black and a white stone and
/// two danger marks. Stones follow the local server's results; a click asks it for a placement.
/// </summary>
public class OmokPanUI : UI
{
	private class Cell
	{
		public GameObject m_pContainer;
		public GameObject m_pBlack;
		public GameObject m_pWhite;
		public GameObject m_pDanger;
		public GameObject m_pDangerUndo;
		/// <summary>
		/// NUM_OF_CAMP marks an empty cell. PutStone checks this field, not the sprites.
		/// </summary>
		public define.eCamp m_eCamp = define.eCamp.NUM_OF_CAMP;
	}

	private const int HALF = 7;
	private const int LINE = HALF * 2 + 1;
	/// <summary>
	/// This is the spacing in the board's local units. Cell (x, y) sits at (x * 40, y * 40), so
	/// (-7, -7) is at (-280, -280) and the board is centred on Board's origin.
	/// </summary>
	private const float CELL_SIZE = 40.0f;

	private GameObject m_pBoard;
	private GameObject m_pCellSrc;
	private Cell[] m_tCell = new Cell[LINE * LINE];
	/// <summary>
	/// Indices of the stones on the board, in the order they were placed.
	/// </summary>
	private List<int> m_tHistory = new List<int>();

	public OmokPanUI(uidefine.eUIID eID, GameObject pContainer, ClientFw pFW, int iVisibleLayer, int iUnVisibleLayer) : base(eID, pContainer, pFW, iVisibleLayer, iUnVisibleLayer)
	{
		m_pBoard	= Find.FindChildObject(pContainer, "Board");
		m_pCellSrc	= Find.FindChildObject(pContainer, "Cell");

		// Numbered as the local server numbers them: (y + 7) * 15 + (x + 7).
		m_pCellSrc.SetActive(true);
		for (int i = 0; i < m_tCell.Length; ++i)
		{
			// For example, i = 16 gives x = 16 % 15 - 7 = -6 and y = 16 / 15 - 7 = -6.
			int iX = i % LINE - HALF;
			int iY = i / LINE - HALF;

			GameObject pObj = pFW.GetCloneObject(m_pBoard, m_pCellSrc);
			pObj.name = "c_" + iX + "_" + iY;
			pObj.transform.localPosition = new Vector3(iX * CELL_SIZE, iY * CELL_SIZE, 0);

			Cell pCell = new Cell();
			pCell.m_pContainer	= pObj;
			pCell.m_pBlack		= Find.FindChildObject(pObj, "Black");
			pCell.m_pWhite		= Find.FindChildObject(pObj, "White");
			pCell.m_pDanger		= Find.FindChildObject(pObj, "Danger");
			pCell.m_pDangerUndo	= Find.FindChildObject(pObj, "DangerUndo");
			m_tCell[i] = pCell;
		}
		m_pCellSrc.SetActive(false);

		// Hides every stone and mark on the new clones and empties the history.
		Clear();
	}

	public override void Reset()
	{
		Clear();
	}

	//--------------------------------------------------
	// 내부
	//--------------------------------------------------
	private int GetIndex(int iX, int iY)
	{
		// For example, (0, 0) gives 7 * 15 + 7 = 112, the centre cell.
		return (iY + HALF) * LINE + (iX + HALF);
	}

	private void SetStone(int iIndex, define.eCamp ec)
	{
		Cell pCell = m_tCell[iIndex];
		pCell.m_eCamp = ec;
		// NUM_OF_CAMP turns off both sprites.
		pCell.m_pBlack.SetActive(ec == define.eCamp.BLACK);
		pCell.m_pWhite.SetActive(ec == define.eCamp.WHITE);
	}

	private void ClearMarks()
	{
		for (int i = 0; i < m_tCell.Length; ++i)
		{
			m_tCell[i].m_pDanger.SetActive(false);
			m_tCell[i].m_pDangerUndo.SetActive(false);
		}
	}

	private void Clear()
	{
		for (int i = 0; i < m_tCell.Length; ++i)
		{
			SetStone(i, define.eCamp.NUM_OF_CAMP);
		}
		m_tHistory.Clear();
		ClearMarks();
	}

	/// <summary>
	/// A stone already shown on that cell is not placed again, so a placement reported twice
	/// sounds once.
	/// </summary>
	private void PutStone(define.eCamp ec, int iX, int iY)
	{
		int iIndex = GetIndex(iX, iY);
		// When the index is off the array or the cell already holds a stone, nothing changes and
		// no sound plays.
		if (iIndex < 0 || iIndex >= m_tCell.Length || m_tCell[iIndex].m_eCamp != define.eCamp.NUM_OF_CAMP)
		{
			return;
		}

		// Each new stone clears every danger mark, so a mark shows only until the next placement.
		ClearMarks();
		SetStone(iIndex, ec);
		m_tHistory.Add(iIndex);
		GetFramework().PlayEffectSound(SoundCtrl.eEffect.DROP_ROCK);
	}

	/// <summary>
	/// Takes back the camp's last stone and every stone placed after it.
	/// </summary>
	private void Undo(define.eCamp ec)
	{
		// Take the history B, W, B, W and an undo for B. iLast is 2, so the last two stones are
		// cleared and the first two stay.
		int iLast = m_tHistory.FindLastIndex(delegate(int i) { return m_tCell[i].m_eCamp == ec; });
		if (iLast < 0)
		{
			return;
		}

		for (int i = iLast; i < m_tHistory.Count; ++i)
		{
			SetStone(m_tHistory[i], define.eCamp.NUM_OF_CAMP);
		}
		m_tHistory.RemoveRange(iLast, m_tHistory.Count - iLast);
		ClearMarks();
	}

	//--------------------------------------------------
	public override void UpdateContents()
	{
	}

	public override void OnClick(GameObject over)
	{
		ClientFw pFW	= GetFramework();
		User pUser		= pFW.GetUser();

		// Clicks count only while User reports a game in play and the turn is the user's.
		if (!pUser.IsGaming() || pUser.GetCurrSq() != pUser.GetCamp())
		{
			return;
		}

		for (int i = 0; i < m_tCell.Length; ++i)
		{
			if (m_tCell[i].m_pContainer == over)
			{
				request_pawn_position_c_v pSend = request_pawn_position_c_v.GetInstance();
				pSend.m_ec	= pUser.GetCamp();
				// Turns the index back into coordinates, the reverse of GetIndex.
				pSend.m_iX	= i % LINE - HALF;
				pSend.m_iY	= i / LINE - HALF;
				// Nothing is drawn yet. The stone appears when a successful
				// RESULT_PAWN_POSITION_V_C comes back.
				pFW.Send_request_pawn_position_c_v(pSend);
				break;
			}
		}
	}

	public override void OnUpdateMsg(byte bGroup, byte bMsg, Protocol pMsg)
	{
		if ((protocol_def.eGroup)bGroup != protocol_def.eGroup.CV_MSG)
		{
			return;
		}

		switch ((protocol_def.eCV_Msg)bMsg)
		{
			case protocol_def.eCV_Msg.RESULT_GAME_START_V_C:
			case protocol_def.eCV_Msg.RESULT_GAME_RESTART_V_C:
				Clear();
				break;

			case protocol_def.eCV_Msg.RESULT_PAWN_POSITION_V_C:
			{
				result_pawn_position_v_c pSrc = pMsg as result_pawn_position_v_c;
				if (pSrc.m_ePacketMsg == define.eResultMsg.SUCCESS)
				{
					PutStone(pSrc.m_ec, pSrc.m_iX, pSrc.m_iY);
				}
			}
			break;

			case protocol_def.eCV_Msg.CALL_PAWN_POSITION_V_C:
			{
				call_pawn_position_v_c pSrc = pMsg as call_pawn_position_v_c;
				// A call has no result code, so the stone is placed without a check. If the same
				// placement comes again, PutStone ignores it.
				PutStone(pSrc.m_ec, pSrc.m_iX, pSrc.m_iY);
			}
			break;

			case protocol_def.eCV_Msg.CALL_DANGERUS_AI_PAWN_POSITION_V_C:
			{
				call_dangerus_ai_pawn_position_v_c pSrc = pMsg as call_dangerus_ai_pawn_position_v_c;
				for (int i = 0; i < pSrc.m_iSize; ++i)
				{
					// The indices are used as they come, in the same numbering as GetIndex.
					Cell pCell = m_tCell[(int)pSrc.m_tPawnIndex[i]];
					// Each call lights one kind of mark on all of its cells, chosen by eUseUndo.
					if (pSrc.m_eUseUndo == call_dangerus_ai_pawn_position_v_c.eUseUndo.YES)
					{
						pCell.m_pDangerUndo.SetActive(true);
					}
					else
					{
						pCell.m_pDanger.SetActive(true);
					}
				}
			}
			break;

			case protocol_def.eCV_Msg.RESULT_ITEM_USE_V_C:
			{
				result_item_use_v_c pSrc = pMsg as result_item_use_v_c;
				if (pSrc.m_ePacketMsg == define.eResultMsg.SUCCESS)
				{
					// Takes back the stones of the camp named in the reply, the same range that
					// OmokCtrl.Undo removes.
					Undo(pSrc.m_eCmp);
				}
			}
			break;
		}
	}

	protected override void OnUpdate(float dt)
	{
	}

	public override void SetVisibleStart(bool Is)
	{
		// The board shows and hides at once, without a slide.
		SetVisible(Is);
	}
}
