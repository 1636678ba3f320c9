/*
 * Runs the gacha menu page as a state machine that Update steps once per frame. Every transition
 * goes through _ChangeState, which runs the old state's exit handler, records the old state in
 * m_OldState and then runs the new state's init handler. PlayIn keeps the requested state in
 * m_NextState and first enters NETWORK_WAIT, which requests the gacha list and on success moves to
 * that stored state, such as GACHA_IN, where the draw tables are built from m_GachaInfo. Tapping a
 * draw passes through _OpenButton, an optional confirm or error dialog and _ExecOpen back into
 * NETWORK_WAIT, whose select request leads on success through GACHA_OUT to the box-opening effect,
 * the card reveal, the result list and the card detail page. Most OUT states wait for an animation
 * and then jump to whatever m_NextState holds, so callers set m_NextState before changing to them.
 * The draw list and the obtained-card lists are filled through the public add methods, and the
 * reveal, result and detail states read them.
 */
using UnityEngine;
using System.Collections.Generic;

/////////////////////////////////////////////////////////////////////////////////////////////////////
/**
 * @file        MenuPageGacha.cs
 * @brief       ガチャページ
 */
/////////////////////////////////////////////////////////////////////////////////////////////////////
// ガチャページ
/////////////////////////////////////////////////////////////////////////////////////////////////////
public class MenuPageGacha : MenuPageBase
{
    ///////////////////////////////////////////////////////////////////////////////////////////////////
    // プレハブ情報定義
    ///////////////////////////////////////////////////////////////////////////////////////////////////

    // プレハブまでのパス
    private const string PREFAB_PATH = "UI/prefab/parts/menu/gacha/";
    
    // プレハブのオブジェクト名
    private const string GACHA_OBJECT_NAME = "gacha/21_gacha";

    // 背景のオブジェクト名
    private const string BG_NAME = "menu_bg";
        
    /////////////////////////////////////////////////////////////////////////////////////////////////////////
    // 確認ダイアログ
    // プレハブのオブジェクト名
    public const string CONFIRM_OBJECT_NAME = "gacha/gacha_confirm";
    
    /////////////////////////////////////////////////////////////////////////////////////////////////////////
    // エラーダイアログ
    // プレハブのオブジェクト名
    public const string ERROR_OBJECT_NAME = "gacha/gacha_alert";
    
    //////////////////////////////////////////////////////////////////////////////////////////////////////////
    // 結果ページ
    // プレハブのオブジェクト名
    public const string RESULT_OBJECT_NAME = "gacha/21_gacha_result";
    
    /////////////////////////////////////////////////////////////////////////////////////////////////////////
    // 詳細ページ
    // プレハブのオブジェクト名
    public const string DETAIL_OBJECT_NAMAE = "common/card_detail";

    ///////////////////////////////////////////////////////////////////////////////////////////////////
    // 演出定義
    ///////////////////////////////////////////////////////////////////////////////////////////////////
    
    // 共通ポップアップパネルの名前
    private const string POPUP_PANEL_NAME = "Panel(POPUP)";
    
    ///////////////////////////////////////////////////////////////////////////////////////////////////
    // アニメーション定義
    ///////////////////////////////////////////////////////////////////////////////////////////////////
    
    // ページイン時のアニメーション名
    private const string IN_ANIM_NAME = "menu_in";
    
    // ページアウト時のアニメーション名
    private const string OUT_ANIM_NAME = "menu_out";

    ///////////////////////////////////////////////////////////////////////////////////////////////////
    // 定数定義
    ///////////////////////////////////////////////////////////////////////////////////////////////////
    
    // フレンドポイントによるガチャ必要フレンドポイント
    public const int FRIEND_GACHA_COST = 100;
    
    // 招待チケットによるガチャ必要チケット枚数
    public const int TICKET_GACHA_COST = 1;
    
    // 課金ガチャ
    public const int STONE_GACHA_COST = 30;
    
    // 重複カードをでた時に得られる石
    public const int STONE_REPEAT_COST = 300;
    
    ///////////////////////////////////////////////////////////////////////////////////////////////////
    // テキスト定義
    ///////////////////////////////////////////////////////////////////////////////////////////////////
    
    // ガチャページのタイトルテキストのID
    private const int TITLE_TEXT_GACHA = 150000;
    
    // 詳細ページのタイトルテキストのID
    private const int TITLE_TEXT_DETAIL = 130003;
    
    // ガチャページのフッターテキストのID
    private const int FOOTER_TEXT_GACHA = 112018;
    
    // 詳細ページのフッターテキストのID
    private const int FOOTER_TEXT_DETAIL = 112038;
    
    // 確認ダイアログのタイトルと本文のテキストID
    private const int CONFIRM_TITLE = 150044;
    /// <summary>
    /// These are joined in _InitStateGachaConfirmIn around the selected gacha's title text and its
    /// cost, with CONFIRM_TEXT_02 placed both before and after the cost number.
    /// </summary>
    private const int CONFIRM_TEXT_00 = 150025;
    private const int CONFIRM_TEXT_01 = 150029;
    private const int CONFIRM_TEXT_02 = 150030;
    
    // エラーダイアログのタイトルと本文のテキストID
    private const int ERROR_MESSAGE_TITLE = 150031;
    /// <summary>
    /// This is appended after ERROR_MESSAGE_TITLE and a newline to form the error dialog's body,
    /// while the dialog's own title argument is passed as an empty string.
    /// </summary>
    private const int ERROR_MESSAGE_TEXT = 150032;
    
    ///////////////////////////////////////////////////////////////////////////////////////////////////
    // 結果ページ定数定義
    ///////////////////////////////////////////////////////////////////////////////////////////////////
    
    // 下部に引き継ぎを表示しない時の移動位置
    private const int MESSAGE_TABLE_HEIGHT = 80;
    
    // ガチャのバナーがない時の移動位置
    private const int NO_BANNER_HEIGHT = 460;
    
    // チュートリアル時のガチャのバナーがない時の移動位置
    private const int TUTORIAL_NO_BANNER_HEIGHT = 180;

    // ガチャパネルの高さ
    private const int GACHA_PANEL_HEIGHT = 200;

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // ページステート
    public enum EGachaPageState
    {
        /// <summary>
        /// NONE is -1, so the members after it count up from 0. PlayIn casts a plain int index
        /// straight into this enum, and TapFooterButton depends on RESULT_OUT and DETAIL_OUT coming
        /// exactly one after their LOOP states.
        /// </summary>
        eSTATE_NONE = -1,
        eSTATE_GACHA_IN,                        // 演出前
        eSTATE_GACHA_LOOP,                      // 演出完了
        eSTATE_GACHA_OUT,                       // 演出開始
        eSTATE_GACHA_BACK,						// メニューに戻る
        eSTATE_GACHA_CONFIRM_IN,              	// 確認ダイアログ
        eSTATE_GACHA_CONFIRM_LOOP,            	// 確認ダイアログ
        eSTATE_GACHA_CONFIRM_OUT,             	// 確認ダイアログ
        eSTATE_GACHA_ERROR_IN,              	// エラーダイアログ
        eSTATE_GACHA_ERROR_LOOP,              	// エラーダイアログ
        eSTATE_GACHA_ERROR_OUT,               	// エラーダイアログ
        /// <summary>
        /// Entered from the error dialog's OK button. It plays the out animation, and when it is
        /// left it destroys the page and asks MenuManager for the shop state.
        /// </summary>
        eSTATE_GACHA_ERROR_STONE,               // 石ページに飛ぶ
        eSTATE_OPEN_IN,                         // 宝箱
        eSTATE_OPEN_LOOP,                       // 宝箱
        eSTATE_OPEN_OUT,                        // 宝箱
        eSTATE_GET_IN,                          // 結果
        eSTATE_GET_LOOP,                        // 結果
        eSTATE_GET_OUT,                         // 結果
        eSTATE_RESULT_IN,                       // 結果
        eSTATE_RESULT_LOOP,                     // 結果
        eSTATE_RESULT_OUT,                      // 結果
        eSTATE_DETAIL_IN,                       // 詳細
        eSTATE_DETAIL_LOOP,                     // 詳細
        eSTATE_DETAIL_OUT,                      // 詳細
        /// <summary>
        /// Sends one of two requests, chosen by m_OldState: the gacha list when entered from NONE
        /// or from itself, and the draw request when entered from GACHA_LOOP or CONFIRM_LOOP.
        /// </summary>
        eSTATE_NETWORK_WAIT,                    // 通信
        eSTATE_NETWORK_ERROR,                   // 通信
        /// <summary>
        /// Entered from RESULT_LOOP while m_GetGachaPoint is above zero. It returns to RESULT_LOOP
        /// once the point popup's animation stops.
        /// </summary>
        eSTATE_GET_POINT_EFFECT,				// gacha 獲得　ガチャポイント
        /// <summary>
        /// This is a count marker only. No switch in the class handles it, so it falls into their
        /// default branches.
        /// </summary>
        eSTATE_NUM
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // 内部変数定義
    // ページステート
    private EGachaPageState m_State;
    
    // 次のページステート
    private EGachaPageState m_NextState;

    // 直前のページステート
    private EGachaPageState m_OldState;

    // ページステート内時間
    private float m_Time;
    
    // プレイヤーデータ
    private PlayerData m_PlayerData;

    // 獲得カードデータ
    private List<CardData> m_GetCardList;

    // 強化チケット、レアリティアップ分割チケット引き継ぎ確認
    private List<bool> m_DecisionCard;

    // リストに表示するデータ数
    private int m_EnableNum;

    // 詳細を表示するカードのデータ
    private CardData m_DetailCardData;
    
    // ガチャの演出
    private GachaGetEffect m_OpenEffect;

    // 獲得演出
    private GetCardEffect m_GetCardEffect;

    // 演出用の宝箱のタイプ
    private CommonDefine.ETreasureBoxType m_BoxType;

    // バナーのデータ
    private BannerData m_SmallBannerData;
    /// <summary>
    /// Both banner objects are taken from the shared info data manager in _InitStateGachaIn, and
    /// _SetBannerImage reads their load states. PlayOut calls StopLoadTexture on both, so they are
    /// expected to be assigned by GACHA_IN before the page is played out.
    /// </summary>
    private BannerData m_LargeBannerData;

    // 結果ページのナビゲーターのテキストID
    private int m_NavigaterTextID;

    // バナーの画像(遷移)
    private BannerData m_TopBannerData;

    // ガチャのリスト
    private List<GachaInfo> m_GachaInfo;

    // 表示するガチャのデータ
    private GachaTableBase[] m_GachaTable;

    // 選択されたガチャの情報
    private GachaInfo m_SelectedGachaInfo;

    // プレハブから生成したガチャのオブジェクト
    private GameObject[] m_GachaTableObject;

    // 追加獲得カード
    private bool m_IsGetAddition;
    
    // ガチャのパネルのデータ
    private PanelButtonData m_GachaSelectButtonData;
    /// <summary>
    /// Set from outside through gachaResultPanelButtonData. When it is non-null, the result page
    /// shows the panel link and may open the panel or enter the point popup, and a later GACHA_IN
    /// shows this data instead of the select data if it follows RESULT_OUT.
    /// </summary>
    private PanelButtonData m_GachaResultButtonData;

    // ガチャ獲得ポイント
    private GameObject m_GetPointObject;
    /// <summary>
    /// Set from outside through getGachaPoint. RESULT_LOOP enters GET_POINT_EFFECT on every frame
    /// in which this is above zero, so the popup's init writes 0 to the value held by MenuManager's
    /// gacha page.
    /// </summary>
    private int m_GetGachaPoint;

