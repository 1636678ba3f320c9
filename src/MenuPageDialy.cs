/*
 * Menu page shown when the day changes. It pops up a dialog, waits for OK, requests login bonus
 * data and records the last bonus time. It then either returns control to the menu manager or
 * fades out and loads the bonus scene. Update drives a state machine: _ChangeState runs the old
 * state's exit handler and then the new state's init handler, and each frame runs the current
 * state's update handler. PlayIn starts the machine and stores the page to return to. The
 * loginBonus and bonusInOneDay flags are cleared when the request goes out, nothing in this class
 * sets them true, and their values when the response arrives choose the route out.
 */
using UnityEngine;
using System;

/**
 * 日付変更時のメニュー
 */
public class MenuPageDialy : MenuPageBase
{
	/// <summary>
	/// IN plays the dialog's opening animation, LOOP waits for OK, NETWORK_WAIT waits for the login
	/// bonus response, DIALY_OUT plays the closing animation, and FADE_OUT fades the screen before
	/// the bonus scene loads. NONE means the machine is idle.
	/// </summary>
	public enum EMenuDialyState
	{
		eSTATE_DIALY_NONE = -1,
		eSTATE_DIALY_IN = 0,
		eSTATE_DIALY_LOOP,
		eSTATE_DIALY_NETWORK_WAIT,
		eSTATE_DIALY_OUT,
		eSTATE_FADE_OUT,

		eSTATE_DIALY_MAX
	}

	/// <summary>
	/// Hour before which the current time counts as the previous day: at 03:00 the previous day's
	/// date is recorded, and at 05:00 or later today's date is recorded.
	/// </summary>
	private const int CHANGE_BONUS_HOUR_TIME = 5;
	private const string PREFAB_PATH = "UI/prefab/parts/menu/announcement/";

	private const string POPUP_RESOURCE_NAME = "dialog_change_day";
	private const string POPUP_PANEL_NAME = "Panel(POPUP)";

	private const string BG_NAME = "menu_bg";
	private const string IN_ANIM_POPUP_NAME = "scale_in";
	private const string OUT_ANIM_POPUP_NAME = "scale_out";

	private const int TEXT_ID_INFO = 410002;


	// 現在のステート
	private EMenuDialyState m_State;

	/// <summary>
	/// Menu state index requested when the page closes normally, cast to MenuManager.EMenuState.
	/// </summary>
	private int m_BaseNextPage;

	private bool m_LoginBonus;

	private bool m_BonusInOneDay;

	private Transform m_PopupPanel;



	public bool loginBonus
	{
		get{ return m_LoginBonus; }
		set{ m_LoginBonus = value; }
	}

	public bool bonusInOneDay
	{
		get{ return m_BonusInOneDay; }
		set{ m_BonusInOneDay = value; }
	}



	// コンストラクタ
	public MenuPageDialy ()
	{
		m_State = EMenuDialyState.eSTATE_DIALY_NONE;
		m_BaseNextPage = 0;
		m_LoginBonus = false;
		m_BonusInOneDay = false;

		// The popup panel is looked up by name here, so that object must exist in the scene when
		// the page is constructed.
		m_PopupPanel = GameObject.Find (POPUP_PANEL_NAME).transform;
	}
	
	~MenuPageDialy ()
	{
		
	}

	// 更新
	public override void Update ()
	{	
		_UpdateState ();
	}

	// メニューが開かれたときの処理
	public override void PlayIn (int pageStateIndex)
    {
		m_BaseNextPage = pageStateIndex;
		_ChangeState(EMenuDialyState.eSTATE_DIALY_IN);
	}

	// メニューが閉じられたときの処理
	public override void PlayOut ()
    {
		
	}

	// オブジェクトの削除が完了したか
	public override bool IsObjectDestroy ()
	{
		// Becomes true once leaving the DIALY_OUT state destroys the dialog.
		return m_DialogObject == null;
	}

	public override bool IsPlayIn ()
	{
		// True only while the opening animation state is active.
		if (m_State == EMenuDialyState.eSTATE_DIALY_IN) {
			return true;
		}
		return false;
	}

	public override bool IsPlayOut ()
	{
		if (m_State == EMenuDialyState.eSTATE_DIALY_OUT) {
			return true;
		}
		return false;
	}

	#region ステートマシン
	
