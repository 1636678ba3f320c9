/*
 * Builds and refreshes a deck editing page for the deck currently selected in the deck data
 * manager. InitEditPage clones card_00 into nine more slots, then calls UpdateEditPage, which
 * redraws card icons, totals, skill names, the page number and the previous and next buttons. Each
 * helper reads its data from DataManager rather than from parameters, so after changing the
 * selected deck, one call to UpdateEditPage redraws the whole page. Slot lookups go through
 * GetCardTrans, which finds a slot under either the active or the passive parent.
 */
using UnityEngine;

public class DeckEditMain
{	
	// 説明　：　デッキ編集ページの初期化処理
	// 引数１：　デッキ編集ページのゲームオブジェクト
	// 返り値：　なし
    public static void InitEditPage(Transform parentTrans)
    {
        Transform rootTrans = parentTrans.FindChild ("card_table");
        Transform acctiveTrans = rootTrans.FindChild("active_card");
        Transform passiveTrans = rootTrans.FindChild ("passive_card");
        // card_00 is the template and stays under active_card, so the active group holds slots 0
        // to 5 and the passive group holds slots 6 to 9.
        Transform baseTrans = acctiveTrans.FindChild ("card_00");
        
        for (int i = 1; i < 10; ++i)
        {
            Transform parent = null;
            // i = 5 gives active_card/card_05, and i = 6 gives passive_card/card_06.
            if(i < 6)
            {
                parent = acctiveTrans;
            }
            else
            {
                parent = passiveTrans;
            }
            
			// The two-digit padding must match the names GetCardTrans builds.
			string cardName = "card_" + i.ToString ("D2");
            GameLoader.Instance ().LoadObject (baseTrans.gameObject, parent, cardName);
        }

        // Draws the page once right after the slots exist.
        UpdateEditPage(parentTrans);
    }
	
	// 説明　：　デッキ編集ページの更新処理
	// 引数１：　デッキ編集ページのゲームオブジェクト
	// 返り値：　なし
    public static void UpdateEditPage(Transform parentTrans)
    {
        SetCardIcon (parentTrans);
        SetStatus (parentTrans);
        SetSkill (parentTrans);
        SetPageNum (parentTrans);
        SetButton(parentTrans);
    }

    // 説明　：　各カードのアイコンを更新
	// 引数１：　デッキ編集ページのゲームオブジェクト
	// 返り値：　なし
    public static void SetCardIcon(Transform parentTrans)
    {
        DeckData deckData = DataManager.Instance ().deckDataManager.GetSelectedDeckData ();

        // Covers all ten slots, so the selected deck's deckCardData and cardType need at least ten
        // entries each.
        for (int i = 0; i < 10; ++i)
        {
            Transform cardTrans = GetCardTrans(parentTrans, i);
            // Turning the slot off and on re-runs its enable handling before it is redrawn.
            cardTrans.gameObject.SetActive(false);
            cardTrans.gameObject.SetActive(true);

            int childCount = cardTrans.childCount;
            // Removes every child except the three base parts, which clears leader or coop
            // overlays added by an earlier refresh, so repeated updates don't stack icons.
            // Object.Destroy takes effect at the end of the frame, so the child indices stay valid
            // during this loop.
            for (int index = 0; index < childCount; ++index)
            {
                Transform child = cardTrans.GetChild(index);
                if(child.name == "card_image" || child.name == "card_level" || child.name == "card_rare")
                {
                    continue;
                }
                Object.Destroy(child.gameObject);
            }

            // カードIDを元に更新
            deckData.deckCardData [i].SetSmallCardImage (cardTrans.gameObject, false);

            // 種類毎に更新
            DeckData.ECardType cardType = deckData.cardType[i];
            // Only coop and leader slots get an overlay; other types keep just the card image.
            if(cardType == DeckData.ECardType.eTYPE_COOP)
            {
                SetCoopCardImage(parentTrans, cardTrans);
            }
            else if(cardType == DeckData.ECardType.eTYPE_LEADER)
            {
                SetLeaderIcon(parentTrans, cardTrans);
            }
        }

        // The icon_data templates are hidden after the refresh, so only the copies placed on slots
        // stay visible.
        MenuUtility.SetActive ("card_table/active_card/icon_data", false, parentTrans.gameObject);
    }

