/*
 * Parses a tab-separated help-category text asset into DatabaseHelpCategory rows holding a
 * category ID and a title text ID. Load skips the header and the trailing empty piece, and every
 * call reads the asset anew.
 */
using UnityEngine;
using System;

/// <summary>
///  ヘルプカテゴリーデータベース
/// </summary>
public class DatabaseHelpCategory
{
	/// <summary>
	///  ヘルプカテゴリーのデータ構成
	/// </summary>
	private enum EHelpCategoryDataType
	{
		eTYPE_CATEGORY_ID = 0,	// カテゴリーID
		eTYPE_TITLE,			// タイトルテキストID
		eTYPE_NUM,				// カラム数
	}

	// 変数
	private int	m_CategoryId;	// カテゴリーID
	private int	m_Title;		// タイトルテキストID

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public DatabaseHelpCategory()
	{
		m_CategoryId	= 0;
		m_Title			= 0;
	}

	public int categoryId
	{
		get { return m_CategoryId; }
		set { m_CategoryId = value; }
	}

	public int title
	{
		get { return m_Title; }
		set { m_Title = value; }
	}

	/// <summary>
	///  データをロードして返す
	/// </summary>
	public static DatabaseHelpCategory[] Load( string path )
	{
		TextAsset ta = LoadAssetBundle.Load( path ) as TextAsset;

		// 行で分割、先頭行の説明文は不要なので削除
		string[] lines = ta.text.Split( new Char[] { '\n' } );

		// 戻り値用の配列を確保
		DatabaseHelpCategory[] databaseHelpCategoryArray = new DatabaseHelpCategory[ lines.Length - 2 ]; // 末尾の空白行の分を差し引く

		for( int i = 0; i < lines.Length - 2; i++ )	// 末尾の空白行の分を差し引く
		{
			databaseHelpCategoryArray[ i ] = new DatabaseHelpCategory();

			// タブで分割して列挙する
			string[] items = lines[i + 1].Split( new Char[] { '\t' } );

			for( int j = 0; j < items.Length; j++ )
			{
				int val_int = 0;

				// Columns beyond the second match no case and are dropped, and a row with only one
				// column keeps title 0 from the constructor.
				EHelpCategoryDataType type_e = (EHelpCategoryDataType)j;
				switch( type_e )
				{
					case EHelpCategoryDataType.eTYPE_CATEGORY_ID:
						// When parsing fails, TryParse has set val_int to 0, so 0 is stored once
						// execution gets past the assert.
						if ( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						databaseHelpCategoryArray[ i ].categoryId = val_int;
						break;

					case EHelpCategoryDataType.eTYPE_TITLE:
						if ( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						// Only the numeric text ID is stored, and no text lookup happens here.
						databaseHelpCategoryArray[ i ].title = val_int;
						break;
				}
			}
		}

		return databaseHelpCategoryArray;
	}
}
