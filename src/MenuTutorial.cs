/*
 * Runs an in-menu tutorial as a state machine over ETutorialMenuState, where each state has an
 * init, an exit and a per-frame update handler, reached through _ChangeState, _ExitState and the
 * public Update. StartQuest runs the quest-button, cooperator and deck-confirm steps. StartGacha
 * runs the gacha, deck-edit, evolution and closing steps, and can resume part-way from a value
 * read from McPrefs. A step moves on after a delayed tap, when a UI animation stops, when a
 * MenuManager page reaches a given state, or when outside code sets isGoNextState. Footer
 * colliders stay off except the one button a step points at, until the final exit handler restores
 * them, ends the tutorial and saves.
 */
using UnityEngine;

public class MenuTutorial
{
	/// <summary>
	/// Prefix used only for the hand-sign prefab in the constructor; every other tutorial prefab is
	/// loaded with the full path written out.
	/// </summary>
	private	const string	PREFAB_PATH = "UI/prefab/parts/tutorial/";
	/// <summary>
	/// Card placed by AddCatCard, and also the id AddCatCard compares against to avoid adding it a
	/// second time.
	/// </summary>
	private const int ACTIVE_CARD_ID	= 102201;		//!< 追加するカードID
	private const string SE_TUTORIAL_SIGN			= "sound_se_tutorial_sign";		// チュートリアル マーク (SE)
	
	//! チュートリアルのメニューの状態
	public enum ETutorialMenuState
	{
		/// <summary>
		/// Idle value: no init, update or exit handler matches it, so Update does nothing while the
		/// machine sits here. It is also the McPrefs default that StartGacha reads when nothing was
		/// stored.
		/// </summary>
		eSTATE_NONE = -1,
		eSTATE_CAT_IN,					// 猫イン

		eSTATE_QUEST_TEXT1_IN,			// クエストボタンの説明　イン
		eSTATE_QUEST_TEXT1_1,			// クエストボタンの説明　ウェイト
		eSTATE_QUEST_TEXT1_2,			// クエストボタンの説明　2
		eSTATE_QUEST_TEXT1_3,			// クエストボタンの説明　3
		eSTATE_QUEST_TEXT1_OUT,			// クエストボタンの説明　アウト
		eSTATE_QUEST_TEXT2_IN,			// クエストボタンのタップ説明　イン
		eSTATE_QUEST_TEXT2,				// クエストボタンのタップ説明
		eSTATE_QUEST_TEXT3,				// クエストボタンのタップ説明2
		eSTATE_QUEST_IN_WAIT,			// クエスト画面開始待ち
		eSTATE_QUEST_TAP_WAIT,			// クエストボタンタップ待ち中
		eSTATE_QUEST_OUT_WAIT,			// クエストボタンが落ちるまで待ち

		eSTATE_QUEST_COOP_IN_WAIT,		// 協力者画面開始待ち
		eSTATE_QUEST_COOP_TEXT_IN,		// 協力者の説明　イン
		eSTATE_QUEST_COOP_TEXT,			// 協力者の説明
		eSTATE_QUEST_COOP_TEXT_OUT,		// 協力者の説明　アウト
		eSTATE_QUEST_COOP_TAP_WAIT,		// 協力者のタップ待ち中

		eSTATE_QUEST_DECK_IN_WAIT,		// デッキ選択画面待ち中
		eSTATE_QUEST_DECK_TEXT1_IN,		// デッキ選択の説明　イン
		eSTATE_QUEST_DECK_TEXT1_1,		// デッキ選択の説明　ウェイト
		eSTATE_QUEST_DECK_TEXT1_2,		// デッキ選択の説明　2
		eSTATE_QUEST_DECK_TEXT1_OUT,	// デッキ選択の説明　アウト
		eSTATE_QUEST_DECK_TAP_WAIT,		// デッキ選択タップ待ち中

		eSTATE_GACHA_CAT_IN,				// 猫イン
		eSTATE_GACHA_TEXT_IN,				// ガチャの説明　イン
		eSTATE_GACHA_TEXT1,					// ガチャの説明
		eSTATE_GACHA_TEXT2,					// ガチャの説明2
		eSTATE_GACHA_WAIT,					// ガチャ待ち

		eSTATE_CARD_TEXT_IN,				// カードの説明　イン
		eSTATE_CARD_TEXT1,					// カードの説明
		eSTATE_CARD_TEXT_OUT,				// カードの説明　アウト
		eSTATE_DECK_TAP_WAIT,				// デッキ画面、タップ待ち				
		eSTATE_DECK_MOVE_WAIT,				// デッキ画面、トップ画面移動完了待ち
		eSTATE_DECK_TOP_WAIT,				// デッキ画面、トップ画面タップ待ち
		eSTATE_DECK_EDIT_IN_WAIT,			// デッキ画面、編集画面移動完了待ち
		eSTATE_DECK_EDIT_TEXT_IN,			// デッキ画面、編集の説明　イン
		eSTATE_DECK_EDIT_TEXT1,				// デッキ画面、編集の説明
		eSTATE_DECK_EDIT_TEXT2,				// デッキ画面、編集の説明2
		eSTATE_DECK_EDIT_TEXT3,				// デッキ画面、編集の説明3
		eSTATE_DECK_EDIT_TEXT_OUT,			// デッキ画面、編集の説明　アウト
		eSTATE_DECK_ASSIST_TAP_WAIT,		// デッキ画面、サポートカードタップ待ち
		eSTATE_DECK_CARD_IN_WAIT,			// デッキ画面、カードリスト画面への移動待ち 
		eSTATE_DECK_CARD_TAP_WAIT,			// デッキ画面、カードタップ待ち
		eSTATE_DECK_CARD_OUT_WAIT,			// デッキ画面、カードタップの戻り待ち
		eSTATE_DECK_EDIT_RESULT_TEXT_IN,	// デッキ画面、編集結果の説明　イン
		eSTATE_DECK_EDIT_RESULT_TEXT1,		// デッキ画面、編集結果の説明
		eSTATE_DECK_EDIT_RESULT_TEXT2,		// デッキ画面、編集結果の説明2
		eSTATE_DECK_EDIT_RESULT_TEXT3,		// デッキ画面、編集結果の説明3
		eSTATE_DECK_EDIT_RESULT_TEXT4,		// デッキ画面、編集結果の説明4
		eSTATE_DECK_EDIT_RESULT_TEXT5,		// デッキ画面、編集結果の説明5
		eSTATE_DECK_EDIT_RESULT_TEXT_OUT,	// デッキ画面、編集結果の説明　アウト
		eSTATE_DECK_EVOL_IN,				// デッキ画面、進化の説明　イン
		eSTATE_DECK_EVOL_TEXT1,				// デッキ画面、進化の説明
		eSTATE_DECK_EVOL_TEXT2,				// デッキ画面、進化の説明2
		eSTATE_DECK_EVOL_TEXT3,				// デッキ画面、進化の説明3
		eSTATE_DECK_EVOL_OUT,				// デッキ画面、進化の説明　アウト
		eSTATE_DECK_OUT_WAIT,				// デッキ画面、メニュー画面への移動をまつ

		eSTATE_FIN_CAT_IN,					// 終了時に猫がインする
		eSTATE_FIN_TEXT_IN,					// 終了時の説明　イン
		eSTATE_FIN_TEXT,					// 終了時の説明
		eSTATE_FIN_TEXT_OUT,				// 終了時の説明　アウト

		/// <summary>
		/// Count marker with no handler in any of the three dispatch switches, so it behaves like
		/// eSTATE_NONE if ever assigned.
		/// </summary>
		eSTATE_NUM,
	};
	
	/// <summary>
	/// Current step; _ExitState resets it to eSTATE_NONE, so between an exit and the next
	/// assignment it is always the idle value.
	/// </summary>
	private ETutorialMenuState		m_State;			//!< 状態
	/// <summary>
	/// Seconds spent in the current step: _InitState zeroes it and _UpdateState adds Time.deltaTime
	/// after each dispatch, so the tap steps can ignore presses until 0.6 seconds have passed.
	/// </summary>
	private float					m_Time;				//!< 時間
	private Transform				m_NormalPanel;		//!< 通常のパネル
	private Transform				m_PopupPanel;		//!< ポップアップ用のパネル
	/// <summary>
	/// Cat illustration instance; a new one is loaded by each of the three cat-in steps and
	/// destroyed by the step that ends that cat's section.
	/// </summary>
	private GameObject				m_CatObj;			//!< 猫のGameObject
	/// <summary>
	/// Current text window; each text sequence loads its own prefab, and the matching out or tap
	/// step destroys it, so only one window is held at a time.
	/// </summary>
	private GameObject				m_WindowObj;		//!< ウィンドウのGameObject
	/// <summary>
	/// Highlight prefab shown during the fourth and fifth edit-result texts and destroyed together
	/// with the window in _ExitStateDeckEditResultTextOut.
	/// </summary>
	private GameObject				m_FlashObj;			//!< 光るボタンのGameObject
	/// <summary>
	/// Prefab instance with ten pointer children; each waiting step turns on exactly one child in
	/// its init and off again in its exit.
	/// </summary>
	private GameObject				m_HandSign;			//!< 手のサインのGameObject
	private GameObject				m_MenuTopObj;		//!< メニュー一番上のGameObject
	private GameObject				m_MenuQuestObj;		//!< メニュークエストのGameObject
	private GameObject				m_MenuDeckObj;		//!< メニューデッキのGameObject
	private GameObject				m_MenuShopObj;		//!< メニューショップのGameObject
	private GameObject				m_MenuGachaObj;		//!< メニューガチャのGameObject
	private GameObject				m_MenuFriendObj;	//!< メニューフレンドのGameObject
	private GameObject				m_MenuButtonObj;	//!< 画面移動ボタンのGameObject
	/// <summary>
	/// Handshake flag for waiting steps: their init clears it and their update advances once it is
	/// true. This class only ever writes false, so a true value can only arrive through the
	/// isGoNextState setter.
	/// </summary>
	private bool					m_IsGoNextState;	//!< 次の状態へ行くかどうか
	/// <summary>
	/// Handle returned by SoundCommon.PlaySound in the fourth edit-result text; the fifth text's
	/// exit stops its audio and destroys it when it is not null.
	/// </summary>
	private GameObject				m_SoundSign;		//!< 光るボタンが出たときに鳴らすサウンドマーク	

	//! ステータスの取得
	public ETutorialMenuState state
	{
		// Read-only view of the current step for outside code; changing steps is done only inside
		// this class.
		get{ return m_State;	}
	}
	//! 次の状態へ行くかどうか
	public bool isGoNextState
	{
		// Returns the handshake flag as last written, true only if outside code set it since the
		// current waiting step cleared it.
		get{ return m_IsGoNextState;	}
		// Outside code sets this true to report that the highlighted button was used; a waiting
		// step that sees it then changes state on its next update.
		set{ m_IsGoNextState = value;	}
	}
	
