/*
 * Drives the pusher mission board. It builds the board and its complete and time-up overlays, then
 * fills in the stars, the bonus text and the current mission's details. A per-frame state machine
 * keeps its state in the shared quest manager's missionState, next to missionResult, so a newly
 * created board resumes where the last one stopped. While the state is eSTATE_UPDATE,
 * UIPusherMissionCore checks the goal and calls Complete or Timeup. Those calls route through the
 * clear or time-up board states to a bonus payout and a wait state. In battle the board slides in
 * only when tapped, and only for a few seconds.
 */
using UnityEngine;


/**
 * UI 쨌
 */
public class UIPusherMission : MonoBehaviour
{
	/// <summary>
	/// Instance() finds the component by this name through GameObject.Find, so the holding object
	/// must carry it and be active.
	/// </summary>
	private const string				OBJECT_NAME						= "ui_pusher_mission";					// 이름

	/// <summary>
	/// Joined with MISSION_BOARD and the two overlay names to build the load paths used in Awake.
	/// </summary>
	private const string				PATH_PUSHER_PARTS				= "UI/prefab/parts/pusher/normal/";		// 파츠 경로
	/// <summary>
	/// Loaded asynchronously on entering eSTATE_CLEAR_BOARD_LOAD and instantiated under the effects
	/// panel on entering eSTATE_CLEAR_BOARD.
	/// </summary>
	private const string				PATH_MISSION_SUCCESS			= "event/prefab/e_mission_success";		// 미션 성공 연출 경로

	private const string				MISSION_BOARD					= "pusher_mission_window";				// 보드
	private const string				MISSION_COMPLETE_OBJ_NAME		= "pusher_mission_complete";			// 보드 완료 오브젝트
	private const string				MISSION_TIMEUP_OBJ_NAEM			= "pusher_mission_timeup";				// 보드 시간값
	private const string				ANIMATION_IN					= "mission_window_from_right";			// 인애니메이션
	private const string				ANIMATION_OUT					= "mission_window_to_right";			// 아웃애니메이션
	/// <summary>
	/// Star children are found by this prefix plus 1 through MISSION_LEVEL_MAX, so the third star
	/// is "mission_window_star3".
	/// </summary>
	private const string				MISSION_STAR_OBJ_NAME			= "mission_window_star";				// 별

	private const string				BONUS_TITLE						= "bonus_title";						// 보너스 타이틀

	/// <summary>
	/// Upper bound of both star loops and the length of MISSION_CLEAR_SE_NAME.
	/// </summary>
	public const int					MISSION_LEVEL_MAX				= 5;
	private const int					TEXT_ID_CROSS					= 190413;								// X
	/// <summary>
	/// The first bonus item's type value is added to this base, so a type value of 2 reads text id
	/// 271002.
	/// </summary>
	private const int					TEXT_ID_BONUS_START				= 271000;								// 보너스

	/// <summary>
	/// Assigned as pauseType to the board animation and to the clear effect animation.
	/// </summary>
	private const int					PAUSE_TYPE_MISSION				= 766;									// 미션 연출의 포즈 타입
	/// <summary>
	/// While this type is paused, Update skips the state and battle updates, and the core skips its
	/// goal check.
	/// </summary>
	private const int					PAUSE_TYPE_ALL					= 1022;									// 갱신을 멈추는 포즈 타입
	
	private const string				MISSION_COMPLETE_VOICE			= "sound_voice_complete";				// 완료음성
	private const string				SE_MISSION_STAMP				= "sound_se_loginbonus";				// 임무달성SE

	/// <summary>
	/// Indexed by mission level minus one, so levels 1 to 5 pick these entries in order.
	/// </summary>
	private static readonly string[] MISSION_CLEAR_SE_NAME				= new string[]{							// 미션클리어시스템
																						"sound_voice_combo_16",
																						"sound_voice_combo_17",
																						"sound_voice_combo_18",
																						"sound_voice_combo_19",
																						"sound_voice_combo_20"};
	
	// static変数
	static UIPusherMission				m_Instance						= null;									// 인스턴스

	// object
	private GameObject					m_MissionBoard					= null;									// 보드
	/// <summary>
	/// Child of the board, hidden when created and on every SetupMission, shown and played on a
	/// clear.
	/// </summary>
	private ObnerenAnimation				m_CompleteAnimation				= null;									// 완료
	/// <summary>
	/// Handled like the complete overlay, but used on time-up.
	/// </summary>
	private ObnerenAnimation				m_TimeupAnimation				= null;									// 시간값넘음

