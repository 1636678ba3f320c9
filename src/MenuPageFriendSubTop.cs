/*
 * Runs the friend top sub-page of MenuPageFriend through IN, LOOP and OUT states, chosen by the
 * parent's State. IN asks FriendList for the friend count and loads the page. It fills the point
 * and friend-number labels, shows the application balloon, and hides the invite button when
 * invites are closed. It also creates a FriendTutorial if that tutorial is unfinished. IN moves on
 * only after both menu_in and the FriendList request finish, and writes the labels again then.
 * LOOP opens the tutorial and ignores buttons while it exists. OUT waits for both the out
 * animation and the tutorial closing before moving to the parent's NextState.
 */
using UnityEngine;

/**
 * @brief おともだち画面トップ サブ
 */
public class MenuPageFriendSubTop : MenuPageFriendSub
{
	/** オブジェクト名. */
	private const string TOP_OBJECT_NAME = "friend/friend_top";
	/** フッターID. */
	private const int FOOTER_FRIEND_TOP = 112019;/*フレンド*/
	
	/** 親クラスへの参照. */
	private MenuPageFriend		m_parent;
	/** 時間. */
	private float				m_Time;
	
	/** プレイヤーデータ. */
	private PlayerData			m_PlayerData;

	/** フレンドチュートリアル. */
	private FriendTutorial		m_FriendTutorial;

	
	/**
	 * @brief コンストラクタ
	 * @param parent 親クラスへの参照
	 */
	public MenuPageFriendSubTop( MenuPageFriend parent ) 
	{
		m_parent = parent;
		m_Time = 0.0f;

		// Player data is taken once, when the object is built, and read by every later state.
		m_PlayerData = DataManager.Instance().playerData;

		m_FriendTutorial = null;
	}
	
	/**
	 * @brief ステート初期化
	 */
	public override void InitStateSub()
	{
		// カウント初期化
		m_Time = 0.0f;
		
		switch( m_parent.State )
		{
		case MenuPageFriend.EFriendPageState.eSTATE_TOP_IN:	_InitStateTopIn();	break;
		case MenuPageFriend.EFriendPageState.eSTATE_TOP_LOOP:_InitStateTopLoop();	break;
		case MenuPageFriend.EFriendPageState.eSTATE_TOP_OUT:_InitStateTopOut();	break;
		}
	}
	
	/**
	 * @brief ステート破棄
	 */
	public override void ExitStateSub()
	{
		switch( m_parent.State )
		{
		case MenuPageFriend.EFriendPageState.eSTATE_TOP_IN:	_ExitStateTopIn();	break;
		case MenuPageFriend.EFriendPageState.eSTATE_TOP_LOOP:_ExitStateTopLoop();	break;
		case MenuPageFriend.EFriendPageState.eSTATE_TOP_OUT:_ExitStateTopOut();	break;
		}
	}
	
	/**
	 * @brief ステート更新
	 */
	public override void UpdateSub()
	{
		switch( m_parent.State )
		{
		case MenuPageFriend.EFriendPageState.eSTATE_TOP_IN:	_UpdateStateTopIn();	break;
		case MenuPageFriend.EFriendPageState.eSTATE_TOP_LOOP:_UpdateStateTopLoop();break;
		case MenuPageFriend.EFriendPageState.eSTATE_TOP_OUT:_UpdateStateTopOut();	break;
		}

		m_Time += Time.deltaTime;

		// The tutorial is updated every frame in whatever state, after the state's own update.
		if( m_FriendTutorial != null )
		{
			m_FriendTutorial.Update();
		}
	}

