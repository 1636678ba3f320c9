using UnityEngine;
using System;

//===============================================================
// 名前：GachaTableBase
// 概要：
//==============================================================
public class GachaTableBase
{
	//============================================================
	// 定数.
	//============================================================
	//		固有 : const i_type code = n_code .
	
	protected const int HAVING_CARD_TEXT		= 150017;		// 所持カード枚数.
	/// <summary>
	/// Text IDs for TextData.GetTextByID; each has a label appended after it.
	/// </summary>
	protected const int HAVING_FRIEND_TEXT		= 150038;		// 所持利用ポイント
	protected const int COST_FRIEND_TEXT		= 150039;		// 消費利用ポイント
	
	protected const int HAVING_TICKET_TEXT		= 150013;		// 保持ガシャチケット.
	protected const int COST_TICKET_TEXT		= 150015;		// 消費ガシャチケット.
	protected const int COST_TEXT_HEAD			= 150042;		// 消費冒頭文字.
	protected const int COST_TEXT_END			= 150043;		// 消費終わり文字.
	protected const int MAI_TEXT				= 150016;		// 枚.
	
	protected const int HAVING_EVENT_TEXT		= 150050;		// 所持イベントゲームポイント.
	protected const int COST_EVENT_TEXT			= 150051;		// 消費イベントゲームポイント.
	protected const int ALERT_EVENT_TEXT		= 143008;		// イベントゲームポイント不足警告.
	
	protected const int ALERT_NUM_COMMON		= 150028;		// 足りない時の怒られ冒頭文字.
	protected const int ALERT_NUM_FREE			= 150023;		// 枚
	protected const int ALERT_NUM_STONE			= 150022;		// ピースボールが
	
	protected const int ALERT_FRIEND_POINT		= 150027;		// 足りないよ	
	

	//============================================================
	// 変数.
	//============================================================
	//		const Type Type名 = m_ , s_ , c_ を最初に付けます

	// データ操作用.
	protected	GameObject			m_TableObject		= null;			// ガシャテーブルゲームオブジェクト.
	/// <summary>
	/// Null until SetGachaTable runs; methods that read it must not be called before that.
	/// </summary>
	protected	GachaInfo			m_GachaInfo			= null;			// ガシャテーブルに表示するガシャの情報.

	//============================================================
	// プロパティ.
	//============================================================
	//		const Type ノーマルProperty  : get { return m_プロパティ名.ToString(); }          
	//		Type   ノーマルProperty      : get { return m_プロパティ名; }       set { m_プロパティ名 = value; }
	//		Type   ステートProperty      : get { return !m_プロパティ名; }       

	/// <summary>
	/// テーブルゲームオブジェクト
	/// </summary>
	public GameObject tableObject
	{
		get { return m_TableObject; }
	}
	
	/// <summary>
	/// テーブル内のガシャ情報
	/// </summary>
	public GachaInfo gachaInfo
	{
		get { return m_GachaInfo; }
	}

	//============================================================
	// メソッド.
	//============================================================
	//		仮想?      : ( static ) ? ( abstruct ) ? Function()
	//		固有 : ( static )   p_type Function( p_type param ){ }
	
	///<summary>ガシャテーブルを構築します</summary>
	///<param name="tableObject">テーブルゲームオブジェクト</param>
	public GachaTableBase( GameObject tableObject )
	{
	}

	/// <summary>
	/// ガシャテーブルを設定(派生クラスで上書きする必要がある)
	/// </summary>
	public virtual void SetGachaTable( GachaInfo gachaInfo )
	{
	}

	/// <summary>
	/// 実行可能な回数を取得(派生クラスで上書きする必要がある)
	/// </summary>
	public virtual int GetEnableNum()
	{
		return 0;
	}

	/// <summary>
	/// バナーが必要かどうかになります(派生クラスで上書きする必要がある)
	/// </summary>
	protected virtual bool _IsNeedBanner()
	{
		return false;
	}

	/// <summary>
	/// バナーを設定する(ダウンロード済みの場合)(派生クラスで上書きする必要がある)
	/// </summary>
	public virtual void SetBanner()
	{
	}

	/// <summary>
	/// バナーを設定する(ダウンロードされてない場合)(派生クラスで上書きする必要がある)
	/// </summary>
	public virtual void SetDefaultBanner()
	{
	}
	
	/// <summary>
	/// テーブルの高さ取得
	/// </summary>
	public virtual int GetTableHeight()
	{
		return 0;
	}
	
	/// <summary>
	/// Zero unless a derived table overrides it.
	/// </summary>
	public virtual int GetUpBonusNum( PlayerData playerData )
	{
		return 0;
	}
}
