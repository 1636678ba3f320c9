/*
 * Shows the announcement screens: a list of new, managed or friend notices, a detail view for a
 * managed notice in one of five layouts, and a card detail for a friend notice. Update runs the
 * current state's update handler each frame, and _ChangeState runs the old state's exit handler,
 * sets the state, then runs the new state's init handler. Each view passes through IN (open, then
 * fade or animate in), LOOP (poll buttons) and OUT (fade out); the OUT exit deletes the page
 * object and the OUT update moves to m_NextState, so m_NextState is set before an OUT state is
 * entered. m_InfoIndex ties a tapped row to the detail shown, and the CHANGE_PAGE relay lets
 * paging reopen a fresh detail dialog. The static table helpers fill the dialog just opened by
 * scene path, and they share banner state and a static web view with the instance.
 */
using System;
using UnityEngine;

public class MenuPageInfo : MenuPageBase
{
	/// <summary>
	/// Values are read by position: each view declares IN, LOOP and OUT consecutively, so adding 1
	/// to a LOOP value gives its OUT value. PlayIn receives these values as plain ints, and 16 is
	/// eSTATE_CHANGE_PAGE.
	/// </summary>
	public enum EInfoPageState
	{
		eSTATE_NONE = -1,
		eSTATE_NEW_INFO_LIST_IN,
		eSTATE_NEW_INFO_LIST_LOOP,
		eSTATE_NEW_INFO_LIST_OUT,
		eSTATE_MANAGE_INFO_LIST_IN,
		eSTATE_MANAGE_INFO_LIST_LOOP,
		eSTATE_MANAGE_INFO_LIST_OUT,
		eSTATE_MANAGE_INFO_DETAIL_IN,
		eSTATE_MANAGE_INFO_DETAIL_LOOP,
		eSTATE_MANAGE_INFO_DETAIL_OUT,
		eSTATE_FRIEND_INFO_LIST_IN,
		eSTATE_FRIEND_INFO_LIST_LOOP,
		eSTATE_FRIEND_INFO_LIST_OUT,
		eSTATE_FRIEND_INFO_DETAIL_IN,
		eSTATE_FRIEND_INFO_DETAIL_LOOP,
		eSTATE_FRIEND_INFO_DETAIL_OUT,
		eSTATE_BACK_MYPAGE,
		eSTATE_CHANGE_PAGE,
		eSTATE_NUM
	}

	/// <summary>
	/// Selects which array is bound, how list rows are laid out, and what a row tap does in
	/// _UpdateButtonState.
	/// </summary>
	public enum EInfoType
	{
		eTYPE_NONE = -1,
		eTYPE_NEW,
		eTYPE_MANAGE,
		eTYPE_FRIEND,
		eTYPE_NUM
	}

	private const string LIST_OBJECT_NAME = "mypage/mypage_info_list";

	/// <summary>
	/// Paths of the managed detail dialogs, one per managed data type; _LoadManageInfoDetail opens
	/// these same paths.
	/// </summary>
	public const string DETAIL_OBJECT_TEXT = "announcement/announcement_text";

	public const string DETAIL_OBJECT_CARD = "announcement/announcement_card";

	public const string DETAIL_OBJECT_BANNER = "announcement/announcement_banner";

	public const string DETAIL_OBJECT_ILLUST = "announcement/announcement_illust";

	public const string DETAIL_OBJECT_WEB = "announcement/announcement_web";

	private const string CARD_DETAIL_OBJECT = "common/card_detail";

	private const string BG_NAME = "menu_bg";

	private const string IN_ANIM_NAME = "menu_in";

	private const string OUT_ANIM_NAME = "menu_out";

	/// <summary>
	/// Text IDs looked up through TextData for the title of each list dialog.
	/// </summary>
	private const int NEW_INFO_TITLE = 110045;

	private const int MANAGE_INFO_TITLE = 110021;

	private const int FRIEND_INFO_TITLE = 110023;

	private const int MANAGE_INFO_MAX = 30;

	private const int FRIEND_INFO_MAX = 50;

	/// <summary>
	/// Text tables are sized for this many lines; only lines beyond it stretch the table in the
	/// table helpers.
	/// </summary>
	private const int LINE_LOWER_LIMIT = 6;

	/// <summary>
	/// Written into the y scale of the middle table segment when the table is stretched.
	/// </summary>
	private const int TABLE_WIDTH = 564;

	/// <summary>
	/// Offset of the link button below the moved table bottom.
	/// </summary>
	private const int LINK_BUTTON_POS = -100;

	private const int BANNER_TABLE_POS = -150;

	private const int BUTTON_TABLE_POS = -150;

	/// <summary>
	/// Height per text line and gap per row in the new-info layout; a 3-line row is 30*3+15 = 105
	/// high.
	/// </summary>
	private const int LINE_HEIGHT = 30;

	private const int LIST_DISTANCE = 15;

	private const int LINE_DISTANCE = 5;

	/// <summary>
	/// Gap left below each friend row's message when _UpdateSysFontPos restacks the rows.
	/// </summary>
	private const int FRIEND_LINE_DIS = 50;

	private MenuPageInfo.EInfoPageState m_State;

	/// <summary>
	/// Target of an OUT state once its fade or animation ends; eSTATE_NONE runs no init, so the
	/// page stays idle with its object deleted.
	/// </summary>
	private MenuPageInfo.EInfoPageState m_NextState;

	/// <summary>
	/// Seconds spent in the current state; _InitState resets it and _UpdateState advances it.
	/// </summary>
	private float m_Time;

	private MenuPageInfo.EInfoType m_InfoType;

	/// <summary>
	/// Array behind the list that was last built; row i shows entry i, and taps use the same index.
	/// </summary>
	private InfoData[] m_CurrentInfoData;

	/// <summary>
	/// Row tapped in a list, or the managed entry shown in detail; Back and Next move it by one.
	/// </summary>
	private int m_InfoIndex;

	private InfoDataManager m_InfoDataManager;

	/// <summary>
	/// One detail button per list row, in row order, rebuilt by _MakeInfoList.
	/// </summary>
	private CommonButton[] m_DetailButton;

	/// <summary>
	/// The scroll panel, grid and grid collider of the managed detail dialog, plus the collider
	/// centre and clip range captured when it opened; _UpdateColliderPosition offsets these by the
	/// panel scroll.
	/// </summary>
	private Transform m_PanelTrans;

	private Transform m_GridTrans;

	private BoxCollider m_Collider;

	private Vector3 m_BasicPosition;

	private Vector4 m_BasicClipRange;

	/// <summary>
	/// Close, Back and Next of the managed detail; in the illustration layout, Back and Next sit
	/// inside the scrolled grid.
	/// </summary>
	private CommonButton m_CloseButton;

	private CommonButton m_BackButton;

	private CommonButton m_NextButton;

	/// <summary>
	/// Static, so one web view is shared by every instance and by the static SetWebTable;
	/// DestroyWebView releases it.
	/// </summary>
	private static WebView m_WebView;

	private static GameObject m_WebViewObject;

	public int infoIndex
	{
		get
		{
			return this.m_InfoIndex;
		}
		set
		{
			this.m_InfoIndex = value;
		}
	}

	/// <summary>
	/// Caches the info data manager once; the list arrays are read from it each time a list opens.
	/// </summary>
	public MenuPageInfo()
	{
		this.m_State = MenuPageInfo.EInfoPageState.eSTATE_NONE;
		this.m_NextState = MenuPageInfo.EInfoPageState.eSTATE_NONE;
		this.m_Time = 0f;
		this.m_InfoDataManager = DataManager.Instance().infoDataManager;
	}

