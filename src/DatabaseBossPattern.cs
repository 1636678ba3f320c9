/*
 * Turns a tab-separated text asset into an array of boss spawn-pattern records. Each record holds
 * a pattern key and, for three enemy slots, an enemy ID, appearance odds, reward coins, a carried
 * object ID and that object's odds. Load builds each record with the constructor's defaults, then
 * writes cells through the property setters, using EBossPatternType to map a column index to a
 * field. Memo and name columns are read but never stored, and empty cells leave the defaults in
 * place.
 */
using UnityEngine;
using System;

/// <summary>
/// ボスの出現パターンデータ
/// </summary>
public class DatabaseBossPattern
{
	/// <summary>
	/// 出現パターンKey
	/// </summary>
	private int m_PatternID;

	/// <summary>
	/// 敵1のID
	/// </summary>
	private int m_Enemy1ID;

	/// <summary>
	/// 敵1の出現確率
	/// </summary>
	private int m_Enemy1AppearOdds;

	/// <summary>
	/// 敵1が持つコイン
	/// </summary>
	private int m_Enemy1RewardCoin;

	/// <summary>
	/// 敵1が持つオブジェクトのID
	/// </summary>
	private int m_Enemy1ObjectID;

	/// <summary>
	/// 敵1が持つオブジェクトの確率
	/// </summary>
	private int m_Enemy1ObjectOdds;


	/// <summary>
	/// 敵2のID
	/// </summary>
	private int m_Enemy2ID;

	/// <summary>
	/// 敵2の出現確率
	/// </summary>
	private int m_Enemy2AppearOdds;

	/// <summary>
	/// 敵2が持つコイン
	/// </summary>
	private int m_Enemy2RewardCoin;

	/// <summary>
	/// 敵2が持つオブジェクトのID
	/// </summary>
	private int m_Enemy2ObjectID;

	/// <summary>
	/// 敵2が持つオブジェクトの確率
	/// </summary>
	private int m_Enemy2ObjectOdds;


	/// <summary>
	/// 敵3のID
	/// </summary>
	private int m_Enemy3ID;

	/// <summary>
	/// 敵3の出現確率
	/// </summary>
	private int m_Enemy3AppearOdds;

	/// <summary>
	/// 敵3が持つコイン
	/// </summary>
	private int m_Enemy3RewardCoin;

	/// <summary>
	/// 敵3が持つオブジェクトのID
	/// </summary>
	private int m_Enemy3ObjectID;

	/// <summary>
	/// 敵3が持つオブジェクトの確率
	/// </summary>
	private int m_Enemy3ObjectOdds;
	
	/// <summary>
	/// テーブルの項目定義
	/// </summary>
	private enum EBossPatternType
	{
		/// <summary>
		/// Each member's value is the zero-based tab column it describes, because Load casts the
		/// column index straight to this type. Inserting or reordering a member therefore shifts
		/// every later column.
		/// </summary>
		eTYPE_PATTERN_ID = 0,
		/// <summary>
		/// The memo, enemy-name and object-name columns only hold the numeric columns in their
		/// positions; Load's cases for them do nothing.
		/// </summary>
		eTYPE_MEMO,
		eTYPE_ENEMY1_ID,
		eTYPE_ENEMY1_NAME,
		eTYPE_ENEMY1_APPEAR_ODDS,
		eTYPE_ENEMY1_REWARD_COIN,
		eTYPE_ENEMY1_OBJECT_NAME,
		eTYPE_ENEMY1_OBJECT_ID,
		eTYPE_ENEMY1_OBJECT_ODDS,
		eTYPE_ENEMY2_ID,
		eTYPE_ENEMY2_NAME,
		eTYPE_ENEMY2_APPEAR_ODDS,
		eTYPE_ENEMY2_REWARD_COIN,
		eTYPE_ENEMY2_OBJECT_NAME,
		eTYPE_ENEMY2_OBJECT_ID,
		eTYPE_ENEMY2_OBJECT_ODDS,
		eTYPE_ENEMY3_ID,
		eTYPE_ENEMY3_NAME,
		eTYPE_ENEMY3_APPEAR_ODDS,
		eTYPE_ENEMY3_REWARD_COIN,
		eTYPE_ENEMY3_OBJECT_NAME,
		eTYPE_ENEMY3_OBJECT_ID,
		eTYPE_ENEMY3_OBJECT_ODDS,

