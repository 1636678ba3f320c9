/*
 * Runs the friend invite screen through the parent's INVITE_IN, INVITE_LOOP and INVITE_OUT states,
 * dispatched from InitStateSub, UpdateSub and ExitStateSub by m_parent.State. Entering finds or
 * loads the invite page and lays out its scrolling sections. It fills them with the player's
 * invite id, success count, campaign period, reward cards and notice text. Each loop frame handles
 * at most one tap; on frames with no tap it advances the shared large banner's load state. Leaving
 * plays the out animation, destroys the page and stops the banner texture load. The banner state
 * lives in the data manager, not on this page.
 */
using System;
using UnityEngine;

public class MenuPageFriendSubInvite : MenuPageFriendSub {

    private MenuPageFriend m_parent;

    /// <summary>
    /// Reset on every state entry and increased by the frame time in UpdateSub.
    /// </summary>
    private float m_Time;

    //シェアー
    private UniShareSample m_share;

    /// <summary>
    /// Written only as false in the back-button path, just before being passed to GoTop.
    /// </summary>
    private bool m_route;

    /// <summary>
    /// Positions in the dash-separated inviteText list read by _GetInviteText: title first, then
    /// text, then number.
    /// </summary>
    private enum EInviteTextType {
        eTYPE_NONE = -1,
        eTYPE_TITLE = 0,
        eTYPE_TEXT,
        eTYPE_NUM,
    }

    private const string INVITE_OBJECT_NAME = "friend/friend_invite";
    private const int TITLE_FRIEND_INVITE = 169005;
    private const int FOOTER_FRIEND_INVITE = 112050;
    private const int REWARD_TITLE_TEXT = 169018;
    private const int INVITE_SUCCESS_NUM = 169016;
    private const int INVITE_PERIOD_TEXT = 169017;
    private const int ANNOUNCE_TITLE_TEXT = 169019;

    #region MenuPageSub Methods

    public MenuPageFriendSubInvite(MenuPageFriend parent) {

        m_parent = parent;

        m_Time = 0f;
    }

    public override void InitStateSub() {

        m_Time = 0f;

        switch(m_parent.State) {
            case MenuPageFriend.EFriendPageState.eSTATE_INVITE_IN: _InitStateInviteIn(); break;
            case MenuPageFriend.EFriendPageState.eSTATE_INVITE_LOOP: _InitStateInviteLoop(); break;
            case MenuPageFriend.EFriendPageState.eSTATE_INVITE_OUT: _InitStateInviteOut(); break;
        }
    }

    public override void ExitStateSub() {

        switch(m_parent.State) {
            case MenuPageFriend.EFriendPageState.eSTATE_INVITE_IN: _ExitStateInviteIn(); break;
            case MenuPageFriend.EFriendPageState.eSTATE_INVITE_LOOP: _ExitStateInviteLoop(); break;
            case MenuPageFriend.EFriendPageState.eSTATE_INVITE_OUT: _ExitStateInviteOut(); break;
        }
    }

    public override void UpdateSub() {

        switch(m_parent.State) {
            case MenuPageFriend.EFriendPageState.eSTATE_INVITE_IN: _UpdateStateInviteIn(); break;
            case MenuPageFriend.EFriendPageState.eSTATE_INVITE_LOOP: _UpdateStateInviteLoop(); break;
            case MenuPageFriend.EFriendPageState.eSTATE_INVITE_OUT: _UpdateStateInviteOut(); break;
        }

        m_Time += Time.deltaTime;
    }

    #endregion

    private void _InitStateInviteIn() {

        // Lookup order is the parent's page object, then a scene object by name, then the prefab,
        // which keeps a single instance of the page.
        if(m_parent.PageObject == null) {
            
            m_parent.PageObject = GameObject.Find(INVITE_OBJECT_NAME);
            if(m_parent.PageObject == null) {
                m_parent.PageObject = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/friend/friend_invite", MenuManager.Instance().uiPanel, INVITE_OBJECT_NAME);
            }
        }

        if(m_BgObject == null) {

            m_BgObject = GameObject.Find("menu_bg");
            if(m_BgObject == null) {
                m_BgObject = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/menu_bg", MenuManager.Instance().uiPanel, "menu_bg");
            }
        }

        // Layout and content are built before the title, the footer and the in animation, so the
        // page is already filled when it slides in.
        _MakeInvitePage();

        MenuUtility.SetText("title" + "/" + "title_label", TextData.GetTextByID(TITLE_FRIEND_INVITE), m_parent.PageObject);

        MenuUtility.SetFooterText(FOOTER_FRIEND_INVITE);
        m_parent.PageObject.animation.Play("menu_in");
    }

    private void _ExitStateInviteIn() { 
    }

