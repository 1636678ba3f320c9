/*
 * Runs a tutorial overlay on the result screen as a linear state machine that the owner advances
 * by calling Start once and then Update every frame. Each state has an init, an update and an exit
 * method, and _ChangeState always runs the old exit, then the new init, and restarts a shared
 * timer. Each popup window is spawned from one prefab into the cached popup panel, scales in,
 * waits for a Fire1 press, scales out, and is destroyed when its out state is left. Between
 * windows the code polls the ResultManager singleton's state to pick the level-up branch or the
 * friend-point branch, and both branches end in the same friend window.
 */
using UnityEngine;

public class ResultTutorial{
	/// <summary>
	/// The members follow the order of the tutorial flow, but every transition names its target
	/// state in code rather than stepping to the next value. No dispatcher has a case for
	/// eSTATE_NONE or eSTATE_NUM, so nothing runs in those states.
	/// </summary>
	public enum ETutorialResultState{
		eSTATE_NONE = 0,
		eSTATE_EXP_IN,
		eSTATE_EXP,
		eSTATE_STAR,
		eSTATE_STAR_OUT,
		eSTATE_LEVELUP_WAIT,
		eSTATE_LEVELUP_IN,
		eSTATE_LEVELUP,
		eSTATE_LEVELUP_OUT,
		eSTATE_LEVELUP_FIN_WAIT,
		eSTATE_FRIEND_POINT_IN,
		eSTATE_FRIEND_POINT,
		eSTATE_FRIEND_POINT_OUT,
		eSTATE_FRIEND_POINT_FIN_WAIT,
		eSTATE_FRIEND_IN,
		eSTATE_FRIEND,
		eSTATE_FRIEND_OUT,
		eSTATE_RESULT_FIN_WAIT,

		eSTATE_NUM,
	}
	/// <summary>
	/// This folder prefix is joined to a prefab name for GameLoader, and every window in this class
	/// uses tutorial_cat_window_result from it.
	/// </summary>
	private const string	PREFAB_PATH = "UI/prefab/parts/tutorial/";
	private const string	SE_TUTORIAL_SIGN	=	"sound_se_tutorial_sign";

	/// <summary>
	/// Inside _ChangeState this is briefly eSTATE_NONE, between the exit call and the init call.
	/// </summary>
	private ETutorialResultState	m_State;
	/// <summary>
	/// Seconds spent in the current state: _InitState sets it to zero and _UpdateState adds
	/// Time.deltaTime after each dispatch. The 0.6 s input checks read it.
	/// </summary>
	private float					m_Time;
	/// <summary>
	/// The parent for every spawned window, looked up once in the constructor.
	/// </summary>
	private Transform				m_PopupPanel;
	/// <summary>
	/// The single live window: the init of each *_IN state creates it, and the exit of each *_OUT
	/// state destroys it and sets it to null, so the states in between assume it is non-null.
	/// </summary>
	private GameObject				m_WindowObj;
	private bool					m_IsGoNextState;

	//==============================================================================
	~ResultTutorial(){
	}

	//==============================================================================
	public ResultTutorial(){
		m_State				= ETutorialResultState.eSTATE_NONE;
		m_Time				= 0.0f;
		// GameObject.Find returns null when no active object has this name, so Panel(POPUP) must
		// exist and be active when this object is constructed, or the .transform access throws.
		m_PopupPanel		= GameObject.Find("Panel(POPUP)").transform;
		m_WindowObj			= null;
	}

	//==============================================================================
	public	ETutorialResultState	state{
		get{ return m_State; }
	}

	//==============================================================================
	public	bool	isGoNextState{
		get{ return m_IsGoNextState; }
		set{ m_IsGoNextState = value;}
	}
	
	//==============================================================================
	public void Update(){
		// Until Start is called the state is eSTATE_NONE, so each call only adds to m_Time.
		_UpdateState();
	}

	//==============================================================================
	public void Start(){
		// Entering the first state spawns the first window and sets the pause.
		_ChangeState( ETutorialResultState.eSTATE_EXP_IN );
	}