	//! 猫カードを追加
	public static void AddCatCard()
	{
		// Returns early when slot 1 already holds the card, so calling this twice does not replace
		// the existing card data with a fresh instance.
		if( DataManager.Instance().playerData.cardDataActive[1].databaseCard.cardId == ACTIVE_CARD_ID )
		{
			return;
		}
		
		
		// One CardData object is built and the same reference is handed to all five decks and to
		// the player's active list below.
		CardData cardData = new CardData();
		cardData.SetCardData( ACTIVE_CARD_ID, -1, 1 );
		DataManager.Instance().playerData.activeCardType[1] = DeckData.ECardType.eTYPE_NORMAL;
		
		// Writes the card into the ACTIVE_1 position of decks 0 through 4; the loop bound is a
		// fixed 5, so it assumes deckData has at least five entries.
		for( int i = 0; i < 5; i++ )
		{
			DataManager.Instance().deckDataManager.deckData[i].SetCard(DeckData.EPositionType.eTYPE_ACTIVE_1,cardData);
		}
		
		// Player data is updated last, after the decks, so the early-return check above stays
		// false until every deck has been written.
		DataManager.Instance().playerData.cardDataActive[1] = cardData;
		
	}
	//! 猫カードを削除
	public static void RemoveCatCard()
	{
		// Clears the same slots AddCatCard fills by writing a new empty CardData; unlike
		// AddCatCard it checks nothing first, so it runs whatever slot 1 currently holds.
		CardData cardData = new CardData();
		DataManager.Instance().playerData.activeCardType[1] = DeckData.ECardType.eTYPE_NONE;
		
		for( int i = 0; i < 5; i++ )
		{
			DataManager.Instance().deckDataManager.deckData[i].SetCard(DeckData.EPositionType.eTYPE_ACTIVE_1,cardData);
		}
		
		DataManager.Instance().playerData.cardDataActive[1] = cardData;
	}
	//! コンストラクタ
	public MenuTutorial()
	{
		// Starts idle, so the first _ChangeState call from StartQuest or StartGacha finds no exit
		// handler to run for the previous step.
		m_State				= ETutorialMenuState.eSTATE_NONE;
		m_Time				= 0.0f;
		// Both panels are looked up by name; if GameObject.Find returns null, reading .transform
		// throws, so the menu UI must exist before this constructor runs.
		m_NormalPanel		= GameObject.Find( "menu_UI Root (2D)/Camera/Anchor/Panel" ).transform;
		m_PopupPanel		= GameObject.Find( "Panel(POPUP)" ).transform;
		m_CatObj			= null;
		m_WindowObj			= null;
		m_FlashObj			= null;
		// The hand-sign prefab is loaded once here under the popup panel, and all ten pointer
		// children are hidden so each step can show just its own.
		m_HandSign			= GameLoader.Instance().AssetLoadObject(PREFAB_PATH+"tutorial_hand_sigh", m_PopupPanel, null);
		m_HandSign.transform.Find("d23_skill_sigh").gameObject.SetActive(false);
		m_HandSign.transform.Find("d24_3_skill_sigh").gameObject.SetActive(false);
		m_HandSign.transform.Find("d25_3_9skill_sigh").gameObject.SetActive(false);
		m_HandSign.transform.Find("d25_4_10skill_sigh").gameObject.SetActive(false);
		m_HandSign.transform.Find("d25_5_11skill_sigh").gameObject.SetActive(false);
		m_HandSign.transform.Find("d37_skill_sigh").gameObject.SetActive(false);
		m_HandSign.transform.Find("s23_skill_sigh").gameObject.SetActive(false);
		m_HandSign.transform.Find("s24_3_skill_sigh").gameObject.SetActive(false);
		m_HandSign.transform.Find("s39_skill_sigh").gameObject.SetActive(false);
		m_HandSign.transform.Find("s44_skill_sigh").gameObject.SetActive(false);

		// Footer buttons are cached here because _SetButtonCollider and several steps toggle their
		// BoxCollider components many times during the tutorial.
		m_MenuTopObj		= GameObject.Find( "footer_btn01" );
		m_MenuQuestObj		= GameObject.Find( "footer_btn02" );
		m_MenuDeckObj		= GameObject.Find( "footer_btn03" );
		m_MenuShopObj		= GameObject.Find( "footer_btn04" );
		m_MenuGachaObj		= GameObject.Find( "footer_btn05" );
		m_MenuFriendObj		= GameObject.Find( "footer_btn06" );
		m_MenuButtonObj		= GameObject.Find( "menu_btn" );
		m_IsGoNextState		= false;
		m_SoundSign			= null;

		// プッシャーを初期化する
		DataManager.Instance().playerData.pusherFrame = 0.0f;
	}
	
	//! デストラクタ
	~MenuTutorial()
	{
	}
	
	//!　送られてきた情報の更新
	public void Update()
	{
		// Must be called once per frame by the owner; all stepping, including reading taps and
		// advancing m_Time, happens in _UpdateState.
		_UpdateState();
	}

	//! クエストからチュートリアルを開始する
	public void StartQuest()
	{
		// 背景が無かったら作る
		GameObject bgObj = GameObject.Find("menu_bg");
		// Loads the menu background only when no object named menu_bg is found, so repeated starts
		// do not stack copies.
		if( bgObj == null )
		{
			bgObj = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/menu_bg", m_NormalPanel, null);
		}

		// カードを追加
		AddCatCard();
		
		// 状態をチュートリアル中に変更する
		DataManager.Instance().tutorialManager.state = TutorialManager.ETutorialState.eSTATE_MENU_QUEST;

		// 状態を変化
		_ChangeState(ETutorialMenuState.eSTATE_CAT_IN);
	}

	//! ガチャからチュートリアルを開始する
	public void StartGacha()
	{
		// 背景が無かったら作る
		GameObject bgObj = GameObject.Find("menu_bg");
		// Same background guard as StartQuest, needed here as well because this entry point can be
		// the first to run after a restart.
		if( bgObj == null )
		{
			bgObj = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/menu_bg", m_NormalPanel, null);
		}

		// 途中から再起動できるように状態を取得する
		m_State = (ETutorialMenuState)McPrefs.GetInt("TutorialMenuState", -1 );
		// Maps a saved step to a safe restart point. Before the card tap it goes back to waiting
		// for the deck top page; from the card-tap return through the menu exit it goes to the
		// evolution text; inside the closing steps it goes to the closing cat. Anything else,
		// including -1, restarts at the gacha cat.
		switch( m_State )
		{
			case ETutorialMenuState.eSTATE_CARD_TEXT_IN:
			case ETutorialMenuState.eSTATE_CARD_TEXT1:
			case ETutorialMenuState.eSTATE_CARD_TEXT_OUT:
			case ETutorialMenuState.eSTATE_DECK_TAP_WAIT:
			case ETutorialMenuState.eSTATE_DECK_MOVE_WAIT:
			case ETutorialMenuState.eSTATE_DECK_TOP_WAIT:
			case ETutorialMenuState.eSTATE_DECK_EDIT_IN_WAIT:
			case ETutorialMenuState.eSTATE_DECK_EDIT_TEXT_IN:
			case ETutorialMenuState.eSTATE_DECK_EDIT_TEXT1:
			case ETutorialMenuState.eSTATE_DECK_EDIT_TEXT2:
			case ETutorialMenuState.eSTATE_DECK_EDIT_TEXT3:
			case ETutorialMenuState.eSTATE_DECK_EDIT_TEXT_OUT:
			case ETutorialMenuState.eSTATE_DECK_ASSIST_TAP_WAIT:
			case ETutorialMenuState.eSTATE_DECK_CARD_IN_WAIT:
			case ETutorialMenuState.eSTATE_DECK_CARD_TAP_WAIT:
				m_State = ETutorialMenuState.eSTATE_DECK_MOVE_WAIT;
				break;
			case ETutorialMenuState.eSTATE_DECK_CARD_OUT_WAIT:
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT_IN:
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT1:
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT2:
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT3:
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT4:
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT5:
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT_OUT:
			case ETutorialMenuState.eSTATE_DECK_EVOL_IN:
			case ETutorialMenuState.eSTATE_DECK_EVOL_TEXT1:
			case ETutorialMenuState.eSTATE_DECK_EVOL_TEXT2:
			case ETutorialMenuState.eSTATE_DECK_EVOL_TEXT3:
			case ETutorialMenuState.eSTATE_DECK_EVOL_OUT:
			case ETutorialMenuState.eSTATE_DECK_OUT_WAIT:
				m_State = ETutorialMenuState.eSTATE_DECK_EVOL_IN;
				break;
			case ETutorialMenuState.eSTATE_FIN_CAT_IN:
			case ETutorialMenuState.eSTATE_FIN_TEXT_IN:
			case ETutorialMenuState.eSTATE_FIN_TEXT:
			case ETutorialMenuState.eSTATE_FIN_TEXT_OUT:
				m_State = ETutorialMenuState.eSTATE_FIN_CAT_IN;
				break;
			default:
				m_State = ETutorialMenuState.eSTATE_GACHA_CAT_IN;
				break;
		}
		
		// 状態による追加 / 削除
		PlayerData playerData = DataManager.Instance().playerData;
		// Example: with nothing stored, -1 falls to default and gives eSTATE_GACHA_CAT_IN. If
		// playerData.dia is then 0, the gacha part is skipped and the run starts at the deck top
		// wait instead.
		if( m_State == ETutorialMenuState.eSTATE_GACHA_CAT_IN )
		{
			if( playerData.dia <= 0 )
			{
				m_State = ETutorialMenuState.eSTATE_DECK_MOVE_WAIT;
			}
		}
		else if( m_State == ETutorialMenuState.eSTATE_DECK_EVOL_IN )
		{
			DeckData deckData = DataManager.Instance().deckDataManager.GetSelectedDeckData();
			if( deckData.deckCardData[1].uniqueId <= 0 )
			{
				m_State = ETutorialMenuState.eSTATE_DECK_MOVE_WAIT;
			}
		}
		
		// Only the gacha start and the deck top wait clear slot 1 of the player's active cards and
		// call the deck manager's RemoveCatCard; resuming at the evolution text or the closing cat
		// leaves card data untouched.
		if( m_State == ETutorialMenuState.eSTATE_GACHA_CAT_IN )
		{	// チュートリアルガチャ
			// チュートリアル中に変える
			DataManager.Instance().tutorialManager.state = TutorialManager.ETutorialState.eSTATE_MENU;
			
			// サポートカードを戻逃げから変更(ここだけリファレンスでとっています)
			playerData.cardDataActive[1] = new CardData();
			DataManager.Instance().deckDataManager.RemoveCatCard();
		}
		else if( m_State == ETutorialMenuState.eSTATE_DECK_MOVE_WAIT )
		{	// デッキ編集
			// 戻逃げをサポートカードに変更(ここだけリファレンスでとっています)
			playerData.cardDataActive[1] = new CardData();
			DataManager.Instance().deckDataManager.RemoveCatCard();
			
			// メニューをトップにする
			if( MenuManager.Instance() )
			{
				MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_DECK_TOP, 0 );
			}
		}
		
