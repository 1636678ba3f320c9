/*
 * Drives the login gacha panel, shown only outside the tutorial while the player can use the login
 * gacha. SetGachaTable stores the GachaInfo, fills the title and card count, and hides the
 * friend-point texts and the multiple button. It then enables the single button when card storage
 * has room, or shows the card-count alert, and shifts every child down by the panel height. No
 * cost is checked, so GetEnableNum returns 1 or 0 from card space alone. SetBanner,
 * SetDefaultBanner and GetTableHeight read m_GachaInfo, so SetGachaTable must run first.
 */
using UnityEngine;

//===============================================================
// 名前：LoginGachaTable
// 概要：
//==============================================================
public class LoginGachaTable : GachaTableBase
{
	//============================================================
	// 定数.
	//============================================================
	//		固有 : const i_type code = n_code .

	private const int	BANNER_HEIGHT		= 140;			// バナー高さ.
	/// <summary>
	/// Same 420 base and 140 banner heights as the friend table, giving 420 or 560.
	/// </summary>
	private const int	TABLE_HEIGHT		= 420;			// ボタン繋がり分の高さ.

	//============================================================
	// メソッド.
	//============================================================
	//		仮想?      : ( static ) ? ( abstruct ) ? Function()
	//		固有 : ( static )   p_type Function( p_type param ){ }

	///<summary>ログインガシャボタンを構築します</summary>
	///<param name="tableObject">ボタンゲームオブジェクト</param>
	public LoginGachaTable( GameObject tableObject ) : base( tableObject )
	{
		m_TableObject = tableObject;
	}
	
	/// <summary>
	/// ログインガシャボタンのデータを設定します
	/// </summary>
	public override void SetGachaTable( GachaInfo gachaInfo )
	{
		m_GachaInfo = gachaInfo;
		
		// データ類.
		PlayerData player_data		= DataManager.Instance().playerData;
		
		int have_card_num			= player_data.GetCardNum();
		int have_card_limit			= player_data.cardMax;
		
		// Visibility is decided before any text is set, so a hidden panel keeps its previous
		// contents.
		if ( !_IsVisibleTable() )
		{
			m_TableObject.SetActive( false );
			return;
		}
		m_TableObject.SetActive( true );
		
		_SetTableData();
		
		// Only free card slots matter here: with cardMax 100, 99 cards enables the button and 100
		// disables it.
		if ( have_card_num < have_card_limit )
		{
			_ActivateTable();
		}
		else
		{
			_DeactivateTable();
		}

		// ガシャボタン表示テーブルの位置調整.
		int height = TABLE_HEIGHT;
		if ( _IsNeedBanner() )
		{
			height += BANNER_HEIGHT;
		}
		// Subtracts the height from each child's current local y, so a child at y 0 ends at -420,
		// or -560 with a banner.
		for ( int i = 0; i < m_TableObject.transform.childCount; i++ )
		{
			Transform child		= m_TableObject.transform.GetChild(i);
			Vector3 position	= child.localPosition;
			child.localPosition = new Vector3( position.x, position.y - height, position.z );
		}
	}

