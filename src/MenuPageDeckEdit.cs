/*
 * Runs the deck-editing menu page as a per-frame state machine that loads three screens one at a
 * time into the same page object: the deck overview with its card slots, the card list for one
 * slot, and a card detail view. Update calls _UpdateState every frame. Every transition goes
 * through _ChangeState, which runs the old state's exit handler, records the previous state and
 * runs the new state's init handler. Out states play the out animation and, once it stops, move to
 * m_NextState, so callers must set m_NextState before entering an out state. Leaving through
 * PlayOut first sends the decks to the server in the network-wait state. Tutorial mode, detected
 * by a non-null menuTutorial, disables controls and reports some taps back to the tutorial.
 */
using UnityEngine;

public class MenuPageDeckEdit : MenuPageBase
{
	/// <summary>
	/// Each screen has an IN, LOOP and OUT state. IN loads the object and waits for its in
	/// animation, LOOP reads input, and OUT plays the out animation and deletes the page object on
	/// exit. eSTATE_NONE and eSTATE_NUM have no handler in any switch, so while m_State holds
	/// either of them Update does nothing. PlayIn casts its int argument straight to this enum.
	/// </summary>
	public enum EDeckEditPageState
	{
		eSTATE_NONE = -1,
		eSTATE_EDIT_IN,
		eSTATE_EDIT_LOOP,
		eSTATE_EDIT_OUT,
		eSTATE_CHANGE_PAGE_IN,
		eSTATE_CHANGE_PAGE_LOOP,
		eSTATE_CHANGE_PAGE_OUT,
		eSTATE_CARD_LIST_IN,
		eSTATE_CARD_LIST_LOOP,
		eSTATE_CARD_LIST_OUT,
		eSTATE_DETAIL_IN,
		eSTATE_DETAIL_LOOP,
		eSTATE_DETAIL_OUT,
		eSTATE_NETWORK_WAIT,
		eSTATE_NETWORK_ERROR,
		eSTATE_NUM,
	}
	
	private const int RECOMMEND_NUM = 8;
	
	/// <summary>
	/// Resource paths passed to LoadPageObject. Only one of the three screens is loaded into
	/// m_PageObject at a time.
	/// </summary>
	private const string EDIT_OBJECT_NAME 		= "deck/deck_edit";
	private const string CARD_LIST_OBJECT_NAME	= "deck/deck_card_list";
	private const string DETAIL_OBJECT_NAME		= "common/card_detail";
	private const string BG_NAME		 		= "menu_bg";
	
	/// <summary>
	/// The loop states compare m_DialogObject.name with these strings to decide which dialog's
	/// buttons to poll.
	/// </summary>
	private const string CONFIRM_DIALOG_NAME	= "common/common_confirm";
	private const string SELECT_DIALOG_NAME		= "common/common_select_list";
	public const string ERROR_DIALOG_NAME		= "common/common_result";
	private const string POPUP_PANEL_NAME 		= "Panel(POPUP)";
		
	/// <summary>
	/// Clip names. Going to the next page plays TO_LEFT on the card table and then FROM_RIGHT;
	/// going to the previous page plays TO_RIGHT and then FROM_LEFT.
	/// </summary>
	private const string IN_ANIM_NAME			= "menu_in";
	private const string OUT_ANIM_NAME			= "menu_out";
	private const string TO_RIGHT_ANIM_NAME		= "menu_list_to_right";
	private const string TO_LEFT_ANIM_NAME		= "menu_list_to_left";
	private const string FROM_RIGHT_ANIM_NAME	= "menu_list_from_right";
	private const string FROM_LEFT_ANIM_NAME	= "menu_list_from_left";
	
	/// <summary>
	/// Text IDs passed to TextData.GetTextByID. RECOMMEND_ATTACK is also used as a base that is
	/// offset by the organize type index in _MakeRecommendList.
	/// </summary>
	private const int DECK_EDIT_TITLE		= 130001;
	private const int DECK_EDIT_LIST_LEADER	= 130139;
	private const int DECK_EDIT_LIST_ASSIST	= 130140;
	private const int DECK_EDIT_LIST_SUPPORT= 130141;
	private const int DECK_DETAIL			= 130003;
	private const int MAI_TEXT				= 130032;
	private const int DIALOG_ERROR_TITLE	= 130125;
	private const int DIALOG_ERROR_TEXT		= 130124;
	
	public const int RECOMMEND_TITLE			= 130137;
	private const int RECOMMEND_HP				= 130013;
	private const int RECOMMEND_ATTACK			= 130025;

	public const int CONFIRM_RESET_TITLE		= 130020;
	public const int CONFIRM_RESET_TEXT			= 130022;
	private const int CONFIRM_RECOMMEND_TITLE	= 130101;
	private const int CONFIRM_RECOMMEND_TEXT	= 130102;
	private const int RESULT_RECOMMEND_TITLE	= 130101;
	private const int RESULT_RECOMMEND_TEXT		= 130103;
	
	private const int RECOMMEND_ERROR_TITLE		= 130134;
	private const int RECOMMEND_CARD_SHORTAGE	= 130135;
	private const int RECOMMEND_COST_OVER		= 130124;
	
	/// <summary>
	/// Footer text IDs, set by MenuUtility.SetFooterText when each screen's IN state starts.
	/// </summary>
	private const int	FOOTER_TEXT_DECK_EDIT 	= 112005;
	private const int	FOOTER_TEXT_CARD_LIST 	= 112006;
	private const int	FOOTER_TEXT_DETAIL 	= 112038;
		
	/// <summary>
	/// m_NextState is where an OUT or page-change state goes once its animation ends. m_PrevState
	/// holds the state that was current before the last _ChangeState, and network wait uses it to
	/// return there after a failure.
	/// </summary>
	private EDeckEditPageState m_State = EDeckEditPageState.eSTATE_NONE;
	private EDeckEditPageState m_NextState = EDeckEditPageState.eSTATE_NONE;
	private EDeckEditPageState m_PrevState = EDeckEditPageState.eSTATE_NONE;
	
	/// <summary>
	/// Reset to 0 by _InitState and advanced by Time.deltaTime after every state update.
	/// </summary>
	private float m_Time = 0;
	
	/// <summary>
	/// Used only to read the new-card count for the header badge on each transition.
	/// </summary>
	private PlayerData m_PlayerData = DataManager.Instance().playerData;
	
	/// <summary>
	/// The slot tapped on the overview. It is cast to int to index cardType in the card list and
	/// detail states, so those states must only be entered after a slot tap has set it; until then
	/// it stays eTYPE_NONE.
	/// </summary>
	private DeckData.EPositionType m_SelectedDeckPos = DeckData.EPositionType.eTYPE_NONE;
	private int m_PrevSelectedCardId = 0;

	public EDeckEditPageState state
	{ 
    	get { return m_State; } 
    }

