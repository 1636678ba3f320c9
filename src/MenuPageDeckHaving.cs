/*
 * Shows the player's owned cards as a list and can switch to a detail view of one card, using a
 * six-state machine that Update steps once per frame. PlayIn builds the CardListHaving and enters
 * the state the caller asks for. Every change goes through _ChangeState, which runs the old
 * state's exit step before the new state's init step. An out state plays the out animation and
 * waits for it to stop. It then deletes the page object on exit and enters m_NextState, so
 * switching between list and detail unloads one page object before the other loads. GoHavingTop
 * and GoDetailPage start the same moves from outside, without button input.
 */
using UnityEngine;

public class MenuPageDeckHaving : MenuPageBase
{
	/// <summary>
	/// PlayIn casts its int argument to this enum, so the order starting at 0 for CARD_LIST_IN is
	/// part of the caller's contract; eSTATE_NONE and eSTATE_NUM have no handlers in the dispatch
	/// switches, so a page in either state does nothing on update.
	/// </summary>
	public enum EDeckHavingPageState
	{
		eSTATE_NONE = -1,
		eSTATE_CARD_LIST_IN,	//カードリスト遷移中
		eSTATE_CARD_LIST_LOOP,	//カードリスト表示中
		eSTATE_CARD_LIST_OUT,	//カードリスト破棄中
		eSTATE_DETAIL_IN,		//詳細遷移中
		eSTATE_DETAIL_LOOP,		//詳細表示中
		eSTATE_DETAIL_OUT,		//詳細破棄中
		eSTATE_NUM,
	};

	private const string CARD_LIST_OBJECT_NAME = "deck/having_card_list";
	private const string DETAIL_OBJECT_NAME = "common/card_detail";

	private const string BG_NAME = "menu_bg";

	private const string IN_ANIM_NAME = "menu_in";
	private const string OUT_ANIM_NAME = "menu_out";
	// テキストID
	private const int HAVING_CARD_LIST_TITLE = 130002;	// カードリストヘッダー
	private const int HAVING_DETAIL = 130003;	// 詳細ヘッダー
	
	private const int FOOTER_TEXT_DECK_HAVING = 112030;
	private const int FOOTER_TEXT_DETAIL = 112038;

	private EDeckHavingPageState m_State;
	/// <summary>
	/// The state an out state enters once its animation finishes; code sets it before switching to
	/// an out state, and PlayOut clears it so that a page leaving the menu ends in eSTATE_NONE.
	/// </summary>
	private EDeckHavingPageState m_NextState;
	/// <summary>
	/// Seconds spent in the current state; _InitState resets it and _UpdateState adds the frame
	/// delta after each handler runs.
	/// </summary>
	private float m_Time;

	private CardListHaving m_CardList;
	
	//---------------------------------------------
	// コンストラクタ
	//---------------------------------------------
	public MenuPageDeckHaving() : base()
	{
		m_State = EDeckHavingPageState.eSTATE_NONE;
		m_NextState = EDeckHavingPageState.eSTATE_NONE;
		m_Time = 0.0f;
	}
	
	//---------------------------------------------
	// デストラクタ
	//---------------------------------------------
	~MenuPageDeckHaving()
	{
	}

	//---------------------------------------------
	// Update
	//---------------------------------------------
	override public void Update()
	{	// プログラムによる更新
		_UpdateState();
	}

	//---------------------------------------------
	// ページシーケンスイン
	//---------------------------------------------
	override public void PlayIn(int pageStateIndex)
	{
		// A new list is built on every PlayIn, and it must exist before the CARD_LIST_IN init step
		// calls InitCardList on it.
		m_CardList = new CardListHaving(this, 50);
		
		// The int is cast directly, so 0 starts the page in CARD_LIST_IN and 3 starts it straight
		// in DETAIL_IN.
		_ChangeState((EDeckHavingPageState)pageStateIndex);
	}

	//---------------------------------------------
	// ページシーケンスアウト
	//---------------------------------------------
	override public void PlayOut()
	{
		// Clearing the target means the out state finishes into eSTATE_NONE, where no handler
		// runs; only the two loop states start an out animation, so a call during an in or out
		// transition changes nothing else.
		m_NextState = EDeckHavingPageState.eSTATE_NONE;
		switch(m_State)
		{
		case EDeckHavingPageState.eSTATE_CARD_LIST_LOOP:
			_ChangeState(EDeckHavingPageState.eSTATE_CARD_LIST_OUT);
			break;
		case EDeckHavingPageState.eSTATE_DETAIL_LOOP:
			_ChangeState(EDeckHavingPageState.eSTATE_DETAIL_OUT);
			break;
		}
	}

