/*
 * Shows the player's cards on a menu page as a filtered, sorted list split into fixed-size pages,
 * and animates the change from one page to the next. InitCardList clones the card slots once.
 * SortCardList rebuilds the filtered and sorted array and returns to page 1. UpdateCardList writes
 * the labels and fills each slot from that array. The parent calls UpdateState, which handles at
 * most one button tap per call; otherwise it advances a small state machine. For the next button
 * that machine goes OUT_TO_LEFT, then UPDATE, then IN_FROM_RIGHT, then NONE, with m_NextState
 * carrying the incoming direction across the UPDATE step.
 */
using UnityEngine;
using System.Collections;

//***********************************************************//
//CardListBase.cs
//カード一覧の基底クラス
//***********************************************************//

public class CardListBase
{
#region 定数

	/// <summary>
	/// Scale of a card slot that is not highlighted; _UpdateButtonState gives the slot at the given
	/// index EXPAND_CARD_SCALE and every other slot this value.
	/// </summary>
	protected const float DEFAULT_CARD_SCALE = 0.7f;
	protected const float EXPAND_CARD_SCALE  = 0.8f;
	protected enum ECardListType {
		eTYPE_NONE = 0,
		eTYPE_EDIT,
		eTYPE_BUILDUP_BASE,
		eTYPE_BUILDUP_MATERIAL,
		eTYPE_EVOLUTION_BASE,
		eTYPE_EVOLUTION_MATERIAL,
		eTYPE_EVOLUTION_ELEMENT,
		eTYPE_SELL,
		eTYPE_HAVING,
		eTYPE_NUM
	};
	private const int SORT_OPTION_LEVEL_DESC		= 130049;
	/// <summary>
	/// Text IDs indexed by (int)m_SortAttribute in UpdateCardList and by button position in
	/// _OpenAttributeDialog, so its 14 entries line up with the 14 buttons that dialog creates.
	/// </summary>
	protected static readonly int[] SORT_ATTRIBUTE_TEXT_ID = new int[] {
		130034, 130035, 130036, 130037, 130038, 130039, 130040, 
		130041, 130042, 130043, 130044, 130045, 130046, 130047
	};
	/// <summary>
	/// Text IDs indexed by (int)m_SortOption in UpdateCardList and by button position in
	/// _OpenOptionDialog; its 16 entries match the 16 buttons created there.
	/// </summary>
	protected static readonly int[] SORT_OPTION_TEXT_ID = new int[] {
		130152, 130049, 130050, 130051, 130052, 130059, 130060, 
		130055, 130056, 130053, 130054, 130061, 130062, 130063, 
		130064, 130065
	};

	private const string POPUP_PANEL_NAME = "Panel(POPUP)";
	private const string SORT_DIALOG_OBJECT_NAME = "common/common_select_list";
	/// <summary>
	/// Written over the opened dialog's name so UpdateState can tell the two sort dialogs apart
	/// from any other object held in m_Parent.dialogObject.
	/// </summary>
	protected const string SORT_ATTRIBUTE_OBJECT_NAME = "sort_attribute_dialog";
	protected const string SORT_OPTION_OBJECT_NAME = "sort_option_dialog";

	/// <summary>
	/// Clip names played on the page_top animation during the outgoing and incoming page-change
	/// states.
	/// </summary>
	public const string TO_RIGHT_ANIM_NAME = "menu_list_to_right";
	public const string TO_LEFT_ANIM_NAME = "menu_list_to_left";
	public const string FROM_RIGHT_ANIM_NAME = "menu_list_from_right";
	public const string FROM_LEFT_ANIM_NAME = "menu_list_from_left";

	/// <summary>
	/// States of the page-change machine; eSTATE_NONE has no init, exit or update handler, so the
	/// machine is idle there.
	/// </summary>
	protected enum EChangeState {
		eSTATE_NONE = 0,
		eSTATE_UPDATE,
		eSTATE_OUT_TO_LEFT,
		eSTATE_OUT_TO_RIGHT,
		eSTATE_IN_FROM_LEFT,
		eSTATE_IN_FROM_RIGHT,
		eSTATE_NUM
	}

	private const int SORT_ATTRIBUTE_TITLE	= 130033;
	private const int SORT_OPTION_TITLE		= 130048;
	/// <summary>
	/// Text ID appended after the "owned/max" count in _UpdateCardNumTable.
	/// </summary>
	private const int MAI_TEXT				= 130032;
#endregion

#region メンバ変数

