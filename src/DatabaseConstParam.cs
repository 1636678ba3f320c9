using UnityEngine;
using System;
using System.Globalization;

/// <summary>
///  定数パラメータ用データベース
///  2014/10/08
/// </summary>
public class DatabaseConstParam
{
	/// <summary>
	///  定数パラメータ定義一覧（enum の順序とCSVファイルの記述順は一致している必要があります）
	/// </summary>
	public enum EConstParamKey
	{
		/// <summary>
		/// The value of each key is its index into the loaded array, so a new key must be added
		/// here in the same position as its row in the table, and eKEY_NUM must stay last.
		/// </summary>
		eKEY_COEF_COST,						// カード費用決定用の係数
		eKEY_EXPONENT_EXP_EARTY,			// 経験値算出用の指数（序盤用）
		eKEY_EXPONENT_EXP_NORMAL,			// 経験値算出用の指数（中盤用）
		eKEY_EXPONENT_EXP_LATE,				// 経験値算出用の指数（終盤用）
		eKEY_COEF_EXP_EARTY,				// 経験値算出用の係数（序盤用）
		eKEY_COEF_EXP_NORMAL,				// 経験値算出用の係数（中盤用）
		eKEY_COEF_EXP_LATE,					// 経験値算出用の係数（終盤用）
		eKEY_CARD_MAX_INIT,					// 初期保持オーナーカードの最大保有枚数
		eKEY_CARD_MAX,						// オーナーカードの最大保有枚数
		eKEY_REVIEW_STONE_NUM,				// クエスト終了時、星を獲得した数が以下の時に採点画面に遷移する
		eKEY_REVIEW_STAGE_ID,				// 採点画面に遷移するかをチェックするステージID
		eKEY_EVENT_TICKET_RESULT_PATH_01,	// 献呈チケット演出の結果を登録したパス 01（ガチャ１回）
		eKEY_EVENT_TICKET_RESULT_PATH_02,	// 献呈チケット演出の結果を登録したパス 02（ガチャ２回）
		eKEY_EVENT_TICKET_RESULT_PATH_03,	// 献呈チケット演出の結果を登録したパス 03（ガチャ３回）
		eKEY_EVENT_TICKET_RESULT_PATH_04,	// 献呈チケット演出の結果を登録したパス 04（ガチャ４回）
		eKEY_EVENT_TICKET_RESULT_PATH_05,	// 献呈チケット演出の結果を登録したパス 05（ガチャ５回）
		eKEY_EVENT_TICKET_RESULT_PATH_06,	// 献呈チケット演出の結果を登録したパス 06（ガチャ６回）
		eKEY_EVENT_TICKET_RESULT_PATH_07,	// 献呈チケット演出の結果を登録したパス 07（ガチャ７回）
		eKEY_EVENT_TICKET_RESULT_PATH_08,	// 献呈チケット演出の結果を登録したパス 08（ガチャ８回）
		eKEY_EVENT_TICKET_RESULT_PATH_09,	// 献呈チケット演出の結果を登録したパス 09（ガチャ９回）
		eKEY_EVENT_TICKET_RESULT_PATH_10,	// 献呈チケット演出の結果を登録したパス 10（ガチャ１０回）
		eKEY_EVENT_TICKET_EFFECT_PATH_01,	// 献呈チケット演出の VFX を登録したパス 01（ガチャ１回）
		eKEY_EVENT_TICKET_EFFECT_PATH_02,	// 献呈チケット演出の VFX を登録したパス 02（ガチャ２回）
		eKEY_EVENT_TICKET_EFFECT_PATH_03,	// 献呈チケット演出の VFX を登録したパス 03（ガチャ３回）
		eKEY_EVENT_TICKET_EFFECT_PATH_04,	// 献呈チケット演出の VFX を登録したパス 04（ガチャ４回）
		eKEY_EVENT_TICKET_EFFECT_PATH_05,	// 献呈チケット演出の VFX を登録したパス 05（ガチャ５回）
		eKEY_EVENT_TICKET_EFFECT_PATH_06,	// 献呈チケット演出の VFX を登録したパス 06（ガチャ６回）
		eKEY_EVENT_TICKET_EFFECT_PATH_07,	// 献呈チケット演出の VFX を登録したパス 07（ガチャ７回）
		eKEY_EVENT_TICKET_EFFECT_PATH_08,	// 献呈チケット演出の VFX を登録したパス 08（ガチャ８回）
		eKEY_EVENT_TICKET_EFFECT_PATH_09,	// 献呈チケット演出の VFX を登録したパス 09（ガチャ９回）
		eKEY_EVENT_TICKET_EFFECT_PATH_10,	// 献呈チケット演出の VFX を登録したパス 10（ガチャ１０回）
		/// <summary>
		/// Only a count; it has no row of its own, so passing it to a ByKeyType getter reads past
		/// the keys.
		/// </summary>
		eKEY_NUM,							// 定数のバイナリをロードする際に使用するキーの数
	}

