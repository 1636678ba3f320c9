/*
 * Runs one battle as a per-frame state machine: SetBattle or one of the continue entry points
 * picks a starting state, and each unpaused Update dispatches to the current state's update
 * handler. Handlers move on through _ChangeState, which runs the old state's exit handler before
 * the new state's init handler. A fresh battle hides the quest UI, loads and plays a monster or
 * boss entrance animation, builds the enemy objects, then checks player and enemy HP every frame
 * until one side is spent. A win or a loss fires five explosions and plays a shared result
 * animation, then either animates the UI back or drops straight to idle. Asset requests and
 * animation handles are filled by one state and consumed by the next, so the states only work in
 * the order their handlers chain them, while shared singletons supply enemy data, rewards and the
 * 256 and 64 pause flags.
 */
using UnityEngine;

///////////////////////////////////////////////////////////////
// Battle
///////////////////////////////////////////////////////////////

public class PusherBattle
{
	//mode
	public enum EBattleMode{
		/// <summary>
		/// eMODE_NONE only holds until the first SetBattle or ContinueBattleZeroHP call. m_Mode
		/// picks the monster or boss entrance branch in _UpdateStateInUIOut, and the win handlers
		/// and IsBossWinEvent also read it. eMODE_NUM is the count, 2.
		/// </summary>
		eMODE_NONE = -1,
		
		eMODE_MONSTER = 0,
		eMODE_BOSS,
		
		eMODE_NUM,
	};
	
#region - definition -
	/// <summary>
	/// The states are listed roughly in the order a fresh battle visits them. eSTATE_NONE is idle;
	/// it is also what _ExitState leaves behind, and SetBattle only starts a battle from it.
	/// </summary>
	private enum EBattleState
	{
		eSTATE_NONE = 0,
		
		eSTATE_IN_WAIT,				
		eSTATE_IN_UI_OUT,			

		/// <summary>
		/// Continue entry: rebuilds the enemies without an entrance animation, then on its first
		/// update jumps to whatever m_NextState holds.
		/// </summary>
		eSTATE_IN_UI_IN_CONTINUE,	//コンティニュー時のインパネ
		
		eSTATE_MONSTER_LOAD,		//雑魚演出
		eSTATE_MONSTER_POP,
		eSTATE_BOSS_LOAD,			//ボス演出
		eSTATE_BOSS_POP_IN,
		eSTATE_BOSS_POP,			
		eSTATE_BOSS_POP_OUT,		
		
		eSTATE_IN_UI_IN,			
		
		eSTATE_BATTLE,				//会心バトル
		
		/// <summary>
		/// WIN_BLAST counts as a boss win event in IsBossWinEvent, but not as a win event in
		/// IsWinEvent.
		/// </summary>
		eSTATE_BATTLE_FIN_WIN_BLAST,//消滅演出
		eSTATE_BATTLE_FIN_WIN_LOAD,	//演出読み込み
		eSTATE_BATTLE_FIN_WIN,		
		eSTATE_BATTLE_FIN_LOSE_BLAST,//爆発エフェクト
		eSTATE_BATTLE_FIN_LOSE_LOAD, //演出読み込み
		eSTATE_BATTLE_FIN_LOSE,		//Lose演出
		
		eSTATE_OUT_UI_OUT,			
		eSTATE_OUT_UI_IN,			
		
		eSTATE_NUM,
	};
	
	//Time
	private const float IN_WAIT_TIME    = 1.0f;
	/// <summary>
	/// Durations in seconds, compared against m_Time. The boss branch leaves the UI-out state after
	/// 0.5 s, half the 1.0 s the monster branch waits.
	/// </summary>
	private const float IN_UI_OUT_TIME  = 1.0f;
	private const float IN_UI_OUT_TIME_FOR_BOSS = 0.5f;
	private const float IN_UI_IN_TIME   = 1.0f;
	private const float OUT_UI_OUT_TIME = 1.0f;
	private const float OUT_UI_IN_TIME  = 1.0f;
	
	//Model
	private const string BATTLE_BACK = "model/prefab/battle_back_black";
	
	//Bundle
	private const string BOSS_COME_NAME    = "e_boss_coming";
	private const string ENEMY_COME_NAME   = "e_enemy_coming";
	
	//Sound
	private const string SE_ENEMY_COME	      = "sound_se_skill_cutin";
	private const string SE_BOSS_APPEAR	      = "sound_se_boss_appear_warning";
	private const string SE_BOSS_CLOSEUP      = "sound_se_boss_closeup";
	private const string SE_VOICE_WIN         = "sound_voice_win";
	private const string SE_VOICE_LOSE        = "sound_voice_lose";
	
	//pause
	private const int PAUSE_TYPE = 766;
	
	//WinBlast
	private const int BOMB_MAX = 5;
	/// <summary>
	/// A blast fires BOMB_MAX bursts, one per BOMB_INTERVAL, so a win or loss blast lasts about 5 ×
	/// 0.5 = 2.5 s.
	/// </summary>
	private const float BOMB_INTERVAL = 0.5f;
	private const float BOMB_TIME = 5.0f;
	/// <summary>
	/// Caps how many times the boss warning sound is started in BOSS_POP_IN, counting the first
	/// play in _InitStateBossPopIn.
	/// </summary>
	private const int BOSS_SE_APPEAR_MAX = 2;
	
#endregion
		
#region - variable -
	private EBattleState m_State;
	/// <summary>
	/// Only the continue state reads this, forwarding to it. SetBattle sets it to BATTLE,
	/// ContinueBattleZeroHP sets it to NONE, and the continue state's exit clears it.
	/// </summary>
	private EBattleState m_NextState;
	/// <summary>
	/// Seconds spent in the current state. _InitState resets it to 0, and it grows by
	/// Time.deltaTime after each update handler, including on the frame the state was entered.
	/// </summary>
	private float        m_Time; 
	
	private EBattleMode m_Mode; //逃げるためのモード管理
	
	//MONSTER
	private LoadRequest 	m_MonsterLoadReq;
	/// <summary>
	/// Shared by the monster and boss branches together with m_MonsterLoadReq. The load state fills
	/// the request; the next state instantiates it, nulls the request and keeps the animation here.
	/// The monster path destroys the animation on MONSTER_POP exit; the boss path deactivates it on
	/// BOSS_POP_OUT exit.
	/// </summary>
	private ObnerenAnimation  m_MonsterComing;

	//WIN
	private LoadRequest 	m_BattleWinLoadReq;
	/// <summary>
	/// Same pattern for the result screen: the win and lose branches both load e_winlose into
	/// m_BattleWinLoadReq and keep the instance here.
	/// </summary>
	private ObnerenAnimation  m_BattleWin;
	
	//勝利時の爆発カウント
	private float   m_BlastCountDown;
	/// <summary>
	/// Counts the explosions fired so far, from 0 up to BOMB_MAX. m_BlastCountDown holds the
	/// seconds left until the next one.
	/// </summary>
	private int     m_BlastNum;
	
	/// <summary>
	/// Created only in WIN_BLAST, in boss mode, when the last enemy defeated sits in the center
	/// position; hidden in FIN_WIN init.
	/// </summary>
	private GameObject m_BossSerif; //セリフウィンドウ
	
	// 演出用背景
	private GameObject m_BattleBack;
	
	//捨てスキル
	private int m_PlaySkillId;
	
