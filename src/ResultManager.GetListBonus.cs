/*
 * Drives the result screen's reward panels as a state machine in which each screen has Init,
 * Update and Exit handlers. An IN state loads a prefab and plays its intro, a waiting state polls
 * its buttons, and an OUT state plays the outro and destroys the prefab in Exit. The card list,
 * completion bonus and event bonus card screens can open a shared card-detail screen: they store
 * the card in m_ResultData.detailCardData and their own IN state in m_OldPageState, so the detail
 * screen can return and rebuild that panel. When no card is chosen, an OUT state's Init picks
 * m_NextPageState from the quest area type and first-clear flags, and its Update switches to it
 * once the outro ends.
 */
using UnityEngine;

/** リザルト画面
 */
public partial class ResultManager : MonoBehaviour
{
	/**********************************
	 * カード獲得状態
	 * 獲得したカードのリストを表示
	 */
	void _InitStateGetListIn()
	{
		// 表示
		Transform NormalPanel = GameObject.Find( NORMAL_PANEL_NAME ).transform;
		// The list prefab is created each time this state is entered, including on return from
		// card detail, because the OUT state destroys it in its Exit handler.
		m_GetListTop		= GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/result_card_multi_detail", NormalPanel );
		m_GetListTop.SetActive( true );

		// The list state later looks up rows by index under scroll_panel/scroll_grid, so this call
		// must produce one row per green and red card ID, with green rows first.
		ResultCardListView.ShowCardList( m_GetListTop, m_ResultData );

		//	アニメーション開始
		m_GetListTop.animation.Play( TOP_IN_ANIM );
	}

	//	カード獲得状態を抜ける.
	void _ExitStateGetListIn()
	{
	}

	//	カード獲得状態.
	void _UpdateStateGetListIn()
	{
	    //	アニメーション中は入力を受けない.
		if( m_GetListTop.animation.isPlaying ) {
			// Returning here keeps this state running frame after frame until the intro animation
			// stops, so no button is polled during it.
			return;
		}
	    // Once the intro has finished, the list moves to the waiting state, where its buttons are
	    // polled.
	    _ChangeState( ResultManager.EResultState.eSTATE_GET_LIST );
	}


	/**********************************
	 * カード獲得状態
	 * 獲得したカードのリストを表示
	 */
	void _InitStateGetList()
	{
		// Clearing the chosen card matters because the OUT state treats a non-null detailCardData
		// as a request for card detail; a card left from an earlier visit would send the OK button
		// there too.
		m_ResultData.detailCardData = null;
	}

	//	カード獲得状態を抜ける.
	void _ExitStateGetList()
	{
	}

