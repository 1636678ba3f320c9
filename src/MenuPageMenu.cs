/*
 * Runs the menu dialog as a state machine stepped by Update. MenuButton starts it from NONE by
 * opening the menu prefab (TOP_IN), and once its color animation ends the page sits in TOP_LOOP
 * polling the back button and fifteen menu buttons. A selection stores the state to reach after
 * closing in m_NextState, enters TOP_OUT to close the dialog, and either asks MenuManager for the
 * target page or calls that page directly when it is already current. Info buttons with an empty
 * list go through an alert dialog (ALERT_IN, ALERT_LOOP, ALERT_OUT) instead, and the title button
 * fades the screen and music out before loading the title scene.
 */
using UnityEngine;

public class MenuPageMenu : MenuPageBase
{
	/*========================================================================*/
	public enum EMenuPageState
	{
		/// <summary>
		/// NONE is the idle state: none of the dispatch switches handle it, so it does no per-frame
		/// work. TOP_* drive the menu dialog, ALERT_* the notice shown for an empty info list, and
		/// FADE_OUT_TITLE the return to the title scene.
		/// </summary>
		eSTATE_NONE			= -1,

		eSTATE_TOP_IN		= 0,
		eSTATE_TOP_LOOP,
		eSTATE_TOP_OUT,
		
		eSTATE_ALERT_IN,
		eSTATE_ALERT_LOOP,
		eSTATE_ALERT_OUT,
		
		eSTATE_FADE_OUT_TITLE,

		eSTATE_NUM
	};
	
	/*========================================================================*/
	public enum EMenuButtonType
	{
		/// <summary>
		/// Each value is also the index into m_MenuButton and the two-digit suffix of the child
		/// named menu_btn_NN, so eTYPE_ACCOUNT (13) is read from menu_btn_13 and eTYPE_NUM (15) is
		/// the button count. Reordering values changes which prefab child triggers which action.
		/// </summary>
		eTYPE_NONE = -1,

		eTYPE_MANAGE_INFO	= 0,
		eTYPE_NEW_INFO,
		eTYPE_GET_BOX,
		eTYPE_FRIEND_INFO,
		eTYPE_RANKING,
		eTYPE_BOOK,
		eTYPE_ITEM_USE,
		eTYPE_HAVING_CARD,
		eTYPE_HELP,
		eTYPE_SUPPORT,
		eTYPE_TITLE,
		eTYPE_OPTION,
		eTYPE_CREDIT,
		eTYPE_ACCOUNT,
		eTYPE_VIP,
		eTYPE_NUM
	}
	
	/*========================================================================*/
	private	const string TOP_OBJECT_NAME		= "menu/menu_top";
	/// <summary>
	/// Prefab paths for MenuUtility.OpenDialog; the menu (TOP_OBJECT_NAME) and this alert dialog
	/// are both held in m_DialogObject, one at a time.
	/// </summary>
	private	const string DIALOG_OBJECT_NAME 	= "common/common_dialog";
	private	const string BG_NAME 				= "menu_bg";
	private	const string POPUP_PANEL_NAME 		= "Panel(POPUP)";
	
	/*========================================================================*/
	private EMenuPageState m_State;
	/// <summary>
	/// State entered once a closing animation finishes, since _UpdateStateMenuOut and
	/// _UpdateStateDialogOut both change to it; set to ALERT_IN when an info list is empty,
	/// otherwise NONE.
	/// </summary>
	private EMenuPageState m_NextState;
	/// <summary>
	/// Seconds spent in the current state, reset by _InitState and advanced at the end of each
	/// _UpdateState.
	/// </summary>
	private	float	m_Time;
	
	private CommonButton m_BackButton;
	/// <summary>
	/// One button per EMenuButtonType, filled when the menu dialog opens; sized in the constructor
	/// so indexes 0 to 14 are valid.
	/// </summary>
	private CommonButton[] m_MenuButton;
	
	private Transform m_PanelTrans;
	private Transform m_GridTrans;
	/// <summary>
	/// Collider on the scroll grid whose center is moved every frame in TOP_LOOP; m_BasicPosition
	/// keeps the center captured when the dialog opened.
	/// </summary>
	private BoxCollider m_Collider;
	
	private Vector3 m_BasicPosition;
	
