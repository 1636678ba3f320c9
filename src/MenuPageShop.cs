/*
 * Runs the shop page as one frame-driven state machine covering an item shop paid in dia and a
 * stone shop paid through a platform payment flow. PlayIn enters eSTATE_INIT_NETWORK_WAIT, which
 * loads the shop list and then jumps to the state whose value equals the page index. Every
 * transition goes through _ChangeState, so the old state's exit step always runs before the new
 * state's init step. All states share the page and dialog objects, the selection fields and the
 * two ShopInfo arrays. Billing and alert callbacks change state only when the page already sits in
 * the matching state.
 */
using UnityEngine;
using System;

public class MenuPageShop : MenuPageBase
{
    /// <summary>
    /// Values run consecutively from -1, so eSTATE_ITEM_IN is 0 and eSTATE_STONE_IN is 13.
    /// _UpdateStateInitNetworkWait casts m_PageStateIndex straight to this enum, so inserting or
    /// reordering members changes which screen a given page index opens. Each member has an Init,
    /// Update and Exit method chosen by the three switches below. A member missing from a switch
    /// does nothing in that phase, as with eSTATE_NONE and eSTATE_NUM.
    /// </summary>
    public enum EShopPageState
    {
        eSTATE_NONE = -1,       // なし

        eSTATE_ITEM_IN,   // アイテム購入画面イン
        eSTATE_ITEM_LOOP,       // アイテム購入画面ループ
        eSTATE_ITEM_OUT,        // アイテム購入画面アウト
        eSTATE_ITEM_OUT_TO_STONE,
		eSTATE_ITEM_BACK,

        eSTATE_ITEM_CONFIRM_IN,     // アイテム購入確認ダイアログイン
        eSTATE_ITEM_CONFIRM_LOOP,   // アイテム購入確認ダイアログループ
        eSTATE_ITEM_CONFIRM_OUT,    // アイテム購入確認ダイアログアウト

		eSTATE_ITEM_NETWORK_WAIT,	//ネットワーク待機
		eSTATE_ITEM_NETWORK_ERROR,	//ネットワークエラー

        eSTATE_ITEM_RESULT_IN,      // アイテム購入結果ダイアログイン
        eSTATE_ITEM_RESULT_LOOP,    // アイテム購入結果ダイアログループ
        eSTATE_ITEM_RESULT_OUT,     // アイテム購入結果ダイアログアウト

        eSTATE_STONE_IN,       // マスターストーン購入画面イン
        eSTATE_STONE_LOOP,      // マスターストーン購入画面ループ
        eSTATE_STONE_OUT,       // マスターストーン購入画面アウト
        eSTATE_STONE_OUT_TO_ITEM,

		eSTATE_STONE_BACK,

        eSTATE_STONE_CONFIRM_IN,    // マスターストーン購入確認ダイアログイン
        eSTATE_STONE_CONFIRM_LOOP,  // マスターストーン購入確認ダイアログループ
        eSTATE_STONE_CONFIRM_OUT,   // マスターストーン購入確認ダイアログアウト

		eSTATE_STONE_APPLE_MODE,			// Appleモード実行
		eSTATE_STONE_APPLE_MODE_ERROR,		// Appleモードエラー

		eSTATE_STONE_APPLE_PRODUCT_LIST,	// Product構成情報取得
		eSTATE_STONE_APPLE_PRODUCT_ERROR,	// Product構成情報取得エラー

		eSTATE_STONE_APPLE_BUY_PRODUCT,		// Product購入
		eSTATE_STONE_APPLE_BUY_ERROR,		// Product購入エラー
		eSTATE_STONE_APPLE_BUY_TIME_OUT,	// Product購入タイムアウト

		eSTATE_STONE_APPLE_CONSUME_PRODUCT,	// Product消費
		eSTATE_STONE_APPLE_CONSUME_ERROR,	// Product消費エラー

		eSTATE_STONE_APPLE_RECEIPT_CONFIRM,	// レシート問い合わせ
		eSTATE_STONE_APPLE_RECEIPT_ERROR,	// レシート問い合わせ失敗

		eSTATE_STONE_NETWORK_WAIT,	// ネットワーク待機
		eSTATE_STONE_NETWORK_ERROR,	// ネットワークエラー

		eSTATE_STONE_RESULT_IN,    // マスターストーン購入結果ダイアログイン
		eSTATE_STONE_RESULT_LOOP,  // マスターストーン購入結果ダイアログループ
		eSTATE_STONE_RESULT_OUT,   // マスターストーン購入結果ダイアログアウト

		eSTATE_INIT_NETWORK_WAIT,//ネットワーク待機

		//Platforms
		eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT,
		eSTATE_INIT_IPAY_CHECK_VALID_STATUS_PAYMENT,

        // 終端
        eSTATE_NUM
    }
    //プロダクト名
    private string m_productName = string.Empty;
    /// <summary>
    /// Paths and child names below are looked up on the loaded prefabs with Find and FindChild.
    /// Renaming a child in a prefab without updating these strings makes the lookup return null,
    /// and the GetComponent call that follows then throws.
    /// </summary>
    private const string ITEM_OBJECT_NAME = "shop/shop_item";
    private const string STONE_OBJECT_NAME = "shop/shop_stone";
    private const string BG_NAME = "menu_bg";
    private const string BUY_RESULT_OBJECT_NAME = "shop/shop_buy_confirm";
    private const string POPUP_PANEL_NAME = "Panel(POPUP)";
    private const string ITEM_CONFIRM_OBJECT_NAME = "shop/shop_confirm_item";
    private const string STONE_CONFIRM_OBJECT_NAME = "shop/shop_confirm_stone";
    private const string IN_ANIM_NAME = "menu_in";
    private const string OUT_ANIM_NAME = "menu_out";
    /// <summary>
    /// Row 00 is the template already in the prefab. Further rows are cloned from it and named with
    /// the same prefix plus a two-digit index, which is how the loop states find each row again.
    /// </summary>
    private const string ITEM_BASE_NAME = "item_table_00";
    private const string STONE_BASE_NAME = "stone_table_00";
    private const string ORIGA_TABLE_NAME = "scroll_panel/origa_table";
    private const string ORIGA_COMMENT_NAME = "serif_text";
    private const string ICON_NAME = "icon_item";
    private const string ITEM_NAME = "text_item_name";
    private const string ITEM_COST = "text_stone_num";
    private const string STONE_PRICE = "text_price";
    private const string ITEM_SUB_TEXT1 = "text_sub1";
    private const string ITEM_SUB_TEXT2 = "text_sub2";
    // 確認
    private const int TEXT_ID_CONFIRM_TITLE = 143000;       // '購入確認'
    private const int TEXT_ID_BUY           = 143001;       // '単に'
    private const int TEXT_ID_COST1         = 143002;       // '代価：'
    private const int TEXT_ID_BUY_RESULT    = 143005;       // 'の購入しました。'
    private const int TEXT_ID_STONE_PRICE   = 140006;       // '1約'
    private const int TEXT_ID_ITEM_COUNT    = 140007;       // '個'
    private const int TEXT_ID_COST2         = 140008;       // '約'
    private const int TEXT_ID_HAVE          = 143009;       // '現在の所持数'
    private const int TEXT_ID_COST3         = 143003;       // 'ダイヤ消費して'
    private const int TEXT_ID_BUY_OK        = 143004;       // 'よろしいですか？'
    private const int TEXT_ID_STONE_NAME    = 143007;       // 'ダイヤ'
    private const int TEXT_ID_LACK          = 143008;       // 'が足りません（残り'
    private const int TEXT_ID_MAX1          = 143010;       // '購入制限数の'
    private const int TEXT_ID_MAX2          = 143011;       // '個'に達しました。
    private const int TEXT_ID_CARD_FRAME_TITLE = 145010;    // '枠を付加しました'
    private const int TEXT_ID_CARD_FRAME_MAX  = 145012;     // CARD_MAXを超えたときの警告
    private const int TEXT_ID_CARD_FRAME_INFO = 145009;     // '現在のカード所持枠数'
    private const int TEXT_ID_R_ARROW = 144202;             // 矢印
    private const int FOOTER_TEXT_ITEM_SHOP = 112016;		// '大きな挽きのほうがお得です。'
    private const int FOOTER_TEXT_STONE_SHOP = 112017;      //  アイテム購入画面へ

	// Appleストア関係
	private const int TEXT_ID_APPLE_MODE_TITLE = 454001;		// 'ステータスエラー'
	private const int TEXT_ID_APPLE_MATTER_TITLE = 454002;		// 'Appストアエラー'
	private const int TEXT_ID_APPLE_MODE_INFO = 454101;			// 'アプリ内課金を有効
	private const int TEXT_ID_APPLE_MATTER_INFO = 454102;		// ＡＯＰＳに失敗。
	private const int TEXT_ID_APPLE_PRODUCT_TITLE = 440006;		// 課金エラー
	private const int TEXT_ID_APPLE_PRODUCT_INFO = 440007;		// 【%d】 リストの取得に失敗。
	private const int TEXT_ID_APPLE_BUY_TIME_OUT = 455008;		// 課金タイムアウトが発生しました。

	private const int TEXT_ID_GOOGLE_PRODUCT_TITLE = 440006;	// 課金エラー
	private const int TEXT_ID_GOOGLE_PRODUCT_INFO = 440007;		// 【%d】 リストの取得に失敗。

    /// <summary>
    /// Base ID for the multiplier label on stone rows. Row i, from 2 upward, shows the text with ID
    /// TEXT_ID_SCALE + i, so row 3 uses TEXT_ID_SCALE + 3.
    /// </summary>
    private const int TEXT_ID_SCALE = 32115803;             // 2~4〜☆4のテキストID

    /// <summary>
    /// Current state. Only _ChangeState writes it, and the billing callbacks compare against it to
    /// ignore events that arrive in an unrelated state.
    /// </summary>
    private EShopPageState m_State;
    /// <summary>
    /// Target for states that first play an out animation or close a dialog and then move on. Those
    /// states read it on completion, and their exit steps reset it to eSTATE_NONE.
    /// </summary>
    private EShopPageState m_NextState;
    /// <summary>
    /// Seconds since the current state was entered. _InitState zeroes it, _UpdateState adds
    /// Time.deltaTime after each dispatch, and _UpdateAppStoreRequest compares it to 15 seconds.
    /// </summary>
    private float m_Time;
    /// <summary>
    /// Filled through CreateShopInfo and SetShopInfo. Row i on screen, m_SelectNo and, for stones,
    /// CommonDefine.PRODUCT_ID_STONES all use the same index into these arrays.
    /// </summary>
    private CommonDefine.ShopInfo[] m_ItemShopInfo;
    private CommonDefine.ShopInfo[] m_MStoneShopInfo;
    private int m_NavigaterItemTextID;
    private int m_NavigaterMStoneTextID;
    /// <summary>
    /// Set by PlayIn and cast to EShopPageState after the shop list arrives. A value of 0 opens the
    /// item shop, and any positive value also marks the call as coming from the gacha.
    /// </summary>
    private int m_PageStateIndex;
    /// <summary>
    /// Index of the chosen row. For items m_SelectNum is the quantity picked in the row's popup;
    /// for stones it holds the row's setNum, the number of stones in the pack.
    /// </summary>
    private int m_SelectNo;
    private int m_SelectNum;
    private int m_SelectGoodsID;
    /// <summary>
    /// Scroll panel, grid and grid collider captured by each In state. m_BasicPosition is the
    /// collider center at load time, and the loop states offset the collider from it every frame.
    /// </summary>
    private Transform m_PanelTrans;
    private Transform m_GridTrans;
    private BoxCollider m_Collider;
    private Vector3 m_BasicPosition;
    private Vector4 m_BasicClipRange;
    public int paycount;

    /// <summary>
    /// Sets every state and selection field to its neutral value and attaches the six Google
    /// billing handlers. Those handlers can fire whatever the page is doing, so the purchase and
    /// consume handlers check m_State themselves.
    /// </summary>
    public MenuPageShop()
    {
        m_State = EShopPageState.eSTATE_NONE;
        m_NextState = EShopPageState.eSTATE_NONE;
        m_Time = 0.0f;
        m_NavigaterItemTextID = 0;
        m_NavigaterMStoneTextID = 0;
        m_PageStateIndex = 0;
        m_SelectNo = 0;
        m_SelectNum = 0;
        m_SelectGoodsID = 0;

		// GoogleIABManager関連のコールバックを登録
		GoogleIABManager.billingSupportedEvent += _MenuShop_CallBackBillingSupported;
		GoogleIABManager.billingNotSupportedEvent += _MenuShop_CallBackBillingNotSupported;
		GoogleIABManager.purchaseSucceededEvent += _MenuShop_CallBackPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += _MenuShop_CallBackPurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent += _MenuShop_CallBackConsumePurchaseSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent += _MenuShop_CallBackConsumePurchaseFailed;
	}

    /// <summary>
    /// Read-only views of the arrays. _InitStateItemConfirmIn reads itemShopInfo through
    /// MenuManager.Instance().shopPage rather than through the field, so it sees the same data only
    /// when that shop page is this instance.
    /// </summary>
    public CommonDefine.ShopInfo[] itemShopInfo { get { return m_ItemShopInfo; } }
    public CommonDefine.ShopInfo[] stoneShopInfo { get { return m_MStoneShopInfo; } }
    public int pageStateIndex { get { return m_PageStateIndex; } }
    public int selectNo { get { return m_SelectNo; } set { m_SelectNo = value; } }
    public int selectNum { get { return m_SelectNum; } set { m_SelectNum = value; } }
    
