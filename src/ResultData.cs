/*
 * Holds one quest result between the game's result steps. Reset snapshots the current player data
 * as a clone. ServerResultData then measures exp, star and dia gains against that clone, clamps
 * friend points and marks the network step finished. Load and Save move the green and red treasure
 * arrays, bonus card and item lists, stage, panel, review stone and ranking values to and from
 * McPrefs key by key. Shop and item fields are only held here for other code to fill and read.
 * Reset runs from the constructor, so a new instance starts from defaults with a fresh clone.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Only the playerDataClone, navigator text IDs and getStoneNum are read-only from outside;
/// getStoneNum is set only by ServerResultData or Load.
/// </summary>
public class ResultData {

	/// <summary>
	/// Saved and loaded as its int value under ResultReviewStoneState; eSTATE_REVIEW_STONE_NUM only
	/// counts the states before it.
	/// </summary>
	public enum EReviewStoneState{
		eSTATE_REVIEW_STONE_NONE = 0,
		eSTATE_REVIEW_STONE_GET,
		eSTATE_REVIEW_STONE_NOT_GET,
		eSTATE_REVIEW_STONE_WAIT,

		eSTATE_REVIEW_STONE_NUM
	}
	
	public ResultData(){
		Reset();
	}

	/// <summary>
	/// Snapshot taken in Reset; ServerResultData subtracts its values from the live player data, so
	/// it must be taken before the server result changes that data.
	/// </summary>
	public PlayerData playerDataClone{
		get{ return m_PlayerDataClone; }
	}	
	private PlayerData m_PlayerDataClone;

	public int restExp { get{return m_RestExp;} set{ m_RestExp = value; } }
	public int restStar { get{return m_RestStar;} set{ m_RestStar = value; } }
	public int levelupNum { get{return m_LevelupNum;} set{ m_LevelupNum = value; } }
	public bool isFirstClear { get{return m_IsFirstClear;} set{ m_IsFirstClear = value; } }
	private int m_RestExp;
	private int m_RestStar;
	private int m_LevelupNum;
	private bool m_IsFirstClear;
	private bool m_IsFriendMotion;

	private int m_GreenTreasureNum;
	private int m_RedTreasureNum;
	private int[] m_GreenCardIDs;
	private int[] m_GreenCoins;	
	private int[] m_GreenStars;	
	private int[] m_GreenItems;	
	private int[] m_RedCardIDs;
	private int[] m_RedCoins;	
	private int[] m_RedStars;	
	private int[] m_RedItems;	

	/// <summary>
	/// These setters write into arrays that must already exist at the right size (through the array
	/// properties or Load); after Reset the arrays are null and any call here throws.
	/// </summary>
	public void setGreenCardIDs(int no, int cardId){ m_GreenCardIDs[no] = cardId; }
	public void setGreenCoins(int no, int num){ m_GreenCoins[no] = num; }
	public void setGreenStars(int no, int num){ m_GreenStars[no] = num; }
	public void setGreenItems(int no, int itemId){ m_GreenItems[no] = itemId; }

	public void setRedCardIDs(int no, int cardId){ m_RedCardIDs[no] = cardId; }
	public void setRedCoins(int no, int num){ m_RedCoins[no] = num; }
	public void setRedStars(int no, int num){ m_RedStars[no] = num; }
	public void setRedItems(int no, int itemId){ m_RedItems[no] = itemId; }

	private CardData m_DetailCardData;
	private QuestData m_NextQuestData;
	public QuestData nextQuestData { get{return m_NextQuestData;} set{ m_NextQuestData = value; } }
	
	public QuestStageInfo nextStageInfo{ get{return m_NextStageInfo;} set{ m_NextStageInfo = value; } }
	

	/// <summary>
	/// Leaves an empty list rather than null; Save treats both the same, writing only the zero end
	/// marker at index 1.
	/// </summary>
	public void clearCompleteBonusCard(){
		if( m_CompleteBonusCard != null ){
			m_CompleteBonusCard.Clear();
		}else{
			m_CompleteBonusCard = new List<CardData>();
		}
	}
	/// <summary>
	/// Adds to the list, creating it first on the first call after Reset.
	/// </summary>
	public void addCompleteBonusCard(CardData cardData){
		if( m_CompleteBonusCard == null ){
			m_CompleteBonusCard = new List<CardData>();
		}
		m_CompleteBonusCard.Add(cardData);
	}
	public void addBonusCardData(CardData cardData){
		if( m_BonusCardData == null ){
			m_BonusCardData = new List<CardData>();
		}
		m_BonusCardData.Add(cardData);
	}
	public void addBonusItemData(BonusItemData bonusItem){
		if( m_BonusItemData == null ){
			m_BonusItemData = new List<BonusItemData>();
		}
		m_BonusItemData.Add(bonusItem);
	}
	

	/// <summary>
	/// Each of the following properties hands out the stored reference itself, so changes made
	/// through an array or list returned here change this object's state.
	/// </summary>
	public int overCardNum{ get{ return m_OverCardNum; } set{ m_OverCardNum = value; } }
	public int greenTreasureNum { get{ return m_GreenTreasureNum; } set{ m_GreenTreasureNum = value; } }
	public int redTreasureNum { get{ return m_RedTreasureNum; } set{ m_RedTreasureNum = value; } }
	public int staminaBar{ get{ return m_StaminaBar; } set{ m_StaminaBar = value; } }
	public int[] greenCardIDs { get{ return m_GreenCardIDs; } set{ m_GreenCardIDs = value; } }
	public int[] greenCoins { get{ return m_GreenCoins; } set{ m_GreenCoins = value; } }
	public int[] greenStars { get{ return m_GreenStars; } set{ m_GreenStars = value; } }
	public int[] greenItems { get{ return m_GreenItems; } set{ m_GreenItems = value; } }
	public int[] redCardIDs { get{ return m_RedCardIDs; } set{ m_RedCardIDs = value; } }
	public int[] redCoins { get{ return m_RedCoins; } set{ m_RedCoins = value; } }
	public int[] redStars { get{ return m_RedStars; } set{ m_RedStars = value; } }
	public int[] redItems { get{ return m_RedItems; } set{ m_RedItems = value; } }
	public bool isFriendMotion { get{return m_IsFriendMotion;} set{ m_IsFriendMotion = value; } }
	public List<CardData> completeBonusCard{ get{ return m_CompleteBonusCard; } }
	public List<CardData> bonusCardData{ get{ return m_BonusCardData; } }
	public List<BonusItemData> bonusItemData{ get{ return m_BonusItemData; } }
	public CardData detailCardData { get{return m_DetailCardData;} set{ m_DetailCardData = value; } }
	public float staminaBarWaitTime { get{ return m_StaminaBarWaitTime; } set{ m_StaminaBarWaitTime = value; } }
	public int needStamina { get{ return m_NeedStamina; } set{ m_NeedStamina = value; } }
	public bool noItemFirst { get{ return m_NoItemFirst; } set{ m_NoItemFirst = value; } }
	public ItemData.EItemType[] haveItemTypeArray { get{ return m_HaveItemTypeArray; } set{ m_HaveItemTypeArray = value; } }
	public ItemData.EItemType useItemType { get{ return m_UseItemType; } set{ m_UseItemType = value; } }
	public CommonDefine.ShopInfo[] itemShopInfo { get{ return m_ItemShopInfo; } set{ m_ItemShopInfo = value; } }
	public CommonDefine.ShopInfo[] mStoneShopInfo { get{ return m_MStoneShopInfo; } set{ m_MStoneShopInfo = value; } }
	public int navigaterItemTextID { get{ return m_NavigaterItemTextID; } }
	public int navigaterMStoneTextID { get{ return m_NavigaterMStoneTextID; } }
	public int buySelectIndex { get{ return m_BuySelectIndex; } set{ m_BuySelectIndex = value; } }
	public int buyNum { get{ return m_BuyNum; } set{ m_BuyNum = value; } }
	public PanelButtonData panelButtonData { get{ return m_PanelButtonData; } set{ m_PanelButtonData = value; } }
	public int eventGachaCost { get{ return m_EventGachaCost; } set{ m_EventGachaCost = value; } }
	public EReviewStoneState reviewStoneState { get{ return m_ReviewStoneState; } set{ m_ReviewStoneState = value; } }
	public int getStoneNum { get{ return m_GetStoneNum; } }


	/// <summary>
	/// Reset sets the same 1.0f default again.
	/// </summary>
	private float m_StaminaBarWaitTime = 1.0f;
	private int m_NeedStamina; // 必要なスタミナ
	private int m_StaminaBar; // クリア後のスタミナ残量

	//クエストステージ情報
	private QuestStageInfo m_NextStageInfo;

	//コンプリートボーナスのカード取得情報
	private List<CardData>	m_CompleteBonusCard;

	//クエストボーナスのカード取得情報
	private List<CardData>	m_BonusCardData;
	
	//クエストボーナスのアイテム取得情報
	private List<BonusItemData>	m_BonusItemData;

	/// <summary>
	/// A value type: Load fills a local copy field by field and adds it to the list.
	/// </summary>
	public struct BonusItemData{
		public int itemId;
		public int num;
	}

	//限界突破でオーバーしたカード
	private int m_OverCardNum;

	//アイテム未所持フラグ
	private bool m_NoItemFirst;

	//表示してるアイテムタイプリスト
	private ItemData.EItemType[] m_HaveItemTypeArray;

	//使用したアイテムタイプ
	private ItemData.EItemType m_UseItemType;

	//棚情報
	private CommonDefine.ShopInfo[] m_ItemShopInfo;
	private CommonDefine.ShopInfo[] m_MStoneShopInfo;
	private int m_NavigaterItemTextID;
	private int m_NavigaterMStoneTextID;

	//購入情報
	private int m_BuySelectIndex;
	private int m_BuyNum;

	//ボタン情報
	private PanelButtonData m_PanelButtonData;

	// イベントガチャ用
	private int m_EventGachaCost;

	// レビューオーブ状態
	private EReviewStoneState m_ReviewStoneState;
	private int m_GetStoneNum;



	public int rankNumDaily{ get{ return m_RankNumDaily; } set{ m_RankNumDaily = value; } }
	public int rankNumTotal{ get{ return m_RankNumTotal; } set{ m_RankNumTotal = value; } }
	public int rankPointDaily{ get{ return m_RankPointDaily; } set{ m_RankPointDaily = value; } }
	public int rankPointTotal{ get{ return m_RankPointTotal; } set{ m_RankPointTotal = value; } }
	public int rankPointDailyActive{ get{ return m_RankPointDailyActive; } set{ m_RankPointDailyActive = value; } }
	public int rankPointTotalActive{ get{ return m_RankPointTotalActive; } set{ m_RankPointTotalActive = value; } }
	public int rankPointUp{ get{ return m_RankPointUp; } set{ m_RankPointUp = value; } }
	private int m_RankNumDaily;
	private int m_RankNumTotal;
	private int m_RankPointDaily;
	private int m_RankPointTotal;
	private int m_RankPointDailyActive;
	private int m_RankPointTotalActive;
	private int m_RankPointUp;

	/// <summary>
	/// Used only for its length, which sizes haveItemTypeArray in Reset; the entries are not
	/// copied.
	/// </summary>
	private static readonly ItemData.EItemType[] DISP_ITEM_LIST = 
	{
		ItemData.EItemType.eITEM_TYPE_PORTION_HALF,
		ItemData.EItemType.eITEM_TYPE_PORTION,

	};


	//-----------------------------------------------
	// ファイル保存
	//-----------------------------------------------
	public void Load(){
		// Each list is stored under keys with a 1-based index, and counting stops at the first key
		// whose value is not above zero (missing keys read as 0). An element stored as 0 or below
		// therefore ends the list there: saving green card IDs {5, 0, 7} reloads as {5}. When the
		// count is zero the field keeps its current value and is not set to null.
		int size = 0;
		while(McPrefs.GetInt("ResultGreenCardId"+(size+1).ToString(),0) > 0){
			size++;
		}
		if( size > 0 ){
			m_GreenCardIDs = new int[size];
			for(int i=0; i<size; i++){
				m_GreenCardIDs[i] = McPrefs.GetInt("ResultGreenCardId"+(i+1).ToString(),0);
			}
		}
		int size2 = 0;
		while(McPrefs.GetInt("ResultGreenStar"+(size2+1).ToString(),0) > 0){
			size2++;
		}
		if( size2 > 0 ){
			m_GreenStars = new int[size2];
			for(int i=0; i<size2; i++){
				m_GreenStars[i] = McPrefs.GetInt("ResultGreenStar"+(i+1).ToString(),0);
			}
		}
		int size3 = 0;
		while(McPrefs.GetInt("ResultGreenCoin"+(size3+1).ToString(),0) > 0){
			size3++;
		}
		if( size3 > 0 ){
			m_GreenCoins = new int[size3];
			for(int i=0; i<size3; i++){
				m_GreenCoins[i] = McPrefs.GetInt("ResultGreenCoin"+(i+1).ToString(),0);
			}
		}
		int size4 = 0;
		while(McPrefs.GetInt("ResultGreenItem"+(size4+1).ToString(),0) > 0){
			size4++;
		}
		if( size4 > 0 ){
			m_GreenItems = new int[size4];
			for(int i=0; i<size4; i++){
				m_GreenItems[i] = McPrefs.GetInt("ResultGreenItem"+(i+1).ToString(),0);
			}
		}
		int size5 = 0;
		while(McPrefs.GetInt("ResultRedCardId"+(size5+1).ToString(),0) > 0){
			size5++;
		}
		if( size5 > 0 ){
			m_RedCardIDs = new int[size5];
			for(int i=0; i<size5; i++){
				m_RedCardIDs[i] = McPrefs.GetInt("ResultRedCardId"+(i+1).ToString(),0);
			}
		}
		int size6 = 0;
		while(McPrefs.GetInt("ResultRedStar"+(size6+1).ToString(),0) > 0){
			size6++;
		}
		if( size6 > 0 ){
			m_RedStars = new int[size6];
			for(int i=0; i<size6; i++){
				m_RedStars[i] = McPrefs.GetInt("ResultRedStar"+(i+1).ToString(),0);
			}
		}
		int size7 = 0;
		while(McPrefs.GetInt("ResultRedCoin"+(size7+1).ToString(),0) > 0){
			size7++;
		}
		if( size7 > 0 ){
			m_RedCoins = new int[size7];
			for(int i=0; i<size7; i++){
				m_RedCoins[i] = McPrefs.GetInt("ResultRedCoin"+(i+1).ToString(),0);
			}
		}
		int size8 = 0;
		while(McPrefs.GetInt("ResultRedItem"+(size8+1).ToString(),0) > 0){
			size8++;
		}
		if( size8 > 0 ){
			m_RedItems = new int[size8];
			for(int i=0; i<size8; i++){
				m_RedItems[i] = McPrefs.GetInt("ResultRedItem"+(i+1).ToString(),0);
			}
		}

		// Treasure counts are the sums of the four list lengths per colour; e.g. two card IDs, two
		// stars, no coins and one item give greenTreasureNum 3.
		m_GreenTreasureNum = size + size2 + size3 + size4;
		m_RedTreasureNum = size5 + size6 + size7 + size8;

		// Flags are stored as ints, and only the value 1 reads back as true.
		int ifc = McPrefs.GetInt("ResultFirstClear",0);
		m_IsFirstClear = (ifc==1);
		int ifm = McPrefs.GetInt("ResultFriendMotion",0);
		m_IsFriendMotion = (ifm==1);

		// コンプリートボーナスのカード情報
		int size9 = 0;
		// Loops only while the ID key is positive; the level key at the same index is read whether
		// or not it was saved and defaults to 0. Entries are appended to any list already present,
		// and a list is created only when at least one entry exists, so with no entries it stays
		// as it was (null after Reset).
		while(McPrefs.GetInt("ResultCompleteCardId"+(size9+1).ToString(),0) > 0){
			if( m_CompleteBonusCard == null ){
				m_CompleteBonusCard = new List<CardData>();
			}
			int cardId = McPrefs.GetInt("ResultCompleteCardId"+(size9+1).ToString(),0);
			int cardLv = McPrefs.GetInt("ResultCompleteCardLevel"+(size9+1).ToString(),0);
			CardData cardData = new CardData();
			// Only the card ID and level are stored, so the rebuilt CardData passes -1 as its
			// second argument.
			cardData.SetCardData(cardId, -1, cardLv);
			m_CompleteBonusCard.Add(cardData);
			size9++;
		}
		// クエストボーナスのカード情報
		int size10 = 0;
		while(McPrefs.GetInt("ResultBonusCardId"+(size10+1).ToString(),0) > 0){
			if( m_BonusCardData == null ){
				m_BonusCardData = new List<CardData>();
			}
			int cardId = McPrefs.GetInt("ResultBonusCardId"+(size10+1).ToString(),0);
			int cardLv = McPrefs.GetInt("ResultBonusCardLevel"+(size10+1).ToString(),0);
			CardData cardData = new CardData();
			cardData.SetCardData(cardId, -1, cardLv);
			m_BonusCardData.Add(cardData);
			size10++;
		}
		// クエストボーナスのアイテム情報
		int size11 = 0;
		// Item entries follow the same rule as the card lists: a positive ID continues the list,
		// and the count is read as stored, zero included.
		while(McPrefs.GetInt("ResultBonusItemId"+(size11+1).ToString(),0) > 0){
			if( m_BonusItemData == null ){
				m_BonusItemData = new List<BonusItemData>();
			}
			BonusItemData item;
			item.itemId = McPrefs.GetInt("ResultBonusItemId"+(size11+1).ToString(),0);
			item.num = McPrefs.GetInt("ResultBonusItemNum"+(size11+1).ToString(),0);
			m_BonusItemData.Add(item);
			size11++;
		}

		// 限界突破でオーバーしたカード
		m_OverCardNum = McPrefs.GetInt("ResultOverCardNum",0);
		// ステージ情報
		m_NextStageInfo.stageID = McPrefs.GetInt("ResultNextStageID",0);
		m_NextStageInfo.progressPercent = McPrefs.GetInt("ResultNextStageProgress",0);
		// These fields are assigned directly on m_NextStageInfo, which Reset has already created.
		int isc = McPrefs.GetInt("ResultNextStageClear",0);
		m_NextStageInfo.isClear = (isc==1);
		int isn = McPrefs.GetInt("ResultNextStageNew",0);
		m_NextStageInfo.isNew = (isn==1);
		int icr = McPrefs.GetInt("ResultNextStageCrown",0);
		m_NextStageInfo.isComplete = (icr==1);

		// パネルボタン情報
		m_PanelButtonData.sheetID = McPrefs.GetInt("ResultPanelSheetID",0);
		// The stored int is cast back without a range check, so any stored value becomes an enum
		// value, named or not.
		m_PanelButtonData.clearType = (PanelButtonData.EClearType)McPrefs.GetInt("ResultPanelClearType",0);

		// イベントガチャ用
		m_EventGachaCost = McPrefs.GetInt("ResultEventGachaCost",0);
		
		// レビューオーブ状態
		m_ReviewStoneState = (EReviewStoneState)McPrefs.GetInt("ResultReviewStoneState",0);
		m_GetStoneNum = McPrefs.GetInt("ResultGetStoneNum",0);


		// rankPointDailyActive and rankPointTotalActive have no keys here or in Save, so after
		// Load they keep their current values (0 after Reset).
		m_RankNumDaily		= McPrefs.GetInt("ResultRankNumDaily",0);
		m_RankNumTotal		= McPrefs.GetInt("ResultRankNumTotal",0);
		m_RankPointDaily	= McPrefs.GetInt("ResultRankPointDaily",0);
		m_RankPointTotal	= McPrefs.GetInt("ResultRankPointTotal",0);
		m_RankPointUp		= McPrefs.GetInt("ResultRankPointUp",0);
	}
	
	/// <summary>
	/// Writes the same keys Load reads and ends with McPrefs.Save so all values are written out
	/// together.
	/// </summary>
	public void Save() {

		if( m_GreenCardIDs != null ){
			for(int i=0; i<m_GreenCardIDs.Length; i++){
				McPrefs.SetInt("ResultGreenCardId"+(i+1).ToString(),m_GreenCardIDs[i]);
			}
			// The zero written after the last element marks the end, so Load stops there even if
			// an earlier, longer save left higher-index keys behind. Saving 3 items after a save
			// of 5 writes keys 1 to 3 and sets key 4 to 0.
			McPrefs.SetInt("ResultGreenCardId"+(m_GreenCardIDs.Length+1).ToString(),0);
		}else{
			// A null array saves as an empty list: key 1 set to 0 makes Load count zero.
			McPrefs.SetInt("ResultGreenCardId1",0);
		}
		if( m_GreenStars != null ){
			for(int i=0; i<m_GreenStars.Length; i++){
				McPrefs.SetInt("ResultGreenStar"+(i+1).ToString(),m_GreenStars[i]);
			}
			McPrefs.SetInt("ResultGreenStar"+(m_GreenStars.Length+1).ToString(),0);
		}else{
			McPrefs.SetInt("ResultGreenStar1",0);
		}
		if( m_GreenCoins != null ){
			for(int i=0; i<m_GreenCoins.Length; i++){
				McPrefs.SetInt("ResultGreenCoin"+(i+1).ToString(),m_GreenCoins[i]);
			}
			McPrefs.SetInt("ResultGreenCoin"+(m_GreenCoins.Length+1).ToString(),0);
		}else{
			McPrefs.SetInt("ResultGreenCoin1",0);
		}
		if( m_GreenItems != null ){
			for(int i=0; i<m_GreenItems.Length; i++){
				McPrefs.SetInt("ResultGreenItem"+(i+1).ToString(),m_GreenItems[i]);
			}
			McPrefs.SetInt("ResultGreenItem"+(m_GreenItems.Length+1).ToString(),0);
		}else{
			McPrefs.SetInt("ResultGreenItem1",0);
		}
		if( m_RedCardIDs != null ){
			for(int i=0; i<m_RedCardIDs.Length; i++){
				McPrefs.SetInt("ResultRedCardId"+(i+1).ToString(),m_RedCardIDs[i]);
			}
			McPrefs.SetInt("ResultRedCardId"+(m_RedCardIDs.Length+1).ToString(),0);
		}else{
			McPrefs.SetInt("ResultRedCardId1",0);
		}
		if( m_RedStars != null ){
			for(int i=0; i<m_RedStars.Length; i++){
				McPrefs.SetInt("ResultRedStar"+(i+1).ToString(),m_RedStars[i]);
			}
			McPrefs.SetInt("ResultRedStar"+(m_RedStars.Length+1).ToString(),0);
		}else{
			McPrefs.SetInt("ResultRedStar1",0);
		}
		if( m_RedCoins != null ){
			for(int i=0; i<m_RedCoins.Length; i++){
				McPrefs.SetInt("ResultRedCoin"+(i+1).ToString(),m_RedCoins[i]);
			}
			McPrefs.SetInt("ResultRedCoin"+(m_RedCoins.Length+1).ToString(),0);
		}else{
			McPrefs.SetInt("ResultRedCoin1",0);
		}
		if( m_RedItems != null ){
			for(int i=0; i<m_RedItems.Length; i++){
				McPrefs.SetInt("ResultRedItem"+(i+1).ToString(),m_RedItems[i]);
			}
			McPrefs.SetInt("ResultRedItem"+(m_RedItems.Length+1).ToString(),0);
		}else{
			McPrefs.SetInt("ResultRedItem1",0);
		}

		if( m_IsFirstClear ){
			McPrefs.SetInt("ResultFirstClear",1);
		}else{
			McPrefs.SetInt("ResultFirstClear",0);
		}
		if( m_IsFriendMotion ){
			McPrefs.SetInt("ResultFriendMotion",1);
		}else{
			McPrefs.SetInt("ResultFriendMotion",0);
		}

		// Card lists store each card's databaseCard.cardId and level under matching indexes, and
		// both end markers are written so the ID and level keys stay in step.
		if( m_CompleteBonusCard != null ){
			for(int i=0; i<m_CompleteBonusCard.Count; i++){
				McPrefs.SetInt("ResultCompleteCardId"+(i+1).ToString(),m_CompleteBonusCard[i].databaseCard.cardId);
				McPrefs.SetInt("ResultCompleteCardLevel"+(i+1).ToString(),m_CompleteBonusCard[i].level);
			}
			McPrefs.SetInt("ResultCompleteCardId"+(m_CompleteBonusCard.Count+1).ToString(),0);
			McPrefs.SetInt("ResultCompleteCardLevel"+(m_CompleteBonusCard.Count+1).ToString(),0);
		}else{
			McPrefs.SetInt("ResultCompleteCardId1",0);
			McPrefs.SetInt("ResultCompleteCardLevel1",0);
		}
		if( m_BonusCardData != null ){
			for(int i=0; i<m_BonusCardData.Count; i++){
				McPrefs.SetInt("ResultBonusCardId"+(i+1).ToString(),m_BonusCardData[i].databaseCard.cardId);
				McPrefs.SetInt("ResultBonusCardLevel"+(i+1).ToString(),m_BonusCardData[i].level);
			}
			McPrefs.SetInt("ResultBonusCardId"+(m_BonusCardData.Count+1).ToString(),0);
			McPrefs.SetInt("ResultBonusCardLevel"+(m_BonusCardData.Count+1).ToString(),0);
		}else{
			McPrefs.SetInt("ResultBonusCardId1",0);
			McPrefs.SetInt("ResultBonusCardLevel1",0);
		}
		if( m_BonusItemData != null ){
			for(int i=0; i<m_BonusItemData.Count; i++){
				McPrefs.SetInt("ResultBonusItemId"+(i+1).ToString(),m_BonusItemData[i].itemId);
				McPrefs.SetInt("ResultBonusItemNum"+(i+1).ToString(),m_BonusItemData[i].num);
			}
			McPrefs.SetInt("ResultBonusItemId"+(m_BonusItemData.Count+1).ToString(),0);
			McPrefs.SetInt("ResultBonusItemNum"+(m_BonusItemData.Count+1).ToString(),0);
		}else{
			McPrefs.SetInt("ResultBonusItemId1",0);
			McPrefs.SetInt("ResultBonusItemNum1",0);
		}

		// オーバーカードは必ずある
		McPrefs.SetInt("ResultOverCardNum",m_OverCardNum);
		// ステージ情報
		McPrefs.SetInt("ResultNextStageID",m_NextStageInfo.stageID);
		// Booleans follow the same 1/0 encoding that Load reads back.
		McPrefs.SetInt("ResultNextStageProgress",m_NextStageInfo.progressPercent);
		if( m_NextStageInfo.isClear ){
			McPrefs.SetInt("ResultNextStageClear",1);
		}else{
			McPrefs.SetInt("ResultNextStageClear",0);
		}
		if( m_NextStageInfo.isNew ){
			McPrefs.SetInt("ResultNextStageNew",1);
		}else{
			McPrefs.SetInt("ResultNextStageNew",0);
		}
		if( m_NextStageInfo.isComplete ){
			McPrefs.SetInt("ResultNextStageCrown",1);
		}else{
			McPrefs.SetInt("ResultNextStageCrown",0);
		}

		// パネルボタン情報
		McPrefs.SetInt("ResultPanelSheetID",m_PanelButtonData.sheetID);
		// The enum is stored as its int value, matching the cast in Load.
		McPrefs.SetInt("ResultPanelClearType",(int)m_PanelButtonData.clearType);

		// イベントガチャ用
		McPrefs.SetInt("ResultEventGachaCost",m_EventGachaCost);
		
		// レビューオーブ状態
		McPrefs.SetInt("ResultReviewStoneState",(int)m_ReviewStoneState);
		McPrefs.SetInt("ResultGetStoneNum",m_GetStoneNum);

		// Only five ranking values are saved; the two Active values are left out, as they are in
		// Load.
		McPrefs.SetInt("ResultRankNumDaily", m_RankNumDaily);
		McPrefs.SetInt("ResultRankNumTotal", m_RankNumTotal);
		McPrefs.SetInt("ResultRankPointDaily", m_RankPointDaily);
		McPrefs.SetInt("ResultRankPointTotal", m_RankPointTotal);
		McPrefs.SetInt("ResultRankPointUp", m_RankPointUp);

		McPrefs.Save();
	}

	//-----------------------------------------------
	// 初期化
	//-----------------------------------------------
    public void Reset() {
		// Cloning here fixes the reference point for ServerResultData's gain calculations; it
		// needs DataManager and its playerData to exist when the constructor runs.
		m_PlayerDataClone = DataManager.Instance().playerData.Clone();
		m_RestExp = 0;
		m_RestStar = 0;
		m_LevelupNum = 0;
		m_IsFirstClear = false;
		m_IsFriendMotion = false;
		m_GreenTreasureNum = 0;
		m_RedTreasureNum = 0;
		m_GreenCardIDs = null;
		m_GreenCoins = null;
		m_GreenStars = null;
		m_GreenItems = null;
		m_RedCardIDs = null;
		m_RedCoins = null;
		m_RedStars = null;
		m_RedItems = null;
		m_DetailCardData = null;
		m_NextQuestData = null;
		// Allocates one slot per DISP_ITEM_LIST entry; the slots keep the enum's default value
		// until filled.
		m_HaveItemTypeArray = new ItemData.EItemType[DISP_ITEM_LIST.Length];
		m_UseItemType = ItemData.EItemType.eITEM_TYPE_NONE;
		m_ItemShopInfo = null;
		m_MStoneShopInfo = null;
		m_NavigaterItemTextID = 0;
		m_NavigaterMStoneTextID = 0;
		m_BuySelectIndex = 0;
		m_BuyNum = 0;
		m_StaminaBarWaitTime = 1.0f;
		m_NeedStamina = 0;
		m_StaminaBar = 0;
		// Stage info and panel button data get fresh instances, not null, so Load can assign their
		// fields without a null check.
		m_NextStageInfo = new QuestStageInfo();
		m_CompleteBonusCard = null;
		m_BonusCardData = null;
		m_BonusItemData = null;
		m_OverCardNum = 0;
		m_NoItemFirst = false;
		m_PanelButtonData = new PanelButtonData();
		m_EventGachaCost = 0;
		m_ReviewStoneState = EReviewStoneState.eSTATE_REVIEW_STONE_NONE;
		m_GetStoneNum = 0;
		m_RankNumDaily  = 0;
		m_RankNumTotal  = 0;
		m_RankPointDaily = 0;
		m_RankPointTotal = 0;
		m_RankPointDailyActive = 0;
		m_RankPointTotalActive = 0;
		m_RankPointUp    = 0;
	}


	//ネイビゲーター情報セット
	public void SetNavigaterTextID(int itemTextID, int mstoneTextID){
		m_NavigaterItemTextID = itemTextID;
		m_NavigaterMStoneTextID = mstoneTextID;
	}

	//ショップ情報作成
	public void CreateShopInfo(int itemNum, int stoneNum){
		// A count of zero or below leaves that array unchanged, so after Reset it stays null and
		// SetShopInfo will ignore writes to it.
		if( itemNum > 0 ){
			m_ItemShopInfo = new CommonDefine.ShopInfo[itemNum];
		}
		if( stoneNum > 0 ){
			m_MStoneShopInfo = new CommonDefine.ShopInfo[stoneNum];
		}
	}

	//ショップ情報セット
	public void SetShopInfo(int no, CommonDefine.ShopInfo infoData, bool itemShop = true){
		// Writes are skipped when the chosen array was never created, but a no outside the created
		// size still throws.
		if( itemShop == true){
			if( m_ItemShopInfo != null ){
				m_ItemShopInfo[no] = infoData;
			}
		}else{
			if( m_MStoneShopInfo != null ){
				m_MStoneShopInfo[no] = infoData;
			}
		}
	}
	
	// サーバからのリザルトデータを登録
	public void ServerResultData(){
		
		// Must run after the server result has been applied to playerData and after Reset took the
		// clone; the gains are differences between the two.
		QuestManager questManager = DataManager.Instance().questManager;
		PlayerData playerData = DataManager.Instance().playerData;
		// The level is read before CalcParam so a level-up made by the recalculation can be
		// detected below.
		int oldLevel = playerData.level;

		// EXP、Coin、Star、Dia
		m_RestExp = playerData.GetTotalExp() - m_PlayerDataClone.GetTotalExp(); 
		// Like the exp line above, each gain is current minus clone: star 10 at Reset and 13 now
		// gives restStar 3. A drop gives a negative result.
		m_RestStar = playerData.star - m_PlayerDataClone.star;
		m_GetStoneNum = playerData.dia - m_PlayerDataClone.dia;
		// パラメータ再計算
		playerData.CalcParam(true, null);
		// The header is given the recalculated stamina before it redraws its stamina text and bar.
		if(MenuManager.Instance()){
			MenuManager.Instance().header.prevStaminaNum = playerData.stamina;
			MenuManager.Instance().header.UpdateStaminaTextAndBar();
		}
		// レベルアップしてたらヘッダー更新
		int newLevel = playerData.level;
		// A full header refresh runs only when the level rose, e.g. oldLevel 12 and newLevel 13.
		if( oldLevel < newLevel && MenuManager.Instance() ){
			// Like the block above, the header is only updated when MenuManager exists and has
			// not been destroyed.
			MenuManager.Instance().header.Update();
		}

		// 救援ありの場合
		if( questManager.coopInfo != null ){
			// 絆ポイント
			playerData.friendPoint += questManager.coopInfo.friend_point;
			// Friend points are capped at 10000: 9950 plus 100 gives 10000.
			if( playerData.friendPoint > 10000 ){ playerData.friendPoint = 10000; }
		}

		// Set to 0 on every call, whether or not there was a co-op partner.
		playerData.coinRecoverTime = 0;

		// Set last, after all player values are updated, so code waiting on this flag sees the
		// finished values.
		questManager.isResultNetworkFinish = true;
	}



	/// <summary>
	/// Scans the current quest's drop table and returns the ticket type of the first green or red
	/// item drop whose item ID is in the switch. Later drops are not checked once one matches.
	/// </summary>
	public ResultManager.EEventTicketType GetEventTicketType(){
		DatabaseQuestDrop[] questDrop = DataManager.Instance().questManager.questData.databaseQuestDrop;
		// No drop table means no ticket type.
		if( questDrop == null ){
			return ResultManager.EEventTicketType.eEVENT_TICKET_NONE;
		}
		// ドロップの中から該当・アイテムか判断
		for( int i=0; i<questDrop.Length; i++ ){
			// Only green and red item drops are checked; their param is a server ID and is turned
			// into an item ID before matching.
			if( questDrop[i].type == DatabaseQuestDrop.EItemType.eITEM_ITEM_GREEN || questDrop[i].type == DatabaseQuestDrop.EItemType.eITEM_ITEM_RED ){
				int itemID = ItemData.GetItemIdByServerId(questDrop[i].param);
				// The item IDs here must match those in GetEventTicketNum, since that method
				// counts treasure entries by the same mapping.
				switch(itemID){
				case 2:
					return ResultManager.EEventTicketType.eEVENT_TICKET1;
				case 15:
					return ResultManager.EEventTicketType.eEVENT_TICKET2;
				case 17:
					return ResultManager.EEventTicketType.eEVENT_TICKET3;
				case 18:
					return ResultManager.EEventTicketType.eEVENT_TICKET4;
				case 19:
					return ResultManager.EEventTicketType.eEVENT_TICKET5;
				case 20:
					return ResultManager.EEventTicketType.eEVENT_TICKET6;
				case 21:
					return ResultManager.EEventTicketType.eEVENT_TICKET7;
				case 22:
					return ResultManager.EEventTicketType.eEVENT_TICKET8;
				case 23:
					return ResultManager.EEventTicketType.eEVENT_TICKET9;
				case 24:
					return ResultManager.EEventTicketType.eEVENT_TICKET10;
				}
			}
		}
		// Reached when no drop was a green or red item with a listed ID.
		return ResultManager.EEventTicketType.eEVENT_TICKET_NONE;
	}
	
	/// <summary>
	/// Counts entries in treasureItems equal to the item ID tied to ticketType, e.g. {15, 2, 15}
	/// with eEVENT_TICKET2 gives 2. A null array gives 0.
	/// </summary>
	public int GetEventTicketNum(int[] treasureItems, ResultManager.EEventTicketType ticketType){
		if( treasureItems == null ){
			return 0;
		}
		int num = 0;
		for( int i=0; i<treasureItems.Length; i++ ){
			// ticketType does not change inside the loop, so every element is checked against one
			// ID; eEVENT_TICKET_NONE or any type not listed matches nothing and yields 0.
			switch( ticketType ){
			case ResultManager.EEventTicketType.eEVENT_TICKET1:
				if( treasureItems[i] == 2 ){ num++; }
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET2:
				if( treasureItems[i] == 15 ){ num++; }
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET3:
				if( treasureItems[i] == 17 ){ num++; }
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET4:
				if( treasureItems[i] == 18 ){ num++; }
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET5:
				if( treasureItems[i] == 19 ){ num++; }
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET6:
				if( treasureItems[i] == 20 ){ num++; }
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET7:
				if( treasureItems[i] == 21 ){ num++; }
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET8:
				if( treasureItems[i] == 22 ){ num++; }
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET9:
				if( treasureItems[i] == 23 ){ num++; }
				break;
			case ResultManager.EEventTicketType.eEVENT_TICKET10:
				if( treasureItems[i] == 24 ){ num++; }
				break;
			}
		}
		return num;
	}
	
	/// <summary>
	/// Adds every element of the array, so it can total an array such as greenCoins or redStars. A
	/// null or empty array gives 0, e.g. {3, 0, 4} gives 7.
	/// </summary>
	public int GetSum(int[] numArray){
		if( numArray == null ){
			return 0;
		}
		int sum = 0;
		for( int i=0; i<numArray.Length; i++ ){
			// Runs in C#'s default unchecked context, so a total past int.MaxValue wraps to a
			// negative number instead of throwing.
			sum += numArray[i];
		}
		return sum;
	}
}
