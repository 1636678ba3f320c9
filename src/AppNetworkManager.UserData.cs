/*
 * Builds XML-RPC requests for account-related server calls and parses the replies into the player,
 * deck, item and login-bonus data held by m_NetDataManager. The calls cover platform registration,
 * platform login, login bonus, platform binding, user creation, the maintenance check, the
 * asset-bundle notice and the my-page request. Each Request method first calls
 * _RequestXmlInitializeSetting with its call type and returns at once if that fails. Otherwise it
 * fills an OrderedDictionary of parameters, builds the body with _CreateXmlRpcRequest using the
 * SERVER_FUNC_NAME entry for the current funcCallType, and starts _ConnectWaitServer as a
 * coroutine with the matching _XmlAnalyze method, which later receives the reply string. The login
 * and bind requests also keep the user id and password they send in m_GeneralVal slots 0 and 1.
 */
using UnityEngine;
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Text;

public partial class AppNetworkManager : MonoBehaviour
{
    #region ユーザーデータ通信処理

    /// <summary>
    /// ユーザー登録のみ(LIE用)
    /// </summary>
    /// <param name='username'>
    /// Username.
    /// </param>
    /// <param name='nickname'>
    /// Nickname.
    /// </param>
    /// <param name='platform'>
    /// Platform.
    /// </param>
    private void RequestXmlRegisterUC(string username, string nickname, string platform = "", string salt = "", string sign = "")
    {
        // All four register methods use the same register-platforms call type and the same reply
        // parser, _XmlAnalyzeRegisterPlatforms, so their replies are handled identically.
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_REGISTER_PLATFORMS))
        {
            return;
        }

        // A fresh value from PlatformsUlti.Str4Random is assigned to salt, and the sign sent below
        // is computed from that same salt by PlatformsUlti.DESSgin, so salt and sign always travel
        // as a matching pair.
        salt = PlatformsUlti.Str4Random();

        // OrderedDictionary keeps insertion order, so the parameters reach _CreateXmlRpcRequest in
        // the order they are added here.
        OrderedDictionary pwstpParam = new OrderedDictionary();

        pwstpParam.Add("game", "COINSAGA");
        pwstpParam.Add("platform", PlatformsUlti.PlatformName);
        // The username and nickname are packed into a single transdata value by
        // PlatformsUlti.ToTransData, and the platform name comes from PlatformsUlti.PlatformName.
        pwstpParam.Add("transdata", PlatformsUlti.ToTransData(username, nickname));
        pwstpParam.Add("salt", salt);
        pwstpParam.Add("sign", PlatformsUlti.DESSgin(salt));

        string jsonWdp = _CreateXmlRpcRequest(pwstpParam, SERVER_FUNC_NAME[(int)funcCallType]);
        // The reply is parsed later, when the coroutine delivers it, so nothing in playerData
        // changes before this method returns.
        StartCoroutine(_ConnectWaitServer(jsonWdp, _XmlAnalyzeRegisterPlatforms));
    }

    /// <summary>
    /// ユーザー登録のみ(APPCHINA用)
    /// </summary>
    /// <param name='username'>
    /// Username.
    /// </param>
    /// <param name='nickname'>
    /// Nickname.
    /// </param>
    /// <param name='platform'>
    /// Platform.
    /// </param>
    private void RequestXmlRegisterAPPCHINA(string username, string nickname, string platform = "", string salt = "", string sign = "")
    {
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_REGISTER_PLATFORMS))
        {
            return;
        }

        // Same salt and sign pairing as the other register methods: a new random salt for each
        // call, signed with DESSgin.
        salt = PlatformsUlti.Str4Random();

        OrderedDictionary pwstpParam = new OrderedDictionary();

        pwstpParam.Add("game", "COINSAGA");
        pwstpParam.Add("platform", PlatformsUlti.PlatformName);
        pwstpParam.Add("transdata", PlatformsUlti.ToTransData(username, nickname));
        pwstpParam.Add("salt", salt);
        pwstpParam.Add("sign", PlatformsUlti.DESSgin(salt));

        string jsonWdp = _CreateXmlRpcRequest(pwstpParam, SERVER_FUNC_NAME[(int)funcCallType]);
        StartCoroutine(_ConnectWaitServer(jsonWdp, _XmlAnalyzeRegisterPlatforms));
    }

    /// <summary>
    /// ユーザー登録のみ(ミユメ用)
    /// </summary>
    /// <param name='uID'>
    /// UID.
    /// </param>
    /// <param name='inputName'>
    /// InputName.
    /// </param>
    /// <param name='platform'>
    /// Platform.
    /// </param>
    private void RequestXmlRegisterXIAOMI(string uID, string inputName, string platform = "", string salt = "", string sign = "")
    {
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_REGISTER_PLATFORMS))
        {
            return;
        }

        salt = PlatformsUlti.Str4Random();

        OrderedDictionary pwstpParam = new OrderedDictionary();

        pwstpParam.Add("game", "COINSAGA");
        pwstpParam.Add("platform", PlatformsUlti.PlatformName);
        // Here uID and inputName take the places that username and nickname hold in the other
        // register methods' transdata pair.
        pwstpParam.Add("transdata", PlatformsUlti.ToTransData(uID, inputName));
        pwstpParam.Add("salt", salt);
        pwstpParam.Add("sign", PlatformsUlti.DESSgin(salt));

        string jsonWdp = _CreateXmlRpcRequest(pwstpParam, SERVER_FUNC_NAME[(int)funcCallType]);
        StartCoroutine(_ConnectWaitServer(jsonWdp, _XmlAnalyzeRegisterPlatforms));
    }

    /// <summary>
    /// ユーザー登録のみ(360用)
    /// </summary>
    /// <param name='username'>
    /// Username.
    /// </param>
    /// <param name='nickname'>
    /// Nickname.
    /// </param>
    /// <param name='platform'>
    /// Platform.
    /// </param>
    private void RequestXmlRegisterQihoo360(string username, string nickname, string platform = "", string salt = "", string sign = "")
    {
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_REGISTER_PLATFORMS))
        {
            return;
        }

        // The reply goes to the same parser as the other platforms, so the reply layout must match
        // theirs.
        salt = PlatformsUlti.Str4Random();

        OrderedDictionary pwstpParam = new OrderedDictionary();

        pwstpParam.Add("game", "COINSAGA");
        pwstpParam.Add("platform", PlatformsUlti.PlatformName);
        pwstpParam.Add("transdata", PlatformsUlti.ToTransData(username, nickname));
        pwstpParam.Add("salt", salt);
        pwstpParam.Add("sign", PlatformsUlti.DESSgin(salt));

        string jsonWdp = _CreateXmlRpcRequest(pwstpParam, SERVER_FUNC_NAME[(int)funcCallType]);
        StartCoroutine(_ConnectWaitServer(jsonWdp, _XmlAnalyzeRegisterPlatforms));
    }

    /// <summary>
    /// PARTNER用ユーザー登録結果解析.
    /// </summary>
    /// <param name='xmlString'>
    /// ゲームサーバー結果.
    /// </param>
    private void _XmlAnalyzeRegisterPlatforms(string xmlString)
    {
        // index is the second argument of both _AnalyzeArrayXml calls below, and the results are
        // read only at columns 0 and 1.
        int index = 2;
        int i;
        int j;

        // Row 0 of the first array holds the user id and the invite id. Int32.Parse throws a
        // FormatException if the id value is not numeric text.
        object[,] valueXml = _AnalyzeArrayXml(xmlString, index, false, 1, false);
        int userId = Int32.Parse(valueXml[0, 0].ToString());                //!< ユーザーID
        string inviteId = valueXml[0, 1].ToString();                        //!< 招待ID

        // プレイヤー登録
        m_NetDataManager.playerData.userId = userId;
        // The invite id is stored as the server's text and is not converted.
        m_NetDataManager.playerData.inviteId = inviteId;

        // このユーザーIDを使ってプラットフォームで必要な計算を行う
        PlatformsUnity.Instance.game_user_id = userId.ToString();

        // 作成したキャラの登録
        object[,] valueXmlCard = _AnalyzeArrayXml(xmlString, index, true, 2, false);
        // Every row except the last becomes a card. For example, with 4 rows, rows 0 to 2 are
        // added and row 3 is skipped. An empty array runs no iterations.
        for (i = 0; i < valueXmlCard.GetLength(0); i++)
        {
            if (i == (valueXmlCard.GetLength(0) - 1))
            {
                // ストーリー進行度のデータ
                continue;
            }

            int monsterId = System.Convert.ToInt32(valueXmlCard[i, 0]);     //!< モンスターID
            int uniqueId = System.Convert.ToInt32(valueXmlCard[i, 1]);      //!< ユニークID
            // A row is added only when both ids are positive. AddCard is given fixed values 1, 0
            // and 0 for the remaining fields.
            if (monsterId > 0 && uniqueId > 0)
            {
                m_NetDataManager.playerData.AddCard(uniqueId, monsterId, 1, 0, 0);
            }
        }
        // デッキを初期化して保存
        m_NetDataManager.deckDataManager.Reset();

        // The deck section is found by position: array 0 of the reply, then array 1 inside it. The
        // five deck arrays sit at positions 0 to 4 within that array.
        string roguArray = XmlRpcAnalyze.GetArrayString(xmlString, 0);      //!< 「user」配列
        string escArray = XmlRpcAnalyze.GetArrayString(roguArray, 1);        //!< 「user」-
        string[] deckArray = new string[5];

        for (i = 0; i < 5; i++)
        {
            deckArray[i] = XmlRpcAnalyze.GetArrayString(escArray, i);

            // The deck number is taken from value position 1 of each deck array, at cell [0,0].
            int deckNum = System.Convert.ToInt32(XmlRpcAnalyze.GetValueFromArrayString(deckArray[i], 1)[0, 0]);
            int cardMax = 10;

            // Each deck row has four columns. Exactly 10 rows are read for every deck, so each
            // deck must carry at least 10 rows, or the indexing throws IndexOutOfRangeException.
            object[,] allDeckValueXml = XmlRpcAnalyze.GetValueArrayFromArrayString(deckArray[i], 4);
            for (j = 0; j < cardMax; j++)
            {
                int company = System.Convert.ToInt32(allDeckValueXml[j, 0]);        //!<　.会社名
                int series = System.Convert.ToInt32(allDeckValueXml[j, 1]);         //!<　.シリーズ名
                int numbering = System.Convert.ToInt32(allDeckValueXml[j, 2]);      //!<　.カード/モンスターNo
                int cardRank = System.Convert.ToInt32(allDeckValueXml[j, 3]);       //!<　.レアリティ/カードランク

                // Each of the 10 rows is written to the deck given by deckNum, so a full reply
                // makes 50 SetDeckData calls.
                m_NetDataManager.deckDataManager.SetDeckData(deckNum, company, series, numbering, cardRank);
            }
        }
        // The selected deck is set to null only after all five decks have been loaded.
        m_NetDataManager.deckDataManager.SetSelectedDeck(null);

        // Array 2 of the same top-level array carries the password at cell [0,0].
        string otherArray = XmlRpcAnalyze.GetArrayString(roguArray, 2);     //!< 「user」-
        object[,] valueXmlOther = _AnalyzeArrayXml(otherArray, index, false, 1, false);
        string userPass = valueXmlOther[0, 0].ToString();                   //!< パスワード

        // パスワード更新
        m_NetDataManager.playerData.password = userPass;

        // The password is written both to playerData and to PlatformsUnity.Instance.login_passwd,
        // in the same way the user id went to game_user_id as text.
        PlatformsUnity.Instance.login_passwd = userPass;
    }

    #endregion

    #region 共通設定

    #region プラットフォーム関連

    /// <summary>
    /// XMLRPCプラットフォームログイン通信
    /// </summary>
    public void RequestXmlLoginPlatform(string uid, string session, int platformId)
    {
        // This sends the currently stored credentials together with the platform's uid, session
        // and platformId.
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_PLATFORM))
        {
            return;
        }

        OrderedDictionary bpdkwParameter = new OrderedDictionary();
        bpdkwParameter.Add("userID", _GetUserID());
        bpdkwParameter.Add("password", _GetUserPassword());
        bpdkwParameter.Add("uid", uid);
        bpdkwParameter.Add("session", session);
        bpdkwParameter.Add("platformId", platformId);

        // m_GeneralVal slots 0 and 1 keep the id and password sent here. _XmlAnalyzeLoginPlatform
        // sets both to 0 once a reply other than a boolean false arrives.
        m_GeneralVal[0] = _GetUserID();
        m_GeneralVal[1] = _GetUserPassword();

        int userId = m_NetDataManager.playerData.userId;
        // The backup is taken only when a positive user id exists. With userId 0, the backup
        // fields are left as they were.
        if (userId > 0)
        {
            m_NetDataManager.playerData.backupUserId = _GetUserID();                            // プラットフォーム切り替え発生時に移行元ユーザーのバックアップを行う(切替にえ成功した際はバックアップを削除)
            m_NetDataManager.playerData.backupPassword = _GetUserPassword();                    // プラットフォーム切り替え発生時に移行元ユーザーのバックアップを行う(切替にえ成功した際はバックアップを削除)
        }

        // The reply is handled by _XmlAnalyzeLoginPlatform.
        string jsonWdp = _CreateXmlRpcRequest(bpdkwParameter, SERVER_FUNC_NAME[(int)funcCallType]);
        StartCoroutine(_ConnectWaitServer(jsonWdp, _XmlAnalyzeLoginPlatform));
    }

    /// <summary>
    /// ログイン結果解析をする.
    /// </summary>
    /// <param name='xmlString'>
    /// ゲームサーバー結果.
    /// </param>
    private void _XmlAnalyzeLoginPlatform(string xmlString)
    {
        // On a boolean false reply, parsing stops, and playerData and m_GeneralVal keep their
        // values.
        if (_IsBooleanFalse(xmlString))
        {
            return;
        }

        // index is the array position passed to _AnalyzeArrayXml2. It starts at 1 and moves up by
        // one only when the card array was present. So items are read at position 2 after cards,
        // or at position 1 when the card array is null.
        int index = 1;
        m_GeneralVal[0] = 0;
        m_GeneralVal[1] = 0;

        // プレイヤー情報
        object[,] valueXmlPlayer = _AnalyzeArrayXml(xmlString, 21, false, 1, false);
        for (int i = 0; i < valueXmlPlayer.GetLength(0); i++)
        {
            m_NetDataManager.playerData.userId = Convert.ToInt32(valueXmlPlayer[i, 19]);
            m_NetDataManager.playerData.password = valueXmlPlayer[i, 20].ToString();
            m_NetDataManager.playerData.userName = valueXmlPlayer[i, 0].ToString();
            m_NetDataManager.playerData.level = Convert.ToInt32(valueXmlPlayer[i, 1]);
            m_NetDataManager.playerData.coin = Convert.ToInt32(valueXmlPlayer[i, 2]);
            m_NetDataManager.playerData.coinMax = Convert.ToInt32(valueXmlPlayer[i, 3]);
            int exp = Convert.ToInt32(valueXmlPlayer[i, 4]);
            // The server sends a total experience value, which is converted by
            // GetRestExpByTotalExp before it is stored.
            m_NetDataManager.playerData.exp = m_NetDataManager.playerData.GetRestExpByTotalExp(exp);
            m_NetDataManager.playerData.stamina = Convert.ToInt32(valueXmlPlayer[i, 5]);

            // 上限を超えていたら差分をここで加算して適正化(礼装で最大値が増減する場合があるため加算した際は残りの最大値は適正値へ修正しておく)
            int staminaMax = Convert.ToInt32(valueXmlPlayer[i, 6]) - m_NetDataManager.playerData.staminaMax;
            m_NetDataManager.playerData.AddStaminaMax(staminaMax);

            int costMax = Convert.ToInt32(valueXmlPlayer[i, 7]) - m_NetDataManager.playerData.costMax;
            m_NetDataManager.playerData.AddCostMax(costMax);

            m_NetDataManager.playerData.friend = Convert.ToInt32(valueXmlPlayer[i, 8]);
            int friendMax = Convert.ToInt32(valueXmlPlayer[i, 9]) - m_NetDataManager.playerData.friendMax;
            m_NetDataManager.playerData.AddFriendMax(friendMax);

            m_NetDataManager.playerData.friendPoint = Convert.ToInt32(valueXmlPlayer[i, 10]);
            m_NetDataManager.playerData.dia = Convert.ToInt32(valueXmlPlayer[i, 11]);
            m_NetDataManager.playerData.star = Convert.ToInt32(valueXmlPlayer[i, 12]);
            // cardMax is updated here, before the card loop below uses it to drop excess rows.
            int cardMax = Convert.ToInt32(valueXmlPlayer[i, 13]) - m_NetDataManager.playerData.cardMax;
            m_NetDataManager.playerData.AddCardMax(cardMax);
            m_NetDataManager.playerData.latestStage = Convert.ToInt32(valueXmlPlayer[i, 14]);
            // A latestStage of 3 or more sets isFinishTutorial. Lower values leave the flag
            // unchanged, because it is never cleared here.
            if (m_NetDataManager.playerData.latestStage >= 3)
            {
                m_NetDataManager.isFinishTutorial = true;
            }
            m_NetDataManager.playerData.friendOldMax = Convert.ToInt32(valueXmlPlayer[i, 15]);
            m_NetDataManager.playerData.latestArea = Convert.ToInt32(valueXmlPlayer[i, 16]);
            m_NetDataManager.playerData.inviteId = valueXmlPlayer[i, 17].ToString();
            m_NetDataManager.playerData.levelMax = Convert.ToInt32(valueXmlPlayer[i, 18]);

            // プラットフォーム関連パラメータ
            m_NetDataManager.playerData.isBindPlatformUser = true;

            // CalcParam runs once per row, after every field of that row has been stored.
            m_NetDataManager.playerData.CalcParam(true, null);
        }

        // 所有スキルを保存バッファに格納
        int[] cardDataUniqueIdBuf = new int[10];
        int[] cardDataSkillChargeBuf = new int[10];
        for (int i = 0; i < 10; i++)
        {
            cardDataUniqueIdBuf[i] = m_NetDataManager.playerData.cardDataActive[i].uniqueId;
            cardDataSkillChargeBuf[i] = m_NetDataManager.playerData.cardDataActive[i].skillCharge;
        }

        // 装備情報をすべていったん初期化する
        m_NetDataManager.playerData.ClearUsingCardInfoAll();

        // カードの所持データ
        if (_IsAnalyzeNullXmlArray(xmlString, 2) == false)
        {
            // null以外のみ解析する
            object[,] valueXmlCard = _AnalyzeArrayXml2(xmlString, 7, true, index, false);
            index++;
            for (int i = 0; i < valueXmlCard.GetLength(0); i++)
            {
                // Rows at or beyond cardMax are skipped. For example, with cardMax 50 and 55 rows,
                // rows 50 to 54 are ignored.
                if (i >= m_NetDataManager.playerData.cardMax)
                {
                    continue;
                }

                int uniqueId = Convert.ToInt32(valueXmlCard[i, 0]);             //!< ユニークID
                int cardId = Convert.ToInt32(valueXmlCard[i, 1]);               //!< 所持カードID
                int level = Convert.ToInt32(valueXmlCard[i, 2]);                //!< 強化レベル
                int potential = Convert.ToInt32(valueXmlCard[i, 3]);            //!< 覚醒レベル
                int skillLevel1 = Convert.ToInt32(valueXmlCard[i, 4]);          //!< スキルレベル1
                int skillLevel2 = Convert.ToInt32(valueXmlCard[i, 5]);          //!< スキルレベル2
                int favorite = Convert.ToInt32(valueXmlCard[i, 6]);             //!< お気に入り

                int skillCharge = 0;

                // デッキに登録されいていた場合はデータを引き継ぐ
                for (int j = 0; j < 10; j++)
                {
                    // Buffered ids below zero never match. If a uniqueId appears in several slots,
                    // the last matching slot's charge is kept. A card that is not in the buffer
                    // gets 0.
                    if (cardDataUniqueIdBuf[j] >= 0 && uniqueId == cardDataUniqueIdBuf[j])
                    {
                        skillCharge = cardDataSkillChargeBuf[j];
                    }
                }

                // The row number i is used as the card slot, so the slots follow the server's row
                // order.
                m_NetDataManager.playerData.SetCardInfo(i, uniqueId, cardId, level, potential,
                    skillLevel1, skillLevel2, favorite, skillCharge, false);
            }
        }

        // アイテムの所持データ
        m_NetDataManager.playerData.itemData.Reset();
        if (_IsAnalyzeNullXmlArray(xmlString, 3) == false)
        {
            // null以外のみ解析する
            object[,] valueXmlCard = _AnalyzeArrayXml2(xmlString, 3, true, index, false);
            index++;
            for (int i = 0; i < valueXmlCard.GetLength(0); i++)
            {
                int id = Convert.ToInt32(valueXmlCard[i, 0]);               //!< アイテムID
                int num = Convert.ToInt32(valueXmlCard[i, 1]);              //!< アイテム所持数
                int max = Convert.ToInt32(valueXmlCard[i, 2]);              //!< アイテム所持上限
                // Server item ids are converted by GetItemIdByServerId before the cast to
                // EItemType. The count and the maximum are set by separate calls.
                m_NetDataManager.playerData.itemData.SetItemNum((ItemData.EItemType)ItemData.GetItemIdByServerId(id), num);
                m_NetDataManager.playerData.itemData.SetItemMax((ItemData.EItemType)ItemData.GetItemIdByServerId(id), max);
            }
        }
    }

    #endregion

    #region ログインボーナス関連

    /// <summary>
    /// ログインボーナス通信
    /// </summary>
    public void RequestXmlLoginBonus()
    {
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_BONUS))
        {
            return;
        }

        // The debug toggle is read only when a DebugMenu instance exists. Otherwise it stays
        // false.
        bool debugBonusFlag = false;
        if (DebugMenu.Instance())
        {
            debugBonusFlag = (bool)DebugMenu.Instance().GetChildDebugValue(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_LOGIN_BONUS,
                (int)DebugMenu.EDebugChildType.eDEBUG_CHILD_TYPE_LOGIN_BONUS_MODE_CHANGE);
        }
        // forceBonus is sent as 1 normally and as 2 when the debug toggle is set.
        int loginBonusFlag = 1;
        if (debugBonusFlag)
        {
            loginBonusFlag = 2;
        }

        OrderedDictionary bpdkwParameter = new OrderedDictionary();
        bpdkwParameter.Add("userID", _GetUserID());
        bpdkwParameter.Add("passWord", _GetUserPassword());
        bpdkwParameter.Add("forceBonus", loginBonusFlag);

        string jsonWdp = _CreateXmlRpcRequest(bpdkwParameter, SERVER_FUNC_NAME[(int)funcCallType]);
        // The reply is handled by _XmlAnalyzeLoginBonus.
        StartCoroutine(_ConnectWaitServer(jsonWdp, _XmlAnalyzeLoginBonus));
    }

    /// <summary>
    /// ログインボーナス結果解析をする.
    /// </summary>
    /// <param name='xmlString'>
    /// ゲームサーバー結果.
    /// </param>
    private void _XmlAnalyzeLoginBonus(string xmlString)
    {
        // 値を取得
        if (_IsBooleanTrue(xmlString))
        {
            // 1日一回限定のエラー
            funcError = true;
            // The reply has three outcomes. A boolean true sets funcError and an error text and
            // marks the bonus as already taken today. A reply containing "Nothing" turns
            // loginBonus off. Any other reply is parsed as bonus data.
            originalMessage = TextData.GetTextByID(TEXT_ID_BONUS_ERROR);
            if (MenuManager.Instance())
            {
                MenuManager.Instance().dialyPage.bonusInOneDay = true;
            }
        }
        else if (_IsIncludedString(xmlString, "Nothing"))
        {
            // ログインボーナス期間外
            if (MenuManager.Instance())
            {
                MenuManager.Instance().dialyPage.loginBonus = false;
            }
        }
        else
        {
            if (MenuManager.Instance())
            {
                MenuManager.Instance().dialyPage.loginBonus = true;
            }
            // The bonus data is created fresh before any list is filled, so each reply builds its
            // lists from empty.
            m_NetDataManager.loginBonusData.CreateLoginBonusData();
            int index = 1;
            // Each row has 6 columns: page maximum, day, maximum day, title, start time and end
            // time. Every row overwrites the same fields, so the last row wins.
            object[,] valueXml = _AnalyzeArrayXml(xmlString, 6, false, index, false);
            for (int i = 0; i < valueXml.GetLength(0); i++)
            {
                string textString = string.Empty;
                int textId = 0;
                int isPageMax = Convert.ToInt32(valueXml[i, 0]);
                int day = Convert.ToInt32(valueXml[i, 1]);
                int isMaxDay = Convert.ToInt32(valueXml[i, 2]);
                // The title column may be text or an int text id. An id above 0 is looked up in
                // TextData. Text is used as it is. An id of 0, or any other value type, leaves the
                // title as an empty string.
                System.Type type = valueXml[i, 3].GetType();
                if (type == typeof(string))
                {
                    textString = valueXml[i, 3].ToString();
                }
                else if (type == typeof(int))
                {
                    textId = Convert.ToInt32(valueXml[i, 3]);
                }
                string stime = valueXml[i, 4].ToString();
                string etime = valueXml[i, 5].ToString();

                m_NetDataManager.loginBonusData.maxPageNum = isPageMax;
                m_NetDataManager.loginBonusData.day = day;
                m_NetDataManager.loginBonusData.maxDay = isMaxDay;
                if (textId > 0)
                {
                    m_NetDataManager.loginBonusData.titleText = TextData.GetTextByID(textId);
                }
                else
                {
                    m_NetDataManager.loginBonusData.titleText = textString;
                }
                m_NetDataManager.loginBonusData.startDate = stime;
                m_NetDataManager.loginBonusData.endDate = etime;
            }

            // index is still 1 here, so the cumulative list is read at position 0. The two later
            // blocks increment index first, which reads today's list at position 1 and the next
            // list at position 2.
            object[,] valueXmlCumulative = _AnalyzeArrayXml2(xmlString, 3, true, index - 1, false);     // 次のデータが入っていない時はXMLが無いためindex位置を直す
            for (int i = 0; i < valueXmlCumulative.GetLength(0); i++)
            {
                int getType = Convert.ToInt32(valueXmlCumulative[i, 0]);
                int getId = Convert.ToInt32(valueXmlCumulative[i, 1]);
                int getNum = Convert.ToInt32(valueXmlCumulative[i, 2]);

                LoginBonusData.BonusData bonusData = new LoginBonusData.BonusData();
                // The server type is cast directly to EBonusItemType. Only eTYPE_ITEM entries have
                // their ids remapped, and other types keep the server id.
                bonusData.itemType = (LoginBonusData.EBonusItemType)getType;
                int actualId = getId;
                if (getType == (int)LoginBonusData.EBonusItemType.eTYPE_ITEM)
                {
                    // 「フレンド枠拡張(id:100001)」は決め打ち
                    if (getId == 100001)
                    {
                        actualId = (int)ItemData.EItemType.eITEM_TYPE_MAX;
                    }
                    else
                    {
                        actualId = ItemData.GetItemIdByServerId(getId);
                    }
                }
                bonusData.itemID = actualId;
                bonusData.num = getNum;
                // The cumulative entries are appended in row order.
                m_NetDataManager.loginBonusData.AddLoginBonusList(bonusData);
            }

            index++;
            // The same row layout and id mapping as the cumulative list, but the entries go into
            // today's bonus data.
            object[,] valueXmlToday = _AnalyzeArrayXml2(xmlString, 3, true, index - 1, false);     // 次のデータが入っていない時はXMLが無いためindex位置を直す
            for (int i = 0; i < valueXmlToday.GetLength(0); i++)
            {
                int getType = Convert.ToInt32(valueXmlToday[i, 0]);
                int getId = Convert.ToInt32(valueXmlToday[i, 1]);
                int getNum = Convert.ToInt32(valueXmlToday[i, 2]);

                LoginBonusData.BonusData bonusData = new LoginBonusData.BonusData();
                bonusData.itemType = (LoginBonusData.EBonusItemType)getType;
                int actualId = getId;
                if (getType == (int)LoginBonusData.EBonusItemType.eTYPE_ITEM)
                {
                    // 「フレンド枠拡張(id:100001)」は決め打ち
                    if (getId == 100001)
                    {
                        actualId = (int)ItemData.EItemType.eITEM_TYPE_MAX;
                    }
                    else
                    {
                        actualId = ItemData.GetItemIdByServerId(getId);
                    }
                }
                bonusData.itemID = actualId;
                bonusData.num = getNum;
                // Today's entries are appended in row order.
                m_NetDataManager.loginBonusData.AddTodayBonusData(bonusData);
            }

            index++;
            // The same row layout and id mapping again, this time for the next bonus list.
            object[,] valueXmlNext = _AnalyzeArrayXml2(xmlString, 3, true, index - 1, false);     // 次のデータが入っていない時はXMLが無いためindex位置を直す
            for (int i = 0; i < valueXmlNext.GetLength(0); i++)
            {
                int getType = Convert.ToInt32(valueXmlNext[i, 0]);
                int getId = Convert.ToInt32(valueXmlNext[i, 1]);
                int getNum = Convert.ToInt32(valueXmlNext[i, 2]);

                LoginBonusData.BonusData bonusData = new LoginBonusData.BonusData();
                bonusData.itemType = (LoginBonusData.EBonusItemType)getType;
                int actualId = getId;
                if (getType == (int)LoginBonusData.EBonusItemType.eTYPE_ITEM)
                {
                    // 「フレンド枠拡張(id:100001)」は決め打ち
                    if (getId == 100001)
                    {
                        actualId = (int)ItemData.EItemType.eITEM_TYPE_MAX;
                    }
                    else
                    {
                        actualId = ItemData.GetItemIdByServerId(getId);
                    }
                }
                bonusData.itemID = actualId;
                bonusData.num = getNum;
                // The next entries are appended in row order.
                m_NetDataManager.loginBonusData.AddNextBonusData(bonusData);
            }
        }
    }

    #endregion

    #region プラットフォームユーザー関連

    /// <summary>
    /// プラットフォームユーザーバインド通信
    /// </summary>
    public void RequestXmlBindUser(string uid, string session, int platformId)
    {
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_BIND))
        {
            return;
        }

        // This uses the same parameters as the platform login request, but the reply is handled by
        // _XmlAnalyzeBindUser.
        OrderedDictionary bpdkwParameter = new OrderedDictionary();
        bpdkwParameter.Add("userID", _GetUserID());
        bpdkwParameter.Add("password", _GetUserPassword());
        bpdkwParameter.Add("uid", uid);
        bpdkwParameter.Add("session", session);
        bpdkwParameter.Add("platformId", platformId);

        // The id and password sent are kept in m_GeneralVal slots 0 and 1, as in the login
        // request.
        m_GeneralVal[0] = _GetUserID();
        m_GeneralVal[1] = _GetUserPassword();

        string jsonWdp = _CreateXmlRpcRequest(bpdkwParameter, SERVER_FUNC_NAME[(int)funcCallType]);
        StartCoroutine(_ConnectWaitServer(jsonWdp, _XmlAnalyzeBindUser));
    }

    /// <summary>
    /// プラットフォームユーザーバインド結果解析をする.
    /// </summary>
    /// <param name='xmlString'>
    /// ゲームサーバー結果.
    /// </param>
    private void _XmlAnalyzeBindUser(string xmlString)
    {
        // 値を取得
        if (_IsBooleanTrue(xmlString))
        {
            // Only a boolean true reply sets the flag. Any other reply that reaches this method
            // sets it to false.
            m_NetDataManager.playerData.isBindPlatformUser = true;
        }
        else
        {
            m_NetDataManager.playerData.isBindPlatformUser = false;
        }
    }

    #endregion

    #region ユーザー管理関連

    /// <summary>
    /// 初回ログイン 新規ユーザー登録をする
    /// </summary>
    /// <param name='password'>
    /// Password.
    /// </param>
    /// <param name='userName'>
    /// User name.
    /// </param>
    /// <param name='oneTimeTokenUpdateFlag'>
    /// PlatformsUlti.GetOneTimeToken()の呼出直後であることが担保されている場合のみ、"false"を指定してください。
    /// </param>
    public void RequestXmlCreateUser(string password, string userName, bool oneTimeTokenUpdateFlag)
    {
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_CREAT_USER))
        {
            return;
        }

        // Each of "<", ">" and "&" is replaced everywhere in the name by a string decoded from a
        // three-byte UTF-8 sequence, so the raw character no longer appears in the name that is
        // sent.
        if (userName.IndexOf("<") >= 0)
        {
            byte[] buf = new byte[]{ 0xEF, 0xBC, 0x9C };
            string zenkakuMozi = System.Text.Encoding.UTF8.GetString(buf);
            userName = userName.Replace("<", zenkakuMozi);
        }
        if (userName.IndexOf(">") >= 0)
        {
            byte[] buf = new byte[]{ 0xEF, 0xBC, 0x9E };
            string zenkakuMozi = System.Text.Encoding.UTF8.GetString(buf);
            userName = userName.Replace(">", zenkakuMozi);
        }
        if (userName.IndexOf("&") >= 0)
        {
            byte[] buf = new byte[]{ 0xEF, 0xBC, 0x86 };
            string zenkakuMozi = System.Text.Encoding.UTF8.GetString(buf);
            userName = userName.Replace("&", zenkakuMozi);
        }

        OrderedDictionary bpdkwParameter = new OrderedDictionary();
        bpdkwParameter.Add("passWord", password);
        bpdkwParameter.Add("userName", userName);
        // The app version and the device token are sent along with the credentials.
        bpdkwParameter.Add("version", m_NetDataManager.appVersion);
		bpdkwParameter.Add("token", Notification.DeviceToken);

        // The one-time token is rebuilt when none is cached or when the flag is true. With false,
        // the cached m_OneTimeToken is reused. The token is built from the password and the
        // already-replaced name.
        if (m_OneTimeToken == null || oneTimeTokenUpdateFlag)
        {
            m_OneTimeToken = _MakeOneTimeTokenExceptID(password, userName);
        }
		bpdkwParameter.Add("oneTime", m_OneTimeToken);

		string jsonWdp = _CreateXmlRpcRequest(bpdkwParameter, SERVER_FUNC_NAME[(int)funcCallType]);
        // The reply is handled by _XmlAnalyzeCreateUser.
        StartCoroutine(_ConnectWaitServer(jsonWdp, _XmlAnalyzeCreateUser));
    }

    /// <summary>
    /// アカウント作成結果解析をする.
    /// </summary>
    /// <param name='xmlString'>
    /// ゲームサーバー結果.
    /// </param>
    private void _XmlAnalyzeCreateUser(string xmlString)
    {
        int index = 2;
        int i;
        int j;

        // Row 0 holds the user id and the invite id, read in the same way as in the registration
        // parser.
        object[,] valueXml = _AnalyzeArrayXml(xmlString, index, false, 1, false);
        int userId = Int32.Parse(valueXml[0, 0].ToString());                //!< ユーザーID
        string inviteId = valueXml[0, 1].ToString();                        //!< 招待ID

        // プレイヤー登録
        m_NetDataManager.playerData.userId = userId;
        m_NetDataManager.playerData.inviteId = inviteId;

        // 作成したキャラの登録
        object[,] valueXmlCard = _AnalyzeArrayXml(xmlString, index, true, 2, false);
        // Unlike the registration parser, every row is considered here, including the last one.
        // Rows with both ids positive are added as cards.
        for (i = 0; i < valueXmlCard.GetLength(0); i++)
        {
            int monsterId = System.Convert.ToInt32(valueXmlCard[i, 0]);     //!< モンスターID
            int uniqueId = System.Convert.ToInt32(valueXmlCard[i, 1]);      //!< ユニークID
            if (monsterId > 0 && uniqueId > 0)
            {
                m_NetDataManager.playerData.AddCard(uniqueId, monsterId, 1, 0, 0);
            }
        }
        // デッキを初期化して保存
        m_NetDataManager.deckDataManager.Reset();

        // The deck layout is the same as in registration: five deck arrays under array 1 of array
        // 0, with 10 rows of four columns each.
        string roguArray = XmlRpcAnalyze.GetArrayString(xmlString, 0);      //!< 「user」配列
        string escArray = XmlRpcAnalyze.GetArrayString(roguArray, 1);        //!< 「user」-
        string[] deckArray = new string[5];

        for (i = 0; i < 5; i++)
        {
            deckArray[i] = XmlRpcAnalyze.GetArrayString(escArray, i);

            int deckNum = System.Convert.ToInt32(XmlRpcAnalyze.GetValueFromArrayString(deckArray[i], 1)[0, 0]);
            int cardMax = 10;

            object[,] allDeckValueXml = XmlRpcAnalyze.GetValueArrayFromArrayString(deckArray[i], 4);
            for (j = 0; j < cardMax; j++)
            {
                int company = System.Convert.ToInt32(allDeckValueXml[j, 0]);        //!<　.会社名
                int series = System.Convert.ToInt32(allDeckValueXml[j, 1]);         //!<　.シリーズ名
                int numbering = System.Convert.ToInt32(allDeckValueXml[j, 2]);      //!<　.カード/モンスターNo
                int cardRank = System.Convert.ToInt32(allDeckValueXml[j, 3]);       //!<　.レアリティ/カードランク

                m_NetDataManager.deckDataManager.SetDeckData(deckNum, company, series, numbering, cardRank);
            }
        }
        // The selected deck is set to null only after all five decks are filled. No password or
        // platform fields are read from this reply.
        m_NetDataManager.deckDataManager.SetSelectedDeck(null);
    }

    #endregion

    #region タイトル:メンテナンス抑制対策

    /// <summary>
    /// 仮想：メンテナンス抑制対策通信.
    /// </summary>
    public void RequestXmlCheckMaintenance()
    {
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_CHECK_MAINTENANCE))
        {
            return;
        }

        OrderedDictionary bpdkwParameter = new OrderedDictionary();
        // This sends only the stored user id and password.
        bpdkwParameter.Add("userId", _GetUserID());
        bpdkwParameter.Add("password", _GetUserPassword());
        string jsonWdp = _CreateXmlRpcRequest(bpdkwParameter, SERVER_FUNC_NAME[(int)funcCallType]);
        StartCoroutine(_ConnectWaitServer(jsonWdp, _XmlAnalyzeCheckMaintenance));
    }

    /// <summary>
    /// メンテナンス抑制対策通信結果解析を行う
    /// </summary>
    /// <param name='xmlString'>
    /// ゲームサーバー結果.
    /// </param>
    private void _XmlAnalyzeCheckMaintenance(string xmlString)
    {
        // The reply content is not read, so any reply that reaches this method sets
        // maintenanceRestTime to 1.
        m_NetDataManager.maintenanceRestTime = 1;
    }

    #endregion

    #region アセットバンドル:ダウンロード完了

    /// <summary>
    /// アセットバンドルダウンロードした事を知らせる通信.
    /// </summary>
    public void RequestXmlAssetBundleFinish()
    {
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_ASSET_BUNDLE_FINISH))
        {
            return;
        }

        // osType is sent as the fixed value 2 on every call.
        int osType = 2;

        OrderedDictionary bpdkwParameter = new OrderedDictionary();
        bpdkwParameter.Add("userId", _GetUserID());
        bpdkwParameter.Add("password", _GetUserPassword());
        bpdkwParameter.Add("osType", osType);
        string jsonWdp = _CreateXmlRpcRequest(bpdkwParameter, SERVER_FUNC_NAME[(int)funcCallType]);
        StartCoroutine(_ConnectWaitServer(jsonWdp, _XmlAnalyzeAssetBundleFinish));
    }

    /// <summary>
    /// アセットバンドルダウンロードした事を知らせる通信結果解析を行う
    /// </summary>
    /// <param name='xmlString'>
    /// ゲームサーバー結果.
    /// </param>
    private void _XmlAnalyzeAssetBundleFinish(string xmlString)
    {
        // SaveFunction runs once the server has answered. The reply content is not inspected.
        SaveFunction();
    }

    #endregion



    #region マイページ

    /// <summary>
    /// 成果リスト取得通信
    /// </summary>
    public void RequestXmlMyPage()
    {
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_MYPAGE))
        {
            return;
        }

        // The app version is sent unchanged as the version parameter.
        string versionAppDetail = m_NetDataManager.appVersion;

        bool debugInfopopFlag = false;
        if (DebugMenu.Instance() != null)
        {
            debugInfopopFlag = (bool)DebugMenu.Instance().GetChildDebugValue(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_POPUP_INFO, (int)DebugMenu.EDebugChildType.eDEBUG_CHILD_TYPE_POPUP_INFO_MODE_CHANGE);
        }
        // debugMode is sent as 0 normally and as 1 when the popup-info debug toggle is on.
        int debugMode = 0;
        if (debugInfopopFlag)
        {
            debugMode = 1;
        }

        OrderedDictionary bpdkwParameter = new OrderedDictionary();
        bpdkwParameter.Add("userID", _GetUserID());
        bpdkwParameter.Add("password", _GetUserPassword());
        bpdkwParameter.Add("version", versionAppDetail);
        bpdkwParameter.Add("debugMode", debugMode);
		bpdkwParameter.Add("token", Notification.DeviceToken);

        OrderedDictionary[] valueArray = null;

        // PlayerRewardCount is the number of stored reward entries. With 0 or less, no IV is added
        // and the plain request is sent.
        int num = McPrefs.GetInt("PlayerRewardCount", 0);
        if (0 < num)
        {
            // One new IV is made for each request. It is sent as hex under the "IV" key and is
            // used to encode every field of every entry.
            byte[] initialVector = m_NetDataManager.crypt.GetNewIV();
            bpdkwParameter.Add("IV", Crypt.ToHexString(initialVector));

            valueArray = new OrderedDictionary[num];
            // The user id text is prefixed to the key for the "grid" field. For example, user 1234
            // with key "abc" encodes "1234abc".
            string userIdString = _GetUserID().ToString();

            for (int i = 0; i < num; i++)
            {
                // DataManagerでタイムスタンプも報酬リストも作っていると、
                // この時動的に探せないので、決め打ちで通信を組む
                int point = McPrefs.GetInt(
                    SaveDataList.GetPlayerRewardKey("PlayerRewardMetapsPoint", i), 0);
                string key = McPrefs.GetString(
                    SaveDataList.GetPlayerRewardKey("PlayerRewardAppID", i), string.Empty);
                int myPoint = McPrefs.GetInt(
                    SaveDataList.GetPlayerRewardKey("PlayerRewardMyAppPoint", i), 0);
                string scenario = McPrefs.GetString(
                    SaveDataList.GetPlayerRewardKey("PlayerRewardScenario", i), string.Empty);
                string appId = McPrefs.GetString(
                    SaveDataList.GetPlayerRewardKey("PlayerRewardAppID", i), string.Empty);
                string appName = McPrefs.GetString(
                    SaveDataList.GetPlayerRewardKey("PlayerRewardAppName", i), string.Empty);
                // Each entry carries six fields, each encoded by EncodeForNetwork with the shared
                // IV.
                valueArray[i] = new OrderedDictionary(6);
                valueArray[i].Add("point", m_NetDataManager.crypt.EncodeForNetwork(point, initialVector));
                valueArray[i].Add("grid", m_NetDataManager.crypt.EncodeForNetwork(userIdString + key, initialVector));
                valueArray[i].Add("ucur", m_NetDataManager.crypt.EncodeForNetwork(myPoint, initialVector));
                valueArray[i].Add("scn", m_NetDataManager.crypt.EncodeForNetwork(scenario, initialVector));
                valueArray[i].Add("aid", m_NetDataManager.crypt.EncodeForNetwork(appId, initialVector));
                valueArray[i].Add("aname", m_NetDataManager.crypt.EncodeForNetwork(appName, initialVector));
            }
        }
        string jsonWdp;
        // valueArray is null exactly when no entries are stored, because any positive count
        // creates an array of that length.
        if (valueArray == null || valueArray.Length <= 0)
        {
            jsonWdp = _CreateXmlRpcRequest(bpdkwParameter, SERVER_FUNC_NAME[(int)funcCallType]);
        }
        else
        {
            // When entries exist, they are sent as an array alongside the base parameters through
            // _CreateXmlRpcArray2Request, with 0 as the final argument.
            jsonWdp = _CreateXmlRpcArray2Request(bpdkwParameter, valueArray,
                SERVER_FUNC_NAME[(int)funcCallType], 0);
        }
        // The reply is handled by _XmlAnalyzeMyPage.
        StartCoroutine(_ConnectWaitServer(jsonWdp, _XmlAnalyzeMyPage));
    }
    #endregion マイページ

    #endregion
}
