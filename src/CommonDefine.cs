using UnityEngine;

public class CommonDefine{

public const string gameName = "COINSAGA";
public const string IOS_DYNAMIC_FONT_NAME = "";
public const string FOX_JUMP_URL = "coinsaga://";
public const int FOX_TAG_BOUGHT_ITEM = 515;
public const int FOX_TAG_TUTO_END = 516;

public enum ERewardType {
  eTYPE_NONE = 0,
  eTYPE_CARD = 1,    // カード
  eTYPE_ITEM = 2,    // アイテム
  eTYPE_MSTONE = 3,  // 課金石
  eTYPE_NUM
};

public enum EAttribute {
  eATTR_NONE = 0,
  eATTR_FIRE = 1,
  eATTR_WATER = 2,
  eATTR_TREE = 3,
  eATTR_STAR = 4,
  eATTR_DARK = 5,

  /// <summary>
  /// This is 6, one past DARK, so the count includes NONE.
  /// </summary>
  eATTR_NUM
};

public enum ECardRarity {
  eRARITY_NONE = 0,
  eRARITY_NORMAL = 1,
  eRARITY_NORMAL_PLUS = 2,
  eRARITY_RARE = 3,
  eRARITY_RARE_PLUS = 4,
  eRARITY_S_RARE = 5,
  eRARITY_S_RARE_PLUS = 6,
  eRARITY_SS_RARE = 7,
  eRARITY_SS_RARE_PLUS = 8,
  /// <summary>
  /// This is 9, so a table indexed by rarity needs a slot for NONE.
  /// </summary>
  eRARITY_NUM
};

public enum EType {
  eTYPE_NONE = 0,

  // ギャンブラー
  eTYPE_FIGHTER = 1,
  // ハンター
  eTYPE_HEALER = 2,
  // レンジャー
  eTYPE_TRICKSTER = 3,
  // マジシャン
  eTYPE_MAGICIAN = 4,

  // キラー
  eTYPE_DRAGON = 5,
  // インセクター
  eTYPE_MACHINE = 6,
  // ウイルス
  eTYPE_MONSTER = 7,

  // ---------------
  // 特殊
  eTYPE_GOD = 8,

  /// <summary>
  /// This is 9, which counts NONE along with the eight types.
  /// </summary>
  eTYPE_NUM
};

/// <summary>
/// These three arrays are parallel and indexed by EProductStoneType. Index 2 is 12 stones under id
/// 121003. An added product needs an entry at the same position in all three and in the enum.
/// </summary>
public static readonly string[] PRODUCT_ID_STONES =
{
    "jp.calrovan.coinsaga.stone.001",
    "jp.calrovan.coinsaga.stone.006",
    "jp.calrovan.coinsaga.stone.012",
    "jp.calrovan.coinsaga.stone.030",
    "jp.calrovan.coinsaga.stone.060",
    "jp.calrovan.coinsaga.stone.085"
};
public static readonly int[] PRODUCT_STONE_NUM =
{
  1,
  6,
  12,
  30,
  60,
  85
};
public static readonly int[] PRODUCT_STONE_ID_NO =
{
  121001,
  121002,
  121003,
  121004,
  121005,
  121006
};

public enum EProductStoneType {
  ePRODUCT_STONE001,
  ePRODUCT_STONE006,
  ePRODUCT_STOEN012,
  ePRODUCT_STONE030,
  ePRODUCT_STONE060,
  ePRODUCT_STONE085
};

public enum ETreasureBoxType {
  /// <summary>
  /// Because NONE is -1, GREEN starts at 0 and eBOX_TYPE_NUM comes to 12, the count of real box
  /// types.
  /// </summary>
  eBOX_TYPE_NONE = -1,
  eBOX_TYPE_GREEN,
  eBOX_TYPE_RED,
  eBOX_TYPE_GOLD,
  eBOX_TYPE_SILVER,
  eBOX_TYPE_STAR_GREEN,
  eBOX_TYPE_STAR_RED,
  eBOX_TYPE_STAR_GOLD,
  eBOX_TYPE_COIN_GREEN,
  eBOX_TYPE_COIN_RED,
  eBOX_TYPE_COIN_GOLD,
  eBOX_TYPE_ITEM_GREEN,
  eBOX_TYPE_ITEM_RED,
  eBOX_TYPE_NUM
};

// APP STOREからとってくる時間
public const float APP_STORE_REQUEST_TIME = 15;

public enum EFriendApplyResult {
  eFRIEND_APPLY_RESULT_NONE = 0,
  eFRIEND_APPLY_RESULT_SUCCESS = 1,
  eFRIEND_APPLY_RESULT_ERROR1 = 2,
  eFRIEND_APPLY_RESULT_ERROR2 = 3,
};

// QuestStageInfo.treasure slots: the stage reply's t1..t4, in that order.
public enum EQuestGetType {
  MVP_QUEST = 0,
  PERFECT_WAVE,
  PERFECT_ALLIES,
  FAST_CLEAR,
};

// Event state sent by the event enable reply (server value).
public enum EEventState {
  eEVENT_STATE_NONE = 0,      // no event held
  eEVENT_STATE_NORMAL_NEW,    // event held, new
  eEVENT_STATE_DAYS_OPEN,     // event held, opened by day
};

// Goods type sent by the shop list reply (server value); other types are item goods.
public enum EShopSaleType {
  STONE_SALE = 1,
};

public struct ShopInfo
{
  public int goodsID;
  public int itemID;
  public int setNum;
  public int iconID;
  public int titleTextID;
  public int cost;
  public int commentTextID;
  public int maxNum;
}

}
