/*
 * Drives a menu page that lists VIP levels as ten scrolling blocks and can open a detail view for
 * a block's card reward. A small state machine runs it: PlayIn picks the first state, Update runs
 * the current state's update each frame, and every switch goes through _ChangeState, which runs
 * the old state's exit before the new state's init. Entering VIP_IN loads the page and background,
 * captures scroll geometry, then builds the blocks from VIPDetails and curVIPDate. LOOP polls
 * buttons, CARD_DETAIL swaps the page for a card detail prefab, and OUT plays the exit animation
 * and tears the page down.
 */
using UnityEngine;
public class MenuPageVIPDetail : MenuPageBase
{
    public enum EVIPPageState
    {
        /// <summary>
        /// NONE is -1 so that VIP_IN is 0, which is what PlayIn's default index casts to.
        /// </summary>
        eSTATE_NONE = -1,
        eSTATE_VIP_IN,
        eSTATE_VIP_LOOP,
        eSTATE_VIP_OUT,
        eSTATE_VIP_CARD_DETAIL,

        /// <summary>
        /// Count of real states, not a state the switches handle.
        /// </summary>
        eSTATE_NUM,
    }

    /// <summary>
    /// Current state; only _ChangeState writes it, so exit and init hooks always run in pairs.
    /// </summary>
    private EVIPPageState m_State = EVIPPageState.eSTATE_NONE;
    /// <summary>
    /// Seconds spent in the current state; _InitState zeroes it and _UpdateState adds the frame
    /// time after each state update.
    /// </summary>
    private float m_Time = 0.0f;
    private DatabaseVIP[] m_DatabaseVIP = null;

    private Transform m_PanelTrans = null;
    private Transform m_GridTrans = null;
    private BoxCollider m_Collider = null;
    private Vector3 m_BasicPosition = new Vector3();
    /// <summary>
    /// Clip range of the scroll panel at load, restored by GoVIPTop.
    /// </summary>
    private Vector4 m_BasicClipRange = new Vector4();
    
    /// <summary>
    /// Ten slots, where index i feeds the block named credit_text_ plus (i+1) in three digits, so
    /// slot 0 fills credit_text_001.
    /// </summary>
    public VIPDetail[] VIPDetails = new VIPDetail[10];
    public VIPDetail curVIPDate = null;             //現在のVIPデータ
    public CardData curCardData = null;              //現在のカード
    public CardData nextCardData = null;             //次のカード
    
    const string VIP_OBJECT_NAME    = "vip/vipdetail";
    const string BG_NAME            = "menu_bg";
    const string IN_ANIM_NAME       = "menu_in";
    const string OUT_ANIM_NAME      = "menu_out";

    const int VIP_TITLE = 112033;
    const int FOOTER_TEXT_VIP = 112031;
    const int VIP_MONEY = 33221605;

    //カード詳細用ここから
    public const string DETAIL_OBJECT_NAMAE = "common/card_detail";

    private CardData m_selectedCard = null;                     //カードデータ
    private bool isCurCard = false;                             //現在のカードか
    private int m_uniqueId = -1;
    public bool CardDetailflag = false;
    /// <summary>
    /// Card id chosen in the loop state by a card tap and consumed by _InitStateDetailLoop.
    /// </summary>
    private int cardId = -1;

    public MenuPageVIPDetail()
    {
        m_State = EVIPPageState.eSTATE_NONE;
        m_Time = 0.0f;
    }

    ~MenuPageVIPDetail()
    {

    }

    public override void Update()
    {
        _UpdateState();
    }

    //--------------------------------------------------------
    public override void PlayIn( int pageStateIndex = 0 )
    {
        // The int is cast straight to the enum, so 0 enters VIP_IN and 3 enters CARD_DETAIL.
        _ChangeState( (EVIPPageState)pageStateIndex );
    }

    public override void PlayOut()
    {
        // Only the loop state can start the exit; calls in any other state are ignored.
        switch (m_State) {
        case EVIPPageState.eSTATE_VIP_LOOP:
            _ChangeState( EVIPPageState.eSTATE_VIP_OUT );
            break;
        }
    }

    public override bool IsObjectDestroy()
    {
        return ( m_PageObject == null );
    }

    public override bool IsPlayIn()
    {
        // True only during VIP_IN, which lasts a single Update because its update switches to LOOP
        // at once.
        if( m_State == EVIPPageState.eSTATE_VIP_IN ){
            return true;
        }

        return false;
    }

    public override bool IsPlayOut()
    {
        if( m_State == EVIPPageState.eSTATE_VIP_OUT ){
            return true;
        }

        return false;
    }

