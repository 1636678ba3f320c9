/*
 * Runs the friend search sub-page of MenuPageFriend through three states, chosen by the parent's
 * State. IN finds or loads the page and background, builds the recommended-friend rows and plays
 * menu_in. LOOP polls the buttons each frame and hands navigation back to the parent. OUT plays
 * menu_out, and the page is destroyed when that state exits. Rows are clones of a hidden template,
 * one per FriendInfo entry, stacked 150 units apart. The parent owns PageObject and FriendInfo;
 * this class keeps the clones so they can be replaced on rebuild and changed by
 * ApplyFriendFinalize.
 */
using UnityEngine;

/**
 * @brief おともだち画面フレンド検索 サブ
 */
public class MenuPageFriendSubSearch : MenuPageFriendSub
{

	/** オブジェクト名. */
	private const string SEARCH_OBJECT_NAME = "friend/friend_search_apply";
	/** フッターID. */
	private const int FOOTER_FRIEND_SEARCH = 112022;/*おすすめ・フレンド検索*/
	
	/** 親クラスへの参照. */
	private MenuPageFriend		m_parent;
	
	/** 時間. */
	private float				m_Time;
	/** フレンドコンテンツ. */
	private GameObject			m_friendObjectParts;
	
	/** フレンドコンテンツ. */
	private GameObject[]		m_friendObject;

	/// <summary>
	/// Shown only when more than one recommended friend is listed.
	/// </summary>
	private GameObject			m_AllApplyButton;

	/** HOMEボタンで戻るフラグ. */
	private	bool				m_route;
	
	/**
	 * @brief コンストラクタ
	 * @param parent 親クラスへの参照
	 */
	public MenuPageFriendSubSearch( MenuPageFriend parent ) 
	{
		m_parent = parent;
		m_Time = 0.0f;
		
		m_friendObject = null;
	}
	
	/**
	 * @brief ステート初期化
	 */
	public override void InitStateSub()
	{
		// カウント初期化
		m_Time = 0.0f;

		// States outside the three search states do nothing here.
		switch( m_parent.State )
		{
		case MenuPageFriend.EFriendPageState.eSTATE_SEARCH_IN:	_InitStateSearchIn();	break;
		case MenuPageFriend.EFriendPageState.eSTATE_SEARCH_LOOP:_InitStateSearchLoop();	break;
		case MenuPageFriend.EFriendPageState.eSTATE_SEARCH_OUT:	_InitStateSearchOut();	break;
		}
	}
	
	/**
	 * @brief ステート破棄
	 */
	public override void ExitStateSub()
	{
		switch( m_parent.State )
		{
		case MenuPageFriend.EFriendPageState.eSTATE_SEARCH_IN:	_ExitStateSearchIn();	break;
		case MenuPageFriend.EFriendPageState.eSTATE_SEARCH_LOOP: _ExitStateSearchLoop();break;
		case MenuPageFriend.EFriendPageState.eSTATE_SEARCH_OUT:	_ExitStateSearchOut();	break;
		}
	}
	
	/**
	 * @brief ステート更新
	 */
	public override void UpdateSub()
	{
		switch( m_parent.State )
		{
		case MenuPageFriend.EFriendPageState.eSTATE_SEARCH_IN:	_UpdateStateSearchIn();	break;
		case MenuPageFriend.EFriendPageState.eSTATE_SEARCH_LOOP:_UpdateStateSearchLoop();break;
		case MenuPageFriend.EFriendPageState.eSTATE_SEARCH_OUT:	_UpdateStateSearchOut();break;
		}

		// Time is added after the state's update, so the first update after InitStateSub sees
		// zero.
		m_Time += Time.deltaTime;
	}

	/**
	 * @brief ステート初期化
	 */
	private void _InitStateSearchIn()
	{
		// An existing page object is reused first, then one found in the scene by name, and only
		// then is the prefab loaded.
		if( m_parent.PageObject == null )
		{
			m_parent.PageObject = GameObject.Find( SEARCH_OBJECT_NAME );
			if( m_parent.PageObject == null )
			{
				m_parent.PageObject = GameLoader.Instance().AssetLoadObject(
					"UI/prefab/parts/menu/friend/friend_search_apply",
					MenuManager.Instance().uiPanel, SEARCH_OBJECT_NAME );
			}
		}

		if( m_BgObject == null )
		{
			m_BgObject = GameObject.Find( "menu_bg" );
			if( m_BgObject == null )
			{
				m_BgObject = GameLoader.Instance().AssetLoadObject(
					"UI/prefab/parts/menu/menu_bg",
					MenuManager.Instance().uiPanel, "menu_bg" );
			}
		}

		Transform parent = m_parent.PageObject.transform.FindChild( "scroll_panel/scroll_grid" );

		//フレンドコンテンツ.
		m_friendObjectParts = parent.FindChild("friend_table_00").gameObject;
		// The template row stays hidden; only its clones are shown.
		m_friendObjectParts.SetActive( false );

		m_AllApplyButton = m_parent.PageObject.transform.FindChild("apply_all_btn").gameObject;
		m_AllApplyButton.SetActive( false );
		// Rows are built only when there is at least one recommended friend; otherwise the
		// template stays hidden and the all-apply button stays off.
		if( m_parent.FriendInfo != null && m_parent.FriendInfo.Count>0 )
		{
			MakeRecommendFriend();
		}

		MenuUtility.SetFooterText( FOOTER_FRIEND_SEARCH );
		
		m_parent.PageObject.animation.Play( "menu_in" );
		// 戻るステートを設定.
		m_parent.SetReturnState();
	}

