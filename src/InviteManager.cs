/*
 * Drives the friend-invite screen: entering an invite code, sending it to the server, showing a
 * reward card on success, then loading the menu scene. Unity's Update runs one state machine in
 * which _ChangeState calls the old state's exit handler, switches, then calls the new state's init
 * handler. Start loads the input page and the header. On success the input page fades out and is
 * destroyed, and a bonus page built from the first stored present card fades in. The outcome is
 * read from m_ResultType, set only through resultType.
 */
using UnityEngine;
using System.Collections.Generic;

public class InviteManager : MonoBehaviour
{
	//===========================================================================
	//	<< 列挙型 >>
	//===========================================================================
	private enum EInviteState
	{
		/// <summary>
		/// All handling stops in this state. Awake starts here, and the final fade-out returns here
		/// after the scene load is requested.
		/// </summary>
		eSTATE_NONE = -1,
		eSTATE_FADE_IN_WAIT,	// フェードイン待ち
		eSTATE_INVITE_ID_INPUT_IN,	//	ID入力演出開始
		eSTATE_INVITE_ID_INPUT,	// ID入力
		eSTATE_INVITE_ID_INPUT_OUT,	//	ID入力演出終了
		/// <summary>
		/// Waits for the invite confirmation reply; failure dialogs are also handled while in this
		/// state.
		/// </summary>
		eSTATE_INVITE_NETWORK_WAIT,
		eSTATE_INVITE_REWARD_IN,	//	報酬演出開始
		eSTATE_INVITE_REWARD,	//	報酬
		eSTATE_INVITE_REWARD_OUT,	//	報酬演出終了
		eSTATE_FADE_OUT_WAIT,	// フェードアウト待ち

		eSTATE_NUM
	};
	
	//===========================================================================
	//	<< 定数 >>
	//===========================================================================
	private const int REWARD_MESSAGE_TEXT = 150021;	// 報酬取得コメント
	
	//===========================================================================
	//	<< static変数 >>
	//===========================================================================
	private static InviteManager m_Instance;
	
	//===========================================================================
	//	<< private変数 >>
	//===========================================================================
	private EInviteState	m_State;
	private float			m_Time;
	private GameObject		m_PageObject;
	private GameObject		m_HeaderObject;
	/// <summary>
	/// Holds the tween of whichever page is fading, for the input fade-out and the reward fade-in;
	/// its alpha is polled rather than its progress.
	/// </summary>
	private TweenColorObneren	m_Tween;
	private GameObject		m_DialogObject;
	/// <summary>
	/// This class assigns it only through resultType; _UpdateStateInviteNetworkWait reads it once
	/// the confirmation reply is marked OK.
	/// </summary>
	private InviteResultType m_ResultType;

	/// <summary>
	/// Created by InitPresentCardInfo, which must run before AddPresentCardInfo; the reward page
	/// uses only the first entry.
	/// </summary>
	private List<int>		m_PresentCardId;
	
	public InviteResultType	resultType	{ get { return (m_ResultType); } set { m_ResultType = value; } }
	
	//===========================================================================
	//	<< コンストラクタ >>
	//===========================================================================
	public InviteManager()
	{
	}
	static InviteManager()
	{
		m_Instance = null;
	}
	
	//===========================================================================
	//	@ クラス生成
	//===========================================================================
	public static InviteManager Instance()
	{
		// Finds the "invite_manager" GameObject lazily and caches its component. If either is
		// missing, null is returned and the lookup runs again on the next call.
		if (m_Instance == null)
		{
			var obj = GameObject.Find("invite_manager");
				
			if(obj != null)
			{
				m_Instance = obj.GetComponent<InviteManager>();
			}
		}
		
		return	m_Instance;
	}
	
	//===========================================================================
	//	@ Init
	//===========================================================================
	void Awake()
	{
		//	リソース生成
		ResidentObject.Create();

		//	ステート初期化
		m_State = EInviteState.eSTATE_NONE;
		m_Time = 0f;
		m_DialogObject = null;
	}
	void Start()
	{
		var mainPanel = GameObject.Find("normal_panel");
		// The input page goes under normal_panel and the header under popup_panel; both panels are
		// found by name and must exist here.
		m_PageObject = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/friend/friend_invite_id_input",mainPanel.transform, null);
		var popupPanel = GameObject.Find("popup_panel");
		m_HeaderObject = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/friend/friend_invite_headerfooter",popupPanel.transform, null);
		// The bonus title stays hidden while the code is being entered; _InitStateInviteRewardIn
		// later swaps it in for the input title.
		var bonus = m_HeaderObject.transform.FindChild("header_a/header_title/invite_bonus");
		bonus.gameObject.SetActive(false);
		
		MenuUtility.SetText(m_PageObject.name + "/table_top/entry_table/text", TextData.GetTextByID(169010));
		MenuUtility.SetText(m_PageObject.name + "/table_top/serif_table/text", TextData.GetTextByID(169009));
		
		if (DataManager.Instance().tutorialManager != null) {
			// 紹介コードインプット設定
			DataManager.Instance().tutorialManager.state = TutorialManager.ETutorialState.eSTATE_INVITE;
		}

		//	背景
		GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/menu_bg", mainPanel.transform, null);
		
		//	フェードイン待ちへ
		_ChangeState(EInviteState.eSTATE_FADE_IN_WAIT);
	}