	private DeckDataManager 		m_DeckDataManager = DataManager.Instance().deckDataManager;
	/// <summary>
	/// The selected deck, captured in _SetCardType when a slot is tapped. The card list and detail
	/// states read and write it.
	/// </summary>
	private DeckData 				m_DeckData;
	/// <summary>
	/// The card_table transform, found in EditIn. Its parent, scroll_panel, is where slots are
	/// looked up, and its own animation drives page changes.
	/// </summary>
	private Transform 				m_CardTableTrans = null;
	/// <summary>
	/// The direction of the page change in progress: true for next, false for previous. Both
	/// change-page states read it to pick their slide clips.
	/// </summary>
	private bool					m_IsGoNextPage = true;
	/// <summary>
	/// Rebuilt on every accepted slot tap. It stays null until the first tap, which is why EditIn
	/// checks it before setting the sort.
	/// </summary>
	private CardListEdit 			m_CardList;
	


	public MenuPageDeckEdit ()
	{
	}
	
	~MenuPageDeckEdit ()
	{
	}
	
	// <summary>
	// 更新.
	// </summary>
	public override void Update()
	{
		_UpdateState();
	}
	
	
	// <summary>
	// In再生.
	// </summary>
	// <param name="pageStateIndex">Page state index.</param>
	public override void PlayIn (int pageStateIndex)
	{
		// The caller picks the entry state by index. IsPlayIn only reports true when that index is
		// EDIT_IN and the state has not yet moved on to EDIT_LOOP.
		_ChangeState((EDeckEditPageState)pageStateIndex);
	}
	// <summary>
	// Out再生.
	// </summary>
	public override void PlayOut ()
	{
		// 対象のデッキを初期値にする
		m_NextState = EDeckEditPageState.eSTATE_NONE;
		// Clears the manager's selected deck before leaving, whichever state the page is in.
		m_DeckDataManager.SetSelectedDeck( null );
		
		// Only the three loop states start leaving. Each one queues its own OUT state and then
		// enters network wait. On a successful send, though, the wait state moves to EDIT_OUT
		// directly, and its exit handler clears m_NextState. In any other state nothing changes,
		// apart from m_NextState being cleared.
		switch(m_State)
		{
		case EDeckEditPageState.eSTATE_EDIT_LOOP:
			m_NextState = EDeckEditPageState.eSTATE_EDIT_OUT;
			_ChangeState(EDeckEditPageState.eSTATE_NETWORK_WAIT);
			break;
			
		case EDeckEditPageState.eSTATE_CARD_LIST_LOOP:
			m_NextState = EDeckEditPageState.eSTATE_CARD_LIST_OUT;
			_ChangeState(EDeckEditPageState.eSTATE_NETWORK_WAIT);
			break;
			
		case EDeckEditPageState.eSTATE_DETAIL_LOOP:
			m_NextState = EDeckEditPageState.eSTATE_DETAIL_OUT;
			_ChangeState(EDeckEditPageState.eSTATE_NETWORK_WAIT);
			break;
		}
		
	}
	// <summary>
	// オブジェクトが削除されたか.
	// </summary>
	// <returns>true 削除された.</returns>
	public override bool IsObjectDestroy ()
	{
		// A null page object counts as destroyed. This is true between an OUT state's exit, which
		// deletes the object, and the next IN state's load.
		if(m_PageObject == null)	return true;
		
		return false;
	}
	
	// <summary>
	// Is In再生完了したか.
	// </summary>
	// <returns>true In再生完了.</returns>
	public override bool IsPlayIn ()
	{
		// Returns true only while the state is EDIT_IN. Once the in animation finishes and the
		// state becomes EDIT_LOOP, this returns false.
		if(m_State == EDeckEditPageState.eSTATE_EDIT_IN)
		{
			return true;
		}
		return false;
	}
	// <summary>
	// Is Out再生完了したか.
	// </summary>
	// <returns>true Out再生完了.</returns>
	public override bool IsPlayOut ()
	{
		// Returns true as soon as any OUT state is entered, which is while its out animation is
		// still playing.
		if(m_State == EDeckEditPageState.eSTATE_EDIT_OUT ||
			 m_State == EDeckEditPageState.eSTATE_CARD_LIST_OUT ||
			 m_State == EDeckEditPageState.eSTATE_DETAIL_OUT)
		{
			return true;
		}
		return false;
	}
	

	
	
//====================================================================================================
//====================================================================================================
// ステート.
	// <summary>
	// ステート変更.
	// </summary>
	// <param name="state">State.</param>
	private void _ChangeState(EDeckEditPageState state)
	{
		// Refreshes the deck badge in the header with the player's new-card count on every
		// transition.
		MenuManager.Instance().header.SetBallonNum( m_PlayerData.GetNewCardNum(), MenuHeader.EFooterButtonType.eTYPE_DECK);
		
		// The exit handler runs while m_State still holds the old state, and init runs after
		// m_State holds the new one. An init may itself call _ChangeState. For example, a network
		// wait that fails its check switches back, so m_PrevState ends as NETWORK_WAIT and m_State
		// returns to the loop state that started it.
		_ExitState();
		m_PrevState = m_State;
		m_State = state;
		_InitState();
	}
	
	// <summary>
	// ステート初期化.
	// </summary>
	private void _InitState()
	{
		m_Time = 0;
		// NONE and NUM have no case, so entering them runs no init.
		switch(m_State)
		{
		case EDeckEditPageState.eSTATE_EDIT_IN:
			_InitStateEditIn();
			break;
			
		case EDeckEditPageState.eSTATE_EDIT_LOOP:
			_InitStateEditLoop();
			break;
			
		case EDeckEditPageState.eSTATE_EDIT_OUT:
			_InitStateEditOut();
			break;
			
		case EDeckEditPageState.eSTATE_CHANGE_PAGE_IN:
			_InitStateChangePageIn();
			break;
			
		case EDeckEditPageState.eSTATE_CHANGE_PAGE_LOOP:
			_InitStateChangePageLoop();
			break;
			
		case EDeckEditPageState.eSTATE_CHANGE_PAGE_OUT:
			_InitStateChangePageOut();
			break;
			
		case EDeckEditPageState.eSTATE_CARD_LIST_IN:
			_InitStateCardListIn();
			break;
			
		case EDeckEditPageState.eSTATE_CARD_LIST_LOOP:
			_InitStateCardListLoop();
			break;
			
		case EDeckEditPageState.eSTATE_CARD_LIST_OUT:
			_InitStateCardListOut();
			break;

		case EDeckEditPageState.eSTATE_DETAIL_IN:
			_InitStateDetailIn();
			break;
			
		case EDeckEditPageState.eSTATE_DETAIL_LOOP:
			_InitStateDetailLoop();
			break;
			
		case EDeckEditPageState.eSTATE_DETAIL_OUT:
			_InitStateDetailOut();
			break;
			
		case EDeckEditPageState.eSTATE_NETWORK_WAIT:
			_InitStateNetworkWait();
			break;
			
		case EDeckEditPageState.eSTATE_NETWORK_ERROR:
			_InitStateNetwortError();
			break;
		}
	}
	
