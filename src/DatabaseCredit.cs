/*
 * Reads a tab-separated staff-roll text asset into DatabaseCredit rows, each holding an ID, a
 * text, a font size, an alignment and an indent. Load fetches the asset through LoadAssetBundle,
 * skips the header line and the trailing empty piece, and fills each row column by column through
 * the public setters. Nothing is cached, so every call parses the asset again.
 */
using UnityEngine;
using System;

/// <summary>
///  スタッフロールデータベース
/// </summary>
public class DatabaseCredit
{
	/// <summary>
	///  テキスト配置タイプ
	/// </summary>
	public enum ECreditAlignType
	{
		eTYPE_NONE		= -1,	// 配置なし
		eTYPE_LEFT		= 0,	// 左寄せ
		eTYPE_CENTER	= 1,	// 中央寄せ
		eTYPE_RIGHT		= 2,	// 右寄せ
		/// <summary>
		/// One past the last real alignment, so it equals 3 because it follows eTYPE_RIGHT = 2.
		/// </summary>
		eTYPE_NUM,				// テキスト配置タイプの数
	}

	/// <summary>
	///  スタッフロールのデータ構成
	/// </summary>
	private enum ECreditDataType
	{
		eTYPE_ID = 0,		// ID
		eTYPE_NAME,			// テキスト
		eTYPE_FONT_SIZE,	// フォントサイズ
		eTYPE_ALIGN,		// 配置タイプ
		eTYPE_INDENT,		// インデント
		eTYPE_NUM,			// カラム数
	}

	// 変数
	private int					m_Id;		// ID
	private string				m_Name;		// テキスト
	private int					m_FontSize;	// フォントサイズ
	/// <summary>
	/// A row with no alignment column keeps the default 0, which is eTYPE_LEFT.
	/// </summary>
	private ECreditAlignType	m_Align;	// 配置タイプ
	private int					m_Indent;	// インデント

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public DatabaseCredit()
	{
	}

	public int id
	{
		get { return m_Id; }
		set { m_Id = value; }
	}

	public string name
	{
		get { return m_Name; }
		set { m_Name = value; }
	}

	public int fontSize
	{
		get { return m_FontSize; }
		set { m_FontSize = value; }
	}

	public ECreditAlignType align
	{
		get { return m_Align; }
		set { m_Align = value; }
	}

	public int indent
	{
		get { return m_Indent; }
		set { m_Indent = value; }
	}

	/// <summary>
	///  データをロードして返す
	/// </summary>
	public static DatabaseCredit[] Load( string path )
	{
		TextAsset ta = LoadAssetBundle.Load( path ) as TextAsset;

		// 行で分割、先頭行の説明文は不要なので削除
		string[] lines = ta.text.Split( new Char[] { '\n' } );

		// 戻り値用の配列を確保
		DatabaseCredit[] databaseCredit = new DatabaseCredit[ lines.Length - 2 ]; // 末尾の空白行の分を差し引く

		// Split on '\n' leaves the header at index 0 and, when the text ends with a newline, an
		// empty last piece, and both are skipped. For example, 'h\nA\nB\n' gives 4 pieces and 2
		// rows. Without a final newline the last row is not read.
		for( int i = 0; i < lines.Length - 2; i++ )	// 末尾の空白行の分を差し引く
		{
			databaseCredit[ i ] = new DatabaseCredit();

			// タブで分割して列挙する
			string[] items = lines[i + 1].Split( new Char[] { '\t' } );

			for( int j = 0; j < items.Length; j++ )
			{
				int val_int = 0;

				// The column index is cast straight to the enum, so columns past eTYPE_INDENT
				// match no case and are ignored, and missing columns keep their defaults.
				ECreditDataType eType = (ECreditDataType)j;
				switch( eType )
				{
					case ECreditDataType.eTYPE_ID:
						if ( int.TryParse( items[ j ], out val_int ) == false )
						{
							DebugCommon.Assert( false );
						}
						databaseCredit[ i ].id = val_int;
						break;

					case ECreditDataType.eTYPE_NAME:
						databaseCredit[ i ].name = items[ j ];
						break;
					
					case ECreditDataType.eTYPE_FONT_SIZE:
						if ( int.TryParse( items[ j ], out val_int ) == false )
						{
							DebugCommon.Assert( false );
						}
						databaseCredit[ i ].fontSize = val_int;
						break;
					
					case ECreditDataType.eTYPE_ALIGN:
					{
						if ( int.TryParse( items[ j ], out val_int ) == false )
						{
							DebugCommon.Assert( false );
						}
						// The number is cast without a range check: 2 gives eTYPE_RIGHT, -1 gives
						// eTYPE_NONE, and a failed parse leaves 0, which is eTYPE_LEFT.
						ECreditAlignType align = (ECreditAlignType)val_int;
						databaseCredit[ i ].align = align;
					}
					break;
					
					case ECreditDataType.eTYPE_INDENT:
						if ( int.TryParse( items[ j ], out val_int ) == false )
						{
							DebugCommon.Assert( false );
						}
						databaseCredit[ i ].indent = val_int;
						break;
				}
			}
		}
		return databaseCredit;
	}
}
