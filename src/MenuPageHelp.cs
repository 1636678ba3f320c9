/*
 * Drives a help screen through a six-state in, loop and out cycle: a top page listing help
 * categories with one button per subcategory, and detail pages built from database rows for the
 * chosen subcategory. Update dispatches to the current state's handler, and every transition goes
 * through _ChangeState, which runs the old state's exit and then the new state's init. Choosing a
 * subcategory stores its ID and a next state and plays the out animation. When that animation
 * ends, the page object is deleted and the next state loads the matching detail prefab; going back
 * reverses this. The scroll bar value is saved before the top page is deleted and restored when
 * the top page is rebuilt.
 */
using UnityEngine;
using System;
using System.Text;

//=============================================================================
/*!
 *  @brief      ヘルプページクラス
 *  @par        説明
 *              なし
 */
//=============================================================================
public class MenuPageHelp : MenuPageBase
{
/*---------------------------------------------------------------------------*/
/*  Constant Values.														   */
/*---------------------------------------------------------------------------*/
	public enum EHelpPageState												//!< ヘルプページステート
	{
		/// <summary>
		/// PlayIn casts its int straight to this enum, so 0 is top-in and 3 is detail-in. NONE has
		/// no init, update or exit handler, so the page sits idle in it.
		/// </summary>
		eSTATE_NONE = -1,
		eSTATE_HELP_TOP_IN,													//!< ヘルプトップ画面遷移
		eSTATE_HELP_TOP_LOOP,												//!< ヘルプトップ待機中
		eSTATE_HELP_TOP_OUT,												//!< ヘルプトップ退場時

		eSTATE_DETAIL_IN,													//!< 詳細画面遷移
		eSTATE_DETAIL_LOOP,													//!< 詳細待機中
		eSTATE_DETAIL_OUT,													//!< 詳細退場時

		/// <summary>
		/// A count of the real states, not a state; no handler switch has a case for it.
		/// </summary>
		eSTATE_NUM,															//!< ステートの数
	};

	//! オブジェクト名
	private const string HELP_TOP_NAME							= "help/help_top";
	/// <summary>
	/// Detail prefab paths; _LoadDetailPage picks one by subcategory ID and uses the text layout
	/// for any ID it does not list.
	/// </summary>
	private const string DETAIL_TEXT_NAME						= "help/help_detail_text";
	private const string DETAIL_HEADER_NAME						= "help/help_detail_header";
	private const string DETAIL_FOOTER_NAME						= "help/help_detail_footer";
	private const string DETAIL_MAIN_NAME						= "help/help_detail_main";
	private const string DETAIL_OBJECT_NAME						= "help/help_detail_object";
	private const string DETAIL_FRIEND_NAME						= "help/help_detail_friend";
	private const string DETAIL_BOOK_NAME						= "help/help_detail_book";
	private const string DETAIL_ATTRIBUTE_NAME					= "help/help_detail_5color";

	private const string BG_NAME								= "menu_bg";

	private const string IN_ANIM_NAME							= "menu_in";		//!< イン
	private const string OUT_ANIM_NAME							= "menu_out";		//!< アウト

	//! テキストID
	private const int HELP_TOP_TITLE							= 171000;
	private const int FOOTER_TEXT_HELP							= 112014;
	private const int FRIEND_ADMIN_TEXT							= 172109;

	//! サブカテゴリーのID
	private const int HEADER_DETAIL_ID							= 2;
	private const int FOOTER_DETAIL_ID							= 3;
	private const int MAIN_DETAIL_ID							= 4;
	private const int OBJECT_DETAIL_ID							= 12;
	private const int ATTRIBUTE_DETAIL_ID						= 18;
	private const int GREETING_DETAIL_ID						= 45;
	private const int SEARCH_DETAIL_ID							= 46;
	private const int APPROVAL_DETAIL_ID						= 47;
	private const int REMOVE_DETAIL_ID							= 48;
	private const int BOOK_DETAIL_ID							= 49;

	//! テーブルのサイズ
	private const int CATEGORY_TABLE_HEIGHT						= 88;
	private const int SUB_CATEGORY_BUTTON_HEIGHT				= 70;

	//! 表示位置
	private const int START_TABLE_POSITION						= 230;
	/// <summary>
	/// An entry whose text has more lines than this gets its table background stretched.
	/// </summary>
	private const int LINE_LOWER_LIMIT							= 1;
	/// <summary>
	/// Fixed x scale for the stretched middle background image of a text entry.
	/// </summary>
	private const int TABLE_WIDTH								= 560;
	/// <summary>
	/// Gap left below each text entry when entries are stacked downward from y 0.
	/// </summary>
	private const int TABLE_SPACE								= 140;

	/// <summary>
	/// Icons for the object help page in entry order: entry ii of that subcategory is shown with
	/// sprite ii. One table is cloned per name, so the subcategory must have no more entries than
	/// there are names here. Only icon_sphere and icon_jp are played as sprite animations.
	/// </summary>
	public static readonly string[] ITEM_SPRITE_NAME			= {
	                                                    "icon_coin",
	                                                    "icon_meat_l",
	                                                    "icon_jem_white",
	                                                    "icon_jem_red",
	                                                    "icon_jem_blue",
	                                                    "icon_jem_green",
	                                                    "icon_jem_yellow",
	                                                    "icon_jem_purple",
														"icon_coin_big",
														"icon_treasure_box_green",
														"icon_treasure_box_red",
														"icon_skull",
														"icon_bomb",
														"icon_rescue",
														"icon_sword",
														"icon_shield",
														"icon_watch",
														"icon_crown",
														"icon_sphere",
														"icon_jp",
														"icon_orb_red",
														"icon_orb_green", };
/*---------------------------------------------------------------------------*/
/*	Member Variables.														 */
/*---------------------------------------------------------------------------*/
	private EHelpPageState				m_State;							//!< ヘルプページステート
	/// <summary>
	/// Set before an out state starts and used when its animation ends; NONE there means the page
	/// just closes.
	/// </summary>
	private EHelpPageState				m_NextState;						//!< 次ステート
	/// <summary>
	/// Reset to zero on each state entry and advanced by the frame delta after each update, so it
	/// holds the seconds spent in the current state.
	/// </summary>
	private float						m_Time;								//!< 時間
	/// <summary>
	/// Filled by _MakeHelpTop in category order, one slot per subcategory row. It runs parallel to
	/// m_SubCategoryByButton, so a tap on slot ii selects the ID at the same index.
	/// </summary>
	private CommonButton[]				m_SubCategoryButton;				//!< サブカテゴリボタン
	private int[]						m_SubCategoryByButton;				//!< ボタンに対応したサブカテゴリID
	/// <summary>
	/// Zero when nothing is chosen; the back buttons on a detail page clear it to zero again.
	/// </summary>
	private int							m_SelectedSubCategory;				//!< 選択しているサブカテゴリID

