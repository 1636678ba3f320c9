/*
 * Fills a legend panel page from a LegendPanelData. InitLegendPanel creates the nine condition
 * rows under scroll_grid once. SetLegendPanel then sets the banner button, the large reward card
 * and its stats, each condition row with its panel model, and the previous/next buttons, and
 * resets the scroll. For the gacha panel type it also shows the gacha points read from
 * LegendPanelManager. Every child is found by a fixed path, so renaming a node in the page prefab
 * breaks the matching lookup.
 */
using UnityEngine;

// パネル画面の表示制御
public class LegendPanelView {
	
	// ガチャポイントの文言ID
	private const int ALERT_TEXT = 189003;		// #のアルファベットをタップすると交換できます。

	// コンストラクタ
	public LegendPanelView() {
		
	}

	// パネル画面の初期化
	public static void InitLegendPanel( GameObject pageObject ) {
		
		int panelNum = 9;

		// 並び替えスクロールパネル
		Transform gridTrans = pageObject.transform.FindChild( "page_top/scroll_panel/scroll_grid" );
		// Only condition_00 exists before the first call, so more than one child means the rows
		// were already created and a second call adds nothing.
		if ( gridTrans.childCount > 1 ) { return; }		// 生成済みなら即関数を抜ける

		// 条件テーブルを生成
		GameObject conditionObject = pageObject.transform.FindChild( "page_top/scroll_panel/scroll_grid/condition_00" ).gameObject;
		for ( int i = 1; i < panelNum; i++ ) {
			string objectName = "condition_" + i.ToString( "D2" );
			// Each call passes condition_00 as the source, the grid as parent and the new name
			// condition_01 to condition_08. SetLegendPanel looks these names up later.
			GameLoader.Instance().LoadObject( conditionObject, conditionObject.transform.parent, objectName );
		}

	}
	
	// パネル画面の表示更新
	public static void SetLegendPanel( GameObject pageObject, LegendPanelData data ) {
		
		// これで見えるボタンのステータス更新
		Transform btnTrans;
		// The quest type and the default case both set the banner. The gacha type only finds its
		// button; its points are set at the end of this method.
		switch ( LegendPanelManager.Instance().panelType ) {
		case LegendPanelManager.EPanelType.eTYPE_QUEST:
			btnTrans = pageObject.transform.FindChild( "page_top/scroll_panel/legend_btn" );		// ボタン部分
			SetPanelButton( btnTrans, data.panelButtonData );
			break;
		case LegendPanelManager.EPanelType.eTYPE_GACHA:
			btnTrans = pageObject.transform.FindChild( "page_top/scroll_panel/gacha_panel_table/legend_btn" );		// ボタン部分
			break;
		default:
			btnTrans = pageObject.transform.FindChild( "page_top/scroll_panel/legend_btn" );		// ボタン部分
			SetPanelButton( btnTrans, data.panelButtonData );
			break;
		}

		// 大きいカードの生成(StartAreaのみ
		Transform largeCardTrans = pageObject.transform.FindChild( "page_top/scroll_panel/card_data" );		// 大きいカード部分
		data.rewardCardData.SetLargeCardImage( largeCardTrans.gameObject );
		
		// ステータスの閉じる系
		Transform statusTrans = pageObject.transform.FindChild( "page_top/scroll_panel/card_status" );		// 閉じる系
		_SetCardStatus( statusTrans, data.rewardCardData );
		
		// 条件テーブルの生成/表示制御
		int tableNum = 9;
		GameObject[] tableObject = new GameObject[tableNum];
		for ( int i = 0; i < tableNum; i++ ) {
			string objectName = "condition_" + i.ToString( "D2" );
			// This lookup needs InitLegendPanel to have run first; otherwise FindChild returns
			// null and reading gameObject throws. data.conditionData must have at least tableNum
			// (9) entries.
			tableObject[i] = pageObject.transform.FindChild( "page_top/scroll_panel/scroll_grid/" + objectName ).gameObject;
		}
		
		// 条件モデルの動的生成
		Transform panelTopTrans = pageObject.transform.FindChild( "page_top/scroll_panel/panel_top" );		// モデル配置部分
		for ( int i = 0; i < tableNum; i++ ) {
			
			// クリア済み(獲得済み)のモデルは非表示
			if ( data.conditionData[i].clearType == PanelConditionData.EClearType.eTYPE_CLEARED ) {
				// Model panel_i is hidden only when condition i is fully cleared; the claimable
				// eTYPE_CLEAR state stays visible.
				MenuUtility.SetActive( "panel_" + i + "/panel", false, panelTopTrans.gameObject );
			}
			else {
				MenuUtility.SetActive( "panel_" + i + "/panel", true, panelTopTrans.gameObject );
			}
			
			// 条件テーブル
			SetConditionTable( tableObject[i], data.conditionData[i] );
		}
		
		// 前後ボタン
		bool isPrevSheet = data.IsExistPrevSheet();
		// The arrows are shown or hidden from the data, so the first or last sheet shows no arrow
		// on that side.
		MenuUtility.SetActive( "page_top/scroll_panel/left_btn", isPrevSheet, pageObject );
		bool isNextSheet = data.IsExistNextSheet();
		MenuUtility.SetActive( "page_top/scroll_panel/right_btn", isNextSheet, pageObject );
		
		// ScrollPanel Reset
		pageObject.transform.FindChild( "page_top/scroll_panel" ).GetComponent<ScrollPanelCollider>().Reset();
		
		// ガチャの場合は表示更新処理も追加
		if ( LegendPanelManager.Instance().panelType == LegendPanelManager.EPanelType.eTYPE_GACHA ) {
			// The gacha points are set from LegendPanelManager's own legendPanelData, not from the
			// data argument.
			_SetGetPoint( pageObject );
		}

	}
	
