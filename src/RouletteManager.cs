/*
 * Runs the roulette bonus scene as a state machine on the "roulette_manager" object. Awake loads
 * the header, footer, board, background and ball prefabs. Start picks the first state: the
 * tutorial, a state restored by Load, or START. Update then drives the current state and an idle
 * timer. The main flow goes from START (intro effect) to LOOP, which waits for isHoleIn, then
 * HOLE_IN, then GO_JACKPOT or GET_COIN depending on isGoJackPot; both fade out and load another
 * scene. Tutorial states lead into START, and Save/Load keep the state, its elapsed time and the
 * flags in McPrefs.
 */
using UnityEngine;

public class RouletteManager : MonoBehaviour {
	public enum EBallType : int {
		eBALL_TYPE_EARTH,
		eBALL_TYPE_MOON,
		eBALL_TYPE_SUN,
		eBALL_TYPE_NUM
	}

	/// <summary>
	/// Indexed by the player's rouletteBallType in Awake; its length is tied to eBALL_TYPE_NUM, so
	/// a new ball type needs both an enum member and a prefab name here.
	/// </summary>
	public static readonly string[] BALL_NAME = new string[(int)EBallType.eBALL_TYPE_NUM] {
		"ball_pg_earth_prefab",
		"ball_pg_moon_prefab",
		"ball_pg_sun_prefab"
	};

	private const string OBJECT_NAME			= "roulette_manager";
	public  const string FEVER_BGM_NAME			= "sound_bgm_pgc";
	private const string SE_JINGLE_START		= "sound_se_pgcchance_start";
	private const string VOICE_PGC_START		= "sound_voice_pgc_start";
	private const string VOICE_JPC_START		= "sound_voice_jpc_start";
	private const string SE_PGC_HIT				= "sound_jingle_pgc";
	private const string SE_TUTORIAL_SIGN		= "sound_se_tutorial_sign";
	private const string HEADER_NAME			= "pgc_header";
	private const string JACKPOT_NUM_NAME		= "jp_score_";
	private const string SOCIAL_JACKPOT_NUM_NAME= "sjp_score_";
	private const int FIGURE_NUM = 6;
	private const int HOLE_NUM	= 9;
	private static RouletteManager m_Instance	= null;

	public enum ERouletteState : int {
		eSTATE_NONE = -1,
		eSTATE_START,
		eSTATE_LOOP,
		eSTATE_HOLE_IN,
		eSTATE_GO_JACKPOT,
		eSTATE_GET_COIN,
		eSTATE_TUTORIAL_IN,
		eSTATE_TUTORIAL_TEXT1,
		eSTATE_TUTORIAL_TEXT2,
		eSTATE_TUTORIAL_TEXT3,
		eSTATE_TUTORIAL_TEXT4,
		eSTATE_TUTORIAL_OUT,
		eSTATE_NUM
	};

	/// <summary>
	/// m_State is the running state and m_NextState the state Start enters, set by Load or Reset;
	/// m_Time counts seconds in the current state, and m_SaveTime carries a restored camera time
	/// into _InitStart.
	/// </summary>
	private ERouletteState m_State		= ERouletteState.eSTATE_NONE;
	private ERouletteState m_NextState	= ERouletteState.eSTATE_NONE;
	private float          m_Time		= 0.0f;
	private float		   m_SaveTime	= 0.0f;

	private PgcStartEffect		m_StartEffect		= null;
	private JackpotStartEffect	m_GoJackpotEffect	= null;
	private GetCoinEffect		m_GetCoinEffect		= null;

	private bool		m_IsHoleIn		= false;
	private bool		m_IsGoJackPot	= false;
	/// <summary>
	/// Set through the droppedHoleObject property; after a restore only the saved name is known, so
	/// _InitHoleIn looks the object up by m_DroppedHoleName.
	/// </summary>
	private GameObject	m_DroppedHoleObject	= null;
	private string		m_DroppedHoleName;
	private ParticleSystem m_DroppedParticle;

