/*
 * Runs the quest part of a coin-pusher tutorial as one state machine over ETutorialQuestState,
 * where each step has an init, an exit and a per-frame update handler. The constructor prepares
 * the scene. Start then reads a saved step from McPrefs and moves it back to the first step of its
 * group, and the owner must call Update once per frame after that. _ChangeState always runs the
 * old step's exit handler, then the new step's init, and restarts the step timer. Message windows
 * are prefabs loaded under the popup panel and kept in m_WindowObj across several steps until an
 * exit handler destroys them. A step moves on after a tap that comes at least 0.6 seconds in, when
 * an animation or tween finishes, after a fixed wait, or when other code sets the isGoNextState
 * flag.
 */
using UnityEngine;


/// <summary>
/// チュートリアル進行状況（クエストパート）.
/// </summary>
public class PusherQuestTutorial
{
	/// <summary>
	/// チュートリアル状態（クエスト）.
	/// </summary>
	public enum ETutorialQuestState
	{
		/// <summary>
		/// Start reads the step back from McPrefs as an int and compares it numerically, so the
		/// declaration order is part of the saved data. With eSTATE_NONE fixed at -1,
		/// eSTATE_PROGRESS1_IN is 0 and eSTATE_PROGRESS1_OUT is 5. Inserting or reordering members
		/// would make a previously saved number resume at a different step.
		/// </summary>
		eSTATE_NONE = -1,					//!< なし
		eSTATE_PROGRESS1_IN,				//!< 進行状況の説明１（開始）
		eSTATE_PROGRESS1_TEXT1,				//!< 進行状況の説明１（テキスト１）
		eSTATE_PROGRESS1_TEXT2,				//!< 進行状況の説明１（テキスト２）
		eSTATE_PROGRESS1_TEXT3,				//!< 進行状況の説明１（テキスト３）
		eSTATE_PROGRESS1_TEXT4,				//!< 進行状況の説明１（テキスト４）
		eSTATE_PROGRESS1_OUT,				//!< 進行状況の説明１終了
		eSTATE_PROGRESS2_IN,				//!< 進行状況の説明２（開始）
		eSTATE_PROGRESS2_TEXT1,				//!< 進行状況の説明２（テキスト１）
		eSTATE_PROGRESS2_TEXT2,				//!< 進行状況の説明２（テキスト２）
		eSTATE_PROGRESS2_OUT,				//!< 進行状況の説明２終了
		eSTATE_COIN1_IN,					//!< コインの説明１（開始）
		eSTATE_COIN1_TEXT1,					//!< コインの説明１（テキスト）
		eSTATE_COIN1_OUT,					//!< コインの説明１終了
		eSTATE_SHOP1_IN,					//!< ショップの説明１（開始）
		eSTATE_SHOP1_TEXT1,					//!< ショップの説明１（テキスト１）
		eSTATE_SHOP1_TEXT2,					//!< ショップの説明１（テキスト２）
		eSTATE_SHOP1_OUT,					//!< ショップの説明１終了
		eSTATE_ITEM_IN,						//!< アイテムの説明１（開始）
		eSTATE_ITEM_TEXT1,					//!< アイテムの説明１（テキスト１）
		eSTATE_ITEM_TEXT2,					//!< アイテムの説明１（テキスト２）
		eSTATE_ITEM_OUT,					//!< アイテムの説明１終了
		/// <summary>
		/// Entered once the item explanation window has closed. Its update polls the dropped ball
		/// each frame until the ball reports its first hit.
		/// </summary>
		eSTATE_FALL_PLANET,					//!< 惑星が落ちてくる
		eSTATE_GET_PLANET_IN,				//!< 惑星をゲットした説明（開始）
		eSTATE_GET_PLANET_TEXT1,			//!< 惑星をゲットした説明（テキスト）
		eSTATE_GET_PLANET_OUT,				//!< 惑星をゲットした説明終了
		eSTATE_TAP_ITEM1_WAIT_IN,			//!< アイテム使用へ誘導演出１（開始）
		eSTATE_TAP_ITEM1_WAIT,				//!< アイテム使用へ誘導演出１（待機中）
		eSTATE_TAP_ITEM1_WAIT_OUT,			//!< アイテム使用へ誘導演出１（終了）
		eSTATE_ITEM_LIST1_IN,				//!< アイテム使用リスト画面１（開始）
		eSTATE_ITEM_LIST1,					//!< アイテム使用リスト画面１（待機）
		eSTATE_ITEM_LIST1_OUT,				//!< アイテム使用リスト画面１（終了）
		eSTATE_ITEM_USE1_IN,				//!< アイテム使用確認１（開始）
		eSTATE_ITEM_USE1,					//!< アイテム使用確認１（確認中）
		eSTATE_ITEM_USE1_OUT,				//!< アイテム使用確認１（終了）
		eSTATE_ITEM_RESULT1_IN,				//!< アイテム使用結果１（開始）
		eSTATE_ITEM_RESULT1,				//!< アイテム使用結果１（確認中）
		eSTATE_ITEM_RESULT1_OUT,			//!< アイテム使用結果１（終了）
		/// <summary>
		/// Its handlers only clear isGoNextState and then wait for it to become true. This class
		/// does not move the wall itself.
		/// </summary>
		eSTATE_MOVE_WALL,					//!< 壁を動かす
		eSTATE_GREEN_ORB_IN,				//!< 緑オーブ確保の説明（開始）
		eSTATE_GREEN_ORB_TEXT1,				//!< 緑オーブ確保の説明（テキスト）
		eSTATE_GREEN_ORB_TEXT2,				//!< 緑オーブ確保の説明（テキスト２）
		eSTATE_GREEN_ORB_OUT,				//!< 緑オーブ確保の説明終了
		eSTATE_TAP_ITEM2_WAIT_IN,			//!< アイテム使用へ誘導演出２（開始）
		eSTATE_TAP_ITEM2_WAIT,				//!< アイテム使用へ誘導演出２（待機中）
		eSTATE_TAP_ITEM2_WAIT_OUT,			//!< アイテム使用へ誘導演出２（終了）
		eSTATE_ITEM_LIST2_IN,				//!< アイテム使用リスト画面２（開始）
		eSTATE_ITEM_LIST2,					//!< アイテム使用リスト画面２（待機）
		eSTATE_ITEM_LIST2_OUT,				//!< アイテム使用リスト画面２（終了）
		eSTATE_ITEM_USE2_IN,				//!< アイテム使用確認２（開始）
		eSTATE_ITEM_USE2,					//!< アイテム使用確認２（確認中）
		eSTATE_ITEM_USE2_OUT,				//!< アイテム使用確認２（終了）
		eSTATE_ITEM_RESULT2_IN,				//!< アイテム使用結果２（開始）
		eSTATE_ITEM_RESULT2,				//!< アイテム使用結果２（確認中）
		eSTATE_ITEM_RESULT2_OUT,			//!< アイテム使用結果２（終了）
		/// <summary>
		/// The update handler for this step is empty, so this class never leaves it on its own.
		/// When isGoRoulette is set, Start replaces this step and every earlier one with
		/// eSTATE_FALL_COIN_WAIT.
		/// </summary>
		eSTATE_LONG_PUSHER,					//!< 複数個アップへの繋げ方の説明（開始）
		/// <summary>
		/// Boundary used by Start: when isGoRoulette is true, any saved value numerically below
		/// this one is raised to it.
		/// </summary>
		eSTATE_FALL_COIN_WAIT,				//!< コイン落下待ち
		eSTATE_ROULETTE_IN,					//!< ルーレットの説明（開始）
		eSTATE_ROULETTE_TEXT1,				//!< ルーレットの説明（テキスト１）
		eSTATE_ROULETTE_TEXT2,				//!< ルーレットの説明（テキスト２）
		eSTATE_ROULETTE_OUT,				//!< ルーレットの説明（終了）
		/// <summary>
		/// The free-play step. Drops run normally and the machine waits only for isGoNextState.
		/// </summary>
		eSTATE_QUEST,						//!< クエスト進行状況
		eSTATE_TARGET_TEXT_IN,				//!< オーブ取得目標教習（開始）
		eSTATE_TARGET_TEXT1,				//!< オーブ取得目標教習（テキスト１）
		eSTATE_TARGET_TEXT2,				//!< オーブ取得目標教習（テキスト２）
		eSTATE_TARGET_TEXT_OUT,				//!< オーブ取得目標教習（終了）
		eSTATE_TARGET_TAP_WAIT,				//!< オーブ取得目標教習（待機中）
		eSTATE_TARGET_TAP_TEXT_IN,			//!< 押して取得する教習（開始）
		eSTATE_TARGET_TAP_TEXT1,			//!< 押して取得する教習（テキスト１）
		eSTATE_TARGET_TAP_TEXT2,			//!< 押して取得する教習（テキスト２）
		eSTATE_TARGET_TAP_TEXT_OUT,			//!< 押して取得する教習（終了）
		/// <summary>
		/// Start resumes here both from this step and from eSTATE_TARGET_TAP_TEXT_OUT.
		/// </summary>
		eSTATE_BONUS_DROP_START_WAIT,		//!< ボーナスドロップ開始待ち
		eSTATE_BONUS_DROP_END_WAIT,			//!< ボーナスドロップ終了待ち
		eSTATE_BONUS_DROP_TEXT_IN,			//!< ボーナスドロップ教習（開始）
		eSTATE_BONUS_DROP_TEXT,				//!< ボーナスドロップ教習（テキスト）
		eSTATE_BONUS_DROP_TEXT_OUT,			//!< ボーナスドロップ教習（終了）
		/// <summary>
		/// Final step. All three of its handlers are empty, so Update only advances m_Time.
		/// </summary>
		eSTATE_FINISH_WAIT,					//!< 終了待ち
		
		/// <summary>
		/// Count marker. No switch in this class has a case for it, so as a current step it would
		/// make every dispatcher do nothing.
		/// </summary>
		eSTATE_NUM
	}

	
	/// <summary>
	/// Folder prefix for every prefab this class loads through GameLoader. The file name is
	/// appended, for example this prefix plus "tutorial_m4_m5".
	/// </summary>
	private const string PREFAB_PATH = "UI/prefab/parts/tutorial/";		//!< Prefabパス.
	/// <summary>
	/// Z coordinate of the drop point used for the planet ball in _InitStateFallPlanet.
	/// </summary>
	private const float PGC_DROP_Z = 4.7f;

	/// <summary>
	/// Sound played when a sign window opens. The returned object is kept in m_SoundSign so the
	/// second text step of the same group can stop and destroy it on exit.
	/// </summary>
	private const string SE_TUTORIAL_SIGN = "sound_se_tutorial_sign";
	
	/// <summary>
	/// The current step. _ExitState sets it to eSTATE_NONE briefly during each transition, and
	/// _ChangeState then assigns the new step.
	/// </summary>
	ETutorialQuestState		m_State;			//!< 現在の状態
	/// <summary>
	/// Seconds spent in the current step. _InitState sets it to zero and _UpdateState adds
	/// Time.deltaTime after each handler. The 0.6-second tap gate and the 2-second waits read it.
	/// </summary>
	float					m_Time;				//!< 状態経過時間
	/// <summary>
	/// Flag that other code sets through isGoNextState. Each waiting step clears it in its init,
	/// because the step before it usually left it true.
	/// </summary>
	bool					m_IsGoNextState;	//!< 次の状態へ進む・・・
	
	/// <summary>
	/// Parent transform for every loaded tutorial prefab. The constructor looks it up once by the
	/// name "ui_pusher_popup".
	/// </summary>
	Transform			m_PopupPanel;					//!< ポップアップドッグを描画するパネル
	/// <summary>
	/// The message window on screen. One tutorial_m4_m5 instance serves every step from
	/// eSTATE_PROGRESS1_IN to eSTATE_ITEM_OUT; each later group loads its own instance and destroys
	/// it in its last exit handler.
	/// </summary>
	GameObject			m_WindowObj;					//!< 教習メッセージ用オブジェクト
	/// <summary>
	/// The ball returned by the drop in _InitStateFallPlanet. Only its DropObject hit flag is read
	/// afterwards.
	/// </summary>
	GameObject			m_PlanetBall;					//!< ボール
	/// <summary>
	/// Hand pointer that exists only while eSTATE_TARGET_TAP_WAIT is active. The exit handler of
	/// that step destroys it.
	/// </summary>
	GameObject			m_HandSign;						//!< ハンド
	/// <summary>
	/// Sound object returned by SoundCommon.PlaySound. It is set in the first step of the progress,
	/// shop and item groups and cleared when each group's second text step exits.
	/// </summary>
	GameObject			m_SoundSign;					//!< SE鳴らすやつ
	
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public PusherQuestTutorial()
	{
		// Remains eSTATE_NONE until Start runs, so an Update call before Start dispatches no
		// handler and only advances m_Time.
		m_State = ETutorialQuestState.eSTATE_NONE;
		m_Time = 0.0f;
		m_IsGoNextState = false;
		
		// The scene must already contain "ui_pusher_popup" when this object is built.
		// GameObject.Find returns null for a missing name, and reading .transform from that null
		// throws here.
		m_PopupPanel = GameObject.Find("ui_pusher_popup").transform;
		
		m_WindowObj = null;
		m_HandSign = null;
		m_SoundSign = null;
		
		//メニューボタンを非表示
		GameObject.Find("menu_button").SetActive(false);
		
		// 状態の調整
		TutorialManager manager = DataManager.Instance().tutorialManager;
		
		// ルーレット直後の場合は状態をリセットしない
		if( manager.isGoRoulette == false ){
			// プレイヤデータのタイマーと距離を初期化しておく
			DataManager.Instance().playerData.wallTime = 0f;
			// Passes false and 1022 to PauseManager.SetPause. The same number is written back into
			// DropObject.startPauseType when eSTATE_BONUS_DROP_END_WAIT exits.
			PauseManager.SetPause(false, 1022);

			// プッシャー位置を初期化しておく
			Pusher.Instance().Reset();
			// 壁位置を初期化しておく
			WallManager.Instance().Reset();
		}
	}

