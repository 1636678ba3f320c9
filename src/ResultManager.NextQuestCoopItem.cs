/*
 * Runs the result screen's states for going on to the next quest with a cooperator, for viewing a
 * cooperator's card and confirming the quest start, and for the stamina item list and its dialogs.
 * Each state is an _InitState, _UpdateState and _ExitState trio. Init methods load or animate a
 * prefab, Update methods poll animations and button taps and call _ChangeState, and Exit methods
 * destroy what was loaded. Screens hand off through m_NextPageState: it is set before an Out state
 * starts, read when the out animation ends, and reset to eSTATE_NONE. Network states poll
 * AppNetworkManager flags and clear them with ResetValue.
 */
using UnityEngine;
using JsonFx.Json;

public partial class ResultManager : MonoBehaviour
{
    //================================================================================
	//================================================================================
    
    private void _UpdateStateNextQuestOut()
    {
        _UpdateHeaderStatus();

        // Nothing moves on until the next-quest panel's out animation has finished playing.
        if ( m_NextQuestTop.animation.isPlaying == false )
        {
            // With no pending page, m_NextScene decides the route. In this file it is set only
            // after a quest start succeeds, so a set scene leads to the fade out and an unset one
            // falls back to the item list.
            if ( m_NextPageState == EResultState.eSTATE_NONE )
            {
				if( m_NextScene != null )
				{
                	_ChangeState( EResultState.eSTATE_FADE_OUT_WAIT );
				}			
				else
				{
					_ChangeState( EResultState.eSTATE_ITEM_LIST_IN );
				}
            }
            else
            {
                // A pending page, such as eSTATE_NEXT_QUEST_COOP_IN stored after the cooperator
                // request, takes priority over both defaults.
                _ChangeState( m_NextPageState );
            }
        }
    }
	
	//================================================================================
	private void _InitStateNextQuestImpossibleIn()
	{
        // ダイアログの配置
		Transform topParent = GameObject.Find( POPUP_PANEL_NAME ).transform;
		// Loads the not-enough-stamina dialog under the popup panel. m_NextQuestImpossibleTop
		// holds it until _ExitStateNextQuestImpossibleOut destroys it.
		m_NextQuestImpossibleTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/result_dialog_need_stamina", topParent );
	}
	private void _ExitStateNextQuestImpossibleIn()
	{
	}
	private void _UpdateStateNextQuestImpossibleIn()
	{
		// No in-animation is awaited, so the dialog starts taking input on the next state at once.
		_ChangeState( EResultState.eSTATE_NEXT_QUEST_IMPOSSIBLE );
	}
	
	//================================================================================
	private void _InitStateNextQuestImpossible()
	{
	}
	private void _ExitStateNextQuestImpossible()
	{
	}
	private void _UpdateStateNextQuestImpossible()
	{
		// ボタン取得
		CommonButton yesButton = m_NextQuestImpossibleTop.transform.Find ("yes_btn").GetComponent<CommonButton>();
		
		// The button is looked up by name on each poll. Its tap flag is cleared before the state
		// change so the same tap is not handled twice.
		if ( yesButton.isTap )
		{
			yesButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide", false );
	        _ChangeState( EResultState.eSTATE_NEXT_QUEST_IMPOSSIBLE_OUT );
		}
	}
	
	//================================================================================
	private void _InitStateNextQuestImpossibleOut()
	{
	}
	private void _ExitStateNextQuestImpossibleOut()
    {
        Destroy( m_NextQuestImpossibleTop );
        m_NextQuestImpossibleTop = null;
	}
	private void _UpdateStateNextQuestImpossibleOut()
	{
		// Goes straight back to eSTATE_NEXT_QUEST rather than through m_NextPageState.
		_ChangeState( EResultState.eSTATE_NEXT_QUEST );
	}
	
	//================================================================================
	private void _InitStateNextQuestNetworkWait()
	{
        // Clears flags left by any earlier call, so _UpdateStateNextQuestNetworkWait reacts only
        // to this request's result.
        AppNetworkManager.Instance().ResetValue();
        
        // Normal or event is judged from the area of the quest just played, while the stage id
        // sent is that of the next quest.
        int areaId = DataManager.Instance().questManager.questData.databaseArea.areaId;
        
        if ( QuestData.IsNormalQuestArea( areaId ) == true )
        {
            AppNetworkManager.Instance().RequestXmlQuestCoop( m_ResultData.nextQuestData.databaseStage.stageId );
        }
        else	// イベント
        {
            AppNetworkManager.Instance().RequestXmlEventQuestCoop( m_ResultData.nextQuestData.databaseStage.stageId );
        }
	}
	private void _ExitStateNextQuestNetworkWait()
	{
	}
	/// <summary>
	/// Polls the cooperator-list request. While neither nextSequenceOK nor nextSequenceNG is set,
	/// it stays in this state.
	/// </summary>
	private void _UpdateStateNextQuestNetworkWait()
	{
        // 正常に進行できるときは、次のステートへ
    	if ( AppNetworkManager.Instance().nextSequenceOK == true )
    	{
    	    // Flags are reset before leaving so the next network state does not see this success.
    	    AppNetworkManager.Instance().ResetValue();
    	    
        	// Stores the cooperator screen as the pending page. _UpdateStateNextQuestOut jumps to
        	// it once the next-quest panel has animated out.
        	m_NextPageState = EResultState.eSTATE_NEXT_QUEST_COOP_IN;
        	_ChangeState( EResultState.eSTATE_NEXT_QUEST_OUT );
        }
		else if ( AppNetworkManager.Instance().nextSequenceNG == true )
        {
            AppNetworkManager.Instance().ResetValue();

            // スタミナ不足チェック
            _ChangeState( EResultState.eSTATE_NEXT_QUEST );
        }
	}
	