	// <summary>
	// ステート終了.
	// </summary>
	private void _ExitState()
	{
		// Most exit handlers are empty. The OUT exits delete the page object, and the exits for
		// ChangePageOut and NetworkWait clear m_NextState.
		switch(m_State)
		{
		case EDeckEditPageState.eSTATE_EDIT_IN:
			_ExitStateEditIn();
			break;
			
		case EDeckEditPageState.eSTATE_EDIT_LOOP:
			_ExitStateEditLoop();
			break;
			
		case EDeckEditPageState.eSTATE_EDIT_OUT:
			_ExitStateEditOut();
			break;
			
		case EDeckEditPageState.eSTATE_CHANGE_PAGE_IN:
			_ExitStateChangePageIn();
			break;
			
		case EDeckEditPageState.eSTATE_CHANGE_PAGE_LOOP:
			_ExitStateChangePageLoop();
			break;
			
		case EDeckEditPageState.eSTATE_CHANGE_PAGE_OUT:
			_ExitStateChangePageOut();
			break;
			
		case EDeckEditPageState.eSTATE_CARD_LIST_IN:
			_ExitStateCardListIn();
			break;
			
		case EDeckEditPageState.eSTATE_CARD_LIST_LOOP:
			_ExitStateCardListLoop();
			break;
			
		case EDeckEditPageState.eSTATE_CARD_LIST_OUT:
			_ExitStateCardListOut();
			break;

		case EDeckEditPageState.eSTATE_DETAIL_IN:
			_ExitStateDetailIn();
			break;
			
		case EDeckEditPageState.eSTATE_DETAIL_LOOP:
			_ExitStateDetailLoop();
			break;
			
		case EDeckEditPageState.eSTATE_DETAIL_OUT:
			_ExitStateDetailOut();
			break;
			
		case EDeckEditPageState.eSTATE_NETWORK_WAIT:
			_ExitStateNetworkWait();
			break;
			
		case EDeckEditPageState.eSTATE_NETWORK_ERROR:
			_ExitStateNetworkError();
			break;
		}
	}
	
	// <summary>
	// ステート更新.
	// </summary>
	private void _UpdateState()
	{
		switch(m_State)
		{
		case EDeckEditPageState.eSTATE_EDIT_IN:
			_UpdateStateEditIn();
			break;
			
		case EDeckEditPageState.eSTATE_EDIT_LOOP:
			_UpdateStateEditLoop();
			break;
			
		case EDeckEditPageState.eSTATE_EDIT_OUT:
			_UpdateStateEditOut();
			break;
			
		case EDeckEditPageState.eSTATE_CHANGE_PAGE_IN:
			_UpdateStateChangePageIn();
			break;
			
		case EDeckEditPageState.eSTATE_CHANGE_PAGE_LOOP:
			_UpdateStateChangePageLoop();
			break;
			
		case EDeckEditPageState.eSTATE_CHANGE_PAGE_OUT:
			_UpdateStateChangePageOut();
			break;
		
		case EDeckEditPageState.eSTATE_CARD_LIST_IN:
			_UpdateStateCardListIn();
			break;
			
		case EDeckEditPageState.eSTATE_CARD_LIST_LOOP:
			_UpdateStateCardListLoop();
			break;
			
		case EDeckEditPageState.eSTATE_CARD_LIST_OUT:
			_UpdateStateCardListOut();
			break;

		case EDeckEditPageState.eSTATE_DETAIL_IN:
			_UpdateStateDetailIn();
			break;
			
		case EDeckEditPageState.eSTATE_DETAIL_LOOP:
			_UpdateStateDetailLoop();
			break;
			
		case EDeckEditPageState.eSTATE_DETAIL_OUT:
			_UpdateStateDetailOut();
			break;
			
		case EDeckEditPageState.eSTATE_NETWORK_WAIT:
			_UpdateStateNetworkWait();
			break;
			
		case EDeckEditPageState.eSTATE_NETWORK_ERROR:
			_UpdateStateNetworkError();
			break;
		}
		// Advanced after the handler runs. If the handler changed state this frame, the new
		// state's timer starts at this frame's delta rather than at 0.
		m_Time += Time.deltaTime;
	}
	
	
//====================================================================================================
// EditIn
	private void _InitStateEditIn()
	{
		// Loads the overview screen and background. Any earlier screen was deleted by the OUT exit
		// handler that led here.
		LoadPageObject(EDIT_OBJECT_NAME);
		LoadBgObject(BG_NAME);
		
		// Cached for the page-change slide animations and for finding slots under its parent in
		// _UpdateStateEditLoop.
		m_CardTableTrans = m_PageObject.transform.FindChild("scroll_panel/card_table");
		
		// Fills the slot visuals from the currently selected deck and page.
		DeckEditMain.InitEditPage(m_PageObject.transform.FindChild("scroll_panel"));
		
		MenuUtility.SetText("title/title_label", TextData.GetTextByID(DECK_EDIT_TITLE), m_PageObject);
		MenuUtility.SetFooterText(FOOTER_TEXT_DECK_EDIT);
		
		// _UpdateStateEditIn waits for this animation to stop before entering EDIT_LOOP.
		PlayAnimation(IN_ANIM_NAME, 0.01f);
		
		// This marker is hidden on every entry, tutorial or not.
		m_PageObject.transform.Find("scroll_panel/tutorial_s45_sigh").gameObject.SetActive(false);
		// チュートリアル中の場合
		if(MenuManager.Instance().menuTutorial != null)
		{
			m_PageObject.transform.Find ("back_btn").gameObject.SetActive(false);
			// activeSelf is false right after SetActive(false), so in tutorial mode the title is
			// always moved to this fixed local position.
			if( m_PageObject.transform.Find("back_btn").gameObject.activeSelf == false)
			{
				Transform titleTra = m_PageObject.transform.Find ("title/title_label");
				titleTra.localPosition = new Vector3( 168f , -32f , -10.0f);
			}
			
			// In the tutorial the recommend button is hidden and dragging the scroll panel is
			// disabled.
			m_PageObject.transform.Find ("recommend_btn").gameObject.SetActive(false);
						
			Transform panelTra = m_PageObject.transform.Find ("scroll_panel");
			UIDraggablePanel panel = panelTra.GetComponent<UIDraggablePanel>();
			panel.enabled = false;
			
			// m_CardList exists only after a slot has been tapped. That happens when the page
			// returns here from the card list, and the next list for the tutorial then starts from
			// this sort.
			if( m_CardList != null)
			{
				m_CardList.sortOption = SortCardBy.ESortOption.eSORT_ATTRIBUTE_ASC;
			}
			
		}
	}
	private void _ExitStateEditIn()
	{
		
	}
	private void _UpdateStateEditIn()
	{
		if(m_PageObject.animation.isPlaying)	return;
		_ChangeState(EDeckEditPageState.eSTATE_EDIT_LOOP);
	}

	
//====================================================================================================
// EditLoop
	private void _InitStateEditLoop()
	{
		CameraMask.Instance().CameraMaskAllOn();
		
		// チュートリアル中の場合
		if(MenuManager.Instance().menuTutorial != null)
		{
			// The loop covers eTYPE_PASSIVE_3+1 slots. Indexes from eTYPE_PASSIVE_0 upward live under
			// passive_card and the rest under active_card, named card_00, card_01 and so on. In
			// the tutorial every slot, the next button and the table flick are disabled so only
			// the guided taps work.
			for( int i = 0; i < ((int)DeckData.EPositionType.eTYPE_PASSIVE_3+1); i++)
			{
				if( i >= (int)DeckData.EPositionType.eTYPE_PASSIVE_0)
				{
					CommonButton btn = m_PageObject.transform.FindChild("scroll_panel/card_table/passive_card/card_" + i.ToString("D2")).GetComponent<CommonButton>();
					FlickObject flick = m_PageObject.transform.FindChild("scroll_panel/card_table/passive_card/card_" + i.ToString("D2")).GetComponent<FlickObject>();
					
					btn.isColliEnable = false;
					flick.isColliEnable = false;
				}
				else
				{
					CommonButton btn = m_PageObject.transform.FindChild("scroll_panel/card_table/active_card/card_" + i.ToString("D2")).GetComponent<CommonButton>();
					FlickObject flick = m_PageObject.transform.FindChild("scroll_panel/card_table/active_card/card_" + i.ToString("D2")).GetComponent<FlickObject>();
					btn.isColliEnable = false;
					flick.isColliEnable = false;
				}
			}
			
			CommonButton nextBtn = m_PageObject.transform.FindChild ("scroll_panel/btn_table/next_btn").GetComponent<CommonButton>();
			nextBtn.isColliEnable = false;
			FlickObject flickTable = m_PageObject.transform.Find ("scroll_panel/card_table").GetComponent<FlickObject>();
			flickTable.isColliEnable = false;
			
		}
	
	}
	private void _ExitStateEditLoop()
	{
		
	}
	private void _UpdateStateEditLoop()
	{
		// Keeps the scroll panel pinned horizontally every frame while this state runs.
		_UpdatePanelPos();
		// Input is checked in this order: back, recommend, next, prev, each slot, table flick,
		// then the open dialog. Every handled input returns, so at most one action runs per frame,
		// and the page buttons are read before any dialog's buttons.
		CommonButton backBtn = m_PageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
		if(backBtn.isTap || Utility.PushBackButton())
		{
			backBtn.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel" , false );
			// Asks MenuManager for the deck top menu. This page stays in EDIT_LOOP until its own
			// PlayOut is called.
			MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_DECK_TOP, 0);
			return;
		}
		
