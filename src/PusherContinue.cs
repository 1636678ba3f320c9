/*
 * Runs the continue prompt shown when a quest is lost, as a per-frame state machine in which each
 * EContinueState has an init, update and exit handler picked by three parallel switches.
 * Transitions go through _ChangeState, which runs the old state's exit handler, stores the new
 * state, resets m_Time and runs the new state's init handler. From the top window the player can
 * spend stones on a continue request, retire, or open the stone shop; a shop purchase goes through
 * a server order, a PlatformsUnity checkout and a payment check, then returns to the top window.
 * m_NextState carries the destination through the states that play an out animation, and
 * m_BuySelectIndex selects the shop row for every purchase step. The caller calls Open, then
 * Update every frame until IsClose is true, then reads isContinue.
 */
using UnityEngine;

//
// コンティニュー選択用のオブジェクト
//
public class PusherContinue
{
    /// <summary>
    /// eSTATE_NONE (-1) means closed and has no handler in any switch, so Update does nothing until
    /// Open; no switch handles eSTATE_NUM either. Each *_IN / *_OUT pair plays a window's in or out
    /// animation and waits for it to finish, and the plain state between them waits for a button
    /// tap.
    /// </summary>
    public enum EContinueState
    {
        eSTATE_NONE = -1,

        eSTATE_TOP_IN,
        eSTATE_TOP,
        eSTATE_TOP_OUT,

        eSTATE_USE_STONE_CHECK,
        eSTATE_USE_NETWORK_WAIT,
        eSTATE_USE_NETWORK_ERROR,

        // コンティニューする場合
        eSTATE_RESTART_IN,
        eSTATE_RESTART,
        eSTATE_RESTART_OUT,

        // 諦める場合
        eSTATE_RETIRE_IN,
        eSTATE_RETIRE,
        eSTATE_RETIRE_OUT,

        // メタルストーン足りない場合
        eSTATE_NEED_STONE_IN,
        eSTATE_NEED_STONE,
        eSTATE_NEED_STONE_OUT,

        // メタルストーン購入
        eSTATE_SHOP_NETWORK_WAIT,
        eSTATE_SHOP_NETWORK_ERROR,

        eSTATE_SHOP_IN,
        eSTATE_SHOP,
        eSTATE_SHOP_OUT,

        eSTATE_BUY_CONFIRM,

        // ストア課金
        eSTATE_APPLE_MODE,
        eSTATE_APPLE_MODE_ERROR,
        eSTATE_APPLE_PRODUCT_LIST,
        eSTATE_APPLE_PRODUCT_ERROR,
        eSTATE_APPLE_BUY_PRODUCT,
        eSTATE_APPLE_BUY_ERROR,

        eSTATE_APPLE_BUY_TIME_OUT,

        eSTATE_APPLE_CONSUME_PRODUCT,
        eSTATE_APPLE_CONSUME_ERROR,

        eSTATE_APPLE_RECEIPT_CONFIRM,
        eSTATE_APPLE_RECEIPT_ERROR,

        eSTATE_BUY_NETWORK_WAIT,
        eSTATE_BUY_NETWORK_ERROR,
        eSTATE_BUY_RESULT_IN,
        eSTATE_BUY_RESULT,
        eSTATE_BUY_RESULT_OUT,

        eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT,
        eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT_STATUS,

        eSTATE_NUM,
    };

    /// <summary>
    /// Every window prefab loaded here is this folder plus a prefab name, e.g. "continue_continue"
    /// or "continue_stoneshop", always parented to m_PopupPanel.
    /// </summary>
    private const string PREFAB_PATH = "UI/prefab/parts/continue/";

    private const string MENU_IN_ANIM = "menu_in";
    private const string MENU_OUT_ANIM = "menu_out";

    /// <summary>
    /// Text IDs passed to TextData.GetTextByID when labels are filled; several pairs carry the same
    /// value, such as TEXT_ID_APPLE_PRODUCT_TITLE and TEXT_ID_GOOGLE_PRODUCT_TITLE.
    /// </summary>
    private const int TEXT_ID_BUY = 143001;
    private const int TEXT_ID_BOUGHT = 143005;
    private const int TEXT_ID_COST1 = 143002;
    private const int TEXT_ID_ITEM_COUNT = 140007;
	private const int TEXT_ID_COST2 = 140008;
    private const int TEXT_ID_COST3 = 143003;
    private const int TEXT_ID_BUY_OK = 143004;
    private const int TEXT_ID_STONE_NAME = 143007;
    private const int TEXT_ID_LACK = 143008;
    private const int TEXT_ID_MAX1 = 143010;
    private const int TEXT_ID_MAX2 = 143011;
    private const int TEXT_ID_HAVE = 143009;
    private const int TEXT_ID_GO_STONE_SHOP = 150032;

    private const int TEXT_ID_APPLE_MODE_TITLE = 454001;
    private const int TEXT_ID_APPLE_MATTER_TITLE = 454002;
    private const int TEXT_ID_APPLE_MODE_INFO = 454101;
    private const int TEXT_ID_APPLE_MATTER_INFO = 454102;

    private const int TEXT_ID_APPLE_PRODUCT_TITLE = 440006;
    private const int TEXT_ID_APPLE_PRODUCT_INFO = 440007;
    private const int TEXT_ID_APPLE_BUY_TIME_OUT = 455008;

    private const int TEXT_ID_GOOGLE_PRODUCT_TITLE = 440006;
    private const int TEXT_ID_GOOGLE_PRODUCT_INFO = 440007;

    private const int TEXT_ID_ITEM_USE_ALERT = 455007;

    // 規模表示テキストの基準TextID
    private const int TEXT_ID_SCALE = 32115803;

    // メンバ変数
    private EContinueState m_State = EContinueState.eSTATE_NONE;    // 状態
    /// <summary>
    /// Destination used when an out animation or error state finishes; TopOut, RetireOut, ShopOut
    /// and UseNetworkError read it, and several exit handlers reset it to eSTATE_NONE.
    /// </summary>
    private EContinueState m_NextState = EContinueState.eSTATE_NONE;// 次の状態
    /// <summary>
    /// Reset to 0 on every state entry and increased after each update, so it always measures time
    /// since the current state began; only _UpdateAppStoreRequest reads it.
    /// </summary>
    private float m_Time = 0.0f;                                    // 経過時間

    // コンティニューするかどうかのウィンドウ
    private GameObject m_Bg = null;
    private GameObject m_ContinueTop = null;

    // 残念なお知らせ〜のウィンドウ
    private GameObject m_RestartTop = null;

    // 諦めるかどうかのウィンドウ
    private GameObject m_RetireTop = null;

    // メタル足りない場合のウィンドウ
    private GameObject m_NeedStoneTop = null;

    // お店ウィンドウ
    private GameObject m_ShopTop = null;
    private GameObject m_ShopBuyResultTop = null;
    
    // このオブジェクトを表示する親のLayer。これより上に表示される
    private Transform m_PopupPanel = null;

    // 自分に戻ってきたときのチェック用変数
    private bool m_IsContinue = false;

    // 課金情報
    private CommonDefine.ShopInfo[] m_ItemShopInfo = null;  // アイテムセット用
    private CommonDefine.ShopInfo[] m_MStoneShopInfo = null;// メタル補充用

    private int m_NavigaterItemTextID = 0;
    private int m_NavigaterMStoneTextID = 0;

    // 課金用選択肢
    private int m_BuySelectIndex = 0;// 購入する商品のインデックス
    /// <summary>
    /// Holds the tapped row's text_title label text when that label exists.
    /// </summary>
    private string m_productName = string.Empty;

    public int paycount = 0;

    // プロパティ
    public bool isContinue { get { return m_IsContinue; } }

    /// <summary>
    /// Subscribes six GoogleIABManager events; each handler checks m_State before acting, so events
    /// arriving in other states change nothing, except that a consume success always stores the
    /// purchase data first.
    /// </summary>
    public PusherContinue()
    {
        m_State = EContinueState.eSTATE_NONE;
        m_NextState = EContinueState.eSTATE_NONE;
        m_Time = 0.0f;

        m_Bg = null;
        m_ContinueTop = null;
        m_RestartTop = null;
        m_RetireTop = null;
        m_NeedStoneTop = null;
        m_ShopTop = null;
        m_ShopBuyResultTop = null;

        // The popup panel is read once here, so every window this object loads is parented to the
        // panel that existed at construction.
        m_PopupPanel = PusherManager.Instance().panelPopup;
        m_IsContinue = false;

        m_ItemShopInfo = null;
        m_MStoneShopInfo = null;

        m_NavigaterItemTextID = 0;
        m_NavigaterMStoneTextID = 0;
		
		GoogleIABManager.billingSupportedEvent += _ContinueShop_CallBackBillingSupported;
		GoogleIABManager.billingNotSupportedEvent += _ContinueShop_CallBackBillingNotSupported;
		GoogleIABManager.purchaseSucceededEvent += _ContinueShop_CallBackPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += _ContinueShop_CallBackPurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent += _ContinueShop_CallBackConsumePurchaseSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent += _ContinueShop_CallBackConsumePurchaseFailed;
    }

    /// <summary>
    /// Removes the same six handlers the constructor added and hides the network manager's activity
    /// view.
    /// </summary>
    ~PusherContinue()
    {
		GoogleIABManager.billingSupportedEvent -= _ContinueShop_CallBackBillingSupported;
		GoogleIABManager.billingNotSupportedEvent -= _ContinueShop_CallBackBillingNotSupported;
		GoogleIABManager.purchaseSucceededEvent -= _ContinueShop_CallBackPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= _ContinueShop_CallBackPurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent -= _ContinueShop_CallBackConsumePurchaseSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent -= _ContinueShop_CallBackConsumePurchaseFailed;

		AppNetworkManager.Instance().etcetera.HideActiveView();
    }

