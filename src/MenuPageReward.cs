/*
 * Runs a reward list page as a state machine. Each frame, Update calls the current state's update
 * handler, and _ChangeState runs the old state's exit, stores the new state and runs the new
 * state's init. Entering NET requests the reward list, and a result of 1 leads to IN, which loads
 * the page and fills one grid row per rewardData entry. In LOOP, the back button leaves for my
 * page, a get button claims that row's task through NETREWARD, and an ongoing button opens the
 * detail dialog. Closing either dialog deletes the page object and re-enters NET, which loads the
 * list again.
 */
using System;
using UnityEngine;


//----------------------------------------------
// クラス定義：
//----------------------------------------------
public class MenuPageReward : MenuPageBase {
	// 列挙定義 -------------------------------------
	// 画面状態
	public enum ERewardPageState {
		/// <summary>
		/// Starting state, also set once the out animation ends; no handler matches it, so the page
		/// idles here.
		/// </summary>
		eSTATE_NONE = -1,
		eSTATE_Reward_IN,				// 表示 ---
		eSTATE_Reward_LOOP,				// ループ動作 ---
		eSTATE_Reward_OUT,				// 非表示 ---
		eSTATE_Reward_NET,				// ローディング ---
		eSTATE_Reward_NETERROR,
		eSTATE_Reward_NETREWARD,
		eSTATE_Reward_RESULT,
		eSTATE_Reward_DETAIL,

		eSTATE_NUM,
	}	
	
	const string Reward_OBJECT_NAME 				= "rewards/rewards_item";
	const string BG_NAME 						= "menu_bg";

	const string IN_ANIM_NAME					= "menu_in" ;
	const string OUT_ANIM_NAME					= "menu_out";

const string ITEM_BASE_NAME					= "item_table_00";

	const int Reward_TITLE 						= 1033 + 111000;
	const int FOOTER_TEXT_Reward 				= 1031 + 111000;


	// 変数 -----------------------------------------
	// Page状態
	private ERewardPageState 		m_State;
	/// <summary>
	/// Every state init resets this to 0 and each frame adds Time.deltaTime; no state shown here
	/// reads it.
	/// </summary>
	private float					m_Time;
	

	/// <summary>
	/// _UpdateNet reads this after a successful list request: 1 shows the list, 0 requests again,
	/// and any other value changes no state on that frame.
	/// </summary>
	public int result = -1;
	/// <summary>
	/// _UpdateNetReward reads this after a claim: 1 opens the confirm dialog and 0 returns to my
	/// page.
	/// </summary>
	public int rewardResult = -1;

	Transform 	m_PanelTrans;
	Transform 	m_GridTrans;
	BoxCollider m_Collider;
	/// <summary>
	/// This and m_BasicClipRange are captured by _MakeRewardList at page load. They are the
	/// baselines for the collider tracking and for GoRewardTop.
	/// </summary>
	private Vector3 m_BasicPosition;
	private Vector4	m_BasicClipRange;

	public RewardData[] rewardData;

	Vector3 initPos = Vector3.zero;

	/// <summary>
	/// Holds one row object per rewardData entry at the same index; _UpdateContent rebuilds it.
	/// </summary>
	GameObject[] shopObject;

	/// <summary>
	/// Row of the last ongoing tap, or of a get tap whose category is 6 or more; the detail dialog
	/// and the URL opening read it.
	/// </summary>
	int curIndex;

	/// <summary>
	/// Set when a row with category 6 or more is claimed; after the confirm dialog closes, that
	/// row's description is opened as a URL and the flag is cleared.
	/// </summary>
	bool lockUrl = false;

	string curDetail;

	/// <summary>
	/// Task ID of the tapped get row; it is sent with the claim request when NETREWARD starts.
	/// </summary>
	string questId= "";

	public MenuPageReward () {
		m_State				= ERewardPageState.eSTATE_NONE;
		m_Time				= 0;
	}

	~MenuPageReward () {
	}
	
	// 更新
	public override void Update () {
		_UpdateState() ;
		


		if (Input.GetKeyDown(KeyCode.A)) {
			//  Web  通  信  開  始 
			AppNetworkManager.Instance().RequestXmlGetRewardEvent();
		}


	}
	

	
	// 開く
	public override void PlayIn ( int pageStateIndex ) {
		// The int is cast straight to the enum, so the caller picks the start state by number:
		// NONE is -1 and IN starts at 0, so 3 means NET.
		_ChangeState((ERewardPageState)(pageStateIndex));

	}
	