	private void start()
	{
	}

	~MenuPageInfo()
	{
	}

	public override void Update()
	{
		this._UpdateState();
	}

	/// <summary>
	/// The int is cast straight to a state, so it must be one of the enum values; the previous
	/// state's exit handler runs first.
	/// </summary>
	public override void PlayIn(int pageStateIndex)
	{
		this._ChangeState((MenuPageInfo.EInfoPageState)pageStateIndex);
	}

	public override void PlayOut()
	{
		// Cleared so the page ends idle after its out transition. Only LOOP states react below; in
		// any other state this call changes nothing but m_NextState.
		this.m_NextState = MenuPageInfo.EInfoPageState.eSTATE_NONE;
		switch (this.m_State)
		{
		case MenuPageInfo.EInfoPageState.eSTATE_NEW_INFO_LIST_LOOP:
			this._ChangeState(MenuPageInfo.EInfoPageState.eSTATE_NEW_INFO_LIST_OUT);
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_LIST_LOOP:
			this._ChangeState(MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_LIST_OUT);
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_DETAIL_LOOP:
			// The web view lives outside the dialog, so deleting the page object would not remove
			// it.
			this.DestroyWebView();
			this._ChangeState(MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_DETAIL_OUT);
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_LIST_LOOP:
			this._ChangeState(MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_LIST_OUT);
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_DETAIL_LOOP:
			this._ChangeState(MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_DETAIL_OUT);
			break;
		}
	}

	public override bool IsObjectDestroy()
	{
		// Unity's overloaded == also reports a destroyed object as null, so this becomes true once
		// the page object has been destroyed.
		return this.m_PageObject == null;
	}

	public override bool IsPlayIn()
	{
		// Only the five IN states count; the relay states BACK_MYPAGE and CHANGE_PAGE count as
		// neither in nor out.
		return this.m_State == MenuPageInfo.EInfoPageState.eSTATE_NEW_INFO_LIST_IN || this.m_State == MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_LIST_IN || this.m_State == MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_DETAIL_IN || this.m_State == MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_LIST_IN || this.m_State == MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_DETAIL_IN;
	}

	public override bool IsPlayOut()
	{
		return this.m_State == MenuPageInfo.EInfoPageState.eSTATE_NEW_INFO_LIST_OUT || this.m_State == MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_LIST_OUT || this.m_State == MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_DETAIL_OUT || this.m_State == MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_LIST_OUT || this.m_State == MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_DETAIL_OUT;
	}

	/// <summary>
	/// Order matters: exit runs while m_State still names the old state, and init runs once it
	/// names the new one. Calls can nest, as when _LoadManageInfoDetail falls back to the list from
	/// inside an init handler.
	/// </summary>
	private void _ChangeState(MenuPageInfo.EInfoPageState state)
	{
		this._ExitState();
		this.m_State = state;
		this._InitState();
	}

	private void _InitState()
	{
		this.m_Time = 0f;
		switch (this.m_State)
		{
		case MenuPageInfo.EInfoPageState.eSTATE_NEW_INFO_LIST_IN:
			this._InitStateNewInfoListIn();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_NEW_INFO_LIST_LOOP:
			this._InitStateNewInfoListLoop();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_NEW_INFO_LIST_OUT:
			this._InitStateNewInfoListOut();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_LIST_IN:
			this._InitStateManageInfoListIn();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_LIST_LOOP:
			this._InitStateManageInfoListLoop();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_LIST_OUT:
			this._InitStateManageInfoListOut();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_DETAIL_IN:
			this._InitStateManageInfoDetailIn();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_DETAIL_LOOP:
			this._InitStateManageInfoDetailLoop();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_DETAIL_OUT:
			this._InitStateManageInfoDetailOut();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_LIST_IN:
			this._InitStateFriendInfoListIn();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_LIST_LOOP:
			this._InitStateFriendInfoListLoop();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_LIST_OUT:
			this._InitStateFriendInfoListOut();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_DETAIL_IN:
			this._InitStateFriendInfoDetailIn();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_DETAIL_LOOP:
			this._InitStateFriendInfoDetailLoop();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_DETAIL_OUT:
			this._InitStateFriendInfoDetailOut();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_BACK_MYPAGE:
			this._InitStateBackMypage();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_CHANGE_PAGE:
			this._InitStateChangePage();
			break;
		}
	}

	private void _ExitState()
	{
		switch (this.m_State)
		{
		case MenuPageInfo.EInfoPageState.eSTATE_NEW_INFO_LIST_IN:
			this._ExitStateNewInfoListIn();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_NEW_INFO_LIST_LOOP:
			this._ExitStateNewInfoListLoop();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_NEW_INFO_LIST_OUT:
			this._ExitStateNewInfoListOut();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_LIST_IN:
			this._ExitStateManageInfoListIn();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_LIST_LOOP:
			this._ExitStateManageInfoListLoop();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_LIST_OUT:
			this._ExitStateManageInfoListOut();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_DETAIL_IN:
			this._ExitStateManageInfoDetailIn();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_DETAIL_LOOP:
			this._ExitStateManageInfoDetailLoop();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_DETAIL_OUT:
			this._ExitStateManageInfoDetailOut();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_LIST_IN:
			this._ExitStateFriendInfoListIn();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_LIST_LOOP:
			this._ExitStateFriendInfoListLoop();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_LIST_OUT:
			this._ExitStateFriendInfoListOut();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_DETAIL_IN:
			this._ExitStateFriendInfoDetailIn();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_DETAIL_LOOP:
			this._ExitStateFriendInfoDetailLoop();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_DETAIL_OUT:
			this._ExitStateFriendInfoDetailOut();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_BACK_MYPAGE:
			this._ExitStateBackMypage();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_CHANGE_PAGE:
			this._ExitStateChangePage();
			break;
		}
	}

	private void _UpdateState()
	{
		switch (this.m_State)
		{
		case MenuPageInfo.EInfoPageState.eSTATE_NEW_INFO_LIST_IN:
			this._UpdateStateNewInfoListIn();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_NEW_INFO_LIST_LOOP:
			this._UpdateStateNewInfoListLoop();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_NEW_INFO_LIST_OUT:
			this._UpdateStateNewInfoListOut();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_LIST_IN:
			this._UpdateStateManageInfoListIn();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_LIST_LOOP:
			this._UpdateStateManageInfoListLoop();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_LIST_OUT:
			this._UpdateStateManageInfoListOut();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_DETAIL_IN:
			this._UpdateStateManageInfoDetailIn();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_DETAIL_LOOP:
			this._UpdateStateManageInfoDetailLoop();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_DETAIL_OUT:
			this._UpdateStateManageInfoDetailOut();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_LIST_IN:
			this._UpdateStateFriendInfoListIn();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_LIST_LOOP:
			this._UpdateStateFriendInfoListLoop();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_LIST_OUT:
			this._UpdateStateFriendInfoListOut();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_DETAIL_IN:
			this._UpdateStateFriendInfoDetailIn();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_DETAIL_LOOP:
			this._UpdateStateFriendInfoDetailLoop();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_DETAIL_OUT:
			this._UpdateStateFriendInfoDetailOut();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_BACK_MYPAGE:
			this._UpdateStateBackMypage();
			break;
		case MenuPageInfo.EInfoPageState.eSTATE_CHANGE_PAGE:
			this._UpdateStateChangePage();
			break;
		}
		// Added after the handler, so a state entered during this frame has already gained one
		// frame of time when its own first update runs.
		this.m_Time += Time.deltaTime;
	}