	// 毎フレーム呼ばれるUpdate
    public void Update()
	{
        // The state handler runs before the timeout check, so the check sees m_Time including this
        // frame's delta.
        _UpdateState();

        _UpdateAppStoreRequest();
    }

    // コンティニュー開始
    public void Open()
    {
        // _ChangeState first runs the current state's exit handler, so calling Open while a window
        // is active closes that state through its usual exit path before TOP_IN starts.
        m_IsContinue = false;

        _ChangeState( EContinueState.eSTATE_TOP_IN );
    }

    // 終了判定
    public bool IsClose()
    {
        // True before the first Open, after the retire confirmation leads to eSTATE_NONE, and
        // after the restart window finishes its out animation.
        if ( m_State == EContinueState.eSTATE_NONE ) {
            return true;
        }

        return false;
    }

    // お店ナビ用TextIDをセット
    public void SetNavigaterTextID( int itemTextID, int mstoneTextID )
    {
        m_NavigaterItemTextID = itemTextID;
        m_NavigaterMStoneTextID = mstoneTextID;
    }

    // ショップ情報の生成
    public void CreateShopInfo( int itemNum, int mstoneNum )
    {
        // A count of zero or less leaves that array as it was, null if never created; SetShopInfo
        // on a null array throws. Example: CreateShopInfo(0, 3) leaves the item array untouched
        // and gives three stone slots, numbered 0 to 2.
        if ( itemNum > 0 ) {
            m_ItemShopInfo = new CommonDefine.ShopInfo[itemNum];
        }

        if ( mstoneNum > 0 ) {
            m_MStoneShopInfo = new CommonDefine.ShopInfo[mstoneNum];
        }
    }

    // ショップ情報のセット
    public void SetShopInfo( int no, CommonDefine.ShopInfo infoData, bool itemShop = true)
    {
        // itemShop defaults to true, so a call without the third argument writes the item array;
        // no must be below that array's length.
        if ( itemShop ) {
            m_ItemShopInfo[no] = infoData;
        } else {
            m_MStoneShopInfo[no] = infoData;
        }
    }

    // ステータスの情報を更新
    private void _UpdateStatus()
    {
        // Runs only while the shop window exists; otherwise the labels it looks up would not
        // exist.
        if ( m_ShopTop == null ) return;

        PlayerData playerData = DataManager.Instance().playerData;

        // スタミナゲージ
        Transform status = m_ShopTop.transform.Find( "header_a/header_gage_inner" );
        UILabel current = status.Find( "current_stamina" ).GetComponent<UILabel>();
        Transform gauge = status.Find( "gage_blue" );

        // テキスト
        current.text = playerData.stamina.ToString() + "/" + playerData.staminaMax.ToString();

        // ゲージ
        float per   = (float)playerData.stamina / (float)playerData.staminaMax;
        Vector3 scale = gauge.localScale;
        scale.x     = 260.0f * per;
        gauge.localScale = scale;

        // ダイヤ
        UILabel meteorCurrent = status.Find( "current_dia" ).GetComponent<UILabel>();
        // テキスト
        meteorCurrent.text = playerData.dia.ToString();

        // コイン
        UILabel coinCurrent = status.Find( "current_coin" ).GetComponent<UILabel>();
        // テキスト
        coinCurrent.text = playerData.coin.ToString();
    }

	// ステート変更
    private void _ChangeState( EContinueState state )
    {
        // Called on every transition, so any activity indicator shown by the previous state's
        // ShowActive is hidden before the next state starts.
        AppNetworkManager.Instance().etcetera.HideActiveView();

        // _ExitState ends with m_State at eSTATE_NONE, then the new value is stored so _InitState
        // dispatches on the new state.
        _ExitState();
        m_State = state;
        _InitState();
    }

	// ステート初期化
    private void _InitState()
    {
        // m_Time starts from 0 even when a state is entered again, which restarts the 15 second
        // store timeouts.
        m_Time = 0.0f;

        // States with no case, eSTATE_NONE and eSTATE_NUM, get no init work.
        switch( m_State ) {
            case EContinueState.eSTATE_TOP_IN:                      _InitStateTopIn();                              break;
            case EContinueState.eSTATE_TOP:                         _InitStateTop();                                break;
            case EContinueState.eSTATE_TOP_OUT:                     _InitStateTopOut();                             break;
            case EContinueState.eSTATE_USE_STONE_CHECK:             _InitStateUseStoneCheck();                      break;
            case EContinueState.eSTATE_USE_NETWORK_WAIT:            _InitStateUseNetworkWait();                     break;
            case EContinueState.eSTATE_USE_NETWORK_ERROR:           _InitStateUseNetworkError();                    break;
            case EContinueState.eSTATE_RESTART_IN:                  _InitStateRestartIn();                          break;
            case EContinueState.eSTATE_RESTART:                     _InitStateRestart();                            break;
            case EContinueState.eSTATE_RESTART_OUT:                 _InitStateRestartOut();                         break;
            case EContinueState.eSTATE_RETIRE_IN:                   _InitStateRetireIn();                           break;
            case EContinueState.eSTATE_RETIRE:                      _InitStateRetire();                             break;
            case EContinueState.eSTATE_RETIRE_OUT:                  _InitStateRetireOut();                          break;

            case EContinueState.eSTATE_NEED_STONE_IN:               _InitStateNeedStoneIn();                        break;
            case EContinueState.eSTATE_NEED_STONE:                  _InitStateNeedStone();                          break;
            case EContinueState.eSTATE_NEED_STONE_OUT:              _InitStateNeedStoneOut();                       break;

            case EContinueState.eSTATE_SHOP_NETWORK_WAIT:           _InitStateShopNetworkWait();                    break;
            case EContinueState.eSTATE_SHOP_NETWORK_ERROR:          _InitStateShopNetworkError();                   break;

            case EContinueState.eSTATE_SHOP_IN:                     _InitStateShopIn();                             break;
            case EContinueState.eSTATE_SHOP:                        _InitStateShop();                               break;
            case EContinueState.eSTATE_SHOP_OUT:                    _InitStateShopOut();                            break;

            case EContinueState.eSTATE_BUY_CONFIRM:                 _InitStateBuyConfirm();                         break;

            case EContinueState.eSTATE_APPLE_MODE:                  _InitStateAppleMode();                          break;
            case EContinueState.eSTATE_APPLE_MODE_ERROR:            _InitStateAppleModeError();                     break;
            case EContinueState.eSTATE_APPLE_PRODUCT_LIST:          _InitStateAppleProductList();                   break;
            case EContinueState.eSTATE_APPLE_PRODUCT_ERROR:         _InitStateAppleProductError();                  break;
            case EContinueState.eSTATE_APPLE_BUY_PRODUCT:           _InitStateAppleBuyProduct();                    break;
            case EContinueState.eSTATE_APPLE_BUY_ERROR:             _InitStateAppleBuyError();                      break;

            case EContinueState.eSTATE_APPLE_BUY_TIME_OUT:          _InitStateAppleBuyTimeOut();                    break;

            case EContinueState.eSTATE_APPLE_CONSUME_PRODUCT:       _InitStateStoneAppleConsumeProduct();           break;
            case EContinueState.eSTATE_APPLE_CONSUME_ERROR:         _InitStateStoneAppleConsumeError();             break;
            
            case EContinueState.eSTATE_APPLE_RECEIPT_CONFIRM:       _InitStateAppleReceiptConfirm();                break;
            case EContinueState.eSTATE_APPLE_RECEIPT_ERROR:         _InitStateAppleReceiptError();                  break;

            case EContinueState.eSTATE_BUY_NETWORK_WAIT:            _InitStateBuyNetworkWait();                     break;
            case EContinueState.eSTATE_BUY_NETWORK_ERROR:           _InitStateBuyNetworkError();                    break;
            case EContinueState.eSTATE_BUY_RESULT_IN:               _InitStateBuyResultIn();                        break;
            case EContinueState.eSTATE_BUY_RESULT:                  _InitStateBuyResult();                          break;
            case EContinueState.eSTATE_BUY_RESULT_OUT:              _InitStateBuyResultOut();                       break;

            case EContinueState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT: _InitStateStoneCheckValidPayment();                break;
            case EContinueState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT_STATUS: _InitWaitPaymenyStatusCode();                break;
        }
    }

