/*
 * Runs the deck top menu page as a per-frame state machine. Update dispatches to the handler for
 * the current state, and _ChangeState runs the old state's exit handler, stores the new state,
 * resets the timer and runs the new state's init handler. From the top screen, most buttons ask
 * MenuManager for another menu state. The recommend button instead opens a confirmation dialog
 * with card slots and page buttons, paged by buttons or flicks; confirming stores an automatically
 * organized deck and shows a result dialog. m_NextState carries the target state across
 * dialog-close and card-slide animations, and m_DialogObject and m_TopTrans are shared by the
 * confirm, page-change and result states.
 */
using UnityEngine;

public class MenuPageDeckTop : MenuPageBase
{    
    /// <summary>
    /// Resource paths for the page and background objects, passed to LoadPageObject and
    /// LoadBgObject when the top screen opens.
    /// </summary>
    private const string TOP_OBJECT_NAME = "deck/deck_top";
    private const string BG_NAME = "menu_bg";
    /// <summary>
    /// Dialog resource paths handed to MenuUtility.OpenDialog by the confirm and result states.
    /// </summary>
    public const string CONFIRM_DIALOG_NAME = "deck/deck_recomend_confirm";
    public const string RESULT_DIALOG_NAME = "common/common_result";
    private const string IN_ANIM_NAME = "menu_in";
    private const string OUT_ANIM_NAME = "menu_out";
    
    /// <summary>
    /// Clips played on the confirm dialog's card table: moving to the next page pairs TO_LEFT with
    /// FROM_RIGHT, and moving to the previous page pairs TO_RIGHT with FROM_LEFT.
    /// </summary>
    private const string TO_RIGHT_ANIM_NAME = "menu_list_to_right";
    private const string TO_LEFT_ANIM_NAME = "menu_list_to_left";
    private const string FROM_RIGHT_ANIM_NAME = "menu_list_from_right";
    private const string FROM_LEFT_ANIM_NAME = "menu_list_from_left";
    
    /// <summary>
    /// Text IDs resolved through TextData.GetTextByID for the title and button labels.
    /// </summary>
    private const int DECK_TOP_TITLE = 130000;
    private const int EDIT_BTN_TEXT = 130001;
    private const int BUILDUP_BTN_TEXT = 130010;
    private const int EVOLUTION_BTN_TEXT = 130011;
    private const int SELL_BTN_TEXT = 130006;
    private const int HAVING_BTN_TEXT = 130012;

    /// <summary>
    /// Dialog text IDs; the confirm and result dialogs use the same title ID but different body
    /// texts.
    /// </summary>
    public const int CONFIRM_TITLE = 130101;
    public const int CONFIRM_TEXT = 130102;
    public const int RESULT_TITLE = 130101;
    public const int RESULT_TEXT = 130103;
    
    private const int FOOTER_TEXT_DECK_TOP = 112004;
    
    /// <summary>
    /// Each phase has IN, LOOP and OUT steps: IN waits for an opening animation, LOOP handles
    /// input, and OUT waits for a closing animation before moving on.
    /// </summary>
    public enum EDeckTopPageState
    {
        /// <summary>
        /// No switch in this class handles eSTATE_NONE, so the page does nothing per frame in this
        /// state.
        /// </summary>
        eSTATE_NONE = -1,
        eSTATE_TOP_IN = 0,
        eSTATE_TOP_LOOP,
        eSTATE_TOP_OUT,
        eSTATE_CONFIRM_IN,
        eSTATE_CONFIRM_LOOP,
        eSTATE_CONFIRM_OUT,
        eSTATE_CHANGE_PAGE_IN,
        eSTATE_CHANGE_PAGE_LOOP,
        eSTATE_CHANGE_PAGE_OUT,
        eSTATE_RESULT_IN,
        eSTATE_RESULT_LOOP,
        eSTATE_RESULT_OUT,
        eSTATE_NUM,
    }
    
