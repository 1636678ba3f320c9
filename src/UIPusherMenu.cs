/*
 * Drives the in-game pause menu as a state machine that advances once per frame. Each menu type
 * has three states: an IN state that loads its popup under the popup panel and plays an intro, a
 * LOOP state that polls the popup's buttons, and an OUT state that plays the outro and destroys
 * the popup. Buttons only queue a page in m_NextType. Each Update first runs the current state,
 * then _WatchNextMenu turns a LOOP into its OUT and, once the state has dropped to NONE, starts
 * the queued page's IN. OpenMenu pauses the game and enters the top page; CloseMenu tears down the
 * open popups, re-enables the menu button and lifts the pause.
 */
using UnityEngine;

public class UIPusherMenu : MonoBehaviour
{
	/// <summary>
	/// Scene object name that Instance() searches for to find this component.
	/// </summary>
	private const string OBJECT_NAME				= "ui_pusher_menu";
	private const string WINDOW_NAME				= "common_window";
	private const string TOP_MENU_NAME				= "menu_top";
	private const string OPTION_NAME				= "option_top";
	private const string GET_NAME					= "get_top";
	private const string RETIRE_NAME				= "retire_top";

	private const string MENU_BUTTON_NAME			= "menu_button";
	/// <summary>
	/// Child of a popup's common window holding its cross button; lookups build the path as
	/// WINDOW_NAME + "/" + this name.
	/// </summary>
	private const string MENU_CROSS_BUTTON_NAME		= "cross_button";

	private const string TREASURE_BOX_NAME			= "treasurebox_btn";

	/// <summary>
	/// Clip names played on the popup roots of the top, option, get and retire pages.
	/// </summary>
	private const string ANIMATION_IN_NAME			= "game_menu_in";
	private const string ANIMATION_OUT_NAME			= "game_menu_out";

	/// <summary>
	/// Path prefix handed to GameLoader for the top, option, get and retire popups; the how-to-play
	/// popup is loaded from its own path.
	/// </summary>
	private const string PREFAB_PATH				= "UI/prefab/parts/pusher/popup/";

	/// <summary>
	/// Menu pages; each value except NONE and NUM maps to an IN, LOOP and OUT triple in
	/// EPusherMenuState.
	/// </summary>
	public enum EPusherMenuType
	{
		eTYPE_NONE				= -1,

		eTYPE_TOP				= 0,
		eTYPE_OPTION,
		eTYPE_GET,
		eTYPE_RETIRE,
		eTYPE_SKILL,
		eTYPE_PLAY,

		eTYPE_NUM,
	};
	/// <summary>
	/// Page currently shown. It keeps its last value after the menu closes, and _WatchNextMenu
	/// drops any request equal to it.
	/// </summary>
	private EPusherMenuType m_Type;
	/// <summary>
	/// Pending page request, or NONE when nothing is queued. Only one request is held, so a second
	/// call before the first is served replaces it.
	/// </summary>
	private EPusherMenuType m_NextType;

	/// <summary>
	/// NONE means no page state is active, and it is the only state in which _WatchNextMenu starts
	/// a new page.
	/// </summary>
	private enum EPusherMenuState
	{
		eSTATE_NONE				= -1,

		eSTATE_TOP_IN			= 0,
		eSTATE_TOP_LOOP,
		eSTATE_TOP_OUT,

		eSTATE_OPTION_IN,
		eSTATE_OPTION_LOOP,
		eSTATE_OPTION_OUT,

		eSTATE_GET_IN,
		eSTATE_GET_LOOP,
		eSTATE_GET_OUT,

		eSTATE_RETIRE_IN,
		eSTATE_RETIRE_LOOP,
		eSTATE_RETIRE_OUT,

		eSTATE_PLAY_IN,
		eSTATE_PLAY_LOOP,
		eSTATE_PLAY_OUT,

		eSTATE_SKILL_IN,
		eSTATE_SKILL_LOOP,
		eSTATE_SKILL_OUT,

		eSTATE_CLOSE,

		eSTATE_NUM
	};
	private EPusherMenuState m_State;

	/// <summary>
	/// Seconds since the current state was entered; it is reset in _InitState and advanced in
	/// _UpdateState.
	/// </summary>
	private float m_Time;