	/// <summary>
	/// デストラクタ
	/// </summary>
	~PusherQuestTutorial()
	{
	}
	
	/// <summary>
	/// チュートリアルの状態を取得するプロパティ
	/// </summary>
	public ETutorialQuestState state
	{
		// Read-only from outside. Only Start and the transition methods change the step.
		get{ return( m_State ); }
	}
	
	/// <summary>
	/// Other code sets this to true to end the step that is currently waiting on it. Steps that do
	/// not poll it leave a true value in place until the next waiting step's init clears it.
	/// </summary>
	public bool isGoNextState
	{
		get{ return m_IsGoNextState; }
		set{ m_IsGoNextState = value; }
	}
	
	public void Update()
	{
		// Runs exactly one update handler per call, the one for the step that is current when the
		// call starts.
		_UpdateState();
	}
	
	/// <summary>
	/// スタート
	/// </summary>
	public void Start()
	{
		TutorialManager manager = DataManager.Instance().tutorialManager;
		// Marks the shared tutorial manager as being in its quest part before any quest step runs.
		manager.state =  TutorialManager.ETutorialState.eSTATE_QUEST;
		
		// 全体の進行状態を取得
		m_State = (ETutorialQuestState)McPrefs.GetInt("TutorialQuestState", (int)ETutorialQuestState.eSTATE_NONE);
		
		// ルーレット直後の場合は初期状態を修正する
		if( manager.isGoRoulette == true ){
			// Example: after a roulette, a saved 5 (eSTATE_PROGRESS1_OUT) or the default -1
			// becomes eSTATE_FALL_COIN_WAIT. A saved eSTATE_QUEST is higher, so it passes through
			// unchanged to the switch below.
			if( (int)m_State < (int)ETutorialQuestState.eSTATE_FALL_COIN_WAIT ){
				// ロングプッシャー以前の情報はどんな状態でも破棄。
				m_State = ETutorialQuestState.eSTATE_FALL_COIN_WAIT;
			}
		}
		
		// Moves a saved step back to the first step of its group, so that group's window and setup
		// are built again. Any value not listed, including every step before eSTATE_FALL_COIN_WAIT
		// on a non-roulette start, starts again from eSTATE_PROGRESS1_IN.
		switch( m_State ){
		// 間を戻す
		case ETutorialQuestState.eSTATE_FALL_COIN_WAIT:
		// The coin wait and the roulette texts all restart at the 2-second coin wait, which then
		// opens the roulette window again.
		case ETutorialQuestState.eSTATE_ROULETTE_IN:
		case ETutorialQuestState.eSTATE_ROULETTE_TEXT1:
		case ETutorialQuestState.eSTATE_ROULETTE_TEXT2:
			m_State = ETutorialQuestState.eSTATE_FALL_COIN_WAIT;
			break;

		// 間を戻す
		case ETutorialQuestState.eSTATE_ROULETTE_OUT:
		// eSTATE_ROULETTE_OUT counts as past the roulette explanation, so it resumes straight into
		// free play.
		case ETutorialQuestState.eSTATE_QUEST:
			m_State = ETutorialQuestState.eSTATE_QUEST;
			break;

		// 間を戻す
		case ETutorialQuestState.eSTATE_TARGET_TEXT_IN:
		case ETutorialQuestState.eSTATE_TARGET_TEXT1:
		case ETutorialQuestState.eSTATE_TARGET_TEXT2:
		case ETutorialQuestState.eSTATE_TARGET_TEXT_OUT:
		case ETutorialQuestState.eSTATE_TARGET_TAP_WAIT:
			// Any point in the target explanation, including the tap wait, restarts at its opening
			// window. That init also disables both pusher gauges again.
			m_State = ETutorialQuestState.eSTATE_TARGET_TEXT_IN;
			break;
		
		// 間を戻す
		case ETutorialQuestState.eSTATE_TARGET_TAP_TEXT_IN:
		case ETutorialQuestState.eSTATE_TARGET_TAP_TEXT1:
		case ETutorialQuestState.eSTATE_TARGET_TAP_TEXT2:
			// The tap explanation restarts from its opening window. eSTATE_TARGET_TAP_TEXT_OUT is
			// not in this group and is handled below.
			m_State = ETutorialQuestState.eSTATE_TARGET_TAP_TEXT_IN;
			break;

		// 後から開始 - 同じ文言なのでまとめておく
		case ETutorialQuestState.eSTATE_TARGET_TAP_TEXT_OUT:
		case ETutorialQuestState.eSTATE_BONUS_DROP_START_WAIT:
			// A tap explanation that was already closing is not shown again; play resumes in the
			// wait for the bonus drop.
			m_State = ETutorialQuestState.eSTATE_BONUS_DROP_START_WAIT;
			break;

		// 後から終了 - 同じ文言なのでまとめておく
		case ETutorialQuestState.eSTATE_BONUS_DROP_END_WAIT:
			// Resumed as itself. Its init applies the pause and the drop start value again.
			m_State = ETutorialQuestState.eSTATE_BONUS_DROP_END_WAIT;
			break;
		
		// 間を戻す
		case ETutorialQuestState.eSTATE_BONUS_DROP_TEXT_IN:
		case ETutorialQuestState.eSTATE_BONUS_DROP_TEXT:
			// The bonus drop text restarts from its opening window.
			m_State = ETutorialQuestState.eSTATE_BONUS_DROP_TEXT_IN;
			break;
			
		// 間を戻す
		case ETutorialQuestState.eSTATE_BONUS_DROP_TEXT_OUT:
		case ETutorialQuestState.eSTATE_FINISH_WAIT:
			// A closing bonus text and the finished state both resume in the empty finish step.
			m_State = ETutorialQuestState.eSTATE_FINISH_WAIT;
			break;
		
		// 最初から
		default:
			// Also reached by eSTATE_NONE, eSTATE_LONG_PUSHER, eSTATE_NUM and any out-of-range
			// number read from McPrefs. Each of these restarts the quest tutorial from its first
			// window.
			m_State = ETutorialQuestState.eSTATE_PROGRESS1_IN;
			break;
		}
		
		// A start that does not follow the roulette sets the long pusher and wall item counts to 1
		// each. After the roulette the counts are left as they are.
		if( manager.isGoRoulette == false ){
			DataManager.Instance().playerData.itemData.SetItemNum(ItemData.EItemType.eITEM_TYPE_LONG_PUSHER, 1);
			DataManager.Instance().playerData.itemData.SetItemNum(ItemData.EItemType.eITEM_TYPE_WALL, 1);
		}
		
		// m_State already holds the target step here, so _ExitState first runs that same step's
		// exit handler and then its init. For eSTATE_BONUS_DROP_END_WAIT this writes 1022 to
		// DropObject.startPauseType just before the init writes 510. For eSTATE_QUEST and
		// eSTATE_BONUS_DROP_START_WAIT the exit only clears isGoNextState.
		_ChangeState(m_State);
		
		// テキスト変更
		MarqueeText t = GameObject.Find("clip_panel").GetComponent<MarqueeText>();
		// Switches the MarqueeText on "clip_panel" to the quest tutorial mode. The object must
		// exist, because GetComponent is called directly on the Find result.
		t.SetMode(MarqueeText.EMarqueeTextMode.eMODE_TUTORIAL_QUEST);
	}
	
	/// <summary>
	/// ステートを変更する
	/// </summary>
	private void _ChangeState(ETutorialQuestState state)
	{
		// Exit runs while m_State still names the old step, so the exit switch calls the right
		// handler. It leaves m_State at eSTATE_NONE until the next line.
		_ExitState();
		m_State = state;
		// Init runs after the assignment and restarts the step timer for the new step.
		_InitState();
	}
	