    // 説明　：　各カードのゲームオブジェクトを取得
	// 引数１：　デッキ編集ページのゲームオブジェクト
    // 引数２：　取得するカードのインデックス
	// 返り値：　指定したカードのトランスフォーム
    public static Transform GetCardTrans(Transform parentTrans, int index)
    {
        // Tries the active group first and then the passive group. It returns null if neither
        // group has the slot, and callers here use the result without checking for that.
        Transform cardTrans = parentTrans.Find("card_table/active_card/card_" + index.ToString("D2"));
        if(null == cardTrans)
        {
            cardTrans = parentTrans.Find("card_table/passive_card/card_" + index.ToString("D2"));
        }
        return cardTrans;
    }

    // 説明　：　リーダーマークを設定
	// 引数１：　デッキ編集ページのゲームオブジェクト
    // 引数２：　リーダーマークに設定するカードのトランスフォーム
	// 返り値：　なし
    public static void SetLeaderIcon(Transform parentTrans, Transform cardTrans)
    {
        Transform leaderTrans = parentTrans.FindChild ("card_table/active_card/icon_data/leader_icon");
        // Clones the leader icon template as a child of the slot. SetCardIcon's cleanup destroys
        // this copy on the next refresh.
        GameLoader.Instance ().LoadObject (leaderTrans.gameObject, cardTrans, null);
    }

    // 説明　：　相方カード用のテキスト、チェックマークを設定
	// 引数１：　デッキ編集ページのゲームオブジェクト
    // 引数２：　コープカードに設定するカードのトランスフォーム
	// 返り値：　なし
    public static void SetCoopCardImage(Transform parentTrans, Transform cardTrans)
    {
        Transform coopTrans = parentTrans.FindChild ("card_table/active_card/icon_data/coop_image");
        // Clones the coop image template as a child of the slot, and the next SetCardIcon cleanup
        // removes it the same way as the leader icon.
        GameLoader.Instance ().LoadObject (coopTrans.gameObject, cardTrans, null);
    }

    // 説明　：　ステータスを更新
	// 引数１：　デッキ編集ページのゲームオブジェクト
	// 返り値：　なし
    public static void SetStatus (Transform parentTrans)
    {
        PlayerData playerData = DataManager.Instance ().playerData;
        DeckData selectDeckData = DataManager.Instance ().deckDataManager.GetSelectedDeckData ();

        string hp = selectDeckData.GetTotalHp ().ToString ("D");
        string atk = selectDeckData.GetTotalAttack ().ToString ("D");
        // Shows the cost as the deck total over the player's maximum, for example 12/30.
        string cost = selectDeckData.GetTotalCost ().ToString("D") + "/" + playerData.GetCostMax ().ToString ("D");
        // Shows the player's card count over cardMax.
        string cardCount = playerData.GetCardNum () + "/" + playerData.cardMax.ToString ("D");

        MenuUtility.SetText ("status_table/hp_text", hp, parentTrans.gameObject);
        MenuUtility.SetText ("status_table/atk_text", atk, parentTrans.gameObject);
        MenuUtility.SetText ("status_table/cost_text", cost, parentTrans.gameObject);
        MenuUtility.SetText ("status_table/card_num_text", cardCount, parentTrans.gameObject);
    }