	/// <summary>
	/// Set on entering eSTATE_CLEAR_BOARD_LOAD. Its isDone gates the move to eSTATE_CLEAR_BOARD,
	/// and its gameObject is the prefab instantiated there.
	/// </summary>
	private LoadRequest					m_MissionSuccessLoadReq			= null;									// 보드 로드 리퀘스트
	/// <summary>
	/// Exists only during eSTATE_CLEAR_BOARD and is destroyed when that state exits.
	/// </summary>
	private ObnerenAnimation				m_MissionSuccessAnimation		= null;									// 보드 연출 애니메이션

	// param
	private QuestMissionData			m_CurrentMissionData			= null;									// 현재의 데이터
	
	/// <summary>
	/// Created in Start; stays null when Start returns early on the tutorial check.
	/// </summary>
	private UIPusherMissionCore			m_MissionCore					= null;									// 미션의 core

	/// <summary>
	/// Guards AnimationIn and AnimationOut so each clip plays only on a real change of visibility.
	/// </summary>
	private bool						m_IsBoardDisp					= false;								// 보드가 표시되어 있는가?
	/// <summary>
	/// True while a tap during battle has slid the board in.
	/// </summary>
	private bool						m_IsBattleDisp					= false;								// 배틀 표시
	/// <summary>
	/// Seconds left before the tapped board slides out again; 0 means no countdown is running.
	/// </summary>
	private float						m_BattleWindowTime				= 0.0f;

	//-------------------------------------------------------------
	// get
	//-------------------------------------------------------------

	public GameObject missionBoard
	{
		get
		{
			return m_MissionBoard;
		}
	}

	public QuestMissionData currentMissionData
	{
		get
		{
			return m_CurrentMissionData;
		}
	}

	public bool isBoardDisp
	{
		get
		{
			return m_IsBoardDisp;
		}
	}

	public bool isBattleDisp
	{
		get
		{
			return m_IsBattleDisp;
		}
	}

	//-------------------------------------------------------------
	// public
	//-------------------------------------------------------------

	public static UIPusherMission Instance()
	{
		// Caches the component on the first successful lookup and returns null while no such
		// object is found.
		if(m_Instance == null)
		{
			GameObject objMission = GameObject.Find(OBJECT_NAME);
			if(objMission != null)
			{
				m_Instance = objMission.GetComponent<UIPusherMission>();
			}
		}
		return m_Instance;
	}

	//-------------------------------------------------------------
	// unity
	//-------------------------------------------------------------

	private void Awake()
	{
		int pauseType = PAUSE_TYPE_MISSION;
						
		// 보드 생성
		{
			// The board goes under PusherManager's normal panel, and both overlays are parented to
			// the board, so hiding the board hides them too.
			m_MissionBoard = GameLoader.Instance().AssetLoadObject(PATH_PUSHER_PARTS + MISSION_BOARD, PusherManager.Instance().panelNormal);

			// 상태가 없다면 no_disp
			if(DataManager.Instance().questManager.missionState == QuestMissionData.EMissionState.eSTATE_NONE)
			{
				// With no mission state there is nothing to show, so the board starts hidden.
				m_MissionBoard.SetActive(false);
			}
			
			ObnerenAnimation anim = m_MissionBoard.GetComponent<ObnerenAnimation>();
			// Stopping the board's own animation keeps it still until AnimationIn or
			// _InitStateStart brings it up.
			anim.StopOwn();
			anim.pauseType = pauseType;
		}
		
		// 완료창
		{
			m_CompleteAnimation = GameLoader.Instance().AssetLoadObject(PATH_PUSHER_PARTS + MISSION_COMPLETE_OBJ_NAME, m_MissionBoard.transform).GetComponent<ObnerenAnimation>();
			m_CompleteAnimation.gameObject.SetActive(false);
		}
		
		// 시간창
		{
			m_TimeupAnimation = GameLoader.Instance().AssetLoadObject(PATH_PUSHER_PARTS + MISSION_TIMEUP_OBJ_NAEM, m_MissionBoard.transform).GetComponent<ObnerenAnimation>();
			m_TimeupAnimation.gameObject.SetActive(false);
		}
		
		// missionボード
		m_MissionSuccessLoadReq = null;
		m_MissionSuccessAnimation = null;
		
		// core
		m_MissionCore = null;

		// ボード表示フラグをリセット
		m_IsBoardDisp = false;

		// 画面外
		if(m_IsBoardDisp)
		{
		}

		// No tap-driven battle display is active at creation.
		m_IsBattleDisp = false;
		m_BattleWindowTime = 0.0f;
	}