	//==============================================================================
	// ステート関連メソッド
	//==============================================================================
	private void _ChangeState( ETutorialResultState state ){
		// The old exit runs before the new init, so a window destroyed on exit is released (Unity
		// defers Destroy to the end of the frame) before the next init spawns another one. When
		// this is called from inside _UpdateState, the += on m_Time that follows the dispatch
		// still runs, so the new state's timer starts at one frame's deltaTime.
		_ExitState();
		m_State	= state;
		_InitState();
	}

	//==============================================================================
	private void _InitState(){
		// The timer restarts on every entry, so each Fire1 gate measures time from the moment its
		// own state was entered.
		m_Time	= 0.0f;

		switch( m_State ){
			case ETutorialResultState.eSTATE_EXP_IN:			_InitStateExpIn();			break;
			case ETutorialResultState.eSTATE_EXP:				_InitStateExp();			break;
			case ETutorialResultState.eSTATE_STAR:				_InitStateStar();			break;
			case ETutorialResultState.eSTATE_STAR_OUT:			_InitStateStarOut();		break;
			case ETutorialResultState.eSTATE_LEVELUP_WAIT:		_InitStateLevelupWait();	break;
			case ETutorialResultState.eSTATE_LEVELUP_IN:		_InitStateLevelupIn();		break;
			case ETutorialResultState.eSTATE_LEVELUP:			_InitStateLevelup();		break;
			case ETutorialResultState.eSTATE_LEVELUP_OUT:		_InitStateLevelupOut();		break;
			case ETutorialResultState.eSTATE_LEVELUP_FIN_WAIT:	_InitStateLevelupFinWait();	break;
			case ETutorialResultState.eSTATE_FRIEND_POINT_IN:	_InitStateFriendPointIn();	break;
			case ETutorialResultState.eSTATE_FRIEND_POINT:		_InitStateFriendPoint();	break;
			case ETutorialResultState.eSTATE_FRIEND_POINT_OUT:	_InitStateFriendPointOut();	break;
			case ETutorialResultState.eSTATE_FRIEND_POINT_FIN_WAIT:_InitStateFriendPointFinWait();break;
			case ETutorialResultState.eSTATE_FRIEND_IN:			_InitStateFriendIn();		break;
			case ETutorialResultState.eSTATE_FRIEND:			_InitStateFriend();			break;
			case ETutorialResultState.eSTATE_FRIEND_OUT:		_InitStateFriendOut();		break;
			case ETutorialResultState.eSTATE_RESULT_FIN_WAIT:	_InitStateResultFinWait();	break;
		}
	}

	//==============================================================================
	private void _ExitState(){
		switch( m_State ){
			case ETutorialResultState.eSTATE_EXP_IN:			_ExitStateExpIn();			break;
			case ETutorialResultState.eSTATE_EXP:				_ExitStateExp();			break;
			case ETutorialResultState.eSTATE_STAR:				_ExitStateStar();			break;
			case ETutorialResultState.eSTATE_STAR_OUT:			_ExitStateStarOut();		break;
			case ETutorialResultState.eSTATE_LEVELUP_WAIT:		_ExitStateLevelupWait();	break;
			case ETutorialResultState.eSTATE_LEVELUP_IN:		_ExitStateLevelupIn();		break;
			case ETutorialResultState.eSTATE_LEVELUP:			_ExitStateLevelup();		break;
			case ETutorialResultState.eSTATE_LEVELUP_OUT:		_ExitStateLevelupOut();		break;
			case ETutorialResultState.eSTATE_LEVELUP_FIN_WAIT:	_ExitStateLevelupFinWait();	break;
			case ETutorialResultState.eSTATE_FRIEND_POINT_IN:	_ExitStateFriendPointIn();	break;
			case ETutorialResultState.eSTATE_FRIEND_POINT:		_ExitStateFriendPoint();	break;
			case ETutorialResultState.eSTATE_FRIEND_POINT_OUT:	_ExitStateFriendPointOut();	break;
			case ETutorialResultState.eSTATE_FRIEND_POINT_FIN_WAIT:_ExitStateFriendPointFinWait();break;
			case ETutorialResultState.eSTATE_FRIEND_IN:			_ExitStateFriendIn();		break;
			case ETutorialResultState.eSTATE_FRIEND:			_ExitStateFriend();			break;
			case ETutorialResultState.eSTATE_FRIEND_OUT:		_ExitStateFriendOut();		break;
			case ETutorialResultState.eSTATE_RESULT_FIN_WAIT:	_ExitStateResultFinWait();	break;
		}

		// _ChangeState overwrites this NONE value right after the exit returns.
		m_State	= ETutorialResultState.eSTATE_NONE;
	}

