using UnityEngine;

/// <summary>
/// Counts stops on each of twenty-one sides and sorts each stop into SJP, JP or a coin-payout
/// category. It publishes the same percentage report to DebugMenu after every change. SJP and JP
/// are found by fixed side index; every other side is sorted by matching its payout in
/// GameParam.SOCIAL_JACKPOT_BONUS_COIN_NUM against HIT_NUM. Awake must run before any other method
/// is used.
/// </summary>
public class SjpLogger : MonoBehaviour {
	
	// 定数
	public	const int	HIT_SJP_NUM	= 0;
	/// <summary>
	/// Zero-based index 14 is "Side 15 ( JP)" in SIDE_NAME.
	/// </summary>
	private const int	HIT_JP_NUM	= 14;

	// ヒットタイプ
	private enum EHitType
	{
		ETYPE_NONE = -1,
		eTYPE_SJP = 0,
		eTYPE_JP,
		eTYPE_700,
		eTYPE_500,
		eTYPE_350,
		eTYPE_250,
		eTYPE_NUM
	}
	
	// 名称
	private string[]	SIDE_NAME	= { "Side 01 (SJP)", "Side 02 (250)", "Side 03 (250)",
									"Side 04 (350)", "Side 05 (700)", "Side 06 (350)",
									"Side 07 (250)", "Side 08 (350)", "Side 09 (500)",
									"Side 10 (350)", "Side 11 (250)", "Side 12 (700)",
									"Side 13 (250)", "Side 14 (350)", "Side 15 ( JP)",
									"Side 16 (350)", "Side 17 (250)", "Side 18 (350)",
									"Side 19 (500)", "Side 20 (350)", "Side 21 (250)" };
	/// <summary>
	/// HIT_NAME and HIT_NUM are indexed by EHitType and must keep its six-entry order.
	/// </summary>
	private string[]	HIT_NAME	= { "SJP",
									"JP",
									"700",
									"500",
									"350",
									"250" };
	//個数
	private int[]	HIT_NUM		= { 0,
									0,
									700,
									500,
									350,
									250};

	private const string OBJECT_NAME	= "sjp_logger";


	// シングルトン取得
	public static SjpLogger Instance() {
		GameObject findObj = GameObject.Find( OBJECT_NAME );
		if ( findObj != null ) {
			return findObj.GetComponent<SjpLogger>();
		}
		return null;
	}


	// 内部変数
	private int[]	m_SideNum;				// 各ホールに止まった数
	private int[]	m_HitType;				// 各ヒットタイプに止まった数
	
	// 初期化
	void Awake() {
		m_SideNum	= new int[SIDE_NAME.Length];
		m_HitType	= new int[(int)EHitType.eTYPE_NUM];
		ClearLog();
	}
	
	// ログ更新
	public void UpdateLog() {
		string logStr;
		int totalNum = 0;

		for ( int i = 0; i < m_SideNum.Length; i++ ) {
			totalNum += m_SideNum[i];
		}

		logStr = "Total " + totalNum + "\n\n";
		
		for ( int i = 0; i < m_SideNum.Length; i++ ) {
			float percent = ( totalNum == 0 ) ? 0.0f : (float)m_SideNum[i] / (float)totalNum;
			logStr += percent.ToString( "00.0000%" ) + " / " + string.Format( "{0,5}", m_SideNum[i].ToString() ) + " " + SIDE_NAME[i] + "\n";
		}
	
		logStr += "\n";
	
		for ( int i = 0; i < m_HitType.Length; i++ ) {
			float percent = ( totalNum == 0 ) ? 0.0f : (float)m_HitType[i] / (float)totalNum;
			logStr += percent.ToString( "00.0000%" ) + " / " + string.Format( "{0,5}", m_HitType[i].ToString() ) + " (" + HIT_NAME[i] + ")\n";
		}

		if ( DebugMenu.Instance() ) {
			DebugMenu.Instance().SetSlotLog( logStr );
		}
	}
	
	// ログ初期化
	public void ClearLog() {
		for ( int i = 0; i < m_SideNum.Length; i++ ) {
			m_SideNum[i] = 0;
		}
		for ( int i = 0; i < m_HitType.Length; i++ ) {
			m_HitType[i] = 0;
		}
		UpdateLog();
	}

	// ヒットカウント追加
	public void CountUp( int sideNum ) {
		// sideNum must be in 0..20, the length of SIDE_NAME; any other value throws before a count
		// changes.
		m_SideNum[sideNum]++;
		// This tests against eTYPE_SJP, whose value 0 equals HIT_SJP_NUM, so side 0 is the SJP
		// side.
		if ( sideNum == (int)EHitType.eTYPE_SJP ) {
			m_HitType[(int)EHitType.eTYPE_SJP]++;
		}
		else if ( sideNum == HIT_JP_NUM ) {
			m_HitType[(int)EHitType.eTYPE_JP]++;
		}
		else {
			for ( int i = 0; i < m_HitType.Length; ++i ) {
				// The first HIT_NUM entry equal to the side's payout gets the hit; with no match,
				// only the side count goes up.
				if ( HIT_NUM[i] == GameParam.SOCIAL_JACKPOT_BONUS_COIN_NUM[sideNum] ) {
					m_HitType[i]++;
					break;
				}
			}
		}
		UpdateLog();
	}

	// ログ取得
	public int GetSjpTotalNum() {
		int totalNum = 0;
		for ( int i = 0; i < m_SideNum.Length; i++ ) {
			totalNum += m_SideNum[i];
		}
		return totalNum;
	}
}