	//================================================================================
	private void _InitStateNextQuestNetworkError()
	{
	}
	
	private void _ExitStateNextQuestNetworkError()
	{
	}
	
	private void _UpdateStateNextQuestNetworkError()
	{
		// Moves straight back to eSTATE_NEXT_QUEST and shows nothing of its own.
		_ChangeState( EResultState.eSTATE_NEXT_QUEST );
	}
	
	//================================================================================
    private void _InitStateNextQuestCoopIn()
    {
		// ボタン配置
		Transform buttonParent = GameObject.Find( NORMAL_PANEL_NAME ).transform;
    	// The cooperator list prefab goes under the normal panel. The same field later holds the
    	// card detail panel, which loads into it only after _ExitStateNextQuestCoopOut has nulled
    	// it.
    	m_NextQuestCoopTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/menu/quest/quest_select_cooperator", buttonParent );
    	m_NextQuestCoopTop.animation.Play( TOP_IN_ANIM );
    	
    	// MakeCoopList fills the freshly loaded prefab, so it must run after AssetLoadObject.
    	// m_CoopSelect then answers the selection checks in _UpdateStateNextQuestCoop.
    	m_CoopSelect.MakeCoopList( m_NextQuestCoopTop );
    }
	private void _ExitStateNextQuestCoopIn()
	{
	}
    private void _UpdateStateNextQuestCoopIn()
    {
    	// Input is polled only after the in animation has finished.
    	if ( !m_NextQuestCoopTop.animation.isPlaying )
    	{
			_ChangeState( EResultState.eSTATE_NEXT_QUEST_COOP );
    	}
    }

	//================================================================================
	private void _InitStateNextQuestCoop()
	{
		CameraMask.Instance().CameraMaskAllOn();
	}
	private void _ExitStateNextQuestCoop()
	{
	}
	private void _UpdateStateNextQuestCoop()
	{
		// 戻るボタンチェック
		CommonButton backButton = m_NextQuestCoopTop.transform.Find ("back_btn").GetComponent<CommonButton>();
		// The device back key counts the same as the on-screen back button, and ResetTap runs in
		// either case.
		if ( backButton.isTap || Utility.PushBackButton() )
		{
			backButton.ResetTap();
            SoundCommon.PlaySound( "sound_sys_cancel", false );

			// Back leads to the next-quest screen after the list animates out.
			m_NextPageState = EResultState.eSTATE_NEXT_QUEST_IN;
			_ChangeState( EResultState.eSTATE_NEXT_QUEST_COOP_OUT );
		}
		// 選択確認
		else if ( m_CoopSelect.IsSelectedCoop() )
		{
            SoundCommon.PlaySound( "sound_sys_decide", false );
            // m_CoopSelect is passed to MenuPageQuest.InitConfirmDialog when the confirm dialog
            // opens, so its cooperator data is set first.
            m_CoopSelect.SetCoopData();
			// The list is not animated out. m_OldPageState records that a back tap on the confirm
			// dialog returns straight to this still-loaded list.
			m_OldPageState = EResultState.eSTATE_NEXT_QUEST_COOP;
			_ChangeState( EResultState.eSTATE_COOP_CONFIRM_IN );
		}
		// カード詳細
		else if( m_CoopSelect.IsSelectedCoopCard() )
		{
            SoundCommon.PlaySound( "sound_sys_decide", false );
            // The chosen card is copied into m_SelectedCardData, which _InitStateCoopCardDetailIn
            // shows after the list has been destroyed.
            m_SelectedCardData = m_CoopSelect.selectedCardData;
			m_NextPageState = EResultState.eSTATE_COOP_CARD_DETAIL_IN;
			_ChangeState( EResultState.eSTATE_NEXT_QUEST_COOP_OUT );
		}
		// 当たり判定サイズ更新処理
		else
		{
			// When nothing was tapped in this update, the touch areas of the list entries are
			// refreshed.
			m_CoopSelect.UpdateColliderPos();
		}
	}

	//================================================================================
    private void _InitStateNextQuestCoopOut()
    {
    	m_NextQuestCoopTop.animation.Play( TOP_OUT_ANIM );
    }
	private void _ExitStateNextQuestCoopOut()
	{
    	// The pending page is cleared only after _UpdateStateNextQuestCoopOut has passed its value
    	// to _ChangeState; the argument is read before the call.
    	m_NextPageState = EResultState.eSTATE_NONE;
        // Nulling the field lets _InitStateCoopCardDetailIn see it as empty and load the detail
        // panel into it.
        Destroy( m_NextQuestCoopTop );
        m_NextQuestCoopTop = null;
	}
    private void _UpdateStateNextQuestCoopOut()
    {
    	if ( !m_NextQuestCoopTop.animation.isPlaying )
    	{
    		_ChangeState( m_NextPageState );
    	}
    }

	//================================================================================
	// カード詳細
	//================================================================================
	private void _InitStateCoopCardDetailIn()
	{
		// カード情報取得
		if( m_NextQuestCoopTop == null )
		{
			// With the field empty, an existing object named DETAIL_OBJECT_NAME is reused before
			// anything new is loaded.
			m_NextQuestCoopTop = GameObject.Find(  DETAIL_OBJECT_NAME );
			if( m_NextQuestCoopTop == null )
			{
				// Otherwise the card detail prefab is loaded under the result UI root's first
				// child, three levels down. It is given DETAIL_OBJECT_NAME so a later search finds
				// it.
				m_NextQuestCoopTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/menu/common/card_detail", GameObject.Find ("result_UI Root (2D)").transform.GetChild(0).GetChild(0).GetChild(0), DETAIL_OBJECT_NAME );
			}	
		}
		
		// Shows m_SelectedCardData with the button types passed here. The scroll panel's left and
		// right buttons are then polled in _UpdateStateCoopCardDetail.
		MenuCardDetail.ShowCardDetail( m_SelectedCardData, 
									     MenuCardDetail.EButtonType.eTYPE_BACK,
									     MenuCardDetail.EButtonType.eTYPE_NONE,			// 進化
									     MenuCardDetail.EButtonType.eTYPE_CALL,			// 召喚
									     null );
		
		// カードの表示
		m_NextQuestCoopTop.animation.Play( TOP_IN_ANIM );
	}

