/*
 * Builds XML-RPC requests and parses the server's replies for the startup version check,
 * translation text update, shop list, item and in-app stone purchases, deck saving, the gacha list
 * and gacha draws. Each Request method marks the call type, usually through
 * _RequestXmlInitializeSetting, packs user ID, password and call values into an OrderedDictionary
 * and starts _ConnectWaitServer with the matching _XmlAnalyze handler as the callback. Values the
 * reply must be checked against travel from request to handler in m_GeneralVal. Update progress is
 * kept in m_ReversionNo and m_ReversionMax. Purchase requests create m_OneTimeToken only when it
 * is null.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Xml;
using System.IO.Compression;
using System.Collections.Generic;
using JsonFx.Json;

//==================================================
/*!	@class AppNetworkManager
	@brief アプリケーション通信管理
 */
public partial class AppNetworkManager : MonoBehaviour
{
    /// <summary>
    /// XmlText＞バージョン・汎用データ初期化
    /// </summary>
    /// <param name="xmlString">Xml文字列</param>
    void _XmlAnalyzeVersionInitGame(String xmlString)
    {
        // The version block is read as rows of at least four columns: the server version string, a
        // flag number, and two candidate columns for the update-check value.
        object[,] pointData = _AnalyzeArrayXml(xmlString, 6);

        // The client version is expected to have at least three dot-separated parts, because index
        // 2 of its split is read when the translation flag asks for text.
        String defVersion = m_NetDataManager.appVersion;
        int versionCode = 0;

        String serverVersion = defVersion;

        String originalVersion = String.Empty;

        // ----------------- ここから翻訳がらみの特殊な処理

        for (int i = 0; i < pointData.GetLength(0); ++i)
        {
            // When several rows arrive, the counters add up over all of them, but originalVersion
            // and versionCode keep only what the last row set.
            originalVersion = pointData[i, 0].ToString();

            //バージョン情報変換
            int reversion = System.Convert.ToInt32(pointData[i, 1]);

            //依存関係のあるバージョンを常に同じフォーマットに保つ為。
            String[] defVersionFormat = defVersion.Split('.');
            String[] serVersionFormat = originalVersion.Split('.');

            int checkUpdate = 0;
            // When _IsAnalyzeNullXml reports a gap in the data, the update-check value sits one
            // column earlier, at column 2 instead of 3.
            if (_IsAnalyzeNullXml(xmlString))
            {//データに穴開いているとき
                checkUpdate = Convert.ToInt32(pointData[i, 2]);
            }
            else
            {
                checkUpdate = Convert.ToInt32(pointData[i, 3]);
            }

            // Each check reads the parity of one decimal position of the flag. For 10: 10/100=0
            // gives 0 (text needed), 10/10=1 gives 1, 10%2=0 gives 0. For 111 all three checks
            // give 1 and nothing is fetched.
            int appTranslationCheck = reversion / 100 % 2;//翻訳ファイルチェック 0:strings差替必要 1:strings差替必要なし
            int appAssetBundleCheck = reversion / 10 % 2; //アセットチェック     0:バンドル差替必要 1:バンドル差替必要なし
            int appVersionCheck = reversion / 1 % 2;      //アップバージョン 母体(x.x.x)のチェック 0:母体差し替えが必要 1:母体は問題なくサーバー側のバージョンが上 本来はチェックしない(旧仕様)
                                                          // !!!!!!!!!!!!!!!!!!!!!!!!!!!!
                                                          // ここではサーバーバージョンはx.x.x.x形式なので注意。
                                                          // !!!!!!!!!!!!!!!!!!!!!!!!!!!!

            // ---- 通信数を積む準備だよ。
            if (appTranslationCheck == 0)
            {
                //テキスト通信：数を増やす
                ++m_ReversionMax;
            }
            // m_ReversionMax counts every download this row will cause. It is the denominator of
            // the "n/max" progress text built below and in _XmlAnalyzeTextVersionInitGame.
            if (appAssetBundleCheck == 0)
            {
                //アセットバンドル通信：数を増やす
                ++m_ReversionMax;
            }
            // A four-part server version means the binary check is settled here without a
            // download, so it adds nothing to the maximum. This matches the versionCode 3 branch,
            // which does not advance m_ReversionNo either.
            if (appVersionCheck == 0
                && serVersionFormat.Length < 4)
            {
                //バイナリ通信：数を増やす
                //サーバーバージョンが4桁だったらバージョンファイルは差し替わっているので加算しない。
                ++m_ReversionMax;
            }

            // ----
            if (appTranslationCheck == 0)
            {
                // The branches are exclusive and the text check wins. A row needing both text and
                // assets takes versionCode 1 and counts only one step in m_ReversionNo, though
                // m_ReversionMax grew by two.
                ++m_ReversionNo;
                // versionCode picks the outcome in the switch below: 0 when no check asks for
                // anything, 1 for a text update, 2 for an asset or three-part binary update, and 3
                // when a four-part server version is accepted directly.
                versionCode = 1;
                //クライアントバージョンとサーバーバージョンを吸収
                //		テキストバージョンx.x.x ←クライアント
                if (serVersionFormat.Length >= 4)
                {//サーバーバージョンが4桁だったら
                    serverVersion = serVersionFormat[0] + "." + serVersionFormat[1] + "." + defVersionFormat[2] + "." + serVersionFormat[3];
                }
                else
                {
                    serverVersion = serVersionFormat[0] + "." + serVersionFormat[1] + "." + defVersionFormat[2] + ".00";
                }
            }
            else if (appAssetBundleCheck == 0)
            {
                ++m_ReversionNo;
                versionCode = 2;
                //クライアントバージョンとサーバーバージョンを吸収、しない。
                serverVersion = originalVersion;
            }
            else if (appVersionCheck == 0)
            {
                if (serVersionFormat.Length < 4)
                {
                    // This branch is reached only when text and assets both need nothing and the
                    // server version has three parts.
                    ++m_ReversionNo;
                    versionCode = 2;
                    //クライアントバージョンとサーバーバージョンを吸収、しない。
                    serverVersion = originalVersion;
                }
                else
                {
                    // With a four-part server version, the stored appVersion is replaced directly.
                    // RequestXmlTextVersionInitGame later sends this updated value.
                    versionCode = 3;
                    serverVersion = originalVersion;
                    m_NetDataManager.appVersion = originalVersion;
                }
            }

            // An update-check value of exactly 2 closes invites. Any other value, including 0,
            // opens them. On each row the flag is rewritten, so the last row decides it.
            if (checkUpdate == 2)
            {
                m_NetDataManager.playerData.isInviteOpen = false;
            }
            else
            {
                m_NetDataManager.playerData.isInviteOpen = true;
            }
        }
        // -----------------

        int tagCount = 4;
        // A second block of four columns at block index 4 carries the asset bundle location and
        // two dates. Row 0 is read without a length check, so a reply missing this block cannot be
        // processed.
        object[,] infoData = _AnalyzeArrayXml(xmlString, tagCount, true, 4);

        m_AssetBundleURI = Convert.ToString(infoData[0, 0]);
        m_AssetBundleDirectory = Convert.ToString(infoData[0, 1]);

        // DateTime.Parse throws FormatException on text it cannot read as a date, which stops the
        // rest of this handler, including the versionCode switch.
        m_NetDataManager.paymentStopDate = DateTime.Parse(infoData[0, 2].ToString());
        UnityEngine.Debug.Log("AAAAAAAAA==" + m_NetDataManager.paymentStopDate);

        m_NetDataManager.closeDate = DateTime.Parse(infoData[0, 3].ToString());

        switch (versionCode)
        {
            // Nothing needs updating. The success message comes from a fixed UTF-8 byte table.
            case 0:
                successMessage = true;
                byte[] originalMessage = new byte[] { 229, 183, 178, 231, 187, 143, 230, 152, 175, 230, 156, 128, 230, 150, 176, 231, 137, 136, 230, 156, 172 };
                m_OriginalMessage = System.Text.Encoding.UTF8.GetString(originalMessage);
                break;

            case 1:
                // A text update closes the connect dialog and raises m_VersionUpdate.
                // connectSuccess is cleared here, and the follow-up text request is left to the
                // code that watches m_VersionUpdate.
                ConnectDialog.Instance().ConnectEnd();

                connectSuccess = false;
                m_VersionUpdate = true;
                break;

            case 2:
                successMessage = true;
                byte[] originalMessage23 = new byte[] { 230, 155, 180, 230, 150, 176, 228, 184, 173 };
                // This clamp keeps the progress text from showing a numerator larger than its
                // maximum.
                if (m_ReversionNo > m_ReversionMax)
                {
                    m_ReversionNo = m_ReversionMax;
                }
                m_OriginalMessage = originalVersion + System.Text.Encoding.UTF8.GetString(originalMessage23) + "\n" + m_ReversionNo + "/" + m_ReversionMax;
                m_PauseConnectMessage = true;
                // The same reply is passed straight to the text-version parser. That advances
                // m_ReversionNo again, sets appVersion from the reply's first column and applies
                // its translation data without a second request.
                _XmlAnalyzeTextVersionInitGame(xmlString);//引き続きだだだーっと通信を開始するよ。
                break;

            case 3:
                // Clearing m_PauseConnectMessage lets the message show without holding the
                // connection screen, unlike case 2.
                successMessage = true;
                m_PauseConnectMessage = false;

                byte[] originalMessage3 = new byte[] { 230, 155, 180, 230, 150, 176, 229, 174, 140, 230, 136, 144 };
                m_OriginalMessage = originalVersion + System.Text.Encoding.UTF8.GetString(originalMessage3);
                break;
        }

    }

