/*
 * Parses a tab-separated text asset of card IDs and names into DatabaseElementCardList rows,
 * skipping the header line and the empty piece after the last newline.
 */
using UnityEngine;
using System;

public class DatabaseElementCardList 
{
	private int		m_CardId;		// カードID
	private string	m_CardName;		// カード名

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public DatabaseElementCardList()
	{
		m_CardId = 0;
		m_CardName = null;
	}

	public int cardId
	{
		get{ return m_CardId; }
		set{ m_CardId = value; }
	}

	public string cardName
	{
		get{ return m_CardName; }
		set{ m_CardName = value; }
	}

	private enum EElementCardListType
	{
		eTYPE_CARD_ID = 0,			// カードID
		eTYPE_CARD_NAME,			// カード名
		eTYPE_NUM,					// カラム数
	}

	public static DatabaseElementCardList[] Load( string path ) 
	{
		TextAsset ta = LoadAssetBundle.Load(path) as TextAsset;
		string[] lines = ta.text.Split( new Char[] { '\n' } );
		
		// Sized lines.Length - 2. With a header and a final newline, 'h\nA\nB\n' splits into 4
		// pieces and yields 2 rows. Text with fewer than two pieces makes the size negative, and
		// the allocation throws.
		DatabaseElementCardList[] databaseElementCardList = new DatabaseElementCardList[ lines.Length - 2 ];
		
		for (int i = 0; i < lines.Length - 2; i++) // 末尾の空白行の分を差し引く
		{
			databaseElementCardList[i] = new DatabaseElementCardList();
			
			string[] items = lines[i + 1].Split( new Char[] { '\t' } );
			for (int j = 0; j < items.Length; j++)
			{
				int val_int = 0;
				
				EElementCardListType eType = (EElementCardListType)j;
				switch( eType )
				{
				case EElementCardListType.eTYPE_CARD_ID:
				{
					if ( int.TryParse( items[ j ], out val_int ) == false )
					{
						DebugCommon.Assert( false );
					}
					databaseElementCardList[i].cardId = val_int;
				}
				break;
					
				case EElementCardListType.eTYPE_CARD_NAME:
				{
					// The name is taken verbatim, so with '\r\n' line endings the trailing '\r'
					// stays in it.
					databaseElementCardList[i].cardName = items[j];
				}
				break;
				}
			}
		}
		return databaseElementCardList;
	}
	
}