	/// <summary>
	/// Loaded once in the constructor and only read afterwards; every lookup below is a linear scan
	/// of these arrays.
	/// </summary>
	private DatabaseHelpCategory[]		m_DatabaseHelpCategory;
	private DatabaseHelpSubCategory[]	m_DatabaseHelpSubCategory;
	private DatabaseHelpEntry[]			m_DatabaseHelpEntry;

	/// <summary>
	/// Scroll panel of whichever page is loaded, with its collider holder and collider. Each
	/// builder fetches these again because the page object is replaced on every transition.
	/// </summary>
	private Transform					m_PanelTrans;						//!< パネル用トランスフォーム
	private Transform					m_ColliderTrans;					//!< コライダー用トランスフォーム
	private BoxCollider					m_Collider;							//!< コライダー
	/// <summary>
	/// Collider center and panel clip range as they were right after the page was built. They serve
	/// as the reference for collider tracking and for the jump to the top in GoHelpTop.
	/// </summary>
	private Vector3						m_BasicPosition;					//!< 初期位置
	private Vector4						m_BasicClipRange;					//!< 初期範囲
	/// <summary>
	/// Top page scroll bar value kept across the delete and rebuild of the top page, so a return
	/// from a detail page restores the list where it was left.
	/// </summary>
	private float						m_ScrollPos;

	public MenuPageHelp()
	{
		m_State = EHelpPageState.eSTATE_NONE;
		m_NextState = EHelpPageState.eSTATE_NONE;
		m_Time = 0.0f;
		m_SelectedSubCategory = 0;

		m_DatabaseHelpCategory = DatabaseHelpCategory.Load("database/help_category");
		m_DatabaseHelpSubCategory = DatabaseHelpSubCategory.Load("database/help_sub_category");
		m_DatabaseHelpEntry = DatabaseHelpEntry.Load("database/help_entry");

		// Sized by the total number of subcategory rows, which covers the buttons _MakeHelpTop
		// creates across all categories.
		m_SubCategoryButton = new CommonButton[m_DatabaseHelpSubCategory.Length];
		m_SubCategoryByButton = new int[m_DatabaseHelpSubCategory.Length];

		m_ScrollPos = 0.0f;
	}

	~MenuPageHelp()
	{
	}

/*---------------------------------------------------------------------------*/
/*  PUBLIC FUNCTIONS.														*/
/*---------------------------------------------------------------------------*/
#region PUBLIC_FUNCTIONS

	/*!
	 *	@brief 更新
	 *
	 *	@param なし
	 *	
	 *	@return なし
	 */
	public override void Update()
	{
		_UpdateState();

	}

	/*!
	 *	@brief ページイン
	 *
	 *	@param pageStateIndex ページの開始ステート
	 *	
	 *	@return なし
	 */
	public override void PlayIn(int pageStateIndex)
	{
		// Entering from NONE runs no exit handler, and the new state's init loads and builds the
		// page.
		this._ChangeState((EHelpPageState)pageStateIndex);

	}

	/*!
	 *	@brief ページアウト
	 *
	 *	@param なし
	 *	
	 *	@return なし
	 */
	public override void PlayOut()
	{	
		// Clearing the next state makes the out state end in NONE, and that transition runs the
		// exit which deletes the page object. A call made while the page is in an in-state does
		// nothing here.
		m_NextState = EHelpPageState.eSTATE_NONE;
		switch ( m_State )
		{
			case EHelpPageState.eSTATE_HELP_TOP_LOOP:
				this._ChangeState(EHelpPageState.eSTATE_HELP_TOP_OUT);
				break;
			case EHelpPageState.eSTATE_DETAIL_LOOP:
				this._ChangeState(EHelpPageState.eSTATE_DETAIL_OUT);
				break;
		}
	}

	/*!
	 *	@brief ページの破棄チェック
	 *
	 *	@param なし
	 *	
	 *	@return ページの破棄OK true:OK, false:NG
	 */
	public override bool IsObjectDestroy()
	{
		// Reports only whether m_PageObject is null; both out states call DeletePageObject in
		// their exit before the page moves on.
		return m_PageObject == null;
	}
	
	/*!
	 *	@brief ページイン中チェック
	 *
	 *	@param なし
	 *	
	 *	@return ページイン true:INを実行中, false:実行していない
	 */
	public override bool IsPlayIn()
	{
		// Only top-in counts, and it lasts a single update before moving to its loop; detail-in is
		// not reported.
		if ( m_State == EHelpPageState.eSTATE_HELP_TOP_IN )
		{
			return true;
		}
		return false;
	}
	
	/*!
	 *	@brief ページアウト中チェック
	 *
	 *	@param なし
	 *	
	 *	@return ページアウト true:OUTを実行中, false:実行していない
	 */
	public override bool IsPlayOut()
	{
		// True for the whole of both out animations, until their update hands over to the next
		// state.
		if ( m_State == EHelpPageState.eSTATE_HELP_TOP_OUT ||
			 m_State == EHelpPageState.eSTATE_DETAIL_OUT ) 
		{
			return true;
		}
		return false;
	}

#endregion

/*---------------------------------------------------------------------------*/
/*  PRIVATE FUNCTIONS.														 */
/*---------------------------------------------------------------------------*/
#region PRIVATE_FUNCTIONS
	/*!
	 *	@brief ステートの更新
	 *
	 *	@param state ステート
	 *	
	 *	@return なし
	 */
	private void _ChangeState(EHelpPageState state)
	{
		// The exit must run while m_State still holds the old state, so the right exit handler is
		// chosen. Both out exits delete the page object, so anything read from the page must be
		// taken before this call.
		this._ExitState();
		m_State = state;
		this._InitState();
	}
	
