/*
 * Runs the title scene as a state machine. Awake loads the title prefab, Start enters fade-in, and
 * each frame Update calls the handler for the current state; those handlers poll AppNetworkManager
 * flags, fades, animations or dialog results and then call _ChangeState. _ChangeState runs the old
 * state's exit handler, stores the new state and runs its init handler, and some init handlers
 * switch again at once. The usual path runs fade-in, version request, stock receipt redemption,
 * title animation, tap-to-start, asset bundle download, platform login and fade-out. The fade-out
 * exit handler then picks the next scene from m_ButtonType.
 */
using System;
using System.IO;
using UnityEngine;

public class TitleManager : MonoBehaviour
{
	/// <summary>
	/// The values start at -1, so eSTATE_NONE has no case in the three dispatch switches and no
	/// handler runs while it is current. eSTATE_NUM only counts the real states.
	/// </summary>
	private enum ETitleState
	{
		eSTATE_NONE = -1,
		eSTATE_FADE_IN,
		eSTATE_NETWORK_WAIT,
		eSTATE_NETWORK_ERROR,
		eSTATE_STOCK_RECEIPT_WAIT,
		eSTATE_STOCK_RECEIPT_ERROR,
		eSTATE_STOCK_RECEIPT_RESULT,
		eSTATE_ANIMATION,
		eSTATE_TAP_TO_START,
		eSTATE_WAIT_DEVICETOKEN,
		eSTATE_SEND_DEVICETOKEN,
		eSTATE_ASSET_LOAD,
		eSTATE_ASSET_LOAD_NETWORK_WAIT,
		eSTATE_ASSET_LOAD_NETWORK_ERROR,
		eSTATE_CREATE,
		eSTATE_INHERIT_INFO_NETWORK_WAIT,
		eSTATE_INHERIT_INFO_NETWORK_ERROR,
		eSTATE_CONFIRM_RESUME_QUEST,
		eSTATE_CONFIRM_RESUME_QUEST_2,
		eSTATE_PLATFORM_LOGIN,
		eSTATE_USERDATA_RECOVER,
		eSTATE_FADE_OUT,
		eSTATE_APP_QUIT,
		eSTATE_APP_QUIT_WAIT,
		eSTATE_CLOSE,
		eSTATE_LOGIN_DOWNJOY,
		eSTATE_NUM
	}

	/// <summary>
	/// Chooses what _ExitStateFadeOut loads once the fade-out ends, and whether _ExitStateAssetLoad
	/// destroys the loading screen.
	/// </summary>
	private enum EButtonType
	{
		eTYPE_NONE = -1,
		eTYPE_START,
		eTYPE_NEW,
		eTYPE_CONTINUE,
		eTYPE_TITLE,
		eTYPE_NUM
	}

	/// <summary>
	/// Matches the literal that Instance() passes to GameObject.Find.
	/// </summary>
	private const string OBJECT_NAME = "title_manager";

	/// <summary>
	/// Cache filled on the first Instance() call that finds the scene object.
	/// </summary>
	private static TitleManager m_Instance = null;

	private const string TITLE_TOP = "title_top";

	/// <summary>
	/// Read by the init, update and exit dispatchers. _ExitState sets it to eSTATE_NONE between
	/// leaving one state and entering the next.
	/// </summary>
	private TitleManager.ETitleState m_State;

	private float m_Time;

	/// <summary>
	/// Set by the asset-load and platform-login paths and by ReturnTitle. It must be set before the
	/// fade-out finishes, because the fade-out exit reads it.
	/// </summary>
	private TitleManager.EButtonType m_ButtonType;

	/// <summary>
	/// Animation component of the title_top instance loaded in Awake. Its transform is the root for
	/// every button lookup by path.
	/// </summary>
	private ObnerenAnimation m_TitleTop;

	/// <summary>
	/// Holds the scene load started by _LoadScene or _SetTutorialBattle. In the tutorial branch of
	/// _LoadScene, a non-null value means a scene was chosen and the resume logic is skipped.
	/// </summary>
	private AsyncOperation m_AsyncOperation;

	/// <summary>
	/// Text ID passed to TextData.GetTextByID for the download error message. The three IDs below
	/// fill the loading screen labels.
	/// </summary>
	private const int DOWNLOAD_ERROR_TEXT = 450002;

	private const int DOWNLOAD_TOP_TEXT = 410001;

	private const int DOWNLOAD_BOTTOM_TEXT = 410000;

	private const int DOWNLOAD_FIRST_TEXT = 410003;

	private const int APP_QUIT_CONFIRM_TEXT = 455006;

	/// <summary>
	/// The title_loading instance. It is created lazily by _UpdateStateAssetLoad and stays null if
	/// the download finishes before the half-second delay ends.
	/// </summary>
	private GameObject m_Loading;

	private GameObject m_Gage;

	/// <summary>
	/// Full scale of the gauge bar. ShowProgress multiplies only its x by the download progress.
	/// </summary>
	private Vector3 m_GageScale;

	/// <summary>
	/// Starts at -0.5 so the loading screen appears only after half a second. After the download
	/// finishes it counts on to 1 second before the state moves on.
	/// </summary>
	private float m_GageTime;

	private GameObject m_Cat;

	/// <summary>
	/// Quarter step now shown by the cat sprite, 0 to 4. It indexes the sprite name table in
	/// ShowProgress.
	/// </summary>
	private float m_Progress;

	/// <summary>
	/// Once true, _UpdateStateAssetLoad only waits for the connect dialog's OK and then calls
	/// ReturnTitle.
	/// </summary>
	private bool m_LoadError;

	/// <summary>
	/// Dialog shown by the quit state. Asset-load init and ReturnTitle clear it.
	/// </summary>
	private GameObject m_Dialog;

	/// <summary>
	/// State to return to when the quit dialog is cancelled. It is set just before entering
	/// eSTATE_APP_QUIT.
	/// </summary>
	private TitleManager.ETitleState m_BackState;

	/// <summary>
	/// Time.time when the quit-wait state began. The app quits once one more second has passed.
	/// </summary>
	private float m_WaitTime;

	/// <summary>
	/// Stone type of the stock receipt being redeemed. It offsets TEXT_ID_PRODUCT_START_NO to pick
	/// the product name and is reset to 0 when the result state exits.
	/// </summary>
	private int m_stockStoneType;

	/// <summary>
	/// Text IDs used to build the receipt result alert in _InitStateStockReceiptResult.
	/// </summary>
	private const int TEXT_ID_RECEIPT_TITLE = 143000;

	private const int TEXT_ID_PRODUCT_START_NO = 141001;

	private const int TEXT_ID_PRODUCT_GET = 143005;

	private const int TEXT_ID_PRODUCT_HAVE = 140005;

	private const int TEXT_ID_PRODUCT_VALUE = 140007;

	/// <summary>
	/// Cleared together with m_BackupPassword after a successful recovery in
	/// _UpdateStateUserdataRecover.
	/// </summary>
	private int m_BackupUserId;

	private string m_BackupPassword;

	private const int TEXT_ID_USER_ID = 420201;

	private const string VOICE_START_NAME = "sound_voice_menuin";

	private const string VOICE_TITLE_CALL_NAME = "sound_voice_title";

	private const string SITE_URL = "http://www.publisher-site.example/";

	/// <summary>
	/// Countdown in seconds for the title call voice. Zero means idle, and Update plays the voice
	/// when a positive value reaches zero.
	/// </summary>
	private float m_TitleCallWaitTime;

	/// <summary>
	/// Dialog shared by both resume confirmation states. Each exit handler destroys it and nulls
	/// it, so the next state can create its own.
	/// </summary>
	private Dialog m_ConfirmResumeQuestDialog;

	/// <summary>
	/// The close_confirm_a instance shown in eSTATE_CLOSE.
	/// </summary>
	private GameObject m_CloseDialog;

	public TitleManager()
	{
	}

	/// <summary>
	/// Looks the object up by name only while the cache is null. If the object is not found it
	/// returns null and tries again on the next call.
	/// </summary>
	public static TitleManager Instance()
	{
		GameObject gameObject;
		if (TitleManager.m_Instance == null)
		{
			gameObject = GameObject.Find("title_manager");
			if (gameObject != null)
			{
				TitleManager.m_Instance = gameObject.GetComponent<TitleManager>();
			}
		}
		return TitleManager.m_Instance;
	}

	/// <summary>
	/// Public entry that skips the quit dialog, so the app quits one second later.
	/// </summary>
	public void _ND91QuitCallBack()
	{
		this._ChangeState(TitleManager.ETitleState.eSTATE_APP_QUIT_WAIT);
	}

	/// <summary>
	/// Exit runs before the state is replaced and init runs after it. When an init handler calls
	/// _ChangeState itself, the inner switch finishes before this call returns. For example,
	/// entering eSTATE_NETWORK_ERROR ends in eSTATE_NETWORK_WAIT.
	/// </summary>
	private void _ChangeState(TitleManager.ETitleState state)
	{
		this._ExitState();
		this.m_State = state;
		this._InitState();
	}

	/// <summary>
	/// Registered on the alert button event only while the receipt result is shown. If more stock
	/// receipts remain it goes back to the wait state, which redeems the next one. Otherwise it
	/// starts the title animation. The clicked text is not used.
	/// </summary>
	private void _CallBackClickReceiptOKButton(string clickText)
	{
		if (StoneReceiptManager.Instance().IsStockStoneReceipt())
		{
			this._ChangeState(TitleManager.ETitleState.eSTATE_STOCK_RECEIPT_WAIT);
		}
		else
		{
			this._ChangeState(TitleManager.ETitleState.eSTATE_ANIMATION);
		}
	}

