/*
 * Builds the gacha-ticket panel, which is shown only outside the tutorial and only when the player
 * holds at least one gacha ticket. SetGachaTable stores the GachaInfo and fills the card count,
 * ticket count and cost texts. It enables drawing when a card slot is free or an up bonus of one
 * can be granted, then fills the sub table and shifts every child down by a fixed 420. Draws are
 * limited to one, so the numbered button and both banner tables are always hidden. GetTableHeight
 * gives 420, plus 50 when the up bonus applies.
 */
using UnityEngine;

/// <summary>
/// ガシャテーブル  ticket
/// </summary>
public class TicketGachaTable : GachaTableBase
{
	// 定数
	private const int TABLE_HEIGHT		= 420;	///< テーブル高さ
	/// <summary>
	/// Added to the reported height when GetUpBonusNum is positive.
	/// </summary>
	private const int SUB_TABLE_HEIGHT	= 50;	///< サブテーブル高さ


	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="tableObject"></param>
	public	TicketGachaTable( GameObject tableObject ) :
	base( tableObject )
	{
		m_TableObject = tableObject;
	}
	
	
	/// <summary>
	/// データセット
	/// </summary>
	/// <param name="gachaInfo"></param>
	public override void SetGachaTable( GachaInfo gachaInfo )
	{
		m_GachaInfo = gachaInfo;
		PlayerData	playerData	= DataManager.Instance().playerData;
		int			cardNum		= playerData.GetCardNum();
		// This is the player's own capacity, not the DatabaseConstParam limit that GetUpBonusNum
		// compares against.
		int			cardMax		= playerData.cardMax;
		int			upTempNum	= GetUpBonusNum( playerData );
		
		// ガシャチケットがない場合は非表示
		if( !_IsVisibleTable() )
		{
			m_TableObject.SetActive( false );
			return;
		}
		m_TableObject.SetActive( true );

		// メインテーブル情報を設定
		_SetTableData();
		
		// 所持枠に空きがあるか、up転生できる場合はガシャ実施可能
		if( cardNum < cardMax || 0 < upTempNum )
		{
			// Example: 100 cards, cardMax 100, limit 200 gives upTempNum 1, so the table is
			// activated. If cardMax is also 200, upTempNum is 0 and the table is deactivated.
			_ActivateTable();
		}
		else
		{
			_DeactivateTable();
		}
		
		// ボーナステーブル設定
		_SetBonusTable( upTempNum );
		
		// テーブルをオフセット
		for( int i = 0; i < m_TableObject.transform.childCount; i++ )
		{
			Transform child		= m_TableObject.transform.GetChild( i );
			Vector3 childPos	= child.localPosition;
			// A fixed 420 with no banner term, because SetBanner always hides the banner tables
			// here. The shift is relative, so each call moves the children again.
			child.localPosition	= new Vector3( childPos.x, childPos.y - TABLE_HEIGHT, childPos.z );
		}
	}
	
	
	/// <summary>
	/// 最大ガシャ可能回数
	/// </summary>
	/// <returns></returns>
	public override int GetEnableNum()
	{
		// 1回のみ
		return 1;
	}
	
	
	/// <summary>
	/// バナー設定
	/// </summary>
	/// <returns></returns>
	public override void SetBanner()
	{
		// Both tables are hidden regardless of GachaInfo, so no banner or omake height is ever
		// counted.
		m_TableObject.transform.FindChild( "banner_table" ).gameObject.SetActive( false );
		m_TableObject.transform.FindChild( "omake_banner_table" ).gameObject.SetActive( false );
	}


