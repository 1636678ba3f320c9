/*
 * Drives a support menu page through a state machine with a top list of five entries and a detail
 * page for the chosen entry. PlayIn picks the starting state, and each Update calls _UpdateState,
 * which runs the handler for the current state. Each IN state loads its prefab, plays the in
 * animation and fills in text, then moves to LOOP on the next Update. LOOP polls the buttons. OUT
 * plays the out animation, waits for it to stop and then changes to m_NextState, deleting the page
 * object on exit. m_SelectedCategory carries the tapped entry from the top list into the detail
 * page.
 */
using UnityEngine;

/// <summary>
/// Support.xls Sceen管理.
/// ---------------------------------------------
/// @brief サッポーとーるScreen
/// </summary>
public class MenuPageSupport : MenuPageBase
{

	#region 定数定義
	/// <summary>
	/// サッポートカテゴリ.
	/// </summary>
	public enum ESupportCategory
	{
		eCATEGORY_NONE = -1,
		/// <summary>
		/// Values 0 to 4 equal the button index i used in _UpdateButtonState (support_btn_00 to
		/// support_btn_04), so this order must match the button order.
		/// </summary>
		eCATEGORY_USE_POLICY = 0,
		eCATEGORY_PRIVACY_POLITY,
		eCATEGORY_TRANSACTION_LAW,
		eCATEGORY_SETTLE_LAW,
		eCATEGORY_INQUIRE,
		eCATEGORY_NUM
	}
	
	/// <summary>
	/// サッポートページスタイル.
	/// </summary>
	public enum ESupportPageState
	{
		eSTATE_NONE = -1,	//!< 未設定.
		
		/// <summary>
		/// PlayIn casts its int argument straight to this enum, so 0 starts at the top page and 3
		/// starts at the detail page.
		/// </summary>
		eSTATE_SUPPORT_TOP_IN = 0,	//!< サッポートトップイン.
		eSTATE_SUPPORT_TOP_LOOP,	//!< サッポートトップループ.
		eSTATE_SUPPORT_TOP_OUT,		//!< サッポートトップアウト.
		
		eSTATE_SUPPORT_DETAIL_IN,	//!< サッポート詳細イン.
		eSTATE_SUPPORT_DETAIL_LOOP,	//!< サッポート詳細ループ.
		eSTATE_SUPPORT_DETAIL_OUT,	//!< サッポート詳細アウト.
		
		eSTATE_NUM	//!< ステータス最大数.
	}

	//! サッポーとープレハブ名.
	private const string SUPPORT_TOP_NAME = "support/support_top";
	private const string SUPPORT_DETAIL_NAME = "support/support_detail";
	private const string BG_NAME = "menu_bg";
	
	//! サッポート URL.
	private const string SUPPORT_URL = "https://support.example/product/contact/";
	
	//! アニメーション名.
	private const string IN_ANIM_NAME  = "menu_in";
	private const string OUT_ANIM_NAME = "menu_out";

	private const int SUPPORT_TITLE 			= 173124;
	private const int FOOTER_TEXT_SUPPORT		= 112027; //!< フッターテキスト「サポート」.
	
	private const int USE_POLICY_TITLE			= 173110;
	private const int PRIVACY_POLICY_TITLE		= 173112;
	private const int TRANSACTION_LAW_TITLE		= 173113;
	private const int SETTLE_LAW_TITLE			= 173114;
	private const int INQUIRE_TITLE				= 173116;
	
	private const int USE_POLICY_TEXT			= 173117;
	private const int PRIVACY_POLICY_TEXT		= 173119;
	private const int TRANSACTION_LAW_TEXT		= 173120;
	private const int SETTLE_LAW_TEXT			= 173121;
	private const int SETTLE_INQUIRE_TITLE		= 32115812;
	private const int SETTLE_INQUIRE_TEXT		= 32115820;
	#endregion

	#region メンバー変数
	