	/*========================================================================*/
	public MenuPageMenu()
	{
		m_State = EMenuPageState.eSTATE_NONE;
		m_NextState = EMenuPageState.eSTATE_NONE;
		m_Time = 0.0f;
		
		m_MenuButton = new CommonButton[(int)EMenuButtonType.eTYPE_NUM];
	}
	
	~MenuPageMenu()
	{
	}
	
	public void Init()
	{
	}
		
	/// <summary>
	/// Advances the state machine one step; while idle in NONE it only increments m_Time.
	/// </summary>
	public override void Update()
	{
		_UpdateState();
	}
		
	/*************************************************************************/
	private void _ChangeState(EMenuPageState state)
	{
		// The old state's exit hook runs before m_State changes and the new state's init hook
		// after, so each hook sees the state it belongs to.
		_ExitState();
		
		m_State = state;
		
		_InitState();
	}
	
	/*************************************************************************/
	private void _InitState()
	{
		m_Time = 0.0f;
	
		switch (m_State)
		{
			case EMenuPageState.eSTATE_TOP_IN:		_InitStateMenuIn();			break;
			case EMenuPageState.eSTATE_TOP_LOOP:	_InitStateMenuLoop();		break;
			case EMenuPageState.eSTATE_TOP_OUT:		_InitStateMenuOut();		break;
			case EMenuPageState.eSTATE_ALERT_IN:	_InitStateDialogIn();		break;
			case EMenuPageState.eSTATE_ALERT_LOOP:	_InitStateDialogLoop();		break;
			case EMenuPageState.eSTATE_ALERT_OUT:	_InitStateDialogOut();		break;
			case EMenuPageState.eSTATE_FADE_OUT_TITLE:	_InitStateFadeOutTitle();	break;
		}
	}
	
	/*************************************************************************/
	private void _ExitState()
	{
		switch (m_State)
		{
			case EMenuPageState.eSTATE_TOP_IN:		_ExitStateMenuIn();		break;
			case EMenuPageState.eSTATE_TOP_LOOP:	_ExitStateMenuLoop();	break;
			case EMenuPageState.eSTATE_TOP_OUT:		_ExitStateMenuOut();	break;
			case EMenuPageState.eSTATE_ALERT_IN:	_ExitStateDialogIn();	break;
			case EMenuPageState.eSTATE_ALERT_LOOP:	_ExitStateDialogLoop();	break;
			case EMenuPageState.eSTATE_ALERT_OUT:	_ExitStateDialogOut();	break;
			case EMenuPageState.eSTATE_FADE_OUT_TITLE:	_ExitStateFadeOutTitle();	break;
		}
	}
	
	/*************************************************************************/
	private void _UpdateState()
	{
		switch (m_State)
		{
			case EMenuPageState.eSTATE_TOP_IN:		_UpdateStateMenuIn();		break;
			case EMenuPageState.eSTATE_TOP_LOOP:	_UpdateStateMenuLoop();		break;
			case EMenuPageState.eSTATE_TOP_OUT:		_UpdateStateMenuOut();		break;
			case EMenuPageState.eSTATE_ALERT_IN:	_UpdateStateDialogIn();		break;
			case EMenuPageState.eSTATE_ALERT_LOOP:	_UpdateStateDialogLoop();	break;
			case EMenuPageState.eSTATE_ALERT_OUT:	_UpdateStateDialogOut();	break;
			case EMenuPageState.eSTATE_FADE_OUT_TITLE:	_UpdateStateFadeOutTitle();	break;
		}
		
		// Runs after any change made by the handler above, so a switch on a 0.016 s frame leaves
		// the new state's m_Time at 0.016 rather than 0.
		m_Time += Time.deltaTime;
	}

	/*************************************************************************/
	private void _InitStateMenuIn()
	{
		// The menu prefab goes into m_DialogObject, the same field the out and alert states read
		// later.
		m_DialogObject = MenuUtility.OpenDialog(TOP_OBJECT_NAME, string.Empty, string.Empty, string.Empty);
		
		m_BackButton = m_DialogObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
		for (int i = 0; i < (int)EMenuButtonType.eTYPE_NUM; i++)
		{
			// Index i becomes a two-digit suffix, so i = 3 looks up
			// scroll_panel/scroll_grid/menu_btn_03 for eTYPE_FRIEND_INFO.
			m_MenuButton[i] = m_DialogObject.transform.FindChild("scroll_panel/scroll_grid/menu_btn_" + i.ToString("00")).GetComponent<CommonButton>();
		}
		
		m_PanelTrans = m_DialogObject.transform.FindChild("scroll_panel");
		m_GridTrans = m_PanelTrans.transform.FindChild("scroll_grid");
		m_Collider = m_GridTrans.GetComponent<BoxCollider>();
		// Baseline for the collider adjustment in _UpdateStateMenuLoop.
		m_BasicPosition = m_Collider.center;
		
		// Starts the dialog's fade-in; _UpdateStateMenuIn polls the matching check with true until
		// it reports finished.
		MenuUtility.PlayColorObneren(m_DialogObject, true);
	}
	