	private void _ExitLoginPlatfroms()
	{
	}

	/// <summary>
	/// Calls the exit handler for the current state and leaves m_State at eSTATE_NONE.
	/// _UpdateStateFadeOut calls this directly, which stops all further per-frame state handling
	/// while the next scene loads.
	/// </summary>
	private void _ExitState()
	{
		switch (this.m_State)
		{
			case TitleManager.ETitleState.eSTATE_FADE_IN:
			{
				this._ExitStateFadeIn();
				break;
			}
			case TitleManager.ETitleState.eSTATE_NETWORK_WAIT:
			{
				this._ExitStateNetworkWait();
				break;
			}
			case TitleManager.ETitleState.eSTATE_NETWORK_ERROR:
			{
				this._ExitStateNetworkError();
				break;
			}
			case TitleManager.ETitleState.eSTATE_STOCK_RECEIPT_WAIT:
			{
				this._ExitStateStockReceiptWait();
				break;
			}
			case TitleManager.ETitleState.eSTATE_STOCK_RECEIPT_ERROR:
			{
				this._ExitStateStockReceiptError();
				break;
			}
			case TitleManager.ETitleState.eSTATE_STOCK_RECEIPT_RESULT:
			{
				this._ExitStateStockReceiptResult();
				break;
			}
			case TitleManager.ETitleState.eSTATE_ANIMATION:
			{
				this._ExitStateAnimation();
				break;
			}
			case TitleManager.ETitleState.eSTATE_TAP_TO_START:
			{
				this._ExitStateTapToStart();
				break;
			}
			case TitleManager.ETitleState.eSTATE_WAIT_DEVICETOKEN:
			{
				this._ExitStateWaitDeviceToken();
				break;
			}
			case TitleManager.ETitleState.eSTATE_SEND_DEVICETOKEN:
			{
				this._ExitStateSendDeviceToken();
				break;
			}
			case TitleManager.ETitleState.eSTATE_ASSET_LOAD:
			{
				this._ExitStateAssetLoad();
				break;
			}
			case TitleManager.ETitleState.eSTATE_ASSET_LOAD_NETWORK_WAIT:
			{
				this._ExitStateAssetLoadNetworkWait();
				break;
			}
			case TitleManager.ETitleState.eSTATE_ASSET_LOAD_NETWORK_ERROR:
			{
				this._ExitStateAssetLoadNetworkError();
				break;
			}
			case TitleManager.ETitleState.eSTATE_CREATE:
			{
				this._ExitStateCreate();
				break;
			}
			case TitleManager.ETitleState.eSTATE_INHERIT_INFO_NETWORK_WAIT:
			{
				this._ExitStateInheritInfoNetworkWait();
				break;
			}
			case TitleManager.ETitleState.eSTATE_INHERIT_INFO_NETWORK_ERROR:
			{
				this._ExitStateInheritInfoNetworkError();
				break;
			}
			case TitleManager.ETitleState.eSTATE_CONFIRM_RESUME_QUEST:
			{
				this._ExitStateConfirmResumeQuest();
				break;
			}
			case TitleManager.ETitleState.eSTATE_CONFIRM_RESUME_QUEST_2:
			{
				this._ExitStateConfirmResumeQuest2();
				break;
			}
			case TitleManager.ETitleState.eSTATE_PLATFORM_LOGIN:
			{
				this._ExitStatePlatformLogin();
				break;
			}
			case TitleManager.ETitleState.eSTATE_USERDATA_RECOVER:
			{
				this._ExitStateUserdataRecover();
				break;
			}
			case TitleManager.ETitleState.eSTATE_FADE_OUT:
			{
				this._ExitStateFadeOut();
				break;
			}
			case TitleManager.ETitleState.eSTATE_APP_QUIT:
			{
				this._ExitStateAppQuit();
				break;
			}
			case TitleManager.ETitleState.eSTATE_APP_QUIT_WAIT:
			{
				this._ExitStateAppQuitWait();
				break;
			}
			case TitleManager.ETitleState.eSTATE_CLOSE:
			{
				this._ExitStateAppClose();
				break;
			}
			case TitleManager.ETitleState.eSTATE_LOGIN_DOWNJOY:
			{
				this._ExitLoginPlatfroms();
				break;
			}
		}
		// Until _InitState's caller stores a new state, nothing dispatches to the old one.
		this.m_State = TitleManager.ETitleState.eSTATE_NONE;
	}

	private void _ExitStateAnimation()
	{
	}

	private void _ExitStateAppClose()
	{
	}

	private void _ExitStateAppQuit()
	{
	}

	private void _ExitStateAppQuitWait()
	{
	}

	/// <summary>
	/// When returning to the title, the loading screen is not destroyed here. The flag is cleared
	/// so a later asset load starts without an error.
	/// </summary>
	private void _ExitStateAssetLoad()
	{
		if (this.m_ButtonType != TitleManager.EButtonType.eTYPE_TITLE)
		{
			UnityEngine.Object.Destroy(this.m_Loading);
		}
		this.m_LoadError = false;
	}

	private void _ExitStateAssetLoadNetworkError()
	{
	}

	private void _ExitStateAssetLoadNetworkWait()
	{
	}

	/// <summary>
	/// Both confirm states destroy the shared dialog on exit, so switching between them never
	/// leaves two dialogs on screen.
	/// </summary>
	private void _ExitStateConfirmResumeQuest()
	{
		if (this.m_ConfirmResumeQuestDialog != null)
		{
			this.m_ConfirmResumeQuestDialog.Destroy();
			this.m_ConfirmResumeQuestDialog = null;
		}
	}

	private void _ExitStateConfirmResumeQuest2()
	{
		if (this.m_ConfirmResumeQuestDialog != null)
		{
			this.m_ConfirmResumeQuestDialog.Destroy();
			this.m_ConfirmResumeQuestDialog = null;
		}
	}

	private void _ExitStateCreate()
	{
	}

	private void _ExitStateFadeIn()
	{
	}

	/// <summary>
	/// Runs when the fade-out completes. START and NEW both go through _LoadScene, CONTINUE loads
	/// the menu, and TITLE reloads the title scene. eTYPE_NONE matches no case and loads nothing.
	/// </summary>
	private void _ExitStateFadeOut()
	{
		switch (this.m_ButtonType)
		{
			case TitleManager.EButtonType.eTYPE_START:
			{
				this._LoadScene();
				break;
			}
			case TitleManager.EButtonType.eTYPE_NEW:
			{
				this._LoadScene();
				break;
			}
			case TitleManager.EButtonType.eTYPE_CONTINUE:
			{
				GameLoader.LoadAsync("menu");
				break;
			}
			case TitleManager.EButtonType.eTYPE_TITLE:
			{
				GameLoader.LoadAsync("title");
				break;
			}
		}
	}

	private void _ExitStateInheritInfoNetworkError()
	{
	}

	private void _ExitStateInheritInfoNetworkWait()
	{
	}

	private void _ExitStateNetworkError()
	{
	}

	private void _ExitStateNetworkWait()
	{
	}

	private void _ExitStatePlatformLogin()
	{
	}

	private void _ExitStateSendDeviceToken()
	{
	}

	private void _ExitStateStockReceiptError()
	{
	}

	/// <summary>
	/// Unsubscribes so the OK callback cannot fire in a later state, where it would force a
	/// transition.
	/// </summary>
	private void _ExitStateStockReceiptResult()
	{
		this.m_stockStoneType = 0;
		EtceteraAndroidManager.alertButtonClickedEvent -= new Action<string>(this._CallBackClickReceiptOKButton);
	}

	private void _ExitStateStockReceiptWait()
	{
	}

	/// <summary>
	/// The banner started in tap-to-start init is stopped here when that state is left.
	/// </summary>
	private void _ExitStateTapToStart()
	{
		this.m_TitleTop.transform.Find("rogo_top/btn_top/btn_start").gameObject.SetActive(false);
		Advertise.StopBanner();
	}

	private void _ExitStateUserdataRecover()
	{
	}

	private void _ExitStateWaitDeviceToken()
	{
	}

	/// <summary>
	/// Only a loginResult of 1 sends the login request, using the stored user ID and the platform
	/// password. _UpdateLoginPlatforms then polls for the reply.
	/// </summary>
	private void _InitLoginPlatforms()
	{
		if (PlatformsUnity.Instance.loginResult == 1)
		{
			AppNetworkManager.Instance().RequestXmlLogin(DataManager.Instance().playerData.userId, PlatformsUnity.Instance.login_passwd);
		}
	}

