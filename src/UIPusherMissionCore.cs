/*
 * Checks the current mission's goal for UIPusherMission. It reads the mission from
 * UIPusherMission.Instance() and fills the board text for a combo or a time-limit mission. During
 * eSTATE_UPDATE it compares the combo count or the coins dropped with param2 each frame and calls
 * Complete or Timeup. Remaining time lives in the quest manager's missionTime, so it survives
 * recreation of the board. It must be constructed after UIPusherMission has built its board.
 */
using UnityEngine;

/**
 * UI 쨌
 */
public class UIPusherMissionCore
{
	private const	string	MISSION_TITLE = "mission_title";// mission説明文字
	private const	string	TIME_LIMIT_TOP = "time_top";// 시간top説明文字
	private const	int		PAUSE_TYPE_ALL = 1022;// 갱신을 멈추는 포즈 타입

	private			GameObject				m_TimeTop				= null;// 時間上限コンテナ

	/**
	 * constructor
	 */
	public UIPusherMissionCore()
	{
		// 時間上限コンテナ
		GameObject missionBoard	= UIPusherMission.Instance().missionBoard;
		// The time container is looked up once here and reused by every time display update.
		m_TimeTop = missionBoard.transform.Find(TIME_LIMIT_TOP).gameObject;
	}

	/**
	 * destructor
	 */
	~UIPusherMissionCore()
	{
	}

	/**
	 * 갱신
	 */
	public void Update()
	{
		// mission
		_UpdateMission();
	}

	/**
	 * missionデータを一括設定してボード内にあるmissionに配置する
	 */
	public void SetupMission()
	{
		QuestMissionData data = UIPusherMission.Instance().currentMissionData;
		switch(data.databaseMission.missionType)
		{
		// mission種類がcombo
		case DatabaseQuestMission.EMissionType.eTYPE_COMBO:
			_InitMissionCombo();
			break;
		
		// mission種類が時間制限
		case DatabaseQuestMission.EMissionType.eTYPE_TIME_LIMIT:
			_InitMissionTimeLimit();
			break;
		}
	}

	/**
	 * missionデータを一括設定して미션をはじめる
	 */
	public void StartMission()
	{
		QuestMissionData data = UIPusherMission.Instance().currentMissionData;
		switch(data.databaseMission.missionType)
		{
		// mission種類がcombo
		case DatabaseQuestMission.EMissionType.eTYPE_COMBO:
			_StartMissionCombo();
			break;
		
		// mission種類が時間制限
		case DatabaseQuestMission.EMissionType.eTYPE_TIME_LIMIT:
			_StartMissionTimeLimit();
			break;
		}
	}

	/**
	 * missionの残り時間表示をセットする
	 */
	private void _SetMissionTimeUI( float time )
	{
		// Adding 0.05 before truncating rounds values just under a whole second up: 125.97 becomes
		// 126, giving minutes 2 and seconds 06, shown as num_2, num_0, num_6.
		int m	= (int)(time + 0.05f) / 60;
		int sec	= (int)(time + 0.05f) % 60;
		
		m_TimeTop.transform.Find("time3").GetComponent<UISprite>().spriteName = "num_" + m;
		m_TimeTop.transform.Find("time2").GetComponent<UISprite>().spriteName = "num_" + sec / 10;
		m_TimeTop.transform.Find("time1").GetComponent<UISprite>().spriteName = "num_" + sec % 10;
	}

	//-------------------------------------------------------------
	//
	//
	// missionの小さいprocessの処理を行う部分
	//
	//
	//-------------------------------------------------------------
	
	//--------------------
	// misssion共通
	//--------------------
	private void _InitMission()
	{
	}
	
	private void _ExitMission()
	{
	}
	
	private void _UpdateMission()
	{
		QuestMissionData data = UIPusherMission.Instance().currentMissionData;
		if(data == null) return;
		
		if ( PauseManager.IsPause( PAUSE_TYPE_ALL ) ){
			return;
		}

		switch(data.databaseMission.missionType)
		{
		// mission種類がcombo
		case DatabaseQuestMission.EMissionType.eTYPE_COMBO:
			_UpdateMissionCombo();
			break;
		
		// mission種類が時間制限
		case DatabaseQuestMission.EMissionType.eTYPE_TIME_LIMIT:
			_UpdateMissionTimeLimit();
			break;
		}
	}
	