	//親コンポーネント
	protected MenuPageBase m_Parent;
	/// <summary>
	/// Card slots per page; also the divisor in _GetMaxPageNum and the stride in _GetCardIndex, so
	/// it must be above zero once paging is used.
	/// </summary>
	protected int m_CardNum;

	private EChangeState m_State;
	/// <summary>
	/// Incoming state to enter after the one-call UPDATE state; set by the outgoing states and
	/// cleared when UPDATE exits.
	/// </summary>
	private EChangeState m_NextState;
	/// <summary>
	/// page_top transform cached by each animation state's init so its update can poll
	/// animation.isPlaying.
	/// </summary>
	private Transform m_TopTrans;

	protected SortCardBy.ESortAttribute m_SortAttribute;
	protected SortCardBy.ESortOption    m_SortOption;
	/// <summary>
	/// New array built by _AttributeFilter and sorted in place, so sorting never reorders the
	/// player's own card array.
	/// </summary>
	protected CardData[] m_SortedCardData;
	//タップしたカード
	protected CardData  m_SelectedCardData;
	/// <summary>
	/// 1-based; m_MaxPageNum stays 0 until SortCardList or UpdateCardList computes it.
	/// </summary>
	protected int m_CurrentPageNum;
	protected int m_MaxPageNum;

#endregion

	public CardListBase( MenuPageBase parent, int cardNum )
	{
		m_Parent = parent;
		m_CardNum = cardNum;

		m_State = EChangeState.eSTATE_NONE;
		m_NextState = EChangeState.eSTATE_NONE;

		// An empty CardData means no card is selected; _UpdateButtonState then hides the detail
		// button.
		m_SelectedCardData = new CardData();

		m_CurrentPageNum = 1;
	}

	~CardListBase()
	{
	}

	//−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−
	//プロパティ
	//−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−
	public CardData selectedCardData { get { return m_SelectedCardData; } set { m_SelectedCardData = value; } }

	//−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−
	//publicメンバ関数
	//−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−
	public virtual void UpdateState()
	{	
		//ボタンのタップ監視
		//----------------------------
		////ソートボタン
		//属性
		//ダイヤログ表示
		CommonButton attributeButton = m_Parent.pageObject.transform.FindChild("sort_btn_attribute").GetComponent<CommonButton>();
		// The checks run in a fixed order and each handled tap returns at once, so only one action
		// happens per call and the page-change machine is not advanced on that call.
		if( attributeButton.isTap )
		{
			attributeButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide" );
			_OpenAttributeDialog();
			// The 2D mask stays off while a sort dialog is open; the back button below turns every
			// mask on again.
			CameraMask.Instance().CameraMaskOff( CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D );
			return;
		}

		//オプション
		//ダイヤログ表示
		CommonButton optionButton = m_Parent.pageObject.transform.FindChild("sort_btn_option").GetComponent<CommonButton>();
		if( optionButton.isTap )
		{
			optionButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide" );
			_OpenOptionDialog();
			CameraMask.Instance().CameraMaskOff( CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D );
			return;
		}

		////送りボタン
		//前へ・次へ
		//左へ移動・右へ移動アニメーション再生
		CommonButton nextButton = m_Parent.pageObject.transform.FindChild("next_btn").GetComponent<CommonButton>();
		if( nextButton.isTap )
		{
			// The tap is cleared only when the page actually changes; on the last page GoNextPage
			// returns false, the flag stays set and the method still returns here.
			if( GoNextPage() )
			{
				nextButton.ResetTap();
				SoundCommon.PlaySound( "sound_sys_decide" );

				// The current page slides out to the left; _UpdateStateOutToLeft then queues
				// IN_FROM_RIGHT so the new page enters from the opposite side.
				_ChangeState( EChangeState.eSTATE_OUT_TO_LEFT );
			}
			return;

		}
		CommonButton prevButton = m_Parent.pageObject.transform.FindChild("prev_btn").GetComponent<CommonButton>();
		if( prevButton.isTap ) 
		{
			if( GoPrevPage() )
			{
				prevButton.ResetTap();
				SoundCommon.PlaySound( "sound_sys_decide" );

				// Mirror of the next button: out to the right, then in from the left.
				_ChangeState( EChangeState.eSTATE_OUT_TO_RIGHT );
			}
			return;
		}

		//ソートダイヤログの共通アクション
		//------------------
		//閉じるボタン
		//
		//ダイヤログを閉じる
		if( m_Parent.dialogObject != null )
		{
			// Relies on the names set in _OpenAttributeDialog and _OpenOptionDialog; other dialogs
			// are ignored here.
			if( m_Parent.dialogObject.name == SORT_ATTRIBUTE_OBJECT_NAME ||
				m_Parent.dialogObject.name == SORT_OPTION_OBJECT_NAME )
			{
				CommonButton closeButton = m_Parent.dialogObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
				if( closeButton.isTap )
				{
					closeButton.ResetTap();
					SoundCommon.PlaySound( "sound_sys_cancel" );
					MenuUtility.CloseDialog( m_Parent.dialogObject, string.Empty );

					CameraMask.Instance().CameraMaskAllOn();

					return;
				}
			}
		}

        // Reached only when no tap was handled in this call.
        _UpdateChangePage();
	}

