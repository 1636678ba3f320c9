/*
 * Drives the friend-point gacha panel. SetGachaTable stores the GachaInfo and decides whether the
 * panel is shown. It then fills the texts, keeps either the single or the multiple button, and
 * enables the button or shows a shortage alert. Last, it shifts every child down by the panel
 * height. The pull count comes from GetEnableNum, which weighs free card slots against friend
 * points and caps the result by choiceNum; _IsVisibleTable and _SetTableData call it too.
 * SetBanner, SetDefaultBanner and GetTableHeight read m_GachaInfo, so SetGachaTable must run
 * first.
 */
using UnityEngine;

//===============================================================
// 名前：FriendGachaTable
// 概要：
//==============================================================
public class FriendGachaTable : GachaTableBase
{
	//============================================================
	// 定数.
	//============================================================
	//		固有 : const i_type code = n_code .

	private const int	BANNER_HEIGHT		= 140;			// バナー高さ.
	/// <summary>
	/// Height of the button block; BANNER_HEIGHT is added to it, giving 420 without a banner and
	/// 560 with one.
	/// </summary>
	private const int	TABLE_HEIGHT		= 420;			// ボタン繋がり分の高さ.


	//============================================================
	// メソッド.
	//============================================================
	//		仮想?      : ( static ) ? ( abstruct ) ? Function()
	//		固有 : ( static )   p_type Function( p_type param ){ }

	///<summary>フレンドガシャボタンを構築します</summary>
	///<param name="tableObject">ボタンゲームオブジェクト</param>
	public FriendGachaTable( GameObject tableObject ) : base( tableObject )
	{
		m_TableObject = tableObject;
	}
	
