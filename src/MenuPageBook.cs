/*
 * Runs the card book menu page as a per-frame state machine. PlayIn stores the requested state and
 * waits for the card guide list from the network. On success it enters that state; on failure it
 * asks MenuManager to return to its old state. The list shows 48 cards per page, and tapping a
 * found card fades the list out and the detail view in. Page flips and left/right moves in the
 * detail view slide page_top out, refresh its content and slide it back in. Every transition goes
 * through _ChangeState, which runs the old state's exit handler before the new state's init
 * handler.
 */
using UnityEngine;

public class MenuPageBook : MenuPageBase {
	// enum -------------------------------------
	public enum EBookPageState{
		/// <summary>
		/// PlayIn casts its int argument straight to this enum, so callers pass these values by
		/// position: NONE is -1, LIST_IN is 0, and so on in declaration order.
		/// </summary>
		eSTATE_NONE = -1,
		eSTATE_LIST_IN,
		eSTATE_LIST_LOOP,
		eSTATE_LIST_OUT,
		eSTATE_DETAIL_IN,
		eSTATE_DETAIL_LOOP,
		eSTATE_DETAIL_OUT,
		eSTATE_CHANGE_PAGE_IN,
		eSTATE_CHANGE_PAGE_LOOP,
		eSTATE_CHANGE_PAGE_OUT,
		eSTATE_NETWORK_WAIT,
		eSTATE_NETWORK_ERROR,
		eSTATE_NUM	
	}
	
	// const ------------------------------------
	private const string LIST_OBJECT_NAME = "book/book_card_list";
	private const string DETAIL_OBJECT_NAME = "book/book_card_detail";
	
	private const string BG_NAME = "menu_bg";

	private const string IN_ANIM_NAME = "menu_in";
	private const string OUT_ANIM_NAME = "menu_out";
	private const string TO_RIGHT_ANIM_NAME = "menu_list_to_right";
	private const string TO_LEFT_ANIM_NAME = "menu_list_to_left";
	private const string FROM_RIGHT_ANIM_NAME = "menu_list_from_right";
	private const string FROM_LEFT_ANIM_NAME = "menu_list_from_left";
	
	/// <summary>
	/// Book IDs are 1-based, so page p covers IDs (p-1)*48+1 through p*48; for example, page 2
	/// holds IDs 49 to 96.
	/// </summary>
	private const int CARD_NUM_PER_PAGE = 48;
	private const float DEFAULT_COLLIDER_Y = -180f;
	/// <summary>
	/// Scroll offset for one row of four cards, used to bring a returning selection into view.
	/// </summary>
	private const float DISTANCE_PER_LINE = 123f;
		
	// text
	private const int LIST_TITLE = 112054;
	/// <summary>
	/// Same ID as LIST_TITLE, so the list and detail headers show the same text.
	/// </summary>
	private const int DETAIL_TITLE = 112054;
	private const int FOOTER_TEXT_LIST = 112046;
	private const int FOOTER_TEXT_DETAIL = 112053;
	/// <summary>
	/// Shown in place of a card's own text when the card is only found, not obtained.
	/// </summary>
	private const int NOT_GET_CARD_FLAVOR = 420192;
	
	
	// member -----------------------------------
	private EBookPageState m_State;
	/// <summary>
	/// State to enter once the current out animation, page flip or network wait finishes.
	/// </summary>
	private EBookPageState m_NextState;
	
	/// <summary>
	/// Reset to 0 on every state entry and advanced by the frame delta in _UpdateState.
	/// </summary>
	private float m_Time;
	
	private BookData m_BookData;

	/// <summary>
	/// 1-based list page; stays within 1..m_MaxPage through wrap-around on prev/next.
	/// </summary>
	private int m_CurrentPage;
	private int m_MaxPage;
	
	/// <summary>
	/// Page-flip direction: true slides the old content left and brings the new content in from the
	/// right; false does the reverse.
	/// </summary>
	private bool m_IsGoNextPage;

	/// <summary>
	/// The "page_top" child of the loaded page object; page-flip animations play on it, and it is
	/// toggled to refresh.
	/// </summary>
	private Transform m_TopTrans;

	/// <summary>
	/// 1-based book ID of the chosen card, or -1 for none; kept after leaving the detail view so
	/// the list can scroll back to that card.
	/// </summary>
	private int m_SelectedID;
	
