/*
 * Drives the CDK page as a sub-state of MenuPageFriend: the three overrides dispatch on the
 * parent's State to IN, LOOP and OUT handlers. IN finds or loads the page and menu background,
 * sets the footer text and plays menu_in, then moves to LOOP once the animation stops. LOOP polls
 * the back, reset and OK buttons each frame and hands each action to the parent. OUT plays
 * menu_out, switches to the parent's NextState when it ends, and destroys the page object on exit.
 */
using UnityEngine;


/// <summary>
///  CDKページ.
/// </summary>
public class MenuPageCDK : MenuPageFriendSub
{
	private const string SEARCH_OBJECT_NAME = "cdk/cdk_interface";
	private const int FOOTER_FRIEND_SEARCH = 112022;

	private MenuPageFriend		m_parent;

	/// <summary>
	/// Seconds spent in the current state. InitStateSub sets it to zero, and UpdateSub adds each
	/// frame's delta after running the state handler.
	/// </summary>
	private float m_Time;
	private GameObject m_friendObjectParts = null;
	private GameObject[] m_friendObject = null;
	private GameObject m_AllApplyButton;

	private	bool				m_route;

	public MenuPageCDK( MenuPageFriend parent )
	{
		m_parent = parent;
		m_Time = 0.0f;
		m_friendObject = null;
	}

	#region メニュー状態別の動作.
	public override void InitStateSub()
	{
		m_Time = 0.0f;

		switch ( m_parent.State )
		{
			case MenuPageFriend.EFriendPageState.eSTATE_CDK_IN:			_InitStateCDKIn();			break;
			case MenuPageFriend.EFriendPageState.eSTATE_CDK_LOOP:		_InitStateCDKLoop();		break;
			case MenuPageFriend.EFriendPageState.eSTATE_CDK_OUT:		_InitStateCDKOut();			break;
		}
	}

	public override void ExitStateSub()
	{
		switch ( m_parent.State )
		{
			case MenuPageFriend.EFriendPageState.eSTATE_CDK_IN:			_ExitStateCDKIn();			break;
			case MenuPageFriend.EFriendPageState.eSTATE_CDK_LOOP:		_ExitStateCDKLoop();		break;
			case MenuPageFriend.EFriendPageState.eSTATE_CDK_OUT:		_ExitStateCDKOut();			break;
		}
	}

	public override void UpdateSub()
	{
		switch ( m_parent.State )
		{
			case MenuPageFriend.EFriendPageState.eSTATE_CDK_IN:			_UpdateStateCDKIn();		break;
			case MenuPageFriend.EFriendPageState.eSTATE_CDK_LOOP:		_UpdateStateCDKLoop();		break;
			case MenuPageFriend.EFriendPageState.eSTATE_CDK_OUT:		_UpdateStateCDKOut();		break;
		}

		m_Time += Time.deltaTime;
	}
	#endregion


	#region メニュー状態別の動作.
	/// <summary>
	/// 開始.
	/// </summary>
	private void _InitStateCDKIn()
	{
		// 画面が生成されていないので生成.
		if ( m_parent.PageObject == null )
		{
			// Reuses an existing object with this name before loading the prefab, so an object
			// already in the scene is not loaded a second time.
			m_parent.PageObject = GameObject.Find(SEARCH_OBJECT_NAME);
			if( m_parent.PageObject == null )
			{
				m_parent.PageObject = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/menu/cdk/cdk_interface", MenuManager.Instance().uiPanel, SEARCH_OBJECT_NAME );
			}
		}

		// m_BgObject is a member inherited from MenuPageFriendSub; the shared background is found
		// or loaded the same way.
		if ( m_BgObject == null )
		{
			m_BgObject = GameObject.Find( "menu_bg" );
			if ( m_BgObject == null )
			{
				m_BgObject = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/menu/menu_bg", MenuManager.Instance().uiPanel, "menu_bg" );
			}
		}

		// フッターのバーの設定.
		MenuUtility.SetFooterText( FOOTER_FRIEND_SEARCH );

		m_parent.PageObject.animation.Play( "menu_in" );
	}

	/// <summary>
	/// 終了.
	/// </summary>
	private void _ExitStateCDKIn()
	{
	}

	/// <summary>
	/// 実行.
	/// </summary>
	private void _UpdateStateCDKIn()
	{
		// Input is accepted in LOOP only after menu_in has finished.
		if ( !m_parent.PageObject.animation.isPlaying )
		{
			m_parent._ChangeState( MenuPageFriend.EFriendPageState.eSTATE_CDK_LOOP);
		}
	}

	/// <summary>
	/// 開始.
	/// </summary>
	private void _InitStateCDKLoop()
	{
	}

	/// <summary>
	/// 終了.
	/// </summary>
	private void _ExitStateCDKLoop()
	{
	}

	/// <summary>
	/// 実行.
	/// </summary>
	private void _UpdateStateCDKLoop()
	{
		// バックボタン.
		CommonButton backButton = m_parent.pageObject.transform.FindChild( "back_btn" ).GetComponent<CommonButton>();
		// The device back button counts only while no dialog is open. Each tap is reset before
		// acting so it is handled once, and every branch returns, so at most one button acts per
		// frame, with back checked first.
		if (backButton.isTap || (Utility.PushBackButton() && m_parent.dialogObject == null) )
		{
			m_route = false;
			backButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel", false);	// キャンセル音.
			m_parent.GoTop(m_route);
			return;
		}

		// リセットボタン.
		CommonButton resetButton = m_parent.pageObject.transform.FindChild( "reset_btn" ).GetComponent<CommonButton>();
		if(resetButton.isTap)
		{
			resetButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);	// 決定音
			m_parent.GocdkReSet();
			return;
		}

		// 確認ボタン.
		CommonButton okButton = m_parent.pageObject.transform.FindChild( "ok_btn" ).GetComponent<CommonButton>();
		if(okButton.isTap)
		{
			okButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);	// 決定音
			m_parent.GocdkDefine();
			return;
		}

		// ダイアログ状態.
		if ( MenuManager.Instance().friendPage.showDialog == true )
		{
			MenuManager.Instance().friendPage.showDialog = false;
		}
    }


		private void _InitStateCDKOut()
	{
		// With the page object already gone, no animation plays and _UpdateStateCDKOut moves on at
		// once.
		if( m_parent.PageObject )
		{
			m_parent.PageObject.animation.Play( "menu_out" );
		}
	}

	private void _ExitStateCDKOut()
	{
		// Unity destroys the object at the end of the frame, so the reference still tests true
		// here and is then nulled. A later IN therefore finds or loads the page again.
		GameObject.Destroy( m_parent.PageObject );
		if( m_parent.PageObject )
		{
			m_parent.PageObject = null;
		}
	}

	private void _UpdateStateCDKOut()
	{
		// A missing page object counts as a finished animation, so the state still moves on to the
		// parent's NextState.
		if ( !m_parent.PageObject || !m_parent.PageObject.animation.isPlaying )
		{
			m_parent._ChangeState( m_parent.NextState);
		}
	}
	#endregion
}
