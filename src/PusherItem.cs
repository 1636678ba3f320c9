/*
 * Runs the item popup of the pusher screen as a frame-driven state machine. The states cover the
 * list of usable items, a confirmation popup, a server use request, and then either a result popup
 * or a "cannot use" popup. The owner calls Update every frame. Update first runs the current
 * state's handler, then enables or disables the item button collider from the pause and tutorial
 * state, and opens the list when the button is tapped. Every transition goes through _ChangeState,
 * which runs the old state's exit handler and then the new state's init handler. Each popup is
 * loaded under the popup panel when its _IN state starts, and it is destroyed when its _OUT state
 * exits after the out animation has finished. The states share the item snapshot m_ItemInfoList
 * and the chosen row m_SelectIndex, and m_NextState carries the destination through the list and
 * confirm out states. Open pauses with value 32, and returning to eSTATE_NONE clears that pause
 * and may open the shop.
 */
using System;
using UnityEngine;

/// <summary>
/// Plain class with no base type, so nothing runs unless the owner calls Update each frame.
/// </summary>
public class PusherItem
{
    // ステート.
    public enum EPusherItemState
    {
        /// <summary>
        /// The value -1 marks the closed state, so the remaining members are numbered from 0.
        /// IsClose treats only this value as closed.
        /// </summary>
        eSTATE_NONE = -1,   // 通常状態.

        /// <summary>
        /// Most screens come as three states: _IN plays the in animation, the plain state waits for
        /// a button, and _OUT plays the out animation and destroys the popup on exit.
        /// </summary>
        eSTATE_ITEM_LIST_IN,    // アイテム一覧表示中.
        eSTATE_ITEM_LIST,
        eSTATE_ITEM_LIST_OUT,
        eSTATE_CONFIRM_IN,      // 確認表示中.
        eSTATE_CONFIRM,
        eSTATE_CONFIRM_OUT,
        /// <summary>
        /// The network wait and error states load no popup of their own. The confirm popup stays on
        /// screen through both and is removed by passing through eSTATE_CONFIRM_OUT.
        /// </summary>
        eSTATE_USE_NETWORK_WAIT,    // 使用通信中.
        eSTATE_USE_NETWORK_ERROR,
        eSTATE_USE_IMPOSSIBLE_IN,   // 使用できない.
        eSTATE_USE_IMPOSSIBLE,
        eSTATE_USE_IMPOSSIBLE_OUT,
        eSTATE_USE_RESULT_IN,       // 使用結果.
        eSTATE_USE_RESULT,
        eSTATE_USE_RESULT_OUT,
        eSTATE_USE_RESULT_COIN_IN,  // コイン使用結果.
        eSTATE_USE_RESULT_COIN,
        eSTATE_USE_RESULT_COIN_OUT,

        /// <summary>
        /// Count only. None of the three dispatch switches has a case for it, so changing to it
        /// would leave the component doing nothing each frame.
        /// </summary>
        eSTATE_NUM,
    };

    // コンストラクタ.
    public PusherItem() {
        m_State         = EPusherItemState.eSTATE_NONE;
        m_NextState     = EPusherItemState.eSTATE_NONE;
        m_Time          = 0.0f;

        // GameObject.Find only finds active objects, and the chained GetComponent calls would
        // throw on a null result. This object must therefore be built while an active
        // "Button_item" with a BoxCollider and a CommonButton exists.
        m_ItemButtonCol = GameObject.Find("Button_item").GetComponent<BoxCollider>();
        m_ItemButton    = m_ItemButtonCol.GetComponent<CommonButton>();

        // The panel is read once here, and every popup loaded later is parented under it.
        m_PopupPanel    = PusherManager.Instance().panelPopup;

        m_ItemListTop   = null;
        m_ConfirmTop    = null;
        m_UseImpossibleTop  = null;
        m_UseResultTop      = null;
        m_UseResultCoinTop  = null;

        m_ItemInfoList  = null;
        m_SelectIndex   = 0;
        m_PrevCoinNum   = 0;

        m_IsBuyItem     = false;
    }

    // 使用できるか.
    private static readonly ItemData.EItemType[] USE_ENABLE_ITEM =
    {
        ItemData.EItemType.eITEM_TYPE_COIN_25,              // コイン25.
        ItemData.EItemType.eITEM_TYPE_COIN_50,              // コイン50.
        ItemData.EItemType.eITEM_TYPE_COIN_120,             // コイン120.
        ItemData.EItemType.eITEM_TYPE_COIN_250,             // コイン250.
        ItemData.EItemType.eITEM_TYPE_COIN_500,             // コイン500.
        ItemData.EItemType.eITEM_TYPE_LONG_PUSHER,          // ロングプッシャー.
        ItemData.EItemType.eITEM_TYPE_WALL,                 // 壁.
        ItemData.EItemType.eITEM_TYPE_CROWN,                // 王冠.
        ItemData.EItemType.eITEM_TYPE_PLANET_GARDEN_CHANCE, // 宇宙.
    };

    // 使用できるかのアイコン.
    private static readonly string[] USE_ENABLE_ITEM_ICON =
    {
        "icon_coin",        // コイン25.
        "icon_coin",        // コイン50.
        "icon_coin",        // コイン120.
        "icon_coin",        // コイン250.
        "icon_coin",        // コイン500.
        "icon_longpusher",  // ロングプッシャー.
        "icon_wall",        // 壁.
        "icon_crown",       // 王冠.
        "icon_planet",      // 宇宙.
    };

    // アイテム情報.
    private struct ItemInfo
    {
        /// <summary>
        /// Values are copied when the list is built and are not refreshed after UseItem. The coin
        /// result popup derives the new count as num - 1 from this snapshot.
        /// </summary>
        public ItemData.EItemType   type;   // アイテムの種類.
        public int                  num;    // アイテムの個数.
    };

    // プレハブのパス.
    private const string PREFAB_PATH    = "UI/prefab/parts/pusher/popup/item/";
    // インアニメ名.
    private const string IN_ANIM_NAME   = "menu_in";
    // アウトアニメ名.
    private const string OUT_ANIM_NAME  = "menu_out";

    // アイテム使用可能テキストID.
    private const int TEXT_ID_ITEM_USE_ALERT    = 455007;

