/*
 * Sends the friend, invite and ranking requests to the game server as XML-RPC calls and parses
 * each reply into the menu pages and player data. Every public RequestXml method follows the same
 * steps: it returns early when _RequestXmlInitializeSetting refuses, builds an ordered parameter
 * list that starts with the user ID and password, turns it into request text, and starts
 * _ConnectWaitServer with the matching private _XmlAnalyze callback. The callbacks run later, once
 * the reply arrives, and write into MenuManager's friendPage, rankingPage and header, into
 * InviteManager or FriendList, or into m_NetDataManager.playerData. Some requests store values in
 * the shared m_GeneralVal array so that their callback can read them back, so that array must not
 * be overwritten between a request and its reply.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Specialized;
using JsonFx.Json;

public partial class AppNetworkManager : MonoBehaviour
{
	// 招待状の確認をサーバーにリクエスト.
	public void RequestXmlInviteConfirmation(string inviteID) {
		// A false return stops the request before anything is built or sent, so the callback never
		// runs for this call.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_INVITE_CONFIRMATION))
			return;

		// OrderedDictionary keeps insertion order, so the parameters are serialized in the order
		// they are added here.
		OrderedDictionary memberList = new OrderedDictionary();
		memberList.Add("userID", _GetUserID ());
		memberList.Add("password", _GetUserPassword());
		memberList.Add("inviteID", inviteID);
		
		// The server function name is taken from SERVER_FUNC_NAME at the index of funcCallType,
		// read after the initialize call above.
		string xmlRpcRequestStr = _CreateXmlRpcRequest(memberList, SERVER_FUNC_NAME[ (int)this.funcCallType ]);
		// The reply is handled asynchronously: _XmlAnalyzeInviteConfirmation runs only after the
		// coroutine receives the server's answer.
		StartCoroutine(_ConnectWaitServer(xmlRpcRequestStr, _XmlAnalyzeInviteConfirmation));	
	}	
	// 招待状の確認結果を解析.
	private void _XmlAnalyzeInviteConfirmation(string xmlString)
	{
		// 確認の結果
		object[,] simpleXmlTable = _AnalyzeArrayXml(xmlString, 1);
		// Each row of the one-column table carries a result code; the last row processed decides
		// the resultType that is left on the page.
		for (int i=0; i<simpleXmlTable.GetLength(0); i++){
            int result = System.Convert.ToInt32(simpleXmlTable[i,0]);
			// A result of 1 marks the invite ID as already used on the friend page, whichever
			// scene is loaded, as long as MenuManager exists.
			if (result == 1 && MenuManager.Instance()) {
				MenuManager.Instance().friendPage.isInviteIdUsed = true;
			}
            // The result goes to InviteManager only in the "invite" scene; the "menu" scene and
            // any other scene both send it to MenuManager's friend page.
            switch (Application.loadedLevelName) {
                case "menu":
                    if(MenuManager.Instance() != null){
                        // The integer code is cast straight to InviteResultType, so the server's
                        // numbers must match that enum's values.
                        MenuManager.Instance().friendPage.resultType = (InviteResultType)result;
                    }
                    break;
				case "invite":
                    if(InviteManager.Instance() != null){
                        InviteManager.Instance().resultType = (InviteResultType)result;
                    }
                    break;
                default:
					if(MenuManager.Instance() != null){
						MenuManager.Instance().friendPage.resultType = (InviteResultType)result;
					}
                    break;
            }
		}
		// プレゼントカード情報
        if (!_IsAnalyzeNullXmlArray(xmlString, 2))
        {
            // Present card rows are read only when the second array in the reply is not empty;
            // otherwise the card lists are left as they were.
            object[,] simpleXmlTable2 = _AnalyzeArrayXml2(xmlString, 1, true);
            // The target list is reset first, using the same scene choice as above, so the cards
            // added below replace any earlier list instead of joining it.
            switch (Application.loadedLevelName) {
                case "menu":
                    if(MenuManager.Instance() != null){
                        MenuManager.Instance().friendPage.InitPresentCardInfo();
                    }
                    break;
                case "invite":
                    if(InviteManager.Instance() != null){
                        InviteManager.Instance().InitPresentCardInfo();
                    }
                    break;
                default:
                    if(MenuManager.Instance() != null){
                        MenuManager.Instance().friendPage.InitPresentCardInfo();
                    }
                    break;
            }


		    // Each row holds one present card ID, appended in reply order to whichever manager the
		    // scene selects.
		    for (int i=0; i<simpleXmlTable2.GetLength(0); i++){
                int presentCardId = System.Convert.ToInt32(simpleXmlTable2[i,0]);

                switch (Application.loadedLevelName) {
                    case "menu":
                        if(MenuManager.Instance() != null){
                            MenuManager.Instance().friendPage.AddPresentCardInfo(presentCardId);
                        }
                        break;
                    case "invite":
                        if(InviteManager.Instance() != null){
                            InviteManager.Instance().AddPresentCardInfo(presentCardId);
                        }
                        break;
                    default:
                        if(MenuManager.Instance() != null){
                            MenuManager.Instance().friendPage.AddPresentCardInfo(presentCardId);
                        }
                        break;
                }
		    }
        }
        

	}
	
	// 招待リストをサーバーにリクエスト.
	public void RequestXmlInviteList() {
		// Sends only the user ID and password; the invite banner, status and reward table all come
		// back in the reply.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_INVITE_LIST))
			return;

		OrderedDictionary memberList = new OrderedDictionary();
		memberList.Add("userID", _GetUserID ());
		memberList.Add("password", _GetUserPassword());
		
		string xmlRpcRequestStr = _CreateXmlRpcRequest(memberList, SERVER_FUNC_NAME[ (int)this.funcCallType ]);
		StartCoroutine(_ConnectWaitServer(xmlRpcRequestStr, _XmlAnalyzeInviteList));		
	}	
	// 招待リストを解析.
	private void _XmlAnalyzeInviteList(string xmlString)
	{
		// バナー
		object[,] simpleXmlTable = _AnalyzeArrayXml(xmlString, 9);
		// Every row replaces friendPage.bannerData with a new object, so when several rows arrive
		// only the last row's values remain.
		for (int i=0; i<simpleXmlTable.GetLength(0); i++){
            int spriteNumber            = System.Convert.ToInt32(simpleXmlTable[i,0]);
            int infoId            		= System.Convert.ToInt32(simpleXmlTable[i,1]);
			int isUsed					= System.Convert.ToInt32(simpleXmlTable[i,2]);
			string inviteText			= simpleXmlTable[i,3].ToString();               
			int successNum				= System.Convert.ToInt32(simpleXmlTable[i,4]);
			string startDate			= simpleXmlTable[i,5].ToString();               
			string endDate				= simpleXmlTable[i,6].ToString();               
            int presentItemId           = System.Convert.ToInt32(simpleXmlTable[i,7]);
            int presentItemNum          = System.Convert.ToInt32(simpleXmlTable[i,8]);

            MenuManager.Instance().friendPage.bannerData = new BannerData();
            // A positive sprite number becomes a sprite name with an "l" prefix, e.g. 12 gives
            // "l12"; zero or a negative number leaves the name null.
            MenuManager.Instance().friendPage.bannerData.spriteName = spriteNumber > 0 ? "l" + spriteNumber : null;
            // The invite banner always links to an info dialog, unlike the ranking banners, which
            // take their link type from the reply.
            MenuManager.Instance().friendPage.bannerData.linkType = InfoData.EInfoLinkType.eTYPE_INFO_DIALOG;
            MenuManager.Instance().friendPage.bannerData.linkInfoID = infoId;
			// Only a value of exactly 1 counts as used; any other number sets the flag to false.
			MenuManager.Instance().friendPage.isInviteIdUsed = isUsed == 1;
			MenuManager.Instance().friendPage.inviteText = inviteText;
			MenuManager.Instance().friendPage.successNum = successNum;
			MenuManager.Instance().friendPage.startDate = startDate;
			MenuManager.Instance().friendPage.endDate = endDate;
            MenuManager.Instance().friendPage.presentItemId = presentItemId;
            MenuManager.Instance().friendPage.presentItemNum = presentItemNum;
		}
		// 報酬
        if (!_IsAnalyzeNullXmlArray(xmlString, 2))
        {
            // Reward rows are read only when the second array is present; each row has three
            // columns: success count, taken flag and card ID.
            object[,] simpleXmlTable2 = _AnalyzeArrayXml2(xmlString, 3, true);
            // The reward list is cleared before the loop so a new reply never adds onto rewards
            // from an earlier reply.
            MenuManager.Instance().friendPage.InitRewardInfo();
		    for (int i=0; i<simpleXmlTable2.GetLength(0); i++){
                int successNum              = System.Convert.ToInt32(simpleXmlTable2[i,0]);
                int isGet                   = System.Convert.ToInt32(simpleXmlTable2[i,1]);
                int cardId                  = System.Convert.ToInt32(simpleXmlTable2[i,2]);
                
                MenuPageFriend.RewardInfo rewardInfo = new MenuPageFriend.RewardInfo();
                rewardInfo.successNum = successNum;
                // isGet is true only for 1, so any other value shows the reward as not yet taken.
                rewardInfo.isGet = isGet == 1;
                rewardInfo.cardId = cardId;
			    MenuManager.Instance().friendPage.AddRewardInfo(rewardInfo);
		    }
        }
        

	}
	/// <summary>
	/// Requests the ranking top-page data; the reply sets the current and previous ranking IDs that
	/// the other ranking requests take as arguments.
	/// </summary>
	public void RequestXmlRankingTop() {
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_RANKING_TOP))
			return;

		OrderedDictionary memberList = new OrderedDictionary();
		memberList.Add("userID", _GetUserID ());
		memberList.Add("password", _GetUserPassword());
		
		string xmlRpcRequestStr = _CreateXmlRpcRequest(memberList, SERVER_FUNC_NAME[ (int)this.funcCallType ]);
		StartCoroutine(_ConnectWaitServer(xmlRpcRequestStr, _XmlAnalyzeRankingTop));		
	}

	/// <summary>
	/// Reads a nine-column row into rankingPage, creating a fresh bannerData; the reward and
	/// previous-result parsers later write into this same object without creating one.
	/// </summary>
	private void _XmlAnalyzeRankingTop(string xmlString)
	{
		// The columns are, in order: current ranking ID, previous ranking ID, previous-daily flag,
		// total rank, sprite number, link type, link info ID, navigator message ID and alert
		// message ID.
		object[,] simpleXmlTable = _AnalyzeArrayXml(xmlString, 9);
		for (int i=0; i<simpleXmlTable.GetLength(0); i++){
			int currentRankingID          = System.Convert.ToInt32(simpleXmlTable[i,0]);
			int prevRankingID          = System.Convert.ToInt32(simpleXmlTable[i,1]);
			int isExistPrevDailyRanking   = System.Convert.ToInt32(simpleXmlTable[i,2]);
			int totalRankNum              = System.Convert.ToInt32(simpleXmlTable[i,3]);
            int spriteNumber              = System.Convert.ToInt32(simpleXmlTable[i,4]);
            int linkType                  = System.Convert.ToInt32(simpleXmlTable[i,5]);
            int linkInfoID                = System.Convert.ToInt32(simpleXmlTable[i,6]);
			int navigatorMessageId        = System.Convert.ToInt32(simpleXmlTable[i,7]);	
			int alertMessageId            = System.Convert.ToInt32(simpleXmlTable[i,8]);	

            // All writes are skipped when MenuManager is absent, so the reply is then read but not
            // stored anywhere.
            if(MenuManager.Instance()){
                MenuManager.Instance().rankingPage.currentRankingID = currentRankingID;
                MenuManager.Instance().rankingPage.prevRankingID = prevRankingID;
                // Only 1 means a previous daily ranking exists; every other value is false.
                MenuManager.Instance().rankingPage.isExistPrevDailyRanking = isExistPrevDailyRanking == 1 ? true : false;
                MenuManager.Instance().rankingPage.totalRankNum = totalRankNum;
                MenuManager.Instance().rankingPage.bannerData = new BannerData();
                MenuManager.Instance().rankingPage.bannerData.spriteName = spriteNumber > 0 ? "l" + spriteNumber : null;
                // The server's link type number is cast directly to InfoData.EInfoLinkType.
                MenuManager.Instance().rankingPage.bannerData.linkType = (InfoData.EInfoLinkType)linkType;
                MenuManager.Instance().rankingPage.bannerData.linkInfoID = linkInfoID;
                // Both messages come from text IDs resolved through TextData, not from text in the
                // reply.
                MenuManager.Instance().rankingPage.navigatorMessage = TextData.GetTextByID(navigatorMessageId);
                MenuManager.Instance().rankingPage.alertMessage = TextData.GetTextByID(alertMessageId);
            }
		}

	}

	/// <summary>
	/// The six ranking arguments are sent in the order added; rankingType is also kept in
	/// m_GeneralVal[0] for the callback.
	/// </summary>
	public void RequestXmlRankingGet(int rankingID, int rankingType, int visibleType, int offsetType, int offsetNum, int searchNum) {
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_RANKING_GET))
			return;

		OrderedDictionary memberList = new OrderedDictionary();
		memberList.Add("userID", _GetUserID ());
		memberList.Add("password", _GetUserPassword());
		memberList.Add("rankingID", rankingID);
		memberList.Add("rankingType", rankingType);
		memberList.Add("visibleType", visibleType);
        memberList.Add("offsetType", offsetType);
        memberList.Add("offsetNum", offsetNum);
        memberList.Add("searchNum", searchNum);
		
		// _XmlAnalyzeRankingGet reads this slot to decide which rank field to fill, so it must
		// still hold this value when the reply arrives.
		m_GeneralVal[0] = rankingType;
		string xmlRpcRequestStr = _CreateXmlRpcRequest(memberList, SERVER_FUNC_NAME[ (int)this.funcCallType ]);
		StartCoroutine(_ConnectWaitServer(xmlRpcRequestStr, _XmlAnalyzeRankingGet));		
	}
	/// <summary>
	/// Parses a six-column header row, then the list of ranking entries, then a list of edge
	/// levels, resetting each page list before filling it.
	/// </summary>
	private void _XmlAnalyzeRankingGet(string xmlString)
	{
		// Header columns: navigator message ID, rank, friend-ranking flag, period start, period
		// end and edge type.
		object[,] simpleXmlTable = _AnalyzeArrayXml(xmlString, 6);
		for (int i=0; i<simpleXmlTable.GetLength(0); i++){
			int navigatorMessageId			= System.Convert.ToInt32(simpleXmlTable[i,0]);
			int rankingNum          		= System.Convert.ToInt32(simpleXmlTable[i,1]);
			int isAbleFriendRanking     	= System.Convert.ToInt32(simpleXmlTable[i,2]);
			string periodStart          		= simpleXmlTable[i,3].ToString();
			string periodEnd          		= simpleXmlTable[i,4].ToString();
			int edgeType          			= System.Convert.ToInt32(simpleXmlTable[i,5]);

            if(MenuManager.Instance()){
                MenuManager.Instance().rankingPage.navigatorMessage = TextData.GetTextByID(navigatorMessageId);
                // With rankingType 2 the rank is stored as totalRankNum; any other type, e.g. 1,
                // stores it as dailyRankNum.
                if ((int)m_GeneralVal[0] == 2)
				    MenuManager.Instance().rankingPage.totalRankNum = rankingNum;
                else
                    MenuManager.Instance().rankingPage.dailyRankNum = rankingNum;
                MenuManager.Instance().rankingPage.isAbleFriendRanking = isAbleFriendRanking == 1;
                MenuManager.Instance().rankingPage.periodStart = periodStart;
                MenuManager.Instance().rankingPage.periodEnd = periodEnd;
                // The edge type integer is cast directly to MenuPageRanking.EEdgeType.
                MenuManager.Instance().rankingPage.edgeType = (MenuPageRanking.EEdgeType)edgeType;
            }
		}
        // The entry list is reset even when the reply holds no entries, so an empty reply leaves
        // an empty list rather than stale rows.
        if(MenuManager.Instance()){
		    MenuManager.Instance().rankingPage.InitRankingParam();
        }
		// ランキング情報
        if (!_IsAnalyzeNullXml(xmlString))
        {
            // Each entry row has eight columns, mapped in order onto a new RankingParam.
            object[,] simpleXmlTable2 = _AnalyzeArrayXml2(xmlString, 8, true);
            for (int i=0; i<simpleXmlTable2.GetLength(0); i++){
                
                MenuPageRanking.RankingParam rankingParam = new MenuPageRanking.RankingParam();
                rankingParam.rankingNum = System.Convert.ToInt32(simpleXmlTable2[i,0]);
                rankingParam.userName = simpleXmlTable2[i,1].ToString();
                rankingParam.userLevel = System.Convert.ToInt32(simpleXmlTable2[i,2]);
                rankingParam.rankingPoint = System.Convert.ToInt32(simpleXmlTable2[i,3]);
                rankingParam.unitTextId = System.Convert.ToInt32(simpleXmlTable2[i,4]);
                rankingParam.prevRankingNum = System.Convert.ToInt32(simpleXmlTable2[i,5]);
                rankingParam.cardId = System.Convert.ToInt32(simpleXmlTable2[i,6]);
                rankingParam.cardLevel = System.Convert.ToInt32(simpleXmlTable2[i,7]);
				// A unit text ID of 0 is replaced by the fixed ID 190414, so every entry has a
				// nonzero unit text ID.
				if (rankingParam.unitTextId == 0)
					rankingParam.unitTextId = 190414;
                if(MenuManager.Instance()){
			        MenuManager.Instance().rankingPage.AddRankingParam(rankingParam);
                }
            }
        }
        // The edge list is reset just like the entry list, before any edge rows are read.
        if(MenuManager.Instance()){
		    MenuManager.Instance().rankingPage.InitEdgeList();
        }
        // 線情報取得
        if (!_IsAnalyzeNullXml(xmlString))
        {
            // Edge levels come from a one-column table and are kept as strings, added in reply
            // order.
            object[,] simpleXmlTable3 = _AnalyzeArrayXml2(xmlString, 1, true, 1);
		    for (int i=0; i<simpleXmlTable3.GetLength(0); i++)
		    {
                string edgeLevel = simpleXmlTable3[i,0].ToString();
                if(MenuManager.Instance()){
					MenuManager.Instance().rankingPage.AddEdgeList(edgeLevel);
                }
            }
        }
	}


	/// <summary>
	/// Requests the reward table of a ranking; rankingType is kept in m_GeneralVal[0] for the
	/// callback, as in RequestXmlRankingGet.
	/// </summary>
	public void RequestXmlRankingReward(int rankingID, int rankingType) {
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_RANKING_REWARD))
			return;

		OrderedDictionary memberList = new OrderedDictionary();
		memberList.Add("userID", _GetUserID ());
		memberList.Add("password", _GetUserPassword());
		memberList.Add("rankingID", rankingID);
		memberList.Add("rankingType", rankingType);

		// The reward callback compares this slot with 1 to choose between the daily and total rank
		// fields.
		m_GeneralVal[0] = rankingType;
		string xmlRpcRequestStr = _CreateXmlRpcRequest(memberList, SERVER_FUNC_NAME[ (int)this.funcCallType ]);
		StartCoroutine(_ConnectWaitServer(xmlRpcRequestStr, _XmlAnalyzeRankingReward));		
	}
	/// <summary>
	/// Fills the header, then the reward target ranges, then the rewards that belong to each range,
	/// in that order.
	/// </summary>
	private void _XmlAnalyzeRankingReward(string xmlString)
	{
		// Header columns: navigator message ID, rank, period start, period end, title text ID,
		// sprite number, link type and link info ID.
		object[,] simpleXmlTable = _AnalyzeArrayXml(xmlString, 8);
		for (int i=0; i<simpleXmlTable.GetLength(0); i++){
			int navigatorMessageId			= System.Convert.ToInt32(simpleXmlTable[i,0]);
			int rankingNum          		= System.Convert.ToInt32(simpleXmlTable[i,1]);
			string periodStart          		= simpleXmlTable[i,2].ToString();
			string periodEnd          		= simpleXmlTable[i,3].ToString();
			int titleTextId     			= System.Convert.ToInt32(simpleXmlTable[i,4]);
			int spriteName          		= System.Convert.ToInt32(simpleXmlTable[i,5]);
			int linkType          			= System.Convert.ToInt32(simpleXmlTable[i,6]);
			int linkInfoID          		= System.Convert.ToInt32(simpleXmlTable[i,7]);

            if(MenuManager.Instance()){
                MenuManager.Instance().rankingPage.navigatorMessage = TextData.GetTextByID(navigatorMessageId);
                // Here type 1 stores the rank as dailyRankNum and every other type as
                // totalRankNum; RequestXmlRankingGet's parser instead tests for 2.
                if ((int)m_GeneralVal[0] == 1)
				    MenuManager.Instance().rankingPage.dailyRankNum = rankingNum;
                else
                    MenuManager.Instance().rankingPage.totalRankNum = rankingNum;
                MenuManager.Instance().rankingPage.periodStart = periodStart;
                MenuManager.Instance().rankingPage.periodEnd = periodEnd;
                MenuManager.Instance().rankingPage.titleText = TextData.GetTextByID(titleTextId);
                // This banner takes an "s" prefix, e.g. 5 gives "s5", and writes into the existing
                // bannerData rather than a new one.
                MenuManager.Instance().rankingPage.bannerData.spriteName = spriteName > 0 ? "s" + spriteName : null;
                MenuManager.Instance().rankingPage.bannerData.linkType = (InfoData.EInfoLinkType)linkType;
                MenuManager.Instance().rankingPage.bannerData.linkInfoID = linkInfoID;
            }
		}
        // The reward target list is reset before the target rows below are added.
        if(MenuManager.Instance()){
		    MenuManager.Instance().rankingPage.InitRewardTargetParam();
        }
        // 報酬取得
        object[,] simpleXmlTable2 = _AnalyzeArrayXml2(xmlString, 3, true);
	    // Each target row has an ID and a rank range; startRank and endRank are stored as given,
	    // with no check on their order.
	    for (int i=0; i<simpleXmlTable2.GetLength(0); i++){
            int id = System.Convert.ToInt32(simpleXmlTable2[i,0]);
            int startRank = System.Convert.ToInt32(simpleXmlTable2[i,1]);
            int endRank = System.Convert.ToInt32(simpleXmlTable2[i,2]);
            if(MenuManager.Instance()){
                MenuPageRanking.RewardTargetParam rewardTargetParam = new MenuPageRanking.RewardTargetParam();
                rewardTargetParam.id = id;
                rewardTargetParam.startRank = startRank;
                rewardTargetParam.endRank = endRank;
                // Each target starts with an empty reward list, which the rewards read next can
                // fill.
                rewardTargetParam.rewardInfo = new System.Collections.Generic.List<MenuPageRanking.RewardInfo>();
				MenuManager.Instance().rankingPage.AddRewardTargetParam(rewardTargetParam);
            }
        }
        // 報酬情報取得
        object[,] simpleXmlTable3 = _AnalyzeArrayXml2(xmlString, 4, true, 1);
	    for (int i=0; i<simpleXmlTable3.GetLength(0); i++){
            int id = System.Convert.ToInt32(simpleXmlTable3[i,0]);
            int itemId = System.Convert.ToInt32(simpleXmlTable3[i,1]);
            int type = System.Convert.ToInt32(simpleXmlTable3[i,2]);
            int num = System.Convert.ToInt32(simpleXmlTable3[i,3]);
            if(MenuManager.Instance()){
                MenuPageRanking.RewardInfo rewardInfo = new MenuPageRanking.RewardInfo();
                rewardInfo.itemId = itemId;
                // The reward type number is cast directly to MenuPageRanking.ERewardType.
                rewardInfo.rewardType = (MenuPageRanking.ERewardType)type;
                rewardInfo.num = num;
                MenuManager.Instance().rankingPage.AddRewardInfo(id, rewardInfo);
            }
        }
	}
	/// <summary>
	/// Asks for the user's result in the ranking given by prevRankingID, such as the previous
	/// ranking ID from the ranking top reply.
	/// </summary>
	public void RequestXmlRankingPrevResult(int prevRankingID) {
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_RANKING_PREV_RESULT))
			return;

		OrderedDictionary memberList = new OrderedDictionary();
		memberList.Add("userID", _GetUserID ());
		memberList.Add("password", _GetUserPassword());
		memberList.Add("prevRankingID", prevRankingID);
		
		string xmlRpcRequestStr = _CreateXmlRpcRequest(memberList, SERVER_FUNC_NAME[ (int)this.funcCallType ]);
		StartCoroutine(_ConnectWaitServer(xmlRpcRequestStr, _XmlAnalyzeRankingPrevResult));		
	}
	/// <summary>
	/// Reads a seven-column row with the total rank, daily rank, banner fields and two message IDs,
	/// and writes them into rankingPage.
	/// </summary>
	private void _XmlAnalyzeRankingPrevResult(string xmlString)
	{
		object[,] simpleXmlTable = _AnalyzeArrayXml(xmlString, 7);
		for (int i=0; i<simpleXmlTable.GetLength(0); i++){
			int totalRankNum          		= System.Convert.ToInt32(simpleXmlTable[i,0]);
			int dailyRankNum          		= System.Convert.ToInt32(simpleXmlTable[i,1]);
            int spriteNumber              = System.Convert.ToInt32(simpleXmlTable[i,2]);
            int linkType                  = System.Convert.ToInt32(simpleXmlTable[i,3]);
            int linkInfoID                = System.Convert.ToInt32(simpleXmlTable[i,4]);
			int navigatorMessageId        = System.Convert.ToInt32(simpleXmlTable[i,5]);	
			int alertMessageId            = System.Convert.ToInt32(simpleXmlTable[i,6]);	

            if(MenuManager.Instance()){
                MenuManager.Instance().rankingPage.totalRankNum = totalRankNum;
                MenuManager.Instance().rankingPage.dailyRankNum = dailyRankNum;
                // Like the other banners, 7 gives "l7" and zero or less gives null; the existing
                // bannerData object is updated in place.
                MenuManager.Instance().rankingPage.bannerData.spriteName = spriteNumber > 0 ? "l" + spriteNumber : null;
                MenuManager.Instance().rankingPage.bannerData.linkType = (InfoData.EInfoLinkType)linkType;
                MenuManager.Instance().rankingPage.bannerData.linkInfoID = linkInfoID;
                MenuManager.Instance().rankingPage.navigatorMessage = TextData.GetTextByID(navigatorMessageId);
                MenuManager.Instance().rankingPage.alertMessage = TextData.GetTextByID(alertMessageId);
            }
		}

	}
	/// <summary>
	/// Requests the player's current friend count and friend limits.
	/// </summary>
	public void RequestXmlFriendStatus() {
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_FRIEND_STATUS))
			return;

		OrderedDictionary memberList = new OrderedDictionary();
		memberList.Add("userID", _GetUserID ());
		memberList.Add("password", _GetUserPassword());
		
		string xmlRpcRequestStr = _CreateXmlRpcRequest(memberList, SERVER_FUNC_NAME[ (int)this.funcCallType ]);
		StartCoroutine(_ConnectWaitServer(xmlRpcRequestStr, _XmlAnalyzeFriendStatus));		
	}

	
	/// <summary>
	/// Copies the friend count and limits into playerData, recalculates derived values and
	/// refreshes the header.
	/// </summary>
	private void _XmlAnalyzeFriendStatus(string xmlString)
	{
		object[,] simpleXmlTable = _AnalyzeArrayXml(xmlString, 3);
		for (int i=0; i<simpleXmlTable.GetLength(0); i++){
			int oldFriend          		= System.Convert.ToInt32(simpleXmlTable[i,0]);
			int newFriendMax          		= System.Convert.ToInt32(simpleXmlTable[i,1]);
			int oldFriendMax          		= System.Convert.ToInt32(simpleXmlTable[i,2]);
			
			m_NetDataManager.playerData.friend 		= oldFriend;
			// The new maximum is applied as a difference through AddFriendMax, e.g. a current
			// friendMax of 30 and a reply of 35 passes 5, and a reply of 28 passes -2.
			m_NetDataManager.playerData.AddFriendMax( newFriendMax - m_NetDataManager.playerData.friendMax );
			m_NetDataManager.playerData.friendOldMax 	= oldFriendMax;
			
			// CalcParam runs after all three fields are set so the recalculation sees the updated
			// values, and the header is redrawn afterwards.
			m_NetDataManager.playerData.CalcParam(true);
            if(MenuManager.Instance()){
                MenuManager.Instance().header.UpdateStaminaTextAndBar();
			}
		}
	}
	
	// 友達リストをサーバーにリクエスト.
	// （相手のステータス情報も）
	public void RequestXmlFriendList() {
		// Requests the full friend list along with each friend's card and status data.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_FRIEND_LIST))
			return;

		OrderedDictionary memberList = new OrderedDictionary();
		memberList.Add("userID", _GetUserID ());
		memberList.Add("password", _GetUserPassword());
		
		string xmlRpcRequestStr = _CreateXmlRpcRequest(memberList, SERVER_FUNC_NAME[ (int)this.funcCallType ]);
		StartCoroutine(_ConnectWaitServer(xmlRpcRequestStr, _XmlAnalyzeFriendList));		
	}

	/// <summary>
	/// Builds one InfoMenuPageFriendList per row and gives the same object to both the friend page
	/// and FriendList, then counts pending applications.
	/// </summary>
	private void _XmlAnalyzeFriendList(string xmlString)
	{
		// When the reply holds no array, both lists are created with size 0 and the application
		// count and header badge are left unchanged.
		if (_IsAnalyzeArrayXml(xmlString)){
            object[,] simpleXmlTable = _AnalyzeArrayXml(xmlString, 10, true);
            // Both lists are sized to the row count before the loop, so SetInfoMenuPageFriendList
            // can fill them by index.
            MenuManager.Instance().friendPage.CreateInfoMenuPageFriendList( simpleXmlTable.GetLength(0));
            FriendList.Instance().CreateInfoMenuPageFriendList(simpleXmlTable.GetLength(0));
			int applyNum = 0;
		    for (int i=0; i<simpleXmlTable.GetLength(0); i++){
			    int friendID          = System.Convert.ToInt32(simpleXmlTable[i,0]);
			    int cardID          = System.Convert.ToInt32(simpleXmlTable[i,1]);
			    int cardLevel          = System.Convert.ToInt32(simpleXmlTable[i,2]);
			    int friendLevel          		= System.Convert.ToInt32(simpleXmlTable[i,3]);
			    string friendName          		= simpleXmlTable[i,4].ToString();
			    int lastTime          		= System.Convert.ToInt32(simpleXmlTable[i,5]);
			    int friendState          = System.Convert.ToInt32(simpleXmlTable[i,6]);
			    int skillLevel          = System.Convert.ToInt32(simpleXmlTable[i,7]);
			    int skillExp          = System.Convert.ToInt32(simpleXmlTable[i,8]);
			    int isAbleGreeting    = System.Convert.ToInt32(simpleXmlTable[i,9]);
			
                InfoMenuPageFriendList info = new InfoMenuPageFriendList();
                info.friendID               = friendID;
                info.cardID                 = cardID;
                info.cardLevel              = cardLevel;
                info.friendLevel            = friendLevel;
                info.friendName             = friendName;
                info.lastTime               = lastTime;
                info.friendState            = friendState;
                // The row index is stored on the entry, matching the slot it is placed into below.
                info.index                  = i;
                info.skillLevel             = skillLevel;
                info.skillExp               = skillExp;
                // isAbleGreeting is true for values 0 and 1 and false for 2 or more.
                info.isAbleGreeting         = isAbleGreeting < 2 ? true : false;

                MenuManager.Instance().friendPage.SetInfoMenuPageFriendList(i, info);
                FriendList.Instance().SetInfoMenuPageFriendList(i, info);
				
				// A friend state of 3 is counted into applyNum; the total becomes friendApplyNum
				// and the number on the friend button badge.
				if(friendState == 3){
					applyNum += 1;
				}
		    }
			DataManager.Instance().playerData.friendApplyNum = applyNum;
			MenuManager.Instance().header.SetBallonNum(DataManager.Instance().playerData.friendApplyNum, MenuHeader.EFooterButtonType.eTYPE_FRIEND);
		}else{
            MenuManager.Instance().friendPage.CreateInfoMenuPageFriendList(0);
            FriendList.Instance().CreateInfoMenuPageFriendList(0);
			
		}

	}

	/// <summary>
	/// Sends a greeting to one friend; the reply carries the points earned.
	/// </summary>
	public void RequestXmlFriendHello(int friendID) {
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_FRIEND_HELLO))
			return;

		OrderedDictionary memberList = new OrderedDictionary();
		memberList.Add("userID", _GetUserID ());
		memberList.Add("password", _GetUserPassword());
		memberList.Add("friendID", friendID);
		
		string xmlRpcRequestStr = _CreateXmlRpcRequest(memberList, SERVER_FUNC_NAME[ (int)this.funcCallType ]);
		StartCoroutine(_ConnectWaitServer(xmlRpcRequestStr, _XmlAnalyzeFriendHello));		
	}

	
	/// <summary>
	/// Each value in the reply is read as points, shown on the friend page and added to
	/// friendPoint, so a reply with two entries adds both.
	/// </summary>
	private void _XmlAnalyzeFriendHello(string xmlString)
	{
		OrderedDictionary members = _AnalyzeSimpleXml(xmlString);
		foreach (DictionaryEntry entry in members){
			int point          		= System.Convert.ToInt32(entry.Value);

            MenuManager.Instance().friendPage.SetInfoMenuPageFriendPoint(point);

			m_NetDataManager.playerData.friendPoint += point;
        }
	}

	/// <summary>
	/// Sends from one to five friend IDs in one call; IDs of zero or less are skipped, and the
	/// positions of the kept IDs are stored for the callback.
	/// </summary>
	public void RequestXmlFriendApplyMotion(int friendID1, int friendID2, int friendID3, int friendID4, int friendID5, EFriendCallType callType) {
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_FRIEND_APPLY_MOTION))
			return;

		OrderedDictionary memberList = new OrderedDictionary();
		memberList.Add("userID", _GetUserID ());
		memberList.Add("password", _GetUserPassword());
		memberList.Add("callType", (int)callType);
	
        // OrderedDictionary配列で送るので、スライス表記（pythonでいうところのsample["userID":"password"])と同じようにできるようにしてます。
        OrderedDictionary[] resultList = new OrderedDictionary[]{};	// スライス対象
        int friendValCount = 0;
        // sliceVal records the argument position of each kept ID, e.g. IDs 0, 7, 0, 9, 0 give
        // friendValCount 2 and sliceVal {1, 3, 0, 0, 0}.
        int[] sliceVal = new int[]{0,0,0,0,0};
        int slicePos = 0;
        // Keys keep the argument number, so in the example above the server gets "friendID2" and
        // "friendID4" only.
        OrderedDictionary friendVal = new OrderedDictionary();
        if(friendID1 > 0){
            sliceVal [slicePos] = 0;
            ++slicePos;
            ++friendValCount;
            friendVal.Add ("friendID1", friendID1);
        }
		if(friendID2 > 0){
            sliceVal [slicePos] = 1;
            ++slicePos;
            ++friendValCount;
            friendVal.Add ("friendID2", friendID2);
        }
		if(friendID3 > 0){
            sliceVal [slicePos] = 2;
            ++slicePos;
            ++friendValCount;
            friendVal.Add ("friendID3", friendID3);
        }
		if(friendID4 > 0){
            sliceVal [slicePos] = 3;
            ++slicePos;
            ++friendValCount;
            friendVal.Add ("friendID4", friendID4);
        }
		if(friendID5 > 0){
            sliceVal [slicePos] = 4;
            ++slicePos;
            ++friendValCount;
            friendVal.Add ("friendID5", friendID5);
        }
        // Grows the empty array by one slot and places friendVal in it, giving a single-element
        // array.
        int n = resultList.Length;      // スライスサイズ
        Array.Resize(ref resultList, n + 1);     // 配列のサイズ変更
        resultList[n] = friendVal;      // スライスに値を入れます
	
		// m_GeneralVal[0] holds how many IDs were sent, which is also how many result columns the
		// callback reads.
		m_GeneralVal[0] = friendValCount;
        // With fewer than five IDs, slots 1 and up map each result column to its argument
        // position, e.g. m_GeneralVal[1] = 1 and m_GeneralVal[2] = 3; with all five, column j is
        // position j, so no mapping is stored.
        if(friendValCount < 5){
            for(int i = 0; i < friendValCount; ++i){
		    	m_GeneralVal[i+1] = sliceVal[i];
            }
        }
        
		
		// Uses the array-form request builder so the friend ID dictionary is sent as an array
		// after the ordinary parameters.
		string xmlRpcRequestStr = _CreateXmlRpcArray2Request(memberList, resultList, SERVER_FUNC_NAME[ (int)this.funcCallType ], 1);
		StartCoroutine(_ConnectWaitServer(xmlRpcRequestStr, _XmlAnalyzeFriendApplyMotion));		
	}
	/// <summary>
	/// Reads one result per friend ID sent and reports each one to the friend page at the argument
	/// position it came from.
	/// </summary>
	private void _XmlAnalyzeFriendApplyMotion(string xmlString)
	{
		// The column count is the number of IDs the request stored in m_GeneralVal[0].
		object[,] simpleXmlTable = _AnalyzeArrayXml(xmlString, (int)m_GeneralVal[0]);
		for (int i=0; i<simpleXmlTable.GetLength(0); i++){
			for(int j = 0; j < (int)m_GeneralVal[0]; ++j){
				int result         = System.Convert.ToInt32(simpleXmlTable[i,j]);
                
                CommonDefine.EFriendApplyResult friendApplyResult = (CommonDefine.EFriendApplyResult) result;

                // For the 0, 7, 0, 9, 0 example, column 0 goes to position 1 and column 1 to
                // position 3; with five IDs, column j goes to position j.
                if((int)m_GeneralVal[0] < 5){
				    MenuManager.Instance().friendPage.SetInfoMenuPageFriendResults((int)m_GeneralVal[j+1],  friendApplyResult);
                }else{
                    MenuManager.Instance().friendPage.SetInfoMenuPageFriendResults(j,  friendApplyResult);
                }
			}
		}
		// Clears the first ten slots of m_GeneralVal after all results are handled, so the mapping
		// does not carry over to a later request.
		for(int i = 0; i < 10; ++i){
			m_GeneralVal[i] = 0;
		}
	}

	/// <summary>
	/// Cancels a friend request or friendship with one friend; the reply is a single result code.
	/// </summary>
	public void RequestXmlFriendCancelMotion(int friendID) {
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_FRIEND_CANCEL_MOTION))
			return;

		OrderedDictionary memberList = new OrderedDictionary();
		memberList.Add("userID", _GetUserID ());
		memberList.Add("password", _GetUserPassword());
		memberList.Add("friendID", friendID);
		
		string xmlRpcRequestStr = _CreateXmlRpcRequest(memberList, SERVER_FUNC_NAME[ (int)this.funcCallType ]);
		StartCoroutine(_ConnectWaitServer(xmlRpcRequestStr, _XmlAnalyzeFriendCancelMotion));		
	}
	
	/// <summary>
	/// Each reply value is passed to the friend page as a result code, with no change to player
	/// data.
	/// </summary>
	private void _XmlAnalyzeFriendCancelMotion(string xmlString)
	{
		OrderedDictionary members = _AnalyzeSimpleXml(xmlString);
		foreach (DictionaryEntry entry in members){
			int result          		= System.Convert.ToInt32(entry.Value);

            MenuManager.Instance().friendPage.SetInfoMenuPageFriendResult(result);
        }
	}

	/// <summary>
	/// Accepts a friend application from the given friend.
	/// </summary>
	public void RequestXmlFriendConfirm(int friendID) {
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_FRIEND_CONFIRM))
			return;

		OrderedDictionary memberList = new OrderedDictionary();
		memberList.Add("userID", _GetUserID ());
		memberList.Add("password", _GetUserPassword());
		memberList.Add("friendID", friendID);
		
		string xmlRpcRequestStr = _CreateXmlRpcRequest(memberList, SERVER_FUNC_NAME[ (int)this.funcCallType ]);
		StartCoroutine(_ConnectWaitServer(xmlRpcRequestStr, _XmlAnalyzeFriendConfirm));		
	}
	
	/// <summary>
	/// Every result is shown on the friend page; only a result of 1 also changes player data.
	/// </summary>
	private void _XmlAnalyzeFriendConfirm(string xmlString)
	{
		OrderedDictionary members = _AnalyzeSimpleXml(xmlString);
		foreach (DictionaryEntry entry in members){
			int result          		= System.Convert.ToInt32(entry.Value);

            MenuManager.Instance().friendPage.SetInfoMenuPageFriendResult(result);
			// 成功したら
			if(result == 1){
				// On success the friend count goes up by one before CalcParam recalculates derived
				// values, and the header is then refreshed.
				m_NetDataManager.playerData.friend += 1;
				m_NetDataManager.playerData.CalcParam(true);
                if(MenuManager.Instance()){
                    MenuManager.Instance().header.UpdateStaminaTextAndBar();
                }
			}
        }
	}
	
	/// <summary>
	/// Turns down a friend application from the given friend.
	/// </summary>
	public void RequestXmlFriendDeny(int friendID) {
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_FRIEND_DENY))
			return;

		OrderedDictionary memberList = new OrderedDictionary();
		memberList.Add("userID", _GetUserID ());
		memberList.Add("password", _GetUserPassword());
		memberList.Add("friendID", friendID);
		
		string xmlRpcRequestStr = _CreateXmlRpcRequest(memberList, SERVER_FUNC_NAME[ (int)this.funcCallType ]);
		StartCoroutine(_ConnectWaitServer(xmlRpcRequestStr, _XmlAnalyzeFriendDeny));		
	}
	
	/// <summary>
	/// Each reply value goes to SetInfoMenuPageFriendCancel; nothing in player data is changed.
	/// </summary>
	private void _XmlAnalyzeFriendDeny(string xmlString)
	{
		OrderedDictionary members = _AnalyzeSimpleXml(xmlString);
		foreach (DictionaryEntry entry in members){
			int result          		= System.Convert.ToInt32(entry.Value);

            MenuManager.Instance().friendPage.SetInfoMenuPageFriendCancel(result);
        }
	}
}
