/*
 * Drives the card picker for one deck slot: it lists the player's cards with the selected deck's
 * cards moved to the front, tracks a tap-selected card, and previews how swapping it into the slot
 * changes attack, HP and total cost. UpdateState polls the card buttons and the sort dialogs. A
 * sort choice is saved through McPrefs, then SortCardList rebuilds m_SortedCardData before
 * UpdateCardList redraws the icons. m_ChangedCardData is the slot's card when the list was created
 * and is the baseline for every stat comparison, while m_SelectedCardData follows taps.
 * _UpdateButtonState refreshes the stat table and ok_btn whenever the selection changes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CardListEdit : CardListBase
{
	/// <summary>
	/// Text IDs resolved through TextData.GetTextByID, for the status table headings and for the up
	/// and down arrow text added to stat differences.
	/// </summary>
	private const int ATTACK_TITLE			= 130080;
	private const int DEFENSE_TITLE			= 130081;
	private const int HP_TITLE				= 130079;
	private const int COST_TITLE			= 130078;
	/// <summary>
	/// Markup wrapped around stat text: green marks a change in the player's favour and red the
	/// opposite, so cost uses them the other way round from attack and HP.
	/// </summary>
	private const string FONT_COLOR_GREEN	= "[009944]";
	private const string FONT_COLOR_RED		= "[E60012]";
	private const int ARROW_UP_TEXT			= 130070;
	private const int ARROW_DOWN_TEXT		= 130071;
	private DeckData			m_DeckData;
	private DeckData.EPositionType	m_PosType;
	/// <summary>
	/// Card that occupied the edited slot when the list was created. It stays fixed while the user
	/// taps around; its cost is subtracted from the projected total and its stats are the baseline
	/// for the deltas. It may be empty if the slot was unset.
	/// </summary>
	private CardData			m_ChangedCardData;
	private bool				m_IsColliEnable;
	//ソート用　カードのソートの仕方と属性のプロパティ
	public SortCardBy.ESortAttribute sortAttribute
	{
		get { return m_SortAttribute; }
		set {
			m_SortAttribute = value;
			// The key carries the DECK category number, so this list keeps its sort choice apart
			// from the other card lists; every assignment is written at once.
			McPrefs.SetInt("CardListSortAttribute" + (int)CardData.ECategory.DECK,
						   (int)m_SortAttribute);
		}
	}
	public SortCardBy.ESortOption sortOption
	{
		get { return m_SortOption; }
		set {
			m_SortOption = value;
			McPrefs.SetInt("CardListSortOption" + (int)CardData.ECategory.DECK,
						   (int)m_SortOption);
		}
	} 
	public bool isColliEnable
	{
		get { return m_IsColliEnable; }
		set { m_IsColliEnable = value; }
	}
	public CardListEdit(MenuPageBase parent, int cardNum, DeckData deckData
					, DeckData.EPositionType posType) : base(parent, cardNum)
	{
		m_DeckData = deckData;
		m_PosType = posType;
		// The deck's slot array is indexed by the position enum's integer value, so posType must
		// lie within deckCardData's bounds.
		m_ChangedCardData = deckData.deckCardData[(int)posType];
		m_IsColliEnable	  = true;
		
		//現在で選択しているカートのポジションを取得
		m_SelectedCardData = m_ChangedCardData;
		
		// Restores the sort settings written by the setters, with 0 for both on first use; the
		// stored int is cast to the enum without a range check.
		m_SortAttribute = (SortCardBy.ESortAttribute)McPrefs.GetInt("CardListSortAttribute" + (int)CardData.ECategory.DECK, 0);
		m_SortOption = (SortCardBy.ESortOption)McPrefs.GetInt("CardListSortOption" + (int)CardData.ECategory.DECK, 0);
	}
	/// <summary>
	/// At most one action is taken per call, because every handled branch returns. A tap selects
	/// the card in slot i. A press held longer than 1.0 (in pressedTime's units) opens the detail
	/// page, unless the finger moved, in which case the press is reset so that scrolling does not
	/// trigger it. Long press is ignored while a tutorial runs.
	/// </summary>
	public override void UpdateState()
	{
		base.UpdateState();
		
		// カードリストのボタン
		CardButton cardButton = null;
		for(int i = 0; i < m_CardNum; i++)
		{
			// Card buttons are named card_000, card_001 and so on by zero-padded slot number;
			// _GetCardIndex maps slot i to an entry of m_SortedCardData.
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
			else if (MenuManager.Instance().menuTutorial == null && cardButton.pressedTime > 1.0f)
			{
				if (cardButton.IsButtonMoved())
				{
					cardButton.ResetPressed();
				}
				else
				{
					SoundCommon.PlaySound( "sound_sys_decide", false );
					m_SelectedCardData = m_SortedCardData[_GetCardIndex(i)];
					// The selection is updated before navigating, so the long-pressed card, not an
					// earlier tap, is current when the page changes.
					MenuManager.Instance().deckEditPage.GoDetailPage();
					return;
				}
			}
		}
		// ダイアログ
		if (m_Parent.dialogObject != null)
		{
			// その他の属性ですソート
			if (m_Parent.dialogObject.name == SORT_ATTRIBUTE_OBJECT_NAME)
			{
				CommonButton tempButton = null;
				// Dialog buttons are named select_btn_00 upward, one per enum value below eSORT_NUM; the
				// tapped button's index becomes the sort value.
				for (int i = 0; i < (int)SortCardBy.ESortAttribute.eSORT_NUM; ++i)
				{
					tempButton = m_Parent.dialogObject.transform.FindChild("scroll_panel/scroll_grid/select_btn_" + i.ToString("D2")).GetComponent<CommonButton>();
					if (tempButton.isTap)
					{
						tempButton.ResetTap();
						SoundCommon.PlaySound("sound_sys_decide", false);
						// Assigning through the property persists the choice. SortCardList must
						// run before UpdateCardList so that the redraw uses the re-sorted array.
						sortAttribute = (SortCardBy.ESortAttribute)i;
						SortCardList();
						UpdateCardList();
						MenuUtility.CloseDialog(m_Parent.dialogObject, string.Empty);
						// Once the dialog is closed, the camera mask is switched fully on again.
						CameraMask.Instance().CameraMaskAllOn();
						return;
					}
				}
			}
			else if (m_Parent.dialogObject.name == SORT_OPTION_OBJECT_NAME)
			{
				CommonButton tempButton = null;
				// Same pattern as the attribute dialog: one select_btn_NN for each option value
				// below eSORT_OPTION_NUM.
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
	/// Runs after every selection change. The stat table is refreshed first. Then ok_btn is hidden
	/// when nothing is selected; otherwise _ChangeButtonType switches it by whether the selected
	/// card is absent from m_DeckData.
	/// </summary>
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
			bool isSet = m_DeckData.IsNotInclude(m_SelectedCardData);
			Transform button = m_Parent.pageObject.transform.FindChild("ok_btn");
			_ChangeButtonType(button, "ok_btn", isSet);
		}
	}
	public override void InitCardList()
	{
		// The selection is copied before base.InitCardList and restored afterwards, so the
		// previous pick survives whatever the base initialisation does to m_SelectedCardData.
		CardData save = m_SelectedCardData.CopyCardData();
		base.InitCardList();
		m_SelectedCardData = save;
		
		// ソート
		SortCardList();
		// UpdateCardList already resets the button state with -1. The loop below then highlights
		// the visible slot that holds the saved card, if there is one.
		UpdateCardList();
		
		// 選択中のカード番号を記憶
		for(int i = 0; i < m_CardNum; i++)
		{
			// During a tutorial no slot is highlighted, and the loop ends on its first pass.
			if (MenuManager.Instance().menuTutorial != null)
			{
				_UpdateButtonState(-1);
				break;
			}
			else
			{
				int cardIndex = _GetCardIndex(i);
				// An index outside m_SortedCardData ends the search with no highlight; with 30
				// sorted cards, for example, index 30 or -1 stops the loop. Matching is by
				// uniqueId, so the copied selection still matches its list entry.
				if (cardIndex < 0 || cardIndex > m_SortedCardData.Length - 1)
				{
					_UpdateButtonState(-1);
					break;
				}
				else if (m_SelectedCardData.uniqueId == m_SortedCardData[cardIndex].uniqueId)
				{
					_UpdateButtonState(i);
					break;
				}
			}
		}
		
		// Positions below eTYPE_PASSIVE_0 hide the "_unset" entry.
		if ((int)m_PosType < (int)DeckData.EPositionType.eTYPE_PASSIVE_0)
		{
			// 外す
			MenuUtility.SetActive("page_top/scroll_panel/scroll_grid/_unset", false, m_Parent.pageObject);
		}
		// Passive positions, and slots holding a COOP card, hide the "set as leader" entry.
		if ((int)m_PosType >= (int)DeckData.EPositionType.eTYPE_PASSIVE_0
			|| (int)m_DeckData.cardType[(int)m_PosType] == (int)CardData.ECategory.COMPANION)
		{
			// リーダーに設定
			MenuUtility.SetActive("page_top/scroll_panel/scroll_grid/_set_leader", false, m_Parent.pageObject);
		}
		
		// ステータス
		MenuUtility.SetText("card_data_table/atk_title"	, TextData.GetTextByID(ATTACK_TITLE)	, m_Parent.pageObject);
		MenuUtility.SetText("card_data_table/def_title"	, TextData.GetTextByID(DEFENSE_TITLE)	, m_Parent.pageObject);
		MenuUtility.SetText("card_data_table/hp_title"	, TextData.GetTextByID(HP_TITLE)		, m_Parent.pageObject);
		MenuUtility.SetText("card_data_table/cost_title"	, TextData.GetTextByID(COST_TITLE)		, m_Parent.pageObject);
	}

	/// <summary>
	/// Deck cards are first blanked out of the base-sorted array and then added back at the front.
	/// Cards in the selected deck therefore always lead the list, while the rest keep the base
	/// order.
	/// </summary>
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
	/// For each visible slot this adds the new and level-max badges from the card data, plus a gray
	/// overlay and an in-use badge for cards in the selected deck. Slots whose object is not found
	/// in the scene are skipped.
	/// </summary>
	protected override void _SetCardIcon()
	{
		// Deck membership comes from the manager's selected deck, not from the m_DeckData passed
		// to the constructor.
		DeckData deckData = DataManager.Instance().deckDataManager.GetSelectedDeckData();
		int		 cardIndex = 0;
		for(int i = 0; i < m_CardNum; i++)
		{
			cardIndex = _GetCardIndex(i);
			// GameObject.Find searches the whole scene by path, unlike the FindChild lookups under
			// m_Parent used elsewhere.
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
				if( ! deckData.IsNotInclude(m_SortedCardData[cardIndex]) )
				{
					_ActivateIcon(cardObject.transform, "gray_sprite", "gray_object/gray_sprite");
					_ActivateIcon(cardObject.transform, "icon_in_use", "in_use_object/icon_in_use");
				}
			}
		}
	}

	//カードテーブルの更新
	private void _UpdateCardDataTable()
	{
		// With no selection, only the current total cost over player.costMax is shown, and the
		// stat texts are blanked.
		if(m_SelectedCardData.IsEmpty())
		{
			PlayerData player = DataManager.Instance().playerData;
			string costStr = m_DeckData.GetTotalCost() + " / " + player.costMax;
			MenuUtility.SetText("total_cost_table/Label", costStr, m_Parent.pageObject);
			MenuUtility.SetText("card_data_table/atk_text"		 , ""	, m_Parent.pageObject);
			MenuUtility.SetText("card_data_table/hp_text"		 , ""	, m_Parent.pageObject);
			MenuUtility.SetText("card_data_table/cost_text"		 , ""	, m_Parent.pageObject);
			MenuUtility.SetText("card_data_table/active_skill_text", ""	, m_Parent.pageObject);
			MenuUtility.SetText("card_data_table/passive_skill_text", ""	, m_Parent.pageObject);
		}
		else
		{
			// コスト
			int totalCost = m_DeckData.GetTotalCost();
			// Projected total = current deck total + selected card's cost - cost of the card being
			// replaced. For example, total 40, selected cost 12 and slot card cost 8 give 44; with
			// costMax 42 the label is wrapped in red.
			int totalCostAfterChange = totalCost + m_SelectedCardData.databaseCard.cost;
			if (!m_ChangedCardData.IsEmpty())
			{
				totalCostAfterChange -= m_ChangedCardData.databaseCard.cost;
			}
			PlayerData player = DataManager.Instance().playerData;
			string costStr = totalCostAfterChange + " / " + player.costMax;
			if (totalCostAfterChange > player.costMax)
			{
				costStr = FONT_COLOR_RED + costStr + FONT_COLOR_RED;
			}
			MenuUtility.SetText("total_cost_table/Label", costStr, m_Parent.pageObject);
			// 攻撃力
			int atk = m_SelectedCardData.attack;
			// With an empty slot the baseline is 0, so any positive attack shows as a green
			// increase.
			int currentatk = 0;
			if (!m_ChangedCardData.IsEmpty()) currentatk = m_ChangedCardData.attack;
			string atkText = atk.ToString();
			// Example: selected attack 120 against a slot card with 150 gives red text "120", then
			// the down-arrow text, then "(30)". Equal values stay plain.
			if (currentatk > atk)
			{
				atkText = FONT_COLOR_RED
						+ atkText 
						+ TextData.GetTextByID(ARROW_DOWN_TEXT) 
						+ "(" + (currentatk - atk) + ")"
						+ FONT_COLOR_RED;
			}
			else if (currentatk < atk)
			{
				atkText = FONT_COLOR_GREEN
						+ atkText 
						+ TextData.GetTextByID(ARROW_UP_TEXT)
						+ "(" + (atk - currentatk) + ")"
						+ FONT_COLOR_GREEN;
			}
			MenuUtility.SetText("card_data_table/atk_text", atkText, m_Parent.pageObject);
			// HP
			int HP = m_SelectedCardData.hp;
			int currentHP = 0;
			if (!m_ChangedCardData.IsEmpty()) currentHP = m_ChangedCardData.hp;
			string HPText = HP.ToString();
			if (currentHP > HP)
			{
				HPText = FONT_COLOR_RED
						+ HPText 
						+ TextData.GetTextByID(ARROW_DOWN_TEXT) 
						+ "(" + (currentHP - HP) + ")"
						+ FONT_COLOR_RED;
			}
			else if (currentHP < HP)
			{
				HPText = FONT_COLOR_GREEN
						+ HPText 
						+ TextData.GetTextByID(ARROW_UP_TEXT)
						+ "(" + (HP - currentHP) + ")"
						+ FONT_COLOR_GREEN;
			}
			MenuUtility.SetText("card_data_table/hp_text", HPText, m_Parent.pageObject);
			// 配置コスト
			int cost = m_SelectedCardData.databaseCard.cost;
			int currentCost = 0;
			if (!m_ChangedCardData.IsEmpty()) currentCost = m_ChangedCardData.databaseCard.cost;
			string costText = cost.ToString();
			if (currentCost > cost)
			{
				costText = FONT_COLOR_GREEN
						+ costText 
						+ TextData.GetTextByID(ARROW_DOWN_TEXT)	
						+ "(" + (currentCost - cost) + ")"
						+ FONT_COLOR_GREEN;
			}
			else if (currentCost < cost)
			{
				costText = FONT_COLOR_RED
						+ costText 
						+ TextData.GetTextByID(ARROW_UP_TEXT)	
						+ "(" + (cost - currentCost) + ")"
						+ FONT_COLOR_RED;
			}
			MenuUtility.SetText("card_data_table/cost_text", costText, m_Parent.pageObject);
			//アクティブスキル、パッシブスキル名
			MenuUtility.SetText("card_data_table/active_skill_text" , m_SelectedCardData.GetActiveSkill().skillName, m_Parent.pageObject);
			MenuUtility.SetText("card_data_table/passive_skill_text" , m_SelectedCardData.GetPassiveSkill().skillName, m_Parent.pageObject);

		}
	}
	//カードの削除
	private void _RemoveCard()
	{
		// Each entry found in the selected deck is replaced by a new empty CardData. This keeps
		// the array's length and positions; _InsertCard later drops the blanks.
		DeckData deckData = DataManager.Instance().deckDataManager.GetSelectedDeckData();
		for (int i = 0; i < m_SortedCardData.Length; i++)
		{
			if (!deckData.IsNotInclude(m_SortedCardData[i]))
			{
				m_SortedCardData[i] = new CardData();
			}
		}
	}
	private void _InsertCard()
	{
		DeckData deckData = DataManager.Instance().deckDataManager.GetSelectedDeckData();
		// Result order is the cards from GetSetCardData first, in that order, then the remaining
		// non-empty sorted cards. For example, deck {A,B} and sorted [C,A,D,B] become [_,_,C,D]
		// after removal and [A,B,C,D] here.
		CardData[] deckArray = deckData.GetSetCardData();
		List<CardData> costArray = new List<CardData>();
		for (int i = 0; i < deckArray.Length; i++)
		{
			costArray.Add(deckArray[i]);
		}
		
		for (int i = 0; i < m_SortedCardData.Length; i++)
		{
			if (!m_SortedCardData[i].IsEmpty())
			{
				costArray.Add(m_SortedCardData[i]);
			}
		}
		// The array is replaced, so its length is now the deck's set cards plus the non-deck
		// cards.
		m_SortedCardData = costArray.ToArray();
	}
}
