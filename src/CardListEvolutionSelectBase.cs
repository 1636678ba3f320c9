/*
 * Lists the player's cards for choosing the card to evolve, with cards from any of the five decks
 * gathered at the front, each only once. Taps select a card and refresh the name, rarity and
 * experience table. A held press passes the card to longTapCallback when one is set. Only a card
 * that is not an element card and has a non-zero nextCardId enables ok_btn, and the same test
 * grays the other entries in the list. Sort choices are stored in McPrefs under the EVOLUTION_BASE
 * category and trigger SortCardList, then UpdateCardList.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CardListEvolutionSelectBase : CardListBase
{
	/// <summary>
	/// Text ID for the heading in evolution_table/text, resolved through TextData.GetTextByID.
	/// </summary>
	private const int SELECT_BASE_TEXT = 130143;

	/// <summary>
	/// Called with the long-pressed card. It stays null until set through the write-only
	/// longTapCallback property; while it is null, a long press only plays a sound.
	/// </summary>
	private System.Action<CardData>	 m_LongTapCallback;
	
	//ソート用　カードのソートの仕方と属性のプロパティ
	public SortCardBy.ESortAttribute sortAttribute
	{
		get { return m_SortAttribute; }
		set {
			m_SortAttribute = value;
			// The EVOLUTION_BASE category keeps this list's sort choice apart from the deck edit
			// list's.
			McPrefs.SetInt("CardListSortAttribute" + (int)CardData.ECategory.EVOLUTION_BASE,
						   (int)m_SortAttribute);
		}
	}
	public SortCardBy.ESortOption sortOption
	{
		get { return m_SortOption; }
		set {
			m_SortOption = value;
			McPrefs.SetInt("CardListSortOption" + (int)CardData.ECategory.EVOLUTION_BASE,
						   (int)m_SortOption);
		}
	}

	public System.Action<CardData> longTapCallback
	{
		set { m_LongTapCallback = value; }
	}

	public CardListEvolutionSelectBase(MenuPageBase parent, int cardNum) : base(parent, cardNum)
	{
		m_LongTapCallback = null;
		
		m_SortAttribute = (SortCardBy.ESortAttribute)McPrefs.GetInt("CardListSortAttribute" + (int)CardData.ECategory.EVOLUTION_BASE, 0);
		m_SortOption = (SortCardBy.ESortOption)McPrefs.GetInt("CardListSortOption" + (int)CardData.ECategory.EVOLUTION_BASE, 0);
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
				// Buttons select_btn_00 upward map directly to enum values, so the dialog's button
				// order must match the enum's order.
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
	protected override void _UpdateButtonState(int cardIndex)
	{
		base._UpdateButtonState(cardIndex);
		_UpdateCardDataTable();
		
		// 選択されているなし時の表示
		if(m_SelectedCardData.IsEmpty())
		{
			MenuUtility.SetActive("ok_btn", false, m_Parent.pageObject);
		}
		else
		{
			// 進化元になるカードは進化できるカードのみ
			bool isEnable = true;
			// A card counts as evolvable only if it is not an element card and has a next-card id;
			// a card whose databaseCard.nextCardId is 0 gets a disabled ok_btn.
			if (m_SelectedCardData.IsElementCard() || m_SelectedCardData.databaseCard.nextCardId == 0)
			{
				isEnable = false;
			}
			Transform button = m_Parent.pageObject.transform.FindChild("ok_btn");
			_ChangeButtonType(button, "ok_btn", isEnable);
			// The collider is switched on for any selection, evolvable or not.
			button.GetComponent<BoxCollider>().enabled = true;
		}
	}
	public override void InitCardList()
	{
		base.InitCardList();
		// ソート
		SortCardList();
		
		UpdateCardList();
		
		MenuUtility.SetText("evolution_table/text", TextData.GetTextByID(SELECT_BASE_TEXT), m_Parent.pageObject);
	}
	
	public override void SortCardList()
	{
		// リストの並び替え
		base.SortCardList();

		// Cards in any deck are blanked here, and _InsertCard then puts them back at the front,
		// once each.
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
	/// Besides the new and level-max badges, cards that cannot evolve are grayed. Cards in any deck
	/// get an in-use badge whose sprite shows the first deck that holds them.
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
				
				//進化元になるカードは進化できるカードのみつける
				if(m_SortedCardData[cardIndex].IsElementCard() || m_SortedCardData[cardIndex].databaseCard.nextCardId == 0)
				{
					_ActivateIcon(cardObject.transform, "gray_sprite", "gray_object/gray_sprite");
				}
				
				//デッキに入れるカードは何件数が表示するようにアイコンをつける
				if (!dataManager.IsNotIncludeAllDeck(m_SortedCardData[cardIndex]))
				{
					_ActivateIcon(cardObject.transform, "icon_in_use", "in_use_object/icon_in_use");
					Transform usedIconTransform = cardObject.transform.FindChild("icon_in_use");
					if (usedIconTransform != null
						&& usedIconTransform.gameObject.activeSelf)
					{
						UISprite usedIconSprite = usedIconTransform.GetComponent<UISprite>();
						// Decks are checked in order 0 to 4 and the first hit wins. Deck index j
						// becomes sprite "deck" + (j + 1), so a card in decks 1 and 3 shows deck2.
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

	//カードテーブルの更新
	private void _UpdateCardDataTable()
	{
		// The card count table is refreshed on every selection change. The exp bar is drawn on the
		// page's card_data_table object.
		_UpdateCardNumTable();
		
		GameObject cardTable = m_Parent.pageObject.transform.FindChild("card_data_table").gameObject;
		
		if(m_SelectedCardData.IsEmpty()){
			MenuUtility.SetText("card_data_table/name"			, string.Empty, m_Parent.pageObject);
			MenuUtility.SetText("card_data_table/rarity"		, string.Empty, m_Parent.pageObject);
			
			// An empty selection resets the exp bar to 0 percent with the level-max flag off.
			CardData.SetExpBar(0, false, cardTable);
			MenuUtility.SetText("card_data_table/exp", string.Empty, m_Parent.pageObject);
		}
		else
		{
			MenuUtility.SetText("card_data_table/name"		, m_SelectedCardData.databaseCard.cardName	, m_Parent.pageObject);
			MenuUtility.SetText("card_data_table/rarity"	, m_SelectedCardData.GetRarityString()			, m_Parent.pageObject);
			
			// 経験値・レベル
			int  expPercent = m_SelectedCardData.GetExpPercent();
			bool levelMax   = m_SelectedCardData.IsLevelMax();
			CardData.SetExpBar(expPercent, levelMax, cardTable);
			MenuUtility.SetText("card_data_table/exp", expPercent + "%", m_Parent.pageObject);
		}
	}
	//カードの削除
	private void _RemoveCard()
	{
		DeckDataManager cardSmeithData = DataManager.Instance().deckDataManager;
		for (int i = 0; i < m_SortedCardData.Length; i++)
		{
			if (!cardSmeithData.IsNotIncludeAllDeck(m_SortedCardData[i]))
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
		CardData checkCardData = null;
		// Walks all 10 slots of decks 0 to 4 and adds a card only if no earlier deck contains it.
		// A card shared by decks 0 and 2 is therefore added once, when deck 0 is visited. Empty
		// slots are skipped, and deck order decides the front of the list.
		for (int i = 0; i < 5; i++)
		{
			cardSmeithDeck = cardSmeithData.deckData[i];
			for (int j = 0; j < 10; j++)
			{
				bool isOk = true;
				checkCardData = cardSmeithDeck.deckCardData[j];
				if (!checkCardData.IsEmpty())
				{
					for (int k = 0; k < i; k++)
					{
						if (!cardSmeithData.deckData[k].IsNotInclude(checkCardData))
						{
							isOk = false;
							break;
						}
					}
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
		// Final order: deck cards in deck-then-slot order, then the non-deck cards in sorted
		// order.
		m_SortedCardData = costArray.ToArray();
	}
}
