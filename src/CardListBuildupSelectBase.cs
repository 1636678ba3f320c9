/*
 * Builds and runs the card list for choosing which card to enhance. The list re-sorts on demand,
 * then pulls every card that sits in a deck to the front. It polls the card buttons and the sort
 * dialogs each time UpdateState is called. A tap selects a card, and a long press opens the detail
 * page. The side table shows the selected card's name, rarity and experience. The sort attribute
 * and option are saved in McPrefs under keys for this page type, so they persist between visits.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardListBuildupSelectBase : CardListBase
{
	//--------------------------------------------------------------------------
	// 文言系.
	//--------------------------------------------------------------------------
	private const int HOLD_STAR_TITLE = 130094;
	
	/// <summary>ｺﾝｽﾄﾗｸﾀ.</summary>
	public CardListBuildupSelectBase( MenuPageBase parent, int cardNum ) :  base( parent, cardNum )
	{
		// Sort settings are stored under keys suffixed with this page type's number, so this list
		// keeps its own choice apart from other card lists; 0 is used when nothing was saved yet.
		m_SortAttribute = (SortCardBy.ESortAttribute)McPrefs.GetInt( "CardListSortAttribute"+(int)PAGE_TYPE.CARDLIST_BUILDUP_SELECT, 0 );
		m_SortOption = (SortCardBy.ESortOption)McPrefs.GetInt( "CardListSortOption"+(int)PAGE_TYPE.CARDLIST_BUILDUP_SELECT, 0 );
	}
	
	
	/// <summary>現在のソート属性.</summary>
	public SortCardBy.ESortAttribute sortAttribute
	{
		get{ return m_SortAttribute; }
		// The setter writes through to McPrefs at once but does not re-sort; callers run
		// SortCardList and UpdateCardList themselves, as the dialog handling below does.
		set
		{
			m_SortAttribute = value;
			McPrefs.SetInt( "CardListSortAttribute"+(int)PAGE_TYPE.CARDLIST_BUILDUP_SELECT, (int)m_SortAttribute );
		}
	}
	
	/// <summary>現在のソートオプション.</summary>
	public SortCardBy.ESortOption sortOption
	{
		get{ return m_SortOption; }
		set
		{
			m_SortOption = value;
			McPrefs.SetInt( "CardListSortOption"+(int)PAGE_TYPE.CARDLIST_BUILDUP_SELECT, (int)m_SortOption );
		}
	}
	
	/// <summary>状態更新.</summary>
	public override void UpdateState()
	{
		base.UpdateState();
		
		// カード
		CardButton cardBtn = null;
		// The first tapped card wins and the method returns, so the sort dialogs are not checked
		// in a call where a card was tapped.
		for( int cnt = 0; cnt < m_CardNum; ++cnt )
		{
			cardBtn = m_Parent.pageObject.transform.FindChild( "page_top/scroll_panel/scroll_grid/card_"+cnt.ToString("D3") ).GetComponent<CardButton>();
			if( cardBtn.isTap == true )
			{
				cardBtn.ResetTap();
				SoundCommon.PlaySound( "sound_sys_card" );
				// The selection is read from m_SortedCardData, so it follows the order built by
				// SortCardList rather than the raw card order.
				m_SelectedCardData = m_SortedCardData[ _GetCardIndex( cnt ) ];
				_UpdateButtonState( cnt );
				return;
			}
			// A press held longer than 1.0 second opens the detail page. If the finger moved, it
			// was a scroll, so the press is cleared instead of firing later.
			if( 1.0f < cardBtn.pressedTime )
			{
				if( cardBtn.IsButtonMoved() == true )
				{
					cardBtn.ResetPressed();
				}
				else
				{
					SoundCommon.PlaySound( "sound_sys_decide" );
					m_SelectedCardData = m_SortedCardData[ _GetCardIndex( cnt ) ];
					MenuManager.Instance().deckBuildupPage.GoDetailPage();
					return;
				}
			}
		}
		
		// ダイアログ
		if( m_Parent.dialogObject != null )
		{
			// ソート属性ダイアログ
			if( m_Parent.dialogObject.name == SORT_ATTRIBUTE_OBJECT_NAME )
			{
				// 属性
				CommonButton attrBtn = null;
				// The button index is the enum value, so select_btn_02 sets attribute 2; the
				// setter saves it before the list is re-sorted, redrawn and the dialog closed.
				for( int cnt = 0; cnt < ( int )SortCardBy.ESortAttribute.eSORT_NUM; ++cnt )
				{
					attrBtn = m_Parent.dialogObject.transform.FindChild( "scroll_panel/scroll_grid/select_btn_"+cnt.ToString("D2") ).GetComponent<CommonButton>();
					if( attrBtn.isTap == true )
					{
						attrBtn.ResetTap();
						SoundCommon.PlaySound( "sound_sys_decide" );
						sortAttribute = (SortCardBy.ESortAttribute)cnt;
						SortCardList();
						UpdateCardList();
						MenuUtility.CloseDialog( m_Parent.dialogObject );
						CameraMask.Instance().CameraMaskAllOn();
						break;
					}
				}
			}
			// ソートオプションダイアログ
			else if( m_Parent.dialogObject.name == SORT_OPTION_OBJECT_NAME )
			{
				// オプション
				CommonButton optBtn = null;
				for( int cnt = 0; cnt < ( int )SortCardBy.ESortOption.eSORT_OPTION_NUM; ++cnt )
				{
					optBtn = m_Parent.dialogObject.transform.FindChild( "scroll_panel/scroll_grid/select_btn_"+cnt.ToString("D2") ).GetComponent<CommonButton>();
					if( optBtn.isTap == true )
					{
						optBtn.ResetTap();
						SoundCommon.PlaySound( "sound_sys_decide" );
						sortOption = (SortCardBy.ESortOption)cnt;
						SortCardList();
						UpdateCardList();
						MenuUtility.CloseDialog( m_Parent.dialogObject );
						CameraMask.Instance().CameraMaskAllOn();
						break;
					}
				}
			}
		}
	}

	/// <summary>ボタンの状態を反映.</summary>
	protected override void _UpdateButtonState( int cardIndex )
	{
		base._UpdateButtonState( cardIndex );
		
		_UpdateCardDataTable();
		
		// With no selection the OK button is hidden; otherwise its type depends on whether the
		// selected card can still level up.
		if( m_SelectedCardData.IsEmpty() )
		{
			MenuUtility.SetActive( "ok_btn", false, m_Parent.pageObject );
		}
		else
		{
			bool flag = !m_SelectedCardData.IsLevelMax();
			
			Transform trans = m_Parent.pageObject.transform.FindChild( "ok_btn" );
			_ChangeButtonType( trans, "ok_btn", flag );
		}

	}
	
	/// <summary>カード一覧を初期化.</summary>
	public override void InitCardList()
	{
		base.InitCardList();
		
		// Sorting must come before UpdateCardList, which reads m_SortedCardData to place icons and
		// badges.
		SortCardList();
		
		UpdateCardList();
		
		MenuUtility.SetText( "star_table/star_title", TextData.GetTextByID( HOLD_STAR_TITLE ), m_Parent.pageObject );
		MenuUtility.SetText( "star_table/star_num", DataManager.Instance().playerData.star.ToString(), m_Parent.pageObject );
	}
	
	/// <summary>カード一覧をソート.</summary>
	public override void SortCardList()
	{
		// After the base sort, deck cards are blanked and then reinserted at the front, so cards
		// in decks always lead the list whatever sort is chosen.
		base.SortCardList();
		
		_RemoveCard();
		_InsertCard();
	}
	
	/// <summary>カード一覧を更新.</summary>
	public override void UpdateCardList()
	{
		base.UpdateCardList();
		
		_SetCardIcon();
		
		_UpdateButtonState( -1 );
	}
	
	/// <summary>カードのアイコンを設定.</summary>
	protected override void _SetCardIcon()
	{
		DeckDataManager deckDataManager = DataManager.Instance().deckDataManager;
		
		int cardIndex = 0;
		for( int no = 0; no < m_CardNum; ++no )
		{
			cardIndex = _GetCardIndex( no );
			
			GameObject cardObject = UnityEngine.GameObject.Find( "scroll_grid/card_"+no.ToString("D3") );
			if( cardObject != null )
			{
				if( m_SortedCardData[cardIndex].isNew != 0 )
				{
					_ActivateIcon( cardObject.transform, "icon_new", "new_object/icon_new" );
				}
				// Max-level cards get both a crown and a gray overlay; deck cards get the in-use
				// icon.
				if( m_SortedCardData[cardIndex].IsLevelMax() == true )
				{
					_ActivateIcon( cardObject.transform, "icon_crown", "crown_object/icon_crown" );
					_ActivateIcon( cardObject.transform, "gray_sprite", "gray_object/gray_sprite" );
				}
				if( deckDataManager.IsNotIncludeAllDeck( m_SortedCardData[cardIndex] ) == false )
				{
					_ActivateIcon( cardObject.transform, "icon_in_use", "in_use_object/icon_in_use" );
					
					// デッキアイコン
					Transform trans = cardObject.transform.FindChild( "icon_in_use" );
					if( trans != null && trans.gameObject.activeSelf == true )
					{
						UISprite sprite = trans.GetComponent<UISprite>();
						// The five decks are checked in order and the sprite names the first deck
						// holding the card, e.g. a card in deck indexes 1 and 3 shows "deck2".
						for( int cnt = 0; cnt < 5; ++cnt )
						{
							if( deckDataManager.deckData[cnt].IsNotInclude( m_SortedCardData[cardIndex] ) == false )
							{
								sprite.spriteName = "deck"+(cnt+1);
								break;
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>カードデータテーブルを更新.</summary>
	private void _UpdateCardDataTable()
	{
		_UpdateCardNumTable();
		
		GameObject cardDataTableObj = (m_Parent.pageObject.transform.FindChild( "card_data_table" )).gameObject;
		
		// With no selection, the name, rarity and percentage text are cleared and the bar is set
		// to 0.
		if( m_SelectedCardData.IsEmpty() )
		{
			MenuUtility.SetText( "card_data_table/name", "",m_Parent.pageObject );
			MenuUtility.SetText( "card_data_table/rarity", "", m_Parent.pageObject );
			CardData.SetExpBar( 0, false, cardDataTableObj );
			MenuUtility.SetText("card_data_table/exp", "", m_Parent.pageObject);
		}
		else
		{
			MenuUtility.SetText( "card_data_table/name", m_SelectedCardData.databaseCard.cardName, m_Parent.pageObject );
			MenuUtility.SetText( "card_data_table/rarity", m_SelectedCardData.GetRarityString(), m_Parent.pageObject );
			// One percentage feeds both the bar and the label, e.g. 45 gives "45%".
			int exp = m_SelectedCardData.GetExpPercent();
			bool isMax = m_SelectedCardData.IsLevelMax();
			CardData.SetExpBar( exp, isMax, cardDataTableObj );
			MenuUtility.SetText("card_data_table/exp", exp+"%", m_Parent.pageObject);
		}
	}
	
	/// <summary>カードを削除.</summary>
	private void _RemoveCard()
	{
		DeckDataManager deckDataManager = DataManager.Instance().deckDataManager;
		for( int cnt = 0; cnt < m_SortedCardData.Length; ++cnt )
		{
			// Deck cards are blanked rather than removed, so the array keeps its length until
			// _InsertCard rebuilds it.
			if( deckDataManager.IsNotIncludeAllDeck( m_SortedCardData[cnt] ) == false )
			{
				m_SortedCardData[cnt] = new CardData();
			}
		}
	}
	
	/// <summary>カードを挿入.</summary>
	private void _InsertCard()
	{
		DeckDataManager deckDataManager = DataManager.Instance().deckDataManager;
		
		List<CardData> tmpCardDataList = new List<CardData>();
		DeckData deckData = null;
		CardData cardData = null;
		// Each of the five decks has ten slots. A card is added only if no earlier deck holds it,
		// so a card in decks 0 and 2 appears once, in deck 0's position.
		for( int deckNo = 0; deckNo < 5; ++deckNo )
		{
			deckData = deckDataManager.deckData[deckNo];
			for( int cardNo = 0; cardNo < 10; ++cardNo )
			{
				bool isInsert = true;
				cardData = deckData.deckCardData[cardNo];
				if( cardData.IsEmpty() == false )
				{
					for( int cnt = 0; cnt < deckNo; ++cnt )
					{
						if( deckDataManager.deckData[cnt].IsNotInclude( cardData ) == false )
						{
							isInsert = false;
							break;
						}
					}
					if( isInsert == true )
					{
						tmpCardDataList.Add( cardData );
					}
				}
			}
		}
		// The remaining cards follow in sorted order. Empty entries, including blanked deck cards,
		// are dropped, so the new array's length is the number of non-empty cards.
		for( int no = 0; no < m_SortedCardData.Length; ++no )
		{
			if( m_SortedCardData[no].IsEmpty() == false )
			{
				tmpCardDataList.Add( m_SortedCardData[no] );
			}
		}
		
		m_SortedCardData = tmpCardDataList.ToArray();
	}
}