	//-------------------------------------
	//ボタンのみの状態を反映させる関数
	protected virtual void _UpdateButtonState(int cardIndex)
	{
		//カーソルを当てたカードを拡大
		Transform cardTrans = null;
		// Slot names are zero-padded to three digits, e.g. i = 7 gives "card_007"; every slot up
		// to m_CardNum - 1 must exist, which InitCardList arranges.
		for( int i = 0; i < m_CardNum; i++ )
		{
			cardTrans = m_Parent.pageObject.transform.FindChild("page_top/scroll_panel/scroll_grid/card_" + i.ToString("D3") );

			if( i == cardIndex )
			{
				cardTrans.localScale = new Vector3( EXPAND_CARD_SCALE, EXPAND_CARD_SCALE, 1.0f );
			}
			else
			{
				cardTrans.localScale = new Vector3( DEFAULT_CARD_SCALE, DEFAULT_CARD_SCALE, 1.0f );
			}

		}

		//選択したカードが空なら、詳細ボタンを非アクティブに
		if( m_SelectedCardData.IsEmpty() )
		{
			Transform detailButton =  m_Parent.pageObject.transform.FindChild("detail_btn");
			if( detailButton != null )
			{
				detailButton.gameObject.SetActive( false );
			}

			return;
		}
		else
		{
			Transform detailButton =  m_Parent.pageObject.transform.FindChild("detail_btn");
			if( detailButton != null )
			{
				detailButton.gameObject.SetActive( true );
			}

			// During the tutorial the detail button stays visible but its collider is disabled, so
			// it cannot be tapped.
			if( MenuManager.Instance().menuTutorial != null )
			{
				detailButton.GetComponent<BoxCollider>().enabled = false;
			}
		}
	}

	/// <summary>
	/// Call once per page setup before UpdateCardList, since it creates the slots that later code
	/// looks up by name.
	/// </summary>
	public virtual void InitCardList()
	{
		//選択したカードの情報を初期化
		m_SelectedCardData = new CardData();


		//ボタンの設定
		//-------------------------------------------
		//カードのインスタンスをカード数分生成
		Transform scrollGrid = m_Parent.pageObject.transform.FindChild("page_top/scroll_panel/scroll_grid");
		GameObject[] cardObject = new GameObject[m_CardNum];
		for( int i = 0; i < m_CardNum; i++ )
		{
			// card_000 already exists and serves as the template; each further slot is cloned from
			// it under the same parent, then fetched again by its new name, e.g. "card_001".
			if( i == 0 )
			{
				cardObject[i] = scrollGrid.FindChild("card_000").gameObject;
			}
			else
			{
				string name = "card_" + i.ToString("000");
				GameLoader.Instance().LoadObject(cardObject[0], cardObject[0].transform.parent, name);
				cardObject[i] = scrollGrid.FindChild("card_" + i.ToString("000")).gameObject;
			}
		}

		//カードのアイコンを非表示に
		MenuUtility.SetActive("crown_object", false, scrollGrid.gameObject);
		MenuUtility.SetActive("new_object", false, scrollGrid.gameObject);
		MenuUtility.SetActive("gray_object", false, scrollGrid.gameObject);
		MenuUtility.SetActive("in_use_object", false, scrollGrid.gameObject);
		MenuUtility.SetActive("check_object", false, scrollGrid.gameObject);
	}

