/*
 * Holds one mission bonus row that pairs a bonus id with a reward item type and count, and loads
 * an array of them from a tab-separated text asset. Load skips the header line and the last split
 * element and builds one object per remaining line. It maps each cell by column position through
 * EQuestMissionBonusType, parses it as an int and stores it. The item type column is cast to
 * DropObjectData.EDropType.
 */
using UnityEngine;
using System;

//=============================================================================
[Serializable]
/// <summary>
/// ミッションボーナスデータ
/// </summary>
public class DatabaseQuestMissionBonus
{
	//-------------------------------------------------------------------------
	// メンバ変数
	private int									m_Id;
	public int id { get { return m_Id; } set { m_Id = value; } }
	private int									m_BonusId;								/// ボーナスID
	public int bonusId { get { return m_BonusId; } set { m_BonusId = value; } }
	/// <summary>
	/// Reward type uses the drop type enum from DropObjectData and starts at eDROP_TYPE_NONE.
	/// </summary>
	private DropObjectData.EDropType			m_ItemType = DropObjectData.EDropType.eDROP_TYPE_NONE;/// 報酬アイテム
	public DropObjectData.EDropType itemType { get { return m_ItemType; } set { m_ItemType = value; } }
	private int									m_ItemNum = -1;							/// 報酬アイテム数
	public int itemNum { get { return m_ItemNum; } set { m_ItemNum = value; } }

	//-------------------------------------------------------------------------
	public DatabaseQuestMissionBonus()
	{
		// A row missing columns keeps -1 ids, -1 count and eDROP_TYPE_NONE.
		m_Id		= -1;
		m_BonusId	= -1;
		m_ItemType	= DropObjectData.EDropType.eDROP_TYPE_NONE;
		m_ItemNum	= -1;
	}
	
	//-------------------------------------------------------------------------
	/// <summary>
	/// ミッションボーナスデータタイプ
	/// </summary>
	enum EQuestMissionBonusType
	{
		/// <summary>
		/// Column order of the bonus table; cell j selects the field through this enum.
		/// </summary>
		eTYPE_ID = 0,			/// ID
		eTYPE_BONUS_ID,			/// ボーナスID
		eTYPE_ITEM_TYPE,		/// 報酬アイテム
		eTYPE_ITEM_NUM,			/// 報酬アイテム数

		eTYPE_NUM
	};

	//------------------------------------------------------------------------- 
	/// <summary>
	/// CSVロード
	/// </summary>
	/// <param name="path">The path.</param>
	public static DatabaseQuestMissionBonus[] Load( string path )
	{
		// Load CSV
		TextAsset text = LoadAssetBundle.Load(path) as TextAsset;
		string[] lines	= text.text.Split('\n');
		// Record count is the split length minus the header and the last element.
		DatabaseQuestMissionBonus[] data = new DatabaseQuestMissionBonus[lines.Length - 2];
		for( int i = 0; i < (lines.Length - 2); i++ )
		{
			data[i] = new DatabaseQuestMissionBonus();
			string[] word = lines[i + 1].Split('\t');
			for( int j = 0; j < word.Length; j++ )
			{
				EQuestMissionBonusType c = (EQuestMissionBonusType)j; 
				int n = 0;
				switch( c )
				{
				case EQuestMissionBonusType.eTYPE_ID:				// ID
					if( ! int.TryParse( word[j], out n ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].id = n;
					break;
				case EQuestMissionBonusType.eTYPE_BONUS_ID:			// ボーナスID
					if( ! int.TryParse(  word[j], out n ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].bonusId = n;
					break;
				case EQuestMissionBonusType.eTYPE_ITEM_TYPE:		// 報酬アイテム
					if( ! int.TryParse(  word[j], out n ) )
					{
						DebugCommon.Assert( false );
					}
					// The parsed number is cast directly to EDropType with no range check.
					data[i].itemType = (DropObjectData.EDropType)n;
					break;
				case EQuestMissionBonusType.eTYPE_ITEM_NUM:			// 報酬アイテム数
					if( ! int.TryParse(  word[j], out n ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].itemNum = n;
					break;
				}
			}
		}
		return data;
	}
}
