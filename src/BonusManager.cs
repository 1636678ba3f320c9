/*
 * Runs the login bonus screen as a small state machine. Start enters the load state, which asks
 * for the bonus prefab asynchronously, and each Update runs the current state's handler and then
 * adds the frame delta to m_Time. When loading finishes, the bonus state places the prefab under
 * the popup panel, finds or loads the menu BGM object, fades in, and drives a LoginBonusEffect,
 * passing taps on the "back_black" button to it. After the effect reaches its fade-out state and
 * the screen fade-out finishes, the manager drops to eSTATE_NONE and loads the "menu" scene.
 */
using UnityEngine;

public class BonusManager : MonoBehaviour
{
	/////////////////////////////////////////////////////////////////////////
	// public.
	/////////////////////////////////////////////////////////////////////////
	
	public const string OBJECT_NAME = "bonus_manager";
	
	public enum EBonusState
	{
		eSTATE_NONE = -1,
		eSTATE_LOGIN_BONUS_LOAD,
		eSTATE_LOGIN_BONUS,
		eSTATE_NUM
	}

	/////////////////////////////////////////////////////////////////////////
	// private.
	/////////////////////////////////////////////////////////////////////////
	
	private const string MENU_BGM_NAME = "sound_bgm_menu";
	private const string SE_BONUS_NAME = "sound_voice_loginbonus";
	private const string POPUP_PANEL_NAME = "Panel(POPUP)";
	
	/////////////////////////////////////////////////////////////////////////
	// singleton.
	/////////////////////////////////////////////////////////////////////////
	
	private static BonusManager m_Instance;

	/// <summary>
	/// Looks up the component on the object named OBJECT_NAME on first use and caches it. Returns
	/// null while no such object exists.
	/// </summary>
	public static BonusManager Instance()
	{
		if( m_Instance == null ) {
			GameObject go = GameObject.Find(OBJECT_NAME);
			if( go != null ) {
				m_Instance = go.GetComponent<BonusManager>();
			}
		}
		return m_Instance;
	}

	/////////////////////////////////////////////////////////////////////////
	// メンバ変数.
	/////////////////////////////////////////////////////////////////////////
	
	private LoadRequest		m_LoginBonusLoadReq;
	private GameObject		m_BonusBgm;
	private EBonusState 	m_State;
	private float			m_Time;
	private GameObject 		m_DialogObject;
	private LoginBonusEffect	m_LoginBonusEffect;

	/////////////////////////////////////////////////////////////////////////
	// LifeCycle.
	/////////////////////////////////////////////////////////////////////////

	private void Awake()
	{
		ResidentObject.Create();	// 常駐を保証する.
		Instance();
		// Starting at eSTATE_NONE means the first _ChangeState from Start matches no exit case, so
		// nothing is torn down.
		m_State			= EBonusState.eSTATE_NONE;		// なにもしてない状態からスタート.
		m_Time			= 0.0f;
	}

	private void Start () 
	{
		_ChangeState(EBonusState.eSTATE_LOGIN_BONUS_LOAD);
	}

	private void OnDestroy()
	{
		m_BonusBgm = null;
	}
	
	private void Update ()
	{
		_UpdateState();
	}

	/////////////////////////////////////////////////////////////////////////
	// メンバー関数.
	/////////////////////////////////////////////////////////////////////////
	
	//--------------------------------------------------------
	// ステート制御
	//--------------------------------------------------------
	
	// ステート変更
	private void _ChangeState(EBonusState state)
	{
		// The exit handler runs while m_State still holds the old state, and init runs after the
		// new one is stored, so each switch dispatches to the correct handler.
		_ExitState();		// ステート終了.
		m_State = state;	
		_InitState();		// ステート初期化.
	}			
	
	// ステート初期化
	private void _InitState()
	{
		// Resetting here makes every state's timing, including the effect's thresholds, count from
		// the moment the state is entered.
		m_Time = 0.0f;
		switch(m_State)
		{
			case EBonusState.eSTATE_LOGIN_BONUS_LOAD: _InitLoginBonusLoad();	break;
			case EBonusState.eSTATE_LOGIN_BONUS : _InitLoginBonus();	break;
		}
	}
	
	// ステート終了 
	private void _ExitState()
	{
		switch (m_State)
		{
			case EBonusState.eSTATE_LOGIN_BONUS_LOAD: _ExitLoginBonusLoad();	break;
			case EBonusState.eSTATE_LOGIN_BONUS: _ExitLoginBonus();	break;
		}
	}
	
	// ステート更新
	private void _UpdateState()
	{
		switch(m_State)
		{
			case EBonusState.eSTATE_LOGIN_BONUS_LOAD: _UpdateLoginBonusLoad();	break;
			case EBonusState.eSTATE_LOGIN_BONUS: _UpdateLoginBonus();	break;
		}
		// The increment runs after the handler, so a state entered during this frame has already
		// gained one frame's delta before its first Update.
		m_Time += Time.deltaTime;
	}
	