		/// <summary>
		/// Equals 23, the column count: 2 leading columns plus 7 per enemy for 3 enemies. Load has
		/// no case for it, so a cell at index 23 or beyond is ignored.
		/// </summary>
		ePATTERN_NUM
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public DatabaseBossPattern()
	{
		// IDs start at -1, and odds and coin start at 0. Load keeps these only for cells that are
		// empty or exactly "\r", because every other cell in a numeric column is assigned, even
		// when parsing fails.
		m_PatternID = -1;
		m_Enemy1ID = -1;
		m_Enemy1ObjectID = -1;
		m_Enemy1AppearOdds = m_Enemy1RewardCoin = m_Enemy1ObjectOdds = 0;
		m_Enemy2ID = -1;
		m_Enemy2ObjectID = -1;
		m_Enemy2AppearOdds = m_Enemy2RewardCoin = m_Enemy2ObjectOdds = 0;
		m_Enemy3ID = -1;
		m_Enemy3ObjectID = -1;
		m_Enemy3AppearOdds = m_Enemy3RewardCoin = m_Enemy3ObjectOdds = 0;
	}

	/// <summary>
	/// 出現パターンKey
	/// </summary>
	public int patternID
	{
		get {return m_PatternID;}
		set {m_PatternID = value;}
	}

	/// <summary>
	/// 敵1のID
	/// </summary>
	public int enemy1ID
	{
		get {return m_Enemy1ID;}
		set {m_Enemy1ID = value;}
	}

	/// <summary>
	/// 敵1の出現確率
	/// </summary>
	public int enemy1AppearOdds
	{
		get {return m_Enemy1AppearOdds;}
		set {m_Enemy1AppearOdds = value;}
	}

	/// <summary>
	/// 敵1が持つコイン
	/// </summary>
	public int enemy1RewardCoin
	{
		get {return m_Enemy1RewardCoin;}
		set {m_Enemy1RewardCoin = value;}
	}

	/// <summary>
	/// 敵1が持つオブジェクトのID
	/// </summary>
	public int enemy1ObjectID
	{
		get {return m_Enemy1ObjectID;}
		set {m_Enemy1ObjectID = value;}
	}

	/// <summary>
	/// 敵1が持つオブジェクトの確率
	/// </summary>
	public int enemy1ObjectOdds
	{
		get {return m_Enemy1ObjectOdds;}
		set {m_Enemy1ObjectOdds = value;}
	}


	/// <summary>
	/// 敵2のID
	/// </summary>
	public int enemy2ID
	{
		get {return m_Enemy2ID;}
		set {m_Enemy2ID = value;}
	}

	/// <summary>
	/// 敵2の出現確率
	/// </summary>
	public int enemy2AppearOdds
	{
		get {return m_Enemy2AppearOdds;}
		set {m_Enemy2AppearOdds = value;}
	}

	/// <summary>
	/// 敵2が持つコイン
	/// </summary>
	public int enemy2RewardCoin
	{
		get {return m_Enemy2RewardCoin;}
		set {m_Enemy2RewardCoin = value;}
	}

	/// <summary>
	/// 敵2が持つオブジェクトのID
	/// </summary>
	public int enemy2ObjectID
	{
		get {return m_Enemy2ObjectID;}
		set {m_Enemy2ObjectID = value;}
	}

	/// <summary>
	/// 敵2が持つオブジェクトの確率
	/// </summary>
	public int enemy2ObjectOdds
	{
		get {return m_Enemy2ObjectOdds;}
		set {m_Enemy2ObjectOdds = value;}
	}


	/// <summary>
	/// 敵3のID
	/// </summary>
	public int enemy3ID
	{
		get {return m_Enemy3ID;}
		set {m_Enemy3ID = value;}
	}

	/// <summary>
	/// 敵3の出現確率
	/// </summary>
	public int enemy3AppearOdds
	{
		get {return m_Enemy3AppearOdds;}
		set {m_Enemy3AppearOdds = value;}
	}

	/// <summary>
	/// 敵3が持つコイン
	/// </summary>
	public int enemy3RewardCoin
	{
		get {return m_Enemy3RewardCoin;}
		set {m_Enemy3RewardCoin = value;}
	}

	/// <summary>
	/// 敵3が持つオブジェクトのID
	/// </summary>
	public int enemy3ObjectID
	{
		get {return m_Enemy3ObjectID;}
		set {m_Enemy3ObjectID = value;}
	}

	/// <summary>
	/// 敵3が持つオブジェクトの確率
	/// </summary>
	public int enemy3ObjectOdds
	{
		get {return m_Enemy3ObjectOdds;}
		set {m_Enemy3ObjectOdds = value;}
	}
	
