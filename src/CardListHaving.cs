/*
 * Lists every owned card with the base class's sorting and no filtering. UpdateState polls the
 * card slots on each call. A tap selects a card and redraws its name and rarity, and a still press
 * held over one second selects the card and opens the detail page. Otherwise UpdateState handles
 * the sort attribute and sort option dialogs, saving the choice and re-sorting. InitCardList sorts
 * first, then redraws.
 */
using UnityEngine;

/// <summary>
/// 所持カードリスト.
/// </summary>
public class CardListHaving : CardListBase
{
	/**
	 * コンストラクタ.
	 */
	public CardListHaving(MenuPageBase parent, int cardNum) : base(parent, cardNum)
	{
		// The prefs keys carry this page's state number, keeping its sort setting apart from the
		// other card-list pages. The default is 0.
		m_SortAttribute = (SortCardBy.ESortAttribute)McPrefs.GetInt("CardListSortAttribute" + (int)MenuScene.EState.DECK_HAVING_PAGE, 0);
		m_SortOption = (SortCardBy.ESortOption)McPrefs.GetInt("CardListSortOption" + (int)MenuScene.EState.DECK_HAVING_PAGE, 0);
	}

	/**
	 * ソート条件属性.
	 */
	public SortCardBy.ESortAttribute sortAttribute
	{
		set
		{
			m_SortAttribute = value;
			// Saved immediately so the next constructor restores it.
			McPrefs.SetInt("CardListSortAttribute" + (int)MenuScene.EState.DECK_HAVING_PAGE, (int)m_SortAttribute);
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
			McPrefs.SetInt("CardListSortOption" + (int)MenuScene.EState.DECK_HAVING_PAGE, (int)m_SortOption);
		}

		get
		{
			return m_SortOption;
		}
	}

	/**
	 * 状態を更新する.
	 */
	public override void UpdateState()
	{
		base.UpdateState();

		CardButton cardButton = null;
		// Only the first tapped or long-pressed slot is handled per call, and the method returns
		// before the dialog is checked.
		for (int i = 0; i < m_CardNum; i++) {
			cardButton = m_Parent.pageObject.transform.FindChild("page_top/scroll_panel/scroll_grid/card_" + i.ToString("D3")).GetComponent<CardButton>();
			if (cardButton.isTap == true) {
				cardButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_card", false);
				m_SelectedCardData = m_SortedCardData[_GetCardIndex(i)];
				_UpdateButtonState(i);
				return;
			} else if (cardButton.pressedTime > 1.0f) {
				// A press whose finger moved is cleared, and scanning continues with the next
				// slot.
				if (cardButton.IsButtonMoved() == true) {
					cardButton.ResetPressed();
					continue;
				} else {
				SoundCommon.PlaySound("sound_sys_decide", false);
				m_SelectedCardData = m_SortedCardData[_GetCardIndex(i)];
				// The card is selected before the page switch, so the selection matches the
				// pressed card when the detail page opens.
				MenuManager.Instance().deckHavingPage.GoDetailPage();
				return;
				}
			}
		}

		if (m_Parent.dialogObject != null) {
			// The dialog name decides which enum the select_btn_NN buttons map to.
			if (m_Parent.dialogObject.name == SORT_ATTRIBUTE_OBJECT_NAME) {
				CommonButton button = null;
				for (int i = 0; i < (int)SortCardBy.ESortAttribute.eSORT_NUM; i++) {
					button = m_Parent.dialogObject.transform.FindChild("scroll_panel/scroll_grid/select_btn_" + i.ToString("D2")).GetComponent<CommonButton>();
					if (button.isTap == true) {
						button.ResetTap();
						SoundCommon.PlaySound("sound_sys_decide", false);
						// The setter saves the choice. The list is re-sorted and redrawn before
						// the dialog closes.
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

		// After the base class handles the slot, the name and rarity table and the count table are
		// redrawn.
		_UpdateCardDataTable();
		_UpdateCardNumTable();
	}

	/**
	 * カードリストを初期化する.
	 */
	public override void InitCardList()
	{
		base.InitCardList();

		SortCardList();
		UpdateCardList();
	}

	/**
	 * カードリストをソートする.
	 */
	public override void SortCardList()
	{
		// The card list is sorted only; nothing is removed.
		base.SortCardList();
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
		int cardIndex = 0;
		GameObject cardObject = null;
		for (int i = 0; i < m_CardNum; i++) {
			cardIndex  = _GetCardIndex(i);
			cardObject = GameObject.Find("scroll_grid/card_" + i.ToString("D3"));
			if (cardObject != null) {
				// Only the new and crown icons are set on this page; there is no deck in-use
				// marking.
				if (m_SortedCardData[cardIndex].isNew != 0) {
					_ActivateIcon(cardObject.transform, "icon_new", "new_object/icon_new");
				}

				if (m_SortedCardData[cardIndex].IsLevelMax() == true) {
					_ActivateIcon(cardObject.transform, "icon_crown", "crown_object/icon_crown");
				}
			}
		}
	}

	/**
	 * カードデータ	テーブルを更新する.
	 */
	private void _UpdateCardDataTable()
	{
		// An empty selection clears both texts.
		if (m_SelectedCardData.IsEmpty() == true) {
			MenuUtility.SetText("card_data_table/name",		string.Empty, m_Parent.pageObject);
			MenuUtility.SetText("card_data_table/rarity",	string.Empty, m_Parent.pageObject);
		} else {
			MenuUtility.SetText("card_data_table/name",		m_SelectedCardData.databaseCard.cardName, m_Parent.pageObject);
			MenuUtility.SetText("card_data_table/rarity",	m_SelectedCardData.GetRarityString(),     m_Parent.pageObject);
		}
	}
}