	// method -----------------------------------
	// constructor
	public MenuPageBook()
	{
		m_State = EBookPageState.eSTATE_NONE;
		m_NextState = EBookPageState.eSTATE_NONE;
		
		m_Time = 0f;
		m_IsGoNextPage = true;
		
		// Read once here; all later book lookups and isNew updates go through this field.
		m_BookData = DataManager.Instance().bookData;
		
		m_SelectedID = -1;
	}
	
	public BookData bookData
	{
		get{
			return m_BookData;
		}
	}
	
	// destructor
	~MenuPageBook()
	{
		
	}
		
	public override void Update()
	{
		_UpdateState();
	}
	
	/// <summary>
	/// Always starts on page 1 and goes through the network wait first; the requested state becomes
	/// m_NextState and is entered only after the request succeeds.
	/// </summary>
	public override void PlayIn(int pageStateIndex)
	{
		m_CurrentPage = 1;
		// Page count comes from the highest book ID, not from how many cards are owned.
		m_MaxPage = _GetMaxPageNum(m_BookData.GetMaxBookID());
		
		// Clearing m_State first means _ChangeState's exit step runs no handler for whatever state
		// was active before.
		m_State = EBookPageState.eSTATE_NONE;
		m_NextState = (EBookPageState)pageStateIndex;
		_ChangeState(EBookPageState.eSTATE_NETWORK_WAIT);
	}
	
	/// <summary>
	/// Acts only in the two loop states. With m_NextState set to NONE, the out state's exit deletes
	/// the page object, and NONE has no handler, so the machine goes idle.
	/// </summary>
	public override void PlayOut()
	{
		switch(m_State){
		case EBookPageState.eSTATE_LIST_LOOP:
			m_NextState = EBookPageState.eSTATE_NONE;
			_ChangeState(EBookPageState.eSTATE_LIST_OUT);
			break;
		case EBookPageState.eSTATE_DETAIL_LOOP:
			m_NextState = EBookPageState.eSTATE_NONE;
			_ChangeState(EBookPageState.eSTATE_DETAIL_OUT);
			break;
		}
	}
	
	/// <summary>
	/// Becomes true once an out state's exit handler has run DeletePageObject.
	/// </summary>
	public override bool IsObjectDestroy()
	{
		return (m_PageObject == null) ? true : false;
	}
	
	/// <summary>
	/// Only the list and detail intro animations count; page flips and the network wait do not.
	/// </summary>
	public override bool IsPlayIn()
	{
		if( m_State == EBookPageState.eSTATE_LIST_IN ||
			m_State == EBookPageState.eSTATE_DETAIL_IN) {
			return true;
		}

		return false;
	}
	
	public override bool IsPlayOut()
	{
		if( m_State == EBookPageState.eSTATE_LIST_OUT ||
			m_State == EBookPageState.eSTATE_DETAIL_OUT) {
			return true;	
		}

		return false;
	}
	
	// ステート共通メソッド
	// state change method
	private void _ChangeState(EBookPageState state)
	{
		// The order matters: out states delete the page object on exit, before the next in state
		// loads a new one.
		_ExitState();
		m_State = state;
		_InitState();
	}

	private void _InitState()
	{
		m_Time = 0f;

		switch(m_State){
		case EBookPageState.eSTATE_LIST_IN:
			_InitStateListIn();
			break;
		case EBookPageState.eSTATE_LIST_LOOP:
			_InitStateListLoop();
			break;
		case EBookPageState.eSTATE_LIST_OUT:
			_InitStateListOut();
			break;
		case EBookPageState.eSTATE_DETAIL_IN:
			_InitStateDetailIn();
			break;
		case EBookPageState.eSTATE_DETAIL_LOOP:
			_InitStateDetailLoop();
			break;
		case EBookPageState.eSTATE_DETAIL_OUT:
			_InitStateDetailOut();
			break;
		case EBookPageState.eSTATE_CHANGE_PAGE_IN:
			_InitStateChangePageIn();
			break;
		case EBookPageState.eSTATE_CHANGE_PAGE_LOOP:
			_InitStateChangePageLoop();
			break;
		case EBookPageState.eSTATE_CHANGE_PAGE_OUT:
			_InitStateChangePageOut();
			break;
		case EBookPageState.eSTATE_NETWORK_WAIT:
			_InitStateNetworkWait();
			break;
		case EBookPageState.eSTATE_NETWORK_ERROR:
			_InitStateNetworkError();
			break;
		}
	}