	/*************************************************************************/
	private void _ExitStateMenuIn()
	{
	}
	
	/*************************************************************************/
	private void _UpdateStateMenuIn()
	{
		// Buttons are only polled in TOP_LOOP, which begins once this fade-in reports done.
		if (MenuUtility.IsPlayColorObneren(m_DialogObject, true) == false)
		{
			this._ChangeState(EMenuPageState.eSTATE_TOP_LOOP);
		}
	}
	
	/*************************************************************************/
	private void _InitStateMenuLoop()
	{
	}
	
	/*************************************************************************/
	private void _ExitStateMenuLoop()
	{
	}
	
	/*************************************************************************/
	private void _UpdateStateMenuLoop()
	{
		_UpdateButtonState();
		
		// Division binds before subtraction: the panel's scroll offset is converted into
		// grid-local units and subtracted from the baseline. With baseline y 0, panel y 120 and
		// grid scale 2, the collider center moves to y -60, opposite to the panel movement.
		float buffer = m_BasicPosition.y - m_PanelTrans.localPosition.y / m_GridTrans.localScale.y;
		m_Collider.center = new Vector3(m_BasicPosition.x, buffer, m_BasicPosition.z);
	}
	
	/*************************************************************************/
	private void _InitStateMenuOut()
	{
		// Starts closing the menu; _UpdateStateMenuOut waits for the closing animation (the false
		// variant of the check) before going to m_NextState.
		MenuUtility.CloseDialog(m_DialogObject, string.Empty);
	}
	
	/*************************************************************************/
	private void _ExitStateMenuOut()
	{
	}
	
	/*************************************************************************/
	private void _UpdateStateMenuOut()
	{
		if (MenuUtility.IsPlayColorObneren(m_DialogObject, false) == false)
		{
			// Goes to NONE, where MenuButton can reopen the menu, or to ALERT_IN to show the
			// empty-list notice.
			this._ChangeState(m_NextState);
		}
	}

	/*************************************************************************/
	private void _InitStateDialogIn()
	{
		// Reuses m_DialogObject for the common dialog, whose body text is looked up by text ID;
		// TOP_OUT has already closed the menu dialog before this runs.
		m_DialogObject = MenuUtility.OpenDialog(DIALOG_OBJECT_NAME, string.Empty, TextData.GetTextByID(420193), string.Empty);
	}
	
	/*************************************************************************/
	private void _ExitStateDialogIn()
	{
	}
	
	/*************************************************************************/
	private void _UpdateStateDialogIn()
	{
		// Unlike the menu, the alert's opening and closing are tracked through its Animation
		// component.
		if (m_DialogObject.animation.isPlaying == false)
		{
			this._ChangeState(EMenuPageState.eSTATE_ALERT_LOOP);
		}
	}
	
	/*************************************************************************/
	private void _InitStateDialogLoop()
	{
	}
	
	/*************************************************************************/
	private void _ExitStateDialogLoop()
	{
	}
	
	/*************************************************************************/
	private void _UpdateStateDialogLoop()
	{
		// The OK button is looked up by child name every frame rather than cached.
		CommonButton okButton = m_DialogObject.transform.FindChild("ok_btn").GetComponent<CommonButton>();
		if (okButton.isTap == true)
		{
			okButton.ResetTap();
			
			SoundCommon.PlaySound("sound_sys_decide", false);
			
			// Clearing m_NextState makes ALERT_OUT end in NONE, so the menu is idle again after
			// the notice.
			m_NextState = EMenuPageState.eSTATE_NONE;
			this._ChangeState(EMenuPageState.eSTATE_ALERT_OUT);
		}
	}
	
	/*************************************************************************/
	private void _InitStateDialogOut()
	{
		MenuUtility.CloseDialog(m_DialogObject, string.Empty);
	}
	
	/*************************************************************************/
	private void _ExitStateDialogOut()
	{
	}
	
