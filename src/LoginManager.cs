/*
 * Runs the existing-account login screen as a per-frame state machine with the same exit-then-init
 * changes as the account-creation screen. Awake loads the background, header and account-setting
 * prefabs, hides the buttons and sections not used here, and labels the ID and password fields.
 * The flow is fade-in, then input. OK sends a login request and waits. Success marks the tutorial
 * finished and picks "menu", failure returns to input, and cancel or the back button picks
 * "title". The chosen scene is loaded by the fade-out state's exit handler.
 */
using UnityEngine;


public class LoginManager : MonoBehaviour {
	private ELoginState						m_State;
	private float							m_Time;
	private GameObject						m_UserIdInputObj;		///< ユーザ名入力用ウィジェット
	private GameObject						m_PasswordInputObj;		///< パスワード入力用ウィジェット
	/// <summary>
	/// Stays null until a path chooses a scene. It must be set before fade-out is entered, because
	/// that state's exit handler passes it to LoadAsync.
	/// </summary>
	private string							m_NextScene;			///< シーン終了時に遷移する次のシーン名を保持
	
	// ----------------------------------------------
	/// <summary>
	/// ステートID定義
	/// </summary>
	private enum ELoginState {
		eSTATE_NONE = -1,

		eSTATE_FADE_IN = 0,					///< 初期化用のフェードイン状態
		eSTATE_INPUT,						///< ID入力状態
		eSTATE_NETWORK_WAIT,				///< ネットワーク通信待ち状態
		eSTATE_NETWORK_ERROR,				///< ネットワークエラー状態
		eSTATE_FADE_OUT,					///< 終了演出

		eSTATE_NUM,
	};

	// ----------------------------------------------
	/// <summary>
	/// 初期化処理
	/// </summary>
	void Awake() {
		ResidentObject.Create();
		
		m_State				= ELoginState.eSTATE_NONE;
		m_Time				= 0.0f;

		// ページング
		GameObject panel = GameObject.Find("Camera/Anchor/Panel");
		GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/menu_bg", panel.transform, null);
		GameLoader.Instance().AssetLoadObject("UI/prefab/parts/id_entry/identry_headerfooter", panel.transform, null);
		GameLoader.Instance().AssetLoadObject("UI/prefab/parts/id_entry/identry_account_setting", panel.transform, null);

		//見た目的に非表示なのでだけどにゃー
		GameObject.Find("identry_account_setting/back_btn/Background").SetActive(false);
		GameObject.Find("identry_account_setting/facebook_btn/Background").SetActive(false);
		GameObject.Find("identry_account_setting/facebook_check").SetActive(false);
		GameObject.Find("identry_account_setting/twitter_btn/Background").SetActive(false);
		GameObject.Find("identry_account_setting/twitter_check").SetActive(false);
		GameObject.Find("font_new_entry").SetActive(false);
		GameObject.Find("account_setting").SetActive(false);

		m_UserIdInputObj = GameObject.Find("UserIDInput");
		m_PasswordInputObj = GameObject.Find("PassWordInput");
		// Both field labels are filled from the text table after the prefabs have loaded.
		m_UserIdInputObj.transform.Find("text_user_id").GetComponent<UILabel>().text = TextData.GetTextByID( 200070 );	// ユーザーID
		m_PasswordInputObj.transform.Find("text_password").GetComponent<UILabel>().text = TextData.GetTextByID( 200069 );	// パスワード

		UILabel contentsLabel = GameObject.Find("identry_account_setting/serif_table/text_contents").GetComponent<UILabel>();
		contentsLabel.text = TextData.GetTextByID( 200030 );	// ユーザーIDとパスワードを入力してください

		m_NextScene = null;
	}

	// ----------------------------------------------
	void Start() {
		_ChangeState( ELoginState.eSTATE_FADE_IN );
	}
	
	// ----------------------------------------------
	void Update() {
		_UpdateState();
	}
	
	// ----------------------------------------------
	/// <summary>
    /// 状態変化
    /// </summary>
	/// <param name="state">次の状態</param>
	private void _ChangeState( ELoginState state ) {
		// Runs the old state's exit before assigning the new state and running its init, which
		// resets m_Time.
		_ExitState();
		m_State = state;
		_InitState();
	}
	
	// ----------------------------------------------
	private void _InitState() {
		m_Time = 0.0f;
		switch( m_State ) {
		case ELoginState.eSTATE_FADE_IN:					_InitStateFadeIn();						break;
		case ELoginState.eSTATE_INPUT:						_InitStateInput();						break;
		case ELoginState.eSTATE_NETWORK_WAIT:				_InitStateNetworkWait();				break;
		case ELoginState.eSTATE_NETWORK_ERROR:				_InitStateNetworkError();				break;
		case ELoginState.eSTATE_FADE_OUT:					_InitStateFadeOut();					break;
		}
	}

