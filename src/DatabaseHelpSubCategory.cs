/*
 * Parses a tab-separated text asset into DatabaseHelpSubCategory rows, each holding a sub-category
 * ID, a title text ID and a category ID. Load skips the header line and the trailing empty piece,
 * parses every column as an int, and returns a fresh array on each call.
 */
using UnityEngine;
using System;

/// <summary>
///  ヘルプ中カテゴリーデータベース
/// </summary>
public class DatabaseHelpSubCategory
{
	/// <summary>
	///  ヘルプ中カテゴリーのデータ構成
	/// </summary>
	private enum EHelpSubCategoryDataType
	{
		eTYPE_SUB_CATEGORY_ID = 0,	// 中カテゴリーID
		eTYPE_TITLE,				// タイトルテキストID
		eTYPE_CATEGORY_ID,			// カテゴリーID
		eTYPE_NUM,					// カラム数
	}

	// 変数
	private int	m_SubCategoryId;	// 中カテゴリーID
	private int	m_Title;			// タイトルテキストID
	private int	m_CategoryId;		// カテゴリーID

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public DatabaseHelpSubCategory()
	{
		m_SubCategoryId	= 0;	// 中カテゴリーID
		m_Title			= 0;	// タイトルテキストID
		m_CategoryId	= 0;	// カテゴリーID
	}

	public int subCategoryId
	{
		get { return m_SubCategoryId; }
		set { m_SubCategoryId = value; }
	}

	public int title
	{
		get { return m_Title; }
		set { m_Title = value; }
	}

	public int categoryId
	{
		get { return m_CategoryId; }
		set { m_CategoryId = value; }
	}

	/// <summary>
	///  データをロードして返す
	/// </summary>
	public static DatabaseHelpSubCategory[] Load( string path )
	{
		TextAsset ta = LoadAssetBundle.Load( path ) as TextAsset;

		// 行で分割、先頭行の説明文は不要なので削除
		string[] lines = ta.text.Split( new Char[] { '\n' } );

		// 戻り値用の配列を確保
		DatabaseHelpSubCategory[] databaseHelpSubCategoryArray = new DatabaseHelpSubCategory[ lines.Length - 2 ]; // 末尾の空白行の分を差し引く

		// An asset with a header, two rows and a final newline splits into 4 pieces, giving an
		// array of 2. Without the final newline the last row is never read.
		for( int i = 0; i < lines.Length - 2; i++ )	// 末尾の空白行の分を差し引く
		{
			databaseHelpSubCategoryArray[ i ] = new DatabaseHelpSubCategory();

			// タブで分割して列挙する
			string[] items = lines[i + 1].Split( new Char[] { '\t' } );

			for( int j = 0; j < items.Length; j++ )
			{
				int val_int = 0;

				// Position j picks the column: 0 is the sub-category ID, 1 the title and 2 the
				// category ID. Other columns are ignored, and missing ones keep 0.
				EHelpSubCategoryDataType type_e = (EHelpSubCategoryDataType)j;
				switch( type_e )
				{
					case EHelpSubCategoryDataType.eTYPE_SUB_CATEGORY_ID:
						if ( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						databaseHelpSubCategoryArray[ i ].subCategoryId = val_int;
						break;

					case EHelpSubCategoryDataType.eTYPE_TITLE:
						if ( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						databaseHelpSubCategoryArray[ i ].title = val_int;
						break;

					case EHelpSubCategoryDataType.eTYPE_CATEGORY_ID:
						// A failed parse stores 0 here if execution continues past the assert.
						if ( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						databaseHelpSubCategoryArray[ i ].categoryId = val_int;
						break;
				}
			}
		}

		return databaseHelpSubCategoryArray;
	}
}
