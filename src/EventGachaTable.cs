/*
 * Builds one event gacha table row inside a menu and places it. SetGachaTable must run first,
 * because it stores the gacha info that every other method reads through m_GachaInfo. It fills the
 * title, held-card and held-item texts. It then turns the draw button on, or off with an alert,
 * based on free card space and whether the held cost item covers the cost. The whole table is
 * hidden while a menu tutorial exists. Its height is TABLE_HEIGHT, plus BANNER_HEIGHT when a
 * banner sprite is named, and SetGachaTable moves the children down by that same amount.
 */
using UnityEngine;

public class EventGachaTable : GachaTableBase
{
	private const int BANNER_HEIGHT = 140;
	private const int TABLE_HEIGHT = 420;

	/**
	 * @brief コンストラクタ
	 */
	public EventGachaTable( GameObject tableObject ) : base( tableObject )
	{
		// Stored again after the base constructor, so this class's own methods can read it
		// directly.
		m_TableObject = tableObject;
	}

	/**
	 * @brief ガチャテーブル設定
	 */
	public override void SetGachaTable( GachaInfo gachaInfo )
	{
		m_GachaInfo = gachaInfo;

		PlayerData playerData = DataManager.Instance().playerData;
		int cardNum = playerData.GetCardNum();
		int cardMax = playerData.cardMax;

		// The card counts are read first, but a hidden table stops here before any text or button
		// state is set.
		if( _IsVisibleTable() == false )
		{
			m_TableObject.SetActive( false );
			return;
		}

		m_TableObject.SetActive( true );

		_SetTableData();

		// Card space is checked before items, so a full card box gives the card alert even when
		// items are also short. For example, cardNum 100 and cardMax 100 lead to
		// _DeactivateTable(true).
		if( cardNum < cardMax )
		{
			// The cost item arrives as a server ID; it is mapped to a local item ID and cast to
			// the item enum to read the held count.
			int itemID = ItemData.GetItemIdByServerId( m_GachaInfo.costItemID );
			int itemNum = DataManager.Instance().playerData.itemData.GetItemNum( (ItemData.EItemType)itemID );
			// Holding exactly the cost is enough. For example, cost 5 and held 5 activate the
			// table.
			if( itemNum >= m_GachaInfo.cost )
			{
				_ActivateTable();
			}
			else
			{
				// 素材不足.
				_DeactivateTable( false );
			}
		}
		else
		{
			// 満杯.
			_DeactivateTable( true );
		}

		int tableHeight = TABLE_HEIGHT;
		if( _IsNeedBanner() == true )
		{
			tableHeight += BANNER_HEIGHT;
		}
		// Each child moves from its current position, so every call lowers the children by a
		// further tableHeight. For example, with a banner that is 420 + 140 = 560.
		for( int i = 0; i < m_TableObject.transform.childCount; i++ )
		{
			Transform child = m_TableObject.transform.GetChild( i );
			Vector3 pos = child.localPosition;
			child.localPosition = new Vector3( pos.x, pos.y - tableHeight, pos.z );
		}
	}

	/**
	 * @brief 引けるガチャ数取得
	 * @return 引けるガチャ数
	 */
	public override int GetEnableNum()
	{
		// Applies the same card-space and cost test as SetGachaTable, so the result is 1 when the
		// button would be active and 0 otherwise.
		PlayerData playerData = DataManager.Instance().playerData;
		int cardNum = playerData.GetCardNum();
		int cardMax = playerData.cardMax;
		if( cardNum < cardMax )
		{
			// Card space and the held cost items are both checked here.
			int itemID = ItemData.GetItemIdByServerId( m_GachaInfo.costItemID );
			int itemNum = playerData.itemData.GetItemNum( (ItemData.EItemType)itemID );
			if( itemNum >= m_GachaInfo.cost )
			{
				return 1; // 引ける.
			}
		}
		return 0;    //引けない.
	}

	/**
	 * @brief バナー必要判定
	 * @return バナー必要判定
	 */
	protected override bool _IsNeedBanner()
	{
		// Any non-null sprite name counts, including an empty one.
		if( m_GachaInfo.spriteName != null )
		{
			return true;
		}
		return false;
	}

	/**
	 * @brief バナー設定
	 */
	public override void SetBanner()
	{
		if( _IsVisibleTable() == true && _IsNeedBanner() == true )
		{
			BannerData bannerData = DataManager.Instance().infoDataManager.smallBannerData;
			Transform bannerTex = m_TableObject.transform.FindChild( "banner_table/banner_image" );
			BannerData.SetBannerImage( bannerTex, bannerData, m_GachaInfo.spriteName );
			return;
		}

		// Reached when the table is hidden or has no sprite name; the whole banner_table object is
		// switched off.
		m_TableObject.transform.FindChild( "banner_table" ).gameObject.SetActive( false );
	}

	/**
	 * @brief バナー初期化
	 */
	public override void SetDefaultBanner()
	{
		if( _IsVisibleTable() == true && _IsNeedBanner() == true )
		{
			Transform bannerTex = m_TableObject.transform.FindChild( "banner_table/banner_image" );
			BannerData.SetDefaultBannerImage( bannerTex );
			return;
		}

		m_TableObject.transform.FindChild( "banner_table" ).gameObject.SetActive( false );
	}

	public override int GetTableHeight()
	{
		// A hidden table takes no space. Otherwise the height matches the shift applied in
		// SetGachaTable.
		if( _IsVisibleTable() == false )
		{
			return 0;
		}
		int tableHeight = TABLE_HEIGHT;
		if( _IsNeedBanner() == true )
		{
			tableHeight += BANNER_HEIGHT;
		}
		return tableHeight;
	}