	/**
	 * @brief ステート破棄
	 */
	private void _ExitStateSearchIn()
	{
	}

	/**
	 * @brief ステート更新
	 */
	private void _UpdateStateSearchIn()
	{
		// Moves to LOOP once menu_in has finished playing.
		if( m_parent.PageObject.animation.isPlaying == false )
		{
			m_parent._ChangeState( MenuPageFriend.EFriendPageState.eSTATE_SEARCH_LOOP );
		}
	}

	/**
	 * @brief ステート初期化
	 */
	private void _InitStateSearchLoop()
	{
	}

	/**
	 * @brief ステート破棄
	 */
	private void _ExitStateSearchLoop()
	{
	}

	/**
	 * @brief ステート更新
	 */
	private void _UpdateStateSearchLoop()
	{
		// 戻るボタン.
		CommonButton backButton	= m_parent.pageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
		// The device back key counts only while no dialog is open. Buttons are checked in order,
		// and only the first tapped one is handled each frame.
		if( backButton.isTap == true ||
			(Utility.PushBackButton() && m_parent.dialogObject == null )
			)
		{
			m_route = false;
			backButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_cancel" );
			m_parent.GoTop( m_route );
			return;
		}
		// 一括申請・承認.
		CommonButton applyAllButton	= m_parent.pageObject.transform.FindChild("apply_all_btn").GetComponent<CommonButton>();
		if( applyAllButton.isTap == true )
		{
			applyAllButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide" );
			m_parent.GoApplyAll();
			return;
		}
		// ID検索.
		CommonButton id_search_btn	= m_parent.pageObject.transform.FindChild("id_search_btn").GetComponent<CommonButton>();
		if( id_search_btn.isTap == true )
		{
			id_search_btn.ResetTap();
			// Unlike the other buttons, no sound is played here.
			m_parent.GoSearchID();
			return;
		}
		// フレンド検索.
		CommonButton recommend_btn	= m_parent.pageObject.transform.FindChild("friend_search_btn").GetComponent<CommonButton>();
		if( recommend_btn.isTap == true )
		{
			recommend_btn.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide" );
			m_parent.GoRecommend();
			return;
		}
		
	}
	
	/**
	 * @brief ステート初期化
	 */
	private void _InitStateSearchOut()
	{
		m_parent.PageObject.animation.Play( "menu_out" );
	}
	
	/**
	 * @brief ステート破棄
	 */
	private void _ExitStateSearchOut()
	{
		// PageObject is cleared after destruction so the next IN state loads or finds a fresh
		// page.
		GameObject.Destroy( m_parent.PageObject );
		m_parent.PageObject = null;

	}
	
	/**
	 * @brief ステート更新
	 */
	private void _UpdateStateSearchOut()
	{
		if( m_parent.PageObject.animation.isPlaying == false )
		{
			// The parent decides the following state; the switch waits until menu_out ends.
			m_parent._ChangeState( m_parent.NextState );
		}
	}
	