	//	カード獲得状態.
	void _UpdateStateGetList()
	{
		// カードのリストの数を取得
		int num = 0;
		// Green and red counts are kept apart because green IDs fill the first rows and red IDs
		// follow, so greenNum later splits a row index between the two arrays; a null array counts
		// as zero cards.
		int greenNum = 0;
		int redNum = 0;
		if( m_ResultData.greenCardIDs != null )
		{
			greenNum = m_ResultData.greenCardIDs.Length;
			num += greenNum;
		}
		if( m_ResultData.redCardIDs != null )
		{
			redNum = m_ResultData.redCardIDs.Length;
			num += redNum;
		}

		for( int i=0; i<num; i++ )
		{
			// Rows are named with a one-based, two-digit index: i = 0 looks up table_01/card_00
			// and i = 11 looks up table_12/card_00. The prefab must contain such a row for every
			// card counted in num.
			CommonButton cardBtn	= m_GetListTop.transform.Find( "scroll_panel/scroll_grid/table_" + ( i+1 ).ToString( "D2" ) + "/card_00" ).GetComponent<CommonButton>();
			// Only the first tapped card in row order is handled in a frame, because the branch
			// returns right after switching state.
			if ( cardBtn.isTap )
			{
				// The tap flag is cleared before leaving so it is not still set when these buttons
				// are polled again.
				cardBtn.ResetTap();
				
				//	決定音.
				SoundCommon.PlaySound( "sound_sys_decide", false );

				// Worked example: with 3 green and 2 red IDs, i = 1 selects greenCardIDs[1], while
				// i = 4 selects redCardIDs[4 - 3], that is redCardIDs[1].
				if( i < greenNum )
				{
					m_ResultData.detailCardData = new CardData();
					// A new CardData is built from the card ID alone and stored where the card
					// detail screen reads it.
					m_ResultData.detailCardData.SetCardData( m_ResultData.greenCardIDs[ i ], -1, 1 );
				}
				else
				{
					m_ResultData.detailCardData = new CardData();
					m_ResultData.detailCardData.SetCardData( m_ResultData.redCardIDs[ i - greenNum ], -1, 1 );
				}

				// Card taps and the OK button leave through the same OUT state; only whether
				// detailCardData is set tells the two apart there.
				_ChangeState( ResultManager.EResultState.eSTATE_GET_LIST_OUT );
				return;
			}
		}
		
		// The OK button leaves with detailCardData still null from Init, so the OUT state goes on
		// to choose the next screen.
		CommonButton okBottun	= m_GetListTop.transform.Find( "ok_btn" ).GetComponent<CommonButton>();
		if ( okBottun.isTap )
		{
			okBottun.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide", false );

			_ChangeState( ResultManager.EResultState.eSTATE_GET_LIST_OUT );
			return;
		}
	}

	
	/**********************************
	 * カード獲得のリスト消去状態
	 * 獲得したカードのリストを消す
	 */
	void _InitStateGetListOut()
	{
		// The next page is decided only when no card was picked; with a card, the Update handler
		// opens card detail and m_NextPageState is not consulted.
		if( m_ResultData.detailCardData == null )
		{
			// 次の画面を決定する
			if(m_ResultData.completeBonusCard != null && m_ResultData.completeBonusCard.Count > 0){
				// A completion bonus comes before every area-specific screen; the completion bonus
				// OUT state then repeats the area logic below to pick what follows it.
				m_NextPageState = ResultManager.EResultState.eSTATE_COMPLETE_BONUS_IN;
			} else {
				QuestManager questManager = DataManager.Instance().questManager;
				// エリアのタイプを取得
				int areaId = questManager.questData.databaseStage.areaId;
				// Day quest areas show the bonus screen only on a first clear and otherwise go
				// straight to the next-quest screen.
				if( QuestData.IsDayQuestArea( areaId ) )
				{
					// 曜日クエストの場合
					if( m_ResultData.isFirstClear )
					{
						m_NextPageState = ResultManager.EResultState.eSTATE_BONUS_IN;
					}
					else
					{
						m_NextPageState = ResultManager.EResultState.eSTATE_NEXT_QUEST_IN;
					}
				}
				else if( QuestData.IsGuerrillaQuestArea( areaId ) )
				{
					// ゲリラクエストの場合
					if( m_ResultData.isFirstClear && m_ResultData.getStoneNum > 0 )
					{
						// ボーナスを表示する
						m_NextPageState = ResultManager.EResultState.eSTATE_BONUS_IN;
					}
					else
					{
						// Guerrilla areas need both a first clear and a positive getStoneNum for
						// the bonus; a first clear that awarded no stones also ends up here.
						m_NextPageState = ResultManager.EResultState.eSTATE_NEXT_QUEST_IN;
					}
				}
				else if( QuestData.IsEventQuestArea( areaId ) )
				{
					// Event areas default to the next-quest screen, then prefer the bonus card
					// over the bonus item. When both exist, the bonus card's OUT state moves on to
					// the item screen afterward.
					m_NextPageState = ResultManager.EResultState.eSTATE_NEXT_QUEST_IN;
					if( m_ResultData.bonusCardData != null )
					{
						m_NextPageState = ResultManager.EResultState.eSTATE_EVENT_BONUS_CARD_IN;
					}
					else if( m_ResultData.bonusItemData != null )
					{
						m_NextPageState = ResultManager.EResultState.eSTATE_EVENT_BONUS_IN;
					}
				}
				else // メインクエストの場合
				{
					// For main quests, the bonus screen is shown on the first clear of a boss
					// quest, or whenever m_ResultTutorial is set, whatever the clear flags are.
					bool bBonus = false;
					if( questManager.IsBossQuest() && m_ResultData.isFirstClear )
					{
						bBonus = true;
					}
	
					// チュートリアル中の場合も、ボーナス画面はで表示する
					if( m_ResultTutorial != null )
					{
						bBonus = true;
					}
	
					if( bBonus )
					{
						m_NextPageState = ResultManager.EResultState.eSTATE_BONUS_IN;
					}
					else
					{
						// スロットのアンロック開放・クリアがある場合
						// スロットのアンロック開放結果を表示はボーナス演出後の表示
						// スロットのアンロック開放結果を表示はガチャ結果ボタンからの表示
						// ※「ガチャ結果」を使わない時は「NextPageState」を見る必要がある
						if( m_SlotUnlockId.Count > 0 )
						{
							// スロットのアンロック開放結果を表示
							m_NextPageState = ResultManager.EResultState.eSTATE_SLOT_UNLOCK_IN;
						}
						// 石レビュー可能な状態？
						else if( _IsReviewStonePhase() )
						{
							// Without a bonus the checks run in a fixed priority: slot unlocks,
							// then the review-stone phase, then _IsAbleGetStone, and only when all
							// fail the next-quest screen. The bonus OUT state applies the same
							// order after the bonus screen.
							m_NextPageState = ResultManager.EResultState.eSTATE_REVIEW_STONE_CONFIRM_IN;
						}
						// 石がもらえるかチェック(通信) & 石プラグを刺しているか？
						else if( _IsAbleGetStone() )
						{
							m_NextPageState = ResultManager.EResultState.eSTATE_REVIEW_STONE_NETWORK_WAIT;
						}
						else
						{
							m_NextPageState = ResultManager.EResultState.eSTATE_NEXT_QUEST_IN;
						}
					}
				}
			}
		}

		//	アニメーション.
		m_GetListTop.animation.Play( TOP_OUT_ANIM );

		// The header leaves together with the list only when heading straight to the next-quest
		// screen; every other next screen keeps the header in place.
		if( m_NextPageState == ResultManager.EResultState.eSTATE_NEXT_QUEST_IN ) {
			//	ヘッダのアニメ.
			m_HeaderAnim.Play( HEADER_OUT_ANIM );
		}
	}
	
	//	カード獲得のリスト消去状態を抜ける.
	void _ExitStateGetListOut()
	{
		// Destroying the list here means every later visit, including a return from card detail,
		// rebuilds it through the IN state.
		Destroy( m_GetListTop );
		m_GetListTop = null;

		// Resetting to eSTATE_NONE clears the choice, so a later OUT state has to compute it
		// afresh.
		m_NextPageState = ResultManager.EResultState.eSTATE_NONE;
	}

