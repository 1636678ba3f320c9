/*
 * Holds one quest's area, stage, drop table and mission list, and sorts area IDs into fixed
 * numeric bands. SetQuestDrop must run after databaseStage is set and before either drop picker,
 * because both pickers walk the drop array, which starts out null. Both pickers use weighted
 * random selection: they sum the odds, draw a number below that sum, then walk the running totals.
 * CreateMissionData reloads every mission and attaches the bonus rows that share its bonusId.
 */
using System.Collections.Generic;

public class QuestData {
	//-- Const --//
	private const int NORMAL_AREA_START_ID = 1;
	private const int NORMAL_AREA_END_ID = 999;
	private const int DAY_AREA_START_ID = 100001;
	private const int DAY_AREA_END_ID = 199999;
	private const int EVENT_AREA_START_ID = 200001;
	private const int EVENT_AREA_END_ID = 299999;
	/// <summary>
	/// The bands leave gaps: 1000 to 100000 and 200000 fall in none of them, so every check returns
	/// false for those IDs.
	/// </summary>
	private const int GUERRILLA_AREA_START_ID = 300000;
	private const int GUERRILLA_AREA_END_ID = 999999;
	public const int RED_DROP_HURDLE = 500;													// レッドドロップのハードル(10%)

	//-- Member --//
	private DatabaseArea m_DatabaseArea;
	private DatabaseStage m_DatabaseStage;
	private DatabaseQuestDrop[] m_DatabaseQuestDrop;
	private List<QuestMissionData> m_MissionData;

	//-- Property --//
	public DatabaseArea databaseArea { get { return m_DatabaseArea; } set { m_DatabaseArea = value; } }
	public DatabaseStage databaseStage { get { return m_DatabaseStage; } set { m_DatabaseStage = value; } }
	public DatabaseQuestDrop[] databaseQuestDrop { get { return m_DatabaseQuestDrop; } }
	public List<QuestMissionData> missionData { get { return m_MissionData; } }

	//-- Public Method --//
	// QuestData
	public QuestData() {
		m_DatabaseArea = new DatabaseArea();
		m_DatabaseStage = new DatabaseStage();
		m_DatabaseQuestDrop = null;
		m_MissionData = new List<QuestMissionData>();
	}

	// 通常エリア？
	public static bool IsNormalQuestArea(int areaId) {
		bool bResult = false;
		if ((areaId >= NORMAL_AREA_START_ID) && (areaId <= NORMAL_AREA_END_ID)) {
			bResult = true;
		}
		return bResult;
	}

	// (デイリー)上級エリア？
	public static bool IsDayQuestArea(int areaId) {
		bool bResult = false;
		if ((areaId >= DAY_AREA_START_ID) && (areaId <= DAY_AREA_END_ID)) {
			bResult = true;
		}
		return bResult;
	}

	// ゲリラエリア？
	public static bool IsGuerrillaQuestArea(int areaId) {
		bool bResult = false;
		if ((areaId >= GUERRILLA_AREA_START_ID) && (areaId <= GUERRILLA_AREA_END_ID)) {
			bResult = true;
		}
		return bResult;
	}

	// イベントエリア？
	public static bool IsEventQuestArea(int areaId) {
		bool bResult = false;
		if ((areaId >= EVENT_AREA_START_ID) && (areaId <= EVENT_AREA_END_ID)) {
			bResult = true;
		}
		return bResult;
	}

	// クエストのエリアIDからイベントIDを抽出
	public static int GetEventIdByAreaId(int areaId) {
		// Integer division drops the last three digits, e.g. 200123 gives 200; a normal area such
		// as 5 gives 0.
		int eventId = areaId / 1000;
		return eventId;
	}


	// デストラクタ
	~QuestData() {
		m_DatabaseArea = null;
		m_DatabaseStage = null;
		m_DatabaseQuestDrop = null;
		m_MissionData = null;
	}

	// クエストドロップ情報を設定
	public void SetQuestDrop() {
		// The stage ID is zero-padded to seven digits, e.g. 42 becomes "0000042", so the path is
		// quest_drop0000042.
		m_DatabaseQuestDrop = DatabaseQuestDrop.Load("database/quest_drop/quest_drop"+m_DatabaseStage.stageId.ToString("D7"));
	}

	// クエストドロップ情報を取得
	public DatabaseQuestDrop GetQuestDropData( int id=-1 ) {
		DatabaseQuestDrop listElement = null;

		// With -1 a weighted random entry is drawn; otherwise the first entry with that id is
		// returned, or null if none matches.
		if( id==-1 ) {
			// 確率の合計を計算
			int totalOdds = 0;
			for (int i = 0; i < m_DatabaseQuestDrop.Length; i++) {
				totalOdds += m_DatabaseQuestDrop[i].odds;
			}

			// 確率計算
			int hit = UnityEngine.Random.Range(0, totalOdds);
			totalOdds = 0;

			for (int i = 0; i < m_DatabaseQuestDrop.Length; i++) {
				totalOdds += m_DatabaseQuestDrop[i].odds;
				if (hit < totalOdds) {
					listElement = m_DatabaseQuestDrop[i];
					break;
				}
			}
		} else {
			// idが一致する項目を探す
			for (int i = 0; i < m_DatabaseQuestDrop.Length; i++) {
				if( m_DatabaseQuestDrop[i].id==id ) {
					listElement = m_DatabaseQuestDrop[i];
					break;
				}
			}
		}

		return listElement;
	}

	// モンスターのクエストドロップの中から1つを取得
	public int GetQuestDropMonsterNo() {
		int monstNo = 0;

		// 確率の合計を計算
		int totalOdds = 0;
		for (int i = 0; i < m_DatabaseQuestDrop.Length; i++) {
			if( m_DatabaseQuestDrop[i].type==DatabaseQuestDrop.EItemType.eITEM_MONSTER ) {
				totalOdds += m_DatabaseQuestDrop[i].odds;
			}
		}

		// 確率計算
		int hit = UnityEngine.Random.Range(0, totalOdds);
		totalOdds = 0;

		for (int i = 0; i < m_DatabaseQuestDrop.Length; i++) {
			if (m_DatabaseQuestDrop[i].type == DatabaseQuestDrop.EItemType.eITEM_MONSTER) {
				totalOdds += m_DatabaseQuestDrop[i].odds;
				if (hit < totalOdds) {
					monstNo = m_DatabaseQuestDrop[i].id;
					break;
				}
			}
		}

		return monstNo;
	}

	// クエストミッション情報を生成
	public void CreateMissionData() {
		DatabaseQuestMission[] databaseMissions = DatabaseQuestMission.Load("database/quest_mission");
		DatabaseQuestMissionBonus[] databaseBonus = DatabaseQuestMissionBonus.Load("database/quest_mission_bonus");

		// Clearing first keeps repeated calls from duplicating missions.
		m_MissionData.Clear();
		
		for (int i = 0; i < databaseMissions.Length; i++) {
			QuestMissionData missionData = new QuestMissionData();

			// ミッションDB格納
			missionData.databaseMission = databaseMissions[i];

			// ボーナスDB格納
			for (int j = 0; j < databaseBonus.Length; j++) {
				// Several bonus rows may share one bonusId, and all of them are attached; a
				// mission with no matching row gets nothing added.
				if (databaseBonus[j].bonusId == databaseMissions[i].bonusId) {
					missionData.databaseBonus.Add(databaseBonus[j]);
				}
			}
			m_MissionData.Add(missionData);
		}
	}
		
}