	public virtual void SortCardList()
	{
		//属性によるフィルタリング
		m_SortedCardData = _AttributeFilter( m_SortAttribute );

		//オプションによるソート
		_SetSortCondition( m_SortedCardData, m_SortOption );

		// The old page may no longer exist after filtering, so the list always returns to page 1.
		m_CurrentPageNum = 1;
		m_MaxPageNum = _GetMaxPageNum();

	}

	//-------------------------------------
	//一覧画面を更新する関数
	public virtual void UpdateCardList()
	{
		// Range check so an enum value outside the text table leaves the label unchanged instead
		// of indexing past the array.
		if( (int)m_SortAttribute > -1 && (int)m_SortAttribute < SORT_ATTRIBUTE_TEXT_ID.Length )
		{
			string attributeString = TextData.GetTextByID( SORT_ATTRIBUTE_TEXT_ID[ (int)m_SortAttribute ] );
			MenuUtility.SetText("sort_btn_attribute/Label", attributeString, m_Parent.pageObject );
		}
		if( (int)m_SortOption > -1 && (int)m_SortOption < SORT_OPTION_TEXT_ID.Length )
		{
			string optionString = TextData.GetTextByID( SORT_OPTION_TEXT_ID[ (int)m_SortOption ] );
			MenuUtility.SetText("sort_btn_option/Label", optionString, m_Parent.pageObject );
		}

		// For example page 2 of 5 shows "2/5"; with no cards the maximum is 0, giving "1/0".
		string pageNumStr = m_CurrentPageNum + "/" + _GetMaxPageNum();
		MenuUtility.SetText( "page_num", pageNumStr, m_Parent.pageObject );

		// The previous button is shown only after page 1 and the next button only before the last
		// page.
		bool active = ( m_CurrentPageNum > 1 );
		MenuUtility.SetActive( "prev_btn", active, m_Parent.pageObject );

		m_MaxPageNum = _GetMaxPageNum();
		active = ( m_CurrentPageNum < m_MaxPageNum );
		MenuUtility.SetActive( "next_btn", active, m_Parent.pageObject );

		_SetCardList();
	}

	private void _SetCardList()
	{
		//表示するカードをセット
		int cardIndex = 0;
		for( int i = 0; i < m_CardNum; i++ )
		{
			// Slot i on page p shows sorted card i + (p - 1) * m_CardNum.
			cardIndex = _GetCardIndex( i );

			Transform cardObjTrans = m_Parent.pageObject.transform.FindChild("page_top/scroll_panel/scroll_grid/card_" + i.ToString("D3"));

			if( cardObjTrans != null )
			{
				// Slots past the end are hidden: with 23 cards and 10 slots, page 3 shows indices
				// 20 to 22 in slots 0 to 2 and hides slots 3 to 9.
				if( cardIndex > m_SortedCardData.Length - 1 )
				{
					cardObjTrans.gameObject.SetActive( false );
					continue;
				}

				if( !m_SortedCardData[cardIndex].IsEmpty() )
				{
					cardObjTrans.gameObject.SetActive( true );
					m_SortedCardData[cardIndex].SetSmallCardImage( cardObjTrans.gameObject, false );
				}
				else
				{
					cardObjTrans.gameObject.SetActive( false );
				}
			}
		}

		//ドラッグ可能範囲変更
		m_Parent.pageObject.transform.FindChild("page_top/scroll_panel").GetComponent<ScrollPanelCollider>().Reset();

	}

	//------------------------------
	//カードのアイコン設定(派生クラスで実装)
	protected virtual void _SetCardIcon()
	{
	}

	//-------------------------------------------
	//次のページ
	public bool GoNextPage()
	{
		// Increments first, then clamps: with 3 pages on page 3 it becomes 4, is set back to 3 and
		// returns false. Only the page number changes; the display is refreshed later by the
		// UPDATE state.
		m_CurrentPageNum++;
		
		if( m_CurrentPageNum > m_MaxPageNum )
		{
			m_CurrentPageNum = m_MaxPageNum;
			return false;
		}

		return true;
	}

