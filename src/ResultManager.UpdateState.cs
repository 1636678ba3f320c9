/*
 * Drives the result screen after a quest as a state machine keyed on m_State. _UpdateState calls
 * the handler for the current state and then adds the frame's delta time to m_Time, while
 * _UpdateAppStoreRequest turns 15 seconds spent in the App Store product-list or purchase state
 * into an error or timeout state. States are handled by _Init, _Exit and _Update methods; the
 * update methods shown here poll animations, dialogs or network flags and move on through
 * _ChangeState. The shown path runs from fade-in to the start animation, then either to the result
 * request in NETWORK_WAIT, sent again after each NG through NETWORK_ERROR, or straight to
 * CHEAT_WARNING when isResultNetworkFinish is set; after that come TOP_IN and TOP. TOP_IN builds
 * the result panel, records found cards in the book and lays out the bonus footer; TOP counts
 * stars and experience into the player clone in m_ResultData, detours to LEVEL_UP_IN on a
 * level-up, and waits for OK before FRIEND_IN_WAIT.
 */
using UnityEngine;

public partial class ResultManager : MonoBehaviour
{
    /////////////////
    // Privateメソッド
    /////////////////
    // 各ステートごとの継続処理
    private void _UpdateState()
    {
        // A state with no case here is not an error: nothing runs for it, but m_Time below still
        // advances.
        switch( m_State )
        {
            // 画面の切り替え演出をしています
            // (クリア演出やレアドロップ演出をしてます)
            case EResultState.eSTATE_FADE_IN_WAIT:
                _UpdateStateFadeInWait();
                break;
            // 不正対策
            case EResultState.eSTATE_CHEAT_WARNING:
                _UpdateStateCheatWarning();
                break;
            // リザルト開始のアニメーション管理をしています
            case EResultState.eSTATE_START_ANIM:
                _UpdateStateStartAnim();
                break;
            // 通信の確認を行っています
            case EResultState.eSTATE_NETWORK_WAIT:
                // NETWORK_WAIT and NETWORK_ERROR form a retry loop: an NG reply sends the machine
                // to NETWORK_ERROR, whose update switches straight back to NETWORK_WAIT.
                _UpdateStateNetworkWait();
                break;
            // 通信の確認を行っています
            case EResultState.eSTATE_NETWORK_ERROR:
                _UpdateStateNetworkError();
                break;
            case EResultState.eSTATE_TOP_IN:
                _UpdateStateTopIn();
                break;
            // _UpdateStateTop leaves for LEVEL_UP_IN or FRIEND_IN_WAIT; it never goes through
            // TOP_OUT.
            case EResultState.eSTATE_TOP:
                _UpdateStateTop();
                break;
            case EResultState.eSTATE_TOP_OUT:
                _UpdateStateTopOut();
                break;
            // レベルアップ
            case EResultState.eSTATE_LEVEL_UP_IN:
                _UpdateStateLevelUpIn();
                break;
            case EResultState.eSTATE_LEVEL_UP:
                _UpdateStateLevelUp();
                break;
            case EResultState.eSTATE_LEVEL_UP_OUT:
                _UpdateStateLevelUpOut();
                break;
            // フレンド申請
            case EResultState.eSTATE_FRIEND_IN_WAIT:
                _UpdateStateFriendInWait();
                break;
            case EResultState.eSTATE_FRIEND:
                _UpdateStateFriend();
                break;
            case EResultState.eSTATE_FRIEND_WAIT:
                _UpdateStateFriendWait();
                break;
            case EResultState.eSTATE_FRIEND_ERROR:
                _UpdateStateFriendError();
                break;
            // 戦利品
            case EResultState.eSTATE_TREASURE_IN:
                _UpdateStateTreasureIn();
                break;
            case EResultState.eSTATE_TREASURE:
                _UpdateStateTreasure();
                break;
            case EResultState.eSTATE_TREASURE_OUT:
                _UpdateStateTreasureOut();
                break;
            // ガチャ抽選
            case EResultState.eSTATE_GACHA_OPEN:
                _UpdateStateGachaOpen();
                break;
            case EResultState.eSTATE_CAT_GET:
                _UpdateStateCatGet();
                break;
            // カードプレゼント詳細
            case EResultState.eSTATE_GET_LIST_IN:
                _UpdateStateGetListIn();
                break;
            case EResultState.eSTATE_GET_LIST:
                _UpdateStateGetList();
                break;
            case EResultState.eSTATE_GET_LIST_OUT:
                _UpdateStateGetListOut();
                break;
            // 図鑑報酬詳細
            case EResultState.eSTATE_CARD_DETAIL_IN:
                _UpdateStateCardDetailIn();
                break;
            case EResultState.eSTATE_CARD_DETAIL:
                _UpdateStateCardDetail();
                break;
            case EResultState.eSTATE_CARD_DETAIL_OUT:
                _UpdateStateCardDetailOut();
                break;
            // コンプリート報酬詳細
            case EResultState.eSTATE_COMPLETE_BONUS_IN:
                _UpdateStateCompleteBonusIn();
                break;
            case EResultState.eSTATE_COMPLETE_BONUS:
                _UpdateStateCompleteBonus();
                break;
            case EResultState.eSTATE_COMPLETE_BONUS_OUT:
                _UpdateStateCompleteBonusOut();
                break;
            // 追加報酬詳細
            case EResultState.eSTATE_BONUS_IN:
                _UpdateStateBonusIn();
                break;
            case EResultState.eSTATE_BONUS:
                _UpdateStateBonus();
                break;
            case EResultState.eSTATE_BONUS_OUT:
                _UpdateStateBonusOut();
                break;
            // イベント報酬カード詳細
            case EResultState.eSTATE_EVENT_BONUS_CARD_IN:
                _UpdateStateEventBonusCardIn();
                break;
            case EResultState.eSTATE_EVENT_BONUS_CARD:
                _UpdateStateEventBonusCard();
                break;
            case EResultState.eSTATE_EVENT_BONUS_CARD_OUT:
                _UpdateStateEventBonusCardOut();
                break;
            // イベント報酬詳細
            case EResultState.eSTATE_EVENT_BONUS_IN:
                _UpdateStateEventBonusIn();
                break;
            case EResultState.eSTATE_EVENT_BONUS:
                _UpdateStateEventBonus();
                break;
            case EResultState.eSTATE_EVENT_BONUS_OUT:
                _UpdateStateEventBonusOut();
                break;
            // スロット解放
            case EResultState.eSTATE_SLOT_UNLOCK_IN:
                _UpdateStateSlotUnlockIn();
                break;
            case EResultState.eSTATE_SLOT_UNLOCK:
                _UpdateStateSlotUnlock();
                break;
            case EResultState.eSTATE_SLOT_UNLOCK_OUT:
                _UpdateStateSlotUnlockOut();
                break;
            // レビュー石の使用確認
            case EResultState.eSTATE_REVIEW_STONE_CONFIRM_IN:
                _UpdateStateReviewStoneConfirmIn();
                break;
            case EResultState.eSTATE_REVIEW_STONE_CONFIRM:
                _UpdateStateReviewStoneConfirm();
                break;
            case EResultState.eSTATE_REVIEW_STONE_CONFIRM_OUT:
                _UpdateStateReviewStoneConfirmOut();
                break;
            // レビュー石の使用時, 通信待ち
            case EResultState.eSTATE_REVIEW_STONE_NETWORK_WAIT:
                _UpdateStateReviewStoneNetworkWait();
                break;
            // レビュー石の使用時, 通信エラー
            case EResultState.eSTATE_REVIEW_STONE_NETWORK_ERROR:
                _UpdateStateReviewStoneNetworkError();
                break;
            // レビュー石の使用結果
            case EResultState.eSTATE_REVIEW_STONE_RESULT_IN:
                _UpdateStateReviewStoneResultIn();
                break;
            case EResultState.eSTATE_REVIEW_STONE_RESULT:
                _UpdateStateReviewStoneResult();
                break;
            case EResultState.eSTATE_REVIEW_STONE_RESULT_OUT:
                _UpdateStateReviewStoneResultOut();
                break;

            // 次のクエスト選択
            case EResultState.eSTATE_NEXT_QUEST_IN:
                _UpdateStateNextQuestIn();
                break;
            case EResultState.eSTATE_NEXT_QUEST:
                _UpdateStateNextQuest();
                break;
            case EResultState.eSTATE_NEXT_QUEST_OUT:
                _UpdateStateNextQuestOut();
                break;
            // 次ぐクエスト挑戦不可能
            case EResultState.eSTATE_NEXT_QUEST_IMPOSSIBLE_IN:
                _UpdateStateNextQuestImpossibleIn();
                break;
            case EResultState.eSTATE_NEXT_QUEST_IMPOSSIBLE:
                _UpdateStateNextQuestImpossible();
                break;
            case EResultState.eSTATE_NEXT_QUEST_IMPOSSIBLE_OUT:
                _UpdateStateNextQuestImpossibleOut();
                break;
            // 通信の確認を行っています
            case EResultState.eSTATE_NEXT_QUEST_NETWORK_WAIT:
                _UpdateStateNextQuestNetworkWait();
                break;
            // 通信の確認を行っています
            case EResultState.eSTATE_NEXT_QUEST_NETWORK_ERROR:
                _UpdateStateNextQuestNetworkError();
                break;
            // 次のクエスト選択
            case EResultState.eSTATE_NEXT_QUEST_COOP_IN:
                _UpdateStateNextQuestCoopIn();
                break;
            case EResultState.eSTATE_NEXT_QUEST_COOP:
                _UpdateStateNextQuestCoop();
                break;
            case EResultState.eSTATE_NEXT_QUEST_COOP_OUT:
                _UpdateStateNextQuestCoopOut();
                break;
            // プレイヤーカード詳細
            case EResultState.eSTATE_COOP_CARD_DETAIL_IN:
                _UpdateStateCoopCardDetailIn();
                break;
            case EResultState.eSTATE_COOP_CARD_DETAIL:
                _UpdateStateCoopCardDetail();
                break;
            case EResultState.eSTATE_COOP_CARD_DETAIL_OUT:
                _UpdateStateCoopCardDetailOut();
                break;
            // 協力者確認
            case EResultState.eSTATE_COOP_CONFIRM_IN:
                _UpdateStateCoopConfirmIn();
                break;
            case EResultState.eSTATE_COOP_CONFIRM:
                _UpdateStateCoopConfirm();
                break;
            case EResultState.eSTATE_COOP_CONFIRM_OUT:
                _UpdateStateCoopConfirmOut();
                break;
            // ページ送り
            case EResultState.eSTATE_CHANGE_PAGE_IN:
                _UpdateStateChangePageIn();
                break;
            case EResultState.eSTATE_CHANGE_PAGE:
                _UpdateStateChangePage();
                break;
            case EResultState.eSTATE_CHANGE_PAGE_OUT:
                _UpdateStateChangePageOut();
                break;
            // 次のクエスト選択中の通信の確認を行っています
            case EResultState.eSTATE_NEXT_QUEST_COOP_NETWORK_WAIT:
                _UpdateStateNextQuestCoopNetworkWait();
                break;
            // 次のクエスト選択中の通信の確認を行っています
            case EResultState.eSTATE_NEXT_QUEST_COOP_NETWORK_ERROR:
                _UpdateStateNextQuestCoopNetworkError();
                break;
            // スタミナ回復画面に遷移する
            case EResultState.eSTATE_NEXT_QUEST_STAMINA:
                _UpdateStateNextQuestStamina();
                break;
            case EResultState.eSTATE_ITEM_LIST_IN:
                _UpdateStateItemListIn();
                break;
            // アイテムリスト
            case EResultState.eSTATE_ITEM_LIST:
                _UpdateStateItemList();
                break;
            case EResultState.eSTATE_ITEM_LIST_OUT:
                _UpdateStateItemListOut();
                break;
            case EResultState.eSTATE_ITEM_USE_CONFIRM_IN:
                _UpdateStateItemUseConfirmIn();
                break;
            // アイテムリスト
            case EResultState.eSTATE_ITEM_USE_CONFIRM:
                _UpdateStateItemUseConfirm();
                break;
            case EResultState.eSTATE_ITEM_USE_CONFIRM_OUT:
                _UpdateStateItemUseConfirmOut();
                break;
            case EResultState.eSTATE_ITEM_USE_IMPOSSIBLE_IN:
                _UpdateStateItemUseImpossibleIn();
                break;
            case EResultState.eSTATE_ITEM_USE_IMPOSSIBLE:
                _UpdateStateItemUseImpossible();
                break;
            case EResultState.eSTATE_ITEM_USE_IMPOSSIBLE_OUT:
                _UpdateStateItemUseImpossibleOut();
                break;
            case EResultState.eSTATE_ITEM_USE_NO_ITEM_IN:
                _UpdateStateItemUseNoItemIn();
                break;
            // アイテムリスト
            case EResultState.eSTATE_ITEM_USE_NO_ITEM:
                _UpdateStateItemUseNoItem();
                break;
            case EResultState.eSTATE_ITEM_USE_NO_ITEM_OUT:
                _UpdateStateItemUseNoItemOut();
                break;
            case EResultState.eSTATE_ITEM_NETWORK_WAIT:
                _UpdateStateItemNetworkWait();
                break;
            case EResultState.eSTATE_ITEM_NETWORK_ERROR:
                _UpdateStateItemNetworkError();
                break;
            case EResultState.eSTATE_ITEM_USE_RESULT_IN:
                _UpdateStateItemUseResultIn();
                break;
            case EResultState.eSTATE_ITEM_USE_RESULT:
                _UpdateStateItemUseResult();
                break;
            case EResultState.eSTATE_ITEM_USE_RESULT_OUT:
                _UpdateStateItemUseResultOut();
                break;
            // ショップリスト
            case EResultState.eSTATE_SHOP_LIST_NETWORK_WAIT:
                _UpdateStateShopListNetworkWait();
                break;
            case EResultState.eSTATE_SHOP_LIST_NETWORK_ERROR:
                _UpdateStateShopListNetworkError();
                break;
            case EResultState.eSTATE_SHOP_LIST_IN:
                _UpdateStateShopListIn();
                break;
            case EResultState.eSTATE_SHOP_LIST:
                _UpdateStateShopList();
                break;
            case EResultState.eSTATE_SHOP_LIST_OUT:
                _UpdateStateShopListOut();
                break;
            // アイテムリスト
            case EResultState.eSTATE_SHOP_BUY_CONFIRM_IN:
                _UpdateStateShopBuyConfirmIn();
                break;
            case EResultState.eSTATE_SHOP_BUY_CONFIRM:
                _UpdateStateShopBuyConfirm();
                break;
            case EResultState.eSTATE_SHOP_BUY_CONFIRM_OUT:
                _UpdateStateShopBuyConfirmOut();
                break;
            case EResultState.eSTATE_SHOP_BUY_IMPOSSIBLE_IN:
                _UpdateStateShopBuyImpossibleIn();
                break;
            case EResultState.eSTATE_SHOP_BUY_IMPOSSIBLE:
                _UpdateStateShopBuyImpossible();
                break;
            case EResultState.eSTATE_SHOP_BUY_IMPOSSIBLE_OUT:
                _UpdateStateShopBuyImpossibleOut();
                break;
            case EResultState.eSTATE_SHOP_BUY_HOLD_OVER_IN:
                _UpdateStateShopBuyHoldOverIn();
                break;
            // アイテムリスト
            case EResultState.eSTATE_SHOP_BUY_HOLD_OVER:
                _UpdateStateShopBuyHoldOver();
                break;
            case EResultState.eSTATE_SHOP_BUY_HOLD_OVER_OUT:
                _UpdateStateShopBuyHoldOverOut();
                break;
            case EResultState.eSTATE_SHOP_BUY_NETWORK_WAIT:
                _UpdateStateShopBuyNetworkWait();
                break;
            case EResultState.eSTATE_SHOP_BUY_NETWORK_ERROR:
                _UpdateStateShopBuyNetworkError();
                break;
            case EResultState.eSTATE_SHOP_BUY_RESULT_IN:
                _UpdateStateShopBuyResultIn();
                break;
            case EResultState.eSTATE_SHOP_BUY_RESULT:
                _UpdateStateShopBuyResult();
                break;
            case EResultState.eSTATE_SHOP_BUY_RESULT_OUT:
                _UpdateStateShopBuyResultOut();
                break;
            // 石を購入するショップ
            case EResultState.eSTATE_STONE_SHOP_IN:
                _UpdateStateStoneShopIn();
                break;
            case EResultState.eSTATE_STONE_SHOP:
                _UpdateStateStoneShop();
                break;
            case EResultState.eSTATE_STONE_SHOP_OUT:
                _UpdateStateStoneShopOut();
                break;
            // 所持石の制限オーバー
            case EResultState.eSTATE_STONE_HOLD_OVER_IN:
                _UpdateStateStoneHoldOverIn();
                break;
            case EResultState.eSTATE_STONE_HOLD_OVER:
                _UpdateStateStoneHoldOver();
                break;
            case EResultState.eSTATE_STONE_HOLD_OVER_OUT:
                _UpdateStateStoneHoldOverOut();
                break;
            // 購入確認
            case EResultState.eSTATE_STONE_CONFIRM:
                _UpdateStateStoneConfirm();
                break;
            // 以下、Appleストア経由で石を購入する場合のステート
            // AppStore購入モード
            case EResultState.eSTATE_STONE_APPLE_MODE:
                _UpdateStateStoneAppleMode();
                break;
            // AppStore購入モードに移行できなかった
            case EResultState.eSTATE_STONE_APPLE_MODE_ERROR:
                _UpdateStateStoneAppleModeError();
                break;
            // AppStore製品リストの取得
            case EResultState.eSTATE_STONE_APPLE_PRODUCT_LIST:
                // _UpdateAppStoreRequest forces PRODUCT_ERROR once m_Time reaches 15 seconds in
                // this state.
                _UpdateStateStoneAppleProductList();
                break;
            // AppStore製品リストの取得エラー
            case EResultState.eSTATE_STONE_APPLE_PRODUCT_ERROR:
                _UpdateStateStoneAppleProductError();
                break;
            // AppStoreの製品の購入・・・
            case EResultState.eSTATE_STONE_APPLE_BUY_PRODUCT:
                // The same 15-second limit in _UpdateAppStoreRequest moves this state to
                // BUY_TIME_OUT rather than BUY_ERROR.
                _UpdateStateStoneAppleBuyProduct();
                break;
            // AppStoreの製品の購入エラー
            case EResultState.eSTATE_STONE_APPLE_BUY_ERROR:
                _UpdateStateStoneAppleBuyError();
                break;
            // AppStoreの製品の購入のタイムアウト
            case EResultState.eSTATE_STONE_APPLE_BUY_TIME_OUT:
                _UpdateStateStoneAppleBuyTimeOut();
                break;
            // AppStoreの製品の消費API
            case EResultState.eSTATE_STONE_APPLE_CONSUME_PRODUCT:
                _UpdateStateStoneAppleConsumeProduct();
                break;
            // AppStoreの製品の消費APIエラー
            case EResultState.eSTATE_STONE_APPLE_CONSUME_ERROR:
                _UpdateStateStoneAppleConsumeError();
                break;
            // AppStoreの購入確認情報の確認・・・
            case EResultState.eSTATE_STONE_APPLE_RECEIPT_CONFIRM:
                _UpdateStateStoneAppleReceiptConfirm();
                break;
            // AppStoreの購入が不正だった
            case EResultState.eSTATE_STONE_APPLE_RECEIPT_ERROR:
                _UpdateStateStoneAppleReceiptError();
                break;

            // 通信の確認を行っています
            case EResultState.eSTATE_STONE_BUY_NETWORK_WAIT:
                _UpdateStateStoneBuyNetworkWait();
                break;
            // 通信の確認を行っています
            case EResultState.eSTATE_STONE_BUY_NETWORK_ERROR:
                _UpdateStateStoneBuyNetworkError();
                break;
            // 購入結果
            case EResultState.eSTATE_STONE_BUY_RESULT_IN:
                _UpdateStateStoneBuyResultIn();
                break;
            case EResultState.eSTATE_STONE_BUY_RESULT:
                _UpdateStateStoneBuyResult();
                break;
            case EResultState.eSTATE_STONE_BUY_RESULT_OUT:
                _UpdateStateStoneBuyResultOut();
                break;

            // 画面切り替え演出をしています
            case EResultState.eSTATE_FADE_OUT_WAIT:
                _UpdateStateFadeOutWait();
                break;

            case EResultState.eSTATE_SHARE_WEIBO:
                // The handler name differs from the state name; the weibo panel itself is created
                // in _InitStateQuestWeibo and removed with an out animation in
                // _ExitStateQuestWeibo.
                _UpdateStateQuestWeibo();
                break;
				
            case EResultState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT:
                _UpdateStateStoneCheckValidPayment();               break;
            case EResultState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT_STATUS:
                _UpdateWaitPaymenyStatusCode();
                break;
        }
        // This is added after the handler, so a handler that reads m_Time sees the total only up
        // to the previous call. This running total, in seconds, is what _UpdateAppStoreRequest
        // compares against 15.
        m_Time += Time.deltaTime;
    }