    // 有効なボタンコライダーを設定できるか.
    public bool btnCollider {
        // Update overwrites the collider's enabled flag every frame, so a value set through this
        // property only holds until the next Update call.
        get {
            return m_ItemButtonCol.enabled;
        }
        set {
            m_ItemButtonCol.enabled = value;
        }
    }

    // デストラクタ.
    ~PusherItem() {
    }

    // 更新.
    public void Update() {
        // States run before the button is checked, so in the frame a popup closes the state is
        // already eSTATE_NONE when a tap is looked at.
        _UpdateState();

        //「ポーズ中」の時は開けないようにする.
        if (PauseManager.IsPause(1022)) {
            PusherQuestTutorial tutorial = PusherManager.Instance().questTutorial;
            if (    tutorial != null
                &&  (   tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_TAP_ITEM1_WAIT
                    ||  tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_TAP_ITEM2_WAIT))
            {
                m_ItemButtonCol.enabled = true;
            }
            else {
                m_ItemButtonCol.enabled = false;
            }
        }
        else {
            m_ItemButtonCol.enabled = true;
        }

        // The tap is cleared even when it leads nothing to open, so a tap during the win event or
        // while the collider is off is dropped rather than kept for later.
        if (m_ItemButton.isTap) {
            m_ItemButton.ResetTap();

            // 勝利演出中は押せない.
            bool isEnable = true;
            if (PusherManager.Instance().pusherBattle != null && PusherManager.Instance().pusherBattle.IsWinEvent()) {
                isEnable = false;
            }

            if (isEnable) {
                // The decide sound plays whenever no win event is running, even if the collider is
                // disabled and Open is not called.
                SoundCommon.PlaySound("sound_sys_decide");
                if (m_ItemButtonCol.enabled) {
                    // Open does not look at m_State; it always changes to eSTATE_ITEM_LIST_IN.
                    Open();
                    // tutorial
                    if (PusherManager.Instance().questTutorial != null) {
                        if (    PusherManager.Instance().questTutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_TAP_ITEM1_WAIT
                            ||  PusherManager.Instance().questTutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_TAP_ITEM2_WAIT)
                        {
                            // The tutorial is advanced only after the list has actually been
                            // opened.
                            PusherManager.Instance().questTutorial.isGoNextState = true;
                        }
                    }
                }
            }
        }
    }

    // 開く.
    public void Open() {
        // Paused here with 32 and unpaused with the same value in _InitStateNone, so the two calls
        // pair up across the popup's whole lifetime.
        PauseManager.SetPause(true, 32);

        // Cleared on every open so that closing the list by any means other than the buy button
        // does not open the shop.
        m_IsBuyItem = false;

        _ChangeState(EPusherItemState.eSTATE_ITEM_LIST_IN);
    }

    // 閉じているか.
    public bool IsClose() {
        // Any state other than eSTATE_NONE, including in and out animations, counts as open.
        if (m_State == EPusherItemState.eSTATE_NONE) {
            return true;
        }
        return false;
    }
	
	// アイテムリストの初期化.
	private void _InitItemList() {
        // Built in two passes: the first counts usable types to size the array, and the second
        // fills it using the same condition.
        m_ItemInfoList = null;
        ItemData itemData = DataManager.Instance().playerData.itemData;

        // 使用可能なアイテムの数を取得.
        int itemNum = 0;
        // Enum values 0 to 24 are cast and tested directly. For example, if COIN_25 holds 3, WALL
        // holds 1 and all others hold 0, itemNum is 2 and the array becomes {COIN_25, 3}, {WALL,
        // 1} in enum order.
        for (int i = 0; i < 25; ++i) {
            if (    itemData.GetItemNum((ItemData.EItemType) i) > 0
                &&  _IsUseEnable((ItemData.EItemType) i))
            {
                itemNum++;
            }
        }

        // When nothing is usable the list stays null. The list init and update handlers test for
        // null instead of a zero length.
        if (0 < itemNum) {
            m_ItemInfoList = new ItemInfo[itemNum];
        }

        // リストに登録.
        int idx = 0;
        for (int i = 0; i < 25; ++i) {
            if (    itemData.GetItemNum((ItemData.EItemType) i) > 0
                &&  _IsUseEnable((ItemData.EItemType) i))
            {
                m_ItemInfoList[idx].type = (ItemData.EItemType) i;
                m_ItemInfoList[idx].num  = itemData.GetItemNum((ItemData.EItemType) i);
                ++idx;

                // Stops as soon as the last slot is filled, so the fill can never run past the
                // array sized in the first pass.
                if (idx >= itemNum) {
                    break;
                }
            }
        }
    }

    // アイテムが使用可能か.
    private bool _IsUseEnable(
        ItemData.EItemType type)
    {
        // True only for types in USE_ENABLE_ITEM. PLANET_GARDEN_CHANCE is also refused whenever a
        // quest tutorial object exists.
        bool ans = false;
        
        for (int i = 0; i < USE_ENABLE_ITEM.Length; ++i) {
            if (type == USE_ENABLE_ITEM[i]) {
                if (PusherManager.Instance().questTutorial == null || type != ItemData.EItemType.eITEM_TYPE_PLANET_GARDEN_CHANCE) {
                    ans = true;
                    break;
                }
            }
        }

        return ans;
    }

    // アイテムが使用可能の時のアイコンを取得.
    private string _GetIconSpriteName(
        ItemData.EItemType type)
    {
        // USE_ENABLE_ITEM and USE_ENABLE_ITEM_ICON are parallel arrays read at the same index, so
        // their order must match. An unlisted type gets null, but the list only ever holds listed
        // types.
        string ans = null;
        for (int i = 0; i < USE_ENABLE_ITEM.Length; ++i) {
            if (type == USE_ENABLE_ITEM[i]) {
                ans = USE_ENABLE_ITEM_ICON[i];
                break;
            }
        }

        return ans;
    }