    /// <summary>
    /// XML通信＞テキストバージョンチェック・汎用・初期化
    /// </summary>
    public void RequestXmlTextVersionInitGame()
    {
        // The call type is set here directly, not through _RequestXmlInitializeSetting, along with
        // the connecting flag and receive timeout that the wait coroutine reads.
        funcCallType = ENetworkCallType.eNETWORK_CALL_TYPE_TEXT_VERSION_INIT_GAME;
        m_ConnectingWWW = true;
        m_ReceiveWaitTime = CONNECT_WAIT_TIME;

        // This sends whatever appVersion holds at call time, which the version handler may already
        // have replaced with a four-part server version.
        String serverVersion = m_NetDataManager.appVersion;

        System.Collections.Specialized.OrderedDictionary limitParam = new OrderedDictionary();
        limitParam.Add("userID", _GetUserID());
        limitParam.Add("password", _GetUserPassword());
        limitParam.Add("version", serverVersion);

        String xmlString = _CreateXmlRpcRequest(limitParam, SERVER_FUNC_NAME[(int)funcCallType]);
        StartCoroutine(this._ConnectWaitServer(xmlString, _XmlAnalyzeTextVersionInitGame));
    }

    /// <summary>
    /// XmlText＞テキストバージョン・汎用データ初期化
    /// </summary>
    /// <param name="xmlString">Xml文字列</param>
    private void _XmlAnalyzeTextVersionInitGame(String xmlString)
    {
        // Only the last row's first column is kept as the new version. With no rows, the version
        // stays empty, and that empty string is then stored in appVersion.
        object[,] pointData = _AnalyzeArrayXml(xmlString, 2);

        String serverVersion = String.Empty;
        for (int i = 0; i < pointData.GetLength(0); ++i)
        {
            serverVersion = pointData[i, 0].ToString();
        }

        //ここできて初めて弾くのが正解らしい。
        successMessage = true;
        m_PauseConnectMessage = false;
        // Each text update counts as one completed step. It is clamped so that repeated entry
        // through the version handler's case 2 cannot push the count past m_ReversionMax.
        ++m_ReversionNo;
        if (m_ReversionNo > m_ReversionMax)
        {
            m_ReversionNo = m_ReversionMax;
        }

        byte[] setUpdate = new byte[] { 230, 155, 180, 230, 150, 176, 229, 174, 140, 230, 136, 144 };
        m_OriginalMessage = serverVersion + System.Text.Encoding.UTF8.GetString(setUpdate) + "\n" + m_ReversionNo + "/" + m_ReversionMax;
        // The version is stored before the translation data is applied, so a failure inside
        // _XmlAnalyzeTextData still leaves appVersion updated.
        m_NetDataManager.appVersion = serverVersion;
        //翻訳アップデート
        _XmlAnalyzeTextData(xmlString);
    }

