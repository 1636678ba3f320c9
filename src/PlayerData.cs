/*
 * Holds one player's profile (level, encoded coin, stamina, friends, currencies, owned and deck
 * cards, settings) and each member's battle state during a quest, and moves them to and from
 * McPrefs keys. The constructor allocates the arrays and calls Reset, which gets maxima from
 * CalcParam and clears battle state through ResetQuestParam. Load reads the keys back, recomputes
 * maxima and credits the coin and stamina regained since the saved quit time. Save writes the keys
 * and stamps a new quit time. LoadDatabase fills the card tables that AddCard, SetCardInfo and
 * GetCardName search. HP, attack and defense getters add percentage bonuses from passive skills.
 */
using System.Collections.Generic;
using JsonFx.Json;
using System;
using UnityEngine;

public class PlayerData
{
	/// <summary>
	/// Sizes the per-member arrays: HP, card type, position, skill use count, slip stock and the
	/// battle attack lists. GetActiveCardByDeckPosition maps indices 0–5 to active cards and 6
	/// onward to passive cards, so this equals 6 + PASSIVE_NUM.
	/// </summary>
	public const int ACTIVE_NUM = 10;
	public const int PASSIVE_NUM = 4;
	/// <summary>
	/// Sizes the active deck cards and the per-member quest status arrays (sword, shield, stun,
	/// seal, poison, temptation, attack-up). The stun, temptation and attack-up helpers check their
	/// index against this bound.
	/// </summary>
	public const int QUEST_ACTIVE_NUM = 6;
	/// <summary>
	/// Default for the stored level cap, the value Reset gives m_LevelMax, and the floor Load puts
	/// on m_CoinMax before CalcParam runs.
	/// </summary>
	private const int DEFAULT_LEVEL_MAX = 50;
	/// <summary>
	/// Skill id that SetManeManeParamter refuses to record, so the remembered previous skill id is
	/// not overwritten by this one.
	/// </summary>
	private const int MANEMANE_ID = 147;
	/// <summary>
	/// The same bound as the literal 5 used to allocate m_RouletteReqBallType and checked in
	/// AddRouletteRequest and Save.
	/// </summary>
	private const int ROULETTE_REQ_COUNT_MAX = 5;
	private int m_UserId;
	private string m_UserName;
	private int m_Level;
	private int m_LevelMax;
	private int m_CoinMax;
	/// <summary>
	/// Coin is held only in this encoded form. The m_Coin property runs every read through
	/// DecodeInt and every write through EncodeInt.
	/// </summary>
	private byte[] m_Ccoin;
	/// <summary>
	/// Seconds gathered toward the next regenerated coin. One coin is added per 60 seconds, and the
	/// value drops back to 0 once coin reaches m_CoinMax.
	/// </summary>
	private float m_CoinRecoverTime;
	private int m_Exp;
	/// <summary>
	/// Experience threshold of the current level's row. Only CalcParam assigns it.
	/// </summary>
	private int m_NextExp;
	private int m_Stamina;
	private int m_StaminaMax;
	/// <summary>
	/// Seconds gathered toward the next stamina point, one point per 600 seconds.
	/// </summary>
	private float m_StaminaRecoverTime;
	private int m_CostMax;
	private int m_Friend;
	private int m_FriendMax;
	/// <summary>
	/// Highest friend count reached. CalcOldFriendMax only raises it, and CalcParamFriendBonus adds
	/// it to the stamina, cost and coin maxima.
	/// </summary>
	private int m_FriendOldMax;
	private int m_FriendPoint;
	private int m_Dia;
	private int m_Star;
	/// <summary>
	/// Number of owned-card slots that AddCard scans. AddCardMax caps it at the eKEY_CARD_MAX
	/// constant, and LoadDatabase and Reset set it to the eKEY_CARD_MAX_INIT value.
	/// </summary>
	private int m_CardMax;
	private int m_LatestArea;
	private int m_LatestStage;
	private bool m_IsBgmOn;
	private bool m_IsSeOn;
	/// <summary>
	/// Stored and restored as a plain integer, not converted to a bool.
	/// </summary>
	private int m_IsSkillCheckOn;

	/// <summary>
	/// HP per member, indexed like m_ActiveCardType and m_ActiveCardPosition. The property hands
	/// out this live array.
	/// </summary>
	private int[] m_ActiveHp;
	private DeckData.ECardType[] m_ActiveCardType;
	private DeckData.EPositionType[] m_ActiveCardPosition;

	private int m_BonusCoinNum;
	private int m_SlotNum;
	private int m_SlotHitType;

	/// <summary>
	/// Pending roulette requests form a queue: the first m_RouletteReqCount entries of
	/// m_RouletteReqBallType hold ball types, oldest first.
	/// </summary>
	private int m_RouletteBallType;
	private int m_RouletteReqCount;
	private int[] m_RouletteReqBallType;

	private int[] m_ActiveSkillUseNum;

	/// <summary>
	/// Seven lamps, stored as PlayerJackpotLamp01 through PlayerJackpotLamp07.
	/// </summary>
	private bool[] m_JackpotLamp;

	private bool m_IsFever;
	private int m_FeverRestNum;

	private float m_WallTime;

	private float m_PusherFrame;
	private bool m_IsWaitLongPusher;
	private bool m_IsUseLongPusher;
	private int m_LongPusherNum;

	private int m_HalfLongPusherNum;
	private bool m_IsUseHalfLongPusher;

	/// <summary>
	/// Member whose HP last went from positive to below zero in SubHp outside a tutorial.
	/// </summary>
	private int m_FinialDeadPlayer;

	private int[] m_SwordNum;
	private int[] m_ShieldNum;
	private int[] m_StunTurns;
	private bool[] m_SealSkill;
	private PoisonParam[] m_PoisonParameter;
		
	private int[] m_TemptationNum;
	private int[] m_TemptationEnemy;

	/// <summary>
	/// Per-member queue of attack-up rates. GetAttackUp reads index 0 and SubAttackUpList removes
	/// index 0, so the oldest entry is the one in effect.
	/// </summary>
	private List<int>[] m_AttackUpList;
	private float m_PusherSpeedScale;
	private float m_PusherSpeedChangeTime;
	private float m_PusherDistanceScale;
	private float m_PusherDistanceTimeScale;

	/// <summary>
	/// Three entries, allocated in the constructor and kept at that length.
	/// </summary>
	private int[] m_AttackTargetNum;

	private float m_FrictionChangeTime;
	private int[] m_SlipStock;

	/// <summary>
	/// Per-member queued attacks. Save ends each list with -1 in its PlayerAttackAnimNo key so that
	/// Load knows where to stop.
	/// </summary>
	private List<BattleAttackParam>[] m_BattleAttackeParam;

	/// <summary>
	/// One queued attack for a member, stored field by field under parallel McPrefs keys.
	/// </summary>
	public struct BattleAttackParam
	{
		public int animNo;
		public int comboNum;
		public bool isStun;
		public int hitNum;
		public int attackScale;
		public int chargeAttack;
		public int chargeNum;
		public int targetNo;
	}

	public enum EActiveCardNoList
	{
		eACTIVE_CARD_NO_NONE = -1,
		eACTIVE_CARD_NO_1 = 0,
		eACTIVE_CARD_NO_2,
		eACTIVE_CARD_NO_3,
		eACTIVE_CARD_NO_4,
		eACTIVE_CARD_NO_5,
		eACTIVE_CARD_NO_6,
		eACTIVE_CARD_NO_MAX
	}

	/// <summary>
	/// Poison on one quest member: the attribute, the damage value, a count and an interval.
	/// ClearPoisonParameter zeroes it and sets the attribute to eATTR_NONE.
	/// </summary>
	public struct PoisonParam
	{
		public CommonDefine.EAttribute attribute;
		public int				attackValue;
		public int				num;
		public float intervalTime;
	}

	/// <summary>
	/// Slots whose cards may give passive bonuses. GetEnablePassiveCard turns CARD1–CARD4 into
	/// m_CardDataPassive indices 0–3 by subtracting one, and the HP, attack and defense getters
	/// loop over all values below ePASSIVE_NUM.
	/// </summary>
	public enum EEnablePassiveCard
	{
		ePASSIVE_NONE = -1,
		ePASSIVE_LEADER = 0,
		ePASSIVE_CARD1,
		ePASSIVE_CARD2,
		ePASSIVE_CARD3,
		ePASSIVE_CARD4,
		ePASSIVE_FRIEND,
		ePASSIVE_NUM
	}

	private int m_SkillFireCoinNum;
	private int m_SkillWaterCoinNum;
	private int m_SkillTreeCoinNum;
	private int m_SkillStarCoinNum;
	private int m_SkillDarkCoinNum;

	/// <summary>
	/// Six deck active cards and four passive cards, plus the owned-card pool sized by
	/// eKEY_CARD_MAX. GetCardNum and DeleteCard keep the pool packed from index 0.
	/// </summary>
	private CardData[] m_CardDataActive;
	private CardData[] m_CardDataPassive;
	private CardData[] m_CardData;

	private DatabaseCard[] m_DatabaseCardAll;
	private DatabaseActiveSkill[] m_DatabaseActiveSkill;
	private DatabasePassiveSkill[] m_DatabasePassiveSkill;
	private DatabaseMaterialGroup[] m_DatabaseMaterialGroup;

	/// <summary>
	/// DateTime ticks when Save last ran. Load, MeltPause and RecoverCoinByQuit measure
	/// regeneration from it.
	/// </summary>
	private long m_QuitTime;
		
	/// <summary>
	/// Character numbers of skills in use. Save pads it to ACTIVE_NUM keys with -1, and Load skips
	/// those -1 entries.
	/// </summary>
	private List<int> m_UseSkillList;

	private bool m_IsUsePoisonSkill;
	private int m_UsePoisonActiveID;
	private int m_RestPoisonTurn;
	private int m_PoisonCoinCount;
	private int m_PoisonActiveAttr;

	private float m_AcceleReloadTime;

	/// <summary>
	/// One entry per pending turn; each holds the coin count shot on that turn.
	/// </summary>
	private List<int> m_MultiShotList;

	private bool m_IsUseJiwaHealSkill;
	private int m_UseJiwaHealActiveID;
	private int m_RestJiwaHealTurn;
	private int m_JiwaHealCoinCount;

	/// <summary>
	/// Previous skill type, character and id, which SetManeManeParamter records and
	/// IsNotEnableManeMane checks.
	/// </summary>
	private ActiveSkillManager.EActiveSkillType m_UseOldSkillType;
	private int m_UseOldSkillCharacterNo;
	private int m_UseOldSkillId;

	private ItemData m_ItemData;

	private string m_Password;
	private string m_InviteId;

	private int		m_RecieveBoxNum;
	private int		m_FriendApplyNum;
	private bool	m_IsAbleLoginGacha;
	private bool	m_IsInviteOpen;

	private int		m_BackupUserId;
	private string	m_BackupPassword;
	private bool	m_IsBindPlatformUser;

	/// <summary>
	/// データベースを読込
	/// </summary>
	public void LoadDatabase()
	{
		// Loads the card, active-skill, passive-skill and material-group tables. Then it rebuilds
		// the owned-card pool, restores each slot from its index, and points the deck slots at the
		// owned cards whose unique ids were saved. It also sets m_CardMax to the initial constant,
		// so a value read by Load is replaced if this runs afterwards.
		m_DatabaseCardAll = DatabaseCard.Load("database/card");
		m_DatabaseActiveSkill = DatabaseActiveSkill.Load("database/activeskill");
		m_DatabasePassiveSkill = DatabasePassiveSkill.Load("database/passiveskill");
		m_DatabaseMaterialGroup = DatabaseMaterialGroup.Load("database/material_group");

		m_CardMax = DatabaseConstParam.GetParamIntByKeyType(DatabaseConstParam.EConstParamKey.eKEY_CARD_MAX_INIT);
		int cardMax = DatabaseConstParam.GetParamIntByKeyType(DatabaseConstParam.EConstParamKey.eKEY_CARD_MAX);
		// The pool is rebuilt here, so the deck links below must be made after every slot has run
		// Load(i).
		m_CardData = new CardData[cardMax];
		for (int i = 0; i < cardMax; i++)
		{
			m_CardData[i] = new CardData();
		}
		// 情報を再設定する
		for (int i = 0; i < cardMax; i++)
		{
			m_CardData[i].Load(i);
		}
		// 所持しているカードの参照を取ってくる
		for (int i = 0; i < 6; i++)
		{
			// Save stores -1 for an empty slot, and a missing key reads as 0. If no owned card has
			// the stored id, the slot keeps the CardData it already held. If several match, the
			// last one wins.
			int cardUID = McPrefs.GetInt("PlayerActiveCardIndex" + i.ToString(), 0);
			for (int j = 0; j < cardMax; j++)
			{
				if (m_CardData[j].uniqueId == cardUID)
				{
					m_CardDataActive[i] = m_CardData[j];
				}
			}
		}
		// The passive slots are restored the same way from PlayerPassiveCardIndex0–3.
		for (int i = 0; i < 4; i++)
		{
			int cardUID = McPrefs.GetInt("PlayerPassiveCardIndex" + i.ToString(), 0);
			for (int j = 0; j < cardMax; j++)
			{
				if (m_CardData[j].uniqueId == cardUID)
				{
					m_CardDataPassive[i] = m_CardData[j];
				}
			}
		}
	}

