/// <summary>
/// Holds the state of one legend panel sheet: a reward card, button state, neighbouring sheet IDs,
/// nine condition entries, three point values and a detail URL. The constructor calls Reset, which
/// rebuilds every field and replaces the arrays rather than clearing them. The query methods read
/// this state, and IsFirstOpen and IsFirstComplete first let a debug menu flag force a true result.
/// </summary>
public class LegendPanelData
{
	/*-----------------------------------------------------------------*/
	// 定数定義.
	/*-----------------------------------------------------------------*/
	public const int PANEL_NUM = 9; // パネルの数
	
	/*-----------------------------------------------------------------*/
	// 変数定義.
	/*-----------------------------------------------------------------*/
	private CardData 				m_RewardeCardData;		// 報酬カードデータ.
	private PanelButtonData 		m_PanelButtonData;		// パネルボタン状態データ.
	private int 					m_PrevSheetID;			// 1つ前のシートID.
	private int 					m_NextSheetID;			// 次のシートID.
	private PanelConditionData[] 	m_ConditionData;		// 条件データ.
	private int[]					m_GachaPoint;			// G付与ポイント.
	private string					m_DetailURL;			// 詳細画面のURL

	/*-----------------------------------------------------------------*/
	// コンストラクタ.
	/*-----------------------------------------------------------------*/
	public LegendPanelData()
	{
		Reset();
	}
	
	/*-----------------------------------------------------------------*/
	// プロパティ定義.
	/*-----------------------------------------------------------------*/
	public CardData rewardCardData
	{
		get{ return m_RewardeCardData; }
	}
	
	public PanelButtonData panelButtonData
	{
		get{ return m_PanelButtonData; }
		set{ m_PanelButtonData = value; }
	}
	
	public int prevSheetID
	{
		get{ return m_PrevSheetID; }
		set{ m_PrevSheetID = value; }
	}
	
	public int nextSheetID
	{
		get{ return m_NextSheetID; }
		set{ m_NextSheetID = value; }
	}
	
	public PanelConditionData[] conditionData
	{
		get{ return m_ConditionData; }
		set{ m_ConditionData = value; }
	}
	
	public int[] gachaPoint
	{
		get{ return m_GachaPoint; }
		set{ m_GachaPoint = value; }
	}
	
	public string detailURL
	{
		get{ return m_DetailURL; }
		set{ m_DetailURL = value; }
	}
	/*-----------------------------------------------------------------*/
	// メンバ変数を初期化する.
	/*-----------------------------------------------------------------*/
	public void Reset()
	{
		m_RewardeCardData 	= new CardData();
		m_PanelButtonData 	= new PanelButtonData();
		m_PrevSheetID		= 0;
		m_NextSheetID		= 0;
		// Every slot is filled below so that IsFirstComplete can read clearType on each of the
		// PANEL_NUM entries without null checks; an array assigned through the conditionData
		// setter needs at least PANEL_NUM non-null entries for the same reason.
		m_ConditionData		= new PanelConditionData[PANEL_NUM];
		// 条件データの初期化
		for( int i = 0; i < PANEL_NUM; i++ )
		{
			m_ConditionData[i] = new PanelConditionData();
		}
		// Three zeroed entries; the gachaPoint setter can replace this with an array of any
		// length.
		m_GachaPoint		= new int[3];
		m_DetailURL			= null;
	}
	/*-----------------------------------------------------------------*/
	// 報酬のカードデータを設定する.
	/*-----------------------------------------------------------------*/
	public void SetRewardCardData( int cardID, int level )
	{
		// The middle argument to SetCardData is always 0 here.
		m_RewardeCardData.SetCardData( cardID, 0, level );
	}
	
	/*-----------------------------------------------------------------*/
	// 1つ前のシートが存在するか
	/*-----------------------------------------------------------------*/
	public bool IsExistPrevSheet()
	{
		// A sheet ID of 0 or below means there is no neighbouring sheet, so the 0 set by Reset
		// leaves both links absent.
		if( m_PrevSheetID > 0 )
		{
			return true;
		}
		return false;
	}
	
	/*-----------------------------------------------------------------*/
	// 次のシートが存在するか
	/*-----------------------------------------------------------------*/
	public bool IsExistNextSheet()
	{
		if( m_NextSheetID > 0 )
		{
			return true;
		}
		return false;
	}
	
	/*-----------------------------------------------------------------*/
	// 達成状態が初回かを判定する.
	/*-----------------------------------------------------------------*/
	public bool IsFirstOpen()
	{
		// デバックメニューの確認
		if( DebugMenu.Instance() != null )
		{
			// The cast unboxes the debug value, so the value stored under this parent and child
			// key must be a bool.
			bool flag = (bool)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_LEGEND_PANEL,(int)DebugMenu.ELegendDebugParent.eDEBUG_LEGEND_PANEL__OpenOfFirst );
			if( flag == true )
			{
				return true;
			}
		}
		
		if( m_PanelButtonData.clearType == PanelButtonData.EClearType.eTYPE_NEW )
		{
			return true;
		}
		
		return false;
	}
	
	/*-----------------------------------------------------------------*/
	// 達成状態が初回達成かを判定する.
	/*-----------------------------------------------------------------*/
	public bool IsFirstComplete()
	{
		// デバックメニューの確認
		if( DebugMenu.Instance() != null )
		{
			bool flag = (bool)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_LEGEND_PANEL,(int)DebugMenu.ELegendDebugParent.eDEBUG_LEGEND_PANEL__ClearOfFirst );
			if( flag == true )
			{
				return true;
			}
		}
		
		bool flagClearCnt 	= true;				// 条件数分達成しているか
		bool flagClear		= true;				// 達成済みの条件が1つもないか
		
		// Example: with all nine conditions eTYPE_CLEAR, flagClearCnt stays true and flagClear
		// becomes false, so the method returns true. Any eTYPE_NONE entry makes it return false.
		// If no entry is eTYPE_NONE and none is eTYPE_CLEAR, it also returns false.
		for( int i = 0; i < PANEL_NUM; i++ )
		{
			if( m_ConditionData[i].clearType == PanelConditionData.EClearType.eTYPE_NONE )
			{
				flagClearCnt = false;
			}
			else if( m_ConditionData[i].clearType == PanelConditionData.EClearType.eTYPE_CLEAR )
			{
				flagClear = false;
			}
		}
		if( flagClearCnt == true )
		{
			return !flagClear;
		}
		return false;
	}
}
