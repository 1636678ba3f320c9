/*
 * Fills the result screen's scroll grid with the normal cards gained in a run. It may fill an
 * event-ticket row, turns one template row into one row per card, and writes coin and star totals
 * into the closing row. Cards from the green box come first, then cards from the red box, and each
 * row's acquisition label follows that split. The rows table_00, table_01 and table_end must
 * already exist under scroll_panel/scroll_grid of the given page.
 */
using UnityEngine;

/// <summary>
/// リザルト通常カード獲得表示
/// </summary>
public class ResultCardListView
{
	/// <summary>
	/// Text IDs for the acquisition label. ShowCardList picks one per row, depending on which of
	/// the two card ID arrays the card came from.
	/// </summary>
	const int GET_FROM_GREEN_BOX	= 144017;	//緑箱から入手
	const int GET_FROM_RED_BOX		= 144016;	//赤箱から入手

	public static void ShowCardList( GameObject pageObject, ResultData resultData )
	{
		PlayerData playerData	= DataManager.Instance().playerData;

		//表示するカードの数（枚数分のオブジェクトが作られます）
		int totalCount	= 0;
		// A null ID array counts as zero cards, so either box may be absent without breaking the
		// loop bounds below.
		int greenCount	= 0;
		int redCount	= 0;
		if( resultData.greenCardIDs != null ) {
			greenCount	= resultData.greenCardIDs.Length;
			totalCount	+= greenCount;
		}
		if( resultData.redCardIDs != null ) {
			redCount	= resultData.redCardIDs.Length;
			totalCount	+= redCount;
		}

		//表示する場所
		UIGrid scrollGrid	= pageObject.transform.Find("scroll_panel/scroll_grid").GetComponent<UIGrid>();
		
		//調整用オブジェクト
		Transform tableEventTicketObject	= scrollGrid.transform.Find("table_00");

		//テーブルの基準（複製元）
		Transform tableObject01	= scrollGrid.transform.Find("table_01");
		
		//テーブルの終端を表すオブジェクト
		Transform tableEndObject	= scrollGrid.transform.Find("table_end");


		//イベントチケット取得情報
		ResultManager.EEventTicketType eventTicketType = resultData.GetEventTicketType();
		// With no event ticket the ticket row is hidden. The collider moves to -30 only when there
		// are also no cards; otherwise it stays where it is.
		if(eventTicketType == ResultManager.EEventTicketType.eEVENT_TICKET_NONE){
			tableEventTicketObject.gameObject.SetActive(false);
			if(totalCount == 0 ){
				scrollGrid.transform.parent.GetComponent<ScrollPanelCollider>().SetColliderPos(new Vector3(0,-30,0));
			}
		}
		else
		{
			//コライダーを少し下にずらす
			scrollGrid.transform.parent.GetComponent<ScrollPanelCollider>().SetColliderPos(new Vector3(0,-90,0));		
			
			//ガチャアイコン取得
			int areaId = DataManager.Instance().questManager.questData.databaseStage.areaId;
			// The event ID picks the icon and is zero-padded to three digits, so event 7 gives
			// "UI/texture/icon/icon_s_007".
			int eventId = QuestData.GetEventIdByAreaId(areaId);
			
			string textureName		= "UI/texture/icon/icon_s_" + eventId.ToString("D3");
			Texture texture			= LoadAssetBundle.Load(textureName) as Texture;
			//シェーダを当てたマテリアルを作成し、そのマテリアルにテクスチャを張る
			Shader shader			= Shader.Find("Unlit/Transparent Colored");
			// A new material is built on each call around the loaded texture and assigned to the
			// row's UITexture.
			Material material		= new Material(shader);
			material.mainTexture				= texture;
			tableEventTicketObject.Find("icon_00/icon_image").GetComponent<UITexture>().material		= material;
			
			//チケット所持枚数
			int ticketCount			= 0;
			// Maps the ticket enum to the matching item type to read the owned count; an unlisted
			// value leaves the count at 0.
			switch( eventTicketType ){
			case ResultManager.EEventTicketType.eEVENT_TICKET1:
				ticketCount			= playerData.itemData.GetItemNum(ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_1);
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET2:
				ticketCount			= playerData.itemData.GetItemNum(ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_2);
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET3:
				ticketCount			= playerData.itemData.GetItemNum(ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_3);
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET4:
				ticketCount			= playerData.itemData.GetItemNum(ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_4);
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET5:
				ticketCount			= playerData.itemData.GetItemNum(ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_5);
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET6:
				ticketCount			= playerData.itemData.GetItemNum(ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_6);
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET7:
				ticketCount			= playerData.itemData.GetItemNum(ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_7);
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET8:
				ticketCount			= playerData.itemData.GetItemNum(ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_8);
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET9:
				ticketCount			= playerData.itemData.GetItemNum(ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_9);
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET10:
				ticketCount			= playerData.itemData.GetItemNum(ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_10);
				break;
			default:
				break;
			}
			
			// Only the first bonus entry's quantity is taken off the owned count, before the count
			// is shown and compared with the gacha cost.
			if(resultData.bonusItemData != null){
				ticketCount -= resultData.bonusItemData[0].num;
			}
			//獲得したチケットの枚数取得
			int getTicketNum			= resultData.GetEventTicketNum(resultData.greenItems, eventTicketType) + resultData.GetEventTicketNum(resultData.redItems, eventTicketType);
			//ガチャチケット名取得
			string ticketName			= null;
			
			// Same enum-to-item mapping as above, here for the display name; an unlisted value
			// leaves the name null.
			switch( eventTicketType ){
			case ResultManager.EEventTicketType.eEVENT_TICKET1:
				ticketName				= playerData.itemData.databaseItem[(int)(ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_1)].name;
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET2:
				ticketName				= playerData.itemData.databaseItem[(int)(ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_2)].name;
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET3:
				ticketName				= playerData.itemData.databaseItem[(int)(ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_3)].name;
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET4:
				ticketName				= playerData.itemData.databaseItem[(int)(ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_4)].name;
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET5:
				ticketName				= playerData.itemData.databaseItem[(int)(ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_5)].name;
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET6:
				ticketName				= playerData.itemData.databaseItem[(int)(ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_6)].name;
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET7:
				ticketName				= playerData.itemData.databaseItem[(int)(ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_7)].name;
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET8:
				ticketName				= playerData.itemData.databaseItem[(int)(ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_8)].name;
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET9:
				ticketName				= playerData.itemData.databaseItem[(int)(ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_9)].name;
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET10:
				ticketName				= playerData.itemData.databaseItem[(int)(ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_10)].name;
				break;
			default:
				break;
			}

			//チケット名と獲得枚数
			MenuUtility.SetText("text_top",ticketName, tableEventTicketObject.gameObject);
			// The gained count is followed by text 150014 in the same label.
			MenuUtility.SetText("text_tocket_count", getTicketNum.ToString() + TextData.GetTextByID(150014), tableEventTicketObject.gameObject);
			//ガチャチケット所持枚数
			string gachaTicketCount	= ticketCount.ToString();
			gachaTicketCount = Utility.ConvertTagToString (gachaTicketCount, ticketCount.ToString(), ETagType.eTAG_STRING);
			MenuUtility.SetText("text_bottom1", gachaTicketCount, tableEventTicketObject.gameObject);
			string gachaType;
			// Chooses between two messages. With enough tickets it shows how many pulls they cover
			// by integer division, so 25 tickets at cost 10 gives 2, and a cost of 0 shows 0
			// instead of dividing. Otherwise it shows the shortfall, so 4 tickets at cost 10 gives
			// 6. The number replaces the tag in text 120021 or 120020.
			if(ticketCount >= resultData.eventGachaCost){
				
				//ガチャを回せる回数
				int GachaNum		= resultData.eventGachaCost !=0 ? (int)(ticketCount / resultData.eventGachaCost) : 0;
				gachaType			= TextData.GetTextByID(120021);
				gachaType 			= Utility.ConvertTagToString (gachaType, GachaNum.ToString(), ETagType.eTAG_STRING);
			}else{
				//ガチャを回すのに足りない枚数
				gachaType			= TextData.GetTextByID(120020);
				int GachaNum		= (int)(resultData.eventGachaCost - ticketCount);
				gachaType 			= Utility.ConvertTagToString (gachaType, GachaNum.ToString(), ETagType.eTAG_STRING);
			}
			MenuUtility.SetText("text_bottom2", gachaType, tableEventTicketObject.gameObject);
			
			//はずすボタンけす
			tableEventTicketObject.Find("open_btn").gameObject.SetActive( false ); 
			
		}



		//通常カード獲得枚数0だったら（テーブルオブジェクトを残しておく）
		if( totalCount == 0 ){
			// With no cards the template row is destroyed, not left empty.
			Object.Destroy(tableObject01.gameObject);
		}else{

			//カード枚数分のオブジェクトを増やす
			for( int i = 0; i < totalCount; i++ ){

				//初回は基準のまま
				Transform tableObject	= null;
				
				//２枚目からはオブジェクトをクローンして増やす
				if( i == 0 ){
					tableObject	= tableObject01;
					
				}else{
					// Each row after the first is cloned from the template under the grid and
					// named by its 1-based position, so i = 1 gives "table_02". Row 0 reuses the
					// template itself.
					string tableName	= "table_" + (i + 1).ToString("D2");
					tableObject	= GameLoader.Instance().LoadObject( tableObject01.gameObject, scrollGrid.transform, tableName).transform;
				}

				DatabaseCard dbCard;
				string getText;
				// Index i runs over the green IDs first, then over the red ones offset by
				// greenCount. With 2 green and 3 red cards, i = 2 to 4 read red indexes 0 to 2.
				if( i < greenCount ){
					dbCard	= CardData.GetDatabaseCardStatic(resultData.greenCardIDs[i]);
					getText = TextData.GetTextByID(GET_FROM_GREEN_BOX);
				}else{
					dbCard	= CardData.GetDatabaseCardStatic(resultData.redCardIDs[i - greenCount]);
					getText = TextData.GetTextByID(GET_FROM_RED_BOX);
				}

				// An ID with no database card leaves its row, whether cloned or the template, with
				// the template's contents.
				if( dbCard == null ){
					continue;
				}


				
				_SetCardData(tableObject.gameObject, dbCard, getText);
			}
		}
		// Runs after the rows are created so the grid lays out the final set.
		scrollGrid.Reposition();



		//ステータス
		int getCoin			= resultData.GetSum(resultData.greenCoins) + resultData.GetSum(resultData.redCoins);
		// Coin and star totals add the green and red arrays through ResultData.GetSum.
		MenuUtility.SetText( "text_coin_num", getCoin.ToString(), tableEndObject.gameObject );
		
		int getStar			= resultData.GetSum(resultData.greenStars) + resultData.GetSum(resultData.redStars);
		MenuUtility.SetText( "text_star_num", getStar.ToString(), tableEndObject.gameObject );
	}