	/// <summary>
	/// Creates the core before SetupMission, because SetupMission calls into it. It then re-enters
	/// the saved state through _ChangeState, which runs that state's exit and init handlers again;
	/// a saved eSTATE_CLEAR_BOARD_LOAD, for example, starts a fresh load.
	/// </summary>
	private void Start()
	{
		// tutorial状態なら非表示
		if(DataManager.Instance().tutorialManager != null)
		{
			// In tutorial states NONE or FINISH the board is hidden and no core is made; Update
			// returns early under the same test.
			if((DataManager.Instance().tutorialManager.state == TutorialManager.ETutorialState.eSTATE_NONE)
			|| (DataManager.Instance().tutorialManager.state == TutorialManager.ETutorialState.eSTATE_FINISH))
			{
				m_MissionBoard.SetActive(false);
				return;
			}
		}

		// mission管理
		m_MissionCore = new UIPusherMissionCore();

		// mission情報をセットする
		SetupMission();

		// 現在のmission状態からボードの表示を変化させる
		if(( DataManager.Instance().questManager.missionState !=  QuestMissionData.EMissionState.eSTATE_NONE ) &&
		   ( DataManager.Instance().questManager.missionState != QuestMissionData.EMissionState.eSTATE_CHANGE_WAIT ))
		{
			// Outside battle the board slides in. In battle it is only activated, and
			// _UpdateBattle handles taps after that.
			if(!DataManager.Instance().questManager.isBattle)
			{
				AnimationIn();
			}
			else
			{
				m_MissionBoard.SetActive(true);
			}

			// 前回のお知らせが完了表示だったら
			if(DataManager.Instance().questManager.missionResult == QuestMissionData.EMissionResult.eMISSION_RESULT_CLEAR)
			{
				// Restores the overlay from the last result, so a board recreated after a clear
				// shows the complete overlay again.
				_PlayCompleteAnimation();
			}
			else if(DataManager.Instance().questManager.missionResult == QuestMissionData.EMissionResult.eMISSION_RESULT_TIME_UP)
			{
				_PlayTimeupAnimation();
			}
		}

		// 現在のmission状態をセットする
		_ChangeState(DataManager.Instance().questManager.missionState);
	}

	/// <summary>
	/// Each frame, once past the tutorial, null-manager and pause checks, it advances the state
	/// machine first and then the battle tap display.
	/// </summary>
	private void Update()
	{
		// tutorial状態なら抜ける
		if(DataManager.Instance().tutorialManager != null)
		{
			if((DataManager.Instance().tutorialManager.state == TutorialManager.ETutorialState.eSTATE_NONE)
			|| (DataManager.Instance().tutorialManager.state == TutorialManager.ETutorialState.eSTATE_FINISH))
			{
				return;
			}
		}

		if(DataManager.Instance().questManager == null) return;
		
		if ( PauseManager.IsPause( PAUSE_TYPE_ALL ) ){
			return;
		}

		_UpdateState();

		_UpdateBattle();
	}

	//-------------------------------------------------------------
	// UI
	//-------------------------------------------------------------
	public void SetActive(bool active)
	{
		// Shows or hides the board without animation and without changing m_IsBoardDisp.
		m_MissionBoard.SetActive(active);
	}

	// 表示アニメーション
	public void AnimationIn()
	{
		// Does nothing if the board already counts as shown, so repeated calls don't restart the
		// slide-in.
		if(!m_IsBoardDisp)
		{
			// 表示
			m_MissionBoard.SetActive(true);

			// アニメーション
			{
				ObnerenAnimation anim = m_MissionBoard.GetComponent<ObnerenAnimation>();
				// Clears the stop type so the board's own animation can run after the StopOwn in
				// Awake or _InitStateStart.
				anim.SetStopType(ObnerenAnimation.EStopType.eTYPE_NONE);// アニメーションが止まるのを解除
				anim.PlayOwn();
			}
			m_MissionBoard.animation.enabled = true;
			m_MissionBoard.animation.Play(ANIMATION_IN);

			m_IsBoardDisp = true;
		}
	}

	// 非表示アニメーション
	public void AnimationOut()
	{
		if(m_IsBoardDisp)
		{
			// アニメーション
			m_MissionBoard.animation.enabled = true;
			// Rewinding to 0 restarts the slide-out from its first frame even if it has played
			// before.
			m_MissionBoard.animation[ANIMATION_OUT].time = 0.0f;
			m_MissionBoard.animation.Play(ANIMATION_OUT);

			m_IsBoardDisp = false;
		}
	}

