/*
 * Builds XML-RPC requests for event quest calls and applies each reply to the shared net data
 * manager and the scene managers. The calls cover listing helpers, starting a stage, continuing
 * after a loss, posting a stage result, and a version and init request. Each Request method runs
 * _RequestXmlInitializeSetting with its call type and stops if that returns false. It then fills
 * an OrderedDictionary whose insertion order fixes the parameter order, serializes it with the
 * function name indexed by funcCallType, and starts _ConnectWaitServer with the matching
 * _XmlAnalyze callback. Data passes from a request to its parser through fields such as
 * m_GeneralVal[0] and m_OneTimeToken, and the parsers read fixed column positions.
 */
using System.Collections.Specialized;
using System.Collections.Generic;
using UnityEngine;

/// RPC通信管理.
public partial class AppNetworkManager : MonoBehaviour
{

    //================================================================================
    // イベントクエスト参戦者リスト取り出し
    //================================================================================
    public void RequestXmlEventQuestCoop(int stageID)
    {
        // Stops before anything is sent when setup for this call type returns false. The function
        // name below is looked up through funcCallType only after this setup has run.
        if( !_RequestXmlInitializeSetting( ENetworkCallType.eNETWORK_CALL_TYPE_EVENT_QUEST_COOP ) ){ return; }

        // Keeps the requested stage on the manager. The reply parser in this file does not read it
        // back.
        m_PlayStageID = stageID;

        // OrderedDictionary keeps insertion order, so the parameters go out as userID, password,
        // stageID in that order.
        OrderedDictionary   dataList = new OrderedDictionary();
                            dataList.Add( "userID", _GetUserID() );
                            dataList.Add( "password", _GetUserPassword() );
                            dataList.Add( "stageID", stageID );

        string reqXmlString = _CreateXmlRpcRequest( dataList, SERVER_FUNC_NAME[(int)funcCallType] );

        // The method returns as soon as the coroutine starts. The helper list is applied later,
        // when _XmlAnalyzeEventQuestCoop receives the reply string.
        StartCoroutine( _ConnectWaitServer( reqXmlString, _XmlAnalyzeEventQuestCoop ) );
    }
    // XMLデータ解析関数(イベントエリアの助っ人リスト取り出し)
    void _XmlAnalyzeEventQuestCoop( string xmlString )
    {
        // カウント取得.
        object[,]   valueList = _AnalyzeArrayXml( xmlString, 10, true, 1, false );
        // The helper selector of the current scene is initialized before any row is added. The
        // result scene uses ResultManager, while the menu scene and every other scene use the
        // event quest page of MenuManager. If the chosen singleton is absent, nothing is created
        // here or added below.
        switch(Application.loadedLevelName)
        {
        case "menu":    // メインメニュー
            if (MenuManager.Instance())
            {
                MenuManager.Instance().eventQuestPage.coopSelect.CreateQuestCoopInfo();
            }
            break;
        case "game_result":    // リザルト
            if (ResultManager.Instance())
            {
                ResultManager.Instance().coopSelect.CreateQuestCoopInfo();
            }
            break;
        default:
            if (MenuManager.Instance())
            {
                MenuManager.Instance().eventQuestPage.coopSelect.CreateQuestCoopInfo();
            }
            break;
        }

        // Each row is read as ten columns in a fixed order. An empty reply adds no helpers but
        // still leaves the selector initialized by the call above.
        for (int i = 0; i < valueList.GetLength(0); i++)
        {
            int     value_0 = System.Convert.ToInt32( valueList[ i, 0 ] );  // 0：coop_id
            int     value_1 = System.Convert.ToInt32( valueList[ i, 1 ] );  // 1：card_id
            int     value_2 = System.Convert.ToInt32( valueList[ i, 2 ] );  // 2：card_level
            int     value_3 = System.Convert.ToInt32( valueList[ i, 3 ] );  // 3：coop_level
            string  value_4 =                 valueList[ i, 4 ].ToString(); // 4：coop_name
            int     value_5 = System.Convert.ToInt32( valueList[ i, 5 ] );  // 5：isHelp
            int     value_6 = System.Convert.ToInt32( valueList[ i, 6 ] );  // 6：friend_point
            int     value_7 = System.Convert.ToInt32( valueList[ i, 7 ] );  // 7：練習中時間(秒)
            int     value_8 = System.Convert.ToInt32( valueList[ i, 8 ] );  // 8：l_skill_level
            int     value_9 = System.Convert.ToInt32( valueList[ i, 9 ] );  // 9：l_skill_exp

            // カスタムデータに指し戻し
            QuestCoopInfo addData = new QuestCoopInfo();

            // Column 5 is not copied into the QuestCoopInfo. It only decides the flag passed to
            // SetQuestCoopInfo below.
            addData.coop_id      = value_0;
            addData.card_id      = value_1;
            addData.card_level   = value_2;
            addData.coop_level   = value_3;
            addData.coop_name    = value_4;
            addData.friend_point = value_6;
            addData.rest_time    = value_7;
            addData.skill_level  = value_8;
            addData.skill_exp    = value_9;

            // A row whose column 5 is 1 is passed with true. Any other value, such as 0 or 2, is
            // passed with false. The same scene switch is repeated so each row reaches the
            // selector that was just initialized.
            if( value_5 == 1 )
            {
                switch(Application.loadedLevelName)
                {
                case "menu":    // メインメニュー
                    if (MenuManager.Instance())
                    {
                        MenuManager.Instance().eventQuestPage.coopSelect.SetQuestCoopInfo( addData, true );
                    }
                    break;
                case "game_result":    // リザルト
                    if (ResultManager.Instance())
                    {
                        ResultManager.Instance().coopSelect.SetQuestCoopInfo( addData, true );
                    }
                    break;
                default:
                    if (MenuManager.Instance())
                    {
                        MenuManager.Instance().eventQuestPage.coopSelect.SetQuestCoopInfo( addData, true );
                    }
                    break;
                }
            }
            else
            {
                // This branch matches the one above except for the false flag passed to
                // SetQuestCoopInfo.
                switch(Application.loadedLevelName)
                {
                case "menu":    // メインメニュー
                    if (MenuManager.Instance())
                    {
                        MenuManager.Instance().eventQuestPage.coopSelect.SetQuestCoopInfo( addData, false );
                    }
                    break;
                case "game_result":    // リザルト
                    if (ResultManager.Instance())
                    {
                        ResultManager.Instance().coopSelect.SetQuestCoopInfo( addData, false );
                    }
                    break;
                default:
                    if (MenuManager.Instance())
                    {
                        MenuManager.Instance().eventQuestPage.coopSelect.SetQuestCoopInfo( addData, false );
                    }
                    break;
                }
            }
        }
    }