    //--------------------------------------------------------
    private void _ChangeState( EVIPPageState state )
    {
        // The old state's exit must run while m_State still names it, because _ExitState
        // dispatches on m_State.
        _ExitState();

        m_State = state;

        _InitState();
    }

    //初期化
    private void _InitState()
    {
        m_Time = 0.0f;

        switch( m_State ){
        case EVIPPageState.eSTATE_VIP_IN:       _InitStateVIPIn();              break;
        case EVIPPageState.eSTATE_VIP_LOOP:     _InitStateVIPLoop();            break;
        case EVIPPageState.eSTATE_VIP_OUT:      _InitStateVIPOut();             break;
        case EVIPPageState.eSTATE_VIP_CARD_DETAIL:     _InitStateDetailLoop();             break;
        }
    }

    //終了
    private void _ExitState()
    {
        switch( m_State ){
        case EVIPPageState.eSTATE_VIP_IN:       _ExitStateVIPIn();              break;
        case EVIPPageState.eSTATE_VIP_LOOP:     _ExitStateVIPLoop();            break;
        case EVIPPageState.eSTATE_VIP_OUT:      _ExitStateVIPOut();             break;
        case EVIPPageState.eSTATE_VIP_CARD_DETAIL:     _ExitStateDetailLoop();             break;
        }
    }

    //更新
    private void _UpdateState()
    {
        switch( m_State ){
        case EVIPPageState.eSTATE_VIP_IN:       _UpdateStateVIPIn();            break;
        case EVIPPageState.eSTATE_VIP_LOOP:     _UpdateStateVIPLoop();          break;
        case EVIPPageState.eSTATE_VIP_OUT:      _UpdateStateVIPOut();           break;
        case EVIPPageState.eSTATE_VIP_CARD_DETAIL:     _UpdateStateDetailLoop();           break;
        }

        // Added after the state update, so a state entered during this frame starts its count at
        // the frame time, not at zero.
        m_Time += Time.deltaTime;
    }