	private void _InitStateNewInfoListIn()
	{
		// Opens the shared list dialog under the new-info title, binds newInfoData, builds the
		// rows, then starts the fade-in that the update waits on.
		this.m_PageObject = MenuUtility.OpenDialog("mypage/mypage_info_list", TextData.GetTextByID(NEW_INFO_TITLE), null, string.Empty);
		this.m_InfoType = MenuPageInfo.EInfoType.eTYPE_NEW;
		this.m_CurrentInfoData = this.m_InfoDataManager.newInfoData;
		this._MakeInfoList();
		MenuUtility.PlayColorObneren(this.m_PageObject, true);
	}

	private void _ExitStateNewInfoListIn()
	{
	}

	private void _UpdateStateNewInfoListIn()
	{
		// Moves to LOOP once the fade-in reports it has finished.
		if (!MenuUtility.IsPlayColorObneren(this.m_PageObject, true))
		{
			this._ChangeState(MenuPageInfo.EInfoPageState.eSTATE_NEW_INFO_LIST_LOOP);
		}
	}

	private void _InitStateNewInfoListLoop()
	{
	}

	private void _ExitStateNewInfoListLoop()
	{
	}

	private void _UpdateStateNewInfoListLoop()
	{
		this._UpdateButtonState();
	}

	private void _InitStateNewInfoListOut()
	{
		MenuUtility.PlayColorObneren(this.m_PageObject, false);
	}

	private void _ExitStateNewInfoListOut()
	{
		// The dialog is deleted in the exit handler, so any move out of this state removes the
		// page, including the move made when the fade ends.
		this.DeletePageObject();
	}

	private void _UpdateStateNewInfoListOut()
	{
		if (!MenuUtility.IsPlayColorObneren(this.m_PageObject, false))
		{
			// eSTATE_NONE as the target runs no init handler and leaves the page idle.
			this._ChangeState(this.m_NextState);
		}
	}

	private void _InitStateManageInfoListIn()
	{
		// Same flow as the new list, bound to manageInfoData.
		this.m_PageObject = MenuUtility.OpenDialog("mypage/mypage_info_list", TextData.GetTextByID(MANAGE_INFO_TITLE), null, string.Empty);
		this.m_InfoType = MenuPageInfo.EInfoType.eTYPE_MANAGE;
		this.m_CurrentInfoData = this.m_InfoDataManager.manageInfoData;
		this._MakeInfoList();
		MenuUtility.PlayColorObneren(this.m_PageObject, true);
	}

	private void _ExitStateManageInfoListIn()
	{
	}

	private void _UpdateStateManageInfoListIn()
	{
		if (!MenuUtility.IsPlayColorObneren(this.m_PageObject, true))
		{
			this._ChangeState(MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_LIST_LOOP);
		}
	}

	private void _InitStateManageInfoListLoop()
	{
	}

	private void _ExitStateManageInfoListLoop()
	{
	}

	private void _UpdateStateManageInfoListLoop()
	{
		this._UpdateButtonState();
	}

	private void _InitStateManageInfoListOut()
	{
		MenuUtility.PlayColorObneren(this.m_PageObject, false);
	}

	private void _ExitStateManageInfoListOut()
	{
		this.DeletePageObject();
	}

	private void _UpdateStateManageInfoListOut()
	{
		if (!MenuUtility.IsPlayColorObneren(this.m_PageObject, false))
		{
			this._ChangeState(this.m_NextState);
		}
	}

	private void _InitStateManageInfoDetailIn()
	{
		// Opens no dialog here; _LoadManageInfoDetail opens the layout for the entry at
		// m_InfoIndex and sets m_PageObject before the fade starts.
		this.m_InfoType = MenuPageInfo.EInfoType.eTYPE_MANAGE;
		this.m_CurrentInfoData = this.m_InfoDataManager.manageInfoData;
		this._LoadManageInfoDetail();
		MenuUtility.PlayColorObneren(this.m_PageObject, true);
	}

	private void _ExitStateManageInfoDetailIn()
	{
	}

	private void _UpdateStateManageInfoDetailIn()
	{
		if (!MenuUtility.IsPlayColorObneren(this.m_PageObject, true))
		{
			this._ChangeState(MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_DETAIL_LOOP);
		}
	}

	private void _InitStateManageInfoDetailLoop()
	{
	}

	private void _ExitStateManageInfoDetailLoop()
	{
	}

	private void _UpdateStateManageInfoDetailLoop()
	{
		this._UpdateButtonState();
		// Keeps the grid collider and clip range aligned with the scrolled panel each frame.
		this._UpdateColliderPosition();
	}

	private void _InitStateManageInfoDetailOut()
	{
		MenuUtility.PlayColorObneren(this.m_PageObject, false);
	}

	private void _ExitStateManageInfoDetailOut()
	{
		this.DeletePageObject();
	}

	private void _UpdateStateManageInfoDetailOut()
	{
		if (!MenuUtility.IsPlayColorObneren(this.m_PageObject, false))
		{
			this._ChangeState(this.m_NextState);
		}
	}

	private void _InitStateFriendInfoListIn()
	{
		this.m_PageObject = MenuUtility.OpenDialog("mypage/mypage_info_list", TextData.GetTextByID(FRIEND_INFO_TITLE), null, string.Empty);
		this.m_InfoType = MenuPageInfo.EInfoType.eTYPE_FRIEND;
		// friendInfoData is sorted with the descending friend-time option before it is bound, so
		// list row i and the card detail for friendInfoData[i] refer to the same entry.
		InfoDataManager.SortInfoData(this.m_InfoDataManager.friendInfoData, InfoDataManager.ESortOpiton.eSORT_FRIEND_TIME_DESC);
		this.m_CurrentInfoData = this.m_InfoDataManager.friendInfoData;
		this._MakeInfoList();
		MenuUtility.PlayColorObneren(this.m_PageObject, true);
	}

	private void _ExitStateFriendInfoListIn()
	{
	}

	private void _UpdateStateFriendInfoListIn()
	{
		// Runs on every frame of the fade-in, restacking the rows from the system-font labels set
		// up by _SetSysFont.
		this._UpdateSysFontPos();
		if (!MenuUtility.IsPlayColorObneren(this.m_PageObject, true))
		{
			this._ChangeState(MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_LIST_LOOP);
		}
	}

	private void _InitStateFriendInfoListLoop()
	{
	}

	private void _ExitStateFriendInfoListLoop()
	{
	}

	private void _UpdateStateFriendInfoListLoop()
	{
		this._UpdateButtonState();
	}

	private void _InitStateFriendInfoListOut()
	{
		MenuUtility.PlayColorObneren(this.m_PageObject, false);
	}

	private void _ExitStateFriendInfoListOut()
	{
		this.DeletePageObject();
	}

	private void _UpdateStateFriendInfoListOut()
	{
		if (!MenuUtility.IsPlayColorObneren(this.m_PageObject, false))
		{
			this._ChangeState(this.m_NextState);
		}
	}

	private void _InitStateFriendInfoDetailIn()
	{
		this.m_InfoType = MenuPageInfo.EInfoType.eTYPE_FRIEND;
		// Loads the card detail prefab in place of a dialog and shows the card of
		// friendInfoData[m_InfoIndex] with all three button slots set to none.
		this.LoadPageObject("common/card_detail");
		MenuCardDetail.ShowCardDetail(this.m_InfoDataManager.friendInfoData[this.m_InfoIndex].GetCardData(), MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_NONE, null);
		// This view uses animation clips rather than the colour fade, so its IN and OUT updates
		// poll animation.isPlaying.
		this.m_PageObject.animation.Play("menu_in");
	}