	//	カード獲得のリスト消去状態
	void _UpdateStateGetListOut()
	{
	    //	アニメーション中は入力を受けない.
		if( m_GetListTop.animation.isPlaying ) {
			return;
		}

		if( m_ResultData.detailCardData != null )
		{
			// The list IN state is recorded as the return point, so closing card detail reloads
			// the list and plays its intro again.
			m_OldPageState = ResultManager.EResultState.eSTATE_GET_LIST_IN;
			// 次の画面を決定する
			_ChangeState( ResultManager.EResultState.eSTATE_CARD_DETAIL_IN );
		}
		else
		{
			_ChangeState( m_NextPageState );
		}
	}

	
	/**********************************
	 * カード詳細イン状態
	 * カード詳細をあける
	 */
	void _InitStateCardDetailIn()
	{
		// 表示
		Transform NormalPanel = GameObject.Find( NORMAL_PANEL_NAME ).transform;
		// The detail prefab is kept in m_CardDetailTop so the detail states can poll its buttons
		// and destroy it when they finish.
		m_CardDetailTop		= GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/menu/common/card_detail", NormalPanel );

		//カード詳細を画面下部に展開するアニメーション
		m_CardDetailTop.animation.Play( TOP_IN_ANIM );
		
		// Only the middle button type is set to OK, with the other two set to none; the detail
		// update polls scroll_panel/center_btn for that OK button.
		MenuCardDetail.ShowCardDetail( m_ResultData.detailCardData, MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_OK, MenuCardDetail.EButtonType.eTYPE_NONE, null );
	}

	//	カード詳細を抜ける.
	void _ExitStateCardDetailIn()
	{
	}

	//	カード詳細IN状態.
	void _UpdateStateCardDetailIn()
	{
	    //	アニメーション中は入力を受けない.
		if( m_CardDetailTop.animation.isPlaying ) {
			return;
		}
	    _ChangeState( ResultManager.EResultState.eSTATE_CARD_DETAIL );
	}

	/**********************************
	 * カード詳細
	 * カード詳細を表示中
	 */
	void _InitStateCardDetail()
	{
	}

	//	カード詳細を抜ける.
	void _ExitStateCardDetail()
	{
	}

	//	カード詳細
	void _UpdateStateCardDetail()
	{
		// OK and back both close the detail screen and differ only in the sound played; the device
		// back key, read through Utility.PushBackButton, counts as a back tap.
		CommonButton okBottun	= m_CardDetailTop.transform.Find( "scroll_panel/center_btn" ).GetComponent<CommonButton>();
		CommonButton backBottun	= m_CardDetailTop.transform.Find( "back_btn" ).GetComponent<CommonButton>();
		if ( okBottun.isTap )
	  {
			okBottun.ResetTap();
			
			//	決定音.
			SoundCommon.PlaySound( "sound_sys_decide", false );

			_ChangeState( ResultManager.EResultState.eSTATE_CARD_DETAIL_OUT );
			return;
		}
		// キャンセル
		else if ( backBottun.isTap || Utility.PushBackButton() )
		{
			// The back button's tap flag is cleared even when the back key triggered this branch.
			backBottun.ResetTap();
			
			//	キャンセル音.
			SoundCommon.PlaySound( "sound_sys_cancel", false );

			_ChangeState( ResultManager.EResultState.eSTATE_CARD_DETAIL_OUT );
			return;
		}
	}

	//	カード詳細OUT状態.
	void _InitStateCardDetailOut()
	{
		//カード詳細を画面下部に展開するアニメーション
		m_CardDetailTop.animation.Play( TOP_OUT_ANIM );
	}
	
	//	カード詳細を抜ける.
	void _ExitStateCardDetailOut()
	{
		Destroy( m_CardDetailTop );
		m_CardDetailTop = null;
	}

	//	カード詳細OUT状態.
	void _UpdateStateCardDetailOut()
	{
	    //	アニメーション中は入力を受けない.
		if( m_CardDetailTop.animation.isPlaying ) {
			return;
		}
		
	    // The state returns to the saved IN state of the list, completion bonus or event bonus
	    // card screen, which rebuilds its panel; the return point and the chosen card are then
	    // cleared.
	    _ChangeState( m_OldPageState );
		m_OldPageState = ResultManager.EResultState.eSTATE_NONE;
		m_ResultData.detailCardData = null;
	}

	/**********************************
	 * 完走達成イン状態
	 * 完走達成の情報表示
	 */
	void _InitStateCompleteBonusIn()
	{
		// 表示
		Transform normalPanel = GameObject.Find( NORMAL_PANEL_NAME ).transform;
		// The list OUT state enters this screen only when completeBonusCard has at least one
		// entry, and only the first entry is shown here and in card detail.
		m_CompleteBonusTop		= GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/result_otakara_comp", normalPanel );
		m_CompleteBonusTop.animation.Play( TOP_IN_ANIM );
		Transform childTrans = m_CompleteBonusTop.transform.FindChild("card_data");
		// The card image is drawn into the card_data child, which is also the button polled to
		// open card detail.
		m_ResultData.completeBonusCard[0].SetLargeCardImage(childTrans.gameObject);
		MenuUtility.SetText("text", m_ResultData.completeBonusCard[0].databaseCard.cardName, m_CompleteBonusTop);
	}
	
	//	完走達成IN状態を抜ける.
	void _ExitStateCompleteBonusIn()
	{
	}
	
	//	完走達成IN状態.
	void _UpdateStateCompleteBonusIn()
	{
	    //	アニメーション中は入力を受けない.
		if( m_CompleteBonusTop.animation.isPlaying ) {
			return;
		}
	    _ChangeState( ResultManager.EResultState.eSTATE_COMPLETE_BONUS );
	}
	
	/**********************************
	 * 完走達成状態
	 * ボーナス情報を表示中
	 */
	void _InitStateCompleteBonus()
	{
	}
	
	//	完走達成を抜ける.
	void _ExitStateCompleteBonus()
	{
	}
	
