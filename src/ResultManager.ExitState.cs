/*
 * Leaves the current state of the result screen's state machine. _ExitState reads m_State, calls
 * the single exit method paired with that value, and then sets m_State to eSTATE_NONE. The switch
 * only dispatches; each exit method is a separate member of this partial class. Because the reset
 * comes after the dispatch, the caller must call _ExitState while m_State still holds the state
 * being left and before it writes the next state. If the new state is written first, that state's
 * exit method runs instead and the new value is then wiped to eSTATE_NONE.
 */
using UnityEngine;

/// <summary>
/// ResultManager
/// </summary>
public partial class ResultManager : MonoBehaviour
{
	/// <summary>
	/// ExitState.
	/// </summary>
	private void _ExitState()
	{
		// There is no default branch. Any value without a case here, eSTATE_NONE included, runs no
		// exit method and goes straight to the reset below. A second call in a row therefore calls
		// nothing: the first call leaves m_State at eSTATE_NONE, and the second finds no matching
		// case.
		switch (m_State)
		{
			// Each case calls exactly one method and then breaks, so one call never runs two exit
			// methods. For example, with m_State equal to eSTATE_FADE_IN_WAIT, only
			// _ExitStateFadeInWait runs, and then m_State becomes eSTATE_NONE.
			case EResultState.eSTATE_FADE_IN_WAIT:						_ExitStateFadeInWait();						break;	//!< フェードイン待ち
			// The cheat warning is a single state with one exit method and no separate entry or
			// leaving phase.
			case EResultState.eSTATE_CHEAT_WARNING:						_ExitStateCheatWarning();					break;	//!< 不正の時の警告
			case EResultState.eSTATE_START_ANIM:						_ExitStateStartAnim();						break;	//!< スタートアニメ
			// The wait and the error for this request are separate states, each with its own case.
			// Leaving the error state runs _ExitStateNetworkError, not the waiting state's method.
			case EResultState.eSTATE_NETWORK_WAIT:						_ExitStateNetwoekWait();					break;	//!< ネットワーク待ち
			case EResultState.eSTATE_NETWORK_ERROR:						_ExitStateNetworkError();					break;	//!< ネットワークエラー
			case EResultState.eSTATE_TOP_IN:							_ExitStateNetwoekWait();					break;	//!< トップという名のスタート
			// The top screen's main and leaving phases each map to a differently named exit
			// method.
			case EResultState.eSTATE_TOP:								_ExitStateTop();							break;	//!< トップ
			case EResultState.eSTATE_TOP_OUT:							_ExitStateTopOut();							break;	//!< トップから次へ
			// Level-up starts a pattern that recurs through most of this switch. An _IN state, a
			// plain state and an _OUT state each get their own case and their own exit method.
			case EResultState.eSTATE_LEVEL_UP_IN:						_ExitStateLevelUpIn();						break;	//!< レベルアップへ
			case EResultState.eSTATE_LEVEL_UP:							_ExitStateLevelUp();						break;	//!< レベルアップ
			case EResultState.eSTATE_LEVEL_UP_OUT:						_ExitStateLevelUpOut();						break;	//!< レベルアップから次へ
			// The friend group has a wait-to-enter state, the main state, a sending state and an
			// error state, all handled in this block.
			case EResultState.eSTATE_FRIEND_IN_WAIT:					_ExitStateFriendInWait();					break;	//!< フレンド申請への移行待ち
			case EResultState.eSTATE_FRIEND:							_ExitStateFriend();							break;	//!< フレンド申請
			case EResultState.eSTATE_FRIEND_WAIT:						_ExitStateFriendWait();						break;	//!< フレンド申請送信中
			case EResultState.eSTATE_FRIEND_ERROR:						_ExitStateFriendWait();						break;	//!< フレンド送信エラー
			// Treasure follows the same _IN, main and _OUT split as level-up.
			case EResultState.eSTATE_TREASURE_IN:						_ExitStateTreasureIn();						break;	//!< 宝箱獲得へ
			case EResultState.eSTATE_TREASURE:							_ExitStateTreasure();						break;	//!< 宝箱獲得
			case EResultState.eSTATE_TREASURE_OUT:						_ExitStateTreasureOut();					break;	//!< 宝箱獲得から次へ
			// Gacha open and cat get are single states with no _IN or _OUT partner. Leaving either
			// one runs only its own method.
			case EResultState.eSTATE_GACHA_OPEN:						_ExitStateGachaOpen();						break;	//!< ガチャ獲得
			case EResultState.eSTATE_CAT_GET:							_ExitStateCatGet();							break;	//!< 黒猫ガチャ獲得
			// The reward list keeps the three-phase split: entry, shown and leaving.
			case EResultState.eSTATE_GET_LIST_IN:						_ExitStateGetListIn();						break;	//!< 報酬リストへ
			case EResultState.eSTATE_GET_LIST:							_ExitStateGetList();						break;	//!< 報酬リスト
			case EResultState.eSTATE_GET_LIST_OUT:						_ExitStateGetListOut();						break;	//!< 報酬リストから次へ
			// Card detail has its own three exit methods, separate from the co-op card detail
			// cases further down.
			case EResultState.eSTATE_CARD_DETAIL_IN:					_ExitStateCardDetailIn();					break;	//!< カード詳細へ
			case EResultState.eSTATE_CARD_DETAIL:						_ExitStateCardDetail();						break;	//!< カード詳細
			case EResultState.eSTATE_CARD_DETAIL_OUT:					_ExitStateCardDetailOut();					break;	//!< カード詳細から次へ
			
			// The reward groups from here through slot unlock each have distinct _IN, main and
			// _OUT exit methods. The order of the case labels has no effect, because the switch
			// jumps only to the label that matches.
			case EResultState.eSTATE_COMPLETE_BONUS_IN:					_ExitStateCompleteBonusIn();				break;	//!< コンプリートボーナス獲得へ
			case EResultState.eSTATE_COMPLETE_BONUS:					_ExitStateCompleteBonus();					break;	//!< コンプリートボーナス獲得
			case EResultState.eSTATE_COMPLETE_BONUS_OUT:				_ExitStateCompleteBonusOut();				break;	//!< コンプリートボーナス獲得から次へ
			
			case EResultState.eSTATE_BONUS_IN:							_ExitStateBonusIn();						break;	//!< ボーナス獲得へ
			case EResultState.eSTATE_BONUS:								_ExitStateBonus();							break;	//!< ボーナス獲得
			case EResultState.eSTATE_BONUS_OUT:							_ExitStateBonusOut();						break;	//!< ボーナス獲得から次へ
			
			// Event bonus card and event bonus are two separate groups with separate methods, even
			// though their names overlap.
			case EResultState.eSTATE_EVENT_BONUS_CARD_IN:				_ExitStateEventBonusCardIn();				break;	//!< イベントボーナスカード獲得へ
			case EResultState.eSTATE_EVENT_BONUS_CARD:					_ExitStateEventBonusCard();					break;	//!< イベントボーナスカード獲得
			case EResultState.eSTATE_EVENT_BONUS_CARD_OUT:				_ExitStateEventBonusCardOut();				break;	//!< イベントボーナスカード獲得から次へ
			
			case EResultState.eSTATE_EVENT_BONUS_IN:					_ExitStateEventBonusIn();					break;	//!< イベントボーナス獲得へ
			case EResultState.eSTATE_EVENT_BONUS:						_ExitStateEventBonus();						break;	//!< イベントボーナス獲得
			case EResultState.eSTATE_EVENT_BONUS_OUT:					_ExitStateEventBonusOut();					break;	//!< イベントボーナス獲得から次へ
			
			// Slot unlock is the last of the reward groups that use the three-phase split.
			case EResultState.eSTATE_SLOT_UNLOCK_IN:					_ExitStateSlotUnlockIn();					break;	//!< スロット解放へ
			case EResultState.eSTATE_SLOT_UNLOCK:						_ExitStateSlotUnlock();						break;	//!< スロット解放
			case EResultState.eSTATE_SLOT_UNLOCK_OUT:					_ExitStateSlotUnlockOut();					break;	//!< スロット解放から次へ
			
			// This block has its own network wait and error states, separate from the ones near
			// the top. Each request path therefore leaves through its own exit method.
			case EResultState.eSTATE_REVIEW_STONE_CONFIRM_IN:			_ExitStateReviewStoneConfirmIn();			break;	//!< チュートリアル特訓結果に進むか確認の開始
			case EResultState.eSTATE_REVIEW_STONE_CONFIRM:				_ExitStateReviewStoneConfirm();				break;	//!< チュートリアル特訓結果に進むか確認
			case EResultState.eSTATE_REVIEW_STONE_CONFIRM_OUT:			_ExitStateReviewStoneConfirmOut();			break;	//!< チュートリアル特訓結果に進むか確認の閉じ
			case EResultState.eSTATE_REVIEW_STONE_NETWORK_WAIT:			_ExitStateReviewStoneNetworkWait();			break;	//!< ネットワーク待ち
			case EResultState.eSTATE_REVIEW_STONE_NETWORK_ERROR:		_ExitStateReviewStoneNetworkError();		break;	//!< ネットワークエラー
			case EResultState.eSTATE_REVIEW_STONE_RESULT_IN:			_ExitStateReviewStoneResultIn();			break;	//!< チュートリアル特訓結果へ
			case EResultState.eSTATE_REVIEW_STONE_RESULT:				_ExitStateReviewStoneResult();				break;	//!< チュートリアル特訓結果
			case EResultState.eSTATE_REVIEW_STONE_RESULT_OUT:			_ExitStateReviewStoneResultOut();			break;	//!< チュートリアル特訓結果から次へ
			
			// Next quest has three variants: going out, not going out, and going out with a co-op
			// partner. Each variant has its own _IN, main and _OUT cases.
			case EResultState.eSTATE_NEXT_QUEST_IN:						_ExitStateNextQuestIn();					break;	//!< 出陣する開始
			case EResultState.eSTATE_NEXT_QUEST:						_ExitStateNextQuest();						break;	//!< 出陣する
			case EResultState.eSTATE_NEXT_QUEST_OUT:					_ExitStateNextQuestOut();					break;	//!< 出陣する閉じ
			case EResultState.eSTATE_NEXT_QUEST_IMPOSSIBLE_IN:			_ExitStateNextQuestImpossibleIn();			break;	//!< 出陣しない開始
			case EResultState.eSTATE_NEXT_QUEST_IMPOSSIBLE:				_ExitStateNextQuestImpossible();			break;	//!< 出陣しない
			case EResultState.eSTATE_NEXT_QUEST_IMPOSSIBLE_OUT:			_ExitStateNextQuestImpossibleOut();			break;	//!< 出陣しない閉じ
			// These network wait and error states belong to the next-quest path and have exit
			// methods distinct from the other network states.
			case EResultState.eSTATE_NEXT_QUEST_NETWORK_WAIT:			_ExitStateNextQuestNetworkWait();			break;	//!< ネットワーク待ち
			case EResultState.eSTATE_NEXT_QUEST_NETWORK_ERROR:			_ExitStateNextQuestNetworkError();			break;	//!< ネットワークエラー
			case EResultState.eSTATE_NEXT_QUEST_COOP_IN:				_ExitStateNextQuestCoopIn();				break;	//!< 協力者で出陣する開始
			case EResultState.eSTATE_NEXT_QUEST_COOP:					_ExitStateNextQuestCoop();					break;	//!< 協力者で出陣する
			case EResultState.eSTATE_NEXT_QUEST_COOP_OUT:				_ExitStateNextQuestCoopOut();				break;	//!< 協力者で出陣する閉じ
			
			// Co-op card detail and co-op confirm each have their own three-phase set of exit
			// methods.
			case EResultState.eSTATE_COOP_CARD_DETAIL_IN:				_ExitStateCoopCardDetailIn();				break;	//!< 協力者巨神兵カード詳細へ
			case EResultState.eSTATE_COOP_CARD_DETAIL:					_ExitStateCoopCardDetail();					break;	//!< 協力者巨神兵カード詳細
			case EResultState.eSTATE_COOP_CARD_DETAIL_OUT:				_ExitStateCoopCardDetailOut();				break;	//!< 協力者巨神兵カード詳細から次へ
			
			case EResultState.eSTATE_COOP_CONFIRM_IN:					_ExitStateCoopConfirmIn();					break;	//!< 協力者巨神兵確認への移行
			case EResultState.eSTATE_COOP_CONFIRM:						_ExitStateCoopConfirm();					break;	//!< 協力者巨神兵確認
			case EResultState.eSTATE_COOP_CONFIRM_OUT:					_ExitStateCoopConfirmOut();					break;	//!< 協力者巨神兵確認からの移行
			
			// Page change has an entry, a main and an ending phase, each with its own exit method.
			case EResultState.eSTATE_CHANGE_PAGE_IN:					_ExitStateChangePageIn();					break;	//!< ページ変更の開始
			case EResultState.eSTATE_CHANGE_PAGE:						_ExitStateChangePage();						break;	//!< ページ変更
			case EResultState.eSTATE_CHANGE_PAGE_OUT:					_ExitStateChangePageOut();					break;	//!< ページ変更の終了
			
			// The co-op next-quest network states sit here, apart from the other next-quest cases.
			// Where a case appears in the switch does not change which method it calls.
			case EResultState.eSTATE_NEXT_QUEST_COOP_NETWORK_WAIT:		_ExitStateNextQuestCoopNetworkWait();		break;	//!< ネットワーク待ち
			case EResultState.eSTATE_NEXT_QUEST_COOP_NETWORK_ERROR:		_ExitStateNextQuestCoopNetworkError();		break;	//!< ネットワークエラー
			
			// The stamina warning is a single state with one exit method.
			case EResultState.eSTATE_NEXT_QUEST_STAMINA:					_ExitStateNextQuestStamina();				break;	//!< スタミナで警告
			
			// The item block runs from the list through use confirmation, the cannot-use and
			// no-item notices, the network states and the result. Each phase has its own method.
			case EResultState.eSTATE_ITEM_LIST_IN:						_ExitStateItemListIn();						break;	//!< アイテム所持数へ
			case EResultState.eSTATE_ITEM_LIST:							_ExitStateItemList();						break;	//!< アイテム所持数
			case EResultState.eSTATE_ITEM_LIST_OUT:						_ExitStateItemListOut();					break;	//!< アイテム所持数から次へ
			case EResultState.eSTATE_ITEM_USE_CONFIRM_IN:				_ExitStateItemUseConfirmIn();				break;	//!< アイテム使用確認の開始
			case EResultState.eSTATE_ITEM_USE_CONFIRM:					_ExitStateItemUseConfirm();					break;	//!< アイテム使用確認
			case EResultState.eSTATE_ITEM_USE_CONFIRM_OUT:				_ExitStateItemUseConfirmOut();				break;	//!< アイテム使用確認の終了
			case EResultState.eSTATE_ITEM_USE_IMPOSSIBLE_IN:			_ExitStateItemUseImpossibleIn();			break;	//!< アイテム使用不可の開始
			case EResultState.eSTATE_ITEM_USE_IMPOSSIBLE:				_ExitStateItemUseImpossible();				break;	//!< アイテム使用不可
			case EResultState.eSTATE_ITEM_USE_IMPOSSIBLE_OUT:			_ExitStateItemUseImpossibleOut();			break;	//!< アイテム使用不可の終了
			case EResultState.eSTATE_ITEM_USE_NO_ITEM_IN:				_ExitStateItemUseNoItemIn();				break;	//!< アイテム使用で警告（アイテムがない）の開始
			case EResultState.eSTATE_ITEM_USE_NO_ITEM:					_ExitStateItemUseNoItem();					break;	//!< アイテム使用で警告（アイテムがない）
			case EResultState.eSTATE_ITEM_USE_NO_ITEM_OUT:				_ExitStateItemUseNoItemOut();				break;	//!< アイテム使用で警告（アイテムがない）の終了
			// These are the item path's own network wait and error states.
			case EResultState.eSTATE_ITEM_NETWORK_WAIT:					_ExitStateItemNetworkWait();				break;	//!< ネットワーク待ち
			case EResultState.eSTATE_ITEM_NETWORK_ERROR:				_ExitStateItemNetworkError();				break;	//!< ネットワークエラー
			case EResultState.eSTATE_ITEM_USE_RESULT_IN:				_ExitStateItemUseResultIn();				break;	//!< アイテム使用結果の開始
			case EResultState.eSTATE_ITEM_USE_RESULT:					_ExitStateItemUseResult();					break;	//!< アイテム使用結果
			case EResultState.eSTATE_ITEM_USE_RESULT_OUT:				_ExitStateItemUseResultOut();				break;	//!< アイテム使用結果の終了
			
			// The shop-list network states appear before the list's _IN state in this switch. Each
			// is handled on its own.
			case EResultState.eSTATE_SHOP_LIST_NETWORK_WAIT:			_ExitStateShopListNetworkWait();			break;	//!< アイテムショップリストネットワーク待ち
			case EResultState.eSTATE_SHOP_LIST_NETWORK_ERROR:			_ExitStateShopListNetworkWait();			break;	//!< アイテムショップリストネットワークエラー
			case EResultState.eSTATE_SHOP_LIST_IN:						_ExitStateShopListIn();						break;	//!< アイテムショップリストへ
			case EResultState.eSTATE_SHOP_LIST:							_ExitStateShopList();						break;	//!< アイテムショップリスト
			case EResultState.eSTATE_SHOP_LIST_OUT:						_ExitStateShopListOut();					break;	//!< アイテムショップリストから次へ
			// Purchase confirmation, cannot-buy and hold-over each use the three-phase split.
			case EResultState.eSTATE_SHOP_BUY_CONFIRM_IN:				_ExitStateShopBuyConfirmIn();				break;	//!< アイテムショップ購入確認の開始
			case EResultState.eSTATE_SHOP_BUY_CONFIRM:					_ExitStateShopBuyConfirm();					break;	//!< アイテムショップ購入確認
			case EResultState.eSTATE_SHOP_BUY_CONFIRM_OUT:				_ExitStateShopBuyConfirmOut();				break;	//!< アイテムショップ購入確認の終了
			case EResultState.eSTATE_SHOP_BUY_IMPOSSIBLE_IN:			_ExitStateShopBuyImpossibleIn();			break;	//!< アイテムショップ購入不可の開始
			case EResultState.eSTATE_SHOP_BUY_IMPOSSIBLE:				_ExitStateShopBuyImpossible();				break;	//!< アイテムショップ購入不可
			case EResultState.eSTATE_SHOP_BUY_IMPOSSIBLE_OUT:			_ExitStateShopBuyImpossibleOut();			break;	//!< アイテムショップ購入不可の終了
			case EResultState.eSTATE_SHOP_BUY_HOLD_OVER_IN:				_ExitStateShopBuyHoldOverIn();				break;	//!< 所持数オーバー：使用確認の開始
			case EResultState.eSTATE_SHOP_BUY_HOLD_OVER:				_ExitStateShopBuyHoldOver();				break;	//!< 所持数オーバー：使用確認
			case EResultState.eSTATE_SHOP_BUY_HOLD_OVER_OUT:			_ExitStateShopBuyHoldOverOut();				break;	//!< 所持数オーバー：使用確認の終了
			// These are the purchase request's network states, separate from the shop-list network
			// states above.
			case EResultState.eSTATE_SHOP_BUY_NETWORK_WAIT:				_ExitStateShopBuyNetworkWait();				break;	//!< アイテムショップ購入ネットワーク待ち
			case EResultState.eSTATE_SHOP_BUY_NETWORK_ERROR:			_ExitStateShopBuyNetworkError();			break;	//!< アイテムショップ購入ネットワークエラー
			// The purchase result closes the item shop block with its own three exit methods.
			case EResultState.eSTATE_SHOP_BUY_RESULT_IN:				_ExitStateShopBuyResultIn();				break;	//!< アイテムショップ購入結果の開始
			case EResultState.eSTATE_SHOP_BUY_RESULT:					_ExitStateShopBuyResult();					break;	//!< アイテムショップ購入結果
			case EResultState.eSTATE_SHOP_BUY_RESULT_OUT:				_ExitStateShopBuyResultOut();				break;	//!< アイテムショップ購入結果の終了

			// This stone shop block repeats the shop list and hold-over screens under separate
			// states, with separate exit methods from the item shop ones.
			case EResultState.eSTATE_STONE_SHOP_IN:						_ExitStateStoneShopIn();					break;	//!< 魔法石が足りないでアイテムショップリストへ
			case EResultState.eSTATE_STONE_SHOP:						_ExitStateStoneShop();						break;	//!< 魔法石が足りないでアイテムショップリスト
			case EResultState.eSTATE_STONE_SHOP_OUT:					_ExitStateStoneShopOut();					break;	//!< 魔法石が足りないでアイテムショップリストから次へ
			case EResultState.eSTATE_STONE_HOLD_OVER_IN:				_ExitStateStoneHoldOverIn();				break;	//!< 魔法石が足りないで所持数オーバーへ
			case EResultState.eSTATE_STONE_HOLD_OVER:					_ExitStateStoneHoldOver();					break;	//!< 魔法石が足りないで所持数オーバー
			case EResultState.eSTATE_STONE_HOLD_OVER_OUT:				_ExitStateStoneHoldOverOut();				break;	//!< 魔法石が足りないで所持数オーバーから次へ
			// Stone confirmation is a single state with one exit method.
			case EResultState.eSTATE_STONE_CONFIRM:						_ExitStateStoneConfirm();					break;	//!< 魔法石確認
			// Each step of the Apple store purchase has its own step state and error state, and
			// each has a distinct exit method. The steps are the mode check, the product list, the
			// purchase, the consume step and the receipt check. The purchase step also has a
			// time-out state.
			case EResultState.eSTATE_STONE_APPLE_MODE:					_ExitStateStoneAppleMode();					break;	//!< 魔法石 Apple 状態確認
			case EResultState.eSTATE_STONE_APPLE_MODE_ERROR:			_ExitStateStoneAppleModeError();			break;	//!< 魔法石 Apple 状態確認エラー
			case EResultState.eSTATE_STONE_APPLE_PRODUCT_LIST:			_ExitStateStoneAppleProductList();			break;	//!< 魔法石 Apple 商品リスト
			case EResultState.eSTATE_STONE_APPLE_PRODUCT_ERROR:			_ExitStateStoneAppleProductError();			break;	//!< 魔法石 Apple 商品リストエラー
			case EResultState.eSTATE_STONE_APPLE_BUY_PRODUCT:			_ExitStateStoneAppleBuyProduct();			break;	//!< 魔法石 Apple 課金開始
			case EResultState.eSTATE_STONE_APPLE_BUY_ERROR:				_ExitStateStoneAppleBuyError();				break;	//!< 魔法石 Apple 課金エラー
			case EResultState.eSTATE_STONE_APPLE_BUY_TIME_OUT:			_ExitStateStoneAppleBuyTimeOut();			break;	//!< 魔法石 Apple 課金タイムアウト
			case EResultState.eSTATE_STONE_APPLE_CONSUME_PRODUCT:		_ExitStateStoneAppleConsumeProduct();		break;	//!< 魔法石 Apple 消費アイテムに変換中
			case EResultState.eSTATE_STONE_APPLE_CONSUME_ERROR:			_ExitStateStoneAppleConsumeError();			break;	//!< 魔法石 Apple 消費アイテム変換エラー
			case EResultState.eSTATE_STONE_APPLE_RECEIPT_CONFIRM:		_ExitStateStoneAppleReceiptConfirm();		break;	//!< 魔法石 Apple 課金結果確認
			case EResultState.eSTATE_STONE_APPLE_RECEIPT_ERROR:			_ExitStateStoneAppleReceiptError();			break;	//!< 魔法石 Apple 課金結果確認エラー
			// After the store steps, the stone purchase has its own network wait, network error
			// and three-phase result states.
			case EResultState.eSTATE_STONE_BUY_NETWORK_WAIT:			_ExitStateStoneBuyNetworkWait();			break;	//!< 魔法石購入ネットワーク待ち
			case EResultState.eSTATE_STONE_BUY_NETWORK_ERROR:			_ExitStateStoneBuyNetworkError();			break;	//!< 魔法石購入ネットワークエラー
			case EResultState.eSTATE_STONE_BUY_RESULT_IN:				_ExitStateStoneBuyResultIn();				break;	//!< 魔法石購入結果の開始
			case EResultState.eSTATE_STONE_BUY_RESULT:					_ExitStateStoneBuyResult();					break;	//!< 魔法石購入結果
			case EResultState.eSTATE_STONE_BUY_RESULT_OUT:				_ExitStateStoneBuyResultOut();				break;	//!< 魔法石購入結果の終了
			
			// The fade-out wait is the last single state in the main flow.
			case EResultState.eSTATE_FADE_OUT_WAIT:						_ExitStateFadeOutWait();					break;	//!< フェードアウト終了待ち
			
			// The state name and the method name differ here: eSTATE_SHARE_WEIBO maps to
			// _ExitStateQuestWeibo. Search by the method name when tracing this case.
			case EResultState.eSTATE_SHARE_WEIBO:						_ExitStateQuestWeibo();						break;	//!< クエストクリア
			
			// These two payment-check states have no trailing comments, and their method names do
			// not echo the state names. eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT maps to
			// _ExitStateStoneCheckValidPayment, and the _STATUS state maps to
			// _ExitWaitPaymenyStatusCode.
			case EResultState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT:			_ExitStateStoneCheckValidPayment();			break;
			case EResultState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT_STATUS:	_ExitWaitPaymenyStatusCode();				break;
		}
		
		// This line runs after every case and after values with no case. Once _ExitState returns,
		// m_State is eSTATE_NONE until the caller assigns the next state. If an exit method
		// throws, this line is not reached and m_State keeps the old value.
		m_State					= EResultState.eSTATE_NONE;
	}
}
