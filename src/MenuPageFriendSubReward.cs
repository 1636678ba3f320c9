/*
 * Shows the invite reward screen through the parent's REWARD_IN, REWARD_LOOP and REWARD_OUT
 * states, dispatched from InitStateSub, UpdateSub and ExitStateSub by m_parent.State. Entering
 * finds or loads the bonus page, shows the first present card's small image, its name and the
 * message texts, then plays the in animation. The loop waits for OK and sends the parent to the
 * invite screen. Leaving plays the out animation, and the page object kept on the parent is
 * destroyed once the parent moves on to NextState.
 */
using UnityEngine;

public class MenuPageFriendSubReward : MenuPageFriendSub {

    private MenuPageFriend m_parent;

    /// <summary>
    /// Reset on every state entry and increased by the frame time in UpdateSub.
    /// </summary>
    private float m_Time;

    private const string REWARD_OBJECT_NAME = "friend/friend_invite_bonus";
    private const int PRESENT_MESSAGE_TEXT  =169011;
    private const int REWARD_TITLE_TEXT = 169012;
    private const int REWARD_MESSAGE_TEXT = 150021;

    #region MenuPageSub Methods

    public MenuPageFriendSubReward(MenuPageFriend parent) {

        m_parent = parent;

        m_Time = 0f;
    }

    public override void InitStateSub() {

        m_Time = 0f;

        switch(m_parent.State) {
            case MenuPageFriend.EFriendPageState.eSTATE_REWARD_IN: _InitStateRewardIn(); break;
            case MenuPageFriend.EFriendPageState.eSTATE_REWARD_LOOP: _InitStateRewardLoop(); break;
            case MenuPageFriend.EFriendPageState.eSTATE_REWARD_OUT: _InitStateRewardOut(); break;
        }
    }

    public override void ExitStateSub() {

        switch(m_parent.State) {
            case MenuPageFriend.EFriendPageState.eSTATE_REWARD_IN: _ExitStateRewardIn(); break;
            case MenuPageFriend.EFriendPageState.eSTATE_REWARD_LOOP: _ExitStateRewardLoop(); break;
            case MenuPageFriend.EFriendPageState.eSTATE_REWARD_OUT: _ExitStateRewardOut(); break;
        }
    }

    public override void UpdateSub() {

        switch(m_parent.State) {
            case MenuPageFriend.EFriendPageState.eSTATE_REWARD_IN: _UpdateStateRewardIn(); break;
            case MenuPageFriend.EFriendPageState.eSTATE_REWARD_LOOP: _UpdateStateRewardLoop(); break;
            case MenuPageFriend.EFriendPageState.eSTATE_REWARD_OUT: _UpdateStateRewardOut(); break;
        }

        m_Time += Time.deltaTime;
    }

    #endregion

    private void _InitStateRewardIn() {

        // Same lookup order as the other friend screens: the parent's object, then a scene object
        // by name, then the prefab.
        if(m_parent.PageObject == null) {
            
            m_parent.PageObject = GameObject.Find(REWARD_OBJECT_NAME);
            if(m_parent.PageObject == null) {
                m_parent.PageObject = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/friend/friend_invite_bonus", MenuManager.Instance().uiPanel, REWARD_OBJECT_NAME);
            }
        }

        if(m_BgObject == null) {

            m_BgObject = GameObject.Find("menu_bg");
            if(m_BgObject == null) {
                m_BgObject = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/menu_bg", MenuManager.Instance().uiPanel, "menu_bg");
            }
        }

        //受け取るカードのアイコンを隠す
        Transform chara = m_parent.PageObject.transform.FindChild("table_top/entry_table/icon_image");
        chara.gameObject.SetActive(false);

        CardData card = new CardData();
        // Only the first present card id is shown, so presentCardId must have at least one entry.
        card.SetCardData(m_parent.presentCardId[0], -1, 1);
        Transform ierarchy = m_parent.PageObject.transform.FindChild("table_top/entry_table");
        card.SetSmallCardImage(ierarchy.gameObject);

        // The card name is followed directly by the message text, with no separator added.
        string rewardCardText = card.databaseCard.cardName + TextData.GetTextByID(REWARD_MESSAGE_TEXT);
        MenuUtility.SetText(m_parent.PageObject.name + "/table_top/entry_table/text_inner", rewardCardText);
        MenuUtility.SetText(m_parent.PageObject.name + "/table_top/entry_table/text_title", TextData.GetTextByID(REWARD_TITLE_TEXT));
        MenuUtility.SetText(m_parent.PageObject.name + "/table_top/serif_table/text", TextData.GetTextByID(PRESENT_MESSAGE_TEXT));

        m_parent.PageObject.animation.Play("menu_in");
    }

    private void _ExitStateRewardIn() { 
    }

    private void _UpdateStateRewardIn() {

        // Moves to REWARD_LOOP on the first frame the in animation is no longer playing.
        if(!m_parent.pageObject.animation.isPlaying) {
            m_parent._ChangeState(MenuPageFriend.EFriendPageState.eSTATE_REWARD_LOOP);
        }
    }

    private void _InitStateRewardLoop() {
    }

    private void _ExitStateRewardLoop() { 
    }

    private void _UpdateStateRewardLoop() {

        CommonButton nextBtn = m_parent.PageObject.transform.FindChild("table_top/ok_btn").GetComponent<CommonButton>();
        // OK is the only input handled here. The hardware back key is not checked.
        if (nextBtn.isTap) {
            nextBtn.ResetTap();

            SoundCommon.PlaySound("sound_sys_decide");
            m_parent.GoInvite();
            return;
        }
    }

    private void _InitStateRewardOut() {

        m_parent.PageObject.animation.Play("menu_out");

    }

    private void _ExitStateRewardOut() {

        // Runs on leaving REWARD_OUT. Clearing the parent's reference makes the next screen's in
        // state find or load its own page.
        Object.Destroy(m_parent.PageObject);
        m_parent.PageObject = null;
    }

    private void _UpdateStateRewardOut() {

        // Waits for the out animation to end before moving to whatever state the parent queued in
        // NextState.
        if(!m_parent.pageObject.animation.isPlaying) {

            m_parent._ChangeState(m_parent.NextState);
        }
    }





}
