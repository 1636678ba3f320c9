/*
 * Builds the gacha panel used during the tutorial, visible only while MenuManager has a tutorial
 * menu, which is the reverse of the other tables' test. SetGachaTable fills the stone-style count
 * and cost texts, always enables the single draw button, hides the sub table and shifts every
 * child down by 140. Banners are always hidden, and GetTableHeight reports 0 in every state.
 */
using UnityEngine;

public class TutorialGachaTable : GachaTableBase
{
	// 定数
	private const int TABLE_HEIGHT = 140;	///< テーブル高さ


	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="tableObject"></param>
	public	TutorialGachaTable( GameObject tableObject ) :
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
		// Stored for _SetTableData, which reads titleTextID and cost from it.
		m_GachaInfo = gachaInfo;
		
		// チュートリアルではない場合は非表示
		if( !_IsVisibleTable() )
		{
			m_TableObject.SetActive( false );
			return;
		}
		m_TableObject.SetActive( true );

		// メインテーブル情報を設定
		_SetTableData();
		
		// There is no card-capacity check, so the tutorial draw is always in the enabled state.
		_ActivateTable();

		// サブ表示削除
		MenuUtility.SetActive( "sub_table", false, m_TableObject );
		
		// テーブルをオフセット
		for( int i = 0; i < m_TableObject.transform.childCount; i++ )
		{
			Transform child		= m_TableObject.transform.GetChild( i );
			Vector3 childPos	= child.localPosition;
			// Subtracts 140 from each child's current y, so every call shifts the children again.
			child.localPosition	= new Vector3( childPos.x, childPos.y - TABLE_HEIGHT, childPos.z );
		}
	}
	
	
	/// <summary>
	/// 最大ガシャ可能回数
	/// </summary>
	/// <returns></returns>
	public override int GetEnableNum()
	{
		// チュートリアル時は1回のみ
		return 1;
	}
	
	
	/// <summary>
	/// バナー設定
	/// </summary>
	/// <returns></returns>
	public override void SetBanner()
	{
		// バナー
		m_TableObject.transform.FindChild( "banner_table" ).gameObject.SetActive( false );

		// おまけ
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
		// Returns 0 whether or not the panel is visible.
		return 0;
	}

	
	/// <summary>
	/// テーブルデータ設定
	/// </summary>
	private void	_SetTableData()
	{
		// タイトル設定
		MenuUtility.SetText( "title_text", TextData.GetTextByID( m_GachaInfo.titleTextID ), m_TableObject );
		
		// 所持数設定
		PlayerData	playerData	= DataManager.Instance().playerData;
		string text = TextData.GetTextByID( HAVING_CARD_TEXT ) + playerData.GetCardNum().ToString( "D" ) + "/" + playerData.cardMax.ToString( "D" );
		// Uses the same stone_text path and count format as StoneGachaTable.
		MenuUtility.SetText( "stone_text/having_num", text, m_TableObject );


		// コスト設定
		text = TextData.GetTextByID( COST_TEXT_HEAD ) + TextData.GetTextByID( COST_TEXT_END ) + m_GachaInfo.cost.ToString( "D" );
		MenuUtility.SetText( "stone_cost/text_stone_cost", text, m_TableObject );
		
		// Ticket texts are hidden, as the cost is shown in stones.
		MenuUtility.SetActive( "ticket_text", false, m_TableObject );

		// ボタン設定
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
	/// チュートリアルではない場合は非表示
	/// </summary>
	/// <returns></returns>
	private bool _IsVisibleTable()
	{
		if( MenuManager.Instance().menuTutorial != null )
		{
			// True only while a tutorial menu exists. This is the opposite of StoneGachaTable and
			// TicketGachaTable.
			return true;
		}
		return false;
	}
}