	/// <summary>
	/// m_Time is zeroed on every state entry, before the matching init handler runs.
	/// </summary>
	private void _InitState()
	{
		this.m_Time = 0f;
		switch (this.m_State)
		{
			case TitleManager.ETitleState.eSTATE_FADE_IN:
			{
				this._InitStateFadeIn();
				break;
			}
			case TitleManager.ETitleState.eSTATE_NETWORK_WAIT:
			{
				this._InitStateNetworkWait();
				break;
			}
			case TitleManager.ETitleState.eSTATE_NETWORK_ERROR:
			{
				this._InitStateNetworkError();
				break;
			}
			case TitleManager.ETitleState.eSTATE_STOCK_RECEIPT_WAIT:
			{
				this._InitStateStockReceiptWait();
				break;
			}
			case TitleManager.ETitleState.eSTATE_STOCK_RECEIPT_ERROR:
			{
				this._InitStateStockReceiptError();
				break;
			}
			case TitleManager.ETitleState.eSTATE_STOCK_RECEIPT_RESULT:
			{
				this._InitStateStockReceiptResult();
				break;
			}
			case TitleManager.ETitleState.eSTATE_ANIMATION:
			{
				this._InitStateAnimation();
				break;
			}
			case TitleManager.ETitleState.eSTATE_TAP_TO_START:
			{
				this._InitStateTapToStart();
				break;
			}
			case TitleManager.ETitleState.eSTATE_WAIT_DEVICETOKEN:
			{
				this._InitStateWaitDeviceToken();
				break;
			}
			case TitleManager.ETitleState.eSTATE_SEND_DEVICETOKEN:
			{
				this._InitStateSendDeviceToken();
				break;
			}
			case TitleManager.ETitleState.eSTATE_ASSET_LOAD:
			{
				this._InitStateAssetLoad();
				break;
			}
			case TitleManager.ETitleState.eSTATE_ASSET_LOAD_NETWORK_WAIT:
			{
				this._InitStateAssetLoadNetworkWait();
				break;
			}
			case TitleManager.ETitleState.eSTATE_ASSET_LOAD_NETWORK_ERROR:
			{
				this._InitStateAssetLoadNetworkError();
				break;
			}
			case TitleManager.ETitleState.eSTATE_CREATE:
			{
				this._InitStateCreate();
				break;
			}
			case TitleManager.ETitleState.eSTATE_INHERIT_INFO_NETWORK_WAIT:
			{
				this._InitStateInheritInfoNetworkWait();
				break;
			}
			case TitleManager.ETitleState.eSTATE_INHERIT_INFO_NETWORK_ERROR:
			{
				this._InitStateInheritInfoNetworkError();
				break;
			}
			case TitleManager.ETitleState.eSTATE_CONFIRM_RESUME_QUEST:
			{
				this._InitStateConfirmResumeQuest();
				break;
			}
			case TitleManager.ETitleState.eSTATE_CONFIRM_RESUME_QUEST_2:
			{
				this._InitStateConfirmResumeQuest2();
				break;
			}
			case TitleManager.ETitleState.eSTATE_PLATFORM_LOGIN:
			{
				this._InitStatePlatformLogin();
				break;
			}
			case TitleManager.ETitleState.eSTATE_USERDATA_RECOVER:
			{
				this._InitStateUserdataRecover();
				break;
			}
			case TitleManager.ETitleState.eSTATE_FADE_OUT:
			{
				this._InitStateFadeOut();
				break;
			}
			case TitleManager.ETitleState.eSTATE_APP_QUIT:
			{
				this._InitStateAppQuit();
				break;
			}
			case TitleManager.ETitleState.eSTATE_APP_QUIT_WAIT:
			{
				this._InitStateAppQuitWait();
				break;
			}
			case TitleManager.ETitleState.eSTATE_CLOSE:
			{
				this._InitStateAppClose();
				break;
			}
			case TitleManager.ETitleState.eSTATE_LOGIN_DOWNJOY:
			{
				this._InitLoginPlatforms();
				break;
			}
		}
	}

	/// <summary>
	/// Resumes the title animation that fade-in paused, starts BGM and arms a 4.1 second countdown
	/// for the title call voice. Update subtracts deltaTime, so at 60 fps the voice plays after
	/// about 246 frames.
	/// </summary>
	private void _InitStateAnimation()
	{
		this.m_TitleTop.PauseOwn(false, true);
		BgmPlayerTitle.Instance().Play();
		this.m_TitleCallWaitTime = 4.1f;
		Utility.FoxPluginSendConversion("coinsaga://");
	}

	private void _InitStateAppClose()
	{
		// The prefab is parented under the popup panel of the title UI root.
		this.m_CloseDialog = GameLoader.Instance().AssetLoadObject("_PERMANENT/UI/prefab/close_confirm_a", GameObject.Find("Title_UI Root (2D)/popup_Camera/Anchor/Panel").transform, null);
	}

	/// <summary>
	/// The stop type is set to none so the scale_in animation keeps the dialog alive. It becomes
	/// destroy only when a button starts scale_out.
	/// </summary>
	private void _InitStateAppQuit()
	{
		GameObject panel = GameObject.Find("popup_Camera/Anchor/Panel");
		this.m_Dialog = GameLoader.Instance().AssetLoadObject("_PERMANENT/UI/prefab/android_back_dialog", panel.transform, null);
		this.m_Dialog.GetComponent<ObnerenAnimation>().SetStopType(ObnerenAnimation.EStopType.eTYPE_NONE);
		this.m_Dialog.animation.Play("scale_in");
		UILabel textLabel = this.m_Dialog.transform.FindChild("text").GetComponent<UILabel>();
		textLabel.text = TextData.GetTextByID(TitleManager.APP_QUIT_CONFIRM_TEXT);
	}

	private void _InitStateAppQuitWait()
	{
		this.m_WaitTime = Time.time;
	}

	/// <summary>
	/// Resets the loading screen state before starting the bundle download. m_GageTime at -0.5
	/// gives the half-second delay before the loading UI appears.
	/// </summary>
	private void _InitStateAssetLoad()
	{
		this.m_Loading = null;
		this.m_GageTime = -0.5f;
		this.m_Progress = 0f;
		this.m_LoadError = false;
		this.m_Dialog = null;
		LoadAssetBundle.Instance.LaunchAssetBundle();
	}

	private void _InitStateAssetLoadNetworkError()
	{
		// Reports the asset bundle mission as failed with a network reason.
		TalkingDataManager.Get.OnFailTDGAMission(ETDMission.ASSETBUNDLE.ToString(), ETDMissionFailReason.NetworkError.ToString());
	}

	/// <summary>
	/// Sends the asset bundle finish request. Its update state waits for the matching call type.
	/// </summary>
	private void _InitStateAssetLoadNetworkWait()
	{
		AppNetworkManager.Instance().RequestXmlAssetBundleFinish();
	}

	/// <summary>
	/// Skips the dialog when the tutorial is unfinished or no quest can be resumed, going straight
	/// to fade-out from inside init. Otherwise it asks whether to resume.
	/// </summary>
	private void _InitStateConfirmResumeQuest()
	{
		bool skipDialog = false;
		if (!DataManager.Instance().isFinishTutorial)
		{
			skipDialog = true;
		}
		else if (!this._IsResumeQuest())
		{
			skipDialog = true;
		}
		if (skipDialog)
		{
			this._ChangeState(TitleManager.ETitleState.eSTATE_FADE_OUT);
		}
		else
		{
			this.m_ConfirmResumeQuestDialog = new Dialog();
			this.m_ConfirmResumeQuestDialog.Play(GameObject.Find("popup_Camera/Anchor/Panel"), "_PERMANENT/UI/prefab/restart_confirm_a", TextData.GetTextByID(456007));
		}
	}

	/// <summary>
	/// Second confirmation, shown with fixed inline text instead of a TextData ID.
	/// </summary>
	private void _InitStateConfirmResumeQuest2()
	{
		this.m_ConfirmResumeQuestDialog = new Dialog();
		this.m_ConfirmResumeQuestDialog.Play(GameObject.Find("popup_Camera/Anchor/Panel"), "_PERMANENT/UI/prefab/restart_confirm_a", "[800000]クエスト中に取得した\nお宝は失われてしまいます。\nそれでもよろしいですか？[000000]");
	}

	private void _InitStateCreate()
	{
	}

	private void _InitStateFadeIn()
	{
		// Fade duration is 0.5 seconds. _UpdateStateFadeIn waits for it to finish.
		Fade.FadeIn(0.5f);
	}

	private void _InitStateFadeOut()
	{
		Fade.FadeOut(0.5f);
	}

	private void _InitStateInheritInfoNetworkError()
	{
	}

	private void _InitStateInheritInfoNetworkWait()
	{
		AppNetworkManager.Instance().RequestXmlUpdateData();
	}

	/// <summary>
	/// Moves straight back to the wait state, whose init sends the version request again, so a
	/// failed request is retried at once.
	/// </summary>
	private void _InitStateNetworkError()
	{
		this._ChangeState(TitleManager.ETitleState.eSTATE_NETWORK_WAIT);
	}

	/// <summary>
	/// Sends the version and init request. The update handler polls nextSequenceOK and
	/// nextSequenceNG for the reply.
	/// </summary>
	private void _InitStateNetworkWait()
	{
		AppNetworkManager.Instance().RequestXmlVersionInitGame();
		this.m_TitleTop.transform.Find("rogo_top/btn_top/btn_start").gameObject.SetActive(true);
	}

	/// <summary>
	/// Sends the login request only after a successful platform login. Otherwise the update handler
	/// fades out right away.
	/// </summary>
	private void _InitStatePlatformLogin()
	{
		if (PlatformsUnity.Instance.loginDidSuccessful)
		{
			AppNetworkManager.Instance().RequestXmlLoginPlatforms();
		}
	}

	private void _InitStateSendDeviceToken()
	{
	}

	private void _InitStateStockReceiptError()
	{
	}

