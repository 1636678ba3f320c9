/*
 * Holds one slot unlock row linking a hit symbol id and a hit type string to the stage it unlocks,
 * and loads an array of them from a tab-separated text asset. Load skips the header line and the
 * last split element and builds one object per remaining line. It matches cells to fields by
 * column position through ESlotUnlockType, parsing the id columns as ints and keeping the type
 * column as text.
 */
using UnityEngine;
using System;

//=============================================================================
[Serializable]
/// <summary>
/// スロット開放データ
/// </summary>
public class DatabaseSlotUnlock
{
	//------------------------------------------------------------------------
	/// <summary>
	/// スロット開放データタイプ
	/// </summary>
	enum ESlotUnlockType
	{
		/// <summary>
		/// Column order: id, type string, unlock stage id; cell j is cast to this enum.
		/// </summary>
		eTYPE_HIT_ID = 0,			/// 当たり図柄ID
		eTYPE_HIT_TYPE,				/// 当たり図柄種別
		eTYPE_UNLOCK_STAGE_ID,		/// 解放ステージID

		eTYPE_NUM
	};

	//-------------------------------------------------------------------------
	// メンバ変数
	private int									m_HitId;
	public int hitId { get { return m_HitId; } set { m_HitId = value; } }
	/// <summary>
	/// Kept as the raw cell string rather than a number.
	/// </summary>
	private string								m_HitType;
	public string hitType { get { return m_HitType; } set { m_HitType = value; } }
	private int									m_UnlockStageId;
	public int unlockStageId { get { return m_UnlockStageId; } set { m_UnlockStageId = value; } }

	//-------------------------------------------------------------------------
	public DatabaseSlotUnlock()
	{
		m_HitId = 0;
		// Defaults of 0, "" and 0 remain for columns a row does not supply.
		m_HitType = "";
		m_UnlockStageId = 0;
	}
	
	//------------------------------------------------------------------------- 
	/// <summary>
	/// CSVロード
	/// </summary>
	/// <param name="path">The path.</param>
	public static DatabaseSlotUnlock[] Load( string path )
	{
		// Load CSV
		TextAsset text = LoadAssetBundle.Load(path) as TextAsset;
		string[] lines	= text.text.Split('\n');
		// Header line and last split element are excluded from the record count.
		DatabaseSlotUnlock[] data = new DatabaseSlotUnlock[lines.Length - 2];
		for( int i = 0; i < (lines.Length - 2); i++ )
		{
			data[i] = new DatabaseSlotUnlock();
			string[] word = lines[i + 1].Split('\t');
			for( int j = 0; j < word.Length; j++ )
			{
				ESlotUnlockType c = (ESlotUnlockType)j; 
				int temp = 0;
				switch( c )
				{
				case ESlotUnlockType.eTYPE_HIT_ID:					// 当たり図柄ID
					if( ! int.TryParse(  word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].hitId = temp;
					break;
				case ESlotUnlockType.eTYPE_HIT_TYPE:				// 当たり図柄種別
					// Stored verbatim with no parsing or trimming, so any white space left by the
					// split stays in the string.
					data[i].hitType = word[j];
					break;
				case ESlotUnlockType.eTYPE_UNLOCK_STAGE_ID:			// 解放ステージID
					if( ! int.TryParse(  word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].unlockStageId = temp;
					break;
				}
			}
		}
		return data;
	}
}
