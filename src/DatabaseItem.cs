/*
 * Parses a tab-separated item text asset into DatabaseItem rows of IDs, a parameter, a server ID,
 * two sprite names and a detail text ID. Load skips the header line and the empty piece after the
 * final newline, and sets each column through the matching setter. The name and detail properties
 * turn the stored text IDs into strings through TextData.GetTextByID on every read.
 */
using UnityEngine;
using System;

/// <summary>
///  Itemデータベース
///  2013/3/12
/// </summary>
public class DatabaseItem 
{
	/// <summary>
	///  Itemのデータ構成
	/// </summary>
	private enum EItemDataType
	{
		eTYPE_ID				= 0,		// ID
		eTYPE_NAME_ID			= 1,		// Name
		eTYPE_PARAM				= 2,		// Param
		eTYPE_SERVER_ID			= 3,		// Server_ID
		eTYPE_ITEM_SPRITE_NAME	= 4,		// アイテムのスプライト名
		eTYPE_BONUS_SPRITE_NAME	= 5,		// ボーナス倍率のスプライト名
		eTYPE_DETAIL_ID			= 6,		// 詳細
		eTYPE_NUM				= 7,		// カラム数
	}

	private int		m_Id;				// ID
	private int		m_NameId;			// 表示用の名前
	private int		m_Param;			// パラメータ
	private int		m_ServerId;			// サーバー用ID
	private string	m_ItemSpriteName;	// アイテムのスプライト名
	private string	m_BonusSpriteName;	// ボーナス倍率のスプライト名
	private int		m_DetailId;			// 詳細

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public DatabaseItem()
	{
		// Every numeric field starts at -1 and the sprite names at null, so a row missing columns
		// keeps these values.
		m_Id				= -1;	// ID
		m_NameId			= -1;	// 表示用の名前
		m_Param				= -1;	// パラメータ
		m_ServerId			= -1;	// サーバー用ID
		m_ItemSpriteName	= null;	// アイテムのスプライト名
		m_BonusSpriteName	= null;	// ボーナス倍率のスプライト名
		m_DetailId			= -1; 	// 詳細
	}

	// プロパティ
	public int id // ID
	{
		get{ return m_Id; }
		set{ m_Id = value; }
	}
	public int nameId // 表示用の名前のID
	{
		get{ return m_NameId; }
		set{ m_NameId = value; }
	}
	public int param // パラメータ
	{
		get{ return m_Param; }
		set{ m_Param = value; }
	}
	public int serverId // サーバー用ID
	{
		get{ return m_ServerId; }
		set{ m_ServerId = value; }
	}
	public string itemSpriteName	// アイテムのスプライト名
	{
		get{ return m_ItemSpriteName; }
		set{ m_ItemSpriteName = value; }
	}
	public string bonusSpriteName	// ボーナス倍率のスプライト名
	{
		get{ return m_BonusSpriteName; }
		set{ m_BonusSpriteName = value; }
	}
	public int detailId // 詳細
	{
		get{ return m_DetailId; }
		set{ m_DetailId = value; }
	}

	// 表示名取得
	public string name
	{
		// The text is looked up on each read rather than stored, and while nameId is still -1 the
		// lookup is made with -1.
		get{ return TextData.GetTextByID( m_NameId ); }
	}
	public string detail
	{
		get{ return TextData.GetTextByID( m_DetailId ); }
	}


	/// <summary>
	///  Itemをロードする
	/// </summary>
	public static DatabaseItem[] Load( string path ) 
	{
		TextAsset ta = LoadAssetBundle.Load( path ) as TextAsset;

		// 行で分割、先頭行の説明文は不要なので削除
		string[] lines = ta.text.Split( new Char[] { '\n' } );

		// 戻り値用の配列を確保
		DatabaseItem[] databaseItem = new DatabaseItem[ lines.Length - 2 ]; // 末尾の空白行の分を差し引く；

		// For 'h\nA\nB\nC\n', Split gives 5 pieces, so 3 rows are built from pieces 1 to 3.
		for ( int i = 0; i < lines.Length - 2; i++ ) // 末尾の空白行の分を差し引く
		{
			databaseItem[ i ] = new DatabaseItem();

			// タブで分割して列挙する
			string[] items = lines[ i + 1 ].Split( new Char[] { '\t' } );

			for ( int j = 0; j < items.Length; j++ )
			{
				int val_int = 0;

				// Column order in the file must match EItemDataType, and an eighth or later column
				// matches no case and is ignored.
				EItemDataType eType = (EItemDataType)j;
				switch( eType )
				{
					case EItemDataType.eTYPE_ID:		// 逆引き用ID
						// If parsing fails, TryParse leaves val_int at 0, which is stored over the
						// -1 default once execution passes the assert.
						if( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						databaseItem[ i ].id = val_int;
						break;
					
					case EItemDataType.eTYPE_NAME_ID:	// IDが入っている
						if( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						databaseItem[ i ].nameId = val_int;
						break;

					case EItemDataType.eTYPE_PARAM:	// パラメータ
						if( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						databaseItem[ i ].param = val_int;
						break;

					case EItemDataType.eTYPE_SERVER_ID:	// サーバー用ID
						if( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						databaseItem[ i ].serverId = val_int;
						break;

					case EItemDataType.eTYPE_ITEM_SPRITE_NAME:	// アイテムのスプライト名
						// Sprite names are stored as the raw column text with no trimming, so an
						// empty column gives an empty string rather than null.
						databaseItem[ i ].itemSpriteName = items[ j ];
						break;

					case EItemDataType.eTYPE_BONUS_SPRITE_NAME:	// ボーナス倍率のスプライト名
						databaseItem[ i ].bonusSpriteName = items[ j ];
						break;

					case EItemDataType.eTYPE_DETAIL_ID:	// 説明
						if( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						databaseItem[ i ].detailId = val_int;
						break;
				}
			}
		}
		return databaseItem;
	}

}