    // アイテムを現在使用できるか.
    private bool _IsUseCurrent(
        ItemData.EItemType type)
    {
        // Starts true, so the non-coin types and any type not in the switch can always be used.
        bool ans = true;
        switch (type) {
        case ItemData.EItemType.eITEM_TYPE_COIN_25:
            // Each limit plus the count in the type's name equals 9999999. With 9999974 coins
            // COIN_25 passes; with 9999975 it fails, and the tap routes to
            // eSTATE_USE_IMPOSSIBLE_IN instead of the confirmation.
            ans = (DataManager.Instance().playerData.coin <= 9999974);
            break;
        case ItemData.EItemType.eITEM_TYPE_COIN_50:
            ans = (DataManager.Instance().playerData.coin <= 9999949);
            break;
        case ItemData.EItemType.eITEM_TYPE_COIN_120:
            ans = (DataManager.Instance().playerData.coin <= 9999879);
            break;
        case ItemData.EItemType.eITEM_TYPE_COIN_250:
            ans = (DataManager.Instance().playerData.coin <= 9999749);
            break;
        case ItemData.EItemType.eITEM_TYPE_COIN_500:
            ans = (DataManager.Instance().playerData.coin <= 9999499);
            break;
        case ItemData.EItemType.eITEM_TYPE_LONG_PUSHER:
            break;
        case ItemData.EItemType.eITEM_TYPE_WALL:
            break;
        case ItemData.EItemType.eITEM_TYPE_CROWN:
            break;
        case ItemData.EItemType.eITEM_TYPE_PLANET_GARDEN_CHANCE:
            break;
        }
        return ans;
    }

    // コインを使用するアイテムか.
    private bool _IsUseCoin(
        ItemData.EItemType type)
    {
        // Only the five coin types return true. After a successful request they go to the coin
        // result popup; every other type goes to the plain result popup.
        bool ans = false;
        switch (type) {
        case ItemData.EItemType.eITEM_TYPE_COIN_25:
        case ItemData.EItemType.eITEM_TYPE_COIN_50:
        case ItemData.EItemType.eITEM_TYPE_COIN_120:
        case ItemData.EItemType.eITEM_TYPE_COIN_250:
        case ItemData.EItemType.eITEM_TYPE_COIN_500:
            ans = true;
            break;
        }
        return ans;
    }

    // ステートを変更する.
    private void _ChangeState(EPusherItemState state) {
        // ステートの終了.
        _ExitState();

        // ステートを変更する.
        m_State = state;

        // ステートの初期化.
        _InitState();
    }

    // ステートの初期化.
    private void _InitState() {
        // Init handlers may call _ChangeState themselves, as the tutorial branch of
        // _InitStateUseNetworkWait does. That nested transition completes inside this switch, and
        // the outer call then simply returns.
        m_Time = 0.0f;
        switch (m_State) {
        // eSTATE_NONE has an init handler here but no exit or update handler, so closing only
        // unpauses and may open the shop.
        case EPusherItemState.eSTATE_NONE:
            _InitStateNone();
            break;
        case EPusherItemState.eSTATE_ITEM_LIST_IN:
            _InitStateItemListIn();
            break;
        case EPusherItemState.eSTATE_ITEM_LIST:
            _InitStateItemList();
            break;
        case EPusherItemState.eSTATE_ITEM_LIST_OUT:
            _InitStateItemListOut();
            break;
        case EPusherItemState.eSTATE_CONFIRM_IN:
            _InitStateConfirmIn();
            break;
        case EPusherItemState.eSTATE_CONFIRM:
            _InitStateConfirm();
            break;
        case EPusherItemState.eSTATE_CONFIRM_OUT:
            _InitStateConfirmOut();
            break;
        case EPusherItemState.eSTATE_USE_NETWORK_WAIT:
            _InitStateUseNetworkWait();
            break;
        case EPusherItemState.eSTATE_USE_NETWORK_ERROR:
            _InitStateUseNetworkError();
            break;
        case EPusherItemState.eSTATE_USE_IMPOSSIBLE_IN:
            _InitStateUseImpossibleIn();
            break;
        case EPusherItemState.eSTATE_USE_IMPOSSIBLE:
            _InitStateUseImpossible();
            break;
        case EPusherItemState.eSTATE_USE_IMPOSSIBLE_OUT:
            _InitStateUseImpossibleOut();
            break;
        case EPusherItemState.eSTATE_USE_RESULT_IN:
            _InitStateUseResultIn();
            break;
        case EPusherItemState.eSTATE_USE_RESULT:
            _InitStateUseResult();
            break;
        case EPusherItemState.eSTATE_USE_RESULT_OUT:
            _InitStateUseResultOut();
            break;
        case EPusherItemState.eSTATE_USE_RESULT_COIN_IN:
            _InitStateUseResultCoinIn();
            break;
        case EPusherItemState.eSTATE_USE_RESULT_COIN:
            _InitStateUseResultCoin();
            break;
        case EPusherItemState.eSTATE_USE_RESULT_COIN_OUT:
            _InitStateUseResultCoinOut();
            break;
        }
    }

    // ステートの終了.
    private void _ExitState() {
        // Exit handlers run while m_State still holds the old state. That is what lets the
        // out-state exits destroy their own popup.
        switch (m_State) {
        case EPusherItemState.eSTATE_ITEM_LIST_IN:
            _ExitStateItemListIn();
            break;
        case EPusherItemState.eSTATE_ITEM_LIST:
            _ExitStateItemList();
            break;
        case EPusherItemState.eSTATE_ITEM_LIST_OUT:
            _ExitStateItemListOut();
            break;
        case EPusherItemState.eSTATE_CONFIRM_IN:
            _ExitStateConfirmIn();
            break;
        case EPusherItemState.eSTATE_CONFIRM:
            _ExitStateConfirm();
            break;
        case EPusherItemState.eSTATE_CONFIRM_OUT:
            _ExitStateConfirmOut();
            break;
        case EPusherItemState.eSTATE_USE_NETWORK_WAIT:
            _ExitStateUseNetworkWait();
            break;
        case EPusherItemState.eSTATE_USE_NETWORK_ERROR:
            _ExitStateUseNetworkError();
            break;
        case EPusherItemState.eSTATE_USE_IMPOSSIBLE_IN:
            _ExitStateUseImpossibleIn();
            break;
        case EPusherItemState.eSTATE_USE_IMPOSSIBLE:
            _ExitStateUseImpossible();
            break;
        case EPusherItemState.eSTATE_USE_IMPOSSIBLE_OUT:
            _ExitStateUseImpossibleOut();
            break;
        case EPusherItemState.eSTATE_USE_RESULT_IN:
            _ExitStateUseResultIn();
            break;
        case EPusherItemState.eSTATE_USE_RESULT:
            _ExitStateUseResult();
            break;
        case EPusherItemState.eSTATE_USE_RESULT_OUT:
            _ExitStateUseResultOut();
            break;
        case EPusherItemState.eSTATE_USE_RESULT_COIN_IN:
            _ExitStateUseResultCoinIn();
            break;
        case EPusherItemState.eSTATE_USE_RESULT_COIN:
            _ExitStateUseResultCoin();
            break;
        case EPusherItemState.eSTATE_USE_RESULT_COIN_OUT:
            _ExitStateUseResultCoinOut();
            break;
        }

        // Reset so m_State never names a state whose exit has already run. _ChangeState overwrites
        // it straight away with the new state.
        m_State = EPusherItemState.eSTATE_NONE;
    }

