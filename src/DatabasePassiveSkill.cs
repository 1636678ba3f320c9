/*
 * Parses a tab-separated passive-skill text asset into DatabasePassiveSkill rows holding a skill
 * ID, a card attribute, a skill type and two integer parameters. Load skips the header line and
 * the trailing empty piece, and casts numeric columns to the CommonDefine and PassiveSkillManager
 * enums. The name and detail columns are passed over. Instead, skillName and detail fetch text
 * from TextData by adding the skill ID to a fixed base.
 */
using UnityEngine;
using System;

/// <summary>
///  パッシブスキルデータベース
///  2015/04/03
/// </summary>
public class DatabasePassiveSkill 
{
	/// <summary>
	///  パッシブスキルのデータ構成
	/// </summary>
	private enum EPassiveSkillType
	{
		eTYPE_SKILL_ID			= 0,		// ID
		eTYPE_SKILL_NAME		= 1,		// スキル名
		eTYPE_ATTRIBUTE			= 2,		// カードの属性
		eTYPE_SKILL_TYPE		= 3,		// スキルの作用タイプ
		eTYPE_PARAM1			= 4,		// スキルのパラメータ１
		eTYPE_PARAM2			= 5,		// スキルのパラメータ２
		eTYPE_DETAIL			= 6,		// 詳細
		eTYPE_NUM				= 7,		// 共通データ列数
	}

	private int							m_SkillId;		// ID
	private CommonDefine.EAttribute		m_Attribute;	// カードの属性
	private PassiveSkillManager.EPassiveSkillType		m_SkillType;	// スキルの作用タイプ
	private int							m_Param1;		// スキルのパラメータ１
	private int							m_Param2;		// スキルのパラメータ２

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public DatabasePassiveSkill()
	{
		// These defaults of -1, eATTR_NONE, eSKILL_TYPE_NONE and 0 remain for any column a row
		// lacks.
		m_SkillId		= -1;	// ID
		m_Attribute		= CommonDefine.EAttribute.eATTR_NONE;			// カードの属性
		m_SkillType		= PassiveSkillManager.EPassiveSkillType.eSKILL_TYPE_NONE;	// スキルの作用タイプ
		m_Param1		= 0;					// スキルのパラメータ１
		m_Param2		= 0;					// スキルのパラメータ２
	}

	// プロパティ
	public int skillId // ID
	{
		get{ return m_SkillId; }
		set{ m_SkillId = value; }
	}

	public string skillName // スキル名
	{
		// The text ID is 361000 plus the skill ID, so skill 12 reads ID 361012, and the default -1
		// reads 360999.
		get{ return TextData.GetTextByID( 361000 + m_SkillId ); }
	}

	public CommonDefine.EAttribute attribute // カードの属性
	{
		get{ return m_Attribute; }
		set{ m_Attribute = value; }
	}

	public PassiveSkillManager.EPassiveSkillType skillType // スキルの作用タイプ
	{
		get{ return m_SkillType; }
		set{ m_SkillType = value; }
	}

	public int param1 // スキルのパラメータ１
	{
		get{ return m_Param1; }
		set{ m_Param1 = value; }
	}

	public int param2 // スキルのパラメータ２
	{
		get{ return m_Param2; }
		set{ m_Param2 = value; }
	}

	public string detail // 詳細 / readonly
	{
		// Uses the same scheme with base 371000, so skill 12 reads ID 371012.
		get{ return TextData.GetTextByID( 371000 + m_SkillId ); }
	}

	/// <summary>
	///  パッシブスキルをロードする
	/// </summary>
	public static DatabasePassiveSkill[] Load( string path ) 
	{
		TextAsset ta = LoadAssetBundle.Load( path ) as TextAsset;

		// 行で分割、先頭行の説明文は不要なので削除
		string[] lines = ta.text.Split( new Char[] { '\n' } );

		// 戻り値用の配列を確保
		DatabasePassiveSkill[] databaseItem = new DatabasePassiveSkill[ lines.Length - 2 ]; // 末尾の空白行の分を差し引く；

		// Split on '\n' puts the header at index 0 and an empty last piece when the text ends in a
		// newline, so 6 pieces give 4 skills.
		for ( int i = 0; i < lines.Length - 2; i++ ) // 末尾の空白行の分を差し引く
		{
			databaseItem[ i ] = new DatabasePassiveSkill();

			// タブで分割して列挙する
			string[] items = lines[ i + 1 ].Split( new Char[] { '\t' } );

			for ( int j = 0; j < items.Length; j++ )
			{
				int val_int = 0;

				EPassiveSkillType eType = (EPassiveSkillType)j;
				switch( eType )
				{
					case EPassiveSkillType.eTYPE_SKILL_ID:		// ID
						if( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						databaseItem[ i ].skillId = val_int;
						break;
					
					case EPassiveSkillType.eTYPE_SKILL_NAME:	// スキル名
						// 未対応
						break;

					case EPassiveSkillType.eTYPE_ATTRIBUTE:		// カードの属性
						if( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						// The int is cast without a range check, so any number becomes an
						// attribute value, defined or not.
						databaseItem[ i ].attribute = (CommonDefine.EAttribute)val_int;
						break;

					case EPassiveSkillType.eTYPE_SKILL_TYPE:	// スキルの作用タイプ
						if( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						// Cast the same way, so a failed parse gives the value 0.
						databaseItem[ i ].skillType = (PassiveSkillManager.EPassiveSkillType)val_int;
						break;

					case EPassiveSkillType.eTYPE_PARAM1:		// スキルのパラメータ１
						if( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						databaseItem[ i ].param1 = val_int;
						break;

					case EPassiveSkillType.eTYPE_PARAM2:		// スキルのパラメータ２
						if( int.TryParse( items[ j ], out val_int ) == false ) { DebugCommon.Assert( false ); }
						databaseItem[ i ].param2 = val_int;
						break;

					case EPassiveSkillType.eTYPE_DETAIL:		// スキル詳細
						// 未対応
						break;
				}
			}
		}
		return databaseItem;
	}
}