	/**
	 * @brief フレンドリスト作成
	 */
	private void _MakeFriendList()
	{
		Transform parent 	= m_parent.PageObject.transform.FindChild("scroll_panel/scroll_grid");
		
		//おすすめフレンドがない→メッセージ出して終了
		if( m_parent.FriendInfo == null || m_parent.FriendInfo.Count == 0 )
		{
			m_parent.OpenMessageDialog( TextData.GetTextByID( 200052 ) );
			parent.gameObject.SetActive(false);
		}
		else
		{
			// The scroll bar is reset to the top before rows are rebuilt.
			m_parent.PageObject.transform.FindChild("scroll_bar").GetComponent<UIScrollBar>().scrollValue = 0;
			parent.gameObject.SetActive(true);
			
			//フレンド作成.
			int friendNum = m_parent.FriendInfo.Count;
			
			// Rows from an earlier build are destroyed, so repeated calls do not pile up clones.
			if( m_friendObject != null )
			{
				foreach( GameObject obj in m_friendObject )
				{
					GameObject.Destroy( obj );
				}
			}
			
			m_friendObject = new GameObject[ friendNum ];
			
			// The first clone takes the template's position, and each later one sits 150 lower.
			// For example, a template at y 0 gives rows at 0, -150 and -300.
			Vector3 pos = m_friendObjectParts.transform.localPosition;
			
			// 表示オブジェクト作成.
			for( int i=0; i<friendNum; i++ )
			{
				m_friendObject[i] = GameObject.Instantiate( m_friendObjectParts ) as GameObject;
				// Names are zero-padded to two digits, such as friend_table_00 and
				// friend_table_01.
				m_friendObject[i].name = "friend_table_" + i.ToString("00");
				
				// The scale is saved before reparenting and set again afterwards, so the clone
				// keeps its scale under the grid.
				Vector3 scale = m_friendObject[i].transform.localScale;
				
				m_friendObject[i].transform.parent = m_friendObjectParts.transform.parent;
				
				m_friendObject[i].transform.localPosition = pos;
				m_friendObject[i].transform.localScale = scale;
				pos = m_friendObject[i].transform.localPosition + new Vector3(0, -150, 0);
				
				m_friendObject[i].SetActive( true );
			}
			
			//情報を張り付け.
			for( int i=0; i<friendNum; i++ )
			{
				MenuPageFriendCardDetailButton button
					= m_friendObject[i].GetComponentInChildren<MenuPageFriendCardDetailButton>();
					
				button.CardID = m_parent.FriendInfo[ i ].cardID;
				// CardNo holds the row's index in FriendInfo.
				button.CardNo = i;

				Debug.Log( "cardID" + button.CardID + ":" + m_parent.FriendInfo[i].friendID );

				// 饅頭数送信ボタン開閉.
				m_friendObject[i].transform.FindChild("greeting_btn")
					.gameObject.SetActive( false );
				// The greeting button is hidden on every row and shown again only for entries
				// whose friendState is 4.
				if( m_parent.FriendInfo[i].friendState == 4 )
				{
					m_friendObject[i].transform.FindChild("greeting_btn")
						.gameObject.SetActive( true );
				}

				// 画像表示.
				UITexture image = m_friendObject[i].transform.FindChild("card_image")
									.GetComponent<UITexture>();
				
				// The card ID is padded to six digits, so 123 gives card_s_000123.
				string file = "UI/material/card_s/card_s_" + button.CardID.ToString( "000000" );
				
				Material m = LoadAssetBundle.Load( file ) as Material;
				
				// When the row has no UITexture, the loaded material is not assigned.
				if( image != null )
				{
					image.material = m;
					m = null;
				}

				// カードレベル.
				// 100桁目.
				m_friendObject[i].transform.FindChild("card_level/num_100")
						.GetComponent<UISprite>().spriteName
								= "num_s_" + Utility.GetDigitValue( m_parent.FriendInfo[i].cardLevel, 2 ).ToString("D");
				// 010桁目.
				m_friendObject[i].transform.FindChild("card_level/num_10")
						.GetComponent<UISprite>().spriteName
								= "num_s_" + Utility.GetDigitValue( m_parent.FriendInfo[i].cardLevel, 1 ).ToString("D");
				// 001桁目.
				m_friendObject[i].transform.FindChild("card_level/num_1")
						.GetComponent<UISprite>().spriteName
								= "num_s_" + Utility.GetDigitValue( m_parent.FriendInfo[i].cardLevel, 0 ).ToString("D");

				// プレイヤーレベル.
				m_friendObject[i].transform.FindChild("level").GetComponent<UILabel>().text
					= "Lv" + m_parent.FriendInfo[i].friendLevel;

				// ログインタイム.
				m_friendObject[i].transform.FindChild("login_time").GetComponent<UILabel>().text
					+= Utility.GetLoginTimeText( m_parent.FriendInfo[i].lastTime );

				// フレンドの名前.
				UILabel original                = m_friendObject[i].transform.FindChild("user_name").GetComponent<UILabel>();
                // The friend name is drawn by a UISysFontLabel on the same object, added if
                // missing. The original UILabel is disabled and emptied, so only the system-font
                // label shows.
                UISysFontLabel setLabel         = original.GetComponent<UISysFontLabel>();
                if (setLabel == null)
                {
                    original.gameObject.AddComponent<UISysFontLabel>();
                    setLabel    = original.GetComponent<UISysFontLabel>();
                }
                setLabel.AppleFontName          = string.Empty;
                setLabel.Text                   = m_parent.FriendInfo[i].friendName;
                original.enabled                = false;
                setLabel.color                  = new Color( 0.0f, 0.0f, 0.0f, 1.0f );
                setLabel.FontSize               = 26;
                setLabel.pivot                  = original.pivot;
                setLabel.IsMultiLine            = false;
                setLabel.IsBold                 = true;
                Vector3 localPosition           = setLabel.transform.localPosition;
                // The name label is placed at a fixed local position, so it ignores where the
                // template put it.
                localPosition.x                 = -125f;
                localPosition.y                 = 40f;
                localPosition.z                 = -10;
                setLabel.transform.localPosition= localPosition;
                original.text   = string.Empty;
            }
        }
    }

	public void MakeRecommendFriend()
	{
		_MakeFriendList();
		// Bulk apply needs at least two listed friends.
		if( m_parent.FriendInfo != null && m_parent.FriendInfo.Count > 1 )
		{
			m_AllApplyButton.SetActive( true );
		}
		else
		{
			m_AllApplyButton.SetActive( false );
		}
	}


	public void ApplyFriendFinalize( int index )
	{
		// The index must lie within the current row array, as built by the last list build.
		m_friendObject[index].transform.FindChild( "greeting_btn" )
			.gameObject.SetActive( false );
	}
}
