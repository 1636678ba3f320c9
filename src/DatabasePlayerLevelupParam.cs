/*
 * Holds one row of a tab-separated table of per-level player values and builds an array of them
 * from a text asset. Load fetches the asset by path through LoadAssetBundle and splits it into
 * lines. It then creates one object per data line, skipping the first line and the last split
 * element. Each tab-separated cell is matched to a field by its column position through
 * ELevelupParamType, parsed as an int and written through the property setters.
 */
using UnityEngine;
using System;

//=============================================================================
[Serializable]
/// <summary>
/// プレイヤーレベル上昇データ
/// </summary>
public class DatabasePlayerLevelupParam
{
	//-------------------------------------------------------------------------
	public DatabasePlayerLevelupParam()
	{
		// Every field starts at 0, so a short row that lacks some columns leaves those values at
		// 0.
		m_Level		= 0;
		m_Stamina	= 0;
		m_Cost		= 0;
		m_Friend	= 0;
		m_Coin		= 0;
		m_Exp		= 0;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// レベルアップパラメーター
	/// </summary>
	enum ELevelupParamType
	{
		/// <summary>
		/// Values are column indexes: cell j of a row is cast to this enum, so the order here must
		/// match the column order of the table.
		/// </summary>
		eTYPE_LEVEL = 0,		// レベル
		eTYPE_STAMINA,			// スタミナ
		eTYPE_COST,				// コスト容量
		eTYPE_FRIEND,			// フレンド上限人数
		eTYPE_COIN,				// 所持コイン上限
		eTYPE_EXP,				// 必要経験値

		/// <summary>
		/// eTYPE_NUM is not a column but the column count, six here; a cell at index 6 or beyond
		/// matches no case and is ignored.
		/// </summary>
		eTYPE_NUM
	};

	//-------------------------------------------------------------------------
	// メンバ変数
	private int									m_Level;
	public int level { get { return m_Level; } set { m_Level = value; } }
	private int									m_Stamina;					// スタミナ
	public int stamina { get { return m_Stamina; } set { m_Stamina = value; } }
	private int									m_Cost;						// コスト容量
	public int cost { get { return m_Cost; } set { m_Cost = value; } }
	private int									m_Friend;					// フレンド上限人数
	public int friend { get { return m_Friend; } set { m_Friend = value; } }
	private int									m_Coin;						// 所持コイン上限
	public int coin { get { return m_Coin; } set { m_Coin = value; } }
	private int									m_Exp;						// 必要経験値
	public int exp { get { return m_Exp; } set { m_Exp = value; } }

	//------------------------------------------------------------------------- 
	/// <summary>
	/// CSVロード
	/// </summary>
	/// <param name="path">The path.</param>
	public static DatabasePlayerLevelupParam[] Load( string path )
	{
		// Load CSV
		TextAsset text = LoadAssetBundle.Load(path) as TextAsset;
		// Lines are split on '\n' only; a line ending in "\r" still parses, because int.TryParse
		// accepts trailing white space.
		string[] lines	= text.text.Split('\n');
		DatabasePlayerLevelupParam[] data = new DatabasePlayerLevelupParam[lines.Length - 2];
		for( int i = 0; i < (lines.Length - 2); i++ )
		{
			data[i] = new DatabasePlayerLevelupParam();
			string[] word = lines[i + 1].Split('\t');
			for( int j = 0; j < word.Length; j++ )
			{
				int temp = 0;
				// Column index becomes the field selector: j = 2 selects eTYPE_COST.
				ELevelupParamType c = (ELevelupParamType)j; 
				switch( c )
				{
				case ELevelupParamType.eTYPE_LEVEL:
					// On failure TryParse sets temp to 0, so if the assert call returns, a bad
					// cell is stored as 0.
					if( ! int.TryParse(  word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].level = temp;
					break;
				case ELevelupParamType.eTYPE_STAMINA:
					if( ! int.TryParse(  word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].stamina = temp;
					break;
				case ELevelupParamType.eTYPE_COST:
					if( ! int.TryParse(  word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].cost = temp;
					break;
				case ELevelupParamType.eTYPE_FRIEND:
					if( ! int.TryParse(  word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].friend = temp;
					break;
				case ELevelupParamType.eTYPE_COIN:
					if( ! int.TryParse(  word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].coin = temp;
					break;
				case ELevelupParamType.eTYPE_EXP:
					if( ! int.TryParse(  word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].exp = temp;
					break;
				}
			}
		}
		return data;
	}
}