	/// <summary>
	/// Popup roots, one per page. Each is null while its popup is closed, and it is destroyed and
	/// nulled by the matching OUT exit or by the close state.
	/// </summary>
	private GameObject m_MenuTop;
	private GameObject m_OptionTop;
	private GameObject m_GetTop;
	/// <summary>
	/// Records how the retire popup was reached; only BACK_KEY makes _InitStateRetireIn bind the no
	/// button to _CallbackRetireNo.
	/// </summary>
	private enum ERetireType
	{
		eRETIRE_TYPE_NONE				= 0,
		eRETIRE_TYPE_MENU,
		eRETIRE_TYPE_BACK_KEY,
	}
	private ERetireType m_RetireType;
	private GameObject m_RetireTop;
	private GameObject m_PlayTop;
	/// <summary>
	/// Parent transform for every loaded popup, read from PusherManager in Awake.
	/// </summary>
	private Transform m_PopupPanel;

	private GameObject m_TreasureBox;

	private UIPusherMenuButton m_MenuButton;

	/// <summary>
	/// Scroll collider and panel of the how-to-play popup. Their starting y values are captured in
	/// _InitStatePlayIn so that _UpdateStatePlayLoop can counter-shift the collider while the panel
	/// scrolls.
	/// </summary>
	private BoxCollider m_PlayScrollCollider;
	private float m_PlayScrollColliderInitY;
	private Transform m_PlayScrollPanel;
	private float m_PlayScrollPanelInitY;

	//============================================================================
	//
	// Singleton
	//
	//============================================================================
	private static UIPusherMenu m_Instance = null;
	/// <summary>
	/// Returns the cached component, or else the one on the object named OBJECT_NAME. If that
	/// object is missing, the result is null and the search runs again on the next call.
	/// </summary>
	public static UIPusherMenu Instance()
	{
		if( m_Instance != null )
			return m_Instance;

		GameObject		obj = GameObject.Find( OBJECT_NAME );
		if( obj != null )
		{
			m_Instance		= obj.GetComponent<UIPusherMenu>();
		}

		return m_Instance;
	}

	//============================================================================
	// Basic functions
	//============================================================================
	void Awake()
	{
		m_Type				= EPusherMenuType.eTYPE_NONE;
		m_NextType			= EPusherMenuType.eTYPE_NONE;
		m_State				= EPusherMenuState.eSTATE_NONE;
		m_Time				= 0.0f;

		m_MenuTop			= null;
		m_OptionTop			= null;
		m_GetTop			= null;
		
		m_RetireType		= ERetireType.eRETIRE_TYPE_NONE;
		m_RetireTop = null;

		m_PlayTop			= null;
		
		// Reads the popup panel once; every popup loaded later is parented to it.
		m_PopupPanel		= PusherManager.Instance().panelPopup;

		// If no object has this name, m_MenuButton stays null and Update skips its collider
		// toggling.
		GameObject		obj			= GameObject.Find( MENU_BUTTON_NAME );
		if( obj != null )
		{
			m_MenuButton	= obj.GetComponent<UIPusherMenuButton>();
		}


		m_PlayScrollCollider				= null;
		m_PlayScrollColliderInitY			= 0.0f;
		m_PlayScrollPanel					= null;
		m_PlayScrollPanelInitY				= 0.0f;
	}
	void Start()
	{
	}
	/// <summary>
	/// The state runs before the request check for two reasons: a button tapped in a LOOP this
	/// frame is acted on in the same frame, and an OUT that finishes this frame lets the next page
	/// start at once.
	/// </summary>
	void Update()
	{
		_UpdateState();

		_WatchNextMenu();

		// ポーズ中だったらメニューは押せないように
		if( PauseManager.IsPause( 1022 ) )
		{
			// The collider is rewritten every frame from the pause check, so an enable or disable
			// done elsewhere lasts only until the next Update.
			if( m_MenuButton != null )
			{
				m_MenuButton.GetComponent<BoxCollider>().enabled			= false;
			}
		}
		else
		{
			if( m_MenuButton != null )
			{
				m_MenuButton.GetComponent<BoxCollider>().enabled			= true;
			}
		}
	}

