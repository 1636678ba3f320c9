/*
 * Runs the item-use, item-shop and stone-shop branches of the result screen as a state machine,
 * with states written as Init/Exit/Update methods that _ChangeState switches between. Init methods
 * build a list or dialog from a prefab, or send a request. Update methods poll button taps,
 * animation end or AppNetworkManager's OK/NG flags each frame. Exit methods destroy the object and
 * null its field. m_NextPageState carries the target picked in a selection state through an "out"
 * state, and m_ResultData holds values shared across states, such as buySelectIndex, buyNum,
 * needStamina and the shop info arrays.
 */
using UnityEngine;

public partial class ResultManager : MonoBehaviour
{
	// ------------------------------------------------------------
	// ステート:アイテム在庫切れ時アウトアニメ
	// ------------------------------------------------------------
	private void _InitStateItemUseNoItemOut()
	{
		// アウトアニメ再生開始
		m_ItemUseNoItemTop.animation.Play(OUT_ANIM_POPUP_NAME);
	}
	/// <summary>
	/// Destroying here and not in Update keeps the popup alive while its out animation is polled.
	/// Nulling the field stops later code from touching the destroyed object.
	/// </summary>
	private void _ExitStateItemUseNoItemOut()
	{
		Destroy(m_ItemUseNoItemTop);
		m_ItemUseNoItemTop = null;
	}
	/// <summary>
	/// Polled every frame. Once Unity's legacy Animation reports the out clip finished, control
	/// returns to the item list.
	/// </summary>
	private void _UpdateStateItemUseNoItemOut()
	{
		// アニメ完了後遷移
		if(!m_ItemUseNoItemTop.animation.isPlaying)
		{
			_ChangeState(EResultState.eSTATE_ITEM_LIST);
		}
	}
	// ------------------------------------------------------------
	// ステート:アイテム使用時通信中
	// ------------------------------------------------------------
	private void _InitStateItemNetworkWait()
	{
		// アイテム使用リクエスト
		AppNetworkManager.Instance().RequestXmlUseItem( m_ResultData.useItemType, 1, ItemData.EItemUsePoint.eITEM_USE_POINT_MENU, 0 );

	}
	private void _ExitStateItemNetworkWait()
	{
	}
	private void _UpdateStateItemNetworkWait()
	{
		// Both branches also check the call type, so an OK or NG flag raised by some other request
		// does not move this state on. Until one matching flag appears, the state keeps waiting.
		// ResetValue clears the flags before leaving, so the next polling state does not see this
		// reply.
		if(AppNetworkManager.Instance().nextSequenceOK && AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_USE_ITEM ))
		{
			// 次のシーケンス送り
			AppNetworkManager.Instance().ResetValue();
			// On success the result popup's Init applies the item locally, so local data changes
			// only after the server has accepted the use.
			_ChangeState(EResultState.eSTATE_ITEM_USE_RESULT_IN);
		}
		else if(AppNetworkManager.Instance().nextSequenceNG && AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_USE_ITEM ))
		{
			// 次のシーケンス送り
			AppNetworkManager.Instance().ResetValue();
			// Failure changes no local data. The error state only bounces back to the item list.
			_ChangeState(EResultState.eSTATE_ITEM_NETWORK_ERROR);
		}

	}
	// ------------------------------------------------------------
	// ステート:アイテム使用時通信エラー
	// ------------------------------------------------------------
	private void _InitStateItemNetworkError()
	{
	}
	private void _ExitStateItemNetworkError()
	{
	}
	/// <summary>
	/// Shows no message of its own. On its first update it returns to the item list's in state.
	/// </summary>
	private void _UpdateStateItemNetworkError()
	{
		_ChangeState(EResultState.eSTATE_ITEM_LIST_IN);
	}

	// ------------------------------------------------------------
	// ステート:アイテム使用時インアニメ
	// ------------------------------------------------------------
	private void _InitStateItemUseResultIn()
	{
		// ポップアップ用パネル検索
		Transform PopupPanelTransform = GameObject.Find(POPUP_PANEL_NAME).transform;
		// 使用結果ダイアログ生成
		m_ItemUseResultTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/result_dialog_use_item2", PopupPanelTransform );



		// 消費前情報セット
		PlayerData PlayerData = DataManager.Instance().playerData;
		// 消費前スタミナ
		int StaminaBefore = PlayerData.stamina;

		// アイテムデータ取得
		ItemData ItemData = PlayerData.itemData;
		// アイテム使用
		ItemData.UseItem( m_ResultData.useItemType, 1 );
		// 消費後スタミナ
		int StaminaAfter = PlayerData.stamina;

		// 消費差分スタミナ取得
		m_ResultData.needStamina = StaminaAfter - StaminaBefore;

		// 使用アイテム取得
		ItemData.EItemType ItemType = m_ResultData.useItemType;
		// 使用後アイテム数取得
		int ItemNumAfter = ItemData.GetItemNum( ItemType );



		// アイテム名表示
		UILabel ItemNameText = m_ItemUseResultTop.transform.Find("text_1top").GetComponent<UILabel>();
		// Reaching this point means the server accepted the use. The lines above applied it
		// locally with UseItem and took needStamina as after minus before. For example, 20 before
		// and 50 after gives 30, which drives the bar in the next state.
		ItemNameText.text = TextData.GetTextByID( ItemData.GetTitleTextID( (int)ItemType ) );
		
		// 所持アイテム数表示
		// 使用前(消費前)
		UILabel ItemNumOldText = m_ItemUseResultTop.transform.Find("text_2hold_num_old").GetComponent<UILabel>();
		// The old count is rebuilt as the new count plus 1, which matches the quantity of 1 passed
		// to both UseItem and the use request. For example, 2 left shows 3 → 2. If the used
		// quantity changes, this offset has to change with it.
		ItemNumOldText.text = (ItemNumAfter + 1).ToString();
		// 使用後(消費後)
		UILabel ItemNumNewText = m_ItemUseResultTop.transform.Find("text_2hold_num_new").GetComponent<UILabel>();
		ItemNumNewText.text = ItemNumAfter.ToString();
		
		// 使用前(消費前)スタミナ
		UILabel StaminaOldText = m_ItemUseResultTop.transform.Find("text_3stamina_old").GetComponent<UILabel>();
		// StaminaBefore was read before UseItem ran, so swapping those steps would show the same
		// value on both labels and make needStamina 0.
		StaminaOldText.text = StaminaBefore.ToString();
		// 使用後(消費後)スタミナ
		UILabel StaminaNewText = m_ItemUseResultTop.transform.Find("text_3stamina_new").GetComponent<UILabel>();
		StaminaNewText.text = StaminaAfter.ToString();

	}
	private void _ExitStateItemUseResultIn()
	{
	}
	private void _UpdateStateItemUseResultIn()
	{
		// No animation is waited for. The in state hands over to the result state on its first
		// update.
		_ChangeState(EResultState.eSTATE_ITEM_USE_RESULT);
	}
	// ------------------------------------------------------------
	// ステート:アイテム使用結果
	// ------------------------------------------------------------
	private void _InitStateItemUseResult()
	{
		// Dividing by needStamina and multiplying back means the bar's start does not depend on
		// the gain. It is about -STAMINA_BAR_WAIT, rounded up. For example, if the wait constant
		// were 30, staminaBar would start at -30 and need 30 updates to reach 0.
		m_ResultData.staminaBarWaitTime = STAMINA_BAR_WAIT / (float)m_ResultData.needStamina;//1目盛り毎の待ち時間
		m_ResultData.staminaBar = Mathf.CeilToInt( -(float)m_ResultData.needStamina * m_ResultData.staminaBarWaitTime );//バー初期化

	}
	private void _ExitStateItemUseResult()
	{
		
	}
	private void _UpdateStateItemUseResult()
	{
		//バーを0にすると消えるので、UIの再描画を待って、バー変化情報を空にする
		if (0 < m_ResultData.needStamina)
		{
			// Counts up by one per update while needStamina is positive.
			m_ResultData.staminaBar++;
			// Reaching 0 sets needStamina to 0, which turns off the increment above on later
			// frames.
			if (m_ResultData.staminaBar == 0)
			{
				//バーが空ならアニメ終了
				m_ResultData.needStamina = 0;
			};
		}

		// The button is looked up by name every frame. isTap stays set until ResetTap is called,
		// so each tap is handled once.
		CommonButton OkBtn = m_ItemUseResultTop.transform.Find("ok_btn").GetComponent<CommonButton>();
		if( OkBtn.isTap )
		{
			OkBtn.ResetTap();

			// SE再生
			SoundCommon.PlaySound( "sound_sys_decide", false );

			// The destination is stored before the change, because the out state's Update only
			// reads m_NextPageState.
			m_NextPageState = EResultState.eSTATE_ITEM_LIST_IN;
			_ChangeState(EResultState.eSTATE_ITEM_USE_RESULT_OUT);
			// Both bar fields are zeroed when leaving, so the count-up stops even if OK is tapped
			// before staminaBar reached 0.
			m_ResultData.staminaBar = 0;//初期化
			m_ResultData.needStamina = 0;//初期化
		}

		// ヘッダー情報更新
		_UpdateHeaderStatus();
	}
	// ------------------------------------------------------------
	// ステート:アイテム使用結果アウト
	// ------------------------------------------------------------
	private void _InitStateItemUseResultOut()
	{
		
	}
	private void _ExitStateItemUseResultOut()
	{
		// The dialog lives through the whole out state and is only destroyed as the state is left.
		Destroy(m_ItemUseResultTop);
		m_ItemUseResultTop = null;
	}
	private void _UpdateStateItemUseResultOut()
	{
		// There is no out animation here. The first update goes straight to the destination chosen
		// in the result state.
		_ChangeState(m_NextPageState);
	}
	// ------------------------------------------------------------
	// ステート:アイテム購入リスト取得中
	// ------------------------------------------------------------
	private void _InitStateShopListNetworkWait()
	{
		// Marks the shop request as called from the result screen before it is sent.
		AppNetworkManager.Instance().shopCallType = AppNetworkManager.EShopCallType.eSHOP_CALL_TYPE_RESULT;
		// リクエスト送信
		AppNetworkManager.Instance().RequestXmlShopList();

	}
	private void _ExitStateShopListNetworkWait()
	{
	}
	private void _UpdateStateShopListNetworkWait()
	{
		// The local shares the class's name. C# still resolves AppNetworkManager.ENetworkCallType
		// below to the nested type.
		AppNetworkManager AppNetworkManager = AppNetworkManager.Instance();
		// The OK branch needs a matching call type. The NG branch below takes any NG flag without
		// that check and routes it to the shop-list error state.
		if( AppNetworkManager.nextSequenceOK && AppNetworkManager.IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_SHOP_LIST ) )
		{
			// 次のシーケンス送り
			AppNetworkManager.ResetValue();
			_ChangeState(EResultState.eSTATE_SHOP_LIST_IN);
		}
		else if( AppNetworkManager.nextSequenceNG )
		{
			// リセットして空を受け取ったときの処理
			AppNetworkManager.ResetValue();
			_ChangeState(EResultState.eSTATE_SHOP_LIST_NETWORK_ERROR);
		}

	}
	// ------------------------------------------------------------
	// ステート:アイテム購入リスト取得エラー
	// ------------------------------------------------------------
	private void _InitStateShopListNetworkError()
	{
	}
	private void _ExitStateShopListNetworkError()
	{
	}
	private void _UpdateStateShopListNetworkError()
	{
		// A failed list fetch falls back to the item list's in state, and no shop list object has
		// been made yet.
		_ChangeState(EResultState.eSTATE_ITEM_LIST_IN);
	}

	// ------------------------------------------------------------
	// ステート:アイテム購入リストインアニメ
	// ------------------------------------------------------------
	private void _InitStateShopListIn()
	{
		//アイテムリストチェック
		if(m_ResultData.itemShopInfo == null)DebugCommon.Assert(false,"result shop no list!");
		
		// ノーマルパネル検索
		Transform NormalPanelTransform = GameObject.Find(NORMAL_PANEL_NAME).transform;
		// 購入リスト生成
		m_ShopListTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/result_item_shop", NormalPanelTransform );
		// インアニメ再生開始
		m_ShopListTop.animation.Play( TOP_IN_ANIM );
		
		//ナビゲーションテキスト設定
		if(0 < m_ResultData.navigaterItemTextID)
		{
			//ナビゲーションテキスト取得
			UILabel NaviText = m_ShopListTop.transform.Find("scroll_panel/cat_table/serif_text").GetComponent<UILabel>();
			// The navigator text is replaced only for a positive ID. Otherwise the prefab's own
			// text stays.
			NaviText.text = TextData.GetTextByID(m_ResultData.navigaterItemTextID);
		}

		// グリッドテーブル取得
		UIGrid ItemShopGrid = m_ShopListTop.transform.Find("scroll_panel/scroll_grid").GetComponent<UIGrid>();
		// グリッドコピーベーステーブル取得
		Transform BaseTable = ItemShopGrid.transform.Find("table_00");

		// アイテム設定
		for(int i=0 ; i<m_ResultData.itemShopInfo.Length ; i++)
		{
			// Row 0 reuses the prefab's table_00. Each later row is made from it and named
			// table_01, table_02 and so on, through the "D2" format. _UpdateStateShopList finds
			// rows by these same names, so both places must use the same pattern.
			Transform TableTransform = null;
			// テーブル取得
			if(i == 0)
			{
				TableTransform = BaseTable;
			}
			else
			{
				// テーブル作成
				TableTransform = GameLoader.Instance().LoadObject( BaseTable.gameObject, ItemShopGrid.transform, "table_" + i.ToString( "D2" ) ).transform;
			}
			// アイテム情報
			UILabel ItemName = TableTransform.Find("text_title").GetComponent<UILabel>();
			// Title and cost come from itemShopInfo at the same index as the row, so row i always
			// maps to itemShopInfo[i].
			ItemName.text = TextData.GetTextByID( m_ResultData.itemShopInfo[i].titleTextID );
			UILabel ItemNum = TableTransform.Find("text_stone_num").GetComponent<UILabel>();
			// The cost number is joined directly with the count suffix text, with no separator
			// added.
			ItemNum.text = m_ResultData.itemShopInfo[i].cost + TextData.GetTextByID (TEXT_ID_ITEM_COUNT);

			//コメント分離
			string text = TextData.GetTextByID( m_ResultData.itemShopInfo[i].commentTextID );
			// The comment text is split on "\n" into at most two labels.
			string[] sep = { "\n" };
			// With StringSplitOptions.None, a text with no newline yields one piece and empty
			// pieces are kept. For example, "A\n" gives "A" and "".
			string[] strs = text.Split( sep, System.StringSplitOptions.None );
			int loopNo = 0;
			foreach( string value in strs )
			{
				// The first piece goes to text_report1 and clears text_report2. Rows from 1 on are
				// made from table_00 after row 0's labels were written, so without this clear, a
				// one-line comment would show row 0's second line.
				if (loopNo == 0)
				{
					UILabel ItemInfo = TableTransform.Find("text_report1").GetComponent<UILabel>();
					ItemInfo.text = value;

					//1行目にからデータつめ
					UILabel ItemInfo2 = TableTransform.FindChild("text_report2").GetComponent<UILabel>();
					ItemInfo2.text = string.Empty;
				}
				else
				{
					// Every later piece overwrites text_report2, so only the last one stays
					// visible. For example, "A\nB\nC" shows "A" and "C".
					UILabel ItemInfo2 = TableTransform.FindChild("text_report2").GetComponent<UILabel>();
					ItemInfo2.text = value;
				}
				loopNo++;
			}
		}
	}
	private void _ExitStateShopListIn()
	{
	}
	/// <summary>
	/// The header is refreshed every frame while the in animation plays. The change to the list
	/// state waits for the clip to end.
	/// </summary>
	private void _UpdateStateShopListIn()
	{
		// ヘッダー情報更新
		_UpdateHeaderStatus();

		// インアニメ完了後遷移
		if(!m_ShopListTop.animation.isPlaying)
		{
			_ChangeState(EResultState.eSTATE_SHOP_LIST);
		}
	}
	// ------------------------------------------------------------
	// ステート:アイテム購入リスト
	// ------------------------------------------------------------
	private void _InitStateShopList()
	{
	}
	private void _ExitStateShopList()
	{
	}
	private void _UpdateStateShopList()
	{
		// ヘッダー情報更新
		_UpdateHeaderStatus();

		// 戻るボタン
		CommonButton BackButton = m_ShopListTop.transform.Find("back_btn").GetComponent<CommonButton>();
		// Either the on-screen button or Utility.PushBackButton triggers this. ResetTap runs in
		// both cases, which clears any tap that came in the same frame.
		if( BackButton.isTap || Utility.PushBackButton())
		{
			BackButton.ResetTap();

			// SE再生
			SoundCommon.PlaySound( "sound_sys_cancel", false );

			//一度もアイテム購入画面に行ったことないフラグをたてる
			m_ResultData.noItemFirst = true;

			// Goes back to the item list through the list's out animation. The return stops any
			// other button from being handled this frame.
			m_NextPageState = EResultState.eSTATE_ITEM_LIST_IN;
			_ChangeState(EResultState.eSTATE_SHOP_LIST_OUT);
			return;
		}

		CommonButton StoneButton = m_ShopListTop.transform.Find("stoneshop_btn").GetComponent<CommonButton>();
		if( StoneButton.isTap )
		{
			StoneButton.ResetTap();

			// SE再生
			SoundCommon.PlaySound( "sound_sys_decide", false );

			// The stone shop is reached through the same out state, with only m_NextPageState
			// differing.
			m_NextPageState = EResultState.eSTATE_STONE_SHOP_IN;
			_ChangeState(EResultState.eSTATE_SHOP_LIST_OUT);
			return;
		}

		// Rows are found by the names given in _InitStateShopListIn, so index i here is the same
		// row and itemShopInfo entry.
		Transform grid = m_ShopListTop.transform.Find("scroll_panel/scroll_grid");
		for(int i=0 ; i<m_ResultData.itemShopInfo.Length ; i++)
		{
			Transform table = grid.Find("table_" + i.ToString("D2"));

			// 購入ボタン
			CommonButton BuyButton = table.Find("buy_btn").GetComponent<CommonButton>();
			Transform titleTransform = table.Find("text_title");
			UILabel titleText = null;
			// The title label may be absent. m_productName is only updated when it exists.
			if(titleTransform) titleText = titleTransform.GetComponent<UILabel>();
			// Purchase dialogs open straight from this state without the out state. The list stays
			// alive underneath, and they return to SHOP_LIST, not SHOP_LIST_IN.
			if( BuyButton.isTap )
			{
				BuyButton.ResetTap();
				if (titleText) m_productName = titleText.text;

				// SE再生
				SoundCommon.PlaySound( "sound_sys_decide", false );

				m_ResultData.buySelectIndex = i;
				UIPopupList UsesNum = table.Find( "count_num" ).GetComponent<UIPopupList>();
				// int.Parse throws on any selection that isn't a plain integer, so the popup
				// list's entries must be numeric strings.
				m_ResultData.buyNum = int.Parse( UsesNum.selection );

				// 持ちすぎチェック
				PlayerData PlayerData = DataManager.Instance().playerData;
				// The server item number is mapped to the local item type so local counts and
				// limits can be checked before any request.
				ItemData.EItemType ItemType = ItemData.GetItemTypeByServerItemNo(m_ResultData.itemShopInfo[m_ResultData.buySelectIndex].itemID);
				// The hold-over check comes before the price check. It fails when max < held +
				// buyNum × setNum. For example, max 99, held 95, 2 sets of 3 gives 101, which is
				// over. The price check then needs dia ≥ cost × buyNum, for example cost 10 × 3
				// needs at least 30.
				if(PlayerData.itemData.GetItemMax(ItemType) < 
				   (PlayerData.itemData.GetItemNum(ItemType) + m_ResultData.buyNum*m_ResultData.itemShopInfo[m_ResultData.buySelectIndex].setNum))
				{
					// 持ちすぎ
					_ChangeState(EResultState.eSTATE_SHOP_BUY_HOLD_OVER_IN);
				}
				// 購入出来るかチェック
				else if(PlayerData.dia >= m_ResultData.itemShopInfo[i].cost * m_ResultData.buyNum)
				{
					// 購入出来る
					_ChangeState(EResultState.eSTATE_SHOP_BUY_CONFIRM_IN);
				}
				else
				{
					// 購入不能
					_ChangeState(EResultState.eSTATE_SHOP_BUY_IMPOSSIBLE_IN);
				}
				// Only the first tapped row in index order is handled per frame.
				return;
			}
		}	
	}
	// ------------------------------------------------------------
	// ステート:アイテム購入リストアウトアニメ
	// ------------------------------------------------------------
	private void _InitStateShopListOut()
	{
		// アウトアニメ再生開始
		m_ShopListTop.animation.Play( TOP_OUT_ANIM );
	}
	/// <summary>
	/// Clearing m_NextPageState here leaves it at NONE for whichever selection state sets it next.
	/// The out state's Update has already passed its value to _ChangeState.
	/// </summary>
	private void _ExitStateShopListOut()
	{
		Destroy(m_ShopListTop);
		m_ShopListTop = null;
		m_NextPageState = EResultState.eSTATE_NONE;
	}
	private void _UpdateStateShopListOut()
	{
		// ヘッダー情報更新
		_UpdateHeaderStatus();

		// インアニメ完了後遷移
		if(!m_ShopListTop.animation.isPlaying)
		{
			// If no selection state chose a target, the item list's in state is used by default.
			if(m_NextPageState == EResultState.eSTATE_NONE)
			{
				m_NextPageState = EResultState.eSTATE_ITEM_LIST_IN;
			}
			_ChangeState(m_NextPageState);
		}
	}

	// ------------------------------------------------------------
	// ステート:アイテム購入確認インアニメ
	// ------------------------------------------------------------
	private void _InitStateShopBuyConfirmIn()
	{
		// ポップアップ用パネル検索
		Transform PopupPanelTransform = GameObject.Find( POPUP_PANEL_NAME ).transform;
		// 購入確認ダイアログ生成
		m_ShopBuyConfirmTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/result_dialog_buy_item1", PopupPanelTransform );

		// 合計
		int TotalCost = m_ResultData.itemShopInfo[m_ResultData.buySelectIndex].cost * m_ResultData.buyNum;

		// 購入確認テキスト取得
		string ConfirmText = TextData.GetTextByID (TEXT_ID_BUY) + 
			TextData.GetTextByID (m_ResultData.itemShopInfo[m_ResultData.buySelectIndex].titleTextID) + 
				m_ResultData.buyNum + TextData.GetTextByID (TEXT_ID_ITEM_COUNT) + "\n" + 
				TextData.GetTextByID (TEXT_ID_COST1)+ "  " + TotalCost + TextData.GetTextByID (TEXT_ID_ITEM_COUNT) +
					TextData.GetTextByID (TEXT_ID_STONE_NAME) + TextData.GetTextByID (TEXT_ID_COST3) + "\n" + 
					TextData.GetTextByID (TEXT_ID_BUY_OK);

		// 購入確認
		UILabel ConfirmLabel = m_ShopBuyConfirmTop.transform.Find("text_contents").GetComponent<UILabel>();
		// The confirm text is built from text entries plus the quantity and total. The total is
		// cost × buyNum, for example 10 × 3 = 30. This matches the amount later sent in the buy
		// request and taken from dia.
		ConfirmLabel.text = ConfirmText;
	}
	private void _ExitStateShopBuyConfirmIn()
	{
	}
	private void _UpdateStateShopBuyConfirmIn()
	{
		_ChangeState( EResultState.eSTATE_SHOP_BUY_CONFIRM );
	}
	// ------------------------------------------------------------
	// ステート:アイテム購入確認
	// ------------------------------------------------------------
	private void _InitStateShopBuyConfirm()
	{
	}
	private void _ExitStateShopBuyConfirm()
	{
	}
	private void _UpdateStateShopBuyConfirm()
	{
		// Yesボタン
		CommonButton YesButton = m_ShopBuyConfirmTop.transform.Find("yes_btn").GetComponent<CommonButton>();
		// Yes goes through the confirm out state to the buy request. No returns to the still-open
		// shop list.
		if( YesButton.isTap )
		{
			YesButton.ResetTap();

			// SE再生
			SoundCommon.PlaySound( "sound_sys_decide", false );

			m_NextPageState = EResultState.eSTATE_SHOP_BUY_NETWORK_WAIT;
			_ChangeState(EResultState.eSTATE_SHOP_BUY_CONFIRM_OUT);
			return;
		}
		// Noボタン
		CommonButton NoButton = m_ShopBuyConfirmTop.transform.Find("no_btn").GetComponent<CommonButton>();
		if( NoButton.isTap )
		{
			NoButton.ResetTap();

			// SE再生
			SoundCommon.PlaySound( "sound_sys_cancel", false );

			m_NextPageState = EResultState.eSTATE_SHOP_LIST;
			_ChangeState(EResultState.eSTATE_SHOP_BUY_CONFIRM_OUT);
			return;
		}
	}
	// ------------------------------------------------------------
	// ステート:アイテム購入確認アウト
	// ------------------------------------------------------------
	private void _InitStateShopBuyConfirmOut()
	{
		
	}
	private void _ExitStateShopBuyConfirmOut()
	{
		// The dialog is destroyed when leaving its out state, after the update has already
		// switched state.
		Destroy(m_ShopBuyConfirmTop);
		m_ShopBuyConfirmTop = null;
	}
	private void _UpdateStateShopBuyConfirmOut()
	{
		_ChangeState(m_NextPageState);
	}

	// ------------------------------------------------------------
	// ステート:アイテム購入不能インアニメ
	// ------------------------------------------------------------
	private void _InitStateShopBuyImpossibleIn()
	{
		// ポップアップ用パネル検索
		Transform PopupPanelTransform = GameObject.Find( POPUP_PANEL_NAME ).transform;
		// 購入出来ないダイアログ生成
		m_ShopBuyImpossibleTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/result_dialog_need_stone", PopupPanelTransform );
	}
	private void _ExitStateShopBuyImpossibleIn()
	{
	}
	/// <summary>
	/// No text is set here, so the dialog shows only what its prefab contains.
	/// </summary>
	private void _UpdateStateShopBuyImpossibleIn()
	{
		_ChangeState( EResultState.eSTATE_SHOP_BUY_IMPOSSIBLE );
	}
	// ------------------------------------------------------------
	// ステート:アイテム購入不能
	// ------------------------------------------------------------
	private void _InitStateShopBuyImpossible()
	{
	}
	private void _ExitStateShopBuyImpossible()
	{
	}
	private void _UpdateStateShopBuyImpossible()
	{
		// Okボタン
		CommonButton YesButton = m_ShopBuyImpossibleTop.transform.Find("ok_btn").GetComponent<CommonButton>();
		if( YesButton.isTap )
		{
			YesButton.ResetTap();

			// SE再生
			SoundCommon.PlaySound( "sound_sys_decide", false );

			m_NextPageState = EResultState.eSTATE_SHOP_LIST;
			_ChangeState(EResultState.eSTATE_SHOP_BUY_IMPOSSIBLE_OUT);
			return;
		}
	}
	// ------------------------------------------------------------
	// ステート:アイテム購入不能アウトアニメ
	// ------------------------------------------------------------
	private void _InitStateShopBuyImpossibleOut()
	{
		
	}
	private void _ExitStateShopBuyImpossibleOut()
	{
		Destroy(m_ShopBuyImpossibleTop);
		m_ShopBuyImpossibleTop = null;
	}
	private void _UpdateStateShopBuyImpossibleOut()
	{
		// _ChangeState receives the value before it is cleared, so clearing it on the next line
		// does not change the target.
		_ChangeState(m_NextPageState);
		m_NextPageState = EResultState.eSTATE_NONE;
	}

	// ------------------------------------------------------------
	// ステート:アイテム購入持ちすぎインアニメ
	// ------------------------------------------------------------
	private void _InitStateShopBuyHoldOverIn()
	{
		// ポップアップ用パネル検索
		Transform PopupPanelTransform = GameObject.Find( POPUP_PANEL_NAME ).transform;
		// 持ちすぎダイアログ生成
		m_ShopBuyHoldOverTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/result_dialog_item_over", PopupPanelTransform );

		//アイテム種別取得
		ItemData.EItemType ItemType = ItemData.GetItemTypeByServerItemNo(m_ResultData.itemShopInfo[m_ResultData.buySelectIndex].itemID);

		// 持ち過ぎ
		UILabel ConfirmLabel = m_ShopBuyHoldOverTop.transform.FindChild("text_contents").GetComponent<UILabel>();
		// The message is the two text entries around the item type's maximum count, the same limit
		// used by the check in _UpdateStateShopList.
		ConfirmLabel.text = TextData.GetTextByID (TEXT_ID_MAX1) + 
			DataManager.Instance().playerData.itemData.GetItemMax(ItemType) +
			TextData.GetTextByID (TEXT_ID_MAX2);
	}
	private void _ExitStateShopBuyHoldOverIn()
	{
	}
	private void _UpdateStateShopBuyHoldOverIn()
	{
		_ChangeState( EResultState.eSTATE_SHOP_BUY_HOLD_OVER );
	}
	// ------------------------------------------------------------
	// ステート:アイテム購入持ちすぎ
	// ------------------------------------------------------------
	private void _InitStateShopBuyHoldOver()
	{
	}
	private void _ExitStateShopBuyHoldOver()
	{
	}
	private void _UpdateStateShopBuyHoldOver()
	{
		// Okボタン
		CommonButton YesButton = m_ShopBuyHoldOverTop.transform.Find("yes_btn").GetComponent<CommonButton>();
		if( YesButton.isTap )
		{
			YesButton.ResetTap();

			// SE再生
			SoundCommon.PlaySound( "sound_sys_decide", false );

			m_NextPageState = EResultState.eSTATE_SHOP_LIST;
			_ChangeState(EResultState.eSTATE_SHOP_BUY_HOLD_OVER_OUT);
			return;
		}
	}
	// ------------------------------------------------------------
	// ステート:アイテム購入持ちすぎアウトアニメ
	// ------------------------------------------------------------
	private void _InitStateShopBuyHoldOverOut()
	{
	}
	private void _ExitStateShopBuyHoldOverOut()
	{
		Destroy(m_ShopBuyHoldOverTop);
		m_ShopBuyHoldOverTop = null;
	}
	private void _UpdateStateShopBuyHoldOverOut()
	{
		// Returns to the shop list and resets m_NextPageState to NONE after the target has been
		// passed on.
		_ChangeState(m_NextPageState);
		m_NextPageState = EResultState.eSTATE_NONE;
	}

	// ------------------------------------------------------------
	// ステート:購入結果取得中
	// ------------------------------------------------------------
	private void _InitStateShopBuyNetworkWait()
	{
		// 商品ID取得
		int GoodsID = m_ResultData.itemShopInfo[m_ResultData.buySelectIndex].goodsID;
		// アイテムID取得
		int ItemID = m_ResultData.itemShopInfo[m_ResultData.buySelectIndex].itemID;
		// 購入価格取得
		int cost = m_ResultData.itemShopInfo[m_ResultData.buySelectIndex].cost * m_ResultData.buyNum;
		// 購入数量取得
		int num = m_ResultData.itemShopInfo[m_ResultData.buySelectIndex].setNum;

		// 購入メッセージ送信
		AppNetworkManager.Instance().RequestXmlShopBuyItem( GoodsID, ItemID, m_ResultData.buyNum, cost, 0, 0, num);

	}
	private void _ExitStateShopBuyNetworkWait()
	{
	}
	private void _UpdateStateShopBuyNetworkWait()
	{

		// The request sent in Init carries the goods ID, item ID, buyNum, total cost and setNum.
		// Local data changes only after a matching OK reply.
		if(AppNetworkManager.Instance().nextSequenceOK && AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_SHOP_BUY_ITEM ))
		{
			// 次のシーケンス送り
			AppNetworkManager.Instance().ResetValue();

			// アイテムタイプ取得
			ItemData.EItemType ItemType = ItemData.GetItemTypeByServerItemNo(m_ResultData.itemShopInfo[m_ResultData.buySelectIndex].itemID);
			// dia drops by cost × buyNum. For example, cost 10 bought 3 times takes 30.
			PlayerData PlayerData = DataManager.Instance().playerData;
			// アイテム購入
			PlayerData.dia			 -= m_ResultData.itemShopInfo[m_ResultData.buySelectIndex].cost * m_ResultData.buyNum;
			// Adds buyNum times setNum. The displayed count in the result dialog reads
			// this value.
			PlayerData.itemData.AddItemNum( ItemType, m_ResultData.buyNum * m_ResultData.itemShopInfo[m_ResultData.buySelectIndex].setNum);

			_ChangeState(EResultState.eSTATE_SHOP_BUY_RESULT_IN);
		}
		// NG applies no local changes and leads to the error state, which returns to the
		// still-open shop list.
		if(AppNetworkManager.Instance().nextSequenceNG && AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_SHOP_BUY_ITEM ))
		{
			// 次のシーケンス送り
			AppNetworkManager.Instance().ResetValue();
			_ChangeState(EResultState.eSTATE_SHOP_BUY_NETWORK_ERROR);
		}

	}
	// ------------------------------------------------------------
	// ステート:購入結果取得エラー
	// ------------------------------------------------------------
	private void _InitStateShopBuyNetworkError()
	{
	}
	private void _ExitStateShopBuyNetworkError()
	{
	}
	private void _UpdateStateShopBuyNetworkError()
	{
		// The shop list object was never destroyed on the way to the purchase, so returning to
		// SHOP_LIST reuses it without an in animation.
		_ChangeState(EResultState.eSTATE_SHOP_LIST);
	}

	// ------------------------------------------------------------
	// ステート:アイテム購入結果インアニメ
	// ------------------------------------------------------------
	private void _InitStateShopBuyResultIn()
	{
		// ポップアップ用パネル検索
		Transform PopupPanelTransform = GameObject.Find( POPUP_PANEL_NAME ).transform;
		// 購入結果ダイアログ生成
		m_ShopBuyResultTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/result_dialog_buy_item2", PopupPanelTransform );

		// 購入したアイテム名表示
		UILabel ItemNameText = m_ShopBuyResultTop.transform.Find("text_title").GetComponent<UILabel>();
		// The title line is the item's title text followed by the bought suffix text.
		ItemNameText.text = TextData.GetTextByID( m_ResultData.itemShopInfo[m_ResultData.buySelectIndex].titleTextID ) + 
								TextData.GetTextByID (TEXT_ID_BOUGHT);

		// アイテムタイプ取得
		ItemData.EItemType ItemType = ItemData.GetItemTypeByServerItemNo(m_ResultData.itemShopInfo[m_ResultData.buySelectIndex].itemID);
		// 購入結果テキスト取得
		string ResultText = TextData.GetTextByID (TEXT_ID_HAVE) + "\n" +
							DataManager.Instance().playerData.itemData.GetItemNum (ItemType);

		// 購入結果
		UILabel ResultLabel = m_ShopBuyResultTop.transform.Find("text_contents").GetComponent<UILabel>();
		// GetItemNum is read after _UpdateStateShopBuyNetworkWait added buyNum × setNum, so this
		// shows the count held after the purchase.
		ResultLabel.text = ResultText;
	}
	private void _ExitStateShopBuyResultIn()
	{
	}
	private void _UpdateStateShopBuyResultIn()
	{
		_ChangeState( EResultState.eSTATE_SHOP_BUY_RESULT );
	}
	// ------------------------------------------------------------
	// ステート:アイテム購入結果
	// ------------------------------------------------------------
	private void _InitStateShopBuyResult()
	{
	}
	private void _ExitStateShopBuyResult()
	{
	}
	private void _UpdateStateShopBuyResult()
	{
		// Okボタン
		CommonButton YesButton = m_ShopBuyResultTop.transform.Find("ok_btn").GetComponent<CommonButton>();
		if( YesButton.isTap )
		{
			YesButton.ResetTap();

			// SE再生
			SoundCommon.PlaySound( "sound_sys_decide", false );

			m_NextPageState = EResultState.eSTATE_SHOP_LIST;
			_ChangeState(EResultState.eSTATE_SHOP_BUY_RESULT_OUT);
			return;
		}
	}
	// ------------------------------------------------------------
	// ステート:アイテム購入結果アウト
	// ------------------------------------------------------------
	private void _InitStateShopBuyResultOut()
	{
	}
	private void _ExitStateShopBuyResultOut()
	{
		Destroy(m_ShopBuyResultTop);
		m_ShopBuyResultTop = null;
	}
	private void _UpdateStateShopBuyResultOut()
	{
		// Clearing m_NextPageState after the change leaves the shop list with no pending target.
		_ChangeState(m_NextPageState);
		m_NextPageState = EResultState.eSTATE_NONE;
	}

	// ============================================================
	// かけら購入時関連
	// ============================================================
	// ------------------------------------------------------------
	// ステート:かけらリストインアニメ
	// ------------------------------------------------------------
	private void _InitStateStoneShopIn()
	{
		
		// ノーマルパネル検索
		Transform NormalPanelTransform = GameObject.Find(NORMAL_PANEL_NAME).transform;
		// 購入リスト生成
		m_StoneShopTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/result_stone_shop", NormalPanelTransform );
		// インアニメ再生開始
		m_StoneShopTop.animation.Play( TOP_IN_ANIM );

		//ナビゲーションテキスト設定
		if(0 < m_ResultData.navigaterMStoneTextID)
		{
			//ナビゲーションテキスト取得
			UILabel NaviText = m_StoneShopTop.transform.Find("scroll_panel/cat_table/serif_text").GetComponent<UILabel>();
			// As in the item shop, the navigator text is replaced only for a positive ID.
			NaviText.text = TextData.GetTextByID(m_ResultData.navigaterMStoneTextID);
		}

		// グリッドテーブル取得
		UIGrid ItemShopGrid = m_StoneShopTop.transform.Find("scroll_panel/scroll_grid").GetComponent<UIGrid>();
		// グリッドコピーベーステーブル取得
		Transform BaseTable = ItemShopGrid.transform.Find("table_00");
		
		// かけら設定
		for(int i=0 ; i<m_ResultData.mStoneShopInfo.Length ; i++)
		{
			// Rows are made the same way as in the item shop, with table_00 reused for row 0 and
			// later rows named in "D2" form. _UpdateStateStoneShop finds them by those names.
			Transform TableTransform = null;
			// テーブル取得
			if(i == 0)
			{
				TableTransform = BaseTable;
			}
			else
			{
				// テーブル作成
				TableTransform = GameLoader.Instance().LoadObject( BaseTable.gameObject, ItemShopGrid.transform, "table_" + i.ToString( "D2" ) ).transform;
			}
			// かけら情報 スケール小テキストが決め打ちになっています
			if (2 <= i)
			{
				// Only rows from index 2 get scale text, read from consecutive IDs starting at
				// TEXT_ID_SCALE. For example, row 3 reads TEXT_ID_SCALE + 3. Rows 0 and 1 keep the
				// text already in their table.
				UILabel ScaleText = TableTransform.transform.Find("text_scale").GetComponent<UILabel>();
				ScaleText.text = TextData.GetTextByID (TEXT_ID_SCALE + i);	//TEXT_ID_SCALE　以下順番に決め打ちでスケール重視文言ができています
			}
			UILabel StoneName = TableTransform.Find("text_title").GetComponent<UILabel>();
			StoneName.text = TextData.GetTextByID( m_ResultData.mStoneShopInfo[i].titleTextID );
			UILabel StonePrice = TableTransform.Find("text_price").GetComponent<UILabel>();
			// The price label joins two text entries and the cost number, with no separator.
			StonePrice.text = TextData.GetTextByID (140006) + TextData.GetTextByID (TEXT_ID_COST2) + m_ResultData.mStoneShopInfo[i].cost;
		}
	}
	private void _ExitStateStoneShopIn()
	{
	}
	private void _UpdateStateStoneShopIn()
	{
		// ヘッダー情報更新
		_UpdateHeaderStatus();
		
		// インアニメ完了後遷移
		if(!m_StoneShopTop.animation.isPlaying)
		{
			// The header refreshes while the in animation plays, and the list state starts once
			// the clip ends.
			_ChangeState(EResultState.eSTATE_STONE_SHOP);
		}
	}
	// ------------------------------------------------------------
	// ステート:かけらリスト
	// ------------------------------------------------------------
	private void _InitStateStoneShop()
	{
		//マスクがかかっていた時のために上げる
		CameraMask.Instance().CameraMaskAllOn();
	}
	private void _ExitStateStoneShop()
	{
	}
	private void _UpdateStateStoneShop()
	{
		// ヘッダー情報更新
		_UpdateHeaderStatus();
		
		// 戻るボタン
		CommonButton BackButton = m_StoneShopTop.transform.Find("back_btn").GetComponent<CommonButton>();
		// The hardware back key and the back button both lead back to the item shop's in state
		// through the stone shop's out animation.
		if( BackButton.isTap || Utility.PushBackButton())
		{
			BackButton.ResetTap();

			// SE再生
			SoundCommon.PlaySound( "sound_sys_cancel", false );

			m_NextPageState = EResultState.eSTATE_SHOP_LIST_IN;
			_ChangeState(EResultState.eSTATE_STONE_SHOP_OUT);
			return;
		}
		
		// Despite the local's name, this is itemshop_btn. It leads to the same SHOP_LIST_IN target
		// as back, and only the sound differs.
		CommonButton StoneButton = m_StoneShopTop.transform.Find("itemshop_btn").GetComponent<CommonButton>();
		if( StoneButton.isTap )
		{
			StoneButton.ResetTap();

			// SE再生
			SoundCommon.PlaySound( "sound_sys_decide", false );

			m_NextPageState = EResultState.eSTATE_SHOP_LIST_IN;
			_ChangeState(EResultState.eSTATE_STONE_SHOP_OUT);
			return;
		}

		// Rows are found by the "D2" names given in _InitStateStoneShopIn.
		Transform grid = m_StoneShopTop.transform.Find("scroll_panel/scroll_grid");
		for (int i=0 ; i<m_ResultData.mStoneShopInfo.Length ; i++)
		{
			Transform table = grid.Find ("table_" + i.ToString ("D2"));
			
			// 購入ボタン
			CommonButton BuyButton = table.Find ("buy_btn").GetComponent<CommonButton> ();
			Transform titleTransform = table.Find ("text_title");

			UILabel titleText = null;
			if (titleTransform)
				titleText = titleTransform.GetComponent<UILabel> ();
			if (BuyButton.isTap)
			{
				BuyButton.ResetTap ();
				// SE再生
				SoundCommon.PlaySound ("sound_sys_decide", false);


				// A stored receipt takes priority over the tapped row. Any buy tap is spent on
				// that receipt, and the method returns even if no receipt object comes back.
				if (StoneReceiptManager.Instance().IsStockStoneReceipt())
				{
					//未処理の領収書を先に処理する
					StoneReceipt stoneReceipt = StoneReceiptManager.Instance().GetStockStoneReceipt(null);
					if (stoneReceipt != null )
					{
						// The receipt's stone type indexes PRODUCT_STONE_NUM to get the pack size.
						// The shop entry with a matching setNum becomes the selection.
						int productNum = CommonDefine.PRODUCT_STONE_NUM[(int)stoneReceipt.stoneType];

						// The loop does not break, so when several entries share a setNum the last
						// one wins. If none match, buySelectIndex keeps its earlier value.
						for(int j=0 ; j<m_ResultData.mStoneShopInfo.Length ; j++)
						{
							if (m_ResultData.mStoneShopInfo[j].setNum == productNum)
								m_ResultData.buySelectIndex = j;
						}

						// The receipt's base64 string is stored on AppNetworkManager before the
						// confirm state, which will read it from there.
						AppNetworkManager.Instance().appleProductReceipt = stoneReceipt.base64Receipt ;

						_ChangeState(EResultState.eSTATE_STONE_APPLE_RECEIPT_CONFIRM);
					}
					return;
				}

				if (titleText)
					m_productName = titleText.text;

				// The index is set before the cap check, so the hold-over path and the buy request
				// both see the tapped row.
				m_ResultData.buySelectIndex = i;
				// 持ちすぎチェック
				PlayerData PlayerData = DataManager.Instance ().playerData;
				// The cap check adds a single pack to dia, for example 9990 held + 20 in the pack
				// = 10010, which is over. The same 9999 appears as the shown limit in
				// _InitStateStoneHoldOverIn.
				if (9999 < (m_ResultData.mStoneShopInfo[i].setNum + PlayerData.dia))
				{
					// 持ちすぎ
					_ChangeState (EResultState.eSTATE_STONE_HOLD_OVER_IN);
					return;
				}

				// 購入できるかメッセージを送って聞く
				_ChangeState (EResultState.eSTATE_STONE_BUY_NETWORK_WAIT);
				return;
			}
		}	
	}
	// ------------------------------------------------------------
	// ステート:かけらリストアウトアニメ
	// ------------------------------------------------------------
	private void _InitStateStoneShopOut()
	{
		// アウトアニメ再生開始
		m_StoneShopTop.animation.Play( TOP_OUT_ANIM );
	}
	private void _ExitStateStoneShopOut()
	{
		Destroy(m_StoneShopTop);
		m_StoneShopTop = null;
		// As with the item list, m_NextPageState is reset on leaving. The out state's Update has
		// already used its value.
		m_NextPageState = EResultState.eSTATE_NONE;
	}
	private void _UpdateStateStoneShopOut()
	{
		// ヘッダー情報更新
		_UpdateHeaderStatus();
		
		// インアニメ完了後遷移
		if(!m_StoneShopTop.animation.isPlaying)
		{
			// If no target was chosen, this falls back to the item shop's in state.
			if(m_NextPageState == EResultState.eSTATE_NONE)
			{
				m_NextPageState = EResultState.eSTATE_SHOP_LIST_IN;
			}
			_ChangeState(m_NextPageState);
		}
	}

	// ------------------------------------------------------------
	// ステート:かけら購入持ちすぎインアニメ
	// ------------------------------------------------------------
	private void _InitStateStoneHoldOverIn()
	{
		// ポップアップ用パネル検索
		Transform PopupPanelTransform = GameObject.Find( POPUP_PANEL_NAME ).transform;
		// 持ちすぎダイアログ生成
		m_ShopBuyHoldOverTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/result_dialog_item_over", PopupPanelTransform );
				
		// かけら上限取得
		int stoneMax = 9999;
		
		// 持ち過ぎ
		UILabel ConfirmLabel = m_ShopBuyHoldOverTop.transform.Find("text_contents").GetComponent<UILabel>();
		// The stone limit here is a literal that must match the 9999 in the check in
		// _UpdateStateStoneShop. This popup reuses the item hold-over prefab and the
		// m_ShopBuyHoldOverTop field.
		ConfirmLabel.text = TextData.GetTextByID (TEXT_ID_MAX1) + 
			stoneMax +
				TextData.GetTextByID (TEXT_ID_MAX2);
	}
	private void _ExitStateStoneHoldOverIn()
	{
	}
	private void _UpdateStateStoneHoldOverIn()
	{
		// Advances to the stone hold-over state on the first update, with no animation wait.
		_ChangeState( EResultState.eSTATE_STONE_HOLD_OVER );
	}
	// ------------------------------------------------------------
	// ステート:かけら購入持ちすぎ
	// ------------------------------------------------------------
	private void _InitStateStoneHoldOver()
	{
	}
	private void _ExitStateStoneHoldOver()
	{
	}
}
