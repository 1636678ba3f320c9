/*
 * Shows a one-page friend announcement popup and remembers in McPrefs that it was finished. A
 * caller creates it, calls Open, then calls Update each frame. The state machine fades the window
 * in with the first TweenColorObneren on the loaded prefab, waits for the close button, then fades
 * out with the second tween and destroys the window. IsClose turns true once the state is back at
 * eSTATE_NONE. The finished flag is static, loaded once from the "TutorialFriend" preference and
 * shared by all instances.
 */
using UnityEngine;

public class FriendTutorial
{
	//===========================================================================
	//	<< 定数 >>
	//===========================================================================
	private const string FILE_PATH = "UI/prefab/parts/menu/announcement/announcement_text";
	private const int TITLE_TEXT_ID = 211044;
	private const int CONTENT_TEXT_ID = 211045;

	//===========================================================================
	//	<< 列挙型 >>
	//===========================================================================
	private enum EFriendState
	{
		/// <summary>
		/// No window is shown in this state, and IsClose reports true only here.
		/// </summary>
		eSTATE_NONE = -1,
		eSTATE_TOP_TEXT_IN,
		eSTATE_TOP_TEXT,
		eSTATE_TOP_TEXT_OUT,

		eSTATE_NUM
	};

	//===========================================================================
	//	<< static変数 >>
	//===========================================================================
	private static bool m_IsFinish;

	//===========================================================================
	//	<< private変数 >>
	//===========================================================================
	private EFriendState m_State;
	private float m_Time;

	private Transform m_PopupPanel;

	private GameObject m_WindowObj;
	/// <summary>
	/// Captured when the window is built, so the scroll update can move the collider relative to
	/// its starting position.
	/// </summary>
	private BoxCollider m_ScrollCollider;
	private float m_ScrollColliderInitY;
	private Transform m_ScrollPanel;
	private float m_ScrollInitY;
	private float m_FontSize;

	//===========================================================================
	//	<< コンストラクタ >>
	//===========================================================================
	public FriendTutorial()
	{
		m_State = EFriendState.eSTATE_NONE;
		m_Time = 0f;
		// The popup panel is looked up once at construction, so a GameObject named "Panel(POPUP)"
		// has to exist when this object is created; the window prefab is parented under it.
		m_PopupPanel = GameObject.Find("Panel(POPUP)").transform;
		m_WindowObj = null;
		m_ScrollCollider = null;
		m_ScrollColliderInitY = 0f;
		m_ScrollPanel = null;
		m_ScrollInitY = 0f;
		m_FontSize = 0f;
	}
	static FriendTutorial()
	{
		// Runs once before the class is first used; a stored value other than 1, or a missing key
		// (default 0), leaves the tutorial unfinished.
		if (McPrefs.GetInt("TutorialFriend", 0) == 1)
		{
			m_IsFinish = true;
		}
		else
		{
			m_IsFinish = false;
		}
	}
	public static bool IsFinishFriendTutorial()
	{
		return m_IsFinish;
	}
	/// <summary>
	/// Sets the shared flag and persists it, so other instances and later sessions see the tutorial
	/// as finished.
	/// </summary>
	public void SetFinishFriendTutorial()
	{
		m_IsFinish = true;
		McPrefs.SetInt("TutorialFriend", 1);
	}
	
	//===========================================================================
	//	<< デストラクタ >>
	//===========================================================================
	~FriendTutorial()
	{
	}

	public void Update()
	{
		_UpdateState();
	}

	//	チュートリアル開始
	public void Open()
	{
		_ChangeState(EFriendState.eSTATE_TOP_TEXT_IN);
	}
	
	//	チュートリアル終了チェック
	public bool IsClose()
	{
		// 終了判定
		if (m_State == EFriendState.eSTATE_NONE)
		{
			return true;
		}
		
		return false;
	}

	//	チュートリアル終了
	public void Close()
	{
		// Needs an existing window, because the out state plays a tween on m_WindowObj; this only
		// works after Open and before the fade-out has destroyed the window.
		_ChangeState(EFriendState.eSTATE_TOP_TEXT_OUT);
	}