    // ステートの更新.
    private void _UpdateState() {
        // No case exists for eSTATE_NONE, so a closed item popup costs only this switch each
        // frame.
        switch (m_State) {
        case EPusherItemState.eSTATE_ITEM_LIST_IN:
            _UpdateStateItemListIn();
            break;
        case EPusherItemState.eSTATE_ITEM_LIST:
            _UpdateStateItemList();
            break;
        case EPusherItemState.eSTATE_ITEM_LIST_OUT:
            _UpdateStateItemListOut();
            break;
        case EPusherItemState.eSTATE_CONFIRM_IN:
            _UpdateStateConfirmIn();
            break;
        case EPusherItemState.eSTATE_CONFIRM:
            _UpdateStateConfirm();
            break;
        case EPusherItemState.eSTATE_CONFIRM_OUT:
            _UpdateStateConfirmOut();
            break;
        case EPusherItemState.eSTATE_USE_NETWORK_WAIT:
            _UpdateStateUseNetworkWait();
            break;
        case EPusherItemState.eSTATE_USE_NETWORK_ERROR:
            _UpdateStateUseNetworkError();
            break;
        case EPusherItemState.eSTATE_USE_IMPOSSIBLE_IN:
            _UpdateStateUseImpossibleIn();
            break;
        case EPusherItemState.eSTATE_USE_IMPOSSIBLE:
            _UpdateStateUseImpossible();
            break;
        case EPusherItemState.eSTATE_USE_IMPOSSIBLE_OUT:
            _UpdateStateUseImpossibleOut();
            break;
        case EPusherItemState.eSTATE_USE_RESULT_IN:
            _UpdateStateUseResultIn();
            break;
        case EPusherItemState.eSTATE_USE_RESULT:
            _UpdateStateUseResult();
            break;
        case EPusherItemState.eSTATE_USE_RESULT_OUT:
            _UpdateStateUseResultOut();
            break;
        case EPusherItemState.eSTATE_USE_RESULT_COIN_IN:
            _UpdateStateUseResultCoinIn();
            break;
        case EPusherItemState.eSTATE_USE_RESULT_COIN:
            _UpdateStateUseResultCoin();
            break;
        case EPusherItemState.eSTATE_USE_RESULT_COIN_OUT:
            _UpdateStateUseResultCoinOut();
            break;
        }
        // m_Time is zeroed in _InitState and grows after the handler runs. A state entered during
        // this call therefore starts the next frame at one frame's deltaTime.
        m_Time += Time.deltaTime;
    }



    // 通常ステート開始.
    private void _InitStateNone() {
        // Reached when the list is closed with back or buy, and after either result popup closes.
        PauseManager.SetPause(false, 32);

        // The shop opens only after the list's out animation has finished and its popup has been
        // destroyed.
        if (m_IsBuyItem) {
            PusherManager.Instance().pusherShop.Open();
        }
    }

    // アイテム一覧表示中ステート開始.
    private void _InitStateItemListIn()
    {
        // Each opening loads a fresh list popup, and _ExitStateItemListOut destroys it again.
        m_ItemListTop   = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "item_use_list", m_PopupPanel);
        m_ItemListTop.animation.Play(IN_ANIM_NAME);
        // Jumping to 0.01 seconds and sampling applies the in animation's starting pose in this
        // frame, so the popup does not appear first in its prefab pose.
        m_ItemListTop.animation[IN_ANIM_NAME].time = 0.01f;
        m_ItemListTop.animation.Sample();

        // The list is rebuilt on every entry, so counts are current when returning here from the
        // confirm, impossible or error paths.
        _InitItemList();

        // The "no item" text starts hidden and is shown below only when the list is null.
        GameObject textNoItem = m_ItemListTop.transform.Find("text_no_item").gameObject;
        textNoItem.SetActive(false);
        UIGrid scrollGrid = m_ItemListTop.transform.Find("scroll_panel/scroll_grid").GetComponent<UIGrid>();
        // item_table_00 is both the first row and the template that the other rows are copied
        // from.
        Transform itemTable00 = scrollGrid.transform.Find("item_table_00");

        // チュートリアル時はスキル毎度を使用できないようにします.
        PusherQuestTutorial tutorial = PusherManager.Instance().questTutorial;
        // Hides the template row's d25_skill_sigh child when there is no tutorial, or when the
        // tutorial is in eSTATE_QUEST.
        if (tutorial == null || (tutorial != null && tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_QUEST)) {
            itemTable00.transform.FindChild("d25_skill_sigh").gameObject.SetActive(false);
        }

