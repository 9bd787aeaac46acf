/*
 * Decodes local client-view messages and applies most of them straight to framework state: UI
 * visibility and refresh, the User's item count, win/lose/tie records, mode, camp, turn count and
 * accumulated seconds, plus end-of-game and greeting message boxes. Only group CV_MSG is handled;
 * any other group or unlisted message returns null. Result objects come from each type's
 * GetInstance rather than new, and the object returned is the one whose fields were just set, so
 * callers read the decoded values from it.
 */
using UnityEngine;
using System;

public class RecvFromLocal
{
	/// <summary>
	/// Framework handle used to reach UI panels, the User, text tables, sounds and message boxes.
	/// </summary>
	ClientFw	m_pFW;

	public RecvFromLocal(ClientFw pFW) 
	{
		m_pFW = pFW;
	}
	
	/// <summary>
	/// Reads in each case must match the writer's field order; most cases read every field before
	/// checking the result code, so a failing message still has its whole layout consumed, except
	/// RESULT_ENTRY_V_C, whose count and records are read only on success.
	/// </summary>
	public Protocol OnRecv(byte bGroup, byte bMsg, PacketReader pReader)
	{
        protocol_def.eGroup eGroup = (protocol_def.eGroup ) bGroup;

        // 적용대상 그룹을 검색
        switch (eGroup)
        {
            case protocol_def.eGroup.CV_MSG:
                {
                    // 컨텐츠 프로토콜 대상입니다.
                    switch( (protocol_def.eCV_Msg) bMsg )
                    {
                        #region NETMSGSET eCV_Msg 의 메시지 세팅
                        case protocol_def.eCV_Msg.RESULT_UI_VISIBLE_V_C:
                            {
                                // A nonzero visibility byte means show: 1 or 255 both call
                                // SetVisibleStart(true), and only 0 calls SetVisibleStart(false).
                                result_ui_visible_v_c pRst = result_ui_visible_v_c.GetInstance();
                                pRst.m_ePacketMsg = (define.eResultMsg)pReader.ReadInt();
                                pRst.m_eId = (uidefine.eUIID)pReader.ReadInt();
                                pRst.m_bVisible = pReader.ReadByte();
                                
                                if (pRst.m_ePacketMsg == define.eResultMsg.SUCCESS)
                                {
                                    // A missing panel is skipped silently and the result is still
                                    // returned. CutInputUI counts shows and hides in a shared
                                    // counter, so two shows and one hide leave it visible, while
                                    // DataRevingUI and LoadingUI follow the latest message.
                                    UI pUI = m_pFW.GetUI(pRst.m_eId);
                                    if(pUI != null)
                                    {
                                        pUI.SetVisibleStart(pRst.m_bVisible == 0 ? false : true);
                                    }
                                }

                                return pRst;
                            }
                        case protocol_def.eCV_Msg.RESULT_UI_UPDATECONTENTS_V_C:
                            {
                                result_ui_updatecontents_v_c pRst = result_ui_updatecontents_v_c.GetInstance();
                                pRst.m_ePacketMsg = (define.eResultMsg)pReader.ReadInt();
                                pRst.m_eId = (uidefine.eUIID)pReader.ReadInt();

                                if (pRst.m_ePacketMsg == define.eResultMsg.SUCCESS)
                                {
                                    UI pUI = m_pFW.GetUI(pRst.m_eId);
                                    if (pUI != null)
                                    {
                                        // For the three panel classes in this document
                                        // UpdateContents is empty, so this message changes nothing
                                        // on them.
                                        pUI.UpdateContents();
                                    }
                                }

                                return pRst;
                            }
                        case protocol_def.eCV_Msg.RESULT_INVEN_ITEMS_V_C:
                            {
                                result_inven_items_v_c pRst = result_inven_items_v_c.GetInstance();
                                pRst.m_ePacketMsg = (define.eResultMsg)pReader.ReadInt();
                                pRst.m_iNewItemCount = pReader.ReadInt();
                                pRst.m_iPrevItemCount = pReader.ReadInt();

                                if (pRst.m_ePacketMsg == define.eResultMsg.SUCCESS)
                                {
                                    // These User updates assume GetUser returns a User; only the
                                    // UI lookups above check for null.
                                    User pUser = m_pFW.GetUser();
                                    // The stored item count is the sum of both fields, for example
                                    // 3 new plus 5 previous gives 8.
                                    pUser.SetItemCount(pRst.m_iNewItemCount + pRst.m_iPrevItemCount);
                                    Debug.Log("RecvFromLocal.result_inven_items_v_c.msg");
                                }

                                return pRst;
                            }
                        case protocol_def.eCV_Msg.CALL_INVEN_ITEMS_V_C:
                            {
                                call_inven_items_v_c pRst = call_inven_items_v_c.GetInstance();
                                pRst.m_iNewItemCount = pReader.ReadInt();
                                pRst.m_iPrevItemCount = pReader.ReadInt();

                                // This call carries no result code, so it always overwrites the
                                // item count with the sum.
                                User pUser = m_pFW.GetUser();
                                pUser.SetItemCount(pRst.m_iNewItemCount + pRst.m_iPrevItemCount);

                                return pRst;
                            }
                        case protocol_def.eCV_Msg.RESULT_ITEM_USE_V_C:
                            {
                                result_item_use_v_c pRst = result_item_use_v_c.GetInstance();
                                pRst.m_ePacketMsg = (define.eResultMsg)pReader.ReadInt();
                                pRst.m_eCmp = (define.eCamp)pReader.ReadInt();

                                // The camp is only decoded; no User state changes here.
                                return pRst;
                            }
                        case protocol_def.eCV_Msg.RESULT_ENTRY_V_C:
                            {
                                result_entry_v_c pRst = result_entry_v_c.GetInstance();
                                pRst.m_ePacketMsg = (define.eResultMsg)pReader.ReadInt();
                                
                                if(pRst.m_ePacketMsg == define.eResultMsg.SUCCESS)
                                {
                                    // The count and records are read only on success, so on
                                    // failure reading stops after the result code.
                                    pRst.m_iCount = pReader.ReadInt();
                                    for (int i = 0; i < pRst.m_iCount; ++i )
                                    {
                                        // m_tElem only grows: if it already holds more elements
                                        // than m_iCount, the extra ones stay untouched. Example: a
                                        // list of 1 and a count of 3 adds two new Elem objects
                                        // before filling indexes 0 to 2.
                                        if (i >= pRst.m_tElem.Count)
                                        {
                                            pRst.m_tElem.Add(new result_entry_v_c.Elem());
                                        }
                                        result_entry_v_c.Elem pELem = pRst.m_tElem[i] as result_entry_v_c.Elem;
                                        pELem.m_iWin = pReader.ReadInt();
                                        pELem.m_iLose = pReader.ReadInt();
                                        pELem.m_iTie = pReader.ReadInt();
                                    }
                                    User pMyUser = m_pFW.GetUser();
                                    // Only this message's m_iCount entries are applied, not ones
                                    // left over from an earlier larger message. Index i is cast
                                    // directly to eVs, so element order must follow the eVs enum
                                    // order.
                                    for(int i = 0; i < pRst.m_iCount; ++ i)
                                    {
                                        result_entry_v_c.Elem pEnL = pRst.m_tElem[i] as result_entry_v_c.Elem;
                                        // With m_iCount of 3, indexes 0, 1 and 2 become the first
                                        // three eVs values in enum order.
                                        define.eVs eVs = (define.eVs)i;
                                        pMyUser.SetWinCount(eVs, pEnL.m_iWin);
                                        pMyUser.SetLoseCount(eVs, pEnL.m_iLose);
                                        pMyUser.SetTieCount(eVs, pEnL.m_iTie);
                                    }
                                }

                                return pRst;
                            }
                        case protocol_def.eCV_Msg.CALL_ENTRY_V_C:
                            {
                                call_entry_v_c pRst = call_entry_v_c.GetInstance();
                                // Only the records of the one mode named by m_eVs are overwritten;
                                // every other mode keeps its counts.
                                pRst.m_eVs = (define.eVs)pReader.ReadInt();

                                pRst.m_iWin = pReader.ReadInt();
                                pRst.m_iLose = pReader.ReadInt();
                                pRst.m_iTie = pReader.ReadInt();

                                User pMyUser = m_pFW.GetUser();
                                pMyUser.SetWinCount(pRst.m_eVs, pRst.m_iWin);
                                pMyUser.SetLoseCount(pRst.m_eVs, pRst.m_iLose);
                                pMyUser.SetTieCount(pRst.m_eVs, pRst.m_iTie);


                                return pRst;
                            }
                        case protocol_def.eCV_Msg.RESULT_CURR_VS_V_C:
                            {
                                // Same layout as RESULT_CHANGE_VS_V_C below, and both end by
                                // storing the decoded mode on the User.
                                result_curr_vs_v_c pRst = result_curr_vs_v_c.GetInstance();
                                pRst.m_ePacketMsg = (define.eResultMsg)pReader.ReadInt();
                                pRst.m_eVs = (define.eVs)pReader.ReadInt();
                                User pMyUser = m_pFW.GetUser();
                                pMyUser.SetVs(pRst.m_eVs);

                                return pRst;
                            }
                        case protocol_def.eCV_Msg.RESULT_CHANGE_VS_V_C:
                            {
                                result_change_vs_v_c pRst = result_change_vs_v_c.GetInstance();
                                pRst.m_ePacketMsg = (define.eResultMsg)pReader.ReadInt();
                                pRst.m_eVs = (define.eVs)pReader.ReadInt();

                                User pMyUser = m_pFW.GetUser();
                                pMyUser.SetVs(pRst.m_eVs);

                                return pRst;
                            }
                        case protocol_def.eCV_Msg.RESULT_VS_INFO_V_C:
                            {
                                result_vs_info_v_c pRst = result_vs_info_v_c.GetInstance();
                                pRst.m_ePacketMsg = (define.eResultMsg)pReader.ReadInt();
                                pRst.m_eVs = (define.eVs)pReader.ReadInt();

                                // The mode here is only decoded; the User is left unchanged.
                                return pRst;
                            }
                        case protocol_def.eCV_Msg.RESULT_GAME_START_V_C:
                            {
                                result_game_start_v_c pRst = result_game_start_v_c.GetInstance();
                                pRst.m_ePacketMsg = (define.eResultMsg)pReader.ReadInt();
                                pRst.m_eUserCmp = (define.eCamp)pReader.ReadInt();
                                pRst.m_eFirstCmp = (define.eCamp)pReader.ReadInt();

                                // A successful start puts the User in a fresh game: turn count 0,
                                // the User's camp, the first-moving camp as current, and the
                                // gaming flag on.
                                if (pRst.m_ePacketMsg == define.eResultMsg.SUCCESS)
                                {
                                    User pUser = m_pFW.GetUser();
                                    pUser.SetTurnCount(0);
                                    pUser.SetCamp(pRst.m_eUserCmp);
                                    // CALL_CURR_SQ_CAMP_V_C below overwrites this current camp
                                    // whenever it arrives.
                                    pUser.SetCurrSq(pRst.m_eFirstCmp);
                                    pUser.SetGaming(true);
                                }

                                return pRst;
                            }
                        case protocol_def.eCV_Msg.RESULT_GAME_RESTART_V_C:
                            {
                                // Handled exactly like RESULT_GAME_START_V_C, so a restart also
                                // resets the turn count to 0.
                                result_game_restart_v_c pRst = result_game_restart_v_c.GetInstance();
                                pRst.m_ePacketMsg = (define.eResultMsg)pReader.ReadInt();
                                pRst.m_eUserCmp = (define.eCamp)pReader.ReadInt();
                                pRst.m_eFirstCmp = (define.eCamp)pReader.ReadInt();

                                if (pRst.m_ePacketMsg == define.eResultMsg.SUCCESS)
                                {
                                    User pUser = m_pFW.GetUser();
                                    pUser.SetTurnCount(0);
                                    pUser.SetCamp(pRst.m_eUserCmp);
                                    pUser.SetCurrSq(pRst.m_eFirstCmp);
                                    pUser.SetGaming(true);
                                }

                                return pRst;
                            }
                        case protocol_def.eCV_Msg.CALL_GAME_END_V_C:
                            {
                                call_game_end_v_c pRst = call_game_end_v_c.GetInstance();
                                pRst.m_eVictoryCmp = (define.eCamp)pReader.ReadInt();

                                Text pText = m_pFW.GetText();
                                User pUser = m_pFW.GetUser();
                                // The gaming flag is cleared before the outcome is shown, for
                                // wins, draws and losses alike.
                                pUser.SetGaming(false);

                                // The User's own camp is compared first; NUM_OF_CAMP as the victor
                                // means a draw, shown with the draw text but the LOSE sound, and
                                // any other camp means defeat.
                                if (pUser.GetCamp() == pRst.m_eVictoryCmp)
                                {
                                    m_pFW.PlayEffectSound(SoundCtrl.eEffect.WIN);
                                    m_pFW.ShowOneBtnMessageBox(pText.m_Text.YOU_ARE_VICTORY, null);
                                }
                                else if(pRst.m_eVictoryCmp == define.eCamp.NUM_OF_CAMP)
                                {
									m_pFW.PlayEffectSound(SoundCtrl.eEffect.LOSE);
									m_pFW.ShowOneBtnMessageBox(pText.m_Text.YOU_ARE_DRAW, null);
								}
								else
								{
									m_pFW.PlayEffectSound(SoundCtrl.eEffect.LOSE);
									m_pFW.ShowOneBtnMessageBox(pText.m_Text.YOU_ARE_DEFEATE, null);
								}
                                
                                return pRst;
                            }
                        case protocol_def.eCV_Msg.RESULT_FORCE_GAME_ESCAPE_V_C:
                            {
                                result_force_game_escape_v_c pRst = result_force_game_escape_v_c.GetInstance();
                                pRst.m_ePacketMsg = (define.eResultMsg)pReader.ReadInt();

                                // Only the result code is decoded; the gaming flag and turn count
                                // stay as they were.
                                return pRst;
                            }
                        case protocol_def.eCV_Msg.CALL_DANGERUS_AI_PAWN_POSITION_V_C:
                            {
                                call_dangerus_ai_pawn_position_v_c pRst = call_dangerus_ai_pawn_position_v_c.GetInstance();
                                pRst.m_eUseUndo = (call_dangerus_ai_pawn_position_v_c.eUseUndo) pReader.ReadInt();
                                pRst.m_iSize = pReader.ReadInt();
                                // The list is cleared before filling so indexes from an earlier
                                // message don't linger; m_iSize ints follow, and a size of 0 or
                                // less leaves it empty.
                                pRst.m_tPawnIndex.Clear();

                                for (int i = 0; i < pRst.m_iSize; ++i )
                                {
                                    pRst.m_tPawnIndex.Add(pReader.ReadInt());
                                }

                                return pRst;
                            }
                        case protocol_def.eCV_Msg.RESULT_PAWN_POSITION_V_C:
                            {
                                // Camp and coordinates are decoded for the caller; only the turn
                                // count is updated here.
                                result_pawn_position_v_c pRst = result_pawn_position_v_c.GetInstance();
                                pRst.m_ePacketMsg = (define.eResultMsg)pReader.ReadInt();
                                pRst.m_ec = (define.eCamp)pReader.ReadInt();
                                pRst.m_iX = pReader.ReadInt();
                                pRst.m_iY = pReader.ReadInt();

                                if(pRst.m_ePacketMsg == define.eResultMsg.SUCCESS)
                                {
                                    User pUser = m_pFW.GetUser();
                                    // Each successful placement adds one turn, so after a start
                                    // and three successful placements the count is 3.
                                    pUser.SetTurnCount(pUser.GetTurnCount() + 1);
                                }

                                return pRst;
                            }
                        case protocol_def.eCV_Msg.CALL_PAWN_POSITION_V_C:
                            {
                                call_pawn_position_v_c pRst = call_pawn_position_v_c.GetInstance();
       
                                // This call only decodes camp and coordinates; unlike
                                // RESULT_PAWN_POSITION_V_C it doesn't advance the turn count.
                                pRst.m_ec = (define.eCamp)pReader.ReadInt();
                                pRst.m_iX = pReader.ReadInt();
                                pRst.m_iY = pReader.ReadInt();
 
                                return pRst;
                            }
                        case protocol_def.eCV_Msg.CALL_CURR_SQ_CAMP_V_C:
                            {
                                call_curr_sq_camp_v_c pRst = call_curr_sq_camp_v_c.GetInstance();
                                pRst.m_ec = (define.eCamp)pReader.ReadInt();


                                    // The current camp is overwritten with no result code to
                                    // check.
                                    User pUser = m_pFW.GetUser();
                                    pUser.SetCurrSq(pRst.m_ec);

                                return pRst;
                            }
                        case protocol_def.eCV_Msg.CALL_CURR_DROPCOUNT_V_C:
                            {
                                call_curr_dropcount_v_c pRst = call_curr_dropcount_v_c.GetInstance();
                                // The drop count is only decoded; no User setter is called for it,
                                // unlike the accumulated seconds below.
                                pRst.m_iDropCount = pReader.ReadInt();
                                return pRst;
                            }
                        case protocol_def.eCV_Msg.CALL_CURR_ACCUMSEC_V_C:
                            {
                                call_curr_accumsec_v_c pRst = call_curr_accumsec_v_c.GetInstance();
                                pRst.m_iAccumSec = pReader.ReadInt();
                                {
                                    User pUser = m_pFW.GetUser();
                                    // The received seconds replace the stored value rather than
                                    // adding to it.
                                    pUser.SetAccumSec(pRst.m_iAccumSec);
                                }

                                return pRst;
                            }
                        case protocol_def.eCV_Msg.CALL_NOTICE_V_C:
                            {
                                call_notice_v_c pRst = call_notice_v_c.GetInstance();
                                pRst.m_eNotice = (call_notice_v_c.eNotice)pReader.ReadInt();
                                // Only GREETINGS has an effect, a one-button message box; NO_ITEM,
                                // LACK_ITEM, ITEM_UP and any unlisted value do nothing, and the
                                // result is returned either way.
                                switch(pRst.m_eNotice)
                                {
                                    case call_notice_v_c.eNotice.NO_ITEM:
                                        {
                                            
                                        }
                                        break;
                                    case call_notice_v_c.eNotice.LACK_ITEM:
                                        {
                                            
                                        }
                                        break;
                                    case call_notice_v_c.eNotice.GREETINGS:
                                        {
                                            Text pText = m_pFW.GetText();
                                            m_pFW.ShowOneBtnMessageBox(pText.m_Text.GREETINGS, null);
                                        }
                                        break;
                                    case call_notice_v_c.eNotice.ITEM_UP:
                                        {
                                        }
                                        break;
                                }
                                return pRst;
                            }
                        #endregion
                        // Unlisted content messages fall out of both switches to the final null,
                        // with no error log, unlike Recv.
                        default:
                            break;
                    }
                }
                break;
        }

		return null;
	}
}