	//============================================================================
	// Public Function
	//============================================================================
	public void OpenMenu()
	{
		// Pause argument 32 set here is cleared with the same argument in _ExitStateClose.
		PauseManager.SetPause( true, 32 );

		m_Type		= EPusherMenuType.eTYPE_TOP;
		// Enters TOP_IN directly rather than through a request, so the exit hook of whatever state
		// is current runs first.
		_ChangeState( EPusherMenuState.eSTATE_TOP_IN );
	}
	public void CloseMenu()
	{
		// Only switches to the close state. The teardown runs on the next Update, when
		// _UpdateStateClose calls _ExitState.
		_ChangeState( EPusherMenuState.eSTATE_CLOSE );
	}
	public void RequestNextMenu( EPusherMenuType type )
	{
		// Only queues the page; the switch happens in _WatchNextMenu after the current LOOP ends
		// and its OUT finishes.
		m_NextType	= type;
	}

	//============================================================================
	// Private Function
	//============================================================================
	//--------------------------------------------------------
	// State function
	//--------------------------------------------------------
	private void _ChangeState( EPusherMenuState state )
	{
		// The old state's exit hook runs before the new state's init hook, so the two never
		// overlap.
		_ExitState();

		m_State				= state;
		_InitState();
	}

	private void _InitState()
	{
		m_Time				= 0.0f;

		switch( m_State )
		{
		case EPusherMenuState.eSTATE_TOP_IN:			_InitStateTopIn();				break;
		case EPusherMenuState.eSTATE_TOP_LOOP:			_InitStateTopLoop();			break;
		case EPusherMenuState.eSTATE_TOP_OUT:			_InitStateTopOut();				break;
		case EPusherMenuState.eSTATE_OPTION_IN:			_InitStateOptionIn();			break;
		case EPusherMenuState.eSTATE_OPTION_LOOP:		_InitStateOptionLoop();			break;
		case EPusherMenuState.eSTATE_OPTION_OUT:		_InitStateOptionOut();			break;
		case EPusherMenuState.eSTATE_GET_IN:			_InitStateGetIn();				break;
		case EPusherMenuState.eSTATE_GET_LOOP:			_InitStateGetLoop();			break;
		case EPusherMenuState.eSTATE_GET_OUT:			_InitStateGetOut();				break;
		case EPusherMenuState.eSTATE_RETIRE_IN:			_InitStateRetireIn();			break;
		case EPusherMenuState.eSTATE_RETIRE_LOOP:		_InitStateRetireLoop();			break;
		case EPusherMenuState.eSTATE_RETIRE_OUT:		_InitStateRetireOut();			break;
		case EPusherMenuState.eSTATE_PLAY_IN:			_InitStatePlayIn();				break;
		case EPusherMenuState.eSTATE_PLAY_LOOP:			_InitStatePlayLoop();			break;
		case EPusherMenuState.eSTATE_PLAY_OUT:			_InitStatePlayOut();			break;
		case EPusherMenuState.eSTATE_SKILL_IN:			_InitStateSkillIn();			break;
		case EPusherMenuState.eSTATE_SKILL_LOOP:		_InitStateSkillLoop();			break;
		case EPusherMenuState.eSTATE_SKILL_OUT:			_InitStateSkillOut();			break;

		case EPusherMenuState.eSTATE_CLOSE:				_InitStateClose();				break;
		}
	}
	private void _ExitState()
	{
		switch( m_State )
		{
		case EPusherMenuState.eSTATE_TOP_IN:			_ExitStateTopIn();				break;
		case EPusherMenuState.eSTATE_TOP_LOOP:			_ExitStateTopLoop();			break;
		case EPusherMenuState.eSTATE_TOP_OUT:			_ExitStateTopOut();				break;
		case EPusherMenuState.eSTATE_OPTION_IN:			_ExitStateOptionIn();			break;
		case EPusherMenuState.eSTATE_OPTION_LOOP:		_ExitStateOptionLoop();			break;
		case EPusherMenuState.eSTATE_OPTION_OUT:		_ExitStateOptionOut();			break;
		case EPusherMenuState.eSTATE_GET_IN:			_ExitStateGetIn();				break;
		case EPusherMenuState.eSTATE_GET_LOOP:			_ExitStateGetLoop();			break;
		case EPusherMenuState.eSTATE_GET_OUT:			_ExitStateGetOut();				break;
		case EPusherMenuState.eSTATE_RETIRE_IN:			_ExitStateRetireIn();			break;
		case EPusherMenuState.eSTATE_RETIRE_LOOP:		_ExitStateRetireLoop();			break;
		case EPusherMenuState.eSTATE_RETIRE_OUT:		_ExitStateRetireOut();			break;
		case EPusherMenuState.eSTATE_PLAY_IN:			_ExitStatePlayIn();				break;
		case EPusherMenuState.eSTATE_PLAY_LOOP:			_ExitStatePlayLoop();			break;
		case EPusherMenuState.eSTATE_PLAY_OUT:			_ExitStatePlayOut();			break;
		case EPusherMenuState.eSTATE_SKILL_IN:			_ExitStateSkillIn();			break;
		case EPusherMenuState.eSTATE_SKILL_LOOP:		_ExitStateSkillLoop();			break;
		case EPusherMenuState.eSTATE_SKILL_OUT:			_ExitStateSkillOut();			break;
		

		case EPusherMenuState.eSTATE_CLOSE:				_ExitStateClose();				break;
		}
		// Leaving m_State at NONE is what lets _WatchNextMenu start a queued page; the OUT and
		// close update handlers call this directly for that reason.
		m_State				= EPusherMenuState.eSTATE_NONE;
	}

