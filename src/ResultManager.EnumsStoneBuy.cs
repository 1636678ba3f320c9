/*
 * Defines the result screen's state list and its supporting enums, and runs the states for buying
 * crystals and for the final fade-out to the next scene. Handlers come in Init, Update and Exit
 * sets for each state and move on by calling _ChangeState. The store path runs AppleMode,
 * AppleBuyProduct, AppleConsumeProduct and AppleReceiptConfirm, and GoogleIAB callbacks advance
 * the purchase and consume steps. The platform path sends an order request, passes it to
 * PlatformsUnity.CheckOut, reads a payment status code and then has the server validate the
 * payment. On success both paths reach the buy-result dialog, and most errors fall back to
 * eSTATE_STONE_SHOP.
 */
using UnityEngine;
using HutongGames.PlayMaker.Actions;
using HutongGames.PlayMaker;

public partial class ResultManager : MonoBehaviour 
{
	#region enum定義
	/// <summary>
	/// NONE is -1, so the real lead targets are numbered from zero in declaration order.
	/// </summary>
	private enum ELeadState
	{
		eLEAD_STATE_NONE = -1,
		eLEAD_STATE_BUILD_UP,
		eLEAD_STATE_DECK_EDIT,
		eLEAD_STATE_GACHA,
		eLEAD_STATE_FRIEND,
	}
	/// <summary>
	/// NONE is -1 and the other values count up from zero, so every state's value follows its place
	/// in this list. Inserting a state in the middle shifts the value of each state after it.
	/// </summary>
	public enum EResultState
	{
		eSTATE_NONE	= -1,

		eSTATE_FADE_IN_WAIT,						// フェードが明けるのを待つ
		eSTATE_CHEAT_WARNING,						// チートは字暦のインストールがされている場合の警告
		eSTATE_START_ANIM,							// リザルトのアニメーションを開始する前の準備
		eSTATE_NETWORK_WAIT,						// ネットワークからの返答を待つ
		eSTATE_NETWORK_ERROR,						// ネットワークからの返答がエラーで再通信中

		// トップ画面
		eSTATE_TOP_IN,								//	インアニメーション開始
		eSTATE_TOP,									//	トップ画面
		eSTATE_TOP_OUT,								//	アウトアニメーション開始

		// ユーザーがレベルアップした場合の表示
		eSTATE_LEVEL_UP_IN,							//	インアニメーション開始
		eSTATE_LEVEL_UP,							//	レベルアップ画面
		eSTATE_LEVEL_UP_OUT,						//	アウトアニメーション開始

		// フレンドに申請を送っている画面
		eSTATE_FRIEND_IN_WAIT,						//	インアニメーション開始
		eSTATE_FRIEND,								//	フレンド画面
		eSTATE_FRIEND_WAIT,							//	フレンドとの通信を待っている
		eSTATE_FRIEND_ERROR,						//	フレンドとの通信がエラーで終わった

		// ユーザーが何かを獲得した場合の表示
		eSTATE_TREASURE_IN,							//	インアニメーション開始
		eSTATE_TREASURE,							//	お宝画面
		eSTATE_TREASURE_OUT,						//	アウトアニメーション開始

		// ガチャ景品を開けるか調べて開けた場合の出現演出
		eSTATE_GACHA_OPEN,							//	ガチャ景品を開けて出てくる演出

		// ガチャで景品をペットを獲得する演出
		eSTATE_CAT_GET,

		// 獲得物をリスト形式で出していく演出
		eSTATE_GET_LIST_IN,
		eSTATE_GET_LIST,
		eSTATE_GET_LIST_OUT,

		// カードの詳細を表示
		eSTATE_CARD_DETAIL_IN,						//	インアニメーション開始
		eSTATE_CARD_DETAIL,							//	詳細画面
		eSTATE_CARD_DETAIL_OUT,						//	アウトアニメーション開始

		// コンプリート報酬で表示されるカード
		eSTATE_COMPLETE_BONUS_IN,					//  インアニメーション開始
		eSTATE_COMPLETE_BONUS,						//  コンプリート報酬画面
		eSTATE_COMPLETE_BONUS_OUT,					//  アウトアニメーション開始

		// ステージボーナスの獲得演出
		eSTATE_BONUS_IN,							// インアニメーション開始
		eSTATE_BONUS,								// ステージボーナス獲得演出
		eSTATE_BONUS_OUT,							// アウトアニメーション開始

		// イベント報酬で表示されるカード
		eSTATE_EVENT_BONUS_CARD_IN,					//	インアニメーション開始
		eSTATE_EVENT_BONUS_CARD,					//	イベント報酬画面
		eSTATE_EVENT_BONUS_CARD_OUT,				//	アウトアニメーション開始

		// イベントボーナスの獲得演出
		eSTATE_EVENT_BONUS_IN,						// インアニメーション開始
		eSTATE_EVENT_BONUS,							// ステージボーナス獲得演出
		eSTATE_EVENT_BONUS_OUT,						// アウトアニメーション開始

		// 新しい育成枠の解放演出
		eSTATE_SLOT_UNLOCK_IN,						// 育成枠解放演出開始
		eSTATE_SLOT_UNLOCK,							// 育成枠解放演出
		eSTATE_SLOT_UNLOCK_OUT,						// 育成枠解放演出終了
		
