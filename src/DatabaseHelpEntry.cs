/*
 * Parses a tab-separated help-entry text asset into DatabaseHelpEntry rows of four integers: entry
 * ID, title text ID, body text ID and sub-category ID. Load takes the asset from LoadAssetBundle,
 * skips the header line and the empty piece after the final newline, and fills each row through
 * its setters. Nothing is cached between calls.
 */
using UnityEngine;
using System;

/// <summary>
///  ヘルプエントリデータベース
/// </summary>
public class DatabaseHelpEntry
{
	/// <summary>
	///  ヘルプエントリのデータ構成
	/// </summary>
	private enum EHelpEntryDataType
	{
		eTYPE_ENTRY_ID = 0,		// エントリID
		eTYPE_TITLE,			// 項目タイトルテキストID
		eTYPE_TEXT,				// 説明文テキストID
		eTYPE_SUB_CATEGORY_ID,	// 中カテゴリーID
		eTYPE_NUM,				// カラム数
	}

	// 変数
	private int	m_EntryId;			// エントリID
	private int	m_Title;			// 項目タイトルテキストID
	private int	m_Text;				// 説明文テキストID
	private int	m_SubCategoryId;	// 中カテゴリーID

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public DatabaseHelpEntry()
	{
		m_EntryId		= 0;	// エントリID
		m_Title			= 0;	// 項目タイトルテキストID
		m_Text			= 0;	// 説明文テキストID
		m_SubCategoryId	= 0;	// 中カテゴリーID
	}

	public int entryId
	{
		get { return m_EntryId; }
		set { m_EntryId = value; }
	}

	public int title
	{
		get { return m_Title; }
		set { m_Title = value; }
	}

	public int text
	{
		get { return m_Text; }
		set { m_Text = value; }
	}

	public int subCategoryId
	{
		get { return m_SubCategoryId; }
		set { m_SubCategoryId = value; }
	}

	/// <summary>
	///  データをロードして返す
	/// </summary>
	public static DatabaseHelpEntry[] Load( string path )
	{
		TextAsset ta = LoadAssetBundle.Load( path ) as TextAsset;

		// 行で分割、先頭行の説明文は不要なので削除
		string[] lines = ta.text.Split( new Char[] { '\n' } );

		// 戻り値用の配列を確保
		DatabaseHelpEntry[] databaseHelpEntryArray = new DatabaseHelpEntry[ lines.Length - 2 ]; // 末尾の空白行の分を差し引く

		for( int i = 0; i < lines.Length - 2; i++ )	// 末尾の空白行の分を差し引く
		{
			databaseHelpEntryArray[ i ] = new DatabaseHelpEntry();

			// タブで分割して列挙する
			string[] items = lines[i + 1].Split( new Char[] { '\t' } );

			for( int j = 0; j < items.Length; j++ )
			{
				int val_int = 0;

				// Columns are matched by position only, so the file's column order must follow
				// this enum, and a fifth or later column is ignored.
				EHelpEntryDataType type_e = (EHelpEntryDataType)j;
				switch( type_e )
				{
					case EHelpEntryDataType.eTYPE_ENTRY_ID:
						if ( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						databaseHelpEntryArray[ i ].entryId = val_int;
						break;

					case EHelpEntryDataType.eTYPE_TITLE:
						if ( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						databaseHelpEntryArray[ i ].title = val_int;
						break;

					case EHelpEntryDataType.eTYPE_TEXT:
						if ( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						databaseHelpEntryArray[ i ].text = val_int;
						break;

					case EHelpEntryDataType.eTYPE_SUB_CATEGORY_ID:
						// The sub-category ID is kept as a plain int, and nothing here checks it
						// against any other table.
						if ( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						databaseHelpEntryArray[ i ].subCategoryId = val_int;
						break;
				}
			}
		}

		return databaseHelpEntryArray;
	}
}
