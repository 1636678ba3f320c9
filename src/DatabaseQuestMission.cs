/*
 * Holds one mission row, with text id, mission type, three generic parameters, a success rank and
 * a bonus id, and loads an array of them from a tab-separated text asset. Load skips the header
 * line and the last split element and creates one object per remaining line. It routes each cell
 * by its column index through EQuestMissionType, parses it as an int and stores it. The mission
 * type column is cast to EMissionType.
 */
using UnityEngine;
using System;

//=============================================================================
[Serializable]
/// <summary>
/// ミッションデータ
/// </summary>
public class DatabaseQuestMission
{
	//------------------------------------------------------------------------
	/// <summary>
	/// ミッションデータタイプ
	/// </summary>
	enum EQuestMissionType
	{
		/// <summary>
		/// Column order of the mission table; the switch in Load maps cell j to the field named
		/// here.
		/// </summary>
		eTYPE_ID = 0,			/// ID
		eTYPE_TEXT_ID,			/// テキストID
		eTYPE_MISSION_TYPE,		/// ミッションタイプ
		eTYPE_PARAM1,			/// パラメータ1
		eTYPE_PARAM2,			/// パラメータ2
		eTYPE_PARAM3,			/// パラメータ3
		eTYPE_MISSION_LEVEL,	/// 成功ランク
		/// <summary>
		/// Holds the value that fills bonusId; DatabaseQuestMissionBonus rows also carry a bonusId
		/// field.
		/// </summary>
		eTYPE_BOSNU_ID,			/// ボーナスID

		eTYPE_NUM
	};

	/// <summary>
	/// ミッションタイプ
	/// </summary>
	public enum EMissionType
	{
		/// <summary>
		/// Zero is the default type, both from the field initializer and from the constructor.
		/// </summary>
		eTYPE_NONE = 0,
		eTYPE_COMBO,			// コンボ数
		eTYPE_TIME_LIMIT,		// タイムアタック

		/// <summary>
		/// eTYPE_NUM follows the two real types and equals 3.
		/// </summary>
		eTYPE_NUM
	}

	//-------------------------------------------------------------------------
	// メンバ変数
	private int									m_Id;
	public int id { get { return m_Id; } set { m_Id = value; } }
	private int									m_TextId;								/// テキストID
	public int textId { get { return m_TextId; } set { m_TextId = value; } }
	/// <summary>
	/// These initializers set the same values the constructor assigns again, so either alone gives
	/// -1 for every parameter and eTYPE_NONE for the type.
	/// </summary>
	private EMissionType						m_MissionType = EMissionType.eTYPE_NONE;/// ミッションタイプ
	public EMissionType missionType { get { return m_MissionType; } set { m_MissionType = value; } }
	private int									m_Param1 = -1;							/// パラメータ1
	public int param1 { get { return m_Param1; } set { m_Param1 = value; } }
	private int									m_Param2 = -1;							/// パラメータ2
	public int param2 { get { return m_Param2; } set { m_Param2 = value; } }
	private int									m_Param3 = -1;							/// パラメータ3
	public int param3 { get { return m_Param3; } set { m_Param3 = value; } }
	private int									m_MissionLevel = -1;					/// 成功ランク
	public int missionLevel { get { return m_MissionLevel; } set { m_MissionLevel = value; } }
	private int									m_BonusId = -1;							/// ボーナスID
	public int bonusId { get { return m_BonusId; } set { m_BonusId = value; } }

	//-------------------------------------------------------------------------
	public DatabaseQuestMission()
	{
		// Every id and parameter starts at -1, which a row without that column keeps.
		m_Id				= -1;
		m_TextId			= -1;
		m_MissionType		= EMissionType.eTYPE_NONE;
		m_Param1			= -1;
		m_Param2			= -1;
		m_Param3			= -1;
		m_MissionLevel		= -1;
		m_BonusId			= -1;
	}
	
	//------------------------------------------------------------------------- 
	/// <summary>
	/// CSVロード
	/// </summary>
	/// <param name="path">The path.</param>
	public static DatabaseQuestMission[] Load( string path )
	{
		// Load CSV
		TextAsset text = LoadAssetBundle.Load(path) as TextAsset;
		string[] lines	= text.text.Split('\n');
		DatabaseQuestMission[] data = new DatabaseQuestMission[lines.Length - 2];
		for( int i = 0; i < (lines.Length - 2); i++ )
		{
			data[i] = new DatabaseQuestMission();
			string[] word = lines[i + 1].Split('\t');
			for( int j = 0; j < word.Length; j++ )
			{
				EQuestMissionType c = (EQuestMissionType)j; 
				int n = 0;
				switch( c )
				{
				case EQuestMissionType.eTYPE_ID:				// ID
					if( ! int.TryParse(  word[j], out n ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].id = n;
					break;
				case EQuestMissionType.eTYPE_TEXT_ID:			// テキストID
					if( ! int.TryParse(  word[j], out n ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].textId = n;
					break;
				case EQuestMissionType.eTYPE_MISSION_TYPE:		// ミッションタイプ
					if( ! int.TryParse(  word[j], out n ) )
					{
						DebugCommon.Assert( false );
					}
					// Cast without range check: 1 becomes eTYPE_COMBO, and any other number is
					// kept as a raw enum value.
					data[i].missionType = (EMissionType)n;
					break;
				case EQuestMissionType.eTYPE_PARAM1:			// パラメータ1
					if( ! int.TryParse(  word[j], out n ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].param1 = n;
					break;
				case EQuestMissionType.eTYPE_PARAM2:			// パラメータ2
					if( ! int.TryParse(  word[j], out n ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].param2 = n;
					break;
				case EQuestMissionType.eTYPE_PARAM3:			// パラメータ3
					if( ! int.TryParse(  word[j], out n ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].param3 = n;
					break;
				case EQuestMissionType.eTYPE_MISSION_LEVEL:		// 成功ランク
					if( ! int.TryParse(  word[j], out n ) )
					{
						DebugCommon.Assert( false );
					}
					// Writes the backing field directly; the missionLevel property is a plain
					// pass-through, so the result is the same.
					data[i].m_MissionLevel = n;
					break;
				case EQuestMissionType.eTYPE_BOSNU_ID:			// ボーナスID
					if( ! int.TryParse(  word[j], out n ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].bonusId = n;
					break;
				}
			}
		}
		return data;
	}
}