    /// <summary>
    /// Fills one VIP block under scroll_grid; target names the block, and with hide set it only
    /// hides that block and shows the crown, returning before vd is read.
    /// </summary>
    private void ShowVIPDatas(string target, VIPDetail vd,bool hide = false, bool hideDes = false)
    {
        Transform rootWindow = m_PageObject.transform.Find("scroll_panel/scroll_grid");

        //王冠画像のみ
        if (hide == true) {
            rootWindow.FindChild(target).gameObject.SetActive(false);
            rootWindow.FindChild("crown").gameObject.SetActive(true);
            return;
        }

        UILabel label = rootWindow.Find(target).FindChild("vip_number").GetComponent<UILabel>();
        if (label) {
            // Shows "VIP " plus the level, followed by text resource VIP_MONEY with its _STRING_
            // placeholder replaced by the money string.
            label.text = "VIP " + vd.level + TextData.GetTextByID(VIP_MONEY).Replace("_STRING_", vd.money);
        }

        Transform vipMedicineTrans = rootWindow.Find(target).FindChild("medicine/text");
        Transform vipCoinTrans = rootWindow.Find(target).FindChild("coin/text");
        Transform vipCardImageTrans = rootWindow.Find(target).FindChild("card/card_image");
        Transform vipCardMessageTrans = rootWindow.Find(target).FindChild("card/name_text");
        Transform vipCardFontTrans = rootWindow.Find(target).FindChild("card/card_font");
        Transform vipCardBgTrans = rootWindow.Find(target).FindChild("card/card_bg");
        // Found on the grid rather than inside target, so this always names credit_text_002
        // whichever block is being filled.
        Transform vipOtherTrans = rootWindow.FindChild("credit_text_002");

        // Level "0" has no rewards: all reward parts are hidden, credit_text_002 is moved to the
        // world origin and the scroll panel is reset.
        if (vd.level == "0") {
            rootWindow.Find(target).FindChild("vip_reward").gameObject.SetActive(false);

            rootWindow.Find(target).FindChild("medicine").gameObject.SetActive(false);
            rootWindow.Find(target).FindChild("coin").gameObject.SetActive(false);
            rootWindow.Find(target).FindChild("card").gameObject.SetActive(false);

            vipCoinTrans.gameObject.SetActive(false);
            vipMedicineTrans.gameObject.SetActive(false);
            vipCardImageTrans.gameObject.SetActive(false);
            vipCardMessageTrans.gameObject.SetActive(false);
            vipCardFontTrans.gameObject.SetActive(false);
            vipCardBgTrans.gameObject.SetActive(false);

            vipOtherTrans.transform.position = new Vector3(0, 0, 0);
            UIDraggablePanel scrollPanel = m_PageObject.transform.Find("scroll_panel").GetComponent<UIDraggablePanel>();
            scrollPanel.ResetPosition();
        } else {

            UILabel message = vipCoinTrans.GetComponent<UILabel>();
            string coinValue = string.Empty;
            if (vd.VIPItems[0] != null) {
                // Slot 0 feeds the coin label as Describe, "*", num; for example Describe "Coin"
                // and num "5" give "Coin*5". A null slot leaves the label empty.
                coinValue = vd.VIPItems[0].Describe + "*" + vd.VIPItems[0].num;
            }
            if (message) {
                message.text = coinValue;
            }

            UILabel message2 = vipMedicineTrans.GetComponent<UILabel>();
            string MedicineValue = string.Empty;
            if (vd.VIPItems[1] != null) {
                MedicineValue = vd.VIPItems[1].Describe + "*" + vd.VIPItems[1].num;
            }
            if (message2) {
                message2.text = MedicineValue;
            }

            // Slot 2 is the card reward and is read without a null check, so every non-zero level
            // needs a third item.
            int id = System.Convert.ToInt32(vd.VIPItems[2].ID);

            //カードイメージ
            UITexture texture = vipCardImageTrans.GetComponent<UITexture>();
            if (texture) {
                // Pads the id to six digits, so id 123 loads card_m_000123.
                string name_id = id.ToString("000000");
                Material mat = LoadAssetBundle.Load("UI/material/card/image/card_m_" + name_id) as Material;
                texture.material = mat;
            }
            string rarCardColor = "N";
            string rarCardName = string.Empty;
            UILabel message3 = vipCardMessageTrans.GetComponent<UILabel>();

            if (message3) {
                message3.text = vd.VIPItems[2].Describe;
            }

            //カードレアフォント
            UISprite sprite = vipCardFontTrans.GetComponent<UISprite>();
            if (sprite) {
                sprite.atlas.name = "card_font_atlas";
                int rare = vd.VIPItems[2].rarity;
                // Plus rarities share their base colour: rarity 4 gives sprite card_font_R+ and
                // colour R. Values outside 1 to 7 give "none" for both.
                switch (rare) {
                case 1: //ノーマル
                    rarCardName = "N";
                    rarCardColor = "N";
                    break;
                case 2: //ノーマル+
                    rarCardName = "N+";
                    rarCardColor = "N";
                    break;
                case 3: //レア
                    rarCardName = "R";
                    rarCardColor = "R";
                    break;
                case 4: //レア+
                    rarCardName = "R+";
                    rarCardColor = "R";
                    break;
                case 5: //スーパーレア
                    rarCardName = "SR";
                    rarCardColor = "SR";
                    break;
                case 6: //スーパーレア+
                    rarCardName = "SR+";
                    rarCardColor = "SR";
                    break;
                case 7: //スペシャルスーパーレア
                    rarCardName = "SSR";
                    rarCardColor = "SSR";
                    break;
                default:
                    rarCardName = "none";
                    rarCardColor = "none";
                    break;
                }
                sprite.spriteName = "card_font_" + rarCardName;
            }


            //カードの色
            string appealillustColorName = "red";
            Material mat2 = null;
            // N and R backgrounds come in a red variant, so rarity 4 loads card_bg_R_red; SR, SSR
            // and none load card_bg_ plus the colour alone, such as card_bg_SR.
            if (rarCardColor == "N" || rarCardColor == "R") {
                mat2 = LoadAssetBundle.Load("UI/material/card/bg/card_bg_" + rarCardColor + "_" + appealillustColorName) as Material;
            } else {
                mat2 = LoadAssetBundle.Load("UI/material/card/bg/card_bg_" + rarCardColor) as Material;
            }

            UITexture texture2 = vipCardBgTrans.GetComponent<UITexture>();
            if (texture2) {
                texture2.material = mat2;
            }
        }
    }

