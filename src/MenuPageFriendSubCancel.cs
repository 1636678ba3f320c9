/*
 * Shows a list restricted to the parent's FriendInfo entries whose friendState is 1. Entering
 * finds or loads the page, hides the scroll grid's first row as a template, copies the matching
 * entries into m_FriendOnlyInfo and clones one filled row per entry. The in state starts no
 * animation of its own, so it moves to loop once nothing is playing on the page. The loop handles
 * back, which returns to the top, and the greeting button, which calls GoAdmin. Out plays menu_out
 * and moves to NextState when it stops; exiting destroys the page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class MenuPageFriendSubCancel : MenuPageFriendSub
{
	private MenuPageFriend m_parent;
	private float	m_Time;
	/// <summary>
	/// Hidden template row cloned once per listed friend.
	/// </summary>
	private GameObject m_friendObjectParts;
	
	private const string CANCEL_OBJECT_NAME = "friend/friend_cancel";

	/// <summary>
	/// Filtered list rebuilt by _PickupFriendList on each entry to the in state; its order follows
	/// FriendInfo.
	/// </summary>
	private System.Collections.Generic.List< InfoMenuPageFriendList > m_FriendOnlyInfo;
	private bool m_route;

	private const int FOOTER_FRIEND_CANCEL = 112042;

	public MenuPageFriendSubCancel( MenuPageFriend parent )
	{
		m_parent = parent;
		m_Time = 0.0f;
	}

	public override void InitStateSub()
	{
		m_Time = 0.0f;

		// States other than the three cancel states match no case and do nothing.
		switch( m_parent.State )
		{
		case MenuPageFriend.EFriendPageState.eSTATE_CANCEL_IN:
			this._InitStateCancelIn();
			break;
		case MenuPageFriend.EFriendPageState.eSTATE_CANCEL_LOOP:
			this._InitStateCancelLoop();
			break;
		case MenuPageFriend.EFriendPageState.eSTATE_CANCEL_OUT:
			this._InitStateCancelOut();
			break;
		}
	}

	public override void ExitStateSub()
	{
		switch( m_parent.State )
		{
		case MenuPageFriend.EFriendPageState.eSTATE_CANCEL_IN:
			this._ExitStateCancelIn();
			break;
		case MenuPageFriend.EFriendPageState.eSTATE_CANCEL_LOOP:
			this._ExitStateCancelLoop();
			break;
		case MenuPageFriend.EFriendPageState.eSTATE_CANCEL_OUT:
			this._ExitStateCancelOut();
			break;
		}
	}
	
	public override void UpdateSub()
	{
		switch( m_parent.State )
		{
		case MenuPageFriend.EFriendPageState.eSTATE_CANCEL_IN:
			this._UpdateStateCancelIn();
			break;

		case MenuPageFriend.EFriendPageState.eSTATE_CANCEL_LOOP:
			this._UpdateStateCancelLoop();
			break;

		case MenuPageFriend.EFriendPageState.eSTATE_CANCEL_OUT:
			this._UpdateStateCancelOut();
			break;
		}

		m_Time += Time.deltaTime;
	}
	
	private void _InitStateCancelIn()
	{
		if( m_parent.PageObject == null )
		{
			m_parent.PageObject = GameObject.Find(CANCEL_OBJECT_NAME);
			if( m_parent.PageObject == null )
			{
				m_parent.PageObject = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/menu/friend/friend_cancel", MenuManager.Instance().uiPanel, CANCEL_OBJECT_NAME );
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
		var scrollGrid = m_parent.PageObject.transform.FindChild("scroll_panel/scroll_grid");

		m_friendObjectParts = scrollGrid.FindChild("friend_table_00").gameObject;
		m_friendObjectParts.SetActive(false);

		// Filtering must run first, because _MakeFriendList reads only m_FriendOnlyInfo and its
		// Count.
		this._PickupFriendList();
		this._MakeFriendList();

		MenuUtility.SetFooterText(FOOTER_FRIEND_CANCEL);
		
		m_parent.SetReturnState();
	}
	
	private void _ExitStateCancelIn()
	{
	}

	private void _UpdateStateCancelIn()
	{
		// A missing page skips to NextState. Otherwise the state waits for any animation already
		// on the page, since none is started here.
		if( m_parent.PageObject == null )
		{
			m_parent._ChangeState( m_parent.NextState );
		}
		else if( !m_parent.PageObject.animation.isPlaying )
		{
			m_parent._ChangeState( MenuPageFriend.EFriendPageState.eSTATE_CANCEL_LOOP );
		}
	}
	
	private void _InitStateCancelLoop()
	{
	}
	
	private void _ExitStateCancelLoop()
	{
	}

	/// <summary>
	///入力処理.
	/// </summary>
	private void _UpdateStateCancelLoop()
	{
		//Backキー if includes Sence change.
		CommonButton backButton = m_parent.pageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
		// Back plays the cancel sound before GoTop; the hardware key is ignored while a dialog is
		// open.
		if (backButton.isTap || (Utility.PushBackButton() && m_parent.dialogObject == null))
		{
			m_route = false;
			backButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel", false);
			m_parent.GoTop(m_route);
			return;
		}
		// A tap on greeting_btn leads to the parent's GoAdmin.
		CommonButton adminButton = m_parent.pageObject.transform.FindChild("greeting_btn").GetComponent<CommonButton>();
		if (adminButton.isTap)
		{
			adminButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);
			m_parent.GoAdmin();
			return;
		}
	}
	
	/**	出．	*/
	private void _InitStateCancelOut()
	{
		m_parent.PageObject.animation.Play( "menu_out" );
	}
	
	private void _ExitStateCancelOut()
	{
		UnityEngine.Object.Destroy( m_parent.PageObject );
		m_parent.PageObject = null;
	}
	
	private void _UpdateStateCancelOut()
	{
		// Both branches reach NextState; the null check only avoids reading animation from a
		// destroyed page.
		if( m_parent.PageObject == null )
		{
			m_parent._ChangeState( m_parent.NextState );
		}
		else if( !m_parent.PageObject.animation.isPlaying )
		{
			m_parent._ChangeState( m_parent.NextState );
		}
	}

	private void _MakeFriendList()
	{
		var scrollGrid = m_parent.PageObject.transform.FindChild("scroll_panel/scroll_grid");
		
		// リストが無い時は何も処理しない
		if( m_FriendOnlyInfo.Count == 0)
		{
			// With no matching friends, no rows are built, the no-friend dialog opens, the grid is
			// hidden and the 2D camera layer is masked off.
			m_parent.OpenDialog("friend/friend_dialog_nofriend", string.Empty);

			scrollGrid.gameObject.SetActive(false);

			CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);

		}
		else
		{
			var max = m_FriendOnlyInfo.Count;
			var objetArray = new UnityEngine.GameObject[max];

			//生成
			for( var i = 0 ; i < max ; ++i )
			{
				objetArray[i] = (UnityEngine.GameObject)UnityEngine.Object.Instantiate( m_friendObjectParts );
				// Rows are named from each entry's own index field rather than from i, so index 7
				// gives "friend_table_07" whatever the row's position.
				objetArray[i].name = "friend_table_" + m_FriendOnlyInfo[i].index.ToString("00");
				//position情報やscale情報を引き継がせる
				var objectPos = objetArray[i].transform.localPosition;
				// Local position and scale are saved and reapplied around the reparent, because
				// setting transform.parent keeps world values.
				var objectscale = objetArray[i].transform.localScale;
				objetArray[i].transform.parent = m_friendObjectParts.transform.parent;
				objetArray[i].transform.localPosition = objectPos;
				objetArray[i].transform.localScale = objectscale;
				objetArray[i].SetActive(true);
			}

			//内容
			for( var i = 0 ; i < max ; ++i )
			{
				var cardDetailButton = objetArray[i].GetComponentInChildren<MenuPageFriendCardDetailButton>();
				cardDetailButton.CardID = m_FriendOnlyInfo[i].cardID;
				// CardNo is the position in the filtered list. With states [1, 2, 1], the second
				// shown row gets CardNo 1 even though it came from FriendInfo[2].
				cardDetailButton.CardNo = i;

				// カードイメージ
				var cardImage = objetArray[i].transform.FindChild( "card_image" ).GetComponent<UITexture>();
				// CardID is padded to six digits, so 42 loads "card_s_000042". With no UITexture
				// on the row, the material is not used.
				var resourceName = "UI/material/card_s/card_s_" + cardDetailButton.CardID.ToString("000000");
				var spriteMaterial = LoadAssetBundle.Load( resourceName ) as Material;
				if( cardImage != null )
				{
					cardImage.material = spriteMaterial;
					spriteMaterial = null;
				}

				// The digit sprites take GetDigitValue of cardLevel at positions 2, 1 and 0.
				objetArray[i].transform.FindChild("card_level/num_100").GetComponent<UISprite>().spriteName = "num_s_" + Utility.GetDigitValue(m_FriendOnlyInfo[i].cardLevel, 2).ToString("D");
				objetArray[i].transform.FindChild("card_level/num_10").GetComponent<UISprite>().spriteName = "num_s_" + Utility.GetDigitValue(m_FriendOnlyInfo[i].cardLevel, 1).ToString("D");
				objetArray[i].transform.FindChild("card_level/num_1").GetComponent<UISprite>().spriteName = "num_s_" + Utility.GetDigitValue(m_FriendOnlyInfo[i].cardLevel, 0).ToString("D");
				objetArray[i].transform.FindChild("level").GetComponent<UILabel>().text = "Lv" + m_FriendOnlyInfo[i].friendLevel;
				// Appends to the template label's existing text rather than replacing it.
				objetArray[i].transform.FindChild("login_time").GetComponent<UILabel>().text += Utility.GetLoginTimeText(m_FriendOnlyInfo[i].lastTime);
                //遅延解消のためにUILabelからUISysFontLabelに差し変える
                var name = objetArray[i].transform.FindChild("user_name").GetComponent<UILabel>();
                var nameSys = name.GetComponent<UISysFontLabel>();
                if( nameSys == null )
                {
                    nameSys = name.gameObject.AddComponent<UISysFontLabel>();
                }
                nameSys.AppleFontName = string.Empty;
                // The UISysFontLabel draws the name while the original UILabel is disabled; the
                // component is added only if missing.
                nameSys.Text = m_FriendOnlyInfo[i].friendName;
                name.enabled = false;
                nameSys.color = new Color(0f, 0f, 0f, 1f);
                nameSys.FontSize = 26;
                nameSys.pivot = name.pivot;
				nameSys.IsMultiLine = false;
				nameSys.IsBold = true;
                //Offsetの調整
                var pos = nameSys.transform.localPosition;
                // Replaces the whole local position with (-125, 40, -10).
                pos.x = -125f;
                pos.y = 40f;
                pos.z = -10f;
                nameSys.transform.localPosition = pos;
                //使われない文字はクリアしておく
                name.text = string.Empty;
			}
		}
	}

	/// <summary>
	///フレンドリストからであっているやつだけを抽出する
	/// </summary>
	private void _PickupFriendList()
	{
		// A fresh list is made on every call, so re-entering never keeps stale entries. With
		// states [1, 2, 1, 4], only the entries at positions 0 and 2 are kept, in that order.
		m_FriendOnlyInfo = new System.Collections.Generic.List< InfoMenuPageFriendList >();

		for ( int i = 0; i < m_parent.FriendInfo.Count ; ++i)
		{
			if ( m_parent.FriendInfo[i].friendState == 1 )
			{
				m_FriendOnlyInfo.Add( m_parent.FriendInfo[i] );
			}
		}
	}
}
