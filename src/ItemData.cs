/*
 * Tracks how many of each item the player holds and the cap for each, in two arrays indexed by
 * EItemType, along with the item table loaded from "database/item". UseItem checks the stock,
 * decrements it, and then runs the effect for that item type. These effects change PlayerData
 * values such as friend points, stars, coins and stamina, or call the pusher, wall, player and
 * slot managers when they exist. Only the counts go to McPrefs. The static lookups reload the item
 * table on each call and search it linearly to map between server numbers, item IDs and name or
 * detail text IDs.
 */
using UnityEngine;

/// <summary>
/// アイテムの持ち物のクラス.
/// </summary>
public class ItemData
{
    #region enum
    /// <summary>
    /// アイテムの使用できるポイント
    /// </summary>
    public enum EItemUsePoint
    {
        eITEM_USE_POINT_NONE = 0,               // どの画面でも使用できない
        eITEM_USE_POINT_MENU,                   // メニュー
        eITEM_USE_POINT_NORMAL_QUEST,           // 通常クエスト
        eITEM_USE_POINT_EVENT_QUEST1,           // イベントクエスト１：リアルタイム変換カード回収
        eITEM_USE_POINT_EVENT_QUEST2,           // イベントクエスト２：クリア時カード演出
        eITEM_USE_POINT_TUTORIAL                // チュートリアル
    }

    /// <summary>
    /// アイテムの種類
    /// </summary>
    public enum EItemType
    {
        /// <summary>
        /// -1 keeps NONE out of array range. It is also the result GetItemTypeByServerItemNo gives
        /// for an unknown server number.
        /// </summary>
        eITEM_TYPE_NONE = -1,
        eITEM_TYPE_FRIENDSHIP_100 = 0,      //　フレンドポイント100
        eITEM_TYPE_STAR_100,                //　☆100
        eITEM_TYPE_EVENT_TICKET_1,          //　イベント参加チケット1
        eITEM_TYPE_GACHA_TICKET,            //　カードガチャチケット
        eITEM_TYPE_COIN_25,                 //　Boost（25枚）
        eITEM_TYPE_COIN_50,                 //　Boost（50枚）
        eITEM_TYPE_COIN_120,                //　Boost（120枚）
        eITEM_TYPE_COIN_250,                //　Boost（250枚）
        eITEM_TYPE_COIN_500,                //　Boost（500枚）
        eITEM_TYPE_LONG_PUSHER,             //　パドル長
        eITEM_TYPE_WALL,                    //　キーパー
        eITEM_TYPE_CROWN,                   //　戦王の冠
        eITEM_TYPE_PLANET_GARDEN_CHANCE,    //　惑星園回廊レアルーレット引き換え
        eITEM_TYPE_PORTION_HALF,            //　半回復薬
        eITEM_TYPE_PORTION,                 //　全回復薬
        eITEM_TYPE_EVENT_TICKET_2,          //　イベント参加チケット2
        eITEM_TYPE_CARD_FRAME,              //　カード枠拡張
        eITEM_TYPE_EVENT_TICKET_3,          //　イベント参加チケット3
        eITEM_TYPE_EVENT_TICKET_4,          //　イベント参加チケット4
        eITEM_TYPE_EVENT_TICKET_5,          //　イベント参加チケット5
        eITEM_TYPE_EVENT_TICKET_6,          //　イベント参加チケット6
        eITEM_TYPE_EVENT_TICKET_7,          //　イベント参加チケット7
        eITEM_TYPE_EVENT_TICKET_8,          //　イベント参加チケット8
        eITEM_TYPE_EVENT_TICKET_9,          //　イベント参加チケット9
        eITEM_TYPE_EVENT_TICKET_10,         //　イベント参加チケット10
        
        // 必ず一番最後に記述する
        eITEM_TYPE_MAX
    }
    #endregion enum

    /// <summary>
    /// サーバー側で使用するstoneのアイテムNo
    /// </summary>
    public const int SERVER_STONE_NO = 100001;
    
    /// <summary>
    /// 99固定
    /// </summary>
    public const int DEFAULT_ITEM_MAX = 99;

    #region private fields
    
    /// <summary>
    /// アイテム毎の個数
    /// </summary>
    private int[] m_ItemNum;

    /// <summary>
    /// アイテム毎の最大所持数
    /// </summary>
    private int[] m_ItemMax;
    
    /// <summary>
    /// 全アイテムの情報
    /// </summary>
    private DatabaseItem[] m_DatabaseItem;
    #endregion private fields