	//================================================================================
	// カード詳細
	//================================================================================
	private void _ExitStateCoopCardDetailIn()
	{
	}
	
	//================================================================================
	// カード詳細
	//================================================================================
	private void _UpdateStateCoopCardDetailIn()
	{
		if ( m_NextQuestCoopTop.animation.isPlaying == false )
		{
			_ChangeState( EResultState.eSTATE_COOP_CARD_DETAIL );
		}
	}

	//================================================================================
	// カード詳細
	//================================================================================
	private void _InitStateCoopCardDetail()
	{
		// All camera masks are switched on on entry, as for the cooperator list.
		CameraMask.Instance().CameraMaskAllOn();
	}

	//================================================================================
	// カード詳細
	//================================================================================
	private void _ExitStateCoopCardDetail()
	{
	}
	
	//================================================================================
	// カード詳細
	//================================================================================
	private void _UpdateStateCoopCardDetail()
	{
		// 戻るボタンチェック
		CommonButton backButton = m_NextQuestCoopTop.transform.Find ("back_btn").GetComponent<CommonButton>();
		
		// Back and the left scroll button both return to the cooperator list.
		// eSTATE_NEXT_QUEST_COOP_IN rebuilds that list from scratch after this panel is destroyed.
		if ( backButton.isTap || Utility.PushBackButton() )
		{
			backButton.ResetTap();
            SoundCommon.PlaySound( "sound_sys_cancel", false );
			
			m_NextPageState = EResultState.eSTATE_NEXT_QUEST_COOP_IN;
			_ChangeState( EResultState.eSTATE_COOP_CARD_DETAIL_OUT );
		}
		else
		{
			// 戻るボタン
			CommonButton leftButton = m_NextQuestCoopTop.transform.Find ("scroll_panel/left_btn").GetComponent<CommonButton>();
			if ( leftButton.isTap )
			{
				leftButton.ResetTap();
            	SoundCommon.PlaySound( "sound_sys_cancel", false );
				
				m_NextPageState = EResultState.eSTATE_NEXT_QUEST_COOP_IN;
				_ChangeState( EResultState.eSTATE_COOP_CARD_DETAIL_OUT );
			}
			else
			{
				// 進むボタン
				CommonButton rightButton = m_NextQuestCoopTop.transform.Find ("scroll_panel/right_btn").GetComponent<CommonButton>();
				// The right button skips the list and goes straight to the start confirmation.
				if ( rightButton.isTap )
				{
					rightButton.ResetTap();
            		SoundCommon.PlaySound( "sound_sys_decide", false );
            		m_CoopSelect.SetCoopData();
					// Recording this state makes back on the confirm dialog return to the detail
					// panel. The panel stays loaded because no out state runs on this path.
					m_OldPageState = EResultState.eSTATE_COOP_CARD_DETAIL;
					_ChangeState( EResultState.eSTATE_COOP_CONFIRM_IN );
				}
			}
		}
	}

	//================================================================================
	// カード詳細
	//================================================================================
    private void _InitStateCoopCardDetailOut()
    {
    	m_NextQuestCoopTop.animation.Play( TOP_OUT_ANIM );
    }

	//================================================================================
	// カード詳細
	//================================================================================
	private void _ExitStateCoopCardDetailOut()
    {
    	// As in _ExitStateNextQuestCoopOut, the target was read before this reset. The panel is
    	// destroyed so eSTATE_NEXT_QUEST_COOP_IN can load the list afresh.
    	m_NextPageState = EResultState.eSTATE_NONE;
        Destroy( m_NextQuestCoopTop );
        m_NextQuestCoopTop = null;
	}

	//================================================================================
	// カード詳細
	//================================================================================
    private void _UpdateStateCoopCardDetailOut()
    {
    	if ( !m_NextQuestCoopTop.animation.isPlaying )
    	{
    		_ChangeState( m_NextPageState );
    	}
    }

	//================================================================================
	// 確認ダイアログ
	//================================================================================
    private void _InitStateCoopConfirmIn()
    {
    	// ダイアログの配置
    	m_QuestStartConfirm = MenuUtility.OpenDialog(  "quest/quest_start_confirm", string.Empty, string.Empty, POPUP_PANEL_NAME );
    	// InitConfirmDialog fills the dialog from m_CoopSelect. card_table is kept in m_TopTrans
    	// because the page-change states animate it.
    	MenuPageQuest.InitConfirmDialog( m_QuestStartConfirm, m_CoopSelect );
   		m_TopTrans = m_QuestStartConfirm.transform.FindChild( "card_table" );
   		// The 2D camera layer mask is turned off once the dialog is placed. The list and card
   		// detail states switch all masks on when they are entered.
   		CameraMask.Instance().CameraMaskOff( CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D );
   	}

	//================================================================================
	// 確認ダイアログ
	//================================================================================
    private void _ExitStateCoopConfirmIn()
    {
    }

	//================================================================================
	// 確認ダイアログ
	//================================================================================
	private void _UpdateStateCoopConfirmIn()
	{
        if ( m_QuestStartConfirm.animation.isPlaying == false )
        {
            _ChangeState( EResultState.eSTATE_COOP_CONFIRM );
        }
    }

	//================================================================================
	// 確認ダイアログ
	//================================================================================
    private void _InitStateCoopConfirm()
    {
    }