	/*!
	 *	@brief ステートの初期化
	 *
	 *	@param なし	
	 *	@return なし
	 */		
	private void _InitState()
	{
		// Restarting the timer here makes m_Time count from each state's entry.
		m_Time = 0.0f;
		switch ( m_State )
		{
			case EHelpPageState.eSTATE_HELP_TOP_IN:
				this._InitStateHelpTopIn();
				break;
			case EHelpPageState.eSTATE_HELP_TOP_LOOP:
				this._InitStateHelpTopLoop();
				break;
			case EHelpPageState.eSTATE_HELP_TOP_OUT:
				this._InitStateHelpTopOut();
				break;

			case EHelpPageState.eSTATE_DETAIL_IN:
				this._InitStateDetailIn();
				break;
			case EHelpPageState.eSTATE_DETAIL_LOOP:
				this._InitStateDetailLoop();
				break;
			case EHelpPageState.eSTATE_DETAIL_OUT:
				this._InitStateDetailOut();
				break;
		}
	}
	
	/*!
	 *	@brief ステートの終了
	 *
	 *	@param なし	
	 *	@return なし
	 */		
	private void _ExitState()
	{
		switch ( m_State )
		{
			case EHelpPageState.eSTATE_HELP_TOP_IN:
				this._ExitStateHelpTopIn();
				break;
			case EHelpPageState.eSTATE_HELP_TOP_LOOP:
				this._ExitStateHelpTopLoop();
				break;
			case EHelpPageState.eSTATE_HELP_TOP_OUT:
				this._ExitStateHelpTopOut();
				break;

			case EHelpPageState.eSTATE_DETAIL_IN:
				this._ExitStateDetailIn();
				break;
			case EHelpPageState.eSTATE_DETAIL_LOOP:
				this._ExitStateDetailLoop();
				break;
			case EHelpPageState.eSTATE_DETAIL_OUT:
				this._ExitStateDetailOut();
				break;
		}
	}
	
	/*!
	 *	@brief ステートの更新
	 *
	 *	@param なし
	 *	
	 *	@return なし
	 */
	private void _UpdateState()
	{
		switch ( m_State )
		{
			case EHelpPageState.eSTATE_HELP_TOP_IN:
				this._UpdateStateHelpTopIn();
				break;
			case EHelpPageState.eSTATE_HELP_TOP_LOOP:
				this._UpdateStateHelpTopLoop();
				break;
			case EHelpPageState.eSTATE_HELP_TOP_OUT:
				this._UpdateStateHelpTopOut();
				break;

			case EHelpPageState.eSTATE_DETAIL_IN:
				this._UpdateStateDetailIn();
				break;
			case EHelpPageState.eSTATE_DETAIL_LOOP:
				this._UpdateStateDetailLoop();
				break;
			case EHelpPageState.eSTATE_DETAIL_OUT:
				this._UpdateStateDetailOut();
				break;
		}
		// Added after the handler, so a state entered during this update starts with one frame's
		// delta instead of zero.
		m_Time += Time.deltaTime;

	}

	/*!
	 *	@brief ヘルプトップ画面遷移の初期化
	 *
	 *	@param なし
	 *	
	 *	@return なし
	 */
	private void _InitStateHelpTopIn()
	{
		// The page and background must be loaded before _MakeHelpTop, which clones and finds
		// children under m_PageObject.
		LoadPageObject(HELP_TOP_NAME);
		LoadBgObject(BG_NAME);

		_MakeHelpTop();

		MenuUtility.SetText( m_PageObject.name + "title/title_label", TextData.GetTextByID(HELP_TOP_TITLE), null);
		MenuUtility.SetFooterText(FOOTER_TEXT_HELP);
		
		// Sampling right after setting the clip time to 0.01 applies that pose at once, so the
		// freshly built page is drawn at the animation's start on this frame rather than in its
		// prefab layout.
		m_PageObject.animation.Play(IN_ANIM_NAME);
		m_PageObject.animation[IN_ANIM_NAME].time = 0.01f;
		m_PageObject.animation.Sample();

	}

	/*!
	 *	@brief ヘルプトップ画面遷移の終了
	 *
	 *	@param なし
	 *	
	 *	@return なし
	 */
	private void _ExitStateHelpTopIn()
	{
	}

	/*!
	 *	@brief ヘルプトップ画面遷移の更新
	 *
	 *	@param なし
	 *	
	 *	@return なし
	 */
	private void _UpdateStateHelpTopIn()
	{
		// Moves on after one update without waiting, so the in animation keeps playing during the
		// loop state.
		_ChangeState(EHelpPageState.eSTATE_HELP_TOP_LOOP);
	}

	/*!
	 *	@brief ヘルプトップ待機中の初期化
	 *
	 *	@param なし
	 *	
	 *	@return なし
	 */
	private void _InitStateHelpTopLoop()
	{
		// Restores the scroll position saved before the previous top page was deleted; on the
		// first visit it is the constructor's 0.
		m_PageObject.transform.FindChild("scroll_bar").GetComponent<UIScrollBar>().scrollValue = m_ScrollPos;
	}

	/*!
	 *	@brief ヘルプトップ待機中の終了
	 *
	 *	@param なし
	 *	
	 *	@return なし
	 */
	private void _ExitStateHelpTopLoop()
	{
	}

	/*!
	 *	@brief ヘルプトップ待機中の更新
	 *
	 *	@param なし
	 *	
	 *	@return なし
	 */
	private void _UpdateStateHelpTopLoop()
	{
		_UpdateButtonState();
		// The collider is a child of the scrolling panel and moves with the content. Offsetting
		// its center by the panel's shift, divided by the collider's own y scale to convert to its
		// local units, keeps it over the visible area. For example, basic y 0, panel y 200 and
		// scale 1 give a center y of -200.
		float yPos = m_BasicPosition.y - m_PanelTrans.localPosition.y / m_ColliderTrans.localScale.y;
		m_Collider.center = new Vector3(m_BasicPosition.x, yPos, m_BasicPosition.z);
	}

