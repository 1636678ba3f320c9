/*
 * Lists only the cards whose card id equals the base card's elementCardId, for picking the element
 * card an evolution uses. SetBaseCard must be called before the list is sorted or built, because
 * the filter reads m_BaseCardData; it also preselects the first held matching card that is in no
 * deck. Sorting keeps only matching cards and moves matching cards from any of the five decks to
 * the front, each once. The state given to ok_btn is true only for a card outside every deck.
 * Taps, the long-press callback and the sort dialogs work as in the evolution base list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CardListEvolutionSelectElement : CardListBase
{
	/// <summary>
	/// Card being evolved; its databaseCard.elementCardId decides which cards this list keeps.
	/// </summary>
	private CardData m_BaseCardData;

	private System.Action<CardData>	 m_LongTapCallback;

	//ソート用　カードのソートの仕方と属性のプロパティ
	public SortCardBy.ESortAttribute sortAttribute
	{
		get { return m_SortAttribute; }
		set {
			m_SortAttribute = value;
			McPrefs.SetInt("CardListSortAttribute" + (int)CardData.ECategory.EVOLUTION_ELMT,
						   (int)m_SortAttribute);
		}
	}
	public SortCardBy.ESortOption sortOption
	{
		get { return m_SortOption; }
		set {
			m_SortOption = value;
			// Stored under the EVOLUTION_ELMT category, separate from the other lists.
			McPrefs.SetInt("CardListSortOption" + (int)CardData.ECategory.EVOLUTION_ELMT,
						   (int)m_SortOption);
		}
	} 

	public System.Action<CardData> longTapCallback
	{
		set { m_LongTapCallback = value; }
	}

	public CardListEvolutionSelectElement(MenuPageBase parent, int cardNum) : base(parent, cardNum)
	{
		m_LongTapCallback = null;
		
		m_SortAttribute = (SortCardBy.ESortAttribute)McPrefs.GetInt("CardListSortAttribute" + (int)CardData.ECategory.EVOLUTION_ELMT, 0);
		m_SortOption = (SortCardBy.ESortOption)McPrefs.GetInt("CardListSortOption" + (int)CardData.ECategory.EVOLUTION_ELMT, 0);
	}
	public override void UpdateState()
	{
		base.UpdateState();
		// カードリストのボタン
		CardButton cardButton = null;
		for(int i = 0; i < m_CardNum; i++)
		{
			cardButton = m_Parent.pageObject.transform.FindChild("page_top/scroll_panel/scroll_grid/card_" + i.ToString("D3")).GetComponent<CardButton>();
			if(cardButton.isTap)
			{
				cardButton.ResetTap();
				SoundCommon.PlaySound( "sound_sys_card", false );
				m_SelectedCardData = m_SortedCardData[_GetCardIndex(i)];
				_UpdateButtonState(i);
				return;
			}
			// 押しっぱなしの状態でシーン変更
			else if (cardButton.pressedTime > 1.0f)
			{
				if (cardButton.IsButtonMoved())
				{
					cardButton.ResetPressed();
				}
				else
				{
					SoundCommon.PlaySound( "sound_sys_decide", false );
					m_SelectedCardData = m_SortedCardData[_GetCardIndex(i)];
					if(m_LongTapCallback != null) m_LongTapCallback(m_SelectedCardData);
					return;
				}
			}
		}

		// ダイアログ
		if (m_Parent.dialogObject != null)
		{
			if (m_Parent.dialogObject.name == SORT_ATTRIBUTE_OBJECT_NAME)
			{
				CommonButton tempButton = null;
				for (int i = 0; i < (int)SortCardBy.ESortAttribute.eSORT_NUM; ++i)
				{
					tempButton = m_Parent.dialogObject.transform.FindChild("scroll_panel/scroll_grid/select_btn_" + i.ToString("D2")).GetComponent<CommonButton>();
					if (tempButton.isTap)
					{
						tempButton.ResetTap();
						SoundCommon.PlaySound("sound_sys_decide", false);
						sortAttribute = (SortCardBy.ESortAttribute)i;
						SortCardList();
						UpdateCardList();
						MenuUtility.CloseDialog(m_Parent.dialogObject, string.Empty);
						CameraMask.Instance().CameraMaskAllOn();
						return;
					}
				}
			}
			else if (m_Parent.dialogObject.name == SORT_OPTION_OBJECT_NAME)
			{
				CommonButton tempButton = null;
				for (int i = 0; i < (int)SortCardBy.ESortOption.eSORT_OPTION_NUM; ++i)
				{
					tempButton = m_Parent.dialogObject.transform.FindChild("scroll_panel/scroll_grid/select_btn_" + i.ToString("D2")).GetComponent<CommonButton>();
					if (tempButton.isTap)
					{
						tempButton.ResetTap();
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
	/// <summary>
	/// The state passed to _ChangeButtonType is true only when the selected card is in none of the
	/// decks.
	/// </summary>
	protected override void _UpdateButtonState(int cardIndex)
	{
		base._UpdateButtonState(cardIndex);
		_UpdateCardDataTable();
		_UpdateCardNumTable();
		
		// 選択されているなし時の表示
		if(m_SelectedCardData.IsEmpty())
		{
			MenuUtility.SetActive("ok_btn", false, m_Parent.pageObject);
		}
		else
		{
			DeckDataManager cardSmeithData = DataManager.Instance().deckDataManager;
			bool			isSet = cardSmeithData.IsNotIncludeAllDeck(m_SelectedCardData);
			Transform		button = m_Parent.pageObject.transform.FindChild("ok_btn");
			_ChangeButtonType(button, "ok_btn", isSet);
		}
	}
	public override void InitCardList()
	{
		base.InitCardList();
		// ソート
		SortCardList();
		
		UpdateCardList();
		
		// Hides star_table on this page once the list is built.
		MenuUtility.SetActive("star_table", false, m_Parent.pageObject);
	}
	
	public override void SortCardList()
	{
		// リストの並び替え
		base.SortCardList();

		_RemoveCard();
		_InsertCard();
	}
	
	public override void UpdateCardList()
	{
		base.UpdateCardList();
		_SetCardIcon();
		_UpdateButtonState(-1);
	}

	/// <summary>
	/// Unlike the evolution base list, there is no evolvability gray here. The gray overlay and the
	/// in-use deck number mark cards that are in any deck.
	/// </summary>
	protected override void _SetCardIcon()
	{
		DeckDataManager	dataManager = DataManager.Instance().deckDataManager;
		int				cardIndex = 0;
		for(int i = 0; i < m_CardNum; i++)
		{
			cardIndex = _GetCardIndex(i);
			GameObject cardObject = GameObject.Find("scroll_grid/card_" + i.ToString("D3"));
			if(cardObject != null)
			{
				//新しく登録したカードにアイコンをつける
				if( m_SortedCardData[cardIndex].isNew != 0)
				{
					_ActivateIcon(cardObject.transform, "icon_new"		, "new_object/icon_new");
				}
				
				//レベルMAXアイコンの表示非表示をつける
				if( m_SortedCardData[cardIndex].IsLevelMax() )
				{
					_ActivateIcon(cardObject.transform, "icon_crown", "crown_object/icon_crown");
				}
				
				//デッキに入れるカードは何件数が表示するようにアイコンをつける
				if (!dataManager.IsNotIncludeAllDeck(m_SortedCardData[cardIndex]))
				{
					_ActivateIcon(cardObject.transform, "gray_sprite", "gray_object/gray_sprite");
					_ActivateIcon(cardObject.transform, "icon_in_use", "in_use_object/icon_in_use");
					// 使用中アイコンが活性状態だったらデッキ番号を表示.
					Transform usedIconTransform = cardObject.transform.FindChild("icon_in_use");
					if (usedIconTransform != null
						&& usedIconTransform.gameObject.activeSelf)
					{
						UISprite usedIconSprite = usedIconTransform.GetComponent<UISprite>();
						// The first deck from 0 to 4 that contains the card decides the sprite:
						// deck index j gives "deck" + (j + 1).
						for (int j = 0; j < 5; j++)
						{
							if (!dataManager.deckData[j].IsNotInclude(m_SortedCardData[cardIndex]))
							{
								usedIconSprite.spriteName = "deck" + (j + 1);
								break;
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Sets the selection to an empty CardData; the list and the button state are not redrawn here.
	/// </summary>
	public void Reset()
	{
		m_SelectedCardData = new CardData();
	}
	//カードの削除
	private void _RemoveCard()
	{
		DeckDataManager cardSmeithData = DataManager.Instance().deckDataManager;
		for (int i = 0; i < m_SortedCardData.Length; i++)
		{
			// Non-matching cards and matching cards that sit in a deck are both blanked, so only
			// free matching cards stay in place.
			if (!_IsTargetElementCard(m_SortedCardData[i]))
			{
				m_SortedCardData[i] = new CardData();	
			}
			else if (!cardSmeithData.IsNotIncludeAllDeck(m_SortedCardData[i]))
			{
				m_SortedCardData[i] = new CardData();
			}
		}
	}
	private void _InsertCard()
	{
		DeckDataManager cardSmeithData = DataManager.Instance().deckDataManager;
		List<CardData> costArray = new List<CardData>();
		DeckData cardSmeithDeck = null;
		
		// 全デッキから属性カードをリストに挿入すす
		CardData checkCardData = null;
		for (int i = 0; i < 5; i++)
		{
			cardSmeithDeck = cardSmeithData.deckData[i];
			for (int j = 0; j < 10; j++)
			{
				bool isOk = true;
				checkCardData = cardSmeithDeck.deckCardData[j];
				if (!checkCardData.IsEmpty())
				{
					// Non-matching deck cards are skipped before the duplicate check, so only
					// element cards for the base reach the front.
					if (!_IsTargetElementCard(checkCardData))
					{
						continue;
					}
					for (int k = 0; k < i; k++)
					{
						if (!cardSmeithData.deckData[k].IsNotInclude(checkCardData))
						{
							isOk = false;
							break;
						}
					}
					// Example: a matching card X in decks 1 and 4 is added when deck 1 is visited
					// and skipped at deck 4, because deck 1 already holds it.
					if (isOk) costArray.Add(checkCardData);
				}
				
			}
		}
		
		for (int i = 0; i < m_SortedCardData.Length; i++)
		{
			if (!m_SortedCardData[i].IsEmpty())
			{
				costArray.Add(m_SortedCardData[i]);
			}
		}
		m_SortedCardData = costArray.ToArray();
	}
	private bool _IsTargetElementCard(CardData cardData)
	{
		// Matching compares the card id with the base card's elementCardId, so every owned copy of
		// that card qualifies.
		if (m_BaseCardData.databaseCard.elementCardId == cardData.databaseCard.cardId)
		{
			return true;
		}
		return false;
	}
	//カードテーブルの更新
	private void _UpdateCardDataTable()
	{
		_UpdateCardNumTable();
		if(m_SelectedCardData.IsEmpty()){
			MenuUtility.SetText( "card_data_table/name"			, string.Empty, m_Parent.pageObject);
			MenuUtility.SetText( "card_data_table/rarity"		, string.Empty, m_Parent.pageObject);
		}
		else
		{
			MenuUtility.SetText( "card_data_table/name"		, m_SelectedCardData.databaseCard.cardName	, m_Parent.pageObject);
			MenuUtility.SetText( "card_data_table/rarity"	, m_SelectedCardData.GetRarityString()			, m_Parent.pageObject);
		}
	}

	public void SetBaseCard(CardData cardData)
	{
		m_BaseCardData = cardData;

		// デッキに入っていない素材カードを所持していれば最初の1枚を選択する
		PlayerData player = DataManager.Instance().playerData;
		// Preselection happens only when EvolveCardChecker reports a held element card outside the
		// decks. player.cardData is then scanned in order, and the first matching card that is in
		// no deck becomes the selection; otherwise the earlier selection is left unchanged.
		if (EvolveCardChecker.IsHoldElementCardNotDeck(cardData))
		{
			for (int i = 0; i < player.cardData.Length; i++)
			{
				if (_IsTargetElementCard(player.cardData[i]))
				{
					if (!DataManager.Instance().deckDataManager.IsNotIncludeAllDeck(player.cardData[i]))
					{
						continue;
					}
					m_SelectedCardData = player.cardData[i];
					break;
				}
			}
		}
	}
}
