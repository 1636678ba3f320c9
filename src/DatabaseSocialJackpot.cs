/*
 * Holds one social jackpot row, an id, 21 rate values and a text, and loads an array of them from
 * a tab-separated text asset. Load skips the header line and the last split element and builds one
 * object per remaining line. Each cell is routed by column position through
 * ESocialJackpotDataType: column 0 is parsed into the id, columns 1 to 21 are parsed into the rate
 * array, and column 22 is kept as text.
 */
using UnityEngine;
using System;

//=============================================================================
[Serializable]
/// <summary>
/// ソーシャルジャックポットデータ
/// </summary>
public class DatabaseSocialJackpot
{
	/// <summary>
	/// ソーシャルジャックポットデータタイプ
	/// </summary>
	enum ESocialJackpotDataType
	{
		/// <summary>
		/// Column 0 holds the id.
		/// </summary>
		eTYPE_ID = 0,		
		/// <summary>
		/// Columns 1 to 21, eTYPE_RATE_00 to eTYPE_RATE_20, are the 21 rate values.
		/// </summary>
		eTYPE_RATE_00,
		eTYPE_RATE_01,
		eTYPE_RATE_02,
		eTYPE_RATE_03,
		eTYPE_RATE_04,
		eTYPE_RATE_05,
		eTYPE_RATE_06,
		eTYPE_RATE_07,
		eTYPE_RATE_08,
		eTYPE_RATE_09,
		eTYPE_RATE_10,
		eTYPE_RATE_11,
		eTYPE_RATE_12,
		eTYPE_RATE_13,
		eTYPE_RATE_14,
		eTYPE_RATE_15,
		eTYPE_RATE_16,
		eTYPE_RATE_17,
		eTYPE_RATE_18,
		eTYPE_RATE_19,
		eTYPE_RATE_20,
		/// <summary>
		/// Column 22 holds the text; eTYPE_NUM after it equals 23.
		/// </summary>
		eTYPE_TEXT,

		eTYPE_NUM
	};

	//-------------------------------------------------------------------------
	// メンバ変数
	private int									m_Id;
	public int id { get { return m_Id; } set { m_Id = value; } }
	private int[] 								m_Rate;
	public int[] rate { get { return m_Rate; } set { m_Rate = value; } }
	private string								m_Text;
	public string text { get { return m_Text; } set { m_Text = value; } }

	//-------------------------------------------------------------------------
	public DatabaseSocialJackpot()
	{
		m_Id = 0;
		m_Text = null;
		// 21 slots match the 21 rate columns; text stays null until a row supplies column 22.
		m_Rate = new int[21];
	}
	
	//------------------------------------------------------------------------- 
	/// <summary>
	/// CSVロード
	/// </summary>
	/// <param name="path">The path.</param>
	public static DatabaseSocialJackpot[] Load( string path )
	{
		// Load CSV
		TextAsset text = LoadAssetBundle.Load(path) as TextAsset;
		string[] lines	= text.text.Split('\n');
		// Record count is the split length minus the header and the last element.
		DatabaseSocialJackpot[] data = new DatabaseSocialJackpot[lines.Length - 2];
		for( int i = 0; i < (lines.Length - 2); i++ )
		{
			data[i] = new DatabaseSocialJackpot();
			string[] word = lines[i + 1].Split('\t');
			for( int j = 0; j < word.Length; j++ )
			{
				int temp = 0;
				ESocialJackpotDataType type = (ESocialJackpotDataType)j;
				switch( type )
				{
				case ESocialJackpotDataType.eTYPE_ID:
					if( ! int.TryParse( word[j], out temp ) )
					{
						data[i].id = temp;
					}
					// The parsed value is stored; TryParse leaves temp at 0 when the cell is not a
					// number.
					data[i].id = temp;
					break;
					
				case ESocialJackpotDataType.eTYPE_RATE_00:
				case ESocialJackpotDataType.eTYPE_RATE_01:
				case ESocialJackpotDataType.eTYPE_RATE_02:
				case ESocialJackpotDataType.eTYPE_RATE_03:
				case ESocialJackpotDataType.eTYPE_RATE_04:
				case ESocialJackpotDataType.eTYPE_RATE_05:
				case ESocialJackpotDataType.eTYPE_RATE_06:
				case ESocialJackpotDataType.eTYPE_RATE_07:
				case ESocialJackpotDataType.eTYPE_RATE_08:
				case ESocialJackpotDataType.eTYPE_RATE_09:
				case ESocialJackpotDataType.eTYPE_RATE_10:
				case ESocialJackpotDataType.eTYPE_RATE_11:
				case ESocialJackpotDataType.eTYPE_RATE_12:
				case ESocialJackpotDataType.eTYPE_RATE_13:
				case ESocialJackpotDataType.eTYPE_RATE_14:
				case ESocialJackpotDataType.eTYPE_RATE_15:
				case ESocialJackpotDataType.eTYPE_RATE_16:
				case ESocialJackpotDataType.eTYPE_RATE_17:
				case ESocialJackpotDataType.eTYPE_RATE_18:
				case ESocialJackpotDataType.eTYPE_RATE_19:
				case ESocialJackpotDataType.eTYPE_RATE_20:
					if( ! int.TryParse( word[j], out temp ) )
					{
						DebugCommon.Assert( false );
					}
					// Column j fills rate[j - 1]: column 1 goes to rate[0] and column 21 to
					// rate[20].
					data[i].rate[j - 1] = temp;
					break;

				case ESocialJackpotDataType.eTYPE_TEXT:
					// The text cell is stored as-is, with no trimming.
					data[i].text = word[j];
					break;
				}
			}
		}
		return data;
	}

}