	/*!
	 *	@brief ヘルプトップ退場時の初期化
	 *
	 *	@param なし
	 *	
	 *	@return なし
	 */
	private void _InitStateHelpTopOut()
	{
		// The page is deleted only in this state's exit, after the update sees the animation stop.
		m_PageObject.animation.Play(OUT_ANIM_NAME);
	}

	/*!
	 *	@brief ヘルプトップ退場時の終了
	 *
	 *	@param なし
	 *	
	 *	@return なし
	 */
	private void _ExitStateHelpTopOut()
	{
		DeletePageObject();
	}

	/*!
	 *	@brief ヘルプトップ退場時の更新
	 *
	 *	@param なし
	 *	
	 *	@return なし
	 */
	private void _UpdateStateHelpTopOut()
	{
		if ( !m_PageObject.animation.isPlaying )
		{
			// Read before _ChangeState, because the exit that call triggers deletes the page that
			// owns the scroll bar.
			m_ScrollPos = m_PageObject.transform.FindChild("scroll_bar").GetComponent<UIScrollBar>().scrollValue;
			_ChangeState(m_NextState);
		}
	}

	/*!
	 *	@brief 詳細画面遷移の初期化
	 *
	 *	@param なし
	 *	
	 *	@return なし
	 */
	private void _InitStateDetailIn()
	{
		// Loads and fills the prefab that matches m_SelectedSubCategory, so the subcategory must
		// be set before this state is entered.
		_LoadDetailPage();
		LoadBgObject(BG_NAME);

		m_PageObject.animation.Play(IN_ANIM_NAME);
		MenuUtility.SetText( m_PageObject.name + "title/title_label", TextData.GetTextByID(HELP_TOP_TITLE), null);
	}

	/*!
	 *	@brief 詳細画面遷移の終了
	 *
	 *	@param なし
	 *	
	 *	@return なし
	 */
	private void _ExitStateDetailIn()
	{
	}

	/*!
	 *	@brief 詳細画面遷移の更新
	 *
	 *	@param なし
	 *	
	 *	@return なし
	 */
	private void _UpdateStateDetailIn()
	{
		_ChangeState(EHelpPageState.eSTATE_DETAIL_LOOP);
	}
		
	/*!
	 *	@brief 詳細待機中の初期化
	 *
	 *	@param なし
	 *	
	 *	@return なし
	 */
	private void _InitStateDetailLoop()
	{
	}

	/*!
	 *	@brief 詳細待機中の終了
	 *
	 *	@param なし
	 *	
	 *	@return なし
	 */
	private void _ExitStateDetailLoop()
	{
	}

	/*!
	 *	@brief 詳細待機中の更新
	 *
	 *	@param なし
	 *	
	 *	@return なし
	 */
	private void _UpdateStateDetailLoop()
	{
		// The back button and the device back key share one path: clear the selection, aim the out
		// state at a rebuilt top page and start the out animation.
		CommonButton button = m_PageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
		if ( button.isTap || Utility.PushBackButton() )
		{
			button.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel", false);

			m_SelectedSubCategory = 0;
			m_NextState = EHelpPageState.eSTATE_HELP_TOP_IN;
			_ChangeState(EHelpPageState.eSTATE_DETAIL_OUT);
			
		}

		// The state check stops a second transition when the first button already started the out
		// state in this same frame. The page can still be searched because it is deleted only when
		// the out state is left.
		button = m_PageObject.transform.FindChild("back_red_btn").GetComponent<CommonButton>();
		if ( m_State == EHelpPageState.eSTATE_DETAIL_LOOP && button.isTap )
		{
			button.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel", false);

			m_SelectedSubCategory = 0;
			m_NextState = EHelpPageState.eSTATE_HELP_TOP_IN;
			_ChangeState(EHelpPageState.eSTATE_DETAIL_OUT);
		}

		// Same collider tracking as on the top page, using the collider captured by the detail
		// builder.
		float yPos = m_BasicPosition.y - m_PanelTrans.localPosition.y / m_ColliderTrans.localScale.y;
		m_Collider.center = new Vector3(m_BasicPosition.x, yPos, m_BasicPosition.z);
	}

	/*!
	 *	@brief 詳細退場時の初期化
	 *
	 *	@param なし
	 *	
	 *	@return なし
	 */
	private void _InitStateDetailOut()
	{
		// The page stays alive while the out animation plays, and is deleted only when this state
		// is left.
		m_PageObject.animation.Play(OUT_ANIM_NAME);
	}

	/*!
	 *	@brief 詳細退場時の終了
	 *
	 *	@param なし
	 *	
	 *	@return なし
	 */
	private void _ExitStateDetailOut()
	{
		DeletePageObject();
	}

	/*!
	 *	@brief 詳細退場時の更新
	 *
	 *	@param なし
	 *	
	 *	@return なし
	 */
	private void _UpdateStateDetailOut()
	{
		// With TOP_IN next, the top page is rebuilt from scratch and its saved scroll restored;
		// with NONE the page just closes.
		if ( !m_PageObject.animation.isPlaying )
		{
			_ChangeState(m_NextState);
		}
	}

	/*!
	 *	@brief ヘルプトップのボタンの更新
	 *
	 *	@param なし
	 *	
	 *	@return なし
	 */
	private void _UpdateButtonState()
	{
		// The back button only asks the menu manager for the my page state; the help page itself
		// stays in its loop here.
		CommonButton button = m_PageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
		if ( button.isTap || Utility.PushBackButton() )
		{
			button.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel", false);

			MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_MYPAGE, 0);
		}