	//==============================================================================
	private void _UpdateState(){
		// Only one state's update runs per frame, so a transition made here is first dispatched on
		// the next frame.
		switch( m_State ){
			case ETutorialResultState.eSTATE_EXP_IN:			_UpdateStateExpIn();		break;
			case ETutorialResultState.eSTATE_EXP:				_UpdateStateExp();			break;
			case ETutorialResultState.eSTATE_STAR:				_UpdateStateStar();			break;
			case ETutorialResultState.eSTATE_STAR_OUT:			_UpdateStateStarOut();		break;
			case ETutorialResultState.eSTATE_LEVELUP_WAIT:		_UpdateStateLevelupWait();	break;
			case ETutorialResultState.eSTATE_LEVELUP_IN:		_UpdateStateLevelupIn();	break;
			case ETutorialResultState.eSTATE_LEVELUP:			_UpdateStateLevelup();		break;
			case ETutorialResultState.eSTATE_LEVELUP_OUT:		_UpdateStateLevelupOut();	break;
			case ETutorialResultState.eSTATE_LEVELUP_FIN_WAIT:	_UpdateStateLevelupFinWait();	break;
			case ETutorialResultState.eSTATE_FRIEND_POINT_IN:	_UpdateStateFriendPointIn();	break;
			case ETutorialResultState.eSTATE_FRIEND_POINT:		_UpdateStateFriendPoint();	break;
			case ETutorialResultState.eSTATE_FRIEND_POINT_OUT:	_UpdateStateFriendPointOut();	break;
			case ETutorialResultState.eSTATE_FRIEND_POINT_FIN_WAIT:_UpdateStateFriendPointFinWait();break;
			case ETutorialResultState.eSTATE_FRIEND_IN:			_UpdateStateFriendIn();		break;
			case ETutorialResultState.eSTATE_FRIEND:			_UpdateStateFriend();		break;
			case ETutorialResultState.eSTATE_FRIEND_OUT:		_UpdateStateFriendOut();	break;
			case ETutorialResultState.eSTATE_RESULT_FIN_WAIT:	_UpdateStateResultFinWait();	break;
		}

		// This is added after the dispatch. With a steady 60 fps deltaTime of about 0.0167 s, the
		// n-th update after entering a state sees m_Time = n × 0.0167, so the > 0.6 test first
		// passes at about the 37th frame.
		m_Time += Time.deltaTime;
	}

	//==============================================================================
	// EXP
	//==============================================================================
	private void _InitStateExpIn(){
		// Loads the shared window prefab as a child of the popup panel; the asset path is
		// PREFAB_PATH followed by the prefab name.
		m_WindowObj	= GameLoader.Instance().AssetLoadObject( PREFAB_PATH+"tutorial_cat_window_result", m_PopupPanel );

		// Plays the legacy Animation clip on window_mid_a, and the matching update waits for
		// isPlaying to turn false.
		m_WindowObj.transform.Find( "window_mid_a" ).animation.Play( "scale_in" );
		// The text comes from TextData by a numeric ID, and each text step in this class uses its
		// own ID.
		m_WindowObj.transform.Find( "window_mid_a/text" ).GetComponent<UILabel>().text = TextData.GetTextByID( 211026 );
		
		// The pause is set with the argument 512 and released with the same argument on entering
		// eSTATE_LEVELUP_WAIT, so both the EXP text and the STAR text are shown while paused.
		PauseManager.SetPause( true, 512 );
	}

	//==============================================================================
	private void _ExitStateExpIn(){
	}

