/*
 * Fills an evolution confirmation page that shows a base card plus two required inputs, a material
 * card and an element card. InitConfirmPage sets the fixed star titles once, and UpdateConfirmPage
 * redraws everything else on each call. While an input slot is empty, the page previews the card
 * the base card requires, taken from the card database and shown greyed out at level 1 with 0%
 * exp. Once an input is chosen, its real image, stats and exp are shown. The two select buttons,
 * the OK button and the reset button each switch between an active and a grey sprite set.
 */
using UnityEngine;

public class DeckEvolutionConfirm
{
	// メッセージID
	private const int COST_STAR_POINT = 130093;
	/// <summary>
	/// Same text IDs as the buildup page uses for its star titles.
	/// </summary>
	private const int HOLD_STAR_POINT = 130094;
	
	// 説明　：　進化確認ページの初期化処理
	// 引数１：　合成確認ページのゲームオブジェクト
	// 返り値：　なし
	public static void InitConfirmPage (GameObject pageObject)
    {
        MenuUtility.SetText ("scroll_panel/star_table/star_hold_title", TextData.GetTextByID (HOLD_STAR_POINT), pageObject);
        MenuUtility.SetText ("scroll_panel/star_table/star_cost_title", TextData.GetTextByID (COST_STAR_POINT), pageObject);
    }
	