	//ボス出現音用ハンドル
	private GameObject	m_BossAppearSE;
	/// <summary>
	/// Number of warning-sound plays started so far. m_BossAppearSE is the object returned for the
	/// latest play and is tested each frame for being gone.
	/// </summary>
	private int			m_BossAppearSENum;
#endregion
		
#region - public -
	///
	/// Constructor Destructor
	///
	public PusherBattle(){
		// Starts idle. m_PlaySkillId of -1 means no pending skill; m_BossAppearSENum keeps the C#
		// default of 0 until BOSS_POP_IN sets it.
		m_State = EBattleState.eSTATE_NONE;
		m_NextState = EBattleState.eSTATE_NONE;
		m_Time = 0;
		m_Mode = EBattleMode.eMODE_NONE;
		
		m_MonsterLoadReq = null;
		m_MonsterComing = null;

		m_BattleWinLoadReq = null;
		m_BattleWin = null;
		
		m_BlastCountDown = 0;
		m_BlastNum = 0;
		m_BossSerif = null;
		
		m_BattleBack = null;
		
		m_PlaySkillId = -1;
		
		m_BossAppearSE = null;
	}
	
    /// <summary>
    /// モード参照用
    /// </summary>
    /// <value>The mode.</value>
    public EBattleMode mode{
        get{ return m_Mode; }
    }
	
	~PusherBattle() {
	}
	
	///
	/// Update
	///
	public void Update()
	{
		//ポーズ中は状態遷移しない
		if( PauseManager.IsPause( PAUSE_TYPE ) ) return;
		
		// Update returns before this call while PAUSE_TYPE is paused, so m_Time does not advance
		// either, and every timed state and blast countdown freezes for as long as the pause
		// lasts.
		_UpdateState();
	}
	
	///
	/// Set
	///
	public void SetBattle( int patternID, EBattleMode mode ){
		//状態チェック
        if( m_State != EBattleState.eSTATE_NONE ) return;
		
        //モードセット
        m_Mode = mode;
		
		// Calls made while any state other than NONE is active have already returned, so a running
		// sequence cannot be restarted. If isBattle is false, enemy parameters are regenerated
		// from patternID and the full entrance runs. If it is already true, the existing boss data
		// is kept and the entrance is skipped.
		if( !DataManager.Instance().questManager.isBattle ){
			DataManager.Instance().bossDataManager.ClearEnemyParameter();
			DataManager.Instance().bossDataManager.SetAutoEnemyParameter( patternID );//-自動生成-
			DataManager.Instance().bossDataManager.CreateBossDataAll( true );
			
			DataManager.Instance().questManager.isBattle = true;
			
            //含め体力だったりポーズしてる可能性がある
            PauseManager.SetPause( true, 256 );
			
            //開始へ
		    _ChangeState( EBattleState.eSTATE_IN_WAIT );
		}else{
			//ボスデータが消えていたら読み込む
			if( DataManager.Instance().bossDataManager.bossDataList.Count <= 0 ){
				// The boss list is empty although a battle is flagged, so the saved boss data is
				// reloaded and effects reapplied before the continue state rebuilds enemy objects
				// from the list.
				DataManager.Instance().bossDataManager.ClearEnemyParameter();
				DataManager.Instance().bossDataManager.Load();

                //エフェクト再設定
                Pusher.Instance().SetEffect();
			}
			
            DataManager.Instance().questManager.isBattle = true;
			
			// Sends the continue state straight to BATTLE on its first update. IN_UI_IN is
			// skipped, so _ExitStateInUIIn's appear-timing skill setup does not run on this path.
			m_NextState = EBattleState.eSTATE_BATTLE;
			_ChangeState( EBattleState.eSTATE_IN_UI_IN_CONTINUE );
		}
	}
	
	/// <summary>
	/// 会心攻撃可能か
	/// </summary>
	public bool IsAttackEnable(){
		bool ret = false;
		
		if( m_State == EBattleState.eSTATE_BATTLE ){
			ret = true;//戦闘中か
		}
		
		return ret;
	}
	
	/// <summary>
	/// 勝利イベント中ならtrue
	/// </summary>
	public bool IsWinEvent(){
		bool ret = false;
		
		// True only in WIN_LOAD and WIN. Unlike IsBossWinEvent, it excludes the explosion state
		// and does not check the mode.
		if( m_State == EBattleState.eSTATE_BATTLE_FIN_WIN_LOAD || 
            m_State == EBattleState.eSTATE_BATTLE_FIN_WIN ){
			ret = true;
		}
		
		return ret;
	}
	
	/// <summary>
	/// ボス討伐勝利イベント中ならtrue
	/// </summary>
	public bool IsBossWinEvent(){
		//ボス戦でないなら無視
		if( m_Mode != EBattleMode.eMODE_BOSS ) return false;
		
		bool ret = false;
		switch( m_State ){
		case EBattleState.eSTATE_BATTLE_FIN_WIN_BLAST:
		case EBattleState.eSTATE_BATTLE_FIN_WIN_LOAD:
		case EBattleState.eSTATE_BATTLE_FIN_WIN:
		ret = true;
		break;
		}
		return ret;
	}
	
	/// <summary>
	/// ゼロリザルトのコンティニュー時
	/// </summary>
	public void ContinueBattleZeroHP( int monsterId, EBattleMode mode ){
        //含め体力だったりポーズしてる可能性がある
        PauseManager.SetPause( true, 256 );
		
        //モードセット
        m_Mode = mode;
        
		//ボスデータが消えていたら読み込む
		if( DataManager.Instance().bossDataManager.bossDataList.Count <= 0 ){
			DataManager.Instance().bossDataManager.Load();
		}

		// With m_NextState at NONE, the continue state rebuilds the enemies and on the next update
		// returns to idle. The battle waits there until Continue moves it to BATTLE. No
		// current-state check is made here.
		m_NextState = EBattleState.eSTATE_NONE;
		_ChangeState( EBattleState.eSTATE_IN_UI_IN_CONTINUE );
	}
	
	/// <summary>
	/// ゼロリザルトのコンティニュー時
	/// </summary>
	public void Continue( ){		
        // Jumps to BATTLE from whatever state is current; that state's exit handler still runs. HP
        // is restored before the change because _UpdateStateBattle sends a player total of 0 or
        // less straight to LOSE_BLAST.
        BossSkillManager.Instance().EndBossSkillBattle();
		
        //体力回復
        DataManager.Instance().playerData.HpAllRecover();
		DataManager.Instance().questManager.isBattle = true;

        //戦闘開始
		_ChangeState( EBattleState.eSTATE_BATTLE );
	}
#endregion

#region - private -
	///
	/// State
	///
	private void _ChangeState( EBattleState state ){
		// The exit handler sees the old m_State. _ExitState then sets NONE, the new state is
		// written, and its init handler runs after m_Time is reset. Passing eSTATE_NONE ends in
		// idle with no init handler.
		_ExitState();
		m_State = state;
		_InitState();
	}
	