	private void _UpdateState()
	{
		switch( m_State )
		{
		case EPusherMenuState.eSTATE_TOP_IN:			_UpdateStateTopIn();				break;
		case EPusherMenuState.eSTATE_TOP_LOOP:			_UpdateStateTopLoop();				break;
		case EPusherMenuState.eSTATE_TOP_OUT:			_UpdateStateTopOut();				break;
		case EPusherMenuState.eSTATE_OPTION_IN:			_UpdateStateOptionIn();				break;
		case EPusherMenuState.eSTATE_OPTION_LOOP:		_UpdateStateOptionLoop();			break;
		case EPusherMenuState.eSTATE_OPTION_OUT:		_UpdateStateOptionOut();			break;
		case EPusherMenuState.eSTATE_GET_IN:			_UpdateStateGetIn();				break;
		case EPusherMenuState.eSTATE_GET_LOOP:			_UpdateStateGetLoop();				break;
		case EPusherMenuState.eSTATE_GET_OUT:			_UpdateStateGetOut();				break;
		case EPusherMenuState.eSTATE_RETIRE_IN:			_UpdateStateRetireIn();				break;
		case EPusherMenuState.eSTATE_RETIRE_LOOP:		_UpdateStateRetireLoop();			break;
		case EPusherMenuState.eSTATE_RETIRE_OUT:		_UpdateStateRetireOut();			break;
		case EPusherMenuState.eSTATE_PLAY_IN:			_UpdateStatePlayIn();				break;
		case EPusherMenuState.eSTATE_PLAY_LOOP:			_UpdateStatePlayLoop();				break;
		case EPusherMenuState.eSTATE_PLAY_OUT:			_UpdateStatePlayOut();				break;
		case EPusherMenuState.eSTATE_SKILL_IN:			_UpdateStateSkillIn();				break;
		case EPusherMenuState.eSTATE_SKILL_LOOP:		_UpdateStateSkillLoop();			break;
		case EPusherMenuState.eSTATE_SKILL_OUT:			_UpdateStateSkillOut();				break;

		case EPusherMenuState.eSTATE_CLOSE:				_UpdateStateClose();				break;
		}

		// Time is added after the handler runs, so a state entered during this call starts at one
		// frame's delta (for example 0.016 at 60 fps) rather than at zero.
		m_Time				+= Time.deltaTime;
	}

