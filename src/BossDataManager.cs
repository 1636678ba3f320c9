/*
 * Holds one boss encounter. SetAutoEnemyParameter rolls which of a pattern row's three boss slots
 * appear, CreateBossDataAll builds a BossData for each chosen ID, and the getters read rewards,
 * positions and HP from them. Three lists share one index, the boss number: m_EnemyIndexList holds
 * the pattern slot (1–3), m_EnemyIDList the boss ID, and m_BossDataList the built data. Rolling
 * and Load only append to these lists, so ClearEnemyParameter must run first on an instance that
 * already holds a roll. Save writes everything to McPrefs and Load rebuilds it in the same order.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossDataManager
{
	/// <summary>
	/// Horizontal offsets, paired index by index with Y_POS_OFFSET; both arrays have five entries.
	/// </summary>
	public static readonly float[]	X_POS_OFFSET =
	{
		0.0f,
		-120.0f,
		120.0f,
		-220.0f,
		220.0f
	};
	public static readonly float[]	Y_POS_OFFSET =
	{
		60.0f,
		40.0f,
		40.0f,
		20.0f,
		20.0f
	};

	/// <summary>
	/// ONE, TWO and THREE are set from how many bosses appeared. NONE is the value after Init or a
	/// clear.
	/// </summary>
	public enum ETeamType
	{
		eTEAM_TYPE_NONE = 0,
		eTEAM_TYPE_ONE,
		eTEAM_TYPE_TWO,
		eTEAM_TYPE_THREE,
		eTEAM_TYPE_NUM,
	}

	public enum EShortPusherState
	{
		eSHORT_PUSHER_STATE_NONE = 0,
		eSHORT_PUSHER_STATE_WAIT,
		eSHORT_PUSHER_STATE_PLAY,
		eSHORT_PUSHER_STATE_END_WAIT,
	}

	public enum ESlowPusherState
	{
		eSLOW_PUSHER_STATE_NONE = 0,
		eSLOW_PUSHER_STATE_PLAY,
		eSLOW_PUSHER_STATE_END_WAIT,
	}

	public enum EFrictionState
	{
		eFRICTION_STATE_NONE = 0,
		eFRICTION_STATE_PLAY,
		eFRICTION_STATE_END_WAIT,
	}

	// ボスが全滅した時にスキルを発動させる仕組み.
	public struct EnemySkillEvent
	{
		public int enemyNo;
		/// <summary>
		/// Must be above zero to survive Save and Load, because Load stops at the first stored
		/// skill ID of zero or less.
		/// </summary>
		public int skillID;	// どのスキルを使用したか.
	};

	#region メンバ変数.
	// ボスパターンテーブル.
	private DatabaseBossPattern[] m_DatabaseBossPattern = null;

	// ボスパターンID.
	private int	m_PatternID;
	/// <summary>
	/// This is the row position in m_DatabaseBossPattern, not the pattern ID. GetBossPattern and
	/// the reward getters index the table with it.
	/// </summary>
	private int	m_PatternIndex;

	// エネミーチームタイプ.
	private ETeamType m_TeamType;

	// 生成したボスデータ.
	private List<BossData>	m_BossDataList;

	// 抽選に使用したインデックス配列.
	private List<int>	m_EnemyIndexList;

	// 抽選に使用したボスIDの配列.
	private List<int>	m_EnemyIDList;

	// 最後に倒されたボスのNo.
	private int	m_FinalDeadEnemyNo;

	// 討伐報酬を重複して与える不正対策.
	private bool m_AlreadyBonus;

	// ボス側のスキルリスト.
	private DatabaseBossSkill[] m_DatabaseBossSkill = null;

	// ボスが全滅した時にスキルを発動させる仕組み.
	private List<EnemySkillEvent> m_EnemySkillEventList;

	// ボスが使用しているスキルの状態.
	private EShortPusherState m_ShortPusherState;
	private ESlowPusherState m_SlowPusherState;
	private EFrictionState m_FrictionState;

	// でかいドクロボスキル状態.
	private bool m_BigSkull;

	// 属性封印スキル使用者チームID.
	private int	m_SealSkillUseID;
	#endregion

	public DatabaseBossPattern[] databaseBossPattern{ get{ return m_DatabaseBossPattern; } }
	public int patternID{ get{ return m_PatternID; } set{ m_PatternID = value; } }
	public int patternIndex{ get{ return m_PatternIndex; } set{ m_PatternIndex = value; } }
	public ETeamType teamType{ get{ return m_TeamType; } set{ m_TeamType = value; } }
	public List<BossData> bossDataList{ get{ return m_BossDataList; } }
	public List<int> enemyIndexList{ get{ return m_EnemyIndexList; } }
	public List<int> enemyIDList{ get{ return m_EnemyIDList; } }
	public int finalDeadEnemyNo{ get{ return m_FinalDeadEnemyNo; } set{ m_FinalDeadEnemyNo = value; } }

	public DatabaseBossSkill[]databaseBossSkill{ get{ return m_DatabaseBossSkill; } }
	public List<EnemySkillEvent> enemySkillEventList{ get{ return m_EnemySkillEventList; } }
	public EShortPusherState shortPusherState{ get{ return m_ShortPusherState; } set{ m_ShortPusherState = value; } }
	public ESlowPusherState slowPusherState{ get{ return m_SlowPusherState; } set{ m_SlowPusherState = value; } }
	public EFrictionState frictionState{ get{ return m_FrictionState; } set{ m_FrictionState = value; } }
	public bool bigSkull{ get{ return m_BigSkull; } set{ m_BigSkull = value; } }
	public int sealSkillUseID{ get{ return m_SealSkillUseID; } set{ m_SealSkillUseID = value; } }


	public bool alreadyBonus { get { return m_AlreadyBonus; } set { m_AlreadyBonus = value; } }


	public bool targetLockOn { get { return m_TargetLockOn; } set { m_TargetLockOn = value; } }
	private bool m_TargetLockOn;
	public int targetNo { get { return m_TargetNo; } set { m_TargetNo = value; } }
	private int m_TargetNo;

	/// <summary>
	/// Init loads the boss pattern and boss skill tables, so each new instance reads both
	/// resources.
	/// </summary>
	public BossDataManager()
	{
		m_DatabaseBossPattern = null;
		m_DatabaseBossSkill = null;

		Init();
	}

	#region 全般.
	/// <summary>
	/// Resets all state and creates empty lists. m_SealSkillUseID starts at -1 here, and
	/// ClearEnemyParameter later leaves it, the boss skill states and the target fields untouched.
	/// </summary>
	private void Init()
	{
		// データ読込.
		m_DatabaseBossPattern = DatabaseBossPattern.Load( "database/boss_pattern" );

		m_PatternID	= 0;
		m_PatternIndex	= 0;
		m_FinalDeadEnemyNo = 0;
		m_SealSkillUseID = -1;

		m_AlreadyBonus = false;

		// メイン状態.
		m_TeamType = ETeamType.eTEAM_TYPE_NONE;

		// エネミーデータ.
		m_BossDataList = new List<BossData>();

		// 抽選に使用したインデックス配列.
		m_EnemyIndexList = new List<int>();

		// 抽選に使用したボスIDの配列.
		m_EnemyIDList = new List<int>();

		// ボスが全滅した時の処理.
		m_EnemySkillEventList = new List<EnemySkillEvent>();

		// ボス側のスキルテーブル.
		m_DatabaseBossSkill = DatabaseBossSkill.Load( "database/boss_skill" );

		m_TargetLockOn = false;
		m_TargetNo = 0;
	}

	/// <summary>
	/// This only clears the roll through ClearEnemyParameter; the loaded tables stay.
	/// </summary>
	public void DestroyBossData()
	{
		ClearEnemyParameter();
	}

	// セーブ.
	public void Save()
	{
		// With no bosses nothing is written, so any keys from an earlier save keep their old
		// values.
		if ( m_BossDataList.Count <= 0 )
		{
			return;
		}

		int setNum = m_BossDataList.Count;

		McPrefs.SetInt( "EnemyNum",			setNum );
		McPrefs.SetInt( "EnemyPatternID",	m_PatternID );
		McPrefs.SetInt( "EnemyPatternIndex",m_PatternIndex );
		McPrefs.SetInt( "EnemyTeamType",	(int)m_TeamType );

		// Per-boss keys take the boss number as a suffix, for example EnemyIDList0 and
		// EnemyIDList1. The index and ID lists must be at least as long as m_BossDataList.
		for ( int i = 0; i < setNum; ++i )
		{
			McPrefs.SetInt( "EnemyIndexList" + i.ToString(),	m_EnemyIndexList[i] );
			McPrefs.SetInt( "EnemyIDList" + i.ToString(),	m_EnemyIDList[i] );
		}

		for ( int i = 0; i < setNum; ++i )
		{
			BossData bossData = m_BossDataList[i];
			// Each BossData stores its own fields under its boss number, and Load later calls
			// bossData.Load with the same number.
			bossData.Save( i );
		}

		// Writes one extra pair of zeros after the last event as an end marker. With two events,
		// indices 0 and 1 hold them and index 2 holds zeros, which ends the do-while in Load.
		for ( int i = 0; i < m_EnemySkillEventList.Count + 1; ++i )
		{
			if ( i < m_EnemySkillEventList.Count )
			{
				McPrefs.SetInt( "EnemySkillEventEnemyNo" + i.ToString(), m_EnemySkillEventList[i].enemyNo );
				McPrefs.SetInt( "EnemySkillEventSkillID" + i.ToString(), m_EnemySkillEventList[i].skillID );
			}
			else
			{
				McPrefs.SetInt( "EnemySkillEventEnemyNo" + i.ToString(), 0 );
				McPrefs.SetInt( "EnemySkillEventSkillID" + i.ToString(), 0 );
			}
		}

		McPrefs.SetInt( "EnemyFinalDeadNo",	m_FinalDeadEnemyNo );

		// Booleans are stored as 1 or 0, and Load treats only 1 as true.
		if ( m_AlreadyBonus )
		{
			McPrefs.SetInt( "EnemyAlreadyBonus", 1 );
		}
		else
		{
			McPrefs.SetInt( "EnemyAlreadyBonus", 0 );
		}

		// These key strings must match the ones Load reads exactly; otherwise the state reads back
		// as its default 0, the NONE value.
		McPrefs.SetInt( "BossSkillShortPuaherState", (int)m_ShortPusherState );
		McPrefs.SetInt( "BossSkillSlowPusherState", (int)m_SlowPusherState );
		McPrefs.SetInt( "BossSkillFrictionState", (int)m_FrictionState );

		McPrefs.SetInt( "BossSkillSealSkillID", m_SealSkillUseID );

		McPrefs.SetInt( "EnemyTargetNo", m_TargetNo );
		if ( m_TargetLockOn )
		{
			McPrefs.SetInt( "EnemyTarget", 1 );
		}
		else
		{
			McPrefs.SetInt( "EnemyTarget", 0 );
		}
	}

	/// <summary>
	/// Rebuilds the session in the order Save wrote it. First the count, pattern and team type,
	/// then the slot and ID lists, then BossData entries built from those IDs and filled by their
	/// own Load, and last the skill events and flags.
	/// </summary>
	public void Load()
	{
		int enemyNum = McPrefs.GetInt( "EnemyNum", 0 );

		m_PatternID	= McPrefs.GetInt( "EnemyPatternID", 0 );
		m_PatternIndex	= McPrefs.GetInt( "EnemyPatternIndex", 0 );
		m_TeamType = (ETeamType)McPrefs.GetInt( "EnemyTeamType", 0 );

		for ( int i = 0; i < enemyNum; ++i )
		{
			int enemyIndex = 0;
			enemyIndex = McPrefs.GetInt( "EnemyIndexList" + i.ToString(), 0 );
			m_EnemyIndexList.Add( enemyIndex );

			int enemyID = 0;
			enemyID = McPrefs.GetInt( "EnemyIDList" + i.ToString(), 0 );
			m_EnemyIDList.Add( enemyID );
		}

		// Passing false skips AddFindCardId for the bosses' cards while restoring.
		CreateBossDataAll( false );

		for ( int i = 0; i < enemyNum; ++i )
		{
			BossData bossData = m_BossDataList[i];
			bossData.Load( i );
		}

		int enemySkillEventNum = 0;
		int enemySkillEventEnemyNo = 0;
		int enemySkillEventSkillID = 0;
		m_EnemySkillEventList.Clear();
		// Reads event pairs from index 0 upward and stops at the first skill ID of zero or less.
		// With no saved events, index 0 reads the default 0 and nothing is added.
		do
		{
			enemySkillEventEnemyNo = McPrefs.GetInt( "EnemySkillEventEnemyNo" + enemySkillEventNum.ToString(), 0 );
			enemySkillEventSkillID = McPrefs.GetInt( "EnemySkillEventSkillID" + enemySkillEventNum.ToString(), 0 );

			if ( enemySkillEventSkillID > 0 )
			{
				EnemySkillEvent addEnemySkillEvent = new EnemySkillEvent();

				addEnemySkillEvent.enemyNo = enemySkillEventEnemyNo;
				addEnemySkillEvent.skillID = enemySkillEventSkillID;

				AddEnemySkillEvent( addEnemySkillEvent );
			}

			++enemySkillEventNum;

		} while( enemySkillEventSkillID > 0 );

		m_FinalDeadEnemyNo = McPrefs.GetInt( "EnemyFinalDeadNo", 0 );

		m_AlreadyBonus = (McPrefs.GetInt( "EnemyAlreadyBonus", 0 ) == 1)? true : false;

		m_ShortPusherState = (EShortPusherState)McPrefs.GetInt( "BossSkillShortPuaherState", 0 );
		m_SlowPusherState = (ESlowPusherState)McPrefs.GetInt( "BossSkillSlowPusherState", 0 );
		m_FrictionState = (EFrictionState)McPrefs.GetInt( "BossSkillFrictionState", 0 );

		m_SealSkillUseID = McPrefs.GetInt( "BossSkillSealSkillID", 0 );

		m_TargetNo = McPrefs.GetInt( "EnemyTargetNo", 0 );
		m_TargetLockOn = (McPrefs.GetInt( "EnemyTarget", 0 ) == 1)? true : false;

		// Only the friction state enum is stored by this class, so the friction-up effect on
		// Pusher is applied again for a restored PLAY state.
		_BossSkillInit();
	}
	#endregion

	#region 自動取得.
	/// <summary>
	/// Rolls a boss line-up for the first pattern row whose patternID matches, appending to the
	/// slot and ID lists, and sets m_TeamType from the number that appeared. If no row matches,
	/// nothing is appended and m_TeamType keeps its previous value.
	/// </summary>
	public void SetAutoEnemyParameter( int inPatternID )
	{
		m_PatternID = inPatternID;

		// 出現数計算用.
		int enemyNum = 0;

		for ( int i = 0; i < databaseBossPattern.Length; ++i )
		{
			// ボスパターンテーブルからパターンIDを一致するものを検出し、テーブルデータの出現抽選等色々計算する.
			if ( databaseBossPattern[i].patternID == inPatternID )
			{
				m_PatternIndex = i;

				// ボスの抽選を行う.
				if ( databaseBossPattern[i].enemy1ID >= 0 )
				{
					// ボス1を抽選する.
					int odds = Random.Range( 0, 100 );
					if ( odds < databaseBossPattern[i].enemy1AppearOdds )
					{
						++enemyNum;

						// 1番目に出現するボスのインデックスを登録.
						int index = 0;
						// The stored value is the pattern slot number (1–3), not a list position.
						// The reward getters map it back to the enemyN columns.
						index = 1;
						m_EnemyIndexList.Add( index );

						// 1番目に出現するボスのIDを登録.
						int id = 0;
						id = databaseBossPattern[i].enemy1ID;
						m_EnemyIDList.Add( id );
					}
				}

				if ( databaseBossPattern[i].enemy2ID >= 0 )
				{
					// ボス2を抽選する.
					int odds = Random.Range( 0, 100 );
					if ( odds < databaseBossPattern[i].enemy2AppearOdds )
					{
						++enemyNum;

						// 2番目に出現するボスのインデックスを登録.
						int index = 0;
						index = 2;
						m_EnemyIndexList.Add( index );

						// 2番目に出現するボスのIDを登録.
						int id = 0;
						id = databaseBossPattern[i].enemy2ID;
						m_EnemyIDList.Add( id );
					}
				}

				if ( databaseBossPattern[i].enemy3ID >= 0 )
				{
					// ボス3を抽選する.
					int odds = Random.Range( 0, 100 );
					if ( odds < databaseBossPattern[i].enemy3AppearOdds )
					{
						++enemyNum;

						// 3番目に出現するボスのインデックスを登録.
						int index = 0;
						index = 3;
						m_EnemyIndexList.Add( index );

						// 3番目に出現するボスのIDを登録.
						int id = 0;
						id = databaseBossPattern[i].enemy3ID;
						m_EnemyIDList.Add( id );
					}
				}

				// もしボスの出現が1体もないなら、ここから1体を選ぶ抽選.
				if ( enemyNum <= 0 )
				{
					// ボスの出現が1体もない場合、取りあえず一体出現させる仕組みなので、出現数は1.
					enemyNum = 1;

					// ボスを出現させる抽選に使用するリスト作成.
					List<int>	lotteryList = new List<int>();

					// Each slot adds appearOdds copies of its slot number. With odds 30, 10 and 0
					// the list holds thirty 1s and ten 2s, so slot 1 wins three times in four.
					if ( databaseBossPattern[i].enemy1ID >= 0 )
					{
						for ( int cnt = 0; cnt < databaseBossPattern[i].enemy1AppearOdds; ++cnt )
						{
							int index = 0;
							index = 1;
							lotteryList.Add( index );
						}
					}

					if ( databaseBossPattern[i].enemy2ID >= 0 )
					{
						for ( int cnt = 0; cnt < databaseBossPattern[i].enemy2AppearOdds; ++cnt )
						{
							int index = 0;
							index = 2;
							lotteryList.Add( index );
						}
					}

					if ( databaseBossPattern[i].enemy3ID >= 0 )
					{
						for ( int cnt = 0; cnt < databaseBossPattern[i].enemy3AppearOdds; ++cnt )
						{
							int index = 0;
							index = 3;
							lotteryList.Add( index );
						}
					}

					// 抽選　抽選したインデックス.
					int lotteryID = Random.Range( 0, lotteryList.Count );
					int lotteryIndex = 0;
					lotteryIndex = lotteryList[lotteryID];

					// 選ばれたインデックスを保存.
					m_EnemyIndexList.Add( lotteryIndex );

					// 選ばれたインデックスによって保存するIDを決まる.
					int lotteryIDNum = 0;
					// Maps the drawn slot back to that slot's boss ID, so the ID list stays
					// aligned with the index list.
					switch ( lotteryIndex )
					{
						case 1:
							lotteryIDNum = databaseBossPattern[i].enemy1ID;
							break;

						case 2:
							lotteryIDNum = databaseBossPattern[i].enemy2ID;
							break;

						case 3:
							lotteryIDNum = databaseBossPattern[i].enemy3ID;
							break;
					}
					m_EnemyIDList.Add( lotteryIDNum );
				}

				// ボスの出現体数は見つけたのでループ終了.
				break;
			}
		}

		// ボス数によってチームのタイプを決定.
		switch ( enemyNum )
		{
			case 1:
				m_TeamType = ETeamType.eTEAM_TYPE_ONE;
				break;

			case 2:
				m_TeamType = ETeamType.eTEAM_TYPE_TWO;
				break;

			case 3:
				m_TeamType = ETeamType.eTEAM_TYPE_THREE;
				break;
		}
	}

	/// <summary>
	/// Empties the three parallel lists and the skill events, and resets pattern, team, last-dead
	/// number and bonus flag. The loaded tables, m_SealSkillUseID, the boss skill states and the
	/// target fields stay as they are.
	/// </summary>
	public void ClearEnemyParameter()
	{
		m_PatternID = 0;
		m_PatternIndex = 0;
		m_FinalDeadEnemyNo = 0;
		m_AlreadyBonus = false;

		m_TeamType = ETeamType.eTEAM_TYPE_NONE;

		m_BossDataList.Clear();

		m_EnemyIndexList.Clear();

		m_EnemySkillEventList.Clear();

		m_EnemyIDList.Clear();
	}

	/// <summary>
	/// Builds one BossData per entry in m_EnemyIDList, in list order, so boss numbers line up with
	/// the slot and ID lists. For each boss, the database/boss table is loaded again and searched
	/// linearly for the matching ID.
	/// </summary>
	public void CreateBossDataAll( bool addFindFlag = true )
	{
		for ( int i = 0; i < m_EnemyIDList.Count; ++i )
		{
			int databaseBossID = m_EnemyIDList[i];
			DatabaseBoss databaseBoss = null;

			DatabaseBoss[] databaseBossArr = DatabaseBoss.Load( "database/boss" );
			for ( int j = 0; j < databaseBossArr.Length; ++j )
			{
				if ( databaseBossID == databaseBossArr[j].id )
				{
					databaseBoss = databaseBossArr[j];
					break;
				}
			}

			// m_TeamType must already be set, because it decides each boss's screen position.
			CreateAddBossData( i, m_TeamType, databaseBoss );

			// With the default true, each boss's card ID is registered with the quest manager.
			if ( addFindFlag )
			{
				DataManager.Instance().questManager.AddFindCardId( databaseBoss.cardId );
			}
		}
	}

	/// <summary>
	/// Builds one boss from its table row and appends it. no should equal the current list count so
	/// that bossData.no matches the boss's list position.
	/// </summary>
	public void CreateAddBossData( int no, ETeamType teamType, DatabaseBoss databaseBoss )
	{
		BossData bossData = new BossData();

		// ボスが使用するお邪魔案.
		DatabaseBossAttack[] databaseBossAttack = new DatabaseBossAttack[ 10 ];
		DatabaseBossAttack[] databaseBossAttackArr = DatabaseBossAttack.Load( "database/boss_attack" );
		int setNum = 0;

		// Copies up to 10 rows for this boss that have isDelete 0, in table order. Unused array
		// entries stay null and any later rows are dropped.
		for ( int j = 0; j < databaseBossAttackArr.Length; ++j )
		{
			if ( databaseBossAttackArr[j].bossId == databaseBoss.id && databaseBossAttackArr[j].isDelete == 0 )
			{
				databaseBossAttack[setNum] = databaseBossAttackArr[j];
				++setNum;

				if ( setNum >= 10 )
				{
					break;
				}
			}
		}

		// Single bosses, and any team type not listed, stand at the centre. In a three-boss team,
		// number 1 is the centre, matching GetLeaderArrayNo, which returns 1 for that team.
		BossData.EEnemyPosition enemyPosition = BossData.EEnemyPosition.eSTATE_ENEMY_POS_CENTER;
		switch ( teamType )
		{
			case ETeamType.eTEAM_TYPE_TWO:
				if ( no == 0 )
				{
					enemyPosition = BossData.EEnemyPosition.eSTATE_ENEMY_POS_2L;
				}
				else
				{
					enemyPosition = BossData.EEnemyPosition.eSTATE_ENEMY_POS_2R;
				}
				break;

			case ETeamType.eTEAM_TYPE_THREE:
				if ( no == 0 )
				{
					enemyPosition = BossData.EEnemyPosition.eSTATE_ENEMY_POS_3L;
				}
				else if ( no == 1 )
				{
					enemyPosition = BossData.EEnemyPosition.eSTATE_ENEMY_POS_CENTER;
				}
				else
				{
					enemyPosition = BossData.EEnemyPosition.eSTATE_ENEMY_POS_3R;
				}
				break;
		}

		bossData.no = no;
		bossData.positionType = enemyPosition;
		bossData.databaseBoss = databaseBoss;
		bossData.databaseBossAttack = databaseBossAttack;
		bossData.SetParam();

		m_BossDataList.Add( bossData );
	}
	#endregion

	/// <summary>
	/// Returns the last boss whose position matches. With no match it returns 0, the same as a
	/// match at number 0.
	/// </summary>
	public int GetEnemyNoByEnemyPos( BossData.EEnemyPosition enemyPosition )
	{
		int enemyNo = 0;

		for ( int i = 0; i < m_BossDataList.Count; ++i )
		{
			BossData bossData = m_BossDataList[i];

			if ( bossData.positionType == enemyPosition )
			{
				enemyNo = i;
			}
		}

		return enemyNo;
	}

	/// <summary>
	/// no is a position in m_BossDataList and must be in range.
	/// </summary>
	public BossData.EEnemyPosition GetEnemyPosTypeByNo( int no )
	{
		return m_BossDataList[no].positionType;
	}

	/// <summary>
	/// Adds up every boss's hp field, including values at or below zero.
	/// </summary>
	public int GetTotalHP()
	{
		int sumHp = 0;

		for ( int i = 0; i < m_BossDataList.Count; ++i )
		{
			sumHp += m_BossDataList[i].hp;
		}

		return sumHp;
	}

	/// <summary>
	/// The leader is the centre boss for three-boss teams and the first boss otherwise; NONE also
	/// returns 0.
	/// </summary>
	public int GetLeaderArrayNo()
	{
		int no = 0;

		switch( m_TeamType )
		{
			case ETeamType.eTEAM_TYPE_ONE:		no = 0;		break;
			case ETeamType.eTEAM_TYPE_TWO:		no = 0;		break;
			case ETeamType.eTEAM_TYPE_THREE:	no = 1;		break;
		}

		return no;
	}

	/// <summary>
	/// Uses m_PatternIndex, so it reflects the last roll or load; after a clear it returns row 0.
	/// </summary>
	public DatabaseBossPattern GetBossPattern()
	{
		return m_DatabaseBossPattern[m_PatternIndex];
	}

	/// <summary>
	/// Turns the boss number into its pattern slot through m_EnemyIndexList, then reads that slot's
	/// column. For example, if only slots 2 and 3 appeared, boss 0 reads enemy2RewardCoin. A slot
	/// outside 1–3 gives 0.
	/// </summary>
	public int GetRewardCoinNum( int enemyNo )
	{
		int num = 0;

		int index = m_EnemyIndexList[enemyNo];

		switch ( index )
		{
			case 1:
				num = m_DatabaseBossPattern[m_PatternIndex].enemy1RewardCoin;
				break;

			case 2:
				num = m_DatabaseBossPattern[m_PatternIndex].enemy2RewardCoin;
				break;

			case 3:
				num = m_DatabaseBossPattern[m_PatternIndex].enemy3RewardCoin;
				break;
		}

		return num;
	}

	/// <summary>
	/// Same slot lookup as GetRewardCoinNum, reading the enemyN ObjectID columns; an unknown slot
	/// gives 0.
	/// </summary>
	public int GetRewardObjectID( int enemyNo )
	{
		int id = 0;

		int index = m_EnemyIndexList[enemyNo];

		switch ( index )
		{
			case 1:
				id = m_DatabaseBossPattern[m_PatternIndex].enemy1ObjectID;
				break;

			case 2:
				id = m_DatabaseBossPattern[m_PatternIndex].enemy2ObjectID;
				break;

			case 3:
				id = m_DatabaseBossPattern[m_PatternIndex].enemy3ObjectID;
				break;
		}

		return id;
	}

	/// <summary>
	/// Same slot lookup, reading the enemyN ObjectOdds columns into a variable named id; an unknown
	/// slot gives 0.
	/// </summary>
	public int GetRewardObjectOdds( int enemyNo )
	{
		int id = 0;

		int index = m_EnemyIndexList[enemyNo];

		switch ( index )
		{
			case 1:
				id = m_DatabaseBossPattern[m_PatternIndex].enemy1ObjectOdds;
				break;

			case 2:
				id = m_DatabaseBossPattern[m_PatternIndex].enemy2ObjectOdds;
				break;

			case 3:
				id = m_DatabaseBossPattern[m_PatternIndex].enemy3ObjectOdds;
				break;
		}

		return id;
	}

	private void _BossSkillInit()
	{
		if ( frictionState == EFrictionState.eFRICTION_STATE_PLAY )
		{
			Pusher.Instance().SetFrictionUp( 12.0f );
		}
	}

	/// <summary>
	/// activeAttribute can differ from the table attribute until ResetDeadParameter copies the
	/// table value back.
	/// </summary>
	public CommonDefine.EAttribute GetEnemyAttributeByNo( int no )
	{
		return m_BossDataList[no].activeAttribute;
	}

	/// <summary>
	/// Clears a boss's per-life counters and lists, restores its attribute from its table row and
	/// removes its shields. hp is not changed here.
	/// </summary>
	public void ResetDeadParameter( int no )
	{
		bossDataList[no].ResetAttackNum();
		bossDataList[no].ResetDownList();
		bossDataList[no].ResetUsedSkillIDList();
		bossDataList[no].ResetSkillWaitList();
		m_BossDataList[no].activeAttribute = m_BossDataList[no].databaseBoss.attribute;
		m_BossDataList[no].statusShieldNum = 0;
	}

	/// <summary>
	/// Returns the number of a teammate of myNo whose hp is at or below zero, or -1 when there is
	/// none or the team has one boss.
	/// </summary>
	public int GetDeadEnemyNo( int myNo )
	{
		int deadNo = -1;

		switch ( m_TeamType )
		{
			case ETeamType.eTEAM_TYPE_ONE:
				break;

			case ETeamType.eTEAM_TYPE_TWO:
				// Checks whichever of bosses 0 and 1 is not myNo, and returns -1 while that boss
				// still has hp above zero.
				for ( int i = 0; i < 2; ++i )
				{
					if ( i == myNo )
					{
						continue;
					}

					// Reads the list through DataManager's bossDataManager rather than through
					// this instance's fields.
					if ( DataManager.Instance().bossDataManager.bossDataList[i].hp <= 0 )
					{
						deadNo = i;
					}
				}
				break;

			case ETeamType.eTEAM_TYPE_THREE:
				// Draws random boss numbers from 0 to 2 until one other than myNo has hp at or
				// below zero. It returns only once such a teammate exists.
				while ( true )
				{
					int no = Random.Range( 0, 3 );

					if ( no == myNo )
					{
						continue;
					}

					if ( DataManager.Instance().bossDataManager.bossDataList[no].hp <= 0 )
					{
						deadNo = no;
						break;
					}
				}
				break;
		}

		return deadNo;
	}

	#region ボス死んだ時のスキル配列のやつ.
	public void AddEnemySkillEvent( EnemySkillEvent addEnemySkillEvent )
	{
		m_EnemySkillEventList.Add( addEnemySkillEvent );
	}

	/// <summary>
	/// index defaults to 0, the oldest event, because AddEnemySkillEvent appends at the end.
	/// </summary>
	public void SubEnemySkillEvent( int index = 0 )
	{
		if ( index < 0 || index >= m_EnemySkillEventList.Count )
		{
			DebugCommon.Assert( false, "SubEnemySkillEvent index Over." );
		}

		m_EnemySkillEventList.RemoveAt( index );
	}

	/// <summary>
	/// Returns a copy of the struct, so changing the result does not change the stored event.
	/// </summary>
	public EnemySkillEvent GetEnemySkillEvent( int index = 0 )
	{
		if ( index < 0 || index >= m_EnemySkillEventList.Count )
		{
			DebugCommon.Assert( false, "GetEnemySkillEvent index Over." );
		}

		return m_EnemySkillEventList[index];
	}

	public void ClearEnemySkillEvent()
	{
		m_EnemySkillEventList.Clear();
	}

	public int GetEnemySkillEventNum()
	{
		int num = m_EnemySkillEventList.Count;
		return num;
	}
	#endregion
}