    /// <summary>
    /// Fills the header block from curVIPDate and builds the ten level blocks; curVIPDate and all
    /// ten VIPDetails entries must be set before VIP_IN starts.
    /// </summary>
    private void MakeVIPDeatail()
    {
        Transform rootWindow = m_PageObject.transform.Find( "scroll_panel/scroll_grid" );

        UILabel label = rootWindow.Find("credit_text_000").FindChild("vip_number").GetComponent<UILabel>();
        if (label) {
            label.text = "VIP " + curVIPDate.level;
        }

        //次回予告
        UILabel label2 = null;
        Transform termTrans = rootWindow.Find("credit_text_000").FindChild("vip_term");
        // Both branches put taskDescribe into the term label; only level "10" first makes the
        // label active.
        if (curVIPDate.level != "10") {

            if (termTrans) {
                label2 = termTrans.GetComponent<UILabel>();
            }
            if (label2) {

                label2.text = curVIPDate.taskDescribe;
            }
        } else {
            if (termTrans) {
                termTrans.gameObject.SetActive(true);
            }
            if (termTrans) {
                label2 = termTrans.GetComponent<UILabel>();
            }
            if (label2) {
                //次回予告用の文字で上書きをする
                label2.text = curVIPDate.taskDescribe;
            }
        }
        //クレジット
        Transform credit = rootWindow.Find("credit_text_001");
        // Ten blocks: i = 0 reuses credit_text_001 from the prefab, and each later block is cloned
        // from it under the same parent.
        GameObject[] credit_obj = new GameObject[10];
        //10回繰り返してクレジット作成
        for (int i = 0; i < 10; i++) {
            //クレジットインスタンス処理
            if (i > 0) {

                GameLoader.Instance().LoadObject(credit.gameObject, credit.transform.parent, ("credit_text_" + (i + 1).ToString("D3")));

                // The clone is looked up by name across the whole scene, so its name must be
                // unique among loaded objects.
                credit_obj[i] = GameObject.Find("credit_text_" + (i + 1).ToString("D3"));
                //座標移動処理
                credit_obj[i].transform.localPosition =
                    new Vector3(rootWindow.transform.localPosition.x, rootWindow.transform.localPosition.y - 975 * i, rootWindow.transform.localPosition.z);
            }

            ShowVIPDatas("credit_text_" + (i + 1).ToString("D3"), VIPDetails[i]);
        }
    }


    //--------------------------------------------------------
    //VIP再生
    private void _InitStateVIPIn()
    {
        //UI表示
        LoadPageObject( VIP_OBJECT_NAME );
        // The page must be loaded before the animation, list and detail steps below, because each
        // of them reads m_PageObject.
        LoadBgObject( BG_NAME );

        m_DatabaseVIP = DatabaseVIP.Load( "database/vipdetail" );

        m_PageObject.animation.Play( IN_ANIM_NAME );
        // Captures the scroll panel, grid, collider and clip range that the loop state and
        // GoVIPTop depend on.
        _MakeVIPList();

        MakeVIPDeatail();

        //オブジェクトのデータ
        curCardData = new CardData();
        nextCardData = new CardData();
        m_selectedCard = new CardData();

    }

    private void _ExitStateVIPIn()
    {

    }

    private void _UpdateStateVIPIn()
    {
        // Moves to LOOP on the first update, so VIP_IN's setup is finished by the time any button
        // is polled.
        _ChangeState( EVIPPageState.eSTATE_VIP_LOOP );
    }
   
    public void _InitStateDetailLoop()
    {
        m_uniqueId = cardId;
        // Adds the chosen card to player data with cardId as both ids, so it can be fetched here
        // and removed again by _ExitStateDetailLoop.
        DataManager.Instance().playerData.AddCard(m_uniqueId, m_uniqueId, 1, 0, 0);
        m_selectedCard = DataManager.Instance().playerData.GetCardDataById( m_uniqueId );


        // The VIP page is destroyed and replaced by the card detail prefab; leaving this state
        // reloads the VIP page from scratch through VIP_IN.
        DeletePageObject();
        LoadPageObject(DETAIL_OBJECT_NAMAE);
        MenuCardDetail.ShowCardDetail(m_selectedCard, MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_OK, MenuCardDetail.EButtonType.eTYPE_NONE, m_PageObject);
    }

    public void _UpdateStateDetailLoop()
    {
        // 下部メニューを非表示にする
        GameObject centerBtn = m_PageObject.transform.Find("scroll_panel/center_btn").gameObject;
        // Runs every frame while the detail view is open, keeping the detail prefab's center
        // button hidden.
        centerBtn.SetActive(false);

        CommonButton templeteButton = m_PageObject.transform.Find("back_btn").GetComponent<CommonButton>();
        
        //ホームへ
        if (templeteButton.isTap || Utility.PushBackButton()) {
            templeteButton.ResetTap();
            SoundCommon.PlaySound("sound_sys_cancel", false);
            DeletePageObject();
            // Switching state first runs _ExitStateDetailLoop, which removes the card that was
            // added on entry, then VIP_IN rebuilds the list.
            _ChangeState(EVIPPageState.eSTATE_VIP_IN);
            return;
        }
    }
    public void _ExitStateDetailLoop()
    {
        //キャラ絵などテンポラリエリアにロードされているものをアンロードする
        DataManager.Instance().playerData.DeleteCard(m_uniqueId);
    }