	private void _InitState(){
	    m_Time = 0.0f;

		switch( m_State ){
        case EBattleState.eSTATE_IN_WAIT:			_InitStateInWait();			break;
        case EBattleState.eSTATE_IN_UI_OUT:			_InitStateInUIOut();		break;
        case EBattleState.eSTATE_IN_UI_IN_CONTINUE: _InitStateInUIInContinue(); break;
        case EBattleState.eSTATE_MONSTER_LOAD:		_InitStateMonsterLoad();	break;
        case EBattleState.eSTATE_MONSTER_POP:		_InitStateMonsterPop();		break;
        case EBattleState.eSTATE_BOSS_LOAD:			_InitStateBossLoad();		break;
        case EBattleState.eSTATE_BOSS_POP_IN:		_InitStateBossPopIn();		break;
        case EBattleState.eSTATE_BOSS_POP:			_InitStateBossPop();		break;
        case EBattleState.eSTATE_BOSS_POP_OUT:		_InitStateBossPopOut();		break;
        case EBattleState.eSTATE_IN_UI_IN:			_InitStateInUIIn();			break;
        case EBattleState.eSTATE_BATTLE:			_InitStateBattle();			break;
        case EBattleState.eSTATE_BATTLE_FIN_WIN_BLAST:	_InitStateBattleFinWinBlast(); break;
        case EBattleState.eSTATE_BATTLE_FIN_WIN_LOAD:	_InitStateBattleFinWinLoad();  break;
        case EBattleState.eSTATE_BATTLE_FIN_WIN:		_InitStateBattleFinWin();	break;
        case EBattleState.eSTATE_BATTLE_FIN_LOSE_BLAST:	_InitStateBattleFinLoseBlast(); break;
        case EBattleState.eSTATE_BATTLE_FIN_LOSE_LOAD:	_InitStateBattleFinLoseLoad(); break;
        case EBattleState.eSTATE_BATTLE_FIN_LOSE:		_InitStateBattleFinLose();	break;
        case EBattleState.eSTATE_OUT_UI_OUT:		_InitStateOutUIOut();		break;
        case EBattleState.eSTATE_OUT_UI_IN:			_InitStateOutUIIn();		break;
		}
	}
	
	private void _ExitState(){
		switch( m_State ){
        case EBattleState.eSTATE_IN_WAIT:			_ExitStateInWait();			break;
        case EBattleState.eSTATE_IN_UI_OUT:			_ExitStateInUIOut();		break;
        case EBattleState.eSTATE_IN_UI_IN_CONTINUE:	_ExitStateInUIInContinue();	break;
        case EBattleState.eSTATE_MONSTER_LOAD:		_ExitStateMonsterLoad();	break;
        case EBattleState.eSTATE_MONSTER_POP:		_ExitStateMonsterPop();		break;
        case EBattleState.eSTATE_BOSS_LOAD:			_ExitStateBossLoad();		break;
        case EBattleState.eSTATE_BOSS_POP_IN:		_ExitStateBossPopIn();		break;
        case EBattleState.eSTATE_BOSS_POP:			_ExitStateBossPop();		break;
        case EBattleState.eSTATE_BOSS_POP_OUT:		_ExitStateBossPopOut();		break;
        case EBattleState.eSTATE_IN_UI_IN:			_ExitStateInUIIn();			break;
        case EBattleState.eSTATE_BATTLE:			_ExitStateBattle();			break;
        case EBattleState.eSTATE_BATTLE_FIN_WIN_BLAST:	_ExitStateBattleFinWinBlast(); break;
        case EBattleState.eSTATE_BATTLE_FIN_WIN_LOAD:	_ExitStateBattleFinWinLoad(); break;
        case EBattleState.eSTATE_BATTLE_FIN_WIN:		_ExitStateBattleFinWin();	break;
        case EBattleState.eSTATE_BATTLE_FIN_LOSE_BLAST:	_ExitStateBattleFinLoseBlast(); break;
        case EBattleState.eSTATE_BATTLE_FIN_LOSE_LOAD:	_ExitStateBattleFinLoseLoad(); break;
        case EBattleState.eSTATE_BATTLE_FIN_LOSE:		_ExitStateBattleFinLose();	break;
        case EBattleState.eSTATE_OUT_UI_OUT:		_ExitStateOutUIOut();		break;
        case EBattleState.eSTATE_OUT_UI_IN:			_ExitStateOutUIIn();		break;
		}
        // Leaving NONE here lets handlers call _ExitState directly to stop the machine without
        // entering another state; later updates then dispatch nothing.
        m_State = EBattleState.eSTATE_NONE;
	}
	
	private void _UpdateState(){
		switch( m_State ){
        case EBattleState.eSTATE_IN_WAIT:					_UpdateStateInWait();			break;
        case EBattleState.eSTATE_IN_UI_OUT:					_UpdateStateInUIOut();			break;
        case EBattleState.eSTATE_IN_UI_IN_CONTINUE:			_UpdateStateInUIInContinue();	break;
        case EBattleState.eSTATE_MONSTER_LOAD:				_UpdateStateMonsterLoad();		break;
        case EBattleState.eSTATE_MONSTER_POP:				_UpdateStateMonsterPop();		break;
        case EBattleState.eSTATE_BOSS_LOAD:					_UpdateStateBossLoad();			break;
        case EBattleState.eSTATE_BOSS_POP_IN:				_UpdateStateBossPopIn();		break;
        case EBattleState.eSTATE_BOSS_POP:					_UpdateStateBossPop();			break;
        case EBattleState.eSTATE_BOSS_POP_OUT:				_UpdateStateBossPopOut();		break;
        case EBattleState.eSTATE_IN_UI_IN:					_UpdateStateInUIIn();			break;
        case EBattleState.eSTATE_BATTLE:					_UpdateStateBattle();			break;
        case EBattleState.eSTATE_BATTLE_FIN_WIN_BLAST:		_UpdateStateBattleFinWinBlast();break;
        case EBattleState.eSTATE_BATTLE_FIN_WIN_LOAD:		_UpdateStateBattleFinWinLoad();	break;
        case EBattleState.eSTATE_BATTLE_FIN_WIN:			_UpdateStateBattleFinWin();		break;
        case EBattleState.eSTATE_BATTLE_FIN_LOSE_BLAST:		_UpdateStateBattleFinLoseBlast();		break;
        case EBattleState.eSTATE_BATTLE_FIN_LOSE_LOAD:		_UpdateStateBattleFinLoseLoad();		break;
        case EBattleState.eSTATE_BATTLE_FIN_LOSE:			_UpdateStateBattleFinLose();	break;
        case EBattleState.eSTATE_OUT_UI_OUT:				_UpdateStateOutUIOut();			break;
        case EBattleState.eSTATE_OUT_UI_IN:					_UpdateStateOutUIIn();			break;
		}
		// Added after the handler runs, so a state begins with one frame's delta already counted.
		// At 60 fps, IN_WAIT's 1.0 s check passes on about the 60th update after entry.
		m_Time += Time.deltaTime;
	}

	//InWait
	private void _InitStateInWait(){}
	private void _ExitStateInWait(){}
	private void _UpdateStateInWait(){
        if( m_Time >= IN_WAIT_TIME ){ _ChangeState( EBattleState.eSTATE_IN_UI_OUT ); }
	}

	//InUIOut
	private void _InitStateInUIOut(){
        // Hides the progress and mission panels for the battle; _InitStateOutUIIn animates both
        // back in.
        PusherManager.Instance().uiPusherProgress.AnimationOut();
        PusherManager.Instance().uiPusherMission.AnimationOut();
	}
	private void _ExitStateInUIOut(){}
	private void _UpdateStateInUIOut(){
		//モード別出しわけ
		switch ( m_Mode ){
			// A mode other than MONSTER or BOSS matches no case, so the machine stays in this
			// state indefinitely.
			case EBattleMode.eMODE_MONSTER:
				if( m_Time >= IN_UI_OUT_TIME ){ _ChangeState( EBattleState.eSTATE_MONSTER_LOAD ); }
			break;
			case EBattleMode.eMODE_BOSS:
				if( m_Time >= IN_UI_OUT_TIME_FOR_BOSS ){ _ChangeState( EBattleState.eSTATE_BOSS_LOAD ); }
			break;
		}
	}
	