	//	ボーナス情報
	void _UpdateStateCompleteBonus()
	{
		CommonButton okBottun	= m_CompleteBonusTop.transform.Find( "ok_btn" ).GetComponent<CommonButton>();
		if ( okBottun.isTap )
		{
			okBottun.ResetTap();
			
			// 決定音.
			SoundCommon.PlaySound( "sound_sys_decide", false );

			_ChangeState( ResultManager.EResultState.eSTATE_COMPLETE_BONUS_OUT );
			return;
		}

		// Tapping the large card stores that same CardData object in detailCardData, so the OUT
		// state opens card detail with it.
		CommonButton cardBottun	= m_CompleteBonusTop.transform.Find( "card_data" ).GetComponent<CommonButton>();
		if ( cardBottun.isTap )
		{
			cardBottun.ResetTap();
			
			// 決定音.
			SoundCommon.PlaySound( "sound_sys_decide", false );

			m_ResultData.detailCardData = m_ResultData.completeBonusCard[ 0 ];
			_ChangeState( ResultManager.EResultState.eSTATE_COMPLETE_BONUS_OUT );
			return;
		}
	}

	
	/**********************************
	 * 完走達成の消去状態
	 * 完走達成の表示を消す
	 */
	void _InitStateCompleteBonusOut()
	{
		// Mirrors the area selection in the list OUT state, minus the completion-bonus check,
		// since that screen has just been shown.
		if( m_ResultData.detailCardData == null )
		{
			// 次の画面を決定する
			QuestManager questManager = DataManager.Instance().questManager;
			// エリアのタイプを取得
			int areaId = questManager.questData.databaseStage.areaId;
			if( QuestData.IsDayQuestArea( areaId ) )
			{
				// 曜日クエストの場合
				if( m_ResultData.isFirstClear )
				{
					m_NextPageState = ResultManager.EResultState.eSTATE_BONUS_IN;
				}
				else
				{
					m_NextPageState = ResultManager.EResultState.eSTATE_NEXT_QUEST_IN;
				}
			}
			else if( QuestData.IsGuerrillaQuestArea( areaId ) )
			{
				// ゲリラクエストの場合
				if( m_ResultData.isFirstClear && m_ResultData.getStoneNum > 0 )
				{
					// ボーナスを表示する
					m_NextPageState = ResultManager.EResultState.eSTATE_BONUS_IN;
				}
				else
				{
					m_NextPageState = ResultManager.EResultState.eSTATE_NEXT_QUEST_IN;
				}
			}
			else if( QuestData.IsEventQuestArea( areaId ) )
			{
				m_NextPageState = ResultManager.EResultState.eSTATE_NEXT_QUEST_IN;
				if( m_ResultData.bonusCardData != null )
				{
					m_NextPageState = ResultManager.EResultState.eSTATE_EVENT_BONUS_CARD_IN;
				}
				else if( m_ResultData.bonusItemData != null )
				{
					m_NextPageState = ResultManager.EResultState.eSTATE_EVENT_BONUS_IN;
				}
			}
			else // メインクエストの場合
			{
				bool bBonus = false;
				if( questManager.IsBossQuest() && m_ResultData.isFirstClear )
				{
					bBonus = true;
				}

				// チュートリアル中の場合も、ボーナス画面はで表示する
				if( m_ResultTutorial != null )
				{
					bBonus = true;
				}

				if( bBonus )
				{
					m_NextPageState = ResultManager.EResultState.eSTATE_BONUS_IN;
				}
				else
				{
					// スロットのアンロック開放・クリアがある場合
					// スロットのアンロック開放結果を表示はボーナス演出後の表示
					// スロットのアンロック開放結果を表示はガチャ結果ボタンからの表示
					// ※「ガチャ結果」を使わない時は「NextPageState」を見る必要がある
					if( m_SlotUnlockId.Count > 0 )
					{
						// スロットのアンロック開放結果を表示
						m_NextPageState = ResultManager.EResultState.eSTATE_SLOT_UNLOCK_IN;
					}
					// 石レビュー可能な状態？
					else if( _IsReviewStonePhase() )
					{
						m_NextPageState = ResultManager.EResultState.eSTATE_REVIEW_STONE_CONFIRM_IN;
					}
					// 石がもらえるかチェック(通信) & 石プラグを刺しているか？
					else if( _IsAbleGetStone() )
					{
						m_NextPageState = ResultManager.EResultState.eSTATE_REVIEW_STONE_NETWORK_WAIT;
					}
					else
					{ 
						m_NextPageState = ResultManager.EResultState.eSTATE_NEXT_QUEST_IN;
					}
				}
			}
		}
		
		//	アニメーション.
		m_CompleteBonusTop.animation.Play( TOP_OUT_ANIM );
	}
	
	//	完走達成の消去状態を抜ける.
	void _ExitStateCompleteBonusOut()
	{
		Destroy( m_CompleteBonusTop );
		m_CompleteBonusTop = null;
		
		// Cleared for the same reason as in the list OUT state, so a stale next page is not
		// reused.
		m_NextPageState = ResultManager.EResultState.eSTATE_NONE;
	}
	
	//	完走達成の消去状態
	void _UpdateStateCompleteBonusOut()
	{
	    //	アニメーション中は入力を受けない.
		if( m_CompleteBonusTop.animation.isPlaying ) {
			return;
		}
		
		if( m_ResultData.detailCardData != null )
		{
			// Returning from card detail shows the completion bonus screen again, not the card
			// list.
			m_OldPageState = ResultManager.EResultState.eSTATE_COMPLETE_BONUS_IN;
			// 次の画面を決定する
			_ChangeState( ResultManager.EResultState.eSTATE_CARD_DETAIL_IN );
		}
		else
		{
			_ChangeState( m_NextPageState );
		}
	}
	
	/**********************************
	 * いわやを倒したイン状態
	 * いわやを倒した情報表示
	 */
	void _InitStateBonusIn()
	{
		// 表示
		Transform normalPanel = GameObject.Find( NORMAL_PANEL_NAME ).transform;
		
		// チュートリアル中か
		if(m_ResultTutorial != null)
		{
			// The tutorial uses its own prefab and writes a fixed stone amount and a title text
			// into it; the normal path loads the boss-defeat prefab as it is.
			m_BonusTop = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/tutorial/tutorial_s36", normalPanel );
			
			MenuUtility.SetText("stone_num1", "+30", m_BonusTop );
			MenuUtility.SetText("text_title", TextData.GetTextByID( 211046 ) , m_BonusTop );
		}
		else
		{
			// 取得している石表示
			m_BonusTop	= GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/result_boss_destroy", normalPanel );
		}
		m_BonusTop.animation.Play( TOP_IN_ANIM );
		// Both prefabs must contain a stone_num2 label, which shows the player's current dia
		// total.
		MenuUtility.SetText("stone_num2", DataManager.Instance().playerData.dia.ToString(), m_BonusTop);
	}

