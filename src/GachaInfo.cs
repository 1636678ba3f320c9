//=============================================================================
//Gachaのデータ管理クラス.
//=============================================================================
using UnityEngine;

/// <summary>
/// ※スタティック変数(マスターデータ)の管理クラス
/// </summary>
public class GachaInfo : InfoData
{
	//============================================================
	// 定数.
	//============================================================
	//		static : const s_type s_code = n_code .
	public enum ECostType
	{
		//		static : const n_type s_code = n_value *.
		eTYPE_NONE		= 0,
		/// <summary>
		/// Values follow the server data, so the order must not change.
		/// </summary>
		eTYPE_LOGIN,			// ログインガシャ.
		eTYPE_FRIEND,			// フレンドポイント引き換えガシャ.
		eTYPE_STONE,			// ピースボール引き換えガシャ.
		eTYPE_TICKET,			// ガシャチケット引き換えガシャ.
		/// <summary>
		/// Jumps to 8, so eTYPE_MAX is 9 and the values between are unused.
		/// </summary>
		eTYPE_EVENT		= 8,	// イベント(8のはマジ無理矢理).
		eTYPE_MAX,

	}
	/// <summary>
	/// Order differs from ECostType: TICKET and STONE are swapped, so the two enums cannot be cast
	/// to each other.
	/// </summary>
	public enum EGachaType
	{
		eTYPE_NONE		= 0,
		eTYPE_LOGIN,			// ログインガシャ.
		eTYPE_FRIEND,			// フレンドポイント引き換えガシャ.
		eTYPE_TICKET,			// ガシャチケット引き換えガシャ.
		eTYPE_STONE,			// ピースボール引き換えガシャ.
		eTYPE_TUTORIAL,			// チュートリアルガシャ.
		eTYPE_EVENT,			// イベントガシャ.
		eGACHA_NUM,
	}

	//============================================================
	// 変数.
	//============================================================
	//		const Type Type名 = m_ , s_ , c_ を最初に付けます

	private int			m_GachaID			= 0;			// ガシャID.
	
	/// <summary>
	/// A nonzero value is one of the friend table's two conditions for a banner.
	/// </summary>
	private int			m_IconID			= 0;			// アバターIDに相当.
	/// <summary>
	/// Above 1, tables use the multi button and cap the count by this value.
	/// </summary>
	private int			m_ChoiceNum			= 0;			// 選択数.
	private int			m_Cost				= 0;			// 消費ポイント.
	private int			m_CostItemID		= 0;			// 消費アイテムID.
	
	private int			m_TitleTextID		= 0;			// タイトルテキストID.
	private int			m_CommentTextID		= 0;			// コメントテキストID.
	
	// バナーに表示する文字.
	// 1=[時限]あと 	の部分
	// 2=イベント名称強調 の部分
	private int			m_OtherTextID1		= 0;
	private int			m_OtherTextID2		= 0;
	private int			m_OtherTextID3		= 0;			// 消費ポイント単位（魔法の粉、コイン、枚数）

	private ECostType	m_CostType			= ECostType.eTYPE_NONE;	// 消費ポイントタイプ.

	/// <summary>
	/// Null means no banner; kept separate from the icon ID so a banner is not required.
	/// </summary>
	private string		m_SpriteName 		= null;			// アイコン画像ファンク名（バナー表示必須にしないためにアイコンIDとはべつ）.
	
	private EGachaType m_GachaType			= EGachaType.eTYPE_NONE;// ガシャタイプ.
	private string m_AdditionSpriteName		= null;			// ターゲットのキャラファイル名（現状はゴスペルレアとそれ以外表現）

	//============================================================
	// プロパティ.
	//============================================================
	//		const Type ノーマルProperty  : get { return m_プロパティ名.ToString(); }          
	//		Type   ノーマルProperty      : get { return m_プロパティ名; }       set { m_プロパティ名 = value; }
	//		Type   ステートProperty      : get { return !m_プロパティ名; }       
	
	/// <summary>
	/// ガシャID(IDマスターより参照)
	/// </summary>
	public int	gachaID
	{
		get { return m_GachaID; }
		set { m_GachaID = value; }
	}
	