	//===========================================================================
	//	< Update >
	//===========================================================================
	void Update()
	{
		_UpdateState();
	}
	
	//===========================================================================
	//	< stateチェンジ　>
	//===========================================================================
	private void _ChangeState(EInviteState state)
	{
		// Exit runs for the old state and resets m_State to eSTATE_NONE before the new state is
		// stored; m_Time is reset in init.
		_ExitState();
		m_State = state;
		_InitState();
	}
	private void _InitState()
	{
		m_Time = 0f;
		switch(m_State)
		{
		case EInviteState.eSTATE_FADE_IN_WAIT:	_InitStateFadeIn();				break;
		case EInviteState.eSTATE_INVITE_ID_INPUT_IN:	_InitStateInviteIdInputIn();				break;
		case EInviteState.eSTATE_INVITE_ID_INPUT:		_InitStateInviteIdInput();				break;
		case EInviteState.eSTATE_INVITE_ID_INPUT_OUT:	_InitStateInviteIdInputOut();				break;
		case EInviteState.eSTATE_INVITE_NETWORK_WAIT:	_InitStateInviteNetworkWait();				break;
		case EInviteState.eSTATE_INVITE_REWARD_IN:			_InitStateInviteRewardIn();				break;
		case EInviteState.eSTATE_INVITE_REWARD:		_InitStateInviteReward();				break;
		case EInviteState.eSTATE_INVITE_REWARD_OUT:		_InitStateInviteRewardOut();				break;
		case EInviteState.eSTATE_FADE_OUT_WAIT:	_InitStateFadeOut();				break;
		}
	}
	private void _ExitState()
	{
		switch(m_State)
		{
		case EInviteState.eSTATE_FADE_IN_WAIT:	_ExitStateFadeOut();				break;
		case EInviteState.eSTATE_INVITE_ID_INPUT_IN:	_ExitStateInviteIdInputIn();				break;
		case EInviteState.eSTATE_INVITE_ID_INPUT:		_ExitStateInviteIdInput();				break;
		case EInviteState.eSTATE_INVITE_ID_INPUT_OUT:	_ExitStateInviteIdInputOut();				break;
		case EInviteState.eSTATE_INVITE_NETWORK_WAIT:	_ExitStateInviteNetworkWait();				break;
		case EInviteState.eSTATE_INVITE_REWARD_IN:			_ExitStateInviteRewardIn();				break;
		case EInviteState.eSTATE_INVITE_REWARD:		_ExitStateInviteReward();				break;
		case EInviteState.eSTATE_INVITE_REWARD_OUT:		_ExitStateInviteRewardOut();				break;
		case EInviteState.eSTATE_FADE_OUT_WAIT:	_ExitStateFadeOut();				break;
		}
		m_State = EInviteState.eSTATE_NONE;
	}
	private void _UpdateState()
	{
		switch(m_State)
		{
		case EInviteState.eSTATE_FADE_IN_WAIT:	_UpdateStateFadeIn();				break;
		case EInviteState.eSTATE_INVITE_ID_INPUT_IN:	_UpdateStateInviteIdInputIn();				break;
		case EInviteState.eSTATE_INVITE_ID_INPUT:		_UpdateStateInviteIdInput();				break;
		case EInviteState.eSTATE_INVITE_ID_INPUT_OUT:	_UpdateStateInviteIdInputOut();				break;
		case EInviteState.eSTATE_INVITE_NETWORK_WAIT:	_UpdateStateInviteNetworkWait();				break;
		case EInviteState.eSTATE_INVITE_REWARD_IN:		_UpdateStateInviteRewardIn();				break;
		case EInviteState.eSTATE_INVITE_REWARD:		_UpdateStateInviteReward();				break;
		case EInviteState.eSTATE_INVITE_REWARD_OUT:		_UpdateStateInviteRewardOut();				break;
		case EInviteState.eSTATE_FADE_OUT_WAIT:	_UpdateStateFadeOut();				break;
		}
		m_Time += Time.deltaTime;
	}
	private void _InitStateFadeIn()
	{
		//	フェードイン開始
		Fade.FadeIn(0.5f);
	}
	private void _ExitStateFadeIn()
	{
	}
	private void _UpdateStateFadeIn()
	{
		//	フェードイン動作完了確認
		if (Fade.IsFadeInFinish())
		{
			_ChangeState(EInviteState.eSTATE_INVITE_ID_INPUT_IN);
		}
	}
	