		CommonButton recommendBtn = m_PageObject.transform.FindChild("recommend_btn").GetComponent<CommonButton>();
		if(recommendBtn.isTap)
		{
			recommendBtn.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide" , false );
			// Opens the select dialog. Its buttons are read at the end of this method on later
			// frames.
			_MakeRecommendList();
			return;
		}
		
		CommonButton nextBtn = m_PageObject.transform.FindChild ("scroll_panel/btn_table/next_btn").GetComponent<CommonButton>();
		if(nextBtn.isTap)
		{
			nextBtn.ResetTap();
			// When GoNextPage returns false, the tap is still consumed but no sound plays and the
			// state stays the same.
			if(m_DeckDataManager.GoNextPage())
			{
				SoundCommon.PlaySound("sound_sys_decide" , false );
				m_IsGoNextPage = true;
				// Queues a return to EDIT_LOOP, which ChangePageOut reads once the slide-in
				// finishes.
				m_NextState = EDeckEditPageState.eSTATE_EDIT_LOOP;
				_ChangeState(EDeckEditPageState.eSTATE_CHANGE_PAGE_IN);
			}
			return;
		}
		
		CommonButton prevBtn = m_PageObject.transform.FindChild ("scroll_panel/btn_table/prev_btn").GetComponent<CommonButton>();
		if(prevBtn.isTap)
		{
			prevBtn.ResetTap();
			if(m_DeckDataManager.GoPrevPage())
			{
				SoundCommon.PlaySound("sound_sys_decide" , false );
				m_IsGoNextPage = false;
				m_NextState = EDeckEditPageState.eSTATE_EDIT_LOOP;
				_ChangeState(EDeckEditPageState.eSTATE_CHANGE_PAGE_IN);
			}
			return;
		}
		
		CommonButton commonBtn = null;
		FlickObject flickObj = null;
		DeckData deckData = m_DeckDataManager.GetSelectedDeckData();
		for(int i=0 ; i<(int)DeckData.EPositionType.eTYPE_PASSIVE_3+1 ; ++i)
		{
			// m_CardTableTrans.parent is scroll_panel, so slot i is looked up there.
			Transform cardTrans = DeckEditMain.GetCardTrans(m_CardTableTrans.parent, i);
			
			// ボタン処理
			commonBtn = cardTrans.GetComponent<CommonButton>();
			if(commonBtn.isTap)
			{
				
				// The tutorial flag is set before the card-type check, so a tap on a COOP slot
				// also advances the tutorial.
				if( MenuManager.Instance().menuTutorial != null)
				{
					if( MenuManager.Instance().menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_DECK_ASSIST_TAP_WAIT)
					{
						MenuManager.Instance().menuTutorial.isGoNextState = true;
					}
				}
				
				commonBtn.ResetTap();
				// アシスト型ならはじく
				if(deckData.cardType[i] != DeckData.ECardType.eTYPE_COOP)
				{
					SoundCommon.PlaySound("sound_sys_decide" , false );
					m_SelectedDeckPos = (DeckData.EPositionType)i;
					_SetCardType();
					m_NextState = EDeckEditPageState.eSTATE_CARD_LIST_IN;
					_ChangeState(EDeckEditPageState.eSTATE_EDIT_OUT);
				}
				else
				{
					SoundCommon.PlaySound("sound_sys_cancel" , false );
				}
				return;
			}
			
			// フリック処理
			flickObj = cardTrans.GetComponent<FlickObject>();
			// Each slot's flick is checked right after its tap, so an earlier slot's flick takes
			// precedence over a later slot's tap.
			if(flickObj.flickDir != FlickObject.EFlickDirType.eTYPE_NONE)
			{
				_FlickAction(flickObj);
				return;
			}
		}
		
		// A flick on the empty table area also turns the page, through the same _FlickAction.
		flickObj = m_PageObject.transform.FindChild ("scroll_panel/card_table").GetComponent<FlickObject>();
		if(flickObj.flickDir != FlickObject.EFlickDirType.eTYPE_NONE)
		{
			_FlickAction(flickObj);
			return;
		}
		