	// チュートリアル用
	private GameObject	m_TutorialObject	= null;
	private GameObject	m_SoundSign			= null;
	private GameObject	m_FlashString		= null;
	private Transform	m_PopupPanel		= null;

	// プロパティ
	public bool isHoleIn {
		get { return m_IsHoleIn; }
		set { m_IsHoleIn = value; }
	}

	public bool isGoJackPot {
		get { return m_IsGoJackPot; }
		set { m_IsGoJackPot = value; }
	}

	public GameObject droppedHoleObject {
		get { return m_DroppedHoleObject; }
		set { m_DroppedHoleObject = value; }
	}

	public string droppedHoleName {
		get { return m_DroppedHoleName; }
		set { m_DroppedHoleName = value; }
	}

	//-------------------------------------------------
	// public メソッド
	//-------------------------------------------------
	public static RouletteManager Instance() {
		// Cached after the first successful lookup; returns null while no object named
		// "roulette_manager" carries this component, and Awake clears the cache so Start looks it
		// up again.
		if( m_Instance == null ) {
			GameObject gameObject = GameObject.Find( OBJECT_NAME );
			if( gameObject != null ) {
				m_Instance = gameObject.GetComponent<RouletteManager>();
			}
		}

		return m_Instance;
	}

	// ロード（とにかく全部）
	public void Load() {
		// A missing key gives 0, which is eSTATE_START rather than eSTATE_NONE; the value goes to
		// m_NextState and is only entered when Start calls _ChangeState.
		m_NextState		= (ERouletteState)McPrefs.GetInt( "PgcStateId", 0 );
		m_DroppedHoleName = McPrefs.GetString( "PgcDroppedHoleName", string.Empty );
		// Elapsed time of the saved state; _InitStart seeks the camera animation with it, so a
		// session saved 3.2 seconds into START resumes the camera at 3.2 seconds.
		m_SaveTime = McPrefs.GetFloat( "PgcProgressTime", 0f );
		int isHoleInSave = McPrefs.GetInt( "PgcIsHoleIn", 0 );
		m_IsHoleIn = isHoleInSave == 1 ? true : false;
		int isGoJackpotSave = McPrefs.GetInt( "PgcIsGoJackpot", 0 );
		m_IsGoJackPot = isGoJackpotSave == 1 ? true : false;

		GameObject planetBall = GameObject.Find( "planet_ball" );
		if(planetBall != null) {
			RouletteBall rouletteBall = planetBall.GetComponent<RouletteBall>();
			rouletteBall.Load();
		}

		GameObject planetBoard = GameObject.Find( "planet_board" );
		if( planetBoard != null ) {
			RouletteBoard rouletteBoard = planetBoard.GetComponent<RouletteBoard>();
			rouletteBoard.Load();
		}
	}

	// セーブ（とにかく全部）
	public void Save() {
		// The running state is written and Load reads it back as the next state; m_Time is the
		// time in that state alone, since _InitState zeroes it on every change.
		McPrefs.SetInt( "PgcStateId", (int)m_State );
		McPrefs.SetString( "PgcDroppedHoleName", m_DroppedHoleName );
		McPrefs.SetFloat( "PgcProgressTime", m_Time );
		int isHoleInSave = m_IsHoleIn ? 1 : 0;
		McPrefs.SetInt( "PgcIsHoleIn", isHoleInSave );
		int isGoJackpotSave = m_IsGoJackPot ? 1 : 0;
		McPrefs.SetInt( "PgcIsGoJackpot", isGoJackpotSave );

		GameObject planetBall = GameObject.Find( "planet_ball" );
		if(planetBall != null) {
			RouletteBall rouletteBall = planetBall.GetComponent<RouletteBall>();
			rouletteBall.Save();
		}

		GameObject planetBoard = GameObject.Find( "planet_board" );
		if( planetBoard != null ) {
			RouletteBoard rouletteBoard = planetBoard.GetComponent<RouletteBoard>();
			rouletteBoard.Save();
		}
	}

