/*
 * Holds one slot layout row, an id and a grid of 40 hit weights, and loads an array of them from a
 * tab-separated text asset. Load skips the header line and the last split element, then parses
 * every cell as an int. Column 0 becomes the id and the remaining columns fill the weight array in
 * order.
 */
using UnityEngine;
using System;

//=============================================================================
[Serializable]
/// <summary>
/// スロット配置データ
/// </summary>
public class DatabaseSlot
{
	//-------------------------------------------------------------------------
	// メンバ変数
	private int									m_Id;
	public int id { get { return m_Id; } set { m_Id = value; } }
	private int[] 								m_HitWeight;
	public int[] hitWeight { get { return m_HitWeight; } set { m_HitWeight = value; } }

	//-------------------------------------------------------------------------
	public DatabaseSlot()
	{
		m_Id = 0;
		// Fixed size of 40 cells; rows supplying fewer weights leave the rest at 0.
		m_HitWeight = new int[40];	/* 縦 x 横 */
	}
	
	//------------------------------------------------------------------------- 
	/// <summary>
	/// CSVロード
	/// </summary>
	/// <param name="path">The path.</param>
	public static DatabaseSlot[] Load( string path )
	{
		// Load CSV
		TextAsset text = LoadAssetBundle.Load(path) as TextAsset;
		string[] lines	= text.text.Split('\n');
		// One record per line after the header, excluding the last split element.
		DatabaseSlot[] data = new DatabaseSlot[lines.Length - 2];
		for( int i = 0; i < (lines.Length - 2); i++ )
		{
			data[i] = new DatabaseSlot();
			string[] word = lines[i + 1].Split('\t');
			for( int j = 0; j < word.Length; j++ )
			{
				int temp = 0;
				// Column 0 holds the id; no enum is used here, only the position.
				if( j == 0 )
				{
					if( ! int.TryParse(  word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					data[i].id = temp;
				}
				else
				{
					if( ! int.TryParse(  word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					// Column j fills hitWeight[j - 1], so columns 1 to 40 fill indexes 0 to 39.
					data[i].hitWeight[j - 1] = temp;
				}
			}
		}
		return data;
	}
}