	private void _PlayCompleteAnimation()
	{
		// Both overlay players skip silently when the overlay was not created.
		if(m_CompleteAnimation != null)
		{
			m_CompleteAnimation.gameObject.SetActive(true);
			m_CompleteAnimation.SetStopType(ObnerenAnimation.EStopType.eTYPE_NONE);
			m_CompleteAnimation.PlayOwn();
		}
	}

	private void _PlayTimeupAnimation()
	{
		if(m_TimeupAnimation != null)
		{
			m_TimeupAnimation.gameObject.SetActive(true);
			m_TimeupAnimation.SetStopType(ObnerenAnimation.EStopType.eTYPE_NONE);
			m_TimeupAnimation.PlayOwn();
		}
	}

	//-------------------------------------------------------------
	// mission
	//-------------------------------------------------------------
	// misssion達成
	public void Complete()
	{
		// Stored in the quest manager so Start can show the complete overlay again on a recreated
		// board.
		DataManager.Instance().questManager.missionResult = QuestMissionData.EMissionResult.eMISSION_RESULT_CLEAR;

		// 再生
		SoundCommon.PlaySoundAsyncOnce(MISSION_COMPLETE_VOICE, false);

		// In battle the board may be off screen, so it slides in first through
		// eSTATE_CLEAR_BOARD_IN; otherwise loading starts at once.
		if(DataManager.Instance().questManager.isBattle)
		{
			_ChangeState(QuestMissionData.EMissionState.eSTATE_CLEAR_BOARD_IN);
		}
		else
		{
			_ChangeState(QuestMissionData.EMissionState.eSTATE_CLEAR_BOARD_LOAD);
		}
	}

	// misssion時間切れ
	public void Timeup( )
	{
		DataManager.Instance().questManager.missionResult = QuestMissionData.EMissionResult.eMISSION_RESULT_TIME_UP;

		// Mirrors Complete: in battle a slide-in step comes before the time-up overlay.
		if(DataManager.Instance().questManager.isBattle)
		{
			_ChangeState(QuestMissionData.EMissionState.eSTATE_TIME_UP_BOARD_IN);
		}
		else
		{
			_ChangeState(QuestMissionData.EMissionState.eSTATE_TIME_UP_BOARD);
		}
	}

	/// <summary>
	/// Needs m_MissionCore set, which Start does before its own call.
	/// </summary>
	public void SetupMission()
	{
		QuestManager	manager	        = DataManager.Instance().questManager;// mission管理
		
		// 現在のmission情報を取得
		for(int i = 0; i < manager.questData.missionData.Count; i++)
		{
			// Takes the first entry whose database id equals currentMissionId.
			if(manager.questData.missionData[i].databaseMission.id == manager.currentMissionId)
			{
				m_CurrentMissionData = manager.questData.missionData[i];
				break;
			}
		}

		// For level 3, stars 1 to 3 are turned on and stars 4 and 5 off.
		int missionLevel = m_CurrentMissionData.databaseMission.missionLevel;
		for(int i = 0; i < MISSION_LEVEL_MAX; i++)
		{
			GameObject objStar = m_MissionBoard.transform.Find( MISSION_STAR_OBJ_NAME + (i+1).ToString() ).gameObject;
			if( i < missionLevel )
			{
				objStar.SetActive( true );
			}
			else
			{
				objStar.SetActive( false );
			}
		}
		
		// 各アニメーションを非表示
		m_CompleteAnimation.gameObject.SetActive(false);
		// Clears any overlay left from an earlier result.
		m_TimeupAnimation.gameObject.SetActive(false);
		
		// bonus表示
		string bonusString =	TextData.GetTextByID( TEXT_ID_BONUS_START + (int)m_CurrentMissionData.databaseBonus[0].itemType)+
								TextData.GetTextByID(TEXT_ID_CROSS)+
								m_CurrentMissionData.databaseBonus[0].itemNum.ToString();
		// The board shows only the first bonus entry, while _InitStateBonus pays out every entry.
		m_MissionBoard.transform.Find( BONUS_TITLE ).GetComponent<UILabel>().text = bonusString;

		// core setup
		m_MissionCore.SetupMission();
	}
	
	//-------------------------------------------------------------
	// mission state
	//-------------------------------------------------------------
	private void _ChangeState( QuestMissionData.EMissionState state )
	{
		// Runs the old state's exit handler, stores the new state, then runs its init handler. If
		// an init handler calls _ChangeState itself, that nested change completes inside it.
		_ExitState();
		DataManager.Instance().questManager.missionState = state;
		_InitState();
	}