	//---------------------------------------------
	// ページオブジェクト破棄待ち
	//---------------------------------------------
	override public bool IsObjectDestroy()
	{
		// Becomes true once the page object is deleted, which happens in the exit step of either
		// out state.
		return (m_PageObject == null);
	}

	//---------------------------------------------
	// 「シーケンスイン中か」を調べる
	//---------------------------------------------
	override public bool IsPlayIn()
	{
		// Only the list's in transition counts here; DETAIL_IN returns false even while its
		// animation plays.
		if(m_State == EDeckHavingPageState.eSTATE_CARD_LIST_IN)
		{	// シーケンスイン中
			return true;
		}
		// シーケンスイン中ではない
		return false;
	}
	
	//---------------------------------------------
	// 「シーケンスアウト中か」を調べる
	//---------------------------------------------
	override public bool IsPlayOut()
	{
		if(	(m_State == EDeckHavingPageState.eSTATE_CARD_LIST_OUT) ||	// カードリスト破棄中
		   	(m_State == EDeckHavingPageState.eSTATE_DETAIL_OUT) )		// 詳細破棄中
		{	// シーケンスアウト中
			return true;
		}
		// シーケンスアウト中ではない
		return false;
	}

	//---------------------------------------------
	// ステートを変更
	//---------------------------------------------
	private void _ChangeState(EDeckHavingPageState state)
	{
		// The new-card count badge on the deck footer button is refreshed on every state change,
		// not just when the page opens.
		int iNum = DataManager.Instance().playerData.GetNewCardNum();
		MenuManager.Instance().header.SetBallonNum(iNum, MenuHeader.EFooterButtonType.eTYPE_DECK);

		// Exit runs while m_State still holds the state being left; on the first call m_State is
		// NONE, so no exit step runs.
		_ExitState();
		m_State = state;
		_InitState();
	}

	//---------------------------
	// 初期化
	//---------------------------
	private void _InitState()
	{
		m_Time = 0.0f;
		switch(m_State)
		{
		case EDeckHavingPageState.eSTATE_CARD_LIST_IN:
			_InitStateCardListIn();
			break;
		case EDeckHavingPageState.eSTATE_CARD_LIST_LOOP:
			_InitStateCardListLoop();
			break;
		case EDeckHavingPageState.eSTATE_CARD_LIST_OUT:
			_InitStateCardListOut();
			break;
		case EDeckHavingPageState.eSTATE_DETAIL_IN:
			_InitStateDetailIn();
			break;
		case EDeckHavingPageState.eSTATE_DETAIL_LOOP:
			_InitStateDetailLoop();
			break;
		case EDeckHavingPageState.eSTATE_DETAIL_OUT:
			_InitStateDetailOut();
			break;
		}
	}
	
	//---------------------------
	// 終了
	//---------------------------
	private void _ExitState()
	{
		switch(m_State)
		{
		case EDeckHavingPageState.eSTATE_CARD_LIST_IN:
			_ExitStateCardListIn();
			break;
		case EDeckHavingPageState.eSTATE_CARD_LIST_LOOP:
			_ExitStateCardListLoop();
			break;
		case EDeckHavingPageState.eSTATE_CARD_LIST_OUT:
			_ExitStateCardListOut();
			break;
		case EDeckHavingPageState.eSTATE_DETAIL_IN:
			_ExitStateDetailIn();
			break;
		case EDeckHavingPageState.eSTATE_DETAIL_LOOP:
			_ExitStateDetailLoop();
			break;
		case EDeckHavingPageState.eSTATE_DETAIL_OUT:
			_ExitStateDetailOut();
			break;
		}
	}
	
	//---------------------------
	// 更新
	//---------------------------
	private void _UpdateState()
	{
		switch(m_State)
		{
		case EDeckHavingPageState.eSTATE_CARD_LIST_IN:
			_UpdateStateCardListIn();
			break;
		case EDeckHavingPageState.eSTATE_CARD_LIST_LOOP:
			_UpdateStateCardListLoop();
			break;
		case EDeckHavingPageState.eSTATE_CARD_LIST_OUT:
			_UpdateStateCardListOut();
			break;
		case EDeckHavingPageState.eSTATE_DETAIL_IN:
			_UpdateStateDetailIn();
			break;
		case EDeckHavingPageState.eSTATE_DETAIL_LOOP:
			_UpdateStateDetailLoop();
			break;
		case EDeckHavingPageState.eSTATE_DETAIL_OUT:
			_UpdateStateDetailOut();
			break;
		}
		// Time advances after the handler, so a state entered during this update starts at one
		// frame's delta rather than at zero.
		m_Time += Time.deltaTime;
	}

//-----------------------------------------------------------
// カードリスト遷移中
//-----------------------------------------------------------
	//---------------------------
	// 初期化
	//---------------------------
	private void _InitStateCardListIn()
	{
		// m_PageObject must be loaded first, because the title text and the in animation below act
		// on it.
		LoadPageObject(CARD_LIST_OBJECT_NAME);
		LoadBgObject(BG_NAME);

		m_CardList.InitCardList();

		MenuUtility.SetText ("title/title_label", TextData.GetTextByID(HAVING_CARD_LIST_TITLE), m_PageObject);
		MenuUtility.SetFooterText (FOOTER_TEXT_DECK_HAVING);

		PlayAnimation(IN_ANIM_NAME, 0.01f);
	}