    private void _UpdateStateInviteIn() {

        // Moves to INVITE_LOOP on the first frame the in animation is no longer playing.
        if(!m_parent.pageObject.animation.isPlaying) {
            m_parent._ChangeState(MenuPageFriend.EFriendPageState.eSTATE_INVITE_LOOP);
        }
    }

    private void _InitStateInviteLoop() {
    }

    private void _ExitStateInviteLoop() { 
    }

    private void _UpdateStateInviteLoop() {

        //バックボタン
        CommonButton backBtn = m_parent.pageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
        // Checks run in this order: back, ID input, the two share buttons, the banners, then
        // dialog OK. Each returns after handling its tap, so only one action happens per frame,
        // and the banner update at the end runs only on frames with no tap. The hardware back key
        // is ignored while a dialog is open.
        if (backBtn.isTap || (Utility.PushBackButton() && m_parent.dialogObject == null)) {
            m_route = false;
            backBtn.ResetTap();

            SoundCommon.PlaySound("sound_sys_cancel");
            m_parent.GoTop(m_route);
            return;
        }

        //IDのインプットボタン
        CommonButton inputBtn = m_parent.pageObject.transform.FindChild("scroll_panel" + "/" + "input_table/input_btn").GetComponent<CommonButton>();
        if (inputBtn.isTap) {
            inputBtn.ResetTap();

            SoundCommon.PlaySound("sound_sys_decide");
            //入力されたものでダイアログを出す
            UILabel IDInputLabel = m_parent.PageObject.transform.FindChild("scroll_panel" + "/" + 
                                                                           "input_table/input_form/" + "Label").GetComponent<UILabel>();
            // The entered id is handed, as the label's current text, to a MenuPageFriendMono on a
            // new GameObject through SendMessage.
            GameObject gameObject = new GameObject();
            gameObject.AddComponent<MenuPageFriendMono>().SendMessage("ConfirmInviteId", IDInputLabel.text);
            return;
        }

        //Twitter招待ボタン
        CommonButton tButton = m_parent.pageObject.transform.FindChild("scroll_panel" + "/" + "invite_btn_table/t_btn").GetComponent<CommonButton>();
        if (tButton.isTap)
		{
            tButton.ResetTap();

            SoundCommon.PlaySound("sound_sys_decide");
            // Flags on the share singleton mark the share as an invite rather than a quest before
            // the share call. Both share buttons set them the same way.
            UniShareSample.Instance.isQuest = false;
            UniShareSample.Instance.isInvite = true;
            UniShareSample.Instance.TencentWeiboShare();
            return;
		}

        //Sina招待ボタン
        CommonButton sButton = m_parent.pageObject.transform.FindChild("scroll_panel" + "/" + "invite_btn_table/s_btn").GetComponent<CommonButton>();
        if (sButton.isTap)
		{
            sButton.ResetTap();

            SoundCommon.PlaySound("sound_sys_decide");
            UniShareSample.Instance.isQuest = false;
            UniShareSample.Instance.isInvite = true;
            UniShareSample.Instance.SinaWeiboShare();
            return;
		}

        // バナー
        for (int i = 0; i < 2; ++i) {
            CommonButton table = m_parent.pageObject.transform.FindChild("scroll_panel" + "/" + "banner_" + i.ToString("D2") + "/" + "banner_image").GetComponent<CommonButton>();
            if (table.isTap) {
                table.ResetTap();

                if(m_parent.bannerData.IsAbleChangePage()) {
                    SoundCommon.PlaySound("sound_sys_decide");
                }

                m_parent.bannerData.GoLinkPage();
                return;
            }
        }

        //Dialog
        if(m_parent.dialogObject != null) {
            CommonButton table = m_parent.dialogObject.transform.FindChild("ok_btn").GetComponent<CommonButton>();
            if(table) {
                if(table.isTap) {
                    table.ResetTap();
                    SoundCommon.PlaySound("sound_sys_decide");
                    MenuUtility.CloseDialog(m_parent.dialogObject, string.Empty);
                    return;
                }
            }
        }
        
        // Runs on every idle frame, so the banners switch from the default image once the texture
        // load completes.
        _SetBannerImage();
    }

    private void _InitStateInviteOut() {

        m_parent.PageObject.animation.Play("menu_out");

    }

    private void _ExitStateInviteOut() {

        UnityEngine.Object.Destroy(m_parent.PageObject);
        m_parent.PageObject = null;
        // Stops any banner texture load started by _SetBannerImage, since the page it would fill
        // is gone.
        DataManager.Instance().infoDataManager.largeBannerData.StopLoadTexture();
    }