	/// <summary>
	/// Allocates every array and list that Load, Save and the quest helpers index, then calls
	/// Reset. Reset must come last: it creates m_UseSkillList and m_MultiShotList through
	/// ResetQuestParam, encodes the first coin value, and needs m_CardData and the deck arrays to
	/// exist.
	/// </summary>
	public PlayerData()
	{
		m_ActiveHp = new int[ACTIVE_NUM];
		m_ActiveCardType = new DeckData.ECardType[ACTIVE_NUM];
		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			m_ActiveHp[i] = 0;
			m_ActiveCardType[i] = DeckData.ECardType.eTYPE_NONE;
		}
		m_ActiveCardPosition = new DeckData.EPositionType[ACTIVE_NUM];
		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			m_ActiveCardPosition[i] = DeckData.EPositionType.eTYPE_NONE;
		}


		m_RouletteBallType = 0;
		m_RouletteReqCount = 0;
		// Fixed capacity of five pending roulette requests.
		m_RouletteReqBallType = new int[5];

		m_ActiveSkillUseNum = new int[ACTIVE_NUM];

		// Seven lamps, matching the loops in Load and Save.
		m_JackpotLamp = new bool[7];
		for (int i = 0; i < 7; i++)
		{
			m_JackpotLamp[i] = false;
		}

		// consts
		int cardCount = DatabaseConstParam.GetParamIntByKeyType(DatabaseConstParam.EConstParamKey.eKEY_CARD_MAX);

		// Card and CardDB
		m_CardData = new CardData[cardCount];
		for (int i = 0; i < cardCount; i++)
		{
			m_CardData[i] = new CardData();
		}

		m_CardDataActive = new CardData[QUEST_ACTIVE_NUM];
		for (int i = 0; i < m_CardDataActive.Length; i++)
		{
			m_CardDataActive[i] = new CardData();
		}

		m_CardDataPassive = new CardData[PASSIVE_NUM];
		for (int i = 0; i < m_CardDataPassive.Length; i++)
		{
			m_CardDataPassive[i] = new CardData();
		}

		m_SlipStock = new int[ACTIVE_NUM];
		for (int i = 0; i < m_SlipStock.Length; i++)
		{
			m_SlipStock[i] = 0;
		}

		m_BattleAttackeParam = new List<BattleAttackParam>[ACTIVE_NUM];
		for (int i = 0; i < m_BattleAttackeParam.Length; i++)
		{
			m_BattleAttackeParam[i] = new List<BattleAttackParam>();
		}

		m_SkillFireCoinNum = 0;
		m_SkillWaterCoinNum = 0;
		m_SkillTreeCoinNum = 0;
		m_SkillStarCoinNum = 0;
		m_SkillDarkCoinNum = 0;

		int iTargetNum = 3;
		m_AttackTargetNum = new int[iTargetNum];

		m_SwordNum = new int[QUEST_ACTIVE_NUM];
		m_ShieldNum = new int[QUEST_ACTIVE_NUM];
		m_StunTurns = new int[QUEST_ACTIVE_NUM];
		m_SealSkill = new bool[QUEST_ACTIVE_NUM];
		m_PoisonParameter = new PoisonParam[QUEST_ACTIVE_NUM];
		m_TemptationNum = new int[QUEST_ACTIVE_NUM];
		m_TemptationEnemy = new int[QUEST_ACTIVE_NUM];
		for (int i = 0; i < QUEST_ACTIVE_NUM; i++)
		{
			// A temptation enemy of -1 means no enemy. Load also uses -1 as the default for
			// PlayerTemptationEnemy keys.
			ClearTemptationEnemyNo(i);
		}
		m_AttackUpList = new List<int>[QUEST_ACTIVE_NUM];
		for (int i = 0; i < m_AttackUpList.Length; i++)
		{
			m_AttackUpList[i] = new List<int>();
		}
		
		m_ItemData = new ItemData();

		// Reset runs CalcParam, which loads the player level table. It also runs ResetQuestParam,
		// which reads GetHpMax(0) from the blank cards created above.
		Reset();
	}

	~PlayerData()
	{
	}

	/// <summary>
	/// プロパティ
	/// </summary>
	/// <value>The user identifier.</value>
	public int userId
	{
		get
		{
			return m_UserId;
		}
		set
		{
			m_UserId = value;
		}
	}

	/// <summary>
	/// ユーザー名
	/// </summary>
	public string userName
	{
		get
		{
			return m_UserName;
		}
		set
		{
			m_UserName = value;
		}
	}

	/// <summary>
	/// レベル
	/// </summary>
	public int level
	{
		get
		{
			return m_Level;
		}
		set
		{
			m_Level = value;
		}
	}

	/// <summary>
	/// 最大レベル
	/// </summary>
	public int levelMax
	{
		get
		{
			return m_LevelMax;
		}
		set
		{
			m_LevelMax = value;
		}
	}

	/// <summary>
	/// 最大コイン
	/// </summary>
	public int coinMax 
	{
		get
		{
			return m_CoinMax;
		}
		set
		{
			m_CoinMax = value;
		}

	}

	/// <summary>
	/// コイン
	/// </summary>
	/// <value>The coin.</value>
	public int coin
	{
		// Goes through the m_Coin property, so each access decodes or re-encodes the stored bytes.
		get { return m_Coin; }
		set { m_Coin = value; }
	}
	/// <summary>
	/// Private property over the encoded bytes. A compound update such as m_Coin += n decodes once
	/// and encodes once. Reset gives it a first value, so the bytes exist before Load or the
	/// regeneration code reads them.
	/// </summary>
	private int m_Coin
	{
		get { return DataManager.Instance().crypt.DecodeInt(m_Ccoin); }
		set { m_Ccoin = DataManager.Instance().crypt.EncodeInt(value); }
	}



	/// <summary>
	/// コイン回復時間
	/// </summary>
	/// <value>The coin recover time.</value>
	public float coinRecoverTime
	{
		get { return m_CoinRecoverTime; }
		set { m_CoinRecoverTime = value; }
	}


	/// <summary>
	/// 経験値
	/// </summary>
	/// <value>The exp.</value>
	public int exp
	{
		get
		{
			return m_Exp;
		}
		set
		{
			m_Exp = value;
		}
	}

	/// <summary>
	/// 次のレベルに上がるのに必要な経験値
	/// </summary>
	public int nextExp
	{
		// Read-only; only CalcParam changes m_NextExp.
		get
		{
			return m_NextExp;
		}
	}

	/// <summary>
	/// スタミナ
	/// </summary>
	public int stamina
	{
		get
		{
			return m_Stamina;
		}
		set
		{
			m_Stamina = value;
		}
	}

	/// <summary>
	/// 最大スタミナ
	/// </summary>
	public int staminaMax
	{
		// Read-only here, but CalcParam, CalcParamFriendBonus and AddStaminaMax change
		// m_StaminaMax.
		get
		{
			return m_StaminaMax;
		}
	}

	/// <summary>
	/// スタミナ回復時間
	/// </summary>
	/// <value>The stamina recover time.</value>
	public float staminaRecoverTime
	{
		get { return m_StaminaRecoverTime; }
		set { m_StaminaRecoverTime = value; }
	}

	/// <summary>
	/// 最大コスト
	/// </summary>
	public int costMax
	{
		get
		{
			return m_CostMax;
		}
	}

	/// <summary>
	/// 仲間
	/// </summary>
	public int friend
	{
		get
		{
			return m_Friend;
		}
		set
		{
			m_Friend = value;
		}
	}

	/// <summary>
	/// 仲間最大
	/// </summary>
	public int friendMax
	{
		get
		{
			return m_FriendMax;
		}
		set
		{
			m_FriendMax = value;
		}
	}

	/// <summary>
	/// 仲間最大(貯蓄分込み)
	/// </summary>
	public int friendOldMax
	{
		get
		{
			return m_FriendOldMax;
		}
		set
		{
			m_FriendOldMax = value;
		}
	}


	/// <summary>
	/// 仲間ポイント
	/// </summary>
	public int friendPoint
	{
		get
		{
			return m_FriendPoint;
		}
		set
		{
			m_FriendPoint = value;
		}
	}

	/// <summary>
	/// サファイア
	/// </summary>
	public int dia
	{
		get
		{
			return m_Dia;
		}
		set
		{
			m_Dia = value;
		}
	}

	/// <summary>
	/// スター
	/// </summary>
	/// <value>The star.</value>
	public int star
	{
		get
		{
			return m_Star;
		}
		set
		{
			m_Star = value;
		}
	}

	/// <summary>
	/// カード最大
	/// </summary>
	public int cardMax
	{
		get
		{
			return m_CardMax;
		}
	}

	/// <summary>
	/// 最終エリア
	/// </summary>
	public int latestArea
	{
		get
		{
			return m_LatestArea;
		}
		set
		{
			m_LatestArea = value;
		}
	}

	/// <summary>
	/// 最終エリア内ステージ番号
	/// </summary>
	public int latestStage
	{
		get
		{
			return m_LatestStage;
		}
		set
		{
			m_LatestStage = value;
		}
	}

	/// <summary>
	/// BGMオンフラグ
	/// </summary>
	public bool isBgmOn
	{
		get
		{
			return m_IsBgmOn;
		}
		set
		{
			m_IsBgmOn = value;
		}
	}

	/// <summary>
	/// SEオンフラグ
	/// </summary>
	public bool isSeOn
	{
		get
		{
			return m_IsSeOn;
		}
		set
		{
			m_IsSeOn = value;
		}
	}

	public int isSkillCheckOn
	{
		get
		{
			return m_IsSkillCheckOn;
		}
		set
		{
			m_IsSkillCheckOn = value;
		}
	}



	/// <summary>
	/// Returns the live array, so callers' writes change the player's HP directly without going
	/// through AddHp or SubHp limits.
	/// </summary>
	public int[] activeHP
	{
		get
		{
			return m_ActiveHp;
		}
	}

	public DeckData.ECardType[] activeCardType
	{
		get
		{
			return m_ActiveCardType;
		}
	}
	
	public DeckData.EPositionType[] activeCardPosition
	{
		get
		{
			return m_ActiveCardPosition;
		}
	}

	public int bonusCoinNum
	{
		get
		{
			return m_BonusCoinNum;
		}
		set
		{
			m_BonusCoinNum = value;
		}
	}
	public int slotNum
	{
		get
		{
			return m_SlotNum;
		}
		set
		{
			m_SlotNum = value;
		}
	}
	public int slotHitType
	{
		get
		{
			return m_SlotHitType;
		}
		set
		{
			m_SlotHitType = value;
		}
	}
	public int rouletteBallType
	{
		get
		{
			return m_RouletteBallType;
		}
		set
		{
			m_RouletteBallType = value;
		}
	}

	public int[] activeSkillUseNum
	{
		get
		{
			return m_ActiveSkillUseNum;
		}
	}

	public bool[] jackpotLamp
	{
		get
		{
			return m_JackpotLamp;
		}
	}
	public bool isFever
	{
		get
		{
			return m_IsFever;
		}
		set
		{
			m_IsFever = value;
		}
	}
	public int feverRestNum
	{
		get
		{
			return m_FeverRestNum;
		}
		set
		{
			m_FeverRestNum = value;
		}
	}
	public float wallTime
	{
		get
		{
			return m_WallTime;
		}
		set
		{
			m_WallTime = value;
		}
	}
	public float pusherFrame
	{
		get
		{
			return m_PusherFrame;
		}
		set
		{
			m_PusherFrame = value;
		}
	}

	public bool isWaitLongPusher
	{
		get
		{
			return m_IsWaitLongPusher;
		}
		set
		{
			m_IsWaitLongPusher = value;
		}
	}

	public bool isUseLongPusher
	{
		get
		{
			return m_IsUseLongPusher;
		}
		set
		{
			m_IsUseLongPusher = value;
		}
	}

	public int longPusherNum
	{
		get
		{
			return m_LongPusherNum;
		}
		set
		{
			m_LongPusherNum = value;
		}
	}

	public int halfLongPusherNum
	{
		get
		{
			return m_HalfLongPusherNum;
		}
		set
		{
			m_HalfLongPusherNum = value;
		}
	}

	public bool isUseHalfLongPusher
	{
		get
		{
			return m_IsUseHalfLongPusher;
		}
		set
		{
			m_IsUseHalfLongPusher = value;
		}
	}

	public int finalDeadPlayer
	{
		get
		{
			return m_FinialDeadPlayer;
		}
		set
		{
			m_FinialDeadPlayer = value;
		}
	}

	public int[] swordNum
	{
		get
		{
			return m_SwordNum;
		}
	}

	public int[] shieldNum
	{
		get
		{
			return m_ShieldNum;
		}
	}

	public int[] stunTurns
	{
		get
		{
			return m_StunTurns;
		}
	}

	public bool[] sealSkill
	{
		get
		{
			return m_SealSkill;
		}
	}

	public PoisonParam[] poisonParameter
	{
		get
		{
			return m_PoisonParameter;
		}
	}

	public int[] temptationNum
	{
		get
		{
			return m_TemptationNum;
		}
	}

	public int[] temptationEnemy
	{
		get
		{
			return m_TemptationEnemy;
		}
	}

	public float pusherSpeedScale
	{
		get
		{
			return m_PusherSpeedScale;
		}
		set
		{
			m_PusherSpeedScale = value;
		}
	}

	public float pusherSpeedChangeTime
	{
		get
		{
			return m_PusherSpeedChangeTime;
		}
		set
		{
			m_PusherSpeedChangeTime = value;
		}
	}

	public float pusherDistanceScale
	{
		get
		{
			return m_PusherDistanceScale;
		}
		set
		{
			m_PusherDistanceScale = value;
		}
	}

	public float pusherDistanceTimeScale
	{
		get
		{
			return m_PusherDistanceTimeScale;
		}
		set
		{
			m_PusherDistanceTimeScale = value;
		}
	}

	public int[] attackTargetNum
	{
		get
		{
			return m_AttackTargetNum;
		}
	}

	public float frictionChangeTime
	{
		get
		{
			return m_FrictionChangeTime;
		}
		set
		{
			m_FrictionChangeTime = value;
		}
	}

	public int[] slipStock
	{
		get
		{
			return m_SlipStock;
		}
	}

	public int skillFireCoinNum
	{
		get
		{
			return m_SkillFireCoinNum;
		}
		set
		{
			m_SkillFireCoinNum = value;
		}
	}

	public int skillWaterCoinNum
	{
		get
		{
			return m_SkillWaterCoinNum;
		}
		set
		{
			m_SkillWaterCoinNum = value;
		}
	}

	public int skillTreeCoinNum
	{
		get
		{
			return m_SkillTreeCoinNum;
		}
		set
		{
			m_SkillTreeCoinNum = value;
		}
	}

	public int skillStarCoinNum
	{
		get
		{
			return m_SkillStarCoinNum;
		}
		set
		{
			m_SkillStarCoinNum = value;
		}
	}

	public int skillDarkCoinNum
	{
		get
		{
			return m_SkillDarkCoinNum;
		}
		set
		{
			m_SkillDarkCoinNum = value;
		}
	}

	public DatabaseCard[] databaseCardAll
	{
		get
		{
			return m_DatabaseCardAll;
		}
	}

	public CardData[] cardDataActive
	{
		get
		{
			return m_CardDataActive;
		}
	}
	
	public CardData[] cardDataPassive
	{
		get
		{
			return m_CardDataPassive;
		}
	}
	
	public CardData[] cardData
	{
		get
		{
			return m_CardData;
		}
	}

	public DatabaseActiveSkill[] databaseActiveSkill
	{
		get
		{
			return m_DatabaseActiveSkill;
		}
	}

	public DatabasePassiveSkill[] databasePassiveSkill
	{
		get
		{
			return m_DatabasePassiveSkill;
		}
	}

	public DatabaseMaterialGroup[] databaseMaterialGroup
	{
		get
		{
			return m_DatabaseMaterialGroup;
		}
	}

	public long quitTime
	{
		get
		{
			return m_QuitTime;
		}
	}
	/// <summary>
	/// ResetQuestParam replaces this list with a new one, so a reference kept across a reset points
	/// at the old list.
	/// </summary>
	public List<int> useSkillList
	{
		get
		{
			return m_UseSkillList;
		}
	}

	public bool isUsePoisonSkill
	{
		get
		{
			return m_IsUsePoisonSkill;
		}
		set
		{
			m_IsUsePoisonSkill = value;
		}
	}
	public int usePoisonActiveID
	{
		get
		{
			return m_UsePoisonActiveID;
		}
		set
		{
			m_UsePoisonActiveID = value;
		}
	}
	public int restPoisonTurn
	{
		get
		{
			return m_RestPoisonTurn;
		}
		set
		{
			m_RestPoisonTurn = value;
		}
	}
	public int poisonCoinCount
	{
		get
		{
			return m_PoisonCoinCount;
		}
		set
		{
			m_PoisonCoinCount = value;
		}
	}
	public int poisonAttribute
	{
		get
		{
			return m_PoisonActiveAttr;
		}
		set
		{
			m_PoisonActiveAttr = value;
		}
	}
	public float acceleReloadTime
	{
		get
		{
			return m_AcceleReloadTime;
		}
		set
		{
			m_AcceleReloadTime = value;
		}
	}
	public List<int> multiShotList
	{
		get
		{
			return m_MultiShotList;
		}
	}
	public bool isUseJiwaHealSkill
	{
		get
		{
			return m_IsUseJiwaHealSkill;
		}
		set
		{
			m_IsUseJiwaHealSkill = value;
		}
	}
	public int useJiwaHealActiveID
	{
		get
		{
			return m_UseJiwaHealActiveID;
		}
		set
		{
			m_UseJiwaHealActiveID = value;
		}
	}
	public int restJiwaHealTurn
	{
		get
		{
			return m_RestJiwaHealTurn;
		}
		set
		{
			m_RestJiwaHealTurn = value;
		}
	}
	public int jiwaHealCoinCount
	{
		get
		{
			return m_JiwaHealCoinCount;
		}
		set
		{
			m_JiwaHealCoinCount = value;
		}
	}
	public ActiveSkillManager.EActiveSkillType useOldSkillType
	{
		get
		{
			return m_UseOldSkillType;
		}
		set
		{
			m_UseOldSkillType = value;
		}
	}
	public int useOldSkillCharacterNo
	{
		get
		{
			return m_UseOldSkillCharacterNo;
		}
		set
		{
			m_UseOldSkillCharacterNo = value;
		}
	}
	public int useOldSkillId
	{
		get
		{
			return m_UseOldSkillId;
		}
		set
		{
			m_UseOldSkillId = value;
		}
	}

	public ItemData itemData
	{
		get
		{
			return m_ItemData;
		}
	}

	public string password
	{
		get
		{
			return m_Password;
		}
		set
		{
			m_Password = value;
		}
	}

	public string inviteId
	{
		get
		{
			return m_InviteId;
		}
		set
		{
			m_InviteId = value;
		}
	}
	
	public int recieveBoxNum
	{
		get
		{
			return m_RecieveBoxNum;
		}
		set
		{
			m_RecieveBoxNum = value;
		}
	}
	
	public int friendApplyNum
	{
		get
		{
			return m_FriendApplyNum;
		}
		set
		{
			m_FriendApplyNum = value;
		}
	}
	
	public bool isAbleLoginGacha
	{
		get
		{
			return m_IsAbleLoginGacha;
		}
		set
		{
			m_IsAbleLoginGacha = value;
		}
	}

	public bool isInviteOpen
	{
		get
		{
			return m_IsInviteOpen;
		}
		set
		{
			m_IsInviteOpen = value;
		}
	}

	public bool isBindPlatformUser
	{
		get
		{
			return m_IsBindPlatformUser;
		}
		set
		{
			m_IsBindPlatformUser = value;
		}
	}

	public int backupUserId
	{
		get
		{
			return m_BackupUserId;
		}
		set
		{
			m_BackupUserId = value;
		}
	}

	public string backupPassword
	{
		get
		{
			return m_BackupPassword;
		}
		set
		{
			m_BackupPassword = value;
		}
	}

	/// <summary>
	/// MemberwiseClone copies fields shallowly. Arrays, lists, CardData references and ItemData are
	/// shared with the original, so changing an element through the clone changes the original too.
	/// </summary>
	public PlayerData Clone()
	{
		return (PlayerData)this.MemberwiseClone();
	}
	
	/// <summary>
	/// プレイデータ読込
	/// </summary>
	public void Load()
	{
		// ユーザーID
		m_UserId = McPrefs.GetInt("PlayerId", 0);

		// ユーザー名
		m_UserName = McPrefs.GetString("PlayerName", string.Empty);

		// レベル
		m_Level = McPrefs.GetInt("PlayerLevel", 1);

		// 最大レベル
		m_LevelMax = McPrefs.GetInt("PlayerLevelMax", DEFAULT_LEVEL_MAX);

		// コイン
		m_Coin = McPrefs.GetInt("PlayerCoin", 0);

		// コイン回復時間
		m_CoinRecoverTime = McPrefs.GetFloat("PlayerCoinRecoverTime", 0f);

		// 経験値
		m_Exp = McPrefs.GetInt("PlayerExp", 0);

		// スタミナ
		m_Stamina = McPrefs.GetInt("PlayerStamina", 0);

		// スタミナ回復時間
		m_StaminaRecoverTime = McPrefs.GetFloat("PlayerStaminaRecoverTime", 0f);

		// サファイア
		m_Dia = McPrefs.GetInt("PlayerDia", 0);

		// スター
		m_Star = McPrefs.GetInt("PlayerStar", 0);

		// 貯金用 仲間最大
		m_FriendOldMax = McPrefs.GetInt("PlayerFriendOldMax", 0);

		// 仲間ポイント
		m_FriendPoint = McPrefs.GetInt("PlayerFriendPoint", 0);

		// カード最大
		m_CardMax = McPrefs.GetInt("PlayerCardMax", 0);

		// 最終エリア
		m_LatestArea = McPrefs.GetInt("PlayerLatestArea", 0);

		// 最終ステージ
		m_LatestStage = McPrefs.GetInt("PlayerLatestStage", 0);

		// BGM
		int bgmOn = 0;
		// Load reads every profile field with a default for missing keys: level 1, level cap
		// DEFAULT_LEVEL_MAX, and 0 or empty for the rest. BGM and SE default to 1, and any nonzero
		// stored value counts as on.
		bgmOn = McPrefs.GetInt("PlayerBgmOn", 1);
		if (bgmOn == 0)
		{
			m_IsBgmOn = false;
		}
		else
		{
			m_IsBgmOn = true;
		}

		// SE
		int seOn = 0;
		seOn = McPrefs.GetInt("PlayerSeOn", 1);
		if (seOn == 0)
		{
			m_IsSeOn = false;
		}
		else
		{
			m_IsSeOn = true;
		}

		m_IsSkillCheckOn = McPrefs.GetInt("PlayerSkillCheckOn", 0);

		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			m_ActiveHp[i] = McPrefs.GetInt("PlayerHp" + i.ToString(), 0);
			// A missing type or position key reads as -1 and is cast straight to the enum.
			m_ActiveCardType[i] = (DeckData.ECardType)McPrefs.GetInt("PlayerActiveCardType" + i.ToString(), -1);
		}

		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			m_ActiveCardPosition[i] = (DeckData.EPositionType)McPrefs.GetInt("PlayerActiveCardPosition" + i.ToString(), -1);
		}

		m_BonusCoinNum = McPrefs.GetInt("BonusCoinNum", 0);
		m_SlotNum = McPrefs.GetInt("PlayerSlotNum", 0);
		m_SlotHitType = McPrefs.GetInt("PlayerSlotHitType", 0);
		m_RouletteBallType = McPrefs.GetInt("PlayerRouletteBallType", 0);

		m_RouletteReqCount = McPrefs.GetInt("PlayerRouletteReqCount", 0);
		// Only the first m_RouletteReqCount entries are read, from keys numbered 1 upward. Entries
		// past the count keep whatever the array already held.
		for (int i = 0; i < m_RouletteReqCount; i++)
		{
			m_RouletteReqBallType[i] = McPrefs.GetInt("PlayerRouletteReqBallType" + (i + 1).ToString(), 0);
		}

		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			m_ActiveSkillUseNum[i] = McPrefs.GetInt("PlayerActiveSkillUseNum" + (i + 1).ToString(), 0);
		}

		for (int i = 0; i < 7; i++)
		{
			// Keys use two-digit numbers, for example index 0 reads PlayerJackpotLamp01. Only a
			// stored 1 lights a lamp.
			int lamp = McPrefs.GetInt("PlayerJackpotLamp" + (i + 1).ToString("D2"), 0);
			if (lamp == 1)
			{
				m_JackpotLamp[i] = true;
			}
			else
			{
				m_JackpotLamp[i] = false;
			}
		}

		// Fever and the pusher flags below are only ever set to true here. A stored 0 leaves the
		// current value, so a fresh false depends on the earlier Reset.
		int feverOn = McPrefs.GetInt("PlayerIsFever", 0);
		if (feverOn == 1)
		{
			m_IsFever = true;
		}

		m_FeverRestNum = McPrefs.GetInt("PlayerFeverRestNum", 0);
		m_WallTime = McPrefs.GetFloat("PlayerWallTime", 0f);
		m_PusherFrame = McPrefs.GetFloat("PlayerPusherFrame", 0f);

		int pusherLongWait = McPrefs.GetInt("PlayerLongPusherWait", 0);
		if (pusherLongWait == 1)
		{
			m_IsWaitLongPusher = true;
		}

		int pusherLongUse = McPrefs.GetInt("PlayerLongPusherUse", 0);
		if (pusherLongUse == 1)
		{
			m_IsUseLongPusher = true;
		}

		m_LongPusherNum = McPrefs.GetInt("PlayerLongPusherNum", 0);

		m_HalfLongPusherNum = McPrefs.GetInt("PlayerHalfPusherNum", 0);

		int pusherHalfUse = McPrefs.GetInt("PlayerHalfPusherUse", 0);
		if (pusherHalfUse == 1)
		{
			m_IsUseHalfLongPusher = true;
		}

		m_FinialDeadPlayer = McPrefs.GetInt("PlayerFinalDeadPlayer", 0);

		m_PusherSpeedScale = McPrefs.GetFloat("PlayerPusherSpeed", 0f);
		// A missing key reads 0, which this floors to 1.0. Save writes 1.0 for this and the three
		// pusher values below, so after a reload they come back as 1.0.
		if (m_PusherSpeedScale < 1.0f) m_PusherSpeedScale = 1.0f;

		m_PusherSpeedChangeTime = McPrefs.GetFloat("PlayerPusherSpeedTime", 0f);

		m_PusherDistanceScale = McPrefs.GetFloat("PlayerPusherDistScale", 0f);
		if (m_PusherDistanceScale < 1.0f) m_PusherDistanceScale = 1.0f;

		m_PusherDistanceTimeScale = McPrefs.GetFloat("PlayerPusherDistTimeScale", 0f);
		// Uses <= 0, unlike the < 1.0 floors above, so any positive stored value below 1 is kept.
		if (m_PusherDistanceTimeScale <= 0.0f) m_PusherDistanceTimeScale = 1.0f;

		for (int i = 0; i < m_AttackTargetNum.Length; i++)
		{
			m_AttackTargetNum[i] = McPrefs.GetInt("PlayerAttackTargetNum" + i.ToString(), 0);
		}

		m_FrictionChangeTime = McPrefs.GetFloat("PlayerFrictionDownTime", 0f);

		for (int i = 0; i < m_SlipStock.Length; i++)
		{
			m_SlipStock[i] = McPrefs.GetInt("PlayerSlipStock" + (i + 1).ToString(), 0);
		}

		for (int i = 0; i < m_AttackUpList.Length; i++)
		{
			int j = 0;
			// Reads entries until the first key that is missing or negative; Save writes -1 after
			// the last entry. Keys join the one-based member and entry numbers, so member index 0,
			// entry index 0 reads PlayerAttackUpList11. Values are appended to whatever the list
			// already holds.
			while (McPrefs.GetInt("PlayerAttackUpList" + (i + 1).ToString() + (j + 1).ToString(), -1) >= 0)
			{
				int attackRate = 0;
				attackRate = McPrefs.GetInt("PlayerAttackUpList" + (i + 1).ToString() + (j + 1).ToString(), 0);
				m_AttackUpList[i].Add(attackRate);
				j++;
			}
		}

		for (int i = 0; i < m_BattleAttackeParam.Length; i++)
		{
			int j = 0;
			// A non-negative animNo key marks an entry. Each of its other fields comes from a key
			// with the same number suffix, and any positive stun value sets isStun.
			while (McPrefs.GetInt("PlayerAttackAnimNo" + (i + 1).ToString() + (j + 1).ToString(), -1) >= 0)
			{
				BattleAttackParam batAttParam;
				batAttParam.animNo = McPrefs.GetInt("PlayerAttackAnimNo" + (i + 1).ToString() + (j + 1).ToString(), 0);
				batAttParam.comboNum = McPrefs.GetInt("PlayerAttackCombo" + (i + 1).ToString() + (j + 1).ToString(), 0);
				if (McPrefs.GetInt("PlayerAttackStun" + (i + 1).ToString() + (j + 1).ToString(), 0) > 0)
				{
					batAttParam.isStun = true;
				}
				else
				{
					batAttParam.isStun = false;
				}
				batAttParam.hitNum = McPrefs.GetInt("PlayerAttackHitNum" + (i + 1).ToString() + (j + 1).ToString(), 0);
				batAttParam.attackScale = McPrefs.GetInt("PlayerAttackScale" + (i + 1).ToString() + (j + 1).ToString(), 0);
				batAttParam.chargeAttack = McPrefs.GetInt("PlayerChargeAttack" + (i + 1).ToString() + (j + 1).ToString(), 0);
				batAttParam.chargeNum = McPrefs.GetInt("PlayerChargeNum" + (i + 1).ToString() + (j + 1).ToString(), 0);
				batAttParam.targetNo = McPrefs.GetInt("PlayerChargeAttackTarget" + (i + 1).ToString() + (j + 1).ToString(), 0);
				m_BattleAttackeParam[i].Add(batAttParam);	
				j++;
			}
		}

		m_SkillFireCoinNum = McPrefs.GetInt("PlayerSkillFireCoin", 0);
		m_SkillWaterCoinNum = McPrefs.GetInt("PlayerSkillWaterCoin", 0);
		m_SkillTreeCoinNum = McPrefs.GetInt("PlayerSkillTreeCoin", 0);
		m_SkillStarCoinNum = McPrefs.GetInt("PlayerSkillStarCoin", 0);
		m_SkillDarkCoinNum = McPrefs.GetInt("PlayerSkillDarkCoin", 0);

		string quitSaveString = McPrefs.GetString("PlayerQuitTime", "1");
		// Ticks are stored as a decimal string. A missing key parses as 1 tick, so the elapsed
		// time is huge and regeneration below fills coin and stamina to their maxima. A
		// non-numeric string makes Int64.Parse throw FormatException.
		m_QuitTime = Int64.Parse(quitSaveString);

		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			int charaNo = -1;
			// Reads ACTIVE_NUM keys and skips -1 padding. Values are appended to the existing
			// list.
			charaNo = McPrefs.GetInt("PlayerUseSkillList" + i, -1);
			if (charaNo > -1)
			{
				m_UseSkillList.Add(charaNo);
			}
		}

		int isUsePoison = McPrefs.GetInt("PlayerSkillPoisonUse", 0);
		m_IsUsePoisonSkill = (isUsePoison == 0) ? false : true;
		m_UsePoisonActiveID = McPrefs.GetInt("PlayerSkillPoisonActID", 0);
		m_RestPoisonTurn = McPrefs.GetInt("PlayerSkillPoisonRestTurn", 0);
		m_PoisonCoinCount = McPrefs.GetInt("PlayerSkillPoisonCoinCount", 0);
		m_PoisonActiveAttr = McPrefs.GetInt("PlayerSkillPoisonAttribute", 0);

		m_AcceleReloadTime = McPrefs.GetFloat("PlayerSkillAcceleReloadTime", 0);

		// BUGFIX #10274
		int loopCount = 0;
		int value = 0;
		// Keys use three digits from PlayerSkillMultiShot000. Reading stops at the first value
		// that is zero or below, which is the 0 Save writes after the last entry.
		m_MultiShotList.Clear();

		do
		{
			value = McPrefs.GetInt("PlayerSkillMultiShot" + loopCount.ToString("D3"), 0);
			if (value > 0)
			{
				m_MultiShotList.Add(value);
			}

			++loopCount;
		}
		while (value > 0);

		int isUseJiwa = McPrefs.GetInt("PlayerSkillJiwaUse", 0);
		m_IsUseJiwaHealSkill = (isUseJiwa == 0) ? false : true;
		m_UseJiwaHealActiveID = McPrefs.GetInt("PlayerSkillJiwaActID", 0);
		m_RestJiwaHealTurn = McPrefs.GetInt("PlayerSkillJiwaRestTurn", 0);
		m_JiwaHealCoinCount = McPrefs.GetInt("PlayerSkillJiwaCoinCount", 0);

		m_UseOldSkillType = (ActiveSkillManager.EActiveSkillType)McPrefs.GetInt("PlayerSkillUseOldType", 0);
		m_UseOldSkillCharacterNo = McPrefs.GetInt("PlayerSkillUseOldCharaNo", 0);
		m_UseOldSkillId = McPrefs.GetInt("PlayerSkillUseOldId", 0);




        //--------------------------------------------------------
        // CalcParam
        //--------------------------------------------------------
        if(m_CoinMax < DEFAULT_LEVEL_MAX) m_CoinMax = DEFAULT_LEVEL_MAX;

        // Recomputes maxima from the level just loaded. This must come before the regeneration
        // below, which caps coin and stamina against m_CoinMax and m_StaminaMax.
        CalcParam();

        
        //--------------------------------------------------------
        // コイン、スタミナの回復計算
        //--------------------------------------------------------

		// クイット時からの時間を算出
		long elapsedSec = (DateTime.Now.Ticks - m_QuitTime) / TimeSpan.TicksPerSecond;


		// A clock set back before the quit time would give a negative span; clamping it keeps coin
		// and stamina from going down.
		if (elapsedSec < 0)
		{
			elapsedSec = 0;
		}

		// Comin
		if(m_Coin < m_CoinMax)
		{
			// 1コイン　60秒
			// ５コイン　5分(300秒)
			int recCoin = (int)((elapsedSec / 60));
			// One coin per full 60 seconds, capped at the maximum. Example: coin 10 of 20, 250
			// seconds away and 45 stored seconds: 4 coins give 14, and the 10 leftover seconds
			// make 55, so no extra coin. With 55 stored seconds instead, the total is 65, one more
			// coin is added and 5 seconds remain.
			m_Coin += recCoin;
			if(m_Coin > m_CoinMax) m_Coin = m_CoinMax;

			// 端数を取って回復時間に加味
			int recSec = (int)(elapsedSec % 60);
			if(m_Coin < m_CoinMax)
			{
				m_CoinRecoverTime += recSec;
				if(m_CoinRecoverTime >= 60)
				{
					m_CoinRecoverTime -= 60;
					m_Coin ++;
				}
			}
			else
			{
				// At the cap, leftover seconds are dropped so that counting restarts from zero
				// once coin is spent.
				m_CoinRecoverTime = 0;
			}
		}

		// Stamina
		if (elapsedSec < 0)
		{
			elapsedSec = 0;
		}
		// Unlike coin, this runs even when stamina is already at or above the maximum, and a value
		// above the cap is lowered to it. Example: 1300 seconds give 2 points and 100 leftover
		// seconds toward the next.
		int recStamina = (int)((elapsedSec / 600));
		m_Stamina += recStamina;
		if(m_Stamina > m_StaminaMax) m_Stamina = m_StaminaMax;

		// 端数を回復時間に加味
		int recSec2 = (int)(elapsedSec % 600);
		if(m_Stamina < m_StaminaMax)
		{
			m_StaminaRecoverTime += recSec2;
			if(m_StaminaRecoverTime >= 600)
			{
				m_StaminaRecoverTime -= 600;
				// At most one extra point comes from the carried seconds, since both parts are
				// below 600 and their sum is below 1200.
				m_Stamina ++;
			}
		}
		else
		{
			m_StaminaRecoverTime = 0;
		}

		// エリア
		if(m_LatestArea <= 2) m_LatestArea = 3;

		// ステージ
		if(m_LatestStage <= 2) m_LatestStage = 3;

		//
		// バトル関連（中断セーブをするとリカバリされる）
		//
		for(int i = 0; i < 6; i++)	// Fix : ２人状態でゆるめ増殖等しているとそのまま中断セーブを行うと範囲外参照でIndexOutOfRangeExceptionが発生する
		{
			// Runs over the six quest members, the length of these arrays. A missing temptation
			// enemy key reads as -1, meaning none.
			m_SwordNum[i] = McPrefs.GetInt("PlayerSwordNum" + i.ToString(), 0);
			m_ShieldNum[i] = McPrefs.GetInt("PlayerShieldNum" + i.ToString(), 0);
			m_StunTurns[i] = McPrefs.GetInt("PlayerStunTurns" + i.ToString(), 0);

			int sealSkillOn = McPrefs.GetInt("PlayerSealSkill" + i.ToString(), 0);
			m_SealSkill[i] = (sealSkillOn == 0) ? false : true;
			m_TemptationNum[i] = McPrefs.GetInt("PlayerTemptationNum" + i.ToString(), 0);
			m_TemptationEnemy[i] = McPrefs.GetInt("PlayerTemptationEnemy" + i.ToString(), -1);

			m_PoisonParameter[i].attribute = (CommonDefine.EAttribute)McPrefs.GetInt("PlayerPoisonAttribute" + i.ToString(), 0);
			m_PoisonParameter[i].attackValue = McPrefs.GetInt("PlayerPoisonAttackValue" + i.ToString(), 0);
			m_PoisonParameter[i].num = McPrefs.GetInt("PlayerPoisonAttackNum" + i.ToString(), 0);
			m_PoisonParameter[i].intervalTime = McPrefs.GetFloat("PlayerPoisonInterval" + i.ToString(), 0);
		}

		// ItemData reads its own keys. The login gacha flag counts only a stored 1 as true, while
		// the invite flag counts any nonzero value.
		m_ItemData.Load();
		m_Password = McPrefs.GetString("PlayerLoginPassword", string.Empty);
		m_InviteId = McPrefs.GetString("PlayerInviteId", string.Empty);
		m_RecieveBoxNum = McPrefs.GetInt("PlayerRecieveBoxNum", 0);
		m_FriendApplyNum = McPrefs.GetInt("PlayerFriendApplyNum", 0);
		int isAbleLoginGacha = McPrefs.GetInt("PlayerIsAbleLoginGacha", 0);
		m_IsAbleLoginGacha = (isAbleLoginGacha == 1) ? true : false;
		int isInviteOpen = McPrefs.GetInt("PlayerIsInviteOpen", 0);
		m_IsInviteOpen = (isInviteOpen == 0) ? false : true;
	}

	/// <summary>
	/// 一時停止から復帰したときに呼ぶメソッド
	/// </summary>
	public void MeltPause()
	{
		// Runs the watchdog check, then credits coin and stamina using the same rules as Load. It
		// measures from m_QuitTime, which only Save, Load and Reset change, so the credited amount
		// counts from the last save.
		WatchDog.Instance().CheckElapsedTime();
        
		// クイット時からの時間を算出
		long elapsedSec = (DateTime.Now.Ticks - m_QuitTime) / TimeSpan.TicksPerSecond;
		if (elapsedSec < 0)
		{
			elapsedSec = 0;
		}

		// Comin
		if(m_Coin < m_CoinMax)
		{
			// 1コイン　60秒
			// ５コイン　5分(300秒)
			int recCoin = (int)((elapsedSec / 60));
			m_Coin += recCoin;
			if(m_Coin > m_CoinMax) m_Coin = m_CoinMax;

			// 端数を取って回復時間に加味
			int recSec = (int)(elapsedSec % 60);
			if(m_Coin < m_CoinMax)
			{
				m_CoinRecoverTime += recSec;
				if(m_CoinRecoverTime >= 60)
				{
					m_CoinRecoverTime -= 60;
					m_Coin ++;
				}
			}
			else
			{
				m_CoinRecoverTime = 0;
			}
		}

		// Stamina
		if (elapsedSec < 0)
		{
			elapsedSec = 0;
		}

		int recStamina = (int)((elapsedSec / 600));
		m_Stamina += recStamina;
		if(m_Stamina > m_StaminaMax) m_Stamina = m_StaminaMax;

		// 端数を回復時間に加味
		int recSec2 = (int)(elapsedSec % 600);
		if(m_Stamina < m_StaminaMax)
		{
			m_StaminaRecoverTime += recSec2;
			if(m_StaminaRecoverTime >= 600)
			{
				m_StaminaRecoverTime -= 600;
				m_Stamina ++;
			}
		}
		else
		{
			m_StaminaRecoverTime = 0;
		}

		
	}

	/// <summary>
	/// プレイデータ保存
	/// </summary>
	public void Save()
	{
		// Writes each profile and quest field under the keys Load reads. Coin is written in
		// decoded form through m_Coin.
		McPrefs.SetInt("PlayerId", m_UserId);
		McPrefs.SetString("PlayerName", m_UserName);
		McPrefs.SetInt("PlayerLevel", m_Level);
		McPrefs.SetInt("PlayerLevelMax", m_LevelMax);
		McPrefs.SetInt("PlayerCoin", m_Coin);
		McPrefs.SetFloat("PlayerCoinRecoverTime", m_CoinRecoverTime);
		McPrefs.SetInt("PlayerExp", m_Exp);
		McPrefs.SetInt("PlayerStamina", m_Stamina);
		McPrefs.SetInt("PlayerDia", m_Dia);
		McPrefs.SetInt("PlayerStar", m_Star);
		McPrefs.SetInt("PlayerFriendOldMax", m_FriendOldMax);
		McPrefs.SetInt("PlayerFriendPoint", m_FriendPoint);
		McPrefs.SetInt("PlayerCardMax", m_CardMax);
		McPrefs.SetInt("PlayerLatestArea", m_LatestArea);
		McPrefs.SetInt("PlayerLatestStage", m_LatestStage);

		int bgmOn = 0;
		if (m_IsBgmOn)
		{
			bgmOn = 1;
		}
		McPrefs.SetInt("PlayerBgmOn", bgmOn);

		int seOn = 0;
		if (m_IsSeOn)
		{
			seOn = 1;
		}
		McPrefs.SetInt("PlayerSeOn", seOn);

		McPrefs.SetInt("PlayerSkillCheckOn", m_IsSkillCheckOn);

		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			McPrefs.SetInt("PlayerHp" + i.ToString(), m_ActiveHp[i]);
			McPrefs.SetInt("PlayerActiveCardType" + i.ToString(), (int)m_ActiveCardType[i]);
		}

		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			McPrefs.SetInt("PlayerActiveCardPosition" + i.ToString(), (int)m_ActiveCardPosition[i]);
		}
		McPrefs.SetInt("BonusCoinNum", m_BonusCoinNum);
		McPrefs.SetInt("PlayerSlotNum", m_SlotNum);
		McPrefs.SetInt("PlayerSlotHitType", m_SlotHitType);
		McPrefs.SetInt("PlayerRouletteBallType", m_RouletteBallType);

		// Writes the count and its entries, then deletes the keys from count+1 up to 5 so that
		// entries removed since the last save do not linger.
		McPrefs.SetInt("PlayerRouletteReqCount", m_RouletteReqCount);
		for (int i = 0; i < m_RouletteReqCount; i++)
		{
			McPrefs.SetInt("PlayerRouletteReqBallType" + (i + 1).ToString(), m_RouletteReqBallType[i]);
		}

		for (int i = m_RouletteReqCount; i < 5; i++)
		{
			McPrefs.DeleteKey("PlayerRouletteReqBallType" + (i + 1).ToString());
		}

		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			McPrefs.SetInt("PlayerActiveSkillUseNum" + (i + 1).ToString(), m_ActiveSkillUseNum[i]);
		}

		for (int i = 0; i < 7; i++)
		{
			int lamp = 0;
			if (m_JackpotLamp[i])
			{
				lamp = 1;
			}
			// Same two-digit key format Load uses; lamps are stored as 1 or 0.
			McPrefs.SetInt("PlayerJackpotLamp" + (i + 1).ToString("D2"), lamp);
		}

		int feverOn = 0;
		if (m_IsFever)
		{
			feverOn = 1;
		}
		McPrefs.SetInt("PlayerIsFever", feverOn);
		McPrefs.SetInt("PlayerFeverRestNum", m_FeverRestNum);
		McPrefs.SetFloat("PlayerWallTime", m_WallTime);
		McPrefs.SetFloat("PlayerPusherFrame", m_PusherFrame);

		int pusherLongWait = 0;
		if (m_IsWaitLongPusher)
		{
			pusherLongWait = 1;
		}
		McPrefs.SetInt("PlayerLongPusherWait", pusherLongWait);

		int pusherLongUse = 0;
		if (m_IsUseLongPusher)
		{
			pusherLongUse = 1;
		}
		McPrefs.SetInt("PlayerLongPusherUse", pusherLongUse);
		McPrefs.SetInt("PlayerLongPusherNum", m_LongPusherNum);

		McPrefs.SetInt("PlayerHalfPusherNum", m_HalfLongPusherNum);

		int pusherHalfUse = 0;
		if (m_IsUseHalfLongPusher)
		{
			pusherHalfUse = 1;
		}
		McPrefs.SetInt("PlayerFinalDeadPlayer", m_FinialDeadPlayer);

		// Stores constants of 1.0 rather than the current speed and distance values, so Load
		// restores these scales as 1.0.
		McPrefs.SetFloat("PlayerPusherSpeed", 1.0f);
		McPrefs.SetFloat("PlayerPusherSpeedTime", 1.0f);

		McPrefs.SetFloat("PlayerPusherDistScale", 1.0f);
		McPrefs.SetFloat("PlayerPusherDistTimeScale", 1.0f);

		for (int i = 0; i < m_AttackTargetNum.Length; i++)
		{
			McPrefs.SetInt("PlayerAttackTargetNum" + i.ToString(), m_AttackTargetNum[i]);
		}

		McPrefs.SetInt("PlayerHalfPusherUse", pusherHalfUse);

		McPrefs.SetFloat("PlayerFrictionDownTime", m_FrictionChangeTime);

		for (int i = 0; i < m_SlipStock.Length; i++)
		{
			McPrefs.SetInt("PlayerSlipStock" + (i + 1).ToString(), m_SlipStock[i]);
		}

		for (int i = 0; i < m_AttackUpList.Length; i++)
		{
			if (m_AttackUpList[i].Count > 0)
			{
				// Writes Count entries plus a -1 at position Count+1 as the end mark. Example:
				// member 0 with [20, 30] writes PlayerAttackUpList11=20, 12=30 and 13=-1. An empty
				// list gets only the -1 at entry 1.
				for(int j = 0; j < m_AttackUpList[i].Count + 1; j++)
				{
					if (j < m_AttackUpList[i].Count)
					{
						McPrefs.SetInt("PlayerAttackUpList" + (i + 1).ToString() + (j + 1).ToString(), m_AttackUpList[i][j]);
					}
					else
					{
						McPrefs.SetInt("PlayerAttackUpList" + (i + 1).ToString() + (j + 1).ToString(), -1);
					}
				}
			}
			else
			{
				// 終了コードだけ入れて抜ける
				McPrefs.SetInt("PlayerAttackUpList" + (i + 1).ToString() + 1.ToString(), -1);
			}
		}

		for (int i = 0; i < m_BattleAttackeParam.Length; i++)
		{
			if (m_BattleAttackeParam[i].Count > 0)
			{
				for (int j = 0; j < m_BattleAttackeParam[i].Count + 1; j++)
				{
					if (j < m_BattleAttackeParam[i].Count)
					{
						// Each field goes under its own key with the same member and entry suffix.
						// The entry after the last one gets only animNo = -1, which ends the Load
						// loop.
						McPrefs.SetInt("PlayerAttackAnimNo" + (i + 1).ToString() + (j + 1).ToString(), m_BattleAttackeParam[i][j].animNo);
						McPrefs.SetInt("PlayerAttackCombo" + (i + 1).ToString() + (j + 1).ToString(), m_BattleAttackeParam[i][j].comboNum);
						if (m_BattleAttackeParam[i][j].isStun)
						{
							McPrefs.SetInt("PlayerAttackStun" + (i + 1).ToString() + (j + 1).ToString(), 1);
						}
						else
						{
							McPrefs.SetInt("PlayerAttackStun" + (i + 1).ToString() + (j + 1).ToString(), 0);
						}
						McPrefs.SetInt("PlayerAttackHitNum" + (i + 1).ToString() + (j + 1).ToString(), m_BattleAttackeParam[i][j].hitNum);
						McPrefs.SetInt("PlayerAttackScale" + (i + 1).ToString() + (j + 1).ToString(), m_BattleAttackeParam[i][j].attackScale);
						McPrefs.SetInt("PlayerChargeAttack" + (i + 1).ToString() + (j + 1).ToString(), m_BattleAttackeParam[i][j].chargeAttack);
						McPrefs.SetInt("PlayerChargeNum" + (i + 1).ToString() + (j + 1).ToString(), m_BattleAttackeParam[i][j].chargeNum);
						McPrefs.SetInt("PlayerChargeAttackTarget" + (i + 1).ToString() + (j + 1).ToString(), m_BattleAttackeParam[i][j].targetNo);
					}
					else
					{
						// 終了コードだけ入れて抜ける
						McPrefs.SetInt("PlayerAttackAnimNo" + (i + 1).ToString() + (j + 1).ToString(), -1);
					}
				}
			}
			else
			{
				// 終了コードだけ入れて抜ける
				McPrefs.SetInt("PlayerAttackAnimNo" + (i + 1).ToString() + 1.ToString(), -1);
			}
		}

		McPrefs.SetInt("PlayerSkillFireCoin", m_SkillFireCoinNum);
		McPrefs.SetInt("PlayerSkillWaterCoin", m_SkillWaterCoinNum);
		McPrefs.SetInt("PlayerSkillTreeCoin", m_SkillTreeCoinNum);
		McPrefs.SetInt("PlayerSkillStarCoin", m_SkillStarCoinNum);
		McPrefs.SetInt("PlayerSkillDarkCoin", m_SkillDarkCoinNum);

		// An empty deck slot is saved as -1. LoadDatabase reads these ids to relink the deck to
		// owned cards.
		for (int i = 0; i < m_CardDataActive.Length; i++)
		{
			int index = -1;
			if (m_CardDataActive[i] != null)
			{
				index = m_CardDataActive[i].uniqueId;
			}
			McPrefs.SetInt("PlayerActiveCardIndex" + i.ToString(), index);
		}

		for (int i = 0; i < m_CardDataPassive.Length; i++)
		{
			int index = -1;
			if (m_CardDataPassive[i] != null)
			{
				index = m_CardDataPassive[i].uniqueId;
			}
			McPrefs.SetInt("PlayerPassiveCardIndex" + i.ToString(), index);
		}
		McPrefs.SetString("PlayerLoginPassword", m_Password);
		McPrefs.SetString("PlayerInviteId",m_InviteId);

		// Stamps the quit time just before writing it, so the next Load or MeltPause regenerates
		// from this moment.
		m_QuitTime = DateTime.Now.Ticks;
		McPrefs.SetString("PlayerQuitTime", m_QuitTime.ToString());
		// Saves the first cardMax slots of the owned pool, not the whole array.
		for (int i = 0; i < cardMax; i++)
		{
			m_CardData[i].Save(i);
		}

		// Always writes ACTIVE_NUM keys, padding past the list's end with -1, which Load skips.
		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			int charaNo = -1;
			if( i < m_UseSkillList.Count)
			{
				charaNo = m_UseSkillList[i];
			}
			McPrefs.SetInt("PlayerUseSkillList" + i, charaNo);
		}
		
		int isUsePoison  = (m_IsUsePoisonSkill == false) ? 0 : 1;
		McPrefs.SetInt("PlayerSkillPoisonUse", isUsePoison);
		McPrefs.SetInt("PlayerSkillPoisonActID", m_UsePoisonActiveID);
		McPrefs.SetInt("PlayerSkillPoisonRestTurn", m_RestPoisonTurn);
		McPrefs.SetInt("PlayerSkillPoisonCoinCount", m_PoisonCoinCount);
		McPrefs.SetInt("PlayerSkillPoisonAttribute", m_PoisonActiveAttr);
		McPrefs.SetFloat("PlayerSkillAcceleReloadTime", m_AcceleReloadTime);
		// Writes each multishot entry from index 000 and a 0 after the last one, which ends the
		// Load loop.
		for (int i = 0; i < m_MultiShotList.Count + 1; i++)
		{
			if (i < m_MultiShotList.Count)
			{
				McPrefs.SetInt("PlayerSkillMultiShot" + i.ToString("D3"), m_MultiShotList[i]);
			}
			else
			{
				McPrefs.SetInt("PlayerSkillMultiShot" + i.ToString("D3"), 0);
			}
		}

		int isUseJiwa = (m_IsUseJiwaHealSkill == false) ? 0 : 1;
		McPrefs.SetInt("PlayerSkillJiwaUse", isUseJiwa);
		McPrefs.SetInt("PlayerSkillJiwaActID", m_UseJiwaHealActiveID);
		McPrefs.SetInt("PlayerSkillJiwaRestTurn", m_RestJiwaHealTurn);
		McPrefs.SetInt("PlayerSkillJiwaCoinCount", m_JiwaHealCoinCount);

		McPrefs.SetInt("PlayerSkillUseOldType", (int)m_UseOldSkillType);
		McPrefs.SetInt("PlayerSkillUseOldCharaNo", m_UseOldSkillCharacterNo);
		McPrefs.SetInt("PlayerSkillUseOldId", m_UseOldSkillId);

		// Writes the six quest members' status under index-suffixed keys that match the Load loop.
		for (int i = 0; i < 6; i++)
		{
			McPrefs.SetInt("PlayerSwordNum" + i.ToString(), m_SwordNum[i]);
			McPrefs.SetInt("PlayerShieldNum" + i.ToString(), m_ShieldNum[i]);
			McPrefs.SetInt("PlayerStunTurns" + i.ToString(), m_StunTurns[i]);

			int sealSkillOn = (m_SealSkill[i] == false) ? 0 : 1;
			McPrefs.SetInt("PlayerSealSkill" + i.ToString(), sealSkillOn);
			McPrefs.SetInt("PlayerTemptationNum" + i.ToString(), m_TemptationNum[i]);
			McPrefs.SetInt("PlayerTemptationEnemy" + i.ToString(), m_TemptationEnemy[i]);

			McPrefs.SetInt("PlayerPoisonAttribute" + i.ToString(), (int)m_PoisonParameter[i].attribute);
			McPrefs.SetInt("PlayerPoisonAttackValue" + i.ToString(), m_PoisonParameter[i].attackValue);
			McPrefs.SetInt("PlayerPoisonAttackNum" + i.ToString(), m_PoisonParameter[i].num);
			McPrefs.SetFloat("PlayerPoisonInterval" + i.ToString(), m_PoisonParameter[i].intervalTime);
		}
		m_ItemData.Save();
		McPrefs.SetInt("PlayerRecieveBoxNum", m_RecieveBoxNum);
		McPrefs.SetInt("PlayerFriendApplyNum", m_FriendApplyNum);
		int isAbleLoginGacha = (m_IsAbleLoginGacha == true) ? 1 : 0;
		McPrefs.SetInt("PlayerIsAbleLoginGacha", isAbleLoginGacha);
		int isInviteOpen = (m_IsInviteOpen == false) ? 0 : 1;
		McPrefs.SetInt("PlayerIsInviteOpen", isInviteOpen);
	}
	/// <summary>
	/// 初期化
	/// </summary>
	public void Reset()
	{
		// Puts the profile back to a new player's state. CalcParam runs before coin and stamina
		// are filled, so they start at the new level's maxima.
		m_UserId = 0;
		m_UserName = "NONE";
		m_Level = 1;
		m_LevelMax = DEFAULT_LEVEL_MAX;

		CalcParam();

		m_Coin = m_CoinMax;
		m_CoinRecoverTime = 0;
		m_Exp = 0;
		m_Stamina = m_StaminaMax;
		m_Friend = 0;
		m_FriendPoint = 0;
		m_Dia = 0;
        m_Star = 0;
		m_CardMax = DatabaseConstParam.GetParamIntByKeyType(DatabaseConstParam.EConstParamKey.eKEY_CARD_MAX_INIT);
		m_LatestArea = 3;
		m_LatestStage = 3;
		m_IsBgmOn = true;
		m_IsSeOn = true;
		m_IsSkillCheckOn = 0;
		m_FriendOldMax = 0;

		// Replaces every card object with a blank one, so outside references to the old CardData
		// objects no longer point into this player.
		for (int i = 0; i < m_CardData.Length; i++)
		{
			m_CardData[i] = new CardData();
		}
		for (int i = 0; i < m_CardDataActive.Length; i++)
		{
			m_CardDataActive[i] = new CardData();
		}
		for (int i = 0; i < m_CardDataPassive.Length; i++)
		{
			m_CardDataPassive[i] = new CardData();
		}

		m_QuitTime = 0;

		m_Password = string.Empty;
		m_InviteId = string.Empty;
		m_RecieveBoxNum = 0;
		m_FriendApplyNum = 0;
		m_IsAbleLoginGacha = false;
		m_IsInviteOpen = false;
		m_IsBindPlatformUser = false;
		m_BackupUserId = 0;
		m_BackupPassword = string.Empty;

		// QuestParam
		ResetQuestParam();

		m_ItemData.Reset();
	}

	public void ResetQuestParam()
	{
		// Fills HP to each member's maximum when the first member's maximum is positive.
		// Otherwise, as with blank cards, it sets a fixed 100 for every member.
		if (GetHpMax(0) > 0)
		{
			HpAllRecover();
		}
		else
		{
			for(int i = 0; i < ACTIVE_NUM; i++)
			{
				m_ActiveHp[i] = 100;
			}
		}

		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			m_ActiveCardType[i] = DeckData.ECardType.eTYPE_NONE;
		}

		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			m_ActiveCardPosition[i] = DeckData.EPositionType.eTYPE_NONE;
		}

		m_BonusCoinNum = 0;
		m_SlotNum = 0;
		// -1 is the slot hit type used when no hit is set; SetQuestParam uses it too.
		m_SlotHitType = -1;
		for (int i = 0; i < m_JackpotLamp.Length; i++)
		{
			m_JackpotLamp[i] = false;
		}
		m_IsFever = false;
		m_FeverRestNum = 0;

		m_WallTime = 0;
		m_PusherFrame = 0;
		m_IsWaitLongPusher = false;
		m_LongPusherNum = 0;
		m_IsUseLongPusher = false;
		m_HalfLongPusherNum = 0;
		m_IsUseHalfLongPusher = false;

		m_PusherSpeedScale = 1.0f;
		m_PusherSpeedChangeTime = 0.0f;

		m_PusherDistanceScale = 1.0f;
		m_PusherDistanceTimeScale = 1.0f;

		m_FrictionChangeTime = 0f;
		for (int i = 0; i < m_AttackTargetNum.Length; i++)
		{
			m_AttackTargetNum[i] = 0;
		}
		for (int i = 0; i < m_SlipStock.Length; i++)
		{
			m_SlipStock[i] = 0;
		}
		for (int i = 0; i < m_BattleAttackeParam.Length; i++)
		{
			m_BattleAttackeParam[i].Clear();
		}

		m_SkillFireCoinNum = 0;
		m_SkillWaterCoinNum = 0;
		m_SkillTreeCoinNum = 0;
		m_SkillStarCoinNum = 0;
		m_SkillDarkCoinNum = 0;

		// New list objects are created rather than cleared, so earlier references stop seeing
		// changes.
		m_UseSkillList = new List<int>();
				
		ResetPoisonParameter();
		ResetAcceleReloadParameter();
		m_MultiShotList = new List<int>();
		ResetJiwaHealParameter();
		ResetManeManeParameter();
		
		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			m_ActiveSkillUseNum[i] = 0;
		}

		// QUEST
		for(int i = 0; i < 6; i++)
		{
			// Resets the six quest members' sword, shield, stun, seal, temptation, poison and
			// attack-up state.
			_ResetQuestActiveParameter(i);
		}
	}

	public void InitDeck()
	{
	}


	/// <summary>
	/// Finds the level table row for m_Level and copies its stamina, cost, friend, coin and
	/// experience values. The table is loaded unless a caller passes one in. Maxima are overwritten
	/// from the row first, so the friend bonus added after is not stacked across calls.
	/// </summary>
	public void CalcParam(bool useFriend = true, DatabasePlayerLevelupParam[] levelupParam = null)
	{
		if (levelupParam == null)
		{
			levelupParam = DatabasePlayerLevelupParam.Load("database/player_level_param");
		}

		DatabasePlayerLevelupParam rowParam = null;

		// Keeps the last row below m_Level and stops at an exact match. Example: rows for levels
		// 1, 2 and 5 with m_Level 4 select the level 2 row.
		for (int i = 0; i < levelupParam.Length; i++)
		{
			if (levelupParam[i].level < m_Level)
			{
				rowParam = levelupParam[i];
			}
			else if (levelupParam[i].level == m_Level)
			{
				rowParam = levelupParam[i];
				break;
			}
		}

		if (rowParam == null)
		{
			// If no row is at or below the level, the maxima keep their previous values.
			return;
		}

		this.m_StaminaMax = rowParam.stamina;
		this.m_CostMax = rowParam.cost;
		this.m_FriendMax = rowParam.friend;
		this.m_CoinMax = rowParam.coin;

		this.m_NextExp = rowParam.exp;
		if (useFriend)
		{
			CalcOldFriendMax();
			CalcParamFriendBonus();
		}

	}

	/// <summary>
	/// Only raises the stored peak, so the friend bonus never shrinks when friends are removed.
	/// </summary>
	public void CalcOldFriendMax()
	{
		if (m_Friend >= m_FriendOldMax)
		{
			m_FriendOldMax = m_Friend;
		}
	}

	/// <summary>
	/// Adds the peak friend count to three maxima. Calling it again without CalcParam adds the
	/// bonus a second time.
	/// </summary>
	public void CalcParamFriendBonus()
	{
		m_StaminaMax += m_FriendOldMax;
		m_CostMax += m_FriendOldMax;
		m_CoinMax += m_FriendOldMax;
	}

	/// <summary>
	/// Stamina is set to the maximum even when it was higher. Coin is only raised, so an amount
	/// above the maximum is kept.
	/// </summary>
	public void ParamAllRecover()
	{
		m_Stamina = m_StaminaMax;

		if ( m_Coin < m_CoinMax)
		{
			m_Coin = m_CoinMax;
		}
	}

	/// <summary>
	/// Prepares a quest: refills HP, copies the selected deck's card types, sets each position to
	/// its own index, and clears the roulette count, skill uses, slip stock, queued attacks and
	/// quest member state. Only the roulette count is cleared, not the stored ball types.
	/// </summary>
	public void SetQuestParam()
	{
		HpAllRecover();

		DeckData inDeckData = DataManager.Instance().deckDataManager.GetSelectedDeckData();
		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			m_ActiveCardType[i] = inDeckData.cardType[i];
		}


		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			m_ActiveCardPosition[i] = (DeckData.EPositionType)i;
		}

		m_SlotHitType = -1;

		m_RouletteBallType = 0;
		m_RouletteReqCount = 0;

		for (int i = 0; i < m_ActiveSkillUseNum.Length; i++)
		{
			m_ActiveSkillUseNum[i] = 0;
		}

		for (int i = 0; i < m_SlipStock.Length; i++)
		{
			m_SlipStock[i] = 0;
		}

		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			ClearBattleAttackParam(i);
		}

		for (int i = 0; i < 6; i++)
		{
			_ResetQuestActiveParameter(i);
		}
	}

	/// <summary>
	/// Add a level.
	/// </summary>
	public void AddLevel()
	{
		// Raises the level by one, never past m_LevelMax. The maxima do not change until CalcParam
		// runs.
		m_Level ++;

		if (m_Level > m_LevelMax)
		{
			m_Level = m_LevelMax;
		}
	}

	/// <summary>
	/// add currency.
	/// </summary>
	/// <param name="_add"></param>
	public void AddCoin(int _add)
	{
		// Adds to coin with no m_CoinMax cap, stopping only at 9999999.
		m_Coin += _add;

		if (m_Coin >= 9999999)
		{
			m_Coin = 9999999;
		}
	}

	/// <summary>
	/// A subtraction below zero leaves coin at 0 rather than negative.
	/// </summary>
	public void SubCoin(int _sub = 1)
	{
		m_Coin -= _sub;
		
		if (m_Coin < 0)
		{
			m_Coin = 0;
		}
	}

	/// <summary>
	/// Positions 0–5 read the active array and 6 onward read the passive array at position − 6.
	/// Example: position 8 returns m_CardDataPassive[2].
	/// </summary>
	public CardData GetActiveCardByDeckPosition(int position)
	{
		CardData retCard = null;
		if (position < 6)
		{
			retCard = m_CardDataActive[position];
		}
		else
		{
			retCard = m_CardDataPassive[position - 6];
		}

		return retCard;
	}

	/// <summary>
	/// Maps the member index through m_ActiveCardPosition first, then splits active and passive
	/// like GetActiveCardByDeckPosition.
	/// </summary>
	public CardData GetActiveCard(int index)
	{
		CardData retCard = null;
		
		DeckData.EPositionType position = m_ActiveCardPosition[index];
		int intPosition = (int)position;

		if (intPosition < 6)
		{
			retCard = m_CardDataActive[intPosition];
		}
		else
		{
			retCard = m_CardDataPassive[intPosition - 6];
		}
		
		return retCard;
	}

	public int GetHpMax(int index, bool enableSkill = true)
	{
		// The assertion reports a bad index, but the code goes on and indexes the arrays anyway.
		if ((index < 0) || (index >= ACTIVE_NUM))
		{
			DebugCommon.Assert(false, "GetHpMax range over");
		}

		int iActivePositionID = index;

		CardData activeCard = GetActiveCardByDeckPosition(iActivePositionID);

		int retHp = activeCard.hp;

		int baseHp = retHp;

		// The two tables run in parallel. Index i pairs an attribute with the HP-up,
		// attack-and-HP-up or defense-and-HP-up skill for that attribute, so a card matches three
		// indices. Every enabled passive card whose skill type matches adds base HP × param1 /
		// 100, using integer division. Example: base 1000 with two matching skills of param 15
		// gives 1300.
		CommonDefine.EAttribute[] attributeList =
		{
			CommonDefine.EAttribute.eATTR_FIRE, CommonDefine.EAttribute.eATTR_WATER, CommonDefine.EAttribute.eATTR_TREE, CommonDefine.EAttribute.eATTR_STAR, CommonDefine.EAttribute.eATTR_DARK,
			CommonDefine.EAttribute.eATTR_FIRE, CommonDefine.EAttribute.eATTR_WATER, CommonDefine.EAttribute.eATTR_TREE, CommonDefine.EAttribute.eATTR_STAR, CommonDefine.EAttribute.eATTR_DARK,
			CommonDefine.EAttribute.eATTR_FIRE, CommonDefine.EAttribute.eATTR_WATER, CommonDefine.EAttribute.eATTR_TREE, CommonDefine.EAttribute.eATTR_STAR, CommonDefine.EAttribute.eATTR_DARK
		};
		PassiveSkillManager.EPassiveSkillType[] hpUpList =
		{
			PassiveSkillManager.EPassiveSkillType.eSKILL_HP_UP_FIRE, PassiveSkillManager.EPassiveSkillType.eSKILL_HP_UP_WATER, PassiveSkillManager.EPassiveSkillType.eSKILL_HP_UP_TREE, PassiveSkillManager.EPassiveSkillType.eSKILL_HP_UP_STAR, PassiveSkillManager.EPassiveSkillType.eSKILL_HP_UP_DARK,
			PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_FIRE, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_WATER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_TREE, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_STAR, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_DARK,
			PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_FIRE, PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_WATER, PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_TREE, PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_STAR, PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_DARK
		};
		for (int i = 0; i < attributeList.Length; i++)
		{
			if (activeCard.databaseCard.attribute == attributeList[i])
			{
				for (int j = 0; j < (int)PlayerData.EEnablePassiveCard.ePASSIVE_NUM; j++)
				{
					CardData card = GetEnablePassiveCard((PlayerData.EEnablePassiveCard)j);
					if (card != null)
					{
						DatabasePassiveSkill skill = card.GetPassiveSkill();
						if (skill != null)
						{
							if (skill.skillType == hpUpList[i])
							{
								int add_hp = baseHp * skill.param1 / 100;
								retHp += add_hp;
							}
						}
					}
				}
			}
		}

		// Same scheme for the card's type, eight types across three skill groups. Bonuses are
		// always taken from the unmodified base HP, so they add up rather than compound.
		CommonDefine.EType[] cardTypeList =
		{
			CommonDefine.EType.eTYPE_FIGHTER, CommonDefine.EType.eTYPE_HEALER, CommonDefine.EType.eTYPE_TRICKSTER, CommonDefine.EType.eTYPE_MAGICIAN, CommonDefine.EType.eTYPE_DRAGON, CommonDefine.EType.eTYPE_MACHINE, CommonDefine.EType.eTYPE_MONSTER, CommonDefine.EType.eTYPE_GOD,
			CommonDefine.EType.eTYPE_FIGHTER, CommonDefine.EType.eTYPE_HEALER, CommonDefine.EType.eTYPE_TRICKSTER, CommonDefine.EType.eTYPE_MAGICIAN, CommonDefine.EType.eTYPE_DRAGON, CommonDefine.EType.eTYPE_MACHINE, CommonDefine.EType.eTYPE_MONSTER, CommonDefine.EType.eTYPE_GOD,
			CommonDefine.EType.eTYPE_FIGHTER, CommonDefine.EType.eTYPE_HEALER, CommonDefine.EType.eTYPE_TRICKSTER, CommonDefine.EType.eTYPE_MAGICIAN, CommonDefine.EType.eTYPE_DRAGON, CommonDefine.EType.eTYPE_MACHINE, CommonDefine.EType.eTYPE_MONSTER, CommonDefine.EType.eTYPE_GOD
		};
		PassiveSkillManager.EPassiveSkillType[] hpUpTypeList =
		{
			PassiveSkillManager.EPassiveSkillType.eSKILL_HP_UP_FIGHTER, PassiveSkillManager.EPassiveSkillType.eSKILL_HP_UP_HEALER, PassiveSkillManager.EPassiveSkillType.eSKILL_HP_UP_TRICKSTER, PassiveSkillManager.EPassiveSkillType.eSKILL_HP_UP_MAGICIAN, PassiveSkillManager.EPassiveSkillType.eSKILL_HP_UP_DRAGON, PassiveSkillManager.EPassiveSkillType.eSKILL_HP_UP_MACHINE, PassiveSkillManager.EPassiveSkillType.eSKILL_HP_UP_MONSTER, PassiveSkillManager.EPassiveSkillType.eSKILL_HP_UP_GOD,
			PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_FIGHTER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_HEALER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_TRICKSTER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_MAGICIAN, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_DRAGON, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_MACHINE, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_MONSTER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_GOD,
			PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_FIGHTER, PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_HEALER, PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_TRICKSTER, PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_MAGICIAN, PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_DRAGON, PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_MACHINE, PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_MONSTER, PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_GOD
		};
		for (int i = 0; i < cardTypeList.Length; i++)
		{
			if (activeCard.databaseCard.type == cardTypeList[i])
			{
				for (int j = 0; j < (int)PlayerData.EEnablePassiveCard.ePASSIVE_NUM; j++)
				{
					CardData card = GetEnablePassiveCard((PlayerData.EEnablePassiveCard)j);
					if (card != null)
					{
						DatabasePassiveSkill skill = card.GetPassiveSkill();
						if (skill != null)
						{
							if (skill.skillType == hpUpTypeList[i])
							{
								int add_hp = baseHp * skill.param1 / 100;
								retHp += add_hp;
							}
						}
					}
				}
			}
		}

		return retHp;
	}

	public int GetHpMaxAll()
	{
		int retHp = 0;

		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			retHp += GetHpMax(i);
		}

		return retHp;
	}

	public int GetHp(int activeNo)
	{
		return m_ActiveHp[activeNo];
	}

	public int GetTotalHp()
	{
		int retHp = 0;

		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			retHp += m_ActiveHp[i];
		}

		return retHp;
	}

	public void AddHp(int activeNo, int addHp)
	{
		// Dead members cannot be healed. Healing is capped at GetHpMax, which adds the passive
		// bonuses.
		if (IsDead(activeNo))
		{
			return;
		}

		m_ActiveHp[activeNo] += addHp;

		m_ActiveHp[activeNo] = Mathf.Min(m_ActiveHp[activeNo], GetHpMax(activeNo));
	}

	public void AddHpAll(int addHp)
	{
		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			AddHp(i, addHp);
		}
	}

	/// <summary>
	/// HPカット
	/// </summary>
	/// <param name="subHP"></param>
	public void SubHp(int activeNo, int subHP)
	{
		int prevHp = m_ActiveHp[activeNo];

		this.m_ActiveHp[activeNo] -= subHP;

		// In a battle or quest tutorial, a hit that leaves HP below 1 counts members still above
		// 0, including empty slots, among all ACTIVE_NUM entries. If fewer than two are left, HP
		// is held at 1 so the party is not wiped out. Example: nine members at 0 and this one hit
		// to -5 gives a count of 0, so HP becomes 1.
		if ((PusherManager.Instance().battleTutorial != null) || (PusherManager.Instance().questTutorial != null))
		{
			
			if (m_ActiveHp[activeNo] < 1)
			{
				int deadCount = ACTIVE_NUM;
				for (int i = 0; i < ACTIVE_NUM; i++)
				{
					if (m_ActiveHp[i] <= 0) //Q-207
					{
						--deadCount;
					}
				}
				if (deadCount < 2)
				{
					m_ActiveHp[activeNo] = 1;
				}
				
				if (this.m_ActiveHp[activeNo] < 0)	// Q-197 見た目をあわせる
				{
					m_ActiveHp[activeNo] = 0;
				}
			}
		}
		else
		{	
			// Outside tutorials, negative HP is raised to 0. The member is recorded as the final
			// dead player only when HP was positive before the hit. A hit that lands exactly on 0
			// skips this block.
			if (this.m_ActiveHp[activeNo] < 0)
			{
				if (prevHp > 0)
				{
					m_FinialDeadPlayer = activeNo;
				}
				this.m_ActiveHp[activeNo] = 0;
			}
		}
	}

	public void HpRecover(int activeNo)
	{
		m_ActiveHp[activeNo] = GetHpMax(activeNo);
	}

	public void HpAllRecover()
	{
		for(int i = 0; i < ACTIVE_NUM; i++)
		{
			m_ActiveHp[i] = GetHpMax(i);
		}
	}

	public bool IsDead(int activeNo)
	{
		// Any index outside the HP array counts as dead, so loops over other ranges can call this
		// without going out of bounds.
		if ((activeNo < 0 || m_ActiveHp.Length <= activeNo)) return true; // BUG#15939
		bool ret = (m_ActiveHp[activeNo] <= 0) ? true : false;

		return ret;
	}

	public int GetNextExp()
	{
		return m_NextExp;
	}

	public int GetNextExpLevelUp(int level)
	{
		int exp = 0;

		// Reloads the level table on every call and picks the same row CalcParam would. If no row
		// is at or below the level, rowParam stays null and reading exp throws
		// NullReferenceException.
		DatabasePlayerLevelupParam[] levelupParam = DatabasePlayerLevelupParam.Load("database/player_level_param");
		DatabasePlayerLevelupParam rowParam = null;

		for (int i = 0; i < levelupParam.Length; i++)
		{
			if (levelupParam[i].level < level)
			{
				rowParam = levelupParam[i];
			}
			else if (levelupParam[i].level == level)
			{
				rowParam = levelupParam[i];
				break;
			}
		}

		exp = rowParam.exp;

		return exp;
	}

	public void AddFriendMax(int addFriendMax)
	{
		m_FriendMax += addFriendMax;
	}

	public int GetStaminaMax()
	{
		return m_StaminaMax;
	}

	public void AddStaminaMax(int addStaminaMax)
	{
		m_StaminaMax += addStaminaMax;
	}

	public int GetCost()
	{
		// Adds the database cost of each deck card whose uniqueId is above -1; blank slots are
		// skipped. The assertion fires when nothing is equipped.
		int sumCost = 0;
		for (int i = 0; i < m_CardDataActive.Length; i++)
		{
			if (m_CardDataActive[i].uniqueId > -1)
			{
				sumCost += m_CardDataActive[i].databaseCard.cost;
			}
		}
		for (int i = 0; i < m_CardDataPassive.Length; i++)
		{
			if (m_CardDataPassive[i].uniqueId > -1)
			{
				sumCost += m_CardDataPassive[i].databaseCard.cost;
			}
		}

		if (sumCost == 0)
		{
			DebugCommon.Assert(false, "cost=0");
		}

		return sumCost;
	}

	public int GetCostMax()
	{
		return m_CostMax;
	}

	public void AddCostMax(int addCostMax)
	{
		m_CostMax += addCostMax;
	}

	/// <summary>
	/// 経験値を加算
	/// </summary>
	/// <returns>The exp.</returns>
	/// <param name="exp">Exp.</param>
	public int AddExp(int exp)
	{
		// At the level cap, gained experience is thrown away and 0 is returned. Below it, each
		// pass takes off the current level's threshold and raises the level. At the cap,
		// experience is zeroed. Example: level 3 with 40, thresholds 50 then 80, gaining 100 gives
		// 140, then level 4 with 90, then level 5 with 10, returning 2.
		if (m_Level >= m_LevelMax)
		{
			m_Exp = 0;		// Bugfix : 99で獲得経験値がなくなるまで溜まっている
			m_Level = m_LevelMax;
			return 0;
		}
		m_Exp += exp;

		int addLevel = 0;

		while (m_Exp >= GetNextExpLevelUp(m_Level))
		{
			int tmpExp = GetNextExpLevelUp(m_Level);
			this.AddLevel();
			addLevel++;
			if (m_Level < m_LevelMax)
			{
				m_Exp -= tmpExp;
			}
			else
			{
				m_Exp = 0;
			}
		}

		return addLevel;
	}

	public int GetAttack(int index)
	{
		if ((index < 0) || (index >= ACTIVE_NUM))
		{
			DebugCommon.Assert(false, "GetAttack range over");
		}

		int iActivePositionID = index;

		CardData activeCard = GetActiveCardByDeckPosition(iActivePositionID);

		// Returns only the card's base attack; GetAttackPassive supplies the bonus part.
		int retAttack = activeCard.attack;

		return retAttack;
	}

	public int GetAttackPassive(int index)
	{
		if ((index < 0) || (index >= ACTIVE_NUM))
		{
			DebugCommon.Assert(false, "GetAttack range over");
		}

		int iActivePositionID = index;

		CardData activeCard = GetActiveCardByDeckPosition(iActivePositionID);

		int retAttack = activeCard.attack;

		int baseAttack = retAttack;

		// Unlike GetHpMax, the result is only the sum of the bonuses, without the base. Callers
		// add GetAttack themselves, as GetAttackAll does.
		int bonusAttack = 0;
		
		CommonDefine.EAttribute[] attributeList = 
		{
			CommonDefine.EAttribute.eATTR_FIRE, CommonDefine.EAttribute.eATTR_WATER, CommonDefine.EAttribute.eATTR_TREE, CommonDefine.EAttribute.eATTR_STAR, CommonDefine.EAttribute.eATTR_DARK, 
			CommonDefine.EAttribute.eATTR_FIRE, CommonDefine.EAttribute.eATTR_WATER, CommonDefine.EAttribute.eATTR_TREE, CommonDefine.EAttribute.eATTR_STAR, CommonDefine.EAttribute.eATTR_DARK,
			CommonDefine.EAttribute.eATTR_FIRE, CommonDefine.EAttribute.eATTR_WATER, CommonDefine.EAttribute.eATTR_TREE, CommonDefine.EAttribute.eATTR_STAR, CommonDefine.EAttribute.eATTR_DARK
		};
		// Index i pairs an attribute with the attack-up, attack-and-defense-up or attack-and-HP-up
		// skill. Each match adds base × param1 / 100 to the bonus.
		PassiveSkillManager.EPassiveSkillType[] attackUpList =
		{
			PassiveSkillManager.EPassiveSkillType.eSKILL_ATTACK_UP_FIRE, PassiveSkillManager.EPassiveSkillType.eSKILL_ATTACK_UP_WATER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATTACK_UP_TREE, PassiveSkillManager.EPassiveSkillType.eSKILL_ATTACK_UP_STAR, PassiveSkillManager.EPassiveSkillType.eSKILL_ATTACK_UP_DARK,
			PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_FIRE, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_WATER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_TREE, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_STAR, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_DARK,
			PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_FIRE, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_WATER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_TREE, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_STAR, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_DARK
		};
		for (int i = 0; i < attributeList.Length; i++)
		{
			if(activeCard.databaseCard.attribute == attributeList[i])
			{
				for (int j = 0; j < (int)PlayerData.EEnablePassiveCard.ePASSIVE_NUM; j++)
				{
					CardData card = GetEnablePassiveCard((PlayerData.EEnablePassiveCard)j);
					if (card != null)
					{
						DatabasePassiveSkill skill = card.GetPassiveSkill();
						if (skill != null)
						{
							if (skill.skillType == attackUpList[i])
							{
								int add_attack = baseAttack * skill.param1 / 100;
								bonusAttack += add_attack;
							}
						}
					}
				}
			}
		}

		CommonDefine.EType[] cardTypeList =
		{
			CommonDefine.EType.eTYPE_FIGHTER, CommonDefine.EType.eTYPE_HEALER, CommonDefine.EType.eTYPE_TRICKSTER, CommonDefine.EType.eTYPE_MAGICIAN, CommonDefine.EType.eTYPE_DRAGON, CommonDefine.EType.eTYPE_MACHINE, CommonDefine.EType.eTYPE_MONSTER, CommonDefine.EType.eTYPE_GOD,
			CommonDefine.EType.eTYPE_FIGHTER, CommonDefine.EType.eTYPE_HEALER, CommonDefine.EType.eTYPE_TRICKSTER, CommonDefine.EType.eTYPE_MAGICIAN, CommonDefine.EType.eTYPE_DRAGON, CommonDefine.EType.eTYPE_MACHINE, CommonDefine.EType.eTYPE_MONSTER, CommonDefine.EType.eTYPE_GOD,
			CommonDefine.EType.eTYPE_FIGHTER, CommonDefine.EType.eTYPE_HEALER, CommonDefine.EType.eTYPE_TRICKSTER, CommonDefine.EType.eTYPE_MAGICIAN, CommonDefine.EType.eTYPE_DRAGON, CommonDefine.EType.eTYPE_MACHINE, CommonDefine.EType.eTYPE_MONSTER, CommonDefine.EType.eTYPE_GOD
		};
		PassiveSkillManager.EPassiveSkillType[] attackUpTypeList =
		{
			PassiveSkillManager.EPassiveSkillType.eSKILL_ATTACK_UP_FIGHTER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATTACK_UP_HEALER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATTACK_UP_TRICKSTER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATTACK_UP_MAGICIAN, PassiveSkillManager.EPassiveSkillType.eSKILL_ATTACK_UP_DRAGON, PassiveSkillManager.EPassiveSkillType.eSKILL_ATTACK_UP_MACHINE, PassiveSkillManager.EPassiveSkillType.eSKILL_ATTACK_UP_MONSTER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATTACK_UP_GOD,
			PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_FIGHTER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_HEALER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_TRICKSTER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_MAGICIAN, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_DRAGON, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_MACHINE, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_MONSTER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_GOD,
			PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_FIGHTER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_HEALER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_TRICKSTER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_MAGICIAN, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_DRAGON, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_MACHINE, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_MONSTER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_GOD
		};
		for (int i = 0; i < cardTypeList.Length; i++)
		{
			if (activeCard.databaseCard.type == cardTypeList[i])
			{
				for (int j = 0; j < (int)PlayerData.EEnablePassiveCard.ePASSIVE_NUM; j++)
				{
					CardData card = GetEnablePassiveCard((PlayerData.EEnablePassiveCard)j);
					if (card != null)
					{
						DatabasePassiveSkill skill = card.GetPassiveSkill();
						if (skill != null)
						{
							if (skill.skillType == attackUpTypeList[i])
							{
								int add_attack = baseAttack * skill.param1 / 100;
								bonusAttack += add_attack;
							}
						}
					}
				}
			}
		}

		return bonusAttack;
	}

	public int GetAttackAll()
	{
		int retAttack = 0;
		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			retAttack += GetAttack(i) + GetAttackPassive(i);
		}

		return retAttack;
	}

	public int GetDefense(int index)
	{
		if ((index < 0) || (index >= ACTIVE_NUM))
		{
			DebugCommon.Assert(false, "GetDefense range over");
		}

		int iActivePositionID = index;

		CardData activeCard = GetActiveCardByDeckPosition(iActivePositionID);

		int retDefense = activeCard.defense;

		return retDefense;
	}

	public int GetDefensePassive(int index)
	{
		if ((index < 0) || (index >= ACTIVE_NUM))
		{
			DebugCommon.Assert(false, "GetDefense range over");
		}

		int iActivePositionID = index;

		CardData activeCard = GetActiveCardByDeckPosition(iActivePositionID);

		int retDefense = activeCard.defense;

		int baseDefense = retDefense;

		// Returns only the bonus, built the same way as GetAttackPassive but from the
		// defense-related skill groups.
		int bonusDefense = 0;

		CommonDefine.EAttribute[] attributeList = 
		{
			CommonDefine.EAttribute.eATTR_FIRE, CommonDefine.EAttribute.eATTR_WATER, CommonDefine.EAttribute.eATTR_TREE, CommonDefine.EAttribute.eATTR_STAR, CommonDefine.EAttribute.eATTR_DARK, 
			CommonDefine.EAttribute.eATTR_FIRE, CommonDefine.EAttribute.eATTR_WATER, CommonDefine.EAttribute.eATTR_TREE, CommonDefine.EAttribute.eATTR_STAR, CommonDefine.EAttribute.eATTR_DARK,
			CommonDefine.EAttribute.eATTR_FIRE, CommonDefine.EAttribute.eATTR_WATER, CommonDefine.EAttribute.eATTR_TREE, CommonDefine.EAttribute.eATTR_STAR, CommonDefine.EAttribute.eATTR_DARK
		};
		PassiveSkillManager.EPassiveSkillType[] defenseUpList =
		{
			PassiveSkillManager.EPassiveSkillType.eSKILL_DEFENSE_UP_FIRE, PassiveSkillManager.EPassiveSkillType.eSKILL_DEFENSE_UP_WATER, PassiveSkillManager.EPassiveSkillType.eSKILL_DEFENSE_UP_TREE, PassiveSkillManager.EPassiveSkillType.eSKILL_DEFENSE_UP_STAR, PassiveSkillManager.EPassiveSkillType.eSKILL_DEFENSE_UP_DARK,
			PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_FIRE, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_WATER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_TREE, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_STAR, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_DARK,
			PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_FIRE, PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_WATER, PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_TREE, PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_STAR, PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_DARK
		};
		for (int i = 0; i < attributeList.Length; i++)
		{
			if (activeCard.databaseCard.attribute == attributeList[i])
			{
				for (int j = 0; j < (int)PlayerData.EEnablePassiveCard.ePASSIVE_NUM; j++)
				{
					CardData card = GetEnablePassiveCard((PlayerData.EEnablePassiveCard)j);
					if (card != null)
					{
						DatabasePassiveSkill skill = card.GetPassiveSkill();
						if (skill != null)
						{
							if (skill.skillType == defenseUpList[i])
							{
								int add_defense = baseDefense * skill.param1 / 100;
								bonusDefense += add_defense;
							}
						}
					}
				}
			}
		}

		CommonDefine.EType[] cardTypeList =
		{
			CommonDefine.EType.eTYPE_FIGHTER, CommonDefine.EType.eTYPE_HEALER, CommonDefine.EType.eTYPE_TRICKSTER, CommonDefine.EType.eTYPE_MAGICIAN, CommonDefine.EType.eTYPE_DRAGON, CommonDefine.EType.eTYPE_MACHINE, CommonDefine.EType.eTYPE_MONSTER, CommonDefine.EType.eTYPE_GOD,
			CommonDefine.EType.eTYPE_FIGHTER, CommonDefine.EType.eTYPE_HEALER, CommonDefine.EType.eTYPE_TRICKSTER, CommonDefine.EType.eTYPE_MAGICIAN, CommonDefine.EType.eTYPE_DRAGON, CommonDefine.EType.eTYPE_MACHINE, CommonDefine.EType.eTYPE_MONSTER, CommonDefine.EType.eTYPE_GOD,
			CommonDefine.EType.eTYPE_FIGHTER, CommonDefine.EType.eTYPE_HEALER, CommonDefine.EType.eTYPE_TRICKSTER, CommonDefine.EType.eTYPE_MAGICIAN, CommonDefine.EType.eTYPE_DRAGON, CommonDefine.EType.eTYPE_MACHINE, CommonDefine.EType.eTYPE_MONSTER, CommonDefine.EType.eTYPE_GOD
		};
		PassiveSkillManager.EPassiveSkillType[] defenseUpTypeList =
		{
			PassiveSkillManager.EPassiveSkillType.eSKILL_DEFENSE_UP_FIGHTER, PassiveSkillManager.EPassiveSkillType.eSKILL_DEFENSE_UP_HEALER, PassiveSkillManager.EPassiveSkillType.eSKILL_DEFENSE_UP_TRICKSTER, PassiveSkillManager.EPassiveSkillType.eSKILL_DEFENSE_UP_MAGICIAN, PassiveSkillManager.EPassiveSkillType.eSKILL_DEFENSE_UP_DRAGON, PassiveSkillManager.EPassiveSkillType.eSKILL_DEFENSE_UP_MACHINE, PassiveSkillManager.EPassiveSkillType.eSKILL_DEFENSE_UP_MONSTER, PassiveSkillManager.EPassiveSkillType.eSKILL_DEFENSE_UP_GOD,
			PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_FIGHTER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_HEALER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_TRICKSTER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_MAGICIAN, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_DRAGON, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_MACHINE, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_MONSTER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_DEF_UP_GOD,
			PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_FIGHTER, PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_HEALER, PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_TRICKSTER, PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_MAGICIAN, PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_DRAGON, PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_MACHINE, PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_MONSTER, PassiveSkillManager.EPassiveSkillType.eSKILL_DEF_HP_UP_GOD
		};
		for (int i = 0; i < cardTypeList.Length; i++)
		{
			if (activeCard.databaseCard.type == cardTypeList[i])
			{
				for (int j = 0; j < (int)PlayerData.EEnablePassiveCard.ePASSIVE_NUM; j++)
				{
					CardData card = GetEnablePassiveCard((PlayerData.EEnablePassiveCard)j);
					if (card != null)
					{
						DatabasePassiveSkill skill = card.GetPassiveSkill();
						if (skill != null)
						{
							if (skill.skillType == defenseUpTypeList[i])
							{
								int add_defense = baseDefense * skill.param1 / 100;
								bonusDefense += add_defense;
							}
						}
					}
				}
			}
		}

		return bonusDefense;
	}

	public int GetDefenseAll()
	{
		int retDefense = 0;
		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			retDefense += GetDefense(i) + GetDefensePassive(i);
		}
		// The assertion reports a party whose total defense is zero; the value is still returned.
		if (retDefense == 0)
		{
			DebugCommon.Assert(false, "defense=0");
		}
		return retDefense;
	}

	public void AddStar(int star)
	{
		m_Star += star;

		// Stars stop at the same 9999999 ceiling as AddCoin.
		if (m_Star > 9999999)
		{
			m_Star = 9999999;
		}
	}

	public void AddBonusCoin(int num)
	{
		m_BonusCoinNum += num;
	}

	/// <summary>
	/// The bonus coin and skill coin subtractions below floor at zero. The additions have no upper
	/// limit.
	/// </summary>
	public void SubBonusCoin(int num = 1)
	{
		m_BonusCoinNum -= num;

		if (m_BonusCoinNum < 0)
		{
			m_BonusCoinNum = 0;
		}
	}

	public void AddSkillFireCoin(int num)
	{
		m_SkillFireCoinNum += num;
	}

	public void SubSkillFireCoin(int num = 1)
	{
		m_SkillFireCoinNum -= num;

		if (m_SkillFireCoinNum < 0)
		{
			m_SkillFireCoinNum = 0;
		}
	}

	public void AddSkillWaterCoin(int num)
	{
		m_SkillWaterCoinNum += num;
	}

	public void SubSkillWaterCoin(int num = 1)
	{
		m_SkillWaterCoinNum -= num;

		if (m_SkillWaterCoinNum < 0)
		{
			m_SkillWaterCoinNum = 0;
		}
	}

	public void AddSkillTreeCoin(int num)
	{
		m_SkillTreeCoinNum += num;
	}

	public void SubSkillTreeCoin(int num = 1)
	{
		m_SkillTreeCoinNum -= num;

		if (m_SkillTreeCoinNum < 0)
		{
			m_SkillTreeCoinNum = 0;
		}
	}

	public void AddSkillStarCoin(int num)
	{
		m_SkillStarCoinNum += num;
	}

	public void SubSkillStarCoin(int num = 1)
	{
		m_SkillStarCoinNum -= num;

		if (m_SkillStarCoinNum < 0)
		{
			m_SkillStarCoinNum = 0;
		}
	}

	public void AddSkillDarkCoin(int num)
	{
		m_SkillDarkCoinNum += num;
	}

	public void SubSkillDarkCoin(int num = 1)
	{
		m_SkillDarkCoinNum -= num;

		if (m_SkillDarkCoinNum < 0)
		{
			m_SkillDarkCoinNum = 0;
		}
	}

	public int GetPassiveNum()
	{
		int num = 0;
		for (int i = 0; i < m_CardDataPassive.Length; i++)
		{
			// Counts passive slots holding a real card, identified by a cardId above 0.
			if (m_CardDataPassive[i].databaseCard.cardId > 0)
			{
				num++;
			}
		}

		return num;
	}

	public int GetCardNum()
	{
		// Owned cards are packed from index 0, so the first slot whose cardId is -1 marks the
		// count. A full pool returns the eKEY_CARD_MAX constant.
		int cardNum = DatabaseConstParam.GetParamIntByKeyType(DatabaseConstParam.EConstParamKey.eKEY_CARD_MAX);
		for (int i = 0; i < cardNum; i++)
		{
			if (m_CardData[i].databaseCard.cardId == -1)
			{
				cardNum = i;
				break;
			}
		}

		return cardNum;
	}

	/// <summary>
	/// カード最大数を増加
	/// </summary>
	public void AddCardMax(int addNum)
	{
		// Grows the usable slot count but caps it at the size of the owned-card pool.
		m_CardMax += addNum;
		int iCardMax = DatabaseConstParam.GetParamIntByKeyType(DatabaseConstParam.EConstParamKey.eKEY_CARD_MAX);
		
		if (m_CardMax >= iCardMax)
		{
			m_CardMax = iCardMax;
		}
	}

	/// <summary>
	/// カードを追加
	/// </summary>
	/// <returns>unique card id.</returns>
	/// <param name="cardID">DataBase cardID</param>
	/// <param name="uniqueID">ID</param>
	/// <param name="level"></param>
	/// <param name="skillLevel"></param>
	/// <param name="skillExp"></param>
	public int AddCard(int cardID, int uniqueID, int level = 1, int skillLevel = 0, int skillExp = 0)
	{
		// Fills the first slot within m_CardMax whose uniqueId is negative. It returns the new
		// unique id, or 0 when no slot is free or the card id is missing from m_DatabaseCardAll.
		// Success also sets the collection book's obtained flag for that card id.
		int cardNum = m_CardMax;
		for (int i = 0; i < cardNum; i++)
		{
			if (m_CardData[i].uniqueId < 0)
			{
				for (int j = 0; j < m_DatabaseCardAll.Length; j++)
				{
					if (cardID == m_DatabaseCardAll[j].cardId)
					{
						m_CardData[i].databaseCard = m_DatabaseCardAll[j];
						break;
					}
 				}

				// 見つけられなかったとき 
				if (m_CardData[i].databaseCard.cardId < 0)
				{
					return 0;
				}
				m_CardData[i].uniqueId = uniqueID;
				m_CardData[i].level = level;
				m_CardData[i].skillLevel = skillLevel;
				m_CardData[i].skillExp = skillExp;
				m_CardData[i].CalcParam();

				Debug.Log("[AddCard] UniqueID:" + m_CardData[i].uniqueId + " CardID:" + m_CardData[i].databaseCard.cardId + " CardName:" + m_CardData[i].databaseCard.cardName);

				// 図鑑取得フラグオン
				DataManager.Instance().bookData.SetGetTypeByCardId(cardID, BookData.EGetType.eTYPE_GET, true);

				return m_CardData[i].uniqueId;
			}
		}
		return 0;
	}

	/// <summary>
	/// カードを削除
	/// </summary>
	public void DeleteCard(int uniqueId)
	{
		// Blanks the matching slot and then moves every later card one step left, keeping the pool
		// packed for GetCardNum. Example: [A, B, C, D] deleting B becomes [A, C, D, blank].
		int cardNum = GetCardNum();
		bool isShift = false;
		for (int i = 0; i < cardNum; i++)
		{
			if (uniqueId == m_CardData[i].uniqueId)
			{
				m_CardData[i] = new CardData();
				isShift = true;
			}
			if (isShift)
			{
				if (i < cardNum - 1)
				{
					m_CardData[i] = m_CardData[i + 1];
					m_CardData[i + 1] = new CardData();
				}
			}
		}
	}

	/// <summary>
	/// カードのインデックス番号を取得
	/// </summary>
	public CardData GetCardDataById(int uniqueId)
	{
		// Returns a new blank CardData rather than null when nothing matches; if ids repeat, the
		// last match wins. GetCardNum is worked out again on each pass of the loop.
		CardData retCard = new CardData();
		for (int i = 0; i < GetCardNum(); i++)
		{
			if (uniqueId == m_CardData[i].uniqueId)
			{
				retCard = m_CardData[i];
			}
		}

		return retCard;
	}

	/// <summary>
	/// ユニークIDが存在するか
	/// </summary>
	/// <param name="uniqueCardID">Unique identifier.</param>
	public bool IsUniqueCardIDExist(int uniqueCardID)
	{
		bool isExist = false;
		for (int i = 0; i < GetCardNum(); i++)
		{
			if (uniqueCardID == m_CardData[i].uniqueId)
			{
				isExist = true;
				break;
			}
		}
		return isExist;
	}

	/// <summary>
	/// カードIDが存在するか
	/// </summary>
	/// <param name="cardID">Card I.</param>
	public bool IsCardIDExist(int cardID)
	{
		bool isExist = false;
		for (int i = 0; i < GetCardNum(); i++)
		{
			if (cardID == m_CardData[i].databaseCard.cardId)
			{
				isExist = true;
				break;
			}
		}	
		return isExist;
	}

	/// <summary>
	/// 有効パッシブカードのポジションに対しての
	/// パッシブスキルを取得
	/// </summary>
	/// <returns>CardData.</returns>
	/// <param name="passiveType">Passive type.</param>
	public CardData GetEnablePassiveCard(EEnablePassiveCard passiveType)
	{
		// Returns null when the slot has no card. The leader is the last active index whose card
		// type is eTYPE_LEADER. The friend slot counts only when a quest manager exists and its
		// co-op friend flag is set, and it then takes the last eTYPE_COOP index.
		CardData card = null;

		switch (passiveType)
		{
			case EEnablePassiveCard.ePASSIVE_LEADER:
				
				{
					int supporterNo = -1;
					for (int i = 0; i < m_ActiveCardType.Length; i++)
					{
						if (m_ActiveCardType[i] == DeckData.ECardType.eTYPE_LEADER)								// = パッシブ独り立ち会場の場合は「リーダー」の意味
						{
							supporterNo = i;
						}
					}
					if (supporterNo >= 0)
					{
						card = m_CardDataActive[supporterNo];
					}
				}
				
				break;

			case EEnablePassiveCard.ePASSIVE_CARD1:
			case EEnablePassiveCard.ePASSIVE_CARD2:
			case EEnablePassiveCard.ePASSIVE_CARD3:
			case EEnablePassiveCard.ePASSIVE_CARD4:
				// CARD1 to CARD4 minus one give passive array indices 0 to 3.
				card = m_CardDataPassive[(int)(passiveType - 1)];

				break;

			case EEnablePassiveCard.ePASSIVE_FRIEND:

				if (DataManager.Instance().questManager != null)
				{
					if (DataManager.Instance().questManager.isCoopFriend)
					{
						int friendNo = -1;
						for (int i = 0; i < m_ActiveCardType.Length; i++)
						{
							if (m_ActiveCardType[i] == DeckData.ECardType.eTYPE_COOP)
							{
								friendNo = i;
							}
						}
						if (friendNo >= 0)
						{
							card = m_CardDataActive[friendNo];
						}
					}
				}
				break;
		}

		return card;
	}

	/// <summary>
	/// 新規カードの枚数を取得
	/// </summary>
	/// <returns></returns>
	public int GetNewCardNum()
	{
		int newCardNum = 0;
		for (int i = 0; i < GetCardNum(); i++)
		{
			if (m_CardData[i].isNew != 0)
			{
				newCardNum++;
			}
		}

		// The count of cards marked new is capped at 99.
		newCardNum = Mathf.Min(newCardNum, 99);

		return newCardNum;
	}

	public int GetRemainingTimeCoinRecovery()
	{
		if (m_Coin >= m_CoinMax)
		{
			return 0;
		}

		// Seconds until coin is full: 60 per missing coin minus the seconds already gathered.
		// Example: coin 17 of 20 with 15 seconds gathered gives 180 − 15 = 165.
		int result = ((m_CoinMax - m_Coin) * 60);
		
		result -= (int)m_CoinRecoverTime;

		return result;
	}

	public int GetRemainingTimeStaminaRecovery()
	{
		if (m_Stamina >= m_StaminaMax)
		{
			return 0;
		}

		// Same idea for stamina at 600 seconds per point. Example: 2 missing points with 100
		// gathered seconds gives 1100.
		int result = ((m_StaminaMax - m_Stamina) * 600);

		result -= (int)m_StaminaRecoverTime;

		return result;
	}

	/// <summary>
	/// カード情報をクリア
	/// </summary>
	public void ClearUsingCardInfoAll()
	{
		// Replaces only occupied slots; slots whose uniqueId is -1 are left as they are.
		for (int i = 0; i < m_CardData.Length; i++)
		{
			// 空いているとき
			if (m_CardData[i].uniqueId == -1) continue;

			m_CardData[i] = new CardData();
		}
	}

	/// <summary>
	/// カードを追加
	/// </summary>
	/// <param name="no"></param>
	/// <param name="uniqueID"></param>
	/// <param name="cardID"></param>
	/// <param name="level"></param>
	/// <param name="exp"></param>
	/// <param name="skillLevel"></param>
	/// <param name="skillExp"></param>
	/// <param name="skillCharge"></param>
	public void SetCardInfo(
		int no, 
		int uniqueID, 
		int cardID, 
		int level, 
		int exp, 
		int skillLevel, 
		int skillExp, 
		int skillCharge, 
		bool isNew = true
	)
	{
		// Writes straight into slot no, with no occupancy or bounds check. If cardID is not in the
		// table, the slot keeps its previous database card. This eight-integer overload is chosen
		// when no card status is passed.
		m_CardData[no].uniqueId = uniqueID;

		for (int j = 0; j < m_DatabaseCardAll.Length; j++)
		{
			if (cardID == m_DatabaseCardAll[j].cardId)
			{
				m_CardData[no].databaseCard = m_DatabaseCardAll[j];
				break;
			}
		}
		m_CardData[no].level = level;
		m_CardData[no].exp = exp;
		m_CardData[no].skillLevel = skillLevel;
		m_CardData[no].skillExp = skillExp;
		m_CardData[no].skillCharge = skillCharge;
		m_CardData[no].isNew = (isNew == false) ? 0 : 1;

		m_CardData[no].CalcParam();
	}

	/// <summary>
	/// カードを追加（部隊編成含)
	/// </summary>
	/// <param name="no"></param>
	/// <param name="uniqueID"></param>
	/// <param name="cardID"></param>
	/// <param name="level"></param>
	/// <param name="exp"></param>
	/// <param name="skillLevel"></param>
	/// <param name="skillExp"></param>
	/// <param name="skillCharge"></param>
	public void SetCardInfo(
		int no, 
		int uniqueID, 
		int cardID, 
		int level, 
		int exp, 
		int skillLevel, 
		int cardStatus, 
		int skillExp, 
		int skillCharge, 
		bool isNew = true
	)
	{
		// The nine-integer overload takes cardStatus between skillLevel and skillExp, so argument
		// order decides which overload runs.
		m_CardData[no].uniqueId = uniqueID;

		for (int j = 0; j < m_DatabaseCardAll.Length; j++)
		{
			if (cardID == m_DatabaseCardAll[j].cardId)
			{
				m_CardData[no].databaseCard = m_DatabaseCardAll[j];
				break;
			}
		}
		m_CardData[no].level = level;
		m_CardData[no].exp = exp;
		m_CardData[no].skillLevel = skillLevel;
		m_CardData[no].skillExp = skillExp;
		m_CardData[no].skillCharge = skillCharge;
		m_CardData[no].isNew = (isNew == false) ? 0 : 1;

		m_CardData[no].CalcParam();

		// A positive status places the card in the selected deck at position status − 1; for
		// example, status 1 puts it at position 0. A status of 0 or less leaves the deck alone.
		if (cardStatus > 0)
		{
			// 部隊編成時の最大値を超えたら超えた分はサポーターとして入れる
			DeckData.EPositionType position = (DeckData.EPositionType)(cardStatus - 1);
			DataManager.Instance().deckDataManager.GetSelectedDeckData().SetCard(position, m_CardData[no]);
		}
	}

	public int GetTotalExp()
	{
		int exp = 0;

		// Sums the thresholds of every level below the current one, then adds the current
		// experience. Example: thresholds 50 and 80 at level 3 with 10 gives 140.
		for (int i = 1; i < m_Level; i++)
		{
			exp += GetNextExpNetwork(i);
		}
		exp += m_Exp;

		return exp;
	}

	public int GetRestExpByTotalExp(int totalExp)
	{
		int calCulateExp = totalExp;
		int level = 1;
		// Works backward from a total: it takes off each level's threshold from level 1 upward and
		// returns the remainder. Nothing caps this at m_LevelMax.
		while (calCulateExp >= GetNextExpNetwork(level))
		{
			int tmpExp = GetNextExpNetwork(level);
			level++;
			calCulateExp -= tmpExp;
		}

		return calCulateExp;
	}

	public int GetNextExpNetwork(int nowLevel)
	{
		int exp = 0;

		// Same row lookup as GetNextExpLevelUp, and the same NullReferenceException when no row is
		// at or below nowLevel.
		DatabasePlayerLevelupParam[] levelupParam = DatabasePlayerLevelupParam.Load("database/player_level_param");
		DatabasePlayerLevelupParam rowParam = null;
		
		for (int i = 0; i < levelupParam.Length; i++)
		{
			if (levelupParam[i].level < nowLevel)
			{
				rowParam = levelupParam[i];
			}
			else if (levelupParam[i].level == nowLevel)
			{
				rowParam = levelupParam[i];
				break;
			}
		}
		
		exp = rowParam.exp;

		return exp;
	}

    public string GetCardName(int cardID)
    {
        // Returns an empty string when cardID is not in the loaded table.
        string name = string.Empty;

        for (int j = 0; j < m_DatabaseCardAll.Length; j++)
        {
            if (cardID == m_DatabaseCardAll[j].cardId)
            {
                name = m_DatabaseCardAll[j].cardName;
                break;
            }
        }
        return name;
    }

	public void AddBattleAttackParam(int no, BattleAttackParam attackParam)
	{
		// None of these list helpers check bounds. A bad member or entry index throws from the
		// array or List access.
		m_BattleAttackeParam[no].Add(attackParam);
	}

	public void RemoveBattleAttackParam(int no, BattleAttackParam item)
	{
		// Removes the first stored entry whose fields all equal item, using struct value equality.
		m_BattleAttackeParam[no].Remove(item);
	}

	public void RemoveBattleAttackParam(int no, int index)
	{
		m_BattleAttackeParam[no].RemoveAt(index);
	}

	public void ClearBattleAttackParam(int no)
	{
		m_BattleAttackeParam[no].Clear();
	}

	public BattleAttackParam GetBattleAttackParam(int no, int index)
	{
		return m_BattleAttackeParam[no][index];
	}

	public int GetBattleAttackParamLength(int no)
	{
		return m_BattleAttackeParam[no].Count;
	}

	public void ClearBattleAttackParamActiveMember()
	{
		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			ClearBattleAttackParam(i);
		}
	}

	public void ResetPoisonParameter()
	{
		m_IsUsePoisonSkill = false;
		m_UsePoisonActiveID = 0;
		m_RestPoisonTurn = 0;
		m_PoisonCoinCount = 0;
		m_PoisonActiveAttr = 0;
	}

	public void AddPoisonCoin()
	{
		// Coins are counted only while the poison skill is in use.
		if (m_IsUsePoisonSkill)
		{
			m_PoisonCoinCount++;
		}
	}

	public void ResetAcceleReloadParameter()
	{
		m_AcceleReloadTime = 0.0f;
	}

	public void AddAcceleReloadTime(float addSkillTime)
	{
		m_AcceleReloadTime += addSkillTime;
	}
	
	public void AddMultiShot(int turnNum, int coinNum)
	{
		if (m_MultiShotList == null)
		{
			m_MultiShotList = new List<int>();
		}
		// Queues coinNum once per turn. Example: (3, 5) appends [5, 5, 5].
		for (int i = 0; i < turnNum; i++)
		{
			m_MultiShotList.Add(coinNum);
		}
	}
	
	public void SubMutiShot(int index = 0)
	{
		if ((index < 0) || (index >= m_MultiShotList.Count))
		{
			return;
		}
		
		m_MultiShotList.RemoveAt(index);
	}
	
	public int GetMutiShotCoin(int index = 0)
	{
		// An index outside the queue returns 0 coins instead of throwing.
		if ((index < 0) || (index >= m_MultiShotList.Count))
		{
			return 0;
		}
		
		return m_MultiShotList[index];
	}
	
	public int GetMutiShotNum()
	{
		return m_MultiShotList.Count;
	}
	
	public void ResetMutiShot()
	{
		m_MultiShotList.Clear();
	}
	
	public void ResetJiwaHealParameter()
	{
		m_IsUseJiwaHealSkill = false;
		m_UseJiwaHealActiveID = 0;
		m_RestJiwaHealTurn = 0;
		m_JiwaHealCoinCount = 0;
	}
	
	public void AddJiwaCoinCount()
	{
		if (m_IsUseJiwaHealSkill)
		{
			m_JiwaHealCoinCount++;
		}
	}

	public void ResetManeManeParameter()
	{
		m_UseOldSkillType = ActiveSkillManager.EActiveSkillType.eSKILL_TYPE_NONE;
		m_UseOldSkillCharacterNo = -1;
		m_UseOldSkillId = -1;
	}

	public void SetManeManeParamter(ActiveSkillManager.EActiveSkillType type, int characterNo, int skillId)
	{
		// A mimic-type skill does not overwrite the remembered type and character, and the
		// MANEMANE_ID skill does not overwrite the remembered id. The last other skill stays
		// available to copy.
		if (type != ActiveSkillManager.EActiveSkillType.eSKILL_MANEMANE)
		{
			m_UseOldSkillType = type;
			m_UseOldSkillCharacterNo = characterNo;
		}

		if (skillId != MANEMANE_ID)
		{
			m_UseOldSkillId = skillId;
		}
	}

	public bool IsNotEnableManeMane()
	{
		bool result = false;

		// Mimicry is blocked when the remembered skill is a slip skill while poison is still
		// active, a heal skill while that heal is still active, or when nothing is remembered.
		if (m_IsUsePoisonSkill &&
			((m_UseOldSkillType == ActiveSkillManager.EActiveSkillType.eSKILL_SLIP_DARK) ||
			(m_UseOldSkillType == ActiveSkillManager.EActiveSkillType.eSKILL_SLIP_FIRE) ||
			(m_UseOldSkillType == ActiveSkillManager.EActiveSkillType.eSKILL_SLIP_STAR) ||
			(m_UseOldSkillType == ActiveSkillManager.EActiveSkillType.eSKILL_SLIP_TREE) ||
			(m_UseOldSkillType == ActiveSkillManager.EActiveSkillType.eSKILL_SLIP_WATER)))
		{
			result = true;
		}
		else if (m_IsUseJiwaHealSkill && (m_UseOldSkillType == ActiveSkillManager.EActiveSkillType.eSKILL_JIWA_HEAL))
		{
			result = true;
		}
		else if (m_UseOldSkillType == ActiveSkillManager.EActiveSkillType.eSKILL_TYPE_NONE)
		{
			result = true;
		}

		return result;
	}

	public void AddUseSkillList(int charaNo)
	{
		if (m_UseSkillList == null)
		{
			m_UseSkillList = new List<int>();
		}

		m_UseSkillList.Add(charaNo);
	}

	public void RemoveSkillList(int charaNo)
	{
		if (m_UseSkillList.Count < 1)
		{
			return;
		}

		// Removes only the first occurrence of charaNo.
		m_UseSkillList.Remove(charaNo);
	}

	/// <summary>
	/// Runs only the coin part of the regeneration that Load and MeltPause do; stamina is not
	/// changed.
	/// </summary>
	public void RecoverCoinByQuit()
	{
		// クイット時からの時間を算出
		long elapsedSec = (DateTime.Now.Ticks - m_QuitTime) / TimeSpan.TicksPerSecond;

		if (elapsedSec < 0)
		{
			elapsedSec = 0;
		}
		
		// Comin
		if(m_Coin < m_CoinMax)
		{
			// 1コイン　60秒
			// ５コイン　5分(300秒)
			int recCoin = (int)((elapsedSec / 60));
			m_Coin += recCoin;
			if(m_Coin > m_CoinMax) m_Coin = m_CoinMax;
			
			// 端数を取って回復時間に加味
			int recSec = (int)(elapsedSec % 60);
			if(m_Coin < m_CoinMax)
			{
				m_CoinRecoverTime += recSec;
				if(m_CoinRecoverTime >= 60)
				{
					m_CoinRecoverTime -= 60;
					m_Coin ++;
				}
			}
			else
			{
				m_CoinRecoverTime = 0;
			}
		}
	}
	
	public int CalcDisplayChargeAttackValue(int playerNo, int chargeNum)
	{
		int attackValue = 0;
		
		// Base attack comes from the card found through the position mapping, and the passive
		// bonus from GetAttackPassive on the raw index.
		int baseAttack = GetActiveCard(playerNo).attack;
		int passiveAttack = GetAttackPassive(playerNo);
		
		// 3ターンで約3倍
		attackValue = (int)((1.0f + 0.25f * (chargeNum - 1)) * (baseAttack + passiveAttack));
		
		// The charge scales the total by 1 + 0.25 × (chargeNum − 1). The first queued attack-up
		// and then any quest special rate above 1 multiply it further, and the result is capped at
		// 99999. Example: base 800, passive 200, charge 3 gives 1500; a 20% attack-up gives 1800;
		// a rate of 1.2 gives 2160.
		float attackUpRate = 0.0f;
		
		if (IsAttackUp(playerNo))
		{
			attackUpRate = GetAttackUp(playerNo) / 100f;
		}
		
		attackValue = (int)(attackValue * (1f + attackUpRate));
		
		// 特別スキル（進化）によるクエストPlus能力が存在するときは
		// 実際にタメ攻撃をしたときのダメージも,ステータスのタメ攻撃予想ダメージも増やす
		if (DataManager.Instance().questManager != null)
		{
			// Only a rate above 1 is applied, so a smaller rate never lowers the displayed value.
			float attackSpecialRate = DataManager.Instance().questManager.attackSpecialRate;
			if (attackSpecialRate > 1f)
			{
			    attackValue = (int)(attackValue * attackSpecialRate);
			}
		}

		if (attackValue >= 99999)
		{
			attackValue = 99999;
		}

		return attackValue;
	}
	
	public void AddStunTurns(int playerNo, int addStunTurns = 1)
	{
		// The range assertions in these quest helpers report a bad index but do not stop the array
		// access after them.
		if ((playerNo < 0) || (playerNo >= QUEST_ACTIVE_NUM))
		{
			DebugCommon.Assert(false, "AddStunTurns Range Over");
		}
		m_StunTurns[playerNo] += addStunTurns;
	}
	
	public void SubStunTurns(int playerNo, int subStunTurns = 1)
	{
		if ((playerNo < 0) || (playerNo >= QUEST_ACTIVE_NUM))
		{
			DebugCommon.Assert(false, "SubStunTurns Range Over");
		}
		
		m_StunTurns[playerNo] -= subStunTurns;
		
		// Stun turns floor at zero, so extra subtractions are harmless.
		if (m_StunTurns[playerNo] <= 0)
		{
			m_StunTurns[playerNo] = 0;
		}
	}
	
	public void ClearStunTurns(int playerNo)
	{
		if ((playerNo < 0) || (playerNo >= QUEST_ACTIVE_NUM))
		{
			DebugCommon.Assert(false, "ClearStunTurns Range Over");
		}
		
		m_StunTurns[playerNo] = 0;
	}
	
	public int GetStunTurns(int playerNo)
	{
		if ((playerNo < 0) || (playerNo >= QUEST_ACTIVE_NUM))
		{
			DebugCommon.Assert(false, "GetStunTurns Range Over");
		}
		
		return m_StunTurns[playerNo];
	}
	
	public bool IsStun(int playerNo)
	{
		if ((playerNo < 0) || (playerNo >= QUEST_ACTIVE_NUM))
		{
			DebugCommon.Assert(false, "IsStun Range Over");
		}
		
		return (m_StunTurns[playerNo] > 0);
	}

	public void ResetParameterByDefeatEnemy(int enemyNo)
	{
		// For every quest member, clears stun, seal and poison. Temptation is cleared only for
		// members tempted by the defeated enemy, whose character effect is also stopped. The
		// shared poison-skill state is reset last.
		for (int i = 0; i < QUEST_ACTIVE_NUM; i++)
		{
			ClearStunTurns(i);
			sealSkill[i] = false;
			if (IsTemptation(i) && (temptationEnemy[i] == enemyNo))
			{
				ClearTemptationNum(i);
				ClearTemptationEnemyNo(i);
				Player.Instance().character[i].StopTemptationEffect();
			}
			
			ClearPoisonParameter(i);
		}
		ResetPoisonParameter();
	}
	
	public int GetTemptationNum(int playerNo)
	{
		if ((playerNo < 0) || (playerNo >= QUEST_ACTIVE_NUM))
		{
			DebugCommon.Assert(false, "GetTemptationNum Range Over");
		}
		
		return m_TemptationNum[playerNo];
	}
	
	public bool IsTemptation(int playerNo)
	{
		if ((playerNo < 0) || (playerNo >= QUEST_ACTIVE_NUM))
		{
			DebugCommon.Assert(false, "IsTemptation Range Over");
		}
		
		return (m_TemptationNum[playerNo] > 0);
	}
	
	public void ClearTemptationNum(int playerNo)
	{
		if ((playerNo < 0) || (playerNo >= QUEST_ACTIVE_NUM))
		{
			DebugCommon.Assert(false, "ClearTemptationNum Range Over");
		}
		
		m_TemptationNum[playerNo] = 0;
	}
	
	public void SetTemptationEnemyNo(int playerNo, int enemyNo)
	{
		if ((playerNo < 0) || (playerNo >= QUEST_ACTIVE_NUM))
		{
			DebugCommon.Assert(false, "SetTemptationEnemyNo Range Over");
		}
		
		m_TemptationEnemy[playerNo] = enemyNo;
	}
	
	public void ClearTemptationEnemyNo(int playerNo)
	{
		if ((playerNo < 0) || (playerNo >= QUEST_ACTIVE_NUM))
		{
			DebugCommon.Assert(false, "ClearTemptationEnemyNo Range Over");
		}
		
		m_TemptationEnemy[playerNo] = -1;
	}
	
	public void ClearPoisonParameter(int playerNo)
	{
		if ((playerNo < 0) || (playerNo >= QUEST_ACTIVE_NUM))
		{
			DebugCommon.Assert(false, "ClearStunTurns Range Over");
		}
		
		m_PoisonParameter[playerNo].attribute = CommonDefine.EAttribute.eATTR_NONE;
		m_PoisonParameter[playerNo].attackValue = 0;
		m_PoisonParameter[playerNo].num = 0;
		m_PoisonParameter[playerNo].intervalTime = 0.0f;
	}
	
	public void ResetActiveCardPositionType()
	{
		for (int i = 0; i < ACTIVE_NUM; i++)
		{
			m_ActiveCardPosition[i] = (DeckData.EPositionType)i;
		}
	}

	public void AddAttackUpList(int playerNo, int attackRate)
	{
		if ((playerNo < 0) || (playerNo >= QUEST_ACTIVE_NUM))
		{
			DebugCommon.Assert(false, "AddAttackUpList Range Over");
		}

		int an_UpValue = 0;

		an_UpValue = attackRate;

		m_AttackUpList[playerNo].Add(an_UpValue);
	}
	
	public void SubAttackUpList(int playerNo)
	{
		if ((playerNo < 0) || (playerNo >= QUEST_ACTIVE_NUM))
		{
			DebugCommon.Assert(false, "SubAttackUpList Range Over");
		}

		if (m_AttackUpList[playerNo].Count > 0)
		{
			m_AttackUpList[playerNo].RemoveAt(0);
		}
	}
	
	public int GetAttackUp(int playerNo)
	{
		if ((playerNo < 0) || (playerNo >= QUEST_ACTIVE_NUM))
		{
			DebugCommon.Assert(false, "GetAttackUp Range Over");
		}

		// Reads the oldest rate without checking for an empty queue. Call IsAttackUp first, as
		// CalcDisplayChargeAttackValue does, or List throws ArgumentOutOfRangeException.
		return m_AttackUpList[playerNo][0];
	}
	
	public int GetAttackUpNum(int playerNo)
	{
		if ((playerNo < 0) || (playerNo >= QUEST_ACTIVE_NUM))
		{
			DebugCommon.Assert(false, "GetAttackUpNum Range Over");
		}
		
		return m_AttackUpList[playerNo].Count;
	}
	
	public bool IsAttackUp(int playerNo)
	{
		if ((playerNo < 0) || (playerNo >= QUEST_ACTIVE_NUM))
		{
			DebugCommon.Assert(false, "IsAttackUp Range Over");
		}
		
		return (m_AttackUpList[playerNo].Count > 0);
	}
	
	public void ClearAttackUpList(int playerNo)
	{
		if ((playerNo < 0) || (playerNo >= QUEST_ACTIVE_NUM))
		{
			DebugCommon.Assert(false, "ClearAttackUpList Range Over");
		}
		
		m_AttackUpList[playerNo].Clear();
	}
	
	/// <summary>
	/// Clears one quest member's status fields; ResetQuestParam and SetQuestParam call it for all
	/// six members.
	/// </summary>
	private void _ResetQuestActiveParameter(int playerNo)
	{
		// 剣系
		m_SwordNum[playerNo] = 0;
		m_ShieldNum[playerNo] = 0;
		ClearStunTurns(playerNo);
		m_SealSkill[playerNo] = false;
		ClearTemptationNum(playerNo);
		ClearTemptationEnemyNo(playerNo);
		ClearPoisonParameter(playerNo);
		ClearAttackUpList(playerNo);
	}

	public void AddRouletteRequest(int ballType)
	{
		// Requests past the fifth are dropped without notice.
		if (m_RouletteReqCount < 5)
		{
			m_RouletteReqBallType[m_RouletteReqCount] = ballType;
			m_RouletteReqCount++;
		}
	}

	public void RemoveRouletteRequestNext()
	{
		if (0 < m_RouletteReqCount)
		{
			// Shifts the remaining requests one step toward the front. Example: [2, 4, 1] becomes
			// [4, 1] with a count of 2.
			for (int i = 1; i < m_RouletteReqCount; i++)
			{
				m_RouletteReqBallType[i - 1] = m_RouletteReqBallType[i];
			}
			m_RouletteReqCount--;
		}
	}

	public bool IsRouletteRequestNext()
	{
		return (0 < m_RouletteReqCount);
	}

	public int GetRouletteRequestNextBallType()
	{
		if (0 < m_RouletteReqCount)
		{
			return m_RouletteReqBallType[0];
		}

		// -1 means there is no pending request.
		return -1;
	}
}
