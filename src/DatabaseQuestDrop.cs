/*
 * Holds one row of a stage drop table, with the item type, a parameter and an odds value, and
 * loads an array of them from a tab-separated text asset. Load skips the header line and the last
 * split element and builds one object per remaining line. Each cell is routed by column position
 * through EQuestDropType, parsed as an int and stored, with the type column cast to EItemType.
 */
using UnityEngine;
using System;

//=============================================================================
[Serializable]
/// <summary>
/// ステージドロップデータ
/// </summary>
public class DatabaseQuestDrop
{
	//------------------------------------------------------------------------
	/// <summary>
	/// アイテムタイプ
	/// </summary>
	public enum EItemType
	{
		eITEM_NONE = 0,			/// なし（マイナス値とか想定外をこれに集約）
		eITEM_CARD,				/// カード
		eITEM_STAR,				/// スター
		eITEM_COIN,				/// コイン
		eITEM_MONSTER,			/// モンスター
		eITEM_ITEM_GREEN,		/// 回復アイテム
		eITEM_ITEM_RED,			/// 攻撃アイテム
	}

	/// <summary>
	/// ダンジョンドロップデータタイプ
	/// </summary>
	enum EQuestDropType
	{
		/// <summary>
		/// Column order of the table; cell j of a row is cast to this enum to pick the field it
		/// fills.
		/// </summary>
		eTYPE_ID = 0,			/// ID
		eTYPE_STAGE_ID,			/// ステージID
		eTYPE_TYPE,				/// タイプ
		eTYPE_PARAM,			/// パラメータ
		eTYPE_ODDS,				/// 出現確率

		eTYPE_NUM
	};

  	//-------------------------------------------------------------------------
	// メンバ変数
	private int									m_Id;
	public int id { get { return m_Id; } set { m_Id = value; } }
	private int									m_StageId;		// ステージID
	public int stageId { get { return m_StageId; } set { m_StageId = value; } }
	private EItemType							m_Type;			// タイプ
	public EItemType type { get { return m_Type; } set { m_Type = value; } }
	private int									m_Param;		// パラメータ
	public int param { get { return m_Param; } set { m_Param = value; } }
	private int									m_Odds;			// 出現率
	public int odds { get { return m_Odds; } set { m_Odds = value; } }

	//-------------------------------------------------------------------------
	public DatabaseQuestDrop()
	{
		// Columns a row does not supply keep these defaults: -1 for the ids, eITEM_NONE for type,
		// 0 for param and 1 for odds.
		m_Id		= -1;
		m_StageId	= -1;
		m_Type		= EItemType.eITEM_NONE;
		m_Param		= 0;
		m_Odds		= 1;
	}
	
	//------------------------------------------------------------------------- 
	/// <summary>
	/// CSVロード
	/// </summary>
	/// <param name="path">The path.</param>
	public static DatabaseQuestDrop[] Load( string path )
	{
		// Load CSV
		TextAsset text = LoadAssetBundle.Load(path) as TextAsset;
		string[] lines	= text.text.Split('\n');
		// One record per line between the header and the last split element, e.g. five split
		// elements give three records.
		DatabaseQuestDrop[] data = new DatabaseQuestDrop[lines.Length - 2];
		for( int i = 0; i < (lines.Length - 2); i++ )
		{
			data[i] = new DatabaseQuestDrop();
			string[] word = lines[i + 1].Split('\t');
			for( int j = 0; j < word.Length; j++ )
			{
				EQuestDropType c = (EQuestDropType)j; 
				int n = 0;
				switch( c )
				{
				case EQuestDropType.eTYPE_ID:					// ID
					if( ! int.TryParse(  word[j], out n ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].id = n;
					break;
				case EQuestDropType.eTYPE_STAGE_ID:				// ステージID
					if( ! int.TryParse(  word[j], out n ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].stageId = n;
					break;
				case EQuestDropType.eTYPE_TYPE:					// タイプ
					if( ! int.TryParse(  word[j], out n ) )
					{
						DebugCommon.Assert( false );
					}
					// The number is cast as-is with no range check, so 3 becomes eITEM_COIN and a
					// value outside the enum stays as that raw number.
					data[i].type = (EItemType)n;
					break;
				case EQuestDropType.eTYPE_PARAM:				// パラメータ
					if( ! int.TryParse(  word[j], out n ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].param = n;
					break;
				case EQuestDropType.eTYPE_ODDS:					// 出現確率
					if( ! int.TryParse(  word[j], out n ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].odds = n;
					break;
				}
			}
		}
		return data;
	}
}