    private EDeckTopPageState m_State;
    /// <summary>
    /// Target state used when CONFIRM_OUT, CHANGE_PAGE_OUT or RESULT_OUT finishes. PlayOut,
    /// _ExitStateChangePageOut and _ExitStateResultOut reset it to eSTATE_NONE.
    /// </summary>
    private EDeckTopPageState m_NextState;
    /// <summary>
    /// Seconds spent in the current state, reset to zero on every state change.
    /// </summary>
    private float m_Time;
    /// <summary>
    /// Chooses the slide direction for the page-change states: true for the next page, false for
    /// the previous one.
    /// </summary>
    private bool m_IsGoNextPage;
    /// <summary>
    /// The confirm dialog's card_table transform, set by _InitConfirmDialog; the CHANGE_PAGE states
    /// animate it, so it must be set before they run.
    /// </summary>
    private Transform m_TopTrans;
    
    public EDeckTopPageState state { get { return m_State; } }
    
    public MenuPageDeckTop() : base()
    {
        m_State = EDeckTopPageState.eSTATE_NONE;
        m_NextState = EDeckTopPageState.eSTATE_NONE;
        m_Time = 0.0f;
        // Defaults to the next-page direction until a page button or flick sets it.
        m_IsGoNextPage = true;
    }
    
    ~MenuPageDeckTop()
    {
    }
    
    public override void Update()
    {
        // Called once per frame by the owner; all per-state work and the timer advance happen in
        // _UpdateState.
        _UpdateState();
    }
    
    public override void PlayIn(int pageStateIndex)
    {
        // The index is cast straight to the enum without checking, so 0 starts TOP_IN and any
        // other value starts the matching member.
        _ChangeState((EDeckTopPageState)pageStateIndex);
    }
    
    /// <summary>
    /// Only the two input-waiting states can leave the page; calls in any other state are ignored.
    /// Clearing m_NextState first makes RESULT_OUT end in eSTATE_NONE.
    /// </summary>
    public override void PlayOut()
    {
        m_NextState = EDeckTopPageState.eSTATE_NONE;
        
        switch (m_State)
        {
        case EDeckTopPageState.eSTATE_TOP_LOOP:
            _ChangeState(EDeckTopPageState.eSTATE_TOP_OUT);
            break;
        case EDeckTopPageState.eSTATE_RESULT_LOOP:
            _ChangeState(EDeckTopPageState.eSTATE_RESULT_OUT);
            break;
        default:
            break;
        }
    }
    
    public override bool IsObjectDestroy()
    {
        // Reports whether m_PageObject is null; the exit handlers of TOP_OUT and RESULT_OUT call
        // DeletePageObject.
        return m_PageObject == null;
    }
    
    public override bool IsPlayIn()
    {
        // Only the opening animation of the top screen counts as playing in; dialog IN states do
        // not.
        if (m_State == EDeckTopPageState.eSTATE_TOP_IN)
        {
            return true;
        }
        
        return false;
    }
    
    public override bool IsPlayOut()
    {
        // Both exits that play the page's out animation count as playing out.
        if (m_State == EDeckTopPageState.eSTATE_TOP_OUT
        || m_State == EDeckTopPageState.eSTATE_RESULT_OUT)
        {
            return true;
        }
        
        return false;
    }
    
    /// <summary>
    /// Order matters: the exit handler still sees the old m_State, and the init handler sees the
    /// new one. When a state update calls this, the new state's init runs in the same frame and its
    /// first update runs on the next frame.
    /// </summary>
    void _ChangeState(EDeckTopPageState state)
    {
        _ExitState();
        m_State = state;
        _InitState();
    }
    
