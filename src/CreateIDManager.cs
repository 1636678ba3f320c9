/*
 * Runs the new-account entry screen as a state machine that advances once per frame. Awake loads
 * the background, header and new-account prefabs, hides two sections, and sets up a system-font
 * label that shows the user-name text. Start resets the network manager and enters fade-in. Update
 * copies the name text into that label each frame and then runs the current state's update.
 * _ChangeState runs the old state's exit handler and then the new state's init handler. The main
 * path is fade-in, input, confirm dialog, dialog scale-out, register request, then fade-out, which
 * grants starter items and coins and loads "partner_select".
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;


public class CreateIDManager : MonoBehaviour {
	/// <summary>
	/// These text-table IDs are stored into m_PasswordErrorTextID by _CheckErrorPassword and later
	/// displayed by _InitStatePasswordErrorIn through TextData.GetTextByID.
	/// </summary>
	private const int TEXT_ID_PASSWORD_ERROR1 = 200074;	///< 禁則文字「&」が含まれているのでパスワードは利用できません
	private const int TEXT_ID_PASSWORD_ERROR2 = 420020;	///< 半角英数文字以外が含まれているのでパスワードは利用できません
	/// <summary>
	/// Holds the state whose update runs this frame. _ExitState sets it to eSTATE_NONE, and no
	/// switch has a case for that value, so while it is set no init, exit or update work runs.
	/// </summary>
	private ECreateIDState	m_State;
	/// <summary>
	/// Holds the target state for eSTATE_INPUT_CONFIRM_OUT, entered once the dialog's scale-out has
	/// ended. It is set just before entering that state and cleared by that state's exit handler.
	/// </summary>
	private ECreateIDState	m_NextState;

	/// <summary>
	/// Counts the seconds spent in the current state. It is reset to 0 on every state entry and
	/// increased after each frame's update.
	/// </summary>
	private float			m_Time;
	private int				m_PasswordErrorTextID;
	/// <summary>
	/// Receives errorNo from a failed register request. It is read before ResetValue is called and
	/// is kept after the return to input.
	/// </summary>
	int						m_LastNetworkErrorID;
	private GameObject		m_UserNameInputObj;		///< ユーザ名入力用ウィジェット
	private GameObject		m_PasswordInputObj;		///< パスワード入力用ウィジェット
	/// <summary>
	/// Shared by the confirm dialog states and the password-error states. Each init loads a new
	/// popup into this field, and the later states play its animations and poll isPlaying, so it
	/// must stay assigned until their out states finish.
	/// </summary>
	private GameObject		m_DialogObj;			///< どうしてもダイアログを出したいときに使用する
	private	string			m_GeneratePassword;		///< 生成したパスワードを格納しておく場所

	/// <summary>
	/// A single cryptographic generator shared by all instances; it is read only through
	/// _SecureRange.
	/// </summary>
	private static readonly RandomNumberGenerator s_PasswordRandom = new RNGCryptoServiceProvider();

	
	// ----------------------------------------------
	/// <summary>
	/// ステートID定義
	/// </summary>
	private enum ECreateIDState {
		/// <summary>
		/// eSTATE_NONE is the idle value that no switch handles. eSTATE_NUM is a count of the
		/// states, not a state.
		/// </summary>
		eSTATE_NONE = -1,

		eSTATE_FADE_IN = 0,					///< 初期化用のフェードイン状態
		eSTATE_INPUT,						///< ID入力状態
		eSTATE_INPUT_CONFIRM,				///< ID入力確認
		eSTATE_INPUT_CONFIRM_OUT,			///< ID入力確認
		eSTATE_NETWORK_WAIT,				///< ネットワーク通信待ち状態
		eSTATE_NETWORK_ERROR,				///< ネットワークエラー状態
		eSTATE_PASSWORD_ERROR_IN,			///< パスワードにエラーがあった場合（In）
		eSTATE_PASSWORD_ERROR_LOOP,			///< パスワードにエラーがあった場合（Loop）
		eSTATE_PASSWORD_ERROR_OUT,			///< パスワードにエラーがあった場合（Out）
		eSTATE_BIND_USER_NETWORK_WAIT,		///< BIND処理
		eSTATE_FADE_OUT,					///< 終了演出
		eSTATE_LOGIN,						///< ログイン処理中
		eSTATE_IAPPLOGIN,
		
		eSTATE_NUM,
	};

	// ----------------------------------------------
	/// <summary>
	/// 初期化処理
	/// </summary>
	void Awake() {
		ResidentObject.Create();
		
		m_State				= ECreateIDState.eSTATE_NONE;
		m_NextState			= ECreateIDState.eSTATE_NONE;
		m_Time				= 0.0f;
		m_PasswordErrorTextID = 0;

		m_LastNetworkErrorID = 0;

		// ページング
		GameObject panel = GameObject.Find("Camera/Anchor/Panel");
		// These loads run before the GameObject.Find calls below, which search the scene by name.
		// GameObject.Find does not return inactive objects, so the two objects deactivated here
		// cannot be found by name afterwards.
		GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/menu_bg", panel.transform, null);
		GameLoader.Instance().AssetLoadObject("UI/prefab/parts/id_entry/identry_headerfooter", panel.transform, null);
		GameLoader.Instance().AssetLoadObject("UI/prefab/parts/id_entry/identry_account_new", panel.transform, null);

		GameObject obj = GameObject.Find("account_setting");
		obj.SetActive(false);
		
		GameObject obj_sequel = GameObject.Find("data_sequel");
		obj_sequel.SetActive(false);
		
		m_UserNameInputObj = GameObject.Find("UserNameInput");
		m_PasswordInputObj = GameObject.Find("PassWordInput");
		// The name label starts empty. Its text is then drawn by a UISysFontLabel added to the
		// same object: bold black, size 34, left pivot, local x of -105. The original UILabel is
		// disabled so that only the system-font copy shows.
		m_UserNameInputObj.transform.Find("text_user_name").GetComponent<UILabel>().text = string.Empty;

		GameObject textUserName = GameObject.Find("text_user_name");
		textUserName.AddComponent<UISysFontLabel>();
		UISysFontLabel sysFontLabel = textUserName.GetComponent<UISysFontLabel>();
		sysFontLabel.AppleFontName = string.Empty;
		sysFontLabel.FontSize = 34;
		sysFontLabel.color = new Color( 0.0f, 0.0f, 0.0f, 1.0f );
		sysFontLabel.pivot = UIWidget.Pivot.Left;
		sysFontLabel.IsBold = true;
		Vector3 pos = sysFontLabel.transform.localPosition;
		pos.x = -105.0f;
		sysFontLabel.transform.localPosition = pos;
		sysFontLabel.MaxWidthPixels = 10000;	//ここ、無いと文字が折り返すので。
		textUserName.GetComponent<UILabel>().enabled = false;

		GameObject.Find("text_user_name_red").GetComponent<UILabel>().text = TextData.GetTextByID(200060);	// 半角20文字以内で入力してください
		
		UILabel contentsLabel = GameObject.Find("identry_account_new/serif_table/text_contents").GetComponent<UILabel>();
		contentsLabel.text = TextData.GetTextByID(211015);	// セリフススメ！
	}

	// ----------------------------------------------
	void Start() {
		// Network values are reset before the first state starts. Later state updates poll the
		// manager's nextSequenceOK and nextSequenceNG flags.
		AppNetworkManager.Instance().ResetValue();

		// This change starts from eSTATE_NONE, so no exit handler runs.
		_ChangeState(ECreateIDState.eSTATE_FADE_IN);
	}

	// ----------------------------------------------
	void Update() {
		// Refreshes the visible system-font label from the hidden UILabel's text before the state
		// logic runs, so the label also reflects text changed during this frame's previous
		// updates.
		GameObject textUserName = GameObject.Find("text_user_name");
		textUserName.GetComponent<UISysFontLabel>().Text = textUserName.GetComponent<UILabel>().text;

		_UpdateState();
	}
	
	// ----------------------------------------------
	/// <summary>
    /// 状態変化
    /// </summary>
	/// <param name="state">次の状態</param>
	private void _ChangeState( ECreateIDState state ) {
		// The order is exit, assign, init. For example, leaving confirm-out calls
		// _ChangeState(m_NextState), which receives eSTATE_NETWORK_WAIT by value before the exit
		// handler clears m_NextState, so the target is not lost.
		_ExitState();
		m_State = state;
		_InitState();
	}
	
	// ----------------------------------------------
	private void _InitState() {
		// m_Time is reset on every entry, including a change back into the same state.
		m_Time = 0.0f;
		switch( m_State ) {
		case ECreateIDState.eSTATE_FADE_IN:					_InitStateFadeIn();						break;
		case ECreateIDState.eSTATE_INPUT:					_InitStateInput();						break;
		case ECreateIDState.eSTATE_INPUT_CONFIRM:			_InitStateInputConfirm();				break;
		case ECreateIDState.eSTATE_INPUT_CONFIRM_OUT:		_InitStateInputConfirmOut();			break;
		case ECreateIDState.eSTATE_NETWORK_WAIT:			_InitStateNetworkWait();				break;
		case ECreateIDState.eSTATE_NETWORK_ERROR:			_InitStateNetworkError();				break;
		case ECreateIDState.eSTATE_BIND_USER_NETWORK_WAIT:	_InitStateBindUserNetworkWait();		break;
		case ECreateIDState.eSTATE_PASSWORD_ERROR_IN:		_InitStatePasswordErrorIn();			break;
		case ECreateIDState.eSTATE_PASSWORD_ERROR_LOOP:		_InitStatePasswordErrorLoop();			break;
		case ECreateIDState.eSTATE_PASSWORD_ERROR_OUT:		_InitStatePasswordErrorOut();			break;
		case ECreateIDState.eSTATE_FADE_OUT:				_InitStateFadeOut();					break;
		case ECreateIDState.eSTATE_LOGIN:					_InitLogin();							break;
		case ECreateIDState.eSTATE_IAPPLOGIN:				_InitIAPPLogin();							break;
		}
	}

	// ----------------------------------------------
	private void _ExitState() {
		switch( m_State ) {
		case ECreateIDState.eSTATE_FADE_IN:					_ExitStateFadeIn();						break;
		case ECreateIDState.eSTATE_INPUT:					_ExitStateInput();						break;
		case ECreateIDState.eSTATE_INPUT_CONFIRM:			_ExitStateInputConfirm();				break;
		case ECreateIDState.eSTATE_INPUT_CONFIRM_OUT:		_ExitStateInputConfirmOut();			break;
		case ECreateIDState.eSTATE_NETWORK_WAIT:			_ExitStateNetworkWait();				break;
		case ECreateIDState.eSTATE_NETWORK_ERROR:			_ExitStateNetworkError();				break;
		case ECreateIDState.eSTATE_BIND_USER_NETWORK_WAIT:	_ExitStateBindUserNetworkWait();		break;
		case ECreateIDState.eSTATE_PASSWORD_ERROR_IN:		_ExitStatePasswordErrorIn();			break;
		case ECreateIDState.eSTATE_PASSWORD_ERROR_LOOP:		_ExitStatePasswordErrorLoop();			break;
		case ECreateIDState.eSTATE_PASSWORD_ERROR_OUT:		_ExitStatePasswordErrorOut();			break;
		case ECreateIDState.eSTATE_FADE_OUT:				_ExitStateFadeOut();					break;
		case ECreateIDState.eSTATE_LOGIN:					_ExitLogin();							break;
		case ECreateIDState.eSTATE_IAPPLOGIN:				_ExitIAPPLogin();							break;
		}
		// Because this leaves the machine idle, a direct _ExitState call, as in the fade-out
		// update, stops all later state updates.
		m_State = ECreateIDState.eSTATE_NONE;
	}

	// ----------------------------------------------
	private void _UpdateState() {
		switch( m_State ) {
		case ECreateIDState.eSTATE_FADE_IN:					_UpdateStateFadeIn();					break;
		case ECreateIDState.eSTATE_INPUT:					_UpdateStateInput();					break;
		case ECreateIDState.eSTATE_INPUT_CONFIRM:			_UpdateStateInputConfirm();				break;
		case ECreateIDState.eSTATE_INPUT_CONFIRM_OUT:		_UpdateStateInputConfirmOut();			break;
		case ECreateIDState.eSTATE_NETWORK_WAIT:			_UpdateStateNetworkWait();				break;
		case ECreateIDState.eSTATE_NETWORK_ERROR:			_UpdateStateNetworkError();				break;
		case ECreateIDState.eSTATE_BIND_USER_NETWORK_WAIT:	_UpdateStateBindUserNetworkWait();	 	break;
		case ECreateIDState.eSTATE_PASSWORD_ERROR_IN:		_UpdateStatePasswordErrorIn();			break;
		case ECreateIDState.eSTATE_PASSWORD_ERROR_LOOP:		_UpdateStatePasswordErrorLoop();		break;
		case ECreateIDState.eSTATE_PASSWORD_ERROR_OUT:		_UpdateStatePasswordErrorOut();			break;
		case ECreateIDState.eSTATE_FADE_OUT:				_UpdateStateFadeOut();					break;
		case ECreateIDState.eSTATE_LOGIN:					_UpdateLogin();							break;
		case ECreateIDState.eSTATE_IAPPLOGIN:				_UpdateIAPPLogin();							break;
		}

		// The time is added after the switch, so it keeps growing even while the state is
		// eSTATE_NONE.
		m_Time += Time.deltaTime;
	}
	
	// ----------------------------------------------
	private void _InitStateFadeIn() {
		Fade.FadeIn(0.5f);
	}
	private void _ExitStateFadeIn() {}
	private void _UpdateStateFadeIn() {
		// Polls each frame until the 0.5-second fade started in the init handler reports finished.
		if (Fade.IsFadeInFinish()) {
			_ChangeState(ECreateIDState.eSTATE_INPUT);
		}
	}
	
	// ----------------------------------------------
	private void _InitStateInput() {
		// Enabled on entry and disabled in _UpdateStateInput when OK is tapped. The null check
		// leaves alone a widget that has no BoxCollider.
		BoxCollider boxCollider = m_UserNameInputObj.GetComponent<BoxCollider>();
		if( boxCollider != null ) {
			boxCollider.enabled = true;
		}
	}
	private void _ExitStateInput() {}
	private void _UpdateStateInput() {
		// OKボタン
		CommonButton okButton = GameObject.Find("CreateButton").GetComponent<CommonButton>();
		if( okButton.isTap == true ) {
			okButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);
			BoxCollider boxCollider = m_UserNameInputObj.GetComponent<BoxCollider>();
			if( boxCollider != null ) {
				boxCollider.enabled = false;
			}
			_ChangeState( ECreateIDState.eSTATE_INPUT_CONFIRM );
		}
	}
	
	// ----------------------------------------------
	private void _InitStateInputConfirm() {
		// ダイアログ初期化
		GameObject panel = GameObject.Find("popup_Camera/Anchor/Panel(POPUP)");

		// ユーザー名確認ダイアログ
		m_DialogObj = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/id_entry/identry_confirm_dialog", panel.transform, null);
		// The stop type is eTYPE_NONE during scale_in. Both dialog buttons switch it to
		// eTYPE_DESTROY before they play scale_out.
		m_DialogObj.GetComponent<ObnerenAnimation>().SetStopType( ObnerenAnimation.EStopType.eTYPE_NONE );
		m_DialogObj.animation.Play("scale_in");
		PauseManager.SetPause(false, 1022);
		
		// テキスト差し替え
		UILabel contentsLabel = m_DialogObj.transform.FindChild("text_contents").GetComponent<UILabel>();
		// The tag in the dialog text is replaced with the name currently in the text_user_name
		// label. The result is then moved into a system-font label: the UILabel is disabled, its
		// local z is lowered by 1, and its own text is emptied after being copied.
		contentsLabel.text = Utility.ConvertTagToString(contentsLabel.text, GameObject.Find("text_user_name").GetComponent<UILabel>().text, ETagType.eTAG_STRING, 0);

		// A UISysFontLabel is added only if the label does not already have one.
		UISysFontLabel sysFontLabel = contentsLabel.GetComponent<UISysFontLabel>();
		if( sysFontLabel == null ) {
			contentsLabel.gameObject.AddComponent<UISysFontLabel>();
			sysFontLabel = contentsLabel.GetComponent<UISysFontLabel>();
		}
		contentsLabel.enabled = false;
		sysFontLabel.AppleFontName = string.Empty;
		sysFontLabel.Text = contentsLabel.text;
		sysFontLabel.color = new Color( 0.0f, 0.0f, 0.0f, 1.0f );
		sysFontLabel.FontSize = 35;
		sysFontLabel.pivot = contentsLabel.pivot;
		sysFontLabel.IsBold = true;
		sysFontLabel.Alignment = SysFont.Alignment.CENTER;
		Vector3 position = contentsLabel.transform.localPosition;
		position.z -= 1;
		contentsLabel.transform.localPosition = position;
		contentsLabel.text = string.Empty;
	}

	// ----------------------------------------------
	private void _ExitStateInputConfirm() {}

	// ----------------------------------------------
	private void _UpdateStateInputConfirm() {
		// キャンセルボタン
		CommonButton cancelButton = GameObject.Find("cancel_btn").GetComponent<CommonButton>();
		// Cancel starts the scale-out and returns to input immediately, without waiting for the
		// animation to finish.
		if( cancelButton.isTap ) {
			cancelButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel", false);
			m_DialogObj.GetComponent<ObnerenAnimation>().SetStopType( ObnerenAnimation.EStopType.eTYPE_DESTROY );
			m_DialogObj.animation.Play("scale_out");
			_ChangeState( ECreateIDState.eSTATE_INPUT );
		}

		// OKボタン
		CommonButton okButton = GameObject.Find("ok_btn").GetComponent<CommonButton>();
		// OK closes the dialog, stores eSTATE_NETWORK_WAIT as the next state, and waits in
		// confirm-out until scale_out ends before the request is sent.
		if( okButton.isTap ) {
			okButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);
			MenuUtility.CloseDialog( m_DialogObj, string.Empty );
			m_DialogObj.GetComponent<ObnerenAnimation>().SetStopType( ObnerenAnimation.EStopType.eTYPE_DESTROY );
			m_DialogObj.animation.Play("scale_out");
			m_NextState = ECreateIDState.eSTATE_NETWORK_WAIT;
			_ChangeState( ECreateIDState.eSTATE_INPUT_CONFIRM_OUT );
		}
	}

	// ----------------------------------------------
	private void _InitStateInputConfirmOut() {}
	private void _ExitStateInputConfirmOut() {
		m_NextState = ECreateIDState.eSTATE_NONE;
		m_DialogObj = null;
	}
	private void _UpdateStateInputConfirmOut() {
		// Checked each frame. On the OK path, m_NextState holds eSTATE_NETWORK_WAIT.
		if( m_DialogObj.animation.isPlaying == false ) {
			_ChangeState( m_NextState );
		}
	}
	private void _ExitIAPPLogin() {}
	// ----------------------------------------------
	private void _InitIAPPLogin() {
		// The update handler then polls nextSequenceOK first and nextSequenceNG second.
		AppNetworkManager.Instance().RequestXmlUpdateData();
	}
	// ----------------------------------------------
	private void _UpdateIAPPLogin() {
		// 成功なら、あらたに状態を起動する
		if(AppNetworkManager.Instance().nextSequenceOK) {
			_ChangeState( ECreateIDState.eSTATE_FADE_OUT );
			return;
		}
		if(AppNetworkManager.Instance().nextSequenceNG) {
			AppNetworkManager.Instance().ResetValue ();
			_ChangeState( ECreateIDState.eSTATE_NETWORK_ERROR );
		}
	}
	// ----------------------------------------------
	private void _InitLogin() {
		// Sends the login_passwd and gameNickName stored in PlatformsUnity; the nickname is set in
		// _InitStateNetworkWait.
		AppNetworkManager.Instance().RequestXmlCreateUser(PlatformsUnity.Instance.login_passwd, PlatformsUnity.Instance.gameNickName, true);
	}
	// ----------------------------------------------
	private void _ExitLogin() {
	}
	// ----------------------------------------------
	private void _UpdateLogin() {
		// The flags are read only when IsCallTypeCorrect accepts the create-user call type;
		// otherwise the state keeps waiting. Both outcomes call ResetValue, and a failure returns
		// to input.
		if(AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_CREAT_USER)) {
			if(AppNetworkManager.Instance().nextSequenceOK) {
				AppNetworkManager.Instance().ResetValue();
				_ChangeState( ECreateIDState.eSTATE_FADE_OUT );
				return;
			}
			if(AppNetworkManager.Instance().nextSequenceNG) {
				AppNetworkManager.Instance().ResetValue();
				_ChangeState( ECreateIDState.eSTATE_INPUT );
				return;
			}
		}
	}
	
	// ----------------------------------------------
	private void _InitStateNetworkWait() {
		UIInput userNameInput = m_UserNameInputObj.GetComponent<UIInput>();

		// ニックネームの保持
		PlatformsUnity.Instance.gameNickName = userNameInput.label.text;

		AppNetworkManager.Instance().RequestXmlRegisterPlatforms(userNameInput.label.text);
	}

	// ----------------------------------------------
	private void _ExitStateNetworkWait() {}

	// ----------------------------------------------
	private void _UpdateStateNetworkWait() {
		// The flags are read only when IsCallTypeCorrect accepts the register-platforms call type.
		// Success resets the values and fades out. Failure stores errorNo first, then resets the
		// values and returns to input without showing a dialog.
		if( AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_REGISTER_PLATFORMS ) ) {
			if( AppNetworkManager.Instance().nextSequenceOK ) {
				AppNetworkManager.Instance().ResetValue();
				_ChangeState( ECreateIDState.eSTATE_FADE_OUT );
				return;
			} else if(AppNetworkManager.Instance().nextSequenceNG) {
				m_LastNetworkErrorID = AppNetworkManager.Instance().errorNo;
				AppNetworkManager.Instance().ResetValue();
				_ChangeState( ECreateIDState.eSTATE_INPUT );
				return;
			}
		}
	}

	// ----------------------------------------------
	private void _InitStateBindUserNetworkWait() {}
	// ----------------------------------------------
	private void _ExitStateBindUserNetworkWait() {}
	// ----------------------------------------------
	private void _UpdateStateBindUserNetworkWait() {
		// Both outcomes reset the values and go to fade-out; only the debug log differs.
		if( AppNetworkManager.Instance().nextSequenceOK ) {
			Debug.Log("######## OK Bind success! ");

			AppNetworkManager.Instance().ResetValue();
			_ChangeState( ECreateIDState.eSTATE_FADE_OUT );
		} else if( AppNetworkManager.Instance().nextSequenceNG ) {
			Debug.Log("######## NG Bind failed! ");

			AppNetworkManager.Instance().ResetValue();
			_ChangeState( ECreateIDState.eSTATE_FADE_OUT );
		}
	}

	// ----------------------------------------------
	private void _InitStateNetworkError() {}
	// ----------------------------------------------
	private void _ExitStateNetworkError() {}
	// ----------------------------------------------
	private void _UpdateStateNetworkError() {
		// This state does no work of its own and switches to input on its first update.
		_ChangeState( ECreateIDState.eSTATE_INPUT );
	}

	// ----------------------------------------------
	private void _InitStatePasswordErrorIn() {
		// ダイアログ初期化
		GameObject panel = GameObject.Find("popup_Camera/Anchor/Panel(POPUP)");
		// The alert text comes from m_PasswordErrorTextID, so _CheckErrorPassword must run before
		// this state is entered. Otherwise the 0 set in Awake is used as the text ID.
		m_DialogObj = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/id_entry/identry_alert_dialog", panel.transform, null);
		m_DialogObj.GetComponent<ObnerenAnimation>().SetStopType( ObnerenAnimation.EStopType.eTYPE_NONE );
		m_DialogObj.animation.Play("scale_in");
		PauseManager.SetPause(false, 1022);
		
		// テキスト差し替え
		UILabel contentsLabel = m_DialogObj.transform.FindChild("text_contents").GetComponent<UILabel>();
		contentsLabel.text = TextData.GetTextByID(m_PasswordErrorTextID);
	}
	// ----------------------------------------------
	private void _ExitStatePasswordErrorIn() {}
	// ----------------------------------------------
	private void _UpdateStatePasswordErrorIn() {
		// Sequence: In waits for scale_in, Loop waits for OK and sets the destroy stop type, and
		// Out plays scale_out and returns to input when it ends.
		if( m_DialogObj.animation.isPlaying == false ) {
			_ChangeState( ECreateIDState.eSTATE_PASSWORD_ERROR_LOOP );
		}
	}
	// ----------------------------------------------
	private void _InitStatePasswordErrorLoop() {}
	// ----------------------------------------------
	private void _ExitStatePasswordErrorLoop() {}
	// ----------------------------------------------
	private void _UpdateStatePasswordErrorLoop() {
		// OKボタン
		CommonButton okButton = m_DialogObj.transform.Find("ok_btn").GetComponent<CommonButton>();
		if( okButton.isTap ) {
			okButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);
			MenuUtility.CloseDialog( m_DialogObj, string.Empty );
			m_DialogObj.GetComponent<ObnerenAnimation>().SetStopType( ObnerenAnimation.EStopType.eTYPE_DESTROY );
			_ChangeState( ECreateIDState.eSTATE_PASSWORD_ERROR_OUT );
		}
	}
	
	// ----------------------------------------------
	private void _InitStatePasswordErrorOut() {
		m_DialogObj.animation.Play("scale_out");
	}
	// ----------------------------------------------
	private void _ExitStatePasswordErrorOut() {}
	// ----------------------------------------------
	private void _UpdateStatePasswordErrorOut() {
		if( m_DialogObj.animation.isPlaying == false ) {
			_ChangeState( ECreateIDState.eSTATE_INPUT );
		}
	}
	
	// ----------------------------------------------
	private void _InitStateFadeOut() {
		// Runs on every entry to fade-out, including the bind and update-data paths. It copies the
		// entered name into the player data, adds one of each of the three item types, and sets
		// the coin count to 250 rather than adding to it.
		UIInput userNameInput = m_UserNameInputObj.GetComponent<UIInput>();
		DataManager dm = DataManager.Instance();

		if( dm != false )
		{
			dm.playerData.userName = userNameInput.label.text;
		}

		PlayerData playerData = dm.playerData;
		playerData.itemData.AddItemNum( ItemData.EItemType.eITEM_TYPE_COIN_120, 1 );
		playerData.itemData.AddItemNum( ItemData.EItemType.eITEM_TYPE_LONG_PUSHER, 1 );
		playerData.itemData.AddItemNum( ItemData.EItemType.eITEM_TYPE_WALL, 1 );
		playerData.coin			= 250;

		Fade.FadeOut( 0.5f );
	}

	// ----------------------------------------------
	private void _ExitStateFadeOut() {}
	// ----------------------------------------------
	private void _UpdateStateFadeOut() {
		// When the fade finishes, the next scene starts loading and _ExitState leaves the state as
		// eSTATE_NONE. This branch then never runs again, so LoadAsync is requested only once.
		if(Fade.IsFadeOutFinish()) {
			GameLoader.LoadAsync( "partner_select" );
			_ExitState();
		}
	}
	
	// ----------------------------------------------
	/// <summary>
    /// パスワードの文字列チェック
    /// </summary>
	/// <param name="password">チェックパスワード</param>
	/// <returns>エラーがあるかどうか</returns>
	private bool _CheckErrorPassword( string password ) {
		// "&" is checked first. For example, "ab&!" gets ERROR1, "abc!" gets ERROR2, and "abc1"
		// returns false and leaves the ID unchanged. An empty string fails the regex and gets
		// ERROR2. A null string throws at Contains.
		bool result = false;
		if( password.Contains( "&" ) == true ) {
			m_PasswordErrorTextID = TEXT_ID_PASSWORD_ERROR1;	///< 禁則文字「&」が含まれているのでパスワードは利用できません
			result = true;
		} else if( _IsShiftJis( password ) == true ) {
			m_PasswordErrorTextID = TEXT_ID_PASSWORD_ERROR2;	///< 半角英数文字以外が含まれているのでパスワードは利用できません
			result = true;
		}
		return result;
	}
	
	// ----------------------------------------------
	/// <summary>
    /// ShiftJISコード判断処理
    /// </summary>
	/// <param name="str">判断したい文字</param>
	/// <returns>true:ShiftJIS</returns>
	private bool _IsShiftJis( string str ) {
		bool result = false;
		// Returns true for any string that is not one or more ASCII letters or digits. For
		// example, "", "ab c" and "パス1" all return true.
		if( Regex.IsMatch( str, @"^[a-zA-Z0-9]+$" ) == false ) {
			result = true;
		}
		return result;
	}

	private static bool _IsEccentricError(int error) {

		// Both ranges are inclusive. For example, 100005 and 100200 return true, while 100011 and
		// 100199 return false.
		if ( 100001 <= error && error <= 100010 ) {
			return true;
		}
		if ( 100200 <= error && error <= 100210 ) {
			return true;
		}
		return false;
	}

	// ----------------------------------------------
	/// <summary>
	/// 0以上max未満の乱数を暗号論的乱数生成器から取得
	/// </summary>
	private static int _SecureRange( int max ) {
		// Four random bytes are read as an unsigned 32-bit value and reduced modulo max, so max 62
		// gives a value from 0 to 61. max must be positive, because unsigned modulo by 0 throws
		// DivideByZeroException.
		byte[] bytes = new byte[4];
		s_PasswordRandom.GetBytes( bytes );
		return (int)( BitConverter.ToUInt32( bytes, 0 ) % (uint)max );
	}

	// ----------------------------------------------
	/// <summary>
	/// パスワードの自動生成処理
	/// </summary>
	private string makeGeneratePassword() {
		// 生成する文字列の長さ
		int   password_length = 6;
		// アルファベット
		string alphabets="abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
		// 数値
		string numerics = "0123456789";

		// アルファベットと数値
		string source = alphabets + numerics;
		
		// Six characters are drawn from the 62-character set, then one letter and one digit are
		// appended. The result is always 8 characters long with at least one letter and one digit;
		// for example, "aB3xQ9" plus "k" and "7" gives "aB3xQ9k7".
		StringBuilder source_func = new StringBuilder(password_length);
		
		// 指定文字数に成るまで、ランダムに取得した文字を追加
		for(int i = 0; i < password_length; i++)
		{
			int index = _SecureRange(source.Length);
			Char c = source[index];
			source_func.Append( c );
			
		}

		// 世の中の標準的な事情を考えて、
		// 可能な限り英数字混合になるよう考慮
		source_func.Append( alphabets[ _SecureRange(alphabets.Length) ] );
		source_func.Append( numerics[ _SecureRange(numerics.Length) ] );

		return source_func.ToString();
	}
}