    //================================================================================
    // イベントクエストスタート
    //================================================================================
    public void RequestXmlEventQuestStart(int stageID, int coopID, int callFrom = 0)
    {
        // Same early return as the other requests. Nothing below runs, including the mission start
        // call, if setup returns false.
        if( !_RequestXmlInitializeSetting( ENetworkCallType.eNETWORK_CALL_TYPE_EVENT_QUEST_START ) ){ return; }


        // The mission key is the enum name followed by the stage ID, so stage 305 gives EVENT305.
        // RequestXmlEventQuestResult completes a mission built the same way, so both must use the
        // same stage ID.
        TalkingDataManager.Get.OnBeginTDGAMission( ETDMission.EVENT.ToString() + stageID.ToString() );


        OrderedDictionary   dataList = new OrderedDictionary();
                            dataList.Add( "userID",         _GetUserID() );
                            dataList.Add( "password",       _GetUserPassword() );
                            dataList.Add( "stageID",        stageID );
                            dataList.Add( "coopID",         coopID );
        // A token is generated only when none is held. A repeated start, or a continue sent
        // afterwards, reuses the same value until something sets m_OneTimeToken back to null.
        if(m_OneTimeToken == null )
        {
           m_OneTimeToken = _MakeOneTimeToken();
        }
                            dataList.Add( "token",          m_OneTimeToken );
                            // Sends the deck number currently selected in the deck data manager.
                            dataList.Add( "deckNum",        m_NetDataManager.deckDataManager.selectedDeckNum );

        // Without a DebugMenu instance, isDebug stays false and dayOpenAll is sent as 1. It
        // becomes 2 only when the debug clear option reads true.
        bool isDebug = false;
        if( DebugMenu.Instance() )
        {
            isDebug = ( bool )DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_EVENT_QUEST, ( int )DebugMenu.EDebugEventQuestChild.eDEBUG_EVENT_QUEST_CHILD_CLEAR );
        }
        int dayOpenType = ( !isDebug ) ? 1 : 2;
                            dataList.Add( "dayOpenAll",     dayOpenType );

        // callFrom is stored in m_GeneralVal[0] because the parser reads it from there when the
        // reply arrives. The value must still be in place at that point.
        m_GeneralVal[0] = callFrom;

        string reqXmlString = _CreateXmlRpcRequest( dataList, SERVER_FUNC_NAME[(int)funcCallType] );