	//==============================================================================
	private void _UpdateStateExpIn(){
		// This is polled every frame, and no input is read until the scale_in clip has finished.
		if( !m_WindowObj.transform.Find( "window_mid_a" ).animation.isPlaying ){
			_ChangeState( ETutorialResultState.eSTATE_EXP );
		}
	}

	//==============================================================================
	private void _InitStateExp(){
	}

	//==============================================================================
	private void _ExitStateExp(){
	}

	//==============================================================================
	private void _UpdateStateExp(){
		// The state changes only on a new Fire1 press made after more than 0.6 s in this state, so
		// two quick presses cannot skip a text.
		if( Input.GetButtonDown( "Fire1" ) && m_Time > 0.6f ){
			_ChangeState( ETutorialResultState.eSTATE_STAR );
		}
	}

	//==============================================================================
	// STAR
	//==============================================================================
	private void _InitStateStar(){
		// The open window is reused and only its text changes. No clip plays here, so the 0.6 s
		// gate is the only delay before input is accepted.
		m_WindowObj.transform.Find( "window_mid_a/text" ).GetComponent<UILabel>().text = TextData.GetTextByID( 211027 );
	}

	//==============================================================================
	private void _ExitStateStar(){
	}

	//==============================================================================
	private void _UpdateStateStar(){
		// This uses the same press-and-delay gate as eSTATE_EXP, measured again from zero.
		if( Input.GetButtonDown( "Fire1" ) && m_Time > 0.6f ){
			_ChangeState( ETutorialResultState.eSTATE_STAR_OUT );
		}
	}

	//==============================================================================
	// STAR_OUT
	//==============================================================================
	private void _InitStateStarOut(){
		// The window is destroyed only when this state is left, which happens after the clip ends.
		m_WindowObj.transform.Find( "window_mid_a" ).animation.Play( "scale_out" );
	}

	//==============================================================================
	private void _ExitStateStarOut(){
		// This runs during the change to eSTATE_LEVELUP_WAIT. After it, m_WindowObj stays null
		// until the next *_IN init.
		Object.Destroy( m_WindowObj );
		m_WindowObj	= null;
	}

	//==============================================================================
	private void _UpdateStateStarOut(){
		// The window must be read before _ChangeState is called, because the exit it triggers
		// destroys the window.
		if( !m_WindowObj.transform.Find( "window_mid_a" ).animation.isPlaying ){
			_ChangeState( ETutorialResultState.eSTATE_LEVELUP_WAIT );
		}
	}

	//==============================================================================
	// LEVEL UP WAIT
	//==============================================================================
	private void _InitStateLevelupWait(){
		// No window is open in this state, and the pause is lifted until a branch opens its
		// window.
		PauseManager.SetPause( false, 512 );
	}

	//==============================================================================
	private void _ExitStateLevelupWait(){
	}

	//==============================================================================
	private void _UpdateStateLevelupWait(){
		// This is the branch point. eSTATE_LEVEL_UP leads to the level-up window and then the
		// friend window, while eSTATE_FRIEND_IN_WAIT leads to the friend-point window first. For
		// any other ResultManager state this step keeps waiting.
		if( ResultManager.Instance().state == ResultManager.EResultState.eSTATE_LEVEL_UP ){
			_ChangeState( ETutorialResultState.eSTATE_LEVELUP_IN );
		}else
		if( ResultManager.Instance().state == ResultManager.EResultState.eSTATE_FRIEND_IN_WAIT ){
			_ChangeState( ETutorialResultState.eSTATE_FRIEND_POINT_IN );
		}
	}

	//==============================================================================
	// LEVEL UP
	//==============================================================================
	private void _InitStateLevelupIn(){
		// The window uses the same prefab and parent as the EXP window and is created again
		// because eSTATE_STAR_OUT destroyed the earlier one.
		m_WindowObj	= GameLoader.Instance().AssetLoadObject( PREFAB_PATH+"tutorial_cat_window_result", m_PopupPanel );

		m_WindowObj.transform.Find( "window_mid_a" ).animation.Play( "scale_in" );
		m_WindowObj.transform.Find( "window_mid_a/text" ).GetComponent<UILabel>().text = TextData.GetTextByID( 211028 );
	}