	//	いわやを倒した達成を抜ける.
	void _ExitStateBonusIn()
	{
	}

	//	ボーナスIN状態.
	void _UpdateStateBonusIn()
	{
	    //	アニメーション中は入力を受けない.
		if( m_BonusTop.animation.isPlaying ) {
			return;
		}
	    _ChangeState( ResultManager.EResultState.eSTATE_BONUS );
	}

	/**********************************
	 * ボーナス状態
	 * ボーナス情報を表示中
	 */
	void _InitStateBonus()
	{
	}
	
	//	ボーナス状態を抜ける.
	void _ExitStateBonus()
	{
	}
	
	//	ボーナス情報
	void _UpdateStateBonus()
	{
		CommonButton okBottun	= m_BonusTop.transform.Find( "ok_btn" ).GetComponent<CommonButton>();
		if ( okBottun.isTap )
		{
			okBottun.ResetTap();

			// 決定音.
			SoundCommon.PlaySound( "sound_sys_decide", false );
			_ChangeState( ResultManager.EResultState.eSTATE_BONUS_OUT );
			return;
		}

	}

	
	/**********************************
	 * いわやを倒したの消去状態
	 * ボーナス情報を消す
	 */
	void _InitStateBonusOut()
	{
		//	アニメーション.
		m_BonusTop.animation.Play( TOP_OUT_ANIM );
	}
	
	//	ボーナスの消去状態を抜ける.
	void _ExitStateBonusOut()
	{
		Destroy( m_BonusTop );
		m_BonusTop = null;
	}
	
	//	ボーナスの消去状態
	void _UpdateStateBonusOut()
	{
	    //	アニメーション中は入力を受けない.
		if( m_BonusTop.animation.isPlaying ) {
			return;
		}
		
		// チュートリアル中かつ、スロットのアンロック登場条件がない場合
		if( m_ResultTutorial != null && m_SlotUnlockId.Count == 0 )
		{
			// In the tutorial with no slot unlocks, the result flow ends here: the next scene is
			// set to menu and the screen fades out instead of showing the next-quest screen.
			m_NextScene = "menu";
			_ChangeState(ResultManager.EResultState.eSTATE_FADE_OUT_WAIT);
		}
		else
		{
			// Otherwise the priority matches the list OUT state: slot unlocks, then the
			// review-stone phase, then _IsAbleGetStone, then the next quest. A tutorial that has
			// slot unlocks also lands here and shows them.
			if( m_SlotUnlockId.Count > 0 )
			{
				// スロットのアンロック開放結果を表示
				_ChangeState( ResultManager.EResultState.eSTATE_SLOT_UNLOCK_IN );
				return;
			}
			// 石レビュー可能な状態？
			else if( _IsReviewStonePhase() )
			{
				_ChangeState(ResultManager.EResultState.eSTATE_REVIEW_STONE_CONFIRM_IN);
				return;
			}
			// 石がもらえるかチェック(通信) & 石プラグを刺しているか？
			else if( _IsAbleGetStone() )
			{
				_ChangeState( ResultManager.EResultState.eSTATE_REVIEW_STONE_NETWORK_WAIT );
				return;
			}
			// 次のステージ挑戦に移動
			_ChangeState( ResultManager.EResultState.eSTATE_NEXT_QUEST_IN );
		}
	}

	
	/**********************************
	 * イベント限定カード状態
	 * ボーナスカードを表示
	 */
	void _InitStateEventBonusCardIn()
	{
		// 表示
		Transform normalPanel = GameObject.Find( NORMAL_PANEL_NAME ).transform;
		// The event card screen reuses m_BonusTop with the bonus and event item screens; this
		// works because only one of them is shown at a time and each OUT state destroys and clears
		// it.
		m_BonusTop		= GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/result_event_card", normalPanel );
		m_BonusTop.animation.Play( TOP_IN_ANIM );
		Transform childTrans = m_BonusTop.transform.FindChild( "card_data" );
		// Only the first entry of bonusCardData is shown, so this state needs the array to hold at
		// least one card.
		m_ResultData.bonusCardData[0].SetLargeCardImage(childTrans.gameObject);
		MenuUtility.SetText( "text", m_ResultData.bonusCardData[0].databaseCard.cardName, m_BonusTop );
	}
	
	//	カード獲得を抜ける.
	void _ExitStateEventBonusCardIn()
	{
	}
	
	//	カード獲得IN状態.
	void _UpdateStateEventBonusCardIn()
	{
	    //	アニメーション中は入力を受けない.
		if( m_BonusTop.animation.isPlaying ) {
			return;
		}
	    _ChangeState( ResultManager.EResultState.eSTATE_EVENT_BONUS_CARD );
	}
	
	/** オカライベント : ボーナスカード獲得結果
	 */
	void _InitStateEventBonusCard()
	{
	}
	
	//	カード獲得を抜ける.
	void _ExitStateEventBonusCard()
	{
	}
	