	/// <summary>
	/// ステートを初期化する
	/// </summary>
	private void _InitState()
	{
		// Reset before the init handler, so each update measures time from this change. When an
		// update handler causes the change, _UpdateState still adds that frame's deltaTime
		// afterwards, so the new step starts with one frame already counted.
		m_Time = 0.0f;
		
		// A step without a case here, such as eSTATE_NONE or eSTATE_NUM, gets no setup.
		switch( m_State ){
		case ETutorialQuestState.eSTATE_PROGRESS1_IN:		_InitStateProgress1In();		break;
		case ETutorialQuestState.eSTATE_PROGRESS1_TEXT1:	_InitStateProgress1Text1();		break;
		case ETutorialQuestState.eSTATE_PROGRESS1_TEXT2:	_InitStateProgress1Text2();		break;
		case ETutorialQuestState.eSTATE_PROGRESS1_TEXT3:	_InitStateProgress1Text3();		break;
		case ETutorialQuestState.eSTATE_PROGRESS1_TEXT4:	_InitStateProgress1Text4();		break;
		case ETutorialQuestState.eSTATE_PROGRESS1_OUT:		_InitStateProgress1Out();		break;
		
		case ETutorialQuestState.eSTATE_PROGRESS2_IN:		_InitStateProgress2In();		break;
		case ETutorialQuestState.eSTATE_PROGRESS2_TEXT1:	_InitStateProgress2Text1();		break;
		case ETutorialQuestState.eSTATE_PROGRESS2_TEXT2:	_InitStateProgress2Text2();		break;
		case ETutorialQuestState.eSTATE_PROGRESS2_OUT:		_InitStateProgress2Out();		break;
		
		case ETutorialQuestState.eSTATE_COIN1_IN:			_InitStateCoin1In();			break;
		case ETutorialQuestState.eSTATE_COIN1_TEXT1:		_InitStateCoin1Text1();			break;
		case ETutorialQuestState.eSTATE_COIN1_OUT:			_InitStateCoin1Out();			break;

		case ETutorialQuestState.eSTATE_SHOP1_IN:			_InitStateShop1In();			break;
		case ETutorialQuestState.eSTATE_SHOP1_TEXT1:		_InitStateShopText1();			break;
		case ETutorialQuestState.eSTATE_SHOP1_TEXT2:		_InitStateShopText2();			break;
		case ETutorialQuestState.eSTATE_SHOP1_OUT:			_InitStateShop1Out();			break;
		case ETutorialQuestState.eSTATE_ITEM_IN:			_InitStateItemIn();				break;
		case ETutorialQuestState.eSTATE_ITEM_TEXT1:			_InitStateItemText1();			break;
		case ETutorialQuestState.eSTATE_ITEM_TEXT2:			_InitStateItemText2();			break;
		case ETutorialQuestState.eSTATE_ITEM_OUT:			_InitStateItemOut();			break;

		case ETutorialQuestState.eSTATE_FALL_PLANET:		_InitStateFallPlanet();			break;
		case ETutorialQuestState.eSTATE_GET_PLANET_IN:		_InitStateGetPlanetIn();		break;
		case ETutorialQuestState.eSTATE_GET_PLANET_TEXT1:	_InitStateGetPlanetText1();		break;
		case ETutorialQuestState.eSTATE_GET_PLANET_OUT:		_InitStateGetPlanetOut();		break;

		case ETutorialQuestState.eSTATE_TAP_ITEM1_WAIT_IN:	_InitStateTapItem1WaitIn();		break;
		case ETutorialQuestState.eSTATE_TAP_ITEM1_WAIT:		_InitStateTapItem1Wait();		break;
		case ETutorialQuestState.eSTATE_TAP_ITEM1_WAIT_OUT:	_InitStateTapItem1WaitOut();	break;

		case ETutorialQuestState.eSTATE_ITEM_LIST1_IN:		_InitStateItemList1In();		break;
		case ETutorialQuestState.eSTATE_ITEM_LIST1:			_InitStateItemList1();			break;
		case ETutorialQuestState.eSTATE_ITEM_LIST1_OUT:		_InitStateItemList1Out();		break;

		case ETutorialQuestState.eSTATE_ITEM_USE1_IN:		_InitStateItemUse1In();			break;
		case ETutorialQuestState.eSTATE_ITEM_USE1:			_InitStateItemUse1();			break;
		case ETutorialQuestState.eSTATE_ITEM_USE1_OUT:		_InitStateItemUse1Out();		break;
		
		case ETutorialQuestState.eSTATE_ITEM_RESULT1_IN:	_InitStateItemResult1In();		break;
		case ETutorialQuestState.eSTATE_ITEM_RESULT1:		_InitStateItemResult1();		break;
		case ETutorialQuestState.eSTATE_ITEM_RESULT1_OUT:	_InitStateItemResult1Out();		break;
	
		case ETutorialQuestState.eSTATE_MOVE_WALL:			_InitStateMoveWall()			; break;

		case ETutorialQuestState.eSTATE_GREEN_ORB_IN:		_InitStateGreenOrbIn();			break;
		case ETutorialQuestState.eSTATE_GREEN_ORB_TEXT1:	_InitStateGreenOrbText1();		break;
		case ETutorialQuestState.eSTATE_GREEN_ORB_TEXT2:	_InitStateGreenOrbText2();		break;
		case ETutorialQuestState.eSTATE_GREEN_ORB_OUT:		_InitStateGreenOrbOut();		break;

		case ETutorialQuestState.eSTATE_TAP_ITEM2_WAIT_IN:	_InitStateTapItem2WaitIn();		break;
		case ETutorialQuestState.eSTATE_TAP_ITEM2_WAIT:		_InitStateTapItem2Wait();		break;
		case ETutorialQuestState.eSTATE_TAP_ITEM2_WAIT_OUT:	_InitStateTapItem2WaitOut();	break;

		case ETutorialQuestState.eSTATE_ITEM_LIST2_IN:		_InitStateItemList2In();		break;
		case ETutorialQuestState.eSTATE_ITEM_LIST2:			_InitStateItemList2();			break;
		case ETutorialQuestState.eSTATE_ITEM_LIST2_OUT:		_InitStateItemList2Out();		break;

		case ETutorialQuestState.eSTATE_ITEM_USE2_IN:		_InitStateItemUse2In();			break;
		case ETutorialQuestState.eSTATE_ITEM_USE2:			_InitStateItemUse2();			break;
		case ETutorialQuestState.eSTATE_ITEM_USE2_OUT:		_InitStateItemUse2Out();		break;
		
		case ETutorialQuestState.eSTATE_ITEM_RESULT2_IN:	_InitStateItemResult2In();		break;
		case ETutorialQuestState.eSTATE_ITEM_RESULT2:		_InitStateItemResult2();		break;
		case ETutorialQuestState.eSTATE_ITEM_RESULT2_OUT:	_InitStateItemResult2Out();		break;

		case ETutorialQuestState.eSTATE_LONG_PUSHER:		_InitStateLongPusher();			break;
		
		case ETutorialQuestState.eSTATE_FALL_COIN_WAIT:		_InitStateFallCoinWait();		break;
		
		case ETutorialQuestState.eSTATE_ROULETTE_IN:		_InitStateRouletteIn();			break;
		case ETutorialQuestState.eSTATE_ROULETTE_TEXT1:		_InitStateRouletteText1();		break;
		case ETutorialQuestState.eSTATE_ROULETTE_TEXT2:		_InitStateRouletteText2();		break;
		case ETutorialQuestState.eSTATE_ROULETTE_OUT:		_InitStateRouletteOut();		break;
		
		case ETutorialQuestState.eSTATE_QUEST:				_InitStateQuest();				break;

		case ETutorialQuestState.eSTATE_TARGET_TEXT_IN:		_InitStateTargetTextIn();		break;
		case ETutorialQuestState.eSTATE_TARGET_TEXT1:		_InitStateTargetText1();		break;
		case ETutorialQuestState.eSTATE_TARGET_TEXT2:		_InitStateTargetText2();		break;
		case ETutorialQuestState.eSTATE_TARGET_TEXT_OUT:	_InitStateTargetTextOut();		break;
		
		case ETutorialQuestState.eSTATE_TARGET_TAP_WAIT:	_InitStateTargetTapWait();		break;

		case ETutorialQuestState.eSTATE_TARGET_TAP_TEXT_IN:	_InitStateTargetTapTextIn();	break;
		case ETutorialQuestState.eSTATE_TARGET_TAP_TEXT1:	_InitStateTargetTapText1();		break;
		case ETutorialQuestState.eSTATE_TARGET_TAP_TEXT2:	_InitStateTargetTapText2();		break;
		case ETutorialQuestState.eSTATE_TARGET_TAP_TEXT_OUT:_InitStateTargetTapTextOut();	break;
		
		case ETutorialQuestState.eSTATE_BONUS_DROP_START_WAIT:	_InitStateBonusDropStartWait();		break;
		case ETutorialQuestState.eSTATE_BONUS_DROP_END_WAIT:	_InitStateBonusDropEndWait();		break;
		
		case ETutorialQuestState.eSTATE_BONUS_DROP_TEXT_IN:		_InitStateBonusDropTextIn();		break;
		case ETutorialQuestState.eSTATE_BONUS_DROP_TEXT:		_InitStateBonusDropText();			break;
		case ETutorialQuestState.eSTATE_BONUS_DROP_TEXT_OUT:	_InitStateBonusDropTextOut();		break;

		case ETutorialQuestState.eSTATE_FINISH_WAIT:		_InitStateFinishWait();			break;
		}
	}
		
	/// <summary>
	/// ステートの終了
	/// </summary>
	private void _ExitState()
	{
		// Each exit handler frees what its group created (window, hand or sound) or restores a
		// value. Most of them are empty.
		switch( m_State ){
		case ETutorialQuestState.eSTATE_PROGRESS1_IN:		_ExitStateProgress1In();		break;
		case ETutorialQuestState.eSTATE_PROGRESS1_TEXT1:	_ExitStateProgress1Text1();		break;
		case ETutorialQuestState.eSTATE_PROGRESS1_TEXT2:	_ExitStateProgress1Text2();		break;
		case ETutorialQuestState.eSTATE_PROGRESS1_TEXT3:	_ExitStateProgress1Text3();		break;
		case ETutorialQuestState.eSTATE_PROGRESS1_TEXT4:	_ExitStateProgress1Text4();		break;
		case ETutorialQuestState.eSTATE_PROGRESS1_OUT:		_ExitStateProgress1Out();		break;
		
		case ETutorialQuestState.eSTATE_PROGRESS2_IN:		_ExitStateProgress2In();		break;
		case ETutorialQuestState.eSTATE_PROGRESS2_TEXT1:	_ExitStateProgress2Text1();		break;
		case ETutorialQuestState.eSTATE_PROGRESS2_TEXT2:	_ExitStateProgress2Text2();		break;
		case ETutorialQuestState.eSTATE_PROGRESS2_OUT:		_ExitStateProgress2Out();		break;

		case ETutorialQuestState.eSTATE_COIN1_IN:			_ExitStateCoin1In();			break;
		case ETutorialQuestState.eSTATE_COIN1_TEXT1:		_ExitStateCoin1Text1();			break;
		case ETutorialQuestState.eSTATE_COIN1_OUT:			_ExitStateCoin1Out();			break;

		case ETutorialQuestState.eSTATE_SHOP1_IN:			_ExitStateShop1In();			break;
		case ETutorialQuestState.eSTATE_SHOP1_TEXT1:		_ExitStateShop1Text1();			break;
		case ETutorialQuestState.eSTATE_SHOP1_TEXT2:		_ExitStateShop1Text2();			break;
		case ETutorialQuestState.eSTATE_SHOP1_OUT:			_ExitStateShop1Out();			break;
		case ETutorialQuestState.eSTATE_ITEM_IN:			_ExitStateItemIn();				break;
		case ETutorialQuestState.eSTATE_ITEM_TEXT1:			_ExitStateItemText1();			break;
		case ETutorialQuestState.eSTATE_ITEM_TEXT2:			_ExitStateItemText2();			break;
		case ETutorialQuestState.eSTATE_ITEM_OUT:			_ExitStateItemOut();			break;

		case ETutorialQuestState.eSTATE_FALL_PLANET:		_ExitStateFallPlanet();			break;
		case ETutorialQuestState.eSTATE_GET_PLANET_IN:		_ExitStateGetPlanetIn();		break;
		case ETutorialQuestState.eSTATE_GET_PLANET_TEXT1:	_ExitStateGetPlanetText1();		break;
		case ETutorialQuestState.eSTATE_GET_PLANET_OUT:		_ExitStateGetPlanetOut();		break;

		case ETutorialQuestState.eSTATE_TAP_ITEM1_WAIT_IN:	_ExitStateTapItem1WaitIn();		break;
		case ETutorialQuestState.eSTATE_TAP_ITEM1_WAIT:		_ExitStateTapItem1Wait();		break;
		case ETutorialQuestState.eSTATE_TAP_ITEM1_WAIT_OUT:	_ExitStateTapItem1WaitOut();	break;

		case ETutorialQuestState.eSTATE_ITEM_LIST1_IN:		_ExitStateItemList1In();		break;
		case ETutorialQuestState.eSTATE_ITEM_LIST1:			_ExitStateItemList1();			break;
		case ETutorialQuestState.eSTATE_ITEM_LIST1_OUT:		_ExitStateItemList1Out();		break;
		
		case ETutorialQuestState.eSTATE_ITEM_USE1_IN:		_ExitStateItemUse1In();			break;
		case ETutorialQuestState.eSTATE_ITEM_USE1:			_ExitStateItemUse1();			break;
		case ETutorialQuestState.eSTATE_ITEM_USE1_OUT:		_ExitStateItemUse1Out();		break;
		
		case ETutorialQuestState.eSTATE_ITEM_RESULT1_IN:	_ExitStateItemResult1In();		break;
		case ETutorialQuestState.eSTATE_ITEM_RESULT1:		_ExitStateItemResult1();		break;
		case ETutorialQuestState.eSTATE_ITEM_RESULT1_OUT:	_ExitStateItemResult1Out();		break;

		case ETutorialQuestState.eSTATE_MOVE_WALL:			_ExitStateMoveWall();			break;

		case ETutorialQuestState.eSTATE_GREEN_ORB_IN:		_ExitStateGreenOrbIn();			break;
		case ETutorialQuestState.eSTATE_GREEN_ORB_TEXT1:	_ExitStateGreenOrbText1();		break;
		case ETutorialQuestState.eSTATE_GREEN_ORB_TEXT2:	_ExitStateGreenOrbText2();		break;
		case ETutorialQuestState.eSTATE_GREEN_ORB_OUT:		_ExitStateGreenOrbOut();		break;

		case ETutorialQuestState.eSTATE_TAP_ITEM2_WAIT_IN:	_ExitStateTapItem2WaitIn();		break;
		case ETutorialQuestState.eSTATE_TAP_ITEM2_WAIT:		_ExitStateTapItem2Wait();		break;
		case ETutorialQuestState.eSTATE_TAP_ITEM2_WAIT_OUT:	_ExitStateTapItem2WaitOut();	break;

		case ETutorialQuestState.eSTATE_ITEM_LIST2_IN:		_ExitStateItemList2In();		break;
		case ETutorialQuestState.eSTATE_ITEM_LIST2:			_ExitStateItemList2();			break;
		case ETutorialQuestState.eSTATE_ITEM_LIST2_OUT:		_ExitStateItemList2Out();		break;
		
		case ETutorialQuestState.eSTATE_ITEM_USE2_IN:		_ExitStateItemUse2In();			break;
		case ETutorialQuestState.eSTATE_ITEM_USE2:			_ExitStateItemUse2();			break;
		case ETutorialQuestState.eSTATE_ITEM_USE2_OUT:		_ExitStateItemUse2Out();		break;
		
		case ETutorialQuestState.eSTATE_ITEM_RESULT2_IN:	_ExitStateItemResult2In();		break;
		case ETutorialQuestState.eSTATE_ITEM_RESULT2:		_ExitStateItemResult2();		break;
		case ETutorialQuestState.eSTATE_ITEM_RESULT2_OUT:	_ExitStateItemResult2Out();		break;
		
		case ETutorialQuestState.eSTATE_LONG_PUSHER:		_ExitStateLongPusher();			break;

		case ETutorialQuestState.eSTATE_FALL_COIN_WAIT:		_ExitStateFallCoinWait();		break;

		case ETutorialQuestState.eSTATE_ROULETTE_IN:		_ExitStateRouletteIn();			break;
		case ETutorialQuestState.eSTATE_ROULETTE_TEXT1:		_ExitStateRouletteText1();		break;
		case ETutorialQuestState.eSTATE_ROULETTE_TEXT2:		_ExitStateRouletteText2();		break;
		case ETutorialQuestState.eSTATE_ROULETTE_OUT:		_ExitStateRouletteOut();		break;
		
		case ETutorialQuestState.eSTATE_QUEST:				_ExitStateQuest();				break;
		
		case ETutorialQuestState.eSTATE_TARGET_TEXT_IN:		_ExitStateTargetTextIn();		break;
		case ETutorialQuestState.eSTATE_TARGET_TEXT1:		_ExitStateTargetText1();		break;
		case ETutorialQuestState.eSTATE_TARGET_TEXT2:		_ExitStateTargetText2();		break;
		case ETutorialQuestState.eSTATE_TARGET_TEXT_OUT:	_ExitStateTargetTextOut();		break;
		
		case ETutorialQuestState.eSTATE_TARGET_TAP_WAIT:	_ExitStateTargetTapWait();		break;

		case ETutorialQuestState.eSTATE_TARGET_TAP_TEXT_IN:	_ExitStateTargetTapTextIn();	break;
		case ETutorialQuestState.eSTATE_TARGET_TAP_TEXT1:	_ExitStateTargetTapText1();		break;
		case ETutorialQuestState.eSTATE_TARGET_TAP_TEXT2:	_ExitStateTargetTapText2();		break;
		case ETutorialQuestState.eSTATE_TARGET_TAP_TEXT_OUT:_ExitStateTargetTapTextOut();	break;

		case ETutorialQuestState.eSTATE_BONUS_DROP_START_WAIT:	_ExitStateBonusDropStartWait();		break;
		case ETutorialQuestState.eSTATE_BONUS_DROP_END_WAIT:	_ExitStateBonusDropEndWait();		break;

		case ETutorialQuestState.eSTATE_BONUS_DROP_TEXT_IN:		_ExitStateBonusDropTextIn();		break;
		case ETutorialQuestState.eSTATE_BONUS_DROP_TEXT:		_ExitStateBonusDropText();			break;
		case ETutorialQuestState.eSTATE_BONUS_DROP_TEXT_OUT:	_ExitStateBonusDropTextOut();		break;

		case ETutorialQuestState.eSTATE_FINISH_WAIT:	_ExitStateFinishWait();			break;
		}
		
		// Cleared here; _ChangeState assigns the new step immediately after this returns.
		m_State = ETutorialQuestState.eSTATE_NONE;
	}
	