	/*************************************************************************/
	private void _UpdateStateDialogOut()
	{
		if (m_DialogObject.animation.isPlaying == false)
		{
			this._ChangeState(m_NextState);
		}
	}

	/*************************************************************************/
	private void _InitStateFadeOutTitle()
	{
		// The screen fade and the BGM fade both last 0.5 seconds, and the BGM fades from its
		// current volume down to 0.
		Fade.FadeOut(0.5f);
		
		GameObject soundObject = GameObject.Find("sound_bgm_menu");
		SoundBase soundBase = soundObject.GetComponent<SoundBase>();
		soundBase.fadeOutStartVolume = soundBase.audio.volume;
		soundBase.fadeOutEndVolume = 0.0f;
		soundBase.fadeOutTime = 0.5f;
		soundBase.FadeOutStart(false);
	}
	
	/*************************************************************************/
	private void _ExitStateFadeOutTitle()
	{
	}
	
	/*************************************************************************/
	private void _UpdateStateFadeOutTitle()
	{
		// Once the screen fade is done, removes the menu BGM object if still present, starts the
		// title scene load, clears the quest-quit flag both in prefs and in DataManager, and
		// returns to idle.
		if (Fade.IsFadeOutFinish() == true)
		{
			GameObject soundObject = GameObject.Find("sound_bgm_menu");
			if (soundObject != null)
			{
				UnityEngine.Object.Destroy(soundObject);
			}
		
			GameLoader.LoadAsync("title");
			
			McPrefs.SetInt("PlayerQuestQuit", 0);
            DataManager.Instance().isQuestQuit = false;

			this._ChangeState(EMenuPageState.eSTATE_NONE);
		}
	}

	/*************************************************************************/
	public void MenuButton()
	{
		// Public entry that opens the menu. It is ignored unless the page is idle, a MenuManager
		// instance exists and that manager is not mid page change, so further taps while the menu
		// is open do not restart it.
		if (m_State == EMenuPageState.eSTATE_NONE && MenuManager.Instance() && MenuManager.Instance().changeNow == false)
		{	
			SoundCommon.PlaySound("sound_sys_decide", false);
		
			this._ChangeState(EMenuPageState.eSTATE_TOP_IN);
		}
	}
	