	//-------------------------------------------
	//前のページ
	public bool GoPrevPage()
	{
		// Same pattern as GoNextPage with a floor of 1; returns whether the page changed.
		m_CurrentPageNum--;

		if( m_CurrentPageNum < 1 )
		{
			m_CurrentPageNum = 1;
			return false;
		}

		return true;
	}

	//属性・タイプで所持カードを絞り込む
	protected CardData[] _AttributeFilter( SortCardBy.ESortAttribute sortAttr )
	{
		//ソート属性から属性・タイプを取得
		CommonDefine.EAttribute attribute = _GetAttribute( sortAttr );
		CommonDefine.EType      type      = _GetType( sortAttr );

		System.Collections.Generic.List<CardData> tmpList = new System.Collections.Generic.List<CardData>();
		CardData[] card = DataManager.Instance().playerData.cardData;


		for( int i = 0; i < card.Length; i++ )
		{
			// Empty entries in the player's card array are always skipped, whatever the filter.
			if( card[i].IsEmpty() )
			{
				continue;
			}

			// The attribute check takes precedence; the type check is used only when no attribute
			// applies.
			if( attribute != CommonDefine.EAttribute.eATTR_NONE )
			{
				if( card[i].databaseCard.attribute == attribute )
				{
					tmpList.Add( card[i] );
				}
			}
			else if( type != CommonDefine.EType.eTYPE_NONE )
			{
				if( card[i].databaseCard.type == type )
				{
					tmpList.Add( card[i] );
				}
			}
			else
			{
				tmpList.Add( card[i] );

			}
		}

		return tmpList.ToArray();

	}


	protected void _SetSortCondition( CardData[] card, SortCardBy.ESortOption sortOption )
	{
		// SortCardBy compares cards for the chosen option; Array.Sort is not stable, so cards that
		// compare equal may come out in any order.
		System.Collections.IComparer compareCond = new SortCardBy( sortOption );
		System.Array.Sort( card, compareCond );
	}

	protected int _GetMaxPageNum()
	{
		// Ceiling division: 23 cards with 10 slots gives 2 remainder 3, so 3 pages; 0 cards gives
		// 0 pages.
		int maxPageNum = m_SortedCardData.Length / m_CardNum;
		int rest = m_SortedCardData.Length % m_CardNum;

		if( rest != 0 )
		{
			maxPageNum++;
		}

		return maxPageNum;
	}

	/// <summary>
	/// Negative slot indices return -1; there is no upper bound check, which _SetCardList does
	/// itself against the array length.
	/// </summary>
	protected int _GetCardIndex( int index )
	{
		if( index < 0 )
		{
			return  -1;
		}

		int cardIndex = index + ( m_CurrentPageNum - 1 ) * m_CardNum;

		return cardIndex;
	}

	protected void _UpdateCardNumTable()
	{
		PlayerData playerData = DataManager.Instance().playerData;
		
		// Builds the owned count, a slash, the card limit and the MAI_TEXT string, e.g. "45/100"
		// followed by that text.
		string cardCountString = playerData.GetCardNum() + "/" +
				playerData.cardMax.ToString("D") +
					TextData.GetTextByID( MAI_TEXT );

		MenuUtility.SetText("card_count_table/Label", cardCountString, m_Parent.pageObject);

	}

	/// <summary>
	/// Sprites follow a suffix rule: "1" normal, "2" hover and pressed, "3" for every state when
	/// inactive, e.g. "btn_ok" gives "btn_ok1". The collider follows isActive so an inactive button
	/// takes no taps.
	/// </summary>
	protected void _ChangeButtonType( Transform btnTrans, string spriteName, bool isActive )
	{
		UIImageButton imgButton = btnTrans.GetComponent<UIImageButton>();
		BoxCollider   boxCollider = btnTrans.GetComponent<BoxCollider>();

		if( isActive ) 
		{
			imgButton.normalSprite = spriteName + "1";
			imgButton.hoverSprite = spriteName + "2";
			imgButton.pressedSprite = spriteName + "2";
		}
		else
		{
			imgButton.normalSprite = spriteName + "3";
			imgButton.hoverSprite = spriteName + "3";
			imgButton.pressedSprite = spriteName + "3";
		}

		boxCollider.enabled = isActive;

		// Deactivating then reactivating leaves the button active whatever isActive is.
		btnTrans.gameObject.SetActive(false);
		btnTrans.gameObject.SetActive(true);
	}