    #region constractors

    public ItemData()
    {
        // Both arrays have eITEM_TYPE_MAX (25) entries, one for each type from 0 to 24.
        m_ItemNum = new int[(int)ItemData.EItemType.eITEM_TYPE_MAX];
        m_ItemMax = new int[(int)ItemData.EItemType.eITEM_TYPE_MAX];
        // アイテムデータベースをDatabaseItemにロード
        m_DatabaseItem = DatabaseItem.Load("database/item");

        // Starts every count at 0 and every cap at 99.
        Reset();
    }

    #endregion constractors

    #region public methods
    
    /// <summary>
    /// item_type毎の個数を返します
    /// </summary>
    public int GetItemNum(ItemData.EItemType type)
    {
        // Indexes the array by the enum value, so eITEM_TYPE_NONE (-1) throws.
        return m_ItemNum[(int)type];
    }

    /// <summary>
    /// アイテムの個数をセットする
    /// </summary>
    /// <param name="type">アイテムタイプ</param>
    /// <param name="num">アイテムのセット数</param>
    public void SetItemNum(ItemData.EItemType type, int num)
    {
        // Negative values become 0. There is no upper limit, so the cap is not applied.
        if (num < 0)
        {
            num = 0;
        }
        m_ItemNum[(int)type] = num;
    }

    /// <summary>
    /// アイテムを加える
    /// </summary>
    /// <param name="type">アイテムタイプ</param>
    /// <param name="addNum">アイテムの増加数</param>
    public void AddItemNum(ItemData.EItemType type, int addNum = 1)
    {
        // Neither floor nor cap is applied. Callers check IsItemMax themselves.
        m_ItemNum[(int)type] += addNum;
    }

    /// <summary>
    /// アイテムを消費する
    /// </summary>
    /// <param name="type">アイテムタイプ</param>
    /// <param name="subNum">アイテムの減少数</param>
    public void SubItemNum(ItemData.EItemType type, int subNum = 1)
    {
        // Floored at 0. Stock 2 minus 5 gives 0.
        m_ItemNum[(int)type] -= subNum;
        if (m_ItemNum[(int)type] < 0)
        {
            m_ItemNum[(int)type] = 0;
        }
    }

    /// <summary>
    /// ItemType毎の最大所持数を返します。
    /// </summary>
    /// <param name="type">アイテムタイプ</param>
    /// <returns>最大所持数</returns>
    public int GetItemMax(ItemData.EItemType type)
    {
        return m_ItemMax[(int)type];
    }

    /// <summary>
    /// ItemType毎の最大所持数をセットする
    /// </summary>
    /// <param name="type">アイテムタイプ</param>
    /// <param name="maxNum">最大所持数</param>
    public void SetItemMax(ItemData.EItemType type,int maxNum)
    {
        if (maxNum < 0)
        {
            maxNum = 0;
        }

        m_ItemMax[(int)type] = maxNum;
    }


    /// <summary>
    /// アイテム消費可能かどうか
    /// </summary>
    /// <param name="type">アイテムタイプ</param>
    /// <param name="useNum">消費数=1</param>
    /// <returns>持ち合わせたアイテムがあったらnot false</returns>
    public bool IsUseItemEnable(ItemData.EItemType type,int useNum = 1)
    {
        bool item_use_enable=true;

        // True when the stock is at least useNum. With stock 3, using 3 passes and using 4 fails.
        if (m_ItemNum[(int)type] < useNum)
        {
            item_use_enable = false;
        }
        
        return item_use_enable;
    }


    /// <summary>
    /// アイテム最大数かどうか
    /// </summary>
    /// <param name="type">アイテムタイプ</param>
    /// <returns>持ち合わせたアイテムが最大数以上だったらtrue</returns>
    public bool IsItemMax(ItemData.EItemType type)
    {
        bool item_max_enable = false;

        // Also true when a count above the cap was set through SetItemNum or AddItemNum.
        if (m_ItemNum[(int)type] >= m_ItemMax[(int)type])
        {
            item_max_enable = true;
        }

        return item_max_enable;
    }
    
    public DatabaseItem[] databaseItem{
        get{ return m_DatabaseItem; } 
     }

    /// <summary>
    /// 　アイテムデータベースをDatabaseItemにロード
    /// </summary>
   public void LoadDatabase()
    {
        // Replaces the table loaded by the constructor.
        m_DatabaseItem = DatabaseItem.Load("database/item");
    }

