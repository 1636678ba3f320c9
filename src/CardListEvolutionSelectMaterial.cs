/*
 * Builds the list of cards that can be used as evolution material for a chosen base card, and
 * prices the selected material in stars. After the base class sorts, SortCardList blanks out three
 * kinds of card: the base card itself, cards whose card id is not among the base card's material
 * ids, and cards found in any deck. It then rebuilds the array with the qualifying deck cards
 * first and the remaining non-empty sorted cards after them. UpdateState polls the card slots on
 * each call; a tap selects a card and refreshes the tables, and a still press held over one second
 * hands the card to the long-tap callback. The base card, rarity base values and evolve ratios
 * must be set before InitCardList, because sorting and cost calculation read them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// カードリスト進化素材選択リスト.
/// </summary>
public class CardListEvolutionSelectMaterial : CardListBase
{
	/// <summary>
	/// Length of m_EvolveRatio. CalcEvolutionCost indexes it with the rarity difference shifted by
	/// DIFFERENCE_BASE, so indices 0..10 cover differences -5..+5.
	/// </summary>
	private const int BASIC_COST_LIST_MAX = 11;

	/// <summary>
	/// Added to (material rarity - base rarity) so that equal rarities map to index 5 of
	/// m_EvolveRatio. For example, a material of rarity 2 on a base of rarity 4 gives -2 + 5 = 3.
	/// </summary>
	private const int DIFFERENCE_BASE = 5;

	/// <summary>
	/// Text ids looked up through TextData.GetTextByID for the star table titles written in
	/// InitCardList.
	/// </summary>
	private const int COST_STAR_POINT = 130093;
	private const int HOLD_STAR_POINT = 130094;

	/// <summary>
	/// Card being evolved. _RemoveCard, _InsertCard, _IsIncludeMaterialCardList and
	/// CalcEvolutionCost all dereference it, so it must be set through baseCardData before the list
	/// is sorted.
	/// </summary>
	private CardData m_BaseCardData = null;

	private float m_CostRatio = 0.0f;
	private float m_ExpRatio = 0.0f;
	private float m_BonusRatio = 0.0f;
	/// <summary>
	/// Base star value per rarity, indexed by the base card's rarity minus one, so rarity 1 reads
	/// element 0.
	/// </summary>
	private int[] m_RarityInitValue = new int[8];
	/// <summary>
	/// Cost multiplier per rarity difference, indexed by difference + DIFFERENCE_BASE.
	/// </summary>
	private float[] m_EvolveRatio = new float[BASIC_COST_LIST_MAX];
	/// <summary>
	/// Called by UpdateState with the long-pressed card. While it is null, a long press only
	/// selects the card and plays the sound.
	/// </summary>
	private Action<CardData> m_LongTapCallback = null;

	/**
	 * コンストラクタ.
	 */
	public CardListEvolutionSelectMaterial(MenuPageBase parent, int cardNum) : base(parent, cardNum)
	{
		// Sort settings are restored from prefs under keys suffixed with this page's state number,
		// so each card-list page keeps its own setting. A value of 0 is used when nothing is
		// stored.
		m_SortAttribute = (SortCardBy.ESortAttribute)McPrefs.GetInt("CardListSortAttribute" + (int)MenuScene.EState.EVOLUTION_SELECT_MATERIAL_PAGE, 0);
		m_SortOption = (SortCardBy.ESortOption)McPrefs.GetInt("CardListSortOption" + (int)MenuScene.EState.EVOLUTION_SELECT_MATERIAL_PAGE, 0);
	}

	/**
	 * ソート条件属性.
	 */
	public SortCardBy.ESortAttribute sortAttribute
	{
		set
		{
			m_SortAttribute = value;
			// Saved immediately under the key the constructor reads, so the choice survives the
			// next construction of this list.
			McPrefs.SetInt("CardListSortAttribute" + (int)MenuScene.EState.EVOLUTION_SELECT_MATERIAL_PAGE, (int)m_SortAttribute);
		}

		get
		{
			return m_SortAttribute;
		}
	}

	/**
	 * ソート条件オプション.
	 */
	public SortCardBy.ESortOption sortOption
	{
		set
		{
			m_SortOption = value;
			McPrefs.SetInt("CardListSortOption" + (int)MenuScene.EState.EVOLUTION_SELECT_MATERIAL_PAGE, (int)m_SortOption);
		}

		get
		{
			return m_SortOption;
		}
	}

	/**
	 * 素体カードデータ.
	 */
	public CardData baseCardData
	{
		set
		{
			// The filtered list and the cost both read this at call time, so a new base card only
			// takes effect on the next SortCardList and UpdateCardList.
			m_BaseCardData = value;
		}
	}

	/**
	 * コスト算出倍率.
	 */
	public float costRatio
	{
		set
		{
			m_CostRatio = value;
		}

		get
		{
			return m_CostRatio;
		}
	}

	/**
	 * 経験値算出倍率.
	 */
	public float expRatio
	{
		set
		{
			m_ExpRatio = value;
		}

		get
		{
			return m_ExpRatio;
		}
	}

	/**
	 * レアリティボーナス算出倍率.
	 */
	public float bonusRatio
	{
		set
		{
			m_BonusRatio = value;
		}

		get
		{
			return m_BonusRatio;
		}
	}
	
	/**
	 * レアリティ基礎値を設定する.
	 */
	public void SetRarityInitValue(int no, int ratio)
	{
		// no must lie within 0..7, the array length; CalcEvolutionCost reads index rarity - 1.
		m_RarityInitValue[no] = ratio;
	}

	/**
	 * 進化コスト倍率を設定する.
	 */
	public void SetEvolveRatio(int no, float ratio)
	{
		// no must lie within 0..10, which is rarity difference -5..+5 after DIFFERENCE_BASE is
		// added.
		m_EvolveRatio[no] = ratio;
	}

	/**
	 * ロングタップ判定コールバック設定.
	 */
	public Action<CardData> longTapCallback
	{
		set
		{
			m_LongTapCallback = value;
		}
	}

	/**
	 * 状態を更新する.
	 */
	public override void UpdateState()
	{
		base.UpdateState();

		CardButton cardButton = null;
		// Slots card_000, card_001 and so on are scanned in order. Only the first tapped or
		// long-pressed slot is handled per call, and the method returns before the sort dialog is
		// checked.
		for (int i = 0; i < m_CardNum; i++) {
			cardButton = m_Parent.pageObject.transform.FindChild("page_top/scroll_panel/scroll_grid/card_" + i.ToString("D3")).GetComponent<CardButton>();
			if (cardButton.isTap == true) {
				cardButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_card", false);
				// _GetCardIndex maps the visible slot to a position in m_SortedCardData. The slot
				// number is then passed on so the button state can single out that slot.
				m_SelectedCardData = m_SortedCardData[_GetCardIndex(i)];
				_UpdateButtonState(i);
				return;
			} else if (cardButton.pressedTime > 1.0f) {
				if (cardButton.IsButtonMoved() == true) {
					cardButton.ResetPressed();
					continue;
				} else {
				SoundCommon.PlaySound("sound_sys_decide", false);
				// The card is selected before the callback runs, so m_SelectedCardData matches the
				// card the callback receives.
				m_SelectedCardData = m_SortedCardData[_GetCardIndex(i)];
				if (m_LongTapCallback != null) {
					m_LongTapCallback(m_SelectedCardData);
					}
					return;
				}
			}
		}

		if (m_Parent.dialogObject != null) {
			// The dialog's object name tells which sort dialog is open. Its buttons select_btn_00,
			// select_btn_01 and so on map one-to-one to the enum values.
			if (m_Parent.dialogObject.name == SORT_ATTRIBUTE_OBJECT_NAME) {
				CommonButton button = null;
				for (int i = 0; i < (int)SortCardBy.ESortAttribute.eSORT_NUM; i++) {
					button = m_Parent.dialogObject.transform.FindChild("scroll_panel/scroll_grid/select_btn_" + i.ToString("D2")).GetComponent<CommonButton>();
					if (button.isTap == true) {
						button.ResetTap();
						SoundCommon.PlaySound("sound_sys_decide", false);
						// Assigning through the property saves the choice. The list is re-sorted
						// and redrawn before the dialog closes and the camera mask is restored.
						sortAttribute = (SortCardBy.ESortAttribute)i;
						SortCardList();
						UpdateCardList();
						MenuUtility.CloseDialog(m_Parent.dialogObject, string.Empty);
						CameraMask.Instance().CameraMaskAllOn();
						return;
					}
				}
			} else if (m_Parent.dialogObject.name == SORT_OPTION_OBJECT_NAME) {
				CommonButton button = null;
				for (int i = 0; i < (int)SortCardBy.ESortOption.eSORT_OPTION_NUM; i++) {
					button = m_Parent.dialogObject.transform.FindChild("scroll_panel/scroll_grid/select_btn_" + i.ToString("D2")).GetComponent<CommonButton>();
					if (button.isTap == true) {
						button.ResetTap();
						SoundCommon.PlaySound("sound_sys_decide", false);
						sortOption = (SortCardBy.ESortOption)i;
						SortCardList();
						UpdateCardList();
						MenuUtility.CloseDialog(m_Parent.dialogObject, string.Empty);
						CameraMask.Instance().CameraMaskAllOn();
						return;
					}
				}
			}
		}
	}

	/**
	 * ボタンの状態を更新する.
	 */
	protected override void _UpdateButtonState(int cardIndex)
	{
		base._UpdateButtonState(cardIndex);

		// Redraws the name, rarity and star cost for the current selection.
		_UpdateCardDataTable();
		_UpdateCardNumTable();

		// The OK button is hidden when nothing is selected. Otherwise _ChangeButtonType receives
		// whether the card is outside every deck, since deck cards that are materials are still
		// listed.
		if (m_SelectedCardData.IsEmpty() == true) {
			MenuUtility.SetActive("ok_btn", false, m_Parent.pageObject);
		} else {
			DeckDataManager deckDataManager = DataManager.Instance().deckDataManager;
			bool isNotIncludeAllDeck		= deckDataManager.IsNotIncludeAllDeck(m_SelectedCardData);
			Transform buttonObject			= m_Parent.pageObject.transform.FindChild("ok_btn");
			_ChangeButtonType(buttonObject, "ok_btn", isNotIncludeAllDeck);
		}
	}

	/**
	 * カードリストを初期化する.
	 */
	public override void InitCardList()
	{
		base.InitCardList();

		// The list must be sorted before it is updated so icons and tables read the filtered
		// array. The star titles and the player's held star count are written once here.
		SortCardList();
		UpdateCardList();

		MenuUtility.SetText("star_table/star_cost_title", TextData.GetTextByID(COST_STAR_POINT), m_Parent.pageObject);
		MenuUtility.SetText("star_table/star_hold_title", TextData.GetTextByID(HOLD_STAR_POINT), m_Parent.pageObject);
		MenuUtility.SetText("star_table/star_hold_num", DataManager.Instance().playerData.star.ToString(), m_Parent.pageObject);
	}

	/**
	 * カードリストをソートする.
	 */
	public override void SortCardList()
	{
		base.SortCardList();

		// Order matters here. _RemoveCard blanks entries in the base-sorted array, then
		// _InsertCard puts deck materials first and drops the blanks. For example, [A in deck, B
		// material, C not material] becomes [empty, B, empty] and then [A, B] when A is a
		// material.
		_RemoveCard();
		_InsertCard();
	}

	/**
	 * カードリストを更新する.
	 */
	public override void UpdateCardList()
	{
		base.UpdateCardList();

		_SetCardIcon();
		// Passes -1, a slot index that no slot has.
		_UpdateButtonState(-1);
	}

	/**
	 * カードのアイコンを設定する.
	 */
	protected override void _SetCardIcon()
	{
		DeckDataManager deckDataManager = DataManager.Instance().deckDataManager;

		int cardIndex = 0;
		GameObject cardObject = null;
		for (int i = 0; i < m_CardNum; i++) {
			cardIndex  = _GetCardIndex(i);
			// GameObject.Find only finds active objects, so slots that are not found are skipped
			// by the null check.
			cardObject = GameObject.Find("scroll_grid/card_" + i.ToString("D3"));
			if (cardObject != null) {
				if (m_SortedCardData[cardIndex].isNew != 0) {
					_ActivateIcon(cardObject.transform, "icon_new", "new_object/icon_new");
				}

				if (m_SortedCardData[cardIndex].IsLevelMax() == true) {
					_ActivateIcon(cardObject.transform, "icon_crown", "crown_object/icon_crown");
				}

				// Cards in any deck get a gray overlay and an in-use badge. The badge sprite names
				// the first of the five decks containing the card, deck1 through deck5, and is
				// only set if the badge is active.
				if (deckDataManager.IsNotIncludeAllDeck(m_SortedCardData[cardIndex]) == false) {
					_ActivateIcon(cardObject.transform, "gray_sprite", "gray_object/gray_sprite");

					_ActivateIcon(cardObject.transform, "icon_in_use", "in_use_object/icon_in_use");
					Transform iconInUseObject = cardObject.transform.FindChild("icon_in_use");
					if ((iconInUseObject != null) && (iconInUseObject.gameObject.activeSelf == true)) {
						UISprite iconInUseSprite = iconInUseObject.GetComponent<UISprite>();
						for (int j = 0; j < 5; j++) {
							if (deckDataManager.deckData[j].IsNotInclude(m_SortedCardData[cardIndex]) == false) {
								iconInUseSprite.spriteName = "deck" + (j + 1);
								break;
							}
						}
					}
				}
			}
		}
	}

	/**
	 * カードデータ	テーブルを更新する.
	 */
	private void _UpdateCardDataTable()
	{
		_UpdateCardNumTable();

		if (m_SelectedCardData.IsEmpty() == true) {
			MenuUtility.SetText("card_data_table/name",		string.Empty, m_Parent.pageObject);
			MenuUtility.SetText("card_data_table/rarity",	string.Empty, m_Parent.pageObject);
		} else {
			MenuUtility.SetText("card_data_table/name",		m_SelectedCardData.databaseCard.cardName, m_Parent.pageObject);
			MenuUtility.SetText("card_data_table/rarity",	m_SelectedCardData.GetRarityString(),     m_Parent.pageObject);
		}

		// An empty selection gives a cost of 0.
		int used = CalcEvolutionCost(m_SelectedCardData);
		MenuUtility.SetText("star_table/star_cost_num", used.ToString(), m_Parent.pageObject);
	}

	/**
	 * 進化素材カードのコストを計算する.
	 */
	public int CalcEvolutionCost(CardData materialCardData)
	{
		int cost = 0;

		if (materialCardData.IsEmpty() == false) {
			// Cost is the base card's rarity base value times the ratio for the rarity difference,
			// truncated toward zero. For base rarity 3 and material rarity 4, the index is 1 + 5 =
			// 6, giving (int)(m_RarityInitValue[2] * m_EvolveRatio[6]); with 1000 and 1.5 the cost
			// is 1500.
			int rarityDifference	= (int)materialCardData.databaseCard.rarity - (int)m_BaseCardData.databaseCard.rarity;
			int costRateNo							= rarityDifference + DIFFERENCE_BASE;
			cost									= (int)((m_RarityInitValue[(int)m_BaseCardData.databaseCard.rarity - 1]) * m_EvolveRatio[costRateNo]);
		}

		return cost;
	}

	/**
	 * リセットする.
	 */
	public void Reset()
	{
		// Clears the selection only. Nothing on screen changes until the next _UpdateButtonState.
		m_SelectedCardData  = new CardData();
	}

	/**
	 * カードを削除する.
	 */
	private void _RemoveCard()
	{
		DeckDataManager deckDataManager = DataManager.Instance().deckDataManager;
		// Entries are blanked in place so the array length holds until _InsertCard compacts it.
		// The first matching condition blanks the entry.
		for (int i = 0; i < m_SortedCardData.Length; i++) {
			if (m_BaseCardData.uniqueId == m_SortedCardData[i].uniqueId) {
				m_SortedCardData[i] = new CardData();
			} else if (_IsIncludeMaterialCardList(m_SortedCardData[i]) == false) {
				m_SortedCardData[i] = new CardData();
			} else if (deckDataManager.IsNotIncludeAllDeck(m_SortedCardData[i]) == false) {
				m_SortedCardData[i] = new CardData();
			}
		}
	}

	/**
	 * カードを挿入する.
	 */
	private void _InsertCard()
	{
		DeckDataManager deckDataManager = DataManager.Instance().deckDataManager;

		List<CardData> tmpSortedList = new List<CardData>();

		DeckData deckDataTmp = null;
		CardData cardDataTmp = null;
		// Walks five decks of ten slots in deck order and takes material cards other than the base
		// card. A card also found in an earlier deck is skipped, so it is listed only under its
		// first deck.
		for (int i = 0; i < 5; i++) {
			deckDataTmp = deckDataManager.deckData[i];
			for (int j = 0; j < 10; j++) {
				bool isSkip = true;
				cardDataTmp = deckDataTmp.deckCardData[j];
				if (cardDataTmp.IsEmpty() == false) {
					if (m_BaseCardData.uniqueId == cardDataTmp.uniqueId) {
						continue;
					} else if (_IsIncludeMaterialCardList(cardDataTmp) == false) {
						continue;
					}

					for (int k = 0; k < i; k++) {
						if (deckDataManager.deckData[k].IsNotInclude(cardDataTmp) == false) {
							isSkip = false;
							break;
						}
					}

					if (isSkip == true) {
						tmpSortedList.Add(cardDataTmp);
					}
				}
			}
		}

		// Non-empty cards left by _RemoveCard follow the deck cards in their base sort order.
		for (int i = 0; i < m_SortedCardData.Length; i++) {
			if (!m_SortedCardData[i].IsEmpty()) {
				tmpSortedList.Add(m_SortedCardData[i]);
			}
		}

		// The replacement array is compacted, so its length can be shorter than before.
		m_SortedCardData = tmpSortedList.ToArray();
	}

	/* ベースカードの進化素材データかどうか */
	private bool _IsIncludeMaterialCardList(CardData cardData) {
		// Compares catalog card ids, not unique ids, so every owned copy of a listed card
		// qualifies. An empty material list matches nothing.
		int[] evolutionMaterialsArray = m_BaseCardData.GetMaterialCardIds();
		for (int i=0; i < evolutionMaterialsArray.Length; i++) {
			if (cardData.databaseCard.cardId == evolutionMaterialsArray[i]) {
				return true;
			}
		}
		return false;
	}
}
