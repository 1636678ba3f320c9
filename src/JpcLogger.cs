/*
 * Counts stops on each of twelve holes and sorts each stop into a hit category. After every change
 * it rebuilds a report of counts and percentages and passes it to DebugMenu.SetSlotLog when a
 * DebugMenu exists. Awake creates both counter arrays, so the other methods depend on it having
 * run. Instance looks up the "jackpot_logger" scene object on every call and returns null when
 * that object is absent.
 */
using UnityEngine;

public class JpcLogger : MonoBehaviour {
	
	// 定数
	public	const int	HIT_SJP_NUM	= 11;
	/// <summary>
	/// Index 8 is "Hole 09 ( JP)" in HOLE_NAME.
	/// </summary>
	private const int	HIT_JP_NUM	= 8;

	// ヒットタイプ
	private enum EHitType
	{
		ETYPE_NONE = -1,
		eTYPE_SJP = 0,
		eTYPE_JP,
		eTYPE_500,
		eTYPE_250,
		eTYPE_100,
		eTYPE_75,
		eTYPE_50,
		eTYPE_NUM
	}
	
	// 名称
	private string[]	HOLE_NAME	= { "Hole 01 ( 75)", "Hole 02 (100)", "Hole 03 ( 50)",
									"Hole 04 (500)", "Hole 05 ( 75)", "Hole 06 (100)",
									"Hole 07 (250)", "Hole 08 ( 75)", "Hole 09 ( JP)",
									"Hole 10 (100)", "Hole 11 ( 50)", "Hole 12 (SJP)" };
	/// <summary>
	/// HIT_NAME and HIT_NUM are both indexed by EHitType, so they must keep the order and the
	/// seven-entry length of that enum.
	/// </summary>
	private string[]	HIT_NAME	= { "SJP",
									"JP",
									"500",
									"250",
									"100",
									"75",
									"50" };
	//個数
	private int[]	HIT_NUM	= { 0,
								0,
								500,
								250,
								100,
								75,
								50 };

	private const string OBJECT_NAME	= "jackpot_logger";


	// シングルトン取得
	public static JpcLogger Instance() {
		GameObject findObj = GameObject.Find( OBJECT_NAME );
		if ( findObj != null ) {
			return findObj.GetComponent<JpcLogger>();
		}
		return null;
	}


	// 内部変数
	private int[]	m_HoleNum;				// 各ホールに止まった数
	private int[]	m_HitType;				// 各ヒットタイプに止まった数
	
	// 初期化
	void Awake() {
		m_HoleNum	= new int[HOLE_NAME.Length];
		// eTYPE_NUM is 7, one counter per EHitType value from eTYPE_SJP to eTYPE_50.
		m_HitType	= new int[(int)EHitType.eTYPE_NUM];
		ClearLog();
	}
	
	// ログ更新
	public void UpdateLog() {
		string logStr;
		int totalNum = 0;

		for ( int i = 0; i < m_HoleNum.Length; i++ ) {
			totalNum += m_HoleNum[i];
		}

		logStr = "Total " + totalNum + "\n\n";
		
		for ( int i = 0; i < m_HoleNum.Length; i++ ) {
			// The zero-total guard keeps an empty log at 0% instead of NaN; 3 stops out of 12
			// gives 0.25, printed as "25.0000%".
			float percent = ( totalNum == 0 ) ? 0.0f : (float)m_HoleNum[i] / (float)totalNum;
			logStr += percent.ToString( "00.0000%" ) + " / " + string.Format( "{0,5}", m_HoleNum[i].ToString() ) + " " + HOLE_NAME[i] + "\n";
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
		for ( int i = 0; i < m_HoleNum.Length; i++ ) {
			m_HoleNum[i] = 0;
		}
		for ( int i = 0; i < m_HitType.Length; i++ ) {
			m_HitType[i] = 0;
		}
		UpdateLog();
	}

	// ヒットカウント追加
	public void CountUp( int holeNum ) {
		// holeNum must be in 0..11; any other value throws before a count changes.
		m_HoleNum[holeNum]++;
		if ( holeNum == HIT_SJP_NUM ) {
			m_HitType[(int)EHitType.eTYPE_SJP]++;
		}
		else if ( holeNum == HIT_JP_NUM ) {
			m_HitType[(int)EHitType.eTYPE_JP]++;
		}
		else {
			for ( int i = 0; i < m_HitType.Length; ++i ) {
				// Holes other than the SJP and JP indexes are sorted by payout. The first HIT_NUM
				// entry equal to JACKPOT_BONUS_COIN_NUM[holeNum] gets the hit; if no entry
				// matches, only the hole count goes up.
				if ( HIT_NUM[i] == GameParam.JACKPOT_BONUS_COIN_NUM[holeNum] ) {
					m_HitType[i]++;
					break;
				}
			}
		}
		UpdateLog();
	}

	// ログ取得
	public int GetJpcTotalNum() {
		int totalNum = 0;
		for ( int i = 0; i < m_HoleNum.Length; i++ ) {
			totalNum += m_HoleNum[i];
		}
		return totalNum;
	}
}