    private void _UpdateStateInviteOut() {

        if(!m_parent.pageObject.animation.isPlaying) {

            m_parent._ChangeState(m_parent.NextState);
        }
    }

    /// <summary>
    /// Lays the sections out from top to bottom using a running posY. Trace: banner_00 goes at 130,
    /// and invite_btn_table at a fixed -65, which replaces the -45 computed just before. Then
    /// explain_table goes at -65-310+30 = -345, success_table at -580, banner_01 at -770 and
    /// reward_table at -980. After that posY drops to -1100, and by a further 150 for each extra
    /// reward row, so with three rows the announce table sits at -1400.
    /// </summary>
    private void _MakeInvitePage()
    {
        Transform scrollTable = m_parent.pageObject.transform.FindChild("scroll_panel");

        int posY = 130;

        //バナー
        
        DataManager.Instance().infoDataManager.largeBannerData.state = BannerData.EBannerState.eSTATE_NONE;
        _SetBannerImage();

        Transform banner = scrollTable.FindChild("banner_00");
        banner.localPosition = new Vector3(0f, posY, 0f);
        posY -= 175;

        //招待IDテーブル
        Transform inviteBtnTable = scrollTable.FindChild("invite_btn_table");
        posY = -65;
        inviteBtnTable.localPosition = new Vector3(0f, posY, 0f);
        Transform invateNum = inviteBtnTable.FindChild("invite_id/invite_num");

        UILabel idLabel = invateNum.GetComponent<UILabel>();
        // Appends the id to whatever text the label already holds in the prefab rather than
        // replacing it.
        idLabel.text += DataManager.Instance().playerData.inviteId;
        posY -= 310;

        //説明テーブル
        Transform exPlainTable = scrollTable.FindChild("explain_table");
        MenuUtility.SetText("text", TextData.GetTextByID(169029), exPlainTable.gameObject);

        posY += 30;
        exPlainTable.localPosition = new Vector3(0f, posY, 0f);
        posY -= 235;

        //成功テーブル
        Transform successTable = scrollTable.FindChild("success_table");
        successTable.localPosition = new Vector3(0f, posY, 0f);
        posY -= 190;

        //成功数
        string successNumText = TextData.GetTextByID(INVITE_SUCCESS_NUM);

        //<NUM>
        successNumText = Utility.ConvertTagToString(successNumText, m_parent.successNum.ToString(), ETagType.eTAG_STRING, 0);
        MenuUtility.SetText(successTable.name + "/" + "success_num", successNumText);

        // Only parts 1 and 2 of each dash-split date are used. int.Parse drops leading zeros, so
        // parts 03 and 07 give 3/7; a non-numeric part throws.
        string[] start = m_parent.startDate.Split(new char[]{ '-' });
        string[] end = m_parent.endDate.Split(new char[]{ '-' });

        //表示用フォーマットにする
        string startText = int.Parse(start[1]) + "/" + int.Parse(start[2]);
        string endText = int.Parse(end[1]) + "/" + int.Parse(end[2]);

        string periodText = TextData.GetTextByID(INVITE_PERIOD_TEXT);
        // <START>
        periodText = Utility.ConvertTagToString(periodText, startText, ETagType.eTAG_STRING, 0);
        // <END>
        periodText = Utility.ConvertTagToString(periodText, endText, ETagType.eTAG_STRING, 0);
        MenuUtility.SetText(successTable.name + "/" + "period", periodText);

        //バナー
        Transform banner1 = scrollTable.FindChild("banner_01");
        banner1.localPosition = new Vector3(0f, posY, 0f);
        posY -= 210;

        //報酬テーブル
        Transform rewardTable = scrollTable.FindChild("reward_table");
        rewardTable.localPosition = new Vector3(0f, posY, 0f);

        posY -= 120;
        // Needs at least one reward entry, since table00 is always read for index 0. Each further
        // row clones table00 under the same parent as table01, table02 and so on, and is then
        // found again by that name.
        int rewardRow = m_parent.rewardInfo.Count;
        //複数の場合は、table_00を複製
        Transform[] prevTable = new Transform[rewardRow];
        prevTable[0] = rewardTable.FindChild("table00");
        for (int i = 1; i < rewardRow; ++i)
        {
            string name = "table" + i.ToString("00");
            GameLoader.Instance().LoadObject(prevTable[0].gameObject, prevTable[0].transform.parent, name);
            prevTable[i] = rewardTable.FindChild(name);
            posY -= 150;
        }

        //それぞれに合わせた値を代入していく
        for (int i = 0; i < rewardRow; ++i)
        {
            string tableName = "table" + i.ToString("00");
            // Each row's text is the reward title with its success count filled in, then the
            // card's rarity, then its name, each on its own line.
            string rewardTitleText =  TextData.GetTextByID(REWARD_TITLE_TEXT) + "\n";

            //<NUM>
            MenuPageFriend.RewardInfo info =  m_parent.rewardInfo[i];
            rewardTitleText = Utility.ConvertTagToString(rewardTitleText, info.successNum.ToString(), ETagType.eTAG_STRING, 0);

            CardData card = new CardData();
            card.SetCardData(m_parent.rewardInfo[i].cardId, -1, 1);

            string rarityText = card.GetRarityString() + "\n";
            MenuUtility.SetText(tableName + "/text", rewardTitleText + rarityText + card.databaseCard.cardName);

            //スタンプ交換済みかどうか
            Transform stampImage = prevTable[i].FindChild("stamp_image");
            // The stamp shows only for rewards already received.
            stampImage.gameObject.SetActive(m_parent.rewardInfo[i].isGet);

            //カード画像
            card.SetSmallCardImage(prevTable[i].gameObject, false);
            //覆い被さっている要らない画像を消す
            Transform dist = prevTable[i].FindChild("icon_image");
            dist.gameObject.SetActive(false);
        }

        Transform announceTable = scrollTable.FindChild("announce_table");
        announceTable.localPosition = new Vector3(0f, posY, 0f);
        MenuUtility.SetText("scroll_panel" + "/" + "announce_table/title", TextData.GetTextByID(ANNOUNCE_TITLE_TEXT), m_parent.PageObject);

        //表示テキスト
        string announceText = TextData.GetTextByID(169000);
        MenuUtility.SetText("scroll_panel" + "/" + "announce_table/text", announceText, m_parent.PageObject);

        // The announce frame is stretched to fit the text. The middle image's y scale is the label
        // scale × 0.8 × the line count, and the bottom image is moved down by the same amount.
        // With scale 20 and 3 lines, 20 × 0.8 × 3 = 48, so the middle becomes 562 × 48 and the
        // bottom sits at y -48.
        int lineNum = MenuUtility.GetLineNum(announceTable.name + "/" + "text");

        Transform announeLabelTable = announceTable.FindChild("text");
        float scale = announeLabelTable.localScale.x;
        float lineScale = scale * 0.8f * lineNum;
        Transform space = announceTable.FindChild("table_image" + "/" + "table_middle");
        space.localScale = new Vector3(562f, lineScale, 1f);

        Transform bottom = announceTable.FindChild("table_image" + "/" + "table_bottom");
        bottom.localPosition = new Vector3(0f, -lineScale, 0f);
    }