	// リセット（とにかく全部）
	public void Reset() {
		// Clears state, time and hole name but leaves isHoleIn and isGoJackPot as they are; Awake
		// sets those two false.
		m_State					= ERouletteState.eSTATE_NONE;
		m_NextState				= ERouletteState.eSTATE_NONE;
		m_DroppedHoleName		= null;
		m_Time					= 0.0f;
		m_SaveTime				= 0.0f;

		GameObject planetBall = GameObject.Find( "planet_ball" );
		if(planetBall != null) {
			RouletteBall rouletteBall = planetBall.GetComponent<RouletteBall>();
			rouletteBall.Reset();
		}

		GameObject planetBoard = GameObject.Find( "planet_board" );
		if( planetBoard != null ) {
			RouletteBoard rouletteBoard = planetBoard.GetComponent<RouletteBoard>();
			rouletteBoard.Reset();
		}
	}

	//-------------------------------------------------
	// Unity コールバック
	//-------------------------------------------------
	void Awake() {
		ResidentObject.Create ();
		// Cleared so that Start's Instance() call looks the component up again by object name.
		m_Instance = null;

		m_IsHoleIn		= false;					// false にしておかないと Load()した直前のstart がないと、ループ処理の直後に次のステートに移行する
		m_IsGoJackPot	= false;					// 同上

		// ポップアップ用の要素生成
		GameObject uiRootPanel = null;
		uiRootPanel = GameObject.Find("UI Root (2D)/Camera2D/Anchor/Panel");
		GameLoader.Instance().AssetLoadObject("UI/prefab/parts/jackpot/pgc_footer", uiRootPanel.transform, null );
		GameLoader.Instance().AssetLoadObject("UI/prefab/parts/jackpot/pgc_header", uiRootPanel.transform, null );

		// 3D
		uiRootPanel = GameObject.Find("3d");
		GameLoader.Instance().AssetLoadObject("model/prefab/planet_wall", uiRootPanel.transform, null );
		GameLoader.Instance().AssetLoadObject("model/prefab/planet_board", uiRootPanel.transform, null );
		GameLoader.Instance().AssetLoadObject("model/prefab/planet_bg_prefab", uiRootPanel.transform, null );
		int ballType = DataManager.Instance ().playerData.rouletteBallType;
		string planetBallAssetName = BALL_NAME[ ballType ];
		// The ball is loaded with no parent and named "planet_ball", the name Load, Save, Reset
		// and the tutorial states find it by.
		GameLoader.Instance().AssetLoadObject("model/prefab/" + planetBallAssetName, null, "planet_ball" );

		// 各String用の親要素
		m_PopupPanel = GameObject.Find("UI Root (2D)/popup_Camera/Anchor/popup_Panel").transform;
	}

