/*
 * Runs the card-selling menu page as a state machine that advances once per frame. Each state has
 * its own init, update and exit handler, and _ChangeState always runs the old state's exit before
 * the new state's init. PlayIn first requests sell parameters from the network and, on success,
 * jumps to the state whose enum value equals the page index it was given. From the selection list
 * the user can open a detail page, which replaces the list page object, or a confirmation dialog
 * laid over the list. A confirmed sale is sent to the server; on success the cards are removed
 * from local player data, the confirm dialog closes and a result dialog opens before control
 * returns to the list, with m_NextState naming where each OUT state goes once its animation or
 * dialog finishes.
 */
using UnityEngine;

//==============================================================================
/**
 * MenuPageDeckSell.
 */
public class MenuPageDeckSell : MenuPageBase
{
  private const string SELECT_OBJECT_NAME = "deck/sell_card_list";
  private const string DETAIL_OBJECT_NAME = "common/card_detail";
  private const string BG_NAME = "menu_bg";
  private const string CONFIRM_OBJECT_NAME = "deck/sell_confirm";
  private const string RESULT_OBJECT_NAME = "deck/sell_result";
  private const string IN_ANIM_NAME = "menu_in";
  private const string OUT_ANIM_NAME = "menu_out";

  /// <summary>
  /// Footer text IDs: the list uses the first and the detail page uses the second, each set when
  /// that page's IN state begins.
  /// </summary>
  private const int FOOTER_TEXT_DECK_SELL = 112039;
  private const int FOOTER_TEXT_DETAIL = 112038;

  
  /// <summary>
  /// Several text IDs below share values: the list, confirm and result titles all use 130006, the
  /// two sell-total labels use 130127, and the two held-point labels use 130094.
  /// </summary>
  private const int SELL_CARD_LIST_TITLE = 130006; //さくせんしょ

  // 売却理想一覧画面
  private const int GET_STAR_TITLE = 130127; //売却合計スターポイント
  private const int HOLD_STAR_TITLE = 130094; //所持スターポイント
  
  // 売却理想詳細画面
  private const int SELL_DETAIL = 130003; //詳細

  // 売却理想確認画面
  private const int SELL_CONFIRM_TITLE = 130006; //さくせんしょ
  private const int SELL_CONFIRM_TEXT = 130129; //のりょくしゃいっかに上記のカードを売却しますか。
  private const int TOTAL_PRICE = 130127; //売却合計スターポイント

  private const int ALERT_MESSAGE = 130126; //売却するにはステッカーを解除してください。

  // 売却理想結果画面
  private const int SELL_RESULT_TITLE = 130006; //さくせんしょ
  private const int RESULT_TEXT_HEAD = 130099; //上記の
  private const int RESULT_TEXT_END = 130100; //枚のカードを売却しました。
  private const int HAVING_STAR_POINT = 130094; //所持スターポイント

  /// <summary>
  /// Values are ordered from 0 at SELECT_IN, so a page index cast to this enum selects a state
  /// directly. eSTATE_NONE has no case in any dispatch switch, so once the machine is in it every
  /// frame does nothing.
  /// </summary>
  public enum EDeckSellPageState
  {
    eSTATE_NONE = -1,

    eSTATE_SELECT_IN = 0,
    eSTATE_SELECT_LOOP,
    eSTATE_SELECT_OUT,

    eSTATE_DETAIL_IN,
    eSTATE_DETAIL_LOOP,
    eSTATE_DETAIL_OUT,
    
    eSTATE_CONFIRM_IN,
    eSTATE_CONFIRM_LOOP,
    eSTATE_CONFIRM_OUT,

    eSTATE_RESULT_IN,
    eSTATE_RESULT_LOOP,
    eSTATE_RESULT_OUT,

    eSTATE_NETWORK_WAIT_PARAM,
    eSTATE_NETWORK_ERROR_PARAM,

    eSTATE_NETWORK_WAIT_SELL,
    eSTATE_NETWORK_ERROR_SELL,

    eSTATE_NUM
  }

  /// <summary>
  /// m_State is the running state; m_NextState is only read by the OUT states and names where they
  /// go after their animation or dialog finishes.
  /// </summary>
  private EDeckSellPageState m_State = EDeckSellPageState.eSTATE_NONE;
  private EDeckSellPageState m_NextState = EDeckSellPageState.eSTATE_NONE;
  /// <summary>
  /// Seconds spent in the current state: zeroed in _InitState and advanced after each update
  /// handler.
  /// </summary>
  private float m_Time = 0.0f;
  /// <summary>
  /// Page index passed to PlayIn; it is cast to EDeckSellPageState once the parameter request
  /// succeeds.
  /// </summary>
  private int m_PageStateIndex = 0;
  /// <summary>
  /// Created fresh on every PlayIn and null before the first one, so any state that touches it
  /// relies on PlayIn having run.
  /// </summary>
  private CardListSell m_CardListSell = null;