	private void _ExitState()
	{
		switch(m_State){
		case EBookPageState.eSTATE_LIST_IN:
			_ExitStateListIn();
			break;
		case EBookPageState.eSTATE_LIST_LOOP:
			_ExitStateListLoop();
			break;
		case EBookPageState.eSTATE_LIST_OUT:
			_ExitStateListOut();
			break;
		case EBookPageState.eSTATE_DETAIL_IN:
			_ExitStateDetailIn();
			break;
		case EBookPageState.eSTATE_DETAIL_LOOP:
			_ExitStateDetailLoop();
			break;
		case EBookPageState.eSTATE_DETAIL_OUT:
			_ExitStateDetailOut();
			break;
		case EBookPageState.eSTATE_CHANGE_PAGE_IN:
			_ExitStateChangePageIn();
			break;
		case EBookPageState.eSTATE_CHANGE_PAGE_LOOP:
			_ExitStateChangePageLoop();
			break;
		case EBookPageState.eSTATE_CHANGE_PAGE_OUT:
			_ExitStateChangePageOut();
			break;
		case EBookPageState.eSTATE_NETWORK_WAIT:
			_ExitStateNetworkWait();
			break;
		case EBookPageState.eSTATE_NETWORK_ERROR:
			_ExitStateNetworkError();
			break;
		}
	}

	private void _UpdateState()
	{
		switch(m_State){
		case EBookPageState.eSTATE_LIST_IN:
			_UpdateStateListIn();
			break;
		case EBookPageState.eSTATE_LIST_LOOP:
			_UpdateStateListLoop();
			break;
		case EBookPageState.eSTATE_LIST_OUT:
			_UpdateStateListOut();
			break;
		case EBookPageState.eSTATE_DETAIL_IN:
			_UpdateStateDetailIn();
			break;
		case EBookPageState.eSTATE_DETAIL_LOOP:
			_UpdateStateDetailLoop();
			break;
		case EBookPageState.eSTATE_DETAIL_OUT:
			_UpdateStateDetailOut();
			break;
		case EBookPageState.eSTATE_CHANGE_PAGE_IN:
			_UpdateStateChangePageIn();
			break;
		case EBookPageState.eSTATE_CHANGE_PAGE_LOOP:
			_UpdateStateChangePageLoop();
			break;
		case EBookPageState.eSTATE_CHANGE_PAGE_OUT:
			_UpdateStateChangePageOut();
			break;
		case EBookPageState.eSTATE_NETWORK_WAIT:
			_UpdateStateNetworkWait();
			break;
		case EBookPageState.eSTATE_NETWORK_ERROR:
			_UpdateStateNetworkError();
			break;
		}
		
		// Added after the handler, so a state entered during this frame starts with this frame's
		// delta, not 0.
		m_Time += Time.deltaTime;
	}
	
	// book list ---------------------------------
	private void _InitStateListIn()
	{
        // Loads a fresh list prefab each time, because leaving the list or detail view deletes the
        // page object.
        LoadPageObject(LIST_OBJECT_NAME);
        
		LoadBgObject(BG_NAME);
		
		m_TopTrans = m_PageObject.transform.FindChild("page_top");
		
		// create object
		GameObject card = m_PageObject.transform.FindChild("page_top/scroll_panel/scroll_grid/card_0000").gameObject;
		// Clones card_0000 47 times into the same grid, giving slots card_0000 through card_0047.
		// Slot names match the "card_" + D4 lookups used elsewhere.
		for(int i=1;i<CARD_NUM_PER_PAGE;i++){
			string cardName = "card_" +  i.ToString("0000");
			GameLoader.Instance().LoadObject(card, card.transform.parent, cardName);
		}
		
		// Fills the slots before the intro animation starts, so the first frame already shows the
		// current page.
		_SetCard(m_CurrentPage);
		
		string pageNumText = m_CurrentPage + "/" + m_MaxPage;
		MenuUtility.SetText("page_table/page_num", pageNumText, m_PageObject);
		
		MenuUtility.SetText("title/title_label", TextData.GetTextByID(LIST_TITLE), m_PageObject);
		MenuUtility.SetFooterText(FOOTER_TEXT_LIST);
		
		PlayAnimation(IN_ANIM_NAME);
	}