	void Start() {
		Instance();

		// モードを跨いで、pgcシーンに入ったとき
		if( DataManager.Instance().quitSceneName == "roulette" && DataManager.Instance().prevSceneName == "title" ) {
			DataManager.Instance().jackpotData.Load();
		}
		else {
			Reset();
		}

		// ヘッダー画像をセット
		_MakeHeader();


		// カバーセット
		bool isActive = false;					// 演出画面なので非アクティブに
		ActivateCover( isActive );				// 非アクティブにしているが、新規ゲーム開始時に、モグラが埋まるため、手動で設定

		// フェード
		Fade.FadeIn(0.5f);

		// BGM
		GameObject feverSound = GameObject.Find(FEVER_BGM_NAME);
		// An existing BGM object is reused so re-entering the scene does not start a second copy;
		// it survives scene changes, and here it is destroyed only in _UpdateGetCoin.
		if( feverSound == null ) {
			feverSound = SoundCommon.PlaySound(FEVER_BGM_NAME, false);
		}
		SoundBase feverSoundBase = feverSound.GetComponent<SoundBase>();
		feverSoundBase.isSceneChangeDestroy = false;

		TutorialManager tutorialManager = DataManager.Instance().tutorialManager;
		// In the tutorial quest, a new run or any state from TUTORIAL_IN to TEXT4 restarts the
		// tutorial from TUTORIAL_IN; other restored states are entered directly.
		if(tutorialManager != null && tutorialManager.state == TutorialManager.ETutorialState.eSTATE_QUEST) {
			// ステートが未生成 or チュートリアル内のステート
			if(	m_NextState == ERouletteState.eSTATE_NONE ||
				m_NextState == ERouletteState.eSTATE_TUTORIAL_IN    ||
				m_NextState == ERouletteState.eSTATE_TUTORIAL_TEXT1 ||
				m_NextState == ERouletteState.eSTATE_TUTORIAL_TEXT2 ||
				m_NextState == ERouletteState.eSTATE_TUTORIAL_TEXT3 ||
				m_NextState == ERouletteState.eSTATE_TUTORIAL_TEXT4 ) {

				tutorialManager.isGoRoulette = true;											// シーンチェンジの変わり目でリセット
				Transform jpGameObject = GameObject.Find("planet_board").transform;				// JPで押し戻す前にセットしておく
				GameLoader.Instance().AssetLoadObject("model/prefab/planet_huta_jp_prefab", jpGameObject, "planet_huta_jp_prefab" );
				_ChangeState( ERouletteState.eSTATE_TUTORIAL_IN );
			}
			// ステートが既に生成されている場合
			else {
				tutorialManager.isGoRoulette = true;											// シーンチェンジの変わり目でリセット
				GameObject mainCamera = GameObject.Find("Main Camera");
				if( mainCamera != null ) {
					// Jumps the camera animation to 1000 seconds and samples it, so a restored
					// state does not replay the camera move from the beginning.
					mainCamera.animation.Play("planet_01");
					mainCamera.animation["planet_01"].time = 1000.0f;
					mainCamera.animation.Sample();
				}

				// Enters the restored state through its Init step; no state is active yet, so no
				// Exit step runs first.
				_ChangeState( m_NextState );
			}
		}
		else if( m_NextState != ERouletteState.eSTATE_NONE ) {
			GameObject mainCamera = GameObject.Find("Main Camera");
			if( mainCamera != null ) {
				mainCamera.animation.Play("planet_01");
				mainCamera.animation["planet_01"].time = 1000.0f;
				mainCamera.animation.Sample();
			}
			_ChangeState( m_NextState );
		}else {
			_ChangeState( ERouletteState.eSTATE_START ); 
		}
	}

	void Update() {
		_UpdateState();
		_UpdateTimerLimit();
	}

	private void _ChangeState( ERouletteState state ) {
		// Exit must see the old m_State and Init the new one, so the assignment sits between them;
		// changing to the same state also runs its Exit and Init.
		_ExitState();
		m_State = state;
		_InitState();
	}

	private void _InitState() {
		m_Time = 0;

		switch( m_State ) {
		case ERouletteState.eSTATE_START:			_InitStart();				break;
		case ERouletteState.eSTATE_LOOP:			_InitLoop();				break;
		case ERouletteState.eSTATE_HOLE_IN:			_InitHoleIn();				break;
		case ERouletteState.eSTATE_GO_JACKPOT:		_InitGoJackpot();			break;
		case ERouletteState.eSTATE_GET_COIN:		_InitGetCoin();				break;

		case ERouletteState.eSTATE_TUTORIAL_IN:		_InitStateTutorialIn();		break;
		case ERouletteState.eSTATE_TUTORIAL_TEXT1:	_InitStateTutorialText1();	break;
		case ERouletteState.eSTATE_TUTORIAL_TEXT2:	_InitStateTutorialText2();	break;
		case ERouletteState.eSTATE_TUTORIAL_TEXT3:	_InitStateTutorialText3();	break;
		case ERouletteState.eSTATE_TUTORIAL_TEXT4:	_InitStateTutorialText4();	break;
		case ERouletteState.eSTATE_TUTORIAL_OUT:	_InitStateTutorialOut();	break;
		}
	}

