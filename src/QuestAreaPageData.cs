using UnityEngine;

/// <summary>
/// One page of the area list: a panel button and the range of area ids shown on it.
/// </summary>
public class QuestAreaPageData 
{
	private PanelButtonData	m_PanelButtonData;

	private int	m_StartAreaID;
	private int	m_EndAreaID;

	/// \property PanelButtonData
	/// プロパティ：パネルボタンデータリファレンス
	public PanelButtonData panelButtonData { get { return m_PanelButtonData; } }
	/// \property int startAreaID
	/// プロパティ：開始エリアＩＤ
	public int startAreaID { get { return m_StartAreaID; } }
	/// \property int endAreaID
	/// プロパティ：終了エリアＩＤ
	public int endAreaID { get { return m_EndAreaID; } }


	/// <summary>
	/// コンストラクタ
	/// </summary>
	public QuestAreaPageData()
	{
		m_PanelButtonData = new PanelButtonData();

		m_StartAreaID = 0;
		m_EndAreaID = 0;
	}
	
	/// <summary>
	/// パラメータ設定
	/// </summary>
	/// <param name="clearType">クリアタイプ：PanelButtonData.EClearType</param>
	/// <param name="startID">開始エリアＩＤ</param>
	/// <param name="endID">終了エリアＩＤ</param>
	public void SetParam( int sheetID, int clearType, int startID, int endID )
	{
		m_PanelButtonData.sheetID = sheetID;
		m_PanelButtonData.clearType = (PanelButtonData.EClearType)clearType;
		m_StartAreaID = startID;

		//	クリアしてるエリアまでを限界として見せる
		int latestAreaID = DataManager.Instance().playerData.latestArea;
		if (latestAreaID < endID)
		{
			m_EndAreaID = latestAreaID;
		}
		else
		{
			m_EndAreaID = endID;
		}
	}

}