    void _InitState()
    {
        // The timer is reset before the new state's init handler runs.
        m_Time = 0.0f;
        
        switch (m_State)
        {
        case EDeckTopPageState.eSTATE_TOP_IN:
            _InitStateTopIn();
            break;
        case EDeckTopPageState.eSTATE_TOP_LOOP:
            _InitStateTopLoop();
            break;
        case EDeckTopPageState.eSTATE_TOP_OUT:
            _InitStateTopOut();
            break;
        case EDeckTopPageState.eSTATE_CONFIRM_IN:
            _InitStateConfirmIn();
            break;
        case EDeckTopPageState.eSTATE_CONFIRM_LOOP:
            _InitStateConfirmLoop();
            break;
        case EDeckTopPageState.eSTATE_CONFIRM_OUT:
            _InitStateConfirmOut();
            break;
        case EDeckTopPageState.eSTATE_CHANGE_PAGE_IN:
            _InitStateChangePageIn();
            break;
        case EDeckTopPageState.eSTATE_CHANGE_PAGE_LOOP:
            _InitStateChangePageLoop();
            break;
        case EDeckTopPageState.eSTATE_CHANGE_PAGE_OUT:
            _InitStateChangePageOut();
            break;
        case EDeckTopPageState.eSTATE_RESULT_IN:
            _InitStateResultIn();
            break;
        case EDeckTopPageState.eSTATE_RESULT_LOOP:
            _InitStateResultLoop();
            break;
        case EDeckTopPageState.eSTATE_RESULT_OUT:
            _InitStateResultOut();
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Runs cleanup for the state being left; eSTATE_NONE has none.
    /// </summary>
    void _ExitState()
    {
        switch (m_State)
        {
        case EDeckTopPageState.eSTATE_TOP_IN:
            _ExitStateTopIn();
            break;
        case EDeckTopPageState.eSTATE_TOP_LOOP:
            _ExitStateTopLoop();
            break;
        case EDeckTopPageState.eSTATE_TOP_OUT:
            _ExitStateTopOut();
            break;
        case EDeckTopPageState.eSTATE_CONFIRM_IN:
            _ExitStateConfirmIn();
            break;
        case EDeckTopPageState.eSTATE_CONFIRM_LOOP:
            _ExitStateConfirmLoop();
            break;
        case EDeckTopPageState.eSTATE_CONFIRM_OUT:
            _ExitStateConfirmOut();
            break;
        case EDeckTopPageState.eSTATE_CHANGE_PAGE_IN:
            _ExitStateChangePageIn();
            break;
        case EDeckTopPageState.eSTATE_CHANGE_PAGE_LOOP:
            _ExitStateChangePageLoop();
            break;
        case EDeckTopPageState.eSTATE_CHANGE_PAGE_OUT:
            _ExitStateChangePageOut();
            break;
        case EDeckTopPageState.eSTATE_RESULT_IN:
            _ExitStateResultIn();
            break;
        case EDeckTopPageState.eSTATE_RESULT_LOOP:
            _ExitStateResultLoop();
            break;
        case EDeckTopPageState.eSTATE_RESULT_OUT:
            _ExitStateResultOut();
            break;
        default:
            break;
        }
    }

    void _UpdateState()
    {
        switch (m_State)
        {
        case EDeckTopPageState.eSTATE_TOP_IN:
            _UpdateStateTopIn();
            break;
        case EDeckTopPageState.eSTATE_TOP_LOOP:
            _UpdateStateTopLoop();
            break;
        case EDeckTopPageState.eSTATE_TOP_OUT:
            _UpdateStateTopOut();
            break;
        case EDeckTopPageState.eSTATE_CONFIRM_IN:
            _UpdateStateConfirmIn();
            break;
        case EDeckTopPageState.eSTATE_CONFIRM_LOOP:
            _UpdateStateConfirmLoop();
            break;
        case EDeckTopPageState.eSTATE_CONFIRM_OUT:
            _UpdateStateConfirmOut();
            break;
        case EDeckTopPageState.eSTATE_CHANGE_PAGE_IN:
            _UpdateStateChangePageIn();
            break;
        case EDeckTopPageState.eSTATE_CHANGE_PAGE_LOOP:
            _UpdateStateChangePageLoop();
            break;
        case EDeckTopPageState.eSTATE_CHANGE_PAGE_OUT:
            _UpdateStateChangePageOut();
            break;
        case EDeckTopPageState.eSTATE_RESULT_IN:
            _UpdateStateResultIn();
            break;
        case EDeckTopPageState.eSTATE_RESULT_LOOP:
            _UpdateStateResultLoop();
            break;
        case EDeckTopPageState.eSTATE_RESULT_OUT:
            _UpdateStateResultOut();
            break;
        default:
            break;
        }
        
        // Time is added after the handler runs, so a state's first update always sees m_Time at 0.
        m_Time += Time.deltaTime;
    }
    
    void _InitStateTopIn()
    {
        LoadPageObject(TOP_OBJECT_NAME);
        LoadBgObject(BG_NAME);
        
        MenuUtility.SetText("title/title_label", TextData.GetTextByID(DECK_TOP_TITLE), m_PageObject);
        
        MenuUtility.SetText("edit_btn/Label", TextData.GetTextByID(EDIT_BTN_TEXT), m_PageObject);
        MenuUtility.SetText("buildup_btn/Label", TextData.GetTextByID(BUILDUP_BTN_TEXT), m_PageObject);
        MenuUtility.SetText("evolution_btn/Label", TextData.GetTextByID(EVOLUTION_BTN_TEXT), m_PageObject);
        MenuUtility.SetText("sell_btn/Label", TextData.GetTextByID(SELL_BTN_TEXT), m_PageObject);
        MenuUtility.SetText("having_btn/Label", TextData.GetTextByID(HAVING_BTN_TEXT), m_PageObject);
        
        // The balloon on the owned-cards button shows the new card count, e.g. 3 shows "3"; a
        // count of 0 or less hides it.
        int newCard = DataManager.Instance().playerData.GetNewCardNum();
        if (0 < newCard)
        {
            MenuUtility.SetActive("having_btn/deck_balloon", true, m_PageObject);
            MenuUtility.SetText("having_btn/deck_balloon/balloon_num", newCard.ToString(), m_PageObject);
        }
        else
        {
            MenuUtility.SetActive("having_btn/deck_balloon", false, m_PageObject);
        }
        
        // During the tutorial, colliders on every listed button are disabled and the back button
        // is hidden, so the edit button is the only one left enabled.
        if (MenuManager.Instance().menuTutorial != null)
        {
            m_PageObject.transform.Find("buildup_btn").GetComponent<BoxCollider>().enabled = false;
            m_PageObject.transform.Find("evolution_btn").GetComponent<BoxCollider>().enabled = false;
            m_PageObject.transform.Find("sell_btn").GetComponent<BoxCollider>().enabled = false;
            m_PageObject.transform.Find("having_btn").GetComponent<BoxCollider>().enabled = false;
            m_PageObject.transform.Find("recommend_btn").GetComponent<BoxCollider>().enabled = false;
            m_PageObject.transform.Find("back_btn").gameObject.SetActive(false);
            
            // Moves the title label to a fixed local position while the back button is hidden.
            if (!m_PageObject.transform.Find("back_btn").gameObject.activeSelf)
            {
                Transform title = m_PageObject.transform.Find("title/title_label");
                title.localPosition = new Vector3(168.0f, -32.0f, -10.0f);
            }
        }
        
        MenuUtility.SetFooterText(FOOTER_TEXT_DECK_TOP);
        
        PlayAnimation(IN_ANIM_NAME, 0.01f);
    }
    
    void _ExitStateTopIn()
    {
    }
    
    void _UpdateStateTopIn()
    {
        // Stays in TOP_IN until the page's in animation has stopped.
        if (m_PageObject.animation.isPlaying == false)
        {
            _ChangeState(EDeckTopPageState.eSTATE_TOP_LOOP);
        }
    }
    
    void _InitStateTopLoop()
    {
        // Turns all camera masks on when the top screen accepts input; CONFIRM_IN turns the 2D
        // layer mask off again.
        CameraMask.Instance().CameraMaskAllOn();
    }
    
    void _ExitStateTopLoop()
    {
    }
    
    void _UpdateStateTopLoop()
    {
        _UpdateButtonState();
    }
    
    /// <summary>
    /// Plays the page's out animation and also closes m_DialogObject.
    /// </summary>
    void _InitStateTopOut()
    {
        PlayAnimation(OUT_ANIM_NAME, 0.01f);
        
        MenuUtility.CloseDialog(m_DialogObject, string.Empty);
    }
    
    void _ExitStateTopOut()
    {
        // Deletes the page object only after the out animation has ended and the state has moved
        // on.
        DeletePageObject();
    }
    
    void _UpdateStateTopOut()
    {
        if (m_PageObject.animation.isPlaying == false)
        {
            _ChangeState(EDeckTopPageState.eSTATE_NONE);
        }
    }
    
    void _InitStateConfirmIn()
    {
        m_DialogObject = MenuUtility.OpenDialog(CONFIRM_DIALOG_NAME,
                                         TextData.GetTextByID(CONFIRM_TITLE),
                                         TextData.GetTextByID(CONFIRM_TEXT),
                                         string.Empty);
        // Fills the card slots and sets m_TopTrans, which the CHANGE_PAGE states need later.
        _InitConfirmDialog(m_DialogObject);
        
        CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
    }
    
    void _ExitStateConfirmIn()
    {
    }
    
    void _UpdateStateConfirmIn()
    {
        // Input is handled only after the dialog's opening animation stops.
        if (m_DialogObject.animation.isPlaying == false)
        {
            _ChangeState(EDeckTopPageState.eSTATE_CONFIRM_LOOP);
        }
    }
    
    void _InitStateConfirmLoop()
    {
    }
    
    void _ExitStateConfirmLoop()
    {
    }
    
    void _UpdateStateConfirmLoop()
    {
        // Controls are checked in a fixed order, and each branch returns, so at most one action
        // runs per frame.
        CommonButton backButton = m_DialogObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
        // The device back button does the same as the dialog's back button: it returns to the top
        // screen's loop.
        if (backButton.isTap || Utility.PushBackButton())
        {
            backButton.ResetTap();
            SoundCommon.PlaySound("sound_sys_cancel", false);
            m_NextState = EDeckTopPageState.eSTATE_TOP_LOOP;
            _ChangeState(EDeckTopPageState.eSTATE_CONFIRM_OUT);
            return;
        }
        
        CommonButton yesButton = m_DialogObject.transform.FindChild("yes_btn").GetComponent<CommonButton>();
        if (yesButton.isTap)
        {
            yesButton.ResetTap();
            SoundCommon.PlaySound("sound_sys_decide", false);
            // The organized deck is stored before the dialog closes, and m_NextState sends
            // CONFIRM_OUT on to the result dialog.
            DeckData deckData = AutoDeckOrganize.OrganizeDeck(AutoDeckOrganize.EDeckOrganizeType.eTYPE_NONE);
            DataManager.Instance().deckDataManager.SetNewDeckData(deckData);
            m_NextState = EDeckTopPageState.eSTATE_RESULT_IN;
            _ChangeState(EDeckTopPageState.eSTATE_CONFIRM_OUT);
            return;
        }
        
        CommonButton noButton = m_DialogObject.transform.FindChild("no_btn").GetComponent<CommonButton>();
        if (noButton.isTap)
        {
            noButton.ResetTap();
            SoundCommon.PlaySound("sound_sys_cancel", false);
            m_NextState = EDeckTopPageState.eSTATE_TOP_LOOP;
            _ChangeState(EDeckTopPageState.eSTATE_CONFIRM_OUT);
            return;
        }
        
        // If GoNextPage returns false, the tap is still consumed but no sound plays and the state
        // does not change.
        CommonButton nextButton = m_DialogObject.transform.FindChild("btn_table/next_btn").GetComponent<CommonButton>();
        if (nextButton.isTap)
        {
            nextButton.ResetTap();
            
            if (DataManager.Instance().deckDataManager.GoNextPage())
            {
                SoundCommon.PlaySound("sound_sys_decide", false);
                m_IsGoNextPage = true;
                m_NextState = EDeckTopPageState.eSTATE_CONFIRM_LOOP;
                _ChangeState(EDeckTopPageState.eSTATE_CHANGE_PAGE_IN);
            }
            
            return;
        }
            
        CommonButton prevButton = m_DialogObject.transform.FindChild("btn_table/prev_btn").GetComponent<CommonButton>();
        if (prevButton.isTap)
        {
            prevButton.ResetTap();
            
            if (DataManager.Instance().deckDataManager.GoPrevPage())
            {
                SoundCommon.PlaySound("sound_sys_decide", false);
                m_IsGoNextPage = false;
                m_NextState = EDeckTopPageState.eSTATE_CONFIRM_LOOP;
                _ChangeState(EDeckTopPageState.eSTATE_CHANGE_PAGE_IN);
            }
            
            return;
        }
        
        // A left flick moves to the next page and a right flick to the previous one, matching the
        // buttons. The flick direction is cleared even when the page could not move.
        FlickObject flickObject = m_DialogObject.transform.FindChild("card_table").GetComponent<FlickObject>();
        if (flickObject.flickDir != FlickObject.EFlickDirType.eTYPE_NONE)
        {
            if (flickObject.flickDir == FlickObject.EFlickDirType.eTYPE_LEFT)
            {
                if (DataManager.Instance().deckDataManager.GoNextPage())
                {
                    SoundCommon.PlaySound("sound_sys_decide", false);
                    m_IsGoNextPage = true;
                    m_NextState = EDeckTopPageState.eSTATE_CONFIRM_LOOP;
                    _ChangeState(EDeckTopPageState.eSTATE_CHANGE_PAGE_IN);
                }
            }
            else if (flickObject.flickDir == FlickObject.EFlickDirType.eTYPE_RIGHT)
            {
                if (DataManager.Instance().deckDataManager.GoPrevPage())
                {
                    SoundCommon.PlaySound("sound_sys_decide", false);
                    m_IsGoNextPage = false;
                    m_NextState = EDeckTopPageState.eSTATE_CONFIRM_LOOP;
                    _ChangeState(EDeckTopPageState.eSTATE_CHANGE_PAGE_IN);
                }
            }
            
            flickObject.ResetFlickDir();
            
            return;
        }
    }
    
    void _InitStateConfirmOut()
    {
        // Starts the dialog's close animation; the object itself is destroyed on exit.
        MenuUtility.CloseDialog(m_DialogObject, string.Empty);
    }
    
    void _ExitStateConfirmOut()
    {
        GameObject.Destroy(m_DialogObject);
        m_DialogObject = null;
    }
    
    void _UpdateStateConfirmOut()
    {
        // m_NextState here is TOP_LOOP (back or no) or RESULT_IN (yes).
        if (m_DialogObject.animation.isPlaying == false)
        {
            _ChangeState(m_NextState);
        }
    }
    
    /// <summary>
    /// Slides the card table off screen in the direction of travel; CHANGE_PAGE_OUT slides it back
    /// in from the opposite side.
    /// </summary>
    void _InitStateChangePageIn()
    {
        if (m_IsGoNextPage)
        {
            m_TopTrans.gameObject.animation.Play(TO_LEFT_ANIM_NAME);
        }
        else
        {
            m_TopTrans.gameObject.animation.Play(TO_RIGHT_ANIM_NAME);
        }
    }
    
    void _ExitStateChangePageIn()
    {
    }
    
    void _UpdateStateChangePageIn()
    {
        // Waits for the slide-out clip before refreshing the contents.
        if (m_TopTrans.gameObject.animation.isPlaying == false)
        {
            _ChangeState(EDeckTopPageState.eSTATE_CHANGE_PAGE_LOOP);
        }
    }
    
    void _InitStateChangePageLoop()
    {
    }
    
    void _ExitStateChangePageLoop()
    {
    }
    
    void _UpdateStateChangePageLoop()
    {
        // Refreshes the card icons, page number and buttons while the table is off screen, then
        // moves on in the same frame.
        _UpdateConfirmDialog(m_DialogObject);
        _ChangeState(EDeckTopPageState.eSTATE_CHANGE_PAGE_OUT);
    }
    
    void _InitStateChangePageOut()
    {
        if (m_IsGoNextPage)
        {
            m_TopTrans.gameObject.animation.Play(FROM_RIGHT_ANIM_NAME);
        }
        else
        {
            m_TopTrans.gameObject.animation.Play(FROM_LEFT_ANIM_NAME);
        }
    }
    
    void _ExitStateChangePageOut()
    {
        // _ChangeState(m_NextState) evaluates its argument before this exit runs, so the saved
        // target (CONFIRM_LOOP) is still used before the field is cleared.
        m_NextState = EDeckTopPageState.eSTATE_NONE;
    }
    
    void _UpdateStateChangePageOut()
    {
        if (m_TopTrans.gameObject.animation.isPlaying == false)
        {
            _ChangeState(m_NextState);
        }
    }
    
    void _InitStateResultIn()
    {
        // Reuses m_DialogObject, which CONFIRM_OUT's exit has already destroyed and set to null.
        m_DialogObject = MenuUtility.OpenDialog(RESULT_DIALOG_NAME,
                                         TextData.GetTextByID(RESULT_TITLE),
                                         TextData.GetTextByID(RESULT_TEXT),
                                         string.Empty);
    }
    
    void _ExitStateResultIn()
    {
    }
    
    void _UpdateStateResultIn()
    {
        // Input is handled only after the result dialog's opening animation stops.
        if (m_DialogObject.animation.isPlaying == false)
        {
            _ChangeState(EDeckTopPageState.eSTATE_RESULT_LOOP);
        }
    }
    
    void _InitStateResultLoop()
    {
    }
    
    void _ExitStateResultLoop()
    {
    }
    
    void _UpdateStateResultLoop()
    {
        // OK only requests deck editing; the page stays in RESULT_LOOP until PlayOut moves it to
        // RESULT_OUT.
        CommonButton okButton = m_DialogObject.transform.FindChild("ok_btn").GetComponent<CommonButton>();
        if (okButton.isTap)
        {
            okButton.ResetTap();
            SoundCommon.PlaySound("sound_sys_decide", false);
            MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_DECK_EDIT, 0);
            return;
        }
    }
    
    void _InitStateResultOut()
    {
        // Plays the page's out animation and closes the result dialog together.
        PlayAnimation(OUT_ANIM_NAME, 0.01f);
        
        MenuUtility.CloseDialog(m_DialogObject, string.Empty);
    }
    
    void _ExitStateResultOut()
    {
        // Removes the page and the result dialog after the out animation, and resets m_NextState
        // as CHANGE_PAGE_OUT does.
        DeletePageObject();
        m_NextState = EDeckTopPageState.eSTATE_NONE;
        GameObject.Destroy(m_DialogObject);
        m_DialogObject = null;
    }
    
    void _UpdateStateResultOut()
    {
        // Waits on the page's animation, not the dialog's, and then moves to m_NextState, which
        // PlayOut set to eSTATE_NONE.
        if (m_PageObject.animation.isPlaying == false)
        {
            _ChangeState(m_NextState);
        }
    }

    /// <summary>
    /// Checks the top screen's buttons in order; the first one tapped wins and the method returns,
    /// so taps on later buttons stay set until a later frame.
    /// </summary>
    void _UpdateButtonState()
    {
        CommonButton backButton = m_PageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
        // The device back button counts as a tap on back_btn and returns to the my-page menu
        // state.
        if (backButton.isTap || Utility.PushBackButton())
        {
            backButton.ResetTap();
            SoundCommon.PlaySound("sound_sys_cancel", false);
            MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_MYPAGE, 0);
            return;
        }
        
        CommonButton editButton = m_PageObject.transform.FindChild("edit_btn").GetComponent<CommonButton>();
        if (editButton.isTap)
        {
            editButton.ResetTap();
            SoundCommon.PlaySound("sound_sys_decide", false);
            // During the tutorial, the tutorial is told to advance before deck editing is
            // requested.
            if (MenuManager.Instance().menuTutorial != null)
            {
                MenuManager.Instance().menuTutorial.isGoNextState = true;
            }
            MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_DECK_EDIT, 0);
            return;
        }
        