	private void _ExitState() {
		switch( m_State ) {
		case ERouletteState.eSTATE_START:			_ExitStart();				break;
		case ERouletteState.eSTATE_LOOP:			_ExitLoop();				break;
		case ERouletteState.eSTATE_HOLE_IN:			_ExitHoleIn();				break;
		case ERouletteState.eSTATE_GO_JACKPOT:		_ExitGoJackpot();			break;
		case ERouletteState.eSTATE_GET_COIN:		_ExitGetCoin();				break;

		case ERouletteState.eSTATE_TUTORIAL_IN:		_ExitStateTutorialIn();		break;
		case ERouletteState.eSTATE_TUTORIAL_TEXT1:	_ExitStateTutorialText1();	break;
		case ERouletteState.eSTATE_TUTORIAL_TEXT2:	_ExitStateTutorialText2();	break;
		case ERouletteState.eSTATE_TUTORIAL_TEXT3:	_ExitStateTutorialText3();	break;
		case ERouletteState.eSTATE_TUTORIAL_TEXT4:	_ExitStateTutorialText4();	break;
		case ERouletteState.eSTATE_TUTORIAL_OUT:	_ExitStateTutorialOut();	break;
		}
	}

	private void _UpdateState() {
		switch( m_State ) {
		case ERouletteState.eSTATE_START:			_UpdateStart();				break;
		case ERouletteState.eSTATE_LOOP:			_UpdateLoop();				break;
		case ERouletteState.eSTATE_HOLE_IN:			_UpdateHoleIn();			break;
		case ERouletteState.eSTATE_GO_JACKPOT:		_UpdateGoJackpot();			break;
		case ERouletteState.eSTATE_GET_COIN:		_UpdateGetCoin();			break;

		case ERouletteState.eSTATE_TUTORIAL_IN:		_UpdateStateTutorialIn();	break;
		case ERouletteState.eSTATE_TUTORIAL_TEXT1:	_UpdateStateTutorialText1();break;
		case ERouletteState.eSTATE_TUTORIAL_TEXT2:	_UpdateStateTutorialText2();break;
		case ERouletteState.eSTATE_TUTORIAL_TEXT3:	_UpdateStateTutorialText3();break;
		case ERouletteState.eSTATE_TUTORIAL_TEXT4:	_UpdateStateTutorialText4();break;
		case ERouletteState.eSTATE_TUTORIAL_OUT:	_UpdateStateTutorialOut();	break;
		}

		// Added after the handler, so a state entered this frame starts at one frame's deltaTime,
		// and time keeps counting in eSTATE_NONE too.
		m_Time += Time.deltaTime;
	}

	//-------------------------------------------------
	// 開始
	//-------------------------------------------------
	private void _InitStart() {
		SoundCommon.PlaySound(SE_JINGLE_START, false);
		SoundCommon.PlaySoundAsyncOnce(VOICE_PGC_START, false);

		// start経由で、カメラ位置の初期化
		GameObject mainCamera = GameObject.Find("Main Camera");
		if( mainCamera != null ) {
			mainCamera.animation.Play("planet_01");
			// Restored progress from Load seeks the camera; zeroing it afterwards means later
			// passes through START, such as after the tutorial, begin the camera at 0.
			mainCamera.animation["planet_01"].time = m_SaveTime;
			mainCamera.animation.Sample();
			m_SaveTime = 0;
		}

		// エフェクト再生	
		m_StartEffect = new PgcStartEffect();
		m_StartEffect.Play();
	}

	private void _ExitStart() {
		if( m_StartEffect != null ) {
			m_StartEffect.Delete();
			m_StartEffect = null;
		}
	}

	private void _UpdateStart() {
		// Waits until the start effect's object is gone; Unity reports a destroyed GameObject as
		// null in this comparison.
		if( m_StartEffect.effectObject == null ) {
			_ChangeState( ERouletteState.eSTATE_LOOP );
		}
	}

	//-------------------------------------------------
	// ループ
	//-------------------------------------------------
	private void _InitLoop() {
	}

	private void _ExitLoop() {
	}

	private void _UpdateLoop() {
		// isHoleIn is set through the public property; LOOP does nothing else until then.
		if( m_IsHoleIn ) {
			_ChangeState( ERouletteState.eSTATE_HOLE_IN );
		}
	}