	//	ボーナスカード獲得
	void _UpdateStateEventBonusCard()
	{
		CommonButton okBottun	= m_BonusTop.transform.Find( "ok_btn" ).GetComponent<CommonButton>();
		if ( okBottun.isTap )
		{
			okBottun.ResetTap();
			
			// 決定音.
			SoundCommon.PlaySound( "sound_sys_decide", false );

			_ChangeState( ResultManager.EResultState.eSTATE_EVENT_BONUS_CARD_OUT );
			return;
		}
		
		CommonButton cardBottun	= m_BonusTop.transform.Find( "card_data" ).GetComponent<CommonButton>();
		if ( cardBottun.isTap )
		{
			cardBottun.ResetTap();
			
			// 決定音.
			SoundCommon.PlaySound( "sound_sys_decide", false );

			// カード情報を表示
			m_ResultData.detailCardData = m_ResultData.bonusCardData[ 0 ];
			// detailCardData now refers to the bonus card itself, so the OUT state opens card
			// detail and records this screen as the return point.
			_ChangeState( ResultManager.EResultState.eSTATE_EVENT_BONUS_CARD_OUT );
			return;
		}
	}

	
	/** オカライベント : ボーナスカード獲得結果
	 */
	void _InitStateEventBonusCardOut()
	{
		//	アニメーション.
		m_BonusTop.animation.Play( TOP_OUT_ANIM );
	}
	
	//	ボーナスカード獲得結果を抜ける
	void _ExitStateEventBonusCardOut()
	{
		Destroy( m_BonusTop );
		m_BonusTop = null;
	}
	
	//	オカライベント : ボーナスカード獲得結果
	void _UpdateStateEventBonusCardOut()
	{
	    //	アニメーション中は入力を受けない.
		if( m_BonusTop.animation.isPlaying ) {
			return;
		}

		if( m_ResultData.detailCardData != null )
		{
			m_OldPageState = ResultManager.EResultState.eSTATE_EVENT_BONUS_CARD_IN;
			// 次の画面を決定する
			_ChangeState( ResultManager.EResultState.eSTATE_CARD_DETAIL_IN );
		}
		else if( m_ResultData.bonusItemData == null )
		{
			// After the event card, the item screen follows only when bonusItemData exists;
			// otherwise the flow goes on to the next quest.
			_ChangeState( ResultManager.EResultState.eSTATE_NEXT_QUEST_IN );
		}
		else
		{
			_ChangeState( ResultManager.EResultState.eSTATE_EVENT_BONUS_IN );
		}
	}