        CommonButton buildup = m_PageObject.transform.FindChild("buildup_btn").GetComponent<CommonButton>();
        if (buildup.isTap)
        {
            buildup.ResetTap();
            SoundCommon.PlaySound("sound_sys_decide", false);
            MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_DECK_BUILDUP, 0);
            return;
        }
        
        CommonButton evolution = m_PageObject.transform.FindChild("evolution_btn").GetComponent<CommonButton>();
        if (evolution.isTap)
        {
            evolution.ResetTap();
            SoundCommon.PlaySound("sound_sys_decide", false);
            MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_DECK_EVOLUTION, 0);
            return;
        }
        
        CommonButton sell = m_PageObject.transform.FindChild("sell_btn").GetComponent<CommonButton>();
        if (sell.isTap)
        {
            sell.ResetTap();
            SoundCommon.PlaySound("sound_sys_decide", false);
            MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_DECK_SELL, 0);
            return;
        }
        
        CommonButton having = m_PageObject.transform.FindChild("having_btn").GetComponent<CommonButton>();
        if (having.isTap)
        {
            having.ResetTap();
            SoundCommon.PlaySound("sound_sys_decide", false);
            MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_DECK_HAVING, 0);
            return;
        }
        
        CommonButton recommend = m_PageObject.transform.FindChild("recommend_btn").GetComponent<CommonButton>();
        if (recommend.isTap)
        {
            recommend.ResetTap();
            SoundCommon.PlaySound("sound_sys_decide", false);
            
            // Recommend is the only button that stays on this page; it opens the confirmation
            // dialog.
            _ChangeState(EDeckTopPageState.eSTATE_CONFIRM_IN);
            
            return;
        }
    }
    
    /// <summary>
    /// Sets up the confirm dialog: m_TopTrans is the card table that the page animations move, and
    /// card_00 under active_card is the source object for nine more slots.
    /// </summary>
    void _InitConfirmDialog(GameObject dialogObject)
    {
        m_TopTrans = dialogObject.transform.FindChild("card_table");
        Transform cardTable = dialogObject.transform.FindChild("card_table");
        Transform activeTrans = cardTable.FindChild("active_card");
        Transform passiveTrans = cardTable.FindChild("passive_card");
        Transform cardObject = activeTrans.FindChild("card_00");
        
        // i from 1 to 5 goes under active_card and 6 to 9 under passive_card. With card_00, that
        // makes six active slots (00 to 05) and four passive ones (06 to 09).
        for (int i = 1; i < 10; i++)
        {
            Transform parentTrans = null;
            if (i < 6)
            {
                parentTrans = activeTrans;
            }
            else
            {
                parentTrans = passiveTrans;
            }
            
            // D2 pads to two digits, e.g. i = 7 gives "card_07".
            string cardName = "card_" + i.ToString("D2");
            
            GameLoader.Instance().LoadObject(cardObject.gameObject, parentTrans, cardName);
        }
        
        // Fills the new slots with the current page's contents once they exist.
        _UpdateConfirmDialog(dialogObject);
    }

    /// <summary>
    /// Refreshes the dialog through DeckEditMain helpers; it runs when the dialog opens and again
    /// on each page change.
    /// </summary>
    void _UpdateConfirmDialog(GameObject dialogObject)
    {
        DeckEditMain.SetCardIcon(dialogObject.transform);
        DeckEditMain.SetPageNum(dialogObject.transform);
        DeckEditMain.SetButton(dialogObject.transform);
    }
}