		if(m_DialogObject != null)
		{
			if(m_DialogObject.name == SELECT_DIALOG_NAME)
			{
				// The dialog has eTYPE_NUM buttons named select_btn_00 and upward, as built by
				// _MakeRecommendList. A tap on button i selects organize type i.
				int listIndex = (int)AutoDeckOrganize.EDeckOrganizeType.eTYPE_NUM;
				CommonButton selectBtn;
				for(int i=0 ; i<listIndex ; ++i)
				{
					selectBtn = m_DialogObject.transform.FindChild("scroll_panel/scroll_grid/select_btn_" + i.ToString("00")).GetComponent<CommonButton>();
					
					if(selectBtn.isTap)
					{
						selectBtn.ResetTap();
						SelectDeckType((AutoDeckOrganize.EDeckOrganizeType)i);
						return;
					}
					
				}
				CommonButton closeBtn = m_DialogObject.transform.FindChild ("back_btn").GetComponent<CommonButton>();
				if(closeBtn.isTap || Utility.PushBackButton())
				{
					closeBtn.ResetTap();
					SoundCommon.PlaySound("sound_sys_cancel" , false );
					MenuUtility.CloseDialog(m_DialogObject);
					return;
				}
			}
			else if(m_DialogObject.name == ERROR_DIALOG_NAME)
			{
				CommonButton okBtn = m_DialogObject.transform.FindChild("ok_btn").GetComponent<CommonButton>();
				if(okBtn.isTap)
				{
					okBtn.ResetTap();
					SoundCommon.PlaySound("sound_sys_cancel" , false );
					MenuUtility.CloseDialog(m_DialogObject);
					return;
				}
			}
		}
	}
	
	
//====================================================================================================
// EditOut
	private void _InitStateEditOut()
	{
		// Closes any open dialog together with the screen.
		PlayAnimation(OUT_ANIM_NAME, 0.01f);
		
		MenuUtility.CloseDialog(m_DialogObject);
	}
	private void _ExitStateEditOut()
	{
		// Deletes the screen on exit, so whichever state comes next loads its own object.
		DeletePageObject();
	}
	private void _UpdateStateEditOut()
	{
		if(m_PageObject.animation.isPlaying)	return;
		
		// After network wait, m_NextState has been cleared to NONE, so this moves to NONE and the
		// page then sits idle.
		_ChangeState(m_NextState);
	}
	
//====================================================================================================
// ChangePageIn
	private void _InitStateChangePageIn()
	{
		// Slides the current table out in the direction of travel before its contents change.
		if(m_IsGoNextPage)
		{
			m_CardTableTrans.gameObject.animation.Play(TO_LEFT_ANIM_NAME);
		}
		else
		{
			m_CardTableTrans.gameObject.animation.Play(TO_RIGHT_ANIM_NAME);
		}
	}
	private void _ExitStateChangePageIn()
	{
		
	}
	private void _UpdateStateChangePageIn()
	{
		// Pinned during the slide as well, so dragging cannot shift the panel sideways
		// mid-animation.
		_UpdatePanelPos();
		
		if(m_CardTableTrans.gameObject.animation.isPlaying)	return;
		
		_ChangeState(EDeckEditPageState.eSTATE_CHANGE_PAGE_LOOP);
	}
	
//====================================================================================================
// ChangePageLoop
	private void _InitStateChangePageLoop()
	{
	}
	private void _ExitStateChangePageLoop()
	{
		
	}
	private void _UpdateStateChangePageLoop()
	{
		// This state lasts one frame. It redraws the slots for the new page while the table is off
		// screen, then slides back in.
		DeckEditMain.UpdateEditPage(m_PageObject.transform.FindChild("scroll_panel"));
		
		_ChangeState(EDeckEditPageState.eSTATE_CHANGE_PAGE_OUT);
	}
	
//====================================================================================================
// ChangePageOut
	private void _InitStateChangePageOut()
	{
		if(m_IsGoNextPage)
		{
			m_CardTableTrans.gameObject.animation.Play(FROM_RIGHT_ANIM_NAME);
		}
		else
		{
			m_CardTableTrans.gameObject.animation.Play(FROM_LEFT_ANIM_NAME);
		}
	}
	private void _ExitStateChangePageOut()
	{
		// Clearing here is harmless for the transition already under way:
		// _UpdateStateChangePageOut reads m_NextState into the _ChangeState argument before this
		// exit runs.
		m_NextState = EDeckEditPageState.eSTATE_NONE;
	}
	private void _UpdateStateChangePageOut()
	{
		_UpdatePanelPos();
		
		if(m_CardTableTrans.gameObject.animation.isPlaying)	return;
		
		_ChangeState(m_NextState);
	}
	
	
//====================================================================================================
// CardListIn
	private void _InitStateCardListIn()
	{
		// Replaces the overview with the card list screen. m_CardList and m_DeckData were set by
		// _SetCardType on the slot tap.
		LoadPageObject(CARD_LIST_OBJECT_NAME);
		LoadBgObject(BG_NAME);
		if( MenuManager.Instance().menuTutorial != null)
		{
			// The tutorial always lists cards with this sort, overriding the sort set in EditIn.
			m_CardList.sortOption = SortCardBy.ESortOption.eSORT_TOTAL_PARAM_DESC;
		}
		
		m_CardList.InitCardList();
		
		// タイトル
		string titleText = null;
		// A leader slot gets the leader title first. Other slots below eTYPE_PASSIVE_0 get the
		// assist title, and the rest get the support title.
		if(m_DeckData.cardType[(int)m_SelectedDeckPos] == DeckData.ECardType.eTYPE_LEADER)
		{
			titleText = TextData.GetTextByID(DECK_EDIT_LIST_LEADER);
		}
		else if((int)m_SelectedDeckPos < (int)DeckData.EPositionType.eTYPE_PASSIVE_0)
		{
			titleText = TextData.GetTextByID(DECK_EDIT_LIST_ASSIST);
		}
		else
		{
			titleText = TextData.GetTextByID(DECK_EDIT_LIST_SUPPORT);
		}
		MenuUtility.SetText("title/title_label", titleText, m_PageObject);
		MenuUtility.SetFooterText(FOOTER_TEXT_CARD_LIST);
		
		PlayAnimation(IN_ANIM_NAME, 0.01f);
		
		m_PageObject.transform.Find("tutorial_s46_sigh").gameObject.SetActive(false);
	}
	private void _ExitStateCardListIn()
	{
		
	}
	private void _UpdateStateCardListIn()
	{
		if(m_PageObject.animation.isPlaying)	return;
		
		_ChangeState(EDeckEditPageState.eSTATE_CARD_LIST_LOOP);
	}

	