	// 閉じる
	public override void PlayOut () {
		// Only LOOP reacts; in every other state the call is ignored.
		switch	(m_State) {
		case ERewardPageState.eSTATE_Reward_LOOP:		///< ループ動作 ---
			_ChangeState( ERewardPageState.eSTATE_Reward_OUT ) ;
			break ;
		}
	}
	
	// 描画オブジェクトが削除されているか
	public override bool IsObjectDestroy () {
		return (m_PageObject==null) ;
	}
	
	//【query】 Page状態がIN処理中か
	public override bool	IsPlayIn ()
	{
		// True only while waiting for the list. IN is not reported, because it moves to LOOP on
		// its first update.
		if		(m_State==ERewardPageState.eSTATE_Reward_NET)			{		return true ;	}
		return false;
	}
	
	//【query】 Page状態がOUT処理中か
	public override bool	IsPlayOut ()
	{
		if		(m_State==ERewardPageState.eSTATE_Reward_OUT)			{		return true ;	}
		return false;
	}
	#region state
	//==========================================
	// ステート
	//==========================================
	private void _ChangeState ( ERewardPageState state ) {
		// Exit runs while m_State still holds the old state and init runs after the assignment. A
		// change made inside an update handler therefore completes within the same frame.
		_ExitState() ;
		m_State	= state ;
		_InitState() ;
	}
	
	//【ステート】 初期化
	private void _InitState () {
		m_Time = 0 ;
		switch	(m_State) {
		case ERewardPageState.eSTATE_Reward_NET:			_InitNet() ;			break ;
		case ERewardPageState.eSTATE_Reward_IN:				_InitStateRewardIn() ;		break ;
		case ERewardPageState.eSTATE_Reward_LOOP:			_InitStateRewardLoop() ;		break ;
		case ERewardPageState.eSTATE_Reward_OUT:			_InitStateRewardOut() ;		break ;
		case ERewardPageState.eSTATE_Reward_NETERROR:			_InitNetError() ;		break ;
		case ERewardPageState.eSTATE_Reward_NETREWARD:			_InitNetReward() ;		break ;
		case ERewardPageState.eSTATE_Reward_RESULT:			_InitNetErwardResult() ;		break ;
		case ERewardPageState.eSTATE_Reward_DETAIL:			_InitNetErwardDetail() ;		break ;
		}
	}

	//【ステート】 終了
	private void _ExitState () {
		switch	(m_State) {
		case ERewardPageState.eSTATE_Reward_NET:			_ExitNet() ;			break ;
		case ERewardPageState.eSTATE_Reward_IN:				_ExitStateRewardIn() ;		break ;
		case ERewardPageState.eSTATE_Reward_LOOP:			_ExitStateRewardLoop() ;		break ;
		case ERewardPageState.eSTATE_Reward_OUT:			_ExitStateRewardOut() ;		break ;
		case ERewardPageState.eSTATE_Reward_NETERROR:			_ExitNetError() ;		break ;
		case ERewardPageState.eSTATE_Reward_NETREWARD:			_ExitNetReward() ;		break ;
		case ERewardPageState.eSTATE_Reward_RESULT:			_ExitNetErwardResult() ;		break ;
		case ERewardPageState.eSTATE_Reward_DETAIL:			_ExitNetErwardDetail() ;		break ;

		}
	}
	
	//【ステート】 更新
	private void _UpdateState () {
		switch	(m_State) {
		case ERewardPageState.eSTATE_Reward_NET:		        _UpdateNet() ;			break ;
		case ERewardPageState.eSTATE_Reward_IN:			        _UpdateStateRewardIn() ;		break ;
		case ERewardPageState.eSTATE_Reward_LOOP:		        _UpdateStateRewardLoop() ;		break ;
		case ERewardPageState.eSTATE_Reward_OUT:		        _UpdateStateRewardOut() ;		break ;
		case ERewardPageState.eSTATE_Reward_NETERROR:			_UpdateNetError() ;		break ;
		case ERewardPageState.eSTATE_Reward_NETREWARD:			_UpdateNetReward() ;		break ;
		case ERewardPageState.eSTATE_Reward_RESULT:			_UpdateNetErwardResult() ;		break ;
		case ERewardPageState.eSTATE_Reward_DETAIL:			_UpdateNetErwardDetail() ;		break ;
		}
		// This is added after the handler, so a state entered this frame starts the next frame
		// with m_Time equal to one deltaTime.
		m_Time += Time.deltaTime ;
	}
	
