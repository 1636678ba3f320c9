/*
 * Parses a tab-separated material-group text asset into DatabaseMaterialGroup rows of four
 * integers: material ID, group ID, card ID and delete flag. Load skips the header line and the
 * trailing empty piece and parses each column by position. Every call reads the asset again and
 * returns a new array.
 */
using UnityEngine;
using System;

/// <summary>
///  マテリアルグループデータベース
///  2016/03/28
/// </summary>
public class DatabaseMaterialGroup
{
	/// <summary>
	///  マテリアルグループデータ構成
	/// </summary>
	private enum EMaterialGroupDataType
	{
		eTYPE_MATERIAL_ID	= 0,	// マテリアルID
		eTYPE_GROUP_ID		= 1,	// グループID
		eTYPE_CARD_ID		= 2,	// カードID
		eTYPE_DELETE_FLAG	= 3,	// 削除フラグ
		eTYPE_NUM			= 4,	// カラム数
	}

	private int			m_MaterialId;				// マテリアルID
	private int			m_GroupId;					// グループID
	private int			m_CardId;					// カードID
	private int			m_DeleteFlag;				// 削除フラグ

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public DatabaseMaterialGroup()
	{
		// IDs default to -1 and the flag to 0, and a row keeps these values when its columns are
		// missing.
		m_MaterialId		= -1;
		m_GroupId			= -1;
		m_CardId			= -1;
		m_DeleteFlag		= 0;
	}

	// プロパティ
	public int materialId // マテリアルID
	{
		get{ return m_MaterialId; }
		set{ m_MaterialId = value; }
	}

	public int groupId // グループID
	{
		get{ return m_GroupId; }
		set{ m_GroupId = value; }
	}

	public int cardId // カードID
	{
		get{ return m_CardId; }
		set{ m_CardId = value; }
	}

	public int deleteFlag // 削除フラグ
	{
		get{ return m_DeleteFlag; }
		set{ m_DeleteFlag = value; }
	}

	/// <summary>
	///  マテリアルグループをロードする
	/// </summary>
	public static DatabaseMaterialGroup[] Load( string path ) 
	{
		TextAsset ta = LoadAssetBundle.Load( path ) as TextAsset;

		// 行で分割、先頭行の説明文は不要なので削除
		string[] lines = ta.text.Split( new Char[] { '\n' } );

		// 戻り値用の配列を確保
		DatabaseMaterialGroup[] databaseMaterialGroup = new DatabaseMaterialGroup[ lines.Length - 2 ]; // 末尾の空白行の分を差し引く；

		for ( int i = 0; i < lines.Length - 2; i++ ) // 末尾の空白行の分を差し引く
		{
			databaseMaterialGroup[ i ] = new DatabaseMaterialGroup();

			// タブで分割して列挙する
			string[] items = lines[ i + 1 ].Split( new Char[] { '\t' } );

			for ( int j = 0; j < items.Length; j++ )
			{
				int val_int = 0;

				// Position j selects the column, and a j of 4 or more matches no case.
				EMaterialGroupDataType eType = (EMaterialGroupDataType)j;
				switch( eType )
				{
					case EMaterialGroupDataType.eTYPE_MATERIAL_ID:	// マテリアルID
						// A parse failure stores 0 if execution continues past the assert.
						if( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						databaseMaterialGroup[ i ].materialId = val_int;
						break;

					case EMaterialGroupDataType.eTYPE_GROUP_ID:	// グループID
						if( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						databaseMaterialGroup[ i ].groupId = val_int;
						break;

					case EMaterialGroupDataType.eTYPE_CARD_ID:	// カードID
						if( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						databaseMaterialGroup[ i ].cardId = val_int;
						break;

					case EMaterialGroupDataType.eTYPE_DELETE_FLAG:	// 削除フラグ
						if( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						// The flag is stored as read, and Load keeps every row whatever its value,
						// with no filtering.
						databaseMaterialGroup[ i ].deleteFlag = val_int;
						break;
				}
			}
		}
		return databaseMaterialGroup;
	}
}