	// 説明　：　合成確認ページの更新処理
	// 引数１：　合成確認ページのゲームオブジェクト
	// 引数２：　ベースになるカードデータ
	// 引数３：　素材になるカードデータ
	// 返り値：　なし
    public static void UpdateConfirmPage (GameObject pageObject, CardData baseCardData, CardData materialCardData, CardData elementCardData, int cost)
    {
		// percent and isMax are reused by the base, material and element sections in turn. Each
		// section assigns both before its SetExpBar call.
		int percent = 0;
		bool isMax = false;

        Transform table = pageObject.transform.FindChild ("scroll_panel/base_card_table");

		// ベースカード画像を表示
		Transform baseCardTrans = table.FindChild ("card_data");
		baseCardData.SetSmallCardImage (baseCardTrans.gameObject, false);

        // ベースカードの情報を表示
        MenuUtility.SetText ("name", baseCardData.databaseCard.cardName, table.gameObject);
		MenuUtility.SetText ("rarity", baseCardData.GetRarityString (), table.gameObject);
        MenuUtility.SetText ("hp", baseCardData.hp.ToString (), table.gameObject);
        MenuUtility.SetText ("atk", baseCardData.attack.ToString (), table.gameObject);

		// ベースカードの最大レベル確認
		isMax = baseCardData.IsLevelMax ();
		// The base card gets a grey overlay only when it is below max level.
		if (isMax == false) {
			baseCardTrans.FindChild("gray_sprite").gameObject.SetActive(true);
		}

		// ベースカードの経験値更新
        percent = baseCardData.GetExpPercent ();
        MenuUtility.SetText ("exp", percent + "%", table.gameObject);
        CardData.SetExpBar (percent, isMax, table.gameObject);
        

		// 素材カードの情報を更新
		Transform materialTable = pageObject.transform.FindChild ("scroll_panel/material_card_table");
		// With no material chosen, a preview of the required material is shown instead.
		if (materialCardData.IsEmpty ())
        {

			// 素材になるカードデータのidを取得
			int[] materialCardIds = baseCardData.GetMaterialCardIds();
			// Only the first id from GetMaterialCardIds is previewed, so that array must not be
			// empty on this path.
			DatabaseCard matDatabaseCard = CardData.GetDatabaseCardStatic(materialCardIds[0]);

			// 素材を選ぶボタンの手前に素材カードを表示
			Transform matCardTrans = materialTable.FindChild( "card_data" );
			// The preview is drawn at level 1 with the level label hidden and a grey overlay, so
			// it reads as a placeholder rather than an owned card.
			CardData.SetSmallCardImageStatic(matCardTrans.gameObject, matDatabaseCard, 1, false);
			matCardTrans.FindChild("card_level").gameObject.SetActive(false);
			matCardTrans.FindChild("gray_sprite").gameObject.SetActive(true);

            MenuUtility.SetText ("name", matDatabaseCard.cardName, materialTable.gameObject);
			MenuUtility.SetText ("rarity", CardData.GetRarityStringStatic(matDatabaseCard), materialTable.gameObject);

			// 素材の経験値情報
			isMax = false;
			percent = 0;
			MenuUtility.SetText ("exp", percent + "%", materialTable.gameObject);
		}
		else
		{
		    // 素材選択後
		    materialCardData.SetSmallCardImage (materialTable.FindChild ("card_data").gameObject, false);
		    MenuUtility.SetText ("name", materialCardData.databaseCard.cardName, materialTable.gameObject);
			MenuUtility.SetText ("rarity", materialCardData.GetRarityString(), materialTable.gameObject);

			// 素材の経験値情報
			isMax = materialCardData.IsLevelMax ();
			percent = materialCardData.GetExpPercent ();
			MenuUtility.SetText ("exp", percent + "%", materialTable.gameObject);
        }
        // Runs after either branch, using the exp values that branch set.
        CardData.SetExpBar (percent, isMax, materialTable.gameObject);

        // 素材ボタンの画像を設定する
        UIImageButton selectMaterialBtn = materialTable.FindChild ("select_material_btn").GetComponent<UIImageButton>();
		// Uses sprite sets 1 and 2 when the player holds a matching material card for this base
		// card, and set 3 for all three states otherwise.
		if(EvolveCardChecker.IsHoldMaterialCard(baseCardData))
        {
            selectMaterialBtn.normalSprite = "select_mat_btn1";
            selectMaterialBtn.hoverSprite = "select_mat_btn2";
            selectMaterialBtn.pressedSprite = "select_mat_btn2";
        }
        else
        {
            selectMaterialBtn.normalSprite = "select_mat_btn3";
            selectMaterialBtn.hoverSprite = "select_mat_btn3";
            selectMaterialBtn.pressedSprite = "select_mat_btn3";
        }
        // Disabling and re-enabling the button makes it redraw with the new sprite names.
        selectMaterialBtn.gameObject.SetActive(false);
        selectMaterialBtn.gameObject.SetActive(true);

		// エレメントカードの情報を更新
		Transform elementTable = pageObject.transform.FindChild ("scroll_panel/element_card_table");
		if (elementCardData.IsEmpty ())
		{
			//　自分の胎属性カードIDに対応するカード
			int elementMat = baseCardData.databaseCard.elementCardId;
			DatabaseCard databaseCard = CardData.GetDatabaseCardStatic(elementMat);

			// 素材を選ぶボタンの手前に素材カードを表示
			Transform elementCardTrans = elementTable.FindChild( "card_data" );
			CardData.SetSmallCardImageStatic(elementCardTrans.gameObject, databaseCard, 1, false);
			elementCardTrans.FindChild("card_level").gameObject.SetActive(false);
			elementCardTrans.FindChild("gray_sprite").gameObject.SetActive(true);

			MenuUtility.SetText ("name", databaseCard.cardName, elementTable.gameObject);
			MenuUtility.SetText ("rarity", CardData.GetRarityStringStatic(databaseCard), elementTable.gameObject);

			// 素材の経験値情報
			isMax = false;
			percent = 0;
			MenuUtility.SetText ("exp", percent + "%", elementTable.gameObject);
		}
		else
		{
			// 素材選択後
			elementCardData.SetSmallCardImage (elementTable.FindChild ("card_data").gameObject, false);
			MenuUtility.SetText ("name", elementCardData.databaseCard.cardName, elementTable.gameObject);
			MenuUtility.SetText ("rarity", elementCardData.GetRarityString(), elementTable.gameObject);

			// 素材の経験値情報
			isMax = elementCardData.IsLevelMax ();
			percent = elementCardData.GetExpPercent ();
			MenuUtility.SetText ("exp", percent + "%", elementTable.gameObject);
		}
		// As with the material table, this uses whichever exp values the branch above set.
		CardData.SetExpBar (percent, isMax, elementTable.gameObject);
		
		// エレメントボタンの画像を設定する
		UIImageButton elementMaterialBtn = elementTable.FindChild ("select_element_btn").GetComponent<UIImageButton>();
		// Same sprite choice as the material button, but it depends on holding the element card.
		if(EvolveCardChecker.IsHoldElementCard(baseCardData))
		{
			elementMaterialBtn.normalSprite = "select_mat_btn1";
			elementMaterialBtn.hoverSprite = "select_mat_btn2";
			elementMaterialBtn.pressedSprite = "select_mat_btn2";
		}
		else
		{
			elementMaterialBtn.normalSprite = "select_mat_btn3";
			elementMaterialBtn.hoverSprite = "select_mat_btn3";
			elementMaterialBtn.pressedSprite = "select_mat_btn3";
		}
		elementMaterialBtn.gameObject.SetActive(false);
		elementMaterialBtn.gameObject.SetActive(true);

		// ホールドしているスターポイント
		int star = DataManager.Instance ().playerData.star;

		// 必要なスターポイント
        MenuUtility.SetText ("scroll_panel/star_table/star_cost_num", cost.ToString (), pageObject);

        MenuUtility.SetText ("scroll_panel/star_table/star_hold_num", star.ToString (), pageObject);

		// 決定ボタンの画像を設定する
		GameObject okBtnObj = pageObject.transform.FindChild ("scroll_panel/ok_btn").gameObject;
		UIImageButton okBtn = okBtnObj.GetComponent<UIImageButton>();
		// The OK button looks enabled only when evolution is possible for the base card and both
		// inputs are chosen. Otherwise the grey sprite is used for all three states.
		if(EvolveCardChecker.IsAbleEvolution(baseCardData) && !materialCardData.IsEmpty() && !elementCardData.IsEmpty())
		{
			okBtn.normalSprite = "evolution_btn1";
			okBtn.hoverSprite = "evolution_btn2";
			okBtn.pressedSprite = "evolution_btn2";
		}
		else
		{
			okBtn.normalSprite = "evolution_gray_btn1";
			okBtn.hoverSprite = "evolution_gray_btn1";
			okBtn.pressedSprite = "evolution_gray_btn1";
		}

		okBtnObj.SetActive(false);
		okBtnObj.SetActive(true);

		// リセットボタンの画像を設定する
		bool isSelectCard = false;
		// The reset button looks active once either input has been chosen.
		if(!materialCardData.IsEmpty() || !elementCardData.IsEmpty())
		{
			isSelectCard = true;
		}
		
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
		resetBtn.gameObject.SetActive(false);
		resetBtn.gameObject.SetActive(true);
	}
}