		// レビュークリスタル獲得（入手経路）
		eSTATE_REVIEW_STONE_CONFIRM_IN,				// 確認開始
		eSTATE_REVIEW_STONE_CONFIRM,				// 確認中
		eSTATE_REVIEW_STONE_CONFIRM_OUT,			// 確認終了
		eSTATE_REVIEW_STONE_NETWORK_WAIT,			// ネットワーク待機
		eSTATE_REVIEW_STONE_NETWORK_ERROR,			// ネットワークのエラー
		eSTATE_REVIEW_STONE_RESULT_IN,				// レビュークリスタル獲得演出開始
		eSTATE_REVIEW_STONE_RESULT,					// レビュークリスタル獲得演出
		eSTATE_REVIEW_STONE_RESULT_OUT,				// レビュークリスタル獲得演出終了

		// 次のクエストに行く演出
		eSTATE_NEXT_QUEST_IN,						//	次に行けることが確定しそうなクエスト情報をサーバから最終確認の表示を開始する
		eSTATE_NEXT_QUEST,							//	次のクエストに行ける画面
		eSTATE_NEXT_QUEST_OUT,						//	次のクエストへ行く演出を終了する
		eSTATE_NEXT_QUEST_IMPOSSIBLE_IN,			//	次のクエストに行けない演出を開始
		eSTATE_NEXT_QUEST_IMPOSSIBLE,				//	次のクエストに行けない演出
		eSTATE_NEXT_QUEST_IMPOSSIBLE_OUT,			//	次のクエストに行けない演出を終了
		eSTATE_NEXT_QUEST_NETWORK_WAIT,				//  クエスト開始前の通信待ち
		eSTATE_NEXT_QUEST_NETWORK_ERROR,			//  クエスト開始前の通信がエラーだった（エラーの出力を行ってからトップにもどる）

		// 協力者が決定して、次のクエストに
		eSTATE_NEXT_QUEST_COOP_IN,
		eSTATE_NEXT_QUEST_COOP,
		eSTATE_NEXT_QUEST_COOP_OUT,

		eSTATE_COOP_CARD_DETAIL_IN,					//	インアニメーション開始
		eSTATE_COOP_CARD_DETAIL,					//	詳細画面
		eSTATE_COOP_CARD_DETAIL_OUT,				//	アウトアニメーション開始

		eSTATE_COOP_CONFIRM_IN,
		eSTATE_COOP_CONFIRM,
		eSTATE_COOP_CONFIRM_OUT,
		
		// ページを変更する
		eSTATE_CHANGE_PAGE_IN,						// ページ変更演出開始
		eSTATE_CHANGE_PAGE,							// ページ変更演出
		eSTATE_CHANGE_PAGE_OUT,						// ページ変更演出終了

		// 次のクエストに行くを何回もやられるのを防ぐため
		eSTATE_NEXT_QUEST_COOP_NETWORK_WAIT,
		eSTATE_NEXT_QUEST_COOP_NETWORK_ERROR,

		// スタミナがない場合行ける？ポップアップ
		eSTATE_NEXT_QUEST_STAMINA,

		// アイテムを表示する
		eSTATE_ITEM_LIST_IN,						// アイテム一覧演出開始
		eSTATE_ITEM_LIST,							// アイテム一覧演出
		eSTATE_ITEM_LIST_OUT,						// アイテム一覧演出終了

		// アイテム使用確認
		eSTATE_ITEM_USE_CONFIRM_IN,					// 確認開始
		eSTATE_ITEM_USE_CONFIRM,					// 確認中
		eSTATE_ITEM_USE_CONFIRM_OUT,				// 確認終了

		// アイテム使用 autoの場合は選択数が0の場合
		eSTATE_ITEM_USE_IMPOSSIBLE_IN,				// 使用不可演出開始
		eSTATE_ITEM_USE_IMPOSSIBLE,					// 使用不可演出
		eSTATE_ITEM_USE_IMPOSSIBLE_OUT,				// 使用不可演出終了

		eSTATE_ITEM_USE_NO_ITEM_IN,					// 規定被服上の個数を持っていないので使えない
		eSTATE_ITEM_USE_NO_ITEM,					// 規定被服上の個数を持っていないので使えない
		eSTATE_ITEM_USE_NO_ITEM_OUT,				// 規定被服上の個数を持っていないので使えない

		eSTATE_ITEM_NETWORK_WAIT,					// アイテム使用通信待ち
		eSTATE_ITEM_NETWORK_ERROR,					// アイテム使用時にエラー発生

		eSTATE_ITEM_USE_RESULT_IN,					// 結果演出開始
		eSTATE_ITEM_USE_RESULT,						// 結果演出
		eSTATE_ITEM_USE_RESULT_OUT,					// 結果演出終了

		// ショップリストの表示
		eSTATE_SHOP_LIST_NETWORK_WAIT,				// ショップリストの取得待ち
		eSTATE_SHOP_LIST_NETWORK_ERROR,				// ショップリスト取得失敗

		eSTATE_SHOP_LIST_IN,						// リスト取得成功
		eSTATE_SHOP_LIST,
		eSTATE_SHOP_LIST_OUT,