	/// <summary>
	/// ステートの更新
	/// </summary>
	private void _UpdateState()
	{
		// The switch value is read once, so only one handler runs per frame even when it changes
		// the step. A step whose update changes state at once, such as the list and confirm "In"
		// steps, therefore lasts exactly one frame.
		switch( m_State ){
		case ETutorialQuestState.eSTATE_PROGRESS1_IN:		_UpdateStateProgress1In();		break;
		case ETutorialQuestState.eSTATE_PROGRESS1_TEXT1:	_UpdateStateProgress1Text1();	break;
		case ETutorialQuestState.eSTATE_PROGRESS1_TEXT2:	_UpdateStateProgress1Text2();	break;
		case ETutorialQuestState.eSTATE_PROGRESS1_TEXT3:	_UpdateStateProgress1Text3();	break;
		case ETutorialQuestState.eSTATE_PROGRESS1_TEXT4:	_UpdateStateProgress1Text4();	break;
		case ETutorialQuestState.eSTATE_PROGRESS1_OUT:		_UpdateStateProgress1Out();		break;
		
		case ETutorialQuestState.eSTATE_PROGRESS2_IN:		_UpdateStateProgress2In();		break;
		case ETutorialQuestState.eSTATE_PROGRESS2_TEXT1:	_UpdateStateProgress2Text1();	break;
		case ETutorialQuestState.eSTATE_PROGRESS2_TEXT2:	_UpdateStateProgress2Text2();	break;
		case ETutorialQuestState.eSTATE_PROGRESS2_OUT:		_UpdateStateProgress2Out();		break;

		case ETutorialQuestState.eSTATE_COIN1_IN:			_UpdateStateCoin1In();			break;
		case ETutorialQuestState.eSTATE_COIN1_TEXT1:		_UpdateStateCoin1Text1();		break;
		case ETutorialQuestState.eSTATE_COIN1_OUT:			_UpdateStateCoin1Out();			break;

		case ETutorialQuestState.eSTATE_SHOP1_IN:			_UpdateStateShop1In();			break;
		case ETutorialQuestState.eSTATE_SHOP1_TEXT1:		_UpdateStateShopText1();		break;
		case ETutorialQuestState.eSTATE_SHOP1_TEXT2:		_UpdateStateShopText2();		break;
		case ETutorialQuestState.eSTATE_SHOP1_OUT:			_UpdateStateShop1Out();			break;
		case ETutorialQuestState.eSTATE_ITEM_IN:			_UpdateStateItemIn();			break;
		case ETutorialQuestState.eSTATE_ITEM_TEXT1:			_UpdateStateItemText1();		break;
		case ETutorialQuestState.eSTATE_ITEM_TEXT2:			_UpdateStateItemText2();		break;
		case ETutorialQuestState.eSTATE_ITEM_OUT:			_UpdateStateItemOut();			break;

		case ETutorialQuestState.eSTATE_FALL_PLANET:		_UpdateStateFallPlanet();		break;
		case ETutorialQuestState.eSTATE_GET_PLANET_IN:		_UpdateStateGetPlanetIn();		break;
		case ETutorialQuestState.eSTATE_GET_PLANET_TEXT1:	_UpdateStateGetPlanetText1();	break;
		case ETutorialQuestState.eSTATE_GET_PLANET_OUT:		_UpdateStateGetPlanetOut();		break;
		
		case ETutorialQuestState.eSTATE_TAP_ITEM1_WAIT_IN:	_UpdateStateTapItem1WaitIn();	break;
		case ETutorialQuestState.eSTATE_TAP_ITEM1_WAIT:		_UpdateStateTapItem1Wait();		break;
		case ETutorialQuestState.eSTATE_TAP_ITEM1_WAIT_OUT:	_UpdateStateTapItem1WaitOut();	break;

		case ETutorialQuestState.eSTATE_ITEM_LIST1_IN:		_UpdateStateItemList1In();		break;
		case ETutorialQuestState.eSTATE_ITEM_LIST1:			_UpdateStateItemList1();		break;
		case ETutorialQuestState.eSTATE_ITEM_LIST1_OUT:		_UpdateStateItemList1Out();		break;

		case ETutorialQuestState.eSTATE_ITEM_USE1_IN:		_UpdateStateItemUse1In();		break;
		case ETutorialQuestState.eSTATE_ITEM_USE1:			_UpdateStateItemUse1();			break;
		case ETutorialQuestState.eSTATE_ITEM_USE1_OUT:		_UpdateStateItemUse1Out();		break;
		
		case ETutorialQuestState.eSTATE_ITEM_RESULT1_IN:	_UpdateStateItemResult1In();	break;
		case ETutorialQuestState.eSTATE_ITEM_RESULT1:		_UpdateStateItemResult1();		break;
		case ETutorialQuestState.eSTATE_ITEM_RESULT1_OUT:	_UpdateStateItemResult1Out();	break;

		case ETutorialQuestState.eSTATE_MOVE_WALL:			_UpdateStateMoveWall();			break;
		
		case ETutorialQuestState.eSTATE_GREEN_ORB_IN:		_UpdateStateGreenOrbIn();		break;
		case ETutorialQuestState.eSTATE_GREEN_ORB_TEXT1:	_UpdateStateGreenOrbText1();	break;
		case ETutorialQuestState.eSTATE_GREEN_ORB_TEXT2:	_UpdateStateGreenOrbText2();	break;
		case ETutorialQuestState.eSTATE_GREEN_ORB_OUT:		_UpdateStateGreenOrbOut();		break;

		case ETutorialQuestState.eSTATE_TAP_ITEM2_WAIT_IN:	_UpdateStateTapItem2WaitIn();	break;
		case ETutorialQuestState.eSTATE_TAP_ITEM2_WAIT:		_UpdateStateTapItem2Wait();		break;
		case ETutorialQuestState.eSTATE_TAP_ITEM2_WAIT_OUT:	_UpdateStateTapItem2WaitOut();	break;

		case ETutorialQuestState.eSTATE_ITEM_LIST2_IN:		_UpdateStateItemList2In();		break;
		case ETutorialQuestState.eSTATE_ITEM_LIST2:			_UpdateStateItemList2();		break;
		case ETutorialQuestState.eSTATE_ITEM_LIST2_OUT:		_UpdateStateItemList2Out();		break;
		
		case ETutorialQuestState.eSTATE_ITEM_USE2_IN:		_UpdateStateItemUse2In();		break;
		case ETutorialQuestState.eSTATE_ITEM_USE2:			_UpdateStateItemUse2();			break;
		case ETutorialQuestState.eSTATE_ITEM_USE2_OUT:		_UpdateStateItemUse2Out();		break;
		
		case ETutorialQuestState.eSTATE_ITEM_RESULT2_IN:	_UpdateStateItemResult2In();	break;
		case ETutorialQuestState.eSTATE_ITEM_RESULT2:		_UpdateStateItemResult2();		break;
		case ETutorialQuestState.eSTATE_ITEM_RESULT2_OUT:	_UpdateStateItemResult2Out();	break;

		case ETutorialQuestState.eSTATE_LONG_PUSHER:		_UpdateStateLongPusher();		break;
		
		case ETutorialQuestState.eSTATE_FALL_COIN_WAIT:		_UpdateStateFallCoinWait();		break;

		case ETutorialQuestState.eSTATE_ROULETTE_IN:		_UpdateStateRouletteIn();		break;
		case ETutorialQuestState.eSTATE_ROULETTE_TEXT1:		_UpdateStateRouletteText1();	break;
		case ETutorialQuestState.eSTATE_ROULETTE_TEXT2:		_UpdateStateRouletteText2();	break;
		case ETutorialQuestState.eSTATE_ROULETTE_OUT:		_UpdateStateRouletteOut();		break;
		
		case ETutorialQuestState.eSTATE_QUEST:				_UpdateStateQuest();			break;
		
		case ETutorialQuestState.eSTATE_TARGET_TEXT_IN:		_UpdateStateTargetTextIn();		break;
		case ETutorialQuestState.eSTATE_TARGET_TEXT1:		_UpdateStateTargetText1();		break;
		case ETutorialQuestState.eSTATE_TARGET_TEXT2:		_UpdateStateTargetText2();		break;
		case ETutorialQuestState.eSTATE_TARGET_TEXT_OUT:	_UpdateStateTargetTextOut();	break;
		
		case ETutorialQuestState.eSTATE_TARGET_TAP_WAIT:	_UpdateStateTargetTapWait();	break;
		
		case ETutorialQuestState.eSTATE_TARGET_TAP_TEXT_IN:	_UpdateStateTargetTapTextIn();	break;
		case ETutorialQuestState.eSTATE_TARGET_TAP_TEXT1:	_UpdateStateTargetTapText1();	break;
		case ETutorialQuestState.eSTATE_TARGET_TAP_TEXT2:	_UpdateStateTargetTapText2();	break;
		case ETutorialQuestState.eSTATE_TARGET_TAP_TEXT_OUT:_UpdateStateTargetTapTextOut();	break;

		case ETutorialQuestState.eSTATE_BONUS_DROP_START_WAIT:	_UpdateStateBonusDropStartWait();	break;
		case ETutorialQuestState.eSTATE_BONUS_DROP_END_WAIT:	_UpdateStateBonusDropEndWait();		break;

		case ETutorialQuestState.eSTATE_BONUS_DROP_TEXT_IN:		_UpdateStateBonusDropTextIn();		break;
		case ETutorialQuestState.eSTATE_BONUS_DROP_TEXT:		_UpdateStateBonusDropText();		break;
		case ETutorialQuestState.eSTATE_BONUS_DROP_TEXT_OUT:	_UpdateStateBonusDropTextOut();		break;
		
		case ETutorialQuestState.eSTATE_FINISH_WAIT:		_UpdateStateFinishWait();		break;
		}
		
		// 状態の経過時間を更新する
		m_Time += Time.deltaTime;
	}


	// 以下各状態の初期化処理＆終了処理・更新処理


	/// <summary>
	/// 進行説明・エリアゲージの教習１（開始）
	/// </summary>
	private void _InitStateProgress1In()
	{
		// Loads the shared window that holds all five panels of the first groups. Every panel
		// except m4_01window_a is switched off here, and the later "In" steps switch them on one
		// at a time.
		m_WindowObj = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_m4_m5", m_PopupPanel);
		(m_WindowObj.transform.Find("m4_23window_a")).gameObject.SetActive(false);
		(m_WindowObj.transform.Find("m5_0window_a")).gameObject.SetActive(false);
		(m_WindowObj.transform.Find("m5_1window_a")).gameObject.SetActive(false);
		(m_WindowObj.transform.Find("m5_2window_a")).gameObject.SetActive(false);
		(m_WindowObj.transform.Find("m4_01window_a")).animation.Play("scale_in");
		(m_WindowObj.transform.Find("m4_01window_a/text1")).GetComponent<UILabel>().text = TextData.GetTextByID(211138);

		// This sign sound keeps playing through both progress groups and stops only when
		// eSTATE_PROGRESS2_TEXT2 exits.
		m_SoundSign = SoundCommon.PlaySound(SE_TUTORIAL_SIGN, false);

		// Pauses with true and 512. The matching SetPause(false, 512) calls come in
		// _InitStateLongPusher and _InitStateQuest.
		PauseManager.SetPause(true, 512);
	}
	private void _ExitStateProgress1In()
	{
	}
	/// <summary>
	/// Polls the scale_in clip every frame and moves to the first text as soon as it stops playing.
	/// </summary>
	private void _UpdateStateProgress1In()
	{
		// 開始演出完了
		if( !(m_WindowObj.transform.Find("m4_01window_a")).animation.isPlaying ){
			_ChangeState(ETutorialQuestState.eSTATE_PROGRESS1_TEXT1);
		}
	}
	