	private void _ExitStateFriendInfoDetailIn()
	{
	}

	private void _UpdateStateFriendInfoDetailIn()
	{
		if (!this.m_PageObject.animation.isPlaying)
		{
			this._ChangeState(MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_DETAIL_LOOP);
		}
	}

	private void _InitStateFriendInfoDetailLoop()
	{
	}

	private void _ExitStateFriendInfoDetailLoop()
	{
	}

	private void _UpdateStateFriendInfoDetailLoop()
	{
		// The button is looked up on each frame; the device back key counts as a tap too.
		CommonButton backButton = this.m_PageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
		if (backButton.isTap || Utility.PushBackButton())
		{
			backButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel", false);
			// Returning rebuilds the friend list from scratch once this page object is deleted.
			this.m_NextState = MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_LIST_IN;
			this._ChangeState(MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_DETAIL_OUT);
		}
	}

	private void _InitStateFriendInfoDetailOut()
	{
		this.m_PageObject.animation.Play("menu_out");
	}

	private void _ExitStateFriendInfoDetailOut()
	{
		this.DeletePageObject();
	}

	private void _UpdateStateFriendInfoDetailOut()
	{
		if (!this.m_PageObject.animation.isPlaying)
		{
			this._ChangeState(this.m_NextState);
		}
	}

	private void _InitStateBackMypage()
	{
	}

	private void _ExitStateBackMypage()
	{
	}