	private void _ExitStateListIn()
	{

	}

	private void _UpdateStateListIn()
	{
		// The intro animation plays on the page object itself; when it stops, the list becomes
		// interactive.
		if( m_PageObject.animation.isPlaying == false ) {
			_ChangeState(EBookPageState.eSTATE_LIST_LOOP);
		}
		else{
			if(m_SelectedID != -1){
				// Row of the selected card within its page, at four cards per row. For example, ID
				// 61 on page 2 gives (61-48-1)/4 = 3, so the offset is 3*123 = 369.
				int dropCount = (m_SelectedID-CARD_NUM_PER_PAGE*(m_CurrentPage-1) - 1)/4;
				// Rows past the ninth scroll no further than row 8.
				dropCount = Mathf.Min(dropCount, 8);
				
				float posY = dropCount * DISTANCE_PER_LINE;
				Vector3 pos = new Vector3(0f, posY, 0f);
				m_PageObject.transform.FindChild("page_top/scroll_panel").GetComponent<ScrollPanelCollider>().SetColliderPos(pos);
				// Cleared so the scroll position is set only once per intro.
				m_SelectedID = -1;
			}
		}
	}

	private void _InitStateListLoop()
	{
	
	}

	private void _ExitStateListLoop()
	{
	
	}

	/// <summary>
	/// Polls the buttons each frame, and only one input is handled per frame: back first, then
	/// prev, then next, then the card slots.
	/// </summary>
	private void _UpdateStateListLoop()
	{
		CommonButton backButton = m_PageObject.transform.FindChild("back_btn").GetComponent<CommonButton> (); ;
		CommonButton prevButton = m_PageObject.transform.FindChild("prev_btn").GetComponent<CommonButton>(); ;
		CommonButton nextButton = m_PageObject.transform.FindChild("next_btn").GetComponent<CommonButton>(); ;
		
		if(backButton.isTap || Utility.PushBackButton()){
			backButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel");
			// Hands control to MenuManager; this page's own state is not changed here.
			MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_MYPAGE);
		}
		else if(prevButton.isTap){
			prevButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide");
			// Wraps around. With 3 pages, prev on page 1 goes to page 3, and next on page 3 goes
			// to page 1.
			if(m_CurrentPage > 1){
				m_CurrentPage --;
			}	
			else{
				m_CurrentPage = m_MaxPage;
			}
			string pageNumText = m_CurrentPage + "/" + m_MaxPage;
			MenuUtility.SetText("page_table/page_num", pageNumText, m_PageObject);
			
			m_SelectedID = -1;
			m_IsGoNextPage = false;
			// Returns to LIST_LOOP after the flip; the flip's middle state sees this and calls
			// _SetCard for the new page.
			m_NextState = m_State;
			_ChangeState(EBookPageState.eSTATE_CHANGE_PAGE_IN);
		}
		else if(nextButton.isTap){
			nextButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide");
			if(m_CurrentPage < m_MaxPage){
				m_CurrentPage ++;
			}	
			else{
				m_CurrentPage = 1;
			}
			string pageNumText = m_CurrentPage + "/" + m_MaxPage;
			MenuUtility.SetText("page_table/page_num", pageNumText, m_PageObject);
			
			m_SelectedID = -1;
			m_IsGoNextPage = true;
			m_NextState = m_State;
			_ChangeState(EBookPageState.eSTATE_CHANGE_PAGE_IN);
		}
		else{
			// Scans all 48 slots and handles only the first tapped one.
			for(int i=0; i<CARD_NUM_PER_PAGE; i++){
				CommonButton cardButton = m_PageObject.transform.FindChild("page_top/scroll_panel/scroll_grid/card_" + i.ToString("D4")).GetComponent<CommonButton>(); ;
				if(cardButton.isTap){
					cardButton.ResetTap();
					
					// Slot i on page p maps to ID i + (p-1)*48 + 1; for example, slot 5 on page 2
					// is ID 54.
					m_SelectedID = i+(m_CurrentPage-1)*CARD_NUM_PER_PAGE + 1;
					
					// Relies on the order of EGetType: any type at or above FOUND opens the detail
					// view; lower types only play the cancel sound.
					if(m_BookData.GetBookParamByBookID(m_SelectedID).getType >= BookData.EGetType.eTYPE_FOUND){
						SoundCommon.PlaySound("sound_sys_decide");
						m_NextState = EBookPageState.eSTATE_DETAIL_IN;
						_ChangeState(EBookPageState.eSTATE_LIST_OUT);
					}
					else{
						SoundCommon.PlaySound("sound_sys_cancel");
					}
					return;
				}
			}
		}
	}

	/// <summary>
	/// The out animation plays on the page object; the update waits for it to stop and then enters
	/// m_NextState.
	/// </summary>
	private void _InitStateListOut()
	{
		PlayAnimation(OUT_ANIM_NAME);
	}

	private void _ExitStateListOut()
	{
		// Deletion happens on exit, so it runs whatever the next state is, including NONE.
		DeletePageObject();
	}

	private void _UpdateStateListOut()
	{
		if( m_PageObject.animation.isPlaying == false ) {
			_ChangeState(m_NextState);
		}
	}
	
	// detail------------------
	private void _InitStateDetailIn()
	{
	    // Loads the detail prefab and shows m_SelectedID, which the list loop set before fading
	    // out.
	    LoadPageObject(DETAIL_OBJECT_NAME);
        
		LoadBgObject(BG_NAME);
		
		m_TopTrans = m_PageObject.transform.FindChild("page_top");
		
		_ShowDetail(m_SelectedID);
		
		MenuUtility.SetText("title/title_label", TextData.GetTextByID(DETAIL_TITLE), m_PageObject);
		MenuUtility.SetFooterText(FOOTER_TEXT_DETAIL);
		
		PlayAnimation(IN_ANIM_NAME);
	}

	private void _ExitStateDetailIn()
	{

	}

	private void _UpdateStateDetailIn()
	{
		if( m_PageObject.animation.isPlaying == false ) {
			_ChangeState(EBookPageState.eSTATE_DETAIL_LOOP);
		}
	}

	private void _InitStateDetailLoop()
	{

	}

	private void _ExitStateDetailLoop()
	{

	}

	private void _UpdateStateDetailLoop()
	{
		CommonButton backButton = m_PageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
		CommonButton leftButton = m_PageObject.transform.FindChild("left_btn").GetComponent<CommonButton>();
		CommonButton rightButton = m_PageObject.transform.FindChild("right_btn").GetComponent<CommonButton>();
		
		if(backButton.isTap || Utility.PushBackButton()){
			SoundCommon.PlaySound("sound_sys_cancel");
			backButton.ResetTap();
			// Reopens the list on the page that holds the card. For example, ID 54 gives
			// (54-1)/48+1 = 2, and since m_SelectedID stays set, the list intro scrolls to its
			// row.
			m_CurrentPage = (m_SelectedID - 1) / CARD_NUM_PER_PAGE + 1;
			m_NextState = EBookPageState.eSTATE_LIST_IN;
			_ChangeState(EBookPageState.eSTATE_DETAIL_OUT);
		}
		else if(leftButton.isTap){
			leftButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide");
			m_IsGoNextPage = false;
			// BookData decides which ID comes before or after; the result is shown by the flip's
			// middle state.
			m_SelectedID = m_BookData.GetPrevEnableID(m_SelectedID);
			
			// Returns to DETAIL_LOOP after the flip, which makes the middle state call
			// _ShowDetail.
			m_NextState = m_State;
			_ChangeState(EBookPageState.eSTATE_CHANGE_PAGE_IN);
		}
		else if(rightButton.isTap){
			rightButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide");
			m_IsGoNextPage = true;
			m_SelectedID = m_BookData.GetNextEnableID(m_SelectedID);
			
			m_NextState = m_State;
			_ChangeState(EBookPageState.eSTATE_CHANGE_PAGE_IN);
		}
	}

	private void _InitStateDetailOut()
	{
		PlayAnimation(OUT_ANIM_NAME);
	}

	private void _ExitStateDetailOut()
	{
		DeletePageObject();
	}

	private void _UpdateStateDetailOut()
	{
		if( m_PageObject.animation.isPlaying == false ) {
			_ChangeState(m_NextState);
		}
	}
	
	// ページめくり----------------
	private void _InitStateChangePageIn()
	{
		// Going forward slides the current content to the left; the matching in-animation later
		// comes from the right.
		if(m_IsGoNextPage){
			m_TopTrans.gameObject.animation.Play(TO_LEFT_ANIM_NAME);
		}
		else{
			m_TopTrans.gameObject.animation.Play(TO_RIGHT_ANIM_NAME);
		}
	}

	private void _ExitStateChangePageIn()
	{

	}

	private void _UpdateStateChangePageIn()
	{
		// Waits on page_top's animation, not on the page object's.
		if( m_TopTrans.gameObject.animation.isPlaying == false ) {
			_ChangeState(EBookPageState.eSTATE_CHANGE_PAGE_LOOP);
		}
	}

	private void _InitStateChangePageLoop()
	{
		
	}

	private void _ExitStateChangePageLoop()
	{

	}

	/// <summary>
	/// Lasts a single frame: it swaps the content while page_top is out of view, then starts the
	/// slide back in. Other destinations refresh nothing.
	/// </summary>
	private void _UpdateStateChangePageLoop()
	{
		switch(m_NextState){
		case EBookPageState.eSTATE_LIST_LOOP:
			_SetCard(m_CurrentPage);
			break;

		case EBookPageState.eSTATE_DETAIL_LOOP:
			_ShowDetail(m_SelectedID);
			break;
		}

		_ChangeState(EBookPageState.eSTATE_CHANGE_PAGE_OUT);
	}
	
	private void _InitStateChangePageOut()
	{
		if(m_IsGoNextPage){
			m_TopTrans.gameObject.animation.Play(FROM_RIGHT_ANIM_NAME);
		}
		else{
			m_TopTrans.gameObject.animation.Play(FROM_LEFT_ANIM_NAME);
		}
	}

	private void _ExitStateChangePageOut()
	{
		// _ChangeState(m_NextState) evaluates its argument before calling this exit, so clearing
		// the field here does not change the transition already in progress.
		m_NextState = EBookPageState.eSTATE_NONE;
	}

	private void _UpdateStateChangePageOut()
	{
		if( m_TopTrans.gameObject.animation.isPlaying == false ) {
			_ChangeState(m_NextState);
		}
	}
	
	// WebAccess----------------
	private void _InitStateNetworkWait()
	{
		// Sent once on entry; the update then polls AppNetworkManager for the result.
		AppNetworkManager.Instance().RequestXmlCardGuideList();
	}
	
	private void _ExitStateNetworkWait()
	{
		
	}
	
	private void _UpdateStateNetworkWait()
	{
		// Ignores results for other call types. ResetValue runs before the state change, so a
		// stale OK or NG flag is not read again.
		if(AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_CARD_GUIDE_LIST)){
			if(AppNetworkManager.Instance().nextSequenceOK){
				AppNetworkManager.Instance().ResetValue();
				_ChangeState(m_NextState);
			}
			else if(AppNetworkManager.Instance().nextSequenceNG){
				AppNetworkManager.Instance().ResetValue();
				_ChangeState(EBookPageState.eSTATE_NETWORK_ERROR);
			}
		}
	}
	
	
	// error -------------------
	private void _InitStateNetworkError()
	{
		
	}
	
	private void _ExitStateNetworkError()
	{
		
	}
	
	private void _UpdateStateNetworkError()
	{
		// Runs on every frame while this state is active; the page itself never leaves this state.
		MenuManager.Instance().RequestNextState(MenuManager.Instance().oldState);
	}
	
	/// <summary>
	/// Ceiling division. For example, 100 IDs give 100/48 = 2.083 &gt; 2, so 3 pages; 96 gives
	/// exactly 2; 0 gives 0.
	/// </summary>
	private int _GetMaxPageNum(int length)
	{
		float num = length/(float)CARD_NUM_PER_PAGE;
		int ret = length/CARD_NUM_PER_PAGE;
		if(num > ret){
			ret++;
		}
		
		return ret;
	}
	
	private void _SetCard(int pageNum)
	{
		// Each page has its own list image, named with a two-digit page number; page 3 loads
		// "ui_me_book_03".
		UISprite texture = m_PageObject.transform.FindChild("page_top/scroll_panel/card_list_images/card_list_image1").GetComponent<UISprite>();
		Texture cardImage = LoadAssetBundle.Load("UI/texture/menu/book/ui_me_book_" + pageNum.ToString("D2")) as Texture;
		texture.mainTexture = cardImage;
		
		// Turning page_top off and on re-runs OnDisable/OnEnable on the components beneath it, so
		// they refresh for the new content.
		m_TopTrans.gameObject.SetActive(false);
		m_TopTrans.gameObject.SetActive(true);
		
		BookData.BookParam[] bookParams = new BookData.BookParam[CARD_NUM_PER_PAGE];
		for(int i=0;i<bookParams.Length;i++){
			// Same ID formula as the tap handler, so slot i always matches what a tap on it opens.
			int bookId = i + (pageNum-1)*CARD_NUM_PER_PAGE + 1;
			bookParams[i] = m_BookData.GetBookParamByBookID(bookId);
		}
		
		Transform cardParent = m_PageObject.transform.FindChild("page_top/scroll_panel/scroll_grid");
		for(int i=0;i<bookParams.Length;i++){
			Transform card = cardParent.FindChild("card_" + i.ToString("D4"));
			card.gameObject.SetActive(false);
			card.gameObject.SetActive(true);
			
			// The question mark hides once the card is at least found.
			if(bookParams[i].getType >= BookData.EGetType.eTYPE_FOUND){
				Transform question = cardParent.FindChild("card_" + i.ToString("D4") + "/question");
				question.gameObject.SetActive(false);
			}
			else{
				Transform question = cardParent.FindChild("card_" + i.ToString("D4") + "/question");
				question.gameObject.SetActive(true);
			}
			
			// The gray overlay hides once the card is at least obtained.
			if(bookParams[i].getType >= BookData.EGetType.eTYPE_GET){
				Transform gray = cardParent.FindChild("card_" + i.ToString("D4") + "/gray");
				gray.gameObject.SetActive(false);
			}
			else{
				Transform gray = cardParent.FindChild("card_" + i.ToString("D4") + "/gray");
				gray.gameObject.SetActive(true);
			}
			
			// The crown shows only at LEVEL_MAX or above.
			if(bookParams[i].getType < BookData.EGetType.eTYPE_LEVEL_MAX){
				Transform crown = cardParent.FindChild("card_" + i.ToString("D4") + "/crown");
				crown.gameObject.SetActive(false);
			}
			else{
				Transform crown = cardParent.FindChild("card_" + i.ToString("D4") + "/crown");
				crown.gameObject.SetActive(true);
			}

			// The "new" mark shows only for cards past NOT_FOUND whose isNew is still 0;
			// _ShowDetail sets isNew to 1, which hides the mark on later refreshes.
			if(bookParams[i].getType <= BookData.EGetType.eTYPE_NOT_FOUND || bookParams[i].isNew > 0){
				Transform newFlag = cardParent.FindChild("card_" + i.ToString("D4") + "/new");
				newFlag.gameObject.SetActive(false);
			}
			else{
				Transform newFlag = cardParent.FindChild("card_" + i.ToString("D4") + "/new");
				newFlag.gameObject.SetActive(true);	
			}
		}
		
		// Resets the scroll panel after the refresh.
		m_PageObject.transform.FindChild("page_top/scroll_panel").GetComponent<ScrollPanelCollider>().Reset();
	}
		
	/// <summary>
	/// The detail page object is reused across left/right moves, so every text field is overwritten
	/// here, including skills a card does not have.
	/// </summary>
	private void _ShowDetail(int bookId)
	{
		m_TopTrans.gameObject.SetActive(false);
		m_TopTrans.gameObject.SetActive(true);
				
		// Falls back to a default card when no entry in the player's card list matches bookId.
		DatabaseCard dbcard = new DatabaseCard();
		DatabaseCard[] cards = DataManager.Instance().playerData.databaseCardAll;
		for(int i=0;i<cards.Length;i++){
			if(cards[i].bookId == bookId){
				dbcard = cards[i];
				break;
			}
		}
		
		for(int i=0;i<m_BookData.bookParam.Length;i++){
			if(m_BookData.bookParam[i].bookId == bookId){
				// Marks the entry as seen, so the list stops showing its "new" mark.
				m_BookData.bookParam[i].isNew = 1;
				break;
			}
		}

		CardData card = new CardData();
		card.SetCardData(dbcard.cardId, -1, 1);
		
		MenuUtility.SetText("scroll_panel/name_table/name_text", card.databaseCard.cardName, null);
		MenuUtility.SetText("scroll_panel/main_table/serif_text", card.databaseCard.text, null);
		MenuUtility.SetText("scroll_panel/status_table/cost_text", card.databaseCard.cost.ToString("D"), null);
		MenuUtility.SetText("scroll_panel/status_table/hp_text", card.hp.ToString("D"), null);
		MenuUtility.SetText("scroll_panel/status_table/atk_text", card.attack.ToString("D"), null);
		MenuUtility.SetText("scroll_panel/status_table/id_text", bookId.ToString("D4"), null);
		DatabaseActiveSkill actsk = card.GetActiveSkill();
		// Clears the labels when the card has no skill, so the previous card's skill text does not
		// remain.
		if(actsk != null)
		{
			MenuUtility.SetText("scroll_panel/status_table/active_name", actsk.skillName, null);
			MenuUtility.SetText("scroll_panel/status_table/active_text", actsk.detail, null);
		}
		else
		{
			MenuUtility.SetText("scroll_panel/status_table/active_name", string.Empty, null);
			MenuUtility.SetText("scroll_panel/status_table/active_text", string.Empty, null);
		}
		DatabasePassiveSkill pasvsk = card.GetPassiveSkill();
		if(pasvsk != null)
		{
			MenuUtility.SetText("scroll_panel/status_table/passive_name", pasvsk.skillName, null);
			MenuUtility.SetText("scroll_panel/status_table/passive_text", pasvsk.detail, null);
		}
		else
		{
			MenuUtility.SetText("scroll_panel/status_table/passive_name", string.Empty, null);
			MenuUtility.SetText("scroll_panel/status_table/passive_text", string.Empty, null);
		}
		MenuUtility.SetText("scroll_panel/status_table/attribute_text", card.GetAttributeString(), null);
		MenuUtility.SetText("scroll_panel/status_table/type_text", card.GetTypeString(), null);

        // Found by a global path search, not under m_PageObject.
        GameObject parent = GameObject.Find("scroll_panel/card_data").gameObject;
        card.SetLargeCardImage(parent);

        BookData.BookParam bookParam = m_BookData.GetBookParamByBookID(bookId);
        TweenColorObneren tweenColor = parent.transform.FindChild("card_image").GetComponent<TweenColorObneren>();
        // Only exactly FOUND gets a solid black tint and the replacement flavor text; higher types
        // show the normal white tint. Since from equals to, the color is fixed rather than
        // animated.
        if(bookParam.getType == BookData.EGetType.eTYPE_FOUND)
        {
            tweenColor.from = new Color(0.0f, 0.0f, 0.0f, 1.0f);
            tweenColor.to = new Color(0.0f, 0.0f, 0.0f, 1.0f);
            tweenColor.Play(true);
            MenuUtility.SetText("scroll_panel/main_table/serif_text", TextData.GetTextByID(NOT_GET_CARD_FLAVOR), null);
        }
        else
        {
            tweenColor.from = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            tweenColor.to = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            tweenColor.Play(true);
        }
		
		UIScrollBar scrollBar = m_PageObject.transform.FindChild("page_top/scroll_bar").GetComponent<UIScrollBar>();	
		// Scrolls each newly shown card back to the top.
		scrollBar.scrollValue = 0f;
	}
	
	/// <summary>
	/// In the list, it only resets the scroll. In the detail view, it returns to page 1 of the list
	/// through the detail out animation. Other states are ignored.
	/// </summary>
	public void GoBookTop()
	{
		switch(m_State){
		case EBookPageState.eSTATE_LIST_LOOP:
			m_PageObject.transform.FindChild("page_top/scroll_panel").GetComponent<ScrollPanelCollider>().Reset();
			break;
		case EBookPageState.eSTATE_DETAIL_LOOP:
			m_CurrentPage = 1;
			
			m_NextState = EBookPageState.eSTATE_LIST_IN;
			_ChangeState(EBookPageState.eSTATE_DETAIL_OUT);	
			break;
		}
	}
}
