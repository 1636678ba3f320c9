/*
 * Parses a tab-separated text asset into boss-skill records. Each record holds an ID, a name and a
 * description text, plus a skill type, firing timing and trigger condition typed by
 * BossSkillManager enums. It also holds two condition parameters, two skill parameters, a use
 * limit and a required turn count. Load builds each record with the constructor's defaults and
 * fills it column by column through the setters, with EBossSkillType mapping a column index to a
 * field. Unlike the boss-pattern loader, it does not skip empty or carriage-return cells, so every
 * cell present is parsed and assigned.
 */
using UnityEngine;
using System;

/// <summary>
/// ボススキルのステータス情報管理
/// </summary>
public class DatabaseBossSkill
{
	/// <summary>
	/// テーブルの項目
	/// </summary>
	private enum EBossSkillType
	{
		/// <summary>
		/// Values start at 0 and equal the tab column index, since Load casts the index directly;
		/// reordering members remaps columns.
		/// </summary>
		eTYPE_SKILL_ID,
		eTYPE_SKILL_NAME,
		eTYPE_SKILL_DETAIL,
		eTYPE_SKILL_TYPE,
		eTYPE_SKILL_TIMING,
		eTYPE_CONDITION,
		eTYPE_CONDITION_PARAM1,
		eTYPE_CONDITION_PARAM2,
		eTYPE_SKILL_PARAM1,
		eTYPE_SKILL_PARAM2,
		eTYPE_USE_SKILL_LIMIT_NUM,
		eTYPE_SKILL_NEED_TURN,

		/// <summary>
		/// Equals 12, the number of columns. Load has no case for it, so extra cells at index 12 or
		/// more are ignored.
		/// </summary>
		eTYPE_NUM
	}

	/// <summary>
	/// ボススキルID
	/// </summary>
	private int m_SkillId;

	/// <summary>
	/// スキル名
	/// </summary>
	private string m_SkillName;

	/// <summary>
	/// スキル説明
	/// </summary>
	private string m_SkillDetail;

	/// <summary>
	/// ボススキルの種類
	/// </summary>
	private BossSkillManager.EBossSkillType m_SkillType;

	/// <summary>
	/// ボススキルの発動タイミング
	/// </summary>
	private BossSkillManager.EBossSkillTiming m_SkillTiming;

	/// <summary>
	/// ボススキル発動条件
	/// </summary>
	private BossSkillManager.EBossSkillCondition m_Condition;

	/// <summary>
	/// ボススキル発動条件1つ目の必要パラメータ
	/// </summary>
	private int m_ConditionParam1;

	/// <summary>
	/// ボススキル発動条件2つ目の必要パラメータ
	/// </summary>
	private int m_ConditionParam2;

	/// <summary>
	/// ボススキル発動に必要なパラメータ1つ目
	/// </summary>
	private int m_SkillParam1;

	/// <summary>
	/// ボススキル発動に必要なパラメータ2つ目
	/// </summary>
	private int m_SkillParam2;

	/// <summary>
	/// このボススキルを使用できる回数
	/// </summary>
	private int m_UseSkillLimitNum;

	/// <summary>
	/// ボススキルを発動するまでに必要なターン数
	/// </summary>
	private int m_SkillNeedTurn;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public DatabaseBossSkill()
	{
		// These defaults survive only for columns a short row lacks, because Load assigns every
		// cell it finds, including empty ones.
		m_SkillId = -1;
		m_SkillName = "NONE";
		m_SkillDetail = "NONE";
		m_SkillType = BossSkillManager.EBossSkillType.eBOSS_SKILL_NONE;
		m_SkillTiming = BossSkillManager.EBossSkillTiming.eTYPE_TIMING_NONE;
		m_Condition = BossSkillManager.EBossSkillCondition.eTYPE_CONDITION_NONE;
		m_ConditionParam1 = 0;
		m_ConditionParam2 = 0;
		m_SkillParam1 = 0;
		m_SkillParam2 = 0;
		m_UseSkillLimitNum = 0;
		m_SkillNeedTurn = 0;
	}

	/// <summary>
	/// ボススキルID
	/// </summary>
	public int skillId
	{
		get {return m_SkillId;}
		set {m_SkillId = value;}
	}

	/// <summary>
	/// スキル名
	/// </summary>
	public string skillName
	{
		get {return m_SkillName;}
		set {m_SkillName = value;}
	}

	/// <summary>
	/// スキル説明
	/// </summary>
	public string skillDetail
	{
		get {return m_SkillDetail;}
		set {m_SkillDetail = value;}
	}

	/// <summary>
	/// ボススキルの種類
	/// </summary>
	public BossSkillManager.EBossSkillType skillType
	{
		get {return m_SkillType;}
		set {m_SkillType = value;}
	}