	/// <summary>
	/// アバターID
	/// </summary>
	public int	iconID
	{
		get { return m_IconID; }
		set { m_IconID = value; }
	}
	
	/// <summary>
	/// 選択個数
	/// </summary>
	public int	choiceNum
	{
		get { return m_ChoiceNum; }
		set { m_ChoiceNum = value; }
	}
	
	/// <summary>
	/// 消費ポイント
	/// </summary>
	public int	cost
	{
		get { return m_Cost; }
		set { m_Cost = value; }
	}
	
	/// <summary>
	/// 消費アイテム
	/// </summary>
	public int	costItemID
	{
		get { return m_CostItemID; }
		set { m_CostItemID = value; }
	}
	
	/// <summary>
	/// タイトルテキストID
	/// </summary>
	public int	titleTextID
	{
		get { return m_TitleTextID; }
		set { m_TitleTextID = value; }
	}
	
	/// <summary>
	/// コメントテキストID
	/// </summary>
	public int	commentTextID
	{
		get { return m_CommentTextID; }
		set { m_CommentTextID = value; }
	}
	
	/// <summary>
	/// その他テキスト１ID（[時限]あと 　表示）
	/// </summary>
	public int	otherTextID1
	{
		get { return m_OtherTextID1; }
		set { m_OtherTextID1 = value; }
	}
	
	/// <summary>
	/// その他テキスト２ID（イベント名称を赤強調するやつ）
	/// </summary>
	public int	otherTextID2
	{
		get { return m_OtherTextID2; }
		set { m_OtherTextID2 = value; }
	}

	/// <summary>
	/// その他テキスト３ID（消費ポイントの単位、魔法の粉、コインなど）
	/// </summary>
	public int	otherTextID3
	{
		get { return m_OtherTextID3; }
		set { m_OtherTextID3 = value; }
	}

	/// <summary>
	/// 消費ポイント種別
	/// </summary>
	public ECostType	costType
	{
		get { return m_CostType; }
		set { m_CostType = value; }
	}

	/// <summary>
	/// アイコン画像ファイル名
	/// </summary>
	public string spriteName
	{
		get { return m_SpriteName; }
		set { m_SpriteName = value; }
	}
	
	/// <summary>
	/// ガシャタイプ
	/// </summary>
	public EGachaType	gachaType
	{
		get { return m_GachaType; }
		set { m_GachaType = value; }
	}
	
	/// <summary>
	/// ターゲットのキャラファイル名
	/// </summary>
	public string additionSpriteName
	{
		get { return m_AdditionSpriteName; }
		set { m_AdditionSpriteName = value; }
	}

	/// <summary>
	/// タイトルテキスト取得
	/// </summary>
	public string	titleText
	{
		get { return TextData.GetTextByID( m_TitleTextID ); }
	}

	/// <summary>
	/// 「時限」ではなく、通常は消費ポイントゲーム内通過名を書く
	/// </summary>
	public string costItemName
	{
		// Reads the same text ID as publicityText2.
		get { return TextData.GetTextByID( m_OtherTextID2 ); }
	}

	/// <summary>
	/// 消費ポイント単位.
	/// </summary>
	public string costItemUnit
	{
		get { return TextData.GetTextByID( m_OtherTextID3 ); }
	}

	/// <summary>
	/// バナー先頭「[時限]」.
	/// </summary>
	public string publicityText1
	{
		get { return TextData.GetTextByID( m_OtherTextID1 ); }
	}

	/// <summary>
	/// バナー強調表示されるところ「m_OtherTextID2」.
	/// </summary>
	public string publicityText2
	{
		get { return TextData.GetTextByID( m_OtherTextID2 ); }
	}

	//============================================================
	// メソッド.
	//============================================================
	//		仮想?      : ( static ) ? ( abstruct ) ? Function()
	//		固有 : ( static )   p_type Function( p_type param ){ }

	/// <summary>
	/// 単位を必要とするかどうか
	/// </summary>
	public bool IsNeedUnit()
	{
		// A zero text ID means no unit is shown.
		if ( m_OtherTextID3 != 0 )
		{
			return true;
		}
		
		return false;
	}
}
