/*
 * Fills one stage row of the quest menu from a stage record and a QuestStageInfo. SetStageTable
 * writes the stage name, passes the stage id to the start button, then runs the private setters in
 * order: stamina digits, progress digits and clear icon, gauge width, treasure card slots, and the
 * new and crown icons. Each setter finds its child objects by path under the row, and the icon
 * steps only hide elements, never re-show them.
 */
using UnityEngine;

public class QuestStageTable 
{
	/// <summary>
	/// Index for the bonus chest check; IsGetTreasure treats 3 and above as whether slots 0 to 2
	/// are all obtained.
	/// </summary>
	private const int 	BONUS_CARD_INDEX = 3;
	/// <summary>
	/// Child number of the debug toggle, under the card debug group, that opens every drop card.
	/// </summary>
	private const int	DEBUG_QUEST_DROP_OPEN_ALL_NO = 15;

	private GameObject m_TableObject;			///< ステージテーブルオブジェクト

	private DatabaseStage 	m_StageData;		///< ステージデータ
	/// <summary>
	/// When false, the quest_items group is hidden and no drop data is loaded.
	/// </summary>
	private bool			m_IsVisibleTreasure;


	/// <summary>
	/// コンストラクタ
	/// </summary>
	public QuestStageTable( GameObject tableObject, DatabaseStage stageData, bool isVisible = true )
	{
		m_TableObject 		= tableObject;
		m_StageData 		= stageData;
		m_IsVisibleTreasure	= isVisible;
	}

	#region Public methods
	/// <summary>
	/// ステージテーブル設定
	/// </summary>
	public void SetStageTable( QuestStageInfo stageInfo )
	{
		UILabel stageNameLabel = m_TableObject.transform.FindChild( "stage_name" ).GetComponent<UILabel>();
		stageNameLabel.text = m_StageData.stageName;


		MenuPageQuestStageButton pageButton = m_TableObject.transform.FindChild( "start_btn" ).GetComponent<MenuPageQuestStageButton>();
		// The stage id is written only when a start button component is found.
		if (pageButton != null)
		{
			pageButton.stageId = m_StageData.stageId;
		}

		_SetStamina();
		_SetProgress( stageInfo );
		_SetProgressGage( stageInfo );
		_SetCardGetState( stageInfo );
		_SetIcon( stageInfo );
	}
	#endregion
	
	#region Private methods
	/// <summary>
	/// スタミナ情報を設定
	/// </summary>
	private void _SetStamina()
	{
		UISprite stamina_10Sprite = m_TableObject.transform.FindChild( "stamina/num_10" ).GetComponent<UISprite>();
		UISprite stamina_01Sprite = m_TableObject.transform.FindChild( "stamina/num_01" ).GetComponent<UISprite>();

		// Stamina is shown as two sprites from the digit helper at indices 1 and 0, named "num_g"
		// plus the value in plain decimal.
		int value10 = Utility.GetDigitValue( m_StageData.stamina, 1 );
		int value01 = Utility.GetDigitValue( m_StageData.stamina, 0 );

		stamina_10Sprite.spriteName = "num_g" + value10.ToString( "D" );
		stamina_01Sprite.spriteName = "num_g" + value01.ToString( "D" );
	}

	/// <summary>
	/// クリアパーセント数を設定
	/// </summary>
	private void _SetProgress( QuestStageInfo stageInfo )
	{
		int percent = stageInfo.progressPercent;

		UISprite percent100Sprite = m_TableObject.transform.FindChild( "progress_rate/num_100" ).GetComponent<UISprite>();
		UISprite percent010Sprite = m_TableObject.transform.FindChild( "progress_rate/num_010" ).GetComponent<UISprite>();
		UISprite percent001Sprite = m_TableObject.transform.FindChild( "progress_rate/num_001" ).GetComponent<UISprite>();

		int value100 = Utility.GetDigitValue( percent, 2 );
		int value010 = Utility.GetDigitValue( percent, 1 );
		int value001 = Utility.GetDigitValue( percent, 0 );

		// The hundreds sprite is hidden when its value is below 1, so a percent such as 85 shows
		// only tens and ones; those two are always set with white "num_w" numerals.
		if ( value100 < 1 ) {
			percent100Sprite.gameObject.SetActive(false);
		}
		else {
			percent100Sprite.spriteName = "num_w" + value100.ToString("D");
		}
		percent010Sprite.spriteName = "num_w" + value010.ToString( "D" );
		percent001Sprite.spriteName = "num_w" + value001.ToString( "D" );
		
		// clear_icon is removed for an uncleared stage; a cleared stage keeps the icon as the
		// prefab has it.
		if ( stageInfo.isClear == false )
		{
			MenuUtility.SetActive( "clear_icon", false, m_TableObject );
		}
	}