    //VIPループ
    private void _InitStateVIPLoop()
    {

    }

    private void _ExitStateVIPLoop()
    {
    }

    private void _UpdateStateVIPLoop()
    {
        //戻る
        CommonButton backButton = m_PageObject.transform.FindChild( "back_btn" ).GetComponent<CommonButton>();
        // Buttons are checked in order back, shop, cards; a handled tap returns at once, so the
        // collider is not moved that frame.
        if( backButton.isTap || Utility.PushBackButton() ){
            backButton.ResetTap();
            SoundCommon.PlaySound("sound_sys_cancel", false);
            MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_MYPAGE, 0 );
            return;
        }

        //クリスタルショップへ
        CommonButton shopButton = m_PageObject.transform.FindChild( "vip_btn" ).GetComponent<CommonButton>();
        if( shopButton.isTap ){
            shopButton.ResetTap();
            SoundCommon.PlaySound( "sound_sys_cancel", false );
            // Asks the menu manager for the shop state, passing 13 as its page index.
            MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_SHOP, 13 );
            return;
        }


        //カードデータ詳細
        Transform[] credit_area = new Transform[10];
        for (int i = 0; i < 10; i++) {
            // Looks up the card area of each block credit_text_001 to credit_text_010; a block
            // that is missing is skipped.
            credit_area[i] = m_PageObject.transform.FindChild("scroll_panel/scroll_grid/credit_text_" + (i + 1).ToString("D3") + "/card");

            if (credit_area[i] != false) {
                CommonButton cardBtn = credit_area[i].GetComponent<CommonButton>();
                if (cardBtn) {
                    if (cardBtn.isTap) {
                        cardBtn.ResetTap();
                        SoundCommon.PlaySound("sound_sys_cancel", false);
                        // The card id comes from the VIPDetails of the menu manager's vipPage at
                        // the tapped index, not from this object's own array.
                        cardId = System.Convert.ToInt32(MenuManager.Instance().vipPage.VIPDetails[i].VIPItems[2].ID);
                        m_selectedCard = curCardData;
                        isCurCard = true;
                        _ChangeState(EVIPPageState.eSTATE_VIP_CARD_DETAIL);
                        return;
                    }
                }
            }
        }
        //スクロール位置にコライダーを合わせる
        float scrollerY = m_BasicPosition.y - m_PanelTrans.localPosition.y / m_GridTrans.localScale.y;
        m_Collider.center = new Vector3(
            m_BasicPosition.x,
            scrollerY,
            m_BasicPosition.z
        );

        if (CardDetailflag) {
            // Lets outside code open the detail view by setting the flag. cardId is left as it
            // was, and the flag is cleared here so it opens only once.
            CardDetailflag = false;
            _ChangeState(EVIPPageState.eSTATE_VIP_CARD_DETAIL);
        }
    }

    //--------------------------------------------------------

    private void _InitStateVIPOut()
    {
        m_PageObject.animation.Play( OUT_ANIM_NAME );
    }

    private void _ExitStateVIPOut()
    {
        // Tears down the page when OUT ends and resets the background tint to opaque white.
        DeletePageObject();
        UITexture texture = m_BgObject.GetComponent<UITexture>();
        texture.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
    }

    private void _UpdateStateVIPOut()
    {
        // Stays in OUT until the exit animation stops, then goes to NONE, whose switch to NONE
        // runs the teardown above.
        if( m_PageObject.animation.isPlaying == false ){
            _ChangeState( EVIPPageState.eSTATE_NONE );
        }
    }

    private void _MakeVIPList()
    {
        m_PanelTrans = m_PageObject.transform.FindChild( "scroll_panel" );
        m_GridTrans = m_PanelTrans.transform.FindChild( "scroll_grid" );
        m_Collider = m_GridTrans.GetComponent<BoxCollider>();
        // The collider centre at load is the base that the loop state offsets by the scroll
        // position.
        m_BasicPosition = m_Collider.center;

        UIPanel panel = m_PanelTrans.GetComponent<UIPanel>();
        m_BasicClipRange = panel.clipRange;
    }

    public void GoVIPTop()
    {
        // Returns the list to the top only in the loop state, where _MakeVIPList has already
        // captured the panel and clip range.
        switch (m_State) {
            case EVIPPageState.eSTATE_VIP_LOOP:
                m_PanelTrans.localPosition = new Vector3(0, 0, 0);
                UIPanel panel = m_PanelTrans.GetComponent<UIPanel>();
                panel.clipRange = m_BasicClipRange;

                break;
        }
    }
}