	//================================================================================
	// 確認ダイアログ
	//================================================================================
	private void _ExitStateCoopConfirm()
	{
    }

	//================================================================================
	// 確認ダイアログ
	//================================================================================
	private void _UpdateStateCoopConfirm()
	{
		// 戻るボタンチェック
		CommonButton backButton = m_QuestStartConfirm.transform.FindChild( "back_btn" ).GetComponent<CommonButton>();

		// Back returns to whichever state opened the dialog, the cooperator list or the card
		// detail panel, as stored in m_OldPageState.
		if ( backButton.isTap || Utility.PushBackButton() )
		{
			backButton.ResetTap();
            SoundCommon.PlaySound( "sound_sys_cancel", false );
			m_NextPageState = m_OldPageState;
			_ChangeState( EResultState.eSTATE_COOP_CONFIRM_OUT );
		}
		else
		{
			// はいボタンチェック
			CommonButton okButton = m_QuestStartConfirm.transform.FindChild( "ok_btn" ).GetComponent<CommonButton>();
			if ( okButton.isTap )
			{
				okButton.ResetTap();
                
                // デッキが完成しているか
                DeckData deckData = DataManager.Instance().deckDataManager.GetSelectedDeckData();
                // Only a complete selected deck lets the quest start. Otherwise an error sound
                // plays and the dialog stays open with no state change.
                if ( deckData.IsComplete() == true )
                {
                    SoundCommon.PlaySound( "sound_sys_decide", false );
                    // The cooperator's card is set on the selected deck before the start request
                    // is sent.
                    DataManager.Instance().deckDataManager.SetSelectedDeck( m_CoopSelect.selectedCardData );

                    // The dialog is not closed. After a start error,
                    // eSTATE_NEXT_QUEST_COOP_NETWORK_ERROR returns to eSTATE_COOP_CONFIRM and
                    // finds it still loaded.
                    _ChangeState( EResultState.eSTATE_NEXT_QUEST_COOP_NETWORK_WAIT );
                }
                else
                {
                    SoundCommon.PlaySound( "sound_sys_error", false );
                }
			}
			else
			{
				// プリセットチェック
				CommonButton nextButton = m_QuestStartConfirm.transform.FindChild( "btn_table/next_btn" ).GetComponent<CommonButton>();
				if( nextButton.isTap )
				{
					nextButton.ResetTap();
             		// When GoNextPage returns false, only the tap is cleared and the state does
             		// not change.
             		if( DataManager.Instance().deckDataManager.GoNextPage() )
             		{
            			SoundCommon.PlaySound( "sound_sys_decide", false );
						// m_IsGoNextPage chooses the card_table animations in both page-change
						// states. eSTATE_COOP_CONFIRM is the state they return to.
						m_IsGoNextPage = true;
						m_NextPageState = EResultState.eSTATE_COOP_CONFIRM;
						_ChangeState( EResultState.eSTATE_CHANGE_PAGE_IN );
					}
				}
				else
				{
					// 1つ前のプリセット
					CommonButton prevButton = m_QuestStartConfirm.transform.FindChild( "btn_table/prev_btn" ).GetComponent<CommonButton>();
					if( prevButton.isTap )
					{
						prevButton.ResetTap();
             			if( DataManager.Instance().deckDataManager.GoPrevPage() )
             			{
            				SoundCommon.PlaySound( "sound_sys_decide", false );
							// Same path as the next button, with the direction flag set to false.
							m_IsGoNextPage = false;
							m_NextPageState = EResultState.eSTATE_COOP_CONFIRM;
							_ChangeState( EResultState.eSTATE_CHANGE_PAGE_IN );
						}
					}
					else
					{
						// プリセット変更
						FlickObject flickObj = m_QuestStartConfirm.transform.FindChild( "card_table" ).GetComponent<FlickObject>();
						// A left flick moves to the next page and a right flick to the previous
						// one, matching the next and previous buttons.
						if( flickObj.flickDir != FlickObject.EFlickDirType.eTYPE_NONE )
						{
							if( flickObj.flickDir == FlickObject.EFlickDirType.eTYPE_LEFT )
							{
                                if( DataManager.Instance().deckDataManager.GoNextPage() )
                                {
                                    SoundCommon.PlaySound( "sound_sys_decide", false );
    								m_IsGoNextPage = true;
									m_NextPageState = EResultState.eSTATE_COOP_CONFIRM;
									_ChangeState( EResultState.eSTATE_CHANGE_PAGE_IN );
								}
							}
							else if( flickObj.flickDir == FlickObject.EFlickDirType.eTYPE_RIGHT )
							{
								if( DataManager.Instance().deckDataManager.GoPrevPage() )
                                {
                                    SoundCommon.PlaySound( "sound_sys_decide", false );
									m_IsGoNextPage = false;
									m_NextPageState = EResultState.eSTATE_COOP_CONFIRM;
									_ChangeState( EResultState.eSTATE_CHANGE_PAGE_IN );
								}
							}
							
							// The flick is cleared whether or not the page changed, so each flick
							// is acted on only once.
							flickObj.ResetFlickDir();
						}
					}
				}
			}
		}
	}

	//================================================================================
	// 確認ダイアログ
	//================================================================================
    private void _InitStateCoopConfirmOut()
    {
    	// CloseDialog is called on entry, but the object stays until _ExitStateCoopConfirmOut
    	// destroys it, so _UpdateStateCoopConfirmOut can still poll its animation.
    	MenuUtility.CloseDialog( m_QuestStartConfirm, string.Empty );
    }

	//================================================================================
	// 確認ダイアログ
	//================================================================================
	private void _ExitStateCoopConfirmOut()
    {
        Destroy( m_QuestStartConfirm );
        m_QuestStartConfirm = null;
    	m_NextPageState = EResultState.eSTATE_NONE;
	}