	/**********************************
	 * イベント限定アイテム状態
	 * ボーナスアイテムを表示
	 */
	void _InitStateEventBonusIn()
	{
		// 表示
		Transform normalPanel = GameObject.Find( NORMAL_PANEL_NAME ).transform;
		m_BonusTop		= GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/result_event_item", normalPanel );
		m_BonusTop.animation.Play( TOP_IN_ANIM );

		// ボーナスアイテム-個数
		const string COUNT1_ITEM_PREFAB	= "get_table/item_num";
		const string COUNT_PREFIX_STR	= "+";
		// Only the first bonus item is shown, and its obtained count is written with a leading
		// plus sign.
		ResultData.BonusItemData bonusItemData = m_ResultData.bonusItemData[ 0 ];
		MenuUtility.SetText( COUNT1_ITEM_PREFAB, COUNT_PREFIX_STR + bonusItemData.num.ToString(), m_BonusTop );

		// ボーナスアイテム-合計個数
		int itemId = m_ResultData.bonusItemData[ 0 ].itemId;
		// The total is the player's current stock of this item, reached by casting itemId to
		// ItemData.EItemType, so item IDs must match that enum's values.
		int itemNum = DataManager.Instance().playerData.itemData.GetItemNum( (ItemData.EItemType)itemId );
		const string COUNT2_ITEM_PREFAB	= "total_table/item_num";
		// This label and the two messages are addressed by a path that starts with the panel's own
		// name and takes a null parent, while the obtained count uses m_BonusTop as its parent.
		MenuUtility.SetText( m_BonusTop.name + "/" + COUNT2_ITEM_PREFAB, itemNum.ToString(), null );

		// ボーナスアイテム-メッセージ
		string itemName = DataManager.Instance().playerData.itemData.databaseItem[ itemId ].name;
		string message = TextData.GetTextByID( 120022 );
		// The message template is filled with the item name first and the obtained count second.
		message = Utility.ConvertTagToString( message, itemName, ETagType.eTAG_STRING, 0 );
		message = Utility.ConvertTagToString( message, bonusItemData.num.ToString(), ETagType.eTAG_STRING, 0 );
		MenuUtility.SetText( m_BonusTop.name + "/text", message, null );

		// イベント限定チケットか
		EEventTicketType ticketType = EEventTicketType.eEVENT_TICKET_NONE;
		// The quest's drop table decides which event ticket, if any, this quest gives; that ticket
		// type then picks both the stock used for the gacha message and the icon texture.
		DatabaseQuestDrop[] questDrop = DataManager.Instance().questManager.questData.databaseQuestDrop;
		if( questDrop != null )
		{
			for( int i=0; i<questDrop.Length; i++ )
			{
				// Only green and red item drops are checked. The first drop whose param, mapped
				// through ItemData.GetItemIdByServerId, equals one of the listed IDs sets the
				// ticket type and ends the loop.
				if( questDrop[ i ].type == DatabaseQuestDrop.EItemType.eITEM_ITEM_GREEN || questDrop[ i ].type == DatabaseQuestDrop.EItemType.eITEM_ITEM_RED )
				{
					// イベント限定チケットの、ドロップアイテムかどうか(使用カード演出の表示判定に必要な為)
					if( ItemData.GetItemIdByServerId( questDrop[ i ].param ) == 2 )
					{
						ticketType = EEventTicketType.eEVENT_TICKET1;
						break;
					}
					else if( ItemData.GetItemIdByServerId( questDrop[ i ].param ) == 15 )
					{
						ticketType = EEventTicketType.eEVENT_TICKET2;
						break;
					}
					else if( ItemData.GetItemIdByServerId( questDrop[ i ].param ) == 17 )
					{
						ticketType = EEventTicketType.eEVENT_TICKET3;
						break;
					}
					else if( ItemData.GetItemIdByServerId( questDrop[ i ].param ) == 18 )
					{
						ticketType = EEventTicketType.eEVENT_TICKET4;
						break;
					}
					else if( ItemData.GetItemIdByServerId( questDrop[ i ].param ) == 19 )
					{
						ticketType = EEventTicketType.eEVENT_TICKET5;
						break;
					}
					else if( ItemData.GetItemIdByServerId( questDrop[ i ].param ) == 20 )
					{
						ticketType = EEventTicketType.eEVENT_TICKET6;
						break;
					}
					else if( ItemData.GetItemIdByServerId( questDrop[ i ].param ) == 21 )
					{
						ticketType = EEventTicketType.eEVENT_TICKET7;
						break;
					}
					else if( ItemData.GetItemIdByServerId( questDrop[ i ].param ) == 22 )
					{
						ticketType = EEventTicketType.eEVENT_TICKET8;
						break;
					}
					else if( ItemData.GetItemIdByServerId( questDrop[ i ].param ) == 23 )
					{
						ticketType = EEventTicketType.eEVENT_TICKET9;
						break;
					}
					else if( ItemData.GetItemIdByServerId( questDrop[ i ].param ) == 24 )
					{
						ticketType = EEventTicketType.eEVENT_TICKET10;
						break;
					}
				}
			}
		}
		// ガチャ回数チケットのアイテム数取得
		int num = 0;
		
		// With no matching drop, ticketType stays eEVENT_TICKET_NONE and num stays 0.
		if( ticketType == EEventTicketType.eEVENT_TICKET1 )
		{
			num = DataManager.Instance().playerData.itemData.GetItemNum( ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_1 );
		}
		else if( ticketType == EEventTicketType.eEVENT_TICKET2 )
		{
			num = DataManager.Instance().playerData.itemData.GetItemNum( ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_2 );
		}
		else if( ticketType == EEventTicketType.eEVENT_TICKET3 )
		{
			num = DataManager.Instance().playerData.itemData.GetItemNum( ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_3 );
		}
		else if( ticketType == EEventTicketType.eEVENT_TICKET4 )
		{
			num = DataManager.Instance().playerData.itemData.GetItemNum( ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_4 );
		}
		else if( ticketType == EEventTicketType.eEVENT_TICKET5 )
		{
			num = DataManager.Instance().playerData.itemData.GetItemNum( ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_5 );
		}
		else if( ticketType == EEventTicketType.eEVENT_TICKET6 )
		{
			num = DataManager.Instance().playerData.itemData.GetItemNum( ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_6 );
		}
		else if( ticketType == EEventTicketType.eEVENT_TICKET7 )
		{
			num = DataManager.Instance().playerData.itemData.GetItemNum( ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_7 );
		}
		else if( ticketType == EEventTicketType.eEVENT_TICKET8 )
		{
			num = DataManager.Instance().playerData.itemData.GetItemNum( ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_8 );
		}
		else if( ticketType == EEventTicketType.eEVENT_TICKET9 )
		{
			num = DataManager.Instance().playerData.itemData.GetItemNum( ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_9 );
		}
		else if( ticketType == EEventTicketType.eEVENT_TICKET10 )
		{
			num = DataManager.Instance().playerData.itemData.GetItemNum( ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_10 );
		}
		// メッセージ
		string OKA_MESSAGE_PARAM		= null;
		// Worked example: with 7 tickets and a cost of 3, the first message shows 7 / 3 = 2 draws;
		// with 1 ticket and a cost of 3, the second shows a shortfall of 2. A cost of 0 always
		// takes this first branch, and the guarded division gives 0 draws.
		if( num >= m_ResultData.eventGachaCost )
		{
			// ガチャ回数チケットのアイテム数取得
			int gachaNum = (m_ResultData.eventGachaCost != 0) ? num / m_ResultData.eventGachaCost : 0;
			OKA_MESSAGE_PARAM		= TextData.GetTextByID( 120024 );
			OKA_MESSAGE_PARAM		= Utility.ConvertTagToString( OKA_MESSAGE_PARAM, itemName );
			// The item name and itemNum fill the first two tags, and the draw count fills the
			// third.
			OKA_MESSAGE_PARAM		= Utility.ConvertTagToString( OKA_MESSAGE_PARAM, itemNum.ToString() );
			OKA_MESSAGE_PARAM		= Utility.ConvertTagToString( OKA_MESSAGE_PARAM, gachaNum.ToString() );
		}
		else
		{
			OKA_MESSAGE_PARAM		= TextData.GetTextByID( 120023 );
			OKA_MESSAGE_PARAM		= Utility.ConvertTagToString( OKA_MESSAGE_PARAM, itemName );
			OKA_MESSAGE_PARAM		= Utility.ConvertTagToString( OKA_MESSAGE_PARAM, itemNum.ToString() );
			OKA_MESSAGE_PARAM		= Utility.ConvertTagToString( OKA_MESSAGE_PARAM, ""+(m_ResultData.eventGachaCost - num) );
		}
		MenuUtility.SetText( m_BonusTop.name + "/message", OKA_MESSAGE_PARAM, null );

		// ボーナスアイテム-アイコン
		const string ICON1_NAME	= "get_table/item_icon";
		// Both icons are looked up before the ticket type is checked, so each prefab must contain
		// them even when no ticket matched.
		UITexture uiTexture1 = m_BonusTop.transform.Find( ICON1_NAME ).GetComponent<UITexture>();

		// 合計アイテム-アイコン
		const string ICON2_NAME	= "total_table/item_icon_icon";
		UITexture uiTexture2 = m_BonusTop.transform.Find( ICON2_NAME ).GetComponent<UITexture>();

		// イベント限定チケット
		if( ticketType == EEventTicketType.eEVENT_TICKET1 )
		{
			// Each ticket type loads its texture from a path stored under a DatabaseConstParam key
			// and puts it on both the obtained and the total icons; with no ticket type, the
			// prefab's own textures stay.
			Texture texture = LoadAssetBundle.Load( DatabaseConstParam.GetParamStringByKey( "EVENT_TICKET_RESULT_PATH_01" ) ) as Texture;
			uiTexture1.material.mainTexture = texture;
			uiTexture2.material.mainTexture = texture;
		}
		else if( ticketType == EEventTicketType.eEVENT_TICKET2 )
		{
			Texture texture = LoadAssetBundle.Load( DatabaseConstParam.GetParamStringByKey( "EVENT_TICKET_RESULT_PATH_02" ) ) as Texture;
			uiTexture1.material.mainTexture = texture;
			uiTexture2.material.mainTexture = texture;
		}
		else if( ticketType == EEventTicketType.eEVENT_TICKET3 )
		{
			Texture texture = LoadAssetBundle.Load( DatabaseConstParam.GetParamStringByKey( "EVENT_TICKET_RESULT_PATH_03" ) ) as Texture;
			uiTexture1.material.mainTexture = texture;
			uiTexture2.material.mainTexture = texture;
		}
		else if( ticketType == EEventTicketType.eEVENT_TICKET4 )
		{
			Texture texture = LoadAssetBundle.Load( DatabaseConstParam.GetParamStringByKey( "EVENT_TICKET_RESULT_PATH_04" ) ) as Texture;
			uiTexture1.material.mainTexture = texture;
			uiTexture2.material.mainTexture = texture;
		}
		else if( ticketType == EEventTicketType.eEVENT_TICKET5 )
		{
			Texture texture = LoadAssetBundle.Load( DatabaseConstParam.GetParamStringByKey( "EVENT_TICKET_RESULT_PATH_05" ) ) as Texture;
			uiTexture1.material.mainTexture = texture;
			uiTexture2.material.mainTexture = texture;
		}
		else if( ticketType == EEventTicketType.eEVENT_TICKET6 )
		{
			Texture texture = LoadAssetBundle.Load( DatabaseConstParam.GetParamStringByKey( "EVENT_TICKET_RESULT_PATH_06" ) ) as Texture;
			uiTexture1.material.mainTexture = texture;
			uiTexture2.material.mainTexture = texture;
		}
		else if( ticketType == EEventTicketType.eEVENT_TICKET7 )
		{
			Texture texture = LoadAssetBundle.Load( DatabaseConstParam.GetParamStringByKey( "EVENT_TICKET_RESULT_PATH_07" ) ) as Texture;
			uiTexture1.material.mainTexture = texture;
			uiTexture2.material.mainTexture = texture;
		}
		else if( ticketType == EEventTicketType.eEVENT_TICKET8 )
		{
			Texture texture = LoadAssetBundle.Load( DatabaseConstParam.GetParamStringByKey( "EVENT_TICKET_RESULT_PATH_08" ) ) as Texture;
			uiTexture1.material.mainTexture = texture;
			uiTexture2.material.mainTexture = texture;
		}
		else if( ticketType == EEventTicketType.eEVENT_TICKET9 )
		{
			Texture texture = LoadAssetBundle.Load( DatabaseConstParam.GetParamStringByKey( "EVENT_TICKET_RESULT_PATH_09" ) ) as Texture;
			uiTexture1.material.mainTexture = texture;
			uiTexture2.material.mainTexture = texture;
		}
		else if( ticketType == EEventTicketType.eEVENT_TICKET10 )
		{
			Texture texture = LoadAssetBundle.Load( DatabaseConstParam.GetParamStringByKey( "EVENT_TICKET_RESULT_PATH_10" ) ) as Texture;
			uiTexture1.material.mainTexture = texture;
			uiTexture2.material.mainTexture = texture;
		}
	}
	
