/*
 * Keeps the running state of one quest (coins, progress, treasure counts, combo and charge-attack
 * values, enemy bonus drops, the chosen mission, the helper card and the special-mode card list)
 * and persists it to McPrefs key by key. Load looks up the area and stage records for the saved
 * area and stage IDs, restores the saved values and finishes with LoadQuestData, which restores
 * progress, drop items and missions. Save writes the matching keys and finishes with
 * SaveQuestData. m_QuestData must be assigned before Load and the stage-dependent methods run,
 * because they read its databaseStage without a null check. LoadQuestScene resets per-quest values
 * and draws a mission before loading the scene; LoadQuestContinue keeps the restored values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Plain class, not a MonoBehaviour: its state lives in memory and only reaches McPrefs when Save
/// or SaveQuestData is called, so any value changed after the last Save is lost if the game stops.
/// </summary>
public class QuestManager
{
	//=============================================================
    //  public
    //=============================================================
	//--- const ---------
	public const float ATTACK_SPECIAL_RATE_DEF = 1f;
	/// <summary>
	/// Neutral multiplier of 1 for the special-mode rates; m_AttackSpecialRate and
	/// m_CoinSpecialRate start at the same 1.0f, and Load uses 1.0f as the default when no rate was
	/// saved.
	/// </summary>
	public const float COIN_SPECIAL_RATE_DEF = 1f;

	//--- enum ---------
    public enum EQuestState
    {
        /// <summary>
        /// Stored as an int under "QuestClearState", so -1 is also what Load gets when that key was
        /// never written.
        /// </summary>
        eSTATE_NONE = -1,           // データなし
        eSTATE_PLAY,                // プレイ中
        eSTATE_CLEAR,               // クリア
        eSTATE_RETIRE,              // リタイア
        /// <summary>
        /// Count of the real states, placed after eSTATE_RETIRE so its value equals the number of
        /// members before it.
        /// </summary>
        eSTATE_NUM
    }

	//--- property table ---------
	public QuestData questData
	{
		get { return m_QuestData; }
		// Assigning quest data also resizes the drop-item array to checkPointNum + 1 entries (3
		// checkpoints give 4 slots), so earlier drop IDs are discarded; a null value leaves the
		// old array in place.
		set
		{
			m_QuestData = value;
			if (m_QuestData != null) {
				m_DropItemId = new int[m_QuestData.databaseStage.checkPointNum + 1];
			}
		}
	}
	public EQuestState questState { get { return m_State; } set { m_State = value; } }
    public int dropCoin { get { return m_DropCoin; } }
    public int dropCoinSide { get{ return m_DropCoinSide; } }
	public int progress { get { return m_Progress; } }
	public float progressGaugeRatio { get { return m_ProgressGaugeRate; } set { m_ProgressGaugeRate = value; } }
	public int[] getTreasureNum { get { return m_GetTreasureNum; } }
	public int[] dropItemId { get { return m_DropItemId; } }
	public int[] dropItemNum { get { return m_DropItemNum; } }
	public int	slotHitType { get { return m_SlotHitType; } set { m_SlotHitType = value; } }
	public int[] slotPictNumer { get { return m_SlotPictNumber; } }
	public List<int> specialCardIDList { get { return m_SpecialCardIDList; } set { m_SpecialCardIDList = value; } }
	public float	attackSpecialRate { get { return m_AttackSpecialRate; } set { m_AttackSpecialRate = value; } }
	public float	coinSpecialRate { get { return m_CoinSpecialRate; } set{ m_CoinSpecialRate = value; } }
	public int currentMissionId { get { return m_CurrentMissionId; } set { m_CurrentMissionId = value; } }
	public QuestMissionData.EMissionState missionState { get { return m_MissionState; } set { m_MissionState = value; } }
	public QuestMissionData.EMissionResult missionResult { get { return m_MissionResult; } set { m_MissionResult = value; } }
	public bool isMissionChange { get { return m_IsMissionChange; } set { m_IsMissionChange = value; } }
	public float missionTime { get { return m_MissionTime; } set { m_MissionTime = value; } }
	public int missionDropCoin { get { return m_MissionDropCoin; } set { m_MissionDropCoin = value; } }
	public int[] attackChargeValue { get { return m_AttackChargeValue; } }
	public int[] attackChargeNum { get { return m_AttackChargeNum; } }
	public int star { get { return m_Star; } }
	public int comboMax { get { return m_ComboMax; } set { m_ComboMax = value; } }
	public int damageMax { get { return m_DamageMax; } set { m_DamageMax = value; } }
	public int[] damageComboTotal { get { return m_DamageComboTotal; } }
	public bool isStart { get { return m_IsStart; } set { m_IsStart = value; } }
	public bool isBattle { get { return m_IsBattle; } set { m_IsBattle = value; } }
	public bool isBattleWinLooseEvent { get { return m_IsBattleWinLooseEvent; } set { m_IsBattleWinLooseEvent = value; } }
	public bool isTips { get { return m_IsTips; } set { m_IsTips = value; } }
	public int attackNo { get { return m_AttackNo; } set { m_AttackNo = value; } }
	public int attackStockNum { get { return m_AttackStockNum; } set { m_AttackStockNum = value; } }
	public float comboTime { get { return m_ComboTime; } set { m_ComboTime = value; } }
	public int comboNum { get{ return m_ComboNum; } set { m_ComboNum = value; } }
	public int comboDecideNum { get { return m_ComboDecideNum; } set { m_ComboDecideNum = value; } }
	public int chainNum { get { return m_ChainNum; } set { m_ChainNum = value; } }
	public QuestCoopInfo coopInfo { get { return m_CoopInfo; } set { m_CoopInfo = value; } }
	public bool isCoopFriend { get { return m_IsCoopFriend; } set { m_IsCoopFriend = value; } }
	public bool isResultNetworkFinish { get { return m_IsResultNetworkFinish; } set { m_IsResultNetworkFinish = value; } }
	public bool isNextQuestStart { get { return m_IsNextQuestStart; } set { m_IsNextQuestStart = value; } }
	public bool isStartEventPlay { get { return m_IsStartEventPlay; } set { m_IsStartEventPlay = value; } }
	public int		sjpHitType { get { return m_SjpHitType; } set { m_SjpHitType = value; } }

    //=============================================================
    //  private 
    //=============================================================
	//--- const ---------
	private const int GET_CARD_NUM = 4;
	/// <summary>
	/// Number of found-card slots that Load reads and Save writes; Save pads the unused slots with
	/// 0.
	/// </summary>
	private const int FIND_CARD_NUM = 5;
	/// <summary>
	/// Length of m_DamageComboTotal; ResetComboParameter, Load and Save all loop up to this count.
	/// </summary>
	private const int ENEMY_MAX = 3;
	/// <summary>
	/// Stage ID that IsMizukiQuest compares against.
	/// </summary>
	private const int MIZUKI_STAGE_ID = 301001;

    // クエストデータ
    private QuestData m_QuestData;
    // クエクリア状態
    private EQuestState m_State;
    // 獲得メダル数
    private byte[] m_CDropCoin;
    /// <summary>
    /// The coin count is never kept as a plain int: every read decodes m_CDropCoin and every write
    /// re-encodes it through DataManager's crypt, so AddDropCoin costs one decode and one encode.
    /// </summary>
    private int m_DropCoin
    {
        get
        {
            return DataManager.Instance().crypt.DecodeInt(m_CDropCoin);
        }
        set
        {
            m_CDropCoin = DataManager.Instance().crypt.EncodeInt(value);
        }
    }
    // 両替機を含めた獲得メダル数
    private int m_DropCoinSide;
    // 進行度
    private int m_Progress;
    // 進行度ゲージ用レート
    private float m_ProgressGaugeRate;
    // 宝箱取得数（Treasure.csの各型の定義順）
    private int[] m_GetTreasureNum;
    // ドロップアイテムID
    private int[] m_DropItemId;
	// 獲得経験値
	private int m_Exp;
	// 獲得星
	private int m_Star;
	// 最大コンボ数
	private int m_ComboMax;
	// ダメージ最大数
	private int m_DamageMax;
	// 稼働時ダメージ合計
	int[] m_DamageComboTotal = new int[ENEMY_MAX];
	// クエストスタートか
	private bool	m_IsStart;
	// デモ演出中か
	private bool	m_IsBattle;
	// ボス勝利負けイベントをみたか
	private bool	m_IsBattleWinLooseEvent;
	// チュートリアル演出中
	private bool	m_IsTips;
	// つかんだかどうかをみる攻撃No
	private int		m_AttackNo;
	// つかんだ値
	private int		m_AttackStockNum;
	// コンボカウント時間
	private float	m_ComboTime;
	// コンボ数
	private int		m_ComboNum;
	// 計算完了のコンボ数
	private int		m_ComboDecideNum;
	// チェイン数
	private int		m_ChainNum;
	// モンスターの行動パターンIDリスト
	List<int>		m_MonsterPatternIds = new List<int>();
	// 見つけた配置カードIDリスト
	List<int>		m_FindCardIds = new List<int>();
	// ボーナスコインの数
	int				m_EnemyBonusListNum;
	// 敵が死んだら出す数とポジション
	List<BonusCoin>		m_EnemyBonusCoin = new List<BonusCoin>();
	/// <summary>
	/// Value type held in a List, so the list indexer returns a copy; SubEnemyBonusCoinNum must
	/// write the changed copy back for the decrement to stick.
	/// </summary>
	struct BonusCoin
	{
		public int		num;
		public Vector3	pos;
	}
	// 敵が死んだら出すオブジェクトIDとポジション
	List<BonusObject>	m_EnemyBonusObject = new List<BonusObject>();
	/// <summary>
	/// odds is a percentage tested against a roll from 0 to 99 in SetEnemyBonusObjectList, and is
	/// kept with the entry so Save can write it back.
	/// </summary>
	struct BonusObject
	{
		public int		id;
		public Vector3	pos;
		public int		odds;
	}
	// ドロップアイテムの個数
	int[]	m_DropItemNum = new int[48];
	// ストップルーレットの結果
	int		m_SlotHitType;
	// ストップルーレットの絵柄番号
	int[] m_SlotPictNumber = new int[3];
	// スペシャルモード時に保持したいカードID
	List<int>	m_SpecialCardIDList = new List<int>();
	// スペシャル時の攻撃倍率(掛け合わせ）
	float m_AttackSpecialRate = 1.0f;
	// スペシャル時のコイン倍率（掛け合わせ）
	float m_CoinSpecialRate = 1.0f;
	// 現在のミッションID
	int m_CurrentMissionId;
	// ミッション状態
	QuestMissionData.EMissionState m_MissionState;
	// ミッション結果
	QuestMissionData.EMissionResult m_MissionResult;
	// ミッション抽選中であるか
	bool m_IsMissionChange;
	// ミッション時間
	float m_MissionTime;
	// ミッション中ドロップメダル数
	int m_MissionDropCoin;
	// チャージ攻撃消費値
	int[] m_AttackChargeValue = new int[6];
	// チャージ攻撃獲得数
	int[] m_AttackChargeNum = new int[6];
	// 助っ人情報
	QuestCoopInfo m_CoopInfo;
	// 助っ人はフレンドか
	bool m_IsCoopFriend;
	// ネットワーク通信（結果画面）が終わってるか
	bool m_IsResultNetworkFinish;
	// 演出スキップ
	bool m_IsNextQuestStart;
	// スタート演出がされたかどうか
	bool m_IsStartEventPlay;
	
	// 特殊抽選仕方
	int				m_SjpHitType;
	
	// 保存していたデータを使っているか
	//  ※ ベビモン対応でステージIDプレフィックスなし+当たったキャラが出ない不具合修正でステージIDプレフィックスあり
	private bool	m_IsUsePrevQuestData;

	/// <summary>
	/// These starting values match the defaults Load falls back to: state NONE, slot result -1,
	/// mission ID -1, special draw type 1, and 12 treasure counters indexed by the treasure box
	/// type.
	/// </summary>
	public QuestManager()
	{
		m_State = EQuestState.eSTATE_NONE;
		m_DropCoin = 0;
		m_GetTreasureNum = new int[12];
		m_SlotHitType = -1;
		m_CurrentMissionId = -1;
		m_MissionState = QuestMissionData.EMissionState.eSTATE_NONE;
		m_SjpHitType = 1;
	}

    /// <summary>
    /// Drops the reference to the quest data when the garbage collector finalizes this instance.
    /// </summary>
    ~QuestManager()
    {
        m_QuestData = null; 
    }

    // クエスト情報を読み込み
    public void Load()
    {
        // Area and stage IDs come from the previous Save; a negative area ID skips the whole
        // restore and leaves every field as it was.
        int areaId = McPrefs.GetInt("CurrentArea", 0);
        int stageId = McPrefs.GetInt("CurrentStage", 0);
        if (areaId < 0)
        {
            return;
        }

        // Reads the whole area table and keeps the record whose areaId matches; when none matches,
        // databaseArea keeps its earlier value.
        DatabaseArea[] databaseAreas =
            DatabaseArea.Load("database/area");
        for (int i = 0; i < databaseAreas.Length; ++i)
        {
            if (databaseAreas[i].areaId == areaId)
            {
                m_QuestData.databaseArea = databaseAreas[i];
                break;
            }
        }
        // The stage table is split per area, with the area ID padded to six digits, so area 3
        // reads "database/stage/stage000003".
        DatabaseStage[] databaseStages =
            DatabaseStage.Load(
                "database/stage/stage" + areaId.ToString("D6"));
        for (int i = 0; i < databaseStages.Length; ++i)
        {
            if (databaseStages[i].stageId == stageId)
            {
                m_QuestData.databaseStage = databaseStages[i];
                break;
            }
        }
		// Reallocated here because databaseStage may just have changed and the drop array must
		// have checkPointNum + 1 entries for the loops in LoadQuestData and SaveQuestData.
		m_DropItemId = new int[m_QuestData.databaseStage.checkPointNum + 1];
		
        m_State = (EQuestState)McPrefs.GetInt("QuestClearState", (int)EQuestState.eSTATE_NONE);
		
        m_DropCoin = McPrefs.GetInt("PlayerDropCoinNum", 0);

        // Treasure keys are 1-based, so counter 0 is read from "PlayerTreasureNum1".
        for (int i = 0; i < m_GetTreasureNum.Length; ++i)
        {
            m_GetTreasureNum[i] =
                McPrefs.GetInt("PlayerTreasureNum" + (i + 1).ToString(), 0);
        }

		m_Exp = McPrefs.GetInt("PlayerQuestExp", 0);
		
		m_Star = McPrefs.GetInt("PlayerQuestStar", 0);

		m_ComboMax = McPrefs.GetInt("PlayerQuestComboMax", 0);
		m_DamageMax = McPrefs.GetInt("PlayerQuestDamageMax", 0);
		
		for (int i = 0; i < ENEMY_MAX; i++) {
			m_DamageComboTotal[i] = McPrefs.GetInt("PlayerQuestDamageCombo" + i.ToString(), 0);
		}

		// ボーナスコイン（敵がやられた後に出てくるアイテム）
		m_EnemyBonusListNum = McPrefs.GetInt("QuestEnemyBonus", 0);
		// The saved count sets how many entries are rebuilt; each one is read from its own numbered
		// keys.
		for (int i = 0; i < m_EnemyBonusListNum; ++i)
        {
			// Keys use 1-based suffixes, so entry 0 reads "QuestEnemyBonusCoinNum1"; coin and
			// object keys share the same suffix.
			int a_num = McPrefs.GetInt("QuestEnemyBonusCoinNum" + (i + 1), 0);
			float a_posx = McPrefs.GetFloat("QuestEnemyBonusCoinPosx" + (i + 1), 0);
			float a_posy = McPrefs.GetFloat("QuestEnemyBonusCoinPosy" + (i + 1), 0);
			float a_posz = McPrefs.GetFloat("QuestEnemyBonusCoinPosz" + (i + 1), 0);
			Vector3 a_pos = new Vector3(a_posx, a_posy, a_posz);
			SetEnemyBonusList(a_num, a_pos);
			
			// Object data goes through SetEnemyBonusObjectList, which rolls the odds again, so a
			// restored object is kept only when a fresh roll passes; an entry with no saved object
			// reads odds 0 and is never added.
			int o_id = (int)McPrefs.GetFloat("QuestEnemyBonusObjectId" + (i + 1), 0);
			float o_posx = McPrefs.GetFloat("QuestEnemyBonusObjectPosx" + (i + 1), 0);
			float o_posy = McPrefs.GetFloat("QuestEnemyBonusObjectPosy" + (i + 1), 0);
			float o_posz = McPrefs.GetFloat("QuestEnemyBonusObjectPosz" + (i + 1), 0);
			int o_odds = (int)McPrefs.GetFloat("QuestEnemyBonusObjectOdds" + (i + 1), 0);
			Vector3 o_pos = new Vector3(o_posx, o_posy, o_posz);
			SetEnemyBonusObjectList(o_id, o_pos, o_odds);
		}
		
		// Flags are saved as 0 or 1 ints, so only an exact 1 sets the flag; any other value leaves
		// it false.
		int battle = McPrefs.GetInt("PlayerQuestBattle", 0);
		if (battle == 1) {
			// デモ開始メッセージを受信していたら
			m_IsBattle = true;
		}
		int enemybattle = McPrefs.GetInt("PlayerQuestBattleWinLEvent", 0);
		if (enemybattle == 1) {
			// 敵の演出をみていたら
			m_IsBattleWinLooseEvent = true;
		}
		int tips = McPrefs.GetInt("PlayerQuestTips",0);
		if (tips == 1)
		{
			m_IsTips = true;
		}
		m_AttackNo = McPrefs.GetInt("PlayerAttackNo", 0);
		// The combo time is read back as an int and converted to float.
		m_ComboTime = McPrefs.GetInt("PlayerComboTime", 0);
		m_ComboNum = McPrefs.GetInt("PlayerComboNum", 0);
		m_ComboDecideNum = McPrefs.GetInt("PlayerComboDecideNum", 0);
		m_ChainNum = McPrefs.GetInt("PlayerChainNum", 0);
		
		// 助っ人情報を読み込む
		m_CoopInfo = new QuestCoopInfo();
		// Every helper field falls back to 0 when no helper was saved, so card_id 0 simply finds
		// no card in the lookup below.
		m_CoopInfo.coop_id				= McPrefs.GetInt("QuestCoopId", 0);
		m_CoopInfo.card_id				= McPrefs.GetInt("QuestCoopCardId", 0);
		m_CoopInfo.card_level			= McPrefs.GetInt("QuestCoopCardLevel", 0);
		m_CoopInfo.coop_level			= McPrefs.GetInt("QuestCoopLevel", 0);
		string coop_name				= McPrefs.GetString("QuestCoopName", string.Empty);
		// The name is saved as Base64 of its UTF-8 bytes so any characters survive storage as a
		// plain string; this reverses that encoding.
		m_CoopInfo.coop_name			= System.Text.Encoding.UTF8.GetString( Convert.FromBase64String( coop_name ) );
		m_CoopInfo.friend_point			= McPrefs.GetInt("QuestCoopFriendPoint", 0);
		m_CoopInfo.rest_time			= McPrefs.GetInt("QuestCoopRestTime", 0);
		m_CoopInfo.skill_level			= McPrefs.GetInt("QuestCoopSkillLevel", 0);
		int coop_friend					= McPrefs.GetInt("QuestCoopFriend", 0);
		// 助っ人がフレンドであるなら
		if(coop_friend == 1)
		{
			m_IsCoopFriend = true;
		}
		
		// 設定してあるカードIDからカードの情報を作成する
		PlayerData playerData = DataManager.Instance().playerData;
		// Linear search of all card definitions for the saved helper card ID; the first match
		// wins.
		DatabaseCard questDatabase = null;
		for( int i = 0; i < playerData.databaseCardAll.Length; ++i )
		{
			if( m_CoopInfo.card_id == playerData.databaseCardAll[i].cardId)
			{
				questDatabase = playerData.databaseCardAll[i];
				break;
			}
		}
		if( null != questDatabase )
		{
			// 助っ人用のカードを作る
			CardData coopCardData = new CardData();
			// The helper card is rebuilt from its definition plus the saved level, skill level and
			// skill charge, and CalcParam derives its stats from those before it is placed in the
			// deck.
			coopCardData.databaseCard = questDatabase;
			coopCardData.level = m_CoopInfo.card_level;
			coopCardData.skillLevel = m_CoopInfo.skill_level;
			coopCardData.skillCharge = McPrefs.GetInt("QuestCoopSkillCharge", 0);	// スキルチャージ
			coopCardData.CalcParam();
			
			// カードストックに助っ人カードを上書き
			int coop_active = -1;
			// This loop has no break, so if several active slots have the COOP type, the last one
			// receives the helper card; with no such slot the card is built but not placed.
			for( int i = 0; i < playerData.activeCardType.Length; ++i )
			{
				if( playerData.activeCardType[i] == DeckData.ECardType.eTYPE_COOP)
				{
					coop_active = i;
				}
			}
			if( coop_active >= 0 )
			{
				playerData.cardDataActive[coop_active] = coopCardData;
			}
		}
		
		// クエストデータの読み込み
        for (int i = 0; i < m_QuestData.databaseStage.checkPointNum + 1; ++i)
        {
            // One pattern-ID slot per checkpoint plus one; zero entries are Save's padding and are
            // skipped, so the list can come back shorter than the slot count.
            int monsterPatternId =
               McPrefs.GetInt("QuestMonsterPatternId" + (i + 1), 0);
            if (monsterPatternId > 0)
            {
                m_MonsterPatternIds.Add(monsterPatternId);
            }
        }

        // Up to FIND_CARD_NUM IDs are restored; zeros written by Save as padding are skipped.
        for (int i = 0; i < FIND_CARD_NUM; ++i)
        {
            int finedCardId =
               McPrefs.GetInt("QuestFindCardId" + (i + 1), 0);
            if (finedCardId > 0)
            {
                m_FindCardIds.Add(finedCardId);
            }
        }
		
		// ネットワーク通信（結果画面）が終わってるか
		int is_result_finish = McPrefs.GetInt("ResultNetworkFinish", 0);
		// Restores whether the result-screen network step had finished.
		if(is_result_finish == 1)
		{
			m_IsResultNetworkFinish = true;
		}
		
		// アイテムの個数をリロードする
        for( int i = 0; i < m_DropItemNum.Length; ++i )
		{
			// One counter per slot of the 48-entry drop-item array, keyed by its 0-based index.
			m_DropItemNum[i] = McPrefs.GetInt("PlayerQuestDropItemNum" + i.ToString(), 0);
		}
		

		// ストップスロットの抽選結果を読み込む
		m_SlotHitType = McPrefs.GetInt("PlayerQuestSlotHitType",-1);

        // Slot result and picture numbers default to -1 when never saved, matching the
        // constructor's slot result.
        for( int i = 0; i < m_SlotPictNumber.Length; ++i )
        {
            m_SlotPictNumber[i] = McPrefs.GetInt("PlayerQuestSlotPictNo" + i.ToString(), -1);
        }

		// カード保持IDリストを読み込む
		int i_num = 0;
		// Keys are zero-padded to three digits ("PlayerSpecialCardList000", "001", ...) and
		// reading stops at the first value of 0 or less, which Save writes as a terminator after
		// the last ID.
		int cardID = 0;
        ResetSpecialCardIDList();
        // The body always runs once, so an empty saved list still reads key 000, sees 0 and stops
        // with the list cleared.
        do
        {
            cardID = McPrefs.GetInt("PlayerSpecialCardList" + i_num.ToString("D3"), 0);
            if (cardID > 0)
            {
                // クエストデータは開いて残ってるので、１つずつ取り除いてリストに入れる
                int hasID = 0;
                hasID = cardID;
												
				AddSpecialCardID(hasID);
            }

            ++i_num;
        } while (cardID > 0);
		
		//スペシャルモード時の攻撃倍率、コイン倍率を読み込み
		m_AttackSpecialRate = McPrefs.GetFloat("PlayerAttackSpecialRate", 1.0f);
		// Missing rates default to 1.0, the neutral multiplier.
		m_CoinSpecialRate = McPrefs.GetFloat("PlayerCoinSpecialRate", 1.0f);
		
		// ミッションパラメータ
		m_CurrentMissionId 		= McPrefs.GetInt(	 "PlayerQuestMissionId",		-1);
		// Mission state and result default to -1 cast to their enums when no mission was saved;
		// LoadQuestData later replaces an unknown mission ID.
		m_MissionState 			= (QuestMissionData.EMissionState)	McPrefs.GetInt(	 "PlayerQuestMissionState",	-1);
		m_MissionResult 		= (QuestMissionData.EMissionResult)	McPrefs.GetInt(	 "PlayerQuestMissionResult",-1);
		// This key is spelled the same way in Save, so the flag round-trips.
		int missionChange 		= McPrefs.GetInt("PlyaerQuestMissionChange",0);
		if(missionChange == 1)
		{
			m_IsMissionChange = true;
		}
		m_MissionTime 			= McPrefs.GetFloat("PlayerQuestMissionTime"	, 0);
		m_MissionDropCoin 		= McPrefs.GetInt(	"PlayerQuestMissionDropCoin",	0);
		
		// チャージ攻撃消費値、獲得数
		for( int i = 0; i < m_AttackChargeValue.Length; ++i )
		{
			m_AttackChargeValue[i] 		= McPrefs.GetInt("PlayerQuestChargeAttack"		+ i.ToString(), 0);
		}
		for( int i = 0; i < m_AttackChargeNum.Length; ++i )
		{
			m_AttackChargeNum[i]		= McPrefs.GetInt("PlayerQuestAttackChargeNum"	+ i.ToString(), 0);
		}
		
		// ネットワーク結果情報
		int next_start			=		McPrefs.GetInt("ResultNextStageStart", 0);
		// The next-stage-start, start-event and quest-start flags use the same 0/1 encoding as the
		// other flags; LoadQuestData runs last because it needs the databaseStage chosen above.
		m_IsNextQuestStart = (next_start == 1) ? true : false;
		
		// スタート演出を表示したかどうか
		int event_play			=		McPrefs.GetInt("PlayerQuestEventPlay", 0);
		m_IsStartEventPlay = (event_play == 1) ? true : false;
		
		// クエストがスタートしているかどうか
		int is_start			=		McPrefs.GetInt("PlayerQuestStart", 0);
		m_IsStart = (is_start == 1) ? true : false;
		
		// 特殊抽選仕方
		m_SjpHitType			=		McPrefs.GetInt("PlayerQuestSjpHitType", 1);

        // クエストステージ情報を読み込む
    	LoadQuestData();
    }

    // クエスト情報を保存
    public void Save()
    {
        // Without quest data there is no area or stage to record, so nothing at all is written.
        if (m_QuestData == null)
        {
            return;
        }

        McPrefs.SetInt("QuestClearState", (int)m_State);

        // The current area and stage IDs are written so the next Load can look the same records up
        // again.
        int areaId = m_QuestData.databaseArea.areaId;
        int stageId = m_QuestData.databaseStage.stageId;

        McPrefs.SetInt("CurrentArea", areaId);
        McPrefs.SetInt("CurrentStage", stageId);

        // Reads through the decoding property, so the plain coin count is what gets stored.
        McPrefs.SetInt("PlayerDropCoinNum", m_DropCoin);
        for (int i = 0; i < m_GetTreasureNum.Length; ++i)
        {
            McPrefs.SetInt(
                "PlayerTreasureNum" + (i + 1).ToString(), m_GetTreasureNum[i]);
        }

		McPrefs.SetInt("PlayerQuestExp", m_Exp);
		
		McPrefs.SetInt("PlayerQuestStar", m_Star);

		McPrefs.SetInt("PlayerQuestComboMax", m_ComboMax);
		McPrefs.SetInt("PlayerQuestDamageMax", m_DamageMax);
		
		for (int i = 0; i < ENEMY_MAX; i++) {
			McPrefs.SetInt("PlayerQuestDamageCombo" + i.ToString(), m_DamageComboTotal[i]);
		}
		
		// Each flag is turned into 0 or 1 because McPrefs stores ints; Load treats only 1 as true.
		int battle = 0;
		if (m_IsBattle) {
			battle |= 1;
		}
		McPrefs.SetInt("PlayerQuestBattle", battle);
		int wl_battle = 0;
		if (m_IsBattleWinLooseEvent) {
			wl_battle |= 1;
		}
		McPrefs.SetInt("PlayerQuestBattleWinLEvent", wl_battle);
		int tips = 0;
		if (m_IsTips) {
			tips |= 1;
		}
		McPrefs.SetInt("PlayerQuestTips",tips);
		McPrefs.SetInt("PlayerAttackNo", m_AttackNo);
		McPrefs.SetFloat("PlayerComboTime", m_ComboTime);
		McPrefs.SetInt("PlayerComboNum", m_ComboNum);
		McPrefs.SetInt("PlayerComboDecideNum", m_ComboDecideNum);
		McPrefs.SetInt("PlayerChainNum", m_ChainNum);
		
		// ボーナスコイン（敵がやられた後に出てくるアイテム）
		int list_num = m_EnemyBonusCoin.Count; 
		// The coin list length is the count Load uses to rebuild both lists; object entries are
		// written only while the index is below the object list length.
		McPrefs.SetInt("QuestEnemyBonus", list_num);
		for (int i = 0; i < list_num; ++i)
        {
			McPrefs.SetInt("QuestEnemyBonusCoinNum" + (i + 1), m_EnemyBonusCoin[i].num);
			McPrefs.SetFloat("QuestEnemyBonusCoinPosx" + (i + 1), m_EnemyBonusCoin[i].pos.x);
			McPrefs.SetFloat("QuestEnemyBonusCoinPosy" + (i + 1), m_EnemyBonusCoin[i].pos.y);
			McPrefs.SetFloat("QuestEnemyBonusCoinPosz" + (i + 1), m_EnemyBonusCoin[i].pos.z);
			
			// Object entries share the coin entry's 1-based suffix; when there are fewer objects
			// than coins, the missing suffixes are not written here.
			if (i < m_EnemyBonusObject.Count)
			{
				McPrefs.SetFloat("QuestEnemyBonusObjectId" + (i + 1), m_EnemyBonusObject[i].id);
				McPrefs.SetFloat("QuestEnemyBonusObjectPosx" + (i + 1), m_EnemyBonusObject[i].pos.x);
				McPrefs.SetFloat("QuestEnemyBonusObjectPosy" + (i + 1), m_EnemyBonusObject[i].pos.y);
				McPrefs.SetFloat("QuestEnemyBonusObjectPosz" + (i + 1), m_EnemyBonusObject[i].pos.z);
				McPrefs.SetFloat("QuestEnemyBonusObjectOdds" + (i + 1), m_EnemyBonusObject[i].odds);
			}
		}
		
		// Helper data is written only when a helper is set; otherwise the previous helper keys
		// stay as they were.
		if (m_CoopInfo != null) {
			McPrefs.SetInt("QuestCoopId", m_CoopInfo.coop_id);
			McPrefs.SetInt("QuestCoopCardId", m_CoopInfo.card_id);
			McPrefs.SetInt("QuestCoopCardLevel", m_CoopInfo.card_level);
			McPrefs.SetInt("QuestCoopLevel", m_CoopInfo.coop_level);
			// Base64 of the UTF-8 bytes, which Load decodes back into the name.
			string coop_name = Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes( m_CoopInfo.coop_name ) );
			McPrefs.SetString("QuestCoopName", coop_name);
			McPrefs.SetInt("QuestCoopFriendPoint", m_CoopInfo.friend_point);
			McPrefs.SetInt("QuestCoopRestTime", m_CoopInfo.rest_time);
			McPrefs.SetInt("QuestCoopSkillLevel", m_CoopInfo.skill_level);
			
        	// 保持スキルチャージ
			int coop_active = -1;
			// Scans the first six active slots for the COOP type and stops at the first match to
			// read the helper card's current skill charge.
			for( int i = 0; i < 6; ++i )
			{
				if( DataManager.Instance().playerData.activeCardType[i] == DeckData.ECardType.eTYPE_COOP)
				{
					coop_active = i;
					break;
				}
			}
			// Assumes a COOP slot was found; coop_active stays -1 when none is.
			int skill_charge = DataManager.Instance().playerData.cardDataActive[coop_active].skillCharge;
			McPrefs.SetInt("QuestCoopSkillCharge", skill_charge);
			
			// 助っ人がフレンドであるなら
			int coop_friend = 0;
			if(m_IsCoopFriend)
			{
				coop_friend = 1;
			}
			McPrefs.SetInt("QuestCoopFriend", coop_friend);
		}
		
        // Writes one pattern-ID slot per checkpoint plus one, padding unused slots with 0 so stale
        // IDs from an earlier save are overwritten.
        for (int i = 0; i < m_QuestData.databaseStage.checkPointNum + 1; ++i)
        {
            if (i < m_MonsterPatternIds.Count)
            {
                McPrefs.SetInt(
                    "QuestMonsterPatternId" + (i + 1), m_MonsterPatternIds[i]);
            }
            else
            {
                McPrefs.SetInt("QuestMonsterPatternId" + (i + 1), 0);
            }
        }

        // Always writes all FIND_CARD_NUM slots, using 0 for empty ones, which Load skips.
        for (int i = 0; i < FIND_CARD_NUM; ++i)
        {
            if (i < m_FindCardIds.Count)
            {
                McPrefs.SetInt(
                    "QuestFindCardId" + (i + 1), m_FindCardIds[i]);
            }
            else
            {
                McPrefs.SetInt("QuestFindCardId" + (i + 1), 0);
            }
        }
		
		// ネットワーク通信（結果画面）が終わってるか
		if(m_IsResultNetworkFinish)
		{
			McPrefs.SetInt("ResultNetworkFinish", 1);
		}
		else
		{
			McPrefs.SetInt("ResultNetworkFinish", 0);
		}
		
		// アイテムの個数を保存する
		 for( int i = 0; i < m_DropItemNum.Length; ++i )
		{
			McPrefs.SetInt("PlayerQuestDropItemNum" + i.ToString(), m_DropItemNum[i]);
		}
		
		// ストップスロットの抽選結果を保存する
		McPrefs.SetInt("PlayerQuestSlotHitType",m_SlotHitType);

        for (int i = 0; i < m_SlotPictNumber.Length; ++i )
        {
            McPrefs.SetInt("PlayerQuestSlotPictNo" + i.ToString(), m_SlotPictNumber[i]);
        }

		// カード保持IDリストを保存
        for (int i = 0; i < m_SpecialCardIDList.Count+1; i++)
        {
            // リスト分入れる
            if (i < m_SpecialCardIDList.Count)
            {
                // One key per card ID, zero-padded to three digits; a list of [10, 20] writes
                // 000=10 and 001=20.
                McPrefs.SetInt("PlayerSpecialCardList" + i.ToString("D3"), m_SpecialCardIDList[i]);
            }
            else
            {
                // The extra iteration writes 0 right after the last ID (002 for a two-item list),
                // which ends Load's read loop.
                McPrefs.SetInt("PlayerSpecialCardList" + i.ToString("D3"), 0);                
            }
        }
		
		//スペシャルモード時の攻撃倍率、コイン倍率を保存
		McPrefs.SetFloat("PlayerAttackSpecialRate", m_AttackSpecialRate);
		McPrefs.SetFloat("PlayerCoinSpecialRate", m_CoinSpecialRate);
		
		// ミッションパラメータを保存する
		McPrefs.SetInt(		"PlayerQuestMissionId",			m_CurrentMissionId);
		McPrefs.SetInt(		"PlayerQuestMissionState",		(int)m_MissionState);
		McPrefs.SetInt(		"PlayerQuestMissionResult",		(int)m_MissionResult);
		if(m_IsMissionChange)
		{
			// Same key spelling that Load reads.
			McPrefs.SetInt(	"PlyaerQuestMissionChange",		1);
		}
		else
		{
			McPrefs.SetInt(	"PlyaerQuestMissionChange",		0);
		}
		McPrefs.SetFloat(	"PlayerQuestMissionTime",		m_MissionTime);
		McPrefs.SetInt(		"PlayerQuestMissionDropCoin",	m_MissionDropCoin);
			
		// チャージ攻撃消費値、獲得数
		for( int i = 0; i < m_AttackChargeValue.Length; ++i )
		{
			McPrefs.SetInt("PlayerQuestChargeAttack"		+ i.ToString(), m_AttackChargeValue[i]);
		}
		for( int i = 0; i < m_AttackChargeNum.Length; ++i )
		{
			McPrefs.SetInt("PlayerQuestAttackChargeNum"		+ i.ToString(), m_AttackChargeNum[i]);
		}
		
		// ネットワーク結果情報
		int next_start = (m_IsNextQuestStart == false) ? 0 : 1;
		McPrefs.SetInt("ResultNextStageStart", next_start);
		
		// スタート演出を表示したかどうか
		int event_play = (m_IsStartEventPlay == false) ? 0 : 1;
		McPrefs.SetInt("PlayerQuestEventPlay", event_play);
		
		// クエストがスタートしているかどうか
		int is_start = (m_IsStart == false) ? 0 : 1;
		// The quest-start flag is written as 0 or 1; SaveQuestData runs last to write progress,
		// drops and missions.
		McPrefs.SetInt("PlayerQuestStart", is_start);
		
		//特殊抽選仕方
		McPrefs.SetInt("PlayerQuestSjpHitType", m_SjpHitType);

        // クエストデータを保存
        SaveQuestData();
    }

    // クエスト情報を読み込む（クリアしたことがないかの判定も含む）
    public void LoadQuestData()
    {
        // Returns without touching progress or missions when no quest data is set.
        if (m_QuestData == null)
        {
            return;
        }
        int stageId = m_QuestData.databaseStage.stageId;
		
		// 保存していたクエストデータを使っているか
		//  ※ ベビモン対応でステージIDプレフィックスなし+当たったキャラが出ない不具合修正でステージIDプレフィックスあり
		string progress_key = "PlayerProgress";
		string progress_key_with_stage = "PlayerProgress" + stageId.ToString("D3");
		// The unprefixed key is read first; -1 means it was never written, so the per-stage key
		// from the older save layout is tried instead. With stageId 5 that key is
		// "PlayerProgress005".
		m_Progress = McPrefs.GetInt(progress_key, -1);
		if(m_Progress < 0)
		{
			m_Progress = McPrefs.GetInt(progress_key_with_stage, 0);
			// Data restored from the older layout uses three checkpoints, so the drop array is
			// resized to 4 and m_IsUsePrevQuestData makes SaveQuestData keep writing the older
			// keys.
			m_QuestData.databaseStage.checkPointNum = 3;
			m_DropItemId = new int[m_QuestData.databaseStage.checkPointNum + 1];
			m_IsUsePrevQuestData = true;
		}
		
        m_ProgressGaugeRate = McPrefs.GetFloat("PlayerProgressRate", 0);
        for (int i = 0; i < m_QuestData.databaseStage.checkPointNum + 1; ++i)
        {
			// Drop keys follow the same two layouts: "PlayerQuestDrop02" for index 2, or with
			// stageId 5 the older "PlayerQuestDrop00000052", which is tried only when the first is
			// missing.
			int drop_id = McPrefs.GetInt("PlayerQuestDrop" + (i).ToString("D2"), -1);
			if(drop_id < 0)
			{
				drop_id = McPrefs.GetInt("PlayerQuestDrop" + (stageId).ToString("D7") + (i).ToString(), 0);
			}
			m_DropItemId[i] = drop_id;
        }
		
		// missionDataを復元する
		m_QuestData.missionData.Clear();
		int mission_num = 0;
		while(true)
		{
			int mission_id = McPrefs.GetInt("QuestMissionId" + (mission_num).ToString("D4"), -1);
			if(mission_id >= 0)
			{
				QuestMissionData missiondata = new QuestMissionData();
				// The ID is read again under the same key as the loop test, so it equals
				// mission_id.
				missiondata.databaseMission.id				= McPrefs.GetInt("QuestMissionId" + 				(mission_num).ToString("D4"), -1);
				missiondata.databaseMission.textId			= McPrefs.GetInt("QuestMissionTextId" + 			(mission_num).ToString("D4"), -1);
				missiondata.databaseMission.missionType		= (DatabaseQuestMission.EMissionType)McPrefs.GetInt("QuestMissionMissionType" + 		(mission_num).ToString("D4"), -1);
				missiondata.databaseMission.param1			= McPrefs.GetInt("QuestMissionParam1" + 			(mission_num).ToString("D4"), -1);
				missiondata.databaseMission.param2			= McPrefs.GetInt("QuestMissionParam2" + 			(mission_num).ToString("D4"), -1);
				missiondata.databaseMission.param3			= McPrefs.GetInt("QuestMissionParam3" + 			(mission_num).ToString("D4"), -1);
				missiondata.databaseMission.missionLevel	= McPrefs.GetInt("QuestMissionLevel" + 				(mission_num).ToString("D4"), -1);
				missiondata.databaseMission.bonusId			= McPrefs.GetInt("QuestMissionBonusId" + 			(mission_num).ToString("D4"), -1);
				int bonus_num = 0;
				while(true)
				{
					// Bonus keys join the mission index and the bonus index, both four digits, so
					// bonus 2 of mission 1 is "QuestMissionBonusItemId00010002"; reading stops at
					// the first missing bonus.
					int bonus_id = McPrefs.GetInt("QuestMissionBonusItemId" + 	(mission_num).ToString("D4")		+ (bonus_num).ToString("D4"), -1);
					if(bonus_id >= 0)
					{
						DatabaseQuestMissionBonus bonusDB = new DatabaseQuestMissionBonus();
						bonusDB.id					= McPrefs.GetInt("QuestMissionBonusItemId" + 	(mission_num).ToString("D4") 	+ (bonus_num).ToString("D4"), -1);
						// The bonus group ID is not saved per item; each item takes the bonusId of
						// its mission.
						bonusDB.bonusId				= missiondata.databaseMission.bonusId;
						bonusDB.itemType			= (DropObjectData.EDropType)McPrefs.GetInt("QuestMissionBonusItemType" + 	(mission_num).ToString("D4") 	+ (bonus_num).ToString("D4"), -1);
						bonusDB.itemNum				= McPrefs.GetInt("QuestMissionBonusItemNum" + 	(mission_num).ToString("D4")	+ (bonus_num).ToString("D4"), -1);
						missiondata.databaseBonus.Add(bonusDB);
					}
					else
					{
						break;
					}
					bonus_num++;
				}
				m_QuestData.missionData.Add(missiondata);
			}
			else
			{
				break;
			}
			mission_num++;
		}
		// ミッションがなければ作る
		if(m_QuestData.missionData.Count <= 0)
		{
			// With no saved missions, a fresh set is generated so the lookup below always has at
			// least one mission to pick from.
			m_QuestData.CreateMissionData();
		}
		
		// 現在のミッションが任務外だった場合、任務内に入れる
		bool findId = false;
		for(int i = 0; i < m_QuestData.missionData.Count; ++i )
		{
			if(m_CurrentMissionId == m_QuestData.missionData[i].databaseMission.id)
			{
				findId = true;
				break;
			}
		}
		// A saved mission ID that is not in the list, including the -1 default, is replaced by a
		// random one; Random.Range with int bounds excludes the upper bound, so the index is
		// always valid.
		if(findId == false)
		{
			int mission_index = UnityEngine.Random.Range(0, m_QuestData.missionData.Count);
			m_CurrentMissionId = m_QuestData.missionData[mission_index].databaseMission.id;
		}
		
    }

    // クエスト情報を保存する
    public void SaveQuestData()
    {
        // Stops when no quest data is set; Save also calls this and has already checked for null.
        if (m_QuestData == null)
        {
            return;
        }
        int stageId = m_QuestData.databaseStage.stageId;
		
		// 保存していたクエストデータを使っているか
		//  ※ ベビモン対応でステージIDプレフィックスなし+当たったキャラが出ない不具合修正でステージIDプレフィックスあり
		string progress_key = string.Empty;
		// Keeps writing the older per-stage progress key while data from that layout is in use, so
		// Load's fallback still finds it; DeletePrevQuestData clears the flag.
		if(m_IsUsePrevQuestData)
		{
			progress_key = "PlayerProgress" + stageId.ToString("D3");
		}
		else
		{
			progress_key = "PlayerProgress";
		}
		
		McPrefs.SetInt(progress_key, m_Progress);
        McPrefs.SetFloat("PlayerProgressRate", m_ProgressGaugeRate);
		
		// Progress reaching the stage's coin value counts as clear; with a boss pattern, the clear
		// flag is written only when the boss manager exists and its total HP is 0 or less.
		if (m_Progress >= m_QuestData.databaseStage.coin)
		{
			// クエストをクリアしたのでクリアフラグをセットする
            if (m_QuestData.databaseStage.bossPatternID > 0)
            {
                BossDataManager bossDataManager =
                    DataManager.Instance().bossDataManager;
                if (bossDataManager != null)
                {
                    // 最終HPも消えたらクリアフラグをセットする
                    if (bossDataManager.GetTotalHP() <= 0)
                    {
                        McPrefs.SetInt(
                            "PlayerQuestClear" + stageId.ToString("D7"), 1);
                    }
                }
            }
            else
            {
                McPrefs.SetInt("PlayerQuestClear" + stageId.ToString("D7"), 1);
            }
		}
		
        // Writes drop IDs under the same layout Load read them from, one per checkpoint plus one.
        for (int i = 0; i < m_QuestData.databaseStage.checkPointNum + 1; ++i)
        {
			if(m_IsUsePrevQuestData)
			{
				McPrefs.SetInt("PlayerQuestDrop" + stageId.ToString("D7") + i.ToString(), m_DropItemId[i]);
			}
			else
			{
				McPrefs.SetInt("PlayerQuestDrop" + i.ToString("D2"), m_DropItemId[i]);
			}
        }
		
		// ミッションデータの保存
		for(int mission_num = 0; mission_num < m_QuestData.missionData.Count; ++mission_num )
		{
			// Every mission is written at its list index, overwriting the keys from the previous
			// save.
			QuestMissionData question = m_QuestData.missionData[mission_num];
			McPrefs.SetInt(	"QuestMissionId" + 					(mission_num).ToString("D4"), question.databaseMission.id);
			McPrefs.SetInt(	"QuestMissionTextId" + 				(mission_num).ToString("D4"), question.databaseMission.textId);
			McPrefs.SetInt(	"QuestMissionMissionType" + 		(mission_num).ToString("D4"), (int)question.databaseMission.missionType);
			McPrefs.SetInt(	"QuestMissionParam1" + 				(mission_num).ToString("D4"), question.databaseMission.param1);
			McPrefs.SetInt(	"QuestMissionParam2" + 				(mission_num).ToString("D4"), question.databaseMission.param2);
			McPrefs.SetInt(	"QuestMissionParam3" + 				(mission_num).ToString("D4"), question.databaseMission.param3);
			McPrefs.SetInt(	"QuestMissionLevel" + 				(mission_num).ToString("D4"), question.databaseMission.missionLevel);
			McPrefs.SetInt(	"QuestMissionBonusId" + 			(mission_num).ToString("D4"), question.databaseMission.bonusId);
			int bonus_num = 0;
			for( ; bonus_num < question.databaseBonus.Count; ++bonus_num )
			{
				DatabaseQuestMissionBonus databaseBonus = question.databaseBonus[bonus_num];
				McPrefs.SetInt(	"QuestMissionBonusItemId" + 	(mission_num).ToString("D4")	+ (bonus_num).ToString("D4"), databaseBonus.id);
				McPrefs.SetInt(	"QuestMissionBonusItemType" + 	(mission_num).ToString("D4") 	+ (bonus_num).ToString("D4"), (int)databaseBonus.itemType);
				McPrefs.SetInt(	"QuestMissionBonusItemNum" + 	(mission_num).ToString("D4") 	+ (bonus_num).ToString("D4"), databaseBonus.itemNum);
			}
			// Deletes bonus keys left from an earlier save that had more bonuses for this mission,
			// starting at the first unused index, so the next load stops at the right bonus count.
			while(true)
			{
				if(McPrefs.GetInt("QuestMissionBonusItemId" + 	(mission_num).ToString("D4")	+ (bonus_num).ToString("D4"), -1) >=0)
				{
					McPrefs.DeleteKey("QuestMissionBonusItemId" + 	(mission_num).ToString("D4")	+ (bonus_num).ToString("D4"));
					McPrefs.DeleteKey("QuestMissionBonusItemType" + (mission_num).ToString("D4") 	+ (bonus_num).ToString("D4"));
					McPrefs.DeleteKey("QuestMissionBonusItemNum" + 	(mission_num).ToString("D4") 	+ (bonus_num).ToString("D4"));
					bonus_num++;
				}
				else
				{
					break;
				}
			}
		}
		// Deletes every mission beyond the current count, with its bonus keys; with three missions
		// saved before and two now, index 0002 is removed so the next load reads two.
		int maxMissionNum = m_QuestData.missionData.Count;
		while(true)
		{
			if(McPrefs.GetInt("QuestMissionId" + (maxMissionNum).ToString("D4"), -1) >= 0)
			{
				McPrefs.DeleteKey("QuestMissionId" + 			(maxMissionNum).ToString("D4"));
				McPrefs.DeleteKey("QuestMissionTextId" + 		(maxMissionNum).ToString("D4"));
				McPrefs.DeleteKey("QuestMissionMissionType" + (maxMissionNum).ToString("D4"));
				McPrefs.DeleteKey("QuestMissionParam1" + 		(maxMissionNum).ToString("D4"));
				McPrefs.DeleteKey("QuestMissionParam2" + 		(maxMissionNum).ToString("D4"));
				McPrefs.DeleteKey("QuestMissionParam3" + 		(maxMissionNum).ToString("D4"));
				McPrefs.DeleteKey("QuestMissionLevel" + 			(maxMissionNum).ToString("D4"));
				McPrefs.DeleteKey("QuestMissionBonusId" + 		(maxMissionNum).ToString("D4"));
				int bonus_num = 0;
				while(true)
				{
					if(McPrefs.GetInt("QuestMissionBonusItemId" + 	(maxMissionNum).ToString("D4")	+ (bonus_num).ToString("D4"), -1) >=0)
					{
						McPrefs.DeleteKey("QuestMissionBonusItemId" + 	(maxMissionNum).ToString("D4")	+ (bonus_num).ToString("D4"));
						McPrefs.DeleteKey("QuestMissionBonusItemType" + (maxMissionNum).ToString("D4") 	+ (bonus_num).ToString("D4"));
						McPrefs.DeleteKey("QuestMissionBonusItemNum" + 	(maxMissionNum).ToString("D4") 	+ (bonus_num).ToString("D4"));
						bonus_num++;
					}
					else
					{
						break;
					}
				}
			}
			else
			{
				break;
			}
			maxMissionNum++;
		}
	}
	
	// 保存していたクエストデータをクリアする
	// ベビモン追加の際、セーブデータ保存方法を変更したのにともない、
	// 旧セーブデータを削除する
	public void DeletePrevQuestData()
	{
		// Nothing to delete without quest data, because the older keys are built from the stage
		// ID.
		if (m_QuestData == null)
		{
			return;
		}
		
		int stageId = m_QuestData.databaseStage.stageId;
		
		// 旧セーブデータの削除
		string progress_key = "PlayerProgress" + stageId.ToString("D3");
		// Checks for the key first; -1 means it was never written.
		if(McPrefs.GetInt(progress_key, -1) >= 0)
		{
			McPrefs.DeleteKey(progress_key);
		}
		
        // Loops over the current checkPointNum + 1, which LoadQuestData set to 4 entries when
        // older data was loaded.
        for (int i = 0; i < m_QuestData.databaseStage.checkPointNum + 1; ++i)
        {
			if(McPrefs.GetInt("PlayerQuestDrop" + (stageId).ToString("D7") + (i).ToString(), -1) >= 0)
			{
				McPrefs.DeleteKey("PlayerQuestDrop" + (stageId).ToString("D7") + (i).ToString());
			}
		}
		
		// From now on SaveQuestData writes the unprefixed keys.
		m_IsUsePrevQuestData = false;
	}
	
	// クエストに必要な情報を読み込む
    public AsyncOperation LoadQuestScene()
    {
		// Pusher objects are restored only once the tutorial is finished.
		if(DataManager.Instance().isFinishTutorial)	//チュートリアルが済んでいたら
		{
			DataManager.Instance().ResetPusherObject();	//プッシャー周りのオブジェクトを復元しておく
		}

		// Resets every per-quest counter so a new quest starts from zero; the helper data and the
		// enemy bonus lists are not cleared here.
		m_Exp = 0;
		m_Star = 0;
		m_ComboMax = 0;
		m_DamageMax = 0;
		for (int i = 0; i < ENEMY_MAX; i++) {
			m_DamageComboTotal[i] = 0;
		}
        // クエスト情報を読み込んでクリア状態に設定
        m_State = EQuestState.eSTATE_PLAY;
        // 獲得メダル数をリセット
        m_DropCoin = 0;
        m_DropCoinSide = 0;
        //コンボカウンター初期化
        m_ComboNum = 0;
        m_ComboDecideNum = 0;

		// スペシャルモード用パラメータを初期化
		DataManager.Instance().playerData.SetQuestParam();

        // 獲得宝箱数をリセット
        for (int i = 0; i < m_GetTreasureNum.Length; ++i)
        {
            m_GetTreasureNum[i] = 0;
        }
		
		// チャージアタック値を初期化
		for (int i = 0; i < m_AttackChargeValue.Length; ++i)
		{
			m_AttackChargeValue[i] = 0;
			m_AttackChargeNum[i] = 0;
		}

		// Start, boss-demo and win/lose event flags are cleared so these events play again in the
		// new quest.
		m_IsStart = false;	// クエストのスタートフラグを初期化する
		m_IsBattle = false;	// クエストのボス戦演出は見ていない
		m_IsBattleWinLooseEvent = false;	// クエストのWinLooseイベントを見ていない
		
		// モンスターの行動パターンIDリストをリセットする
		m_MonsterPatternIds.Clear();
		
		// 見つけたカードIDリストをリセットする
		m_FindCardIds.Clear();
		
		// ネットワーク通信（結果画面）が終わってるか
		m_IsResultNetworkFinish = false;
		
		// ログをクリアする
		// スロットログ
		if( SlotLogger.Instance() )
		{
			// Each logger is cleared only when its instance exists.
			SlotLogger.Instance().ClearLog();
		}
		
		// ポイントルーレットログ
		if( PgcLogger.Instance() )
		{
			PgcLogger.Instance().ClearLog();
		}
		
		// ジャックポットヘッド抽選ログ
		if( JpcLogger.Instance() )
		{
			JpcLogger.Instance().ClearLog();
		}
		
		// 特殊ジャックポットヘッド抽選ログ
		if( SjpLogger.Instance() )
		{
			SjpLogger.Instance().ClearLog();
		}

		
		// アイテムの個数を初期化する
		for( int i = 0; i < m_DropItemNum.Length; ++i )
		{
			m_DropItemNum[i] = 0;
		}
		
		// 演出スキップ・スタート演出フラグを初期化する
		m_IsNextQuestStart = false;
		m_IsStartEventPlay = false;
		
		// クエスト中断フラグを初期化する
		DataManager.Instance().isQuestQuit = false;
		
		// クエスト進捗を初期化する
		m_Progress = 0;
		// Progress and the gauge rate go back to zero before the drop-item IDs are cleared.
		m_ProgressGaugeRate = 0f;
        // ドロップアイテムリストを初期化する
        for( int i = 0; i < m_DropItemId.Length; ++i )
		{
			m_DropItemId[i] = 0;
		}
		
		// ミッション抽選
		DrawMission();
		
        // クエストシーンを読み込む
        return GameLoader.LoadAsync("coinsaga");
    }
	
	// クエストに必要な情報を継続する
	public AsyncOperation LoadQuestContinue()
	{
		// Continues a suspended quest: only the pusher objects are restored, and the values from
		// Load stay in place.
		if(DataManager.Instance().isFinishTutorial)	//チュートリアルが済んでいたら
		{
			DataManager.Instance().ResetPusherObject();	//プッシャー周りのオブジェクトを復元しておく
		}

        // クエストシーンを読み込む
        return GameLoader.LoadAsync("coinsaga");
    }

	// ボスクエ用クエストデータか
	public bool IsBossQuest()
	{
		// Any pattern ID of 1 or more marks a boss quest; 0 or negative does not.
		if( m_QuestData.databaseStage.bossPatternID >= 1)
		{
			return true;
		}
		return false;
	}
	
    // 獲得メダル数をリセット
    public void ResetDropCoin()
    {
        m_DropCoin = 0;
    }

    // 獲得メダル数を加算
    public void AddDropCoin(int coin = 1)
    {
        // Goes through the encoding property, so this is a decode, an add and a re-encode.
        m_DropCoin += coin;
    }

    // 両替機を含めた獲得メダル数をリセット
    public void ResetDropCoinSide()
    {
        // Kept as a plain int, separate from m_DropCoin, and not written by Save.
        m_DropCoinSide = 0;
    }

    // 両替機を含めた獲得メダル数を加算
    public void AddDropCoinSide(int coin = 1)
    {
        m_DropCoinSide += coin; 
    }

    //　進行度を加算
    public void AddProgress(int _add)
    {
        // No upper limit; SaveQuestData and GetProgressRate compare against the stage's coin
        // value.
        m_Progress += _add;
    }

	//　進行度をリセット
	public void ResetProgress()
	{
		m_Progress = 0;
	}

   	//　進行度を強制設定する
	public void SetProgressRate(int percent)
	{
		// Integer maths: a stage coin value of 500 and percent 40 gives 200; multiplying before
		// dividing keeps precision.
		int forced_progress = (m_QuestData.databaseStage.coin * percent) / 100;
		m_Progress = forced_progress;
	}
	
	//　進行度を取得する
	public float GetProgressRate()
	{
		// A stage coin value of 0 or less counts as complete, and the ratio is capped at 1;
		// progress 150 of 500 gives 0.3.
		int max = m_QuestData.databaseStage.coin;
        if (max <= 0 || m_Progress >= max)
        {
            return 1f;
        }
        float progressRate = (float)m_Progress / (float)max;
        return progressRate;
	}
	
    // 獲得経験値を加算
    public void AddExp(int _exp)
    {
        m_Exp += _exp; //最大はあとで加工する
    }

   	// 獲得経験値をリセット　フリーモード時に使用
	public void ResetExp()
	{
		m_Exp = 0;
	}
    // 獲得した経験値を計算
    public int GetExp()
    {
        // Half the dropped coins count as experience, capped at twice the stage coin value, and
        // the total is capped at five times the stage experience. With m_Exp 100, 300 coins, stage
        // coin 100 and stage exp 40: min(150, 200) = 150, total 250, capped to 200.
        int plusExp = m_Exp + Mathf.Min(m_DropCoin / 2, m_QuestData.databaseStage.coin * 2);
        return Mathf.Min(plusExp, m_QuestData.databaseStage.exp * 5);
    }
	
    // 獲得した経験値を計算（経験値アップスキル対応）
    public int GetExpEnableSkill()
    {
        // Checks the six passive-card slots; each card with an experience-bonus skill adds param1
        // percent of the base GetExp value, so bonuses add together without compounding: base 200
        // with two 10% cards gives 240.
        int plusExp = GetExp();

        PlayerData player = DataManager.Instance().playerData;
        for( int i = 0; i < 6; ++i )
		{
            CardData enableCard = player.GetEnablePassiveCard((PlayerData.EEnablePassiveCard)i);
            if (enableCard == null)
            {
                continue;
            }

			if (enableCard.IsEmpty())
            {
				continue;
			}

			DatabasePassiveSkill passive = enableCard.GetPassiveSkill();
            if (passive == null)
            {
                continue;
            }

            if( passive.skillType == PassiveSkillManager.EPassiveSkillType.eSKILL_EXP_BONUS )
            {
                plusExp = plusExp + (GetExp() * passive.param1) / 100; 
            }
        }
        return plusExp;
    }
	
	// 星の獲得数を加算
	public void AddStar(int _star)
	{
		// The star total is clamped to 9999999.
		m_Star += _star;
                
        if(m_Star > 9999999)
        {
            m_Star = 9999999;
        }
	}
	
	// 星の獲得数をリセット
	public void ResetStar()
	{
		m_Star = 0;
	}
	
    // 獲得した星を計算
    public int GetStarEnableSkill()
    {
        // Same six-slot scan as GetExpEnableSkill, using the star-bonus skill; each bonus is a
        // percentage of the raw m_Star, so 1000 stars with one 20% card gives 1200.
        int plusStar = m_Star;

        PlayerData player = DataManager.Instance().playerData;
        for( int i = 0; i < 6; ++i )
		{
            CardData enableCard = player.GetEnablePassiveCard((PlayerData.EEnablePassiveCard)i);
            if (enableCard == null)
            {
                continue;
            }

			if (enableCard.IsEmpty())
            {
				continue;
			}

			DatabasePassiveSkill passive = enableCard.GetPassiveSkill();
            if (passive == null)
            {
                continue;
            }

            if( passive.skillType == PassiveSkillManager.EPassiveSkillType.eSKILL_STAR_BONUS )
            {
                plusStar = plusStar + (m_Star * passive.param1) / 100; 
            }
        }
        return plusStar;
    }
	
    // 宝箱取得数をリセット
    public void ResetTreasureBox()
    {
        for (int i = 0; i < m_GetTreasureNum.Length; ++i)
        {
            m_GetTreasureNum[i] = 0;
        }
    }

    // 宝箱取得数を加算
    public void AddTreasureBox(CommonDefine.ETreasureBoxType type)
    {
        // The enum value is the array index, so the type must lie within the 12 counters.
        m_GetTreasureNum[(int)type]++;
    }
	
    // 獲得した緑宝箱の数を取得する
    public int GetTreasureGreenNum()
    {
        int gotNum = 0;
		// Green chests are the unit, star, coin and item boxes.
		gotNum = m_GetTreasureNum[(int)CommonDefine.ETreasureBoxType.eBOX_TYPE_GREEN]
					+ m_GetTreasureNum[(int)CommonDefine.ETreasureBoxType.eBOX_TYPE_STAR_GREEN]
					+ m_GetTreasureNum[(int)CommonDefine.ETreasureBoxType.eBOX_TYPE_COIN_GREEN]
					+ m_GetTreasureNum[(int)CommonDefine.ETreasureBoxType.eBOX_TYPE_ITEM_GREEN];
        return gotNum;
   }

    // 獲得した赤宝箱の数を取得する
    public int GetTreasureRedNum()
    {
        int gotNum = 0;
		// Red counterpart of GetTreasureGreenNum: plain, star, coin and item red boxes.
		gotNum = m_GetTreasureNum[(int)CommonDefine.ETreasureBoxType.eBOX_TYPE_RED]
					+ m_GetTreasureNum[(int)CommonDefine.ETreasureBoxType.eBOX_TYPE_STAR_RED]
					+ m_GetTreasureNum[(int)CommonDefine.ETreasureBoxType.eBOX_TYPE_COIN_RED]
					+ m_GetTreasureNum[(int)CommonDefine.ETreasureBoxType.eBOX_TYPE_ITEM_RED];
        return gotNum;
   }
    // モンスターの行動パターンIDリストに追加
    public void AddMonsterPatternID(int patternId)
    {
        m_MonsterPatternIds.Add(patternId);
    }

    // モンスターの行動パターンIDリストの個数を取得
    public int GetMonsterPatternIDNum()
    {
        return m_MonsterPatternIds.Count;
    }

    // モンスターの行動パターンIDを取得
    public int GetMonsterPatternID(int index)
    {
        // No range check; the index must be below GetMonsterPatternIDNum.
        return m_MonsterPatternIds[index];
    }

    // モンスターの行動パターンIDを削除
    public void SubMonsterPatternID(int index)
    {
        // Out-of-range indexes are ignored rather than thrown, and removal shifts later IDs down
        // by one.
        if (0 <= index && index < m_MonsterPatternIds.Count)
        {
            m_MonsterPatternIds.RemoveAt(index);
        }
    }

    // 見つけたカードIDリストに追加
    public void AddFindCardId(int cardId)
    {
        m_FindCardIds.Add(cardId);
    }

    // 見つけたカードIDリストの個数を取得
    public int GetFindCardIdNum()
    {
        return m_FindCardIds.Count;
    }

    // 見つけたカードIDリストのカードIDを取得
    public int GetFindCardId(int index)
    {
        // No range check; the index must be below GetFindCardIdNum.
        return m_FindCardIds[index];
    }
	
	// ボーナスコインの数を減らす
	public void SubEnemyBonusCoinNum(int list_num)
	{
		// The struct is copied out, decremented and stored back; at zero the entry is removed, so
		// the indexes of later entries drop by one.
		BonusCoin enemyBonus = m_EnemyBonusCoin[list_num];
		enemyBonus.num--;
		m_EnemyBonusCoin[list_num] = enemyBonus;
		if(m_EnemyBonusCoin[list_num].num <= 0)
		{
			m_EnemyBonusCoin.RemoveAt(list_num);
		}
	}
	
	// ボーナスコインが残っているかどうか
	public int GetEnemyBonusNum(int list_num)
	{
		// Returns 0 only when the list is empty; otherwise list_num must be a valid index.
		if(m_EnemyBonusCoin.Count > 0)
		{
			return m_EnemyBonusCoin[list_num].num;
		}
		return 0;
	}
	
	// ボーナスコインのポジション
	public Vector3 GetEnemyBonusPos(int list_num)
	{
		// Returns the zero vector when the list is empty.
		Vector3 pos = new Vector3(0,0,0);
		if(m_EnemyBonusCoin.Count > 0)
		{
			return m_EnemyBonusCoin[list_num].pos;
		}
		return pos;
	}
	
	// ボーナスコイン数をセット
	public void SetEnemyBonusList(int coin_num, Vector3 coin_pos)
	{
		// Entries are appended in the order they arrive, which sets the index the other bonus-coin
		// methods use.
		if( m_EnemyBonusCoin.Count == 0 )
		{
			m_EnemyBonusCoin = new List<BonusCoin>();
		}
		
		BonusCoin enemyBonus;
		enemyBonus.num = coin_num;
		enemyBonus.pos = coin_pos;
		m_EnemyBonusCoin.Add(enemyBonus);
	}
	
	// ボーナスアイテム情報を取得する
	public int GetEnemyBonusObjectId(int list_num)
	{
		// Bonus-object getters return 0 or the zero vector when the list is empty; otherwise the
		// index must be valid.
		if(m_EnemyBonusObject.Count > 0)
		{
			return m_EnemyBonusObject[list_num].id;
		}
		return 0;
	}
	public Vector3 GetEnemyBonusObjectPos(int list_num)
	{
		Vector3 pos = new Vector3(0,0,0);
		if(m_EnemyBonusObject.Count > 0)
		{
			return m_EnemyBonusObject[list_num].pos;
		}
		return pos;
	}
	public int GetEnemyBonusObjectOdds(int list_num)
	{
		if(m_EnemyBonusObject.Count > 0)
		{
			return m_EnemyBonusObject[list_num].odds;
		}
		return 0;
	}
	/// <summary>
	/// Removes one bonus object; nothing happens on an empty list.
	/// </summary>
	public void RemoveList(int list_num)
	{
		if(m_EnemyBonusObject.Count > 0)
		{
			m_EnemyBonusObject.RemoveAt(list_num);
		}
	}
	
	// ボーナスアイテム情報をセットする
	public void SetEnemyBonusObjectList(int object_id, Vector3 object_pos, int object_odds)
	{
		if( m_EnemyBonusObject.Count == 0 )
		{
			m_EnemyBonusObject = new List<BonusObject>();
		}
		// Random.Range(0, 100) on ints gives 0 to 99, so odds 30 keeps the object about 30% of the
		// time, 100 always and 0 never.
		int next_odds = UnityEngine.Random.Range(0, 100);
		if(next_odds < object_odds)
		{
			BonusObject bonusObject;
			bonusObject.id = object_id;
			bonusObject.pos = object_pos;
			bonusObject.odds = object_odds;
			m_EnemyBonusObject.Add(bonusObject);
		}
	}
	
	// コンボ系のパラメータ初期化
	public void ResetComboParameter(int enemyNo = -1)
	{
		// enemyNo -1 clears the damage totals of all ENEMY_MAX enemies; a value of 0 or more
		// clears only that enemy's total and must be below ENEMY_MAX.
		m_ComboNum = 0;
		m_ChainNum = 0;
		m_ComboDecideNum = 0;
		if(enemyNo >= 0) {
			m_DamageComboTotal[enemyNo] = 0;
		} else {
			for (int i = 0; i < ENEMY_MAX; i++) {
				m_DamageComboTotal[i] = 0;
			}
		}
		m_ComboTime = 0f;
	}
    // 獲得宝箱合計数を取得する
    public int GetTotalGotTrasureBoxNum()
    {
        // Adds every counter, including types that neither the green nor the red sum counts.
        int totalNum = 0;
        for (int i = 0; i < m_GetTreasureNum.Length; ++i)
        {
            totalNum += m_GetTreasureNum[i];
        }
        return totalNum;
    }
	
	// 宝箱ドロップ設定
	public bool IsTreasureBoxDropEnable()
	{
       //  宝箱の数を数える
        bool is_drop = true;
        // Drops stop once 10 boxes in total have been collected.
        if( GetTotalGotTrasureBoxNum() >= 10)
        {
            is_drop = false;
		}
		return is_drop;
	}
	
	// チャージアタック消費値を設定する
	public void SetChargeAttackValue(int playerNo,int chargeAttack)
	{
		// playerNo indexes six-entry arrays, so it must be 0 to 5.
		m_AttackChargeValue[playerNo] = chargeAttack;
	}
	
	// チャージアタック消費値を取得する
	public int GetChargeAttackValue(int playerNo)
	{
		return m_AttackChargeValue[playerNo];
	}
	/// <summary>
	/// Sets that player's charge-attack cost back to 0.
	/// </summary>
	public void ClearChargeAttackValue(int playerNo)
	{
		m_AttackChargeValue[playerNo] = 0;
	}
	
	// チャージアタック取得値を取得する
	public int GetAttackChargeNum(int playerNo)
	{
		return m_AttackChargeNum[playerNo];
	}
	/// <summary>
	/// The count stops at 30; further calls leave it at 30.
	/// </summary>
	public void AddAttackChargeNum(int playerNo)
	{
		if(m_AttackChargeNum[playerNo] >= 30)	//30個以上ならリターン
		{
			return;
		}
		
		m_AttackChargeNum[playerNo]++;
	}
	public void ClearAttackChargeNum(int playerNo)
	{
		m_AttackChargeNum[playerNo] = 0;
	}
	
	// ミッションの抽選
	public void DrawMission()
	{
		// Picks a random mission, then resets state, result, change flag, timer and mission coin
		// count so it starts fresh; the mission list must not be empty.
		int mission_index = UnityEngine.Random.Range(0, m_QuestData.missionData.Count);
		m_CurrentMissionId = m_QuestData.missionData[mission_index].databaseMission.id;
		m_MissionState = QuestMissionData.EMissionState.eSTATE_CHANGE_MISSION_IN;
		m_MissionResult = QuestMissionData.EMissionResult.eMISSION_RESULT_NONE;
		m_IsMissionChange = false;
		m_MissionTime = 0;
		m_MissionDropCoin = 0;
	}
	
	// ミッションクリアかどうか
	public bool IsMissionClear()
	{
		// Only the CLEAR result counts; NONE or any other result returns false.
		bool is_clear = false;
		if(m_MissionResult == QuestMissionData.EMissionResult.eMISSION_RESULT_CLEAR)
		{
			is_clear = true;
		}
		
		return is_clear;
	}
	
	// 水木用ステージかどうか
	public bool IsMizukiQuest()
	{
		bool is_clear = false;
		// True only when the current stage ID equals MIZUKI_STAGE_ID.
		if(m_QuestData.databaseStage.stageId == MIZUKI_STAGE_ID)
		{
			is_clear = true;
		}
		
		return is_clear;
	}
	// スペシャルモード時に保持したいカードIDリスト要素数取得
    public int GetSpecialCardIDListCount()
    {
        return m_SpecialCardIDList.Count;
    }
	// スペシャルモード時に保持したいカードIDリスト初期化
	public void ResetSpecialCardIDList()
	{
		m_SpecialCardIDList.Clear();
	}
	// スペシャルモード時に保持したいカードIDリスト追加
	public void AddSpecialCardID(int addCardID)
	{
		m_SpecialCardIDList.Add(addCardID);
	}
	// スペシャルモード時に保持したいカードIDリスト取得
	public int GetSpecialCardID(int index)
	{
        // An out-of-range index triggers DebugCommon.Assert before the list is read.
        if (index < 0 || index >= m_SpecialCardIDList.Count)
        {
            DebugCommon.Assert(false, "GetSpecialCardID Range Over");
        }
        return m_SpecialCardIDList[index];
	}
}