    // 各ステートごとの継続処理
    private void _UpdateAppStoreRequest()
    {
        // AppStoreからのResponseのタイムアウトは強制的にエラーにする
        if ( m_State == EResultState.eSTATE_STONE_APPLE_PRODUCT_LIST )
        {
            // The comparison is >=, so a total of exactly 15.0 already forces the state to
            // PRODUCT_ERROR while the product list is still awaited.
            if ( m_Time >= 15.0f )
            {
                _ChangeState( EResultState.eSTATE_STONE_APPLE_PRODUCT_ERROR );
            }
        }
        else if ( m_State == EResultState.eSTATE_STONE_APPLE_BUY_PRODUCT )
        {
            // A slow purchase is treated as a timeout, not a failure, so it goes to BUY_TIME_OUT
            // and its own handler instead of BUY_ERROR.
            if ( m_Time >= 15.0f )
            {
                _ChangeState( EResultState.eSTATE_STONE_APPLE_BUY_TIME_OUT );
            }
        }
    }

    /// <summary>
    /// Fade-in needs no setup or teardown; its update polls Fade and nothing else.
    /// </summary>
    private void _InitStateFadeInWait()
    {
    }
    private void _ExitStateFadeInWait()
    {
    }
    private void _UpdateStateFadeInWait()
    {
        // フェードインが終了したらクリア画面のアニメーションを開始する
        if( Fade.IsFadeInFinish() )
        {
            // START_ANIM is entered only after the fade reports finished, so the header animation
            // check there starts behind a completed fade.
            _ChangeState( EResultState.eSTATE_START_ANIM );
        }
    }
    private void _InitStateCheatWarning()
    {
        // The warning dialog opens only when WatchDog flagged a cheat. Otherwise the state passes
        // to TOP_IN from inside this init, and no dialog is shown.
        if( WatchDog.Instance().IsCheat)
        {
            ConnectDialog.Instance().ConnectStart();
            // The dialog shows the clock-cheat text; _UpdateStateCheatWarning holds the screen
            // until IsOriginalClosed reports that the dialog is shut.
            ConnectDialog.Instance().ConnectOriginal( TextData.GetTextByID(TEXT_ID_CLOCK_CHEAT_DETECT), true, true, false );
        }
        else
        {
            // チーティング指摘してないならスルーする
            _ChangeState(EResultState.eSTATE_TOP_IN);
        }
        // Clear runs in both branches, after the possible _ChangeState above, so it always follows
        // the IsCheat read, whichever way that read went.
        WatchDog.Instance().Clear();
    }
    private void _ExitStateCheatWarning()
    {
    }
    private void _UpdateStateCheatWarning()
    {
        // 指摘結果後押下されたら次のシーンへ
        if( ConnectDialog.Instance().IsOriginalClosed() )
        {
            // The player must close the warning before TOP_IN builds the result panel.
            _ChangeState(EResultState.eSTATE_TOP_IN);
            return;
        }
    }
    private void _InitStateStartAnim()
    {
        // A speed of 1 plays the header and footer in-animations forward at the normal rate;
        // _UpdateStateStartAnim waits only on the header animation.
        m_HeaderAnim[HEADER_IN_ANIM].speed = 1.0f;
        m_FooterAnim[FOOTER_IN_ANIM].speed = 1.0f;
    }
    private void _ExitStateStartAnim()
    {
    }
    private void _UpdateStateStartAnim()
    {
        // 非表示にしてからフレームを待たないとアニメーションが正常に動かない為、
        // ヘッダーのアニメーションが再生中かどうかで次の遷移を行う様にしています。
        if (!m_HeaderAnim.isPlaying && WatchDog.Instance().IsDone)
        {
            // Both conditions above must hold first: the header animation has stopped and WatchDog
            // is done. Then, when isResultNetworkFinish is set, NETWORK_WAIT and its request are
            // skipped; otherwise NETWORK_WAIT sends the request.
            if (DataManager.Instance().questManager.isResultNetworkFinish)
            {
                _ChangeState(EResultState.eSTATE_CHEAT_WARNING);
            }
            else
            {
                _ChangeState(EResultState.eSTATE_NETWORK_WAIT);
            }
        }
    }

