/*
 * Runs the friend menu page as a state machine whose states come in IN, LOOP and OUT triples, one
 * triple per sub page in _subPage. Dividing the state value by three picks the sub page that gets
 * UpdateSub, ExitStateSub and InitStateSub. Navigation methods store a destination in m_NextState
 * and step the current LOOP state to its OUT state. PlayIn and PlayOut are the entry and exit
 * hooks from the base page. Server work starts by creating a GameObject with a MenuPageFriendMono
 * component and sending it a method name; the SetInfo setters and the Finalize methods then store
 * the results and apply them to m_FriendInfo and the sub pages.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MenuPageFriend : MenuPageBase {
	/** パネル名 */
	public const string			BG_NAME = "menu_bg";

	/** ステート数 */
	private const int			STATE_UNIT_NUM = 3;

	/* cancel画面ファイル名 */
	private const string		CANCEL_OBJECT_NAME = "friend/friend_cancel";
	private const string		ACCOUNT_OBJECT_NAME = "friend/friend_account_setting";

	private const string		POPUP_PANEL_NAME = "Panel(POPUP)";
	public const string			DIALOG_GREETING_OBJECT_NAME = "friend/friend_dialog_greeting";

	// ページに表示するフレンドの数
	public const int			MENU_PAGE_FRIEND_MAX = 20;

	/** アニメーション名 */
	public const string			IN_ANIM_NAME = "menu_in";		// ページ遷移時Inアニメーション名
	public const string			OUT_ANIM_NAME = "menu_out";		// ページ遷移時Outアニメーション名

	private const string		IN_ANIM_POPUP_NAME = "scale_in";	// ポップアップウインドウ時Inアニメーション名
	private const string		OUT_ANIM_POPUP_NAME = "scale_out";	// ポップアップウインドウ時Outアニメーション名

	/// <summary>
	/// Each feature uses three consecutive values, IN, LOOP and OUT, starting at a multiple of
	/// three. Integer division by STATE_UNIT_NUM gives its sub page slot, for example CANCEL_LOOP 7
	/// / 3 = 2, and adding 1 to a LOOP value gives the OUT value of the same feature. New features
	/// must keep this grouping and stay before eSTATE_NUM.
	/// </summary>
	public enum EFriendPageState {
		/// <summary>
		/// In C#, (int)-1 / 3 truncates to 0, so while the state is NONE the Top sub page in slot 0
		/// is the one updated and exited.
		/// </summary>
		eSTATE_NONE = -1,
		eSTATE_TOP_IN = 0,							// TOP画面インスタート 0
		eSTATE_TOP_LOOP,							// 					  1
		eSTATE_TOP_OUT,								// 					  2

		eSTATE_ADMIN_IN,							// フレンド管理		  3
		eSTATE_ADMIN_LOOP,							// 					  4
		eSTATE_ADMIN_OUT,							// 					  5

		eSTATE_CANCEL_IN,							// フレンド削除		  6
		eSTATE_CANCEL_LOOP,							// 					  7
		eSTATE_CANCEL_OUT,							// 					  8

		eSTATE_SEARCH_IN,							// フレンド申請		  9
		eSTATE_SEARCH_LOOP,							// 					  10
		eSTATE_SEARCH_OUT,							// 					  11

		eSTATE_ACCOUNT_IN,							// 設定				  12
		eSTATE_ACCOUNT_LOOP,						// 					  13
		eSTATE_ACCOUNT_OUT,							// 					  14

		eSTATE_DETAIL_IN,							// 詳細				  15
		eSTATE_DETAIL_LOOP,							// 					  16
		eSTATE_DETAIL_OUT,							// 					  17

		eSTATE_INVITE_IN,							// 友達を招待する  	  18
		eSTATE_INVITE_LOOP,							// 					  19
		eSTATE_INVITE_OUT,							// 					  20

		eSTATE_REWARD_IN,							// 友達招待の報酬	  21
		eSTATE_REWARD_LOOP,							// 					  22
		eSTATE_REWARD_OUT,							// 				  	  23

		eSTATE_CDK_IN,								// CDK 				  24
		eSTATE_CDK_LOOP,							// 					  25
		eSTATE_CDK_OUT,								// 					  26


		/// <summary>
		/// 27 / 3 = 9 sizes the _subPage array; every added triple needs a matching slot filled in
		/// the constructor.
		/// </summary>
		eSTATE_NUM									// 27
	};

	/// <summary>
	/// Plain value type collected in m_RewardInfo through AddRewardInfo; the caller sets the
	/// fields, and this class does not read them.
	/// </summary>
	public struct RewardInfo {
		public int successNum;
		public bool isGet;
		public int cardId;
	};


	/* ページ内容を格納するサブページのクラスのポインタ */
	MenuPageFriendSub[]			_subPage = new MenuPageFriendSub[(int)EFriendPageState.eSTATE_NUM / STATE_UNIT_NUM];

	/* 状態 */
	private	EFriendPageState	m_State;
	/// <summary>
	/// Several Go methods compare against m_NextState, so repeated calls toward the same page start
	/// no second transition. m_ReturnState is saved by SetReturnState and read by BackFromDetail.
	/// </summary>
	private	EFriendPageState	m_NextState;
	private EFriendPageState	m_ReturnState;

	/* フレンド情報 */
	private List<InfoMenuPageFriendList>	m_FriendInfo;

	/* フレンド申請結果 */
	private CommonDefine.EFriendApplyResult[] m_ApplyResult;
	/// <summary>
	/// Decides how GoApplyFinalize reads m_ApplyResult: GoExecApplyAll sets it to true and GoApply
	/// sets it to false.
	/// </summary>
	private bool				m_IsApplyAll; // 一括申請かどうか

	/* 詳細画面情報 */
	private int	m_SelectedCard;
	/// <summary>
	/// GoDetail sets both card values together before it changes state.
	/// </summary>
	private int	m_SelectedCardNo;

	/* バナー情報 */
	private BannerData	m_BannerData;

	/* 招待管理情報 */
	private int		m_ManageInfoId;
	private bool	m_IsInviteIdUsed;
	private string	m_InviteText;
	private int		m_SuccessNum;
	private string	m_StartDate;
	private string	m_EndDate;
	private int		m_PresentItemId;
	private int		m_PresentItemNum;

	/* 報酬情報 */
	private List<RewardInfo>	m_RewardInfo;


	/* 招待した友達の招待登録結果 */
	private InviteResultType	m_ResultType;
	/* 招待した友達の成功人数により送られるカードのリスト */
	private List<int>	m_PresentCardId;

	/* 移動判定するオブジェクトの制御用 */
	private Transform	m_PanelTrans;	// スクロールさせるパネルのTrans
	private Transform	m_ColliderTrans;// 移動判定のColliderのAdjust checkerのTrans
	private BoxCollider	m_Collider;		// 移動判定のCollider
	/// <summary>
	/// Reference point for the movement-check collider; UpdateColliderPos keeps its x and z and
	/// derives only y from it.
	/// </summary>
	private Vector3		m_BasicPosition;// 移動判定のColliderの初期位置
	
	/* 結果ウィンドウ */
	public string result_msg = "链接错误";
	public string cdk_code = string.Empty;

	// endに移動させるために追加
	private bool m_route;

    public bool showDialog;


	//==============================================//
	// Constructor
	//==============================================//
	public MenuPageFriend () {
		// Starting at NONE means the first _ChangeState exits the Top sub page (slot 0) before it
		// enters the requested state.
		m_State = EFriendPageState.eSTATE_NONE;
		m_NextState = EFriendPageState.eSTATE_NONE;
		// ADMIN_IN is the fallback target for BackFromDetail when SetReturnState was never called.
		m_ReturnState = EFriendPageState.eSTATE_ADMIN_IN;

		// Each sub page sits at its IN value divided by three, for example ADMIN_IN 3 gives slot 1
		// and CDK_IN 24 gives slot 8. All nine slots are filled, so every state from NONE to
		// CDK_OUT maps to a sub page.
		_subPage[(int)EFriendPageState.eSTATE_TOP_IN		/ STATE_UNIT_NUM]	= new MenuPageFriendSubTop(this);
		_subPage[(int)EFriendPageState.eSTATE_ADMIN_IN		/ STATE_UNIT_NUM]	= new MenuPageFriendSubAdmin(this);
		_subPage[(int)EFriendPageState.eSTATE_CANCEL_IN		/ STATE_UNIT_NUM]	= new MenuPageFriendSubCancel(this);
		_subPage[(int)EFriendPageState.eSTATE_SEARCH_IN		/ STATE_UNIT_NUM]	= new MenuPageFriendSubSearch(this);
		_subPage[(int)EFriendPageState.eSTATE_ACCOUNT_IN	/ STATE_UNIT_NUM]	= new MenuPageFriendSubAccount(this);
		_subPage[(int)EFriendPageState.eSTATE_DETAIL_IN		/ STATE_UNIT_NUM]	= new MenuPageFriendSubDetail(this);
		_subPage[(int)EFriendPageState.eSTATE_INVITE_IN		/ STATE_UNIT_NUM]	= new MenuPageFriendSubInvite(this);
		_subPage[(int)EFriendPageState.eSTATE_REWARD_IN		/ STATE_UNIT_NUM]	= new MenuPageFriendSubReward(this);
        _subPage[(int)EFriendPageState.eSTATE_CDK_IN        / STATE_UNIT_NUM]   = new MenuPageCDK(this);



		m_FriendInfo = null;
		// Five result slots, written by SetInfoMenuPageFriendResults and read by index in
		// GoApplyFinalizeSub; valid indexes are 0 to 4.
		m_ApplyResult = new CommonDefine.EFriendApplyResult[5];

		m_IsApplyAll = false;
	}

	//==============================================//
	// アクセサ
	//==============================================//
	public EFriendPageState State { get { return m_State; } set { m_State = value; } }
	public EFriendPageState NextState { get { return m_NextState; } set { m_NextState = value; } }

	/// <summary>
	/// Expose the base-class page and background objects to code that holds this instance, such as
	/// the sub pages built in the constructor.
	/// </summary>
	public GameObject PageObject { get { return m_PageObject; } set { m_PageObject = value; } }
	public GameObject BgObject { get { return m_BgObject; } set { m_BgObject = value; } }

	public List<InfoMenuPageFriendList> FriendInfo { get { return m_FriendInfo; } set { m_FriendInfo = value; } }

	public CommonDefine.EFriendApplyResult[] ApplyResult { get { return m_ApplyResult; } }

	public int	   SelectedCard			{ get { return m_SelectedCard;} set { m_SelectedCard = value; } }
	public int	   SelectedCardNo		{ get { return m_SelectedCardNo; } set { m_SelectedCardNo = value; } }

	public int		GetPoint			{ get; set; }		// 獲得アクセス値(フレンド申請用)
	public int		FriendIndex			{ get; set; }		// 削除アクセス値(フレンド申請用) ★選択したフレンドインデックス
	/// <summary>
	/// CancelResult and FriendResult are reset to 0 before each matching request, and a later
	/// SetInfo setter call overwrites them.
	/// </summary>
	public int		CancelResult		{ get; set; }		// 削除アクセス値(フレンド申請用)
	public int		FriendResult		{ get; set; }		// アクセス値(フレンド申請用)

	public BannerData bannerData		{ get { return m_BannerData; } set { m_BannerData = value; } }

	public int		manageInfoId		{ get { return m_ManageInfoId; } set { m_ManageInfoId = value; } }
	public bool		isInviteIdUsed		{ get { return m_IsInviteIdUsed; } set { m_IsInviteIdUsed = value; } }
	public string	inviteText			{ get { return m_InviteText; } set { m_InviteText = value; } }
	public int		successNum			{ get { return m_SuccessNum; } set { m_SuccessNum = value; } }
	public string	startDate			{ get { return m_StartDate; } set { m_StartDate = value; } }
	public string	endDate				{ get { return m_EndDate; } set { m_EndDate = value; } }
	public int		presentItemId		{ get { return m_PresentItemId; } set { m_PresentItemId = value; } }
	public int		presentItemNum		{ get { return m_PresentItemNum; } set { m_PresentItemNum = value; } }

	public List<RewardInfo> rewardInfo	{ get { return m_RewardInfo; } set { m_RewardInfo = value; } }

	/* 招待した友達の招待登録結果 */
	public InviteResultType resultType	{ get { return m_ResultType; } set { m_ResultType = value; } }
	/* 招待した友達の成功人数により送られるカードのリスト */
	public List<int> presentCardId		{ get { return m_PresentCardId; } set { m_PresentCardId = value; } }


	public Transform panelTrans			{ get { return m_PanelTrans; } set { m_PanelTrans = value; } }
	public Transform colliderTrans		{ get { return m_ColliderTrans; } set { m_ColliderTrans = value; } }
	public BoxCollider collider			{ get { return m_Collider; } set { m_Collider = value; } }
	public Vector3 basicPosition		{ get { return m_BasicPosition; } set { m_BasicPosition = value; } }

	//==============================================//
	// Destructor
	//==============================================//
	~MenuPageFriend () {
	}
	
	//==============================================//
	// Update関数
	//==============================================//
	public override void Update() {
		// Only the sub page that owns the current state is ticked; at NONE, -1 / 3 is 0 and the
		// Top sub page runs.
		_subPage[(int)m_State/STATE_UNIT_NUM].UpdateSub();
	}

	//==============================================//
	//  In アニメーション再生指示
	//	@param pageStateIndex:次に開始するステート
	//==============================================//
	override public void PlayIn(int pageStateIndex) {
		// The shared FriendList singleton is emptied on every page entry, before the first state's
		// InitStateSub.
		FriendList.Instance().ClearFriendList();

		// pageStateIndex must be between -1 and 26, because it is cast without a check; for
		// example 27 / 3 = 9 would index past the nine sub pages and throw.
		_ChangeState((EFriendPageState)pageStateIndex);
	}

	//==============================================//
	//  Out アニメーション再生指示
	//	@param : void
	//	@return : void
	//==============================================//
	override public void PlayOut() {

		// Clearing the destination first marks this as leaving the whole page rather than moving
		// to another sub page. Only LOOP states move to their OUT state; a page still in an IN or
		// OUT state is left unchanged.
		m_NextState = EFriendPageState.eSTATE_NONE;
		switch(m_State) {

		case EFriendPageState.eSTATE_TOP_LOOP:
			_ChangeState(EFriendPageState.eSTATE_TOP_OUT);
			break;
		case EFriendPageState.eSTATE_ADMIN_LOOP:
			_ChangeState(EFriendPageState.eSTATE_ADMIN_OUT);
			break;
		case EFriendPageState.eSTATE_CANCEL_LOOP:
			_ChangeState(EFriendPageState.eSTATE_CANCEL_OUT);
			break;
		case EFriendPageState.eSTATE_SEARCH_LOOP:
			_ChangeState(EFriendPageState.eSTATE_SEARCH_OUT);
			break;
		case EFriendPageState.eSTATE_ACCOUNT_LOOP:
			_ChangeState(EFriendPageState.eSTATE_ACCOUNT_OUT);
			break;
		case EFriendPageState.eSTATE_DETAIL_LOOP:
			_ChangeState(EFriendPageState.eSTATE_DETAIL_OUT);
			break;
		case EFriendPageState.eSTATE_INVITE_LOOP:
			_ChangeState(EFriendPageState.eSTATE_INVITE_OUT);
			break;
		case EFriendPageState.eSTATE_REWARD_LOOP:
			_ChangeState(EFriendPageState.eSTATE_REWARD_OUT);
			break;
        case EFriendPageState.eSTATE_CDK_LOOP:
            _ChangeState(EFriendPageState.eSTATE_CDK_OUT);
            break;
            
		default:
			break;
		}
	}
	//==============================================//
	//  ページオブジェクトが消滅済みかチェック
	//	@param : void
	//	@return : bool	消滅済みならtrue
	//==============================================//
	override public bool IsObjectDestroy() {
		// Unity's overloaded equality makes a destroyed GameObject compare equal to null, so this
		// returns true both before creation and after destruction.
		return m_PageObject == null;
	}
	//==============================================//
	//  In アニメーション中かチェック
	//	@param : void
	//	@return : bool
	//==============================================//
	override public bool IsPlayIn() {
		// Only the Top entry state counts as playing in; the IN states of the other sub pages
		// return false.
		if(m_State == EFriendPageState.eSTATE_TOP_IN) {
			return true;
		}

		return false;
	}
	//==============================================//
	//  Out アニメーション中かチェック
	//	@param : void
	//	@return : bool
	//==============================================//
	override public bool IsPlayOut() {
		// Any of the nine OUT states counts, whether the whole page is leaving or it is only
		// switching sub pages.
		if(m_State == EFriendPageState.eSTATE_TOP_OUT || 
			m_State == EFriendPageState.eSTATE_ADMIN_OUT ||
			m_State == EFriendPageState.eSTATE_CANCEL_OUT ||
			m_State == EFriendPageState.eSTATE_SEARCH_OUT ||
			m_State == EFriendPageState.eSTATE_ACCOUNT_OUT ||
			m_State == EFriendPageState.eSTATE_DETAIL_OUT ||
			m_State == EFriendPageState.eSTATE_INVITE_OUT ||
			m_State == EFriendPageState.eSTATE_REWARD_OUT || 
			m_State == EFriendPageState.eSTATE_CDK_OUT) {
			return true;
		}
		
		return false;
	}

	//==============================================//
	//  ステートを切り替える(サブステートとの同期処理付き)
	//	@param : EFriendPageState state
	//	@return : void
	//==============================================//
	public void _ChangeState(EFriendPageState state) {
		// 切り替え前サブステートの後処理
		_subPage[(int)m_State/STATE_UNIT_NUM].ExitStateSub();

		// Exit runs on the old state's sub page before this assignment, and Init runs on the new
		// one after it. From ADMIN_LOOP 4 to ADMIN_OUT 5 both calls go to slot 1, so one sub page
		// sees both.
		m_State = state;

		// 切り替え後サブステートの初期化処理
		_subPage[(int)m_State/STATE_UNIT_NUM].InitStateSub();
	}

	//==============================================//
	// フレンドトップへ移動
	//==============================================//
	public void GoTop(bool m_route) {
		// Only LOOP states outside Top are accepted, so calls made during an IN or OUT animation,
		// or while already on Top, are ignored.
		if(m_State == EFriendPageState.eSTATE_ADMIN_LOOP || 
			m_State == EFriendPageState.eSTATE_CANCEL_LOOP ||
			m_State == EFriendPageState.eSTATE_SEARCH_LOOP ||
			m_State == EFriendPageState.eSTATE_ACCOUNT_LOOP || 
			m_State == EFriendPageState.eSTATE_DETAIL_LOOP ||
			m_State == EFriendPageState.eSTATE_INVITE_LOOP ||
			m_State == EFriendPageState.eSTATE_REWARD_LOOP ||
            m_State == EFriendPageState.eSTATE_CDK_LOOP) {
			
			// This parameter hides the m_route field. True plays the decide sound and false plays
			// the cancel sound.
			if(m_route == true) {
				SoundCommon.PlaySound("sound_sys_decide",false);
			}else {
				SoundCommon.PlaySound("sound_sys_cancel",false);
			}

			m_NextState = EFriendPageState.eSTATE_TOP_IN;
			// Top is recorded as the destination, and adding 1 turns the LOOP state into the OUT
			// state of the same sub page.
			_ChangeState(m_State + 1);
		}
	}

	//==============================================//
	// フレンド管理へ移動
	//==============================================//
	public void GoAdmin() {
		m_NextState = EFriendPageState.eSTATE_ADMIN_IN;
		// There is no LOOP check here, so m_State is expected to be a LOOP state; for example
		// SEARCH_LOOP 10 becomes SEARCH_OUT 11.
		_ChangeState(m_State + 1);
	}

	//==============================================//
	// フレンド申請から移動
	//==============================================//
	public void GoAdminFirst() {
		// Runs only when the scene has no object named MenuPageFriendMono. It exits the current
		// sub page without setting a new state, then sends the friend list request to a fresh
		// MenuPageFriendMono.
		if (GameObject.Find("MenuPageFriendMono") == null) {

			_subPage[(int)m_State/STATE_UNIT_NUM].ExitStateSub();

			GameObject obj = new GameObject();
			obj.AddComponent<MenuPageFriendMono>();

			obj.SendMessage("GetFriendList");
		}
	}

	//==============================================//
	// フレンド申請から招待ページへ移動
	//==============================================//
	public void GoGreeting(int index) {
		//通信クラスにアクセスポイントと招待状メッセージを渡す
		GameObject obj = new GameObject();
		obj.AddComponent<MenuPageFriendMono>();

		// SendMessage calls the named method on the new object's components and passes the friend
		// index as its argument.
		obj.SendMessage("Greeting", index);
	}

	//==============================================//
	// 申請済みキャンセル
	//==============================================//
	public void GoCancelApply(int index) {
		// 選択したフレンドのインデックス
		FriendIndex = index;
		// index must be valid in m_FriendInfo, because the friend name for the confirmation text
		// is read from it.
		OpenDialog("friend/friend_confirm_cancel_apply", "取消向" + m_FriendInfo[index].friendName + TextData.GetTextByID(200017));
	}
	public void GoCancelApplyOK() {
		// The dialog closes before the request is sent, and FriendResult goes back to 0 so an
		// older result is not mistaken for this one.
		MenuUtility.CloseDialog(m_DialogObject, string.Empty);

		// アクセス
		this.FriendResult = 0;
		GameObject obj = new GameObject();
		obj.AddComponent<MenuPageFriendMono>();

		obj.SendMessage("CancelApply", FriendIndex);
	}
	public void GoCancelApplyFinalize() {

		// フレンド申請ページへの反映処理(メモリの開放と表示を戻す処理)
		MenuPageFriendSubAdmin subPage = (MenuPageFriendSubAdmin)_subPage[(int)EFriendPageState.eSTATE_ADMIN_IN/STATE_UNIT_NUM];

		// The admin rows are cleared before the list changes, so the rebuild below starts from an
		// empty view.
		subPage.ClearFriendList();
		// List、削除した項目をリストから消し順番を詰める
		if(m_FriendInfo.Count <= 1) {
			m_FriendInfo.Clear();
		}else {
			m_FriendInfo.RemoveAt(FriendIndex);
		}
		for(int i = 0; i < m_FriendInfo.Count; i++) {
			m_FriendInfo[i].index = i;
		}

		MenuUtility.CloseDialog(m_DialogObject, string.Empty);

		// With no applications left, the page heads back to Top; otherwise the admin list is
		// rebuilt from the shortened m_FriendInfo.
		if(m_FriendInfo.Count == 0) {
			// 申請が無くなった場合
			m_NextState = EFriendPageState.eSTATE_TOP_IN;
			_ChangeState(m_State + 1);
		}else {
			subPage.MakeFriendList();
		}
	}

	public void GoPending(int index) {
		// 選択したフレンドのインデックス
		FriendIndex = index;
		OpenDialog("friend/friend_confirm_approve", "同意" + m_FriendInfo[index].friendName + TextData.GetTextByID(200019));
	}
	public void GoExecApprove() {
		// The pending application count drops by one and the footer balloon is updated before the
		// request goes out.
		DataManager.Instance().playerData.friendApplyNum -= 1;

		MenuManager.Instance().header.SetBallonNum(DataManager.Instance().playerData.friendApplyNum,
		                                           MenuHeader.EFooterButtonType.eTYPE_FRIEND);


		MenuUtility.CloseDialog(m_DialogObject, string.Empty);
		// アクセス
		this.FriendResult = 0;
		GameObject obj = new GameObject();
		obj.AddComponent<MenuPageFriendMono>();
		
		obj.SendMessage("Approve", FriendIndex);
	}
	public void GoApproveFinalize() {

		CameraMask.Instance().CameraMaskAllOn();

		MenuPageFriendSubAdmin subPage = (MenuPageFriendSubAdmin)_subPage[(int)EFriendPageState.eSTATE_ADMIN_IN/STATE_UNIT_NUM];
		// friendState 1 marks the entry as approved, while GoApplyFinalizeSub uses 2 for a sent
		// application. Only this row's approve button is swapped for the greeting button; the list
		// is not rebuilt.
		m_FriendInfo[FriendIndex].friendState = 1;
        MenuUtility.CloseDialog(null, string.Empty);

		subPage.ChangeButton(FriendIndex, "btn_approval_pending", "btn_greeting");
	}

	public void GoCancelApprove() {
		MenuUtility.CloseDialog(m_DialogObject, string.Empty);
		// アクセス
		this.FriendResult = 0;
		GameObject obj = new GameObject();
		obj.AddComponent<MenuPageFriendMono>();
		
		obj.SendMessage("CancelApprove", FriendIndex);
	}
	public void GoCancelApproveFinalize() {
		CameraMask.Instance().CameraMaskAllOn();

		// フレンド管理ページへの反映処理(メモリの開放と表示を戻す処理)
		MenuPageFriendSubAdmin subPage = (MenuPageFriendSubAdmin)_subPage[(int)EFriendPageState.eSTATE_ADMIN_IN / STATE_UNIT_NUM];
		
		// Same clearing, removal and renumbering as GoCancelApplyFinalize.
		subPage.ClearFriendList();
		// List、削除した項目をリストから消し順番を詰める
		if (m_FriendInfo.Count <= 1)
		{
			m_FriendInfo.Clear();
		}
		else
		{
			m_FriendInfo.RemoveAt(FriendIndex);
		}
		for (int i = 0; i < m_FriendInfo.Count; i++)
		{
			m_FriendInfo[i].index = i;
		}
		
		MenuUtility.CloseDialog(m_DialogObject, string.Empty);
		
		// Unlike the cancel-application path, an emptied list leads to the friend list state
		// (CANCEL_IN) rather than Top.
		if (m_FriendInfo.Count == 0)
		{
			// 申請が無くなった場合
			m_NextState = EFriendPageState.eSTATE_CANCEL_IN;
			_ChangeState(m_State + 1);
		}
		else
		{
			subPage.MakeFriendList();
		}
	}

	//==============================================//
	// フレンド一覧へ移動
	//==============================================//
	public void GoCancel() {
		m_NextState = EFriendPageState.eSTATE_CANCEL_IN;
		_ChangeState(m_State + 1);
	}

	//==============================================//
	// フレンド削除確認ダイアログを開く
	//==============================================//
	public void GoCancelFriend(int index) {
		// Masking on the 2D camera layer is switched off before the confirmation opens;
		// GoCancelFinalize turns all masks back on.
		CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
		// 選択したフレンドのインデックス
		FriendIndex = index;
		OpenDialog(	"friend/friend_confirm_cancel");
	}
	
	public void GoExecCancelFriend() {
		MenuUtility.CloseDialog(m_DialogObject, string.Empty);
		// アクセス
		this.CancelResult = 0;
		GameObject obj = new GameObject();
		obj.AddComponent<MenuPageFriendMono>();
		
		obj.SendMessage("Cancel", FriendIndex);
	}
	
	public void GoCancelFinalize() {
		CameraMask.Instance().CameraMaskAllOn();
		// List、削除した項目をリストから消し順番を詰める
		if(m_FriendInfo.Count <= 1){
			m_FriendInfo.Clear();
		}else{
			m_FriendInfo.RemoveAt(FriendIndex);
		}
		for(int i = 0; i < m_FriendInfo.Count; i++) {
			m_FriendInfo[i].index = i;
		}

		MenuUtility.CloseDialog(m_DialogObject, string.Empty);

		m_NextState = EFriendPageState.eSTATE_CANCEL_IN;
		_ChangeState(m_State + 1);
	}

	//==============================================//
	// フレンド申請へ移動
	//==============================================//
	public void GoSearch() {
		// The guard skips a repeat while search is already the destination. The friend list is
		// dropped to null here, so code that reads m_FriendInfo before new results arrive must
		// allow for null.
		if(m_NextState != EFriendPageState.eSTATE_SEARCH_IN) {
			if(m_FriendInfo != null){
				m_FriendInfo.Clear();
				m_FriendInfo = null;
			}
			m_NextState = EFriendPageState.eSTATE_SEARCH_IN;
			_ChangeState(m_State + 1);
		}
	}
	
	//==============================================//
	// CDKへ移動
	//==============================================//
	public void GoCDK() {
		
		// The guard stops a second tap from stepping the state again while CDK is already the
		// destination.
		if(m_NextState != EFriendPageState.eSTATE_CDK_IN) {
			
			m_NextState = EFriendPageState.eSTATE_CDK_IN;
			_ChangeState(m_State + 1);
		}
	}
	
	//==============================================//
	// アカウント管理へ移動
	//==============================================//
	public void GoAccount() {
		if(m_NextState != EFriendPageState.eSTATE_ACCOUNT_IN) {
			m_NextState = EFriendPageState.eSTATE_ACCOUNT_IN;
			_ChangeState(m_State + 1);
		}
	}
	
	//==============================================//
	// デッキ詳細画面へ移動
	//==============================================//
	public void GoDetail(int cardID, int cardNo) {
		SoundCommon.PlaySound("sound_sys_decide",false);

		m_SelectedCard = cardID;
		m_SelectedCardNo = cardNo;
		// The card values are stored before the state changes, so they are already set when the
		// detail state starts.
		m_NextState = EFriendPageState.eSTATE_DETAIL_IN;
		_ChangeState(m_State + 1);
	}
	//==============================================//
	// デッキ詳細画面からの戻り先へ移動
	//==============================================//
	public void BackFromDetail() {
		// The destination is the state saved by SetReturnState, or ADMIN_IN when none was saved.
		m_NextState = m_ReturnState;
		_ChangeState(m_State + 1);
	}
	//==============================================//
	// デッキ詳細画面からの戻り先を保存
	//==============================================//
	public void SetReturnState() {
		// The current state is stored as it is; if it is a LOOP value, BackFromDetail later
		// records that LOOP value as the destination.
		m_ReturnState = m_State;
	}

	//==============================================//
	// 推薦ユーザー検索
	//==============================================//
	public void GoRecommend() {
		GameObject obj = new GameObject();
		obj.AddComponent<MenuPageFriendMono>();

		obj.SendMessage("SearchRecommendFriend");
	}
	//==============================================//
	// IDでの検索
	//==============================================//
	public void GoSearchID() {
		// The page object must be built and must have a child named id_search_input with a
		// UIInput.
		UIInput searchInput = m_PageObject.transform.FindChild("id_search_input").GetComponent<UIInput>();

		Debug.Log(searchInput.text);

		// Non-numeric text such as "12a", empty text, or a value beyond the Int32 range throws and
		// is caught as 0. An invalid input and an ID of 0 therefore both lead to the error dialog.
		int searchID = 0;
		try{
			searchID = Convert.ToInt32(searchInput.text);
		}catch{
			searchID = 0;
		}
		
		if(searchID == 0) {
			// 入力エラー
			OpenMessageDialog( TextData.GetTextByID(200053));
			SoundCommon.PlaySound("sound_sys_cancel",false);
		}else {
			SoundCommon.PlaySound("sound_sys_decide",false);
			
			GameObject obj = new GameObject();
			obj.AddComponent<MenuPageFriendMono>();

			obj.SendMessage("SearchFriendID", searchID);
		}
	}
	//==============================================//
	// 検索画面に戻る時の処理
	//==============================================//
	public void GoDispID() {
		MenuPageFriendSubSearch subPage = (MenuPageFriendSubSearch)_subPage[(int)EFriendPageState.eSTATE_SEARCH_IN/STATE_UNIT_NUM];
		subPage.MakeRecommendFriend();
	}
	//==============================================//
	// 検索したフレンドにフレンド申請
	//==============================================//
	public void GoApply(int index) {
		// A single application uses result slot 0, which GoApplyFinalize reads back together with
		// FriendIndex.
		FriendIndex = index;
		m_IsApplyAll = false;
		GameObject obj = new GameObject();
		obj.AddComponent<MenuPageFriendMono>();

		obj.SendMessage("ApplyFriend", FriendIndex);
	}

	//==============================================//
	// 検索したフレンドにフレンド申請後メソッド
	//==============================================//
	public void GoApplyFinalize() {
		MenuPageFriendSubSearch subPage = (MenuPageFriendSubSearch)_subPage[(int)EFriendPageState.eSTATE_SEARCH_IN/STATE_UNIT_NUM];
		// In apply-all mode, result slot i belongs to friend i and each entry's updates are
		// applied, then one fixed summary text is shown. A single application shows the message
		// built for FriendIndex instead.
		if (this.m_IsApplyAll)
		{
			string msg = string.Empty;
			for (int i = 0; i < this.m_FriendInfo.Count; i++)
			{
				msg += GoApplyFinalizeSub(i, i, subPage);
			}
			
			OpenMessageApplyAllResult(TextData.GetTextByID(200071));
		}
		else
		{
			OpenMessageApplyAllResult(GoApplyFinalizeSub(this.FriendIndex, 0, subPage));
		}
	}

	string GoApplyFinalizeSub(int fid, int rid, MenuPageFriendSubSearch page)
	{
		string msg = string.Empty;
		// On success the search row is updated and friendState is set to 2. The two error codes
		// each produce a notice with the friend's name, and any other result gives an empty
		// string.
		if (this.ApplyResult[rid] == CommonDefine.EFriendApplyResult.eFRIEND_APPLY_RESULT_SUCCESS) {
			
			// 成功
			page.ApplyFriendFinalize(fid);
			m_FriendInfo[fid].friendState = 2;
			msg = "向" + m_FriendInfo[fid].friendName + TextData.GetTextByID(200015) + "\n";
		} else if (this.ApplyResult[rid] == CommonDefine.EFriendApplyResult.eFRIEND_APPLY_RESULT_ERROR1) {
			// 既に申請済み
			msg = m_FriendInfo[fid].friendName + TextData.GetTextByID(200048) + "\n";
		} else if (this.ApplyResult[rid] == CommonDefine.EFriendApplyResult.eFRIEND_APPLY_RESULT_ERROR2) {
			// 既にフレンド登録済み
			msg = m_FriendInfo[fid].friendName + TextData.GetTextByID(200052) + "\n";
		}
		return msg;
	}

	public void GoApplyAll()
	{
		// This only opens the confirmation; GoExecApplyAll sends the request.
		this.OpenDialog("friend/friend_confirm_apply_all");
	}

	//Reset
	public void GocdkReSet(){
		// Clears the same input field that GoSearchID and GocdkDefine read.
		UIInput searchInput = m_PageObject.transform.FindChild("id_search_input").GetComponent<UIInput>();
		searchInput.text = "";
		
	}

	public void GocdkDefine(){
		
		UIInput searchInput = m_PageObject.transform.FindChild("id_search_input").GetComponent<UIInput>();

		GameObject obj = new GameObject();
		obj.AddComponent<MenuPageFriendMono>();
		// The input text is passed as the CDK argument with no local check.
		obj.SendMessage("CDK", searchInput.GetComponent<UIInput>().text );
	}

	public void GoExecApplyAll()
	{
		// The flag is set before the request, so GoApplyFinalize later walks all entries instead
		// of using FriendIndex.
		this.m_IsApplyAll = true;
		GameObject obj = new GameObject();
		obj.AddComponent<MenuPageFriendMono>();
		obj.SendMessage("ApplyAllFriend");
	}

	//==============================================//
	// ダイアログを開く
	//==============================================//
	public void OpenDialog(string fileName, string msg = ""){

		// dialogObject is reused while it is set. Otherwise the scene is searched for an object
		// with the file name, and the prefab is loaded under the popup panel only if none is
		// found, so that panel must exist then.
		if (dialogObject == null) {
			dialogObject = GameObject.Find(fileName);
			GameObject PopUpPanel = GameObject.Find(POPUP_PANEL_NAME);
			if (dialogObject == null) {
				dialogObject = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/"+fileName, PopUpPanel.transform, fileName);
			}
		}

		// With a message, the UILabel is hidden and a UISysFontLabel is added once and reused. It
		// shows the text in black, size 35, bold and left aligned, the label is shifted by -1 on
		// z, and the plain label's text is cleared.
		if (!string.IsNullOrEmpty(msg)) {
			UILabel dialogText = dialogObject.transform.FindChild("text").GetComponent<UILabel>();
			UISysFontLabel textYu = dialogText.GetComponent<UISysFontLabel>();
			if (textYu == null) {
				dialogText.gameObject.AddComponent<UISysFontLabel>();
				textYu = dialogText.GetComponent<UISysFontLabel>();
			}
			dialogText.enabled = false;
			textYu.AppleFontName = string.Empty;
			textYu.Text = msg;
			textYu.color = new Color(0f, 0f, 0f, 1f);
			textYu.FontSize = 35;
			textYu.pivot = dialogText.pivot;
			textYu.IsBold = true;
			textYu.Alignment = SysFont.Alignment.Left;
			Vector3 vec = dialogText.transform.localPosition;
			vec.z -= 1;
			dialogText.transform.localPosition = vec;
			dialogText.text = string.Empty;
		}
		// scale_in plays only if the dialog has an Animation with that clip. In that case an
		// ObnerenAnimation component is required, and its stop type is reset before playing.
		if (dialogObject.GetComponent<Animation>() != null) {
			AnimationClip inClip = dialogObject.animation.GetClip(IN_ANIM_POPUP_NAME);
			if (inClip != null) {
				ObnerenAnimation c = dialogObject.GetComponent<ObnerenAnimation>();
				c.SetStopType(ObnerenAnimation.EStopType.eTYPE_NONE);
				dialogObject.animation.Play(IN_ANIM_POPUP_NAME);
			}
		}
	}

	//==============================================//
	// 招待メッセージダイアログを開く
	//==============================================//
	public void OpenGreetingDialog(string fileName, int index) {
		
		if (dialogObject == null) {
			dialogObject = GameObject.Find(fileName);
			GameObject PopUpPanel = GameObject.Find(POPUP_PANEL_NAME);
			if (dialogObject == null) {
				dialogObject = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/"+fileName, PopUpPanel.transform, fileName);
			}
		}

		// A positive GetPoint shows the friend name plus the earned-point text with GetPoint
		// inserted, and index must then be valid in m_FriendInfo. Zero or less writes a fixed text
		// on the plain label.
		if(GetPoint > 0) {
			UILabel dialogText = dialogObject.transform.FindChild("text").GetComponent<UILabel>();
			UISysFontLabel textYu = dialogText.GetComponent<UISysFontLabel>();
			if (textYu == null) {
				dialogText.gameObject.AddComponent<UISysFontLabel>();
				textYu = dialogText.GetComponent<UISysFontLabel>();
			}
			dialogText.enabled = false;
			textYu.AppleFontName = string.Empty;
			textYu.Text = m_FriendInfo[index].friendName + TextData.GetTextByID(200057) + "\n" + Utility.ConvertTagToString(TextData.GetTextByID(200058), GetPoint.ToString(), ETagType.eTAG_STRING, 0);
			textYu.color = new Color(0f, 0f, 0f, 1f);
			textYu.FontSize = 35;
			textYu.pivot = dialogText.pivot;
			textYu.IsBold = true;
			textYu.Alignment = SysFont.Alignment.Left;
			Vector3 vec = dialogText.transform.localPosition;
			vec.z -= 1;
			dialogText.transform.localPosition = vec;
			dialogText.text = string.Empty;
		} else {
			dialogObject.transform.FindChild("text").GetComponent<UILabel>().text = TextData.GetTextByID(200080);
		}
		if(dialogObject.GetComponent<Animation>() != null) {
			AnimationClip inClip = dialogObject.animation.GetClip(IN_ANIM_POPUP_NAME);
			if(inClip != null) {
				ObnerenAnimation c = dialogObject.GetComponent<ObnerenAnimation>();
				c.SetStopType(ObnerenAnimation.EStopType.eTYPE_NONE);
				dialogObject.animation.Play(IN_ANIM_POPUP_NAME);
			}
		}
	}

	//==============================================//
	// 簡易ダイアログを開く
	//==============================================//
	public void OpenMessageDialog(string msg) {
		// Plain messages reuse the greeting dialog prefab. If dialogObject is already set, that
		// object receives the text whatever prefab it came from.
		string fileName = DIALOG_GREETING_OBJECT_NAME;

		if (dialogObject == null) {
			dialogObject = GameObject.Find(fileName);
			GameObject PopUpPanel = GameObject.Find(POPUP_PANEL_NAME);
			if (dialogObject == null) {
				dialogObject = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/"+fileName, PopUpPanel.transform, fileName);
			}
		}

		dialogObject.transform.FindChild("text").GetComponent<UILabel>().text = msg;
		
		if(dialogObject.GetComponent<Animation>() != null){
			AnimationClip inClip = dialogObject.animation.GetClip(IN_ANIM_POPUP_NAME);
			if(inClip != null){
				ObnerenAnimation c = dialogObject.GetComponent<ObnerenAnimation>();
				c.SetStopType(ObnerenAnimation.EStopType.eTYPE_NONE);
				dialogObject.animation.Play(IN_ANIM_POPUP_NAME);
			}
		}
	}

	//==============================================//
	// 共有完了ダイアログを開く
	//==============================================//
	public void OpenMessageShare() {

		// Shares the same dialogObject field, so an open dialog of another kind is animated in
		// place of the share prefab.
		string fileName = "share/evolution_share_complete";
		if (dialogObject == null) {
			dialogObject = GameObject.Find(fileName);
			GameObject PopUpPanel = GameObject.Find(POPUP_PANEL_NAME);
			if (dialogObject == null) {
				dialogObject = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/"+fileName, PopUpPanel.transform, fileName);
			}
		}
		if(dialogObject.GetComponent<Animation>() != null){
			AnimationClip inClip = dialogObject.animation.GetClip(IN_ANIM_POPUP_NAME);
			if(inClip != null){
				ObnerenAnimation c = dialogObject.GetComponent<ObnerenAnimation>();
				c.SetStopType(ObnerenAnimation.EStopType.eTYPE_NONE);
				dialogObject.animation.Play(IN_ANIM_POPUP_NAME);
			}
		}
	}

	public void OpenMessageApplyAllResult(string msg)
	{
		string fileName = "friend/friend_dialog_apply_all_result";
		if (dialogObject == null)
		{
			dialogObject = GameObject.Find(fileName);
			GameObject PopUpPanel = GameObject.Find(POPUP_PANEL_NAME);
			if (dialogObject == null)
			{
				dialogObject = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/" + fileName, PopUpPanel.transform, fileName);
			}
		}
		// Always swaps the plain label for the system-font label, the same way OpenDialog does
		// when it is given a message.
		UILabel dialogText = dialogObject.transform.FindChild("text").GetComponent<UILabel>();
		UISysFontLabel textYu = dialogText.GetComponent<UISysFontLabel>();
		if (textYu == null)
		{
			dialogText.gameObject.AddComponent<UISysFontLabel>();
			textYu = dialogText.GetComponent<UISysFontLabel>();
		}
		dialogText.enabled = false;
		textYu.AppleFontName = string.Empty;
		textYu.Text = msg;
		textYu.color = new Color(0f, 0f, 0f, 1f);
		textYu.FontSize = 35;
		textYu.pivot = dialogText.pivot;
		textYu.IsBold = true;
		textYu.Alignment = SysFont.Alignment.Left;
		Vector3 vec = dialogText.transform.localPosition;
		vec.z -= 1;
		dialogText.transform.localPosition = vec;
		dialogText.text = string.Empty;
		if (dialogObject.GetComponent<Animation>() != null)
		{
			AnimationClip inClip = dialogObject.animation.GetClip(IN_ANIM_POPUP_NAME);
			if (inClip != null)
			{
				ObnerenAnimation c = dialogObject.GetComponent<ObnerenAnimation>();
				c.SetStopType(ObnerenAnimation.EStopType.eTYPE_NONE);
				dialogObject.animation.Play(IN_ANIM_POPUP_NAME);
			}
		}
	}

	//==============================================//
	// フレンド情報リストの生成
	//==============================================//
	public void CreateInfoMenuPageFriendList(int friendNum) {
		// friendNum is not used; the list starts empty and fills through
		// SetInfoMenuPageFriendList.
		m_FriendInfo = new List<InfoMenuPageFriendList>();
	}

	//==============================================//
	// フレンド情報の設定
	//==============================================//
	public void SetInfoMenuPageFriendList(int no, InfoMenuPageFriendList info) {
		// Entries are appended in call order; no does not choose a position.
		m_FriendInfo.Add(info);
	}

	//==============================================//
	// フレンド獲得ポイントの設定
	//==============================================//
	public void SetInfoMenuPageFriendPoint(int point) {
		GetPoint = point;
	}

	//==============================================//
	// フレンド削除結果の設定
	//==============================================//
	public void SetInfoMenuPageFriendCancel(int ret) {
		CancelResult = ret;
	}

	//==============================================//
	// フレンド申請結果の設定
	//==============================================//
	public void SetInfoMenuPageFriendResult(int ret) {
		FriendResult = ret;
	}

	public void SetInfoMenuPageFriendResults(int no, CommonDefine.EFriendApplyResult result) {
		// no must be 0 to 4 to fit the five-slot array.
		this.m_ApplyResult[no] = result;
	}

	//==============================================//
	// フッターボタンからTOPへ戻る
	//==============================================//
	public void TapFooterButton() {
		// The field is set to true and passed on, so returning through the footer always plays the
		// decide sound. Top states and DETAIL_OUT are excluded here, and GoTop also ignores any
		// state that is not LOOP.
		m_route = true;
		if( m_State != EFriendPageState.eSTATE_TOP_IN && 
		   m_State != EFriendPageState.eSTATE_TOP_LOOP &&
		   m_State != EFriendPageState.eSTATE_DETAIL_OUT ) {
			GoTop(m_route);
		}
	}

    //==============================================//
	//	友達招待するページへ移動
	//==============================================//
	public void GoInvite() {
		// The guard stops a repeat step while invite is already the destination.
		if(m_NextState != EFriendPageState.eSTATE_INVITE_IN) {
			m_NextState = EFriendPageState.eSTATE_INVITE_IN;
			_ChangeState(m_State + 1);
		}
	}

	//==============================================//
	//	友達招待報酬ページへ移動
	//==============================================//
	public void GoReward() {
		if(m_NextState != EFriendPageState.eSTATE_REWARD_IN) {
			m_NextState = EFriendPageState.eSTATE_REWARD_IN;
			_ChangeState(m_State + 1);
		}
	}

	//==============================================//
	//	移動判定のオブジェクトの更新
	//==============================================//
	public void UpdateColliderPos() {
		// カメラの移動量には左右対象にしないとまずいので、高さは計算で移動差分を求める
		float height = m_BasicPosition.y - m_PanelTrans.localPosition.y/m_ColliderTrans.localScale.y;
		m_Collider.center = new Vector3(m_BasicPosition.x, height, m_BasicPosition.z);
	}

	//==============================================//
	//	招待した友達が満たした条件により渡せるカードのIdリストを初期化する
	//==============================================//
	public void InitPresentCardInfo() {
		// Must run before AddPresentCardInfo, which otherwise calls Add on a null list; each call
		// replaces the earlier list.
		m_PresentCardId = new List<int>();
	}

	//==============================================//
	//	招待した友達が満たした条件により渡せるカードのIdを追加する
	//==============================================//
	public void AddPresentCardInfo(int cardId) {
		m_PresentCardId.Add(cardId);
	}

	//==============================================//
	//	報酬情報のリストを初期化する
	//==============================================//
	public void InitRewardInfo() {
		// Must run before AddRewardInfo; each call starts a new, empty reward list.
		m_RewardInfo = new List<RewardInfo>();
    }

	//==============================================//
	//	報酬情報のリストに追加する
	//==============================================//
	public void AddRewardInfo(RewardInfo reward) {
		m_RewardInfo.Add(reward);
	}

}