	private void _WatchNextMenu()
	{
		if( m_NextType == EPusherMenuType.eTYPE_NONE )
			return;

		// A request for the page already shown is discarded without leaving that page.
		if( m_NextType == m_Type )
		{
			m_NextType		= EPusherMenuType.eTYPE_NONE;
			return;
		}

		// 移行中は移行させない
		switch( m_State )
		{
		case EPusherMenuState.eSTATE_TOP_LOOP:			_ChangeState( EPusherMenuState.eSTATE_TOP_OUT );				break;
		case EPusherMenuState.eSTATE_OPTION_LOOP:		_ChangeState( EPusherMenuState.eSTATE_OPTION_OUT );				break;
		case EPusherMenuState.eSTATE_GET_LOOP:			_ChangeState( EPusherMenuState.eSTATE_GET_OUT );				break;
		case EPusherMenuState.eSTATE_RETIRE_LOOP:		_ChangeState( EPusherMenuState.eSTATE_RETIRE_OUT );				break;
		case EPusherMenuState.eSTATE_PLAY_LOOP:			_ChangeState( EPusherMenuState.eSTATE_PLAY_OUT );				break;
		case EPusherMenuState.eSTATE_SKILL_LOOP:		_ChangeState( EPusherMenuState.eSTATE_SKILL_OUT );				break;
		}

		// The state can only be NONE here if it was already NONE on entry, since the OUT states
		// set above are not NONE. For example, TOP_LOOP with an OPTION request gives TOP_OUT now,
		// and OPTION_IN on the frame the outro ends.
		if( m_State == EPusherMenuState.eSTATE_NONE )
		{
			switch( m_NextType )
			{
			case EPusherMenuType.eTYPE_TOP:				_ChangeState( EPusherMenuState.eSTATE_TOP_IN );					break;
			case EPusherMenuType.eTYPE_OPTION:			_ChangeState( EPusherMenuState.eSTATE_OPTION_IN );				break;
			case EPusherMenuType.eTYPE_GET:				_ChangeState( EPusherMenuState.eSTATE_GET_IN );				break;
			// A request from the menu marks the retire popup as opened from the menu, so its no
			// button is not rebound.
			case EPusherMenuType.eTYPE_RETIRE:			m_RetireType = ERetireType.eRETIRE_TYPE_MENU;
														_ChangeState( EPusherMenuState.eSTATE_RETIRE_IN );				break;
			case EPusherMenuType.eTYPE_PLAY:			_ChangeState( EPusherMenuState.eSTATE_PLAY_IN );				break;
			case EPusherMenuType.eTYPE_SKILL:			_ChangeState( EPusherMenuState.eSTATE_SKILL_IN );				break;
			}

			m_Type				= m_NextType;
			m_NextType			= EPusherMenuType.eTYPE_NONE;
		}
	}

	#region Top
	private void _InitStateTopIn()
	{
		// Reuses an existing popup: first the cached one, then any scene object named menu_top.
		// The prefab is loaded only when neither exists.
		if( m_MenuTop == null )
		{
			m_MenuTop			= GameObject.Find( TOP_MENU_NAME );
			if( m_MenuTop == null )
			{
				m_MenuTop		= GameLoader.Instance().AssetLoadObject( PREFAB_PATH + TOP_MENU_NAME, m_PopupPanel );
			}
		}

		// Turns off the menu button's collider while the menu is open; _ExitStateClose turns it
		// back on.
		m_MenuButton.SetEnable( false );

		m_MenuTop.animation.Play( ANIMATION_IN_NAME );
	}
	private void _ExitStateTopIn()
	{
	}
	private void _UpdateStateTopIn()
	{
		if( m_MenuTop.animation.isPlaying == false )
		{
			_ChangeState( EPusherMenuState.eSTATE_TOP_LOOP );
		}
	}

