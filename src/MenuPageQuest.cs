/*
 * Runs the quest menu as one state machine that goes from area selection to stage selection,
 * cooperator selection, an optional card detail page and a deck confirmation dialog, and then
 * fades into the quest scene. Update calls _UpdateState each frame. Transitions go through
 * _ChangeState, which runs the old state's exit handler and then the new state's init handler,
 * while update handlers poll buttons, animations and network results. Network states send their
 * request through AppNetworkManager on entry, then move on once nextSequenceOK or nextSequenceNG
 * is set, calling ResetValue before changing state. Out states play the close animation and then
 * jump to m_NextState, so callers must set m_NextState before entering them.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuPageQuest : MenuPageBase
{
  #region define
  /// <summary>
  /// Most screens use an IN, LOOP, OUT triple in that order. TapFooterButton computes the out state
  /// as m_State + 1, and PlayIn casts a raw int into this enum. Because eSTATE_NONE is -1,
  /// eSTATE_AREA_IN is 0. Reordering or inserting members changes both of those behaviours.
  /// </summary>
  public enum EQuestPageState
  {
    eSTATE_NONE = -1,
    eSTATE_AREA_IN,			//エリア選択イン
    eSTATE_AREA_LOOP,		//エリア選択ループ
    eSTATE_AREA_OUT,		//エリア選択アウト
    eSTATE_CHANGE_PAGE_IN,	//ページ遷移イン
    eSTATE_CHANGE_PAGE_LOOP,//ページ遷移ループ
    eSTATE_CHANGE_PAGE_OUT,	//ページ遷移アウト
    eSTATE_AREA_IN_NETWORK_WAIT,	//エリア選択移動時のクエスト情報取得
    eSTATE_AREA_IN_NETWORK_ERROR,	//エリア選択移動時のクエスト情報取得のエラー
    eSTATE_STAGE_IN_NETWORK_WAIT,	//クエストステージ選択時のクエスト情報取得
    eSTATE_STAGE_IN_NETWORK_ERROR,	//クエストステージ選択時のクエスト情報取得のエラー
    eSTATE_STAGE_IN,	//クエストステージ選択イン
    eSTATE_STAGE_LOOP,	//クエストステージ選択ループ
    eSTATE_STAGE_OUT,	//クエストステージ選択アウト
    eSTATE_COOP_IN_NETWORK_WAIT,	//協力者選択時のクエスト情報取得
    eSTATE_COOP_IN_NETWORK_ERROR,	//協力者選択時のクエスト情報取得のエラー
    eSTATE_COOP_IN,		//協力者選択イン
    eSTATE_COOP_LOOP,	//協力者選択ループ
    eSTATE_COOP_OUT,	//協力者選択アウト
    eSTATE_DETAIL_IN,	//クエスト詳細イン
    eSTATE_DETAIL_LOOP,	//クエスト詳細ループ
    eSTATE_DETAIL_OUT,	//クエスト詳細アウト
    eSTATE_CONFIRM_IN,	//クエスト確認イン
    eSTATE_CONFIRM_LOOP,	//クエスト確認ループ
    eSTATE_CONFIRM_OUT,		//クエスト確認アウト
    eSTATE_START_NETWORK_WAIT,		//クエストスタート時のクエスト情報取得
    eSTATE_START_NETWORK_ERROR,		//クエストスタート時のクエスト情報取得のエラー
    eSTATE_STAMINA_BAR_WAIT,		//スタミナバー減少待ち
    eSTATE_MENU_OUT_TO_QUEST,		//クエストシーンへ直接移動するときの画面アウト(クエストリトライ・一気に攻略)

    eSTATE_NUM
  }
  #endregion
  #region const
  //オブジェクト名
  private const string AREA_OBJECT_NAME = "quest/quest_area_list";
  private const string STAGE_OBJECT_NAME = "quest/quest_stage_list";
  /// <summary>
  /// Also compared against m_PageObject.name to tell whether the cooperator page or the card detail
  /// page is the one loaded under the confirm dialog or the stamina wait.
  /// </summary>
  protected const string COOP_OBJECT_NAME = "quest/quest_select_cooperator";
  protected const string CONFIRM_OBJECT_NAME = "quest/quest_start_confirm";
  protected const string BG_NAME = "menu_bg";
  protected const string DETAIL_OBJECT_NAME = "common/card_detail";
  protected const string ERROR_OBJECT_NAME = "common/common_confirm";
  //タッチパネル アニメーション名
  protected const string IN_ANIM_NAME		= "menu_in";
  protected const string OUT_ANIM_NAME		= "menu_out";
  protected const string TO_RIGHT_ANIM_NAME	= "menu_list_to_right";
  protected const string TO_LEFT_ANIM_NAME	= "menu_list_to_left";
  protected const string FROM_RIGHT_ANIM_NAME	= "menu_list_from_right";
  protected const string FROM_LEFT_ANIM_NAME	= "menu_list_from_left";

  /// <summary>
  /// Number of area buttons on one page. When there is no legend data, it is also the step in area
  /// IDs between pages in _SetAreaInfo.
  /// </summary>
  private const int AREA_DISP_MAX = 5;		// エリア表示数
  /// <summary>
  /// Distance the scroll grid is raised in _SetAreaInfo and _SetStageInfo when the legend button is
  /// hidden.
  /// </summary>
  protected const float PANEL_BUTTON_HEIGHT = 170.0f;
  /// <summary>
  /// Lowest area ID shown by _SetAreaInfo when no PanelButtonData page is supplied.
  /// </summary>
  private const int FIRST_AREA_ID = 3;		// チュートリアル後、最初に選択するエリアのID
  public const int TREASURE_CARD_NUM = 4;
  /// <summary>
  /// InitConfirmDialog and UpdateConfirmDialog use this as the number of card slots in the confirm
  /// dialog: slots 0 to 5 go in active_card and slots 6 to 9 in passive_card.
  /// </summary>
  protected const int FRIEND_POINT_NUM = 10;	// フレンドポイント(チュートリアル時は非表示)
  protected const int TRAVELLER_POINT_NUM = 5;	// 旅人ポイント
  /// <summary>
  /// Used only by _InitStateStageIn during the tutorial, and only when no stage info list exists
  /// yet.
  /// </summary>
  private const int TUTORIAL_STAGE_ID = 2;   // チュートリアル用ステージID

  protected const int QUEST_FRIEND_MAX = 20;	// フレンドからもらえるカード数
  protected const int QUEST_TRAVEL_MAX = 5;		// 旅人にもらえるカード数
  protected const int QUEST_COOP_MAX = 25;		// 協力プレイにもらえるカード総合数

  //テキストID
  protected const int SELECT_AREA_TITLE = 120001;
  protected const int SELECT_STAGE_TITLE = 120002;
  protected const int SELECT_COOP_TITLE = 120003;
  protected const int HOUR_TEXT = 120007;
  protected const int MINUTE_TEXT = 120008;
  protected const int REMAINING_TIME_TEXT = 120009;
  protected const int FRIEND_POINT_TEXT = 120011;
  protected const int ERROR_DIALOG_TITLE = 200072;
  protected const int ERROR_DIALOG_TEXT = 200073;
  protected const int FOOTER_TEXT_QUEST_AREA = 112001;
  protected const int FOOTER_TEXT_QUEST_STAGE = 112002;
  protected const int FOOTER_TEXT_QUEST_COOP = 112003;
  protected const int FOOTER_TEXT_DETAIL = 112038;
  #endregion
  #region メンバー変数
  /// <summary>
  /// Scene load handle from _UpdateStateMenuOutToQuest. While it is non-null, no second load is
  /// started.
  /// </summary>
  protected AsyncOperation        m_AsyncOperation;
  /// <summary>
  /// Written by _ChangeState with the state being left. _UpdateStateStageInNetworkWait reads it to
  /// learn whether the request came from the area list or the cooperator list.
  /// </summary>
  protected EQuestPageState       m_OldState;
  protected EQuestPageState       m_State;			//状態
  /// <summary>
  /// Target for states that end by jumping somewhere, such as the OUT states, the page change
  /// states and the area network wait. It must be set before those states finish.
  /// </summary>
  protected EQuestPageState       m_NextState;		//次の状態
  /// <summary>
  /// Reset to 0 in _InitState and increased after each update dispatch, so it counts the seconds
  /// spent in the current state.
  /// </summary>
  protected float                 m_Time;			//状態切り替え時からの経過時間

  protected GameObject[]          m_AreaObjects;	//エリアボタン
  protected GameObject[]          m_StageObjects;	//クエストボタン
  /// <summary>
  /// Stays at -1 until an area button is tapped or SetAreaData is called. It selects the stage
  /// database file and is compared with playerData.latestArea.
  /// </summary>
  private int                   m_SelectedAreaId;
  protected int                   m_SelectedStageId;
  protected PlayerData            m_PlayerData;		//ユーザーデータ
  protected DatabaseArea[]        m_DatabaseArea;	//エリアデータベース
  protected DatabaseStage[]       m_DatabaseStage;	//ステージデータベース
  /// <summary>
  /// Index into m_PanelButtonData. Page 0 shows the newest areas, and higher indexes go back toward
  /// older ones.
  /// </summary>
  private int                   m_CurrentPage;
  /// <summary>
  /// The prev button moves to a higher page index and the next button to a lower one. _SetAreaInfo
  /// shows or hides each button by whether that move is possible.
  /// </summary>
  private GameObject              m_PrevButton;
  private GameObject              m_NextButton;
  protected CardData              m_SelectedCardData;
  /// <summary>
  /// Set only outside the tutorial, and only when the chosen area has exactly one released stage.
  /// It selects the event scene path in _UpdateStateMenuOutToQuest.
  /// </summary>
  private bool                  m_Is1stStage;		//クエストステージ選択で1stステージのみ表示されているかどうかを判定

  /// <summary>
  /// Stage info returned for the chosen area. _GetStageInfo reads it when building stage rows and
  /// returns an empty entry for any stage not in it.
  /// </summary>
  protected List<QuestStageInfo>  m_QuestStageInfo;
  /// <summary>
  /// Direction for the page change animation: true slides out to the left and comes back from the
  /// right, false does the reverse.
  /// </summary>
  protected bool                  m_IsGoNextPage;
  /// <summary>
  /// The object animated by the page change states. It points at the area list's page_top, and
  /// _InitStateConfirmIn switches it to the confirm dialog's card_table.
  /// </summary>
  protected Transform             m_TopTrans;
  protected MenuCoopSelect        m_CoopSelect;

  /// <summary>
  /// The stage IDs sent in the latest stage request, exposed through stageIDs.
  /// </summary>
  private int[] m_StageIDs;
  #endregion

  /// <summary>
  /// Legend data, one entry per area page. It is null until InitPanelButtonData runs, and
  /// _InitStateAreaIn reads its Count, so that call must come before the page opens.
  /// </summary>
  protected List<PanelButtonData> m_PanelButtonData;
  #region プロパティー
  /*状態*/
  public EQuestPageState state
  {
    get{return m_State;}
  }
  /*選択中のエリアID*/
  public int selectedAreaId
  {
    get{return m_SelectedAreaId;}
    set{m_SelectedAreaId = value;}
  }
  /*選択中のステージID*/
  public int selectedStageId
  {
    get{return m_SelectedStageId;}
    set{m_SelectedStageId = value;}
  }
  /*協力者情報*/
  public MenuCoopSelect coopSelect
  {
    get{return m_CoopSelect;}
    set{m_CoopSelect = value;}
  }
  /*チュートリアル用に出すステージID*/
  public int[] stageIDs
  {
    // Same array that _InitStateStageInNetworkWait passed to RequestXmlQuestStage.
    get{return m_StageIDs;}
  }
  #endregion

  /****************************************
  * コンストラクタ
  ****************************************/
  public MenuPageQuest()
  {
    // No page is loaded here. The state stays NONE, so Update does nothing until PlayIn picks a
    // start state.
    m_AsyncOperation = null;
    m_OldState = EQuestPageState.eSTATE_NONE;
    m_State = EQuestPageState.eSTATE_NONE;
    m_NextState = EQuestPageState.eSTATE_NONE;
    m_Time = 0.0f;

    m_SelectedAreaId = -1;
    m_SelectedStageId = -1;

    m_CurrentPage = -1;

    //ユーザーデータ
    m_PlayerData = DataManager.Instance().playerData;

    m_Is1stStage = false;
    m_QuestStageInfo = null;

    // Defaults to the forward direction, so the first page change slides left.
    m_IsGoNextPage = true;

    m_CoopSelect = new MenuCoopSelect();
  }
  /****************************************
  * デストラクタ
  ****************************************/
  ~MenuPageQuest()
  {
    //エリアのデータベース 破棄
    m_DatabaseArea = null;
  }

  /****************************************
  * 更新
  ****************************************/
  public override void Update()
  {
    // Each frame runs the current state's update handler and advances m_Time.
    _UpdateState();
  }
  /****************************************
  * ページが開くときの呼び出し
  ****************************************/
  public override void PlayIn(int pageStateIndex)
  {
    // Opening always starts on the newest area page.
    m_CurrentPage = 0;

    m_State = EQuestPageState.eSTATE_NONE;
    // The requested start state is stored and entered only after the event-enable request
    // succeeds. For example, index 0 becomes eSTATE_AREA_IN.
    m_NextState = (EQuestPageState)(pageStateIndex);

    //クエスト情報更新のためにネットワーク挟む
    _ChangeState(EQuestPageState.eSTATE_AREA_IN_NETWORK_WAIT);
  }
  /****************************************
  * ページが閉じるときの呼び出し
  ****************************************/
  public override void PlayOut()
  {
    //ボタン押下後呼び出し
    m_NextState = EQuestPageState.eSTATE_NONE;

    // Clears m_NextState so the chosen OUT state jumps to NONE when its animation ends. States
    // other than the four loops are left running unchanged.
    switch(m_State)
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

  /****************************************
  * オブジェクトが破棄されているかどうか
  ****************************************/
  public override bool IsObjectDestroy()
  {
    // True once the loaded page object is gone, for example after an OUT state's exit handler has
    // deleted it.
    return m_PageObject == null;
  }

  /****************************************
  * ページが開いたかどうか
  ****************************************/
  public override bool IsPlayIn()
  {
    // Reports true only during the area list's in animation. The stage, cooperator and detail in
    // states do not count.
    if(m_State == EQuestPageState.eSTATE_AREA_IN)
      return true;
    else
      return false;
  }

  /****************************************
  * ページが閉じたかどうか
  ****************************************/
  public override bool IsPlayOut()
  {
    // True while any of the four page close animations is playing, whatever m_NextState holds.
    if (m_State == EQuestPageState.eSTATE_AREA_OUT
     || m_State == EQuestPageState.eSTATE_STAGE_OUT
     || m_State == EQuestPageState.eSTATE_COOP_OUT
     || m_State == EQuestPageState.eSTATE_DETAIL_OUT)
    {
      return true;
    }
    else
    {
      return false;
    }
  }
  
  /****************************************
  * ステートを変更する
  ****************************************/
  private void _ChangeState(EQuestPageState state)
  {
    // Order matters here. The exit handler runs while m_State still holds the old state, so it
    // cleans up the right screen, and only then is the new state set and initialized. An update
    // handler that calls this must return straight away, because m_State has already changed.
    m_OldState = m_State;
    _ExitState();
    
    m_State = state;
    _InitState();
  }

  /****************************************
  * init
  ****************************************/
  private void _InitState()
  {
    // A state entered during an update starts this frame at deltaTime, because _UpdateState adds
    // the frame time after dispatching. eSTATE_NONE has no case, so entering it only resets the
    // timer.
    m_Time = 0.0f;

    switch(m_State)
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
  /****************************************
  * 終了時処理
  ****************************************/
  private void _ExitState()
  {
    // Dispatches on the state being left. _ChangeState calls this before it overwrites m_State.
    switch(m_State)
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
  /****************************************
  * 更新
  ****************************************/
  private void _UpdateState()
  {
    // Only the current state's handler runs. eSTATE_NONE and eSTATE_NUM have no case, so the page
    // sits idle in them.
    switch(m_State)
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

    // Added after dispatch, so a state changed during this frame has its reset timer advanced by
    // this frame's delta.
    m_Time += Time.deltaTime;
  }
  /****************************************
  * init
  ****************************************/
  private void _InitStateAreaIn()
  {
    // Builds the area list. It loads the page and background, finds the page change target and
    // paging buttons, clones the area buttons, loads the area table, fills the labels, sets the
    // event button state, and then starts the in animation.
    LoadPageObject(AREA_OBJECT_NAME);
    LoadBgObject(BG_NAME);
    // Page change animations in the area list move this child, so the title and back button stay
    // still.
    m_TopTrans = m_PageObject.transform.FindChild("page_top");

    Transform gridTrans = m_PageObject.transform.Find("page_top/scroll_panel/scroll_grid");
    m_PrevButton = gridTrans.FindChild("btn_object/prev_btn").gameObject;
    m_NextButton = gridTrans.FindChild("btn_object/next_btn").gameObject;

    // Cleared here, so only a stage list built afterward can set it.
    m_Is1stStage = false;
    
    // The prefab has one area button. The other AREA_DISP_MAX - 1 are cloned from it under the
    // same parent, named area_btn_01 to area_btn_04.
    m_AreaObjects = new GameObject[AREA_DISP_MAX];
    //エリア切り替えボタン作成
    m_AreaObjects[0] = gridTrans.FindChild("area_btn_00").gameObject;	//最初のやつ
    for(int i = 1; i < AREA_DISP_MAX; i++)
    {
      string s = "area_btn_" + i.ToString("00");
      m_AreaObjects[i] = GameLoader.Instance().LoadObject(m_AreaObjects[0], m_AreaObjects[0].transform.parent, s);
    }

    //データベース初期化
    m_DatabaseArea = _GetAreaData(DatabaseArea.ECategory.eCATEGORY_NORAL);

    //エリアラベル
    if(m_PanelButtonData.Count > 0)
      _SetAreaInfo(m_PanelButtonData[m_CurrentPage]);
    else
      _SetAreaInfo();

    // With no event held, the event button is hidden, and its new icon is hidden too unless the
    // event is flagged new. With an event held, only the new icon is hidden, and only when the
    // event is not new.
    if(DataManager.Instance().eventData.isEventHeld == false)
    {
      MenuUtility.SetActive("event_btn",false,m_PageObject);
      if(DataManager.Instance().eventData.isEventNew == false)
        MenuUtility.SetActive("event_btn/new_icon",false,m_PageObject);
    }
    else if(DataManager.Instance().eventData.isEventNew == false)
    {
      MenuUtility.SetActive("event_btn/new_icon",false,m_PageObject);
    }


    //「エリア選択」
    MenuUtility.SetText("title/title_label",TextData.GetTextByID(SELECT_AREA_TITLE),m_PageObject);
	MenuUtility.SetFooterText(FOOTER_TEXT_QUEST_AREA);

    //オブジェクトの移動アニメーション
    PlayAnimation(IN_ANIM_NAME, 0.01f);
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateAreaIn()
  {
  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateAreaIn()
  {
    // Stays in the in state until the page object's animation stops, then starts taking input.
    if(m_PageObject.animation.isPlaying == false)
    {
      _ChangeState(EQuestPageState.eSTATE_AREA_LOOP);
    }
  }
  /****************************************
  * init
  ****************************************/
  private void _InitStateAreaLoop()
  {
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateAreaLoop()
  {
  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateAreaLoop()
  {
    //戻るボタン
    CommonButton button = m_PageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
    // The hardware back key counts only while no dialog is open, so it cannot leave the page from
    // under a dialog.
    if(button.isTap || (Utility.PushBackButton() && dialogObject == null))
    {
      button.ResetTap();
      SoundCommon.PlaySound(SoundCommon.SE_SYS_CANCEL);

      MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_MYPAGE);
      return;
    }

    // Moves one page toward index 0, the newer areas. A tap at page 0 is still consumed and plays
    // a sound but does not change page.
    if(m_NextButton != null)
    {
      button = m_NextButton.GetComponent<CommonButton>();  
      if(button.isTap)
      {
        button.ResetTap();
        SoundCommon.PlaySound(SoundCommon.SE_SYS_DECIDE);
        if (m_CurrentPage > 0)
        {
          m_CurrentPage--;

          m_IsGoNextPage = true;
          m_NextState = EQuestPageState.eSTATE_AREA_LOOP;

          _ChangeState(EQuestPageState.eSTATE_CHANGE_PAGE_IN);
        }
        return;
      }
    }

    if(m_PrevButton != null)
    {
      button = m_PrevButton.GetComponent<CommonButton>();
      if(button.isTap)
      {
        button.ResetTap();
        SoundCommon.PlaySound(SoundCommon.SE_SYS_DECIDE);
        // Moves one page toward older areas, up to the last PanelButtonData entry. With no legend
        // data, Count - 1 is -1, so this never advances.
        if (m_CurrentPage < m_PanelButtonData.Count - 1)
        {
          m_CurrentPage++;

          m_IsGoNextPage = false;
          m_NextState = EQuestPageState.eSTATE_AREA_LOOP;

          _ChangeState(EQuestPageState.eSTATE_CHANGE_PAGE_IN);
        }
        return;
      }
    }

    //エリアボタン
    for(int i = 0; i < AREA_DISP_MAX; i++)
    {
    	// Area IDs were written into these buttons by _SetAreaInfo. Hidden buttons are still
    	// checked here.
    	MenuPageQuestAreaButton button2 = m_AreaObjects[i].GetComponent<MenuPageQuestAreaButton>();
    	if(button2.isTap == true)
      {
    		button2.ResetTap();
    		SoundCommon.PlaySound(SoundCommon.SE_SYS_DECIDE);

    		// The stage request that follows loads the stage table for this ID. The area page
    		// closes only after that request succeeds.
    		m_SelectedAreaId = button2.areaId;
    		_ChangeState(EQuestPageState.eSTATE_STAGE_IN_NETWORK_WAIT);
    		return;
    	}
    }

    //開催中のイベント
    button = m_PageObject.transform.FindChild("event_btn").GetComponent<CommonButton>();
    // Leaves the quest page for the event quest menu through MenuManager rather than through this
    // page's own OUT state.
    if(button.isTap)
    {
      button.ResetTap();
      SoundCommon.PlaySound(SoundCommon.SE_SYS_DECIDE);
      MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_EVENT_QUEST);
      return;
    }

    // 凡例ボタン
    button = m_PageObject.transform.FindChild("page_top/scroll_panel/legend_btn").GetComponent<CommonButton>();
    // Hides the button's status icon and opens the legend panel for the current page's
    // PanelButtonData, so Count must be above 0 whenever this button is visible.
    if(button.isTap)
    {
      button.ResetTap();
      SoundCommon.PlaySound(SoundCommon.SE_SYS_DECIDE);
      MenuUtility.SetActive("status_icon",false, button.gameObject);
      LegendPanelManager.Instance().OpenPanel(m_PanelButtonData[m_CurrentPage],LegendPanelManager.EPanelType.eTYPE_QUEST,false);
      return;
    }
  }
  /****************************************
  * init
  ****************************************/
  private void _InitStateAreaOut()
  {
    //オブジェクトの移動アニメーション
    PlayAnimation(OUT_ANIM_NAME, 0.01f);
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateAreaOut()
  {
    //オブジェクト破棄
    DeletePageObject();
  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateAreaOut()
  {
    // After the close animation, jumps to m_NextState. The exit handler deletes the page object
    // during that jump.
    if(m_PageObject.animation.isPlaying == false)
    {
      _ChangeState(m_NextState);
    }
  }

  /****************************************
  * ページ遷移init
  ****************************************/
  private void _InitStateChangePageIn()
  {
    // The first half of a page change slides the current content off screen in the chosen
    // direction.
    if(m_IsGoNextPage == true)
    {
      m_TopTrans.gameObject.animation.Play(TO_LEFT_ANIM_NAME);
    }
    else
    {
      m_TopTrans.gameObject.animation.Play(TO_RIGHT_ANIM_NAME);
    }
  }
  /****************************************
  * ページ遷移finish
  ****************************************/
  private void _ExitStateChangePageIn()
  {

  }
  /****************************************
  * ページ遷移update
  ****************************************/
  private void _UpdateStateChangePageIn()
  {
    // Waits until m_TopTrans has finished sliding out, then refreshes the contents while they are
    // hidden.
    if(m_TopTrans.gameObject.animation.isPlaying == false)
    {
      _ChangeState(EQuestPageState.eSTATE_CHANGE_PAGE_LOOP);
    }
  }
  /****************************************
  * ページ遷移init
  ****************************************/
  private void _InitStateChangePageLoop()
  {

  }
  /****************************************
  * ページ遷移finish
  ****************************************/
  private void _ExitStateChangePageLoop()
  {

  }
  /****************************************
  * ページ遷移update
  ****************************************/
  private void _UpdateStateChangePageLoop()
  {
    //エリアラベル
  	if(m_DialogObject == null)
    {
      // Content is rebuilt while off screen. A non-null dialog means the change came from the
      // confirm dialog, so its deck cards are redrawn; otherwise the area labels are rebuilt for
      // m_CurrentPage.
      if(m_PanelButtonData.Count > 0)
        _SetAreaInfo(m_PanelButtonData[m_CurrentPage]);
      else
        _SetAreaInfo();
    }
    else
    {
      UpdateConfirmDialog(m_DialogObject, m_CoopSelect);
    }
    // The refresh takes one frame, then the content slides back in.
    _ChangeState(EQuestPageState.eSTATE_CHANGE_PAGE_OUT);
  }
  /****************************************
  * ページ遷移init
  ****************************************/
  private void _InitStateChangePageOut()
  {
    // Slides in from the side opposite to where it left. Going forward, it leaves to the left and
    // returns from the right.
    if(m_IsGoNextPage == true)
    {
      m_TopTrans.gameObject.animation.Play(FROM_RIGHT_ANIM_NAME);
    }
    else
    {
      m_TopTrans.gameObject.animation.Play(FROM_LEFT_ANIM_NAME);
    }
  }
  /****************************************
  * ページ遷移finish
  ****************************************/
  private void _ExitStateChangePageOut()
  {
    // Clearing this is harmless to the pending jump, because _UpdateStateChangePageOut passes
    // m_NextState as an argument, which is read before this exit handler runs.
    m_NextState = EQuestPageState.eSTATE_NONE;
  }
  /****************************************
  * ページ遷移update
  ****************************************/
  private void _UpdateStateChangePageOut()
  {
    if(m_TopTrans.gameObject.animation.isPlaying == false)
    {
      // Returns to the loop recorded before the page change, either AREA_LOOP or CONFIRM_LOOP.
      _ChangeState(m_NextState);
    }
  }

  /****************************************
  * init
  ****************************************/
  private void _InitStateAreaInNetworkWait()
  {
    // Loads only the background here. The area page object itself is loaded later by AREA_IN.
    LoadBgObject(BG_NAME);
    AppNetworkManager.Instance().RequestXmlEventEnable();
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateAreaInNetworkWait()
  {
  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateAreaInNetworkWait()
  {
    // Ignores results of other call types, so a leftover response cannot advance this state.
    if(AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_EVENT_ENABLE))
    {
      if(AppNetworkManager.Instance().nextSequenceOK == true)
      {
        AppNetworkManager.Instance().ResetValue();

        // Event info is rebuilt from the fresh response before the area list checks isEventHeld
        // and isEventNew.
        MenuManager.Instance().eventQuestPage.eventData.InitEventInfo();
    
        // Enters the state that PlayIn requested.
        _ChangeState(m_NextState);
      }
      else if(AppNetworkManager.Instance().nextSequenceNG == true)
      {
        AppNetworkManager.Instance().ResetValue();
        
        // The error state re-sends the request on its next update, so a failing network keeps
        // retrying without a prompt.
        _ChangeState(EQuestPageState.eSTATE_AREA_IN_NETWORK_ERROR);
      }
    }
  }

  /****************************************
  * init
  ****************************************/
  private void _InitStateAreaInNetworkError()
  {
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateAreaInNetworkError()
  {
  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateAreaInNetworkError()
  {
    //エリア選択に戻す
    _ChangeState(EQuestPageState.eSTATE_AREA_IN_NETWORK_WAIT);
  }

  /****************************************
  * init
  ****************************************/
  private void _InitStateStageInNetworkWait()
  {
    //クエストステージ選択時は、クエストステージIDを配列にしたクエスト情報要求
	//ネットワーク呼んだときに必要な初期データを取る

	m_DatabaseStage = DatabaseStage.Load("database/stage/stage" + m_SelectedAreaId.ToString("D6"));

	// The stage table loaded above is named by the area ID in six digits, for example area 12
	// reads database/stage/stage000012. The count depends on playerData.latestArea and
	// latestStage, as worked through in _GetReleasedStageNum.
	int releaseStageNum = _GetReleasedStageNum();
	int[] releaseStageID = new int[releaseStageNum];
	// Takes the first releaseStageNum stage IDs in table order, which are the stages requested
	// from the server.
	releaseStageID = _GetReleasedStageIDs(m_DatabaseStage, releaseStageNum);
    m_StageIDs = releaseStageID;
    // A fresh list on each request, so info from a previously chosen area is not reused.
    m_QuestStageInfo = new List<QuestStageInfo>();
    m_QuestStageInfo.Clear();

	AppNetworkManager.Instance().RequestXmlQuestStage(releaseStageID);
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateStageInNetworkWait()
  {

  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateStageInNetworkWait()
  {
    // Only the quest-stage call type is handled. Other responses are left untouched.
    if(AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_QUEST_STAGE))
    {
      if(AppNetworkManager.Instance().nextSequenceOK == true)
      {
        // The result is consumed before the state changes, so the next request does not read it
        // again.
        AppNetworkManager.Instance().ResetValue();

        //遷移先は、現在の状態に依存
        switch(m_OldState)
        {
          // From the area list, the area page closes and the stage list opens. From the cooperator
          // list, the cooperator page closes instead. Any other previous state leaves this wait in
          // place.
          case EQuestPageState.eSTATE_AREA_LOOP:
            m_NextState = EQuestPageState.eSTATE_STAGE_IN;//クエストステージ選択インへ行く
            _ChangeState(EQuestPageState.eSTATE_AREA_OUT);
            break;
          case EQuestPageState.eSTATE_COOP_LOOP:
            m_NextState = EQuestPageState.eSTATE_STAGE_IN;//クエストステージ選択インへ行く
            _ChangeState(EQuestPageState.eSTATE_COOP_OUT);
            break;
        }
      }
      else if(AppNetworkManager.Instance().nextSequenceNG == true)
      {
        AppNetworkManager.Instance().ResetValue();

        // The error state returns to whichever list's page object is loaded, with no retry.
        _ChangeState(EQuestPageState.eSTATE_STAGE_IN_NETWORK_ERROR);
      }
    }
  }

  /****************************************
  * init
  ****************************************/
  private void _InitStateStageInNetworkError()
  {
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateStageInNetworkError()
  {
  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateStageInNetworkError()
  {
  //読み込み中のページのループに戻す
    if(m_PageObject != null && m_PageObject.name == MenuPageQuest.COOP_OBJECT_NAME)
      _ChangeState(EQuestPageState.eSTATE_COOP_LOOP);
    else
      _ChangeState(EQuestPageState.eSTATE_AREA_LOOP);
  }

  /****************************************
  * init
  ****************************************/
  private void _InitStateStageIn()
  {
    // Builds the stage list for m_SelectedAreaId, then fills each row with its database entry and
    // server info.
    LoadPageObject(STAGE_OBJECT_NAME);
    LoadBgObject(BG_NAME);

    // During the tutorial, a one-entry list with the tutorial stage is made if no stage info
    // exists. The legend data is emptied, which hides the legend button in _SetStageInfo.
    if(MenuManager.Instance().menuTutorial != null)
    {
      if(m_QuestStageInfo == null)
      {
        m_QuestStageInfo = new List<QuestStageInfo>();
        QuestStageInfo newStage = new QuestStageInfo();
        newStage.stageID = TUTORIAL_STAGE_ID;  //チュートリアル用にステージIDを設定。
        AddStageInfo(newStage);
      }

      //チュートリアル時は、凡例情報を開かない。
      m_PanelButtonData.Clear();
    }
    
    //クエストステージ一覧
    m_DatabaseStage = DatabaseStage.Load("database/stage/stage" + m_SelectedAreaId.ToString("D6"));
    // For example, if the player's latest area is this one, and the stages are 101, 102 and 103
    // with latestStage at 102, the count is 2.
    int releaseStageNum = _GetReleasedStageNum();
    // The debug setting shows every stage in the table, even those not yet released.
    if((DebugParam.Instance() != null) && DebugParam.Instance().isReleaseAllStage == true)
    {
      releaseStageNum = m_DatabaseStage.Length;
    }
    // A single released stage outside the tutorial marks the area's first stage. This later picks
    // the event scene before the quest.
    if(MenuManager.Instance().menuTutorial == null && releaseStageNum == 1)
    {
      m_Is1stStage = true;
    }
      
    Transform gridTrans = m_PageObject.transform.FindChild("scroll_panel/scroll_grid");
    // Expects at least one released stage, because row 0 comes from the prefab. Further rows are
    // cloned from it as quest_stage_01 and so on.
    m_StageObjects = new GameObject[releaseStageNum];
    m_StageObjects[0] = gridTrans.FindChild("quest_stage_00").gameObject;	//最初のやつ
    for(int i = 1; i < releaseStageNum; i++)
    {
      string s = "quest_stage_" + i.ToString("00");
      m_StageObjects[i] = GameLoader.Instance().LoadObject(m_StageObjects[0], m_StageObjects[0].transform.parent, s);
    }

    //クエストステージラベル
    _SetStageInfo(m_DatabaseStage, m_StageObjects);
    // The tutorial allows no way back from the stage list.
    if(MenuManager.Instance().menuTutorial != null)
    {
      m_PageObject.transform.Find("back_btn").gameObject.SetActive(false);
    }

    //「探索するステージを選んでください」
    MenuUtility.SetText("title/title_label",TextData.GetTextByID(SELECT_STAGE_TITLE),m_PageObject);

    //back_btn_obj表示非表示に合わせてオーバーレイスタイルを変更
    if(m_PageObject.transform.Find("back_btn").gameObject.activeSelf == false)
    {
      // With the back button hidden, the title moves to a fixed position that fills its space.
      Transform titleTrans = m_PageObject.transform.Find("title/title_label");
      titleTrans.localPosition = new Vector3(168.0f, -32.0f, -10.0f);
    }
	MenuUtility.SetFooterText(FOOTER_TEXT_QUEST_STAGE);

    //オブジェクトの移動アニメーション
    PlayAnimation(IN_ANIM_NAME, 0.01f);
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateStageIn()
  {
  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateStageIn()
  {
    // Starts taking input after the in animation has stopped.
    if(m_PageObject.animation.isPlaying == false)
    {
      _ChangeState(EQuestPageState.eSTATE_STAGE_LOOP);
    }
  }
  /****************************************
  * init
  ****************************************/
  private void _InitStateStageLoop()
  {
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateStageLoop()
  {
  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateStageLoop()
  {
    //戻るボタン
    CommonButton button;

    // Going back reloads the area list from AREA_IN, after the stage page has closed, rather than
    // returning to an earlier area state.
    button = m_PageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
    if(button.isTap || (Utility.PushBackButton() && dialogObject == null))
    {
      button.ResetTap();
      SoundCommon.PlaySound(SoundCommon.SE_SYS_CANCEL);

      m_NextState = EQuestPageState.eSTATE_AREA_IN;
      _ChangeState(EQuestPageState.eSTATE_STAGE_OUT);
      return;
    }

    // Recomputed every frame from the player data, and so matches the number of rows built in
    // _InitStateStageIn unless the debug release-all setting made more rows.
    int releaseStageNum = _GetReleasedStageNum();
    //クエストスタートボタン
    for(int i = 0; i < releaseStageNum; i++)
    {
      Transform btnObj = m_StageObjects[i].transform.FindChild("start_btn");

      if(btnObj != null)
      {
        MenuPageQuestStageButton startButton = btnObj.GetComponent<MenuPageQuestStageButton>();
        if(startButton.isTap)
        {
          startButton.ResetTap();
          // If a stage costs more than maximum stamina, the error sound plays. If it costs more
          // than the current stamina only, the decide sound plays. Both open the same dialog. For
          // example, with cost 15, stamina 10 and max 30, the second branch runs.
          if(!_IsStaminaMaxEnough(startButton.stageId))
          {
            SoundCommon.PlaySound(SoundCommon.SE_SYS_ERROR);
            m_DialogObject = MenuUtility.OpenDialog(ERROR_OBJECT_NAME, TextData.GetTextByID(ERROR_DIALOG_TITLE), TextData.GetTextByID(ERROR_DIALOG_TEXT));
          }
          else if(!_IsStaminaEnough(startButton.stageId))
          {
            SoundCommon.PlaySound(SoundCommon.SE_SYS_DECIDE);
            m_DialogObject = MenuUtility.OpenDialog(ERROR_OBJECT_NAME, TextData.GetTextByID(ERROR_DIALOG_TITLE), TextData.GetTextByID(ERROR_DIALOG_TEXT));
          }
          else
          {

            SoundCommon.PlaySound(SoundCommon.SE_SYS_DECIDE);

            // Kept for the cooperator request and for the later quest start request.
            m_SelectedStageId = startButton.stageId;
            _ChangeState(EQuestPageState.eSTATE_COOP_IN_NETWORK_WAIT);
          }

          return;
        }
      }
    }

    // 凡例ボタン
    button = m_PageObject.transform.FindChild("scroll_panel/legend_btn").GetComponent<CommonButton>();
    // Uses the area page's m_CurrentPage entry, so the stage list shows the same legend page as
    // the area that was chosen.
    if(button.isTap)
    {
      button.ResetTap();
      SoundCommon.PlaySound(SoundCommon.SE_SYS_DECIDE);
      MenuUtility.SetActive("status_icon",false, button.gameObject);
      LegendPanelManager.Instance().OpenPanel(m_PanelButtonData[m_CurrentPage],LegendPanelManager.EPanelType.eTYPE_QUEST,false);
      return;
    }

    // Handles the stamina dialog opened above. Yes goes to the item menu if a recovery potion is
    // held, and to the shop otherwise.
    if(m_DialogObject != null)
    {
      button = m_DialogObject.transform.FindChild("yes_btn").GetComponent<CommonButton>();
      if(button.isTap)
      {
        button.ResetTap();
        SoundCommon.PlaySound(SoundCommon.SE_SYS_DECIDE);

        MenuUtility.CloseDialog(m_DialogObject);

        if(_IsHoldRecoveryItem())
        {
          MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_ITEM);
        }
        else
        {
          MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_SHOP);
        }
        return;
      }

      // No only closes the dialog and leaves the stage list in its loop.
      button = m_DialogObject.transform.FindChild("no_btn").GetComponent<CommonButton>();
      if(button.isTap)
      {
        button.ResetTap();
        SoundCommon.PlaySound(SoundCommon.SE_SYS_CANCEL);

        MenuUtility.CloseDialog(m_DialogObject);
      }
    }
  }
  /****************************************
  * init
  ****************************************/
  private void _InitStateStageOut()
  {
    //オブジェクトの移動アニメーション
    PlayAnimation(OUT_ANIM_NAME, 0.01f);
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateStageOut()
  {
    //オブジェクト破棄
    DeletePageObject();
  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateStageOut()
  {
    // Jumps to m_NextState when the close animation ends: AREA_IN when going back, COOP_IN after
    // the cooperator list has loaded.
    if(m_PageObject.animation.isPlaying == false)
    {
      _ChangeState(m_NextState);
    }
  }

  /****************************************
  * init
  ****************************************/
  private void _InitStateCoopInNetworkWait()
  {
    //協力者一覧取得時は、クエストステージIDを要求
    AppNetworkManager.Instance().RequestXmlQuestCoop(m_SelectedStageId);
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateCoopInNetworkWait()
  {

  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateCoopInNetworkWait()
  {
    // Success closes the stage page and then opens the cooperator page. Failure drops back to
    // STAGE_LOOP, whose init does nothing, so the stage list stays as it was.
    if(AppNetworkManager.Instance().nextSequenceOK == true)
    {
      AppNetworkManager.Instance().ResetValue();

      //遷移先は決まっている
      m_NextState = EQuestPageState.eSTATE_COOP_IN;
      _ChangeState(EQuestPageState.eSTATE_STAGE_OUT);
    }
    else if(AppNetworkManager.Instance().nextSequenceNG == true)
    {
      AppNetworkManager.Instance().ResetValue();

      _ChangeState(EQuestPageState.eSTATE_STAGE_LOOP);
    }
  }

  /****************************************
  * init
  ****************************************/
  private void _InitStateCoopInNetworkError()
  {
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateCoopInNetworkError()
  {
  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateCoopInNetworkError()
  {
  }

  /****************************************
  * init
  ****************************************/
  private void _InitStateCoopIn()
  {
    // Loads the cooperator page and has m_CoopSelect build its list inside the loaded page object.
    LoadPageObject(COOP_OBJECT_NAME);
    LoadBgObject(BG_NAME);

    //協力者一覧
    m_CoopSelect.MakeCoopList(m_PageObject);

    // As on the stage list, the tutorial hides the back button.
    if(MenuManager.Instance().menuTutorial != null)
    {
      m_PageObject.transform.Find("back_btn").gameObject.SetActive(false);
    }

    //クエストに出発する仲間を選んでください
    MenuUtility.SetText("title/title_label",TextData.GetTextByID(SELECT_COOP_TITLE),m_PageObject);

    //back_btn_obj表示非表示に合わせてオーバーレイスタイルを変更
    if(m_PageObject.transform.Find("back_btn").gameObject.activeSelf == false)
    {
      Transform titleTrans = m_PageObject.transform.Find("title/title_label");
      titleTrans.localPosition = new Vector3(168.0f, -32.0f, -10.0f);
    }
	MenuUtility.SetFooterText(FOOTER_TEXT_QUEST_COOP);

    //オブジェクトの移動アニメーション
    PlayAnimation(IN_ANIM_NAME, 0.01f);
    // The tutorial creates a default deck here, so the confirm dialog has a deck to show.
    if(MenuManager.Instance().menuTutorial != null)
    {
      DataManager.Instance().deckDataManager.CreateDefaultDeckData(true);
    }
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateCoopIn()
  {

  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateCoopIn()
  {
    // Unlike the area and stage lists, this moves on while the in animation is still playing, not
    // after it stops.
    if(m_PageObject.animation.isPlaying == true)
    {
      _ChangeState(EQuestPageState.eSTATE_COOP_LOOP);
    }
  }
  /****************************************
  * init
  ****************************************/
  private void _InitStateCoopLoop()
  {
    // Turns all camera masks on when the list becomes interactive. _InitStateConfirmIn later turns
    // off the 2D layer mask.
    CameraMask.Instance().CameraMaskAllOn();
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateCoopLoop()
  {

  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateCoopLoop()
  {
    CommonButton button;

    //戻るボタン
    button = m_PageObject.transform.Find("back_btn").GetComponent<CommonButton>();
    // Back re-requests stage info. Because m_OldState will be COOP_LOOP, success closes this page
    // and reopens the stage list.
    if(button.isTap || (Utility.PushBackButton() && dialogObject == null))
    {
      button.ResetTap();
      SoundCommon.PlaySound(SoundCommon.SE_SYS_CANCEL);

      _ChangeState(EQuestPageState.eSTATE_STAGE_IN_NETWORK_WAIT);
      return;
    }

    //協力プレイとゲストいずれかのカード選択
    if(m_CoopSelect.IsSelectedCoop())
    {
      // If the tutorial is waiting for this tap, it is told to advance.
      if(MenuManager.Instance().menuTutorial != null
      && MenuManager.Instance().menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_QUEST_COOP_TAP_WAIT)
      {
        MenuManager.Instance().menuTutorial.isGoNextState = true;
      }
      SoundCommon.PlaySound(SoundCommon.SE_SYS_DECIDE);

      //協力者の情報を、冒険先情報に入力。
      m_CoopSelect.SetCoopData();

      // The confirm dialog opens over the cooperator page, which stays loaded. The confirm
      // dialog's back button uses that to return here.
      _ChangeState(EQuestPageState.eSTATE_CONFIRM_IN);
      return;
    }
    else if(m_CoopSelect.IsSelectedCoopCard())
    {
      SoundCommon.PlaySound(SoundCommon.SE_SYS_DECIDE);
      // The card is remembered so the detail page can show it after this page has been deleted.
      m_SelectedCardData = m_CoopSelect.selectedCardData;

      m_NextState = EQuestPageState.eSTATE_DETAIL_IN;
      // Opening the detail view replaces this page: it closes first, then DETAIL_IN loads the card
      // detail page.
      _ChangeState(EQuestPageState.eSTATE_COOP_OUT);
      return;
    }
  }
  /****************************************
  * init
  ****************************************/
  private void _InitStateCoopOut()
  {
    //オブジェクトの移動アニメーション
    PlayAnimation(OUT_ANIM_NAME, 0.01f);

    //チュートリアルの場合は、以下の処理を行わない
    DataManager dm = DataManager.Instance();
    // The dialog is closed here except while the tutorial waits in its cooperator tap state.
    if(dm.tutorialManager == null
    || MenuManager.Instance().menuTutorial.state != MenuTutorial.ETutorialMenuState.eSTATE_QUEST_COOP_TAP_WAIT)
    {
      MenuUtility.CloseDialog(m_DialogObject);
    }
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateCoopOut()
  {
    //オブジェクト破棄
    DeletePageObject();

    // The dialog object is destroyed and cleared in every case, including the tutorial case where
    // it was not closed on entry.
    Destroy(m_DialogObject);
    m_DialogObject = null;
  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateCoopOut()
  {
    // Jumps to m_NextState: DETAIL_IN, COOP_IN's stage reload path, or MENU_OUT_TO_QUEST after the
    // stamina wait.
    if(m_PageObject.animation.isPlaying == false)
    {
      _ChangeState(m_NextState);
    }
  }

  /****************************************
  * init
  ****************************************/
  private void _InitStateDetailIn()
  {
    // Shows the chosen cooperator card on the shared card detail page, with back, none and call
    // button types.
    LoadPageObject(DETAIL_OBJECT_NAME);
    LoadBgObject(BG_NAME);

    MenuCardDetail.ShowCardDetail(m_SelectedCardData
                                , MenuCardDetail.EButtonType.eTYPE_BACK
                                , MenuCardDetail.EButtonType.eTYPE_NONE
                                , MenuCardDetail.EButtonType.eTYPE_CALL);
	MenuUtility.SetFooterText(FOOTER_TEXT_DETAIL);

    //オブジェクトの移動アニメーション
    PlayAnimation(IN_ANIM_NAME, 0.01f);
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateDetailIn()
  {

  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateDetailIn()
  {
    // Like the cooperator page, this moves on while the in animation is still playing.
    if(m_PageObject.animation.isPlaying == true)
    {
      _ChangeState(EQuestPageState.eSTATE_DETAIL_LOOP);
    }
  }
  /****************************************
  * init
  ****************************************/
  private void _InitStateDetailLoop()
  {
    // Turns all camera masks on when the detail view becomes interactive.
    CameraMask.Instance().CameraMaskAllOn();
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateDetailLoop()
  {

  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateDetailLoop()
  {
    CommonButton button;

    //戻るボタン
    button = m_PageObject.transform.Find("back_btn").GetComponent<CommonButton>();
    // Back reloads the cooperator page from COOP_IN, after this page has closed.
    if(button.isTap || (Utility.PushBackButton() && dialogObject == null))
    {
      button.ResetTap();
      SoundCommon.PlaySound(SoundCommon.SE_SYS_CANCEL);

      m_NextState = EQuestPageState.eSTATE_COOP_IN;
      _ChangeState(EQuestPageState.eSTATE_DETAIL_OUT);
      return;
    }

    //左戻るボタン
    button = m_PageObject.transform.Find("scroll_panel/left_btn").GetComponent<CommonButton>();
    // The left button does the same as back.
    if(button.isTap)
    {
      button.ResetTap();
      SoundCommon.PlaySound(SoundCommon.SE_SYS_CANCEL);

      m_NextState = EQuestPageState.eSTATE_COOP_IN;
      _ChangeState(EQuestPageState.eSTATE_DETAIL_OUT);
      return;
    }
    //右選択ボタン
    button = m_PageObject.transform.Find("scroll_panel/right_btn").GetComponent<CommonButton>();
    // The right button commits the shown cooperator and opens the confirm dialog over the detail
    // page.
    if(button.isTap)
    {
      button.ResetTap();
      SoundCommon.PlaySound(SoundCommon.SE_SYS_DECIDE);

      //協力者の情報を、冒険先情報に入力。
      m_CoopSelect.SetCoopData();

      // Advances the tutorial if it is waiting on the cooperator tap.
      if(MenuManager.Instance().menuTutorial != null
      && MenuManager.Instance().menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_QUEST_COOP_TAP_WAIT)
      {
        MenuManager.Instance().menuTutorial.isGoNextState = true;
      }
      _ChangeState(EQuestPageState.eSTATE_CONFIRM_IN);
      return;
    }
  }
  /****************************************
  * init
  ****************************************/
  private void _InitStateDetailOut()
  {
    //オブジェクトの移動アニメーション
    PlayAnimation(OUT_ANIM_NAME, 0.01f);

    //チュートリアルの場合は、以下の処理を行わない
    DataManager dm = DataManager.Instance();
    // Same tutorial rule as the cooperator close: the dialog is closed except during the
    // tutorial's cooperator tap state.
    if(dm.tutorialManager == null
    || MenuManager.Instance().menuTutorial.state != MenuTutorial.ETutorialMenuState.eSTATE_QUEST_COOP_TAP_WAIT)
    {
      MenuUtility.CloseDialog(m_DialogObject);
    }
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateDetailOut()
  {
    //オブジェクト破棄
    DeletePageObject();

    // Destroys and clears the dialog whichever path led here.
    Destroy(m_DialogObject);
    m_DialogObject = null;
  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateDetailOut()
  {
    // Jumps to m_NextState when the close animation ends, either COOP_IN or MENU_OUT_TO_QUEST.
    if(m_PageObject.animation.isPlaying == false)
    {
      _ChangeState(m_NextState);
    }
  }

  /****************************************
  * init
  ****************************************/
  private void _InitStateConfirmIn()
  {
    // Opens the confirm dialog with no title or text, and then fills in its deck slots.
    m_DialogObject = MenuUtility.OpenDialog(CONFIRM_OBJECT_NAME,null,null, string.Empty);
    // Builds the ten card slots and draws the selected deck with the cooperator.
    InitConfirmDialog(m_DialogObject, m_CoopSelect);
    // Page changes now slide the dialog's card table instead of the area list.
    m_TopTrans = dialogObject.transform.FindChild("card_table");
    // Turns off the 2D layer mask set by the cooperator or detail loop, so the dialog shows over
    // the page.
    CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateConfirmIn()
  {
  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateConfirmIn()
  {
    // Starts taking input after the dialog's open animation has stopped.
    if(m_DialogObject.animation.isPlaying == false)
    {
      _ChangeState(EQuestPageState.eSTATE_CONFIRM_LOOP);
    }
  }
  /****************************************
  * init
  ****************************************/
  private void _InitStateConfirmLoop()
  {
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateConfirmLoop()
  {
  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateConfirmLoop()
  {
    CommonButton button;

    //戻るボタン
    button = m_DialogObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
    // No open dialog check is needed here, because this dialog is the one being closed.
    if(button.isTap || Utility.PushBackButton())
    {
      button.ResetTap();
      SoundCommon.PlaySound(SoundCommon.SE_SYS_CANCEL);

      // Which page sits under the dialog decides where back returns: the cooperator loop or the
      // detail loop. Both are re-entered without reloading.
      if(m_PageObject.name == MenuPageQuest.COOP_OBJECT_NAME)
      {
        m_NextState = EQuestPageState.eSTATE_COOP_LOOP;
        _ChangeState(EQuestPageState.eSTATE_CONFIRM_OUT);
      }
      else
      {
        m_NextState = EQuestPageState.eSTATE_DETAIL_LOOP;
        _ChangeState(EQuestPageState.eSTATE_CONFIRM_OUT);
      }
      return;
    }

    //部隊決定ボタン
    button = m_DialogObject.transform.FindChild("ok_btn").GetComponent<CommonButton>();
    // The deck is saved and the quest start request is sent only when the selected deck is
    // complete. Otherwise only the error sound plays.
    if(button.isTap)
    {
      button.ResetTap();

      //デッキの内容が、確定できるか
      DeckData deckData = DataManager.Instance().deckDataManager.GetSelectedDeckData();

      // The tutorial advances here only in its deck tap state.
      if(deckData.IsComplete())
      {
        if(MenuManager.Instance().menuTutorial != null
        && MenuManager.Instance().menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_QUEST_DECK_TAP_WAIT)
        {
          MenuManager.Instance().menuTutorial.isGoNextState = true;
        }
        SoundCommon.PlaySound(SoundCommon.SE_SYS_DECIDE);

        //OKボタンでデッキを確定して保存
        DataManager.Instance().deckDataManager.SetSelectedDeck(m_CoopSelect.selectedCardData);
        // The dialog stays open through the request and the stamina wait.
        _ChangeState(EQuestPageState.eSTATE_START_NETWORK_WAIT);
      }
      else
      {
        SoundCommon.PlaySound(SoundCommon.SE_SYS_ERROR);
      }
      return;
    }

    //ページ送りボタン
    button = m_DialogObject.transform.FindChild("btn_table/next_btn").GetComponent<CommonButton>();
    // GoNextPage returns false at the last page. The tap is then consumed with no sound and no
    // page change.
    if(button.isTap)
    {
      button.ResetTap();

      //次のページ表示
      if(DataManager.Instance().deckDataManager.GoNextPage())
      {
        SoundCommon.PlaySound(SoundCommon.SE_SYS_DECIDE);

        m_IsGoNextPage = true;
        m_NextState = EQuestPageState.eSTATE_CONFIRM_LOOP;

        _ChangeState(EQuestPageState.eSTATE_CHANGE_PAGE_IN);
      }
      return;
    }
    button = m_DialogObject.transform.FindChild("btn_table/prev_btn").GetComponent<CommonButton>();
    if(button.isTap)
    {
      button.ResetTap();

      //前のページ表示
      if(DataManager.Instance().deckDataManager.GoPrevPage())
      {
        SoundCommon.PlaySound(SoundCommon.SE_SYS_DECIDE);
        
        m_IsGoNextPage = false;
        m_NextState = EQuestPageState.eSTATE_CONFIRM_LOOP;

        _ChangeState(EQuestPageState.eSTATE_CHANGE_PAGE_IN);
      }
      return;
    }

    //フリップボタン
    FlickObject flickObject = m_DialogObject.transform.FindChild("card_table").GetComponent<FlickObject>();
    // A left flick shows the next page and a right flick shows the previous one. The flick is
    // cleared whether or not the page moved, so it fires only once.
    if(flickObject.flickDir != FlickObject.EFlickDirType.eTYPE_NONE)
    {
      if(flickObject.flickDir == FlickObject.EFlickDirType.eTYPE_LEFT)
      {
        //次のページ表示
        if(DataManager.Instance().deckDataManager.GoNextPage())
        {
          SoundCommon.PlaySound(SoundCommon.SE_SYS_DECIDE);

          m_IsGoNextPage = true;
          m_NextState = EQuestPageState.eSTATE_CONFIRM_LOOP;

          _ChangeState(EQuestPageState.eSTATE_CHANGE_PAGE_IN);
        }
      }
      else if(flickObject.flickDir == FlickObject.EFlickDirType.eTYPE_RIGHT)
      {
        //前のページ表示
        if(DataManager.Instance().deckDataManager.GoPrevPage())
        {
          SoundCommon.PlaySound(SoundCommon.SE_SYS_DECIDE);
          
          m_IsGoNextPage = false;
          m_NextState = EQuestPageState.eSTATE_CONFIRM_LOOP;

          _ChangeState(EQuestPageState.eSTATE_CHANGE_PAGE_IN);
        }
      }
      flickObject.ResetFlickDir();
      return;
    }
  }
  /****************************************
  * init
  ****************************************/
  private void _InitStateConfirmOut()
  {
    // Starts the dialog's close. The object is destroyed in the exit handler, after its animation
    // stops.
    MenuUtility.CloseDialog(m_DialogObject);
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateConfirmOut()
  {
    //オブジェクト破棄
    Destroy(m_DialogObject);
    m_DialogObject = null;
    // The jump target was already passed to _ChangeState, so clearing it here does not affect the
    // jump.
    m_NextState = EQuestPageState.eSTATE_NONE;
  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateConfirmOut()
  {
    // Returns to the cooperator or detail loop chosen by the back button.
    if(m_DialogObject.animation.isPlaying == false)
    {
      _ChangeState(m_NextState);
    }
  }

  /****************************************
  * init
  ****************************************/
  private void _InitStateStartNetworkWait()
  {
    //クエストスタート要求時に、クエストステージIDを渡す。
    AppNetworkManager.Instance().RequestXmlQuestStart(m_SelectedStageId, m_CoopSelect.coopInfoSelect.coop_id, 0);//0固定
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateStartNetworkWait()
  {

  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateStartNetworkWait()
  {
    // Only the quest start call type is handled here.
    if(AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_QUEST_START))
    {
      if(AppNetworkManager.Instance().nextSequenceOK == true)
      {
        AppNetworkManager.Instance().ResetValue();

        //次のステートスタミナバー減少にいく
        _ChangeState(EQuestPageState.eSTATE_STAMINA_BAR_WAIT);
      }
      else if(AppNetworkManager.Instance().nextSequenceNG == true)
      {
        AppNetworkManager.Instance().ResetValue();
        // On failure, returns to the dialog's loop. CONFIRM_LOOP's init is empty, so the dialog
        // stays open as it was.
        _ChangeState(EQuestPageState.eSTATE_CONFIRM_LOOP);
      }
    }
  }

  /****************************************
  * init
  ****************************************/
  private void _InitStateStartNetworkError()
  {
  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateStartNetworkError()
  {
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateStartNetworkError()
  {
  }

  /****************************************
  * init
  ****************************************/
  private void _InitStateStaminaBarWait()
  {
    // Turns all camera masks off while the header stamina bar animation plays.
    CameraMask.Instance().CameraMaskAllOff();
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateStaminaBarWait()
  {

  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateStaminaBarWait()
  {
    //ヘッダーの通信が終わったら呼ばれるのでここでヘッダのスタミナゲージ演出見ておいてOK
    //ステージPKにも呼ばれているから注意
    if(MenuManager.Instance().header.IsStaminaBarAnimationEnd())
    {
      //オブジェクトの移動アニメーション
      if(m_PageObject.name == MenuPageQuest.COOP_OBJECT_NAME)
      {
        // Closes whichever page is under the dialog. Its exit handler also destroys the confirm
        // dialog.
        _ChangeState(EQuestPageState.eSTATE_COOP_OUT);
      }
      else
      {
        _ChangeState(EQuestPageState.eSTATE_DETAIL_OUT);
      }

      // Setting this after _ChangeState still works, because the OUT states read m_NextState only
      // in their update, on a later frame.
      m_NextState = EQuestPageState.eSTATE_MENU_OUT_TO_QUEST;
    }
  }

  /****************************************
  * init
  ****************************************/
  private void _InitStateMenuOutToQuest()
  {
    //動きたいタイミングの関係でここでやってみた
    if(0 < m_SelectedStageId)
    {
      // The fade and BGM fade start only when a stage is selected. With an ID of 0 or below, this
      // state waits without loading anything.
      Fade.FadeOut(0.5f);
      GameObject bgmObj = GameObject.Find("sound_bgm_menu");
      if(bgmObj != null)
      {
        // The menu BGM is faded only if its object exists in the scene.
        bgmObj.GetComponent<SoundBase>().FadeOutStart(true);
      }
    }
  }
  /****************************************
  * finish
  ****************************************/
  private void _ExitStateMenuOutToQuest()
  {
    // Runs when the state goes to NONE after the scene load starts: it turns the camera masks on
    // and removes both the page and its background.
    CameraMask.Instance().CameraMaskAllOn();

    //オブジェクト破棄
    DeletePageObject();

    Destroy(m_BgObject);
    m_BgObject = null;
  }
  /****************************************
  * update
  ****************************************/
  private void _UpdateStateMenuOutToQuest()
  {
    if(0 < m_SelectedStageId)
    {
      if(Fade.IsFadeOutFinish() == true)
      {
        // Starts the scene load once. The field stays set, so later frames load nothing more.
        if(m_AsyncOperation == null)
        {
		  // The event scene plays first only for an area's first stage, and only when quest start
		  // event parameters exist. It is given the next scene to load and a play type. Otherwise
		  // the quest scene loads directly.
		  if(m_Is1stStage && (DataManager.Instance().eventData.eventParam != null) && (DataManager.Instance().eventData.GetEventParam(EventData.EPlayType.eTYPE_QUEST_START).Count > 0))
		  {
			DataManager.Instance().eventData.playType = EventData.EPlayType.eTYPE_QUEST_START;
			DataManager.Instance().eventData.nextSceneName = "coinsaga";
			m_AsyncOperation = GameLoader.LoadAsync("quest_event");
		  }
		  else
		  {
			m_AsyncOperation = DataManager.Instance().questManager.LoadQuestScene();
		  }
          // NONE has no update case, so the page stops here. The exit handler above does the
          // cleanup.
          _ChangeState(EQuestPageState.eSTATE_NONE);
        }
      }
    }
  }

  /*指定カテゴリのエリアデータを取得*/
  private DatabaseArea[] _GetAreaData(DatabaseArea.ECategory category)
  {
    // Two passes over the full area table: the first counts matches so the result array has exact
    // size, and the second copies them in table order. An empty result is returned if nothing
    // matches.
    DatabaseArea[] areaData = DatabaseArea.Load("database/area");
    int index_max = 0;
    for(int i = 0; i < areaData.Length; i++)
    {
      if(areaData[i].category == category)
      {
        index_max++;
      }
    }

    DatabaseArea[] resultData = new DatabaseArea[index_max];
    int index = 0;
    for(int i = 0; i < areaData.Length; i++)
    {
      if(areaData[i].category == category)
      {
        resultData[index] = areaData[i];
        index++;
      }
    }

    return resultData;
  }

  /*エリアの表示情報を設定する*/
  private void _SetAreaInfo(PanelButtonData data = null)
  {
    //前へ
    if(m_CurrentPage < m_PanelButtonData.Count - 1)
      m_PrevButton.SetActive(true);
    else
      m_PrevButton.SetActive(false);

    //次へ
    if(m_CurrentPage > 0)
      m_NextButton.SetActive(true);
    else
      m_NextButton.SetActive(false);

    // With legend data, the page starts at its endAreaID. Otherwise it starts at latestArea minus
    // five per page. For example, with latestArea 12, page 0 shows 12 down to 8, and page 1 shows
    // 7 down to 3.
    int areaId = 0;
    if(data != null)
      areaId = data.endAreaID;
    else
      areaId = m_PlayerData.latestArea - m_CurrentPage * AREA_DISP_MAX;

    // Buttons run downward from the start ID. IDs below the page's startAreaID, or below
    // FIRST_AREA_ID when there is no data, leave their button hidden.
    for(int i = 0; i < AREA_DISP_MAX; i++)
    {
      DatabaseArea dbArea = null;
      if(data != null)
      {
        if(areaId - i >= data.startAreaID)
          dbArea = _GetAreaDataByAreaID(areaId - i);
      }
      else
      {
        if(areaId - i >= FIRST_AREA_ID)
          dbArea = _GetAreaDataByAreaID(areaId - i);
      }

      // An ID missing from the normal category table also hides its button.
      if(dbArea != null)
      {
        MenuUtility.SetText("Label", dbArea.areaName, m_AreaObjects[i]);
        MenuPageQuestAreaButton questButton = m_AreaObjects[i].GetComponent<MenuPageQuestAreaButton>();
        questButton.areaId = dbArea.areaId;
        m_AreaObjects[i].SetActive(true);
      }
      else
      {
        m_AreaObjects[i].SetActive(false);
      }
    }

    //凡例ボタンの情報を設定
    if(m_PanelButtonData.Count > 0)
    {
      Transform PanelButtonTrans = m_PageObject.transform.FindChild("page_top/scroll_panel/legend_btn");
      LegendPanelView.SetPanelButton(PanelButtonTrans,m_PanelButtonData[m_CurrentPage]);
    }
    else
    {
      // Without legend data the legend button is hidden, and the grid moves up by
      // PANEL_BUTTON_HEIGHT on each call to fill its place.
      MenuUtility.SetActive("page_top/scroll_panel/legend_btn", false, m_PageObject);
      Transform StageFrameTrans = m_PageObject.transform.FindChild("page_top/scroll_panel/scroll_grid");
      Vector3 tempVec3 = StageFrameTrans.localPosition;
      tempVec3.y = tempVec3.y + PANEL_BUTTON_HEIGHT;
      StageFrameTrans.localPosition = tempVec3;
    }

    //現在の値で整列
    m_PageObject.transform.FindChild("page_top/scroll_panel/scroll_grid").GetComponent<UIGrid>().Reposition();
    // The grid is re-laid out and the scroll panel is reset to its start after buttons are shown
    // or hidden.
    m_PageObject.transform.FindChild("page_top/scroll_panel").GetComponent<UIDraggablePanel>().ResetPosition();    
  }

  /*現在のエリアでリリース済みのステージ数を取得する*/
  private int _GetReleasedStageNum()
  {
    // An area other than the player's latest counts as fully cleared, so all its stages are
    // released.
    if(DataManager.Instance().playerData.latestArea != m_SelectedAreaId)
    {
      return m_DatabaseStage.Length;
    }
    else
    {
      // In the latest area, stages whose ID is at most latestStage are counted. This assumes IDs
      // rise in table order, as _GetReleasedStageIDs takes the first entries.
      int index = 0;
      for(int i = 0; i < m_DatabaseStage.Length; i++)
      {
        if(m_DatabaseStage[i].stageId <= DataManager.Instance().playerData.latestStage)
        {
          index++;
        }
      }
      return index;
    }
  }

  /*情報取得済みのStageIDを取得*/
  private int[] _GetReleasedStageIDs(DatabaseStage[] stageData, int stageNum)
  {
    // Takes the first stageNum IDs in table order. Once the array is full, the loop skips the
    // remaining entries.
    int[] stageID = new int[stageNum];
    int index = 0;
    for(int i = 0; i < stageData.Length; i++)
    {
	  if(index >= stageNum)
        continue;
      stageID[index] = stageData[i].stageId;
      index++;
    }

    return stageID;
  }

  //クエストステージラベル
  private void _SetStageInfo(DatabaseStage[] stageData, GameObject[] stageObjects)
  {

    // Same legend handling as the area list, but for the stage page's own legend button and grid.
    if(m_PanelButtonData.Count > 0)
    {
      Transform ButtonTrans = m_PageObject.transform.FindChild("scroll_panel/legend_btn");
      LegendPanelView.SetPanelButton(ButtonTrans,m_PanelButtonData[m_CurrentPage]);
    }
    else
    {
      MenuUtility.SetActive("scroll_panel/legend_btn", false, m_PageObject);
      Transform StageFrameTrans = m_PageObject.transform.FindChild("scroll_panel/scroll_grid");
      Vector3 tempVec3 = StageFrameTrans.localPosition;
      tempVec3.y = tempVec3.y + PANEL_BUTTON_HEIGHT;
      StageFrameTrans.localPosition = tempVec3;
    }

    // The row count comes from the objects built, which can be fewer than the table entries. Only
    // that many table entries are used.
    int stageNum = stageObjects.Length;
    QuestStageTable[] table = new QuestStageTable[stageNum];
    // オブジェクトを上からみて、
    // ステージ1つのデータを作成する。
    for(int i = 0; i < stageNum; i++)
    {
      // Rows are paired in reverse: with three rows, table entry 0 goes to quest_stage_02 and
      // entry 2 to quest_stage_00, so the newest stage is at the top.
      table[i] = new QuestStageTable(stageObjects[stageNum - 1 - i], stageData[i], true);
      QuestStageInfo stageInfo = _GetStageInfo(stageData[i].stageId);

      table[i].SetStageTable(stageInfo);
    }
  }

  /*ステージ情報取得*/
  protected QuestStageInfo _GetStageInfo(int stageID)
  {
    // Returns the first entry whose stageID matches. If none matches, a new empty QuestStageInfo
    // is returned instead of null.
    QuestStageInfo resultInfo = new QuestStageInfo();

    for(int i = 0; i < m_QuestStageInfo.Count; i++)
    {
      if(m_QuestStageInfo[i].stageID == stageID)
      {
        resultInfo = m_QuestStageInfo[i];
        break;
      }
    }

    return resultInfo;
  }

  /*ページをSkipして直接クエスト画面に飛ぶ時にステージ情報取得時に必要なエリア情報を受け渡すために取得してあげる*/
  public void SetAreaData(int _areaId)
  {
    // Loads every area without a category filter and sets the selected area, so _CreateQuestData
    // can run without the area list having been opened.
    m_DatabaseArea = DatabaseArea.Load("database/area");
    m_SelectedAreaId = _areaId;
  }

  /*フッターのタップ位置がこのページのタップになったとき*/
  public void TapFooterButton()
  {
    // Only the stage and cooperator loops react. The tap behaves like their back button, closing
    // the page and reopening the area list.
    if(m_State == EQuestPageState.eSTATE_STAGE_LOOP
    || m_State == EQuestPageState.eSTATE_COOP_LOOP)
    {
      SoundCommon.PlaySound(SoundCommon.SE_SYS_DECIDE);
      //戻るボタンをタップしたとき以下の状態へ遷移しているので同じ挙動を有線する。
      //（戻るボタン、フッター両方を同じ状態に持つことで同一状態でページを閉じようとするとエラーが起こるので・・・
      m_NextState = EQuestPageState.eSTATE_AREA_IN;
      // Depends on the enum order, in which each LOOP value is followed directly by its OUT value:
      // STAGE_LOOP + 1 is STAGE_OUT and COOP_LOOP + 1 is COOP_OUT.
      _ChangeState(m_State + 1);
    }
  }

  /*与えられた情報をステージ情報に追加する*/
  public void AddStageInfo(QuestStageInfo newQuestStageInfo)
  {
    // Needs m_QuestStageInfo to exist. It is created in _InitStateStageInNetworkWait, or during
    // the tutorial in _InitStateStageIn.
    m_QuestStageInfo.Add(newQuestStageInfo);
  }

  /// <summary>
  /// Builds the quest data for the currently selected area.
  /// </summary>
  public virtual void CreateQuestData()
  {
    _CreateQuestData(m_SelectedAreaId);
  }
  
  /// <summary>
  /// Needs both m_DatabaseArea and m_DatabaseStage loaded. The chosen area, the chosen stage and
  /// the selected cooperator are copied into DataManager's quest manager.
  /// </summary>
  protected void _CreateQuestData(int areaID)
  {
    //冒険先情報を入力。
    QuestData data = new QuestData();

    // The area loop has no break, so the last matching entry wins. If nothing matches, index 0
    // stays, and the first area is used.
    int questAreaIndex = 0;
    for(int i = 0; i < m_DatabaseArea.Length; i++)
    {
      if(areaID == m_DatabaseArea[i].areaId)
      {
        questAreaIndex = i;
      }
    }
    data.databaseArea = m_DatabaseArea[questAreaIndex];

    // The stage search stops at the first match. If the ID is missing, index 0 stays, and the
    // table's first stage is used.
    int questStageIndex = 0;
    for(int i = 0; i < m_DatabaseStage.Length; i++)
    {
      if(m_SelectedStageId == m_DatabaseStage[i].stageId)
      {
        questStageIndex = i;
        break;
      }
    }
    data.databaseStage = m_DatabaseStage[questStageIndex];

    // The quest data is created before the boss data and drops, which read from
    // questManager.questData.
    DataManager.Instance().CreateQuestData(data);
    DataManager.Instance().CreateBossDataManager();
    DataManager.Instance().questManager.questData.SetQuestDrop();
    DataManager.Instance().questManager.coopInfo = m_CoopSelect.coopInfoSelect;
    DataManager.Instance().questManager.isCoopFriend = m_CoopSelect.isCoopFriend;
  }

  /// <summary>
  /// True when the stage's stamina cost fits within the player's current stamina. For example, cost
  /// 10 with stamina 10 passes.
  /// </summary>
  protected bool _IsStaminaEnough(int stageID)
  {
    DatabaseStage stage = _GetStageDataByStageID(stageID);
    if(stage.stamina <= m_PlayerData.stamina)
    {
      return true;
    }
    else
    {
      return false;      
    }
  }

  /// <summary>
  /// Compares the cost with maximum stamina instead. False means recovering stamina could never
  /// make the stage affordable.
  /// </summary>
  protected bool _IsStaminaMaxEnough(int stageID)
  {
    DatabaseStage stage = _GetStageDataByStageID(stageID);
    if(stage.stamina <= m_PlayerData.staminaMax)
    {
      return true;
    }
    else
    {
      return false;      
    }
  }

  /*エリアデータベースから取得*/
  private DatabaseArea _GetAreaDataByAreaID(int areaID)
  {
    // Linear search. Returns null for an ID missing from the loaded table, and the caller then
    // hides the button.
    for(int i = 0; i < m_DatabaseArea.Length; i++)
    {
      if(m_DatabaseArea[i].areaId == areaID)
      {
        return m_DatabaseArea[i];
      }
    }

    return null;
  }

  /*ステージデータベースから取得*/
  protected DatabaseStage _GetStageDataByStageID(int stageID)
  {
    // Linear search over the current area's stages. It returns null when the ID is absent.
    for(int i = 0; i < m_DatabaseStage.Length; i++)
    {
      if(m_DatabaseStage[i].stageId == stageID)
      {
        return m_DatabaseStage[i];
      }
    }
    return null;
  }

  /*アイテムをアイテム画面で持っているか*/
  protected bool _IsHoldRecoveryItem()
  {
    // Either a full or a half potion counts as holding a recovery item.
    if(m_PlayerData.itemData.GetItemNum(ItemData.EItemType.eITEM_TYPE_PORTION) > 0
    || m_PlayerData.itemData.GetItemNum(ItemData.EItemType.eITEM_TYPE_PORTION_HALF) > 0)
    {
      return true;
    }
    return false;
  }

  /// <summary>
  /// Turns the dialog's single card_00 template into FRIEND_POINT_NUM slots, then draws the deck.
  /// It must run once per dialog, because each call adds clones.
  /// </summary>
  public  static void InitConfirmDialog(GameObject dialogObject, MenuCoopSelect coop)
  {
    //部隊数配置
    Transform cardTableTrans = dialogObject.transform.FindChild("card_table");
    Transform activeTableTrans = cardTableTrans.FindChild("active_card");
    Transform passiveTableTrans = cardTableTrans.FindChild("passive_card");
    Transform firstActive = activeTableTrans.FindChild("card_00");

    // Clones 1 to 5 join card_00 under active_card, making six active slots. Clones 6 to 9 go
    // under passive_card, making four.
    for(int i = 1; i < FRIEND_POINT_NUM; i++)
    {
      Transform tableTrans = null;

      if(i < 6)
      {
        tableTrans = activeTableTrans;
      }
      else
      {
        tableTrans = passiveTableTrans;
      }
      string s = "card_" + i.ToString("D2");
      GameLoader.Instance().LoadObject(firstActive.gameObject, tableTrans, s);
    }      
	
	// Slots exist only after the loop above, so the first draw must come after it.
	UpdateConfirmDialog(dialogObject, coop);
  }

  /// <summary>
  /// Redraws all ten slots from the selected deck, and is called again on each confirm page change.
  /// It clears each slot's extra children, sets the card image, adds a leader, friend or tourist
  /// icon by card type, and updates the page number and paging buttons.
  /// </summary>
  public  static void UpdateConfirmDialog(GameObject dialogObject, MenuCoopSelect coop)
  {
    //部隊編成デッキのScript取得とデータ更新
    // DataManagerから部隊編成を取得(選択中)
    DeckData tmpDeckData = DataManager.Instance().deckDataManager.GetSelectedDeckData();

    // Slot transforms are found through DeckEditMain by index, which matches the names made in
    // InitConfirmDialog.
    for(int i = 0; i < FRIEND_POINT_NUM; i++)
    {
      Transform cardTrans = DeckEditMain.GetCardTrans(dialogObject.transform, i);
      cardTrans.gameObject.SetActive(false);
      cardTrans.gameObject.SetActive(true);

      //指定のオブジェクトを破棄(画像、レベル、レアリティ以外)
      int childCount = cardTrans.childCount;
      // Keeps only the image, level and rarity children, so icons added by an earlier call do not
      // pile up. The child count is read once, and Unity's Destroy removes objects at the end of
      // the frame, so the indexes stay valid during the loop.
      for(int j = 0; j < childCount; j++)
      {
        Transform chileTrans = cardTrans.GetChild(j);
        if(chileTrans.name != "card_image"
        && chileTrans.name != "card_level"
        && chileTrans.name != "card_rare")
        {
          Destroy(chileTrans.gameObject);
        }
      }

      //カードデータの表示
      if(tmpDeckData.cardType[i] == DeckData.ECardType.eTYPE_NORMAL)
      {
        // Normal cards come from the deck and get a copy of the leader icon.
        tmpDeckData.deckCardData[i].SetSmallCardImage(cardTrans.gameObject, false);

        //リーダー表示
        Transform leaderModel = dialogObject.transform.FindChild("card_table/active_card/icon_data/leader_icon");
        GameLoader.Instance().LoadObject(leaderModel.gameObject, cardTrans);
      }
      else if(tmpDeckData.cardType[i] == DeckData.ECardType.eTYPE_COOP)
      {
        // The cooperator slot shows the card chosen in m_CoopSelect instead of a deck card, marked
        // as friend or tourist by isCoopFriend.
        coop.selectedCardData.SetSmallCardImage(cardTrans.gameObject, false);

        //フレンド表示
        Transform coopModel;
        if(coop.isCoopFriend == true)
        {
          //フレンド
          coopModel = dialogObject.transform.FindChild("card_table/active_card/icon_data/friend_icon");
        }
        else
        {
          //ゲスト
          coopModel = dialogObject.transform.FindChild("card_table/active_card/icon_data/tourist_icon");
        }
        
        GameLoader.Instance().LoadObject(coopModel.gameObject, cardTrans);
      }
      else
      {
        // Any other card type gets the deck card image with no icon.
        tmpDeckData.deckCardData[i].SetSmallCardImage(cardTrans.gameObject, false);
      }
    }

    //アイコンのひな形を非表示
    MenuUtility.SetActive("card_table/active_card/icon_data", false, dialogObject);
    //1/4等の表示を行う
    DeckEditMain.SetPageNum(dialogObject.transform);
    DeckEditMain.SetButton(dialogObject.transform);
  }
  
  //凡例表示用情報の追加系
  public void InitPanelButtonData()
  {
    // Creates the list the first time it is called, and empties it on later calls. It must run
    // before AddPanelButtonData and before the area page opens.
    if(m_PanelButtonData == null)
      m_PanelButtonData = new List<PanelButtonData>();
    else
      m_PanelButtonData.Clear();
  }

  /// <summary>
  /// Appends one legend page. The order of calls sets the page index that m_CurrentPage reaches.
  /// </summary>
  public void AddPanelButtonData(PanelButtonData panelButtonData)
  {
    m_PanelButtonData.Add(panelButtonData);
  }
}