    // ステート終了
    private void _ExitState()
    {
        // Exit handlers destroy the windows their out states animated; a state without a case just
        // falls through to the reset below.
        switch( m_State ) {
            case EContinueState.eSTATE_TOP_IN:                      _ExitStateTopIn();                              break;
            case EContinueState.eSTATE_TOP:                         _ExitStateTop();                                break;
            case EContinueState.eSTATE_TOP_OUT:                     _ExitStateTopOut();                             break;
            case EContinueState.eSTATE_USE_STONE_CHECK:             _ExitStateUseStoneCheck();                      break;
            case EContinueState.eSTATE_USE_NETWORK_WAIT:            _ExitStateUseNetworkWait();                     break;
            case EContinueState.eSTATE_USE_NETWORK_ERROR:           _ExitStateUseNetworkError();                    break;
            case EContinueState.eSTATE_RESTART_IN:                  _ExitStateRestartIn();                          break;
            case EContinueState.eSTATE_RESTART:                     _ExitStateRestart();                            break;
            case EContinueState.eSTATE_RETIRE_IN:                   _ExitStateRetireIn();                           break;
            case EContinueState.eSTATE_RETIRE:                      _ExitStateRetire();                             break;
            case EContinueState.eSTATE_RETIRE_OUT:                  _ExitStateRetireOut();                          break;

            case EContinueState.eSTATE_RESTART_OUT:                 _ExitStateRestartOut();                         break;

            case EContinueState.eSTATE_NEED_STONE_IN:               _ExitStateNeedStoneIn();                        break;
            case EContinueState.eSTATE_NEED_STONE:                  _ExitStateNeedStone();                          break;
            case EContinueState.eSTATE_NEED_STONE_OUT:              _ExitStateNeedStoneOut();                       break;

            case EContinueState.eSTATE_SHOP_NETWORK_WAIT:           _ExitStateShopNetworkWait();                    break;
            case EContinueState.eSTATE_SHOP_NETWORK_ERROR:          _ExitStateShopNetworkError();                   break;

            case EContinueState.eSTATE_SHOP_IN:                     _ExitStateShopIn();                             break;
            case EContinueState.eSTATE_SHOP:                        _ExitStateShop();                               break;
            case EContinueState.eSTATE_SHOP_OUT:                    _ExitStateShopOut();                            break;

            case EContinueState.eSTATE_BUY_CONFIRM:                 _ExitStateBuyConfirm();                         break;

            case EContinueState.eSTATE_APPLE_MODE:                  _ExitStateAppleMode();                          break;
            case EContinueState.eSTATE_APPLE_MODE_ERROR:            _ExitStateAppleModeError();                     break;
            case EContinueState.eSTATE_APPLE_PRODUCT_LIST:          _ExitStateAppleProductList();                   break;
            case EContinueState.eSTATE_APPLE_PRODUCT_ERROR:         _ExitStateAppleProductError();                  break;
            case EContinueState.eSTATE_APPLE_BUY_PRODUCT:           _ExitStateAppleBuyProduct();                    break;
            case EContinueState.eSTATE_APPLE_BUY_ERROR:             _ExitStateAppleBuyError();                      break;
            
            case EContinueState.eSTATE_APPLE_BUY_TIME_OUT:          _ExitStateAppleBuyTimeOut();                    break;
           
            case EContinueState.eSTATE_APPLE_CONSUME_PRODUCT:       _ExitStateStoneAppleConsumeProduct();           break;
            case EContinueState.eSTATE_APPLE_CONSUME_ERROR:         _ExitStateStoneAppleConsumeError();             break;
            
            case EContinueState.eSTATE_APPLE_RECEIPT_CONFIRM:       _ExitStateAppleReceiptConfirm();                break;
            case EContinueState.eSTATE_APPLE_RECEIPT_ERROR:         _ExitStateAppleReceiptError();                  break;

            case EContinueState.eSTATE_BUY_NETWORK_WAIT:            _ExitStateBuyNetworkWait();                     break;
            case EContinueState.eSTATE_BUY_NETWORK_ERROR:           _ExitStateBuyNetworkError();                    break;
            case EContinueState.eSTATE_BUY_RESULT_IN:               _ExitStateBuyResutIn();                         break;
            case EContinueState.eSTATE_BUY_RESULT:                  _ExitStateBuyResult();                          break;
            case EContinueState.eSTATE_BUY_RESULT_OUT:              _ExitStateBuyResultOut();                       break;

            case EContinueState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT: _ExitStateStoneCheckValidPayment();               break;
            case EContinueState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT_STATUS: _ExitWaitPaymenyStatusCode();               break;

        }

        // Leaving eSTATE_NONE here lets _UpdateStateRestartOut close the flow by calling
        // _ExitState alone, with no new state started.
        m_State = EContinueState.eSTATE_NONE;
    }

	// ステート更新
    private void _UpdateState()
    {
        // eSTATE_NONE has no case, so once closed, Update only advances m_Time.
        switch( m_State ) {
            case EContinueState.eSTATE_TOP_IN:                      _UpdateStateTopIn();                            break;
            case EContinueState.eSTATE_TOP:                         _UpdateStateTop();                              break;
            case EContinueState.eSTATE_TOP_OUT:                     _UpdateStateTopOut();                           break;
            case EContinueState.eSTATE_USE_STONE_CHECK:             _UpdateStateUseStoneCheck();                    break;
            case EContinueState.eSTATE_USE_NETWORK_WAIT:            _UpdateStateUseNetworkWait();                   break;
            case EContinueState.eSTATE_USE_NETWORK_ERROR:           _UpdateStateUseNetworkError();                  break;
            case EContinueState.eSTATE_RESTART_IN:                  _UpdateStateRestartIn();                        break;
            case EContinueState.eSTATE_RESTART:                     _UpdateStateRestart();                          break;
            case EContinueState.eSTATE_RESTART_OUT:                 _UpdateStateRestartOut();                       break;
            case EContinueState.eSTATE_RETIRE_IN:                   _UpdateStateRetireIn();                         break;
            case EContinueState.eSTATE_RETIRE:                      _UpdateStateRetire();                           break;
            case EContinueState.eSTATE_RETIRE_OUT:                  _UpdateStateRetireOut();                        break;

            case EContinueState.eSTATE_NEED_STONE_IN:               _UpdateStateNeedStoneIn();                      break;
            case EContinueState.eSTATE_NEED_STONE:                  _UpdateStateNeedStone();                        break;
            case EContinueState.eSTATE_NEED_STONE_OUT:              _UpdateStateNeedStoneOut();                     break;

            case EContinueState.eSTATE_SHOP_NETWORK_WAIT:           _UpdateStateShopNetworkWait();                  break;
            case EContinueState.eSTATE_SHOP_NETWORK_ERROR:          _UpdateStateShopNetworkError();                 break;
            case EContinueState.eSTATE_SHOP_IN:                     _UpdateStateShopIn();                           break;
            case EContinueState.eSTATE_SHOP:                        _UpdateStateShop();                             break;
            case EContinueState.eSTATE_SHOP_OUT:                    _UpdateStateShopOut();                          break;

            case EContinueState.eSTATE_BUY_CONFIRM:                 _UpdateStateBuyConfirm();                       break;

            case EContinueState.eSTATE_APPLE_MODE:                  _UpdateStateAppleMode();                        break;
            case EContinueState.eSTATE_APPLE_MODE_ERROR:            _UpdateStateAppleModeError();                   break;
            case EContinueState.eSTATE_APPLE_PRODUCT_LIST:          _UpdateStateAppleProductList();                 break;
            case EContinueState.eSTATE_APPLE_PRODUCT_ERROR:         _UpdateStateAppleProductError();                break;
            case EContinueState.eSTATE_APPLE_BUY_PRODUCT:           _UpdateStateAppleBuyProduct();                  break;
            case EContinueState.eSTATE_APPLE_BUY_ERROR:             _UpdateStateAppleBuyError();                    break;
            
            case EContinueState.eSTATE_APPLE_BUY_TIME_OUT:          _UpdateStateAppleBuyTimeOut();                  break;
            
            case EContinueState.eSTATE_APPLE_CONSUME_PRODUCT:       _UpdateStateStoneAppleConsumeProduct();         break;
            case EContinueState.eSTATE_APPLE_CONSUME_ERROR:         _UpdateStateStoneAppleConsumeError();           break;
            
            case EContinueState.eSTATE_APPLE_RECEIPT_CONFIRM:       _UpdateStateAppleReceiptConfirm();              break;
            case EContinueState.eSTATE_APPLE_RECEIPT_ERROR:         _UpdateStateAppleReceiptError();                break;
            
            case EContinueState.eSTATE_BUY_NETWORK_WAIT:            _UpdateStateBuyNetworkWait();                   break;
            case EContinueState.eSTATE_BUY_NETWORK_ERROR:           _UpdateStateBuyNetworkError();                  break;
            case EContinueState.eSTATE_BUY_RESULT_IN:               _UpdateStateBuyResultIn();                      break;
            case EContinueState.eSTATE_BUY_RESULT:                  _UpdateStateBuyResult();                        break;
            case EContinueState.eSTATE_BUY_RESULT_OUT:              _UpdateStateBuyResultOut();                     break;
            case EContinueState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT: _UpdateStateStoneCheckValidPayment();             break;
            case EContinueState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT_STATUS: _UpdateWaitPaymenyStatusCode();              break;
            
        }

        // If the handler changed state, _InitState has just zeroed m_Time, so the new state starts
        // with this frame's delta already counted.
        m_Time += Time.deltaTime;
    }
    
    // ストア通信のタイムアウト判定
    private void _UpdateAppStoreRequest()
    {
        // After 15 seconds in APPLE_PRODUCT_LIST the product error alert opens, and after 15
        // seconds in APPLE_BUY_PRODUCT the timeout alert opens; at 60 frames per second that is
        // about 900 frames.
        if ( m_State == EContinueState.eSTATE_APPLE_PRODUCT_LIST ){
            if ( m_Time >= 15.0f ) {
                _ChangeState( EContinueState.eSTATE_APPLE_PRODUCT_ERROR );
            }
        }else if ( m_State == EContinueState.eSTATE_APPLE_BUY_PRODUCT ){
            if ( m_Time >= 15.0f ) {
                _ChangeState( EContinueState.eSTATE_APPLE_BUY_TIME_OUT );
            }
        }
    }
    
    // ステート初期化
    private void _InitStateTopIn()
    {
        // The black background is loaded on the first TOP_IN only and is reused when the flow
        // returns here from the shop, retire or error paths.
        if ( m_Bg == null ) {
            m_Bg = GameLoader.Instance().AssetLoadObject( PREFAB_PATH + "continue_back_black", m_PopupPanel, null );
        }
        // A fresh continue window is loaded on every entry; TopOut's exit handler destroys the
        // previous one.
        m_ContinueTop = GameLoader.Instance().AssetLoadObject( PREFAB_PATH + "continue_continue", m_PopupPanel, null );
        // アニメーション
        m_ContinueTop.animation.Play( MENU_IN_ANIM );

        PlayerData playerData = DataManager.Instance().playerData;
        int dia = playerData.dia;

        // The window shows the player's current dia count in its stone_num label.
        UILabel stone = m_ContinueTop.transform.Find( "stone_num" ).GetComponent<UILabel>();
        stone.text = dia.ToString();
    }