	/// <summary>
	/// Builds the alert text from the product name, the get text, a blank line, the have text, the
	/// player's current dia and the value text. The product name ID is TEXT_ID_PRODUCT_START_NO
	/// plus the stone type, so type 2 gives ID 141003.
	/// </summary>
	private void _InitStateStockReceiptResult()
	{
		int productTextId = TitleManager.TEXT_ID_PRODUCT_START_NO + this.m_stockStoneType;
		string message = string.Concat(new object[] { TextData.GetTextByID(productTextId), TextData.GetTextByID(TitleManager.TEXT_ID_PRODUCT_GET), "\n\n", TextData.GetTextByID(TitleManager.TEXT_ID_PRODUCT_HAVE), DataManager.Instance().playerData.dia, TextData.GetTextByID(TitleManager.TEXT_ID_PRODUCT_VALUE) });
		string[] buttons = new string[] { "OK" };
		AppNetworkManager.Instance().etcetera.ShowAlertWithTitleMessageAndButtons(TextData.GetTextByID(TitleManager.TEXT_ID_RECEIPT_TITLE), message, buttons);
		// The OK button's callback decides the next state, because this state's update handler
		// does nothing.
		EtceteraAndroidManager.alertButtonClickedEvent += new Action<string>(this._CallBackClickReceiptOKButton);
	}

	/// <summary>
	/// Takes one stock receipt, maps its stone type to a product ID through PRODUCT_STONE_ID_NO and
	/// sends the purchase request with the receipt's base64 data. With no receipt stocked it goes
	/// straight to the title animation.
	/// </summary>
	private void _InitStateStockReceiptWait()
	{
		if (StoneReceiptManager.Instance().IsStockStoneReceipt())
		{
			StoneReceipt receipt = StoneReceiptManager.Instance().GetStockStoneReceipt(null);
			int productId = CommonDefine.PRODUCT_STONE_ID_NO[(int)receipt.stoneType];
			AppNetworkManager.Instance().appleProductReceipt = receipt.base64Receipt;
			this.m_stockStoneType = (int)receipt.stoneType;
			AppNetworkManager.Instance().RequestXmlShopBuyMStone(productId, "obneren_editor");
		}
		else
		{
			this._ChangeState(TitleManager.ETitleState.eSTATE_ANIMATION);
		}
	}

	/// <summary>
	/// Enables the start button's collider and resets the stored taps, so a tap made earlier is not
	/// read as a new one. It also shows the login button and starts the banner.
	/// </summary>
	private void _InitStateTapToStart()
	{
		Notification.Register();
		CommonButton startButton = this.m_TitleTop.transform.Find("rogo_top/btn_top/btn_start").GetComponent<CommonButton>();
		startButton.gameObject.GetComponent<BoxCollider>().enabled = true;
		startButton.ResetTap();
		CommonButton loginButton = this.m_TitleTop.transform.Find("rogo_top/platform/btn_login").GetComponent<CommonButton>();
		loginButton.gameObject.SetActive(true);
		loginButton.ResetTap();
		Advertise.PlayBanner();
	}

	private void _InitStateUserdataRecover()
	{
		Debug.Log("  ######################  UserRecover start");
	}

	private void _InitStateWaitDeviceToken()
	{
	}

	/// <summary>
	/// Returns false unless a quest was quit. If it was, it returns true when notResetPusherObject
	/// is set, and otherwise true only if the tutorial is unfinished. For example, quit with
	/// tutorial finished and the flag off gives false.
	/// </summary>
	private bool _IsResumeQuest()
	{
		if (!DataManager.Instance().isQuestQuit)
		{
			return false;
		}
		if (DataManager.Instance().notResetPusherObject)
		{
			return true;
		}
		return !DataManager.Instance().isFinishTutorial;
	}

	/// <summary>
	/// Chooses and starts the next scene when the fade-out began with START or NEW. While the
	/// tutorial is unfinished, the saved tutorial state picks the scene. Otherwise a quit quest is
	/// resumed, or the menu is loaded.
	/// </summary>
	private void _LoadScene()
	{
		if (!DataManager.Instance().isFinishTutorial)
		{
			TalkingDataManager.Get.OnBeginTDGAMission(ETDMission.TUTORIAL.ToString());
			DataManager.Instance().CreateTutorialManager();
			DataManager.Instance().CreateBossDataManager();
			DataManager.Instance().tutorialManager.Load();
			TutorialManager.ETutorialState state = DataManager.Instance().tutorialManager.state;
			switch (state)
			{
				case TutorialManager.ETutorialState.eSTATE_BATTLE:
				{
					this._SetTutorialBattle();
					break;
				}
				case TutorialManager.ETutorialState.eSTATE_OPENING:
				{
					this.m_AsyncOperation = GameLoader.LoadAsync("opening");
					break;
				}
				case TutorialManager.ETutorialState.eSTATE_ACCOUNT:
				{
					this.m_AsyncOperation = GameLoader.LoadAsync("createID");
					break;
				}
				case TutorialManager.ETutorialState.eSTATE_INVITE:
				{
					this.m_AsyncOperation = GameLoader.LoadAsync("invite");
					break;
				}
				case TutorialManager.ETutorialState.eSTATE_PARTNER:
				{
					this.m_AsyncOperation = GameLoader.LoadAsync("partner_select");
					break;
				}
				case TutorialManager.ETutorialState.eSTATE_MENU_QUEST:
				{
					this.m_AsyncOperation = GameLoader.LoadAsync("menu");
					break;
				}
				case TutorialManager.ETutorialState.eSTATE_QUEST:
				{
					// The QUEST and RESULT tutorial states only prepare the default deck and start
					// no scene, so they fall through to the resume logic below.
					DataManager.Instance().deckDataManager.CreateDefaultDeckData(true);
					break;
				}
				case TutorialManager.ETutorialState.eSTATE_RESULT:
				{
					DataManager.Instance().deckDataManager.CreateDefaultDeckData(false);
					break;
				}
				case TutorialManager.ETutorialState.eSTATE_MENU:
				{
					DataManager.Instance().deckDataManager.CreateDefaultDeckData(false);
					this.m_AsyncOperation = GameLoader.LoadAsync("menu");
					break;
				}
				default:
				{
					this._SetTutorialBattle();
					break;
				}
			}
			// Returns only when a tutorial scene load was started; otherwise the resume check runs
			// next.
			if (this.m_AsyncOperation != null)
			{
				return;
			}
		}
		// Restores the coin count and recovery time saved in McPrefs, recalculates the player's
		// parameters and applies coin recovery for the time since quitting, all before choosing
		// the scene.
		if (this._IsResumeQuest())
		{
			DataManager.Instance().CreateQuestDataLoad();
			DataManager.Instance().CreateBossDataManager();
			PlayerData playerData = DataManager.Instance().playerData;
			playerData.coin = McPrefs.GetInt("PlayerCoin", 0);
			playerData.coinRecoverTime = McPrefs.GetFloat("PlayerCoinRecoverTime", 0f);
			playerData.CalcParam(true, null);
			playerData.RecoverCoinByQuit();
			// A negative area ID sends the player to the menu instead of resuming the quest.
			if (DataManager.Instance().questManager.questData.databaseArea.areaId < 0)
			{
				this.m_AsyncOperation = GameLoader.LoadAsync("menu");
			}
			else
			{
				DataManager.Instance().questManager.questData.SetQuestDrop();
				string quitSceneName = DataManager.Instance().quitSceneName;
				// The scene saved at quit time decides where to continue. Unknown names, including
				// a null name, take the default quest-continue path.
				switch (quitSceneName)
				{
					case "game_result":
					{
						// When no next quest is pending, the saved result screen is reloaded.
						// Otherwise queued quest start events play before the quest scene.
						if (!DataManager.Instance().questManager.isNextQuestStart)
						{
							this.m_AsyncOperation = GameLoader.LoadAsync("game_result");
						}
						else if (DataManager.Instance().eventData.eventParam != null && DataManager.Instance().eventData.GetEventParam(EventData.EPlayType.eTYPE_QUEST_START).Count > 0)
						{
							DataManager.Instance().eventData.playType = EventData.EPlayType.eTYPE_QUEST_START;
							DataManager.Instance().eventData.nextSceneName = "coinsaga";
							this.m_AsyncOperation = GameLoader.LoadAsync("quest_event");
						}
						else
						{
							this.m_AsyncOperation = DataManager.Instance().questManager.LoadQuestScene();
						}
						break;
					}
					case "roulette":
					{
						this.m_AsyncOperation = GameLoader.LoadAsync("roulette");
						break;
					}
					case "jackpot":
					{
						this.m_AsyncOperation = GameLoader.LoadAsync("jackpot");
						break;
					}
					case "quest_event":
					{
						this.m_AsyncOperation = GameLoader.LoadAsync("quest_event");
						break;
					}
					default:
					{
						if (DataManager.Instance().eventData.eventParam != null && DataManager.Instance().eventData.GetEventParam(EventData.EPlayType.eTYPE_QUEST_START).Count > 0 && DataManager.Instance().questManager.isStartEventPlay)
						{
							DataManager.Instance().eventData.playType = EventData.EPlayType.eTYPE_QUEST_START;
							DataManager.Instance().eventData.nextSceneName = "coinsaga";
							this.m_AsyncOperation = GameLoader.LoadAsync("quest_event");
						}
						else
						{
							if (DataManager.Instance().tutorialManager != null && DataManager.Instance().tutorialManager.state == TutorialManager.ETutorialState.eSTATE_QUEST)
							{
								MenuTutorial.AddCatCard();
							}
							this.m_AsyncOperation = DataManager.Instance().questManager.LoadQuestContinue();
						}
						break;
					}
				}
			}
		}
		else
		{
			this.m_AsyncOperation = GameLoader.LoadAsync("menu");
		}
	}