	/// <summary>
	/// 進行説明・エリアゲージの教習１（テキスト１）
	/// </summary>
	private void _InitStateProgress1Text1()
	{
	}
	private void _ExitStateProgress1Text1()
	{
	}
	private void _UpdateStateProgress1Text1()
	{
		// Needs a Fire1 press at least 0.6 seconds into the step, about 36 frames at 60 frames per
		// second, so each text stays on screen at least that long before a tap advances it.
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f ){
			_ChangeState(ETutorialQuestState.eSTATE_PROGRESS1_TEXT2);
		}
	}

	/// <summary>
	/// 進行説明・エリアゲージの教習１（テキスト２）
	/// </summary>
	private void _InitStateProgress1Text2()
	{
		(m_WindowObj.transform.Find("m4_01window_a/text1")).GetComponent<UILabel>().text = TextData.GetTextByID(211102);
	}
	private void _ExitStateProgress1Text2()
	{
	}
	private void _UpdateStateProgress1Text2()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f ){
			// Same tap gate. The next step rewrites the label of the same panel instead of opening
			// a new window.
			_ChangeState(ETutorialQuestState.eSTATE_PROGRESS1_TEXT3);
		}
	}

	/// <summary>
	/// 進行説明・エリアゲージの教習１（テキスト３）
	/// </summary>
	private void _InitStateProgress1Text3()
	{
		(m_WindowObj.transform.Find("m4_01window_a/text1")).GetComponent<UILabel>().text = TextData.GetTextByID(211139);
	}

	private void _ExitStateProgress1Text3()
	{
	}

	private void _UpdateStateProgress1Text3()
	{
		// Third of four texts in the one panel. The gate starts again from zero because m_Time was
		// reset on entry.
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f ){
			_ChangeState(ETutorialQuestState.eSTATE_PROGRESS1_TEXT4);
		}
	}
	
	/// <summary>
	/// 進行説明・エリアゲージの教習１（テキスト４）
	/// </summary>
	private void _InitStateProgress1Text4()
	{
		(m_WindowObj.transform.Find("m4_01window_a/text1")).GetComponent<UILabel>().text = TextData.GetTextByID(211103);
	}
	private void _ExitStateProgress1Text4()
	{
	}
	private void _UpdateStateProgress1Text4()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f ){
			// After the fourth text the panel plays scale_out, but the prefab instance stays alive
			// for the next groups.
			_ChangeState(ETutorialQuestState.eSTATE_PROGRESS1_OUT);
		}
	}
	
	/// <summary>
	/// 進行説明・エリアゲージの教習１（終了）
	/// </summary>
	private void _InitStateProgress1Out()
	{
		(m_WindowObj.transform.Find("m4_01window_a")).animation.Play("scale_out");
	}
	private void _ExitStateProgress1Out()
	{
	}
	private void _UpdateStateProgress1Out()
	{
		// 終了演出完了
		if( !(m_WindowObj.transform.Find("m4_01window_a")).animation.isPlaying ){
			// Hands over to the second panel of the same prefab instance.
			_ChangeState(ETutorialQuestState.eSTATE_PROGRESS2_IN);
		}
	}
	
	/// <summary>
	/// 進行説明・スコアゲージの教習２（開始）
	/// </summary>
	private void _InitStateProgress2In()
	{
		(m_WindowObj.transform.Find("m4_23window_a")).gameObject.SetActive(true);
		(m_WindowObj.transform.Find("m4_23window_a")).animation.Play("scale_in");
		(m_WindowObj.transform.Find("m4_23window_a/text1")).GetComponent<UILabel>().text = TextData.GetTextByID(211140);
	}
	private void _ExitStateProgress2In()
	{
	}
	private void _UpdateStateProgress2In()
	{
		// Same wait-for-animation pattern as the first group, on the m4_23window_a panel.
		if( !(m_WindowObj.transform.Find("m4_23window_a")).animation.isPlaying ){
			_ChangeState(ETutorialQuestState.eSTATE_PROGRESS2_TEXT1);
		}
	}

	/// <summary>
	/// 進行説明・スコアゲージの教習２（テキスト１）
	/// </summary>
	private void _InitStateProgress2Text1()
	{
	}
	private void _ExitStateProgress2Text1()
	{
	}
	private void _UpdateStateProgress2Text1()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f ){
			// Two texts in this group; the second one replaces the label, and its exit stops the
			// sign sound.
			_ChangeState(ETutorialQuestState.eSTATE_PROGRESS2_TEXT2);
		}
	}
	
	/// <summary>
	/// 進行説明・スコアゲージの教習２（テキスト２） 
	/// </summary>
	private void _InitStateProgress2Text2()
	{
		(m_WindowObj.transform.Find("m4_23window_a/text1")).GetComponent<UILabel>().text = TextData.GetTextByID(211104);
	}
	private void _ExitStateProgress2Text2()
	{
		// Stops and destroys the sign sound started in _InitStateProgress1In, so it plays across
		// both progress groups up to this point.
		if( m_SoundSign != null ){
			m_SoundSign.audio.Stop();
			GameObject.Destroy(m_SoundSign);
		}
	}
	private void _UpdateStateProgress2Text2()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f ){
			_ChangeState(ETutorialQuestState.eSTATE_PROGRESS2_OUT);
		}
	}

	/// <summary>
	/// 進行説明・スコアゲージの教習２（終了）
	/// </summary>
	private void _InitStateProgress2Out()
	{
		(m_WindowObj.transform.Find("m4_23window_a")).animation.Play("scale_out");
		(m_WindowObj.transform.Find("m4_area_gage")).gameObject.SetActive(false);
	}
	private void _ExitStateProgress2Out()
	{
	}
	/// <summary>
	/// m4_area_gage was hidden when scale_out began, so it stays off while the coin panel of the
	/// same instance is shown.
	/// </summary>
	private void _UpdateStateProgress2Out()
	{
		if( !(m_WindowObj.transform.Find("m4_23window_a")).animation.isPlaying ){
			// The coin panel is the third child of the shared window.
			_ChangeState(ETutorialQuestState.eSTATE_COIN1_IN);
		}
	}

	/// <summary>
	/// 進行説明・コインの教習１（開始）
	/// </summary>
	private void _InitStateCoin1In()
	{
		(m_WindowObj.transform.Find("m5_0window_a")).gameObject.SetActive(true);
		(m_WindowObj.transform.Find("m5_0window_a")).animation.Play("scale_in");
		(m_WindowObj.transform.Find("m5_0window_a/text1")).GetComponent<UILabel>().text = TextData.GetTextByID(211024);
	}
	private void _ExitStateCoin1In()
	{
	}
	private void _UpdateStateCoin1In()
	{
		// The coin group has a single text, so one gated tap leads straight to its scale_out.
		if( !(m_WindowObj.transform.Find("m5_0window_a")).animation.isPlaying ){
			_ChangeState(ETutorialQuestState.eSTATE_COIN1_TEXT1);
		}
	}
	
	/// <summary>
	/// 進行説明・コインの教習１（テキスト1）
	/// </summary>
	private void _InitStateCoin1Text1()
	{
	}
	private void _ExitStateCoin1Text1()
	{
	}
	private void _UpdateStateCoin1Text1()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f ){
			_ChangeState(ETutorialQuestState.eSTATE_COIN1_OUT);
		}
	}

	/// <summary>
	/// 進行説明・コインの教習１（終了）
	/// </summary>
	private void _InitStateCoin1Out()
	{
		(m_WindowObj.transform.Find("m5_0window_a")).animation.Play("scale_out");
	}
	private void _ExitStateCoin1Out()
	{
	}
	private void _UpdateStateCoin1Out()
	{
		if( !(m_WindowObj.transform.Find("m5_0window_a")).animation.isPlaying ){
			// Moves on to the shop panel, the fourth child of the shared window.
			_ChangeState(ETutorialQuestState.eSTATE_SHOP1_IN);
		}
	}

	/// <summary>
	/// 進行説明（ショップの解放１）（開始）
	/// </summary>
	private void _InitStateShop1In()
	{
		(m_WindowObj.transform.Find("m5_1window_a")).gameObject.SetActive(true);
		(m_WindowObj.transform.Find("m5_1window_a")).animation.Play("scale_in");
		(m_WindowObj.transform.Find("m5_1window_a/text1")).GetComponent<UILabel>().text = TextData.GetTextByID(211132);

		// Starts a new sign sound for the shop group. It stops when eSTATE_SHOP1_TEXT2 exits.
		m_SoundSign = SoundCommon.PlaySound(SE_TUTORIAL_SIGN, false);
	}
	private void _ExitStateShop1In()
	{
	}
	private void _UpdateStateShop1In()
	{
		if( !(m_WindowObj.transform.Find("m5_1window_a")).animation.isPlaying ){
			_ChangeState(ETutorialQuestState.eSTATE_SHOP1_TEXT1);
		}
	}
	
	/// <summary>
	/// 進行説明（ショップの解放１）（テキスト1）
	/// </summary>
	private void _InitStateShopText1()
	{
	}
	private void _ExitStateShop1Text1()
	{
	}
	private void _UpdateStateShopText1()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f ){
			_ChangeState(ETutorialQuestState.eSTATE_SHOP1_TEXT2);
		}
	}
	
	
	/// <summary>
	/// 進行説明（ショップの解放１）（テキスト2）
	/// </summary>
	private void _InitStateShopText2()
	{
		(m_WindowObj.transform.Find("m5_1window_a/text1")).GetComponent<UILabel>().text = TextData.GetTextByID(211105);
	}
	private void _ExitStateShop1Text2()
	{
		// Ends the shop group's sign sound before its panel scales out.
		if( m_SoundSign != null ){
			m_SoundSign.audio.Stop();
			GameObject.Destroy(m_SoundSign);
		}
	}
	private void _UpdateStateShopText2()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f ){
			_ChangeState(ETutorialQuestState.eSTATE_SHOP1_OUT);
		}
	}
	
	/// <summary>
	/// 進行説明１（ショップの解放）（終了）
	/// </summary>
	private void _InitStateShop1Out()
	{
		(m_WindowObj.transform.Find("m5_1window_a")).animation.Play("scale_out");
	}
	private void _ExitStateShop1Out()
	{
	}
	private void _UpdateStateShop1Out()
	{
		if( !(m_WindowObj.transform.Find("m5_1window_a")).animation.isPlaying ){
			// Moves on to the item panel, the last child of the shared window.
			_ChangeState(ETutorialQuestState.eSTATE_ITEM_IN);
		}
	}
	
	/// <summary>
	/// 進行説明（アイテム）（開始）
	/// </summary>
	private void _InitStateItemIn()
	{
		(m_WindowObj.transform.Find("m5_2window_a")).gameObject.SetActive(true);
		(m_WindowObj.transform.Find("m5_2window_a")).gameObject.animation.Play("scale_in");
		(m_WindowObj.transform.Find("m5_2window_a/text1")).GetComponent<UILabel>().text = TextData.GetTextByID(173149);

		// Third sign sound, stopped when eSTATE_ITEM_TEXT2 exits.
		m_SoundSign = SoundCommon.PlaySound(SE_TUTORIAL_SIGN, false);
	}
	private void _ExitStateItemIn()
	{
	}
	private void _UpdateStateItemIn()
	{
		if( !(m_WindowObj.transform.Find("m5_2window_a")).animation.isPlaying ){
			_ChangeState(ETutorialQuestState.eSTATE_ITEM_TEXT1);
		}
	}
	
	/// <summary>
	/// 進行説明（アイテム）（テキスト1）
	/// </summary>
	private void _InitStateItemText1()
	{
	}
	private void _ExitStateItemText1()
	{
	}
	private void _UpdateStateItemText1()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f ){
			_ChangeState(ETutorialQuestState.eSTATE_ITEM_TEXT2);
		}
	}

	/// <summary>
	/// 進行説明（アイテム）（テキスト2）
	/// </summary>
	private void _InitStateItemText2()
	{
		(m_WindowObj.transform.Find("m5_2window_a/text1")).GetComponent<UILabel>().text = TextData.GetTextByID(211106);
	}
	private void _ExitStateItemText2()
	{
		// Ends the item group's sign sound.
		if( m_SoundSign != null ){
			m_SoundSign.audio.Stop();
			GameObject.Destroy(m_SoundSign);
		}
	}
	private void _UpdateStateItemText2()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f ){
			_ChangeState(ETutorialQuestState.eSTATE_ITEM_OUT);
		}
	}

	/// <summary>
	/// 進行説明（アイテム）（終了）
	/// </summary>
	private void _InitStateItemOut()
	{
		(m_WindowObj.transform.Find("m5_2window_a")).gameObject.animation.Play("scale_out");
	}
	private void _ExitStateItemOut()
	{
		// 枠を削除する
		GameObject.Destroy(m_WindowObj);
		// The shared instance loaded in _InitStateProgress1In is destroyed here. This exit runs
		// only after the update below has seen scale_out finish.
		m_WindowObj = null;
	}
	private void _UpdateStateItemOut()
	{
		if( !(m_WindowObj.transform.Find("m5_2window_a")).animation.isPlaying ){
			// The check reads the panel before the transition, and the transition's exit then
			// destroys the window it belongs to.
			_ChangeState(ETutorialQuestState.eSTATE_FALL_PLANET);
		}
	}

	/// <summary>
	/// 惑星が落ちてくる開始
	/// </summary>
	private void _InitStateFallPlanet()
	{
		// 遠くから降ってくる
		Vector3 target = new Vector3(0f, 10f, PGC_DROP_Z);
		// Drops the earth roulette ball from 10 units up at z PGC_DROP_Z. The returned object is
		// kept so the update can watch it land.
		m_PlanetBall = DropBoxObject.Instance().Drop(DropObjectData.EDropType.eDROP_TYPE_ROULETTE_BALL_EARTH, target, -1, 1.6f);

	}
	private void _ExitStateFallPlanet()
	{
	}
	private void _UpdateStateFallPlanet()
	{
		// The ball must carry a DropObject. Its isFirstHit flag is polled every frame, and the
		// planet explanation window opens on the first frame it is true.
		DropObject obj = m_PlanetBall.GetComponent<DropObject>();
		// ボールが落ちて初めて接触したのを確認
		if( obj.isFirstHit == true ){
			_ChangeState(ETutorialQuestState.eSTATE_GET_PLANET_IN);
		}
	}

	/// <summary>
	/// 惑星をゲットした教習（開始）
	/// </summary>
	private void _InitStateGetPlanetIn()
	{
		// Loads a fresh mid-size window for the planet explanation. The same prefab is loaded
		// again later for the green orb and roulette explanations.
		m_WindowObj = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_cat_window_mid", m_PopupPanel);
		(m_WindowObj.transform.Find("d32_window_a")).gameObject.animation.Play("scale_in");
		(m_WindowObj.transform.Find("d32_window_a/text")).GetComponent<UILabel>().text = TextData.GetTextByID(211047);
	}
	private void _ExitStateGetPlanetIn()
	{
	}
	private void _UpdateStateGetPlanetIn()
	{
		// 開始演出完了
		if( !(m_WindowObj.transform.Find("d32_window_a")).animation.isPlaying ){
			_ChangeState(ETutorialQuestState.eSTATE_GET_PLANET_TEXT1);
		}
	}

	/// <summary>
	/// 惑星をゲットした教習（テキスト１）
	/// </summary>
	private void _InitStateGetPlanetText1()
	{
	}
	private void _ExitStateGetPlanetText1()
	{
	}
	private void _UpdateStateGetPlanetText1()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f ){
			// A single text, so one gated tap closes the planet window.
			_ChangeState(ETutorialQuestState.eSTATE_GET_PLANET_OUT);
		}
	}

	/// <summary>
	/// 惑星をゲットした教習（終了）
	/// </summary>
	private void _InitStateGetPlanetOut()
	{
		(m_WindowObj.transform.Find("d32_window_a")).gameObject.animation.Play("scale_out");
	}
	private void _ExitStateGetPlanetOut()
	{
		// 枠を削除する
		GameObject.Destroy(m_WindowObj);
		// Frees the planet window before the first tap guide loads its own prefab into
		// m_WindowObj.
		m_WindowObj = null;
	}
	private void _UpdateStateGetPlanetOut()
	{
		// 終了演出完了
		if( !(m_WindowObj.transform.Find("d32_window_a")).animation.isPlaying ){
			_ChangeState(ETutorialQuestState.eSTATE_TAP_ITEM1_WAIT_IN);
		}
	}

	/// <summary>
	/// アイテム使用へ導く演出１（開始）
	/// </summary>
	private void _InitStateTapItem1WaitIn()
	{
		// Loads the tap guide overlay. Its TweenColorObneren components are used by index, the
		// first for the fade in and the second for the fade out, so the prefab must keep at least
		// two of them in that order.
		m_WindowObj = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_d25_3_9", m_PopupPanel);
		TweenColorObneren[] twColor = m_WindowObj.GetComponents<TweenColorObneren>();
		// Plays the first tween and disables the second, so only the fade in runs.
		twColor[0].Play(true);
		twColor[1].enabled = false;
	}
	private void _ExitStateTapItem1WaitIn()
	{
	}
	private void _UpdateStateTapItem1WaitIn()
	{
		TweenColorObneren[] twColor = m_WindowObj.GetComponents<TweenColorObneren>();
		// A tweenFactor of 1.0 or more means the fade in has finished. The component array is
		// fetched again each frame rather than cached.
		if( twColor[0].tweenFactor >= 1.0f ){
			_ChangeState(ETutorialQuestState.eSTATE_TAP_ITEM1_WAIT);
		}
	}

	/// <summary>
	/// アイテム使用へ導く演出１（待機中）
	/// </summary>
	private void _InitStateTapItem1Wait()
	{
		// Cleared on entry, so only a report made while the guide is showing moves on.
		m_IsGoNextState = false;
	}
	private void _ExitStateTapItem1Wait()
	{
	}
	private void _UpdateStateTapItem1Wait()
	{
		// Becomes true when other code sets isGoNextState.
		if( m_IsGoNextState ){
			_ChangeState(ETutorialQuestState.eSTATE_TAP_ITEM1_WAIT_OUT);
		}
	}

	/// <summary>
	/// アイテム使用へ導く演出１（終了）
	/// </summary>
	private void _InitStateTapItem1WaitOut()
	{
		TweenColorObneren[] twColor = m_WindowObj.GetComponents<TweenColorObneren>();
		// Swaps the roles: the second tween plays the fade out and the first is disabled.
		twColor[1].Play(true);
		twColor[0].enabled = false;
	}
	private void _ExitStateTapItem1WaitOut()
	{
		// 枠を削除する
		GameObject.Destroy(m_WindowObj);
		// Runs only after the fade out has reached 1.0, because the update below triggers this
		// exit.
		m_WindowObj = null;
	}
	private void _UpdateStateTapItem1WaitOut()
	{
		TweenColorObneren[] twColor = m_WindowObj.GetComponents<TweenColorObneren>();
		if( twColor[1].tweenFactor >= 1.0f ){
			// Moves on to locking the item list.
			_ChangeState(ETutorialQuestState.eSTATE_ITEM_LIST1_IN);
		}
	}

	/// <summary>
	/// アイテム使用リスト（１）（開始）
	/// </summary>
	private void _InitStateItemList1In()
	{
		// ウィンドウを取得
		GameObject window = GameObject.Find("item_use_list");
		
		// 決定ボタンと戻るボタンを押せなくする
		(window.transform.FindChild("back_btn").GetComponent<BoxCollider>()).enabled = false;
		(window.transform.FindChild("buy_item_btn").GetComponent<BoxCollider>()).enabled = false;
		
		// 「２個目」以外の項目は使用できなくする
		Transform gridPanel = window.transform.FindChild("scroll_panel/scroll_grid");
		// Walks every row of "scroll_panel/scroll_grid" by index and locks all rows except index
		// 2. With four rows, item_table_00, item_table_01 and item_table_03 lose button collision
		// and their d25_skill_sigh marker, while item_table_02 stays usable. Rows must be named by
		// two-digit zero-padded index ("D2"), or FindChild returns null.
		for( int i=0; i<gridPanel.childCount; i++ ){
			// Index 2 is the only row left usable in this first item pass.
			if( i == 2 ){
				continue;
			}
			
			(gridPanel.FindChild("item_table_" + i.ToString("D2") + "/use_btn").GetComponent<CommonButton>()).isColliEnable = false;
			(gridPanel.FindChild("item_table_" + i.ToString("D2") + "/d25_skill_sigh")).gameObject.SetActive(false);
		}
	}

	private void _ExitStateItemList1In()
	{
	}

	private void _UpdateStateItemList1In()
	{
		// Does not wait: the next frame's update moves to the waiting step.
		_ChangeState(ETutorialQuestState.eSTATE_ITEM_LIST1);
	}

	/// <summary>
	/// アイテム使用リスト（１）（完了待ち）
	/// </summary>
	private void _InitStateItemList1()
	{
		// The tap guide step left the flag true, so without this line the list step would end on
		// its first frame.
		m_IsGoNextState = false;
	}
	private void _ExitStateItemList1()
	{
	}
	private void _UpdateStateItemList1()
	{
		// Waits for other code to report that the list step is done.
		if( m_IsGoNextState ){
			_ChangeState(ETutorialQuestState.eSTATE_ITEM_LIST1_OUT);
		}
	}

	/// <summary>
	/// アイテム使用リスト（１）（終了）
	/// </summary>
	private void _InitStateItemList1Out()
	{
	}
	private void _ExitStateItemList1Out()
	{
	}
	/// <summary>
	/// Waits for the animation on the "item_use_list" object to stop. The object must still be
	/// found by that name, since .animation is read from the Find result directly.
	/// </summary>
	private void _UpdateStateItemList1Out()
	{
		// ウィンドウを取得
		GameObject window = GameObject.Find("item_use_list");
		// ウィンドウの終了演出完了
		if( !window.animation.isPlaying ){
			_ChangeState(ETutorialQuestState.eSTATE_ITEM_USE1_IN);
		}
	}

	/// <summary>
	/// アイテム確認ウィンドウ（１）（開始）
	/// </summary>
	private void _InitStateItemUse1In()
	{
		// ウィンドウを取得
		GameObject window = GameObject.Find("item_use_confirm");
		
		// 戻るボタンを押せなくする
		(window.transform.Find("back_btn").GetComponent<BoxCollider>()).enabled = false;
	}
	private void _ExitStateItemUse1In()
	{
	}
	/// <summary>
	/// Like the list, the confirm step passes through to its waiting step on the next frame.
	/// </summary>
	private void _UpdateStateItemUse1In()
	{
		_ChangeState(ETutorialQuestState.eSTATE_ITEM_USE1);
	}

	/// <summary>
	/// アイテム確認ウィンドウ（１）（完了待ち）
	/// </summary>
	private void _InitStateItemUse1()
	{
		// Cleared again because the list step left the flag true.
		m_IsGoNextState = false;
	}
	private void _ExitStateItemUse1()
	{
	}
	private void _UpdateStateItemUse1()
	{
		if( m_IsGoNextState ){
			_ChangeState(ETutorialQuestState.eSTATE_ITEM_USE1_OUT);
		}
	}

	/// <summary>
	///  アイテム確認ウィンドウ（１）（終了待ち）
	/// </summary>
	private void _InitStateItemUse1Out()
	{
	}
	private void _ExitStateItemUse1Out()
	{
	}
	private void _UpdateStateItemUse1Out()
	{
		// ウィンドウを取得
		GameObject window = GameObject.Find("item_use_confirm");

		// If no "item_use_confirm" object is found, the step keeps waiting and checks again on
		// later frames.
		if( window != null ){
			// ウィンドウの終了演出完了
			if( !window.animation.isPlaying ){
				_ChangeState(ETutorialQuestState.eSTATE_ITEM_RESULT1_IN);
			}
		}
	}

	/// <summary>
	/// アイテム演出ウィンドウ（１）（開始）
	/// </summary>
	private void _InitStateItemResult1In()
	{
	}
	private void _ExitStateItemResult1In()
	{
	}
	private void _UpdateStateItemResult1In()
	{
		// One-frame pass-through to the result wait.
		_ChangeState(ETutorialQuestState.eSTATE_ITEM_RESULT1);
	}
	
	/// <summary>
	/// アイテム演出ウィンドウ（１）（使用結果確認待ち）
	/// </summary>
	private void _InitStateItemResult1()
	{
		// Clears the flag that the confirm step left true.
		m_IsGoNextState = false;
	}
	private void _ExitStateItemResult1()
	{
	}
	private void _UpdateStateItemResult1()
	{
		if( m_IsGoNextState ){
			_ChangeState(ETutorialQuestState.eSTATE_ITEM_RESULT1_OUT);
		}
	}

	/// <summary>
	/// アイテム演出ウィンドウ（１）（終了待ち）
	/// </summary>
	private void _InitStateItemResult1Out()
	{
	}
	private void _ExitStateItemResult1Out()
	{
	}
	private void _UpdateStateItemResult1Out()
	{
		// ウィンドウを取得
		GameObject window = GameObject.Find("item_use_pusher_item");

		// ウィンドウの終了演出完了
		if( !window.animation.isPlaying ){
			// Moves on once the "item_use_pusher_item" window's animation has stopped.
			_ChangeState(ETutorialQuestState.eSTATE_MOVE_WALL);
		}
	}

	/// <summary>
	/// 壁を動かしてみる
	/// </summary>
	private void _InitStateMoveWall()
	{
		// Cleared because the result step left the flag true. The step then waits for other code
		// to report that the wall was moved.
		m_IsGoNextState = false;
	}
	private void _ExitStateMoveWall()
	{
	}
	private void _UpdateStateMoveWall()
	{
		// 次の状態へ
		if( m_IsGoNextState ){
			_ChangeState(ETutorialQuestState.eSTATE_GREEN_ORB_IN);
		}
	}
	
	/// <summary>
	/// 緑オーブ確保の教習（開始）
	/// </summary>
	private void _InitStateGreenOrbIn()
	{
		// Loads the mid-size window again for the two-text green orb explanation.
		m_WindowObj = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_cat_window_mid", m_PopupPanel);
		(m_WindowObj.transform.Find("d32_window_a")).gameObject.animation.Play("scale_in");
		(m_WindowObj.transform.Find("d32_window_a/text")).GetComponent<UILabel>().text = TextData.GetTextByID(211048);
	}
	private void _ExitStateGreenOrbIn()
	{
	}
	private void _UpdateStateGreenOrbIn()
	{
		// 開始演出完了
		if( !(m_WindowObj.transform.Find("d32_window_a")).animation.isPlaying ){
			_ChangeState(ETutorialQuestState.eSTATE_GREEN_ORB_TEXT1);
		}
	}

	/// <summary>
	/// 緑オーブ確保の教習（テキスト１）
	/// </summary>
	private void _InitStateGreenOrbText1()
	{
	}
	private void _ExitStateGreenOrbText1()
	{
	}
	private void _UpdateStateGreenOrbText1()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f ){
			// The second text replaces the label in the same window.
			_ChangeState(ETutorialQuestState.eSTATE_GREEN_ORB_TEXT2);
		}
	}
	
	/// <summary>
	/// 緑オーブ確保の教習（テキスト２）
	/// </summary>
	private void _InitStateGreenOrbText2()
	{
		(m_WindowObj.transform.Find("d32_window_a/text")).GetComponent<UILabel>().text = TextData.GetTextByID(211049);
	}
	private void _ExitStateGreenOrbText2()
	{
	}
	private void _UpdateStateGreenOrbText2()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f ){
			_ChangeState(ETutorialQuestState.eSTATE_GREEN_ORB_OUT);
		}
	}

	/// <summary>
	/// 緑オーブ確保の教習（終了）
	/// </summary>
	private void _InitStateGreenOrbOut()
	{
		(m_WindowObj.transform.Find("d32_window_a")).gameObject.animation.Play("scale_out");
	}
	private void _ExitStateGreenOrbOut()
	{
		// 枠を削除する
		GameObject.Destroy(m_WindowObj);
		// Frees the green orb window before the second tap guide reuses m_WindowObj.
		m_WindowObj = null;
	}
	private void _UpdateStateGreenOrbOut()
	{
		// 終了演出完了
		if( !(m_WindowObj.transform.Find("d32_window_a")).animation.isPlaying ){
			_ChangeState(ETutorialQuestState.eSTATE_TAP_ITEM2_WAIT_IN);
		}
	}

	/// <summary>
	/// アイテム使用へ導く演出２（開始）
	/// </summary>
	private void _InitStateTapItem2WaitIn()
	{
		// Second tap guide, the same as the first: same prefab, tween 0 for the fade in, tween 1
		// for the fade out.
		m_WindowObj = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_d25_3_9", m_PopupPanel);
		TweenColorObneren[] twColor = m_WindowObj.GetComponents<TweenColorObneren>();
		twColor[0].Play(true);
		twColor[1].enabled = false;
	}
	private void _ExitStateTapItem2WaitIn()
	{
	}
	private void _UpdateStateTapItem2WaitIn()
	{
		TweenColorObneren[] twColor = m_WindowObj.GetComponents<TweenColorObneren>();
		if( twColor[0].tweenFactor >= 1.0f ){
			_ChangeState(ETutorialQuestState.eSTATE_TAP_ITEM2_WAIT);
		}
	}

	/// <summary>
	/// アイテム使用へ導く演出２（待機中）
	/// </summary>
	private void _InitStateTapItem2Wait()
	{
		// Cleared on entry so only a new report ends this guide.
		m_IsGoNextState = false;
	}
	private void _ExitStateTapItem2Wait()
	{
	}
	private void _UpdateStateTapItem2Wait()
	{
		if( m_IsGoNextState ){
			_ChangeState(ETutorialQuestState.eSTATE_TAP_ITEM2_WAIT_OUT);
		}
	}

	/// <summary>
	/// アイテム使用へ導く演出２（終了）
	/// </summary>
	private void _InitStateTapItem2WaitOut()
	{
		TweenColorObneren[] twColor = m_WindowObj.GetComponents<TweenColorObneren>();
		twColor[1].Play(true);
		twColor[0].enabled = false;
	}
	private void _ExitStateTapItem2WaitOut()
	{
		// 枠を削除する
		GameObject.Destroy(m_WindowObj);
		m_WindowObj = null;
	}
	private void _UpdateStateTapItem2WaitOut()
	{
		TweenColorObneren[] twColor = m_WindowObj.GetComponents<TweenColorObneren>();
		if( twColor[1].tweenFactor >= 1.0f ){
			// Moves on to locking the list for the second item.
			_ChangeState(ETutorialQuestState.eSTATE_ITEM_LIST2_IN);
		}
	}

	/// <summary>
	/// アイテム使用リスト（２）（開始）
	/// </summary>
	private void _InitStateItemList2In()
	{
		// ウィンドウを取得
		GameObject window = GameObject.Find("item_use_list");
		
		// 決定ボタンと戻るボタンを押せなくする
		(window.transform.FindChild("back_btn").GetComponent<BoxCollider>()).enabled = false;
		(window.transform.FindChild("buy_item_btn").GetComponent<BoxCollider>()).enabled = false;
		
		// 「１個目」以外の項目は使用できなくする
		Transform gridPanel = window.transform.FindChild("scroll_panel/scroll_grid");
		// Same locking as the first list, but row index 1 stays usable instead of 2. With four
		// rows, rows 00, 02 and 03 are locked.
		for( int i=0; i<gridPanel.childCount; i++ ){
			if( i == 1 ){
				continue;
			}
			
			(gridPanel.FindChild("item_table_" + i.ToString("D2") + "/use_btn").GetComponent<CommonButton>()).isColliEnable = false;
			(gridPanel.FindChild("item_table_" + i.ToString("D2") + "/d25_skill_sigh")).gameObject.SetActive(false);
		}
	}
	private void _ExitStateItemList2In()
	{
	}
	private void _UpdateStateItemList2In()
	{
		// One-frame pass-through to the list wait.
		_ChangeState(ETutorialQuestState.eSTATE_ITEM_LIST2);
	}

	/// <summary>
	/// アイテム使用リスト（２）（完了待ち）
	/// </summary>
	private void _InitStateItemList2()
	{
		// Cleared because the second tap guide left the flag true.
		m_IsGoNextState = false;
	}
	private void _ExitStateItemList2()
	{
	}
	private void _UpdateStateItemList2()
	{
		if( m_IsGoNextState ){
			_ChangeState(ETutorialQuestState.eSTATE_ITEM_LIST2_OUT);
		}
	}
	
	/// <summary>
	/// アイテム使用リスト（２）（終了）
	/// </summary>
	private void _InitStateItemList2Out()
	{
	}
	private void _ExitStateItemList2Out()
	{
	}
	private void _UpdateStateItemList2Out()
	{
		// ウィンドウを取得
		GameObject window = GameObject.Find("item_use_list");
		// ウィンドウの終了演出完了
		if( !window.animation.isPlaying ){
			// Moves on once the list window's animation has stopped.
			_ChangeState(ETutorialQuestState.eSTATE_ITEM_USE2_IN);
		}
	}

	/// <summary>
	/// アイテム確認ウィンドウ（２）（開始）
	/// </summary>
	private void _InitStateItemUse2In()
	{
		// ウィンドウを取得
		GameObject window = GameObject.Find("item_use_confirm");
		
		// 戻るボタンを押せなくする
		(window.transform.Find("back_btn").GetComponent<BoxCollider>()).enabled = false;
	}
	private void _ExitStateItemUse2In()
	{
	}
	private void _UpdateStateItemUse2In()
	{
		_ChangeState(ETutorialQuestState.eSTATE_ITEM_USE2);
	}

	/// <summary>
	/// アイテム確認ウィンドウ（２）（完了待ち）
	/// </summary>
	private void _InitStateItemUse2()
	{
		// Cleared because the list step left the flag true.
		m_IsGoNextState = false;
	}
	private void _ExitStateItemUse2()
	{
	}
	private void _UpdateStateItemUse2()
	{
		if( m_IsGoNextState ){
			_ChangeState(ETutorialQuestState.eSTATE_ITEM_USE2_OUT);
		}
	}

	/// <summary>
	///  アイテム確認ウィンドウ（２）（終了待ち）
	/// </summary>
	private void _InitStateItemUse2Out()
	{
	}
	private void _ExitStateItemUse2Out()
	{
	}
	private void _UpdateStateItemUse2Out()
	{
		// ウィンドウを取得
		GameObject window = GameObject.Find("item_use_confirm");
		
		// As in the first pass, a missing confirm window just keeps this step waiting.
		if( window != null ){
			// ウィンドウの終了演出完了
			if( !window.animation.isPlaying ){
				_ChangeState(ETutorialQuestState.eSTATE_ITEM_RESULT2_IN);
			}
		}
	}
	
	/// <summary>
	/// アイテム演出ウィンドウ（２）（開始）
	/// </summary>
	private void _InitStateItemResult2In()
	{
	}
	private void _ExitStateItemResult2In()
	{
	}
	private void _UpdateStateItemResult2In()
	{
		_ChangeState(ETutorialQuestState.eSTATE_ITEM_RESULT2);
	}
	
	/// <summary>
	/// アイテム演出ウィンドウ（２）（使用結果確認待ち）
	/// </summary>
	private void _InitStateItemResult2()
	{
		// Clears the flag left by the second confirm step.
		m_IsGoNextState = false;
	}
	private void _ExitStateItemResult2()
	{
	}
	private void _UpdateStateItemResult2()
	{
		if( m_IsGoNextState ){
			_ChangeState(ETutorialQuestState.eSTATE_ITEM_RESULT2_OUT);
		}
	}

	/// <summary>
	/// アイテム演出ウィンドウ（２）（終了待ち）
	/// </summary>
	private void _InitStateItemResult2Out()
	{
	}
	private void _ExitStateItemResult2Out()
	{
	}
	private void _UpdateStateItemResult2Out()
	{
		// ウィンドウを取得
		GameObject window = GameObject.Find("item_use_pusher_item");
		
		// ウィンドウの終了演出完了
		if( !window.animation.isPlaying ){
			// After the second item result the machine enters eSTATE_LONG_PUSHER.
			_ChangeState(ETutorialQuestState.eSTATE_LONG_PUSHER);
		}
	}

	/// <summary>
	/// プッシャーつなげて投下する教習（開始）
	/// </summary>
	private void _InitStateLongPusher()
	{
		// 描画リクエストを全て許可する
		PauseManager.SetPause(false, 512);

		// ドロップ停止
		DropBox.Instance().pause = true;

		// カメラマスクを消す
		CameraMask.Instance().CameraMaskAllOff();
	}
	/// <summary>
	/// Its init releases the pause taken with 512, pauses drops and turns all camera masks off;
	/// this exit changes none of them.
	/// </summary>
	private void _ExitStateLongPusher()
	{
	}
	/// <summary>
	/// No update logic, so this class does not leave this step.
	/// </summary>
	private void _UpdateStateLongPusher()
	{
	}

	/// <summary>
	/// コイン落下待ち（開始）
	/// </summary>
	private void _InitStateFallCoinWait()
	{
		// カメラマスクを消す
		CameraMask.Instance().CameraMaskAllOff();
	}
	private void _ExitStateFallCoinWait()
	{
	}
	private void _UpdateStateFallCoinWait()
	{
		// Opens the roulette explanation once more than 2 seconds have passed, roughly 120 frames
		// at 60 frames per second.
		if( m_Time > 2.0f ){
			_ChangeState(ETutorialQuestState.eSTATE_ROULETTE_IN);
		}
	}

	/// <summary>
	/// ルーレットの説明（開始）
	/// </summary>
	private void _InitStateRouletteIn()
	{
		// Another mid-size window. Drops are paused while the roulette is explained.
		m_WindowObj = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_cat_window_mid", m_PopupPanel);
		(m_WindowObj.transform.Find("d32_window_a")).gameObject.animation.Play("scale_in");
		(m_WindowObj.transform.Find("d32_window_a/text")).GetComponent<UILabel>().text = TextData.GetTextByID(211077);

		// ドロップ停止
		DropBox.Instance().pause = true;
	}
	private void _ExitStateRouletteIn()
	{
	}
	private void _UpdateStateRouletteIn()
	{
		// 開始演出完了
		if( !(m_WindowObj.transform.Find("d32_window_a")).animation.isPlaying ){
			_ChangeState(ETutorialQuestState.eSTATE_ROULETTE_TEXT1);
		}
	}
	
	/// <summary>
	/// ルーレットの説明（テキスト１）
	/// </summary>
	private void _InitStateRouletteText1()
	{
	}
	private void _ExitStateRouletteText1()
	{
	}
	private void _UpdateStateRouletteText1()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f ){
			_ChangeState(ETutorialQuestState.eSTATE_ROULETTE_TEXT2);
		}
	}

	/// <summary>
	/// ルーレットの説明（テキスト２）
	/// </summary>
	private void _InitStateRouletteText2()
	{
		(m_WindowObj.transform.Find("d32_window_a/text")).GetComponent<UILabel>().text = TextData.GetTextByID(211078);
	}
	private void _ExitStateRouletteText2()
	{
	}
	private void _UpdateStateRouletteText2()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f ){
			_ChangeState(ETutorialQuestState.eSTATE_ROULETTE_OUT);
		}
	}
	
	/// <summary>
	/// ルーレットの説明（終了）
	/// </summary>
	private void _InitStateRouletteOut()
	{
		(m_WindowObj.transform.Find("d32_window_a")).gameObject.animation.Play("scale_out");
	}
	/// <summary>
	/// Turns the camera masks back on, undoing CameraMaskAllOff from eSTATE_FALL_COIN_WAIT, and
	/// then frees the window.
	/// </summary>
	private void _ExitStateRouletteOut()
	{
		// カメラマスクを入れ直す
		CameraMask.Instance().CameraMaskAllOn();

		// 枠を削除する
		GameObject.Destroy(m_WindowObj);
		m_WindowObj = null;
	}
	private void _UpdateStateRouletteOut()
	{
		// 終了演出完了
		if( !(m_WindowObj.transform.Find("d32_window_a")).animation.isPlaying ){
			// After the roulette window closes, free play begins.
			_ChangeState(ETutorialQuestState.eSTATE_QUEST);
		}
	}

	/// <summary>
	/// クエスト進行（開始）
	/// </summary>
	private void _InitStateQuest()
	{
		// 描画リクエストを全て許可する
		PauseManager.SetPause(false, 512);

		// ドロップ再開
		DropBox.Instance().pause = false;

		// With the pause released and drops running again, the flag is cleared so free play waits
		// for a new report.
		m_IsGoNextState = false;
	}

	private void _ExitStateQuest()
	{
		// Also cleared on exit, so the report that ended free play is not left set.
		m_IsGoNextState = false;
	}

	private void _UpdateStateQuest()
	{
		if( m_IsGoNextState ){
			_ChangeState(ETutorialQuestState.eSTATE_TARGET_TEXT_IN);
		}
	}

	/// <summary>
	/// オーブ取得目標教習（開始）
	/// </summary>
	private void _InitStateTargetTextIn()
	{
		// 描画リクエストを全て拒否する
		PauseManager.SetPause(true, 512);

		// A small window opens after the pause is taken with 512 again. Both pusher gauge
		// colliders are then disabled so the pushers cannot be tapped during the target texts.
		m_WindowObj = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_cat_window_small", m_PopupPanel);
		(m_WindowObj.transform.Find("window_small_a")).gameObject.animation.Play("scale_in");
		(m_WindowObj.transform.Find("window_small_a/text")).GetComponent<UILabel>().text = TextData.GetTextByID(211110);

		// プッシャーをタップ出来ないようにしておく
		GameObject s_lGauge = GameObject.Find("pusher_bsgauge2l");
		(s_lGauge.GetComponent<BoxCollider>()).enabled = false;
		// Both gauges must exist under these names. The right one is enabled again in
		// _InitStateTargetTapWait, and the left one only when that step exits.
		GameObject s_rGauge = GameObject.Find("pusher_bsgauge2r");
		(s_rGauge.GetComponent<BoxCollider>()).enabled = false;
	}
	private void _ExitStateTargetTextIn()
	{
	}
	private void _UpdateStateTargetTextIn()
	{
		// 開始演出完了
		if( !(m_WindowObj.transform.Find("window_small_a")).animation.isPlaying ){
			_ChangeState(ETutorialQuestState.eSTATE_TARGET_TEXT1);
		}
	}

	/// <summary>
	/// オーブ取得目標教習（テキスト１）
	/// </summary>
	private void _InitStateTargetText1()
	{
	}
	private void _ExitStateTargetText1()
	{
	}
	private void _UpdateStateTargetText1()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f ){
			_ChangeState(ETutorialQuestState.eSTATE_TARGET_TEXT2);
		}
	}

	/// <summary>
	/// オーブ取得目標教習（テキスト２）
	/// </summary>
	private void _InitStateTargetText2()
	{
		(m_WindowObj.transform.Find("window_small_a/text")).GetComponent<UILabel>().text = TextData.GetTextByID(211111);
	}
	private void _ExitStateTargetText2()
	{
	}
	private void _UpdateStateTargetText2()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f ){
			_ChangeState(ETutorialQuestState.eSTATE_TARGET_TEXT_OUT);
		}
	}

	/// <summary>
	/// オーブ取得目標教習（終了）
	/// </summary>
	private void _InitStateTargetTextOut()
	{
		(m_WindowObj.transform.Find("window_small_a")).gameObject.animation.Play("scale_out");
	}
	private void _ExitStateTargetTextOut()
	{
		GameObject.Destroy(m_WindowObj);
		// Frees the target window before the hand sign step starts.
		m_WindowObj = null;
	}
	private void _UpdateStateTargetTextOut()
	{
		// 終了演出完了
		if( !(m_WindowObj.transform.Find("window_small_a")).animation.isPlaying ){
			// Moves to the step that shows the hand and waits for a push.
			_ChangeState(ETutorialQuestState.eSTATE_TARGET_TAP_WAIT);
		}
	}
	
	/// <summary>
	/// オーブ取得目標教習（プッシャーの操作待ち）
	/// </summary>
	private void _InitStateTargetTapWait()
	{
		m_IsGoNextState = false;
		// The hand goes into m_HandSign rather than m_WindowObj, so no message window exists
		// during this step.
		m_HandSign = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_d25_20", m_PopupPanel);
		TweenColorObneren[] twColor = m_HandSign.GetComponents<TweenColorObneren>();
		// Only the second tween is disabled. Unlike the tap guides, the first tween is not started
		// here.
		twColor[1].enabled = false;

		// プッシャー操作を解禁する
		GameObject s_rGauge = GameObject.Find("pusher_bsgauge2r");
		(s_rGauge.GetComponent<BoxCollider>()).enabled = true;
	}
	private void _ExitStateTargetTapWait()
	{
		// Frees the hand and then enables the left gauge, so while the hand was shown only the
		// right gauge accepted taps.
		GameObject.Destroy(m_HandSign);
		m_HandSign = null;

		// 左側のプッシャーもタップ出来るようにする
		GameObject s_lGauge = GameObject.Find("pusher_bsgauge2l");
		(s_lGauge.GetComponent<BoxCollider>()).enabled = true;
	}
	private void _UpdateStateTargetTapWait()
	{
		// Becomes true when other code sets isGoNextState after the push.
		if( m_IsGoNextState ){
			_ChangeState(ETutorialQuestState.eSTATE_TARGET_TAP_TEXT_IN);
		}
	}

	/// <summary>
	/// 押して取得する教習（開始）
	/// </summary>
	private void _InitStateTargetTapTextIn()
	{
		// 描画リクエストを全て拒否する
		PauseManager.SetPause(true, 512);

		// The pause is taken again and a new small window opens for the tap explanation.
		m_WindowObj = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_cat_window_small", m_PopupPanel);
		(m_WindowObj.transform.Find("window_small_a")).gameObject.animation.Play("scale_in");
		(m_WindowObj.transform.Find("window_small_a/text")).GetComponent<UILabel>().text = TextData.GetTextByID(211112);
	}
	private void _ExitStateTargetTapTextIn()
	{
	}
	private void _UpdateStateTargetTapTextIn()
	{
		// 開始演出完了
		if( !(m_WindowObj.transform.Find("window_small_a")).animation.isPlaying ){
			_ChangeState(ETutorialQuestState.eSTATE_TARGET_TAP_TEXT1);
		}
	}

	/// <summary>
	/// 押して取得する教習（テキスト１）
	/// </summary>
	private void _InitStateTargetTapText1()
	{
	}
	private void _ExitStateTargetTapText1()
	{
	}
	private void _UpdateStateTargetTapText1()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f ){
			_ChangeState(ETutorialQuestState.eSTATE_TARGET_TAP_TEXT2);
		}
	}
	
	/// <summary>
	/// 押して取得する教習（テキスト２）
	/// </summary>
	private void _InitStateTargetTapText2()
	{
		(m_WindowObj.transform.Find("window_small_a/text")).GetComponent<UILabel>().text = TextData.GetTextByID(211113);
	}
	private void _ExitStateTargetTapText2()
	{
	}
	private void _UpdateStateTargetTapText2()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f ){
			_ChangeState(ETutorialQuestState.eSTATE_TARGET_TAP_TEXT_OUT);
		}
	}

	/// <summary>
	/// 押して取得する教習（終了）
	/// </summary>
	private void _InitStateTargetTapTextOut()
	{
		(m_WindowObj.transform.Find("window_small_a")).gameObject.animation.Play("scale_out");
	}
	private void _ExitStateTargetTapTextOut()
	{
		GameObject.Destroy(m_WindowObj);
		// Frees the tap window. The pause taken when it opened is released when
		// eSTATE_BONUS_DROP_START_WAIT begins.
		m_WindowObj = null;
	}
	private void _UpdateStateTargetTapTextOut()
	{
		// 終了演出完了
		if( !(m_WindowObj.transform.Find("window_small_a")).animation.isPlaying ){
			// Moves to waiting for the bonus drop to start.
			_ChangeState(ETutorialQuestState.eSTATE_BONUS_DROP_START_WAIT);
		}
	}

	/// <summary>
	/// ボーナスドロップ教習の開始待ち
	/// </summary>
	private void _InitStateBonusDropStartWait()
	{
		// Cleared on entry so the start of the bonus drop must be reported anew. The pause is then
		// released with 512 so play continues while waiting.
		m_IsGoNextState = false;

		// 描画リクエストを全て許可する
		PauseManager.SetPause(false, 512);
	}
	private void _ExitStateBonusDropStartWait()
	{
		// Cleared on exit too, so eSTATE_BONUS_DROP_END_WAIT begins with the flag false.
		m_IsGoNextState = false;
	}
	private void _UpdateStateBonusDropStartWait()
	{
		if( m_IsGoNextState ){
			_ChangeState(ETutorialQuestState.eSTATE_BONUS_DROP_END_WAIT);
		}
	}

	/// <summary>
	/// ボーナスドロップ教習の終了待ち
	/// </summary>
	private void _InitStateBonusDropEndWait()
	{
		// 描画リクエストを全て拒否する
		PauseManager.SetPause(true, 512);

		// ドロップ開始しても前面に出ないような詰まり方をしてほしい
		DropObject.startPauseType = 510;
	}
	private void _ExitStateBonusDropEndWait()
	{
		// Writes back 1022, replacing the 510 set on entry.
		DropObject.startPauseType = 1022;
	}
	private void _UpdateStateBonusDropEndWait()
	{
		// Uses >= here, so the bonus text opens once at least 2 seconds have passed.
		if( m_Time >= 2.0f ){
			_ChangeState(ETutorialQuestState.eSTATE_BONUS_DROP_TEXT_IN);
		}
	}
	
	/// <summary>
	/// ボーナスドロップ教習（開始）
	/// </summary>
	private void _InitStateBonusDropTextIn()
	{
		// 描画リクエストを全て拒否する
		PauseManager.SetPause(true, 512);

		// The pause is taken again even though eSTATE_BONUS_DROP_END_WAIT already took it, so it
		// also holds when Start resumes straight into this step.
		m_WindowObj = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_cat_window_small", m_PopupPanel);
		(m_WindowObj.transform.Find("window_small_a")).gameObject.animation.Play("scale_in");
		(m_WindowObj.transform.Find("window_small_a/text")).GetComponent<UILabel>().text = TextData.GetTextByID(211114);
	}
	private void _ExitStateBonusDropTextIn()
	{
	}
	private void _UpdateStateBonusDropTextIn()
	{
		// 開始演出完了
		if( !(m_WindowObj.transform.Find("window_small_a")).animation.isPlaying ){
			// A single text follows, closed by one gated tap.
			_ChangeState(ETutorialQuestState.eSTATE_BONUS_DROP_TEXT);
		}
	}

	/// <summary>
	/// ボーナスドロップ教習（テキスト）
	/// </summary>
	private void _InitStateBonusDropText()
	{
	}
	private void _ExitStateBonusDropText()
	{
	}
	private void _UpdateStateBonusDropText()
	{
		if( Input.GetButtonDown("Fire1") && m_Time > 0.6f ){
			_ChangeState(ETutorialQuestState.eSTATE_BONUS_DROP_TEXT_OUT);
		}
	}

	/// <summary>
	/// ボーナスドロップ教習（終了）
	/// </summary>
	private void _InitStateBonusDropTextOut()
	{
		(m_WindowObj.transform.Find("window_small_a")).gameObject.animation.Play("scale_out");
	}
	private void _ExitStateBonusDropTextOut()
	{
		// Frees the last message window of the quest part. The exit then releases the pause with
		// 512, so play continues in the finish step.
		GameObject.Destroy(m_WindowObj);
		m_WindowObj = null;

		// 描画リクエストを全て許可する
		PauseManager.SetPause(false, 512);
	}
	private void _UpdateStateBonusDropTextOut()
	{
		// 終了演出完了
		if( !(m_WindowObj.transform.Find("window_small_a")).animation.isPlaying ){
			// The last transition made by this class.
			_ChangeState(ETutorialQuestState.eSTATE_FINISH_WAIT);
		}
	}

	/// <summary>
	/// 終了待ち（開始）
	/// </summary>
	private void _InitStateFinishWait()
	{
	}
	private void _ExitStateFinishWait()
	{
	}
	/// <summary>
	/// Empty, so the machine stays in this step with only m_Time counting.
	/// </summary>
	private void _UpdateStateFinishWait()
	{
	}
}
