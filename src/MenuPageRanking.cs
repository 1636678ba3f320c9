/*
 * Drives a ranking menu page as a state machine over four screens: a top page of buttons, a paged
 * ranking list, a reward list and a previous-result page. Update calls _UpdateState each frame,
 * which dispatches on m_State. Every transition goes through _ChangeState, which runs the old
 * state's exit handler and then the new state's init handler. Screens run In, Loop, Out; leaving
 * an Out state deletes the page object and enters m_NextState, often a network-wait state whose
 * reply leads to the next In state. The page content comes from fields filled through the public
 * properties and the Init/Add methods, and is read once a wait reports success; m_ReturnState
 * picks where a failed request goes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// ランキングメニュー用ページクラス
public class MenuPageRanking : MenuPageBase
{
	// ボタン種別
	public enum EButtonType
	{
		/// <summary>
		/// Values 0 to 5 line up with the child buttons btn_00 to btn_05 that _UpdateStateTopLoop
		/// finds by formatting the index with "D2".
		/// </summary>
		eTYPE_NONE = -1,

		eTYPE_DAILY_RANKING = 0,
		eTYPE_DAILY_REWARD,
		eTYPE_TOTAL_RANKING,
		eTYPE_TOTAL_REWARD,
		eTYPE_PREV_DAILY,
		eTYPE_PREV_TOTAL,

		/// <summary>
		/// Used as the loop bound (6) when scanning the top-page buttons, so any new button value
		/// must sit before it and have a matching btn_NN child.
		/// </summary>
		eTYPE_NUM,
	}

	// ランキング一覧の変更種別
	public enum EChangePageType
	{
		/// <summary>
		/// NONE makes a successful ranking fetch open the list afresh (RANKING_IN); any other value
		/// makes it slide the existing list through the CHANGE_PAGE states.
		/// </summary>
		eTYPE_NONE = 0,

		/// <summary>
		/// GO_PREV slides the list out to the right and back in from the left; every other value
		/// uses the opposite pair of animations.
		/// </summary>
		eTYPE_GO_PREV,
		eTYPE_GO_NEXT,
		/// <summary>
		/// Besides the list slide, this value also slides the search table, out when the display is
		/// FRIEND and back in when it is TOP.
		/// </summary>
		eTYPE_CHANGE_DISPLAY,

		eTYPE_NUM,
	}

	// ランキング一覧の表示位置種別
	public enum EDisplayType
	{
		/// <summary>
		/// Cast to int and sent as a request parameter; FRIEND also switches _MakeRankingPage to
		/// its taller clip layout.
		/// </summary>
		eTYPE_NONE = 0,

		eTYPE_TOP,
		eTYPE_OWN,
		eTYPE_FRIEND,

		eTYPE_NUM,
	}

	// ランキングの端部分の種別
	public enum EEdgeType
	{
		/// <summary>
		/// Set from outside through edgeType and read by _IsAbleChangePage and _MakeRankingPage;
		/// BEGIN or ONLY blocks paging back, END or ONLY blocks paging forward, MIDDLE allows both.
		/// </summary>
		eTYPE_NONE = 0,

		/// <summary>
		/// The value _ResetRankingPageState restores, so a freshly opened list allows paging both
		/// ways until edgeType is set.
		/// </summary>
		eTYPE_MIDDLE,
		eTYPE_BEGIN,
		eTYPE_END,
		eTYPE_ONLY,

		eTYPE_NUM,
	}

	// ランキング依存オフセット種別
	public enum EOffsetType
	{
		/// <summary>
		/// Paired with a non-negative count to encode a signed page offset: PREV with n stands for
		/// -n and NEXT with n for +n, as _ConvertOffsetNum and _ChangePage convert it.
		/// </summary>
		eTYPE_NONE = 0,

		eTYPE_PREV,
		eTYPE_NEXT,

		eTYPE_NUM,
	}

	// ランキング種別
	public enum ERankingType
	{
		/// <summary>
		/// Cast to int in ranking and reward requests; _GetNavigatorMessage shows the total rank
		/// for TOTAL and the daily rank for every other value.
		/// </summary>
		eTYPE_NONE = 0,

		eTYPE_DAILY,
		eTYPE_TOTAL,
		eTYPE_PREV_DAILY,

		eTYPE_NUM,
	}

	// 報酬種別
	public enum ERewardType
	{
		/// <summary>
		/// _MakeRewardPage turns CARD into a card name, ITEM into an item name looked up through
		/// its server id, and STONE into a fixed text; other values add no name.
		/// </summary>
		eTYPE_NONE = 0,

		eTYPE_CARD,
		eTYPE_ITEM,
		eTYPE_STONE,

		eTYPE_NUM,
	}

	// ランキングページの状態種別
	public enum ERankingPageState
	{
		/// <summary>
		/// PlayIn casts an int straight into this enum, so the numeric values matter; NONE (-1)
		/// matches no case in the dispatch switches and leaves the page idle.
		/// </summary>
		eSTATE_NONE = -1,
		
		/// <summary>
		/// Each screen has In (load and play the in animation), Loop (handle input) and Out (play
		/// the out animation, then delete the page on exit).
		/// </summary>
		eSTATE_TOP_IN = 0,
		eSTATE_TOP_LOOP,
		eSTATE_TOP_OUT,
		eSTATE_RANKING_IN,
		eSTATE_RANKING_LOOP,
		eSTATE_RANKING_OUT,
		eSTATE_REWARD_IN,
		eSTATE_REWARD_LOOP,
		eSTATE_REWARD_OUT,
		eSTATE_RESULT_IN,
		eSTATE_RESULT_LOOP,
		eSTATE_RESULT_OUT,
		
		/// <summary>
		/// Used only inside the list page to slide the content out, rebuild it and slide it back in
		/// without reloading the page object.
		/// </summary>
		eSTATE_CHANGE_PAGE_IN,
		eSTATE_CHANGE_PAGE_LOOP,
		eSTATE_CHANGE_PAGE_OUT,
		
		/// <summary>
		/// Each wait state sends one request on init and polls the network manager for that call
		/// type each frame.
		/// </summary>
		eSTATE_NETWORK_WAIT_TOP,
		eSTATE_NETWORK_WAIT_RANKING,
		eSTATE_NETWORK_WAIT_REWARD,
		eSTATE_NETWORK_WAIT_RESULT,
		eSTATE_NETWORK_ERROR,

		/// <summary>
		/// Error-dialog path taken when the top fetch returns with both ranking ids still 0.
		/// </summary>
		eSTATE_TOP_ERROR_IN,
		eSTATE_TOP_ERROR_LOOP,
		eSTATE_TOP_ERROR_OUT,
		
		eSTATE_NUM,
	}

	// 各ウィンドウごとの名前
	private const string TOP_OBJECT_NAME = "ranking/ranking_top";
	/// <summary>
	/// Resource paths handed to LoadPageObject and LoadBgObject when each screen's In state starts.
	/// </summary>
	private const string LIST_OBJECT_NAME = "ranking/ranking_list";
	private const string REWARD_OBJECT_NAME = "ranking/ranking_payment";
	private const string RESULT_OBJECT_NAME = "ranking/ranking_result";
	private const string DETAIL_OBJECT_NAME = "common/card_detail";
	private const string BG_NAME = "menu_bg";

	// アニメ名
	private const string IN_ANIM_NAME	   = "menu_in";
	/// <summary>
	/// IN and OUT play on the whole page object; the four list names play on page_top or
	/// search_table during a page change.
	/// </summary>
	private const string OUT_ANIM_NAME	   = "menu_out";
	private const string TO_RIGHT_ANIM_NAME  = "menu_list_to_right";
	private const string TO_LEFT_ANIM_NAME   = "menu_list_to_left";
	private const string FROM_RIGHT_ANIM_NAME = "menu_list_from_right";
	private const string FROM_LEFT_ANIM_NAME  = "menu_list_from_left";

	// テーブル等の大きさ
	private const int LINE_LOWER_LIMIT					  = 3;
	/// <summary>
	/// Used as the x scale of a table's stretched middle image in _UpdateTableHeight.
	/// </summary>
	private const int TABLE_WIDTH						  = 576;
	/// <summary>
	/// Number of row objects built for the list page: table_00 from the prefab plus 19 clones.
	/// </summary>
	private const int RANKING_TABLE_NUM					  = 20;

	// テキストID
	private const int TOP_TITLE							  = 190000;
	/// <summary>
	/// All of these are ids passed to TextData.GetTextByID; several share one value, and the seven
	/// footer constants all hold the same id, so the footer reads the same on every screen.
	/// </summary>
	private const int RANK_TEXT							  = 190410;
	private const int YESTERDAY_TEXT					  = 190411;
	private const int CROSS_TEXT						  = 190413;
	private const int DISPLAY_TYPE_TOP					  = 190405;
	private const int DISPLAY_TYPE_OWN					  = 190406;
	private const int DISPLAY_TYPE_FRIEND				  = 190407;
	private const int DAILY_RANKING_TITLE				  = 190001;
	private const int DAILY_REWARD_TITLE				  = 190005;
	private const int DISPLAY_TYPE_DAILY				  = 190403;
	private const int TOTAL_RANKING_TITLE				  = 190002;
	private const int TOTAL_REWARD_TITLE				  = 190005;
	private const int DISPLAY_TYPE_TOTAL				  = 190404;
	private const int PREV_DAILY_TITLE					  = 190004;
	private const int PREV_TOTAL_TITLE					  = 190003;
	private const int DAILY_RANKING_BUTTON				  = 190001;
	private const int DAILY_REWARD_BUTTON				  = 190006;
	private const int TOTAL_RANKING_BUTTON				  = 190002;
	private const int TOTAL_REWARD_BUTTON				  = 190007;
	private const int PREV_DAILY_BUTTON					  = 190008;
	private const int PREV_TOTAL_BUTTON					  = 190009;
	private const int FOOTER_TEXT_TOP					  = 112048;
	private const int FOOTER_TEXT_DAILY_RANKING		      = 112048;
	private const int FOOTER_TEXT_DAILY_REWARD			  = 112048;
	private const int FOOTER_TEXT_TOTAL_RANKING		      = 112048;
	private const int FOOTER_TEXT_TOTAL_REWARD			  = 112048;
	private const int FOOTER_TEXT_PREV_DAILY			  = 112048;
	private const int FOOTER_TEXT_PREV_TOTAL			  = 112048;
	private const int PERIOD_TEXT						  = 190500;
	private const int NAVIGATOR_MESSAGE_TEXT			  = 190300;
	private const int NAVIGATOR_TOP_CLOSE_TEXT			  = 190303;
	private const int NAVIGATOR_CLOSE_TEXT				  = 190306;
	private const int UPDATE_TEXT						  = 190501;
	private const int WAVY_LINE_TEXT					  = 190412;
	private const int DAILY_REWARD_TEXT					  = 190200;
	private const int TOTAL_REWARD_TEXT					  = 190201;
	private const int ALERT_MESSAGE_TEXT				  = 190100;
	private const int TEXT_ID_TOP_ERROR					  = 420196;
	private const int STONE_NAME_TEXT					  = 143007;
	
	// 各テーブルの大きさ等
	private const int TABLE_OBJECT_POSITION_X			  = -5;
	/// <summary>
	/// Top-page layout offsets in local units. Worked case with a current ranking and both
	/// previous-result buttons shown: the grid sits at -90 and the alert table at -90 - 650 = -740.
	/// </summary>
	private const int BUTTON_TABLE_POSITION_Y			  = -90;
	/// <summary>
	/// Vertical room taken by the cat and rank tables, shown only when there is no current ranking.
	/// </summary>
	private const int RANKING_TABLE_HEIGHT				  = 256;
	private const int BUTTON_TABLE_HEIGHT				  = 650;
	private const int BUTTON_HEIGHT						  = 94;
	private const int SPACE_HEIGHT						  = 22;
	private const int DEFAULT_REWARD_TABLE_HEIGHT		  = 260;

	/// <summary>
	/// Current state; all three dispatch switches read it.
	/// </summary>
	private ERankingPageState	m_State					  = ERankingPageState.eSTATE_NONE;
	/// <summary>
	/// Destination entered once the current Out or page-change animation ends; it is also consulted
	/// by _UpdateStateChangePageLoop to pick which page to rebuild.
	/// </summary>
	private ERankingPageState	m_NextState				  = ERankingPageState.eSTATE_NONE;
	/// <summary>
	/// Where NETWORK_ERROR goes after a failed request; NONE during the top fetch means the page
	/// itself has nothing to go back to and the menu manager's previous state is requested instead.
	/// </summary>
	private ERankingPageState	m_ReturnState			  = ERankingPageState.eSTATE_NONE;
	/// <summary>
	/// Seconds spent in the current state: _InitState zeroes it and _UpdateState adds deltaTime
	/// after each handler.
	/// </summary>
	private float				m_Time					  = 0.0f;

	/// <summary>
	/// The page_top child that slides during page changes; set only by the list and reward In
	/// states.
	/// </summary>
	private Transform			m_TopTrans				  = null;
	private EChangePageType		m_ChangePageType		  = EChangePageType.eTYPE_NONE;
	/// <summary>
	/// Zero means no running ranking. Requests use this id when it is above 0 and m_PrevRankingID
	/// otherwise; both at 0 after the top fetch opens the error dialog.
	/// </summary>
	private int					m_CurrentRankingID		  = 0;
	private int					m_PrevRankingID			  = 0;
	/// <summary>
	/// -1 until set; any value of 0 or less is displayed as " - " on every page.
	/// </summary>
	private int					m_DailyRankNum			  = -1;
	private int					m_TotalRankNum			  = -1;
	private BannerData			m_BannerData			  = null;
	private string				m_PeriodStart			  = null;
	private string				m_PeriodEnd				  = null;
	/// <summary>
	/// Together with a nonzero current id, decides whether the previous-daily button (btn_04)
	/// appears on the top page.
	/// </summary>
	private bool				m_IsExistPrevDailyRanking = false;
	private string				m_NavigatorMessage		  = null;
	private string				m_AlertMessage			  = null;
	
	/// <summary>
	/// Row objects for the list page, created in _InitStateRankingIn; rows past the data count are
	/// deactivated rather than destroyed.
	/// </summary>
	private GameObject[]		m_RankingTable			  = null;
	/// <summary>
	/// The Current* values describe what is on screen; they are copied from the Next* values only
	/// when a ranking fetch succeeds, so a failed request leaves them unchanged.
	/// </summary>
	private ERankingType		m_CurrentRankingType	  = ERankingType.eTYPE_NONE;
	private EDisplayType		m_CurrentDisplayType	  = EDisplayType.eTYPE_NONE;
	private EOffsetType			m_CurrentOffsetType		  = EOffsetType.eTYPE_NONE;
	private int					m_CurrentOffsetNum		  = 0;
	/// <summary>
	/// Next* values are what the pending request asks for and are the values sent to the server.
	/// </summary>
	private ERankingType		m_NextRankingType		  = ERankingType.eTYPE_NONE;
	private EDisplayType		m_NextDisplayType		  = EDisplayType.eTYPE_NONE;
	private EOffsetType			m_NextOffsetType		  = EOffsetType.eTYPE_NONE;
	private int					m_NextOffsetNum			  = 0;
	/// <summary>
	/// Search position read from the search form label; int.TryParse leaves it 0 when the label is
	/// not a number.
	/// </summary>
	private int					m_SearchNum				  = 0;
	/// <summary>
	/// Initialised to MIDDLE; reassigned from outside through the edgeType property.
	/// </summary>
	private EEdgeType			m_EdgeType				  = EEdgeType.eTYPE_NONE;
	/// <summary>
	/// Items for the search popup; InitEdgeList seeds it with one null entry before AddEdgeList
	/// appends values.
	/// </summary>
	private List<string>		m_EdgeList				  = null;
	/// <summary>
	/// Only checked during page changes, to decide whether the search table slides along with the
	/// list.
	/// </summary>
	private bool				m_IsAbleFriendRanking	  = false;
	private string				m_TitleText				  = null;

	/// <summary>
	/// Null until InitRankingParam runs; _MakeRankingPage reads Count, so the list must be
	/// initialised before the list page is built.
	/// </summary>
	private List<RankingParam>		m_RankingParam		  = null;
	/// <summary>
	/// Null until InitRewardTargetParam runs; _MakeRewardPage and AddRewardInfo both read it.
	/// </summary>
	private List<RewardTargetParam> m_RewardTargetParam	  = null;
	/// <summary>
	/// The banner_image child of the current page, refreshed each frame in the loop states that
	/// show a banner.
	/// </summary>
	private Transform				m_BannerImageTrans	  = null;
	/// <summary>
	/// Scroll panel of the current page; its local position moves as the user scrolls and is reset
	/// by _SetPanelParam.
	/// </summary>
	private Transform				m_PanelTrans		  = null;
	private Transform				m_ColliderTrans		  = null;
	private BoxCollider				m_Collider			  = null;
	/// <summary>
	/// Collider center captured when a page loads, used as the base for keeping the collider in
	/// step with scrolling.
	/// </summary>
	private Vector3					m_BasicPosition		  = new Vector3();
	/// <summary>
	/// Clip rectangle of the scroll panel; list pages overwrite it with their layout so later
	/// scroll resets restore that layout.
	/// </summary>
	private Vector4					m_BasicClipRange	  = new Vector4();

	// =============================
	// プロパティ
	// =============================

	public int					currentRankingID		{ get{ return m_CurrentRankingID;			} set{ m_CurrentRankingID			= value; } }
	/// <summary>
	/// Plain pass-throughs that let outside code fill in the page's data before the matching page
	/// is built.
	/// </summary>
	public int					prevRankingID			{ get{ return m_PrevRankingID;				} set{ m_PrevRankingID				= value; } }
	public int					dailyRankNum			{ get{ return m_DailyRankNum;				} set{ m_DailyRankNum				= value; } }
	public int					totalRankNum			{ get{ return m_TotalRankNum;				} set{ m_TotalRankNum				= value; } }
	public string				navigatorMessage		{ get{ return m_NavigatorMessage;			} set{ m_NavigatorMessage			= value; } }
	public string				alertMessage			{ get{ return m_AlertMessage;				} set{ m_AlertMessage				= value; } }
	public BannerData			bannerData				{ get{ return m_BannerData;					} set{ m_BannerData					= value; } }
	public string				titleText				{ get{ return m_TitleText;					} set{ m_TitleText					= value; } }
	public bool					isAbleFriendRanking		{ get{ return m_IsAbleFriendRanking;		} set{ m_IsAbleFriendRanking		= value; } }
	public string				periodStart				{ get{ return m_PeriodStart;				} set{ m_PeriodStart				= value; } }
	public string				periodEnd				{ get{ return m_PeriodEnd;					} set{ m_PeriodEnd					= value; } }
	public bool					isExistPrevDailyRanking	{ get{ return m_IsExistPrevDailyRanking;	} set{ m_IsExistPrevDailyRanking	= value; } }
	public EEdgeType			edgeType				{ get{ return m_EdgeType;					} set{ m_EdgeType					= value; } }
	
	// =============================
	// publicメソッド
	// =============================

	/*
	 * コンストラクタ
	 */
	public MenuPageRanking()
	{
		// Starts the list settings at display TOP, offset PREV 0 and edge MIDDLE.
		_ResetRankingPageState();

		m_ChangePageType		= EChangePageType.eTYPE_NONE;
		m_DailyRankNum			= -1;
		m_TotalRankNum			= -1;
		m_NavigatorMessage		= null;
		m_AlertMessage			= null;
		// The page's own banner object, used for tap handling and as the sprite-name source in
		// _SetBannerImage.
		m_BannerData			= new BannerData();
		m_IsExistPrevDailyRanking = false;
	}

	/*
	 * デストラクタ
	 */
	~MenuPageRanking()
	{
	}

	/*
	 * 更新
	 */
	public override void Update()
	{
		// All per-frame work happens in the handler of the current state.
		_UpdateState();
	}

	/*
	 * イン設定
	 */
	public override void PlayIn( int pageStateIndex )
	{
		m_ChangePageType = EChangePageType.eTYPE_NONE;
		// With m_State at NONE the exit switch in _ChangeState matches nothing, so no leftover
		// exit handler (such as a page delete) runs on entry.
		m_State			 = ERankingPageState.eSTATE_NONE;
		// Stores the caller's index as the next state; the top fetch that follows leads to TOP_IN
		// or the error dialog whatever this holds.
		m_NextState		 = (ERankingPageState)pageStateIndex;
		// Every entry starts by fetching the top data; the top page is built only after it
		// succeeds.
		_ChangeState( ERankingPageState.eSTATE_NETWORK_WAIT_TOP );
	}

	/*
	 * アウト設定
	 */
	public override void PlayOut()
	{
		// Clears the pending destination so the Out state ends in NONE: its exit deletes the page
		// object and the page then sits idle.
		m_NextState				  = ERankingPageState.eSTATE_NONE;
		m_CurrentRankingType	  = ERankingType.eTYPE_NONE;
		m_CurrentDisplayType	  = EDisplayType.eTYPE_NONE;
		m_NextRankingType		  = ERankingType.eTYPE_NONE;
		m_NextDisplayType		  = EDisplayType.eTYPE_NONE;
		m_ChangePageType		  = EChangePageType.eTYPE_NONE;
		
		// Only Loop states start an out animation; a page still playing In or waiting on the
		// network is left to continue.
		switch( m_State )
		{
			case ERankingPageState.eSTATE_TOP_LOOP:
				_ChangeState( ERankingPageState.eSTATE_TOP_OUT );
				break;
			
			case ERankingPageState.eSTATE_RANKING_LOOP:
				_ChangeState( ERankingPageState.eSTATE_RANKING_OUT );
				break;
			
			case ERankingPageState.eSTATE_REWARD_LOOP:
				_ChangeState( ERankingPageState.eSTATE_REWARD_OUT );
				break;
			
			case ERankingPageState.eSTATE_RESULT_LOOP:
				_ChangeState( ERankingPageState.eSTATE_RESULT_OUT );
				break;

			default:
				break;
		}
	}
	
	/*
	 * オブジェクト破棄確認
	 */
	public override bool IsObjectDestroy()
	{
		// Reports true once the base-class page object reference is null.
		return ( m_PageObject == null );
	}

	/*
	 * イン確認
	 */
	public override bool IsPlayIn()
	{
		bool isPlayIn = false;
		
		// Only the four screen In states count; change-page, network and error-dialog states
		// report false.
		if ( m_State == ERankingPageState.eSTATE_TOP_IN ||
			 m_State == ERankingPageState.eSTATE_RANKING_IN ||
		     m_State == ERankingPageState.eSTATE_REWARD_IN ||
		     m_State == ERankingPageState.eSTATE_RESULT_IN )
		{
			isPlayIn = true;
		}

		return isPlayIn;
	}

	/*
	 * アウト確認
	 */
	public override bool IsPlayOut()
	{
		bool isPlayOut = false;
		
		// Only the four screen Out states count as playing out.
		if ( m_State == ERankingPageState.eSTATE_TOP_OUT ||
		     m_State == ERankingPageState.eSTATE_RANKING_OUT ||
		     m_State == ERankingPageState.eSTATE_REWARD_OUT ||
		     m_State == ERankingPageState.eSTATE_RESULT_OUT )
		{
			isPlayOut = true;
		}
		
		return isPlayOut;
	}

	// =============================
	// privateメソッド
	// =============================

	/*
	 * ステートを変更します
	 */
	private void _ChangeState( ERankingPageState state )
	{
		// Exit runs while m_State still names the old state, so an Out state's exit deletes the
		// old page before the new state's init loads its own.
		_ExitState();
		
		m_State = state;
		
		// Init runs after the assignment, so a handler that calls _ChangeState again nests a
		// further exit/init pair.
		_InitState();
	}

	/*
	 * 各ステートの初期化
	 */
	private void _InitState()
	{
		// Zeroing here means m_Time counts from the moment of entry, whichever handler caused the
		// change.
		m_Time = 0.0f;
		
		switch( m_State )
		{
			case ERankingPageState.eSTATE_TOP_IN:				_InitStateTopIn();				break;
			case ERankingPageState.eSTATE_TOP_LOOP:				_InitStateTopLoop();			break;
			case ERankingPageState.eSTATE_TOP_OUT:				_InitStateTopOut();				break;

			case ERankingPageState.eSTATE_RANKING_IN:			_InitStateRankingIn();			break;
			case ERankingPageState.eSTATE_RANKING_LOOP:			_InitStateRankingLoop();		break;
			case ERankingPageState.eSTATE_RANKING_OUT:			_InitStateRankingOut();			break;
				
			case ERankingPageState.eSTATE_REWARD_IN:			_InitStateRewardIn();			break;
			case ERankingPageState.eSTATE_REWARD_LOOP:			_InitStateRewardLoop();			break;
			case ERankingPageState.eSTATE_REWARD_OUT:			_InitStateRewardOut();			break;
			
			case ERankingPageState.eSTATE_RESULT_IN:			_InitStateResultIn();			break;
			case ERankingPageState.eSTATE_RESULT_LOOP:			_InitStateResultLoop();			break;
			case ERankingPageState.eSTATE_RESULT_OUT:			_InitStateResultOut();			break;
				
			case ERankingPageState.eSTATE_CHANGE_PAGE_IN:		_InitStateChangePageIn();		break;
			case ERankingPageState.eSTATE_CHANGE_PAGE_LOOP:		_InitStateChangePageLoop();		break;
			case ERankingPageState.eSTATE_CHANGE_PAGE_OUT:		_InitStateChangePageOut();		break;
			
			case ERankingPageState.eSTATE_NETWORK_WAIT_TOP:		_InitStateNetworkWaitTop();		break;
			case ERankingPageState.eSTATE_NETWORK_WAIT_RANKING:	_InitStateNetworkWaitRanking();	break;
			case ERankingPageState.eSTATE_NETWORK_WAIT_REWARD:	_InitStateNetworkWaitReward();	break;
			case ERankingPageState.eSTATE_NETWORK_WAIT_RESULT:	_InitStateNetworkWaitResult();	break;
			case ERankingPageState.eSTATE_NETWORK_ERROR:		_InitStateNetworkError();		break;
				
			case ERankingPageState.eSTATE_TOP_ERROR_IN:			_InitStateTopErrorIn();			break;
			case ERankingPageState.eSTATE_TOP_ERROR_LOOP:		_InitStateTopErrorLoop();		break;
			case ERankingPageState.eSTATE_TOP_ERROR_OUT:		_InitStateTopErrorOut();		break;
		}
	}
	
	/*
	 * 各ステートの解放
	 */
	private void _ExitState()
	{
		// NONE and NUM match no case, so changing away from them runs no exit code.
		switch( m_State )
		{
			case ERankingPageState.eSTATE_TOP_IN:				_ExitStateTopIn();				break;
			case ERankingPageState.eSTATE_TOP_LOOP:				_ExitStateTopLoop();			break;
			case ERankingPageState.eSTATE_TOP_OUT:				_ExitStateTopOut();				break;

			case ERankingPageState.eSTATE_RANKING_IN:			_ExitStateRankingIn();			break;
			case ERankingPageState.eSTATE_RANKING_LOOP:			_ExitStateRankingLoop();		break;
			case ERankingPageState.eSTATE_RANKING_OUT:			_ExitStateRankingOut();			break;
				
			case ERankingPageState.eSTATE_REWARD_IN:			_ExitStateRewardIn();			break;
			case ERankingPageState.eSTATE_REWARD_LOOP:			_ExitStateRewardLoop();			break;
			case ERankingPageState.eSTATE_REWARD_OUT:			_ExitStateRewardOut();			break;
			
			case ERankingPageState.eSTATE_RESULT_IN:			_ExitStateResultIn();			break;
			case ERankingPageState.eSTATE_RESULT_LOOP:			_ExitStateResultLoop();			break;
			case ERankingPageState.eSTATE_RESULT_OUT:			_ExitStateResultOut();			break;
				
			case ERankingPageState.eSTATE_CHANGE_PAGE_IN:		_ExitStateChangePageIn();		break;
			case ERankingPageState.eSTATE_CHANGE_PAGE_LOOP:		_ExitStateChangePageLoop();		break;
			case ERankingPageState.eSTATE_CHANGE_PAGE_OUT:		_ExitStateChangePageOut();		break;
			
			case ERankingPageState.eSTATE_NETWORK_WAIT_TOP:		_ExitStateNetworkWaitTop();		break;
			case ERankingPageState.eSTATE_NETWORK_WAIT_RANKING:	_ExitStateNetworkWaitRanking();	break;
			case ERankingPageState.eSTATE_NETWORK_WAIT_REWARD:	_ExitStateNetworkWaitReward();	break;
			case ERankingPageState.eSTATE_NETWORK_WAIT_RESULT:	_ExitStateNetworkWaitResult();	break;
			case ERankingPageState.eSTATE_NETWORK_ERROR:		_ExitStateNetworkError();		break;
				
			case ERankingPageState.eSTATE_TOP_ERROR_IN:			_ExitStateTopErrorIn();			break;
			case ERankingPageState.eSTATE_TOP_ERROR_LOOP:		_ExitStateTopErrorLoop();		break;
			case ERankingPageState.eSTATE_TOP_ERROR_OUT:		_ExitStateTopErrorOut();		break;
		}
	}
	
	/*
	 * 各ステートの更新
	 */
	private void _UpdateState()
	{
		// A handler may change state mid-frame; the new state's update first runs on the next
		// frame.
		switch( m_State )
		{
			case ERankingPageState.eSTATE_TOP_IN:				_UpdateStateTopIn();			break;
			case ERankingPageState.eSTATE_TOP_LOOP:				_UpdateStateTopLoop();			break;
			case ERankingPageState.eSTATE_TOP_OUT:				_UpdateStateTopOut();			break;

			case ERankingPageState.eSTATE_RANKING_IN:			_UpdateStateRankingIn();		break;
			case ERankingPageState.eSTATE_RANKING_LOOP:			_UpdateStateRankingLoop();		break;
			case ERankingPageState.eSTATE_RANKING_OUT:			_UpdateStateRankingOut();		break;
				
			case ERankingPageState.eSTATE_REWARD_IN:			_UpdateStateRewardIn();			break;
			case ERankingPageState.eSTATE_REWARD_LOOP:			_UpdateStateRewardLoop();		break;
			case ERankingPageState.eSTATE_REWARD_OUT:			_UpdateStateRewardOut();		break;
			
			case ERankingPageState.eSTATE_RESULT_IN:			_UpdateStateResultIn();			break;
			case ERankingPageState.eSTATE_RESULT_LOOP:			_UpdateStateResultLoop();		break;
			case ERankingPageState.eSTATE_RESULT_OUT:			_UpdateStateResultOut();		break;
				
			case ERankingPageState.eSTATE_CHANGE_PAGE_IN:		_UpdateStateChangePageIn();		break;
			case ERankingPageState.eSTATE_CHANGE_PAGE_LOOP:		_UpdateStateChangePageLoop();	break;
			case ERankingPageState.eSTATE_CHANGE_PAGE_OUT:		_UpdateStateChangePageOut();	break;
			
			case ERankingPageState.eSTATE_NETWORK_WAIT_TOP:		_UpdateStateNetworkWaitTop();	break;
			case ERankingPageState.eSTATE_NETWORK_WAIT_RANKING:	_UpdateStateNetworkWaitRanking(); break;
			case ERankingPageState.eSTATE_NETWORK_WAIT_REWARD:	_UpdateStateNetworkWaitReward(); break;
			case ERankingPageState.eSTATE_NETWORK_WAIT_RESULT:	_UpdateStateNetworkWaitResult(); break;
			case ERankingPageState.eSTATE_NETWORK_ERROR:		_UpdateStateNetworkError();		break;

			case ERankingPageState.eSTATE_TOP_ERROR_IN:			_UpdateStateTopErrorIn();		break;
			case ERankingPageState.eSTATE_TOP_ERROR_LOOP:		_UpdateStateTopErrorLoop();		break;
			case ERankingPageState.eSTATE_TOP_ERROR_OUT:		_UpdateStateTopErrorOut();		break;
		}
		
		// Added after the handler, so a state entered this frame already shows one frame's
		// deltaTime at the next update.
		m_Time += Time.deltaTime;
	}

	// ステート：トップイン
	private void _InitStateTopIn()
	{
		// Loads the top prefab and background, then looks up the scroll panel and its collider by
		// child path.
		LoadPageObject( TOP_OBJECT_NAME );
		LoadBgObject( BG_NAME );

		m_PanelTrans = m_PageObject.transform.FindChild( "scroll_panel" );
		m_ColliderTrans = m_PanelTrans.transform.FindChild( "collider" );
		m_Collider = m_ColliderTrans.GetComponent<BoxCollider>();
		// Saved so the loop can offset the collider against scrolling from this starting point.
		m_BasicPosition = m_Collider.center;
		m_BasicClipRange = _GetClipRange( m_PanelTrans );
		
		// Reads the large banner and resets its state to NONE, so _SetBannerImage shows the
		// default image and starts a texture load.
		BannerData smallBannerData = DataManager.Instance().infoDataManager.largeBannerData;
		smallBannerData.state = BannerData.EBannerState.eSTATE_NONE;
		
		// Fills the page before the in animation starts so it slides in complete.
		_MakeTopPage();
		MenuUtility.SetText( "title/title_label", TextData.GetTextByID( TOP_TITLE ), m_PageObject );
		MenuUtility.SetFooterText( FOOTER_TEXT_TOP );
		PlayAnimation( IN_ANIM_NAME, 0.01f );
	}

	// ステート：トップイン解放
	private void _ExitStateTopIn()
	{
	}

	// ステート：トップイン更新
	private void _UpdateStateTopIn()
	{
		// Waits for the in animation to finish before accepting input.
		if ( !m_PageObject.animation.isPlaying )
		{
			_ChangeState( ERankingPageState.eSTATE_TOP_LOOP );
		}
	}

	// ステート：トップループ
	private void _InitStateTopLoop()
	{
	}
	
	// ステート：トップループ解放
	private void _ExitStateTopLoop()
	{
	}

	// ステート：トップループ更新
	private void _UpdateStateTopLoop()
	{
		// A tap on back_btn or the device back button leaves the ranking menu for the my-page
		// menu; the tap flag is reset in both cases.
		CommonButton backButton = m_PageObject.transform.FindChild( "back_btn" ).GetComponent<CommonButton>();
		if ( backButton.isTap || Utility.PushBackButton() )
		{
			backButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_cancel" );
			MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_MYPAGE );
			return;
		}
		
		// Checks btn_00 to btn_05 in order; only the first tapped button is handled and the method
		// returns after it.
		for ( int i = 0; i < (int)EButtonType.eTYPE_NUM; i++ )
		{
			CommonButton button = m_PageObject.transform.FindChild( "scroll_panel/btn_grid/btn_" + i.ToString( "D2" ) ).GetComponent<CommonButton>();
			if ( button.isTap )
			{
				button.ResetTap();
				SoundCommon.PlaySound( "sound_sys_decide" );

				// Ranking buttons call _ResetRankingPageState so the list opens at the top with no
				// page change pending, which makes the fetch lead to RANKING_IN; reward buttons
				// keep the list settings.
				switch( (EButtonType)i )
				{
					case EButtonType.eTYPE_DAILY_RANKING:
						m_NextRankingType = ERankingType.eTYPE_DAILY;
						_ResetRankingPageState();
						m_NextState = ERankingPageState.eSTATE_NETWORK_WAIT_RANKING;
						break;
					case EButtonType.eTYPE_DAILY_REWARD:
						m_NextRankingType = ERankingType.eTYPE_DAILY;
						m_NextState = ERankingPageState.eSTATE_NETWORK_WAIT_REWARD;
						break;
					case EButtonType.eTYPE_TOTAL_RANKING:
						m_NextRankingType = ERankingType.eTYPE_TOTAL;
						_ResetRankingPageState();
						m_NextState = ERankingPageState.eSTATE_NETWORK_WAIT_RANKING;
						break;
					case EButtonType.eTYPE_TOTAL_REWARD:
						m_NextRankingType = ERankingType.eTYPE_TOTAL;
						m_NextState = ERankingPageState.eSTATE_NETWORK_WAIT_REWARD;
						break;
					case EButtonType.eTYPE_PREV_DAILY:
						m_NextRankingType = ERankingType.eTYPE_PREV_DAILY;
						_ResetRankingPageState();
						m_NextState = ERankingPageState.eSTATE_NETWORK_WAIT_RANKING;
						break;
					// The previous-total button fetches the result page, so the ranking type is
					// cleared rather than sent.
					case EButtonType.eTYPE_PREV_TOTAL:
						m_NextRankingType = ERankingType.eTYPE_NONE;
						m_NextState = ERankingPageState.eSTATE_NETWORK_WAIT_RESULT;
						break;
				}
				
				// If the fetch fails, NETWORK_ERROR sends the page back to TOP_IN, which reloads
				// the top prefab.
				m_ReturnState = ERankingPageState.eSTATE_TOP_IN;
				// The fetch chosen above starts only after the out animation ends and the top page
				// is deleted.
				_ChangeState( ERankingPageState.eSTATE_TOP_OUT );
				return;
			}
		}
		
		// banner_imageをタップした場合、リンク先に遷移する
		CommonButton bannerButton = m_PanelTrans.FindChild( "banner_table/banner_image" ).GetComponent<CommonButton>();
		// The tap is always consumed and GoLinkPage always called; the decide sound plays only
		// when the banner reports it can change page.
		if ( bannerButton.isTap )
		{
			bannerButton.ResetTap();

			if( m_BannerData.IsAbleChangePage() == true )
			{
				SoundCommon.PlaySound( "sound_sys_decide" );
			}

			m_BannerData.GoLinkPage();
			return;
		}

		// Offsets the collider center against the panel's scroll position, converted into the
		// collider's local units by its y scale: base y 45, panel moved up 100, scale 2 gives 45 -
		// 50 = -5.
		float value = m_BasicPosition.y - ( ( float )m_PanelTrans.localPosition.y / ( float )m_ColliderTrans.localScale.y );
		m_Collider.center = new Vector3( m_BasicPosition.x, value, m_BasicPosition.z );

		// Called every frame; _SetBannerImage acts only on NONE and COMPLETE and marks COMPLETE as
		// SHOW, so the loaded texture is applied once.
		BannerData largeBannerData = DataManager.Instance().infoDataManager.largeBannerData;
		_SetBannerImage( largeBannerData, m_BannerImageTrans, true );
	}

	// ステート：トップアウト
	private void _InitStateTopOut()
	{
		// The out animation plays on the page object; the page itself is deleted when this state
		// is left.
		PlayAnimation( OUT_ANIM_NAME, 0.01f );
	}

	// ステート：トップアウト解放
	private void _ExitStateTopOut()
	{
		// Page deletion happens on exit, not init, so the out animation can finish first.
		DeletePageObject();
	}

	// ステート：トップアウト更新
	private void _UpdateStateTopOut()
	{
		// Moves on to whatever the Loop state stored in m_NextState before starting the out
		// animation.
		if( !m_PageObject.animation.isPlaying )
		{
			_ChangeState( m_NextState );
		}
	}
	
	// ステート：リストイン
	private void _InitStateRankingIn()
	{
		// Loads the list prefab; page_top is the part that slides on paging and holds the scroll
		// panel.
		LoadPageObject( LIST_OBJECT_NAME );
		LoadBgObject( BG_NAME );
		
		m_TopTrans = m_PageObject.transform.FindChild( "page_top" );
		m_PanelTrans = m_PageObject.transform.FindChild( "page_top/scroll_panel" );
		m_ColliderTrans = m_PanelTrans.transform.FindChild( "collider" );
		m_Collider = m_ColliderTrans.GetComponent<BoxCollider>();
		m_BasicPosition = m_Collider.center;
		m_BasicClipRange = _GetClipRange( m_PanelTrans );

		// table_00 exists in the prefab; GameLoader clones it under the grid as table_01 to
		// table_19, and each clone is then looked up by that name.
		m_RankingTable = new GameObject[ RANKING_TABLE_NUM ];
		Transform gridTrans = m_PanelTrans.FindChild( "scroll_grid" );
		m_RankingTable[ 0 ] = gridTrans.FindChild( "table_00" ).gameObject;

		for ( int i = 1; i < RANKING_TABLE_NUM; i++ )
		{
			string name = "table_" + i.ToString( "D2" );
			GameLoader.Instance().LoadObject( m_RankingTable[ 0 ], gridTrans, name );
			m_RankingTable[ i ] = gridTrans.FindChild( name ).gameObject;
		}

		// Builds with the Current* values, which the ranking wait copied from Next* just before
		// entering this state.
		_MakeRankingPage( m_CurrentRankingType, m_CurrentDisplayType );

		string titleText = null;

		// Types other than the three listed leave the title null.
		switch( m_CurrentRankingType )
		{
			case ERankingType.eTYPE_DAILY:
				titleText = TextData.GetTextByID( DAILY_RANKING_TITLE );
				MenuUtility.SetFooterText( FOOTER_TEXT_DAILY_RANKING );
				break;
			case ERankingType.eTYPE_TOTAL:
				titleText = TextData.GetTextByID( TOTAL_RANKING_TITLE );
				MenuUtility.SetFooterText( FOOTER_TEXT_TOTAL_RANKING );
				break;
			case ERankingType.eTYPE_PREV_DAILY:
				titleText = TextData.GetTextByID( PREV_DAILY_TITLE );
				MenuUtility.SetFooterText( FOOTER_TEXT_TOTAL_RANKING );
				break;
		}

		MenuUtility.SetText( "title/title_label", titleText, m_PageObject );

		// change_table stays hidden here, in RANKING_LOOP init and on every loop frame.
		m_PageObject.transform.FindChild( "change_table" ).gameObject.SetActive( false );
		
		PlayAnimation( IN_ANIM_NAME, 0.01f );
	}

	// ステート：リストイン解放
	private void _ExitStateRankingIn()
	{
	}

	// ステート：リストイン更新
	private void _UpdateStateRankingIn()
	{
		if ( !m_PageObject.animation.isPlaying )
		{
			_ChangeState( ERankingPageState.eSTATE_RANKING_LOOP );
		}
	}

	// ステート：リストループ
	private void _InitStateRankingLoop()
	{
		m_PageObject.transform.FindChild( "change_table" ).gameObject.SetActive( false );
	}

	// ステート：リストループ解放
	private void _ExitStateRankingLoop()
	{
	}

	// ステート：リストループ更新
	private void _UpdateStateRankingLoop()
	{
		// Back goes through the out animation and a fresh top fetch; if that fetch fails,
		// m_ReturnState makes NETWORK_ERROR reload this list with its current data.
		CommonButton backButton = m_PageObject.transform.FindChild( "back_btn" ).GetComponent<CommonButton>();
		if ( backButton.isTap || Utility.PushBackButton() )
		{
			backButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_cancel" );
			m_NextState = ERankingPageState.eSTATE_NETWORK_WAIT_TOP;
			m_ReturnState = ERankingPageState.eSTATE_RANKING_IN;
			_ChangeState( ERankingPageState.eSTATE_RANKING_OUT );
			return;
		}
		
		m_PageObject.transform.FindChild( "change_table" ).gameObject.SetActive( false );
		
		CommonButton searchButton = m_PageObject.transform.FindChild( "search_table/search_btn" ).GetComponent<CommonButton>();
		if ( searchButton.isTap )
		{
			searchButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide" );
			// Stores RANKING_LOOP as the destination after the slide, since the search keeps this
			// page object instead of leaving it.
			m_NextState = m_State;
			// Sets a forward page change and offset PREV 0 so the reply slides the list rather
			// than reloading it; the ranking and display types are left as they are.
			_SetSearchParam();

			// On failure NETWORK_ERROR returns straight to RANKING_LOOP with the page and Current*
			// values untouched.
			m_ReturnState = ERankingPageState.eSTATE_RANKING_LOOP;
			// Goes to the wait state without an out animation, so the list stays on screen during
			// the request.
			_ChangeState( ERankingPageState.eSTATE_NETWORK_WAIT_RANKING );
			return;
		}
		
		CommonButton prevButton = m_PageObject.transform.FindChild( "prev_btn" ).GetComponent<CommonButton>();
		if ( prevButton.isTap )
		{
			// The tap is consumed even when paging back is refused; sound and request happen only
			// when the edge allows it.
			prevButton.ResetTap();

			// Turns the current offset into the neighbouring one (see _ChangePage) before
			// requesting that page.
			if( _IsAbleChangePage( EChangePageType.eTYPE_GO_PREV ) )
			{
				SoundCommon.PlaySound( "sound_sys_decide" );
				_ChangePage( EChangePageType.eTYPE_GO_PREV );
				m_NextState = m_State;
				m_ReturnState = ERankingPageState.eSTATE_RANKING_LOOP;
				_ChangeState( ERankingPageState.eSTATE_NETWORK_WAIT_RANKING );
				return;
			}
		}
		
		CommonButton nextButton = m_PageObject.transform.FindChild( "next_btn" ).GetComponent<CommonButton>();
		if ( nextButton.isTap )
		{
			nextButton.ResetTap();

			// Refused when the edge is END or ONLY, matching the hidden next button.
			if( _IsAbleChangePage( EChangePageType.eTYPE_GO_NEXT ) )
			{
				SoundCommon.PlaySound( "sound_sys_decide" );
				_ChangePage( EChangePageType.eTYPE_GO_NEXT );
				m_NextState = m_State;
				m_ReturnState = ERankingPageState.eSTATE_RANKING_LOOP;
				_ChangeState( ERankingPageState.eSTATE_NETWORK_WAIT_RANKING );
				return;
			}
		}

		// Same collider offset as on the top page, recomputed every frame while scrolling.
		float value = m_BasicPosition.y - ( ( float )m_PanelTrans.localPosition.y / ( float )m_ColliderTrans.localScale.y );
		m_Collider.center = new Vector3( m_BasicPosition.x, value, m_BasicPosition.z );
	}

	// ステート：リストアウト
	private void _InitStateRankingOut()
	{
		// Out animation for the list page; the page object is deleted on exit.
		PlayAnimation( OUT_ANIM_NAME, 0.01f );
	}
	
	// ステート：リストアウト解放
	private void _ExitStateRankingOut()
	{
		DeletePageObject();
	}
	
	// ステート：リストアウト更新
	private void _UpdateStateRankingOut()
	{
		// Enters the stored destination, here always the top fetch.
		if( !m_PageObject.animation.isPlaying )
		{
			_ChangeState( m_NextState );
		}
	}

	// ステート：レスポンスポインツイン
	private void _InitStateRewardIn()
	{
		// Loads the reward prefab and looks up the same page_top, scroll panel and collider paths
		// as the list page.
		LoadPageObject( REWARD_OBJECT_NAME );
		LoadBgObject( BG_NAME );

		m_TopTrans = m_PageObject.transform.FindChild( "page_top" );
		m_PanelTrans = m_PageObject.transform.FindChild( "page_top/scroll_panel" );
		m_ColliderTrans = m_PanelTrans.transform.FindChild( "collider" );
		m_Collider = m_ColliderTrans.GetComponent<BoxCollider>();
		m_BasicPosition = m_Collider.center;
		m_BasicClipRange = _GetClipRange( m_PanelTrans );
		
		// Resets the small banner so the reward page starts from the default image and triggers a
		// load.
		BannerData smallBannerData = DataManager.Instance().infoDataManager.smallBannerData;
		smallBannerData.state = BannerData.EBannerState.eSTATE_NONE;
		
		// Uses m_CurrentRankingType, which the reward wait set from m_NextRankingType on success.
		_MakeRewardPage( m_CurrentRankingType );
		
		string titleText = null;
		
		// Only DAILY and TOTAL get a title and footer; other types leave the title null.
		switch( m_CurrentRankingType )
		{
			case ERankingType.eTYPE_DAILY:
				titleText = TextData.GetTextByID( DAILY_REWARD_TITLE );
				MenuUtility.SetFooterText( FOOTER_TEXT_DAILY_REWARD );
				break;
			case ERankingType.eTYPE_TOTAL:
				titleText = TextData.GetTextByID( TOTAL_REWARD_TITLE );
				MenuUtility.SetFooterText( FOOTER_TEXT_TOTAL_REWARD );
				break;
		}

		MenuUtility.SetText( "title/title_label", titleText, m_PageObject );

		PlayAnimation( IN_ANIM_NAME, 0.01f );
	}
	
	// ステート：レスポンスポインツイン解放
	private void _ExitStateRewardIn()
	{
	}
	
	// ステート：レスポンスポインツイン更新
	private void _UpdateStateRewardIn()
	{
		if ( !m_PageObject.animation.isPlaying )
		{
			_ChangeState( ERankingPageState.eSTATE_REWARD_LOOP );
		}
	}
	
	// ステート：レスポンスポインツループ
	private void _InitStateRewardLoop()
	{
		// Keeps change_table hidden when the loop starts.
		m_PageObject.transform.FindChild( "change_table" ).gameObject.SetActive( false );
	}
	
	// ステート：レスポンスポインツループ解放
	private void _ExitStateRewardLoop()
	{
	}
	
	// ステート：レスポンスポインツループ更新
	private void _UpdateStateRewardLoop()
	{
		// Back fetches the top data again; a failed fetch rebuilds this reward page through
		// REWARD_IN.
		CommonButton backButton = m_PageObject.transform.FindChild( "back_btn" ).GetComponent<CommonButton>();
		if ( backButton.isTap || Utility.PushBackButton() )
		{
			backButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_cancel" );
			m_NextState = ERankingPageState.eSTATE_NETWORK_WAIT_TOP;
			m_ReturnState = ERankingPageState.eSTATE_REWARD_IN;
			_ChangeState( ERankingPageState.eSTATE_REWARD_OUT );
			return;
		}
		
		// banner_imageをタップした場合、リンク先に遷移する
		CommonButton bannerButton = m_PanelTrans.FindChild( "banner_table/banner_image" ).GetComponent<CommonButton>();
		// Same banner handling as the top page: always consumed, always followed, sound only when
		// the banner can change page.
		if ( bannerButton.isTap )
		{
			bannerButton.ResetTap();

			if( m_BannerData.IsAbleChangePage() == true )
			{
				SoundCommon.PlaySound( "sound_sys_decide" );
			}

			m_BannerData.GoLinkPage();
			return;
		}

		m_PageObject.transform.FindChild( "change_table" ).gameObject.SetActive( false );

		// Collider follows scrolling as on the other pages.
		float value = m_BasicPosition.y - ( ( float )m_PanelTrans.localPosition.y / ( float )m_ColliderTrans.localScale.y );
		m_Collider.center = new Vector3( m_BasicPosition.x, value, m_BasicPosition.z );
		
		// The reward page refreshes the small banner, not the large one.
		BannerData smallBannerData = DataManager.Instance().infoDataManager.smallBannerData;
		_SetBannerImage( smallBannerData, m_BannerImageTrans, false );
	}
	
	// ステート：レスポンスポインツアウト
	private void _InitStateRewardOut()
	{
		// Out animation for the reward page; the page is deleted on exit.
		PlayAnimation( OUT_ANIM_NAME, 0.01f );
	}
	
	// ステート：レスポンスポインツアウト解放
	private void _ExitStateRewardOut()
	{
		DeletePageObject();
	}
	
	// ステート：レスポンスポインツアウト更新
	private void _UpdateStateRewardOut()
	{
		if( !m_PageObject.animation.isPlaying )
		{
			_ChangeState( m_NextState );
		}
	}

	// ステート：リザルトイン
	private void _InitStateResultIn()
	{
		// Loads the result prefab; like the top page it has no page_top, so m_TopTrans is not
		// updated here.
		LoadPageObject( RESULT_OBJECT_NAME );
		LoadBgObject( BG_NAME );
		
		m_PanelTrans = m_PageObject.transform.FindChild( "scroll_panel" );
		m_ColliderTrans = m_PanelTrans.transform.FindChild( "collider" );
		m_Collider = m_ColliderTrans.GetComponent<BoxCollider>();
		m_BasicPosition = m_Collider.center;
		m_BasicClipRange = _GetClipRange( m_PanelTrans );
		
		// Resets the large banner's state so the result page starts from the default image.
		BannerData smallBannerData = DataManager.Instance().infoDataManager.largeBannerData;
		smallBannerData.state = BannerData.EBannerState.eSTATE_NONE;
		
		// Fills the page from the rank numbers and messages set through the properties.
		_MakeResultPage();
		MenuUtility.SetText( "title/title_label", TextData.GetTextByID( PREV_TOTAL_TITLE ), m_PageObject );
		MenuUtility.SetFooterText( FOOTER_TEXT_TOTAL_RANKING );
		PlayAnimation( IN_ANIM_NAME, 0.01f );
	}
	
	// ステート：リザルトイン解放
	private void _ExitStateResultIn()
	{
	}
	
	// ステート：リザルトイン更新
	private void _UpdateStateResultIn()
	{
		if ( !m_PageObject.animation.isPlaying )
		{
			_ChangeState( ERankingPageState.eSTATE_RESULT_LOOP );
		}
	}
	
	// ステート：リザルトループ
	private void _InitStateResultLoop()
	{
	}
	
	// ステート：リザルトループ解放
	private void _ExitStateResultLoop()
	{
	}
	
	// ステート：リザルトループ更新
	private void _UpdateStateResultLoop()
	{
		// Back fetches the top data; a failed fetch rebuilds this result page through RESULT_IN.
		CommonButton backButton = m_PageObject.transform.FindChild( "back_btn" ).GetComponent<CommonButton>();
		if ( backButton.isTap || Utility.PushBackButton() )
		{
			backButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_cancel" );
			m_NextState = ERankingPageState.eSTATE_NETWORK_WAIT_TOP;
			m_ReturnState = ERankingPageState.eSTATE_RESULT_IN;
			// Leaves through the REWARD_OUT state, whose handlers play the same out animation,
			// delete the page on exit and move to m_NextState just as RESULT_OUT does.
			_ChangeState( ERankingPageState.eSTATE_REWARD_OUT );
			return;
		}
		
		// banner_imageをタップした場合、リンク先に遷移する
		CommonButton bannerButton = m_PanelTrans.FindChild( "banner_table/banner_image" ).GetComponent<CommonButton>();
		// Same banner tap handling as the other pages.
		if ( bannerButton.isTap )
		{
			bannerButton.ResetTap();

			if( m_BannerData.IsAbleChangePage() == true )
			{
				SoundCommon.PlaySound( "sound_sys_decide" );
			}

			m_BannerData.GoLinkPage();
			return;
		}

		float value = m_BasicPosition.y - ( ( float )m_PanelTrans.localPosition.y / ( float )m_ColliderTrans.localScale.y );
		m_Collider.center = new Vector3( m_BasicPosition.x, value, m_BasicPosition.z );
		
		// The result page refreshes the large banner each frame.
		BannerData largeBannerData = DataManager.Instance().infoDataManager.largeBannerData;
		_SetBannerImage( largeBannerData, m_BannerImageTrans, true );
	}
	
	// ステート：リザルトアウト
	private void _InitStateResultOut()
	{
		// Out animation for the result page.
		PlayAnimation( OUT_ANIM_NAME, 0.01f );
	}
	
	// ステート：リザルトアウト解放
	private void _ExitStateResultOut()
	{
		DeletePageObject();
	}
	
	// ステート：リザルトアウト更新
	private void _UpdateStateResultOut()
	{
		if( !m_PageObject.animation.isPlaying )
		{
			_ChangeState( m_NextState );
		}
	}

	// ステート：チェンジページイン
	private void _InitStateChangePageIn()
	{
		// Forward moves and display changes slide page_top to the left; only GO_PREV slides it
		// right.
		if ( m_ChangePageType != EChangePageType.eTYPE_GO_PREV )
		{
			m_TopTrans.gameObject.animation.Play( TO_LEFT_ANIM_NAME );
		}
		else
		{
			m_TopTrans.gameObject.animation.Play( TO_RIGHT_ANIM_NAME );
		}
		
		// For a display change the search table also leaves, but only when moving into the friend
		// view with friend ranking enabled.
		if ( m_ChangePageType == EChangePageType.eTYPE_CHANGE_DISPLAY )
		{
			if ( m_CurrentDisplayType == EDisplayType.eTYPE_FRIEND && m_IsAbleFriendRanking )
			{
				Transform searchTableTrans = m_PageObject.transform.FindChild( "search_table" );
				searchTableTrans.gameObject.animation.Play( TO_LEFT_ANIM_NAME );
			}
		}
	}
	
	// ステート：チェンジページイン解放
	private void _ExitStateChangePageIn()
	{
	}
	
	// ステート：チェンジページイン更新
	private void _UpdateStateChangePageIn()
	{
		// Waits only on page_top's animation; the search table's slide is not awaited.
		if ( !m_TopTrans.gameObject.animation.isPlaying )
		{
			_ChangeState( ERankingPageState.eSTATE_CHANGE_PAGE_LOOP );
		}
	}
	
	// ステート：チェンジページループ
	private void _InitStateChangePageLoop()
	{
	}
	
	// ステート：チェンジページループ解放
	private void _ExitStateChangePageLoop()
	{
	}
	
	// ステート：チェンジページループ更新
	private void _UpdateStateChangePageLoop()
	{
		// Runs once while the list is off screen: scrolls back to the top, restores the clip range
		// and zeroes the scroll bar before rebuilding.
		_SetPanelParam( m_PanelTrans, new Vector3( 0.0f, 0.0f, 0.0f ), m_BasicClipRange );
		UIScrollBar scrollBar = m_PageObject.transform.FindChild( "page_top/scroll_bar" ).GetComponent<UIScrollBar>();
		scrollBar.scrollValue = 0.0f;

		// Rebuilds whichever page the pending destination belongs to; other destinations rebuild
		// nothing.
		switch( m_NextState )
		{
			case ERankingPageState.eSTATE_RANKING_LOOP:	_MakeRankingPage( m_CurrentRankingType, m_CurrentDisplayType );	break;
			case ERankingPageState.eSTATE_REWARD_LOOP:	_MakeRewardPage( m_CurrentRankingType );						break;
		}

		// Toggling page_top off and on makes Unity run the OnDisable and OnEnable of its
		// components.
		m_TopTrans.gameObject.SetActive( false );
		m_TopTrans.gameObject.SetActive( true );

		// Hides rows past the new data count; with 7 entries rows 7 to 19 end inactive.
		if ( m_NextState == ERankingPageState.eSTATE_RANKING_LOOP )
		{
			for ( int i = 0; i < RANKING_TABLE_NUM; i++ )
			{
				if ( m_RankingParam.Count <= i )
				{
					m_RankingTable[ i ].SetActive( false );
				}
			}
		}

		// Moves straight on to the slide-in in the same frame.
		_ChangeState( ERankingPageState.eSTATE_CHANGE_PAGE_OUT );
	}
	
	// ステート：チェンジページアウト
	private void _InitStateChangePageOut()
	{
		// Enters from the side opposite the exit: content that left to the left comes back from
		// the right.
		if ( m_ChangePageType != EChangePageType.eTYPE_GO_PREV )
		{
			m_TopTrans.gameObject.animation.Play( FROM_RIGHT_ANIM_NAME );
		}
		else
		{
			m_TopTrans.gameObject.animation.Play( FROM_LEFT_ANIM_NAME );
		}
		
		if ( m_ChangePageType == EChangePageType.eTYPE_CHANGE_DISPLAY )
		{
			// The search table slides back in only when the new view is TOP and friend ranking is
			// enabled.
			if ( m_CurrentDisplayType == EDisplayType.eTYPE_TOP && m_IsAbleFriendRanking )
			{
				Transform searchTableTrans = m_PageObject.transform.FindChild( "search_table" );
				searchTableTrans.gameObject.animation.Play( FROM_RIGHT_ANIM_NAME );
			}
		}
	}
	
	// ステート：チェンジページアウト解放
	private void _ExitStateChangePageOut()
	{
		// _UpdateStateChangePageOut passes m_NextState by value before this exit runs, so the
		// destination is still entered and only the stored copy is cleared.
		m_NextState = ERankingPageState.eSTATE_NONE;
	}
	
	// ステート：チェンジページアウト更新
	private void _UpdateStateChangePageOut()
	{
		// After the slide-in, enters the stored destination, usually RANKING_LOOP.
		if( !m_TopTrans.gameObject.animation.isPlaying )
		{
			_ChangeState( m_NextState );
		}
	}

	// ステート：ネットワーク待機（トップ用）
	private void _InitStateNetworkWaitTop()
	{
		// Sends the top request; the reply is read in the update handler.
		AppNetworkManager.Instance().RequestXmlRankingTop();
	}
	
	// ステート：ネットワーク待機解放（トップ用）
	private void _ExitStateNetworkWaitTop()
	{
	}
	
	// ステート：ネットワーク待機更新（トップ用）
	private void _UpdateStateNetworkWaitTop()
	{
		// 通信結果待ち
		if ( AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_RANKING_TOP ) )
		{
			// Reacts only once the network manager reports the top call type, then to its OK or NG
			// flag; ResetValue is called first in either case.
			if ( AppNetworkManager.Instance().nextSequenceOK )
			{
				AppNetworkManager.Instance().ResetValue();
				// Cleared on success so a later top failure with no sub page to return to leaves
				// the menu instead of retrying.
				m_ReturnState = ERankingPageState.eSTATE_NONE;

				// Both ids at 0 means there is nothing to show, so an error dialog opens instead
				// of the top page.
				if ( m_CurrentRankingID == 0 && m_PrevRankingID == 0 )
				{
					_ChangeState( ERankingPageState.eSTATE_TOP_ERROR_IN );
				}
				else
				{
					_ChangeState( ERankingPageState.eSTATE_TOP_IN );
				}
			}
			else if ( AppNetworkManager.Instance().nextSequenceNG )
			{
				AppNetworkManager.Instance().ResetValue();

				// A return state exists only when the top fetch followed a sub page; NETWORK_ERROR
				// then reloads that sub page.
				if ( m_ReturnState != ERankingPageState.eSTATE_NONE )
				{
					_ChangeState( ERankingPageState.eSTATE_NETWORK_ERROR );
				}
				else
				{
					// With no return state (the first fetch after PlayIn) the menu manager goes
					// back to its previous state.
					MenuManager.Instance().RequestNextState( MenuManager.Instance().oldState );
				}
			}
		}
	}

	// ステート：ネットワーク待機（リスト用）
	private void _InitStateNetworkWaitRanking()
	{
		// 通信
		if ( m_CurrentRankingID > 0 )
		{
			// Uses the current ranking id when one is running, otherwise the previous one; all
			// Next* values and the search number go out as ints.
			AppNetworkManager.Instance().RequestXmlRankingGet( m_CurrentRankingID,
		                                                   	   (int)m_NextRankingType,
		                                                   	   (int)m_NextDisplayType,
		                                                   	   (int)m_NextOffsetType,
		                                                   	   m_NextOffsetNum,
															   m_SearchNum );
		}
		else
		{
			AppNetworkManager.Instance().RequestXmlRankingGet( m_PrevRankingID,
		                                                   	   (int)m_NextRankingType,
		                                                   	   (int)m_NextDisplayType,
		                                                   	   (int)m_NextOffsetType,
		                                                   	   m_NextOffsetNum,
															   m_SearchNum );
		}
	}
	
	// ステート：ネットワーク待機解放（リスト用）
	private void _ExitStateNetworkWaitRanking()
	{
	}
	
	// ステート：ネットワーク待機更新（リスト用）
	private void _UpdateStateNetworkWaitRanking()
	{
		// 通信結果待ち
		if ( AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_RANKING_GET ) )
		{
			// On success the requested values become current, so the page built next reflects what
			// was actually fetched.
			if ( AppNetworkManager.Instance().nextSequenceOK )
			{
				AppNetworkManager.Instance().ResetValue();
				m_ReturnState = ERankingPageState.eSTATE_NONE;
				m_CurrentRankingType = m_NextRankingType;
				m_CurrentDisplayType = m_NextDisplayType;
				m_CurrentOffsetType = m_NextOffsetType;
				m_CurrentOffsetNum = m_NextOffsetNum;
				
				// A pending page change means the list page is still loaded (paging or search), so
				// it is slid and refilled; otherwise it was deleted on the way here and is loaded
				// afresh.
				if ( m_ChangePageType != EChangePageType.eTYPE_NONE )
				{
					_ChangeState( ERankingPageState.eSTATE_CHANGE_PAGE_IN );
				}
				else
				{
					_ChangeState( ERankingPageState.eSTATE_RANKING_IN );
				}
			} 
			else if ( AppNetworkManager.Instance().nextSequenceNG )
			{
				AppNetworkManager.Instance().ResetValue();
				// NETWORK_ERROR forwards to m_ReturnState set by the caller, e.g. RANKING_LOOP for
				// paging or TOP_IN from the top page.
				_ChangeState( ERankingPageState.eSTATE_NETWORK_ERROR );
			}
		}
	}

	// ステート：ネットワーク待機（報酬用）
	private void _InitStateNetworkWaitReward()
	{
		// 通信
		if ( m_CurrentRankingID > 0 )
		{
			// The reward request carries only the ranking id and type; the id is chosen as for the
			// ranking request.
			AppNetworkManager.Instance().RequestXmlRankingReward( m_CurrentRankingID,
		                                                   	 	  (int)m_NextRankingType );
		}
		else
		{
			AppNetworkManager.Instance().RequestXmlRankingReward( m_PrevRankingID,
		                                                   	 	  (int)m_NextRankingType );
		}
	}
	
	// ステート：ネットワーク待機解放（報酬用）
	private void _ExitStateNetworkWaitReward()
	{
	}
	
	// ステート：ネットワーク待機更新（報酬用）
	private void _UpdateStateNetworkWaitReward()
	{
		// 通信結果待ち
		if ( AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_RANKING_REWARD ) )
		{
			if ( AppNetworkManager.Instance().nextSequenceOK )
			{
				AppNetworkManager.Instance().ResetValue();
				m_ReturnState = ERankingPageState.eSTATE_NONE;
				// Only the ranking type is copied on success; the display and offset settings are
				// not touched.
				m_CurrentRankingType = m_NextRankingType;
				_ChangeState( ERankingPageState.eSTATE_REWARD_IN );
			} 
			else if ( AppNetworkManager.Instance().nextSequenceNG )
			{
				// Failure goes through NETWORK_ERROR to the stored return state.
				AppNetworkManager.Instance().ResetValue();
				_ChangeState( ERankingPageState.eSTATE_NETWORK_ERROR );
			}
		}
	}
	
	// ステート：ネットワーク待機（リザルト用）
	private void _InitStateNetworkWaitResult()
	{
		// 通信
		AppNetworkManager.Instance().RequestXmlRankingPrevResult( m_PrevRankingID );
	}

	// ステート：ネットワーク待機解放（リザルト用）
	private void _ExitStateNetworkWaitResult()
	{
	}
	
	// ステート：ネットワーク待機更新（リザルト用）
	private void _UpdateStateNetworkWaitResult()
	{
		// 通信結果待ち
		if ( AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_RANKING_PREV_RESULT ) )
		{
			// On success the result page is loaded next.
			if ( AppNetworkManager.Instance().nextSequenceOK )
			{
				AppNetworkManager.Instance().ResetValue();
				m_ReturnState = ERankingPageState.eSTATE_NONE;
				_ChangeState( ERankingPageState.eSTATE_RESULT_IN );
			} 
			else if ( AppNetworkManager.Instance().nextSequenceNG )
			{
				AppNetworkManager.Instance().ResetValue();

				// Failure here skips NETWORK_ERROR and loads the top page directly, using the data
				// from the last top fetch.
				_ChangeState( ERankingPageState.eSTATE_TOP_IN );
			}
		}
	}
	
	// ステート：ネットワークエラー
	private void _InitStateNetworkError()
	{
	}
	
	// ステート：ネットワークエラー解放
	private void _ExitStateNetworkError()
	{
		// Cleared when leaving so the return state cannot be reused by a later error.
		m_ReturnState = ERankingPageState.eSTATE_NONE;
	}
	
	// ステート：ネットワークエラー更新
	private void _UpdateStateNetworkError()
	{
		// The argument is read before _ChangeState runs the exit above, so the stored value is
		// still the one entered.
		_ChangeState( m_ReturnState );
	}
	
	// ステート：トップエラーイン
	private void _InitStateTopErrorIn()
	{
		// Opens the shared dialog with the top-error text and keeps it in the base-class dialog
		// field for the following states.
		m_DialogObject = MenuUtility.OpenDialog( "common/common_dialog", string.Empty, TextData.GetTextByID( TEXT_ID_TOP_ERROR ), string.Empty );
	}
	
	// ステート：トップエラーイン解放
	private void _ExitStateTopErrorIn()
	{
	}
	
	// ステート：トップエラーイン更新
	private void _UpdateStateTopErrorIn()
	{
		// Waits for the dialog's open animation before watching its button.
		if ( !m_DialogObject.animation.isPlaying )
		{
			_ChangeState( ERankingPageState.eSTATE_TOP_ERROR_LOOP );
		}
	}
	
	// ステート：トップエラールーブ
	private void _InitStateTopErrorLoop()
	{
	}
	
	// ステート：トップエラールーブ解放
	private void _ExitStateTopErrorLoop()
	{
	}
	
	// ステート：トップエラールーブ更新
	private void _UpdateStateTopErrorLoop()
	{
		// Guards against the dialog field being null before looking up ok_btn.
		if ( m_DialogObject != null )
		{
			CommonButton okButton = m_DialogObject.transform.FindChild( "ok_btn" ).GetComponent<CommonButton>();

			if ( okButton.isTap )
			{
				okButton.ResetTap();
				_ChangeState( ERankingPageState.eSTATE_TOP_ERROR_OUT );
				return;
			}
		}
	}
	
	// ステート：トップエラーアウト
	private void _InitStateTopErrorOut()
	{
		// Starts closing the dialog; the update below waits for that.
		MenuUtility.CloseDialog( m_DialogObject );
	}
	
	// ステート：トップエラーアウト解放
	private void _ExitStateTopErrorOut()
	{
	}
	
	// ステート：トップエラーアウト更新
	private void _UpdateStateTopErrorOut()
	{
		// Moves on when the dialog is gone or its close animation has stopped, returning the menu
		// to its previous state.
		if ( m_DialogObject == null || !m_DialogObject.animation.isPlaying )
		{
			MenuManager.Instance().RequestNextState( MenuManager.Instance().oldState );
		}
	}

	// トップページ作成
	private void _MakeTopPage()
	{
		// Builds the top page and tracks a running y so tables stack without gaps when parts are
		// hidden.
		int tablePositionY = BUTTON_TABLE_POSITION_Y;
		
		BannerData smallBannerData = DataManager.Instance().infoDataManager.largeBannerData;
		// Stores the banner transform for the per-frame refresh in the loop states and shows the
		// default image at once.
		m_BannerImageTrans = m_PanelTrans.FindChild( "banner_table/banner_image" );
		smallBannerData.state = BannerData.EBannerState.eSTATE_NONE;
		_SetBannerImage( smallBannerData, m_BannerImageTrans, true );
		
		// With a running ranking the navigator and rank tables are hidden; without one they show
		// the closed message and total rank, pushing everything below down 256.
		if ( m_CurrentRankingID != 0 )
		{
			MenuUtility.SetActive( "scroll_panel/cat_table", false, m_PageObject );
			MenuUtility.SetActive( "scroll_panel/rank_table", false, m_PageObject );
		}
		else
		{
			// ナビゲーター
			m_NavigatorMessage = TextData.GetTextByID( NAVIGATOR_TOP_CLOSE_TEXT );
			MenuUtility.SetText( "scroll_panel/cat_table/text", m_NavigatorMessage, m_PageObject );

			// あなたの順位
			string rank = " - ";
			
			// A rank of 0 or less, including the initial -1, stays " - " before the rank text is
			// appended.
			if ( m_TotalRankNum > 0 )
			{
				rank = m_TotalRankNum.ToString();
			}
			
			rank += TextData.GetTextByID( RANK_TEXT );	// 「位」
			MenuUtility.SetText( "scroll_panel/rank_table/text", rank, m_PageObject );
			// Worked case with no current ranking: the grid sits at -90 - 256 = -346.
			tablePositionY -= RANKING_TABLE_HEIGHT;
		}

		Transform buttonTable = m_PanelTrans.FindChild( "btn_grid" );
		buttonTable.localPosition = new Vector3( TABLE_OBJECT_POSITION_X, tablePositionY, 0 );
		// Moves past the button grid; the hide rules below then win back space for missing
		// buttons.
		tablePositionY -= BUTTON_TABLE_HEIGHT;

		// Both previous buttons need a current ranking; previous-daily also needs the flag,
		// previous-total a nonzero previous id.
		bool isHidePrevDailyButton = ( !m_IsExistPrevDailyRanking || m_CurrentRankingID == 0 );
		bool isHidePrevTotalButton = ( m_PrevRankingID == 0 || m_CurrentRankingID == 0 );

		// Hiding btn_04 moves btn_05 up one button height (94) so no gap is left, and gives the
		// running y that height back.
		if ( isHidePrevDailyButton )
		{
			MenuUtility.SetActive( "btn_04", false, buttonTable.gameObject );
			tablePositionY += BUTTON_HEIGHT;
			Transform trans = buttonTable.FindChild( "btn_05" );
			Vector3 pos = trans.localPosition;
			trans.localPosition = new Vector3( pos.x, pos.y + BUTTON_HEIGHT, pos.z );
		}

		// Sets btn_04's visibility for both outcomes, showing it again when it is not hidden.
		MenuUtility.SetActive( "btn_04", !isHidePrevDailyButton, buttonTable.gameObject );

		if ( isHidePrevTotalButton )
		{
			MenuUtility.SetActive( "btn_05", false, buttonTable.gameObject );
			tablePositionY += BUTTON_HEIGHT;
		}

		// With both hidden an extra 22 is recovered: in the no-ranking case -996 + 94 + 94 + 22 =
		// -786 for the alert table.
		if ( isHidePrevDailyButton && isHidePrevTotalButton )
		{
			tablePositionY += SPACE_HEIGHT;
		}

		// ボタンタイトル
		MenuUtility.SetText( "btn_00/Label", TextData.GetTextByID( DAILY_RANKING_BUTTON ), buttonTable.gameObject );
		// Labels for btn_01, btn_03 and btn_05 are set here; the others keep the text they already
		// carry.
		MenuUtility.SetText( "btn_01/Label", TextData.GetTextByID( DAILY_REWARD_BUTTON ), buttonTable.gameObject );
		MenuUtility.SetText( "btn_03/Label", TextData.GetTextByID( TOTAL_REWARD_BUTTON ), buttonTable.gameObject );
		MenuUtility.SetText( "btn_05/Label", TextData.GetTextByID( PREV_TOTAL_BUTTON ), buttonTable.gameObject );
		
		// 注意テキスト
		if ( m_CurrentRankingID == 0 )
		{
			// Without a running ranking the fixed alert text replaces whatever was set through
			// alertMessage.
			m_AlertMessage = TextData.GetTextByID( ALERT_MESSAGE_TEXT );
		}
		
		MenuUtility.SetText( "scroll_panel/alert_table/text", m_AlertMessage, m_PageObject );
		Transform alertTableTrans = m_PanelTrans.FindChild( "alert_table" );
		// The alert table goes wherever the running y ended after the buttons.
		alertTableTrans.localPosition = new Vector3( TABLE_OBJECT_POSITION_X, tablePositionY, 0 );
		
		int alertLineNum = MenuUtility.GetLineNum( "alert_table/text" );
		
		// Tables fit three lines as laid out; only longer text stretches the table.
		if ( alertLineNum > LINE_LOWER_LIMIT )
		{
			_UpdateTableHeight( alertTableTrans.gameObject, alertLineNum );
		}
	}
	
	// ランキングページ作成
	private void _MakeRankingPage( ERankingType rankingType, EDisplayType displayType )
	{
		// リセット
		m_TopTrans.gameObject.SetActive( false );
		// Toggling page_top off and on resets its components through OnDisable and OnEnable before
		// it is refilled.
		m_TopTrans.gameObject.SetActive( true );
		
		Transform scrollBarTrans = m_TopTrans.FindChild( "scroll_bar" );
		Transform searchTableTrans = m_PageObject.transform.FindChild( "search_table" );
		
		// Non-friend views get a shorter clip (470 high at y 45) with a smaller scroll bar; the
		// friend view gets 550 at y 5 and a taller bar.
		if ( displayType != EDisplayType.eTYPE_FRIEND )
		{
			// 表示系
			m_Collider.center = new Vector3( 0.0f, 45.0f, 0.0f );
			m_BasicClipRange = new Vector4( 0.0f, 45.0f, 640.0f, 470.0f );
			scrollBarTrans.localScale = new Vector3( 1.0f, 0.95f, 1.0f );
			searchTableTrans.gameObject.SetActive( true );
		}
		else
		{
			// 表示系
			m_Collider.center = new Vector3( 0.0f, 5.0f, 0.0f );
			m_BasicClipRange = new Vector4( 0.0f, 5.0f, 640.0f, 550.0f );
			scrollBarTrans.localScale = new Vector3( 1.0f, 1.1f, 1.0f );
			searchTableTrans.gameObject.SetActive( false );
		}

		// 検索
		searchTableTrans.gameObject.SetActive( false );

		// リセット
		float value = m_BasicPosition.y - ( ( float )m_PanelTrans.localPosition.y / ( float )m_ColliderTrans.localScale.y );
		// The center set in the branch above is replaced here by the scroll-follow value from
		// m_BasicPosition.
		m_Collider.center = new Vector3( m_BasicPosition.x, value, m_BasicPosition.z );
		// Scrolls back to the origin with the layout's clip range, which stays in m_BasicClipRange
		// for later resets.
		_SetPanelParam( m_PanelTrans, new Vector3( 0.0f, 0.0f, 0.0f ), m_BasicClipRange );

		// 表示タイプ
		switch ( displayType )
		{
			// Display-type caption; change_table itself is kept hidden by the ranking states.
			case EDisplayType.eTYPE_TOP:	MenuUtility.SetText( "change_table/text", TextData.GetTextByID( DISPLAY_TYPE_TOP ), m_PageObject );		break;
			case EDisplayType.eTYPE_OWN:	MenuUtility.SetText( "change_table/text", TextData.GetTextByID( DISPLAY_TYPE_OWN ), m_PageObject );		break;
			case EDisplayType.eTYPE_FRIEND:	MenuUtility.SetText( "change_table/text", TextData.GetTextByID( DISPLAY_TYPE_FRIEND ), m_PageObject );	break;
		}
		
		// 開催期間
		string period = _GetPeriodText( m_PeriodStart, m_PeriodEnd );
		// _GetPeriodText parses periodStart and periodEnd, so both must hold date strings that
		// DateTime.Parse accepts before this page is built.
		MenuUtility.SetText( "page_top/scroll_panel/period_table/period_text", period, m_PageObject );
		
		// ナビゲーター
		if ( m_CurrentRankingID > 0 )
		{
			// The open or closed message is chosen from the current ranking id, then the rank
			// placeholder is filled in.
			m_NavigatorMessage = TextData.GetTextByID( NAVIGATOR_MESSAGE_TEXT );
		}
		else
		{
			m_NavigatorMessage = TextData.GetTextByID( NAVIGATOR_CLOSE_TEXT );
		}
		
		m_NavigatorMessage = _GetNavigatorMessage( m_NavigatorMessage );

		MenuUtility.SetText( "page_top/scroll_panel/cat_table/text", m_NavigatorMessage, m_PageObject );
		
		// ランキング表示
		for ( int i = 0; i < RANKING_TABLE_NUM; i++ )
		{
			// Rows below the data count are filled and shown; the rest are hidden in the else
			// branch.
			if ( i < m_RankingParam.Count )
			{
				m_RankingTable[ i ].SetActive( true );
				
				// カード
				CardData cardData = new CardData();
				// Builds the row's small card image from the entry's card id and level.
				cardData.SetCardData( m_RankingParam[ i ].cardId, -1, m_RankingParam[ i ].cardLevel );
				cardData.SetSmallCardImage( m_RankingTable[ i ], true );
				
				// 名前
				GameObject nameObject = GameObject.Find( m_RankingTable[ i ].name + "/name" );
				// Looked up by scene path from the row name; a UISysFontLabel is added on first
				// use and reused on later builds.
				UISysFontLabel sysFontLabel = nameObject.GetComponent<UISysFontLabel>();
				
				if ( sysFontLabel == null )
				{
					nameObject.AddComponent<UISysFontLabel>();
					sysFontLabel = nameObject.GetComponent<UISysFontLabel>();
				}
				
				sysFontLabel.AppleFontName = string.Empty;
				sysFontLabel.Text = m_RankingParam[ i ].userName;
				// Every channel is n/255, giving opaque black (0, 0, 0, 1).
				sysFontLabel.color = new Color( 0x00 / 255.0f, 0x00 / 255.0f, 0x00 / 255.0f, 0xFF / 255.0f );
				sysFontLabel.FontSize = 25;
				sysFontLabel.IsMultiLine = false;
				sysFontLabel.IsBold = true;
				sysFontLabel.pivot = UIWidget.Pivot.TopLeft;
				
				// Despite its name this holds the label's local position, which is overwritten
				// with fixed coordinates.
				Vector3 scale = sysFontLabel.transform.localPosition;
				scale.x = -121.0f;
				scale.y = 10.0f;
				scale.z = -1.0f;
				sysFontLabel.transform.localPosition = scale;

				// UILabelの削除
				UILabel label = nameObject.GetComponent<UILabel>();
				// Removes the row's UILabel so only the system-font label draws the name.
				GameObject.Destroy( label );
				
				// ユーザレベル
				string userLevelText = "Lv" + m_RankingParam[ i ].userLevel;
				// Level shown as "Lv" followed by the number, e.g. "Lv12".
				MenuUtility.SetText( "level", userLevelText, m_RankingTable[ i ] );
				
				// ランキング順位
				string rankingNumText = string.Empty;
				
				// A rank of 0 or less shows " - " before the rank text.
				if ( m_RankingParam[ i ].rankingNum <= 0 )
				{
					rankingNumText = " - " + TextData.GetTextByID( RANK_TEXT );
				}
				else
				{
					rankingNumText = m_RankingParam[ i ].rankingNum + TextData.GetTextByID( RANK_TEXT );
				}
				
				MenuUtility.SetText( "ranking", rankingNumText, m_RankingTable[ i ] );
				
				// 前回のランキング順位
				string prevRankingNumText = string.Empty;
				
				// The previous rank reads as the yesterday text, the rank (or " - ") and the rank
				// text, with spaces between when a number is present.
				if ( m_RankingParam[ i ].prevRankingNum <= 0 )
				{
					prevRankingNumText = TextData.GetTextByID( YESTERDAY_TEXT ) + " - " + TextData.GetTextByID( RANK_TEXT );
				}
				else
				{
					prevRankingNumText = TextData.GetTextByID( YESTERDAY_TEXT ) + " " + m_RankingParam[ i ].prevRankingNum + " " + TextData.GetTextByID( RANK_TEXT );
				}
				
				// Previous-daily lists hide the previous-rank field instead of filling it.
				if ( m_CurrentRankingType != ERankingType.eTYPE_PREV_DAILY )
				{
					MenuUtility.SetText( "prev_ranking", prevRankingNumText, m_RankingTable[ i ] );
				}
				else
				{
					MenuUtility.SetActive( "prev_ranking", false, m_RankingTable[ i ] );
				}

				// ランキングポイント
				string rankingPointText = m_RankingParam[ i ].rankingPoint + TextData.GetTextByID( m_RankingParam[ i ].unitTextId );
				// Clears the label first, then writes the point value followed by the unit text
				// chosen per entry.
				MenuUtility.SetText( "ranking_point", string.Empty, m_RankingTable[ i ] );
				MenuUtility.SetText( "ranking_point", rankingPointText, m_RankingTable[ i ] );
			}
			else
			{
				// Surplus rows are only deactivated, so a later build with more entries can reuse
				// them.
				m_RankingTable[ i ].SetActive( false );
			}
		}

		// Repositions the grid after row visibility changed so shown rows stack without gaps.
		UIGrid grid = m_TopTrans.FindChild( "scroll_panel/scroll_grid" ).GetComponent<UIGrid>();
		grid.Reposition();
		UIPopupList popupList = m_PageObject.transform.FindChild( "search_table/search_form" ).GetComponent<UIPopupList>();
		// Hands the edge list, leading null included, to the search popup as its items.
		popupList.items = m_EdgeList;
		
		// ボタン表示判定
		bool isHidePrevButton = true;
		
		// The flag is passed as the active value, so prev_btn is shown unless the edge is BEGIN or
		// ONLY, matching _IsAbleChangePage.
		if ( m_EdgeType == EEdgeType.eTYPE_BEGIN || m_EdgeType == EEdgeType.eTYPE_ONLY )
		{
			isHidePrevButton = false;
		}
		
		MenuUtility.SetActive( "prev_btn", isHidePrevButton, m_PageObject );
		
		bool isHideNextButton = true;
		
		// Likewise next_btn is shown unless the edge is END or ONLY.
		if ( m_EdgeType == EEdgeType.eTYPE_END || m_EdgeType == EEdgeType.eTYPE_ONLY )
		{
			isHideNextButton = false;
		}		
		
		MenuUtility.SetActive( "next_btn", isHideNextButton, m_PageObject );
	}

	// レスポンスポインツページ作成
	private void _MakeRewardPage( ERankingType type )
	{
		// Caption for the reward type; other types leave change_table's text unchanged.
		switch ( type )
		{
			case ERankingType.eTYPE_DAILY:	MenuUtility.SetText( "change_table/text", TextData.GetTextByID( DISPLAY_TYPE_DAILY ), m_PageObject );	break;
			case ERankingType.eTYPE_TOTAL:	MenuUtility.SetText( "change_table/text", TextData.GetTextByID( DISPLAY_TYPE_TOTAL ), m_PageObject );	break;
		}

		// 開催期間
		MenuUtility.SetText( "page_top/scroll_panel/period_table/title_text", TextData.GetTextByID( PERIOD_TEXT ), m_PageObject );
		// Same date-string requirement as the list page.
		string period = _GetPeriodText( m_PeriodStart, m_PeriodEnd );
		MenuUtility.SetText( "page_top/scroll_panel/period_table/period_text", period, m_PageObject );
		
		// ナビゲーター
		if ( m_CurrentRankingID > 0 )
		{
			// Navigator message chosen and filled the same way as on the list page.
			m_NavigatorMessage = TextData.GetTextByID( NAVIGATOR_MESSAGE_TEXT );
		}
		else
		{
			m_NavigatorMessage = TextData.GetTextByID( NAVIGATOR_CLOSE_TEXT );
		}
		
		m_NavigatorMessage = _GetNavigatorMessage( m_NavigatorMessage );

		MenuUtility.SetText( "page_top/scroll_panel/cat_table/text", m_NavigatorMessage, m_PageObject );
		
		// タイトル
		switch ( type )
		{
			// Other types leave the title as it was.
			case ERankingType.eTYPE_DAILY:	m_TitleText = TextData.GetTextByID( DAILY_REWARD_TEXT );	break;
			case ERankingType.eTYPE_TOTAL:	m_TitleText = TextData.GetTextByID( TOTAL_REWARD_TEXT );	break;
		}
		
		MenuUtility.SetText( "page_top/scroll_panel/title_table/text", m_TitleText, m_PageObject );
		
		// 報酬情報
		int rewardTableNum = m_RewardTargetParam.Count;
		// Slot 0 is filled from the prefab's table_00 unconditionally, so at least one reward
		// target is needed.
		GameObject[] rewardTableObject = new GameObject[ rewardTableNum ];
		Transform gridTrans = m_PanelTrans.FindChild( "scroll_grid" );
		rewardTableObject[ 0 ] = gridTrans.FindChild( "table_00" ).gameObject;
		
		// Clones table_00 for each further target, as the list page does for its rows.
		for ( int i = 1; i < rewardTableNum; i++ )
		{
			string name = "table_" + i.ToString( "D2" );
			GameLoader.Instance().LoadObject( rewardTableObject[ 0 ], gridTrans, name );
			rewardTableObject[ i ] = gridTrans.FindChild( name ).gameObject;
		}
		
		// Tables stack downward at 260 each plus any growth: if table 0 grows by 48, table 1 sits
		// at -308.
		float tablePositionY = 0.0f;

		for ( int i = 0; i < rewardTableNum; i++ )
		{
			rewardTableObject[ i ].transform.localPosition = new Vector3( 0.0f, tablePositionY, 0.0f );
			tablePositionY -= DEFAULT_REWARD_TABLE_HEIGHT;

			// Title reads start rank, rank text, wavy-line text, end rank, rank text.
			string title = m_RewardTargetParam[ i ].startRank + TextData.GetTextByID( RANK_TEXT ) + TextData.GetTextByID( WAVY_LINE_TEXT ) + m_RewardTargetParam[ i ].endRank + TextData.GetTextByID( RANK_TEXT );
			MenuUtility.SetText( "title", title, rewardTableObject[ i ] );
			// Starts null; C# string concatenation treats null as empty, so the first name simply
			// becomes the text.
			string rewardText = null;

			for ( int j = 0; j < m_RewardTargetParam[ i ].rewardInfo.Count; j++ )
			{
				switch ( m_RewardTargetParam[ i ].rewardInfo[ j ].rewardType )
				{
					case ERewardType.eTYPE_CARD:
						rewardText = rewardText + CardData.GetDatabaseCardStatic( m_RewardTargetParam[ i ].rewardInfo[ j ].itemId ).cardName;
						break;
					case ERewardType.eTYPE_ITEM:
						int itemId = ItemData.GetItemIdByServerId( m_RewardTargetParam[ i ].rewardInfo[ j ].itemId );
						rewardText += ItemData.GetItemName( itemId );
						break;
					case ERewardType.eTYPE_STONE:
						rewardText += TextData.GetTextByID( STONE_NAME_TEXT );
						break;
				}

				// Counts above 1 add a space, the cross text and the count; a count of 1 shows the
				// name alone.
				if ( m_RewardTargetParam[ i ].rewardInfo[ j ].num > 1 )
				{
					rewardText = rewardText + " " + TextData.GetTextByID( CROSS_TEXT ) + ( m_RewardTargetParam[ i ].rewardInfo[ j ].num );
				}
				
				// The condition equals j < Count - 1, so a newline separates entries but none
				// follows the last.
				if ( j + 1 <= m_RewardTargetParam[ i ].rewardInfo.Count - 1 )
				{
					rewardText += "\n";
				}
			}

			// The text stays null when nothing was added, e.g. an empty rewardInfo list; such
			// tables are hidden.
			if ( rewardText != null )
			{
				MenuUtility.SetText( "text", rewardText, rewardTableObject[ i ] );
				int rewardLineNum = MenuUtility.GetLineNum(  rewardTableObject[ i ].name + "/text" );

				if ( rewardLineNum > LINE_LOWER_LIMIT )
				{
					// Extra height of a grown table is subtracted from the running y so the next
					// table sits below it.
					float additionalPosition = _UpdateTableHeight( rewardTableObject[ i ], rewardLineNum );
					tablePositionY -= additionalPosition;
				}
			}
			else
			{
				rewardTableObject[ i ].gameObject.SetActive( false );
			}
		}

		// The reward page shows the small banner, reset to NONE so the default shows while it
		// loads.
		BannerData bannerData = DataManager.Instance().infoDataManager.smallBannerData;
		m_BannerImageTrans = m_PanelTrans.FindChild( "banner_table/banner_image" );
		bannerData.state = BannerData.EBannerState.eSTATE_NONE;
		_SetBannerImage( bannerData, m_BannerImageTrans, false );
	}
	
	// リザルト作成
	private void _MakeResultPage()
	{
		// ナビゲーター
		m_NavigatorMessage = _GetNavigatorMessage( m_NavigatorMessage );
		// Fills the rank placeholder in the message already held, choosing the rank by
		// m_CurrentRankingType.
		MenuUtility.SetText( "scroll_panel/cat_table/text", m_NavigatorMessage, m_PageObject );
		
		// あなたの順位
		string rank = " - ";
		
		// Shows the total rank, or " - " when it is 0 or less.
		if ( m_TotalRankNum > 0 )
		{
			rank = m_TotalRankNum.ToString();
		}
		
		rank += TextData.GetTextByID( RANK_TEXT );	// 「位」
		MenuUtility.SetText( "scroll_panel/rank_table/text", rank, m_PageObject );
		
		// 注意テキスト
		MenuUtility.SetText( "scroll_panel/alert_table/text", m_AlertMessage, m_PageObject );
		// Grows the alert table when its text runs past three lines; unlike the top page it is not
		// repositioned.
		int alertLineNum = MenuUtility.GetLineNum( "alert_table/text" );
		
		if ( alertLineNum > LINE_LOWER_LIMIT )
		{
			Transform alertTableTrans = m_PanelTrans.FindChild( "alert_table" );
			_UpdateTableHeight( alertTableTrans.gameObject, alertLineNum );
		}
		
		// バナー作成
		BannerData bannerData = DataManager.Instance().infoDataManager.largeBannerData;
		// The result page uses the large banner, reset so the default image shows first.
		m_BannerImageTrans = m_PanelTrans.FindChild( "banner_table/banner_image" );
		bannerData.state = BannerData.EBannerState.eSTATE_NONE;
		_SetBannerImage( bannerData, m_BannerImageTrans, true );
	}
	
	// ランキングページのパラメータを初期化
	private void _ResetRankingPageState()
	{
		// Current and next values are reset together so the next request starts at display TOP,
		// offset PREV 0 with no search.
		m_CurrentDisplayType = EDisplayType.eTYPE_TOP;
		m_CurrentOffsetType = EOffsetType.eTYPE_PREV;
		m_CurrentOffsetNum = 0;
		m_NextDisplayType = EDisplayType.eTYPE_TOP;
		m_NextOffsetType = EOffsetType.eTYPE_PREV;
		m_NextOffsetNum = 0;
		m_SearchNum = 0;
		// NONE makes the next successful fetch open the list with RANKING_IN rather than slide it.
		m_ChangePageType = EChangePageType.eTYPE_NONE;
		// MIDDLE allows both paging directions until edgeType is set again.
		m_EdgeType = EEdgeType.eTYPE_MIDDLE;
	}
	
	// 開催期間のテキストを取得
	private string _GetPeriodText( string start, string end )
	{
		// DateTime.Parse uses the current culture and throws on a null or unreadable string.
		DateTime startDateTime = DateTime.Parse( start );
		DateTime endDateTime = DateTime.Parse( end );

		// Formatted as Y/M/D hh:mm, with month and day unpadded and hour and minute padded to two
		// digits.
		string startText = startDateTime.Year + "/" + startDateTime.Month + "/" + startDateTime.Day + " " + startDateTime.Hour.ToString( "D2" ) + ":" + startDateTime.Minute.ToString( "D2" );
		string endText = endDateTime.Year + "/" + endDateTime.Month + "/" + endDateTime.Day + " " + endDateTime.Hour.ToString( "D2" ) + ":" + endDateTime.Minute.ToString( "D2" );

		// Start and end are joined by the wavy-line text with a space on each side.
		string periodText = startText + " " + TextData.GetTextByID( WAVY_LINE_TEXT ) + " " + endText;
		
		return periodText;
	}
	
	// テーブルの高さを調整
	private float _UpdateTableHeight( GameObject tableObject, int lineNum )
	{
		Transform textTrans = tableObject.transform.FindChild( "text" );
		// The text's x scale is taken as the line height.
		float scaleY = textTrans.localScale.x;
		// Extra height is 0.8 of that per line past three: scale 24 with 5 lines gives 24 × 0.8 ×
		// 2 = 38.4.
		float additionalPosition = scaleY * 0.8f * ( lineNum - LINE_LOWER_LIMIT );
		Transform middleImageTrans = tableObject.transform.FindChild( "table_image/table_middle" );
		// Stretches the middle image to that height at the fixed table width and drops the bottom
		// cap by the same amount.
		middleImageTrans.localScale = new Vector3( TABLE_WIDTH, additionalPosition, 1.0f );
		Transform bottomImageTrans = tableObject.transform.FindChild( "table_image/table_bottom" );
		bottomImageTrans.localPosition = new Vector3( 0.0f, -additionalPosition, 0.0f );
		// Returned so callers stacking tables can move the next one down.
		return additionalPosition;
	}
	
	// 検索パラメータセット
	private void _SetSearchParam()
	{
		// A search counts as a forward page change from offset PREV 0, so the reply slides the
		// list.
		m_ChangePageType = EChangePageType.eTYPE_GO_NEXT;
		m_NextOffsetType = EOffsetType.eTYPE_PREV;
		m_NextOffsetNum = 0;
		string searchNumStr = m_PageObject.transform.FindChild( "search_table/search_form/Label" ).GetComponent<UILabel>().text;
		// A label that is not a number leaves m_SearchNum at 0.
		int.TryParse( searchNumStr, out m_SearchNum );
	}

	// ページ送り
	private void _ChangePage( EChangePageType type )
	{
		m_ChangePageType = type;
		
		// Works on a signed offset: PREV n is -n, NEXT n is +n.
		int offsetNum = _ConvertOffsetNum( m_CurrentOffsetType, m_CurrentOffsetNum );
		
		if ( type == EChangePageType.eTYPE_GO_NEXT )
		{
			offsetNum++;
		}
		else
		{
			offsetNum--;
		}
		
		// Positive results become NEXT n, zero or below PREV n: from PREV 0 forward gives NEXT 1,
		// from NEXT 1 back gives PREV 0, from PREV 0 back gives PREV 1.
		if ( offsetNum > 0 )
		{
			m_NextOffsetType = EOffsetType.eTYPE_NEXT;
			m_NextOffsetNum = offsetNum;
		}
		else
		{
			m_NextOffsetType = EOffsetType.eTYPE_PREV;
			m_NextOffsetNum = offsetNum * -1;
		}
	}

	// ページ送りのオフセット値を取得
	private int _ConvertOffsetNum( EOffsetType type, int num )
	{
		int offsetNum = num;
		
		// PREV with a positive count turns negative; NEXT values and PREV 0 are returned
		// unchanged.
		if ( type == EOffsetType.eTYPE_PREV && num > 0 )
		{
			offsetNum = offsetNum * -1;
		}

		return offsetNum;
	}

	/*
	 * ランキングのトップページへの移動
	 */
	public void GoRankingTop()
	{
		// In the top loop this only scrolls back to the top; in the sub-page loops it leaves like
		// the back button; other states ignore it.
		switch ( m_State )
		{
			case ERankingPageState.eSTATE_TOP_LOOP:
				_SetPanelParam( m_PanelTrans, new Vector3( 0.0f, 0.0f, 0.0f ), m_BasicClipRange );
				break;

			case ERankingPageState.eSTATE_RANKING_LOOP:
				m_NextState = ERankingPageState.eSTATE_NETWORK_WAIT_TOP;
				m_ReturnState = ERankingPageState.eSTATE_RANKING_IN;
				_ChangeState( ERankingPageState.eSTATE_RANKING_OUT );
				break;

			case ERankingPageState.eSTATE_REWARD_LOOP:
				m_NextState = ERankingPageState.eSTATE_NETWORK_WAIT_TOP;
				m_ReturnState = ERankingPageState.eSTATE_REWARD_IN;
				_ChangeState( ERankingPageState.eSTATE_REWARD_OUT );
				break;

			// The result page leaves through REWARD_OUT, as its back button does.
			case ERankingPageState.eSTATE_RESULT_LOOP:
				m_NextState = ERankingPageState.eSTATE_NETWORK_WAIT_TOP;
				m_ReturnState = ERankingPageState.eSTATE_RESULT_IN;
				_ChangeState( ERankingPageState.eSTATE_REWARD_OUT );
				break;
		}
	}
	
	/*
	 * クリッピングレンジを取得
	 */
	private Vector4 _GetClipRange( Transform panelTrans )
	{
		// Returns the panel's clip range, or a zero vector when the transform has no UIPanel.
		UIPanel panel = panelTrans.GetComponent<UIPanel>();

		if ( panel != null )
		{
			return panel.clipRange;
		}

		return new Vector4( 0.0f, 0.0f, 0.0f, 0.0f );
	}

	/*
	 * パネルパラメータを設定
	 */
	private void _SetPanelParam( Transform panelTrans, Vector3 panelPos, Vector4 clipRange )
	{
		// Moves the panel and sets its clip range; without a UIPanel only the position changes.
		panelTrans.localPosition = panelPos;

		UIPanel panel = panelTrans.GetComponent<UIPanel>();

		if ( panel != null )
		{
			panel.clipRange = clipRange;
		}
	}
	
	/*
	 * バナーのイメージをセット
	 */
	private void _SetBannerImage( BannerData bannerData, Transform bannerTrans, bool isLarge )
	{
		// NONE shows the default image and starts a texture load; COMPLETE applies the loaded
		// image and becomes SHOW; other states leave the banner alone, so repeated calls apply it
		// once.
		switch ( bannerData.state )
		{
		case BannerData.EBannerState.eSTATE_NONE:
			BannerData.SetDefaultBannerImage( bannerTrans, isLarge );
			bannerData.LoadTexture();
			break;

		case BannerData.EBannerState.eSTATE_COMPLETE:
			// The sprite name comes from the page's own m_BannerData, while the image data comes
			// from the argument.
			BannerData.SetBannerImage( bannerTrans, bannerData, m_BannerData.spriteName );
			bannerData.state = BannerData.EBannerState.eSTATE_SHOW;
			break;
		}
	}

	/*
	 * ナビゲータメッセージの変数を置き換える
	 */
	private string _GetNavigatorMessage( string message )
	{
		int rankNum = 0;

		// TOTAL shows the total rank; every other type, including NONE, shows the daily rank.
		if( m_CurrentRankingType == ERankingType.eTYPE_TOTAL )
		{
			rankNum = m_TotalRankNum;
		}
		else
		{
			rankNum = m_DailyRankNum;
		}

		string rankText = null;

		// Ranks of 0 or less become " - ": a daily rank of -1 shows " - ", a total rank of 12
		// shows "12".
		if( rankNum > 0 )
		{
			rankText = rankNum.ToString();
		}
		else
		{
			rankText = " - ";
		}

		// Hands the message and rank text to Utility.ConvertTagToString with the string tag type
		// and returns its result.
		message = Utility.ConvertTagToString( message, rankText, ETagType.eTAG_STRING );

		return message;
	}

	/*
	 * ランキングパラメータリストを初期化
	 */
	public void InitRankingParam()
	{
		// Replaces the list; AddRankingParam needs this to have run first.
		m_RankingParam = new List<RankingParam>();
	}
	
	/*
	 * ランキングパラメータを追加
	 */
	public void AddRankingParam( RankingParam param )
	{
		m_RankingParam.Add( param );
	}
	
	/*
	 * 報酬対象パラメータリストを初期化
	 */
	public void InitRewardTargetParam()
	{
		// Replaces the list; AddRewardTargetParam and AddRewardInfo need this to have run first.
		m_RewardTargetParam = new List<RewardTargetParam>();
	}
	
	/*
	 * 報酬対象パラメータを追加
	 */
	public void AddRewardTargetParam( RewardTargetParam param )
	{
		m_RewardTargetParam.Add( param );
	}
	
	/*
	 * 報酬情報を追加
	 */
	public void AddRewardInfo( int id, RewardInfo info )
	{
		// Adds the info to the first target with the matching id; with no match the info is
		// dropped.
		for ( int i = 0; i < m_RewardTargetParam.Count; i++ )
		{
			if ( m_RewardTargetParam[ i ].id == id )
			{
				// The indexer returns a copy of the struct, but rewardInfo is a list reference, so
				// the add lands in the stored target's list; that list must not be null.
				m_RewardTargetParam[ i ].rewardInfo.Add( info );
				break;
			}
		}
	}
	
	/*
	 * 中間地点のデータのみ
	 */
	public void InitEdgeList()
	{
		// Starts the popup items with a single null entry before any values are appended.
		m_EdgeList = new List<string>();
		m_EdgeList.Add( null );
	}

	/*
	 * 検索できるデータの範囲
	 */
	public void AddEdgeList( string edgeNum )
	{
		// Appends one entry after the leading null.
		m_EdgeList.Add( edgeNum );
	}

	/*
	 * ページ遷移可能かどうか
	 */
	private bool _IsAbleChangePage( EChangePageType goPage )
	{
		bool isAble = true;

		// Only GO_NEXT and GO_PREV can be refused; any other type is always allowed.
		if( goPage == EChangePageType.eTYPE_GO_NEXT )
		{
			if ( m_EdgeType == EEdgeType.eTYPE_END || m_EdgeType == EEdgeType.eTYPE_ONLY )
			{
				isAble = false;
			}
		}
		else if( goPage == EChangePageType.eTYPE_GO_PREV )
		{
			if ( m_EdgeType == EEdgeType.eTYPE_BEGIN || m_EdgeType == EEdgeType.eTYPE_ONLY )
			{
				isAble = false;
			}
		}
		
		return isAble;
	}
	
	/*
	 * ランキングパラメータ
	 */
	public struct RankingParam
	{
		/// <summary>
		/// Zero or below is shown as " - ".
		/// </summary>
		public int		rankingNum;
		public string	userName;
		public int		userLevel;
		public int		rankingPoint;
		/// <summary>
		/// Text id whose text is appended to the point value.
		/// </summary>
		public int		unitTextId;
		/// <summary>
		/// Zero or below is shown as " - " after the yesterday text.
		/// </summary>
		public int		prevRankingNum;
		public int		cardId;
		public int		cardLevel;
	}
	
	/*
	 * 報酬対象パラメータ
	 */
	public struct RewardTargetParam
	{
		/// <summary>
		/// Key that AddRewardInfo matches to attach rewards to this target.
		/// </summary>
		public int	id;
		public int	startRank;
		public int	endRank;
		/// <summary>
		/// Must be a list before AddRewardInfo runs; the struct's default leaves it null.
		/// </summary>
		public List<RewardInfo> rewardInfo;
	}
	
	/*
	 * 報酬情報
	 */
	public struct RewardInfo
	{
		public ERewardType	rewardType;
		public int			itemId;
		/// <summary>
		/// Values above 1 are shown after the cross text; 1 or less shows the name alone.
		/// </summary>
		public int			num;
	}
}