	/// <summary>
	/// Builds the fixed tutorial battle. Each ID in BATTLE_CARD_IDS is found by linear search over
	/// all database cards and set to the maximum level for its rarity. Indices 0 to 5 fill the
	/// active slots and later ones fill passive slots at i - 6, so i = 7 goes to passive slot 1.
	/// </summary>
	private void _SetTutorialBattle()
	{
		PlayerData playerData = DataManager.Instance().playerData;
		for (int i = 0; i < PusherBattleTutorial.BATTLE_CARD_IDS.Length; i++)
		{
			DatabaseCard databaseCard = null;
			int cardIndex = 0;
			while (cardIndex < playerData.databaseCardAll.Length)
			{
				if (PusherBattleTutorial.BATTLE_CARD_IDS[i] != playerData.databaseCardAll[cardIndex].cardId)
				{
					cardIndex++;
				}
				else
				{
					databaseCard = playerData.databaseCardAll[cardIndex];
					break;
				}
			}
			CardData cardData = new CardData()
			{
				databaseCard = databaseCard,
				level = CardData.CARD_LEVEL_MAX[(int)databaseCard.rarity],
				skillLevel = 0
			};
			cardData.CalcParam();
			if (i >= 6)
			{
				playerData.cardDataPassive[i - 6] = cardData;
			}
			else
			{
				playerData.cardDataActive[i] = cardData;
			}
		}
		// The quest uses the first entry of the area table and of the stage000001 table. It is
		// then set to playing with the quit flag cleared, full HP and 200 coins, before
		// service_terms loads.
		QuestData questData = new QuestData();
		DatabaseArea[] databaseAreaArray = DatabaseArea.Load("database/area");
		DatabaseStage[] databaseStageArray = DatabaseStage.Load("database/stage/stage000001");
		questData.databaseArea = databaseAreaArray[0];
		questData.databaseStage = databaseStageArray[0];
		questData.SetQuestDrop();
		questData.CreateMissionData();
		DataManager.Instance().CreateQuestData(questData);
		DataManager.Instance().questManager.questState = QuestManager.EQuestState.eSTATE_PLAY;
		DataManager.Instance().isQuestQuit = false;
		playerData.HpAllRecover();
		DataManager.Instance().playerData.coin = 200;
		this.m_AsyncOperation = GameLoader.LoadAsync("service_terms");
	}

	/// <summary>
	/// On success it fades out with the button type already set. On failure it resets the network
	/// flags and goes to the inherit-info error state, which returns to tap-to-start.
	/// </summary>
	private void _UpdateLoginPlatforms()
	{
		if (AppNetworkManager.Instance().nextSequenceOK)
		{
			this._ChangeState(TitleManager.ETitleState.eSTATE_FADE_OUT);
			return;
		}
		if (AppNetworkManager.Instance().nextSequenceNG)
		{
			AppNetworkManager.Instance().ResetValue();
			this._ChangeState(TitleManager.ETitleState.eSTATE_INHERIT_INFO_NETWORK_ERROR);
		}
	}

	/// <summary>
	/// Called once per frame from Update. Only the current state's handler runs.
	/// </summary>
	private void _UpdateState()
	{
		switch (this.m_State)
		{
			case TitleManager.ETitleState.eSTATE_FADE_IN:
			{
				this._UpdateStateFadeIn();
				break;
			}
			case TitleManager.ETitleState.eSTATE_NETWORK_WAIT:
			{
				this._UpdateStateNetwotkWait();
				break;
			}
			case TitleManager.ETitleState.eSTATE_NETWORK_ERROR:
			{
				this._UpdateStateNetworkError();
				break;
			}
			case TitleManager.ETitleState.eSTATE_STOCK_RECEIPT_WAIT:
			{
				this._UpdateStateStockReceiptWait();
				break;
			}
			case TitleManager.ETitleState.eSTATE_STOCK_RECEIPT_ERROR:
			{
				this._UpdateStateStockReceiptError();
				break;
			}
			case TitleManager.ETitleState.eSTATE_STOCK_RECEIPT_RESULT:
			{
				this._UpdateStateStockReceiptResult();
				break;
			}
			case TitleManager.ETitleState.eSTATE_ANIMATION:
			{
				this._UpdateStateAnimation();
				break;
			}
			case TitleManager.ETitleState.eSTATE_TAP_TO_START:
			{
				this._UpdateStateTapToStart();
				break;
			}
			case TitleManager.ETitleState.eSTATE_WAIT_DEVICETOKEN:
			{
				this._UpdateStateWaitDeviceToken();
				break;
			}
			case TitleManager.ETitleState.eSTATE_SEND_DEVICETOKEN:
			{
				this._UpdateStateSendDeviceToken();
				break;
			}
			case TitleManager.ETitleState.eSTATE_ASSET_LOAD:
			{
				this._UpdateStateAssetLoad();
				break;
			}
			case TitleManager.ETitleState.eSTATE_ASSET_LOAD_NETWORK_WAIT:
			{
				this._UpdateStateAssetLoadNetworkWait();
				break;
			}
			case TitleManager.ETitleState.eSTATE_ASSET_LOAD_NETWORK_ERROR:
			{
				this._UpdateStateAssetLoadNetworkError();
				break;
			}
			case TitleManager.ETitleState.eSTATE_CREATE:
			{
				this._UpdateStateCreate();
				break;
			}
			case TitleManager.ETitleState.eSTATE_INHERIT_INFO_NETWORK_WAIT:
			{
				this._UpdateStateInheritInfoNetworkWait();
				break;
			}
			case TitleManager.ETitleState.eSTATE_INHERIT_INFO_NETWORK_ERROR:
			{
				this._UpdateStateInheritInfoNetworkError();
				break;
			}
			case TitleManager.ETitleState.eSTATE_CONFIRM_RESUME_QUEST:
			{
				this._UpdateStateConfirmResumeQuest();
				break;
			}
			case TitleManager.ETitleState.eSTATE_CONFIRM_RESUME_QUEST_2:
			{
				this._UpdateStateConfirmResumeQuest2();
				break;
			}
			case TitleManager.ETitleState.eSTATE_PLATFORM_LOGIN:
			{
				this._UpdateStatePlatformLogin();
				break;
			}
			case TitleManager.ETitleState.eSTATE_USERDATA_RECOVER:
			{
				this._UpdateStateUserdataRecover();
				break;
			}
			case TitleManager.ETitleState.eSTATE_FADE_OUT:
			{
				this._UpdateStateFadeOut();
				break;
			}
			case TitleManager.ETitleState.eSTATE_APP_QUIT:
			{
				this._UpdateStateAppQuit();
				break;
			}
			case TitleManager.ETitleState.eSTATE_APP_QUIT_WAIT:
			{
				this._UpdateStateAppQuitWait();
				break;
			}
			case TitleManager.ETitleState.eSTATE_CLOSE:
			{
				this._UpdateStateAppClose();
				break;
			}
			case TitleManager.ETitleState.eSTATE_LOGIN_DOWNJOY:
			{
				this._UpdateLoginPlatforms();
				break;
			}
		}
	}

	/// <summary>
	/// Waits until the title animation stops by itself, then moves on to tap-to-start.
	/// </summary>
	private void _UpdateStateAnimation()
	{
		if (!this.m_TitleTop.IsStopOwn(true, true))
		{
			return;
		}
		this._ChangeState(TitleManager.ETitleState.eSTATE_TAP_TO_START);
	}

	private void _UpdateStateAppClose()
	{
	}

	/// <summary>
	/// Both buttons are looked up by name every frame. Cancel plays scale_out with the destroy stop
	/// type and writes m_BackState straight into m_State, so no exit or init handler runs and
	/// tap-to-start's init is not repeated. OK closes the dialog and moves to the one-second quit
	/// wait.
	/// </summary>
	private void _UpdateStateAppQuit()
	{
		CommonButton cancelButton = GameObject.Find("cancel_btn").GetComponent<CommonButton>();
		if (cancelButton.isTap)
		{
			cancelButton.ResetTap();
			this.m_Dialog.GetComponent<ObnerenAnimation>().SetStopType(ObnerenAnimation.EStopType.eTYPE_DESTROY);
			this.m_Dialog.animation.Play("scale_out");
			this.m_TitleTop.transform.Find("rogo_top/btn_top/btn_start").gameObject.SetActive(true);
			this.m_State = this.m_BackState;
		}
		CommonButton commonButton = GameObject.Find("ok_btn").GetComponent<CommonButton>();
		if (commonButton.isTap)
		{
			commonButton.ResetTap();
			MenuUtility.CloseDialog(this.m_Dialog, string.Empty);
			this.m_Dialog.GetComponent<ObnerenAnimation>().SetStopType(ObnerenAnimation.EStopType.eTYPE_DESTROY);
			this.m_Dialog.animation.Play("scale_out");
			this._ChangeState(TitleManager.ETitleState.eSTATE_APP_QUIT_WAIT);
		}
	}