	//--------------------------------------------------------
	// ログインボーナス.
	//--------------------------------------------------------
	
	private void _InitLoginBonusLoad()
	{
		m_LoginBonusLoadReq = LoadAssetBundle.LoadAsync("event/prefab/e_login_bonus");
	}
	
	private void _ExitLoginBonusLoad()
	{

	}
	
	private void _UpdateLoginBonusLoad()
	{
		// A non-async LoadRequest always reports done, so in that case the switch happens on the
		// first Update.
		if( m_LoginBonusLoadReq.isDone ) {
			_ChangeState(EBonusState.eSTATE_LOGIN_BONUS);	
		}
	}

	private void _InitLoginBonus()
	{
		GameObject popupPanel = GameObject.Find(POPUP_PANEL_NAME);
		// ゲームローダーに頼んでインスタンスを作成する.
		GameLoader.Instance().LoadObject(m_LoginBonusLoadReq.gameObject, popupPanel.transform, null);
		// ロードで使ったものは解放しておかないとダメらしい.
		m_LoginBonusLoadReq = null;
		
		// The menu BGM object is reused if one already exists by name; it is only loaded when
		// missing.
		m_BonusBgm = GameObject.Find (MENU_BGM_NAME);
		if (m_BonusBgm == null)
		{
			m_BonusBgm = GameLoader.Instance().AssetLoadObject("sound/prefab/sound_bgm_menu", null, null);
		}
		
		Fade.FadeIn(0.5f);

		LoginBonusData loginBonusData = DataManager.Instance().loginBonusData;
		// The constructor finds or loads the effect object and picks its first state; Play is
		// called only after that.
		m_LoginBonusEffect = new LoginBonusEffect(loginBonusData);
		m_LoginBonusEffect.Play();

		SoundCommon.PlaySoundAsyncOnce(SE_BONUS_NAME, false);
	}
	
	private void _ExitLoginBonus()
	{
		if (m_LoginBonusEffect != null)
		{
			m_LoginBonusEffect.Delete();
			m_LoginBonusEffect = null;
		}
	}
	
	private void _UpdateLoginBonus()
	{
		// The effect does not advance its own clock, so its time is copied from this manager each
		// frame before Update compares it with its thresholds.
		m_LoginBonusEffect.time = m_Time;
		m_LoginBonusEffect.Update();
		
		// The button is found by name every frame. Resetting its tap flag makes one tap advance
		// the effect only once.
		CommonButton btn = GameObject.Find("back_black").GetComponent<CommonButton>();
		if (btn.isTap)
		{
			btn.ResetTap();

			switch (m_LoginBonusEffect.state)
			{
			case LoginBonusEffect.ELoginBonusState.eSTATE_OPEN_WINDOW:
			case LoginBonusEffect.ELoginBonusState.eSTATE_MESSAGE_LOGIN:
			case LoginBonusEffect.ELoginBonusState.eSTATE_MESSAGE_DAY:
			case LoginBonusEffect.ELoginBonusState.eSTATE_MESSAGE_ITEM:
			case LoginBonusEffect.ELoginBonusState.eSTATE_FADE_OUT_ICON:
			case LoginBonusEffect.ELoginBonusState.eSTATE_FADE_IN_ICON:
			case LoginBonusEffect.ELoginBonusState.eSTATE_MESSAGE_NEXT:
				m_LoginBonusEffect.GoNextState();
				break;
				
			// For the timed stamp states, a tap jumps both clocks to the threshold before
			// advancing. Example: a tap at 1.2s during PUSH_STAMP sets time to 3.0, and
			// FADE_OUT_STAMP then waits until time passes 4.0, about one more second.
			case LoginBonusEffect.ELoginBonusState.eSTATE_PUSH_STAMP:
				m_LoginBonusEffect.time = m_Time = LoginBonusEffect.PUSH_STAMP_TIME;
				m_LoginBonusEffect.GoNextState();
				break;
			case LoginBonusEffect.ELoginBonusState.eSTATE_FADE_OUT_STAMP:
				m_LoginBonusEffect.time = m_Time = LoginBonusEffect.FADE_OUT_STAMP_TIME;
				m_LoginBonusEffect.GoNextState();
				break;
				
			// Taps in states not listed here, such as FADE_OUT, are consumed with no effect.
			case LoginBonusEffect.ELoginBonusState.eSTATE_MESSAGE_END:
				m_LoginBonusEffect.GoNextState();
				Fade.FadeOut(0.5f);
				break;
			}
		}
		
		// Changing to eSTATE_NONE runs _ExitLoginBonus, which deletes the effect, so later Updates
		// call no handler.
		if (m_LoginBonusEffect.state == LoginBonusEffect.ELoginBonusState.eSTATE_FADE_OUT && Fade.IsFadeOutFinish())
		{
			_ChangeState(EBonusState.eSTATE_NONE);

			DataManager.Instance().nextState = MenuManager.EMenuState.eSTATE_MYPAGE;
			GameLoader.LoadAsync("menu");
		}
	}
}