//====================================================================================================
// CardListLoop
	private void _InitStateCardListLoop()
	{
		// チュートリアル中の場合
		if(MenuManager.Instance().menuTutorial != null)
		{
			// タッチを不可能にしていく
			BoxCollider sortCollider = m_PageObject.transform.Find ("sort_btn_attribute").GetComponent<BoxCollider>();
			// Tutorial mode disables both sort colliders, back, detail, set-leader and unset,
			// leaving only card selection and ok.
			sortCollider.enabled = false;
			sortCollider = m_PageObject.transform.Find ("sort_btn_option").GetComponent<BoxCollider>();
			sortCollider.enabled = false;
			
			CommonButton backBtn = m_PageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
			backBtn.isColliEnable = false;
			
			CommonButton cardDetailBtn = m_PageObject.transform.FindChild("detail_btn").GetComponent<CommonButton>();
			cardDetailBtn.isColliEnable = false;
			
			CommonButton setLeaderBtn  = m_PageObject.transform.FindChild("page_top/scroll_panel/scroll_grid/_set_leader").GetComponent<CommonButton>();
			setLeaderBtn.isColliEnable = false;
			
			CommonButton setUnsetBtn  = m_PageObject.transform.FindChild("page_top/scroll_panel/scroll_grid/_unset").GetComponent<CommonButton>();
			setUnsetBtn.isColliEnable = false;
		}
	}
	private void _ExitStateCardListLoop()
	{
		
	}
	private void _UpdateStateCardListLoop()
	{
		// The card list processes its own input before this page's buttons are read.
		m_CardList.UpdateState();
		
		CommonButton backBtn = m_PageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
		if(backBtn.isTap || Utility.PushBackButton())
		{
			backBtn.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel" , false );
			// Returns to EDIT_IN, which reloads the overview with any changes.
			m_NextState = EDeckEditPageState.eSTATE_EDIT_IN;
			_ChangeState(EDeckEditPageState.eSTATE_CARD_LIST_OUT);
			return;
		}
		
		CommonButton okBtn = m_PageObject.transform.FindChild("ok_btn").GetComponent<CommonButton>();
		if(okBtn.isTap)
		{
			okBtn.ResetTap();
			// The cost check decides the outcome. If it fails, an error dialog opens and the list
			// stays. If it passes, the card is placed and the page returns to the overview.
			if(m_DeckData.IsEnoughCost(m_SelectedDeckPos, m_CardList.selectedCardData))
			{
				if(MenuManager.Instance().menuTutorial != null)
				{
					if( MenuManager.Instance().menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_DECK_TAP_WAIT 
						|| MenuManager.Instance().menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_DECK_CARD_TAP_WAIT 
					  )
					{
						MenuManager.Instance().menuTutorial.isGoNextState = true;
					}
				}
						
				SoundCommon.PlaySound("sound_sys_decide" , false );
				if(MenuManager.Instance().menuTutorial != null)
				{
					// In the tutorial the card is written into the same slot of decks 0 to 4.
					// Outside it, only the selected deck changes.
					for(int i = 0 ; i < 5 ; i ++)
					{
						m_DeckDataManager.deckData[i].SetCard(m_SelectedDeckPos, m_CardList.selectedCardData);
					}
				}
				else
				{
					m_DeckData.SetCard(m_SelectedDeckPos, m_CardList.selectedCardData);
				}
				
				m_NextState = EDeckEditPageState.eSTATE_EDIT_IN;
				_ChangeState(EDeckEditPageState.eSTATE_CARD_LIST_OUT);
			}
			else
			{
				SoundCommon.PlaySound("sound_sys_error" , false );
				m_DialogObject = MenuUtility.OpenDialog(ERROR_DIALOG_NAME, TextData.GetTextByID(DIALOG_ERROR_TITLE),TextData.GetTextByID(DIALOG_ERROR_TEXT), string.Empty);
			}
			return;
		}
		
		
		CommonButton cardDetailBtn = m_PageObject.transform.FindChild("detail_btn").GetComponent<CommonButton>();
		if(cardDetailBtn.isTap)
		{
			cardDetailBtn.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide" , false );
			m_NextState = EDeckEditPageState.eSTATE_DETAIL_IN;
			_ChangeState(EDeckEditPageState.eSTATE_CARD_LIST_OUT);
			return;
		}
		
		
		CommonButton setLeaderBtn  = m_PageObject.transform.FindChild("page_top/scroll_panel/scroll_grid/_set_leader").GetComponent<CommonButton>();
		if(setLeaderBtn.isTap)
		{
			setLeaderBtn.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide" , false );
			// Makes the selected slot the leader and returns to the overview.
			m_DeckData.SetLeader(m_SelectedDeckPos);
			m_NextState = EDeckEditPageState.eSTATE_EDIT_IN;
			_ChangeState(EDeckEditPageState.eSTATE_CARD_LIST_OUT);
			return;
		}
		
		
		CommonButton setUnsetBtn  = m_PageObject.transform.FindChild("page_top/scroll_panel/scroll_grid/_unset").GetComponent<CommonButton>();
		if(setUnsetBtn.isTap)
		{
			setUnsetBtn.ResetTap();
			SoundCommon.PlaySound("sound_sys_card" , false );
			// Clears the slot by placing a new CardData.
			m_DeckData.SetCard(m_SelectedDeckPos, new CardData());
			m_NextState = EDeckEditPageState.eSTATE_EDIT_IN;
			_ChangeState(EDeckEditPageState.eSTATE_CARD_LIST_OUT);
			return;
		}
		
		// Closes the cost error dialog opened above.
		if(m_DialogObject != null && m_DialogObject.name == ERROR_DIALOG_NAME)
		{
			CommonButton btn = m_DialogObject.transform.FindChild("ok_btn").GetComponent<CommonButton>();
			if(btn.isTap)
			{
				btn.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide" , false );
				MenuUtility.CloseDialog(m_DialogObject);
				return;
			}
		}
	}
	private void _InitStateCardListOut()
	{
		PlayAnimation(OUT_ANIM_NAME, 0.01f);
		
		MenuUtility.CloseDialog(m_DialogObject);
	}
	private void _ExitStateCardListOut()
	{
		DeletePageObject();
	}
	private void _UpdateStateCardListOut()
	{
		if(m_PageObject.animation.isPlaying)	return;
		
		_ChangeState(m_NextState);
	}
	
//====================================================================================================
// DetailIn
	private void _InitStateDetailIn()
	{
		// canSet is false when the selected card is already in the deck. In that case the OK
		// button is shown inactive, and _UpdateStateDetailLoop does not read it.
		LoadPageObject(DETAIL_OBJECT_NAME);
		LoadBgObject(BG_NAME);
		bool canSet = m_DeckData.IsNotInclude(m_CardList.selectedCardData);
		
		if( canSet)
		{
			MenuCardDetail.ShowCardDetail(m_CardList.selectedCardData, MenuCardDetail.EButtonType.eTYPE_BACK, MenuCardDetail.EButtonType.eTYPE_NONE,MenuCardDetail.EButtonType.eTYPE_OK);
		}
		else
		{
			MenuCardDetail.ShowCardDetail(m_CardList.selectedCardData, MenuCardDetail.EButtonType.eTYPE_BACK, MenuCardDetail.EButtonType.eTYPE_NONE,MenuCardDetail.EButtonType.eTYPE_OK_DEACTIVE);
		}
		MenuUtility.SetText("title/title_label", TextData.GetTextByID(DECK_DETAIL), m_PageObject);
		MenuUtility.SetFooterText(FOOTER_TEXT_DETAIL);
		
		PlayAnimation(IN_ANIM_NAME, 0.01f);
	}
	private void _ExitStateDetailIn()
	{
		
	}
	private void _UpdateStateDetailIn()
	{
		// Unlike the other IN states, this one moves to DETAIL_LOOP on the next frame without
		// waiting for the in animation.
		_ChangeState(EDeckEditPageState.eSTATE_DETAIL_LOOP);
	}
	
	
	