  /**
   * コンストラクタ
   */
  public MenuPageDeckSell () : base()
  {
    m_State = EDeckSellPageState.eSTATE_NONE;
    m_NextState = EDeckSellPageState.eSTATE_NONE;
    m_Time = 0.0f;
    m_PageStateIndex = 0;
  }


  /// <summary>
  /// Exposes the list helper created in PlayIn; returns null until PlayIn has been called.
  /// </summary>
  public CardListSell cardListSell
  {
    get { return m_CardListSell; }
  }



  /**
   * デストラクタ
   */
  ~MenuPageDeckSell ()
  {
  }
  
  
  /**
   * 通常更新.
   */
  public override void Update () {
    // Advances the state machine one frame; nothing happens while the state is eSTATE_NONE.
    _UpdateState();
  }


  /**
   * 演出開始
   */
  public override void PlayIn (int pageStateIndex)
  {
    // A new list replaces any earlier one, so selections from an earlier visit are not carried
    // over.
    m_CardListSell = new CardListSell(this, 50);

    m_PageStateIndex = pageStateIndex;
    // No page object is loaded yet; the network state decides which visible state comes next.
    _ChangeState(EDeckSellPageState.eSTATE_NETWORK_WAIT_PARAM);
  }


  /**
   * 演出終了
   */
  public override void PlayOut () {
    // Clearing the target first means an OUT state entered below finishes in eSTATE_NONE, after
    // its exit handler has deleted the page object.
    m_NextState = EDeckSellPageState.eSTATE_NONE;
    // Only the two list-style loop states start an out animation; in any other state this call
    // only clears m_NextState.
    switch (m_State)
    {
    case EDeckSellPageState.eSTATE_SELECT_LOOP:
      _ChangeState(EDeckSellPageState.eSTATE_SELECT_OUT);
      break;
    case EDeckSellPageState.eSTATE_DETAIL_LOOP:
      _ChangeState(EDeckSellPageState.eSTATE_DETAIL_OUT);
      break;
    }
  }


  /**
   * PageObject が破棄された.
   */
  public override bool IsObjectDestroy () {
    // Reports true once m_PageObject is null.
    return m_PageObject == null;
  }


  /**
   * PlayIn 中?
   */
  public override bool IsPlayIn () {
    // Only the list's in-animation counts; the detail page's in-state is not reported here.
    return (m_State == EDeckSellPageState.eSTATE_SELECT_IN);
  }


  /**
   * PlayOut 中?
   */
  public override bool IsPlayOut () {
    // Both page OUT states count, since either can be the one running when PlayOut is called.
    return ((m_State == EDeckSellPageState.eSTATE_SELECT_OUT) || 
            (m_State == EDeckSellPageState.eSTATE_DETAIL_OUT));
  }


  //----------------------------------------------------------------------------
  /*!
   * @brief	ステート設定
   */
  private void _ChangeState (EDeckSellPageState state) {

    // The header badge count is refreshed on every transition, so it reflects cards removed by
    // _ExecSell as soon as the next state change happens.
    int newCardNum = DataManager.Instance().playerData.GetNewCardNum();    
    MenuManager.Instance().header.SetBallonNum(newCardNum, MenuHeader.EFooterButtonType.eTYPE_DECK);

    // Exit must run while m_State still holds the old state; the OUT states delete their page
    // object here, before the next init loads a new one.
    _ExitState();

    m_State = state;

    _InitState();
  }