		// ショップへ移行確認
		eSTATE_SHOP_BUY_CONFIRM_IN,					// ショップ品バイ確認
		eSTATE_SHOP_BUY_CONFIRM,					// ショップ品購入確認
		eSTATE_SHOP_BUY_CONFIRM_OUT,				// ショップ品購入確認

		eSTATE_SHOP_BUY_IMPOSSIBLE_IN,				// 購入不可演出
		eSTATE_SHOP_BUY_IMPOSSIBLE,					// 購入不可演出
		eSTATE_SHOP_BUY_IMPOSSIBLE_OUT,				// 購入不可演出

		eSTATE_SHOP_BUY_HOLD_OVER_IN,				// 所持の上限確認画面
		eSTATE_SHOP_BUY_HOLD_OVER,					// 所持の上限確認画面
		eSTATE_SHOP_BUY_HOLD_OVER_OUT,				// 所持の上限確認画面

		eSTATE_SHOP_BUY_NETWORK_WAIT,				// 通信待ち
		eSTATE_SHOP_BUY_NETWORK_ERROR,				// 通信エラー

		eSTATE_SHOP_BUY_RESULT_IN,					// 結果演出開始
		eSTATE_SHOP_BUY_RESULT,						// 結果演出
		eSTATE_SHOP_BUY_RESULT_OUT,					// 結果演出修了

		eSTATE_STONE_SHOP_IN,						// クリスタルショップ演出開始
		eSTATE_STONE_SHOP,							// クリスタルショップ演出
		eSTATE_STONE_SHOP_OUT,						// クリスタルショップ演出

		eSTATE_STONE_HOLD_OVER_IN,					// クリスタルの上限確認開始
		eSTATE_STONE_HOLD_OVER,						// クリスタルの上限確認中
		eSTATE_STONE_HOLD_OVER_OUT,					// クリスタルの上限確認終了

		eSTATE_STONE_CONFIRM,						// クリスタルの買うボタンを押した時の確認画面

		eSTATE_STONE_APPLE_MODE,					// クリスタルの画面を開くか調べる
		eSTATE_STONE_APPLE_MODE_ERROR,				// 審査時にクリスタルの画面が開かれいたメッセージ

		eSTATE_STONE_APPLE_PRODUCT_LIST,			// プロダクト一覧の取得を行う
		eSTATE_STONE_APPLE_PRODUCT_ERROR,			// プロダクト一覧の取得がエラー

		eSTATE_STONE_APPLE_BUY_PRODUCT,				// プロダクトの購入要求を行う
		eSTATE_STONE_APPLE_BUY_ERROR,				// プロダクトの購入要求がエラー
		eSTATE_STONE_APPLE_BUY_TIME_OUT,			// プロダクトの購入待ち期限が切れた

		eSTATE_STONE_APPLE_CONSUME_PRODUCT,			// プロダクトの消費
		eSTATE_STONE_APPLE_CONSUME_ERROR,			// プロダクトの消費がエラー

		eSTATE_STONE_APPLE_RECEIPT_CONFIRM,			// レシートの検証
		eSTATE_STONE_APPLE_RECEIPT_ERROR,			// レシートの検証がエラー
		

		eSTATE_STONE_BUY_NETWORK_WAIT,				// 購入通信待ち
		eSTATE_STONE_BUY_NETWORK_ERROR,				// 購入通信エラー

		eSTATE_STONE_BUY_RESULT_IN,					// 購入結果演出開始
		eSTATE_STONE_BUY_RESULT,					// 購入結果演出
		eSTATE_STONE_BUY_RESULT_OUT,				// 購入結果演出終了

		/// <summary>
		/// _UpdateStateFadeOutWait keeps this state until the fade finishes, then
		/// _ExitStateFadeOutWait loads the scene named by m_NextScene.
		/// </summary>
		eSTATE_FADE_OUT_WAIT,						// 最終的にフェードアウトさせて次のシーンに移行させる

		// 微博分享
		eSTATE_SHARE_WEIBO,							// を購入後微博に分享

		//iPay
		eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT,					//支付OK，2.0支付完了准备通知服务器
		/// <summary>
		/// _UpdateStateStoneBuyNetworkWait enters this state right after PlatformsUnity.CheckOut.
		/// _UpdateWaitPaymenyStatusCode and _UpdateStateStoneBuyResultIn move to
		/// eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT.
		/// </summary>
		eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT_STATUS,			//支付OK，3.0开启轮询查询支付状态

		/// <summary>
		/// This value must stay last, because it then equals the number of real states counted from
		/// zero.
		/// </summary>
		eSTATE_NUM,
	}
	#endregion

	/// <summary>
	/// TICKET1 to TICKET10 take the values 0 to 9, so eEVENT_TICKET_NUM is 10 and NONE (-1) sits
	/// outside that range.
	/// </summary>
	public enum EEventTicketType
	{
		eEVENT_TICKET_NONE = -1,

		eEVENT_TICKET1 = 0,
		eEVENT_TICKET2,
		eEVENT_TICKET3,
		eEVENT_TICKET4,
		eEVENT_TICKET5,
		eEVENT_TICKET6,
		eEVENT_TICKET7,
		eEVENT_TICKET8,
		eEVENT_TICKET9,
		eEVENT_TICKET10,

		eEVENT_TICKET_NUM,
	}