	private void _InitState()
	{
		// A state without a case here runs no init code.
		switch( DataManager.Instance().questManager.missionState )
		{	
		case QuestMissionData.EMissionState.eSTATE_CHANGE_MISSION_IN:	_InitStateMissionChangeIn( );	break;
		case QuestMissionData.EMissionState.eSTATE_START:				_InitStateStart();				break;
		case QuestMissionData.EMissionState.eSTATE_UPDATE:				_InitStateUpdate();				break;
		case QuestMissionData.EMissionState.eSTATE_CLEAR_BOARD_IN:		_InitStateClearBoardIn();		break;
		case QuestMissionData.EMissionState.eSTATE_CLEAR_BOARD_LOAD:	_InitStateClearBoardLoad();		break;
		case QuestMissionData.EMissionState.eSTATE_CLEAR_BOARD:			_InitStateClearBoard();			break;
		case QuestMissionData.EMissionState.eSTATE_CLEAR_BOARD_OUT:		_InitStateClearBoardOut();		break;
		case QuestMissionData.EMissionState.eSTATE_TIME_UP_BOARD_IN:	_InitStateTimeupBoardIn();		break;
		case QuestMissionData.EMissionState.eSTATE_TIME_UP_BOARD:		_InitStateTimeupBoard();		break;
		case QuestMissionData.EMissionState.eSTATE_TIME_UP_BOARD_OUT:	_InitStateTimeupBoardOut();		break;
		case QuestMissionData.EMissionState.eSTATE_BONUS_WAIT:			_InitStateBonusWait();			break;
		case QuestMissionData.EMissionState.eSTATE_BONUS:				_InitStateBonus();				break;
		case QuestMissionData.EMissionState.eSTATE_CHANGE_WAIT:			_InitStateMissionChangeWait();	break;
		}
	}

	private void _ExitState()
	{
		switch( DataManager.Instance().questManager.missionState )
		{	
		case QuestMissionData.EMissionState.eSTATE_CHANGE_MISSION_IN:	_ExitStateMissionChangeIn( );	break;
		case QuestMissionData.EMissionState.eSTATE_START:				_ExitStateStart();				break;
		case QuestMissionData.EMissionState.eSTATE_UPDATE:				_ExitStateUpdate();				break;
		case QuestMissionData.EMissionState.eSTATE_CLEAR_BOARD_IN:		_ExitStateClearBoardIn();		break;
		case QuestMissionData.EMissionState.eSTATE_CLEAR_BOARD_LOAD:	_ExitStateClearBoardLoad();		break;
		case QuestMissionData.EMissionState.eSTATE_CLEAR_BOARD:			_ExitStateClearBoard();			break;
		case QuestMissionData.EMissionState.eSTATE_CLEAR_BOARD_OUT:		_ExitStateClearBoardOut();		break;
		case QuestMissionData.EMissionState.eSTATE_TIME_UP_BOARD_IN:	_ExitStateTimeupBoardIn();		break;
		case QuestMissionData.EMissionState.eSTATE_TIME_UP_BOARD:		_ExitStateTimeupBoard();		break;
		case QuestMissionData.EMissionState.eSTATE_TIME_UP_BOARD_OUT:	_ExitStateTimeupBoardOut();		break;
		case QuestMissionData.EMissionState.eSTATE_BONUS_WAIT:			_ExitStateBonusWait();			break;
		case QuestMissionData.EMissionState.eSTATE_BONUS:				_ExitStateBonus();				break;
		case QuestMissionData.EMissionState.eSTATE_CHANGE_WAIT:			_ExitStateMissionChangeWait();	break;
		}
		// Clears the state between exit and init; _ChangeState overwrites it right away.
		DataManager.Instance().questManager.missionState = QuestMissionData.EMissionState.eSTATE_NONE;
	}
	
