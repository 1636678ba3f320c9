/*
 * Drives the friend card detail screen through the parent's DETAIL_IN, DETAIL_LOOP and DETAIL_OUT
 * states. The parent calls InitStateSub, UpdateSub and ExitStateSub, and each one switches on
 * m_parent.State to the matching private handler. Entering finds or loads the card detail page,
 * fills it from the selected friend's card and plays the in animation. The loop polls the back and
 * center buttons and returns to the friend page. Leaving plays the out animation, and the page
 * object kept on the parent is destroyed once the parent moves on.
 */
using UnityEngine;

public class MenuPageFriendSubDetail : MenuPageFriendSub {

    private MenuPageFriend m_parent;

    /// <summary>
    /// Reset to zero on every state entry and increased by the frame time in UpdateSub, so it holds
    /// the seconds spent in the current state.
    /// </summary>
    private float m_Time;

    private const string DETAIL_OBJECT_NAME = "common/card_detail";
    private const int FOOTER_FRIEND_DETAIL = 112038;

    #region MenuPageSub Methods

    public MenuPageFriendSubDetail(MenuPageFriend parent) {

        m_parent = parent;

        m_Time = 0f;
    }

    public override void InitStateSub() {

        m_Time = 0f;

        switch(m_parent.State) {
            case MenuPageFriend.EFriendPageState.eSTATE_DETAIL_IN: _InitStateDetailIn(); break;
            case MenuPageFriend.EFriendPageState.eSTATE_DETAIL_LOOP: _InitStateDetailLoop(); break;
            case MenuPageFriend.EFriendPageState.eSTATE_DETAIL_OUT: _InitStateDetailOut(); break;
        }
    }

    public override void ExitStateSub() {

        switch(m_parent.State) {
            case MenuPageFriend.EFriendPageState.eSTATE_DETAIL_IN: _ExitStateDetailIn(); break;
            case MenuPageFriend.EFriendPageState.eSTATE_DETAIL_LOOP: _ExitStateDetailLoop(); break;
            case MenuPageFriend.EFriendPageState.eSTATE_DETAIL_OUT: _ExitStateDetailOut(); break;
        }
    }

    public override void UpdateSub() {

        switch(m_parent.State) {
            case MenuPageFriend.EFriendPageState.eSTATE_DETAIL_IN: _UpdateStateDetailIn(); break;
            case MenuPageFriend.EFriendPageState.eSTATE_DETAIL_LOOP: _UpdateStateDetailLoop(); break;
            case MenuPageFriend.EFriendPageState.eSTATE_DETAIL_OUT: _UpdateStateDetailOut(); break;
        }

        // The handlers run before this, so on the first update after entry they still see zero.
        m_Time += Time.deltaTime;
    }

    #endregion

    private void _InitStateDetailIn() {

        // A page object the parent already holds, or one already in the scene, is reused before
        // the prefab is loaded, so re-entering does not make a second copy. The background object
        // uses the same lookup order.
        if(m_parent.PageObject == null) {
            
            m_parent.PageObject = GameObject.Find(DETAIL_OBJECT_NAME);
            if(m_parent.PageObject == null) {
                m_parent.PageObject = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/common/card_detail", MenuManager.Instance().uiPanel, DETAIL_OBJECT_NAME);
            }
        }

        if(m_BgObject == null) {

            m_BgObject = GameObject.Find("menu_bg");
            if(m_BgObject == null) {
                m_BgObject = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/menu_bg", MenuManager.Instance().uiPanel, "menu_bg");
            }
        }

        _MakeCardDetail();
        
        MenuUtility.SetFooterText(FOOTER_FRIEND_DETAIL);

        m_parent.PageObject.animation.Play("menu_in");
    }

    private void _ExitStateDetailIn() { 
    }

    private void _UpdateStateDetailIn() {

        // Stays in DETAIL_IN until the in animation stops, then hands over to the loop state.
        if(!m_parent.PageObject.animation.isPlaying) {
            m_parent._ChangeState(MenuPageFriend.EFriendPageState.eSTATE_DETAIL_LOOP);
        }
    }

    private void _InitStateDetailLoop() {
    }

    private void _ExitStateDetailLoop() { 
    }

    private void _UpdateStateDetailLoop() {

        CommonButton backBtn = m_parent.PageObject.transform.Find("back_btn").GetComponent<CommonButton>();
        // The hardware back key counts only while no dialog is open. Both buttons lead to the same
        // BackFromDetail call and differ only in the sound they play.
        if (backBtn.isTap || (Utility.PushBackButton() && m_parent.dialogObject == null)) {
            backBtn.ResetTap();

            SoundCommon.PlaySound("sound_sys_cancel");
            MenuManager.Instance().friendPage.BackFromDetail();
        }

        CommonButton centerbtn = m_parent.PageObject.transform.Find("scroll_panel" + "/" + "center_btn").GetComponent<CommonButton>();
        if (centerbtn.isTap) {
            centerbtn.ResetTap();

            SoundCommon.PlaySound("sound_sys_decide");
            MenuManager.Instance().friendPage.BackFromDetail();
        }
    }

    private void _InitStateDetailOut() {

        m_parent.PageObject.animation.Play("menu_out");
    }

    private void _ExitStateDetailOut() {

        // Runs on leaving DETAIL_OUT, after the update has moved the parent to NextState. Clearing
        // the reference makes the next in state find or load a page again.
        Object.Destroy(m_parent.PageObject);
        m_parent.PageObject = null;
    }

    private void _UpdateStateDetailOut() {

        if(!m_parent.PageObject.animation.isPlaying) {

            m_parent._ChangeState(m_parent.NextState);
        }
    }
    private void _MakeCardDetail()
    {
        CardData card = new CardData();

        PlayerData pd = DataManager.Instance().playerData;

        card.databaseCard = null;
        for (int i = 0; i < pd.databaseCardAll.Length; i++)
        {

            // Linear search of the player's full card database by id. If nothing matches,
            // databaseCard stays null.
            if (m_parent.SelectedCard== pd.databaseCardAll[i].cardId)
            {
                card.databaseCard = pd.databaseCardAll[i];
                break;
            }
        }

        // Level and skill values come from the friend entry at SelectedCardNo, while the
        // definition came from SelectedCard, so both must refer to the same friend card.
        card.level = m_parent.FriendInfo[m_parent.SelectedCardNo].cardLevel;
        card.skillLevel = m_parent.FriendInfo[m_parent.SelectedCardNo].skillLevel;
        card.skillExp = m_parent.FriendInfo[m_parent.SelectedCardNo].skillExp;
        card.CalcParam();
        // Only the middle button slot is filled, with type OK.
        MenuCardDetail.ShowCardDetail(card, MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_OK, 
                                        MenuCardDetail.EButtonType.eTYPE_NONE, null);
    }
}
