/*
 * Runs the event-quest menu page as a state machine that is polled each frame. Update dispatches
 * on m_State, and _ChangeState makes each transition by running the old state's exit handler,
 * switching m_State and then running the new state's init handler. The flow fetches event status
 * and lists the event areas. It then fetches stage data, which is either one tunnel stage chosen
 * by the server or a whole daily area stage table, and lists the stages. After that it requests
 * coop candidates, shows a card detail or a deck confirmation dialog, starts the quest and fades
 * out to load the quest scene. Several out states play an exit animation and then enter whatever
 * m_NextState holds, so callers set m_NextState before entering them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// クエストメニューページイベントクエスト.
/// </summary>
public class MenuPageEventQuest : MenuPageQuest
{
	/// <summary>
	/// Resource paths passed to LoadPageObject for the event area list page and the event stage
	/// list page; the coop, detail and dialog page names are inherited.
	/// </summary>
	private const string AREA_OBJECT_NAME		= "quest/quest_event_area_list";
	private const string STAGE_OBJECT_NAME		= "quest/quest_event_stage_list";

	/// <summary>
	/// Vertical spacing used by _SetStageInfo: each stage row moves the next one down by 170, plus
	/// 130 more when its treasure row is shown, so a treasure row takes 300 in all. 170 is also how
	/// far the scroll grid moves up when the legend button is hidden.
	/// </summary>
	private const float STAGE_TABLE_HEIGHT		= 170.0f;
	private const float TREASURE_TABLE_HEIGHT	= 130.0f;
	
	// 現在選択しているイベント表示用データ.
	private EventData m_EventData;

	// 選択したエリアのクエスト情報.
	private EventInfo m_SelectedEventInfo;

	// エリアごとに一覧に作成するテーブルの情報.
	private QuestAreaTable[] m_AreaTable;
	
	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public MenuPageEventQuest()
	{
		// 共通初期化.
		m_AsyncOperation	= null;
		// All three state fields start at eSTATE_NONE, which none of the dispatch switches handle,
		// so Update does nothing until PlayIn starts the flow.
		m_OldState			= EQuestPageState.eSTATE_NONE;
		m_State				= EQuestPageState.eSTATE_NONE;
		m_NextState			= EQuestPageState.eSTATE_NONE;
		m_Time				= 0.0f;
		// -1 means no stage has been chosen; _InitStateMenuOutToQuest and its update only fade out
		// and load a scene when this id is above 0.
		m_SelectedStageId	= -1;
		m_PlayerData		= DataManager.Instance().playerData;
		m_EventData			= DataManager.Instance().eventData;
		m_QuestStageInfo	= null;
		m_CoopSelect		= new MenuCoopSelect();
	}

	/// <summary>
	/// プロパティ [EventData] イベント情報データ取得.
	/// </summary>
	public EventData eventData
	{
		// _InitStateAreaIn reads m_EventData.eventInfo, so a value set here takes effect the next
		// time the area list is built.
		get { return m_EventData; }
		set { m_EventData = value; }
	}
	
	/// <summary>
	/// プロパティ [EventInfo] 選択するイベント情報データ取得.
	/// </summary>
	public EventInfo selectedEventInfo
	{
		// Set only by an area button tap in the area loop and null before that; the stage network
		// wait, _SetStageInfo and CreateQuestData all read it.
		get { return m_SelectedEventInfo; }
	}

	/// <summary>
	/// デストラクタ.
	/// </summary>
	~MenuPageEventQuest()
	{
		m_DatabaseArea		= null;
	}

	/// <summary>
	///更新.
	/// </summary>
	public override void Update()
	{
		// ステート設定の更新.
		_UpdateState();
	}

	/// <summary>
	/// ページイン.
	/// pageStateIndex	: 通信後に遷移するステート.
	/// </summary>
	public override void PlayIn(int pageStateIndex)
	{
		// m_State is forced to NONE first so that the exit step inside _ChangeState matches no
		// case and no exit handler from the page's last activity runs. pageStateIndex is cast
		// straight to the enum and becomes the state entered once the event-state request
		// succeeds.
		m_State		= EQuestPageState.eSTATE_NONE;
		m_NextState	= (EQuestPageState)pageStateIndex;
		// イベント情報の通信から開始.
		_ChangeState(EQuestPageState.eSTATE_AREA_IN_NETWORK_WAIT);
	}

	/// <summary>
	/// ページアウト.
	/// </summary>
	public override void PlayOut()
	{
		// With m_NextState cleared, the out state ends in eSTATE_NONE after its animation, so the
		// page goes idle instead of continuing its own flow. Only the four loop states are
		// redirected; in any other state, such as a network wait or an in animation, nothing
		// changes here.
		m_NextState	= EQuestPageState.eSTATE_NONE;
		// バナー読み込み停止.
		DataManager.Instance().infoDataManager.largeBannerData.StopLoadTexture();
		switch (m_State)
		{
		case EQuestPageState.eSTATE_AREA_LOOP:
			_ChangeState(EQuestPageState.eSTATE_AREA_OUT);
			break;
		case EQuestPageState.eSTATE_STAGE_LOOP:
			_ChangeState(EQuestPageState.eSTATE_STAGE_OUT);
			break;
		case EQuestPageState.eSTATE_COOP_LOOP:
			_ChangeState(EQuestPageState.eSTATE_COOP_OUT);
			break;
		case EQuestPageState.eSTATE_DETAIL_LOOP:
			_ChangeState(EQuestPageState.eSTATE_DETAIL_OUT);
			break;
		}
	}

	/// <summary>
	/// オブジェクトを削除可能か.
	/// </summary>
	/// <returns>true: 可能 / false: 不可能.</returns>
	public override bool IsObjectDestroy()
	{
		return (m_PageObject == null);
	}

	/// <summary>
	/// 遷移中か.
	/// </summary>
	/// <returns>true: 遷移中.</returns>
	public override bool IsPlayIn()
	{
		// Only the area-in state counts as playing in; the stage, coop and detail in states return
		// false.
		if(m_State == EQuestPageState.eSTATE_AREA_IN)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 遷移が終わったか.
	/// </summary>
	/// <returns>true: 遷移終了.</returns>
	public override bool IsPlayOut()
	{
		// Returns true for the whole time any of the four out states is active, including while
		// its out animation is still running, not only after it finishes.
		if(m_State == EQuestPageState.eSTATE_AREA_OUT)
		{
			return true;
		}
		if(m_State == EQuestPageState.eSTATE_STAGE_OUT)
		{
			return true;
		}
		if(m_State == EQuestPageState.eSTATE_COOP_OUT)
		{
			return true;
		}
		if(m_State == EQuestPageState.eSTATE_DETAIL_OUT)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// ステート設定.
	/// state	: ステート.
	/// </summary>
	private void _ChangeState(EQuestPageState state)
	{
		// The order matters. m_OldState records the outgoing state, the exit runs while m_State
		// still names it so _ExitState picks the old handler, and the init runs after the switch.
		// Because the target is passed by value, a call such as _ChangeState(m_NextState) still
		// reaches its target even when the old state's exit clears m_NextState.
		m_OldState	= m_State;
		//前の状態の終了処理.
		_ExitState();
		m_State		= state;
		//新しい状態の初期化処理.
		_InitState();
	}
	
	/// <summary>
	/// ステート初期化.
	/// </summary>
	protected void _InitState()
	{
		// Every state starts with a zero timer. When a transition happens inside an update
		// handler, _UpdateState still adds that frame's deltaTime afterwards, so the new state
		// already holds one frame's time on its first update.
		m_Time = 0.0f;
		switch (m_State)
		{
		case EQuestPageState.eSTATE_AREA_IN:
			_InitStateAreaIn();
			break;
		case EQuestPageState.eSTATE_AREA_LOOP:
			_InitStateAreaLoop();
			break;
		case EQuestPageState.eSTATE_AREA_OUT:
			_InitStateAreaOut();
			break;
		case EQuestPageState.eSTATE_CHANGE_PAGE_IN:
			_InitStateChangePageIn();
			break;
		case EQuestPageState.eSTATE_CHANGE_PAGE_LOOP:
			_InitStateChangePageLoop();
			break;
		case EQuestPageState.eSTATE_CHANGE_PAGE_OUT:
			_InitStateChangePageOut();
			break;
		case EQuestPageState.eSTATE_AREA_IN_NETWORK_WAIT:
			_InitStateAreaInNetworkWait();
			break;
		case EQuestPageState.eSTATE_AREA_IN_NETWORK_ERROR:
			_InitStateAreaInNetworkError();
			break;
        case EQuestPageState.eSTATE_STAGE_IN_NETWORK_WAIT:
            _InitStateStageInNetworkWait();
            break;
        case EQuestPageState.eSTATE_STAGE_IN_NETWORK_ERROR:
            _InitStateStageInNetworkError();
            break;
		case EQuestPageState.eSTATE_STAGE_IN:
			_InitStateStageIn();
			break;
		case EQuestPageState.eSTATE_STAGE_LOOP:
			_InitStateStageLoop();
			break;
		case EQuestPageState.eSTATE_STAGE_OUT:
			_InitStateStageOut();
			break;
		case EQuestPageState.eSTATE_COOP_IN_NETWORK_WAIT:
			_InitStateCoopInNetworkWait();
			break;
		case EQuestPageState.eSTATE_COOP_IN_NETWORK_ERROR:
			_InitStateCoopInNetworkError();
			break;
		case EQuestPageState.eSTATE_COOP_IN:
			_InitStateCoopIn();
			break;
		case EQuestPageState.eSTATE_COOP_LOOP:
			_InitStateCoopLoop();
			break;
		case EQuestPageState.eSTATE_COOP_OUT:
			_InitStateCoopOut();
			break;
		case EQuestPageState.eSTATE_DETAIL_IN:
			_InitStateDetailIn();
			break;
		case EQuestPageState.eSTATE_DETAIL_LOOP:
			_InitStateDetailLoop();
			break;
		case EQuestPageState.eSTATE_DETAIL_OUT:
			_InitStateDetailOut();
			break;
		case EQuestPageState.eSTATE_CONFIRM_IN:
			_InitStateConfirmIn();
			break;
		case EQuestPageState.eSTATE_CONFIRM_LOOP:
			_InitStateConfirmLoop();
			break;
		case EQuestPageState.eSTATE_CONFIRM_OUT:
			_InitStateConfirmOut();
			break;
		case EQuestPageState.eSTATE_START_NETWORK_WAIT:
			_InitStateStartNetworkWait();
			break;
		case EQuestPageState.eSTATE_START_NETWORK_ERROR:
			_InitStateStartNetworkError();
			break;
		case EQuestPageState.eSTATE_STAMINA_BAR_WAIT:
			_InitStateStaminaBarWait();
			break;
		case EQuestPageState.eSTATE_MENU_OUT_TO_QUEST:
			_InitStateMenuOutToQuest();
			break;
		}
	}
	
	/// <summary>
	/// ステート終了時処理.
	/// </summary>
	protected void _ExitState()
	{
		// Mirrors the init switch; eSTATE_NONE has no exit handler, and PlayIn relies on that.
		switch (m_State)
		{
		case EQuestPageState.eSTATE_AREA_IN:
			_ExitStateAreaIn();
			break;
		case EQuestPageState.eSTATE_AREA_LOOP:
			_ExitStateAreaLoop();
			break;
		case EQuestPageState.eSTATE_AREA_OUT:
			_ExitStateAreaOut();
			break;
		case EQuestPageState.eSTATE_CHANGE_PAGE_IN:
			_ExitStateChangePageIn();
			break;
		case EQuestPageState.eSTATE_CHANGE_PAGE_LOOP:
			_ExitStateChangePageLoop();
			break;
		case EQuestPageState.eSTATE_CHANGE_PAGE_OUT:
			_ExitStateChangePageOut();
			break;
		case EQuestPageState.eSTATE_AREA_IN_NETWORK_WAIT:
			_ExitStateAreaInNetworkWait();
			break;
		case EQuestPageState.eSTATE_AREA_IN_NETWORK_ERROR:
			_ExitStateAreaInNetworkError();
			break;
        case EQuestPageState.eSTATE_STAGE_IN_NETWORK_WAIT:
            _ExitStateStageInNetworkWait();
            break;
        case EQuestPageState.eSTATE_STAGE_IN_NETWORK_ERROR:
            _ExitStateStageInNetworkError();
            break;
		case EQuestPageState.eSTATE_STAGE_IN:
			_ExitStateStageIn();
			break;
		case EQuestPageState.eSTATE_STAGE_LOOP:
			_ExitStateStageLoop();
			break;
		case EQuestPageState.eSTATE_STAGE_OUT:
			_ExitStateStageOut();
			break;
		case EQuestPageState.eSTATE_COOP_IN_NETWORK_WAIT:
			_ExitStateCoopInNetworkWait();
			break;
		case EQuestPageState.eSTATE_COOP_IN_NETWORK_ERROR:
			_ExitStateCoopInNetworkError();
			break;
		case EQuestPageState.eSTATE_COOP_IN:
			_ExitStateCoopIn();
			break;
		case EQuestPageState.eSTATE_COOP_LOOP:
			_ExitStateCoopLoop();
			break;
		case EQuestPageState.eSTATE_COOP_OUT:
			_ExitStateCoopOut();
			break;
		case EQuestPageState.eSTATE_DETAIL_IN:
			_ExitStateDetailIn();
			break;
		case EQuestPageState.eSTATE_DETAIL_LOOP:
			_ExitStateDetailLoop();
			break;
		case EQuestPageState.eSTATE_DETAIL_OUT:
			_ExitStateDetailOut();
			break;
		case EQuestPageState.eSTATE_CONFIRM_IN:
			_ExitStateConfirmIn();
			break;
		case EQuestPageState.eSTATE_CONFIRM_LOOP:
			_ExitStateConfirmLoop();
			break;
		case EQuestPageState.eSTATE_CONFIRM_OUT:
			_ExitStateConfirmOut();
			break;
		case EQuestPageState.eSTATE_START_NETWORK_WAIT:
			_ExitStateStartNetworkWait();
			break;
		case EQuestPageState.eSTATE_START_NETWORK_ERROR:
			_ExitStateStartNetworkError();
			break;
		case EQuestPageState.eSTATE_STAMINA_BAR_WAIT:
			_ExitStateStaminaBarWait();
			break;
		case EQuestPageState.eSTATE_MENU_OUT_TO_QUEST:
			_ExitStateMenuOutToQuest();
			break;
		}
	}
	
	/// <summary>
	/// ステート更新.
	/// </summary>
	protected void _UpdateState()
	{
		switch (m_State)
		{
		case EQuestPageState.eSTATE_AREA_IN:
			_UpdateStateAreaIn();
			break;
		case EQuestPageState.eSTATE_AREA_LOOP:
			_UpdateStateAreaLoop();
			break;
		case EQuestPageState.eSTATE_AREA_OUT:
			_UpdateStateAreaOut();
			break;
		case EQuestPageState.eSTATE_CHANGE_PAGE_IN:
			_UpdateStateChangePageIn();
			break;
		case EQuestPageState.eSTATE_CHANGE_PAGE_LOOP:
			_UpdateStateChangePageLoop();
			break;
		case EQuestPageState.eSTATE_CHANGE_PAGE_OUT:
			_UpdateStateChangePageOut();
			break;
		case EQuestPageState.eSTATE_AREA_IN_NETWORK_WAIT:
			_UpdateStateAreaInNetworkWait();
			break;
		case EQuestPageState.eSTATE_AREA_IN_NETWORK_ERROR:
			_UpdateStateAreaInNetworkError();
			break;
        case EQuestPageState.eSTATE_STAGE_IN_NETWORK_WAIT:
            _UpdateStateStageInNetworkWait();
            break;
        case EQuestPageState.eSTATE_STAGE_IN_NETWORK_ERROR:
            _UpdateStateStageInNetworkError();
            break;
		case EQuestPageState.eSTATE_STAGE_IN:
			_UpdateStateStageIn();
			break;
		case EQuestPageState.eSTATE_STAGE_LOOP:
			_UpdateStateStageLoop();
			break;
		case EQuestPageState.eSTATE_STAGE_OUT:
			_UpdateStateStageOut();
			break;
		case EQuestPageState.eSTATE_COOP_IN_NETWORK_WAIT:
			_UpdateStateCoopInNetworkWait();
			break;
		case EQuestPageState.eSTATE_COOP_IN_NETWORK_ERROR:
			_UpdateStateCoopInNetworkError();
			break;
		case EQuestPageState.eSTATE_COOP_IN:
			_UpdateStateCoopIn();
			break;
		case EQuestPageState.eSTATE_COOP_LOOP:
			_UpdateStateCoopLoop();
			break;
		case EQuestPageState.eSTATE_COOP_OUT:
			_UpdateStateCoopOut();
			break;
		case EQuestPageState.eSTATE_DETAIL_IN:
			_UpdateStateDetailIn();
			break;
		case EQuestPageState.eSTATE_DETAIL_LOOP:
			_UpdateStateDetailLoop();
			break;
		case EQuestPageState.eSTATE_DETAIL_OUT:
			_UpdateStateDetailOut();
			break;
		case EQuestPageState.eSTATE_CONFIRM_IN:
			_UpdateStateConfirmIn();
			break;
		case EQuestPageState.eSTATE_CONFIRM_LOOP:
			_UpdateStateConfirmLoop();
			break;
		case EQuestPageState.eSTATE_CONFIRM_OUT:
			_UpdateStateConfirmOut();
			break;
		case EQuestPageState.eSTATE_START_NETWORK_WAIT:
			_UpdateStateStartNetworkWait();
			break;
		case EQuestPageState.eSTATE_START_NETWORK_ERROR:
			_UpdateStateStartNetworkError();
			break;
		case EQuestPageState.eSTATE_STAMINA_BAR_WAIT:
			_UpdateStateStaminaBarWait();
			break;
		case EQuestPageState.eSTATE_MENU_OUT_TO_QUEST:
			_UpdateStateMenuOutToQuest();
			break;
		}

		m_Time += Time.deltaTime;
	}
	
	/// <summary>
	/// ステート エリアイン：初期化.
	/// </summary>
	private void _InitStateAreaIn()
	{
		// ページ読み込み.
		LoadPageObject(AREA_OBJECT_NAME);
		// 背景読み込み.
		LoadBgObject(BG_NAME);
		
		// エリアデータ作成.
		m_DatabaseArea = _GetEventAreaData(m_EventData.eventInfo);
		
		// エリア格納テーブル オブジェクト取得.
		int areaCount				= m_DatabaseArea.Length;
		// Element 0 is the area_object_00 that already exists in the loaded page and acts as the
		// template; entries 1 to n-1 are clones under the same parent named area_object_01,
		// area_object_02 and so on. The event list needs at least one entry, since a zero-length
		// array has no element 0. _GetEventAreaData returns one entry per event, so the table
		// count matches eventInfo.
		GameObject[] tableObject	= new GameObject[areaCount];
		tableObject[0]				= m_PageObject.transform.FindChild("scroll_panel/scroll_grid/area_object_00").gameObject;
		for(int i = 1; i < areaCount; i++){
			string cloneName = "area_object_" + i.ToString("00");
			tableObject[i] = GameLoader.Instance().LoadObject(tableObject[0], tableObject[0].transform.parent, cloneName);
		}
		
		// エリア一覧表記.
		_SetAreaInfo(tableObject);
		
		// 表示テキスト設定.
		MenuUtility.SetText("title/title_label", TextData.GetTextByID(SELECT_AREA_TITLE), m_PageObject);
		MenuUtility.SetFooterText(FOOTER_TEXT_QUEST_AREA);
		
		// アニメーション.
		PlayAnimation(IN_ANIM_NAME, 0.01f);
	}
	
	/// <summary>
	/// ステート エリアイン：終了時処理.
	/// </summary>
	private void _ExitStateAreaIn()
	{
	}
	
	/// <summary>
	/// ステート エリアイン：更新.
	/// </summary>
	private void _UpdateStateAreaIn()
	{
		// The area loop starts on the first update in which the in animation reports that it is
		// playing, without waiting for it to end; the stage, coop and detail in states use the
		// same test.
		if(m_PageObject.animation.isPlaying == true){
			_ChangeState(EQuestPageState.eSTATE_AREA_LOOP);
		}
	}
	
	/// <summary>
	/// ステート エリアループ：初期化.
	/// </summary>
	private void _InitStateAreaLoop()
	{
		// Starts loading the large banner textures; _SetBannerImage, polled at the end of every
		// area loop update, applies them once the banner state reaches complete.
		DataManager.Instance().infoDataManager.largeBannerData.LoadTexture();
	}
	
	/// <summary>
	/// ステート エリアループ：終了時処理.
	/// </summary>
	private void _ExitStateAreaLoop()
	{
	}
	
	/// <summary>
	/// ステート エリアループ：更新.
	/// </summary>
	private void _UpdateStateAreaLoop()
	{
		// Back, either the button or the device back key, leaves the event page for the my-page
		// menu state through MenuManager rather than through this page's out states.
		CommonButton backButton = m_PageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
		if(backButton.isTap == true || Utility.PushBackButton()){
			backButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel", false);
			MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_MYPAGE, 0);
			return;
		}

		// クエスト一覧.
		for(int i=0; i<m_AreaTable.Length; i++){
			// クエストエリア一覧ボタン.
			MenuPageQuestAreaButton areaButton = m_AreaTable[i].tableObject.transform.FindChild("area_btn").GetComponent<MenuPageQuestAreaButton>();
			// The loop index is valid for both m_AreaTable and m_EventData.eventInfo because
			// _SetAreaInfo builds one table per event in list order. The chosen event is stored
			// before the transition because _InitStateStageInNetworkWait reads its event type, id
			// and area.
			if(areaButton.isTap == true){
				areaButton.ResetTap();
				// 決定SE.
				SoundCommon.PlaySound("sound_sys_decide", false);
				// エリアID設定.
				m_SelectedEventInfo	= m_EventData.eventInfo[i];
				// 通信へ遷移.
				_ChangeState(EQuestPageState.eSTATE_STAGE_IN_NETWORK_WAIT);
				return;
			}
			
			// バナーボタン.
			CommonButton bannerButton = m_AreaTable[i].tableObject.transform.FindChild("banner_table/banner_image").GetComponent<CommonButton>();
			// The decide sound plays only when the banner can change page, but GoLinkPage is
			// called for every tap.
			if(bannerButton.isTap == true){
				bannerButton.ResetTap();
				// 決定SE.
				if(m_EventData.eventInfo[i].bannerData.IsAbleChangePage() == true){
					SoundCommon.PlaySound("sound_sys_decide", false);
				}
				// ページ移動.
				m_EventData.eventInfo[i].bannerData.GoLinkPage();
				return;
			}
		}
		
		// 通常クエストボタン.
		CommonButton normalQuestButton = m_PageObject.transform.FindChild("normal_quest_btn").GetComponent<CommonButton>();
		if(normalQuestButton.isTap == true)
		{
			normalQuestButton.ResetTap();
			// 決定SE.
			SoundCommon.PlaySound("sound_sys_decide", false);
			
			// 通常クエストへいくよ.
			MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_QUEST, 0);
			return;
		}

		// バナー画像を読み込み完了していたらセット.
		_SetBannerImage();
	}
	
	/// <summary>
	/// ステート エリアアウト：初期化.
	/// </summary>
	private void _InitStateAreaOut()
	{
		// アウトアニメーション再生.
		PlayAnimation(OUT_ANIM_NAME, 0.01f);
	}
	
	/// <summary>
	/// ステート エリアアウト：終了時処理.
	/// </summary>
	private void _ExitStateAreaOut()
	{
		// ページ削除.
		DeletePageObject();
	}
	
	/// <summary>
	/// ステート エリアアウト：更新.
	/// </summary>
	private void _UpdateStateAreaOut()
	{
		// The page object is deleted only by this state's exit handler, so it stays alive for the
		// whole out animation. The target comes from m_NextState; for example, the stage fetch
		// sets eSTATE_STAGE_IN before entering this state.
		if(m_PageObject.animation.isPlaying == false){
			// 次のステートへ移行.
			_ChangeState(m_NextState);
		}
	}

	/// <summary>
	/// ステート ページ移動イン：初期化.
	/// </summary>
	private void _InitStateChangePageIn()
	{
		// m_IsGoNextPage is set in the confirm loop. Moving to the next deck page slides the card
		// table out to the left and then in from the right; moving to the previous page mirrors
		// this.
		if(m_IsGoNextPage == true){
			m_TopTrans.gameObject.animation.Play(TO_LEFT_ANIM_NAME);
		}
		else{
			m_TopTrans.gameObject.animation.Play(TO_RIGHT_ANIM_NAME);
		}
	}
	
	/// <summary>
	/// ステート ページ移動イン：終了時処理.
	/// </summary>
	private void _ExitStateChangePageIn()
	{
	}
	
	/// <summary>
	/// ステート ページ移動イン：更新.
	/// </summary>
	private void _UpdateStateChangePageIn()
	{
		if(m_TopTrans.gameObject.animation.isPlaying == false){
			_ChangeState(EQuestPageState.eSTATE_CHANGE_PAGE_LOOP);
		}
	}
	
	/// <summary>
	/// ステート ページ移動ループ：初期化.
	/// </summary>
	private void _InitStateChangePageLoop()
	{
	}
	
	/// <summary>
	/// ステート ページ移動ループ：終了時処理.
	/// </summary>
	private void _ExitStateChangePageLoop()
	{
	}
	
	/// <summary>
	/// ステート ページ移動ループ：更新.
	/// </summary>
	private void _UpdateStateChangePageLoop()
	{
		// コンフィーム更新.
		MenuPageQuest.UpdateConfirmDialog(m_DialogObject, m_CoopSelect);
		
		// The dialog contents are refreshed for the new deck page while the card table is off
		// screen, and the page moves straight on to the slide-in, so this state lasts a single
		// update.
		_ChangeState(EQuestPageState.eSTATE_CHANGE_PAGE_OUT);
	}
	
	/// <summary>
	/// ステート ページ移動アウト：初期化.
	/// </summary>
	private void _InitStateChangePageOut()
	{
		if(m_IsGoNextPage == true){
			m_TopTrans.gameObject.animation.Play(FROM_RIGHT_ANIM_NAME);
		}
		else{
			m_TopTrans.gameObject.animation.Play(FROM_LEFT_ANIM_NAME);
		}
	}
	
	/// <summary>
	/// ステート ページ移動アウト：終了時処理.
	/// </summary>
	private void _ExitStateChangePageOut()
	{
		// By the time this clears m_NextState, its value (the confirm loop) has already been
		// passed to _ChangeState.
		m_NextState	= EQuestPageState.eSTATE_NONE;
	}
	
	/// <summary>
	/// ステート ページ移動アウト：更新.
	/// </summary>
	private void _UpdateStateChangePageOut()
	{
		if(m_TopTrans.gameObject.animation.isPlaying == false){
			// 次のステートへ移行.
			_ChangeState(m_NextState);
		}
	}
	
	/// <summary>
	/// ステート エリアイン通信待ち：初期化.
	/// </summary>
	private void _InitStateAreaInNetworkWait()
	{
		// 背景読み込み.
		LoadBgObject(BG_NAME);
		// 通信開始.
		AppNetworkManager.Instance().RequestXmlEventState();
	}
	
	/// <summary>
	/// ステート エリアイン通信待ち：終了時処理.
	/// </summary>
	private void _ExitStateAreaInNetworkWait()
	{
		m_NextState					= EQuestPageState.eSTATE_NONE;
	}
	
	/// <summary>
	/// ステート エリアイン通信待ち：更新.
	/// </summary>
	private void _UpdateStateAreaInNetworkWait()
	{
		// Acts only on a result tagged as the event-state call; flags from other calls are left
		// for their own handlers. Success enters the state passed to PlayIn. Failure enters the
		// error state, whose update hands control straight to the regular quest menu.
		if(AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_EVENT_STATE) == true){
			// 通信成功.
			if(AppNetworkManager.Instance().nextSequenceOK == true){
				// 値初期化.
				AppNetworkManager.Instance().ResetValue();
				// エリア遷移.
				_ChangeState(m_NextState);
			}
			// 通信失敗.
			else if(AppNetworkManager.Instance().nextSequenceNG == true){
				// 値初期化.
				AppNetworkManager.Instance().ResetValue();
				// エラーページへ遷移.
				_ChangeState(EQuestPageState.eSTATE_AREA_IN_NETWORK_ERROR);
			}
		}
	}
	
	/// <summary>
	/// ステート エリアイン通信エラー：初期化.
	/// </summary>
	private void _InitStateAreaInNetworkError()
	{
	}
	
	/// <summary>
	/// ステート エリアイン通信エラー：終了時処理.
	/// </summary>
	private void _ExitStateAreaInNetworkError()
	{
	}
	
	/// <summary>
	/// ステート エリアイン通信エラー：更新.
	/// </summary>
	private void _UpdateStateAreaInNetworkError()
	{
		// エラーページからなので背景を読み込んでから遷移.
		MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_QUEST, 0);
	}

	/// <summary>
	/// ステート ステージ選択通信待ち：初期化.
	/// </summary>
	private void _InitStateStageInNetworkWait()
	{
        // A new list is created for every stage fetch, so stage info from a previously selected
        // event is not carried over.
        m_QuestStageInfo = new List<QuestStageInfo>();
        m_QuestStageInfo.Clear();

        // Tunnel events ask the server which quest stage to show. Other events load the area's
        // whole stage table locally and send all of its stage ids in the daily-state request.
        if (m_SelectedEventInfo.eventType == EventData.EEventType.eTYPE_TUNNEL ) { 
			// 通信開始.
			int debugQuestEvent = 0;
			// Debug override: the value is clamped to 0..100 and written back to the debug label.
			// A nonzero value n gives eventID * 1000 + n, so event 12 with value 5 sends 12005; a
			// value of 0 leaves debugQuestEvent at 0.
			if(DebugMenu.Instance() != null){
				int questEventID = (int)DebugMenu.Instance().GetChildDebugValue(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_EVENT_QUEST,1);
				
				if(questEventID < 0){
					questEventID = 0;
				}
				else if(questEventID > 100){
					questEventID = 100;
				}
				// 入力した数値に戻しておく.
				DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_EVENT_QUEST,1,questEventID.ToString());
				if(questEventID!=0){
					debugQuestEvent=m_SelectedEventInfo.eventID * 1000 + questEventID ;
				}
			}
			AppNetworkManager.Instance().RequestXmlEventQuestState(m_SelectedEventInfo.eventID,m_SelectedEventInfo.isNew,debugQuestEvent);
		}
		else {
			// 読み込みエリアのステージ情報作成.
			m_DatabaseStage		= DatabaseStage.Load("database/stage/stage" + m_SelectedEventInfo.areaID.ToString("D6") );
			// The area id is zero-padded to six digits, so area 42 loads
			// database/stage/stage000042. These stages stay in m_DatabaseStage and become the
			// stage list unchanged if the daily request succeeds.
			int stageCount		= m_DatabaseStage.Length;
			int[] stageIds		= new int[stageCount];
			for(int i = 0; i < stageCount; i++){
				stageIds[i]	= m_DatabaseStage[i].stageId;
			}

			// イベント情報取得 : デイリーイベント用.
			AppNetworkManager.Instance().RequestXmlEventDayState(stageIds, m_SelectedEventInfo.eventID);
		}
	}
	
	/// <summary>
	/// ステート ステージ選択通信待ち：終了時処理.
	/// </summary>
	private void _ExitStateStageInNetworkWait()
	{
	}
	
	/// <summary>
	/// ステート ステージ選択通信待ち：更新.
	/// </summary>
	private void _UpdateStateStageInNetworkWait()
	{
		// Handles the tunnel reply. It reloads the area stage table and keeps only the stage whose
		// id equals the first entry of m_QuestStageInfo, so that list must hold at least one entry
		// here. If no id matches, m_DatabaseStage keeps its previous contents. On success the page
		// leaves through eSTATE_AREA_OUT, whose exit deletes the current page before the stage
		// page loads.
		if(AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_EVENT_QUEST_STATE) == true){
			// 通信成功.
			if(AppNetworkManager.Instance().nextSequenceOK == true){
				// 値初期化.
				AppNetworkManager.Instance().ResetValue();
				
				// エリアデータ作成.
				DatabaseStage[] dataBase		= DatabaseStage.Load("database/stage/stage" + m_SelectedEventInfo.areaID.ToString("D6") );
				for(int i=0; i<dataBase.Length; i++){
					if(dataBase[i].stageId == m_QuestStageInfo[0].stageID){	
						m_DatabaseStage  = new DatabaseStage[1];
						m_DatabaseStage[0] = dataBase[i];
						break;
					}
				}
				
				// エリア遷移へ.
				m_NextState = EQuestPageState.eSTATE_STAGE_IN;
				_ChangeState(EQuestPageState.eSTATE_AREA_OUT);
			}
			// 通信失敗.
			else if(AppNetworkManager.Instance().nextSequenceNG == true){
				// 値初期化.
				AppNetworkManager.Instance().ResetValue();
				// エラーページ.
				_ChangeState(EQuestPageState.eSTATE_STAGE_IN_NETWORK_ERROR);
			}
		}
		// Handles the daily reply, which takes the same route to the stage list but keeps the full
		// stage table built in the init.
		if(AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_EVENT_DAY_STATE) == true)
		{
			// 通信成功.
			if(AppNetworkManager.Instance().nextSequenceOK == true){
				// 値初期化.
				AppNetworkManager.Instance().ResetValue();

				// エリア遷移へ.
				m_NextState = EQuestPageState.eSTATE_STAGE_IN;
				_ChangeState(EQuestPageState.eSTATE_AREA_OUT);
			}
			// 通信失敗.
			else if(AppNetworkManager.Instance().nextSequenceNG == true){
				// 値初期化.
				AppNetworkManager.Instance().ResetValue();
				
				// エラーページ.
				_ChangeState(EQuestPageState.eSTATE_STAGE_IN_NETWORK_ERROR);
			}
		}
	}
	
	/// <summary>
	/// ステート ステージ選択通信エラー：初期化.
	/// </summary>
	private void _InitStateStageInNetworkError()
	{
	}
	
	/// <summary>
	/// ステート ステージ選択通信エラー：終了時処理.
	/// </summary>
	private void _ExitStateStageInNetworkError()
	{
	}
	
	/// <summary>
	/// ステート ステージ選択通信エラー：更新.
	/// </summary>
	private void _UpdateStateStageInNetworkError()
	{
		// 読み込み中のページのループに戻す.
		if (m_PageObject != null && m_PageObject.name == COOP_OBJECT_NAME) {
			// This state can be reached from the coop loop's back button as well as from the area
			// list, so it returns to whichever page is still loaded, judged by the page object's
			// name.
			_ChangeState(EQuestPageState.eSTATE_COOP_LOOP);
		} else {
			_ChangeState(EQuestPageState.eSTATE_AREA_LOOP);
		}
	}

	/// <summary>
	/// ステート ステージインイン：初期化.
	/// </summary>
	private void _InitStateStageIn()
	{
		// ページ読み込み.
		LoadPageObject(STAGE_OBJECT_NAME);
		
		// ステージ格納テーブル オブジェクト.
		// 表示は下からなので、オブジェクト生成は逆順で生成する.
		int stageCount		= m_DatabaseStage.Length;
		// Objects are created top-down from the quest_stage_00 template, but _SetStageInfo binds
		// them in reverse, so the first database stage ends up in the last object.
		m_StageObjects		= new GameObject[stageCount];
		m_StageObjects[0]	= m_PageObject.transform.FindChild("scroll_panel/scroll_grid/quest_stage_00").gameObject;
		for(int i = 1; i < stageCount; i++){
			string cloneName = "quest_stage_" + i.ToString("00");
			m_StageObjects[i] = GameLoader.Instance().LoadObject(m_StageObjects[0], m_StageObjects[0].transform.parent, cloneName);
		}
		
		// ステージ一覧表記.
		_SetStageInfo(m_DatabaseStage, m_StageObjects);
		
		// 表示テキスト設定.
		MenuUtility.SetText("title/title_label", TextData.GetTextByID(SELECT_STAGE_TITLE), m_PageObject);
		MenuUtility.SetFooterText(FOOTER_TEXT_QUEST_STAGE);
		
		// アニメーション.
		PlayAnimation(IN_ANIM_NAME, 0.01f);
	}
	
	/// <summary>
	/// ステート ステージイン：終了時処理.
	/// </summary>
	private void _ExitStateStageIn()
	{
	}
	
	/// <summary>
	/// ステート ステージイン：更新.
	/// </summary>
	private void _UpdateStateStageIn()
	{
		if(m_PageObject.animation.isPlaying == true){
			_ChangeState(EQuestPageState.eSTATE_STAGE_LOOP);
		}
	}
	
	/// <summary>
	/// ステート ステージループ：初期化.
	/// </summary>
	private void _InitStateStageLoop()
	{
	}
	
	/// <summary>
	/// ステート ステージループ：終了時処理.
	/// </summary>
	private void _ExitStateStageLoop()
	{
	}
	
	/// <summary>
	/// ステート ステージループ：更新.
	/// </summary>
	private void _UpdateStateStageLoop()
	{
		// Going back rebuilds the area list: stage out deletes this page, then eSTATE_AREA_IN
		// reloads the area page from m_EventData without a new event-state request.
		CommonButton backButton = m_PageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
		if(backButton.isTap == true || Utility.PushBackButton()){
			backButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel", false);
			m_NextState = EQuestPageState.eSTATE_AREA_IN;
			_ChangeState(EQuestPageState.eSTATE_STAGE_OUT);
			return;
		}

		// ステージ選択.
		int stageCount = m_StageObjects.Length;
		for(int i = 0; i < stageCount; i++){
			// Rows whose start_btn child is not found are skipped.
			Transform startButtonObject = m_StageObjects[i].transform.FindChild("start_btn");
			// 名前が変わっているとNULLで入ってくるので.
			if( null != startButtonObject ){
				MenuPageQuestStageButton startButton = startButtonObject.GetComponent<MenuPageQuestStageButton>();
				if(startButton.isTap == true){
					startButton.ResetTap();
					// There are three outcomes. If max stamina is too low, the error sound plays
					// and a dialog opens. If current stamina is too low, the decide sound plays
					// and the same dialog opens. Otherwise the stage id is stored and the coop
					// request starts. In both dialog cases the page stays in the stage loop, where
					// the dialog buttons below are checked.
					if(_IsStaminaMaxEnough(startButton.stageId) == false){
						// 最大スタミナ足りない.
						// エラーSE.
						SoundCommon.PlaySound("sound_sys_error", false);
						// ダイアログを開く.
						m_DialogObject = MenuUtility.OpenDialog(ERROR_OBJECT_NAME, TextData.GetTextByID(ERROR_DIALOG_TITLE), TextData.GetTextByID(ERROR_DIALOG_TEXT),string.Empty);
					}
					else if(_IsStaminaEnough(startButton.stageId) == false){
						// 決定SE.
						SoundCommon.PlaySound("sound_sys_decide", false);
						// ダイアログを開く.
						m_DialogObject = MenuUtility.OpenDialog(ERROR_OBJECT_NAME, TextData.GetTextByID(ERROR_DIALOG_TITLE), TextData.GetTextByID(ERROR_DIALOG_TEXT),string.Empty);
					}
					else{
						// 決定SE.
						SoundCommon.PlaySound("sound_sys_decide", false);
						// ステージを保存.
						m_SelectedStageId = startButton.stageId;
						// 協力申請画面へ.
						_ChangeState(EQuestPageState.eSTATE_COOP_IN_NETWORK_WAIT);
					}
					return;
				}
			}
		}
		
		// The legend panel uses the first entry of m_PanelButtonData; _SetStageInfo hides this
		// button when that list is empty.
		CommonButton legendButton = m_PageObject.transform.FindChild("scroll_panel/legend_btn").GetComponent<CommonButton>();
		if(legendButton.isTap == true)
		{
			legendButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);
			
			// 凡例ボタンの非活性化.
			MenuUtility.SetActive("status_icon", false, legendButton.gameObject);
			
			LegendPanelManager.Instance().OpenPanel(m_PanelButtonData[0], LegendPanelManager.EPanelType.eTYPE_QUEST, false);
			return;
		}

		//ダイアログ操作中はダイアログ以外のオブジェクトは操作させない
		if(m_DialogObject != null)
		{
			// Yes leads to the item menu when a recovery item is held, and to the shop otherwise;
			// no only closes the dialog.
			CommonButton okButton = m_DialogObject.transform.FindChild("yes_btn").GetComponent<CommonButton>();
			if(okButton.isTap == true)
			{
				okButton.ResetTap();
				// 決定SE.
				SoundCommon.PlaySound("sound_sys_decide", false);
				
				// ダイアログを閉じる.
				MenuUtility.CloseDialog(m_DialogObject, string.Empty);
				if(_IsHoldRecoveryItem() == true){
					// アイテム使用へ.
					MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_ITEM, 0);
				}else{
					// ショップ購入へ
					MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_SHOP, 0);
				}
				return;
			}
			
			CommonButton cancelButton = m_DialogObject.transform.FindChild("no_btn").GetComponent<CommonButton>();
			if(cancelButton.isTap == true)
			{
				cancelButton.ResetTap();
				// キャンセルSE.
				SoundCommon.PlaySound("sound_sys_cancel", false);
				
				// ダイアログを閉じる.
				MenuUtility.CloseDialog(m_DialogObject, string.Empty);
				return;
			}
		}
	}
	
	/// <summary>
	/// ステート ステージアウト：初期化.
	/// </summary>
	private void _InitStateStageOut()
	{
		m_PageObject.animation.Play(OUT_ANIM_NAME);
	}
	
	/// <summary>
	/// ステート ステージアウト：終了時処理.
	/// </summary>
	private void _ExitStateStageOut()
	{
		DeletePageObject();
	}
	
	/// <summary>
	/// ステート ステージアウト：更新.
	/// </summary>
	private void _UpdateStateStageOut()
	{
		if(m_PageObject.animation.isPlaying == false){
			_ChangeState(m_NextState);
		}
	}
	
	/// <summary>
	/// ステート 協力申請インネットワーク：初期化.
	/// </summary>
	private void _InitStateCoopInNetworkWait()
	{
		// Sends the stage id that the start button stored just before this state.
		AppNetworkManager.Instance().RequestXmlEventQuestCoop(m_SelectedStageId);
	}
	
	/// <summary>
	/// ステート 協力申請インネットワーク：終了時処理.
	/// </summary>
	private void _ExitStateCoopInNetworkWait()
	{
	}
	
	/// <summary>
	/// ステート 協力申請インネットワーク：更新.
	/// </summary>
	private void _UpdateStateCoopInNetworkWait()
	{
		// 通信成功.
		if( AppNetworkManager.Instance().nextSequenceOK == true ){
			// 値初期化.
			AppNetworkManager.Instance().ResetValue();
			
			// コープ受注へ遷移.
			m_NextState = EQuestPageState.eSTATE_COOP_IN;
			// On success the stage page plays its out animation and is deleted before the coop
			// page loads. This wait does not check the call type, so any OK or NG flag is taken as
			// the coop reply. Failure returns to the stage loop with the stage page still shown.
			_ChangeState(EQuestPageState.eSTATE_STAGE_OUT);
		}
		// 通信失敗.
		else if( AppNetworkManager.Instance().nextSequenceNG == true ){
			// 値初期化.
			AppNetworkManager.Instance().ResetValue();
			// ステージインエリアにもどす.
			_ChangeState(EQuestPageState.eSTATE_STAGE_LOOP);
		}
	}
	
	/// <summary>
	/// ステート 協力申請インネットワークエラー：初期化.
	/// </summary>
	private void _InitStateCoopInNetworkError()
	{
	}
	
	/// <summary>
	/// ステート 協力申請インネットワークエラー：終了時処理.
	/// </summary>
	private void _ExitStateCoopInNetworkError()
	{
	}
	
	/// <summary>
	/// ステート 協力申請インネットワークエラー：更新.
	/// </summary>
	private void _UpdateStateCoopInNetworkError()
	{
	}
	
	/// <summary>
	/// ステート 協力申請イン：初期化.
	/// </summary>
	private void _InitStateCoopIn()
	{
		// ページ読み込み.
		LoadPageObject(COOP_OBJECT_NAME);
		// MakeCoopList builds the coop list inside the freshly loaded page, so it has to follow
		// LoadPageObject.
		m_CoopSelect.MakeCoopList(m_PageObject);
		// 表示テキスト設定.
		MenuUtility.SetText("title/title_label", TextData.GetTextByID(SELECT_COOP_TITLE), m_PageObject);
		MenuUtility.SetFooterText(FOOTER_TEXT_QUEST_COOP);
		
		// アニメーション.
		m_PageObject.animation.Play(IN_ANIM_NAME);
	}
	
	/// <summary>
	/// ステート 協力申請イン：終了時処理.
	/// </summary>
	private void _ExitStateCoopIn()
	{
	}
	
	/// <summary>
	/// ステート 協力申請イン：更新.
	/// </summary>
	private void _UpdateStateCoopIn()
	{
		if(m_PageObject.animation.isPlaying == true){
			_ChangeState(EQuestPageState.eSTATE_COOP_LOOP);
		}
	}
	
	/// <summary>
	/// ステート 協力申請ループ：初期化.
	/// </summary>
	private void _InitStateCoopLoop()
	{
		// 全てのカメラマスクをオンにする.
		CameraMask.Instance().CameraMaskAllOn();
	}
	
	/// <summary>
	/// ステート 協力申請ループ：終了時処理.
	/// </summary>
	private void _ExitStateCoopLoop()
	{
	}
	
	/// <summary>
	/// ステート 協力申請ループ：更新.
	/// </summary>
	private void _UpdateStateCoopLoop()
	{
		// Back reissues the stage request instead of reusing the current stage data. On success
		// that path leaves through eSTATE_AREA_OUT, which animates out and deletes the coop page,
		// and then reloads the stage page.
		CommonButton backButton = m_PageObject.transform.Find("back_btn").GetComponent<CommonButton>();
		if(backButton.isTap == true || Utility.PushBackButton() == true){
			backButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel", false);
			_ChangeState(EQuestPageState.eSTATE_STAGE_IN_NETWORK_WAIT);
			return;
		}
		
		// Choosing a coop entry opens the confirm dialog over the coop page without leaving it.
		// That is why the confirm loop's back handling and the stamina wait check the page name to
		// tell the coop page from the detail page.
		if(m_CoopSelect.IsSelectedCoop() == true){
			// 決定SE.
			SoundCommon.PlaySound("sound_sys_decide", false);
			m_CoopSelect.SetCoopData();
			
			_ChangeState(EQuestPageState.eSTATE_CONFIRM_IN);
			return;
		}
		
		if(m_CoopSelect.IsSelectedCoopCard() == true){
			// 決定SE.
			SoundCommon.PlaySound("sound_sys_decide", false);
			// The selected card is kept for _InitStateDetailIn, which shows it after the coop page
			// is gone.
			m_SelectedCardData	= m_CoopSelect.selectedCardData;
			
			// 詳細画面へ.
			m_NextState	= EQuestPageState.eSTATE_DETAIL_IN;
			_ChangeState(EQuestPageState.eSTATE_COOP_OUT);
			return;
		}
		
		// Collider positions are updated only on frames where nothing was selected.
		m_CoopSelect.UpdateColliderPos();
	}
	
	/// <summary>
	/// ステート 協力申請アウト：初期化.
	/// </summary>
	private void _InitStateCoopOut()
	{
		// アニメーション再生.
		m_PageObject.animation.Play(OUT_ANIM_NAME);
		// ダイアログを閉じる.
		MenuUtility.CloseDialog(m_DialogObject, string.Empty);
	}
	
	/// <summary>
	/// ステート 協力申請アウト：終了時処理.
	/// </summary>
	private void _ExitStateCoopOut()
	{
		// Destroys both the page and any dialog and clears m_DialogObject, so later checks see no
		// open dialog; the detail out exit does the same.
		DeletePageObject();
		Object.Destroy(m_DialogObject);
		m_DialogObject = null;
	}
	
	/// <summary>
	/// ステート 協力申請アウト：更新.
	/// </summary>
	private void _UpdateStateCoopOut()
	{
		if(m_PageObject.animation.isPlaying == false){
			// 次のステートへ移行.
			_ChangeState(m_NextState);
		}
	}
	
	/// <summary>
	/// ステート 詳細インイン：初期化.
	/// </summary>
	private void _InitStateDetailIn()
	{
		// ページ読み込み.
		LoadPageObject(DETAIL_OBJECT_NAME);
		// カード詳細表示.
		MenuCardDetail.ShowCardDetail(m_SelectedCardData, MenuCardDetail.EButtonType.eTYPE_BACK, MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_CALL, null);
		// アニメーション.
		m_PageObject.animation.Play(IN_ANIM_NAME);
		// フッターテキスト変更.
		MenuUtility.SetFooterText(FOOTER_TEXT_DETAIL);
	}
	
	/// <summary>
	/// ステート 詳細イン：終了時処理.
	/// </summary>
	private void _ExitStateDetailIn()
	{
	}
	
	/// <summary>
	/// ステート 詳細イン：更新.
	/// </summary>
	private void _UpdateStateDetailIn()
	{
		if(m_PageObject.animation.isPlaying == true){
			_ChangeState(EQuestPageState.eSTATE_DETAIL_LOOP);
		}
	}
	
	/// <summary>
	/// ステート 詳細ループ：初期化.
	/// </summary>
	private void _InitStateDetailLoop()
	{
		// 全てのカメラマスクをオンにする.
		CameraMask.Instance().CameraMaskAllOn();
	}
	
	/// <summary>
	/// ステート 詳細ループ：終了時処理.
	/// </summary>
	private void _ExitStateDetailLoop()
	{
	}
	
	/// <summary>
	/// ステート 詳細ループ：更新.
	/// </summary>
	private void _UpdateStateDetailLoop()
	{
		// Back and left both return to coop-in, which reloads the coop page and rebuilds its list.
		// Right opens the confirm dialog over the detail page. None of these checks returns early,
		// so all three are tested on every update.
		CommonButton backButton = m_PageObject.transform.Find("back_btn").GetComponent<CommonButton>();
		if(backButton.isTap == true || Utility.PushBackButton() == true){
			backButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel", false);
			
			m_NextState	= EQuestPageState.eSTATE_COOP_IN;
			_ChangeState(EQuestPageState.eSTATE_DETAIL_OUT);
		}
		
		CommonButton leftButton = m_PageObject.transform.Find("scroll_panel/left_btn").GetComponent<CommonButton>();
		if(leftButton.isTap == true)
		{
			leftButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel", false);
			
			m_NextState = EQuestPageState.eSTATE_COOP_IN;
			_ChangeState(EQuestPageState.eSTATE_DETAIL_OUT);
		}
		
		CommonButton rightButton = m_PageObject.transform.Find("scroll_panel/right_btn").GetComponent<CommonButton>();
		if(rightButton.isTap == true)
		{
			rightButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);
			
			m_CoopSelect.SetCoopData();
			_ChangeState(EQuestPageState.eSTATE_CONFIRM_IN);
		}
	}
	
	/// <summary>
	/// ステート 詳細アウト：初期化.
	/// </summary>
	private void _InitStateDetailOut()
	{
		// アニメーション再生.
		m_PageObject.animation.Play(OUT_ANIM_NAME);
		// ダイアログを閉じる.
		MenuUtility.CloseDialog(m_DialogObject, string.Empty);
	}
	
	/// <summary>
	/// ステート 詳細アウト：終了時処理.
	/// </summary>
	private void _ExitStateDetailOut()
	{
		DeletePageObject();
		Object.Destroy(m_DialogObject);
		m_DialogObject = null;
	}
	
	/// <summary>
	/// ステート 詳細アウト：更新.
	/// </summary>
	private void _UpdateStateDetailOut()
	{
		if(m_PageObject.animation.isPlaying == false){
			// 次のステートへ移行.
			_ChangeState(m_NextState);
		}
	}
	
	/// <summary>
	/// ステート 確認イン：初期化.
	/// </summary>
	private void _InitStateConfirmIn()
	{
		// ダイアログ作成.
		m_DialogObject	= MenuUtility.OpenDialog(CONFIRM_OBJECT_NAME,null,null,string.Empty);
		// コンフィーム初期化.
		MenuPageQuest.InitConfirmDialog(m_DialogObject, m_CoopSelect);
		// The dialog's card_table transform is kept in m_TopTrans, because the page-change states
		// slide it when the deck page is switched.
		m_TopTrans = dialogObject.transform.FindChild("card_table");
		// 2Dカメラのマスクをオフにする.
		CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
	}
	
	/// <summary>
	/// ステート 確認イン：終了時処理.
	/// </summary>
	private void _ExitStateConfirmIn()
	{
	}
	
	/// <summary>
	/// ステート 確認イン：更新.
	/// </summary>
	private void _UpdateStateConfirmIn()
	{
		// Unlike the page in states, this waits for the dialog's open animation to finish before
		// starting the loop.
		if(m_DialogObject.animation.isPlaying == false){
			_ChangeState(EQuestPageState.eSTATE_CONFIRM_LOOP);
		}
	}
	
	/// <summary>
	/// ステート 確認ループ：初期化.
	/// </summary>
	private void _InitStateConfirmLoop()
	{
	}
	
	/// <summary>
	/// ステート 確認ループ：終了時処理.
	/// </summary>
	private void _ExitStateConfirmLoop()
	{
	}
	
	/// <summary>
	/// ステート 確認ループ：更新.
	/// </summary>
	private void _UpdateStateConfirmLoop()
	{
		CommonButton backButton = m_DialogObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
		if(backButton.isTap == true || Utility.PushBackButton() == true){
			backButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel", false);
			// The loaded page's name decides where back returns: the coop loop when the dialog was
			// opened from the coop list, and the detail loop otherwise.
			if(m_PageObject.name == COOP_OBJECT_NAME){
				// 協力申請画面へ.
				m_NextState = EQuestPageState.eSTATE_COOP_LOOP;
				_ChangeState(EQuestPageState.eSTATE_CONFIRM_OUT);
			}
			else{
				// 詳細画面へ.
				m_NextState = EQuestPageState.eSTATE_DETAIL_LOOP;
				_ChangeState(EQuestPageState.eSTATE_CONFIRM_OUT);
			}
			return;
		}
		
		CommonButton okButton = m_DialogObject.transform.FindChild("ok_btn").GetComponent<CommonButton>();
		if(okButton.isTap == true){
			okButton.ResetTap();
			// An incomplete deck only plays the error sound and stays in the loop. A complete deck
			// is given the selected coop card through SetSelectedDeck before the start request is
			// sent.
			DeckData deck = DataManager.Instance().deckDataManager.GetSelectedDeckData();
			if(deck.IsComplete() == true)
			{
				SoundCommon.PlaySound("sound_sys_decide", false);
				DataManager.Instance().deckDataManager.SetSelectedDeck(m_CoopSelect.selectedCardData);
				_ChangeState(EQuestPageState.eSTATE_START_NETWORK_WAIT);	
			}else{
				// エラーSE.
				SoundCommon.PlaySound("sound_sys_error", false);
			}
			return;
		}
		
		CommonButton nextButton = m_DialogObject.transform.FindChild("btn_table/next_btn").GetComponent<CommonButton>();
		if(nextButton.isTap == true){
			nextButton.ResetTap();
			// When GoNextPage returns false, nothing plays and no transition happens, but the tap
			// is still consumed.
			if(DataManager.Instance().deckDataManager.GoNextPage() == true){
				// 決定SE.
				SoundCommon.PlaySound("sound_sys_decide", false);
				m_IsGoNextPage = true;
				m_NextState = EQuestPageState.eSTATE_CONFIRM_LOOP;
				_ChangeState(EQuestPageState.eSTATE_CHANGE_PAGE_IN);
			}
			return;
		}
		
		CommonButton prevButton = m_DialogObject.transform.FindChild("btn_table/prev_btn").GetComponent<CommonButton>();
		if(prevButton.isTap == true){
			prevButton.ResetTap();
			if(DataManager.Instance().deckDataManager.GoPrevPage() == true){
				// 決定SE.
				SoundCommon.PlaySound("sound_sys_decide", false);
				m_IsGoNextPage = false;
				m_NextState = EQuestPageState.eSTATE_CONFIRM_LOOP;
				_ChangeState(EQuestPageState.eSTATE_CHANGE_PAGE_IN);
			}
			return;
		}
		
		FlickObject cardFlick = m_DialogObject.transform.FindChild("card_table").GetComponent<FlickObject>();
		// A left flick moves to the next page and a right flick to the previous one. The flick
		// direction is reset whether or not the page changed, so each flick acts once.
		if(cardFlick.flickDir != FlickObject.EFlickDirType.eTYPE_NONE){
			if(cardFlick.flickDir == FlickObject.EFlickDirType.eTYPE_LEFT){
				if(DataManager.Instance().deckDataManager.GoNextPage() == true){
					// 決定SE.
					SoundCommon.PlaySound("sound_sys_decide", false);
					m_IsGoNextPage = true;
					m_NextState = EQuestPageState.eSTATE_CONFIRM_LOOP;
					_ChangeState(EQuestPageState.eSTATE_CHANGE_PAGE_IN);
				}
			}
			else if(cardFlick.flickDir == FlickObject.EFlickDirType.eTYPE_RIGHT){
				if(DataManager.Instance().deckDataManager.GoPrevPage() == true){
					// 決定SE.
					SoundCommon.PlaySound("sound_sys_decide", false);
					m_IsGoNextPage = false;
					m_NextState = EQuestPageState.eSTATE_CONFIRM_LOOP;
					_ChangeState(EQuestPageState.eSTATE_CHANGE_PAGE_IN);
				}
			}
			cardFlick.ResetFlickDir();
			return;
		}
	}
	
	/// <summary>
	/// ステート 確認アウト：初期化.
	/// </summary>
	private void _InitStateConfirmOut()
	{
        // Starts closing the dialog; the exit handler destroys it after the close animation ends.
        // m_NextState holds the coop or detail loop, set by the back button.
        MenuUtility.CloseDialog(m_DialogObject, string.Empty);
	}
	
	/// <summary>
	/// ステート 確認アウト：終了時処理.
	/// </summary>
	private void _ExitStateConfirmOut()
	{
		Object.Destroy(m_DialogObject);
		m_DialogObject = null;
		m_NextState					= EQuestPageState.eSTATE_NONE;
	}
	
	/// <summary>
	/// ステート 確認アウト：更新.
	/// </summary>
	private void _UpdateStateConfirmOut()
	{
		if(m_DialogObject.animation.isPlaying == false){
			// 次のステートへ移行.
			_ChangeState(m_NextState);
		}
	}
	
	/// <summary>
	/// ステート クエスト開始通信待ち：初期化.
	/// </summary>
	private void _InitStateStartNetworkWait()
	{
		// コープのID取得.
		AppNetworkManager.Instance().RequestXmlEventQuestStart(m_SelectedStageId,m_CoopSelect.coopInfoSelect.coop_id,0);
	}
	
	/// <summary>
	/// ステート クエスト開始通信待ち：終了時処理.
	/// </summary>
	private void _ExitStateStartNetworkWait()
	{
	}
	
	/// <summary>
	/// ステート クエスト開始通信待ち：更新.
	/// </summary>
	private void _UpdateStateStartNetworkWait()
	{
		// Success moves on to the stamina bar animation. Failure returns to the confirm loop with
		// the dialog still open, so the start can be tried again.
		if(AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_EVENT_QUEST_START) == true){
			// 通信成功.
			if(AppNetworkManager.Instance().nextSequenceOK == true){
				// 値初期化.
				AppNetworkManager.Instance().ResetValue();
				// スタミナ演出へ.
				_ChangeState(EQuestPageState.eSTATE_STAMINA_BAR_WAIT);
			}
			// 通信失敗.
			else if(AppNetworkManager.Instance().nextSequenceNG == true){
				// 値初期化.
				AppNetworkManager.Instance().ResetValue();
				// コンフィームダイアログのループへ.
				_ChangeState(EQuestPageState.eSTATE_CONFIRM_LOOP);
			}
		}
	}
	
	/// <summary>
	/// ステート クエスト開始通信エラー：初期化.
	/// </summary>
	private void _InitStateStartNetworkError()
	{
	}
	
	/// <summary>
	/// ステート クエスト開始通信エラー：終了時処理.
	/// </summary>
	private void _ExitStateStartNetworkError()
	{
	}
	
	/// <summary>
	/// ステート クエスト開始通信エラー：更新.
	/// </summary>
	private void _UpdateStateStartNetworkError()
	{
	}
	
	/// <summary>
	/// ステート クエスト開始スタミナ演出待ち：初期化.
	/// </summary>
	private void _InitStateStaminaBarWait()
	{
		// 全てのカメラマスクをオフにする.
		CameraMask.Instance().CameraMaskAllOff();
	}
	
	/// <summary>
	/// ステート クエスト開始スタミナ演出待ち：終了時処理.
	/// </summary>
	private void _ExitStateStaminaBarWait()
	{
	}
	
	/// <summary>
	/// ステート クエスト開始スタミナ演出待ち：更新.
	/// </summary>
	private void _UpdateStateStaminaBarWait()
	{
		// スタミナ演出終了待ち.
		if( MenuManager.Instance().header.IsStaminaBarAnimationEnd() == true )
		{
			// The out state is chosen by which page is loaded. m_NextState is assigned after
			// _ChangeState, which still works because the coop and detail out states read it only
			// in their update, once the out animation has ended.
			if(m_PageObject.name == COOP_OBJECT_NAME){
				_ChangeState(EQuestPageState.eSTATE_COOP_OUT);
			}
			else{
				_ChangeState(EQuestPageState.eSTATE_DETAIL_OUT);
			}
			m_NextState = EQuestPageState.eSTATE_MENU_OUT_TO_QUEST;
		}
	}
	
	/// <summary>
	/// ステート メニューアウトクエストへ：初期化.
	/// </summary>
	private void _InitStateMenuOutToQuest()
	{
		// フェードアウト.
		if( m_SelectedStageId > 0 ){
			// Fades the screen over 0.5 seconds and, if the menu BGM object exists, fades it out
			// too; nothing happens when no stage was chosen.
			Fade.FadeOut(0.5f);
			// BGMをフェードアウト.
			GameObject bgm = GameObject.Find("sound_bgm_menu");
			if(bgm != null){
				bgm.GetComponent<SoundBase>().FadeOutStart(true);
			}
		}
	}
	
	/// <summary>
	/// ステート メニューアウトクエストへ：終了時処理.
	/// </summary>
	private void _ExitStateMenuOutToQuest()
	{
		// 全てのカメラマスクをオンにする.
		CameraMask.Instance().CameraMaskAllOn();
		// ページ削除.
		DeletePageObject();
		// 背景削除.
		Object.Destroy(m_BgObject);
		m_BgObject	= null;
	}
	
	/// <summary>
	/// ステート メニューアウトクエストへ：更新.
	/// </summary>
	private void _UpdateStateMenuOutToQuest()
	{
		// Waits for the fade to finish, and the m_AsyncOperation null check prevents a second
		// load. When quest-start event params exist, the quest_event scene loads with coinsaga as
		// the next scene; otherwise the quest scene loads directly. Switching to NONE then runs
		// this state's exit, which turns the camera masks back on and deletes the page and
		// background.
		if( m_SelectedStageId > 0 ){
			// 画面が見えなくなったら事前導線を乗せる.
			if( Fade.IsFadeOutFinish() == true && m_AsyncOperation == null){
				// 事前導線.
				if(DataManager.Instance().eventData.eventParam != null && DataManager.Instance().eventData.GetEventParam(EventData.EPlayType.eTYPE_QUEST_START).Count > 0){
					DataManager.Instance().eventData.playType	= EventData.EPlayType.eTYPE_QUEST_START;
					DataManager.Instance().eventData.nextSceneName	= "coinsaga";
					m_AsyncOperation = GameLoader.LoadAsync("quest_event");
				}
				else
				{
					// クエストのロード開始.
					m_AsyncOperation = DataManager.Instance().questManager.LoadQuestScene();		
				}
				_ChangeState(EQuestPageState.eSTATE_NONE);
			}
		}
	}
	
	/// <summary>
	/// イベントエリアデータ取得.
	/// eventInfo	: イベント情報クラス.
	/// return		: エリアデータ.
	/// </summary>
	private DatabaseArea[] _GetEventAreaData(List<EventInfo> eventInfo)
	{
		// result[i] is the first area in database/area whose areaId equals eventInfo[i].areaID,
		// and it stays null when nothing matches. For example, event area ids [9, 5] give
		// result[0] = area 9 and result[1] = area 5, whatever their order in the database.
		DatabaseArea[] areaData = DatabaseArea.Load("database/area");
		DatabaseArea[] result	= new DatabaseArea[eventInfo.Count];
		int tunnelAreaNum		= 0;
		for(int i = 0; i < eventInfo.Count; i++){
			for(int j = tunnelAreaNum; j < areaData.Length; j++){
				if(eventInfo[i].areaID == areaData[j].areaId){
					result[i] = areaData[j];
					break;
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// エリア情報設定
	/// tableObject	: エリアテーブルオブジェクト.
	/// </summary>
	private void _SetAreaInfo(GameObject[] tableObject)
	{
		// Tables are stacked downwards, each placed at minus the sum of the heights before it:
		// heights 200 and 150 put three tables at 0, -200 and -350.
		float tableY		= 0.0f;
		m_AreaTable			= new QuestAreaTable[tableObject.Length];	
		for(int i = 0; i < tableObject.Length; i++){
			// テーブルオブジェクトをずらして、右にページが飛んで行くような感じを出す.
			tableObject[i].transform.localPosition	= new Vector3(0.0f, tableY, 0.0f);
			// エリアテーブル作成.
			m_AreaTable[i]	= new QuestAreaTable(tableObject[i], m_DatabaseArea[i]);
			// エリアテーブル設定.
			m_AreaTable[i].SetAreaTable(m_EventData.eventInfo[i]);
			// テーブルオブジェクトの高さ取得.
			tableY -= m_AreaTable[i].GetTableHeight();


			// Only tunnel events keep the banner row; _SetBannerImage and _SetDefaultBanner may
			// also hide it when an event needs no banner.
			if(  m_EventData.eventInfo[i].eventType != EventData.EEventType.eTYPE_TUNNEL) {
				// トンネルじゃない場合は非表示にする
				MenuUtility.SetActive("banner_table", false, m_AreaTable[i].tableObject);
			}
		}

		// バナー情報初期化.
		DataManager.Instance().infoDataManager.largeBannerData.state = BannerData.EBannerState.eSTATE_NONE;
		// デフォルト.
		_SetBannerImage();
	}
	
	/// <summary>
	/// ステージ表示情報の設定.
	/// </summary>
	/// <param name="stageData">ステージデータ.</param>
	/// <param name="stageObjects">ステージオブジェクト.</param>
	private void _SetStageInfo(DatabaseStage[] stageData, GameObject[] stageObjects)
	{
		// 凡例パネル情報の取得.
		if(m_PanelButtonData.Count > 0){
			// When panel data exists, the legend button is bound to its first entry. Otherwise the
			// button is hidden and the scroll grid's y is raised by 170 to take up its space.
			Transform legendButton = m_PageObject.transform.FindChild("scroll_panel/legend_btn");
			LegendPanelView.SetPanelButton(legendButton, m_PanelButtonData[0]);
		}else{
			// 凡例ボタン非表示.
			MenuUtility.SetActive("scroll_panel/legend_btn", false, m_PageObject);
			// ページを下に移動して、ボタンが表示しているスペース分を移動させる.
			Transform scrollGrid	= m_PageObject.transform.FindChild("scroll_panel/scroll_grid");
			Vector3 scrollGridPos	= scrollGrid.localPosition;
			scrollGridPos.y += STAGE_TABLE_HEIGHT;
			scrollGrid.localPosition = scrollGridPos;
		}

		// ステージ格納テーブル作成.
		int stageCount					= stageObjects.Length;
		// Binds stageData[i] to stageObjects[stageCount-1-i]. With three stages, the first
		// database stage goes into object 2 and the third into object 0.
		QuestStageTable[] stageTable	= new QuestStageTable[stageCount];
		for(int i = 0; i < stageCount; i++){
			// お宝表示.
			bool isVisibleTreasure		= _IsVisibleTreasure(stageData[i].stageId, m_SelectedEventInfo.eventType);
			// ステージ格納テーブル作成.
			stageTable[i]				= new QuestStageTable(stageObjects[stageCount - 1 - i], stageData[i], isVisibleTreasure);
			// ステージの情報取得.
			QuestStageInfo stageInfo	= _GetStageInfo(stageData[i].stageId);
			// ステージ格納テーブルの情報更新.
			stageTable[i].SetStageTable(stageInfo);
		}
		
		// エリア名から上へずらしていく.
		float tableY = 0.0f;
		// Positions are summed from object 0 down, using the stage each object holds. For example,
		// with three stages where only stageData[2] shows treasure: object 0 (stageData[2]) sits
		// at 0, object 1 at -300 and object 2 at -470.
		for(int i = 0; i < stageCount; i++){
			// ステージオブジェクトの高さを設定する.
			stageObjects[i].transform.localPosition	= new Vector3(0.0f, tableY, 0.0f);
			// ステージオブジェクトの高さ加算.
			bool isVisibleTreasure	= _IsVisibleTreasure(stageData[stageCount - 1 - i].stageId, m_SelectedEventInfo.eventType);
			// オブジェクトのの高さを加算.
			if(isVisibleTreasure == true){
				tableY -= STAGE_TABLE_HEIGHT + TREASURE_TABLE_HEIGHT;
			}
			else{
				tableY -= STAGE_TABLE_HEIGHT;
			}
		}
	}

	/// <summary>
	/// バナー情報セット.
	/// </summary>
	private void _SetBannerImage()
	{
		// Polled on every area loop update. NONE shows the default banners and starts loading,
		// COMPLETE applies the loaded textures once, and every other state does nothing.
		BannerData bannerData = DataManager.Instance().infoDataManager.largeBannerData;
		switch(bannerData.state)
		{
		case BannerData.EBannerState.eSTATE_NONE:
			// デフォルト設定.
			_SetDefaultBanner();
			// バナー情報読み込み.
			bannerData.LoadTexture();
			break;
		case BannerData.EBannerState.eSTATE_COMPLETE:
			// After the textures are applied, the state becomes SHOW, so later polls leave the
			// banners alone.
			for(int i=0; i<m_AreaTable.Length; i++){
				EventInfo info = m_AreaTable[i].eventInfo;
				if(info.IsNeedBanner() == true) {
					Transform bannerSprite = m_AreaTable[i].tableObject.transform.FindChild("banner_table/banner_image");
					BannerData.SetBannerImage(bannerSprite, bannerData, info.bannerData.spriteName);
				}
				else {
					//トンネルバナー情報がArea毎に無い場合、バナー情報自体を表示しないようにする
					MenuUtility.SetActive("banner_table", false, m_AreaTable[i].tableObject);
				}
			}
			// 表示状態.
			bannerData.state = BannerData.EBannerState.eSTATE_SHOW;
			break;
		}
	}

	/// <summary>
	/// 読み込み中に表示するバナー.
	/// </summary>
	private void _SetDefaultBanner()
	{
		// テクスチャーが見やすいように読み込み中は半透明にする.
		
		for(int i=0; i<m_AreaTable.Length; i++){
			// Areas that need a banner get the loading placeholder; the others have their banner
			// row hidden, as in the complete case.
			EventInfo info = m_AreaTable[i].eventInfo;
			if(info.IsNeedBanner() == true) {
				Transform bannerSprite = m_AreaTable[i].tableObject.transform.FindChild("banner_table/banner_image");
				BannerData.SetDefaultBannerImage(bannerSprite, true);
			}
			else {
				//トンネルバナー情報がArea毎に無い場合、バナー情報自体を表示しないようにする
				MenuUtility.SetActive("banner_table", false, m_AreaTable[i].tableObject);
			}
		}
	}

	/// <summary>
	/// DatabaseStageセット.
	/// </summary>
	public void SetDatabaseStage(int areaID, int stageID)
	{
		// The area id is zero-padded to six digits as in the stage fetch. m_DatabaseStage is
		// replaced only when a stage with stageID exists; otherwise it stays unchanged.
		DatabaseStage[] dataBase		= DatabaseStage.Load("database/stage/stage" + areaID.ToString("D6") );
		DatabaseStage[] ResultBase	= new DatabaseStage[1];
		for(int i=0; i<dataBase.Length; i++){ 
			if(dataBase[i].stageId == stageID){	
				ResultBase[0] = dataBase[i];
				m_DatabaseStage = ResultBase;
				break;
			}
		}
	}

	/// <summary>
	/// クエスト倉庫情報の作成
	/// </summary>
	public override void CreateQuestData()
	{
		// Uses the area of the event chosen in the area list, so an area tap must have set
		// m_SelectedEventInfo first.
		_CreateQuestData(m_SelectedEventInfo.areaID);
	}
	
	/// <summary>
	/// お宝表示をするかどうか.
	/// </summary>
	/// <returns><c>true</c>, if visible treasure was ised, <c>false</c> otherwise.</returns>
	/// <param name="stageID">Stage I.</param>
	private bool _IsVisibleTreasure(int stageID, EventData.EEventType eventType)
	{
		// トンネルイベントは非表示.
		if(eventType == EventData.EEventType.eTYPE_TUNNEL){
			// Tunnel stages never show a treasure row, which also gives them the shorter row
			// height in _SetStageInfo.
			return false;
		}
		
		bool isCommon	= false;	// 共通のドロップが存在するか.
		int count		= 0;		// データベースの個数.
		// The stage id is zero-padded to seven digits in the drop file name. Only card drops for
		// this exact stage are counted, and odds 0 marks a common drop. Four card drops with at
		// least one at odds 0 return true; three or five drops, or four without a zero-odds drop,
		// return false.
		DatabaseQuestDrop[] questDropData = DatabaseQuestDrop.Load("database/quest_drop/quest_drop" + stageID.ToString("D7") );
		foreach(DatabaseQuestDrop questDrop in questDropData){
			if(questDrop.stageId != stageID || questDrop.type != DatabaseQuestDrop.EItemType.eITEM_CARD){
				continue;
			}
			// 共通余剰存在する.
			if(questDrop.odds == 0){
				isCommon = true;
			}
			// カードドロップ数.
			count++;
		}
		
		// 共通ドロップが存在するお宝再挑戦表示,共通ドロップあり4つとかだと崩れる.
		if(count == 4 && isCommon == true){
			return true;
		}
		return false;
	}
}