	//-----------------------------------------------------------------------------------------------
	// ステートの変更
	private void _ChangeState( EMenuDialyState state )
	{
		// The exit handler runs before m_State changes, so it still sees the old state.
		_ExitState ();

		m_State = state;
		
		_InitState( );	
	}

	private void _InitState( )
	{
		switch( m_State )
		{
			case EMenuDialyState.eSTATE_DIALY_IN:
				_InitStateDialyIn();
				break;

			case EMenuDialyState.eSTATE_DIALY_LOOP:
				_InitStateDialyLoop();
                break;

			case EMenuDialyState.eSTATE_DIALY_NETWORK_WAIT:
				_InitStateDialyNetworkWait();
				break;

			case EMenuDialyState.eSTATE_DIALY_OUT:
				_InitStateDialyOut();
				break;

			case EMenuDialyState.eSTATE_FADE_OUT:
				_InitStateFadeOut();
				break;

		}
	}
	
	private void _UpdateState( )
	{
		switch( m_State )
		{
			case EMenuDialyState.eSTATE_DIALY_IN:
				_UpdateStateDialyIn();
				break;

			case EMenuDialyState.eSTATE_DIALY_LOOP:
				_UpdateStateDialyLoop();
				break;

			case EMenuDialyState.eSTATE_DIALY_NETWORK_WAIT:
				_UpdateStateDialyNetworkWait();
				break;

			case EMenuDialyState.eSTATE_DIALY_OUT:
				_UpdateStateDialyOut();
				break;

			case EMenuDialyState.eSTATE_FADE_OUT:
				_UpdateStateFadeOut();
				break;

		}
	}
	
	
	private void _ExitState( )
	{
		switch( m_State )
		{
			case EMenuDialyState.eSTATE_DIALY_IN:
				_ExitStateDialyIn();
				break;

			case EMenuDialyState.eSTATE_DIALY_LOOP:
				_ExitStateDialyLoop();
				break;

			case EMenuDialyState.eSTATE_DIALY_NETWORK_WAIT:
				_ExitStateDialyNetworkWait();
				break;

			case EMenuDialyState.eSTATE_DIALY_OUT:
				_ExitStateDialyOut();
				break;

			case EMenuDialyState.eSTATE_FADE_OUT:
				_ExitStateFadeOut();
				break;
		}
		// The machine is left at NONE, which has no update case. The direct _ExitState calls in
		// the out and fade states therefore stop all further updates.
		m_State = EMenuDialyState.eSTATE_DIALY_NONE;
	}
	#endregion
	
	//-----------------------------------------------------------------------------------------------
	private void _InitStateDialyIn()
	{
		LoadBgObject (BG_NAME);
		// The dialog is instantiated under the popup panel found in the constructor.
		m_DialogObject = GameLoader.Instance ().AssetLoadObject (PREFAB_PATH + POPUP_RESOURCE_NAME, m_PopupPanel, null);

		UILabel label = m_DialogObject.transform.Find("text").GetComponent<UILabel>();
		label.text = TextData.GetTextByID(TEXT_ID_INFO);

		m_DialogObject.animation.Play (IN_ANIM_POPUP_NAME);

		// The camera mask is off during the opening animation and is turned back on when LOOP
		// begins.
		CameraMask.Instance().CameraMaskAllOff();
	}
	private void _UpdateStateDialyIn()
	{
		// Stays in this state until the opening animation finishes.
		if (!m_DialogObject.animation.isPlaying) {
			_ChangeState (EMenuDialyState.eSTATE_DIALY_LOOP);
		}
	}
	private void _ExitStateDialyIn()
	{
	}
	
	//-----------------------------------------------------------------------------------------------
	private void _InitStateDialyLoop()
	{
		CameraMask.Instance().CameraMaskAllOn();
	}

	private void _UpdateStateDialyLoop()
	{
		CommonButton okButton = m_DialogObject.transform.Find("ok_btn").GetComponent<CommonButton>();
		if (okButton.isTap) {
			// The tap is cleared so the same press is not handled again.
			okButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide",false);
			_ChangeState(EMenuDialyState.eSTATE_DIALY_NETWORK_WAIT);
		}
	}
	
	private void _ExitStateDialyLoop()
	{
	}
	