	/// <summary>
	/// The old state's exit handler runs before m_State changes, and _ExitState leaves m_State at
	/// eSTATE_NONE; the new state's init then runs with m_State already set.
	/// </summary>
	private void _ChangeState(EFriendState state)
	{
		_ExitState();
		m_State = state;
		_InitState();
	}
	private void _InitState()
	{
		m_Time = 0f;
		switch (m_State)
		{
		case EFriendState.eSTATE_TOP_TEXT_IN: _InitStateTopTextIn(); break;
		case EFriendState.eSTATE_TOP_TEXT: _InitStateTopText(); break;
		case EFriendState.eSTATE_TOP_TEXT_OUT: _InitStateTopTextOut(); break;
		}
	}
	private void _ExitState()
	{
		switch (m_State)
		{
		case EFriendState.eSTATE_TOP_TEXT_IN: _ExitStateTopTextIn(); break;
		case EFriendState.eSTATE_TOP_TEXT: _ExitStateTopText(); break;
		case EFriendState.eSTATE_TOP_TEXT_OUT: _ExitStateTopTextOut(); break;
		}
		m_State = EFriendState.eSTATE_NONE;
	}
	private void _UpdateState()
	{
		switch (m_State)
		{
		case EFriendState.eSTATE_TOP_TEXT_IN: _UpdateStateTopTextIn(); break;
		case EFriendState.eSTATE_TOP_TEXT: _UpdateStateTopText(); break;
		case EFriendState.eSTATE_TOP_TEXT_OUT: _UpdateStateTopTextOut(); break;
		}
		// Added after the handler, so when a handler switches state and resets m_Time, the new
		// state starts with one deltaTime already counted.
		m_Time += Time.deltaTime;
	}
	private void _InitStateTopTextIn()
	{
		//	アナウンス生成
		m_WindowObj = GameLoader.Instance().AssetLoadObject(FILE_PATH, m_PopupPanel, null);

		//	タイトル文字列
		UILabel titleText = m_WindowObj.transform.Find("title").GetComponent<UILabel>();
		titleText.text = TextData.GetTextByID(TITLE_TEXT_ID);

		//	文章
		UILabel contentText = m_WindowObj.transform.Find("scroll_panel/scroll_grid/text").GetComponent<UILabel>();
		contentText.text = TextData.GetTextByID(CONTENT_TEXT_ID);

		//	戻るボタン、次へボタン非表示
		m_WindowObj.transform.Find("back_btn").gameObject.SetActive(false);
		m_WindowObj.transform.Find("next_btn").gameObject.SetActive(false);

		//	スクロールデータ取得
		m_ScrollCollider = m_WindowObj.transform.Find("scroll_panel/scroll_grid").GetComponent<BoxCollider>();
		m_ScrollColliderInitY = m_ScrollCollider.center.y;
		m_ScrollPanel = m_WindowObj.transform.Find("scroll_panel");
		m_ScrollInitY = m_ScrollPanel.transform.localPosition.y;
		m_FontSize = contentText.transform.localScale.y;
		
		//	アナウンス演出スキップ
		ObnerenAnimation obnerenAnimation = m_WindowObj.GetComponent<ObnerenAnimation>();
		obnerenAnimation.SetStopType(ObnerenAnimation.EStopType.eTYPE_NONE);

		//	Tween開始
		TweenColorObneren tween = m_WindowObj.GetComponents<TweenColorObneren>()[0];
		tween.SetTime(0f);
		tween.Play(true);
	}
	private void _ExitStateTopTextIn()
	{
	}
	private void _UpdateStateTopTextIn()
	{
		//	Tween終了
		TweenColorObneren tween = m_WindowObj.GetComponents<TweenColorObneren>()[0];
		// A tweenFactor of 1 or more marks the end of the fade-in; that tween is disabled before
		// moving on.
		if (tween.tweenFactor >= 1f)
		{
			tween.enabled = false;
			_ChangeState(EFriendState.eSTATE_TOP_TEXT);
		}
	}

	private void _InitStateTopText()
	{
	}
	private void _ExitStateTopText()
	{
	}
	private void _UpdateStateTopText()
	{
		//	終了
		CommonButton closeBtn = m_WindowObj.transform.Find("close_btn").GetComponent<CommonButton>();
		// The tap flag is cleared so it is not seen again, and the finished flag is saved as soon
		// as the button is tapped, before the fade-out starts.
		if (closeBtn.isTap)
		{
			closeBtn.ResetTap();
			SetFinishFriendTutorial();
			_ChangeState(EFriendState.eSTATE_TOP_TEXT_OUT);
		}
		
		//	スクロール
		float deltaY = m_ScrollPanel.localPosition.y - m_ScrollInitY;
		Vector3 newCenter = m_ScrollCollider.center;
		newCenter.y = m_ScrollColliderInitY - deltaY / m_FontSize;
		m_ScrollCollider.center = newCenter;
	}

	private void _InitStateTopTextOut()
	{
		//	Tween開始
		TweenColorObneren tween = m_WindowObj.GetComponents<TweenColorObneren>()[1];
		tween.enabled = true;
		tween.Play(true);
	}
	private void _ExitStateTopTextOut()
	{
		// Destroys the window and clears the reference, so after the fade-out only a new Open
		// rebuilds it.
		GameObject.Destroy(m_WindowObj);
		m_WindowObj = null;
	}
	private void _UpdateStateTopTextOut()
	{
		//	Tween終了
		TweenColorObneren tween = m_WindowObj.GetComponents<TweenColorObneren>()[1];
		if (tween.tweenFactor >= 1f)
		{
			// Calls _ExitState directly instead of changing state: the window is destroyed and
			// m_State becomes eSTATE_NONE, which is what IsClose checks.
			_ExitState();
		}
	}
}