  //----------------------------------------------------------------------------
  /*!
   * @brief	ステート初期化
   */
  private void _InitState () {

    // Resets the per-state timer before the new state's init runs.
    m_Time = 0.0f;

    switch( m_State ) {
    case EDeckSellPageState.eSTATE_SELECT_IN: _InitStateSelectIn(); break;
    case EDeckSellPageState.eSTATE_SELECT_LOOP: _InitStateSelectLoop(); break;
    case EDeckSellPageState.eSTATE_SELECT_OUT: _InitStateSelectOut(); break;
    case EDeckSellPageState.eSTATE_DETAIL_IN: _InitStateDetailIn(); break;
    case EDeckSellPageState.eSTATE_DETAIL_LOOP: _InitStateDetailLoop(); break;
    case EDeckSellPageState.eSTATE_DETAIL_OUT: _InitStateDetailOut(); break;
    case EDeckSellPageState.eSTATE_CONFIRM_IN: _InitStateConfirmIn(); break;
    case EDeckSellPageState.eSTATE_CONFIRM_LOOP: _InitStateConfirmLoop(); break;
    case EDeckSellPageState.eSTATE_CONFIRM_OUT: _InitStateConfirmOut(); break;
    case EDeckSellPageState.eSTATE_RESULT_IN: _InitStateResultIn(); break;
    case EDeckSellPageState.eSTATE_RESULT_LOOP: _InitStateResultLoop(); break;
    case EDeckSellPageState.eSTATE_RESULT_OUT: _InitStateResultOut(); break;
    case EDeckSellPageState.eSTATE_NETWORK_WAIT_PARAM: _InitStateNetworkWaitParam(); break;
    case EDeckSellPageState.eSTATE_NETWORK_ERROR_PARAM: _InitStateNetworkErrorParam(); break;
    case EDeckSellPageState.eSTATE_NETWORK_WAIT_SELL: _InitStateNetworkWaitSell(); break;
    case EDeckSellPageState.eSTATE_NETWORK_ERROR_SELL: _InitStateNetworkErrorSell(); break;
    }
  }

  //----------------------------------------------------------------------------
  /*!
   * @brief	ステート終了時処理
   */
  private void _ExitState () {

    switch( m_State ) {
    case EDeckSellPageState.eSTATE_SELECT_IN: _ExitStateSelectIn(); break;
    case EDeckSellPageState.eSTATE_SELECT_LOOP: _ExitStateSelectLoop(); break;
    case EDeckSellPageState.eSTATE_SELECT_OUT: _ExitStateSelectOut(); break;
    case EDeckSellPageState.eSTATE_DETAIL_IN: _ExitStateDetailIn(); break;
    case EDeckSellPageState.eSTATE_DETAIL_LOOP: _ExitStateDetailLoop(); break;
    case EDeckSellPageState.eSTATE_DETAIL_OUT: _ExitStateDetailOut(); break;
    case EDeckSellPageState.eSTATE_CONFIRM_IN: _ExitStateConfirmIn(); break;
    case EDeckSellPageState.eSTATE_CONFIRM_LOOP: _ExitStateConfirmLoop(); break;
    case EDeckSellPageState.eSTATE_CONFIRM_OUT: _ExitStateConfirmOut(); break;
    case EDeckSellPageState.eSTATE_RESULT_IN: _ExitStateResultIn(); break;
    case EDeckSellPageState.eSTATE_RESULT_LOOP: _ExitStateResultLoop(); break;
    case EDeckSellPageState.eSTATE_RESULT_OUT: _ExitStateResultOut(); break;
    case EDeckSellPageState.eSTATE_NETWORK_WAIT_PARAM: _ExitStateNetworkWaitParam(); break;
    case EDeckSellPageState.eSTATE_NETWORK_ERROR_PARAM: _ExitStateNetworkErrorParam(); break;
    case EDeckSellPageState.eSTATE_NETWORK_WAIT_SELL: _ExitStateNetworkWaitSell(); break;
    case EDeckSellPageState.eSTATE_NETWORK_ERROR_SELL: _ExitStateNetworkErrorSell(); break;
    }
  }