	// デストラクタ
	~MenuPageShop()
	{
		// GoogleIABManager関連のコールバック解除
		GoogleIABManager.billingSupportedEvent -= _MenuShop_CallBackBillingSupported;
		GoogleIABManager.billingNotSupportedEvent -= _MenuShop_CallBackBillingNotSupported;
		GoogleIABManager.purchaseSucceededEvent -= _MenuShop_CallBackPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= _MenuShop_CallBackPurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent -= _MenuShop_CallBackConsumePurchaseSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent -= _MenuShop_CallBackConsumePurchaseFailed;

		// Also hides any activity indicator that ShowActive left up during the store flow.
		AppNetworkManager.Instance().etcetera.HideActiveView();
	}

    // 更新
    public override void Update()
    {
		// ステート更新
		_UpdateState();

		// アプリ内課金のタイムアウト判定
		_UpdateAppStoreRequest();
	}

    // イン再生
    // pageStateIndex	:	最初に読み込むページステートのインデックス
    public override void PlayIn(int pageStateIndex)
    {
		// Binds the store service for as long as the page is shown; PlayOut unbinds it.
		AppNetworkManager.Instance().storekit.BindService();

        m_PageStateIndex = pageStateIndex;
        // PlayIn(13) marks the call as gacha and, once the shop list arrives, opens
        // eSTATE_STONE_IN directly with the item shop button hidden. PlayIn(0) sets the menu call
        // type and opens eSTATE_ITEM_IN.
        if (pageStateIndex > 0)
        {
            // pageStateIndexが引数で渡されていたら、ガチャからの呼び出しと判断し、購入ウィンドウ終了時にガチャへ戻ります
            AppNetworkManager.Instance().shopCallType = AppNetworkManager.EShopCallType.eSHOP_CALL_TYPE_GACHA;
        }
        else
        {
            // pageStateIndexが引数なしなら、通常のメニューからの呼び出しで、購入したら元の画面に戻ります
            AppNetworkManager.Instance().shopCallType = AppNetworkManager.EShopCallType.eSHOP_CALL_TYPE_MENU;
        }
        // Nothing is loaded until the shop list request finishes; the page object is created by
        // the state chosen after that.
        _ChangeState(EShopPageState.eSTATE_INIT_NETWORK_WAIT);
    }

    // アウト再生
    public override void PlayOut()
	{
		// Only the two idle loop states start an out animation. In any other state, such as an
		// open dialog or a pending payment, the state is left unchanged and IsPlayOut stays false.
		AppNetworkManager.Instance().storekit.UnbindService();

        switch (m_State)
        {
            case EShopPageState.eSTATE_ITEM_LOOP:
                _ChangeState(EShopPageState.eSTATE_ITEM_OUT);
                break;
            case EShopPageState.eSTATE_STONE_LOOP:
                _ChangeState(EShopPageState.eSTATE_STONE_OUT);
                break;
        }

    }

    // 破棄OKか
    public override bool IsObjectDestroy()
    {
        // Becomes true once an out state's exit step has destroyed the page object and cleared the
        // field, which happens after the out animation finishes.
        if(m_PageObject == null)
        {
            return true;
        }
        return false;
    }

    // イン再生中か
    public override bool IsPlayIn()
    {
        // Only the item shop's in animation counts. eSTATE_STONE_IN plays no in animation and
        // lasts a single frame.
        if (m_State == EShopPageState.eSTATE_ITEM_IN)
        {
            return true;
        }
        return false;
    }

    // アウト再生中か
    public override bool IsPlayOut()
    {
        if (m_State == EShopPageState.eSTATE_ITEM_OUT || m_State == EShopPageState.eSTATE_STONE_OUT)
        {
            return true;
        }
        return false;
    }

    // ステート変更
    private void _ChangeState(EShopPageState state)
    {
        // Any activity indicator is hidden on every transition, so a state that needs one, such as
        // the store purchase states, shows it again in its init step.
        AppNetworkManager.Instance().etcetera.HideActiveView();

        // Exit runs while m_State still holds the old state, and init runs for the new one in the
        // same call. A state's Update that calls _ChangeState therefore has the next state fully
        // initialised before the frame ends.
        _ExitState();
        m_State = state;
        _InitState();
    }
    // ステート初期化
    private void _InitState()
    {
        // Resetting the timer here gives each state its own clock, which the 15-second store
        // timeouts rely on.
        m_Time = 0.0f;
        switch (m_State)
        {
            case EShopPageState.eSTATE_ITEM_IN:
                _InitStateItemIn();
                break;
            case EShopPageState.eSTATE_ITEM_LOOP:
                _InitStateItemLoop();
                break;
            case EShopPageState.eSTATE_ITEM_OUT:
                _InitStateItemOut();
                break;
            case EShopPageState.eSTATE_ITEM_OUT_TO_STONE:
                _InitStateItemOutToStone();
                break;

            case EShopPageState.eSTATE_ITEM_BACK:
                _InitStateItemBack();
                break;

            case EShopPageState.eSTATE_ITEM_CONFIRM_IN:
                _InitStateItemConfirmIn();
                break;
            case EShopPageState.eSTATE_ITEM_CONFIRM_LOOP:
                _InitStateItemConfirmLoop();
                break;
            case EShopPageState.eSTATE_ITEM_CONFIRM_OUT:
                _InitStateItemConfirmOut();
                break;

			case EShopPageState.eSTATE_ITEM_NETWORK_WAIT:
				_InitStateItemNetworkWait();
				break;

			case EShopPageState.eSTATE_ITEM_NETWORK_ERROR:
				_InitStateItemNetworkError();
				break;

            case EShopPageState.eSTATE_ITEM_RESULT_IN:
                _InitStateItemResultIn();
                break;
            case EShopPageState.eSTATE_ITEM_RESULT_LOOP:
                _InitStateItemResultLoop();
                break;
            case EShopPageState.eSTATE_ITEM_RESULT_OUT:
                _InitStateItemResultOut();
                break;

            case EShopPageState.eSTATE_STONE_IN:
                _InitStateStoneIn();
                break;
            case EShopPageState.eSTATE_STONE_LOOP:
                _InitStateStoneLoop();
                break;
            case EShopPageState.eSTATE_STONE_OUT:
                _InitStateStoneOut();
                break;
            case EShopPageState.eSTATE_STONE_OUT_TO_ITEM:
                _InitStateStoneOutToItem();
                break;

			case EShopPageState.eSTATE_STONE_BACK:
				_InitStateStoneBack();
				break;

            case EShopPageState.eSTATE_STONE_CONFIRM_IN:
                _InitStateStoneConfirmIn();
                break;
            case EShopPageState.eSTATE_STONE_CONFIRM_LOOP:
                _InitStateStoneConfirmLoop();
                break;
            case EShopPageState.eSTATE_STONE_CONFIRM_OUT:
                _InitStateStoneConfirmOut();
                break;

		case EShopPageState.eSTATE_STONE_APPLE_MODE:
			_InitStateStoneAppleMode();
			break;
		case EShopPageState.eSTATE_STONE_APPLE_MODE_ERROR:
			_InitStateStoneAppleModeError();
			break;

		case EShopPageState.eSTATE_STONE_APPLE_PRODUCT_LIST:
			_InitStateStoneAppleProductList();
			break;
		case EShopPageState.eSTATE_STONE_APPLE_PRODUCT_ERROR:
			_InitStateStoneAppleProductError();
			break;

		case EShopPageState.eSTATE_STONE_APPLE_BUY_PRODUCT:
			_InitStateStoneAppleBuyProduct();
			break;
		case EShopPageState.eSTATE_STONE_APPLE_BUY_ERROR:
			_InitStateStoneAppleBuyError();
			break;
		case EShopPageState.eSTATE_STONE_APPLE_BUY_TIME_OUT:
			_InitStateStoneAppleBuyTimeOut();
			break;

		case EShopPageState.eSTATE_STONE_APPLE_CONSUME_PRODUCT:
			_InitStateStoneAppleConsumeProduct();
			break;
		case EShopPageState.eSTATE_STONE_APPLE_CONSUME_ERROR:
			_InitStateStoneAppleConsumeError();
			break;

		case EShopPageState.eSTATE_STONE_APPLE_RECEIPT_CONFIRM:
			_InitStateStoneAppleReceiptConfirm();
			break;
		case EShopPageState.eSTATE_STONE_APPLE_RECEIPT_ERROR:
			_InitStateStoneAppleReceiptError();
			break;

		case EShopPageState.eSTATE_STONE_NETWORK_WAIT:
			_InitStateStoneNetworkWait();
			break;

		case EShopPageState.eSTATE_STONE_NETWORK_ERROR:
			_InitStateStoneNetworkError();
			break;

		case EShopPageState.eSTATE_STONE_RESULT_IN:
			_InitStateStoneResultIn();
			break;
		case EShopPageState.eSTATE_STONE_RESULT_LOOP:
			_InitStateStoneResultLoop();
			break;
		case EShopPageState.eSTATE_STONE_RESULT_OUT:
			_InitStateStoneResultOut();
			break;

		case EShopPageState.eSTATE_INIT_NETWORK_WAIT:
			_InitStateInitNetworkWait();
			break;
		case EShopPageState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT:
			_InitStateStoneCheckValidPayment();
			break;
		case EShopPageState.eSTATE_INIT_IPAY_CHECK_VALID_STATUS_PAYMENT:
			_InitWaitPaymenyStatusCode();
			break;
        }
    }
    // ステート終了
    private void _ExitState()
    {
        switch (m_State)
        {
            case EShopPageState.eSTATE_ITEM_IN:
                _ExitStateItemIn();
                break;
            case EShopPageState.eSTATE_ITEM_LOOP:
                _ExitStateItemLoop();
                break;
            case EShopPageState.eSTATE_ITEM_OUT:
                _ExitStateItemOut();
                break;
            case EShopPageState.eSTATE_ITEM_OUT_TO_STONE:
                _ExitStateItemOutToStone();
                break;

            case EShopPageState.eSTATE_ITEM_BACK:
                _ExitStateItemBack();
                break;

            case EShopPageState.eSTATE_ITEM_CONFIRM_IN:
                _ExitStateItemConfirmIn();
                break;
            case EShopPageState.eSTATE_ITEM_CONFIRM_LOOP:
                _ExitStateItemConfirmLoop();
                break;
            case EShopPageState.eSTATE_ITEM_CONFIRM_OUT:
                _ExitStateItemConfirmOut();
                break;

			case EShopPageState.eSTATE_ITEM_NETWORK_WAIT:
				_ExitStateItemNetworkWait();
				break;

			case EShopPageState.eSTATE_ITEM_NETWORK_ERROR:
				_ExitStateItemNetworkError();
				break;

            case EShopPageState.eSTATE_ITEM_RESULT_IN:
                _ExitStateItemResultIn();
                break;
            case EShopPageState.eSTATE_ITEM_RESULT_LOOP:
                _ExitStateItemResultLoop();
                break;
            case EShopPageState.eSTATE_ITEM_RESULT_OUT:
                _ExitStateItemResultOut();
                break;

            case EShopPageState.eSTATE_STONE_IN:
                _ExitStateStoneIn();
                break;
            case EShopPageState.eSTATE_STONE_LOOP:
                _ExitStateStoneLoop();
                break;
            case EShopPageState.eSTATE_STONE_OUT:
                _ExitStateStoneOut();
                break;
            case EShopPageState.eSTATE_STONE_OUT_TO_ITEM:
                _ExitStateStoneOutToItem();
                break;

			case EShopPageState.eSTATE_STONE_BACK:
				_ExitStateStoneBack();
				break;

            case EShopPageState.eSTATE_STONE_CONFIRM_IN:
                _ExitStateStoneConfirmIn();
                break;
            case EShopPageState.eSTATE_STONE_CONFIRM_LOOP:
                _ExitStateStoneConfirmLoop();
                break;
            case EShopPageState.eSTATE_STONE_CONFIRM_OUT:
                _ExitStateStoneConfirmOut();
                break;

		case EShopPageState.eSTATE_STONE_APPLE_MODE:
			_ExitStateStoneAppleMode();
			break;
		case EShopPageState.eSTATE_STONE_APPLE_MODE_ERROR:
			_ExitStateStoneAppleModeError();
			break;

		case EShopPageState.eSTATE_STONE_APPLE_PRODUCT_LIST:
			_ExitStateStoneAppleProductList();
			break;
		case EShopPageState.eSTATE_STONE_APPLE_PRODUCT_ERROR:
			_ExitStateStoneAppleProductError();
			break;

		case EShopPageState.eSTATE_STONE_APPLE_BUY_PRODUCT:
			_ExitStateStoneAppleBuyProduct();
			break;
		case EShopPageState.eSTATE_STONE_APPLE_BUY_ERROR:
			_ExitStateStoneAppleBuyError();
			break;
		case EShopPageState.eSTATE_STONE_APPLE_BUY_TIME_OUT:
			_ExitStateStoneAppleBuyTimeOut();
			break;

		case EShopPageState.eSTATE_STONE_APPLE_CONSUME_PRODUCT:
			_ExitStateStoneAppleConsumeProduct();
			break;
		case EShopPageState.eSTATE_STONE_APPLE_CONSUME_ERROR:
			_ExitStateStoneAppleConsumeError();
			break;

		case EShopPageState.eSTATE_STONE_APPLE_RECEIPT_CONFIRM:
			_ExitStateStoneAppleReceiptConfirm();
			break;
		case EShopPageState.eSTATE_STONE_APPLE_RECEIPT_ERROR:
			_ExitStateStoneAppleReceiptError();
			break;

		case EShopPageState.eSTATE_STONE_NETWORK_WAIT:
			_ExitStateStoneNetworkWait();
			break;

		case EShopPageState.eSTATE_STONE_NETWORK_ERROR:
			_ExitStateStoneNetworkError();
			break;

		case EShopPageState.eSTATE_STONE_RESULT_IN:
			_ExitStateStoneResultIn();
			break;
		case EShopPageState.eSTATE_STONE_RESULT_LOOP:
			_ExitStateStoneResultLoop();
			break;
		case EShopPageState.eSTATE_STONE_RESULT_OUT:
			_ExitStateStoneResultOut();
			break;

		case EShopPageState.eSTATE_INIT_NETWORK_WAIT:
			_ExitStateInitNetworkWait();
			break;

		case EShopPageState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT:
			_ExitStateStoneCheckValidPayment();
			break;
		case EShopPageState.eSTATE_INIT_IPAY_CHECK_VALID_STATUS_PAYMENT:
			_ExitWaitPaymenyStatusCode();
			break;
        }
    }
    // ステート更新
    private void _UpdateState()
    {
        // Dispatches to the current state's handler. A handler that changes state takes effect
        // immediately, and the time increment after this switch then counts this frame toward the
        // new state.
        switch (m_State)
        {
            case EShopPageState.eSTATE_ITEM_IN:
                _UpdateStateItemIn();
                break;
            case EShopPageState.eSTATE_ITEM_LOOP:
                _UpdateStateItemLoop();
                break;
            case EShopPageState.eSTATE_ITEM_OUT:
                _UpdateStateItemOut();
                break;
            case EShopPageState.eSTATE_ITEM_OUT_TO_STONE:
                _UpdateStateItemOutToStone();
                break;

            case EShopPageState.eSTATE_ITEM_BACK:
                _UpdateStateItemBack();
                break;

            case EShopPageState.eSTATE_ITEM_CONFIRM_IN:
                _UpdateStateItemConfirmIn();
                break;
            case EShopPageState.eSTATE_ITEM_CONFIRM_LOOP:
                _UpdateStateItemConfirmLoop();
                break;
            case EShopPageState.eSTATE_ITEM_CONFIRM_OUT:
                _UpdateStateItemConfirmOut();
                break;

			case EShopPageState.eSTATE_ITEM_NETWORK_WAIT:
				_UpdateStateItemNetworkWait();
				break;

			case EShopPageState.eSTATE_ITEM_NETWORK_ERROR:
				_UpdateStateItemNetworkError();
				break;

            case EShopPageState.eSTATE_ITEM_RESULT_IN:
                _UpdateStateItemResultIn();
                break;
            case EShopPageState.eSTATE_ITEM_RESULT_LOOP:
                _UpdateStateItemResultLoop();
                break;
            case EShopPageState.eSTATE_ITEM_RESULT_OUT:
                _UpdateStateItemResultOut();
                break;

            case EShopPageState.eSTATE_STONE_IN:
                _UpdateStateStoneIn();
                break;
            case EShopPageState.eSTATE_STONE_LOOP:
                _UpdateStateStoneLoop();
                break;
            case EShopPageState.eSTATE_STONE_OUT:
                _UpdateStateStoneOut();
                break;
            case EShopPageState.eSTATE_STONE_OUT_TO_ITEM:
                _UpdateStateStoneOutToItem();
                break;

			case EShopPageState.eSTATE_STONE_BACK:
				_UpdateStateStoneBack();
				break;

            case EShopPageState.eSTATE_STONE_CONFIRM_IN:
                _UpdateStateStoneConfirmIn();
                break;
            case EShopPageState.eSTATE_STONE_CONFIRM_LOOP:
                _UpdateStateStoneConfirmLoop();
                break;
            case EShopPageState.eSTATE_STONE_CONFIRM_OUT:
                _UpdateStateStoneConfirmOut();
                break;

		case EShopPageState.eSTATE_STONE_APPLE_MODE:
			_UpdateStateStoneAppleMode();
			break;
		case EShopPageState.eSTATE_STONE_APPLE_MODE_ERROR:
			_UpdateStateStoneAppleModeError();
			break;

		case EShopPageState.eSTATE_STONE_APPLE_PRODUCT_LIST:
			_UpdateStateStoneAppleProductList();
			break;
		case EShopPageState.eSTATE_STONE_APPLE_PRODUCT_ERROR:
			_UpdateStateStoneAppleProductError();
			break;

		case EShopPageState.eSTATE_STONE_APPLE_BUY_PRODUCT:
			_UpdateStateStoneAppleBuyProduct();
			break;
		case EShopPageState.eSTATE_STONE_APPLE_BUY_ERROR:
			_UpdateStateStoneAppleBuyError();
			break;
		case EShopPageState.eSTATE_STONE_APPLE_BUY_TIME_OUT:
			_UpdateStateStoneAppleBuyTimeOut();
			break;

		case EShopPageState.eSTATE_STONE_APPLE_CONSUME_PRODUCT:
			_UpdateStateStoneAppleConsumeProduct();
			break;
		case EShopPageState.eSTATE_STONE_APPLE_CONSUME_ERROR:
			_UpdateStateStoneAppleConsumeError();
			break;

		case EShopPageState.eSTATE_STONE_APPLE_RECEIPT_CONFIRM:
			_UpdateStateStoneAppleReceiptConfirm();
			break;
		case EShopPageState.eSTATE_STONE_APPLE_RECEIPT_ERROR:
			_UpdateStateStoneAppleReceiptError();
			break;

		case EShopPageState.eSTATE_STONE_NETWORK_WAIT:
			_UpdateStateStoneNetworkWait();
			break;

		case EShopPageState.eSTATE_STONE_NETWORK_ERROR:
			_UpdateStateStoneNetworkError();
			break;

		case EShopPageState.eSTATE_STONE_RESULT_IN:
			_UpdateStateStoneResultIn();
			break;
		case EShopPageState.eSTATE_STONE_RESULT_LOOP:
			_UpdateStateStoneResultLoop();
			break;
		case EShopPageState.eSTATE_STONE_RESULT_OUT:
			_UpdateStateStoneResultOut();
			break;

		case EShopPageState.eSTATE_INIT_NETWORK_WAIT:
			_UpdateStateInitNetworkWait();
			break;
		case EShopPageState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT:
			_UpdateStateStoneCheckValidPayment();
			break;
		case EShopPageState.eSTATE_INIT_IPAY_CHECK_VALID_STATUS_PAYMENT:
			_UpdateWaitPaymenyStatusCode();
			break;
        }
        // 経過時間
        m_Time += Time.deltaTime;
	}

