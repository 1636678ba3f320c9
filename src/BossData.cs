/*
 * Holds the battle state of one boss: stats scaled from its master record by level, the active
 * attack pattern, countdowns that trigger skull and bomb drops, fixed slots of pending skull and
 * bomb blasts, the stun gauge and timer, stacked attack, defense and speed down effects, skill
 * usage and wait lists, and a status shield counter. Reset clears everything and allocates fresh
 * lists. Once databaseBoss and databaseBossAttack are assigned, SetParam derives the stats and
 * picks the starting attack. Callers then drive the counters through the Add and Sub methods,
 * while Save and Load persist the mutable part under McPrefs keys suffixed with "_" and a slot
 * number. SubHp also reaches into the boss managers to retarget and report a defeat when HP first
 * reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossData	
{

	public const int FIELD_SKULL_MAX = 10;
	/// <summary>
	/// LEVEL_MIN and LEVEL_MAX bound the interpolation in SetParam: level 1 maps to each stat's
	/// minimum and level 99 to its maximum.
	/// </summary>
	public const int LEVEL_MIN = 1;
	public const int LEVEL_MAX = 99;
	
	//キャッシュ
	private DatabaseBoss m_DatabaseBoss;						//ボスマスタ
	/// <summary>
	/// All attack patterns of this boss. SetParam requires element 0 to be non-null, and
	/// ChangeBombLoopNext searches this array for sibling loop attacks.
	/// </summary>
	private DatabaseBossAttack[] m_DatabaseBossAttack;			//攻撃パターンの配列
	/// <summary>
	/// Active attack pattern. Its attackPreType decides whether m_DropCount or m_DropTime counts
	/// down, and its attackType decides which blast slots AddBlastCount fills.
	/// </summary>
	private DatabaseBossAttack m_CurrentAttack;					//攻撃データ
	
	/// <summary>
	/// Taken from the master record in SetParam, so a value set through the level property is
	/// overwritten there.
	/// </summary>
	private int m_Level;										//レベル
	
	//ボスの情報
	private int m_HpMax;										//HP
	/// <summary>
	/// Current HP; AddHp caps it at m_HpMax and SubHp floors it at 0.
	/// </summary>
	private int m_Hp;
	private int m_Attack;											//攻撃力
	private int m_Defense;										//防御力
	//	①お山の出現位置の
	//		0=中央
	//		1=左二つ
	//		2=右二つ
	//		3=左三つ
	//		4=右三つ
	private int m_No;											//登場順
	//出現位置
	private BossData.EEnemyPosition m_PositionType;
	/// <summary>
	/// Number of blast slots per kind. It sizes the four blast arrays and sets how many per-slot
	/// keys Save and Load handle.
	/// </summary>
	public const int ATTACK_TYPE_NUM = 10;
	/// <summary>
	/// Countdown in drops, used when the current attack's precondition is COIN_NUM;
	/// SubSkullDropCount lowers it by one per call.
	/// </summary>
	private int m_DropCount;									/// スカル現在の量
	/// <summary>
	/// Countdown in time, used when the precondition is TIME; SubBombDropCount subtracts the
	/// elapsed delta from it.
	/// </summary>
	private float m_DropTime;									/// ボム現在の量
	/// <summary>
	/// Runs in parallel with m_SkullBlastId. Slot i is free when its id is -1, and ClearBlastCount
	/// keeps the used slots packed at the front.
	/// </summary>
	private int[] m_SkullBlastCount;							/// スカル爆発のカウント
	private int[] m_SkullBlastId;								/// スカル爆発のID
	/// <summary>
	/// Running serial for skulls. AddBlastCount hands out its current value as the new slot's id,
	/// so ids only grow until Reset.
	/// </summary>
	private int m_SkullDropNum;									/// 発生したスカルの数
	/// <summary>
	/// Bomb slots follow the same layout as the skull slots, with float times in place of integer
	/// counts.
	/// </summary>
	private float[] m_BombBlastTime;							/// ボム爆発のカウント
	private int[] m_BombBlastId;								/// ボム爆発のID
	/// <summary>
	/// Running serial for bombs, used the same way as m_SkullDropNum.
	/// </summary>
	private int m_BombDropNum;									/// 発生したボムの数
	/// <summary>
	/// Raised by AddAttackNum; ResetAttackNum zeroes it together with the deck counter below.
	/// </summary>
	private int m_RestAttackNum;								// 攻撃回数
	private int m_RestDeckAttackNum;							// デッキ攻撃回数
	private bool m_IsAllAttack;									// 必殺技の使用状態
	//巨大スカル
	private bool m_BigSkull;
	//巨大ボム
	private bool m_BigBomb;
	
	//スタン
	private float m_StunPoint;		//スタン点
	/// <summary>
	/// Remaining stun time. Any value above zero counts as stunned, which freezes the drop and
	/// blast countdowns and blocks SubStunPoint.
	/// </summary>
	private float m_StunTime;		//スタン時間
	public const int STUN_TOLERANCE_MAX	=	4;	//	怯み耐性最大数
	/// <summary>
	/// The stun count feeds the tolerance formulas in GetStunPointMax, GetStunTimeMax and
	/// SubStunPoint, capped there at STUN_TOLERANCE_MAX.
	/// </summary>
	private int m_StunNum;			//	気絶回数
	
	private int m_SkillId1;			//	アクティブスキルID
	private int m_SkillId2;			//	アクティブスキルID
	private int m_SkillId3;			//	アクティブスキルID
	private CommonDefine.EAttribute m_ActiveAttribute;		//スキル発動属性
	private int m_DamageCount;		//	ダメージを受けた回数
	
	private int m_StatusShieldNum;	// ステータス耐性無効化数
	private int m_BombLoopCount;	// ループ攻撃ボムのカウント
	
	/// <summary>
	/// Each down list holds one integer per stacked effect. Save ends each list with a 0 entry, so
	/// only positive values survive a save and load.
	/// </summary>
	private List<int> m_AttackDownList;		//	攻撃下降データ
	private List<int> m_DefenseDownList;	//	防御下降データ
	private List<int> m_SpeedDownList;		//	速度下降データ
	
	/// <summary>
	/// One skill id is appended per use; IsLimitSkill counts the matching entries.
	/// </summary>
	private List<int> m_UsedSkillIDList;	//	スキル使用回数に使用するリスト
	
	private List<int> m_SkillWaitList;		//	スキル予備リスト(ずらし用)
	
	/// <summary>
	/// Three entries, one per active skill id. In this class they are only zeroed, stored and
	/// persisted.
	/// </summary>
	private int[] m_SkillNeedTurn;	// 各アクティブスキルの必要ターン数

	/// <summary>
	/// The arrays are allocated before Reset because Reset writes into them. Reset also creates the
	/// lists that Load and SetParam later clear.
	/// </summary>
	public BossData()
	{
		m_SkullBlastCount = new int[ATTACK_TYPE_NUM];
		m_SkullBlastId = new int[ATTACK_TYPE_NUM];
		m_BombBlastTime = new float[ATTACK_TYPE_NUM];
		m_BombBlastId = new int[ATTACK_TYPE_NUM];

		m_SkillNeedTurn = new int[3];
		Reset();
	}
	
	#region PROPERTY
	/// <summary>
	/// Assign databaseBoss and databaseBossAttack before SetParam; the stun methods and Save also
	/// read databaseBoss.
	/// </summary>
	public DatabaseBoss databaseBoss
	{
		get{return m_DatabaseBoss;}
		set{m_DatabaseBoss = value;}
	}
	public DatabaseBossAttack[] databaseBossAttack
	{
		get{return m_DatabaseBossAttack;}
		set{m_DatabaseBossAttack = value;}
	}
	public DatabaseBossAttack currentAttack
	{
		get{return m_CurrentAttack;}
	}
	
	public int level
	{
		get{return m_Level;}
		set{m_Level = value;}
	}
	
	/// <summary>
	/// hpMax, attack and defense are set only by Reset and SetParam.
	/// </summary>
	public int hpMax{get{return m_HpMax;}}
	public int hp
	{
		get{return m_Hp;}
		set{m_Hp = value;}
	}
	public int attack{get{return m_Attack;}}
	public int defense{get{return m_Defense;}}
	
	public int no
	{
		get{return m_No;}
		set{m_No = value;}
	}
	
	public BossData.EEnemyPosition positionType
	{
		get{return m_PositionType;}
		set{m_PositionType = value;}
	}
	
	public int dropCount{get{return m_DropCount;}}			//	スカル現在の量
	public float dropTime{get{return m_DropTime;}}			//	ボム現在の量
	/// <summary>
	/// The array properties return the live arrays, so writes through them change this boss's
	/// slots.
	/// </summary>
	public int[] skullBlastCount{get{return m_SkullBlastCount;}}		//	スカル爆発のカウント
	public int[] skullBlastId{get{return m_SkullBlastId;}}	//	スカル爆発のID
	public int skullDropNum{get{return m_SkullDropNum;}}		//	発生したスカルの数
	public float[] bombBlastTime{get{return m_BombBlastTime;}}			//	ボム爆発のカウント
	public int[] bombBlastId{get{return m_BombBlastId;}}		//	ボム爆発のID
	public int bombDropNum{get{return m_BombDropNum;}}			//	発生したボムの数
	public int restAttackNum
	{
		get{return m_RestAttackNum;}
		set{m_RestAttackNum = value;}
	}
	public int restDeckAttackNum
	{
		get{return m_RestDeckAttackNum;}
		set{m_RestDeckAttackNum = value;}
	}
	public bool isAllAttack
	{
		get{return m_IsAllAttack;}
		set{m_IsAllAttack = value;}
	}
	
	public bool bigSkull
	{
		get{return m_BigSkull;}
		set{m_BigSkull = value;}
	}
	public bool bigBomb
	{
		get{return m_BigBomb;}
		set{m_BigBomb = value;}
	}
	
	public float stunPoint
	{
		get{return m_StunPoint;}
		set{m_StunPoint = value;}
	}
	public float stunTime
	{
		get{return m_StunTime;}
		set{m_StunTime = value;}
	}
	public int stunNum
	{
		get{return m_StunNum;}
		set{m_StunNum = value;}
	}
	
	public CommonDefine.EAttribute activeAttribute
	{
		get{return m_ActiveAttribute;}
		set{m_ActiveAttribute = value;}
	}
	
	public int bombLoopCount 
	{
		get{ return m_BombLoopCount; }
		set{ m_BombLoopCount = value; }
	}
	
	public int skillId1
	{
		get{return m_SkillId1;}
		set{m_SkillId1 = value;}
	}
	public int skillId2
	{
		get{return m_SkillId2;}
		set{m_SkillId2 = value;}
	}
	public int skillId3
	{
		get{return m_SkillId3;}
		set{m_SkillId3 = value;}
	}
	
	public int damageCount
	{
		get{return m_DamageCount;}
		set{m_DamageCount = value;}
	}
	
	public int statusShieldNum
	{
		get{return m_StatusShieldNum;}
		set{m_StatusShieldNum = value;}
	}
	
	public List<int> usedSkillIDList
	{
		get{return m_UsedSkillIDList;}
		set{m_UsedSkillIDList = value;}
	}
	
	public int[] skillNeedTurn
	{
		get{return m_SkillNeedTurn;}
		set{m_SkillNeedTurn = value;}
	}
	#endregion

	/// <summary>
	/// The finalizer only drops the two database references.
	/// </summary>
	~BossData()
	{
		m_DatabaseBoss = null;
		m_DatabaseBossAttack = null;
	}
	
	/// <summary>
	/// Restores the state written by Save for slot number no. Only keys written there are read:
	/// level, hpMax, attack, defense, the current attack, the drop serials and the database
	/// references are left untouched. databaseBoss must therefore be set separately before the stun
	/// methods use it.
	/// </summary>
	public void Load(int no)
	{
		// Suffix shared by every key. For example, no 2 gives "_2" and keys such as "BossHp_2".
		string tagNo = "_" + no.ToString();
		
		m_No = McPrefs.GetInt("BossNo" + tagNo);
		m_PositionType = (BossData.EEnemyPosition)McPrefs.GetInt("BossPositionType" + tagNo);
		m_Hp = McPrefs.GetInt("BossHp" + tagNo);
		m_DropCount = McPrefs.GetInt("BossSkullDropCount" + tagNo);
		m_DropTime = McPrefs.GetFloat("BossBombDropCount" + tagNo);
		for (int i = 0; i < ATTACK_TYPE_NUM; i++)
		{
			// Slot keys count from 1 without padding, so slot 0 of boss 2 is "BossSkullBlastId1_2"
			// and slot 9 is "BossSkullBlastId10_2".
			m_SkullBlastId[i] = McPrefs.GetInt("BossSkullBlastId" + (i + 1).ToString() + tagNo);
			m_SkullBlastCount[i] = McPrefs.GetInt("BossSkullBlastCount" + (i + 1).ToString() + tagNo);
			m_BombBlastId[i] = McPrefs.GetInt("BossBombBlastId" + (i + 1).ToString() + tagNo);
			m_BombBlastTime[i] = McPrefs.GetFloat("BossBombBlastCount" + (i + 1).ToString() + tagNo);
		}
		//数値がカウントされた回数
		m_RestAttackNum = McPrefs.GetInt("BossRestAttackNum" + tagNo);
		m_RestDeckAttackNum = McPrefs.GetInt("BossRestDeckAttackNum" + tagNo);
		//攻撃下降パラメータ
		{
			int i = 0;
			int parameter = 0;
			m_AttackDownList.Clear();
			
			// Reads keys 000, 001 and onward until a value is not positive. A saved list [30, 20]
			// is read from keys 000 and 001, and reading stops at the 0 stored under 002.
			do 
			{
				parameter = McPrefs.GetInt("BossAttackDown" + (i).ToString("D3") + tagNo);
				if (parameter > 0)
				{
					m_AttackDownList.Add(parameter);
				}
				i++;
			}while(parameter > 0);
		}
		//防御下降パラメータ
		{
			int i = 0;
			int parameter = 0;
			m_DefenseDownList.Clear();
			
			do 
			{
				// Uses the same zero-terminated scheme as the attack down list.
				parameter = McPrefs.GetInt("BossDefenseDown" + (i).ToString("D3") + tagNo);
				if (parameter > 0)
				{
					m_DefenseDownList.Add(parameter);
				}
				i++;
			}while(parameter > 0);
		}
		//速度下降パラメータ
		{
			int i = 0;
			int parameter = 0;
			m_SpeedDownList.Clear();
			
			do 
			{
				parameter = McPrefs.GetInt("BossSpeedDown" + (i).ToString("D3") + tagNo);
				if (parameter > 0)
				{
					m_SpeedDownList.Add(parameter);
				}
				i++;
			}while(parameter > 0);
		}
		
		m_StunPoint = McPrefs.GetFloat("BossStunPoint" + tagNo);
		m_StunTime = McPrefs.GetFloat("BossStunTime" + tagNo);
		m_StunNum = McPrefs.GetInt("BossStunNum" + tagNo);
		m_BombLoopCount = McPrefs.GetInt("BossBombLoopCount" + tagNo);
		
		{
			int i = 0;
			int id = 0;
			m_UsedSkillIDList.Clear();
			do 
			{
				// An id of 0 or below ends the list, so such ids are never restored.
				id = McPrefs.GetInt("BossUsedSkillID" + (i).ToString("D3") + tagNo);
				if (id > 0)
				{
					m_UsedSkillIDList.Add(id);
				}
				i++;
			}while(id > 0);
		}
		{
			int i = 0;
			int skillIndex = 0;
			m_SkillWaitList.Clear();
			do 
			{
				skillIndex = McPrefs.GetInt("BossWaitSkill" + (i).ToString("D3") + tagNo);
				if (skillIndex > 0)
				{
					m_SkillWaitList.Add(skillIndex);
				}
				i++;
			}while(skillIndex > 0);
		}
		
		m_ActiveAttribute = (CommonDefine.EAttribute)McPrefs.GetInt("BossActiveAttribute" + tagNo);
		m_DamageCount = McPrefs.GetInt("BossDamageCount" + tagNo);
		m_StatusShieldNum = McPrefs.GetInt("BossStatusShieldNum" + tagNo);
		
		for(int i = 0 ; i < 3 ; ++i)
		{
			// These keys use the index unpadded and from 0, for example "BossSkillNeedTurn0_2".
			m_SkillNeedTurn[i] = McPrefs.GetInt("BossSkillNeedTurn" + i + tagNo);
		}
	}
	
	/// <summary>
	/// Writes the mutable state under keys suffixed with "_" and no, in the layout Load reads. It
	/// dereferences m_DatabaseBoss for the BossId key, so it needs a boss whose master record is
	/// assigned.
	/// </summary>
	public void Save(int no)
	{
		string tagNo = "_" + no.ToString();
		
		McPrefs.SetInt("BossId" + tagNo,m_DatabaseBoss.id);
		McPrefs.SetInt("BossNo" + tagNo, m_No);
		McPrefs.SetInt("BossPositionType" + tagNo, (int)m_PositionType);
		McPrefs.SetInt("BossHp" + tagNo, m_Hp);
		McPrefs.SetInt("BossSkullDropCount" + tagNo, m_DropCount);
		McPrefs.SetFloat("BossBombDropCount" + tagNo, m_DropTime);
		for (int i = 0; i < ATTACK_TYPE_NUM; i++)
		{
			McPrefs.SetInt("BossSkullBlastId" + (i + 1).ToString() + tagNo, m_SkullBlastId[i]);
			McPrefs.SetInt("BossSkullBlastCount" + (i + 1).ToString() + tagNo, m_SkullBlastCount[i]);
			McPrefs.SetInt("BossBombBlastId" + (i + 1).ToString() + tagNo, m_BombBlastId[i]);
			McPrefs.SetFloat("BossBombBlastCount" + (i + 1).ToString() + tagNo, m_BombBlastTime[i]);
		}
		//数値がカウントされた回数
		McPrefs.SetInt("BossRestAttackNum" + tagNo, m_RestAttackNum);
		McPrefs.SetInt("BossRestDeckAttackNum" + tagNo, m_RestDeckAttackNum);
		//攻撃下降パラメータ
		for(int i = 0 ; i < m_AttackDownList.Count + 1 ; i ++)
		{
			if(i < m_AttackDownList.Count)
			{
				McPrefs.SetInt("BossAttackDown" + (i).ToString("D3") + tagNo,m_AttackDownList[i]);
			}
			else
			{
				McPrefs.SetInt("BossAttackDown" + (i).ToString("D3") + tagNo,0);
			}
		}
		//防御下降パラメータ
		for(int i = 0 ; i < m_DefenseDownList.Count + 1 ; i ++)
		{
			if(i < m_DefenseDownList.Count)
			{
				McPrefs.SetInt("BossDefenseDown" + (i).ToString("D3") + tagNo,m_DefenseDownList[i]);
			}
			else
			{
				McPrefs.SetInt("BossDefenseDown" + (i).ToString("D3") + tagNo,0);
			}
		}
		//速度下降パラメータ
		for(int i = 0 ; i < m_SpeedDownList.Count + 1 ; i ++)
		{
			if(i < m_SpeedDownList.Count)
			{
				McPrefs.SetInt("BossSpeedDown" + (i).ToString("D3") + tagNo,m_SpeedDownList[i]);
			}
			else
			{
				McPrefs.SetInt("BossSpeedDown" + (i).ToString("D3") + tagNo,0);
			}
		}
		
		//スキルＩＤ
		for(int i = 0 ; i < m_UsedSkillIDList.Count + 1 ; i ++)
		{
			if(i < m_UsedSkillIDList.Count)
			{
				McPrefs.SetInt("BossUsedSkillID" + (i).ToString("D3") + tagNo,m_UsedSkillIDList[i]);
			}
			else
			{
				McPrefs.SetInt("BossUsedSkillID" + (i).ToString("D3") + tagNo,0);
			}
		}
		//スキル予備リスト
		for(int i = 0 ; i < m_SkillWaitList.Count + 1 ; i ++)
		{
			if(i < m_SkillWaitList.Count)
			{
				McPrefs.SetInt("BossWaitSkill" + (i).ToString("D3") + tagNo,m_SkillWaitList[i]);
			}
			else
			{
				McPrefs.SetInt("BossWaitSkill" + (i).ToString("D3") + tagNo,0);
			}
		}
		McPrefs.SetFloat("BossStunPoint" + tagNo, m_StunPoint);
		McPrefs.SetFloat("BossStunTime" + tagNo, m_StunTime);
		McPrefs.SetInt("BossStunNum" + tagNo, m_StunNum);
		McPrefs.SetInt("BossBombLoopCount" + tagNo, m_BombLoopCount);
		McPrefs.SetInt("BossActiveAttribute" + tagNo, (int)m_ActiveAttribute);
		McPrefs.SetInt("BossDamageCount" + tagNo, m_DamageCount);
		McPrefs.SetInt("BossStatusShieldNum" + tagNo, m_StatusShieldNum);
		
		for(int i = 0 ; i < 3 ; ++i)
		{
			McPrefs.SetInt("BossSkillNeedTurn" + i + tagNo, m_SkillNeedTurn[i]);
		}
	}
	
	/// <summary>
	/// Returns every field to its neutral state: blast slots are freed with id -1, HP, attack and
	/// defense are set to 1, level to LEVEL_MIN, and new empty lists replace the old ones. A list
	/// obtained earlier through usedSkillIDList is therefore no longer this object's list.
	/// </summary>
	public void Reset()
	{
		m_DatabaseBoss = null;
		m_DatabaseBossAttack = null;
		m_CurrentAttack = null;
		m_Level = LEVEL_MIN;
		m_HpMax = 1;
		m_Hp = m_HpMax;
		m_Attack = 1;
		m_Defense = 1;
		m_No = 0;
		m_PositionType = BossData.EEnemyPosition.eSTATE_ENEMY_POS_NONE;
		m_DropCount = 0;
		m_DropTime = 0.0f;
		m_SkullDropNum = 0;
		m_BombDropNum = 0;
		for (int i = 0; i < ATTACK_TYPE_NUM; i++)
		{
			m_SkullBlastId[i] = -1;
			m_SkullBlastCount[i] = 0;
			m_BombBlastId[i] = -1;
			m_BombBlastTime[i] = 0.0f;
		}
		m_RestAttackNum = 0;
		m_RestDeckAttackNum = 0;
		m_StunPoint = 0.0f;
		m_StunTime = 0.0f;
		m_StunNum = 0;
		m_ActiveAttribute = CommonDefine.EAttribute.eATTR_NONE;
		m_DamageCount = 0;
		m_StatusShieldNum = 0;
		m_BombLoopCount = 0;
		m_AttackDownList = new List<int>();
		m_DefenseDownList = new List<int>();
		m_SpeedDownList = new List<int>();
		m_UsedSkillIDList = new List<int>();
		m_SkillWaitList = new List<int>();
		
		for(int i = 0 ; i < 3 ; ++i)
		{
			m_SkillNeedTurn[i] = 0;
		}
	}
	
	/// <summary>
	/// Derives the stats from the master record and resets the battle counters; databaseBoss and
	/// databaseBossAttack must be assigned first. Blast slots, drop serials, bombLoopCount and the
	/// big skull and bomb flags are left as they are.
	/// </summary>
	public void SetParam()
	{
		m_Level = m_DatabaseBoss.level;
		int level_ratio = m_Level - 1;
		int level_range = LEVEL_MAX - 1;
		// Linear interpolation by level with integer division. With hpMin 1000 and hpMax 10000,
		// level 50 gives 1000 + 9000*49/98 = 5500.
		m_HpMax = m_DatabaseBoss.hpMin + ((m_DatabaseBoss.hpMax - m_DatabaseBoss.hpMin) * level_ratio / level_range);
		m_Hp = m_HpMax;
		m_Attack = m_DatabaseBoss.attackMin + ((m_DatabaseBoss.attackMax - m_DatabaseBoss.attackMin) * level_ratio / level_range);
		m_Defense = m_DatabaseBoss.defenseMin + ((m_DatabaseBoss.defenseMax - m_DatabaseBoss.defenseMin) * level_ratio / level_range);
		// Element 0 is the starting candidate and must exist, because the loop below reads its
		// restHpRatio.
		m_CurrentAttack = m_DatabaseBossAttack[0];
		if(m_CurrentAttack == null)
		{
			DebugCommon.Assert(false,"database attack = null");
		}
		m_SkillId1 = m_DatabaseBoss.activeSkillId1;
		m_SkillId2 = m_DatabaseBoss.activeSkillId2;
		m_SkillId3 = m_DatabaseBoss.activeSkillId3;
		
		// Keeps the attack with the highest restHpRatio, and the earlier one on ties. For example,
		// ratios [50, 100, 30] select element 1.
		for (int i = 1; i < m_DatabaseBossAttack.Length; i++)
		{
			if(m_DatabaseBossAttack[i] != null && m_CurrentAttack.restHpRatio < m_DatabaseBossAttack[i].restHpRatio){
				m_CurrentAttack = m_DatabaseBossAttack[i];
			}
		}
		m_DropCount = 0;
		m_DropTime = 0.0f;
		m_ActiveAttribute = m_DatabaseBoss.attribute;
		m_DamageCount = 0;
		m_StatusShieldNum = 0;
		m_RestAttackNum = 0;
		m_RestDeckAttackNum = 0;
		m_StunPoint = 0.0f;
		m_StunTime = 0.0f;
		m_StunNum = 0;
		m_AttackDownList.Clear();
		m_DefenseDownList.Clear();
		m_SpeedDownList.Clear();
		m_UsedSkillIDList.Clear();
		m_SkillWaitList.Clear();
		
		for(int i = 0 ; i < 3 ; ++i)
		{
			m_SkillNeedTurn[i] = 0;
		}
	}
	
	/// <summary>
	/// eATTACK_TYPE_NONE has value 0, which AddBlastCount's default treats as no override. COIN
	/// variants use the skull slots and BOMB variants use the bomb slots.
	/// </summary>
	public enum EAttackType
	{
		eATTACK_TYPE_NONE,
		eATTACK_TYPE_COIN,
		eATTACK_TYPE_BOMB,
		eATTACK_TYPE_COIN_LOOP,
		eATTACK_TYPE_BOMB_LOOP,
		eATTACK_TYPE_BIG_SKULL,
		eATTACK_TYPE_BIG_BOMB,
		
		eATTACK_TYPE_NUM,
	}
	
	//攻撃データ出現条件タイプ
	public enum EAttackPreType
	{
		/// <summary>
		/// TIME drives m_DropTime and COIN_NUM drives m_DropCount; the other values leave both
		/// countdowns untouched in this class.
		/// </summary>
		eATTACK_PRE_TYPE_NONE,
		eATTACK_PRE_TYPE_TIME,
		eATTACK_PRE_TYPE_COIN_NUM,
		eATTACK_PRE_TYPE_HP,
		
		eATTACK_PRE_TYPE_NUM,
	}
	
	//出現位置
	public enum EEnemyPosition
	{
		/// <summary>
		/// NONE is -1 so that CENTER starts at 0, matching the position numbers noted on m_No.
		/// </summary>
		eSTATE_ENEMY_POS_NONE = -1,
		eSTATE_ENEMY_POS_CENTER,
		eSTATE_ENEMY_POS_2L,
		eSTATE_ENEMY_POS_2R,
		eSTATE_ENEMY_POS_3L,
		eSTATE_ENEMY_POS_3R,
		
		eSTATE_ENEMY_POS_MAX,
	}
	
	/// <summary>
	/// Switches to attack unless it has the same id or the same restHpRatio as the current one, so
	/// only a move to a different HP band takes effect. The matching countdown is lowered to the
	/// new threshold but never raised: an m_DropTime of 8 with a new param of 5 becomes 5, while 3
	/// stays 3.
	/// </summary>
	public void ChangeCurrentAttack(DatabaseBossAttack attack)
	{
		if(m_CurrentAttack.id == attack.id || m_CurrentAttack.restHpRatio == attack.restHpRatio)
		{
			return;
		}
		
		m_CurrentAttack = attack;
		
		switch (m_CurrentAttack.attackPreType) 
		{
		case BossData.EAttackPreType.eATTACK_PRE_TYPE_TIME:
		{
			m_DropTime = Mathf.Min(this.m_DropTime, (float)m_CurrentAttack.attackPreParam);
		}
			break;
		case BossData.EAttackPreType.eATTACK_PRE_TYPE_COIN_NUM:
		{
			m_DropCount = Mathf.Min(this.m_DropCount, m_CurrentAttack.attackPreParam);
		}
			break;
		}
	}
	
	/// <summary>
	/// Caps at m_HpMax; a negative _add is applied with no lower bound.
	/// </summary>
	public void AddHp(int _add)
	{
		m_Hp += _add;
		m_Hp = Mathf.Min(m_Hp, m_HpMax);
	}
	
	/// <summary>
	/// Floors HP at 0. The boss managers are updated only on the call that takes HP from above zero
	/// to zero; later hits on a dead boss skip that block.
	/// </summary>
	public void SubHp(int _sub)
	{
		int hp = m_Hp;
		m_Hp -= _sub;
		if(m_Hp < 0)
		{
			m_Hp = 0;
		}
		
		//	次点で死ぬ場合も死亡フラグたてる
		if(hp > 0 && m_Hp <= 0)
		{
			BossDataManager bossDataManager = DataManager.Instance().bossDataManager;
			// no is this boss's m_No, used both as the lock-on target number and as the index into
			// bossUIList.
			bossDataManager.finalDeadEnemyNo = no;
			//照準けす処理
			if(bossDataManager.targetLockOn && bossDataManager.targetNo == no)
			{
				bossDataManager.targetLockOn = false;
				
				UIBoss ui = BossManager.Instance().bossUIList[no];
				ui.SetTargetSignVisible(false);
				
				BossManager.Instance().SetBombCursorVisible(no,false);
			}
			
			//照準の自動切替
			BossManager.Instance().AutoTargetEnemy();
			
			//	全滅したら死んだことにしない
			if(DataManager.Instance().bossDataManager.GetTotalHP() > 0)
			{
				// DefeatEnemy is skipped when the total HP of all bosses is 0, so the last boss to
				// fall is not reported here.
				BossManager.Instance().DefeatEnemy(no);
			}
		}
	}
	
	public bool IsDead()
	{
		bool isDead = m_Hp <= 0 ? true : false;
		return isDead;
	}

	/// <summary>
	/// Refills the countdown that the current attack's precondition uses, taking the value from
	/// attackPreParam; other precondition types change nothing. The current attack must not be
	/// null.
	/// </summary>
	public void ResetDropCount()
	{
		switch (m_CurrentAttack.attackPreType) 
		{
		case BossData.EAttackPreType.eATTACK_PRE_TYPE_TIME:
		{
			m_DropTime = m_CurrentAttack.attackPreParam;
		}
			break;
		case BossData.EAttackPreType.eATTACK_PRE_TYPE_COIN_NUM:
		{
			m_DropCount = m_CurrentAttack.attackPreParam;
		}
			break;
		}
	}

	/// <summary>
	/// Does nothing while stunned; otherwise counts one drop off, but only when the precondition is
	/// COIN_NUM.
	/// </summary>
	public void SubSkullDropCount()
	{
		if (stunTime > 0) return;
		
		if (m_CurrentAttack.attackPreType == BossData.EAttackPreType.eATTACK_PRE_TYPE_COIN_NUM)
		{
			m_DropCount--;
		}
	}

	/// <summary>
	/// Frozen the same way while stunned. It subtracts deltaTime only under a TIME precondition, so
	/// m_DropTime can fall below zero until ResetDropCount refills it.
	/// </summary>
	public void SubBombDropCount(float deltaTime)
	{
		if (stunTime > 0) return;
		
		if (m_CurrentAttack.attackPreType == BossData.EAttackPreType.eATTACK_PRE_TYPE_TIME)
		{
			m_DropTime -= deltaTime;
		}
	}
	
	/// <summary>
	/// Places a new skull or bomb in the first free slot and returns its serial, which callers pass
	/// to the Get, Set and Clear blast methods. A non-zero attackType is written into
	/// m_CurrentAttack.attackType, so the override stays in effect for later calls and for the loop
	/// checks. Types outside the listed cases change nothing and return 0.
	/// </summary>
	public int AddBlastCount(BossData.EAttackType attackType = 0)
	{
		int retNum = 0;
		
		//	射撃スキルの場合のみ、攻撃種類を上書きする
		if(attackType != 0)
		{
			m_CurrentAttack.attackType = attackType;
		}
		
		switch (m_CurrentAttack.attackType)
		{
		case BossData.EAttackType.eATTACK_TYPE_COIN:
		case BossData.EAttackType.eATTACK_TYPE_COIN_LOOP:
		{
			// The serial, not the slot index, becomes the id. With slots [4, 5, -1, ...] and
			// m_SkullDropNum 6, serial 6 lands in slot 2.
			retNum = m_SkullDropNum;
			int id = -1;
			for (int i = 0; i < m_SkullBlastId.Length; i++)
			{
				if (m_SkullBlastId[i] == -1)
				{
					id = i;
					break;
				}
			}
			if (id == -1)
			{
				DebugCommon.Assert(false,"skull coin warning");
			}
			m_SkullBlastId[id] = retNum;
			// Integer Random.Range excludes its upper bound, hence the +1: min 3 and max 5 give a
			// count of 3, 4 or 5.
			int time = UnityEngine.Random.Range(m_CurrentAttack.attackTimeMin, m_CurrentAttack.attackTimeMax + 1);
			m_SkullBlastCount[id] = time;
			m_SkullDropNum++;
		}
			break;
		case BossData.EAttackType.eATTACK_TYPE_BOMB:
		case BossData.EAttackType.eATTACK_TYPE_BOMB_LOOP:
		{
			retNum = m_BombDropNum;
			int id = -1;
			for (int i = 0; i < m_BombBlastId.Length; i++)
			{
				if (m_BombBlastId[i] == -1)
				{
					id = i;
					break;
				}
			}
			if (id == -1)
			{
				DebugCommon.Assert(false,"skull coin warning");
			}
			m_BombBlastId[id] = retNum;
			// Float Random.Range includes both ends, so no +1 is needed here.
			float time = UnityEngine.Random.Range((float)m_CurrentAttack.attackTimeMin, (float)m_CurrentAttack.attackTimeMax);
			m_BombBlastTime[id] = time;
			m_BombDropNum++;
		}
			break;
			
		case BossData.EAttackType.eATTACK_TYPE_BIG_SKULL:
			retNum = m_SkullDropNum;
			int skullId = -1;
			for (int i = 0; i < m_SkullBlastId.Length; i++)
			{
				if (m_SkullBlastId[i] == -1)
				{
					skullId = i;
					break;
				}
			}
			if (skullId == -1)
			{
				DebugCommon.Assert(false,"big skull warning");
			}
			m_SkullBlastId[skullId] = retNum;
			BossDataManager skullBDM = DataManager.Instance().bossDataManager;
			int skullBigSkullNum = -1;
			// The loop has no break, so the last matching skill entry wins. Its skillParam1
			// becomes a fixed blast count in place of a random one.
			for(int i = 0 ; i < skullBDM.databaseBossSkill.Length ; ++i)
			{
				if(skullBDM.databaseBossSkill[i].skillId == (int)BossSkillManager.ESkillID.eSKILL_CHIP_SKULL_BIG)
				{
					skullBigSkullNum = i;
				}
			}
			int skullBigSkullCount = skullBDM.databaseBossSkill[skullBigSkullNum].skillParam1;
			m_SkullBlastCount[skullId] = skullBigSkullCount;
			m_SkullDropNum++;
			break;
			
		case BossData.EAttackType.eATTACK_TYPE_BIG_BOMB:
			retNum = m_BombDropNum;
			int bombId = -1;
			for (int i = 0; i < m_BombBlastId.Length; i++)
			{
				if (m_BombBlastId[i] == -1)
				{
					bombId = i;
					break;
				}
			}
			if (bombId == -1)
			{
				DebugCommon.Assert(false,"big bomb warning");
			}
			m_BombBlastId[bombId] = retNum;
			BossDataManager bombBDM = DataManager.Instance().bossDataManager;
			int bombBigBombNum = -1;
			for(int i = 0 ; i < bombBDM.databaseBossSkill.Length ; ++i)
			{
				if(bombBDM.databaseBossSkill[i].skillId == (int)BossSkillManager.ESkillID.eSKILL_CHIP_BOMB_BIG)
				{
					bombBigBombNum = i;
				}
			}
			// The big bomb's blast time likewise comes from the last matching skill's skillParam1,
			// converted to float.
			float bombBigBombTime = bombBDM.databaseBossSkill[bombBigBombNum].skillParam1;
			m_BombBlastTime[bombId] = bombBigBombTime;
			m_BombDropNum++;
			break;
		}
		return retNum;
	}
	
	/// <summary>
	/// Removes the slot that holds serial no and shifts the later slots forward, so free slots stay
	/// at the end: ids [4, 5, 6, -1] with no 5 become [4, 6, -1, -1]. An unknown serial, or a type
	/// outside the three listed per kind, leaves the arrays unchanged.
	/// </summary>
	public void ClearBlastCount(BossData.EAttackType type, int no)
	{
		switch(type)
		{
		case (BossData.EAttackType.eATTACK_TYPE_COIN):
		case (BossData.EAttackType.eATTACK_TYPE_COIN_LOOP):
		case (BossData.EAttackType.eATTACK_TYPE_BIG_SKULL):
		{
			int targetNo = -1;
			// 指定したナンバーを検索する
			for(int i = 0 ; i < m_SkullBlastCount.Length ; i++)
			{
				if(no == m_SkullBlastId[i])
				{
					targetNo = i;
					break;
				}
			}
			
			//なければ失敗
			if(targetNo == -1)
			{
				break;
			}

			//該当IDをへらし、後半の要素を繰り上げる
			//そして最後の要素を-1にする
			for(int i = targetNo ; i < m_SkullBlastCount.Length-1 ; i++)
			{
				m_SkullBlastId[i] = m_SkullBlastId[i+1];
				m_SkullBlastCount[i] = m_SkullBlastCount[i+1];
			}
			m_SkullBlastId[m_SkullBlastCount.Length-1] = -1;
			m_SkullBlastCount[m_SkullBlastCount.Length-1] = 0;
		}
		break;
		case (BossData.EAttackType.eATTACK_TYPE_BOMB):
		case (BossData.EAttackType.eATTACK_TYPE_BOMB_LOOP):
		case (BossData.EAttackType.eATTACK_TYPE_BIG_BOMB):
		{
			int targetNo = -1;
			// 指定したナンバーを検索する
			for(int i = 0 ; i < m_BombBlastTime.Length ; i++)
			{
				if(no == m_BombBlastId[i])
				{
					targetNo = i;
					break;
				}
			}
			
			//なければ失敗
			if(targetNo == -1)
			{
				break;
			}
			
			//該当IDをへらし、後半の要素を繰り上げる
			//そして最後の要素を-1にする
			for(int i = targetNo ; i < m_BombBlastTime.Length-1 ; i++)
			{
				m_BombBlastId[i] = m_BombBlastId[i+1];
				m_BombBlastTime[i] = m_BombBlastTime[i+1];
			}
			m_BombBlastId[m_BombBlastId.Length-1] = -1;
			m_BombBlastTime[m_BombBlastTime.Length-1] = 0.0f;
		}
			break;
		}
	}
	
	/// <summary>
	/// Counts occupied skull slots down by one per call and changes nothing while stunned. Counts
	/// may go below zero, and this class does not act on that.
	/// </summary>
	public void SubSkullBlastCount()
	{
		if (stunTime > 0) return;
		
		for (int i = 0; i < m_SkullBlastCount.Length - 1; i++)
		{
			if (m_SkullBlastId[i] != -1)
			{
				m_SkullBlastCount[i]--;
			}
		}
	}

	/// <summary>
	/// Subtracts deltaTime from occupied bomb slots and is frozen while stunned, like the skull
	/// version.
	/// </summary>
	public void SubBombBlastCount(float deltaTime)
	{
		if (stunTime > 0) return;
		
		for (int i = 0; i < m_BombBlastTime.Length - 1; i++)
		{
			if (m_BombBlastId[i] != -1)
			{
				m_BombBlastTime[i] -= deltaTime;
			}
		}
	}
	
	/// <summary>
	/// Returns the count for serial no, or -1 when no slot holds that serial.
	/// </summary>
	public int GetSkullBlastCount(int no)
	{
		int targetNo = -1;
		int count = -1;
		for(int i = 0 ; i < m_SkullBlastCount.Length ; i++)
		{
			if(no == m_SkullBlastId[i])
			{
				targetNo = i;
				break;
			}
		}
		if(0 <= targetNo && targetNo < m_SkullBlastCount.Length)
		{
			count = m_SkullBlastCount[targetNo];
		}
		return count;
	}
	
	/// <summary>
	/// Overwrites the count for serial no; an unknown serial is ignored.
	/// </summary>
	public void SetSkullBlastCount(int no, int count)
	{
		int targetNo = -1;
		for(int i = 0 ; i < m_SkullBlastCount.Length ; i++)
		{
			if(no == m_SkullBlastId[i])
			{
				targetNo = i;
				break;
			}
		}
		if(0 <= targetNo && targetNo < m_SkullBlastCount.Length)
		{
			m_SkullBlastCount[targetNo] = count;
		}
	}
	
	/// <summary>
	/// Returns the index of the first free slot. Because ClearBlastCount keeps used slots packed,
	/// this equals the number of pending skulls, and it is 10 when every slot is full.
	/// </summary>
	public int GetSkullNum()
	{
		int length = m_SkullBlastId.Length;
		for(int i = 0 ; i < m_SkullBlastId.Length ; i++)
		{
			if(m_SkullBlastId[i] == -1)
			{
				length = i;
				break;
			}
		}

		return length;
	}
	
	/// <summary>
	/// Returns the remaining time for serial no, or -1 when no slot holds that serial.
	/// </summary>
	public float GetBombBlastTime(int no)
	{
		int targetNo = -1;
		float count = -1.0f;
		for(int i = 0 ; i < m_BombBlastTime.Length ; i++)
		{
			if(no == m_BombBlastId[i])
			{
				targetNo = i;
				break;
			}
		}
		if(0 <= targetNo && targetNo < m_BombBlastTime.Length)
		{
			count = m_BombBlastTime[targetNo];
		}
		return count;
	}
	
	public void SetBombBlastTime(int no, float time)
	{
		int targetNo = -1;
		for (int i = 0; i < m_BombBlastTime.Length; i++)
		{
			if (no == m_BombBlastId[i])
			{
				targetNo = i;
				break;
			}
		}
		if (0 <= targetNo && targetNo < m_BombBlastTime.Length)
		{
			m_BombBlastTime[targetNo] = time;
		}
	}
	
	/// <summary>
	/// Counts pending bombs by the same first-free-slot rule as GetSkullNum.
	/// </summary>
	public int GetBombNum()
	{
		int length = m_BombBlastId.Length;
		for(int i = 0 ; i < m_BombBlastId.Length ; i++)
		{
			if(m_BombBlastId[i] == -1)
			{
				length = i;
				break;
			}
		}
		
		return length;
	}

	/// <summary>
	/// Adds one pending attack and stores isAllAttack, so the flag reflects only the latest call.
	/// While the debug menu's boss-move switch is on, the call is ignored.
	/// </summary>
	public void AddAttackNum(bool isAllAttack = false)
	{
		// デバッグボス移動中に固定にする
		if(DebugMenu.Instance())
		{
			bool bossMove = (bool)DebugMenu.Instance().GetChildDebugValue(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_GAME, (int)DebugMenu.EDebugValueGame.eBOSS_MOVE);
			if(bossMove)
			{
				return;
			}
		}
		
		m_IsAllAttack = isAllAttack;
		m_RestAttackNum++;
	}
	
	/// <summary>
	/// Clears the normal and deck attack counters together.
	/// </summary>
	public void ResetAttackNum()
	{
		m_RestAttackNum = 0;
		m_RestDeckAttackNum = 0;
	}
	
	public void AddDeckAttackNum()
	{
		m_RestDeckAttackNum++;
	}
	
	//	スタン値を加算し、スタンしたかを返す
	public bool AddStunPoint(float point)
	{
		// During a tutorial that is not in its battle state, points are dropped and false is
		// returned. A stun starts only when this addition crosses the maximum from below, so
		// adding to a gauge already at or above the maximum returns false.
		bool ret = false;
		
		// チュートリアル中の演出中は処理を行わない
		if(PusherManager.Instance().battleTutorial != null && 
			PusherManager.Instance().battleTutorial.state != PusherBattleTutorial.ETutorialBattleState.eSTATE_BATTLE)
		{
			return ret;
		}
		
		float currentStunPoint = m_StunPoint;		//	加算前スタン値を記録
		m_StunPoint += point;
		float maxStunPoint = GetStunPointMax();			//	最大スタン値
		
		//	sp加算で最大スタン値以上になったら気絶にする
		if(m_StunPoint >= maxStunPoint && currentStunPoint < maxStunPoint)
		{
			//	スタンタイム設定
			m_StunTime = GetStunTimeMax();
			
			//	アビリティによるスタンタイム増減
			m_StunTime += AddStunTimeByPassiveSkill();
			
			//	気絶回数を加算
			m_StunNum++;
			// GetStunTimeMax above is evaluated before m_StunNum is raised and while the old
			// m_StunTime is still in place. With a base time of 10 and two earlier stuns, the time
			// is 10 * 0.7 = 7, plus the passive bonus.
			ret = true;
		}
		
		return ret;
	}
	
	//	スタン値を減算する
	public void SubStunPoint(float point)
	{
		//	スタン値がＭＡＸかスタン中なら減算処理は行わない
		if(m_StunTime <= 0 && m_StunPoint < GetStunPointMax())
		{
			//	スタン値を減算する
			int stunNum = m_StunNum;
			if(m_StunTime > 0)
			{
				stunNum -= 1;
			}
			
			if(stunNum > 0)
			{
				if(stunNum > STUN_TOLERANCE_MAX)
				{
					stunNum = STUN_TOLERANCE_MAX;
				}
				// Drain grows by 5% per earlier stun, capped at four stuns. For example, 10 points
				// after two stuns remove 10 * 1.1 = 11.
				point *= 1.0f + 0.05f * stunNum;
			}
			
			m_StunPoint -= point;
			
			//スタンポイントが0を下回ったらスタンポイントを0に
			if(0 > m_StunPoint)
			{
				m_StunPoint = 0;
			}
		}
	}
	
	//	スタン値最大値を取得する
	public float GetStunPointMax()
	{
		// Tolerance counts only stuns before the current one, so a running stun is excluded. The
		// base is scaled by 0.8 + 0.3n with n capped at 4: a base of 100 gives 100 with no earlier
		// stun, 110 after one and 200 after four or more.
		float stunPoint = m_DatabaseBoss.stunPoint;
		int stunNum = m_StunNum;
		if(m_StunTime > 0)
		{
			stunNum -= 1;
		}
		if(stunNum > 0)
		{
			if(stunNum > STUN_TOLERANCE_MAX)
			{
				stunNum = STUN_TOLERANCE_MAX;
			}
			stunPoint *= 0.8f + 0.3f * stunNum;
		}
		return stunPoint;
	}
	
	//	スタン時間を減算する
	//	スタン時間が0以下になった場合はtrue
	public bool SubStunTime(float delta)
	{
		// Returns true only on the call that takes the timer from above zero to zero or below, and
		// that call also empties the stun gauge. When not stunned it does nothing and returns
		// false.
		bool ret = false;
		if(m_StunTime > 0)
		{
			m_StunTime -= delta;
			if(m_StunTime <= 0)
			{
				ret = true;
				//スタンポイントをリセットし
				m_StunPoint = 0;
			}
		}
		return ret;
	}
	
	//	スタン時間最大値を取得する
	public float GetStunTimeMax()
	{
		// Stuns get shorter as tolerance builds. The base time is scaled by 0.9 - 0.1n, which is
		// 0.8 after one earlier stun and 0.5 from four on.
		float stunTime = m_DatabaseBoss.stunTime;
		int stunNum = m_StunNum;
		if(m_StunTime > 0)
		{
			stunNum -= 1;
		}
		if(stunNum > 0)
		{
			if(stunNum > STUN_TOLERANCE_MAX)
			{
				stunNum = STUN_TOLERANCE_MAX;
			}
			float b = 0.9f - (0.1f * stunNum);
			stunTime *= b;
		}
		return stunTime;
	}
	
	//	ダウンリストに追加する
	public void AddAttackDown(int param, int num)
	{
		// Appends num copies of param, one per stacked effect; a num of 0 or below adds nothing.
		for(int i = 0 ; i < num ; i++)
		{
			m_AttackDownList.Add(param);
		}
	}
	
	//	攻撃ダウンを削除する
	public void SubAttackDown( int index = 0 )
	{
		// Removes by index, defaulting to the oldest entry; out-of-range indices are ignored.
		if(index < 0 || index >= m_AttackDownList.Count)
		{
			return;
		}
		m_AttackDownList.RemoveAt(index);
	}
	
	//	攻撃ダウンの数を確認する
	public int GetAttackDownNum()
	{
		return m_AttackDownList.Count;
	}
	
	//	攻撃ダウンを参照する(0.0f 〜 1.0f)で返す
	public float GetAttackDown(int index)
	{
		if(index < 0 || index >= m_AttackDownList.Count)
		{
			return 0.0f;
		}
		// Values are stored as percentages, so 30 is returned as 0.3; out-of-range indices give 0.
		return m_AttackDownList[index] / 100.0f;
	}
	
	//	ダウンリストに追加する
	public void AddDefenseDown(int param, int num)
	{
		for(int i = 0 ; i < num ; i++)
		{
			m_DefenseDownList.Add(param);
		}
	}
	
	//	防御ダウンを削除する
	public void SubDefenseDown( int index = 0 )
	{
		if(index < 0 || index >= m_DefenseDownList.Count)
		{
			return;
		}
		m_DefenseDownList.RemoveAt(index);
	}
	
	//	防御ダウンの数を確認する
	public int GetDefenseDownNum()
	{
		return m_DefenseDownList.Count;
	}
	
	//	防御ダウンを参照する(0.0f 〜 1.0f)で返す
	public float GetDefenseDown(int index)
	{
		if(index < 0 || index >= m_DefenseDownList.Count)
		{
			return 0.0f;
		}
		return m_DefenseDownList[index] / 100.0f;
	}
	
	//	ダウンリストに追加する
	public void AddSpeedDown(int param, int num)
	{
		for(int i = 0 ; i < num ; i++)
		{
			m_SpeedDownList.Add(param);
		}
	}
	
	//	速度ダウンを削除する
	public void SubSpeedDown( int index = 0 )
	{
		if(index < 0 || index >= m_SpeedDownList.Count)
		{
			return;
		}
		m_SpeedDownList.RemoveAt(index);
	}
	
	//	速度ダウンの数を確認する
	public int GetSpeedDownNum()
	{
		return m_SpeedDownList.Count;
	}
	
	//	speed ダウンを参照する
	public int GetSpeedDown(int index)
	{
		if(index < 0 || index >= m_SpeedDownList.Count)
		{
			return 0;
		}
		// Unlike the attack and defense getters, this returns the raw stored integer without
		// dividing by 100.
		return m_SpeedDownList[index];
	}

	//	アビリティによるスタン増減
	public float AddStunTimeByPassiveSkill()
	{
		// Sums param1 / 100 over every active passive card from leader through friend that has the
		// stun-time-up skill. AddStunPoint adds this sum directly to m_StunTime, so two cards with
		// param1 50 add 1.0.
		PlayerData player = DataManager.Instance().playerData;
		float ratio = 0.0f;
		
		//	出撃カードの発動アビリティを取得する
		for(int i = (int)PlayerData.EEnablePassiveCard.ePASSIVE_LEADER ; i <= (int)PlayerData.EEnablePassiveCard.ePASSIVE_FRIEND ; i++)
		{
			CardData card = player.GetEnablePassiveCard((PlayerData.EEnablePassiveCard)i);
			// Cards with an id of 0 or below are skipped.
			if(card != null && card.databaseCard.cardId > 0)
			{	
				DatabasePassiveSkill passiveSkill = card.GetPassiveSkill();
				
				if(passiveSkill != null &&
					passiveSkill.skillType == PassiveSkillManager.EPassiveSkillType.eSKILL_STUN_TIME_UP)
				{
					//	％値に直して足しこみます
					ratio += (float)passiveSkill.param1 / 100.0f;
				}
			}
		}
		return ratio;
	}
	
	// ループ攻撃タイプのカウント追加
	public void AddBombLoopCount()
	{
		// Counts one loop round only while the current attack is a coin or bomb loop type; other
		// types leave the counter unchanged.
		if(m_CurrentAttack != null)
		{
			if(m_CurrentAttack.attackType == EAttackType.eATTACK_TYPE_BOMB_LOOP || m_CurrentAttack.attackType == EAttackType.eATTACK_TYPE_COIN_LOOP)
			{
				m_BombLoopCount++;
			}
		}
	}
	
	// ループ攻撃タイプのカウントをリセット
	public void ResetBombLoopCount()
	{
			m_BombLoopCount = 0;
		
	}
	
	// 次のループ技に移行できるか
	public bool IsBombLoopNext()
	{
		bool flag = false;
		if(m_CurrentAttack != null)
		{
			if(m_CurrentAttack.attackType == EAttackType.eATTACK_TYPE_BOMB_LOOP || m_CurrentAttack.attackType == EAttackType.eATTACK_TYPE_COIN_LOOP)
			{
				// True once the count reaches the attack's bombLoop, so a bombLoop of 0 makes any
				// loop attack ready at once.
				if(m_BombLoopCount >= m_CurrentAttack.bombLoop)
				{
					flag = true;
				}
			}
		}
		return flag;
	}
	
	// 次のループ技に移行
	public void ChangeBombLoopNext()
	{
		// Picks the next loop attack in the same HP band. Among entries of a loop type that share
		// restHpRatio, it takes the first in array order whose id exceeds the current one, or else
		// the first such entry found. With loop ids 11, 12 and 13 in that order, 12 moves to 13
		// and 13 wraps to 11; the new attack's countdown is then refilled.
		m_BombLoopCount = 0;
		if(m_CurrentAttack != null)
		{
			bool isChange = false;
			int currentId = m_CurrentAttack.id;
			int currentRatio = m_CurrentAttack.restHpRatio;
			DatabaseBossAttack newAttack = null;
			for(int i = 0 ; i < m_DatabaseBossAttack.Length ; ++i)
			{
				if(m_DatabaseBossAttack[i] != null && m_DatabaseBossAttack[i].restHpRatio == currentRatio)
				{
					if(m_DatabaseBossAttack[i].attackType == EAttackType.eATTACK_TYPE_BOMB_LOOP || m_DatabaseBossAttack[i].attackType == EAttackType.eATTACK_TYPE_COIN_LOOP)
					{
						if(!isChange)
						{
							newAttack = m_DatabaseBossAttack[i];
							isChange = true;
						}
						if(m_DatabaseBossAttack[i].id > currentId)
						{
							newAttack = m_DatabaseBossAttack[i];
							break;
						}
					}
				}
			}
			m_CurrentAttack = newAttack;
			ResetDropCount();
		}
	}
	
	//	スタン表示かどうか
	//	ボスのスタンは初期化されていない時がある為、
	//	nullチェックを必要としない関数
	public bool IsStunVisible()
	{
		// A level 2 holder always sees the stun. A level 1 holder sees it in monster mode, and in
		// other modes only on bosses whose m_No differs from GetLeaderArrayNo.
		bool ret = false;
		
		//	バフ表示レベル２がOKならＯＫ
		if(_IsStunVisibleLevel2())
		{
			ret = true;
		}
		//	レベル１ＯＫで更にチュートリアル中でなく、対象が自分ならＯＫ
		else if(_IsStunVisibleLevel1())
		{
			//	連射モードの場合、自分を外す
			if(PusherManager.Instance().pusherBattle.mode == PusherBattle.EBattleMode.eMODE_MONSTER)
			{
				ret = true;
			}
			else if(m_No != DataManager.Instance().bossDataManager.GetLeaderArrayNo())
			{
				ret = true;
			}
		}		return ret;
	}
	
	//	バフ表示レベル１の所持者かどうか
	private bool _IsStunVisibleLevel1()
	{
		// True when any active passive card from leader to friend has the level 1 stun scope
		// skill; the level 2 check below works the same way.
		bool ret = false;
		
		PlayerData player = DataManager.Instance().playerData;
		
		//	出撃カードの発動アビリティを取得する
		for(int i = (int)PlayerData.EEnablePassiveCard.ePASSIVE_LEADER ; i <= (int)PlayerData.EEnablePassiveCard.ePASSIVE_FRIEND ; i++)
		{
			CardData card = player.GetEnablePassiveCard((PlayerData.EEnablePassiveCard)i);
			if(card != null && card.databaseCard.cardId > 0)
			{	
				DatabasePassiveSkill passiveSkill = card.GetPassiveSkill();
				
				if(passiveSkill != null &&
					passiveSkill.skillType == PassiveSkillManager.EPassiveSkillType.eSKILL_STUN_SCOPE_LV1)
				{
					//	Lv1が所持しているのでTRUE
					ret = true;
					break;
				}
			}
		}
		
		return ret;
	}
	
	//	バフ表示レベル２の所持者かどうか
	private bool _IsStunVisibleLevel2()
	{
		bool ret = false;
		
		PlayerData player = DataManager.Instance().playerData;
		
		//	出撃カードの発動アビリティを取得する
		for(int i = (int)PlayerData.EEnablePassiveCard.ePASSIVE_LEADER ; i <= (int)PlayerData.EEnablePassiveCard.ePASSIVE_FRIEND ; i++)
		{
			CardData card = player.GetEnablePassiveCard((PlayerData.EEnablePassiveCard)i);
			if(card != null && card.databaseCard.cardId > 0)
			{	
				DatabasePassiveSkill passiveSkill = card.GetPassiveSkill();
				
				if(passiveSkill != null &&
					passiveSkill.skillType == PassiveSkillManager.EPassiveSkillType.eSKILL_STUN_SCOPE_LV2)
				{
					//	Lv2が所持しているのでTRUE
					ret = true;
					break;
				}
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// Clears all three down lists at once and leaves the skill lists and shield count intact.
	/// </summary>
	public void ResetDownList()
	{
		m_AttackDownList.Clear();
		m_DefenseDownList.Clear();
		m_SpeedDownList.Clear();
	}

	//スキル使用回数に使用するIDをリストに追加
	public void AddUseSkillID(int skillID)
	{
		// Each use appends an entry, duplicates included, and IsLimitSkill counts those entries.
		m_UsedSkillIDList.Add(skillID);
	}
	
	//	スキルIDを削除する
	public void SubUseSkillID( int index = 0 )
	{
		if(index < 0 || index >= m_UsedSkillIDList.Count)
		{
			return;
		}
		m_UsedSkillIDList.RemoveAt(index);
	}

	//スキル使用回数に使用するIDをリセット
	public void ResetUsedSkillIDList()
	{
		m_UsedSkillIDList.Clear();
	}

	//	スキル使用の制限をかける
	public bool IsLimitSkill(int skillID,int limitNum)
	{
		// Counts the entries equal to skillID and reports the limit as reached when that count is
		// at least limitNum. A limitNum of 0 or less is always reached.
		bool ret = false;
		int skillNum = 0;
		
		for(int i = 0 ; i < m_UsedSkillIDList.Count ; i++){
			if(m_UsedSkillIDList[i] == skillID)
			{
				skillNum++;
			}
		}
		
		//	制限数と実行した回数が同じならもう実行してはいけない
		if(skillNum >= limitNum)
		{
			ret = true;
		}
		
		return ret;
	}
	
	//	スキル予備リストの追加
	public void AddSkillWaitList( int stateIndex )
	{
		// Appends to the end. GetSkillWaitList and SubSkillWaitList default to index 0, so the
		// list is consumed oldest first.
		m_SkillWaitList.Add(stateIndex);
	}
	
	//	スキル予備リストを削除する
	public void SubSkillWaitList( int index = 0 )
	{
		if(index < 0 || index >= m_SkillWaitList.Count)
		{
			return;
		}
		m_SkillWaitList.RemoveAt(index);
	}
	
	//	先頭のステート番号を取り出す
	public int GetSkillWaitList( int index = 0 )
	{
		// index must lie within the list; the assert reports an out-of-range index before the list
		// is read.
		if(index < 0 || index >= m_SkillWaitList.Count)
		{
			DebugCommon.Assert(false, "GetSkillWaitList index Over");
		}
		return m_SkillWaitList[index];
	}
	
	//	スキル予備リストをリセットする
	public void  ResetSkillWaitList()
	{
		m_SkillWaitList.Clear();
	}
	
	//	スキル予備リストのデータ量を取得する
	public int GetSkillWaitListCount()
	{
		int skillWaitListNum = m_SkillWaitList.Count;
		return skillWaitListNum;
	}

	//	耐性無効効果を増やす
	public void AddStatusShiledNum(int addShield)
	{
		// There is no clamping in either direction. The count can go negative, and IsStatusShield
		// then stays false until the count climbs back above zero.
		m_StatusShieldNum = m_StatusShieldNum + addShield;
	}
	
	//	耐性無効効果を減らす
	public void SubStatusShiledNum(int subShield = 1)
	{
		m_StatusShieldNum = m_StatusShieldNum - subShield;
	}
	
	//	耐性無効効果をリセットする
	public void ResetStatusShieldNum()
	{
		m_StatusShieldNum = 0;
	}
	
	//	耐性無効中かどうか
	public bool IsStatusShield()
	{
		return m_StatusShieldNum > 0;
	}
}