        if (m_ItemInfoList != null) {
            for (int i = 0; i < m_ItemInfoList.Length; ++i) {
                Transform itemTable = null;
                // Row 0 reuses the template. Row i is copied and named with two-digit padding, so
                // i = 1 gives "item_table_01". _UpdateStateItemList looks rows up by the same
                // names, so both places must build them alike.
                if (i == 0) {
                    itemTable = itemTable00;
                }
                else {
                    string name = "item_table_" + (i.ToString("D2"));
                    itemTable = GameLoader.Instance().LoadObject(itemTable00.gameObject, scrollGrid.transform, name).transform;
                }

                // チュートリアル時はスキル毎度を使用できないようにします.
                if (tutorial == null || (tutorial != null && DataManager.Instance().tutorialManager.isGoRoulette)) {
                    itemTable.FindChild("d25_skill_sigh").gameObject.SetActive(false);
                }


                UISprite iconItem = itemTable.Find("icon_item").GetComponent<UISprite>();
                iconItem.spriteName = _GetIconSpriteName(m_ItemInfoList[i].type);

                UILabel textItemName = itemTable.Find("text_item_name").GetComponent<UILabel>();
                // The name text ID is a fixed base plus the enum value, and the description at 547
                // uses another base the same way. Both text tables must therefore follow enum
                // order.
                textItemName.text = TextData.GetTextByID(141007 + (int) m_ItemInfoList[i].type);

                UILabel textItemNum = itemTable.Find("text_item_num").GetComponent<UILabel>();
                // The count is shown followed by a suffix text fetched by ID.
                textItemNum.text = m_ItemInfoList[i].num.ToString() + TextData.GetTextByID(140007);

                string textSubStr = TextData.GetTextByID(142007 + (int) m_ItemInfoList[i].type);
                // The first line goes into text_sub1 and clears text_sub2, and each later line
                // overwrites text_sub2. "A\nB\nC" shows "A" and "C"; a single line leaves
                // text_sub2 empty.
                string[] splitTextSubStr = textSubStr.Split('\n');
                int splitCount = 0;
                foreach (string splitStr in splitTextSubStr) {
                    if (splitCount == 0) {
                        UILabel textSub1 = itemTable.Find("text_sub1").GetComponent<UILabel>();
                        textSub1.text = splitStr;
                        UILabel textSub2 = itemTable.Find("text_sub2").GetComponent<UILabel>();
                        textSub2.text = string.Empty;
                    }
                    else {
                        UILabel textSub2 = itemTable.Find("text_sub2").GetComponent<UILabel>();
                        textSub2.text = splitStr;
                    }

                    ++splitCount;
                }
            }
        }
        else {
            // With no usable items the template row is destroyed, so only the "no item" text shows
            // in the scroll area.
            textNoItem.SetActive(true);
            GameObject.Destroy(itemTable00.gameObject);
        }

