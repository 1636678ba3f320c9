/*
 * Holds one stage's quest-menu state: progress percent, clear, new and complete flags, event type
 * and four treasure slots. QuestStageTable reads the slots through IsGetTreasure and
 * GetTreasureCardId, where a positive value counts as obtained and is used as a card id. Both
 * methods answer early while a tutorial menu exists.
 */
using UnityEngine;

public class QuestStageInfo
{
	/// <summary>
	/// Slot count; IsGetTreasure checks indices 0 to 2 one by one and answers any higher index from
	/// those three.
	/// </summary>
	private const int TREASURE_CARD_NUM = 4;		//!< 宝箱カード数
    private const int TUTORIAL_COMP_CARD_ID = 103701;

	private int 	m_ProgressPercent;			//!< 進捗パーセント
	private bool	m_IsClear;					//!< クリアしているかどうか
	private int 	m_StageID;					//!< ステージＩＤ
	private int[]	m_Treasure;					//!< 宝箱情報
	private bool	m_IsNew;					//!< 新着フラグ
	private bool	m_IsComplete;				//!< 完売フラグ
	private EventData.EEventType	m_EventType;

	/// \property int progressPercent;
	/// プロパティ：進捗パーセント
	public int progressPercent {
		get { return m_ProgressPercent; }
		set { m_ProgressPercent = value; }
	}
	/// \property bool isClear
	/// プロパティ：クリアかどうかプロパティ
	public bool isClear {
		get { return m_IsClear; }
		set { m_IsClear = value; }
	}
	/// \property int stageID
	/// プロパティ：ステージＩＤ
	public int stageID {
		get { return m_StageID; }
		set { m_StageID = value; }
	}
	/// \property int[] treasure
	/// プロパティ：宝箱配列の配列
	public int[] treasure {
		get { return m_Treasure; }
		set { m_Treasure = value; }
	}
	/// \property bool isNew
	/// プロパティ：新着フラグ
	public bool isNew {
		get { return m_IsNew; }
		set { m_IsNew = value; }
	}
	/// \property bool isComplete
	/// プロパティ：完売フラグ
	public bool isComplete {
		get { return m_IsComplete; }
		set { m_IsComplete = value; }
	}
	/// \property EventData.EEventType eventType
	/// プロパティ：イベント種別
	public EventData.EEventType eventType {
		get { return m_EventType; }
		set { m_EventType = value; }
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public QuestStageInfo()
	{
		m_ProgressPercent = 0;
		m_IsClear = false;
		m_StageID = 0;
		m_IsNew = false;
		m_IsComplete = false;
		m_EventType = EventData.EEventType.eTYPE_NONE;

		// Starts as four zeroed slots, so indices 0 to 3 are valid until the treasure setter
		// replaces the array.
		m_Treasure = new int[TREASURE_CARD_NUM];
		for ( int loop = 0 ; loop < m_Treasure.Length ; loop++ )
		{
			m_Treasure[loop] = 0;
		}
	}
	
	/// <summary>
	/// 取得済みのカードかどうか調べる
	/// </summary>
	public bool IsGetTreasure( int dropID )
	{
        // チュートリアル中は全て未入手扱い
        if( MenuManager.Instance() != null && MenuManager.Instance().menuTutorial != null )
        {
            return false;
        }

		// Indices below 3 test their own slot; a higher index is true only when slots 0, 1 and 2
		// are all positive, so slots {5,0,7,0} give true for 0 and 2 but false for 3.
		if ( dropID < 3 ) {
			if ( m_Treasure[dropID] > 0 ) {
				return true;
			}
		}
		else {
			if (m_Treasure[0] > 0 && 
				m_Treasure[1] > 0 && 
				m_Treasure[2] > 0 ) {
				return true;
			}
		}

		return false;
	}

    /// <summary>
    /// 未取得報酬の内容を取得
    /// </summary>
    public int GetTreasureCardId( DatabaseQuestDrop dbDrop )
    {
        // チュートリアル用
        if ( MenuManager.Instance().menuTutorial != null )
        {
            return TUTORIAL_COMP_CARD_ID;
        }

        // 同じ入手条件のカードを探す
        int cardID = 0;
        // Returns the first slot whose value equals the drop's param; with slots {0,210,0,0},
        // param 210 returns 210 and param 300 leaves the result at 0.
        for ( int i=0; i<TREASURE_CARD_NUM; ++i )
        {
            if ( dbDrop.param == m_Treasure[i] )
            {
                cardID = m_Treasure[i];
                break;
            }
        }
        
        return cardID;
    }
}