	//	紹介コード入力開始
	private void _InitStateInviteIdInputIn()
	{
	}
	//	紹介コード入力開始
	private void _ExitStateInviteIdInputIn()
	{
	}
	//	紹介コード入力開始
	private void _UpdateStateInviteIdInputIn()
	{
		// There is no intro effect, so the first update moves straight on to the input state.
		_ChangeState(EInviteState.eSTATE_INVITE_ID_INPUT);
	}
	// 紹介コード入力
	private void _InitStateInviteIdInput()
	{
	}
	private void _ExitStateInviteIdInput()
	{
	}

	private void _UpdateStateInviteIdInput()
	{
		CommonButton inputBtn = m_PageObject.transform.FindChild("table_top/entry_table/input_btn").GetComponent<CommonButton>();

		// The submit button is checked first and returns, so if both buttons are tapped in one
		// frame only the submit is handled.
		if (inputBtn.isTap)
		{
			inputBtn.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);
			_ChangeState(EInviteState.eSTATE_INVITE_NETWORK_WAIT);
			return;
		}

		CommonButton closeBtn = m_PageObject.transform.FindChild("table_top/not_input_btn").GetComponent<CommonButton>();

		if (closeBtn.isTap)
		{
			closeBtn.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel", false);
			_ChangeState(EInviteState.eSTATE_FADE_OUT_WAIT);
			return;
		}
	}

	private void _InitStateInviteIdInputOut()
	{
		// Reuses the page root's tween; _UpdateStateInviteIdInputOut waits for its alpha to reach
		// 0.
		m_Tween = m_PageObject.transform.FindChild("table_top").GetComponent<TweenColorObneren>();
		m_Tween.Play(true);
	}
	private void _ExitStateInviteIdInputOut()
	{
		// 紹介コード入力ページ削除
		GameObject.Destroy(m_PageObject);
		// The input page is destroyed when leaving this fade-out. _ChangeState calls this exit
		// before the reward state's init, which loads the bonus page into m_PageObject.
		m_PageObject = null;
	}
	private void _UpdateStateInviteIdInputOut()
	{
		//	もうTweenが０ならまちでいい
		if (m_Tween.color.a <= 0f)
		{
			_ChangeState( EInviteState.eSTATE_INVITE_REWARD_IN );
		}
	}
	private void _InitStateInviteNetworkWait()
	{
		//	サーバーに送信
		var inputForm = m_PageObject.transform.FindChild("table_top/entry_table/input_form/Label").GetComponent<UILabel>();
		// The code sent is the text currently shown in the input form's label.
		AppNetworkManager.Instance().RequestXmlInviteConfirmation(inputForm.text);
	}
	private void _ExitStateInviteNetworkWait()
	{
	}
	private void _UpdateStateInviteNetworkWait()
	{
		// Nothing happens until the reply for this call type is in. Then OK branches on
		// m_ResultType, and NG goes back to input without a dialog.
		if (AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_INVITE_CONFIRMATION) == true)
		{
			if (AppNetworkManager.Instance().nextSequenceOK == true)
			{
				AppNetworkManager.Instance().ResetValue();

				switch (m_ResultType)
				{
					case InviteResultType.eTYPE_SUCCESS:
						_ChangeState(EInviteState.eSTATE_INVITE_ID_INPUT_OUT);
						break;

					case InviteResultType.eTYPE_INVALID_ID:
						// Each failure result opens the same result dialog with a shared title and
						// a message per case. The state stays in network wait until the dialog's
						// OK button is tapped.
						m_DialogObject = MenuUtility.OpenDialog("common/common_result", TextData.GetTextByID(169023), TextData.GetTextByID(169024), "popup_panel");
						break;
					case InviteResultType.eTYPE_OWN_ID:
						m_DialogObject = MenuUtility.OpenDialog("common/common_result", TextData.GetTextByID(169023), TextData.GetTextByID(169025), "popup_panel");
						break;
					case InviteResultType.eTYPE_NOT_AVAILABLE:
						m_DialogObject = MenuUtility.OpenDialog("common/common_result", TextData.GetTextByID(169023), TextData.GetTextByID(169026), "popup_panel");
						break;
				}

				if (m_DialogObject != null)
				{
					UILabel dialogText = m_DialogObject.transform.FindChild("text").GetComponent<UILabel>();
					// Moves the message 60 units down and anchors it at its top.
					dialogText.transform.localPosition -= new Vector3(0f, 60f, 0f);
					dialogText.pivot = UIWidget.Pivot.Top;
				}
			}
			else if (AppNetworkManager.Instance().nextSequenceNG == true)
			{
				AppNetworkManager.Instance().ResetValue();
				_ChangeState(EInviteState.eSTATE_INVITE_ID_INPUT);
			}
		}

		// Checked every frame in this state, including right after the reply is handled; the OK
		// tap closes the dialog and returns to input for another try.
		if (m_DialogObject != null)
		{
			CommonButton okBtn = m_DialogObject.transform.FindChild("ok_btn").GetComponent<CommonButton>();
			if (okBtn.isTap)
			{
				okBtn.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide", false);
				MenuUtility.CloseDialog(m_DialogObject, "popup_panel");
				_ChangeState(EInviteState.eSTATE_INVITE_ID_INPUT);
				return;
			}
		}
	}

	// 報酬獲得開始
	private void _InitStateInviteRewardIn()
	{
		var mainPanel = GameObject.Find("normal_panel");
		m_PageObject = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/friend/friend_invite_bonus", mainPanel.transform, null);

		// タイトルを入れ替える
		var titleObj = m_HeaderObject.transform.FindChild("header_a/header_title/invite_id_input");
		titleObj.gameObject.SetActive(false);
		var bonus = m_HeaderObject.transform.FindChild("header_a/header_title/invite_bonus");
		bonus.gameObject.SetActive(true);

		var baseObj = m_PageObject.transform.FindChild("table_top/entry_table/icon_image");
		baseObj.gameObject.SetActive(false);

		CardData card = new CardData();
		// Needs at least one stored present card, and only index 0 is shown.
		card.SetCardData(m_PresentCardId[0], -1, 1);
		var cardObj = m_PageObject.transform.FindChild("table_top/entry_table");
		card.SetSmallCardImage(cardObj.gameObject, false);

		// 案内文
		string guideMessage = card.databaseCard.cardName + TextData.GetTextByID(REWARD_MESSAGE_TEXT);
		MenuUtility.SetText(m_PageObject.name + "/table_top/entry_table/text_inner", guideMessage);
		MenuUtility.SetText(m_PageObject.name + "/table_top/entry_table/text_title", TextData.GetTextByID(169012));

		MenuUtility.SetText(m_PageObject.name + "/table_top/serif_table/text", TextData.GetTextByID(169011));

		// The bonus page's root tween fades it in; _UpdateStateInviteRewardIn waits for its alpha
		// to reach 1.
		m_Tween = m_PageObject.transform.FindChild("table_top").GetComponent<TweenColorObneren>();
		m_Tween.Play(true);
	}
	private void _ExitStateInviteRewardIn()
	{
	}
	private void _UpdateStateInviteRewardIn()
	{
		//	もうTweenが１ならまちでいい
		if (m_Tween.color.a >= 1.0f)
		{
			_ChangeState(EInviteState.eSTATE_INVITE_REWARD);
		}
	}
	private void _InitStateInviteReward()
	{
	}
	private void _ExitStateInviteReward()
	{
	}
	private void _UpdateStateInviteReward()
	{

		CommonButton okBtn = m_PageObject.transform.FindChild("table_top/ok_btn").GetComponent<CommonButton>();

		if (okBtn.isTap)
		{
			okBtn.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);
			_ChangeState(EInviteState.eSTATE_INVITE_REWARD_OUT);
			return;
		}
	}

	private void _InitStateInviteRewardOut()
	{
	}
	private void _ExitStateInviteRewardOut()
	{
	}
	/// <summary>
	/// There is no exit effect, so the first update goes straight to the fade-out.
	/// </summary>
	private void _UpdateStateInviteRewardOut()
	{
		_ChangeState(EInviteState.eSTATE_FADE_OUT_WAIT);
	}
	
	
	
	//	フェードアウト待ち
	private void _InitStateFadeOut()
	{
		//	フェードアウト開始
		Fade.FadeOut(0.5f);
	}
	private void _ExitStateFadeOut()
	{
	}
	private void _UpdateStateFadeOut()
	{
		//	フェードアウト動作完了確認
		if (Fade.IsFadeOutFinish())
		{
			// The menu scene load is requested once the fade-out has finished, and _ExitState sets
			// eSTATE_NONE so no later update repeats the request.
			GameLoader.LoadAsync("menu");
			_ExitState();
		}
	}

	/// <summary>
	/// Replaces any earlier list, so calling it again drops cards added before.
	/// </summary>
	public void InitPresentCardInfo()
	{
		m_PresentCardId = new List<int>();
	}

	/// <summary>
	/// Throws if InitPresentCardInfo has not run, since the list is only created there.
	/// </summary>
	public void AddPresentCardInfo(int cardId)
	{
		m_PresentCardId.Add(cardId);
	}
}