	/*************************************************************************/
	private void _UpdateButtonState()
	{
		// The device back key only counts when dialogObject is null. This branch leaves
		// m_NextState as it was; every path back into TOP_LOOP has already set it to NONE, so
		// closing returns to idle.
		if (m_BackButton.isTap == true || (Utility.PushBackButton() && dialogObject == null))
		{
			m_BackButton.ResetTap();
			
			SoundCommon.PlaySound("sound_sys_cancel", false);
		
			this._ChangeState(EMenuPageState.eSTATE_TOP_OUT);
		}
		
		// Every tapped button is reset and handled; the loop does not stop after the first one.
		for (int i = 0; i < (int)EMenuButtonType.eTYPE_NUM; i++)
		{
			if (m_MenuButton[i].isTap == true)
			{
				m_MenuButton[i].ResetTap();
				
				SoundCommon.PlaySound("sound_sys_decide", false);
				
				switch ((EMenuButtonType)i)
				{
					// Info buttons check their list first. With entries, they close the menu and
					// open that list, calling infoPage directly when the info page is already
					// current and otherwise requesting it with the list state as its initial page
					// state; with none, they close the menu and then show the alert through
					// m_NextState.
					case EMenuButtonType.eTYPE_MANAGE_INFO:
					{
						InfoData[] manageData = DataManager.Instance().infoDataManager.manageInfoData;
						int infoNum = DataManager.Instance().infoDataManager.GetInfoNum(manageData);
						
						if (infoNum > 0)
						{
							m_NextState = EMenuPageState.eSTATE_NONE;
							// For every page-opening button the menu is closed before the page
							// request is made.
							this._ChangeState(EMenuPageState.eSTATE_TOP_OUT);
							
							if (MenuManager.Instance().state == MenuManager.EMenuState.eSTATE_INFO)
							{
								MenuManager.Instance().infoPage.GoManageInfoList();
							}
							else
							{
								MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_INFO, (int)MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_LIST_IN);	
							}
						}
						else
						{
							m_NextState = EMenuPageState.eSTATE_ALERT_IN;
							this._ChangeState(EMenuPageState.eSTATE_TOP_OUT);
						}
					}
					break;
				
					case EMenuButtonType.eTYPE_NEW_INFO:
					{
						InfoData[] newData = DataManager.Instance().infoDataManager.newInfoData;
						int infoNum = DataManager.Instance().infoDataManager.GetInfoNum(newData);
						
						if (infoNum > 0)
						{
							m_NextState = EMenuPageState.eSTATE_NONE;
							this._ChangeState(EMenuPageState.eSTATE_TOP_OUT);
							
							if (MenuManager.Instance().state == MenuManager.EMenuState.eSTATE_INFO)
							{
								MenuManager.Instance().infoPage.GoNewInfoList();
							}
							else
							{
								MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_INFO, (int)MenuPageInfo.EInfoPageState.eSTATE_NEW_INFO_LIST_IN);	
							}
						}
						else
						{
							m_NextState = EMenuPageState.eSTATE_ALERT_IN;
							this._ChangeState(EMenuPageState.eSTATE_TOP_OUT);
						}
					}
					break;
				
					// GET_BOX and ITEM_USE both target the item page and differ only in the item
					// sub-state requested or jumped to.
					case EMenuButtonType.eTYPE_GET_BOX:
					{
						m_NextState = EMenuPageState.eSTATE_NONE;
						this._ChangeState(EMenuPageState.eSTATE_TOP_OUT);
						
						if (MenuManager.Instance().state == MenuManager.EMenuState.eSTATE_ITEM)
						{
							MenuManager.Instance().itemPage.GoItemReceive();
						}
						else
						{
							MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_ITEM, (int)MenuPageItem.EMenuItemState.eSTATE_ITEM_RECEIVE_IN);
						}
					}
					break;
				
					case EMenuButtonType.eTYPE_FRIEND_INFO:
					{
						InfoData[] friendData = DataManager.Instance().infoDataManager.friendInfoData;
						int infoNum = DataManager.Instance().infoDataManager.GetInfoNum(friendData);
						
						if (infoNum > 0)
						{
							m_NextState = EMenuPageState.eSTATE_NONE;
							this._ChangeState(EMenuPageState.eSTATE_TOP_OUT);
							
							if (MenuManager.Instance().state == MenuManager.EMenuState.eSTATE_INFO)
							{
								MenuManager.Instance().infoPage.GoFriendInfoList();
							}
							else
							{
								MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_INFO, (int)MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_LIST_IN);	
							}
						}
						else
						{
							m_NextState = EMenuPageState.eSTATE_ALERT_IN;
							this._ChangeState(EMenuPageState.eSTATE_TOP_OUT);
						}
					}
					break;
				