    // ステート終了
    private void _ExitStateTopIn() { }

	// ステート更新
    private void _UpdateStateTopIn()
    {
        // アニメーションが終了したら
        if ( !m_ContinueTop.animation.isPlaying ) {
            // ステート変更
            _ChangeState( EContinueState.eSTATE_TOP );
        }
    }

    // ステート初期化
    private void _InitStateTop() {}

    // ステート終了
    private void _ExitStateTop() {}

	// ステート更新
    private void _UpdateStateTop()
    {
        // Yes does not close the window itself; USE_STONE_CHECK decides on the next frame which
        // state follows the out animation.
        CommonButton yes = m_ContinueTop.transform.Find( "yes_btn" ).GetComponent<CommonButton>();
        if ( yes.isTap ) {
            yes.ResetTap();

            // 決定SE
            SoundCommon.PlaySound( "sound_sys_decide", false );

            _ChangeState( EContinueState.eSTATE_USE_STONE_CHECK );
            return;
        }

        CommonButton no = m_ContinueTop.transform.Find( "no_btn" ).GetComponent<CommonButton>();
        if ( no.isTap ) {
            no.ResetTap();

            // キャンセルSE
            SoundCommon.PlaySound( "sound_sys_cancel", false );

            // m_NextState is set after _ChangeState because TopOut's init does not read it;
            // _UpdateStateTopOut reads it on a later frame.
            _ChangeState( EContinueState.eSTATE_TOP_OUT );
            m_NextState = EContinueState.eSTATE_RETIRE_IN;
            return;
        }

    }

    // ステート初期化
    private void _InitStateTopOut()
    {
        // アニメーション
        m_ContinueTop.animation.Play( MENU_OUT_ANIM );
    }

	// ステート終了
    private void _ExitStateTopOut()
    {
        // Destroying here, in exit, means the window goes away whichever state follows TOP_OUT.
        Object.Destroy( m_ContinueTop );
        m_ContinueTop = null;
    }

	// ステート更新
    private void _UpdateStateTopOut()
    {
        // アニメーションが終了したら
        if ( !m_ContinueTop.animation.isPlaying ) {
            // ステート変更
            if ( m_NextState == EContinueState.eSTATE_NONE ) {
                m_NextState = EContinueState.eSTATE_RETIRE_IN;
            }

            // The argument is read before _ChangeState runs, and m_NextState is cleared afterwards
            // so a stale destination cannot leak into the next out state.
            _ChangeState( m_NextState );
            m_NextState = EContinueState.eSTATE_NONE;
        }
    }
	
    // ステート初期化
    private void _InitStateUseStoneCheck() {}

	// ステート更新
    private void _UpdateStateUseStoneCheck()
    {
        PlayerData playerData = DataManager.Instance().playerData;

        // Any positive dia goes to the continue request; zero or less goes to the need-stone
        // window. Example: dia 0 leads to TOP_OUT, then NEED_STONE_IN.
        if ( playerData.dia > 0 ) {
            _ChangeState( EContinueState.eSTATE_TOP_OUT );
            m_NextState = EContinueState.eSTATE_USE_NETWORK_WAIT;
        } else {
            _ChangeState( EContinueState.eSTATE_TOP_OUT );
            m_NextState = EContinueState.eSTATE_NEED_STONE_IN;
        }
        return;
    }

	// ステート終了
    private void _ExitStateUseStoneCheck() {}

    // ステート初期化
    private void _InitStateUseNetworkWait()
    {
        // [AppNetworkManager] クエストコンティニューAPIリクエスト
        int content_area_id = DataManager.Instance().questManager.questData.databaseArea.areaId;
        int content_area_quest_id = DataManager.Instance().questManager.questData.databaseStage.stageId;
        if (QuestData.IsNormalQuestArea(content_area_id)) {
            AppNetworkManager.Instance().RequestXmlQuestContinue(content_area_quest_id);
        } else {
            AppNetworkManager.Instance().RequestXmlEventQuestContinue(content_area_quest_id);
        }
    }