	// アプリ内課金のタイムアウト判定
	private void _UpdateAppStoreRequest()
	{
		// The product list and consume steps share one timeout: after 15 seconds in either state
		// the page moves to eSTATE_STONE_APPLE_PRODUCT_ERROR. Because Update runs the state
		// handler first, a state change made by the handler in the same frame takes precedence.
		if(m_State == EShopPageState.eSTATE_STONE_APPLE_PRODUCT_LIST ||
		   m_State == EShopPageState.eSTATE_STONE_APPLE_CONSUME_PRODUCT)
		{
			// Appleストア通信でタイムアウト
			if(m_Time >= 15.0f)
			{
				_ChangeState(EShopPageState.eSTATE_STONE_APPLE_PRODUCT_ERROR);
			}
		}
		else if(m_State == EShopPageState.eSTATE_STONE_APPLE_BUY_PRODUCT)
		{
			// 課金開始からのタイムアウト
			if(m_Time >= 15.0f)
			{
				// A purchase that has not resolved within 15 seconds goes to the timeout state,
				// which shows its own alert.
				_ChangeState(EShopPageState.eSTATE_STONE_APPLE_BUY_TIME_OUT);
			}
		}

	}

    // ステート初期化：アイテム購入画面イン
    private void _InitStateItemIn()
    {
        // Loads the item prefab and background, starts the in animation and fills the guide text.
        // _UpdateStateItemIn waits for that animation to end before entering the loop.
        LoadPageObject(ITEM_OBJECT_NAME);
        LoadBgObject(BG_NAME);
        m_PageObject.animation.Play(IN_ANIM_NAME);
        
        Transform originTable = m_PageObject.transform.FindChild(ORIGA_TABLE_NAME);
        UILabel originLabel = originTable.FindChild(ORIGA_COMMENT_NAME).GetComponent<UILabel>();
        originLabel.text = TextData.GetTextByID(m_NavigaterItemTextID);

        // 枠数アイテム追加に伴って、サーバーから取得するアイテムの数が変わったので、コード変更
        int num = m_ItemShopInfo.Length;
        // Row 00 is filled in place. Each later row is cloned from it under the same parent and
        // fetched again by name; for example, i = 3 clones into "item_table_03". GameObject.Find
        // searches the whole scene, so these names must be unique there.
        if (num > 0)
        {
            Transform itemGrid = m_PageObject.transform.FindChild("scroll_panel/scroll_grid");
            GameObject[] itemTables = new GameObject[num];
            itemTables[0] = itemGrid.FindChild(ITEM_BASE_NAME).gameObject;
            _AttachShopInfo(itemTables[0], 0, true);
            for (int i = 1; i < num; ++i)
            {
                string objName = "item_table_" + i.ToString("D2");
                GameLoader.Instance().LoadObject(itemTables[0], itemTables[0].transform.parent, objName);
                itemTables[i] = GameObject.Find(objName);
                _AttachShopInfo(itemTables[i], i, true);
            }
        }
        else
        {
            // ショップデータがからだったら空枠を表示しない
            Transform itemGrid = m_PageObject.transform.FindChild("scroll_panel/scroll_grid");
            // With an empty list the template row is hidden instead of showing placeholder data.
            // No rows are cloned, and the loop state's buy loop then runs zero times.
            GameObject blankItemTables = itemGrid.FindChild(ITEM_BASE_NAME).gameObject;
            blankItemTables.SetActive(false);
        }

        // アイテムショップのフッター指定
        MenuUtility.SetFooterText(FOOTER_TEXT_ITEM_SHOP);

        // スクロール制御用
        m_PanelTrans = m_PageObject.transform.FindChild("scroll_panel");
        // These references drive the collider offset in _UpdateStateItemLoop, so they must be
        // refreshed whenever a new page object is loaded.
        m_GridTrans = m_PanelTrans.transform.FindChild("scroll_grid");
        m_Collider = m_GridTrans.GetComponent<BoxCollider>();
        m_BasicPosition = m_Collider.center;
    }
    // ステート更新：アイテム購入画面イン
    private void _UpdateStateItemIn()
    {
        if (!m_PageObject.animation.isPlaying)
        {
            _ChangeState(EShopPageState.eSTATE_ITEM_LOOP);
        }
    }
    // ステート終了：アイテム購入画面イン
    private void _ExitStateItemIn()
    {

    }

    // ステート初期化：アイテム購入画面ループ
    private void _InitStateItemLoop()
    {
        // Re-enables all camera layers, undoing the 2D mask-off done when a dialog opened. Every
        // return to the item loop passes through here.
        CameraMask.Instance().CameraMaskAllOn();
    }
    // ステート更新：アイテム購入画面ループ
    private void _UpdateStateItemLoop()
    {
        // 戻る
        CommonButton backBtn = m_PageObject.transform.Find("back_btn").GetComponent<CommonButton>();
        // The device back button is handled the same as the on-screen back button.
        // eSTATE_ITEM_BACK plays the out animation and then asks the menu manager for the my-page
        // state.
        if (backBtn.isTap || Utility.PushBackButton())
        {
            backBtn.ResetTap();
            SoundCommon.PlaySound("sound_sys_cancel", false);
            m_NextState = EShopPageState.eSTATE_NONE;
            _ChangeState(EShopPageState.eSTATE_ITEM_BACK);
            return;
        }

        // ストーン購入画面へ移動
        CommonButton gotoShopBtn = m_PageObject.transform.Find("gotodiashop_btn").GetComponent<CommonButton>();
        if (gotoShopBtn.isTap)
        {
            gotoShopBtn.ResetTap();
            SoundCommon.PlaySound("sound_sys_decide", false);
            m_NextState = EShopPageState.eSTATE_STONE_IN;
            _ChangeState(EShopPageState.eSTATE_ITEM_OUT_TO_STONE);
            return;
        }

        // 購入
        Transform itemGrid = m_PageObject.transform.FindChild("scroll_panel/scroll_grid");
        // Rows are matched to m_ItemShopInfo by index through the shared naming scheme. The
        // quantity comes from the row's popup, and int.Parse requires its selection to be a
        // numeric string; for example, "3" sets m_SelectNum to 3.
        for (int i = 0; i < m_ItemShopInfo.Length; ++i)
        {
            Transform upperTable = itemGrid.FindChild("item_table_" + i.ToString("D2"));
            CommonButton buyBtn = upperTable.FindChild("buy_btn").GetComponent<CommonButton>();
            if (buyBtn.isTap)
            {
                buyBtn.ResetTap();
                UIPopupList popup = upperTable.FindChild("count_num").GetComponent<UIPopupList>();
                m_SelectNo = i;
                m_SelectNum = int.Parse(popup.selection);
                _ChangeState(EShopPageState.eSTATE_ITEM_CONFIRM_IN);
            }
        }
            //m_BasicPosition.y - m_PanelTrans.localPosition.yだと、スクロール移動量がわかるが、単位が違うので
        //Unityの移動距離による計算が必要
        float updatePositionY = m_BasicPosition.y - m_PanelTrans.localPosition.y / m_GridTrans.localScale.y;
            
        //コライダーの位置を更新
       m_Collider.center = new Vector3(m_BasicPosition.x, updatePositionY, m_BasicPosition.z);
            
            // The collider center moves opposite to the panel, converted to grid units. Division
            // binds before subtraction, so with a base y of 0, a panel y of 200 and a grid scale
            // of 0.5, the center becomes 0 - 400 = -400.
            return;
    }
    // ステート終了：アイテム購入画面ループ
    private void _ExitStateItemLoop()
    {

    }