	private void _InitStateTopLoop()
	{
	}
	private void _ExitStateTopLoop()
	{
	}
	/// <summary>
	/// Buttons are looked up by path every frame and checked in a fixed order, so the first tapped
	/// one wins. Its tap flag is reset so the same tap is not handled again on the next frame.
	/// </summary>
	private void _UpdateStateTopLoop()
	{
		// Close button
		CommonButton	close_button			= m_MenuTop.transform.Find( WINDOW_NAME + "/" + MENU_CROSS_BUTTON_NAME ).GetComponent<CommonButton>();
		if( close_button.isTap )
		{
			close_button.ResetTap();

			SoundCommon.PlaySound( "sound_sys_cancel", false );
			
			CloseMenu();
			return;
		}

		// Option button
		CommonButton	option_button			= m_MenuTop.transform.Find( "menu_option_button" ).GetComponent<CommonButton>();
		if( option_button.isTap )
		{
			option_button.ResetTap();

			SoundCommon.PlaySound( "sound_sys_decide", false );
			
			RequestNextMenu( EPusherMenuType.eTYPE_OPTION );
			return;
		}

		// Get button
		CommonButton	get_button				= m_MenuTop.transform.Find( "menu_get_button" ).GetComponent<CommonButton>();
		if( get_button.isTap )
		{
			get_button.ResetTap();

			SoundCommon.PlaySound( "sound_sys_decide", false );

			RequestNextMenu( EPusherMenuType.eTYPE_GET );
			return;
		}

		// Retire button
		CommonButton	retire_button			= m_MenuTop.transform.Find( "menu_retire_button" ).GetComponent<CommonButton>();
		if( retire_button.isTap )
		{
			retire_button.ResetTap();

			SoundCommon.PlaySound( "sound_sys_decide", false );
			
			RequestNextMenu( EPusherMenuType.eTYPE_RETIRE );
			return;
		}

		// Play button
		CommonButton	play_button				= m_MenuTop.transform.Find( "menu_close_button" ).GetComponent<CommonButton>();
		if( play_button.isTap )
		{
			play_button.ResetTap();

			SoundCommon.PlaySound( "sound_sys_decide", false );
			
			RequestNextMenu( EPusherMenuType.eTYPE_PLAY );
			return;
		}
	}

	private void _InitStateTopOut()
	{
		m_MenuTop.animation.Play( ANIMATION_OUT_NAME );
	}
	private void _ExitStateTopOut()
	{
		Destroy( m_MenuTop );
		m_MenuTop			= null;
	}
	private void _UpdateStateTopOut()
	{
		// Calls _ExitState instead of _ChangeState so the state falls to NONE. _WatchNextMenu,
		// later in this same Update, then opens the queued page.
		if( m_MenuTop.animation.isPlaying == false )
		{
			_ExitState();
		}
	}
	#endregion// Top

	#region Option
	private void _InitStateOptionIn()
	{
		// Always loads a fresh copy, unlike the top page, which reuses an existing object.
		m_OptionTop			= GameLoader.Instance().AssetLoadObject( PREFAB_PATH + OPTION_NAME, m_PopupPanel );

		m_OptionTop.animation.Play( ANIMATION_IN_NAME );
	}
	private void _ExitStateOptionIn()
	{
	}
	private void _UpdateStateOptionIn()
	{
		if( m_OptionTop.animation.isPlaying == false )
		{
			_ChangeState( EPusherMenuState.eSTATE_OPTION_LOOP );
		}
	}

	private void _InitStateOptionLoop()
	{
	}
	private void _ExitStateOptionLoop()
	{
	}
	private void _UpdateStateOptionLoop()
	{
		// Close button
		CommonButton	close_button			= m_OptionTop.transform.Find( WINDOW_NAME + "/" + MENU_CROSS_BUTTON_NAME ).GetComponent<CommonButton>();
		// The cross button closes the whole menu rather than returning to the top page.
		if( close_button.isTap )
		{
			close_button.ResetTap();

			SoundCommon.PlaySound( "sound_sys_cancel", false );
			
			CloseMenu();
			return;
		}
		
	}

	private void _InitStateOptionOut()
	{
		m_OptionTop.animation.Play( ANIMATION_OUT_NAME );
	}
	private void _ExitStateOptionOut()
	{
		Destroy( m_OptionTop );
		m_OptionTop			= null;
	}
	private void _UpdateStateOptionOut()
	{
		if( m_OptionTop.animation.isPlaying == false )
		{
			_ExitState();
		}
	}
	#endregion// Option

	#region Get
	private void _InitStateGetIn()
	{
		m_GetTop			= GameLoader.Instance().AssetLoadObject( PREFAB_PATH + GET_NAME, m_PopupPanel );

		m_GetTop.animation.Play( ANIMATION_IN_NAME );

		// The counts are read once when the page opens and are not refreshed while it stays on
		// screen.
		QuestManager	quest_manager		= DataManager.Instance().questManager;

		// Get Exp / Star
		{
			UILabel			label_exp			= m_GetTop.transform.FindChild("get_exp").FindChild("exp_num").GetComponent<UILabel>();
			UILabel			label_star			= m_GetTop.transform.FindChild("get_star").FindChild("star_num").GetComponent<UILabel>();

			label_exp.text			= quest_manager.GetExpEnableSkill().ToString();
			label_star.text			= quest_manager.GetStarEnableSkill().ToString();
		}

		// Treasure Box
		{
			UILabel			label_green				= m_GetTop.transform.Find("box_green/box_green_num").GetComponent<UILabel>();
			UILabel			label_red				= m_GetTop.transform.Find("box_red/box_red_num").GetComponent<UILabel>();

			label_green.text			= quest_manager.GetTreasureGreenNum().ToString();
			label_red.text				= quest_manager.GetTreasureRedNum().ToString();
		}

	}
	private void _ExitStateGetIn()
	{
	}
	private void _UpdateStateGetIn()
	{
		if( m_GetTop.animation.isPlaying == false )
		{
			_ChangeState( EPusherMenuState.eSTATE_GET_LOOP );
		}
	}

