/*
 * Holds the display state of one panel sheet's banner button: its sheet ID, progress state, area
 * range and gacha and period details. SetParam fills the ID and state and limits the area range to
 * what the player has reached. GetSpriteName turns the state into the corner icon name. A sheet ID
 * of 0 marks a sheet that does not exist.
 */
using UnityEngine;

// パネル画面のボタンデータ
public class PanelButtonData {

	// 定数
	private const string NEW_SPRITE = "status_new";				// New
	private const string ACHIEVED_SPRITE = "status_achieved";	// Lady
	private const string COMPLETE_SPRITE = "status_complete";	// All
	
	#region メンバ関数
	
	// プロパティ
	private int m_SheetID;					// シートのID
	public int sheetID {					get { return m_SheetID; } set { m_SheetID = value; } }
	
	/// <summary>
	/// This is read as the highest progress state across the sheet's conditions and drives the
	/// corner icon.
	/// </summary>
	private EClearType m_ClearType;			// progressのステートを見た時の最大状態(ボタン表示状態)
	public EClearType clearType {			get { return m_ClearType; } set { m_ClearType = value; } }
	
	private int m_StartAreaID;				// 実際に進めるAreaの最小ID
	public int startAreaID {				get { return m_StartAreaID; } }
	
	private int m_EndAreaID;				// 実際に進められるAreaの最大ID
	public int endAreaID {					get { return m_EndAreaID; } }
	
	private int m_LeftPoint;				// ガチャの場合はポイント数
	public int leftPoint {					get { return m_LeftPoint; } set { m_LeftPoint = value; } }
	
	private int m_PanelNo;					// パネルのシリーズNo
	public int panelNo {					get { return m_PanelNo; } set { m_PanelNo = value; } }
	
	private string m_Period;				// 期間
	public string period {					get { return m_Period; } set { m_Period = value; } }
	
	private string m_PictURL;				// バナー画像へのパス
	public string pictURL {					get { return m_PictURL; } set{ m_PictURL = value; } }
	
	private System.DateTime m_DateTime;		// 日付(新着順で表示)
	public System.DateTime dateTime {		get { return m_DateTime; } set { m_DateTime = value; } }
	
	// コンストラクタ
	public PanelButtonData() {
		m_SheetID = 0;
		m_ClearType = EClearType.eTYPE_NONE;
		m_StartAreaID = 0;
		m_EndAreaID = 0;
	}
	
	// パラメータをセット
	public void SetParam(int sheetID, int clearType, int startID = 0, int endID = 0) {
		
		m_SheetID = sheetID;
		// clearType is cast without a range check, so a value outside EClearType is stored as is
		// and gives a null sprite name.
		m_ClearType = (EClearType)clearType;
		
		// StartIDはそのまま代入
		m_StartAreaID = startID;
		// EndIDは現状のAreaの中で最大のものを代入
		int latestArea = DataManager.Instance().playerData.latestArea;
		// The end area is capped at the player's latest area. With start 5, end 10 and latest 7,
		// the end becomes 7.
		if ( latestArea < endID ) {
			m_EndAreaID = latestArea;
		}
		else {
			m_EndAreaID = endID;
		}
		
		// Start側とEnd側が1以上離れている場合はEndAreaの値をStartに合わせる(AreaIDの入れ替えが起きている可能性があるため)
		if ( m_StartAreaID > m_EndAreaID ) {
			// If the cap falls below the start, the end is raised to the start. With start 5, end
			// 10 and latest 3, the cap gives 3 and this line makes it 5.
			m_EndAreaID = m_StartAreaID;
		}
	}
	
	// パネルが存在しているのか(前後ボタンの見せる見せないに使う)
	public bool IsExistPanel() {
		// Only positive sheet IDs count as existing, so the constructor default of 0 means no
		// sheet.
		if ( m_SheetID > 0 ) {
			return true;
		}
		return false;
	}
	
	// スプライト名を取得
	public string GetSpriteName() {
		return GetSpriteName( m_ClearType);
	}
	
	// スプライト名を取得
	public static string GetSpriteName( EClearType clearType ) {
		switch ( clearType ) {
		case EClearType.eTYPE_NEW:
			return NEW_SPRITE;
		case EClearType.eTYPE_ACHIEVED:
			return ACHIEVED_SPRITE;
		case EClearType.eTYPE_COMPLETE:
			return COMPLETE_SPRITE;
		}
		// eTYPE_NONE and eTYPE_NUM have no icon, and callers treat null as "hide the icon".
		return null;
	}
	
	#endregion
	
	// ボタンステータスのタイプ
	public enum EClearType {
		eTYPE_NONE = 0,
		eTYPE_NEW,
		eTYPE_ACHIEVED,
		eTYPE_COMPLETE,
		eTYPE_NUM,
	}
}
