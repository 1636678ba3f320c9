/*
 * Runs the in-game shop popup as a hand-driven state machine: the owner calls Update each frame,
 * which dispatches on m_State to one of three handlers per state (init, update, exit), and every
 * transition goes through _ChangeState. Item purchases fetch the list from the server, check
 * diamonds and the hold limit, send the buy request and then mirror the result in local player
 * data. Diamond purchases go from the stone shop through a platform order request, a checkout, a
 * wait for a status code and a server validation before the result dialog. Dialog prefabs are
 * loaded under the popup panel in their In state and destroyed in their Out exit. m_NextState
 * carries the destination across each closing animation. CreateShopInfo and SetShopInfo must fill
 * the product arrays before the list is shown.
 */
using UnityEngine;

/// <summary>
/// Plain class with no Unity base type, so nothing ticks it on its own; the owner must call Update
/// every frame, and the constructor looks up its scene objects once.
/// </summary>
public class PusherShop {
	// プレハブのパス.
	const string PREFAB_PATH = "UI/prefab/parts/pusher/popup/shop/";
	const string PATH_STOP_PAYMENT = "UI/prefab/parts/menu/common/";
	// アニメ名.
	const string TOP_IN_ANIM 		= "menu_in";
	const string TOP_OUT_ANIM		= "menu_out";
	const string SCALE_IN_ANIM		= "scale_in";
	const string SCALE_OUT_ANIM		= "scale_out";
	const string HEADER_IN_ANIM		= "result_header_in";
	const string HEADER_OUT_ANIM	= "result_header_out";
	const string FOOTER_IN_ANIM		= "result_footer_in";
	const string FOOTER_OUT_ANIM	= "result_footer_out";
	// テキストID
	const int TEXT_ID_BUY			= 143001;
	const int TEXT_ID_BOUGHT		= 143005;
	const int TEXT_ID_COST1			= 143002;
	const int TEXT_ID_ITEM_COUNT	= 140007;
	const int TEXT_ID_COST2			= 140008;
	const int TEXT_ID_COST3			= 143003;
	const int TEXT_ID_BUY_OK		= 143004;
	const int TEXT_ID_STONE_NAME	= 143007;
	const int TEXT_ID_LACK			= 143008;
	const int TEXT_ID_MAX1			= 143010;
	const int TEXT_ID_MAX2			= 143011;
	const int TEXT_ID_HAVE			= 143009;
	const int TEXT_ID_STOP_PAYMENT_TITLE = 456008;
	const int TEXT_ID_STOP_PAYMENT_CONTENT = 456009;
	const int TEXT_ID_APPLE_MODE_TITLE = 454001;
	const int TEXT_ID_APPLE_MATTER_TITLE = 454002;
	const int TEXT_ID_APPLE_MODE_INFO = 454101;
	const int TEXT_ID_APPLE_MATTER_INFO = 454102;
	const int TEXT_ID_APPLE_PRODUCT_TITLE = 440006;
	const int TEXT_ID_APPLE_PRODUCT_INFO = 440007;
	const int TEXT_ID_APPLE_BUY_TIME_OUT = 455008;
	const int TEXT_ID_GOOGLE_PRODUCT_TITLE = 440006;
	const int TEXT_ID_GOOGLE_PRODUCT_INFO = 440007;
	/// <summary>
	/// Base ID for the multiplier label of stone-shop rows; row i, from 2 up, shows the text with
	/// ID TEXT_ID_SCALE + i, so row 3 reads ID 32115806.
	/// </summary>
	const int TEXT_ID_SCALE			= 32115803;	// 倍率テキストID
	// ステート.
	enum EShopState {
		/// <summary>
		/// NONE means the shop is closed; _UpdateState has no case for it, Update skips the header
		/// refresh while in it, and entering it releases the pause.
		/// </summary>
		eSTATE_NONE = -1,
		// アイテムショップリスト
		eSTATE_SHOP_LIST_NETWORK_WAIT,
		eSTATE_SHOP_LIST_NETWORK_ERROR,
		eSTATE_SHOP_LIST_IN,
		eSTATE_SHOP_LIST,
		eSTATE_SHOP_LIST_OUT,
		// アイテム購入確認
		eSTATE_SHOP_BUY_CONFIRM_IN,
		eSTATE_SHOP_BUY_CONFIRM,
		eSTATE_SHOP_BUY_CONFIRM_OUT,
		// アイテム購入不能
		eSTATE_SHOP_BUY_IMPOSSIBLE_IN,
		eSTATE_SHOP_BUY_IMPOSSIBLE,
		eSTATE_SHOP_BUY_IMPOSSIBLE_OUT,
		// アイテム所持数切り上げ
		eSTATE_SHOP_BUY_HOLD_OVER_IN,
		eSTATE_SHOP_BUY_HOLD_OVER,
		eSTATE_SHOP_BUY_HOLD_OVER_OUT,
		// アイテム購入
		eSTATE_SHOP_BUY_NETWORK_WAIT,
		eSTATE_SHOP_BUY_NETWORK_ERROR,
		eSTATE_SHOP_BUY_RESULT_IN,
		eSTATE_SHOP_BUY_RESULT,
		eSTATE_SHOP_BUY_RESULT_OUT,
		// ダイヤショップリスト
		eSTATE_STONE_SHOP_IN,
		eSTATE_STONE_SHOP,
		eSTATE_STONE_SHOP_OUT,
		// ダイヤ所持数切り上げ
		eSTATE_STONE_HOLD_OVER_IN,
		eSTATE_STONE_HOLD_OVER,
		eSTATE_STONE_HOLD_OVER_OUT,
		// ダイヤ購入確認
		eSTATE_STONE_CONFIRM,
		// 課金サーバー接続
		eSTATE_STONE_CONNECT_SERVER,
		// App Store.
		eSTATE_STONE_APPLE_PAYMENT,
		eSTATE_STONE_APPLE_RECEIPT_CONFIRM,
		eSTATE_STONE_APPLE_RECEIPT_ERROR,
		// 魔石購入
		eSTATE_STONE_BUY_NETWORK_WAIT,
		eSTATE_STONE_BUY_NETWORK_ERROR,
		eSTATE_STONE_BUY_RESULT_IN,
		eSTATE_STONE_BUY_RESULT,
		eSTATE_STONE_BUY_RESULT_OUT,
		// 課金アカウントチェック.
		eSTATE_STOP_PAYMENT_IN,
		eSTATE_STOP_PAYMENT,
		eSTATE_STOP_PAYMENT_OUT,
		// 課金の検証.
		eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT,

		eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT_STATUS,
		eSTATE_NUM,
	};
	// メンバ変数.
	EShopState m_State;		// ステート.
	/// <summary>
	/// Destination chosen before entering an Out state; the Out update passes it to _ChangeState
	/// once the clip ends, and most Out exits reset it to NONE afterwards.
	/// </summary>
	EShopState m_NextState;	// 次のステート.
	/// <summary>
	/// Reset to zero on every state entry and advanced by the frame delta after each state update.
	/// </summary>
	float m_Time;			// ステート時間.

	/// <summary>
	/// Enabled or disabled every frame from the pause state, so the shop button cannot be hit while
	/// paused.
	/// </summary>
	BoxCollider 	m_ShopButtonCol;	// ショップボタン当たり判定.
	CommonButton	m_ShopButton;		// ねこボタン.
	Transform 		m_PopupPanel;		// ポップアップパネル.
	GameObject		m_Bg;				// ポップアップ背景.
	GameObject		m_HeaderFooterTop;	// ヘッダーフッタ.
	/// <summary>
	/// Last values written to the header labels; -1 never matches a real count, so it forces the
	/// next refresh to rewrite every label.
	/// </summary>
	int				m_HeaderGaugeInnerStamina;
	int				m_HeaderGaugeInnerCoin;
	int				m_HeaderGaugeInnerDia;
	// 設定Top.
	GameObject				m_ShopListTop;	// ショップリスト.
	GameObject				m_ShopBuyConfirmTop;	// 購入確認.
	GameObject				m_ShopBuyImpossibleTop;	// 購入不能.
	GameObject				m_ShopBuyHoldOverTop;	// 切り上げ.
	GameObject				m_ShopBuyResultTop;		// 購入結果.
	GameObject				m_StoneShopTop;		// ダイヤショップ.
	GameObject				m_StoneBuyResultTop;	// 魔石購入結果.
	GameObject 				m_StopPaymentTop; 	// 課金停止.

	/// <summary>
	/// Product rows supplied from outside through CreateShopInfo and SetShopInfo; entry i is drawn
	/// in the grid row named table_ followed by i as two digits.
	/// </summary>
	CommonDefine.ShopInfo[]	m_ItemShopInfo;
	CommonDefine.ShopInfo[]	m_MStoneShopInfo;

	/// <summary>
	/// Text IDs for the speech label at the top of each list; a value of 0 or below leaves the
	/// prefab's own text in place.
	/// </summary>
	int m_NavigaterItemTextID = 0;
	int	m_NavigaterMStoneTextID = 0;


	// 購入アイテムの情報
	int m_BuySelectIndex;
	/// <summary>
	/// Quantity read from the tapped row's count popup; it multiplies both the cost and the set
	/// size.
	/// </summary>
	int m_BuyNum;
	/// <summary>
	/// Title text of the stone row that was last tapped, captured only when that row has a title
	/// label.
	/// </summary>
	string m_productName = string.Empty;
	/// <summary>
	/// Set when the player accepts the post-purchase prompt; _InitStateNone then opens the item
	/// popup as the shop closes.
	/// </summary>
	bool	m_IsUseItem;

		
	/// <summary>
	/// Created fresh in the Apple payment state and cleared in its exit.
	/// </summary>
	private IOSPayment 	m_IOSPayment;

	// 課金回数を渡す
	public int paycount;
	