	//InUIIn
	private void _InitStateInUIIn(){
		//敵生成
		BossDataManager bossDataManager = DataManager.Instance().bossDataManager;
		
		// 敵表示クリア
		BossManager.Instance().ClearBossObject();
		
		//敵設定
		for (int i = 0; i < bossDataManager.bossDataList.Count; i++) {
			// Enemy objects are cleared and rebuilt from bossDataList each time. The list index i
			// is the enemy number later used to address bossUIList and bossCharacterList, for
			// example with finalDeadEnemyNo.
			BossManager.Instance().CreateAddBossObject( i, bossDataManager.bossDataList[i], bossDataManager.teamType );
		}
		
		//モンスターHPゲージアニメーション
		for (int i = 0; i < BossManager.Instance().bossUIList.Count; i++) {
			BossManager.Instance().bossUIList[i].AnimationIn();
		}
		
		//パネースのサインつける
		PusherManager.Instance().Play5ColorsSign();
		
		// バトル背景再生
		_PlayInBattleBack();
		
		//攻撃ターゲットをセットして
		BossManager.Instance().AutoTargetEnemy();
		
	}
	/// <summary>
	/// Runs as BATTLE begins. For each enemy, skill slots 0 to 2 are prepared in order, and the
	/// first slot reporting an enabled appear-timing skill is queued, so an enemy starts at most
	/// one skill here. Slots after the chosen one are not passed to SetSkillNeedTurn.
	/// </summary>
	private void _ExitStateInUIIn(){
		BossSkillManager.EBossSkillTiming bossSkillTiming = BossSkillManager.EBossSkillTiming.eTYPE_TIMING_APPEAR;
		BossDataManager bossDataManager = DataManager.Instance().bossDataManager;
		
		//戦闘開始時のスキルを起動状態に
		for(int i=0; i< bossDataManager.bossDataList.Count ;i++){
			//まず先にスキル条件ターン数を初期値に設定しておかなければ、ブースト効果などでスキル確率１００％の場合ターン経過無しでスキル発動してしまう
			for( int j=0; j<3; j++ ){
				BossSkillManager.Instance().SetSkillNeedTurn(i,j);
				m_PlaySkillId = BossSkillManager.Instance().GetEnableSkillId( j, bossSkillTiming, i, -1 );
				
				//有効なスキルがあったら
				if( m_PlaySkillId >= 0 ){
					break;
				}
			}
			
			if( m_PlaySkillId >= 0 ){
				//スキル発動開始
				BossSkillManager.Instance().AddPlaySkill(i, m_PlaySkillId);
				// Returned to the no-skill value after queueing, so the field reads -1 between
				// enemies.
				m_PlaySkillId = -1;
			}
		}
	}
	private void _UpdateStateInUIIn(){
        if( m_Time >= IN_UI_IN_TIME ){ _ChangeState( EBattleState.eSTATE_BATTLE ); }
	}
	
	//InContinueUIIn
	private void _InitStateInUIInContinue(){
		
		//敵生成
		BossDataManager bossDataManager = DataManager.Instance().bossDataManager;
		
		// 敵表示クリア
		BossManager.Instance().ClearBossObject();
		
		//敵設定
		for (int i = 0; i < bossDataManager.bossDataList.Count; i++) {
			// Same enemy rebuild as _InitStateInUIIn but without AutoTargetEnemy; targeting is
			// restored in this state's exit instead.
			BossManager.Instance().CreateAddBossObject( i, bossDataManager.bossDataList[i], bossDataManager.teamType );
		}
		
		//モンスターHPゲージアニメーション
		for (int i = 0; i < BossManager.Instance().bossUIList.Count; i++) {
			BossManager.Instance().bossUIList[i].AnimationIn();
		}
		
		//パネースのサインつける
		PusherManager.Instance().Play5ColorsSign();
		
		// バトル背景再生
		_PlayInBattleBack();
	}
	private void _ExitStateInUIInContinue(){
		//ターゲット復帰
		BossDataManager bossDataManager = DataManager.Instance().bossDataManager;
		// Restores a saved lock-on. targetNo indexes bossUIList, so it must lie within the rebuilt
		// enemy count.
		if(bossDataManager.targetLockOn){
			BossManager.Instance().bossUIList[ bossDataManager.targetNo ].SetTargetSignVisible(true);
			BossManager.Instance().SetBombCursorVisible(bossDataManager.targetNo, true);
		}else{
			//攻撃ターゲットをセットして
			BossManager.Instance().AutoTargetEnemy();
		}
		
		
		// _UpdateStateInUIInContinue has already passed the old value to _ChangeState by value, so
		// clearing it here does not change where the forward lands.
		m_NextState = EBattleState.eSTATE_NONE;
	}
	/// <summary>
	/// Runs on the first update, so this state lasts exactly one frame.
	/// </summary>
	private void _UpdateStateInUIInContinue(){
		//指定の状態に
		_ChangeState( m_NextState );
	}
	
	//MonsterLoad
	private void _InitStateMonsterLoad(){
        m_MonsterLoadReq = LoadAssetBundle.LoadAsync( "event/prefab/" + ENEMY_COME_NAME );
	}
	private void _ExitStateMonsterLoad(){}
	private void _UpdateStateMonsterLoad(){
        // Polled every frame; the entrance waits here for as long as the asset load takes.
        if( m_MonsterLoadReq.isDone ){ _ChangeState( EBattleState.eSTATE_MONSTER_POP ); }
	}
	
	//MonsterPop
	private void _InitStateMonsterPop(){
        SoundCommon.PlaySound(SE_ENEMY_COME, false);
        // The loaded prefab is instantiated under the popup panel and the request is dropped;
        // _ExitStateMonsterPop destroys the instance.
        GameObject objForAnim = GameLoader.Instance().LoadObject( m_MonsterLoadReq.gameObject, PusherManager.Instance().panelPopup );
        m_MonsterComing = objForAnim.GetComponent<ObnerenAnimation>();
        m_MonsterLoadReq = null;
        
        m_MonsterComing.pauseType = PAUSE_TYPE;
		
		// ----------------------
		// 戦闘開始モンスター設定
		// ----------------------
		//イラスト
		int leaderNo = DataManager.Instance().bossDataManager.GetLeaderArrayNo();
		DatabaseBoss dataBoss = DataManager.Instance().bossDataManager.bossDataList[leaderNo].databaseBoss;
		int cardId = dataBoss.cardId;
		// A card id of 0 or below falls back to 1. ToString("D6") zero-pads, so 42 becomes
		// "card_m_000042".
		if (cardId <= 0) { cardId = 1; }
		Material material = LoadAssetBundle.Load("UI/material/card/image/card_m_" + cardId.ToString("D6") ) as Material;
		GameObject enemyPict = GameObject.Find("enemy_pict");
		// GameObject.Find only returns active objects, so if "enemy_pict" is not active when this
		// runs, the GetComponent call throws.
		enemyPict.GetComponent<UISprite>().atlas.spriteMaterial = material;
		
		//ボス名
		GameObject enemyNameText = GameObject.Find("enemy_name_text");
		enemyNameText.GetComponent<UILabel>().text = dataBoss.name;
		
		//スキルウィンドウを消す
		UIPusherSkillButton.HideSkillWindowAll();
	}
	private void _ExitStateMonsterPop(){
		//消えてもらう
		Object.Destroy( m_MonsterComing.gameObject );
	}
	private void _UpdateStateMonsterPop(){
        // Waits until the entrance animation reports it has stopped, then builds the enemies.
        if( m_MonsterComing.IsStopOwn( true, true ) ){ _ChangeState( EBattleState.eSTATE_IN_UI_IN ); }
	}

