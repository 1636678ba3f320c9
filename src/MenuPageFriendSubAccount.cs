/*
 * Drives the account-settings screen of the friend page through in, loop and out states that the
 * parent MenuPageFriend owns and switches. InitStateSub, ExitStateSub and UpdateSub each dispatch
 * on the parent's current State. Entering finds or loads the page, fills the id and name fields
 * from the player data and plays menu_in. The loop handles back, copy and dialog OK taps, at most
 * one per frame. Leaving plays menu_out, moves to NextState once it stops, and destroys the page
 * on exit.
 */
using System;
using UnityEngine;
public class MenuPageFriendSubAccount : MenuPageFriendSub
{
	private const string ACCOUNT_OBJECT_NAME = "friend/friend_account_setting";

	private MenuPageFriend m_parent;
	/// <summary>
	/// Seconds spent in the current state: zeroed on each InitStateSub and advanced by
	/// Time.deltaTime after every UpdateSub.
	/// </summary>
	private float	m_Time;

	/// <summary>
	/// Passed to GoTop; the back handler sets it to false just before the call.
	/// </summary>
	private bool m_route;

	private const int FOOTER_FRIEND_ACCOUNT = 112023;

	public MenuPageFriendSubAccount( MenuPageFriend parent )
	{
		m_parent = parent;
		m_Time = 0.0f;
	}

	public override void InitStateSub()
	{
		m_Time = 0.0f;

		// Only the three account states have handlers; any other parent state falls to the empty
		// default.
		switch( m_parent.State )
		{
		case MenuPageFriend.EFriendPageState.eSTATE_ACCOUNT_IN:
			this._InitStateAccountIn();
			break;
		case MenuPageFriend.EFriendPageState.eSTATE_ACCOUNT_LOOP:
			this._InitStateAccountLoop();
			break;
		case MenuPageFriend.EFriendPageState.eSTATE_ACCOUNT_OUT:
			this._InitStateAccountOut();
			break;

		default :
			break;
		}
	}

	public override void ExitStateSub()
	{
		switch( m_parent.State )
		{
		case MenuPageFriend.EFriendPageState.eSTATE_ACCOUNT_IN:
			this._ExitStateAccountIn();
			break;
		case MenuPageFriend.EFriendPageState.eSTATE_ACCOUNT_LOOP:
			this._ExitStateAccountLoop();
			break;
		case MenuPageFriend.EFriendPageState.eSTATE_ACCOUNT_OUT:
			this._ExitStateAccountOut();
			break;

		default :
			break;
		}
	}

	public override void UpdateSub()
	{
		switch( m_parent.State )
		{
		case MenuPageFriend.EFriendPageState.eSTATE_ACCOUNT_IN:
			this._UpdateStateAccountIn();
			break;

		case MenuPageFriend.EFriendPageState.eSTATE_ACCOUNT_LOOP:
			this._UpdateStateAccountLoop();
			break;

		case MenuPageFriend.EFriendPageState.eSTATE_ACCOUNT_OUT:
			this._UpdateStateAccountOut();
			break;
		}

		m_Time += Time.deltaTime;
	}

	private void _InitStateAccountIn()
	{
		// An object already in the scene under the same name is reused before a prefab is loaded,
		// so re-entering does not stack a second copy. m_BgObject is the inherited field and
		// follows the same rule.
		if( m_parent.PageObject == null )
		{
            m_parent.PageObject = GameObject.Find(ACCOUNT_OBJECT_NAME);
			if( m_parent.PageObject == null )
			{
				m_parent.PageObject = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/menu/friend/friend_account_setting", MenuManager.Instance().uiPanel, ACCOUNT_OBJECT_NAME );
			}
		}
		if( m_BgObject == null )
		{
			m_BgObject = GameObject.Find("menu_bg");
			if( m_BgObject == null )
			{
				m_BgObject = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/menu/menu_bg", MenuManager.Instance().uiPanel, "menu_bg" );
			}
		}
		m_parent.PageObject.transform.FindChild("identry_contents/twitter_btn").gameObject.SetActive(false);
		m_parent.PageObject.transform.FindChild("identry_contents/facebook_btn").gameObject.SetActive(false);
		m_parent.PageObject.transform.FindChild("identry_contents/text_top").gameObject.SetActive(false);
		m_parent.PageObject.transform.FindChild("identry_contents/text_mid").gameObject.SetActive(false);
		m_parent.PageObject.transform.FindChild("identry_contents/cancel_btn").gameObject.SetActive(false);
		m_parent.PageObject.transform.FindChild("identry_contents/ok_btn").gameObject.SetActive(false);

		var idInput = m_parent.PageObject.transform.FindChild("identry_contents/input_table/id_input").gameObject.GetComponent<UIInput>();
		idInput.text = AppNetworkManager.Instance().netDataManager.playerData.userId.ToString();
		var nameInput = m_parent.PageObject.transform.FindChild("identry_contents/input_table/name_input").gameObject.GetComponent<UIInput>();
		nameInput.text = AppNetworkManager.Instance().netDataManager.playerData.userName;
		// The name field's UILabel is disabled and a UISysFontLabel on the same object draws
		// instead. The component is added only when absent, so re-entering reuses it.
		var textAccount = nameInput.transform.Find("text_account").GetComponent<UILabel>();
		var textAccountSys = textAccount.GetComponent<UISysFontLabel>();
		if( textAccountSys == null )
		{
			textAccountSys = textAccount.gameObject.AddComponent<UISysFontLabel>();
		}
		textAccountSys.AppleFontName = string.Empty;
		textAccount.enabled = false;
		textAccountSys.color = new Color(0f, 0f, 0f, 1f);
		textAccountSys.FontSize = 28;
		textAccountSys.pivot = textAccount.pivot;
		textAccountSys.IsMultiLine = false;
		textAccountSys.IsBold = true;
		// Only x and z are overridden; y keeps the prefab's value.
		var position = textAccountSys.transform.localPosition;
		position.x = 10f;
		position.z = -10f;
		textAccountSys.transform.localPosition = position;

		MenuUtility.SetFooterText(FOOTER_FRIEND_ACCOUNT);
		m_parent.PageObject.animation.Play( "menu_in" );
	}