    /// <summary>
    /// Collects unique IDs passed to SetUniqueIDs. RESULT_IN sends one RequestXmlWeiboCard per
    /// entry and then empties the list, so an ID added twice is sent twice.
    /// </summary>
    private List<int> ids = new List<int>();

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // コンストラクタ
    public MenuPageGacha()
    {
        // All three states start at NONE. The first _ChangeState therefore runs no exit handler
        // and records NONE as the old state.
        m_State = EGachaPageState.eSTATE_NONE;
        m_NextState = EGachaPageState.eSTATE_NONE;
        m_OldState = EGachaPageState.eSTATE_NONE;

        m_Time = 0f;
        // This reference is cached once. Dia, friend point, receive box count and the login-gacha
        // flag are read and written through it, although one check in NETWORK_WAIT reads
        // DataManager's playerData directly.
        m_PlayerData = DataManager.Instance().playerData;
        // It starts as an empty CardData so that the IsEmpty test in _InitStateDetailIn holds
        // until a result row is tapped. RESULT_LOOP's init resets it to empty again.
        m_DetailCardData = new CardData();

        m_BoxType = CommonDefine.ETreasureBoxType.eBOX_TYPE_NONE;

        m_NavigaterTextID = 0;
        // _InitGachaTable hides the top banner and moves the grid when this object's spriteName is
        // null, and _SetBannerImage shows it only when spriteName is set.
        m_TopBannerData = new BannerData();

        m_GachaSelectButtonData = null;
        m_GachaResultButtonData = null;

        // This creates both obtained-card lists through InitGetCardData. The getCardList and
        // decisionCard properties therefore return non-null lists from construction on.
        _ResetGetCardData();
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // プロパティ
    // ページステート
    public EGachaPageState state
    {
        get { return m_State; }
    }

    // 結果ページのナビゲーターのテキスト
    public int navigaterTextID
    {
        // Write-only. _InitGachaTable reads the value as the text ID for the navigator line each
        // time GACHA_IN builds the page.
        set { m_NavigaterTextID = value; }
    }

    // 獲得カードリスト
    public List<CardData> getCardList
    {
        get { return m_GetCardList; }
    }

    // 強化チケット、レアリティアップ分割チケット引き継ぎ確認
    public List<bool> decisionCard
    {
        get { return m_DecisionCard; }
    }

    // バナーの遷移先
    public BannerData topBannerData
    {
        get { return m_TopBannerData; }
        set { m_TopBannerData = value; }
    }

    // 追加獲得カード
    public bool isGetAddition
    {
        // Write-only. _ExecOpen resets it to false through _ResetGetCardData, and _InitGetCardList
        // reads it to decide whether the result page keeps its extra message row.
        set { m_IsGetAddition = value; }
    }

    // ガチャ選択パネルのリンクフラグ
    public PanelButtonData gachaSelectPanelButtonData
    {
        get { return m_GachaSelectButtonData; }
        set { m_GachaSelectButtonData = value; }
    }

    // ガチャ結果パネルのリンクフラグ
    public PanelButtonData gachaResultPanelButtonData
    {
        get { return m_GachaResultButtonData; }
        set { m_GachaResultButtonData = value; }
    }

    // ガチャ獲得ポイント
    public int getGachaPoint
    {
        get { return m_GetGachaPoint; }
        set { m_GetGachaPoint = value; }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // デストラクタ
    ~MenuPageGacha()
    {

    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // 更新
    public override void Update()
    {
        // Each frame runs the current state's update handler and then adds the frame time to
        // m_Time.
        _UpdateState();
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // イン
    public override void PlayIn(int pageStateIndex)
    {
        // 変数にキャストして保存
        m_State = EGachaPageState.eSTATE_NONE;
        // m_State is forced to NONE first, so the following _ChangeState runs no exit handler and
        // records NONE as the old state. That makes NETWORK_WAIT send the gacha list request, and
        // when the reply succeeds it changes to the state cast here.
        m_NextState = (EGachaPageState)pageStateIndex;

        // リクエスト
        _ChangeState(EGachaPageState.eSTATE_NETWORK_WAIT);
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // アウト
    public override void PlayOut()
    {
        // 次ステートを破棄
        m_NextState = EGachaPageState.eSTATE_NONE;

        // 画像読み込み中断
        m_SmallBannerData.StopLoadTexture();
        // Both banners must already be assigned by _InitStateGachaIn, because these calls
        // dereference them unconditionally.
        m_LargeBannerData.StopLoadTexture();

        // 遷移
        switch(m_State)
        {
        // Only the steady LOOP states move to their OUT state. A page that is in an IN, network,
        // BACK, error-stone or point-effect state is left alone. Because m_NextState was cleared
        // above, states such as GACHA_OUT end in NONE after their animation.
        case EGachaPageState.eSTATE_GACHA_LOOP:
            _ChangeState(EGachaPageState.eSTATE_GACHA_OUT);
            break;

        case EGachaPageState.eSTATE_GACHA_CONFIRM_LOOP:
            _ChangeState(EGachaPageState.eSTATE_GACHA_CONFIRM_OUT);
            break;

        case EGachaPageState.eSTATE_GACHA_ERROR_LOOP:
            _ChangeState(EGachaPageState.eSTATE_GACHA_ERROR_OUT);
            break;

        // ガチャ演出されるケースが多いため，ここから画面を抜けるケースはないはず
        case EGachaPageState.eSTATE_OPEN_LOOP:
            _ChangeState(EGachaPageState.eSTATE_OPEN_OUT);
            break;

        case EGachaPageState.eSTATE_GET_LOOP:
            _ChangeState(EGachaPageState.eSTATE_GET_OUT);
            break;

        case EGachaPageState.eSTATE_RESULT_LOOP:
            _ChangeState(EGachaPageState.eSTATE_RESULT_OUT);
            break;

        case EGachaPageState.eSTATE_DETAIL_LOOP:
            _ChangeState(EGachaPageState.eSTATE_DETAIL_OUT);
            break;

        default:
            break;
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // オブジェクトの状態確認
    public override bool IsObjectDestroy()
    {
        return (m_PageObject == null);
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // インの状態確認
    public override bool IsPlayIn()
    {
        // Only GACHA_IN counts as playing in. RESULT_IN and DETAIL_IN return false even though
        // they also load a page.
        if (m_State == EGachaPageState.eSTATE_GACHA_IN)
        {
            return true;
        }
        
        return false;
    }
    
    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // アウトの状態確認
    public override bool IsPlayOut()
    {
        // These are the seven OUT states. GACHA_BACK and GACHA_ERROR_STONE also play the out
        // animation but are not in this list, so IsPlayOut returns false while the page is in
        // either of them.
        if (m_State == EGachaPageState.eSTATE_GACHA_OUT ||
            m_State == EGachaPageState.eSTATE_GACHA_CONFIRM_OUT ||
            m_State == EGachaPageState.eSTATE_GACHA_ERROR_OUT ||
            m_State == EGachaPageState.eSTATE_OPEN_OUT ||
            m_State == EGachaPageState.eSTATE_GET_OUT ||
            m_State == EGachaPageState.eSTATE_RESULT_OUT ||
            m_State == EGachaPageState.eSTATE_DETAIL_OUT )
        {
            return true;
        }
        
        return false;
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // 状態遷移
    private void _ChangeState(EGachaPageState state)
    {
        // ステートの終了
        _ExitState();

        // ステートの切り替え
        m_OldState = m_State;
        // The exit handler runs while m_State still holds the old state, and m_OldState is written
        // before the init handler. NETWORK_WAIT's init and update branch on m_OldState, so this
        // order decides which request is sent.
        m_State = state;

        // ステートの初期化
        _InitState();
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // ステートの初期化
    private void _InitState()
    {
        // 時間の初期化
        m_Time = 0.0f;
        
        // m_Time is cleared before the init handler so every state's timer starts at zero. NONE
        // and NUM fall into the default branch and do nothing.
        switch(m_State)
        {

        case EGachaPageState.eSTATE_GACHA_IN:
            _InitStateGachaIn();
            break;
            
        case EGachaPageState.eSTATE_GACHA_LOOP:
            _InitStateGachaLoop();
            break;

        case EGachaPageState.eSTATE_GACHA_OUT:
            _InitStateGachaOut();
            break;

        case EGachaPageState.eSTATE_GACHA_BACK:
            _InitStateGachaBack();
            break;

        case EGachaPageState.eSTATE_GACHA_CONFIRM_IN:
            _InitStateGachaConfirmIn();
            break;

        case EGachaPageState.eSTATE_GACHA_CONFIRM_LOOP:
            _InitStateGachaConfirmLoop();
            break;

        case EGachaPageState.eSTATE_GACHA_CONFIRM_OUT:
            _InitStateGachaConfirmOut();
            break;

        case EGachaPageState.eSTATE_GACHA_ERROR_IN:
            _InitStateGachaErrorIn();
            break;

        case EGachaPageState.eSTATE_GACHA_ERROR_LOOP:
            _InitStateGachaErrorLoop();
            break;

        case EGachaPageState.eSTATE_GACHA_ERROR_OUT:
            _InitStateGachaErrorOut();
            break;

        case EGachaPageState.eSTATE_GACHA_ERROR_STONE:
            _InitStateGachaErrorStone();
            break;

        case EGachaPageState.eSTATE_OPEN_IN:
            _InitStateOpenIn();
            break;

        case EGachaPageState.eSTATE_OPEN_LOOP:
            _InitStateOpenLoop();
            break;
            
        case EGachaPageState.eSTATE_OPEN_OUT:
            _InitStateOpenOut();
            break;

        case EGachaPageState.eSTATE_GET_IN:
            _InitStateGetIn();
            break;
            
        case EGachaPageState.eSTATE_GET_LOOP:
            _InitStateGetLoop();
            break;

        case EGachaPageState.eSTATE_GET_OUT:
            _InitStateGetOut();
            break;

        case EGachaPageState.eSTATE_RESULT_IN:
            _InitStateResultIn();
            break;
            
        case EGachaPageState.eSTATE_RESULT_LOOP:
            _InitStateResultLoop();
            break;

        case EGachaPageState.eSTATE_RESULT_OUT:
            _InitStateResultOut();
            break;

        case EGachaPageState.eSTATE_DETAIL_IN:
            _InitStateDetailIn();
            break;
            
        case EGachaPageState.eSTATE_DETAIL_LOOP:
            _InitStateDetailLoop();
            break;

        case EGachaPageState.eSTATE_DETAIL_OUT:
            _InitStateDetailOut();
            break;

        case EGachaPageState.eSTATE_NETWORK_WAIT:
            _InitStateNetworkWait();
            break;

        case EGachaPageState.eSTATE_NETWORK_ERROR:
            _InitStateNetworkError();
            break;
 
        case EGachaPageState.eSTATE_GET_POINT_EFFECT:
            _InitStateGetPointEffect();
            break;

        default:
            break;
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // ステートの終了
    private void _ExitState()
    {
        // This dispatches on the state being left. It is called by _ChangeState, and DETAIL_OUT
        // also calls it directly when a menu transition is pending.
        switch(m_State)
        {
            
        case EGachaPageState.eSTATE_GACHA_IN:
            _ExitStateGachaIn();
            break;
            
        case EGachaPageState.eSTATE_GACHA_LOOP:
            _ExitStateGachaLoop();
            break;
            
        case EGachaPageState.eSTATE_GACHA_OUT:
            _ExitStateGachaOut();
            break;
            
        case EGachaPageState.eSTATE_GACHA_BACK:
            _ExitStateGachaBack();
            break;

        case EGachaPageState.eSTATE_GACHA_CONFIRM_IN:
            _ExitStateGachaConfirmIn();
            break;

        case EGachaPageState.eSTATE_GACHA_CONFIRM_LOOP:
            _ExitStateGachaConfirmLoop();
            break;

        case EGachaPageState.eSTATE_GACHA_CONFIRM_OUT:
            _ExitStateGachaConfirmOut();
            break;

        case EGachaPageState.eSTATE_GACHA_ERROR_IN:
            _ExitStateGachaErrorIn();
            break;

        case EGachaPageState.eSTATE_GACHA_ERROR_LOOP:
            _ExitStateGachaErrorLoop();
            break;

        case EGachaPageState.eSTATE_GACHA_ERROR_OUT:
            _ExitStateGachaErrorOut();
            break;

        case EGachaPageState.eSTATE_GACHA_ERROR_STONE:
            _ExitStateGachaErrorStone();
            break;

        case EGachaPageState.eSTATE_OPEN_IN:
            _ExitStateOpenIn();
            break;

        case EGachaPageState.eSTATE_OPEN_LOOP:
            _ExitStateOpenLoop();
            break;

        case EGachaPageState.eSTATE_OPEN_OUT:
            _ExitStateOpenOut();
            break;

        case EGachaPageState.eSTATE_GET_IN:
            _ExitStateGetIn();
            break;

        case EGachaPageState.eSTATE_GET_LOOP:
            _ExitStateGetLoop();
            break;

        case EGachaPageState.eSTATE_GET_OUT:
            _ExitStateGetOut();
            break;

        case EGachaPageState.eSTATE_RESULT_IN:
            _ExitStateResultIn();
            break;

        case EGachaPageState.eSTATE_RESULT_LOOP:
            _ExitStateResultLoop();
            break;

        case EGachaPageState.eSTATE_RESULT_OUT:
            _ExitStateResultOut();
            break;

        case EGachaPageState.eSTATE_DETAIL_IN:
            _ExitStateDetailIn();
            break;

        case EGachaPageState.eSTATE_DETAIL_LOOP:
            _ExitStateDetailLoop();
            break;

        case EGachaPageState.eSTATE_DETAIL_OUT:
            _ExitStateDetailOut();
            break;

        case EGachaPageState.eSTATE_NETWORK_WAIT:
            _ExitStateNetworkWait();
            break;

        case EGachaPageState.eSTATE_NETWORK_ERROR:
            _ExitStateNetworkError();
            break;

        case EGachaPageState.eSTATE_GET_POINT_EFFECT:
            _ExitStateGetPointEffect();
            break;

        default:
            break;
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // ステートの更新
    private void _UpdateState()
    {
        // ステートによる更新処理
        switch(m_State)
        {
            
        // The frame time is added only after the handler returns. If the handler changed state,
        // the new state's timer, freshly reset to 0, already holds this frame's delta; otherwise
        // the first frame of a state sees m_Time at 0.
        case EGachaPageState.eSTATE_GACHA_IN:
            _UpdateStateGachaIn();
            break;
            
        case EGachaPageState.eSTATE_GACHA_LOOP:
            _UpdateStateGachaLoop();
            break;
            
        case EGachaPageState.eSTATE_GACHA_OUT:
            _UpdateStateGachaOut();
            break;
            
        case EGachaPageState.eSTATE_GACHA_BACK:
            _UpdateStateGachaBack();
            break;

        case EGachaPageState.eSTATE_GACHA_CONFIRM_IN:
            _UpdateStateGachaConfirmIn();
            break;

        case EGachaPageState.eSTATE_GACHA_CONFIRM_LOOP:
            _UpdateStateGachaConfirmLoop();
            break;

        case EGachaPageState.eSTATE_GACHA_CONFIRM_OUT:
            _UpdateStateGachaConfirmOut();
            break;

        case EGachaPageState.eSTATE_GACHA_ERROR_IN:
            _UpdateStateGachaErrorIn();
            break;

        case EGachaPageState.eSTATE_GACHA_ERROR_LOOP:
            _UpdateStateGachaErrorLoop();
            break;

        case EGachaPageState.eSTATE_GACHA_ERROR_OUT:
            _UpdateStateGachaErrorOut();
            break;

        case EGachaPageState.eSTATE_GACHA_ERROR_STONE:
            _UpdateStateGachaErrorStone();
            break;

        case EGachaPageState.eSTATE_OPEN_IN:
            _UpdateStateOpenIn();
            break;

        case EGachaPageState.eSTATE_OPEN_LOOP:
            _UpdateStateOpenLoop();
            break;

        case EGachaPageState.eSTATE_OPEN_OUT:
            _UpdateStateOpenOut();
            break;

        case EGachaPageState.eSTATE_GET_IN:
            _UpdateStateGetIn();
            break;

        case EGachaPageState.eSTATE_GET_LOOP:
            _UpdateStateGetLoop();
            break;

        case EGachaPageState.eSTATE_GET_OUT:
            _UpdateStateGetOut();
            break;

        case EGachaPageState.eSTATE_RESULT_IN:
            _UpdateStateResultIn();
            break;

        case EGachaPageState.eSTATE_RESULT_LOOP:
            _UpdateStateResultLoop();
            break;

        case EGachaPageState.eSTATE_RESULT_OUT:
            _UpdateStateResultOut();
            break;

        case EGachaPageState.eSTATE_DETAIL_IN:
            _UpdateStateDetailIn();
            break;

        case EGachaPageState.eSTATE_DETAIL_LOOP:
            _UpdateStateDetailLoop();
            break;

        case EGachaPageState.eSTATE_DETAIL_OUT:
            _UpdateStateDetailOut();
            break;

        case EGachaPageState.eSTATE_NETWORK_WAIT:
            _UpdateStateNetworkWait();
            break;

        case EGachaPageState.eSTATE_NETWORK_ERROR:
            _UpdateStateNetworkError();
            break;

        case EGachaPageState.eSTATE_GET_POINT_EFFECT:
            _UpdateStateGetPointEffect();
            break;

        default:
            break;
        }
        
        // 経過時間の計測
        m_Time += Time.deltaTime;
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // ガチャページイン演出
    private void _InitStateGachaIn()
    {
        // プレハブからオブジェクト作成
        LoadPageObject(GACHA_OBJECT_NAME);
        // This creates the page and background objects that m_PageObject and every later lookup in
        // the GACHA states use. GACHA_OUT, GACHA_BACK and the error exits destroy the page object
        // again.
        LoadBgObject(BG_NAME);

        // BannerDataを取得
        m_SmallBannerData = DataManager.Instance().infoDataManager.smallBannerData;
        // The banner objects are shared with the info data manager, so their state and loading are
        // visible outside this page too.
        m_LargeBannerData = DataManager.Instance().infoDataManager.largeBannerData;

        // BannerDataの例外リセット
        m_SmallBannerData.state = BannerData.EBannerState.eSTATE_NONE;
        // Resetting both to NONE makes the first _SetBannerImage call, inside _InitGachaTable,
        // take its branch that applies default images and starts loading.
        m_LargeBannerData.state = BannerData.EBannerState.eSTATE_NONE;

        // ガチャパネルのゲットデータがあれば，それはパネルを配置する
        if (m_GachaSelectButtonData != null && MenuManager.Instance().menuTutorial == null)
        {
            // When the page is rebuilt after RESULT_OUT and result panel data exists, the panel
            // shows the result data; in every other case it shows the select data. m_OldState is
            // RESULT_OUT here because RESULT_OUT's update changes straight into GACHA_IN.
            if(m_OldState == EGachaPageState.eSTATE_RESULT_OUT && m_GachaResultButtonData != null)
            {
                // ガチャパネル読み込み
                m_PageObject.transform.FindChild("scroll_panel/gacha_panel_table").gameObject.SetActive(true);
                GachaPanelLink resultLink = m_PageObject.transform.FindChild("scroll_panel/gacha_panel_table").GetComponent<GachaPanelLink>();
                
                // ガチャ情報を取得
                System.DateTime resultPeriod = System.DateTime.Parse(m_GachaResultButtonData.period);
                
                // メニューパネルに渡す
                resultLink.Init();
                resultLink.Load(m_GachaResultButtonData.pictURL);
                // The panel shows one of three forms. COMPLETE shows only the period; otherwise a
                // leftPoint of 0 shows only the panel number and clear type, and any other
                // leftPoint is passed along with them. DateTime.Parse above throws FormatException
                // if period is not a parsable date.
                if (m_GachaResultButtonData.clearType == PanelButtonData.EClearType.eTYPE_COMPLETE)
                {
                    resultLink.SetDataComplete(resultPeriod);
                }
                else
                {
                    if (m_GachaResultButtonData.leftPoint == 0)
                    {
                        resultLink.SetDataCountOnly(m_GachaResultButtonData.panelNo, resultPeriod, m_GachaResultButtonData.clearType);
                    }
                    else
                    {
                        resultLink.SetData(m_GachaResultButtonData.leftPoint, m_GachaResultButtonData.panelNo, resultPeriod, m_GachaResultButtonData.clearType);
                    }
                }
            }
            else
            {
                // ガチャパネル読み込み
                m_PageObject.transform.FindChild("scroll_panel/gacha_panel_table").gameObject.SetActive(true);
                GachaPanelLink selectLink = m_PageObject.transform.FindChild("scroll_panel/gacha_panel_table").GetComponent<GachaPanelLink>();
                
                // ガチャ情報を取得
                System.DateTime selectPeriod = System.DateTime.Parse(m_GachaSelectButtonData.period);
                
                // メニューパネルに渡す
                selectLink.Init();
                selectLink.Load(m_GachaSelectButtonData.pictURL);
                // The select branch applies the same three-way rule to the select panel data.
                if (m_GachaSelectButtonData.clearType == PanelButtonData.EClearType.eTYPE_COMPLETE)
                {
                    selectLink.SetDataComplete(selectPeriod);
                }
                else
                {
                    if (m_GachaSelectButtonData.leftPoint == 0)
                    {
                        selectLink.SetDataCountOnly(m_GachaSelectButtonData.panelNo, selectPeriod, m_GachaSelectButtonData.clearType);
                    }
                    else
                    {
                        selectLink.SetData(m_GachaSelectButtonData.leftPoint, m_GachaSelectButtonData.panelNo, selectPeriod, m_GachaSelectButtonData.clearType);
                    }
                }
            }
        }
        
        // リストを初期化
        _InitGachaTable();
        
        // タイトルテキスト設定
        MenuUtility.SetText("title/title_label", TextData.GetTextByID(TITLE_TEXT_GACHA), m_PageObject);
        
        // フッターテキスト設定
        MenuUtility.SetFooterText(FOOTER_TEXT_GACHA);
        
        // アニメーション
        PlayAnimation(IN_ANIM_NAME, 0.01f);

        // チュートリアル
        if (MenuManager.Instance().menuTutorial != null )
        {
            // In the tutorial, the back button is hidden and the title label is shifted.
            m_PageObject.transform.Find("back_btn").gameObject.SetActive(false);

            // activeSelf reads the object's own flag, so directly after SetActive(false) this test
            // passes and the title moves to (168, -32, -10).
            if ( !m_PageObject.transform.Find("back_btn").gameObject.activeSelf )
            {
                Transform title = m_PageObject.transform.Find("title/title_label");
                title.localPosition = new Vector3(168f, -32f, -10f);
            }
        }
    }

    private void _ExitStateGachaIn()
    {
        
    }
    
    private void _UpdateStateGachaIn()
    {
        // This waits for the in animation that was started with PlayAnimation during init. It then
        // settles into GACHA_LOOP.
        if (!m_PageObject.animation.isPlaying)
        {
            _ChangeState(EGachaPageState.eSTATE_GACHA_LOOP);
        }
    } 

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // ガチャページ演出
    private void _InitStateGachaLoop()
    {
        // カメラマスク
        CameraMask.Instance().CameraMaskAllOn();

        // チュートリアル
        if (MenuManager.Instance().menuTutorial != null)
        {
            // 画像読み込みの必要がない
            return;
        }

        // 画像読み込み開始
        m_SmallBannerData.LoadTexture();
        // In the tutorial, the return above skips this load, and _SetBannerImage also returns
        // early there.
        m_LargeBannerData.LoadTexture();
    }

    private void _ExitStateGachaLoop()
    {
        
    }
    
    private void _UpdateStateGachaLoop()
    {
        // 戻るボタンがタップされた場合
        CommonButton backButton = m_PageObject.transform.Find("back_btn").GetComponent<CommonButton>();
        // Taps are checked in a fixed order: back, gacha panel, top banner, then each table's
        // open, multiple-open and banner buttons. The first hit returns, so _SetBannerImage at the
        // end runs only on frames where nothing was tapped.
        if (backButton.isTap || Utility.PushBackButton())
        {
            // タップフラグのリセット
            backButton.ResetTap();

            // SE再生
            SoundCommon.PlaySound("sound_sys_cancel", false);

            // 次ステート設定
            m_NextState = EGachaPageState.eSTATE_NONE;
            // GACHA_BACK plays the out animation and, when it finishes, requests MenuManager's
            // my-page state.
            _ChangeState(EGachaPageState.eSTATE_GACHA_BACK);

            return;

        }

        // ガチャパネルがタップされた場合
        if (m_GachaSelectButtonData != null && MenuManager.Instance().menuTutorial == null)
        {
            // パネルのボタンの取得
            CommonButton wklink = m_PageObject.transform.FindChild("scroll_panel/gacha_panel_table").GetComponent<GachaPanelLink>().GetButton();
            
            // ボタンがタップされた場合
            if(wklink.isTap)
            {
                // タップフラグのリセット
                wklink.ResetTap();

                // SE再生
                SoundCommon.PlaySound("sound_sys_decide", false);

                // カードnewアイコンの削除
                MenuUtility.SetActive("status_icon", false, wklink.gameObject);
                
                // パネルリンクの場合パネルを開く
                LegendPanelManager.Instance().OpenPanel(m_GachaSelectButtonData, LegendPanelManager.EPanelType.eTYPE_GACHA, false);
                // Opening the panel does not change m_State, so the page stays in GACHA_LOOP
                // underneath it.
                return;
            }
        }

        // トップバナーがタップされた場合
        CommonButton bannerTop = m_PageObject.transform.FindChild("scroll_panel/banner_table/banner_image").GetComponent<CommonButton>();
        // GoLinkPage is called whether or not IsAbleChangePage is true; the check decides only
        // whether the decide sound plays.
        if (bannerTop.isTap)
        {
            // タップフラグのリセット
            bannerTop.ResetTap();

            // ページ遷移可能ならSEを鳴らす
            if (m_TopBannerData.IsAbleChangePage())
            {
                SoundCommon.PlaySound("sound_sys_decide", false);
            }
            
            // ページ遷移
            m_TopBannerData.GoLinkPage();
            
            return;
        }

        // m_GachaTable holds one entry per GachaInfo in list order, built by _InitGachaTable
        // during GACHA_IN.
        for (int i = 0; i < m_GachaTable.Length; i++)
        {
            // 開くボタンがタップされた場合
            CommonButton open = m_GachaTable[i].tableObject.transform.FindChild("open_btn_active").GetComponent<CommonButton>();
            // The null test guards the component. FindChild on each table expects an
            // open_btn_active child to exist.
            if (open != null)
            {
                if (open.isTap)
                {
                    // タップフラグのリセット
                    open.ResetTap();

                    _OpenButton(m_GachaTable[i].gachaInfo);
                    return;
                }
            }

            // 複数回開くボタンがタップされた場合
            Transform openMultiple = m_GachaTable[i].tableObject.transform.FindChild("open_btn_multiple");
            // Not every table has a multiple-open button. Both buttons pass the same GachaInfo to
            // _OpenButton, and the number of cards drawn comes from the table's GetEnableNum in
            // _ExecOpen rather than from which button was tapped.
            if (openMultiple != null)
            {
                open = openMultiple.GetComponent<CommonButton>();
                if (open.isTap)
                {
                    // タップフラグのリセット
                    open.ResetTap();
                    
                    _OpenButton(m_GachaTable[i].gachaInfo);
                    return;
                }
            }
            
            // バナーがタップされた場合
            CommonButton banner = m_GachaTable[i].tableObject.transform.FindChild("banner_table/banner_image").GetComponent<CommonButton>();
            if (banner.isTap)
            {
                // タップフラグのリセット
                banner.ResetTap();

                // ページ遷移可能ならSEを鳴らす
                if (m_GachaTable[i].gachaInfo.IsAbleChangePage())
                {
                    SoundCommon.PlaySound("sound_sys_decide", false);
                }
                
                // ページ遷移
                m_GachaTable[i].gachaInfo.GoLinkPage();
                
                return;
            }
        }

        // 画像読み込み確認チェック
        _SetBannerImage();
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // ガチャページアウト演出
    private void _InitStateGachaOut()
    {
        // アニメーション
        PlayAnimation(OUT_ANIM_NAME, 0.01f);
        
        // ダイアログを閉じる
        MenuUtility.CloseDialog(m_DialogObject, string.Empty);
    }
    
    private void _ExitStateGachaOut()
    {
        // オブジェクト破棄
        DeletePageObject();
    }
    
    private void _UpdateStateGachaOut()
    {
        // GACHA_OUT is reached from NETWORK_WAIT after a successful draw, with OPEN_IN as the next
        // state, or from PlayOut with NONE. Leaving it runs _ExitStateGachaOut, which destroys the
        // page before the next state's init.
        if (!m_PageObject.animation.isPlaying)
        {
            _ChangeState(m_NextState);
        }
    } 

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // メニューに戻る演出
    private void _InitStateGachaBack()
    {
        // アニメーション
        PlayAnimation(OUT_ANIM_NAME, 0.01f);
        
        // 次ステート
        m_NextState = EGachaPageState.eSTATE_NONE;
    }

    private void _ExitStateGachaBack()
    {
        // オブジェクト破棄
        DeletePageObject();
    }

    private void _UpdateStateGachaBack()
    {
        if (!m_PageObject.animation.isPlaying)
        {
            _ChangeState(m_NextState);
            // Changing to NONE first runs _ExitStateGachaBack, which destroys the page, and only
            // then asks MenuManager for my-page with index 0.
            MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_MYPAGE, 0);
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // 確認ダイアログ演出
    private void _InitStateGachaConfirmIn()
    {
        // プレハブからオブジェクト作成
        string message = TextData.GetTextByID(CONFIRM_TEXT_00) + 
            			 TextData.GetTextByID(m_SelectedGachaInfo.titleTextID) +
			             "\n" + TextData.GetTextByID(CONFIRM_TEXT_01) + 
			             TextData.GetTextByID(CONFIRM_TEXT_02) + 
			             m_SelectedGachaInfo.cost.ToString("D") + 
			             TextData.GetTextByID(CONFIRM_TEXT_02);
		
        // The cost is formatted with "D", so a cost of 30 appears as "30" between the two
        // CONFIRM_TEXT_02 pieces. The dialog object is kept for CONFIRM_LOOP's buttons and is
        // closed by CONFIRM_OUT or GACHA_OUT.
        m_DialogObject = MenuUtility.OpenDialog(CONFIRM_OBJECT_NAME, TextData.GetTextByID(CONFIRM_TITLE), message, string.Empty);
    }
    
    private void _ExitStateGachaConfirmIn()
    {
        
    }
    
    private void _UpdateStateGachaConfirmIn()
    {
        // This waits for the dialog's open animation before its buttons are polled.
        if (!m_DialogObject.animation.isPlaying)
        {
            _ChangeState(EGachaPageState.eSTATE_GACHA_CONFIRM_LOOP);
        }
    }
    
    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // 確認ダイアログ演出
    private void _InitStateGachaConfirmLoop()
    {
        // マネージャーのステートをNoneに
        MenuManager.Instance().nextState = MenuManager.EMenuState.eSTATE_NONE;
    }
    
    private void _ExitStateGachaConfirmLoop()
    {
        
    }
    
    /// <summary>
    /// CONFIRM_LOOP's init clears MenuManager's nextState. DETAIL_OUT and _ExecOpen also read or
    /// clear that value.
    /// </summary>
    private void _UpdateStateGachaConfirmLoop()
    {
        // OKがタップされた場合
        CommonButton yes = m_DialogObject.transform.Find("yes_btn").GetComponent<CommonButton>();
        // _ExecOpen is called from CONFIRM_LOOP without closing the dialog. NETWORK_WAIT then sees
        // CONFIRM_LOOP as the old state and sends the draw request, and on success GACHA_OUT's
        // init closes the dialog.
        if (yes.isTap)
        {
            // タップフラグのリセット
            yes.ResetTap();
            
            // SE再生
            SoundCommon.PlaySound("sound_sys_decide", false);
            
            // ガチャを開ける
            _ExecOpen();
            return;
        }
        
        // キャンセルがタップされた場合
        CommonButton no = m_DialogObject.transform.Find("no_btn").GetComponent<CommonButton>();
        if (no.isTap)
        {
            // タップフラグのリセット
            no.ResetTap();
            
            // SE再生
            SoundCommon.PlaySound("sound_sys_cancel", false);
            
            // ガチャページに戻る
            m_NextState = EGachaPageState.eSTATE_GACHA_LOOP;
            // Cancel closes the dialog through CONFIRM_OUT and then returns to GACHA_LOOP.
            _ChangeState(EGachaPageState.eSTATE_GACHA_CONFIRM_OUT);
            return;
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // 確認ダイアログ演出
    private void _InitStateGachaConfirmOut()
    {
        MenuUtility.CloseDialog(m_DialogObject, string.Empty);
    }

    private void _ExitStateGachaConfirmOut()
    {
        
    }

    private void _UpdateStateGachaConfirmOut()
    {
        // The null test lets this advance even if the dialog object is already gone.
        if (m_DialogObject == null || !m_DialogObject.animation.isPlaying)
        {
            // 次ページへ
            _ChangeState(m_NextState);
        }
    } 

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // エラーダイアログ演出
    private void _InitStateGachaErrorIn()
    {
        // プレハブからオブジェクト作成
        string message = TextData.GetTextByID(ERROR_MESSAGE_TITLE)
			+ "\n" + TextData.GetTextByID(ERROR_MESSAGE_TEXT);
        // The title argument is empty; both text pieces go into the body.
        m_DialogObject = MenuUtility.OpenDialog(ERROR_OBJECT_NAME, string.Empty, message, string.Empty);
    }
    
    private void _ExitStateGachaErrorIn()
    {
        
    }
    
    private void _UpdateStateGachaErrorIn()
    {
        // This waits for the error dialog's open animation.
        if (!m_DialogObject.animation.isPlaying)
        {
            _ChangeState(EGachaPageState.eSTATE_GACHA_ERROR_LOOP);
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // エラーダイアログ演出
    private void _InitStateGachaErrorLoop()
    {
        
    }
    
    private void _ExitStateGachaErrorLoop()
    {
        
    }
    
    private void _UpdateStateGachaErrorLoop()
    {
        // okボタンがタップされた場合
        CommonButton yes = m_DialogObject.transform.Find("ok_btn").GetComponent<CommonButton>();
        if (yes.isTap)
        {
            // タップフラグのリセット
            yes.ResetTap();
            
            // SE再生
            SoundCommon.PlaySound("sound_sys_decide", false);
            
            // レア石購入ページへ
            m_NextState = EGachaPageState.eSTATE_NONE;
            // OK is the only button polled here. It always leads to ERROR_STONE and so away from
            // the gacha page.
            _ChangeState(EGachaPageState.eSTATE_GACHA_ERROR_STONE);
            return;
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // エラーダイアログ退場
    private void _InitStateGachaErrorOut()
    {
        // アニメーション
        PlayAnimation(OUT_ANIM_NAME, 0.01f);
        
        // ダイアログのクローズ
        MenuUtility.CloseDialog(m_DialogObject, string.Empty);
    }
    
    /// <summary>
    /// ERROR_OUT is entered from PlayOut. Its exit destroys the page and clears m_NextState after
    /// the update has already used it.
    /// </summary>
    private void _ExitStateGachaErrorOut()
    {
        // オブジェクト破棄
        DeletePageObject();

        // 次ステート
        m_NextState = EGachaPageState.eSTATE_NONE;
    }
    
    private void _UpdateStateGachaErrorOut()
    {
        // After the out animation, m_NextState holds NONE because PlayOut cleared it.
        if (!m_PageObject.animation.isPlaying)
        {
            _ChangeState(m_NextState);
        }
    } 
    
    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // レア石ページへ移動
    private void _InitStateGachaErrorStone()
    {
        // アニメーション
        PlayAnimation(OUT_ANIM_NAME, 0.01f);
        
        // ダイアログのクローズ
        MenuUtility.CloseDialog(m_DialogObject, string.Empty);

        // 次ステート
        m_NextState = EGachaPageState.eSTATE_NONE;
    }
    
    /// <summary>
    /// The shop request is made when this state is left, which is after the out animation ends and
    /// the update changes to NONE. The 13 is passed through as MenuManager's page state index.
    /// </summary>
    private void _ExitStateGachaErrorStone()
    {
        // オブジェクト破棄
        DeletePageObject();

        // ページ遷移
        MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_SHOP, 13);
    }
    
    private void _UpdateStateGachaErrorStone()
    {
        if (!m_PageObject.animation.isPlaying)
        {
            _ChangeState(m_NextState);
        }
    } 

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // 開く演出
    private void _InitStateOpenIn()
    {
        // ガチャ開封演出
        m_OpenEffect = new GachaGetEffect(m_BoxType, POPUP_PANEL_NAME);
        // The effect is built with the box type chosen in _ExecOpen and placed under the shared
        // popup panel.
        m_OpenEffect.Play();
    }
    
    private void _ExitStateOpenIn()
    {
        
    }
    
    private void _UpdateStateOpenIn()
    {
        // OPEN_IN lasts one frame; the effect's playback is driven from OPEN_LOOP.
        _ChangeState(EGachaPageState.eSTATE_OPEN_LOOP);
    }
    
    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // 開く演出
    private void _InitStateOpenLoop()
    {

    }
    
    private void _ExitStateOpenLoop()
    {
        // Both the natural end and the skip leave through here, so the effect is deleted before
        // GET_IN builds the card effect.
        if (m_OpenEffect != null)
        {
            m_OpenEffect.Delete();
            m_OpenEffect = null;
        }
    }
    
    /// <summary>
    /// The effect is advanced with m_Time, the time spent in OPEN_LOOP. When it stops playing, the
    /// page moves on to the card reveal.
    /// </summary>
    private void _UpdateStateOpenLoop()
    {
        // スキップ確認
        if (m_OpenEffect != null)
        {
            // 演出終了チェック
            if (!m_OpenEffect.IsPlaying())
            {
                _ChangeState(EGachaPageState.eSTATE_GET_IN);
            }
            else
            {
                // The value is the time since OPEN_LOOP began, not the frame delta.
                m_OpenEffect.Update(m_Time);

                // 背景がタップされた場合は演出をスキップ
                Transform backButton = m_OpenEffect.effectObject.transform.Find("e_gg_back_black");
                // The skip target is a child named e_gg_back_black inside the effect object, and
                // it is checked only while the effect still reports playing.
                if( backButton != null )
                {
                    CommonButton back = backButton.GetComponent<CommonButton>();
                    if( back.isTap )
                    {
                        // タップフラグのリセット
                        back.ResetTap();

                        // SE再生
                        SoundCommon.PlaySound("sound_sys_decide", false);

                        // ガチャカードを演出開始していない
                        m_OpenEffect.state = GachaGetEffect.EEffectState.eSTATE_NUM;
                        _ChangeState(EGachaPageState.eSTATE_GET_IN);

                        return;
                    }
                }
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // 開く演出
    private void _InitStateOpenOut()
    {
        // 演出の削除
        if (m_OpenEffect != null)
        {
            // OPEN_OUT is entered only from PlayOut. Its update is empty, so the page stays in
            // this state after the effect and page object are destroyed.
            m_OpenEffect.Delete();
            m_OpenEffect = null;
        }
        
        // ページの破棄
        DeletePageObject();
    }

    private void _ExitStateOpenOut()
    {

    }

    private void _UpdateStateOpenOut()
    {

    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // 獲得演出
    private void _InitStateGetIn()
    {
        // カード演出作成
        GetCardEffectType[] getItemList = new GetCardEffectType[m_GetCardList.Count];
        for (int i = 0; i < getItemList.Length; i++)
        {
            getItemList[i] = new GetCardEffectType();
            getItemList[i].getType = GetCardEffectType.EGetType.eTYPE_CARD;
            // One effect entry is built per obtained card, in m_GetCardList order, carrying its
            // card ID. An empty list gives a zero-length array.
            getItemList[i].param = m_GetCardList[i].databaseCard.cardId;
        }
        m_GetCardEffect = new GetCardEffect(getItemList, POPUP_PANEL_NAME);
        // Playback starts at time 0. GET_LOOP later calls Play(1000f) when the card back is tapped
        // during playback.
        m_GetCardEffect.Play(0f);
    }
    
    private void _ExitStateGetIn()
    {
        
    }
    
    private void _UpdateStateGetIn()
    {
        // GET_IN lasts one frame; the reveal is handled in GET_LOOP.
        _ChangeState(EGachaPageState.eSTATE_GET_LOOP);
    }
    
    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // 獲得演出
    private void _InitStateGetLoop()
    {

    }
    
    private void _ExitStateGetLoop()
    {
        // Every path out of GET_LOOP deletes the card effect and calls DeletePageObject.
        if (m_GetCardEffect != null)
        {
            m_GetCardEffect.Delete();
            m_GetCardEffect = null;
        }
        
        DeletePageObject();
    }

    /// <summary>
    /// The handler works in two modes. While the effect is playing, a tap on the card back only
    /// replays it from 1000. Once it stops, it is updated each frame, and skip or a tap on the last
    /// page leads to the result list, or in the tutorial straight to the detail page.
    /// </summary>
    private void _UpdateStateGetLoop()
    {
        // スキップ確認
        if (m_GetCardEffect != null)
        {
            // まとめ画面の表示か否か
            if (m_GetCardEffect.IsPlaying())
            {
                // カードがタップされた場合，アイテムを処理
                Transform cardButton = m_GetCardEffect.effectObject.transform.Find("e_cat_back/e_cat_back");
                if( cardButton != null)
                {
                    CommonButton card = cardButton.GetComponent<CommonButton>();
                    if ( card.isTap )
                    {
                        // タップフラグのリセット
                        card.ResetTap();
                        // Calling Play with 1000 instead of the 0 used at start lets the tap
                        // advance the running animation; the tap is consumed and nothing else is
                        // checked this frame.
                        m_GetCardEffect.Play(1000f);

                        return;
                    }
                }
            }
            else
            {
                m_GetCardEffect.Update();
                
                // スキップがタップされた場合は，演出を終了
                Transform skipButton = m_GetCardEffect.effectObject.transform.Find("e_cat_window_a/skip_Button");
                if( skipButton != null)
                {
                    CommonButton skip = skipButton.GetComponent<CommonButton>();
                    if (skip.isTap)
                    {
                        // タップフラグのリセット
                        skip.ResetTap();
                        
                        // SEの再生
                        SoundCommon.PlaySound("sound_sys_decide", false);

                        // チュートリアル
                        if (MenuManager.Instance().menuTutorial != null)
                        {
                            // In the tutorial, the result list is skipped. DETAIL_IN then falls
                            // back to the first obtained card because m_DetailCardData is still
                            // empty.
                            _ChangeState(EGachaPageState.eSTATE_DETAIL_IN);
                        }
                        else
                        {
                            _ChangeState(EGachaPageState.eSTATE_RESULT_IN);
                        }

                        return;
                    }
                }

                // カードがタップされた場合，次の処理をする
                Transform cardButton = m_GetCardEffect.effectObject.transform.Find("e_cat_back/e_cat_back");
                if( cardButton != null)
                {
                    CommonButton card = cardButton.GetComponent<CommonButton>();
                    if (card.isTap)
                    {
                        // タップフラグのリセット
                        card.ResetTap();
                        
                        // GoNextPage returning false means there is no further page, so the reveal
                        // ends here. A true result keeps the page in GET_LOOP showing the next
                        // card.
                        if (!m_GetCardEffect.GoNextPage())
                        {
                            // チュートリアル
                            if (MenuManager.Instance().menuTutorial != null)
                            {
                                _ChangeState(EGachaPageState.eSTATE_DETAIL_IN);
                            }
                            else
                            {
                                _ChangeState(EGachaPageState.eSTATE_RESULT_IN);
                            }

                            return;
                        }
                    }
                }
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // 獲得演出
    private void _InitStateGetOut()
    {
        // 演出の削除
        if (m_GetCardEffect != null)
        {
            // GET_OUT is entered only from PlayOut and, like OPEN_OUT, has an empty update, so the
            // page stays here after cleanup.
            m_GetCardEffect.Delete();
            m_GetCardEffect = null;
        }
        
        // ページの破棄
        DeletePageObject();
    }

    private void _ExitStateGetOut()
    {

    }

    private void _UpdateStateGetOut()
    {

    }

    // unicue_id格納
    public void SetUniqueIDs( int id ) {
        // The list is appended to without checking for duplicates. It is drained on the next
        // RESULT_IN.
        ids.Add( id );
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // 結果ページ演出
    private void _InitStateResultIn()
    {
        // ガチャでカードを追加した時に下記apiを実行する
        for(int i = 0; i < ids.Count; i++) {
            // Each stored ID triggers its own request, and the list is cleared afterwards.
            // Re-entering RESULT_IN from the detail page therefore sends nothing unless new IDs
            // were added.
            AppNetworkManager.Instance().RequestXmlWeiboCard( ids[i] );
        }
        ids.Clear();

        // プレハブからオブジェクト作成
        LoadPageObject(RESULT_OBJECT_NAME);
        // The gacha page object was destroyed by GACHA_OUT's exit, so the result page gets its own
        // object here.
        LoadBgObject(BG_NAME);

        // ガチャパネルのゲットデータがあれば，それはパネルを配置する
        if (m_GachaResultButtonData != null)
        {
            // ガチャパネル読み込み
            GachaPanelLink link = m_PageObject.transform.FindChild("scroll_panel/scroll_grid/gacha_panel_table").GetComponent<GachaPanelLink>();
            
            // ガチャ情報を取得
            System.DateTime period = System.DateTime.Parse(m_GachaResultButtonData.period);
            // This copies the select panel's picture URL onto the result data so both panels load
            // the same image. It reads m_GachaSelectButtonData, which must be set whenever result
            // data is.
            m_GachaResultButtonData.pictURL =  m_GachaSelectButtonData.pictURL;
            
            // メニューパネルに渡す
            link.Init();
            link.Load(m_GachaResultButtonData.pictURL);
            // The result panel uses the same three-way display rule as GACHA_IN: complete, count
            // only when leftPoint is 0, otherwise the full data.
            if (m_GachaResultButtonData.clearType == PanelButtonData.EClearType.eTYPE_COMPLETE)
            {
                link.SetDataComplete(period);
            }
            else
            {
                if (m_GachaResultButtonData.leftPoint == 0)
                {
                    link.SetDataCountOnly(m_GachaResultButtonData.panelNo, period, m_GachaResultButtonData.clearType);
                }
                else
                {
                    link.SetData(m_GachaResultButtonData.leftPoint, m_GachaResultButtonData.panelNo, period, m_GachaResultButtonData.clearType);
                }
            }
        }
        // リストを初期化
        _InitResultList();
        
        // カードリストを初期化
        _InitGetCardList();
        
        // フッターテキスト設定
        MenuUtility.SetFooterText(FOOTER_TEXT_GACHA);
    }

    private void _ExitStateResultIn()
    {
        
    }
    
    private void _UpdateStateResultIn()
    {
        // RESULT_IN starts no animation of its own, so this waits on whatever the freshly loaded
        // page object's animation is doing.
        if (!m_PageObject.animation.isPlaying)
        {
            _ChangeState(EGachaPageState.eSTATE_RESULT_LOOP);
        }
    } 

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // 結果ページ演出
    private void _InitStateResultLoop()
    {
        // 詳細カードデータを初期化
        m_DetailCardData = new CardData();
        
        // カメラマスク
        CameraMask.Instance().CameraMaskAllOn();
    }

    private void _ExitStateResultLoop()
    {

    }

    /// <summary>
    /// This polls the panel link, OK and each result row in that order and returns on the first
    /// tap. Only when nothing was tapped does the point or achievement check at the end run.
    /// GameObject.Find searches the whole scene by name for gacha_panel_table.
    /// </summary>
    private void _UpdateStateResultLoop()
    {
        // ガチャパネルがタップされた場合
        if (m_GachaResultButtonData != null)
        {
            // パネルのボタンの取得
            CommonButton wklink = GameObject.Find("gacha_panel_table").GetComponent<GachaPanelLink>().GetButton();
            
            // ボタンがタップされた場合
            if(wklink.isTap)
            {
                // タップフラグのリセット
                wklink.ResetTap();
                
                // SE再生
                SoundCommon.PlaySound("sound_sys_decide", false);

                // カードnewアイコンの削除
                MenuUtility.SetActive("status_icon", false, wklink.gameObject);
                
                // パネルリンクの場合パネルを開く
                LegendPanelManager.Instance().OpenPanel(m_GachaResultButtonData, LegendPanelManager.EPanelType.eTYPE_GACHA, false);
                return;
            }
        }

        // OKがタップされた場合
        CommonButton ok = m_PageObject.transform.Find("scroll_panel/scroll_grid/table_end/ok_btn").GetComponent<CommonButton>();
        if (ok.isTap)
        {
            // タップフラグのリセット
            ok.ResetTap();
            
            // SE再生
            SoundCommon.PlaySound("sound_sys_decide", false);
            
            // 次ステート設定
            m_NextState = EGachaPageState.eSTATE_GACHA_IN;
            // OK rebuilds the gacha page. Since GACHA_IN then sees RESULT_OUT as the old state, it
            // shows the result panel data if present.
            _ChangeState(EGachaPageState.eSTATE_RESULT_OUT);
            return;
        }

        // カードがタップされた場合
        Transform gridTransform = m_PageObject.transform.Find("scroll_panel/scroll_grid");
        // Rows are named with "D2", so i = 3 looks up table_03. That matches the "00" names given
        // by _InitGetCardList for 0 to 99, and the loop relies on m_EnableNum rows existing.
        for (int i = 0; i < m_EnableNum; i++)
        {
            Transform cardTransform = gridTransform.Find("table_" + i.ToString("D2"));
            CommonButton card = cardTransform.Find("card_data").GetComponent<CommonButton>();
            if (card.isTap)
            {
                // タップフラグのリセット
                card.ResetTap();
                SoundCommon.PlaySound("sound_sys_decide", false);
                
                // 詳細を表示するカードを設定
                m_DetailCardData = m_GetCardList[i];
                
                // 次ステート設定
                m_NextState = EGachaPageState.eSTATE_DETAIL_IN;
                // The tapped card is stored as m_DetailCardData before leaving, and RESULT_OUT
                // then continues to DETAIL_IN.
                _ChangeState(EGachaPageState.eSTATE_RESULT_OUT);
                return;
            }
        }

        // 条件達成時の表示
        if (m_GachaResultButtonData != null)
        {
            // While the panel is not complete, positive points send the page to the point popup.
            // Otherwise an ACHIEVED panel is opened through LegendPanelManager, and this test is
            // repeated on every frame in which nothing was tapped.
            if (m_GachaResultButtonData.clearType != PanelButtonData.EClearType.eTYPE_COMPLETE)
            {
                if(m_GetGachaPoint > 0)
                {
                    // GET_POINT_EFFECT sets the stored points to 0 on MenuManager's gacha page and
                    // returns here when its animation ends.
                    _ChangeState(EGachaPageState.eSTATE_GET_POINT_EFFECT);
                }
                else
                {
                    if (m_GachaResultButtonData.clearType == PanelButtonData.EClearType.eTYPE_ACHIEVED || 
                        m_GachaResultButtonData.clearType == PanelButtonData.EClearType.eTYPE_COMPLETE)
                    {
                        LegendPanelManager.Instance().OpenPanel(m_GachaResultButtonData, LegendPanelManager.EPanelType.eTYPE_GACHA, false);
                    }
                }
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // 獲得演出
    private void _InitStateGetPointEffect()
    {
        int point = 0;
        point=m_GetGachaPoint;

        Transform popup = GameObject.Find(POPUP_PANEL_NAME).transform;
        // The popup prefab is loaded under the shared popup panel, which is found by name in the
        // scene.
        m_GetPointObject = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "gacha_result_get_pt", popup);
        
        UISprite[] sprite = new UISprite[2];
        sprite[0] = m_GetPointObject.transform.FindChild("font_top_a/num_01").gameObject.GetComponent<UISprite>();
        // sprite[0] is the num_01 digit and sprite[1] the num_10 digit. Only two digit sprites
        // exist, so only digit indexes 0 and 1 are filled.
        sprite[1] = m_GetPointObject.transform.FindChild("font_top_a/num_10").gameObject.GetComponent<UISprite>();
        
        // Below 10, one digit is shown and the other sprite is hidden; for example, 7 gives
        // sprite[0] "num7". From 10 up, both sprites take the digit that Utility.GetDigitValue
        // returns for index 0 and index 1.
        if(point >= 10)
        {
            for(int i = 0; i < 2; ++i)
            {
                int nowFigure = Utility.GetDigitValue(point, i);
                sprite[i].spriteName = "num" + nowFigure;
            }
        }
        else
        {
            sprite[0].spriteName = "num" + point;
            sprite[1].gameObject.SetActive(false);
        }
		
		// The reset goes through MenuManager's gachaPage. RESULT_LOOP keeps re-entering this
		// effect while m_GetGachaPoint stays above zero.
		MenuManager.Instance().gachaPage.getGachaPoint = 0;
    }
    
    private void _ExitStateGetPointEffect()
    {
    }
    
    private void _UpdateStateGetPointEffect()
    {
        // This waits on the popup's own animation. The popup object itself is left in place here.
        if(!m_GetPointObject.animation.isPlaying)
        {
            _ChangeState(EGachaPageState.eSTATE_RESULT_LOOP);
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // 結果ページ退場
    private void _InitStateResultOut()
    {
        // RESULT_OUT is left by its update once the animation stops, toward GACHA_IN or DETAIL_IN
        // depending on m_NextState.
        PlayAnimation(OUT_ANIM_NAME, 0.01f);
    }
    
    private void _ExitStateResultOut()
    {
        // The result page object is destroyed before the next state loads its own page.
        DeletePageObject();
    }
    
    private void _UpdateStateResultOut()
    {
        if (!m_PageObject.animation.isPlaying)
        {
            _ChangeState(m_NextState);
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // カード詳細ページ演出
    public void _InitStateDetailIn()
    {
        // gacha 一発目の演出では、 m_DetailCardData  に値が入っていない
        if ( m_DetailCardData.IsEmpty() ) {
            // The tutorial path arrives here without a tapped card, so the first obtained card is
            // shown; that path needs at least one entry in m_GetCardList.
            m_DetailCardData = m_GetCardList[0];
        }

        // プレハブからオブジェクト作成
        LoadPageObject(DETAIL_OBJECT_NAMAE);

        // カード詳細のプレハブを作成
        MenuCardDetail.ShowCardDetail(m_DetailCardData, 
                                      MenuCardDetail.EButtonType.eTYPE_NONE, 
                                      MenuCardDetail.EButtonType.eTYPE_OK,
                                      MenuCardDetail.EButtonType.eTYPE_NONE,
                                      m_PageObject);
	
        // タイトルテキスト設定
        MenuUtility.SetText("title/title_label", TextData.GetTextByID(TITLE_TEXT_DETAIL), m_PageObject);
        
        // フッターテキスト設定
        MenuUtility.SetFooterText(FOOTER_TEXT_DETAIL);

        // アニメーション
        PlayAnimation(IN_ANIM_NAME, 0.01f);

        // チュートリアル中はボタンの表示を消す
        if ( MenuManager.Instance().menuTutorial != null )
        {
            // In the tutorial, the back button and the centre OK button are hidden, and the title
            // moves to the same fixed position used on the gacha page.
            m_PageObject.transform.Find("back_btn").gameObject.SetActive(false);

            if ( !m_PageObject.transform.Find("back_btn").gameObject.activeSelf )
            {
                Transform title = m_PageObject.transform.Find("title/title_label");
                title.localPosition = new Vector3(168f, -32f, -10f);
            }

            m_PageObject.transform.Find("scroll_panel/center_btn").gameObject.SetActive(false);
        }
    }

    public void _ExitStateDetailIn()
    {

    }

    public void _UpdateStateDetailIn()
    {
        if (!m_PageObject.animation.isPlaying)
        {
            // This waits for the in animation started above.
            _ChangeState(EGachaPageState.eSTATE_DETAIL_LOOP);
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // カード詳細ページ演出
    public void _InitStateDetailLoop()
    {
        // カメラマスク
        CameraMask.Instance().CameraMaskAllOn();
    }

    public void _ExitStateDetailLoop()
    {

    }

    /// <summary>
    /// OK and back both return to RESULT_IN through DETAIL_OUT; the result page is rebuilt from the
    /// same obtained-card lists.
    /// </summary>
    public void _UpdateStateDetailLoop()
    {
        // OKボタンがタップされた場合
        CommonButton ok = m_PageObject.transform.Find("scroll_panel/center_btn").GetComponent<CommonButton>();
        if (ok.isTap)
        {
            // タップフラグのリセット
            ok.ResetTap();
            
            // SE再生
            SoundCommon.PlaySound("sound_sys_decide", false);
            
            // 次ステート設定
            m_NextState = EGachaPageState.eSTATE_RESULT_IN;
            _ChangeState(EGachaPageState.eSTATE_DETAIL_OUT);
            return;
        }

        // 戻るボタンがタップされた場合
        CommonButton backButton = m_PageObject.transform.Find("back_btn").GetComponent<CommonButton>();
        if (backButton.isTap || Utility.PushBackButton())
        {
            // タップフラグのリセット
            backButton.ResetTap();

            // SE再生
            SoundCommon.PlaySound("sound_sys_cancel", false);

            // 次ステート設定
            m_NextState = EGachaPageState.eSTATE_RESULT_IN;
            _ChangeState(EGachaPageState.eSTATE_DETAIL_OUT);
            return;
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // カード詳細ページ演出
    public void _InitStateDetailOut()
    {
        // アニメーション
        PlayAnimation(OUT_ANIM_NAME, 0.01f);
    }

    public void _ExitStateDetailOut()
    {
        // オブジェクト破棄
        DeletePageObject();
    }

    public void _UpdateStateDetailOut()
    {
        // If MenuManager has a pending menu state, only the exit handler runs, destroying the page
        // while m_State stays at DETAIL_OUT; otherwise the page moves on to m_NextState.
        if (!m_PageObject.animation.isPlaying)
        {
            // ページ遷移処理が来ていない場合，通常どおりに遷移
            if (MenuManager.Instance().nextState == MenuManager.EMenuState.eSTATE_NONE)
            {
                _ChangeState(m_NextState);
            }
            else
            {
                _ExitState();
            }
        }
    }

    public void SetID()
    {

    }
    
    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // ガチャリクエスト送信
    private void _InitStateNetworkWait()
    {
        // 引数による判定
        switch(m_OldState)
        {
        // The request depends on where the page came from. From NONE or from NETWORK_WAIT itself,
        // the gacha list is requested; from GACHA_LOOP or CONFIRM_LOOP, the draw request is sent
        // with the selected gacha and m_EnableNum; from any other state, nothing is sent.
        case EGachaPageState.eSTATE_NONE:
        case EGachaPageState.eSTATE_NETWORK_WAIT:
            AppNetworkManager.Instance().RequestXmlGachaList();
            break;
        case EGachaPageState.eSTATE_GACHA_LOOP:
        case EGachaPageState.eSTATE_GACHA_CONFIRM_LOOP:
            AppNetworkManager.Instance().RequestXmlGachaSelect(m_SelectedGachaInfo, m_EnableNum);
            break;
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    private void _ExitStateNetworkWait()
    {

    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    private void _UpdateStateNetworkWait()
    {
        // 引数による判定
        switch(m_OldState)
        {
        // The update repeats the init's split by m_OldState. The list branch waits for a reply of
        // the list call type, and the draw branch waits only for the OK or NG flags.
        case EGachaPageState.eSTATE_NONE:
        case EGachaPageState.eSTATE_NETWORK_WAIT:
            // ガチャリストが正常だった場合
            if (AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_GACHA_LIST))
            {
                if (AppNetworkManager.Instance().nextSequenceOK)
                {
                    // 各値ID初期化
                    AppNetworkManager.Instance().ResetValue();

                    // ログインガチャの有無チェック
                    for (int i = 0; i < m_GachaInfo.Count; i++)
                    {
                        // The first login-type entry sets the player's login-gacha flag. This loop
                        // only sets it; _ExecOpen clears it when a login gacha is opened.
                        if (m_GachaInfo[i].gachaType == GachaInfo.EGachaType.eTYPE_LOGIN)
                        {
                            m_PlayerData.isAbleLoginGacha = true;
                            break;
                        }
					}
                    
                    // ガチャボタンに表示するバルーンの数を指定
                    MenuManager.Instance().header.SetBallonNum(m_PlayerData.recieveBoxNum, MenuHeader.EFooterButtonType.eTYPE_MYPAGE);
                    // The gacha footer balloon shows 1 when a login gacha is available; otherwise
                    // it shows GetFriendGachaNum, so 250 friend points would show 2.
                    if (m_PlayerData.isAbleLoginGacha)
                    {
                        // ログインガチャを引けるかどうか
                        MenuManager.Instance().header.SetBallonNum(1, MenuHeader.EFooterButtonType.eTYPE_GACHA);
                    }
                    else
                    {
                        // 友情ポイントガチャを引けるかどうか
                        MenuManager.Instance().header.SetBallonNum(GetFriendGachaNum(), MenuHeader.EFooterButtonType.eTYPE_GACHA);
                    }

                    // 次ステート遷移
                    _ChangeState(m_NextState);
                }
                else if ( AppNetworkManager.Instance().nextSequenceNG )
                {
                    // On NG, the tutorial retries by re-entering NETWORK_WAIT, which records
                    // NETWORK_WAIT as the old state and so requests the list again; outside the
                    // tutorial, the menu returns to its previous state.
                    AppNetworkManager.Instance().ResetValue();

                    if ( DataManager.Instance().tutorialManager != null )
                    {
                        // チュートリアル
                        _ChangeState(EGachaPageState.eSTATE_NETWORK_WAIT);
                    }
                    else
                    {
                        // 一つ前の状態に戻す
                        MenuManager.Instance().RequestNextState(MenuManager.Instance().oldState, 0);
                    }
                }
            }
            else if (AppNetworkManager.Instance().requestXmlError)
            {
                // ステートを元に戻す
                AppNetworkManager.Instance().ResetValue();
                // A request error also returns the menu to its previous state, with index 0.
                MenuManager.Instance().RequestNextState(MenuManager.Instance().oldState, 0);
            }
            break;
        // In the draw branch, success refreshes both footer balloons, turns off the 2D camera mask
        // and leaves through GACHA_OUT to OPEN_IN; NG goes to NETWORK_ERROR.
        case EGachaPageState.eSTATE_GACHA_LOOP:
        case EGachaPageState.eSTATE_GACHA_CONFIRM_LOOP:
            // ガチャの抽選が成功
            if (AppNetworkManager.Instance().nextSequenceOK)
            {
                // ガチャボタンに表示するバルーンの数を指定
                MenuManager.Instance().header.SetBallonNum(m_PlayerData.recieveBoxNum, MenuHeader.EFooterButtonType.eTYPE_MYPAGE);
                if (DataManager.Instance().playerData.isAbleLoginGacha)
                {
                    // ログインガチャを引けるかどうか
                    MenuManager.Instance().header.SetBallonNum(1, MenuHeader.EFooterButtonType.eTYPE_GACHA);
                }
                else
                {
                    // 友情ポイントガチャを引けるかどうか
                    MenuManager.Instance().header.SetBallonNum(GetFriendGachaNum(), MenuHeader.EFooterButtonType.eTYPE_GACHA);
                }

                // ガチャ情報の初期化
                AppNetworkManager.Instance().ResetValue();
                
                // カメラマスクオフ
                CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
                
                // 次ステートへ
                m_NextState = EGachaPageState.eSTATE_OPEN_IN;
                // GACHA_OUT closes any open confirm dialog, plays the out animation and destroys
                // the page before OPEN_IN starts the box effect.
                _ChangeState(EGachaPageState.eSTATE_GACHA_OUT);
            }
            // ガチャの抽選が失敗
            else if (AppNetworkManager.Instance().nextSequenceNG)
            {
                // ガチャ情報の初期化
                AppNetworkManager.Instance().ResetValue();

                // ガチャ失敗のステートへ
                _ChangeState(EGachaPageState.eSTATE_NETWORK_ERROR);
            }
            break;
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // ガチャ失敗
    private void _InitStateNetworkError()
    {

    }
    
    private void _ExitStateNetworkError()
    {

    }

    private void _UpdateStateNetworkError()
    {
        // NETWORK_ERROR lasts one frame. Stone and tutorial draws return to CONFIRM_LOOP, where
        // the confirm dialog is still open, and other types return to GACHA_LOOP.
        if(m_SelectedGachaInfo.gachaType == GachaInfo.EGachaType.eTYPE_STONE ||
           m_SelectedGachaInfo.gachaType == GachaInfo.EGachaType.eTYPE_TUTORIAL)
        {
            // ステートを元に戻す
            _ChangeState(EGachaPageState.eSTATE_GACHA_CONFIRM_LOOP);
        }
        else
        {
            // ステートを元に戻す
            _ChangeState(EGachaPageState.eSTATE_GACHA_LOOP);
        }
    }

    // リザルトリスト
    private void _InitResultList()
    {
        // With no result panel data, or during the tutorial, the panel is hidden and table_end
        // plus the row tables are moved up by GACHA_PANEL_HEIGHT.
        if(m_GachaResultButtonData == null || DataManager.Instance().tutorialManager != null)
        {
            m_PageObject.transform.FindChild("scroll_panel/scroll_grid/gacha_panel_table").gameObject.SetActive(false);
            Transform resultEnd = m_PageObject.transform.FindChild("scroll_panel/scroll_grid/table_end");
            resultEnd.localPosition = new Vector3(0, resultEnd.localPosition.y + GACHA_PANEL_HEIGHT, 0);
            
            Transform resultGrid = m_PageObject.transform.FindChild("scroll_panel/scroll_grid");
            // Every grid child except two (the panel and table_end) is treated as a table_NN row;
            // for example, a grid with 3 children moves only table_00. This runs before
            // _InitGetCardList clones the other rows.
            for(int i = 0; i < resultGrid.childCount - 2;  i++)
            {
                Transform resultTable = m_PageObject.transform.FindChild("scroll_panel/scroll_grid/table_" + i.ToString("D2"));
                resultTable.localPosition = new Vector3(0, resultTable.localPosition.y + GACHA_PANEL_HEIGHT, 0);
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // ガチャテーブルの初期化
    private void _InitGachaTable()
    {
        // テーブルのルート
        Transform gachaTableRoot = m_PageObject.transform.FindChild("scroll_panel/scroll_grid");

        // テーブルのテキスト
        MenuUtility.SetText("origa_table/serif_text", TextData.GetTextByID(m_NavigaterTextID));

        // バナーがない時の位置調整
        if (m_TopBannerData.spriteName == null)
        {
            // With no top banner sprite, the banner is hidden and the grid root is placed at y
            // 460.
            m_PageObject.transform.FindChild("scroll_panel/banner_table").gameObject.SetActive(false);
            gachaTableRoot.localPosition = new Vector3(0f, NO_BANNER_HEIGHT ,0f);
        }

        // チュートリアル中
        if (DataManager.Instance().tutorialManager != null &&
            DataManager.Instance().tutorialManager.state == TutorialManager.ETutorialState.eSTATE_MENU)
        {
            m_PageObject.transform.FindChild("scroll_panel/banner_table").gameObject.SetActive(false);
            // In the tutorial's menu state, the banner is hidden and y 180 is used. Because this
            // runs after the no-banner step, it overrides that position.
            gachaTableRoot.localPosition = new Vector3(0f, TUTORIAL_NO_BANNER_HEIGHT ,0f);
        }

        // ガチャパネルのゲットデータがあれば，それはパネルを配置する
        if (m_GachaSelectButtonData != null && MenuManager.Instance().menuTutorial == null)
        {
            // バナーの取得
            Transform bannerTransform = m_PageObject.transform.FindChild("scroll_panel/banner_table");

            // ガチャのテーブルの移動
            gachaTableRoot.localPosition = new Vector3(0, gachaTableRoot.localPosition.y - GACHA_PANEL_HEIGHT, 0);
            // When the select panel is shown, the grid and the banner both move down by 200; for
            // example, a grid root at 460 ends at 260.
            bannerTransform.localPosition = new Vector3(0, bannerTransform.localPosition.y - GACHA_PANEL_HEIGHT, 0);

        }

        // ガチャのテーブルを作成
        _DuplicateGachaTable();
        
        // ガチャの数だけガチャのリストを作成
        m_GachaTable = new GachaTableBase[m_GachaInfo.Count];
        // One table wrapper is made per GachaInfo at the same index as its cloned object. Types
        // not listed, including eTYPE_EVENT, get an EventGachaTable.
        for (int i = 0; i < m_GachaInfo.Count; i++)
        {
            // ガチャのタイプに応じてGachaTableを生成
            switch(m_GachaInfo[i].gachaType)
            {
            case GachaInfo.EGachaType.eTYPE_LOGIN:
                m_GachaTable[i] = new LoginGachaTable(m_GachaTableObject[i]);
                break;
                
            case GachaInfo.EGachaType.eTYPE_FRIEND:
                m_GachaTable[i] = new FriendGachaTable(m_GachaTableObject[i]);
                break;
                
            case GachaInfo.EGachaType.eTYPE_TICKET:
                m_GachaTable[i] = new TicketGachaTable(m_GachaTableObject[i]);
                break;
            case GachaInfo.EGachaType.eTYPE_STONE:
                m_GachaTable[i] = new StoneGachaTable(m_GachaTableObject[i]);
                break;
            case GachaInfo.EGachaType.eTYPE_TUTORIAL:
                m_GachaTable[i] = new TutorialGachaTable(m_GachaTableObject[i]);
                break;
            default:
                m_GachaTable[i] = new EventGachaTable(m_GachaTableObject[i]);
                break;
            }
            
            // ガチャのデータを設定
            m_GachaTable[i].SetGachaTable(m_GachaInfo[i]);
        }
        
        // ガチャのバナー設定
        for(int i = 0; i < m_GachaTable.Length; i++)
        {
            // Banners are set on every table, then _SetBannerImage checks the load state, and only
            // then are the tables stacked. The tutorial branch below sets the tutorial tables'
            // banners again.
            m_GachaTable[i].SetBanner();
        }
        
        // バナーの画像を確認する
        _SetBannerImage();
        
        // ガチャのテーブルを配置
        _PlaceGachaTable();

        // チュートリアル
        if (MenuManager.Instance().menuTutorial != null)
        {
            for (int i = 0; i < m_GachaTable.Length; ++i)
            {
                if (m_GachaTable[i].gachaInfo.gachaType == GachaInfo.EGachaType.eTYPE_TUTORIAL)
                {
                    // Tutorial tables get their banner set again after placement.
                    m_GachaTable[i].SetBanner();
                }
            }

            // Both banners are marked SHOW. _SetBannerImage returns early in the tutorial, so its
            // loading branches never change these states there.
            m_LargeBannerData.state = BannerData.EBannerState.eSTATE_SHOW;
            m_SmallBannerData.state = BannerData.EBannerState.eSTATE_SHOW;
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // ガチャのテーブルを作成
    private void _DuplicateGachaTable()
    {
        // Each GachaInfo gets a clone of one of three template tables chosen by size group. The
        // clones are named gacha_table_NN, so index 4 becomes gacha_table_04.
        m_GachaTableObject = new GameObject[m_GachaInfo.Count];
        
        // オリジナルはスルー
        for (int i = 0; i < m_GachaInfo.Count; i++)
        {
            GachaInfo.EGachaType type = m_GachaInfo[i].gachaType;
            switch(type)
            {
                // テーブルの大きさが同じものはまとめて扱う
            case GachaInfo.EGachaType.eTYPE_LOGIN:
            case GachaInfo.EGachaType.eTYPE_FRIEND:
                m_GachaTableObject[i] = _DuplicateTableObject(i, "friend_table_00");
                break;
                
            case GachaInfo.EGachaType.eTYPE_TICKET:
            case GachaInfo.EGachaType.eTYPE_STONE:
            case GachaInfo.EGachaType.eTYPE_TUTORIAL:
                m_GachaTableObject[i] = _DuplicateTableObject(i, "stone_table_00");
                break;
                
            case GachaInfo.EGachaType.eTYPE_EVENT:
                m_GachaTableObject[i] = _DuplicateTableObject(i, "event_table_00");
                break;
            }
        }
        
        // オリジナルテーブルを無効化
        MenuUtility.SetActive("scroll_panel/scroll_grid/friend_table_00", false, m_PageObject);
        // The three templates are deactivated after cloning so that only the clones show in the
        // grid.
        MenuUtility.SetActive("scroll_panel/scroll_grid/stone_table_00", false, m_PageObject);
        MenuUtility.SetActive("scroll_panel/scroll_grid/event_table_00", false, m_PageObject);
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // テーブルオブジェクトの複製
    private GameObject _DuplicateTableObject(int index, string tableName)
    {
        // The clone is made under the template's own parent, inside scroll_grid.
        Transform tableObject = m_PageObject.transform.FindChild("scroll_panel/scroll_grid").FindChild(tableName);
        string objectName = "gacha_table_" + index.ToString("00");
        return GameLoader.Instance().LoadObject(tableObject.gameObject, tableObject.parent, objectName);
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // ガチャのテーブルを配置する
    private void _PlaceGachaTable()
    {
        // Tables are stacked downward from y 130, each lowered by the heights of those above it.
        // With heights 150 and 200, the first sits at 130, the second at -20, and the next would
        // start at -220.
        float offsetY = 130f;
        for (int i = 0; i < m_GachaInfo.Count; i++)
        {
            // 現状のテーブルを取得
            GachaTableBase table = _GetGachaTableByID(m_GachaInfo[i].gachaID);
            
            // 位置を調整
            Vector3 position = table.tableObject.transform.localPosition;
            // The lookup by gachaID returns the first table with that ID, and only the y
            // coordinate is changed.
            table.tableObject.transform.localPosition = new Vector3(position.x, offsetY, position.z);
            
            // y座標を被らないようにずらす
            offsetY -= table.GetTableHeight();
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // ガチャパネルを開く
    private void _OpenButton(GachaInfo gachaInfo)
    {
        // ステート確認
        if (m_State != EGachaPageState.eSTATE_GACHA_LOOP)
        {
            // Opening is accepted only from GACHA_LOOP; taps in any other state are ignored.
            return;
        }


        // 取得したガチャ情報を設定
        m_SelectedGachaInfo = gachaInfo;

        // ガチャのタイプに応じて開封処理を実行
        switch( m_SelectedGachaInfo.gachaType )
        {
        // These types are opened at once, with no dialog or cost check on this page. Stone and
        // tutorial types compare dia with the cost first; for example, dia 20 against cost 30
        // opens the error dialog.
        case GachaInfo.EGachaType.eTYPE_LOGIN:
        case GachaInfo.EGachaType.eTYPE_FRIEND:
        case GachaInfo.EGachaType.eTYPE_TICKET:
        case GachaInfo.EGachaType.eTYPE_EVENT:
            // SE再生
            SoundCommon.PlaySound("sound_sys_decide", false);

            // ガチャを開ける
            _ExecOpen();
            break;
        case GachaInfo.EGachaType.eTYPE_STONE:
        case GachaInfo.EGachaType.eTYPE_TUTORIAL:
            // コスト確認
            if (m_PlayerData.dia < m_SelectedGachaInfo.cost)
            {
                // SE再生
                SoundCommon.PlaySound("sound_sys_cancel", false);

                // コストが足りない時はエラーダイアログ
                _ChangeState(EGachaPageState.eSTATE_GACHA_ERROR_IN);
            }
            else
            {
                // SE再生
                SoundCommon.PlaySound("sound_sys_decide", false);

                // コストが足りる場合は確認ダイアログ
                _ChangeState(EGachaPageState.eSTATE_GACHA_CONFIRM_IN);
            }
            // The 2D camera mask is turned off for every type after the switch, including after
            // _ExecOpen has already moved to NETWORK_WAIT.
            break;
        default:
            break;
        }
        
        // カメラマスクオフ
        CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
    }
            
    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // ガチャを開ける
    private void _ExecOpen()
    {
        // This clears MenuManager's pending state and empties the obtained-card lists and
        // m_EnableNum. Only cards added after this call reach the reveal and result pages.
        MenuManager.Instance().nextState = MenuManager.EMenuState.eSTATE_NONE;
        
        // カード取得データの初期化
        _ResetGetCardData();
        
        // ガチャを開ける
        GachaTableBase table = _GetGachaTableByID(m_SelectedGachaInfo.gachaID);
        // If no table has the selected ID, nothing more happens and the current state, possibly
        // CONFIRM_LOOP with its dialog open, is kept.
        if (table == null)
        {
            return;
        }
        
        // 必要数を取得
        m_EnableNum = table.GetEnableNum();
        
        // ガチャによる遷移
        switch( m_SelectedGachaInfo.gachaType )
        {
        // The box colour for the opening effect is chosen here: red for login and friend draws,
        // gold for ticket, stone and tutorial draws, and silver for event draws. Other types keep
        // the previous box type.
        case GachaInfo.EGachaType.eTYPE_LOGIN:
            // The login-gacha flag is cleared locally before the request is sent.
            m_PlayerData.isAbleLoginGacha = false;
            m_BoxType = CommonDefine.ETreasureBoxType.eBOX_TYPE_RED;
            break;
        case GachaInfo.EGachaType.eTYPE_FRIEND:
            m_BoxType = CommonDefine.ETreasureBoxType.eBOX_TYPE_RED;
            break;
        case GachaInfo.EGachaType.eTYPE_TICKET:
        case GachaInfo.EGachaType.eTYPE_STONE:
        case GachaInfo.EGachaType.eTYPE_TUTORIAL:
            m_BoxType = CommonDefine.ETreasureBoxType.eBOX_TYPE_GOLD;
            break;
        case GachaInfo.EGachaType.eTYPE_EVENT:
            m_BoxType = CommonDefine.ETreasureBoxType.eBOX_TYPE_SILVER;
            break;
        default:
            break;
        }
        
        // リクエスト送信ステートへ移動
        _ChangeState(EGachaPageState.eSTATE_NETWORK_WAIT);
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // カードリストの初期化
    private void _InitGetCardList()
    {
        // 先頭のオブジェクトを確保
        GameObject[] tableObject = new GameObject[m_EnableNum];
        // The first row reuses the prefab's table_00, and the rest are cloned from it. m_EnableNum
        // must be at least 1, and the obtained-card lists must hold at least m_EnableNum entries.
        tableObject[0] = m_PageObject.transform.FindChild("scroll_panel/scroll_grid/table_00").gameObject;
        
        for (int i = 0; i < m_EnableNum; i++)
        {
            // 先頭以外はプレハブから生成
            if (i != 0)
            {
                string objectName = "table_" + i.ToString("00");
                // Clones go under table_00's parent and are named with "00", so index 5 becomes
                // table_05, matching the "D2" lookup in RESULT_LOOP.
                tableObject[i] = GameLoader.Instance().LoadObject(tableObject[0], tableObject[0].transform.parent, objectName);
            }
            
            // カードのデータを表示
            _ShowCardData(tableObject[i], m_GetCardList[i], m_DecisionCard[i]);
        }

        // カード追加獲得があるかどうか
        if (!m_IsGetAddition)
        {
            // table位置調整
            MenuUtility.SetActive("scroll_panel/scroll_grid/table_end/message_table", false, m_PageObject);
            // With no additional card, the message table is hidden and the OK button moves up by
            // MESSAGE_TABLE_HEIGHT into its space.
            Transform tableEndButton = m_PageObject.transform.FindChild("scroll_panel/scroll_grid/table_end/ok_btn");
            Vector3 tableEndPosition = tableEndButton.localPosition;
            tableEndButton.localPosition = new Vector3(tableEndPosition.x, tableEndPosition.y + MESSAGE_TABLE_HEIGHT, tableEndPosition.z);
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // カードのデータを表示する
    private void _ShowCardData(GameObject tableObject, CardData cardData, bool decisionCard = false)
    {
        // カードのスモールアイコンを登録
        Transform cardIcon = tableObject.transform.FindChild("card_data");
        // The icon is optional. The name, rarity, bonus, attribute, type, hp and atk children are
        // looked up without that check.
        if (cardIcon != null)
        {
            cardData.SetSmallCardImage(cardIcon.gameObject, false);
        }
        
        // 各テキスト処理
        MenuUtility.SetText("name", cardData.databaseCard.cardName, tableObject);
        MenuUtility.SetText("rarity", cardData.GetRarityString(), tableObject);
        // The bonus marker follows the matching entry in m_DecisionCard.
        if (decisionCard)
        {
            tableObject.transform.FindChild("bonus").gameObject.SetActive(true);
        }
        else
        {
            tableObject.transform.FindChild("bonus").gameObject.SetActive(false);
        }
        MenuUtility.SetText("attribute", cardData.GetAttributeString(), tableObject);
        MenuUtility.SetText("type", cardData.GetTypeString(), tableObject);
        // HP and attack are written as plain integers with the "D" format.
        MenuUtility.SetText("hp", cardData.hp.ToString("D"), tableObject);
        MenuUtility.SetText("atk", cardData.attack.ToString("D"), tableObject);
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // カード取得データ等を初期化する
    // カード関連
    private void _ResetGetCardData()
    {
        // This runs from the constructor and from _ExecOpen, so m_IsGetAddition and m_EnableNum
        // start over for each draw.
        InitGetCardData();
        m_EnableNum = 0;
        m_IsGetAddition = false;
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // ガチャリストの作成
    public void CreateGachaInfoList()
    {
        // This replaces the draw list with an empty one; AddGachaInfo appends to it, so this must
        // run first.
        m_GachaInfo = new List<GachaInfo>();
        m_GachaInfo.Clear();
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // ガチャ情報を加算
    public void AddGachaInfo(GachaInfo infoData)
    {
        m_GachaInfo.Add(infoData);
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // オーバーしたカードを作成
    public void CreateGetCardOverMax(int uniqueID, int cardID, int level, int exp=0, bool decisionCard = false)
    {
        // カードデータを登録
        CardData cardData = new CardData();
        // The card is set up at the given level, then the extra exp is added, and only then are
        // its stats calculated, so the stats include the exp.
        cardData.SetCardData(cardID, uniqueID, level);
        cardData.AddExp(exp);
        cardData.CalcParam();
        // Besides adding the card and its flag to the parallel lists, each call also raises the
        // player's receive box count by one.
        AddGetCardData(cardData, decisionCard);

        // 受け取り箱の数を加算
        m_PlayerData.recieveBoxNum ++;
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // ガチャ情報を取得
    private GachaInfo _GetGachaInfoById(int id)
    {
        // When no entry has the ID, this returns a new empty GachaInfo rather than null.
        for(int i = 0; i < m_GachaInfo.Count; i++)
        {
            if(m_GachaInfo[i].gachaID == id)
            {
                return m_GachaInfo[i];
            }
        }
        return new GachaInfo();
    }
    
    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // ガチャテーブルの取得
    private GachaTableBase _GetGachaTableByID(int id)
    {
        // Unlike the info lookup, this returns null on a miss, and _ExecOpen stops there.
        for (int i = 0; i < m_GachaTable.Length; i++)
        {
            if (m_GachaTable[i].gachaInfo.gachaID == id)
            {
                return m_GachaTable[i];
            }
        }
        return null;
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // ガチャが引けるかどうかの確認
    public bool IsAbleLoginGacha()
    {
        // This is true only when the player flag is set and the current list contains at least one
        // login-type draw.
        if (!m_PlayerData.isAbleLoginGacha)
        {
            return false;
        }
        
        for( int i = 0; i < m_GachaInfo.Count; i++ )
        {
            if( m_GachaInfo[i].gachaType == GachaInfo.EGachaType.eTYPE_LOGIN )
            {
                return true;
            }
        }
        
        return false;
    }
    
    public static int GetFriendGachaNum()
    {
        // Integer division drops the remainder: 250 points give 2 draws, and 99 give 0.
        int ans = DataManager.Instance().playerData.friendPoint / FRIEND_GACHA_COST;
        return ans;
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // バナー画像の設定を確認し，設定を行う
    private void _SetBannerImage()
    {
        // チュートリアル
        if (MenuManager.Instance().menuTutorial != null)
        {
            // In the tutorial, banners are left as _InitGachaTable set them.
            return;
        }

        // 読み込み中断・失敗
        if (m_LargeBannerData.state == BannerData.EBannerState.eSTATE_NONE &&
            m_SmallBannerData.state == BannerData.EBannerState.eSTATE_NONE)
        {
            // デフォルトの設定を行い，画像読み込み
            _SetDefaultBanner();
            // If both banners are NONE (not loaded, or stopped), default images are applied and
            // loading restarts. If one banner is still loading or in another state, neither branch
            // runs until both match.
            m_LargeBannerData.LoadTexture();
            m_SmallBannerData.LoadTexture();
        }
        // 読み込み完了
        else if (m_LargeBannerData.state == BannerData.EBannerState.eSTATE_COMPLETE &&
                 m_SmallBannerData.state == BannerData.EBannerState.eSTATE_COMPLETE)
        {
            // ガチャのバナーを再設定
            for (int i = 0; i < m_GachaTable.Length; i++)
            {
                // Once both textures are complete, every table's banner and the top banner are set
                // again with the loaded images.
                m_GachaTable[i].SetBanner();
            }

            // トップのバナーを再設定
            if (MenuManager.Instance().menuTutorial == null && m_TopBannerData.spriteName != null)
            {
                GameObject bannerTop = m_PageObject.transform.FindChild("scroll_panel/banner_table").gameObject;
                bannerTop.SetActive(true);
                Transform topImageButton = bannerTop.transform.FindChild("banner_image");
                BannerData.SetBannerImage(topImageButton, m_LargeBannerData, m_TopBannerData.spriteName);
            }

            // Marking both as SHOW means later GACHA_LOOP frames skip both branches until a state
            // changes again.
            m_LargeBannerData.state = BannerData.EBannerState.eSTATE_SHOW;
            m_SmallBannerData.state = BannerData.EBannerState.eSTATE_SHOW;
        }
    }

    // デフォルトのバナー設定を行う
    private void _SetDefaultBanner()
    {
        for (int i = 0; i < m_GachaTable.Length; i++)
        {
            // Every table gets its default banner before loading starts.
            m_GachaTable[i].SetDefaultBanner();
        }
        
        if (MenuManager.Instance().menuTutorial == null && m_TopBannerData.spriteName != null)
        {
            GameObject bannerTop = m_PageObject.transform.FindChild("scroll_panel/banner_table").gameObject;
            bannerTop.SetActive(true);
            Transform topImageButton = bannerTop.transform.FindChild("banner_image");
            // The top banner is activated with its default image only when it has a sprite name
            // and the page is not in the tutorial.
            BannerData.SetDefaultBannerImage(topImageButton, true);
        }
    }

    // ページを閉じる
    public void ClosePage()
    {
        // This only plays the out animation; m_State and m_NextState are left unchanged.
        PlayAnimation(OUT_ANIM_NAME, 0.01f);
    }

    // フッターボタンのタップ時の処理
    public void TapFooterButton()
    {
        // 次ステートがガチャページへ戻る処理の場合
        if (m_State == EGachaPageState.eSTATE_RESULT_LOOP || m_State == EGachaPageState.eSTATE_DETAIL_LOOP)
        {
            // From RESULT_LOOP or DETAIL_LOOP, the footer sends the page back to a rebuilt gacha
            // page. In any other state the tap is ignored.
            SoundCommon.PlaySound("sound_sys_decide", false);

            // 次ステート設定
            m_NextState = EGachaPageState.eSTATE_GACHA_IN;
            // This uses the enum order: RESULT_LOOP + 1 is RESULT_OUT and DETAIL_LOOP + 1 is
            // DETAIL_OUT, both of which then change to GACHA_IN.
            _ChangeState(m_State + 1);
            return;
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // カード取得データの初期化
    public void InitGetCardData()
    {
        // Both lists are created together the first time and cleared together afterwards, so their
        // indexes stay aligned.
        if (m_GetCardList == null)
        {
            m_GetCardList = new List<CardData>();
            m_DecisionCard = new List<bool>();
        }
        
        m_GetCardList.Clear();
        m_DecisionCard.Clear();
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////
    // カード取得データの追加
    public void AddGetCardData(CardData cardData, bool decisionCard)
    {
        // Each card and its flag are appended together, so index i in both lists always describes
        // the same card.
        m_GetCardList.Add(cardData);
        m_DecisionCard.Add(decisionCard);
    }
}