	//BossLoad
	private void _InitStateBossLoad(){
        // Uses the same request field as the monster branch; _InitStateBossPopIn consumes it.
        m_MonsterLoadReq = LoadAssetBundle.LoadAsync( "event/prefab/" + BOSS_COME_NAME );
	}
	private void _ExitStateBossLoad(){}
	private void _UpdateStateBossLoad(){
        if( m_MonsterLoadReq.isDone ){ _ChangeState( EBattleState.eSTATE_BOSS_POP_IN ); }
	}
	//BossPopIn
	private void _InitStateBossPopIn(){
		//リーダーデータ取得
		int leaderNo = DataManager.Instance().bossDataManager.GetLeaderArrayNo();
		BossData leaderData = DataManager.Instance().bossDataManager.bossDataList[leaderNo];

        GameObject objForAnim = GameLoader.Instance().LoadObject( m_MonsterLoadReq.gameObject, PusherManager.Instance().panelPopup );
        m_MonsterComing = objForAnim.GetComponent<ObnerenAnimation>();
        m_MonsterLoadReq = null;
        
        m_MonsterComing.pauseType = PAUSE_TYPE;

		DatabaseBoss database = leaderData.databaseBoss;
		int cardId = database.id;
		if (cardId <= 0) { cardId = 1; }

		//ボスイラスト
        Texture tex = LoadAssetBundle.Load("UI/texture/illust/pc_" + database.cardId.ToString("D2")) as Texture;//-差分パーツでは無く切り抜きイラストを使用-
		// These paths are looked up inside the instantiated animation; if the prefab lacks one,
		// the following GetComponent throws.
		Transform animObject = m_MonsterComing.transform.Find("e_bc_illust/ev_bc_i_boss_a/ev_bc_i_boss");
        animObject.GetComponent<UISprite>().atlas.spriteMaterial.mainTexture = tex;
		
		//ボスの名前
		Transform animBossNameJp = m_MonsterComing.transform.Find("e_bc_font/e_bc_f_bsname_a/text_bsname01");
		Transform animBossNameEn = m_MonsterComing.transform.Find("e_bc_font/e_bc_f_bsname_a/text_bsname02_a/text_bsname02");
		UILabel labelBossNameJp = animBossNameJp.GetComponent<UILabel>();
		UILabel labelBossNameEn = animBossNameEn.GetComponent<UILabel>();
        labelBossNameJp.text = leaderData.databaseBoss.name;
		labelBossNameEn.text = leaderData.databaseBoss.name;
		
		
		// パーティメンバー
        PlayerData playerData = DataManager.Instance().playerData;
        // Six party slots map to objects "ev_bc_i_pc_1" through "ev_bc_i_pc_6"; slots whose object
        // is not found are skipped. A slot shows its card image only if it has an active card with
        // a cardId above 0 that is not dead; otherwise its object is deactivated.
        for( int i = 0; i < 6; i ++)
        {
            GameObject character = GameObject.Find("ev_bc_i_pc_" + (i + 1));
            if (character != null)
            {
                UISprite uiSprite = character.GetComponent<UISprite>();
	            // 主人公がアクティブならキャラ絵差し替え
	            if (playerData.GetActiveCard(i) != null && playerData.GetActiveCard(i).databaseCard.cardId > 0
	                && !playerData.IsDead((int)playerData.activeCardPosition[i]) )
	            {
	                int heroId = DataManager.Instance().playerData.GetActiveCard(i).databaseCard.cardId;
	                
	                //画像データ
	                string imgName = "card_m_"+ heroId.ToString("D6");
	                Material material = LoadAssetBundle.Load("UI/material/card/image/" + imgName) as Material;
	                uiSprite.atlas.spriteMaterial = material;
					material = null;
	            }
	            else
	            {
	                // 表示しない
	                character.SetActive( false );
	            }
			}
        }
		
		
		//ボスセリフ
		Transform animBossSerif = m_MonsterComing.transform.Find("boss_serif_a/Label");
		UILabel labelBossSerif = animBossSerif.GetComponent<UILabel>();
		// The line text id is 230000 plus the boss id, so boss id 15 reads text 230015.
		labelBossSerif.text = TextData.GetTextByID( 230000+leaderData.databaseBoss.id );
		
		//出現音再生
		m_BossAppearSE = SoundCommon.PlaySound( SE_BOSS_APPEAR, false );
		m_BossAppearSENum = 1;
		
		//スキルウィンドウを消す
		UIPusherSkillButton.HideSkillWindowAll();
	}
	private void _ExitStateBossPopIn(){}
	private void _UpdateStateBossPopIn(){
		//出現音再生終わっていたら
		if( !m_BossAppearSE && m_BossAppearSENum < BOSS_SE_APPEAR_MAX ){
			m_BossAppearSE = SoundCommon.PlaySound( SE_BOSS_APPEAR, false );
			m_BossAppearSENum ++;
		}
		
        //TIME
		if( m_Time > 8.0f - 0.35f ){ _ChangeState( EBattleState.eSTATE_BOSS_POP ); }
	}

	//BossPop
	private void _InitStateBossPop(){
		// Freezes the entrance animation; BOSS_POP waits here for input.
		m_MonsterComing.PauseOwn( true, true );
	}
	private void _ExitStateBossPop(){}
	/// <summary>
	/// Waits for a Fire1 button-down on a frame when this update runs. There is no timeout, so the
	/// sequence holds here until the player presses.
	/// </summary>
	private void _UpdateStateBossPop(){
		//スルー
		if( Input.GetButtonDown("Fire1") ){ _ChangeState( EBattleState.eSTATE_BOSS_POP_OUT ); }
	}
	
	//BossPopOut
	private void _InitStateBossPopOut(){
		m_MonsterComing.PauseOwn( false, true );
	}
	private void _ExitStateBossPopOut(){
		// The boss entrance object is deactivated here, while the monster path destroys its own on
		// exit.
		if( m_MonsterComing != null && m_MonsterComing.gameObject.activeInHierarchy )
			m_MonsterComing.gameObject.SetActive (false);
	}
	private void _UpdateStateBossPopOut(){
        if( m_MonsterComing.IsStopOwn( true, true ) ){ _ChangeState( EBattleState.eSTATE_IN_UI_IN ); }
	}

	//Battle
	private void _InitStateBattle(){
		// Clears the pause flag 256 set by SetBattle or ContinueBattleZeroHP, so combat can begin.
		PauseManager.SetPause(false, 256);
		//2013/12/20 Tutorial追加
		if( DataManager.Instance().tutorialManager != null ){
			//Battle開始Tutorial
			if( DataManager.Instance().tutorialManager.state == TutorialManager.ETutorialState.eSTATE_NONE
				|| DataManager.Instance().tutorialManager.state == 0 )
			{
				PusherManager.Instance().battleTutorial.Start();
			}
            else if( DataManager.Instance().tutorialManager.state == TutorialManager.ETutorialState.eSTATE_QUEST
                && PusherManager.Instance().questTutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_QUEST )
            {
                //クエスト中状態であればゲージがたまらなくなるのでtrue
				PusherManager.Instance().questTutorial.isGoNextState = true;
            }
		}
	}
	private void _ExitStateBattle(){}
	private void _UpdateStateBattle(){
		PlayerData playerData = DataManager.Instance().playerData;
		BossDataManager bossDataManager = DataManager.Instance().bossDataManager;
		
		// Player HP is tested first, so a frame where both totals reach 0 counts as a loss.
		if( playerData.GetTotalHp() <= 0 ){
            //主人公死亡時のコンボボーナスドロップ
            Player.Instance().ComboBonusBattleFinishDrop();
            //コンボ効果が継続してしまうのを解除
            DataManager.Instance().questManager.ResetComboParameter();
            
			_ChangeState( EBattleState.eSTATE_BATTLE_FIN_LOSE_BLAST );
		}else if( bossDataManager.GetTotalHP() <= 0 ){
            //最後の敵を倒した時のコンボダメージドロップ（連続ダメージ分）
			Player.Instance().ComboDamageBattleFinish(DataManager.Instance().bossDataManager.finalDeadEnemyNo );
            //倒したときのコンボボーナスドロップ
            Player.Instance().ComboBonusBattleFinishDrop();
            //コンボ効果が継続してしまうのを解除
            DataManager.Instance().questManager.ResetComboParameter();
			
			// From here on, reward and cleanup work is done only for finalDeadEnemyNo.
			_ChangeState( EBattleState.eSTATE_BATTLE_FIN_WIN_BLAST );
		}
	}
	