    /// <summary>
    ///　ロード
    /// </summary>
    public void Load()
    {
        
        for (int i = 0; i < m_ItemNum.Length; i++)
        {
            string itemID = "ItemNum" + i;
            // Keys run "ItemNum0" to "ItemNum24". Missing keys give 0, and the caps are left as
            // they are.
            m_ItemNum[i] = McPrefs.GetInt(itemID, 0);
        }
    }

    /// <summary>
    ///　セーブ
    /// </summary>
    public void Save()
    {
        for (int i = 0; i < m_ItemNum.Length; i++)
        {
            string itemID = "ItemNum" + i;
            // Only counts are written. Caps return to 99 through Reset or are set again by
            // callers.
            McPrefs.SetInt(itemID, m_ItemNum[i]);
        }
    }

    /// <summary>
    /// すべて0に
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < m_ItemNum.Length; i++)
        {
            m_ItemNum[i] = 0;
        }

        for (int i = 0; i < m_ItemMax.Length; i++)
        {
            // DEFAULT_ITEM_MAX (99) is the cap for every type until SetItemMax changes it.
            m_ItemMax[i] = DEFAULT_ITEM_MAX;
        }
    }

    /// <summary>
    /// アイテム消費
    /// </summary>
    /// <param name="type">アイテムタイプ</param>
    /// <param name="useNum">アイテムの減少数</param>
    public void UseItem(ItemData.EItemType type, int useNum = 1)
    {
        // An empty stock, or useNum larger than the stock, stops use.
        if (m_ItemNum[(int)type] <= 0 || m_ItemNum[(int)type] < useNum)
        {
            return;
        }

        // アイテムを消費する
        SubItemNum(type, useNum);

        // The stock is already reduced here. Types without a case, such as eITEM_TYPE_CARD_FRAME,
        // only lose stock.
        switch (type)
        {
            case ItemData.EItemType.eITEM_TYPE_FRIENDSHIP_100:
                _UseItemFriendShip100(useNum);
                break;

            case ItemData.EItemType.eITEM_TYPE_STAR_100:
                _UseItemStar100(useNum);
                break;

            case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_1:
                _UseItemEventTicket(useNum);
                break;

            case ItemData.EItemType.eITEM_TYPE_GACHA_TICKET:
                _UseItemGachaTicket(useNum);
                break;

            case ItemData.EItemType.eITEM_TYPE_COIN_25:
                _UseItemCoin25(useNum);
                break;

            case ItemData.EItemType.eITEM_TYPE_COIN_50:
                _UseItemCoin50(useNum);
                break;

            case ItemData.EItemType.eITEM_TYPE_COIN_120:
                _UseItemCoin120(useNum);
                break;

            case ItemData.EItemType.eITEM_TYPE_COIN_250:
                _UseItemCoin250(useNum);
                break;

            case ItemData.EItemType.eITEM_TYPE_COIN_500:
                _UseItemCoin500(useNum);
                break;

            case ItemData.EItemType.eITEM_TYPE_LONG_PUSHER:
                _UseItemLongPusher(useNum);
                break;

            case ItemData.EItemType.eITEM_TYPE_WALL:
                _UseItemWall(useNum);
                break;

            case ItemData.EItemType.eITEM_TYPE_CROWN:
                _UseItemCrown(useNum);
                break;

            case ItemData.EItemType.eITEM_TYPE_PLANET_GARDEN_CHANCE:
                _UseItemPlanetGardenChance(useNum);
                break;

            case ItemData.EItemType.eITEM_TYPE_PORTION_HALF:
                _UseItemPortionHalf(useNum);
                break;

            case ItemData.EItemType.eITEM_TYPE_PORTION:
                _UseItemPortion(useNum);
                break;
            case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_2:
                _UseItemEventTicket(useNum);
                break;
            case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_3:
                _UseItemEventTicket(useNum);
                break;
            case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_4:
                _UseItemEventTicket(useNum);
                break;
            case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_5:
                _UseItemEventTicket(useNum);
                break;
            case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_6:
                _UseItemEventTicket(useNum);
                break;
            case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_7:
                _UseItemEventTicket(useNum);
                break;
            case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_8:
                _UseItemEventTicket(useNum);
                break;
            case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_9:
                _UseItemEventTicket(useNum);
                break;
            case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_10:
                _UseItemEventTicket(useNum);
                break;
        }
    }
    #endregion public methods
    #region private methods

    /// <summary>
    /// フレンドポイント100を使用した時の処理
    /// </summary>
    /// <param name="useNum">使用数</param>
    private void _UseItemFriendShip100(int useNum)
    {
        PlayerData pData = DataManager.Instance().playerData;
        // Adds the table row's param times useNum. The row is chosen by the enum value. A param of
        // 100 with useNum 3 adds 300.
        pData.friendPoint += m_DatabaseItem[(int)ItemData.EItemType.eITEM_TYPE_FRIENDSHIP_100].param * useNum;
    }

    /// <summary>
    ///  ☆100を使用時の処理
    /// </summary>
    /// <param name="useNum">使用数</param>
    private void _UseItemStar100(int useNum)
    {
        PlayerData pData = DataManager.Instance().playerData;
        pData.star += m_DatabaseItem[(int)ItemData.EItemType.eITEM_TYPE_STAR_100].param * useNum;
    }

    /// <summary>
    /// イベント参加チケット使用時の処理
    /// </summary>
    private void _UseItemEventTicket(int useNum)
    {

    }

    /// <summary>
    ///　カードガチャチケット使用時の処理
    /// </summary>
    private void _UseItemGachaTicket(int useNum)
    {

    }

    /// <summary>
    /// Coin25使用時の処理
    /// </summary>
    private void _UseItemCoin25(int useNum)
    {
        // Adds param times useNum to the coins, then caps the total.
        DataManager.Instance().playerData.coin += m_DatabaseItem[(int)ItemData.EItemType.eITEM_TYPE_COIN_25].param * useNum;
        _UseItemCoinCheck();
    }

    /// <summary>
    /// coin50使用時の処理
    /// </summary>
    private void _UseItemCoin50(int useNum)
    {
        DataManager.Instance().playerData.coin += m_DatabaseItem[(int)ItemData.EItemType.eITEM_TYPE_COIN_50].param * useNum;
        _UseItemCoinCheck();
    }

    /// <summary>
    /// coin120使用時の処理
    /// </summary>
    private void _UseItemCoin120(int useNum)
    {
        DataManager.Instance().playerData.coin += m_DatabaseItem[(int)ItemData.EItemType.eITEM_TYPE_COIN_120].param * useNum;
        _UseItemCoinCheck();
    }

    /// <summary>
    /// coin250使用時の処理
    /// </summary>
    private void _UseItemCoin250(int useNum)
    {
        DataManager.Instance().playerData.coin += m_DatabaseItem[(int)ItemData.EItemType.eITEM_TYPE_COIN_250].param * useNum;
        _UseItemCoinCheck();
    }

    /// <summary>
    /// coin500使用時の処理
    /// </summary>
    private void _UseItemCoin500(int useNum)
    {
        DataManager.Instance().playerData.coin += m_DatabaseItem[(int)ItemData.EItemType.eITEM_TYPE_COIN_500].param * useNum;
        _UseItemCoinCheck();
    }

    /// <summary>
    /// Coin使用時共通処理
    /// </summary>
    private void _UseItemCoinCheck()
    {
        // Caps coins at 9999999. For example, 9999990 plus 50 gives 10000040, which becomes
        // 9999999.
        if (DataManager.Instance().playerData.coin > 9999999)
        {
            DataManager.Instance().playerData.coin = 9999999;
        }
    }

    /// <summary>
    /// パドル長使用時の処理
    /// </summary>
    private void _UseItemLongPusher(int useNum)
    {
        // Acts only when a Pusher instance exists. useNum is ignored, so the effect is applied
        // once however many are used.
        if (Pusher.Instance())
        {
            Pusher.Instance().SetLong();
        }
    }

    /// <summary>
    /// プロテクター使用時の処理
    /// </summary>
    private void _UseItemWall(int useNum)
    {
        // Same pattern as the long pusher: applied once, and only when WallManager exists.
        if (WallManager.Instance())
        {
            WallManager.Instance().SetHold();
        }
    }

    /// <summary>
    /// 戦王使用時の処理
    /// </summary>
    private void _UseItemCrown(int useNum)
    {
        Player.Instance().ReviveByCrown();
        // Adds 10 fever turns. Fever starts only when a SlotManager exists, but the turns are
        // added either way.
        DataManager.Instance().playerData.feverRestNum += 10;
        if (SlotManager.Instance())
        {
            SlotManager.Instance().Fever(true, true,true);
        }
    }

    /// <summary>
    /// 惑星園回廊レアルーレット引き換え
    /// </summary>
    /// <param name="useNum">使用数</param>
    private void _UseItemPlanetGardenChance(int useNum)
    {
        // The roulette request is added only when a PusherManager exists.
        if (PusherManager.Instance())
        {
            int num = 0;
            DataManager.Instance().playerData.AddRouletteRequest(num);
        }
    }

    /// <summary>
    /// 半回復薬
    /// </summary>
    /// <param name="useNum">使用数</param>
    private void _UseItemPortionHalf(int useNum)
    {
        PlayerData pData = DataManager.Instance().playerData;
        // Adds half the maximum with integer division, so a maximum of 25 adds 12. useNum is
        // ignored.
        pData.stamina += pData.staminaMax/2;

        // 最大値を超えていたらセット
        if (pData.stamina > pData.staminaMax)
        {
            pData.stamina = pData.staminaMax;
        }
    }

    /// <summary>
    /// 全回復薬
    /// </summary>
    /// <param name="useNum">使用数</param>
    private void _UseItemPortion(int useNum)
    {
        PlayerData pData = DataManager.Instance().playerData;
        // Sets stamina to the maximum, whatever it was before.
        pData.stamina = pData.staminaMax;
    }
    #endregion 

    #region static methods

    /// <summary>
    /// サーバー側で使用するアイテム番号からItemTypeを返します
    /// </summary>
    /// <param name="itemNo">サーバー側のアイテム番号</param>
    /// <returns>アイテムタイプ</returns>
    public static ItemData.EItemType GetItemTypeByServerItemNo(int itemNo)
    {
        // A failed lookup gives -1, which casts to eITEM_TYPE_NONE.
        int type = ItemData.GetItemIdByServerId(itemNo);
        return (ItemData.EItemType)type;
    }

    /// <summary>
    /// アイテムテーブルのインデックスがEItemTypeと一致していませんので
    /// このメソッドであいだを探します
    /// </summary>
    /// <returns>アイテムID</returns>
    /// <param name="serverId">サーバー側のアイテム番号</param>
    public static int GetItemIdByServerId(int serverId)
    {
        
        // Loads the table again on every call rather than using m_DatabaseItem, and returns the
        // first matching row.
        DatabaseItem[] _itemDB = DatabaseItem.Load("database/item");
        for (int i = 0; i < _itemDB.Length; i++)
        {
            if (_itemDB[i].serverId == serverId)
            {
                return _itemDB[i].id;
            }
        }
        // -1 means no row has this server number.
        return -1;
    }

    /// <summary>
    /// アイテムIDからサーバーサイドで使用するアイテム番号を取る
    /// </summary>
    /// <param name="itemId">アイテムID</param>
    /// <returns>サーバー側のアイテム番号</returns>
    public static int GetServerIdByItemId(int itemId)
    {
        DatabaseItem[] _itemDB = DatabaseItem.Load("database/item");
        for (int i = 0; i < _itemDB.Length; i++)
        {
            if (_itemDB[i].id == itemId)
            {
                return _itemDB[i].serverId;
            }
        }
        return -1;
    }

    /// <summary>
    /// アイテムの名前ID
    /// </summary>
    /// <returns>テキスト</returns>
    /// <param name="itemId">Item identifier.</param>
    public static int GetTitleTextID(int itemId)
    {
        DatabaseItem[] _itemDB = DatabaseItem.Load("database/item");
        for (int i = 0; i < _itemDB.Length; i++)
        {
            if (_itemDB[i].id == itemId)
            {
                return _itemDB[i].nameId;
            }
        }
        return -1;
    }

    /// <summary>
    ///アイテムの説明
    /// </summary>
    /// <returns>The info text I.</returns>
    /// <param name="itemId">Item identifier.</param>
    public static int GetInfoTextID(int itemId)
    {
        DatabaseItem[] _itemDB = DatabaseItem.Load("database/item");
        for (int i = 0; i < _itemDB.Length; i++)
        {
            if (_itemDB[i].id == itemId)
            {
                return _itemDB[i].detailId;
            }
        }
        return -1;
   }

    /// <summary>
    /// アイテムの名前
    /// </summary>
    /// <returns>テキスト</returns>
    /// <param name="itemId">Item identifier.</param>
    public static string GetItemName(int itemId)
    {
        DatabaseItem[] _itemDB = DatabaseItem.Load("database/item");
        for (int i = 0; i < _itemDB.Length; i++)
        {
            if (_itemDB[i].id == itemId)
            {
                return _itemDB[i].name;
            }
        }
        // Null means no row has this item ID.
        return null;
    }
    #endregion
}