    /// <summary>
    /// XML通信＞商品一覧取得（ショップ）
    /// </summary>
    public void RequestXmlShopList()
    {
        // _RequestXmlInitializeSetting returning false means the request is not sent and no
        // handler runs.
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_SHOP_LIST))
        {
            return;
        }

        System.Collections.Specialized.OrderedDictionary limitParam = new OrderedDictionary();
        limitParam.Add("userID", _GetUserID());
        limitParam.Add("password", _GetUserPassword());
        // m_ShopCallType is sent as the shop type and is also read by _XmlAnalyzeShopList to pick
        // which screen receives the result. It must not change while the request is in flight.
        limitParam.Add("shopType", (int)m_ShopCallType);

        String xmlString = _CreateXmlRpcRequest(limitParam, SERVER_FUNC_NAME[(int)funcCallType]);
        StartCoroutine(this._ConnectWaitServer(xmlString, _XmlAnalyzeShopList));
    }

    /// <summary>
    /// XmlText＞商品一覧（ショップ）
    /// </summary>
    /// <param name="xmlString">Xml文字列</param>
    private void _XmlAnalyzeShopList(String xmlString)
    {
        const int navigaterParamNum = 2;
        // The navigator block holds two text IDs. If it has several rows, only the last row's
        // values are used, and with no rows both IDs stay 0.
        object[,] navigaterData = _AnalyzeArrayXml(xmlString, navigaterParamNum);

        int navigaterTextID = 0;
        int moneyItemTextID = 0;
        for (int i = 0; i < navigaterData.GetLength(0); ++i)
        {
            navigaterTextID = System.Convert.ToInt32(navigaterData[i, 0]);
            moneyItemTextID = System.Convert.ToInt32(navigaterData[i, 1]);
        }

        const int goodsParamNum = 10;
        // Goods rows are read from block index 3 with ten columns. Column 0 is the sale type that
        // splits stone goods from event goods.
        object[,] goodsData = _AnalyzeArrayXml(xmlString, goodsParamNum, true, 3);
        int eventGoodsNum, stoneGoodsNum;
        eventGoodsNum = stoneGoodsNum = 0;
        // This first pass only counts each kind, so that every screen can size its lists through
        // CreateShopInfo before the second pass fills slots with SetShopInfo.
        for (int j = 0; j < goodsData.GetLength(0); ++j)
        {
            int type = System.Convert.ToInt32(goodsData[j, 0]);
            if (type == (int)CommonDefine.EShopSaleType.STONE_SALE)
            {
                stoneGoodsNum++;
            }
            else
            {
                eventGoodsNum++;
            }
        }

        // The menu and gacha shops share the menu shop page. The puzzle type is accepted but
        // updates no screen. Each target is used only when its manager instance exists.
        switch (m_ShopCallType)
        {
            case EShopCallType.eSHOP_CALL_TYPE_MENU:
            case EShopCallType.eSHOP_CALL_TYPE_GACHA:
                if (MenuManager.Instance())
                {
                    MenuManager.Instance().shopPage.SetNavigaterTextID(navigaterTextID, moneyItemTextID);
                    MenuManager.Instance().shopPage.CreateShopInfo(eventGoodsNum, stoneGoodsNum);
                }
                break;

            case EShopCallType.eSHOP_CALL_TYPE_PUZZLE:
                break;

            case EShopCallType.eSHOP_CALL_TYPE_QUEST:
                if (PusherManager.Instance())
                {
                    PusherManager.Instance().pusherShop.SetNavigaterTextID(navigaterTextID, moneyItemTextID);
                    PusherManager.Instance().pusherShop.CreateShopInfo(eventGoodsNum, stoneGoodsNum);
                }
                break;

            case EShopCallType.eSHOP_CALL_TYPE_RESULT:
                if (ResultManager.Instance())
                {
                    ResultManager.Instance().resultData.SetNavigaterTextID(navigaterTextID, moneyItemTextID);
                    ResultManager.Instance().resultData.CreateShopInfo(eventGoodsNum, stoneGoodsNum);
                }
                break;

            case EShopCallType.eSHOP_CALL_TYPE_CONTINUE:
                if (PusherManager.Instance())
                {
                    PusherManager.Instance().pusherContinue.SetNavigaterTextID(navigaterTextID, moneyItemTextID);
                    PusherManager.Instance().pusherContinue.CreateShopInfo(eventGoodsNum, stoneGoodsNum);
                }
                break;
        }
        int eventGoodsCount, stoneGoodsCount;
        eventGoodsCount = stoneGoodsCount = 0;
        // The second pass keeps a separate running index for each kind. For example, type order
        // event, stone, event fills event slots 0 and 1 and stone slot 0.
        for (int k = 0; k < goodsData.GetLength(0); ++k)
        {
            int type = System.Convert.ToInt32(goodsData[k, 0]);
            int goodsID = System.Convert.ToInt32(goodsData[k, 1]);
            int itemID = System.Convert.ToInt32(goodsData[k, 2]);
            int setNum = System.Convert.ToInt32(goodsData[k, 3]);
            int iconID = System.Convert.ToInt32(goodsData[k, 4]);
            int titleTextID = System.Convert.ToInt32(goodsData[k, 6]);
            int cost = System.Convert.ToInt32(goodsData[k, 7]);
            int commentTextID = System.Convert.ToInt32(goodsData[k, 8]);
            int maxNum = System.Convert.ToInt32(goodsData[k, 9]);

            CommonDefine.ShopInfo shopInfo;
            shopInfo.goodsID = goodsID;
            shopInfo.itemID = itemID;
            shopInfo.setNum = setNum;
            shopInfo.iconID = iconID;
            shopInfo.titleTextID = titleTextID;
            shopInfo.cost = cost;
            shopInfo.commentTextID = commentTextID;
            shopInfo.maxNum = maxNum;

            // Event goods use the two-argument SetShopInfo. Stone goods pass false as a third
            // argument and use stoneGoodsCount as their index.
            if (type != (int)CommonDefine.EShopSaleType.STONE_SALE)
            {
                switch (m_ShopCallType)
                {
                    case EShopCallType.eSHOP_CALL_TYPE_MENU:
                    case EShopCallType.eSHOP_CALL_TYPE_GACHA:
                        if (MenuManager.Instance())
                        {
                            MenuManager.Instance().shopPage.SetShopInfo(eventGoodsCount, shopInfo);
                        }
                        break;

                    case EShopCallType.eSHOP_CALL_TYPE_PUZZLE:
                        break;

                    case EShopCallType.eSHOP_CALL_TYPE_QUEST:
                        if (PusherManager.Instance())
                        {
                            PusherManager.Instance().pusherShop.SetShopInfo(eventGoodsCount, shopInfo);
                        }
                        break;

                    case EShopCallType.eSHOP_CALL_TYPE_RESULT:
                        if (ResultManager.Instance())
                        {
                            ResultManager.Instance().resultData.SetShopInfo(eventGoodsCount, shopInfo);
                        }
                        break;

                    case EShopCallType.eSHOP_CALL_TYPE_CONTINUE:
                        if (PusherManager.Instance())
                        {
                            PusherManager.Instance().pusherContinue.SetShopInfo(eventGoodsCount, shopInfo);
                        }
                        break;
                }
                ++eventGoodsCount;
            }
            else
            {
                switch (m_ShopCallType)
                {
                    case EShopCallType.eSHOP_CALL_TYPE_MENU:
                    case EShopCallType.eSHOP_CALL_TYPE_GACHA:
                        MenuManager.Instance().shopPage.SetShopInfo(stoneGoodsCount, shopInfo, false);
                        break;

                    case EShopCallType.eSHOP_CALL_TYPE_PUZZLE:
                        break;

                    case EShopCallType.eSHOP_CALL_TYPE_QUEST:
                        if (PusherManager.Instance())
                        {
                            PusherManager.Instance().pusherShop.SetShopInfo(stoneGoodsCount, shopInfo, false);
                        }
                        break;

                    case EShopCallType.eSHOP_CALL_TYPE_RESULT:
                        if (ResultManager.Instance())
                        {
                            ResultManager.Instance().resultData.SetShopInfo(stoneGoodsCount, shopInfo, false);
                        }
                        break;

                    case EShopCallType.eSHOP_CALL_TYPE_CONTINUE:
                        if (PusherManager.Instance())
                        {
                            PusherManager.Instance().pusherContinue.SetShopInfo(stoneGoodsCount, shopInfo, false);
                        }
                        break;
                }
                ++stoneGoodsCount;
            }
        }
    }

    /// <summary>
    /// XML通信＞ショップ購入
    /// </summary>
    /// <param name="goodsNo">グッズNo</param>
    /// <param name="itemNo">アイテムNo</param>
    /// <param name="buyNum">購入数量</param>
    /// <param name="stoneCost">ストーン消費</param>
    /// <param name="questUniqID">クエストユニークID</param>
    /// <param name="questType">クエストタイプ</param>
    public void RequestXmlShopBuyItem(int goodsNo, int itemNo, int buyNum, int stoneCost, int questUniqID = 0, int questType = (int)EPusherClearType.eSHOP_NORMAL, int setNum = 1)
    {
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_SHOP_BUY_ITEM))
        {
            return;
        }

        // The purchase is reported to TalkingData when the request is issued, before the server
        // has confirmed it.
        TalkingDataManager.Get.OnBuyItem(itemNo, buyNum, stoneCost);

        System.Collections.Specialized.OrderedDictionary limitParam = new OrderedDictionary();
        limitParam.Add("userID", _GetUserID());
        limitParam.Add("password", _GetUserPassword());
        limitParam.Add("goodsNo", goodsNo);
        limitParam.Add("buyNum", buyNum);
        // The stone count sent is the client's current balance. The server's reply is checked
        // against this balance minus stoneCost.
        limitParam.Add("stoneNum", m_NetDataManager.playerData.dia);
        limitParam.Add("questUniqID", questUniqID);
        limitParam.Add("questType", questType);
        // The token is created only when none exists, so a resent purchase carries the same token
        // as the first attempt.
        if (m_OneTimeToken == null)
        {
            m_OneTimeToken = _MakeOneTimeToken();
        }
        limitParam.Add("token", m_OneTimeToken);

        // These five slots carry the purchase into _XmlAnalyzeShopBuyItem: item number, quantity,
        // stone cost, quest type and set size. They are cleared at the end of that handler.
        m_GeneralVal[0] = itemNo;
        m_GeneralVal[1] = buyNum;
        m_GeneralVal[2] = stoneCost;
        m_GeneralVal[3] = questType;
        m_GeneralVal[4] = setNum;

        String xmlString = _CreateXmlRpcRequest(limitParam, SERVER_FUNC_NAME[(int)funcCallType]);
        StartCoroutine(this._ConnectWaitServer(xmlString, _XmlAnalyzeShopBuyItem));
    }

    /// <summary>
    /// XmlText＞ショップ購入
    /// </summary>
    /// <param name="xmlString">Xml文字列</param>
    private void _XmlAnalyzeShopBuyItem(String xmlString)
    {
        // A false reply is treated as not enough stones. It returns before the m_GeneralVal slots
        // are cleared.
        if (_IsBooleanFalse(xmlString))
        {
            funcError = true;
            originalMessage = TextData.GetTextByID(TEXT_ID_STONE_LACK);
            return;
        }

        const int paramNum = 2;
        object[,] pointData = _AnalyzeArrayXml(xmlString, paramNum);

        int stoneNum = 0;
        int itemNum = 0;
        for (int i = 0; i < pointData.GetLength(0); ++i)
        {
            stoneNum = System.Convert.ToInt32(pointData[i, 0]);
            itemNum = System.Convert.ToInt32(pointData[i, 1]);

            // The reply's balances must equal what the client expects. For example, with 50 stones
            // and cost 10 it expects 40. Holding 3 of the item and buying 2 sets of 5, it expects
            // 13.
            int myStoneNum = m_NetDataManager.playerData.dia - (int)m_GeneralVal[2];
            int myItemID = ItemData.GetItemIdByServerId((int)m_GeneralVal[0]);
            int myItemNum = m_NetDataManager.playerData.itemData.GetItemNum((ItemData.EItemType)myItemID) + (int)m_GeneralVal[1] * (int)m_GeneralVal[4];
            bool isAllowOverOnetime = true;
            // For card frames, the server's item count is the new card limit. The increase must
            // equal quantity times set size. For example, a limit of 100 and a reply of 105 for 1
            // set of 5 raises cardMax by 5.
            if (myItemID == (int)ItemData.EItemType.eITEM_TYPE_CARD_FRAME)
            {
                int cardLimit = m_NetDataManager.playerData.cardMax;
                int plusCard = itemNum - cardLimit;
                int giveCard = (int)m_GeneralVal[1] * (int)m_GeneralVal[4];
                if (plusCard != giveCard)
                {
                    isAllowOverOnetime = false;
                }
                else
                {
                    m_NetDataManager.playerData.AddCardMax(plusCard);
                }
            }
            else if (itemNum != myItemNum)
            {
                isAllowOverOnetime = false;
            }

            // Any mismatch in either value sets the connection flags for a title-level error with
            // message ERROR_09, while the loop goes on to later rows.
            if (stoneNum != myStoneNum || !isAllowOverOnetime)
            {
                connectSuccess = true;
                funcError = true;
                titleError = true;
                originalMessage = TextData.GetTextByID(TEXT_ID_ERROR_09);
            }
        }

        // A quest type above 0 means the purchase came from a quest context, which triggers
        // SaveFunction. The default shop-normal value passed by RequestXmlShopBuyItem is assumed
        // not to be above 0.
        if ((int)m_GeneralVal[3] > 0)
        {
            SaveFunction();
        }

        // 念のため
        m_GeneralVal[0] = 0;
        m_GeneralVal[1] = 0;
        m_GeneralVal[2] = 0;
        m_GeneralVal[3] = 0;
        m_GeneralVal[4] = 0;
    }

    /// <summary>
    /// XML通信＞プレミアムストーンショップ購入 APP専用
    /// </summary>
    /// <param name="goodsNo">グッズNo</param>
    /// <param name="appleReceipt">レシート</param>
    public void RequestXmlShopBuyMStone(int goodsNo, string appleReceipt = "obneren_editor")
    {
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_SHOP_BUY_MSTONE))
        {
            return;
        }

        System.Collections.Specialized.OrderedDictionary limitParam = new OrderedDictionary();
        limitParam.Add("userID", _GetUserID());
        limitParam.Add("password", _GetUserPassword());
        limitParam.Add("goodsNo", goodsNo);
        limitParam.Add("appTicket", appleReceipt);
        // The channel is always Apple. The receipt defaults to "obneren_editor" when no receipt is
        // passed.
        limitParam.Add("channelCode", (int)StoreChannelCodeID.STORE_CHANNEL_APPLE);
        // signedData comes from the appleProductJson field, not from a parameter, so it must
        // already be filled before this call.
        limitParam.Add("signedData", appleProductJson);
        if (m_OneTimeToken == null)
        {
            m_OneTimeToken = _MakeOneTimeToken();
        }
        limitParam.Add("token", m_OneTimeToken);

        String xmlString = _CreateXmlRpcRequest(limitParam, SERVER_FUNC_NAME[(int)funcCallType]);
        StartCoroutine(this._ConnectWaitServer(xmlString, _XmlAnalyzeShopBuyMStone));
    }

    /// <summary>
    /// XmlText＞ショップ購入 APP専用
    /// </summary>
    /// <param name="xmlString">Xml文字列</param>
    private void _XmlAnalyzeShopBuyMStone(String xmlString)
    {
        System.Collections.Specialized.OrderedDictionary pointData = _AnalyzeSimpleXml(xmlString);
        // Each value in the simple reply is written to the stone balance in turn, so the last
        // entry decides the final balance.
        foreach (DictionaryEntry point in pointData)
        {
            int str = System.Convert.ToInt32(point.Value);
            m_NetDataManager.playerData.dia = str;
        }
        // The stored receipt removed is the one in m_AppleProductReceipt, not the appleReceipt
        // argument sent with the request.
        StoneReceiptManager.Instance().DeleteStoneReceipt(m_AppleProductReceipt);

    }

    /// <summary>
    /// XML通信＞デッキ保存
    /// </summary>
    public void RequestXmlDeckSet()
    {
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_DECK_SET))
        {
            return;
        }

        // Unlike the other requests, this XML is assembled by hand: header, scalar parameters, an
        // array of deck structures, then the footer.
        string xmlString = string.Empty;

        string funcName = SERVER_FUNC_NAME[(int)funcCallType];
        xmlString += XmlRpcRequest.CreateHeader(funcName);

        System.Collections.Specialized.OrderedDictionary limitParam = new OrderedDictionary();
        limitParam.Add("userID", _GetUserID());
        limitParam.Add("password", _GetUserPassword());

        bool costOver = false;
        // The debug menu, when present, can switch the cost-over flag to ignore the server's cost
        // check. Without it the check is always requested.
        if (DebugMenu.Instance())
        {
            costOver = (bool)DebugMenu.Instance().GetChildDebugValue(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_DECK, (int)DebugMenu.EDebugDeckOneParamType.eDEBUG_DECK_ONE_PARAM_TYPE_NO_CHECK_COST_OVER);
        }
        int costOverFlag = costOver ? (int)ECostOverFlag.eCOST_OVER_FLAG_IGNORE_CHECK : (int)ECostOverFlag.eCOST_OVER_FLAG_CHECK;
        limitParam.Add("costOverFlag", costOverFlag);

        limitParam.Add("selectedDeckNo", m_NetDataManager.deckDataManager.selectedDeckNum);

        xmlString += XmlRpcRequest.CreateValue(limitParam);

        // The enum value eDECK_PARAM_TYPE_DECK_NUM is used as the number of decks, and
        // eDECK_PARAM_TYPE_CARD as the number of card slots per deck.
        int deckMax = (int)DeckManager.EDeckParamType.eDECK_PARAM_TYPE_DECK_NUM;
        string[] deckTable = new string[deckMax];
        for (int i = 0; i < deckMax; ++i)
        {
            System.Collections.Specialized.OrderedDictionary deckId = new OrderedDictionary();

            // Deck and position numbers are one-based on the wire. Deck index 0 is sent as deckNum
            // 1, and slot index 0 as positionID 1.
            int deckNum = i + 1;
            deckId.Add("deckNum", deckNum);

            DeckData deckData = m_NetDataManager.deckDataManager.deckData[ i ];
            deckId.Add("totalAtk", deckData.GetTotalAttack());
            deckId.Add("totalHp", deckData.GetTotalHp());

            OrderedDictionary[] cardTable = new OrderedDictionary[ 0 ];
            for (int j = 0; j < (int)DeckManager.EDeckParamType.eDECK_PARAM_TYPE_CARD; ++j)
            {
                System.Collections.Specialized.OrderedDictionary card = new OrderedDictionary();

                int uniqueId = m_NetDataManager.deckDataManager.deckData[ i ].deckCardData[ j ].uniqueId;
                // A negative unique ID, such as an empty slot, is sent as 0.
                uniqueId = uniqueId < 0 ? 0 : uniqueId;
                card.Add("uniqueCardID", uniqueId);

                int positionID = j + 1;
                card.Add("positionID", positionID);

                // roleID is the card type shifted by one, so an enum value of 0 is sent as 1.
                int roleID = (int)m_NetDataManager.deckDataManager.deckData[i].cardType[j] + 1;
                card.Add("roleID", roleID);

                // Slots with an index below eDECK_PARAM_TYPE_BASIC_CARD go in group 1. Every later
                // slot goes in group 2.
                int groupID = j < ( int )DeckManager.EDeckParamType.eDECK_PARAM_TYPE_BASIC_CARD ? 1 : 2;
                card.Add("groupID", groupID);

                // AddValueTable returns the table with the card added, so the result must be
                // assigned back for the slot to be kept.
                cardTable = XmlRpcRequest.AddValueTable(cardTable, card);
            }
            deckTable[i] = XmlRpcRequest.CreateValueMixed(deckId, cardTable);
        }

        xmlString += XmlRpcRequest.ConvertArray(deckTable);

        xmlString += XmlRpcRequest.CreateFooter();

        DebugCommon.DebugLog("_XmlRpcRequest : " + funcName);
        StartCoroutine(this._ConnectWaitServer(xmlString, _XmlAnalyzeDeckSet));
    }

    /// <summary>
    /// XmlText＞デッキ保存
    /// </summary>
    /// <param name="xmlString">Xml文字列</param>
    private void _XmlAnalyzeDeckSet(String xmlString)
    {
    }

    /// <summary>
    /// XML通信＞ガチャリスト取得
    /// </summary>
    public void RequestXmlGachaList()
    {
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_GACHA_LIST))
        {
            return;
        }

        System.Collections.Specialized.OrderedDictionary limitParam = new OrderedDictionary();
        limitParam.Add("userID", _GetUserID());
        limitParam.Add("password", _GetUserPassword());

        String xmlString = _CreateXmlRpcRequest(limitParam, SERVER_FUNC_NAME[(int)funcCallType]);
        StartCoroutine(this._ConnectWaitServer(xmlString, _XmlAnalyzeGachaList));
    }

    /// <summary>
    /// XmlText＞ガチャリスト
    /// </summary>
    /// <param name="xmlString">Xml文字列</param>
    private void _XmlAnalyzeGachaList(String xmlString)
    {
        const int navigaterParamNum = 13;
        // The navigator block is read from row 0 only, with thirteen columns. Columns 6 to 12
        // matter only when column 6 is 1.
        object[,] navigaterInfo = _AnalyzeArrayXml(xmlString, navigaterParamNum);
        int naviTextID = int.Parse(navigaterInfo[0, 0].ToString());
        string smallPictUrl = navigaterInfo[0, 1].ToString();
        string largePictUrl = navigaterInfo[0, 2].ToString();
        int spriteID = Convert.ToInt32(navigaterInfo[0, 3]);
        int linkType = Convert.ToInt32(navigaterInfo[0, 4]);
        int linkInfoID = Convert.ToInt32(navigaterInfo[0, 5]);
        if (MenuManager.Instance())
        {
            MenuManager.Instance().gachaPage.navigaterTextID = naviTextID;
            DataManager.Instance().infoDataManager.smallBannerData.SetUrl(smallPictUrl);
            DataManager.Instance().infoDataManager.largeBannerData.SetUrl(largePictUrl);
            // A sprite ID of 0 means no top banner sprite. Any other value becomes "l" plus the
            // ID, for example 12 becomes "l12".
            MenuManager.Instance().gachaPage.topBannerData.spriteName = spriteID == 0 ? null : "l" + spriteID;
            MenuManager.Instance().gachaPage.topBannerData.linkType = (InfoData.EInfoLinkType)linkType;
            MenuManager.Instance().gachaPage.topBannerData.linkInfoID = linkInfoID;
        }

        int isEventg = Convert.ToInt32(navigaterInfo[0, 6]);
        // When column 6 is 1, a new PanelButtonData replaces the previous one and is filled from
        // columns 7 to 12. Any other value clears it to null.
        if (isEventg == 1)
        {
            int eventgId = Convert.ToInt32(navigaterInfo[0, 7]);
            int eventgType = Convert.ToInt32(navigaterInfo[0, 8]);
            int eventgPoint = Convert.ToInt32(navigaterInfo[0, 9]);
            int eventgNo = Convert.ToInt32(navigaterInfo[0, 10]);
            String term = navigaterInfo[0, 11].ToString();
            String url = navigaterInfo[0, 12].ToString();
            if (MenuManager.Instance())
            {
                PanelButtonData data = new PanelButtonData();
                MenuManager.Instance().gachaPage.gachaSelectPanelButtonData = data;
                MenuManager.Instance().gachaPage.gachaSelectPanelButtonData.SetParam(eventgId, eventgType, 0, 0);
                MenuManager.Instance().gachaPage.gachaSelectPanelButtonData.clearType = (PanelButtonData.EClearType)eventgType;
                MenuManager.Instance().gachaPage.gachaSelectPanelButtonData.leftPoint = eventgPoint;
                MenuManager.Instance().gachaPage.gachaSelectPanelButtonData.panelNo = eventgNo;
                MenuManager.Instance().gachaPage.gachaSelectPanelButtonData.period = term;
                MenuManager.Instance().gachaPage.gachaSelectPanelButtonData.pictURL = url;
            }
        }
        else
        {
            MenuManager.Instance().gachaPage.gachaSelectPanelButtonData = null;
        }

        const int goodsParamNum = 16;
        // Gacha rows come from block index 2 with sixteen columns. CreateGachaInfoList is called
        // before the loop so that AddGachaInfo appends to a fresh list.
        object[,] goodsInfo = _AnalyzeArrayXml(xmlString, goodsParamNum, true, 2);
        int dataNum = goodsInfo.GetLength(0);
        MenuManager.Instance().gachaPage.CreateGachaInfoList();
        for (int k = 0; k < dataNum; ++k)
        {
            GachaInfo gachaInfo = new GachaInfo();
            gachaInfo.gachaID = Convert.ToInt32(goodsInfo[k, 0]);
            gachaInfo.iconID = Convert.ToInt32(goodsInfo[k, 1]);
            gachaInfo.choiceNum = Convert.ToInt32(goodsInfo[k, 2]);
            gachaInfo.cost = Convert.ToInt32(goodsInfo[k, 3]);
            gachaInfo.titleTextID = Convert.ToInt32(goodsInfo[k, 4]);
            gachaInfo.commentTextID = Convert.ToInt32(goodsInfo[k, 5]);
            gachaInfo.otherTextID1 = Convert.ToInt32(goodsInfo[k, 6]);
            gachaInfo.otherTextID2 = Convert.ToInt32(goodsInfo[k, 7]);
            gachaInfo.otherTextID3 = Convert.ToInt32(goodsInfo[k, 8]);
            gachaInfo.costType = (GachaInfo.ECostType)Convert.ToInt32(goodsInfo[k, 9]);
            gachaInfo.costItemID = Convert.ToInt32(goodsInfo[k, 10]);
            int tmpSpriteId = Convert.ToInt32(goodsInfo[k, 11]);
            gachaInfo.linkType = (InfoData.EInfoLinkType)Convert.ToInt32(goodsInfo[k, 12]);
            gachaInfo.linkInfoID = Convert.ToInt32(goodsInfo[k, 13]);
            gachaInfo.gachaType = (GachaInfo.EGachaType)Convert.ToInt32(goodsInfo[k, 14]);
            int tmpSpriteId2= Convert.ToInt32(goodsInfo[k, 15]);
            // The additional sprite always uses the "s" prefix. An ID of 0 or below gives no
            // sprite.
            gachaInfo.additionSpriteName = tmpSpriteId2 > 0? "s" + tmpSpriteId2 : null;
            // Stone gachas use the large "l" sprite prefix and other types use "s". For example,
            // ID 7 becomes "l7" for a stone gacha and "s7" otherwise.
            if (gachaInfo.gachaType == GachaInfo.EGachaType.eTYPE_STONE)
            {
                gachaInfo.spriteName = tmpSpriteId > 0 ? "l" + tmpSpriteId : null;
            }
            else
            {
                gachaInfo.spriteName = tmpSpriteId > 0 ? "s" + tmpSpriteId : null;
            }
            MenuManager.Instance().gachaPage.AddGachaInfo(gachaInfo);
        }
    }

    public void RequestXmlGachaSelect(GachaInfo gachaInfo, int num)
    {
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_GACHA_SELECT))
        {
            return;
        }

        System.Collections.Specialized.OrderedDictionary limitParam = new OrderedDictionary();
        limitParam.Add("userID", _GetUserID());
        limitParam.Add("password", _GetUserPassword());
        limitParam.Add("gachaID", gachaInfo.gachaID);
        limitParam.Add("num", num);
        // The client's current friend points, stones and gacha tickets are sent with the draw
        // request.
        limitParam.Add("friendPoint", m_NetDataManager.playerData.friendPoint);
        limitParam.Add("stone", m_NetDataManager.playerData.dia);
        limitParam.Add("ticket", m_NetDataManager.playerData.itemData.GetItemNum(ItemData.EItemType.eITEM_TYPE_GACHA_TICKET));
        int itemID = ItemData.GetItemIdByServerId(gachaInfo.costItemID);
        // An event ticket count is sent only for event-cost gachas, using the item converted from
        // the gacha's server item ID. Any other cost type sends 0.
        if (gachaInfo.costType == GachaInfo.ECostType.eTYPE_EVENT)
        {
            int itemNum = m_NetDataManager.playerData.itemData.GetItemNum((ItemData.EItemType)itemID);
            limitParam.Add("eventTicket", itemNum);
        }
        else
        {
            limitParam.Add("eventTicket", 0);
        }

        // These slots carry the cost type, cost, draw count, gacha ID and converted item ID to
        // _XmlAnalyzeGachaSelect, which reads them when the reply arrives.
        m_GeneralVal[0] = gachaInfo.costType;
        m_GeneralVal[1] = gachaInfo.cost;
        m_GeneralVal[2] = num;
        m_GeneralVal[3] = gachaInfo.gachaID;
        m_GeneralVal[4] = itemID;

        String xmlString = _CreateXmlRpcRequest(limitParam, SERVER_FUNC_NAME[(int)funcCallType]);
        StartCoroutine(this._ConnectWaitServer(xmlString, _XmlAnalyzeGachaSelect));
    }
}
