/*
 * Runs the menu scene as one state machine in which each EMenuState value is tied to a page
 * object: the page's PlayIn runs when its state is entered and its Update runs every frame. Awake
 * builds the UI frame, the header and every page except the login bonus page. Start then picks the
 * first state from the tutorial, from a return target stored in DataManager, or from the 24-hour
 * login bonus check. Other code asks for a move through RequestNextState, which only records the
 * target. Each frame, _WatchState plays out the current page, waits for its objects to be
 * destroyed, and only then calls _ChangeState. The login bonus page is put in front of a target
 * whenever _CheckTimeLoginBonus reports the bonus is due, and it receives the postponed target as
 * its PlayIn argument.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {

	/// <summary>
	/// Name of the scene object that Instance() looks up with GameObject.Find, so the object
	/// carrying this component must have exactly this name.
	/// </summary>
	public const string OBJECT_NAME = "menu_manager";
	/// <summary>
	/// Used twice: as the name searched for an already playing BGM object and as the sound name
	/// passed to SoundCommon.PlaySound when none is found.
	/// </summary>
	private const string MENU_BGM_NAME = "sound_bgm_menu";

	//--------------------------------------------------------------------------------
	/*!
	 @brief 状態列挙
	*/
	//--------------------------------------------------------------------------------
	public enum EMenuState
	{
		/// <summary>
		/// NONE is -1, so CHECK_CARD_INIT is 0 and each later value counts up from there; this
		/// matters because the login bonus page receives a state cast to int.
		/// </summary>
		eSTATE_NONE = -1,
		
		eSTATE_CHECK_CARD_INIT,
		eSTATE_CHECK_CARD_LOOP,
		
		eSTATE_BACK_TO_MENU,
		eSTATE_MYPAGE,
		eSTATE_QUEST,
		eSTATE_DECK_TOP,
		eSTATE_DECK_EDIT,
		eSTATE_DECK_BUILDUP,
		eSTATE_DECK_EVOLUTION,
		eSTATE_DECK_SELL,
		eSTATE_DECK_HAVING,
		eSTATE_SHOP,
		eSTATE_GACHA,
		eSTATE_FRIEND,
		eSTATE_INFO,
		eSTATE_ITEM,
		eSTATE_BOOK,
		eSTATE_HELP,
		eSTATE_SUPPORT,
		eSTATE_OPTION,
		eSTATE_CREDIT,
		eSTATE_RANKING,
		eSTATE_DIALY,
		eSTATE_EVENT_QUEST,
		eSTATE_VIP,
		eSTATE_REWARD,
		eSTATE_OUT,
		
		/// <summary>
		/// Count of the real states after NONE; it gets no case in any dispatch switch.
		/// </summary>
		eMENU_STATE_NUM,
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief 背景音楽
	 */
	//--------------------------------------------------------------------------------
	GameObject m_MenuBgm = null;						/// 背景音楽設定用

	
	//--------------------------------------------------------------------------------
	/*!
	 @brief 状態管理
	*/
	//--------------------------------------------------------------------------------
	EMenuState m_OldState = EMenuState.eSTATE_NONE;
	/// <summary>
	/// Current state; the three dispatch switches and _WatchState all select on it.
	/// </summary>
	EMenuState m_State = EMenuState.eSTATE_NONE;
	/// <summary>
	/// Pending target. _WatchState acts on it only when it is a page state, and it goes back to
	/// NONE once the move is done or once the login bonus page has taken it over.
	/// </summary>
	EMenuState m_NextState = EMenuState.eSTATE_NONE;
	/// <summary>
	/// Seconds spent in the current state; _InitState sets it to zero and _UpdateState adds each
	/// frame's deltaTime after running the state's update.
	/// </summary>
	float m_Time = 0.0f;
	/// <summary>
	/// Set to true by RequestNextState and cleared at the end of every _ChangeState, so it stays
	/// true while a requested page is playing out.
	/// </summary>
	bool m_ChangeNow = false;
	/// <summary>
	/// While true, RequestNextState ignores requests. This file only ever sets it to true (on
	/// entering the login bonus state); the usingDialy setter is the only shown way to clear it.
	/// </summary>
	bool m_UsingDialy = false;

	/// <summary>
	/// Sub-page index given to the entered page's PlayIn; it comes from RequestNextState or from
	/// DataManager when returning from another scene.
	/// </summary>
	int m_PageStateIndex = 0;

	//--------------------------------------------------------------------------------
	/*!
	 @brief UIフレーム
	 */
	//--------------------------------------------------------------------------------
	Transform m_UIPanel = null;

	//--------------------------------------------------------------------------------
	/*!
	 @brief ヘッダー(フッター込み)
	*/
	//--------------------------------------------------------------------------------
	MenuHeader m_Header = null;

	//--------------------------------------------------------------------------------
	/*!
	 @brief ページ管理
	*/
	//--------------------------------------------------------------------------------
	MenuPageMypage m_MyPage = null;
	/// <summary>
	/// Page objects are plain classes built in Awake and driven entirely by this manager;
	/// m_DialyPage is the exception and is only created on entering the login bonus state.
	/// </summary>
	MenuPageQuest m_QuestPage = null;
	MenuPageDeckTop m_DeckTopPage = null;
	MenuPageDeckEdit m_DeckEditPage = null;
	MenuPageDeckBuildup m_DeckBuildupPage = null;
	MenuPageDeckEvolution m_DeckEvolutionPage = null;
	MenuPageDeckSell m_DeckSellPage = null;
	MenuPageDeckHaving m_DeckHavingPage = null;
	MenuPageShop m_ShopPage = null;
	MenuPageGacha m_GachaPage = null;
	MenuPageFriend m_FriendPage = null;
	MenuPageMenu m_MenuPage = null;
	MenuPageInfo m_InfoPage = null;
	MenuPageItem m_ItemPage = null;
	MenuPageBook m_BookPage = null;
	MenuPageHelp m_HelpPage = null;
	MenuPageSupport m_SupportPage = null;
	MenuPageOption m_OptionPage = null;
	MenuPageCredit m_CreditPage = null;
	MenuPageRanking m_RankingPage = null;
	MenuPageDialy m_DialyPage = null;
	MenuPageEventQuest m_EventQuestPage = null;
	MenuPageVIPDetail m_VIPPage = null;
	MenuPageReward m_RewardsPage = null;
	#region Menu page getter

	//--------------------------------------------------------------------------------
	/*!
	 @brief メニューページのゲッター群
	*/
	//--------------------------------------------------------------------------------
	public GameObject menuBgm { get { return m_MenuBgm; } }
	public Transform uiPanel { get { return m_UIPanel; } }
	public EMenuState oldState { get { return m_OldState; } }
	public EMenuState state { get { return m_State; } }
	/// <summary>
	/// Writable so a page can set a target directly. Unlike RequestNextState, this setter skips the
	/// m_UsingDialy guard and leaves m_OldState unchanged.
	/// </summary>
	public EMenuState nextState { get { return m_NextState; } set { m_NextState = value; } }
	public float stateTime { get { return m_Time; } }
	public bool changeNow { get { return m_ChangeNow; } set { m_ChangeNow = value; } }
	public bool usingDialy { get { return m_UsingDialy; } set { m_UsingDialy = value; } }
	public MenuHeader		header			{ get { return m_Header; } }
	public MenuPageReward    rewardsPage     { get { return m_RewardsPage; } }
	public MenuPageMypage    myPage			{ get { return m_MyPage; } }
	public MenuPageQuest     questPage		{ get { return m_QuestPage; } }
	public MenuPageDeckTop   deckTopPage	{ get { return m_DeckTopPage; } }
	public MenuPageDeckEdit  deckEditPage	{ get { return m_DeckEditPage; } }
	public MenuPageDeckBuildup deckBuildupPage { get { return m_DeckBuildupPage; } }
	public MenuPageDeckEvolution deckEvolutionPage { get { return m_DeckEvolutionPage; } }
	public MenuPageDeckSell deckSellPage { get { return m_DeckSellPage; } }
	public MenuPageDeckHaving deckHavingPage { get { return m_DeckHavingPage; } }
	public MenuPageShop      shopPage		{ get { return m_ShopPage; } }
	public MenuPageGacha     gachaPage		{ get { return m_GachaPage; } }
	public MenuPageFriend    friendPage		{ get { return m_FriendPage; } }
	public MenuPageMenu      menuPage		{ get { return m_MenuPage; } }
	public MenuPageInfo      infoPage		{ get { return m_InfoPage; } }
	public MenuPageItem      itemPage		{ get { return m_ItemPage; } }
	public MenuPageBook      bookPage		{ get { return m_BookPage; } }
	public MenuPageHelp      helpPage		{ get { return m_HelpPage; } }
	public MenuPageSupport   supportPage	{ get { return m_SupportPage; } }
	public MenuPageOption    optionPage		{ get { return m_OptionPage; } }
	public MenuPageCredit    creditPage		{ get { return m_CreditPage; } }
	public MenuPageVIPDetail    vipPage		{ get { return m_VIPPage; } }
	public MenuPageRanking   rankingPage	{ get { return m_RankingPage; } }
	public MenuPageDialy	 dialyPage		{ get { return m_DialyPage; } }
	public MenuPageEventQuest    eventQuestPage		{ get { return m_EventQuestPage; } }
	/// <summary>
	/// Settable so a page can choose which sub-page the next PlayIn receives; the value is read
	/// when the next state's init runs.
	/// </summary>
	public int pageStateIndex { get { return m_PageStateIndex; } set { m_PageStateIndex = value; } }

	#endregion


	//--------------------------------------------------------------------------------
	/*!
	 @brief チュートリアル制御クラス
	 */
	//--------------------------------------------------------------------------------
	MenuTutorial m_MenuTutorial;					/// チュートリアル制御クラス
	/// <summary>
	/// Null when no tutorial is active or after DestroyMenuTutorial; callers must check for null.
	/// </summary>
	public	MenuTutorial	menuTutorial { get { return m_MenuTutorial; } }

	//--------------------------------------------------------------------------------
	/*!
	 @brief そのた
	*/
	//--------------------------------------------------------------------------------
	GameObject m_QuestSignFinger = null;
	//--------------------------------------------------------------------------------
	/*!
	 @brief インスタンスの取得
	*/
	//--------------------------------------------------------------------------------
	static MenuManager m_Instance = null;
	/// <summary>
	/// Caches the component found on the object named OBJECT_NAME. It keeps returning null, and
	/// keeps searching on each call, until such an object exists.
	/// </summary>
	public static MenuManager Instance()
	{
		if(m_Instance == null)
		{
			GameObject go = GameObject.Find(OBJECT_NAME);
			if(go != null)	m_Instance = go.GetComponent<MenuManager>();
		}
		return m_Instance;
	}


	//--------------------------------------------------------------------------------
	/*!
	 @brief 初期化
	 */
	//--------------------------------------------------------------------------------
	// Use this for initialization
	void Awake ()
	{
		// Runs before Instance() and the DataManager and GameLoader calls below, which rely on the
		// resident objects being present.
		ResidentObject.Create();
		// Called for its side effect of filling the static cache early, so other scripts calling
		// Instance() later skip the search.
		Instance();

		LoadAssetBundle.PreLoadAssetsForMenu();	// アセットの事前読み込み

		// Every state field is reset here, so Start always begins from NONE and the first
		// _ChangeState exits no page.
		m_OldState = EMenuState.eSTATE_NONE;
		m_State = EMenuState.eSTATE_NONE;
		m_NextState = EMenuState.eSTATE_NONE;
		m_PageStateIndex = 0;
		m_Time = 0.0f;

		m_ChangeNow = false;
		m_UsingDialy = false;
		
		// UIの親となるフレームを取得
		m_UIPanel = GameObject.Find("menu_UI Root (2D)").transform.GetChild(0).GetChild(0).GetChild(0);


		// ヘッダーとフッターのセットアップ
		GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/headerfooter", m_UIPanel, null);
		// Built after the headerfooter prefab is loaded under m_UIPanel, and initialised in Start
		// once the scene's objects all exist.
		m_Header = new MenuHeader();

		// 各ページのクラスを生成
		m_MyPage = new MenuPageMypage();
		m_QuestPage = new MenuPageQuest();
		m_DeckTopPage = new MenuPageDeckTop();
		m_DeckEditPage = new MenuPageDeckEdit();
		m_DeckBuildupPage = new MenuPageDeckBuildup();
		m_DeckEvolutionPage = new MenuPageDeckEvolution();
		m_DeckSellPage = new MenuPageDeckSell();
		m_DeckHavingPage = new MenuPageDeckHaving();
		m_ShopPage = new MenuPageShop();
		m_GachaPage = new MenuPageGacha();
		m_FriendPage = new MenuPageFriend();
		m_MenuPage = new MenuPageMenu();
		m_InfoPage = new MenuPageInfo();
		m_ItemPage = new MenuPageItem();
		m_BookPage = new MenuPageBook();
		m_HelpPage = new MenuPageHelp();
		m_SupportPage = new MenuPageSupport();
		m_OptionPage = new MenuPageOption();
		m_CreditPage = new MenuPageCredit();
		m_VIPPage = new MenuPageVIPDetail();
		m_RankingPage = new MenuPageRanking();
		// Left null here; _InitStateDialyPage creates a new instance every time the login bonus
		// state is entered.
		m_DialyPage = null;
		m_EventQuestPage = new MenuPageEventQuest();
		m_RewardsPage = new MenuPageReward();

		// The finger hint is loaded hidden. _UpdateQuestFinger decides its visibility on every
		// frame after this.
		m_QuestSignFinger = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/tutorial/quest_btn_sigh", m_UIPanel, null);
		m_QuestSignFinger.SetActive(false);

		// チュートリアル中ならチュートリアル制御クラスを生成
		if(DataManager.Instance().tutorialManager != null)
		{
			// The tutorial controller exists only if DataManager already holds a tutorialManager
			// when the scene wakes; Start and Update both branch on that null check.
			m_MenuTutorial = new MenuTutorial();
		}
	}

	// Use this for initialization
	void Start () 
	{
		// 残留BGMの取得
		m_MenuBgm = GameObject.Find(MENU_BGM_NAME);
		if(m_MenuBgm == null)			m_MenuBgm = SoundCommon.PlaySound(MENU_BGM_NAME, false);		// BGMがなければ自分でロード
		m_MenuBgm.GetComponent<SoundBase>().isSceneChangeDestroy = false;	// シーン遷移してもMenuシーンだけは消えないように
		
		// ヘッダのボタンを有効化
		m_Header.Init();
		
		// トップメニューページのセットアップ
		m_MenuPage.Init();

		// アドネットワーク
		Advertise.PlaySetGUID(DataManager.Instance().playerData.userId.ToString());

		// フェードイン
		Fade.FadeIn(0.5f);

		// Exactly one of four starts runs. With a tutorial, no state change happens here and
		// m_State stays NONE until the tutorial requests one.
		if(m_MenuTutorial != null)
		{
			// The PARTNER, MENU_QUEST and INVITE tutorial steps lead into the quest flow; every
			// other step starts the gacha flow.
			if(DataManager.Instance().tutorialManager.state == TutorialManager.ETutorialState.eSTATE_PARTNER	||
			   DataManager.Instance().tutorialManager.state == TutorialManager.ETutorialState.eSTATE_MENU_QUEST ||
			   DataManager.Instance().tutorialManager.state == TutorialManager.ETutorialState.eSTATE_INVITE	  )
			{
				m_MenuTutorial.StartQuest();
			}
			else
			{
				m_MenuTutorial.StartGacha();
			}
		}
		else if( DataManager.Instance() != null && DataManager.Instance().nextState != EMenuState.eSTATE_NONE)
		{
			// バトルから戻ってきたときは演出無視でそのページに移動したいので最初に分岐
			_ChangeState(EMenuState.eSTATE_BACK_TO_MENU);
		}
		else if( _CheckTimeLoginBonus() )
		{
		    // The target is stored before entering DIALY because _InitStateDialyPage passes
		    // m_NextState to the page as an int. For example, MYPAGE becomes 3, and m_NextState is
		    // then cleared.
		    m_NextState = EMenuState.eSTATE_MYPAGE;
			_ChangeState(EMenuState.eSTATE_DIALY);
		}
		else
		{
			// An ordinary start still goes through BACK_TO_MENU so the background is loaded.
			// Writing MYPAGE into DataManager gives that state its target.
			DataManager.Instance().nextState = EMenuState.eSTATE_MYPAGE;
			_ChangeState(EMenuState.eSTATE_BACK_TO_MENU);
		}
	}

	void OnDestroy()
	{
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief 更新
	 */
	//--------------------------------------------------------------------------------
	// Update is called once per frame
	void Update () 
	{
		// 各ページ、ヘッダーの更新
		m_Header.Update();
		// The top menu page is updated on every frame whatever the state, whereas each state's
		// page is updated only through _UpdateState.
		m_MenuPage.Update();

		// 自分の状態更新
		_UpdateState();
		// Runs after _UpdateState, so a transition a page requests during its update is acted on
		// in the same frame.
		_WatchState();

		// メニュー専用？
		_UpdateQuestFinger();

		// チュートリアル
		if(m_MenuTutorial != null)
		{
			m_MenuTutorial.Update();
		}
	}

	// API
	public void DestroyMenuTutorial()
	{
		// Only drops the reference: Update stops ticking the tutorial, and the state flow is
		// unchanged.
		m_MenuTutorial = null;
	}

	// 全体に対する遷移リクエストを行う
	public void RequestNextState(EMenuState nextState, int pageStateIndex=0)
	{
		// チュートリアルで、ログインボーナスが発生したときは遷移リクエスト始末
		if(m_UsingDialy)
		{
			// While the login bonus page is in use, every request is dropped and no fields change,
			// so the caller's request is lost rather than queued.
			return;
		}

		// 遷移リクエスト開始
		m_OldState = m_State;
		
		// The request is only recorded here; _WatchState carries out the move later after the
		// current page has played out.
		m_NextState = nextState;
		m_PageStateIndex = pageStateIndex;
		m_ChangeNow = true;
	}

	// 状態遷移(Debug用)
	public void ChangeState( EMenuState state )
	{
		// Switches at once without playing out the current page and without checking m_UsingDialy.
		_ChangeState(state);
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief ステート制御用
	*/
	//--------------------------------------------------------------------------------
	void _ChangeState(EMenuState state)
	{
		// Order matters: exit runs while m_State still holds the old state, and init runs against
		// the new one. An init may itself call _ChangeState, as CHECK_CARD_INIT does, in which
		// case this call's remaining steps run after the inner change.
		_ExitState();
		m_State = state;
		_InitState();

		// 可変するフッターボタンの値は、常に操作している
		if(m_State != EMenuState.eSTATE_MYPAGE)
		{
			// The MYPAGE badge shows the receive box count and is left untouched while MYPAGE is
			// being entered.
			m_Header.SetBallonNum(DataManager.Instance().playerData.recieveBoxNum, MenuHeader.EFooterButtonType.eTYPE_MYPAGE);
		}
		// Footer badges are refreshed on every state change, so counts that changed inside a page
		// appear on the next transition.
		PlayerData plData = DataManager.Instance().playerData;
		m_Header.SetBallonNum(plData.GetNewCardNum(), MenuHeader.EFooterButtonType.eTYPE_DECK);
		m_Header.SetBallonNum(plData.friendApplyNum, MenuHeader.EFooterButtonType.eTYPE_FRIEND);

		// When a login gacha is available, the gacha badge is forced to 1; otherwise it shows the
		// friend gacha count.
		if(plData.isAbleLoginGacha)
		{
			m_Header.SetBallonNum(1, MenuHeader.EFooterButtonType.eTYPE_GACHA);
		}
		else
		{
			m_Header.SetBallonNum(MenuPageGacha.GetFriendGachaNum(), MenuHeader.EFooterButtonType.eTYPE_GACHA);
		}
		// Cleared last, after nested changes have also finished, so changeNow is false once any
		// switch completes.
		m_ChangeNow = false;
	}
	void _InitState()
	{
		// Resetting the timer before dispatch means stateTime counts from the moment the new state
		// is entered.
		m_Time = 0.0f;
		switch(m_State)
		{
		case EMenuState.eSTATE_CHECK_CARD_INIT:		_InitStateCheckCardInit();	break;
		case EMenuState.eSTATE_CHECK_CARD_LOOP:		_InitStateCheckCardLoop();	break;
		case EMenuState.eSTATE_BACK_TO_MENU:		_InitStateBackToMenu();		break;
		case EMenuState.eSTATE_MYPAGE:				_InitStateMyPage();			break;
		case EMenuState.eSTATE_QUEST:				_InitStateQuestPage();		break;
		case EMenuState.eSTATE_DECK_TOP:			_InitStateDeckTopPage();	break;
		case EMenuState.eSTATE_DECK_EDIT:			_InitStateDeckEditPage();	break;
		case EMenuState.eSTATE_DECK_BUILDUP:		_InitStateDeckBuildupPage();break;
		case EMenuState.eSTATE_DECK_EVOLUTION:		_InitStateDeckEvolutionPage(); break;
		case EMenuState.eSTATE_DECK_SELL:			_InitStateDeckSellPage();break;
		case EMenuState.eSTATE_DECK_HAVING:			_InitStateDeckHavingPage();	break;
		case EMenuState.eSTATE_SHOP:				_InitStateShopPage();		break;
		case EMenuState.eSTATE_GACHA:				_InitStateGachaPage();		break;
		case EMenuState.eSTATE_FRIEND:				_InitStateFriendPage();		break;
		case EMenuState.eSTATE_INFO:				_InitStateInfoPage();		break;
		case EMenuState.eSTATE_ITEM:				_InitStateItemPage();		break;
		case EMenuState.eSTATE_BOOK:				_InitStateBookPage();		break;
		case EMenuState.eSTATE_HELP:				_InitStateHelpPage();		break;
		case EMenuState.eSTATE_SUPPORT:				_InitStateSupportPage();	break;
		case EMenuState.eSTATE_OPTION:				_InitStateOptionPage();		break;
		case EMenuState.eSTATE_CREDIT:				_InitStateCreditPage();		break;
		case EMenuState.eSTATE_VIP:					_InitStateVIPPage();		break;
		case EMenuState.eSTATE_REWARD:				_InitStateReWardPage();		break;
		case EMenuState.eSTATE_RANKING:				_InitStateRankingPage();	break;
		case EMenuState.eSTATE_DIALY:				_InitStateDialyPage();		break;
		case EMenuState.eSTATE_EVENT_QUEST:			_InitStateEventQuestPage(); break;
		}
	}
	
	/// <summary>
	/// States with no case here, such as NONE, run no exit code. REWARD dispatches to
	/// _ExitStateVIPPage.
	/// </summary>
	void _ExitState()
	{
		switch(m_State)
		{
		case EMenuState.eSTATE_CHECK_CARD_INIT:		_ExitStateCheckCardInit();	break;
		case EMenuState.eSTATE_CHECK_CARD_LOOP:		_ExitStateCheckCardLoop();	break;
		case EMenuState.eSTATE_BACK_TO_MENU:		_ExitStateBackToMenu();		break;
		case EMenuState.eSTATE_MYPAGE:				_ExitStateMyPage();			break;
		case EMenuState.eSTATE_QUEST:				_ExitStateQuestPage();		break;
		case EMenuState.eSTATE_DECK_TOP:			_ExitStateDeckTopPage();	break;
		case EMenuState.eSTATE_DECK_EDIT:			_ExitStateDeckEditPage();	break;
		case EMenuState.eSTATE_DECK_BUILDUP:		_ExitStateDeckBuildupPage(); break;
		case EMenuState.eSTATE_DECK_EVOLUTION:		_ExitStateDeckEvolutionPage(); break;
		case EMenuState.eSTATE_DECK_SELL:			_ExitStateDeckSellPage();	break;
		case EMenuState.eSTATE_DECK_HAVING:			_ExitStateDeckHavingPage();	break;
		case EMenuState.eSTATE_SHOP:				_ExitStateShopPage();		break;
		case EMenuState.eSTATE_GACHA:				_ExitStateGachaPage();		break;
		case EMenuState.eSTATE_FRIEND:				_ExitStateFriendPage();		break;
		case EMenuState.eSTATE_INFO:				_ExitStateInfoPage();		break;
		case EMenuState.eSTATE_ITEM:				_ExitStateItemPage();		break;
		case EMenuState.eSTATE_BOOK:				_ExitStateBookPage();		break;
		case EMenuState.eSTATE_HELP:				_ExitStateHelpPage();		break;
		case EMenuState.eSTATE_SUPPORT:				_ExitStateSupportPage();	break;
		case EMenuState.eSTATE_OPTION:				_ExitStateOptionPage();		break;
		case EMenuState.eSTATE_CREDIT:				_ExitStateCreditPage();		break;
		case EMenuState.eSTATE_VIP:					_ExitStateVIPPage();		break;
		case EMenuState.eSTATE_REWARD:				_ExitStateVIPPage();		break;
		case EMenuState.eSTATE_DIALY:				_ExitStateDialyPage();		break;
		case EMenuState.eSTATE_EVENT_QUEST:			_ExitStateEventQuestPage();	break;
		}
	}
	
	/// <summary>
	/// Only the current state's page gets its per-frame update through this switch; the other pages
	/// are not ticked.
	/// </summary>
	void _UpdateState()
	{
		switch(m_State)
		{
		case EMenuState.eSTATE_CHECK_CARD_INIT:		_UpdateStateCheckCardInit();	break;
		case EMenuState.eSTATE_CHECK_CARD_LOOP:		_UpdateStateCheckCardLoop();	break;
		case EMenuState.eSTATE_BACK_TO_MENU:		_UpdateStateBackToMenu();		break;
		case EMenuState.eSTATE_MYPAGE:				_UpdateStateMyPage();			break;
		case EMenuState.eSTATE_QUEST:				_UpdateStateQuestPage();		break;
		case EMenuState.eSTATE_DECK_TOP:			_UpdateStateDeckTopPage();		break;
		case EMenuState.eSTATE_DECK_EDIT:			_UpdateStateDeckEditPage();		break;
		case EMenuState.eSTATE_DECK_BUILDUP:		_UpdateStateDeckBuildupPage();	break;
		case EMenuState.eSTATE_DECK_EVOLUTION:		_UpdateStateDeckEvolutionPage(); break;
		case EMenuState.eSTATE_DECK_SELL:			_UpdateStateDeckSellPage();		break;
		case EMenuState.eSTATE_DECK_HAVING:			_UpdateStateDeckHavingPage();	break;
		case EMenuState.eSTATE_SHOP:				_UpdateStateShopPage();			break;
		case EMenuState.eSTATE_GACHA:				_UpdateStateGachaPage();		break;
		case EMenuState.eSTATE_FRIEND:				_UpdateStateFriendPage();		break;
		case EMenuState.eSTATE_INFO:				_UpdateStateInfoPage();			break;
		case EMenuState.eSTATE_ITEM:				_UpdateStateItemPage();			break;
		case EMenuState.eSTATE_BOOK:				_UpdateStateBookPage();			break;
		case EMenuState.eSTATE_HELP:				_UpdateStateHelpPage();			break;
		case EMenuState.eSTATE_SUPPORT:				_UpdateStateSupportPage();		break;
		case EMenuState.eSTATE_OPTION:				_UpdateStateOptionPage();		break;
		case EMenuState.eSTATE_CREDIT:				_UpdateStateCreditPage();		break;
		case EMenuState.eSTATE_VIP:					_UpdateStateVIPPage();			break;
		case EMenuState.eSTATE_REWARD:				_UpdateStateReWardPage();		break;
		case EMenuState.eSTATE_RANKING:				_UpdateStateRankingPage();		break;
		case EMenuState.eSTATE_DIALY:				_UpdateStateDialyPage();		break;
		case EMenuState.eSTATE_EVENT_QUEST:			_UpdateStateEventQuestPage();	break;
		}
		// Added after the state's update, so on the first frame after entering a state, stateTime
		// still reads 0 inside that update.
		m_Time += Time.deltaTime;
	}

	// ページ側からの遷移要求を扱う
	void _WatchState()
	{
		// 遷移要求が要らないなら戻る
		if(m_NextState == EMenuState.eSTATE_NONE ||
		   m_NextState == EMenuState.eSTATE_CHECK_CARD_INIT ||
		   m_NextState == EMenuState.eSTATE_CHECK_CARD_LOOP ||
		   m_NextState == EMenuState.eSTATE_BACK_TO_MENU ||
		   m_NextState == EMenuState.eSTATE_DIALY
		  )	return;

		// ページごとのオブジェクトを取得
		MenuPageBase mppb= null;

		// Maps the current state to its page. States with no page, such as NONE, BACK_TO_MENU and
		// the card check states, leave mppb null, and the move then happens at once.
		switch(m_State)
		{
		case EMenuState.eSTATE_MYPAGE:		mppb= m_MyPage;			break;
		case EMenuState.eSTATE_QUEST:		mppb= m_QuestPage;		break;
		case EMenuState.eSTATE_DECK_TOP:	mppb= m_DeckTopPage;	break;
		case EMenuState.eSTATE_DECK_EDIT:	mppb= m_DeckEditPage;	break;
		case EMenuState.eSTATE_DECK_BUILDUP: mppb = m_DeckBuildupPage; break;
		case EMenuState.eSTATE_DECK_EVOLUTION: mppb = m_DeckEvolutionPage; break;
		case EMenuState.eSTATE_DECK_SELL:   mppb = m_DeckSellPage; break;
		case EMenuState.eSTATE_DECK_HAVING: mppb = m_DeckHavingPage; break;
		case EMenuState.eSTATE_SHOP:		mppb= m_ShopPage;		break;
		case EMenuState.eSTATE_GACHA:		mppb= m_GachaPage;		break;
		case EMenuState.eSTATE_FRIEND:		mppb= m_FriendPage;		break;
		case EMenuState.eSTATE_INFO:		mppb= m_InfoPage;		break;
		case EMenuState.eSTATE_ITEM:		mppb= m_ItemPage;		break;
		case EMenuState.eSTATE_BOOK:		mppb= m_BookPage;		break;
		case EMenuState.eSTATE_HELP:		mppb= m_HelpPage;		break;
		case EMenuState.eSTATE_SUPPORT:		mppb= m_SupportPage;	break;
		case EMenuState.eSTATE_OPTION:		mppb= m_OptionPage;		break;
		case EMenuState.eSTATE_CREDIT:		mppb= m_CreditPage;		break;
		case EMenuState.eSTATE_VIP:			mppb= m_VIPPage;		break;
		case EMenuState.eSTATE_REWARD:      mppb = m_RewardsPage;   break;
		case EMenuState.eSTATE_RANKING:		mppb= m_RankingPage;	break;
		case EMenuState.eSTATE_DIALY:		mppb= m_DialyPage;		break;
		case EMenuState.eSTATE_EVENT_QUEST: mppb= m_EventQuestPage; break;
		}
		
		// A page leaves in two steps across frames: PlayOut is started once, and later frames wait
		// for IsObjectDestroy before switching.
		if(mppb != null)
		{
			// オブジェクトの破棄状態をみる
			if(mppb.IsObjectDestroy())
			{
				// The bonus check runs at the moment of switching. If it is due, DIALY is entered
				// with m_NextState still set, so the postponed target is handed to the bonus page.
				if(_CheckTimeLoginBonus())
				{
					_ChangeState(EMenuState.eSTATE_DIALY);
				}
				else
				{
					// Out完了後に次の画面に切り替え
					_ChangeState(m_NextState);
					// Cleared after _ChangeState because the new state's init may read or replace
					// m_NextState.
					m_NextState = EMenuState.eSTATE_NONE;
				}
			}
			else if(mppb.IsPlayOut() == false)
			{
				// The IsPlayOut guard stops PlayOut from restarting on every frame while the out
				// animation runs.
				mppb.PlayOut();
			}
		}
		else
		{
			// ページを回っていないので、すぐ切り替わる
			_ChangeState(m_NextState);
			m_NextState = EMenuState.eSTATE_NONE;
		}
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief 初期カード作成チェック
	 */
	//--------------------------------------------------------------------------------
	void _InitStateCheckCardInit()
	{
		// Entering DIALY here needs DataManager, so with no DataManager nothing happens and the
		// update below moves on to CHECK_CARD_LOOP once the fade ends.
		if(DataManager.Instance())
		{
			// The loop bound comes from the constant parameter table, and cardData must hold at
			// least that many entries.
			int cardMax = DatabaseConstParam.GetParamIntByKeyType(DatabaseConstParam.EConstParamKey.eKEY_CARD_MAX);
			for(int i=0; i<cardMax; ++i)
			{
				// A uniqueId of 0 or more counts as an owned card. The first one found sends the
				// flow to DIALY with MYPAGE as the target, without checking the 24-hour bonus.
				if( DataManager.Instance().playerData.cardData[i].uniqueId >= 0 ) 
				{
				    m_NextState = EMenuState.eSTATE_MYPAGE;
				    _ChangeState(EMenuState.eSTATE_DIALY);
					break;
				}
			}
		}
	}

	void _ExitStateCheckCardInit()
	{

	}

	/// <summary>
	/// Reached only when the init above found no card. It waits for the fade to end before asking
	/// the server for a card.
	/// </summary>
	void _UpdateStateCheckCardInit()
	{
		if(Fade.IsFade() == false)
		{
			// Leaving through _ChangeState also runs the empty CHECK_CARD_INIT exit and refreshes
			// the footer badges.
			_ChangeState(EMenuState.eSTATE_CHECK_CARD_LOOP);
		}
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief デバッグカード付与
	 */
	//--------------------------------------------------------------------------------
	void _InitStateCheckCardLoop()
	{
		// All 1UP 付与！
		AppNetworkManager.Instance().RequestXmlDebugAddCard(100101, 1);
	}
	
	void _ExitStateCheckCardLoop()
	{
		// 空集合
	}
	
	void _UpdateStateCheckCardLoop()
	{
		// 通信が帰ってくる前は、まだ返答は来ない
		if( AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_DEBUG_ADD_CARD) )
		{
			// Polled on every frame until the server call of this type reports OK or NG.
			// ResetValue clears the result so it is not read twice.
			if( AppNetworkManager.Instance().nextSequenceOK )
			{
				AppNetworkManager.Instance().ResetValue();

				// マイページへ
				if( _CheckTimeLoginBonus() )
				{
				    m_NextState = EMenuState.eSTATE_MYPAGE;
				    _ChangeState(EMenuState.eSTATE_DIALY);
				}
				else
				{
				    _ChangeState(EMenuState.eSTATE_MYPAGE);
				}
			}
			else if( AppNetworkManager.Instance().nextSequenceNG )
			{
				// On failure, the network result is cleared and the scene named debugscene is
				// loaded instead of opening a page.
				AppNetworkManager.Instance().ResetValue();

				// デバッグメニューへ
				GameLoader.LoadAsync("debugscene");
			}
		}
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief バトルから帰ってきた時は演出省略
	 */
	//--------------------------------------------------------------------------------
	void _InitStateBackToMenu()
	{
		// Loads the background under m_UIPanel. This state is the only place in this file that
		// loads it, which is why Start goes through it on every path except the tutorial one.
		GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/menu_bg", m_UIPanel, "menu_bg");
		CameraMask.Instance().CameraMaskAllOff();
	}
	
	void _ExitStateBackToMenu()
	{
		// Reverses the CameraMaskAllOff done on entering, so every camera mask is switched back on
		// as this state is left.
		CameraMask.Instance().CameraMaskAllOn();
	}
	
	void _UpdateStateBackToMenu()
	{
		if(Fade.IsFade() == false)
		{
			// The index is copied before _ChangeState because the entered page's PlayIn reads
			// m_PageStateIndex during init.
			m_PageStateIndex      = DataManager.Instance().pageStateIndex;
			_ChangeState(DataManager.Instance().nextState);
			// The DataManager hand-off is cleared after use, so a later Start with no return
			// target takes a path other than this one.
			DataManager.Instance().nextState      = EMenuState.eSTATE_NONE;
			DataManager.Instance().pageStateIndex = 0;
		}
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief (MYPAGE)マイページ
	 */
	//--------------------------------------------------------------------------------
	void _InitStateMyPage()
	{
		// Every page state follows this pattern: PlayIn with the stored sub-page index on entry,
		// the page's Update each frame, and nothing on exit.
		m_MyPage.PlayIn(m_PageStateIndex);
	}
	void _ExitStateMyPage() 
	{
		// 空集合
	}
	void _UpdateStateMyPage()
	{
		m_MyPage.Update();
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief (QUEST)クエスト
	 */
	//--------------------------------------------------------------------------------
	void _InitStateQuestPage()
	{
		m_QuestPage.PlayIn(m_PageStateIndex);
	}
	void _ExitStateQuestPage() 
	{
		// 空集合
	}
	void _UpdateStateQuestPage()
	{
		m_QuestPage.Update();
	}
	
	//--------------------------------------------------------------------------------
	/*!
	 @brief (DECK_TOP)デッキトップ
	 */
	//--------------------------------------------------------------------------------
	void _InitStateDeckTopPage()
	{
		m_DeckTopPage.PlayIn(m_PageStateIndex);
	}
	void _ExitStateDeckTopPage() 
	{
		// 空集合
	}
	void _UpdateStateDeckTopPage()
	{
		m_DeckTopPage.Update();
	}
	
	//--------------------------------------------------------------------------------
	/*!
	 @brief (DECK)デッキ編集
	 */
	//--------------------------------------------------------------------------------
	void _InitStateDeckEditPage()
	{
		m_DeckEditPage.PlayIn(m_PageStateIndex);
	}
	void _ExitStateDeckEditPage() 
	{
		// 空集合
	}
	void _UpdateStateDeckEditPage()
	{
		m_DeckEditPage.Update();
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief (DECK_BUILDUP)カードを強化する
	 */
	//--------------------------------------------------------------------------------
	void _InitStateDeckBuildupPage()
	{
		m_DeckBuildupPage.PlayIn(m_PageStateIndex);
	}
	void _ExitStateDeckBuildupPage() 
	{
		// 空集合
	}
	void _UpdateStateDeckBuildupPage()
	{
		m_DeckBuildupPage.Update();
	}
	
	//--------------------------------------------------------------------------------
	/*!
	 @brief (DECK_EVOLUTION)カードを進化させる
	 */
	//--------------------------------------------------------------------------------
	void _InitStateDeckEvolutionPage()
	{
		m_DeckEvolutionPage.PlayIn(m_PageStateIndex);
	}
	void _ExitStateDeckEvolutionPage() 
	{
		// 空集合
	}
	void _UpdateStateDeckEvolutionPage()
	{
		m_DeckEvolutionPage.Update();
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief (DECK_SELL)選択カードを売却する
	 */
	//--------------------------------------------------------------------------------
	void _InitStateDeckSellPage()
	{
		m_DeckSellPage.PlayIn(m_PageStateIndex);
	}
	void _ExitStateDeckSellPage() 
	{
		// 空集合
	}
	void _UpdateStateDeckSellPage()
	{
		m_DeckSellPage.Update();
	}
	
	//--------------------------------------------------------------------------------
	/*!
	 @brief (DECK_HAVING)所有カード閲覧
	 */
	//--------------------------------------------------------------------------------
	void _InitStateDeckHavingPage()
	{
		m_DeckHavingPage.PlayIn(m_PageStateIndex);
	}
	void _ExitStateDeckHavingPage() 
	{
		// 空集合
	}
	void _UpdateStateDeckHavingPage()
	{
		m_DeckHavingPage.Update();
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief (SHOP)マジックショップ
	 */
	//--------------------------------------------------------------------------------
	void _InitStateShopPage()
	{
		m_ShopPage.PlayIn(m_PageStateIndex);
	}
	void _ExitStateShopPage() 
	{
		// 空集合
	}
	void _UpdateStateShopPage()
	{
		m_ShopPage.Update();
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief (GACHA)お助けガチャ
	 */
	//--------------------------------------------------------------------------------
	void _InitStateGachaPage()
	{
		m_GachaPage.PlayIn(m_PageStateIndex);
	}
	void _ExitStateGachaPage() 
	{
		// 空集合
	}
	void _UpdateStateGachaPage()
	{
		m_GachaPage.Update();
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief (FRIEND)フレンド申請
	 */
	//--------------------------------------------------------------------------------
	void _InitStateFriendPage()
	{
		m_FriendPage.PlayIn(m_PageStateIndex);
	}
	void _ExitStateFriendPage() 
	{
		// 空集合
	}
	void _UpdateStateFriendPage()
	{
		m_FriendPage.Update();
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief (INFO)インフォメーション
	 */
	//--------------------------------------------------------------------------------
	void _InitStateInfoPage()
	{
		m_InfoPage.PlayIn(m_PageStateIndex);
	}
	void _ExitStateInfoPage() 
	{
		// 空集合
	}
	void _UpdateStateInfoPage()
	{
		m_InfoPage.Update();
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief (ITEM)アイテム
	 */
	//--------------------------------------------------------------------------------
	void _InitStateItemPage()
	{
		m_ItemPage.PlayIn(m_PageStateIndex);
	}
	void _ExitStateItemPage() 
	{
		// 空集合
	}
	void _UpdateStateItemPage()
	{
		m_ItemPage.Update();
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief (BOOK)モンスター図鑑
	 */
	//--------------------------------------------------------------------------------
	void _InitStateBookPage()
	{
		m_BookPage.PlayIn(m_PageStateIndex);
	}
	void _ExitStateBookPage() 
	{
		// 空集合
	}
	void _UpdateStateBookPage()
	{
		m_BookPage.Update();
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief (HELP)ヘルプ
	 */
	//--------------------------------------------------------------------------------
	void _InitStateHelpPage()
	{
		m_HelpPage.PlayIn(m_PageStateIndex);
	}
	void _ExitStateHelpPage() 
	{
		// 空集合
	}
	void _UpdateStateHelpPage()
	{
		m_HelpPage.Update();
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief (SUPPORT)お問い合わせ
	 */
	//--------------------------------------------------------------------------------
	void _InitStateSupportPage()
	{
		m_SupportPage.PlayIn(m_PageStateIndex);
	}
	void _ExitStateSupportPage() 
	{
		// 空集合
	}
	void _UpdateStateSupportPage()
	{
		m_SupportPage.Update();
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief (OPTION)オプション
	 */
	//--------------------------------------------------------------------------------
	void _InitStateOptionPage()
	{
		m_OptionPage.PlayIn(m_PageStateIndex);
	}
	void _ExitStateOptionPage() 
	{
		// 空集合
	}
	void _UpdateStateOptionPage()
	{
		m_OptionPage.Update();
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief (CREDIT)クレジット表記
	 */
	//--------------------------------------------------------------------------------
	void _InitStateCreditPage()
	{
		m_CreditPage.PlayIn(m_PageStateIndex);
	}
	void _InitStateVIPPage()
	{
		m_VIPPage.PlayIn(m_PageStateIndex);
	}
	void _InitStateReWardPage()
	{
		m_RewardsPage.PlayIn(m_PageStateIndex);
	}
	void _UpdateStateReWardPage()
	{
		m_RewardsPage.Update();
	}

	void _ExitStateReWardPage() 
	{
		// 空集合
	}

	void _ExitStateCreditPage() 
	{
		// 空集合
	}
	void _ExitStateVIPPage() 
	{
		// 空集合
	}
	void _UpdateStateCreditPage()
	{
		m_CreditPage.Update();
	}
	void _UpdateStateVIPPage()
	{
		m_VIPPage.Update();
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief (RANKING)ランキング
	 */
	//--------------------------------------------------------------------------------
	void _InitStateRankingPage()
	{
		m_RankingPage.PlayIn(m_PageStateIndex);
	}
	void _ExitStateRankingPage()
	{
		// 空集合
	}
	void _UpdateStateRankingPage()
	{
		m_RankingPage.Update();
	}


	//--------------------------------------------------------------------------------
	/*!
	 @brief ログインボーナス
	 */
	//--------------------------------------------------------------------------------
	void _InitStateDialyPage()
	{
		// Setting this flag makes RequestNextState ignore every request until something outside
		// this file clears usingDialy.
		m_UsingDialy= true;		// フラグ付与
		// A new page is created on each entry, so no state left over from an earlier login bonus
		// visit is reused.
		m_DialyPage = new MenuPageDialy();
		// The postponed target is passed as its enum int, not as a sub-page index. For example,
		// QUEST becomes 4, and MYPAGE becomes 3.
		m_DialyPage.PlayIn(((int)m_NextState));
		// Clearing the target means _WatchState returns early while the bonus page is shown; a
		// move out of it has to come from a new m_NextState.
		m_NextState = EMenuState.eSTATE_NONE;
	}
	void _UpdateStateDialyPage()
	{
		m_DialyPage.Update();
	}
	void _ExitStateDialyPage()
	{
		// 空集合
	}


	//--------------------------------------------------------------------------------
	/*!
	 @brief (EventQuest)イベントクエスト
	 */
	//--------------------------------------------------------------------------------
	void _InitStateEventQuestPage()
	{
		// EVENT_QUEST and QUEST are the two states in which _UpdateQuestFinger hides the finger
		// hint.
		m_EventQuestPage.PlayIn(m_PageStateIndex);
	}
	void _ExitStateEventQuestPage() 
	{
		// 空集合
	}
	void _UpdateStateEventQuestPage()
	{
		m_EventQuestPage.Update();
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief 時間毎のログインボーナス制御
	 */
	//--------------------------------------------------------------------------------
	bool _CheckTimeLoginBonus()
	{
		// Holds the debug override first and then the result. When the debug value is true, the
		// function returns true even before the tutorial is finished.
		bool isDebug = false;
		if(DebugMenu.Instance() && DebugMenu.Instance().parentObjects != null)
		{
			// The debug menu is read only when it exists and has built its parent objects. The
			// value is cast straight to bool.
			isDebug = (bool)DebugMenu.Instance().GetChildDebugValue(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_LOGIN_BONUS, 0);
		}

		// デバッグ指定がなく、チュートリアル終了後のときだけ
		if(DataManager.Instance().isFinishTutorial && isDebug == false)
		{
			// ログインボーナスの最終取得時間と現在時刻の差をみる
			string lastBonusTime = DataManager.Instance().loginBonusData.lastBonusTime;
			System.DateTime lastTime;
			// TryParse uses the current culture. When the stored text does not parse, a fixed time
			// in the past is used instead, so the bonus counts as due.
			if( System.DateTime.TryParse(lastBonusTime, out lastTime) == false )
			{
				lastBonusTime = "1970/01/01,00:00:00";
				lastTime      = System.DateTime.Parse(lastBonusTime);
			}
			// The TimeSpan constructor takes days, hours, minutes and seconds, so this is 0 days
			// and 24 hours, exactly one day.
			System.TimeSpan oneDay = new System.TimeSpan(0,24,0,0);
			System.DateTime now = System.DateTime.Now;
			// Uses local DateTime.Now, so lastBonusTime is read as local time too. Changing the
			// device clock changes the result.
			System.TimeSpan span = now - lastTime;

			// 24時間たってればログインボーナスチェック
			if( System.TimeSpan.Compare(span, oneDay) == 1 )
			{
				// Compare returns 1 only when span is strictly longer than one day. At exactly 24
				// hours the result is false; at 24 hours 30 minutes it is true.
				isDebug = true;
			}
		}

		return isDebug;
	}

	//--------------------------------------------------------------------------------
	/*!
	 @brief クエストボタンの指サイン制御
	 */
	//--------------------------------------------------------------------------------
	void _UpdateQuestFinger()
	{
		// Checked every frame from Update. The finger is shown after the tutorial ends while
		// latestStage is at most 15 and the current state is neither QUEST nor EVENT_QUEST, and
		// hidden otherwise.
		if(m_QuestSignFinger != null)
		{
			// チュートリアル終了後の序盤で、クエストページ・イベントクエストページ以外なら指サインを表示する
			if(DataManager.Instance().isFinishTutorial && DataManager.Instance().playerData.latestStage <= 15 &&
				m_State != EMenuState.eSTATE_QUEST && m_State != EMenuState.eSTATE_EVENT_QUEST)
			{
				m_QuestSignFinger.SetActive(true);
			}
			else
			{
				m_QuestSignFinger.SetActive(false);
			}
		}
	}
}