	private void _InitStateGetLoop()
	{
	}
	private void _ExitStateGetLoop()
	{
	}
	private void _UpdateStateGetLoop()
	{
		// Close button
		CommonButton	close_button		= m_GetTop.transform.Find( WINDOW_NAME + "/" + MENU_CROSS_BUTTON_NAME ).GetComponent<CommonButton>();
		if( close_button.isTap )
		{
			close_button.ResetTap();

			SoundCommon.PlaySound( "sound_sys_cancel", false );
			
			CloseMenu();
			return;
		}
		
	}

	private void _InitStateGetOut()
	{
		m_GetTop.animation.Play( ANIMATION_OUT_NAME );
	}
	private void _ExitStateGetOut()
	{
		Destroy( m_GetTop );
		m_GetTop			= null;
	}
	private void _UpdateStateGetOut()
	{
		if( m_GetTop.animation.isPlaying == false )
		{
			_ExitState();
		}
	}
	#endregion// Get

	#region Retire

	private void _InitStateRetireIn()
	{
		m_RetireTop			= GameLoader.Instance().AssetLoadObject( PREFAB_PATH + RETIRE_NAME, m_PopupPanel );

		m_RetireTop.animation.Play( ANIMATION_IN_NAME );

		// Only a back-key entry binds the no button to _CallbackRetireNo; an entry from the top
		// menu leaves that button's callback untouched.
		if( m_RetireType == ERetireType.eRETIRE_TYPE_BACK_KEY ) 
		{
			GameObject obj = Utility.FindChild( m_RetireTop, "no_button" );
			if( obj )
			{
				UIPusherMnuRetireButton ret_button = obj.GetComponent<UIPusherMnuRetireButton>();
				if( ret_button )
				{
					ret_button.callback = _CallbackRetireNo;
				}
			}
		}
	}
	private void _ExitStateRetireIn()
	{
	}
	private void _UpdateStateRetireIn()
	{
		if( m_RetireTop.animation.isPlaying == false )
		{
			_ChangeState( EPusherMenuState.eSTATE_RETIRE_LOOP );
		}
	}

	private void _InitStateRetireLoop()
	{
	}
	private void _ExitStateRetireLoop()
	{
	}
	private void _UpdateStateRetireLoop()
	{
		// Close button
		CommonButton	close_button		= m_RetireTop.transform.Find( WINDOW_NAME + "/" + MENU_CROSS_BUTTON_NAME ).GetComponent<CommonButton>();
		// The platform back button is handled exactly like a tap on the cross.
		if( close_button.isTap || Utility.PushBackButton() )
		{
			close_button.ResetTap();

			SoundCommon.PlaySound( "sound_sys_cancel", false );
			
			CloseMenu();
			return;
		}
	}

	/// <summary>
	/// Bound as the no button's callback on back-key entries; it closes the menu the same way the
	/// cross does.
	/// </summary>
	private void _CallbackRetireNo()
	{
		SoundCommon.PlaySound( "sound_sys_cancel", false );
		
		CloseMenu();
	}

	private void _InitStateRetireOut()
	{
		m_RetireTop.animation.Play( ANIMATION_OUT_NAME );
	}
	/// <summary>
	/// This teardown runs only when the retire page's OUT state ends, which follows a page request;
	/// CloseMenu goes through the close state instead.
	/// </summary>
	private void _ExitStateRetireOut()
	{
		// プッシャーboss回予告中にリタイって来たら強制キャンセル
		BossSkillManager.Instance().EndBossSkillBattle();

		Destroy( m_RetireTop );
		m_RetireTop			= null;
	}
	private void _UpdateStateRetireOut()
	{
		if( m_RetireTop.animation.isPlaying == false )
		{
			_ExitState();
		}
	}
	#endregion// retire