	//---------------------------
	// 終了
	//---------------------------
	private void _ExitStateCardListIn()
	{
	}
	
	//---------------------------
	// 更新
	//---------------------------
	private void _UpdateStateCardListIn()
	{
		// Input is ignored until the in animation stops; only then does the loop state begin
		// checking buttons.
		if(!m_PageObject.animation.isPlaying )
		{	// カードリスト表示中へ
			_ChangeState(EDeckHavingPageState.eSTATE_CARD_LIST_LOOP);
		}
	}

//-----------------------------------------------------------
// カードリスト表示中
//-----------------------------------------------------------
	//---------------------------
	// 初期化
	//---------------------------
	private void _InitStateCardListLoop()
	{
	}

	//---------------------------
	// 終了
	//---------------------------
	private void _ExitStateCardListLoop()
	{
	}
	
	//---------------------------
	// 更新
	//---------------------------
	private void _UpdateStateCardListLoop()
	{
		m_CardList.UpdateState();

		// The on-screen back button and the device back key both request the deck top menu state,
		// and the return stops the later buttons from being checked in the same frame.
		CommonButton backButton = m_PageObject.transform.Find("back_btn").GetComponent<CommonButton>();
		if(backButton.isTap || Utility.PushBackButton())
		{	// 戻るボタンを押した
			backButton.ResetTap();
			
			//キャンセル音
			SoundCommon.PlaySound("sound_sys_cancel", false);
			
			MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_DECK_TOP, 0);
			return;
		}

		// The OK button follows the same route as back, including the cancel sound.
		CommonButton okButton = m_PageObject.transform.FindChild("ok_btn").GetComponent<CommonButton>();
		if(okButton.isTap)
		{	// OKボタンを押した
			okButton.ResetTap();
			
			//キャンセル音
			SoundCommon.PlaySound("sound_sys_cancel", false);
			
			MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_DECK_TOP, 0);
			return;
		}

		CommonButton detailButton = m_PageObject.transform.FindChild("detail_btn").GetComponent<CommonButton>();
		if(detailButton.isTap)
		{	// 詳細ボタンを押した
			detailButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);
			
			// The target is stored before the switch because the out state's update later reads
			// m_NextState to decide where to go.
			m_NextState = EDeckHavingPageState.eSTATE_DETAIL_IN;
			_ChangeState(EDeckHavingPageState.eSTATE_CARD_LIST_OUT);
			return;
		}
	}

//-----------------------------------------------------------
// カードリスト破棄中
//-----------------------------------------------------------
	//---------------------------
	// 初期化
	//---------------------------
	private void _InitStateCardListOut()
	{
		PlayAnimation(OUT_ANIM_NAME, 0.01f);
	}

	//---------------------------
	// 終了
	//---------------------------
	private void _ExitStateCardListOut()
	{
		// The object is deleted on exit rather than on init, so it stays alive for the out
		// animation that the update step polls.
		DeletePageObject();
	}
	
	//---------------------------
	// 更新
	//---------------------------
	private void _UpdateStateCardListOut()
	{
		// The next state is entered only after the out animation stops; with m_NextState at NONE
		// the page goes idle with its object deleted.
		if(!m_PageObject.animation.isPlaying)
		{	// 次のステートへ
			_ChangeState(m_NextState);
		}
	}