	//アイコンUI用
	protected void _ActivateIcon( Transform cardTrans, string iconPath, string basePath )
	{
		// iconPath is relative to the card, basePath to the scroll grid, where the template icon
		// is found.
		Transform iconTrans = cardTrans.FindChild( iconPath );

		if( iconTrans != null )
		{
			iconTrans.gameObject.SetActive(true);
		}
		//カードについていなければ、コピーし表示する
		else
		{
			iconTrans = m_Parent.pageObject.transform.FindChild("page_top/scroll_panel/scroll_grid/" + basePath );

			if( iconTrans != null )
			{
				GameObject tmpIconObj = _CopyIcon( cardTrans, iconTrans.gameObject );
				tmpIconObj.SetActive( true );
			}
		}
	}
	//指定したカードにアイコンをコピーする関数
	protected GameObject _CopyIcon( Transform cardTrans, GameObject iconObject )
	{
		//既に、カードに同じ名前の子がいたら処理を終える
		for(int i = cardTrans.childCount, j = 0; j < i; j++)
		{
			if( cardTrans.GetChild( j ).name == iconObject.name )
			{
				return null;
			}
		}

		// The copy keeps the template's name, which is what the duplicate check above compares
		// against.
		GameObject newIconObj = GameLoader.Instance().LoadObject( iconObject, cardTrans, iconObject.name );
		return newIconObj;
	}

	//−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−
	//ソートボタンタップ時のアクション
	//−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−
	protected void _OpenAttributeDialog()
	{
		// The opened dialog is stored on the parent so UpdateState can find its back button on
		// later calls.
		m_Parent.dialogObject = MenuUtility.OpenDialog( SORT_DIALOG_OBJECT_NAME, TextData.GetTextByID( SORT_ATTRIBUTE_TITLE ), null, string.Empty );

		//属性でソートのダイヤログであることを判別するため、名前を上書き
		m_Parent.dialogObject.name = SORT_ATTRIBUTE_OBJECT_NAME;

		Transform gridTrans = m_Parent.dialogObject.transform.FindChild("scroll_panel/scroll_grid");

		// select_btn_00 is the template; clones are named select_btn_01 to select_btn_13, and
		// button i is labelled with SORT_ATTRIBUTE_TEXT_ID[i].
		int kSelectGridNum = 14;
		GameObject[] buttonObject = new GameObject[kSelectGridNum];
		for( int i = 0; i < kSelectGridNum; i++ )
		{
			if( i == 0 )
			{
				buttonObject[i] = gridTrans.FindChild("select_btn_00").gameObject;
			}
			else
			{
				string name = "select_btn_" + i.ToString("00");
				buttonObject[i] = GameLoader.Instance().LoadObject( buttonObject[0], gridTrans, name );
			}

			MenuUtility.SetText("Label", TextData.GetTextByID( SORT_ATTRIBUTE_TEXT_ID[i] ), buttonObject[i] );
		}
	}

	protected void _OpenOptionDialog()
	{
		m_Parent.dialogObject = MenuUtility.OpenDialog( SORT_DIALOG_OBJECT_NAME, TextData.GetTextByID( SORT_OPTION_TITLE ), null, string.Empty );

		//オプションでソートのダイヤログであることを判別するため、名前を上書き
		m_Parent.dialogObject.name = SORT_OPTION_OBJECT_NAME;

		Transform gridTrans = m_Parent.dialogObject.transform.FindChild("scroll_panel/scroll_grid");

		// Sixteen buttons, one for each SORT_OPTION_TEXT_ID entry, built the same way as the
		// attribute dialog.
		int kSelectGridNum = 16;
		GameObject[] buttonObject = new GameObject[kSelectGridNum];
		for( int i = 0; i < kSelectGridNum; i++ )
		{
			if( i == 0 )
			{
				buttonObject[i] = gridTrans.FindChild("select_btn_00").gameObject;
			}
			else
			{
				string name = "select_btn_" + i.ToString("00");
				buttonObject[i] = GameLoader.Instance().LoadObject( buttonObject[0], gridTrans, name );
			}

			MenuUtility.SetText("Label", TextData.GetTextByID( SORT_OPTION_TEXT_ID[i] ), buttonObject[i] );
		}
	}
	//---------------------------------
	//一覧表示データを更新するための関数
	private CommonDefine.EAttribute _GetAttribute( SortCardBy.ESortAttribute sortAttr )
	{
		// Any sort value not listed, including the type values, maps to eATTR_NONE, which lets
		// _AttributeFilter fall through to the type check.
		CommonDefine.EAttribute attr = CommonDefine.EAttribute.eATTR_NONE;

		switch( sortAttr )
		{
			default:
				break;
			case SortCardBy.ESortAttribute.eSORT_FIRE:
				attr = CommonDefine.EAttribute.eATTR_FIRE;
				break;
			case SortCardBy.ESortAttribute.eSORT_WATER:
				attr = CommonDefine.EAttribute.eATTR_WATER;
				break;
			case SortCardBy.ESortAttribute.eSORT_TREE:
				attr = CommonDefine.EAttribute.eATTR_TREE;
				break;
			case SortCardBy.ESortAttribute.eSORT_STAR:
				attr = CommonDefine.EAttribute.eATTR_STAR;
				break;
			case SortCardBy.ESortAttribute.eSORT_DARK:
				attr = CommonDefine.EAttribute.eATTR_DARK;
				break;
		}

		return attr;
	}

