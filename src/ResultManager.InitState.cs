using UnityEngine;

//==============================================================================
/**
 * リザルトを管理する.
 */
//==============================================================================
public partial class ResultManager : MonoBehaviour 
{
    //==============================================================================
    /**
     * ステートを初期化する.
     */
    //==============================================================================
    private void _InitState()
    {
        m_Time = 0.0f;
        switch( m_State )
        {
            //不正警告
            case EResultState.eSTATE_CHEAT_WARNING:
                _InitStateCheatWarning();
                break;
            //-----------
            
            //フェードイン待機
            case EResultState.eSTATE_FADE_IN_WAIT:
                _InitStateFadeInWait();
                break;
            //-------------

            //開幕演出
            case EResultState.eSTATE_START_ANIM:
                _InitStateStartAnim();
                break;
            //--------------

            //通信待機
            case EResultState.eSTATE_NETWORK_WAIT:
                _InitStateNetworkWait();
                break;

            case EResultState.eSTATE_NETWORK_ERROR:
                _InitStateNetworkError();
                break;
            //-------------

            //TOP
            case EResultState.eSTATE_TOP_IN:
                _InitStateTopIn();
                break;

            case EResultState.eSTATE_TOP:
                _InitStateTop();
                break;

            case EResultState.eSTATE_TOP_OUT:
                _InitStateTopOut();
                break;
            //----------

            //レベルアップ
            case EResultState.eSTATE_LEVEL_UP_IN:
                _InitStateLevelUpIn();
                break;

            case EResultState.eSTATE_LEVEL_UP:
                _InitStateLevelUp();
                break;

            case EResultState.eSTATE_LEVEL_UP_OUT:
                _InitStateLevelUpOut();
                break;
            //---------

            //フレンド結果通信待機
            case EResultState.eSTATE_FRIEND_IN_WAIT:
                _InitStateFriendInWait();
                break;
            //-----------

            //フレンド結果
            case EResultState.eSTATE_FRIEND:
                _InitStateFriend();
                break;
            //-----------

            //フレンド結果通信待機
            case EResultState.eSTATE_FRIEND_WAIT:
                _InitStateFriendWait();
                break;
            //------------

            //フレンド結果通信エラー
            case EResultState.eSTATE_FRIEND_ERROR:
                _InitStateFriendError();
                break;
            //------------

            //宝箱
            case EResultState.eSTATE_TREASURE_IN:
                _InitStateTreasureIn();
                break;

            case EResultState.eSTATE_TREASURE:
                _InitStateTreasure();
                break;

            case EResultState.eSTATE_TREASURE_OUT:
                _InitStateTresureOut();
                break;
            //-----------

            //ガチャ
            case EResultState.eSTATE_GACHA_OPEN:
                _InitStateGachaOpen();
                break;

            case EResultState.eSTATE_CAT_GET:
                _InitStateCatGet();
                break;
            //----------
            
            //獲得リスト
            case EResultState.eSTATE_GET_LIST_IN:
                _InitStateGetListIn();
                break;

            case EResultState.eSTATE_GET_LIST:
                _InitStateGetList();
                break;

            case EResultState.eSTATE_GET_LIST_OUT:
                _InitStateGetListOut();
                break;
            //--------------

            //カード詳細
            case EResultState.eSTATE_CARD_DETAIL_IN:
                _InitStateCardDetailIn();
                break;

            case EResultState.eSTATE_CARD_DETAIL:
                _InitStateCardDetail();
                break;

            case EResultState.eSTATE_CARD_DETAIL_OUT:
                _InitStateCardDetailOut();
                break;
            //-------------

            //コンプリートボーナス
            case EResultState.eSTATE_COMPLETE_BONUS_IN:
                _InitStateCompleteBonusIn();
                break;

            case EResultState.eSTATE_COMPLETE_BONUS:
                _InitStateCompleteBonus();
                break;

            case EResultState.eSTATE_COMPLETE_BONUS_OUT:
                _InitStateCompleteBonusOut();
                break;
            //---------------

            //ランダムボーナス
            case EResultState.eSTATE_BONUS_IN:
                _InitStateBonusIn();
                break;

            case EResultState.eSTATE_BONUS:
                _InitStateBonus();
                break;

            case EResultState.eSTATE_BONUS_OUT:
                _InitStateBonusOut();
                break;
            //---------------

            //イベントボーナス(カード)
            case EResultState.eSTATE_EVENT_BONUS_CARD_IN:
                _InitStateEventBonusCardIn();
                break;

            case EResultState.eSTATE_EVENT_BONUS_CARD:
                _InitStateEventBonusCard();
                break;

            case EResultState.eSTATE_EVENT_BONUS_CARD_OUT:
                _InitStateEventBonusCardOut();
                break;
            //-------------

            //イベントボーナス
            case EResultState.eSTATE_EVENT_BONUS_IN:
                _InitStateEventBonusIn();
                break;

            case EResultState.eSTATE_EVENT_BONUS:
                _InitStateEventBonus();
                break;

            case EResultState.eSTATE_EVENT_BONUS_OUT:
                _InitStateEventBonusOut();
                break;
            //---------------

            //スロット解放
            case EResultState.eSTATE_SLOT_UNLOCK_IN:
                _InitStateSlotUnlockIn();
                break;

            case EResultState.eSTATE_SLOT_UNLOCK:
                _InitStateSlotUnlock();
                break;

            case EResultState.eSTATE_SLOT_UNLOCK_OUT:
                _InitStateSlotUnlockOut();
                break;
            //-----------

            //ストーンレビュー確認ダイアログ
            case EResultState.eSTATE_REVIEW_STONE_CONFIRM_IN:
                _InitStateReviewStoneConfirmIn();
                break;

            case EResultState.eSTATE_REVIEW_STONE_CONFIRM:
                _InitStateReviewStoneConfirm();
                break;

            case EResultState.eSTATE_REVIEW_STONE_CONFIRM_OUT:
                _InitStateReviewStoneConfirmOut();
                break;
            //--------------------

            //ストーンレビュー送信待機
            case EResultState.eSTATE_REVIEW_STONE_NETWORK_WAIT:
                _InitStateReviewStoneNetworkWait();
                break;

            case EResultState.eSTATE_REVIEW_STONE_NETWORK_ERROR:
                _InitStateReviewStoneNetworkError();
                break;
            //--------------

            //ストーンレビュー結果ダイアログ
            case EResultState.eSTATE_REVIEW_STONE_RESULT_IN:
                _InitStateReviewStoneResultIn();
                break;

            case EResultState.eSTATE_REVIEW_STONE_RESULT:
                _InitStateReviewStoneResult();
                break;

            case EResultState.eSTATE_REVIEW_STONE_RESULT_OUT:
                _InitStateReviewStoneResultOut();
                break;
            //--------------------

            //次のクエストダイアログ
            case EResultState.eSTATE_NEXT_QUEST_IN:
                _InitStateNextQuestIn();
                break;
            
            case EResultState.eSTATE_NEXT_QUEST:
                _InitStateNextQuest();
                break;
            
            case EResultState.eSTATE_NEXT_QUEST_OUT:
                _InitStateNextQuestOut();
                break;
            //--------------

            //クエスト挑戦不可ダイアログ
            case EResultState.eSTATE_NEXT_QUEST_IMPOSSIBLE_IN:
                _InitStateNextQuestImpossibleIn();
                break;

            case EResultState.eSTATE_NEXT_QUEST_IMPOSSIBLE:
                _InitStateNextQuestImpossible();
                break;

            case EResultState.eSTATE_NEXT_QUEST_IMPOSSIBLE_OUT:
                _InitStateNextQuestImpossibleOut();
                break;
            //-------------------------

            //クエスト挑戦送信待機
            case EResultState.eSTATE_NEXT_QUEST_NETWORK_WAIT:
                _InitStateNextQuestNetworkWait();
                break;

            case EResultState.eSTATE_NEXT_QUEST_NETWORK_ERROR:
                _InitStateNextQuestNetworkError();
                break;
            //--------------

            //協力クエストダイアログ
            case EResultState.eSTATE_NEXT_QUEST_COOP_IN:
                _InitStateNextQuestCoopIn();
                break;

            case EResultState.eSTATE_NEXT_QUEST_COOP:
                _InitStateNextQuestCoop();
                break;

            case EResultState.eSTATE_NEXT_QUEST_COOP_OUT:
                _InitStateNextQuestCoopOut();
                break;
            //--------------

            //協力カード詳細
            case EResultState.eSTATE_COOP_CARD_DETAIL_IN:
                _InitStateCoopCardDetailIn();
                break;

            case EResultState.eSTATE_COOP_CARD_DETAIL:
                _InitStateCoopCardDetail();
                break;

            case EResultState.eSTATE_COOP_CARD_DETAIL_OUT:
                _InitStateCoopCardDetailOut();
                break;
            //--------------

            //協力カード確認ダイアログ
            case EResultState.eSTATE_COOP_CONFIRM_IN:
                _InitStateCoopConfirmIn();
                break;

            case EResultState.eSTATE_COOP_CONFIRM:
                _InitStateCoopConfirm();
                break;

            case EResultState.eSTATE_COOP_CONFIRM_OUT:
                _InitStateCoopConfirmOut();
                break;
            //--------------------
            
            //ページ切り替え
            case EResultState.eSTATE_CHANGE_PAGE_IN:
                _InitStateChangePageIn();
                break;
            
            case EResultState.eSTATE_CHANGE_PAGE:
                _InitStateChangePage();
                break;
            
            case EResultState.eSTATE_CHANGE_PAGE_OUT:
                _InitStateChangePageOut();
                break;
            //------------

            //ヘルプカード挑戦要求送信待機
            case EResultState.eSTATE_NEXT_QUEST_COOP_NETWORK_WAIT:
                _InitStateNextQuestCoopNetworkWait();
                break;

            case EResultState.eSTATE_NEXT_QUEST_COOP_NETWORK_ERROR:
                _InitStateNextQuestCoopNetworkError();
                break;
            //--------------

            //クエスト挑戦スタミナ不足
            case EResultState.eSTATE_NEXT_QUEST_STAMINA:
                _InitStateNextQuestStamina();
                break;
            //--------

            //アイテムリスト
            case EResultState.eSTATE_ITEM_LIST_IN:
                _InitStateItemListIn();
                break;

            case EResultState.eSTATE_ITEM_LIST:
                _InitStateItemList();
                break;

            case EResultState.eSTATE_ITEM_LIST_OUT:
                _InitStateItemListOut();
                break;
            //---------

            //アイテム使用確認ダイアログ
            case EResultState.eSTATE_ITEM_USE_CONFIRM_IN:
                _InitStateItemUseConfirmIn();
                break;

            case EResultState.eSTATE_ITEM_USE_CONFIRM:
                _InitStateItemUseConfirm();
                break;

            case EResultState.eSTATE_ITEM_USE_CONFIRM_OUT:
                _InitStateItemUseConfirmOut();
                break;
            //---------------------

            //アイテム使用不可ダイアログ
            case EResultState.eSTATE_ITEM_USE_IMPOSSIBLE_IN:
                _InitStateItemUseImpossibleIn();
                break;

            case EResultState.eSTATE_ITEM_USE_IMPOSSIBLE:
                _InitStateItemUseImpossible();
                break;

            case EResultState.eSTATE_ITEM_USE_IMPOSSIBLE_OUT:
                _InitStateItemUseImpossibleOut();
                break;
            //------------------

            //アイテム不足ダイアログ
            case EResultState.eSTATE_ITEM_USE_NO_ITEM_IN:
                _InitStateItemUseNoItemIn();
                break;

            case EResultState.eSTATE_ITEM_USE_NO_ITEM:
                _InitStateItemUseNoItem();
                break;

            case EResultState.eSTATE_ITEM_USE_NO_ITEM_OUT:
                _InitStateItemUseNoItemOut();
                break;
            //-------------

            //アイテム使用送信待機
            case EResultState.eSTATE_ITEM_NETWORK_WAIT:
                _InitStateItemNetworkWait();
                break;

            case EResultState.eSTATE_ITEM_NETWORK_ERROR:
                _InitStateItemNetworkError();
                break;
            //-------------

            //アイテム使用結果ダイアログ
            case EResultState.eSTATE_ITEM_USE_RESULT_IN:
                _InitStateItemUseResultIn();
                break;

            case EResultState.eSTATE_ITEM_USE_RESULT:
                _InitStateItemUseResult();
                break;

            case EResultState.eSTATE_ITEM_USE_RESULT_OUT:
                _InitStateItemUseResultOut();
                break;
            //-------------------

            //ショップ商品リスト送信待機
            case EResultState.eSTATE_SHOP_LIST_NETWORK_WAIT:
                _InitStateShopListNetworkWait();
                break;

            case EResultState.eSTATE_SHOP_LIST_NETWORK_ERROR:
                _InitStateShopListNetworkError();
                break;
            //--------------

            //ショップ商品リスト
            case EResultState.eSTATE_SHOP_LIST_IN:
                _InitStateShopListIn();
                break;

            case EResultState.eSTATE_SHOP_LIST:
                _InitStateShopList();
                break;

            case EResultState.eSTATE_SHOP_LIST_OUT:
                _InitStateShopListOut();
                break;
            //------------

            //ショップ購入確認ダイアログ
            case EResultState.eSTATE_SHOP_BUY_CONFIRM_IN:
                _InitStateShopBuyConfirmIn();
                break;

            case EResultState.eSTATE_SHOP_BUY_CONFIRM:
                _InitStateShopBuyConfirm();
                break;

            case EResultState.eSTATE_SHOP_BUY_CONFIRM_OUT:
                _InitStateShopBuyConfirmOut();
                break;
            //--------------------

            //ショップ購入不可ダイアログ
            case EResultState.eSTATE_SHOP_BUY_IMPOSSIBLE_IN:
                _InitStateShopBuyImpossibleIn();
                break;

            case EResultState.eSTATE_SHOP_BUY_IMPOSSIBLE:
                _InitStateShopBuyImpossible();
                break;

            case EResultState.eSTATE_SHOP_BUY_IMPOSSIBLE_OUT:
                _InitStateShopBuyImpossibleOut();
                break;
            //------------------

            //ショップ購入所持上限ダイアログ
            case EResultState.eSTATE_SHOP_BUY_HOLD_OVER_IN:
                _InitStateShopBuyHoldOverIn();
                break;

            case EResultState.eSTATE_SHOP_BUY_HOLD_OVER:
                _InitStateShopBuyHoldOver();
                break;

            case EResultState.eSTATE_SHOP_BUY_HOLD_OVER_OUT:
                _InitStateShopBuyHoldOverOut();
                break;
            //------------------

            //ショップ購入送信待機
            case EResultState.eSTATE_SHOP_BUY_NETWORK_WAIT:
                _InitStateShopBuyNetworkWait();
                break;

            case EResultState.eSTATE_SHOP_BUY_NETWORK_ERROR:
                _InitStateShopBuyNetworkError();
                break;
            //---------------

            //ショップ購入結果ダイアログ
            case EResultState.eSTATE_SHOP_BUY_RESULT_IN:
                _InitStateShopBuyResultIn();
                break;

            case EResultState.eSTATE_SHOP_BUY_RESULT:
                _InitStateShopBuyResult();
                break;

            case EResultState.eSTATE_SHOP_BUY_RESULT_OUT:
                _InitStateShopBuyResultOut();
                break;
            //-------------------

            //ストーンショップ
            case EResultState.eSTATE_STONE_SHOP_IN:
                _InitStateStoneShopIn();
                break;

            case EResultState.eSTATE_STONE_SHOP:
                _InitStateStoneShop();
                break;

            case EResultState.eSTATE_STONE_SHOP_OUT:
                _InitStateStoneShopOut();
                break;
            //---------------

            //ストーン所持満杯ダイアログ
            case EResultState.eSTATE_STONE_HOLD_OVER_IN:
                _InitStateStoneHoldOverIn();
                break;

            case EResultState.eSTATE_STONE_HOLD_OVER:
                _InitStateStoneHoldOver();
                break;

            case EResultState.eSTATE_STONE_HOLD_OVER_OUT:
                _InitStateStoneHoldOverOut();
                break;
            //----------------

            //ストーン購入確認ダイアログ
            case EResultState.eSTATE_STONE_CONFIRM:
                _InitStateStoneConfirm();
                break;
            //----------------

            #if UNITY_IOS
            //ストーン購入Apple モード
            case EResultState.eSTATE_STONE_APPLE_MODE:
                _InitStateStoneAppleMode();
                break;

            case EResultState.eSTATE_STONE_APPLE_MODE_ERROR:
                _InitStateStoneAppleModeError();
                break;
            //-------------


            //ストーン購入Apple 商品一覧取得
            case EResultState.eSTATE_STONE_APPLE_PRODUCT_LIST:
                _InitStateStoneAppleProductList();
                break;

            case EResultState.eSTATE_STONE_APPLE_PRODUCT_ERROR:
                _InitStateStoneAppleProductError();
                break;
            //--------------

            //ストーン購入Apple 商品購入
            case EResultState.eSTATE_STONE_APPLE_BUY_PRODUCT:
                _InitStateStoneAppleBuyProduct();
                break;

            case EResultState.eSTATE_STONE_APPLE_BUY_ERROR:
                _InitStateStoneAppleBuyError();
                break;

            case EResultState.eSTATE_STONE_APPLE_BUY_TIME_OUT:
                _InitStateStoneAppleBuyTimeOut();
                break;
            //--------------

            //ストーン購入Apple 商品消費
            case EResultState.eSTATE_STONE_APPLE_CONSUME_PRODUCT:
                _InitStateStoneAppleConsumeProduct();
                break;

            case EResultState.eSTATE_STONE_APPLE_CONSUME_ERROR:
                _InitStateStoneAppleConsumeError();
                break;
            //--------------

            //ストーン購入Apple レシート確認
            case EResultState.eSTATE_STONE_APPLE_RECEIPT_CONFIRM:
                _InitStateStoneAppleReceiptConfirm();
                break;

            case EResultState.eSTATE_STONE_APPLE_RECEIPT_ERROR:
                _InitStateStoneAppleReceiptError();
                break;
            //--------------
            #endif

            //ストーン購入送信待機
            case EResultState.eSTATE_STONE_BUY_NETWORK_WAIT:
                _InitStateStoneBuyNetworkWait();
                break;

            case EResultState.eSTATE_STONE_BUY_NETWORK_ERROR:
                _InitStateStoneBuyNetworkError();
                break;
            //---------------

            //ストーン購入結果ダイアログ
            case EResultState.eSTATE_STONE_BUY_RESULT_IN:
                _InitStateStoneBuyResultIn();
                break;

            case EResultState.eSTATE_STONE_BUY_RESULT:
                _InitStateStoneBuyResult();
                break;

            case EResultState.eSTATE_STONE_BUY_RESULT_OUT:
                _InitStateStoneBuyResultOut();
                break;
            //-------------------

            //フェード待機
            case EResultState.eSTATE_FADE_OUT_WAIT:
                _InitStateFadeOutWait();
                break;
            //------------

            //Weibo共有
            case EResultState.eSTATE_SHARE_WEIBO:
                _InitStateQuestWeibo();
                break;
            //------------

            //ストーン購入 決済状況取得
            case EResultState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT:
                _InitStateStoneCheckValidPayment();
                break;

            case EResultState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT_STATUS:
                _InitWaitPaymenyStatusCode();
                break;
            //-------------
        }
    }
}