	private void _ExitStateAccountIn()
	{
	}

	private void _UpdateStateAccountIn()
	{
		// The state moves to loop on the first update after menu_in has stopped playing.
		if( ! m_parent.PageObject.animation.isPlaying )
		{
			m_parent._ChangeState( MenuPageFriend.EFriendPageState.eSTATE_ACCOUNT_LOOP );
		}
	}

	private void _InitStateAccountLoop()
	{
	}

	private void _ExitStateAccountLoop()
	{
		// Closing any open dialog here keeps it from outliving the loop state.
		if ( m_parent.dialogObject != null )
		{
			MenuUtility.CloseDialog( m_parent.dialogObject, string.Empty );
		}
	}

	private void _UpdateStateAccountLoop()
	{
		// The disabled UILabel still holds the text, so copying it every frame keeps the visible
		// font label in step with it.
		UILabel textLabel = m_parent.PageObject.transform.FindChild("identry_contents/input_table/name_input/text_account").GetComponent<UILabel>();
		textLabel.GetComponent<UISysFontLabel>().Text = textLabel.text;
		//Backキー if includes Sence change.
		CommonButton backButton = m_parent.pageObject.transform.FindChild("identry_contents/back_btn").GetComponent<CommonButton>();
		// The hardware back key is ignored while a dialog is open; a tap on the button is not.
		// Each handler returns, so at most one action runs per frame.
		if (backButton.isTap || (Utility.PushBackButton() && m_parent.dialogObject == null))
		{
			m_route = false;
			backButton.ResetTap();
			m_parent.GoTop(m_route);
			return;
		}

		CommonButton copyButton = m_parent.pageObject.transform.FindChild("identry_contents/input_table/copy_btn").GetComponent<CommonButton>();
		if (copyButton.isTap)
		{
			copyButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);
			// The user id string is handed to McPaste.PasteText, then the copy dialog opens
			// through MenuManager's friend page.
			McPaste.PasteText(AppNetworkManager.Instance().netDataManager.playerData.userId.ToString());
			MenuManager.Instance().friendPage.OpenDialog( "friend/friend_dialog_copy", string.Empty );
			return;

		}
		// The OK button is looked up only while a dialog exists, since dialogObject is null
		// otherwise.
		if (m_parent.dialogObject != null)
		{
			CommonButton okButton = m_parent.dialogObject.transform.FindChild( "ok_btn" ).GetComponent<CommonButton>();
			if (okButton.isTap)
			{
				okButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide", false);
				MenuUtility.CloseDialog( m_parent.dialogObject, string.Empty );
				return;
			}
		}
	}

	private void _InitStateAccountOut()
	{
		m_parent.PageObject.animation.Play( "menu_out" );
	}

	private void _ExitStateAccountOut()
	{
		// Clearing PageObject after Destroy makes the next in state find or load the page again.
		UnityEngine.Object.Destroy( m_parent.PageObject );
		m_parent.PageObject = null;
	}

	private void _UpdateStateAccountOut()
	{
		if( !m_parent.PageObject.animation.isPlaying )
		{
			m_parent._ChangeState( m_parent.NextState );
		}
	}
}