	//-------------------------------------------------
	// 穴落ち
	//-------------------------------------------------
	private void _InitHoleIn() {
		// A restored session has no object reference, so the hole is found by its saved name; if
		// neither is available nothing plays and the state stays until the idle timer forces
		// GET_COIN.
		if( m_DroppedHoleObject == null ) {
			m_DroppedHoleObject = GameObject.Find( m_DroppedHoleName );
		}

		if( m_DroppedHoleObject != null ) {
			m_DroppedHoleObject.SetActive( true );
			// The first child's ParticleSystem is the one _UpdateHoleIn waits on before leaving.
			m_DroppedParticle = m_DroppedHoleObject.transform.GetChild(0).GetComponent<ParticleSystem>();
			m_DroppedParticle.Play();
		}
	}

	private void _ExitHoleIn() {
	}

	private void _UpdateHoleIn() {
		// パーティクルの再生が終わってから遷移
		if( m_DroppedHoleObject != null && m_DroppedParticle.isPlaying == false ) {
			// isGoJackPot picks the branch: true leads to the jackpot scene, false to the coin
			// award.
			if( m_IsGoJackPot ) {
				_ChangeState( ERouletteState.eSTATE_GO_JACKPOT );
			}
			else {
				_ChangeState( ERouletteState.eSTATE_GET_COIN );
			}
		}
	}

	//-------------------------------------------------
	// JP 移行
	//-------------------------------------------------
	private void _InitGoJackpot() {
		m_GoJackpotEffect = new JackpotStartEffect();
		m_GoJackpotEffect.Play ();

		SoundCommon.PlaySoundAsyncOnce(VOICE_JPC_START, false);
		SoundCommon.PlaySound(SE_JINGLE_START, false);
	}

	private void _ExitGoJackpot() {
		if( m_GoJackpotEffect != null ) {
			m_GoJackpotEffect.Delete();
			m_GoJackpotEffect = null;
		}
	}

	private void _UpdateGoJackpot() {
		// Once the effect is gone or stopped, the fade starts once, because IsFade blocks a
		// restart, and later frames wait for it to finish.
		if( m_GoJackpotEffect.effectObject == null || !m_GoJackpotEffect.IsPlaying() ) {
			if( Fade.IsFadeOutFinish() ) {
				// Changing to eSTATE_NONE first runs _ExitGoJackpot, which deletes the effect,
				// before the jackpot data is reset and saved and the jackpot scene loads.
				_ChangeState( ERouletteState.eSTATE_NONE );
				DataManager.Instance().jackpotData.Reset();
				DataManager.Instance().jackpotData.Save();
				GameLoader.LoadAsync( "jackpot" );
			} else {
				if( !Fade.IsFade() ) {
					Fade.FadeOut( 0.5f );
				}
			}
		}
	}

	//-------------------------------------------------
	// コイン獲得
	//-------------------------------------------------
	private void _InitGetCoin() {
		SoundCommon.PlaySoundAsyncOnce( SE_PGC_HIT, false );

		// The amount comes from jackpotData.getCoinNum, which ForceHit50 overwrites before
		// entering this state.
		m_GetCoinEffect = new GetCoinEffect( DataManager.Instance().jackpotData.getCoinNum );
		m_GetCoinEffect.Play();
	}

	private void _ExitGetCoin() {
		if( m_GetCoinEffect != null ) {
			m_GetCoinEffect.Delete();
			m_GetCoinEffect = null;
		}
	}

	private void _UpdateGetCoin() {
		// Same fade-then-leave order as GO_JACKPOT with two additions: the BGM starts its own fade
		// when the screen fade begins, and it is destroyed once the fade is done and coinsaga
		// loads.
		if( m_GetCoinEffect.effectObject == null ) {
			if( Fade.IsFadeOutFinish() ) {
				_ChangeState( ERouletteState.eSTATE_NONE );
				DataManager.Instance().jackpotData.Reset();
				DataManager.Instance().jackpotData.Save();
				GameLoader.LoadAsync( "coinsaga" );

				GameObject feverSound = GameObject.Find(FEVER_BGM_NAME);
				if( feverSound != null ) {
					Destroy(feverSound);
					feverSound = null;
				}
			}
			else {
				if( !Fade.IsFade() ) {
					Fade.FadeOut( 0.5f );
					GameObject feverSound = GameObject.Find(FEVER_BGM_NAME);
					if( feverSound != null ) {
						SoundBase feverSoundBase = feverSound.GetComponent<SoundBase>();
						feverSoundBase.FadeOutStart(false);
					}
				}
			}
		}
	}