	void _UpdateStateStoneHoldOver()
	{
		// The button is looked up by child name on every frame, so m_ShopBuyHoldOverTop must still
		// exist while this state runs. ResetTap clears the tap so the same press is not handled
		// again on the next frame.
		CommonButton yesBtn = m_ShopBuyHoldOverTop.transform.Find("yes_btn").GetComponent<CommonButton>();
		if(yesBtn.isTap == true)
		{
			yesBtn.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);
			// The shop state is kept in m_NextPageState rather than entered now, so that the out
			// state can destroy the dialog before the shop state begins.
			m_NextPageState = EResultState.eSTATE_STONE_SHOP;
			_ChangeState(EResultState.eSTATE_STONE_HOLD_OVER_OUT);
			return;
		}
	}
	void _InitStateStoneHoldOverOut()
	{
	}
	void _ExitStateStoneHoldOverOut()
	{
		// The dialog is destroyed on exit from the out state, so it stays visible for the whole
		// out step. The field is cleared so that no later state touches the destroyed object.
		GameObject.Destroy(m_ShopBuyHoldOverTop);
		m_ShopBuyHoldOverTop = null;
	}
	void _UpdateStateStoneHoldOverOut()
	{
		// m_NextPageState is cleared after the switch so that a stale target is not reused by a
		// later out state that forgets to set one.
		_ChangeState(m_NextPageState);
		m_NextPageState = EResultState.eSTATE_NONE;
	}

	#region ステート（クリスタル購入確認）
	void _InitStateStoneConfirm()
	{
	}
	void _ExitStateStoneConfirm()
	{
	}
	void _UpdateStateStoneConfirm()
	{
	}
	#endregion

	// AppleStone情報取得前準備
	void _InitStateStoneAppleMode()
	{
		// The camera mask is turned off here, and _InitStateStoneBuyResult turns it back on when
		// the result dialog appears.
		AppNetworkManager.Instance().etcetera.ShowActive();
		CameraMask.Instance().CameraMaskAllOff();
	}

	// AppleStone情報取得前チェック
	void _UpdateStateStoneAppleMode()
	{
		// クリスタルの購入が出来るか
		if(AppNetworkManager.Instance().storekit.CanMakePayments() == true)
		{
			// When payments are allowed, the flow goes straight to the purchase request and skips
			// eSTATE_STONE_APPLE_PRODUCT_LIST.
			_ChangeState(EResultState.eSTATE_STONE_APPLE_BUY_PRODUCT);
		}
		else
		{
			_ChangeState(EResultState.eSTATE_STONE_APPLE_MODE_ERROR);
		}
	}

	void _ExitStateStoneAppleMode()
	{
	}

	// AppleStone申請状態のエラーを表示
	void _InitStateStoneAppleModeError()
	{
		string[] buttons = new string[]{"OK"};
		AppNetworkManager.Instance().etcetera.ShowAlertWithTitleMessageAndButtons(TextData.GetTextByID(TEXT_ID_APPLE_MODE_TITLE),TextData.GetTextByID(TEXT_ID_APPLE_MODE_INFO), buttons);
		// The handler acts only while m_State is still eSTATE_STONE_APPLE_MODE_ERROR, so a click
		// on an alert raised in another state does not move this flow.
		EtceteraAndroidManager.alertButtonClickedEvent += _CallBackClickAppleModeCheckButton;
	}
	void _UpdateStateStoneAppleModeError()
	{
	}
	void _ExitStateStoneAppleModeError()
	{
	}

	// 申請時メッセージが開かれていた時のクリック
	void _CallBackClickAppleModeCheckButton(string clickText)
	{
		if(m_State == EResultState.eSTATE_STONE_APPLE_MODE_ERROR)
		{
			_ChangeState(EResultState.eSTATE_STONE_SHOP);
		}
	}

	// AppleStone情報取得
	void _InitStateStoneAppleProductList()
	{
		AppNetworkManager.Instance().etcetera.ShowActive();
		// Product data is requested for the whole PRODUCT_ID_STONES array, not only for the entry
		// that was picked.
		AppNetworkManager.Instance().storekit.RequestProductData(CommonDefine.PRODUCT_ID_STONES);
	}
	void _UpdateStateStoneAppleProductList()
	{
	}
	void _ExitStateStoneAppleProductList()
	{
	}

	// AppleStone情報取得エラー
	void _InitStateStoneAppleProductError()
	{
		string[] buttons = new string[] { "OK" };
		AppNetworkManager.Instance().etcetera.ShowAlertWithTitleMessageAndButtons(TextData.GetTextByID(440006), TextData.GetTextByID(440007), buttons);
		EtceteraAndroidManager.alertButtonClickedEvent += _CallBackClickListError;
	}
	void _UpdateStateStoneAppleProductError()
	{
	}
	void _ExitStateStoneAppleProductError()
	{
	}

	// エラー画面をクリック
	void _CallBackClickListError(string clickText)
	{
		if(m_State == EResultState.eSTATE_STONE_APPLE_PRODUCT_ERROR)
		{
			// The handler removes itself before the state change, so later alerts no longer
			// trigger it.
			EtceteraAndroidManager.alertButtonClickedEvent -= _CallBackClickListError;
			_ChangeState(EResultState.eSTATE_STONE_SHOP);
		}
	}

	// AppleStone購入申請
	void _InitStateStoneAppleBuyProduct()
	{
		// buySelectIndex picks the product, and one unit is bought. The same index is used later
		// in mStoneShopInfo, so both arrays must list the goods in the same order; for example,
		// index 2 buys PRODUCT_ID_STONES[2] and reports mStoneShopInfo[2].goodsID.
		AppNetworkManager.Instance().storekit.PurchaseProduct(CommonDefine.PRODUCT_ID_STONES[m_ResultData.buySelectIndex], 1);
		AppNetworkManager.Instance().etcetera.ShowActive();
	}
	void _UpdateStateStoneAppleBuyProduct()
	{
	}
	void _ExitStateStoneAppleBuyProduct()
	{
	}

	// AppleStone購入エラー
	void _InitStateStoneAppleBuyError()
	{
	}
	void _UpdateStateStoneAppleBuyError()
	{
		// The error state does nothing visible and returns to the shop on its first update.
		_ChangeState(EResultState.eSTATE_STONE_SHOP);
	}
	void _ExitStateStoneAppleBuyError()
	{
	}

	// AppleStone購入期限切れ
	void _InitStateStoneAppleBuyTimeOut()
	{
		string[] buttons = new string[]{"OK"};
		AppNetworkManager.Instance().etcetera.ShowAlertWithTitleMessageAndButtons(TextData.GetTextByID(TEXT_ID_APPLE_MATTER_TITLE), TextData.GetTextByID(TEXT_ID_APPLE_BUY_TIME_OUT), buttons);
	}
	void _UpdateStateStoneAppleBuyTimeOut()
	{
	}
	void _ExitStateStoneAppleBuyTimeOut()
	{
	}

	// 購入期限切れ
	void _CallBackClickPurchaseTimeOut(string clickText)
	{
		if(m_State == EResultState.eSTATE_STONE_APPLE_BUY_TIME_OUT)
		{
			_ChangeState(EResultState.eSTATE_STONE_SHOP);
		}
	}

	// AppleStoneプロダクトの消費要求
	void _InitStateStoneAppleConsumeProduct()
	{
		// This consumes the product that was just bought, using the same index, so it is reached
		// only from the purchase-success callback.
		AppNetworkManager.Instance().storekit.ConsumeProduct(CommonDefine.PRODUCT_ID_STONES[m_ResultData.buySelectIndex]);
		AppNetworkManager.Instance().etcetera.ShowActive();
	}
	void _UpdateStateStoneAppleConsumeProduct()
	{
	}
	void _ExitStateStoneAppleConsumeProduct()
	{
	}

	// AppleStone消費エラー
	void _InitStateStoneAppleConsumeError()
	{
	}
	void _UpdateStateStoneAppleConsumeError()
	{
		_ChangeState(EResultState.eSTATE_STONE_SHOP);
	}
	void _ExitStateStoneAppleConsumeError()
	{
	}

	// AppleStoneレシートを送信して、最終確認後データ送信
	void _InitStateStoneAppleReceiptConfirm()
	{
		// The goods ID and the receipt are sent together.
		// _ResultShop_CallBackConsumePurchaseSucceeded stored that receipt as the purchase
		// signature before it entered this state.
		int id = m_ResultData.mStoneShopInfo[m_ResultData.buySelectIndex].goodsID;

		// サーバ検証用データを送信(サーバ)
		AppNetworkManager.Instance().RequestXmlShopBuyMStone(id, AppNetworkManager.Instance().appleProductReceipt);
	}
	void _UpdateStateStoneAppleReceiptConfirm()
	{
		// メモリストーンのレシカン通信が完了している
		if(AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_SHOP_BUY_MSTONE) == true)
		{
			// メモリストーンのレシカン通信の結果がOK
			if(AppNetworkManager.Instance().nextSequenceOK == true)
			{
				// The result flags are cleared before the state change so that the next poll does
				// not read this answer again. While neither flag is set, the state keeps waiting.
				AppNetworkManager.Instance().ResetValue();
				_ChangeState(EResultState.eSTATE_STONE_BUY_RESULT_IN);
			}
			// メモリストーンのレシカン通信の結果がエラー
			else if(AppNetworkManager.Instance().nextSequenceNG == true)
			{
				AppNetworkManager.Instance().ResetValue();
				_ChangeState(EResultState.eSTATE_STONE_APPLE_RECEIPT_ERROR);
			}
		}
	}
	void _ExitStateStoneAppleReceiptConfirm()
	{
	}

	// AppleStoneレシート検証エラー
	void _InitStateStoneAppleReceiptError()
	{
	}
	void _UpdateStateStoneAppleReceiptError()
	{
		_ChangeState(EResultState.eSTATE_STONE_SHOP);
	}
	void _ExitStateStoneAppleReceiptError()
	{
	}

	// ステート（クリスタル購入通信待ち）
	void _InitWaitPaymenyStatusCode()
	{
	}

	void _UpdateWaitPaymenyStatusCode()
	{
		// The code string "-1" goes to the result dialog as a failure. Any other code counts as
		// success and goes on to payment validation. The stored code is reset in each branch, so
		// it is handled only once.
		if(PlatformsUnity.Instance.IsPaymentStateCode())
		{
			if(PlatformsUnity.Instance.paymentStateCode == "-1")//支付失败
			{
				_ChangeState(EResultState.eSTATE_STONE_BUY_RESULT_IN);//继续
				PlatformsUnity.Instance.ResetPaymentStateCode();
			}
			else //支付成功
			{
				_ChangeState(EResultState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT);//支付成功
				PlatformsUnity.Instance.ResetPaymentStateCode();
			}
		}
	}

	void _ExitWaitPaymenyStatusCode()
	{
	}

	// ステート（クリスタル購入通信待ち）
	void _InitStateStoneBuyNetworkWait()
	{
		// The goods ID and the cost (as a string) come from the selected shop entry. The payment
		// status code is reset at this point, so a code left over from an earlier purchase is not
		// read.
		AppNetworkManager.Instance().RequestXmlBuyDiaPlatforms(m_ResultData.mStoneShopInfo[m_ResultData.buySelectIndex].goodsID, m_ResultData.mStoneShopInfo[m_ResultData.buySelectIndex].cost.ToString());
		PlatformsUnity.Instance.ResetPaymentStateCode();
	}
	void _ExitStateStoneBuyNetworkWait()
	{
	}
	void _UpdateStateStoneBuyNetworkWait()
	{
		// The state waits until the finished call is the platform order request. Any other
		// finished call, or no answer yet, leaves it waiting.
		if(AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_BUYDIA_PLATFORMS) == true)
		{
			if(AppNetworkManager.Instance().nextSequenceOK == true)
			{
				AppNetworkManager.Instance().ResetValue();

				// CheckOut receives the order number as PlatformsUnity holds it once the order
				// request succeeds, along with the index, goods ID, cost and set count of the
				// selected entry.
				PlatformsUnity.Instance.CheckOut(new object[] {PlatformsUnity.Instance.orderNumer,m_ResultData.buySelectIndex, m_ResultData.mStoneShopInfo[m_ResultData.buySelectIndex].goodsID,m_ResultData.mStoneShopInfo[m_ResultData.buySelectIndex].cost,m_ResultData.mStoneShopInfo[m_ResultData.buySelectIndex].setNum});//结束发起支付等待结果
				_ChangeState(EResultState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT_STATUS);
			}
			else if(AppNetworkManager.Instance().nextSequenceNG == true)
			{
				AppNetworkManager.Instance().ResetValue();
				_ChangeState(EResultState.eSTATE_STONE_BUY_NETWORK_ERROR);
			}
		}

	}

	// ステート（クリスタル購入レシートチェック）
	void _InitStateStoneCheckValidPayment()
	{
		//point2发送确看票据
		AppNetworkManager.Instance().RequestXmlCheckValidPaymentPlatforms(PlatformsUnity.Instance.orderNumer);
		Debug.Log("AAAAAAResultManager---PlatformsUnity.Instance.orderNumer=" + PlatformsUnity.Instance.orderNumer);

		// The order is reported through TalkingDataManager with the order number, the goods ID as
		// a string, the cost and a fixed 0.
		TalkingDataManager.Get.OnBuyMstone(PlatformsUnity.Instance.orderNumer, m_ResultData.mStoneShopInfo[m_ResultData.buySelectIndex].goodsID.ToString(), m_ResultData.mStoneShopInfo[m_ResultData.buySelectIndex].cost,0);
	}

	void _UpdateStateStoneCheckValidPayment()
	{
		// 課金のためのデータを受け取った
		if(AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_VALIDPAYMENT_PLATFORMS) == true)
		{
			// As in the other polls, a success goes to the result dialog, a failure goes to the
			// network error state, and the flags are cleared first.
			if(AppNetworkManager.Instance().nextSequenceOK == true)
			{
				AppNetworkManager.Instance().ResetValue();
				_ChangeState(EResultState.eSTATE_STONE_BUY_RESULT_IN);
			}
			else if(AppNetworkManager.Instance().nextSequenceNG == true)
			{
				AppNetworkManager.Instance().ResetValue();
				_ChangeState(EResultState.eSTATE_STONE_BUY_NETWORK_ERROR);
			}
		}
	}

	// ステート（クリスタル購入レシートチェック）
	void _ExitStateStoneCheckValidPayment()
	{
	}

	// ステート（クリスタル購入通信エラー表示）
	void _InitStateStoneBuyNetworkError()
	{
	}
	void _ExitStateStoneBuyNetworkError()
	{
	}
	void _UpdateStateStoneBuyNetworkError()
	{
		// The network error state returns to the shop on its first update.
		_ChangeState(EResultState.eSTATE_STONE_SHOP);
	}

	// ステート（クリスタル購入結果演出開始）
	void _InitStateStoneBuyResultIn()
	{
		// The dialog is loaded as a child of the panel named POPUP_PANEL_NAME and kept in
		// m_StoneBuyResultTop, which the later result states read and destroy.
		Transform popupPanelTransform = GameObject.Find(POPUP_PANEL_NAME).transform;
		m_StoneBuyResultTop = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/result/result_dialog_buy_item2", popupPanelTransform, null);

		UILabel textLabel = m_StoneBuyResultTop.transform.Find("text_title").GetComponent<UILabel>();
		// A PaymentResult of 0 shows the crystal name joined with the bought text. Any other value
		// shows PlatformsUnity.payFailString.
		textLabel .text = AppNetworkManager.Instance().PaymentResult == 0 ? (TextData.GetTextByID(TEXT_ID_STONE_NAME) + TextData.GetTextByID(TEXT_ID_BOUGHT)) : PlatformsUnity.Instance.payFailString;

		// 所持数のテキスト
		UILabel contentsLabel = m_StoneBuyResultTop.transform.Find("text_contents").GetComponent<UILabel>();
		contentsLabel .text = TextData.GetTextByID(TEXT_ID_HAVE) + "\n" + DataManager.Instance().playerData.dia;

		// This call runs every time the dialog is built, whether or not the payment succeeded.
		Utility.FoxPluginSendLtv(515);
	}

	// ステート（クリスタル購入結果演出開始）
	void _ExitStateStoneBuyResultIn()
	{

	}
	void _UpdateStateStoneBuyResultIn()
	{
		// When PaymentResult is -2, the dialog that was just built is destroyed and the flow goes
		// to payment validation without showing it. Any other value, including 0, goes on to the
		// result state.
		bool isDiaGet = AppNetworkManager.Instance().PaymentResult == -2;
		
		if(isDiaGet)
		{
			GameObject.Destroy(m_StoneBuyResultTop);
			m_StoneBuyResultTop = null;
			
			// 購入確認
			_ChangeState(EResultState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT);
		}
		else
		{
			_ChangeState(EResultState.eSTATE_STONE_BUY_RESULT);
		}
	}

	// ステート（クリスタル購入結果演出開始）
	void _InitStateStoneBuyResult()
	{
		// 画面全体を押したら先に行けるようにする
		CameraMask.Instance().CameraMaskAllOn();
	}

	void _ExitStateStoneBuyResult()
	{
	}

	void _UpdateStateStoneBuyResult()
	{

		// Only the OK button leaves the result. The out state destroys the dialog and then enters
		// the shop through m_NextPageState.
		CommonButton okBtn = m_StoneBuyResultTop.transform.Find("ok_btn").GetComponent<CommonButton>();
		if(okBtn.isTap == true)
		{
			okBtn.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);
			m_NextPageState = EResultState.eSTATE_STONE_SHOP;
			
			_ChangeState(EResultState.eSTATE_STONE_BUY_RESULT_OUT);
			return;
		}
	}
	void _InitStateStoneBuyResultOut()
	{
	}
	void _ExitStateStoneBuyResultOut()
	{
		GameObject.Destroy(m_StoneBuyResultTop);
		m_StoneBuyResultTop = null;
	}
	void _UpdateStateStoneBuyResultOut()
	{
		_ChangeState(m_NextPageState);
		m_NextPageState = EResultState.eSTATE_NONE;
	}

	#region ステート（フェードアウト待ち）
	void _InitStateFadeOutWait()
	{
		// A 0.5 second fade starts. The win sound object is found by its clone name and fades out
		// only if it exists.
		Fade.FadeOut(0.5f);
		GameObject obj = GameObject.Find("sound_win(Clone)");
		if(obj != null)
		{
			obj.GetComponent<SoundBase>().FadeOutStart(false);
		}
	}
	void _ExitStateFadeOutWait()
	{
		// For "coinsaga", the quest_event scene loads first when the event data has at least one
		// QUEST_START parameter, and it records "coinsaga" as the scene to go to next. Otherwise
		// the quest scene loads directly. Any other name is loaded as it stands.
		if( m_NextScene == "coinsaga" )
		{
			// フレンドステージ挑戦前に挑戦回数リセットがあったかのチェックを行う
			if( DataManager.Instance().eventData.eventParam != null &&
			    DataManager.Instance().eventData.GetEventParam( EventData.EPlayType.eTYPE_QUEST_START ).Count > 0 )
			{
				// クエスト挑戦回数リセットイベント
				DataManager.Instance().eventData.playType = EventData.EPlayType.eTYPE_QUEST_START;
				DataManager.Instance().eventData.nextSceneName = "coinsaga";
				GameLoader.LoadAsync( "quest_event" );
			}
			else
			{
				// クエストシーン読み込み
				DataManager.Instance().questManager.LoadQuestScene();
			}
		}
		else
		{
			GameLoader.LoadAsync(m_NextScene);
		}
	}
	void _UpdateStateFadeOutWait()
	{
		// The header keeps updating during the fade. _ExitState runs only once the fade-out has
		// finished, and that exit loads the next scene.
		_UpdateHeaderStatus();
		
		if(Fade.IsFadeOutFinish() == true)
		{
			_ExitState();
		}
	}
	#endregion

	public void CreateQuestData()
	{
		// The quest data must be created first, because the next lines write the drops and the
		// co-op choice into the questManager data it builds.
		DataManager.Instance().CreateQuestData(m_ResultData.nextQuestData);
		DataManager.Instance().questManager.questData.SetQuestDrop();
		DataManager.Instance().questManager.coopInfo = m_CoopSelect.coopInfoSelect;
		DataManager.Instance().questManager.isCoopFriend = m_CoopSelect.isCoopFriend;
	}

	public void SaveDataToTitle()
	{
		m_ResultData.Save();
	}

	private bool _IsReviewStonePhase()
	{
		bool ret = false;
		
		// The stage ID is compared as text with the string from the APPSTONE text ID. For example,
		// stage 12 matches "12" but not "012", and the check also requires the NOT_GET state.
		int textID = DataManager.Instance().questManager.questData.databaseStage.stageId;
		string textStone = TextData.GetTextByID(APPSTONE).ToString();
		
		if(m_ResultData.reviewStoneState == ResultData.EReviewStoneState.eSTATE_REVIEW_STONE_NOT_GET
		&& textID.ToString() == textStone )
		{
			ret = true;
		}
		
		return ret;
	}

	// 今のクエストで星３獲得したかチェック
	private bool _IsAbleGetStone()
	{
		// DB上のステージID
		int resultStageId = DataManager.Instance().questManager.questData.databaseStage.stageId;
		
		// 星１獲得状態にある、かつクエストもあっている
		if( m_ResultData.reviewStoneState == ResultData.EReviewStoneState.eSTATE_REVIEW_STONE_WAIT &&
		   resultStageId == DatabaseConstParam.GetParamIntByKeyType( DatabaseConstParam.EConstParamKey.eKEY_REVIEW_STAGE_ID ) )
			return true;
		
		// The result is true only in the WAIT state and on the stage whose ID is set by
		// eKEY_REVIEW_STAGE_ID. Any other state or stage returns false.
		return false;
	}

	// トップメニューに移動する
	public void GoMenuScene()
	{
		// The scene name must be set before the state change, because the fade-out exit reads
		// m_NextScene.
		m_NextScene = "menu";
		_ChangeState(EResultState.eSTATE_FADE_OUT_WAIT);
	}



	void _ResultShop_CallBackBillingSupported()
	{
		// The billing-supported callback turns off GoogleIAB logging and turns on automatic
		// signature checks.
		GoogleIAB.enableLogging(false);
		GoogleIAB.setAutoVerifySignatures(true);
	}
	void _ResultShop_CallBackBillingNotSupported(string error)
	{
	}	
	void _ResultShop_CallBackPurchaseSucceeded(GooglePurchase purchase)
	{
		// Apple購入状態で購入成功したとき
		if(m_State == EResultState.eSTATE_STONE_APPLE_BUY_PRODUCT)
		{
			// GoogleIAB purchase results drive the states named Apple here. A success counts only
			// while the purchase state is current.
			_ChangeState(EResultState.eSTATE_STONE_APPLE_CONSUME_PRODUCT);
		}
	}
	void _ResultShop_CallBackPurchaseFailed(string error)
	{
		// Apple購入状態で購入失敗したとき
		if(m_State == EResultState.eSTATE_STONE_APPLE_BUY_PRODUCT)
		{
			string[] buttons = new string[] { "OK" };
			// The store's error text is shown as it is. The click handler then moves to the buy
			// error state.
			AppNetworkManager.Instance().etcetera.ShowAlertWithTitleMessageAndButtons(TextData.GetTextByID(TEXT_ID_APPLE_MATTER_TITLE), error, buttons);
			EtceteraAndroidManager.alertButtonClickedEvent += _CallBackClickPurchaseFailed;
		}
	}

	void _ResultShop_CallBackConsumePurchaseSucceeded(GooglePurchase purchase)
	{
		// The signature and the original JSON are stored before the state check, so they are
		// overwritten even when this flow is not waiting for them.
		AppNetworkManager.Instance().appleProductReceipt = purchase.signature;
		AppNetworkManager.Instance().appleProductJson = purchase.originalJson;

		// Apple消費状態で消費成功したとき
		if (m_State == EResultState.eSTATE_STONE_APPLE_CONSUME_PRODUCT)
		{
			_ChangeState(EResultState.eSTATE_STONE_APPLE_RECEIPT_CONFIRM);
		}
	}
	void _ResultShop_CallBackConsumePurchaseFailed(string error)
	{
		// Apple消費状態で消費失敗したとき
		if(m_State == EResultState.eSTATE_STONE_APPLE_CONSUME_PRODUCT)
		{
			string[] buttons = new string[] { "OK" };
			AppNetworkManager.Instance().etcetera.ShowAlertWithTitleMessageAndButtons(TextData.GetTextByID(TEXT_ID_APPLE_MATTER_TITLE), error, buttons);
			EtceteraAndroidManager.alertButtonClickedEvent += _CallBackClickConsumeFailed;
		}
	}

	void _CallBackClickPurchaseFailed(string clickText)
	{
		if(m_State == EResultState.eSTATE_STONE_APPLE_BUY_PRODUCT)
		{
			// The handler removes itself before the state change, so later alerts do not trigger
			// it again.
			EtceteraAndroidManager.alertButtonClickedEvent -= _CallBackClickPurchaseFailed;
			_ChangeState(EResultState.eSTATE_STONE_APPLE_BUY_ERROR);
		}
	}
	void _CallBackClickConsumeFailed(string clickText)
	{
		if(m_State == EResultState.eSTATE_STONE_APPLE_CONSUME_PRODUCT)
		{
			// As with the purchase failure, the handler removes itself first and then moves to the
			// consume error state, which returns to the shop.
			EtceteraAndroidManager.alertButtonClickedEvent -= _CallBackClickConsumeFailed;
			_ChangeState(EResultState.eSTATE_STONE_APPLE_CONSUME_ERROR);
		}
	}
}