	//-----------------------------------------------
	// データ通信中
	private void _InitNet (){
		// Web 通信開始 
		AppNetworkManager.Instance().RequestXmlGetRewardEvent();
	}
	private void _UpdateNet () {
		// Acts only once the manager reports the reward-event call. Both OK and NG reset its
		// values so the outcome is handled once, and NG goes back to my page.
		if (AppNetworkManager.Instance ().IsCallTypeCorrect (AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_REWARD_EVENT)) {
			if (AppNetworkManager.Instance ().nextSequenceOK) {
				AppNetworkManager.Instance ().ResetValue ();

				//web  通 信 が 成 功 し た と き の 処 理　



				if (result == 1) {
					_ChangeState(ERewardPageState.eSTATE_Reward_IN);
				} else if (result == 0){
					// Re-entering NET runs _InitNet again, so a result of 0 sends a fresh request.
					_ChangeState(ERewardPageState.eSTATE_Reward_NET);

				}

			} else if (AppNetworkManager.Instance ().nextSequenceNG) {
				AppNetworkManager.Instance ().ResetValue ();
				MenuManager.Instance ().RequestNextState (MenuManager.EMenuState.eSTATE_MYPAGE, 0);
			}
		}
	}

	private void _ExitNet () {
		
	}

	//-----------------------------------------------
	// 状態：通信失敗中
	private void _InitNetError(){

	}
	
	private void _UpdateNetError () {


		// The error state lasts one update and then issues a new list request through NET.
		_ChangeState(ERewardPageState.eSTATE_Reward_NET);
	}
	
	private void _ExitNetError () {
		
	}
	#endregion
	//=====================================================
	//========================================
	// 状態：詳細  
	private void _InitNetErwardDetail(){

		// Shows the title and description of the row at curIndex, which the ongoing tap set before
		// this state was entered.
		m_DialogObject = MenuUtility.OpenDialog ("rewards/rewards_detail", rewardData[curIndex].taskTitle, rewardData[curIndex].taskDescribe);
		

	}
	
	private void _UpdateNetErwardDetail () {
		// Each frame looks up the dialog's yes button and enables its collider and CommonButton
		// before checking for a tap.
		Transform trans =  m_DialogObject.transform.FindChild ("yes_btn");

		GameObject obj = null;

		if(trans){

			obj = trans.gameObject;

		}

		if(obj){

			obj.GetComponent <BoxCollider>().enabled = true;
		}

		CommonButton yButton = obj.GetComponent <CommonButton>();
		if(yButton != null){
			yButton.enabled = true;
			if(yButton.isTap){

				yButton.ResetTap();
				SoundCommon.PlaySound ("sound_sys_cancel", false);
				MenuUtility.CloseDialog (m_DialogObject, "");

				// Closing the detail or result dialog re-enters the network state, which fetches
				// the list again and so refreshes the statuses shown on a new page object.
				DeletePageObject();
				_ChangeState(ERewardPageState.eSTATE_Reward_NET);
				return;
			}
		}
	}
	
	private void _ExitNetErwardDetail () {
		
	}
	
	//=======================================
	private void _InitNetErwardResult(){

			
		m_DialogObject = MenuUtility.OpenDialog ("rewards/rewards_confirm");

	}
	
	private void _UpdateNetErwardResult () {
		GameObject yButton = m_DialogObject.transform.FindChild ("ok_btn").gameObject;
		yButton.GetComponent <BoxCollider>().enabled = true;
		CommonButton tCOmmonButtonScript = yButton.GetComponent <CommonButton>();
		
		if(tCOmmonButtonScript.isTap){

			tCOmmonButtonScript.ResetTap();
			
			SoundCommon.PlaySound ("sound_sys_cancel", false);
			MenuUtility.CloseDialog (m_DialogObject, "");
			// lockUrl was set at claim time only for categories 6 and above, so just those rows
			// open their description as a URL.
			if(lockUrl){
				
				Application.OpenURL(rewardData[curIndex].taskDescribe);
				
				lockUrl = false;

			}

			DeletePageObject();
			_ChangeState(ERewardPageState.eSTATE_Reward_NET);

			return;
		}


	}
	