	// ----------------------------------------------
	private void _ExitState() {
		switch( m_State ) {
		case ELoginState.eSTATE_FADE_IN:					_ExitStateFadeIn();						break;
		case ELoginState.eSTATE_INPUT:						_ExitStateInput();						break;
		case ELoginState.eSTATE_NETWORK_WAIT:				_ExitStateNetworkWait();				break;
		case ELoginState.eSTATE_NETWORK_ERROR:				_ExitStateNetworkError();				break;
		case ELoginState.eSTATE_FADE_OUT:					_ExitStateFadeOut();					break;
		}
		// Leaves the machine idle; no switch handles eSTATE_NONE.
		m_State = ELoginState.eSTATE_NONE;
	}

	// ----------------------------------------------
	private void _UpdateState() {
		switch( m_State ) {
		case ELoginState.eSTATE_FADE_IN:					_UpdateStateFadeIn();					break;
		case ELoginState.eSTATE_INPUT:						_UpdateStateInput();					break;
		case ELoginState.eSTATE_NETWORK_WAIT:				_UpdateStateNetworkWait();				break;
		case ELoginState.eSTATE_NETWORK_ERROR:				_UpdateStateNetworkError();				break;
		case ELoginState.eSTATE_FADE_OUT:					_UpdateStateFadeOut();					break;
		}

		m_Time += Time.deltaTime;
	}
	
	// ----------------------------------------------
	private void _InitStateFadeIn() {
		Fade.FadeIn( 0.5f );
	}
	private void _ExitStateFadeIn() {}
	private void _UpdateStateFadeIn() {
		if (Fade.IsFadeInFinish()) {
			_ChangeState( ELoginState.eSTATE_INPUT );
		}
	}
	
	// ----------------------------------------------
	private void _InitStateInput() {
	}
	private void _ExitStateInput() {}
	private void _UpdateStateInput() {
		// OKボタン
		CommonButton okButton = GameObject.Find("ok_btn").GetComponent<CommonButton>();
		// OK is checked first and returns. Cancel, or Utility.PushBackButton, is checked only in
		// frames where OK was not tapped, and ResetTap is called on the cancel button in either
		// case.
		if( okButton.isTap ) {
			okButton.ResetTap();
			_ChangeState( ELoginState.eSTATE_NETWORK_WAIT );
			return;
		} else {
			// キャンセルボタン
			CommonButton cancelButton = GameObject.Find("cancel_btn").GetComponent<CommonButton>();
			if( cancelButton.isTap || Utility.PushBackButton() ) {
				cancelButton.ResetTap();
				m_NextScene = "title";
				_ChangeState( ELoginState.eSTATE_FADE_OUT );
				return;
			}
		}
	}

	// ----------------------------------------------
	private void _InitStateNetworkWait() {
		UIInput userIDInput = m_UserIdInputObj.GetComponent<UIInput>();
		UIInput passWordInput = m_PasswordInputObj.GetComponent<UIInput>();

		int inputNum = 0;
		// TryParse leaves inputNum at 0 for text that is empty, non-numeric or too large for an
		// int, such as "abc" or "99999999999". In those cases the login request is sent with ID 0.
		int.TryParse(userIDInput.label.text, out inputNum);
		AppNetworkManager.Instance().RequestXmlLogin(inputNum, passWordInput.label.text);
	}

	// ----------------------------------------------
	private void _ExitStateNetworkWait() {}

	// ----------------------------------------------
	private void _UpdateStateNetworkWait() {
		// No call-type check is made here. Success resets the values, picks "menu" and marks the
		// tutorial finished. Failure resets the values and returns to input without a message.
		if( AppNetworkManager.Instance().nextSequenceOK ) {
			AppNetworkManager.Instance().ResetValue();

			m_NextScene = "menu";
			DataManager.Instance().isFinishTutorial = true;

			_ChangeState( ELoginState.eSTATE_FADE_OUT );
		} else if( AppNetworkManager.Instance().nextSequenceNG ) {
			AppNetworkManager.Instance().ResetValue();
			_ChangeState( ELoginState.eSTATE_INPUT );
		}
	}

	// ----------------------------------------------
	private void _InitStateNetworkError() {}
	// ----------------------------------------------
	private void _ExitStateNetworkError() {}
	// ----------------------------------------------
	private void _UpdateStateNetworkError() {
		// Switches to input on its first update.
		_ChangeState( ELoginState.eSTATE_INPUT );
	}
	
	// ----------------------------------------------
	private void _InitStateFadeOut() {
		Fade.FadeOut(0.5f);
	}

	// ----------------------------------------------
	private void _ExitStateFadeOut() {
		// The scene load runs in the exit handler. The fade-out update calls _ExitState directly
		// once, leaving the state as eSTATE_NONE, so the load is requested a single time.
		GameLoader.LoadAsync( m_NextScene );
	}
	// ----------------------------------------------
	private void _UpdateStateFadeOut() {
		// Polls each frame until the 0.5-second fade-out reports finished.
		if(Fade.IsFadeOutFinish()) {
			_ExitState();
		}
	}
}
