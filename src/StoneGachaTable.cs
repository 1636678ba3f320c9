/*
 * Builds the stone-cost gacha panel under m_TableObject from a GachaInfo and the player's card
 * data, and reports the panel's height to the caller. SetGachaTable stores the GachaInfo and hides
 * the panel during a tutorial. Otherwise it fills the texts, picks the single or numbered button,
 * enables or disables drawing by free card slots, fills the sub table and shifts every child down.
 * SetBanner, SetDefaultBanner and GetTableHeight read the stored GachaInfo while the panel is
 * visible, so SetGachaTable must run before them. GetTableHeight adds up the same height constants
 * that the offsets use.
 */
using UnityEngine;

/// <summary>
/// ガシャテーブル  stone
/// </summary>
public class StoneGachaTable : GachaTableBase
{
	// 定数
	private const int BANNER_HEIGHT		= 260;	///< バナー画像使用時 : 下方にオフセット
	/// <summary>
	/// Base downward shift of the children and base reported height. With a banner the shift
	/// becomes 420 + 260 = 680.
	/// </summary>
	private const int TABLE_HEIGHT		= 420;	///< テーブル高さ
	/// <summary>
	/// Added to the reported height when an up bonus exists. When the sub table is hidden, the
	/// omake banner is pulled up by this amount instead.
	/// </summary>
	private const int SUB_TABLE_HEIGHT	= 50;	///< サブテーブル高さ
	/// <summary>
	/// Used only by GetTableHeight, when additionSpriteName is non-null. No child offset uses it.
	/// </summary>
	private const int OMAKE_HEIGHT		= 140;	///< オマケ高さ
	

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="tableObject"></param>
	public	StoneGachaTable( GameObject tableObject ) :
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
		// Stored before anything else because GetUpBonusNum, called two lines below, reads
		// choiceNum from it.
		m_GachaInfo = gachaInfo;
		PlayerData	playerData	= DataManager.Instance().playerData;
		int			cardNum		= playerData.GetCardNum();
		int			upTempNum	= GetUpBonusNum( playerData );
		
		// チュートリアルの場合は非表示
		if( !_IsVisibleTable() )
		{
			// Returns before any text or offset work, so a hidden panel keeps its children's
			// original positions. GetTableHeight reports 0 in the same case.
			m_TableObject.SetActive( false );
			return;
		}
		m_TableObject.SetActive( true );

		// メインテーブル情報を設定
		_SetTableData();
		
		// 複数回ガシャの場合は回数を設定
		if( 1< m_GachaInfo.choiceNum )
		{
			// _SetTableData has already hidden open_btn_active for multi-draws, so this numbered
			// button is the one shown. It displays GetEnableNum, which here is choiceNum.
			GachaButtonNumObject scr = m_TableObject.transform.FindChild( "open_btn_multiple" ).GetComponent<GachaButtonNumObject>();
			scr.SetChoiceNum( GetEnableNum() );
		}
		
		// The free-slot check uses the DatabaseConstParam card limit minus the current card count,
		// not playerData.cardMax. Example: limit 200, 195 cards, choiceNum 10 gives 5 < 10, so the
		// table is deactivated. With choiceNum 5 it is activated.
		int cardMax = DatabaseConstParam.GetParamIntByKeyType( DatabaseConstParam.EConstParamKey.eKEY_CARD_MAX );
		
		// ガシャ実施可能チェック
		// 所持可能枠が引く予定の枚数より少ない場合はガシャ実施不可
		if( ( cardMax - cardNum ) < m_GachaInfo.choiceNum )
		{
			_DeactivateTable();
		}
		else
		{
			_ActivateTable();
		}
		
		// up用テーブル設定
		_SetSubTable( upTempNum );
		
		// The shift is 420 without a banner and 680 with one.
		int offsetY = TABLE_HEIGHT;
		// バナー用オフセット
		if( _IsNeedBanner() )
		{
			offsetY += BANNER_HEIGHT;
		}
		