	private void _ExitNetErwardResult () {
		
	}
	
	//===================================================
	private void _InitNetReward(){
		// questId comes from the get tap in _UpdateStateContentLoop.
		AppNetworkManager.Instance().RequestXmlGetRewardEventReward(questId);
	}
	private void _UpdateNetReward () {
		if (AppNetworkManager.Instance ().IsCallTypeCorrect (AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_REWARD_REWARD)) {
			if (AppNetworkManager.Instance ().nextSequenceOK) {
				AppNetworkManager.Instance ().ResetValue ();
				
				//web  通 信 が 成 功 し た と き の 処 理　
				
				
				
				if (rewardResult == 1) {
					_ChangeState(ERewardPageState.eSTATE_Reward_RESULT);
				} else if (rewardResult == 0){
					MenuManager.Instance ().RequestNextState (MenuManager.EMenuState.eSTATE_MYPAGE, 0);

				}
				
			} else if (AppNetworkManager.Instance ().nextSequenceNG) {
				AppNetworkManager.Instance ().ResetValue ();
				MenuManager.Instance ().RequestNextState (MenuManager.EMenuState.eSTATE_MYPAGE, 0);
			}
		}
	}

	private void _ExitNetReward () {
		
	}

	//=======================================
	//　PAGE表示中
	private void _InitStateRewardIn(){
		// The page object must be loaded first, because the animation, _MakeRewardList and
		// _UpdateContent all search inside it.
		LoadPageObject ( Reward_OBJECT_NAME );
		LoadBgObject ( BG_NAME );

		m_PageObject.animation.Play(IN_ANIM_NAME);

		// Caches the panel, grid and collider that the loop state and GoRewardTop use.
		_MakeRewardList();

		Transform grid = m_PageObject.transform.FindChild("scroll_panel/scroll_grid") ;

		_UpdateContent();
	}


	/// <summary>
	/// Fills one row. Status "0" shows only the ongoing button, "1" only the get button and "2"
	/// only the finished button, and other values leave the buttons as they were. The category
	/// picks the icon sprite, with "0" and "1" sharing one, and unlisted categories keep the
	/// current sprite.
	/// </summary>
	void _AttachRewardInfo(GameObject g, int i, bool b){
		UISprite icon = g.transform.FindChild("icon_item").GetComponent<UISprite>();
		UILabel text = g.transform.FindChild("rewards_text").GetComponent<UILabel>();
		switch (rewardData[i].taskID) {
		case "0":
			
			break;
		}
			switch (rewardData[i].taskStatus) {
			case "0":

				g.transform.FindChild("finished_button").gameObject.SetActive(false);
				g.transform.FindChild("get_button").gameObject.SetActive(false);
				g.transform.FindChild("ongoing_button").gameObject.SetActive(true);
				break;
			case "1":
				g.transform.FindChild("finished_button").gameObject.SetActive(false);
				g.transform.FindChild("get_button").gameObject.SetActive(true);
				g.transform.FindChild("ongoing_button").gameObject.SetActive(false);
				break;
			case "2":
				g.transform.FindChild("finished_button").gameObject.SetActive(true);
				g.transform.FindChild("get_button").gameObject.SetActive(false);
				g.transform.FindChild("ongoing_button").gameObject.SetActive(false);

				break;

		default:

			break;
			}

		switch (rewardData[i].catglory) {
		case "0":
			icon.spriteName = "weibo";
			break;

		case "1":
			icon.spriteName = "weibo";
			break;
		case "2":
			icon.spriteName = "vip";
			break;
		case "4":
			icon.spriteName = "power";
			break;
		case "3":
			icon.spriteName = "card";
			break;
		case "5":
			icon.spriteName = "carbon";
			break;
		case "6":
			icon.spriteName = "level";
			break;
		case "7":
			icon.spriteName = "ad_1";
			break;
		case "8":
			icon.spriteName = "ad_2";
			break;
		}
		text.text  = rewardData[i].taskTitle;

}