	/// <summary>
	///  定数の各パラメータ情報
	/// </summary>
	private enum EConstParamType
	{
		eTYPE_ID = 0,					// ID
		eTYPE_KEY,						// キー
		eTYPE_PARAM,					// パラメータ
		eTYPE_NUM,						// 定数テーブルのカラム数
	}

	private static DatabaseConstParam[]	m_DatabaseConstParam = null;    // 定数パラメータ一式を格納
	private int							m_ID;		// 識別子
	private string						m_Key;		// キー
	private string						m_Param;	// パラメータ

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public DatabaseConstParam()
	{
		m_ID		= -1;	// 識別子
		m_Key		= null;	// キー
		m_Param		= null;	// パラメータ
	}

	// プロパティ
	public int ID	// 識別子
	{
		get { return m_ID; }
		set { m_ID = value; }
	}
	
	// プロパティ
	public string key	// キー
	{
		get { return m_Key; }
		set { m_Key = value; }
	}
	
	// プロパティ
	public string param	// パラメータ
	{
		get { return m_Param; }
		set { m_Param = value; }
	}

	/// <summary>
	///  定数パラメータをロードする
	/// </summary>
	public static DatabaseConstParam[] Load( bool isReload = false )
	{
		// 既にロード済みならそれを返す
		if ( isReload == false && m_DatabaseConstParam != null )
		{
			return m_DatabaseConstParam;
		}

		// The table is loaded from this fixed path only, unlike the other loaders, which take the
		// path from the caller.
		string pathName = "database/const_param";
		TextAsset ta	= LoadAssetBundle.Load( pathName ) as TextAsset;

		// 定数テーブルを行で分割、先頭行の説明文は不要なので削除
		string[] lines = ta.text.Split( new Char[] { '\n' } );

		// 戻り値用の配列を確保
		m_DatabaseConstParam = new DatabaseConstParam[ lines.Length - 2 ]; // 末尾の空白行の分を差し引く；

		// Row i comes from lines[i + 1], which skips the header; if the file has no trailing
		// newline, the last data row is dropped.
		for( int i = 0; i < lines.Length - 2; i++ )	// 末尾の空白行の分を差し引く
		{
			m_DatabaseConstParam[ i ] = new DatabaseConstParam();

			// タブで分割して列挙する
			string[] items = lines[i + 1].Split( new Char[] { '\t' } );

			for( int j = 0; j < items.Length; j++ )
			{
				int val_int = 0;

				// Columns past eTYPE_NUM match no case and are ignored; a missing column leaves
				// that field at its constructor default.
				EConstParamType eType = (EConstParamType)j;
				switch( eType )
				{
					case EConstParamType.eTYPE_ID:	// 識別子ID
						// On a parse failure val_int is 0, so ID becomes 0 once the assert is
						// passed.
						if ( int.TryParse( items[ j ], out val_int ) == false )
						{
							DebugCommon.Assert( false );
						}
						m_DatabaseConstParam[ i ].ID = val_int;
						break;

					case EConstParamType.eTYPE_KEY:	// データのキー
						m_DatabaseConstParam[ i ].key = items[ j ];
						break;

					case EConstParamType.eTYPE_PARAM:	// パラメータ
						m_DatabaseConstParam[ i ].param = items[ j ];
						break;
				}
			}
		}
		return m_DatabaseConstParam;
	}