  //----------------------------------------------------------------------------
  /*!
   * @brief	ステート実行
   */
  private void _UpdateState () {

    switch( m_State ) {
    case EDeckSellPageState.eSTATE_SELECT_IN: _UpdateStateSelectIn(); break;
    case EDeckSellPageState.eSTATE_SELECT_LOOP: _UpdateStateSelectLoop(); break;
    case EDeckSellPageState.eSTATE_SELECT_OUT: _UpdateStateSelectOut(); break;
    case EDeckSellPageState.eSTATE_DETAIL_IN: _UpdateStateDetailIn(); break;
    case EDeckSellPageState.eSTATE_DETAIL_LOOP: _UpdateStateDetailLoop(); break;
    case EDeckSellPageState.eSTATE_DETAIL_OUT: _UpdateStateDetailOut(); break;
    case EDeckSellPageState.eSTATE_CONFIRM_IN: _UpdateStateConfirmIn(); break;
    case EDeckSellPageState.eSTATE_CONFIRM_LOOP: _UpdateStateConfirmLoop(); break;
    case EDeckSellPageState.eSTATE_CONFIRM_OUT: _UpdateStateConfirmOut(); break;
    case EDeckSellPageState.eSTATE_RESULT_IN: _UpdateStateResultIn(); break;
    case EDeckSellPageState.eSTATE_RESULT_LOOP: _UpdateStateResultLoop(); break;
    case EDeckSellPageState.eSTATE_RESULT_OUT: _UpdateStateResultOut(); break;
    case EDeckSellPageState.eSTATE_NETWORK_WAIT_PARAM: _UpdateStateNetworkWaitParam(); break;
    case EDeckSellPageState.eSTATE_NETWORK_ERROR_PARAM: _UpdateStateNetworkErrorParam(); break;
    case EDeckSellPageState.eSTATE_NETWORK_WAIT_SELL: _UpdateStateNetworkWaitSell(); break;
    case EDeckSellPageState.eSTATE_NETWORK_ERROR_SELL: _UpdateStateNetworkErrorSell(); break;
    }

    // The timer advances after the handler, so even a handler that changes state adds this frame's
    // delta to the new state's timer.
    m_Time += Time.deltaTime;
  }


  //==============================================================================
  
  #region 売却候補一覧ステート

  //------------------------------------------------------------------------------
  private void _InitStateSelectIn () {
    // Reloading both objects each time matters because the detail and select OUT states delete the
    // page object on exit.
    LoadPageObject(SELECT_OBJECT_NAME);
    LoadBgObject(BG_NAME);

    // The list is rebuilt on every SELECT_IN, including each return from the detail page.
    m_CardListSell.InitCardList();

    MenuUtility.SetText("title/title_label", TextData.GetTextByID(SELL_CARD_LIST_TITLE), m_PageObject);
    MenuUtility.SetFooterText(FOOTER_TEXT_DECK_SELL);
    
    // IN states wait for this animation to stop before moving to their loop state.
    PlayAnimation(IN_ANIM_NAME, 0.01f);    
  }

  //------------------------------------------------------------------------------
  private void _ExitStateSelectIn () {
  }

  //------------------------------------------------------------------------------
  private void _UpdateStateSelectIn () {
    // Polls each frame; the list only becomes interactive once the in-animation has stopped.
    if (m_PageObject.animation.isPlaying == false) {
      _ChangeState(EDeckSellPageState.eSTATE_SELECT_LOOP);
    }
  }


  //------------------------------------------------------------------------------
  private void _InitStateSelectLoop () {
    CommonButton detailButton = m_PageObject.transform.FindChild("detail_btn").GetComponent<CommonButton>();
    // Clears any earlier tap on the detail button, so only taps made while the loop is running
    // open the detail page.
    detailButton.ResetTap();
  }

  //------------------------------------------------------------------------------
  private void _ExitStateSelectLoop () {
  }

  //------------------------------------------------------------------------------
  private void _UpdateStateSelectLoop () {

    // The list's own update runs before any button is checked, every frame of this state.
    m_CardListSell.UpdateState();

    //========================================================================
    // Back
    CommonButton backButton = m_PageObject.transform.Find("back_btn").GetComponent<CommonButton>();
    // Buttons are checked in priority order back, decide, detail, and each branch returns so at
    // most one acts per frame. Back only asks the menu manager for the deck top; this page stays
    // in SELECT_LOOP until that manager acts.
    if (backButton.isTap || Utility.PushBackButton())
    {
      backButton.ResetTap();
      SoundCommon.PlaySound("sound_sys_cancel", false);
      MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_DECK_TOP, 0 );
      return;
    }

    //========================================================================
    // Decide
    CommonButton decideButton = m_PageObject.transform.FindChild("ok_btn").GetComponent<CommonButton>();
    if (decideButton.isTap)
    {
      decideButton.ResetTap();
      SoundCommon.PlaySound("sound_sys_decide", false);

      // The confirm dialog opens over the list, so the list page object is kept and no OUT state
      // runs.
      _ChangeState(EDeckSellPageState.eSTATE_CONFIRM_IN);
      return;
    }