	//カード情報表示
	public static void _SetCardData( GameObject tableObject, DatabaseCard dbCard, string getText)
	{
		//カード画像
		GameObject cardObject	= tableObject.transform.Find("card_00").gameObject;
		// Fills one row's children: small card image, name, acquisition label, attribute, type,
		// and minimum HP and attack.
		CardData.SetSmallCardImageStatic( cardObject, dbCard, 1, false );
		//カード名
		MenuUtility.SetText( "text_name", dbCard.cardName, tableObject );
		//獲得方法
		MenuUtility.SetText( "text_rarelity", getText, tableObject );
		//属性
		string attribute	= TextData.GetTextByID(130085 + (int)dbCard.attribute - 1);
		// Attribute texts are consecutive IDs starting from attribute value 1, so attribute 1
		// reads 130085 and attribute 3 reads 130087.
		MenuUtility.SetText( "text_attribute", attribute, tableObject );
		//タイプ
		string type		= TextData.GetTextByID(130040 + (int)dbCard.type - 1);
		// Type texts follow the same pattern from 130040, so type 1 reads 130040 and type 2 reads
		// 130041.
		MenuUtility.SetText( "text_type", type, tableObject.gameObject );
		//HP
		MenuUtility.SetText( "text_hp", dbCard.hpMin.ToString(), tableObject );
		//攻撃
		MenuUtility.SetText( "text_attack", dbCard.attackMin.ToString(), tableObject );

	}
}