	private void _UpdateStateBackMypage()
	{
		// Stays in this state and repeats the request on every frame until the menu manager moves
		// away.
		this.m_NextState = MenuPageInfo.EInfoPageState.eSTATE_NONE;
		MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_MYPAGE, 0);
	}

	private void _InitStateChangePage()
	{
	}

	private void _ExitStateChangePage()
	{
	}

	private void _UpdateStateChangePage()
	{
		// Relay state: the exit of the detail or list OUT has already deleted the old dialog, and
		// this hop enters the managed detail, which opens the layout for the current m_InfoIndex.
		this._ChangeState(MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_DETAIL_IN);
	}

	private void _UpdateButtonState()
	{
		// Polls the taps for the current LOOP state and starts at most one action per frame; each
		// handled tap resets its button, plays a sound and returns.
		switch (this.m_State)
		{
		case MenuPageInfo.EInfoPageState.eSTATE_NEW_INFO_LIST_LOOP:
		case MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_LIST_LOOP:
		case MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_LIST_LOOP:
		{
			// OK sets BACK_MYPAGE as the next state and enters the friend list OUT; all three list
			// OUT states fade the same dialog and then go to m_NextState.
			CommonButton okButton = this.m_PageObject.transform.FindChild("ok_btn").GetComponent<CommonButton>();
			if (okButton.isTap)
			{
				okButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide", false);
				this.m_NextState = MenuPageInfo.EInfoPageState.eSTATE_BACK_MYPAGE;
				this._ChangeState(MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_LIST_OUT);
				return;
			}
			for (int i = 0; i < this.m_DetailButton.Length; i++)
			{
				if (this.m_DetailButton[i].isTap)
				{
					this.m_DetailButton[i].ResetTap();
					SoundCommon.PlaySound("sound_sys_decide", false);
					// The row index is stored before branching, because the managed detail reads
					// m_InfoIndex later.
					this.m_InfoIndex = i;
					switch (this.m_InfoType)
					{
					case MenuPageInfo.EInfoType.eTYPE_NEW:
						// A new entry jumps to its link target directly, and this page stays in
						// LOOP.
						this.m_InfoDataManager.newInfoData[i].GoLinkPage();
						break;
					case MenuPageInfo.EInfoType.eTYPE_MANAGE:
						// A managed entry fades the list out, then the CHANGE_PAGE relay opens the
						// detail for row i.
						this.m_NextState = MenuPageInfo.EInfoPageState.eSTATE_CHANGE_PAGE;
						this._ChangeState(MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_LIST_OUT);
						break;
					case MenuPageInfo.EInfoType.eTYPE_FRIEND:
						// A friend entry creates a new GameObject carrying MenuPageFriendMono and
						// messages it to fetch the friend list; this page stays in LOOP.
						new GameObject().AddComponent<MenuPageFriendMono>().SendMessage("GetFriendList");
						break;
					}
					return;
				}
			}
			break;
		}
		case MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_DETAIL_LOOP:
		{
			if (this.m_CloseButton.isTap)
			{
				this.m_CloseButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_cancel", false);
				// A web entry's view sits outside the dialog, so it is destroyed before leaving.
				if (this.m_InfoDataManager.manageInfoData[this.m_InfoIndex].dataType == ManageInfoData.EInfoDataType.eTYPE_WEB)
				{
					this.DestroyWebView();
				}
				this.m_NextState = MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_LIST_IN;
				this._ChangeState(MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_DETAIL_OUT);
				return;
			}
			if (this.m_BackButton.isTap)
			{
				this.m_BackButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide", false);
				if (this.m_InfoDataManager.manageInfoData[this.m_InfoIndex].dataType == ManageInfoData.EInfoDataType.eTYPE_WEB)
				{
					this.DestroyWebView();
				}
				// Back and Next only step the index; the same CHANGE_PAGE relay reopens the detail
				// dialog for the new entry. _LoadManageInfoDetail hides these buttons at the ends
				// of the list.
				this.m_InfoIndex--;
				this.m_NextState = MenuPageInfo.EInfoPageState.eSTATE_CHANGE_PAGE;
				this._ChangeState(MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_DETAIL_OUT);
				return;
			}
			if (this.m_NextButton.isTap)
			{
				this.m_NextButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide", false);
				if (this.m_InfoDataManager.manageInfoData[this.m_InfoIndex].dataType == ManageInfoData.EInfoDataType.eTYPE_WEB)
				{
					this.DestroyWebView();
				}
				this.m_InfoIndex++;
				this.m_NextState = MenuPageInfo.EInfoPageState.eSTATE_CHANGE_PAGE;
				this._ChangeState(MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_DETAIL_OUT);
				return;
			}
			// Only layouts other than text and web are checked for a link button.
			if (this.m_InfoDataManager.manageInfoData[this.m_InfoIndex].dataType != ManageInfoData.EInfoDataType.eTYPE_TEXT && this.m_InfoDataManager.manageInfoData[this.m_InfoIndex].dataType != ManageInfoData.EInfoDataType.eTYPE_WEB)
			{
				CommonButton linkButton = this.m_PageObject.transform.FindChild("scroll_panel/scroll_grid/sub_table/link_btn").GetComponent<CommonButton>();
				if (linkButton.isTap)
				{
					linkButton.ResetTap();
					SoundCommon.PlaySound("sound_sys_decide", false);
					this.m_CurrentInfoData[this.m_InfoIndex].GoLinkPage();
					return;
				}
			}
			if (this.m_InfoDataManager.manageInfoData[this.m_InfoIndex].dataType == ManageInfoData.EInfoDataType.eTYPE_BANNER)
			{
				CommonButton bannerImageButton = this.m_PageObject.transform.FindChild("scroll_panel/scroll_grid/banner_table/banner_image").GetComponent<CommonButton>();
				if (bannerImageButton.isTap)
				{
					bannerImageButton.ResetTap();
					SoundCommon.PlaySound("sound_sys_decide", false);
					this.m_CurrentInfoData[this.m_InfoIndex].GoLinkPage();
					return;
				}
			}
			if (this.m_InfoDataManager.manageInfoData[this.m_InfoIndex].dataType == ManageInfoData.EInfoDataType.eTYPE_ILLUST)
			{
				// In the illustration layout, both the illustration and its banner table act as
				// link buttons.
				CommonButton illustButton = this.m_PageObject.transform.FindChild("scroll_panel/scroll_grid/illust_table").GetComponent<CommonButton>();
				if (illustButton.isTap)
				{
					illustButton.ResetTap();
					SoundCommon.PlaySound("sound_sys_decide", false);
					this.m_CurrentInfoData[this.m_InfoIndex].GoLinkPage();
					return;
				}
				CommonButton bannerButton = this.m_PageObject.transform.FindChild("scroll_panel/scroll_grid/banner_table").GetComponent<CommonButton>();
				if (bannerButton.isTap)
				{
					bannerButton.ResetTap();
					SoundCommon.PlaySound("sound_sys_decide", false);
					this.m_CurrentInfoData[this.m_InfoIndex].GoLinkPage();
					return;
				}
			}
			break;
		}
		}
	}

	private void _UpdateColliderPosition()
	{
		// Division binds first: y = basic y − panel y / grid y scale. For basic y 0, panel y 200
		// and grid scale 2, the collider centre and clip centre y become −100, following the
		// scroll in grid units.
		float num = this.m_BasicPosition.y - this.m_PanelTrans.localPosition.y / this.m_GridTrans.localScale.y;
		this.m_Collider.center = new Vector3(this.m_BasicPosition.x, num, this.m_BasicPosition.z);
		this.m_PanelTrans.GetComponent<UIPanel>().clipRange = new Vector4(this.m_BasicClipRange.x, num, this.m_BasicClipRange.z, this.m_BasicClipRange.w);
	}

	/// <summary>
	/// Builds the rows by cloning the template row info_00 in the active grid as info_01, info_02
	/// and so on, then stacks them downward and sizes each row collider and its detail button
	/// collider by line count.
	/// </summary>
	private void _MakeInfoList()
	{
		Transform transform = null;
		Transform transform2 = null;
		// The new list fills small_grid and hides scroll_grid; the managed and friend lists do the
		// reverse.
		switch (this.m_InfoType)
		{
		case MenuPageInfo.EInfoType.eTYPE_NEW:
			transform2 = this.m_PageObject.transform.FindChild("scroll_panel/scroll_grid");
			transform = this.m_PageObject.transform.FindChild("scroll_panel/small_grid");
			break;
		case MenuPageInfo.EInfoType.eTYPE_MANAGE:
			transform2 = this.m_PageObject.transform.FindChild("scroll_panel/small_grid");
			transform = this.m_PageObject.transform.FindChild("scroll_panel/scroll_grid");
			break;
		case MenuPageInfo.EInfoType.eTYPE_FRIEND:
			transform2 = this.m_PageObject.transform.FindChild("scroll_panel/small_grid");
			transform = this.m_PageObject.transform.FindChild("scroll_panel/scroll_grid");
			break;
		}
		transform2.gameObject.SetActive(false);
		// Needs at least one entry, because slot 0 is always filled from the template.
		int infoNum = this.m_InfoDataManager.GetInfoNum(this.m_CurrentInfoData);
		GameObject[] array = new GameObject[infoNum];
		array[0] = transform.FindChild("info_00").gameObject;
		for (int i = 1; i < infoNum; i++)
		{
			string text = "info_" + i.ToString("00");
			// Each clone is placed beside the template and then found again under the grid by the
			// same two-digit name.
			GameLoader.Instance().LoadObject(array[0], array[0].transform.parent, text);
			array[i] = transform.FindChild(text).gameObject;
		}
		this.m_DetailButton = new CommonButton[infoNum];
		for (int j = 0; j < infoNum; j++)
		{
			this.m_DetailButton[j] = array[j].transform.FindChild("detail_btn").GetComponent<CommonButton>();
		}
		float num = 0f;
		for (int k = 0; k < array.Length; k++)
		{
			UILabel component = array[k].transform.FindChild("message").GetComponent<UILabel>();
			component.text = this.m_CurrentInfoData[k].title;
			if (this.m_InfoType == MenuPageInfo.EInfoType.eTYPE_FRIEND)
			{
				this._SetSysFont(component.gameObject, component.text);
			}
			// Line count is read by path from the label that was just filled.
			int lineNum = MenuUtility.GetLineNum(transform.name + "/" + array[k].name + "/message");
			float num2 = 0f;
			float num3 = 0f;
			if (this.m_InfoType != MenuPageInfo.EInfoType.eTYPE_NEW)
			{
				UILabel component2 = array[k].transform.FindChild("datetime").GetComponent<UILabel>();
				component2.text = this.m_CurrentInfoData[k].GetPublishTime();
				Vector3 localPosition = array[k].transform.localPosition;
				array[k].transform.localPosition = new Vector3(localPosition.x, num, localPosition.z);
				// Managed and friend rows use 35 per line plus 40 for the date line; with 2 lines
				// the height is 110 and the offset is (70−35)/2 = 17 in integer maths.
				num2 = (float)(35 * lineNum + 40);
				num3 = (float)((35 * lineNum - 35) / 2);
				BoxCollider component3 = array[k].GetComponent<BoxCollider>();
				this._SetColliderRange(component3, num2, num3);
				BoxCollider component4 = array[k].transform.FindChild("detail_btn").GetComponent<BoxCollider>();
				this._SetColliderRange(component4, num2, num3);
				// num holds the next row's top and falls by each row's height.
				num -= num2;
			}
			else
			{
				Vector3 localPosition2 = array[k].transform.localPosition;
				array[k].transform.localPosition = new Vector3(localPosition2.x, num, localPosition2.z);
				// New rows have no date line; with 3 lines the height is 30*3+15 = 105 and the
				// offset is 30*2/2 = 30.
				num2 = (float)(LINE_HEIGHT * lineNum + LIST_DISTANCE);
				num3 = (float)(LINE_HEIGHT * (lineNum - 1) / 2);
				BoxCollider component5 = array[k].GetComponent<BoxCollider>();
				this._SetColliderRange(component5, num2, num3);
				BoxCollider component6 = array[k].transform.FindChild("detail_btn").GetComponent<BoxCollider>();
				this._SetColliderRange(component6, num2, num3);
				num -= num2;
			}
		}
	}

	/// <summary>
	/// Sets the collider height and puts its centre centerY below the origin, so the box hangs down
	/// from the row top; x and z are kept.
	/// </summary>
	private void _SetColliderRange(BoxCollider collider, float sizeY, float centerY)
	{
		Vector3 vector = collider.size;
		vector = new Vector3(vector.x, sizeY, vector.z);
		collider.size = vector;
		vector = collider.center;
		vector = new Vector3(vector.x, -centerY, vector.z);
		collider.center = vector;
	}

	private void _LoadManageInfoDetail()
	{
		// Opens the dialog that matches the entry's data type, fills it through the static
		// helpers, then caches the scroll parts and buttons for the detail LOOP.
		ManageInfoData[] manageInfoData = DataManager.Instance().infoDataManager.manageInfoData;
		// titledCount ends as the count of leading entries with a title; the first untitled entry
		// marks the end of the list, so Next is hidden on the last titled entry.
		int titledCount = manageInfoData.Length;
		for (int i = 0; i < manageInfoData.Length; i++)
		{
			if (manageInfoData[i].title == null || manageInfoData[i].title == string.Empty)
			{
				titledCount = i;
				break;
			}
		}
		// An unknown type falls back to the managed list from inside this init handler; the caller
		// then starts the fade-in on the list dialog just opened.
		switch (manageInfoData[this.m_InfoIndex].dataType)
		{
		case ManageInfoData.EInfoDataType.eTYPE_TEXT:
			this.m_PageObject = MenuUtility.OpenDialog("announcement/announcement_text", manageInfoData[this.m_InfoIndex].title, null, string.Empty);
			MenuPageInfo.SetTextTable(manageInfoData[this.m_InfoIndex]);
			break;
		case ManageInfoData.EInfoDataType.eTYPE_CARD:
			this.m_PageObject = MenuUtility.OpenDialog("announcement/announcement_card", manageInfoData[this.m_InfoIndex].title, null, string.Empty);
			MenuPageInfo.SetCardTable(manageInfoData[this.m_InfoIndex]);
			break;
		case ManageInfoData.EInfoDataType.eTYPE_BANNER:
			this.m_PageObject = MenuUtility.OpenDialog("announcement/announcement_banner", manageInfoData[this.m_InfoIndex].title, null, string.Empty);
			MenuPageInfo.SetBannerTable(manageInfoData[this.m_InfoIndex]);
			break;
		case ManageInfoData.EInfoDataType.eTYPE_ILLUST:
			this.m_PageObject = MenuUtility.OpenDialog("announcement/announcement_illust", manageInfoData[this.m_InfoIndex].title, null, string.Empty);
			MenuPageInfo.SetIllustTable(manageInfoData[this.m_InfoIndex]);
			break;
		case ManageInfoData.EInfoDataType.eTYPE_WEB:
			this.m_PageObject = MenuUtility.OpenDialog("announcement/announcement_web", manageInfoData[this.m_InfoIndex].title, null, string.Empty);
			MenuPageInfo.SetWebTable(manageInfoData[this.m_InfoIndex]);
			break;
		default:
			this._ChangeState(MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_LIST_IN);
			return;
		}
		this.m_PanelTrans = this.m_PageObject.transform.FindChild("scroll_panel");
		this.m_GridTrans = this.m_PanelTrans.transform.FindChild("scroll_grid");
		this.m_Collider = this.m_GridTrans.GetComponent<BoxCollider>();
		// Baseline for _UpdateColliderPosition, taken before any scrolling.
		this.m_BasicPosition = this.m_Collider.center;
		this.m_BasicClipRange = this.m_PanelTrans.GetComponent<UIPanel>().clipRange;
		this.m_CloseButton = this.m_PageObject.transform.FindChild("close_btn").GetComponent<CommonButton>();
		if (manageInfoData[this.m_InfoIndex].dataType != ManageInfoData.EInfoDataType.eTYPE_ILLUST)
		{
			this.m_BackButton = this.m_PageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
			this.m_NextButton = this.m_PageObject.transform.FindChild("next_btn").GetComponent<CommonButton>();
		}
		else
		{
			this.m_BackButton = this.m_PageObject.transform.FindChild("scroll_panel/scroll_grid/tri_btn/back_btn").GetComponent<CommonButton>();
			this.m_NextButton = this.m_PageObject.transform.FindChild("scroll_panel/scroll_grid/tri_btn/next_btn").GetComponent<CommonButton>();
		}
		// The first entry has no Back, and the last titled entry has no Next.
		if (this.m_InfoIndex == 0)
		{
			this.m_BackButton.gameObject.SetActive(false);
		}
		if (this.m_InfoIndex == titledCount - 1)
		{
			this.m_NextButton.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Finds the label by scene path, so this must run just after the text dialog opens. Left keeps
	/// the prefab position, centre moves x to 0 and right mirrors x, each with the matching top
	/// pivot; any other align value leaves the prefab position and pivot alone.
	/// </summary>
	public static void SetTextTable(ManageInfoData infoData)
	{
		UILabel textLabel = GameObject.Find("scroll_panel/scroll_grid/text").GetComponent<UILabel>();
		textLabel.text = infoData.message;
		Vector3 localPosition = textLabel.transform.localPosition;
		ManageInfoData.EInfoAlignType alignType = infoData.alignType;
		if (alignType != ManageInfoData.EInfoAlignType.eTYPE_LEFT)
		{
			if (alignType != ManageInfoData.EInfoAlignType.eTYPE_CENTER)
			{
				if (alignType == ManageInfoData.EInfoAlignType.eTYPE_RIGHT)
				{
					textLabel.transform.localPosition = new Vector3(-localPosition.x, localPosition.y, localPosition.z);
					textLabel.pivot = UIWidget.Pivot.TopRight;
				}
			}
			else
			{
				textLabel.transform.localPosition = new Vector3(0f, localPosition.y, localPosition.z);
				textLabel.pivot = UIWidget.Pivot.Top;
			}
		}
		else
		{
			textLabel.transform.localPosition = localPosition;
			textLabel.pivot = UIWidget.Pivot.TopLeft;
		}
	}

	public static void SetBannerTable(ManageInfoData infoData)
	{
		// Both banners are cleared first; SetLinkButton shows them again only when both can be
		// set.
		DataManager.Instance().infoDataManager.largeBannerData.state = BannerData.EBannerState.eSTATE_NONE;
		DataManager.Instance().infoDataManager.smallBannerData.state = BannerData.EBannerState.eSTATE_NONE;
		UILabel textLabel = GameObject.Find("scroll_panel/scroll_grid/sub_table/text").GetComponent<UILabel>();
		textLabel.text = infoData.message;
		Vector3 localPosition = textLabel.transform.localPosition;
		BannerData largeBannerData = DataManager.Instance().infoDataManager.largeBannerData;
		UISprite bannerImage = GameObject.Find("scroll_panel/scroll_grid/banner_table/banner_image").GetComponent<UISprite>();
		// Without a large banner that can be set, the image falls back to a fixed sprite name.
		if (largeBannerData.IsAbleSetBanner())
		{
			largeBannerData.SetTexture(bannerImage.material);
			bannerImage.spriteName = infoData.bannerData.spriteName;
		}
		else
		{
			bannerImage.spriteName = "l2";
		}
		// Switching the object off and on makes its components run their disable and enable
		// handlers with the new sprite.
		bannerImage.gameObject.SetActive(false);
		bannerImage.gameObject.SetActive(true);
		ManageInfoData.EInfoAlignType alignType = infoData.alignType;
		if (alignType != ManageInfoData.EInfoAlignType.eTYPE_LEFT)
		{
			if (alignType != ManageInfoData.EInfoAlignType.eTYPE_CENTER)
			{
				if (alignType == ManageInfoData.EInfoAlignType.eTYPE_RIGHT)
				{
					textLabel.transform.localPosition = new Vector3(-localPosition.x, localPosition.y, localPosition.z);
					textLabel.pivot = UIWidget.Pivot.TopRight;
				}
			}
			else
			{
				textLabel.transform.localPosition = new Vector3(0f, localPosition.y, localPosition.z);
				textLabel.pivot = UIWidget.Pivot.Top;
			}
		}
		else
		{
			textLabel.transform.localPosition = localPosition;
			textLabel.pivot = UIWidget.Pivot.TopLeft;
		}
		int lineNum = MenuUtility.GetLineNum("scroll_panel/scroll_grid/sub_table/text");
		// At least six lines are assumed, so only extra lines stretch the table. With text x scale
		// 24 and 9 lines, 24*0.8*3 = 57.6: the bottom moves to −57.6 and the link button to
		// −157.6.
		lineNum = Mathf.Max(lineNum, LINE_LOWER_LIMIT);
		if (lineNum > LINE_LOWER_LIMIT)
		{
			Transform textTransform = GameObject.Find("scroll_panel/scroll_grid/sub_table/text").transform;
			float x = textTransform.localScale.x;
			float extraHeight = x * 0.8f * (float)(lineNum - LINE_LOWER_LIMIT);
			Transform tableMiddle = GameObject.Find("scroll_panel/scroll_grid/sub_table/table_image/table_middle").transform;
			tableMiddle.localScale = new Vector3(extraHeight, TABLE_WIDTH, 1f);
			Transform tableBottom = GameObject.Find("scroll_panel/scroll_grid/sub_table/table_image/table_bottom").transform;
			tableBottom.localPosition = new Vector3(0f, -extraHeight, 0f);
			Transform linkButton = GameObject.Find("scroll_panel/scroll_grid/sub_table/link_btn").transform;
			linkButton.localPosition = new Vector3(0f, -extraHeight + LINK_BUTTON_POS, -1f);
		}
		MenuPageInfo.SetLinkButton(infoData);
	}

	public static void SetCardTable(ManageInfoData infoData)
	{
		// Same text and stretch handling as the banner table, plus a large image of
		// infoData.cardId drawn into card_data.
		DataManager.Instance().infoDataManager.largeBannerData.state = BannerData.EBannerState.eSTATE_NONE;
		DataManager.Instance().infoDataManager.smallBannerData.state = BannerData.EBannerState.eSTATE_NONE;
		UILabel textLabel = GameObject.Find("scroll_panel/scroll_grid/sub_table/text").GetComponent<UILabel>();
		textLabel.text = infoData.message;
		Vector3 localPosition = textLabel.transform.localPosition;
		ManageInfoData.EInfoAlignType alignType = infoData.alignType;
		if (alignType != ManageInfoData.EInfoAlignType.eTYPE_LEFT)
		{
			if (alignType != ManageInfoData.EInfoAlignType.eTYPE_CENTER)
			{
				if (alignType == ManageInfoData.EInfoAlignType.eTYPE_RIGHT)
				{
					textLabel.transform.localPosition = new Vector3(-localPosition.x, localPosition.y, localPosition.z);
					textLabel.pivot = UIWidget.Pivot.TopRight;
				}
			}
			else
			{
				textLabel.transform.localPosition = new Vector3(0f, localPosition.y, localPosition.z);
				textLabel.pivot = UIWidget.Pivot.Top;
			}
		}
		else
		{
			textLabel.transform.localPosition = localPosition;
			textLabel.pivot = UIWidget.Pivot.TopLeft;
		}
		int lineNum = MenuUtility.GetLineNum("scroll_panel/scroll_grid/sub_table/text");
		lineNum = Mathf.Max(lineNum, LINE_LOWER_LIMIT);
		if (lineNum > LINE_LOWER_LIMIT)
		{
			Transform textTransform = GameObject.Find("scroll_panel/scroll_grid/sub_table/text").transform;
			float x = textTransform.localScale.x;
			float extraHeight = x * 0.8f * (float)(lineNum - LINE_LOWER_LIMIT);
			Transform tableMiddle = GameObject.Find("scroll_panel/scroll_grid/sub_table/table_image/table_middle").transform;
			tableMiddle.localScale = new Vector3(extraHeight, TABLE_WIDTH, 1f);
			Transform tableBottom = GameObject.Find("scroll_panel/scroll_grid/sub_table/table_image/table_bottom").transform;
			tableBottom.localPosition = new Vector3(0f, -extraHeight, 0f);
			Transform linkButton = GameObject.Find("scroll_panel/scroll_grid/sub_table/link_btn").transform;
			linkButton.localPosition = new Vector3(0f, -extraHeight + LINK_BUTTON_POS, -1f);
		}
		CardData cardData = new CardData();
		cardData.SetCardData(infoData.cardId, -1, 1);
		Transform cardDataTransform = GameObject.Find("scroll_panel/scroll_grid/card_data").transform;
		cardData.SetLargeCardImage(cardDataTransform.gameObject);
		MenuPageInfo.SetLinkButton(infoData);
	}

	public static void SetIllustTable(ManageInfoData infoData)
	{
		// The texture is chosen by the entry's priority as a two-digit suffix, so priority 3 gives
		// ui_an_bnr03, with suffix 01 used when that asset is not found.
		Texture texture = LoadAssetBundle.Load("UI/texture/announcement/ui_an_bnr" + infoData.priority.ToString("D2")) as Texture;
		if (texture == null)
		{
			texture = (LoadAssetBundle.Load("UI/texture/announcement/ui_an_bnr01") as Texture);
		}
		UISprite illustSprite = GameObject.Find("scroll_panel/scroll_grid/illust_table/main_illust1").GetComponent<UISprite>();
		illustSprite.mainTexture = texture;
		UILabel textLabel = GameObject.Find("scroll_panel/scroll_grid/sub_table/text").GetComponent<UILabel>();
		textLabel.text = infoData.message;
		Vector3 localPosition = textLabel.transform.localPosition;
		ManageInfoData.EInfoAlignType alignType = infoData.alignType;
		if (alignType != ManageInfoData.EInfoAlignType.eTYPE_LEFT)
		{
			if (alignType != ManageInfoData.EInfoAlignType.eTYPE_CENTER)
			{
				if (alignType == ManageInfoData.EInfoAlignType.eTYPE_RIGHT)
				{
					textLabel.transform.localPosition = new Vector3(-localPosition.x, localPosition.y, localPosition.z);
					textLabel.pivot = UIWidget.Pivot.TopRight;
				}
			}
			else
			{
				textLabel.transform.localPosition = new Vector3(0f, localPosition.y, localPosition.z);
				textLabel.pivot = UIWidget.Pivot.Top;
			}
		}
		else
		{
			textLabel.transform.localPosition = localPosition;
			textLabel.pivot = UIWidget.Pivot.TopLeft;
		}
		int lineNum = MenuUtility.GetLineNum("scroll_panel/scroll_grid/sub_table/text");
		lineNum = Mathf.Max(lineNum, LINE_LOWER_LIMIT);
		if (lineNum > LINE_LOWER_LIMIT)
		{
			Transform textTransform = GameObject.Find("scroll_panel/scroll_grid/sub_table/text").transform;
			float x = textTransform.localScale.x;
			float extraHeight = x * 0.8f * (float)(lineNum - LINE_LOWER_LIMIT);
			Transform tableMiddle = GameObject.Find("scroll_panel/scroll_grid/sub_table/table_image/table_middle").transform;
			tableMiddle.localScale = new Vector3(extraHeight, TABLE_WIDTH, 1f);
			Transform tableBottom = GameObject.Find("scroll_panel/scroll_grid/sub_table/table_image/table_bottom").transform;
			tableBottom.localPosition = new Vector3(0f, -extraHeight, 0f);
			float y = -extraHeight + LINK_BUTTON_POS;
			Transform linkButton = GameObject.Find("scroll_panel/scroll_grid/sub_table/link_btn").transform;
			linkButton.localPosition = new Vector3(0f, y, -1f);
			Transform bannerTable = GameObject.Find("scroll_panel/scroll_grid/banner_table").transform;
			Vector3 bannerTablePosition = bannerTable.localPosition;
			// Stretching also moves the banner table and the Back/Next row down by the same
			// amount.
			bannerTable.localPosition = new Vector3(bannerTablePosition.x, bannerTablePosition.y - extraHeight, bannerTablePosition.z);
			Transform triButton = GameObject.Find("scroll_panel/scroll_grid/tri_btn").transform;
			Vector3 triButtonPosition = triButton.localPosition;
			triButton.localPosition = new Vector3(triButtonPosition.x, triButtonPosition.y - extraHeight, triButtonPosition.z);
		}
	}

	public static void SetWebTable(ManageInfoData infoData)
	{
		// The message field holds the address loaded into the view. Each call creates a new
		// GameObject and overwrites the static references, and DestroyWebView removes only the
		// object held there, so it is called before leaving any web entry.
		string message = infoData.message;
		MenuPageInfo.m_WebViewObject = new GameObject("webViewObject");
		MenuPageInfo.m_WebView = MenuPageInfo.m_WebViewObject.AddComponent<WebView>();
		MenuPageInfo.m_WebView.Init(new Action<string>(WebView.GetMessage));
		MenuPageInfo.m_WebView.LoadURL(message);
		MenuPageInfo.m_WebView.margin();
		MenuPageInfo.m_WebView.SetVisibility(true);
	}

	public void DestroyWebView()
	{
		if (MenuPageInfo.m_WebViewObject != null)
		{
			UnityEngine.Object.Destroy(MenuPageInfo.m_WebViewObject);
			// Destroy takes effect later in the frame; clearing the field now turns repeat calls
			// into no-ops.
			MenuPageInfo.m_WebViewObject = null;
		}
	}

	/// <summary>
	/// Switches list by leaving through the current state + 1, which is the OUT state only when
	/// called from a LOOP state; that OUT then opens the chosen list.
	/// </summary>
	public void GoNewInfoList()
	{
		this.m_NextState = MenuPageInfo.EInfoPageState.eSTATE_NEW_INFO_LIST_IN;
		this._ChangeState(this.m_State + 1);
	}

	public void GoManageInfoList()
	{
		this.m_NextState = MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_LIST_IN;
		this._ChangeState(this.m_State + 1);
	}

	public void GoFriendInfoList()
	{
		this.m_NextState = MenuPageInfo.EInfoPageState.eSTATE_FRIEND_INFO_LIST_IN;
		this._ChangeState(this.m_State + 1);
	}

	public void OpenManageInfo(int uniqueId)
	{
		// −1 means no managed entry has that id, and nothing happens. Otherwise the info page is
		// requested with 16, the value of eSTATE_CHANGE_PAGE.
		this.m_InfoIndex = this.m_InfoDataManager.GetManageInfoIndexById(uniqueId);
		if (this.m_InfoIndex > -1)
		{
			MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_INFO, 16);
		}
	}

	/// <summary>
	/// A link sprite name turns the button into a 512×256 banner from the large banner atlas.
	/// Otherwise a link type other than 0 and none turns it into a 510×70 button whose sprite is
	/// btn plus the type's number, such as btn3. With neither, the button is hidden.
	/// </summary>
	public static void SetLinkButton(ManageInfoData infoData)
	{
		UISprite linkSprite = GameObject.Find("scroll_panel/scroll_grid/sub_table/link_btn").GetComponent<UISprite>();
		if (infoData.linkSpriteName != null)
		{
			GameObject bannerAtlas = LoadAssetBundle.Load("UI/atlas/banner/banner_l") as GameObject;
			linkSprite.transform.localScale = new Vector3(512f, 256f, 1f);
			linkSprite.atlas = bannerAtlas.GetComponent<UIAtlas>();
			BannerData largeBannerData = DataManager.Instance().infoDataManager.largeBannerData;
			if (largeBannerData.IsAbleSetBanner())
			{
				linkSprite.spriteName = infoData.linkSpriteName;
			}
			else
			{
				linkSprite.spriteName = "l2";
			}
		}
		else if (infoData.linkType != 0 && infoData.linkType != InfoData.EInfoLinkType.eTYPE_NONE)
		{
			GameObject buttonAtlas = LoadAssetBundle.Load("UI/atlas/banner/banner_btn") as GameObject;
			linkSprite.transform.localScale = new Vector3(510f, 70f, 1f);
			linkSprite.atlas = buttonAtlas.GetComponent<UIAtlas>();
			linkSprite.spriteName = "btn" + (int)infoData.linkType;
		}
		else
		{
			linkSprite.gameObject.SetActive(false);
		}
		BannerData largeBannerData2 = DataManager.Instance().infoDataManager.largeBannerData;
		BannerData smallBannerData = DataManager.Instance().infoDataManager.smallBannerData;
		// Both banners are marked shown only when both can be set; SetBannerTable and SetCardTable
		// cleared them earlier.
		if (largeBannerData2.IsAbleSetBanner() && smallBannerData.IsAbleSetBanner())
		{
			largeBannerData2.state = BannerData.EBannerState.eSTATE_SHOW;
			smallBannerData.state = BannerData.EBannerState.eSTATE_SHOW;
		}
	}

	/// <summary>
	/// Moves a friend row's title onto a UISysFontLabel, added if missing, copying the font name
	/// and pivot from the UILabel and setting a fixed colour, size, bold, multi-line and a 420 px
	/// width. It then blanks the UILabel so only the system-font text shows.
	/// </summary>
	private void _SetSysFont(GameObject obj, string text)
	{
		UISysFontLabel sysFontLabel = obj.GetComponent<UISysFontLabel>();
		UILabel label = obj.GetComponent<UILabel>();
		if (sysFontLabel == null)
		{
			obj.AddComponent<UISysFontLabel>();
			sysFontLabel = obj.GetComponent<UISysFontLabel>();
		}
		sysFontLabel.FontName = label.font.name;
		sysFontLabel.Text = text;
		sysFontLabel.color = new Color(0f, 0.13725491f, 0.30588236f, 1f);
		sysFontLabel.FontSize = 30;
		sysFontLabel.IsMultiLine = true;
		sysFontLabel.IsBold = true;
		sysFontLabel.MaxWidthPixels = 420;
		sysFontLabel.pivot = label.pivot;
		sysFontLabel.transform.localPosition = new Vector3(-230f, -5f, -1f);
		label.text = string.Empty;
	}

	private void _UpdateSysFontPos()
	{
		// Rows are found by the path scroll_grid/info_NN. Each detail button collider gets height
		// = message y scale + datetime y scale and a centre of height/2 − datetime y.
		int infoNum = this.m_InfoDataManager.GetInfoNum(this.m_CurrentInfoData);
		for (int i = 0; i < infoNum; i++)
		{
			GameObject row = GameObject.Find("scroll_grid/info_" + i.ToString("00"));
			GameObject messageObject = GameObject.Find(string.Concat(new object[]
			{
				"scroll_grid/info_",
				i.ToString("00"),
				"/message"
			}));
			GameObject datetimeObject = GameObject.Find(string.Concat(new object[]
			{
				"scroll_grid/info_",
				i.ToString("00"),
				"/datetime"
			}));
			// For the last row this lookup finds nothing, so only rows that exist are moved.
			GameObject nextRow = GameObject.Find("scroll_grid/info_" + (i + 1).ToString("00"));
			float height = messageObject.transform.localScale.y + datetimeObject.transform.localScale.y;
			float centerY = height / 2f - datetimeObject.transform.localPosition.y;
			BoxCollider detailCollider = row.transform.FindChild("detail_btn").GetComponent<BoxCollider>();
			this._SetColliderRange(detailCollider, height, centerY);
			if (nextRow != null)
			{
				Vector3 localPosition = nextRow.transform.localPosition;
				// Next row y = row y − message height − 50; a row at −100 with a message height of
				// 60 puts the next row at −210.
				localPosition.y = (-row.transform.localPosition.y + messageObject.transform.localScale.y + FRIEND_LINE_DIS) * -1f;
				nextRow.transform.localPosition = localPosition;
			}
		}
	}
}