	private void _ExitStateRewardIn () {
	}

	/// <summary>
	/// IN lasts a single update before LOOP.
	/// </summary>
	private void _UpdateStateRewardIn () {
		// 自動でLoopへ
		_ChangeState ( ERewardPageState.eSTATE_Reward_LOOP ) ;
	}


	//=======================================
	private void _InitStateRewardLoop(){
	}

	private void _ExitStateRewardLoop () {
	}

	private void _UpdateStateRewardLoop () {

		// Skips all input once the page object is gone, for example after a dialog closed and
		// deleted it.
		if(m_PageObject != null){
			CommonButton tCommonButtonScript = m_PageObject.transform.FindChild ("back_btn" ).GetComponent<CommonButton> ();
			if ( tCommonButtonScript.isTap || Utility.PushBackButton()) {
				tCommonButtonScript.ResetTap () ;
				SoundCommon.PlaySound ("sound_sys_cancel", false);
				MenuManager.Instance().RequestNextState ( MenuManager.EMenuState.eSTATE_MYPAGE, 0 ) ;
				return;
			}

			// Keeps the grid collider aligned with the scrolled panel. Division binds first: with
			// base y 0, panel y 200 and grid scale y 2, colliderY is 0 - 200/2 = -100.
			float colliderY = m_BasicPosition.y - m_PanelTrans.localPosition.y / m_GridTrans.localScale.y;

			m_Collider.center = new Vector3(m_BasicPosition.x, colliderY, m_BasicPosition.z);

			// A tap that changes state only returns from this call, so _UpdateContent below still
			// runs in the same frame.
			_UpdateStateContentLoop();


			_UpdateContent();

		}
	}



	/// <summary>
	/// Runs every frame in the loop state and rebuilds shopObject each time, empty for an empty
	/// rewardData.
	/// </summary>
	private void _UpdateContent(){
		Transform grid = m_PageObject.transform.FindChild("scroll_panel/scroll_grid") ;

		// Rows are named item_table_ plus a two-digit index, so three entries use item_table_00 to
		// item_table_02, and index 100 gives item_table_100.
		int l = rewardData.Length;
		shopObject = new GameObject[l];
		if(l>0){
			// item_table_00 must exist in the grid, because missing rows are cloned from it.
			shopObject[0] = grid.FindChild(ITEM_BASE_NAME).gameObject;
			_AttachRewardInfo(shopObject[0], 0, true);
			for (int i = 0; i < l; i++) {

				Transform gridItem = grid.FindChild ("item_table_" + i.ToString ("00"));
				if (gridItem) {
					shopObject [i] = gridItem.gameObject;
					_AttachRewardInfo (shopObject [i], i, true);
				} else if (!gridItem) {

					shopObject [i] = Instantiate (shopObject [0]) as GameObject;
					shopObject [i].name = "item_table_" + i.ToString ("00");

					// Position and scale are read before the reparenting and written back after
					// it, so the clone keeps the template's local values under the grid.
					Vector3 pos = shopObject [i].transform.localPosition;
					Vector3 size = shopObject [i].transform.localScale;
					shopObject [i].transform.parent = shopObject [0].transform.parent;
					shopObject [i].transform.localPosition = pos;
					shopObject [i].transform.localScale = size;

					_AttachRewardInfo (shopObject [i], i, true);

				}
			}

		}

		// Lays out all rows, including the new clones, in grid order.
		grid.GetComponent<UIGrid>().Reposition();
	}

