//=============================================================================
/**
 *  @file   MenuPageItem.cs
 *  @brief  メニュー画面（アイテム）
 *  @date   2013/01/30
 */
//=============================================================================

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the item menu page as one state machine over EMenuItemState, covering the use-item list,
/// the receive box with its card and item tabs, paging, card detail and a family of popups. Update
/// runs the handler for m_State each frame. Every move goes through _ChangeState, which runs the
/// old state's exit, switches the state and runs the new state's init. Most out and back states
/// play an animation and then jump to m_NextState, which the caller sets before the change and the
/// exit handler puts back to NONE.
/// </summary>
public class MenuPageItem : MenuPageBase
{
	/// <summary>
	/// Sprite shown in a receive row when its receiveID is 100001. Every other item takes its
	/// sprite from its databaseItem entry.
	/// </summary>
	private const string	STONE_SPRITE_NAME	= "icon_marveloustone";			// 魔王石のスプライト名

	/// <summary>
	/// Page size for both receive tabs. A list index is always slot + pageNo * 10, so slot 3 on
	/// page 2 is list entry 23.
	/// </summary>
	private const int		RECEIVE_ITEM_MAX_PAGE				= 10;		// ページ内で表示するアイテム受け取りボックス数
	/// <summary>
	/// Display cap for the box total and for the page labels. A total of 1234 shows as "999+", and
	/// a page number of 1000 or more shows as 999.
	/// </summary>
	private const int		RECEIVE_TOTAL_VISIBLE_MAX			= 999;		// アイテム受け取りボックス数の表示最大値
	/// <summary>
	/// Display cap for the tab balloons. A tab with 100 entries shows "99+".
	/// </summary>
	private const int		RECEIVE_BALOON_VISIBLE_MAX			= 99;		// タブ横の吹き出し表示最大値
	private const int		SCROLL_BAR_VISIBLE_NUM				= 3;		// スクロールバー表示条件

	//! プレハブのパス
	private const string PREFAB_PATH = "UI/prefab/parts/menu/item/";
	//! ポップアップのパネル名
	private const string POPUP_PANEL_NAME = "Panel(POPUP)";

	//! 報酬付与確認ポップアップのリソース名
	public readonly string[] POPUP_RESOURCE_NAME = new string[(int)EMenuItemPopupType.eSTATE_ITEM_POPUP_GET_TALL_ERROR+1]
	{
		"item_use_confirm" ,
		"item_use_finish",
		"item_get_confirm",
		"item_get_error",
		"item_getall_confirm",
		"item_getall_finish",
		"item_get_error",
	};

	/// <summary>
	/// Prefab name under the rewards folder, loaded by _InitStateRewardItemUseIn.
	/// </summary>
	private const string ITEM_REWARD_NAME = "rewards_item";
	/// <summary>
	/// Use-list page prefab, loaded from the item folder on every entry to USE_IN.
	/// </summary>
	private const string ITEM_USE_NAME							= "item_hold_list";		// アイテム使用画面プレハブ名
	/// <summary>
	/// Receive-box page prefab, loaded from the item folder on every entry to RECEIVE_IN.
	/// </summary>
	private const string ITEM_GET_NAME							= "item_get_box";		// アイテム受け取り画面プレハブ名
	/// <summary>
	/// Card detail page, passed to LoadPageObject when a card image in the receive list is tapped.
	/// </summary>
	private const string DETAIL_OBJECT_NAME			= "common/card_detail";		// カード詳細のオブジェクト名
	private const string BG_NAME										= "menu_bg";	// 背景のオブジェクト名
	/// <summary>
	/// Dialog loaded from the result prefab folder when there are no usable items.
	/// </summary>
	private const string NO_ITEM_DIALOG_NAME = "result_dialog_no_item";		// ダイアログ「報酬はありません」のオブジェクト名

	/// <summary>
	/// Clip names on the page prefabs. The in clip is also sampled at 0.01 s right after it starts.
	/// </summary>
	private const string IN_ANIM_NAME					= "menu_in";		// in-アニメ名
	private const string OUT_ANIM_NAME				= "menu_out";		// out-アニメ名
	/// <summary>
	/// Clip names on the popup prefabs. One pair serves every popup the page opens.
	/// </summary>
	private const string IN_ANIM_POPUP_NAME					= "scale_in";		// in-アニメ名
	private const string OUT_ANIM_POPUP_NAME				= "scale_out";		// out-アニメ名
	/// <summary>
	/// Page-slide clips for the receive panel. Going forward plays to-left and then from-right.
	/// Going back plays to-right and then from-left. Tab switches count as forward.
	/// </summary>
	private const string TO_RIGHT_ANIM_NAME	= "menu_list_to_right";		// 右へ遷移アニメ名
	private const string TO_LEFT_ANIM_NAME		= "menu_list_to_left";		// 左へ遷移アニメ名
	private const string FROM_RIGHT_ANIM_NAME	= "menu_list_from_right";		// 右から遷移アニメ名
	private const string FROM_LEFT_ANIM_NAME	= "menu_list_from_left";		// 左から遷移アニメ名
	/// <summary>
	/// Sprite pairs for the two receive tabs. _UpdateReceiveTabUI gives the selected tab its ON
	/// sprite and the other tab its OFF sprite, in all three button states.
	/// </summary>
	private const string CARD_EXCEPT_BTN_ON					= "card_except_btn1";		// タブボタン「カード以外」ON時
	private const string CARD_EXCEPT_BTN_OFF				= "card_except_btn2";		// タブボタン「カード以外」OFF時
	private const string CARD_ONLY_BTN_ON						= "card_only_btn1";			// タブボタン「カードのみ」ON時
	private const string CARD_ONLY_BTN_OFF					= "card_only_btn2";			// タブボタン「カードのみ」OFF時

	/// <summary>
	/// Text IDs resolved through TextData.GetTextByID when labels are filled.
	/// </summary>
	private const int TEXT_ID_FRIEND_POINT_NAME				= 110016;			// テキストID：なかよし度
	private const int TEXT_ID_FOOTER_USE_ITEM					= 112029;			// テキストID：フッタボタン「アイテムをつかう」	
	private const int TEXT_ID_FOOTER_RECEIVE_BOX				= 112028;			// テキストID：フッタボタン「たからばこをうけとる」	
	private const int TEXT_ID_FOOTER_DETAIL						= 112038;			// テキストID：フッタボタン「詳細」
	private const int TEXT_ID_DETAIL_TITLE							= 130003;			// テキストID：カード情報ヘッダ
	private const int TEXT_ID_STAR_NAME								= 130094;			// テキストID： 魔軍マナ
	private const int TEXT_ID_ITEM_COUNT_SIGN							= 140007;			// テキストID: 個数の単位
	private const int TEXT_ID_HAVE									= 140005;			// テキストID：「所持数：」
	private const int TEXT_ID_STONE_NAME							= 143007;			// テキストID： 魔法石
	private const int TEXT_ID_HAVE2									= 143009;			// テキストID：「所持数」
	private const int TEXT_ID_HAVE_MAX								= 143010;			// テキストID：「最大所持数」
	private const int TEXT_ID_RECEIVE_MAX							= 144001;			// テキストID：箱から受け取れる最大値を超えた場合のメッセージ
	private const int TEXT_ID_NO_RECEIVE_INFO					= 144005;			// テキストID：受け取れる物がない場合の説明
	private const int TEXT_ID_ITEM_HAVE								= 144008;			// テキストID：「所持数」
	private const int TEXT_ID_RECEIVE_ERROR							= 144010;			// テキストID：受け取りエラー
	private const int TEXT_ID_ALL_OVER								= 144013;			// テキストID：「上限を超えたアイテムが…」		
	private const int TEXT_ID_RECEIVE_FINISH					= 144100;			// テキストID：受け取り成功
	private const int TEXT_ID_NUMOVER_INFO							= 144101;			// テキストID：受け取り限界値説明		
	private const int TEXT_ID_NO_RECEIVE_TITLE					= 144102;			// テキストID：受け取れる物はない			
	/// <summary>
	/// Base ID for sender names. The label uses 144103 + (receiveFromID - 1), so sender 1 reads ID
	/// 144103 and sender 3 reads ID 144105.
	/// </summary>
	private const int TEXT_ID_FROM_START							= 144103;			// テキストID：送り主の先頭
	private const int TEXT_ID_STAMINA								= 111005;			// テキストID：「スキルポイント」
	/// <summary>
	/// Arrow text placed between old and new values in every "old → new" count line.
	/// </summary>
	private const int TEXT_ID_R_ARROW										= 144202;					// テキストID：→
	private const int TEXT_ID_NUMOVER_TITLE							= 144203;			// テキストID：受け取り限界値説明		
	private const int TEXT_ID_NUMOVER_RECEIVE_INFO			= 144204;			// テキストID：受け取り限界値説明		

	private const int TEXT_ID_USE											= 145002;			// テキストID：使用しました
	private const int TEXT_ID_STAMINA_ERROR_INFO			= 145003;			// テキストID：スキルポイント全回してからアイテム使用を促す
	private const int TEXT_ID_STAMINA_ERROR_TITLE			= 145004;			// テキストID：スキルポイント全回してからアイテム使用を促す
	private const int TEXT_ID_ITEM_USE_ALERT				= 455007;			// テキストID：アイテム使用の注意事項

	//! メニュー画面を開く種別
	public enum EMenuItemOpenType
	{
		eSTATE_ITEM_OPEN_USE = 0,					// アイテム使用
		eSTATE_ITEM_OPEN_GET = 1,					// アイテム受け取り
	}

	//! ポップアップ種別
	public enum EMenuItemPopupType
	{
		/// <summary>
		/// Values are used as indexes into POPUP_RESOURCE_NAME, whose length is GET_TALL_ERROR + 1
		/// = 7, so the two must keep the same order. Both GET_ERROR and GET_TALL_ERROR resolve to
		/// the same error prefab.
		/// </summary>
		eSTATE_ITEM_POPUP_USE_CONFIRM = 0,			// 使用確認
		eSTATE_ITEM_POPUP_USE_FINISH = 1,			// 使用完了
		eSTATE_ITEM_POPUP_GET_CONFIRM = 2,			// 受け取り確認
		eSTATE_ITEM_POPUP_GET_ERROR = 3,			// 受け取りエラー
		eSTATE_ITEM_POPUP_GET_TALL_CONFIRM = 4,		// 一括受け取り確認
		eSTATE_ITEM_POPUP_GET_TALL_FINISH = 5,		// 一括受け取り完了
		eSTATE_ITEM_POPUP_GET_TALL_ERROR = 6,		// 一括受け取りエラー
	}

	//! メニュー画面状態
	public enum EMenuItemState
	{
		/// <summary>
		/// The numeric order matters. GoItemReceive and GoItemUse move to m_State + 1, which relies
		/// on each stable state sitting just before its out state, for example USE (1) before
		/// USE_OUT (2) and RECEIVE (30) before RECEIVE_OUT (31).
		/// </summary>
		eSTATE_ITEM_NONE = -1,						// -1  画面なし
		eSTATE_ITEM_USE_IN,								//  0  アイテム画面イン（使用）
		eSTATE_ITEM_USE,									//  1  アイテム画面（使用）
		eSTATE_ITEM_USE_OUT,							//  2  アイテム画面アウト（使用）
		eSTATE_ITEM_USE_BACK,							//  3  アイテム戻る（使用）
		//
		eSTATE_ITEM_REWARD_USE_IN,							//  4  アイテム画面イン（報酬付与）
		eSTATE_ITEM_REWARD_USE,									//  5  アイテム画面（報酬付与）
		eSTATE_ITEM_REWARD_USE_OUT,							//  6  アイテム画面アウト（報酬付与）
		eSTATE_ITEM_REWARD_USE_BACK,							//  7  アイテム戻る（報酬付与）
		/// <summary>
		/// Entering this state sends the reward-event request from its init.
		/// </summary>
		eSTATE_ITEM_REWARD_NETWORK_WAIT,					//  8  通信待ち（報酬付与）
		eSTATE_ITEM_REWARD_NETWORK_ERROR,					//  9  通信エラー（報酬付与）
		eSTATE_ITEM_USE_NUMOVER_IN,						// 10  アイテム管理画面イン（最大値超えメッセージ）
		eSTATE_ITEM_USE_NUMOVER,							// 11  アイテム管理画面（最大値超えメッセージ）
		eSTATE_ITEM_USE_NUMOVER_OUT,						// 12  アイテム管理画面アウト（最大値超えメッセージ）
		eSTATE_ITEM_USE_NO_ITEM_IN,						// 13  アイテム管理画面（アイテムを持っていない場合のメッセージ）
		eSTATE_ITEM_USE_NO_ITEM,							// 14  アイテム管理画面（アイテムを持っていない場合のメッセージ）
		eSTATE_ITEM_USE_NO_ITEM_OUT,						// 15  アイテム管理画面アウト（アイテムを持っていない場合のメッセージ）
		eSTATE_ITEM_USE_CONFIRM_IN,						// 16  アイテム管理画面イン（使用確認ポップアップ）
		eSTATE_ITEM_USE_CONFIRM,							// 17  アイテム管理画面（使用確認ポップアップ）
		eSTATE_ITEM_USE_CONFIRM_OUT,					// 18  アイテム管理画面アウト（使用確認ポップアップ）
		eSTATE_ITEM_USE_ERROR_IN,							// 19  アイテム管理画面イン（使用確認ポップアップエラー時）
		eSTATE_ITEM_USE_ERROR,							// 20  アイテム管理画面（使用確認ポップアップエラー時）
		eSTATE_ITEM_USE_ERROR_OUT,							// 21  アイテム管理画面アウト（使用確認ポップアップエラー時）
		eSTATE_ITEM_USE_FINISH_IN,						// 22  アイテム管理画面イン（使用完了ポップアップ）
		eSTATE_ITEM_USE_FINISH,							// 23  アイテム管理画面（使用完了ポップアップ）
		eSTATE_ITEM_USE_FINISH_OUT,						// 24  アイテム管理画面アウト（使用完了ポップアップ）
		/// <summary>
		/// Entered from the use confirm popup, which stays on screen while the use request is
		/// pending.
		/// </summary>
		eSTATE_ITEM_USE_NETWORK_WAIT,					// 25  通信待ち
		eSTATE_ITEM_USE_NETWORK_ERROR,					// 26  通信エラー
		//
		eSTATE_ITEM_RECEIVE_LIST_NETWORK_WAIT,			// 27  アイテム受け取り通信待ち
		/// <summary>
		/// The update of this state sends the menu back to My Page, because the receive box cannot
		/// be built without its list.
		/// </summary>
		eSTATE_ITEM_RECEIVE_LIST_NETWORK_ERROR,			// 28  アイテム受け取り通信エラー
		eSTATE_ITEM_RECEIVE_IN,							// 29  受け取りボックスイン
		eSTATE_ITEM_RECEIVE,							// 30  受け取りボックス
		eSTATE_ITEM_RECEIVE_OUT,						// 31  受け取りボックスアウト
		eSTATE_ITEM_RECEIVE_BACK,						// 32  受け取りボックス戻る
		//
		eSTATE_ITEM_RECEIVE_CHANGE_PAGE_IN,				// 33  受け取りボックスページ切り替えイン
		eSTATE_ITEM_RECEIVE_CHANGE_PAGE,				// 34  受け取りボックスページ切り替え
		eSTATE_ITEM_RECEIVE_CHANGE_PAGE_OUT,			// 35  受け取りボックスページ切り替えアウト
		eSTATE_ITEM_RECEIVE_CARD_DETAIL_IN,				// 36  受け取りボックスカード詳細イン
		eSTATE_ITEM_RECEIVE_CARD_DETAIL,				// 37  受け取りボックスカード詳細
		eSTATE_ITEM_RECEIVE_CARD_DETAIL_OUT,			// 38  受け取りボックスカード詳細アウト
		eSTATE_ITEM_RECEIVE_CONFIRM_IN,					// 39  アイテム受け取り確認ポップアップイン
		eSTATE_ITEM_RECEIVE_CONFIRM,					// 40  アイテム受け取り確認ポップアップ
		eSTATE_ITEM_RECEIVE_CONFIRM_OUT,				// 41  アイテム受け取り確認ポップアップアウト
		eSTATE_ITEM_RECEIVE_ERROR_IN,					// 42  アイテム受け取りエラーポップアップイン
		eSTATE_ITEM_RECEIVE_ERROR,						// 43  アイテム受け取りエラーポップアップ
		eSTATE_ITEM_RECEIVE_ERROR_OUT,					// 44  アイテム受け取りエラーポップアップアウト
		eSTATE_ITEM_RECEIVE_TALL_CONFIRM_IN,			// 45  一括受け取り確認ポップアップイン
		eSTATE_ITEM_RECEIVE_TALL_CONFIRM,				// 46  一括受け取り確認ポップアップ
		eSTATE_ITEM_RECEIVE_TALL_CONFIRM_OUT,			// 47  一括受け取り確認ポップアップアウト
		eSTATE_ITEM_RECEIVE_TALL_FINISH_IN,					// 48  一括受け取り完了ポップアップイン
		eSTATE_ITEM_RECEIVE_TALL_FINISH,					// 49  一括受け取り完了ポップアップ
		eSTATE_ITEM_RECEIVE_TALL_FINISH_OUT,				// 50  一括受け取り完了ポップアップアウト
		eSTATE_ITEM_RECEIVE_TALL_ERROR_IN,				// 51  一括受け取りエラーポップアップイン
		eSTATE_ITEM_RECEIVE_TALL_ERROR,					// 52  一括受け取りエラーポップアップ
		eSTATE_ITEM_RECEIVE_TALL_ERROR_OUT,				// 53  一括受け取りエラーポップアップアウト
		eSTATE_ITEM_RECEIVE_ITEM_NETWORK_WAIT,			// 54  アイテム受け取り通信待ち
		eSTATE_ITEM_RECEIVE_ITEM_NETWORK_ERROR,			// 55  アイテム受け取り通信エラー
		//
		eSTATE_ITEM_MAX,							
	}

	//! アイテム受け取りエラー状態
	public enum EReceiveItemErrorType
	{
		/// <summary>
		/// Set by the receive checks, by the bulk send and by a server reply with no results. The
		/// error popups read it to pick their texts and values.
		/// </summary>
		eRECEIVE_ITEM_ERROR_NONE			= 0,				// なし
		//
		eRECEIVE_ITEM_ERROR_OVER_CARD_NUM	,					// カードの所持数オーバー（個別）
		eRECEIVE_ITEM_ERROR_OVER_ITEM_NUM	,					// アイテムの所持数オーバー（個別）
		eRECEIVE_ITEM_ERROR_OVER_ITEM_VALUE	,					// アイテムの所持上限値オーバー（個別）
		/// <summary>
		/// Set when "get all" is tapped while the current page shows no rows.
		/// </summary>
		eRECEIVE_ITEM_ERROR_ALL_NOTHING		,					// 受け取れる物はない
		eRECEIVE_ITEM_ERROR_ALL_OVER_CARD_NUM,						// カードの所持数オーバー（一括）
		eRECEIVE_ITEM_ERROR_ALL_OVER_ITEM_NUM,						// アイテムの所持数オーバー（一括）
		eRECEIVE_ITEM_EEROR_ALL_OVER_ITEM_VALUE,					// アイテムの所持上限値オーバー（一括）
		/// <summary>
		/// Set when the receive request succeeds but both result lists come back empty.
		/// </summary>
		eRECEIVE_ITEM_ERROR_SERVER,									// サーバーエラー

		eRECEIVE_ITEM_ERROR_MAX,
	}

	//! アイテム受け取り種別
	public enum EReceiveItemSelectType
	{
		/// <summary>
		/// Chooses which list, page counter and row layout the receive box uses. It starts at
		/// CARD_ONLY and is re-chosen on the first RECEIVE_IN after PlayIn.
		/// </summary>
		eSTATE_ITEM_SELECT_TYPE_CARD_ONLY	= 0,				// カードボタンのみを表示
		eSTATE_ITEM_SELECT_TYPE_ITEM_ONLY	,					// アイテムボタンのみを表示
	}

	//! 使用アイテム情報
	private struct ItemInfo
	{
		/// <summary>
		/// Type and count of one usable item held, captured when the use list is built.
		/// </summary>
		public ItemData.EItemType	type;						// アイテムの種類
		public int					num;						// 所持数
	}

	//! 受け取りボックスの情報
	public struct ReceiveObjectInfo
	{
		/// <summary>
		/// Selects the sender text as TEXT_ID_FROM_START + receiveFromID - 1.
		/// </summary>
		public int		receiveFromID;							// 送り主ID
		/// <summary>
		/// Split on '-' by the row UI, which shows parts 1 and 2 as "part1/part2". It therefore
		/// needs at least three parts.
		/// </summary>
		public string	receiveYMD;								// 受け取り日付
		public string	receiveTime;							// 受け取り時間
		public int		receiveUniqueID;						// ユニークID
		/// <summary>
		/// Card ID on the card tab. On the item tab it is a server item ID, mapped with
		/// ItemData.GetItemIdByServerId, except 100001, which the code handles as the stone counted
		/// in playerData.dia.
		/// </summary>
		public int		receiveID;								// カードID・アイテムID
		/// <summary>
		/// Card level for cards and quantity for items. For point items the amount added is param ×
		/// quantity.
		/// </summary>
		public int		receiveInfo;							// レベル・個数
	}

	// 使用できるアイテム
	private readonly ItemData.EItemType[]	USE_ENABLE_ITEM	= new ItemData.EItemType[]
	{
		ItemData.EItemType.eITEM_TYPE_FRIENDSHIP_100,
		ItemData.EItemType.eITEM_TYPE_STAR_100,
		ItemData.EItemType.eITEM_TYPE_COIN_50,
		ItemData.EItemType.eITEM_TYPE_COIN_120,
		ItemData.EItemType.eITEM_TYPE_COIN_250,
		ItemData.EItemType.eITEM_TYPE_COIN_500,
		ItemData.EItemType.eITEM_TYPE_PORTION_HALF,
		ItemData.EItemType.eITEM_TYPE_PORTION,
	};
	
	/// <summary>
	/// Current state. NONE means closed, and _UpdateState has no case for it.
	/// </summary>
	private EMenuItemState		m_State;						// 状態
	/// <summary>
	/// Target for the out, back and page-change states. Callers set it before _ChangeState, and
	/// those states' exits reset it to NONE.
	/// </summary>
	private EMenuItemState		m_NextState;					// 次状態
	/// <summary>
	/// State left by the last _ChangeState. The receive request init reads it to tell a single
	/// receive (previous state RECEIVE) from a bulk one. The use update reads it to open the
	/// no-item dialog only right after USE_IN.
	/// </summary>
	private EMenuItemState		m_OldState;						// 旧状態

	/// <summary>
	/// Increased by Time.deltaTime at the end of every _UpdateState call.
	/// </summary>
	private float				m_Time;							// 状態遷移後の時間

	/// <summary>
	/// Last receive error. The single and bulk error popups and the bulk finish popup read it.
	/// </summary>
	private EReceiveItemErrorType	m_ReceiveItemError;			// 受け取りエラー状態

	private Transform			m_PopupPanel;					// ポップアップを生成する親パネル	
	/// <summary>
	/// The one popup on screen. Each popup's in-state init loads it under m_PopupPanel, and the
	/// matching out-state exit destroys it and sets it to null.
	/// </summary>
	private GameObject          m_PopupObj;						// ポップアップのプレハブオブジェクト

	/// <summary>
	/// The ten row objects table_00 to table_09 found inside the receive grid. They are not created
	/// here, only looked up and shown or hidden.
	/// </summary>
	private GameObject[]		m_ReceiveItemsObj;				// アイテム受け取りボックスオブジェクト
	/// <summary>
	/// table_10 of the receive grid, which holds the previous and next buttons.
	/// </summary>
	private GameObject			m_ReceiveBeforeNextObj;			// 「前」「次」ボタンのオブジェクト
	/// <summary>
	/// page_top of the receive page. It is cached on the first RECEIVE_IN while still null and used
	/// for page-slide animations, scroll locking and the tab balloons.
	/// </summary>
	private Transform			m_ReceivePanelTransform;		// アイテム受け取りボックスパネルトランスフォーム

	/// <summary>
	/// On the use page, an index into m_ItemInfoList. On the receive page, a slot from 0 to 9 on
	/// the current page that still needs the page offset added.
	/// </summary>
	private int 				m_SelectItemIndex;				// 使用選択したアイテム番号

	//アイテムデータ格納
	private ItemInfo[]	m_ItemInfoList;						// 使用アイテムリスト

	//アイテム受け取りデータ格納
	private List<ReceiveObjectInfo>	m_ReceiveCardList;			// カードのみ受け取りリスト
	/// <summary>
	/// Pending item and stone entries. They are rebuilt empty before each list request and indexed
	/// by slot + page * 10.
	/// </summary>
	private List<ReceiveObjectInfo>	m_ReceiveItemList;			// アイテムのみ受け取りリスト
	/// <summary>
	/// Cards returned by the last receive request. They are reset by _CreateReceiveResultInfo
	/// before every receive request.
	/// </summary>
	private List<ReceiveObjectInfo>	m_ReceiveCardResult;		// カード受け取り結果リスト
	private List<ReceiveObjectInfo>	m_ReceiveItemResult;		// アイテム受け取り結果リスト
	// 所持品の数値バックアップ
	private int 				m_OldHaveItemNum;				// 使用アイテムの旧所持数
	/// <summary>
	/// The currency or stamina value read just before a successful use. The finish popup shows it
	/// as the old side of "old → new".
	/// </summary>
	private int 				m_OldHaveValue;					// 使用アイテムの旧所持数値

	//アイテム受け取り画面データ格納
	private EReceiveItemSelectType	m_ReceiveSelectType;		// 受け取りモード
	/// <summary>
	/// Total box count. It is set from outside through receiveTotalNum and copied into playerData
	/// and the header balloon when the receive page opens and after each receive reply.
	/// </summary>
	private int						m_ReceiveTotalNum;			// 受け取りボックスの総量
	/// <summary>
	/// Number of rows filled on the current page. _UpdateReceiveObjectListUI recomputes it, and the
	/// get-all, loop and page-fix logic read it.
	/// </summary>
	private int						m_ReceiveEnableNum;			// 現在表示している受け取りボックスの量
	/// <summary>
	/// Zero-based page of the card tab.
	/// </summary>
	private int						m_ReceiveCardSelectPageNo;	// カード受け取りページ番号
	/// <summary>
	/// Zero-based index of the card tab's last page, so 0 means a single page.
	/// </summary>
	private int						m_ReceiveCardSelectPageMax;	// カード受け取りページネーションの最大
	private int						m_ReceiveItemSelectPageNo;	// アイテム受け取りページ番号
	private int						m_ReceiveItemSelectPageMax;	// アイテム受け取りページネーションの最大
	/// <summary>
	/// Set by PlayIn. The next RECEIVE_IN then picks the tab, zeroes both pages, recomputes both
	/// maxima and saves the clip range, and then clears it. Returning from card detail therefore
	/// keeps the tab and page.
	/// </summary>
	private bool					m_SelectIndexPageNew;		// 新規ならページ番号を0にしたい
	/// <summary>
	/// Clip range of the receive scroll panel as first loaded. It is restored on each list rebuild
	/// so that every page starts unscrolled.
	/// </summary>
	private Vector4					m_PanelBaseClipRange;		// パネルのクリップ範囲調整
	/// <summary>
	/// Ten reusable CardData, one per slot, filled for the current card page so that card detail
	/// can show the tapped slot.
	/// </summary>
	private List<CardData>			m_ReceiveCardData10;		// カード詳細画面用のカードデータ
	/// <summary>
	/// Direction of the next page slide. False means going back. _UpdateReceiveTabUI forces it to
	/// true.
	/// </summary>
	private bool					m_IsGoNextPage;				// 次ページへ遷移(isGoNextPage == falseのときは前ページへ戻る)
	/// <summary>
	/// Cap shown in the single-receive error popup when a point value would overflow, either 10000
	/// or 9999999.
	/// </summary>
	private int						m_ReceiveItemMaxValue;		// 受け取り可能な最大値
	