    // 説明　：　スキルのテキストを更新
	// 引数１：　デッキ編集ページのゲームオブジェクト
	// 返り値：　なし
    public static void SetSkill (Transform parentTrans)
    {
        DeckData deckData = DataManager.Instance ().deckDataManager.GetSelectedDeckData ();

        GameObject activeSkillTable = parentTrans.FindChild ("active_skill_table").gameObject;
        GameObject passiveSkillTable = parentTrans.FindChild ("passive_skill_table").gameObject;

        // リーダー
        CardData leaderCard = deckData.GetLeaderCard ();
		// If there is no leader, or the leader card is empty, both leader labels are cleared.
		if(null != leaderCard && !leaderCard.IsEmpty())
		{
			MenuUtility.SetText ("leader", leaderCard.GetActiveSkill ().skillName, activeSkillTable);
			MenuUtility.SetText ("leader", leaderCard.GetPassiveSkill ().skillName, passiveSkillTable);
		}
		else
		{
			MenuUtility.SetText ("leader", string.Empty, activeSkillTable);
			MenuUtility.SetText ("leader", string.Empty, passiveSkillTable);
		}
        
        // 前衛
        {
            CardData[] activeList = deckData.GetActiveCards ();
            // 後衛
            CardData[] passiveList = deckData.GetPassiveCards ();

            // アクティブスキル
            for (int index = 0; index < activeList.Length; index++)
            {
                if(!activeList[index].IsEmpty())
                {
                    // Active skill labels are numbered across both lists, with active cards
                    // filling name_00 upward.
                    MenuUtility.SetText("name_grid/name_" + index.ToString("D2"), activeList[index].GetActiveSkill().skillName, activeSkillTable);
                }
                else
                {
                    MenuUtility.SetText("name_grid/name_" + index.ToString("D2"), string.Empty, activeSkillTable);
                }
            }

            // 後衛のアクティブスキル
            int baseCount = activeList.Length;
            for (int index = 0; index < passiveList.Length; index++)
            {
                if(!passiveList[index].IsEmpty())
                {
                    MenuUtility.SetText("name_grid/name_" + (index + baseCount).ToString("D2"), passiveList[index].GetActiveSkill().skillName, activeSkillTable);
                }
                else
                {
                    MenuUtility.SetText("name_grid/name_" + (index + baseCount).ToString("D2"), string.Empty, activeSkillTable);
                }
            }

            // Passiveスキル
            for (int index = 0; index < passiveList.Length; index++)
            {    
                if(!passiveList[index].IsEmpty())
                {
                    MenuUtility.SetText("name_grid/name_" + index.ToString("D2"), passiveList[index].GetPassiveSkill().skillName, passiveSkillTable);
                }
                else
                {
                    MenuUtility.SetText("name_grid/name_" + index.ToString("D2"), string.Empty, passiveSkillTable);
                }
            }
        }
    }

    // 説明　：　何番目のデッキが編集されているか数字で更新
    // 引数１：　デッキ編集ページのゲームオブジェクト
	// 返り値：　なし
    public static void SetPageNum (Transform parentTrans)
    {
        int selectDeckNum = DataManager.Instance ().deckDataManager.selectedDeckNum;

        Transform current = parentTrans.FindChild ("card_table/page_num/current_num");
        // The deck number is shown as a sprite named num_ plus that number, so deck 3 uses num_3.
        current.GetComponent<UISprite> ().spriteName = "num_" + selectDeckNum;

        Transform max = parentTrans.FindChild ("card_table/page_num/max_num");
        // The maximum shown is always num_5, the same upper bound SetButton uses.
        max.GetComponent<UISprite> ().spriteName = "num_" + 5;
    }

    // 説明　：　「左」 と 「右」 のボタンの表示非表示をデッキ番号から設定
    // 引数１：　デッキ編集ページのゲームオブジェクト
	// 返り値：　なし
    public static void SetButton(Transform parentTrans)
    {
        int selectDeckNum = DataManager.Instance ().deckDataManager.selectedDeckNum;

        // Next shows for decks below 5 and previous for decks above 1. So deck 1 shows only next,
        // deck 5 shows only previous, and decks 2 to 4 show both.
        bool rightButton = selectDeckNum < 5;
        MenuUtility.SetActive("btn_table/next_btn", rightButton, parentTrans.gameObject);

        bool leftButton = 1 < selectDeckNum;
        MenuUtility.SetActive("btn_table/prev_btn", leftButton, parentTrans.gameObject);
    }
}