	/// <summary>
	/// フレンドガシャボタンのデータを設定します
	/// </summary>
	public override void SetGachaTable( GachaInfo gachaInfo )
	{
		// Stored before the visibility check because _IsVisibleTable, GetEnableNum and the banner
		// methods all read it.
		m_GachaInfo = gachaInfo;
		
		// データ類.
		PlayerData player_data		= DataManager.Instance().playerData;
		
		int have_card_num			= player_data.GetCardNum();
		int have_card_limit			= player_data.cardMax;
		
		int have_friend_point		= player_data.friendPoint;
		
		// A hidden panel returns early, so its texts, buttons and positions are left untouched.
		if ( !_IsVisibleTable() )
		{
			m_TableObject.SetActive( false );
			return;
		}
		m_TableObject.SetActive( true );
		
		_SetTableData();
		
		if ( m_GachaInfo.choiceNum > 1 )
		{
			// Puts the capped pull count on the multiple button's digit sprites; this is reached
			// only when the panel is visible, so the count is at least 2.
			m_TableObject.transform.FindChild( "open_btn_multiple" ).GetComponent<GachaButtonNumObject>().SetChoiceNum( GetEnableNum() );
		}
		
		// Full card storage takes the card-count alert even if points are also short. For a
		// visible multiple-choice panel with a positive cost, GetEnableNum is at least 2, which
		// already means a free slot and points for one pull, so only single-pull panels reach the
		// deactivate branches.
		if ( have_card_num < have_card_limit )
		{
			if ( have_friend_point >= m_GachaInfo.cost )
			{
				_ActivateTable();
			}
			else
			{
				// false selects the friend-point alert instead of the card-count alert.
				_DeactivateTable( false );
			}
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
		// Subtracts the height from each child's current local y, so a child at y 0 ends at -560
		// when a banner is needed.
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

		int have_friend_point		= player_data.friendPoint;

		// With several choices the count is the smallest of free card slots, whole pulls the
		// points buy, and choiceNum. Example: cardMax 100, 95 cards, 1200 points, cost 200,
		// choiceNum 10 gives min(5,10)=5 and min(6,10)=6, so 5.
		if ( m_GachaInfo.choiceNum > 1 )
		{
			// 10ボタンのバリエーションが複数あるかどうか.
			// カードの残りフレンドポイントの兼ね合いを確認する必要があるな.
			int rest_card_num		= have_card_limit - have_card_num;
			int enable_num_card		= Mathf.Min( rest_card_num, m_GachaInfo.choiceNum );
			int enable_num_friend	= have_friend_point / m_GachaInfo.cost;
			int enable_num			= Mathf.Min( enable_num_friend, m_GachaInfo.choiceNum );
			
			return Mathf.Min( enable_num_card, enable_num );
		}
		else
		{
			// 01ボタンのみだから.
			if ( have_card_num < have_card_limit &&
				 have_friend_point >= m_GachaInfo.cost )
			{
				// A single-choice gacha allows one pull only when there is a free slot and enough
				// points for one cost.
				return 1;
			}
			return 0;
		}
	}
	
	/// <summary>
	/// バナーが必要かどうかになります
	/// </summary>
	protected override bool _IsNeedBanner()
	{
		// Needs both a nonzero icon ID and a sprite name; the login table checks only the sprite
		// name.
		if ( m_GachaInfo.iconID != 0 && m_GachaInfo.spriteName != null )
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
		// A panel that is hidden or needs no banner gets its banner_table turned off instead of an
		// image.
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
		// A hidden panel reports 0; otherwise 420, or 560 with a banner, the same amount
		// SetGachaTable shifts children by.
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
	// フレンドガシャボタン表示.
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
		MenuUtility.SetText( "friend_text/having_num", num_text, m_TableObject );

		// 所持フレンドポイント.
		string	friend_text		= TextData.GetTextByID( HAVING_FRIEND_TEXT ) + player_data.friendPoint.ToString( "D" );
		MenuUtility.SetText( "friend_text/having_friend_point", friend_text, m_TableObject );

		// 消費フレンドポイント.
		string	friend_cost_text= TextData.GetTextByID( COST_FRIEND_TEXT ) + ( m_GachaInfo.cost * GetEnableNum() ).ToString( "D" );
		// Shown cost is unit cost times pull count, e.g. 200 × 5 = 1000; a single pull with too
		// few points shows 0.
		MenuUtility.SetText( "friend_text/cost_friend_point", friend_cost_text, m_TableObject );

		// ログインガシャ文字.
		MenuUtility.SetActive( "login_text", false, m_TableObject );



		// ガシャ01のみか.
		if ( m_GachaInfo.choiceNum > 1 )
		{
			// Only one open button survives: the multiple one when choiceNum is above 1, the
			// single one otherwise.
			MenuUtility.SetActive( "open_btn_active", false, m_TableObject );
		}
		else
		{
			MenuUtility.SetActive( "open_btn_multiple", false, m_TableObject );
		}
	}

	/// <summary>
	/// ボタンをタップできるように設定する
	/// </summary>
	private void _ActivateTable()
	{
		MenuUtility.SetActive( "open_btn_deactive", false, m_TableObject );
		MenuUtility.SetActive( "alert_num", false, m_TableObject );
		MenuUtility.SetActive( "alert_shortage", false, m_TableObject );
	}
	
	/// <summary>
	/// ボタンをタップできないように設定する
	/// </summary>
	/// <param name="isNumShortage">警告の表示条件、カード枚数が足りないか(false = フレンドポイントが足りない時に表示)</param>
	private void _DeactivateTable( bool isNumShortage = true )
	{
		// true means storage is full, so the card alert stays while having_num and the points
		// alert are hidden. false keeps the points alert and hides the points line and the card
		// alert.
		_SetAlertMessage( isNumShortage );
		
		// ガシャ実行をできなくする.
		MenuUtility.SetActive( "open_btn_active", false, m_TableObject );
		
		if ( isNumShortage )
		{
			MenuUtility.SetActive( "friend_text/having_num", false, m_TableObject );
			MenuUtility.SetActive( "alert_shortage", false, m_TableObject );
		}
		else
		{
			MenuUtility.SetActive( "friend_text/having_friend_point", false, m_TableObject );
			MenuUtility.SetActive( "alert_num", false, m_TableObject );
		}
	}

	/// <summary>
	/// 警告文字を設定します
	/// </summary>
	private void _SetAlertMessage( bool isNumShortage )
	{
		// 警告テキストの設定.
		PlayerData player_data	= DataManager.Instance().playerData;
		
		// Fills only the alert group that _DeactivateTable leaves visible, using the current
		// counts.
		if ( isNumShortage )
		{
			// 所持枚数.
			string	text		= TextData.GetTextByID( HAVING_CARD_TEXT ) + player_data.GetCardNum().ToString( "D" ) + "/" + player_data.cardMax.ToString( "D" );
			MenuUtility.SetText( "alert_num/having_num", text, m_TableObject );
			
			// 文字（足りないには.）.
			MenuUtility.SetText( "alert_num/text_alert_00", TextData.GetTextByID( ALERT_NUM_COMMON ), m_TableObject );
			MenuUtility.SetText( "alert_num/text_alert_01", TextData.GetTextByID( ALERT_NUM_FREE ), m_TableObject );
		}
		else
		{
			// 所持フレンドポイント.
			string	text		= TextData.GetTextByID( HAVING_FRIEND_TEXT ) + player_data.friendPoint.ToString( "D" );
			MenuUtility.SetText( "alert_shortage/having_friend_point", text, m_TableObject );
			
			// 文字（足りないには.）.
			MenuUtility.SetText( "alert_shortage/text_alert_00", TextData.GetTextByID( ALERT_FRIEND_POINT ), m_TableObject );
		}
	}

	/// <summary>
	/// テーブルを表示するかどうか（無料ガシャ有効だったら表示しない）
	/// </summary>
	/// <returns></returns>
	private bool _IsVisibleTable()
	{
		// Hidden during the tutorial and whenever the gacha page reports the login gacha as
		// available.
		if ( MenuManager.Instance().menuTutorial != null )
		{
			return false;
		}
		
		if ( MenuManager.Instance().gachaPage.IsAbleLoginGacha() )
		{
			return false;
		}
		
		// 10ボタンが有効ではない.
		if ( m_GachaInfo.choiceNum > 1 && GetEnableNum() < 2 )
		{
			// A multiple-choice panel needs at least 2 pulls to show, so m_GachaInfo must already
			// be set when this runs.
			return false;
		}
		
		return true;
	}
}