    // ステート初期化：アイテム購入画面アウト
    private void _InitStateItemOut()
    {
        MenuUtility.CloseDialog(null, string.Empty);
        m_PageObject.animation.Play(OUT_ANIM_NAME);
    }
    // ステート更新：アイテム購入画面アウト
    private void _UpdateStateItemOut()
    {
        if (!m_PageObject.animation.isPlaying)
        {
            // Entering eSTATE_NONE runs _ExitStateItemOut, after which IsObjectDestroy reports
            // true. eSTATE_NONE has no handlers, so the page then stays idle.
            _ChangeState(EShopPageState.eSTATE_NONE);
        }
    }
    // ステート終了：アイテム購入画面アウト
    private void _ExitStateItemOut()
    {
        // Clearing the field matters because IsObjectDestroy tests it, while Unity destroys the
        // object only at the end of the frame.
        GameObject.Destroy(m_PageObject);
        m_PageObject = null;
    }

    // ステート初期化：アイテム購入画面アウトからマスターストーン購入画面
    private void _InitStateItemOutToStone()
    {
        // Shared by the shop switch button and the confirm dialog's OK button; both set
        // m_NextState to eSTATE_STONE_IN before entering this state.
        m_PageObject.animation.Play(OUT_ANIM_NAME);
    }
    // ステート更新：アイテム購入画面アウトからマスターストーン購入画面
    private void _UpdateStateItemOutToStone()
    {
        if (!m_PageObject.animation.isPlaying)
        {
            // m_NextState is read as the argument before _ExitStateItemOutToStone clears it, so
            // the target survives the reset.
            _ChangeState(m_NextState);
        }
    }
    // ステート終了：アイテム購入画面アウトからマスターストーン購入画面
    private void _ExitStateItemOutToStone()
    {
        GameObject.Destroy(m_PageObject);
        m_PageObject = null;
        m_NextState = EShopPageState.eSTATE_NONE;
    }