	//Blast
	private void _InitStateBattleFinWinBlast(){
		// Resets the blast counters, clears slip stock, optionally opens the boss line window,
		// bursts skull and bomb drops, then clears the defeated enemy's skills and status and
		// grants the kill bonus once.
		int finalDeadEnemyNo = DataManager.Instance().bossDataManager.finalDeadEnemyNo;
		
		m_BlastNum = 0;
		m_BlastCountDown = BOMB_INTERVAL;
		
		//スリップダメージストック初期化
		for(int i=0; i<DataManager.Instance().playerData.slipStock.Length ;i++){
			DataManager.Instance().playerData.slipStock[i] = 0;
		}
		
		//ボス戦なら
		if( m_Mode == EBattleMode.eMODE_BOSS && 
            DataManager.Instance().bossDataManager.bossDataList[finalDeadEnemyNo].positionType == BossData.EEnemyPosition.eSTATE_ENEMY_POS_CENTER ){
			//セリフを読み込む
            BossData bossData = DataManager.Instance().bossDataManager.bossDataList[finalDeadEnemyNo];
			m_BossSerif = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/popup/boss_popup_window", PusherManager.Instance().panelPopup );
            Vector3 pos = m_BossSerif.transform.localPosition;
            // Pushes the window's local z to 200; x and y keep the prefab's position.
            pos.z = 200;
            m_BossSerif.transform.localPosition = pos;
            
			//セリフをセット
			Transform serifField = m_BossSerif.transform.Find( "window_top/text_inner" );
			UILabel labelField = serifField.GetComponent<UILabel>();
			// Uses text id 240000 plus the boss id, so boss id 15 reads 240015.
			labelField.text = TextData.GetTextByID( 240000 + bossData.databaseBoss.id );
			
		}
		
		// ボスインパクトコインがあるか確認
		GameObject field = GameObject.Find ("coins");
		// Requires an active "coins" object. Its children are copied into an array before any
		// burst, so the loop covers the children present now even if a burst changes the
		// hierarchy.
		if (field.transform.childCount > 0) {
			//現状存在しているドロップオブジェクトを配列に登録
			Transform[] ts = new Transform[ field.transform.childCount ];
			for (int i = 0; i < ts.Length; i++) {
				ts[i] = field.transform.GetChild(i);
			}
			for (int i = 0; i < ts.Length; i++) {
				// Drops are matched by object name: skull and big skull burst as SkullCoin, bomb
				// and big bomb burst as SkullBomb, and any other name is left alone.
				if( ts[i].name == DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_SKULL] ){
					SkullCoin skullCoin = ts[i].GetComponent<SkullCoin>();
					skullCoin.SkullCoinBurst(true);
				} 
				else if( ts[i].name == DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_BOMB] ){
					SkullBomb skullBomb = ts[i].GetComponent<SkullBomb>();
					skullBomb.SkullBombBurst(true);
				}
				//最終ボスドロップ
				else if( ts[i].name == DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_BIG_SKULL] ){
					SkullCoin skullCoin = ts[i].GetComponent<SkullCoin>();
					skullCoin.SkullCoinBurst(true);
				} 
				else if( ts[i].name == DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_BIG_BOMB] ){
					SkullBomb skullBomb = ts[i].GetComponent<SkullBomb>();
					skullBomb.SkullBombBurst(true);
				}
			}
			
		}
		
        //敵スキル使用終了
        BossSkillManager.Instance().EndBossSkillDefeat( finalDeadEnemyNo );
        //敵パラメータデッドを初期化
        DataManager.Instance().bossDataManager.ResetDeadParameter( finalDeadEnemyNo );
		
		//ステータス変化のコントロール初期化
		DataManager.Instance().playerData.ResetParameterByDefeatEnemy(finalDeadEnemyNo);
        
		//敵ステータスのサインを全て停止
		BossManager.Instance().bossUIList[finalDeadEnemyNo].StopStatusSignAll();
        //状態異常表示を非表示
		BossManager.Instance().bossUIList[finalDeadEnemyNo].SetVisibleStunStar(false);
		BossManager.Instance().bossUIList[finalDeadEnemyNo].SetStatusShieldVisible(false,0);
        //倒された時点で態変化ターンをリセットする（ぼんばダメージを受けて起動してしまう事を防ぐ）
		for(int i=0;i<3;i++){
			// All three skill-turn counters of the defeated enemy are zeroed.
			DataManager.Instance().bossDataManager.bossDataList[finalDeadEnemyNo].skillNeedTurn[i] = 0;
		}
		//倒されたときに状態変化の封印をやめる（ボンバダメージを受けることがあるため）
		BossManager.Instance().bossCharacterList[finalDeadEnemyNo].StopSealSkill();
		
		//敵撃破ボーナスドロップ前に実行
		if( DataManager.Instance().bossDataManager.alreadyBonus == false ){
			// Guarded by alreadyBonus, so the kill bonus is granted at most once while that flag
			// stays true.
			BossManager.Instance().SetEnemyKillBonus( finalDeadEnemyNo );
			DataManager.Instance().bossDataManager.alreadyBonus = true;
		}
	}
	private void _ExitStateBattleFinWinBlast(){
	}
	/// <summary>
	/// Counts down BOMB_INTERVAL per burst and fires one explosion each time the countdown crosses
	/// zero. The countdown restarts after every burst, and the state changes on the update after
	/// the fifth.
	/// </summary>
	private void _UpdateStateBattleFinWinBlast(){
		//爆発回数が上限に届かなければ、爆発カウント
		if( m_BlastNum < BOMB_MAX ){
			//発動インターバルが終わったら、次の爆発へ
			if( m_BlastCountDown > 0.0f ){
				m_BlastCountDown -= Time.deltaTime;//TimeController対象外エフェクトのため
				if( m_BlastCountDown <= 0.0f ){
					int finalDeadEnemyNo = DataManager.Instance().bossDataManager.finalDeadEnemyNo;
					GameObject uiObj = BossManager.Instance().bossUIList[ finalDeadEnemyNo ].uiTop;
					//UIはpixctで動いているので、エフェクトのために座標を変換する
					Vector3 pos = uiObj.transform.localPosition;
						// Only x comes from the enemy UI; y is fixed at 190 in the UI's local
						// space.
						pos.y = 190;
					Camera c = GameObject.Find("Camera2D").GetComponent<Camera>();
						// Converts to screen pixels by dividing by the 2D camera's orthographic
						// size and shifting the origin to the bottom-left. With x = 120 and size 1
						// on a 960×640 screen, the point becomes (600, 510, 31); z 31 is the
						// distance from Camera.main that ScreenToWorldPoint uses.
						pos = pos / c.orthographicSize;//正規化
						pos.x += Screen.width/2f;
						pos.y += Screen.height/2f;
						pos.z = 31;
					Vector3 globalPos = Camera.main.ScreenToWorldPoint( pos );
					
					//爆発エフェクトの表示を少し変化させる
					float range = 2;
					// Each burst is offset by up to ±2 world units on x and y.
					globalPos.x += Random.Range(-range,range);
					globalPos.y += Random.Range(-range,range);
					
					//爆発エフェクト
					GameObject g = (GameObject)Object.Instantiate( PusherManager.Instance().m_BombEffect, globalPos, uiObj.transform.rotation );
					EffectBase eb = g.GetComponent<EffectBase>();
					// Passes 256, the same flag value this class sets and clears with
					// PauseManager.SetPause.
					eb.SetPauseIgnore( 256 );
					m_BlastNum ++;
					m_BlastCountDown = BOMB_INTERVAL;
					// Each burst also instantiates a separate sound object.
					Object.Instantiate( PusherManager.Instance().m_BombSe );
				}
			}
		//爆発回数分終わったら次へ
		}else{
			_ChangeState( EBattleState.eSTATE_BATTLE_FIN_WIN_LOAD );
		}
	}
	
	//WinLoad
	private void _InitStateBattleFinWinLoad(){
		// Win and lose load the same e_winlose prefab; the init handler picks which title to show.
		m_BattleWinLoadReq = LoadAssetBundle.LoadAsync( "event/prefab/e_winlose" );
	}
	private void _ExitStateBattleFinWinLoad(){}
	private void _UpdateStateBattleFinWinLoad(){
		if( m_BattleWinLoadReq.isDone ){ _ChangeState( EBattleState.eSTATE_BATTLE_FIN_WIN ); }
	}
	private void _InitStateBattleFinWin(){
		SoundCommon.PlaySoundAsyncOnce( SE_VOICE_WIN, false );
		
        GameObject objForAnim = GameLoader.Instance().LoadObject( m_BattleWinLoadReq.gameObject, PusherManager.Instance().panelPopup );
        m_BattleWin = objForAnim.GetComponent<ObnerenAnimation>();
        m_BattleWinLoadReq = null;
		
		//WINにさしかえ（PauseUIの背景色変更）
		UISprite pauseTarget = m_BattleWin.transform.FindChild( "e_msg_back_a" ).FindChild( "e_msg_back" ).GetComponent<UISprite>();
		// The shared prefab holds both titles. The win path sets the win_back sprite and hides
		// e_youlose; the lose path does the reverse.
		pauseTarget.spriteName = "win_back";
		//ロストのタイトルを隠しておく
		(m_BattleWin.transform.FindChild("e_youlose")).gameObject.SetActive(false);
        
        int pauseType = PAUSE_TYPE;
        m_BattleWin.pauseType = pauseType;
				
		//倒したキャラは消す
		int finalDeadEnemyNo = DataManager.Instance().bossDataManager.finalDeadEnemyNo;
		// Hides only the defeated enemy's UI and model; other enemies are removed later by
		// ExitEnemyObject.
		BossManager.Instance().bossUIList[ finalDeadEnemyNo ].AnimationOut();
		BossManager.Instance().bossCharacterList[ finalDeadEnemyNo ].baseEnemyObject.SetActive(false);
		
		//セリフがあったら消す
		if( m_BossSerif != null ){
			m_BossSerif.SetActive(false);
		}
	}
	private void _ExitStateBattleFinWin(){
		//演出が終了したら削除（ickectアニメーションの関係上）
		Object.Destroy( m_BattleWin.gameObject );
		m_BattleWin = null;
		
		//敵の経験値取得はここ
		QuestManager questManager = DataManager.Instance().questManager;
		int finalDeadEnemyNo = DataManager.Instance().bossDataManager.finalDeadEnemyNo;
		BossData data = DataManager.Instance().bossDataManager.bossDataList[ finalDeadEnemyNo ];
		// Experience and stars come from the defeated enemy alone. This exit runs once per win,
		// whether it is reached via _ChangeState or via the direct _ExitState call in the update.
		questManager.AddExp( data.databaseBoss.exp );
		questManager.AddStar( data.databaseBoss.star );
		
		//バトルの少し前（ボス出現時）でゲージ最大にして動画を見終わる前に勝ってしまった時はここでポーズをセットする
		if( questManager.IsBossQuest() && m_Mode == EBattleMode.eMODE_MONSTER && PusherManager.Instance().uiPusherProgress.gaugeRate >= 1.0f ){
			PauseManager.SetPause( true, 256 );
		}
		
		//サインのエフェクトが出現してしまっているのでここで停止しておく
		PusherManager.Instance().Stop5ColorsSign ();
	}
	
	// u_win演出終了
	private void _UpdateStateBattleFinWin(){
        // Runs once the result animation reports it has stopped; until then the state just waits.
        if( m_BattleWin.IsStopOwn( true, true ) ){
			QuestManager questManager = DataManager.Instance().questManager;
			questManager.isBattle = false;
			questManager.isBattleWinLooseEvent = true;
			
            DataManager.Instance().playerData.ClearBattleAttackParamActiveMember();
			
			// Six slots: missing characters are skipped for the UI call, but their quest charge
			// values are still cleared.
			for(int i=0; i<6; i++ ){
				if(Player.Instance().character[i] != null)
				{
					Player.Instance().character[i].StopChargeAttackUI();
				}
				questManager.ClearChargeAttackValue(i);
				questManager.ClearAttackChargeNum(i);
			}
			
			if( m_Mode == EBattleMode.eMODE_MONSTER ){
				//戦闘中のモンスターパターンIDを１つ削除する。
				DataManager.Instance().questManager.SubMonsterPatternID(0);
				//戦闘で使用したスキルIDのリストをクリアする
				DataManager.Instance().playerData.useSkillList.Clear();
			}
			
			//ミッションゲージの量でかえる
			if( PusherManager.Instance().uiPusherProgress.gaugeRate < 1.0f || 
                questManager.GetMonsterPatternIDNum() > 0 ||
                ( questManager.IsBossQuest() && m_Mode == EBattleMode.eMODE_MONSTER ) ){
                // Any one condition leads back through the UI-out states: gauge below 1.0, monster
                // patterns left, or a monster fight inside a boss quest. For example, a full
                // gauge, no patterns and a boss fight take the else branch instead.
                _ChangeState( EBattleState.eSTATE_OUT_UI_OUT );
            }else{
				
				//ボス経由時の片づけをここで
				_ExitState();
				
				// _ExitState above already ran this state's exit and left NONE. Enemies are
				// removed here, flag 256 is cleared and 64 is set. isBattleWinLooseEvent stays
				// true, since only _ExitStateOutUIIn clears it.
				BossManager.Instance().ExitEnemyObject();
				PauseManager.SetPause(false, 256);
				PauseManager.SetPause(true, 64 );
            }
        }
	}
	
	//LoseBlast
	private void _InitStateBattleFinLoseBlast(){
		// Sets pause flag 256 as soon as the player loses.
		PauseManager.SetPause(true, 256 );
		
		m_BlastNum = 0;
		m_BlastCountDown = BOMB_INTERVAL;
	}
	private void _ExitStateBattleFinLoseBlast(){
	}
	/// <summary>
	/// Same cadence as the win blast, but bursts are centred on the character that died, with up to
	/// ±3 units of jitter.
	/// </summary>
	private void _UpdateStateBattleFinLoseBlast(){
		//爆発回数が上限に届かなければ、爆発カウント
		if( m_BlastNum < BOMB_MAX ){
			//発動インターバルが終わったら、次の爆発へ
			if( m_BlastCountDown > 0.0f ){
				m_BlastCountDown -= Time.deltaTime;//TimeController対象外エフェクトのため
				if( m_BlastCountDown <= 0.0f ){
					
					//死亡キャラの番号を取得
					int cardNumber = 1 ;
					// Finds the slot whose activeCardPosition equals finalDeadPlayer. The last
					// match wins, and no match leaves slot 1; a match at index 2 looks up
					// "pusher_pc3".
					for(int i = 0 ; i < 6 ; i++){
		                DeckData.EPositionType activeCardPosition = DataManager.Instance().playerData.activeCardPosition[i];
			            if( (int)activeCardPosition == DataManager.Instance().playerData.finalDeadPlayer){
							cardNumber = i+1 ;
						}
					}
					//死亡したキャラの座標を取得
					GameObject PcInfo = GameObject.Find("pusher_pc"+cardNumber).transform.FindChild("pc_a").gameObject ;
					GameObject PcCenterPos = PcInfo.transform.FindChild("pusher_pc").gameObject;
					//UIはpixctで動いているので、エフェクトのために座標を変換する
					Vector3 pos = PcCenterPos.transform.localPosition;
					Camera c = GameObject.Find("Camera2D").GetComponent<Camera>();
						// Same screen conversion as the win blast, but the character's own y is
						// kept.
						pos = pos / c.orthographicSize;//正規化
						pos.x += Screen.width/2f;
						pos.y += Screen.height/2f;
						pos.z = 31;
					Vector3 globalPos = Camera.main.ScreenToWorldPoint( pos );
					
					//爆発エフェクトの表示を少し変化させる
					float range = 3;
					globalPos.x += Random.Range(-range,range);
					globalPos.y += Random.Range(-range,range);
					
					//爆発エフェクト
					GameObject g = (GameObject)Object.Instantiate( PusherManager.Instance().m_BombEffect, globalPos, PcCenterPos.transform.rotation );
					EffectBase eb = g.GetComponent<EffectBase>();
					eb.SetPauseIgnore( 256 );
					m_BlastNum ++;
					m_BlastCountDown = BOMB_INTERVAL;
					Object.Instantiate( PusherManager.Instance().m_BombSe );
					
 				}
			}
		//爆発回数分終わったら次へ
		}else{
			_ChangeState( EBattleState.eSTATE_BATTLE_FIN_LOSE_LOAD );
		}
	}
	
	//LoseLoad
	private void _InitStateBattleFinLoseLoad(){
		// Reuses the win request field; the lose init consumes it the same way.
		m_BattleWinLoadReq = LoadAssetBundle.LoadAsync( "event/prefab/e_winlose" );
	}
	private void _ExitStateBattleFinLoseLoad(){}
	private void _UpdateStateBattleFinLoseLoad(){
		if( m_BattleWinLoadReq.isDone ){ _ChangeState( EBattleState.eSTATE_BATTLE_FIN_LOSE ); }
	}
	private void _InitStateBattleFinLose(){
		SoundCommon.PlaySoundAsyncOnce( SE_VOICE_LOSE, false );
		
        GameObject objForAnim = GameLoader.Instance().LoadObject( m_BattleWinLoadReq.gameObject, PusherManager.Instance().panelPopup );
        m_BattleWin = objForAnim.GetComponent<ObnerenAnimation>();
        m_BattleWinLoadReq = null;
		
		//LOSEにさしかえ（PauseUIの背景色変更）
		UISprite pauseTarget = m_BattleWin.transform.FindChild( "e_msg_back_a" ).FindChild( "e_msg_back" ).GetComponent<UISprite>();
		pauseTarget.spriteName = "lose_back";
		//ウィンのタイトルを隠しておく
		(m_BattleWin.transform.FindChild("e_youwin")).gameObject.SetActive(false);
		
        int pauseType = PAUSE_TYPE;
        m_BattleWin.pauseType = pauseType;
		
		
	}
	private void _ExitStateBattleFinLose(){}
    private void _UpdateStateBattleFinLose(){
        // Calls _ExitState first, so the machine ends at NONE and the OUT_UI states never run
        // after a loss. The battle flags and the 256/64 pause swap then match the direct-exit win
        // branch.
        if( m_BattleWin.IsStopOwn( true, true ) ){
			//演出が終わったら勝利時と同じ処理へ
			_ExitState();
			
			QuestManager questManager = DataManager.Instance().questManager;
			questManager.isBattle = false;
			questManager.isBattleWinLooseEvent = true;
			
			PauseManager.SetPause( false, 256);
			PauseManager.SetPause(true,64);
			
			//攻撃チャージを全部削除
			for(int i=0; i<6; i++){
				if(Player.Instance().character[i] != null)
				{
					Player.Instance().character[i].StopChargeAttackUI();
				}
				questManager.ClearChargeAttackValue(i);
				questManager.ClearAttackChargeNum(i);
			}
		}
    }
	
	//BattleFin
	private void _InitStateOutUIOut(){
		// Plays the background's out animation; the background is destroyed when this state exits.
		_PlayOutBattleBack();
	}
	private void _ExitStateOutUIOut(){
		// Runs after OUT_UI_OUT_TIME: removes the enemy objects, then destroys the background.
		BossManager.Instance().ExitEnemyObject();
		
		_DestoryBattleBack();
	}
	private void _UpdateStateOutUIOut(){
        if( m_Time >= OUT_UI_OUT_TIME ){ _ChangeState( EBattleState.eSTATE_OUT_UI_IN ); }
	}
	
	//OutUIIn
	private void _InitStateOutUIIn(){
        PusherManager.Instance().uiPusherProgress.AnimationIn();
        PusherManager.Instance().uiPusherMission.AnimationIn();
	}
	private void _ExitStateOutUIIn(){
		// Final reset for the normal return path. Both battle flags are cleared along with pause
		// flag 256.
		DataManager.Instance().questManager.isBattle = false;
		DataManager.Instance().questManager.isBattleWinLooseEvent = false;
		PauseManager.SetPause(false, 256);
		
	}
	private void _UpdateStateOutUIIn(){
        // Ends the machine at NONE after 1.0 s without entering another state.
        if( m_Time >= OUT_UI_IN_TIME ){ _ExitState(); }
	}
	
	// 戦闘背景
	private void _PlayInBattleBack()
	{
		// 背景なければ生成
		if (m_BattleBack == null)
		{
			// Created once under the "3d" object and reused across battles until
			// _DestoryBattleBack clears it; that object must exist.
			GameObject obj = GameObject.Find( "3d" );
			
			m_BattleBack = GameLoader.Instance().AssetLoadObject( BATTLE_BACK, obj.transform );
		}
		
		// インの再生
		m_BattleBack.SetActive( true );
		// Plays through the legacy Animation component, so the prefab must carry a clip of this
		// name.
		m_BattleBack.animation.Play("btl_back_black_in");
	}
	
	private void _PlayOutBattleBack()
	{
		// Does nothing if the background was never created in this battle.
		if (m_BattleBack == null)
		{
			return;
		}
		
		// アウトの再生
		m_BattleBack.animation.Play("btl_back_black_out");
	}
	
	private void _DestoryBattleBack()
	{
		// 削除
		Object.Destroy(m_BattleBack);
		// Cleared so the next _PlayInBattleBack builds a fresh background.
		m_BattleBack = null;
	}
#endregion

}