		// When several buttons are tapped in one frame, each resets its tap and overwrites the
		// selection, so the last index wins. The state check prevents re-entering TOP_OUT, which
		// would first run its exit and delete the page.
		for ( int ii = 0; ii < m_SubCategoryButton.Length; ii++ )
		{
			if ( m_SubCategoryButton[ii].isTap )
			{
				m_SubCategoryButton[ii].ResetTap();
				SoundCommon.PlaySound("sound_sys_decide", false);

				m_SelectedSubCategory = m_SubCategoryByButton[ii];
				m_NextState = EHelpPageState.eSTATE_DETAIL_IN;
				if ( m_State != EHelpPageState.eSTATE_HELP_TOP_OUT )
					_ChangeState(EHelpPageState.eSTATE_HELP_TOP_OUT);
			}
		}

	}

	/*!
	 *	@brief サブカテゴリの数を返す
	 *
	 *	@param categoryId カテゴリのID　	
	 *	@return サブカテゴリの数
	 */
	private int _GetSubCategoryNum(int categoryId)
	{
		// Counts subcategory rows whose categoryId matches; zero when none do.
		int num = 0;
		for ( int ii = 0; ii < m_DatabaseHelpSubCategory.Length; ii++ )
		{
			if ( m_DatabaseHelpSubCategory[ii].categoryId == categoryId )
			{
				num++;
			}
		}
		return num;
	}

	/*!
	 *	@brief エントリーの数を返す
	 *
	 *	@param subCategoryId サブカテゴリID　	
	 *	@return エントリーの数
	 */
	private int _GetEntryNum(int subCategoryId)
	{
		// Counts entry rows whose subCategoryId matches; zero when none do.
		int num = 0;
		for ( int ii = 0; ii < m_DatabaseHelpEntry.Length; ii++ )
		{
			if ( m_DatabaseHelpEntry[ii].subCategoryId == subCategoryId )
			{
				num++;
			}
		}
		return num;
	}

	/*!
	 *	@brief カテゴリーに含まれるサブカテゴリーのデータを返す
	 *
	 *	@param categoryId カテゴリID　	
	 *	@return サブカテゴリーのデータ
	 */
	private DatabaseHelpSubCategory[] _GetSubCategoryDataByCategoryId(int categoryId)
	{
		// Two passes: count first to size the array exactly, then copy the matches in database
		// order, which is also the order of their buttons. No matches gives an empty array.
		int num = _GetSubCategoryNum(categoryId);

		int index = 0;
		DatabaseHelpSubCategory[] data = new DatabaseHelpSubCategory[num];
		for ( int ii = 0; ii < m_DatabaseHelpSubCategory.Length; ii++ )
		{
			if ( m_DatabaseHelpSubCategory[ii].categoryId == categoryId )
			{
				data[index] = m_DatabaseHelpSubCategory[ii];
				index++;
			}
		}
		return data;
	}

	/*!
	 *	@brief サブカテゴリーのデータを返す
	 *
	 *	@param subCategoryId サブカテゴリID　	
	 *	@return サブカテゴリーのデータ
	 */
	private DatabaseHelpSubCategory _GetSubCategoryData(int subCategoryId)
	{
		// Returns the first row with that ID, or null when none matches. The detail builders read
		// title from the result directly, so the selected ID must exist in the table.
		for ( int ii = 0; ii < m_DatabaseHelpSubCategory.Length; ii++ )
		{
			if ( m_DatabaseHelpSubCategory[ii].subCategoryId == subCategoryId )
			{
				return m_DatabaseHelpSubCategory[ii];
			}
		}
		return null;
	}

	/*!
	 *	@brief エントリーのデータを返す
	 *
	 *	@param subCategoryId サブカテゴリID　	
	 *	@return エントリーのデータ
	 */
	private DatabaseHelpEntry[] _GetEntryDataBySubCategoryId(int subCategoryId)
	{
		// Same count-then-fill pattern as for subcategories, keeping the entry table's order.
		int num = _GetEntryNum(subCategoryId);

		int index = 0;
		DatabaseHelpEntry[] data = new DatabaseHelpEntry[num];
		for ( int ii = 0; ii < m_DatabaseHelpEntry.Length; ii++ )
		{
			if ( m_DatabaseHelpEntry[ii].subCategoryId == subCategoryId )
			{
				data[index] = m_DatabaseHelpEntry[ii];
				index++;
			}
		}
		return data;
	}

	/*!
	 *	@brief ヘルプトップのデータを表示する
	 *
	 *	@param なし	
	 *	@return なし
	 */
	private void _MakeHelpTop()
	{
		// Tables are stacked downward from START_TABLE_POSITION; tablePos holds the y of the next
		// one.
		int tablePos = START_TABLE_POSITION;
		// Running slot in the flat button arrays, shared across all categories.
		int index = 0;
		int categoryId = 0;

		int num = m_DatabaseHelpCategory.Length;

		GameObject[] subCategoryTable = new GameObject[num];
		// help_object_00 in the prefab is the template; the others are cloned next to it and
		// looked up again by name. This needs at least one category row.
		subCategoryTable[0] = m_PageObject.transform.FindChild("scroll_panel/scroll_grid/help_object_00").gameObject;
		for ( int ii = 1; ii < num; ii++ )
		{
			string name = "help_object_" + ii.ToString("00");
			GameLoader.Instance().LoadObject(subCategoryTable[0], subCategoryTable[0].transform.parent, name);
			subCategoryTable[ii] = m_PageObject.transform.FindChild("scroll_panel/scroll_grid/"+name).gameObject;
		}

		for ( int ii = 0; ii < m_DatabaseHelpCategory.Length; ii++ )
		{
			// Categories are matched to subcategories by their 1-based position in the category
			// table, not by a stored ID.
			categoryId = ii + 1;
			int categoryNameTextId = m_DatabaseHelpCategory[ii].title;

			MenuUtility.SetText(subCategoryTable[ii].name+"/title/text", TextData.GetTextByID(categoryNameTextId), null);

			subCategoryTable[ii].transform.localPosition = new Vector3(-10, tablePos, 0);
			// Worked example: starting at 230, a category with 2 subcategories takes 88 + 140 =
			// 228, so the next table sits at y 2.
			int tableSize = CATEGORY_TABLE_HEIGHT + SUB_CATEGORY_BUTTON_HEIGHT * _GetSubCategoryNum(categoryId);
			tablePos -= tableSize;

			// help_btn_00 in each table is the template for that category's buttons, so every
			// category needs at least one subcategory.
			GameObject[] subCategoryButton = new GameObject[_GetSubCategoryNum(categoryId)];
			Transform grid = subCategoryTable[ii].transform.FindChild("help_grid");
			subCategoryButton[0] = grid.FindChild("help_btn_00").gameObject;
			for ( int jj = 1; jj < _GetSubCategoryNum(categoryId); jj++ )
			{
				string name = "help_btn_" + jj.ToString("00");
				GameLoader.Instance().LoadObject(subCategoryButton[0], subCategoryButton[0].transform.parent, name);
				subCategoryButton[jj] = grid.FindChild(name).gameObject;
			}
	
			// data is in the same order as the buttons, so button jj gets subcategory jj.
			DatabaseHelpSubCategory[] data = _GetSubCategoryDataByCategoryId(ii+1);
			for ( int jj = 0; jj < _GetSubCategoryNum(categoryId); jj++ )
			{
				// Both arrays are filled at the shared index, which keeps the tap lookup in
				// _UpdateButtonState aligned.
				m_SubCategoryByButton[index] = data[jj].subCategoryId;
				m_SubCategoryButton[index] = subCategoryButton[jj].GetComponent<CommonButton>();
				UILabel label = subCategoryButton[jj].transform.FindChild("title_text").GetComponent<UILabel>();

				label.text = TextData.GetTextByID(data[jj].title);

				//動的にグレーラインを引く
				Vector2 size = label.relativeSize;
				// The underline length follows the title's measured width: two underscores per
				// unit of relativeSize.x, so a width of 4.6 gives (int)9.2 = 9 underscores.
				StringBuilder sb = new StringBuilder();
				for ( int nn = 0; nn < (int)(size.x * 2); nn++ )
				{
					sb.Append("_");
				}
				MenuUtility.SetText(
					subCategoryTable[ii].name+ "/" + grid.name + "/" + subCategoryButton[jj].name + "/title_line",
					sb.ToString(), null);

				index++;
			}
		}

		// Captured after building, so the loop state can track the collider and GoHelpTop can
		// restore the clip range.
		m_PanelTrans = m_PageObject.transform.FindChild("scroll_panel");
		m_ColliderTrans = m_PanelTrans.transform.FindChild("scroll_grid");
		m_Collider = m_ColliderTrans.GetComponent<BoxCollider>();
		m_BasicPosition = m_Collider.center;

		UIPanel panel = m_PanelTrans.GetComponent<UIPanel>();
		m_BasicClipRange = panel.clipRange;

	}

	/*!
	 *	@brief 詳細情報のページロード
	 *
	 *	@param なし	
	 *	@return なし
	 */
	private void _LoadDetailPage()
	{
		// Each case loads the prefab and then calls its builder, which expects m_PageObject to be
		// that prefab. IDs not listed fall back to the plain text list.
		switch( m_SelectedSubCategory )
		{
			case HEADER_DETAIL_ID:
				LoadPageObject(DETAIL_HEADER_NAME);
				_MakeMypageDetail();
				break;
			case FOOTER_DETAIL_ID:
				LoadPageObject(DETAIL_FOOTER_NAME);
				_MakeMypageDetail();
				break;
			case MAIN_DETAIL_ID:
				LoadPageObject(DETAIL_MAIN_NAME);
				_MakeMypageDetail();
				break;
			case OBJECT_DETAIL_ID:
				LoadPageObject(DETAIL_OBJECT_NAME);
				_MakeObjectList();
				break;
			case GREETING_DETAIL_ID:
			case SEARCH_DETAIL_ID:
			case APPROVAL_DETAIL_ID:
			case REMOVE_DETAIL_ID:
				LoadPageObject(DETAIL_FRIEND_NAME);
				_MakeFriendDetail();
				break;
			case BOOK_DETAIL_ID:
				LoadPageObject(DETAIL_BOOK_NAME);
				_MakeBookDetail();
				break;			
			case ATTRIBUTE_DETAIL_ID:
				LoadPageObject(DETAIL_ATTRIBUTE_NAME);
				_MakeAttributeDetail();
				break;

			default:
				LoadPageObject(DETAIL_TEXT_NAME);
				_MakeEntryList();
				break;
		}
	}

	/*!
	 *	@brief 文章のエントリーの詳細を生成する
	 *
	 *	@param なし	
	 *	@return なし
	 */
	private void _MakeEntryList()
	{
		// table_00 is the template, so the selected subcategory needs at least one entry.
		int num = _GetEntryNum(m_SelectedSubCategory);

		Transform grid = m_PageObject.transform.FindChild("scroll_panel");
		GameObject[] tableObject = new GameObject[num];
		tableObject[0] = grid.FindChild("table_00").gameObject;

		for ( int ii = 1; ii < num; ii++ )
		{
			string name = "table_" + ii.ToString("00");
			GameLoader.Instance().LoadObject(tableObject[0], tableObject[0].transform.parent, name);
			tableObject[ii] = grid.FindChild(name).gameObject;
		}

		// pos is the y of the next table, moving down from 0 by each table's extra height plus
		// TABLE_SPACE.
		float pos = 0;
		float tableHeightAdd = 0;
		DatabaseHelpEntry[] data = _GetEntryDataBySubCategoryId(m_SelectedSubCategory);

		for ( int ii = 0; ii < num; ii++ )
		{
			UILabel titleLabel = tableObject[ii].transform.FindChild("title/title_text").GetComponent<UILabel>();
			titleLabel.text = TextData.GetTextByID(data[ii].title);

			UILabel textLabel = tableObject[ii].transform.FindChild("text").GetComponent<UILabel>();
			textLabel.text = TextData.GetTextByID(data[ii].text);

			//行数の取得
			int lineNum = MenuUtility.GetLineNum(tableObject[ii].name + "/text");

			//行間の調整
			//表示の行数が1よりおおい場合、表示に合わせて画像を調整する
			//一行分スケールの 0.8倍足す
			if ( lineNum > LINE_LOWER_LIMIT )
			{
				Transform trans = tableObject[ii].transform.FindChild("text");
				float yScale = trans.localScale.x;

				// Worked example: a text x scale of 28 and 3 lines give 28 × 0.8 × 2 = 44.8. The
				// middle image is stretched to that height and the bottom piece moved down by the
				// same amount.
				tableHeightAdd = yScale * 0.8f * ( lineNum - 1 );
				Transform table = tableObject[ii].transform.FindChild("table_image/table_middle");
				table.localScale = new Vector3(TABLE_WIDTH, tableHeightAdd, 1);

				Transform table2 = tableObject[ii].transform.FindChild("table_image/table_bottom");
				table2.localPosition = new Vector3(0, -tableHeightAdd, 0);
			}

			// The table is placed at the running position, then pos steps down by the extra height
			// and the gap, so with 44.8 the next table starts 184.8 lower.
			tableObject[ii].transform.localPosition = new Vector3(0, pos, 0);
			pos -= tableHeightAdd + TABLE_SPACE;
		}

		//上部のカテゴリ名
		DatabaseHelpSubCategory subCategory = _GetSubCategoryData(m_SelectedSubCategory);
		MenuUtility.SetText(m_PageObject.name+"top_table/title_label",TextData.GetTextByID(subCategory.title), null);

		//コライダーの位置の初期設定
		m_PanelTrans = m_PageObject.transform.FindChild("scroll_panel");
		// Text pages use a separate collider child rather than the grid.
		m_ColliderTrans = m_PanelTrans.transform.FindChild("collider");
		m_Collider = m_ColliderTrans.GetComponent<BoxCollider>();
		m_BasicPosition = m_Collider.center;

		UIPanel panel = m_PanelTrans.GetComponent<UIPanel>();
		m_BasicClipRange = panel.clipRange;
	}

	/*!
	 *	@brief メニュー画面の詳細を生成する
	 *
	 *	@param なし	
	 *	@return なし
	 */
	private void _MakeMypageDetail()
	{
		// Only the first entry is shown, so the subcategory needs at least one entry.
		DatabaseHelpEntry[] data = _GetEntryDataBySubCategoryId(m_SelectedSubCategory);
		MenuUtility.SetText("table_00/title/title_text", TextData.GetTextByID(data[0].title), null);
		MenuUtility.SetText("table_00/text", TextData.GetTextByID(data[0].text), null);

		DatabaseHelpSubCategory subCategory = _GetSubCategoryData(m_SelectedSubCategory);
		MenuUtility.SetText(m_PageObject.name+"top_table/title_label", TextData.GetTextByID(subCategory.title), null);

		//コライダーの位置の初期設定
		m_PanelTrans = m_PageObject.transform.FindChild("scroll_panel");
		m_ColliderTrans = m_PanelTrans.transform.FindChild("collider");
		m_Collider = m_ColliderTrans.GetComponent<BoxCollider>();
		m_BasicPosition = m_Collider.center;

		UIPanel panel = m_PanelTrans.GetComponent<UIPanel>();
		m_BasicClipRange = panel.clipRange;
	}

	/*!
	 *	@brief オブジェクトの詳細を生成する
	 *
	 *	@param なし	
	 *	@return なし
	 */
	private void _MakeObjectList()
	{
		Transform grid = m_PageObject.transform.FindChild("scroll_panel/scroll_grid");
		// One table is cloned per icon name even when the subcategory has fewer entries; the extra
		// tables keep their template content.
		GameObject[] tableObject = new GameObject[ITEM_SPRITE_NAME.Length];
		tableObject[0] = grid.FindChild("table_00").gameObject;

		for ( int ii = 1; ii < ITEM_SPRITE_NAME.Length; ii++ )
		{
			string name = "table_" + ii.ToString("00");
			GameLoader.Instance().LoadObject(tableObject[0], tableObject[0].transform.parent, name);
			tableObject[ii] = grid.FindChild(name).gameObject;
		}

		DatabaseHelpEntry[] data = _GetEntryDataBySubCategoryId(m_SelectedSubCategory);

		for ( int ii = 0; ii < data.Length; ii++ )
		{
			// These two keep the template's sprite animation, with the name prefix choosing its
			// frames. Every other icon has the animation component removed and gets a static
			// sprite sized pixel-perfect.
			if (ITEM_SPRITE_NAME[ii] == "icon_sphere" || ITEM_SPRITE_NAME[ii] == "icon_jp")
			{
				UISpriteAnimation sprite = tableObject[ii].transform.FindChild("item_image").GetComponent<UISpriteAnimation>();
				sprite.namePrefix = ITEM_SPRITE_NAME[ii];
			}
			else
			{
					UISpriteAnimation removespr = tableObject[ii].transform.FindChild("item_image").GetComponent<UISpriteAnimation>();
					UnityEngine.Object.Destroy(removespr);
					UISprite summonSprite = tableObject[ii].transform.FindChild("item_image").GetComponent<UISprite>();
					summonSprite.spriteName = ITEM_SPRITE_NAME[ii];
					summonSprite.MakePixelPerfect();
			}

			UILabel titleLabel = tableObject[ii].transform.FindChild("title/title_text").GetComponent<UILabel>();
			titleLabel.text = TextData.GetTextByID(data[ii].title);

			UILabel textLabel = tableObject[ii].transform.FindChild("text").GetComponent<UILabel>();
			textLabel.text = TextData.GetTextByID(data[ii].text);
			
			//特殊効果文が2行以上になったばあい文字のサイズ調整
			if(textLabel.relativeSize.y > 3){
				// A label whose relative height is above 3 is given a fixed 30 × 30 scale.
				textLabel.transform.localScale = new Vector3 ( 30.0f , 30.0f, 1.0f );
			}
			
		}

		//上部のカテゴリ名
		DatabaseHelpSubCategory subCategory = _GetSubCategoryData(m_SelectedSubCategory);
		MenuUtility.SetText(m_PageObject.name+"top_table/title_label",TextData.GetTextByID(subCategory.title), null);

		//コライダーの位置の初期設定
		m_PanelTrans = m_PageObject.transform.FindChild("scroll_panel");
		m_ColliderTrans = m_PanelTrans.transform.FindChild("scroll_grid");
		m_Collider = m_ColliderTrans.GetComponent<BoxCollider>();
		m_BasicPosition = m_Collider.center;

		UIPanel panel = m_PanelTrans.GetComponent<UIPanel>();
		m_BasicClipRange = panel.clipRange;
	}

	/*!
	 *	@brief フレンド画面の詳細を生成する
	 *
	 *	@param なし	
	 *	@return なし
	 */
	private void _MakeFriendDetail()
	{
		// This page serves all four friend subcategories, so its titles come from a fixed text ID
		// rather than from the selected subcategory.
		MenuUtility.SetText("top_table/title_label",TextData.GetTextByID(FRIEND_ADMIN_TEXT), null);
		MenuUtility.SetText("capture_table/title/title_text",TextData.GetTextByID(FRIEND_ADMIN_TEXT), null);

		DatabaseHelpEntry[] dataGreeting = _GetEntryDataBySubCategoryId(GREETING_DETAIL_ID);
		DatabaseHelpEntry[] dataSearch = _GetEntryDataBySubCategoryId(SEARCH_DETAIL_ID);
		DatabaseHelpEntry[] dataApproval = _GetEntryDataBySubCategoryId(APPROVAL_DETAIL_ID);
		DatabaseHelpEntry[] dataRemove = _GetEntryDataBySubCategoryId(REMOVE_DETAIL_ID);

		// Entries are joined in a fixed order, whichever friend subcategory was chosen. With 2, 3,
		// 1 and 2 entries they land at offsets 0, 2, 5 and 6 of an 8-row array.
		int num = dataGreeting.Length + dataSearch.Length + dataApproval.Length + dataRemove.Length;
		DatabaseHelpEntry[] data = new DatabaseHelpEntry[num];
		int index = 0;

		Array.Copy(dataGreeting, data, dataGreeting.Length);
		index += dataGreeting.Length;

		Array.Copy(dataSearch, 0, data, index, dataSearch.Length);
		index += dataSearch.Length;

		Array.Copy(dataApproval, 0,data, index, dataApproval.Length);
		index += dataApproval.Length;

		Array.Copy(dataRemove, 0, data, index, dataRemove.Length);

		Transform grid = m_PageObject.transform.FindChild("scroll_panel/scroll_grid");
		GameObject[] tableObject = new GameObject[num];
		// Needs at least one entry across the four subcategories for the table_00 template.
		tableObject[0] = grid.FindChild("table_00").gameObject;

		for ( int ii = 1; ii < num; ii++ )
		{
			string name = "table_" + ii.ToString("00");
			GameLoader.Instance().LoadObject(tableObject[0], tableObject[0].transform.parent, name);
			tableObject[ii] = grid.FindChild(name).gameObject;
		}

		for ( int ii = 0; ii < num; ii++ )
		{
			UILabel titleLabel = tableObject[ii].transform.FindChild("title/title_text").GetComponent<UILabel>();
			titleLabel.text = TextData.GetTextByID(data[ii].title);

			UILabel textLabel = tableObject[ii].transform.FindChild("text").GetComponent<UILabel>();
			textLabel.text = TextData.GetTextByID(data[ii].text);
		}

		//コライダーの位置の初期設定
		m_PanelTrans = m_PageObject.transform.FindChild("scroll_panel");
		m_ColliderTrans = m_PanelTrans.transform.FindChild("collider");
		m_Collider = m_ColliderTrans.GetComponent<BoxCollider>();
		m_BasicPosition = m_Collider.center;

		UIPanel panel = m_PanelTrans.GetComponent<UIPanel>();
		m_BasicClipRange = panel.clipRange;
	}

	/*!
	 *	@brief ブックの詳細を生成する
	 *
	 *	@param なし	
	 *	@return なし
	 */

	private void _MakeBookDetail(){
		// No tables are cloned here, so the prefab must already hold one table per entry, starting
		// at table_00.
		DatabaseHelpEntry[] data = _GetEntryDataBySubCategoryId(m_SelectedSubCategory);
		for ( int ii = 0; ii < data.Length; ii++ )
		{
			Transform grid = m_PageObject.transform.FindChild("scroll_panel/scroll_grid/" + "table_"+ii.ToString("D2"));

			UILabel titleLabel = grid.FindChild("title/title_text").GetComponent<UILabel>();
			titleLabel.text = TextData.GetTextByID(data[ii].title);

			UILabel textLabel = grid.FindChild("text").GetComponent<UILabel>();
			textLabel.text = TextData.GetTextByID(data[ii].text);
		}

		//上部のカテゴリ名
		DatabaseHelpSubCategory subCategory = _GetSubCategoryData(m_SelectedSubCategory);
		MenuUtility.SetText(m_PageObject.name+"top_table/title_label",TextData.GetTextByID(subCategory.title), null);

		//コライダーの位置の初期設定
		m_PanelTrans = m_PageObject.transform.FindChild("scroll_panel");
		m_ColliderTrans = m_PanelTrans.transform.FindChild("scroll_grid");
		m_Collider = m_ColliderTrans.GetComponent<BoxCollider>();
		m_BasicPosition = m_Collider.center;

		UIPanel panel = m_PanelTrans.GetComponent<UIPanel>();
		m_BasicClipRange = panel.clipRange;
	}

	/*!
	 *	@brief 五色相性画面の詳細を生成する
	 *
	 *	@param なし	
	 *	@return なし
	 */
	private void _MakeAttributeDetail()
	{
		//コライダーの位置の初期設定
		m_PanelTrans = m_PageObject.transform.FindChild("scroll_panel");
		// The attribute page fills no text; only the scroll panel references are captured for
		// collider tracking.
		m_ColliderTrans = m_PanelTrans.transform.FindChild("scroll_grid");
		m_Collider = m_ColliderTrans.GetComponent<BoxCollider>();
		m_BasicPosition = m_Collider.center;

		UIPanel panel = m_PanelTrans.GetComponent<UIPanel>();
		m_BasicClipRange = panel.clipRange;
	}
#endregion

#region CALLBACK_FUNCTIONS

	/*!
	 *	@brief ヘルプのトップに戻る
	 *
	 *	@param	なし
	 *	@return	なし
	 */
	public void GoHelpTop()
	{
		// Only the two loop states react; in any in or out state the call does nothing.
		switch (m_State)
		{
			case EHelpPageState.eSTATE_HELP_TOP_LOOP:
				//一番上にスクロールさせる
				m_PanelTrans.localPosition = new Vector3(0,0,0);
				// Position and clip range are reset together to the values captured at build time,
				// which puts the list back at its top.
				UIPanel panel = m_PanelTrans.GetComponent<UIPanel>();
				panel.clipRange = m_BasicClipRange;
				break;
			case EHelpPageState.eSTATE_DETAIL_LOOP:
				// Takes the same path as the detail back button, but leaves m_SelectedSubCategory
				// as it was.
				m_NextState = EHelpPageState.eSTATE_HELP_TOP_IN;
				_ChangeState(EHelpPageState.eSTATE_DETAIL_OUT);
				break;
		}
		
	}

#endregion

};
