/*
 * Builds XML-RPC requests for quest results, friend applications and event information, sends each
 * through the _ConnectWaitServer coroutine, and parses the reply in a paired _XmlAnalyze callback.
 * Each Request method first calls _RequestXmlInitializeSetting with its call type and stops if
 * that returns false. It then assembles OrderedDictionary structures (credentials first, then any
 * slice arrays), serializes them with a _CreateXmlRpc*Request helper under the SERVER_FUNC_NAME
 * entry chosen by funcCallType, and names its matching callback. The callbacks split the reply by
 * array index and convert each column with Convert. They write the results into m_NetDataManager's
 * player, quest, jackpot and event data, and into ResultManager or MenuManager pages when those
 * instances exist; the quest result callback ends with SaveFunction.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections.Specialized;
using static CommonDefine;

public partial class AppNetworkManager : MonoBehaviour
{
    // クエスト系の処理
    //---------------------------------------------
    //---- クエストリザルト処理 ----
    public void RequestXmlQuestResult( int stageID,
                                       int greenCard, int greenCoin, int greenStar,
                                       int redCard,   int redCoin,   int redStar,
                                       int goldCard,  int goldCoin,  int goldStar )
    {
        // Setup runs before anything else. When it returns false the method leaves at once, so
        // neither the TalkingData mission event nor the request is sent.
        if( !_RequestXmlInitializeSetting( ENetworkCallType.eNETWORK_CALL_TYPE_QUEST_RESULT ) )
        {
            return;
        }

		//Talkingdataへのステージミッション発火
		TalkingDataManager.Get.OnCompleteTDGAMission(ETDMission.STAGE.ToString() + stageID.ToString());

        // １個目の構造体
        OrderedDictionary d1 = new OrderedDictionary();
        // The first structure carries credentials and the IV. Every request method in this class
        // starts its first structure with the same userID and password pair.
        d1.Add( "userID", _GetUserID() );
        d1.Add( "password", _GetUserPassword() );
        // A fresh IV is taken for this request and kept in iv because the coin and dropCoins
        // values below are encoded with this same IV. Only the hex string form goes into the
        // structure.
        byte[] iv = m_NetDataManager.crypt.GetNewIV();
        string strIV = Crypt.ToHexString( iv );      // IV値は、byte配列⇒string型で送信する
        d1.Add( "IV", strIV );

        // 構造体の配列
        OrderedDictionary[] dSlices = new OrderedDictionary[0];

        // ---------- 以下誰に対してのリクエストかによって値が異なるデータ ----------
        //---クエスト関連---
        OrderedDictionary d2 = new OrderedDictionary();
        QuestManager qMgr = m_NetDataManager.questManager;

        d2.Add( "stageID", stageID );
        // Sends questState's underlying enum value plus one, e.g. an enum value of 0 goes out as
        // 1.
        d2.Add( "questState", (int)( qMgr.questState + 1 ) );

        //サイドドロップ コイン
        d2.Add( "sideCoins", qMgr.dropCoinSide );

        // coin and dropCoins go out as encoded strings, while sideCoins above and the logger
        // totals and flags below go out as plain values.
        string outputCryptStr;
        // 現在の追加しているコイン数の情報を送る。
        outputCryptStr = m_NetDataManager.crypt.EncodeForNetwork( m_NetDataManager.playerData.coin, iv );
        d2.Add( "coin", outputCryptStr );

        //ドロップコレクション取得コイン
        outputCryptStr = m_NetDataManager.crypt.EncodeForNetwork( qMgr.dropCoin, iv );
        d2.Add( "dropCoins", outputCryptStr );
        // The three logger totals are read from their singleton instances at the moment the
        // request is built.
        d2.Add( "pgc", PgcLogger.Instance().GetPgcTotalNum() );
        d2.Add( "jpc", JpcLogger.Instance().GetJpcTotalNum() );
        d2.Add( "sjp", SjpLogger.Instance().GetSjpTotalNum() );
        d2.Add( "getExp", m_NetDataManager.questManager.GetExpEnableSkill() );
        d2.Add( "getStar", m_NetDataManager.questManager.GetStarEnableSkill() );
        // The boolean mission result is sent as an int: 1 when cleared, 0 otherwise.
        int missionClear = m_NetDataManager.questManager.IsMissionClear() ? 1 : 0;
        d2.Add( "missionClear", missionClear );

        // Each slice is appended by growing dSlices by one with Array.Resize, so the order of
        // appends fixes the slice order in the request: d2 at index 0, d3 at 1, d4 at 2, then the
        // three card structures at 3 to 5.
        int lastNum = dSlices.Length;
        System.Array.Resize( ref dSlices, lastNum + 1 );
        dSlices[lastNum] = d2;

        // ---------- 以下共通情報 ----------
        OrderedDictionary d3 = new OrderedDictionary();

        //---獲得カード情報---
        d3.Add( "greenCard", greenCard );
        d3.Add( "greenStar", greenStar );
        d3.Add( "greenCoin", greenCoin );
        d3.Add( "redCard", redCard );
        d3.Add( "redStar", redStar );
        d3.Add( "redCoin", redCoin );

        lastNum = dSlices.Length;
        System.Array.Resize( ref dSlices, lastNum + 1 );
        dSlices[lastNum] = d3;

        //---特殊獲得カード情報---
        OrderedDictionary d4 = new OrderedDictionary();

        // クエストでみつけたカードの情報送信
        int findNum = m_NetDataManager.questManager.GetFindCardIdNum();
        // Keys are numbered from zero, e.g. two found cards give findCardID0 and findCardID1. With
        // none, d4 is still appended empty, so the slice positions after it do not shift.
        for( int i = 0; i < findNum; ++i )
        {
            string name = "findCardID" + i;
            d4.Add( name, m_NetDataManager.questManager.GetFindCardId( i ) );
        }
        lastNum = dSlices.Length;
        System.Array.Resize( ref dSlices, lastNum + 1 );
        dSlices[lastNum] = d4;

        //---セットカード情報---
        //---カードレベル情報---
        const int CARD_SET_NUM = 3;
        // cardDataActive must hold at least CARD_SET_NUM entries. Each slot i gets its own
        // structure with keys suffixed by i, e.g. uniqueID2 and skillLv2 for the third card.
        for( int i = 0; i < CARD_SET_NUM; ++i )
        {
            OrderedDictionary d5 = new OrderedDictionary();

            string uniqueIdx = "uniqueID" + i;
            string skillLvUpIdx = "skillLvUp" + i;
            string skillLvIdx = "skillLv" + i;
            string skillExpIdx = "skillExp" + i;
            d5.Add( uniqueIdx, m_NetDataManager.playerData.cardDataActive[i].uniqueId );
            // skillLvUp is sent as 0 for every card; only the level and exp values come from the
            // card data.
            d5.Add( skillLvUpIdx, 0 );

            d5.Add( skillLvIdx, m_NetDataManager.playerData.cardDataActive[i].skillLevel );
            d5.Add( skillExpIdx, m_NetDataManager.playerData.cardDataActive[i].skillExp );

            lastNum = dSlices.Length;
            System.Array.Resize( ref dSlices, lastNum + 1 );
            dSlices[lastNum] = d5;
            
        }

        //---クエストドロップコレクション情報---
        OrderedDictionary[] dItems = new OrderedDictionary[0];

        // Drop items are kept apart from dSlices in a separate dItems array, which the builder
        // sends as a third part.
        int collectionItemNum = 48;
        int dropCnt = 0;
        for( int i = 0; i < collectionItemNum; ++i )
        {
            // Index 0 is never sent, so the loop reports indices 1 to 47 and dropItemNum must have
            // at least 48 entries. Only indices with a positive count produce a structure, e.g.
            // dropItemNum[5] = 3 gives ObjectID5 = 5 and ObjectNum5 = 3.
            if( i > 0 && m_NetDataManager.questManager.dropItemNum[i] > 0 )
            {
                dropCnt ++;

                OrderedDictionary dItem = new OrderedDictionary();

                // 送信
                string objectIdx = "ObjectID"  + i;
                string numIdx    = "ObjectNum" + i;
                dItem.Add( objectIdx, i );
                dItem.Add( numIdx, m_NetDataManager.questManager.dropItemNum[i] );

                lastNum = dItems.Length;
                System.Array.Resize( ref dItems, lastNum + 1 );
                dItems[lastNum] = dItem;
            }
        }
        // When nothing qualified, one entry with ObjectID 1 and ObjectNum 0 is appended, so dItems
        // is never empty when the request is built.
        if( dropCnt <= 0 )
        {
            // ダミー
            OrderedDictionary dItem = new OrderedDictionary();
            dItem.Add( "ObjectID" , 1 );
            dItem.Add( "ObjectNum", 0 );

            lastNum = dItems.Length;
            System.Array.Resize( ref dItems, lastNum + 1 );
            dItems[lastNum] = dItem;
        }

        // The three parts go out in order: d1 as the header, the six slices, then dItems.
        // _XmlAnalyzeQuestResult runs on the reply.
        string request = _CreateXmlRpcArray3Request( d1, dSlices, dItems, SERVER_FUNC_NAME[(int)funcCallType], 1 );
        StartCoroutine( _ConnectWaitServer( request, _XmlAnalyzeQuestResult ) );
    }
	// レスポンスXMLの解析処理(クエスト通常・ボス終了)
	private void _XmlAnalyzeQuestResult( string xmlString )
	{
        // ユーザー基本情報のみ取得
        xmlString = XmlRpcAnalyze.GetArrayString( xmlString, 0 );

		//----------------

        // プレイヤー情報
        object[,] xmlParamArray = XmlRpcAnalyze.GetValueFromArrayString( xmlString, 18 );

        // The 18 player values come from the narrowed reply. Every row overwrites the same player
        // fields, so with several rows the last one wins, and with none the player data keeps its
        // old values.
        for( int i = 0; i < xmlParamArray.GetLength( 0 ); ++i )
        {
            // ユーザーランク
            int userLevel   = System.Convert.ToInt32( xmlParamArray[i, 0] );
            //経験値
            int exp         = System.Convert.ToInt32( xmlParamArray[i, 1] );
            //コイン
            int coin        = System.Convert.ToInt32( xmlParamArray[i, 2] );
            //星
            int star        = System.Convert.ToInt32( xmlParamArray[i, 3] );
            //ダイヤ
            int diamond     = System.Convert.ToInt32( xmlParamArray[i, 4] );
            //スタミナ
            int stamina     = System.Convert.ToInt32( xmlParamArray[i, 5] );
            //次ステージ:新規
            int isNew       = System.Convert.ToInt32( xmlParamArray[i, 6] );
            //次ステージ:クリア済み
            int isClear     = System.Convert.ToInt32( xmlParamArray[i, 7] );
            //フレンド
            int friend      = System.Convert.ToInt32( xmlParamArray[i, 8] );
            //フレンド上限
            int friendMax   = System.Convert.ToInt32( xmlParamArray[i, 9] );
            //フレンド旧上限
            int friendOldMax = System.Convert.ToInt32( xmlParamArray[i, 10] );
            //ジャックポットSNS記録
            double localJackpot = System.Convert.ToDouble( xmlParamArray[i, 11], System.Globalization.CultureInfo.InvariantCulture );
			//ソーシャルジャックポット記録
			double socialJackpot = System.Convert.ToDouble( xmlParamArray[i, 12], System.Globalization.CultureInfo.InvariantCulture );
            // ミッションコンプリート
            int missionComplete = System.Convert.ToInt32( xmlParamArray[i, 13] );
            // ユーザーランク上限
            int levelMax    = System.Convert.ToInt32( xmlParamArray[i, 14] );

            // クリアステージ
            int firstClear  = System.Convert.ToInt32( xmlParamArray[i, 15] );
            int nextStageID = System.Convert.ToInt32( xmlParamArray[i, 16] );
            int reviewStoneState = System.Convert.ToInt32( xmlParamArray[i, 17] );


            // Level, coin, star, diamond and stamina are overwritten with the server values rather
            // than adjusted by a difference.
            m_NetDataManager.playerData.level = userLevel;
            //総経験値から、現在の経験値を逆算。
            m_NetDataManager.playerData.exp = m_NetDataManager.playerData.GetRestExpByTotalExp( exp ); 
            m_NetDataManager.playerData.coin = coin;
            m_NetDataManager.playerData.star = star;
            m_NetDataManager.playerData.dia = diamond;
            m_NetDataManager.playerData.stamina = stamina;

            m_NetDataManager.playerData.friend = friend;
            // friendMax is not assigned directly. The difference between the server value and the
            // local one goes to AddFriendMax, e.g. server 60 and local 50 pass 10, and equal
            // values pass 0.
            m_NetDataManager.playerData.AddFriendMax( friendMax - m_NetDataManager.playerData.friendMax );
            m_NetDataManager.playerData.friendOldMax = friendOldMax;

            // The jackpot records arrive as doubles and are cast to int, which drops any fraction,
            // e.g. 1234.9 becomes 1234.
            m_NetDataManager.jackpotData.jackpotNum = (int)localJackpot;
			m_NetDataManager.jackpotData.socialJackpotNum = (int)socialJackpot;

            // ユーザランク
            m_NetDataManager.playerData.levelMax = levelMax;

            // クリアステージの情報
            if( ResultManager.Instance() )
            {
                // Result-screen fields are set only when a ResultManager instance exists. Flags
                // are read as 1 for true, so any other value, such as 0 or 2, becomes false.
                ResultManager.Instance().resultData.isFirstClear = firstClear == 1;
                ResultManager.Instance().resultData.nextStageInfo.stageID = nextStageID;
                ResultManager.Instance().resultData.nextStageInfo.isNew = isNew == 1;
                ResultManager.Instance().resultData.nextStageInfo.isClear = isClear == 1;
                // Progress is not read from the server here: a cleared next stage shows 100, and
                // any other state shows 0.
                ResultManager.Instance().resultData.nextStageInfo.progressPercent = isClear == 1 ? 100 : 0;
                ResultManager.Instance().resultData.nextStageInfo.isComplete = missionComplete == 2;//1:常世 2:表裏
                // The raw int is cast straight to EReviewStoneState.
                ResultManager.Instance().resultData.reviewStoneState = (ResultData.EReviewStoneState)reviewStoneState;
            }
        }



        //---------------------------------
        

        int cntG,cntR,cntStar,cntCoin;
        // The green and red counters give the next free result slot for each side. They are reset
        // to zero before each later section.
        cntG = cntR = cntStar = cntCoin = 0;

        // カード情報を取得
        if ( (ResultManager.Instance() != null) )
        {
            // overCardNum is cleared before the card and level-up sections add to it, so it counts
            // only cards from this reply.
            ResultManager.Instance().resultData.overCardNum = 0;
        }

        // Section 1 lists obtained cards, four values per row.
        string cardxml = XmlRpcAnalyze.GetArrayString(xmlString,1);
        // カードの情報解析
        object[,] cardxmlParamArray = XmlRpcAnalyze.GetValueArrayFromArrayString( cardxml, 4 );

        // When the card section yields no array, the loop is skipped and no cards are added or
        // counted.
        if (cardxmlParamArray != null)
        {
            for (int i = 0; i < cardxmlParamArray.GetLength(0); ++i)
            {
                // 売却でもらえるコインの値	
                int divide     = System.Convert.ToInt32( cardxmlParamArray[i, 0] );
                //獲得カードのレアリティ
                int getRare    = System.Convert.ToInt32( cardxmlParamArray[i, 1] );
                //獲得カードのデータベース上のカードID
                int getCardID  = System.Convert.ToInt32( cardxmlParamArray[i, 2] );
                //獲得カードのユニークID
                int uniqueID   = System.Convert.ToInt32( cardxmlParamArray[i, 3] );

                // Rows with a rarity or card ID of 0 or less are ignored entirely.
                if (getRare > 0 && getCardID > 0)
                {
                    // The capacity check runs before AddCard. A card that arrives when GetCardNum
                    // already equals or passes cardMax (e.g. 100 held of 100) is counted in
                    // recieveBoxNum and overCardNum, and AddCard is still called for it
                    // afterwards.
                    if (m_NetDataManager.playerData.GetCardNum() >= m_NetDataManager.playerData.cardMax)
                    {
                        m_NetDataManager.playerData.recieveBoxNum += 1;
                        if ((ResultManager.Instance() != null))
                        {
                            ResultManager.Instance().resultData.overCardNum += 1;
                        }
                    }

                    //カード獲得
                    m_NetDataManager.playerData.AddCard(getCardID, getRare, uniqueID, 0, 0 );

                    //　リザルト用 結果格納.この処理は、上のプレイヤーデータより後に呼ばれる前提!
                    if (divide == 1)
                    {
                        // Green (divide 1) and red (divide 2) cards fill separate result slots in
                        // arrival order. Other divide values still add the card but take no slot.
                        // The counter advances even without a ResultManager, so slot numbers
                        // follow the row order.
                        if ((ResultManager.Instance()))
                        {
                            ResultManager.Instance().resultData.setGreenCardIDs(cntG, getCardID);
                        }
                        cntG++;
                    }
                    else if (divide == 2)
                    {
                        if ((ResultManager.Instance()))
                        {
                            ResultManager.Instance().resultData.setRedCardIDs(cntR, getCardID);
                        }
                        cntR++;
                    }
                }
            }
        }

        // スター
        string starxml = XmlRpcAnalyze.GetArrayString(xmlString,2);
        // Stars come from section 2 as divide and amount pairs. Rows with an amount of 0 or less
        // take no slot, e.g. green rows (1,5), (1,0), (1,3) fill green slots 0 and 1 with 5 and 3.
        object[,] starxmlParamArray = XmlRpcAnalyze.GetValueArrayFromArrayString( starxml, 2 );


        // Counters restart at zero, so star slots are numbered independently of card slots.
        cntG = cntR = 0;
        for (int i = 0; i < starxmlParamArray.GetLength(0); ++i)
        {
            // 値取得
            int divide = System.Convert.ToInt32( starxmlParamArray[i, 0] );
            int getNum = System.Convert.ToInt32( starxmlParamArray[i, 1] );

            if (getNum > 0)
            {
                if (divide == 1)
                {
                    if ((ResultManager.Instance() != null))
                    {
                        ResultManager.Instance().resultData.setGreenStars(cntG, getNum);
                    }
                    cntG++;
                }
                else if (divide == 2)
                {
                    if ((ResultManager.Instance() != null))
                    {
                        ResultManager.Instance().resultData.setRedStars(cntR, getNum);
                    }
                    cntR++;
                }
            }
        }

        // コイン
        string coinxml = XmlRpcAnalyze.GetArrayString(xmlString,3);
        // Coins in section 3 use the same pair layout and the same slot rules as stars, again with
        // counters restarted.
        object[,] coinxmlParamArray = XmlRpcAnalyze.GetValueArrayFromArrayString( coinxml, 2 );
            

        cntG = cntR = 0;
        for (int i = 0; i < coinxmlParamArray.GetLength(0); ++i)
        {
            // 値取得
            int divide = System.Convert.ToInt32( coinxmlParamArray[i, 0] );
            int getCoin = System.Convert.ToInt32( coinxmlParamArray[i, 1] );

            if (getCoin > 0)
            {

                if (divide == 1)
                {
                    if ((ResultManager.Instance() != null))
                    {
                        ResultManager.Instance().resultData.setGreenCoins(cntG, getCoin);
                    }
                    cntG++;
                }
                else if (divide == 2)
                {
                    if ((ResultManager.Instance() != null))
                    {
                        ResultManager.Instance().resultData.setRedCoins(cntR, getCoin);
                    }
                    cntR++;
                }
            }
        }

        //-----------

        // アイテム獲得情報
        string itemxml = XmlRpcAnalyze.GetArrayString(xmlString,4);
        // Section 4 lists obtained items as divide and server item ID pairs.
        object[,] itemxmlParamArray = XmlRpcAnalyze.GetValueArrayFromArrayString( itemxml, 2 );

        //エクセルに振ってある、アイテム定義番号に変換する
        cntG = cntR = 0;
        for (int i = 0; i < itemxmlParamArray.GetLength(0); ++i)
        {
            // 値取得
            int divide = System.Convert.ToInt32( itemxmlParamArray[i, 0] );
            int serverItemID = System.Convert.ToInt32( itemxmlParamArray[i, 1] );

            if (serverItemID > 0)
            {
                // Server item IDs are mapped to local item type IDs before use. Each row with a
                // positive ID adds to the inventory whatever its divide value, and only divide 1
                // and 2 also fill result slots.
                int itemTypeID = ItemData.GetItemIdByServerId( serverItemID );
                if (divide == 1)
                {
                    if ((ResultManager.Instance() != null))
                    {
                        ResultManager.Instance().resultData.setGreenItems(cntG, itemTypeID);
                    }
                    cntG++;
                }
                else if (divide == 2)
                {
                    if ((ResultManager.Instance() != null))
                    {
                        ResultManager.Instance().resultData.setRedItems(cntR, itemTypeID);
                    }
                    cntR++;
                }

                // One unit is added per row, so the same item appearing in two rows adds 2.
                m_NetDataManager.playerData.itemData.AddItemNum( (ItemData.EItemType)(itemTypeID), 1 );

            }
        }


        //----------------------------
        if ((ResultManager.Instance()))
        {
            // The bonus card list is emptied before section 5 refills it, so entries from an
            // earlier result do not carry over.
            ResultManager.Instance().resultData.clearCompleteBonusCard();
        }

        //レベルアップコンプリート情報
        string levelupCompleteXml = XmlRpcAnalyze.GetArrayString(xmlString,5);
        // Section 5 rows hold rarity, card ID and level. Rows with a card ID of 0 or less are
        // skipped.
        object[,] levelupCompleteXmlParamArray = XmlRpcAnalyze.GetValueArrayFromArrayString( levelupCompleteXml, 3 );

        for (int i = 0; i < levelupCompleteXmlParamArray.GetLength(0); ++i)
        {
            //獲得カードのレアリティ
            int getRare    = System.Convert.ToInt32( levelupCompleteXmlParamArray[i, 0] );
            //獲得カードのデータベース上のカードID
            int getCardID  = System.Convert.ToInt32( levelupCompleteXmlParamArray[i, 1] );
            //獲得カードのレベル
            int getLevel   = System.Convert.ToInt32( levelupCompleteXmlParamArray[i, 2] );

            if (getCardID > 0)
            {
                //---完成メダルで色々あげる対応----
                // リザルト画面に情報を渡しておく
				if ((ResultManager.Instance()))
				{
					// The card record goes to the result screen whether or not the player's box
					// has room.
					CardData cd = new CardData();
					cd.SetCardData(getCardID, getRare, getLevel);
					ResultManager.Instance().resultData.addCompleteBonusCard(cd);
				}
    
                // リザルト画面連続演出をすっ飛ばしている分-追加
                if( m_NetDataManager.playerData.GetCardNum() >= m_NetDataManager.playerData.cardMax )
                {
                    // Unlike the card section, a bonus card that arrives at or above cardMax is
                    // only counted toward recieveBoxNum and overCardNum and is not added. Below
                    // the cap it is added only when its rarity is positive.
                    m_NetDataManager.playerData.recieveBoxNum += 1;
                    if ((ResultManager.Instance() != null))
                    {
                        ResultManager.Instance().resultData.overCardNum += 1;
                    }
                }
                else if( getRare > 0 ) // -追加
                {
                    //カード獲得
                    m_NetDataManager.playerData.AddCard(getCardID, getRare, getLevel, 0, 0 );
                }

            }
        }

        //リザルトキャンペーンボタン
        string panelXml = XmlRpcAnalyze.GetArrayString(xmlString,6);
        // Section 6 is optional. When it is absent, the result gets a default PanelButtonData.
        // When it is present, each row replaces panelButtonData, so only the last row's values
        // remain.
        if (panelXml != null)
        {
            object[,] panelXmlParamArray = XmlRpcAnalyze.GetValueArrayFromArrayString( panelXml, 4 );

            for (int i = 0; i < panelXmlParamArray.GetLength(0); ++i)
            {
                int categoryID      = System.Convert.ToInt32( panelXmlParamArray[i, 0] );
                int adID            = System.Convert.ToInt32( panelXmlParamArray[i, 1] );
                int imgID           = System.Convert.ToInt32( panelXmlParamArray[i, 2] );
                int linkType        = System.Convert.ToInt32( panelXmlParamArray[i, 3] );
                if ((ResultManager.Instance() != null))
                {
                    ResultManager.Instance().resultData.panelButtonData = new PanelButtonData();
                    ResultManager.Instance().resultData.panelButtonData.SetParam( categoryID, adID, imgID, linkType );
                }
            }
        }
        else
        {
            if ((ResultManager.Instance() != null))
            {
                ResultManager.Instance().resultData.panelButtonData = new PanelButtonData();
            }
        }

        //帝王カード コイン倍率
        string rankInfoxml = XmlRpcAnalyze.GetArrayString(xmlString,7);
        // Section 7 holds six values per row: the coin rate followed by five ranking values.
        object[,] rankInfoxmlParamArray = XmlRpcAnalyze.GetValueFromArrayString( rankInfoxml, 6 );

        // Starts at 0, which is what coinSpecialRate receives when the section has no rows.
        float specialCoinRate  = 0;
        for (int i = 0; i < rankInfoxmlParamArray.GetLength(0); ++i)
        {
            //コイン倍率
            specialCoinRate    = System.Convert.ToInt32( rankInfoxmlParamArray[i, 0] );
            //ランキングアップ
            int rankPointUp      = System.Convert.ToInt32( rankInfoxmlParamArray[i, 1] );
            //日間順位
            int rankNumDaily    = System.Convert.ToInt32( rankInfoxmlParamArray[i, 2] );
            //日間貢献
            int rankPointD      = System.Convert.ToInt32( rankInfoxmlParamArray[i, 3] );
            //総合順位
            int rankNumTotal    = System.Convert.ToInt32( rankInfoxmlParamArray[i, 4] );
            //総合貢献
            int rankPointT      = System.Convert.ToInt32( rankInfoxmlParamArray[i, 5] );

            // The rate column was read as an int and is divided by 100 here, e.g. 150 becomes 1.5.
            // The value left after the loop becomes coinSpecialRate, and SaveFunction then runs
            // once all of the reply's updates are in place.
            specialCoinRate = specialCoinRate / 100f;

            if ((ResultManager.Instance() != null))
            {
                // Ranking values are stored unchanged. As in the other sections, later rows
                // overwrite earlier ones.
                ResultManager.Instance().resultData.rankNumDaily = rankNumDaily;
                ResultManager.Instance().resultData.rankNumTotal = rankNumTotal;
                ResultManager.Instance().resultData.rankPointDaily = rankPointD;
                ResultManager.Instance().resultData.rankPointTotal = rankPointT;
                ResultManager.Instance().resultData.rankPointUp = rankPointUp;
            }
        }
        //特殊なコイン倍率
        m_NetDataManager.questManager.coinSpecialRate = specialCoinRate;

        //--------------------------------
        SaveFunction();

    }


    //---- 友達申請 ----
	public void RequestXmlQuestApplyFriend( int friendID,EFriendCallType callType )
    {
        // As in the other requests here, a setup failure ends the method before anything is built.
        if( !_RequestXmlInitializeSetting( ENetworkCallType.eNETWORK_CALL_TYPE_QUEST_APPLY_FRIEND ) )
        {
            return;
        }

        // １個目の構造体
        OrderedDictionary d1 = new OrderedDictionary();
        d1.Add( "userID", _GetUserID() );
        d1.Add( "password", _GetUserPassword() );
        
		//フレンド申請コールタイプの登録
		d1.Add( "callType", (int)callType );

        // 構造体の配列
        OrderedDictionary[] dSlices = new OrderedDictionary[0];

        // ---------- 以下誰に対してのリクエストかによって値が異なるデータ ----------
        //---クエスト関連---
        OrderedDictionary d2 = new OrderedDictionary();
        // friendID is sent only when positive. Otherwise d2 is appended empty, so the request
        // still has one slice.
        if( friendID > 0 )
        {
            // 申請相手を明示的に送る時の設定
            d2.Add( "friendID", friendID );
        }
        int lastNum = dSlices.Length;
        System.Array.Resize( ref dSlices, lastNum + 1 );
        dSlices[lastNum] = d2;

        // Uses the two-part builder: d1 and the single slice, with no item array.
        string request = _CreateXmlRpcArray2Request(d1, dSlices, SERVER_FUNC_NAME[(int)funcCallType], 1); 
        StartCoroutine( _ConnectWaitServer( request, _XmlAnalyzeQuestApplyFriend ) );
    }
	// レスポンスXMLの解析処理(クエストフレンド申請)
	private void _XmlAnalyzeQuestApplyFriend( string xmlString )
	{
        // 友達解析情報の取得
        object[,] xmlParamArray = _AnalyzeArrayXml(xmlString, 5, false /* 文字列のエスケープ */, 1, false);

        // Five values per row are requested, but only the first, the apply result, is used.
        for (int i = 0; i < xmlParamArray.GetLength(0); ++i)
        {
            int result = System.Convert.ToInt32( xmlParamArray[i, 0] );
            EFriendApplyResult type = (EFriendApplyResult)result;
            QuestManager qm = m_NetDataManager.questManager;

            // Only the two error results change state. They set funcError and build
            // originalMessage from coop_name, a line break and the matching localized text. Any
            // other result leaves both fields as they were.
            if( type == EFriendApplyResult.eFRIEND_APPLY_RESULT_ERROR1 )
            {
                funcError = true;
                originalMessage = qm.coopInfo.coop_name + "\n" +TextData.GetTextByID( TEXT_ID_FRIEND_ERROR1 );
            }
            else if( type == EFriendApplyResult.eFRIEND_APPLY_RESULT_ERROR2 )
            {
                funcError = true;
                originalMessage = qm.coopInfo.coop_name + "\n" +TextData.GetTextByID( TEXT_ID_FRIEND_ERROR2 );
            }
        }
        //---------------------------------
	}

    //---------------------------------------------




    // イベント系の処理
    //---------------------------------------------
    //---- イベント詳細情報 ----
    public void RequestXmlEventEnable()
    {
        if( !_RequestXmlInitializeSetting( ENetworkCallType.eNETWORK_CALL_TYPE_EVENT_ENABLE ) )
        {
            return;
        }

        // Sent as a single flat structure holding only the credentials.
        OrderedDictionary outputDictionary = new OrderedDictionary();
        outputDictionary.Add( "userID", _GetUserID() );
        outputDictionary.Add( "password", _GetUserPassword() );

        // _CreateXmlRpcRequest takes one structure, unlike the array builders used by the quest
        // result and friend requests.
        string request = _CreateXmlRpcRequest( outputDictionary, SERVER_FUNC_NAME[(int)funcCallType] );
        StartCoroutine( _ConnectWaitServer( request, _XmlAnalyzeEventEnable ) );
    }
    // レスポンスXMLの解析処理(イベント詳細情報)
    private void _XmlAnalyzeEventEnable( string xmlString )
    {
        // イベント情報
        object[,] xmlParamArray = _AnalyzeArrayXml(xmlString, 1, false /* 文字列のエスケープ */, 1, false);

        // Each row holds one event state value.
        for( int i = 0; i < xmlParamArray.GetLength( 0 ); ++i )
        {
            int eventState = System.Convert.ToInt32( xmlParamArray[i, 0] );

            // Only the three known states change eventData. Any other value leaves isEventHeld and
            // isEventNew unchanged, and with several rows the last recognized state wins.
            if( eventState == (int)CommonDefine.EEventState.eEVENT_STATE_NORMAL_NEW )
            {
                m_NetDataManager.eventData.isEventHeld = true;
                m_NetDataManager.eventData.isEventNew = true;
            }
			else if( eventState == (int)CommonDefine.EEventState.eEVENT_STATE_DAYS_OPEN )
            {
                m_NetDataManager.eventData.isEventHeld = true;
                m_NetDataManager.eventData.isEventNew = false;
            }
            else if( eventState == (int)CommonDefine.EEventState.eEVENT_STATE_NONE )
            {
                m_NetDataManager.eventData.isEventHeld = false;
                m_NetDataManager.eventData.isEventNew = false;
            }
        }

        // InitPanelButtonData runs before the optional button list is read, and it runs even when
        // that list turns out to be absent.
        if( MenuManager.Instance() )
        {
            MenuManager.Instance().questPage.InitPanelButtonData();
        }

        if( _IsAnalyzeNullXml( xmlString ) == false )
        {
            // The button list is read with four values per row, escaping on, and array argument 2
            // instead of the 1 used for the state above. Each row becomes one PanelButtonData
            // appended to the quest page when MenuManager exists.
            object[,] xmlParamButtonArray = _AnalyzeArrayXml(xmlString, 4, true /* 文字列のエスケープ */, 2, false);

            for( int i = 0; i < xmlParamButtonArray.GetLength( 0 ); ++i )
            {
                int categoryID = System.Convert.ToInt32( xmlParamButtonArray[i, 0] );
                int adID = System.Convert.ToInt32( xmlParamButtonArray[i, 1] );
                int imgID = System.Convert.ToInt32( xmlParamButtonArray[i, 2] );
                int linkType = System.Convert.ToInt32( xmlParamButtonArray[i, 3] );
                if( MenuManager.Instance() )
                {
					PanelButtonData btnData = new PanelButtonData();
					btnData.SetParam( categoryID, adID, imgID, linkType );
					MenuManager.Instance().questPage.AddPanelButtonData( btnData );
                }
			}
		}
    }


    //---- イベントエリア情報 ----
    public void RequestXmlEventState()
    {
        if( !_RequestXmlInitializeSetting( ENetworkCallType.eNETWORK_CALL_TYPE_EVENT_STATE ) )
        {
            return;
        }

        OrderedDictionary outputDictionary = new OrderedDictionary();
        outputDictionary.Add( "userID", _GetUserID() );
        outputDictionary.Add( "password", _GetUserPassword() );

        // デバッグ用に、改造値をそこに送信しておきます。私が攻略したいので攻略可能な値にする
        bool openAllDebug = false;
        // The debug override is read only when a DebugMenu instance exists. Otherwise openAllDebug
        // stays false and dayOpenAll is sent as 1; the key is included in every request either
        // way.
        if( DebugMenu.Instance() )
        {
            openAllDebug = (bool)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_EVENT_QUEST, 5 );
        }
        // サーバーの数値では、 開いている数 = 1 開いていない数 = 2です。
        int debugValue = (openAllDebug == false ? 1 : 2);
        outputDictionary.Add("dayOpenAll", debugValue);
        // --- デバッグここまで---

        string request = _CreateXmlRpcRequest( outputDictionary, SERVER_FUNC_NAME[(int)funcCallType] );
        StartCoroutine( _ConnectWaitServer( request, _XmlAnalyzeEventState ) );
    }
    // レスポンスXMLの解析処理(イベントエリア情報)
    private void _XmlAnalyzeEventState( string xmlString )
    {
        // 初期化
        if( MenuManager.Instance() )
        {
            // Event info on the event quest page is initialized before parsing, even when the
            // reply turns out to be empty.
            MenuManager.Instance().eventQuestPage.eventData.InitEventInfo();
        }

        // When _IsAnalyzeNullXml reports an empty reply, nothing else is read and the page keeps
        // its initialized state.
        if( _IsAnalyzeNullXml( xmlString ) == false )
        {
            object[,] xmlParamBannerArray = _AnalyzeArrayXml(xmlString, 1, false /* 文字列のエスケープ */, 1, false);
            for( int i = 0; i < xmlParamBannerArray.GetLength( 0 ); ++i )
            {
                // With several rows, only the last URL stays stored.
                string url = xmlParamBannerArray[i, 0].ToString();
                // バナーURLを保存.本来は、これをxmlのデータジャックで保存しても良いが、
                // イベントバナーを拡張しない限り、ひとつの値しか保存しなくてよいので、dataJackではない(特に移行処理をするのが億劫w)
                m_NetDataManager.infoDataManager.largeBannerData.SetUrl( url );
            }

            // Event rows carry eight values each, read with escaping on and array argument 2. Each
            // row becomes one EventInfo, added to the event quest page when MenuManager exists.
            object[,] xmlParamArray = _AnalyzeArrayXml(xmlString, 8, true /* 文字列のエスケープ */, 2, false);

            for( int i = 0; i < xmlParamArray.GetLength( 0 ); ++i )
            {
				//イベントID(AreaIDの上３ケタ)
				int AreaIDUpp3 = System.Convert.ToInt32( xmlParamArray[i, 0] );
				
                //新規かどうか
				int newFlg = System.Convert.ToInt32( xmlParamArray[i, 1] );
                
                //バナーID
		        int bannerID = System.Convert.ToInt32( xmlParamArray[i, 2] );
                
				//リンクID
				int linkInfoID = System.Convert.ToInt32( xmlParamArray[i, 3] );
                
				//イベント自動開放までの時間
		        int TimeInt = System.Convert.ToInt32( xmlParamArray[i, 4] );
                
            	//リンク種別
				int LinkType = System.Convert.ToInt32( xmlParamArray[i, 5] );
                
				//イベント種別
                int rewardType = System.Convert.ToInt32( xmlParamArray[i, 6] );
                
                //AreaID ... unsigned 32
                int AreaIDLow3 = System.Convert.ToInt32( xmlParamArray[i, 7] );
                
				// イベント情報を取得

                EventInfo eventInfo = new EventInfo();
                eventInfo.areaID = AreaIDUpp3*1000+1;
                eventInfo.eventID = AreaIDUpp3;
                eventInfo.isNew = (newFlg==1)?true:false;
                eventInfo.restMinutes = TimeInt;
				eventInfo.areaID = AreaIDLow3;
                eventInfo.eventType = (EventData.EEventType)rewardType;

                // バナー情報
                eventInfo.bannerData = new BannerData();
                // A positive banner ID becomes a sprite name with an "l" prefix, e.g. 12 gives
                // "l12". An ID of 0 or less leaves spriteName null.
                eventInfo.bannerData.spriteName = bannerID>0?"l" + bannerID:null;
                eventInfo.bannerData.linkType = (InfoData.EInfoLinkType)LinkType;
                eventInfo.bannerData.linkInfoID = linkInfoID;

                if( MenuManager.Instance() )
                {
                    MenuManager.Instance().eventQuestPage.eventData.AddEventInfo( eventInfo );
                }
            }
        }
    }


    //---- イベントエリアクエスト情報 ----
    public void RequestXmlEventQuestState( int eventID, bool isNew = false, int debugStageID = 0 )
    {
        if( !_RequestXmlInitializeSetting( ENetworkCallType.eNETWORK_CALL_TYPE_EVENT_QUEST_STATE ) )
        {
            return;
        }

        OrderedDictionary outputDictionary = new OrderedDictionary();
        outputDictionary.Add( "userID", _GetUserID() );
        outputDictionary.Add( "password", _GetUserPassword() );
        outputDictionary.Add( "eventID", eventID );

        // デバッグにより、送信する追加情報
        int debugStageID2 = 0;
        int debugLapButtonState = 0;
        // Debug values are sent only when a DebugMenu instance exists. Otherwise stageID and
        // lapNum both go out as 0, and the debugStageID argument has no effect.
        if( DebugMenu.Instance() )
        {
            debugStageID2 = debugStageID;

            // 周回デバッグが解除状態の場合、次の周は0とする。
            if( (int)DebugMenu.Instance().eventLapButtonState != (int)DebugMenu.EEventLapButtonState.eSTATE_NONE )
            {
                // lapNum stays 0 while the lap button is in eSTATE_NONE; any other state is sent
                // as its int value.
                debugLapButtonState = (int)DebugMenu.Instance().eventLapButtonState;
            }
        }
        outputDictionary.Add( "stageID", debugStageID2 );   // これはサーバーに直接データを送りつけて、返答を統合する方式。サーバーコードの改変は不要。しかしもう（端レスだが...)
        outputDictionary.Add( "lapNum", debugLapButtonState );   // これはサーバーに直接データを送りつけて、返答を統合する方式。サーバーコードの改変は不要。しかしもう（端レスだが...)

        // The isNew flag is stored in m_GeneralVal[0] as 1 or 0 before the request starts. The
        // reply parser below does not read it.
        m_GeneralVal[0] = (isNew == false ? 0 : 1);

        string request = _CreateXmlRpcRequest( outputDictionary, SERVER_FUNC_NAME[(int)funcCallType] );
        StartCoroutine( _ConnectWaitServer( request, _XmlAnalyzeEventQuestState ) );
    }
    // レスポンスXMLの解析処理(クエストイベント情報)
    private void _XmlAnalyzeEventQuestState( string xmlString )
    {
        // 短縮
        xmlString = XmlRpcAnalyze.GetArrayString( xmlString, 0 );

        // The reply has been narrowed to array element 0. Within it, element 0 holds panel buttons
        // and element 1 holds stage states.
        if( MenuManager.Instance() )
        {
            MenuManager.Instance().eventQuestPage.InitPanelButtonData();
        }


        
        //---------------------- パネルボタンの設定
        string buttonXML = XmlRpcAnalyze.GetArrayString( xmlString, 0 );
        object[,] buttonParamArray = XmlRpcAnalyze.GetValueFromArrayString( buttonXML, 4 );
        
        // When the button section yields no array, no buttons are added after the
        // InitPanelButtonData call above.
        if( buttonParamArray != null )
        {
            for (int i = 0; i < buttonParamArray.GetLength(0); ++i)
            {
                int categoryID = System.Convert.ToInt32( buttonParamArray[i, 0] );
                int adID = System.Convert.ToInt32( buttonParamArray[i, 1] );
                int imgID = System.Convert.ToInt32( buttonParamArray[i, 2] );
                int linkType = System.Convert.ToInt32( buttonParamArray[i, 3] );
                if ((MenuManager.Instance()))
                {
					PanelButtonData btnData = new PanelButtonData();
					btnData.SetParam( categoryID, adID, imgID, linkType );
					MenuManager.Instance().eventQuestPage.AddPanelButtonData( btnData );
                }
            }
        }        

        //================================ クエストステージ結果=============================================
        // プレイヤー情報
        string stateXml = XmlRpcAnalyze.GetArrayString( xmlString, 1 );
        // Unlike the day-state reply, this one gives progressPercent directly and carries no
        // treasure values.
        object[,] stateParamArray = XmlRpcAnalyze.GetValueFromArrayString( stateXml, 4 );

        for( int i = 0; i < stateParamArray.GetLength( 0 ); ++i )
        {
            int progressPercent = System.Convert.ToInt32( stateParamArray[i, 0] );
            int isNew           = System.Convert.ToInt32( stateParamArray[i, 1] );
            int isClear         = System.Convert.ToInt32( stateParamArray[i, 2] );
            int stageId         = System.Convert.ToInt32( stateParamArray[i, 3] );

            QuestStageInfo info = new QuestStageInfo();
            info.progressPercent = progressPercent;
            info.isNew           = isNew == 1;
            info.isClear         = isClear == 1;
            info.stageID         = stageId;
            // All four treasure slots are zeroed, so the stage shows nothing collected for any
            // EQuestGetType.
            info.treasure = new int[4];
            info.treasure[(int)CommonDefine.EQuestGetType.MVP_QUEST]     = 0;
            info.treasure[(int)CommonDefine.EQuestGetType.PERFECT_WAVE]  = 0;
            info.treasure[(int)CommonDefine.EQuestGetType.PERFECT_ALLIES]= 0;
            info.treasure[(int)CommonDefine.EQuestGetType.FAST_CLEAR]    = 0;

            if( MenuManager.Instance() )
            {
				// Each stage is added and then passed to SetDatabaseStage with the area ID of the
				// event selected on the page, so selectedEventInfo must be set before this reply
				// is parsed.
				int eventAreaID = MenuManager.Instance().eventQuestPage.selectedEventInfo.areaID;		// 選択されたイベントのエリアID
                MenuManager.Instance().eventQuestPage.AddStageInfo( info ); 
				MenuManager.Instance().eventQuestPage.SetDatabaseStage( eventAreaID, stageId );
            }
        }
    }
    //---- イベント日別ステージ情報 ----
    public void RequestXmlEventDayState( int[] stageIDs, int eventID )
    {
        // Stops before building anything if setup fails.
        if( !_RequestXmlInitializeSetting( ENetworkCallType.eNETWORK_CALL_TYPE_EVENT_DAY_STATE ) )
        {
            return;
        }

        // １個目の構造体
        OrderedDictionary d1 = new OrderedDictionary();
        d1.Add( "userID", _GetUserID() );
        d1.Add( "password", _GetUserPassword() );

        // デバッグ用に、改造値をそこに送信しておきます。私が攻略したいので攻略可能な値にする
        bool openAllDebug = false;
        // Same debug rule as the event area request: dayOpenAll goes out as 1 unless a DebugMenu
        // instance reports the override as on, which gives 2.
        if( DebugMenu.Instance() )
        {
            openAllDebug = (bool)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_EVENT_QUEST, 5 );
        }
        // サーバーの数値では、 開いている数 = 1 開いていない数 = 2です。
        int debugValue = (openAllDebug == false ? 1 : 2);
        d1.Add("dayOpenAll", debugValue);
        // --- デバッグここまで---


        d1.Add( "eventID", eventID );

        OrderedDictionary[] dSlices = new OrderedDictionary[0];

        OrderedDictionary d2 = new OrderedDictionary();
        // Stage IDs become keys stageID0, stageID1 and so on in array order, e.g. {101, 102} gives
        // stageID0 = 101 and stageID1 = 102. An empty array still sends an empty d2 slice.
        for( int i = stageIDs.Length, n = 0; n < i; ++n )
        {
            string index = "stageID" + n;
            d2.Add( index, stageIDs[n] );
        }

        int lastNum = dSlices.Length;
        System.Array.Resize( ref dSlices, lastNum + 1 );
        dSlices[lastNum] = d2;

        // Sent with the two-part builder: d1 with credentials, debug flag and eventID, then the
        // single stage slice.
        string request = _CreateXmlRpcArray2Request( d1, dSlices, SERVER_FUNC_NAME[(int)funcCallType], 1 );
        StartCoroutine( _ConnectWaitServer( request, _XmlAnalyzeEventDayState ) );
    }
    // レスポンスXMLの解析処理(クエストイベント情報)
    private void _XmlAnalyzeEventDayState( string xmlString )
    {
        // 短縮
        xmlString = XmlRpcAnalyze.GetArrayString( xmlString, 0 );

        // The button section is read exactly as in _XmlAnalyzeEventQuestState; only the stage
        // section differs.
        if( MenuManager.Instance() )
        {
            MenuManager.Instance().eventQuestPage.InitPanelButtonData();
        }


        
        //---------------------- パネルボタンの設定
        string buttonXML = XmlRpcAnalyze.GetArrayString( xmlString, 0 );
        // Four values per row: category, ad, image and link type, each turned into one
        // PanelButtonData.
        object[,] buttonParamArray = XmlRpcAnalyze.GetValueFromArrayString( buttonXML, 4 );
        
        if( buttonParamArray != null )
        {
            for (int i = 0; i < buttonParamArray.GetLength(0); ++i)
            {
                int categoryID = System.Convert.ToInt32( buttonParamArray[i, 0] );
                int adID = System.Convert.ToInt32( buttonParamArray[i, 1] );
                int imgID = System.Convert.ToInt32( buttonParamArray[i, 2] );
                int linkType = System.Convert.ToInt32( buttonParamArray[i, 3] );
                if ((MenuManager.Instance()))
                {
					PanelButtonData btnData = new PanelButtonData();
					btnData.SetParam( categoryID, adID, imgID, linkType );
					MenuManager.Instance().eventQuestPage.AddPanelButtonData( btnData );
                }
            }
        }        

        //================================ クエストステージ結果=============================================
        // プレイヤー情報
        string stateXml = XmlRpcAnalyze.GetArrayString( xmlString, 1 );
        // Stage rows here carry seven values, with the stage ID first and four treasure values
        // last. They are read with GetValueArrayFromArrayString rather than
        // GetValueFromArrayString.
        object[,] stateParamArray = XmlRpcAnalyze.GetValueArrayFromArrayString( stateXml, 7 );

        for( int i = 0; i < stateParamArray.GetLength( 0 ); ++i )
        {

            int stageId         = System.Convert.ToInt32( stateParamArray[i, 0] );
            int isNew           = System.Convert.ToInt32( stateParamArray[i, 1] );
            int isClear         = System.Convert.ToInt32( stateParamArray[i, 2] );
            int t1              = System.Convert.ToInt32( stateParamArray[i, 3] );
            int t2              = System.Convert.ToInt32( stateParamArray[i, 4] );
            int t3              = System.Convert.ToInt32( stateParamArray[i, 5] );
            int t4              = System.Convert.ToInt32( stateParamArray[i, 6] );

            QuestStageInfo info  = new QuestStageInfo();
            info.progressPercent = isClear == 1 ? 100 : 0;	// 進捗度はクリア状態から算出
            info.isNew           = isNew == 1;
            info.isClear         = isClear == 1;
            info.stageID         = stageId;
            // t1 to t4 fill the treasure slots indexed by EQuestGetType, so the four-element array
            // must cover every index those enum values use.
            info.treasure = new int[4];
            info.treasure[(int)CommonDefine.EQuestGetType.MVP_QUEST]     = t1;
            info.treasure[(int)CommonDefine.EQuestGetType.PERFECT_WAVE]  = t2;
            info.treasure[(int)CommonDefine.EQuestGetType.PERFECT_ALLIES]= t3;
            info.treasure[(int)CommonDefine.EQuestGetType.FAST_CLEAR]    = t4;

			if( MenuManager.Instance() )
			{
				MenuManager.Instance().eventQuestPage.AddStageInfo( info );
			}
        }
    }
}