//-----------------------------------------------------------
// 詳細遷移中
//-----------------------------------------------------------
	//---------------------------
	// 初期化
	//---------------------------
	private void _InitStateDetailIn()
	{
		// The detail page replaces the list object, while m_CardList stays alive across states so
		// that its selectedCardData is still available here.
		LoadPageObject(DETAIL_OBJECT_NAME);
		LoadBgObject(BG_NAME);

		// Only the middle button slot is set to OK; the other two are NONE and no callback is
		// passed.
		MenuCardDetail.ShowCardDetail(
			m_CardList.selectedCardData,
			MenuCardDetail.EButtonType.eTYPE_NONE,
			MenuCardDetail.EButtonType.eTYPE_OK,
			MenuCardDetail.EButtonType.eTYPE_NONE,
			null
		);

		MenuUtility.SetText ("title/title_label", TextData.GetTextByID(HAVING_DETAIL), m_PageObject);
		MenuUtility.SetFooterText (FOOTER_TEXT_DETAIL);

		PlayAnimation(IN_ANIM_NAME, 0.01f);
	}

	//---------------------------
	// 終了
	//---------------------------
	private void _ExitStateDetailIn()
	{
	}
	
	//---------------------------
	// 更新
	//---------------------------
	private void _UpdateStateDetailIn()
	{
		// Input is held back until the detail in animation ends.
		if(!m_PageObject.animation.isPlaying)
		{	// 詳細表示中へ
			_ChangeState(EDeckHavingPageState.eSTATE_DETAIL_LOOP);
		}
	}

//-----------------------------------------------------------
// 詳細表示中
//-----------------------------------------------------------
	//---------------------------
	// 初期化
	//---------------------------
	private void _InitStateDetailLoop()
	{
	}

	//---------------------------
	// 終了
	//---------------------------
	private void _ExitStateDetailLoop()
	{
	}
	
	//---------------------------
	// 更新
	//---------------------------
	private void _UpdateStateDetailLoop()
	{
		CommonButton backButton = m_PageObject.transform.Find("back_btn").GetComponent<CommonButton>();
		if(backButton.isTap || Utility.PushBackButton())
		{	// 戻るボタンを押した
			backButton.ResetTap();

			//キャンセル音
			SoundCommon.PlaySound("sound_sys_cancel", false);
			
			// Returning here keeps the center button below from being checked in the same
			// frame on the object that the out state is animating.
			m_NextState = EDeckHavingPageState.eSTATE_CARD_LIST_IN;
			_ChangeState(EDeckHavingPageState.eSTATE_DETAIL_OUT);
			return;
		}

		// The detail page's center button returns to the card list just as back does, but plays
		// the decide sound instead.
		CommonButton detailButton = m_PageObject.transform.Find("scroll_panel/center_btn").GetComponent<CommonButton>();
		if(detailButton.isTap)
		{	// カードリストボタンを押した
			detailButton.ResetTap();

			//決定音
			SoundCommon.PlaySound("sound_sys_decide", false);
			
			m_NextState = EDeckHavingPageState.eSTATE_CARD_LIST_IN;
			_ChangeState(EDeckHavingPageState.eSTATE_DETAIL_OUT);
		}
	}


//-----------------------------------------------------------
// 詳細破棄中
//-----------------------------------------------------------
	//---------------------------
	// 初期化
	//---------------------------
	private void _InitStateDetailOut()
	{
			// The update step waits for this animation before the exit step deletes the detail
			// object.
			PlayAnimation(OUT_ANIM_NAME, 0.01f);
	}

	//---------------------------
	// 終了
	//---------------------------
	private void _ExitStateDetailOut()
	{
		DeletePageObject();
	}
	
	//---------------------------
	// 更新
	//---------------------------
	private void _UpdateStateDetailOut()
	{
		// m_NextState decides where to go next: CARD_LIST_IN after back or center, NONE after
		// PlayOut.
		if(!m_PageObject.animation.isPlaying)
		{	// 次のステートへ
			_ChangeState(m_NextState);
		}
	}



//------------------------------------------------------
// メニューとしてではなく演出として動く用
//------------------------------------------------------
    public void GoHavingTop()
	{
		// Acts only in DETAIL_LOOP, so a call made during a transition is ignored; it takes the
		// same path as the back button but plays no sound.
		if(m_State == EDeckHavingPageState.eSTATE_DETAIL_LOOP)
		{	
			m_NextState = EDeckHavingPageState.eSTATE_CARD_LIST_IN;
			_ChangeState(EDeckHavingPageState.eSTATE_DETAIL_OUT);
		}
		
	}

    public void GoDetailPage()
	{
		// Acts only in CARD_LIST_LOOP and mirrors the detail button, without its sound.
		if(m_State == EDeckHavingPageState.eSTATE_CARD_LIST_LOOP)
		{	// 詳細へ
			m_NextState = EDeckHavingPageState.eSTATE_DETAIL_IN;
			_ChangeState(EDeckHavingPageState.eSTATE_CARD_LIST_OUT);
		}
		
	}

}
