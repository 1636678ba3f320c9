/*
 * Builds XML-RPC requests and parses the server's replies for gacha draws, item use, card selling,
 * card build-up and card evolution. Each Request method first passes _RequestXmlInitializeSetting,
 * fills an OrderedDictionary with credentials and call data, serializes it under the function name
 * picked by funcCallType, and starts _ConnectWaitServer with the matching _XmlAnalyze callback.
 * Values the callback needs are placed in m_GeneralVal before sending and zeroed by the callback,
 * so a second such request sent before the reply would overwrite them. Callbacks compare server
 * totals with a locally predicted balance: on a mismatch they set the error flags and message,
 * otherwise they adopt the server value. The ratio callbacks copy coefficient tables into the menu
 * pages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Collections.Specialized;
using System.Security.Cryptography;
using JsonFx.Json;

public partial class AppNetworkManager : MonoBehaviour {
	/*********************************************************
	 * 処理
	 */
	//-----------------------------------
	//ガシャセレクト処理
	public void _XmlAnalyzeGachaSelect(string xmlString) {
		// A reply that _IsBooleanFalse flags stops parsing here with only funcError and the
		// generic error text set; the m_GeneralVal reset at the end is not reached on this path.
		if (_IsBooleanFalse(xmlString)) {
			funcError = true;
			originalMessage = TextData.GetTextByID(TEXT_ID_ERROR_1);
			return;
		}

		//ガチャ結果を解析
		object[,] retRow3 = _AnalyzeArrayXml(xmlString, 14, false, 1);	//普通のXMLの解析
		int initNetFriendPoint		= 0;
		int initStone				= 0;
		int initNetEventTicket		= 0;
		int initTicket				= 0;
		for (int i = 0; i < retRow3.GetLength(0); i++) {
			// The first block is requested with a width of 14, and columns 0 to 12 are read from
			// it.
			initNetFriendPoint			= Convert.ToInt32(retRow3[i, 0]);
			initStone					= Convert.ToInt32(retRow3[i, 1]);
			initNetEventTicket			= Convert.ToInt32(retRow3[i, 2]);
			int initCardMax				= Convert.ToInt32(retRow3[i, 3]);
			initTicket					= Convert.ToInt32(retRow3[i, 4]);
			int isAddition				= Convert.ToInt32(retRow3[i, 5]);
			
			//カードマックス数
			int haveCardMax = m_NetDataManager.playerData.cardMax;
			// The server sends the new capacity, not a delta, so only the difference is applied.
			// For example, a server value of 60 with 50 held gives AddCardMax(10); equal values
			// give 0, and a lower server value gives a negative step.
			int addCardMax = initCardMax - haveCardMax;
			m_NetDataManager.playerData.AddCardMax(addCardMax);

			// Only a value of exactly 1 sets isGetAddition; any other value clears it.
			if (MenuManager.Instance() != null)
				MenuManager.Instance().gachaPage.isGetAddition = isAddition == 1 ? true : false;

			//ガシャパネル情報
			int panelType = Convert.ToInt32(retRow3[i, 6]);
			// Panel type 1 means columns 7 to 12 carry panel data for the result page. For any
			// other type the page's panel data is set to null, so no earlier panel data remains.
			if (panelType == 1) {
				int panelData		= Convert.ToInt32(retRow3[i, 7]);
				int clearType		= Convert.ToInt32(retRow3[i, 8]);
				int leftPoint		= Convert.ToInt32(retRow3[i, 9]);

				int panelNo			= Convert.ToInt32(retRow3[i, 10]);
				string period		= retRow3[i, 11].ToString();			//これはDateTime型なのでそのまま文字列として処理する
				int menuItemType	= Convert.ToInt32(retRow3[i, 12]);
				if (MenuManager.Instance()) {
					PanelButtonData panelButtonData = new PanelButtonData();
					MenuManager.Instance().gachaPage.gachaResultPanelButtonData = panelButtonData;
					MenuManager.Instance().gachaPage.gachaResultPanelButtonData.SetParam(panelData, clearType);
					MenuManager.Instance().gachaPage.gachaResultPanelButtonData.clearType = (PanelButtonData.EClearType) clearType;
					MenuManager.Instance().gachaPage.gachaResultPanelButtonData.leftPoint = leftPoint;

					MenuManager.Instance().gachaPage.gachaResultPanelButtonData.panelNo = panelNo;
					MenuManager.Instance().gachaPage.gachaResultPanelButtonData.period = period;							//toStringで返すので文字列として処理
					// Column 12 is stored on the gacha page as getGachaPoint, not on the panel
					// data object.
					MenuManager.Instance().gachaPage.getGachaPoint = menuItemType;
				}
				
			} else {
				MenuManager.Instance().gachaPage.gachaResultPanelButtonData = null;
			}
		}

		//引いたガチャタイプとガチャ結果を判別する
		bool isGachaError = true;
		// Slot 0 of m_GeneralVal holds the cost type of the draw, slot 1 the cost, slot 2 a
		// multiplier and slot 4 the event item type. Each paid type predicts the new balance
		// locally and compares it with the server's total before anything is granted.
		switch ((GachaInfo.ECostType) (int) m_GeneralVal[0])
		{
			// Login draws cost nothing, so no balance is checked or changed.
			case GachaInfo.ECostType.eTYPE_LOGIN:	//変化なし
				break;
			case GachaInfo.ECostType.eTYPE_FRIEND:	//指定項目のみ
				// Friend points are taken from the server as they are, with no local prediction to
				// compare.
				m_NetDataManager.playerData.friendPoint	= initNetFriendPoint;
				break;
			case GachaInfo.ECostType.eTYPE_STONE:	//指定項目+係数
				int haveDia = m_NetDataManager.playerData.dia;
				// Example: 100 dia held and a cost of 30 in slot 1 predicts 70. The server must
				// report 70, or the error branch runs and the local dia stays at 100.
				int stoneRes = haveDia - (int) m_GeneralVal[1];
				//差が開いている場合はガチャエラーになる
				if (stoneRes != initStone)
				{
					DebugCommon.DebugLogWarning("Stone Gacha Error:" + stoneRes + "->" + initStone);
					// Setting this to false skips card granting below and closes the gacha page
					// instead.
					isGachaError = false;
					connectSuccess = true;
					funcError = true;
					titleError	= true;
					originalMessage = TextData.GetTextByID(TEXT_ID_ERROR_11);
				}
				else
				{
					m_NetDataManager.playerData.dia = initStone;
				}
				break;
			case GachaInfo.ECostType.eTYPE_TICKET:	//指定項目+係数
				int haveGachaTicket = m_NetDataManager.playerData.itemData.GetItemNum(ItemData.EItemType.eITEM_TYPE_GACHA_TICKET);
				// The ticket cost is slot 1 times slot 2. With 5 tickets, slot 1 = 1 and slot 2 =
				// 3, the prediction is 2, and it must equal column 4.
				int gachaTicketRes = haveGachaTicket - (int) m_GeneralVal[1] * (int) m_GeneralVal[2];
				//差が開いている場合はガチャエラーになる
				if (gachaTicketRes != initTicket)
				{
					DebugCommon.DebugLogWarning("Ticket Gacha Error:" + gachaTicketRes + "->" + initTicket);
					isGachaError = false;
					connectSuccess = true;
					funcError = true;
					titleError	= true;
					originalMessage = TextData.GetTextByID(TEXT_ID_ERROR_12);
				}
				else
				{
					m_NetDataManager.playerData.itemData.SetItemNum(ItemData.EItemType.eITEM_TYPE_GACHA_TICKET, initTicket);
				}
				break;
			case GachaInfo.ECostType.eTYPE_EVENT:	//指定項目+係数
				// The item type comes from slot 4. The same slot also picks which item count is
				// overwritten on success.
				int haveEvent = m_NetDataManager.playerData.itemData.GetItemNum((ItemData.EItemType) (int) m_GeneralVal[4]);
				int eventRes = haveEvent - (int) m_GeneralVal[1] * (int) m_GeneralVal[2];
				//差が開いている場合はガチャエラーになる
				if (eventRes != initNetEventTicket)
				{
					DebugCommon.DebugLogWarning("Event Gacha Error:" + eventRes + "->" + initNetEventTicket);
					isGachaError = false;
					connectSuccess = true;
					funcError = true;
					titleError	= true;
					originalMessage = TextData.GetTextByID(TEXT_ID_ERROR_13);
				}
				else
				{
					m_NetDataManager.playerData.itemData.SetItemNum((ItemData.EItemType) (int) m_GeneralVal[4], initNetEventTicket);
				}
				break;
			// Any other cost type neither checks nor changes a balance, and cards are still
			// granted.
			default:
				break;
		}
		
		//ガチャ結果に問題ない場合はカードを取得する
		if (isGachaError)
		{
			if (MenuManager.Instance() != null)
				MenuManager.Instance().gachaPage.InitGetCardData();//ガチャのexp=10%のbonusで毎回初期化が必要

			//カード取得結果を解析
			object[,] retRow = _AnalyzeArrayXml(xmlString, 5, true, 2);		//配列操作が入るので、再帰のとき結果は配列の配列になる
			for (int i = 0; i < retRow.GetLength(0); i++) {
				int getCardId		= Convert.ToInt32(retRow[i, 0]);
				int getCardKind		= Convert.ToInt32(retRow[i, 1]);
				int getExp			= Convert.ToInt32(retRow[i, 3]);
				int getBonus		= Convert.ToInt32(retRow[i, 4]);
				
				bool bonusFlag		= false;
				// Only 1 marks a bonus; any other value leaves it false.
				if (getBonus == 1) {
					bonusFlag = true;
				}
				
				//カードの通常取得 & 上限を超えていない場合
				if (m_NetDataManager.playerData.GetCardNum() < m_NetDataManager.playerData.cardMax) {
					//カード所持枠内取得
					int uniqueId = m_NetDataManager.playerData.AddCard(getCardKind, getCardId, 1, 0, 0);
					
					CardData cardData = m_NetDataManager.playerData.GetCardDataById(uniqueId);
					cardData.AddExp(getExp);
					if (MenuManager.Instance()) {
						MenuManager.Instance().gachaPage.AddGetCardData(cardData, bonusFlag);
					}
					//ユニークIDを取得時にセット
					MenuManager.Instance().gachaPage.SetUniqueIDs(uniqueId);
				}
				//上限を超えてしまう場合
				else {
					if (MenuManager.Instance()) {
						// Cards beyond the cap are not added to playerData. They go to the gacha
						// page with their exp and bonus flag, and the card id is what reaches
						// SetUniqueIDs.
						MenuManager.Instance().gachaPage.CreateGetCardOverMax(getCardId, getCardKind, 1, getExp, bonusFlag);
						MenuManager.Instance().gachaPage.SetUniqueIDs(getCardId);
					}
				}
			}
		}
		else {
			//エラーの場合はガチャ画面を閉じてメニュー画面へ戻す
			if (MenuManager.Instance()) {
				MenuManager.Instance().gachaPage.ClosePage();
			}
		}
		
		//用意したパラメータを元に戻す
		m_GeneralVal[0] = 0;
		m_GeneralVal[1] = 0;
		m_GeneralVal[2] = 0;
		m_GeneralVal[3] = 0;
		m_GeneralVal[4] = 0;
    }


	//-----------------------------------
	//アイテム使用
	public void RequestXmlUseItem(ItemData.EItemType itemType, int useNum, ItemData.EItemUsePoint itemUsePoint, int stageID=0) {
		//XMLリクエスト向けの初期化
		if (_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_USE_ITEM) == false)
			return;
		
		//トラッキングにアイテムを使用した履歴を登録
		string tempItemTypeString = itemType.ToString();
		// Strips the enum prefix to make the tracking label, e.g. eITEM_TYPE_GACHA_TICKET becomes
		// GACHA_TICKET. Every item type name must start with that prefix, since a shorter name
		// would make Substring throw.
		string analyzedItemTypeString = tempItemTypeString.Substring("eITEM_TYPE_".Length, tempItemTypeString.Length - "eITEM_TYPE_".Length);
		TalkingDataManager.Get.OnUseItem(analyzedItemTypeString, useNum);
		
		//送受信共用のid操作
		int analyzedItemID = ItemData.GetServerIdByItemId((int) itemType);
		// The current local count is sent as haveItem, so the server sees the client's view of the
		// balance before the use.
		int haveItemNum = m_NetDataManager.playerData.itemData.GetItemNum(itemType);

		//送信用のコレクション配列
		OrderedDictionary outXmlOrdered = new OrderedDictionary();
		// OrderedDictionary keeps insertion order, so the request parameters are serialized in the
		// order they are added here.
		outXmlOrdered.Add("userID", _GetUserID());
		outXmlOrdered.Add("password", _GetUserPassword());
		outXmlOrdered.Add("itemID", analyzedItemID);
		outXmlOrdered.Add("num", useNum);
		outXmlOrdered.Add("usePoint", (int) itemUsePoint);
		outXmlOrdered.Add("stageID", stageID);

		outXmlOrdered.Add("haveItem", haveItemNum);
		// A token is created only when none is held, so later requests reuse the same one until
		// something else clears it.
		if (m_OneTimeToken == null)
			m_OneTimeToken = _MakeOneTimeToken();
		outXmlOrdered.Add("token", m_OneTimeToken);
		
		//次の処理へ引き継ぎ（気軽に渡さなくても済むように）
		m_GeneralVal[0] = (int) itemType;
		m_GeneralVal[1] = useNum;
		m_GeneralVal[2] = stageID;						//解析用に
		
		//サーバーへリクエストの送信（1つの種類で送信するが、それをそのまま配列扱いにしてサーバーへ送る）
		string requestXML = _CreateXmlRpcRequest(outXmlOrdered, SERVER_FUNC_NAME[(int) funcCallType]);

		// The reply arrives later through the coroutine, which hands the response text to
		// _XmlAnalyzeUseItem.
		StartCoroutine(_ConnectWaitServer(requestXML, _XmlAnalyzeUseItem));
	}

	//XML解析アイテム使用
	private void _XmlAnalyzeUseItem(string xmlString) {
		//エラーの検知
		if (_IsAnalyzeNullXml(xmlString))
			return;

		//通常のXML解析処理＆指定した配列数でのXML解析
		object[,] retRow = _AnalyzeArrayXml(xmlString, 2, false, 1);
		// Width 2 is requested, but only column 0, the server's remaining count, is read.
		int initItemNum = 0;
		for (int i = 0; i <  retRow.GetLength(0);  i++) {
			initItemNum			= Convert.ToInt32(retRow[i, 0]);
			
			//内部で保持しているアイテムの合計数と、使用した数の差が開いていた場合はエラーを通知。後のXMLも解析はする
			ItemData itemData = m_NetDataManager.playerData.itemData;
			// The prediction is the local count minus the used amount, e.g. 4 held and 1 used
			// expects 3. This callback only compares; it never writes the server count into
			// itemData.
			int calcRes = itemData.GetItemNum((ItemData.EItemType) (int) m_GeneralVal[0]) - (int) m_GeneralVal[1];
			if (initItemNum != calcRes) {
				connectSuccess = true;
				funcError = true;
				titleError	= true;
				originalMessage = TextData.GetTextByID(TEXT_ID_ERROR_14);
				// continue moves to the next row, so later rows are still checked and the save and
				// reset below still run.
				continue;
			}
		}

		//ステージIDが0以上は、プレイ開始かステージの結果なのでそのときはセーブする
		if ((int) m_GeneralVal[2] > 0) {
			//セーブ通信
			SaveFunction();
		}
		
		//用意したパラメータを元に戻す
		m_GeneralVal[0] = 0;
		// Slot 2 is read for the save decision before being zeroed here; a stageID of 0, the
		// default, skips the save.
		m_GeneralVal[1] = 0;
		m_GeneralVal[2] = 0;
	}


    //-----------------------------------
	//カード売却画面情報取得
	public void RequestXmlSelloutCardRatio() {
		//XMLリクエスト向けの初期化
		if (_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_SELLOUT_CARD_RATIO) == false)
			return;
		
		//送信用のコレクション配列
		OrderedDictionary outXmlOrdered = new OrderedDictionary();
		// Only credentials are sent; the reply carries the sell price coefficients.
		outXmlOrdered.Add("userID", _GetUserID());
		outXmlOrdered.Add("password", _GetUserPassword());
		
		//サーバーへリクエストの送信（1つの種類で送信するが、それをそのまま配列扱いにしてサーバーへ送る）
		string requestXML = _CreateXmlRpcRequest(outXmlOrdered, SERVER_FUNC_NAME[(int) funcCallType]);

		// The callback fills the sell page's price settings when the reply arrives.
		StartCoroutine(_ConnectWaitServer(requestXML, _XmlAnalyzeSelloutCardRatio));
	}

	//XML解析カード売却画面情報取得
	private void _XmlAnalyzeSelloutCardRatio(string xmlString) {
		//指定した配列数でのXML解析を行う。ユーザーデータで問題があった場合はnull
		object[,] retRow1 = _AnalyzeArrayXml(xmlString, 3, false, 1);
		for (int i = 0; i <  retRow1.GetLength(0);  i++) {
			
			// InvariantCulture makes the decimal point parse the same on every device locale, so
			// "1.5" stays 1.5 even where a comma is the local separator.
			float initSellPriceCoef			= (float) Convert.ToDouble(retRow1[i, 0], System.Globalization.CultureInfo.InvariantCulture);
			float initSellPriceExponent		= (float) Convert.ToDouble(retRow1[i, 1], System.Globalization.CultureInfo.InvariantCulture);
			float initSellStarCoef			= (float) Convert.ToDouble(retRow1[i, 2], System.Globalization.CultureInfo.InvariantCulture);

			if (MenuManager.Instance()) {
				// Column 0 becomes costScale, column 1 costExponent and column 2 levelScale on the
				// sell list.
				MenuManager.Instance().deckSellPage.cardListSell.costScale					= initSellPriceCoef;
				MenuManager.Instance().deckSellPage.cardListSell.costExponent				= initSellPriceExponent;
				MenuManager.Instance().deckSellPage.cardListSell.levelScale					= initSellStarCoef;
			}
		}


		//評価ごとの基本価格を登録（J,B,G,S,P,E,D,A）
		object[,] retRow2 = _AnalyzeArrayXml(xmlString, 8, true, 1);
		// The second block has width 8, and column n becomes basic price index n, 0 to 7. With
		// several rows, later rows overwrite earlier prices.
		for (int i = 0; i <  retRow2.GetLength(0);  i++) {
			
			int initSell0			= Convert.ToInt32(retRow2[i, 0]);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckSellPage.cardListSell.SetBasicPrice(0, initSell0);
			}
			int initSell1			= Convert.ToInt32(retRow2[i, 1]);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckSellPage.cardListSell.SetBasicPrice(1, initSell1);
			}
			int initSell2			= Convert.ToInt32(retRow2[i, 2]);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckSellPage.cardListSell.SetBasicPrice(2, initSell2);
			}
			int initSell3			= Convert.ToInt32(retRow2[i, 3]);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckSellPage.cardListSell.SetBasicPrice(3, initSell3);
			}
			int initSell4			= Convert.ToInt32(retRow2[i, 4]);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckSellPage.cardListSell.SetBasicPrice(4, initSell4);
			}
			int initSell5			= Convert.ToInt32(retRow2[i, 5]);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckSellPage.cardListSell.SetBasicPrice(5, initSell5);
			}
			int initSell6			= Convert.ToInt32(retRow2[i, 6]);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckSellPage.cardListSell.SetBasicPrice(6, initSell6);
			}
			int initSell7			= Convert.ToInt32(retRow2[i, 7]);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckSellPage.cardListSell.SetBasicPrice(7, initSell7);
			}
		}
	}
	
	
	//-----------------------------------
	//カードを売却
	public void RequestXmlSelloutCard(CardData[] cardData, int getStartNum) {
		//XMLリクエスト向けの初期化
		if (_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_SELLOUT_CARD) == false)
			return;

		//送信用のコレクション配列
		OrderedDictionary outXmlOrderedHead = new OrderedDictionary();
		outXmlOrderedHead.Add("userID", _GetUserID());
		outXmlOrderedHead.Add("password", _GetUserPassword());
		outXmlOrderedHead.Add("getStar", getStartNum);
		// The local star count is sent along with the expected gain, and the reply is checked
		// against the sum of both.
		outXmlOrderedHead.Add("haveStar", m_NetDataManager.playerData.star);

		//送信用のコレクション配列(売却するカード分の情報)
		OrderedDictionary[] outXmlOrdered = new OrderedDictionary[0]{};
		for (int i = 0;  i < cardData.Length;  i++) {
			//売却しないところは飛ばす
			if (cardData[i].uniqueId <= 0)
				continue;
			//1枚の情報
			OrderedDictionary tempArr = new OrderedDictionary();
			tempArr.Add("UniqueID", cardData[i].uniqueId);
			tempArr.Add("CardID", cardData[i].databaseCard.cardId);
			//X枚の情報
			int tempArrNum = outXmlOrdered.Length;
			Array.Resize(ref outXmlOrdered, tempArrNum + 1);
			outXmlOrdered[tempArrNum] = tempArr;
		}
		
		//次の処理へ引き継ぎ（気軽に渡さなくても済むように）
		m_GeneralVal[0] = getStartNum;						//加算予定のスター数

		//サーバーへリクエストの送信（配列部分のルートがparamsになる）
		string requestXML = _CreateXmlRpcArray2Request(outXmlOrderedHead, outXmlOrdered, SERVER_FUNC_NAME[(int) funcCallType],1);

		StartCoroutine(_ConnectWaitServer(requestXML, _XmlAnalyzeSelloutCard));
	}

	//XML解析カードを売却
	private void _XmlAnalyzeSelloutCard(string xmlString) {
		//通常のXML解析処理
		OrderedDictionary orderedValueTypes = _AnalyzeSimpleXml(xmlString);
		// Each value in the simple reply is taken as the server's star total. With 1000 stars held
		// and 250 expected, only 1250 is adopted; any other value takes the error branch.
		foreach (DictionaryEntry item in orderedValueTypes) {
			int resServerStar = Convert.ToInt32(item.Value);
			int haveStar = m_NetDataManager.playerData.star;
			int haveMakeStar = (int) m_GeneralVal[0];
			
			//差が開いている場合は売却エラーになる
			int culcStar = haveStar + haveMakeStar;
			//売却分のスターを加算した数とサーバーで持っている数に差がある場合
			if (resServerStar != culcStar) {
				DebugCommon.DebugLogWarning("_XmlAnalyzeSelloutCard:" + Time.time + " HaveStar:" + haveStar + " AddStar:" + haveMakeStar + " ServerStar:" + resServerStar);
				connectSuccess = true;
				funcError = true;
				titleError	= true;
				originalMessage = TextData.GetTextByID(TEXT_ID_ERROR_08);
				
				//売却画面のリセット
				if (MenuManager.Instance()) {
					// On a mismatch the local star count is left unchanged, and the sell page and
					// its dialog are closed.
					MenuManager.Instance().deckSellPage.ClosePageAndDialog();
				}
				continue;
			}
			//差が無いので以下処理
			m_NetDataManager.playerData.star = resServerStar;
		}

		//用意したパラメータを元に戻す
		m_GeneralVal[0] = 0;
	}
	
	//-----------------------------------
	//カードビルドアップ画面情報取得
	public void RequestXmlBuildUpCardRatio() {
		//XMLリクエスト向けの初期化
		if (_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_BUILD_UP_CARD_RATIO) == false)
			return;

		//送信用のコレクション配列
		OrderedDictionary outXmlOrdered = new OrderedDictionary();
		// Only credentials are sent; the reply carries the build-up coefficients.
		outXmlOrdered.Add("userID", _GetUserID());
		outXmlOrdered.Add("password", _GetUserPassword());
		
		//サーバーへリクエストの送信（1つの種類で送信するが、それをそのまま配列扱いにしてサーバーへ送る）
		string requestXML = _CreateXmlRpcRequest(outXmlOrdered, SERVER_FUNC_NAME[(int) funcCallType]);

		StartCoroutine(_ConnectWaitServer(requestXML, _XmlAnalyzeBuildUpCardRatio));
	}

	//XML解析カードビルドアップ画面情報取得
	private void _XmlAnalyzeBuildUpCardRatio(string xmlString) {
		//評価値と係数（[合成するベース側カードの係数、合成するエサ側カードの係数]）
		object[,] retRow1 = _AnalyzeArrayXml(xmlString, 2, false, 1);
		for (int i = 0; i < retRow1.GetLength(0); i++) {
			// Column 0 goes to costCoef and column 1 to levelCoef, both parsed with
			// InvariantCulture.
			float initVal1			= (float) Convert.ToDouble(retRow1[i, 0], System.Globalization.CultureInfo.InvariantCulture);
			float initVal2			= (float) Convert.ToDouble(retRow1[i, 1], System.Globalization.CultureInfo.InvariantCulture);
			
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckBuildupPage.cardListMaterial.costCoef				= initVal1;
				MenuManager.Instance().deckBuildupPage.cardListMaterial.levelCoef				= initVal2;
			}
		}


		// Eight material coefficients are read, and column n is passed to SetMaterialCoef with
		// index n, 0 to 7.
		object[,] retRow2 = _AnalyzeArrayXml(xmlString, 8, true, 2);
		for (int i = 0; i <  retRow2.GetLength(0);  i++) {
			float initVal0			= (float) Convert.ToDouble(retRow2[i, 0], System.Globalization.CultureInfo.InvariantCulture);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckBuildupPage.cardListMaterial.SetMaterialCoef(0, initVal0);
			}
			float initVal1			= (float) Convert.ToDouble(retRow2[i, 1], System.Globalization.CultureInfo.InvariantCulture);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckBuildupPage.cardListMaterial.SetMaterialCoef(1, initVal1);
			}
			float initVal2			= (float) Convert.ToDouble(retRow2[i, 2], System.Globalization.CultureInfo.InvariantCulture);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckBuildupPage.cardListMaterial.SetMaterialCoef(2, initVal2);
			}
			float initVal3			= (float) Convert.ToDouble(retRow2[i, 3], System.Globalization.CultureInfo.InvariantCulture);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckBuildupPage.cardListMaterial.SetMaterialCoef(3, initVal3);
			}
			float initVal4			= (float) Convert.ToDouble(retRow2[i, 4], System.Globalization.CultureInfo.InvariantCulture);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckBuildupPage.cardListMaterial.SetMaterialCoef(4, initVal4);
			}
			float initVal5			= (float) Convert.ToDouble(retRow2[i, 5], System.Globalization.CultureInfo.InvariantCulture);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckBuildupPage.cardListMaterial.SetMaterialCoef(5, initVal5);
			}
			float initVal6			= (float) Convert.ToDouble(retRow2[i, 6], System.Globalization.CultureInfo.InvariantCulture);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckBuildupPage.cardListMaterial.SetMaterialCoef(6, initVal6);
			}
			float initVal7			= (float) Convert.ToDouble(retRow2[i, 7], System.Globalization.CultureInfo.InvariantCulture);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckBuildupPage.cardListMaterial.SetMaterialCoef(7, initVal7);
			}
		}
	}
	
	
	//-----------------------------------
	//カードビルドアップ画面
	public void RequestXmlBuildUpCard(CardData baseCard, CardData[] materialCard, int useStar) {
		//XMLリクエスト向けの初期化
		if (_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_BUILD_UP_CARD) == false)
			return;
		
		//送信用のコレクション配列
		OrderedDictionary outXmlOrderedHead = new OrderedDictionary();
		outXmlOrderedHead.Add("userID", _GetUserID());
		outXmlOrderedHead.Add("password", _GetUserPassword());
		
		// useStar is the cost, and haveStar lets the server's reply be compared with the local
		// balance minus that cost.
		outXmlOrderedHead.Add("useStar", useStar);
		outXmlOrderedHead.Add("haveStar", m_NetDataManager.playerData.star);


		//送信用のコレクション配列(強化ベース側カード情報)
		OrderedDictionary[] outXmlOrdered = new OrderedDictionary[0]{};
		
		//カードが1枚の情報
		OrderedDictionary orderedBaseCard = new OrderedDictionary();
		// Unlike the materials, the base card is added without a uniqueId check.
		orderedBaseCard.Add("uniqueID", baseCard.uniqueId);
		orderedBaseCard.Add("cardID", baseCard.databaseCard.cardId);
		orderedBaseCard.Add("level", baseCard.level);
		orderedBaseCard.Add("exp", baseCard.exp);
		
		//カードX枚の情報
		int tempArrBaseNum = outXmlOrdered.Length;
		Array.Resize(ref outXmlOrdered, tempArrBaseNum + 1);
		outXmlOrdered[tempArrBaseNum] = orderedBaseCard;

		//送信用のコレクション配列(強化の材料となるカード情報)
		for (int i = 0;  i < materialCard.Length;  i++) {
			//素材にしないところは飛ばす
			if (materialCard[i].uniqueId <= 0)
				continue;
			//1枚の情報
			OrderedDictionary tempArr = new OrderedDictionary();
			tempArr.Add("uniqueID", materialCard[i].uniqueId);
			tempArr.Add("cardID", materialCard[i].databaseCard.cardId);
			tempArr.Add("level", materialCard[i].level);
			tempArr.Add("exp", materialCard[i].exp);
			//X枚の情報
			int tempArrNum = outXmlOrdered.Length;
			Array.Resize(ref outXmlOrdered, tempArrNum + 1);
			outXmlOrdered[tempArrNum] = tempArr;
		}
		
		//次の処理へ引き継ぎ（気軽に渡さなくても済むように）
		m_GeneralVal[0] = useStar;
		
		//サーバーへリクエストの送信（配列部分のルートがparamsになる）
		string requestXML = _CreateXmlRpcArray2Request(outXmlOrderedHead, outXmlOrdered, SERVER_FUNC_NAME[(int) funcCallType], 1);

		// _XmlAnalyzeBuildUpCard reads slot 0 as the cost when the reply arrives.
		StartCoroutine(_ConnectWaitServer(requestXML, _XmlAnalyzeBuildUpCard));
	}
	
	//XML解析カードビルドアップ画面
	public void _XmlAnalyzeBuildUpCard(string xmlString) {
		//通常のXML解析処理&指定した配列数でのXML解析
		object[,] retRow1 = _AnalyzeArrayXml(xmlString, 3, false, 1);
		for (int i = 0; i < retRow1.GetLength(0); i++) {
            // The first block has width 3: column 0 is the server's star total, column 1 the added
            // exp and column 2 the success type.
            int resServerStar = Convert.ToInt32(retRow1[i, 0]);
			int addExp		 = Convert.ToInt32(retRow1[i, 1]);
			int successType	 = Convert.ToInt32(retRow1[i, 2]);

			//以下合計後比較
			int haveStar = m_NetDataManager.playerData.star;

			// The prediction is local stars minus the cost, e.g. 500 held and 120 used expects 380
			// from the server.
			int calcUseStar = haveStar - (int) m_GeneralVal[0];
			
			//差が開いている場合はビルドアップエラーになる
			if (calcUseStar != resServerStar)
			{
				DebugCommon.DebugLogWarning("_XmlAnalyzeBuildUpCard Diffence Star:" + calcUseStar + "->" + resServerStar);
				connectSuccess = true;
				funcError = true;
				titleError	= true;
				originalMessage = TextData.GetTextByID(TEXT_ID_ERROR_06);
				
				//ビルドアップ画面のリセット
				if (MenuManager.Instance()) {
					MenuManager.Instance().deckBuildupPage.CloseBuildupPage();
				}
				// Returning here leaves the local stars unchanged and skips the second parse and
				// the reset of slot 0, so slot 0 keeps the cost until it is next written.
				return;
			}
			MenuManager.Instance().deckBuildupPage.addExpByBuildup = addExp;
			// The server's success type is shifted down by one, so 1 becomes 0 on the page.
			MenuManager.Instance().deckBuildupPage.successType = successType - 1;
			//差が無いので以下処理
			m_NetDataManager.playerData.star = calcUseStar;
		}
		
		
		//評価値（[評価値、進化価格,進化経験値、進化ボーナスポイント]）
		object[,] retRow2 = _AnalyzeArrayXml(xmlString, 4, true, 3);
		
		//用意したパラメータを元に戻す
		m_GeneralVal[0] = 0;
	}
	
	
	//-----------------------------------
	//カード進化画面情報取得
	public void RequestXmlEvolveCardRatio() {
		//XMLリクエスト向けの初期化
		if (_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_EVOLVE_CARD_RATIO) == false)
			return;
		
		//送信用のコレクション配列
		OrderedDictionary outXmlOrdered = new OrderedDictionary();
		// Only credentials are sent; the reply carries the evolution ratios and tables.
		outXmlOrdered.Add("userID", _GetUserID());
		outXmlOrdered.Add("password", _GetUserPassword());
		
		//サーバーへリクエストの送信（1つの種類で送信するが、それをそのまま配列扱いにしてサーバーへ送る）
		string requestXML = _CreateXmlRpcRequest(outXmlOrdered, SERVER_FUNC_NAME[(int) funcCallType]);

		StartCoroutine(_ConnectWaitServer(requestXML, _XmlAnalyzeEvolveCardRatio));
	}
	
	//XML解析カード進化画面情報取得
	void _XmlAnalyzeEvolveCardRatio(string xmlString) {
		//[進化価格,入手経験値,自動進化ボーナスポイント]
		object[,] retRow1 = _AnalyzeArrayXml(xmlString, 3, false, 1);
		// Three ratios are parsed with InvariantCulture: column 0 becomes costRatio, column 1
		// expRatio and column 2 bonusRatio.
		for (int i = 0; i < retRow1.GetLength(0); i++) {
			float initVal0			= (float) Convert.ToDouble(retRow1[i, 0], System.Globalization.CultureInfo.InvariantCulture);
			float initVal1			= (float) Convert.ToDouble(retRow1[i, 1], System.Globalization.CultureInfo.InvariantCulture);
			float initVal2			= (float) Convert.ToDouble(retRow1[i, 2], System.Globalization.CultureInfo.InvariantCulture);

			if (MenuManager.Instance()) {
				MenuManager.Instance().deckEvolutionPage.cardListMaterial.costRatio					= initVal0;
				MenuManager.Instance().deckEvolutionPage.cardListMaterial.expRatio					= initVal1;
				MenuManager.Instance().deckEvolutionPage.cardListMaterial.bonusRatio				= initVal2;
			}
		}



		//進化後の最大レベル
		object[,] retRow2 = _AnalyzeArrayXml(xmlString, 8, true, 2);
		// The bound is one less than the row count, so the final row is never applied. With only
		// one row, the loop runs zero times and no rarity values are set.
		for (int i = 0, l = retRow2.GetLength(0) - 1; i <  l;  i++) {//最後の配列3は、進化回数情報なので割りふらない。
			
			// Column n becomes rarity value index n, 0 to 7.
			int initVal0			= Convert.ToInt32(retRow2[i, 0]);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckEvolutionPage.cardListMaterial.SetRarityInitValue(0, initVal0);
			}
			int initVal1			= Convert.ToInt32(retRow2[i, 1]);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckEvolutionPage.cardListMaterial.SetRarityInitValue(1, initVal1);
			}
			int initVal2			= Convert.ToInt32(retRow2[i, 2]);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckEvolutionPage.cardListMaterial.SetRarityInitValue(2, initVal2);
			}
			int initVal3			= Convert.ToInt32(retRow2[i, 3]);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckEvolutionPage.cardListMaterial.SetRarityInitValue(3, initVal3);
			}
			int initVal4			= Convert.ToInt32(retRow2[i, 4]);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckEvolutionPage.cardListMaterial.SetRarityInitValue(4, initVal4);
			}
			int initVal5			= Convert.ToInt32(retRow2[i, 5]);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckEvolutionPage.cardListMaterial.SetRarityInitValue(5, initVal5);
			}
			int initVal6			= Convert.ToInt32(retRow2[i, 6]);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckEvolutionPage.cardListMaterial.SetRarityInitValue(6, initVal6);
			}
			int initVal7			= Convert.ToInt32(retRow2[i, 7]);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckEvolutionPage.cardListMaterial.SetRarityInitValue(7, initVal7);
			}
		}
		
		//進化ボーナス倍率
		object[,] retRow3 = _AnalyzeArrayXml(xmlString, 11, true, 3);
		// The third block has width 11, and column n goes to SetEvolveRatio(n) for n from 0 to 10.
		// The one variable initRatio0 is reused for every column.
		for (int i = 0; i <  retRow3.GetLength(0);  i++) {
			
			float initRatio0			= (float) Convert.ToDouble(retRow3[i, 0], System.Globalization.CultureInfo.InvariantCulture);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckEvolutionPage.cardListMaterial.SetEvolveRatio(0, initRatio0);
			}
			initRatio0					= (float) Convert.ToDouble(retRow3[i, 1], System.Globalization.CultureInfo.InvariantCulture);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckEvolutionPage.cardListMaterial.SetEvolveRatio(1, initRatio0);
			}
			initRatio0					= (float) Convert.ToDouble(retRow3[i, 2], System.Globalization.CultureInfo.InvariantCulture);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckEvolutionPage.cardListMaterial.SetEvolveRatio(2, initRatio0);
			}
			initRatio0					= (float) Convert.ToDouble(retRow3[i, 3], System.Globalization.CultureInfo.InvariantCulture);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckEvolutionPage.cardListMaterial.SetEvolveRatio(3, initRatio0);
			}
			initRatio0					= (float) Convert.ToDouble(retRow3[i, 4], System.Globalization.CultureInfo.InvariantCulture);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckEvolutionPage.cardListMaterial.SetEvolveRatio(4, initRatio0);
			}
			initRatio0					= (float) Convert.ToDouble(retRow3[i, 5], System.Globalization.CultureInfo.InvariantCulture);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckEvolutionPage.cardListMaterial.SetEvolveRatio(5, initRatio0);
			}
			initRatio0					= (float) Convert.ToDouble(retRow3[i, 6], System.Globalization.CultureInfo.InvariantCulture);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckEvolutionPage.cardListMaterial.SetEvolveRatio(6, initRatio0);
			}
			initRatio0					= (float) Convert.ToDouble(retRow3[i, 7], System.Globalization.CultureInfo.InvariantCulture);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckEvolutionPage.cardListMaterial.SetEvolveRatio(7, initRatio0);
			}
			initRatio0					= (float) Convert.ToDouble(retRow3[i, 8], System.Globalization.CultureInfo.InvariantCulture);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckEvolutionPage.cardListMaterial.SetEvolveRatio(8, initRatio0);
			}
			initRatio0					= (float) Convert.ToDouble(retRow3[i, 9], System.Globalization.CultureInfo.InvariantCulture);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckEvolutionPage.cardListMaterial.SetEvolveRatio(9, initRatio0);
			}
			initRatio0					= (float) Convert.ToDouble(retRow3[i, 10], System.Globalization.CultureInfo.InvariantCulture);
			if (MenuManager.Instance()) {
				MenuManager.Instance().deckEvolutionPage.cardListMaterial.SetEvolveRatio(10, initRatio0);
			}
		}
	}
}
