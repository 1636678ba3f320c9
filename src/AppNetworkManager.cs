/*
 * A singleton Unity component that holds the client's server-connection state, maps each call type
 * to the name of an XML-RPC server method, and builds XML-RPC request bodies. Callers set and read
 * the public flags, and Update reads them once per frame and drives ConnectDialog,
 * MaintenanceManager, Fade and scene loading. Each frame, Update checks in this order: the
 * maintenance countdown, then the version-update alert, then the return to title, and last the
 * success, failure and error dialogs. Awake allocates the helper objects and calls ResetValue, and
 * Start caches DataManager, which Update and the maintenance code then use.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public partial class AppNetworkManager : MonoBehaviour
{
    // Instance用、シーンに置かれているGameObjectの名前です。
    private const string OBJECT_NAME = "network_manager";

    // 接続確認ダイアログを消さないで、接続していない時間をカウントする変数
    // この時間を過ぎると接続ダイアログを出す。
    private const float CONNECT_WAIT_TIME = 15.0f;

    // Win8で課金を２回発動してしまう為、ストアによるワークアラウンド
    // Win8のプロジェクトは対象外
    // マナー違反だが、現状DJ側で対策できないため応急処置
    private const float STUPID_DOWNJOY_BUY_WAIT_TIME = 120.0f;

    //エラー発生時に、//タイトルに戻る」ボタンを表示するID
    private const int ERROR_ID_TO_TITLE = 119;

    // テストユーザーのUserID
    private const int TEST_USER_ID = 1000090;

    // テストユーザーのパスワード
    private const string TEST_USER_PASSWORD = "adgj";

    // 課金停止日付キー
    private const string PAYMENT_STOP_DATE_KEY = "end_of_accounting";

    // アプリケーション終了日付キー
    private const string APPLICATION_CLOSE_DATE_KEY = "end_of_service";

    //テキストID
    //コイン足りないヘッダ
    private const int TEXT_ID_STONE_LACK = 150031;
    //友達削除完了
    private const int TEXT_ID_FRIEND_ERROR1 = 200048;
    //友達申請
    private const int TEXT_ID_FRIEND_ERROR2 = 200052;
    //ログインボーナスエラー
    private const int TEXT_ID_BONUS_ERROR = 420190;
    //バージョン情報タイトル
    private const int TEXT_ID_VERSION_TITLE = 440003;
    //バージョン情報本文
    private const int TEXT_ID_VERSION_INFO = 440012;
    //バージョン確認ボタン
    private const int TEXT_ID_VERSION_BUTTON = 440005;
    //Error: 1
    private const int TEXT_ID_CODE_ERROR = 420199;
    //Error: 1
    private const int TEXT_ID_ERROR_1 = 450000;
    //アプリ更新のご案内
    private const int TEXT_ID_UP_VERSION_APP = 440008;
    //データ最新化のご案内
    private const int TEXT_ID_UP_VERSION_BUNDLE = 440009;
    //24時間以上データをダウンロードできませんでした
    private const int TEXT_ID_ERROR_06 = 421006;
    //別のデバイスで同じアカウントでプレイされたようです
    private const int TEXT_ID_ERROR_08 = 421008;
    //12時間以内に、サーバとの通信は行われませんでした
    private const int TEXT_ID_ERROR_09 = 421009;
    //username errorが返ってきました。 
    private const int TEXT_ID_ERROR_10 = 421010;
    //password errorが返ってきました。
    private const int TEXT_ID_ERROR_11 = 421011;
    //platform error
    private const int TEXT_ID_ERROR_12 = 421012;
    //game error
    private const int TEXT_ID_ERROR_13 = 421013;
    //序章がクリアされていません
    private const int TEXT_ID_ERROR_14 = 421014;
    //一定期間サーバーの接続が行われなかったため
    private const int TEXT_ID_ERROR_15 = 421015;

    public const int TRY_CALL_VALID_PAYMENT_LIMIT = 20;

    //Instance
    private static AppNetworkManager m_Instance = null;

    //テキスト文言保存用変数
    private string m_OriginalMessage;

    //接続終了フラグ [true = 正常終了]
    private bool m_ConnectSuccess;
    /// <summary>
    /// Set to request a failure notice. Update passes it to ConnectDialog.ConnectFail and then
    /// clears it, so one request shows one notice.
    /// </summary>
    private bool m_ConnectFail;
    /// <summary>
    /// When this is true together with m_ConnectSuccess, Update shows m_OriginalMessage but leaves
    /// m_ConnectSuccess set, so the normal end-of-connection handling still runs on the next frame.
    /// </summary>
    private bool m_SuccessMessage;
    //機能エラーチェック
    private bool m_FuncError;
    /// <summary>
    /// Passed as the title flag to ConnectDialog.ConnectOriginal when a function error or success
    /// message is shown.
    /// </summary>
    private bool m_TitleError;

    //ゲーム終了確認
    //タイトルへ戻る
    private bool m_ToTitleFade;
    //タイトルへ戻る
    private bool m_ToTitleSave;
    //処理続行:OK
    private bool m_NextSequenceOK;
    //処理続行:NG
    private bool m_NextSequenceNG;
    //処理続行:タイトルへ戻る
    private bool m_NextSequenceTitle;

    /// <summary>
    /// Only ResetValue writes it in the shown code, and the requestXmlError property exposes it
    /// read-only.
    /// </summary>
    private bool m_RequestXmlError;

    //メッセージ切り替え等の時、接続メッセージ止めてんろ
    private bool m_PauseConnectMessage;

    //ゲームバージョン変更フラグ
    private bool m_VersionUpdate;

    //Dataクラス
    private DataManager m_NetDataManager;

    //通信クラス
    private WWW m_ReceiveWWW;

    //通信中か
    private bool m_ConnectingWWW;

    //通信待機時間
    private float m_ReceiveWaitTime;

    //エラーメッセージフラグ
    private int m_NetworkErrorNo;
    /// <summary>
    /// Exposed through errorTextID together with m_NetworkErrorNo. ResetValue sets both back to 0.
    /// </summary>
    private int m_NetworkErrorTextID;

    //通信時の処理
    public enum ENetworkCallType
    {
        /// <summary>
        /// Implicitly 0. ResetValue puts funcCallType back to this value, and index 0 of
        /// SERVER_FUNC_NAME is an empty method name.
        /// </summary>
        eNETWORK_CALL_TYPE_NONE,

        /// <summary>
        /// Numbering starts at 1 so that each value can index SERVER_FUNC_NAME directly, with slot
        /// 0 left for NONE.
        /// </summary>
        eFUNC_NAME_FIRST                        = 1,
        /// <summary>
        /// Shares value 1 with eFUNC_NAME_FIRST. Index 1 of SERVER_FUNC_NAME is the first
        /// PlatformsConnections entry, so this name does not describe the server method it reaches.
        /// </summary>
        eFUNC_NAME_TUTORIAL_SKIP                = eFUNC_NAME_FIRST,
        eFUNC_NAME_FULLTIME_TUTORIAL_SKIP       = 2, // ※処理は同じ。片方が保持してた時と同じようにそれぞれ名前だけは分けておく
        eFUNC_NAME_CONNECTION                   = 3,
        eFUNC_NAME_REGISTER                     = 4,
        eFUNC_USER_COUNT                        = 5,
        eFUNC_PLATFORM_USER_COUNT               = 6,
        eFUNC_LOGIN_BONUS                       = 7,
        eFUNC_BIND_USER                         = 8,
        eFUNC_REGISTER_GAMEUSER                 = 9,
        eFUNC_CHECK_MAINTENANCE                 = 10,
        eFUNC_GET_DL_COUNT                      = 11,
        eFUNC_MESSAGE_DATA                      = 12,
        eFUNC_QUEST                             = 13,
        eFUNC_QUEST_SUPPORT                     = 14,
        eFUNC_QUEST_START                       = 15,
        eFUNC_QUEST_ZOMBIE                      = 16,
        eFUNC_QUEST_JACKPOT                     = 17,
        eFUNC_QUEST_PRESENT                     = 18,
		eFUNC_QUEST_END                         = 19,
		eFUNC_QUEST_AID                         = 20,
        eFUNC_EVENT_QUEST_SCHEDULE              = 21,
        eFUNC_EVENT_QUEST_MENU                  = 22,
        eFUNC_EVENT_QUEST_DATA                  = 23,
        eFUNC_EVENT_QUEST_15DAYS_DATA           = 24,
        eFUNC_EVENT_QUEST_SUPPORT               = 25,
        eFUNC_EVENT_QUEST_START                 = 26,
        eFUNC_EVENT_QUEST_ZOMBIE                = 27,
        eFUNC_EVENT_QUEST_END                   = 28,
        /// <summary>
        /// Values 29 and 30 both resolve to "Version.getVersionData", so the server sees the same
        /// method for both.
        /// </summary>
        eFUNC_VERSION_CHECK_FIRST               = 29,
        eFUNC_VERSION_LOAD                      = 30,
        eFUNC_SHOP_DATA                         = 31,
        eFUNC_BUY_DATA                          = 32,
        eFUNC_BUY_DIA                           = 33,
        eFUNC_UPDATE_GAMEUSER_DECK              = 34,
        eFUNC_GACHA_DATA                        = 35,
        eFUNC_GACHA_START                       = 36,
        eFUNC_ITEM                              = 37,
        eFUNC_CARD_LIST                         = 38,
        eFUNC_CDK_REWARD                        = 39,
        eFUNC_SALE_CARD_PARAM                   = 40,
        eFUNC_SALE_CARD                         = 41,
        eFUNC_COMPOSITION_PARAM                 = 42,
        eFUNC_CARD_COMPOSITION                  = 43,
        eFUNC_EVOLUTIONARY_PARAM                = 44,
        eFUNC_CARD_EVOLUTIONARY                 = 45,
        eFUNC_CHECK_RECEIPTBOX                  = 46,
        eFUNC_RECEIPTBOX_OBJECT_GET             = 47,
        eFUNC_TASK_BOOK_COMPLETE                = 48,
        eFUNC_INPUT_INVITE_CODE                 = 49,
        eFUNC_INVITE_USER_STATUS                = 50,
        eFUNC_RANKING_GET_RANGE_RANKING_LIST    = 51,
        eFUNC_RANKING_GET_MY_RANKING            = 52,
        eFUNC_RANKING_GET_BONUS_LIST            = 53,
        eFUNC_RANKING_GET_PREVIOUS_MONTHLY_RANKING = 54,
        eFUNC_FRIEND_GET_FRIEND_IMPL            = 55,
        eFUNC_FRIEND_GET_GAME_FRIEND_LIST       = 56,
        eFUNC_FRIEND_SAY_HELLO                  = 57,
        eFUNC_FRIEND_APPLICATION                = 58,
        eFUNC_FRIEND_CANCEL_APPLICATION         = 59,
        eFUNC_FRIEND_PERMISSION_APPLICATION     = 60,
        eFUNC_FRIEND_REFUSAL_APPLICATION        = 61,
        eFUNC_FRIEND_DELETE_APPLICATION         = 62,
        eFUNC_FRIEND_SEARCH_USER                = 63,
        eFUNC_FRIEND_GET_FRIEND_LIST            = 64,
        eFUNC_PANEL_GET_SHEET_INFO              = 65,
        eFUNC_CARD_START_GAME                   = 66,

        /// <summary>
        /// The development-mode block starts here. Value 67 resolves to the same
        /// "GameUser.doppelgangerUser" method as value 5.
        /// </summary>
        eFUNC_DEVMODE_COPYUSER                  = 67,
        eFUNC_DEVMODE_REBIRTH                   = 68,
        eFUNC_DEVMODE_CARD_LVUP                 = 69,
        eFUNC_DEVMODE_ADD_COIN                  = 70,
        eFUNC_DEVMODE_ADD_DIA                   = 71,
        eFUNC_DEVMODE_ADD_ITEM                  = 72,
        eFUNC_DEVMODE_ADD_STAR                  = 73,
        eFUNC_DEVMODE_ADD_FRIEND_POINT          = 74,
        /// <summary>
        /// Value 75 resolves to "Card.startGame", the same method as eFUNC_CARD_START_GAME (66).
        /// </summary>
        eFUNC_DEVMODE_CARD_START                = 75,
        eFUNC_DEVMODE_FORMAT_LOGIN_BONUS        = 76,
        eFUNC_DEVMODE_CHANGE_LEVEL              = 77,
        eFUNC_DEVMODE_CHANGE_VERSION            = 78,
        eFUNC_DEVMODE_ADD_INVITE_COUNT          = 79,
        eFUNC_DEVMODE_WHO_AM_I                  = 80,

        eFUNC_GET_VIP_DATA                      = 81,
        eFUNC_GET_VIP_NOTIFY                    = 82,

        eFUNC_MICROBLOG_REQUEST_SHARE_QUEST     = 83,
        eFUNC_MICROBLOG_SUCCEED_SHARE_QUEST     = 84,
        eFUNC_MICROBLOG_REQUEST_SHARE_CARD      = 85,
        eFUNC_MICROBLOG_SUCCEED_SHARE_CARD      = 86,
        eFUNC_MICROBLOG_SUCCEED_SHARE_INVITE    = 87,

        eFUNC_DAILYTASK_GET_EVENT               = 88,
        eFUNC_DAILYTASK_GET_REWARD              = 89,
        // iPhone3GS、もしくは廉価版でのデータダウンロード
        eFUNC_VERSION_LOAD_3GS                  = 90,
        // ｽﾏﾎのﾊﾞｰｼﾞｮﾝをDBに送る
        eFUNC_VERSION_DOWNLOAD_NO               = 91,
        // DBに入っているﾊﾞｰｼﾞｮﾝをｽﾏﾎに返す
        eFUNC_VERSION_DOWNLOAD_RESULT           = 92,

        /// <summary>
        /// Equals eFUNC_VERSION_DOWNLOAD_RESULT (92), so both names index the final empty string in
        /// SERVER_FUNC_NAME, which gives that array 93 entries.
        /// </summary>
        eFUNC_NAME_MAX                          = eFUNC_VERSION_DOWNLOAD_RESULT,

        // Call types sent by the requests: each equals the SERVER_FUNC_NAME index of its server method.
        eNETWORK_CALL_TYPE_VALIDPAYMENT_PLATFORMS       = 1,  // PlatformsConnections[0] Platform.validPayment
        eNETWORK_CALL_TYPE_BUYDIA_PLATFORMS             = 2,  // PlatformsConnections[1] Platform.makeOrder
        eNETWORK_CALL_TYPE_LOGIN_PLATFORMS              = 3,  // PlatformsConnections[2] Platform.loginGameUser
        eNETWORK_CALL_TYPE_LOGIN_REGISTER_PLATFORMS     = 4,  // PlatformsConnections[3] Platform.registerGameUser
        /// <summary>
        /// Value 5 is also eFUNC_USER_COUNT, so both select "GameUser.doppelgangerUser". Members
        /// with equal values cannot appear as two case labels in one switch, and Enum.ToString may
        /// return either name.
        /// </summary>
        eNETWORK_CALL_TYPE_LOGIN                        = 5,  // GameUser.doppelgangerUser (userID, passWord)
        eNETWORK_CALL_TYPE_LOGIN_PLATFORM               = 6,  // GameUser.doppelgangerUserPlatform (userID, password, uid, session, platformId)
        /// <summary>
        /// From here on, each call type is an alias of its eFUNC counterpart, so it picks the same
        /// SERVER_FUNC_NAME entry. For example, LOGIN_BONUS is 7, which gives
        /// "Bonus.getLoginBonus".
        /// </summary>
        eNETWORK_CALL_TYPE_LOGIN_BONUS                  = eFUNC_LOGIN_BONUS,
        eNETWORK_CALL_TYPE_LOGIN_BIND                   = eFUNC_BIND_USER,
        eNETWORK_CALL_TYPE_CREAT_USER                   = eFUNC_REGISTER_GAMEUSER,
        eNETWORK_CALL_TYPE_CHECK_MAINTENANCE            = eFUNC_CHECK_MAINTENANCE,
        /// <summary>
        /// Resolves to "Version.getDlCount" at index 11.
        /// </summary>
        eNETWORK_CALL_TYPE_ASSET_BUNDLE_FINISH          = eFUNC_GET_DL_COUNT,
        eNETWORK_CALL_TYPE_MYPAGE                       = eFUNC_MESSAGE_DATA,
        eNETWORK_CALL_TYPE_QUEST_STAGE                  = eFUNC_QUEST,
        eNETWORK_CALL_TYPE_QUEST_COOP                   = eFUNC_QUEST_SUPPORT,
        eNETWORK_CALL_TYPE_QUEST_START                  = eFUNC_QUEST_START,
        eNETWORK_CALL_TYPE_QUEST_CONTINUE               = eFUNC_QUEST_ZOMBIE,
        eNETWORK_CALL_TYPE_QUEST_JACKPOT                = eFUNC_QUEST_JACKPOT,
        eNETWORK_CALL_TYPE_QUEST_REVIEW_STONE           = eFUNC_QUEST_PRESENT,
        eNETWORK_CALL_TYPE_QUEST_RESULT                 = eFUNC_QUEST_END,
        /// <summary>
        /// Value 20 sends "Friend.application", the same server method as FRIEND_APPLY_MOTION (58).
        /// </summary>
        eNETWORK_CALL_TYPE_QUEST_APPLY_FRIEND           = eFUNC_QUEST_AID,
        eNETWORK_CALL_TYPE_EVENT_ENABLE                 = eFUNC_EVENT_QUEST_SCHEDULE,
        eNETWORK_CALL_TYPE_EVENT_STATE                  = eFUNC_EVENT_QUEST_MENU,
        eNETWORK_CALL_TYPE_EVENT_QUEST_STATE            = eFUNC_EVENT_QUEST_DATA,
        eNETWORK_CALL_TYPE_EVENT_DAY_STATE              = eFUNC_EVENT_QUEST_15DAYS_DATA,
        eNETWORK_CALL_TYPE_EVENT_QUEST_COOP             = eFUNC_EVENT_QUEST_SUPPORT,
        eNETWORK_CALL_TYPE_EVENT_QUEST_START            = eFUNC_EVENT_QUEST_START,
        eNETWORK_CALL_TYPE_EVENT_QUEST_CONTINUE         = eFUNC_EVENT_QUEST_ZOMBIE,
        eNETWORK_CALL_TYPE_EVENT_QUEST_RESULT           = eFUNC_EVENT_QUEST_END,
        /// <summary>
        /// This value (29) and TEXT_VERSION_INIT_GAME (30) both send "Version.getVersionData"; only
        /// the enum value tells them apart on the client.
        /// </summary>
        eNETWORK_CALL_TYPE_VERSION_INIT_GAME            = eFUNC_VERSION_CHECK_FIRST,
        eNETWORK_CALL_TYPE_TEXT_VERSION_INIT_GAME       = eFUNC_VERSION_LOAD,
        eNETWORK_CALL_TYPE_SHOP_LIST                    = eFUNC_SHOP_DATA,
        eNETWORK_CALL_TYPE_SHOP_BUY_ITEM                = eFUNC_BUY_DATA,
        eNETWORK_CALL_TYPE_SHOP_BUY_MSTONE              = eFUNC_BUY_DIA,
        eNETWORK_CALL_TYPE_DECK_SET                     = eFUNC_UPDATE_GAMEUSER_DECK,
        eNETWORK_CALL_TYPE_GACHA_LIST                   = eFUNC_GACHA_DATA,
        eNETWORK_CALL_TYPE_GACHA_SELECT                 = eFUNC_GACHA_START,
        eNETWORK_CALL_TYPE_USE_ITEM                     = eFUNC_ITEM,
        eNETWORK_CALL_TYPE_CARD_GUIDE_LIST              = eFUNC_CARD_LIST,
        eNETWORK_CALL_TYPE_CDK                          = eFUNC_CDK_REWARD,
        eNETWORK_CALL_TYPE_SELLOUT_CARD_RATIO           = eFUNC_SALE_CARD_PARAM,
        eNETWORK_CALL_TYPE_SELLOUT_CARD                 = eFUNC_SALE_CARD,
        eNETWORK_CALL_TYPE_BUILD_UP_CARD_RATIO          = eFUNC_COMPOSITION_PARAM,
        eNETWORK_CALL_TYPE_BUILD_UP_CARD                = eFUNC_CARD_COMPOSITION,
        eNETWORK_CALL_TYPE_EVOLVE_CARD_RATIO            = eFUNC_EVOLUTIONARY_PARAM,
        eNETWORK_CALL_TYPE_EVOLVE_CARD                  = eFUNC_CARD_EVOLUTIONARY,
        eNETWORK_CALL_TYPE_RECEIVE_BOX_LIST             = eFUNC_CHECK_RECEIPTBOX,
        eNETWORK_CALL_TYPE_RECEIVE_BOX_GET              = eFUNC_RECEIPTBOX_OBJECT_GET,
        eNETWORK_CALL_TYPE_GETCARD                      = eFUNC_TASK_BOOK_COMPLETE,
        eNETWORK_CALL_TYPE_INVITE_CONFIRMATION          = eFUNC_INPUT_INVITE_CODE,
        eNETWORK_CALL_TYPE_INVITE_LIST                  = eFUNC_INVITE_USER_STATUS,
        eNETWORK_CALL_TYPE_RANKING_TOP                  = eFUNC_RANKING_GET_RANGE_RANKING_LIST,
        eNETWORK_CALL_TYPE_RANKING_GET                  = eFUNC_RANKING_GET_MY_RANKING,
        eNETWORK_CALL_TYPE_RANKING_REWARD               = eFUNC_RANKING_GET_BONUS_LIST,
        eNETWORK_CALL_TYPE_RANKING_PREV_RESULT          = eFUNC_RANKING_GET_PREVIOUS_MONTHLY_RANKING,
        eNETWORK_CALL_TYPE_FRIEND_STATUS                = eFUNC_FRIEND_GET_FRIEND_IMPL,
        eNETWORK_CALL_TYPE_FRIEND_LIST                  = eFUNC_FRIEND_GET_GAME_FRIEND_LIST,
        eNETWORK_CALL_TYPE_FRIEND_HELLO                 = eFUNC_FRIEND_SAY_HELLO,
        eNETWORK_CALL_TYPE_FRIEND_APPLY_MOTION          = eFUNC_FRIEND_APPLICATION,
        eNETWORK_CALL_TYPE_FRIEND_CANCEL_MOTION         = eFUNC_FRIEND_CANCEL_APPLICATION,
        eNETWORK_CALL_TYPE_FRIEND_CONFIRM               = eFUNC_FRIEND_PERMISSION_APPLICATION,
        eNETWORK_CALL_TYPE_FRIEND_DENY                  = eFUNC_FRIEND_REFUSAL_APPLICATION,
        eNETWORK_CALL_TYPE_FRIEND_DISSOLVE              = eFUNC_FRIEND_DELETE_APPLICATION,
        eNETWORK_CALL_TYPE_FRIEND_SEARCH_ID             = eFUNC_FRIEND_SEARCH_USER,
        eNETWORK_CALL_TYPE_FRIEND_RECOMMEND             = eFUNC_FRIEND_GET_FRIEND_LIST,
        eNETWORK_CALL_TYPE_LEGEND_PANEL_GET_SHEET       = eFUNC_PANEL_GET_SHEET_INFO,
        eNETWORK_CALL_TYPE_ADD_CARD                     = eFUNC_CARD_START_GAME,
        /// <summary>
        /// Value 67 sends "GameUser.doppelgangerUser", the same method as eNETWORK_CALL_TYPE_LOGIN.
        /// </summary>
        eNETWORK_CALL_TYPE_UPDATE_DATA                  = eFUNC_DEVMODE_COPYUSER,
        eNETWORK_CALL_TYPE_DEBUG_RESET_ALL              = eFUNC_DEVMODE_REBIRTH,
        eNETWORK_CALL_TYPE_DEBUG_CARD_LEVEL             = eFUNC_DEVMODE_CARD_LVUP,
        eNETWORK_CALL_TYPE_DEBUG_SET_COIN               = eFUNC_DEVMODE_ADD_COIN,
        eNETWORK_CALL_TYPE_DEBUG_SET_STONE              = eFUNC_DEVMODE_ADD_DIA,
        eNETWORK_CALL_TYPE_DEBUG_SET_ITEM               = eFUNC_DEVMODE_ADD_ITEM,
        eNETWORK_CALL_TYPE_DEBUG_SET_STAR               = eFUNC_DEVMODE_ADD_STAR,
        eNETWORK_CALL_TYPE_DEBUG_SET_FRIEND_POINT       = eFUNC_DEVMODE_ADD_FRIEND_POINT,
        eNETWORK_CALL_TYPE_DEBUG_ADD_CARD               = eFUNC_DEVMODE_CARD_START,
        eNETWORK_CALL_TYPE_DEBUG_CLEAR_BONUS            = eFUNC_DEVMODE_FORMAT_LOGIN_BONUS,
        eNETWORK_CALL_TYPE_DEBUG_CHANGE_LEVEL           = eFUNC_DEVMODE_CHANGE_LEVEL,
        eNETWORK_CALL_TYPE_DEBUG_SET_VERSION            = eFUNC_DEVMODE_CHANGE_VERSION,
        eNETWORK_CALL_TYPE_DEBUG_SET_INVITE_NUM         = eFUNC_DEVMODE_ADD_INVITE_COUNT,
        eNETWORK_CALL_TYPE_VIP_DATA                     = eFUNC_GET_VIP_DATA,
        /// <summary>
        /// Values 80, 85 and 92 have no eNETWORK alias, so these call types can only be referred to
        /// through their eFUNC names.
        /// </summary>
        eNETWORK_CALL_TYPE_VIP_NOTIFY                   = eFUNC_GET_VIP_NOTIFY,
        eNETWORK_CALL_TYPE_WEIBO_QUEST                  = eFUNC_MICROBLOG_REQUEST_SHARE_QUEST,
        eNETWORK_CALL_TYPE_WEIBO_QUEST_SUCCEESS         = eFUNC_MICROBLOG_SUCCEED_SHARE_QUEST,
        eNETWORK_CALL_TYPE_WEIBO_CARD_SUCCEESS          = eFUNC_MICROBLOG_SUCCEED_SHARE_CARD,
        eNETWORK_CALL_TYPE_WEIBO_SHAREINVITE_SUCCEESS   = eFUNC_MICROBLOG_SUCCEED_SHARE_INVITE,
        eNETWORK_CALL_TYPE_REWARD_EVENT                 = eFUNC_DAILYTASK_GET_EVENT,
        eNETWORK_CALL_TYPE_REWARD_REWARD                = eFUNC_DAILYTASK_GET_REWARD,
        eNETWORK_DOWNLOADREWARD                         = eFUNC_VERSION_LOAD_3GS,  // Version.submitDownloadInfo
        eNETWORK_CHECKDOWNLOADREWARD                    = eFUNC_VERSION_DOWNLOAD_NO,  // Version.checkDownloadReward
    }

    /// <summary>
    /// Positions follow ENetworkCallType. Entry 0 is empty for NONE, and entries 1 to 4 come from
    /// PlatformsConnections, so those four call types go to the Platform.* methods even though
    /// their enum names differ. The last entry, at eFUNC_NAME_MAX, is empty.
    /// </summary>
    private readonly string[] SERVER_FUNC_NAME = new string[]
    {
        string.Empty,                                   // eFUNC_NAME_NONE

        PlatformsConnections[0],
        PlatformsConnections[1],
        PlatformsConnections[2],
        PlatformsConnections[3],    // Message 0~4
        "GameUser.doppelgangerUser",                    // eFUNC_NAME_TUTORIAL_SKIP
        "GameUser.doppelgangerUserPlatform",            // eFUNC_NAME_FULLTIME_TUTORIAL_SKIP
        "Bonus.getLoginBonus",                          // eFUNC_NAME_LOGIN_BONUS
        "GameUser.bindBetweenGameUserAndPlatformUser",  // eFUNC_NAME_BIND_USER
        "GameUser.registerGameUser",                    // eFUNC_NAME_REGISTER_GAMEUSER
        "Maintenance.getMaintenanceStatus",             // eFUNC_CHECK_MAINTENANCE
        "Version.getDlCount",                           // eFUNC_GET_DL_COUNT
        "Message.getMessage",                           // eFUNC_MESSAGE_DATA
        "Quest.advanceQuest",                           // eFUNC_QUEST
        "Quest.getSuportList",                          // eFUNC_QUEST_SUPPORT
        "Quest.startQuest",                             // eFUNC_QUEST_START
        "Quest.zombieQuest",                            // eFUNC_QUEST_ZOMBIE
        "Quest.getJackpot",                             // eFUNC_QUEST_JACKPOT
        "Present.presentVirtualMoney",                  // eFUNC_QUEST_PRESENT
        "Quest.closeQuest",                             // eFUNC_QUEST_END
        "Friend.application",                           // eFUNC_QUEST_AID
        "Quest.getEventQuestStatus",                    // eFUNC_EVENT_QUEST_SCHEDULE
        "EventQuest.getEventQuestMenu",                 // eFUNC_EVENT_QUEST_MENU
        "EventQuest.getEventQuestData",                 // eFUNC_EVENT_QUEST_DATA
        "EventQuest.getDayEventQuestData",              // eFUNC_EVENT_QUEST_15DAYS_DATA
        "EventQuest.getSuportList",                     // eFUNC_EVENT_QUEST_SUPPORT
        "EventQuest.startEventQuest",                   // eFUNC_EVENT_QUEST_START
        "EventQuest.zombieQuest",                       // eFUNC_EVENT_QUEST_ZOMBIE
        "EventQuest.closeEventQuest",                   // eFUNC_EVENT_QUEST_END
        "Version.getVersionData",                       // eFUNC_VERSION_CHECK_FIRST
        "Version.getVersionData",                       // eFUNC_VERSION_LOAD
        "Shop.getProductsList",                         // eFUNC_SHOP_DATA
        "Sales.buyProducts",                            // eFUNC_BUY_DATA
        "Sales.buyDia",                                 // eFUNC_BYU_DIA
        "Card.updateGameUserDeck",                      // eFUNC_UPDATE_GAMEUSER_DECK
        "Gacha.getGachaList",                           // eFUNC_GACHA_DATA
        "Gacha.setGacha",                               // eFUNC_GACHA_START
        "Item.useItem",                                 // eFUNC_ITEM
        "CardList.getCardListData",                     // eFUNC_CARD_LIST
        "Cdk.getReward",                                // eFUNC_CDK_REWARD
        "Card.getSaleCardParam",                        // eFUNC_SALE_CARD_PARAM
        "Card.saleCard",                                // eFUNC_SALE_CARD
        "Card.getCompositionParam",                     // eFUNC_COMPOISITON_PARAM
        "Card.startComposition",                        // eFUNC_CARD_COMPOSITION
        "Card.getEvolutionaryParam",                    // eFUNC_EVOLUTIONARY_PARAM
        "Card.startEvolutionary",                       // eFUNC_CARD_EVOLUTIONARY
        "GameUser.checkReceiptBox",                     // eFUNC_CHECK_RECEIPTBOX
        "GameUser.getReceiptBox",                       // eFUNC_RECEIPTBOX_OBJECT_GET
        "Book.challengeComplete",                       // eFUNC_TASK_BOOK_COMPLETE
        "GameUser.inputInviteCode",                     // eFUNC_INPUT_INVITE_CODE
        "GameUser.getInviteUserReport",                 // eFUNC_INVITE_USER_STATUS
        "Ranking.getRankingList",                       // eFUNC_RANKING_GET_RANGE_RANKING_LIST
        "Ranking.getRanking",                           // eFUNC_RANKING_GET_MY_RANKING
        "Ranking.getRankingBonusList",                  // eFUNC_RANKING_GET_BONUS_LIST
        "Ranking.getRankingPrev",                       // eFUNC_RANKING_GET_PREVIOUS_MONTHLY_RANKING
        "Friend.getFriendStatus",                       // eFUNC_FRIEND_GET_FRIEND_IMPL
        "Friend.getGameFriendList",                     // eFUNC_FRIEND_GET_GAME_FRIEND_LIST
        "Mail.sayHello",                                // eFUNC_FRIEND_SAY_HELLO
        "Friend.application",                           // eFUNC_FRIEND_APPLICATION
        "Friend.cancelApplication",                     // eFUNC_FRIEND_CANCEL_APPLICATION
        "Friend.permissionApplication",                 // eFUNC_FRIEND_PERMISSION_APPLICATION
        "Friend.refusalApplication",                    // eFUNC_FRIEND_REFUSAL_APPLICATION
        "Friend.deleteApplication",                     // eFUNC_FRIEND_DELETE_APPLICATION
        "Friend.searchUser",                            // eFUNC_FRIEND_SEARCH_USER
        "Friend.getUserFriendList",                     // eFUNC_FRIEND_GET_FRIEND_LIST
        "Panel.getSheetsInfo",                          // eFUNC_PANEL_GET_SHEET_INFO
        "Card.startGame",                               // eFUNC_CARD_START_GAME

        "GameUser.doppelgangerUser",                    // eFUNC_DEVMODE_COPYUSER
        "DevMode.rebornUser",                           // eFUNC_DEVMODE_REBIRTH
        "DevMode.cardLevel",                            // eFUNC_DEVMODE_CARD_LVUP
        "DevMode.plusCoin",                             // eFUNC_DEVMODE_ADD_COIN
        "DevMode.plusDia",                              // eFUNC_DEVMODE_ADD_DIA
        "DevMode.plusItem",                             // eFUNC_DEVMODE_ADD_ITEM
        "DevMode.plusStar",                             // eFUNC_DEVMODE_ADD_STAR
        "DevMode.plusFriendPoint",                      // eFUNC_DEVMODE_ADD_FRIEND_POINT
        "Card.startGame",                               // eFUNC_DEVMODE_CARD_START
        "DevMode.formatLoginBonus",                     // eFUNC_DEVMODE_FORMAT_LOGIN_BONUS
        "DevMode.changeLevel",                          // eFUNC_DEVMODE_CHANGE_LEVEL
        "DevMode.setUserVersion",                       // eFUNC_DEVMODE_CHANGE_VERSION
        "DevMode.plusInviteCount",                      // eFUNC_DEVMODE_ADD_INVITE_COUNT
        "DevMode.whoAmI",                               // eFUNC_DEVMODE_WHO_AM_I

        "VIP.getVIPData",                               // eFUNC_GET_VIP_DATA
        "VIP.getNotify",                                // eFUNC_GET_VIP_NOTIFY

        "Microblog.requestShareQuest",                  // eFUNC_MICROBLOG_REQUEST_SHARE_QUEST
        "Microblog.succeedShareQuest",                  // eFUNC_MICROBLOG_SUCCEED_SHARE_QUEST
        "Microblog.requestShareCard",                   // eFUNC_MICROBLOG_REQUEST_SHARE_CARD
        "Microblog.succeedShareCard",                   // eFUNC_MICROBLOG_SUCCEED_SHARE_CARD
        "Microblog.succeedShareInvite",                 // eFUNC_MICROBLOG_SUCCEED_SHARE_INVITE

        "DailyTaskReward.getEvent",                     // eFUNC_DAILYTASK_GET_EVENT
        "DailyTaskReward.getReward",                    // eFUNC_DAILYTASK_GET_REWARD

        "Version.submitDownloadInfo",                   // eFUNC_VERSION_LOAD_3GS
        "Version.checkDownloadReward",                   // eFUNC_VERSION_DOWNLOAD_NO
        string.Empty,                                   // eFUNC_NAME_MAX
    };

    //ジェネラル変数
    private object[] m_GeneralVal;

    /// <summary>
    /// The three helpers are created in Awake and exposed through read-only properties, so every
    /// caller shares the same instances.
    /// </summary>
    private AppNetworkEtcetera m_Etcetera;
    private AppNetworkStoreKit m_StoreKit;
    private AppNetworkSocialNetworking m_SocialNetworking;

    public int TryCallValidPaymentCnt;
    public bool weiboShareFlag;
    private int tmpcardUniqueID;
    private bool m_withVIPDialog;

    /// <summary>
    /// _uID and _hashCode both start empty rather than null.
    /// </summary>
    private string _uID = string.Empty;
    private string _hashCode = string.Empty;
    /// <summary>
    /// Starts at -1. Nothing shown here changes it, so it stays -1 until some other code assigns
    /// it.
    /// </summary>
    public int PaymentResult = -1;

    /// <summary>
    /// Builds a new four-element array on every read. SERVER_FUNC_NAME reads it four times while
    /// the instance is constructed, and their order fixes which Platform method indexes 1 to 4
    /// send.
    /// </summary>
    private static string[] PlatformsConnections {
        get {
            string[] connections = new string[] {"Platform.validPayment", "Platform.makeOrder", "Platform.loginGameUser", "Platform.registerGameUser"};
            return connections;
        }
    }

    //ローカルはデータサイズが大きくなってしまうXmlRpcは使わずWWWでサーバーにアクセスする
    public AppNetworkCommon.EServerAccessType serverAccessType
    {
        // The value lives in the DataManager singleton as an int, so it outlasts this component.
        // The cast does not check that the stored int is a defined EServerAccessType.
        get
        {
            return (AppNetworkCommon.EServerAccessType)(DataManager.Instance().serverAccessType);
        }

        set
        {
            // Writes through to DataManager, so every reader of DataManager.serverAccessType sees
            // the change immediately.
            DataManager.Instance().serverAccessType = (int)(value);
        }
    }



    //テキスト文言保存用変数
    public string originalMessage
    {
        get
        {
            return m_OriginalMessage;
        }

        set
        {
            m_OriginalMessage = value;
        }
    }

    //接続終了フラグ [true = 正常終了]
    public bool connectSuccess
    {
        get
        {
            return m_ConnectSuccess;
        }

        set
        {
            m_ConnectSuccess = value;
        }
    }

    public bool connectFail
    {
        get
        {
            return m_ConnectFail;
        }

        set
        {
            m_ConnectFail = value;
        }
    }

    public bool successMessage
    {
        get
        {
            return m_SuccessMessage;
        }

        set
        {
            m_SuccessMessage = value;
        }
    }

    //機能エラーチェック
    public bool funcError
    {
        get
        {
            return m_FuncError;
        }

        set
        {
            m_FuncError = value;
        }
    }

    public bool titleError
    {
        get
        {
            return m_TitleError;
        }

        set
        {
            m_TitleError = value;
        }
    }

    //処理続行:OK
    public bool nextSequenceOK
    {
        get
        {
            return m_NextSequenceOK;
        }

        set
        {
            m_NextSequenceOK = value;
        }
    }

    private bool shareInvite_success = false;
    public bool shareInviteSuccess
    {
        get
        {
            return shareInvite_success;
        }

        set
        {
            shareInvite_success = value;
        }
    }

    //処理続行:NG
    public bool nextSequenceNG
    {
        get
        {
            return m_NextSequenceNG;
        }

        set
        {
            m_NextSequenceNG = value;
        }
    }
    //処理続行:タイトルへ戻る
    public bool nextSequenceTitle
    {
        get
        {
            return m_NextSequenceTitle;
        }

        set
        {
            m_NextSequenceTitle = value;
        }
    }

    /// <summary>
    /// Read-only, because only this class writes m_RequestXmlError.
    /// </summary>
    public bool requestXmlError
    {
        get
        {
            return m_RequestXmlError;
        }
    }

    //Dataクラス
    public DataManager netDataManager
    {
        // Null until Start has run, because Awake does not assign m_NetDataManager.
        get
        {
            return m_NetDataManager;
        }

    }

    //通信クラス
    public WWW receiveWWW
    {
        // Read-only. Nothing shown here assigns m_ReceiveWWW, so it keeps its default until other
        // code of this class sets it.
        get
        {
            return m_ReceiveWWW;
        }

    }

    //通信中か
    public bool connectionWWW
    {
        get
        {
            return m_ConnectingWWW;
        }

        // ResetValue sets this back to false, so a reset clears the in-progress marker.
        set
        {
            m_ConnectingWWW = value;
        }

    }

    //エラーメッセージフラグ
    public int errorNo
    {
        get
        {
            return m_NetworkErrorNo;
        }

        set
        {
            m_NetworkErrorNo = value;
        }

    }

    public int errorTextID
    {
        get
        {
            return m_NetworkErrorTextID;
        }

        set
        {
            m_NetworkErrorTextID = value;
        }
    }

    //通信時の処理
    public ENetworkCallType funcCallType
    {
        get
        {
            return m_FuncCallType;
        }

        set
        {
            m_FuncCallType = value;
        }
    }

    //ジェネラル変数
    public object getGeneralVal(int i)
    {
        // m_GeneralVal has 10 slots from Awake, so any i outside 0 to 9 throws
        // IndexOutOfRangeException. After ResetValue each slot holds a boxed int 0, not null.
        return m_GeneralVal[i];
    }

    //通信時の処理
    private ENetworkCallType m_FuncCallType;

    //プレイステージ
    private int m_PlayStageID;

    //リバージョン関係
    private int m_ReversionNo;                    //!< リバージョン回数

    /// <summary>
    /// Set to 0 together with m_ReversionNo in ResetValue.
    /// </summary>
    private int m_ReversionMax;                   //!< リバージョン回数MAX

    //アセットバンドル用情報
    private string m_AssetBundleURI;
    /// <summary>
    /// No setter exists; only code inside the class can fill the bundle URI and directory.
    /// </summary>
    private string m_AssetBundleDirectory;

    //商品購入画面で呼ばれ方
    public enum EShopCallType {
        /// <summary>
        /// MENU is 0 and is the value Awake assigns, so a newly created component reports the menu
        /// as its shop caller.
        /// </summary>
        eSHOP_CALL_TYPE_MENU = 0,
        eSHOP_CALL_TYPE_SAME,
        eSHOP_CALL_TYPE_GACHA,
        eSHOP_CALL_TYPE_PUZZLE,
        eSHOP_CALL_TYPE_QUEST,
        eSHOP_CALL_TYPE_RESULT,
        eSHOP_CALL_TYPE_CONTINUE,
    }
    private EShopCallType m_ShopCallType;

    public EShopCallType shopCallType
    {
        get
        {
            return m_ShopCallType;
        }

        set
        {
            m_ShopCallType = value;
        }
    }

    //AppleからのプロダクトID
    private string m_AppleProductReceipt;
    /// <summary>
    /// Awake sets the receipt to empty but leaves this JSON field null, so callers may see either
    /// value when no purchase has happened.
    /// </summary>
    private string m_AppleProductJson;

    //ローカル時のお知らせのサーバーURL
    private string m_LocalServerURL;

    //★ワンタイムトークン
    private string m_OneTimeToken;

    public string localServerURL
    {
        get
        {
            return m_LocalServerURL;
        }

        set
        {
            m_LocalServerURL = value;
        }
    }

    public AppNetworkEtcetera etcetera
    {
        get
        {
            return m_Etcetera;
        }
    }

    public AppNetworkStoreKit storekit
    {
        get
        {
            return m_StoreKit;
        }
    }

    public AppNetworkSocialNetworking socialNetworking
    {
        get
        {
            return m_SocialNetworking;
        }
    }

    //アセットバンドル用情報
    public string assetBundleURI
    {
        get
        {
            return m_AssetBundleURI;
        }
    }
    public string assetBundleDirectory
    {
        get
        {
            return m_AssetBundleDirectory;
        }
    }

    public string appleProductReceipt
    {
        get
        {
            return m_AppleProductReceipt;
        }

        set
        {
            m_AppleProductReceipt = value;
        }
    }

    public string appleProductJson
    {
        get
        {
            return m_AppleProductJson;
        }

        set
        {
            m_AppleProductJson = value;
        }
    }

    /// <summary>
    /// Looks up the GameObject by OBJECT_NAME only while the cache is empty. If the object or the
    /// component is missing, it returns null and searches again on the next call.
    /// </summary>
    public static AppNetworkManager Instance()
    {
        if(m_Instance == null)
        {
            //初めてなのでObjectの名前を頼りに参照を取ってくる
            GameObject obj = GameObject.Find(OBJECT_NAME);
            // The cache is filled only on a successful find, so a missing object causes a repeated
            // scene search on every call.
            if(obj != null)
            {
                //取ってこれたので.Instanceに入れといて
                m_Instance = obj.GetComponent<AppNetworkManager>();
            }
        }
        return m_Instance;
    }

    // “アクティブ” なゲームオブジェクトのインスタンスが有効化されていたときに呼ばれる最初のメソッドです。
    private void Awake()
    {
        //ジェネラル変数初期化
        m_GeneralVal = new object[10];

        // The helpers are created here rather than in Start, so they exist before any other
        // component's Start can reach them through the properties.
        m_Etcetera = new AppNetworkEtcetera();
        m_StoreKit = new AppNetworkStoreKit();
        m_SocialNetworking = new AppNetworkSocialNetworking();

        m_ShopCallType = EShopCallType.eSHOP_CALL_TYPE_MENU;

        // Only the receipt is set to empty here. The JSON field stays null, as noted on its
        // declaration.
        m_AppleProductReceipt = string.Empty;

        m_PlayStageID = 0;

        m_LocalServerURL = string.Empty;

        //★ワンタイムトークンを無効値にしておく
        m_OneTimeToken = null;

        // Must come after m_GeneralVal is allocated, because ResetValue loops over that array. It
        // also calls ConnectDialog and CameraMask during Awake.
        ResetValue();
    }

    // 最初のフレームを実行する直前に呼ばれるメソッドです。
    private void Start()
    {
        // Fills the static cache with this component, so later Instance() calls skip
        // GameObject.Find.
        Instance();

        // Update and the maintenance code dereference this field, and Unity runs Start before the
        // first Update, so it is set by then.
        m_NetDataManager = DataManager.Instance();

        // Uses m_NetDataManager, so it must follow the assignment above.
        ReconfirmTestUserName();
    }

    // このInstanceが有効（Inactive）な間は、毎フレーム実行されます。
    private void Update()
    {
        // Maintenance takes priority over everything else. While it lasts, no other flag is
        // handled.
        if(IsMaintenanceMode() == true)
        {
            //ダウンジョイメンテナンスより優先されない
            _UpdateMaintenance();
            // Returns early so that the version, title and connection handling wait until
            // maintenance ends.
            return;
        }
        else
        {
            //メンテナンス中でなければメンテ情報は初期化しておく
            if(m_NetDataManager.maintenanceRestTime > 0)
            {
                // Clears leftover maintenance data when the rest time is positive but
                // IsMaintenanceMode is false, for example because the start date is empty or the
                // maintenance window state is none.
                m_NetDataManager.maintenanceStartDate = string.Empty;
                m_NetDataManager.maintenanceRestTime = 0;
            }
        }

        // The version-update alert waits until the connect dialog window has closed, so the two
        // never show at once.
        if(m_VersionUpdate == true)
        {
            if(ConnectDialog.Instance().IsWindowClosed() == true)
            {
                //ﾊﾞｰｼﾞｮﾝｱｯﾌﾟﾌﾗｸﾞをfalse
                m_VersionUpdate = false;

                // The flag is cleared first, so the alert opens only once even though Update runs
                // every frame.
                _OpenVersionUpdateWindow();
            }
        }
        else
        {
            // Return to title: while m_ToTitleFade is false, _MoveToTitle is called each frame.
            // Once it is true, the code waits for the fade-out to finish.
            if(m_NextSequenceTitle == true)
            {
                if(m_ToTitleFade == false)
                {
                    //タイトルへ戻る処理
                    _MoveToTitle();
                }
                else
                {
                    // Nothing below happens until the fade-out has finished, so the scene changes
                    // only after the screen has faded out.
                    if(Fade.IsFadeOutFinish() == true)
                    {
                        //ゲームデータ削除&セーブ
                        if((m_ToTitleSave == false) && (m_NetDataManager.questManager != null))
                        {
                            m_NetDataManager.DestroyQuestData();
                        }

                        //送信OKにして
                        ResetValue();

                        //★ワンタイムトークンを無効値にしておく
                        m_OneTimeToken = null;

                        // ResetValue above cleared m_NextSequenceTitle, so the title scene is
                        // requested only once per return.
                        GameLoader.LoadAsync("title");
                    }
                }
            }
            else
            {
                // Success handling. Either an original message is shown, or the connect indicator
                // is ended and m_NextSequenceOK is raised once the dialog has closed.
                if(m_ConnectSuccess == true)
                {
                    if((m_FuncError == true) || (m_SuccessMessage == true))
                    {
                        // Continuing is forced unless a message pause was requested. The pause
                        // flag thus also decides whether the shown message continues
                        // automatically.
                        bool force_continue = (m_PauseConnectMessage == true) ? false : true;
                        // The same value as m_TitleError, passed on so the dialog can offer a way
                        // back to the title.
                        bool title_flag = (m_TitleError == true) ? true : false;
                        // Shows m_OriginalMessage as a function error or success message, passing
                        // on the two flags worked out just above.
                        ConnectDialog.Instance().ConnectOriginal(m_OriginalMessage, m_FuncError, force_continue, title_flag);

                        //成功メッセージの場合は通信終了しない
                        //テキストデータDL完了文言を消す処理
                        if(m_SuccessMessage == false)
                        {
                            // Example: with m_SuccessMessage true and m_FuncError false, success
                            // stays set. The next frame, both flags are false, so the else branch
                            // ends the connection and raises m_NextSequenceOK.
                            m_ConnectSuccess = false;
                        }

                        // Both flags are cleared after display, so the message is not shown again
                        // on the next frame.
                        m_ConnectFail = false;
                        m_SuccessMessage = false;
                    }
                    else
                    {
                        //左下の接続中文言を削除
                        if(ConnectDialog.Instance().IsStart() == true)
                        {
                            // Removes the in-progress indicator only if the dialog reports one was
                            // started.
                            ConnectDialog.Instance().ConnectEnd();
                        }

                        //メッセージ切り替え等の時、接続メッセージ止めとく
                        if(m_PauseConnectMessage == true)
                        {
                            // Pauses the connect message and clears the flag. m_ConnectSuccess
                            // stays true, so the close check below runs on a later frame.
                            ConnectDialog.Instance().ConnectPause();
                            m_PauseConnectMessage = false;
                        }
                        else
                        {
                            // Success is only confirmed once the connect window or the
                            // original-message window reports closed. Until then this branch
                            // repeats every frame.
                            if((ConnectDialog.Instance().IsWindowClosed() == true) ||
                               (ConnectDialog.Instance().IsOriginalClosed() == true))
                            {
                                ConnectDialog.Instance().Reset();

                                // Cleared together with raising m_NextSequenceOK, so success is
                                // reported once.
                                m_ConnectSuccess = false;

                                //通信正常終了
                                m_NextSequenceOK = true;
                            }
                        }

                        //★ワンタイムトークンを無効値にしておく
                        m_OneTimeToken = null;
                    }
                }

                // Independent of the success branch, so a failure notice is handled on the same
                // frame as other state.
                if(m_ConnectFail == true)
                {
                    //切断メッセージの削除
                    ConnectDialog.Instance().ConnectFail();

                    m_ConnectFail = false;
                }

                // After an error message's original window closes, the dialog's title setting
                // chooses between going back to the title and reporting NG. Neither flag is
                // cleared here.
                if(ConnectDialog.Instance().IsErrorMessage() == true)
                {
                    if(ConnectDialog.Instance().IsOriginalClosed() == true)
                    {
                        // Going to the title is handled by the title branch above, starting from
                        // the next frame.
                        if(ConnectDialog.Instance().IsErrorTitle() == true)
                        {
                            m_NextSequenceTitle = true;
                        }
                        else
                        {
                            m_NextSequenceNG = true;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only resuming does anything. Entering the background leaves all state unchanged.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if(pause)
        {
        }
        else
        {
            //バックグラウンドから復帰した時にメンテナンス中でサーバーにアクセスしていないメンテナンスもの中のメンテナンス情報は古いので最新に更新しておく
            if(IsMaintenanceMode() == true)
            {
                // The stored start date and rest time may be stale after time in the background,
                // so maintenance status is requested from the server again.
                RequestXmlCheckMaintenance();
            }
        }
    }

    //メンテナンス更新
    private void _UpdateMaintenance()
    {
        // time_up means the rest time has passed. maybe_changing_time means the current clock is
        // earlier than the start, such as after a manual clock change. Either ends maintenance.
        bool time_up = false;
        // Set when the current date or time is earlier than the stored start, which this code
        // treats as the same outcome as time running out.
        bool maybe_changing_time = false;

        // The invariant culture keeps '/' as the only separator, giving six numeric fields in
        // year, month, day, hour, minute, second order.
        string now_time = System.DateTime.Now.ToString("yyyy/MM/dd/HH/mm/ss", System.Globalization.CultureInfo.InvariantCulture);
        string start_time = m_NetDataManager.maintenanceStartDate;
        // One second is added to the stored rest time. For example, a rest time of 600 gives 601,
        // and that is the threshold used below.
        int max_rest_time = m_NetDataManager.maintenanceRestTime + 1;

        // The stored start date must use the same six-field slash format. With fewer fields, the
        // indexing below throws IndexOutOfRangeException.
        string[] now_array = now_time.Split(new Char[] { '/' });
        string[] start_array = start_time.Split(new Char[] { '/' });

        // time_over_seconds holds seconds elapsed in the current day. time_over_over_seconds holds
        // either the seconds left in the start day or the start's time of day, depending on the
        // branch.
        int time_over_seconds = 0;
        int time_over_over_seconds = 0;
        // Starts at the full threshold. Each branch subtracts elapsed seconds when time is not yet
        // up.
        int time_calc_rest_seconds = max_rest_time;

        int now_year = 0;
        // A failed parse only asserts, and the field stays 0, so the comparison still runs with
        // that value.
        if(int.TryParse(now_array[0], out now_year) == false)
        {
            DebugCommon.Assert(false, null);
        }
        int now_month = 0;
        if(int.TryParse(now_array[1], out now_month) == false)
        {
            DebugCommon.Assert(false, null);
        }
        int now_day = 0;
        if(int.TryParse(now_array[2], out now_day) == false)
        {
            DebugCommon.Assert(false, null);
        }

        int now_hour = 0;
        if(int.TryParse(now_array[3], out now_hour) == false)
        {
            DebugCommon.Assert(false, null);
        }
        int now_minute = 0;
        if(int.TryParse(now_array[4], out now_minute) == false)
        {
            DebugCommon.Assert(false, null);
        }
        int now_second = 0;
        if(int.TryParse(now_array[5], out now_second) == false)
        {
            DebugCommon.Assert(false, null);
        }

        // The start fields are parsed the same way as the current ones, and a failure leaves the
        // field at 0.
        int start_year = 0;
        if(int.TryParse(start_array[0], out start_year) == false)
        {
            DebugCommon.Assert(false, null);
        }
        int start_month = 0;
        if(int.TryParse(start_array[1], out start_month) == false)
        {
            DebugCommon.Assert(false, null);
        }
        int start_day = 0;
        if(int.TryParse(start_array[2], out start_day) == false)
        {
            DebugCommon.Assert(false, null);
        }

        int start_hour = 0;
        if(int.TryParse(start_array[3], out start_hour) == false)
        {
            DebugCommon.Assert(false, null);
        }
        int start_minute = 0;
        if(int.TryParse(start_array[4], out start_minute) == false)
        {
            DebugCommon.Assert(false, null);
        }
        int start_second = 0;
        if(int.TryParse(start_array[5], out start_second) == false)
        {
            DebugCommon.Assert(false, null);
        }

        //年を比較
        if(now_year != start_year)
        {
            // Any later year counts as time up, however much or little time has actually passed.
            if(now_year > start_year)
            {
                time_up = true;
            }
            else
            {
                // An earlier year means the device clock is before the start.
                maybe_changing_time = true;
            }
        }
        else
        {
            //月を比較
            if(now_month != start_month)
            {
                //月によって日数が変わる
                int month_days = DateTime.DaysInMonth(start_year, start_month);

                // Only the start month's length is used for days. Example: start 31st at 23:00:00
                // and now the 1st of the next month at 00:30:00 give 1800 + 3600 + 0 + 0 = 5400
                // seconds.
                if(now_month > start_month)
                {
                    //月がまたいだ
                    time_over_seconds = now_hour * 3600 + now_minute * 60 + now_second;

                    // Seconds from the start time to midnight. A start at 23:00:00 leaves 86400 -
                    // 82800 = 3600.
                    time_over_over_seconds = 24 * 3600 - (start_hour * 3600 + start_minute * 60 + start_second);
                    // Each branch after month rollover sums the seconds left on the start day, the
                    // full days between, and the seconds elapsed today.
                    if((time_over_seconds + time_over_over_seconds + 3600 * 24 * (month_days - start_day) + 3600 * 24 * (now_day - 1)) >= max_rest_time)
                    {
                        // Elapsed seconds reached the threshold, so maintenance is over.
                        time_up = true;
                    }
                    else
                    {
                        // Leaves the seconds still to wait. With a threshold of 6000 and 5400
                        // elapsed, 600 remain.
                        time_calc_rest_seconds -= (time_over_seconds + time_over_over_seconds + 3600 * 24 * (month_days - start_day) + 3600 * 24 * (now_day - 1));
                    }
                }
                else
                {
                    // The same year with an earlier month means the clock is before the start.
                    maybe_changing_time = true;
                }
            }
            else
            {
                //日を比較
                if(now_day != start_day)
                {
                    // Later day in the same month. Example: start on day 5 at 23:00:00 and now day
                    // 6 at 01:00:00 give 3600 + 3600 + 0 = 7200 seconds.
                    if(now_day > start_day)
                    {
                        //大きい
                        time_over_seconds = now_hour * 3600 + now_minute * 60 + now_second;

                        time_over_over_seconds = 24 * 3600 - (start_hour * 3600 + start_minute * 60 + start_second);
                        // Full days strictly between the two dates are added as 86400 seconds
                        // each, so on consecutive days the term is 0.
                        if((time_over_seconds + time_over_over_seconds + 3600 * 24 * (now_day - start_day - 1)) >= max_rest_time)
                        {
                            time_up = true;
                        }
                        else
                        {
                            // Remaining seconds are the threshold minus the elapsed total worked
                            // out on the line above.
                            time_calc_rest_seconds -= (time_over_seconds + time_over_over_seconds + 3600 * 24 * (now_day - start_day - 1));
                        }
                    }
                    else
                    {
                        // An earlier day in the same month is treated as a clock change.
                        maybe_changing_time = true;
                    }
                }
                else
                {
                    // Same day: both values become seconds since midnight so they can be
                    // subtracted directly.
                    time_over_seconds = now_hour * 3600 + now_minute * 60 + now_second;
                    // For example, a start at 10:00:00 is 36000 seconds since midnight.
                    time_over_over_seconds = start_hour * 3600 + start_minute * 60 + start_second;

                    // Example: now 10:05:00 is 36300, which is 300 seconds after a 36000 start.
                    // With a threshold of 601, 301 seconds remain.
                    if(time_over_seconds > time_over_over_seconds)
                    {
                        if((time_over_seconds - time_over_over_seconds) >= max_rest_time)
                        {
                            time_up = true;
                        }
                        else
                        {
                            // If the current time equals the start time exactly, neither branch
                            // runs, and the remaining seconds stay at the full threshold.
                            time_calc_rest_seconds -= (time_over_seconds - time_over_over_seconds);
                        }
                    }
                    else if(time_over_seconds != time_over_over_seconds)
                    {
                        // A time of day earlier than the start, on the same date, is treated as a
                        // clock change.
                        maybe_changing_time = true;
                    }
                }
            }
        }

        // Both outcomes close maintenance through the same window. Until that window reports
        // closed, this block repeats every frame.
        if((time_up == true) || (maybe_changing_time == true))
        {
            //時間が経ったので通信しに行ってよい

            //タイムアップしたことを表示するウィンドウを出す
            //ウィンドウを出したらメンテナンス終了とする
            MaintenanceManager.Instance().SetRestTimeZero();

            // Asks the maintenance window to show that maintenance is over. The data below is only
            // cleared after it closes.
            MaintenanceManager.Instance().FinishMaintenanceWindow();

            // Clearing the start date and rest time makes IsMaintenanceMode false, which lets
            // Update reach the title branch on the next frame.
            if(MaintenanceManager.Instance().IsMaintenanceWindowClosed() == true)
            {
                //時間が経ったから通信無しで通信しに行ってよいをOKに設定
                m_NetDataManager.maintenanceStartDate = string.Empty;
                // Together with the cleared date, this stops Update from calling
                // _UpdateMaintenance again.
                m_NetDataManager.maintenanceRestTime = 0;

                //サーバーからデータを取ってきて元に戻ったねする。
                m_NextSequenceTitle = true;

                //ゲームデータのセーブが必要
                m_ToTitleSave = true;
            }
        }
        else
        {
            // Pushes the countdown to the maintenance window every frame while time remains.
            MaintenanceManager.Instance().restSecond = time_calc_rest_seconds;

            // The ConnectDialog instance is tested before use. Cameras are masked only when its
            // window is closed.
            if((ConnectDialog.Instance()) && ConnectDialog.Instance().IsWindowClosed() == true)
            {
                //表示物の制御と入力受付
                CameraMask.Instance().CameraMaskAllOn();
            }
        }
    }

    /// <summary>
    /// Builds a one-button alert from TextData. Each text that contains "?????" is replaced by a
    /// built-in UTF-8 fallback string.
    /// </summary>
    private void _OpenVersionUpdateWindow()
    {
        //OKボタン
        string[] buttons = new string[1];

        // Each of the three texts is checked separately, so one failed lookup does not replace the
        // others.
        string title = TextData.GetTextByID(TEXT_ID_VERSION_TITLE);
        // The marker check is substring-based, so a text that contains "?????" anywhere is
        // replaced in full.
        if(title.Contains("?????") == true)
        {
            byte[] utfBytes = { 0xE6, 0x9B, 0xB4, 0xE6, 0x96, 0xB0, 0xE9, 0x80, 0x9A, 0xE7, 0x9F, 0xA5 };
            title = System.Text.Encoding.UTF8.GetString(utfBytes);
        }

        string message = TextData.GetTextByID(TEXT_ID_VERSION_INFO);
        if(message.Contains("?????") == true)
        {
            byte[] utfBytes = { 0xE6, 0xB8, 0xB8, 0xE6, 0x88, 0x8F, 0xE7, 0x89, 0x88, 0xE6, 0x9C, 0xAC, 0xE9, 0x9C, 0x80, 0xE8, 0xA6, 0x81, 0xE6, 0x9B, 0xB4, 0xE6, 0x96, 0xB0 };
            byte[] utfBytes2 = { 0xE8, 0xAF, 0xB7, 0xE6, 0x8C, 0x89, 0xE4, 0xB8, 0x8B, 0xE3, 0x80, 0x90, 0xE6, 0x9B, 0xB4, 0xE6, 0x96, 0xB0, 0xE3, 0x80, 0x91, 0xE6, 0x8C, 0x89, 0xE9, 0x92, 0xAE };
            // The fallback message is two decoded parts joined by a newline and "AppStore".
            message = System.Text.Encoding.UTF8.GetString(utfBytes) + "\nAppStore" + System.Text.Encoding.UTF8.GetString(utfBytes2);
        }

        string buttonText = TextData.GetTextByID(TEXT_ID_VERSION_BUTTON);
        if(buttonText.Contains("?????") == true)
        {
            byte[] utfBytes = { 0xE6, 0x9B, 0xB4, 0xE6, 0x96, 0xB0 };
            buttonText = System.Text.Encoding.UTF8.GetString(utfBytes);
        }


        // The alert has a single button, so any click closes it through _CloseVersionUpdateWindow.
        buttons[0] = buttonText;

        // The alert is shown through the shared m_Etcetera helper.
        m_Etcetera.ShowAlertWithTitleMessageAndButtons(title, message, buttons);
        // Subscribes for one click. The handler unsubscribes itself, so each opening handles
        // exactly one button press.
        EtceteraAndroidManager.alertButtonClickedEvent += _CloseVersionUpdateWindow;
    }

    /// <summary>
    /// Any button text leads to the same result, so clickText is not examined.
    /// </summary>
    private void _CloseVersionUpdateWindow(string clickText)
    {
        //エラーの処理へ
        m_NextSequenceNG = true;

        // Unsubscribing here prevents a later, unrelated alert click from reaching this handler
        // again.
        EtceteraAndroidManager.alertButtonClickedEvent -= _CloseVersionUpdateWindow;

        // Hides the alert before leaving the app for the update page.
        m_Etcetera.HideActiveView();

        // Opens a fixed update address with Application.OpenURL after setting NG, so the game
        // takes its error path.
        Application.OpenURL("http://update.example/coinsaga/update/?pf=DOWNJOY");
    }

    //メンテナンス中かどうかの判定
    public bool IsMaintenanceMode()
    {
        // Defaults to false, so before Start assigns m_NetDataManager the answer is false.
        bool result = false;

        // All four conditions are required: DataManager present, rest time above 0, a non-empty
        // start date, and a maintenance window state other than none.
        if((m_NetDataManager != null) && (m_NetDataManager.maintenanceRestTime > 0) &&
           (string.IsNullOrEmpty(m_NetDataManager.maintenanceStartDate) == false) &&
           (MaintenanceManager.Instance().IsMaintenanceWindowNone() == false))
        {
            result = true;
        }

        return result;
    }


    //変数を初期化する
    public void ResetValue()
    {
        // Resets the dialog first, so no message stays on screen while the flags it was driven by
        // are cleared.
        ConnectDialog.Instance().Reset();

        //テキスト文言保存用変数
        m_OriginalMessage = string.Empty;

        //接続終了フラグ [true = 正常終了]
        m_ConnectSuccess = false;
        // Every connection result flag returns to false, so Update sees no pending result
        // afterwards.
        m_ConnectFail = false;
        m_SuccessMessage = false;
        //機能エラーチェック
        m_FuncError = false;
        m_TitleError = false;

        //ゲーム終了確認
        //タイトルへ戻る
        m_ToTitleFade = false;
        // Return-to-title state is cleared too, which ends the title branch in Update.
        m_ToTitleSave = false;
        //処理続行:OK
        m_NextSequenceOK = false;
        //処理続行:NG
        m_NextSequenceNG = false;
        //処理続行:タイトルへ戻る
        m_NextSequenceTitle = false;

        // Clears the request XML error that requestXmlError exposes.
        m_RequestXmlError = false;

        //メッセージ切り替え等の時、接続メッセージ止めてんろ
        m_PauseConnectMessage = false;

        //ゲームバージョン変更フラグ
        m_VersionUpdate = false;

        //通信中か
        m_ConnectingWWW = false;

        //通信待機時間
        m_ReceiveWaitTime = CONNECT_WAIT_TIME;


        //エラーメッセージフラグ
        m_NetworkErrorNo = 0;
        // The error number and text ID both return to 0.
        m_NetworkErrorTextID = 0;

        //通信時の機能
        m_FuncCallType = ENetworkCallType.eNETWORK_CALL_TYPE_NONE;

        //リバージョン関係
        m_ReversionNo = 0;
        // Both reversion counters return to 0.
        m_ReversionMax = 0;

        //ジェネラル変数初期化
        for(int i = 0; i < m_GeneralVal.Length; i++)
        {
            // Slots become boxed int 0, not null, so getGeneralVal returns 0 for unused slots.
            // m_OneTimeToken is not touched here.
            m_GeneralVal[i] = 0;
        }

        //表示物の制御と入力受付
        CameraMask.Instance().CameraMaskAllOn();
    }


    //接続ウィンドウ以外にウィンドウを出しているときや
    //フェード中は外部から
    //送信を許可しないとき false
    public bool IsSendServerOK()
    {
        //カメラに接続ダイアログが出ていたらFalseが戻ってきてサーバー接続できない
        return ((ConnectDialog.Instance().IsConnectWindowOK() == true) && (Fade.IsFade() == false));
    }

//接続ダイアログ以外のダイアログが開いている時
    public bool IsNetworkWindowOpen()
    {
        // The exact negation of ConnectDialog.IsConnectWindowOK, which is also the first condition
        // of IsSendServerOK.
        return !ConnectDialog.Instance().IsConnectWindowOK();
    }



    //通信に来るConnectを調べられる
    public bool IsCallTypeCorrect(ENetworkCallType callType)
    {
        // A plain value comparison, so aliases match. eNETWORK_CALL_TYPE_LOGIN and
        // eFUNC_USER_COUNT are both 5 and compare as equal.
        return(m_FuncCallType == callType);
    }



    //デバック用に人物名設定
    public void ReconfirmTestUserName()
    {
        // A userId of 0 or less counts as no registered user. Both m_NetDataManager and playerData
        // must be non-null.
        if(m_NetDataManager.playerData.userId <= 0)
        {
            // Only the name is replaced; userId is left as it was.
            m_NetDataManager.playerData.userName = "SampleTester";
        }
    }


    /// 作成
    private string _CreateXmlRpcMethodRequest(string methodName)
    {
        // Produces a method call with no params element. methodName is inserted as given, without
        // escaping.
        string requestXml = string.Empty;

        // Single-line header plus methodCall, with methodName as the only content.
        requestXml += "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\n<methodCall>\n<methodName>" + methodName + "</methodName>\n</methodCall>";

        DebugCommon.DebugLog("_XmlRpcRequest Method:" + methodName + "\n" + requestXml);

        return requestXml;
    }

    //リクエスト作成 ボディ部
    private string _CreateXmlRpcRequest(OrderedDictionary fieldArray, string methodName)
    {
        // Each dictionary entry becomes one separate param, in insertion order. For example,
        // {"id": 5, "name": "a"} gives an int param 5 followed by a string param "a".
        string requestXml = string.Empty;

        requestXml += "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\n" +
            "<methodCall>\n" +
            "<methodName>" + methodName + "</methodName>\n" +
            "<params>";

        // The keys are not written, so the order of insertion alone fixes the argument order the
        // server receives.
        requestXml += _CreateXmlRpcRequestValue(fieldArray);

        requestXml += "\n</params>" +
            "\n</methodCall>";

        DebugCommon.DebugLog("_XmlRpcRequest Simple:" + methodName + "\n" + requestXml);

        return requestXml;

    }

    //配列が一個
    private string _CreateXmlRpcArrayRequest(OrderedDictionary[] fieldArray, string methodName)
    {
        // Sends one param whose array holds one nested array per dictionary.
        string requestXml = string.Empty;

        requestXml += "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\n" +
            "<methodCall>\n" +
            "<methodName>" + methodName + "</methodName>\n" +
            "<params>\n<param>\n<value><array><data>";

        // An empty fieldArray leaves the outer array with no data items.
        requestXml += _CreateXmlRpcRequestArrayValue(fieldArray);

        requestXml += "\n</data></array></value>\n</param>" +
            "\n</params>" +
            "\n</methodCall>";

        DebugCommon.DebugLog("_XmlRpcRequest Array:" + methodName + "\n" + requestXml);

        return requestXml;
    }

    //配列が二個
    private string _CreateXmlRpcArray2Request(OrderedDictionary fieldArray1, OrderedDictionary[] fieldArray2,
        string methodName, int arrayType = 1)   // 0:必ず配列にする 1:１個の時はしない
    {
        // Scalar params from fieldArray1 come first, then one param built from fieldArray2.
        // arrayType 0 always wraps that param in an array; 1 wraps it only when there are two or
        // more dictionaries.
        string requestXml = string.Empty;

        requestXml += "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\n" +
            "<methodCall>\n" +
            "<methodName>" + methodName + "</methodName>\n" +
            "<params>";

        requestXml += _CreateXmlRpcRequestValue(fieldArray1);

        requestXml += "\n<param>";
        // With arrayType 1 and one dictionary, the param holds that single nested array directly.
        // Any other arrayType value, such as 2, never adds the wrapper.
        if((arrayType == 0) || ((arrayType == 1) && (fieldArray2.Length > 1)))
        {
            requestXml += "\n<value><array><data>";
        }

        // The same nested-array builder as the single-array request.
        requestXml += _CreateXmlRpcRequestArrayValue(fieldArray2);

        if((arrayType == 0) || ((arrayType == 1) && (fieldArray2.Length > 1)))
        {
            requestXml += "\n</data></array></value>";
        }
        requestXml += "\n</param>";
        requestXml += "\n</params>" +
            "\n</methodCall>";

        DebugCommon.DebugLog("_XmlRpcRequest Array2:" + methodName + "\n" + requestXml);

        return requestXml;
    }

    //配列が三個
    private string _CreateXmlRpcArray3Request(OrderedDictionary fieldArray1, OrderedDictionary[] fieldArray2, OrderedDictionary[] fieldArray3,
        string methodName, int arrayType = 1)   // 0:必ず配列にする 1:１個の時はしない
    {
        // The same layout as the Array2 request, but the last param also carries the fieldArray3
        // block.
        string requestXml = string.Empty;

        requestXml += "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\n" +
            "<methodCall>\n" +
            "<methodName>" + methodName + "</methodName>\n" +
            "<params>";

        requestXml += _CreateXmlRpcRequestValue(fieldArray1);

        requestXml += "\n<param>";
        // The wrapper decision looks only at fieldArray2.Length, even though fieldArray3's block
        // is written inside the same param.
        if((arrayType == 0) || ((arrayType == 1) && (fieldArray2.Length > 1)))
        {
            requestXml += "\n<value><array><data>";
        }

        // The combined output follows the pattern shown above _CreateXmlRpcRequestArrayValue2.
        requestXml += _CreateXmlRpcRequestArrayValue2(fieldArray2, fieldArray3);

        if((arrayType == 0) || ((arrayType == 1) && (fieldArray2.Length > 1)))
        {
            requestXml += "\n</data></array></value>";
        }
        requestXml += "\n</param>";
        requestXml += "\n</params>" +
            "\n</methodCall>";

        DebugCommon.DebugLog("_XmlRpcRequest Array2:" + methodName + "\n" + requestXml);

        return requestXml;
    }


    //同じ情報が複数送れる時
    private string _CreateXmlRpcRequestValue(OrderedDictionary fieldArray)
    {
        // Returns an empty string for an empty dictionary, which gives an empty params element.
        string text = string.Empty;


        // OrderedDictionary enumerates in insertion order, which is what keeps the params ordered.
        IDictionaryEnumerator keys = fieldArray.GetEnumerator();

        while(keys.MoveNext())
        {
            string typeName = "int";
            // A null value throws NullReferenceException here.
            System.Type type = keys.Value.GetType();

            string orderedValue = string.Empty;
            orderedValue = keys.Value.ToString();

            // Strings are entity-encoded. float and int keep their ToString text. Any other type,
            // such as bool or double, keeps the "int" tag with its ToString text.
            if(type == typeof(string))
            {
                typeName = "string";

                orderedValue = Utility.EntityEncode(orderedValue);
            }

            if(type == typeof(float))
            {
                typeName = "float";
            }

            if(type == typeof(int))
            {
                typeName = "int";
            }

            // Each value is wrapped in its own param element.
            text += "\n<param>\n<value>\n<" + typeName + ">" + orderedValue + "</" + typeName + ">\n</value>\n</param>";
        }

        return text;
    }

    /// <summary>
    /// The same type mapping as _CreateXmlRpcRequestValue, but emits bare value elements with no
    /// param wrapper, so the result can sit inside an array's data.
    /// </summary>
    private string _CreateXmlRpcRequestValue2(OrderedDictionary fieldArray)
    {
        string text = string.Empty;


        IDictionaryEnumerator keys = fieldArray.GetEnumerator();

        while(keys.MoveNext())
        {
            string typeName = "int";
            System.Type type = keys.Value.GetType();

            string orderedValue = string.Empty;
            orderedValue = keys.Value.ToString();

            if(type == typeof(string))
            {
                typeName = "string";

                orderedValue = Utility.EntityEncode(orderedValue);
            }

            if(type == typeof(float))
            {
                typeName = "float";
            }

            if(type == typeof(int))
            {
                typeName = "int";
            }

            // Only the value element is written here, with no param wrapper.
            text += "\n<value>\n<" + typeName + ">" + orderedValue + "</" + typeName + ">\n</value>";
        }

        return text;
    }

    /// <summary>
    /// Each dictionary becomes one nested array whose items are its values in insertion order. An
    /// empty input returns an empty string.
    /// </summary>
    private string _CreateXmlRpcRequestArrayValue(OrderedDictionary[] fieldArray)
    {
        string text = string.Empty;

        for(int i = 0; i < fieldArray.Length; i++)
        {
            OrderedDictionary dic = fieldArray[i];

            // Every dictionary gets its own array, even one with a single entry.
            text += "\n<value><array><data>";

            IDictionaryEnumerator keys = dic.GetEnumerator();

            while(keys.MoveNext())
            {
                string typeName = "int";
                System.Type type = keys.Value.GetType();

                string orderedValue = string.Empty;
                orderedValue = keys.Value.ToString();

                if(type == typeof(string))
                {
                    typeName = "string";

                    orderedValue = Utility.EntityEncode(orderedValue);
                }

                if(type == typeof(float))
                {
                    typeName = "float";
                }

                if(type == typeof(int))
                {
                    typeName = "int";
                }

                text += "\n<value><" + typeName + ">" + orderedValue + "</" + typeName + "></value>";
            }

            // Closes the nested array for this dictionary.
            text += "\n</data></array></value>";
        }

        return text;
    }

    //少し面倒な構造
    //[1〜13,[1][2][3][4][5][6][7][8][9]]
    private string _CreateXmlRpcRequestArrayValue2(OrderedDictionary[] fieldArray1, OrderedDictionary[] fieldArray2)
    {
        // First writes one nested array per fieldArray1 dictionary, then one extra array that
        // holds a nested array per fieldArray2 dictionary.
        string text = string.Empty;

        // These arrays sit directly in the caller's data, ahead of the grouped block.
        for(int i = 0; i < fieldArray1.Length; i++)
        {
            OrderedDictionary dic = fieldArray1[i];

            text += "\n<value><array><data>";

            IDictionaryEnumerator keys = dic.GetEnumerator();

            while(keys.MoveNext())
            {
                string typeName = "int";
                System.Type type = keys.Value.GetType();

                string orderedValue = string.Empty;
                orderedValue = keys.Value.ToString();

                if(type == typeof(string))
                {
                    typeName = "string";

                    orderedValue = Utility.EntityEncode(orderedValue);
                }

                if(type == typeof(float))
                {
                    typeName = "float";
                }

                if(type == typeof(int))
                {
                    typeName = "int";
                }

                text += "\n<value><" + typeName + ">" + orderedValue + "</" + typeName + "></value>";
            }

            text += "\n</data></array></value>";
        }

        //２番目（複数行送れる方の配列）のくくり
        text += "\n<value><array><data>";
        // The grouping array is written even when fieldArray2 is empty, so the server always
        // receives that last item, possibly as an empty array.
        for(int i = 0; i < fieldArray2.Length; i++)
        {
            OrderedDictionary dic = fieldArray2[i];

            text += "\n<value><array><data>";

            IDictionaryEnumerator keys = dic.GetEnumerator();

            while(keys.MoveNext())
            {
                string typeName = "int";
                System.Type type = keys.Value.GetType();

                string orderedValue = string.Empty;
                orderedValue = keys.Value.ToString();

                if(type == typeof(string))
                {
                    typeName = "string";
                }

                if(type == typeof(float))
                {
                    typeName = "float";
                }

                if(type == typeof(int))
                {
                    typeName = "int";
                }

                text += "\n<value><" + typeName + ">" + orderedValue + "</" + typeName + "></value>";
            }

            text += "\n</data></array></value>";
        }

        // Closes the grouping array opened before the fieldArray2 loop.
        text += "\n</data></array></value>";

        return text;
    }

    //値が入って来ているか
    private bool _IsAnalyzeNullXml(string resultXml)
    {
        // Reports whether the response contains a nil element, which the server returns when
        // arguments are missing.
        bool NullCheck = false;

        // Splitting on '<' gives pieces that each start just after a '<'. A null resultXml throws
        // here.
        string[] text = resultXml.Split(new Char[] { '<' });

        for(int i = 0; i < text.Length; i++)
        {
            // Putting '<' back makes each piece run from one tag to just before the next tag.
            string txt = "<" + text[i];

            // Only an exact match counts. "<value><nil/></value>" matches, but "<nil/>\n</value>"
            // does not, because the piece keeps the newline.
            if(txt.CompareTo("<nil/>") == 0)
            {
                //サーバー側で、引数不足のエラーを返している。
                NullCheck = true;
                break;
            }
        }

        // Stops at the first match, so the result is true if the response has at least one such
        // nil.
        return NullCheck;
    }


}