	/// <summary>
	/// After one second the app quits. Switching to eSTATE_NONE then runs this state's exit handler
	/// and no init handler.
	/// </summary>
	private void _UpdateStateAppQuitWait()
	{
		if (Time.time > this.m_WaitTime + 1f)
		{
			Debug.Log("Application Quit. Bye !!!!!!!");
			Application.Quit();
			this._ChangeState(TitleManager.ETitleState.eSTATE_NONE);
		}
	}

	/// <summary>
	/// Once an error is flagged, this only waits for the connect dialog's OK. Nothing happens while
	/// Status still holds the enum's default value. The loading screen is built after the
	/// half-second delay, and only if the download has not already finished.
	/// </summary>
	private void _UpdateStateAssetLoad()
	{
		if (this.m_LoadError)
		{
			if (ConnectDialog.Instance().IsConnectWindowOK())
			{
				this.ReturnTitle();
			}
			return;
		}
		if (LoadAssetBundle.Status == default(LoadAssetBundle.EAssetBundleStatus))
		{
			return;
		}
		if (this.m_GageTime < 0f)
		{
			this.m_GageTime += Time.deltaTime;
			return;
		}
		// If the download finished during the delay, no loading screen is built and ShowProgress
		// does nothing because m_Loading is null.
		if (this.m_Loading == null && LoadAssetBundle.Status != LoadAssetBundle.EAssetBundleStatus.eASSET_BUNDLE_STATUS_FINISHED)
		{
			this.m_Loading = GameLoader.Instance().AssetLoadObject("_PERMANENT/UI/prefab/title_loading", null, null);
			Vector3 position = this.m_Loading.transform.position;
			Quaternion rotation = this.m_Loading.transform.rotation;
			Vector3 localScale = this.m_Loading.transform.localScale;
			// The world transform is saved before reparenting and written back as local values, so
			// the prefab keeps its authored layout under the title's parent.
			this.m_Loading.transform.parent = this.m_TitleTop.transform.parent;
			this.m_Loading.transform.localPosition = position;
			this.m_Loading.transform.localRotation = rotation;
			this.m_Loading.transform.localScale = localScale;
			this.m_Gage = this.m_Loading.transform.FindChild("loading_gage/inner").gameObject;
			this.m_GageScale = this.m_Gage.transform.localScale;
			this.m_Gage.transform.localScale = new Vector3(0f, this.m_GageScale.y, this.m_GageScale.z);
			this.m_Cat = this.m_Loading.transform.FindChild("cat_a").gameObject;
			// A nonzero FirstAssetload flag selects the normal top text. Zero selects the
			// first-download text.
			if (McPrefs.GetInt("FirstAssetload", 0) != 0)
			{
				UILabel topLabel = this.m_Loading.transform.FindChild("font/text_top").gameObject.GetComponent<UILabel>();
				int topTextId = TitleManager.DOWNLOAD_TOP_TEXT;
				topLabel.text = TextData.GetTextByID(topTextId);
			}
			else
			{
				UILabel firstLabel = this.m_Loading.transform.FindChild("font/text_top").gameObject.GetComponent<UILabel>();
				int firstTextId = TitleManager.DOWNLOAD_FIRST_TEXT;
				firstLabel.text = TextData.GetTextByID(firstTextId);
			}
			UILabel bottomLabel = this.m_Loading.transform.FindChild("font/text_bottom").gameObject.GetComponent<UILabel>();
			int bottomTextId = TitleManager.DOWNLOAD_BOTTOM_TEXT;
			bottomLabel.text = TextData.GetTextByID(bottomTextId);
			this.m_Loading.transform.FindChild("OK_btn").gameObject.SetActive(false);
		}
		LoadAssetBundle.EAssetBundleStatus status = LoadAssetBundle.Status;
		if (status == LoadAssetBundle.EAssetBundleStatus.eASSET_BUNDLE_STATUS_LOADING)
		{
			this.ShowProgress();
			return;
		}
		// Any status other than loading or finished stops the download and flags an error.
		// APPUPDATE sets the flag without opening the connect dialog.
		if (status != LoadAssetBundle.EAssetBundleStatus.eASSET_BUNDLE_STATUS_FINISHED)
		{
			LoadAssetBundle.Instance.QuitAssetBundleDownload();
			string empty = TextData.GetTextByID(TitleManager.DOWNLOAD_ERROR_TEXT);
			switch (LoadAssetBundle.Status)
			{
				case LoadAssetBundle.EAssetBundleStatus.eASSET_BUNDLE_STATUS_ERROR:
				{
					empty = TextData.GetTextByID(TitleManager.DOWNLOAD_ERROR_TEXT);
					break;
				}
				case LoadAssetBundle.EAssetBundleStatus.eASSET_BUNDLE_STATUS_TIMEOUT:
				{
					empty = TextData.GetTextByID(TitleManager.DOWNLOAD_ERROR_TEXT);
					break;
				}
				case LoadAssetBundle.EAssetBundleStatus.eASSET_BUNDLE_STATUS_NOCONNECT:
				{
					empty = TextData.GetTextByID(TitleManager.DOWNLOAD_ERROR_TEXT);
					break;
				}
			}
			Debug.Log(LoadAssetBundle.Status);
			if (LoadAssetBundle.Status != LoadAssetBundle.EAssetBundleStatus.eASSET_BUNDLE_STATUS_APPUPDATE)
			{
				ConnectDialog.Instance().Reset();
				ConnectDialog.Instance().ShowDialog(true);
				ConnectDialog.Instance().ConnectOriginal(empty, false, true, false);
			}
			this.m_LoadError = true;
			return;
		}
		// While loading, m_GageTime stays just above zero. After the download finishes it counts
		// up to 1, so the full gauge stays on screen for about a second before the state changes.
		this.ShowProgress();
		this.m_GageTime += Time.deltaTime;
		if (this.m_GageTime < 1f)
		{
			return;
		}
		// With the flag already set, the state goes straight to platform login. Otherwise the flag
		// is set and the asset bundle finish request is sent first. Both branches end with START,
		// and the tutorial manager is kept only if its state is PARTNER.
		if (McPrefs.GetInt("FirstAssetload", 0) != 0)
		{
			McPrefs.SetInt("FirstAssetload", 1);
			McPrefs.Save();
			// Goes straight to platform login when the selected deck's card at index 2 is filled
			// or the tutorial is finished.
			if (!DataManager.Instance().deckDataManager.GetSelectedDeckData().GetCardByIndex(2).IsEmpty() || DataManager.Instance().isFinishTutorial)
			{
				this.m_ButtonType = TitleManager.EButtonType.eTYPE_START;
				this._ChangeState(TitleManager.ETitleState.eSTATE_PLATFORM_LOGIN);
				Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaabbbb\u30A6\u30F3\u30ED\u30FC\u30C9\u6210\u529F\u306A\u306E\u3067\u6B21\u306E\u753B\u9762\u306B\u9077\u79FB.");
			}
			else
			{
				DataManager.Instance().CreateTutorialManager();
				DataManager.Instance().tutorialManager.Load();
				if (DataManager.Instance().tutorialManager.state != TutorialManager.ETutorialState.eSTATE_PARTNER)
				{
					DataManager.Instance().DestroyTutorialManager();
					this.m_ButtonType = TitleManager.EButtonType.eTYPE_START;
					this._ChangeState(TitleManager.ETitleState.eSTATE_PLATFORM_LOGIN);
					Debug.Log(" TutorialManager.ETutorialState.eSTATE_PARTNER. false");
				}
				else
				{
					this.m_ButtonType = TitleManager.EButtonType.eTYPE_START;
					this._ChangeState(TitleManager.ETitleState.eSTATE_PLATFORM_LOGIN);
					this._ChangeState(TitleManager.ETitleState.eSTATE_PLATFORM_LOGIN);
					Debug.Log(" TutorialManager.ETutorialState.eSTATE_PARTNER.  true");
				}
			}
		}
		else
		{
			McPrefs.SetInt("FirstAssetload", 1);
			this._ChangeState(TitleManager.ETitleState.eSTATE_ASSET_LOAD_NETWORK_WAIT);
		}
	}

	private void _UpdateStateAssetLoadNetworkError()
	{
		this._ChangeState(TitleManager.ETitleState.eSTATE_ASSET_LOAD_NETWORK_WAIT);
	}