					case EMenuButtonType.eTYPE_RANKING:
					{
						m_NextState = EMenuPageState.eSTATE_NONE;
						this._ChangeState(EMenuPageState.eSTATE_TOP_OUT);
						
						if (MenuManager.Instance().state == MenuManager.EMenuState.eSTATE_RANKING)
						{
							MenuManager.Instance().rankingPage.GoRankingTop();
						}
						else
						{
							MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_RANKING, (int)MenuPageRanking.ERankingPageState.eSTATE_RANKING_IN);
						}
					}
					break;
				
					case EMenuButtonType.eTYPE_BOOK:
					{
						m_NextState = EMenuPageState.eSTATE_NONE;
						this._ChangeState(EMenuPageState.eSTATE_TOP_OUT);
						
						if (MenuManager.Instance().state == MenuManager.EMenuState.eSTATE_BOOK)
						{
							MenuManager.Instance().bookPage.GoBookTop();
						}
						else
						{
							MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_BOOK, (int)MenuPageBook.EBookPageState.eSTATE_LIST_IN);
						}
					}
					break;
				
					case EMenuButtonType.eTYPE_ITEM_USE:
					{
						m_NextState = EMenuPageState.eSTATE_NONE;
						this._ChangeState(EMenuPageState.eSTATE_TOP_OUT);
						
						if (MenuManager.Instance().state == MenuManager.EMenuState.eSTATE_ITEM)
						{
							MenuManager.Instance().itemPage.GoItemUse();
						}
						else
						{
							MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_ITEM, (int)MenuPageItem.EMenuItemState.eSTATE_ITEM_USE_IN);
						}
					}
					break;
				
					case EMenuButtonType.eTYPE_HAVING_CARD:
					{
						m_NextState = EMenuPageState.eSTATE_NONE;
						this._ChangeState(EMenuPageState.eSTATE_TOP_OUT);
						
						// The HAVING_CARD, HELP, SUPPORT, OPTION, CREDIT and ACCOUNT cases test
						// with != but follow the same split: request the page when it is not
						// current, otherwise jump within the page already shown.
						if (MenuManager.Instance().state != MenuManager.EMenuState.eSTATE_DECK_HAVING)
						{
							MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_DECK_HAVING, (int)MenuPageDeckHaving.EDeckHavingPageState.eSTATE_CARD_LIST_IN);	
						}
						else
						{
							MenuManager.Instance().deckHavingPage.GoHavingTop();
						}
					}
					break;
				
					case EMenuButtonType.eTYPE_HELP:
					{
						m_NextState = EMenuPageState.eSTATE_NONE;
						this._ChangeState(EMenuPageState.eSTATE_TOP_OUT);
						
						if (MenuManager.Instance().state != MenuManager.EMenuState.eSTATE_HELP)
						{
							MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_HELP, (int)MenuPageHelp.EHelpPageState.eSTATE_HELP_TOP_IN);	
						}
						else
						{
							MenuManager.Instance().helpPage.GoHelpTop();
						}
					}
					break;
				
					case EMenuButtonType.eTYPE_SUPPORT:
					{
						m_NextState = EMenuPageState.eSTATE_NONE;
						this._ChangeState(EMenuPageState.eSTATE_TOP_OUT);
						
						if (MenuManager.Instance().state != MenuManager.EMenuState.eSTATE_SUPPORT)
						{
							MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_SUPPORT, (int)MenuPageSupport.ESupportPageState.eSTATE_SUPPORT_TOP_IN);	
						}
						else
						{
							MenuManager.Instance().supportPage.GoSupportTop();
						}
					}
					break;
				
					case EMenuButtonType.eTYPE_TITLE:
					{
						m_NextState = EMenuPageState.eSTATE_NONE;
						// Goes straight to FADE_OUT_TITLE without the TOP_OUT close step.
						this._ChangeState(EMenuPageState.eSTATE_FADE_OUT_TITLE);
					}
					break;
							
					case EMenuButtonType.eTYPE_OPTION:
					{
						m_NextState = EMenuPageState.eSTATE_NONE;
						this._ChangeState(EMenuPageState.eSTATE_TOP_OUT);
						
						if (MenuManager.Instance().state != MenuManager.EMenuState.eSTATE_OPTION)
						{
							MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_OPTION, (int)MenuPageOption.EOptionPageState.eSTATE_OPTION_IN);	
						}
						else
						{
							MenuManager.Instance().optionPage.GoOptionTop();
						}
					}
					break;
				
					case EMenuButtonType.eTYPE_CREDIT:
					{
						m_NextState = EMenuPageState.eSTATE_NONE;
						this._ChangeState(EMenuPageState.eSTATE_TOP_OUT);
						
						if (MenuManager.Instance().state != MenuManager.EMenuState.eSTATE_CREDIT)
						{
							MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_CREDIT, (int)MenuPageCredit.ECreditPageState.eSTATE_CREDIT_IN);	
						}
						else
						{
							MenuManager.Instance().creditPage.GoCreditTop();
						}
					}
					break;
					
					case EMenuButtonType.eTYPE_VIP:
					{
						m_NextState = EMenuPageState.eSTATE_NONE;
						this._ChangeState(EMenuPageState.eSTATE_TOP_OUT);
						
						// VIP opens no page here; it closes the menu and asks AppNetworkManager
						// for VIP data.
						AppNetworkManager.Instance().RequestXmlVIPData(true);
					}
					break;
					
					case EMenuButtonType.eTYPE_ACCOUNT:
					{
						m_NextState = EMenuPageState.eSTATE_NONE;
						this._ChangeState(EMenuPageState.eSTATE_TOP_OUT);
						
						if (MenuManager.Instance().state != MenuManager.EMenuState.eSTATE_FRIEND)
						{
							MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_FRIEND, (int)MenuPageFriend.EFriendPageState.eSTATE_ACCOUNT_IN);	
						}
						else
						{
							// If the friend page is already showing the account view, nothing
							// happens beyond closing the menu.
							if (MenuManager.Instance().friendPage.State != MenuPageFriend.EFriendPageState.eSTATE_ACCOUNT_LOOP)
							{
								MenuManager.Instance().friendPage.GoAccount();
							}
						}
					}
					break;
					
					default:
					break;
				}
			}
		}
	}
}
