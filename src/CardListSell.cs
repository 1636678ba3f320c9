/*
 * Lets the player pick up to eight cards to sell and shows their total price in stars. The sorted
 * list puts deck cards first; they stay visible, grayed and marked with their deck, but a tap on
 * one adds nothing. Taps toggle cards in m_SellCardData, which stays packed from index 0 with
 * empty CardData after the last pick. Each refresh numbers the picked cards in the grid, shows the
 * last pick's name and rarity, sums the sell price, and shows an alert when a pick is rare or
 * above. Changing the sort clears the picks through Reset.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// カードリスト売却.
/// </summary>
public class CardListSell : CardListBase
{
	/// <summary>
	/// Maximum number of picks. It sets the length of m_SellCardData and the range of check sprites
	/// num_select_1..num_select_8.
	/// </summary>
	public const int SELL_CARD_NUM = 8;

	/// <summary>
	/// Text ids looked up through TextData.GetTextByID for the star table and the alert written in
	/// InitCardList.
	/// </summary>
	private const int GET_STAR_TITLE = 130127;
	private const int HOLD_STAR_TITLE = 130094;
	private const int ALERT_MESSAGE = 130126;

	/// <summary>
	/// Picked cards in pick order. Reset fills the array with empty CardData, and the loops here
	/// call IsEmpty and read uniqueId on every slot.
	/// </summary>
	private CardData[]	m_SellCardData	 = null;

	/// <summary>
	/// Parameters of the formula in CalcSellPrice.
	/// </summary>
	private float m_CostScale		= 0.0f;
	private float m_CostExponent	= 0.0f;
	private float m_LevelScale		= 0.0f;
	/// <summary>
	/// Fallback price per rarity, indexed by rarity minus one. It is used only when the catalog
	/// sell value is 0.
	/// </summary>
	private int[] m_BasicPrice		= new int[8];

	/**
	 * コンストラクタ.
	 */
	public CardListSell(MenuPageBase parent, int cardNum) : base(parent, cardNum)
	{
		// Runs first so m_SellCardData exists before any other call.
		Reset();
		m_SortAttribute = (SortCardBy.ESortAttribute)McPrefs.GetInt("CardListSortAttribute" + (int)MenuScene.EState.DECK_SELL_PAGE, 0);
		m_SortOption = (SortCardBy.ESortOption)McPrefs.GetInt("CardListSortOption" + (int)MenuScene.EState.DECK_SELL_PAGE, 0);
	}

	/**
	 * ソート条件属性.
	 */
	public SortCardBy.ESortAttribute sortAttribute
	{
		set
		{
			m_SortAttribute = value;
			McPrefs.SetInt("CardListSortAttribute" + (int)MenuScene.EState.DECK_SELL_PAGE, (int)m_SortAttribute);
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
			McPrefs.SetInt("CardListSortOption" + (int)MenuScene.EState.DECK_SELL_PAGE, (int)m_SortOption);
		}

		get
		{
			return m_SortOption;
		}
	}

	/**
	 * 売却しに渡したカードのデータ.
	 */
	public CardData[] sellCardData
	{
		set
		{
			// A replacement array is indexed up to SELL_CARD_NUM - 1 with every slot dereferenced,
			// so it needs that length and non-null entries.
			m_SellCardData = value;
		}

		get
		{
			return m_SellCardData;
		}
	}


	/**
	 * 売却計算設定係数.
	 */
	public float costScale
	{
		set
		{
			m_CostScale = value;
		}

		get
		{
			return m_CostScale;
		}
	}

	/**
	 * 売却計算設定指数.
	 */
	public float costExponent
	{
		set
		{
			m_CostExponent = value;
		}

		get
		{
			return m_CostExponent;
		}
	}

	/**
	 * 売却計算設定レベル係数.
	 */
	public float levelScale
	{
		set
		{
			m_LevelScale = value;
		}

		get
		{
			return m_LevelScale;
		}
	}

	/**
	 * 売却時デフォルト価格を設定する.
	 */
	public void SetBasicPrice(int no, int price)
	{
		// no must lie within 0..7; CalcSellPrice reads index rarity - 1.
		m_BasicPrice[no] = price;
	}

	/**
	 * 状態を更新する.
	 */
	public override void UpdateState()
	{
		base.UpdateState();

		CardButton cardButton = null;
		for (int i = 0; i < m_CardNum; i++) {
			cardButton = m_Parent.pageObject.transform.FindChild("page_top/scroll_panel/scroll_grid/card_" + i.ToString("D3")).GetComponent<CardButton>();
			if (cardButton.isTap == true) {
				cardButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_card", false);
				m_SelectedCardData = m_SortedCardData[_GetCardIndex(i)];
				// The tapped card is toggled in the pick list, then the grid is redrawn with slot
				// i enlarged.
				_AddSellCardData(m_SelectedCardData);
				_UpdateButtonState(i);
				return;
			} else if (cardButton.pressedTime > 1.0f) {
				if (cardButton.IsButtonMoved() == true) {
					cardButton.ResetPressed();
					continue;
				} else {
					SoundCommon.PlaySound("sound_sys_decide", false);
					m_SelectedCardData = m_SortedCardData[_GetCardIndex(i)];
					// A still long press opens the detail page without changing the picks.
					MenuManager.Instance().deckSellPage.GoDetailPage();
					return;
				}
			}
		}

		if (m_Parent.dialogObject != null) {
			if (m_Parent.dialogObject.name == SORT_ATTRIBUTE_OBJECT_NAME) {
				CommonButton button = null;
				for (int i = 0; i < (int)SortCardBy.ESortAttribute.eSORT_NUM; i++) {
					button = m_Parent.dialogObject.transform.FindChild("scroll_panel/scroll_grid/select_btn_" + i.ToString("D2")).GetComponent<CommonButton>();
					if (button.isTap == true) {
						button.ResetTap();
						SoundCommon.PlaySound("sound_sys_decide", false);
						sortAttribute = (SortCardBy.ESortAttribute)i;
						// Picks are dropped whenever the sort changes, before the list is
						// re-sorted and redrawn.
						Reset();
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
						Reset();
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
		// Enlarges only slot cardIndex; -1 resets every slot to the default scale.
		Transform tmpTransform = null;
		for (int i = 0; i < m_CardNum; i++) {
			tmpTransform = m_Parent.pageObject.transform.FindChild("page_top/scroll_panel/scroll_grid/card_" + i.ToString("D3"));
			if (i == cardIndex) {
				tmpTransform.localScale = new Vector3(EXPAND_CARD_SCALE, EXPAND_CARD_SCALE, 1.0f);
			} else {
				tmpTransform.localScale = new Vector3(DEFAULT_CARD_SCALE, DEFAULT_CARD_SCALE, 1.0f);
			}
		}

		// The detail button is shown only when there is at least one pick. During the tutorial its
		// collider is disabled.
		if (m_SellCardData[0].IsEmpty() == true) {
			Transform detailBtn = m_Parent.pageObject.transform.FindChild("detail_btn");
			if (detailBtn != null) {
				detailBtn.gameObject.SetActive(false);
			}
		} else {
			Transform detailBtn = m_Parent.pageObject.transform.FindChild("detail_btn");
			if (detailBtn != null) {
				detailBtn.gameObject.SetActive(true);
			}
			if (MenuManager.Instance().menuTutorial != null) {
				detailBtn.GetComponent<BoxCollider>().enabled = false;
			}
		}

		_SetCardNum();

		// Leaves m_SelectedCardData on the last pick, which the data table then shows. With no
		// picks, it keeps its earlier value.
		for (int i = 0; i < SELL_CARD_NUM; i++) {
			if (m_SellCardData[i].IsEmpty() == true) {
				break;
			}

			m_SelectedCardData = m_SellCardData[i];
		}

		_UpdateCardDataTable();

		// 売却カードが入っているかどうか.
		if (m_SellCardData[0].IsEmpty() == true) {
			MenuUtility.SetActive("ok_btn", false, m_Parent.pageObject);
		} else {
			// Slot 0 is non-empty here, so this is always true and the OK button takes the sell
			// type.
			bool isNotIncludeAllDeck = !m_SellCardData[0].IsEmpty();
			Transform buttonObject	 = m_Parent.pageObject.transform.FindChild("ok_btn");
			_ChangeButtonType(buttonObject, "sell_btn", isNotIncludeAllDeck);
		}
	}

	/**
	 * カードリストを初期化する.
	 */
	public override void InitCardList()
	{
		base.InitCardList();

		// The list must be sorted before it is updated. The titles, held star count and alert text
		// are written once here.
		SortCardList();
		UpdateCardList();

		MenuUtility.SetText("star_table/get_star_title", TextData.GetTextByID(GET_STAR_TITLE), m_Parent.pageObject);
		MenuUtility.SetText("star_table/hold_star_title", TextData.GetTextByID(HOLD_STAR_TITLE), m_Parent.pageObject);
		MenuUtility.SetText("star_table/hold_star_num", DataManager.Instance().playerData.star.ToString(), m_Parent.pageObject);
		MenuUtility.SetText("alert_table/text_alert", TextData.GetTextByID(ALERT_MESSAGE), m_Parent.pageObject);
	}

	/**
	 * カードリストをソートする.
	 */
	public override void SortCardList()
	{
		base.SortCardList();

		// Unlike the evolution list, _RemoveCard blanks only deck cards, so every owned card
		// remains with the deck cards moved to the front.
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
		_UpdateButtonState(-1);
	}

	/**
	 * カードのアイコンを設定する.
	 */
	protected override void _SetCardIcon()
	{
		DeckDataManager deckDataManager = DataManager.Instance().deckDataManager;

		int cardIndex			 = 0;
		GameObject cardObject	 = null;
		for (int i = 0; i < m_CardNum; i++) {
			cardIndex  = _GetCardIndex(i);
			cardObject = GameObject.Find("scroll_grid/card_" + i.ToString("D3"));
			if (cardObject != null) {
				if (m_SortedCardData[cardIndex].isNew != 0) {
					_ActivateIcon(cardObject.transform, "icon_new", "new_object/icon_new");
				}

				if (m_SortedCardData[cardIndex].IsLevelMax() == true) {
					_ActivateIcon(cardObject.transform, "icon_crown", "crown_object/icon_crown");
				}

				// Deck cards get a gray overlay and a badge naming the first of the five decks
				// that holds them.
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

		// Recomputed on every refresh from all current picks.
		int price = CalcSellPrice();
		MenuUtility.SetText("star_table/get_star_num", price.ToString(), m_Parent.pageObject);

		// ★3以上のレアリティのカードを選択している際には注意文をだす
		bool isNeedAlert = false;
		for (int i = 0; i < SELL_CARD_NUM; i++) {
			// Looks at all eight slots; empty slots must report a rarity below eRARITY_RARE for the
			// warning to stay off.
			if ((int)m_SellCardData[i].databaseCard.rarity >= (int)CommonDefine.ECardRarity.eRARITY_RARE) {
				isNeedAlert = true;
			}
		}
		MenuUtility.SetActive("alert_table", isNeedAlert, m_Parent.pageObject);
	}

	/**
	 * 売却カードを追加する.
	 */
	private void _AddSellCardData(CardData cardData)
	{
		// Cards in any deck cannot be picked, and the tap is silently ignored.
		bool isNotIncludeAllDeck = DataManager.Instance().deckDataManager.IsNotIncludeAllDeck(cardData);
		if (isNotIncludeAllDeck == false) {
			return;
		}

		// Works as a toggle. A card already picked is removed and the later picks shift down one,
		// so the array stays packed; otherwise the card fills the first empty slot. For example,
		// picks [A, B, C] with B tapped become [A, C, empty, ...]. When all eight slots are full,
		// a new card is ignored.
		for (int i = 0; i < SELL_CARD_NUM; i++) {
			if (m_SellCardData[i].uniqueId == cardData.uniqueId) {
				m_SellCardData[i] = new CardData();
				for (int j = i; j < (SELL_CARD_NUM - 1); j++) {
					m_SellCardData[j]		= m_SellCardData[j + 1];
					m_SellCardData[j + 1]	= new CardData();
				}

				m_SellCardData[SELL_CARD_NUM - 1] = new CardData();
				break;
			} else if (m_SellCardData[i].IsEmpty() == true) {
				m_SellCardData[i] = cardData;
				break;
			}
		}
	}

	/**
	 * インデックス番号をリストする.
	 */
	private void _SetCardNum()
	{
		int cardIndex = 0;
		// A slot whose card is pick number j + 1 shows the check sprite num_select_(j + 1). Other
		// slots have the check hidden.
		for (int i = 0; i < m_CardNum; i++) {
			bool isActive		= false;
			cardIndex			= _GetCardIndex(i);
			GameObject cardObject = GameObject.Find("scroll_grid/card_" + i.ToString("D3"));
			if (cardObject != null) {
				for (int j = 0; j < SELL_CARD_NUM; j++) {
					if (m_SortedCardData[cardIndex].uniqueId == m_SellCardData[j].uniqueId) {
						_ActivateIcon(cardObject.transform, "icon_check", "check_object/icon_check");
						UISprite iconSprite = cardObject.transform.FindChild("icon_check").GetComponent<UISprite>();
						iconSprite.spriteName = "num_select_" + (j + 1);

						isActive = true;
						break;
					}
				}

				if (isActive == false) {
					MenuUtility.SetActive("icon_check", isActive, cardObject);
				}
			}
		}
	}
	
	/**
	 * カードの売却金額を計算する.
	 */
	public int CalcSellPrice()
	{
		int cardSellPrice = 0;
		int baseSellPrice = 0;
		for (int i = 0; i < SELL_CARD_NUM; i++) {
			//  選択したカードがある場合のみ計算する
			if (m_SellCardData[i].IsEmpty() == true) {
				continue;
			}

			// A card's own sell value wins when it is non-zero; otherwise the rarity fallback is
			// used.
			if (m_SellCardData[i].databaseCard.sell != 0) {
				baseSellPrice = m_SellCardData[i].databaseCard.sell;
			} else {
				baseSellPrice = m_BasicPrice[(int)m_SellCardData[i].databaseCard.rarity - 1];
			}

			// Per card, the price is base + (cost * costScale)^costExponent * (level - 1) *
			// levelScale, truncated before summing. For example, base 100, cost 10, scale 0.5,
			// exponent 2, level 3 and level scale 2 give 100 + 25 * 2 * 2 = 200. At level 1 the
			// price is just the base.
			cardSellPrice += (int)(baseSellPrice + (Mathf.Pow(m_SellCardData[i].databaseCard.cost * m_CostScale, m_CostExponent) * (m_SellCardData[i].level - 1) * m_LevelScale));
		}

		return cardSellPrice;
	}

	/**
	 * 売却カードの何枚目かを取得する.
	 */
	public int GetSellCardNum()
	{
		// Because picks are packed, the first empty slot equals the number of picks; the method
		// returns 8 when all slots are full.
		for (int i = 0; i < SELL_CARD_NUM; i++) {
			if (m_SellCardData[i].IsEmpty() == true) {
				return i;
			}
		}

		return SELL_CARD_NUM;
	}

	/**
	 * リセットする.
	 */
	public void Reset()
	{
		// A new array is built, so any array handed out earlier through sellCardData keeps its old
		// picks.
		m_SellCardData = new CardData[SELL_CARD_NUM];
		for (int i = 0; i < SELL_CARD_NUM; i++) {
			m_SellCardData[i] = new CardData();
		}
	}

	/**
	 * カードを削除する.
	 */
	private void _RemoveCard()
	{
		DeckDataManager deckDataManager = DataManager.Instance().deckDataManager;
		// Deck cards are blanked in place and restored at the front by _InsertCard.
		for (int i = 0; i < m_SortedCardData.Length; i++) {
			if (deckDataManager.IsNotIncludeAllDeck(m_SortedCardData[i]) == false) {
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

		DeckData deckDataTmp	 = null;
		CardData cardDataTmp	 = null;
		// Walks five decks of ten slots in deck order. A card also found in an earlier deck is
		// skipped, so it appears under its first deck only.
		for (int i = 0; i < 5; i++) {
			deckDataTmp = deckDataManager.deckData[i];
			for (int j = 0; j < 10; j++) {
				bool isSkip = true;
				cardDataTmp = deckDataTmp.deckCardData[j];
				if (cardDataTmp.IsEmpty() == false) {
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

		for (int i = 0; i < m_SortedCardData.Length; i++) {
			if (!m_SortedCardData[i].IsEmpty()) {
				tmpSortedList.Add(m_SortedCardData[i]);
			}
		}

		// Deck cards come first, then the rest in base sort order, with blanks dropped from the
		// compacted array.
		m_SortedCardData = tmpSortedList.ToArray();
	}
}