	//================================================================================
	// 確認ダイアログ
	//================================================================================
    private void _UpdateStateCoopConfirmOut()
    {
    	if ( !m_QuestStartConfirm.animation.isPlaying )
    	{
    		_ChangeState( m_NextPageState );
    	}
    }

	//================================================================================
	// 「次のページから」「前のページから」
	//================================================================================
	private void _InitStateChangePageIn()
	{
		// くるくる
		if( m_IsGoNextPage )
		{
			// The leaving animation follows m_IsGoNextPage. _InitStateChangePageOut then plays the
			// entering one from the opposite side: FROM_RIGHT after TO_LEFT, and FROM_LEFT after
			// TO_RIGHT.
			m_TopTrans.gameObject.animation.Play( TO_LEFT_ANIM_NAME );
		}
		else
		{
			m_TopTrans.gameObject.animation.Play( TO_RIGHT_ANIM_NAME );
		}				
	}

	//================================================================================
	// 「次のページから」「前のページから」
	//================================================================================
	private void _ExitStateChangePageIn()
	{
	}

	//================================================================================
	// 「次のページから」「前のページから」
	//================================================================================
	private void _UpdateStateChangePageIn()
	{
		if( !m_TopTrans.gameObject.animation.isPlaying )
		{
			_ChangeState( EResultState.eSTATE_CHANGE_PAGE );
		}
	}

	//================================================================================
	// 「次のページから」「前のページから」
	//================================================================================
	private void _InitStateChangePage()
	{
	}

	//================================================================================
	// 「次のページから」「前のページから」
	//================================================================================
	private void _ExitStateChangePage()
	{
	}

	//================================================================================
	// 「次のページから」「前のページから」
	//================================================================================
	private void _UpdateStateChangePage()
	{
		// The dialog contents are switched to the new page between the two animations, and the
		// state moves on in the same update.
		MenuPageQuest.UpdateConfirmDialog( m_QuestStartConfirm, m_CoopSelect );
        _ChangeState( EResultState.eSTATE_CHANGE_PAGE_OUT );
	}

	//================================================================================
	// 「次のページから」「前のページから」
	//================================================================================
	private void _InitStateChangePageOut()
	{
		// くるくる
		if( m_IsGoNextPage )
		{
			m_TopTrans.gameObject.animation.Play( FROM_RIGHT_ANIM_NAME );
		}
		else
		{
			m_TopTrans.gameObject.animation.Play( FROM_LEFT_ANIM_NAME );
		}		
	}

	//================================================================================
	// 「次のページから」「前のページから」
	//================================================================================
	private void _ExitStateChangePageOut()
	{
    	// Only clears the pending page. The dialog and m_TopTrans stay in use by
    	// eSTATE_COOP_CONFIRM.
    	m_NextPageState = EResultState.eSTATE_NONE;
	}

	//================================================================================
	// 「次のページから」「前のページから」
	//================================================================================
	private void _UpdateStateChangePageOut()
	{
		if( !m_TopTrans.gameObject.animation.isPlaying )
		{
			// Returns to eSTATE_COOP_CONFIRM, the value stored by every page change in this file.
			_ChangeState( m_NextPageState );
		}
	}

