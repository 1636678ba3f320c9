/*
 * Builds and sends XML-RPC requests for friend dissolve, friend search, friend recommendation, the
 * legend panel sheet, card adding, the full player data refresh and a set of debug setters, then
 * writes each reply into player, deck, menu and legend panel state. Each request method bails out
 * when _RequestXmlInitializeSetting returns false. It then fills an OrderedDictionary with the
 * user ID, the password and its own arguments, and builds the XML with the server function name
 * picked by funcCallType. Finally it starts _ConnectWaitServer with the matching _XmlAnalyze
 * method as the reply handler. A request stores in m_GeneralVal whatever its reply handler needs;
 * the handler reads those slots and writes 0 back, so they must stay untouched between a request
 * and its reply. Replies are read as rows with a fixed column count through _AnalyzeArrayXml or
 * _AnalyzeArrayXml2, or as a flat value list through _AnalyzeSimpleXml.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using UnityEngine;

/// <summary>
/// サーバーとの通信の詳細はこちらに実装
/// 呼び出しは二種類
/// ・もとからある呼び方で、複数箇所から呼び出される可能性があるものは、AppNetworkManager.Instance().Request○○と呼び出す。
/// ・ガチャだけ処理が特殊でややこしいので、もとの流れから上記呼び出しによる作りを継承せず、
///   ゲイチャパネルに通信部を持たせて、終わったタイミングでガチャパネルから呼ぶ。
/// </summary>
public partial class AppNetworkManager : MonoBehaviour {

	/// <summary>
	/// 機能：フレンド解消のリクエスト
	/// </summary>
	public void RequestXmlFriendDissolve(int friendID)
	{
		// When the setting call returns false, nothing is built or sent and no reply handler will
		// run.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_FRIEND_DISSOLVE)) return; 

		// OrderedDictionary keeps insertion order, so the order of the Add calls is the order in
		// which the arguments reach _CreateXmlRpcRequest.
		OrderedDictionary server_arg_list = new OrderedDictionary();
		server_arg_list.Add("userID", _GetUserID());
		server_arg_list.Add("password", _GetUserPassword());
		server_arg_list.Add("friendID", friendID);

		// The function name comes from funcCallType, not from the enum passed above, so the call
		// type and the handler passed below must stay in step.
		string send_xml = _CreateXmlRpcRequest(server_arg_list, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(send_xml, _XmlAnalyzeFriendDissolve));
	}

	/// <summary>
	/// 機能：フレンド解消のレスポンス解析
	/// </summary>
	void _XmlAnalyzeFriendDissolve(string xmlString)
	{
		// The friend page is told 1 when the reply reads as boolean true and 0 in every other
		// case, including replies that are not booleans.
		int resultCanCancel = 0;

		// 解散可能か
		if( _IsBooleanTrue(xmlString) ) 
		{
			resultCanCancel = 1;
		}
		MenuManager.Instance().friendPage.SetInfoMenuPageFriendCancel(resultCanCancel);

		// The local friend count changes only after a confirmed dissolve, and CalcParam runs
		// afterwards so values derived from the count are recomputed.
		if( resultCanCancel == 1 )
		{
			// 解散を反映
			m_NetDataManager.playerData.friend--;
			m_NetDataManager.playerData.CalcParam();

			// ステータスに反映
			if (MenuManager.Instance())
			{
				// Only the header is refreshed here; skipping this leaves the displayed status
				// stale until something else redraws it.
				MenuManager.Instance().header.UpdateStaminaTextAndBar();
			}
		}
	}



	/// <summary>
	/// 機能：フレンド検索リクエスト
	/// </summary>
	public void RequestXmlFriendSearchID(int friendID)
	{
		// Same request shape as the dissolve call: user ID, password and the friendID being
		// searched.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_FRIEND_SEARCH_ID)) return; 

		OrderedDictionary server_arg_list = new OrderedDictionary();
		server_arg_list.Add("userID", _GetUserID());
		server_arg_list.Add("password", _GetUserPassword());
		server_arg_list.Add("friendID", friendID);
		
		string send_xml = _CreateXmlRpcRequest(server_arg_list, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(send_xml, _XmlAnalyzeFriendSearchID));
	}

	/// <summary>
	/// 機能：フレンド検索レスポンス解析
	/// </summary>
	void _XmlAnalyzeFriendSearchID(string xmlString)
	{
		// 個数設定
		MenuManager.Instance().friendPage.CreateInfoMenuPageFriendList(0);		// 最初にセットしたい

		// Each row has 9 columns: 0 friendID, 1 cardID, 2 cardLevel, 3 friendLevel, 4 name, 5
		// lastTime, 6 friendState, 7 skillLevel, 8 skillExp. The list was first sized to 0 so no
		// old entries survive if parsing yields fewer rows.
		object[,] val_array = _AnalyzeArrayXml(xmlString, 9);
		
		// 個数設定
		MenuManager.Instance().friendPage.CreateInfoMenuPageFriendList(val_array.GetLength(0));		
		
		// The row index is used both as the list slot and as data.index, so slot and index always
		// match.
		for(int i = 0;i < val_array.GetLength(0);++i)
		{
			int friendID   = Convert.ToInt32(val_array[i,0]);
			int cardID     = Convert.ToInt32(val_array[i,1]);
			int cardLevel  = Convert.ToInt32(val_array[i,2]);
			int friendLevel = Convert.ToInt32(val_array[i,3]);
			// The name is taken with ToString, so a null cell throws here instead of converting.
			string friendName = val_array[i,4].ToString();
			int lastTime     = Convert.ToInt32(val_array[i,5]);
			int friendState  = Convert.ToInt32(val_array[i,6]);
			int skillLevel = Convert.ToInt32(val_array[i,7]);
			int skillExp = Convert.ToInt32(val_array[i,8]);
			
			InfoMenuPageFriendList data = new InfoMenuPageFriendList();
			data.friendID = friendID;
			data.cardID = cardID;
			data.cardLevel = cardLevel;
			data.friendLevel = friendLevel;
			data.friendName = friendName;
			data.lastTime = lastTime;
			data.friendState = friendState;
			data.index = i;
			data.skillLevel = skillLevel;
			data.skillExp = skillExp;

			MenuManager.Instance().friendPage.SetInfoMenuPageFriendList(i, data);
		}
	}



	/// <summary>
	/// 機能：フレンドおすすめリクエスト
	/// </summary>
	public void RequestXmlFriendRecommend()
	{
		// Recommendation needs no target, so only the user ID and password are sent.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_FRIEND_RECOMMEND)) return; 

		OrderedDictionary server_arg_list = new OrderedDictionary();
		server_arg_list.Add("userID", _GetUserID());
		server_arg_list.Add("password", _GetUserPassword());
		
		string send_xml = _CreateXmlRpcRequest(server_arg_list, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(send_xml, _XmlAnalyzeFriendRecommend));
	}

	/// <summary>
	/// 機能：フレンドおすすめレスポンス解析
	/// </summary>
	void _XmlAnalyzeFriendRecommend(string xmlString)
	{
		// 個数設定
		MenuManager.Instance().friendPage.CreateInfoMenuPageFriendList(0);		// 最初にセットしたい
		
		// Recommendation rows have 8 columns: there is no friendState column, so skillLevel and
		// skillExp sit at 6 and 7 instead of 7 and 8.
		object[,] val_array = _AnalyzeArrayXml(xmlString, 8, true);
		
		// 個数設定
		MenuManager.Instance().friendPage.CreateInfoMenuPageFriendList(val_array.GetLength(0));		
		
		// The list is sized to the full row count, but only the first five rows are filled; with 7
		// rows, slots 0 to 4 get data and slots 5 and 6 get none.
		for(int i = 0;i < Mathf.Min(val_array.GetLength(0), 5);++i)
		{
			int friendID   = Convert.ToInt32(val_array[i,0]);
			int cardID     = Convert.ToInt32(val_array[i,1]);
			int cardLevel  = Convert.ToInt32(val_array[i,2]);
			int friendLevel = Convert.ToInt32(val_array[i,3]);
			string friendName = val_array[i,4].ToString();
			int lastTime     = Convert.ToInt32(val_array[i,5]);
			int skillLevel = Convert.ToInt32(val_array[i,6]);
			int skillExp = Convert.ToInt32(val_array[i,7]);
			
			InfoMenuPageFriendList data = new InfoMenuPageFriendList();
			data.friendID = friendID;
			data.cardID = cardID;
			data.cardLevel = cardLevel;
			data.friendLevel = friendLevel;
			data.friendName = friendName;
			data.lastTime = lastTime;
			// With no state column in this reply, every entry is given the enum's MAX member as
			// its friendState.
			data.friendState = (int)InfoMenuPageFriendList.EFriendState.eFRIEND_STATE_MAX;
			data.index = i;
			data.skillLevel = skillLevel;
			data.skillExp = skillExp;
			MenuManager.Instance().friendPage.SetInfoMenuPageFriendList(i, data);
		}
	}


	/// <summary>
	/// 機能：レジェンドパネルガシャ情報を取得
	/// </summary>
	public void RequestXmlLegendPanelGetSheet(int sheetID, int requestType, int panelType)
	{
		// The sheet, request type and panel type are forwarded unchanged; none of them is stored
		// locally for the reply.
		if ( ! _RequestXmlInitializeSetting( ENetworkCallType.eNETWORK_CALL_TYPE_LEGEND_PANEL_GET_SHEET ) ) return;
		
		OrderedDictionary server_arg_list = new OrderedDictionary();
		server_arg_list.Add( "userID", _GetUserID() );
		server_arg_list.Add( "password", _GetUserPassword() );
		server_arg_list.Add( "sheetID", sheetID );
		server_arg_list.Add( "requestType", requestType );
		server_arg_list.Add( "panelType", panelType );
		
		string send_xml = _CreateXmlRpcRequest( server_arg_list, SERVER_FUNC_NAME[(int)funcCallType] );
		StartCoroutine( _ConnectWaitServer( send_xml, _XmlAnalyzeLegendPanelGetSheet ) );
	}

	/// <summary>
	/// 機能：レジェンドパネルガシャ情報を取得
	/// </summary>
	void _XmlAnalyzeLegendPanelGetSheet(string xmlString)
	{
		// Each sheet row has 14 columns. Indices 8, 12 and 13 are strings (period, detail URL,
		// picture URL) and the rest are integers.
		object[,] val_array = _AnalyzeArrayXml(xmlString, 14);
		
		// Every row writes the same manager fields, so if the reply holds several rows, the last
		// one is what remains.
		for( int i = 0; i < val_array.GetLength( 0 ); ++i )
		{
			int sheetID = Convert.ToInt32(val_array[i,0]);
			int csvCardID = Convert.ToInt32(val_array[i,1]);
			int gachaNum = Convert.ToInt32(val_array[i,2]);
			int clearType = Convert.ToInt32(val_array[i,3]);
			int prevSheetID = Convert.ToInt32(val_array[i,4]);
			int nextSheetID = Convert.ToInt32(val_array[i,5]);
			int leftPoint = Convert.ToInt32(val_array[i,6]);
			int panelNo = Convert.ToInt32(val_array[i,7]);
			string period = val_array[i,8].ToString();
			int gachaPointOne = Convert.ToInt32(val_array[i,9]);
			int gachaPointTen = Convert.ToInt32(val_array[i,10]);
			int mail = Convert.ToInt32(val_array[i,11]);
			string detailURL = val_array[i,12].ToString();
			string pictURL = val_array[i,13].ToString();

			// Without a LegendPanelManager instance the rows are still parsed, but nothing is
			// kept.
			if ( LegendPanelManager.Instance() != null )
			{
				LegendPanelManager.Instance().legendPanelData.panelButtonData.sheetID = sheetID;
				LegendPanelManager.Instance().legendPanelData.SetRewardCardData( csvCardID, gachaNum );
				LegendPanelManager.Instance().legendPanelData.panelButtonData.clearType = (PanelButtonData.EClearType)clearType;
				LegendPanelManager.Instance().legendPanelData.prevSheetID	= prevSheetID;
				LegendPanelManager.Instance().legendPanelData.nextSheetID	= nextSheetID;
			
				// One new PanelButtonData is shared by gachaPanelButtonData and
				// legendPanelData.panelButtonData, so writes through either reference reach the
				// same object.
				PanelButtonData data = new PanelButtonData();
				LegendPanelManager.Instance().gachaPanelButtonData = data;
				LegendPanelManager.Instance().legendPanelData.panelButtonData = data;
				// SetParam puts sheetID and clearType on the new shared object; the two trailing
				// values are passed as 0.
				LegendPanelManager.Instance().gachaPanelButtonData.SetParam( sheetID, clearType, 0, 0 );
				LegendPanelManager.Instance().gachaPanelButtonData.leftPoint		= leftPoint;
				LegendPanelManager.Instance().gachaPanelButtonData.panelNo			= panelNo;
				LegendPanelManager.Instance().gachaPanelButtonData.period			= period;
				// The three gachaPoint slots are indexed by the GachaType enum: one-shot, ten-shot
				// and mail.
				LegendPanelManager.Instance().legendPanelData.gachaPoint[(int)LegendPanelConfig.GachaType.ENUM_ONE]	= gachaPointOne;
				LegendPanelManager.Instance().legendPanelData.gachaPoint[(int)LegendPanelConfig.GachaType.ENUM_TEN]	= gachaPointTen;
				LegendPanelManager.Instance().legendPanelData.gachaPoint[(int)LegendPanelConfig.GachaType.ENUM_MAIL]= mail;
				LegendPanelManager.Instance().legendPanelData.detailURL = detailURL;
				LegendPanelManager.Instance().gachaPanelButtonData.pictURL = pictURL;
			}
		}

		// The same reply string is parsed a second time, with different arguments, to read the
		// 8-column condition rows.
		val_array = _AnalyzeArrayXml(xmlString, 8, true, 2);

		for( int i = 0; i < val_array.GetLength(0); ++i )
		{
			int csvID = Convert.ToInt32(val_array[i,0]);
			int isAnd = Convert.ToInt32(val_array[i,1]);
			int titleNum = Convert.ToInt32(val_array[i,2]);
			int titleType= Convert.ToInt32(val_array[i,3]);
			int clearType = Convert.ToInt32(val_array[i,4]);
			int rewardType = Convert.ToInt32(val_array[i,5]);
			int rewardNum = Convert.ToInt32(val_array[i,6]);
			int rewardCardLevel = Convert.ToInt32(val_array[i,7]);

			if ( LegendPanelManager.Instance() != null )
			{
				// Only the value 1 maps to true; 0 and any other number give false.
				bool bIsAnd = ( isAnd == 1);		// 1trueに合わせて変換

				PanelConditionData data = new PanelConditionData();
				// The row index becomes both panelIndex and the conditionData slot, so
				// conditionData must have at least as many slots as there are condition rows.
				data.panelIndex = i;
				data.SetTitle( csvID, bIsAnd, titleNum, titleType );
				data.SetRewardData( (CommonDefine.ERewardType)rewardType, rewardNum, rewardCardLevel );
				data.clearType = (PanelConditionData.EClearType)clearType;
				LegendPanelManager.Instance().legendPanelData.conditionData[ i ] = data;

				// Only conditions already marked cleared are added to the manager's clear list;
				// the others are just stored in conditionData.
				if ( data.clearType == PanelConditionData.EClearType.eTYPE_CLEAR )
				{
					LegendPanelManager.Instance().AddClearCondition( data );
				}
			}
		}
	}


	/// <summary>
	/// 機能：カード追加リクエスト
	/// </summary>
	public void RequestXmlAddCard(int cardID, int leaderCard = 0 )
	{
		// The card ID is stored in m_GeneralVal[0] because the reply returns only unique IDs, and
		// the handler needs the card ID to build local cards.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_ADD_CARD)) return; 

		OrderedDictionary server_arg_list = new OrderedDictionary();
		server_arg_list.Add("userID", _GetUserID());
		server_arg_list.Add("password", _GetUserPassword());
		server_arg_list.Add("cardID", cardID);
		server_arg_list.Add("leader", leaderCard);

		// 通信に必要な情報を保存しておく
		m_GeneralVal[0] = cardID;

		string send_xml = _CreateXmlRpcRequest(server_arg_list, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(send_xml, _XmlAnalyzeAddCard));
	}

	/// <summary>
	/// 機能：カード追加レスポンス解析
	/// </summary>
	void _XmlAnalyzeAddCard(string xmlString)
	{		
		// Each value in the reply is read as the unique ID of a created card.
		OrderedDictionary val_array = _AnalyzeSimpleXml(xmlString);
		foreach (DictionaryEntry val in val_array)
		{
			int val_i = Convert.ToInt32(val.Value);

			// 存在しないIDならば、カードを追加する
			if (!m_NetDataManager.playerData.IsUniqueCardIDExist(val_i))
			{
				// IDs already present are skipped, so a reply repeating an owned unique ID adds no
				// duplicate.
				m_NetDataManager.playerData.AddCard((int)m_GeneralVal[0], val_i, 1, 0, 0);
			}
		}
		// The slot is cleared whether or not any card was added.
		m_GeneralVal[0] = 0;		// 初期化しておく
	}



	/// <summary>
	/// 機能：データ更新リクエスト
	/// </summary>
	public void RequestXmlUpdateData()
	{
		// Unlike the other requests, this one reads the user ID and password straight from
		// playerData and also sends the device token and app version.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_UPDATE_DATA)) return; 

		// トラッキング
		TalkingDataManager.Get.OnLogin(m_NetDataManager.playerData.userId.ToString());

		OrderedDictionary server_arg_list = new OrderedDictionary();
		server_arg_list.Add("userID", m_NetDataManager.playerData.userId);
		server_arg_list.Add("passWord", m_NetDataManager.playerData.password);
		server_arg_list.Add("token", Notification.DeviceToken);
		server_arg_list.Add("version", m_NetDataManager.appVersion);

		string send_xml = _CreateXmlRpcRequest(server_arg_list, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(send_xml, _XmlAnalyzeUpdateData));
	}

	/// <summary>
	/// 機能：データ更新レスポンス解析
	/// </summary>
	void _XmlAnalyzeUpdateData(string xmlString)
	{
		// 最初に、ステータスを読み込む
		object[,] val_array = _AnalyzeArrayXml(xmlString, 20);
		// Each row overwrites the same playerData fields, so with more than one row, the last row
		// wins.
		for (int i = 0; i < val_array.GetLength(0); ++i)
		{
			// プレイヤー情報
			m_NetDataManager.playerData.userName = val_array[i, 0].ToString();
			m_NetDataManager.playerData.level = Convert.ToInt32(val_array[i, 1]);

			m_NetDataManager.playerData.coin = Convert.ToInt32(val_array[i, 2]);
			m_NetDataManager.playerData.coinMax = Convert.ToInt32(val_array[i, 3]);

			// Column 4 is total experience; GetRestExpByTotalExp turns it into the value stored in
			// exp.
			int val_exp = Convert.ToInt32(val_array[i, 4]);
			m_NetDataManager.playerData.exp = m_NetDataManager.playerData.GetRestExpByTotalExp(val_exp);		// ※サーバーからの取得は経験値の合計が帰ってくるので、アプリで取得するときは、ランク×負荷最大値で計算する

			m_NetDataManager.playerData.stamina = Convert.ToInt32(val_array[i, 5]);
			// Maximums are applied as differences, not assigned: if staminaMax is 100 and the
			// server sends 120, AddStaminaMax(20) is called, and 90 would give AddStaminaMax(-10).
			int val_stamina_max = Convert.ToInt32(val_array[i, 6]) - m_NetDataManager.playerData.staminaMax;
			m_NetDataManager.playerData.AddStaminaMax(val_stamina_max);

			// Cost max follows the same rule: server value minus current costMax goes to
			// AddCostMax.
			int val_cost_max = Convert.ToInt32(val_array[i, 7]) - m_NetDataManager.playerData.costMax;
			m_NetDataManager.playerData.AddCostMax(val_cost_max);

			m_NetDataManager.playerData.friend = Convert.ToInt32(val_array[i, 8]);
			// Friend max uses the same difference rule; the friend count itself at column 8 is
			// assigned directly.
			int val_friend_max = Convert.ToInt32(val_array[i, 9]) - m_NetDataManager.playerData.friendMax;
			m_NetDataManager.playerData.AddFriendMax(val_friend_max);

			m_NetDataManager.playerData.friendPoint = Convert.ToInt32(val_array[i, 10]);

			m_NetDataManager.playerData.dia = Convert.ToInt32(val_array[i, 11]);
			m_NetDataManager.playerData.star = Convert.ToInt32(val_array[i, 12]);

			// cardMax is brought up to date here, before the card loop below uses it as its limit,
			// so this block must run first.
			int val_card_max = Convert.ToInt32(val_array[i, 13]) - m_NetDataManager.playerData.cardMax;
			m_NetDataManager.playerData.AddCardMax(val_card_max);

			m_NetDataManager.playerData.latestStage = Convert.ToInt32(val_array[i, 14]);
			m_NetDataManager.playerData.friendOldMax = Convert.ToInt32(val_array[i, 15]);

			m_NetDataManager.playerData.latestArea = Convert.ToInt32(val_array[i, 16]);
			m_NetDataManager.playerData.inviteId = val_array[i, 17].ToString();

			m_NetDataManager.playerData.levelMax = Convert.ToInt32(val_array[i, 18]);

			// The selected deck number read here is saved and restored around the deck reset
			// further down.
			m_NetDataManager.deckDataManager.selectedDeckNum = Convert.ToInt32(val_array[i, 19]);

			// ぶち込む
			m_NetDataManager.playerData.CalcParam();
		}

		// The six active cards' unique IDs and skill charges are copied before
		// ClearUsingCardInfoAll, because the clear would otherwise lose the charge values;
		// cardDataActive must have at least six entries.
		int[] backupCardID = new int[6];
		int[] backupSkillCharge = new int[6];
		for(int i = 0;i < 6;++i)
		{
			backupCardID[i] = m_NetDataManager.playerData.cardDataActive[i].uniqueId;
			backupSkillCharge[i] = m_NetDataManager.playerData.cardDataActive[i].skillCharge;
		}
		m_NetDataManager.playerData.ClearUsingCardInfoAll();

		// カード情報を読み込む
		val_array = _AnalyzeArrayXml2(xmlString, 6, true, 1);
		// Card rows have 6 columns: unique ID, CSV ID, level, exp, awake and protect.
		for (int i = 0; i < val_array.GetLength(0); ++i)
		{
			// カードの上限まで
			if (i >= m_NetDataManager.playerData.cardMax)
			{
				// Rows at or above cardMax are skipped, not stopped at: with cardMax 50 and 53
				// rows, rows 50 to 52 are dropped.
				continue;
			}

			int uniqueID	= Convert.ToInt32(val_array[i, 0]);
			int csvID		= Convert.ToInt32(val_array[i, 1]);
			int level		= Convert.ToInt32(val_array[i, 2]);
			int exp			= Convert.ToInt32(val_array[i, 3]);
			int awake		= Convert.ToInt32(val_array[i, 4]);
			int protect		= Convert.ToInt32(val_array[i, 5]);

			// A card gets back its saved charge only if its unique ID matches a saved ID that is 0
			// or more; negative saved IDs are treated as empty slots, and with no match the charge
			// is 0.
			int skillCharge = 0;
			for(int j = 0;j < 6;++j)
			{
				if(backupCardID[j] >= 0)
				{
					if(uniqueID == backupCardID[j])
					{
						skillCharge = backupSkillCharge[j];
					}
				}
			}

			// The card goes into slot i, so slot order follows row order in the reply.
			m_NetDataManager.playerData.SetCardInfo(i, uniqueID, csvID, level, exp, awake, protect, skillCharge, false);
		}

		// アイテム情報もクリア
		m_NetDataManager.playerData.itemData.Reset();

		// あるなら読み込む
		if (!_IsAnalyzeNullXml(xmlString))
		{
			// Items are read only when the reply is not an empty value; the item data was already
			// reset, so the player ends with no items in that case.
			val_array = _AnalyzeArrayXml2(xmlString, 3, true, 2);
			for (int i = 0; i < val_array.GetLength(0); ++i)
			{
				int itemId = Convert.ToInt32(val_array[i, 0]);
				int itemNum = Convert.ToInt32(val_array[i, 1]);
				int itemMax = Convert.ToInt32(val_array[i, 2]);

				// 帰ってきた値を設定する
				m_NetDataManager.playerData.itemData.SetItemNum((ItemData.EItemType)ItemData.GetItemIdByServerId(itemId), itemNum);
				// Server item IDs are converted to client item types before both the count and the
				// maximum are stored.
				m_NetDataManager.playerData.itemData.SetItemMax((ItemData.EItemType)ItemData.GetItemIdByServerId(itemId), itemMax);
			}
		}

		// デッキは一度リセット
		int back = m_NetDataManager.deckDataManager.selectedDeckNum;
		// selectedDeckNum is saved before Reset and written back after it, so the selection read
		// from column 19 is kept whatever Reset does to it.
		m_NetDataManager.deckDataManager.Reset();
		m_NetDataManager.deckDataManager.selectedDeckNum = back;

		// デッキ情報
		string xmlStringDeckData = XmlRpcAnalyze.GetArrayString(xmlString, 0);
		// The deck block is the element at index eTYPE_DECK_DATA inside the reply's first array.
		string deckDataString = XmlRpcAnalyze.GetArrayString(xmlStringDeckData, (int)DataBaseHandler.EDataBaseType.eTYPE_DECK_DATA);
		// Exactly five decks are read; the deck block must hold at least five entries.
		string[] deckData = new string[5];
		for (int i = 0; i < 5; ++i)			// デッキ種取り出し
		{
			deckData[i] = XmlRpcAnalyze.GetArrayString(deckDataString, i);
			// Element 1 of each deck entry gives the deck number, and each member is stored under
			// that number, not under the loop index i.
			int deckNum = Convert.ToInt32(XmlRpcAnalyze.GetValueFromArrayString(deckData[i], 1)[0,0]);	// 先に値をもらってくる
			// The member count is the enum value of eDECK_DATA_1_2 plus one, so members are read
			// from index 0 through that value.
			int memberCount = (int)DataBaseHandler.EDeckDataType.eDECK_DATA_1_2 + 1;

			// Member rows have 4 columns: unique ID, card CSV ID, level and skill level. There
			// must be at least memberCount rows.
			object[,] arrayMember = XmlRpcAnalyze.GetValueArrayFromArrayString(deckData[i], 4);
			for(int j = 0;j < memberCount;++j)		// デッキに登録されたメンバー
			{
				int uniqueID	= Convert.ToInt32(arrayMember[j, 0]);
				int csvCardId	= Convert.ToInt32(arrayMember[j, 1]);
				int memberLevel	= Convert.ToInt32(arrayMember[j, 2]);
				int skillLevel = Convert.ToInt32(arrayMember[j, 3]);
				m_NetDataManager.deckDataManager.SetDeckData(deckNum, uniqueID, csvCardId, memberLevel, skillLevel);
			}
		}
	}




	/// <summary>
	/// 機能：全データリセットのリクエスト
	/// </summary>
	public void RequestXmlDebugResetAll()
	{
		// Only the user ID and password are sent; no local data is cleared here.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_DEBUG_RESET_ALL)) return; 
		
		OrderedDictionary server_arg_list = new OrderedDictionary();
		server_arg_list.Add("userID", _GetUserID());
		server_arg_list.Add("password", _GetUserPassword());
		
		string send_xml = _CreateXmlRpcRequest(server_arg_list, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(send_xml, _XmlAnalyzeDebugResetAll));
	}
	
	/// <summary>
	/// 機能：全データリセットのレスポンス解析
	/// </summary>
	void _XmlAnalyzeDebugResetAll(string xmlString)
	{
		// こっちじゃないとリセットじゃない
		if (!_IsBooleanFalse(xmlString))
		{
			// Any reply that is not boolean false counts as success. This is looser than the
			// _IsBooleanTrue check used for dissolve.
			ReconfirmTestUserName();
		}
	}

	/// <summary>
	/// 機能：カードレベル設定のリクエスト
	/// </summary>
	public void RequestXmlDebugCardLevel(int cardUniqueID, int level, int cardNo)
	{
		// The server gets the card's unique ID, while cardNo, an index into playerData.cardData,
		// is kept locally for the reply.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_DEBUG_CARD_LEVEL)) return; 
		
		OrderedDictionary server_arg_list = new OrderedDictionary();
		server_arg_list.Add("userID", _GetUserID());
		server_arg_list.Add("password", _GetUserPassword());
		server_arg_list.Add("uniqueID", cardUniqueID);
		server_arg_list.Add("level", level);

		// 通信に必要な情報を保存しておく
		m_GeneralVal[0] = level;		// レベル
		// Slot 1 holds the array index used by the handler, not the unique ID sent to the server.
		m_GeneralVal[1] = cardNo;		// カード配列番号
		
		string send_xml = _CreateXmlRpcRequest(server_arg_list, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(send_xml, _XmlAnalyzeDebugCardLevel));
	}
	
	/// <summary>
	/// 機能：カードレベル設定のレスポンス解析
	/// </summary>
	void _XmlAnalyzeDebugCardLevel(string xmlString)
	{
		// 経験値
		OrderedDictionary val_array = _AnalyzeSimpleXml(xmlString);
		foreach (DictionaryEntry val in val_array)
		{
			// Each returned value is taken as the card's new exp, and the level stored at request
			// time is written with it.
			int val_i = Convert.ToInt32(val.Value);

			m_NetDataManager.playerData.cardData[(int)m_GeneralVal[1]].level = (int)m_GeneralVal[0];
			m_NetDataManager.playerData.cardData[(int)m_GeneralVal[1]].exp = val_i;
			// CalcParam runs after both level and exp are set, so derived stats use the new pair.
			m_NetDataManager.playerData.cardData[(int)m_GeneralVal[1]].CalcParam();
		}

		// 通信に使用したものは初期化
		m_GeneralVal[0] = 0;
		// Both slots are reset whether or not the reply held any value.
		m_GeneralVal[1] = 0;
	}

	/// <summary>
	/// 機能：コイン設定のリクエスト
	/// </summary>
	public void RequestXmlDebugCoin(int coinNum)
	{
		// The coin count sent is kept in slot 0 so the handler can apply it locally.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_DEBUG_SET_COIN)) return; 
		
		OrderedDictionary server_arg_list = new OrderedDictionary();
		server_arg_list.Add("userID", _GetUserID());
		server_arg_list.Add("password", _GetUserPassword());
		server_arg_list.Add("coinNum", coinNum);
		
		// 通信に必要な情報を保存しておく
		m_GeneralVal[0] = coinNum;

		string send_xml = _CreateXmlRpcRequest(server_arg_list, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(send_xml, _XmlAnalyzeDebugCoin));
	}
	
	/// <summary>
	/// 機能：コイン設定のレスポンス解析
	/// </summary>
	void _XmlAnalyzeDebugCoin(string xmlString)
	{		
		// 設定
		if( ! _IsBooleanFalse(xmlString) ) 
		{
			// The local coin count is set to the requested value only when the reply is not
			// boolean false; nothing from the reply itself is stored.
			m_NetDataManager.playerData.coin = (int)m_GeneralVal[0];
		}
		m_GeneralVal[0] = 0;		// 初期化しておく
	}


	/// <summary>
	/// 機能：ジュエル設定のリクエスト
	/// </summary>
	public void RequestXmlDebugStone(int stoneNum)
	{
		// The requested stone count is clamped before it is sent or stored.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_DEBUG_SET_STONE)) return; 
		
		int stone = stoneNum;
		// Values of 9999 and above become 9999, so 12000 is sent and stored as 9999; lower values,
		// negatives included, pass through unchanged.
		if( stone >= 9999 ) 
		{
			stone = 9999;
		}

		OrderedDictionary server_arg_list = new OrderedDictionary();
		server_arg_list.Add("userID", _GetUserID());
		server_arg_list.Add("password", _GetUserPassword());
		server_arg_list.Add("stoneNum", stone);
		
		// 通信に必要な情報を保存しておく
		m_GeneralVal[0] = stone;

		string send_xml = _CreateXmlRpcRequest(server_arg_list, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(send_xml, _XmlAnalyzeDebugStone));
	}
	
	/// <summary>
	/// 機能：ジュエル設定のレスポンス解析
	/// </summary>
	void _XmlAnalyzeDebugStone(string xmlString)
	{		
		// 設定
		if( ! _IsBooleanFalse(xmlString) ) 
		{
			// The clamped value from the request, not a reply value, is written to dia.
			m_NetDataManager.playerData.dia = (int)m_GeneralVal[0];
		}
		m_GeneralVal[0] = 0;		// 初期化しておく
	}


	/// <summary>
	/// 機能：アイテム設定のリクエスト
	/// </summary>
	public void RequestXmlDebugItem(int itemType, int itemNum)
	{
		if ( ! _RequestXmlInitializeSetting( ENetworkCallType.eNETWORK_CALL_TYPE_DEBUG_SET_ITEM ) ) return;
		
		// The server receives its own item ID converted from the client item type, while slot 0
		// keeps the client type for the local update.
		int type = ItemData.GetServerIdByItemId(itemType);

		OrderedDictionary server_arg_list = new OrderedDictionary();
		server_arg_list.Add("userID", _GetUserID());
		server_arg_list.Add("password", _GetUserPassword());
		server_arg_list.Add("itemType", type);
		server_arg_list.Add("itemNum", itemNum);

		// 通信に必要な情報を保存しておく
		m_GeneralVal[0] = itemType;
		m_GeneralVal[1] = itemNum;

		string send_xml = _CreateXmlRpcRequest(server_arg_list, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(send_xml, _XmlAnalyzeDebugItem));
	}
	
	/// <summary>
	/// 機能：アイテム設定のレスポンス解析
	/// </summary>
	void _XmlAnalyzeDebugItem(string xmlString)
	{

		if( ! _IsBooleanFalse(xmlString) ) 
		{
			// The requested amount is passed to AddItemNum for the client item type saved at
			// request time.
			m_NetDataManager.playerData.itemData.AddItemNum( (ItemData.EItemType)(int)m_GeneralVal[0], (int)m_GeneralVal[1] );
		}
		m_GeneralVal[0] = 0;		// 初期化しておく		
		m_GeneralVal[1] = 0;		// 初期化しておく		


	}

	/// <summary>
	/// 機能：スター設定のリクエスト
	/// </summary>
	public void RequestXmlDebugStar(int star)
	{
		// The star value sent is kept in slot 0 for the handler.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_DEBUG_SET_STAR)) return; 
		
		OrderedDictionary server_arg_list = new OrderedDictionary();
		server_arg_list.Add("userID", _GetUserID());
		server_arg_list.Add("password", _GetUserPassword());
		server_arg_list.Add("star", star);
		
		// 通信に必要な情報を保存しておく
		m_GeneralVal[0] = star;

		string send_xml = _CreateXmlRpcRequest(server_arg_list, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(send_xml, _XmlAnalyzeDebugStar));
	}
	
	/// <summary>
	/// 機能：スター設定のレスポンス解析
	/// </summary>
	void _XmlAnalyzeDebugStar(string xmlString)
	{		
		// 設定
		if( ! _IsBooleanFalse(xmlString) ) 
		{
			// star is set from the request value on any reply that is not boolean false.
			m_NetDataManager.playerData.star = (int)m_GeneralVal[0];
		}
		m_GeneralVal[0] = 0;		// 初期化しておく
	}

	/// <summary>
	/// 機能：フレンドポイント設定のリクエスト
	/// </summary>
	public void RequestXmlDebugFriendPoint(int friendPoint)
	{
		// The friend point value sent is kept in slot 0 for the handler.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_DEBUG_SET_FRIEND_POINT)) return; 
		
		OrderedDictionary server_arg_list = new OrderedDictionary();
		server_arg_list.Add("userID", _GetUserID());
		server_arg_list.Add("password", _GetUserPassword());
		server_arg_list.Add("friendPoint", friendPoint);
		
		// 通信に必要な情報を保存しておく
		m_GeneralVal[0] = friendPoint;

		string send_xml = _CreateXmlRpcRequest(server_arg_list, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(send_xml, _XmlAnalyzeDebugFriendPoint));
	}
	
	/// <summary>
	/// 機能：フレンドポイント設定のレスポンス解析
	/// </summary>
	void _XmlAnalyzeDebugFriendPoint(string xmlString)
	{		
		// 設定
		if( ! _IsBooleanFalse(xmlString) ) 
		{
			// friendPoint is set from the request value on any reply that is not boolean false.
			m_NetDataManager.playerData.friendPoint = (int)m_GeneralVal[0];
		}
		m_GeneralVal[0] = 0;		// 初期化しておく
	}

	/// <summary>
	/// 機能：カード追加リクエスト
	/// </summary>
	public void RequestXmlDebugAddCard(int cardID, int leaderCard = 0)
	{
		// Same request as RequestXmlAddCard, but it goes through the debug add-card call type.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_DEBUG_ADD_CARD)) return; 
		
		OrderedDictionary server_arg_list = new OrderedDictionary();
		server_arg_list.Add("userID", _GetUserID());
		server_arg_list.Add("password", _GetUserPassword());
		server_arg_list.Add("cardID", cardID);
		server_arg_list.Add("leader", leaderCard);
		
		// 通信に必要な情報を保存しておく
		m_GeneralVal[0] = cardID;
		
		string send_xml = _CreateXmlRpcRequest(server_arg_list, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(send_xml, _XmlAnalyzeDebugAddCard));
	}

	/// <summary>
	/// 機能：デバッグカード追加レスポンス解析
	/// </summary>
	void _XmlAnalyzeDebugAddCard(string xmlString)
	{		
		OrderedDictionary val_array = _AnalyzeSimpleXml(xmlString);
		foreach (DictionaryEntry val in val_array)
		{
			int val_i = Convert.ToInt32(val.Value);
			// Unlike _XmlAnalyzeAddCard, there is no existence check here: every returned unique
			// ID is added.
			m_NetDataManager.playerData.AddCard((int)m_GeneralVal[0], val_i, 1, 0, 0);
		}
		m_GeneralVal[0] = 0;		// 初期化しておく
	}

	
	/// <summary>
	/// 機能：ボーナスのクリア日を0に初期化リクエスト
	/// </summary>
	public void RequestXmlDebugClearLoginBonus()
	{
		// Only the user ID and password are sent.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_DEBUG_CLEAR_BONUS)) return; 
		
		OrderedDictionary server_arg_list = new OrderedDictionary();
		server_arg_list.Add("userID", _GetUserID());
		server_arg_list.Add("password", _GetUserPassword());
		
		string send_xml = _CreateXmlRpcRequest(server_arg_list, SERVER_FUNC_NAME[(int)funcCallType]);
		// The reply handler has an empty body, so nothing changes locally after this call.
		StartCoroutine(_ConnectWaitServer(send_xml, _XmlAnalyzeDebugClearLoginBonus));
	}
	
	/// <summary>
	/// 機能：ボーナスのクリア日を0に初期化レスポンス解析
	/// </summary>
	void _XmlAnalyzeDebugClearLoginBonus(string xmlString)
	{
	}

	/// <summary>
	/// 機能：ランク変更リクエスト
	/// </summary>
	public void RequestXmlDebugChangeLevel(int level = 0)
	{
		// The requested level is kept in slot 0 because the reply returns only the experience
		// value.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_DEBUG_CHANGE_LEVEL)) return; 
		
		OrderedDictionary server_arg_list = new OrderedDictionary();
		server_arg_list.Add("userID", _GetUserID());
		server_arg_list.Add("password", _GetUserPassword());
		server_arg_list.Add("level", level);
		
		// 通信に必要な情報を保存しておく
		m_GeneralVal[0] = level;
		
		string send_xml = _CreateXmlRpcRequest(server_arg_list, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(send_xml, _XmlAnalyzeDebugChangeLevel));
	}

	/// <summary>
	/// 機能：ランク変更レスポンス解析
	/// </summary>
	void _XmlAnalyzeDebugChangeLevel(string xmlString)
	{		
		OrderedDictionary val_array = _AnalyzeSimpleXml(xmlString);
		foreach (DictionaryEntry val in val_array)
		{
			// The returned value is total experience, converted with GetRestExpByTotalExp before
			// it is stored.
			int val_i = Convert.ToInt32(val.Value);

			// The level from the request is set before exp so that both fit together when
			// CalcParam(true) runs.
			m_NetDataManager.playerData.level = (int)m_GeneralVal[0];
			m_NetDataManager.playerData.exp = m_NetDataManager.playerData.GetRestExpByTotalExp(val_i);		// ※サーバーからの取得は経験値の合計が帰ってくるので、アプリで取得するときは、ランク×負荷最大値で計算する

			// ぶち込む
			m_NetDataManager.playerData.CalcParam(true);
		}
		// The slot is reset even if the reply held no values.
		m_GeneralVal[0] = 0;		// 初期化しておく
	}

	
	/// <summary>
	/// 機能：バージョン設定リクエスト
	/// </summary>
	public void RequestXmlDebugSetVersion(string setVersion)
	{
		// The version string is forwarded as given; nothing is kept locally.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_DEBUG_SET_VERSION)) return; 
		
		OrderedDictionary server_arg_list = new OrderedDictionary();
		server_arg_list.Add("userID", _GetUserID());
		server_arg_list.Add("password", _GetUserPassword());
		server_arg_list.Add("version", setVersion);
		
		string send_xml = _CreateXmlRpcRequest(server_arg_list, SERVER_FUNC_NAME[(int)funcCallType]);
		// The reply handler has an empty body, so no local version value is updated.
		StartCoroutine(_ConnectWaitServer(send_xml, _XmlAnalyzeDebugSetVersion));
	}
	
	/// <summary>
	/// 機能：バージョン設定レスポンス解析
	/// </summary>
	void _XmlAnalyzeDebugSetVersion(string xmlString)
	{
	}

	/// <summary>
	/// 機能：招待人数設定リクエスト
	/// </summary>
	public void RequestXmlDebugSetInviteNum(int inviteNum)
	{
		// The invite count is sent as given and is not stored locally.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_DEBUG_SET_INVITE_NUM)) return; 
		
		OrderedDictionary server_arg_list = new OrderedDictionary();
		server_arg_list.Add("userID", _GetUserID());
		server_arg_list.Add("password", _GetUserPassword());
		server_arg_list.Add("inviteNum", inviteNum);
		
		string send_xml = _CreateXmlRpcRequest(server_arg_list, SERVER_FUNC_NAME[(int)funcCallType]);
		// The reply handler has an empty body, so the local inviteId and other player data stay as
		// they were.
		StartCoroutine(_ConnectWaitServer(send_xml, _XmlAnalyzeDebugSetInviteNum));
	}
	
	/// <summary>
	/// 機能：招待人数設定レスポンス解析
	/// </summary>
	void _XmlAnalyzeDebugSetInviteNum(string xmlString)
	{
	}
	
}