	/// <summary>
	/// ロード処理
	/// </summary>
	public static DatabaseBossPattern[] Load(string path)
	{
		// The cast throws if the loaded object is not a TextAsset, and a null result fails at
		// .text on the next line.
		var textAsset = (TextAsset)LoadAssetBundle.Load(path);
		string[] lines = textAsset.text.Split('\n');
		// Rows are counted as lines minus two, because the first line is a header and the last
		// piece of the split is never read. For "head\nA\nB\n" the split gives four pieces, the
		// last one empty, so two records are built from A and B. A text with no newline gives
		// length -1, and the allocation throws.
		var bossPatternDatas = new DatabaseBossPattern[lines.Length-2];

		for (int i = 0; i < (lines.Length-2); ++i)
		{
			bossPatternDatas[i] = new DatabaseBossPattern();

			// The i+1 skips the header line, so record i comes from line i+1.
			var items = lines[i+1].Split('\t');
			for (int j = 0; j < items.Length; ++j)
			{
				int val = 0;
				// An empty cell, such as one between two adjacent tabs, leaves its field at the
				// constructor default; for example, enemy3ID stays -1. A row with fewer cells
				// leaves the later fields at their defaults the same way.
				if (string.IsNullOrEmpty(items[j]))
				{
					continue;
				}
				// With CR-LF line ends, an empty last column arrives as a lone "\r" and is skipped
				// here. A number such as "5\r" in the last column still parses, because
				// Int32.TryParse's default style accepts trailing white space.
				if (items[j].CompareTo("\r") == 0)
				{
					continue;
				}

				// The cast does no range check, so an index with no matching case, such as 23 or
				// more, passes through the switch untouched.
				EBossPatternType type = (EBossPatternType)j;
				switch(type)
				{
				case EBossPatternType.eTYPE_PATTERN_ID:
					// When parsing fails, TryParse sets val to 0. After DebugCommon.Assert(false)
					// returns, the field is written as 0, replacing a default such as -1.
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossPatternDatas[i].patternID = val;
					break;
				case EBossPatternType.eTYPE_MEMO:
					break;
				case EBossPatternType.eTYPE_ENEMY1_ID:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossPatternDatas[i].enemy1ID = val;
					break;
				case EBossPatternType.eTYPE_ENEMY1_NAME:
					break;
				case EBossPatternType.eTYPE_ENEMY1_APPEAR_ODDS:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossPatternDatas[i].enemy1AppearOdds = val;
					break;
				case EBossPatternType.eTYPE_ENEMY1_REWARD_COIN:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossPatternDatas[i].enemy1RewardCoin = val;
					break;
				case EBossPatternType.eTYPE_ENEMY1_OBJECT_NAME:
					break;
				case EBossPatternType.eTYPE_ENEMY1_OBJECT_ID:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossPatternDatas[i].enemy1ObjectID = val;
					break;
				case EBossPatternType.eTYPE_ENEMY1_OBJECT_ODDS:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossPatternDatas[i].enemy1ObjectOdds = val;
					break;

				case EBossPatternType.eTYPE_ENEMY2_ID:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossPatternDatas[i].enemy2ID = val;
					break;
				case EBossPatternType.eTYPE_ENEMY2_NAME:
					break;
				case EBossPatternType.eTYPE_ENEMY2_APPEAR_ODDS:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossPatternDatas[i].enemy2AppearOdds = val;
					break;
				case EBossPatternType.eTYPE_ENEMY2_REWARD_COIN:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossPatternDatas[i].enemy2RewardCoin = val;
					break;
				case EBossPatternType.eTYPE_ENEMY2_OBJECT_NAME:
					break;
				case EBossPatternType.eTYPE_ENEMY2_OBJECT_ID:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossPatternDatas[i].enemy2ObjectID = val;
					break;
				case EBossPatternType.eTYPE_ENEMY2_OBJECT_ODDS:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossPatternDatas[i].enemy2ObjectOdds = val;
					break;

				case EBossPatternType.eTYPE_ENEMY3_ID:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossPatternDatas[i].enemy3ID = val;
					break;
				case EBossPatternType.eTYPE_ENEMY3_NAME:
					break;
				case EBossPatternType.eTYPE_ENEMY3_APPEAR_ODDS:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossPatternDatas[i].enemy3AppearOdds = val;
					break;
				case EBossPatternType.eTYPE_ENEMY3_REWARD_COIN:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossPatternDatas[i].enemy3RewardCoin = val;
					break;
				case EBossPatternType.eTYPE_ENEMY3_OBJECT_NAME:
					break;
				case EBossPatternType.eTYPE_ENEMY3_OBJECT_ID:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossPatternDatas[i].enemy3ObjectID = val;
					break;
				case EBossPatternType.eTYPE_ENEMY3_OBJECT_ODDS:
					if (!Int32.TryParse(items[j], out val))
					{
						DebugCommon.Assert(false);
					}
					bossPatternDatas[i].enemy3ObjectOdds = val;
					break;
				}
			}
		}
		return bossPatternDatas;
	}
}
