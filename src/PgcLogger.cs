/*
 * Counts stops on each of nine holes and sorts each stop into a JP or coin-payout category. It
 * rebuilds the same percentage report as the other hole loggers after every change and passes it
 * to DebugMenu.SetSlotLog. Unlike the jackpot logger, every hole, JP included, is sorted only by
 * its payout in GameParam.ROULETTE_BONUS_COIN_NUM. Awake must run before CountUp or UpdateLog.
 */
using UnityEngine;

public class PgcLogger : MonoBehaviour {
	
	// ヒットタイプ
	private enum EHitType
	{
		ETYPE_NONE = -1,
		eTYPE_JP = 0,
		eTYPE_75,
		eTYPE_50,
		eTYPE_25,
		eTYPE_NUM
	}
	
	// 名称
	private string[]	HOLE_NAME	= { "Hole 01 (75)", "Hole 02 (50)", "Hole 03 (25)",
									"Hole 04 (50)", "Hole 05 (JP)", "Hole 06 (75)",
									"Hole 07 (25)", "Hole 08 (50)", "Hole 09 (25)" };
	/// <summary>
	/// HIT_NAME and HIT_NUM follow EHitType order; JP is at index 0 with payout 0.
	/// </summary>
	private string[]	HIT_NAME	= { "JP",
									"75",
									"50",
									"25" };
	//個数
	private int[]	HIT_NUM		= { 0,
									75,
									50,
									25 };

	private const string OBJECT_NAME	= "pgc_logger";


	// シングルトン取得
	public static PgcLogger Instance() {
		GameObject findObj = GameObject.Find( OBJECT_NAME );
		if ( findObj != null ) {
			return findObj.GetComponent<PgcLogger>();
		}
		return null;
	}


	// 内部変数
	private int[]	m_HoleNum;				// 各ホールに止まった数
	private int[]	m_HitType;				// 各ヒットタイプに止まった数
	
	// 初期化
	void Awake() {
		m_HoleNum	= new int[HOLE_NAME.Length];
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
		// holeNum must be in 0..8, the length of HOLE_NAME; other values throw.
		m_HoleNum[holeNum]++;
		for ( int i = 0; i < m_HitType.Length; i++ ) {
			// A hole whose table payout is 0 matches the first entry and counts as JP. A payout
			// that matches no entry only raises the hole count.
			if ( HIT_NUM[i] == GameParam.ROULETTE_BONUS_COIN_NUM[holeNum] ) {
				m_HitType[i]++;
				break;
			}
		}
		UpdateLog();
	}

	// ログ取得
	public int GetPgcTotalNum() {
		int totalNum = 0;
		for ( int i = 0; i < m_HoleNum.Length; i++ ) {
			totalNum += m_HoleNum[i];
		}
		return totalNum;
	}
}