		// 状態を変化
		_ChangeState(m_State);
	}

	//! 状態の変更
	void _ChangeState( ETutorialMenuState state )
	{
		// Exit must run first because _ExitState chooses the handler from the current m_State;
		// assigning the new state before it would run the wrong cleanup.
		_ExitState();
		m_State = state;
		_InitState();
	}

	//! 状態の初期化
	void _InitState()
	{
		// Resetting the timer before the init handler means every step measures its tap delay from
		// when it was entered.
		m_Time	= 0;
		switch( m_State )
		{
			case ETutorialMenuState.eSTATE_CAT_IN				: _InitStateCatIn();				break;
	
			case ETutorialMenuState.eSTATE_QUEST_TEXT1_IN		: _InitStateQuestText1In();			break;
			case ETutorialMenuState.eSTATE_QUEST_TEXT1_1		: _InitStateQuestText1_1();			break;
			case ETutorialMenuState.eSTATE_QUEST_TEXT1_2		: _InitStateQuestText1_2();			break;
			case ETutorialMenuState.eSTATE_QUEST_TEXT1_3		: _InitStateQuestText1_3();			break;
			case ETutorialMenuState.eSTATE_QUEST_TEXT1_OUT		: _InitStateQuestText1Out();		break;
	
			case ETutorialMenuState.eSTATE_QUEST_TEXT2_IN		: _InitStateQuestText2In();			break;
			case ETutorialMenuState.eSTATE_QUEST_TEXT2			: _InitStateQuestText2();			break;
			case ETutorialMenuState.eSTATE_QUEST_TEXT3			: _InitStateQuestText3();			break;
			case ETutorialMenuState.eSTATE_QUEST_IN_WAIT		: _InitStateQuestInWait();			break;
			case ETutorialMenuState.eSTATE_QUEST_TAP_WAIT		: _InitStateQuestTapWait();			break;
			case ETutorialMenuState.eSTATE_QUEST_OUT_WAIT		: _InitStateQuestOutWait();			break;
	
			case ETutorialMenuState.eSTATE_QUEST_COOP_IN_WAIT	: _InitStateQuestCoopInWait();		break;
			case ETutorialMenuState.eSTATE_QUEST_COOP_TEXT_IN	: _InitStateQuestCoopTextIn();		break;
			case ETutorialMenuState.eSTATE_QUEST_COOP_TEXT		: _InitStateQuestCoopText();		break;
			case ETutorialMenuState.eSTATE_QUEST_COOP_TEXT_OUT	: _InitStateQuestCoopTextOut();		break;
			case ETutorialMenuState.eSTATE_QUEST_COOP_TAP_WAIT	: _InitStateQuestCoopTapWait();		break;
	
			case ETutorialMenuState.eSTATE_QUEST_DECK_IN_WAIT	: _InitStateQuestDeckInWait();		break;
			case ETutorialMenuState.eSTATE_QUEST_DECK_TEXT1_IN	: _InitStateQuestDeckText1In();		break;
			case ETutorialMenuState.eSTATE_QUEST_DECK_TEXT1_1	: _InitStateQuestDeckText1_1();		break;
			case ETutorialMenuState.eSTATE_QUEST_DECK_TEXT1_2	: _InitStateQuestDeckText1_2();		break;
			case ETutorialMenuState.eSTATE_QUEST_DECK_TEXT1_OUT	: _InitStateQuestDeckText1Out();	break;
			case ETutorialMenuState.eSTATE_QUEST_DECK_TAP_WAIT	: _InitStateQuestDeckTapWait();		break;
	
			case ETutorialMenuState.eSTATE_GACHA_CAT_IN			: _InitStateGachaCatIn();			break;
			case ETutorialMenuState.eSTATE_GACHA_TEXT_IN		: _InitStateGachaTextIn();			break;
			case ETutorialMenuState.eSTATE_GACHA_TEXT1			: _InitStateGachaText1();			break;
			case ETutorialMenuState.eSTATE_GACHA_TEXT2			: _InitStateGachaText2();			break;
			case ETutorialMenuState.eSTATE_GACHA_WAIT			: _InitStateGachaWait();			break;
			
			case ETutorialMenuState.eSTATE_CARD_TEXT_IN			: _InitStateCardTextIn();			break;
			case ETutorialMenuState.eSTATE_CARD_TEXT1			: _InitStateCardText1();			break;
			case ETutorialMenuState.eSTATE_CARD_TEXT_OUT		: _InitStateCardTextOut();			break;
			case ETutorialMenuState.eSTATE_DECK_TAP_WAIT		: _InitStateDeckTapWait();			break;
			case ETutorialMenuState.eSTATE_DECK_MOVE_WAIT		: _InitStateDeckMoveWait();			break;
			case ETutorialMenuState.eSTATE_DECK_TOP_WAIT		: _InitStateDeckTopWait();			break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_IN_WAIT	: _InitStateDeckEditInWait();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_TEXT_IN	: _InitStateDeckEditTextIn();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_TEXT1		: _InitStateDeckEditText1();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_TEXT2		: _InitStateDeckEditText2();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_TEXT3		: _InitStateDeckEditText3();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_TEXT_OUT	: _InitStateDeckEditTextOut();		break;
			case ETutorialMenuState.eSTATE_DECK_ASSIST_TAP_WAIT	: _InitStateDeckAssistTapWait();	break;	
			case ETutorialMenuState.eSTATE_DECK_CARD_IN_WAIT	: _InitStateDeckCardInWait();		break;
			case ETutorialMenuState.eSTATE_DECK_CARD_TAP_WAIT	: _InitStateDeckCardTapWait();		break;
			case ETutorialMenuState.eSTATE_DECK_CARD_OUT_WAIT	: _InitStateDeckCardOutWait();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT_IN	: _InitStateDeckEditResultTextIn();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT1	: _InitStateDeckEditResultText1();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT2	: _InitStateDeckEditResultText2();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT3	: _InitStateDeckEditResultText3();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT4	: _InitStateDeckEditResultText4();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT5	: _InitStateDeckEditResultText5();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT_OUT	: _InitStateDeckEditResultTextOut();	break;
			case ETutorialMenuState.eSTATE_DECK_EVOL_IN			: _InitStateDeckEvolIn();			break;
			case ETutorialMenuState.eSTATE_DECK_EVOL_TEXT1		: _InitStateDeckEvolText1();		break;
			case ETutorialMenuState.eSTATE_DECK_EVOL_TEXT2		: _InitStateDeckEvolText2();		break;
			case ETutorialMenuState.eSTATE_DECK_EVOL_TEXT3		: _InitStateDeckEvolText3();		break;
			case ETutorialMenuState.eSTATE_DECK_EVOL_OUT		: _InitStateDeckEvolOut();			break;
			case ETutorialMenuState.eSTATE_DECK_OUT_WAIT		: _InitStateDeckOutWait();			break;
			
			case ETutorialMenuState.eSTATE_FIN_CAT_IN			: _InitStateFinCatIn();				break;
			case ETutorialMenuState.eSTATE_FIN_TEXT_IN			: _InitStateFinTextIn();			break;
			case ETutorialMenuState.eSTATE_FIN_TEXT				: _InitStateFinText();				break;
			case ETutorialMenuState.eSTATE_FIN_TEXT_OUT			: _InitStateFinTextOut();			break;
		}
	}

	//! 状態の後始末
	void _ExitState()
	{
		// eSTATE_CAT_IN needs no cleanup here, and no case matches eSTATE_NONE or eSTATE_NUM, so
		// exiting from idle does nothing.
		switch( m_State )
		{
			case ETutorialMenuState.eSTATE_CAT_IN				: break;

			case ETutorialMenuState.eSTATE_QUEST_TEXT1_IN		: _ExitStateQuestText1In();			break;
			case ETutorialMenuState.eSTATE_QUEST_TEXT1_1		: _ExitStateQuestText1_1();			break;
			case ETutorialMenuState.eSTATE_QUEST_TEXT1_2		: _ExitStateQuestText1_2();			break;
			case ETutorialMenuState.eSTATE_QUEST_TEXT1_3		: _ExitStateQuestText1_3();			break;
			case ETutorialMenuState.eSTATE_QUEST_TEXT1_OUT		: _ExitStateQuestText1Out();		break;
	
			case ETutorialMenuState.eSTATE_QUEST_TEXT2_IN		: _ExitStateQuestText2In();			break;
			case ETutorialMenuState.eSTATE_QUEST_TEXT2			: _ExitStateQuestText2();			break;
			case ETutorialMenuState.eSTATE_QUEST_TEXT3			: _ExitStateQuestText3();			break;
			case ETutorialMenuState.eSTATE_QUEST_IN_WAIT		: _ExitStateQuestInWait();			break;
			case ETutorialMenuState.eSTATE_QUEST_TAP_WAIT		: _ExitStateQuestTapWait();			break;
			case ETutorialMenuState.eSTATE_QUEST_OUT_WAIT		: _ExitStateQuestOutWait();			break;
	
			case ETutorialMenuState.eSTATE_QUEST_COOP_IN_WAIT	: _ExitStateQuestCoopInWait();		break;
			case ETutorialMenuState.eSTATE_QUEST_COOP_TEXT_IN	: _ExitStateQuestCoopTextIn();		break;
			case ETutorialMenuState.eSTATE_QUEST_COOP_TEXT		: _ExitStateQuestCoopText();		break;
			case ETutorialMenuState.eSTATE_QUEST_COOP_TEXT_OUT	: _ExitStateQuestCoopTextOut();		break;
			case ETutorialMenuState.eSTATE_QUEST_COOP_TAP_WAIT	: _ExitStateQuestCoopTapWait();		break;
	
			case ETutorialMenuState.eSTATE_QUEST_DECK_IN_WAIT	: _ExitStateQuestDeckInWait();		break;
			case ETutorialMenuState.eSTATE_QUEST_DECK_TEXT1_IN	: _ExitStateQuestDeckText1In();		break;
			case ETutorialMenuState.eSTATE_QUEST_DECK_TEXT1_1	: _ExitStateQuestDeckText1_1();		break;
			case ETutorialMenuState.eSTATE_QUEST_DECK_TEXT1_2	: _ExitStateQuestDeckText1_2();		break;
			case ETutorialMenuState.eSTATE_QUEST_DECK_TEXT1_OUT	: _ExitStateQuestDeckText1Out();	break;
			case ETutorialMenuState.eSTATE_QUEST_DECK_TAP_WAIT	: _ExitStateQuestDeckTapWait();		break;
	
			case ETutorialMenuState.eSTATE_GACHA_CAT_IN			: _ExitStateGachaCatIn();			break;
			case ETutorialMenuState.eSTATE_GACHA_TEXT_IN		: _ExitStateGachaTextIn();			break;
			case ETutorialMenuState.eSTATE_GACHA_TEXT1			: _ExitStateGachaText1();			break;
			case ETutorialMenuState.eSTATE_GACHA_TEXT2			: _ExitStateGachaText2();			break;
			case ETutorialMenuState.eSTATE_GACHA_WAIT			: _ExitStateGachaWait();			break;
			
			case ETutorialMenuState.eSTATE_CARD_TEXT_IN			: _ExitStateCardTextIn();			break;
			case ETutorialMenuState.eSTATE_CARD_TEXT1			: _ExitStateCardText1();			break;
			case ETutorialMenuState.eSTATE_CARD_TEXT_OUT		: _ExitStateCardTextOut();			break;
			case ETutorialMenuState.eSTATE_DECK_TAP_WAIT		: _ExitStateDeckTapWait();			break;
			case ETutorialMenuState.eSTATE_DECK_MOVE_WAIT		: _ExitStateDeckMoveWait();			break;
			case ETutorialMenuState.eSTATE_DECK_TOP_WAIT		: _ExitStateDeckTopWait();			break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_IN_WAIT	: _ExitStateDeckEditInWait();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_TEXT_IN	: _ExitStateDeckEditTextIn();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_TEXT1		: _ExitStateDeckEditText1();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_TEXT2		: _ExitStateDeckEditText2();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_TEXT3		: _ExitStateDeckEditText3();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_TEXT_OUT	: _ExitStateDeckEditTextOut();		break;
			case ETutorialMenuState.eSTATE_DECK_ASSIST_TAP_WAIT	: _ExitStateDeckAssistTapWait();	break;	
			case ETutorialMenuState.eSTATE_DECK_CARD_IN_WAIT	: _ExitStateDeckCardInWait();		break;
			case ETutorialMenuState.eSTATE_DECK_CARD_TAP_WAIT	: _ExitStateDeckCardTapWait();		break;
			case ETutorialMenuState.eSTATE_DECK_CARD_OUT_WAIT	: _ExitStateDeckCardOutWait();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT_IN	: _ExitStateDeckEditResultTextIn();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT1	: _ExitStateDeckEditResultText1();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT2	: _ExitStateDeckEditResultText2();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT3	: _ExitStateDeckEditResultText3();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT4	: _ExitStateDeckEditResultText4();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT5	: _ExitStateDeckEditResultText5();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT_OUT	: _ExitStateDeckEditResultTextOut();	break;
			case ETutorialMenuState.eSTATE_DECK_EVOL_IN			: _ExitStateDeckEvolIn();			break;
			case ETutorialMenuState.eSTATE_DECK_EVOL_TEXT1		: _ExitStateDeckEvolText1();		break;
			case ETutorialMenuState.eSTATE_DECK_EVOL_TEXT2		: _ExitStateDeckEvolText2();		break;
			case ETutorialMenuState.eSTATE_DECK_EVOL_TEXT3		: _ExitStateDeckEvolText3();		break;
			case ETutorialMenuState.eSTATE_DECK_EVOL_OUT		: _ExitStateDeckEvolOut();			break;
			case ETutorialMenuState.eSTATE_DECK_OUT_WAIT		: _ExitStateDeckOutWait();			break;

			case ETutorialMenuState.eSTATE_FIN_CAT_IN			: _ExitStateFinCatIn();				break;
			case ETutorialMenuState.eSTATE_FIN_TEXT_IN			: _ExitStateFinTextIn();			break;
			case ETutorialMenuState.eSTATE_FIN_TEXT				: _ExitStateFinText();				break;
			case ETutorialMenuState.eSTATE_FIN_TEXT_OUT			: _ExitStateFinTextOut();			break;
		}
		
		// Leaving the state at eSTATE_NONE means that, when _ExitState is called directly rather
		// than through _ChangeState, the machine stops until a Start method is called again.
		m_State	= ETutorialMenuState.eSTATE_NONE;
	}
	
	//! 状態の更新
	void _UpdateState()
	{
		// At most one update handler runs per frame; when it calls _ChangeState, the new step's
		// init has already run before this method returns.
		switch( m_State )
		{
			case ETutorialMenuState.eSTATE_CAT_IN				: _UpdateStateCatIn();				break;
	
			case ETutorialMenuState.eSTATE_QUEST_TEXT1_IN		: _UpdateStateQuestText1In();		break;
			case ETutorialMenuState.eSTATE_QUEST_TEXT1_1		: _UpdateStateQuestText1_1();		break;
			case ETutorialMenuState.eSTATE_QUEST_TEXT1_2		: _UpdateStateQuestText1_2();		break;
			case ETutorialMenuState.eSTATE_QUEST_TEXT1_3		: _UpdateStateQuestText1_3();		break;
			case ETutorialMenuState.eSTATE_QUEST_TEXT1_OUT		: _UpdateStateQuestText1Out();		break;
	
			case ETutorialMenuState.eSTATE_QUEST_TEXT2_IN		: _UpdateStateQuestText2In();		break;
			case ETutorialMenuState.eSTATE_QUEST_TEXT2			: _UpdateStateQuestText2();			break;
			case ETutorialMenuState.eSTATE_QUEST_TEXT3			: _UpdateStateQuestText3();			break;
			case ETutorialMenuState.eSTATE_QUEST_IN_WAIT		: _UpdateStateQuestInWait();		break;
			case ETutorialMenuState.eSTATE_QUEST_TAP_WAIT		: _UpdateStateQuestTapWait();		break;
			case ETutorialMenuState.eSTATE_QUEST_OUT_WAIT		: _UpdateStateQuestOutWait();		break;
	
			case ETutorialMenuState.eSTATE_QUEST_COOP_IN_WAIT	: _UpdateStateQuestCoopInWait();	break;
			case ETutorialMenuState.eSTATE_QUEST_COOP_TEXT_IN	: _UpdateStateQuestCoopTextIn();	break;
			case ETutorialMenuState.eSTATE_QUEST_COOP_TEXT		: _UpdateStateQuestCoopText();		break;
			case ETutorialMenuState.eSTATE_QUEST_COOP_TEXT_OUT	: _UpdateStateQuestCoopTextOut();	break;
			case ETutorialMenuState.eSTATE_QUEST_COOP_TAP_WAIT	: _UpdateStateQuestCoopTapWait();	break;
	
			case ETutorialMenuState.eSTATE_QUEST_DECK_IN_WAIT	: _UpdateStateQuestDeckInWait();	break;
			case ETutorialMenuState.eSTATE_QUEST_DECK_TEXT1_IN	: _UpdateStateQuestDeckText1In();	break;
			case ETutorialMenuState.eSTATE_QUEST_DECK_TEXT1_1	: _UpdateStateQuestDeckText1_1();	break;
			case ETutorialMenuState.eSTATE_QUEST_DECK_TEXT1_2	: _UpdateStateQuestDeckText1_2();	break;
			case ETutorialMenuState.eSTATE_QUEST_DECK_TEXT1_OUT	: _UpdateStateQuestDeckText1Out();	break;
			case ETutorialMenuState.eSTATE_QUEST_DECK_TAP_WAIT	: _UpdateStateQuestDeckTapWait();	break;
			
			case ETutorialMenuState.eSTATE_GACHA_CAT_IN			: _UpdateStateGachaCatIn();			break;
			case ETutorialMenuState.eSTATE_GACHA_TEXT_IN		: _UpdateStateGachaTextIn();		break;
			case ETutorialMenuState.eSTATE_GACHA_TEXT1			: _UpdateStateGachaText1();			break;
			case ETutorialMenuState.eSTATE_GACHA_TEXT2			: _UpdateStateGachaText2();			break;
			case ETutorialMenuState.eSTATE_GACHA_WAIT			: _UpdateStateGachaWait();			break;

			case ETutorialMenuState.eSTATE_CARD_TEXT_IN			: _UpdateStateCardTextIn();			break;
			case ETutorialMenuState.eSTATE_CARD_TEXT1			: _UpdateStateCardText1();			break;
			case ETutorialMenuState.eSTATE_CARD_TEXT_OUT		: _UpdateStateCardTextOut();		break;
			case ETutorialMenuState.eSTATE_DECK_TAP_WAIT		: _UpdateStateDeckTapWait();		break;
			case ETutorialMenuState.eSTATE_DECK_MOVE_WAIT		: _UpdateStateDeckMoveWait();		break;
			case ETutorialMenuState.eSTATE_DECK_TOP_WAIT		: _UpdateStateDeckTopWait();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_IN_WAIT	: _UpdateStateDeckEditInWait();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_TEXT_IN	: _UpdateStateDeckEditTextIn();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_TEXT1		: _UpdateStateDeckEditText1();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_TEXT2		: _UpdateStateDeckEditText2();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_TEXT3		: _UpdateStateDeckEditText3();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_TEXT_OUT	: _UpdateStateDeckEditTextOut();	break;
			case ETutorialMenuState.eSTATE_DECK_ASSIST_TAP_WAIT	: _UpdateStateDeckAssistTapWait();	break;	
			case ETutorialMenuState.eSTATE_DECK_CARD_IN_WAIT	: _UpdateStateDeckCardInWait();		break;
			case ETutorialMenuState.eSTATE_DECK_CARD_TAP_WAIT	: _UpdateStateDeckCardTapWait();	break;
			case ETutorialMenuState.eSTATE_DECK_CARD_OUT_WAIT	: _UpdateStateDeckCardOutWait();	break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT_IN	: _UpdateStateDeckEditResultTextIn();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT1	: _UpdateStateDeckEditResultText1();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT2	: _UpdateStateDeckEditResultText2();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT3	: _UpdateStateDeckEditResultText3();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT4	: _UpdateStateDeckEditResultText4();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT5	: _UpdateStateDeckEditResultText5();		break;
			case ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT_OUT	: _UpdateStateDeckEditResultTextOut();	break;
			case ETutorialMenuState.eSTATE_DECK_EVOL_IN			: _UpdateStateDeckEvolIn();			break;
			case ETutorialMenuState.eSTATE_DECK_EVOL_TEXT1		: _UpdateStateDeckEvolText1();		break;
			case ETutorialMenuState.eSTATE_DECK_EVOL_TEXT2		: _UpdateStateDeckEvolText2();		break;
			case ETutorialMenuState.eSTATE_DECK_EVOL_TEXT3		: _UpdateStateDeckEvolText3();		break;
			case ETutorialMenuState.eSTATE_DECK_EVOL_OUT		: _UpdateStateDeckEvolOut();		break;
			case ETutorialMenuState.eSTATE_DECK_OUT_WAIT		: _UpdateStateDeckOutWait();		break;

			case ETutorialMenuState.eSTATE_FIN_CAT_IN			: _UpdateStateFinCatIn();			break;
			case ETutorialMenuState.eSTATE_FIN_TEXT_IN			: _UpdateStateFinTextIn();			break;
			case ETutorialMenuState.eSTATE_FIN_TEXT				: _UpdateStateFinText();			break;
			case ETutorialMenuState.eSTATE_FIN_TEXT_OUT			: _UpdateStateFinTextOut();			break;
		}
		
		// Added after dispatch, so a step entered during this frame starts the next frame with
		// about one frame of time; at 60 fps the 0.6 second tap delay is roughly 36 frames.
		m_Time	+= Time.deltaTime;
	}

	//! 猫がイン
	void _InitStateCatIn()
	{
		// Starts the quest section: the cat is placed on the normal panel, not the popup panel,
		// and its hands-up pose is hidden.
		m_CatObj	= GameLoader.Instance().AssetLoadObject("UI/prefab/parts/tutorial/tutorial_cat_illust", m_NormalPanel, null);
		m_CatObj.transform.Find("cat_a").animation.Play("tutorial_cat_in");
		m_CatObj.transform.Find("cat_a/cat_hands_up").gameObject.SetActive(false);
		
		// Turns off every footer and menu button so the player can only advance through the
		// tutorial's own prompts.
		_SetButtonCollider(false);
		
		// Hides the footer label window while the cat is shown; _ExitStateQuestText3 shows it
		// again.
		GameObject obj = GameObject.Find("headerfooter").transform.FindChild("footer_label_window").gameObject;
		obj.SetActive(false);
	}
	void _ExitStateCatIn()
	{
	}
	void _UpdateStateCatIn()
	{
		// Moves on once the cat's entry animation has finished playing.
		if( !m_CatObj.transform.Find("cat_a").animation.isPlaying )
		{
			_ChangeState(ETutorialMenuState.eSTATE_QUEST_TEXT1_IN);
		}
	}
	
	//! クエストボタンの説明 イン
	void _InitStateQuestText1In()
	{
		// Loads the larger d21 window for the first quest explanation; it stays alive across the
		// following two text pages, which only swap its label.
		m_WindowObj	= GameLoader.Instance().AssetLoadObject("UI/prefab/parts/tutorial/tutorial_d21", m_PopupPanel, null);
		m_WindowObj.transform.Find("d21_window_a").animation.Play("scale_in");
		m_WindowObj.transform.Find("d21_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID( 211018 );
	}
	void _ExitStateQuestText1In()
	{
	}
	void _UpdateStateQuestText1In()
	{
		// Waits for the scale-in animation to finish before accepting taps, so the first tap
		// cannot land mid-animation.
		if( !m_WindowObj.transform.Find("d21_window_a").animation.isPlaying )
		{
			_ChangeState(ETutorialMenuState.eSTATE_QUEST_TEXT1_1);
		}
	}
	
	//! クエストボタンの説明 1
	void _InitStateQuestText1_1()
	{
	}
	void _ExitStateQuestText1_1()
	{
	}
	void _UpdateStateQuestText1_1()
	{
		// Advances only on a press after 0.6 seconds in this step, so a quick second tap cannot
		// skip the page that just appeared.
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f )
		{
			_ChangeState(ETutorialMenuState.eSTATE_QUEST_TEXT1_2);
		}
	}

	//! クエストボタンの説明 2
	void _InitStateQuestText1_2()
	{
		// Reuses the window loaded in _InitStateQuestText1In and only replaces its label text.
		m_WindowObj.transform.Find("d21_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID( 211069 );
	}
	void _ExitStateQuestText1_2()
	{
	}
	void _UpdateStateQuestText1_2()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f )
		{
			_ChangeState(ETutorialMenuState.eSTATE_QUEST_TEXT1_3);
		}
	}
	
	//! クエストボタンの説明 3
	void _InitStateQuestText1_3()
	{
		m_WindowObj.transform.Find("d21_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID( 211070 );
	}
	void _ExitStateQuestText1_3()
	{
	}
	void _UpdateStateQuestText1_3()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f )
		{
			_ChangeState(ETutorialMenuState.eSTATE_QUEST_TEXT1_OUT);
		}
	}
	
	//! クエストボタンの説明 アウト
	void _InitStateQuestText1Out()
	{
		// Starts the closing animation; the window is destroyed in this step's exit, after the
		// update below sees the animation stop.
		m_WindowObj.transform.Find("d21_window_a").animation.Play("scale_out");
	}
	void _ExitStateQuestText1Out()
	{
		// Destroying here rather than in init keeps the window visible for the whole scale-out
		// animation.
		GameObject.Destroy( m_WindowObj );
		m_WindowObj	= null;		
	}
	void _UpdateStateQuestText1Out()
	{
		if( !m_WindowObj.transform.Find("d21_window_a").animation.isPlaying )
		{
			_ChangeState(ETutorialMenuState.eSTATE_QUEST_TEXT2_IN);
		}
	}

	//! クエストボタンのタップの説明 イン
	void _InitStateQuestText2In()
	{
		// Replaces the d21 window with the small cat window for the tap instructions; this window
		// is destroyed in _ExitStateQuestText3.
		m_WindowObj	= GameLoader.Instance().AssetLoadObject("UI/prefab/parts/tutorial/tutorial_cat_window_small", m_PopupPanel, null);
		m_WindowObj.transform.Find("window_small_a").animation.Play("scale_in");
		m_WindowObj.transform.Find("window_small_a/text").GetComponent<UILabel>().text = TextData.GetTextByID( 211019 );
	}
	void _ExitStateQuestText2In()
	{
	}
	void _UpdateStateQuestText2In()
	{
		if( m_WindowObj.transform.Find("window_small_a").animation.isPlaying )
		{
			_ChangeState(ETutorialMenuState.eSTATE_QUEST_TEXT2);
		}
	}
	
	//! クエストボタンのタップの説明
	void _InitStateQuestText2()
	{
	}
	void _ExitStateQuestText2()
	{
	}
	void _UpdateStateQuestText2()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f )
		{
			_ChangeState(ETutorialMenuState.eSTATE_QUEST_TEXT3);
		}
	}
	
	//! クエストボタンのタップの説明2
	void _InitStateQuestText3()
	{
		// Clears the handshake before enabling the quest button, so a value left from earlier
		// cannot advance the step without a new tap.
		m_IsGoNextState		= false;
		m_WindowObj.transform.Find("window_small_a/text").GetComponent<UILabel>().text = TextData.GetTextByID( 211020 );
		// Shows the pointer over the quest button and enables only that button's collider; the
		// rest stay off from _InitStateCatIn.
		m_HandSign.transform.Find("d23_skill_sigh").gameObject.SetActive(true);
		m_MenuQuestObj.GetComponent<BoxCollider>().enabled = true;
	}
	void _ExitStateQuestText3()
	{
		// Ends the quest intro: removes the cat and window, hides the pointer, disables the quest
		// button again and restores the footer label window.
		GameObject.Destroy( m_CatObj );
		m_CatObj	= null;
		
		m_HandSign.transform.Find("d23_skill_sigh").gameObject.SetActive(false);
		
		GameObject.Destroy( m_WindowObj );
		m_WindowObj	= null;

		m_MenuQuestObj.GetComponent<BoxCollider>().enabled = false;
		GameObject obj = GameObject.Find("headerfooter").transform.FindChild("footer_label_window").gameObject;
		obj.SetActive(true);
	}
	void _UpdateStateQuestText3()
	{
		if( m_IsGoNextState )
		{
			_ChangeState(ETutorialMenuState.eSTATE_QUEST_IN_WAIT);
		}
	}

	//! クエスト画面開始待ち
	void _InitStateQuestInWait()
	{
		// Keeps all footer buttons off while the quest page opens, including the quest button that
		// was just re-enabled.
		_SetButtonCollider(false);
	}
	void _ExitStateQuestInWait()
	{
	}
	void _UpdateStateQuestInWait()
	{
		MenuPageQuest questPage = MenuManager.Instance().questPage;
		// Waits until the quest page's stage list reaches its loop state before showing the next
		// pointer.
		if( questPage.state == MenuPageQuest.EQuestPageState.eSTATE_STAGE_LOOP )
		{
			_ChangeState(ETutorialMenuState.eSTATE_QUEST_TAP_WAIT);
		}
	}
	
	//! クエストボタンのタップ待ち
	void _InitStateQuestTapWait()
	{
		// Clears the handshake, but this step advances by watching the quest page state, not the
		// flag.
		m_IsGoNextState = false;
		m_HandSign.transform.Find("s23_skill_sigh").gameObject.SetActive(true);
	}
	void _ExitStateQuestTapWait()
	{
		m_HandSign.transform.Find("s23_skill_sigh").gameObject.SetActive(false);
	}
	void _UpdateStateQuestTapWait()
	{
		// Accepting the two cooperator states as well as STAGE_OUT means the step still advances
		// if the page has already gone past STAGE_OUT when this check runs.
		if( MenuManager.Instance().questPage.state == MenuPageQuest.EQuestPageState.eSTATE_STAGE_OUT
			|| MenuManager.Instance().questPage.state == MenuPageQuest.EQuestPageState.eSTATE_COOP_IN 
			|| MenuManager.Instance().questPage.state == MenuPageQuest.EQuestPageState.eSTATE_COOP_LOOP )
		{
			_ChangeState(ETutorialMenuState.eSTATE_QUEST_OUT_WAIT);
		}
	}
	
	//! クエストボタンの落ちるアニメーションからの待ち
	void _InitStateQuestOutWait()
	{
	}
	void _ExitStateQuestOutWait()
	{
	}
	void _UpdateStateQuestOutWait()
	{
		// Waits for the cooperator list to start or loop.
		if( MenuManager.Instance().questPage.state == MenuPageQuest.EQuestPageState.eSTATE_COOP_IN
			|| MenuManager.Instance().questPage.state == MenuPageQuest.EQuestPageState.eSTATE_COOP_LOOP )
		{
			_ChangeState(ETutorialMenuState.eSTATE_QUEST_COOP_IN_WAIT);
		}
		// Runs on every frame of this step, including the one that changes state, so footer
		// colliders stay off throughout the page change.
		_SetButtonCollider(false);
	}
	
	//! 協力者画面開始待ち
	void _InitStateQuestCoopInWait()
	{
		// Disables the call button on rows 00 to 04 of the friend list, formatted with D2 (i = 3
		// gives friend_table_03); rows that are not found are skipped.
		for( int i = 0; i < 5; i++ )
		{
			GameObject friendButton = GameObject.Find( "friend_table_" + i.ToString("D2") );
			if( friendButton != null )
			{
				friendButton.transform.Find("call_btn").GetComponent<MenuPageQuestCoopButton>().enabled = false;
				friendButton.transform.Find("call_btn").GetComponent<CommonButton>().isColliEnable = false;
			}
		}	
		// Same lock for the traveller rows; both lists stay locked until the explanation closes in
		// _ExitStateQuestCoopTextOut.
		for( int i = 0; i < 5; i++ )
		{
			GameObject travellerButton = GameObject.Find( "traveller_table_" + i.ToString("D2") );
			if( travellerButton != null )
			{
				travellerButton.transform.Find("call_btn").GetComponent<MenuPageQuestCoopButton>().enabled = false;
				travellerButton.transform.Find("call_btn").GetComponent<CommonButton>().isColliEnable = false;
			}
		}		
		// Also stops the cooperator list from being dragged while the explanation is up.
		GameObject.Find( "quest/quest_select_cooperator" ).transform.Find("scroll_panel").GetComponent<UIDraggablePanel>().enabled = false;
	}
	void _ExitStateQuestCoopInWait()
	{
	}
	void _UpdateStateQuestCoopInWait()
	{
		if( MenuManager.Instance().questPage.state == MenuPageQuest.EQuestPageState.eSTATE_COOP_LOOP )
		{
			_ChangeState(ETutorialMenuState.eSTATE_QUEST_COOP_TEXT_IN);
		}
		// Turns the 2D camera mask off on every frame of this wait; _ExitStateQuestCoopTextOut
		// turns it back on.
		CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
	}

	//! 協力者の説明
	void _InitStateQuestCoopTextIn()
	{
		m_WindowObj	= GameLoader.Instance().AssetLoadObject("UI/prefab/parts/tutorial/tutorial_cat_window_small", m_PopupPanel, null);
		m_WindowObj.transform.Find("window_small_a").animation.Play("scale_in");
		m_WindowObj.transform.Find("window_small_a/text").GetComponent<UILabel>().text = TextData.GetTextByID( 211021 );
	}
	void _ExitStateQuestCoopTextIn()
	{
	}	
	void _UpdateStateQuestCoopTextIn()
	{
		if( !m_WindowObj.transform.Find("window_small_a").animation.isPlaying )
		{
			_ChangeState(ETutorialMenuState.eSTATE_QUEST_COOP_TEXT);
		}
	}
	
	//! 協力者の説明
	void _InitStateQuestCoopText()
	{
	}
	void _ExitStateQuestCoopText()
	{
	}
	void _UpdateStateQuestCoopText()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f )
		{
			_ChangeState(ETutorialMenuState.eSTATE_QUEST_COOP_TEXT_OUT);
		}
	}
	
	//! 協力者の説明
	void _InitStateQuestCoopTextOut()
	{
		m_WindowObj.transform.Find("window_small_a").animation.Play("scale_out");
	}
	void _ExitStateQuestCoopTextOut()
	{
		// After the window goes, re-enables every call button and the list scrolling that
		// _InitStateQuestCoopInWait locked, then restores the 2D camera mask.
		GameObject.Destroy( m_WindowObj );
		m_WindowObj	= null;	
		
		for( int i = 0; i < 5; i++ )
		{
			GameObject friendButton = GameObject.Find( "friend_table_" + i.ToString("D2") );
			if( friendButton != null )
			{
				friendButton.transform.Find("call_btn").GetComponent<MenuPageQuestCoopButton>().enabled = true;
				friendButton.transform.Find("call_btn").GetComponent<CommonButton>().isColliEnable = true;
			}
		}	
		for( int i = 0; i < 5; i++ )
		{
			GameObject travellerButton = GameObject.Find( "traveller_table_" + i.ToString("D2") );
			if( travellerButton != null )
			{
				travellerButton.transform.Find("call_btn").GetComponent<MenuPageQuestCoopButton>().enabled = true;
				travellerButton.transform.Find("call_btn").GetComponent<CommonButton>().isColliEnable = true;
			}
		}		
		GameObject.Find( "quest/quest_select_cooperator" ).transform.Find("scroll_panel").GetComponent<UIDraggablePanel>().enabled = true;
		CameraMask.Instance().CameraMaskOn(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
	}
	void _UpdateStateQuestCoopTextOut()
	{
		if( !m_WindowObj.transform.Find("window_small_a").animation.isPlaying )
		{
			_ChangeState(ETutorialMenuState.eSTATE_QUEST_COOP_TAP_WAIT);
		}
	}

	//! 協力者のタップ待ち中
	void _InitStateQuestCoopTapWait()
	{
		// The player picks a cooperator by tapping a re-enabled call button; the step advances
		// when outside code sets isGoNextState.
		m_IsGoNextState = false;
	}
	void _ExitStateQuestCoopTapWait()
	{
	}
	void _UpdateStateQuestCoopTapWait()
	{
		if( m_IsGoNextState )
		{
			_ChangeState(ETutorialMenuState.eSTATE_QUEST_DECK_IN_WAIT);
		}
	}

	//! デッキ選択画面待ち中
	void _InitStateQuestDeckInWait()
	{
		// Locks the start-confirm screen's ok, back, next and card-table colliders; only ok_btn is
		// turned back on later, in _ExitStateQuestDeckText1Out.
		GameObject.Find( "quest/quest_start_confirm" ).transform.Find("ok_btn").GetComponent<BoxCollider>().enabled = false;
		GameObject.Find( "quest/quest_start_confirm" ).transform.Find("back_btn").GetComponent<BoxCollider>().enabled = false;
		GameObject.Find( "quest/quest_start_confirm" ).transform.Find("btn_table").transform.Find("next_btn").GetComponent<BoxCollider>().enabled = false;
		GameObject.Find( "quest/quest_start_confirm" ).transform.Find("card_table").GetComponent<BoxCollider>().enabled = false;
	}
	void _ExitStateQuestDeckInWait()
	{
	}
	void _UpdateStateQuestDeckInWait()
	{
		if( MenuManager.Instance().questPage.state == MenuPageQuest.EQuestPageState.eSTATE_CONFIRM_LOOP )
		{
			_ChangeState(ETutorialMenuState.eSTATE_QUEST_DECK_TEXT1_IN);
		}
		// Like the cooperator wait, this keeps the 2D camera mask off on every frame while
		// waiting.
		CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
	}
	
	//! デッキ選択画面の説明 イン
	void _InitStateQuestDeckText1In()
	{
		// Loads a fresh d21 window for the deck-confirm explanation, the same prefab as the first
		// quest text.
		m_WindowObj	= GameLoader.Instance().AssetLoadObject("UI/prefab/parts/tutorial/tutorial_d21", m_PopupPanel, null);
		m_WindowObj.transform.Find("d21_window_a").animation.Play("scale_in");
		m_WindowObj.transform.Find("d21_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID( 211101 );
	}
	void _ExitStateQuestDeckText1In()
	{
	}
	void _UpdateStateQuestDeckText1In()
	{
		if( !m_WindowObj.transform.Find("d21_window_a").animation.isPlaying )
		{
			_ChangeState(ETutorialMenuState.eSTATE_QUEST_DECK_TEXT1_1);
		}
	}
	
	//! デッキ選択画面の説明 1
	void _InitStateQuestDeckText1_1()
	{
	}
	void _ExitStateQuestDeckText1_1()
	{
	}
	void _UpdateStateQuestDeckText1_1()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f )
		{
			_ChangeState(ETutorialMenuState.eSTATE_QUEST_DECK_TEXT1_2);
		}
	}

	//! デッキ選択画面の説明 2
	void _InitStateQuestDeckText1_2()
	{
		m_WindowObj.transform.Find("d21_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID( 211129 );
	}
	void _ExitStateQuestDeckText1_2()
	{
	}
	void _UpdateStateQuestDeckText1_2()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f )
		{
			_ChangeState(ETutorialMenuState.eSTATE_QUEST_DECK_TEXT1_OUT);
		}
	}

	//! デッキ選択画面の説明 アウト
	void _InitStateQuestDeckText1Out()
	{
		m_WindowObj.transform.Find("d21_window_a").animation.Play("scale_out");
	}
	void _ExitStateQuestDeckText1Out()
	{
		GameObject.Destroy( m_WindowObj );
		m_WindowObj	= null;		
		// With the window gone, enabling ok_btn leaves it as the only active control on the
		// confirm screen for the next tap step.
		GameObject.Find( "quest/quest_start_confirm" ).transform.Find("ok_btn").GetComponent<BoxCollider>().enabled = true;
	}
	void _UpdateStateQuestDeckText1Out()
	{
		if( !m_WindowObj.transform.Find("d21_window_a").animation.isPlaying )
		{
			_ChangeState(ETutorialMenuState.eSTATE_QUEST_DECK_TAP_WAIT);
		}
	}

	//! デッキ選択画面タップ待ち
	void _InitStateQuestDeckTapWait()
	{
		m_IsGoNextState = false;
		// Shows the pointer for the confirm button while waiting for outside code to report the
		// tap.
		m_HandSign.transform.Find("d24_3_skill_sigh").gameObject.SetActive(true);
	}
	void _ExitStateQuestDeckTapWait()
	{
		m_HandSign.transform.Find("d24_3_skill_sigh").gameObject.SetActive(false);
	}
	void _UpdateStateQuestDeckTapWait()
	{
		if( m_IsGoNextState )
		{
			// Calls _ExitState directly instead of _ChangeState, so the machine drops to
			// eSTATE_NONE and the quest part ends here; the gacha part starts only through
			// StartGacha.
			_ExitState();
		}
	}
	
	//-----------------------------------------------------------------
	//! ガチャ時の猫のイン
	void _InitStateGachaCatIn()
	{
		// Start of the gacha section, entered from StartGacha; it repeats the quest intro's setup:
		// cat, footer buttons off, footer label window hidden.
		m_CatObj	= GameLoader.Instance().AssetLoadObject("UI/prefab/parts/tutorial/tutorial_cat_illust", m_NormalPanel, null);
		m_CatObj.transform.Find("cat_a").animation.Play("tutorial_cat_in");
		m_CatObj.transform.Find("cat_a/cat_hands_up").gameObject.SetActive(false);
		
		_SetButtonCollider(false);
		
		GameObject obj = GameObject.Find("headerfooter").transform.FindChild("footer_label_window").gameObject;
		obj.SetActive(false);
	}
	void _ExitStateGachaCatIn()
	{
	}
	void _UpdateStateGachaCatIn()
	{
		if( !m_CatObj.transform.Find("cat_a").animation.isPlaying )
		{
			_ChangeState(ETutorialMenuState.eSTATE_GACHA_TEXT_IN);
		}
	}
	
	//! ガチャの説明 イン
	void _InitStateGachaTextIn()
	{
		// The gacha explanation uses the result-style cat window, whose root child is
		// window_mid_a.
		m_WindowObj	= GameLoader.Instance().AssetLoadObject("UI/prefab/parts/tutorial/tutorial_cat_window_result", m_PopupPanel, null);
		m_WindowObj.transform.Find("window_mid_a").animation.Play("scale_in");
		m_WindowObj.transform.Find("window_mid_a/text").GetComponent<UILabel>().text = TextData.GetTextByID( 211034 );
	}
	void _ExitStateGachaTextIn()
	{
	}
	void _UpdateStateGachaTextIn()
	{
		if( !m_WindowObj.transform.Find("window_mid_a").animation.isPlaying )
		{
			_ChangeState(ETutorialMenuState.eSTATE_GACHA_TEXT1);
		}
	}
	
	//! ガチャの説明 1
	void _InitStateGachaText1()
	{
	}
	void _ExitStateGachaText1()
	{
	}
	void _UpdateStateGachaText1()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f )
		{
			_ChangeState(ETutorialMenuState.eSTATE_GACHA_TEXT2);
		}
	}

	//! ガチャの説明 2
	void _InitStateGachaText2()
	{
		// Hides the hands-up pose and shows the normal pose; the cat object itself is kept until
		// this step's exit.
		m_CatObj.transform.Find("cat_a/cat_hands_up").gameObject.SetActive(false);
		m_CatObj.transform.Find("cat_a/cat_normal").gameObject.SetActive(true);
		
		m_WindowObj.transform.Find("window_mid_a/text").GetComponent<UILabel>().text = TextData.GetTextByID( 211035 );
		
		// Points at the gacha button and enables only its collider, then clears the handshake so
		// only a new tap reported from outside advances the step.
		m_HandSign.transform.Find("d37_skill_sigh").gameObject.SetActive(true);
		m_MenuGachaObj.GetComponent<BoxCollider>().enabled = true;
		m_IsGoNextState = false;
	}
	void _ExitStateGachaText2()
	{
		// Tears down the gacha intro: cat, window and pointer go, the gacha button is disabled
		// again and the footer label window is shown.
		GameObject.Destroy( m_CatObj );
		m_CatObj	= null;
		
		GameObject.Destroy( m_WindowObj );
		m_WindowObj	= null;
		
		m_HandSign.transform.Find("d37_skill_sigh").gameObject.SetActive(false);
		m_MenuGachaObj.GetComponent<BoxCollider>().enabled = false;
		GameObject obj = GameObject.Find("headerfooter").transform.FindChild("footer_label_window").gameObject;
		obj.SetActive(true);
	}
	void _UpdateStateGachaText2()
	{
		if( m_IsGoNextState )
		{
			_ChangeState(ETutorialMenuState.eSTATE_GACHA_WAIT);
		}
	}
	
	//! ガチャの説明の終了を待つ
	void _InitStateGachaWait()
	{
	}
	void _ExitStateGachaWait()
	{
	}
	void _UpdateStateGachaWait()
	{
		// No init work: this step only polls until the gacha page reaches its detail loop, then
		// starts the card explanation.
		if( MenuManager.Instance().gachaPage.state == MenuPageGacha.EGachaPageState.eSTATE_DETAIL_LOOP )
		{
			_ChangeState(ETutorialMenuState.eSTATE_CARD_TEXT_IN);
		}
	}
	
	//! カードの説明 イン
	void _InitStateCardTextIn()
	{
		m_WindowObj	= GameLoader.Instance().AssetLoadObject("UI/prefab/parts/tutorial/tutorial_cat_window_mid", m_PopupPanel, null);
		m_WindowObj.transform.Find("d32_window_a").animation.Play("scale_in");
		m_WindowObj.transform.Find("d32_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID( 211036 );
		
		// Locks the footer buttons again once the gacha page is showing its detail.
		_SetButtonCollider(false);
	}
	void _ExitStateCardTextIn()
	{
	}
	void _UpdateStateCardTextIn()
	{
		if( !m_WindowObj.transform.Find("d32_window_a").animation.isPlaying )
		{
			_ChangeState(ETutorialMenuState.eSTATE_CARD_TEXT1);
		}
	}
	
	//! カードの説明 1
	void _InitStateCardText1()
	{
	}
	void _ExitStateCardText1()
	{
	}
	void _UpdateStateCardText1()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f )
		{
			_ChangeState(ETutorialMenuState.eSTATE_CARD_TEXT_OUT);
		}
	}
	
	//! カードの説明 アウト
	void _InitStateCardTextOut()
	{
		// Unlike the other out steps, this exit does not destroy the window; m_WindowObj is
		// overwritten when the next window is loaded.
		m_WindowObj.transform.Find("d32_window_a").animation.Play("scale_out");
	}
	void _ExitStateCardTextOut()
	{
	}
	void _UpdateStateCardTextOut()
	{
		if( !m_WindowObj.transform.Find("d32_window_a").animation.isPlaying )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_TAP_WAIT);
		}
	}
	
	//! デッキ画面、タップ待ち
	void _InitStateDeckTapWait()
	{
		// Loads a second hand-sign instance into m_HandSign and shows only the s39 pointer on it.
		m_HandSign	= GameLoader.Instance().AssetLoadObject("UI/prefab/parts/tutorial/tutorial_hand_sigh", m_PopupPanel, null);
		m_HandSign.transform.Find("d23_skill_sigh").gameObject.SetActive(false);
		m_HandSign.transform.Find("d24_3_skill_sigh").gameObject.SetActive(false);
		m_HandSign.transform.Find("d25_3_9skill_sigh").gameObject.SetActive(false);
		m_HandSign.transform.Find("d25_4_10skill_sigh").gameObject.SetActive(false);
		m_HandSign.transform.Find("d25_5_11skill_sigh").gameObject.SetActive(false);
		m_HandSign.transform.Find("d37_skill_sigh").gameObject.SetActive(false);
		m_HandSign.transform.Find("s23_skill_sigh").gameObject.SetActive(false);
		m_HandSign.transform.Find("s24_3_skill_sigh").gameObject.SetActive(false);
		m_HandSign.transform.Find("s39_skill_sigh").gameObject.SetActive(true);
		m_HandSign.transform.Find("s44_skill_sigh").gameObject.SetActive(false);
		// Enables only the deck button's collider; its exit turns the collider off again.
		m_MenuDeckObj.GetComponent<BoxCollider>().enabled = true;
		m_IsGoNextState = false;
	}
	void _ExitStateDeckTapWait()
	{
		m_HandSign.transform.Find("s39_skill_sigh").gameObject.SetActive(false);
		m_MenuDeckObj.GetComponent<BoxCollider>().enabled = false;
	}
	void _UpdateStateDeckTapWait()
	{
		if( m_IsGoNextState )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_MOVE_WAIT);
		}
	}
		
	//! デッキ画面、トップ画面移動完了待ち
	void _InitStateDeckMoveWait()
	{
		// Also the restart point chosen by StartGacha; it only locks the footer buttons and waits
		// for the deck top page.
		_SetButtonCollider(false);
	}
	void _ExitStateDeckMoveWait()
	{
	}
	void _UpdateStateDeckMoveWait()
	{
		// Waits until the deck top page reaches its loop state.
		if( MenuManager.Instance().deckTopPage.state == MenuPageDeckTop.EDeckTopPageState.eSTATE_TOP_LOOP )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_TOP_WAIT);
		}
	}

	//! デッキ画面、トップ画面タップ待ち
	void _InitStateDeckTopWait()
	{
		// Points at the deck top control; the step advances when outside code sets isGoNextState.
		m_HandSign.transform.Find("s44_skill_sigh").gameObject.SetActive(true);
		m_IsGoNextState = false;
	}
	void _ExitStateDeckTopWait()
	{
		m_HandSign.transform.Find("s44_skill_sigh").gameObject.SetActive(false);
	}
	void _UpdateStateDeckTopWait()
	{
		if( m_IsGoNextState )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_EDIT_IN_WAIT);
		}
	}

	//! デッキ画面、編集画面移動完了待ち
	void _InitStateDeckEditInWait()
	{
		_SetButtonCollider(false);
	}
	void _ExitStateDeckEditInWait()
	{
	}
	void _UpdateStateDeckEditInWait()
	{
		// Waits for the deck edit page's loop state before loading the edit explanation window.
		if( MenuManager.Instance().deckEditPage.state == MenuPageDeckEdit.EDeckEditPageState.eSTATE_EDIT_LOOP )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_EDIT_TEXT_IN);
		}
	}
	
	//! デッキ画面、編集の説明 イン
	void _InitStateDeckEditTextIn()
	{
		m_WindowObj	= GameLoader.Instance().AssetLoadObject("UI/prefab/parts/tutorial/tutorial_cat_window_mid", m_PopupPanel, null);
		m_WindowObj.transform.Find("d32_window_a").animation.Play("scale_in");
		// The first edit text comes from ID 173150, outside the 211xxx range the other tutorial
		// texts use.
		m_WindowObj.transform.Find("d32_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID( 173150 );
	}
	void _ExitStateDeckEditTextIn()
	{
	}
	void _UpdateStateDeckEditTextIn()
	{
		if( !m_WindowObj.transform.Find("d32_window_a").animation.isPlaying )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_EDIT_TEXT1);
		}
	}
	
	//! デッキ画面、編集の説明 1
	void _InitStateDeckEditText1()
	{
	}
	void _ExitStateDeckEditText1()
	{
	}
	void _UpdateStateDeckEditText1()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_EDIT_TEXT2);
		}
	}

	//! デッキ画面、編集の説明 2
	void _InitStateDeckEditText2()
	{
		m_WindowObj.transform.Find("d32_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID( 211115 );
	}
	void _ExitStateDeckEditText2()
	{
	}
	void _UpdateStateDeckEditText2()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_EDIT_TEXT3);
		}
	}

	//! デッキ画面、編集の説明 3
	void _InitStateDeckEditText3()
	{
		m_WindowObj.transform.Find("d32_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID( 211038 );
	}
	void _ExitStateDeckEditText3()
	{
	}
	void _UpdateStateDeckEditText3()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_EDIT_TEXT_OUT);
		}
	}

	//! デッキ画面、編集の説明 アウト
	void _InitStateDeckEditTextOut()
	{
		m_WindowObj.transform.Find("d32_window_a").animation.Play("scale_out");
	}
	void _ExitStateDeckEditTextOut()
	{
		// Destroyed in this exit so no window covers the support card slot that the next step
		// points at.
		GameObject.Destroy( m_WindowObj );
		m_WindowObj	= null;
	}
	void _UpdateStateDeckEditTextOut()
	{
		if( !m_WindowObj.transform.Find("d32_window_a").animation.isPlaying )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_ASSIST_TAP_WAIT);
		}
	}

	//! デッキ画面、サポートカードタップ待ち
	void _InitStateDeckAssistTapWait()
	{
		GameObject deckEditObj	= GameObject.Find( "deck/deck_edit" );
		// Shows the tutorial pointer that sits inside the deck edit page's scroll panel.
		deckEditObj.transform.Find("scroll_panel/tutorial_s45_sigh").gameObject.SetActive(true);

		m_IsGoNextState = false;
		
		GameObject pageObject = MenuManager.Instance().deckEditPage.pageObject;
		
		// Makes slot card_01 of the active row tappable and disables its FlickObject component;
		// both are looked up on the deck edit page object.
		CommonButton commonButton = pageObject.transform.FindChild("scroll_panel/card_table/active_card/card_01").GetComponent<CommonButton>();
		FlickObject  flickObject  = pageObject.transform.FindChild("scroll_panel/card_table/active_card/card_01").GetComponent<FlickObject> ();
		
		commonButton.isColliEnable  = true;
		flickObject.enabled         = false;
		
		// Locks the footer buttons so the card slot is the only tap target that advances this
		// step.
		_SetButtonCollider(false);
	}
	void _ExitStateDeckAssistTapWait()
	{
		GameObject deckEditObj	= GameObject.Find( "deck/deck_edit" );
		deckEditObj.transform.Find("scroll_panel/tutorial_s45_sigh").gameObject.SetActive(false);		
	}
	void _UpdateStateDeckAssistTapWait()
	{
		if( m_IsGoNextState )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_CARD_IN_WAIT);
		}
	}

	//! デッキ画面、カードリスト画面への移動待ち 
	void _InitStateDeckCardInWait()
	{
		_SetButtonCollider(false);
	}
	void _ExitStateDeckCardInWait()
	{
	}
	void _UpdateStateDeckCardInWait()
	{
		// Waits until the deck edit page has switched to its card list.
		if( MenuManager.Instance().deckEditPage.state == MenuPageDeckEdit.EDeckEditPageState.eSTATE_CARD_LIST_LOOP )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_CARD_TAP_WAIT);
		}
	}

	//! デッキ画面、カードタップ待ち
	void _InitStateDeckCardTapWait()
	{
		GameObject deckCardListObj = GameObject.Find( "deck/deck_card_list" );
		Transform tapSign = deckCardListObj.transform.Find("tutorial_s46_sigh");
		tapSign.gameObject.SetActive(true);
		m_IsGoNextState = false;
		DeckData  deckData = DataManager.Instance().deckDataManager.GetSelectedDeckData();
		// Counts the cards already set in the selected deck; the pointer position and the one card
		// left tappable are both derived from it.
		int setCardNum = deckData.GetSetCardData().Length;
		Vector3 pos = tapSign.localPosition;
		// Places the pointer on a five-column grid of 108-unit cells, at index setCardNum + 1
		// relative to its current position. Example: 3 set cards give index 4, so x moves 432 and
		// y stays put; 4 set cards give index 5, so x stays and y moves down 108.
		int offsetY = ( setCardNum+1) / 5;
		int offsetX = ( setCardNum + 1 ) % 5;
		tapSign.localPosition = new Vector3( pos.x + 108*offsetX,pos.y - 108*offsetY,pos.z );
		
		Transform grid = deckCardListObj.transform.Find( "page_top/scroll_panel/scroll_grid" );
		GameObject card = null;
		int num = 0;
		// Walks card_000, card_001 and so on in the grid until a name is missing or a card is
		// inactive, turning off the button collider of every card except the one at index
		// setCardNum.
		while( true )
		{
			Transform cardTrans = grid.Find( "card_" + num.ToString("D3") );
			if( cardTrans == null ) break;
			card = cardTrans.gameObject;
			if( card == null ) break;
			if( card.gameObject.activeInHierarchy == false ) break;
			if( num != setCardNum )
			{
				card.GetComponent<CommonButton>().isColliEnable = false;
			}
			num++;
		}
		// The back button's collider is switched off so the player must pick a card to leave the
		// list.
		GameObject backButton = deckCardListObj.transform.Find( "back_btn" ).gameObject;
		backButton.GetComponent<BoxCollider>().enabled = false;
		
		_SetButtonCollider(false);
	}
	void _ExitStateDeckCardTapWait()
	{
		GameObject deckCardListObj = GameObject.Find( "deck/deck_card_list" );
		// Checks for null because the card list may already be gone when this step exits.
		if( deckCardListObj != null )
		{
			Transform tapSign = deckCardListObj.transform.Find("tutorial_s46_sigh");
			tapSign.gameObject.SetActive(false);
		}
	}
	void _UpdateStateDeckCardTapWait()
	{
		if( m_IsGoNextState )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_CARD_OUT_WAIT);
		}
	}

	//! デッキ画面、カードタップの戻り待ち
	void _InitStateDeckCardOutWait()
	{
	}
	void _ExitStateDeckCardOutWait()
	{
	}
	void _UpdateStateDeckCardOutWait()
	{
		// Waits until the page is back at its edit loop before showing the result explanation.
		if( MenuManager.Instance().deckEditPage.state == MenuPageDeckEdit.EDeckEditPageState.eSTATE_EDIT_LOOP )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT_IN);
		}
	}

	//! デッキ画面、編集結果の説明 イン
	void _InitStateDeckEditResultTextIn()
	{
		m_WindowObj	= GameLoader.Instance().AssetLoadObject("UI/prefab/parts/tutorial/tutorial_cat_window_mid", m_PopupPanel, null);
		m_WindowObj.transform.Find("d32_window_a").animation.Play("scale_in");
		m_WindowObj.transform.Find("d32_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID( 211039 );
		
		_SetButtonCollider(false);		
	}
	void _ExitStateDeckEditResultTextIn()
	{
	}
	void _UpdateStateDeckEditResultTextIn()
	{
		if( m_WindowObj.transform.Find("d32_window_a").animation.isPlaying )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT1);
		}
	}
	
	//! デッキ画面、編集結果の説明 1
	void _InitStateDeckEditResultText1()
	{
	}
	void _ExitStateDeckEditResultText1()
	{
	}
	void _UpdateStateDeckEditResultText1()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT2);
		}
	}

	//! デッキ画面、編集結果の説明 2
	void _InitStateDeckEditResultText2()
	{
		m_WindowObj.transform.Find("d32_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID( 211040 );
	}
	void _ExitStateDeckEditResultText2()
	{
	}
	void _UpdateStateDeckEditResultText2()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT3);
		}
	}

	//! デッキ画面、編集結果の説明 3
	void _InitStateDeckEditResultText3()
	{
		m_WindowObj.transform.Find("d32_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID( 211117 );
	}
	void _ExitStateDeckEditResultText3()
	{
	}
	void _UpdateStateDeckEditResultText3()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT4);
		}
	}

	//! デッキ画面、編集結果の説明 4
	void _InitStateDeckEditResultText4()
	{
		// Loads the d45 highlight, shows its area button and hides its own small window, so only
		// the mid window shows text.
		m_FlashObj	= GameLoader.Instance().AssetLoadObject("UI/prefab/parts/tutorial/tutorial_d45", m_PopupPanel, null);
		m_FlashObj.transform.Find("d45_area_btn").gameObject.SetActive(true);
		m_FlashObj.transform.Find("window_small_a").gameObject.SetActive(false);

		m_WindowObj.transform.Find("d32_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID( 211101 );
		
		// Keeps the handle to the sign sound so _ExitStateDeckEditResultText5 can stop and destroy
		// it.
		m_SoundSign	= SoundCommon.PlaySound( SE_TUTORIAL_SIGN, false );		
	}
	void _ExitStateDeckEditResultText4()
	{
	}
	void _UpdateStateDeckEditResultText4()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT5);
		}
	}

	//! デッキ画面、編集結果の説明 5
	void _InitStateDeckEditResultText5()
	{
		m_WindowObj.transform.Find("d32_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID( 211119 );
	}
	void _ExitStateDeckEditResultText5()
	{
		// Stops and destroys the sign sound only if it was created; m_SoundSign is left holding
		// the destroyed object.
		if( m_SoundSign != null )
		{
			m_SoundSign.audio.Stop();
			GameObject.Destroy( m_SoundSign );
		}
	}
	void _UpdateStateDeckEditResultText5()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT_OUT);
		}
	}
	
	//! デッキ画面、編集結果の説明 アウト
	void _InitStateDeckEditResultTextOut()
	{
		m_WindowObj.transform.Find("d32_window_a").animation.Play("scale_out");
	}
	void _ExitStateDeckEditResultTextOut()
	{
		// Removes both the text window and the d45 highlight.
		GameObject.Destroy( m_WindowObj );
		m_WindowObj	= null;
		
		GameObject.Destroy( m_FlashObj );
		m_FlashObj	= null;
	}
	void _UpdateStateDeckEditResultTextOut()
	{
		if( !m_WindowObj.transform.Find("d32_window_a").animation.isPlaying )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_EVOL_IN);
		}
	}
	
	//! デッキ画面、進化の説明 イン
	void _InitStateDeckEvolIn()
	{
		// Loads the m6 window, whose label sits at window_a/text_top/text01 rather than under
		// text; this is also a restart point for StartGacha.
		m_WindowObj	= GameLoader.Instance().AssetLoadObject("UI/prefab/parts/tutorial/tutorial_m6", m_PopupPanel, null);
		m_WindowObj.transform.Find("window_a").animation.Play("scale_in");
		m_WindowObj.transform.Find("window_a/text_top/text01").GetComponent<UILabel>().text = TextData.GetTextByID( 211133 );
		
		_SetButtonCollider(false);		
	}
	void _ExitStateDeckEvolIn()
	{
	}
	void _UpdateStateDeckEvolIn()
	{
		if( !m_WindowObj.transform.Find("window_a").animation.isPlaying )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_EVOL_TEXT1);
		}
	}
	
	//! デッキ画面、進化の説明 1
	void _InitStateDeckEvolText1()
	{
	}
	void _ExitStateDeckEvolText1()
	{
	}
	void _UpdateStateDeckEvolText1()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_EVOL_TEXT2);
		}
	}

	//! デッキ画面、進化の説明 2
	void _InitStateDeckEvolText2()
	{
		m_WindowObj.transform.Find("window_a/text_top/text01").GetComponent<UILabel>().text = TextData.GetTextByID( 211134 );
	}
	void _ExitStateDeckEvolText2()
	{
	}
	void _UpdateStateDeckEvolText2()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_EVOL_TEXT3);
		}
	}

	//! デッキ画面、進化の説明 3
	void _InitStateDeckEvolText3()
	{
		m_WindowObj.transform.Find("window_a/text_top/text01").GetComponent<UILabel>().text = TextData.GetTextByID( 211123 );
	}
	void _ExitStateDeckEvolText3()
	{
	}
	void _UpdateStateDeckEvolText3()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_EVOL_OUT);
		}
	}
	
	//! デッキ画面、進化の説明 アウト
	void _InitStateDeckEvolOut()
	{
		// This exit does not destroy the window; the reference is overwritten when the closing
		// window is loaded.
		m_WindowObj.transform.Find("window_a").animation.Play("scale_out");
	}
	void _ExitStateDeckEvolOut()
	{
	}
	void _UpdateStateDeckEvolOut()
	{
		if( !m_WindowObj.transform.Find("window_a").animation.isPlaying )
		{
			_ChangeState(ETutorialMenuState.eSTATE_DECK_OUT_WAIT);
		}
	}
	
	//! デッキ画面、メニュー画面への移動をまつ
	void _InitStateDeckOutWait()
	{
		// Asks the menu to move to its out state; the update waits until MenuManager reports that
		// state before the closing cat comes in.
		MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_OUT, 0 );	
	}
	void _ExitStateDeckOutWait()
	{
		// Hides the footer label window again for the closing section; _ExitStateFinTextOut shows
		// it again.
		GameObject obj = GameObject.Find("headerfooter").transform.FindChild("footer_label_window").gameObject;
		obj.SetActive(false);
	}
	void _UpdateStateDeckOutWait()
	{
		if( MenuManager.Instance().state == MenuManager.EMenuState.eSTATE_OUT )
		{
			_ChangeState(ETutorialMenuState.eSTATE_FIN_CAT_IN);
		}		
	}
	
	//! 終了時の猫のイン
	void _InitStateFinCatIn()
	{
		// Closing cat: this time the normal pose is hidden, not the hands-up pose.
		m_CatObj	= GameLoader.Instance().AssetLoadObject("UI/prefab/parts/tutorial/tutorial_cat_illust", m_NormalPanel, null);
		m_CatObj.transform.Find("cat_a").animation.Play("tutorial_cat_in");
		m_CatObj.transform.Find("cat_a/cat_normal").gameObject.SetActive(false);
		
		_SetButtonCollider(false);
	}
	void _ExitStateFinCatIn()
	{
	}
	void _UpdateStateFinCatIn()
	{
		if( !m_CatObj.transform.Find("cat_a").animation.isPlaying )
		{
			_ChangeState(ETutorialMenuState.eSTATE_FIN_TEXT_IN);
		}	
	}
	
	//! 終了時の説明 イン
	void _InitStateFinTextIn()
	{
		m_WindowObj	= GameLoader.Instance().AssetLoadObject("UI/prefab/parts/tutorial/tutorial_cat_window_mid", m_PopupPanel, null);
		m_WindowObj.transform.Find("d32_window_a").animation.Play("scale_in");
		m_WindowObj.transform.Find("d32_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID( 211043 );
	}
	void _ExitStateFinTextIn()
	{
	}
	void _UpdateStateFinTextIn()
	{
		if( !m_WindowObj.transform.Find("d32_window_a").animation.isPlaying )
		{
			_ChangeState(ETutorialMenuState.eSTATE_FIN_TEXT);
		}
	}
	
	//! 終了時の説明
	void _InitStateFinText()
	{
	}
	void _ExitStateFinText()
	{
	}
	void _UpdateStateFinText()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f )
		{
			_ChangeState(ETutorialMenuState.eSTATE_FIN_TEXT_OUT);
		}
	}
	
	//! 終了時の説明アウト
	void _InitStateFinTextOut()
	{
		// Plays the window's scale-out and the cat's out animation together; the update waits for
		// both to stop.
		m_WindowObj.transform.Find("d32_window_a").animation.Play("scale_out");
		m_CatObj.transform.Find("cat_a").animation.Play("tutorial_cat_out");
	}
	void _ExitStateFinTextOut()
	{
		// Final teardown, run through _ExitState from the update below. The order is: remove
		// window and cat, destroy the tutorial manager, turn all footer colliders on again,
		// request the my-page state and switch the menu state, destroy this tutorial through
		// MenuManager, set the finished flag, save, and restore the footer label window.
		GameObject.Destroy( m_WindowObj );
		m_WindowObj	= null;
		
		GameObject.Destroy( m_CatObj );
		m_CatObj	= null;
		
		// チュートリアルを破棄
		DataManager.Instance().DestroyTutorialManager();
		
		// ボタンのコライダーを戻す
		_SetButtonCollider(true);
		
		// マイページへ移動
		MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_MYPAGE, 0 );
		// RequestNextState queues the my-page move, while ChangeState switches the menu's current
		// state right away; both are called one after the other.
		MenuManager.Instance().ChangeState( MenuManager.EMenuState.eSTATE_DIALY );

		// メニューチュートリアルを破棄する
		MenuManager.Instance().DestroyMenuTutorial();
		
		// チュートリアル終了フラグをオン
		DataManager.Instance().isFinishTutorial = true;

		// サーバーに保存
		AppNetworkManager.Instance().SaveFunction();

		GameObject obj = GameObject.Find("headerfooter").transform.FindChild("footer_label_window").gameObject;
		obj.SetActive(true);

		// Tracking call
		Utility.FoxPluginSendLtv(516);
	}
	void _UpdateStateFinTextOut()
	{
		// Waits until both animations have stopped, then exits without choosing a next step,
		// leaving the machine at eSTATE_NONE.
		if( !m_WindowObj.transform.Find("d32_window_a").animation.isPlaying
			&& !m_CatObj.transform.Find("cat_a").animation.isPlaying )
		{
			_ExitState();
		}
	}
	
	private void _SetButtonCollider( bool enabled )
	{
		// Turns the colliders of all six footer buttons and the menu button on or off together;
		// steps that need a single button switch that one on again afterwards.
		m_MenuTopObj.GetComponent<BoxCollider>().enabled	= enabled;
		m_MenuQuestObj.GetComponent<BoxCollider>().enabled	= enabled;
		m_MenuDeckObj.GetComponent<BoxCollider>().enabled	= enabled;
		m_MenuShopObj.GetComponent<BoxCollider>().enabled	= enabled;
		m_MenuGachaObj.GetComponent<BoxCollider>().enabled	= enabled;
		m_MenuFriendObj.GetComponent<BoxCollider>().enabled	= enabled;
		m_MenuButtonObj.GetComponent<BoxCollider>().enabled	= enabled;
	}	
}