	/**
	 * @brief テーブルデータ設定
	 */
	private void _SetTableData()
	{
		MenuUtility.SetText( "title_text", TextData.GetTextByID( m_GachaInfo.titleTextID ), m_TableObject );

		// 所持カード数.
		PlayerData playerData = DataManager.Instance().playerData;
		string text = TextData.GetTextByID( HAVING_CARD_TEXT ) + playerData.GetCardNum().ToString( "D" ) +
					  "/" + playerData.cardMax.ToString( "D" );
		MenuUtility.SetText( "event_text/having_num", text, m_TableObject );

		// 所持アイテム数.
		string itemName = m_GachaInfo.costItemName;
		// The cost item's name is passed to ConvertTagToString as a string tag against the
		// held-item text template; the held count follows as a decimal number.
		string itemTextFormat = Utility.ConvertTagToString(
			TextData.GetTextByID( HAVING_EVENT_TEXT ), itemName, ETagType.eTAG_STRING, 0 );
		int itemID = ItemData.GetItemIdByServerId( m_GachaInfo.costItemID );
		string itemText = itemTextFormat + playerData.itemData.GetItemNum((ItemData.EItemType)itemID ).ToString( "D" );
		// The unit suffix is added only when the gacha info asks for it, and the same rule applies
		// to the cost text below.
		if ( m_GachaInfo.IsNeedUnit() == true )
		{
			itemText += m_GachaInfo.costItemUnit;
		}
		MenuUtility.SetText( "event_text/having_item", itemText, m_TableObject );

		// 素材.
		string costItemName = Utility.ConvertTagToString(
			TextData.GetTextByID( COST_EVENT_TEXT ), itemName, ETagType.eTAG_STRING, 0 );
		string costText = costItemName + m_GachaInfo.cost.ToString( "D" );
		if ( m_GachaInfo.IsNeedUnit() == true )
		{
			costText += m_GachaInfo.costItemUnit;
		}
		MenuUtility.SetText( "event_text/cost_item", costText, m_TableObject );
	}

	/**
	 * @brief テーブルを有効状態にする
	 */
	private void _ActivateTable()
	{
		MenuUtility.SetActive( "open_btn_deactive", false, m_TableObject );
		
		MenuUtility.SetActive( "alert_num", false, m_TableObject );
		
		MenuUtility.SetActive( "alert_shortage", false, m_TableObject );
	}

	/**
	 * @brief テーブルを無効状態にする
	 * @param isNumShortage カードナンバー不足かどうか
	 */
	private void _DeactivateTable( bool isNumShortage )
	{
		// Alert texts are written before objects are hidden, so the alert that stays visible
		// already has its contents.
		_SetAlertMessage( isNumShortage );

		MenuUtility.SetActive( "open_btn_active", false, m_TableObject );
	
		// True keeps alert_num and hides the item-shortage alert and the held-card text; false
		// does the reverse.
		if( isNumShortage == true )
		{
			MenuUtility.SetActive( "event_text/having_num", false, m_TableObject );
			MenuUtility.SetActive( "alert_shortage", false, m_TableObject );
		}
		else
		{
			MenuUtility.SetActive( "event_text/having_item", false, m_TableObject );
			MenuUtility.SetActive( "alert_num", false, m_TableObject );
		}
	}

	/**
	 * @brief アラートメッセージ設定
	 * @param isNumShortage カードナンバー不足かどうか
	 */
	private void _SetAlertMessage( bool isNumShortage )
	{
		PlayerData playerData = DataManager.Instance().playerData;
		if( isNumShortage == true )
		{
			// カード数不足.
			string text = TextData.GetTextByID( HAVING_CARD_TEXT ) + playerData.GetCardNum().ToString( "D" ) +
						  "/" + playerData.cardMax.ToString( "D" );
			MenuUtility.SetText( "alert_num/having_num", text, m_TableObject );
			MenuUtility.SetText( "alert_num/text_alert_00", TextData.GetTextByID( ALERT_NUM_COMMON ), m_TableObject );
			MenuUtility.SetText( "alert_num/text_alert_01", TextData.GetTextByID( ALERT_NUM_FREE ), m_TableObject );
		}
		else
		{
			// アイテム数不足.
			string itemName = m_GachaInfo.costItemName;
			string itemTextFormat = Utility.ConvertTagToString(
				TextData.GetTextByID( HAVING_EVENT_TEXT ),itemName ,ETagType.eTAG_STRING, 0 );
			int itemID = ItemData.GetItemIdByServerId( m_GachaInfo.costItemID );
			string itemText = itemTextFormat + playerData.itemData.GetItemNum((ItemData.EItemType)itemID).ToString( "D" );
			if( m_GachaInfo.IsNeedUnit() == true )
			{
				itemText += m_GachaInfo.costItemUnit;
			}
			MenuUtility.SetText( "alert_shortage/having_item", itemText, m_TableObject );

			// The shortage line is the item name followed by a fixed suffix, not a text-table
			// entry.
			string costText = itemName + "不足";
			MenuUtility.SetText( "alert_shortage/text_alert_00", costText, m_TableObject );
		}
	}

	/**
	 * @brief テーブルを表示する
	 * @return テーブルを表示するならtrue
	 */
	private bool _IsVisibleTable()
	{
		// Any tutorial object on MenuManager hides every event table.
		if( MenuManager.Instance().menuTutorial != null )
		{
			return false;
		}
		return true;
	}
}