        StartCoroutine( _ConnectWaitServer( reqXmlString, _XmlAnalyzeEventQuestStart ) );

    }
    // XMLデータ解析関数
    void _XmlAnalyzeEventQuestStart( string xmlString )
    {
        // A callFrom of 1 rebuilds quest data through ResultManager and sets isNextQuestStart. Any
        // other value rebuilds it through the event quest page. If the chosen singleton is
        // missing, nothing is rebuilt and the flag stays unchanged.
        if( ( int )m_GeneralVal[0] == 1 )
        {
            if( ResultManager.Instance() )
            {
                ResultManager.Instance().CreateQuestData();

                m_NetDataManager.questManager.isNextQuestStart = true;
            }
        }
        else
        {
            if(MenuManager.Instance())
            {
                MenuManager.Instance().eventQuestPage.CreateQuestData();
            }
        }

        // These per-run player parameters are reset before any reply data is read. They are
        // therefore cleared even when the reply carries no rows.
        m_NetDataManager.playerData.ResetPoisonParameter();
        m_NetDataManager.playerData.ResetAcceleReloadParameter();
        m_NetDataManager.playerData.ResetMutiShot();
        m_NetDataManager.playerData.ResetJiwaHealParameter();
        m_NetDataManager.playerData.ResetManeManeParameter();

        // ヘッダー
        object[,]   value = XmlRpcAnalyze.GetValueFromArrayString( xmlString, 8 );
        // The header is read as eight columns: stamina, jackpot, social jackpot, friend count,
        // friend max, old friend max, encoded coin and its hash.
        for( int i = 0; i < value.GetLength( 0 ); i ++ )
        {
            int     value_0 = System.Convert.ToInt32(    value[i, 0] );
            // The jackpot values are parsed with the invariant culture so a decimal point reads
            // the same in every locale. They are truncated to int when stored below.
            double  value_1 = System.Convert.ToDouble(   value[i, 1], System.Globalization.CultureInfo.InvariantCulture );
            double  value_2 = System.Convert.ToDouble(   value[i, 2], System.Globalization.CultureInfo.InvariantCulture );
            int     value_3 = System.Convert.ToInt32(    value[i, 3] );
            int     value_4 = System.Convert.ToInt32(    value[i, 4] );
            int     value_5 = System.Convert.ToInt32(    value[i, 5] );
            // Coin arrives as a string with a hash string. It is decoded by
            // crypt.DecodeToIntForNetwork rather than converted directly like the other columns.
            string  value_6 =                    value[i, 6].ToString(); // coin
            string  value_7 =                    value[i, 7].ToString(); // hash

            // enegyHeal更新のため現在のスタミナを保持
            if( MenuManager.Instance() )
            {
                // The stamina held before this reply is copied to the header first, because the
                // lines below overwrite playerData.stamina with column 0.
                MenuManager.Instance().header.prevStaminaNum = m_NetDataManager.playerData.stamina;
            }

            // プレイヤーデータ格納
            m_NetDataManager.playerData.coin         = m_NetDataManager.crypt.DecodeToIntForNetwork(value_6, value_7); 
            // Stamina is taken straight from column 0 of the header row.
            m_NetDataManager.playerData.stamina      = value_0;

            // ジャックポット格納.
            m_NetDataManager.jackpotData.jackpotNum       = ( int )value_1;
            m_NetDataManager.jackpotData.socialJackpotNum = ( int )value_2;

            // 友達の数格納.
            m_NetDataManager.playerData.friend       = value_3;
            m_NetDataManager.playerData.friendMax    = value_4;
            // With several header rows, each row overwrites the previous one, so the last row's
            // values remain.
            m_NetDataManager.playerData.friendOldMax = value_5;
        }



        // 初期化.
        m_NetDataManager.eventData.InitEventParam();
        // isStartEventPlay is cleared together with the event params, so it ends true only if this
        // reply lists an open stage.
        m_NetDataManager.questManager.isStartEventPlay = false;

        // xmlString is narrowed to array 0 of the reply. The day-open list and the special card
        // list below are its sub-arrays 0 and 1.
        xmlString = XmlRpcAnalyze.GetArrayString( xmlString, 0 );

        string stageDayOpenList = XmlRpcAnalyze.GetArrayString( xmlString, 0 );
        // When the day-open list is absent, no event params are added and isStartEventPlay stays
        // false.
        if( stageDayOpenList != null )
        {
            object[,]   dayOpen = XmlRpcAnalyze.GetValueArrayFromArrayString( stageDayOpenList, 3 );
            for( int i = 0; i < dayOpen.GetLength( 0 ); i ++ )
            {
                int     value_0 = System.Convert.ToInt32(    dayOpen[i, 0] );
                int     value_1 = System.Convert.ToInt32(    dayOpen[i, 1] );
                int     value_2 = System.Convert.ToInt32(    dayOpen[i, 2] );


                // Each three-value row is stored as given. Only a third value of exactly 1 marks
                // an open event quest.
                m_NetDataManager.eventData.AddEventParam( value_0, value_1, value_2 );


                // 開放中のイベントクエストがあればフラグを立てる.
                if( value_2 == 1 )
                {
                    // One open row is enough to set the flag. Later closed rows never clear it.
                    m_NetDataManager.questManager.isStartEventPlay = true;
                }
            }
        }

        // Mission data is built after the event params are refilled and before the special card
        // rates are computed.
        m_NetDataManager.questManager.questData.CreateMissionData();
        // Both rates start at 1.0 and each special card row adds its percentages. For example,
        // rows (id, 20, 10) and (id, 30, 0) give a card rate of 1.0 + 0.2 + 0.3 = 1.5 and a coin
        // rate of 1.0 + 0.1 = 1.1.
        float value_cardSpecical = 1.0f;
        float value_coinSpecical = 1.0f;

        // 特撰カードのリストを初期化.
        m_NetDataManager.questManager.ResetSpecialCardIDList();
        // 特撰カード.
        string specialCardCamp = XmlRpcAnalyze.GetArrayString( xmlString, 1 );
        // If the special card list is missing, both rates stay at 1.0 and the ID list stays empty
        // after the reset above.
        if( specialCardCamp != null )
        {
            object[,]   data = XmlRpcAnalyze.GetValueArrayFromArrayString( specialCardCamp, 3 );
            for( int i = 0; i < data.GetLength( 0 ); i ++ )
            {
                int     value_0 = System.Convert.ToInt32(    data[i, 0] );
                int     value_1 = System.Convert.ToInt32(    data[i, 1] );
                int     value_2 = System.Convert.ToInt32(    data[i, 2] );

                // 特撰カードIDを詰める.
                if( value_0 > 0 )
                {
                    // Only positive IDs are kept. A row with ID 0 still adds its percentages to
                    // the rates.
                    m_NetDataManager.questManager.AddSpecialCardID( value_0 );
                }

                // レートを加算.
                value_cardSpecical  += ( ( float )value_1 / 100.0f );
                value_coinSpecical  += ( ( float )value_2 / 100.0f );
            }
        }

        // レートに上限を設ける.
        if( value_cardSpecical >= 99.9f ) { value_cardSpecical = 99.9f; }
        // A total of 10000 percent would give 1.0 + 100.0 = 101.0, which is stored as 99.9.
        if( value_coinSpecical >= 99.9f ) { value_coinSpecical = 99.9f; }

        // These rates are applied after the cap. RequestXmlEventQuestResult's parser later
        // overwrites coinSpecialRate with the boost value from the result reply.
        m_NetDataManager.questManager.attackSpecialRate    = value_cardSpecical;
        m_NetDataManager.questManager.coinSpecialRate      = value_coinSpecical;

        // Saving comes last so that every value updated above is included.
        SaveFunction();
    }


    //================================================================================
    // イベントクエストコンテニュー
    //================================================================================
    public void RequestXmlEventQuestContinue(int stageID)
    {
        // Same early return as the other requests.
        if( !_RequestXmlInitializeSetting( ENetworkCallType.eNETWORK_CALL_TYPE_EVENT_QUEST_CONTINUE ) ){ return; }


        OrderedDictionary   dataList = new OrderedDictionary();
                            dataList.Add( "userID",         _GetUserID() );
                            dataList.Add( "password",       _GetUserPassword() );
                            dataList.Add( "stageID",        stageID);
        // Shares the token field with the start request. A token made there is sent here
        // unchanged.
        if(m_OneTimeToken == null )
        {
           m_OneTimeToken = _MakeOneTimeToken();
        }
                            dataList.Add( "token",          m_OneTimeToken );

        // Only userID, password, stageID and token are sent. The continue request carries no deck
        // or debug values.
        string reqXmlString = _CreateXmlRpcRequest( dataList, SERVER_FUNC_NAME[(int)funcCallType] );

        StartCoroutine( _ConnectWaitServer( reqXmlString, _XmlAnalyzeEventQuestContinue ) );

    }
    // XMLデータ解析関数
    void _XmlAnalyzeEventQuestContinue( string xmlString )
    {
        // ヘッダー
        object[,]   value = _AnalyzeArrayXml( xmlString, 2, false, 1, false );
        // The reply is read as a two-column table, and only row 0, column 1 is used as the new
        // diamond count. The parser expects at least one row.
        int     value_0 = System.Convert.ToInt32(    value[0, 1] );

        m_NetDataManager.playerData.dia         = value_0;
        // HP is restored in full before the six character slots are reset.
        m_NetDataManager.playerData.HpAllRecover();

        // Exactly six character slots of Player.Instance() are visited. Each is returned to its
        // starting card and then revived. This parser relies on Player.Instance() being present.
        for( int i = 0; i < 6; i ++ )
        {
            // 初期位置を、初期カードにする.
            Player.Instance().character[i].ChangeStartingCharacter();

            Player.Instance().character[i].CardReborn();
        }

        // パッシブカードを初期位置に戻す.
        Player.Instance().ResetPassiveCardPosition();

        // アクティブカードの位置を始末.
        DataManager.Instance().playerData.ResetActiveCardPositionType();
    }


    //================================================================================
    // イベントクエストリザルト
    //================================================================================
    public void RequestXmlEventQuestResult(int stageID, int greenCard, int greenCoin, int greenStar, int greenItem, int redCard, int redCoin, int redStar, int redItem, int goldCard, int goldCoin, int goldStar )
    {

        // Same early return. When setup returns false, the mission is not completed and nothing is
        // sent.
        if( !_RequestXmlInitializeSetting( ENetworkCallType.eNETWORK_CALL_TYPE_EVENT_QUEST_RESULT ) ){ return; }



        // Completes the mission under the same key format used by the start request, for example
        // EVENT305.
        TalkingDataManager.Get.OnCompleteTDGAMission( ETDMission.EVENT.ToString() + stageID.ToString() );



        // The top-level parameters are userID, password, lapNum and IV, in that order.
        OrderedDictionary   dataList = new OrderedDictionary();
                            dataList.Add( "userID",         _GetUserID() );
                            dataList.Add( "password",       _GetUserPassword() );


        int     lapNum        = 0;
        // lapNum is 0 unless the debug menu exists and its lap state is something other than NONE.
        // In that case the enum's integer value is sent.
        if( DebugMenu.Instance() && DebugMenu.Instance().eventLapButtonState != DebugMenu.EEventLapButtonState.eSTATE_NONE )
        {
            lapNum = ( int )DebugMenu.Instance().eventLapButtonState;
        }
 
                            dataList.Add( "lapNum",         lapNum );

        // A new IV is taken for this request and sent as hex. The same iv encodes both coin and
        // dropCoins below, so the two must use this one value.
        System.Byte[] iv = m_NetDataManager.crypt.GetNewIV();
        string ivHexString = Crypt.ToHexString( iv );
                            dataList.Add( "IV",             ivHexString );



        // dataList2 grows by one slot per Array.Resize. Its entries are, in order, the stage
        // summary, the bonus counts, the found card IDs and three active card skill entries, six
        // in all.
        OrderedDictionary[] dataList2  = new OrderedDictionary[ 0 ];
        OrderedDictionary dataList2ArrayItem = new OrderedDictionary();

        QuestManager qm = m_NetDataManager.questManager;
                            dataList2ArrayItem.Add( "stageID",          stageID );
                            // The questState enum value is sent plus one, so an enum value of 0
                            // goes out as 1.
                            dataList2ArrayItem.Add( "questState",       ( ( int )qm.questState ) + 1 );
                            dataList2ArrayItem.Add( "sideCoins",        qm.dropCoinSide );
                            string coinEncoded                      = m_NetDataManager.crypt.EncodeForNetwork(m_NetDataManager.playerData.coin, iv);
                            dataList2ArrayItem.Add( "coin",             coinEncoded );

                            string dropCoinEncoded                  = m_NetDataManager.crypt.EncodeForNetwork(qm.dropCoin, iv);
                            dataList2ArrayItem.Add( "dropCoins",        dropCoinEncoded );
                            // The pgc, jpc and sjp values are totals taken from their logger
                            // singletons at the moment this request is built.
                            dataList2ArrayItem.Add( "pgc",              PgcLogger.Instance().GetPgcTotalNum() );
                            dataList2ArrayItem.Add( "jpc",              JpcLogger.Instance().GetJpcTotalNum() );
                            dataList2ArrayItem.Add( "sjp",              SjpLogger.Instance().GetSjpTotalNum() );
                            dataList2ArrayItem.Add( "getExp",           m_NetDataManager.questManager.GetExpEnableSkill() );
                            dataList2ArrayItem.Add( "getStar",         m_NetDataManager.questManager.GetStarEnableSkill() );
                            // The mission-clear bool is sent as 1 or 0.
                            int isMissionClear = m_NetDataManager.questManager.IsMissionClear() ? 1 : 0;
                            dataList2ArrayItem.Add( "missionClear",     isMissionClear );
        int listIndex  = dataList2.Length;
        System.Array.Resize( ref dataList2,   listIndex + 1 );
        dataList2[ listIndex ] = dataList2ArrayItem;


        // The green and red card, star, coin and item counts go into the second entry. Key order
        // follows insertion, not the order of the method parameters.
        OrderedDictionary dataList2Item_1 = new OrderedDictionary();
                            dataList2Item_1.Add( "greenCard",        greenCard );
                            dataList2Item_1.Add( "greenStar",        greenStar );
                            dataList2Item_1.Add( "greenCoin",        greenCoin );
                            dataList2Item_1.Add( "redCard",        redCard );
                            dataList2Item_1.Add( "redStar",        redStar );
                            dataList2Item_1.Add( "redCoin",        redCoin );
                            dataList2Item_1.Add( "greenItem",        greenItem );
                            dataList2Item_1.Add( "redItem",        redItem );
        listIndex = dataList2.Length;
        System.Array.Resize( ref dataList2, listIndex + 1 );
        dataList2[listIndex] = dataList2Item_1;



        OrderedDictionary dataList2Item_2 = new OrderedDictionary();
        // Keys are numbered from 0, so three found cards give findCardID0, findCardID1 and
        // findCardID2. With none found, an empty dictionary is still appended.
        int             maxCount4 = m_NetDataManager.questManager.GetFindCardIdNum();
        for( int i4 = 0; i4 < maxCount4; ++i4 )
        {
            string          strCount = "findCardID" + i4;
            dataList2Item_2.Add( strCount, m_NetDataManager.questManager.GetFindCardId(i4));
        }
        listIndex = dataList2.Length;
        System.Array.Resize( ref dataList2, listIndex + 1 );
        dataList2[listIndex] = dataList2Item_2;



        // One entry is built per active card slot 0 to 2. skillLvUp is always 0, and
        // cardDataActive must hold at least three cards.
        for( int i = 0; i < 3; ++i )
        {
            OrderedDictionary   dataList2Item_4 = new OrderedDictionary();
            string          strCount01 = "uniqueID" + i;
            string          strCount02 = "skillLvUp" + i;
            string          strCount03 = "skillLv" + i;
            string          strCount04 = "skillExp" + i;

            dataList2Item_4.Add( strCount01, m_NetDataManager.playerData.cardDataActive[i].uniqueId );
            dataList2Item_4.Add( strCount02, 0 );
            dataList2Item_4.Add( strCount03, m_NetDataManager.playerData.cardDataActive[i].skillLevel );
            dataList2Item_4.Add( strCount04, m_NetDataManager.playerData.cardDataActive[i].skillExp );

            listIndex  = dataList2.Length;
            System.Array.Resize( ref dataList2,   listIndex + 1 );
            dataList2[ listIndex ] = dataList2Item_4;
        }


        // Dropped items go into their own array, passed as the third array of the request.
        OrderedDictionary[] dataList2Item_5 = new OrderedDictionary[0];


        // Indices 1 to 47 are scanned, and index 0 is excluded by the i5 > 0 test. Only counts
        // above zero are sent, with keys suffixed by the index: index 7 holding 2 gives ObjectID7
        // = 7 and ObjectNum7 = 2.
        int maxCount5    = 48;
        int itemNum = 0;
        for( int i5 = 0; i5 < maxCount5; ++i5 )
        {
            if( i5 > 0 && m_NetDataManager.questManager.dropItemNum[i5] > 0 )
            {
                itemNum++;
                OrderedDictionary   dataList2Item_5Item = new OrderedDictionary();
                string          strCount01              = "ObjectID" + i5;
                string          strCount02              = "ObjectNum" + i5;

                dataList2Item_5Item.Add( strCount01, i5 );
                dataList2Item_5Item.Add( strCount02, m_NetDataManager.questManager.dropItemNum[i5] );

                listIndex = dataList2Item_5.Length;
                System.Array.Resize( ref dataList2Item_5, listIndex + 1 );
                dataList2Item_5[listIndex] = dataList2Item_5Item;
            }
        }

        // When no item was found, one entry with unsuffixed keys, the STAR_100 item type and a
        // count of 0 is added. The item array then holds exactly one entry instead of none.
        if( itemNum <= 0 )
        {
            OrderedDictionary   dataList2Item_5Item = new OrderedDictionary();
            string          strCount01              = "ObjectID";
            string          strCount02              = "ObjectNum";

            dataList2Item_5Item.Add( strCount01, ( int )ItemData.EItemType.eITEM_TYPE_STAR_100 );
            dataList2Item_5Item.Add( strCount02, 0 );

            listIndex = dataList2Item_5.Length;
            System.Array.Resize( ref dataList2Item_5, listIndex + 1 );
            dataList2Item_5[listIndex] = dataList2Item_5Item;
        }



        // The top-level params, the six summary entries and the item array are combined into one
        // call.
        string reqXmlString = _CreateXmlRpcArray3Request( dataList, dataList2, dataList2Item_5, SERVER_FUNC_NAME[( int )funcCallType], 1 );

        StartCoroutine( _ConnectWaitServer( reqXmlString, _XmlAnalyzeEventQuestResult ) );
    }
    // XMLデータ解析関数
    void _XmlAnalyzeEventQuestResult( string xmlString )
    {
        // The parser works on array 0 of the reply. Its value part is read as a 20-column row, and
        // sub-arrays 1 to 9 hold the lists handled in order below.
        xmlString = XmlRpcAnalyze.GetArrayString( xmlString, 0 );

        // These are declared outside the loop. With several rows, the last row's values are the
        // ones left in player data.
        int     value_0, value_1, value_2, value_3, value_4, value_5, value_6, value_7, value_8,
                value_9, value_10, value_13, value_14, value_15, value_16, value_17, value_18, value_19;
        double  value_11, value_12;
        object[,]   value = XmlRpcAnalyze.GetValueFromArrayString( xmlString, 20 );
        for( int i = 0; i < value.GetLength( 0 ); i ++ )
        {
            value_0  = System.Convert.ToInt32(  value[ i, 0 ] ); // プレイヤー：レベル
            value_1  = System.Convert.ToInt32(  value[ i, 1 ] ); // プレイヤー：経験値
            value_2  = System.Convert.ToInt32(  value[ i, 2 ] ); // プレイヤー：コイン
            value_3  = System.Convert.ToInt32(  value[ i, 3 ] ); // プレイヤー：星
            value_4  = System.Convert.ToInt32(  value[ i, 4 ] ); // プレイヤー：ダイヤ
            value_5  = System.Convert.ToInt32(  value[ i, 5 ] ); // プレイヤー：スタミナ
            value_6  = System.Convert.ToInt32(  value[ i, 6 ] ); // リザルト：newStageIsNew
            value_7  = System.Convert.ToInt32(  value[ i, 7 ] ); // リザルト：newStageIsClear
            value_8  = System.Convert.ToInt32(  value[ i, 8 ] ); // プレイヤー：フレンド数
            value_9  = System.Convert.ToInt32(  value[ i, 9 ] ); // プレイヤー：フレンド最大数
            value_10 = System.Convert.ToInt32(  value[ i,10 ] ); // プレイヤー：フレンド旧最大数
            value_11 = System.Convert.ToDouble( value[ i,11 ], System.Globalization.CultureInfo.InvariantCulture ); // ジャックポット獲得数
            value_12 = System.Convert.ToDouble( value[ i,12 ], System.Globalization.CultureInfo.InvariantCulture ); // ソーシャルジャックポット獲得数
            value_13 = System.Convert.ToInt32(  value[ i,13 ] ); // リザルト：claerCompleteStatus
            value_14 = System.Convert.ToInt32(  value[ i,14 ] ); // プレイヤー：最大レベル
            value_15 = System.Convert.ToInt32(  value[ i,15 ] ); // リザルト：firstClear
            value_16 = System.Convert.ToInt32(  value[ i,16 ] ); // リザルト：newStageID
            value_17 = System.Convert.ToInt32(  value[ i,17 ] ); // リザルト：newStageProgress
            value_18 = System.Convert.ToInt32(  value[ i,18 ] );// リザルト：eventGachaCost
            value_19 = System.Convert.ToInt32(  value[ i,19 ] );// リザルト：reviewStoneState


            m_NetDataManager.playerData.level           = value_0;
            // Column 1 is passed through GetRestExpByTotalExp before being stored, so exp does not
            // hold the raw server value.
            m_NetDataManager.playerData.exp             = m_NetDataManager.playerData.GetRestExpByTotalExp( value_1 );
            // Coin is taken here as a plain integer, unlike the encoded coin in the start reply.
            m_NetDataManager.playerData.coin            = value_2;
            m_NetDataManager.playerData.star            = value_3;
            m_NetDataManager.playerData.dia             = value_4;
            m_NetDataManager.playerData.stamina         = value_5;
            m_NetDataManager.playerData.friend          = value_8;
            // friendMax changes through AddFriendMax by the difference. A current value of 50 and
            // a server value of 55 adds 5, and a lower server value passes a negative amount.
            m_NetDataManager.playerData.AddFriendMax( value_9 - m_NetDataManager.playerData.friendMax );
            m_NetDataManager.playerData.friendOldMax    = value_10;

            // ジャックポット格納.
            m_NetDataManager.jackpotData.jackpotNum       = ( int )value_11;
            m_NetDataManager.jackpotData.socialJackpotNum = ( int )value_12;

            m_NetDataManager.playerData.levelMax        = value_14;

            // 初回クリア報酬、新規ステージ解除
            if( ResultManager.Instance() )
            {
                // The result screen fields are set only when ResultManager exists. The player data
                // above is updated either way.
                ResultManager.Instance().resultData.isFirstClear                = ( value_15 == 1 );
                ResultManager.Instance().resultData.nextStageInfo.stageID       = value_16;
                ResultManager.Instance().resultData.nextStageInfo.isNew         = ( value_6 == 1 );
                ResultManager.Instance().resultData.nextStageInfo.isClear       = ( value_7 == 1 );
                ResultManager.Instance().resultData.nextStageInfo.progressPercent=( value_17 );
                // Only status 2 counts as complete. Every other value gives false.
                ResultManager.Instance().resultData.nextStageInfo.isComplete    = ( value_13 == 2 );

                ResultManager.Instance().resultData.eventGachaCost              = ( value_18 );
                ResultManager.Instance().resultData.reviewStoneState            = ( ResultData.EReviewStoneState )( value_19 );
            }

        }



        // greenCard and redCard serve as per-colour slot indices for the ResultData setters. They
        // are reset to 0 before each list, so every list fills its slots from 0.
        int greenCard, redCard;
        greenCard = redCard = 0;

        // overCardNum is reset once here. It then counts overflow across the card lottery, the
        // double-bonus cards and the complete-bonus cards.
        if( ResultManager.Instance() != null )
        {
            ResultManager.Instance().resultData.overCardNum = 0;
        }


        // カード抽選
        string lotCardCamp = XmlRpcAnalyze.GetArrayString( xmlString, 1 );
        // Card lottery rows are read as four columns. Column 0 chooses green (1) or red (2)
        // display. Columns 1, 2 and 3 are passed to AddCard in the order 2, 1, 3.
        object[,] data = XmlRpcAnalyze.GetValueArrayFromArrayString( lotCardCamp, 4 );
        if( data != null )
        {
            for( int i = 0; i < data.GetLength( 0 ); i ++ )
            {

                int value_01     = System.Convert.ToInt32(  data[ i, 0 ] );
                int value_02     = System.Convert.ToInt32(  data[ i, 1 ] );
                int value_03     = System.Convert.ToInt32(  data[ i, 2 ] );
                int value_04     = System.Convert.ToInt32(  data[ i, 3 ] );

                // A row is used only when columns 1 and 2 are both positive. Rows with any colour
                // other than 1 or 2 are still added to the player's cards but are not shown.
                if( value_02 > 0 && value_03 > 0 )
                {
                    // When the card count is already at cardMax before this add, recieveBoxNum and
                    // overCardNum both rise by one. AddCard is called in both cases.
                    if( m_NetDataManager.playerData.GetCardNum() >= m_NetDataManager.playerData.cardMax )
                    {
                        m_NetDataManager.playerData.recieveBoxNum++;

                        if( ResultManager.Instance() )
                        {
                            ResultManager.Instance().resultData.overCardNum++;
                        }
                    }

                    m_NetDataManager.playerData.AddCard( value_03, value_02, value_04 );

                    if (value_01 == 1)
                    {
                        if( ResultManager.Instance() )
                        {
                            ResultManager.Instance().resultData.setGreenCardIDs( greenCard, value_03 );
                        }
                        greenCard ++;
                    }
                    else if( value_01 == 2 )
                    {
                        if( ResultManager.Instance() )
                        {
                            ResultManager.Instance().resultData.setRedCardIDs( redCard, value_03 );
                        }
                        redCard ++;
                    }
                }
            }

        }


        // ご褒美星抽選
        string lotBonusStar = XmlRpcAnalyze.GetArrayString( xmlString, 2 );
        // Bonus star rows are colour and amount. A row with an amount of 0 or less uses no slot,
        // so rows (1,5), (1,0), (1,3) fill green slots 0 and 1 with 5 and 3.
        object[,] data2 = XmlRpcAnalyze.GetValueArrayFromArrayString( lotBonusStar, 2 );
        greenCard = redCard = 0;
        for( int i = 0; i < data2.GetLength( 0 ); i ++ )
        {
            int value_01     = System.Convert.ToInt32(  data2[ i, 0 ] );
            int value_02     = System.Convert.ToInt32(  data2[ i, 1 ] );

            if (value_02 > 0)
            {
                if (value_01 == 1)
                {
                    if( ResultManager.Instance() )
                    {
                        ResultManager.Instance().resultData.setGreenStars( greenCard, value_02 );
                    }
                    greenCard++;
                }
                else if (value_01 == 2)
                {
                    if( ResultManager.Instance() )
                    {
                        ResultManager.Instance().resultData.setRedStars( redCard, value_02 );
                    }
                    redCard++;
                }
            }
        }



        // ご褒美コイン抽選
        string lotBonusCoin = XmlRpcAnalyze.GetArrayString( xmlString, 3 );
        // Bonus coins follow the same slot rule as stars, with their own counters restarted at 0.
        object[,] data3 = XmlRpcAnalyze.GetValueArrayFromArrayString( lotBonusCoin, 2 );
        greenCard = redCard = 0;
        for (int i = 0; i < data3.GetLength(0); i++)
        {
            int value_01     = System.Convert.ToInt32(  data3[ i, 0 ] );
            int value_02     = System.Convert.ToInt32(  data3[ i, 1 ] );

            if (value_02 > 0)
            {
                if(value_01 == 1)
                {
                    if( ResultManager.Instance() )
                    {
                        ResultManager.Instance().resultData.setGreenCoins( greenCard, value_02 );
                    }
                    greenCard++;
                }
                else if (value_01 == 2)
                {
                    if( ResultManager.Instance() )
                    {
                        ResultManager.Instance().resultData.setRedCoins( redCard, value_02 );
                    }
                    redCard++;
                }
            }
        }




        string lotBonusItemData     = XmlRpcAnalyze.GetArrayString( xmlString, 4 );
        object[,]   lotBonusItemRoot    = XmlRpcAnalyze.GetValueArrayFromArrayString( lotBonusItemData, 2 );
        greenCard = redCard = 0;
        for( int i = 0; i < lotBonusItemRoot.GetLength( 0 ); i ++ )
        {
            int value_01     = System.Convert.ToInt32(  lotBonusItemRoot[ i, 0 ] );
            int value_02     = System.Convert.ToInt32(  lotBonusItemRoot[ i, 1 ] );

            if( value_02 > 0 )
            {
                // Column 1 is a server item ID mapped through GetItemIdByServerId. The player
                // gains one of that item whichever colour the row has.
                int itemId = ItemData.GetItemIdByServerId( value_02 );

                if (value_01 == 1)
                {
                    if( ResultManager.Instance() )
                    {
                        ResultManager.Instance().resultData.setGreenItems( greenCard, itemId );
                    }
                    greenCard++;
                }
                else if (value_01 == 2)
                {
                    if( ResultManager.Instance() )
                    {
                        ResultManager.Instance().resultData.setRedItems( redCard, itemId );
                    }
                    redCard++;
                }

                m_NetDataManager.playerData.itemData.AddItemNum( ( ItemData.EItemType )itemId, 1 );
            }
        }



        // ご褒美×2抽選
        string lotBonusCard    = XmlRpcAnalyze.GetArrayString( xmlString, 5 );
        // In double-bonus rows, a positive card ID is shown using SetCardData with -1 as the
        // middle value. The card is counted toward overflow but not passed to AddCard here.
        object[,] lotBonusCardRoot   = XmlRpcAnalyze.GetValueArrayFromArrayString( lotBonusCard, 2 );
        for( int i = 0; i < lotBonusCardRoot.GetLength( 0 ); i ++ )
        {
            int     value_01     = System.Convert.ToInt32(    lotBonusCardRoot[ i, 0 ] );
            int     value_02     = System.Convert.ToInt32(    lotBonusCardRoot[ i, 1 ] );
            if(value_01 > 0 )
            {
                if( ResultManager.Instance() )
                {
                    CardData    addData = new CardData();
                    addData.SetCardData( value_01, -1, value_02 );

                    ResultManager.Instance().resultData.addBonusCardData( addData );
                }

                if( m_NetDataManager.playerData.GetCardNum() >= m_NetDataManager.playerData.cardMax )
                {
                    m_NetDataManager.playerData.recieveBoxNum++;

                    if( ResultManager.Instance() )
                    {
                        ResultManager.Instance().resultData.overCardNum++;
                    }
                }
            }
        }



        // ご褒美アイテム抽選
        string lotBonusItemData2    = XmlRpcAnalyze.GetArrayString( xmlString, 6 );
        // Bonus item rows are a server item ID and a count. The item is shown and added to the
        // inventory with that count, even when ResultManager is absent.
        object[,]   lotBonusItemRoot2   = XmlRpcAnalyze.GetValueArrayFromArrayString( lotBonusItemData2, 2 );
        for( int i = 0; i < lotBonusItemRoot2.GetLength( 0 ); i ++ )
        {
            int value_01     = System.Convert.ToInt32(  lotBonusItemRoot2[ i, 0 ] );
            int value_02     = System.Convert.ToInt32(  lotBonusItemRoot2[ i, 1 ] );


            if( value_01 > 0 )
            {
                int itemId = ItemData.GetItemIdByServerId( value_01 );

                if( ResultManager.Instance() )
                {
                    ResultData.BonusItemData addData;
                                            addData = new ResultData.BonusItemData();
                                            addData.itemId  = itemId;
                                            addData.num     = value_02;

                    ResultManager.Instance().resultData.addBonusItemData( addData );
                }

                m_NetDataManager.playerData.itemData.AddItemNum( ( ItemData.EItemType )itemId, value_02 );
            }
        }



        // コンプリートボーナスカード情報リセット
        if( ResultManager.Instance() )
        {
            // Cleared before reading so that only this reply's complete-bonus cards are shown.
            ResultManager.Instance().resultData.clearCompleteBonusCard();
        }


        // コンプリートボーナスカード
        string lotBonusCardCamp     = XmlRpcAnalyze.GetArrayString( xmlString, 7 );
        // Rows are column 0, a card ID and column 2. A full inventory only raises the overflow
        // counts. Otherwise the card is added only when column 0 is positive.
        object[,]   lotBonusCardRoot3    = XmlRpcAnalyze.GetValueArrayFromArrayString( lotBonusCardCamp, 3 );
        for( int i = 0; i < lotBonusCardRoot3.GetLength( 0 ); i ++ )
        {
            int     value_01     = System.Convert.ToInt32(    lotBonusCardRoot3[ i, 0 ] );
            int     value_02     = System.Convert.ToInt32(    lotBonusCardRoot3[ i, 1 ] );
            int     value_03     = System.Convert.ToInt32(    lotBonusCardRoot3[ i, 2 ] );

            if( value_02 > 0 )
            {
                if( ResultManager.Instance() )
                {
                    CardData    addData = new CardData();
                    addData.SetCardData( value_02, value_01, value_03 );

                    ResultManager.Instance().resultData.addCompleteBonusCard( addData );
                }

                if( m_NetDataManager.playerData.GetCardNum() >= m_NetDataManager.playerData.cardMax )
                {
                    m_NetDataManager.playerData.recieveBoxNum++;

                    if( ResultManager.Instance() )
                    {
                        ResultManager.Instance().resultData.overCardNum++;
                    }
                }
                else
                {
                    if( value_01 > 0 )
                    {
                        m_NetDataManager.playerData.AddCard( value_02, value_01, value_03 );
                    }
                }

            }
        }

        // パネルボタン状態値を保持する
        string strPanelButtonState     = XmlRpcAnalyze.GetArrayString( xmlString, 8 );
        object[,]   valuePanelButtonStateAll   = XmlRpcAnalyze.GetValueArrayFromArrayString( strPanelButtonState, 4 );
        // Each row replaces panelButtonData with a new object, so the last row's four values
        // remain. With no list, a default PanelButtonData is set instead.
        if (valuePanelButtonStateAll != null) {
            for( int i = 0; i < valuePanelButtonStateAll.GetLength( 0 ); i ++ )
            {
                int     value_01     = System.Convert.ToInt32(    valuePanelButtonStateAll[ i, 0 ] );
                int     value_02     = System.Convert.ToInt32(    valuePanelButtonStateAll[ i, 1 ] );
                int     value_03     = System.Convert.ToInt32(    valuePanelButtonStateAll[ i, 2 ] );
                int     value_04     = System.Convert.ToInt32(    valuePanelButtonStateAll[ i, 3 ] );

                if( ResultManager.Instance() != null )
                {
                    ResultManager.Instance().resultData.panelButtonData = new PanelButtonData();
                    ResultManager.Instance().resultData.panelButtonData.SetParam( value_01, value_02, value_03, value_04 );
                }
            }
        }
        else
        {
            if( ResultManager.Instance() != null )
            {
                ResultManager.Instance().resultData.panelButtonData = new PanelButtonData();
            }
        }

        // ブーストとランキング
        string bonusCardData     = XmlRpcAnalyze.GetArrayString( xmlString, 9 );
        // The ranking row has six columns: boost percent, point increase, daily rank, daily
        // points, total rank and total points.
        object[,] lotBonusDataRoot    = XmlRpcAnalyze.GetValueFromArrayString( bonusCardData, 6 );
        float fBoost = 0;
        for( int i = 0; i < lotBonusDataRoot.GetLength( 0 ); i ++ )
        {
            fBoost      = System.Convert.ToInt32(    lotBonusDataRoot[ i, 0 ] );
            int value_01     = System.Convert.ToInt32(    lotBonusDataRoot[ i, 1 ] );
            int value_02     = System.Convert.ToInt32(    lotBonusDataRoot[ i, 2 ] );
            int value_03     = System.Convert.ToInt32(    lotBonusDataRoot[ i, 3 ] );
            int value_04     = System.Convert.ToInt32(    lotBonusDataRoot[ i, 4 ] );
            int value_05     = System.Convert.ToInt32(    lotBonusDataRoot[ i, 5 ] );

            // Boost arrives as a percentage and is divided by 100, so 150 becomes 1.5.
            fBoost /= 100.0f;

            // These writes expect ResultManager.Instance() to be present whenever a ranking row
            // exists.
            ResultManager.Instance().resultData.rankNumDaily    = value_02;
            ResultManager.Instance().resultData.rankNumTotal    = value_04;
            ResultManager.Instance().resultData.rankPointDaily  = value_03;
            ResultManager.Instance().resultData.rankPointTotal  = value_05;
            ResultManager.Instance().resultData.rankPointUp  = value_01;
        }

        // With no ranking rows, fBoost stays 0 and coinSpecialRate is set to 0. This replaces the
        // rate stored by the start reply.
        m_NetDataManager.questManager.coinSpecialRate    = fBoost;


        // ゲームデータ更新.
        SaveFunction();
    }

    /// <summary>
    /// バージョン管理+サーバー初期情報取得.
    /// </summary>
    public void RequestXmlVersionInitGame()
    {
        // Same early return as the other requests.
        if( !_RequestXmlInitializeSetting( ENetworkCallType.eNETWORK_CALL_TYPE_VERSION_INIT_GAME ) ){ return; }

        // The app version from the net data manager is sent with the credentials.
        string appVer = m_NetDataManager.appVersion;

        OrderedDictionary dataList = new OrderedDictionary();
        dataList.Add("userID", _GetUserID());
        dataList.Add("password", _GetUserPassword());
        dataList.Add("version", appVer);

        // A single entry holds four pairs. The last two use each constant as both key and value.
        OrderedDictionary[] dataList2 = new OrderedDictionary[0];
        OrderedDictionary dataList2ArrayItem = new OrderedDictionary();
        dataList2ArrayItem.Add("global_ip", "global_ip_android");
        dataList2ArrayItem.Add("asset_dir", "asset_bundle_dir_android_210_DJ");
        dataList2ArrayItem.Add( PAYMENT_STOP_DATE_KEY,       PAYMENT_STOP_DATE_KEY );
        dataList2ArrayItem.Add( APPLICATION_CLOSE_DATE_KEY,  APPLICATION_CLOSE_DATE_KEY );
        int listIndex = dataList2.Length;
        System.Array.Resize(ref dataList2, listIndex + 1);
        dataList2[listIndex] = dataList2ArrayItem;

        // Sent as a two-array request. The reply is handled by _XmlAnalyzeVersionInitGame.
        string reqXmlString = _CreateXmlRpcArray2Request(dataList, dataList2, SERVER_FUNC_NAME[(int)funcCallType], 1);
        StartCoroutine(_ConnectWaitServer(reqXmlString, _XmlAnalyzeVersionInitGame));
    }
}