	private CommonDefine.EType _GetType( SortCardBy.ESortAttribute sortAttr )
	{
		// Any sort value not listed, including the attribute values, maps to eTYPE_NONE.
		CommonDefine.EType type = CommonDefine.EType.eTYPE_NONE;

		switch( sortAttr )
		{
			default:
				break;
			case SortCardBy.ESortAttribute.eSORT_FIGHTER:
				type = CommonDefine.EType.eTYPE_FIGHTER;
				break;
			case SortCardBy.ESortAttribute.eSORT_HEALER:
				type = CommonDefine.EType.eTYPE_HEALER;
				break;
			case SortCardBy.ESortAttribute.eSORT_TRICKSTER:
				type = CommonDefine.EType.eTYPE_TRICKSTER;
				break;
			case SortCardBy.ESortAttribute.eSORT_MAGICIAN:
				type = CommonDefine.EType.eTYPE_MAGICIAN;
				break;
			case SortCardBy.ESortAttribute.eSORT_DRAGON:
				type = CommonDefine.EType.eTYPE_DRAGON;
				break;
			case SortCardBy.ESortAttribute.eSORT_MACHINE:
				type = CommonDefine.EType.eTYPE_MACHINE;
				break;
			case SortCardBy.ESortAttribute.eSORT_MONSTER:
				type = CommonDefine.EType.eTYPE_MONSTER;
				break;
			case SortCardBy.ESortAttribute.eSORT_GOD:
				type = CommonDefine.EType.eTYPE_GOD;
				break;
		}

		return type;
	}

	/// <summary>
	/// The old state's exit runs before the new state's init. From UPDATE,
	/// _ChangeState(m_NextState) has already read the argument before the exit clears m_NextState,
	/// so the queued direction still takes effect.
	/// </summary>
	private void _ChangeState( EChangeState state )
	{
		_ExitChangePage();
		m_State = state;
		_InitChangePage();
	}

	private void _InitChangePage()
	{
		switch( m_State )
		{
		case EChangeState.eSTATE_UPDATE:
			_InitStateUpdateCardList();
			break;
		case EChangeState.eSTATE_OUT_TO_LEFT:
			_InitStateOutToLeft();
			break;
		case EChangeState.eSTATE_OUT_TO_RIGHT:
			_InitStateOutToRight();
			break;
		case EChangeState.eSTATE_IN_FROM_LEFT:
			_InitStateInFromLeft();
			break;
		case EChangeState.eSTATE_IN_FROM_RIGHT:
			_InitStateInFromRight();
			break;
		}
    }
    
    private void _ExitChangePage()
    {
		switch( m_State )
		{
		case EChangeState.eSTATE_UPDATE:
			_ExitStateUpdateCardList();
			break;
		case EChangeState.eSTATE_OUT_TO_LEFT:
			_ExitStateOutToLeft();
			break;
		case EChangeState.eSTATE_OUT_TO_RIGHT:
			_ExitStateOutToRight();
			break;
		case EChangeState.eSTATE_IN_FROM_LEFT:
			_ExitStateInFromLeft();
			break;
		case EChangeState.eSTATE_IN_FROM_RIGHT:
			_ExitStateInFromRight();
			break;
		}
    }
    