	/// <summary>
	/// 進捗ゲージを設定
	/// </summary>
	private void _SetProgressGage( QuestStageInfo stageInfo )
	{
		int percent = stageInfo.progressPercent;

		Transform gageTransform = m_TableObject.transform.FindChild( "progress_bar/bar_image" );
		// The bar's X scale runs from 0 to 300 over 0 to 100 percent; the float cast avoids
		// integer division, so 45% gives 0.45 × 300 = 135 rather than 0.
		float length = 300.0f;
		float rate = (float)percent / 100.0f;

		Vector3 scale = gageTransform.localScale;
		scale.x = length * rate;
		gageTransform.localScale = scale;
	}


	/// <summary>
	/// カード取得情報設定
	/// </summary>
	private void _SetCardGetState( QuestStageInfo stageInfo )
	{
		if ( !m_IsVisibleTreasure )
		{
			MenuUtility.SetActive( "quest_items", false, m_TableObject );
			return;
		}

		bool isAllView = false;
		// Without a DebugMenu instance isAllView stays false and the normal path runs.
		if ( DebugMenu.Instance() )
		{
			isAllView = (bool)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_CARD, DEBUG_QUEST_DROP_OPEN_ALL_NO ) ? true : false;
		}

		int idx = 0;
		// Drops are loaded per stage with the id padded to seven digits, so stage 1203 reads
		// quest_drop0001203; entries for other stages or non-card items are skipped and do not
		// advance idx.
		DatabaseQuestDrop[] drops = DatabaseQuestDrop.Load( "database/quest_drop/quest_drop" + m_StageData.stageId.ToString( "D7" ) );
		foreach (DatabaseQuestDrop drop in drops)
		{
			if (drop.stageId != m_StageData.stageId || drop.type != DatabaseQuestDrop.EItemType.eITEM_CARD)
			{
				continue;
			}
			// idx counts only drops that pass the filter and maps them in order to quest_item_00,
			// quest_item_01 and so on.
			GameObject obj = m_TableObject.transform.FindChild( "quest_items/quest_item_"+idx.ToString("00") ).gameObject;
            // Debug view shows each drop's own card and removes the lock from slots at index 3 and
            // above.
            if (isAllView)
            {
                CardData cardData = new CardData();
                cardData.SetCardData(drop.param, -1, 1);
                cardData.SetSmallCardImage(obj, false);
                if ( idx >= 3 ) {
                    obj.transform.FindChild("lock_icon").gameObject.SetActive(false);	//真ん中宝箱は全て入手とする
                }
                ++idx;

            }
            else
            {
                // The first three card drops are single boxes: odds above 500 switch the box
                // sprite to panel_box, and a card image is set only when that slot is obtained and
                // a matching card id is found.
                if (idx < 3)
                {
                    if (drop.odds > 500)
                    {
                        obj.transform.FindChild("box_icon").GetComponent<UISprite>().spriteName = "panel_box";
                    }
                    if (!stageInfo.IsGetTreasure(idx))
                    {
                        // idx has to be advanced here because continue skips the shared increment
                        // at the end of the loop.
                        ++idx;
                        continue;
                    }
                    int cardId = stageInfo.GetTreasureCardId(drop);
                    // A zero id means no slot matched the drop's param, so the slot keeps its box
                    // image.
                    if (cardId > 0)
                    {
                        CardData cardData = new CardData();
                        cardData.SetCardData(cardId, -1, 1);
                        cardData.SetSmallCardImage(obj, false);
                    }
                }
                else
                {
                    // Slots from index 3 on always show a card, using the drop's own param when no
                    // obtained id matches; the lock is removed only when slots 0 to 2 are all
                    // obtained, and otherwise the bonus icon is hidden.
                    int reward = stageInfo.GetTreasureCardId(drop);
                    if (reward <= 0)
                    {
                        reward = drop.param;
                    }
                    CardData cardData = new CardData();
                    cardData.SetCardData(reward, -1, 1);
                    cardData.SetSmallCardImage(obj, false);
                    if (stageInfo.IsGetTreasure(idx))
                    {
                        obj.transform.FindChild("lock_icon").gameObject.SetActive(false);	//真ん中宝箱が入手済みだったら
                    }
                    else
                    {
                        obj.transform.FindChild("bonus_icon").gameObject.SetActive(false);	//ボーナスアイコン消す
                    }
                }
                ++idx;
            }
        }
	}

	private void _SetIcon( QuestStageInfo stageInfo )
	{
		// True only when treasure slots 0, 1 and 2 are all positive, and always false while a
		// tutorial menu exists.
		bool isGetChestCard = stageInfo.IsGetTreasure( BONUS_CARD_INDEX );

		//	報酬ゲットもしていなかったら非表示
		if ( stageInfo.isNew == false )
		{
			// For a stage that is not new, the crown is kept only when the bonus chest condition
			// holds.
			MenuUtility.SetActive( "new_icon", false, m_TableObject );

			if ( isGetChestCard == false )
			{
				MenuUtility.SetActive( "crown_icon", false, m_TableObject );
			}
		}
		else
		{
			// A new stage never shows the crown, even with every treasure obtained.
			MenuUtility.SetActive( "crown_icon", false, m_TableObject );
		}
	}
	#endregion
}