	/// <summary>
	/// ボススキルの発動タイミング
	/// </summary>
	public BossSkillManager.EBossSkillTiming skillTiming
	{
		get {return m_SkillTiming;}
		set {m_SkillTiming = value;}
	}

	/// <summary>
	/// ボススキル発動条件
	/// </summary>
	public BossSkillManager.EBossSkillCondition condition
	{
		get {return m_Condition;}
		set {m_Condition = value;}
	}

	/// <summary>
	/// ボススキル発動条件1つ目の必要パラメータ
	/// </summary>
	public int conditionParam1
	{
		get {return m_ConditionParam1;}
		set {m_ConditionParam1 = value;}
	}

	/// <summary>
	/// ボススキル発動条件2つ目の必要パラメータ
	/// </summary>
	public int conditionParam2
	{
		get {return m_ConditionParam2;}
		set {m_ConditionParam2 = value;}
	}
	
	/// <summary>
	/// ボススキル発動に必要なパラメータ1つ目
	/// </summary>
	public int skillParam1
	{
		get {return m_SkillParam1;}
		set {m_SkillParam1 = value;}
	}

	/// <summary>
	/// ボススキル発動に必要なパラメータ2つ目
	/// </summary>
	public int skillParam2
	{
		get {return m_SkillParam2;}
		set {m_SkillParam2 = value;}
	}

	/// <summary>
	/// このボススキルを使用できる回数
	/// </summary>
	public int useSkillLimitNum
	{
		get {return m_UseSkillLimitNum;}
		set {m_UseSkillLimitNum = value;}
	}

	/// <summary>
	/// ボススキルを発動するまでに必要なターン数
	/// </summary>
	public int skillNeedTurn
	{
		get {return m_SkillNeedTurn;}
		set {m_SkillNeedTurn = value;}
	}

	/// <summary>
	/// 読み込み
	/// </summary>
	public static DatabaseBossSkill[] Load(string path)
	{
		var textAsset = (TextAsset)LoadAssetBundle.Load(path);
		var lines = textAsset.text.Split('\n');
		// One header line is skipped and the final split piece is never read, so "head\nS1\nS2\n"
		// yields two records. A text without a newline makes the length -1, and the allocation
		// throws.
		var bossSkillData = new DatabaseBossSkill[lines.Length-2];
		for (var i = 0; i < lines.Length-2; ++i)
		{
			bossSkillData[i] = new DatabaseBossSkill();

			var items = lines[i+1].Split('\t');
			for (var j = 0; j < items.Length; ++j)
			{
				// An empty numeric cell fails TryParse. After DebugCommon.Assert(false) returns,
				// the field gets 0, or the enum value 0, rather than its default.
				int val = 0;

				EBossSkillType type = (EBossSkillType)j;
				switch(type)
				{
				case EBossSkillType.eTYPE_SKILL_ID:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossSkillData[i].skillId = val;
					break;
				case EBossSkillType.eTYPE_SKILL_NAME:
					// The name and description are stored as raw cell text with no trimming. An
					// empty cell becomes an empty string, replacing "NONE".
					bossSkillData[i].skillName = items[j];
					break;
				case EBossSkillType.eTYPE_SKILL_DETAIL:
					bossSkillData[i].skillDetail = items[j];
					break;
				case EBossSkillType.eTYPE_SKILL_TYPE:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					// The int is cast to the enum with no range check, so a number with no
					// declared member is stored as it stands. Timing and condition below work the
					// same way.
					bossSkillData[i].skillType = (BossSkillManager.EBossSkillType)val;
					break;
				case EBossSkillType.eTYPE_SKILL_TIMING:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossSkillData[i].skillTiming = (BossSkillManager.EBossSkillTiming)val;
					break;
				case EBossSkillType.eTYPE_CONDITION:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossSkillData[i].condition = (BossSkillManager.EBossSkillCondition)val;
					break;
				case EBossSkillType.eTYPE_CONDITION_PARAM1:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossSkillData[i].conditionParam1 = val;
					break;
				case EBossSkillType.eTYPE_CONDITION_PARAM2:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossSkillData[i].conditionParam2 = val;
					break;
				case EBossSkillType.eTYPE_SKILL_PARAM1:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossSkillData[i].skillParam1 = val;
					break;
				case EBossSkillType.eTYPE_SKILL_PARAM2:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossSkillData[i].skillParam2 = val;
					break;
				case EBossSkillType.eTYPE_USE_SKILL_LIMIT_NUM:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossSkillData[i].useSkillLimitNum = val;
					break;
				// This is the last column, so with CR-LF line ends its cell carries a trailing
				// "\r". Int32.TryParse's default style accepts trailing white space, so "3\r"
				// gives 3.
				case EBossSkillType.eTYPE_SKILL_NEED_TURN:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossSkillData[i].skillNeedTurn = val;
					break;
				}
			}
		}

		return bossSkillData;
	}
}