    private void _InitStateNetworkWait()
    {
        PlayerData playerData = DataManager.Instance().playerData;
        CardData leaderCardData = null;
        
        // リーダーはスロット0~5のいずれかに配置されている
        for (int i=0; i<6; ++i)
        {
            // リーダーカードの取得
            if (playerData.activeCardType[i] == DeckData.ECardType.eTYPE_COOP)
            {
                // The loop does not stop at a match, so if several slots are eTYPE_COOP, the card
                // at the highest index is the one kept.
                leaderCardData = playerData.GetActiveCardByDeckPosition(i);
            }
        }
        
        // 取得したデータをローカルから取得
        QuestManager questManager = DataManager.Instance().questManager;
        
        // 報酬情報
        int greenCardNum = questManager.getTreasureNum[0];
        // getTreasureNum is read by fixed index: 0, 7, 4 and 10 are the green card, coin, star and
        // item counts; 1, 8, 5 and 11 are the red ones; 2, 9 and 6 are the enemy counts. Changing
        // an index changes both what is sent and how the arrays below are sized.
        int greenCoinNum = questManager.getTreasureNum[7];
        int greenStarNum = questManager.getTreasureNum[4];
        
        int greenItemNum = questManager.getTreasureNum[10];
        
        int redCardNum = questManager.getTreasureNum[1];
        int redCoinNum = questManager.getTreasureNum[8];
        int redStarNum = questManager.getTreasureNum[5];

        int redItemNum = questManager.getTreasureNum[11];

        int encounterEnemyNum = questManager.getTreasureNum[2];
        int defeatEnemyNum = questManager.getTreasureNum[9];
        int aliveEnemyNum = questManager.getTreasureNum[6];

        // 見つけたカードデータ
        int leaderCardId = leaderCardData.databaseCard.cardId;
        // The leader's card is counted as found, so it goes into the book along with the cards
        // found in the quest; once only, as a failed request comes back here to be sent again.
        if (!m_IsLeaderCardFound)
        {
            questManager.AddFindCardId(leaderCardId);
            m_IsLeaderCardFound = true;
        }
        // areaId decides which request is sent, and stageId goes into either one.
        int areaId = questManager.questData.databaseStage.areaId;
        int stageId = questManager.questData.databaseStage.stageId;

        // Normal areas use the quest-result call with ten counts. Other areas use the event-quest
        // call, which also carries the green and red item counts. _UpdateStateNetworkWait accepts
        // a reply of either call type.
        if ( QuestData.IsNormalQuestArea( areaId ) )
        {
            AppNetworkManager.Instance().RequestXmlQuestResult( stageId, greenCardNum, greenCoinNum, greenStarNum, redCardNum, redCoinNum, redStarNum, encounterEnemyNum, defeatEnemyNum, aliveEnemyNum);
        }
        else
        {
            AppNetworkManager.Instance().RequestXmlEventQuestResult( stageId, greenCardNum, greenCoinNum, greenStarNum, greenItemNum, redCardNum, redCoinNum, redStarNum, redItemNum, encounterEnemyNum, defeatEnemyNum, aliveEnemyNum);
        }

        // 報酬は出現数分データを作成
        if (greenCardNum > 0)
        {
            // Each array is sized to its count and filled with zeros. With a count of 0 the field
            // is left as it was. On a retry through NETWORK_ERROR these arrays are allocated
            // again, replacing the earlier ones.
            m_ResultData.greenCardIDs = new int[greenCardNum];
        }
        if (greenCoinNum > 0)
        {
            m_ResultData.greenCoins = new int[greenCoinNum];
        }
        if (greenStarNum > 0)
        {
            m_ResultData.greenStars = new int[greenStarNum];
        }
        if (greenItemNum > 0)
        {
            m_ResultData.greenItems = new int[greenItemNum];
        }
        if (redCardNum > 0)
        {
            m_ResultData.redCardIDs = new int[redCardNum];
        }
        if (redCoinNum > 0)
        {
            m_ResultData.redCoins = new int[redCoinNum];
        }
        if (redStarNum > 0)
        {
            m_ResultData.redStars = new int[redStarNum];
        }
        if (redItemNum > 0)
        {
            m_ResultData.redItems = new int[redItemNum];
        }
    }
    private void _ExitStateNetwoekWait()
    {
    }
    private void _UpdateStateNetworkWait()
    {
        // リザルトサーバー応答待ち
        if(AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_QUEST_RESULT) ||
            AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_EVENT_QUEST_RESULT))
        {
            // Nothing happens until the manager's call type matches one of the two result calls.
            // Then OK stores the server result and goes to CHEAT_WARNING, NG goes to
            // NETWORK_ERROR, and neither flag set means keep waiting.
            if (AppNetworkManager.Instance().nextSequenceOK)
            {
                // ResetValue runs on both outcomes before the state changes; on success it also
                // runs before ServerResultData is called.
                AppNetworkManager.Instance().ResetValue();
                // 次のステートへ
                m_ResultData.ServerResultData();
                _ChangeState(EResultState.eSTATE_CHEAT_WARNING);
            }
            else if (AppNetworkManager.Instance().nextSequenceNG)
            {
                AppNetworkManager.Instance().ResetValue();
                _ChangeState(EResultState.eSTATE_NETWORK_ERROR);
            }
        }
    }
    private void _InitStateNetworkError()
    {
    }
    private void _ExitStateNetworkError()
    {
    }
    private void _UpdateStateNetworkError()
    {
        // There is no dialog and no input here: the first update returns to NETWORK_WAIT, whose
        // init issues the request.
        _ChangeState(EResultState.eSTATE_NETWORK_WAIT);
    }

    private void _InitStateTopIn()
    {
        QuestManager questManager = DataManager.Instance().questManager;
        // 通信成功したらクリア画面を取得して表示
        Transform anchorPanel = GameObject.Find(NORMAL_PANEL_NAME).transform;
        // The panel prefab is parented under the object found by NORMAL_PANEL_NAME. Every Find
        // below looks up children of this instance by name, so the prefab's child names must match
        // them.
        m_ResultTop = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/result/result_result", anchorPanel);
        
        BookData bookData = DataManager.Instance().bookData;
        // 図鑑を更新する
        for (int i = 0, max = questManager.GetFindCardIdNum(); i < max; ++i)
        {
            // Every id collected by the quest manager, including the leader id added in
            // _InitStateNetworkWait, is marked eTYPE_FOUND. GetFindCardIdNum is read once, for the
            // loop bound.
            bookData.SetGetTypeByCardId(questManager.GetFindCardId(i), BookData.EGetType.eTYPE_FOUND, true);
        }

        UILabel titleLabel = m_ResultTop.transform.Find( "text_title" ).GetComponent< UILabel >();
        titleLabel.text = questManager.questData.databaseStage.stageName;

        // The clear label stays visible only on a first clear.
        if (!m_ResultData.isFirstClear)
        {
            m_ResultTop.transform.Find( "font_clear" ).gameObject.SetActive( false );
        }

        UILabel maxComboLabel = m_ResultTop.transform.Find( "maxcombo_num" ).GetComponent< UILabel >();
        maxComboLabel.text = questManager.comboMax.ToString();

        UILabel maxDamageLabel = m_ResultTop.transform.Find( "maxdamage_num" ).GetComponent< UILabel >();
        maxDamageLabel.text = questManager.damageMax.ToString();

        // 無効にして開始
        m_ResultTop.transform.Find( "ok_btn" ).GetComponent<BoxCollider>().enabled = false;

        // _UpdateExpStar runs once here and again on every _UpdateStateTop call. The OK collider
        // disabled above is switched on in _UpdateStateTop only after restExp runs out with no
        // level-up pending.
        _UpdateExpStar();
        // The bonus footer is filled only for a cleared quest whose four rank values are all above
        // zero; otherwise nothing here turns it on.
        if( DataManager.Instance().questManager.questState == QuestManager.EQuestState.eSTATE_CLEAR )
        {
            if (m_ResultData.rankNumDaily > 0 
                && m_ResultData.rankNumTotal > 0 
                && m_ResultData.rankPointDaily > 0 
                && m_ResultData.rankPointTotal > 0 )
            {
                m_FooterTokkou.gameObject.SetActive( true );
                // The active values start below the final ones by rankPointUp. For example, a
                // rankPointDaily of 500 with a rankPointUp of 120 gives a rankPointDailyActive of
                // 380. Tapping OK in _UpdateStateTop sets them to the finals.
                m_ResultData.rankPointDailyActive = m_ResultData.rankPointDaily - m_ResultData.rankPointUp;
                m_ResultData.rankPointTotalActive = m_ResultData.rankPointTotal - m_ResultData.rankPointUp;
                _UpdateTokkou();

                float coinRate = DataManager.Instance().questManager.coinSpecialRate;
                // A rate of zero or less hides only the coin box window_top_a; the rest of the
                // footer stays as it is.
                if( coinRate <= 0.0f )
                {
                    m_FooterTokkou.transform.Find( "window_top_a" ).gameObject.SetActive( false );
                    
                }
                else
                {
                    // The small bump keeps the truncating cast from losing a point to float error.
                    // For example, 1.15 is stored as slightly less than 1.15 and would become 114;
                    // with the bump it becomes 115.0999 and casts to 115. A rate of 1.5 gives 150.
                    coinRate+=0.001f;
                    int coinRateInt = (int)( coinRate * 100 );

                    // 1桁目.
                    if( coinRateInt < 10 )
                    {
                        m_FooterTokkou.transform.Find( "window_top_a/num_top/num010" ).gameObject.GetComponent< UISprite >().spriteName = "+";
                        m_FooterTokkou.transform.Find( "window_top_a/num_top/num100" ).gameObject.SetActive( false );
                        m_FooterTokkou.transform.Find( "window_top_a/num_top/plus" ).gameObject.SetActive( false );
                    }
                    // 2桁目.
                    else if( coinRateInt < 100 )
                    {
                        m_FooterTokkou.transform.Find( "window_top_a/num_top/num100" ).gameObject.GetComponent< UISprite >().spriteName = "+";
                        m_FooterTokkou.transform.Find( "window_top_a/num_top/plus" ).gameObject.SetActive( false );
                    }
                    // 4桁目.
                    else if (coinRateInt >= 1000)
                    {
                        m_TokkouSprite[3].gameObject.SetActive(true);
                        m_FooterTokkou.transform.Find("window_top_a/num_top/num1000").gameObject.SetActive(true);
                        m_FooterTokkou.transform.Find("window_top_a/num_top/plus_1000").gameObject.SetActive(true);
                        m_FooterTokkou.transform.Find("window_top_a/num_top/plus").gameObject.SetActive(false);

                    }

                    // 各桁を更新する.

                    for( int i=0; i < m_TokkouSprite.Length; ++i )
                    {
                        // digitX ends as 10 to the power i, built by repeated multiplication: 1,
                        // 10, 100, 1000.
                        int digitX = 1;
                        for( int j=0; j < i; ++j )
                        {
                            digitX *= 10;
                        }

                        // Only positions with a nonzero quotient are written, so slots above the
                        // highest digit keep what the size branch above set. For example, 150
                        // writes i = 0, 1 and 2 and leaves i = 3, while 5 writes only i = 0.
                        if( ( coinRateInt / digitX ) > 0 )
                        {
                            m_TokkouSprite[i].spriteName = "num" + Utility.GetDigitValue( coinRateInt, i );
                        }
                    }

                    m_FooterTokkou.SetActive( true );
                }
            }
        }
    }
    private void _ExitStateTopIn()
    {
    }
    private void _UpdateStateTopIn()
    {
        // TOP begins only once m_ResultTop's animation is no longer playing.
        if ( !m_ResultTop.animation.isPlaying )
        {
            _ChangeState( EResultState.eSTATE_TOP );
        }
    }
    private void _InitStateTop()
    {
        // The tutorial starts only if one exists and is still in eSTATE_NONE, so entering TOP
        // again does not restart it.
        if( m_ResultTutorial != null && m_ResultTutorial.state == ResultTutorial.ETutorialResultState.eSTATE_NONE )
        {                
            m_ResultTutorial.Start();
        }
    }
    private void _ExitStateTop()
    {
    }
    private void _UpdateStateTop()
    {
        // levelupNum is assigned below only while experience remains, so this reset stops a
        // level-up from an earlier call from triggering LEVEL_UP_IN again.
        m_ResultData.levelupNum = 0;
        // A press adds all remaining stars and experience at once.
        if( Input.GetButtonDown( "Fire1" ) )
        {
            // 加算中のスターを或いは経験値を飛ばす
            if ( m_ResultData.restStar > 0 )
            {
                m_ResultData.playerDataClone.AddStar( m_ResultData.restStar );
                m_ResultData.restStar = 0;
            }
            if ( m_ResultData.restExp > 0 )
            {
                // A single AddExp with the whole remainder can return a level count above one.
                m_ResultData.levelupNum = m_ResultData.playerDataClone.AddExp( m_ResultData.restExp );
                m_ResultData.restExp = 0;
            }
        }
        else
        {
            if( m_ResultData.restStar > 0 )
            {
                // Without input, one star and one experience point are added per call. For
                // example, a restExp of 3 takes three calls unless an AddExp returns nonzero,
                // which sends the machine to LEVEL_UP_IN with the rest still in restExp.
                m_ResultData.restStar--;
                m_ResultData.playerDataClone.AddStar( 1 );
            }
            if( m_ResultData.restExp > 0 )
            {
                m_ResultData.restExp--;
                m_ResultData.levelupNum =  m_ResultData.playerDataClone.AddExp( 1 );
            }
        }
        // The display and footer are refreshed on every call, after the counts change.
        _UpdateExpStar();
        _UpdateTokkou();
        // レベルアップした場合はレベルアップ変遷へ
        if (m_ResultData.levelupNum > 0)
        {
            // A nonzero level count takes priority over the OK button, even when restExp has just
            // reached 0.
            _ChangeState(EResultState.eSTATE_LEVEL_UP_IN);
        }
        // 経験値が0、レベルアップ0で確認状態になったら
        else if( m_ResultData.restExp <= 0 && m_ResultData.levelupNum == 0 )
        {
            // OKボタンを押したら終了
            CommonButton btn = m_ResultTop.transform.Find( "ok_btn" ).GetComponent< CommonButton >();
            // The collider is switched on once counting is done; this check avoids setting it
            // again on every call.
            if( !btn.GetComponent< BoxCollider >().enabled )
            {
                btn.GetComponent< BoxCollider>().enabled = true;
            }
            if( btn.isTap )
            {
                // ResetTap consumes the tap so that it is not seen again.
                btn.ResetTap();

                // 徳を同期させちゃう
                m_ResultData.rankPointDailyActive = m_ResultData.rankPointDaily;
                m_ResultData.rankPointTotalActive = m_ResultData.rankPointTotal;
                MenuUtility.SetText( "daily_num_pt", m_ResultData.rankPointDailyActive.ToString(), m_FooterTokkou );
                MenuUtility.SetText( "total_num_pt", m_ResultData.rankPointTotalActive.ToString(), m_FooterTokkou );
                SoundCommon.PlaySound("sound_sys_decide", false);
                _ChangeState(EResultState.eSTATE_FRIEND_IN_WAIT);
            }
        }
    }

    private void _InitStateQuestWeibo()
    {
        Transform anchorPanel = GameObject.Find(NORMAL_PANEL_NAME).transform;
        // The weibo panel is stored in m_TreasureTop, replacing whatever that field held;
        // _ExitStateQuestWeibo plays the out animation through the same field.
        m_TreasureTop = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/result/result_get_weibo", anchorPanel);
        m_TreasureTop.animation.Play(TOP_IN_ANIM);
    }
    private void _ExitStateQuestWeibo()
    {
        // The share buttons under UnishareDeliver's own transform are hidden before the panel's
        // out animation plays.
        UnishareDeliver.ud.ShowShareButtons(UnishareDeliver.ud.transform, false);
        m_TreasureTop.animation.Play(TOP_OUT_ANIM);
    }
}