	//================================================================================
	private void _InitStateNextQuestCoopNetworkWait()
	{
        // Unlike the cooperator-list request, normal or event is judged here from the next quest's
        // own area.
        bool isNormal = QuestData.IsNormalQuestArea( m_ResultData.nextQuestData.databaseArea.areaId );
        if ( isNormal == true )
        {
            // Sends the next stage id and the chosen cooperator's coop_id. The third argument is 1
            // on both paths.
            AppNetworkManager.Instance().RequestXmlQuestStart( m_ResultData.nextQuestData.databaseStage.stageId, 
                                                               m_CoopSelect.coopInfoSelect.coop_id,
                                                               1 );
        }
        else
        {
            AppNetworkManager.Instance().RequestXmlEventQuestStart( m_ResultData.nextQuestData.databaseStage.stageId, 
                                                                    m_CoopSelect.coopInfoSelect.coop_id, 
                                                                    1 );
        }
	}
	private void _ExitStateNextQuestCoopNetworkWait()
	{
	}
	private void _UpdateStateNextQuestCoopNetworkWait()
	{
        // 正常に進行できるときは、次のステートへ
        if ( AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_QUEST_START ) ||
             AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_EVENT_QUEST_START ) )
    	{
    		if ( AppNetworkManager.Instance().nextSequenceOK == true )
    		{
    	    	AppNetworkManager.Instance().ResetValue();
	        	// m_NextScene is set before the stamina countdown. eSTATE_FADE_OUT_WAIT follows
	        	// once the countdown ends.
	        	m_NextScene = "coinsaga";
                _ChangeState( EResultState.eSTATE_NEXT_QUEST_STAMINA );
            }
			else if ( AppNetworkManager.Instance().nextSequenceNG == true )
            {
            	AppNetworkManager.Instance().ResetValue();

            	// エラーダイアログを表示
				_ChangeState( EResultState.eSTATE_NEXT_QUEST_COOP_NETWORK_ERROR );
            }
        }
    }

	//================================================================================
	private void _InitStateNextQuestCoopNetworkError()
	{
	}
	
	private void _ExitStateNextQuestCoopNetworkError()
	{
	}
	
	private void _UpdateStateNextQuestCoopNetworkError()
	{
		// 確認画面へ戻る
		_ChangeState( EResultState.eSTATE_COOP_CONFIRM );
	}

	//================================================================================
	private void _InitStateNextQuestStamina()
	{
        // The stamina cost is read from the next stage's data.
        m_ResultData.needStamina = m_ResultData.nextQuestData.databaseStage.stamina;

        // The wait per stamina point is the whole wait divided by the cost, so multiplying back
        // gives about STAMINA_BAR_WAIT update steps whatever the cost. With a cost of 10 and a
        // wait of 60, the per-point wait is 6 and staminaBar starts at 60.
        m_ResultData.staminaBarWaitTime = STAMINA_BAR_WAIT / m_ResultData.needStamina;
        m_ResultData.staminaBar  = Mathf.FloorToInt( m_ResultData.needStamina * m_ResultData.staminaBarWaitTime );
	}
	private void _ExitStateNextQuestStamina()
	{
	}
	private void _UpdateStateNextQuestStamina()
	{
		_UpdateHeaderStatus();

        // needStamina doubles as the done flag. It keeps the cost while staminaBar counts down by
        // one per update, and is zeroed when the count reaches 0, so the update after that fades
        // out.
        if ( m_ResultData.needStamina <= 0 )
        {
            _ChangeState( EResultState.eSTATE_FADE_OUT_WAIT );
        }
		else
        {
            m_ResultData.staminaBar--;

            if ( m_ResultData.staminaBar == 0 )
            {
                m_ResultData.needStamina = 0;
            }
        }
	}

	//================================================================================
    private void _InitStateItemListIn()
    {
		Transform topParent = GameObject.Find( NORMAL_PANEL_NAME ).transform;
        
        // The item list prefab is loaded and animated in each time this state is entered, and it
        // is destroyed in _ExitStateItemListOut.
        m_ItemListTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/result_item", topParent );
    	m_ItemListTop.animation.Play( TOP_IN_ANIM );

        //========================================
        // 持っているアイテムを調べる
        
        ItemData itemData = DataManager.Instance().playerData.itemData;
        
        // 初期化
        for ( int i = 0; i < m_ResultData.haveItemTypeArray.Length; i++ )
        {
            // Clearing first matters because the list is rebuilt on every entry, such as after
            // back from the use dialog. Stale entries would otherwise still be counted by
            // _UpdateStateItemList.
            m_ResultData.haveItemTypeArray[ i ] = ItemData.EItemType.eITEM_TYPE_NONE;
        }
        
        // 再取得
        int haveItemCount = 0;
        // Item type values 0 to 24 are walked in order. Each is kept if it appears in
        // DISP_ITEM_LIST and the player owns at least one, so the list follows type value order,
        // not list order. With DISP_ITEM_LIST holding types 5 and 2, both owned, the array becomes
        // 2, then 5.
        for ( int itemType = 0; itemType < 25; itemType++ )
        {
            for ( int i = 0; i < DISP_ITEM_LIST.Length; i++ )
            {
                if ( itemType == (int)DISP_ITEM_LIST[ i ] )
                {
                    if ( itemData.GetItemNum( (ItemData.EItemType)itemType ) > 0 )
                    {
                        // haveItemTypeArray is filled from index 0 without gaps. It must have room
                        // for every shown type the player owns.
                        m_ResultData.haveItemTypeArray[ haveItemCount ] = DISP_ITEM_LIST[ i ];
                        haveItemCount++;
                    }
                    
                    // The break stops at the first match, so a type listed twice in DISP_ITEM_LIST
                    // is still added only once.
                    break;
                }
            }
        }
        
        //========================================
        // 表示数情報更新

        UIGrid uiGrid = m_ItemListTop.transform.Find( "scroll_panel/scroll_grid" ).GetComponent<UIGrid>();
        
        // table_00 in the prefab is the row template.
        Transform originalTable = uiGrid.transform.Find( "table_00" );

        // With no owned items, the template row is destroyed so the grid shows no empty row.
        if ( haveItemCount > 0 )
        {
            Transform[] tableArray = new Transform[ haveItemCount ];

            for ( int i = 0; i < haveItemCount; i++ )
            {
                // テーブル設定
                if ( i == 0 )
                {
                    // Row 0 reuses the template. Later rows are copies named with two digits, such
                    // as table_03 for i = 3, which are the names _UpdateStateItemList looks up.
                    tableArray[ i ] = originalTable;
                }
                else
                {
                    tableArray[ i ] = GameLoader.Instance().LoadObject( originalTable.gameObject, uiGrid.transform, string.Format( "table_{0:D2}", i) ).transform;
                }
                
                // タイトル
                UILabel titleLabel = tableArray[ i ].Find( "text_title" ).GetComponent<UILabel>();
                titleLabel.text = TextData.GetTextByID( ItemData.GetTitleTextID( (int)m_ResultData.haveItemTypeArray[ i ] ) );

                // 所持数
                UILabel itemNumLabel = tableArray[ i ].Find( "text_count_num" ).GetComponent<UILabel>();
                // The count is followed by the text from TEXT_ID_ITEM_COUNT.
                itemNumLabel.text = itemData.GetItemNum( m_ResultData.haveItemTypeArray[ i ] ).ToString() + TextData.GetTextByID( TEXT_ID_ITEM_COUNT );

                // 説明
                UILabel infoLabel1 = tableArray[ i ].Find( "text_report1" ).GetComponent<UILabel>();
                infoLabel1.text = TextData.GetTextByID( ItemData.GetInfoTextID( (int)m_ResultData.haveItemTypeArray[ i ] ) );
                UILabel infoLabel2 = tableArray[ i ].Find( "text_report2" ).GetComponent<UILabel>();
                // The second description line is always blanked.
                infoLabel2.text = string.Empty;
            }
        }
        else
        {
            // データ無し
            Destroy( originalTable.gameObject );
        }

        // リポジション
        uiGrid.Reposition();
    }
	private void _ExitStateItemListIn()
	{
	}
	private void _UpdateStateItemListIn()
	{
		_UpdateHeaderStatus();

        if ( m_ItemListTop.animation.isPlaying == false )
        {
            _ChangeState( EResultState.eSTATE_ITEM_LIST );
        }
	}
	
	//================================================================================
	private void _InitStateItemList()
	{
	}
	private void _ExitStateItemList()
	{
	}
	private void _UpdateStateItemList()
	{
		_UpdateHeaderStatus();

        // 戻るボタン
		CommonButton backButton = m_ItemListTop.transform.Find ("back_btn").GetComponent<CommonButton>();
		// Back goes to the next-quest screen once the list has animated out.
		if ( backButton.isTap || Utility.PushBackButton() )
		{
			backButton.ResetTap();
            SoundCommon.PlaySound( "sound_sys_cancel", false );

			m_NextPageState = EResultState.eSTATE_NEXT_QUEST_IN;
			_ChangeState( EResultState.eSTATE_ITEM_LIST_OUT );
		}
        else
        {
            // ショップボタン
		    CommonButton shopButton = m_ItemListTop.transform.Find("table_btn/itemshop_btn").GetComponent<CommonButton>();
		    if (shopButton.isTap)
		    {
			    shopButton.ResetTap();
			    SoundCommon.PlaySound("sound_sys_decide", false);

                // Shop data is fetched over the network only while m_ResultData.itemShopInfo is
                // null. Once it is set, the shop list opens directly.
                if(m_ResultData.itemShopInfo == null)
                {
                    m_NextPageState = EResultState.eSTATE_SHOP_LIST_NETWORK_WAIT;
                }
                else
                {
				    m_NextPageState = EResultState.eSTATE_SHOP_LIST_IN;
                }
				_ChangeState(EResultState.eSTATE_ITEM_LIST_OUT);
		    }
            else
            {
                // 表示数取得
                int haveItemCount = 0;
                // Counting non-NONE entries gives the row count because _InitStateItemListIn packs
                // them from index 0. With a count of zero and noItemFirst still true, the no-item
                // dialog opens over the list, which stays loaded.
                for ( int i = 0; i < m_ResultData.haveItemTypeArray.Length; i++ )
                {
                    if ( m_ResultData.haveItemTypeArray[ i ] != ItemData.EItemType.eITEM_TYPE_NONE )
                    {
                        haveItemCount++;
                    }
                }
                
                // 表示数分検査をまわす
                if ( haveItemCount > 0 )
                {
                    // 使用ボタンチェック
                    Transform table = m_ItemListTop.transform.Find( "scroll_panel/scroll_grid" );
                    
                    for ( int i = 0; i < haveItemCount; i++ )
                    {
                        // Rows are found by the same two-digit names they were given when built.
                        Transform tableTrans = table.Find( string.Format( "table_{0:D2}", i ) );
                        
                        CommonButton useButton = tableTrans.Find( "use_btn" ).GetComponent<CommonButton>();

                        if ( useButton.isTap )
                        {
                            useButton.ResetTap();
                            SoundCommon.PlaySound( "sound_sys_decide", false );
                            
                            // The tapped row's type is stored for the use dialog's texts and for
                            // the states that follow.
                            m_ResultData.useItemType = m_ResultData.haveItemTypeArray[ i ];

                            // 使用できるかどうか
                            PlayerData playerData = DataManager.Instance().playerData;

                            // スタミナが満タンでなければ
                            if ( playerData.stamina < playerData.staminaMax )
                            {
                                // Only a player below staminaMax is offered the use dialog. At
                                // full stamina the stamina-full dialog opens instead, in both
                                // cases after the list animates out.
                                m_NextPageState = EResultState.eSTATE_ITEM_USE_CONFIRM_IN;
				                _ChangeState( EResultState.eSTATE_ITEM_LIST_OUT );
                            }
                            else
                            {
                                // スタミナ回復出来ないダイアログ
                                m_NextPageState = EResultState.eSTATE_ITEM_USE_IMPOSSIBLE_IN;
				                _ChangeState( EResultState.eSTATE_ITEM_LIST_OUT );
                            }
                            // Only the first tapped row, in row order, is handled in one update.
                            break;
                        }
                    }
                }
                else if ( m_ResultData.noItemFirst == true )
                {
                    // アイテム持っていないダイアログ
                    _ChangeState( EResultState.eSTATE_ITEM_USE_NO_ITEM_IN );
                }
            }
        }
	}
	
	//================================================================================
    private void _InitStateItemListOut()
    {
    	m_ItemListTop.animation.Play( TOP_OUT_ANIM );
    }
	private void _ExitStateItemListOut()
	{
        // Destroys the list so the next entry to eSTATE_ITEM_LIST_IN rebuilds it from current item
        // counts.
        Destroy( m_ItemListTop );
        m_ItemListTop = null;
    	m_NextPageState = EResultState.eSTATE_NONE;
	}
    private void _UpdateStateItemListOut()
    {
		_UpdateHeaderStatus();
		
        if ( !m_ItemListTop.animation.isPlaying )
        {
            // An empty pending page defaults to the next-quest screen.
            if ( m_NextPageState == EResultState.eSTATE_NONE )
            {
                m_NextPageState = EResultState.eSTATE_NEXT_QUEST_IN;
            }
    		
    		_ChangeState( m_NextPageState );
            m_NextPageState = EResultState.eSTATE_NONE;
        }
    }
	
	//================================================================================
	private void _InitStateItemUseConfirmIn()
	{
		Transform topParent = GameObject.Find( POPUP_PANEL_NAME ).transform;
		// The dialog's title and text come from m_ResultData.useItemType, set when the use button
		// was tapped.
		m_ItemUseConfirmTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/result_dialog_use_item1", topParent );
        
        // テキスト
        // タイトル
        UILabel titleLabel = m_ItemUseConfirmTop.transform.Find( "text_title" ).GetComponent<UILabel>();
        titleLabel.text = TextData.GetTextByID( ItemData.GetTitleTextID( (int)m_ResultData.useItemType ) );
        
        // 説明
        UILabel infoLabel = m_ItemUseConfirmTop.transform.Find( "text_contents" ).GetComponent<UILabel>();
        infoLabel.text = TextData.GetTextByID( ItemData.GetInfoTextID( (int)m_ResultData.useItemType ) );
	}
	private void _ExitStateItemUseConfirmIn()
	{
	}
	private void _UpdateStateItemUseConfirmIn()
	{
		_ChangeState( EResultState.eSTATE_ITEM_USE_CONFIRM );
	}
	
	//================================================================================
	private void _InitStateItemUseConfirm()
	{
	}
	private void _ExitStateItemUseConfirm()
	{
	}
	private void _UpdateStateItemUseConfirm()
	{
		// 戻るボタンチェック
		CommonButton backButton = m_ItemUseConfirmTop.transform.Find ("back_btn").GetComponent<CommonButton>();
		
		if ( backButton.isTap || Utility.PushBackButton() )
		{
			backButton.ResetTap();
            SoundCommon.PlaySound( "sound_sys_cancel", false );
			// Back returns to eSTATE_ITEM_LIST_IN, which rebuilds the list from scratch.
			m_NextPageState = EResultState.eSTATE_ITEM_LIST_IN;
			_ChangeState( EResultState.eSTATE_ITEM_USE_CONFIRM_OUT );
		}
		else
		{
			// はいボタンチェック
			CommonButton okButton = m_ItemUseConfirmTop.transform.Find ("ok_btn").GetComponent<CommonButton>();
			if ( okButton.isTap )
			{
				okButton.ResetTap();
                SoundCommon.PlaySound( "sound_sys_decide", false );
				// Yes hands the item use over to eSTATE_ITEM_NETWORK_WAIT.
				m_NextPageState = EResultState.eSTATE_ITEM_NETWORK_WAIT;
				_ChangeState( EResultState.eSTATE_ITEM_USE_CONFIRM_OUT );
			}
		}
	}
	
	//================================================================================
	private void _InitStateItemUseConfirmOut()
	{
	}
	private void _ExitStateItemUseConfirmOut()
    {
        Destroy( m_ItemUseConfirmTop );
        m_ItemUseConfirmTop = null;
	}
	private void _UpdateStateItemUseConfirmOut()
	{
        // This out state has no animation, so the pending page is entered in the same update and
        // then cleared.
        _ChangeState( m_NextPageState );
    	m_NextPageState = EResultState.eSTATE_NONE;
	}
	
	//================================================================================
	private void _InitStateItemUseImpossibleIn()
	{
		Transform topParent = GameObject.Find( POPUP_PANEL_NAME ).transform;
		// Opened only when the player's stamina is already at staminaMax.
		m_ItemUseImpossibleTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/result_dialog_stamina_full", topParent );
	}
	private void _ExitStateItemUseImpossibleIn()
	{
	}
	private void _UpdateStateItemUseImpossibleIn()
	{
		_ChangeState( EResultState.eSTATE_ITEM_USE_IMPOSSIBLE );
	}
	
	//================================================================================
	private void _InitStateItemUseImpossible()
	{
	}
	private void _ExitStateItemUseImpossible()
	{
	}
	private void _UpdateStateItemUseImpossible()
	{
		// ボタン取得
		CommonButton okButton = m_ItemUseImpossibleTop.transform.Find ("ok_btn").GetComponent<CommonButton>();
		
		// Only the OK button is checked here; the device back key is not polled.
		if ( okButton.isTap )
		{
			okButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide", false );
			m_NextPageState = EResultState.eSTATE_ITEM_LIST_IN;
	        _ChangeState( EResultState.eSTATE_ITEM_USE_IMPOSSIBLE_OUT );
		}
	}
	
	//================================================================================
	private void _InitStateItemUseImpossibleOut()
	{
	}
	private void _ExitStateItemUseImpossibleOut()
    {
        Destroy( m_ItemUseImpossibleTop );
        m_ItemUseImpossibleTop = null;
	}
	private void _UpdateStateItemUseImpossibleOut()
	{
        _ChangeState( m_NextPageState );
	}
	
	//================================================================================
	private void _InitStateItemUseNoItemIn()
	{
		Transform topParent = GameObject.Find( POPUP_PANEL_NAME ).transform;
		m_ItemUseNoItemTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/result_dialog_no_item", topParent );
		// Unlike the other item dialogs, this one plays IN_ANIM_POPUP_NAME and waits for it to
		// finish.
		m_ItemUseNoItemTop.animation.Play( IN_ANIM_POPUP_NAME );
	}
	private void _ExitStateItemUseNoItemIn()
	{
	}
	private void _UpdateStateItemUseNoItemIn()
	{
        if ( m_ItemUseNoItemTop.animation.isPlaying == false )
        {
            _ChangeState( EResultState.eSTATE_ITEM_USE_NO_ITEM );
        }
	}
	
	//================================================================================
	private void _InitStateItemUseNoItem()
	{
	}
	private void _ExitStateItemUseNoItem()
	{
	}
	private void _UpdateStateItemUseNoItem()
	{
		// ボタン取得
		CommonButton okButton = m_ItemUseNoItemTop.transform.Find ("ok_btn").GetComponent<CommonButton>();
		
		if ( okButton.isTap )
		{
			okButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide", false );

            // Clearing noItemFirst keeps _UpdateStateItemList from opening this dialog again while
            // the list is empty.
            m_ResultData.noItemFirst = false;
			_ChangeState( EResultState.eSTATE_ITEM_USE_NO_ITEM_OUT );
		}
	}
}