//====================================================================================================
// DetailLoop
	private void _InitStateDetailLoop()
	{
		// チュートリアル中の場合
		if(MenuManager.Instance().menuTutorial != null)
		{
			// Found by a global name search rather than through m_PageObject. Its back collider
			// and the left button are disabled so only the tutorial's target stays tappable.
			GameObject detailObject = GameObject.Find ( DETAIL_OBJECT_NAME );
			Transform backTra = detailObject.transform.Find ("back_btn");
			
			BoxCollider collider = backTra.GetComponent<BoxCollider>();
			collider.enabled = false;
			
			CommonButton leftBtn = m_PageObject.transform.Find("scroll_panel/left_btn").GetComponent<CommonButton>();
			leftBtn.isColliEnable = false;
		}
	}
	private void _ExitStateDetailLoop()
	{
		
	}
	private void _UpdateStateDetailLoop()
	{
		CommonButton backBtn = m_PageObject.transform.Find ("back_btn").GetComponent<CommonButton>();
		if(backBtn.isTap || Utility.PushBackButton())
		{
			backBtn.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel" , false );
			// Back and left both return to the card list. CARD_LIST_IN reuses m_CardList and calls
			// InitCardList again.
			m_NextState = EDeckEditPageState.eSTATE_CARD_LIST_IN;
			_ChangeState(EDeckEditPageState.eSTATE_DETAIL_OUT);
			return;
		}
		
		CommonButton leftBtn = m_PageObject.transform.Find("scroll_panel/left_btn").GetComponent<CommonButton>();
		if(leftBtn.isTap)
		{
			leftBtn.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel" , false );
			m_NextState = EDeckEditPageState.eSTATE_CARD_LIST_IN;
			_ChangeState(EDeckEditPageState.eSTATE_DETAIL_OUT);
			return;
		}
		
		// Rechecked every frame. When the card is already in the deck, right_btn taps are not
		// read.
		bool canSet = m_DeckData.IsNotInclude(m_CardList.selectedCardData);
		if( canSet )
		{
			CommonButton rightBtn = m_PageObject.transform.Find("scroll_panel/right_btn").GetComponent<CommonButton>();
			if(rightBtn.isTap)
			{
				rightBtn.ResetTap();
				if(m_DeckData.IsEnoughCost(m_SelectedDeckPos, m_CardList.selectedCardData))
				{
					if(MenuManager.Instance().menuTutorial != null)
					{
						if( MenuManager.Instance().menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_DECK_TAP_WAIT 
							|| MenuManager.Instance().menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_DECK_CARD_TAP_WAIT 
						  )
						{
							MenuManager.Instance().menuTutorial.isGoNextState = true;
						}
					}
					
					SoundCommon.PlaySound("sound_sys_decide" , false);
					m_DeckData.SetCard(m_SelectedDeckPos, m_CardList.selectedCardData);
					m_NextState = EDeckEditPageState.eSTATE_EDIT_IN;
					// The placement uses the card list's out path. It plays the out animation and
					// deletes this object like DETAIL_OUT, then enters EDIT_IN.
					_ChangeState(EDeckEditPageState.eSTATE_CARD_LIST_OUT);
				}
				else
				{
					SoundCommon.PlaySound("sound_sys_error" , false );
					m_DialogObject = MenuUtility.OpenDialog(ERROR_DIALOG_NAME, TextData.GetTextByID(DIALOG_ERROR_TITLE),TextData.GetTextByID(DIALOG_ERROR_TEXT), string.Empty);
				}
				return;
			}
		}
		
		if(m_DialogObject != null && m_DialogObject.name == ERROR_DIALOG_NAME)
		{
			CommonButton btn = m_DialogObject.transform.FindChild("ok_btn").GetComponent<CommonButton>();
			if(btn.isTap)
			{
				btn.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide" , false );
				MenuUtility.CloseDialog(m_DialogObject);
				return;
			}
		}
	}
	private void _InitStateDetailOut()
	{
		PlayAnimation(OUT_ANIM_NAME, 0.01f);
		
		MenuUtility.CloseDialog(m_DialogObject);
	}
	private void _ExitStateDetailOut()
	{
		DeletePageObject();
	}
	private void _UpdateStateDetailOut()
	{
		if(m_PageObject.animation.isPlaying)	return;
		
		_ChangeState(m_NextState);
	}
	
	
//====================================================================================================
// Network
	private void _InitStateNetworkWait()
	{
		// Sending is allowed only when each of decks 0 to 4 reports IsComplete. A single
		// incomplete deck blocks the request.
		bool ableSend = true;
		for(int i=0 ; i<5 ; ++i)
		{
			if(!m_DeckDataManager.deckData[i].IsComplete())
			{
				ableSend = false;
			}
		}
		if(ableSend)
		{
			// The reply is polled in _UpdateStateNetworkWait.
			AppNetworkManager.Instance().RequestXmlDeckSet();
		}
		else
		{
			m_DialogObject = MenuUtility.OpenDialog(ERROR_DIALOG_NAME, "Error!","Error!", string.Empty);
			// Abandons the menu change and returns to the previous state. For example, PlayOut
			// from EDIT_LOOP sets m_PrevState to EDIT_LOOP, so the page goes back to EDIT_LOOP and
			// its init runs again.
			_CancelPlayOut();
			_ChangeState(m_PrevState);
		}
	}
	private void _ExitStateNetworkWait()
	{
		m_NextState = EDeckEditPageState.eSTATE_NONE;
	}
	private void _UpdateStateNetworkWait()
	{
		// Waits, doing nothing, until the network manager reports a deck-set call that has ended
		// in OK or NG.
		if(AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_DECK_SET))
		{
			if(AppNetworkManager.Instance().nextSequenceOK)
			{
				AppNetworkManager.Instance().ResetValue();
				// On success the page leaves through EDIT_OUT, whichever screen is currently
				// loaded.
				_ChangeState(EDeckEditPageState.eSTATE_EDIT_OUT);
				return;
			}
			else
			if(AppNetworkManager.Instance().nextSequenceNG)
			{
				AppNetworkManager.Instance().ResetValue();
				// In the tutorial an NG re-enters this state, so its init runs the completeness
				// check and sends again. Outside the tutorial the menu change is cancelled and the
				// page returns to the state it left.
				if(MenuManager.Instance().menuTutorial != null)
				{
					_ChangeState(EDeckEditPageState.eSTATE_NETWORK_WAIT);
				}
				else
				{
					_CancelPlayOut();
					_ChangeState(m_PrevState);
				}
				return;
			}
		}
	}
	/// <summary>
	/// All three error handlers are empty, so nothing happens while the page is in this state.
	/// </summary>
	private void _InitStateNetwortError()
	{
	}
	private void _ExitStateNetworkError()
	{
		
	}
	private void _UpdateStateNetworkError()
	{
	}
	
	
	