	/// <summary>
	/// Ignores replies until the current call type is the asset bundle finish request, so a reply
	/// to another request is not taken as this one.
	/// </summary>
	private void _UpdateStateAssetLoadNetworkWait()
	{
		if (!AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_ASSET_BUNDLE_FINISH))
		{
			return;
		}
		if (AppNetworkManager.Instance().nextSequenceOK)
		{
			AppNetworkManager.Instance().ResetValue();
			if (!DataManager.Instance().deckDataManager.GetSelectedDeckData().GetCardByIndex(2).IsEmpty() || DataManager.Instance().isFinishTutorial)
			{
				this.m_ButtonType = TitleManager.EButtonType.eTYPE_START;
				this._ChangeState(TitleManager.ETitleState.eSTATE_PLATFORM_LOGIN);
			}
			else
			{
				Debug.Log("############## AssetLoadNetworkWait eSTATE_PLATFORM_LOGIN");
				DataManager.Instance().CreateTutorialManager();
				DataManager.Instance().tutorialManager.Load();
				if (DataManager.Instance().tutorialManager.state != TutorialManager.ETutorialState.eSTATE_PARTNER)
				{
					DataManager.Instance().DestroyTutorialManager();
					this.m_ButtonType = TitleManager.EButtonType.eTYPE_START;
					this._ChangeState(TitleManager.ETitleState.eSTATE_PLATFORM_LOGIN);
					Debug.Log("############## AssetLoadNetworkWait not tutorial");
				}
				else
				{
					this.m_ButtonType = TitleManager.EButtonType.eTYPE_START;
					this._ChangeState(TitleManager.ETitleState.eSTATE_PLATFORM_LOGIN);
					Debug.Log("############## AssetLoadNetworkWait tutorial");
				}
			}
		}
		else if (AppNetworkManager.Instance().nextSequenceNG)
		{
			AppNetworkManager.Instance().ResetValue();
			this._ChangeState(TitleManager.ETitleState.eSTATE_ASSET_LOAD_NETWORK_ERROR);
		}
	}

	/// <summary>
	/// The dialog is updated by hand each frame. Yes fades out and _LoadScene resumes the quest. No
	/// asks again with the warning dialog.
	/// </summary>
	private void _UpdateStateConfirmResumeQuest()
	{
		this.m_ConfirmResumeQuestDialog.Update();
		if (!this.m_ConfirmResumeQuestDialog.IsPlaying())
		{
			Dialog.EResult result = this.m_ConfirmResumeQuestDialog.GetResult();
			if (result == Dialog.EResult.eRESULT_YES)
			{
				this._ChangeState(TitleManager.ETitleState.eSTATE_FADE_OUT);
			}
			else if (result == Dialog.EResult.eRESULT_NO)
			{
				this._ChangeState(TitleManager.ETitleState.eSTATE_CONFIRM_RESUME_QUEST_2);
			}
		}
	}

	/// <summary>
	/// Yes clears the quit flag and removes saved enemy drops and the treasure box, so
	/// _IsResumeQuest returns false and the menu loads. No goes back to the first question.
	/// </summary>
	private void _UpdateStateConfirmResumeQuest2()
	{
		this.m_ConfirmResumeQuestDialog.Update();
		if (!this.m_ConfirmResumeQuestDialog.IsPlaying())
		{
			Dialog.EResult result = this.m_ConfirmResumeQuestDialog.GetResult();
			if (result == Dialog.EResult.eRESULT_YES)
			{
				DataManager.Instance().isQuestQuit = false;
				DataManager.Instance().RemoveEnemyDrop();
				DataManager.Instance().RemoveTreasureBox();
				this._ChangeState(TitleManager.ETitleState.eSTATE_FADE_OUT);
			}
			else if (result == Dialog.EResult.eRESULT_NO)
			{
				this._ChangeState(TitleManager.ETitleState.eSTATE_CONFIRM_RESUME_QUEST);
			}
		}
	}

	private void _UpdateStateCreate()
	{
	}

	/// <summary>
	/// The title animation is paused here and resumed in _InitStateAnimation, so it starts only
	/// after the version and receipt steps.
	/// </summary>
	private void _UpdateStateFadeIn()
	{
		if (!Fade.IsFadeInFinish())
		{
			return;
		}
		this.m_TitleTop.PauseOwn(true, true);
		this._ChangeState(TitleManager.ETitleState.eSTATE_NETWORK_WAIT);
	}

	/// <summary>
	/// Calls _ExitState instead of _ChangeState. The fade-out exit starts the scene load, and
	/// m_State stays eSTATE_NONE.
	/// </summary>
	private void _UpdateStateFadeOut()
	{
		if (!Fade.IsFadeOutFinish())
		{
			return;
		}
		this._ExitState();
	}

	/// <summary>
	/// Shows the start button again and returns to tap-to-start, so the player can retry.
	/// </summary>
	private void _UpdateStateInheritInfoNetworkError()
	{
		this.m_TitleTop.transform.Find("rogo_top/btn_top/btn_start").gameObject.SetActive(true);
		this._ChangeState(TitleManager.ETitleState.eSTATE_TAP_TO_START);
	}

	/// <summary>
	/// Waits for the update-data reply. Success goes to the resume confirmation and failure goes to
	/// the error state.
	/// </summary>
	private void _UpdateStateInheritInfoNetworkWait()
	{
		if (!AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_UPDATE_DATA))
		{
			return;
		}
		if (AppNetworkManager.Instance().nextSequenceOK)
		{
			AppNetworkManager.Instance().ResetValue();
			this._ChangeState(TitleManager.ETitleState.eSTATE_CONFIRM_RESUME_QUEST);
		}
		else if (AppNetworkManager.Instance().nextSequenceNG)
		{
			AppNetworkManager.Instance().ResetValue();
			this._ChangeState(TitleManager.ETitleState.eSTATE_INHERIT_INFO_NETWORK_ERROR);
		}
	}

	private void _UpdateStateNetworkError()
	{
	}

	/// <summary>
	/// On either reply the network flags are reset first. A closed application shows the close
	/// dialog. Success moves on to stock receipts, and failure loops back through the error state
	/// to resend the request.
	/// </summary>
	private void _UpdateStateNetwotkWait()
	{
		if (AppNetworkManager.Instance().nextSequenceOK)
		{
			AppNetworkManager.Instance().ResetValue();
			if (DataManager.Instance().IsApplicationClosed())
			{
				this._ChangeState(TitleManager.ETitleState.eSTATE_CLOSE);
				return;
			}
			this._ChangeState(TitleManager.ETitleState.eSTATE_STOCK_RECEIPT_WAIT);
		}
		else if (AppNetworkManager.Instance().nextSequenceNG)
		{
			AppNetworkManager.Instance().ResetValue();
			if (DataManager.Instance().IsApplicationClosed())
			{
				this._ChangeState(TitleManager.ETitleState.eSTATE_CLOSE);
			}
			else
			{
				this._ChangeState(TitleManager.ETitleState.eSTATE_NETWORK_ERROR);
			}
		}
	}

	/// <summary>
	/// If the platform login failed, the state fades out with the button type from the asset load.
	/// On success with a loginResult of 1, the platform user ID and password are copied when the
	/// first active card's unique ID is not negative. A loginResult of 0 clears all data but keeps
	/// McPrefs, then starts as NEW.
	/// </summary>
	private void _UpdateStatePlatformLogin()
	{
		if (PlatformsUnity.Instance.loginDidSuccessful)
		{
			if (AppNetworkManager.Instance().nextSequenceOK)
			{
				if (PlatformsUnity.Instance.loginResult == 1)
				{
					AppNetworkManager.Instance().ResetValue();
					if (DataManager.Instance().playerData.cardDataActive[0].uniqueId >= 0)
					{
						Debug.Log("!!!!!!!DataManager.Instance().playerData.cardDataActive[0].uniqueId >= 0");
						DataManager.Instance().isFinishTutorial = true;
						// Convert.ToInt32 throws if the platform's game user ID is not a valid
						// integer.
						DataManager.Instance().playerData.userId = Convert.ToInt32(PlatformsUnity.Instance.game_user_id);
						DataManager.Instance().playerData.password = PlatformsUnity.Instance.login_passwd;
					}
					this._ChangeState(TitleManager.ETitleState.eSTATE_LOGIN_DOWNJOY);
					return;
				}
				if (PlatformsUnity.Instance.loginResult == 0)
				{
					Debug.Log("!!!!!!!PlatformsUnity.Instance.loginResult == 0");
					// McPrefs is backed up before AllDataClear and restored after it, so its
					// values survive the clear.
					LoadAssetBundle.Instance.BackupMcPrefs();
					Debug.Log("DataManager.Instance().AllDataClear!!!!!!!!!!!");
					DataManager.Instance().AllDataClear();
					LoadAssetBundle.Instance.RecoverMcPrefs();
					this.m_ButtonType = TitleManager.EButtonType.eTYPE_NEW;
					this._ChangeState(TitleManager.ETitleState.eSTATE_FADE_OUT);
					return;
				}
			}
			// With nextSequenceOK set and any other loginResult, no branch above runs, so the
			// state is checked again next frame.
			if (AppNetworkManager.Instance().nextSequenceNG)
			{
				AppNetworkManager.Instance().ResetValue();
				this._ChangeState(TitleManager.ETitleState.eSTATE_INHERIT_INFO_NETWORK_ERROR);
			}
		}
		else
		{
			this._ChangeState(TitleManager.ETitleState.eSTATE_FADE_OUT);
		}
	}

	/// <summary>
	/// Pass-through: on the first update it moves on to asset loading.
	/// </summary>
	private void _UpdateStateSendDeviceToken()
	{
		this._ChangeState(TitleManager.ETitleState.eSTATE_ASSET_LOAD);
	}

	private void _UpdateStateStockReceiptError()
	{
		this._ChangeState(TitleManager.ETitleState.eSTATE_STOCK_RECEIPT_WAIT);
	}

	private void _UpdateStateStockReceiptResult()
	{
	}

	/// <summary>
	/// Ignores replies until the call type is the stone purchase request. Success shows the result
	/// alert, and failure goes through the error state back here to resend.
	/// </summary>
	private void _UpdateStateStockReceiptWait()
	{
		if (!AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_SHOP_BUY_MSTONE))
		{
			return;
		}
		if (AppNetworkManager.Instance().nextSequenceOK)
		{
			AppNetworkManager.Instance().ResetValue();
			this._ChangeState(TitleManager.ETitleState.eSTATE_STOCK_RECEIPT_RESULT);
		}
		else if (AppNetworkManager.Instance().nextSequenceNG)
		{
			AppNetworkManager.Instance().ResetValue();
			this._ChangeState(TitleManager.ETitleState.eSTATE_STOCK_RECEIPT_ERROR);
		}
	}

	/// <summary>
	/// Hides the start and login buttons every frame. A continue tap plays the decide sound and
	/// sends the login message, and the state does not change here. The back button saves this
	/// state and opens the quit dialog.
	/// </summary>
	private void _UpdateStateTapToStart()
	{
		CommonButton startButton = this.m_TitleTop.transform.Find("rogo_top/btn_top/btn_start").GetComponent<CommonButton>();
		startButton.gameObject.SetActive(false);
		CommonButton loginButton = this.m_TitleTop.transform.Find("rogo_top/platform/btn_login").GetComponent<CommonButton>();
		loginButton.gameObject.SetActive(false);
		CommonButton logoutButton = this.m_TitleTop.transform.Find("rogo_top/platform/btn_logout").GetComponent<CommonButton>();
		CommonButton continueButton = this.m_TitleTop.transform.Find("rogo_top/btn_top/btn_continue").GetComponent<CommonButton>();
		if (continueButton.isTap)
		{
			continueButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);
			PlatformsUnity.Instance.SendJavaLoginMsg();
			return;
		}
		if (Utility.PushBackButton())
		{
			this.m_BackState = this.m_State;
			this._ChangeState(TitleManager.ETitleState.eSTATE_APP_QUIT);
		}
	}

	/// <summary>
	/// On either reply the network flags are reset and the version request is sent again. Only
	/// success marks the tutorial finished and clears the backup credentials.
	/// </summary>
	private void _UpdateStateUserdataRecover()
	{
		if (AppNetworkManager.Instance().nextSequenceOK)
		{
			AppNetworkManager.Instance().ResetValue();
			DataManager.Instance().isFinishTutorial = true;
			this._ChangeState(TitleManager.ETitleState.eSTATE_NETWORK_WAIT);
			this.m_BackupUserId = 0;
			this.m_BackupPassword = string.Empty;
		}
		else if (AppNetworkManager.Instance().nextSequenceNG)
		{
			AppNetworkManager.Instance().ResetValue();
			this._ChangeState(TitleManager.ETitleState.eSTATE_NETWORK_WAIT);
		}
	}

	/// <summary>
	/// Pass-through: the frame after StartPlatformsLogin, it moves on to asset loading.
	/// </summary>
	private void _UpdateStateWaitDeviceToken()
	{
		this._ChangeState(TitleManager.ETitleState.eSTATE_ASSET_LOAD);
	}

	/// <summary>
	/// Creates the resident object and loads the title_top prefab under the main panel. It then
	/// finds the prefab by name and sets its stop type to none, so stopping the animation does not
	/// destroy the title.
	/// </summary>
	private void Awake()
	{
		Debug.Log("awake - login");
		Debug.Log(PlatformsUlti.PlatformName);
		string str = "123123";
		MonoBehaviour.print(PlatformsUlti.ToTransData(new object[] { str, str }));
		ResidentObject.Create();
		GameObject.Find("resident_object/BG Root (2D)/BGCamera").transform.localScale = Vector3.one;
		this.m_State = TitleManager.ETitleState.eSTATE_NONE;
		this.m_Time = 0f;
		this.m_stockStoneType = 0;
		this.m_TitleCallWaitTime = 0f;
		GameObject panel = GameObject.Find("Camera/Anchor/Panel");
		GameLoader.Instance().AssetLoadObject("_PERMANENT/UI/prefab/title_top", panel.transform, null);
		this.m_TitleTop = GameObject.Find("title_top").GetComponent<ObnerenAnimation>();
		this.m_TitleTop.SetStopType(ObnerenAnimation.EStopType.eTYPE_NONE);
		this.m_AsyncOperation = null;
		this.m_BackState = TitleManager.ETitleState.eSTATE_NONE;
		this.m_ConfirmResumeQuestDialog = null;
	}

	/// <summary>
	/// Only the exact string "success" shows the nickname and the logout button. Any other result
	/// shows the login button again.
	/// </summary>
	public void NotifyPlatformLoginFinished(string result)
	{
		Debug.Log(result);
		if (result == "success")
		{
			this.m_TitleTop.transform.Find("rogo_top/platform/nickname").gameObject.SetActive(true);
			CommonButton logoutButton = this.m_TitleTop.transform.Find("rogo_top/platform/btn_logout").GetComponent<CommonButton>();
			logoutButton.gameObject.SetActive(true);
			return;
		}
		CommonButton loginButton = this.m_TitleTop.transform.Find("rogo_top/platform/btn_login").GetComponent<CommonButton>();
		loginButton.gameObject.SetActive(true);
	}

	protected void OnApplicationQuit()
	{
		TalkingDataManager.Get.EndTalkingDataGA();
	}

	/// <summary>
	/// Stops the banner even when the scene is left without passing through tap-to-start's exit.
	/// </summary>
	private void OnDisable()
	{
		Advertise.StopBanner();
	}

	/// <summary>
	/// Sets TITLE so the fade-out reloads the title scene and the asset-load exit does not destroy
	/// the loading screen.
	/// </summary>
	public void ReturnTitle()
	{
		UnityEngine.Object.Destroy(this.m_Dialog);
		this.m_Dialog = null;
		this.m_ButtonType = TitleManager.EButtonType.eTYPE_TITLE;
		this._ChangeState(TitleManager.ETitleState.eSTATE_FADE_OUT);
	}

	/// <summary>
	/// Scales the gauge to the progress and moves the cat's number in quarters, where step is
	/// floor(progress × 4). For example, 0.6 gives step 2 and "font_50", even when "font_25" was
	/// never shown. While the cat animation plays, the update waits for a later frame. Index 0 is
	/// never shown, since step must be greater than m_Progress, which starts at 0.
	/// </summary>
	private void ShowProgress()
	{
		if (this.m_Loading != null)
		{
			string[] numberSprites = new string[] { string.Empty, "font_25", "font_50", "font_75", "font_100" };
			float progress = LoadAssetBundle.Progress;
			int step = Mathf.FloorToInt(progress * 4f);
			this.m_Gage.transform.localScale = new Vector3(progress * this.m_GageScale.x, this.m_GageScale.y, this.m_GageScale.z);
			if (step > this.m_Progress)
			{
				Animation catAnimation = this.m_Cat.GetComponent<Animation>();
				if (catAnimation.isPlaying)
				{
					return;
				}
				Debug.Log("progress:" + progress);
				this.m_Progress = step;
				this.m_Cat.transform.FindChild("font_number").GetComponent<UISprite>().spriteName = numberSprites[(int)this.m_Progress];
				catAnimation.Rewind();
				catAnimation.Play();
			}
		}
	}

	/// <summary>
	/// Hides the platform and new-game buttons and sets the version label. The user ID label is
	/// shown only when the ID is positive and the tutorial is finished. Then the fade-in starts.
	/// </summary>
	private void Start()
	{
		Debug.Log("start - login");
		this.m_TitleTop.transform.Find("rogo_top/btn_top/btn_new").gameObject.SetActive(false);
		this.m_TitleTop.transform.Find("rogo_top/platform/btn_login").gameObject.SetActive(false);
		this.m_TitleTop.transform.Find("rogo_top/platform/btn_logout").gameObject.SetActive(false);
		this.m_TitleTop.transform.Find("rogo_top/platform/nickname").gameObject.SetActive(false);
		UILabel versionLabel = this.m_TitleTop.transform.Find("text_ver_num").GetComponent<UILabel>();
		UILabel userIdLabel = this.m_TitleTop.transform.Find("text_user_id").GetComponent<UILabel>();
		versionLabel.text = "Ver.2.2.0";
		if (DataManager.Instance().playerData.userId <= 0 || !DataManager.Instance().isFinishTutorial)
		{
			userIdLabel.gameObject.SetActive(false);
		}
		else
		{
			userIdLabel.text = TextData.GetTextByID(TEXT_ID_USER_ID) + DataManager.Instance().playerData.userId.ToString();
		}
		DataManager.Instance().DestroyTutorialManager();
		this._ChangeState(TitleManager.ETitleState.eSTATE_FADE_IN);
		PauseManager.SetPause(false, 1022);
	}

	/// <summary>
	/// Public entry that loads the menu voice prefab and starts the chain from device token to
	/// asset loading.
	/// </summary>
	public void StartPlatformsLogin()
	{
		GameLoader.Instance().AssetLoadObject("_PERMANENT/sound/prefab/sound_voice_menuin", null, null).GetComponent<SoundBase>();
		this._ChangeState(TitleManager.ETitleState.eSTATE_WAIT_DEVICETOKEN);
	}

	/// <summary>
	/// Runs the state handler first, then the title call countdown set by _InitStateAnimation.
	/// </summary>
	private void Update()
	{
		this._UpdateState();
		if (this.m_TitleCallWaitTime > 0f)
		{
			this.m_TitleCallWaitTime -= Time.deltaTime;
			if (this.m_TitleCallWaitTime <= 0f)
			{
				// The countdown is set to zero after playing, so the voice plays once per arming.
				SoundCommon.PlaySoundAsyncOnce("sound_voice_title", true);
				this.m_TitleCallWaitTime = 0f;
			}
		}
	}
}