	// ステート更新
    private void _UpdateStateUseNetworkWait()
    {
        // [AppNetworkManager] 通信完了待ち
        if( AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_QUEST_CONTINUE )
         || AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_EVENT_QUEST_CONTINUE )) {
            if ( AppNetworkManager.Instance().nextSequenceOK )
            {
                // 結通成功したので、通信リザルト破棄
                AppNetworkManager.Instance().ResetValue();

                _ChangeState( EContinueState.eSTATE_RESTART_IN );
            }
            else if( AppNetworkManager.Instance().nextSequenceNG )
            {
                // 結通失敗したので、通信リザルト破棄
                AppNetworkManager.Instance().ResetValue();

                // エラーが出るのでリトライ可能
                m_NextState = EContinueState.eSTATE_TOP_IN;
                _ChangeState( EContinueState.eSTATE_USE_NETWORK_ERROR );
            }
        }
    }

	// ステート終了
    private void _ExitStateUseNetworkWait() {}

    // ステート初期化
    private void _InitStateUseNetworkError() {}

	// ステート更新
    private void _UpdateStateUseNetworkError()
    {
        // リトライ
        _ChangeState( m_NextState );
    }

	// ステート終了
    private void _ExitStateUseNetworkError()
    {
        m_NextState = EContinueState.eSTATE_NONE;
    }
	
    // ステート初期化
    private void _InitStateRestartIn()
    {
        // Shown after the continue request succeeds; it has only a yes button.
        m_RestartTop = GameLoader.Instance().AssetLoadObject( PREFAB_PATH + "continue_restart", m_PopupPanel, null );
        // アニメーション
        m_RestartTop.animation.Play( MENU_IN_ANIM );

        PlayerData playerData = DataManager.Instance().playerData;
        int dia = playerData.dia;

        UILabel stone = m_RestartTop.transform.Find( "stone_num" ).GetComponent<UILabel>();
        // Shows the dia count as it stands after the continue request.
        stone.text = dia.ToString();
    }

	// ステート終了
    private void _ExitStateRestartIn() { }

	// ステート更新
    private void _UpdateStateRestartIn()
    {
        // アニメーションが終了したら
        if ( !m_RestartTop.animation.isPlaying ) {
            // ステート変更
            _ChangeState( EContinueState.eSTATE_RESTART );
        }
    }

    // ステート初期化
    private void _InitStateRestart() {}

    // ステート終了
    private void _ExitStateRestart() {}

	// ステート更新
    private void _UpdateStateRestart()
    {
        CommonButton yes = m_RestartTop.transform.Find( "yes_btn" ).GetComponent<CommonButton>();
        if ( yes.isTap ) {
            yes.ResetTap();

            // 決定SE
            SoundCommon.PlaySound( "sound_sys_decide", false );
            
            // RESTART_OUT's init sets m_IsContinue, so the flag is true before the window closes.
            _ChangeState( EContinueState.eSTATE_RESTART_OUT );
        }
    }

	// ステート初期化
    private void _InitStateRestartOut()
    {
        // コンティニューやり直した
        m_IsContinue = true;
        
        // アニメーション
        m_RestartTop.animation.Play( MENU_OUT_ANIM );
    }

	// ステート終了
    private void _ExitStateRestartOut()
    {
        // Both the restart window and the shared background are destroyed here, so the next Open
        // loads a new background.
        Object.Destroy( m_RestartTop );
        m_RestartTop = null;
        Object.Destroy( m_Bg );
        m_Bg = null;

        BossDataManager bossDataManager = DataManager.Instance().bossDataManager;

        // コインオブジェクト取得
        GameObject coinsParent = GameObject.Find("coins");

        // 子オブジェクト配列にする
        if ( coinsParent.transform.childCount > 0 ) {
            // The children are copied first, so the loop below works on a fixed list while objects
            // are destroyed.
            Transform[] coins = new Transform[coinsParent.transform.childCount];
            for ( int i = 0; i < coins.Length; i++) {
                coins[i] = coinsParent.transform.GetChild(i);
            }

            // スカルコイン・スカルボムは爆破カウントをクリアして破棄する
            for ( int i = 0; i < coins.Length; i++ ) {
                // Each of the four drop types is matched by object name; for each, every boss
                // clears the blast count for that attack type and the drop's number, then the
                // object is destroyed.
                if ( coins[i].name == DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_SKULL] ) {
                    SkullCoin skullCoin = coins[i].GetComponent<SkullCoin>();
                    for ( int j = 0; j < bossDataManager.bossDataList.Count; ++j ) {
                        BossData bossData = bossDataManager.bossDataList[j];
                        bossData.ClearBlastCount( BossData.EAttackType.eATTACK_TYPE_COIN, skullCoin.dropNo );
                    }

                    Object.Destroy( coins[i].gameObject );

                } else if ( coins[i].name == DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_BOMB] ) {
                    SkullBomb skullBomb = coins[i].GetComponent<SkullBomb>();
                    for ( int j = 0; j < bossDataManager.bossDataList.Count; ++j ) {
                        BossData bossData = bossDataManager.bossDataList[j];
                        bossData.ClearBlastCount( BossData.EAttackType.eATTACK_TYPE_BOMB, skullBomb.dropNo );
                    }

                    Object.Destroy( coins[i].gameObject );

                } else if ( coins[i].name == DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_BIG_SKULL] ) {
                    SkullCoin skullCoin = coins[i].GetComponent<SkullCoin>();
                    for ( int j = 0; j < bossDataManager.bossDataList.Count; ++j ) {
                        BossData bossData = bossDataManager.bossDataList[j];
                        bossData.ClearBlastCount( BossData.EAttackType.eATTACK_TYPE_BIG_SKULL, skullCoin.dropNo );
                    }

                    Object.Destroy( coins[i].gameObject );

                } else if ( coins[i].name == DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_BIG_BOMB] ) {
                    SkullBomb skullBomb = coins[i].GetComponent<SkullBomb>();
                    for ( int j = 0; j < bossDataManager.bossDataList.Count; ++j ) {
                        BossData bossData = bossDataManager.bossDataList[j];
                        bossData.ClearBlastCount( BossData.EAttackType.eATTACK_TYPE_BIG_BOMB, skullBomb.dropNo );
                    }
                    Object.Destroy( coins[i].gameObject );
                } else {
                    // それ以外のオブジェクトは残す
                    continue;
                }
            }
        }

        // Every boss's attack number and bomb loop count are reset even when no coins were found.
        for ( int i = 0; i < bossDataManager.bossDataList.Count; ++i ) {
            BossData bossData = bossDataManager.bossDataList[i];
            bossData.ResetAttackNum();

            // 爆破ループのカウントをリセット
            bossData.ResetBombLoopCount();
        }
    }

	// ステート更新
    private void _UpdateStateRestartOut()
    {
        // アニメーションが終了したら
        if ( !m_RestartTop.animation.isPlaying ) {
            // ステート変更
            _ExitState();// 多少強引だけどステート変更の時に破棄処理走らせているので、これで
        }
    }

    // ステート初期化
    private void _InitStateRetireIn()
    {
        // Shown when the player declines the continue; it lists the stone count and the treasure
        // boxes collected so far.
        m_RetireTop = GameLoader.Instance().AssetLoadObject( PREFAB_PATH + "continue_retire", m_PopupPanel, null );
        // アニメーション
        m_RetireTop.animation.Play( MENU_IN_ANIM );

        QuestManager questManager = DataManager.Instance().questManager;
        PlayerData playerData = DataManager.Instance().playerData;
        int dia = playerData.dia;

        UILabel stone = m_RetireTop.transform.Find( "stone_num" ).GetComponent<UILabel>();
        stone.text = dia.ToString();

        // Box1's count sums getTreasureNum at 0, 4, 7 and 10 and box2's at 1, 5, 8 and 11, so the
        // array needs at least 12 entries.
        int getRookie = questManager.getTreasureNum[0] + questManager.getTreasureNum[4] + questManager.getTreasureNum[7] + questManager.getTreasureNum[10];
        int getMiddle = questManager.getTreasureNum[1] + questManager.getTreasureNum[5] + questManager.getTreasureNum[8] + questManager.getTreasureNum[11];

        // 宝箱の取得情報

        UILabel rookieText = m_RetireTop.transform.Find( "icon_box1_text" ).GetComponent<UILabel>();
        UILabel middleText = m_RetireTop.transform.Find( "icon_box2_text" ).GetComponent<UILabel>();

        rookieText.text = getRookie.ToString();
        middleText.text = getMiddle.ToString();

		// 警告文
		UILabel text1 = m_RetireTop.transform.Find( "text_main" ).GetComponent<UILabel>();
		text1.text = TextData.GetTextByID( 170004 );
    }

	// ステート終了
    private void _ExitStateRetireIn() { }

	// ステート更新
    private void _UpdateStateRetireIn()
    {
        // アニメーションが終了したら
        if ( !m_RetireTop.animation.isPlaying ) {
            // ステート変更
            _ChangeState( EContinueState.eSTATE_RETIRE );
        }
    }

    // ステート初期化
    private void _InitStateRetire() {}

    // ステート終了
    private void _ExitStateRetire() {}

	// ステート更新
    private void _UpdateStateRetire()
    {
        // ボタン取得
        CommonButton yes = m_RetireTop.transform.Find( "yes_btn" ).GetComponent<CommonButton>();
        // Yes leads to RETIRE_OUT with no destination, which ends the flow; no leads back to the
        // continue window.
        if ( yes.isTap ) {
            // タップじゃなくする
            yes.ResetTap();

            // 決定SE
            SoundCommon.PlaySound( "sound_sys_decide", false );

            // m_NextState is set after _ChangeState, which works because RetireOut's init only
            // starts the animation.
            _ChangeState( EContinueState.eSTATE_RETIRE_OUT );
            m_NextState = EContinueState.eSTATE_NONE;
        }

        // ボタン取得
        CommonButton no = m_RetireTop.transform.Find( "no_btn" ).GetComponent<CommonButton>();
        if ( no.isTap ) {
            // タップじゃなくする
            no.ResetTap();

            // キャンセルSE
            SoundCommon.PlaySound( "sound_sys_cancel", false );

            _ChangeState( EContinueState.eSTATE_RETIRE_OUT );
            m_NextState = EContinueState.eSTATE_TOP_IN;
        }
    }

	// ステート初期化
    private void _InitStateRetireOut()
    {
        // アニメーション
        m_RetireTop.animation.Play( MENU_OUT_ANIM );
    }

	// ステート終了
    private void _ExitStateRetireOut()
    {
        // Runs after _UpdateStateRetireOut has already passed m_NextState to _ChangeState, so
        // clearing it here does not change the destination.
        Object.Destroy( m_RetireTop );
        m_RetireTop = null;

        m_NextState = EContinueState.eSTATE_NONE;
    }

	// ステート更新
    private void _UpdateStateRetireOut()
    {
        // アニメーションが終了したら
        if ( !m_RetireTop.animation.isPlaying ) {
            // ステート変更
            _ChangeState( m_NextState );
        }
    }

	
    // ステート初期化
    private void _InitStateNeedStoneIn()
    {
        // Shown when dia is zero or less; its yes button leads to the stone shop.
        m_NeedStoneTop = GameLoader.Instance().AssetLoadObject( PREFAB_PATH + "continue_need_stamina", m_PopupPanel, null );
        // アニメーション
        m_NeedStoneTop.animation.Play( MENU_IN_ANIM );

		GameObject posObj = m_NeedStoneTop;
		// MenuUtility.SetText finds the label by a path built from the loaded object's name, so
		// the label sits under that object.
		MenuUtility.SetText( posObj.name + "/text_main", TextData.GetTextByID( TEXT_ID_GO_STONE_SHOP ), null );

        PlayerData playerData = DataManager.Instance().playerData;
        int dia = playerData.dia;

        UILabel stone = m_NeedStoneTop.transform.Find( "stone_num" ).GetComponent<UILabel>();
        stone.text = dia.ToString();
    }

	// ステート終了
    private void _ExitStateNeedStoneIn() { }

	// ステート更新
    private void _UpdateStateNeedStoneIn()
    {
        // アニメーションが終了したら
        if ( !m_NeedStoneTop.animation.isPlaying ) {
            // ステート変更
            _ChangeState( EContinueState.eSTATE_NEED_STONE );
        }

    }

    // ステート初期化
    private void _InitStateNeedStone() {}

    // ステート終了
    private void _ExitStateNeedStone() {}

	// ステート更新
    private void _UpdateStateNeedStone()
    {
        // ボタン取得
        CommonButton yes = m_NeedStoneTop.transform.Find( "yes_btn" ).GetComponent<CommonButton>();
        // The window has only a yes button, so the player always goes on to the shop from here.
        if ( yes.isTap ) {
            // タップじゃなくする
            yes.ResetTap();

            // 決定SE
            SoundCommon.PlaySound( "sound_sys_decide", false );

            _ChangeState( EContinueState.eSTATE_NEED_STONE_OUT );
        }
    }

	// ステート初期化
    private void _InitStateNeedStoneOut()
    {
        // アニメーション
        m_NeedStoneTop.animation.Play( MENU_OUT_ANIM );
    }

	// ステート終了
    private void _ExitStateNeedStoneOut()
    {
        Object.Destroy( m_NeedStoneTop );
        m_NeedStoneTop = null;
    }

	// ステート更新
    private void _UpdateStateNeedStoneOut()
    {
        // アニメーションが終了したら
        if ( !m_NeedStoneTop.animation.isPlaying ) {
            // With no stone shop info the shop list is requested first; otherwise the shop opens
            // with the rows already held. SHOP_IN loops over m_MStoneShopInfo, so it must be
            // non-null when the shop opens.
            if ( m_MStoneShopInfo == null ) {
                _ChangeState( EContinueState.eSTATE_SHOP_NETWORK_WAIT );
            } else {
                _ChangeState( EContinueState.eSTATE_SHOP_IN );
            }
        }
    }

    // ステート初期化
    private void _InitStateShopNetworkWait()
    {
        // The call type is set before the request.
        AppNetworkManager.Instance().shopCallType = AppNetworkManager.EShopCallType.eSHOP_CALL_TYPE_CONTINUE;
        AppNetworkManager.Instance().RequestXmlShopList();
    }

	// ステート終了
    private void _ExitStateShopNetworkWait() { }

	// ステート更新
    private void _UpdateStateShopNetworkWait()
    {
        AppNetworkManager networkManager = AppNetworkManager.Instance();

        // OK opens the shop; NG goes to SHOP_NETWORK_ERROR, which returns to the continue window
        // on the next frame.
        if ( networkManager.IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_SHOP_LIST ) ) {
            if ( networkManager.nextSequenceOK ) {
                networkManager.ResetValue();
                _ChangeState( EContinueState.eSTATE_SHOP_IN );
            } else if ( networkManager.nextSequenceNG ) {
                networkManager.ResetValue();
                _ChangeState( EContinueState.eSTATE_SHOP_NETWORK_ERROR );
            }
        }
    }

    // ステート初期化
    private void _InitStateShopNetworkError() { }

	// ステート終了
    private void _ExitStateShopNetworkError() { }

	// ステート更新
    private void _UpdateStateShopNetworkError()
    {
        _ChangeState( EContinueState.eSTATE_TOP_IN );
    }

    // ステート初期化
    private void _InitStateShopIn()
    {
        // Three animations start, but only shop_inner's is checked to decide when the shop is
        // ready.
        m_ShopTop = GameLoader.Instance().AssetLoadObject( PREFAB_PATH + "continue_stoneshop", m_PopupPanel, null );
        // アニメーション
        m_ShopTop.transform.Find( "shop_inner" ).animation.Play( MENU_IN_ANIM );
        m_ShopTop.transform.Find( "header_a" ).animation.Play( "result_header_in" );
        m_ShopTop.transform.Find( "footer_a" ).animation.Play( "result_footer_in" );
        
        // 必要数に応じてナビのセリフを変更
        if ( m_NavigaterItemTextID > 0 ) {
            // The label is found at a fixed path inside the shop prefab.
            UILabel serifText = m_ShopTop.transform.Find( "shop_inner/scroll_panel/origa_table/serif_text" ).GetComponent<UILabel>();
            serifText.text = TextData.GetTextByID( m_NavigaterMStoneTextID );
        }

        // Row 0 reuses the prefab's table_00, and later rows are cloned from it with two-digit
        // names; row 3 becomes "table_03", the same name _UpdateStateShop looks up.
        UIGrid grid = m_ShopTop.transform.Find( "shop_inner/scroll_panel/scroll_grid" ).GetComponent<UIGrid>();
        Transform table00 = grid.transform.Find( "table_00" );
        for ( int shopNo = 0; shopNo < m_MStoneShopInfo.Length; ++shopNo ) {
            Transform tableObj = null;
            // 1つ目はそのまま使い、2つ目以降はコピーする
            if ( shopNo == 0 ) {
                tableObj = table00;
            } else {
                GameLoader gameLoader = GameLoader.Instance();
                GameObject obj = gameLoader.LoadObject( table00.gameObject, grid.transform, "table_" + shopNo.ToString( "D2" ) );
                tableObj = obj.transform;
            }

            // 3つ目以降は規模表示を変更
            if (shopNo >= 2) {
                UILabel scaleText = tableObj.Find( "text_scale" ).GetComponent<UILabel>();
                scaleText.text = TextData.GetTextByID( TEXT_ID_SCALE + shopNo );
            }

            // 文字を入れて終了
            UILabel titleText = tableObj.Find( "text_title" ).GetComponent<UILabel>();
            titleText.text = TextData.GetTextByID( m_MStoneShopInfo[shopNo].titleTextID );
            UILabel priceText = tableObj.Find( "text_price" ).GetComponent<UILabel>();
            // The price label is text 140006, then TEXT_ID_COST2's text, then the row's cost
            // number.
            priceText.text = TextData.GetTextByID( 140006 ) + TextData.GetTextByID( TEXT_ID_COST2 ) + m_MStoneShopInfo[shopNo].cost;
        }

        // Reposition lays out the cloned rows in the grid.
        grid.Reposition();

        // Filling the header now keeps it from showing prefab values for the first frame.
        _UpdateStatus();
    }

    // ステート終了
    private void _ExitStateShopIn() { }

	// ステート更新
    private void _UpdateStateShopIn()
    {
        _UpdateStatus();

        // アニメーションが終了したら
        if ( !m_ShopTop.transform.Find( "shop_inner" ).animation.isPlaying ) {
            // ステート変更
            _ChangeState( EContinueState.eSTATE_SHOP );
        }
    }

    // ステート初期化
    private void _InitStateShop()
    {
        // The camera mask turns on when the shop becomes interactive; APPLE_MODE turns it off
        // again.
        CameraMask.Instance().CameraMaskAllOn();
    }

	// ステート終了
    private void _ExitStateShop() { }

	// ステート更新
    private void _UpdateStateShop()
    {
        _UpdateStatus();

        CommonButton back = m_ShopTop.transform.Find( "shop_inner/back_btn" ).GetComponent<CommonButton>();
        // The on-screen back button and the device back key both return to the continue window
        // through SHOP_OUT.
        if ( back.isTap || Utility.PushBackButton() ) {
            back.ResetTap();

            // キャンセルSE
            SoundCommon.PlaySound( "sound_sys_cancel", false );

            m_NextState = EContinueState.eSTATE_TOP_IN;
            _ChangeState( EContinueState.eSTATE_SHOP_OUT );
            return;
        }

        // Rows are found by name each frame, so their names must match the "table_" + D2 pattern
        // used in SHOP_IN.
        Transform grid = m_ShopTop.transform.Find( "shop_inner/scroll_panel/scroll_grid" );
        for ( int shopNo = 0; shopNo < m_MStoneShopInfo.Length; ++shopNo ) {
            Transform tableObj = grid.Find( "table_" + shopNo.ToString( "D2" ) );
            CommonButton buyBtn = tableObj.Find( "buy_btn" ).GetComponent<CommonButton>();
            Transform tT = tableObj.FindChild( "text_title" );
            UILabel productName = null;
            if( tT ) productName = tT.GetComponent<UILabel>();

            if ( buyBtn.isTap ) {
                buyBtn.ResetTap();

                // 決定SE
                SoundCommon.PlaySound( "sound_sys_decide", false );

                // 未完了のレシートが残っている時は決済処理を飛ばして、レシート確認処理を実行
                if ( StoneReceiptManager.Instance().IsStockStoneReceipt() )
                {
                    StoneReceipt stoneReceipt = StoneReceiptManager.Instance().GetStockStoneReceipt(null);
                    if (stoneReceipt != null)
                    {
                        int stoneReceiptNumber = CommonDefine.PRODUCT_STONE_NUM[(int) stoneReceipt.stoneType];
                        // 石ラインップに石レシートの石の数と同じ石ラインナップがあるかチェック
                        for (int i = 0; i < m_MStoneShopInfo.Length; ++i)
                        {
                            if (m_MStoneShopInfo[i].setNum == stoneReceiptNumber)
                            {
                                m_BuySelectIndex = i;
                            }
                        }

                        AppNetworkManager.Instance().appleProductReceipt = stoneReceipt.base64Receipt;

                        m_NextState = EContinueState.eSTATE_APPLE_RECEIPT_CONFIRM;
                        _ChangeState( EContinueState.eSTATE_SHOP_OUT );
                    }
                }
                else
                {
                    // The normal path records the tapped row and goes through BUY_CONFIRM to the
                    // server order.
                    if (productName != null)
                    {
                        m_productName = productName.text;//UI文字列取得
                    }

                    m_BuySelectIndex = shopNo;
                    m_NextState = EContinueState.eSTATE_BUY_CONFIRM;
                    _ChangeState( EContinueState.eSTATE_SHOP_OUT );
                }
                // Returning here handles only the first tapped row each frame, even when a stored
                // receipt was null and nothing changed.
                return;
            }
        }
    }

    // ステート初期化
    private void _InitStateShopOut()
    {
        // アニメーション
        m_ShopTop.transform.Find( "shop_inner" ).animation.Play( MENU_OUT_ANIM );
        m_ShopTop.transform.Find( "header_a" ).animation.Play( "result_header_out" );
        m_ShopTop.transform.Find( "footer_a" ).animation.Play( "result_footer_out" );
    }

	// ステート終了
    private void _ExitStateShopOut()
    {
        // _UpdateStateShopOut has already passed m_NextState to _ChangeState, so clearing it here
        // leaves the destination as chosen.
        m_NextState = EContinueState.eSTATE_NONE;
        Object.Destroy( m_ShopTop );
        m_ShopTop = null;
    }

	// ステート更新
    private void _UpdateStateShopOut()
    {
        _UpdateStatus();

        // アニメーションが終了したら
        if( !m_ShopTop.transform.Find( "shop_inner" ).animation.isPlaying ) {
            // The destination is TOP_IN from back, BUY_CONFIRM from a normal tap, or
            // APPLE_RECEIPT_CONFIRM from a stored receipt.
            _ChangeState( m_NextState );
        }
    }

    // ステート初期化
    private void _InitStateBuyConfirm() {}

	// ステート終了
    private void _ExitStateBuyConfirm() {}

	// ステート更新
    private void _UpdateStateBuyConfirm()
    {
		// BUY_CONFIRM shows nothing and moves to the server order on its first update.
		_ChangeState( EContinueState.eSTATE_BUY_NETWORK_WAIT );
    }

    // ステート初期化
    private void _InitStateAppleMode()
    {
        // Shows the activity view and turns the camera mask off before the payment capability
        // check.
        AppNetworkManager.Instance().etcetera.ShowActive();
        CameraMask.Instance().CameraMaskAllOff();
    }

	// ステート更新
    private void _UpdateStateAppleMode()
    {
        // storekit.CanMakePayments decides between the purchase state and the mode error alert.
        if ( AppNetworkManager.Instance().storekit.CanMakePayments() )
        {
            _ChangeState( EContinueState.eSTATE_APPLE_BUY_PRODUCT );
        }
        else
        {
            _ChangeState( EContinueState.eSTATE_APPLE_MODE_ERROR );
        }
    }

	// ステート終了
    private void _ExitStateAppleMode() {}

    // ステート初期化
    private void _InitStateAppleModeError()
    {
        string[] args = new string[1];
        args[0] = "OK";
        
        // Shows one OK button; the click callback is added on each entry into this state and acts
        // only while the state is still APPLE_MODE_ERROR.
        AppNetworkManager.Instance().etcetera.ShowAlertWithTitleMessageAndButtons( TextData.GetTextByID( TEXT_ID_APPLE_MODE_TITLE ), TextData.GetTextByID( TEXT_ID_APPLE_MODE_INFO ), args );
        
        EtceteraAndroidManager.alertButtonClickedEvent += _CallBackClickAppleModeCheckButton;

    }

	// ステート更新
    private void _UpdateStateAppleModeError() {}

	// ステート終了
    private void _ExitStateAppleModeError(){ }
    
    private void _CallBackClickAppleModeCheckButton( string clickText )
    {
        // The click leads back to the shop, whose init loads a new shop window.
        if( m_State == EContinueState.eSTATE_APPLE_MODE_ERROR ){
            _ChangeState( EContinueState.eSTATE_SHOP_IN );
        }
    }


    // ステート初期化
    private void _InitStateAppleProductList()
    {
        AppNetworkManager.Instance().etcetera.ShowActive();

        // Requests data for every ID in PRODUCT_ID_STONES; this state's update does nothing, and
        // _UpdateAppStoreRequest switches to the product error alert after 15 seconds.
        AppNetworkManager.Instance().storekit.RequestProductData( CommonDefine.PRODUCT_ID_STONES );
    }

    // ステート更新
    private void _UpdateStateAppleProductList()
    {
    }

    // ステート終了
    private void _ExitStateAppleProductList(){}
    
    private void _InitStateAppleProductError()
     {
        string[] args = new string[1];
        args[0] = "OK";
        AppNetworkManager.Instance().etcetera.ShowAlertWithTitleMessageAndButtons( TextData.GetTextByID( TEXT_ID_APPLE_PRODUCT_TITLE ), TextData.GetTextByID( TEXT_ID_APPLE_PRODUCT_INFO ), args );
        
        // The callback added here removes itself once it acts.
        EtceteraAndroidManager.alertButtonClickedEvent += _CallBackClickListError;
     }
     
    // ステート更新
    private void _UpdateStateAppleProductError() { }
   
   // ステート終了
    private void _ExitStateAppleProductError() { }
      

    private void _CallBackClickListError( string clickText )
    {
        if( m_State == EContinueState.eSTATE_APPLE_PRODUCT_ERROR ){
            // The handler removes itself before leaving, so later alert clicks do not reach it.
            EtceteraAndroidManager.alertButtonClickedEvent -= _CallBackClickListError;

            _ChangeState( EContinueState.eSTATE_SHOP_IN );
        }
    }


    // ステート初期化
    private void _InitStateAppleBuyProduct()
    {
        // Buys one unit of the product at m_BuySelectIndex, so PRODUCT_ID_STONES must be ordered
        // like m_MStoneShopInfo. The GoogleIAB purchase callbacks or the 15 second timeout move on
        // from here.
        AppNetworkManager.Instance().storekit.PurchaseProduct( CommonDefine.PRODUCT_ID_STONES[m_BuySelectIndex], 1 );
        AppNetworkManager.Instance().etcetera.ShowActive();
    }

    // ステート更新
    private void _UpdateStateAppleBuyProduct() { }

    // ステート終了
    private void _ExitStateAppleBuyProduct() { }


    // ステート初期化
    private void _InitStateAppleBuyError() { }

    // ステート更新
    private void _UpdateStateAppleBuyError()
    {
        // Entered after the purchase failure alert is clicked; it returns to the shop on its first
        // update.
        _ChangeState( EContinueState.eSTATE_SHOP_IN );
    }
    
    // ステート終了
    private void _ExitStateAppleBuyError() { }
        
        
        
  
    private void _InitStateAppleBuyTimeOut()
    {
        string[] args = new string[1];
        args[0] = "OK";
        // Shows the purchase timeout alert with a single OK button.
        AppNetworkManager.Instance().etcetera.ShowAlertWithTitleMessageAndButtons( TextData.GetTextByID( TEXT_ID_APPLE_MATTER_TITLE ), TextData.GetTextByID( TEXT_ID_APPLE_BUY_TIME_OUT ), args );
    }
    
    // ステート更新
    private void _UpdateStateAppleBuyTimeOut() { }
   
   // ステート終了
    private void _ExitStateAppleBuyTimeOut() { }
      

    /// <summary>
    /// Reopens the shop when an alert click arrives while the timeout alert state is active.
    /// </summary>
    private void _CallBackClickPurchaseTimeOut( string clickText )
    {
        if( m_State == EContinueState.eSTATE_APPLE_BUY_TIME_OUT ){
            _ChangeState( EContinueState.eSTATE_SHOP_IN );
        }
    }
    
    // ステート初期化
    private void _InitStateStoneAppleConsumeProduct()
    {
        // Consumes the product bought at m_BuySelectIndex; the consume callbacks decide whether
        // the receipt is sent.
        AppNetworkManager.Instance().storekit.ConsumeProduct( CommonDefine.PRODUCT_ID_STONES[m_BuySelectIndex] );
        AppNetworkManager.Instance().etcetera.ShowActive();
    }

	// ステート更新
    private void _UpdateStateStoneAppleConsumeProduct() { }

	// ステート終了
    private void _ExitStateStoneAppleConsumeProduct() { }

    // ステート初期化
    private void _InitStateStoneAppleConsumeError() {}

	// ステート更新
    private void _UpdateStateStoneAppleConsumeError()
    {
        // Entered after the consume failure alert is clicked; it returns to the shop on its first
        // update.
        _ChangeState( EContinueState.eSTATE_SHOP_IN );
    }

	// ステート終了
    private void _ExitStateStoneAppleConsumeError() {}

    // ステート初期化
    private void _InitStateAppleReceiptConfirm()
    {
        // Sends the selected row's goodsID together with the stored receipt, whether that came
        // from a stored receipt or from a consume callback.
        int goodsID = m_MStoneShopInfo[m_BuySelectIndex].goodsID;
        AppNetworkManager.Instance().RequestXmlShopBuyMStone( goodsID, AppNetworkManager.Instance().appleProductReceipt );
    }

	// ステート更新
    private void _UpdateStateAppleReceiptConfirm()
    {        
        // OK opens the purchase result window; NG goes to RECEIPT_ERROR, which returns to the shop
        // on the next frame.
        if ( AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_SHOP_BUY_MSTONE ) ) {
            if ( AppNetworkManager.Instance().nextSequenceOK ) {

            AppNetworkManager.Instance().ResetValue();
            
                _ChangeState( EContinueState.eSTATE_BUY_RESULT_IN );
            } else if ( AppNetworkManager.Instance().nextSequenceNG ) {
                // 通信リザルト破棄
                AppNetworkManager.Instance().ResetValue();
                
                _ChangeState( EContinueState.eSTATE_APPLE_RECEIPT_ERROR );
            }
        }

    }

	// ステート終了
    private void _ExitStateAppleReceiptConfirm() { }


    // ステート初期化
    private void _InitStateAppleReceiptError() { }

	// ステート更新
    private void _UpdateStateAppleReceiptError()
    {
        // Reopens the shop, whose init reloads the window and rows.
        _ChangeState( EContinueState.eSTATE_SHOP_IN );
    }

	// ステート終了
    private void _ExitStateAppleReceiptError() { }

    // ステート初期化
    private void _InitWaitPaymenyStatusCode() { }
    // ステート更新
    private void _UpdateWaitPaymenyStatusCode() { 
        // Waits until PlatformsUnity reports a payment state code; "-1" opens the result window
        // and any other code goes to the server validation request. The code is reset after the
        // change so it is not read twice.
        if (PlatformsUnity.Instance.IsPaymentStateCode()) {
            if (PlatformsUnity.Instance.paymentStateCode == "-1") {
                _ChangeState(EContinueState.eSTATE_BUY_RESULT_IN);
                PlatformsUnity.Instance.ResetPaymentStateCode();
            }else {
                _ChangeState(EContinueState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT);
                PlatformsUnity.Instance.ResetPaymentStateCode();
            }
        }
    }
    // ステート終了
    private void _ExitWaitPaymenyStatusCode() { }
    // ステート初期化
    private void _InitStateBuyNetworkWait() {
        // Orders the selected goods by goodsID and cost; the payment code is reset so a code left
        // from an earlier purchase is not read in the status wait.
        AppNetworkManager.Instance().RequestXmlBuyDiaPlatforms( m_MStoneShopInfo[m_BuySelectIndex].goodsID, m_MStoneShopInfo[m_BuySelectIndex].cost.ToString() );
        PlatformsUnity.Instance.ResetPaymentStateCode();
    }

	// ステート更新
    private void _UpdateStateBuyNetworkWait() {

        if ( AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_BUYDIA_PLATFORMS ) ) {
            if ( AppNetworkManager.Instance().nextSequenceOK ) {

                AppNetworkManager.Instance().ResetValue();
                // On OK, the checkout starts with the order number returned by the server and the
                // selected row's index, goodsID, cost and setNum, then the status wait begins.
                PlatformsUnity.Instance.CheckOut(PlatformsUnity.Instance.orderNumer, m_BuySelectIndex, m_MStoneShopInfo[m_BuySelectIndex].goodsID, m_MStoneShopInfo[m_BuySelectIndex].cost,m_MStoneShopInfo[m_BuySelectIndex].setNum);
                _ChangeState( EContinueState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT_STATUS );

            } else if ( AppNetworkManager.Instance().nextSequenceNG ) {
                // 通信リザルト破棄
                AppNetworkManager.Instance().ResetValue();
                
                // BUY_NETWORK_ERROR reopens the shop on its next update.
                _ChangeState( EContinueState.eSTATE_BUY_NETWORK_ERROR );
            }
        }
    }

	// ステート終了
    private void _ExitStateBuyNetworkWait() {}
    // ステート初期化
    private void _InitStateStoneCheckValidPayment() {
        // Asks the server to validate the current order number and reports the order, goodsID and
        // cost to TalkingDataManager.
        AppNetworkManager.Instance().RequestXmlCheckValidPaymentPlatforms(PlatformsUnity.Instance.orderNumer);
        Debug.Log("AAAAAAPusherContinue---PlatformsUnity.Instance.orderNumer=" + PlatformsUnity.Instance.orderNumer);
        TalkingDataManager.Get.OnBuyMstone(PlatformsUnity.Instance.orderNumer, m_MStoneShopInfo[m_BuySelectIndex].goodsID.ToString(), m_MStoneShopInfo[m_BuySelectIndex].cost, 0);
    }

    // ステート更新
    private void _UpdateStateStoneCheckValidPayment() {
        // OK opens the purchase result window; NG goes to BUY_NETWORK_ERROR, which reopens the
        // shop.
        if (AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_VALIDPAYMENT_PLATFORMS)) {
            if (AppNetworkManager.Instance().nextSequenceOK) {

                AppNetworkManager.Instance().ResetValue();

                _ChangeState(EContinueState.eSTATE_BUY_RESULT_IN);

            } else if (AppNetworkManager.Instance().nextSequenceNG) {
                // 通信リザルト破棄
                AppNetworkManager.Instance().ResetValue();

                _ChangeState(EContinueState.eSTATE_BUY_NETWORK_ERROR);
            }
        }
    }

    // ステート終了
    private void _ExitStateStoneCheckValidPayment() { }

    // ステート初期化
    private void _InitStateBuyNetworkError() { }

	// ステート更新
    private void _UpdateStateBuyNetworkError()
    {
        _ChangeState( EContinueState.eSTATE_SHOP_IN );
    }

	// ステート終了
    private void _ExitStateBuyNetworkError()
    {
    }

    // ステート初期化
    private void _InitStateBuyResultIn()
    {
        // The result window shows dia from playerData and a message built from the stone name
        // text, the row's setNum, the count text and the bought text; a row with setNum 60 puts
        // "60" between the first two texts.
        PlayerData playerData = DataManager.Instance().playerData;

        m_ShopBuyResultTop = GameLoader.Instance().AssetLoadObject( PREFAB_PATH + "continue_confirm", m_PopupPanel, null );
        // アニメーション
        m_ShopBuyResultTop.animation.Play( MENU_IN_ANIM );

        UILabel stone = m_ShopBuyResultTop.transform.Find( "stone_num" ).GetComponent<UILabel>();
        stone.text = playerData.dia.ToString();

        UILabel text = m_ShopBuyResultTop.transform.Find( "text_main" ).GetComponent<UILabel>();
        text.text = TextData.GetTextByID( TEXT_ID_STONE_NAME ) + m_MStoneShopInfo[m_BuySelectIndex].setNum.ToString() + TextData.GetTextByID( TEXT_ID_ITEM_COUNT ) + TextData.GetTextByID( TEXT_ID_BOUGHT );

        UILabel textAlert = m_ShopBuyResultTop.transform.Find( "text_alert" ).GetComponent<UILabel>();
        textAlert.text = TextData.GetTextByID( TEXT_ID_ITEM_USE_ALERT );

        // Send LTV (515)
        Utility.FoxPluginSendLtv(515);
    }

    // ステート終了
    private void _ExitStateBuyResutIn() { }

	// ステート更新
    private void _UpdateStateBuyResultIn()
    {
        // アニメーションが終了したら
        if ( !m_ShopBuyResultTop.animation.isPlaying ) {
            // A PaymentResult of -2 plays the out animation and asks the server to validate the
            // order again; any other value waits for the yes button.
            if (AppNetworkManager.Instance().PaymentResult == -2)
            {
                m_ShopBuyResultTop.animation.Play(MENU_OUT_ANIM);
                _ChangeState( EContinueState.eSTATE_INIT_IPAY_CHECK_VALID_PAYMENT );
            }
            else
            {
                _ChangeState(EContinueState.eSTATE_BUY_RESULT);
            }
        }
    }
    
	// ステート初期化
    private void _InitStateBuyResult() 
    {
        // The camera mask turns on while the result window waits for a tap.
        CameraMask.Instance().CameraMaskAllOn();
    }

	// ステート終了
    private void _ExitStateBuyResult() { }
    
	// ステート更新
    private void _UpdateStateBuyResult()
    {
        CommonButton yes = m_ShopBuyResultTop.transform.Find( "yes_btn" ).GetComponent<CommonButton>();
        if ( yes.isTap ) {
            // タップ終了
            yes.ResetTap();

            // 決定SE
            SoundCommon.PlaySound( "sound_sys_decide", false );

            // The out animation runs in BUY_RESULT_OUT, which then returns to the continue window.
            _ChangeState( EContinueState.eSTATE_BUY_RESULT_OUT );
        }
    }

    // ステート初期化
    private void _InitStateBuyResultOut()
    {
        // アニメーション
        m_ShopBuyResultTop.animation.Play( MENU_OUT_ANIM );
    }

    // ステート終了
    private void _ExitStateBuyResultOut()
    {
    }

    // ステート更新
    private void _UpdateStateBuyResultOut()
    {
        // アニメーションが終了したら
        if ( !m_ShopBuyResultTop.animation.isPlaying ) {
            // Back in TOP_IN, the stone count is read again, so a yes tap can now take the
            // continue path.
            _ChangeState( EContinueState.eSTATE_TOP_IN );
        }
    }

	//------------- GoogleIAB

	private void _ContinueShop_CallBackBillingSupported()
	{
		// 決まりコードみたいなもの
		GoogleIAB.enableLogging( false );
		// Turns off plugin logging and turns on automatic signature checks once billing is
		// reported as supported.
		GoogleIAB.setAutoVerifySignatures( true );
	}

	private void _ContinueShop_CallBackBillingNotSupported( string error )
	{
	}

	/// <summary>
	/// Acts only during APPLE_BUY_PRODUCT; a successful purchase is consumed next.
	/// </summary>
	private void _ContinueShop_CallBackPurchaseSucceeded( GooglePurchase purchase )
	{
		if( m_State == EContinueState.eSTATE_APPLE_BUY_PRODUCT ){
			_ChangeState( EContinueState.eSTATE_APPLE_CONSUME_PRODUCT );
		}
	}

	/// <summary>
	/// Shows the error string from the purchase callback in an alert and waits for its button
	/// before leaving APPLE_BUY_PRODUCT.
	/// </summary>
	private void _ContinueShop_CallBackPurchaseFailed( string error )
	{
		if( m_State == EContinueState.eSTATE_APPLE_BUY_PRODUCT ){
			string[] buttons = new string[1];
			buttons[0] = "OK";
			AppNetworkManager.Instance().etcetera.ShowAlertWithTitleMessageAndButtons( TextData.GetTextByID( TEXT_ID_APPLE_MATTER_TITLE ), error, buttons );
			
			EtceteraAndroidManager.alertButtonClickedEvent += _CallBackClickPurchaseFailed;
		}
	}

	/// <summary>
	/// The signature and original JSON are stored before the state check, so these fields change
	/// even when the event comes in another state; in CONSUME_PRODUCT the receipt is then sent for
	/// confirmation.
	/// </summary>
	private void _ContinueShop_CallBackConsumePurchaseSucceeded( GooglePurchase purchase )
	{
		AppNetworkManager.Instance().appleProductReceipt = purchase.signature;
		AppNetworkManager.Instance().appleProductJson = purchase.originalJson;

		if( m_State == EContinueState.eSTATE_APPLE_CONSUME_PRODUCT ){
			_ChangeState( EContinueState.eSTATE_APPLE_RECEIPT_CONFIRM );
		}
	}

	/// <summary>
	/// Shows the consume error string in an alert; its button leads to CONSUME_ERROR and from there
	/// back to the shop.
	/// </summary>
	private void _ContinueShop_CallBackConsumePurchaseFailed( string error )
	{
		if( m_State == EContinueState.eSTATE_APPLE_CONSUME_PRODUCT ){
			string[] buttons = new string[1];
			buttons[0] = "OK";
			AppNetworkManager.Instance().etcetera.ShowAlertWithTitleMessageAndButtons( TextData.GetTextByID( TEXT_ID_APPLE_MATTER_TITLE ), error, buttons );
			
			EtceteraAndroidManager.alertButtonClickedEvent += _CallBackClickConsumeFailed;
		}
	}

    /// <summary>
    /// The state check keeps a late click from acting after the purchase state has ended, and the
    /// handler removes itself before the change.
    /// </summary>
    private void _CallBackClickPurchaseFailed( string clickText )
	{
		if( m_State == EContinueState.eSTATE_APPLE_BUY_PRODUCT ){
			EtceteraAndroidManager.alertButtonClickedEvent -= _CallBackClickPurchaseFailed;
			_ChangeState( EContinueState.eSTATE_APPLE_BUY_ERROR );
		}
    }
    
    /// <summary>
    /// The handler removes itself and moves to CONSUME_ERROR only while the consume state is still
    /// active.
    /// </summary>
    private void _CallBackClickConsumeFailed( string clickText )
	{
		if( m_State == EContinueState.eSTATE_APPLE_CONSUME_PRODUCT ){
			EtceteraAndroidManager.alertButtonClickedEvent -= _CallBackClickConsumeFailed;
			_ChangeState( EContinueState.eSTATE_APPLE_CONSUME_ERROR );
		}
    }
}