	private void _UpdateState()
	{
		// Called once per frame; only eSTATE_UPDATE lets the mission core check the goal.
		switch( DataManager.Instance().questManager.missionState )
		{
		case QuestMissionData.EMissionState.eSTATE_CHANGE_MISSION_IN:	_UpdateStateMissionChangeIn( );	break;
		case QuestMissionData.EMissionState.eSTATE_START:				_UpdateStateStart();			break;
		case QuestMissionData.EMissionState.eSTATE_UPDATE:				_UpdateStateUpdate();			break;
		case QuestMissionData.EMissionState.eSTATE_CLEAR_BOARD_IN:		_UpdateStateClearBoardIn();		break;
		case QuestMissionData.EMissionState.eSTATE_CLEAR_BOARD_LOAD:	_UpdateStateClearBoardLoad();	break;
		case QuestMissionData.EMissionState.eSTATE_CLEAR_BOARD:			_UpdateStateClearBoard();		break;
		case QuestMissionData.EMissionState.eSTATE_CLEAR_BOARD_OUT:		_UpdateStateClearBoardOut();	break;
		case QuestMissionData.EMissionState.eSTATE_TIME_UP_BOARD_IN:	_UpdateStateTimeupBoardIn();	break;
		case QuestMissionData.EMissionState.eSTATE_TIME_UP_BOARD:		_UpdateStateTimeupBoard();		break;
		case QuestMissionData.EMissionState.eSTATE_TIME_UP_BOARD_OUT:	_UpdateStateTimeupBoardOut();	break;
		case QuestMissionData.EMissionState.eSTATE_BONUS_WAIT:			_UpdateStateBonusWait();		break;
		case QuestMissionData.EMissionState.eSTATE_BONUS:				_UpdateStateBonus();			break;
		case QuestMissionData.EMissionState.eSTATE_CHANGE_WAIT:			_UpdateStateMissionChangeWait();break;
		}
	}

	//-------------------------------------------------------------
	// 미션갱신
	//-------------------------------------------------------------
	private void _UpdateBattle()
	{
		QuestManager	manager = DataManager.Instance().questManager;
		if(manager.isBattle)
		{
			// 화면에 표시되어 있지 않은경우
			if(!m_IsBattleDisp)
			{
				// 탭 했는지 체크
				CommonButton button = m_MissionBoard.GetComponent<CommonButton>();
				// The tap flag is reset once used, so one tap opens the board only once.
				if(button.isTap == true)
				{
					button.ResetTap();

					 //미션보드 화면 밖에서 표시까지 이어진다
					AnimationIn();

					m_IsBattleDisp = true;
					// A tap shows the board for 3 seconds, about 180 frames at 60 frames per
					// second, before it slides out.
					m_BattleWindowTime = 3.0f;
				}
			}

			// 화면 표시 시간
			if (m_BattleWindowTime > 0.0f)
			{
				m_BattleWindowTime -= Time.deltaTime;
				if (m_BattleWindowTime <= 0.0f)
				{
					// 미션보드 화면 밖에 표시
					AnimationOut();

					m_IsBattleDisp = false;
					m_BattleWindowTime = 0.0f;
				}
			}
		}
		else
		{
			// Leaving battle drops any running countdown without playing the slide-out.
			m_IsBattleDisp = false;
			m_BattleWindowTime = 0.0f;
		}
	}

//-------------------------------------------------------------
//
//
// misssion변환
//
//
//-------------------------------------------------------------

	private void _InitStateMissionChangeIn()
	{
		// 表示を変更
		SetupMission();
		
		// 表示アニメーション
		AnimationIn();
		
		// 各アニメーションを非表示
		m_CompleteAnimation.gameObject.SetActive(false);
		// Hides the overlays from the previous result before the core starts the new mission,
		// which restarts the timer of a time-limit mission.
		m_TimeupAnimation.gameObject.SetActive(false);
		
		// core
		m_MissionCore.StartMission();
	}
	private void _ExitStateMissionChangeIn()
	{
	}
	private void _UpdateStateMissionChangeIn()
	{
		// Pass-through that moves to eSTATE_START on the next update.
		_ChangeState(QuestMissionData.EMissionState.eSTATE_START);
	}

	/// <summary>
	/// If the board is inactive, it is activated with its own animation stopped so it appears
	/// without the slide-in.
	/// </summary>
	private void _InitStateStart()
	{
		// ボードオブジェクトを表示(アニメーションを即実行)
		if(!m_MissionBoard.activeInHierarchy)
		{
			m_MissionBoard.SetActive(true);

			ObnerenAnimation anim = m_MissionBoard.GetComponent<ObnerenAnimation>();
			anim.StopOwn();
		}
	}
	private void _ExitStateStart()
	{
	}
	private void _UpdateStateStart()
	{
		// Pass-through to eSTATE_UPDATE, so a mission change reaches UPDATE two frames after it
		// starts.
		_ChangeState(QuestMissionData.EMissionState.eSTATE_UPDATE);
	}

	private void _InitStateUpdate()
	{
	}
	private void _ExitStateUpdate()
	{
	}
	private void _UpdateStateUpdate()
	{
		// Once the core calls Complete or Timeup, the state leaves eSTATE_UPDATE and the goal
		// check stops.
		m_MissionCore.Update();
	}