	/// <summary>
	/// ページステート.
	/// </summary>
	private ESupportPageState		m_State;	//!< ステート.
	/// <summary>
	/// State entered once an OUT animation stops: DETAIL_IN after a list tap, TOP_IN after leaving
	/// detail, NONE after PlayOut, which leaves the page idle.
	/// </summary>
	private ESupportPageState		m_NextState;	//!< トランジット.

	/// <summary>
	/// ステート制御.
	/// </summary>
	private float					m_Time;	//!< ステート経過時間.
	
	/// <summary>
	/// 選択中のカテゴリ.
	/// </summary>
	private ESupportCategory		m_SelectedCategory;
	
	/// <summary>
	/// Fields from here through m_BasicPosition are filled by _InitStateSupportDetailIn and read
	/// every frame in the detail loop, so they are valid only on the detail page.
	/// </summary>
	private Transform				m_PanelTrans;	//!< テキスト表示パネルTransform.
	private Transform				m_LabelTrans;	//!< テキストTransform.
	private BoxCollider				m_Collider;		//!< テキストCollider.
	/// <summary>
	/// Holds the collider's starting center, not a transform position.
	/// </summary>
	private Vector3					m_BasicPosition;	//!< 初期座標.
	#endregion

	#region メンバ関数
	
	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public MenuPageSupport()
	{
		m_State	= ESupportPageState.eSTATE_NONE;
		m_NextState = ESupportPageState.eSTATE_NONE;
		
		m_Time			= 0.0f;
		
		m_SelectedCategory = ESupportCategory.eCATEGORY_NONE;
	}

	/// <summary>
	/// デストラクタ.
	/// </summary>
	~MenuPageSupport()
	{
	}
	
	/// <summary>
	/// 更新.
	/// </summary>
	public override void Update()
	{
		_UpdateState();
	}
	
	/// <summary>
	/// イン再生.
	/// </summary>
	/// <param name="pageStateIndex">通信を行う場合の通信データID.</param>
	public override void PlayIn(int pageStateIndex)
	{
		// 待機状態へ.
		_ChangeState((ESupportPageState)pageStateIndex);
	}

	/// <summary>
	/// アウト再生.
	/// </summary>
	public override void PlayOut()
	{
		// Clearing the target makes the OUT update end in NONE, where Update does nothing further.
		m_NextState = ESupportPageState.eSTATE_NONE;
		// Only LOOP states respond, so calling this during an IN or OUT state does nothing.
		switch(m_State)
		{
			case ESupportPageState.eSTATE_SUPPORT_TOP_LOOP:
				_ChangeState(ESupportPageState.eSTATE_SUPPORT_TOP_OUT);
				break;
			case ESupportPageState.eSTATE_SUPPORT_DETAIL_LOOP:
				// The detail loop also enters TOP_OUT; that state plays the same out animation and
				// deletes whichever page object is loaded.
				_ChangeState(ESupportPageState.eSTATE_SUPPORT_TOP_OUT);
				break;
		}
	}

	/// <summary>
	/// 削除構築処理判定.
	/// </summary>
	public override bool IsObjectDestroy()
	{
		return m_PageObject == null;
	}
	