	/**
	 * @brief ステート初期化
	 */
	private void _InitStateTopIn()
	{
		// The request is sent before the page loads; _UpdateStateTopIn waits for FriendList to
		// report Finished.
		FriendList.Instance().RequestFriendNum();
		
		if( m_parent.PageObject == null )
		{
			m_parent.PageObject = GameObject.Find( TOP_OBJECT_NAME );
			if( m_parent.PageObject == null )
			{
				m_parent.PageObject = GameLoader.Instance().AssetLoadObject(
					"UI/prefab/parts/menu/friend/friend_top",
					MenuManager.Instance().uiPanel, TOP_OBJECT_NAME );
				// Called only when the page had to be loaded from the prefab.
				m_parent.IsObjectDestroy();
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
		
		if( m_parent.FriendInfo != null )
		{
			m_parent.FriendInfo.Clear();
		}

		// サーバーからもってきたデータを表示.
		if( FriendList.Instance().FriendInfo != null )
		{
			MenuUtility.SetText( "friend/friend_top/friend_table/friend_points"	, m_PlayerData.friendPoint.ToString( "D" ), null );
			MenuUtility.SetText( "friend/friend_top/friend_table/friend_number"	, m_PlayerData.friend.ToString( "D" ) + "/" + m_PlayerData.friendMax.ToString( "D" ), null );
		}
		else
		{
			MenuUtility.SetText( "friend/friend_top/friend_table/friend_points"	, string.Empty, null );
			MenuUtility.SetText( "friend/friend_top/friend_table/friend_number"	, string.Empty, null );
		}

		// フレンド申請数アラート.
		Transform alerm = m_parent.pageObject.transform.FindChild("admin_btn/friend_balloon");
		if( alerm != null )
		{
			// The balloon shows the pending application count, and is hidden at zero.
			if( m_PlayerData.friendApplyNum > 0 )
			{
				alerm.gameObject.SetActive( true );
				MenuUtility.SetText( alerm.name + "/balloon_num", m_PlayerData.friendApplyNum.ToString() );
			}
			else
			{
				alerm.gameObject.SetActive( false );
			}
		}

		// フレンド招待ボタン制御
		if( m_PlayerData.isInviteOpen == false )
		{
			m_parent.PageObject.transform.FindChild("invite_btn").gameObject.SetActive( false );

			// コンテンツの位置を上に.
			Transform contents = m_parent.PageObject.transform.FindChild("friend_table");
			// With the invite button gone, the friend table moves up to a fixed y of -170.
			contents.localPosition = new Vector3( 0.0f, -170.0f, 0.0f );
		}
		
		MenuUtility.SetFooterText( FOOTER_FRIEND_TOP );
		
		m_parent.PageObject.animation.Play( "menu_in" );

		// The tutorial is created here but opened only when LOOP begins.
		if( !FriendTutorial.IsFinishFriendTutorial() )
		{
			m_FriendTutorial = new FriendTutorial();
		}
	}

	/**
	 * @brief ステート破棄
	 */
	private void _ExitStateTopIn()
	{
	}

	/**
	 * @brief ステート更新
	 */
	private void _UpdateStateTopIn()
	{
		// Both conditions must hold, so a slow server reply keeps the page in IN after the
		// animation ends.
		if( m_parent.PageObject.animation.isPlaying == false && FriendList.Instance().Finished )
		{
			// サーバーからもってきたデータを表示.
			MenuUtility.SetText( "friend/friend_top/friend_table/friend_points"	, m_PlayerData.friendPoint.ToString( "D" ), null );
			MenuUtility.SetText( "friend/friend_top/friend_table/friend_number"	, m_PlayerData.friend.ToString( "D" ) + "/" + m_PlayerData.friendMax.ToString( "D" ), null );

			m_parent._ChangeState( MenuPageFriend.EFriendPageState.eSTATE_TOP_LOOP );
		}
	}

	/**
	 * @brief ステート初期化
	 */
	private void _InitStateTopLoop()
	{
		CameraMask.Instance().CameraMaskAllOn();

		if( m_FriendTutorial != null )
		{
			m_FriendTutorial.Open();
		}
	}

	/**
	 * @brief ステート破棄
	 */
	private void _ExitStateTopLoop()
	{
	}

	/**
	 * @brief ステート更新
	 */
	private void _UpdateStateTopLoop()
	{
		// チュートリアル中.
		if( m_FriendTutorial != null )
		{
			// チュートリアルの終了確認.
			if( m_FriendTutorial.IsClose() )
			{
				m_FriendTutorial = null;
			}

			return;
		}

		// 戻るボタン.
		CommonButton backButton	= m_parent.pageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
		if( backButton.isTap == true || 
			(Utility.PushBackButton() && m_parent.dialogObject == null )
			)
		{
			backButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_cancel" );
			// Back leaves the friend page through MenuManager instead of a parent state change.
			MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_MYPAGE );
			return;
		}
		// 承認.
		CommonButton adminButton	= m_parent.pageObject.transform.FindChild("admin_btn").GetComponent<CommonButton>();
		if( adminButton.isTap == true )
		{
			adminButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide" );
			m_parent.GoAdminFirst();
			return;
		}
		// フレンド検索.
		CommonButton searchButton	= m_parent.pageObject.transform.FindChild("search_btn").GetComponent<CommonButton>();
		if( searchButton.isTap == true )
		{
			searchButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide" );
			
			m_parent.GoSearch();
			return;
		}
		// アカウント.
		CommonButton companyButton	= m_parent.pageObject.transform.FindChild("account_btn").GetComponent<CommonButton>();
		if( companyButton.isTap == true )
		{
			companyButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide" );
			m_parent.GoAccount();
			return;
		}
		//フレンド招待ボタン.
		CommonButton inviteButton	= m_parent.pageObject.transform.FindChild("invite_btn").GetComponent<CommonButton>();
		if( inviteButton.isTap == true )
		{
			inviteButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide" );
			
			//サーバーにお友達の問い合わせ.
			GameObject invite = new GameObject();
			invite.AddComponent< MenuPageFriendMono >().SendMessage( "GetInviteList" );
			return;
		}

		CommonButton cdkButton	= m_parent.pageObject.transform.FindChild("cdk_btn").GetComponent<CommonButton>();
		if( cdkButton.isTap == true )
		{
			cdkButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide" );
			m_parent.GoCDK();
			return;
		}
		
	}
	
	/**
	 * @brief ステート初期化
	 */
	private void _InitStateTopOut()
	{
		// The tutorial is asked to close here, and _UpdateStateTopOut waits for it.
		if( m_FriendTutorial != null )
		{
			m_FriendTutorial.Close();
		}

		m_parent.PageObject.animation.Play( "menu_out" );
	}
	
	/**
	 * @brief ステート破棄
	 */
	private void _ExitStateTopOut()
	{
		// PageObject is cleared after destruction so the next IN state finds or loads a fresh
		// page.
		GameObject.Destroy( m_parent.PageObject );
		m_parent.PageObject = null;
	}
	
	/**
	 * @brief ステート更新
	 */
	private void _UpdateStateTopOut()
	{
		if( m_FriendTutorial != null )
		{
			if( m_FriendTutorial.IsClose() )
			{
				m_FriendTutorial = null;
			}
		}

		// The state changes only when the out animation has stopped and no tutorial remains.
		if( m_parent.PageObject.animation.isPlaying == false && m_FriendTutorial == null )
		{
			m_parent._ChangeState( m_parent.NextState );
		}
	}
}