	//コンストラクタ
	public MenuPageItem()
	{
		//状態初期化
		m_State				= EMenuItemState.eSTATE_ITEM_NONE;
		m_NextState			= EMenuItemState.eSTATE_ITEM_NONE;
		m_OldState			= EMenuItemState.eSTATE_ITEM_NONE;

		m_Time				= 0.0f;

		// GameObject.Find returns null when no active object has this name, and then .transform
		// throws. The popup panel must therefore exist and be active before this page is
		// constructed.
		m_PopupPanel		= GameObject.Find( POPUP_PANEL_NAME ).transform;
		m_PopupObj			= null;

		m_SelectItemIndex	= 0;
		m_OldHaveItemNum	= 0;
		m_OldHaveValue		= 0;

		m_ReceiveItemError	= EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_NONE;

		// アイテムデータ格納
		m_ItemInfoList		= null;

		// アイテム受け取りデータ格納
		m_ReceiveCardList	= null;
		m_ReceiveItemList	= null;
		m_ReceiveItemsObj	= null;
		m_ReceiveBeforeNextObj	= null;
		m_ReceivePanelTransform	= null;

		// アイテム受け取り画面データ格納
		m_ReceiveSelectType		= EReceiveItemSelectType.eSTATE_ITEM_SELECT_TYPE_CARD_ONLY;
		m_ReceiveTotalNum		= 0;
		m_ReceiveEnableNum		= 0;
		m_ReceiveCardSelectPageNo	= 0;
		m_ReceiveCardSelectPageMax	= 0;
		m_ReceiveItemSelectPageNo	= 0;
		m_ReceiveItemSelectPageMax	= 0;
		// Starts true so the first receive page entry runs its one-time tab and page setup.
		m_SelectIndexPageNew		= true;
		m_IsGoNextPage				= true;
		m_ReceiveItemMaxValue		= 0;
	}


	/** 
	 * @brief 閉じているかどうか調べる
	 * @param 無し
	 * @return 状態がオフならtrue
	 */
	public bool IsClosed()
	{
		// True only in NONE, which the out, back and error paths reach once their next state is
		// NONE.
		return ( m_State == EMenuItemState.eSTATE_ITEM_NONE );
	}

	//--------------------------------------------------
	//アクセサ

	/**
	 * @brief アイテム受け取りボックスの総数セット
	 * @param	value アイテム受け取りボックスの総数
	 */
	public int receiveTotalNum
	{
		get
		{
			return m_ReceiveTotalNum;
		}
		set
		{
			// Stored without clamping. Values over 999 are capped only where they are displayed.
			m_ReceiveTotalNum = value;
		}
	}

	/**
	 * @brief 表示中のアイテム受け取りボックス数セット
	 * @param	value 表示中のアイテム受け取りボックス数
	 */
	public int receiveEnableNum
	{
		get
		{
			return m_ReceiveEnableNum;
		}
		set
		{
			// Public setter. _UpdateReceiveObjectListUI overwrites this value on every list
			// rebuild.
			m_ReceiveEnableNum = value;
		}
	}

	//--------------------------------------------------
	//オーバーライド

	/**
	 * @brief デストラクタ
	 */
	~MenuPageItem()
	{
	}

	/**
	 * @brief 更新
	 */
	public override void Update()
	{
		//状態更新
		_UpdateState();
	}

	/**
	 * @brief 画面インアニメ再生
	 */
	public override void PlayIn(int pageStateIndex)
	{
		// Index 0 opens the use page. Indexes 4 and 8 leave the state unchanged, so the page stays
		// in its current state until something else moves it. Any other index starts the
		// receive-list request.
		if(pageStateIndex == 0)
		{
			_ChangeState( EMenuItemState.eSTATE_ITEM_USE_IN );
		}
		else if(pageStateIndex == 4
			|| pageStateIndex == 8)
		{
			// ここで一気に遷移させたくない。ネットワーク通信終わったら開きたい
		}
		else
		{
			// The receive page is built only after this request succeeds. RECEIVE_IN is entered
			// from the network-wait update.
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_LIST_NETWORK_WAIT );
		}