	//==============================================================================
	private void _ExitStateLevelupIn(){
	}

	//==============================================================================
	private void _UpdateStateLevelupIn(){
		if( !m_WindowObj.transform.Find( "window_mid_a" ).animation.isPlaying ){
			_ChangeState( ETutorialResultState.eSTATE_LEVELUP );
		}
	}

	//==============================================================================
	private void _InitStateLevelup(){
	}

	//==============================================================================
	private void _ExitStateLevelup(){
	}

	//==============================================================================
	private void _UpdateStateLevelup(){
		// This is the same Fire1-after-0.6 s gate as the other text states.
		if( Input.GetButtonDown( "Fire1" ) && m_Time > 0.6f ){
			_ChangeState( ETutorialResultState.eSTATE_LEVELUP_OUT );
		}
	}
	
	//==============================================================================
	// LEVEL UP OUT
	//==============================================================================
	private void _InitStateLevelupOut(){
		// The scale_out clip plays on the same child whose isPlaying flag the update below checks.
		m_WindowObj.transform.Find( "window_mid_a" ).animation.Play( "scale_out" );
	}
	
	//==============================================================================
	private void _ExitStateLevelupOut(){
		// The level-up window is removed before eSTATE_LEVELUP_FIN_WAIT, which opens no window.
		Object.Destroy( m_WindowObj );
		m_WindowObj	= null;
	}
	
	//==============================================================================
	private void _UpdateStateLevelupOut(){
		if( !m_WindowObj.transform.Find( "window_mid_a" ).animation.isPlaying ){
			_ChangeState( ETutorialResultState.eSTATE_LEVELUP_FIN_WAIT );
		}
	}
	
	//==============================================================================
	// LEVEL UP FIN WAIT
	//==============================================================================
	private void _InitStateLevelupFinWait(){
	}

	//==============================================================================
	private void _ExitStateLevelupFinWait(){
	}

	//==============================================================================
	private void _UpdateStateLevelupFinWait(){
		// After a level-up, the friend-point window is skipped. The flow goes straight to the
		// friend window once ResultManager reports eSTATE_FRIEND_IN_WAIT.
		if( ResultManager.Instance().state == ResultManager.EResultState.eSTATE_FRIEND_IN_WAIT ){
			_ChangeState( ETutorialResultState.eSTATE_FRIEND_IN );
		}
	}

	//==============================================================================
	// FRIEND_POINT_IN
	//==============================================================================
	private void _InitStateFriendPointIn(){
		m_WindowObj	= GameLoader.Instance().AssetLoadObject( PREFAB_PATH+"tutorial_cat_window_result", m_PopupPanel );
		
		// This raises the window 300 local units above its spawned position; the friend-point
		// window is the only one moved this way.
		Vector3 pos = m_WindowObj.transform.localPosition;
		pos.y += 300.0f;
		m_WindowObj.transform.localPosition = pos;
		
		m_WindowObj.transform.Find( "window_mid_a" ).animation.Play( "scale_in" );
		m_WindowObj.transform.Find( "window_mid_a/text" ).GetComponent<UILabel>().text = TextData.GetTextByID( 211031 );
	}
	
	//==============================================================================
	private void _ExitStateFriendPointIn(){
	}
	
	//==============================================================================
	private void _UpdateStateFriendPointIn(){
		// Once the raised window has finished scaling in, the state moves on to the Fire1 wait.
		if( !m_WindowObj.transform.Find( "window_mid_a" ).animation.isPlaying ){
			_ChangeState( ETutorialResultState.eSTATE_FRIEND_POINT );
		}
	}
	
	//==============================================================================
	private void _InitStateFriendPoint(){
	}
	
	//==============================================================================
	private void _ExitStateFriendPoint(){
	}
	
	//==============================================================================
	private void _UpdateStateFriendPoint(){
		if( Input.GetButtonDown( "Fire1" ) && m_Time > 0.6f ){
			_ChangeState( ETutorialResultState.eSTATE_FRIEND_POINT_OUT );
		}
	}
	