	//-----------------------------------------------------------------------------------------------
	private void _InitStateDialyNetworkWait()
	{
		// ボーナスデータDL
		AppNetworkManager.Instance ().RequestXmlLoginBonus ();

		m_BonusInOneDay = false;
		m_LoginBonus = false;
	}
	private void _UpdateStateDialyNetworkWait()
	{
		// Reacts only once the current call type is the login bonus call. If neither the OK nor
		// the NG flag is set, the state keeps waiting.
		if (AppNetworkManager.Instance ().IsCallTypeCorrect (AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_BONUS)) {
			if (AppNetworkManager.Instance ().nextSequenceOK) {
				AppNetworkManager.Instance ().ResetValue ();

				// Builds a yyyy/MM/dd date, moved back one day before 05:00, and stores it with
				// ,05:00:00 appended.
				string dateNowStr = DateTime.Now.ToString("yyyy/MM/dd");
				var dateNow = DateTime.Now;
				int hour = dateNow.Hour;
				// 00-05時までは前日扱い
				if(hour < CHANGE_BONUS_HOUR_TIME)
				{
					var dateBefore = dateNow.AddDays(-1);
					dateNowStr = dateBefore.ToString("yyyy/MM/dd");
				}

					// じかん
				DataManager.Instance().loginBonusData.lastBonusTime = dateNowStr + ",05:00:00";

				_ChangeState (EMenuDialyState.eSTATE_DIALY_OUT);
			} else if (AppNetworkManager.Instance ().nextSequenceNG) {
				AppNetworkManager.Instance ().ResetValue ();

				// On failure, the bonus scene route is cancelled, and the bonus time is recorded
				// only if bonusInOneDay was set while waiting.
				m_LoginBonus = false;

				if(m_BonusInOneDay)
				{
					string dateNowStr = DateTime.Now.ToString("yyyy/MM/dd");
					var dateNow = DateTime.Now;
					int hour = dateNow.Hour;
					// 00-05時までは前日扱い
					if(hour < CHANGE_BONUS_HOUR_TIME)
					{
						var dateBefore = dateNow.AddDays(-1);
						dateNowStr = dateBefore.ToString("yyyy/MM/dd");
					}
					
					// じかん
					DataManager.Instance().loginBonusData.lastBonusTime = dateNowStr + ",05:00:00";
				}


				_ChangeState (EMenuDialyState.eSTATE_DIALY_OUT);
			}

		}
	}
	private void _ExitStateDialyNetworkWait()
	{
	}
	
	//-----------------------------------------------------------------------------------------------
	private void _InitStateDialyOut()
	{
		m_DialogObject.animation.Play (OUT_ANIM_POPUP_NAME);

		CameraMask.Instance().CameraMaskAllOff();
	}
	private void _UpdateStateDialyOut()
	{
		if (!m_DialogObject.animation.isPlaying) {
			// Once the closing animation ends, a pending login bonus leads to the fade state.
			// Otherwise control returns to the stored page.
			if(m_LoginBonus)
			{
				// The change runs _ExitStateDialyOut, so the dialog is destroyed before the fade
				// starts.
				_ChangeState (EMenuDialyState.eSTATE_FADE_OUT);
			}
			else
			{
				MenuManager.Instance().usingDialy = false;
				MenuManager.Instance ().RequestNextState ((MenuManager.EMenuState)m_BaseNextPage, 0);
				CameraMask.Instance().CameraMaskAllOn();
				// Exiting directly runs _ExitStateDialyOut, which destroys the dialog, and leaves
				// the machine at NONE.
				_ExitState ();
			}

		}

	}
	private void _ExitStateDialyOut()
	{
		UnityEngine.Object.Destroy (m_DialogObject);
		// Clearing the reference is what makes IsObjectDestroy report true.
		m_DialogObject = null;
	}
		
	//-----------------------------------------------------------------------------------------------
	private void _InitStateFadeOut()
	{
		MenuManager.Instance().usingDialy = false;
		// Clears usingDialy before starting a half-second fade, matching the normal exit path.
		Fade.FadeOut (0.5f);
	}
	private void _UpdateStateFadeOut()
	{
		// フェードアウト完了
		if (Fade.IsFadeOutFinish ()) {
			// Loads the bonus scene asynchronously only after the fade finishes, then idles the
			// machine.
			GameLoader.LoadAsync( "bonus" );
			CameraMask.Instance().CameraMaskAllOn();
			_ExitState ();
		}
	}
	private void _ExitStateFadeOut()
	{
	}

}