		// テーブルをオフセット
		for( int i = 0; i < m_TableObject.transform.childCount; i++ )
		{
			Transform child		= m_TableObject.transform.GetChild( i );
			Vector3 childPos	= child.localPosition;
			// The shift is subtracted from each child's current local y. Calling SetGachaTable
			// again on the same object moves the children down another step.
			child.localPosition	= new Vector3( childPos.x, childPos.y - offsetY, childPos.z );
		}
	}
	
	
	/// <summary>
	/// 最大ガシャ可能回数
	/// </summary>
	/// <returns></returns>
	public override int GetEnableNum()
	{
		return m_GachaInfo.choiceNum;
	}

	
	/// <summary>
	/// バナー判定
	/// </summary>
	/// <returns></returns>
	protected override bool _IsNeedBanner()
	{
		// Both a non-zero iconID and a non-null spriteName are required. A banner here adds 260 to
		// both the offset and the height.
		if( m_GachaInfo.iconID != 0 && m_GachaInfo.spriteName != null )
		{
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// バナー設定
	/// </summary>
	/// <returns></returns>
	public override void SetBanner()
	{
		// テーブルがない場合は設定不要
		if( _IsVisibleTable() && _IsNeedBanner() )
		{
			// 大きいバナー情報を使用する
			BannerData bannerData = DataManager.Instance().infoDataManager.largeBannerData;
			
			// バナー設定
			Transform trans = m_TableObject.transform.FindChild( "banner_table/banner_image" );
			// Loads the GachaInfo's sprite into banner_image, using the large banner data from
			// infoDataManager.
			BannerData.SetBannerImage( trans, bannerData, m_GachaInfo.spriteName );
		}
		else
		{
			// Hidden whenever the panel is invisible or no banner is needed. This matches the
			// cases where SetGachaTable and GetTableHeight add no banner height.
			m_TableObject.transform.FindChild( "banner_table" ).gameObject.SetActive( false );
		}

		// おまけテーブルがある時のみ設定する
		if( _IsVisibleTable() && m_GachaInfo.additionSpriteName != null )
		{
			// 大きいバナー情報を使用する
			BannerData bannerData = DataManager.Instance().infoDataManager.largeBannerData;
			
			// バナー設定
			Transform trans = m_TableObject.transform.FindChild( "omake_banner_table/banner_image" );
			BannerData.SetBannerImage( trans, bannerData, m_GachaInfo.additionSpriteName );
		}
		else
		{
			// The omake table shows only when additionSpriteName is set, the same test
			// GetTableHeight uses for OMAKE_HEIGHT.
			m_TableObject.transform.FindChild( "omake_banner_table" ).gameObject.SetActive( false );
		}
	}


	/// <summary>
	/// デフォルトバナー設定
	/// </summary>
	/// <returns></returns>
	public override void SetDefaultBanner()
	{
		// テーブルがない場合は設定不要
		if( _IsVisibleTable() && _IsNeedBanner() )
		{
			// バナー設定
			Transform trans = m_TableObject.transform.FindChild( "banner_table/banner_image" );
			// Uses the same conditions as SetBanner, so whichever of the two runs, the same tables
			// end up shown or hidden. Only the image source differs.
			BannerData.SetDefaultBannerImage( trans, true );
		}
		else
		{
			m_TableObject.transform.FindChild( "banner_table" ).gameObject.SetActive( false );
		}
		
		// おまけテーブルがある時のみ設定する
		if( _IsVisibleTable() && m_GachaInfo.additionSpriteName != null )
		{
			// バナー設定
			Transform trans = m_TableObject.transform.FindChild( "omake_banner_table/banner_image" );
			BannerData.SetDefaultBannerImage( trans, true );
		}
		else
		{
			m_TableObject.transform.FindChild( "omake_banner_table" ).gameObject.SetActive( false );
		}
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
		
		// Example: banner, omake and up bonus all present give 420 + 260 + 140 + 50 = 870. With
		// none of them the height is 420.
		int height = TABLE_HEIGHT;
		// バナー使用時はプラス
		if( _IsNeedBanner() )
		{
			height += BANNER_HEIGHT;
		}
		
		// おまけ使用時はプラス
		if( m_GachaInfo.additionSpriteName != null )
		{
			height += OMAKE_HEIGHT;
		}
		
		// up部分使用時はプラス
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
		int cardMax = DatabaseConstParam.GetParamIntByKeyType( DatabaseConstParam.EConstParamKey.eKEY_CARD_MAX );
		// Example: limit 200, player cardMax 190, choiceNum 10 gives min(10, 10) = 10. With
		// cardMax 196 it gives 4. At cardMax 200 it gives 0, and callers treat 0 or a negative
		// value as no bonus.
		int upTempNum = Mathf.Min( ( cardMax - playerData.cardMax ), m_GachaInfo.choiceNum );
		return upTempNum;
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
		// Builds the owned/capacity text, with "D" producing plain integer digits, e.g. 45/100
		// after the HAVING_CARD_TEXT label.
		string text = TextData.GetTextByID( HAVING_CARD_TEXT ) + playerData.GetCardNum().ToString( "D" ) + "/" + playerData.cardMax.ToString( "D" );
		MenuUtility.SetText( "stone_text/having_num", text, m_TableObject );

		// コスト設定
		text = TextData.GetTextByID( COST_TEXT_HEAD ) + TextData.GetTextByID( COST_TEXT_END ) + m_GachaInfo.cost.ToString( "D" );
		MenuUtility.SetText( "stone_cost/text_stone_cost", text, m_TableObject );
		
		// The ticket texts are hidden because this panel shows stone cost instead.
		MenuUtility.SetActive( "ticket_text", false, m_TableObject );

		// ボタン設定
		// 複数回引く場合は数字が描かれているボタンを表示
		if( 1 < m_GachaInfo.choiceNum )
		{
			MenuUtility.SetActive( "open_btn_active", false, m_TableObject );
		}
		else
		{
			MenuUtility.SetActive( "open_btn_multiple", false, m_TableObject );
		}
	}
	
	
	/// <summary>
	/// できるよ状態に
	/// </summary>
	private void _ActivateTable()
	{
		// Clears the disabled button and both alert groups so that only the normal draw controls
		// remain.
		MenuUtility.SetActive( "open_btn_deactive", false, m_TableObject );
		MenuUtility.SetActive( "alert_num", false, m_TableObject );
		MenuUtility.SetActive( "alert_shortage", false, m_TableObject );
	}
	
	
	/// <summary>
	/// できないよ状態に
	/// </summary>
	private void _DeactivateTable()
	{
		// Unlike _ActivateTable, this leaves open_btn_deactive and alert_num untouched. alert_num
		// receives the count and messages from _SetAlertMessage.
		_SetAlertMessage();
		MenuUtility.SetActive( "stone_text/having_num", false, m_TableObject );	// 所持数は赤で表示するので、白い方を非表示に
		MenuUtility.SetActive( "alert_shortage", false, m_TableObject );
	}
	
	
	/// <summary>
	/// できないよ表示テキスト設定
	/// </summary>
	private void _SetAlertMessage()
	{
		// 所持数設定
		PlayerData	playerData	= DataManager.Instance().playerData;
		// The same count text as in _SetTableData, written into the alert group that replaces the
		// hidden white copy.
		string text = TextData.GetTextByID( HAVING_CARD_TEXT ) + playerData.GetCardNum().ToString( "D" ) + "/" + playerData.cardMax.ToString( "D" );
		MenuUtility.SetText( "alert_num/having_num", text, m_TableObject );

		MenuUtility.SetText( "alert_num/text_alert_00", TextData.GetTextByID( ALERT_NUM_COMMON ), m_TableObject );
		MenuUtility.SetText( "alert_num/text_alert_01", TextData.GetTextByID( ALERT_NUM_STONE ), m_TableObject );
	}

	
	/// <summary>
	/// サブ表示データ設定
	/// </summary>
	/// <param name="upBonus"></param>
	private void _SetSubTable( int upBonus )
	{
		// A missing sub_table returns early, which also skips the omake banner shift below.
		Transform subTable = m_TableObject.transform.FindChild( "sub_table" );
		
		// サブテーブルがなければreturn
		if( subTable == null )
		{
			return;
		}
		
		// up転生がなければ表示しない
		if( upBonus < 1 )
		{
			subTable.gameObject.SetActive( false );
			
			// おまけ表示時は引くテーブル位置を調整
			Transform trans		= m_TableObject.transform.FindChild( "omake_banner_table" );
			Vector3 transPos	= trans.localPosition;
			// With no sub table shown, the omake banner moves up by 50 to close the gap.
			// GetTableHeight likewise omits SUB_TABLE_HEIGHT when the bonus is below 1.
			trans.localPosition	= new Vector3( transPos.x, transPos.y + SUB_TABLE_HEIGHT, transPos.z );
		}
		else
		{
			subTable.gameObject.SetActive( true );
			
			// 固定テキスト設定
			string pubText1 = m_GachaInfo.publicityText1;
			MenuUtility.SetText( "sub_table/text_sub_00", pubText1, m_TableObject );
			
			// UPに関するデータ設定
			string pubText2 = m_GachaInfo.publicityText2;
			// Replaces the tag in publicityText2 with the up-bonus count, e.g. "10".
			pubText2 = Utility.ConvertTagToString( pubText2, upBonus.ToString(), ETagType.eTAG_STRING, 0 );	// 個数設定
			MenuUtility.SetText( "sub_table/text_sub_01", pubText2, m_TableObject );
		}
	}

	
	/// <summary>
	/// チュートリアルの場合は非表示
	/// </summary>
	/// <returns></returns>
	private bool _IsVisibleTable()
	{
		// Visible only when no tutorial menu exists. TutorialGachaTable uses the reverse test, so
		// at most one of the two is shown.
		if( MenuManager.Instance().menuTutorial != null )
		{
			return false;
		}
		return true;
	}
}