	//==============================================================================
	// FRIEND_POINT_OUT
	//==============================================================================
	private void _InitStateFriendPointOut(){
		m_WindowObj.transform.Find( "window_mid_a" ).animation.Play( "scale_out" );
	}
	
	//==============================================================================
	private void _ExitStateFriendPointOut(){
		// The friend-point window is destroyed before the wait for the friend window.
		Object.Destroy( m_WindowObj );
		m_WindowObj	= null;
	}
	
	//==============================================================================
	private void _UpdateStateFriendPointOut(){
		if( !m_WindowObj.transform.Find( "window_mid_a" ).animation.isPlaying ){
			_ChangeState( ETutorialResultState.eSTATE_FRIEND_POINT_FIN_WAIT );
		}
	}
	
	//==============================================================================
	// FRIEND POINT FIN WAIT
	//==============================================================================
	private void _InitStateFriendPointFinWait(){
	}
	
	//==============================================================================
	private void _ExitStateFriendPointFinWait(){
	}
	
	//==============================================================================
	private void _UpdateStateFriendPointFinWait(){
		// This branch was entered because ResultManager was already in eSTATE_FRIEND_IN_WAIT, so
		// if it still is, the friend window opens on the next frame.
		if( ResultManager.Instance().state == ResultManager.EResultState.eSTATE_FRIEND_IN_WAIT ){
			_ChangeState( ETutorialResultState.eSTATE_FRIEND_IN );
		}
	}
	
	//==============================================================================
	// FRIEND
	//==============================================================================
	private void _InitStateFriendIn(){
		// Both branches arrive here, and this window keeps the prefab's default position, unlike
		// the raised friend-point window.
		m_WindowObj	= GameLoader.Instance().AssetLoadObject( PREFAB_PATH+"tutorial_cat_window_result", m_PopupPanel );

		m_WindowObj.transform.Find( "window_mid_a" ).animation.Play( "scale_in" );
		m_WindowObj.transform.Find( "window_mid_a/text" ).GetComponent<UILabel>().text = TextData.GetTextByID( 211032 );
	}
	
	//==============================================================================
	private void _ExitStateFriendIn(){
	}
	
	//==============================================================================
	private void _UpdateStateFriendIn(){
		if( !m_WindowObj.transform.Find( "window_mid_a" ).animation.isPlaying ){
			_ChangeState( ETutorialResultState.eSTATE_FRIEND );
		}
	}
	
	//==============================================================================
	private void _InitStateFriend(){
	}
	
	//==============================================================================
	private void _ExitStateFriend(){
	}
	
	//==============================================================================
	private void _UpdateStateFriend(){
		if( Input.GetButtonDown( "Fire1" ) && m_Time > 0.6f ){
			_ChangeState( ETutorialResultState.eSTATE_FRIEND_OUT );
		}
	}
	
	//==============================================================================
	// FRIEND_OUT
	//==============================================================================
	private void _InitStateFriendOut(){
		m_WindowObj.transform.Find( "window_mid_a" ).animation.Play( "scale_out" );
	}
	
	//==============================================================================
	private void _ExitStateFriendOut(){
		// This is the last window, and nothing is spawned after it.
		Object.Destroy( m_WindowObj );
		m_WindowObj	= null;
	}
	
	//==============================================================================
	private void _UpdateStateFriendOut(){
		if( !m_WindowObj.transform.Find( "window_mid_a" ).animation.isPlaying ){
			// eSTATE_RESULT_FIN_WAIT is terminal: its init, update and exit do nothing, and only a
			// new call to Start leaves it.
			_ChangeState( ETutorialResultState.eSTATE_RESULT_FIN_WAIT );
		}
	}
	
	//==============================================================================
	// RESULT_FIN_WAIT
	//==============================================================================
	private void _InitStateResultFinWait(){
	}
	
	//==============================================================================
	private void _ExitStateResultFinWait(){
	}
	
	//==============================================================================
	private void _UpdateStateResultFinWait(){
	}
}
