/*
 * Fills a card buildup confirmation page. InitConfirmPage clones the first material slot into
 * seven more. UpdateConfirmPage then redraws the base card's stats, the eight material slots, a
 * rarity alert, the star cost beside the player's held stars, and the OK and reset button states.
 * InitConfirmPage must run before UpdateConfirmPage, because the update looks up card_000 to
 * card_007 by path and uses each result without a null check. UpdateConfirmPage also needs at
 * least eight non-null entries in materialCardData, with unused slots given as empty cards.
 */
using UnityEngine;

public class DeckBuildupConfirm
{
    /// <summary>
    /// Number of material slots, used both when cloning slots and in every loop over
    /// materialCardData.
    /// </summary>
    private const int MATERIAL_CARD_NUM = 8;
    private const int BUILDUP_CONFIRM = 130010;
	/// <summary>
	/// Text IDs passed to TextData.GetTextByID for the star cost title, the held star title and the
	/// alert text.
	/// </summary>
	private const int COST_STAR_POINT	= 130093;
    private const int HOLD_STAR_POINT	= 130094;
    private const int ALERT_MESSAGE     = 130128;
	
	// 説明　：　合成確認ページの初期化処理
	// 引数１：　合成確認ページのゲームオブジェクト
	// 返り値：　なし
    public static void InitConfirmPage (GameObject pageObject)
    {
        // card_000 is the template, and its clones are parented to the same grid.
        Transform cardTrans = pageObject.transform.FindChild ("scroll_panel/material_card_table/card_grid/card_000");
        // Starts at 1 because card_000 already exists, so only card_001 to card_007 are created.
        // The three-digit padding (5 becomes card_005) matches the paths UpdateConfirmPage
        // searches.
        for (int i = 1; i < MATERIAL_CARD_NUM; ++i) {
            string cardName = "card_" + i.ToString ("D3");
            GameLoader.Instance ().LoadObject (cardTrans.gameObject, cardTrans.parent, cardName);
        }
    }

	// 説明　：　合成確認ページの更新処理
	// 引数１：　合成確認ページのゲームオブジェクト
	// 引数２：　ベースになるカードデータ
	// 引数３：　素材になるカードデータ
	// 返り値：　なし
    public static void UpdateConfirmPage (GameObject pageObject, CardData baseCardData, CardData [] materialCardData, int cost)
    {
        Transform table = pageObject.transform.FindChild ("scroll_panel/base_card_table");

        // ベースカード画像を表示
        baseCardData.SetSmallCardImage (table.FindChild ("card_data").gameObject, false);

        // ベースカードの情報を表示
        MenuUtility.SetText ("name", baseCardData.databaseCard.cardName, table.gameObject);
        MenuUtility.SetText ("rarity", baseCardData.GetRarityString (), table.gameObject);
        MenuUtility.SetText ("hp", baseCardData.hp.ToString (), table.gameObject);
        MenuUtility.SetText ("atk", baseCardData.attack.ToString (), table.gameObject);

        int percent = baseCardData.GetExpPercent ();
        bool isMax = baseCardData.IsLevelMax ();
        // The bar and the percent label both use the same value, with isMax passed so the bar can
        // show the max-level case.
        CardData.SetExpBar (percent, isMax, table.gameObject);
        MenuUtility.SetText ("exp", percent + "%", table.gameObject);

        // 素材カード画像を表示
        Transform childTrans = null;
        for (int i = 0; i < MATERIAL_CARD_NUM; ++i) {
            childTrans = pageObject.transform.FindChild ("scroll_panel/material_card_table/card_grid/card_" + i.ToString ("D3"));
            // An empty slot gets the default placeholder image and skips the card image call.
            if(materialCardData[i].IsEmpty())
            {
                CardData.SetDefaultSmallImage(childTrans.gameObject);
                continue;
            }
            materialCardData [i].SetSmallCardImage (childTrans.gameObject, false);
        }

        // Rクラス以上のカードが居るか
        bool isAlert = false;
        // The alert turns on as soon as one non-empty material is rare or higher, and the loop
        // stops at the first such card.
        for (int i = 0; i < MATERIAL_CARD_NUM; ++i) {
            if(materialCardData[i].IsEmpty())
            {
                continue;
            }
            else if(materialCardData[i].databaseCard.rarity >= CommonDefine.ECardRarity.eRARITY_RARE)
            {
                isAlert = true;
                break;
            }
        }

        MenuUtility.SetActive("scroll_panel/alert_table", isAlert, pageObject);
        // The alert text is set every time, even while the alert table is hidden.
        MenuUtility.SetText("scroll_panel/alert_table/text_alert", TextData.GetTextByID(ALERT_MESSAGE), pageObject);

        MenuUtility.SetText ("scroll_panel/star_table/star_cost_title", TextData.GetTextByID (COST_STAR_POINT), pageObject);
        MenuUtility.SetText ("scroll_panel/star_table/star_cost_num", cost.ToString (), pageObject);
        MenuUtility.SetText ("scroll_panel/star_table/star_hold_title", TextData.GetTextByID (HOLD_STAR_POINT), pageObject);
        MenuUtility.SetText ("scroll_panel/star_table/star_hold_num", DataManager.Instance ().playerData.star.ToString (), pageObject);

        bool isSelectCard = false;
        // The OK button shows, and the reset button uses its active sprite set, only when at least
        // one slot holds a card.
        for (int i = 0; i < MATERIAL_CARD_NUM; ++i) {
            if(!materialCardData [i].IsEmpty())
            {
                isSelectCard = true;
                break;
            }
        }

        MenuUtility.SetActive ("scroll_panel/ok_btn", isSelectCard, pageObject);
        UIImageButton resetBtn = pageObject.transform.FindChild ("scroll_panel/reset_btn").GetComponent<UIImageButton> ();
        if (isSelectCard)
        {
            resetBtn.normalSprite = "reset_btn1";
            resetBtn.hoverSprite = "reset_btn2";
            resetBtn.pressedSprite = "reset_btn2";
        }
        else
        {
            resetBtn.normalSprite = "reset_btn3";
            resetBtn.hoverSprite = "reset_btn3";
            resetBtn.pressedSprite = "reset_btn3";
        }
        // Disabling and re-enabling the button object makes it redraw with the sprite names just
        // assigned.
        resetBtn.gameObject.SetActive(false);
        resetBtn.gameObject.SetActive(true);
    }
}