	/// <summary>
	/// 実行可能な回数を取得します
	/// </summary>
	public override int GetEnableNum()
	{
		PlayerData player_data		= DataManager.Instance().playerData;
		
		int have_card_num			= player_data.GetCardNum();
		int have_card_limit			= player_data.cardMax;
		
		if ( have_card_num < have_card_limit )
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// バナーが必要かどうかになります
	/// </summary>
	protected override bool _IsNeedBanner()
	{
		// A sprite name alone is enough; unlike the friend table, the icon ID is not checked.
		if ( m_GachaInfo.spriteName != null )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// バナーを設定する(ダウンロード済みの場合)
	/// </summary>
	public override void SetBanner()
	{
		if ( _IsVisibleTable() && _IsNeedBanner() )
		{
			BannerData banner_data				= DataManager.Instance().infoDataManager.smallBannerData;		
			Transform target					= m_TableObject.transform.FindChild( "banner_table/banner_image" );
			BannerData.SetBannerImage( target, banner_data, m_GachaInfo.spriteName );
		}
		else
		{
			m_TableObject.transform.FindChild( "banner_table" ).gameObject.SetActive( false );
		}
	}
	
	/// <summary>
	/// バナーを設定する(ダウンロードされてない場合)
	/// </summary>
	public override void SetDefaultBanner()
	{
		if ( _IsVisibleTable() && _IsNeedBanner() )
		{
			Transform target					= m_TableObject.transform.FindChild( "banner_table/banner_image" );
			BannerData.SetDefaultBannerImage( target, false );
		}
		else
		{
			m_TableObject.transform.FindChild( "banner_table" ).gameObject.SetActive( false );
		}
	}
	
	/// <summary>
	/// テーブルの高さ取得
	/// </summary>
	public override int GetTableHeight()
	{
		// A hidden panel reports 0, matching SetGachaTable, which skips the shift for it.
		if ( !_IsVisibleTable() )
		{
			return 0;
		}
		
		int height = TABLE_HEIGHT;
		if ( _IsNeedBanner() )
		{
			height += BANNER_HEIGHT;
		}
		return height;
	}


	//============================================================
	// ログインガシャボタン表示.
	//============================================================
	
	/// <summary>
	/// ボタンのデータを設定
	/// </summary>
	private void _SetTableData()
	{
		// タイトル.
		MenuUtility.SetText( "title_text", TextData.GetTextByID( m_GachaInfo.titleTextID ), m_TableObject );
		
		PlayerData player_data	= DataManager.Instance().playerData;

		// 所持枚数.
		string	num_text		= TextData.GetTextByID( HAVING_CARD_TEXT ) + player_data.GetCardNum().ToString( "D" ) + "/" + player_data.cardMax.ToString( "D" );
		MenuUtility.SetText( "login_text/having_num", num_text, m_TableObject );

		// The login panel never uses the friend-point texts or the multiple-pull button.
		MenuUtility.SetActive( "friend_text", false, m_TableObject );
		MenuUtility.SetActive( "open_btn_multiple", false, m_TableObject );
	}

	/// <summary>
	/// ボタンをタップできるように設定する
	/// </summary>
	private void _ActivateTable()
	{
		// Leaves the active open button as the only button and hides both alert groups.
		MenuUtility.SetActive( "open_btn_deactive", false, m_TableObject );
		MenuUtility.SetActive( "alert_num", false, m_TableObject );
		MenuUtility.SetActive( "alert_shortage", false, m_TableObject );
	}
	
	/// <summary>
	/// ボタンをタップできないように設定する
	/// </summary>
	private void _DeactivateTable()
	{
		// 警告テキストの設定.
		PlayerData player_data	= DataManager.Instance().playerData;

		// 所持枚数.
		string	num_text		= TextData.GetTextByID( HAVING_CARD_TEXT ) + player_data.GetCardNum().ToString( "D" ) + "/" + player_data.cardMax.ToString( "D" );
		// The alert repeats the card count because the normal having_num line is hidden below.
		MenuUtility.SetText( "alert_num/having_num", num_text, m_TableObject );

		// 文字（足りないには.）.
		MenuUtility.SetText( "alert_num/text_alert_00", TextData.GetTextByID( ALERT_NUM_COMMON ), m_TableObject );
		MenuUtility.SetText( "alert_num/text_alert_01", TextData.GetTextByID( ALERT_NUM_FREE ), m_TableObject );
		
		// ガシャ実行をできなくする.
		MenuUtility.SetActive( "open_btn_active", false, m_TableObject );
		MenuUtility.SetActive( "login_text/having_num", false, m_TableObject );
		MenuUtility.SetActive( "alert_shortage", false, m_TableObject );
	}

	/// <summary>
	/// テーブルを表示するかどうか（無料ガシャ無効だったら表示しない）
	/// </summary>
	/// <returns></returns>
	private bool _IsVisibleTable()
	{
		if ( MenuManager.Instance().menuTutorial != null )
		{
			return false;
		}
		
		PlayerData player_data		= DataManager.Instance().playerData;
		
		// Reads the flag from PlayerData directly, while the friend table asks the gacha page's
		// IsAbleLoginGacha.
		if ( player_data.isAbleLoginGacha )
		{
			return true;
		}
		return false;
	}
}