	// コンストラクタ
	public PusherShop() {
		// ステートを初期化.
		m_State = EShopState.eSTATE_NONE;
		// 次のステートを初期化.
		m_NextState = EShopState.eSTATE_NONE;
		// ステート時間.
		m_Time = 0.0f;
		// GameObject.Find returns null when no object named Button_shop is active, so construction
		// fails with a null reference unless that button exists at that moment.
		m_ShopButtonCol	= GameObject.Find("Button_shop").GetComponent<BoxCollider>();
		m_ShopButton 	= m_ShopButtonCol.GetComponent<CommonButton>();
		// Parent transform for every prefab this class loads.
		m_PopupPanel	= PusherManager.Instance().panelPopup;
	
		m_Bg				 = null;
		m_HeaderFooterTop	 = null;
		// -1 marks the header as never drawn, matching the values reset when the header prefab is
		// loaded.
		m_HeaderGaugeInnerStamina = -1;
		m_HeaderGaugeInnerCoin	= -1;
		m_HeaderGaugeInnerDia	= -1;
		
		m_ShopListTop		= null;
		m_ShopBuyConfirmTop	= null;
		m_ShopBuyImpossibleTop = null;
		m_ShopBuyHoldOverTop = null;
		m_ShopBuyResultTop = null;
		m_StoneShopTop = null;
		m_StoneBuyResultTop = null;
		m_StopPaymentTop	= null;

		m_ItemShopInfo = null;
		m_MStoneShopInfo = null;

		m_NavigaterItemTextID = 0;
		m_NavigaterMStoneTextID = 0;

		m_BuySelectIndex = 0;
		m_BuyNum = 0;
		m_IsUseItem = false;

		m_IOSPayment = null;
	}
	// デストラクタ.
	~PusherShop() {
	}
	// 更新.
	public void Update () {
		// ステート更新.
		_UpdateState();
		// ポーズ中はショップボタンを無効.
		if(PauseManager.IsPause(1022)) {
			// The state update above runs before this toggle, so a pause raised during a state
			// handler takes effect on the button in the same frame.
			m_ShopButtonCol.enabled = false;
		}
		else {
			m_ShopButtonCol.enabled = true;
		}
		// ショップボタン更新.
		if( m_ShopButton.isTap ) {
			// Consuming the tap first means a single press is handled once even when the shop is
			// blocked below.
			m_ShopButton.ResetTap();
			// During a battle win event the press is swallowed with no sound and no popup.
			bool isEnable = true;
			if(PusherManager.Instance().pusherBattle != null){
				if(PusherManager.Instance().pusherBattle.IsWinEvent()) {
					isEnable = false;	// リザルトイベント中は無効にする.
				}
			}
			if(isEnable) {
				SoundCommon.PlaySound( "sound_sys_decide", false );
				// The decide sound has already played by this point; a tap read while the collider
				// is disabled still makes the sound but does not open the shop.
				if(m_ShopButtonCol.enabled) {
					Open();
				}
			}
		}
		// ヘッダ更新.
		if(m_State != EShopState.eSTATE_NONE) {
			// _UpdateHeaderStatus returns at once until the header prefab exists, so the states
			// before the list is shown cost nothing here.
			_UpdateHeaderStatus();
		}
	}
	// オープン
	public void Open() {
		// Raises pause flag 32, which only _InitStateNone clears, so the game stays paused for the
		// whole time the shop is open.
		PauseManager.SetPause(true,32);
		// Cleared on each opening so a previous accepted prompt cannot reopen the item popup when
		// this visit ends.
		m_IsUseItem = false;
		// Entering this state sends the list request immediately through _ChangeState; its reply
		// is polled from the next frame.
		_ChangeState(EShopState.eSTATE_SHOP_LIST_NETWORK_WAIT);
	}
	// ナビゲート表示用のテキストIDを設定する
	public void SetNavigaterTextID(int itemTextID, int mstoneTextID)
	{
		// Stored only; both IDs are read the next time the matching list is built in its In state.
		m_NavigaterItemTextID = itemTextID;
		m_NavigaterMStoneTextID = mstoneTextID;
	}
	// 商品情報を作成する
	public void CreateShopInfo(int itemNum, int mstoneNum)
	{
		// Only positive counts allocate; zero or a negative count leaves the previous array, which
		// stays null on a first call.
		if(itemNum > 0) 
		{
			m_ItemShopInfo = new CommonDefine.ShopInfo[itemNum];
		}
		if(mstoneNum > 0) 
		{
			m_MStoneShopInfo = new CommonDefine.ShopInfo[mstoneNum];
		}
	}
	// 商品情報を設定する
	public void SetShopInfo(int no, CommonDefine.ShopInfo infoData, bool itemShop = true)
	{
		// A null target array makes the call do nothing; an index outside the allocated length
		// throws IndexOutOfRangeException.
		if(itemShop)
		{
			if(m_ItemShopInfo != null){
				m_ItemShopInfo[no] = infoData;
			}
		}
		else
		{
			if(m_MStoneShopInfo != null){
				m_MStoneShopInfo[no] = infoData;
			}
		}
	}
	//===================================
	// ヘッダ
	void _UpdateHeaderStatus() {
		// プレイヤーデータ.
		PlayerData playerData = DataManager.Instance().playerData;
		// ヘッダーが見つからない.
		if(m_HeaderFooterTop == null) {
			// The header only exists between the first list In and the list Out that closes the
			// shop.
			return;
		}
		// ゲージ.
		Transform gauge = m_HeaderFooterTop.transform.Find("header_a/header_gage_inner");
		// 現在のスタミナ値.
		UILabel currentStamina = gauge.Find("current_stamina").GetComponent<UILabel>();
		// Every label and gauge is found by path on each call, so the header prefab must keep
		// these child names.
		Transform gaugeStamina = gauge.Find("gage_blue");
		// 所持スタミナ
		int currentStaminaValue = playerData.stamina;
		// スタミナ最大値.
		int staminaMax = playerData.staminaMax;
		// 前のと違ったら.
		if(currentStaminaValue != m_HeaderGaugeInnerStamina ) {
			// スタミナ表示.
			currentStamina.text = currentStaminaValue+"/"+staminaMax;
			// The label changes only when the current stamina differs from the cached value; a
			// change in the maximum alone does not rewrite the text.
			m_HeaderGaugeInnerStamina = currentStaminaValue;
		}
		// スタミナ割合.
		float staminaRatio = 0.0f;
		// 最大値が0以上.
		if(staminaMax > 0) {
			// 割合を計算.
			staminaRatio = (float)currentStaminaValue/(float)staminaMax;
		}
		// スタミナゲージの大きさを変更.
		Vector3 gaugeStaminaScale = gaugeStamina.localScale;
		// A full gauge is 260 units wide; stamina 30 of 50 gives ratio 0.6 and width 156, a
		// maximum of 0 leaves the ratio at 0 and the gauge empty, and the ratio is not clamped, so
		// 60 of 50 gives 312.
		gaugeStaminaScale.x = 260.0f*staminaRatio;
		gaugeStamina.localScale = gaugeStaminaScale;
		// 前のと違ったら.
		if( playerData.coin != m_HeaderGaugeInnerCoin ) {
			// ねこコイン表示.
			UILabel currentCoin = gauge.Find("current_coin").GetComponent<UILabel>();
			// The coin label is looked up only when the value changed, which avoids the search on
			// most frames.
			int iCoinCount = playerData.coin;
			currentCoin.text = iCoinCount.ToString();
			m_HeaderGaugeInnerCoin = playerData.coin;
		}
		// 前のと違ったら.
		if(playerData.dia != m_HeaderGaugeInnerDia ) {
			// ダイヤ数表示.
			UILabel currentDia = gauge.Find("current_dia").GetComponent<UILabel>();
			// Same change-only refresh as coins, for the diamond count.
			currentDia.text = playerData.dia.ToString();
			m_HeaderGaugeInnerDia = playerData.dia;
		}
	}
	/// <summary>
	/// Every transition follows this order: exit of the old state, assignment, init of the new one;
	/// a caller that reads m_NextState before calling it has its value passed in before the exit
	/// can reset the field.
	/// </summary>
	void _ChangeState(EShopState state) {
		// Runs on every transition, so the indicator shown by _InitStateStoneConnectServer stays
		// up only while that state is current.
		AppNetworkManager.Instance().etcetera.HideActiveView();
		_ExitState();
		m_State = state;
		_InitState();
	}
	void _InitState() {
		// Every state starts its clock at zero, whatever the previous state was.
		m_Time = 0.0f;
		switch(m_State) {
		// Only NONE has an init here and no update case, so closing the shop always passes through
		// the unpause in _InitStateNone.
		case EShopState.eSTATE_NONE:					_InitStateNone();					break;
		// アイテムショップリスト
		case EShopState.eSTATE_SHOP_LIST_NETWORK_WAIT:		_InitStateShopListNetworkWait();	break;
		case EShopState.eSTATE_SHOP_LIST_NETWORK_ERROR:		_InitStateShopListNetworkError();	break;
		case EShopState.eSTATE_SHOP_LIST_IN:				_InitStateShopListIn();				break;
		case EShopState.eSTATE_SHOP_LIST:					_InitStateShopList();				break;
		case EShopState.eSTATE_SHOP_LIST_OUT:				_InitStateShopListOut();			break;
		// アイテム購入確認
		case EShopState.eSTATE_SHOP_BUY_CONFIRM_IN:			_InitStateShopBuyConfirmIn();		break;
		case EShopState.eSTATE_SHOP_BUY_CONFIRM:			_InitStateShopBuyConfirm();			break;
		case EShopState.eSTATE_SHOP_BUY_CONFIRM_OUT:		_InitStateShopBuyConfirmOut();		break;
		// アイテム購入不能
		case EShopState.eSTATE_SHOP_BUY_IMPOSSIBLE_IN:		_InitStateShopBuyImpossibleIn();			break;
		case EShopState.eSTATE_SHOP_BUY_IMPOSSIBLE:			_InitStateShopBuyImpossible();				break;
		case EShopState.eSTATE_SHOP_BUY_IMPOSSIBLE_OUT:		_InitStateShopBuyImpossibleOut();			break;
		// アイテム所持数切り上げ
		case EShopState.eSTATE_SHOP_BUY_HOLD_OVER_IN:		_InitStateShopBuyHoldOverIn();		break;
		case EShopState.eSTATE_SHOP_BUY_HOLD_OVER:			_InitStateShopBuyHoldOver();		break;
		case EShopState.eSTATE_SHOP_BUY_HOLD_OVER_OUT:		_InitStateShopBuyHoldOverOut();		break;
		// アイテム購入
		case EShopState.eSTATE_SHOP_BUY_NETWORK_WAIT:		_InitStateShopBuyNetworkWait();		break;
		case EShopState.eSTATE_SHOP_BUY_NETWORK_ERROR:		_InitStateShopBuyNetworkError();	break;
		case EShopState.eSTATE_SHOP_BUY_RESULT_IN:			_InitStateShopBuyResultIn();		break;
		case EShopState.eSTATE_SHOP_BUY_RESULT:				_InitStateShopBuyResult();			break;
		case EShopState.eSTATE_SHOP_BUY_RESULT_OUT:			_InitStateShopBuyResultOut();		break;
		// ダイヤショップリスト
		case EShopState.eSTATE_STONE_SHOP_IN:				_InitStateStoneShopIn();		break;
		case EShopState.eSTATE_STONE_SHOP:					_InitStateStoneShop();			break;
		case EShopState.eSTATE_STONE_SHOP_OUT:				_InitStateStoneShopOut();		break;
		// ダイヤ所持数切り上げ
		case EShopState.eSTATE_STONE_HOLD_OVER_IN:			_InitStateStoneHoldOverIn();		break;
		case EShopState.eSTATE_STONE_HOLD_OVER:				_InitStateStoneHoldOver();			break;
		case EShopState.eSTATE_STONE_HOLD_OVER_OUT:			_InitStateStoneHoldOverOut();		break;
		// ダイヤ購入確認
		case EShopState.eSTATE_STONE_CONFIRM:				_InitStateStoneConfirm();		break;
		// 課金サーバー接続
		case EShopState.eSTATE_STONE_CONNECT_SERVER:		_InitStateStoneConnectServer();	break;
		// ダイヤ購入機関
		case EShopState.eSTATE_STONE_APPLE_PAYMENT:	      _InitStateStoneApplePayment();        break;
		case EShopState.eSTATE_STONE_APPLE_RECEIPT_CONFIRM:   _InitStateStoneAppleReceiptConfirm(); break;
		case EShopState.eSTATE_STONE_APPLE_RECEIPT_ERROR:	_InitStateStoneAppleReceiptError(); break;
		// ダイヤ購入
		case EShopState.eSTATE_STONE_BUY_NETWORK_WAIT:		_InitStateStoneBuyNetworkWait();		break;
		case EShopState.eSTATE_STONE_BUY_NETWORK_ERROR:		_InitStateStoneBuyNetworkError();	break;

		case EShopState.eSTATE_STONE_BUY_RESULT_IN:			_InitStateStoneBuyResultIn();		break;
		case EShopState.eSTATE_STONE_BUY_RESULT:			_InitStateStoneBuyResult();		break;
		case EShopState.eSTATE_STONE_BUY_RESULT_OUT:		_InitStateStoneBuyResultOut();	break;
		// 課金停止中.
		case EShopState.eSTATE_STOP_PAYMENT_IN:			_InitStateStopPaymentIn();		break;
		case EShopState.eSTATE_STOP_PAYMENT:			_InitStateStopPayment();		break;
		case EShopState.eSTATE_STOP_PAYMENT_OUT:		_InitStateStopPaymentOut();		break;
		// IPay
		case EShopState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT:
			_InitStateStoneCheckValidPayment();
			break;
		case EShopState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT_STATUS:
			_InitWaitPaymenyStatusCode();
			break;
		}
	}
	/// <summary>
	/// NONE has no case, so exiting from the closed state does nothing but the reset at the end.
	/// </summary>
	void _ExitState() {
		switch(m_State) {
		// アイテムショップリスト
		case EShopState.eSTATE_SHOP_LIST_NETWORK_WAIT:		_ExitStateShopListNetworkWait();	break;
		case EShopState.eSTATE_SHOP_LIST_NETWORK_ERROR:		_ExitStateShopListNetworkWait();	break;
		case EShopState.eSTATE_SHOP_LIST_IN:				_ExitStateShopListIn();				break;
		case EShopState.eSTATE_SHOP_LIST:					_ExitStateShopList();				break;
		case EShopState.eSTATE_SHOP_LIST_OUT:				_ExitStateShopListOut();			break;
		// アイテム購入確認
		case EShopState.eSTATE_SHOP_BUY_CONFIRM_IN:			_ExitStateShopBuyConfirmIn();		break;
		case EShopState.eSTATE_SHOP_BUY_CONFIRM:			_ExitStateShopBuyConfirm();			break;
		case EShopState.eSTATE_SHOP_BUY_CONFIRM_OUT:		_ExitStateShopBuyConfirmOut();		break;
		// アイテム購入不能
		case EShopState.eSTATE_SHOP_BUY_IMPOSSIBLE_IN:		_ExitStateShopBuyImpossibleIn();		break;
		case EShopState.eSTATE_SHOP_BUY_IMPOSSIBLE:			_ExitStateShopBuyImpossible();			break;
		case EShopState.eSTATE_SHOP_BUY_IMPOSSIBLE_OUT:		_ExitStateShopBuyImpossibleOut();		break;
		// アイテム所持数切り上げ
		case EShopState.eSTATE_SHOP_BUY_HOLD_OVER_IN:		_ExitStateShopBuyHoldOverIn();		break;
		case EShopState.eSTATE_SHOP_BUY_HOLD_OVER:			_ExitStateShopBuyHoldOver();		break;
		case EShopState.eSTATE_SHOP_BUY_HOLD_OVER_OUT:		_ExitStateShopBuyHoldOverOut();		break;
		// アイテム購入
		case EShopState.eSTATE_SHOP_BUY_NETWORK_WAIT:		_ExitStateShopBuyNetworkWait();		break;
		case EShopState.eSTATE_SHOP_BUY_NETWORK_ERROR:		_ExitStateShopBuyNetworkError();	break;
		case EShopState.eSTATE_SHOP_BUY_RESULT_IN:			_ExitStateShopBuyResultIn();		break;
		case EShopState.eSTATE_SHOP_BUY_RESULT:				_ExitStateShopBuyResult();			break;
		case EShopState.eSTATE_SHOP_BUY_RESULT_OUT:			_ExitStateShopBuyResultOut();		break;
		// ダイヤショップリスト
		case EShopState.eSTATE_STONE_SHOP_IN:				_ExitStateStoneShopIn();		break;
		case EShopState.eSTATE_STONE_SHOP:					_ExitStateStoneShop();			break;
		case EShopState.eSTATE_STONE_SHOP_OUT:				_ExitStateStoneShopOut();		break;
		// ダイヤ所持数切り上げ
		case EShopState.eSTATE_STONE_HOLD_OVER_IN:			_ExitStateStoneHoldOverIn();		break;
		case EShopState.eSTATE_STONE_HOLD_OVER:				_ExitStateStoneHoldOver();			break;
		case EShopState.eSTATE_STONE_HOLD_OVER_OUT:			_ExitStateStoneHoldOverOut();		break;
		// ダイヤ購入確認
		case EShopState.eSTATE_STONE_CONFIRM:				_ExitStateStoneConfirm();		break;
		// 課金サーバー接続
		case EShopState.eSTATE_STONE_CONNECT_SERVER:		_ExitStateStoneConnectServer();	break;
		// ダイヤ購入機関
		case EShopState.eSTATE_STONE_APPLE_PAYMENT:	      _ExitStateStoneApplePayment();        break;
		case EShopState.eSTATE_STONE_APPLE_RECEIPT_CONFIRM:   _ExitStateStoneAppleReceiptConfirm(); break;
		case EShopState.eSTATE_STONE_APPLE_RECEIPT_ERROR:	  _ExitStateStoneAppleReceiptError(); break;
		// ダイヤ購入
		case EShopState.eSTATE_STONE_BUY_NETWORK_WAIT:		_ExitStateStoneBuyNetworkWait();		break;
		case EShopState.eSTATE_STONE_BUY_NETWORK_ERROR:		_ExitStateStoneBuyNetworkError();	break;
			
		case EShopState.eSTATE_STONE_BUY_RESULT_IN:			_ExitStateStoneBuyResultIn();	break;
		case EShopState.eSTATE_STONE_BUY_RESULT:			_ExitStateStoneBuyResult();		break;
		case EShopState.eSTATE_STONE_BUY_RESULT_OUT:		_ExitStateStoneBuyResultOut();	break;
	
		// 課金停止中.
		case EShopState.eSTATE_STOP_PAYMENT_IN:		_ExitStateStopPaymentIn();		break;
		case EShopState.eSTATE_STOP_PAYMENT:		_ExitStateStopPayment();		break;
		case EShopState.eSTATE_STOP_PAYMENT_OUT:	_ExitStateStopPaymentOut();		break;
		// IPay.
		case EShopState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT:	
			_ExitStateStoneCheckValidPayment(); break;
		case EShopState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT_STATUS:	
			_ExitWaitPaymenyStatusCode(); break;
		}
		// m_State holds NONE between the exit handler and the assignment in _ChangeState.
		m_State = EShopState.eSTATE_NONE;
	}
	/// <summary>
	/// Handlers may call _ChangeState in the middle of the switch; the frame's remaining work then
	/// runs against the new state.
	/// </summary>
	void _UpdateState() {
		switch(m_State) {
		// アイテムショップリスト
		case EShopState.eSTATE_SHOP_LIST_NETWORK_WAIT:		_UpdateStateShopListNetworkWait();	break;
		case EShopState.eSTATE_SHOP_LIST_NETWORK_ERROR:		_UpdateStateShopListNetworkError();	break;
		case EShopState.eSTATE_SHOP_LIST_IN:				_UpdateStateShopListIn();			break;
		case EShopState.eSTATE_SHOP_LIST:					_UpdateStateShopList();				break;
		case EShopState.eSTATE_SHOP_LIST_OUT:				_UpdateStateShopListOut();			break;
		// アイテム購入確認
		case EShopState.eSTATE_SHOP_BUY_CONFIRM_IN:			_UpdateStateShopBuyConfirmIn();		break;
		case EShopState.eSTATE_SHOP_BUY_CONFIRM:			_UpdateStateShopBuyConfirm();		break;
		case EShopState.eSTATE_SHOP_BUY_CONFIRM_OUT:		_UpdateStateShopBuyConfirmOut();	break;
		// アイテム購入不能
		case EShopState.eSTATE_SHOP_BUY_IMPOSSIBLE_IN:		_UpdateStateShopBuyImpossibleIn();		break;
		case EShopState.eSTATE_SHOP_BUY_IMPOSSIBLE:			_UpdateStateShopBuyImpossible();		break;
		case EShopState.eSTATE_SHOP_BUY_IMPOSSIBLE_OUT:		_UpdateStateShopBuyImpossibleOut();		break;
		// アイテム所持数切り上げ
		case EShopState.eSTATE_SHOP_BUY_HOLD_OVER_IN:		_UpdateStateShopBuyHoldOverIn();	break;
		case EShopState.eSTATE_SHOP_BUY_HOLD_OVER:			_UpdateStateShopBuyHoldOver();		break;
		case EShopState.eSTATE_SHOP_BUY_HOLD_OVER_OUT:		_UpdateStateShopBuyHoldOverOut();	break;
		// アイテム購入
		case EShopState.eSTATE_SHOP_BUY_NETWORK_WAIT:		_UpdateStateShopBuyNetworkWait();	break;
		case EShopState.eSTATE_SHOP_BUY_NETWORK_ERROR:		_UpdateStateShopBuyNetworkError();	break;
		case EShopState.eSTATE_SHOP_BUY_RESULT_IN:			_UpdateStateShopBuyResultIn();		break;
		case EShopState.eSTATE_SHOP_BUY_RESULT:				_UpdateStateShopBuyResult();		break;
		case EShopState.eSTATE_SHOP_BUY_RESULT_OUT:			_UpdateStateShopBuyResultOut();		break;
		// ダイヤショップリスト
		case EShopState.eSTATE_STONE_SHOP_IN:				_UpdateStateStoneShopIn();		break;
		case EShopState.eSTATE_STONE_SHOP:					_UpdateStateStoneShop();		break;
		case EShopState.eSTATE_STONE_SHOP_OUT:				_UpdateStateStoneShopOut();		break;
		// ダイヤ所持数切り上げ
		case EShopState.eSTATE_STONE_HOLD_OVER_IN:			_UpdateStateStoneHoldOverIn();		break;
		case EShopState.eSTATE_STONE_HOLD_OVER:				_UpdateStateStoneHoldOver();		break;
		case EShopState.eSTATE_STONE_HOLD_OVER_OUT:			_UpdateStateStoneHoldOverOut();		break;
		// ダイヤ購入確認
		case EShopState.eSTATE_STONE_CONFIRM:				_UpdateStateStoneConfirm();		break;
		// 課金サーバー接続
		case EShopState.eSTATE_STONE_CONNECT_SERVER:		_UpdateStateStoneConnectServer();	break;
		// ダイヤ購入機関
		case EShopState.eSTATE_STONE_APPLE_PAYMENT:         _UpdateStateStoneApplePayment();         break;
		case EShopState.eSTATE_STONE_APPLE_RECEIPT_CONFIRM:    _UpdateStateStoneAppleReceiptConfirm(); break;
		case EShopState.eSTATE_STONE_APPLE_RECEIPT_ERROR:		_UpdateStateStoneAppleReceiptError();   break;
		// ダイヤ購入
		case EShopState.eSTATE_STONE_BUY_NETWORK_WAIT:		_UpdateStateStoneBuyNetworkWait();	break;
		case EShopState.eSTATE_STONE_BUY_NETWORK_ERROR:		_UpdateStateStoneBuyNetworkError();	break;
		case EShopState.eSTATE_STONE_BUY_RESULT_IN:			_UpdateStateStoneBuyResultIn();		break;
		case EShopState.eSTATE_STONE_BUY_RESULT:			_UpdateStateStoneBuyResult();		break;
		case EShopState.eSTATE_STONE_BUY_RESULT_OUT:		_UpdateStateStoneBuyResultOut();	break;
		// 課金停止中.
		case EShopState.eSTATE_STOP_PAYMENT_IN:		_UpdateStateStopPaymentIn();	break;
		case EShopState.eSTATE_STOP_PAYMENT:		_UpdateStateStopPayment();		break;
		case EShopState.eSTATE_STOP_PAYMENT_OUT:	_UpdateStateStopPaymentOut();	break;
		// IPay
		case EShopState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT:	
			_UpdateStateStoneCheckValidPayment(); break;
		case EShopState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT_STATUS:	
			_UpdateWaitPaymenyStatusCode(); break;
		}
		// Added after the handler, so a state entered during this frame already holds one frame of
		// delta time when its own update first runs.
		m_Time += Time.deltaTime;
	}
	// noneステート
	void _InitStateNone() {
		// Clears the same flag 32 that Open raised.
		PauseManager.SetPause(false,32);

		if( m_IsUseItem ) {
			// Opened only after the shop state is already NONE, so both popups are never driven at
			// the same time from here.
			PusherManager.Instance().pusherItem.Open();
		}
	}
	// ショップリスト通信待ちステート
	void _InitStateShopListNetworkWait() {
		// コール情報を設定する
		AppNetworkManager.Instance().shopCallType = AppNetworkManager.EShopCallType.eSHOP_CALL_TYPE_QUEST;
		// クエストショップ
		AppNetworkManager.Instance().RequestXmlShopList();
	}
	void _ExitStateShopListNetworkWait() {
	}
	/// <summary>
	/// The init of this state set the call type and sent the list request; this poll waits for the
	/// network manager's result flags.
	/// </summary>
	void _UpdateStateShopListNetworkWait() {
		AppNetworkManager appNetwork = AppNetworkManager.Instance();
		// 次のシーケンス移行情報が正常.
		if( appNetwork.nextSequenceOK && appNetwork.IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_SHOP_LIST ) ) {
			// ResetValue clears the flags before the transition so the next polling state does not
			// see this reply as its own.
			appNetwork.ResetValue();
			_ChangeState(EShopState.eSTATE_SHOP_LIST_IN);
			return;
		}
		// 次のシーケンス移行情報が異常.
		if( appNetwork.nextSequenceNG ) {
			appNetwork.ResetValue();
			_ChangeState(EShopState.eSTATE_SHOP_LIST_NETWORK_ERROR);
			return;
		}
	}
	void _InitStateShopListNetworkError() {
	}
	void _ExitStateShopListNetworkError() {
	}
	void _UpdateStateShopListNetworkError() {
		// A failed list fetch closes the shop at once, before any prefab was loaded, and the pause
		// is released through _InitStateNone.
		_ChangeState(EShopState.eSTATE_NONE);
	}

	/// <summary>
	/// Entered both from the list fetch and when coming back from the stone shop; the background
	/// and header are loaded only when absent, so the return trip keeps them.
	/// </summary>
	void _InitStateShopListIn() {
		if(m_ItemShopInfo == null)
		{
			DebugCommon.Assert(false, "result shop no list!");
		}
		if(m_Bg == null) {
			m_Bg = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/menu/menu_bg", m_PopupPanel, null );
			Vector3 pos = m_Bg.transform.localPosition;
			pos.z = 100.0f;
			m_Bg.transform.localPosition = pos;
		}
		if(m_HeaderFooterTop == null) {
			// A freshly loaded header needs its cache reset below so the labels are filled on the
			// next Update.
			m_HeaderFooterTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/popup/shop/quest_shop_headerfooter", m_PopupPanel, null );
			m_HeaderFooterTop.transform.Find("header_a/header_result").gameObject.SetActive(false);
			m_HeaderFooterTop.transform.Find("header_a").animation.Play(HEADER_IN_ANIM);
			m_HeaderFooterTop.transform.Find("footer_a").animation.Play(FOOTER_IN_ANIM);
			Vector3 cat = m_HeaderFooterTop.transform.Find("header_a/header_gage_inner/current_coin").localPosition;
			cat.z = -20.0f;
			m_HeaderFooterTop.transform.Find("header_a/header_gage_inner/current_coin").localPosition = cat;
			// -1 never equals a real count, so every header label is written on the first refresh.
			m_HeaderGaugeInnerStamina = -1;
			m_HeaderGaugeInnerCoin	= -1;
			m_HeaderGaugeInnerDia	= -1;
		}
		// The list prefab is reloaded on each entry; the list Out exit destroys it, so two copies
		// never exist.
		m_ShopListTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/popup/shop/quest_item_shop", m_PopupPanel, null );
		m_ShopListTop.animation.Play(TOP_IN_ANIM);

		if(m_NavigaterItemTextID > 0) 
		{
			// Only used when a positive navigator ID was set; otherwise the speech label keeps the
			// prefab text.
			UILabel uiNavigater = m_ShopListTop.transform.Find("scroll_panel/origa_table/serif_text").GetComponent<UILabel>();
			uiNavigater.text = TextData.GetTextByID(m_NavigaterItemTextID);
		}
		
		// Row 0 is the template row table_00 inside the prefab; rows 1 and up are cloned from it
		// and named with two digits, for example table_07 or table_12, the same names
		// _UpdateStateShopList searches for.
		UIGrid scrollGrid = m_ShopListTop.transform.Find("scroll_panel/scroll_grid").GetComponent<UIGrid>();
		Transform table0 = scrollGrid.transform.Find("table_00");
		for(int i = 0; i < m_ItemShopInfo.Length; i++) 
		{
			Transform table = null;
			if(i == 0) 
			{
				table = table0;
			}
			else 
			{
				table = GameLoader.Instance().LoadObject( table0.gameObject, scrollGrid.transform, "table_"+i.ToString("D2") ).transform;
			}
			
			UISprite uiItemIcon = table.Find("item_icon").GetComponent<UISprite>();
			// The stored ID is a server ID; it is mapped to a local ID before indexing the item
			// database for the icon.
			int itemID = ItemData.GetItemIdByServerId(m_ItemShopInfo[i].itemID);
			string itemIconName = DataManager.Instance().playerData.itemData.databaseItem[itemID].itemSpriteName;
			uiItemIcon.spriteName = itemIconName;

			UILabel uiTitle = table.Find("text_title").GetComponent<UILabel>();
			uiTitle.text = TextData.GetTextByID(m_ItemShopInfo[i].titleTextID);
			UILabel uiPrice = table.Find("text_stone_num").GetComponent<UILabel>();
			// The price label is the cost followed by the count suffix text.
			uiPrice.text = (m_ItemShopInfo[i].cost).ToString() + TextData.GetTextByID(TEXT_ID_ITEM_COUNT);
			
			string message = TextData.GetTextByID(m_ItemShopInfo[i].commentTextID);
			// The first line goes to text_report1 and clears text_report2; each later line
			// overwrites text_report2, so "A\nB\nC" leaves A in the first label and C in the
			// second.
			string[] mList = message.Split('\n');
			int count = 0;
			foreach(string msg in mList) {
				if(count == 0) {
					UILabel uiComment = table.Find("text_report1").GetComponent<UILabel>();
					uiComment.text = msg;
					UILabel uiCommentRemoveEmpty = table.Find("text_report2").GetComponent<UILabel>();
					uiCommentRemoveEmpty.text = string.Empty;
				}
				else {
					UILabel uiComment = table.Find("text_report2").GetComponent<UILabel>();
					uiComment.text = msg;
				}
				count++;
			}
			//クエストチュートリアル中はダブルジャンプは購入できないようにしておいて。
			if(PusherManager.Instance().questTutorial != null) {
				// During the quest tutorial, any row whose server ID equals that of item database
				// entry 12 is deactivated rather than removed, so it keeps its table name and
				// index.
				DatabaseItem item = DataManager.Instance().playerData.itemData.databaseItem[12];
				if(m_ItemShopInfo[i].itemID == item.serverId) {
					table.gameObject.SetActive(false);
				}
			}
		}
	}
	void _ExitStateShopListIn() {
	}
	void _UpdateStateShopListIn() {
		// The list becomes interactive only after the opening clip stops playing.
		if(!m_ShopListTop.animation.isPlaying) {
			_ChangeState(EShopState.eSTATE_SHOP_LIST);
		}
	}
	void _InitStateShopList() {
		// The list states keep the mask fully on; dialogs turn off the 2D layer mask and the list
		// re-enables it when it becomes active again.
		CameraMask.Instance().CameraMaskAllOn();
	}
	void _ExitStateShopList() {
	}
	void _UpdateStateShopList() {
		// Checks run in order: back or the device back key, then the stone shop button, then each
		// row's buy button; the first hit returns, so only one action is taken per frame.
		CommonButton uiBackButton = m_ShopListTop.transform.Find("back_btn").GetComponent<CommonButton>();
		if(uiBackButton.isTap || Utility.PushBackButton()) {
			uiBackButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_cancel", false );
			// A NONE destination makes the list Out play the header and footer closing clips and
			// destroy the background and header.
			m_NextState = EShopState.eSTATE_NONE;
			_ChangeState(EShopState.eSTATE_SHOP_LIST_OUT);
			return;
		}
		CommonButton uiStoneShopButton = m_ShopListTop.transform.Find("stoneshop_btn").GetComponent<CommonButton>();
		if(uiStoneShopButton.isTap) {
			uiStoneShopButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide", false );
			// Going to the stone shop keeps the background and header, because the list Out only
			// destroys them when the destination is NONE.
			m_NextState = EShopState.eSTATE_STONE_SHOP_IN;
			_ChangeState(EShopState.eSTATE_SHOP_LIST_OUT);
			return;
		}
		Transform scrollGrid = m_ShopListTop.transform.Find("scroll_panel/scroll_grid");
		for(int i = 0; i < m_ItemShopInfo.Length; i++) {
			// Rows are found by their generated names, so this loop depends on the names built in
			// _InitStateShopListIn.
			Transform table = scrollGrid.Find("table_"+i.ToString("D2"));
			CommonButton uiBuyButton = table.Find("buy_btn").GetComponent<CommonButton>();
			if(uiBuyButton.isTap) {
				uiBuyButton.ResetTap();
				SoundCommon.PlaySound( "sound_sys_decide", false );
				CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
				m_BuySelectIndex = i;
				UIPopupList count = table.Find("count_num").GetComponent<UIPopupList>();
				// The popup's selection text is parsed as an integer; non-numeric text throws
				// FormatException.
				m_BuyNum = int.Parse(count.selection);
				PlayerData playerData = DataManager.Instance().playerData;
				// ダイヤが足りているか.
				if(playerData.dia >= m_ItemShopInfo[i].cost * m_BuyNum) {
					//=====上限チェック=====
					ItemData.EItemType itemType = ItemData.GetItemTypeByServerItemNo(m_ItemShopInfo[i].itemID);
					// The hold check counts owned plus bought units: cost 50, quantity 3 and set
					// size 5 need 150 diamonds, and with 10 owned the result is 25, which passes
					// only when maxNum is 25 or more; equal to the limit is allowed.
					int iItemNum = m_BuyNum * m_ItemShopInfo[i].setNum + DataManager.Instance().playerData.itemData.GetItemNum(itemType);
					//上限以下 
					if(iItemNum <= m_ItemShopInfo[i].maxNum) {
						_ChangeState(EShopState.eSTATE_SHOP_BUY_CONFIRM_IN);
					}
					else {
						_ChangeState(EShopState.eSTATE_SHOP_BUY_HOLD_OVER_IN);
					}
				}
				else {
					// Short on diamonds goes to the dialog that leads to the stone shop, before
					// the hold limit is checked.
					_ChangeState(EShopState.eSTATE_SHOP_BUY_IMPOSSIBLE_IN);
				}
				return;
			}
		}
	}
	void _InitStateShopListOut() {
		// Header and footer only animate out when the shop is closing, not when moving to the
		// stone shop.
		if(m_NextState == EShopState.eSTATE_NONE)
		{
			m_HeaderFooterTop.transform.Find("header_a").animation.Play(HEADER_OUT_ANIM);
			m_HeaderFooterTop.transform.Find("footer_a").animation.Play(FOOTER_OUT_ANIM);
		}
		m_ShopListTop.animation.Play(TOP_OUT_ANIM);
	}
	void _ExitStateShopListOut() {
		if(m_NextState == EShopState.eSTATE_NONE)
		{		
			// Background and header are destroyed only on close; other destinations reuse them.
			Object.Destroy(m_Bg);
			m_Bg = null;
			Object.Destroy(m_HeaderFooterTop);
			m_HeaderFooterTop = null;
		}
		Object.Destroy(m_ShopListTop);
		m_ShopListTop = null;
		// Safe to reset here because _UpdateStateShopListOut has already passed the destination to
		// _ChangeState.
		m_NextState = EShopState.eSTATE_NONE;
		CameraMask.Instance().CameraMaskAllOn();
	}
	void _UpdateStateShopListOut() {
		if(!m_ShopListTop.animation.isPlaying) {
			_ChangeState(m_NextState);
		}
	}
	
	void _InitStateShopBuyConfirmIn() {
		m_ShopBuyConfirmTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/popup/shop/quest_dialog_buy_item1", m_PopupPanel, null );
		// Total cost for the confirmation text, for example 50 each times 3 gives 150.
		int cost = m_ItemShopInfo[m_BuySelectIndex].cost * m_BuyNum;
		// Message layout: buy text, item title, quantity and count suffix, then a line with both
		// cost labels, the total, count suffix and stone name, then a line with the confirmation
		// question.
		string message =   TextData.GetTextByID(TEXT_ID_BUY)
						 + TextData.GetTextByID(m_ItemShopInfo[m_BuySelectIndex].titleTextID)
						 + m_BuyNum 
						 + TextData.GetTextByID(TEXT_ID_ITEM_COUNT)
						 + "\n"
						 + TextData.GetTextByID(TEXT_ID_COST1)
					     + TextData.GetTextByID(TEXT_ID_COST3) 
						 + cost
						 + TextData.GetTextByID(TEXT_ID_ITEM_COUNT) 
						 + TextData.GetTextByID(TEXT_ID_STONE_NAME) 
						 + "\n"
					     + TextData.GetTextByID(TEXT_ID_BUY_OK);
		UILabel uiText = m_ShopBuyConfirmTop.transform.Find("text_contents").GetComponent<UILabel>();
		uiText.text = message;

		// Android特定端末での文字化け回避
		Debug.Log(message);

		CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
	}
	void _ExitStateShopBuyConfirmIn() {
	}
	void _UpdateStateShopBuyConfirmIn() {
		// No animation wait here; the dialog becomes interactive on the frame after it is loaded.
		_ChangeState(EShopState.eSTATE_SHOP_BUY_CONFIRM);
	}

	void _InitStateShopBuyConfirm() {
	}
	void _ExitStateShopBuyConfirm() {
	}
	void _UpdateStateShopBuyConfirm() {
		CommonButton uiYesButton = m_ShopBuyConfirmTop.transform.Find("yes_btn").GetComponent<CommonButton>();
		if(uiYesButton.isTap) {
			uiYesButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide", false );
			// Yes leads through the confirm Out to the purchase request.
			m_NextState = EShopState.eSTATE_SHOP_BUY_NETWORK_WAIT;
			_ChangeState(EShopState.eSTATE_SHOP_BUY_CONFIRM_OUT);
			return;
		}
		CommonButton uiNoButton = m_ShopBuyConfirmTop.transform.Find("no_btn").GetComponent<CommonButton>();
		if(uiNoButton.isTap) {
			uiNoButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_cancel", false );
			// The list prefab stays loaded under the dialog, so returning straight to the main
			// list state needs no reload.
			m_NextState = EShopState.eSTATE_SHOP_LIST;
			_ChangeState(EShopState.eSTATE_SHOP_BUY_CONFIRM_OUT);
			return;
		}
	}
	
	void _InitStateShopBuyConfirmOut() {
		m_ShopBuyConfirmTop.animation.Play(SCALE_OUT_ANIM);

		CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
	}
	void _ExitStateShopBuyConfirmOut() {
		// Reset before the destroy; _UpdateStateShopBuyConfirmOut has already handed the old
		// destination to _ChangeState.
		m_NextState = EShopState.eSTATE_NONE;
		Object.Destroy(m_ShopBuyConfirmTop);
		m_ShopBuyConfirmTop = null;
	}
	void _UpdateStateShopBuyConfirmOut() {
		if(!m_ShopBuyConfirmTop.animation.isPlaying) {
			_ChangeState(m_NextState);
		}
	}

	void _InitStateShopBuyImpossibleIn() {
		// Loads the stone-shortage prefab with its built-in text; the hold-over dialogs reuse the
		// same prefab with replaced text.
		m_ShopBuyImpossibleTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/popup/shop/quest_dialog_need_stone", m_PopupPanel, null );
	}
	void _ExitStateShopBuyImpossibleIn() {
	}
	void _UpdateStateShopBuyImpossibleIn() {
		if(!m_ShopBuyImpossibleTop.animation.isPlaying) {
			_ChangeState(EShopState.eSTATE_SHOP_BUY_IMPOSSIBLE);
		}
	}
	void _InitStateShopBuyImpossible() {
	}
	void _ExitStateShopBuyImpossible() {
	}
	void _UpdateStateShopBuyImpossible() {
		CommonButton uiOKButton = m_ShopBuyImpossibleTop.transform.Find("ok_btn").GetComponent<CommonButton>();
		if(uiOKButton.isTap) {
			uiOKButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide", false );
			// OK skips this dialog's own Out state and goes straight to the list Out with the
			// stone shop as destination; the dialog's closing clip is started after that
			// transition.
			m_NextState = EShopState.eSTATE_STONE_SHOP_IN;
			_ChangeState(EShopState.eSTATE_SHOP_LIST_OUT);
			m_ShopBuyImpossibleTop.animation.Play(SCALE_OUT_ANIM);
			return;
		}
	}
	void _InitStateShopBuyImpossibleOut() {
		m_ShopBuyImpossibleTop.animation.Play(SCALE_OUT_ANIM);
	}
	void _ExitStateShopBuyImpossibleOut() {
		m_NextState = EShopState.eSTATE_NONE;
		Object.Destroy(m_ShopBuyImpossibleTop);
		m_ShopBuyImpossibleTop = null;
	}
	void _UpdateStateShopBuyImpossibleOut() {
		if(!m_ShopBuyImpossibleTop.animation.isPlaying) {
			_ChangeState(m_NextState);
		}
	}

	void _InitStateShopBuyHoldOverIn() {
		m_ShopBuyHoldOverTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/popup/shop/quest_dialog_need_stone", m_PopupPanel, null );
		// The limit shown is the row's maxNum, the same bound used by the check in
		// _UpdateStateShopList.
		int holdNum = m_ItemShopInfo[m_BuySelectIndex].maxNum;
		UILabel uiText = m_ShopBuyHoldOverTop.transform.Find("text_contents").GetComponent<UILabel>();
		// Message is the first limit text, the number and the second limit text.
		uiText.text = TextData.GetTextByID(TEXT_ID_MAX1) + holdNum + TextData.GetTextByID(TEXT_ID_MAX2);
		// Android特定端末での文字化け回避
		Debug.Log(uiText.text);
	}
	void _ExitStateShopBuyHoldOverIn() {
	}
	void _UpdateStateShopBuyHoldOverIn() {
		if(!m_ShopBuyHoldOverTop.animation.isPlaying) {
			_ChangeState(EShopState.eSTATE_SHOP_BUY_HOLD_OVER);
		}
	}
	
	void _InitStateShopBuyHoldOver() {
	}
	void _ExitStateShopBuyHoldOver() {
	}
	void _UpdateStateShopBuyHoldOver() {
		CommonButton uiOKButton = m_ShopBuyHoldOverTop.transform.Find("ok_btn").GetComponent<CommonButton>();
		if(uiOKButton.isTap) {
			uiOKButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide", false );
			// The list is still loaded, so OK returns straight to the main list state after the
			// closing clip.
			m_NextState = EShopState.eSTATE_SHOP_LIST;
			_ChangeState(EShopState.eSTATE_SHOP_BUY_HOLD_OVER_OUT);
			return;
		}
	}
	void _InitStateShopBuyHoldOverOut() {
		m_ShopBuyHoldOverTop.animation.Play(SCALE_OUT_ANIM);
	}
	void _ExitStateShopBuyHoldOverOut() {
		m_NextState = EShopState.eSTATE_NONE;
		Object.Destroy(m_ShopBuyHoldOverTop);
		m_ShopBuyHoldOverTop = null;
	}
	void _UpdateStateShopBuyHoldOverOut() {
		if(!m_ShopBuyHoldOverTop.animation.isPlaying) {
			_ChangeState(m_NextState);
		}
	}
	
	void _InitStateShopBuyNetworkWait() {
		int goodsID = m_ItemShopInfo[m_BuySelectIndex].goodsID;
		int itemNo = m_ItemShopInfo[m_BuySelectIndex].itemID;
		// Total price sent with the request; quantity and set size are also sent separately.
		int price = m_ItemShopInfo[m_BuySelectIndex].cost * m_BuyNum;
		int setNum = m_ItemShopInfo[m_BuySelectIndex].setNum;
		
		int areaID = DataManager.Instance().questManager.questData.databaseArea.areaId;
		// Mode 1 is sent for areas that QuestData.IsNormalQuestArea accepts and mode 2 for every
		// other area.
		int shopMode = 2;
		if(QuestData.IsNormalQuestArea (areaID)) {
			shopMode = 1;
		}
		QuestData questData = DataManager.Instance().questManager.questData;
		// The stage ID comes from the current quest data, so a quest must be loaded when the
		// purchase is sent.
		AppNetworkManager.Instance().RequestXmlShopBuyItem(goodsID, itemNo, m_BuyNum, price, questData.databaseStage.stageId, shopMode, setNum);
		// カメラマスク：オフ.
		CameraMask.Instance().CameraMaskAllOff();
	}
	void _ExitStateShopBuyNetworkWait() {
	}
	void _UpdateStateShopBuyNetworkWait() {
		// Both success and failure branches check the call type, so a reply from another request
		// is left alone.
		if(AppNetworkManager.Instance().nextSequenceOK && AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_SHOP_BUY_ITEM ) ) {
			AppNetworkManager.Instance().ResetValue();
			ItemData.EItemType itemType = ItemData.GetItemTypeByServerItemNo(m_ItemShopInfo[m_BuySelectIndex].itemID);
			PlayerData playerData = DataManager.Instance().playerData;
			// The server reply is mirrored locally: cost 50 times quantity 3 removes 150 diamonds,
			// and set size 5 times 3 adds 15 items.
			playerData.dia -= m_ItemShopInfo[m_BuySelectIndex].cost * m_BuyNum;
			playerData.itemData.AddItemNum(itemType, (m_BuyNum * m_ItemShopInfo[m_BuySelectIndex].setNum));
			_ChangeState(EShopState.eSTATE_SHOP_BUY_RESULT_IN);
			return;
		}
		if(AppNetworkManager.Instance().nextSequenceNG && AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_SHOP_BUY_ITEM ) ) {
			AppNetworkManager.Instance().ResetValue();
			_ChangeState(EShopState.eSTATE_SHOP_BUY_NETWORK_ERROR);
			return;
		}
	}

	void _InitStateShopBuyNetworkError() {
	}
	void _ExitStateShopBuyNetworkError() {
	}
	/// <summary>
	/// A failed purchase returns to the list with no message and no change to local data.
	/// </summary>
	void _UpdateStateShopBuyNetworkError() {
		_ChangeState(EShopState.eSTATE_SHOP_LIST);
	}
	
	void _InitStateShopBuyResultIn() {
		// The mask's 2D layer is turned off again for this dialog because the purchase request
		// turned the whole mask off.
		m_ShopBuyResultTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/popup/shop/quest_dialog_use_confirm", m_PopupPanel, null );

		CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
	}
	void _ExitStateShopBuyResultIn() {
	}
	void _UpdateStateShopBuyResultIn() {
		if(!m_ShopBuyResultTop.animation.isPlaying) {
			_ChangeState(EShopState.eSTATE_SHOP_BUY_RESULT);
		}
	}
	
	void _InitStateShopBuyResult() {
	}
	void _ExitStateShopBuyResult() {
	}
	void _UpdateStateShopBuyResult() {
		// The button named buy_btn returns to the list without using the item.
		CommonButton uiNoButton = m_ShopBuyResultTop.transform.Find("buy_btn").GetComponent<CommonButton>();
		if(uiNoButton.isTap) {
			uiNoButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide", false );
			m_NextState = EShopState.eSTATE_SHOP_LIST;
			_ChangeState(EShopState.eSTATE_SHOP_BUY_RESULT_OUT);
			return;
		}
		CommonButton uiYesButton = m_ShopBuyResultTop.transform.Find("yes_btn").GetComponent<CommonButton>();
		if(uiYesButton.isTap) {
			uiYesButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide", false );
			// Accepting here marks the item popup to open once the shop reaches NONE.
			m_IsUseItem = true;
			// Destination is the list Out rather than NONE; see _UpdateStateShopBuyResultOut for
			// how the close is completed.
			m_NextState = EShopState.eSTATE_SHOP_LIST_OUT;
			_ChangeState(EShopState.eSTATE_SHOP_BUY_RESULT_OUT);
			return;
		}
	}
	void _InitStateShopBuyResultOut() {
		m_ShopBuyResultTop.animation.Play(SCALE_OUT_ANIM);
	}
	void _ExitStateShopBuyResultOut() {
		Object.Destroy(m_ShopBuyResultTop);
		m_ShopBuyResultTop = null;
	}
	void _UpdateStateShopBuyResultOut() {
		if(!m_ShopBuyResultTop.animation.isPlaying) {
			// The list Out init runs inside this call while m_NextState still holds SHOP_LIST_OUT,
			// so the header clips are skipped; the reset on the next line then makes the list Out
			// exit destroy the background and header and move on to NONE.
			_ChangeState(m_NextState);
			m_NextState = EShopState.eSTATE_NONE;
		}
	}

	void _InitStateStoneShopIn() {
		m_StoneShopTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/popup/shop/quest_stone_shop", m_PopupPanel, null );
		// Rows are built the same way as the item list, cloning table_00 into two-digit names.
		m_StoneShopTop.animation.Play(TOP_IN_ANIM);
		
		if(m_NavigaterMStoneTextID > 0)
		{
			UILabel uiNavigater = m_StoneShopTop.transform.Find("scroll_panel/origa_table/serif_text").GetComponent<UILabel>();
			uiNavigater.text = TextData.GetTextByID(m_NavigaterMStoneTextID);
		}

		UIGrid scrollGrid = m_StoneShopTop.transform.Find("scroll_panel/scroll_grid").GetComponent<UIGrid>();
		Transform table0 = scrollGrid.transform.Find("table_00");
		for(int i = 0; i < m_MStoneShopInfo.Length; i++) {
			Transform table = null;
			if(i == 0) {
				table = table0;
			}
			else {
				table = GameLoader.Instance().LoadObject( table0.gameObject, scrollGrid.transform, "table_"+i.ToString("D2") ).transform;
			}

			// Rows 0 and 1 keep the prefab's multiplier label; only rows from index 2 get
			// TEXT_ID_SCALE plus the row index.
			if(i >= 2) {
				UILabel uiScale = table.transform.Find("text_scale").GetComponent<UILabel>();
				uiScale.text = TextData.GetTextByID(TEXT_ID_SCALE+i);
			}
			UILabel uiTitle = table.Find("text_title").GetComponent<UILabel>();
			uiTitle.text = TextData.GetTextByID(m_MStoneShopInfo[i].titleTextID);
			UILabel uiPrice = table.Find("text_price").GetComponent<UILabel>();
			// Price label is text 140006, then the TEXT_ID_COST2 text, then the cost number.
			uiPrice.text = TextData.GetTextByID(140006) + TextData.GetTextByID(TEXT_ID_COST2) + m_MStoneShopInfo[i].cost.ToString();
		}
	}
	void _ExitStateStoneShopIn() {
	}
	void _UpdateStateStoneShopIn() {
		if(!m_StoneShopTop.animation.isPlaying) {
			_ChangeState(EShopState.eSTATE_STONE_SHOP);
		}
	}
	void _InitStateStoneShop() {
		CameraMask.Instance().CameraMaskAllOn();
	}
	void _ExitStateStoneShop() {
	}
	void _UpdateStateStoneShop() {
		CommonButton uiBackButton = m_StoneShopTop.transform.Find("back_btn").GetComponent<CommonButton>();
		if(uiBackButton.isTap || Utility.PushBackButton()) {
			uiBackButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_cancel", false );
			// Back and the item shop button both reload the item list through its In state.
			m_NextState = EShopState.eSTATE_SHOP_LIST_IN;
			_ChangeState(EShopState.eSTATE_STONE_SHOP_OUT);
			return;
		}
		CommonButton uiItemShopButton = m_StoneShopTop.transform.Find("itemshop_btn").GetComponent<CommonButton>();
		if(uiItemShopButton.isTap) {
			uiItemShopButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide", false );
			m_NextState = EShopState.eSTATE_SHOP_LIST_IN;
			_ChangeState(EShopState.eSTATE_STONE_SHOP_OUT);
			return;
		}
		Transform scrollGrid = m_StoneShopTop.transform.Find("scroll_panel/scroll_grid");
		for(int i = 0; i < m_MStoneShopInfo.Length; i++) {
			Transform table = scrollGrid.Find("table_"+i.ToString("D2"));
			CommonButton uiBuyButton = table.Find("buy_btn").GetComponent<CommonButton>();
			// 祭り対応.
			Transform tmp = table.Find("text_title");
			// The title label is optional on a row; Unity's implicit bool conversion on the
			// transform guards the lookup.
			UILabel uiTitle = null;
			if(tmp) {
				uiTitle = tmp.GetComponent<UILabel>();
			}
			if(uiBuyButton.isTap) {
				uiBuyButton.ResetTap();
				SoundCommon.PlaySound( "sound_sys_decide", false );
				CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
				// レシートが残っていたら.
				if(StoneReceiptManager.Instance().IsStockStoneReceipt()) {
					// When a receipt is still stored, any buy tap resubmits it instead of starting
					// a new purchase; a null receipt returns with no state change.
					StoneReceipt stoneReceipt = StoneReceiptManager.Instance().GetStockStoneReceipt(null);
					if(stoneReceipt != null) {
						// 魔石ショップで設定している数.
						int setNum = CommonDefine.PRODUCT_STONE_NUM[(int)stoneReceipt.stoneType];
						// The loop does not stop at the first match, so the last row whose set
						// size equals the receipt's stone count becomes the selection; with no
						// match the previous index is kept.
						for(int index = 0; index < m_MStoneShopInfo.Length; ++index) {
							if(m_MStoneShopInfo[index].setNum == setNum) {
								m_BuySelectIndex = index;
							}
						}
						// The stored receipt text is what _InitStateStoneAppleReceiptConfirm sends
						// to the server.
						AppNetworkManager.Instance().appleProductReceipt = stoneReceipt.base64Receipt;
						_ChangeState(EShopState.eSTATE_STONE_APPLE_RECEIPT_CONFIRM);
					}
					return;
				}
				// 祭り対応.
				if(uiTitle) {
					m_productName = uiTitle.text;
				}
				// The row is stored before the limit check so both the hold-over dialog and the
				// purchase flow use it.
				m_BuySelectIndex = i;
				// 所持上限石格納数(9999).
				if(9999 < ( m_MStoneShopInfo[i].setNum + DataManager.Instance().playerData.dia )) {
					// 魔石が所持上限を超えるなら.
					_ChangeState(EShopState.eSTATE_STONE_HOLD_OVER_IN);
				}
				else {
					// With 9950 held and a set of 100, the sum 10050 exceeds 9999 and opens the
					// hold-over dialog; a sum of exactly 9999 reaches this purchase branch.
					_ChangeState(EShopState.eSTATE_STONE_BUY_NETWORK_WAIT);
				}
				return;
			}
		}
	}
	void _InitStateStoneShopOut() {
		m_StoneShopTop.animation.Play(TOP_OUT_ANIM);
	}
	void _ExitStateStoneShopOut() {
		Object.Destroy(m_StoneShopTop);
		m_StoneShopTop = null;
		// Cleared after use, so a later Out entered without a destination falls back to the item
		// list in the update below.
		m_NextState = EShopState.eSTATE_NONE;
	}
	void _UpdateStateStoneShopOut() {
		if(!m_StoneShopTop.animation.isPlaying) {
			if(m_NextState == EShopState.eSTATE_NONE)
			{
				// Any Out reached with no destination set returns to the item list.
				m_NextState = EShopState.eSTATE_SHOP_LIST_IN;
			}
			_ChangeState(m_NextState);
		}
	}

	void _InitStateStoneHoldOverIn() {
		// Uses the item hold-over field and prefab, so this dialog and the item hold-over dialog
		// are never open together.
		m_ShopBuyHoldOverTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/popup/shop/quest_dialog_need_stone", m_PopupPanel, null );
		int holdNum = 9999;
		UILabel uiText = m_ShopBuyHoldOverTop.transform.Find("text_contents").GetComponent<UILabel>();
		uiText.text = TextData.GetTextByID(TEXT_ID_MAX1) + holdNum + TextData.GetTextByID(TEXT_ID_MAX2);
		// Android特定端末での文字化け回避
		Debug.Log(uiText.text);
	}
	void _ExitStateStoneHoldOverIn() {
	}
	void _UpdateStateStoneHoldOverIn() {
		if(!m_ShopBuyHoldOverTop.animation.isPlaying) {
			_ChangeState(EShopState.eSTATE_STONE_HOLD_OVER);
		}
	}
	
	void _InitStateStoneHoldOver() {
	}
	void _ExitStateStoneHoldOver() {
	}
	void _UpdateStateStoneHoldOver() {
		CommonButton uiOKButton = m_ShopBuyHoldOverTop.transform.Find("ok_btn").GetComponent<CommonButton>();
		if(uiOKButton.isTap) {
			uiOKButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide", false );
			// The stone shop is still loaded under the dialog, so OK goes back to its main state
			// without a reload.
			m_NextState = EShopState.eSTATE_STONE_SHOP;
			_ChangeState(EShopState.eSTATE_STONE_HOLD_OVER_OUT);
			return;
		}
	}
	void _InitStateStoneHoldOverOut() {
		m_ShopBuyHoldOverTop.animation.Play(SCALE_OUT_ANIM);
	}
	void _ExitStateStoneHoldOverOut() {
		m_NextState = EShopState.eSTATE_NONE;
		Object.Destroy(m_ShopBuyHoldOverTop);
		m_ShopBuyHoldOverTop = null;
	}
	void _UpdateStateStoneHoldOverOut() {
		if(!m_ShopBuyHoldOverTop.animation.isPlaying) {
			_ChangeState(m_NextState);
		}
	}
	
	void _InitStateStoneConfirm() {

		CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
	}
	void _ExitStateStoneConfirm() {
	}
	void _UpdateStateStoneConfirm() {
	}
	void _InitStateStoneConnectServer() {
		// The indicator shown here stays up until the next _ChangeState hides it.
		AppNetworkManager.Instance().etcetera.ShowActive();
		// The product ID is taken by row index, so CommonDefine.PRODUCT_ID_STONES must follow the
		// same order as the stone rows.
		AndroidPayment.Instance().StartPaymentProcessing(CommonDefine.PRODUCT_ID_STONES[m_BuySelectIndex]);
		CameraMask.Instance().CameraMaskAllOff();
	}
	void _ExitStateStoneConnectServer() {
		// Processing is closed on every exit, whether the purchase succeeded or failed.
		AndroidPayment.Instance().EndPaymetnProcessing();
	}
	void _UpdateStateStoneConnectServer() {
		// Success moves on to the server receipt check, failure returns to the stone shop, and any
		// other result keeps waiting.
		switch (AndroidPayment.Instance().result) {
		case AndroidPayment.EResult.eRESULT_SUCCESS:	
			_ChangeState(EShopState.eSTATE_STONE_APPLE_RECEIPT_CONFIRM);
			break;
		case AndroidPayment.EResult.eRESULT_FAILURE:
			_ChangeState(EShopState.eSTATE_STONE_SHOP);
			break;
		}
	}

	// ApplePay:Play.
	void _InitStateStoneApplePayment() {
		// A new payment object per entry; the exit drops it, so no state survives to the next
		// purchase.
		m_IOSPayment = new IOSPayment();
		m_IOSPayment.Play(m_BuySelectIndex);
	}

	// ApplePay:Play.
	void _UpdateStateStoneApplePayment() {
		// Ticked by hand from here, since the object only advances when this state updates it.
		m_IOSPayment.Update();
		if(m_IOSPayment.IsPlaying() == false) {
			IOSPayment.EResult result = m_IOSPayment.GetResult();
			switch(result) {
			// 完了.
			case IOSPayment.EResult.eRESULT_SUCCESS:
				_ChangeState(EShopState.eSTATE_STONE_APPLE_RECEIPT_CONFIRM);
				return;
			}
			// Every result other than success, including cancellation, returns to the stone shop.
			_ChangeState(EShopState.eSTATE_STONE_SHOP);
		}
	}

	void _ExitStateStoneApplePayment() {
		m_IOSPayment = null;
	}

	// ApplePayのレシート検証(初期化).
	void _InitStateStoneAppleReceiptConfirm() {
		// Sends the selected stone row's goods ID along with the receipt stored in
		// appleProductReceipt.
		int goodsID = m_MStoneShopInfo[m_BuySelectIndex].goodsID;
		AppNetworkManager.Instance().RequestXmlShopBuyMStone(goodsID, AppNetworkManager.Instance().appleProductReceipt);
	}

	// ApplePayのレシート検証(更新).
	void _UpdateStateStoneAppleReceiptConfirm() {
		// Nothing happens until the reply for this call type arrives; a failure goes through the
		// error state and returns to the stone shop on the next frame.
		if( AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_SHOP_BUY_MSTONE ) )
		{
			// サーバー通信結果(OK).
			if( AppNetworkManager.Instance().nextSequenceOK ) {
				AppNetworkManager.Instance().ResetValue();
				_ChangeState(EShopState.eSTATE_STONE_BUY_RESULT_IN);
			}
			// サーバー通信結果(NG).
			else if( AppNetworkManager.Instance().nextSequenceNG ) {
				AppNetworkManager.Instance().ResetValue();
				_ChangeState(EShopState.eSTATE_STONE_APPLE_RECEIPT_ERROR);
			}
		}
	}

	// ApplePayのレシート検証(終了).
	void _ExitStateStoneAppleReceiptConfirm() {

	}

	// ApplePayのレシート検証エラー(初期化).
	void _InitStateStoneAppleReceiptError() {
	}
	
	// ApplePayのレシート検証エラー(更新).
	void _UpdateStateStoneAppleReceiptError() {
		// A receipt error returns to the stone shop with no dialog.
		_ChangeState(EShopState.eSTATE_STONE_SHOP);
	}

	// ApplePayのレシート検証エラー(終了).
	void _ExitStateStoneAppleReceiptError() {
	}


	// IPay.
	void _InitWaitPaymenyStatusCode() {
	}

	/// <summary>
	/// Waits until the platform reports a status code; "-1" goes straight to the result dialog and
	/// any other code asks the server to validate the order.
	/// </summary>
	void _UpdateWaitPaymenyStatusCode() {
		if(PlatformsUnity.Instance.IsPaymentStateCode()) {
			if(PlatformsUnity.Instance.paymentStateCode == "-1") {
				_ChangeState(EShopState.eSTATE_STONE_BUY_RESULT_IN); 
			}
			else {
				_ChangeState(EShopState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT);
			}
			// Cleared after the transition so the same code is not read again on a later visit to
			// this state.
			PlatformsUnity.Instance.ResetPaymentStateCode();
		}
	}

	void _ExitWaitPaymenyStatusCode() {
	}

	void _InitStateStoneCheckValidPayment() {
		// Validation is keyed by the order number held by PlatformsUnity, which the order request
		// set earlier in the flow.
		AppNetworkManager.Instance().RequestXmlCheckValidPaymentPlatforms(PlatformsUnity.Instance.orderNumer);
		// Talking Data
		Debug.Log("AAAAAAPusherShop---PlatformsUnity.Instance.orderNumer=" + 
			PlatformsUnity.Instance.orderNumer);
		// Also reports the purchase event with the order number, the goods ID as text and the row
		// cost.
		TalkingDataManager.Get.OnBuyMstone(
			PlatformsUnity.Instance.orderNumer, 
			m_MStoneShopInfo[m_BuySelectIndex].goodsID.ToString(), 
			m_MStoneShopInfo[m_BuySelectIndex].cost,
			0);
	}

	void _UpdateStateStoneCheckValidPayment() {
		// OK shows the result dialog; NG goes through the network error state back to the stone
		// shop.
		if( AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_VALIDPAYMENT_PLATFORMS ) )
		{
			// サーバー通信結果(OK).
			if( AppNetworkManager.Instance().nextSequenceOK ) {
				AppNetworkManager.Instance().ResetValue();
				_ChangeState(EShopState.eSTATE_STONE_BUY_RESULT_IN);
			}
			// サーバー通信結果(NG).
			else if( AppNetworkManager.Instance().nextSequenceNG ) {
				AppNetworkManager.Instance().ResetValue();
				_ChangeState(EShopState.eSTATE_STONE_BUY_NETWORK_ERROR);
			}
		}

	}

	void _ExitStateStoneCheckValidPayment() {

	}

	void _InitStateStoneBuyNetworkWait() {
		// Sends the goods ID with the cost converted to a string.
		AppNetworkManager.Instance().RequestXmlBuyDiaPlatforms(m_MStoneShopInfo[m_BuySelectIndex].goodsID, m_MStoneShopInfo[m_BuySelectIndex].cost.ToString());
		// カメラマスク：オフ.
		CameraMask.Instance().CameraMaskAllOff();
		// Clears any status code left over from an earlier purchase so the wait state reads only
		// this order's code.
		PlatformsUnity.Instance.ResetPaymentStateCode();
	}

	void _ExitStateStoneBuyNetworkWait() {
	}

	void _UpdateStateStoneBuyNetworkWait() {
		if(AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_BUYDIA_PLATFORMS )) {
			if(AppNetworkManager.Instance().nextSequenceOK) {
				AppNetworkManager.Instance().ResetValue();
				// The checkout argument order is order number, row index, goods ID, cost and set
				// size.
				PlatformsUnity.Instance.CheckOut(new object[] {PlatformsUnity.Instance.orderNumer, m_BuySelectIndex, m_MStoneShopInfo[m_BuySelectIndex].goodsID, m_MStoneShopInfo[m_BuySelectIndex].cost, m_MStoneShopInfo[m_BuySelectIndex].setNum});
				// Control then waits in the status state until the platform reports a code.
				_ChangeState(EShopState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT_STATUS);
			} else if(AppNetworkManager.Instance().nextSequenceNG) {
				AppNetworkManager.Instance().ResetValue();
				_ChangeState(EShopState.eSTATE_STONE_BUY_NETWORK_ERROR);
			}
		}
	}

	void _InitStateStoneBuyNetworkError() {
	}
	void _ExitStateStoneBuyNetworkError() {
	}
	void _UpdateStateStoneBuyNetworkError() {
		// A failed diamond request returns to the stone shop with no message.
		_ChangeState(EShopState.eSTATE_STONE_SHOP);
	}
	
	void _InitStateStoneBuyResultIn() {
		m_StoneBuyResultTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/popup/shop/quest_dialog_buy_item2", m_PopupPanel, null );
		// 魔石の商品名.
		UILabel uiTitle = m_StoneBuyResultTop.transform.Find("text_title").GetComponent<UILabel>();
		// A PaymentResult of 0 shows the stone name and bought text; any other value shows the
		// platform's failure text.
		uiTitle.text = AppNetworkManager.Instance().PaymentResult == 0 ? TextData.GetTextByID(TEXT_ID_STONE_NAME) + TextData.GetTextByID(TEXT_ID_BOUGHT) : PlatformsUnity.Instance.payFailString;
		//魔石の数
		UILabel uiText = m_StoneBuyResultTop.transform.Find("text_contents").GetComponent<UILabel>();
		uiText.text = TextData.GetTextByID(TEXT_ID_HAVE) + "\n" + DataManager.Instance().playerData.dia;

		uiText.text = "我的魔石" + "\n" + DataManager.Instance().playerData.dia;
		// アナリティクス.
		Utility.FoxPluginSendLtv(515);

		CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
	}
	void _ExitStateStoneBuyResultIn() {
	}
	void _UpdateStateStoneBuyResultIn() {

		// お金が払えれなかったら
		if(AppNetworkManager.Instance().PaymentResult == -2)
		{
			// A result of -2 starts the closing clip and sends control back to validation, which
			// comes back to this In state when it succeeds.
			m_StoneBuyResultTop.animation.Play(SCALE_OUT_ANIM);
			_ChangeState(EShopState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT);
		}
		else
		{
			// Any other result shows the dialog and waits for OK.
			_ChangeState(EShopState.eSTATE_STONE_BUY_RESULT);
		}
	}
	
	void _InitStateStoneBuyResult() {
	}
	void _ExitStateStoneBuyResult() {
	}
	void _UpdateStateStoneBuyResult() {
		CommonButton uiOKButton = m_StoneBuyResultTop.transform.Find("ok_btn").GetComponent<CommonButton>();
		if(uiOKButton.isTap) {
			uiOKButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide", false );
			// OK closes the dialog and returns to the stone shop, whose prefab is still loaded.
			m_NextState = EShopState.eSTATE_STONE_SHOP;
			_ChangeState(EShopState.eSTATE_STONE_BUY_RESULT_OUT);
			return;
		}
	}
	void _InitStateStoneBuyResultOut() {
		m_StoneBuyResultTop.animation.Play(SCALE_OUT_ANIM);
	}
	void _ExitStateStoneBuyResultOut() {
		// Reset before the destroy; the Out update already handed the destination to _ChangeState.
		m_NextState = EShopState.eSTATE_NONE;
		Object.Destroy(m_StoneBuyResultTop);
		m_StoneBuyResultTop = null;
	}
	void _UpdateStateStoneBuyResultOut() {
		if(!m_StoneBuyResultTop.animation.isPlaying) {
			_ChangeState(m_NextState);
		}
	}

	// 課金停止中IN.
	void _InitStateStopPaymentIn() {
		// ロード.
		m_StopPaymentTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/menu/common/no_billing", m_PopupPanel, null );
		// タイトル.
		( m_StopPaymentTop.transform.FindChild("title").GetComponent<UILabel>() ).text = TextData.GetTextByID(TEXT_ID_STOP_PAYMENT_TITLE);
		// テキスト.
		( m_StopPaymentTop.transform.FindChild("text").GetComponent<UILabel>() ).text = TextData.GetTextByID(TEXT_ID_STOP_PAYMENT_CONTENT);
		// カメラマスク.
		CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
	}

	// 課金停止中IN.
	void _ExitStateStopPaymentIn() {

	}

	// 課金停止中IN.
	void _UpdateStateStopPaymentIn() {
		// アニメーション終了.
		if(m_StopPaymentTop.animation.isPlaying == false) {
			// The stopped-payment dialog set its title and body text and turned off the 2D mask on
			// load; this waits for its opening clip to end.
			_ChangeState(EShopState.eSTATE_STOP_PAYMENT);
		}
	}

	// 課金停止中.
	void _InitStateStopPayment() {

	}

	// 課金停止中.
	void _ExitStateStopPayment() {

	}

	// 課金停止中.
	void _UpdateStateStopPayment() {
		// OKボタン.
		CommonButton okBtn = m_StopPaymentTop.transform.FindChild("ok_btn").GetComponent<CommonButton>();

		if(okBtn.isTap == true) {
			okBtn.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide", false );
			// OK has no destination variable; the Out state always returns to the stone shop.
			_ChangeState(EShopState.eSTATE_STOP_PAYMENT_OUT);
		}
	}

	// 課金停止中.
	void _InitStateStopPaymentOut() {
		m_StopPaymentTop.animation.Play(SCALE_OUT_ANIM);
	}

	// 課金停止中.
	void _ExitStateStopPaymentOut() {
		// Destroyed on exit so the next stopped-payment entry loads a fresh copy.
		Object.Destroy(m_StopPaymentTop);
		m_StopPaymentTop = null;
	}
	
	// 課金停止中.
	void _UpdateStateStopPaymentOut() {
		if(m_StopPaymentTop.animation.isPlaying == false) {
			// After the closing clip the flow returns to the stone shop main state.
			_ChangeState(EShopState.eSTATE_STONE_SHOP);
		}
	}
};