	//	アイテム獲得を抜ける.
	void _ExitStateEventBonusIn()
	{
	}
	
	//	アイテム獲得IN状態.
	void _UpdateStateEventBonusIn()
	{
	    //	アニメーション中は入力を受けない.
		if( m_BonusTop.animation.isPlaying ) {
			return;
		}
	    _ChangeState( ResultManager.EResultState.eSTATE_EVENT_BONUS );
	}
	
	/** オカライベント : ボーナス獲得結果
	 */
	void _InitStateEventBonus()
	{
	}
	
	/** オカライベント : ボーナス獲得結果 を抜ける.
	 */
	void _ExitStateEventBonus()
	{
	}
	
	//	ボーナス獲得
	void _UpdateStateEventBonus()
	{
		CommonButton okBottun	= m_BonusTop.transform.Find( "ok_btn" ).GetComponent<CommonButton>();
		if ( okBottun.isTap )
		{
			okBottun.ResetTap();
			
			// 決定音.
			SoundCommon.PlaySound( "sound_sys_decide", false );

			_ChangeState( ResultManager.EResultState.eSTATE_EVENT_BONUS_OUT );
			return;
		}
	}
	
	
	/**
	 * イベント限定アイテム取得結果
	 */
	void _InitStateEventBonusOut()
	{
		//	アニメーション.
		m_BonusTop.animation.Play( TOP_OUT_ANIM );
	}
	
	/**
	 * イベント限定アイテム取得結果 を抜ける.
	 */
	void _ExitStateEventBonusOut()
	{
		Destroy( m_BonusTop );
		m_BonusTop = null;
	}
	
	/**
	 * イベント限定アイテム取得結果
	 */
	void _UpdateStateEventBonusOut()
	{
	    //	アニメーション中は入力を受けない.
		if( m_BonusTop.animation.isPlaying ) {
			return;
		}

		// The event item screen is the last reward screen in this sequence, so once its outro ends
		// it always moves on to the next-quest screen.
		_ChangeState( ResultManager.EResultState.eSTATE_NEXT_QUEST_IN );
	}
}