		// Set for every index, including 4 and 8, so the next receive page entry resets the tab
		// and pages.
		m_SelectIndexPageNew = true;
	}

	/**
	 * @brief 画面アウトアニメ再生
	 */
	public override void PlayOut()
	{
		// Maps a resting state to its out state. In any other state, for example an in animation
		// or a network wait, the call does nothing.
		if( m_State == EMenuItemState.eSTATE_ITEM_USE ||
			m_State == EMenuItemState.eSTATE_ITEM_USE_CONFIRM ||
			m_State == EMenuItemState.eSTATE_ITEM_USE_FINISH  )
		{
			_ChangeState( EMenuItemState.eSTATE_ITEM_USE_OUT );
		}
		else if( m_State == EMenuItemState.eSTATE_ITEM_RECEIVE_CONFIRM ||
				 m_State == EMenuItemState.eSTATE_ITEM_RECEIVE_ERROR ||
				 m_State == EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_CONFIRM ||
				 m_State == EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_FINISH  ||
				 m_State == EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_ERROR  ||
				 m_State == EMenuItemState.eSTATE_ITEM_RECEIVE
			)
		{
			// All receive popups share RECEIVE_OUT. Its init also plays the popup's out clip, and
			// its exit destroys the popup, the page and the row references.
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_OUT );
		}
		else if( m_State == EMenuItemState.eSTATE_ITEM_RECEIVE_CARD_DETAIL )
		{
			// Card detail has its own out state because it replaced the receive page with the
			// detail page.
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_CARD_DETAIL_OUT );
		}
	}

	/**
	 * @brief 画面オブジェクト破棄取得
	 * @return	true: 破棄された	false: 破棄されてない
	 */
	 public override bool IsObjectDestroy()
	{
		return (m_PageObject == null);
	}

	/**
	 * @brief 画面インアニメ終了取得
	 * @return	true: 準備オーケー		false: 全然駄目
	 */
	public override bool IsPlayIn()
	{
		// Reports true as soon as the first state of either screen is entered, including the list
		// network wait, not when the in animation has finished.
		if(m_State == EMenuItemState.eSTATE_ITEM_USE_IN ||
			m_State == EMenuItemState.eSTATE_ITEM_RECEIVE_LIST_NETWORK_WAIT ||
			m_State == EMenuItemState.eSTATE_ITEM_RECEIVE_IN )
		{
			return true;
		}
		return false;
	}

	/**
	 * @brief 画面アウトアニメ終了取得
	 * @return	true: 準備オーケー		false: 全然駄目
	 */
	 public override bool IsPlayOut()
	{
		// True while any listed out state is active. The caller can poll this while the out clip
		// plays.
		if(m_State == EMenuItemState.eSTATE_ITEM_USE_OUT ||
			m_State == EMenuItemState.eSTATE_ITEM_USE_CONFIRM_OUT ||
			m_State == EMenuItemState.eSTATE_ITEM_USE_FINISH_OUT ||
			m_State == EMenuItemState.eSTATE_ITEM_RECEIVE_OUT ||
			m_State == EMenuItemState.eSTATE_ITEM_RECEIVE_CARD_DETAIL_OUT)
		{
			return true;
		}
		return false;
	}
	//--------------------------------------------------
	//内部用

	/**
	 * @brief ステート変更
	 * @param state	次の状態
	 * @return なし
	 */
	private void _ChangeState( EMenuItemState state )
	{
		// Saved before the exit runs, so handlers called later can read which state was left.
		m_OldState = m_State;
		// The exit runs before the new state is stored. An exit that resets m_NextState therefore
		// acts before the new init, which is free to set m_NextState again.
		_ExitState();
		m_State = state;
		_InitState();
	}

	//--------------------------------------------------
	//状態

	/**
	 * @brief 初期化
	 */
	private void _InitState()
	{
		// An init may itself call _ChangeState, as the bulk item receive does when nothing fits.
		// The nested change then runs fully inside this switch.
		switch( m_State )
		{
			case EMenuItemState.eSTATE_ITEM_NONE						: _InitStateItemNone();					break;
			case EMenuItemState.eSTATE_ITEM_USE_IN						: _InitStateItemUseIn();				break;
			case EMenuItemState.eSTATE_ITEM_USE							: _InitStateItemUse();					break;
			case EMenuItemState.eSTATE_ITEM_USE_OUT						: _InitStateItemUseOut();				break;
			case EMenuItemState.eSTATE_ITEM_USE_BACK					: _InitStateItemUseBack();				break;
			case EMenuItemState.eSTATE_ITEM_USE_NUMOVER_IN				: _InitStateItemUseNumOverIn();			break;
			case EMenuItemState.eSTATE_ITEM_USE_NUMOVER					: _InitStateItemUseNumOver();			break;
			case EMenuItemState.eSTATE_ITEM_USE_NUMOVER_OUT				: _InitStateItemUseNumOverOut();		break;
			case EMenuItemState.eSTATE_ITEM_USE_NO_ITEM_IN				: _InitStateItemUseNoItemIn();			break;
			case EMenuItemState.eSTATE_ITEM_USE_NO_ITEM					: _InitStateItemUseNoItem();			break;
			case EMenuItemState.eSTATE_ITEM_USE_NO_ITEM_OUT				: _InitStateItemUseNoItemOut();			break;
			case EMenuItemState.eSTATE_ITEM_USE_CONFIRM_IN				: _InitStateItemUseConfirmIn();			break;
			case EMenuItemState.eSTATE_ITEM_USE_CONFIRM					: _InitStateItemUseConfirm();			break;
			case EMenuItemState.eSTATE_ITEM_USE_CONFIRM_OUT				: _InitStateItemUseConfirmOut();		break;
			case EMenuItemState.eSTATE_ITEM_USE_ERROR_IN				: _InitStateItemUseErrorIn();			break;
			case EMenuItemState.eSTATE_ITEM_USE_ERROR					: _InitStateItemUseError();				break;
			case EMenuItemState.eSTATE_ITEM_USE_ERROR_OUT				: _InitStateItemUseErrorOut();			break;
			case EMenuItemState.eSTATE_ITEM_USE_FINISH_IN				: _InitStateItemUseFinishIn();			break;
			case EMenuItemState.eSTATE_ITEM_USE_FINISH					: _InitStateItemUseFinish();			break;
			case EMenuItemState.eSTATE_ITEM_USE_FINISH_OUT				: _InitStateItemUseFinishOut();			break;
			case EMenuItemState.eSTATE_ITEM_USE_NETWORK_WAIT			: _InitStateItemUseNetworkWait();		break;
			case EMenuItemState.eSTATE_ITEM_USE_NETWORK_ERROR			: _InitStateItemUseNetworkError();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_LIST_NETWORK_WAIT	: _InitStateItemReceiveListNetworkWait();	break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_LIST_NETWORK_ERROR	: _InitStateItemReceiveListNetworkError();	break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_IN					: _InitStateItemReceiveIn();			break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE						: _InitStateItemReceive();				break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_OUT					: _InitStateItemReceiveOut();			break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_BACK				: _InitStateItemReceiveBack();			break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CHANGE_PAGE_IN		: _InitStateItemReceiveChangePageIn();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CHANGE_PAGE			: _InitStateItemReceiveChangePage();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CHANGE_PAGE_OUT		: _InitStateItemReceiveChangePageOut();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CARD_DETAIL_IN		: _InitStateItemReceiveCardDetailIn();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CARD_DETAIL			: _InitStateItemReceiveCardDetail();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CARD_DETAIL_OUT		: _InitStateItemReceiveCardDetailOut();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CONFIRM_IN			: _InitStateItemReceiveConfirmIn();			break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CONFIRM				: _InitStateItemReceiveConfirm();			break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CONFIRM_OUT			: _InitStateItemReceiveConfirmOut();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_ERROR_IN			: _InitStateItemReceiveErrorIn();			break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_ERROR				: _InitStateItemReceiveError();				break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_ERROR_OUT			: _InitStateItemReceiveErrorOut();			break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_CONFIRM_IN		: _InitStateItemReceiveTallConfirmIn();			break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_CONFIRM		: _InitStateItemReceiveTallConfirm();			break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_CONFIRM_OUT	: _InitStateItemReceiveTallConfirmOut();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_FINISH_IN			: _InitStateItemReceiveTallFinishIn();				break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_FINISH				: _InitStateItemReceiveTallFinish();				break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_FINISH_OUT			: _InitStateItemReceiveTallFinishOut();				break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_ERROR_IN		: _InitStateItemReceiveTallErrorIn();			break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_ERROR			: _InitStateItemReceiveTallError();				break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_ERROR_OUT		: _InitStateItemReceiveTallErrorOut();			break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_ITEM_NETWORK_WAIT	: _InitStateItemReceiveItemNetworkWait();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_ITEM_NETWORK_ERROR	: _InitStateItemReceiveItemNetworkError();		break;
			// REWARD_USE_IN and REWARD_NETWORK_ERROR have empty init cases.
			case EMenuItemState.eSTATE_ITEM_REWARD_USE_IN				: break;
			case EMenuItemState.eSTATE_ITEM_REWARD_USE_BACK				: _InitStateRewardItemUseBack(); break;
			case EMenuItemState.eSTATE_ITEM_REWARD_USE					: _InitStateRewardItemUse(); break;
			case EMenuItemState.eSTATE_ITEM_REWARD_USE_OUT				: _InitStateRewardItemUseOut(); break;
			case EMenuItemState.eSTATE_ITEM_REWARD_NETWORK_WAIT			: _InitStateItemRewardNetworkWait();break;
			case EMenuItemState.eSTATE_ITEM_REWARD_NETWORK_ERROR		: break;
		}
	}

	/**
	 * @brief 更新
	 */
	private void _UpdateState()
	{
		// There is no case for NONE, REWARD_NETWORK_ERROR or MAX, so in those states Update only
		// advances m_Time. The time is added after the handler, including after any state change
		// the handler made.
		switch( m_State )
		{
			case EMenuItemState.eSTATE_ITEM_USE_IN						: _UpdateStateItemUseIn();					break;
			case EMenuItemState.eSTATE_ITEM_USE							: _UpdateStateItemUse();					break;
			case EMenuItemState.eSTATE_ITEM_USE_OUT						: _UpdateStateItemUseOut();					break;
			case EMenuItemState.eSTATE_ITEM_USE_BACK					: _UpdateStateItemUseBack();				break;
			case EMenuItemState.eSTATE_ITEM_USE_NUMOVER_IN				: _UpdateStateItemUseNumOverIn();			break;
			case EMenuItemState.eSTATE_ITEM_USE_NUMOVER					: _UpdateStateItemUseNumOver();				break;
			case EMenuItemState.eSTATE_ITEM_USE_NUMOVER_OUT				: _UpdateStateItemUseNumOverOut();			break;
			case EMenuItemState.eSTATE_ITEM_USE_NO_ITEM_IN				: _UpdateStateItemUseNoItemIn();			break;
			case EMenuItemState.eSTATE_ITEM_USE_NO_ITEM					: _UpdateStateItemUseNoItem();				break;
			case EMenuItemState.eSTATE_ITEM_USE_NO_ITEM_OUT				: _UpdateStateItemUseNoItemOut();			break;
			case EMenuItemState.eSTATE_ITEM_USE_CONFIRM_IN				: _UpdateStateItemUseConfirmIn();			break;
			case EMenuItemState.eSTATE_ITEM_USE_CONFIRM					: _UpdateStateItemUseConfirm();				break;
			case EMenuItemState.eSTATE_ITEM_USE_CONFIRM_OUT				: _UpdateStateItemUseConfirmOut();			break;
			case EMenuItemState.eSTATE_ITEM_USE_ERROR_IN				: _UpdateStateItemUseErrorIn();				break;
			case EMenuItemState.eSTATE_ITEM_USE_ERROR					: _UpdateStateItemUseError();				break;
			case EMenuItemState.eSTATE_ITEM_USE_ERROR_OUT				: _UpdateStateItemUseErrorOut();			break;
			case EMenuItemState.eSTATE_ITEM_USE_FINISH_IN				: _UpdateStateItemUseFinishIn();			break;
			case EMenuItemState.eSTATE_ITEM_USE_FINISH					: _UpdateStateItemUseFinish();				break;
			case EMenuItemState.eSTATE_ITEM_USE_FINISH_OUT				: _UpdateStateItemUseFinishOut();			break;
			case EMenuItemState.eSTATE_ITEM_USE_NETWORK_WAIT			: _UpdateStateItemUseNetworkWait();			break;
			case EMenuItemState.eSTATE_ITEM_USE_NETWORK_ERROR			: _UpdateStateItemUseNetworkError();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_LIST_NETWORK_WAIT	: _UpdateStateItemReceiveListNetworkWait();	break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_LIST_NETWORK_ERROR	: _UpdateStateItemReceiveListNetworkError();	break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_IN					: _UpdateStateItemReceiveIn();				break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE						: _UpdateStateItemReceive();				break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_OUT					: _UpdateStateItemReceiveOut();				break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_BACK				: _UpdateStateItemReceiveBack();			break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CHANGE_PAGE_IN		: _UpdateStateItemReceiveChangePageIn();	break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CHANGE_PAGE			: _UpdateStateItemReceiveChangePage();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CHANGE_PAGE_OUT		: _UpdateStateItemReceiveChangePageOut();	break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CARD_DETAIL_IN		: _UpdateStateItemReceiveCardDetailIn();	break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CARD_DETAIL			: _UpdateStateItemReceiveCardDetail();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CARD_DETAIL_OUT		: _UpdateStateItemReceiveCardDetailOut();	break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CONFIRM_IN			: _UpdateStateItemReceiveConfirmIn();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CONFIRM				: _UpdateStateItemReceiveConfirm();			break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CONFIRM_OUT			: _UpdateStateItemReceiveConfirmOut();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_ERROR_IN			: _UpdateStateItemReceiveErrorIn();			break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_ERROR				: _UpdateStateItemReceiveError();			break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_ERROR_OUT			: _UpdateStateItemReceiveErrorOut();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_CONFIRM_IN		: _UpdateStateItemReceiveTallConfirmIn();	break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_CONFIRM		: _UpdateStateItemReceiveTallConfirm();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_CONFIRM_OUT	: _UpdateStateItemReceiveTallConfirmOut();	break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_FINISH_IN			: _UpdateStateItemReceiveTallFinishIn();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_FINISH				: _UpdateStateItemReceiveTallFinish();			break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_FINISH_OUT			: _UpdateStateItemReceiveTallFinishOut();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_ERROR_IN		: _UpdateStateItemReceiveTallErrorIn();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_ERROR			: _UpdateStateItemReceiveTallError();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_ERROR_OUT		: _UpdateStateItemReceiveTallErrorOut();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_ITEM_NETWORK_WAIT	: _UpdateStateItemReceiveItemNetworkWait();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_ITEM_NETWORK_ERROR	: _UpdateStateItemReceiveItemNetworkError();		break;
			case EMenuItemState.eSTATE_ITEM_REWARD_USE_IN				: _UpdateStateRewardItemUseIn();		break;
			case EMenuItemState.eSTATE_ITEM_REWARD_USE_BACK				: _UpdateStateRewardItemUseBack(); break;
			case EMenuItemState.eSTATE_ITEM_REWARD_USE					: _UpdateStateRewardItemUse(); break;
			case EMenuItemState.eSTATE_ITEM_REWARD_USE_OUT				: _UpdateStateRewardItemUseOut(); break;
			case EMenuItemState.eSTATE_ITEM_REWARD_NETWORK_WAIT			: _UpdateStateRewardNetWorkWait(); break;
		}
		//時間更新
		m_Time += Time.deltaTime;
	}

	/**
	 * @brief 後処理
	 */
	private void _ExitState()
	{
		// NONE and REWARD_NETWORK_ERROR have no exit handler.
		switch( m_State )
		{
			case EMenuItemState.eSTATE_ITEM_USE_IN						: _ExitStateItemUseIn();					break;
			case EMenuItemState.eSTATE_ITEM_USE							: _ExitStateItemUse();						break;
			case EMenuItemState.eSTATE_ITEM_USE_OUT						: _ExitStateItemUseOut();					break;
			case EMenuItemState.eSTATE_ITEM_USE_BACK					: _ExitStateItemUseBack();					break;
			case EMenuItemState.eSTATE_ITEM_USE_NUMOVER_IN				: _ExitStateItemUseNumOverIn();				break;
			case EMenuItemState.eSTATE_ITEM_USE_NUMOVER					: _ExitStateItemUseNumOver();				break;
			case EMenuItemState.eSTATE_ITEM_USE_NUMOVER_OUT				: _ExitStateItemUseNumOverOut();			break;
			case EMenuItemState.eSTATE_ITEM_USE_NO_ITEM_IN				: _ExitStateItemUseNoItemIn();				break;
			case EMenuItemState.eSTATE_ITEM_USE_NO_ITEM					: _ExitStateItemUseNoItem();				break;
			case EMenuItemState.eSTATE_ITEM_USE_NO_ITEM_OUT				: _ExitStateItemUseNoItemOut();				break;
			case EMenuItemState.eSTATE_ITEM_USE_CONFIRM_IN				: _ExitStateItemUseConfirmIn();				break;
			case EMenuItemState.eSTATE_ITEM_USE_CONFIRM					: _ExitStateItemUseConfirm();				break;
			case EMenuItemState.eSTATE_ITEM_USE_CONFIRM_OUT				: _ExitStateItemUseConfirmOut();			break;
			case EMenuItemState.eSTATE_ITEM_USE_ERROR_IN				: _ExitStateItemUseErrorIn();				break;
			case EMenuItemState.eSTATE_ITEM_USE_ERROR					: _ExitStateItemUseError();					break;
			case EMenuItemState.eSTATE_ITEM_USE_ERROR_OUT				: _ExitStateItemUseErrorOut();				break;
			case EMenuItemState.eSTATE_ITEM_USE_FINISH_IN				: _ExitStateItemUseFinishIn();				break;
			case EMenuItemState.eSTATE_ITEM_USE_FINISH					: _ExitStateItemUseFinish();				break;
			case EMenuItemState.eSTATE_ITEM_USE_FINISH_OUT				: _ExitStateItemUseFinishOut();				break;
			case EMenuItemState.eSTATE_ITEM_USE_NETWORK_WAIT			: _ExitStateItemUseNetworkWait();			break;
			case EMenuItemState.eSTATE_ITEM_USE_NETWORK_ERROR			: _ExitStateItemUseNetworkError();			break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_LIST_NETWORK_WAIT	: _ExitStateItemReceiveListNetworkWait();	break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_LIST_NETWORK_ERROR	: _ExitStateItemReceiveListNetworkError();	break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_IN					: _ExitStateItemReceiveIn();				break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE						: _ExitStateItemReceive();					break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_OUT					: _ExitStateItemReceiveOut();				break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_BACK				: _ExitStateItemReceiveBack();				break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CHANGE_PAGE_IN		: _ExitStateItemReceiveChangePageIn();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CHANGE_PAGE			: _ExitStateItemReceiveChangePage();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CHANGE_PAGE_OUT		: _ExitStateItemReceiveChangePageOut();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CARD_DETAIL_IN		: _ExitStateItemReceiveCardDetailIn();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CARD_DETAIL			: _ExitStateItemReceiveCardDetail();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CARD_DETAIL_OUT		: _ExitStateItemReceiveCardDetailOut();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CONFIRM_IN			: _ExitStateItemReceiveConfirmIn();			break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CONFIRM				: _ExitStateItemReceiveConfirm();			break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_CONFIRM_OUT			: _ExitStateItemReceiveConfirmOut();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_ERROR_IN			: _ExitStateItemReceiveErrorIn();			break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_ERROR				: _ExitStateItemReceiveError();				break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_ERROR_OUT			: _ExitStateItemReceiveErrorOut();			break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_CONFIRM_IN		: _ExitStateItemReceiveTallConfirmIn();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_CONFIRM		: _ExitStateItemReceiveTallConfirm();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_CONFIRM_OUT	: _ExitStateItemReceiveTallConfirmOut();	break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_FINISH_IN			: _ExitStateItemReceiveTallFinishIn();				break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_FINISH				: _ExitStateItemReceiveTallFinish();				break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_FINISH_OUT			: _ExitStateItemReceiveTallFinishOut();				break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_ERROR_IN		: _ExitStateItemReceiveTallErrorIn();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_ERROR			: _ExitStateItemReceiveTallError();			break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_ERROR_OUT		: _ExitStateItemReceiveTallErrorOut();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_ITEM_NETWORK_WAIT	: _ExitStateItemReceiveItemNetworkWait();		break;
			case EMenuItemState.eSTATE_ITEM_RECEIVE_ITEM_NETWORK_ERROR	: _ExitStateItemReceiveItemNetworkError();		break;
			case EMenuItemState.eSTATE_ITEM_REWARD_USE_IN				: _ExitStateRewardItemUseIn();		break;
			case EMenuItemState.eSTATE_ITEM_REWARD_USE_BACK				: _ExitStateRewardItemUseBack(); break;
			case EMenuItemState.eSTATE_ITEM_REWARD_USE					: _ExitStateRewardItemUse(); break;
			case EMenuItemState.eSTATE_ITEM_REWARD_USE_OUT				: _ExitStateRewardItemUseOut(); break;
			case EMenuItemState.eSTATE_ITEM_REWARD_NETWORK_WAIT			: _ExitStateRewardNetWorkWait(); break;
		}
	}

	//--------------------------------------------------
	//状態遷移

	/**
	 * @brief 状態初期化（OFF）
	 */
	private void _InitStateItemNone()
	{
		
	}
	/**
	 * @brief 報酬付与
	 */
	private void _InitStateItemRewardNetworkWait()
	{
		// The reward-event request is sent once, when this state is entered.
		AppNetworkManager.Instance().RequestXmlGetRewardEvent();
	}
	/**
	 * @brief 状態更新（報酬付与）
	 */
	private void _UpdateStateRewardItemUseOut()
	{
	}

	/**
	 * @brief 報酬付与
	 */
	private void _UpdateStateRewardItemUse()
	{
	
	}
	/**
	 * @brief 状態初期化（報酬付与）
	 */
	private void _InitStateRewardItemUseOut()
	{
	}

	/**
	 * @brief 報酬付与
	 */
	private void _InitStateRewardItemUseBack()
	{
	}

	/**
	 * @brief 報酬付与
	 */
	private void _InitStateRewardItemUse()
	{
	}

	/**
	 * @brief 報酬付与
	 */
	private void _UpdateStateRewardItemUseBack()
	{
	}
	/**
	 * @brief 後処理（報酬付与）
	 */
	private void _ExitStateRewardItemUseBack()
	{
	}
	/**
	 * @brief 後処理（報酬付与）
	 */
	private void _ExitStateRewardItemUse()
	{
	}

	/**
	 * @brief 後処理（報酬付与）
	 */
	private void _ExitStateRewardItemUseOut()
	{
	}

	/**
	 * @brief 後処理（報酬付与）
	 */
	private void _ExitStateRewardNetWorkWait()
	{
	}
	private void _UpdateStateRewardNetWorkWait()
	{
	}

	/**
	 * @brief 待ち状態更新（報酬付与）
	 */
	private void _UpdateItemRewardUseList()
	{
	}

	/**
	 * @brief 待ち状態更新（報酬付与）
	 */
	private void _UpdateItemRewardUseListView()
	{
	}

	/**
	 * @brief 状態初期化（報酬付与画面）
	 */
	private void _InitStateRewardItemUseIn()
	{
		// Loads the rewards prefab under the menu UI panel and keeps it as m_PageObject.
		m_PageObject = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/menu/rewards/" + ITEM_REWARD_NAME, MenuManager.Instance().uiPanel, null );
			
		m_PageObject.animation.Play( IN_ANIM_NAME );

		//最初のアニメを無視できない
        m_PageObject.animation[IN_ANIM_NAME].time = 0.01f;
		// Sample applies the clip at 0.01 s immediately, so the prefab shows its in pose in this
		// frame instead of flashing its resting layout.
		m_PageObject.animation.Sample();
	}


	/**
	 * @brief 状態更新（報酬付与画面）
	 */
	private void _UpdateStateRewardItemUseIn()
	{
		// Moves on once the in clip has stopped.
		if( !m_PageObject.animation.isPlaying )
		{
			_ChangeState( EMenuItemState.eSTATE_ITEM_REWARD_USE );
		}
	}

	/**
	 * @brief 後処理（報酬付与画面）
	 */
	private void _ExitStateRewardItemUseIn()
	{
	}

	/**
	 * @brief 状態初期化（アイテム使用画面）
	 */
	private void _InitStateItemUseIn()
	{
		// Loads a fresh use-list prefab each time, including after a finished use, so the rows are
		// rebuilt from the current counts.
		m_PageObject = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/menu/item/" + ITEM_USE_NAME, MenuManager.Instance().uiPanel, null );
			
		m_PageObject.animation.Play( IN_ANIM_NAME );

		//最初のアニメを無視できない
        m_PageObject.animation[IN_ANIM_NAME].time = 0.01f;
		// Samples the first in pose right away, as the reward page does.
		m_PageObject.animation.Sample();

		// 更新と表示
		_UpdateItemUseList();
		// The list must be built before the view, because the view reads m_ItemInfoList. With no
		// usable items the view destroys its template row.
		_UpdateItemUseListView();

		// フッターの設定
		MenuUtility.SetFooterText( TEXT_ID_FOOTER_USE_ITEM );

		// アイテムリストが存在しない場合は、全てのクリックを止める
		if( m_ItemInfoList == null )
		{
			// With no usable items all clicks are masked until the no-item dialog opens, and that
			// dialog removes the mask again.
			CameraMask.Instance().CameraMaskAllOff();
		}
	}


	/**
	 * @brief 状態更新（アイテム使用画面）
	 */
	private void _UpdateStateItemUseIn()
	{
		// Only the page's in clip is waited on before becoming interactive.
		if( !m_PageObject.animation.isPlaying )
		{
			_ChangeState( EMenuItemState.eSTATE_ITEM_USE );
		}
	}

	/**
	 * @brief 後処理（アイテム使用画面）
	 */
	private void _ExitStateItemUseIn()
	{
	}

	/**
	 * @brief 状態初期化
	 */
	private void _InitStateItemUse()
	{
	}

	/**
	 * @brief 更新
	 */
	private void _UpdateStateItemUse()
	{
		
		//戻る
		CommonButton btnBack = m_PageObject.transform.Find( "back_btn" ).GetComponent<CommonButton>();
		// The back button and the device back key both lead to USE_BACK with next NONE. The back
		// state's exit then requests My Page.
		if( btnBack.isTap ||Utility.PushBackButton() )
		{
			btnBack.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel",false);
			m_NextState = EMenuItemState.eSTATE_ITEM_NONE;
			// Returns right away so no other button on the page is handled in this frame.
			_ChangeState( EMenuItemState.eSTATE_ITEM_USE_BACK );
			return;
		}
		
		// たからばこをうけとる
		CommonButton btnGetBox = m_PageObject.transform.Find("get_box_btn").GetComponent<CommonButton>();
		// The treasure-box button leaves through USE_OUT, which destroys this page and then starts
		// the receive-list request.
		if( btnGetBox.isTap )
		{
			btnGetBox.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide",false);
			// Set before _ChangeState because USE_OUT's update reads it when the out clip ends.
			m_NextState = EMenuItemState.eSTATE_ITEM_RECEIVE_LIST_NETWORK_WAIT;
			_ChangeState( EMenuItemState.eSTATE_ITEM_USE_OUT );
			return;
		}

		//アイテムリストがヌルじゃなかったら
		if( m_ItemInfoList != null)
		{
			//つかう処理
			Transform gridTable 	= m_PageObject.transform.Find("scroll_panel/scroll_grid");

			// Rows match m_ItemInfoList by position. The view named them table_00, table_01 and so
			// on.
			for( int i=0; i<m_ItemInfoList.Length; i++ )
			{
				// "D2" pads to two digits, so index 3 looks up table_03.
				Transform grid = gridTable.Find( "table_" + i.ToString("D2") );
					CommonButton btnUse = grid.Find( "use_btn" ).GetComponent<CommonButton>();
			
				if( btnUse.isTap )
				{
					btnUse.ResetTap();
					m_SelectItemIndex = i;
				
					// The cap check runs before any popup. Over the cap opens the NUMOVER notice,
					// otherwise the confirm popup opens with the selected index kept in
					// m_SelectItemIndex.
					if( _CheckItemNumOver( m_ItemInfoList[m_SelectItemIndex].type ) )
					{
						SoundCommon.PlaySound("sound_sys_cancel",false);
						_ChangeState( EMenuItemState.eSTATE_ITEM_USE_NUMOVER_IN );
					}
					else
					{
						SoundCommon.PlaySound("sound_sys_decide",false);
						_ChangeState( EMenuItemState.eSTATE_ITEM_USE_CONFIRM_IN );
					}
				}
			}
		}
		else if( m_OldState == EMenuItemState.eSTATE_ITEM_USE_IN)
		{
			// アイテムリストがヌルなら、アイテムを保有していない場合のメッセージ画面に飛ぶ
			_ChangeState( EMenuItemState.eSTATE_ITEM_USE_NO_ITEM_IN );
		}
	}

	/**
	 * @brief 後処理
	 */
	private void _ExitStateItemUse()
	{
	}

	/**
	 * @brief アイテム最大値を超えるかどうか調べる 
	 */
	private bool _CheckItemNumOver( ItemData.EItemType itemType )
	{
		// True when using one item would push the target value past its cap. Only friendship, star
		// and coin items are tested here.
		bool isOver = false;

		// アイテム所持数で報酬の値を足して、所持最大値を超えるかチェック
		// |	現在の値＋報酬の値　＞　所持最大値
		// |	所持最大値－報酬の値＜現在の値
		int itemNum = 0;
		// The check is written as "current > cap - reward" rather than "current + reward > cap".
		// For example, with a cap of 10000, a param of 100 and 9950 points, 9950 > 9900, so the
		// item is reported as over.
		switch( itemType )
		{
			// 上限値10000なかよし度
			case ItemData.EItemType.eITEM_TYPE_FRIENDSHIP_100	:
				// The param of databaseItem entry 0 is the amount one friendship item adds, tested
				// against a cap of 10000.
				itemNum = DataManager.Instance().playerData.itemData.databaseItem[0].param;
				isOver = ( DataManager.Instance().playerData.friendPoint > (10000 - itemNum) );
				break;
			case ItemData.EItemType.eITEM_TYPE_STAR_100 		:
				itemNum = DataManager.Instance().playerData.itemData.databaseItem[1].param;
				// The star item uses the param of entry 1 against 9999999.
				isOver = ( DataManager.Instance().playerData.star > (9999999 - itemNum) );
				break;
			// 上限値9999999投資金
			case ItemData.EItemType.eITEM_TYPE_COIN_50 		:
				// The four coin items use the params of entries 5 to 8 against a shared coin cap
				// of 9999999.
				itemNum = DataManager.Instance().playerData.itemData.databaseItem[5].param;
				isOver = ( DataManager.Instance().playerData.coin > (9999999 - itemNum) );
				break;
			case ItemData.EItemType.eITEM_TYPE_COIN_120 		:
				itemNum = DataManager.Instance().playerData.itemData.databaseItem[6].param;
				isOver = ( DataManager.Instance().playerData.coin > (9999999 - itemNum) );
				break;
			case ItemData.EItemType.eITEM_TYPE_COIN_250 		:
				itemNum = DataManager.Instance().playerData.itemData.databaseItem[7].param;
				isOver = ( DataManager.Instance().playerData.coin > (9999999 - itemNum) );
				break;
			case ItemData.EItemType.eITEM_TYPE_COIN_500 		:
				itemNum = DataManager.Instance().playerData.itemData.databaseItem[8].param;
				isOver = ( DataManager.Instance().playerData.coin > (9999999 - itemNum) );
				break;
			// スキルポイントは各画面に制御する。
			case ItemData.EItemType.eITEM_TYPE_PORTION_HALF		:
			// The stamina items never count as over here. The confirm update blocks them instead
			// when stamina is already at maximum.
			case ItemData.EItemType.eITEM_TYPE_PORTION 			:
				break;
		}

		return isOver;
	}
	
	/**
	 * @brief 状態初期化
	 */
	private void _InitStateItemUseOut()
	{
		// Plays the page's out clip, and also the popup's out clip when PlayOut arrived while a
		// popup was open.
		m_PageObject.animation.Play( OUT_ANIM_NAME );
		// A popup is open here only if the out was triggered from the confirm or finish state.
		if( m_PopupObj != null)
		{
			m_PopupObj.animation.Play( OUT_ANIM_POPUP_NAME );
			
		}
		
	}

	/**
	 * @brief 更新
	 */
	private void _UpdateStateItemUseOut()
	{
		// Only the page clip is awaited. The popup is destroyed together with the page in the
		// exit.
		if( !m_PageObject.animation.isPlaying )
		{
			_ChangeState( m_NextState );
		}
	}

	/**
	 * @brief 後処理
	 */
	private void _ExitStateItemUseOut()
	{
		// Destroys the page and any popup and clears both references, so the next state's init can
		// load new objects into them.
		Destroy( m_PageObject );
		m_PageObject = null;
		
		Destroy( m_PopupObj );
		m_PopupObj = null;
		
		// Reset after the update has already used it for this transition.
		m_NextState = EMenuItemState.eSTATE_ITEM_NONE;
	}

	/**
	 * @brief 状態初期化（戻る）
	 */
	private void _InitStateItemUseBack()
	{
		// Same out clip as USE_OUT. This path ends on My Page instead of another item state.
		m_PageObject.animation.Play( OUT_ANIM_NAME );
	}

	/**
	 * @brief 更新（戻る）
	 */
	private void _UpdateStateItemUseBack()
	{
		if( !m_PageObject.animation.isPlaying )
		{
			_ChangeState( m_NextState );
		}
	}

	/**
	 * @brief 後処理（戻る）
	 */
	private void _ExitStateItemUseBack()
	{
		// The page is destroyed before My Page is requested. The state then becomes NONE, the next
		// state set by the back button.
		Destroy( m_PageObject );
		m_PageObject = null;
		
		// Reset in the exit, before the NONE init runs, so no stale target survives a later
		// reopen.
		m_NextState = EMenuItemState.eSTATE_ITEM_NONE;
		
		//トップメニューに戻る
		MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_MYPAGE, 0 );
	}

	/// <summary>
	/// Opens the confirm popup for the item at m_SelectItemIndex and fills it from that item's
	/// database entry.
	/// </summary>
	private void _InitStateItemUseConfirmIn()
	{
		// Popup type USE_CONFIRM indexes POPUP_RESOURCE_NAME. The prefab is parented to the popup
		// panel, not to the page.
		m_PopupObj = GameLoader.Instance().AssetLoadObject( PREFAB_PATH + POPUP_RESOURCE_NAME[(int)EMenuItemPopupType.eSTATE_ITEM_POPUP_USE_CONFIRM], m_PopupPanel, null );
		m_PopupObj.animation.Play( IN_ANIM_POPUP_NAME );

		// アイテムの画像
		UISprite itemImage = m_PopupObj.transform.Find( "item_image" ).GetComponent<UISprite>();
		// databaseItem is indexed by the EItemType value, so the item type cast to int selects its
		// entry.
		itemImage.spriteName = DataManager.Instance().playerData.itemData.databaseItem[(int)m_ItemInfoList[m_SelectItemIndex].type].itemSpriteName;
		
		// 名前
		int nameId = DataManager.Instance().playerData.itemData.databaseItem[(int)m_ItemInfoList[m_SelectItemIndex].type].nameId;
		UILabel name = m_PopupObj.transform.Find("title").GetComponent<UILabel>();
		name.text = TextData.GetTextByID(nameId);
		// 使用
		UILabel textConfirm = m_PopupObj.transform.Find("text_confirm").GetComponent<UILabel>();
		// The confirm body is the item's detail text as stored.
		textConfirm.text = DataManager.Instance ().playerData.itemData.databaseItem[(int)m_ItemInfoList[m_SelectItemIndex].type].detail;
		
		// 注意事項
		UILabel textAlert = m_PopupObj.transform.Find("text_alert").GetComponent<UILabel>();
		// A shared caution text is shown under every use confirmation.
		textAlert.text = TextData.GetTextByID(TEXT_ID_ITEM_USE_ALERT);
	}

	/**
	 * @brief 待ち状態更新（アイテム使用画面）
	 */
	private void _UpdateStateItemUseConfirmIn()
	{
		// The popup becomes interactive once its scale-in clip stops.
		if( !m_PopupObj.animation.isPlaying )
		{
			_ChangeState( EMenuItemState.eSTATE_ITEM_USE_CONFIRM );
		}
	}

	/**
	 * @brief 後処理（アイテム使用画面）
	 */
	private void _ExitStateItemUseConfirmIn()
	{
	}

	/**
	 * @brief 状態初期化
	 */
	private void _InitStateItemUseConfirm()
	{
	}

	/**
	 * @brief 更新
	 */
	private void _UpdateStateItemUseConfirm()
	{
		//うける
		CommonButton btnOk = m_PopupObj.transform.Find( "ok_btn" ).GetComponent<CommonButton>();
		// OK either starts the use request or, for a stamina item while stamina is already at or
		// above the maximum, leads to the stamina error popup.
		if( btnOk.isTap )
		{
			btnOk.ResetTap();
			
			// スキルポイント全回してからアイテム使用を促す
			bool isStamina = true;
			
			// Only the two stamina items are checked against GetStaminaMax. For example, stamina
			// at 50 with a maximum of 50 blocks them.
			if((m_ItemInfoList[m_SelectItemIndex].type == ItemData.EItemType.eITEM_TYPE_PORTION_HALF ||
				m_ItemInfoList[m_SelectItemIndex].type == ItemData.EItemType.eITEM_TYPE_PORTION) && 
				DataManager.Instance().playerData.stamina >= DataManager.Instance().playerData.GetStaminaMax())
			{
				isStamina = false;
			}
			
			if(isStamina)
			{
				SoundCommon.PlaySound("sound_sys_decide",false);
				// The confirm popup stays open during the request. The network-wait update closes
				// it through CONFIRM_OUT after the reply.
				_ChangeState( EMenuItemState.eSTATE_ITEM_USE_NETWORK_WAIT );
			}else{
				SoundCommon.PlaySound("sound_sys_cancel",false);
				// The error popup opens only after the confirm popup has finished its out clip and
				// been destroyed.
				m_NextState = EMenuItemState.eSTATE_ITEM_USE_ERROR_IN;
				_ChangeState( EMenuItemState.eSTATE_ITEM_USE_CONFIRM_OUT );
			}
		}
		
		//戻る
		CommonButton btnBack = m_PopupObj.transform.Find( "cancel_btn" ).GetComponent<CommonButton>();
		// Cancel goes back to USE through CONFIRM_OUT. USE's init does nothing, so the list is
		// left as it is.
		if( btnBack.isTap )
		{
			btnBack.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel",false);
			// Set before the change because CONFIRM_OUT's update reads it.
			m_NextState = EMenuItemState.eSTATE_ITEM_USE;
			_ChangeState( EMenuItemState.eSTATE_ITEM_USE_CONFIRM_OUT );
			return;	
		}
	}

	/**
	 * @brief 後処理
	 */
	private void _ExitStateItemUseConfirm()
	{
	}

	/**
	 * @brief 待ち状態更新（アイテム使用画面）
	 */
	private void _InitStateItemUseConfirmOut()
	{
		// Shared out path for the confirm popup after OK-with-error, cancel, network error or
		// success.
		m_PopupObj.animation.Play(OUT_ANIM_POPUP_NAME);
	}

	/**
	 * @brief 待ち状態更新（アイテム使用画面）
	 */
	private void _UpdateStateItemUseConfirmOut()
	{
		// The next state runs only after the popup's clip ends, so two popups never overlap.
		if( !m_PopupObj.animation.isPlaying )
		{
			_ChangeState( m_NextState );
		}
	}

	/**
	 * @brief 後処理（アイテム使用画面）
	 */
	private void _ExitStateItemUseConfirmOut()
	{
		// The popup is destroyed before the next state's init, which may load a new popup into
		// m_PopupObj.
		Destroy( m_PopupObj );
		m_PopupObj = null;
		
		m_NextState = EMenuItemState.eSTATE_ITEM_NONE;
	}

	/**
	 * @brief 状態初期化（アイテム使用画面）
	 */
	private void _InitStateItemUseNumOverIn()
	{
		// Reuses the generic error prefab. Its three labels under grid_00 are filled with the cap
		// title and explanation, and the value label is left empty.
		m_PopupObj = GameLoader.Instance().AssetLoadObject( PREFAB_PATH + POPUP_RESOURCE_NAME[(int)EMenuItemPopupType.eSTATE_ITEM_POPUP_GET_TALL_ERROR], m_PopupPanel, null );
		m_PopupObj.animation.Play( IN_ANIM_POPUP_NAME );
		
		Transform grid = m_PopupObj.transform.Find("grid_00").transform;
		
		UILabel mainText = grid.Find("Label").GetComponent<UILabel>();
		mainText.text = TextData.GetTextByID(TEXT_ID_NUMOVER_TITLE);
		UILabel haveText = grid.Find("hold_num").GetComponent<UILabel>();
		haveText.text = TextData.GetTextByID(TEXT_ID_NUMOVER_INFO);
		UILabel valueText = grid.Find("error_num").GetComponent<UILabel>();
		// Cleared because the prefab's value label is used only by the receive errors.
		valueText.text = string.Empty;
	}

	/**
	 * @brief 待ち状態更新（アイテム使用画面）
	 */
	private void _UpdateStateItemUseNumOverIn()
	{
		if( !m_PopupObj.animation.isPlaying )
		{
			_ChangeState( EMenuItemState.eSTATE_ITEM_USE_NUMOVER );
		}
	}

	/**
	 * @brief 後処理（アイテム使用画面）
	 */
	private void _ExitStateItemUseNumOverIn()
	{
	}

	/**
	 * @brief 状態初期化
	 */
	private void _InitStateItemUseNumOver()
	{
	}

	/**
	 * @brief 更新
	 */
	private void _UpdateStateItemUseNumOver()
	{
		//うける
		CommonButton btnOk = m_PopupObj.transform.Find( "ok_btn" ).GetComponent<CommonButton>();
		// OK returns to USE through NUMOVER_OUT. The list is not rebuilt because nothing changed.
		if( btnOk.isTap )
		{
			btnOk.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide",false);
			// Set before the change so NUMOVER_OUT's update knows where to go.
			m_NextState = EMenuItemState.eSTATE_ITEM_USE;
			_ChangeState( EMenuItemState.eSTATE_ITEM_USE_NUMOVER_OUT );
		}
	}

	/**
	 * @brief 後処理
	 */
	private void _ExitStateItemUseNumOver()
	{
	}

	/**
	 * @brief 待ち状態更新（アイテム使用画面）
	 */
	private void _InitStateItemUseNumOverOut()
	{
		m_PopupObj.animation.Play( OUT_ANIM_POPUP_NAME );
	}

	/**
	 * @brief 待ち状態更新（アイテム使用画面）
	 */
	private void _UpdateStateItemUseNumOverOut()
	{
		if( !m_PopupObj.animation.isPlaying )
		{
			_ChangeState( m_NextState );
		}
	}

	/**
	 * @brief 後処理（アイテム使用画面）
	 */
	private void _ExitStateItemUseNumOverOut()
	{
		// The popup is destroyed before USE is entered, so the use page is interactive again.
		Destroy( m_PopupObj );
		m_PopupObj = null;
		
		m_NextState = EMenuItemState.eSTATE_ITEM_NONE;
	}
	
	/**
	 * @brief 状態初期化（アイテム使用画面）
	 */
	private void _InitStateItemUseNoItemIn()
	{
		// Loads the result dialog used when nothing can be used, from the result prefab folder,
		// not the item folder.
		m_PopupObj = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/" + NO_ITEM_DIALOG_NAME, m_PopupPanel, null );
		m_PopupObj.animation.Play( IN_ANIM_POPUP_NAME );

		// カメラマスク解除
		CameraMask.Instance().CameraMaskAllOff();
	}

	/**
	 * @brief 待ち状態更新（アイテム使用画面）
	 */
	private void _UpdateStateItemUseNoItemIn()
	{
		// The dialog becomes interactive after its in clip. Its init switches the camera mask back
		// on.
		if( !m_PopupObj.animation.isPlaying )
		{
			_ChangeState( EMenuItemState.eSTATE_ITEM_USE_NO_ITEM );
		}
	}

	/**
	 * @brief 後処理（アイテム使用画面）
	 */
	private void _ExitStateItemUseNoItemIn()
	{
	}

	/**
	 * @brief 状態初期化
	 */
	private void _InitStateItemUseNoItem()
	{
		// カメラマスクON
		CameraMask.Instance().CameraMaskAllOn();
	}

	/**
	 * @brief 更新
	 */
	private void _UpdateStateItemUseNoItem()
	{
		//OKボタン
		CommonButton btnBack = m_PopupObj.transform.Find( "ok_btn" ).GetComponent<CommonButton>();
		// The OK button only closes the dialog, and the empty use page stays open.
		if( btnBack.isTap )
		{
			btnBack.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide",false);
			m_NextState = EMenuItemState.eSTATE_ITEM_USE;
			// USE is re-entered with m_OldState NO_ITEM_OUT. The jump to this dialog needs
			// m_OldState USE_IN, so the dialog does not reopen.
			_ChangeState( EMenuItemState.eSTATE_ITEM_USE_NO_ITEM_OUT );
		}
	}

	/**
	 * @brief 後処理
	 */
	private void _ExitStateItemUseNoItem()
	{
	}

	/**
	 * @brief 待ち状態更新（アイテム使用画面）
	 */
	private void _InitStateItemUseNoItemOut()
	{
		m_PopupObj.animation.Play( OUT_ANIM_POPUP_NAME );
	}

	/**
	 * @brief 待ち状態更新（アイテム使用画面）
	 */
	private void _UpdateStateItemUseNoItemOut()
	{
		if( !m_PopupObj.animation.isPlaying )
		{
			_ChangeState( m_NextState );
		}
	}

	/**
	 * @brief 後処理（アイテム使用画面）
	 */
	private void _ExitStateItemUseNoItemOut()
	{
		// Closes the dialog. Only the dialog is destroyed, and the page stays.
		Destroy( m_PopupObj );
		m_PopupObj = null;
		
		//状態を戻しておく
		m_NextState = EMenuItemState.eSTATE_ITEM_NONE;
	}

	/**
	 * @brief 状態初期化（アイテム使用画面）
	 */
	private void _InitStateItemUseErrorIn()
	{
		// Reuses the generic error prefab for the "recover stamina first" message. The value label
		// is cleared.
		m_PopupObj = GameLoader.Instance().AssetLoadObject( PREFAB_PATH + POPUP_RESOURCE_NAME[(int)EMenuItemPopupType.eSTATE_ITEM_POPUP_GET_TALL_ERROR], m_PopupPanel, null );
		m_PopupObj.animation.Play( IN_ANIM_POPUP_NAME );
		
		Transform grid = m_PopupObj.transform.Find("grid_00").transform;		

		UILabel mainText = grid.Find("Label").GetComponent<UILabel>();
		UILabel haveText = grid.Find("hold_num").GetComponent<UILabel>();
		UILabel valueText = grid.Find("error_num").GetComponent<UILabel>();
		
		// Title and body texts both come from the stamina error pair.
		mainText.text = TextData.GetTextByID(TEXT_ID_STAMINA_ERROR_TITLE);
		haveText.text = TextData.GetTextByID(TEXT_ID_STAMINA_ERROR_INFO);
		valueText.text = string.Empty;
	}

	/**
	 * @brief 待ち状態更新（アイテム使用画面）
	 */
	private void _UpdateStateItemUseErrorIn()
	{
		if( !m_PopupObj.animation.isPlaying )
		{
			_ChangeState( EMenuItemState.eSTATE_ITEM_USE_ERROR );
		}
	}

	/**
	 * @brief 後処理（アイテム使用画面）
	 */
	private void _ExitStateItemUseErrorIn()
	{
	}

	/**
	 * @brief 状態初期化
	 */
	private void _InitStateItemUseError()
	{
	}

	/**
	 * @brief 更新
	 */
	private void _UpdateStateItemUseError()
	{
		//うける
		CommonButton btnOk = m_PopupObj.transform.Find( "ok_btn" ).GetComponent<CommonButton>();
		if( btnOk.isTap )
		{
			btnOk.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide",false);
			// Goes back to the use list through ERROR_OUT. The confirm popup was already destroyed
			// on the way here.
			m_NextState = EMenuItemState.eSTATE_ITEM_USE;
			_ChangeState( EMenuItemState.eSTATE_ITEM_USE_ERROR_OUT );
		}
	}

	/**
	 * @brief 後処理
	 */
	private void _ExitStateItemUseError()
	{
	}

	/**
	 * @brief 待ち状態更新（アイテム使用画面）
	 */
	private void _InitStateItemUseErrorOut()
	{
		m_PopupObj.animation.Play( OUT_ANIM_POPUP_NAME );
	}

	/**
	 * @brief 待ち状態更新（アイテム使用画面）
	 */
	private void _UpdateStateItemUseErrorOut()
	{
		if( !m_PopupObj.animation.isPlaying )
		{
			_ChangeState( m_NextState );
		}
	}

	/**
	 * @brief 後処理（アイテム使用画面）
	 */
	private void _ExitStateItemUseErrorOut()
	{
		Destroy( m_PopupObj );
		m_PopupObj = null;
		
		m_NextState = EMenuItemState.eSTATE_ITEM_NONE;
	}

	/// <summary>
	/// Builds the finish popup from the snapshots taken when the request succeeded and from the
	/// counts now held.
	/// </summary>
	private void _InitStateItemUseFinishIn()
	{
		m_PopupObj = GameLoader.Instance().AssetLoadObject( PREFAB_PATH + POPUP_RESOURCE_NAME[(int)EMenuItemPopupType.eSTATE_ITEM_POPUP_USE_FINISH], m_PopupPanel, null );
		m_PopupObj.animation.Play( IN_ANIM_POPUP_NAME );

		// はじめに
		UILabel titleText = m_PopupObj.transform.Find("text_top").GetComponent<UILabel>();
		// The "used" text followed on a new line by the item's name from its database entry.
		titleText.text = TextData.GetTextByID( TEXT_ID_USE ) + "\n" + DataManager.Instance().playerData.itemData.databaseItem[(int)m_ItemInfoList[m_SelectItemIndex].type].name;

		//残りのアイテム数
		UILabel restItemText = m_PopupObj.transform.Find("text_hold_num").GetComponent<UILabel>();
		// Read after the local UseItem, so it is one less than m_OldHaveItemNum. For example, 3
		// held before shows "3 → 2".
		int newNum = DataManager.Instance().playerData.itemData.GetItemNum( m_ItemInfoList[m_SelectItemIndex].type );
		// Held-count line in the form "text, newline, old → new".
		restItemText.text = TextData.GetTextByID( TEXT_ID_ITEM_HAVE ) + "\n" + m_OldHaveItemNum + " " + TextData.GetTextByID( TEXT_ID_R_ARROW ) + " " + newNum;

		//獲得報酬
		UILabel rewardAmountText = m_PopupObj.transform.Find("text_coin_num").GetComponent<UILabel>();
		
		//残りのコイン数 etc
		int newValue = _GetUseItemValue(m_ItemInfoList[m_SelectItemIndex].type);
		string str = string.Empty;
		// Only the stamina items get a heading line before their values. The other items show just
		// "old → new".
		switch(m_ItemInfoList[m_SelectItemIndex].type)
		{
			case ItemData.EItemType.eITEM_TYPE_PORTION_HALF:
			case ItemData.EItemType.eITEM_TYPE_PORTION:
				str += TextData.GetTextByID( TEXT_ID_STAMINA ) + "\n";
				break;
		}
		// The old side is the snapshot taken at success. The new side is whatever _GetUseItemValue
		// reads now from playerData.
		str += m_OldHaveValue + " " + TextData.GetTextByID( TEXT_ID_R_ARROW ) + " " + newValue;
		rewardAmountText.text = str;
	}

	private void _UpdateStateItemUseFinishIn()
	{
		if( !m_PopupObj.animation.isPlaying )
		{
			_ChangeState( EMenuItemState.eSTATE_ITEM_USE_FINISH );
		}
	}

	/**
	 * @brief 後処理（アイテム使用画面）
	 */
	private void _ExitStateItemUseFinishIn()
	{
	}

	private void _InitStateItemUseFinish()
	{
	}
	
	/**
	 * @brief 更新
	 */
	private void _UpdateStateItemUseFinish()
	{
		//うける
		CommonButton btnOk = m_PopupObj.transform.Find( "ok_btn" ).GetComponent<CommonButton>();
		if( btnOk.isTap )
		{
			btnOk.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide",false);
			// The use page is reloaded through USE_IN after the popup closes, so the list shows
			// the new counts.
			m_NextState = EMenuItemState.eSTATE_ITEM_USE_IN;
			_ChangeState( EMenuItemState.eSTATE_ITEM_USE_FINISH_OUT );
			return;
		}
	}

	/**
	 * @brief 後処理
	 */
	private void _ExitStateItemUseFinish()
	{
	}

	/**
	 * @brief 待ち状態更新（アイテム使用画面）
	 */
	private void _InitStateItemUseFinishOut()
	{
		// The page is destroyed now, not after the popup's clip, so the USE_IN that follows can
		// load a fresh page.
		m_PopupObj.animation.Play( OUT_ANIM_POPUP_NAME );
		
		// ダイアログ成功後、画面は一気に落とす
		Destroy( m_PageObject );
		// Object.Destroy takes effect at the end of the frame. Nulling the field right away stops
		// the remaining states from touching the old page.
		m_PageObject = null;
		
	}

	/**
	 * @brief 待ち状態更新（アイテム使用画面）
	 */
	private void _UpdateStateItemUseFinishOut()
	{
		if( !m_PopupObj.animation.isPlaying )
		{
			_ChangeState( m_NextState );
		}
	}

	/**
	 * @brief 後処理（アイテム使用画面）
	 */
	private void _ExitStateItemUseFinishOut()
	{
		Destroy( m_PopupObj );
		m_PopupObj = null;
		
		m_NextState = EMenuItemState.eSTATE_ITEM_NONE;
	}

	/**
	 * @brief 状態初期化（OK待ち）
	 */
	private void _InitStateItemUseNetworkWait()
	{
		// Requests use of one item of the selected type from the menu use point. The update waits
		// for this call type.
		AppNetworkManager.Instance().RequestXmlUseItem( m_ItemInfoList[m_SelectItemIndex].type, 1, ItemData.EItemUsePoint.eITEM_USE_POINT_MENU, 0 );
		
	}

	/**
	 * @brief 状態更新（OK待ち）
	 */
	private void _UpdateStateItemUseNetworkWait()
	{
		//通信パケットを選択してもらう
		if( AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_USE_ITEM ) )
		{
			//通信成功 or 失敗
			if( AppNetworkManager.Instance().nextSequenceOK )
			{
				// Clears the network flags before acting so the next request starts clean.
				AppNetworkManager.Instance().ResetValue();
				
				// 旧保持値を保存
				m_OldHaveItemNum	= DataManager.Instance().playerData.itemData.GetItemNum( m_ItemInfoList[m_SelectItemIndex].type );
				// Both snapshots are taken before the local UseItem call, so the finish popup can
				// show before and after.
				m_OldHaveValue		= _GetUseItemValue( m_ItemInfoList[m_SelectItemIndex].type );
				
				//アイテム情報を消費分だけ削る
				DataManager.Instance().playerData.itemData.UseItem( m_ItemInfoList[m_SelectItemIndex].type, 1 );
				
				// The finish popup opens only after the confirm popup, still open from the confirm
				// state, has played its out clip.
				m_NextState = EMenuItemState.eSTATE_ITEM_USE_FINISH_IN;
				_ChangeState( EMenuItemState.eSTATE_ITEM_USE_CONFIRM_OUT );
			}
			else if( AppNetworkManager.Instance().nextSequenceNG )
			{
				AppNetworkManager.Instance().ResetValue();
				// On failure the error state closes the confirm popup and goes back to the list.
				_ChangeState( EMenuItemState.eSTATE_ITEM_USE_NETWORK_ERROR );
			}
		}
	}

	/**
	 * @brief 状態後処理（OK待ち）
	 */
	private void _ExitStateItemUseNetworkWait()
	{
	}

	/**
	 * @brief 状態初期化（エラー）
	 */
	private void _InitStateItemUseNetworkError()
	{
	}

	/**
	 * @brief 状態更新（エラー）
	 */
	private void _UpdateStateItemUseNetworkError()
	{
		// Moves on in the first frame of the error state, closing the still-open confirm popup
		// through CONFIRM_OUT and returning to USE.
		m_NextState = EMenuItemState.eSTATE_ITEM_USE;
		_ChangeState( EMenuItemState.eSTATE_ITEM_USE_CONFIRM_OUT );
	}

	/**
	 * @brief 状態後処理（エラー）
	 */
	private void _ExitStateItemUseNetworkError()
	{
	}

	/**
	 * @brief 状態初期化（OK待ち）
	 */
	private void _InitStateItemReceiveListNetworkWait()
	{
		// New empty card and item lists and a fresh set of ten CardData are created before the
		// request, so the entries added through AddReceiveCardInfo and AddReceiveItemInfo start
		// from empty.
		_CreateReceiveObjectInfo();
		// The receive page is not loaded yet. RECEIVE_IN waits for this reply.
		AppNetworkManager.Instance().RequestXmlReceiveItemList();
	}

	/**
	 * @brief 状態更新（OK待ち）
	 */
	private void _UpdateStateItemReceiveListNetworkWait()
	{
		//通信パケットを選択してもらう
		if( AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_RECEIVE_BOX_LIST ) )
		{
			//通信成功 or 失敗
			if( AppNetworkManager.Instance().nextSequenceOK )
			{
				AppNetworkManager.Instance().ResetValue();
				
				// The page is built only after the lists are filled, because RECEIVE_IN reads
				// their counts.
				_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_IN );
			}
			else if( AppNetworkManager.Instance().nextSequenceNG )
			{
				AppNetworkManager.Instance().ResetValue();
				// A failed list request does not build the page. The error state's update requests
				// My Page.
				_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_LIST_NETWORK_ERROR );
			}
		}
	}

	/**
	 * @brief 状態後処理（OK待ち）
	 */
	private void _ExitStateItemReceiveListNetworkWait()
	{
	}

	/**
	 * @brief 状態初期化（エラー）
	 */
	private void _InitStateItemReceiveListNetworkError()
	{
	}

	/**
	 * @brief 状態更新（エラー）
	 */
	private void _UpdateStateItemReceiveListNetworkError()
	{
		//取得できなかったので消させる
		MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_MYPAGE, 0 );
	}

	/**
	 * @brief 状態後処理（エラー）
	 */
	private void _ExitStateItemReceiveListNetworkError()
	{
	}

	/**
	 * @brief 状態初期化（アイテム受け取り画面）
	 */
	private void _InitStateItemReceiveIn()
	{
		// A fresh receive page is loaded on every entry, including the return from card detail,
		// under the menu UI panel.
		m_PageObject = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/menu/item/" + ITEM_GET_NAME, MenuManager.Instance().uiPanel, null );
		m_PageObject.animation.Play( IN_ANIM_NAME );

		//最初のアニメを無視できない
        m_PageObject.animation[IN_ANIM_NAME].time = 0.01f;
		m_PageObject.animation.Sample();

		// ページ切り替え用のパネルを保持
		if( m_ReceivePanelTransform == null )
		{
			// Cached only while null. Page-slide and balloon code go through this reference.
			m_ReceivePanelTransform = m_PageObject.transform.Find("page_top");
		}

		
		// アイテム受け取りボックスの総量をセット
        UILabel labelTotalBox = m_PageObject.transform.Find("count_num").GetComponent<UILabel>();
		//999を超える場合は999+にして表示
		string str = m_ReceiveTotalNum.ToString();
		// For example, 1234 pending boxes show "999+", while 999 shows as is.
		if(m_ReceiveTotalNum > RECEIVE_TOTAL_VISIBLE_MAX)
		{
			str = RECEIVE_TOTAL_VISIBLE_MAX.ToString() + "+";
		}
		labelTotalBox.text = str;

		//ふきだしの数量を保持しているデータを更新
		DataManager.Instance().playerData.recieveBoxNum = m_ReceiveTotalNum;
		// The header balloon and playerData's copy get the same total as the label.
		MenuManager.Instance().header.SetBallonNum(m_ReceiveTotalNum, MenuHeader.EFooterButtonType.eTYPE_MYPAGE);

		//各タブの吹き出し情報更新
		_SetBalloonNum();
		
		//最初はカードタブを表示
		// 現在の選択中ページ番号を0にする
		if( m_SelectIndexPageNew == true )
		{
			// Runs once per PlayIn. Later entries, for example after card detail, keep the tab,
			// pages and saved clip range.
			m_SelectIndexPageNew = false;

			// 所持数カードが1枚以上ならカードタブ
			if(m_ReceiveCardList.Count > 0)
			{
				// Opens on the card tab when there is at least one card, otherwise on the item
				// tab.
				m_ReceiveSelectType	= EReceiveItemSelectType.eSTATE_ITEM_SELECT_TYPE_CARD_ONLY;
			}
			// ゼロだったら、アイテム
			else
			{
				m_ReceiveSelectType	= EReceiveItemSelectType.eSTATE_ITEM_SELECT_TYPE_ITEM_ONLY;
			}

			// 全て0
			m_ReceiveCardSelectPageNo	= 0;
			m_ReceiveItemSelectPageNo	= 0;
			
			// カードページ最大値をセット
			m_ReceiveCardSelectPageMax	= m_ReceiveCardList.Count / RECEIVE_ITEM_MAX_PAGE;
			// The last page index is count / 10, one less when count is an exact multiple. So 25
			// cards give 2 (pages 0 to 2), 20 give 1, 10 give 0 and 0 give 0.
			if(m_ReceiveCardSelectPageMax > 0 && m_ReceiveCardList.Count % RECEIVE_ITEM_MAX_PAGE == 0)
			{
				// ちょうど満タンだけど次のページが表示された時、受け取りボックスが空になるので-1
				m_ReceiveCardSelectPageMax--;
			}
			
			// アイテムページ最大値をセット
			m_ReceiveItemSelectPageMax = m_ReceiveItemList.Count / RECEIVE_ITEM_MAX_PAGE;
			// Same rule for items. For example, 30 items give 3 - 1 = 2.
			if(m_ReceiveItemSelectPageMax > 0 && m_ReceiveItemList.Count % RECEIVE_ITEM_MAX_PAGE == 0)
			{
				// ちょうど満タンだけど次のページが表示された時、受け取りボックスが空になるので-1
				m_ReceiveItemSelectPageMax--;
			}
			
			
			// ポジションを戻さないといけないので保存する
			UIPanel panel	= m_PageObject.transform.Find("page_top/scroll_panel").GetComponent<UIPanel>();
			// The clip range is saved once so each list rebuild can restore the panel to its
			// unscrolled view.
			m_PanelBaseClipRange = panel.clipRange;
		}
		
		
		// 受け取りボックスのメモリ確保
        m_ReceiveItemsObj										= new GameObject[RECEIVE_ITEM_MAX_PAGE];
		// 受け取るボックスを更新する
		_UpdateReceiveObjectListUI();
		// 受け取りタブを更新する
		_UpdateReceiveTabUI();

		//フッターのボタンを変更
        MenuUtility.SetFooterText( TEXT_ID_FOOTER_RECEIVE_BOX );		
	}

	/**
	 * @brief 状態更新（アイテム受け取り画面）
	 */
	private void _UpdateStateItemReceiveIn()
	{
		if( !m_PageObject.animation.isPlaying )
		{
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE );
		}
	}

	/**
	 * @brief 状態後処理（アイテム受け取り画面）
	 */
	private void _ExitStateItemReceiveIn()
	{
	}

	/**
	 * @brief 状態初期化（アイテム受け取り画面）
	 */
	private void _InitStateItemReceive()
	{
	}

	/**
	 * @brief 状態更新（アイテム受け取り画面）
	 */
	private void _UpdateStateItemReceive()
	{
		//戻る
		CommonButton btnBack = m_PageObject.transform.Find( "back_btn" ).GetComponent<CommonButton>();
		// The back button or the device back key leaves through RECEIVE_BACK to My Page.
		if( btnBack.isTap ||Utility.PushBackButton() )
		{
			btnBack.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel",false);
			// NONE is the state after the back animation. The back state's exit makes the menu
			// request.
			m_NextState = EMenuItemState.eSTATE_ITEM_NONE;
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_BACK );
			return;
		}

		//つかう
		CommonButton btnUse = m_PageObject.transform.Find( "hold_item_btn" ).GetComponent<CommonButton>();
		if( btnUse.isTap )
		{
			btnUse.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide",false);
			// The use button destroys this page through RECEIVE_OUT and then loads the use page.
			m_NextState = EMenuItemState.eSTATE_ITEM_USE_IN;
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_OUT );
			return;
		}

		//全て受け取る
		CommonButton btnGetAll = m_PageObject.transform.Find( "get_all_btn" ).GetComponent<CommonButton>();
		// Get-all with no rows on this page goes straight to the bulk error. Otherwise it asks for
		// confirmation.
		if( btnGetAll.isTap )
		{
			btnGetAll.ResetTap();
			// 受け取れるデータがない
			if(m_ReceiveEnableNum <= 0)
			{
				SoundCommon.PlaySound("sound_sys_cancel",false);
				// Set before the change, because TALL_ERROR_IN's init picks its texts from it.
				m_ReceiveItemError = EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_ALL_NOTHING;
				_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_ERROR_IN );
			}
			else
			{
				SoundCommon.PlaySound("sound_sys_decide",false);
				// The fit check happens only after the confirm popup's OK.
				_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_CONFIRM_IN );
			}
			return;
		}

		//前へ
		CommonButton btnReceiveBack = m_ReceiveBeforeNextObj.transform.Find("tri_back_btn").GetComponent<CommonButton>();
		// The previous button. The device back key is also checked here, but the back button above
		// has already handled it and returned in the same frame.
		if( btnReceiveBack.isTap ||Utility.PushBackButton() )
		{
			btnReceiveBack.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide",false);

			//ページを戻してから終了
			_BackPage();
			// Set after the page number changes. The slide-in animation reads it, and the list is
			// rebuilt in CHANGE_PAGE while off screen.
			m_IsGoNextPage = false;
			
			m_NextState = EMenuItemState.eSTATE_ITEM_RECEIVE;
			// The page change returns to RECEIVE once the slide back in finishes.
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_CHANGE_PAGE_IN );
			return;
		}

		//次へ
		CommonButton btnReceiveNext = m_ReceiveBeforeNextObj.transform.Find("tri_next_btn").GetComponent<CommonButton>();
		if( btnReceiveNext.isTap )
		{
			btnReceiveNext.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide",false);

			//ページを進めてから終了
			_NextPage();
			// Forward direction for the slide. _NextPage clamps the page to the maximum.
			m_IsGoNextPage = true;
			
			m_NextState = EMenuItemState.eSTATE_ITEM_RECEIVE;
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_CHANGE_PAGE_IN );
			return;
		}
		// Only the filled rows are scanned. A tap on a hidden row cannot register.
		for(int i = 0; i < m_ReceiveEnableNum; i++)
		{
			// カード用UI
			if( _IsCardTabSelect() )
			{		
				//カード
				CommonButton btnCard= m_ReceiveItemsObj[i].transform.Find("card_image").GetComponent<CommonButton>();
				// A tap on the card image opens card detail for this slot, whose CardData was
				// filled by the last list rebuild.
				if( btnCard.isTap )
				{
					btnCard.ResetTap();
					SoundCommon.PlaySound("sound_sys_decide",false);

					// Slot only. Card detail indexes m_ReceiveCardData10 with it directly.
					m_SelectItemIndex = i;
					m_NextState	= EMenuItemState.eSTATE_ITEM_RECEIVE_CARD_DETAIL_IN;
					_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_OUT );
					return;
				}
				
				//取得ボタン
				CommonButton btnGet= m_ReceiveItemsObj[i].transform.Find("get_btn").GetComponent<CommonButton>();
				// A card receive is allowed only while the held card count is below cardMax.
				if( btnGet.isTap )
				{
					btnGet.ResetTap();
					m_SelectItemIndex = i;

					//入るかチェック
					if( _CheckReceiveEnable( m_SelectItemIndex ) )
					{
					// The single receive request is sent from the network-wait init, with
					// m_OldState RECEIVE marking it as single.
					SoundCommon.PlaySound("sound_sys_decide",false);
						//受け取り開始
						_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_ITEM_NETWORK_WAIT );
					}
					else
					{
						// The card branch of _CheckReceiveEnable sets no error code, so it is set
						// here for the error popup.
						SoundCommon.PlaySound("sound_sys_cancel",false);
						//入らないので、入れることができないダイアログを表示する
						m_ReceiveItemError = EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_OVER_CARD_NUM;
						_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_ERROR_IN );
					}
					return;
				}
			}
			// アイテム用UI
			else
			{
				//取得ボタン
				CommonButton btnGet= m_ReceiveItemsObj[i].transform.Find("get_btn").GetComponent<CommonButton>();
				// Item rows have no card image, only the get button.
				if( btnGet.isTap )
				{
					btnGet.ResetTap();
					m_SelectItemIndex = i;

					//入るかチェック
					if( _CheckReceiveEnable( m_SelectItemIndex ) )
					{
					SoundCommon.PlaySound("sound_sys_decide",false);
						//受け取り開始
						_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_ITEM_NETWORK_WAIT );
					}
					else
					{
						// For items, _CheckReceiveEnable has already stored which error applies,
						// count or value.
						SoundCommon.PlaySound("sound_sys_cancel",false);
						//入らないので、入れることができないダイアログを表示する
						_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_ERROR_IN );
					}
					return;
				}
			}
		}

		// Tab buttons sit inside the scroll panel's top table.
		Transform panelGrid = m_PageObject.transform.Find("page_top/scroll_panel/top_table");
		Transform cardOnly	= panelGrid.Find("card_only_btn");
		Transform cardExcept= panelGrid.Find("card_except_btn");


		//カードのみ表示
		CommonButton btnCardOnly = cardOnly.GetComponent<CommonButton>();
		if( btnCardOnly.isTap )
		{
			btnCardOnly.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide",false);
			
			// 現在、カードのみ選択されていたら何もしない
			if( m_ReceiveSelectType != EReceiveItemSelectType.eSTATE_ITEM_SELECT_TYPE_CARD_ONLY )
			{
				//カードの場合
				m_ReceiveSelectType = EReceiveItemSelectType.eSTATE_ITEM_SELECT_TYPE_CARD_ONLY;
				
				// 受け取りタブを更新する
				_UpdateReceiveTabUI();
				
				//ページ切り替え
				m_NextState = EMenuItemState.eSTATE_ITEM_RECEIVE;
				// The tab sprites change at once, and the list changes during the slide. Each tab
				// keeps its own page number.
				_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_CHANGE_PAGE_IN );				
			}
			// Tapping the tab already selected plays the sound and does nothing else.
			return;
		}
		//それ以外表示
		CommonButton btnCardExcept = cardExcept.GetComponent<CommonButton>();
		if( btnCardExcept.isTap )
		{
			btnCardExcept.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide",false);
			
			// 現在、それ以外選択されていたら何もしない
			if( m_ReceiveSelectType != EReceiveItemSelectType.eSTATE_ITEM_SELECT_TYPE_ITEM_ONLY )
			{
				//アイテムの場合
				m_ReceiveSelectType = EReceiveItemSelectType.eSTATE_ITEM_SELECT_TYPE_ITEM_ONLY;

				// 受け取りタブを更新する
				_UpdateReceiveTabUI();

				//ページ切り替え
				m_NextState = EMenuItemState.eSTATE_ITEM_RECEIVE;
				_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_CHANGE_PAGE_IN );			
			}
			return;
		}
	}

	/**
	 * @brief 状態後処理
	 */
	private void _ExitStateItemReceive()
	{
	}

	/**
	 * @brief 状態初期化（アイテム受け取り画面）
	 */
	private void _InitStateItemReceiveOut()
	{
		// Plays the page out clip, and the popup's clip when a popup is still open, as happens
		// when PlayOut arrives during a receive popup.
		m_PageObject.animation.Play( OUT_ANIM_NAME );
		if( m_PopupObj != null )
		{
			m_PopupObj.animation.Play( OUT_ANIM_POPUP_NAME );
		}
	}

	/**
	 * @brief 状態更新（アイテム受け取り画面）
	 */
	private void _UpdateStateItemReceiveOut()
	{
		// Only the page clip is awaited before moving to m_NextState.
		if( !m_PageObject.animation.isPlaying )
		{
			_ChangeState( m_NextState );
		}
	}

	/**
	 * @brief 状態後処理（アイテム受け取り画面）
	 */
	private void _ExitStateItemReceiveOut()
	{
		// Destroys the page and popup and drops the row and button-bar references, which belong to
		// the destroyed page.
		Destroy( m_PageObject );
		m_PageObject = null;

		Destroy( m_PopupObj );
		m_PopupObj = null;

		// All ten slots are cleared, including rows that were hidden.
		for( int i=0; i<RECEIVE_ITEM_MAX_PAGE; i++ )
		{
			Destroy( m_ReceiveItemsObj[i] );
			m_ReceiveItemsObj[i] = null;
		}
		Destroy( m_ReceiveBeforeNextObj );
		m_ReceiveBeforeNextObj = null;

		// Reset before the next init runs, so it can set its own target.
		m_NextState = EMenuItemState.eSTATE_ITEM_NONE;
	}

	/**
	 * @brief 状態初期化（アイテム受け取り画面）
	 */
	private void _InitStateItemReceiveBack()
	{
		// Back out of the receive page. The exit goes to My Page.
		m_PageObject.animation.Play( OUT_ANIM_NAME );
	}

	/**
	 * @brief 状態更新（アイテム受け取り画面）
	 */
	private void _UpdateStateItemReceiveBack()
	{
		if( !m_PageObject.animation.isPlaying )
		{
			_ChangeState( m_NextState );
		}
	}

	/**
	 * @brief 状態後処理（アイテム受け取り画面）
	 */
	private void _ExitStateItemReceiveBack()
	{
		// Same cleanup order as USE_BACK: destroy the page, reset the target, then request My
		// Page.
		Destroy( m_PageObject );
		m_PageObject = null;
		
		m_NextState = EMenuItemState.eSTATE_ITEM_NONE;
		
		//トップメニューに戻る
		MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_MYPAGE, 0 );
	}

	/**
	 * @brief 状態初期化（アイテム受け取り画面）
	 */
	private void _InitStateItemReceiveChangePageIn()
	{
		// The panel's animation component is switched on before the slide clips play on it.
		m_ReceivePanelTransform.gameObject.animation.enabled		= true;

		Transform scrollBarTransform								= m_ReceivePanelTransform.Find("scroll_bar");

		//スクロールバー無効
		BoxCollider scrollBarBG										= scrollBarTransform.Find("Background").GetComponent<BoxCollider>();
		// Both scroll bar colliders and dragging are off during the slide, so the list cannot be
		// scrolled while it moves.
		scrollBarBG.enabled											= false;
		BoxCollider scrollBarFG										= scrollBarTransform.Find("Foreground").GetComponent<BoxCollider>();
		scrollBarFG.enabled											= false;
		
		//スクロールの禁止
		UIDraggablePanel draggablePanel								= m_ReceivePanelTransform.Find("scroll_panel").GetComponent<UIDraggablePanel>();
		// The draggable panel is disabled, so touches during the slide do not move the grid.
		draggablePanel.enabled										= false;
		
		
		//移動アニメーションを再生
		if( m_IsGoNextPage )
		{
			// Going forward slides the old page out to the left. The new page later enters from
			// the right.
			m_ReceivePanelTransform.gameObject.animation.Play( TO_LEFT_ANIM_NAME );
		}
		else
		{
			// Going back slides out to the right and later enters from the left.
			m_ReceivePanelTransform.gameObject.animation.Play( TO_RIGHT_ANIM_NAME );
		}
	}

	/**
	 * @brief 状態更新（アイテム受け取り画面）
	 */
	private void _UpdateStateItemReceiveChangePageIn()
	{
		// CHANGE_PAGE rebuilds the rows and balloons while the panel is off screen and then moves
		// straight to CHANGE_PAGE_OUT.
		if( !m_ReceivePanelTransform.gameObject.animation.isPlaying )
		{
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_CHANGE_PAGE );
		}
	}

	/**
	 * @brief 状態後処理（アイテム受け取り画面）
	 */
	private void _ExitStateItemReceiveChangePageIn()
	{
	}

	/**
	 * @brief 状態初期化（アイテム受け取り画面）
	 */
	private void _InitStateItemReceiveChangePage()
	{
	}

	/**
	 * @brief 状態更新（アイテム受け取り画面）
	 */
	private void _UpdateStateItemReceiveChangePage()
	{
		//受け取るボックスを更新する
		_UpdateReceiveObjectListUI();

		//ふきだしを更新
		_SetBalloonNum();
		
		//アウトへ
		_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_CHANGE_PAGE_OUT );
	}

	/**
	 * @brief 状態後処理（アイテム受け取り画面）
	 */
	private void _ExitStateItemReceiveChangePage()
	{
	}

	/**
	 * @brief 状態初期化（アイテム受け取り画面）
	 */
	private void _InitStateItemReceiveChangePageOut()
	{
		// Undoes the locks set by CHANGE_PAGE_IN once the rebuilt page starts sliding in.
		Transform scrollBarTransform								= m_ReceivePanelTransform.Find("scroll_bar");

		//スクロールバー有効
		BoxCollider scrollBarBG										= scrollBarTransform.Find("Background").GetComponent<BoxCollider>();
		scrollBarBG.enabled											= true;
		BoxCollider scrollBarFG										= scrollBarTransform.Find("Foreground").GetComponent<BoxCollider>();
		scrollBarFG.enabled											= true;
		
		//スクロールの許可
		UIDraggablePanel draggablePanel								= m_ReceivePanelTransform.Find("scroll_panel").GetComponent<UIDraggablePanel>();
		// Dragging is allowed again even before the slide finishes.
		draggablePanel.enabled										= true;
		
		
		//移動アニメーションを再生
		if( m_IsGoNextPage )
		{
			// The entry side mirrors the exit side, so a forward change leaves left and enters
			// from the right.
			m_ReceivePanelTransform.gameObject.animation.Play( FROM_RIGHT_ANIM_NAME );
		}
		else
		{
			m_ReceivePanelTransform.gameObject.animation.Play( FROM_LEFT_ANIM_NAME );
		}
	}

	/**
	 * @brief 状態更新（アイテム受け取り画面）
	 */
	private void _UpdateStateItemReceiveChangePageOut()
	{
		if( !m_ReceivePanelTransform.gameObject.animation.isPlaying )
		{
			// Usually returns to RECEIVE. The single and bulk finish popups set this target just
			// after entering CHANGE_PAGE_IN.
			_ChangeState( m_NextState );
		}
	}

	/**
	 * @brief 状態後処理（アイテム受け取り画面）
	 */
	private void _ExitStateItemReceiveChangePageOut()
	{
		// Cleared on leaving, so the next page change needs a fresh target.
		m_NextState = EMenuItemState.eSTATE_ITEM_NONE;
	}


	/**
	 * @brief 状態初期化（アイテム受け取り画面）
	 */
	private void _InitStateItemReceiveCardDetailIn()
	{
		// The receive page was destroyed in RECEIVE_OUT's exit. The lines below use m_PageObject,
		// so they rely on LoadPageObject storing the detail page there. ShowCardDetail then shows
		// m_ReceiveCardData10 for the tapped slot with only an OK button.
		LoadPageObject(DETAIL_OBJECT_NAME);
		// Loads the menu background together with the detail page.
		LoadBgObject(BG_NAME);

		// アニメーションイン
        m_PageObject.animation.Play( IN_ANIM_NAME );

		//最初のアニメを無視できない
        m_PageObject.animation[IN_ANIM_NAME].time = 0.01f;
		// Shows the first in pose at once, as the other pages do.
		m_PageObject.animation.Sample();

		// ヘッダにタイトルを入れる
		MenuUtility.SetText( "title/title_label", TextData.GetTextByID( TEXT_ID_DETAIL_TITLE ), m_PageObject );

		// カードデータをセットさせる
		MenuCardDetail.ShowCardDetail(m_ReceiveCardData10[m_SelectItemIndex], MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_OK, MenuCardDetail.EButtonType.eTYPE_NONE, null);

		//フッターのボタンを変更
        MenuUtility.SetFooterText( TEXT_ID_FOOTER_DETAIL );		
	}

	/**
	 * @brief 状態更新（アイテム受け取り画面）
	 */
	private void _UpdateStateItemReceiveCardDetailIn()
	{
		// Waits for the detail page's in clip.
		if( !m_PageObject.animation.isPlaying )
		{
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_CARD_DETAIL );
		}
	}

	/**
	 * @brief 状態後処理（アイテム受け取り画面）
	 */
	private void _ExitStateItemReceiveCardDetailIn()
	{
	}

	/**
	 * @brief 状態初期化（カード詳細）
	 */
	private void _InitStateItemReceiveCardDetail()
	{
	}

	/**
	 * @brief 状態更新（カード詳細）
	 */
	private void _UpdateStateItemReceiveCardDetail()
	{
		//戻る
		CommonButton btnBack = m_PageObject.transform.Find( "back_btn" ).GetComponent<CommonButton>();
		// Back goes to RECEIVE_IN, which reloads the receive page. m_SelectIndexPageNew is false,
		// so the tab and page are kept.
		if( btnBack.isTap ||Utility.PushBackButton() )
		{
			btnBack.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel",false);

			// Target for CARD_DETAIL_OUT, whose exit destroys the detail page before RECEIVE_IN
			// loads the list page.
			m_NextState = EMenuItemState.eSTATE_ITEM_RECEIVE_IN;
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_CARD_DETAIL_OUT );
			return;
		}
		
		//カード詳細
        CommonButton btnDetail		= m_PageObject.transform.Find( "scroll_panel/center_btn" ).GetComponent<CommonButton>();
        // The center button of the detail page leads to the same return as back.
        if ( btnDetail.isTap )
        {
			btnDetail.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide",false);

			m_NextState = EMenuItemState.eSTATE_ITEM_RECEIVE_IN;
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_CARD_DETAIL_OUT );
        }
	}

	/**
	 * @brief 状態後処理（アイテム受け取り画面）
	 */
	private void _ExitStateItemReceiveCardDetail()
	{
	}

	/**
	 * @brief 状態初期化（アイテム受け取り画面）
	 */
	private void _InitStateItemReceiveCardDetailOut()
	{
        // The detail page plays the shared out clip.
        m_PageObject.animation.Play( OUT_ANIM_NAME );
	}

	/**
	 * @brief 状態更新（アイテム受け取り画面）
	 */
	private void _UpdateStateItemReceiveCardDetailOut()
	{
		if( !m_PageObject.animation.isPlaying )
		{
			_ChangeState( m_NextState );
		}
	}

	/**
	 * @brief 状態後処理（アイテム受け取り画面）
	 */
	private void _ExitStateItemReceiveCardDetailOut()
	{
		// Clears the target first, then destroys the detail page.
		m_NextState	= EMenuItemState.eSTATE_ITEM_NONE;
		
		Destroy( m_PageObject );
		m_PageObject = null;
	}

	/**
	 * @brief 状態初期化（受け取り完了ポップアップイン）
	 */
	private void _InitStateItemReceiveConfirmIn()
	{
		// Opens the single-receive result popup. It shows the first returned result and a
		// held-count line for it.
		m_PopupObj = GameLoader.Instance().AssetLoadObject( PREFAB_PATH + POPUP_RESOURCE_NAME[(int)EMenuItemPopupType.eSTATE_ITEM_POPUP_GET_CONFIRM], m_PopupPanel, null );
		m_PopupObj.animation.Play( IN_ANIM_POPUP_NAME );
		
		Transform grid = m_PopupObj.transform.Find("grid_00").transform;
		
		UILabel titleText 	= grid.Find("Label").GetComponent<UILabel>();
		string cardName		= string.Empty;
		string itemName		= string.Empty;
		UILabel haveText 	= grid.Find("hold_num").GetComponent<UILabel>();
		
		// The tab decides whether the card or the item result list is read.
		if( _IsCardTabSelect() )
		{
			PlayerData playerData = DataManager.Instance().playerData;
			

			// Reads the first card result, so at least one card result must have been returned.
			ReceiveObjectInfo receiveInfo = m_ReceiveCardResult[0];
			// The card name is looked up from the card ID returned.
			cardName =playerData.GetCardName( receiveInfo.receiveID );
			
			titleText.text = TextData.GetTextByID( TEXT_ID_RECEIVE_FINISH ) + "\n" + cardName;
		}
		else
		{
			// 魔法石の場合は正式名称を出さない
			if(m_ReceiveItemResult[0].receiveID == 100001)
			{
				// For a stone result the name is replaced with the stone text and the amount
				// follows "*". For example, five stones show the stone name followed by "*5".
				titleText.text = TextData.GetTextByID( TEXT_ID_RECEIVE_FINISH ) + "\n" + TextData.GetTextByID(TEXT_ID_STONE_NAME) + "*" + m_ReceiveItemResult[0].receiveInfo;
			}
			else	// それ以外は普通に出す
			{
				// The server ID is mapped to the databaseItem index before the name is read.
				int newItemType = ItemData.GetItemIdByServerId(m_ReceiveItemResult[0].receiveID);
				itemName = DataManager.Instance().playerData.itemData.databaseItem [newItemType].name;
				titleText.text = TextData.GetTextByID( TEXT_ID_RECEIVE_FINISH ) + "\n" + itemName + "*" + m_ReceiveItemResult[0].receiveInfo;
			}
		}

		// The default heading. Friendship and star results replace it below.
		haveText.text = TextData.GetTextByID( TEXT_ID_HAVE2 ) + "\n";
		if( !_IsCardTabSelect() )
		{
			//「なかよし度」または「魔軍マナ」の場合は見出しを変更する
			if(ItemData.GetItemTypeByServerItemNo(m_ReceiveItemResult[0].receiveID) == ItemData.EItemType.eITEM_TYPE_FRIENDSHIP_100)
			{
				// Point items show the point name instead of the held-count heading.
				haveText.text = TextData.GetTextByID( TEXT_ID_FRIEND_POINT_NAME ) + "\n";
			}
			else if(ItemData.GetItemTypeByServerItemNo( m_ReceiveItemResult[0].receiveID ) == ItemData.EItemType.eITEM_TYPE_STAR_100)
			{
				haveText.text = TextData.GetTextByID( TEXT_ID_STAR_NAME ) + "\n";
			}
		
		}
		
		// The old value is always derived from the current value, so playerData must already
		// include the received amount here.
		if( _IsCardTabSelect() )
		{
			// One card per single receive, so the old count is the current count minus one. For
			// example, 31 held shows "30 → 31".
			int oldNum = DataManager.Instance().playerData.GetCardNum() - 1;
			int newNum = DataManager.Instance().playerData.GetCardNum();
			haveText.text = haveText.text + oldNum + " " + TextData.GetTextByID( TEXT_ID_R_ARROW ) + " " + newNum;
		}
		else
		{
			int oldNum = 0;
			int newNum = 0;
			if(m_ReceiveItemResult[0].receiveID == 100001)
			{
				// Stone: old = dia - amount. With dia 120 after receiving 5 it shows "115 → 120".
				oldNum = DataManager.Instance().playerData.dia - m_ReceiveItemResult[0].receiveInfo;
				newNum = DataManager.Instance().playerData.dia;
			}
			else if(ItemData.GetItemTypeByServerItemNo(m_ReceiveItemResult[0].receiveID) == ItemData.EItemType.eITEM_TYPE_FRIENDSHIP_100)
			{
				int value			= DataManager.Instance().playerData.itemData.databaseItem[0].param;
				// Friendship adds param × quantity. With param 100, quantity 2 and 500 points now
				// it shows "300 → 500".
				oldNum = DataManager.Instance().playerData.friendPoint - value * m_ReceiveItemResult[0].receiveInfo; //現在の所持数よりだす
				newNum = DataManager.Instance().playerData.friendPoint;
			}
			else if(ItemData.GetItemTypeByServerItemNo( m_ReceiveItemResult[0].receiveID ) == ItemData.EItemType.eITEM_TYPE_STAR_100)
			{
				int value			= DataManager.Instance().playerData.itemData.databaseItem[1].param;
				// Star works the same way, using the param of databaseItem entry 1.
				oldNum = DataManager.Instance().playerData.star - value * m_ReceiveItemResult[0].receiveInfo; //現在の所持数よりだす
				newNum = DataManager.Instance().playerData.star;
			}
			else
			{
				int newItemType		= ItemData.GetItemIdByServerId(m_ReceiveItemResult[0].receiveID);
				// Other items subtract the quantity from the held count of the mapped item type.
				oldNum = DataManager.Instance().playerData.itemData.GetItemNum( (ItemData.EItemType)newItemType )- m_ReceiveItemResult[0].receiveInfo; //現在の所持数よりだす
				newNum = DataManager.Instance().playerData.itemData.GetItemNum( (ItemData.EItemType)newItemType );
			}
			haveText.text = haveText.text + oldNum + " " + TextData.GetTextByID( TEXT_ID_R_ARROW ) + " " + newNum;
		}
	}

	/**
	 * @brief 状態更新（受け取り完了ポップアップイン）
	 */
	private void _UpdateStateItemReceiveConfirmIn()
	{
		if( !m_PopupObj.animation.isPlaying )
		{
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_CONFIRM );
		}
	}

	/**
	 * @brief 状態後処理（受け取り完了ポップアップイン）
	 */
	private void _ExitStateItemReceiveConfirmIn()
	{
	}

	/**
	 * @brief 状態初期化（アイテム受け取り確認ポップアップ）
	 */
	private void _InitStateItemReceiveConfirm()
	{
	}

	/**
	 * @brief 状態更新（アイテム受け取り確認ポップアップ）
	 */
	private void _UpdateStateItemReceiveConfirm()
	{
		//うける
		CommonButton btnOk = m_PopupObj.transform.Find( "ok_btn" ).GetComponent<CommonButton>();
		// OK goes to CONFIRM_OUT, whose update always continues with a page change to refresh the
		// list.
		if( btnOk.isTap )
		{
			btnOk.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide",false);
			
			// No target is set here. The out update chooses CHANGE_PAGE_IN itself.
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_CONFIRM_OUT );
		}
	}

	/**
	 * @brief 状態後処理（アイテム受け取り確認ポップアップ）
	 */
	private void _ExitStateItemReceiveConfirm()
	{
	}


	/**
	 * @brief 状態初期化（受け取り完了ポップアップアウト）
	 */
	private void _InitStateItemReceiveConfirmOut()
	{
		//最後の一枚を受け取った場合は、ページネーションの最大値を減らさないと、存在しないページが表示される。
		if(m_ReceiveEnableNum <= 0)
		{
			// When m_ReceiveEnableNum is 0 or less, the page is treated as emptied: the page
			// number and the last page index of the active tab each step back by one, never below
			// 0.
			if( _IsCardTabSelect() )
			{
				if(m_ReceiveCardSelectPageNo > 0)
				{
					// Moving to the previous page keeps the rebuilt page from being empty.
					m_ReceiveCardSelectPageNo--;
				}
				if(m_ReceiveCardSelectPageMax > 0)
				{
					m_ReceiveCardSelectPageMax--;
				}
			}
			else
			{
				if(m_ReceiveItemSelectPageNo > 0)
				{
					m_ReceiveItemSelectPageNo--;
				}
				if(m_ReceiveItemSelectPageMax > 0)
				{
					m_ReceiveItemSelectPageMax--;
				}
			}
		}
		else if( _IsCardTabSelect() )
		{
			// 最終ページ以外ならリストの残数から最大ページ数を再計算する
			if(m_ReceiveCardSelectPageNo < m_ReceiveCardSelectPageMax)
			{
				// When the current page is not the last one, the last page index is recomputed
				// from the remaining list, using the same rule as on first entry.
				int cardNum				= m_ReceiveCardList.Count;
				// For example, 25 left gives 2, and 20 left gives 2 - 1 = 1.
				m_ReceiveCardSelectPageMax	= cardNum / RECEIVE_ITEM_MAX_PAGE;
				// An exact multiple of 10 would leave the last page empty, so the index drops by
				// one.
				if( cardNum % RECEIVE_ITEM_MAX_PAGE == 0)
				{
					m_ReceiveCardSelectPageMax--;
				}
			}
		}
		// アイテム
		else
		{
			if(m_ReceiveItemSelectPageNo < m_ReceiveItemSelectPageMax)
			{
				// The item tab uses the same recomputation from its own list.
				int itemNum				= m_ReceiveItemList.Count;
				m_ReceiveItemSelectPageMax = itemNum / RECEIVE_ITEM_MAX_PAGE;
				if( itemNum % RECEIVE_ITEM_MAX_PAGE == 0)
				{
					m_ReceiveItemSelectPageMax--;
				}
			}
		}

		// The pages are adjusted before the clip, so the rebuild after the slide uses the new
		// values.
		m_PopupObj.animation.Play( OUT_ANIM_POPUP_NAME );
	}

	/**
	 * @brief 状態更新（受け取り完了ポップアップアウト）
	 */
	private void _UpdateStateItemReceiveConfirmOut()
	{
		// The list is refreshed by sliding to the same or adjusted page. The direction is whatever
		// m_IsGoNextPage last held.
		if( !m_PopupObj.animation.isPlaying )
		{
			//戻るとき状態も同時に指定
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_CHANGE_PAGE_IN );
			// Set after the change. This works because neither this state's exit nor
			// CHANGE_PAGE_IN's init reads or clears m_NextState.
			m_NextState = EMenuItemState.eSTATE_ITEM_RECEIVE;
		}
	}

	/**
	 * @brief 状態後処理（受け取り完了ポップアップアウト）
	 */
	private void _ExitStateItemReceiveConfirmOut()
	{
		// Clears the popup only. The target was just set for the page change.
		Destroy( m_PopupObj );
		m_PopupObj = null;
	}

	/**
	 * @brief 状態初期化（アイテム受け取りエラーポップアップ）
	 */
	private void _InitStateItemReceiveErrorIn()
	{
		// Opens the single-receive error popup. Title, heading and value depend on
		// m_ReceiveItemError.
		m_PopupObj = GameLoader.Instance().AssetLoadObject( PREFAB_PATH + POPUP_RESOURCE_NAME[(int)EMenuItemPopupType.eSTATE_ITEM_POPUP_GET_ERROR], m_PopupPanel, null );
		m_PopupObj.animation.Play( IN_ANIM_POPUP_NAME );
		
		Transform grid = m_PopupObj.transform.Find("grid_00").transform;
		
		UILabel mainText = grid.Find("Label").GetComponent<UILabel>();
		// For a full card box, the title names the card in the tapped slot of the current page.
		if( m_ReceiveItemError == EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_OVER_CARD_NUM )
		{
			//ページ
			int selectNum = m_SelectItemIndex + m_ReceiveCardSelectPageNo * RECEIVE_ITEM_MAX_PAGE;

			// Slot plus page offset. For example, slot 2 on page 1 is list entry 12.
			ReceiveObjectInfo info = m_ReceiveCardList[selectNum];
			string cardName = DataManager.Instance().playerData.GetCardName( info.receiveID );
			mainText.text = TextData.GetTextByID( TEXT_ID_RECEIVE_ERROR ) + "\n" + cardName;

		}
		else if( m_ReceiveItemError == EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_OVER_ITEM_NUM )
		{
			//ページ
			int selectNum = m_SelectItemIndex + m_ReceiveItemSelectPageNo * RECEIVE_ITEM_MAX_PAGE;

			ReceiveObjectInfo info			= m_ReceiveItemList[selectNum];
			string itemName = string.Empty;
			// The stone uses its short name. Other items use their database name.
			if(info.receiveID == 100001)
			{
				// 魔法石の場合は、正式名称を出さない
				itemName = TextData.GetTextByID(TEXT_ID_STONE_NAME);
			}
			else
			{
				// その他のアイテム名は正式名称
				int newItemType = ItemData.GetItemIdByServerId(info.receiveID);
				// The server ID is mapped to the databaseItem index for the name.
				itemName = DataManager.Instance().playerData.itemData.databaseItem [newItemType].name;
				
			}
			mainText.text = TextData.GetTextByID( TEXT_ID_RECEIVE_ERROR ) + "\n" + itemName;
		}
		else if( m_ReceiveItemError == EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_OVER_ITEM_VALUE )
		{
			// Value overflow shows only the cap title. No item name is shown.
			string message = TextData.GetTextByID( TEXT_ID_NUMOVER_TITLE );
			mainText.text = message;
		}

		UILabel haveText = grid.Find("hold_num").GetComponent<UILabel>();
		// A value overflow is headed "maximum held". Count overflows use "held".
		if( m_ReceiveItemError == EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_OVER_ITEM_VALUE )
		{
			haveText.text = TextData.GetTextByID( TEXT_ID_HAVE_MAX );;
		}
		else
		{
			haveText.text = TextData.GetTextByID( TEXT_ID_HAVE2 );;
		}

		UILabel valueText = grid.Find("error_num").GetComponent<UILabel>();
		// The value line shows "held / cap" for counts, or the point cap for value overflow.
		if( m_ReceiveItemError == EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_OVER_CARD_NUM )
		{
			// For example, "100 / 100" when the card box is full.
			valueText.text = DataManager.Instance().playerData.GetCardNum().ToString() + " / " + DataManager.Instance().playerData.cardMax.ToString();
		}
		else if( m_ReceiveItemError == EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_OVER_ITEM_NUM )
		{
			int selectNum = m_SelectItemIndex + m_ReceiveItemSelectPageNo * RECEIVE_ITEM_MAX_PAGE;

			ReceiveObjectInfo info			= m_ReceiveItemList[selectNum];
			if(info.receiveID == 100001)
			{
				// The stone cap is fixed at 9999 here, as in the checks.
				valueText.text = DataManager.Instance().playerData.dia + " / " + 9999.ToString();
			}
			else
			{
				int newItemType				= ItemData.GetItemIdByServerId(info.receiveID);
				// Other items show their current count against ItemData.GetItemMax for the mapped
				// type.
				valueText.text = DataManager.Instance().playerData.itemData.GetItemNum((ItemData.EItemType)newItemType).ToString() + " / " + DataManager.Instance().playerData.itemData.GetItemMax((ItemData.EItemType)newItemType).ToString();
			}
		}
		else if( m_ReceiveItemError == EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_OVER_ITEM_VALUE )
		{
			// The cap stored by _CheckReceiveEnable, 10000 for friendship or 9999999 for star.
			valueText.text = m_ReceiveItemMaxValue.ToString();
		}
	}

	/**
	 * @brief 状態更新（アイテム受け取りエラーポップアップ）
	 */
	private void _UpdateStateItemReceiveErrorIn()
	{
		if( !m_PopupObj.animation.isPlaying )
		{
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_ERROR );
		}
	}

	/**
	 * @brief 状態後処理（アイテム受け取りエラーポップアップ）
	 */
	private void _ExitStateItemReceiveErrorIn()
	{
	}

	/**
	 * @brief 状態初期化（アイテム受け取りエラーポップアップ）
	 */
	private void _InitStateItemReceiveError()
	{
	}

	/**
	 * @brief 状態更新（アイテム受け取りエラーポップアップ）
	 */
	private void _UpdateStateItemReceiveError()
	{
		//うける
		CommonButton btnOk = m_PopupObj.transform.Find( "ok_btn" ).GetComponent<CommonButton>();
		if( btnOk.isTap )
		{
			btnOk.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide",false);
			// OK returns to RECEIVE without a rebuild, because nothing was received.
			m_NextState = EMenuItemState.eSTATE_ITEM_RECEIVE;
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_ERROR_OUT );
		}
	}

	/**
	 * @brief 状態後処理（アイテム受け取りエラーポップアップ）
	 */
	private void _ExitStateItemReceiveError()
	{
	}

	/**
	 * @brief 状態初期化（アイテム受け取りエラーポップアップアウト）
	 */
	private void _InitStateItemReceiveErrorOut()
	{
		m_PopupObj.animation.Play( OUT_ANIM_POPUP_NAME );
	}

	/**
	 * @brief 状態更新（アイテム受け取りエラーポップアップアウト）
	 */
	private void _UpdateStateItemReceiveErrorOut()
	{
		if( !m_PopupObj.animation.isPlaying )
		{
			_ChangeState( m_NextState );
		}
	}

	/**
	 * @brief 状態後処理（アイテム受け取りエラーポップアップアウト）
	 */
	private void _ExitStateItemReceiveErrorOut()
	{
		Destroy( m_PopupObj );
		m_PopupObj = null;
		
		m_NextState = EMenuItemState.eSTATE_ITEM_NONE;
	}

	/**
	 * @brief 状態初期化（一括受け取り確認ポップアップ）
	 */
	private void _InitStateItemReceiveTallConfirmIn()
	{
		// Only the popup is loaded. The fit check runs when OK is pressed.
		m_PopupObj = GameLoader.Instance().AssetLoadObject( PREFAB_PATH + POPUP_RESOURCE_NAME[(int)EMenuItemPopupType.eSTATE_ITEM_POPUP_GET_TALL_CONFIRM], m_PopupPanel, null );
		m_PopupObj.animation.Play( IN_ANIM_POPUP_NAME );
	}

	/**
	 * @brief 状態更新（一括受け取り確認ポップアップ）	
	 */
	private void _UpdateStateItemReceiveTallConfirmIn()
	{
		if( !m_PopupObj.animation.isPlaying )
		{
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_CONFIRM );
		}
	}

	/**
	 * @brief 状態後処理（一括受け取り確認ポップアップ）
	 */
	private void _ExitStateItemReceiveTallConfirmIn()
	{
	}

	/**
	 * @brief 状態初期化（一括受け取り確認ポップアップ）
	 */
	private void _InitStateItemReceiveTallConfirm()
	{
	}

	/**
	 * @brief 状態更新（一括受け取り確認ポップアップ）
	 */
	private void _UpdateStateItemReceiveTallConfirm()
	{
		//うける
		CommonButton btnOk = m_PopupObj.transform.Find( "ok_btn" ).GetComponent<CommonButton>();
		// OK runs _CheckReceiveAllEnable. It passes when at least one row could be taken on its
		// own.
		if( btnOk.isTap )
		{
			btnOk.ResetTap();
			
			// 取得できる値かチェック
			if( _CheckReceiveAllEnable( ) )
			{
				// The request goes out after the popup closes. NETWORK_WAIT then sees m_OldState
				// TALL_CONFIRM_OUT and takes the bulk path.
				SoundCommon.PlaySound("sound_sys_decide",false);
				//受け取り開始
				
				m_NextState = EMenuItemState.eSTATE_ITEM_RECEIVE_ITEM_NETWORK_WAIT;
				// The target is read by TALL_CONFIRM_OUT's update when the clip ends.
				_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_CONFIRM_OUT );
			}
			else
			{
				// 入らないので、入れることができないダイアログを表示する
				SoundCommon.PlaySound("sound_sys_cancel",false);
				// The error code depends on the tab, and TALL_ERROR_IN picks its body text from
				// it.
				if( _IsCardTabSelect() )
				{
					m_ReceiveItemError	= EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_ALL_OVER_CARD_NUM;
				}
				else
				{
					m_ReceiveItemError	= EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_ALL_OVER_ITEM_NUM;
				}
				
				// The error popup opens after the confirm popup has been destroyed.
				m_NextState = EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_ERROR_IN;
				_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_CONFIRM_OUT );
			}
			
			return;
		}

		//戻る
		CommonButton btnBack = m_PopupObj.transform.Find( "cancel_btn" ).GetComponent<CommonButton>();
		if( btnBack.isTap )
		{
			btnBack.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel",false);
			// Cancel goes back to the list without a rebuild.
			m_NextState = EMenuItemState.eSTATE_ITEM_RECEIVE;
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_CONFIRM_OUT );
			return;
		}
	}

	/**
	 * @brief 状態後処理（一括受け取り確認ポップアップ）
	 */
	private void _ExitStateItemReceiveTallConfirm()
	{
	}

	/**
	 * @brief 状態初期化（一括受け取り確認ポップアップアウト）
	 */
	private void _InitStateItemReceiveTallConfirmOut()
	{
		//最後の一枚を受け取った場合は、ページネーションの最大値を減らさないと、存在しないページが表示される。
		if(m_ReceiveEnableNum <= 0)
		{
			// The same page fix as the single confirm out. It runs on every exit from this popup,
			// OK, error or cancel, and uses the row count from the current page, before any
			// request.
			if( _IsCardTabSelect() )
			{
				if(m_ReceiveCardSelectPageNo > 0)
				{
					m_ReceiveCardSelectPageNo--;
				}
				if(m_ReceiveCardSelectPageMax > 0)
				{
					m_ReceiveCardSelectPageMax--;
				}
			}
			else
			{
				if(m_ReceiveItemSelectPageNo > 0)
				{
					m_ReceiveItemSelectPageNo--;
				}
				if(m_ReceiveItemSelectPageMax > 0)
				{
					m_ReceiveItemSelectPageMax--;
				}
			}
		}
		// 最終ページ以外ならリストの残数から最大ページ数を再計算する
		else if( _IsCardTabSelect() )
		{
			// When not on the last page, the last page index is recomputed from the remaining
			// count. For example, 35 left gives 3.
			if(m_ReceiveCardSelectPageNo < m_ReceiveCardSelectPageMax)
			{
				int cardNum				= m_ReceiveCardList.Count;
				m_ReceiveCardSelectPageMax	= cardNum / RECEIVE_ITEM_MAX_PAGE;
				if( cardNum % RECEIVE_ITEM_MAX_PAGE == 0)
				{
					m_ReceiveCardSelectPageMax--;
				}
			}
		}
		// アイテム
		else
		{
			if(m_ReceiveItemSelectPageNo < m_ReceiveItemSelectPageMax)
			{
				int itemNum				= m_ReceiveItemList.Count;
				m_ReceiveItemSelectPageMax = itemNum / RECEIVE_ITEM_MAX_PAGE;
				if( itemNum % RECEIVE_ITEM_MAX_PAGE == 0)
				{
					m_ReceiveItemSelectPageMax--;
				}
			}
		}

		// The page values are settled before the clip plays.
		m_PopupObj.animation.Play( OUT_ANIM_POPUP_NAME );
	}

	/**
	 * @brief 状態更新（一括受け取り確認ポップアップアウト）
	 */
	private void _UpdateStateItemReceiveTallConfirmOut()
	{
		if( !m_PopupObj.animation.isPlaying )
		{
			// Goes to the network wait, the bulk error or RECEIVE, as chosen by the button.
			_ChangeState( m_NextState );
		}
	}

	/**
	 * @brief 状態後処理（一括受け取り確認ポップアップアウト）
	 */
	private void _ExitStateItemReceiveTallConfirmOut()
	{
		Destroy( m_PopupObj );
		m_PopupObj = null;
		
		// Reset after use, so the network wait or error state starts with no target.
		m_NextState = EMenuItemState.eSTATE_ITEM_NONE;
	}

	/**
	 * @brief 状態初期化（一括受け取り完了ポップアップ）
	 */
	private void _InitStateItemReceiveTallFinishIn()
	{
		// アニメは再生させず無効にしておく
		m_PopupObj = GameLoader.Instance().AssetLoadObject( PREFAB_PATH + POPUP_RESOURCE_NAME[(int)EMenuItemPopupType.eSTATE_ITEM_POPUP_GET_TALL_FINISH], m_PopupPanel, null );
		// Animation is disabled, so the popup appears at once. The update moves to TALL_FINISH in
		// the next frame without waiting.
		m_PopupObj.animation.enabled = false;
		
		// グリッドを複製して表示させる		
		UIGrid grid 			= m_PopupObj.transform.Find("scroll_panel/scroll_grid").GetComponent<UIGrid>();
		// grid_00 is the template row. Further rows are clones named grid_NN under the same
		// UIGrid.
		Transform gridStandard	= grid.transform.Find("grid_00");

		// over_00 holds the "some did not fit" message. It is shown only for the over-capacity
		// errors.
		Transform overStandard	= grid.transform.Find("over_00");
		// カード
		if( _IsCardTabSelect() )
		{
			// 受け取ったカード数＋所持数表示分の複製を行う
			for(int i = 0; i < m_ReceiveCardResult.Count + 1; i++)
			{
				// There are Count + 1 rows: one per received card, then one for the held count.
				// For example, 3 cards fill grid_00 to grid_03, with grid_03 showing the count.
				Transform t;
				
				// 一つ目は複製元を使う
				if(i == 0)
				{
					// Row 0 reuses the template. Every other row is a clone added under the grid.
					t = gridStandard;
				}
				// ２つ目以降は複製を行う
				else
				{
					// For example, i = 4 clones the template as grid_04.
					string objName = "grid_" + i.ToString("D2");
					t = GameLoader.Instance().LoadObject( gridStandard.gameObject, grid.transform, objName ).transform;
				}
				
				//所持数
				if(i == m_ReceiveCardResult.Count)
				{
					// 受け取った総数
					int oldNum = (DataManager.Instance().playerData.GetCardNum() - m_ReceiveCardResult.Count);
					// Old count = current count minus the number received. For example, 48 held
					// after receiving 3 shows "45 → 48".
					int newNum = DataManager.Instance().playerData.GetCardNum();
					UILabel haveNumText = t.Find("hold_num").GetComponent<UILabel>();

					haveNumText.text = oldNum + " " + TextData.GetTextByID( TEXT_ID_R_ARROW ) + " " + newNum;
					UILabel haveText = t.Find("hold_text").GetComponent<UILabel>();
					haveText.text = TextData.GetTextByID( TEXT_ID_HAVE2 );

					UILabel titleText = t.Find("Label").GetComponent<UILabel>();
					// The count row has no title. The card rows have no count.
					titleText.text = string.Empty;
				}
				else
				{
					UILabel haveNumText = t.Find("hold_num").GetComponent<UILabel>();
					haveNumText.text = string.Empty;
					UILabel haveText = t.Find("hold_text").GetComponent<UILabel>();
					haveText.text = string.Empty;

					UILabel titleText = t.Find("Label").GetComponent<UILabel>();
					// Each card row shows the receive text and the card name.
					titleText.text = TextData.GetTextByID( TEXT_ID_RECEIVE_FINISH ) + "\n" + DataManager.Instance().playerData.GetCardName( m_ReceiveCardResult[i].receiveID );
				}
			
			}
			
			// カードの所持数オーバーの場合はメッセージを表示する
			if( m_ReceiveItemError == EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_ALL_OVER_CARD_NUM )
			{
				// Shown when the bulk send was trimmed to the free card slots.
				overStandard.gameObject.SetActive(true);
				UILabel errorText = overStandard.Find("Label").GetComponent<UILabel>();
				errorText.text = TextData.GetTextByID(TEXT_ID_ALL_OVER);
			}
			else
			{
				overStandard.gameObject.SetActive(false);
			}
			
		}
		// それ以外
		else
		{
			
			// Item results are merged by receiveID into at most one entry per distinct ID before
			// rows are built.
			int cardResult = m_ReceiveItemResult.Count;

			// 受け取ったアイテムの種類と個数をまとめる
			int[] cardID			= new int[cardResult];
			// Both arrays are sized to the result count, the most distinct IDs possible.
			int[] item_num			= new int[cardResult];
			
			//リセット 個数と所持品
			for( int i = 0; i < cardResult; i++ )
			{				
				// -1 marks an unused slot. The row loop later keeps only IDs greater than 0.
				cardID[i]		= -1;
				item_num[i]		=  0;
			}
			// Count of distinct IDs so far, and the next free slot.
			int result = 0;
			for( int i = 0; i < cardResult; i++ )
			{
				bool isAlreadyExist = false;
				// Scans every slot for a matching ID. For example, results A×2, B×1, A×3 give IDs
				// [A, B, -1] and quantities [5, 1, 0].
				for( int j = 0; j < cardResult; j++ )
				{
					if( cardID[j] == m_ReceiveItemResult[i].receiveID)
					{
						// A repeated ID adds its quantity to the existing slot instead of taking a
						// new one.
						item_num[j]		+= m_ReceiveItemResult[i].receiveInfo;
						isAlreadyExist	= true;		 // 同一アイテムが既にあったらtrue
					}
				}

				// 見つからなかったら
				if( !isAlreadyExist)
				{
					 // 新しいアイテム
					cardID[result] = m_ReceiveItemResult[i].receiveID;
					// A new ID starts with its own quantity.
					item_num[result]= m_ReceiveItemResult[i].receiveInfo;
			
					result++;
				}
			}
			
			for( int i = 0; i < cardResult; i++ )
			{
				// Only filled slots make rows. Each distinct item uses two rows: t for the title
				// and u for the held count.
				if( cardID[i] > 0 )
				{
					Transform t;
					Transform u;
					
					// 一つ目は複製元を使う
					if(i == 0)
					{
						// For the first item the template becomes the title row and a clone named
						// grid_01 becomes the count row.
						t = gridStandard;
						string objName = "grid_" + (i + 1).ToString("D2");
						u = GameLoader.Instance().LoadObject( gridStandard.gameObject, grid.transform, objName ).transform;
					}
					// ２つ目以降は複製を行う
					else
					{
						// Item i uses rows grid_{2i} and grid_{2i+1}. For example, i = 2 creates
						// grid_04 and grid_05.
						int standardName = i * 2;
						string objName = "grid_" + standardName.ToString("D2");
						t = GameLoader.Instance().LoadObject( gridStandard.gameObject, grid.transform, objName ).transform;
						
						int nameChange = standardName + 1;
						string objNameChange = "grid_" + nameChange.ToString("D2");
						u = GameLoader.Instance().LoadObject( gridStandard.gameObject, grid.transform, objNameChange ).transform;
					}
					
					int newItemType = 0;
					string itemName = string.Empty;
					// newItemType is reused to hold the current amount: dia for the stone,
					// otherwise the held count after the name lookup.
					if(cardID[i] == 100001)
					{
						itemName = TextData.GetTextByID(TEXT_ID_STONE_NAME);
						// Stone amounts come from dia, not from the item counts.
						newItemType = DataManager.Instance().playerData.dia;
					}
					else
					{
						newItemType = ItemData.GetItemIdByServerId(cardID[i]);
						itemName = DataManager.Instance().playerData.itemData.databaseItem [newItemType].name;
						// The index is replaced by the held count of that item type.
						newItemType = DataManager.Instance().playerData.itemData.GetItemNum((ItemData.EItemType)newItemType); // 所持品
					}

					
					UILabel haveNumText 	= t.Find("hold_num").GetComponent<UILabel>();
					haveNumText.text = string.Empty;
					UILabel haveText 	= t.Find("hold_text").GetComponent<UILabel>();
					haveText.text = string.Empty;
					UILabel titleText 	= t.Find("Label").GetComponent<UILabel>();
					// For example, a merged total of 5 shows the name followed by "*5".
					titleText.text = TextData.GetTextByID( TEXT_ID_RECEIVE_FINISH ) + "\n" + itemName + "*" + item_num[i];
					
			
					// 所持数の変化
					int oldNum = newItemType - item_num[i]; //現在の所持数よりだす
					// Default: old = held now - merged quantity. Friendship and star recompute
					// from their points below.
					int newNum = newItemType;
					if(cardID[i] == 100001)
					{
					}
					else if(ItemData.GetItemTypeByServerItemNo(cardID[i]) == ItemData.EItemType.eITEM_TYPE_FRIENDSHIP_100)
					{
						// Point items subtract param × quantity from the current points. For
						// example, param 100, quantity 3 and 900 points give "600 → 900".
						int value			= DataManager.Instance().playerData.itemData.databaseItem[0].param;
						oldNum = DataManager.Instance().playerData.friendPoint - value * item_num[i]; //現在の所持数よりだす
						newNum = DataManager.Instance().playerData.friendPoint;
					}
					else if(ItemData.GetItemTypeByServerItemNo( cardID[i] ) == ItemData.EItemType.eITEM_TYPE_STAR_100)
					{
						int value			= DataManager.Instance().playerData.itemData.databaseItem[1].param;
						oldNum = DataManager.Instance().playerData.star - value * item_num[i]; //現在の所持数よりだす
						newNum = DataManager.Instance().playerData.star;
					}
					
					
					UILabel haveNumDatailText = u.Find("hold_num").GetComponent<UILabel>();
					// The count row carries the "old → new" line.
					haveNumDatailText.text = oldNum + " " + TextData.GetTextByID( TEXT_ID_R_ARROW ) + " " + newNum;;
					UILabel haveDatailText = u.Find("hold_text").GetComponent<UILabel>();
					haveDatailText.text = TextData.GetTextByID( TEXT_ID_HAVE2 );

					// なかよし度と魔軍マナの場合は見出しを変更する
					if(cardID[i] == 100001)
					{
					}
					else if(ItemData.GetItemTypeByServerItemNo( cardID[i] ) == ItemData.EItemType.eITEM_TYPE_FRIENDSHIP_100)
					{
						// Point items swap the heading for the point name.
						haveDatailText.text = TextData.GetTextByID( TEXT_ID_FRIEND_POINT_NAME );
					}
					else if(ItemData.GetItemTypeByServerItemNo( cardID[i] ) == ItemData.EItemType.eITEM_TYPE_STAR_100)
					{
						haveDatailText.text = TextData.GetTextByID( TEXT_ID_STAR_NAME );
					}
					
					
					
					
					UILabel titleDatailText = u.Find("Label").GetComponent<UILabel>();
					// The count row has an empty title.
					titleDatailText.text = string.Empty;
				}
				
			}
				
			// アイテムの所持数オーバーの場合はメッセージを表示する
			if( m_ReceiveItemError == EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_ALL_OVER_ITEM_NUM )
			{
				// Shown when the bulk send dropped at least one item row for exceeding a cap.
				overStandard.gameObject.SetActive(true);
				UILabel errorText = overStandard.Find("Label").GetComponent<UILabel>();
				errorText.text = TextData.GetTextByID(TEXT_ID_ALL_OVER);
			}
			else
			{
				overStandard.gameObject.SetActive(false);
			}
		}
	}

	/**
	 * @brief 状態更新（一括受け取り完了ポップアップ）	
	 */
	private void _UpdateStateItemReceiveTallFinishIn()
	{
		// Moves on immediately, because the in clip was disabled.
		_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_FINISH );
	}

	/**
	 * @brief 状態後処理（一括受け取り完了ポップアップ）
	 */
	private void _ExitStateItemReceiveTallFinishIn()
	{
	}

	/**
	 * @brief 状態初期化（一括受け取り完了ポップアップ）
	 */
	private void _InitStateItemReceiveTallFinish()
	{
	}

	/**
	 * @brief 状態更新（一括受け取り完了ポップアップ）
	 */
	private void _UpdateStateItemReceiveTallFinish()
	{
		//うける
		CommonButton btnOk = m_PopupObj.transform.Find( "ok_btn" ).GetComponent<CommonButton>();
		if( btnOk.isTap )
		{
			btnOk.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide",false);
			// No target is set. The out update chooses the page change itself.
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_FINISH_OUT );
		}
	}

	/**
	 * @brief 状態後処理（一括受け取り完了ポップアップ）
	 */
	private void _ExitStateItemReceiveTallFinish()
	{
	}

	/**
	 * @brief 状態初期化（一括受け取り完了ポップアップアウト）
	 */
	private void _InitStateItemReceiveTallFinishOut()
	{
		//最後の一枚を受け取った場合は、ページネーションの最大値を減らさないと、存在しないページが表示される。
		if(m_ReceiveEnableNum <= 0)
		{
			// When the current page is counted as empty, the page and last page index step back by
			// one, not below 0, as in the other out states.
			if( _IsCardTabSelect() )
			{
				if(m_ReceiveCardSelectPageNo > 0)
				{
					m_ReceiveCardSelectPageNo--;
				}
				if(m_ReceiveCardSelectPageMax > 0)
				{
					m_ReceiveCardSelectPageMax--;
				}
			}
			else
			{
				if(m_ReceiveItemSelectPageNo > 0)
				{
					m_ReceiveItemSelectPageNo--;
				}
				if(m_ReceiveItemSelectPageMax > 0)
				{
					m_ReceiveItemSelectPageMax--;
				}
			}
		}
		//残りが現在のページ以降に収まる場合は最後のページを消す
		else if( _IsCardTabSelect() )
		{
			// Otherwise, when not on the last page, the last page is dropped if the entries after
			// this page fit into the space freed on this page.
			if(m_ReceiveCardSelectPageNo < m_ReceiveCardSelectPageMax)
			{
				int cardNum		= m_ReceiveCardList.Count;
				// Entries up to the end of this page's filled rows.
				int inNum		= m_ReceiveEnableNum + m_ReceiveCardSelectPageNo * RECEIVE_ITEM_MAX_PAGE;
				// Free slots on this page.
				int reduceNum	= RECEIVE_ITEM_MAX_PAGE - m_ReceiveEnableNum;
				
				// For example, page 1 with 6 rows and 20 entries gives inNum 16 and reduceNum 4.
				// Since 20 - 16 = 4 ≤ 4, the last page index drops by one.
				if(  cardNum - inNum <= reduceNum)
				{
					if(m_ReceiveCardSelectPageMax > 0)
					{
						m_ReceiveCardSelectPageMax--;
					}
				}
			}
		}
		// アイテム
		else
		{
			if(m_ReceiveItemSelectPageNo < m_ReceiveItemSelectPageMax)
			{
				int itemNum		= m_ReceiveItemList.Count;
				int inNum		= m_ReceiveEnableNum + m_ReceiveItemSelectPageNo * RECEIVE_ITEM_MAX_PAGE;
				int reduceNum	= RECEIVE_ITEM_MAX_PAGE - m_ReceiveEnableNum;
				
				if(  itemNum - inNum <= reduceNum)
				{
					if(m_ReceiveItemSelectPageMax > 0)
					{
						m_ReceiveItemSelectPageMax--;
					}
				}
			}
		}
		
		//アウトアニメ再生
		m_PopupObj.animation.enabled = true;
		// The animation is enabled again before the out clip, because FinishIn disabled it.
		m_PopupObj.animation.Play( OUT_ANIM_POPUP_NAME );
	}

	/**
	 * @brief 状態更新（一括受け取り完了ポップアップアウト）
	 */
	private void _UpdateStateItemReceiveTallFinishOut()
	{
		if( !m_PopupObj.animation.isPlaying )
		{
			// After the popup closes, the list slides to refresh with the adjusted pages.
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_CHANGE_PAGE_IN );
			// Set after the change, which works because neither this exit nor CHANGE_PAGE_IN's
			// init reads or clears m_NextState.
			m_NextState = EMenuItemState.eSTATE_ITEM_RECEIVE;
		}
	}

	/**
	 * @brief 状態後処理（一括受け取り完了ポップアップアウト）
	 */
	private void _ExitStateItemReceiveTallFinishOut()
	{
		Destroy( m_PopupObj );
		m_PopupObj = null;
	}

	/**
	 * @brief 状態初期化（一括受け取りエラーポップアップ）
	 */
	private void _InitStateItemReceiveTallErrorIn()
	{
		// Bulk error popup on the generic error prefab. Only the title and body labels are filled.
		m_PopupObj = GameLoader.Instance().AssetLoadObject( PREFAB_PATH + POPUP_RESOURCE_NAME[(int)EMenuItemPopupType.eSTATE_ITEM_POPUP_GET_TALL_ERROR], m_PopupPanel, null );
		m_PopupObj.animation.Play( IN_ANIM_POPUP_NAME );
		
		Transform grid = m_PopupObj.transform.Find("grid_00").transform;
		
		UILabel mainText = grid.Find("Label").GetComponent<UILabel>();
		// "Nothing to receive" and server errors share the no-receive title. The cap errors use
		// the over-cap title.
		if( m_ReceiveItemError == EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_ALL_NOTHING ||	// 受け取りできないのでここはタイトルだけ描画
			 m_ReceiveItemError == EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_SERVER	)
		{
			mainText.text = TextData.GetTextByID( TEXT_ID_NO_RECEIVE_TITLE );
		}
		else
		{
			mainText.text = TextData.GetTextByID( TEXT_ID_NUMOVER_TITLE );
		}

		UILabel haveText = grid.Find("hold_num").GetComponent<UILabel>();
		// Body text by error: no-receive info, the receive error text for item count and server
		// errors, and the cap explanation otherwise, which includes the card case.
		if( m_ReceiveItemError == EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_ALL_NOTHING )
		{
			haveText.text = TextData.GetTextByID( TEXT_ID_NO_RECEIVE_INFO );
		}
		else if( m_ReceiveItemError == EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_ALL_OVER_ITEM_NUM )
		{
			haveText.text = TextData.GetTextByID( TEXT_ID_RECEIVE_ERROR );
		}
		else if( m_ReceiveItemError == EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_SERVER )
		{
			haveText.text = TextData.GetTextByID( TEXT_ID_RECEIVE_ERROR );
			
		}
		else
		{
			haveText.text = TextData.GetTextByID( TEXT_ID_NUMOVER_RECEIVE_INFO );
		}
		
		UILabel valueText = grid.Find("error_num").GetComponent<UILabel>();
		// The value label is always empty in the bulk error.
		valueText.text = string.Empty;
	}

	/**
	 * @brief 状態更新（一括受け取りエラーポップアップ）	
	 */
	private void _UpdateStateItemReceiveTallErrorIn()
	{
		if( !m_PopupObj.animation.isPlaying )
		{
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_ERROR );
		}
	}

	/**
	 * @brief 状態後処理（一括受け取りエラーポップアップ）
	 */
	private void _ExitStateItemReceiveTallErrorIn()
	{
	}

	/**
	 * @brief 状態初期化（一括受け取りエラーポップアップ）
	 */
	private void _InitStateItemReceiveTallError()
	{
	}

	/**
	 * @brief 状態更新（一括受け取りエラーポップアップ）
	 */
	private void _UpdateStateItemReceiveTallError()
	{
		//うける
		CommonButton btnOk = m_PopupObj.transform.Find( "ok_btn" ).GetComponent<CommonButton>();
		if( btnOk.isTap )
		{
			btnOk.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide",false);
			// OK returns to the list without a rebuild.
			m_NextState = EMenuItemState.eSTATE_ITEM_RECEIVE;
			_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_ERROR_OUT );
		}
	}

	/**
	 * @brief 状態後処理（一括受け取りエラーポップアップ）
	 */
	private void _ExitStateItemReceiveTallError()
	{
	}

	/**
	 * @brief 状態初期化（一括受け取りエラーポップアップアウト）
	 */
	private void _InitStateItemReceiveTallErrorOut()
	{
		m_PopupObj.animation.Play( OUT_ANIM_POPUP_NAME );
	}

	/**
	 * @brief 状態更新（一括受け取りエラーポップアップアウト）
	 */
	private void _UpdateStateItemReceiveTallErrorOut()
	{
		if( !m_PopupObj.animation.isPlaying )
		{
			_ChangeState( m_NextState );
		}
	}

	/**
	 * @brief 状態後処理（一括受け取りエラーポップアップアウト）
	 */
	private void _ExitStateItemReceiveTallErrorOut()
	{
		// Clears the popup and the target before RECEIVE is entered.
		Destroy( m_PopupObj );
		m_PopupObj = null;
		
		m_NextState = EMenuItemState.eSTATE_ITEM_NONE;
	}

	/**
	 * @brief 状態初期化（OK待ち）
	 */
	private void _InitStateItemReceiveItemNetworkWait()
	{
		// The result lists are reset first, so only results from this request are shown and the
		// emptiness check in the update is meaningful.
		_CreateReceiveResultInfo();
		
		// Cards and items follow separate single and bulk paths. A card request passes 1 as the
		// first argument and an item request passes 2.
		if( _IsCardTabSelect() )
		{
			// (1) 個別の時
			if(m_OldState == EMenuItemState.eSTATE_ITEM_RECEIVE)
			{
				// Single card: the tapped slot plus the page offset selects the list entry.
				int selectNum = m_SelectItemIndex + m_ReceiveCardSelectPageNo * RECEIVE_ITEM_MAX_PAGE;
				
				// A one-element request array copied field by field from the list entry.
				MenuPageItem.ReceiveObjectInfo[] sendCardInfo = new MenuPageItem.ReceiveObjectInfo[1];

				sendCardInfo[0].receiveFromID			= m_ReceiveCardList[selectNum].receiveFromID;
				sendCardInfo[0].receiveID				= m_ReceiveCardList[selectNum].receiveID;
				sendCardInfo[0].receiveInfo				= m_ReceiveCardList[selectNum].receiveInfo;
				sendCardInfo[0].receiveTime				= m_ReceiveCardList[selectNum].receiveTime;
				sendCardInfo[0].receiveUniqueID			= m_ReceiveCardList[selectNum].receiveUniqueID;
				sendCardInfo[0].receiveYMD				= m_ReceiveCardList[selectNum].receiveYMD;

				// Sends the card receive request. The update waits for the RECEIVE_BOX_GET reply.
				AppNetworkManager.Instance().RequestXmlReceiveItemGet(1, sendCardInfo );
				
			}
			// (2) 一括の時
			else
			{
				// 所持上限までの枚数だけ送る
				int cardNum = DataManager.Instance().playerData.GetCardNum();
				// Bulk cards are trimmed to the free capacity.
				int cardMax = DataManager.Instance().playerData.cardMax;
				int result	= m_ReceiveEnableNum;
				
				// Reset first, so the finish popup shows the over message only when trimming
				// happens.
				m_ReceiveItemError = EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_NONE;
				// For example, 95 held with a maximum of 100 and 10 rows sends 5 and sets the
				// over-card error.
				if(cardNum + m_ReceiveEnableNum > cardMax)
				{ 
					// The number sent becomes the number of free slots.
					result				= cardMax - cardNum;
					m_ReceiveItemError	= EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_ALL_OVER_CARD_NUM;
				}
				
				// Sized to the number actually sent.
				MenuPageItem.ReceiveObjectInfo[] sendCardInfo	= new MenuPageItem.ReceiveObjectInfo[result];
				
				for(int i = 0; i < result; i++)
				{
					// Sends the first result rows of the current page, in order.
					int selectNum					= i + m_ReceiveCardSelectPageNo * RECEIVE_ITEM_MAX_PAGE;
					
					sendCardInfo[i].receiveFromID	= m_ReceiveCardList[selectNum].receiveFromID;
					sendCardInfo[i].receiveID		= m_ReceiveCardList[selectNum].receiveID;
					sendCardInfo[i].receiveInfo		= m_ReceiveCardList[selectNum].receiveInfo;
					sendCardInfo[i].receiveTime		= m_ReceiveCardList[selectNum].receiveTime;
					sendCardInfo[i].receiveUniqueID	= m_ReceiveCardList[selectNum].receiveUniqueID;
					sendCardInfo[i].receiveYMD		= m_ReceiveCardList[selectNum].receiveYMD;
				}
				
				AppNetworkManager.Instance().RequestXmlReceiveItemGet( 1, sendCardInfo );
			}
		}
		else
		{
			// (1) 個別の時
			if(m_OldState == EMenuItemState.eSTATE_ITEM_RECEIVE)
			{
				// Single item: the slot plus the item page offset selects the entry.
				int selectNum = m_SelectItemIndex + m_ReceiveItemSelectPageNo * RECEIVE_ITEM_MAX_PAGE;
				
				MenuPageItem.ReceiveObjectInfo[] sendItemInfo = new MenuPageItem.ReceiveObjectInfo[1];

				sendItemInfo[0].receiveFromID		= m_ReceiveItemList[selectNum].receiveFromID;
				sendItemInfo[0].receiveID			= m_ReceiveItemList[selectNum].receiveID;
				sendItemInfo[0].receiveInfo			= m_ReceiveItemList[selectNum].receiveInfo;
				sendItemInfo[0].receiveTime			= m_ReceiveItemList[selectNum].receiveTime;
				sendItemInfo[0].receiveUniqueID		= m_ReceiveItemList[selectNum].receiveUniqueID;
				sendItemInfo[0].receiveYMD			= m_ReceiveItemList[selectNum].receiveYMD;
				
				// Sends the single item receive request.
				AppNetworkManager.Instance().RequestXmlReceiveItemGet( 2, sendItemInfo );

			}
			// (2) 一括の時
			else
			{
				// Bulk items simulate adding each row in order. nowTotal and maxTotal hold the
				// counts and caps of item types 0 to 24, with slot 25 for the stone. value
				// accumulates param × quantity per type, and nowTotalOne collects the slot of
				// every accepted row, counted by itemResult.
				int itemResult	= 0;
				// 受け取れるボックスの番号
				int[] nowTotalOne			= new int[0];
				// アイテムの値
				int[] value		= new int[26];
				// 所持量
				int[] nowTotal	= new int[26];
				// 最大所持数
				int[] maxTotal	= new int[26];
				// 加算済みの値
				int[] nowValue	= new int[26];
				// アイテムの所持数と最大値を格納する
				for(int j = 0; j < maxTotal.Length; j++)
				{
					// 最後の枠は魔法石
					if(j == 25)
					{
						// Slot 25 holds the stone: its count is dia and its cap is 9999.
						nowTotal[j] = DataManager.Instance().playerData.dia;
						// The fixed stone cap used by every check in this page.
						maxTotal[j] = 9999;
					}
					else
					{
						// The other slots take their held counts and caps from ItemData by type.
						nowTotal[j] = DataManager.Instance().playerData.itemData.GetItemNum( (ItemData.EItemType)j );
						maxTotal[j] = DataManager.Instance().playerData.itemData.GetItemMax( (ItemData.EItemType)j );
					}
				}
				
				// Only this page's filled rows are considered.
				for( int i = 0; i < m_ReceiveEnableNum; i++ )
				{
					int selectNum = i + m_ReceiveItemSelectPageNo * RECEIVE_ITEM_MAX_PAGE;
					int addItemID	= m_ReceiveItemList[selectNum].receiveID;
					int addNum		= m_ReceiveItemList[selectNum].receiveInfo;
					// The server ID is mapped to the index used for all the per-type arrays.
					int newItemType = ItemData.GetItemIdByServerId(addItemID);
					
					// 所持数上限をチェックするか
					bool isLimit = true;
					
					//魔法石
					if(addItemID == 100001)
					{
						// The quantity is added before the test and stays added even when
						// rejected, so totals grow row by row. For example, dia 9990 with rows 5,
						// 5, 3 gives 9995 (accepted), 10000 (rejected) and 10003 (rejected).
						nowTotal[25] += addNum;
						
						// The stone fits while the running total is at most 9999.
						if(nowTotal[25] <= 9999)
						{
							int newNum = nowTotalOne.Length;
							// 配列の長さを1つ伸ばす
							System.Array.Resize(ref nowTotalOne,newNum+1);
							// The accepted row's slot is appended, and the array grows by one each
							// time.
							nowTotalOne[newNum] = i;
							itemResult++;
						}
						else
						{
							// A rejected stone row marks the bulk result as partly over.
							m_ReceiveItemError = EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_ALL_OVER_ITEM_NUM;
						}
					}
					//アイテム
					else
					{
						// Item rows first accumulate their point value, then the type-specific and
						// count caps are checked.
						ItemData.EItemType itemType	= (ItemData.EItemType)newItemType;
						// アイテムのパラメータ
						int coin					= DataManager.Instance().playerData.itemData.databaseItem[newItemType].param;
						// パラメータ*個数を加算していく
						value[newItemType]				+= coin * addNum;
						
						// isSet turns false when a point cap would be reached.
						bool isSet					= true;
						
						//アイテム上限値チェック	
						switch( itemType )
						{
							//なかよし度
							case ItemData.EItemType.eITEM_TYPE_FRIENDSHIP_100:
								// 「なかよし度」
								if( DataManager.Instance().playerData.friendPoint + value[newItemType] >= 10000 )
								{
									// Friendship is rejected once points plus the value
									// accumulated so far reach 10000. For example, 9800 points and
									// param 100 accept the first row (9900) and reject the second
									// (10000).
									isSet = false;
								}
								break;
							//魔軍マナ
							case ItemData.EItemType.eITEM_TYPE_STAR_100:
								// Star skips the count cap and is limited only by its 9999999
								// value cap.
								isLimit = false;
								if( DataManager.Instance ().playerData.star + value[newItemType] >= 9999999 )
								{
									isSet = false;
								}
								break;
								//チケット
							case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_2:
							case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_3:
							case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_4:
							case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_5:
							case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_6:
							case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_7:
							case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_8:
							case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_9:
							case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_10:
							case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_1:
								// The event tickets skip the count cap entirely.
								isLimit = false;
								break;
						}
						
						//上限を超えていないかチェック
						bool isOver = true;
						// isOver stays true when the count fits. It turns false when nowTotal +
						// quantity would exceed maxTotal.
						if( isLimit )
						{
							// For example, 8 held with a cap of 10 accepts a row of 2 and rejects
							// a row of 3.
							if( nowTotal[newItemType] + addNum > maxTotal[newItemType] )
							{
								isOver = false;
							}
						}
					
						//上限を超えていない場合
						if( isOver && isSet )
						{
							// Only accepted rows add to the running count, unlike the stone and
							// point values above.
							nowTotal[newItemType] += addNum;
							int newNum						= nowTotalOne.Length;
							// 配列の長さを1つ伸ばす
							System.Array.Resize(ref nowTotalOne,newNum+1);
							nowTotalOne[newNum]			= i;
							itemResult++;
						}
						else
						{
							// A rejected row sets the over-item error so the finish popup shows
							// the over message.
							m_ReceiveItemError				= EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_ALL_OVER_ITEM_NUM;
						}
					}
				}
				
				// 受取可能な個数が1以上なら
				if(itemResult > 0){
					
					// Builds the request from the accepted slots only, in page order.
					MenuPageItem.ReceiveObjectInfo[] sendItemInfo = new MenuPageItem.ReceiveObjectInfo[itemResult];
					
					for(int i = 0; i < itemResult; i++){
						// Converts the stored slot back to a list index with the page offset.
						int numItemNO					= nowTotalOne[i] + m_ReceiveItemSelectPageNo * RECEIVE_ITEM_MAX_PAGE;
						
						sendItemInfo[i].receiveFromID	= m_ReceiveItemList[numItemNO].receiveFromID;
						sendItemInfo[i].receiveID		= m_ReceiveItemList[numItemNO].receiveID;
						sendItemInfo[i].receiveInfo		= m_ReceiveItemList[numItemNO].receiveInfo;
						sendItemInfo[i].receiveTime		= m_ReceiveItemList[numItemNO].receiveTime;
						sendItemInfo[i].receiveUniqueID	= m_ReceiveItemList[numItemNO].receiveUniqueID;
						sendItemInfo[i].receiveYMD		= m_ReceiveItemList[numItemNO].receiveYMD;
						}
					// Sends the bulk item request. The update waits for its reply.
					AppNetworkManager.Instance().RequestXmlReceiveItemGet(2, sendItemInfo );
				}
				//受け取ることができるものがない場合はこちら
				else
				{
					
					// When no row fits, no request is sent and the bulk error popup opens from
					// inside this init.
					_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_ERROR_IN );
				}
			}
		}
	}

	/**
	 * @brief 状態更新（OK待ち）
	 */
	private void _UpdateStateItemReceiveItemNetworkWait()
	{
		//通信パケットを選択してもらう
		if( AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_RECEIVE_BOX_GET ) )
		{
			//通信成功 or 失敗
			if( AppNetworkManager.Instance().nextSequenceOK )
			{
				// Clears the network flags before changing state.
				AppNetworkManager.Instance().ResetValue();

				// 受け取り結果が空ならエラーを表示する
				if( m_ReceiveCardResult.Count <= 0 && m_ReceiveItemResult.Count <= 0 )
				{
					// A successful reply with no results is shown as a server error through the
					// bulk error popup.
					m_ReceiveItemError = EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_SERVER;
					_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_ERROR_IN );
				}
				else
				{
					// 個別
					if( m_OldState == EMenuItemState.eSTATE_ITEM_RECEIVE )
					{
						// m_OldState RECEIVE means the request came from a row's get button, so
						// the single result popup opens. Otherwise it came from the bulk confirm.
						_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_CONFIRM_IN );
						
					}
					// 一括
					else
					{
						//ポップアップ
						_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_TALL_FINISH_IN );
					}
				}
				
				//ふきだしの数量を保持しているデータを更新
				DataManager.Instance().playerData.recieveBoxNum = m_ReceiveTotalNum;
				// The balloon is updated after the state change, using the current
				// m_ReceiveTotalNum.
				MenuManager.Instance().header.SetBallonNum(m_ReceiveTotalNum, MenuHeader.EFooterButtonType.eTYPE_MYPAGE);
			}
			else if( AppNetworkManager.Instance().nextSequenceNG )
			{
				AppNetworkManager.Instance().ResetValue();
				
				// A failed receive returns to the list through the error state, which moves on in
				// its first update.
				m_NextState = EMenuItemState.eSTATE_ITEM_RECEIVE;
				_ChangeState( EMenuItemState.eSTATE_ITEM_RECEIVE_ITEM_NETWORK_ERROR );
			}
		}
		
	}

	/**
	 * @brief 状態後処理（OK待ち）
	 */
	private void _ExitStateItemReceiveItemNetworkWait()
	{
	}

	/**
	 * @brief 状態初期化（エラー）
	 */
	private void _InitStateItemReceiveItemNetworkError()
	{
	}

	/**
	 * @brief 状態更新（エラー）
	 */
	private void _UpdateStateItemReceiveItemNetworkError()
	{
		// Leaves the error state immediately for the target the failed request set.
		_ChangeState( m_NextState );
	}

	/**
	 * @brief 状態後処理（エラー）
	 */
	private void _ExitStateItemReceiveItemNetworkError()
	{
		// Reset after use.
		m_NextState = EMenuItemState.eSTATE_ITEM_NONE;
	}

	/**
	 * @brief   使用できるアイテムかチェック
	 * @param   itemType	アイテムの種類
	 * @return  使用できるならtrue
	 */
	private bool _IsUseItem(ItemData.EItemType itemType)
	{
		// True only for the eight types in USE_ENABLE_ITEM.
		bool isUseItem = false;
		// A linear scan. The list is short and fixed.
		for( int i=0; i<USE_ENABLE_ITEM.Length; i++ )
		{
			if(itemType == USE_ENABLE_ITEM[i] )
			{
				isUseItem = true;
				break;
			}
		}
		return isUseItem;
	}
	
	// 使用アイテムに対応する現在値を取得する
	private int _GetUseItemValue( ItemData.EItemType itemType )
	{
		// Returns the value a usable item changes: friendship points, star, coin or stamina. Other
		// types return 0.
		int returnValue = 0;
		
		switch( itemType )
		{
			//なかよし度
			case ItemData.EItemType.eITEM_TYPE_FRIENDSHIP_100:
				returnValue = DataManager.Instance().playerData.friendPoint;
				break;
			//魔軍マナ
			case ItemData.EItemType.eITEM_TYPE_STAR_100:
				returnValue = DataManager.Instance().playerData.star;
				break;
			//投資金
			case ItemData.EItemType.eITEM_TYPE_COIN_50:
			case ItemData.EItemType.eITEM_TYPE_COIN_120:
			case ItemData.EItemType.eITEM_TYPE_COIN_250:
			case ItemData.EItemType.eITEM_TYPE_COIN_500:
				returnValue = DataManager.Instance().playerData.coin;
				break;
			//スタミナ
			case ItemData.EItemType.eITEM_TYPE_PORTION_HALF:
			case ItemData.EItemType.eITEM_TYPE_PORTION:
				returnValue = DataManager.Instance().playerData.stamina;
				break;

		}
		// 0 for types not listed above.
		return returnValue;
	}

	/**
	 * @brief 使用アイテムリスト更新（アイテム使用画面）
	 */
	private void _UpdateItemUseList()
	{
		// Builds m_ItemInfoList in two passes over types 0 to 24: count the usable held types,
		// allocate exactly that many, then fill them. It stays null when none are held.
		m_ItemInfoList = null;
		int infoNum		= 0;
		int infoIndex	= 0;
		
		ItemData itemData = DataManager.Instance().playerData.itemData;

		// まず使用できる所持アイテムの数を数える
		for( int i=0;i<25; i++ )
		{
			// A type counts only when at least one is held and it is in USE_ENABLE_ITEM.
			if( itemData.GetItemNum((ItemData.EItemType)i) > 0 && _IsUseItem((ItemData.EItemType)i) )
			{
					infoNum ++;
			}
		}

		// 一個でも保有のものがあったら
		if(infoNum > 0)
		{
			// The array is allocated only when something qualifies, so null means an empty list to
			// the callers.
			m_ItemInfoList = new ItemInfo[infoNum];
		}
		
		for( int i=0;i<25; i++ )
		{
			// The same test as the counting pass, so the fill never exceeds the allocated length.
			if( itemData.GetItemNum((ItemData.EItemType)i) > 0 && _IsUseItem((ItemData.EItemType)i) )
			{
				m_ItemInfoList[infoIndex].type 	= (ItemData.EItemType)i; 	// タイプ
				m_ItemInfoList[infoIndex].num 	= itemData.GetItemNum((ItemData.EItemType)i); 	// 所持数
				infoIndex++;
				
				// Stops once every slot is filled.
				if(infoIndex >= infoNum)
				{
					break;
				}
			}
		}
	}

	/**
	 * @brief 使用アイテムリスト表示更新（アイテム使用画面）
	 */
	private void _UpdateItemUseListView()
	{
		// Fills one row per entry in m_ItemInfoList, cloning the template table_00 as needed.
		UIGrid grid		= m_PageObject.transform.Find("scroll_panel/scroll_grid").GetComponent<UIGrid>();
		// table_00 is both the first row and the template for the clones.
		Transform table = grid.transform.Find("table_00");
		
		if( m_ItemInfoList != null)
		{
			for( int i=0; i<m_ItemInfoList.Length; i++ )
			{
				Transform t;
				
				//生成するかしないか
				if( i == 0 )
				{
					t = table;
				}
				else
				{
					// Clones are named table_NN, which is the name _UpdateStateItemUse looks up.
					string objName = "table_" + i.ToString("D2");
					// Clones are added under the same UIGrid. Reposition at the end lays them out.
					t = GameLoader.Instance().LoadObject( table.gameObject, grid.transform, objName ).transform;
				}
			
				//アイテム画像
				UISprite image = t.Find( "item_image" ).GetComponent<UISprite>();
				image.spriteName = DataManager.Instance().playerData.itemData.databaseItem[(int)m_ItemInfoList[i].type].itemSpriteName;
				
				//アイテム名
				UILabel name = t.Find( "name" ).GetComponent<UILabel>();
				name.text = DataManager.Instance().playerData.itemData.databaseItem[(int)m_ItemInfoList[i].type].name;
		
				//アイテム個数からのメッセージ
				UILabel numFrom = t.Find( "from" ).GetComponent<UILabel>();
				// The held-count text wraps the count with the held prefix and the count unit.
				numFrom.text = TextData.GetTextByID( TEXT_ID_HAVE ) + m_ItemInfoList[i].num.ToString() + TextData.GetTextByID( TEXT_ID_ITEM_COUNT_SIGN );
				
				//アイテムの説明
				string detail			= DataManager.Instance().playerData.itemData.databaseItem[(int)m_ItemInfoList[i].type].detail;
				string[] details		= detail.Split( '\n' );
				int count = 0;
				foreach( string _detail in details )
				{
					if( count == 0 )
					{
						// 1行目
						UILabel sub1 = t.Find( "sub_text1" ).GetComponent<UILabel>();
						sub1.text = _detail;
						
						// 1行目を入れて次の行がない場合は、空白にしておく（越えた分に旧データが残るので）
						UILabel sub2 = t.Find( "sub_text2" ).GetComponent<UILabel>();
						sub2.text = string.Empty;
						
					}
					else
					{
						// 2行目以降
						UILabel sub2 = t.Find( "sub_text2" ).GetComponent<UILabel>();
						// Later lines replace one another in sub_text2.
						sub2.text = _detail;
					}
					
					count++;
				}
			}
		}
		//0のときリスト消す
		else
		{
			//リスト削除
			Destroy(table.gameObject);
				
		}
		
		// Re-lays out the grid after rows were added or the template was destroyed.
		grid.Reposition();
	}

	//--------------------------------------------------
	//状態遷移用コール

	/**
	 * @brief アイテムを受け取りに行くボタンを押したときのコール
	 * @param なし
	 * @return なし
	 */
	public void GoItemReceive()
	{
		//つかうを消し、その後受け取りに進行する
		m_NextState = EMenuItemState.eSTATE_ITEM_RECEIVE_LIST_NETWORK_WAIT;
		// Moves to the state right after the current one, which is the out state when m_State is
		// USE or RECEIVE. For example, from USE (1) it enters USE_OUT (2), whose update then goes
		// to the list request.
		_ChangeState( (EMenuItemState)((int)m_State + 1) );
	}

	/**
	 * @brief アイテムを使用に行くボタンを押したときのコール
	 * @param なし
	 * @return なし
	 */
	public void GoItemUse()
	{
		//受け取りを消し、その後使用に進行する
		m_NextState = EMenuItemState.eSTATE_ITEM_USE_IN;
		// Same +1 rule. From RECEIVE (30) it enters RECEIVE_OUT (31), which then goes to USE_IN.
		_ChangeState( (EMenuItemState)((int)m_State + 1) );
	}

	//--------------------------------------------------
	//通信データ設定

	/**	
	 * @brief アイテム受け取りのデータを作る
	 * @param なし
	 * @return なし
	 */
	private void _CreateReceiveObjectInfo()
	{
		// Replaces both lists with empty ones, dropping any earlier entries.
		m_ReceiveCardList		= new List<ReceiveObjectInfo>();
		m_ReceiveItemList		= new List<ReceiveObjectInfo>();
		
		// カード詳細表示用のデータを1ページ分用意する
		m_ReceiveCardData10	= new List<CardData>();
		for(int i = 0; i < RECEIVE_ITEM_MAX_PAGE; i++)
		{
			// One CardData per slot of a page, reused and refilled on every card page rebuild.
			m_ReceiveCardData10.Add(new CardData());
		}
	}

	/**
	 * @brief アイテム受け取りのカードの情報を追加する
	 * @param	infoData 可変データ
	 * @return なし
	 */
	public void AddReceiveCardInfo( ReceiveObjectInfo infoData )
	{
		//カードへ
		m_ReceiveCardList.Add( infoData );
	}
	
	/**
	 * @brief アイテム受け取りのカードの情報を削除する
	 * @param	uniqueID ユニークID
	 * @return なし
	 */
	public void DeleteReceiveCardInfo( int uniqueID )
	{
		// Removes the first entry whose unique ID matches. Nothing is removed when no entry
		// matches.
		for(int i = 0; i < m_ReceiveCardList.Count; i++)
		{
			if(m_ReceiveCardList[i].receiveUniqueID == uniqueID)
			{
				// Remove compares the struct field by field and deletes the first equal element,
				// which is entry i unless an identical entry comes earlier.
				m_ReceiveCardList.Remove(m_ReceiveCardList[i]);
				break;
			}
		}
	}
	
	/**
	 * @brief アイテム受け取りのアイテムの情報を削除する
	 * @param	uniqueID ユニークID
	 * @return なし
	 */
	public void DeleteReceiveItemInfo( int uniqueID )
	{
		// Same lookup by unique ID for the item list.
		for(int i = 0; i < m_ReceiveItemList.Count; i++)
		{
			if(m_ReceiveItemList[i].receiveUniqueID == uniqueID)
			{
				m_ReceiveItemList.Remove(m_ReceiveItemList[i]);
				break;
			}
		}
	}

	/**
	 * @brief アイテム受け取りのアイテムの情報を追加する
	 * @param	infoData 可変データ
	 * @return なし
	 */
	public void AddReceiveItemInfo( ReceiveObjectInfo infoData )
	{
		//アイテムへ
		m_ReceiveItemList.Add( infoData );
	}

	/**
	 * @brief アイテム受け取りの結果を作る
	 * @param なし
	 * @return なし
	 */
	private void _CreateReceiveResultInfo()
	{
		// Fresh, empty result lists for the request about to be sent.
		m_ReceiveCardResult		= new List<ReceiveObjectInfo>();
		m_ReceiveItemResult		= new List<ReceiveObjectInfo>();
	}

	/**
	 * @brief アイテム受け取り結果のカードの情報を追加する
	 * @param	infoData 可変データ
	 * @return なし
	 */
	public void AddReceiveResultCardInfo( ReceiveObjectInfo infoData )
	{
		//カードへ
		m_ReceiveCardResult.Add( infoData );
	}

	/**
	 * @brief アイテム受け取り結果のアイテムの情報を追加する
	 * @param	infoData 可変データ
	 * @return なし
	 */
	public void AddReceiveResultItemInfo( ReceiveObjectInfo infoData )
	{
		//アイテムへ
		m_ReceiveItemResult.Add( infoData );
	}

	//--------------------------------------------------
	//アイテム受け取りデータ更新

	/**
	 * @brief アイテム受け取りのUIを最新にする
	 * @param なし
	 * @return なし
	 */
	private void _UpdateReceiveObjectListUI()
	{
		// Rebuilds the visible page: labels, the row count for the current tab, the card detail
		// data, the rows, the page buttons and the scroll state.
		Transform panel		= m_PageObject.transform.Find("page_top/scroll_panel");
		UIGrid grid			= panel.Find( "scroll_grid" ).GetComponent<UIGrid>();
		
		//**********************************************************************************
		// 所持数の更新
        UILabel labelTotalBox = m_PageObject.transform.Find("count_num").GetComponent<UILabel>();
		//999を超える場合は999+にして表示
		string str = m_ReceiveTotalNum.ToString();
		// The same 999 cap as on page entry. The total may change between rebuilds.
		if(m_ReceiveTotalNum > RECEIVE_TOTAL_VISIBLE_MAX)
		{
			str = RECEIVE_TOTAL_VISIBLE_MAX.ToString() + "+";
		}
		labelTotalBox.text = str;
		
		// ページ数の更新
		// 現在ページ
		int selectNum = 0;
		int selectMax = 0;
		if(_IsCardTabSelect())
		{
			// Shown as one-based. Page 0 of max 2 reads "1/3".
			selectNum = (m_ReceiveCardSelectPageNo + 1);
			selectMax = (m_ReceiveCardSelectPageMax + 1);
		}
		else
		{
			selectNum = (m_ReceiveItemSelectPageNo + 1);
			selectMax = (m_ReceiveItemSelectPageMax + 1);
		}
		// ページ数最大999
		if(selectNum >= 1000)
		{
			// For example, page 1000 displays as 999.
			selectNum = RECEIVE_TOTAL_VISIBLE_MAX;
		}
		if(selectMax >= 1000)
		{
			selectMax = RECEIVE_TOTAL_VISIBLE_MAX;
		}
		
		UILabel labelPageNum = m_PageObject.transform.Find("page_num").GetComponent<UILabel>();
		// Label in the form "current/total".
		labelPageNum.text = selectNum + "/" + selectMax;
		//**********************************************************************************
		
		
		// ボタンの初期化
		// 全て受け取るボタンを初期化する
		CommonButton btnGetAll	= m_PageObject.transform.Find( "get_all_btn" ).GetComponent<CommonButton>();
		// Clears any tap that registered before the rebuild.
		btnGetAll.ResetTap();
		
		// Recomputed from scratch for the current tab and page.
		m_ReceiveEnableNum = 0;
		// 最終ページなら残っている枚数分を表示する
		// カードモード
		if(_IsCardTabSelect())
		{
			// On the last page the row count is what remains. For example, 25 cards with last page
			// index 2 give 5 rows, and 20 cards with index 1 give 10.
			if(m_ReceiveCardSelectPageNo == m_ReceiveCardSelectPageMax)
			{
				// May be 0 or less when the list shrank below the page start.
				m_ReceiveEnableNum = m_ReceiveCardList.Count - (m_ReceiveCardSelectPageMax*RECEIVE_ITEM_MAX_PAGE);
			}
			else
			{
				// Every page before the last one shows a full 10 rows.
				m_ReceiveEnableNum = RECEIVE_ITEM_MAX_PAGE;
			}

			// 受け取り可能な数分、カード詳細をセットしておく
			// m_ReceiveEnableNum： 受取り可能な値
			for(int i = 0; i < m_ReceiveEnableNum; i++)
			{
				// List index for slot i on this card page.
				int receiveSelect = i + m_ReceiveCardSelectPageNo * RECEIVE_ITEM_MAX_PAGE;
				
				// Guards slots that point past the end of the list.
				if(receiveSelect < m_ReceiveCardList.Count)
				{
					ReceiveObjectInfo receiveInfo = m_ReceiveCardList[receiveSelect];
					

					// カードデータを格納していく
					m_ReceiveCardData10[i].uniqueId	= receiveInfo.receiveUniqueID;
					
					// カードIDからDatabaseCardのインスタンスを引っ張る
					DatabaseCard[] cards = DataManager.Instance().playerData.databaseCardAll;
					
					// Linear search of all card definitions for the received card ID. Without a
					// match the slot keeps its previous databaseCard.
					for(int m = 0; m < cards.Length;m++)
					{
						if(receiveInfo.receiveID == cards[m].cardId)
						{
							// The first match wins.
							m_ReceiveCardData10[i].databaseCard = cards[m];
							break;
						}
					}
					
					// receiveInfo is the level for cards. CalcParam then derives the stats the
					// detail page shows.
					m_ReceiveCardData10[i].level		= receiveInfo.receiveInfo;
					// Must follow the level and databaseCard assignments, which it reads.
					m_ReceiveCardData10[i].CalcParam();
				}
			}
		}
		// アイテムモード
		else
		{
			if(m_ReceiveItemSelectPageNo == m_ReceiveItemSelectPageMax)
			{
				m_ReceiveEnableNum = m_ReceiveItemList.Count - (m_ReceiveItemSelectPageMax*RECEIVE_ITEM_MAX_PAGE);
			}
			else
			{
				m_ReceiveEnableNum = RECEIVE_ITEM_MAX_PAGE;
			}
		}
		
		// 受け取りオブジェクトの情報を更新
		for( int i = 0; i < RECEIVE_ITEM_MAX_PAGE + 1; i++ )
		{
			// Eleven passes: table_00 to table_09 are the rows, and table_10 holds the previous
			// and next buttons.
			string objName = "table_" + i.ToString("D2");
			
			// 「前」「後」ボタンの場合
			if(i == RECEIVE_ITEM_MAX_PAGE)
			{
				// The bar object is looked up again on each rebuild.
				m_ReceiveBeforeNextObj				= grid.transform.Find( objName ).gameObject;
				
				GameObject receiveBack				= m_ReceiveBeforeNextObj.transform.Find("tri_back_btn").gameObject;
				GameObject receiveNext				= m_ReceiveBeforeNextObj.transform.Find("tri_next_btn").gameObject;
				
				//ボタンの押下を初期化
				CommonButton btnReceiveBack			= receiveBack.transform.GetComponent<CommonButton>();
				// Clears stale taps so a press on the old page does not trigger on the new one.
				btnReceiveBack.ResetTap();
				
				CommonButton btnReceiveNext			= receiveNext.transform.GetComponent<CommonButton>();
				btnReceiveNext.ResetTap();
				
				// カードモード
				if(_IsCardTabSelect())
				{
					//ページネーションが1以下の場合
					//	次へボタン
					//  前へボタン
					//非アクティブにする
					if(m_ReceiveCardSelectPageMax <= 0)
					{
						// With a single page, both buttons are hidden by hiding the whole bar.
						m_ReceiveBeforeNextObj.SetActive(false);
					}
					else
					{
						m_ReceiveBeforeNextObj.SetActive(true);
						
						//ページがゼロの場合
						if(m_ReceiveCardSelectPageNo == 0)
						{
							// The first page hides "previous".
							receiveBack.SetActive(false);
							receiveNext.SetActive(true);
						}
						//ページが最終ページの場合
						else if(m_ReceiveCardSelectPageNo == m_ReceiveCardSelectPageMax)
						{
							// The last page hides "next", and the pages in between show both.
							receiveBack.SetActive(true);
							receiveNext.SetActive(false);
						}
						//ページがそれ以外かつページが２以上の場合
						else
						{
							receiveBack.SetActive(true);
							receiveNext.SetActive(true);
						}
					}
				}
				// アイテムモード
				else
				{
					//ページネーションが1以下の場合
					//	次へボタン
					//  前へボタン
					//非アクティブにする
					if(m_ReceiveItemSelectPageMax <= 0)
					{
						// The item tab follows the same rules using its own page counters.
						m_ReceiveBeforeNextObj.SetActive(false);
					}
					else
					{
						m_ReceiveBeforeNextObj.SetActive(true);
						
						//ページがゼロの場合
						if(m_ReceiveItemSelectPageNo == 0)
						{
							receiveBack.SetActive(false);
							receiveNext.SetActive(true);
						}
						//ページが最終ページの場合
						else if(m_ReceiveItemSelectPageNo == m_ReceiveItemSelectPageMax)
						{
							receiveBack.SetActive(true);
							receiveNext.SetActive(false);
						}
						//ページがそれ以外かつページが２以上の場合
						else
						{
							receiveBack.SetActive(true);
							receiveNext.SetActive(true);
						}
					}
				}
			}
			//アイテムの場合
			else
			{
				//個別格納テーブルを先に作成しておく
				m_ReceiveItemsObj[i]				= grid.transform.Find( objName ).gameObject;
				
				//ボタンの押下を初期化
				CommonButton btnGet					= m_ReceiveItemsObj[i].transform.Find("get_btn").GetComponent<CommonButton>();
				// Clears any pending get tap on every row, including rows about to be hidden.
				btnGet.ResetTap();
				
				//もらうアイテムの数分だけ格納を行う
				if( i < m_ReceiveEnableNum )
				{
					// Rows within the filled count are shown and filled for the active tab.
					m_ReceiveItemsObj[i].SetActive(true);
					// カードモード
					if(_IsCardTabSelect())
					{
						// The card row fill hides the item image and re-checks the list bound
						// itself.
						_UpdateReceiveCardListUI( i );
					}
					else
					{
						_UpdateReceiveItemListUI( i );
					}
				}
				//受け取りオブジェクトが足りない場合は見えないようにする
				else
				{
					// Rows past the filled count are hidden, so the grid shows exactly
					// m_ReceiveEnableNum rows.
					m_ReceiveItemsObj[i].SetActive(false);
				}
			}
		}
		
		//スクロールバー表示位置を更新
		Transform scrollBarTransform		= m_PageObject.transform.Find("page_top/scroll_bar");
		// The scroll bar is optional in the prefab and skipped when absent.
		if(scrollBarTransform != null)
		{
			UIScrollBar scrollBar			= scrollBarTransform.GetComponent<UIScrollBar>();
			// Resets the bar to the top for the new page.
			scrollBar.scrollValue			= 0.0f;

			// スクロールバー削除判定
			if( m_ReceiveEnableNum <= 3 )
			{
				// Hidden when there are 3 rows or fewer.
				scrollBarTransform.gameObject.SetActive(false);
			}
			else
			{
				scrollBarTransform.gameObject.SetActive(true);
			}
			
		}
		//ポジションと各テーブルを調整
		panel.localPosition						= new Vector3(0.0f, 0.0f, 0.0f);
		UIPanel localPanel						= panel.GetComponent<UIPanel>();
		// Restores the saved clip range and zeroes the panel position, so each page starts at the
		// top.
		localPanel.clipRange					= m_PanelBaseClipRange;
		// Re-lays out the grid after rows were shown or hidden.
		grid.Reposition();
	}

	/**
	 * @brief カード受け取りリストの表示内容を調節する
	 * @param	no テーブルの番号
	 * @return なし
	 */
	private void _UpdateReceiveCardListUI( int no )
	{
		// List index for this slot on the current card page.
		int receiveSelect = no + m_ReceiveCardSelectPageNo * RECEIVE_ITEM_MAX_PAGE;
		
		// Out-of-range slots are hidden instead of filled.
		if(receiveSelect < m_ReceiveCardList.Count)
		{
			ReceiveObjectInfo receiveInfo		= m_ReceiveCardList[receiveSelect];

			m_ReceiveItemsObj[no].SetActive(true);
			
			// オブジェクトを有効状態へ
			GameObject currCard					= m_ReceiveItemsObj[no].transform.Find("card_image").gameObject;
			// Card rows show the card image, level and rarity and hide the item image.
			currCard.SetActive(true);
			GameObject currLevel				= m_ReceiveItemsObj[no].transform.Find("card_level").gameObject;
			currLevel.SetActive(true);
			GameObject currRare					= m_ReceiveItemsObj[no].transform.Find("card_rare").gameObject;
			currRare.SetActive(true);
			GameObject currItem					= m_ReceiveItemsObj[no].transform.Find("item_image").gameObject;
			currItem.SetActive(false);

			//カード画像設定
			CardData cardData					= new CardData();
			// A temporary CardData built from the ID and the level in receiveInfo, used only to
			// draw the small image.
			cardData.SetCardData(receiveInfo.receiveID, -1, receiveInfo.receiveInfo);
			// Draws the small card image into this row.
			cardData.SetSmallCardImage( m_ReceiveItemsObj[no], false );
			
			//カードの名前を設定
			UILabel labelName					= m_ReceiveItemsObj[no].transform.Find("name").GetComponent<UILabel>();
			labelName.text						= DataManager.Instance().playerData.GetCardName( receiveInfo.receiveID );
			
			//日付を表示
			UILabel labelGetTime 				= m_ReceiveItemsObj[no].transform.Find("date").GetComponent<UILabel>();
			// The date must have at least three '-'-separated parts. A value like "yyyy-mm-dd"
			// shows "mm/dd".
			string[] dates						= receiveInfo.receiveYMD.Split('-');
			// Parts 1 and 2 are joined with '/'.
			labelGetTime.text					= dates[1] + "/" + dates[2];

			//時間を表示
			UILabel labelTime 					= m_ReceiveItemsObj[no].transform.Find("time").GetComponent<UILabel>();
			labelTime.text						= receiveInfo.receiveTime;
			
			//送り主を表示
			UILabel labelFrom					= m_ReceiveItemsObj[no].transform.Find("from").GetComponent<UILabel>();
			// Sender 1 maps to TEXT_ID_FROM_START itself, and sender n maps to that ID plus n - 1.
			labelFrom.text						= TextData.GetTextByID( TEXT_ID_FROM_START + (receiveInfo.receiveFromID-1) );
			Debug.Log( labelFrom.text);
		}
		else
		{
			m_ReceiveItemsObj[no].SetActive(false);
		}
		
	}

	/**
	 * @brief アイテム受け取りリストの表示内容を調節する
	 * @param	no テーブルの番号
	 * @return なし
	 */
	private void _UpdateReceiveItemListUI( int no )
	{
		// List index for this slot on the current item page.
		int receiveSelect = no + m_ReceiveItemSelectPageNo * RECEIVE_ITEM_MAX_PAGE;
		
		if(receiveSelect < m_ReceiveItemList.Count)
		{
			m_ReceiveItemsObj[no].SetActive(true);
			
			ReceiveObjectInfo receiveInfo		= m_ReceiveItemList[receiveSelect];
			
			// Mapped once here. The stone branches below do not use it.
			int newItemType						= ItemData.GetItemIdByServerId(receiveInfo.receiveID);
			//オブジェクトを有効状態へ

			GameObject currCard					= m_ReceiveItemsObj[no].transform.Find("card_image").gameObject;
			// Item rows hide the card parts and show the item image.
			currCard.SetActive(false);
			GameObject currLevel				= m_ReceiveItemsObj[no].transform.Find("card_level").gameObject;
			currLevel.SetActive(false);
			GameObject currRare					= m_ReceiveItemsObj[no].transform.Find("card_rare").gameObject;
			currRare.SetActive(false);
			GameObject currItem					= m_ReceiveItemsObj[no].transform.Find("item_image").gameObject;
			currItem.SetActive(true);
			
			// 魔法石の場合は、画像を変更する
			UISprite itemImage					= m_ReceiveItemsObj[no].transform.Find("item_image").GetComponent<UISprite>();
			// The stone uses the fixed sprite. Other items use their database sprite.
			if(receiveInfo.receiveID == 100001)
			{
				itemImage.spriteName = STONE_SPRITE_NAME;
			}
			else
			{
				itemImage.spriteName = DataManager.Instance().playerData.itemData.databaseItem [newItemType].itemSpriteName;
			}

			//アイテムの名前を設定
			UILabel labelName					= m_ReceiveItemsObj[no].transform.Find("name").GetComponent<UILabel>();

			if(receiveInfo.receiveID == 100001)
			{
				// 魔法石の場合は、正式名称を出さない
				labelName.text					= TextData.GetTextByID(TEXT_ID_STONE_NAME);
			}
			else
			{
				// その他のアイテム名は正式名称
				labelName.text					= DataManager.Instance().playerData.itemData.databaseItem [newItemType].name;
			}
			
			

			//日付を表示
			UILabel labelGetTime 				= m_ReceiveItemsObj[no].transform.Find("date").GetComponent<UILabel>();
			string[] dates						= receiveInfo.receiveYMD.Split('-');
			labelGetTime.text					= dates[1] + "/" + dates[2];

			//時間を表示
			UILabel labelTime 					= m_ReceiveItemsObj[no].transform.Find("time").GetComponent<UILabel>();
			labelTime.text						= receiveInfo.receiveTime;
			
			//個数と送り主を表示
			UILabel labelFrom					= m_ReceiveItemsObj[no].transform.Find("from").GetComponent<UILabel>();
			// Shows the quantity with its unit, then the sender. For example, "5", the unit and
			// the sender name.
			labelFrom.text						= receiveInfo.receiveInfo.ToString() + TextData.GetTextByID( TEXT_ID_ITEM_COUNT_SIGN ) + " " + TextData.GetTextByID( TEXT_ID_FROM_START + (receiveInfo.receiveFromID-1) );
			Debug.Log( labelFrom.text);
		}
		else
		{
			m_ReceiveItemsObj[no].SetActive(false);
		}
	}

	/**
	 * @brief アイテム受け取りタブの表示内容を調節する
	 * @param	なし
	 * @return なし
	 */
	private void _UpdateReceiveTabUI()
	{
		// Applies the selected-tab look to both tab buttons from m_ReceiveSelectType.
		Transform panelGrid			= m_PageObject.transform.Find("page_top/scroll_panel/top_table");
		Transform cardOnly			= panelGrid.Find("card_only_btn");
		Transform cardOnlyBG		= cardOnly.Find("Background");
		UIImageButton changeCardOnly	= cardOnly.GetComponent<UIImageButton>();
		Transform cardExcept		= panelGrid.Find("card_except_btn");
		Transform cardExceptBG		= cardExcept.Find("Background");
		// This method also forces m_IsGoNextPage true, so a tab switch slides like a forward page
		// change.
		UIImageButton changeCardExcept	= cardExcept.GetComponent<UIImageButton>();
		
		// タブ切り替え時は右から入ってくる
		m_IsGoNextPage					= true;

		// アイテムが押下中
		if( _IsItemTabSelect() )
		{
			// All three button states get the same sprite, so the tab's look does not change while
			// pressed.
			changeCardOnly.normalSprite		= CARD_ONLY_BTN_OFF;
			changeCardOnly.hoverSprite		= CARD_ONLY_BTN_OFF;
			changeCardOnly.pressedSprite	= CARD_ONLY_BTN_OFF;
			
			UISprite cardOnlySprite			= cardOnlyBG.GetComponent<UISprite>();
			cardOnlySprite.spriteName		= CARD_ONLY_BTN_OFF;
			
			changeCardExcept.normalSprite	= CARD_EXCEPT_BTN_ON;
			changeCardExcept.hoverSprite	= CARD_EXCEPT_BTN_ON;
			changeCardExcept.pressedSprite	= CARD_EXCEPT_BTN_ON;
			
			UISprite cardExceptSprite		= cardExceptBG.GetComponent<UISprite>();
			cardExceptSprite.spriteName		= CARD_EXCEPT_BTN_ON;
		}
		// カードがアクティブ中
		else
		{
			// Card tab selected: card ON and the other tab OFF.
			changeCardOnly.normalSprite		= CARD_ONLY_BTN_ON;
			changeCardOnly.hoverSprite		= CARD_ONLY_BTN_ON;
			changeCardOnly.pressedSprite	= CARD_ONLY_BTN_ON;
			
			UISprite cardOnlySprite			= cardOnlyBG.GetComponent<UISprite>();
			cardOnlySprite.spriteName		= CARD_ONLY_BTN_ON;
			
			changeCardExcept.normalSprite	= CARD_EXCEPT_BTN_OFF;
			changeCardExcept.hoverSprite	= CARD_EXCEPT_BTN_OFF;
			changeCardExcept.pressedSprite	= CARD_EXCEPT_BTN_OFF;
			
			UISprite cardExceptSprite		= cardExceptBG.GetComponent<UISprite>();
			cardExceptSprite.spriteName		= CARD_EXCEPT_BTN_OFF;
		}
	}


	/**
	 * @brief カードタブが選択されていたらtrue
	 * @return カードモード中ならばtrue
	 */
	private bool _IsCardTabSelect()
	{
		// CARD_ONLY and ITEM_ONLY are the only two values, so exactly one of the two tab checks is
		// true.
		return m_ReceiveSelectType == EReceiveItemSelectType.eSTATE_ITEM_SELECT_TYPE_CARD_ONLY;
	}
	
	/**
	 * @brief アイテムタブが選択されていたらtrue
	 * @return アイテムモード中ならばtrue
	 */
	private bool _IsItemTabSelect()
	{
		return m_ReceiveSelectType == EReceiveItemSelectType.eSTATE_ITEM_SELECT_TYPE_ITEM_ONLY;
	}
	
	/**
	 * @brief 次へボタンの時にページを進める
	 * @param	なし
	 * @return	なし
	 */
	private void _NextPage()
	{
		// Advances the active tab's page, clamped so it never passes the last page index.
		if( _IsCardTabSelect() )
		{
			m_ReceiveCardSelectPageNo++;
			// For example, page 2 with last index 2 stays at 2.
			if(m_ReceiveCardSelectPageNo > m_ReceiveCardSelectPageMax)
			{
				m_ReceiveCardSelectPageNo	= m_ReceiveCardSelectPageMax;
			}
		}
		else
		{
			m_ReceiveItemSelectPageNo++;
			if(m_ReceiveItemSelectPageNo > m_ReceiveItemSelectPageMax)
			{
				m_ReceiveItemSelectPageNo	= m_ReceiveItemSelectPageMax;
			}
		}
	}
	
	/**
	 * @brief 戻るボタンの時にページを戻す
	 * @param	なし
	 * @return	なし
	 */
	private void _BackPage()
	{
		// Steps the active tab's page back, clamped at 0.
		if( _IsCardTabSelect() )
		{
			m_ReceiveCardSelectPageNo--;
			if(m_ReceiveCardSelectPageNo < 0)
			{
				m_ReceiveCardSelectPageNo	= 0;
			}
		}
		else
		{
			m_ReceiveItemSelectPageNo--;
			if(m_ReceiveItemSelectPageNo < 0)
			{
				m_ReceiveItemSelectPageNo	= 0;
			}
		}
	}

	/**
	 * @brief 受け取れるかチェックする
	 * @param	index ページ内の番号
	 * @return	true:受け取れる/false:受け取れない
	 */
	private bool _CheckReceiveEnable( int index )
	{
		// True:受け取れる False:受け取れない
		bool isReceive = true;

		// Checks whether the row in slot index can be taken on its own. For items it also stores
		// the reason and, for value caps, the cap to show.
		if( _IsCardTabSelect() )
		{
			// Cards fit only while the held count is below cardMax. For example, 100 of 100
			// blocks.
			if( DataManager.Instance().playerData.GetCardNum() >= DataManager.Instance().playerData.cardMax )
			{
				isReceive = false;
			}
		}
		else
		{
			// Slot plus the item page offset.
			int receiveSelect = index + m_ReceiveItemSelectPageNo * RECEIVE_ITEM_MAX_PAGE;
			
			bool isLimit = true;
			
			// 取得アイテム判定
			ReceiveObjectInfo receiveInfo = m_ReceiveItemList[receiveSelect];
			

			// 魔法石の場合
			if( receiveInfo.receiveID == 100001 )
			{
				
				// 魔法石の上限は9999
				int oldNum = DataManager.Instance().playerData.dia;
				int newNum = receiveInfo.receiveInfo;
				
				// For example, dia 9995 plus 5 gives 10000, which is over 9999, so the row is
				// blocked.
				if( oldNum + newNum > 9999 )
				{
					isReceive = false;
					m_ReceiveItemError = EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_OVER_ITEM_NUM;
				}
			}
			// それ以外のアイテム
			else
			{
				int newItemType = ItemData.GetItemIdByServerId(receiveInfo.receiveID);
				// Count after receiving, compared with GetItemMax below unless the type skips the
				// count cap.
				int addItemNum		= DataManager.Instance().playerData.itemData.GetItemNum( (ItemData.EItemType)newItemType ) + receiveInfo.receiveInfo;
				int maxItemNum		=  DataManager.Instance().playerData.itemData.GetItemMax( (ItemData.EItemType)newItemType );

				ItemData.EItemType itemType	= (ItemData.EItemType)newItemType;
				// Amount one unit adds for point items.
				int coin = DataManager.Instance().playerData.itemData.databaseItem [newItemType].param;
				
				switch( itemType )
				{
					//なかよし度
				case ItemData.EItemType.eITEM_TYPE_FRIENDSHIP_100:
					// Written as "points > cap - added". With param 100, quantity 3 and 9800
					// points, 9800 > 9700, so it is blocked. isLimit stays true, so a failing
					// count check below replaces this error with OVER_ITEM_NUM.
					if( DataManager.Instance().playerData.friendPoint > (10000 - (coin * receiveInfo.receiveInfo)) )
					{
						isReceive = false;
						m_ReceiveItemError = EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_OVER_ITEM_VALUE;
						m_ReceiveItemMaxValue = 10000;
					}
					break;
					//魔軍マナ
				case ItemData.EItemType.eITEM_TYPE_STAR_100:
					// Star skips the count cap and is blocked only when its value would pass
					// 9999999.
					isLimit = false;
					if( DataManager.Instance().playerData.star > (9999999 - (coin * receiveInfo.receiveInfo)) )
					{
						isReceive = false;
						m_ReceiveItemError = EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_OVER_ITEM_VALUE;
						m_ReceiveItemMaxValue = 9999999;
					}
					break;
					//チケット
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_2:
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_3:
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_4:
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_5:
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_6:
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_7:
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_8:
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_9:
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_10:
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_1:
					// Tickets skip the count cap.
					isLimit = false;
					break;
				}
			
				//所持数よりも多いなら受け取りをブロック
				bool isOver = true;
				if( isLimit )
				{
					// For example, 9 held plus 2 received against a cap of 10 blocks.
					if( addItemNum > maxItemNum )
					{
						isOver = false;
					}
				}
			
				if( !isOver )
				{
					isReceive = false;
					// A count overflow overrides any value error set above.
					m_ReceiveItemError = EReceiveItemErrorType.eRECEIVE_ITEM_ERROR_OVER_ITEM_NUM;
				}
			}
		}

		return isReceive;
	}

	/**
	 * @brief 受け取りを一括で受け取れるかチェックする
	 * @param なし
	 * @return	true:受け取れる/false:受け取れない
	 */
	private bool _CheckReceiveAllEnable()
	{
		// True when at least one row on the page could be taken.
		bool isReceive = false;
		if( _IsCardTabSelect() )
		{
			// Cards pass when there is at least one free slot. The send later trims to that space.
			if( DataManager.Instance().playerData.GetCardNum() < DataManager.Instance().playerData.cardMax )
			{
				isReceive = true;
			}
		}
		else
		{
			// Each row is tested alone against the current holdings, not against running totals,
			// and the scan stops at the first row that fits.
			for( int index=0; index<m_ReceiveEnableNum; index++ )
			{
				int receiveSelect = index + m_ReceiveItemSelectPageNo * RECEIVE_ITEM_MAX_PAGE;
				ReceiveObjectInfo receiveInfo = m_ReceiveItemList[receiveSelect];


				// 魔法石以外の場合
				if(receiveInfo.receiveID != 100001)
				{
					bool isLimit = true;
					
					// The server ID is mapped to the item index for the count, cap and param
					// lookups.
					int newItemType						= ItemData.GetItemIdByServerId(receiveInfo.receiveID);
					int addItemNum						= receiveInfo.receiveInfo;
					int nowItemNum						= DataManager.Instance().playerData.itemData.GetItemNum( (ItemData.EItemType)newItemType );
					int maxItemNum						= DataManager.Instance().playerData.itemData.GetItemMax( (ItemData.EItemType)newItemType );

					//アイテム上限値チェック	
					ItemData.EItemType itemType			= (ItemData.EItemType)newItemType;
					
					int coin							= DataManager.Instance().playerData.itemData.databaseItem[newItemType].param;
					
					switch( itemType )
					{
						//なかよし度
						case ItemData.EItemType.eITEM_TYPE_FRIENDSHIP_100:
							// Friendship passes when the points plus param × quantity stay at or
							// below 10000.
							if( DataManager.Instance().playerData.friendPoint + (receiveInfo.receiveInfo * coin) <= 10000 )
							{
								isReceive = true;
							}
							break;
						//魔軍マナ
						case ItemData.EItemType.eITEM_TYPE_STAR_100:
							isLimit = false;
							// Star passes at or below 9999999 and skips the count test.
							if( DataManager.Instance ().playerData.star + (receiveInfo.receiveInfo * coin) <= 9999999 )
							{
								isReceive = true;
							}
							break;
						//チケット
						case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_2:
						case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_3:
						case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_4:
						case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_5:
						case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_6:
						case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_7:
						case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_8:
						case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_9:
						case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_10:
						case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_1:
							isLimit = false;
							break;
					}
					
					// 受け取れるものが見つかった場合
					if( isReceive )
					{
						// Stops at the first row that passes a point check.
						break;
					}
				
					//上限をチェックする場合
					if( isLimit && nowItemNum + addItemNum < maxItemNum )
					{
						// The count test passes only when the total stays strictly below the cap.
						// For example, 8 + 1 against 10 passes, and 9 + 1 does not.
						isReceive = true;
						break;
					}
				}
				else
				{
					int nowNum = DataManager.Instance().playerData.dia;
					int addNum = receiveInfo.receiveInfo;
					// A stone row passes when dia plus its amount stays at or below 9999.
					if( nowNum + addNum <= 9999 )
					{
						isReceive = true;
						break;
					}
				}
				
			}
		}
		// False when no row passed, or when the page had no rows.
		return isReceive;
	}

	/**
	 * @brief タブ横の吹き出しの数を設定する
	 * @param なし
	 * @return なし
	 */
	private void _SetBalloonNum()
	{
		// Updates the count balloons beside the two tabs from the sizes of the card and item
		// lists.
		string balloonNumText = string.Empty;
		// Looked up under page_top. A missing balloon is skipped.
		Transform cardOnlyBtnTrans = m_ReceivePanelTransform.FindChild( "scroll_panel/top_table/card_only_btn/card_only_balloon" );
		if( cardOnlyBtnTrans != null )
		{
			int count = m_ReceiveCardList.Count;
			// Shown only when the list has entries, otherwise hidden.
			if( count > 0 )
			{
				cardOnlyBtnTrans.gameObject.SetActive( true );

				balloonNumText = count.ToString();
				// For example, 150 cards show "99+".
				if(count > RECEIVE_BALOON_VISIBLE_MAX)
				{
					balloonNumText = RECEIVE_BALOON_VISIBLE_MAX + "+";
				}
				// The label path is built from the balloon object's own name plus "/balloon_num".
				MenuUtility.SetText( cardOnlyBtnTrans.name + "/balloon_num", balloonNumText, null );
			}
			else
			{
				cardOnlyBtnTrans.gameObject.SetActive( false );
			}
		}
		// The same handling for the non-card tab, using the item list count.
		Transform cardExceptBtnTrans = m_ReceivePanelTransform.FindChild( "scroll_panel/top_table/card_except_btn/card_except_balloon" );
		if( cardExceptBtnTrans != null )
		{
			int count = m_ReceiveItemList.Count;
			if( count > 0 )
			{
				cardExceptBtnTrans.gameObject.SetActive( true );

				balloonNumText = count.ToString();
				if(count > RECEIVE_BALOON_VISIBLE_MAX)
				{
					balloonNumText = RECEIVE_BALOON_VISIBLE_MAX + "+";
				}
				MenuUtility.SetText( cardExceptBtnTrans.name + "/balloon_num", balloonNumText, null );
			}
			else
			{
				cardExceptBtnTrans.gameObject.SetActive( false );
			}

		}
		
	}
}