	//-------------------------------------------------------------
	// mission状態(misssion clear)
	//-------------------------------------------------------------
	private void _InitStateClearBoardIn()
	{
		// 表示アニメーション
		AnimationIn();
	}
	private void _ExitStateClearBoardIn()
	{
	}
	private void _UpdateStateClearBoardIn()
	{
		ObnerenAnimation anim = m_MissionBoard.GetComponent<ObnerenAnimation>();
		// Waits for the board's own slide-in to stop before loading the effect.
		if(anim.IsStopOwn())
		{
			_ChangeState(QuestMissionData.EMissionState.eSTATE_CLEAR_BOARD_LOAD);
		}
	}

	private void _InitStateClearBoardLoad()
	{
		// 演出のロード
		m_MissionSuccessLoadReq = LoadAssetBundle.LoadAsync( PATH_MISSION_SUCCESS );
	}
	private void _ExitStateClearBoardLoad()
	{
	}
	private void _UpdateStateClearBoardLoad()
	{
		// Polled each frame; the state holds until the asset load finishes.
		if(m_MissionSuccessLoadReq.isDone)
		{
			_ChangeState(QuestMissionData.EMissionState.eSTATE_CLEAR_BOARD);
		}
	}
	
	/// <summary>
	/// Shows the complete overlay, builds the effect and fills its title and stars. It then plays
	/// the clear voice chosen by level, so level 4 plays the fourth entry of MISSION_CLEAR_SE_NAME.
	/// </summary>
	private void _InitStateClearBoard()
	{
		_PlayCompleteAnimation();

		// 보드 연출を作成
		Transform parent = PusherManager.Instance().panelVfx;
		m_MissionSuccessAnimation = GameLoader.Instance().LoadObject( m_MissionSuccessLoadReq.gameObject, parent).GetComponent<ObnerenAnimation>();
		m_MissionSuccessAnimation.SetStopType(ObnerenAnimation.EStopType.eTYPE_NONE);
		int pauseType = PAUSE_TYPE_MISSION;
		m_MissionSuccessAnimation.pauseType = pauseType;

		GameObject objWindowTop = m_MissionSuccessAnimation.transform.FindChild("window_top").gameObject;
		if(objWindowTop != null)
		{
			string missionTitle = string.Empty;
			// Only the combo and time-limit types fill a title; any other type leaves it empty.
			switch(currentMissionData.databaseMission.missionType)
			{
			// mission種類がcombo
			case DatabaseQuestMission.EMissionType.eTYPE_COMBO:
				missionTitle = TextData.GetTextByID(currentMissionData.databaseMission.textId);// mission説明文字
				missionTitle = Utility.ConvertTagToString(missionTitle, currentMissionData.databaseMission.param2.ToString());
				break;
				
			// mission種類が時間制限
			case DatabaseQuestMission.EMissionType.eTYPE_TIME_LIMIT:
				missionTitle = TextData.GetTextByID(currentMissionData.databaseMission.textId);// mission説明文字
				// Tags are replaced with the time limit (param3) first and the coin amount
				// (param2) second, the same order the core uses for the board.
				missionTitle = Utility.ConvertTagToString(missionTitle, currentMissionData.databaseMission.param3.ToString());// 制限時間
				missionTitle = Utility.ConvertTagToString(missionTitle, currentMissionData.databaseMission.param2.ToString());// 獲得金額
				break;
			}
				
			// titleを表示
			objWindowTop.transform.FindChild("title").GetComponent<UILabel>().text = missionTitle;

			// 별표시
			GameObject objStars = objWindowTop.transform.FindChild("stars").gameObject;
			for(int i = 0; i < MISSION_LEVEL_MAX; i++)
			{
				// i > level-1 is the same as i >= level, so level 2 shows only the first two
				// stars.
				if(i > currentMissionData.databaseMission.missionLevel-1)// -1は数を合わせる為
				{
					objStars.transform.GetChild(i).gameObject.SetActive(false);
				}
				else
				{
					objStars.transform.GetChild(i).gameObject.SetActive(true);
				}
			}
		}

		// 미션클리어의 目指す数値によって再生する音を変えて再生する
		SoundCommon.PlaySoundAsyncOnce(MISSION_CLEAR_SE_NAME[m_CurrentMissionData.databaseMission.missionLevel-1], false);
	}
	private void _ExitStateClearBoard()
	{
		// リクエストの初期化
		m_MissionSuccessLoadReq = null;

		// 演出の破棄
		if(m_MissionSuccessAnimation != null)
		{
			// Destroying the effect on exit means the effect object lives only while this state is
			// current.
			GameObject.Destroy(m_MissionSuccessAnimation.gameObject);
			m_MissionSuccessAnimation = null;
		}
	}
	private void _UpdateStateClearBoard()
	{
		// 演出が終わったら
		if(m_MissionSuccessAnimation.IsStopOwn())
		{
			// After the effect stops, in battle the board slides out before the bonus is paid;
			// outside battle the bonus is paid at once.
			if(DataManager.Instance().questManager.isBattle)
			{
				_ChangeState(QuestMissionData.EMissionState.eSTATE_CLEAR_BOARD_OUT);
			}
			else
			{
				_ChangeState(QuestMissionData.EMissionState.eSTATE_BONUS);
			}
		}
	}