	#region Play

	private void _InitStatePlayIn()
	{
		// Loaded from its own path and shown without an intro, so this IN state only captures the
		// scroll origin.
		m_PlayTop			= GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/how2play/how2play", m_PopupPanel );

		m_PlayScrollPanel			= m_PlayTop.transform.Find( "scroll_panel" );
		// The start positions are captured before any scrolling, because the loop measures
		// movement relative to them.
		m_PlayScrollPanelInitY		= m_PlayScrollPanel.localPosition.y;
		m_PlayScrollCollider = m_PlayScrollPanel.Find("scroll_collider").GetComponent<BoxCollider>();
		m_PlayScrollColliderInitY	= m_PlayScrollCollider.center.y;
	}
	private void _ExitStatePlayIn()
	{
	}
	private void _UpdateStatePlayIn()
	{
		// No animation here; the state moves to LOOP on the first Update after entering.
		_ChangeState( EPusherMenuState.eSTATE_PLAY_LOOP );
	}

	private void _InitStatePlayLoop()
	{
	}
	private void _ExitStatePlayLoop()
	{
	}
	private void _UpdateStatePlayLoop()
	{
		// Close button
		CommonButton	close_button		= m_PlayTop.transform.Find( "close_btn" ).GetComponent<CommonButton>();
		if( close_button.isTap )
		{
			close_button.ResetTap();

			SoundCommon.PlaySound( "sound_sys_cancel", false );
			
			// Returns to the top page instead of closing the menu.
			RequestNextMenu( EPusherMenuType.eTYPE_TOP );
			return;
		}

		// Moves the collider center opposite to the panel's movement. For example, a panel
		// starting at y 0 and now at 120, with a collider starting at y 50, gives a center y of
		// -70.
		float	diff_scroll_move_y		= m_PlayScrollPanel.localPosition.y - m_PlayScrollPanelInitY;
		Vector3		col_center			= m_PlayScrollCollider.center;
		col_center.y					= m_PlayScrollColliderInitY - diff_scroll_move_y;
		m_PlayScrollCollider.center		= col_center;
	}

	private void _InitStatePlayOut()
	{
	}
	private void _ExitStatePlayOut()
	{
		Destroy( m_PlayTop );
		m_PlayTop			= null;
	}
	private void _UpdateStatePlayOut()
	{
		// No outro; the popup is destroyed by _ExitStatePlayOut on the first Update in this state.
		_ExitState();
	}
	#endregion// Play
	#region Skill
	private void _InitStateSkillIn()
	{
	}
	private void _ExitStateSkillIn()
	{
	}
	private void _UpdateStateSkillIn()
	{
	}

	private void _InitStateSkillLoop()
	{
	}
	private void _ExitStateSkillLoop()
	{
	}
	private void _UpdateStateSkillLoop()
	{
	}

	private void _InitStateSkillOut()
	{
	}
	private void _ExitStateSkillOut()
	{
	}
	private void _UpdateStateSkillOut()
	{
	}
	#endregion// skill

	#region Close
	private void _InitStateClose()
	{
	}
	/// <summary>
	/// Destroys whichever of the top, option, get and retire popups is still open, then restores
	/// the menu button and clears the pause set in OpenMenu.
	/// </summary>
	private void _ExitStateClose()
	{
		if( m_MenuTop != null )
		{
			Destroy( m_MenuTop );
			m_MenuTop		= null;
		}
		if( m_OptionTop != null )
		{
			Destroy( m_OptionTop );
			m_OptionTop		= null;
		}
		if( m_GetTop != null )
		{
			Destroy( m_GetTop );
			m_GetTop		= null;
		}
		if( m_RetireTop != null )
		{
			Destroy( m_RetireTop );
			m_RetireTop		= null;
		}

		m_MenuButton.SetEnable(true);
		PauseManager.SetPause( false, 32 );
	}
	private void _UpdateStateClose()
	{
		// Runs one frame after CloseMenu, so the popups stay up for the rest of the frame in which
		// the close was requested.
		_ExitState();
	}
	#endregion// Close
}