        // Lays out the template and its copies in the grid after all rows exist.
        scrollGrid.Reposition();
    }

    // アイテム一覧表示中ステート終了.
    private void _ExitStateItemListIn() {
    }

    // アイテム一覧表示中ステート更新.
    private void _UpdateStateItemListIn() {
        // インアニメが終了したら通常ステートへ.
        if (!m_ItemListTop.animation.isPlaying) {
            // Input is ignored until the in animation ends, because buttons are only read in
            // eSTATE_ITEM_LIST.
            _ChangeState(EPusherItemState.eSTATE_ITEM_LIST);
        }
    }

    // アイテム一覧ステート開始.
    private void _InitStateItemList() {
    }

    // アイテム一覧ステート終了.
    private void _ExitStateItemList() {
    }

    // アイテム一覧ステート更新.
    private void _UpdateStateItemList() {
        // 戻るボタン.
		CommonButton backBtn = m_ItemListTop.transform.Find("back_btn").GetComponent<CommonButton>();
        // Back is checked before buy and the use rows, and each branch returns, so at most one
        // transition happens per frame. The device back key also triggers this, and the button's
        // tap flag is reset in that case too.
        if (backBtn.isTap || Utility.PushBackButton()) {
            backBtn.ResetTap();
            SoundCommon.PlaySound("sound_sys_cancel");
            // The list's out state reads this destination when its animation ends; eSTATE_NONE
            // there means closing.
            m_NextState = EPusherItemState.eSTATE_NONE;
            _ChangeState(EPusherItemState.eSTATE_ITEM_LIST_OUT);
            return;
        }

        // アイテム購入ボタン.
        CommonButton buyBtn = m_ItemListTop.transform.Find("buy_item_btn").GetComponent<CommonButton>();
        if (buyBtn.isTap) {
            buyBtn.ResetTap();
            SoundCommon.PlaySound("sound_sys_decide");
            // Read in _InitStateNone once the list has closed, which opens the shop.
            m_IsBuyItem = true;
            m_NextState = EPusherItemState.eSTATE_NONE;
            _ChangeState(EPusherItemState.eSTATE_ITEM_LIST_OUT);
            return;
        }

        // 使用ボタン.
        if (m_ItemInfoList != null) {
            Transform scrollGrid = m_ItemListTop.transform.Find("scroll_panel/scroll_grid");
            for (int i = 0; i < m_ItemInfoList.Length; ++i) {
                // The name is built the same way as in _InitStateItemListIn, so index i matches
                // row i and m_ItemInfoList[i].
                Transform itemTable = scrollGrid.Find("item_table_" + i.ToString("D2"));

                CommonButton useBtn = itemTable.Find("use_btn").GetComponent<CommonButton>();
                if (useBtn.isTap) {
                    useBtn.ResetTap();
                    SoundCommon.PlaySound("sound_sys_decide");
                    // Later states read the chosen item through this index until the list is
                    // rebuilt.
                    m_SelectIndex = i;
                    // Checked at tap time, so the coin limits use the player's coin count as it is
                    // now.
                    if (_IsUseCurrent(m_ItemInfoList[i].type)) {
                        m_NextState = EPusherItemState.eSTATE_CONFIRM_IN;
                    }
                    else {
                        m_NextState = EPusherItemState.eSTATE_USE_IMPOSSIBLE_IN;
                    }
                    // tutorial
                    if (PusherManager.Instance().questTutorial != null) {
                        if (    PusherManager.Instance().questTutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_ITEM_LIST1
                            ||  PusherManager.Instance().questTutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_ITEM_LIST2)
                        {
                            PusherManager.Instance().questTutorial.isGoNextState = true;
                        }
                    }
                    // end tutorial
                    _ChangeState(EPusherItemState.eSTATE_ITEM_LIST_OUT);
                    return;
                }
            }
        }
    }

    // アイテム一覧アウトステート開始.
    private void _InitStateItemListOut()
    {
        // The state stays here until this animation stops playing.
        m_ItemListTop.animation.Play(OUT_ANIM_NAME);
    }

    // アイテム一覧アウトステート終了.
    private void _ExitStateItemListOut()
    {
        // The popup is destroyed only on leaving the out state, after its animation has finished.
        GameObject.Destroy(m_ItemListTop);
        m_ItemListTop = null;

        // Resetting here does not change the destination, because _UpdateStateItemListOut reads
        // m_NextState as the argument before _ChangeState runs this exit.
        m_NextState = EPusherItemState.eSTATE_NONE;
    }

    // アイテム一覧アウトステート更新.
    private void _UpdateStateItemListOut()
    {
        // 通常ステートへ.
        if (!m_ItemListTop.animation.isPlaying) {
            // The argument is evaluated before _ExitState clears m_NextState, so the destination
            // chosen earlier survives the reset.
            _ChangeState(m_NextState);
        }
    }
    

    //--------------------------.
    // 確認.
    //--------------------------.

    // 確認中ステート開始.
    private void _InitStateConfirmIn()
    {
        // Shows the item at m_SelectIndex, using the same text ID bases and icon lookup as the
        // list rows.
        m_ConfirmTop    = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "item_use_confirm", m_PopupPanel);
        // Unlike the list, no first-frame sample is applied here.
        m_ConfirmTop.animation.Play(IN_ANIM_NAME);

        UISprite iconItem = m_ConfirmTop.transform.Find("icon_item").GetComponent<UISprite>();
        iconItem.spriteName = _GetIconSpriteName(m_ItemInfoList[m_SelectIndex].type);

        UILabel textTitle = m_ConfirmTop.transform.Find("text_title").GetComponent<UILabel>();
        textTitle.text = TextData.GetTextByID(141007 + (int) m_ItemInfoList[m_SelectIndex].type);

        UILabel textItem = m_ConfirmTop.transform.Find("text_item").GetComponent<UILabel>();
        textItem.text = TextData.GetTextByID(142007 + (int) m_ItemInfoList[m_SelectIndex].type);

        // チュートリアル時はスキル毎度を使用できないようにします.
        PusherQuestTutorial tutorial = PusherManager.Instance().questTutorial;
        // Same tutorial condition as the list's template row, applied to a child with a different
        // name.
        if (tutorial == null || (tutorial != null && tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_QUEST)) {
            m_ConfirmTop.transform.FindChild("d25_5_skill_sigh").gameObject.SetActive(false);
        }

        UILabel textAlert = m_ConfirmTop.transform.Find("text_alert").GetComponent<UILabel>();
        textAlert.text = TextData.GetTextByID(TEXT_ID_ITEM_USE_ALERT);
    }

    // 確認中ステート終了.
    private void _ExitStateConfirmIn() {
    }

    // 確認中ステート更新.
    private void _UpdateStateConfirmIn() {
        // インアニメが終了したら通常ステートへ.
        if (!m_ConfirmTop.animation.isPlaying) {
            _ChangeState(EPusherItemState.eSTATE_CONFIRM);
        }
    }

    // 確認ステート開始.
    private void _InitStateConfirm() {
    }

    // 確認ステート終了.
    private void _ExitStateConfirm() {
    }

    // 確認ステート更新.
    private void _UpdateStateConfirm() {
        // OKボタン.
		CommonButton okBtn = m_ConfirmTop.transform.Find("ok_btn").GetComponent<CommonButton>();
        if (okBtn.isTap) {
            okBtn.ResetTap();
            SoundCommon.PlaySound("sound_sys_decide");
            // The confirm popup is left on screen; the network wait state only issues and polls
            // the request.
            _ChangeState(EPusherItemState.eSTATE_USE_NETWORK_WAIT);
            return;
        }
        
        // 戻るボタン.
		CommonButton backBtn = m_ConfirmTop.transform.Find("back_btn").GetComponent<CommonButton>();
        // Back returns to a freshly rebuilt list by way of the confirm out animation.
        if (backBtn.isTap || Utility.PushBackButton()) {
            backBtn.ResetTap();
            SoundCommon.PlaySound("sound_sys_cancel");
            m_NextState = EPusherItemState.eSTATE_ITEM_LIST_IN;
            _ChangeState(EPusherItemState.eSTATE_CONFIRM_OUT);
        }
    }

    // 確認アウトステート開始.
    private void _InitStateConfirmOut()
    {
        m_ConfirmTop.animation.Play(OUT_ANIM_NAME);
    }

    // 確認アウトステート終了.
    private void _ExitStateConfirmOut()
    {
        // Reached after back, a successful use, a network error, or the tutorial shortcut. All of
        // these leave through this state.
        GameObject.Destroy(m_ConfirmTop);
        m_ConfirmTop = null;

        m_NextState = EPusherItemState.eSTATE_NONE;
    }

    // 確認アウトステート更新.
    private void _UpdateStateConfirmOut()
    {
        // 通常ステートへ.
        if (!m_ConfirmTop.animation.isPlaying) {
            // As in the list out state, the destination is read as the argument before this exit
            // handler clears m_NextState.
            _ChangeState(m_NextState);
        }
    }



    //--------------------------.
    // アイテム使用.
    //-------------------------.

    // アイテム使用通信中ステート開始.
    private void _InitStateUseNetworkWait() {
		
        // Only the request branch reads usePoint.
        ItemData.EItemUsePoint usePoint = ItemData.EItemUsePoint.eITEM_USE_POINT_NONE;

        // tutorial
        if (PusherManager.Instance().questTutorial != null && ! DataManager.Instance().tutorialManager.isGoRoulette) {
            PusherManager.Instance().questTutorial.isGoNextState = true;
            DataManager.Instance().playerData.itemData.UseItem(m_ItemInfoList[m_SelectIndex].type, 1);
            m_NextState = EPusherItemState.eSTATE_USE_RESULT_IN;
            _ChangeState(EPusherItemState.eSTATE_CONFIRM_OUT);
        }
        else {
            // アイテム使用ポイント.
            int areaId = DataManager.Instance().questManager.questData.databaseArea.areaId;
            if (QuestData.IsEventQuestArea(areaId)) {
                usePoint = ItemData.EItemUsePoint.eITEM_USE_POINT_EVENT_QUEST1;
            }
            else if (QuestData.IsDayQuestArea(areaId)) {
                usePoint = ItemData.EItemUsePoint.eITEM_USE_POINT_EVENT_QUEST2;
            }
            else {
                usePoint = ItemData.EItemUsePoint.eITEM_USE_POINT_NORMAL_QUEST;
            }

            QuestData questData = DataManager.Instance().questManager.questData;
            // Requests the use of one item. The outcome arrives later through the flags polled in
            // _UpdateStateUseNetworkWait.
            AppNetworkManager.Instance().RequestXmlUseItem(m_ItemInfoList[m_SelectIndex].type, 1, usePoint, questData.databaseStage.stageId);
        }
    }

    // アイテム使用通信中ステート終了.
    private void _ExitStateUseNetworkWait() {
    }

    // アイテム使用通信中ステート更新.
    private void _UpdateStateUseNetworkWait() {
        // Polled every frame. Both the OK and NG branches also require the USE_ITEM call type, so
        // a result from another call leaves this state waiting. ResetValue clears the flags before
        // moving on, so a later wait does not see this result.
        if (AppNetworkManager.Instance().nextSequenceOK && AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_USE_ITEM)) {
            AppNetworkManager.Instance().ResetValue();
            if (_IsUseCoin(m_ItemInfoList[m_SelectIndex].type)) {
                // The coin count is taken before UseItem so the coin result popup can show a
                // before and after value.
                m_PrevCoinNum = DataManager.Instance().playerData.coin;
                DataManager.Instance().playerData.itemData.UseItem(m_ItemInfoList[m_SelectIndex].type, 1);
                m_NextState = EPusherItemState.eSTATE_USE_RESULT_COIN_IN;
                _ChangeState(EPusherItemState.eSTATE_CONFIRM_OUT);
            }
            else {
                DataManager.Instance().playerData.itemData.UseItem(m_ItemInfoList[m_SelectIndex].type, 1);
                m_NextState = EPusherItemState.eSTATE_USE_RESULT_IN;
                _ChangeState(EPusherItemState.eSTATE_CONFIRM_OUT);
            }
        }
        else if (AppNetworkManager.Instance().nextSequenceNG && AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_USE_ITEM)) {
            // Failure goes to the error state, which returns to the list.
            AppNetworkManager.Instance().ResetValue();
            _ChangeState(EPusherItemState.eSTATE_USE_NETWORK_ERROR);
        }
    }

    // アイテム使用通信エラーステートの開始.
    private void _InitStateUseNetworkError() {
    }

    // アイテム使用通信エラーステートの終了.
    private void _ExitStateUseNetworkError() {
    }

    // アイテム使用通信エラーステートの更新.
    private void _UpdateStateUseNetworkError() {
        // Runs on the first update after entry with no popup of its own. It goes back through the
        // confirm out animation to a rebuilt list.
        m_NextState = EPusherItemState.eSTATE_ITEM_LIST_IN;
        _ChangeState(EPusherItemState.eSTATE_CONFIRM_OUT);
    }



    //-------------------------.
    // 使用不能表示.
    //-------------------------.

    // 使用不能インステート開始.
    private void _InitStateUseImpossibleIn()
    {
        // Shown when _IsUseCurrent refused the item. It has no per-item content.
        m_UseImpossibleTop    = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "item_use_impossible", m_PopupPanel);
        m_UseImpossibleTop.animation.Play(IN_ANIM_NAME);
    }

    // 使用不能インステート終了.
    private void _ExitStateUseImpossibleIn() {
    }

    // 使用不能インステート更新.
    private void _UpdateStateUseImpossibleIn() {
        // インアニメが終了したら通常ステートへ.
        if (!m_UseImpossibleTop.animation.isPlaying) {
            _ChangeState(EPusherItemState.eSTATE_USE_IMPOSSIBLE);
        }
    }

    // 使用不能ステート開始.
    private void _InitStateUseImpossible() {
    }

    // 使用不能ステート終了.
    private void _ExitStateUseImpossible() {
    }

    // 使用不能ステート更新.
    private void _UpdateStateUseImpossible() {
        // OKボタン.
        CommonButton okBtn = m_UseImpossibleTop.transform.FindChild("ok_btn").GetComponent<CommonButton>();
        // Only the OK button is read; there is no back key handling here.
        if (okBtn.isTap) {
            okBtn.ResetTap();
            SoundCommon.PlaySound("sound_sys_decide");
            _ChangeState(EPusherItemState.eSTATE_USE_IMPOSSIBLE_OUT);
        }
    }

    // 使用不能アウトステート開始.
    private void _InitStateUseImpossibleOut()
    {
        m_UseImpossibleTop.animation.Play(OUT_ANIM_NAME);
    }

    // 使用不能アウトステート終了.
    private void _ExitStateUseImpossibleOut()
    {
        // The popup is destroyed after its out animation has finished.
        GameObject.Destroy(m_UseImpossibleTop);
        m_UseImpossibleTop = null;
    }

    // 使用不能アウトステート更新.
    private void _UpdateStateUseImpossibleOut()
    {
        // アイテム一覧へ.
        if (!m_UseImpossibleTop.animation.isPlaying) {
            // Returns straight to a rebuilt list without using m_NextState.
            _ChangeState(EPusherItemState.eSTATE_ITEM_LIST_IN);
        }
    }



    //-------------------------.
    // 使用結果.
    //-------------------------.

    // 使用結果インステート開始.
    private void _InitStateUseResultIn()
    {
        // Result popup for non-coin items and for every item used through the tutorial shortcut.
        m_UseResultTop      = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "item_use_pusher_item", m_PopupPanel);
        m_UseResultTop.animation.Play(IN_ANIM_NAME);

        // アイテム名.
        UILabel textItemName = m_UseResultTop.transform.Find("text_item_name").GetComponent<UILabel>();
        // The name uses the same text ID base plus enum value as the list.
        textItemName.text = TextData.GetTextByID(141007 + (int) m_ItemInfoList[m_SelectIndex].type);
    }   

    // 使用結果インステート終了.
    private void _ExitStateUseResultIn() {
    }

    // 使用結果インステート更新.
    private void _UpdateStateUseResultIn() {
        // インアニメが終了したら通常ステートへ.
        if (!m_UseResultTop.animation.isPlaying) {
            _ChangeState(EPusherItemState.eSTATE_USE_RESULT);
        }
    }

    // 使用結果ステート開始.
    private void _InitStateUseResult() {
    }

    // 使用結果ステート終了.
    private void _ExitStateUseResult() {
    }

    // 使用結果ステート更新.
    private void _UpdateStateUseResult() {
        // OKボタン.
        CommonButton okBtn = m_UseResultTop.transform.Find("ok_btn").GetComponent<CommonButton>();
        if (okBtn.isTap) {
            okBtn.ResetTap();
            SoundCommon.PlaySound("sound_sys_decide");
            // tutorial
            if (PusherManager.Instance().questTutorial != null) {
                // Advances the tutorial only in its two result states.
                if (    PusherManager.Instance().questTutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_ITEM_RESULT1
                    ||  PusherManager.Instance().questTutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_ITEM_RESULT2)
                {
                    PusherManager.Instance().questTutorial.isGoNextState = true;
                }
            }
            // end tutorial
            _ChangeState(EPusherItemState.eSTATE_USE_RESULT_OUT);
            return;
        }
    }

    // 使用結果アウトステート開始.
    private void _InitStateUseResultOut()
    {
        m_UseResultTop.animation.Play(OUT_ANIM_NAME);
    }

    // 使用結果アウトステート終了.
    private void _ExitStateUseResultOut()
    {
        GameObject.Destroy(m_UseResultTop);
        m_UseResultTop = null;
    }

    // 使用結果アウトステート更新.
    private void _UpdateStateUseResultOut()
    {
        // 閉じる.
        if (!m_UseResultTop.animation.isPlaying) {
            // Closing ends in eSTATE_NONE, whose init clears the pause set in Open.
            _ChangeState(EPusherItemState.eSTATE_NONE);
        }
    }



    //-------------------------.
    // コイン使用結果.
    //-------------------------.

    // コイン使用結果インステート開始.
    private void _InitStateUseResultCoinIn()
    {
        // Coin result popup, reached only after a successful request for a coin type.
        m_UseResultCoinTop      = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "item_use_result", m_PopupPanel);
        m_UseResultCoinTop.animation.Play(IN_ANIM_NAME);

        // アイテム名.
        UILabel textItemName = m_UseResultCoinTop.transform.Find("text_item_name").GetComponent<UILabel>();
        textItemName.text = TextData.GetTextByID(141007 + (int) m_ItemInfoList[m_SelectIndex].type);

        // 所持数.
        UILabel textHoldCountPrev   = m_UseResultCoinTop.transform.Find("text_hold_count_prev").GetComponent<UILabel>();
        UILabel textHoldCountNew    = m_UseResultCoinTop.transform.Find("text_hold_count_new").GetComponent<UILabel>();
        // The snapshot count minus one, not a fresh read; holding 3 shows 3 then 2.
        int itemNum = m_ItemInfoList[m_SelectIndex].num;
        int newItemNum = (itemNum - 1);
        textHoldCountPrev.text  = itemNum.ToString();
        textHoldCountNew.text   = newItemNum.ToString();

        // 所持コイン数.
        UILabel textCoinCountPrev   = m_UseResultCoinTop.transform.Find("text_coin_count_prev").GetComponent<UILabel>();
        UILabel textCoinCountNew    = m_UseResultCoinTop.transform.Find("text_coin_count_new").GetComponent<UILabel>();
        // The earlier value is the count taken before UseItem, and the new value is read from
        // player data when this popup opens.
        textCoinCountPrev.text  = m_PrevCoinNum.ToString();
        textCoinCountNew.text   = DataManager.Instance().playerData.coin.ToString();
    }   

    // コイン使用結果インステート終了.
    private void _ExitStateUseResultCoinIn() {
    }

    // コイン使用結果インステート更新.
    private void _UpdateStateUseResultCoinIn() {
        // インアニメが終了したら通常ステートへ.
        if (!m_UseResultCoinTop.animation.isPlaying) {
            // OK is ignored until the in animation ends.
            _ChangeState(EPusherItemState.eSTATE_USE_RESULT_COIN);
        }
    }

    // コイン使用結果ステート開始.
    private void _InitStateUseResultCoin() {
    }

    // コイン使用結果ステート終了.
    private void _ExitStateUseResultCoin() {
    }

    // コイン使用結果ステート更新.
    private void _UpdateStateUseResultCoin() {
        // OKボタン.
        CommonButton okBtn = m_UseResultCoinTop.transform.Find("ok_btn").GetComponent<CommonButton>();
        if (okBtn.isTap) {
            okBtn.ResetTap();
            SoundCommon.PlaySound("sound_sys_decide");
            // The popup plays its out animation before the item popup closes.
            _ChangeState(EPusherItemState.eSTATE_USE_RESULT_COIN_OUT);
            return;
        }
    }

    // コイン使用結果アウトステート開始.
    private void _InitStateUseResultCoinOut()
    {
        m_UseResultCoinTop.animation.Play(OUT_ANIM_NAME);
    }

    // コイン使用結果アウトステート終了.
    private void _ExitStateUseResultCoinOut()
    {
        // Destroyed only after the out animation has finished.
        GameObject.Destroy(m_UseResultCoinTop);
        m_UseResultCoinTop = null;
    }

    // コイン使用結果アウトステート更新.
    private void _UpdateStateUseResultCoinOut()
    {
        // 閉じる.
        if (!m_UseResultCoinTop.animation.isPlaying) {
            // Closes the item popup, which unpauses in _InitStateNone.
            _ChangeState(EPusherItemState.eSTATE_NONE);
        }
    }





    //-------------------------.
    // メンバ変数.
    //-------------------------.
    // 状態.
    EPusherItemState    m_State;
    // 次に移行する状態.
    EPusherItemState    m_NextState;
    // カウンタ.
    float               m_Time;

    // アイテムボタンコライダー.
    BoxCollider m_ItemButtonCol;
    // ボタン.
    CommonButton m_ItemButton;

    // ポップアップパネル.
    Transform m_PopupPanel;

    // アイテムリストのトップ.
    GameObject m_ItemListTop;
    // 確認のトップ.
    GameObject m_ConfirmTop;
    // 使用不能のトップ.
    GameObject m_UseImpossibleTop;
    // 使用結果のトップ.
    GameObject m_UseResultTop;
    // コイン使用結果のトップ.
    GameObject m_UseResultCoinTop;

    // アイテム情報リスト.
    ItemInfo[] m_ItemInfoList;
    // 選択したインデックス
    int m_SelectIndex;
    // 使用前のコイン数.
    int m_PrevCoinNum;

    // アイテム購入.
    bool m_IsBuyItem = false;
};