	/// <summary>
	/// イン終了判定.
	/// </summary>
	public override bool IsPlayIn()
	{
		// TOP_IN moves to TOP_LOOP on its first Update, so this is true only between PlayIn and
		// the next Update.
		if(m_State == ESupportPageState.eSTATE_SUPPORT_TOP_IN)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// アウト終了判定.
	/// </summary>
	public override bool IsPlayOut()
	{
		// True as soon as an out state is entered, before its animation has finished.
		if( m_State == ESupportPageState.eSTATE_SUPPORT_TOP_OUT || 
			m_State == ESupportPageState.eSTATE_SUPPORT_DETAIL_OUT)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// ステート変更.
	/// </summary>
	private void	_ChangeState( ESupportPageState in_eState)
	{
		// Exit runs against the old state before m_State changes, so OUT exits delete the old page
		// before the new state's init loads the next one.
		_ExitState();
		m_State = in_eState;
		_InitState();
	}

	/// <summary>
	/// 初期化ステート.
	/// </summary>
	private void	_InitState()
	{
		// Init resets the timer, and _UpdateState then adds this frame's delta, so a state entered
		// during an update starts with one frame already counted.
		m_Time = 0.0f;

		switch( m_State)
		{
			case ESupportPageState.eSTATE_SUPPORT_TOP_IN:
				_InitStateSupportTopIn();
				break;
			case ESupportPageState.eSTATE_SUPPORT_TOP_LOOP:
				_InitStateSupportTopLoop();
				break;
			case ESupportPageState.eSTATE_SUPPORT_TOP_OUT:
				_InitStateSupportTopOut();
				break;
			case ESupportPageState.eSTATE_SUPPORT_DETAIL_IN:
				_InitStateSupportDetailIn();
				break;
			case ESupportPageState.eSTATE_SUPPORT_DETAIL_LOOP:
				_InitStateSupportDetailLoop();
				break;
			case ESupportPageState.eSTATE_SUPPORT_DETAIL_OUT:
				_InitStateSupportDetailOut();
				break;
		}
	}

	/// <summary>
	/// 終了ステート.
	/// </summary>
	private void	_ExitState()
	{
		// NONE has no case, so the first change out of NONE exits nothing.
		switch( m_State)
		{
			case ESupportPageState.eSTATE_SUPPORT_TOP_IN:
				_ExitStateSupportTopIn();
				break;
			case ESupportPageState.eSTATE_SUPPORT_TOP_LOOP:
				_ExitStateSupportTopLoop();
				break;
			case ESupportPageState.eSTATE_SUPPORT_TOP_OUT:
				_ExitStateSupportTopOut();
				break;
			case ESupportPageState.eSTATE_SUPPORT_DETAIL_IN:
				_ExitStateSupportDetailIn();
				break;
			case ESupportPageState.eSTATE_SUPPORT_DETAIL_LOOP:
				_ExitStateSupportDetailLoop();
				break;
			case ESupportPageState.eSTATE_SUPPORT_DETAIL_OUT:
				_ExitStateSupportDetailOut();
				break;
		}
	}

	/// <summary>
	/// 更新ステート.
	/// </summary>
	private void	_UpdateState()
	{
		switch( m_State)
		{
			case ESupportPageState.eSTATE_SUPPORT_TOP_IN:
				_UpdateStateSupportTopIn();
				break;
			case ESupportPageState.eSTATE_SUPPORT_TOP_LOOP:
				_UpdateStateSupportTopLoop();
				break;
			case ESupportPageState.eSTATE_SUPPORT_TOP_OUT:
				_UpdateStateSupportTopOut();
				break;
			case ESupportPageState.eSTATE_SUPPORT_DETAIL_IN:
				_UpdateStateSupportDetailIn();
				break;
			case ESupportPageState.eSTATE_SUPPORT_DETAIL_LOOP:
				_UpdateStateSupportDetailLoop();
				break;
			case ESupportPageState.eSTATE_SUPPORT_DETAIL_OUT:
				_UpdateStateSupportDetailOut();
				break;
			}
		
		// 経過時間.
		m_Time += Time.deltaTime;
	}

	#region サッポート TOPページ
	
	/// <summary>
	/// サッポートIN開始.
	/// </summary>
	private void	_InitStateSupportTopIn()
	{
		// The same BG_NAME background is loaded for both the top page and the detail page.
		LoadPageObject(SUPPORT_TOP_NAME);
		LoadBgObject(BG_NAME);
		
		m_PageObject.animation.Play(IN_ANIM_NAME);
		
		MenuUtility.SetText( m_PageObject.name + ("title/title_label"), 
			TextData.GetTextByID(SUPPORT_TITLE));
		
		// Button labels 00 to 04 follow the category order; entry 04 uses SETTLE_INQUIRE_TITLE,
		// the same title the detail page shows for eCATEGORY_INQUIRE.
		MenuUtility.SetText( m_PageObject.name + ("scroll_panel/scroll_grid/support_btn_00/font_title"), 
			TextData.GetTextByID(USE_POLICY_TITLE));
		MenuUtility.SetText( m_PageObject.name + ("scroll_panel/scroll_grid/support_btn_01/font_title"), 
			TextData.GetTextByID(PRIVACY_POLICY_TITLE));
		MenuUtility.SetText( m_PageObject.name + ("scroll_panel/scroll_grid/support_btn_02/font_title"), 
			TextData.GetTextByID(TRANSACTION_LAW_TITLE));
		MenuUtility.SetText( m_PageObject.name + ("scroll_panel/scroll_grid/support_btn_03/font_title"), 
			TextData.GetTextByID(SETTLE_LAW_TITLE));
		MenuUtility.SetText( m_PageObject.name + ("scroll_panel/scroll_grid/support_btn_04/font_title"), 
			TextData.GetTextByID(SETTLE_INQUIRE_TITLE));

		//! フッターテキスト設定.
		MenuUtility.SetFooterText(FOOTER_TEXT_SUPPORT);
	}
	
	/// <summary>
	/// サッポートIN終了.
	/// </summary>
	private void	_ExitStateSupportTopIn()
	{
	}

	/// <summary>
	/// サッポートIN更新.
	/// </summary>
	private void	_UpdateStateSupportTopIn()
	{
		// ループに移行.
		_ChangeState(ESupportPageState.eSTATE_SUPPORT_TOP_LOOP);
	}
	
	/// <summary>
	/// サッポートLOOP開始.
	/// </summary>
	private void	_InitStateSupportTopLoop()
	{
	}

	/// <summary>
	/// サッポートLOOP終了.
	/// </summary>
	private void	_ExitStateSupportTopLoop()
	{
	}

	/// <summary>
	/// サッポートLOOP更新.
	/// </summary>
	private void	_UpdateStateSupportTopLoop()
	{
		// Button polling runs only in TOP_LOOP, so taps during the in or out animation are not
		// handled here.
		_UpdateButtonState();
	}
	
	/// <summary>
	/// サッポートOUT開始.
	/// </summary>
	private void	_InitStateSupportTopOut()
	{
		m_PageObject.animation.Play(OUT_ANIM_NAME);
	}
	
	/// <summary>
	/// サッポートOUT終了.
	/// </summary>
	private void	_ExitStateSupportTopOut()
	{
		// Deleting on exit means the next IN state always loads a fresh prefab.
		DeletePageObject();
	}

	/// <summary>
	/// サッポートOUT更新.
	/// </summary>
	private void	_UpdateStateSupportTopOut()
	{
		// アニメーション終了をチェック
		if (!m_PageObject.animation.isPlaying)
		{
			// m_NextState can be NONE, which ends the state machine after the page is deleted.
			_ChangeState(m_NextState);
		}
	}
	#endregion
	#region サッポート Detailページ
	
	/// <summary>
	/// サッポートIN開始.
	/// </summary>
	private void	_InitStateSupportDetailIn()
	{
		LoadPageObject(SUPPORT_DETAIL_NAME);
		LoadBgObject(BG_NAME);
		
		m_PageObject.animation.Play(IN_ANIM_NAME);
		
		MenuUtility.SetText( m_PageObject.name + ("title/title_label"), 
			TextData.GetTextByID(SUPPORT_TITLE));
		
		// サッポートタイプによって文字列変更
		string strTitle = null;
		string strDetail = null;
		// eCATEGORY_NONE has no case, so both strings stay null and are passed to SetText as null.
		switch(m_SelectedCategory)
		{
			case ESupportCategory.eCATEGORY_USE_POLICY:
				strTitle = TextData.GetTextByID(USE_POLICY_TITLE);
				strDetail = TextData.GetTextByID(USE_POLICY_TEXT);
				break;
			case ESupportCategory.eCATEGORY_PRIVACY_POLITY:
				strTitle = TextData.GetTextByID(PRIVACY_POLICY_TITLE);
				strDetail = TextData.GetTextByID(PRIVACY_POLICY_TEXT);
				break;
			case ESupportCategory.eCATEGORY_TRANSACTION_LAW:
				strTitle = TextData.GetTextByID(TRANSACTION_LAW_TITLE);
				strDetail = TextData.GetTextByID(TRANSACTION_LAW_TEXT);
				break;
			case ESupportCategory.eCATEGORY_SETTLE_LAW:
				strTitle = TextData.GetTextByID(SETTLE_LAW_TITLE);
				strDetail = TextData.GetTextByID(SETTLE_LAW_TEXT);
				break;
			case ESupportCategory.eCATEGORY_INQUIRE:
				strTitle = TextData.GetTextByID(SETTLE_INQUIRE_TITLE);
				strDetail = TextData.GetTextByID(SETTLE_INQUIRE_TEXT);
				break;
		}
		
		MenuUtility.SetText( m_PageObject.name + ("/main_table/title"), strTitle);
		MenuUtility.SetText( m_PageObject.name + ("/scroll_panel/text"), strDetail);
		
		// The scroll panel, its text label and the label's collider are cached here for the
		// per-frame collider adjustment in the detail loop.
		m_PanelTrans = m_PageObject.transform.FindChild("scroll_panel");
		m_LabelTrans = m_PanelTrans.transform.FindChild("text");
		m_Collider = m_LabelTrans.GetComponent<BoxCollider>();
		m_BasicPosition = m_Collider.center;
	}
	
	/// <summary>
	/// サッポートIN終了.
	/// </summary>
	private void	_ExitStateSupportDetailIn()
	{
	}

	/// <summary>
	/// サッポートIN更新.
	/// </summary>
	private void	_UpdateStateSupportDetailIn()
	{
		// ループに移行.
		_ChangeState(ESupportPageState.eSTATE_SUPPORT_DETAIL_LOOP);
	}
	
	/// <summary>
	/// サッポートLOOP開始.
	/// </summary>
	private void	_InitStateSupportDetailLoop()
	{
	}

	/// <summary>
	/// サッポートLOOP終了.
	/// </summary>
	private void	_ExitStateSupportDetailLoop()
	{
	}

	/// <summary>
	/// サッポートLOOP更新.
	/// </summary>
	private void	_UpdateStateSupportDetailLoop()
	{
		// Looked up by path every frame; the tap flag is reset so one tap fires only once.
		CommonButton svBackButton = m_PageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
		if(svBackButton.isTap ||
			Utility.PushBackButton())
		{
			svBackButton.ResetTap();
			
			SoundCommon.PlaySound("sound_sys_cancel", false);
			
			// The category is cleared, and the page goes back to the top list after the out
			// animation.
			m_SelectedCategory = ESupportCategory.eCATEGORY_NONE;
			m_NextState = ESupportPageState.eSTATE_SUPPORT_TOP_IN;
			_ChangeState(ESupportPageState.eSTATE_SUPPORT_DETAIL_OUT);
		}
		
		CommonButton svBackRedButton =  m_PageObject.transform.FindChild("back_red_btn").GetComponent<CommonButton>();
		// The state check stops a second transition when the first button already moved the page
		// into DETAIL_OUT in this same frame.
		if(m_State == ESupportPageState.eSTATE_SUPPORT_DETAIL_LOOP && svBackRedButton.isTap)
		{
			svBackRedButton.ResetTap();
			
			SoundCommon.PlaySound("sound_sys_cancel", false);
			
			m_SelectedCategory = ESupportCategory.eCATEGORY_NONE;
			m_NextState = ESupportPageState.eSTATE_SUPPORT_TOP_IN;
			_ChangeState(ESupportPageState.eSTATE_SUPPORT_DETAIL_OUT);
		}
		
		// Shifts the collider center against the panel's scroll offset, converted into the label's
		// scale: base y 0, panel y 50, label scale y 2 gives newY -25.
		float newY = m_BasicPosition.y - (m_PanelTrans.localPosition.y / m_LabelTrans.localScale.y);
		m_Collider.center = new Vector3(m_BasicPosition.x, newY, m_BasicPosition.z);
		
	}
	
	/// <summary>
	/// サッポートOUT開始.
	/// </summary>
	private void	_InitStateSupportDetailOut()
	{
		// The page object is deleted only when this state exits, after
		// _UpdateStateSupportDetailOut sees the animation stop.
		m_PageObject.animation.Play(OUT_ANIM_NAME);
	}
	
	/// <summary>
	/// サッポートOUT終了.
	/// </summary>
	private void	_ExitStateSupportDetailOut()
	{
		DeletePageObject();
	}

	/// <summary>
	/// サッポートOUT更新.
	/// </summary>
	private void	_UpdateStateSupportDetailOut()
	{
		// アニメーション終了をチェック
		if (!m_PageObject.animation.isPlaying)
		{
			// After leaving detail by a back button or GoSupportTop this is TOP_IN, which reloads
			// the top list.
			_ChangeState(m_NextState);
		}
	}
	#endregion

	/// <summary>
	/// ボタン状態更新.
	/// </summary>
	private void	_UpdateButtonState()
	{
		// Back on the top list only asks MenuManager for the my page state with argument 0; this
		// page's own state does not change here.
		CommonButton svBackButton = m_PageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
		if(svBackButton.isTap ||
			Utility.PushBackButton())
		{
			svBackButton.ResetTap();
			
			SoundCommon.PlaySound("sound_sys_cancel", false);
			
			// マイページへ遷移.
			MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_MYPAGE, 0);
		}
		
		Transform basedButton = m_PageObject.transform.FindChild("scroll_panel/scroll_grid");
		
		// The count 5 equals eCATEGORY_NUM, the number of category entries.
		for(int i=0; i<5; i++)
		{
			// i.ToString("00") builds the names support_btn_00 to support_btn_04.
			CommonButton dicisionButton = basedButton.transform.FindChild("support_btn_" + i.ToString("00") + "/support_btn").GetComponent<CommonButton>();
			if(dicisionButton.isTap)
			{
				dicisionButton.ResetTap();
				
				SoundCommon.PlaySound("sound_sys_decide", false);

				// Several taps in one frame each overwrite the category,
				// so the last tapped button wins.
				m_SelectedCategory = (ESupportCategory)i;
				m_NextState = ESupportPageState.eSTATE_SUPPORT_DETAIL_IN;
				// Without this check, a second tap in the same frame would run TOP_OUT's exit and
				// delete the page object, then play the out animation again.
				if(m_State != ESupportPageState.eSTATE_SUPPORT_TOP_OUT)
					_ChangeState(ESupportPageState.eSTATE_SUPPORT_TOP_OUT);
			}
		}
	}
	
	/// <summary>
	/// サッポートトップへ遷移.
	/// </summary>
	public void GoSupportTop()
	{
		// Only the detail loop responds; the top loop and every other state ignore the call.
		switch(m_State)
		{
			case ESupportPageState.eSTATE_SUPPORT_TOP_LOOP:
				// 何もしない
				break;
				
			case ESupportPageState.eSTATE_SUPPORT_DETAIL_LOOP:
				m_NextState = ESupportPageState.eSTATE_SUPPORT_TOP_IN;
				_ChangeState(ESupportPageState.eSTATE_SUPPORT_DETAIL_OUT);
				break;
		}
	}
	#endregion
}