	/// <summary>
	/// デフォルトバナー設定
	/// </summary>
	/// <returns></returns>
	public override void SetDefaultBanner()
	{
		m_TableObject.transform.FindChild( "banner_table" ).gameObject.SetActive( false );
		m_TableObject.transform.FindChild( "omake_banner_table" ).gameObject.SetActive( false );
	}

	
	/// <summary>
	/// テーブルサイズ取得(Y)
	/// </summary>
	/// <returns></returns>
	public override int GetTableHeight()
	{
		if( !_IsVisibleTable() )
		{
			return 0;
		}
		
		// The result is either 420 or 470.
		int height = TABLE_HEIGHT;
		// サブテーブル使用時はプラス
		if( 0 < GetUpBonusNum( DataManager.Instance().playerData ) )
		{
			height += SUB_TABLE_HEIGHT;
		}
		
		return height;
	}
	
	
	/// <summary>
	/// up転生個数取得
	/// </summary>
	/// <param name="playerData"></param>
	/// <returns></returns>
	public override int GetUpBonusNum( PlayerData playerData )
	{
		int cardMax			= DatabaseConstParam.GetParamIntByKeyType( DatabaseConstParam.EConstParamKey.eKEY_CARD_MAX );
		int upTempNum		= cardMax - playerData.cardMax;
		// Capped at one draw, so the result is 1 whenever cardMax is below the limit, and 0 or
		// negative otherwise. Example: limit 200, cardMax 150 gives 50, then 1.
		upTempNum			= Mathf.Min( upTempNum, 1);	// 1回のみ
		
		return upTempNum;
	}

	
	/// <summary>
	/// テーブルデータ設定
	/// </summary>
	private void _SetTableData()
	{
		// タイトル設定
		MenuUtility.SetText( "title_text", TextData.GetTextByID( m_GachaInfo.titleTextID ), m_TableObject );
		
		// 所持数設定
		PlayerData	playerData	= DataManager.Instance().playerData;
		string text = TextData.GetTextByID( HAVING_CARD_TEXT ) + playerData.GetCardNum().ToString( "D" ) + "/" + playerData.cardMax.ToString( "D" );
		// The concatenation gives the path ticket_text/having_num.
		MenuUtility.SetText( "ticket_text" + "/" + "having_num", text, m_TableObject );
		
		// 所持ガシャチケ数設定
		text = TextData.GetTextByID( HAVING_TICKET_TEXT ) + playerData.itemData.GetItemNum( ItemData.EItemType.eITEM_TYPE_GACHA_TICKET ).ToString( "D" ) + TextData.GetTextByID( MAI_TEXT );
		// Ticket count comes from the player's item data, with the MAI_TEXT suffix appended.
		MenuUtility.SetText( "ticket_text" + "/" + "having_ticket", text, m_TableObject );

		// 枚数設定
		text = TextData.GetTextByID( COST_TICKET_TEXT ) + m_GachaInfo.cost.ToString( "D" ) + TextData.GetTextByID( MAI_TEXT );
		MenuUtility.SetText( "ticket_text" + "/" + "cost_ticket", text, m_TableObject );
		
		// Stone texts are hidden because cost is shown in tickets.
		MenuUtility.SetActive( "stone_text", false, m_TableObject );
		MenuUtility.SetActive( "stone_cost", false, m_TableObject );
		
		// 引くガシャチケットは1回のみ
		MenuUtility.SetActive( "open_btn_multiple", false, m_TableObject );
	}
	
	
	/// <summary>
	/// できるよ状態に
	/// </summary>
	private void _ActivateTable()
	{
		MenuUtility.SetActive( "open_btn_deactive", false, m_TableObject );
		MenuUtility.SetActive( "alert_num", false, m_TableObject );
		MenuUtility.SetActive( "alert_shortage", false, m_TableObject );
	}
	
	
	/// <summary>
	/// できないよ状態に
	/// </summary>
	private void _DeactivateTable()
	{
		_SetAlertMessage();
		// Hides the white count inside ticket_text, which is where this panel writes it.
		MenuUtility.SetActive( "ticket_text/having_num", false, m_TableObject );	// 所持数は赤で表示するので、白い方を非表示に
		MenuUtility.SetActive( "alert_shortage", false, m_TableObject );
	}
	
	
	/// <summary>
	/// できないよ表示テキスト設定
	/// </summary>
	private void _SetAlertMessage()
	{
		// 所持数設定
		PlayerData	playerData	= DataManager.Instance().playerData;
		string text = TextData.GetTextByID( HAVING_CARD_TEXT ) + playerData.GetCardNum().ToString( "D" ) + "/" + playerData.cardMax.ToString( "D" );
		// Sets the red owned-count text under m_TableObject.
		MenuUtility.SetText( "alert_num" + "/" + "having_num", text, m_TableObject );
		
		// テキスト下付けが下すぎるので調整
		Transform trans = m_TableObject.transform.FindChild( "alert_num" + "/" + "having_num" );
		if( trans != null )
		{
			Vector3 localPos	= trans.transform.localPosition;
			// Sets y to an absolute -4 while keeping x and z, so repeated calls land on the same
			// spot. The step is skipped when the node is absent.
			trans.transform.localPosition = new Vector3( localPos.x, -4.0f, localPos.z );
		}
		
		MenuUtility.SetText( "alert_num/text_alert_00", TextData.GetTextByID( ALERT_NUM_COMMON ), m_TableObject );
		MenuUtility.SetText( "alert_num/text_alert_01", TextData.GetTextByID( ALERT_NUM_STONE ), m_TableObject );
	}


	/// <summary>
	/// ボーナステーブル設定
	/// </summary>
	/// <param name="upBonus"></param>
	private void _SetBonusTable( int upBonus )
	{
		Transform subTable = m_TableObject.transform.FindChild( "sub_table" );
		
		// サブテーブルがなければreturn
		if( subTable == null )
		{
			return;
		}
		
		// up転生がなければ表示しない
		if( upBonus < 1 )
		{
			// No omake shift is needed here because SetBanner always hides omake_banner_table.
			subTable.gameObject.SetActive( false );
		}
		else
		{
			subTable.gameObject.SetActive( true );
			
			// 固定テキスト設定
			string pubText1 = m_GachaInfo.publicityText1;
			MenuUtility.SetText( "sub_table/text_sub_00", pubText1, m_TableObject );
			
			// UPに関するデータ設定
			string pubText2 = m_GachaInfo.publicityText2;
			pubText2 = Utility.ConvertTagToString( pubText2, upBonus.ToString(), ETagType.eTAG_STRING, 0 );	// 個数設定
			MenuUtility.SetText( "sub_table/text_sub_01", pubText2, m_TableObject );
		}
	}

	
	/// <summary>
	/// ガシャチケットが存在する場合のみ表示する
	/// </summary>
	/// <returns></returns>
	private bool _IsVisibleTable()
	{
		// チュートリアルの場合は非表示
		if( MenuManager.Instance().menuTutorial != null )
		{
			return false;
		}
		
		// Zero tickets hide the whole panel, and GetTableHeight then reports 0.
		int ticketNum = DataManager.Instance().playerData.itemData.GetItemNum( ItemData.EItemType.eITEM_TYPE_GACHA_TICKET );
		if( ticketNum < 1 )
		{
			return false;
		}
		
		return true;
	}
}
