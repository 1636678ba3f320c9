/*
 * Builds and runs the friend management list. On entry it finds or loads the page, turns the
 * scroll grid's first row into a hidden template, and clones one row per entry of the parent's
 * FriendInfo. Each row is filled with card, level, login time, name and a status button. Building
 * the list raises repositionNow, which the loop state uses to ask the grid's UIGrid to lay the
 * rows out a frame later, alongside back and cancel handling. ChangeButton and ClearFriendList
 * address rows by their "friend_table_NN" names, so they depend on the naming MakeFriendList
 * applies. Out plays menu_out, then moves to NextState; exiting destroys the page.
 */
using System;
using UnityEngine;
public class MenuPageFriendSubAdmin : MenuPageFriendSub
{
	private MenuPageFriend m_parent;
	private float	m_Time;
	/// <summary>
	/// Hidden template row cloned once per friend; taken from the page on each entry to the in
	/// state.
	/// </summary>
	private GameObject friendObjectParts = null;
	
	/// <summary>
	/// Raised after rows are built; the loop clears it once the grid's own repositionNow is found
	/// already set.
	/// </summary>
	private bool repositionNow = false;

	private const string ADMIN_OBJECT_NAME = "friend/friend_admin";

	private bool m_route;

	private const int FOOTER_FRIEND_ADMIN = 112020;

	public MenuPageFriendSubAdmin( MenuPageFriend parent )
	{
		m_parent = parent;
		m_Time = 0.0f;

		repositionNow = false;
	}

	public override void InitStateSub()
	{
		m_Time = 0.0f;

		switch( m_parent.State )
		{
		case MenuPageFriend.EFriendPageState.eSTATE_ADMIN_IN:
			this._InitStateAdminIn();
			break;
		case MenuPageFriend.EFriendPageState.eSTATE_ADMIN_LOOP:
			this._InitStateAdminLoop();
			break;
		case MenuPageFriend.EFriendPageState.eSTATE_ADMIN_OUT:
			this._InitStateAdminOut();
			break;

		default :
			break;
		}
	}

	public override void ExitStateSub()
	{
		switch( m_parent.State )
		{
		case MenuPageFriend.EFriendPageState.eSTATE_ADMIN_IN:
			this._ExitStateAdminIn();
			break;
		case MenuPageFriend.EFriendPageState.eSTATE_ADMIN_LOOP:
			this._ExitStateAdminLoop();
			break;
		case MenuPageFriend.EFriendPageState.eSTATE_ADMIN_OUT:
			this._ExitStateAdminOut();
			break;

		default :
			break;
		}
	}
	
	public override void UpdateSub()
	{
		switch( m_parent.State )
		{
		case MenuPageFriend.EFriendPageState.eSTATE_ADMIN_IN:
			this._UpdateStateAdminIn();
			break;
		case MenuPageFriend.EFriendPageState.eSTATE_ADMIN_LOOP:
			this._UpdateStateAdminLoop();
			break;
		case MenuPageFriend.EFriendPageState.eSTATE_ADMIN_OUT:
			this._UpdateStateAdminOut();
			break;
		}

		m_Time += Time.deltaTime;
	}
	