	private void _UpdateStateContentLoop(){
		if (shopObject.Length > 0) {

			for (int i = 0; i < shopObject.Length; i++) {
				// Rows with a null or empty status never react to taps.
				if (!string.IsNullOrEmpty (rewardData [i].taskStatus)) {
					Transform btnOk_get= null;
					
					if (shopObject [i])
					{
						btnOk_get = shopObject [i].transform.FindChild ("get_button");
					}

					Transform btnOk_ongoing= null;
					
					if (shopObject [i])
					{
						btnOk_ongoing = shopObject [i].transform.FindChild ("ongoing_button");
					}

					CommonButton ctrlBtnGet = null;
					CommonButton ctrlBtnGo = null;

					if(btnOk_get){
						ctrlBtnGet = btnOk_get.GetComponent<CommonButton>();
					}
					if(btnOk_ongoing){
						ctrlBtnGo = btnOk_ongoing.GetComponent<CommonButton>();
					}
					if (ctrlBtnGet && ctrlBtnGet.isTap) {



						ctrlBtnGet.ResetTap ();

							// Convert.ToInt32 gives 0 for null and throws on non-numeric text. For
							// example, category "7" gives 7, which marks the row to open its URL
							// after the claim.
							if(Convert.ToInt32(rewardData[i].catglory) >= 6 ){
								curIndex = i;
								lockUrl = true;
							}

							SoundCommon.PlaySound ("sound_sys_cancel", false);
							
							questId = rewardData[i].taskID;
							
							_ChangeState (ERewardPageState.eSTATE_Reward_NETREWARD);
						
						return;
					} else if (ctrlBtnGo && ctrlBtnGo.isTap) {
						
						ctrlBtnGo.ResetTap ();

						SoundCommon.PlaySound ("sound_sys_cancel", false);
						
						curDetail = rewardData[i].taskDescribe;
						curIndex = i;
						_ChangeState (ERewardPageState.eSTATE_Reward_DETAIL);
						
						return;
					}
				}}
			
		}
		if(Input.GetKeyDown(KeyCode.F7)){

			_ChangeState (ERewardPageState.eSTATE_Reward_NET);



		}
	}
	//=====================================================
	//　PAGE Out
	private void _InitStateRewardOut(){
		// _UpdateStateRewardOut waits until no animation is playing and then switches to NONE.
		// That switch runs _ExitStateRewardOut, which deletes the page object.
		m_PageObject.animation.Play(OUT_ANIM_NAME) ;
	}

	private void _ExitStateRewardOut () {
		DeletePageObject() ;
	}

	private void _UpdateStateRewardOut () {

		if(!m_PageObject.animation.isPlaying){
			_ChangeState ( ERewardPageState.eSTATE_NONE ) ;
		}
	}
	//======================================


	void _MakeRewardList()
	{
		// Expects scroll_panel/scroll_grid in the page, with a BoxCollider on the grid and a
		// UIPanel on the panel.
		m_PanelTrans = m_PageObject.transform.FindChild("scroll_panel");
		m_GridTrans = m_PanelTrans.transform.FindChild("scroll_grid");
		m_Collider = m_GridTrans.GetComponent<BoxCollider>();
		m_BasicPosition = m_Collider.center;
		UIPanel scrollPanel = m_PanelTrans.GetComponent<UIPanel>();
		m_BasicClipRange = scrollPanel.clipRange;
	}

	/// <summary>
	/// Acts only in LOOP, where the cached transforms exist. It puts the panel position and clip
	/// range back to their load-time values, which scrolls the list back to the top.
	/// </summary>
	public void GoRewardTop()
	{
		if(ERewardPageState.eSTATE_Reward_LOOP == m_State)
		{

			m_PanelTrans.localPosition = new Vector3(0, 0, 0);
			UIPanel scrollPanel = m_PanelTrans.GetComponent<UIPanel>();
			scrollPanel.clipRange = m_BasicClipRange;
		}
	}

}

/// <summary>
/// Read-only record of one reward entry; all values are strings. The parameterless constructor
/// leaves every value null, and the loop ignores such rows because their status is empty.
/// </summary>
[System.Serializable]
public class RewardData
{
	string id;
	string type;
	string status;
	string title;
	string describe;



	/// <summary>
	/// Parameters come in the order ID, category, status, title, description, and each is stored
	/// unchanged.
	/// </summary>
	public RewardData(string taskID, string catglory,string taskStatus, string taskTitle, string taskDescribe )
    { 
   		id = taskID;
		type = catglory;
		status = taskStatus;
		title = taskTitle;
		describe = taskDescribe;

	}
    
	public RewardData()
    {}

    public string taskID
    {
		get { return id; }
    }

	public string catglory
	{
		get { return type; }
	}

    public string taskStatus
    {
        get { return status; }
    }
    
    public string taskTitle
    {
        get {return title; }
    }

    public string taskDescribe
    {
        get {return describe; }
    }
}