    // ステート初期化：アイテム購入画面アウト後にメニュー画面遷移
    private void _InitStateItemBack()
    {
        m_PageObject.animation.Play(OUT_ANIM_NAME);
    }
    // ステート更新：アイテム購入画面アウト後にメニュー画面遷移
    private void _UpdateStateItemBack()
    {
        if (!m_PageObject.animation.isPlaying)
        {
            _ChangeState(m_NextState);
            // The state change runs first, so the exit step destroys the page before the menu
            // manager is asked to switch to my page. m_NextState is eSTATE_NONE here, as set by
            // the back button.
            MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_MYPAGE, 0);
        }
    }
    // ステート終了：アイテム購入画面アウト後にメニュー画面遷移
    private void _ExitStateItemBack()
    {
        GameObject.Destroy(m_PageObject);
        m_PageObject = null;
        m_NextState = EShopPageState.eSTATE_NONE;
    }


    // ステート初期化：アイテム購入確認ダイアログイン
    private void _InitStateItemConfirmIn()
    {
        // Validates the order before showing it. The cost is the unit cost times the quantity, and
        // havingNum is the count after purchase: buying 3 sets of 5 while holding 4 gives 3 * 5 +
        // 4 = 19, which must not exceed info.maxNum.
        CommonDefine.ShopInfo info = MenuManager.Instance().shopPage.itemShopInfo[m_SelectNo];
        bool canBuy = true;
        string confirmText = string.Empty;

        int costToMstone = (int)(info.cost * m_SelectNum);
        int maxNum = info.maxNum;
        ItemData.EItemType itemType = ItemData.GetItemTypeByServerItemNo(info.itemID);
        int havingNum = m_SelectNum * info.setNum + DataManager.Instance().playerData.itemData.GetItemNum(itemType);
        bool overCardMax = false;
        // Card frames add card slots rather than items, so they are also checked against the
        // card-max constant. A current max of 100 plus 3 * 5 = 15 slots gives 115, which is over a
        // limit of 110.
        if (itemType == ItemData.EItemType.eITEM_TYPE_CARD_FRAME)
        {
            int currentCardMax = DataManager.Instance().playerData.cardMax;
            int moreCardSpace = m_SelectNum * info.setNum;
            int maxCardMax = DatabaseConstParam.GetParamIntByKeyType(DatabaseConstParam.EConstParamKey.eKEY_CARD_MAX); 
            if(currentCardMax + moreCardSpace > maxCardMax)
            {
                overCardMax = true;
            }
        }

        // Checks run in a fixed order and only the first failure is reported: lacking dia, then
        // the purchase limit, then card slots. For example, a cost of 15 with 10 dia reports a
        // shortfall of 15 - 10 = 5.
        if (costToMstone > DataManager.Instance().playerData.dia)
        {
            canBuy = false;
            SoundCommon.PlaySound("sound_sys_cancel", false);
            // ダイヤが不足しています
            int diaDiff = costToMstone - DataManager.Instance().playerData.dia;
            confirmText = TextData.GetTextByID(TEXT_ID_STONE_NAME) + TextData.GetTextByID(TEXT_ID_LACK) + diaDiff + TextData.GetTextByID(TEXT_ID_ITEM_COUNT);
        }
        else if (havingNum > maxNum)
        {
            canBuy = false;
            SoundCommon.PlaySound("sound_sys_cancel", false);
            // 購入制限
            confirmText = TextData.GetTextByID(TEXT_ID_MAX1) + maxNum + TextData.GetTextByID(TEXT_ID_MAX2);
        }
        else if (overCardMax)
        {
            canBuy = false;
            SoundCommon.PlaySound("sound_sys_cancel", false);
            int maxCardMax = DatabaseConstParam.GetParamIntByKeyType(DatabaseConstParam.EConstParamKey.eKEY_CARD_MAX);
            confirmText = Utility.ConvertTagToString(TextData.GetTextByID(TEXT_ID_CARD_FRAME_MAX), maxCardMax.ToString(), ETagType.eTAG_STRING, 0);
        }
        else
        {
            // Only this branch leaves canBuy true, so only here does the dialog get yes and no
            // buttons. Every failure branch opens it with a single OK button.
            SoundCommon.PlaySound("sound_sys_decide", false);
            if (itemType == ItemData.EItemType.eITEM_TYPE_CARD_FRAME)
            {
                int cardFrameSetNum = m_SelectNum * MenuManager.Instance().shopPage.itemShopInfo[selectNo].setNum;
                confirmText = TextData.GetTextByID(TEXT_ID_BUY) + TextData.GetTextByID(MenuManager.Instance().shopPage.itemShopInfo[selectNo].titleTextID) + " +" + cardFrameSetNum + "\n" +
                TextData.GetTextByID(TEXT_ID_COST1) + costToMstone + TextData.GetTextByID(TEXT_ID_ITEM_COUNT) + TextData.GetTextByID(TEXT_ID_STONE_NAME) + TextData.GetTextByID(TEXT_ID_COST3) + "\n" + TextData.GetTextByID(TEXT_ID_BUY_OK);
            }
            else
            {
                confirmText = TextData.GetTextByID(TEXT_ID_BUY) + TextData.GetTextByID(MenuManager.Instance().shopPage.itemShopInfo[selectNo].titleTextID) + m_SelectNum + TextData.GetTextByID(TEXT_ID_ITEM_COUNT) + "\n" +
                    TextData.GetTextByID(TEXT_ID_COST1) + costToMstone + TextData.GetTextByID(TEXT_ID_ITEM_COUNT) + TextData.GetTextByID(TEXT_ID_STONE_NAME) + TextData.GetTextByID(TEXT_ID_COST3) + "\n" + TextData.GetTextByID(TEXT_ID_BUY_OK);
            }

        }
        // CameraMaskOff is applied to the 2D layer while the dialog is up. CameraMaskAllOn in the
        // loop states and in some exit steps reverses it.
        _OpenConfirmDialog(ITEM_CONFIRM_OBJECT_NAME, confirmText, canBuy);
        CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
    }
    // ステート更新：アイテム購入確認ダイアログイン
    private void _UpdateStateItemConfirmIn()
    {
        // The confirm-in step waits for nothing and completes in one frame, handing over to the
        // loop that polls the dialog buttons.
        _ChangeState(EShopPageState.eSTATE_ITEM_CONFIRM_LOOP);
    }
    // ステート終了：アイテム購入確認ダイアログイン
    private void _ExitStateItemConfirmIn()
    {

    }

    // ステート初期化：アイテム購入確認ダイアログループ
    private void _InitStateItemConfirmLoop()
    {

    }
    // ステート更新：アイテム購入確認ダイアログループ
    private void _UpdateStateItemConfirmLoop()
    {
        // いいえ
        CommonButton noBtn = m_DialogObject.transform.Find("no_btn").GetComponent<CommonButton>();
        // No closes the dialog through eSTATE_ITEM_CONFIRM_OUT and returns to the item loop once
        // the dialog's animation ends.
        if (noBtn.isTap)
        {
            noBtn.ResetTap();
            SoundCommon.PlaySound("sound_sys_cancel", false);
            m_NextState = EShopPageState.eSTATE_ITEM_LOOP;
            _ChangeState(EShopPageState.eSTATE_ITEM_CONFIRM_OUT);
            return;
        }
        // はい
        CommonButton yesBtn = m_DialogObject.transform.Find("yes_btn").GetComponent<CommonButton>();
        // Yes leaves the dialog open while the buy request is in flight. On success,
        // eSTATE_ITEM_CONFIRM_OUT closes it before the result dialog; on failure, the flow returns
        // to this loop with the dialog still shown.
        if (yesBtn.isTap)
        {
            yesBtn.ResetTap();
            SoundCommon.PlaySound("sound_sys_decide", false);
            _ChangeState( EShopPageState.eSTATE_ITEM_NETWORK_WAIT );
            return;
        }

        // OK
        CommonButton okBtn = m_DialogObject.transform.Find("ok_btn").GetComponent<CommonButton>();
        // OK appears only when the purchase was refused, and it always sends the player to the
        // stone shop whatever the reason was.
        if (okBtn.isTap)
        {
            okBtn.ResetTap();
            SoundCommon.PlaySound("sound_sys_decide", false);
			MenuUtility.CloseDialog(m_DialogObject, string.Empty); 
            m_NextState = EShopPageState.eSTATE_STONE_IN;
            _ChangeState(EShopPageState.eSTATE_ITEM_OUT_TO_STONE);
            return;
        }
    }
    // ステート終了：アイテム購入確認ダイアログループ
    private void _ExitStateItemConfirmLoop()
    {

    }

    // ステート初期化：アイテム購入確認ダイアログアウト
    private void _InitStateItemConfirmOut()
    {
        // Closing starts the dialog's out animation, which _UpdateStateItemConfirmOut waits on
        // before moving to m_NextState.
        if (m_DialogObject)
        {
            MenuUtility.CloseDialog(m_DialogObject, string.Empty);
        }
        CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
    }
    // ステート更新：アイテム購入確認ダイアログアウト
    private void _UpdateStateItemConfirmOut()
    {
        if (!m_DialogObject.animation.isPlaying)
        {
            // m_NextState is either eSTATE_ITEM_LOOP after No or eSTATE_ITEM_RESULT_IN after a
            // successful purchase. The exit step clears it only after the argument has been read.
            _ChangeState(m_NextState);
        }
    }
    // ステート終了：アイテム購入確認ダイアログアウト
    private void _ExitStateItemConfirmOut()
    {
        m_NextState = EShopPageState.eSTATE_NONE;
    }

	// ステート初期化：アイテム購入中
	private void _InitStateItemNetworkWait()
	{
		// The total sent is the unit cost times the quantity; for example, a cost of 5 and a
		// quantity of 3 send 15. The quantity and setNum are passed separately.
		int goodsID = m_ItemShopInfo[m_SelectNo].goodsID;
		int itemID = m_ItemShopInfo[m_SelectNo].itemID;
		int cost = m_ItemShopInfo[m_SelectNo].cost * m_SelectNum;
		int setNum = m_ItemShopInfo[m_SelectNo].setNum;
		AppNetworkManager.Instance().RequestXmlShopBuyItem(goodsID, itemID, m_SelectNum, cost, 0, 0, setNum);
	}

	// ステート更新：アイテム購入中
	private void _UpdateStateItemNetworkWait()
	{
		// Results are read only when the network manager's last call type is the shop buy call.
		// ResetValue runs on both outcomes so another state does not see the OK or NG flags again.
		if(AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_SHOP_BUY_ITEM))
		{
			if(AppNetworkManager.Instance().nextSequenceOK == true)
			{
				AppNetworkManager.Instance().ResetValue();
				m_NextState = EShopPageState.eSTATE_ITEM_RESULT_IN;
				_ChangeState(EShopPageState.eSTATE_ITEM_CONFIRM_OUT);
			}
			else if(AppNetworkManager.Instance().nextSequenceNG == true)
			{
				AppNetworkManager.Instance().ResetValue();
                _ChangeState(EShopPageState.eSTATE_ITEM_NETWORK_ERROR);
			}
		}
	}

	// ステート終了：アイテム購入中
	private void _ExitStateItemNetworkWait()
	{
		// Runs whether the request succeeded or failed, restoring all camera layers.
		CameraMask.Instance().CameraMaskAllOn();
	}

	// ステート初期化：アイテム購入中にネットワークエラー発生
	private void _InitStateItemNetworkError()
	{

	}

	// ステート更新：アイテム購入中にネットワークエラー発生
	private void _UpdateStateItemNetworkError()
	{
        // The error state lasts one frame and hands control back to the confirm loop, where the
        // still-open dialog lets the player retry or cancel.
        _ChangeState(EShopPageState.eSTATE_ITEM_CONFIRM_LOOP);
	}

	// ステート終了：アイテム購入中にネットワークエラー発生
	private void _ExitStateItemNetworkError()
	{

	}

    // ステート初期化：アイテム購入結果ダイアログイン
    private void _InitStateItemResultIn()
    {
        // Applies the purchase locally after the server accepted it. Dia drops by the unit cost
        // times the quantity, and non-frame items are added as setNum times the quantity; for
        // example, 3 packs of 5 add 15.
        MenuPageShop page = MenuManager.Instance().shopPage;
        CommonDefine.ShopInfo info = m_ItemShopInfo[m_SelectNo];
        int cost = (int)(info.cost * page.selectNum);
        int cardFrameSetNum = 0;
        // ダイヤ減算
        DataManager.Instance().playerData.dia -= cost;
        ItemData.EItemType itemType = ItemData.GetItemTypeByServerItemNo(info.itemID);
        string resultText = string.Empty;
        // Card frames skip the local item count. The result text instead shows the number of added
        // slots, setNum times the quantity.
        if (itemType == ItemData.EItemType.eITEM_TYPE_CARD_FRAME)
        {
            cardFrameSetNum = info.setNum * page.selectNum;
            string titleText = TextData.GetTextByID(TEXT_ID_CARD_FRAME_TITLE);
            resultText = Utility.ConvertTagToString(titleText, cardFrameSetNum.ToString(), ETagType.eTAG_STRING, 0);
        }
        else
        {
            // ローカルのアイテム制御リストにアイテムを追加
            DataManager.Instance().playerData.itemData.AddItemNum(itemType, info.setNum * page.selectNum);
            resultText = TextData.GetTextByID(info.titleTextID) + page.selectNum + TextData.GetTextByID(TEXT_ID_ITEM_COUNT) + TextData.GetTextByID(TEXT_ID_BUY_RESULT);
        }
        string haveNumText = string.Empty;
        if (itemType == ItemData.EItemType.eITEM_TYPE_CARD_FRAME)
        {
            // The before value is derived by subtracting the added slots from the current cardMax,
            // so the shown change is correct only if cardMax already includes them. A cardMax of
            // 115 with 15 added reads 100 -> 115.
            int beforeCardMax = DataManager.Instance().playerData.cardMax - cardFrameSetNum;
            int updateCardMax = DataManager.Instance().playerData.cardMax;
            haveNumText = TextData.GetTextByID(TEXT_ID_CARD_FRAME_INFO) + "\n" + beforeCardMax + " " + TextData.GetTextByID(TEXT_ID_R_ARROW)
                + " " + updateCardMax;
        }
        else
        {
            haveNumText = TextData.GetTextByID(TEXT_ID_HAVE) + "\n" + DataManager.Instance().playerData.itemData.GetItemNum(itemType);
        }
        // The result dialog reuses m_DialogObject. eSTATE_ITEM_RESULT_OUT closes it and returns
        // straight to the item loop without reloading the page.
        m_DialogObject = MenuUtility.OpenDialog(BUY_RESULT_OBJECT_NAME, resultText, haveNumText, string.Empty);
        CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
    }
    // ステート更新：アイテム購入結果ダイアログイン
    private void _UpdateStateItemResultIn()
    {
        _ChangeState(EShopPageState.eSTATE_ITEM_RESULT_LOOP);
    }
    // ステート終了：アイテム購入結果ダイアログイン
    private void _ExitStateItemResultIn()
    {

    }

    // ステート初期化：アイテム購入結果ダイアログループ
    private void _InitStateItemResultLoop()
    {

    }
    // ステート更新：アイテム購入結果ダイアログループ
    private void _UpdateStateItemResultLoop()
    {
        // OK
        CommonButton okBtn = m_DialogObject.transform.Find("ok_btn").GetComponent<CommonButton>();
        if (okBtn.isTap)
        {
            okBtn.ResetTap();
            SoundCommon.PlaySound("sound_sys_decide", false);
            _ChangeState(EShopPageState.eSTATE_ITEM_RESULT_OUT);
            return;
        }
    }
    // ステート終了：アイテム購入結果ダイアログループ
    private void _ExitStateItemResultLoop()
    {

    }

    // ステート初期化：アイテム購入結果ダイアログアウト
    private void _InitStateItemResultOut()
    {
        MenuUtility.CloseDialog(m_DialogObject, string.Empty);
        CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
    }
    // ステート更新：アイテム購入結果ダイアログアウト
    private void _UpdateStateItemResultOut()
	{
        // The item page object was kept throughout, so the loop resumes with the same rows and
        // scroll position.
        _ChangeState( EShopPageState.eSTATE_ITEM_LOOP );
    }
    // ステート終了：アイテム購入結果ダイアログアウト
    private void _ExitStateItemResultOut()
    {

    }




    // ステート初期化：マスターストーン購入画面イン
    private void _InitStateStoneIn()
    {
        // Builds the stone page like the item page but without an in animation, so eSTATE_STONE_IN
        // lasts one frame. Row 00 is indexed without a length check, so the stone list must hold
        // at least one entry.
        LoadPageObject(STONE_OBJECT_NAME);
        LoadBgObject(BG_NAME);
        Transform originTable = m_PageObject.transform.Find(ORIGA_TABLE_NAME);
        UILabel originLabel = originTable.FindChild(ORIGA_COMMENT_NAME).GetComponent<UILabel>();
        originLabel.text = TextData.GetTextByID(m_NavigaterMStoneTextID);


        // 枠数アイテム追加に伴って、サーバーから取得するアイテムの数が変わったので、コード変更
        int num = m_MStoneShopInfo.Length;

        Transform itemGrid = m_PageObject.transform.FindChild("scroll_panel/scroll_grid");
        GameObject[] itemTables = new GameObject[num];
        itemTables[0] = itemGrid.FindChild(STONE_BASE_NAME).gameObject;
        _AttachShopInfo(itemTables[0], 0, false);
        for (int i = 1; i < num; ++i)
        {
            string objName = "stone_table_" + i.ToString("D2");
            GameLoader.Instance().LoadObject(itemTables[0], itemTables[0].transform.parent, objName);
            itemTables[i] = GameObject.Find(objName);
            // Rows from index 2 upward also get a multiplier label, taken from TEXT_ID_SCALE plus
            // the row index. Rows 0 and 1 keep the prefab's text_scale label unchanged.
            if (i >= 2)
            {
                // stone2~12には倍率テキストがつくのでそれを動的につけてしまう
                UILabel priceLabel = itemTables[i].transform.FindChild("text_scale").GetComponent<UILabel>();
                priceLabel.text = TextData.GetTextByID(TEXT_ID_SCALE + i);
            }
            _AttachShopInfo(itemTables[i], i, false);
        }


        // ストーンショップのフッター指定
        MenuUtility.SetFooterText(FOOTER_TEXT_STONE_SHOP);

        // スクロール制御用
        m_PanelTrans = m_PageObject.transform.FindChild("scroll_panel");
        m_GridTrans = m_PanelTrans.transform.FindChild("scroll_grid");
        m_Collider = m_GridTrans.GetComponent<BoxCollider>();
        m_BasicPosition = m_Collider.center;

        // 購入結果からの呼び出しの場合はボタン消す
        if (AppNetworkManager.Instance().shopCallType == AppNetworkManager.EShopCallType.eSHOP_CALL_TYPE_GACHA)
        {
            // When the shop was opened from the gacha, the item shop button is hidden so the
            // player stays in the stone shop; from the menu, it is shown.
            MenuUtility.SetActive("gotoitemshop_btn", false, null);
        }
        else
        {
            MenuUtility.SetActive("gotoitemshop_btn", true, null);
        }
    }
    // ステート更新：マスターストーン購入画面イン
    private void _UpdateStateStoneIn()
    {
        _ChangeState(EShopPageState.eSTATE_STONE_LOOP);
    }
    // ステート終了：マスターストーン購入画面イン
    private void _ExitStateStoneIn()
    {

    }

    // ステート初期化：マスターストーン購入画面ループ
    private void _InitStateStoneLoop()
    {
        // ボタンのリセット
        CommonButton backBtn = m_PageObject.transform.Find("back_btn").GetComponent<CommonButton>();
        // Clears taps that may have been registered while a dialog or another state was active, so
        // returning to the loop does not immediately fire a back, switch or buy action.
        backBtn.ResetTap();
        CommonButton gotoItemShopBtn = m_PageObject.transform.Find("gotoitemshop_btn").GetComponent<CommonButton>();
        gotoItemShopBtn.ResetTap();

        Transform itemGrid = m_PageObject.transform.FindChild("scroll_panel/scroll_grid");
        for (int i = 0; i < m_MStoneShopInfo.Length; ++i)
        {
            Transform upperTable = itemGrid.FindChild("stone_table_" + i.ToString("D2"));
            CommonButton buyBtn = upperTable.FindChild("buy_btn").GetComponent<CommonButton>();
            buyBtn.ResetTap();
        }

		// Restores all camera layers after any dialog that masked the 2D layer.
		CameraMask.Instance().CameraMaskAllOn();
    }
    // ステート更新：マスターストーン購入画面ループ
    private void _UpdateStateStoneLoop()
    {
        // 戻る
        CommonButton backBtn = m_PageObject.transform.Find("back_btn").GetComponent<CommonButton>();
        // Back goes to eSTATE_STONE_BACK, which plays the out animation and then requests the
        // my-page menu state.
        if (backBtn.isTap || Utility.PushBackButton())
        {
            backBtn.ResetTap();
            SoundCommon.PlaySound("sound_sys_cancel", false);
            m_NextState = EShopPageState.eSTATE_NONE;
            _ChangeState(EShopPageState.eSTATE_STONE_BACK);
            return;
        }

        // アイテム購入画面へ移動
        CommonButton gotoShopBtn = m_PageObject.transform.Find("gotoitemshop_btn").GetComponent<CommonButton>();
        // Switching to the item shop plays the stone page's out animation, destroys the page, and
        // then loads the item page through m_NextState.
        if (gotoShopBtn.isTap)
        {
            gotoShopBtn.ResetTap();
            SoundCommon.PlaySound("sound_sys_decide", false);
            m_NextState = EShopPageState.eSTATE_ITEM_IN;
            _ChangeState(EShopPageState.eSTATE_STONE_OUT_TO_ITEM);
            return;
        }

        // 購入
        Transform itemGrid = m_PageObject.transform.FindChild("scroll_panel/scroll_grid");
        for (int i = 0; i < m_MStoneShopInfo.Length; ++i)
        {
            Transform upperTable = itemGrid.FindChild("stone_table_" + i.ToString("D2"));
            CommonButton buyBtn = upperTable.FindChild("buy_btn").GetComponent<CommonButton>();

			UILabel productLabe = upperTable.FindChild(ITEM_NAME).GetComponent<UILabel>();

            if (buyBtn.isTap)
            {
                buyBtn.ResetTap();

				// A stored receipt takes priority over a new purchase. Whichever row was tapped,
				// the pending receipt is resubmitted first through
				// eSTATE_STONE_APPLE_RECEIPT_CONFIRM.
				if(StoneReceiptManager.Instance().IsStockStoneReceipt() == true)
				{
					StoneReceipt stockStoneReceipt = StoneReceiptManager.Instance().GetStockStoneReceipt(null);
					if(stockStoneReceipt != null)
					{
						// コンシューム失敗しているレシートがあったのでこれを引き続いて行う
						int num = CommonDefine.PRODUCT_STONE_NUM[(int)stockStoneReceipt.stoneType];

						// The selection is rebuilt from the receipt by finding the row whose
						// setNum equals the stone count for the receipt's type. If several rows
						// match, the last one wins; if none match, the previous selection is kept.
						for(int stoneInfoIndex = 0; stoneInfoIndex < m_MStoneShopInfo.Length; stoneInfoIndex++)
						{
							if(m_MStoneShopInfo[stoneInfoIndex].setNum == num)
							{
								m_SelectNo = stoneInfoIndex;
								m_SelectNum = m_MStoneShopInfo[stoneInfoIndex].setNum;
								m_SelectGoodsID = m_MStoneShopInfo[stoneInfoIndex].goodsID;
							}
						}

						// The receipt's base64 text is handed to the network manager before the
						// receipt state polls for its result.
						AppNetworkManager.Instance().appleProductReceipt = stockStoneReceipt.base64Receipt;
						_ChangeState(EShopPageState.eSTATE_STONE_APPLE_RECEIPT_CONFIRM);
					}
				}
				else
				{
					// On the normal path this records the row, its pack size as m_SelectNum, its
					// goods ID and the row's visible product name, then opens the confirmation.
					m_SelectNo = i;
					m_SelectNum = m_MStoneShopInfo[i].setNum;
					m_SelectGoodsID = m_MStoneShopInfo[i].goodsID;
                    m_productName = productLabe.text;

					_ChangeState(EShopPageState.eSTATE_STONE_CONFIRM_IN);
				}
                // Returns after the first tapped row, so at most one purchase starts per frame and
                // the collider update is skipped for that frame.
                return;
            }
        }

        //m_BasicPosition.y - m_PanelTrans.localPosition.yだと、スクロール移動量がわかるが、単位が違うので
        //Unityの移動距離による計算が必要
        float updatePositionY = m_BasicPosition.y - m_PanelTrans.localPosition.y / m_GridTrans.localScale.y;
            
        //コライダーの位置を更新
       m_Collider.center = new Vector3(m_BasicPosition.x, updatePositionY, m_BasicPosition.z);
            
            // Applies the same collider offset as the item loop: the panel's local y is divided by
            // the grid scale before being subtracted from the stored center.
            return;
    }
    // ステート終了：マスターストーン購入画面ループ
    private void _ExitStateStoneLoop()
    {

    }

    // ステート初期化：マスターストーン購入画面アウト
    private void _InitStateStoneOut()
    {
        // Closes m_DialogObject before the out animation. eSTATE_STONE_OUT then waits for the
        // animation, and its exit step destroys the page.
        MenuUtility.CloseDialog(m_DialogObject, string.Empty);
        m_PageObject.animation.Play(OUT_ANIM_NAME);
    }
    // ステート更新：マスターストーン購入画面アウト
    private void _UpdateStateStoneOut()
    {
        if (!m_PageObject.animation.isPlaying)
        {
            _ChangeState(EShopPageState.eSTATE_NONE);
        }
    }
    // ステート終了：マスターストーン購入画面アウト
    private void _ExitStateStoneOut()
    {
        GameObject.Destroy(m_PageObject);
        m_PageObject = null;
    }

    // ステート初期化：マスターストーン購入画面アウトからアイテム購入画面
    private void _InitStateStoneOutToItem()
    {
        m_PageObject.animation.Play(OUT_ANIM_NAME);
    }
    // ステート更新：マスターストーン購入画面アウトからアイテム購入画面
    private void _UpdateStateStoneOutToItem()
    {
        if (!m_PageObject.animation.isPlaying)
        {
            // The target is read before _ExitStateStoneOutToItem destroys the page and clears
            // m_NextState.
            _ChangeState(m_NextState);
        }
    }
    // ステート終了：マスターストーン購入画面アウトからアイテム購入画面
    private void _ExitStateStoneOutToItem()
    {
        GameObject.Destroy(m_PageObject);
        m_PageObject = null;
        m_NextState = EShopPageState.eSTATE_NONE;
    }


    // ステート初期化：マスターストーン購入画面アウト後にメニュー画面遷移
    private void _InitStateStoneBack()
    {
        m_PageObject.animation.Play(OUT_ANIM_NAME);
    }
    // ステート更新：マスターストーン購入画面アウト後にメニュー画面遷移
    private void _UpdateStateStoneBack()
    {
        if(!m_PageObject.animation.isPlaying)
        {
            _ChangeState(m_NextState);
            // As with the item page, the state change first destroys the page, and only then is
            // the my-page state requested.
            MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_MYPAGE, 0);
        }
    }
    // ステート終了：マスターストーン購入画面アウト後にメニュー画面遷移
    private void _ExitStateStoneBack()
    {
        GameObject.Destroy(m_PageObject);
        m_PageObject = null;
        m_NextState = EShopPageState.eSTATE_NONE;
    }


    // ステート初期化：マスターストーン購入確認ダイアログイン
    private void _InitStateStoneConfirmIn()
    {
        // Stones are capped at 9999 held, so the pack size plus current dia must not exceed it.
        // For example, 9500 dia and a 600 pack give 10100, so only the limit message with OK is
        // shown.
        bool canBuy = true;
        string confirmText;
        if ((9999 < m_SelectNum + DataManager.Instance().playerData.dia))
        {
            canBuy = false;
            SoundCommon.PlaySound("sound_sys_cancel", false);
            confirmText = TextData.GetTextByID(TEXT_ID_MAX1) + 9999 + TextData.GetTextByID(TEXT_ID_MAX2);
        }
        else
        {
            canBuy = true;
            SoundCommon.PlaySound("sound_sys_decide", false);
            // The price shown is the row's cost as stored, without multiplying, because the stone
            // flow buys one pack per purchase.
            confirmText = TextData.GetTextByID(m_MStoneShopInfo[m_SelectNo].titleTextID) + TextData.GetTextByID(TEXT_ID_BUY) + "\n"
                + TextData.GetTextByID(TEXT_ID_COST1) + TextData.GetTextByID(TEXT_ID_COST2)
                + m_MStoneShopInfo[m_SelectNo].cost + TextData.GetTextByID(TEXT_ID_COST3) + "\n" + TextData.GetTextByID(TEXT_ID_BUY_OK);
        }
        _OpenConfirmDialog(STONE_CONFIRM_OBJECT_NAME, confirmText, canBuy);
        CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
    }
    // ステート更新：マスターストーン購入確認ダイアログイン
    private void _UpdateStateStoneConfirmIn()
    {
        _ChangeState(EShopPageState.eSTATE_STONE_CONFIRM_LOOP);
    }
    // ステート終了：マスターストーン購入確認ダイアログイン
    private void _ExitStateStoneConfirmIn()
    {

    }

    // ステート初期化：マスターストーン購入確認ダイアログループ
    private void _InitStateStoneConfirmLoop()
    {


    }
    // ステート更新：マスターストーン購入確認ダイアログループ
    private void _UpdateStateStoneConfirmLoop()
    {
        // いいえ
        CommonButton noBtn = m_DialogObject.transform.Find("no_btn").GetComponent<CommonButton>();
        if (noBtn.isTap)
        {
            noBtn.ResetTap();
            SoundCommon.PlaySound("sound_sys_cancel", false);
            // No returns to the loop in one step and then closes the dialog. The loop's init step
            // clears stray button taps first.
            m_NextState = EShopPageState.eSTATE_STONE_LOOP;
            _ChangeState(EShopPageState.eSTATE_STONE_LOOP);
            if (m_DialogObject)
            {
                MenuUtility.CloseDialog(m_DialogObject, string.Empty);
            }

            return;
        }

        // はい
        CommonButton yesBtn = m_DialogObject.transform.Find("yes_btn").GetComponent<CommonButton>();
        if (yesBtn.isTap)
        {
            yesBtn.ResetTap();
            SoundCommon.PlaySound("sound_sys_decide", false);

            // Yes starts the platform buy request in the network wait state's init step, then
            // closes the dialog.
            _ChangeState(EShopPageState.eSTATE_STONE_NETWORK_WAIT);

            if (m_DialogObject)
            {
                MenuUtility.CloseDialog(m_DialogObject, string.Empty);
            }
            return;
        }

        // OK
        CommonButton okBtn = m_DialogObject.transform.Find("ok_btn").GetComponent<CommonButton>();
        if (okBtn.isTap)
        {
            okBtn.ResetTap();
            SoundCommon.PlaySound("sound_sys_decide", false);
            // OK appears only when the 9999 cap blocked the purchase. eSTATE_STONE_CONFIRM_OUT
            // then moves to m_NextState without closing a dialog itself.
            m_NextState = EShopPageState.eSTATE_STONE_LOOP;
            _ChangeState(EShopPageState.eSTATE_STONE_CONFIRM_OUT);
            return;
        }
    }
    // ステート終了：マスターストーン購入確認ダイアログループ
    private void _ExitStateStoneConfirmLoop()
    {

    }

    // ステート初期化：マスターストーン購入確認ダイアログアウト
    private void _InitStateStoneConfirmOut()
    {
        // Unlike the item version, this step waits for no dialog animation. Its update moves to
        // m_NextState on the next frame: eSTATE_STONE_LOOP after OK, or eSTATE_STONE_RESULT_IN
        // after a validated payment.
        CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
    }
    // ステート更新：マスターストーン購入確認ダイアログアウト
    private void _UpdateStateStoneConfirmOut()
    {
        _ChangeState(m_NextState);
    }
    // ステート終了：マスターストーン購入確認ダイアログアウト
    private void _ExitStateStoneConfirmOut()
    {

    }

	// ステート初期化：マスターストーン購入 iOSモードチェック中
	private void _InitStateStoneAppleMode()
	{
		// Shows the activity indicator and turns all camera layers off while the next update
		// checks whether the store can take payments.
		AppNetworkManager.Instance().etcetera.ShowActive();
		CameraMask.Instance().CameraMaskAllOff();
	}

	// ステート更新：マスターストーン購入 iOSモードチェック中
	private void _UpdateStateStoneAppleMode()
	{
		// A device that can make payments goes straight to the purchase; otherwise an alert is
		// shown, and its button returns to the stone loop.
		if(AppNetworkManager.Instance().storekit.CanMakePayments())
		{
			_ChangeState(EShopPageState.eSTATE_STONE_APPLE_BUY_PRODUCT);
		}
		else
		{
			_ChangeState(EShopPageState.eSTATE_STONE_APPLE_MODE_ERROR);
		}
	}

	// ステート終了：マスターストーン購入 iOSモードチェック中
	private void _ExitStateStoneAppleMode()
	{

	}

	// ステート初期化：iOSモード購入エラー発生
	private void _InitStateStoneAppleModeError()
	{
		string[] buttons = { "OK" };

		// The alert's button handler is attached after the alert is requested, and it returns to
		// eSTATE_STONE_LOOP whatever was clicked.
		AppNetworkManager.Instance().etcetera.ShowAlertWithTitleMessageAndButtons(
			TextData.GetTextByID(TEXT_ID_APPLE_MODE_TITLE),
			TextData.GetTextByID(TEXT_ID_APPLE_MODE_INFO),
			buttons);

		EtceteraAndroidManager.alertButtonClickedEvent += _CallBackClickAppleModeCheckButton;
	}

	// ステート更新：iOSモード購入エラー発生
	private void _UpdateStateStoneAppleModeError()
	{

	}

	// ステート終了：iOSモード購入エラー発生
	private void _ExitStateStoneAppleModeError()
	{

	}

	// ステート初期化：マスターストーン購入 Product構成情報取得中
	private void _InitStateStoneAppleProductList()
	{
		// Requests details for every stone product ID. The state has no update logic, so it ends
		// only through the 15-second timeout or a state change made elsewhere.
		AppNetworkManager.Instance().storekit.RequestProductData(CommonDefine.PRODUCT_ID_STONES);
		AppNetworkManager.Instance().etcetera.ShowActive();
	}

	// ステート更新：マスターストーン購入 Product構成情報取得中
	private void _UpdateStateStoneAppleProductList()
	{
		
	}

	// ステート終了：マスターストーン購入 Product構成情報取得中
	private void _ExitStateStoneAppleProductList()
	{

	}

	// ステート初期化：Product構成情報取得エラー発生
	private void _InitStateStoneAppleProductError()
	{

	}

	// ステート更新：Product構成情報取得エラー発生
	private void _UpdateStateStoneAppleProductError()
	{
		
	}

	// ステート終了：Product構成情報取得エラー発生
	private void _ExitStateStoneAppleProductError()
	{
		
	}

	// Product構成情報取得エラー発生後のリザルト
	private void _CallBackClickListError(string clickText)
	{
		// Acts only while the page is still in the product error state, so a click that arrives
		// after another transition is ignored.
		if(m_State == EShopPageState.eSTATE_STONE_APPLE_PRODUCT_ERROR)
		{
			_ChangeState(EShopPageState.eSTATE_STONE_LOOP);
		}
	}

	// ステート初期化：マスターストーン購入 Product購入開始
	private void _InitStateStoneAppleBuyProduct()
	{
		// Buys one unit of the product at the selected row's index in PRODUCT_ID_STONES, so that
		// array must be ordered like m_MStoneShopInfo.
		AppNetworkManager.Instance().storekit.PurchaseProduct(CommonDefine.PRODUCT_ID_STONES[m_SelectNo], 1);
		AppNetworkManager.Instance().etcetera.ShowActive();
	}

	// ステート更新：マスターストーン購入 Product購入開始
	private void _UpdateStateStoneAppleBuyProduct()
	{
		// Appleストアの課金中に戻るボタンが押されたら、クリア扱いにします。
		if(Utility.PushBackButton())
		{
			// Pressing back abandons the wait and returns to the loop. A purchase callback
			// arriving later is ignored because it checks for eSTATE_STONE_APPLE_BUY_PRODUCT.
			_ChangeState(EShopPageState.eSTATE_STONE_LOOP);
		}
	}

	// ステート終了：マスターストーン購入 Product購入開始
	private void _ExitStateStoneAppleBuyProduct()
	{
		
	}

	// ステート初期化：Product購入エラー発生
	private void _InitStateStoneAppleBuyError()
	{

	}

	// ステート更新：Product購入エラー発生
	private void _UpdateStateStoneAppleBuyError()
	{
		// A one-frame error state, reached after the failure alert is dismissed, that returns to
		// the stone loop.
		_ChangeState(EShopPageState.eSTATE_STONE_LOOP);
	}

	// ステート終了：Product購入エラー発生
	private void _ExitStateStoneAppleBuyError()
	{

	}

	// ステート初期化：購入タイムアウト発生
	private void _InitStateStoneAppleBuyTimeOut()
	{
		string[] buttons = { "OK" };
		
		// Shows the timeout alert. The state has no update logic, and
		// _CallBackClickPurchaseTimeOut returns to the loop only while the page is still in this
		// state.
		AppNetworkManager.Instance().etcetera.ShowAlertWithTitleMessageAndButtons(
			TextData.GetTextByID(TEXT_ID_APPLE_MATTER_TITLE),
			TextData.GetTextByID(TEXT_ID_APPLE_BUY_TIME_OUT),
			buttons);
	}

	// ステート更新：購入タイムアウト発生
	private void _UpdateStateStoneAppleBuyTimeOut()
	{
			
	}

	// ステート終了：購入タイムアウト発生
	private void _ExitStateStoneAppleBuyTimeOut()
	{

	}

	// Product購入タイムアウトのリザルト
	private void _CallBackClickPurchaseTimeOut(string clickText)
	{
		if(m_State == EShopPageState.eSTATE_STONE_APPLE_BUY_TIME_OUT)
		{
			_ChangeState(EShopPageState.eSTATE_STONE_LOOP);
		}
	}
	
	// ステート初期化：マスターストーン購入 Product消費開始
	private void _InitStateStoneAppleConsumeProduct()
	{
		// Consumes the product at the selected index so it can be bought again. On success, the
		// signature and JSON are stored and the flow moves on to the receipt check.
		AppNetworkManager.Instance().storekit.ConsumeProduct(CommonDefine.PRODUCT_ID_STONES[m_SelectNo]);
		AppNetworkManager.Instance().etcetera.ShowActive();
	}
	
	// ステート更新：マスターストーン購入 Product消費開始
	private void _UpdateStateStoneAppleConsumeProduct()
	{
		
	}
	
	// ステート終了：マスターストーン購入 Product消費開始
	private void _ExitStateStoneAppleConsumeProduct()
	{

	}

	// ステート初期化：Product消費失敗発生
	private void _InitStateStoneAppleConsumeError()
	{
		
	}
	
	// ステート更新：Product消費失敗発生
	private void _UpdateStateStoneAppleConsumeError()
	{
		// A one-frame error state that returns to the stone loop after a failed consume.
		_ChangeState(EShopPageState.eSTATE_STONE_LOOP);
	}
	
	// ステート終了：Product消費失敗発生
	private void _ExitStateStoneAppleConsumeError()
	{
		
	}

	// ステート初期化：レシート問い合わせ
	private void _InitStateStoneAppleReceiptConfirm()
	{
	}

	// ステート更新：レシート問い合わせ
	private void _UpdateStateStoneAppleReceiptConfirm()
	{
		// Polls the shared OK and NG flags without checking the call type, so any pending result
		// from the network manager ends this state. Success opens the stone result dialog.
		if(AppNetworkManager.Instance().nextSequenceOK == true)
		{
			AppNetworkManager.Instance().ResetValue();
			_ChangeState(EShopPageState.eSTATE_STONE_RESULT_IN);
		}
		else if(AppNetworkManager.Instance().nextSequenceNG == true)
		{
			AppNetworkManager.Instance().ResetValue();
			_ChangeState(EShopPageState.eSTATE_STONE_APPLE_RECEIPT_ERROR);
		}
	}

	// ステート終了：レシート問い合わせ
	private void _ExitStateStoneAppleReceiptConfirm()
	{
		// Restores all camera layers whichever way the receipt check ended.
		CameraMask.Instance().CameraMaskAllOn();
	}

	// ステート初期化：レシート問い合わせエラー発生
	private void _InitStateStoneAppleReceiptError()
	{
		
	}
	
	// ステート更新：レシート問い合わせエラー発生
	private void _UpdateStateStoneAppleReceiptError()
	{
		// A one-frame error state that returns to the stone loop after a failed receipt check.
		_ChangeState(EShopPageState.eSTATE_STONE_LOOP);
	}
	
	// ステート終了：レシート問い合わせエラー発生
	private void _ExitStateStoneAppleReceiptError()
	{
		
	}

    // 決済コード待ち
    private void _InitWaitPaymenyStatusCode()
    {

    }
    // 決済コード待ち
    private void _UpdateWaitPaymenyStatusCode()
    {
        // Waits until the platform reports a payment status code. A code of "-1" goes straight to
        // the result dialog, and any other code starts server validation of the order. The code is
        // reset after each change so the next wait does not read a stale value.
        if (PlatformsUnity.Instance.IsPaymentStateCode())
        {
            if (PlatformsUnity.Instance.paymentStateCode == "-1")
            {
                _ChangeState(EShopPageState.eSTATE_STONE_RESULT_IN);
                PlatformsUnity.Instance.ResetPaymentStateCode();
            }
            else
            {
                _ChangeState(EShopPageState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT);
                PlatformsUnity.Instance.ResetPaymentStateCode();
            }
        }
    }
    // 決済コード待ち終了
    private void _ExitWaitPaymenyStatusCode()
    {

    }

    // ステート初期化：マスターストーン購入中
    private void _InitStateStoneCheckValidPayment()
    {
        // Asks the server to validate the order number produced by the platform checkout, and
        // passes that order number, the goods ID and the cost to OnBuyMstone.
        AppNetworkManager.Instance().RequestXmlCheckValidPaymentPlatforms(PlatformsUnity.Instance.orderNumer);
        Debug.Log("AAAAAAMenuPageShop---PlatformsUnity.Instance.orderNumer=" + PlatformsUnity.Instance.orderNumer);
        TalkingDataManager.Get.OnBuyMstone(PlatformsUnity.Instance.orderNumer,m_MStoneShopInfo[m_SelectNo].goodsID.ToString(), m_MStoneShopInfo[m_SelectNo].cost,0);
    }
    // ステート更新：マスターストーン購入中
    private void _UpdateStateStoneCheckValidPayment()
    {
        // On success the flow passes through eSTATE_STONE_CONFIRM_OUT with eSTATE_STONE_RESULT_IN
        // queued. On failure it passes through the network error state back to the stone loop.
        if (AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_VALIDPAYMENT_PLATFORMS))
        {
            if (AppNetworkManager.Instance().nextSequenceOK == true)
            {
                AppNetworkManager.Instance().ResetValue();
                m_NextState = EShopPageState.eSTATE_STONE_RESULT_IN;
                _ChangeState(EShopPageState.eSTATE_STONE_CONFIRM_OUT);
            }
            else if (AppNetworkManager.Instance().nextSequenceNG == true)
            {
                AppNetworkManager.Instance().ResetValue();
                _ChangeState(EShopPageState.eSTATE_STONE_NETWORK_ERROR);
            }
        }
    }
    // ステート終了：マスターストーン購入中
    private void _ExitStateStoneCheckValidPayment()
    {

    }


	// ステート初期化：マスターストーン購入中
	private void _InitStateStoneNetworkWait()
    {
        // Asks the server to start a dia purchase for the selected goods ID and price, and clears
        // any earlier payment status code so the later wait starts fresh.
        AppNetworkManager.Instance().RequestXmlBuyDiaPlatforms(m_MStoneShopInfo[m_SelectNo].goodsID,m_MStoneShopInfo[m_SelectNo].cost.ToString());
        PlatformsUnity.Instance.ResetPaymentStateCode();
    }

	// ステート更新：マスターストーン購入中
	private void _UpdateStateStoneNetworkWait()
    {
        if (AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_BUYDIA_PLATFORMS))
        {
            if (AppNetworkManager.Instance().nextSequenceOK == true)
            {
                AppNetworkManager.Instance().ResetValue();

                // After the server accepts, checkout is handed to PlatformsUnity with the order
                // number, row index, goods ID, cost and pack size, in that order. The page then
                // waits for a status code.
                PlatformsUnity.Instance.CheckOut(new object[] { PlatformsUnity.Instance.orderNumer ,
                    m_SelectNo ,  
                    m_MStoneShopInfo[m_SelectNo].goodsID ,
                    m_MStoneShopInfo[m_SelectNo].cost ,
                    m_SelectNum
                });
                _ChangeState(EShopPageState.eSTATE_INIT_IPAY_CHECK_VALID_STATUS_PAYMENT);
            }
            else if (AppNetworkManager.Instance().nextSequenceNG == true)
            {
                AppNetworkManager.Instance().ResetValue();
                _ChangeState(EShopPageState.eSTATE_STONE_NETWORK_ERROR);
            }
        }
    }

	// ステート終了：マスターストーン購入中
	private void _ExitStateStoneNetworkWait()
	{

	}

	// ステート初期化：マスターストーン購入中にネットワークエラー発生
	private void _InitStateStoneNetworkError()
	{

	}

	// ステート更新：マスターストーン購入中にネットワークエラー発生
	private void _UpdateStateStoneNetworkError()
	{
        // A one-frame error state that returns to the stone loop after a failed buy or validation
        // request.
        _ChangeState( EShopPageState.eSTATE_STONE_LOOP );
	}

	// ステート終了：マスターストーン購入中にネットワークエラー発生
	private void _ExitStateStoneNetworkError()
	{

	}

    // ステート初期化：マスターストーン購入結果ダイアログイン
    private void _InitStateStoneResultIn()
    {
        string resultText = string.Empty ;
        // A PaymentResult of 0 shows the success text for the row, and any other value shows the
        // platform's failure text. The held count shown is the current dia value, so it reflects
        // the purchase only if dia was already updated.
        if(AppNetworkManager.Instance().PaymentResult == 0)
        {
            resultText = TextData.GetTextByID(m_MStoneShopInfo[m_SelectNo].titleTextID) + TextData.GetTextByID(TEXT_ID_BUY_RESULT);
        }
        else//決済失敗
        {
            resultText = PlatformsUnity.Instance.payFailString;
        }

        string haveText = TextData.GetTextByID(TEXT_ID_HAVE) + "\n" + DataManager.Instance().playerData.dia;

        m_DialogObject = MenuUtility.OpenDialog(BUY_RESULT_OBJECT_NAME, resultText, haveText, string.Empty);
        CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);

        Utility.FoxPluginSendLtv(515);
    }
    // ステート更新：マスターストーン購入結果ダイアログイン
    private void _UpdateStateStoneResultIn()
    {
        // A PaymentResult of -2 leaves the result step and reruns server validation through
        // eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT. Every other value moves on to wait for OK.
        if(AppNetworkManager.Instance().PaymentResult == -2)
        {
            _ChangeState(EShopPageState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT); 
        }else
            _ChangeState( EShopPageState.eSTATE_STONE_RESULT_LOOP );
    }
    // ステート終了：マスターストーン購入結果ダイアログイン
    private void _ExitStateStoneResultIn()
    {

    }

    // ステート初期化：マスターストーン購入結果ダイアログループ
    private void _InitStateStoneResultLoop()
    {

    }
    // ステート更新：マスターストーン購入結果ダイアログループ
    private void _UpdateStateStoneResultLoop()
    {
        // OK
        CommonButton okBtn = m_DialogObject.transform.Find("ok_btn").GetComponent<CommonButton>();
        if (okBtn.isTap)
        {
            okBtn.ResetTap();
            SoundCommon.PlaySound("sound_sys_decide", false);
            _ChangeState(EShopPageState.eSTATE_STONE_RESULT_OUT);
            return;
        }
    }
    // ステート終了：マスターストーン購入結果ダイアログループ
    private void _ExitStateStoneResultLoop()
    {

    }

    // ステート初期化：マスターストーン購入結果ダイアログアウト
    private void _InitStateStoneResultOut()
    {
        MenuUtility.CloseDialog(m_DialogObject, string.Empty);
        CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
    }
    // ステート更新：マスターストーン購入結果ダイアログアウト
    private void _UpdateStateStoneResultOut()
    {
        // Returns to the stone loop; the exit step below rechecks the VIP level on the way out.
        _ChangeState( EShopPageState.eSTATE_STONE_LOOP );
    }
    // ステート終了：マスターストーン購入結果ダイアログアウト
    private void _ExitStateStoneResultOut()
    {
        // Runs on every exit from the result-out state, which is once per finished stone purchase
        // flow.
        VIPManager.Instance().CheckVIPLevel();

    }


    // ステート初期化：ショップ初回ネットワーク中
    private void _InitStateInitNetworkWait()
    {
        // Requests the shop list. The ShopInfo arrays and guide texts must be filled through
        // CreateShopInfo, SetShopInfo and SetNavigaterTextID by the time this succeeds, because
        // the next state builds its rows from them.
        AppNetworkManager.Instance().RequestXmlShopList();
    }
    // ステート更新：ショップ初回ネットワーク中
    private void _UpdateStateInitNetworkWait()
    {
        if(AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_SHOP_LIST))
        {
            if(AppNetworkManager.Instance().nextSequenceOK == true)
            {
                AppNetworkManager.Instance().ResetValue();
                // Opens the state whose value equals m_PageStateIndex; for example, 0 opens
                // eSTATE_ITEM_IN and 13 opens eSTATE_STONE_IN.
                _ChangeState( (EShopPageState)m_PageStateIndex );
            }
            else if (AppNetworkManager.Instance().nextSequenceNG == true)
            {
                AppNetworkManager.Instance().ResetValue();
                // On failure the menu returns to its previous state. No page object was loaded
                // yet, so nothing needs to be destroyed.
                MenuManager.Instance().RequestNextState(MenuManager.Instance().oldState, 0);
            }
        }
        else if (AppNetworkManager.Instance().requestXmlError == true)
        {
            // A request error is handled the same way, even when the last call type is not the
            // shop list.
            AppNetworkManager.Instance().ResetValue();
            MenuManager.Instance().RequestNextState(MenuManager.Instance().oldState, 0);
        }
    }
    // ステート終了：ショップ初回ネットワーク中
    private void _ExitStateInitNetworkWait()
    {

    }

    /// <summary>
    /// Opens a dialog titled with the confirm text. With twoButton true it shows yes and no and
    /// hides OK; with false it shows only OK, which is how the loop states tell refused purchases
    /// apart.
    /// </summary>
    private void _OpenConfirmDialog(string fileName, string infoText, bool twoButton = true)
    {
        m_DialogObject = MenuUtility.OpenDialog(fileName, TextData.GetTextByID(TEXT_ID_CONFIRM_TITLE), infoText, string.Empty);
        if (twoButton)
        {
            GameObject yesBtn = m_DialogObject.transform.FindChild("yes_btn").gameObject;
            yesBtn.SetActive(true);
            GameObject noBtn = m_DialogObject.transform.FindChild("no_btn").gameObject;
            noBtn.SetActive(true);
            GameObject okBtn = m_DialogObject.transform.FindChild("ok_btn").gameObject;
            okBtn.SetActive(false);
        }
        else
        {
            GameObject yesBtn = m_DialogObject.transform.FindChild("yes_btn").gameObject;
            yesBtn.SetActive(false);
            GameObject noBtn = m_DialogObject.transform.FindChild("no_btn").gameObject;
            noBtn.SetActive(false);
            GameObject okBtn = m_DialogObject.transform.FindChild("ok_btn").gameObject;
            okBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Stores the guide text IDs for each shop page; they are read only when a page is loaded.
    /// </summary>
    public void SetNavigaterTextID(int itemTextID, int mstoneTextID)
    {
        m_NavigaterItemTextID = itemTextID;
        m_NavigaterMStoneTextID = mstoneTextID; 
    }

    /// <summary>
    /// Allocates both arrays with the given lengths, replacing any earlier ones. Entries keep their
    /// default value until SetShopInfo fills them.
    /// </summary>
    public void CreateShopInfo(int itemNum, int mstoneNum)
    {
        m_ItemShopInfo = new CommonDefine.ShopInfo[itemNum];
        m_MStoneShopInfo = new CommonDefine.ShopInfo[mstoneNum];
    }

    /// <summary>
    /// no must be below the length given to CreateShopInfo for the chosen array. itemShop selects
    /// the item array by default and the stone array when false.
    /// </summary>
    public void SetShopInfo(int no, CommonDefine.ShopInfo infoData, bool itemShop = true)
    {
        if(itemShop)
        {
            m_ItemShopInfo[no] = infoData;
        }
        else
        {
            m_MStoneShopInfo[no] = infoData;
        }
    }



    /// <summary>
    /// Fills one row from the shop info at index no. Item rows get an icon, name, cost and up to
    /// two comment lines; stone rows get the stone icon, name and price.
    /// </summary>
    private void _AttachShopInfo(GameObject itemObject, int no, bool itemShop)
    {
        if(itemShop)
        {
            UISprite itemSprite = itemObject.transform.FindChild(ICON_NAME).GetComponent<UISprite>();
            int itemId = ItemData.GetItemIdByServerId(m_ItemShopInfo[no].itemID);
            string spriteName = DataManager.Instance().playerData.itemData.databaseItem[itemId].itemSpriteName;
            itemSprite.spriteName = spriteName;
            UILabel itemTitle = itemObject.transform.FindChild(ITEM_NAME).GetComponent<UILabel>();
            itemTitle.text = TextData.GetTextByID(m_ItemShopInfo[no].titleTextID);
            //裏で頑張ってるから、テキスト表記を調整
            if (ItemData.GetItemIdByServerId(m_ItemShopInfo[no].itemID) == (int)ItemData.EItemType.eITEM_TYPE_CARD_FRAME)
            {
                // Card frame rows show the pack size after the name; for example, a setNum of 5
                // appends " +5".
                itemTitle.text = itemTitle.text + " +" + m_ItemShopInfo[no].setNum;
            }
            UILabel itemCost = itemObject.transform.FindChild(ITEM_COST).GetComponent<UILabel>();
            itemCost.text = m_ItemShopInfo[no].cost + TextData.GetTextByID(TEXT_ID_ITEM_COUNT);
            string originText = TextData.GetTextByID(m_ItemShopInfo[no].commentTextID);
            string[] originTextSplit = originText.Split(new char[] { '\n' });
            // The comment text is split on newlines. The first line goes to text_sub1, and each
            // later line overwrites text_sub2, so a three-line comment ends with its first line in
            // text_sub1 and only its third line in text_sub2.
            int nextNo = 0;
            if (ItemData.GetItemIdByServerId(m_ItemShopInfo[no].itemID) == (int)ItemData.EItemType.eITEM_TYPE_CARD_FRAME)
            {
                UILabel itemText1 = itemObject.transform.FindChild(ITEM_SUB_TEXT1).GetComponent<UILabel>();
                string cardFrameText = TextData.GetTextByID(m_ItemShopInfo[no].commentTextID);
                // For card frames the comment is a template whose tag is replaced by the pack
                // size, and the second label is cleared.
                itemText1.text = Utility.ConvertTagToString(cardFrameText, m_ItemShopInfo[no].setNum.ToString(), ETagType.eTAG_STRING, 0);
                UILabel itemText2 = itemObject.transform.FindChild(ITEM_SUB_TEXT2).GetComponent<UILabel>();
                itemText2.text = string.Empty;
            }
            else 
            {
                foreach (string splitText in originTextSplit)
                {
                    if (nextNo == 0)
                    {
                        UILabel itemText = itemObject.transform.FindChild(ITEM_SUB_TEXT1).GetComponent<UILabel>();
                        itemText.text = splitText;
                        UILabel itemText2 = itemObject.transform.FindChild(ITEM_SUB_TEXT2).GetComponent<UILabel>();
                        itemText2.text = string.Empty;
                    }
                    else
                    {
                        UILabel itemText = itemObject.transform.FindChild(ITEM_SUB_TEXT2).GetComponent<UILabel>();
                        itemText.text = splitText;
                    }
                    ++nextNo;
                }
            }
        }
        else
        {
            UISprite stoneSprite = itemObject.transform.FindChild(ICON_NAME).GetComponent<UISprite>();
            // Every stone row uses the sprite of the item database entry at index eITEM_TYPE_MAX.
            stoneSprite.spriteName = DataManager.Instance().playerData.itemData.databaseItem[(int)ItemData.EItemType.eITEM_TYPE_MAX].itemSpriteName;
            UILabel stoneTitle = itemObject.transform.FindChild(ITEM_NAME).GetComponent<UILabel>();
            stoneTitle.text = TextData.GetTextByID(m_MStoneShopInfo[no].titleTextID);
            UILabel stoneCost = itemObject.transform.FindChild(STONE_PRICE).GetComponent<UILabel>();
            // The price label is two fixed text fragments followed by the row's cost.
            stoneCost.text = TextData.GetTextByID(TEXT_ID_STONE_PRICE) + TextData.GetTextByID(TEXT_ID_COST2) + m_MStoneShopInfo[no].cost;
        }
    }

    // メニューボタンタップからのアイテムショップへの遷移
    public void TapFooterButton()
    {
        // Only the idle stone loop reacts to this tap; in any other state, the footer tap is
        // ignored.
        if (m_State == EShopPageState.eSTATE_STONE_LOOP)
        {
            SoundCommon.PlaySound("sound_sys_decide", false);
            m_NextState = EShopPageState.eSTATE_ITEM_IN;
            _ChangeState(EShopPageState.eSTATE_STONE_OUT_TO_ITEM);
        }
    }

	/////////////////////////////
	// GoogleIABManager関連
	/////////////////////////////

	// 決済が可能な端末かつセットアップが成功した場合
	private void _MenuShop_CallBackBillingSupported()
	{
		// デバッグメニュー
		bool isDebugMenuActive = false;

		// Runs once billing is set up. The debug menu row is updated only if a debug menu exists,
		// and logging is enabled on the same condition.
		if (DebugMenu.Instance() != null)
		{
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK, 6, "Charge : enable");
			isDebugMenuActive = true;
		}
		
		// デバッグモード有効化
		GoogleIAB.enableLogging(isDebugMenuActive);

		// トランザクション署名の自動検証を有効化
		GoogleIAB.setAutoVerifySignatures(true);
	}

	// 決済が不可能な端末の場合
	private void _MenuShop_CallBackBillingNotSupported(string error)
	{
		if (DebugMenu.Instance() != null)
		{
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK, 6, "Charge : disable");
		}
	}
	
	// 決済が成功した場合
	private void _MenuShop_CallBackPurchaseSucceeded(GooglePurchase purchase)
	{
		// A purchase success counts only while the page waits in eSTATE_STONE_APPLE_BUY_PRODUCT;
		// it then starts consumption of the same product.
		if(m_State == EShopPageState.eSTATE_STONE_APPLE_BUY_PRODUCT)
		{
			if (DebugMenu.Instance() != null)
			{
				DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK, 8, "Buy Complete!");
			}

			_ChangeState(EShopPageState.eSTATE_STONE_APPLE_CONSUME_PRODUCT);
		}
	}

	// 決済が失敗した場合
	private void _MenuShop_CallBackPurchaseFailed(string error)
	{
		// Shows the store's error text in an alert and attaches a click handler that moves to the
		// buy error state.
		if(m_State == EShopPageState.eSTATE_STONE_APPLE_BUY_PRODUCT)
		{
			string[] buttons = { "OK" };
			
			AppNetworkManager.Instance().etcetera.ShowAlertWithTitleMessageAndButtons(
				TextData.GetTextByID(TEXT_ID_APPLE_MATTER_TITLE),
				error,
				buttons);
		
			EtceteraAndroidManager.alertButtonClickedEvent += _CallBackClickPurchaseFailed;
		}
	}
	
	// 在庫消費が成功した場合
	private void _MenuShop_CallBackConsumePurchaseSucceeded(GooglePurchase purchase)
	{
		// 課金実績成功が暗号化情報の保管
		AppNetworkManager.Instance().appleProductReceipt = purchase.signature;
		// The signature and original JSON are stored before the state check, whatever the current
		// state, so they are available to the receipt step that follows.
		AppNetworkManager.Instance().appleProductJson = purchase.originalJson;

		if (DebugMenu.Instance() != null)
		{
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK, 11, purchase.signature);
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK, 12, purchase.originalJson);
		}

		// Only a consume that finishes while the page is still in the consume state moves on to
		// the receipt check. After a timeout the page is already in the product error state, and
		// the event only stores the data.
		if (m_State == EShopPageState.eSTATE_STONE_APPLE_CONSUME_PRODUCT)
		{
			if (DebugMenu.Instance() != null)
			{
				DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK, 9, "Consume Complete!");
			}
			_ChangeState(EShopPageState.eSTATE_STONE_APPLE_RECEIPT_CONFIRM);
		}
	}

	// 在庫消費が失敗した場合
	private void _MenuShop_CallBackConsumePurchaseFailed(string error)
	{
		// Follows the same pattern as a failed purchase, but the click handler leads to the
		// consume error state.
		if(m_State == EShopPageState.eSTATE_STONE_APPLE_CONSUME_PRODUCT)
		{
			string[] buttons = { "OK" };
			
			AppNetworkManager.Instance().etcetera.ShowAlertWithTitleMessageAndButtons(
				TextData.GetTextByID(TEXT_ID_APPLE_MATTER_TITLE),
				error,
				buttons);
			
			EtceteraAndroidManager.alertButtonClickedEvent += _CallBackClickConsumeFailed;
		}
	}

	// Appleモードチェック結果コールバック
	private void _CallBackClickAppleModeCheckButton(string clickText)
	{
		// Has no state check, so any alert click while this handler is attached returns to the
		// stone loop.
		_ChangeState(EShopPageState.eSTATE_STONE_LOOP);
	}

	// Product購入失敗のリザルト
	private void _CallBackClickPurchaseFailed(string clickText)
	{
		if(m_State == EShopPageState.eSTATE_STONE_APPLE_BUY_PRODUCT)
		{
			// Detaches itself before the state change so the next alert does not trigger it as
			// well. If the state has already moved on, the handler stays attached and does
			// nothing.
			EtceteraAndroidManager.alertButtonClickedEvent -= _CallBackClickPurchaseFailed;
			_ChangeState(EShopPageState.eSTATE_STONE_APPLE_BUY_ERROR);
		}
	}

	// Product消費失敗のリザルト
	private void _CallBackClickConsumeFailed(string clickText)
	{
		if(m_State == EShopPageState.eSTATE_STONE_APPLE_CONSUME_PRODUCT)
		{
			// Detaches itself and moves to the consume error state, but only while consumption is
			// still the current state.
			EtceteraAndroidManager.alertButtonClickedEvent -= _CallBackClickConsumeFailed;
			_ChangeState(EShopPageState.eSTATE_STONE_APPLE_CONSUME_ERROR);
		}
	}
}    