//====================================================================================================
// 便利関数
	private void _MakeRecommendList()
	{
		// The first button comes from the dialog object. The rest are cloned from it under the
		// same parent and named select_btn_01 and upward, which are the names _UpdateStateEditLoop
		// looks up.
		m_DialogObject = MenuUtility.OpenDialog(SELECT_DIALOG_NAME, TextData.GetTextByID(RECOMMEND_TITLE));
		
		int listNum = (int)AutoDeckOrganize.EDeckOrganizeType.eTYPE_NUM;
		
		Transform gridTra = m_DialogObject.transform.Find("scroll_panel/scroll_grid");
		GameObject[] listObj = new GameObject[listNum];
		for(int i=0 ; i<listNum ; ++i)
		{
			if(i == 0)
			{
				listObj[0] = gridTra.FindChild("select_btn_00").gameObject;
			}
			else
			{
				listObj[i] = GameLoader.Instance().LoadObject(listObj[0], listObj[0].transform.parent, "select_btn_" + i.ToString("00"));
			}
			LabelButton labelButton = listObj[i].GetComponent<LabelButton>();
			// Start is called directly on each button before its text is set.
			labelButton.Start();
			// Labels are taken in ID order starting at RECOMMEND_ATTACK, one per organize type
			// index. For example, index 2 uses text 130027. The HP type uses RECOMMEND_HP
			// instead.
			if(i != (int)AutoDeckOrganize.EDeckOrganizeType.eTYPE_HP)
			{
				labelButton.SetText(TextData.GetTextByID(RECOMMEND_ATTACK + i));
			}
			else
			{
				labelButton.SetText(TextData.GetTextByID(RECOMMEND_HP));
			}
		}
	}

	/// <summary>
	/// Only works in CARD_LIST_LOOP, where it does the same as tapping the detail button. In any
	/// other state it does nothing.
	/// </summary>
	public void GoDetailPage( )
	{
		switch(m_State)
		{
		case EDeckEditPageState.eSTATE_CARD_LIST_LOOP:
			m_NextState = EDeckEditPageState.eSTATE_DETAIL_IN;
			_ChangeState(EDeckEditPageState.eSTATE_CARD_LIST_OUT);		
			break;
		}
	}
	
	// 自動編成の種類を選択
	public void SelectDeckType(AutoDeckOrganize.EDeckOrganizeType type)
	{
		// The select dialog is closed first, so any error dialog opened below replaces it.
		MenuUtility.CloseDialog(m_DialogObject);
		
		AutoDeckOrganize.EErrorType error = AutoDeckOrganize.IsAbleOrganize(type);
		if(error != AutoDeckOrganize.EErrorType.eTYPE_SUCCESS)
		{
			SoundCommon.PlaySound("sound_sys_error" , false );
			MenuUtility.CloseDialog(m_DialogObject);
			string errorText = null;
			// A card shortage gets its own message. Every other error code shows the generic error
			// text.
			if(error == AutoDeckOrganize.EErrorType.eTYPE_SHORTAGE_CARD_NUM)
			{
				errorText = TextData.GetTextByID(RECOMMEND_CARD_SHORTAGE);
			}
			else
			{
				errorText = TextData.GetTextByID(DIALOG_ERROR_TEXT);
			}
			m_DialogObject = MenuUtility.OpenDialog(ERROR_DIALOG_NAME, TextData.GetTextByID(RECOMMEND_ERROR_TITLE),errorText, string.Empty);
		}
		else
		{
			SoundCommon.PlaySound("sound_sys_decide" , false );
			
			// Builds a deck of the chosen type, stores it through the manager, and redraws the
			// slots in place without leaving EDIT_LOOP.
			DeckData deck = AutoDeckOrganize.OrganizeDeck(type);
			m_DeckDataManager.SetNewDeckData(deck);
			
			DeckEditMain.UpdateEditPage(m_PageObject.transform.FindChild("scroll_panel"));
			
			MenuUtility.CloseDialog(m_DialogObject);
		}
	}
	
	
	/// <summary>
	/// Clears MenuManager's pending menu and change flag, so the requested menu switch is dropped
	/// and this page stays active.
	/// </summary>
	private void _CancelPlayOut()
	{
		MenuManager.Instance().nextState = MenuManager.EMenuState.eSTATE_NONE;
		MenuManager.Instance().changeNow = false;
	}
	
	// 各隊のフリック処理
	private void _FlickAction(FlickObject flickObj)
	{
		// A left flick moves to the next page, matching the leftward slide, and a right flick
		// moves to the previous page. The page only changes when the manager allows the move.
		if(flickObj.flickDir == FlickObject.EFlickDirType.eTYPE_LEFT)
		{
			if(m_DeckDataManager.GoNextPage())
			{
				SoundCommon.PlaySound("sound_sys_decide" , false );
				m_IsGoNextPage = true;
				m_NextState = EDeckEditPageState.eSTATE_EDIT_LOOP;
				_ChangeState(EDeckEditPageState.eSTATE_CHANGE_PAGE_IN);
			}
			
		}
		else
		if(flickObj.flickDir == FlickObject.EFlickDirType.eTYPE_RIGHT)
		{
			if(m_DeckDataManager.GoPrevPage())
			{
				SoundCommon.PlaySound("sound_sys_decide" , false );
				m_IsGoNextPage = false;
				m_NextState = EDeckEditPageState.eSTATE_EDIT_LOOP;
				_ChangeState(EDeckEditPageState.eSTATE_CHANGE_PAGE_IN);
			}
			
		}
		// Always cleared, even when no page change happened, so the same flick is not handled
		// again next frame.
		flickObj.ResetFlickDir();
	}
	
	private void _SetCardType()
	{
		// Every branch builds the list with the same arguments: this page, 50, the selected deck
		// and the tapped slot.
		m_DeckData = m_DeckDataManager.GetSelectedDeckData();
		if(m_DeckData.cardType[(int)m_SelectedDeckPos] == DeckData.ECardType.eTYPE_LEADER)
		{
			m_CardList = new CardListEdit(this, 50, m_DeckData, m_SelectedDeckPos);
		}
		else if((int)m_SelectedDeckPos < (int)DeckData.EPositionType.eTYPE_PASSIVE_0)
		{
			m_CardList = new CardListEdit(this, 50, m_DeckData, m_SelectedDeckPos);
		}
		else
		{
			m_CardList = new CardListEdit(this, 50, m_DeckData, m_SelectedDeckPos);
		}
	}
	
	// パネルの画面に出てる場所を固定
	private void _UpdatePanelPos()
	{
		// Zeroes x and z of both the panel position and its SpringPanel target, so only vertical
		// scrolling remains. For example, a panel at (12, -40, 3) is set back to (0, -40, 0).
		Transform panelTra = m_PageObject.transform.FindChild("scroll_panel");
		Vector3 panelPos = panelTra.localPosition;
		panelTra.localPosition = new Vector3(0f, panelPos.y, 0f);
		
		SpringPanel spPanel = panelTra.GetComponent<SpringPanel>();
		Vector3 spPos = spPanel.target;
		spPanel.target = new Vector3(0f, spPos.y, 0f);
	}
}
