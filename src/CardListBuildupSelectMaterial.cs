/*
 * Runs the card list for picking up to eight material cards for an enhancement. It also shows the
 * star cost of that enhancement. Tapping a card toggles it in a packed material array, and each
 * slot's badge shows its order number. The cost is recomputed from the base card and the chosen
 * materials on every button update, using coefficients supplied through the public properties and
 * SetMaterialCoef. Deck cards stay in the list but are grayed out and cannot be chosen. The base
 * card itself is left out of the list. The sort choice is saved in McPrefs under this page type's
 * keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardListBuildupSelectMaterial : CardListBase
{
	//--------------------------------------------------------------------------
	// 定
	//--------------------------------------------------------------------------
	/// <summary>素材にできるカード数.</summary>
	private const int MATERIAL_CARD_NUM = 8;
	private const int COST_STAR_POINT = 130093;
	private const int HOLD_STAR_POINT = 130094;
	
	//--------------------------------------------------------------------------
	// ﾒﾝﾊﾞ変数群
	//--------------------------------------------------------------------------
	/// <remarks>強化されるカードデータ.</remarks>
	private CardData m_BaseCardData;
	/// <remarks>素材にするカードデータ.</remarks>
	private CardData[] m_MaterialCardData;
	/// <remarks>消費コストの計算用係数.</remarks>
	private float m_CostCoef;
	/// <remarks>消費コストの計算用係数.</remarks>
	private float m_LevelCoef;
	/// <remarks>消費コストの計算用係数(素材のレアリティ毎).</remarks>
	private float[] m_MaterialCoef;
	
	/// <summary>ｺﾝｽﾄﾗｸﾀ.</summary>
	public CardListBuildupSelectMaterial( MenuPageBase parent, int cardNum ) :  base( parent, cardNum )
	{
		// The coefficient array is allocated here because Reset rebuilds only the material array.
		m_MaterialCoef = new float[MATERIAL_CARD_NUM];
		Reset();
		m_SortAttribute = (SortCardBy.ESortAttribute)McPrefs.GetInt( "CardListSortAttribute"+(int)PAGE_TYPE.CARDLIST_BUILDUP_MATERIAL, 0 );
		m_SortOption = (SortCardBy.ESortOption)McPrefs.GetInt( "CardListSortOption"+(int)PAGE_TYPE.CARDLIST_BUILDUP_MATERIAL, 0 );
	}
	
	
	/// <summary>現在のソート属性.</summary>
	public SortCardBy.ESortAttribute sortAttribute
	{
		get{ return m_SortAttribute; }
		set
		{
			m_SortAttribute = value;
			McPrefs.SetInt( "CardListSortAttribute"+(int)PAGE_TYPE.CARDLIST_BUILDUP_MATERIAL, (int)m_SortAttribute );
		}
	}
	
	/// <summary>現在のソートオプション.</summary>
	public SortCardBy.ESortOption sortOption
	{
		get{ return m_SortOption; }
		set
		{
			m_SortOption = value;
			McPrefs.SetInt( "CardListSortOption"+(int)PAGE_TYPE.CARDLIST_BUILDUP_MATERIAL, (int)m_SortOption );
		}
	}
	
	public CardData baseCardData
	{
		// Write-only; the base card is read only inside this class.
		set{ m_BaseCardData = value; }
	}
	public CardData[] materialCardData
	{
		// The getter hands out the live array. Reset swaps in a new array, so a reference fetched
		// earlier keeps the old contents.
		get{ return m_MaterialCardData; }
		set{ m_MaterialCardData = value; }
	}
	public float costCoef
	{
		get{ return m_CostCoef; }
		set{ m_CostCoef = value; }
	}
	public float levelCoef
	{
		get{ return m_LevelCoef; }
		set{ m_LevelCoef = value; }
	}
	
	/// <summary>素材のレアリティ別コスト係数を設定.</summary>
	public void SetMaterialCoef( int no, float value )
	{
		// no must be in 0 to MATERIAL_CARD_NUM-1, i.e. rarity minus one, or the array access
		// throws.
		m_MaterialCoef[no] = value;
	}
	

	/// <summary>状態更新.</summary>
	public override void UpdateState()
	{
		base.UpdateState();
		
		// カード
		CardButton cardBtn = null;
		for( int cnt = 0; cnt < m_CardNum; ++cnt )
		{
			cardBtn = m_Parent.pageObject.transform.FindChild( "page_top/scroll_panel/scroll_grid/card_"+cnt.ToString("D3") ).GetComponent<CardButton>();
			if( cardBtn.isTap == true )
			{
				cardBtn.ResetTap();
				SoundCommon.PlaySound( "sound_sys_card" );
				m_SelectedCardData = m_SortedCardData[ _GetCardIndex( cnt ) ];
				// A tap toggles the card as a material; deck cards are rejected inside
				// AddMaterialCardData, though the tap sound still plays.
				AddMaterialCardData( m_SelectedCardData );
				_UpdateButtonState( cnt );
				return;
			}
			// A press held longer than 1.0 second opens the detail page unless the finger moved,
			// in which case the press is cleared.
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
				// The button index is the enum value; the setter saves it before the list is
				// re-sorted, redrawn and the dialog closed.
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
		// 強調表示
		Transform trans = null;
		// Only the tapped slot is enlarged. UpdateCardList passes -1, which returns every card to
		// the default scale.
		for( int cnt = 0; cnt < m_CardNum; ++cnt )
		{
			trans = m_Parent.pageObject.transform.FindChild( "page_top/scroll_panel/scroll_grid/card_"+cnt.ToString("D3") );
			if( cnt == cardIndex )
			{
				trans.localScale = new Vector3( EXPAND_CARD_SCALE, EXPAND_CARD_SCALE, 1.0f );
			}
			else
			{
				trans.localScale = new Vector3( DEFAULT_CARD_SCALE, DEFAULT_CARD_SCALE, 1.0f );
			}	
		}
		
		// 詳細へ遷移するボタン( カードリストが空の時は無効 )
		if( m_SelectedCardData.uniqueId < 0 )
		{
			trans = m_Parent.pageObject.transform.FindChild( "detail_btn" );
			if( trans != null )
			{
				trans.gameObject.SetActive( false );
			}
		}
		else
		{
			trans = m_Parent.pageObject.transform.FindChild( "detail_btn" );
			if( trans != null )
			{
				trans.gameObject.SetActive( true );
			}
			
			// チュートリアルの素材選択の時に当たり判定を無効にする
			if( MenuManager.Instance().menuTutorial != null )
			{
				( trans.GetComponent<BoxCollider>() ).enabled = false;
			}
		}
		
		// Badges and cost are refreshed after AddMaterialCardData has changed the materials in the
		// same tap.
		_SetCardNum();
		_UpdateCardDataTable();
		
		if( m_SelectedCardData.uniqueId < 0 )
		{
			MenuUtility.SetActive( "ok_btn", false, m_Parent.pageObject );
		}
		else
		{
			// Because materials are packed from slot 0, a filled first slot means at least one
			// material is chosen.
			bool flag = !m_MaterialCardData[0].IsEmpty();
			trans = m_Parent.pageObject.transform.FindChild( "ok_btn" );
			_ChangeButtonType( trans, "ok_btn", flag );
		}
	}
	
	/// <summary>カード一覧を初期化.</summary>
	public override void InitCardList()
	{
		base.InitCardList();
		
		SortCardList();
		
		UpdateCardList();
		
		MenuUtility.SetText( "star_table/star_cost_title", TextData.GetTextByID( COST_STAR_POINT ), m_Parent.pageObject );
		MenuUtility.SetText( "star_table/star_hold_title", TextData.GetTextByID( HOLD_STAR_POINT ), m_Parent.pageObject );
		MenuUtility.SetText( "star_table/star_hold_num", DataManager.Instance().playerData.star.ToString(), m_Parent.pageObject );
	}
	
	/// <summary>カード一覧をソート.</summary>
	public override void SortCardList()
	{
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
				if( m_SortedCardData[cardIndex].IsLevelMax() == true )
				{
					_ActivateIcon( cardObject.transform, "icon_crown", "crown_object/icon_crown" );
				}
				if( deckDataManager.IsNotIncludeAllDeck( m_SortedCardData[cardIndex] ) == false )
				{
					_ActivateIcon( cardObject.transform, "gray_sprite", "gray_object/gray_sprite" );
					_ActivateIcon( cardObject.transform, "icon_in_use", "in_use_object/icon_in_use" );
					
					// デッキアイコン
					Transform trans = cardObject.transform.FindChild( "icon_in_use" );
					if( trans != null && trans.gameObject.activeSelf == true )
					{
						UISprite sprite = trans.GetComponent<UISprite>();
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
		
		if( m_SelectedCardData.IsEmpty() )
		{
			MenuUtility.SetText( "card_data_table/name", "",m_Parent.pageObject );
			MenuUtility.SetText( "card_data_table/rarity", "", m_Parent.pageObject );
		}
		else
		{
			MenuUtility.SetText( "card_data_table/name", m_SelectedCardData.databaseCard.cardName, m_Parent.pageObject );
			MenuUtility.SetText( "card_data_table/rarity", m_SelectedCardData.GetRarityString(), m_Parent.pageObject );
		}
		
		// The cost covers all chosen materials, not just the card selected last.
		int cost = CalcBuildupCost( m_BaseCardData, m_MaterialCardData );
		MenuUtility.SetText( "star_table/star_cost_num", cost.ToString(), m_Parent.pageObject );
	}

	/// <summary>素材カードを追加.</summary>
	public void AddMaterialCardData( CardData cardData )
	{
		// ﾃﾞｯｷに入っているカードは素材にできない
		bool flag = DataManager.Instance().deckDataManager.IsNotIncludeAllDeck( cardData );
		// A card in any deck is refused and the material array is left unchanged.
		if( flag == false )
		{
			return;
		}
		
		// The array is packed, so a card already present is found before the first empty slot. For
		// example, with [A,B,C,empty…], tapping B gives [A,C,empty…] and tapping D gives
		// [A,B,C,D,empty…]. With all eight slots full and the card absent, nothing changes.
		for( int cnt = 0; cnt < MATERIAL_CARD_NUM; ++cnt )
		{
			if( m_MaterialCardData[cnt].uniqueId == cardData.uniqueId )
			{
				// 素材リストから取り除く
				m_MaterialCardData[cnt] = new CardData();
				
				// 後ろから詰めていく
				for( int cnt2 = cnt; cnt2 < MATERIAL_CARD_NUM-1; ++cnt2 )
				{
					m_MaterialCardData[cnt2] = m_MaterialCardData[cnt2+1];
					m_MaterialCardData[cnt2+1] = new CardData();
				}
				
				// The last slot has nothing after it to pull in, so it is cleared explicitly.
				m_MaterialCardData[MATERIAL_CARD_NUM-1] = new CardData();
				
				break;
			}
			else if( m_MaterialCardData[cnt].IsEmpty() == true )
			{
				// 素材リストに追加
				m_MaterialCardData[cnt] = cardData;
				break;
			}
		}
	}
	
	/// <summary>素材カードの番号を設定.</summary>
	private void _SetCardNum()
	{
		int cardIndex = 0;
		for( int cnt = 0; cnt < m_CardNum; ++cnt )
		{
			bool flag = false;
			cardIndex = _GetCardIndex( cnt );
			GameObject cardObject = GameObject.Find( "scroll_grid/card_"+cnt.ToString("D3") );
			if( cardObject != null )
			{
				// The badge number is the material slot plus one, so the first chosen material
				// shows "num_select_1".
				for( int cnt2 = 0; cnt2 < MATERIAL_CARD_NUM; ++cnt2 )
				{
					if( m_SortedCardData[cardIndex].uniqueId == m_MaterialCardData[cnt2].uniqueId )
					{
						_ActivateIcon( cardObject.transform, "icon_check", "check_object/icon_check" );
						UISprite sprite = cardObject.transform.FindChild( "icon_check" ).GetComponent<UISprite>();
						sprite.spriteName = "num_select_"+(cnt2+1);
						flag = true;
						break;
					}
				}
				if( flag == false )
				{
					// Only unmatched cards are hidden; matched ones were activated above.
					MenuUtility.SetActive( "icon_check", flag, cardObject );
				}
			}
		}
	}

	/// <summary>強化コストを計算.</summary>
	public int CalcBuildupCost( CardData baseCardData, CardData[] materialCardData )
	{
		int price = 0;
		// Each non-empty material adds (base cost × m_CostCoef + base level × m_LevelCoef) × the
		// coefficient for its rarity. For example, cost 10 × 2.0 + level 5 × 1.5 = 27.5, and a
		// rarity-2 material with coefficient 1.2 adds 33.
		float baseCost    = baseCardData.databaseCard.cost*m_CostCoef;
		float baseLevel   = baseCardData.level*m_LevelCoef;
		for( int cnt = 0; cnt < MATERIAL_CARD_NUM; ++cnt )
		{
			if( materialCardData[cnt].IsEmpty() == true )
			{
				continue;
			}
			
			// Each material's share is truncated to an int before it is summed, so two shares of
			// 33.9 total 66, not 67.
			price += (int)( ( baseCost+baseLevel )*m_MaterialCoef[(int)materialCardData[cnt].databaseCard.rarity-1] );
		}
		return price;
	}
	
	/// <summary>状態を初期化.</summary>
	public void Reset()
	{
		// A new array is allocated rather than cleared in place, and every slot starts as an empty
		// CardData so IsEmpty and uniqueId can be read without null checks.
		m_MaterialCardData = new CardData[MATERIAL_CARD_NUM];
		for( int cnt = 0; cnt < MATERIAL_CARD_NUM; ++cnt )
		{
			m_MaterialCardData[cnt] = new CardData();
		}
	}
	
	/// <summary>カードを削除.</summary>
	private void _RemoveCard()
	{
		DeckDataManager deckDataManager = DataManager.Instance().deckDataManager;
		for( int cnt = 0; cnt < m_SortedCardData.Length; ++cnt )
		{
			if( deckDataManager.IsNotIncludeAllDeck( m_SortedCardData[cnt] ) == false )
			{
				m_SortedCardData[cnt] = new CardData();
			}
			
			// The card being enhanced is blanked too, so it can never be chosen as its own
			// material.
			if( m_SortedCardData[cnt].uniqueId == m_BaseCardData.uniqueId )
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
		for( int deckNo = 0; deckNo < 5; ++deckNo )
		{
			deckData = deckDataManager.deckData[deckNo];
			for( int cardNo = 0; cardNo < 10; ++cardNo )
			{
				cardData = deckData.deckCardData[cardNo];
				// 強化元のカードは除外する.
				if( cardData.uniqueId == m_BaseCardData.uniqueId )
				{
					continue;
				}

				bool isInsert = true;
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
		// The remaining cards follow in sorted order, and blanked entries are dropped, so the
		// array shrinks to the cards still listed.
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