	//-------------------------------------------------
	// チュートリアル
	//-------------------------------------------------
	private void _InitStateTutorialIn() {
		GameObject mainCamera = GameObject.Find("Main Camera");
		// The camera seeks to 0 and stops, the board stops rotating and the ball loses gravity, so
		// the roulette stays still while the window is up; _ExitStateTutorialOut restores the
		// board speed and gravity.
		mainCamera.animation.Play("planet_01");
		mainCamera.animation["planet_01"].time = 0f;
		mainCamera.animation.Sample();
		mainCamera.animation.Stop();
		m_SaveTime = 0;

		GameObject.Find("planet_board").GetComponent<RouletteBoard>().rotationSpeed = 0;
		GameObject.Find("planet_ball").GetComponent<Rigidbody>().useGravity = false;
		Transform panel = GameObject.Find("popup_Panel").transform;
		m_TutorialObject = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/tutorial/tutorial_cat_window_mid", panel, null );
		m_TutorialObject.transform.Find("d32_window_a").gameObject.animation.Play("scale_in");

		m_TutorialObject.transform.Find("d32_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(211050);
	}

	private void _ExitStateTutorialIn() {}

	private void _UpdateStateTutorialIn() {
		// Moves on once the window's scale_in animation has ended.
		if( !m_TutorialObject.transform.Find("d32_window_a").animation.isPlaying ) {
			_ChangeState( ERouletteState.eSTATE_TUTORIAL_TEXT1 );
		}
	}

	private void _InitStateTutorialText1() {}
	private void _ExitStateTutorialText1() {}

	private void _UpdateStateTutorialText1() {
		// Each text state waits for a Fire1 press. TEXT2 to TEXT4 replace the window label with
		// their own text, and TEXT2 also shows the flash string and starts the sign sound that
		// TEXT4's exit stops.
		if(Input.GetButtonDown("Fire1")) {
			_ChangeState( ERouletteState.eSTATE_TUTORIAL_TEXT2 );
		}
	}

	private void _InitStateTutorialText2() {
		m_TutorialObject.transform.Find("d32_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(211107);
		m_FlashString = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/tutorial/tutorial_d25_13", m_PopupPanel, "m_FlashString" );
		m_FlashString.transform.Find("d25_13_1_area_font").gameObject.SetActive(true);					// 演出用 リザルトと同じぱらめーたー
		m_FlashString.transform.Find("window_small_a").gameObject.SetActive(false);						// なぜか、ランクアップにオンになっているから
		m_SoundSign = SoundCommon.PlaySound(SE_TUTORIAL_SIGN, false);
	}

	private void _ExitStateTutorialText2() {}

	private void _UpdateStateTutorialText2() {
		if(Input.GetButtonDown("Fire1")) {
			_ChangeState( ERouletteState.eSTATE_TUTORIAL_TEXT3 );
		}
	}

	private void _InitStateTutorialText3() {
		m_TutorialObject.transform.Find("d32_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(211108);
	}

	private void _ExitStateTutorialText3() {}

	private void _UpdateStateTutorialText3() {
		if(Input.GetButtonDown("Fire1")) {
			_ChangeState( ERouletteState.eSTATE_TUTORIAL_TEXT4 );
		}
	}

	private void _InitStateTutorialText4() {
		m_TutorialObject.transform.Find("d32_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(211109);
	}

	private void _ExitStateTutorialText4() {
		if( m_SoundSign != null ) {
			m_SoundSign.audio.Stop();
			Destroy(m_SoundSign);
		}
	}

	private void _UpdateStateTutorialText4() {
		if(Input.GetButtonDown("Fire1")) {
			_ChangeState( ERouletteState.eSTATE_TUTORIAL_OUT );
		}
	}

	private void _InitStateTutorialOut() {
		// Plays the closing animation; the window itself is destroyed only in
		// _ExitStateTutorialOut.
		m_TutorialObject.transform.Find("d32_window_a").gameObject.animation.Play("scale_out");
	}

	private void _ExitStateTutorialOut() {
		Destroy(m_TutorialObject);
		m_TutorialObject = null;
		Destroy(m_FlashString);
		m_FlashString = null;

		GameObject.Find("planet_board").GetComponent<RouletteBoard>().rotationSpeed = 100f;
		GameObject.Find("planet_ball").GetComponent<Rigidbody>().useGravity = true;
	}

	private void _UpdateStateTutorialOut() {
		// The window is read here before _ChangeState runs _ExitStateTutorialOut and destroys it,
		// so this check must stay ahead of the change.
		if( !m_TutorialObject.transform.Find("d32_window_a").animation.isPlaying ) {
			_ChangeState( ERouletteState.eSTATE_START );
		}
	}

	private void _MakeHeader() {
		// Jackpot values are scaled by 100 and truncated, so 12.5 becomes 1250 before its digits
		// are written.
		_SetNumber( JACKPOT_NUM_NAME     , (int)(DataManager.Instance().jackpotData.jackpotNum * 100.0f ) );
		_SetNumber( SOCIAL_JACKPOT_NUM_NAME, (int)(DataManager.Instance().jackpotData.socialJackpotNum * 100.0f ) );
	}

	private void _SetNumber(string fileName, int num) {
		// Each digit index i from 0 to 5 goes into the sprite numbered i+1, named "nums" plus the
		// digit.
		for (int i = 0; i < FIGURE_NUM; ++i) {
			UISprite num_area = GameObject.Find(fileName + "num" + (i+1).ToString ("00") + "/num" + (i+1).ToString ("00")).GetComponent<UISprite> ();
			int num_value = Utility.GetDigitValue(num, i);
			num_area.spriteName = "nums" + num_value.ToString ("D");
		}

		GameObject numObject = null;
		// A zero at digit index 5 hides num06 and comma2, then zeros at indexes 4 and 3 hide num05
		// and num04 in turn. For example, with zeros at 5 and 4 but not at 3, num06, comma2 and
		// num05 hide while num04 stays.
		if( Utility.GetDigitValue(num, 5) == 0 ) {
			numObject = GameObject.Find( fileName + "num06" );
			numObject.SetActive( false );

			GameObject comma2 = GameObject.Find( fileName + "comma/comma2" );
			comma2.SetActive( false );

			if( Utility.GetDigitValue(num, 4) == 0 ) {
				numObject = GameObject.Find( fileName + "num05" );
				numObject.SetActive( false );

				if( Utility.GetDigitValue(num, 3) == 0 ) {
					numObject = GameObject.Find( fileName + "num04" );
					numObject.SetActive( false );
				}
			}
		}
	}

	// ぐるぐるを隠す
	private void ActivateCover(bool isActive = false) {
		GameObject cover = GameObject.Find ("planet_cover");
		// GameObject.Find returns only active objects, so the lookup works only while planet_cover
		// is still active.
		cover.SetActive (isActive);
	}

	private void _UpdateTimerLimit() {
		// m_Time restarts on every state change, so this fires after 300 seconds in any single
		// state, eSTATE_NONE included, and forces the coin award.
		if(m_Time >= 300) {			// 長時間放置を想定
			m_Time = 0;
			ForceHit50();
		}
	}

	public void ForceHit50() {
		Debug.Log("!!");
		// Public, so it can also be called from outside; it overwrites the award amount and enters
		// GET_COIN from whatever state is running, after that state's Exit step.
		DataManager.Instance().jackpotData.SetGetCoinNum(GameParam.ROULETTE_BONUS_COIN_NUM[1]);		// 50で固定
		_ChangeState( ERouletteState.eSTATE_GET_COIN );
	}
}