    private void _UpdateChangePage()
    {
		switch( m_State )
		{
		case EChangeState.eSTATE_UPDATE:
			_UpdateStateUpdateCardList();
			break;
		case EChangeState.eSTATE_OUT_TO_LEFT:
			_UpdateStateOutToLeft();
			break;
		case EChangeState.eSTATE_OUT_TO_RIGHT:
			_UpdateStateOutToRight();
			break;
		case EChangeState.eSTATE_IN_FROM_LEFT:
			_UpdateStateInFromLeft();
			break;
		case EChangeState.eSTATE_IN_FROM_RIGHT:
			_UpdateStateInFromRight();
			break;
		}
    }
    
    //------------------------------------------
    private void _InitStateUpdateCardList()
    {
    }
    
    /// <summary>
    /// Cleared so a stale incoming direction cannot be reused on a later page change.
    /// </summary>
    private void _ExitStateUpdateCardList()
    {
		m_NextState = EChangeState.eSTATE_NONE;
    }
    
    /// <summary>
    /// UPDATE lasts a single call: it redraws the list for the new page, then moves straight to the
    /// queued incoming state.
    /// </summary>
    private void _UpdateStateUpdateCardList()
    {
		UpdateCardList();

		_ChangeState( m_NextState );
    }
    //------------------------------------------
    private void _InitStateOutToLeft()
    {
		m_TopTrans = m_Parent.pageObject.transform.FindChild("page_top");
		m_TopTrans.animation.Play( TO_LEFT_ANIM_NAME );

		// The 2D mask stays off for the whole transition and comes back on when an incoming state
		// exits.
		CameraMask.Instance().CameraMaskOff( CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D );
    }
    
    private void _ExitStateOutToLeft()
    {
    }
    
    private void _UpdateStateOutToLeft()
    {
		// Polled on each call; once the outgoing clip stops, the opposite incoming direction is
		// queued and the list is redrawn.
		if( !m_TopTrans.animation.isPlaying )
		{
			m_NextState = EChangeState.eSTATE_IN_FROM_RIGHT;
			_ChangeState( EChangeState.eSTATE_UPDATE );
		}
    }
    //------------------------------------------
    private void _InitStateOutToRight()
    {
		m_TopTrans = m_Parent.pageObject.transform.FindChild("page_top");
		m_TopTrans.animation.Play( TO_RIGHT_ANIM_NAME );

		CameraMask.Instance().CameraMaskOff( CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D );
    }
    
    private void _ExitStateOutToRight()
    {
    }
    
    private void _UpdateStateOutToRight()
    {
		// Same as the left case: after sliding out to the right, the page comes in from the left.
		if( !m_TopTrans.animation.isPlaying )
		{
			m_NextState = EChangeState.eSTATE_IN_FROM_LEFT;
			_ChangeState( EChangeState.eSTATE_UPDATE );
		}
    }
    //------------------------------------------
    private void _InitStateInFromLeft()
    {
		m_TopTrans = m_Parent.pageObject.transform.FindChild("page_top");
		m_TopTrans.animation.Play( FROM_LEFT_ANIM_NAME );

    }
    
    private void _ExitStateInFromLeft()
    {
		// Runs on the change to eSTATE_NONE, so the masks return only after the incoming clip has
		// finished.
		CameraMask.Instance().CameraMaskAllOn();
    }
    
    private void _UpdateStateInFromLeft()
    {
		// When the incoming clip stops, the machine returns to idle.
		if( !m_TopTrans.animation.isPlaying )
		{
			_ChangeState( EChangeState.eSTATE_NONE );
		}
    }
    //------------------------------------------
    private void _InitStateInFromRight()
    {
		m_TopTrans = m_Parent.pageObject.transform.FindChild("page_top");
		m_TopTrans.animation.Play( FROM_RIGHT_ANIM_NAME );
    }
    
    private void _ExitStateInFromRight()
    {
		CameraMask.Instance().CameraMaskAllOn();
    }
    
    private void _UpdateStateInFromRight()
    {
		// Same as the left case: the machine returns to idle once the clip from the right ends.
		if( !m_TopTrans.animation.isPlaying )
		{
			_ChangeState( EChangeState.eSTATE_NONE );
		}
    }
}