	private void _InitStateClearBoardOut()
	{
		// 非表示アニメーション
		AnimationOut();
	}
	private void _ExitStateClearBoardOut()
	{
	}
	private void _UpdateStateClearBoardOut()
	{
		// AnimationOut was started on entry, and the bonus follows on the next frame without
		// waiting for the slide-out to end.
		_ChangeState(QuestMissionData.EMissionState.eSTATE_BONUS);
	}

//-------------------------------------------------------------
//
//
// misssion状態(시간切れ)
//
//
//-------------------------------------------------------------
	private void _InitStateTimeupBoardIn()
	{
		// 표시アニメーション
		AnimationIn();
	}
	private void _ExitStateTimeupBoardIn()
	{
	}
	private void _UpdateStateTimeupBoardIn()
	{
		ObnerenAnimation anim = m_MissionBoard.GetComponent<ObnerenAnimation>();
		// Waits for the board's slide-in to stop before playing the time-up overlay.
		if(anim.IsStopOwn())
		{
			_ChangeState(QuestMissionData.EMissionState.eSTATE_TIME_UP_BOARD);
		}
	}

	private void _InitStateTimeupBoard()
	{
		_PlayTimeupAnimation();
	}
	private void _ExitStateTimeupBoard()
	{
	}
	private void _UpdateStateTimeupBoard()
	{
		// 演出が終わったら
		if(m_TimeupAnimation.IsStopOwn())
		{
			// In battle the board slides out before the wait state; outside battle it goes
			// straight to waiting.
			if(DataManager.Instance().questManager.isBattle)
			{
				_ChangeState(QuestMissionData.EMissionState.eSTATE_TIME_UP_BOARD_OUT);
			}
			else
			{
				_ChangeState(QuestMissionData.EMissionState.eSTATE_CHANGE_WAIT);
			}
		}
	}

	private void _InitStateTimeupBoardOut()
	{
		// 非表示アニメーション
		AnimationOut();
	}
	private void _ExitStateTimeupBoardOut()
	{
	}
	private void _UpdateStateTimeupBoardOut()
	{
		_ChangeState(QuestMissionData.EMissionState.eSTATE_CHANGE_WAIT);
	}

	//-------------------------------------------------------------
	// mission状態(bonus)
	//-------------------------------------------------------------
	private void _InitStateBonusWait()
	{
	}
	private void _ExitStateBonusWait()
	{
	}
	private void _UpdateStateBonusWait()
	{
	}

	private void _InitStateBonus()
	{
		// Pays out every bonus entry once, on entering eSTATE_BONUS.
		for( int i=0; i<m_CurrentMissionData.databaseBonus.Count; ++i ){
			DatabaseQuestMissionBonus bonus = m_CurrentMissionData.databaseBonus[i];

			switch ( bonus.itemType ){
			case DropObjectData.EDropType.eDROP_TYPE_COIN:
				// Coins are added straight to the player's bonus coins. Any other type is dropped
				// once per unit, so an itemNum of 3 makes three Drop calls.
				DataManager.Instance().playerData.AddBonusCoin(bonus.itemNum);
				break;
			default:
				for(int num=0 ; num<bonus.itemNum ; num++){
					DropBoxObject.Instance().Drop(bonus.itemType);// drop
				}
				break;
			}
		}
	}
	private void _ExitStateBonus()
	{
	}
	private void _UpdateStateBonus()
	{
		// The payout happened on entry; the next frame moves to the change-wait state.
		_ChangeState(QuestMissionData.EMissionState.eSTATE_CHANGE_WAIT);
	}

	private void _InitStateMissionChangeWait()
	{
	}
	private void _ExitStateMissionChangeWait()
	{
	}
	/// <summary>
	/// Both wait states have empty handlers, so the machine holds there until missionState is set
	/// by another path.
	/// </summary>
	private void _UpdateStateMissionChangeWait()
	{
	}

}