    /// <summary>
    /// Splits inviteText on '-' into text ids and returns the text for the id at the enum's
    /// position, or null if any part is not an integer. With 10-20-30, eTYPE_TEXT (1) gives the
    /// text for id 20.
    /// </summary>
    private string _GetInviteText(EInviteTextType type) {
        string[] text = m_parent.inviteText.Split(new char[]{ '-' });

        int[] index = new int[text.Length];
        for(int i = 0; i < index.Length; ++i) {
            if(!int.TryParse(text[i], out index[i])) {
                return null;
            }
        }

        string ret = TextData.GetTextByID(index[(int)type]);
        return ret;
    }

    /// <summary>
    /// Advances the shared large banner. In NONE it shows the defaults and starts loading. In
    /// COMPLETE it puts the loaded image on both banners and moves to SHOW, so this happens once.
    /// Any other state leaves the banners unchanged.
    /// </summary>
    private void _SetBannerImage() {

        BannerData bannerData = DataManager.Instance().infoDataManager.largeBannerData;
    
        switch(bannerData.state) {
        case BannerData.EBannerState.eSTATE_NONE:
            _SetDefaultBanner();
            bannerData.LoadTexture();
            break;

        case BannerData.EBannerState.eSTATE_COMPLETE:
            for(int i = 0; i < 2; ++i) {
                Transform tableImage = m_parent.pageObject.transform.FindChild("scroll_panel" + "/" + "banner_" + i.ToString("D2") + "/" + "banner_image");
                // The texture comes from largeBannerData, while the sprite name comes from the
                // parent's bannerData.
                BannerData.SetBannerImage(tableImage, bannerData, m_parent.bannerData.spriteName);
                
            }

            bannerData.state = BannerData.EBannerState.eSTATE_SHOW;
            break;

        }
    }

    /// <summary>
    /// Puts the default image on both banner slots while the texture loads.
    /// </summary>
    private void _SetDefaultBanner() {

        for(int i = 0; i < 2; ++i) {
            Transform tableImage = m_parent.pageObject.transform.FindChild("scroll_panel" + "/" + "banner_" + i.ToString("D2") + "/" + "banner_image");
            BannerData.SetDefaultBannerImage(tableImage, true);
        }
    }
}