	/// <summary>
	///  パラメータ取得（指定したキーのパラメータを文字列型として返す）
	/// </summary>
	public static string GetParamStringByKeyType( EConstParamKey keyType )
	{
		string res = null;

		DatabaseConstParam[] databaseConstParam = Load();
		// This is a direct index and does not check the key; it only works while the row order
		// matches the enum.
		res = databaseConstParam[ (int)keyType ].param;

		return res;
	}

	/// <summary>
	///  パラメータ取得（指定したキーのパラメータを整数型として返す）
	/// </summary>
	public static int GetParamIntByKeyType( EConstParamKey keyType )
	{
		int val_int = -1;

		DatabaseConstParam[] databaseConstParam = Load();

		// キーに対応するパラメータを取得
		if ( int.TryParse( databaseConstParam[ (int)keyType ].param, out val_int ) == false )
		{
			DebugCommon.Assert( false );
		}

		return val_int;
	}

	/// <summary>
	///  パラメータ取得（指定したキーのパラメータを浮動小数点型として返す）
	/// </summary>
	public static float GetParamFloatByKeyType( EConstParamKey keyType )
	{
		float val_flt = -1.0f;

		DatabaseConstParam[] databaseConstParam = Load();

		// キーに対応するパラメータを取得
		if ( float.TryParse( databaseConstParam[ (int)keyType ].param, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val_flt ) == false )
		{
			DebugCommon.Assert( false );
		}

		return val_flt;
	}

	/// <summary>
	///  パラメータ取得（指定したキーのパラメータを文字列型として返す）
	/// </summary>
	public static string GetParamStringByKey( string key )
	{
		string res = null;

		DatabaseConstParam[] databaseConstParam = Load();
		// A linear scan that returns the first row with a matching key; later duplicates are never
		// reached.
		for ( int i = 0; i < databaseConstParam.Length; i++ )
		{
			// キーが一致したパラメータを返す
			if ( databaseConstParam[ i ].key == key )
			{
				res = databaseConstParam[ i ].param;
				return res;
			}
		}

		// キーが見つからなかったら、null を返す
		return res;
	}

	/// <summary>
	///  パラメータ取得（指定したキーのパラメータを整数型として返す）
	/// </summary>
	public static int GetParamIntByKey( string key )
	{
		// -1 can also be a real stored value, so callers cannot tell it apart from a missing key.
		int val_int = -1;

		DatabaseConstParam[] databaseConstParam = Load();
		for ( int i = 0; i < databaseConstParam.Length; i++ )
		{
			// キーが一致したらパラメータを返す
			if ( databaseConstParam[ i ].key == key )
			{
				// キーに対応するパラメータを取得
				if ( int.TryParse( databaseConstParam[ i ].param, out val_int ) == false )
				{
					DebugCommon.Assert( false );
				}
				
				return val_int;
			}
		}

		// キーが見つからなかったら、-1 を返す
		return val_int;
	}

	/// <summary>
	///  パラメータ取得（指定したキーのパラメータを浮動小数点型として返す）
	/// </summary>
	public static float GetParamFloatByKey( string key )
	{
		// -1.0f is returned both for a missing key and for a stored -1.
		float val_flt = -1.0f;

		DatabaseConstParam[] databaseConstParam = Load();
		for ( int i = 0; i < databaseConstParam.Length; i++ )
		{
			// キーが一致したらパラメータを返す
			if ( databaseConstParam[ i ].key == key )
			{
				// キーに対応するパラメータを取得
				if ( float.TryParse( databaseConstParam[ i ].param, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val_flt ) == false )
				{
					DebugCommon.Assert( false );
				}

				return val_flt;
			}
		}

		// キーが見つからなかったら、-1.0f を返す
		return val_flt;
	}

}
