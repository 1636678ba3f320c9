/*
 * Holds one stage row, with ids, costs, rewards, slot ids, an event id and a checkpoint count, and
 * loads an array of them from a tab-separated text asset. Load returns null when the asset is not
 * a TextAsset. Otherwise it skips the header line and the last split element and creates one
 * object per remaining line. Each cell is routed by column position through EStageDataType, parsed
 * as an int and written through its setter. The stage name is resolved from TextData on each read
 * instead of being stored.
 */
using UnityEngine;
using System;

//=============================================================================
[Serializable]
/// <summary>
/// ステージデータ
/// </summary>
public class DatabaseStage
{
	//------------------------------------------------------------------------
	enum EStageDataType
	{
		/// <summary>
		/// Column order of the stage table; cell j is cast to this enum to select the field it
		/// fills.
		/// </summary>
		eTYPE_STAGE_ID = 0,				/// ステージID
		eTYPE_STAGE_NAME_ID,			/// ステージ名ID
		eTYPE_AREA_ID,					/// エリアID
		eTYPE_STAMINA,					/// 必要スタミナ
		eTYPE_COIN,						/// 獲得コイン
		eTYPE_EXP,						/// 獲得経験値
		eTYPE_STAR,						/// 獲得スター数
		/// <summary>
		/// Per its own comment, this column names the bet rate list used when the boss is lost to.
		/// </summary>
		eTYPE_BOSS_PATTERN_ID,			/// ボス敗北時の賭け率リスト
		eTYPE_SLOT_ID,					/// スロットID
		eTYPE_SLOT_FEVER_ID,			/// フィーバー時スロットID
		eTYPE_EVENT_ID,					/// イベントID
		eTYPE_CHECKPOINT_NUM,			/// 中間ポイント

		/// <summary>
		/// eTYPE_NUM is the column count, 12; cells at index 12 or beyond match no case and are
		/// ignored.
		/// </summary>
		eTYPE_NUM
	};

	//-------------------------------------------------------------------------
	// メンバ変数
	private int									m_StageId;
	public int stageId { get { return m_StageId; } set { m_StageId = value; } }
	private int									m_StageNameId;
	public int stageNameId { get { return m_StageNameId; } set { m_StageNameId = value; } }
	/// <summary>
	/// Not stored: each read calls TextData.GetTextByID with the current name id, so it follows
	/// later changes to stageNameId.
	/// </summary>
	public string stageName{ get { return TextData.GetTextByID(m_StageNameId); }}
	private int									m_AreaId;
	public int areaId { get { return m_AreaId; } set { m_AreaId = value; } }
	private int									m_Stamina;
	public int stamina { get { return m_Stamina; } set { m_Stamina = value; } }
	private int									m_Coin;
	public int coin { get { return m_Coin; } set { m_Coin = value; } }
	private int									m_Exp;
	public int exp { get { return m_Exp; } set { m_Exp = value; } }
	private int									m_Star;
	public int star { get { return m_Star; } set { m_Star = value; } }
	private int									m_BossPatternID;
	public int bossPatternID { get { return m_BossPatternID; } set { m_BossPatternID = value; } }
	private int									m_SlotId;
	public int slotId { get { return m_SlotId; } set { m_SlotId = value; } }
	private int									m_SlotFeverId;
	public int slotFeverId { get { return m_SlotFeverId; } set { m_SlotFeverId = value; } }
	private int									m_EventId;
	public int eventId { get { return m_EventId; } set { m_EventId = value; } }
	private int									m_CheckPointNum;
	public int checkPointNum { get { return m_CheckPointNum; } set { m_CheckPointNum = value; } }
	//-------------------------------------------------------------------------
	public DatabaseStage()
	{
		// Defaults that a short row keeps: -1 for ids, stamina and checkpoint count, 100 for coin,
		// 0 for exp and star, 1 for boss pattern.
		m_StageId			= -1;
		m_StageNameId		= -1;
		m_AreaId			= -1;
		m_Stamina			= -1;
		m_Coin				= 100;
		m_Exp				= 0;
		m_Star				= 0;
		m_BossPatternID		= 1;
		m_SlotId			= -1;
		m_SlotFeverId		= -1;
		m_EventId			= -1;
		m_CheckPointNum		= -1;
	}
	
	//------------------------------------------------------------------------- 
	/// <summary>
	/// CSVロード
	/// </summary>
	/// <param name="path">The path.</param>
	public static DatabaseStage[] Load( string path )
	{
		TextAsset text = LoadAssetBundle.Load(path) as TextAsset;
		// Unlike the other loaders here, a missing or non-text asset makes this return null rather
		// than an array, so callers must handle null.
		if( text == null )
		{
			return null;
		}
		string[] lines	= text.text.Split('\n');
		DatabaseStage[] data = new DatabaseStage[lines.Length - 2];
		for( int i = 0; i < (lines.Length - 2); i++ )
		{
			data[i] = new DatabaseStage();
			string[] word = lines[i + 1].Split('\t');
			for( int j = 0; j < word.Length; j++ )
			{
				int temp = 0;
				// Column index selects the field: j = 8 selects eTYPE_SLOT_ID.
				EStageDataType c = (EStageDataType)j; 
				switch( c )
				{
				case EStageDataType.eTYPE_STAGE_ID:			// ステージID
					if( ! int.TryParse(  word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].stageId = temp;
					break;
				case EStageDataType.eTYPE_STAGE_NAME_ID:	// ステージ名ID
					if( ! int.TryParse(  word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].stageNameId = temp;
					break;
				case EStageDataType.eTYPE_AREA_ID:			// エリアID
					if( ! int.TryParse(  word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].areaId = temp;
					break;
				case EStageDataType.eTYPE_STAMINA:			// 必要スタミナ
					if( ! int.TryParse(  word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].stamina = temp;
					break;
				case EStageDataType.eTYPE_COIN:				// 獲得コイン
					if( ! int.TryParse(  word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].coin = temp;
					break;
				case EStageDataType.eTYPE_EXP:				// 獲得経験値
					if( ! int.TryParse(  word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].exp = temp;
					break;
				case EStageDataType.eTYPE_STAR:				// 獲得スター数
					if( ! int.TryParse(  word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].star = temp;
					break;
				case EStageDataType.eTYPE_BOSS_PATTERN_ID:	// ボス敗北時の賭け率リスト
					if( ! int.TryParse(  word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].bossPatternID = temp;
					break;
				case EStageDataType.eTYPE_SLOT_ID:			// スロットID
					if( ! int.TryParse(  word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].slotId = temp;
					break;
				case EStageDataType.eTYPE_SLOT_FEVER_ID:	// フィーバー時スロットID
					if( ! int.TryParse(  word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].slotFeverId = temp;
					break;
				case EStageDataType.eTYPE_EVENT_ID:	        // イベントID
					if( ! int.TryParse(  word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].eventId = temp;
					break;
				// On a parse failure temp is 0, so if the assert call returns, the checkpoint
				// count becomes 0 and not the default -1.
				case EStageDataType.eTYPE_CHECKPOINT_NUM:			// 中間ポイント
					if( ! int.TryParse(  word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].checkPointNum = temp;
					break;
				}
			}
		}
		return data;
	}
}
