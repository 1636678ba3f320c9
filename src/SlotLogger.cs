using UnityEngine;

/// <summary>
/// Counts slot results by hit type and remembers the latest one. After each count it rebuilds a
/// report of totals and percentages and passes it to DebugMenu.SetSlotLog. Instance finds the
/// component through the "slot_logger" scene object and returns null when that object is missing.
/// </summary>
public class SlotLogger : MonoBehaviour {

	// 名称
	private string[]	ITEM_NAME	= { "ハズレ",
									"７７７",
									"コイン５",
									"コイン２５",
									"コイン５０",
									"コイン火",
									"コイン水",
									"コイン風",
									"コリン星",
									"コイン闇",
									"肉小",
									"肉大",
									"ジェム赤",
									"ジェム青",
									"ジェム緑",
									"ジェム黄",
									"ジェム黒",
									"ビッグコイン",
									"宝箱緑カード",
									"宝箱赤カード",
									"宝箱金カード",
									"宝箱緑スター",
									"宝箱赤スター",
									"宝箱金スター",
									"宝箱緑アイテム",
									"宝箱赤アイテム",
									"月",
									"地球",
									"太陽",
									"リンゴ",
									"救急車",
									"ソード",
									"シールド",
									"時計",
									"王冠",
									"ジャックポット",
									"オーブ赤",
									"オーブ緑",
									"７７７リーチ",
									"IT39",
									"IT40"};

	private const string OBJECT_NAME	= "slot_logger";

	private int[]	m_SlotLog;				// 結果ログ
	private int		m_lastItem;				// 最新アイテム

	/// <summary>
	/// slotLog exposes the live array, so any change a caller makes alters the counts directly.
	/// </summary>
	public int[]		slotLog {			get { return m_SlotLog; } }


	// シングルトン取得
	public static SlotLogger Instance() {
		GameObject findObj = GameObject.Find( OBJECT_NAME );
		if ( findObj != null ) {
			return findObj.GetComponent<SlotLogger>();
		}
		return null;
	}


	// 初期化
	void Awake() {
		// Each SlotManager.ESlotHitType value is used as an index, so it must be in 0..39. The
		// report prints only the first 40 ITEM_NAME entries.
		m_SlotLog	= new int[40];
		ClearLog();
		// The UpdateLog call inside ClearLog already reads m_lastItem, which is still its default
		// 0 at that point; this line resets it to 0 again.
		m_lastItem = 0;
	}
	
	// ログ更新
	public void UpdateLog() {
		string logStr;

		int totalNum = 0;
		for ( int i = 0; i < m_SlotLog.Length; i++ ) {
			totalNum += m_SlotLog[i];
		}

		// The latest item is shown by name, so m_lastItem must be a valid ITEM_NAME index.
		logStr = "トータル " + totalNum + "回" + "(最新アイテム：" + ITEM_NAME[m_lastItem] + ")\n";
	
		for ( int i = 0; i < m_SlotLog.Length; i++ ) {
			float percent = ( totalNum == 0 ) ? 0.0f : (float)m_SlotLog[i] / (float)totalNum;
			logStr += percent.ToString( "00.0000%" ) + " / " + string.Format( "{0,5}", m_SlotLog[i].ToString() ) + "回 " + ITEM_NAME[i] + "\n";
		}

		if ( DebugMenu.Instance() ) {
			DebugMenu.Instance().SetSlotLog( logStr );
		}
	}
	
	// ログ初期化
	public void ClearLog() {
		for ( int i = 0; i < m_SlotLog.Length; i++ ) {
			m_SlotLog[i] = 0;
		}
		UpdateLog();
	}
	
	// カウントアップ
	public void CountUp( SlotManager.ESlotHitType type ) {
		m_SlotLog[(int)type]++;
		m_lastItem = (int)type;
		UpdateLog();
	}

	// ログ取得
	public int GetSlotLogCount() {
		// This returns the number of tracked hit types (40), not the number of spins counted.
		int size = m_SlotLog.Length;
		return size;
	}
}