	// パネルのボタン部分のみを設定
	public static void SetPanelButton( Transform btnTrans, PanelButtonData data ) {
		
		// バナー画像部分
		UISprite buttonSprite = btnTrans.FindChild( "banner_image" ).GetComponent<UISprite>();
		
		// シートID + No
		string resultStr = "panel" + data.sheetID.ToString( "D3" );
		
		// ボタン画像
		buttonSprite.spriteName = resultStr;
		
		// 隅のアイコン部分
		string spriteName = data.GetSpriteName();

		// A null sprite name, as for eTYPE_NONE, hides the corner icon instead of leaving an old
		// one showing.
		if ( spriteName != null ) {
			UISprite statusSprite = btnTrans.FindChild( "status_icon" ).GetComponent<UISprite>();
			
			// 隅のアイコンを変更
			statusSprite.spriteName = spriteName;
			// ステータスアイコンを表示ONにする
			MenuUtility.SetActive( "status_icon",true,btnTrans.gameObject );
		} else {
			// ステータスアイコンを表示OFFにする
			MenuUtility.SetActive( "status_icon",false,btnTrans.gameObject );
		}
	}

	// ガチャパネルのボタン部分のみを設定
	public static void SetGachaPanelButton( Transform btnTrans, PanelButtonData data ) {
		
	}

	// ガチャポイント部分の表示設定
	public static void _SetGetPoint( GameObject pageObject ) {
		Transform point1Trans = pageObject.transform.FindChild( "page_top/scroll_panel/gacha_panel_table/legend_table/rearity_pt_num_1" );
		Transform point2Trans = pageObject.transform.FindChild( "page_top/scroll_panel/gacha_panel_table/legend_table/rearity_pt_num_2" );
		Transform point3Trans = pageObject.transform.FindChild( "page_top/scroll_panel/gacha_panel_table/legend_table/rearity_pt_num_3" );

		// gachaPoint must have at least three entries; each one picks a digit sprite, so 4 becomes
		// "num4".
		LegendPanelData panelData = LegendPanelManager.Instance().legendPanelData;
		
		// 数字
		point1Trans.GetComponent<UISprite>().spriteName = "num" + panelData.gachaPoint[0];
		point2Trans.GetComponent<UISprite>().spriteName = "num" + panelData.gachaPoint[1];
		point3Trans.GetComponent<UISprite>().spriteName = "num" + panelData.gachaPoint[2];
	}