	//--------------------
	// mission種類がcombo
	//--------------------

	private void _InitMissionCombo()
	{
		// コンテナを取得
		GameObject missionBoard	= UIPusherMission.Instance().missionBoard;
		
		// data情報を取得
		QuestMissionData data = UIPusherMission.Instance().currentMissionData;
		
		// mission説明文字表示
		GameObject missionTitle = missionBoard.transform.Find(MISSION_TITLE).gameObject;
		missionTitle.SetActive(true);
		string displayString =	TextData.GetTextByID(data.databaseMission.textId);// mission説明
		missionTitle.GetComponent<UILabel>().text = Utility.ConvertTagToString(displayString, data.databaseMission.param2.ToString());

		// 時間上限非表示
		m_TimeTop.SetActive(false);
	}
	
	private void _StartMissionCombo()
	{
	}

	private void _UpdateMissionCombo()
	{
		QuestManager	manager			= DataManager.Instance().questManager;// mission管理
		QuestMissionData data			= UIPusherMission.Instance().currentMissionData;// 現在のmission data
		
		// combo数が目指す値を超えた
		if(manager.comboNum >= data.databaseMission.param2)
		{
			// 만세
			UIPusherMission.Instance().Complete();
		}
	}

	//--------------------
	// mission種類が時間制限
	//--------------------
	private void _InitMissionTimeLimit()
	{
		// コンテナを取得
		GameObject missionBoard	= UIPusherMission.Instance().missionBoard;
		
		// data情報を取得
		QuestMissionData data = UIPusherMission.Instance().currentMissionData;
		
		// mission説明文字表示
		GameObject missionTitle = missionBoard.transform.Find(MISSION_TITLE).gameObject;
		missionTitle.SetActive(false);
		m_TimeTop.SetActive(true);
		string displayString =	Utility.ConvertTagToString(TextData.GetTextByID(data.databaseMission.textId),// mission説明
								data.databaseMission.param3.ToString());// 制限時間
		missionTitle = m_TimeTop.transform.Find("mission_title_time").gameObject;
		missionTitle.SetActive(true);
		missionTitle.GetComponent<UILabel>().text = Utility.ConvertTagToString(displayString, data.databaseMission.param2.ToString());// 獲得コイン数
		
		// 現在の残り時間にする
		{
			// Reads the stored time and writes it back unchanged, so the display resumes from the
			// saved value instead of param3.
			float time = DataManager.Instance().questManager.missionTime;
			_SetMissionTimeUI(time);
			DataManager.Instance().questManager.missionTime = time;
		}
	}
	
	private void _StartMissionTimeLimit()
	{
		QuestMissionData data			= UIPusherMission.Instance().currentMissionData;// 현재의 mission data
		
		float time = data.databaseMission.param3;
		DataManager.Instance().questManager.missionTime = time;
		_SetMissionTimeUI(time);
	}

	private void _UpdateMissionTimeLimit()
	{
		QuestManager manager	= DataManager.Instance().questManager;// mission管理
		
		// mission残り時間処理
		float time = manager.missionTime;
		// The countdown and the coin goal check run only while time is above 0.
		if(time > 0.0f)
		{
			// timeをmissionに設定
			manager.missionTime -= Time.deltaTime;
			// Clamped so the display never shows a negative time.
			if(manager.missionTime < 0.0f) manager.missionTime = 0.0f;// -になった場合は0に修正

			// currentの目指す値を取得
			QuestMissionData data = UIPusherMission.Instance().currentMissionData;
			
			// 目指す値を超えたら
			if(manager.missionDropCoin >= data.databaseMission.param2)
			{
				// 만세
				UIPusherMission.Instance().Complete();
			}
		}
		else
		{
			// missionの時間切れ
			UIPusherMission.Instance().Timeup();
			// Time-up fires on the first frame that starts with 0 left. With 0.01 left and a 0.016
			// s frame, the time clamps to 0 and shows 0:00, and Timeup is called on the next
			// frame.
			DataManager.Instance().questManager.missionTime = 0.0f;// ※マイナス表示をしない為に 0 を設定する
		}

		// 残り時間表示
		_SetMissionTimeUI(DataManager.Instance().questManager.missionTime);
	}
}