	/**	入り.	*/
	private void _InitStateAdminIn()
	{
		if( m_parent.PageObject == null )
		{
            m_parent.PageObject = GameObject.Find(ADMIN_OBJECT_NAME);
			if( m_parent.PageObject == null )
			{
				m_parent.PageObject = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/menu/friend/friend_admin", MenuManager.Instance().uiPanel, ADMIN_OBJECT_NAME );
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

		this.friendObjectParts = scrollGrid.FindChild("friend_table_00").gameObject;
		// Renaming the template frees "friend_table_00" for the first clone. Name lookups in
		// ChangeButton and ClearFriendList then find a row rather than the hidden template.
		this.friendObjectParts.name = "friend_table_00_base";
		this.friendObjectParts.SetActive(false);

		// The list is built before menu_in is played, so the rows already exist when the page
		// animation starts.
		this.MakeFriendList();

		MenuUtility.SetFooterText(FOOTER_FRIEND_ADMIN);
		m_parent.PageObject.animation.Play( "menu_in" );

		m_parent.SetReturnState();
	}

	private void _ExitStateAdminIn()
	{
	}

	private void _UpdateStateAdminIn()
	{
		// A missing page skips straight to the parent's NextState instead of waiting for menu_in.
		if( m_parent.PageObject == null )
		{
			m_parent._ChangeState( m_parent.NextState );
		}
		else if( !m_parent.PageObject.animation.isPlaying )
		{
			m_parent._ChangeState( MenuPageFriend.EFriendPageState.eSTATE_ADMIN_LOOP );
		}
	}

	private void _InitStateAdminLoop()
	{
		//カメラマスクを解除する.
		CameraMask.Instance().CameraMaskAllOn();
	}

	private void _ExitStateAdminLoop()
	{

	}

	/// <summary>
	///入力処理.
	/// </summary>
	private void _UpdateStateAdminLoop()
	{
		//reposition処理(１フレーム遅れさせる)
		if (repositionNow)
		{
			// On the first loop frame after MakeFriendList, the grid flag is false, so it is set.
			// A later frame that finds it still true clears the local flag. If the grid flag has
			// gone false again, it is simply set again.
			var scrollGrid = m_parent.PageObject.transform.FindChild("scroll_panel/scroll_grid");
		
			var scrollGridUIGrid = scrollGrid.GetComponent<UIGrid>();
			if ( scrollGridUIGrid.repositionNow == false )
			{
				scrollGridUIGrid.repositionNow = true;
			}
			else
			{
				repositionNow = false;
			}
		}

		//Backキー if includes Sence change.
		CommonButton backButton = m_parent.pageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
		// The hardware back key counts only while no dialog is open, so it does not leave the page
		// from under a dialog such as the no-friend one.
		if (backButton.isTap || (Utility.PushBackButton() && m_parent.dialogObject == null))
		{
			m_route = false;
			backButton.ResetTap();
			m_parent.GoTop(m_route);
			return;
		}
		CommonButton cancleButton = m_parent.pageObject.transform.FindChild("cancel_btn").GetComponent<CommonButton>();
		// Cancel plays the decide sound and hands over to the parent's GoCancel; returning ends
		// this frame's input handling.
		if (cancleButton.isTap)
		{
			cancleButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);
			m_parent.GoCancel();
			return;
		}

	}
	/**	出．	*/
	private void _InitStateAdminOut()
	{
		m_parent.PageObject.animation.Play( "menu_out" );
	}
	
	private void _ExitStateAdminOut()
	{
		UnityEngine.Object.Destroy( m_parent.PageObject );
		m_parent.PageObject = null;
	}
	
	private void _UpdateStateAdminOut()
	{
		// Both branches lead to NextState; the null check only avoids reading animation from a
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

	/// <summary>
	///指定ボタンの有効・無効を切り替える
	/// </summary>
	public void ChangeButton(int index,string strfrom,string strto)
	{
		// The index is padded to two digits, so 3 addresses "friend_table_03", and 100 or more
		// gives three digits, as MakeFriendList does. strfrom is hidden before strto is shown, and
		// both must be children of that row.
		var scrollGrid = m_parent.PageObject.transform.FindChild("scroll_panel/scroll_grid");

		var friend = scrollGrid.FindChild("friend_table_" + index.ToString("00"));
		
		friend.FindChild(strfrom).gameObject.SetActive(false);
		friend.FindChild(strto).gameObject.SetActive(true);
	}

	/// <summary>
	///フレンドリストのクリア
	/// </summary>
	public void ClearFriendList()
	{
		// Rows are removed by counting up to the current FriendInfo.Count, so this must run while
		// that count still matches the rows built. Unity's Destroy takes effect at the end of the
		// frame.
		var scrollGrid = m_parent.PageObject.transform.FindChild("scroll_panel/scroll_grid");

		for (var i = 0;i < m_parent.FriendInfo.Count;++i)
		{
			UnityEngine.Object.Destroy(scrollGrid.FindChild("friend_table_" + i.ToString("00")).gameObject);
		}
	}

	/// <summary>
	///フレンドリストの作成
	/// </summary>
	public void MakeFriendList()
	{
		var scrollGrid = m_parent.PageObject.transform.FindChild("scroll_panel/scroll_grid");

		// リストが無い時は何も処理しない
		if (m_parent.FriendInfo == null || m_parent.FriendInfo.Count == 0)
		{
			// With a null or empty list, no rows are made and repositionNow stays false. The
			// no-friend dialog opens, the grid is hidden and the 2D camera layer is masked off.
			m_parent.OpenDialog("friend/friend_dialog_nofriend", string.Empty);
			
			scrollGrid.gameObject.SetActive(false);
			
			CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);

		}
		else
		{
			var max = m_parent.FriendInfo.Count;
			// Rows are made in one pass and filled in a second; row i always pairs with
			// FriendInfo[i].
			var objetArray = new UnityEngine.GameObject[max];
			//生成
			for( var i = 0 ; i < max ; ++i )
			{
				objetArray[i] = (UnityEngine.GameObject)UnityEngine.Object.Instantiate( friendObjectParts );
				objetArray[i].SetActive(true);
				objetArray[i].name = "friend_table_" + i.ToString("00");
				//position情報やscale情報を引き継がせる
				var objectPos = objetArray[i].transform.localPosition;
				// Local position and scale are read before reparenting and written back after,
				// since assigning transform.parent keeps world values and would otherwise shift
				// the clone.
				var objectscale = objetArray[i].transform.localScale;
				objetArray[i].transform.parent = friendObjectParts.transform.parent;
				objetArray[i].transform.localPosition = objectPos;
				objetArray[i].transform.localScale = objectscale;
				objetArray[i].SetActive(true);
			}

			//内容
			for( var i = 0 ; i < max ; ++i )
			{
				var cardDetailButton = objetArray[i].GetComponentInChildren<MenuPageFriendCardDetailButton>();
				cardDetailButton.CardID = m_parent.FriendInfo[i].cardID;
				// CardNo is the row's position in FriendInfo.
				cardDetailButton.CardNo = i;

				objetArray[i].transform.FindChild("btn_apply").gameObject.SetActive(false);
				objetArray[i].transform.FindChild("btn_approval_pending").gameObject.SetActive(false);
				objetArray[i].transform.FindChild("btn_greeting").gameObject.SetActive(false);
				objetArray[i].transform.FindChild("btn_disable_greeting").gameObject.SetActive(false);

				// Each row starts with all four status buttons hidden and shows at most one. State
				// 2 shows btn_apply, 4 shows btn_approval_pending, and 1 shows btn_greeting or
				// btn_disable_greeting according to isAbleGreeting. Any other state logs an error
				// and leaves all four hidden.
				if (  m_parent.FriendInfo[i].friendState == 2 )
				{
					objetArray[i].transform.FindChild("btn_apply").gameObject.SetActive(true);
				}
				else if (m_parent.FriendInfo[i].friendState == 4 )
				{
					objetArray[i].transform.FindChild("btn_approval_pending").gameObject.SetActive(true);
				}
				else if ( m_parent.FriendInfo[i].friendState == 1 )
				{
					if ( m_parent.FriendInfo[i].isAbleGreeting )
					{
						objetArray[i].transform.FindChild("btn_greeting").gameObject.SetActive(true);
					}
					else
					{
						objetArray[i].transform.FindChild("btn_disable_greeting").gameObject.SetActive(true);
					}
				}
				else
				{
					Debug.LogError("Who is it?" + m_parent.FriendInfo[i].friendName + ":" + m_parent.FriendInfo[i].friendID + ":friendstatus=" + m_parent.FriendInfo[i].friendState);
				}

				// カードイメージ
				var cardImage = objetArray[i].transform.FindChild( "card_image" ).GetComponent<UITexture>();
				// CardID is zero-padded to six digits, so card 1234 loads "card_s_001234". If the
				// row has no UITexture, the loaded material goes unused.
				var resourceName = "UI/material/card_s/card_s_" + cardDetailButton.CardID.ToString("000000");
				var spriteMaterial = LoadAssetBundle.Load( resourceName ) as Material;
				if( cardImage != null )
				{
					cardImage.material = spriteMaterial;
					spriteMaterial = null;
				}

				// The sprites num_100, num_10 and num_1 take Utility.GetDigitValue of cardLevel at
				// positions 2, 1 and 0.
				objetArray[i].transform.FindChild("card_level/num_100").GetComponent<UISprite>().spriteName = "num_s_" + Utility.GetDigitValue(m_parent.FriendInfo[i].cardLevel, 2).ToString("D");
				objetArray[i].transform.FindChild("card_level/num_10").GetComponent<UISprite>().spriteName = "num_s_" + Utility.GetDigitValue(m_parent.FriendInfo[i].cardLevel, 1).ToString("D");
				objetArray[i].transform.FindChild("card_level/num_1").GetComponent<UISprite>().spriteName = "num_s_" + Utility.GetDigitValue(m_parent.FriendInfo[i].cardLevel, 0).ToString("D");
				objetArray[i].transform.FindChild("level").GetComponent<UILabel>().text = "Lv" + m_parent.FriendInfo[i].friendLevel;
				// += appends to whatever text the template label already carries.
				objetArray[i].transform.FindChild("login_time").GetComponent<UILabel>().text += Utility.GetLoginTimeText(m_parent.FriendInfo[i].lastTime);
                //遅延解消のためにUILabelからUISysFontLabelに差し変える
                var name = objetArray[i].transform.FindChild("user_name").GetComponent<UILabel>();
                var nameSys = name.GetComponent<UISysFontLabel>();
                if( nameSys == null )
                {
                    nameSys = name.gameObject.AddComponent<UISysFontLabel>();
                }
                nameSys.AppleFontName = string.Empty;
                // The name goes to the UISysFontLabel and the UILabel is disabled. The component
                // is added only when the clone lacks one.
                nameSys.Text = m_parent.FriendInfo[i].friendName;
                name.enabled = false;
                nameSys.color = new Color(0f, 0f, 0f, 1f);
                nameSys.FontSize = 26;
                nameSys.pivot = name.pivot;
				nameSys.IsMultiLine = false;
				nameSys.IsBold = true;
                //Offsetの調整
                var pos = nameSys.transform.localPosition;
                // All three coordinates are replaced, placing the name at (-125, 40, -10) within
                // its parent.
                pos.x = -125f;
                pos.y = 40f;
                pos.z = -10f;
                nameSys.transform.localPosition = pos;
			}
			// Set only when rows were built, so the loop repositions the grid only then.
			repositionNow = true;
		}
	}
}