    //========================================================================
    // Detail
    CommonButton detailButton = m_PageObject.transform.FindChild("detail_btn").GetComponent<CommonButton>();
    if (detailButton.isTap)
    {
      detailButton.ResetTap();
      SoundCommon.PlaySound("sound_sys_decide", false);

      // The target is set before the change because _UpdateStateSelectOut reads it when the
      // animation ends.
      m_NextState = EDeckSellPageState.eSTATE_DETAIL_IN;
      _ChangeState(EDeckSellPageState.eSTATE_SELECT_OUT);
      return;
    }
    
  }

  //------------------------------------------------------------------------------
  private void _InitStateSelectOut () {
    PlayAnimation(OUT_ANIM_NAME, 0.01f);
  }

  //------------------------------------------------------------------------------
  private void _ExitStateSelectOut () {
    // Deleting here, on exit rather than on entry, lets the out animation play on the live page
    // object first.
    DeletePageObject();    
  }

  //------------------------------------------------------------------------------
  private void _UpdateStateSelectOut () {
    if (m_PageObject.animation.isPlaying == false) {
      // Moves to whatever m_NextState holds: DETAIL_IN from the detail button or GoDetailPage, or
      // eSTATE_NONE after PlayOut.
      _ChangeState(m_NextState);
    }
  }

  #endregion


  //==============================================================================
  
  #region [>詳細ステート

  //------------------------------------------------------------------------------
  private void _InitStateDetailIn () {
    LoadPageObject(DETAIL_OBJECT_NAME);
    LoadBgObject(BG_NAME);

    // Shows the card the list reports as selected, with only the centre button set to OK; the
    // other two are turned off.
    MenuCardDetail.ShowCardDetail(m_CardListSell.selectedCardData, MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_OK, 
                                  MenuCardDetail.EButtonType.eTYPE_NONE);
    MenuUtility.SetText("title/title_label", TextData.GetTextByID(SELL_DETAIL), m_PageObject);
    MenuUtility.SetFooterText(FOOTER_TEXT_DETAIL);

    PlayAnimation(IN_ANIM_NAME, 0.01f);
  }

  //------------------------------------------------------------------------------
  private void _ExitStateDetailIn () {
  }

  //------------------------------------------------------------------------------
  private void _UpdateStateDetailIn () {
    if (m_PageObject.animation.isPlaying == false) {
      _ChangeState(EDeckSellPageState.eSTATE_DETAIL_LOOP);
    }
  }

  //------------------------------------------------------------------------------
  private void _InitStateDetailLoop () {
  }

  //------------------------------------------------------------------------------
  private void _ExitStateDetailLoop () {
  }

  //------------------------------------------------------------------------------
  private void _UpdateStateDetailLoop () {

    //========================================================================
    // Back
    CommonButton backButton = m_PageObject.transform.Find("back_btn").GetComponent<CommonButton>();
    // Back and OK both return to SELECT_IN, which reloads the list page after this one is deleted.
    if (backButton.isTap || Utility.PushBackButton())
    {
      backButton.ResetTap();
      SoundCommon.PlaySound("sound_sys_cancel", false);
      m_NextState = EDeckSellPageState.eSTATE_SELECT_IN;
      _ChangeState(EDeckSellPageState.eSTATE_DETAIL_OUT);
      return;
    }

    // The OK button is the centre slot that ShowCardDetail was given as the OK type.
    CommonButton okButton = m_PageObject.transform.Find("scroll_panel/center_btn").GetComponent<CommonButton>();
    if (okButton.isTap)
    {
      okButton.ResetTap();
      SoundCommon.PlaySound("sound_sys_decide", false);
      m_NextState = EDeckSellPageState.eSTATE_SELECT_IN;
      _ChangeState(EDeckSellPageState.eSTATE_DETAIL_OUT);
    }
  }

  //------------------------------------------------------------------------------
  private void _InitStateDetailOut () {
    PlayAnimation(OUT_ANIM_NAME, 0.01f);
  }

  //------------------------------------------------------------------------------
  private void _ExitStateDetailOut () {
    // The detail page object is removed here so SELECT_IN can load the list page in its place.
    DeletePageObject();
  }

  //------------------------------------------------------------------------------
  private void _UpdateStateDetailOut () {
    if (m_PageObject.animation.isPlaying == false) {
      _ChangeState(m_NextState);
    }
  }

  #endregion



  //==============================================================================
  
  #region [>ダイアログ生成ステート

  //------------------------------------------------------------------------------
  private void _InitStateConfirmIn () {
    // Opens the confirm dialog over the list page; _MakeConfirmDialog stores it in m_DialogObject.
    _MakeConfirmDialog();
  }

  //------------------------------------------------------------------------------
  private void _ExitStateConfirmIn () {
  }

  //------------------------------------------------------------------------------
  private void _UpdateStateConfirmIn () {
    // A null dialog is treated as finished so the machine cannot stall waiting on an animation
    // that does not exist.
    if (m_DialogObject == null || m_DialogObject.animation.isPlaying == false) {
      _ChangeState(EDeckSellPageState.eSTATE_CONFIRM_LOOP);
    }
  }

  //------------------------------------------------------------------------------
  private void _InitStateConfirmLoop () {
  }

  //------------------------------------------------------------------------------
  private void _ExitStateConfirmLoop () {
  }

  //------------------------------------------------------------------------------
  private void _UpdateStateConfirmLoop () {

    //========================================================================
    // Back
    CommonButton backButton = m_DialogObject.transform.Find("back_btn").GetComponent<CommonButton>();
    if (backButton.isTap || Utility.PushBackButton())
    {
      backButton.ResetTap();
      SoundCommon.PlaySound("sound_sys_cancel", false);
      // Returning to SELECT_LOOP, not SELECT_IN, keeps the list and its selections as they were.
      m_NextState = EDeckSellPageState.eSTATE_SELECT_LOOP;
      _ChangeState(EDeckSellPageState.eSTATE_CONFIRM_OUT);
      return;
    }
    
    //========================================================================
    // Decide
    CommonButton decideButton = m_DialogObject.transform.Find("ok_btn").GetComponent<CommonButton>();
    if (decideButton.isTap)
    {
      decideButton.ResetTap();
      SoundCommon.PlaySound("sound_sys_decide", false);

      // The confirm dialog stays open while waiting for the server, so a failed sale can return
      // straight to CONFIRM_LOOP.
      _ChangeState(EDeckSellPageState.eSTATE_NETWORK_WAIT_SELL);
      return;
    }
  }

  //------------------------------------------------------------------------------
  private void _InitStateConfirmOut () {
    // Closes whichever dialog is open; CONFIRM_OUT is used both after cancel and after a
    // successful sale.
    MenuUtility.CloseDialog(m_DialogObject);
  }

  //------------------------------------------------------------------------------
  private void _ExitStateConfirmOut () {
  }

  //------------------------------------------------------------------------------
  private void _UpdateStateConfirmOut () {
    if (m_DialogObject == null || m_DialogObject.animation.isPlaying == false) {
      // m_NextState is SELECT_LOOP after cancel, or RESULT_IN after a successful sale.
      _ChangeState(m_NextState);
    }
  }

  #endregion


  //==============================================================================
  
  #region [>結果報告ステート

  //------------------------------------------------------------------------------
  private void _InitStateResultIn () {
    // Opens the result dialog, which also resets and refreshes the list below it.
    _MakeResultDialog();
  }

  //------------------------------------------------------------------------------
  private void _ExitStateResultIn () {
  }

  //------------------------------------------------------------------------------
  private void _UpdateStateResultIn () {
    if (m_DialogObject == null || m_DialogObject.animation.isPlaying == false) {
      _ChangeState(EDeckSellPageState.eSTATE_RESULT_LOOP);
    }
  }

  //------------------------------------------------------------------------------
  private void _InitStateResultLoop () {
  }

  //------------------------------------------------------------------------------
  private void _ExitStateResultLoop () {
  }

  //------------------------------------------------------------------------------
  private void _UpdateStateResultLoop () {
    
    //========================================================================
    // Decide
    CommonButton decideButton = m_DialogObject.transform.Find("ok_btn").GetComponent<CommonButton>();
    if (decideButton.isTap)
    {
      decideButton.ResetTap();
      SoundCommon.PlaySound("sound_sys_decide", false);

      // Goes back to the already loaded list page rather than reloading it.
      m_NextState = EDeckSellPageState.eSTATE_SELECT_LOOP;
      _ChangeState(EDeckSellPageState.eSTATE_RESULT_OUT);
      return;
    }
  }

  //------------------------------------------------------------------------------
  private void _InitStateResultOut () {
    MenuUtility.CloseDialog(m_DialogObject);
  }

  //------------------------------------------------------------------------------
  private void _ExitStateResultOut () {
  }

  //------------------------------------------------------------------------------
  private void _UpdateStateResultOut () {
    if (m_DialogObject == null || m_DialogObject.animation.isPlaying == false) {
      _ChangeState(m_NextState);
    }
  }

  #endregion



  //==============================================================================
  
  #region [>通信 -> パラメータ要求ステート

  //------------------------------------------------------------------------------
  private void _InitStateNetworkWaitParam () {
    // Issued once on entry; the update handler polls the network manager for the matching call
    // type.
    AppNetworkManager.Instance().RequestXmlSelloutCardRatio();
  }

  //------------------------------------------------------------------------------
  private void _ExitStateNetworkWaitParam () {
  }

  //------------------------------------------------------------------------------
  private void _UpdateStateNetworkWaitParam () {
    // Replies for other call types are ignored, so this state waits until the sell-ratio call
    // reports either OK or NG.
    if (AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_SELLOUT_CARD_RATIO))
    {
      if (AppNetworkManager.Instance().nextSequenceOK)
      {
        // Flags are cleared before changing state so a later state does not see this reply again.
        AppNetworkManager.Instance().ResetValue();

        // Example: page index 0 enters SELECT_IN and 3 enters DETAIL_IN, by the enum's numbering.
        _ChangeState((EDeckSellPageState)m_PageStateIndex);
      }
      else if (AppNetworkManager.Instance().nextSequenceNG)
      {
        AppNetworkManager.Instance().ResetValue();
        _ChangeState(EDeckSellPageState.eSTATE_NETWORK_ERROR_PARAM);  
      }
    }
  }
  
  #endregion


  //==============================================================================
  
  #region 通信 -> パラメータ要求エラーステート

  //------------------------------------------------------------------------------
  private void _InitStateNetworkErrorParam () {
    // Only asks the menu manager to go to the deck top; this state then does nothing per frame.
    MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_DECK_TOP, 0 );
  }

  //------------------------------------------------------------------------------
  private void _ExitStateNetworkErrorParam () {
  }

  //------------------------------------------------------------------------------
  private void _UpdateStateNetworkErrorParam () {
  }

  #endregion



  //==============================================================================
  
  #region [>通信 -> 売却ステート

  //------------------------------------------------------------------------------
  private void _InitStateNetworkWaitSell () {
    // Sends the cards chosen for sale together with the total that CalcSellPrice returns.
    AppNetworkManager.Instance().RequestXmlSelloutCard(m_CardListSell.sellCardData, m_CardListSell.CalcSellPrice());
  }

  //------------------------------------------------------------------------------
  private void _ExitStateNetworkWaitSell () {
  }

  //------------------------------------------------------------------------------
  private void _UpdateStateNetworkWaitSell () {
    if (AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_SELLOUT_CARD))
    {
      if (AppNetworkManager.Instance().nextSequenceOK)
      {
        // Flags are cleared before local cards are removed and the state changes.
        AppNetworkManager.Instance().ResetValue();

        // クライアント処理
        _ExecSell();
        
        // 結果画面に遷移
        m_NextState = EDeckSellPageState.eSTATE_RESULT_IN;
        // CONFIRM_OUT closes the confirm dialog first, then its update moves on to RESULT_IN.
        _ChangeState(EDeckSellPageState.eSTATE_CONFIRM_OUT);
      }
      else if (AppNetworkManager.Instance().nextSequenceNG)
      {
        AppNetworkManager.Instance().ResetValue();
        _ChangeState(EDeckSellPageState.eSTATE_NETWORK_ERROR_SELL);  
      }
    }
  }

  #endregion



  //==============================================================================
  
  #region [>通信 -> 売却エラーステート

  //------------------------------------------------------------------------------
  private void _InitStateNetworkErrorSell () {
  }

  //------------------------------------------------------------------------------
  private void _ExitStateNetworkErrorSell () {
  }

  //------------------------------------------------------------------------------
  private void _UpdateStateNetworkErrorSell () {
    // 確認画面に戻る
    _ChangeState(EDeckSellPageState.eSTATE_CONFIRM_LOOP);
  }

  #endregion





  //------------------------------------------------------------------------------
  private void _MakeConfirmDialog () {
    
    // The dialog is kept in m_DialogObject, which the confirm states and the network-wait success
    // path later close.
    m_DialogObject = MenuUtility.OpenDialog(CONFIRM_OBJECT_NAME);

    int cardNum = m_CardListSell.sellCardData.Length;
    Transform cardGrid = m_DialogObject.transform.FindChild("card_grid");
    // One slot per card to sell; slot 0 reuses the dialog's card_000 object as a template for the
    // clones.
    GameObject[] cardDummyObj = new GameObject[cardNum];

    bool useAttention = false;

    for (int i=0; i<cardNum; ++i) {
      
      if (i == 0) {
        cardDummyObj[i] = cardGrid.FindChild("card_000").gameObject;
      } else {
        // Names are zero-padded to three digits: i = 7 gives card_007 and i = 12 gives card_012.
        string objName = "card_" + i.ToString("000");
        // Each clone is placed under card_000's parent, next to the template.
        cardDummyObj[i] = GameLoader.Instance().LoadObject(cardDummyObj[0], cardDummyObj[0].transform.parent, objName);
      }

      
      if (m_CardListSell.sellCardData[i].IsEmpty()) {
        CardData.SetDefaultSmallImage(cardDummyObj[i]);
      } else {
        m_CardListSell.sellCardData[i].SetSmallCardImage(cardDummyObj[i], false);
      }

      // The attention text is shown if at least one card to sell has rarity at or above
      // eRARITY_NORMAL; with no cards the loop never runs and it stays hidden.
      if (m_CardListSell.sellCardData[i].databaseCard.rarity >= CommonDefine.ECardRarity.eRARITY_NORMAL)
      {
        useAttention = true;
      }
    }


    // Visibility is set on every open, so a hidden state is applied even when no card qualifies.
    MenuUtility.SetActive("text_attention", useAttention, m_DialogObject);
    if (useAttention)
    {
      MenuUtility.SetText("text_attention", TextData.GetTextByID(ALERT_MESSAGE), m_DialogObject);
    }
    
    MenuUtility.SetText("title", TextData.GetTextByID(SELL_CONFIRM_TITLE), m_DialogObject);
    MenuUtility.SetText("text_confirm", TextData.GetTextByID(SELL_CONFIRM_TEXT), m_DialogObject);
    MenuUtility.SetText("text_total_price", TextData.GetTextByID(TOTAL_PRICE), m_DialogObject);

    // The displayed total comes from the same CalcSellPrice call that is sent with the sell
    // request.
    MenuUtility.SetText("get_star_point", m_CardListSell.CalcSellPrice().ToString(), m_DialogObject);
  }

  //------------------------------------------------------------------------------
  private void _MakeResultDialog () {
    
    m_DialogObject = MenuUtility.OpenDialog(RESULT_OBJECT_NAME);

    MenuUtility.SetText("title", TextData.GetTextByID(SELL_RESULT_TITLE), m_DialogObject);

    // Message is head text, card count, end text; with 3 cards sold it reads head + "3" + end. The
    // count is read here, before the list is reset below.
    string text = TextData.GetTextByID(RESULT_TEXT_HEAD) + m_CardListSell.GetSellCardNum().ToString() + TextData.GetTextByID(RESULT_TEXT_END);
    MenuUtility.SetText("text_confirm", text, m_DialogObject);

    MenuUtility.SetText("text_star_point", TextData.GetTextByID(HAVING_STAR_POINT), m_DialogObject);
    // The point total read from player data is written both to the dialog and to the list page's
    // star table under it.
    MenuUtility.SetText("num_star_point", DataManager.Instance().playerData.star.ToString(), m_DialogObject);
    MenuUtility.SetText("star_table/hold_star_num", DataManager.Instance().playerData.star.ToString(), m_PageObject);

    // Resets, sorts and refreshes the list after the count is read, so the list behind the dialog
    // reflects the removed cards.
    m_CardListSell.Reset();
    m_CardListSell.SortCardList();
    m_CardListSell.UpdateCardList();
  }

  //----------------------------------------------------------------------------
  private void _ExecSell () {
    // Removes each sold card from player data by unique ID; runs only after the server reports
    // success.
    for (int i=0; i<m_CardListSell.sellCardData.Length; i++)
    {
      DataManager.Instance().playerData.DeleteCard(m_CardListSell.sellCardData[i].uniqueId);
    }
  }




  //----------------------------------------------------------------------------
  public void GoDetailPage ()
  {
    // Does nothing unless the list loop is running, taking the same path as the detail button.
    if (m_State == EDeckSellPageState.eSTATE_SELECT_LOOP)
    {
      m_NextState = EDeckSellPageState.eSTATE_DETAIL_IN;
      _ChangeState(EDeckSellPageState.eSTATE_SELECT_OUT);
    }
  }


  //----------------------------------------------------------------------------
  public void ClosePageAndDialog ()
  {
    // Plays the page's out animation and closes the dialog directly, without changing m_State or
    // m_NextState.
    PlayAnimation(OUT_ANIM_NAME, 0.01f);
    MenuUtility.CloseDialog(m_DialogObject);
  }

}