	// 大きいカードの下の名前ステータス系を設定
	private static void _SetCardStatus( Transform statusTrans, CardData cardData ) {
		
		// A missing status node or an empty card leaves the labels unchanged.
		if ( statusTrans == null ) { return; }
		if ( cardData.IsEmpty() == true ) { return; }
		
		MenuUtility.SetText( "name", cardData.databaseCard.cardName, statusTrans.gameObject );						// 名前
		MenuUtility.SetText( "rarity", cardData.GetRarityString(), statusTrans.gameObject );						// ★の数
		MenuUtility.SetText( "atk", cardData.databaseCard.attackMax.ToString(), statusTrans.gameObject );			// 攻撃
		MenuUtility.SetText( "hp", cardData.databaseCard.hpMax.ToString(), statusTrans.gameObject );				// HP
		MenuUtility.SetText( "active_skill", cardData.GetActiveSkill().skillName, statusTrans.gameObject );			// アクティブ
		MenuUtility.SetText( "passive_skill", cardData.GetPassiveSkill().skillName, statusTrans.gameObject );		// パッシブ
	}

	// 条件テーブルを生成
	public static void SetConditionTable( GameObject tableObject, PanelConditionData data, bool isVisibleStatus = true ) {
		
		// 報酬カードになる場合はカードのイラストを生成
		if ( data.rewardType == CommonDefine.ERewardType.eTYPE_CARD ) {
			
			MenuUtility.SetActive( "item_icon", false, tableObject );
			MenuUtility.SetActive( "card_image", true, tableObject );
			
			CardData cardData = new CardData();
			// A new CardData is built from the reward ID and count just to draw the small card
			// image; the false argument hides its count display.
			cardData.SetCardData( data.rewardID, 0, data.rewardNum );
			cardData.SetSmallCardImage( tableObject ,false);		// 枚数表示は無し
		}
		// じゃない場合はアイテムアイコン
		else {
			
			MenuUtility.SetActive( "card_image", false, tableObject );
			MenuUtility.SetActive( "item_icon", true, tableObject );
			
			UISprite spriteData = tableObject.transform.FindChild( "item_icon" ).GetComponent<UISprite>();
			// スタミナアイコン
			if ( data.rewardID != 100001 ) {
				// Other reward IDs are server IDs and are converted to a local item index before
				// the database lookup.
				int itemID = ItemData.GetItemIdByServerId( data.rewardID );
				spriteData.spriteName = DataManager.Instance().playerData.itemData.databaseItem[itemID].itemSpriteName;
			}
			else {
				// Reward ID 100001 skips the server-ID conversion and uses database item 25
				// directly.
				spriteData.spriteName = DataManager.Instance().playerData.itemData.databaseItem[25].itemSpriteName;
			}
		}
		
		// 条件
		MenuUtility.SetText( "title", data.title, tableObject );
		
		// 報酬
		MenuUtility.SetText( "reward", data.rewardText, tableObject );
		
		// クリアのアイコンが無い場合はロックをかける
		if ( data.clearType == PanelConditionData.EClearType.eTYPE_CLEAR ||
			data.clearType == PanelConditionData.EClearType.eTYPE_CLEARED ) {
			
			// The lock is removed for both the claimable and the cleared states. isVisibleStatus
			// only controls whether the clear sign is shown over it.
			MenuUtility.SetActive( "lock_image", false, tableObject );
			if ( isVisibleStatus == true ) {
				MenuUtility.SetActive( "status_sign_a", true, tableObject );
				// クリア部分
				UISprite spriteData = tableObject.transform.FindChild( "status_sign_a/status_sign" ).GetComponent<UISprite>();
				spriteData.spriteName = data.GetSpriteName();
			}
			else {
				MenuUtility.SetActive( "status_sign_a", false, tableObject );
			}
		}
		else {
			MenuUtility.SetActive( "lock_image", true, tableObject );
			MenuUtility.SetActive( "status_sign_a", false, tableObject );
		}
		
		// 注釈
		MenuUtility.SetText( "alert", TextData.GetTextByID(ALERT_TEXT), tableObject );
		
		// スタンプ(数字)
		Transform numTrans = tableObject.transform.FindChild( "panel_num" );
		if ( numTrans != null ) {
			UISprite numSprite = numTrans.GetComponent<UISprite>();
			// panelIndex is zero-based while the stamp is one-based, so index 0 shows "num1".
			numSprite.spriteName = "num" + ( data.panelIndex + 1 );
		}
		
	}

}
