/*
 * Runs the three-reel bonus slot of the pusher game as a state machine driven once per frame. A
 * stored spin count in player data, capped at five and shown by red lamps, starts a spin; the
 * outcome hit type is drawn first from a weight table, and each reel is then braked in turn until
 * it lands on a picture chosen to show that outcome. Awake picks the stage's normal and fever
 * weight tables and zeroes locked hit types, Start places the reels and lamps, and Update steps
 * through wait, start, reel 1 to 3, hit or miss, and pop, where _PlaySkill turns the hit type into
 * coins or a drop. The drawn result is kept in the quest manager until the spin completes, so an
 * interrupted spin resumes with the same outcome, while Fever swaps the weight table, effects and
 * music.
 */
using UnityEngine;

public class SlotManager : MonoBehaviour {

	/// <summary>
	/// Per-reel stop bookkeeping: every spin start sets all reels to eTYPE_ROLLING, and
	/// GetReelState and _UpdateSlotBrake read these values.
	/// </summary>
	private enum EReelState
	{
		eTYPE_NONE = -1,
		eTYPE_ROLLING,
		eTYPE_STOP,
		eTYPE_FINISH,
		
		eTYPE_NUM
	}
	
	
	//=====================================================================================
	public enum EPictType
	{
		/// <summary>
		/// Each picture's ordinal times 360/ePICT_NUM degrees (360/20 = 18) is the reel angle at
		/// which that picture faces front, so ePICT_SEVEN (19) stops at 342 degrees; inserting or
		/// reordering values moves every stop angle and must match the reel model. ePICT_NONE only
		/// marks a reel whose picture is not chosen yet.
		/// </summary>
		ePICT_NONE = -1,
		ePICT_COIN_BIG,
		ePICT_COIN_50,
		ePICT_COIN_25,
		ePICT_COIN_5,
		ePICT_ORB,
		ePICT_KEY,
		ePICT_CROWN,
		ePICT_WATCH,
		ePICT_SHIELD,
		ePICT_QUESTION,
		ePICT_ROULETTE_BALL,
		ePICT_TREASURE,
		ePICT_BIG_2,
		ePICT_JEM,
		ePICT_PORTION,
		ePICT_COIN_5_3,
		ePICT_COIN_50_2,
		ePICT_COIN_25_2,
		ePICT_COIN_5_2,
		ePICT_SEVEN,
		ePICT_NUM,
	}
	/// <summary>
	/// Outcome of a spin. The ordinal indexes the normal and fever weight arrays, the per-spin copy
	/// and the unlock table's hitId, and it is stored as an int in the quest manager for resuming,
	/// so values must keep their order. Several hit types share one picture; for example all jem
	/// colours show ePICT_JEM.
	/// </summary>
	public enum ESlotHitType
	{
		eTYPE_NONE = -1,
		eTYPE_BLANK,
		eTYPE_SEVEN,
		eTYPE_COIN_5,
		eTYPE_COIN_25,
		eTYPE_COIN_50,
		eTYPE_COIN_FIRE,		// 火コイン
		eTYPE_COIN_WATER,		// 水コイン
		eTYPE_COIN_WIND,		// 風コイン
		eTYPE_COIN_STAR,		// 土コイン
		eTYPE_COIN_DARK,		// 闇コイン
		eTYPE_PORTION_S,
		eTYPE_PORTION_L,
		eTYPE_JEM_RED,
		eTYPE_JEM_BLUE,
		eTYPE_JEM_GREEN,
		eTYPE_JEM_YELLOW,
		eTYPE_JEM_BLACK,
		eTYPE_COIN_BIG,
		eTYPE_TREASURE_UNIT_GREEN,
		eTYPE_TREASURE_UNIT_RED,
		eTYPE_TREASURE_UNIT_GOLD,
		eTYPE_TREASURE_STAR_GREEN,		// デフォルトは☆型スターを進める(青、黄アイテムは星とアイテムの組み合わせにより別にする)
		eTYPE_TREASURE_STAR_RED,		// デフォルトは☆型スターを進める(青、黄アイテムは星とアイテムの組み合わせにより別にする)
		eTYPE_TREASURE_STAR_GOLD,		// デフォルトは☆型スターを進める(青、黄アイテムは星とアイテムの組み合わせにより別にする)
		eTYPE_TREASURE_ITEM_GREEN,
		eTYPE_TREASURE_ITEM_RED,
		eTYPE_ROULETTE_BALL_MOON,
		eTYPE_ROULETTE_BALL_EARTH,
		eTYPE_ROULETTE_BALL_SUN,
		eTYPE_APPLE,
		eTYPE_AMBULANCE,
		eTYPE_SWORD,
		eTYPE_SHEILD,
		eTYPE_WATCH,
		eTYPE_CROWN,
		eTYPE_KEY,
		eTYPE_ORB_RED,
		eTYPE_ORB_GREEN,
		eTYPE_SEVEN_REACH,
		eTYPE_JEM_WHITE,
		
		eTYPE_NUM
	}
	
	/// <summary>
	/// Steps of the slot state machine; _InitSlotState, _ExitSlotState and _UpdateSlotState each
	/// switch over these, so a new step needs a case in all three.
	/// </summary>
	private enum ESlotState
	{
		eSLOT_STATE_NONE = -1,
		eSLOT_WAIT,
		eSLOT_START,
		eSLOT_REEL1,
		eSLOT_REEL2,
		eSLOT_REEL3,
		eSLOT_HIT,
		eSLOT_REEL_UP_777,
		eSLOT_REEL3_777,
		eSLOT_HIT_777,
		eSLOT_POP,
		eSLOT_MISS,
		eSLOT_STATE_NUM
	}
	
	
	/// <summary>
	/// Scene object name that Instance() searches for; the component is only found on an object
	/// with exactly this name.
	/// </summary>
	private const string OBJECT_NAME = "slot_manager";
	
	// SE
	private const string SE_SLOT_HIT = "sound_se_slot_hit";
	private const string SE_777 = "sound_voice_777";			// 777のSE
	private const string SE_777_YOKAN = "sound_se_gacha_yokan";	// 777の予感SE
	
	/// <summary>
	/// Number of reels; Start finds them as "reel1" to "reel3".
	/// </summary>
	public const int SLOT_REEL_NUM = 3;
	/// <summary>
	/// Largest number of stored spins and the number of lamps "redlamp_1" to "redlamp_5";
	/// AddSlotNum caps the count at this value.
	/// </summary>
	private const int SLOT_LAMP_MAX = 5;		// 赤ランプのスロットの数

	private const float REEL_POS_X_OFFSET = 1.7f;		// リールエフェクト発生位置オフセット
	/// <summary>
	/// The Y and Z offsets are added to a reel's position to place the hit flash and spark, and the
	/// Y offset also sets the height of the fever effect.
	/// </summary>
	private const float REEL_POS_Y_OFFSET = 2.0f;		// リールエフェクト発生位置オフセット
	private const float REEL_POS_Z_OFFSET = 3.5f;		// リールエフェクト発生位置オフセット
	
	// ============================================================
	// デバッグ
	private const int DEBUG_SLOT_LOOP_NO		= 5;	// スロットをループさせる
	/// <summary>
	/// Child indices under the game debug parent: the loop entry keeps restarting spins from wait,
	/// and the force-hit entry makes _DecideReel use the hit type number read from entry 8 instead
	/// of the weighted draw.
	/// </summary>
	private const int DEBUG_SLOT_FORCE_HIT		= 6;	// 強制的にHITさせる
	private const int DEBUG_SLOT_FORCE_ITEM_NO	= 8;	// HITさせるアイテムNOを表示
	// スロットのロック
	private const int DEBUG_SET_LOCK		= 0;	// デバッグメニューでロック設定
	private const int DEBUG_LOCK_BIG_COIN	= 1;	// 大コイン
	private const int DEBUG_LOCK_MEAT		= 2;	// 肉
	private const int DEBUG_LOCK_CROWN		= 3;	// クラウン
	private const int DEBUG_LOCK_JACKPOT	= 4;	// ジャックポット
	private const int DEBUG_LOCK_RESCUE		= 5;	// レスキュー
	private const int DEBUG_LOCK_SHIELD		= 6;	// シールド
	private const int DEBUG_LOCK_WATCH		= 7;	// ウォッチ
	private const int DEBUG_LOCK_SWORD		= 8;	// ソード
	// ============================================================



	
	//=====================================================================================
	// 変数
	
	// リール回転のエフェクト
	public Transform m_ReelFlash;
	/// <summary>
	/// Prefabs instantiated once per reel on every hit that is not blank or reach.
	/// </summary>
	public Transform m_ReelSpark; 
	
	/// <summary>
	/// Cached component returned by Instance().
	/// </summary>
	private static SlotManager m_Instance = null;
	
	/// <summary>
	/// Current step; _ExitSlotState sets it to eSLOT_STATE_NONE between the exit and init of a
	/// change.
	/// </summary>
	private ESlotState m_State;
	/// <summary>
	/// Seconds spent in the current step; reset by _InitSlotState and advanced by Time.deltaTime
	/// after each update, so the first update of a step sees 0.
	/// </summary>
	private float m_Frame;
	
	/// <summary>
	/// Reel transforms; each is rotated about X to show a picture.
	/// </summary>
	private Transform[] m_aReel;			// スロットのリール　１，２．３
	private GameObject[] m_aSlotLamp;	// スロットランプ
	/// <summary>
	/// Reel angles in degrees; each step subtracts 360 once the angle passes 360, so it never
	/// exceeds 360.
	/// </summary>
	private float[] m_aReelAngle;			// 現在のリール回転角度
	/// <summary>
	/// Speed in degrees per frame, not per second, so the spin rate follows the frame rate.
	/// </summary>
	private float[] m_aReelSpeed;			// リール回転速度
	/// <summary>
	/// Target picture per reel for the current spin, set by _DecideReel or restored from the quest
	/// manager.
	/// </summary>
	private EPictType[] m_aPictNumber;		// 止まっているリール絵柄
	
	// フィーバー関連
	public Transform m_FeverVfxRes;
	public Transform m_feverFrameVfxRes;
	/// <summary>
	/// Fever effect instances, created at most once by Fever(true) and destroyed when fever ends.
	/// </summary>
	private ParticleSystem m_FeverVfx;
	private ParticleSystem m_FeverFrameVfx;
	/// <summary>
	/// True when the current spin began during fever; Fever(false) returns early unless this is
	/// set, and Fever(true) clears it.
	/// </summary>
	private bool m_IsFeverStart;	// フィーバー状態からスタートしたか
	
	/// <summary>
	/// Points at m_NormalWeight or m_FeverWeight itself rather than a copy; _DecideReel copies it
	/// before zeroing entries for one spin so the tables stay intact.
	/// </summary>
	private int[] m_HitWeight;		// 抽選時の絵柄の重み
	private int[] m_NormalWeight;	// 通常時の重み
	private int[] m_FeverWeight;	// フィーバー時の重み
	/// <summary>
	/// Hit type of the current spin; it decides the 777 path, hit or miss, and the reward in
	/// _PlaySkill.
	/// </summary>
	private ESlotHitType m_HitType;	// ヒット絵柄
	
	/// <summary>
	/// Rolling sound object; hit and 777-hit initialisation stop and destroy it.
	/// </summary>
	GameObject m_SlotRollingSE;
	
	/// <summary>
	/// Player data cached in Awake; slotNum is the stored spin count read by wait, lamps and the
	/// decrement steps.
	/// </summary>
	private PlayerData m_PlayerData;
	
	/// <summary>
	/// Reset to false at each spin start.
	/// </summary>
	private bool[] m_HitReelPos;		// リールが止まる位置に来たか(リール全て止め切ったか)
	/// <summary>
	/// Reset to eTYPE_ROLLING for every reel at each spin start.
	/// </summary>
	private EReelState[] m_HitReelKeep;		// about bug 1213
	
	/// <summary>
	/// Exposes the active weight array itself, so changes made through it alter the table used by
	/// later draws.
	/// </summary>
	public int[] hitWeight { get { return m_HitWeight; } }
	
	private bool m_AllHitEnd = false;
	/// <summary>
	/// Reset to false in Start and at each spin start; only callers outside this class set it
	/// otherwise.
	/// </summary>
	public bool AllHitEnd
	{
		get{return m_AllHitEnd;}
		set{m_AllHitEnd = value;}
	}
	
	private bool m_ReelEffectEnd = false;		// リール回転エフェクトが終了したか
	/// <summary>
	/// Reset to false at each spin start.
	/// </summary>
	public bool ReelEffectEnd { get{ return m_ReelEffectEnd; } }
	

	
	//=====================================================================================
	// 初期化

	/*******************************************************************
	 * 実体取得
	 ******************************************************************/
	public static SlotManager Instance()
	{
		// A destroyed component compares equal to null through UnityEngine.Object's == operator,
		// so after the object is gone the next call searches the scene again.
		if( m_Instance == null )
		{
			GameObject obj = GameObject.Find( OBJECT_NAME );
			if( obj != null )
			{
				// If no object named slot_manager exists, null is returned and nothing is cached,
				// so callers must handle null.
				m_Instance = obj.GetComponent<SlotManager>();
			}
		}
		return m_Instance;
	}

	/*******************************************************************
	 * ドロップオブジェクトタイプからスロットヒットタイプを取得
	 ******************************************************************/
	public static ESlotHitType GetSlotHitTypeByObjectType( DropObjectData.EDropType type )
	{
		// Starts as eTYPE_NONE, so any drop type without a case below maps to no hit type.
		ESlotHitType eRet = ESlotHitType.eTYPE_NONE;
		
		switch( type )
		{
		// Plain coins keep eTYPE_NONE.
		case DropObjectData.EDropType.eDROP_TYPE_COIN:
			break;
		case DropObjectData.EDropType.eDROP_TYPE_COIN_BIG:
			eRet = ESlotHitType.eTYPE_COIN_BIG;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_COIN_FIRE:
			eRet = ESlotHitType.eTYPE_COIN_FIRE;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_COIN_WATER:
			eRet = ESlotHitType.eTYPE_COIN_WATER;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_COIN_WIND:
			eRet = ESlotHitType.eTYPE_COIN_WIND;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_COIN_STAR:
			eRet = ESlotHitType.eTYPE_COIN_STAR;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_COIN_DARK:
			eRet = ESlotHitType.eTYPE_COIN_DARK;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_PORTION_S:
			eRet = ESlotHitType.eTYPE_PORTION_S;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_PORTION_L:
			eRet = ESlotHitType.eTYPE_PORTION_L;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_JEM_RED:
			eRet = ESlotHitType.eTYPE_JEM_RED;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_JEM_BLUE:
			eRet = ESlotHitType.eTYPE_JEM_BLUE;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_JEM_GREEN:
			eRet = ESlotHitType.eTYPE_JEM_GREEN;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_JEM_YELLOW:
			eRet = ESlotHitType.eTYPE_JEM_YELLOW;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_JEM_BLACK:
			eRet = ESlotHitType.eTYPE_JEM_BLACK;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_GREEN:
			eRet = ESlotHitType.eTYPE_TREASURE_UNIT_GREEN;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_RED:
			eRet = ESlotHitType.eTYPE_TREASURE_UNIT_RED;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_GOLD:
			eRet = ESlotHitType.eTYPE_TREASURE_UNIT_GOLD;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_STAR_GREEN:
			eRet = ESlotHitType.eTYPE_TREASURE_STAR_GREEN;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_STAR_RED:
			eRet = ESlotHitType.eTYPE_TREASURE_STAR_RED;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_STAR_GOLD:
			eRet = ESlotHitType.eTYPE_TREASURE_STAR_GOLD;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_COIN_GREEN:
			// Treasure coin boxes, skulls and bombs map to eTYPE_NONE.
			eRet = ESlotHitType.eTYPE_NONE;		// 引っかかった場合は置き換えない
			break;
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_COIN_RED:
			eRet = ESlotHitType.eTYPE_NONE;		// 引っかかった場合は置き換えない
			break;
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_COIN_GOLD:
			eRet = ESlotHitType.eTYPE_NONE;		// 引っかかった場合は置き換えない
			break;
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_ITEM_GREEN:
			eRet = ESlotHitType.eTYPE_TREASURE_ITEM_GREEN;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_ITEM_RED:
			eRet = ESlotHitType.eTYPE_TREASURE_ITEM_RED;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_SKULL:
			eRet = ESlotHitType.eTYPE_NONE;		// 引っかかった場合は置き換えない
			break;
		case DropObjectData.EDropType.eDROP_TYPE_BOMB:
			eRet = ESlotHitType.eTYPE_NONE;		// 引っかかった場合は置き換えない
			break;
		case DropObjectData.EDropType.eDROP_TYPE_ROULETTE_BALL_EARTH:
			eRet = ESlotHitType.eTYPE_ROULETTE_BALL_EARTH;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_ROULETTE_BALL_MOON:
			eRet = ESlotHitType.eTYPE_ROULETTE_BALL_MOON;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_ROULETTE_BALL_SUN:
			eRet = ESlotHitType.eTYPE_ROULETTE_BALL_SUN;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_APPLE:
			eRet = ESlotHitType.eTYPE_APPLE;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_AMBULANCE:
			eRet = ESlotHitType.eTYPE_AMBULANCE;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_SWORD:
			eRet = ESlotHitType.eTYPE_SWORD;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_SHIELD:
			eRet = ESlotHitType.eTYPE_SHEILD;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_WATCH:
			eRet = ESlotHitType.eTYPE_WATCH;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_CROWN:
			eRet = ESlotHitType.eTYPE_CROWN;
			break;
		// All seven jackpot letters map to the single key hit type; _PlaySkill later picks a
		// letter at random.
		case DropObjectData.EDropType.eDROP_TYPE_JP_J:
		case DropObjectData.EDropType.eDROP_TYPE_JP_A:
		case DropObjectData.EDropType.eDROP_TYPE_JP_C:
		case DropObjectData.EDropType.eDROP_TYPE_JP_K:
		case DropObjectData.EDropType.eDROP_TYPE_JP_P:
		case DropObjectData.EDropType.eDROP_TYPE_JP_O:
		case DropObjectData.EDropType.eDROP_TYPE_JP_T:
			eRet = ESlotHitType.eTYPE_KEY;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_ORB_RED:
			eRet = ESlotHitType.eTYPE_ORB_RED;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_ORB_GREEN:
			eRet = ESlotHitType.eTYPE_ORB_GREEN;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_JEM_WHITE:
			eRet = ESlotHitType.eTYPE_JEM_WHITE;
			break;
		}
		
		return eRet;
	}

	/*******************************************************************
	 * Awake
	 ******************************************************************/
	void Awake()
	{
		// Arrays are sized here in Awake, before Start fills the reel and lamp references by name.
		m_State = ESlotState.eSLOT_STATE_NONE;
		m_aReel = new Transform[SLOT_REEL_NUM];
		m_aSlotLamp = new GameObject[SLOT_LAMP_MAX];
		m_aReelAngle = new float[SLOT_REEL_NUM];
		m_aReelSpeed = new float[SLOT_REEL_NUM];
		m_aPictNumber = new EPictType[SLOT_REEL_NUM];

		m_FeverVfx = null;
		m_FeverFrameVfx = null;
		m_IsFeverStart = false;			// フィーバー状態からスタートしたか

		// 重みの読み込み
		DatabaseSlot[] slots = DatabaseSlot.Load( "database/slot" );
		// The current stage's slotId and slotFeverId choose which rows of the slot database supply
		// the normal and fever weights.
		DatabaseStage stage = DataManager.Instance().questManager.questData.databaseStage;

		// The first row whose id matches wins; each weight field is set from that row's hitWeight
		// array.
		for( int i = 0; i < slots.Length; i ++ )
		{
			if( slots[i].id == stage.slotId )
			{
				m_NormalWeight = slots[i].hitWeight;
				break;
			}
		}
		for( int i = 0; i < slots.Length; i ++ )
		{
			if( slots[i].id == stage.slotFeverId )
			{
				m_FeverWeight = slots[i].hitWeight;
				break;
			}
		}

		// Runs before m_HitWeight is assigned so that the normal table it points at already has
		// locked hit types zeroed.
		_UnlockCheck();

		// デフォルトは通常の重み
		m_HitWeight = m_NormalWeight;
		
		// ヒット絵柄情報
		m_HitType = ESlotHitType.eTYPE_BLANK;

		// Weights and player data are fetched through DataManager in Awake, so it must be ready
		// before this component wakes.
		m_PlayerData = DataManager.Instance().playerData;

		// Sized to the reel count; both are reset at each spin start.
		m_HitReelPos = new bool[SLOT_REEL_NUM];
		m_HitReelKeep = new EReelState[SLOT_REEL_NUM];
	}

	// Use this for initialization
	void Start () 
	{
	 	for( int i = 0; i < SLOT_REEL_NUM; i ++ )
		{
			string str = "reel" + (i+1).ToString();
			// Reels are found by name "reel1" to "reel3".
			m_aReel[i] = GameObject.Find( str ).transform;
			
			// 360 / 20 pictures gives 18 degrees per picture; 18 * 19 puts every reel on the seven
			// (342 degrees) before the first spin.
			float angle = 360.0f/(float)EPictType.ePICT_NUM;
			m_aReelAngle[i] = angle*(int)EPictType.ePICT_SEVEN;
			
			Vector3 v = new Vector3( m_aReelAngle[i], 0.0f, 0.0f );
			Quaternion q = Quaternion.Euler( v );
			m_aReel[i].rotation = q;
		}
		
		for( int i = 0; i < SLOT_LAMP_MAX; i ++ )
		{
			string str = "redlamp_" + (i+1).ToString();
			// Lamps start off; _UpdateRedLamp lights them every frame from slotNum.
			m_aSlotLamp[i] = GameObject.Find( str );
			m_aSlotLamp[i].SetActive( false );
		}

		// フィーバー状態だったときの初期化
		if (DataManager.Instance().playerData.isFever)
		{
			// Restores fever after a reload without the banner animation or music change, only
			// swapping weights and creating the effects.
			Fever(true, false, false);
		}

		// チュートリアル中だったら強制的に空にする
		if( PusherManager.Instance().questTutorial != null )
		{
			// While the tutorial reports eSTATE_NONE, the stored spin count and the player's saved
			// hit type are cleared so no spin starts.
			if( PusherQuestTutorial.ETutorialQuestState.eSTATE_NONE == PusherManager.Instance().questTutorial.state )
			{
				m_PlayerData.slotNum = 0;
				m_PlayerData.slotHitType = -1;
			}
		}

		m_AllHitEnd = false;
		// Entering wait last means the first Update can start a spin if slotNum is already above
		// zero.
		_ChangeState( ESlotState.eSLOT_WAIT );
	}
	
	/*******************************************************************
	 * Update
	 ******************************************************************/
	void Update () 
	{
		// The state machine runs first so the lamps show the spin count after any decrement made
		// in the same frame.
		_UpdateSlotState();
		_UpdateRedLamp();
	}
	
	/*******************************************************************
	 * スロット加算
	 ******************************************************************/
	public void AddSlotNum()
	{
		// Each call stores one more spin; the count is clamped so it never exceeds the five lamps,
		// e.g. 5 stays 5.
		m_PlayerData.slotNum ++;
		
		if( m_PlayerData.slotNum > SLOT_LAMP_MAX )
		{
			m_PlayerData.slotNum = SLOT_LAMP_MAX;
		}
	}
	
	/*******************************************************************
	 * 指定した位置のリールが停止可能な状態かどうか
	 ******************************************************************/
	public bool GetReelState( int pos )
	{
		// True only when the reel at pos is still rolling and no other reel is in the stop state;
		// count must reach SLOT_REEL_NUM - 1 = 2. Example: pos 1 with reels 0 and 2 both rolling
		// gives count 2 and true; if reel 0 were stopped count would be 1 and the result false. A
		// pos outside 0 to 2 throws when indexing.
		bool bRet = false;
		
		if( EReelState.eTYPE_ROLLING == m_HitReelKeep[pos] )
		{
			int count = 0;
			for( int i = 0; i < SLOT_REEL_NUM; i ++ )
			{
				if( i != pos )
				{
					if( EReelState.eTYPE_STOP != m_HitReelKeep[i] )
					{
						count ++;
						if( count >= SLOT_REEL_NUM - 1)		// 自分以外が止められていなければ進行可能
						{
							bRet = true;
						}
					}
				}
			}
		}
		
		return bRet;
	}

	/*******************************************************************
	 * フィーバー制御
	 ******************************************************************/
	public void Fever(bool isFever, bool playAnimation = true, bool isChangeBgm = true)
	{
		// Fever(true) is called from Start for a restored fever and may be called by other code;
		// Fever(false) is called when a spin misses.
		if (isFever)
		{
			// Later draws use the fever table until Fever(false) restores the normal one.
			m_HitWeight = m_FeverWeight;

			// 演出発動
			if (playAnimation)
			{
				// The banner is loaded under the pusher VFX panel and destroys itself when its
				// animation ends.
				GameObject obj = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/normal/font_feaver", PusherManager.Instance().panelVfx);
				ObnerenAnimation anim = obj.GetComponent<ObnerenAnimation>();
				anim.SetOwnDestroy();
			}

			GameObject obj_root = GameObject.Find( "3d" );
			// Effects are created only if absent, so repeated Fever(true) calls keep one instance
			// each; they are parented under the "3d" object.
			if (m_FeverVfx == null)
			{
				// The fever effect is centred at x 0, 2 units above and 5 units in front of reel
				// 1.
				Vector3 pos = new Vector3(0.0f, m_aReel[0].transform.position.y + REEL_POS_Y_OFFSET, m_aReel[0].transform.position.z + 5.0f);
				Transform obj = Instantiate(m_FeverVfxRes, pos, Quaternion.identity) as Transform;
				m_FeverVfx = obj.GetComponent<ParticleSystem>();
				obj.parent = obj_root.transform;
			}
			if (m_FeverFrameVfx == null)
			{
				Transform obj = Instantiate(m_feverFrameVfxRes) as Transform;
				m_FeverFrameVfx = obj.GetComponent<ParticleSystem>();
				obj.parent = obj_root.transform;
			}

			DataManager.Instance().playerData.isFever = true;
			if (isChangeBgm)
			{
				BgmPlayerPusher.Instance().Play(BgmPlayerPusher.EBgmType.eTYPE_FEVER, BgmPlayerPusher.EFadeType.eTYPE_CROSS_FADE);
			}
			// Cleared so that a miss ends fever only if the next spin began after fever was
			// switched on.
			m_IsFeverStart = false;
		}
		else
		{
			// Fever continues unless the spin that missed started during fever.
			if (m_IsFeverStart == false)
			{
				return;
			}
			// While fever spins remain, _DecideReel gives blank and reach zero weight; once
			// feverRestNum reaches 0 a miss ends fever. Example: with 3 left, three draws cannot
			// be blank, the counter falls to 0, and the fourth draw can miss and end it.
			if (DataManager.Instance().playerData.feverRestNum > 0)
			{
				return;
			}

			// Restores the normal table and removes both fever effects before clearing the fever
			// flag in player data.
			m_HitWeight = m_NormalWeight;
			if (m_FeverVfx != null)
			{
				Destroy(m_FeverVfx.gameObject);
			}
			if (m_FeverFrameVfx != null)
			{
				Destroy(m_FeverFrameVfx.gameObject);
			}
			DataManager.Instance().playerData.isFever = false;
			if (isChangeBgm)
			{
				// In a battle boss quest with no monster patterns left, music only changes once
				// progress reaches 1.0, to fever music for IsMizukiQuest quests and boss music
				// otherwise; below 1.0 the current music keeps playing. Other quests switch to
				// event or normal music by area.
				if ( DataManager.Instance().questManager.isBattle && DataManager.Instance().questManager.IsBossQuest() && DataManager.Instance().questManager.GetMonsterPatternIDNum() <= 0 )
				{
					if ( DataManager.Instance().questManager.GetProgressRate() >= 1.0f )
					{
						if ( DataManager.Instance().questManager.IsMizukiQuest() )
						{
							BgmPlayerPusher.Instance().Play( BgmPlayerPusher.EBgmType.eTYPE_FEVER, BgmPlayerPusher.EFadeType.eTYPE_CROSS_FADE );
						}
						else
						{
							BgmPlayerPusher.Instance().Play( BgmPlayerPusher.EBgmType.eTYPE_BOSS, BgmPlayerPusher.EFadeType.eTYPE_CROSS_FADE );
						}
					}
				}
				else if( QuestData.IsEventQuestArea( DataManager.Instance().questManager.questData.databaseStage.areaId ) )
				{
					BgmPlayerPusher.Instance().Play( BgmPlayerPusher.EBgmType.eTYPE_EVENT_QUEST, BgmPlayerPusher.EFadeType.eTYPE_CROSS_FADE );
				}
				else
				{
					BgmPlayerPusher.Instance().Play( BgmPlayerPusher.EBgmType.eTYPE_NORMAL, BgmPlayerPusher.EFadeType.eTYPE_CROSS_FADE );
				}
			}
		}
	}
	
	
	//=====================================================================================
	// ステート制御
	
	//-------------------------------------------------------------------------------------
	/*******************************************************************
	 * 状態遷移
	 ******************************************************************/
	#region チェンジステート_START
	private void _ChangeState( ESlotState state )
	{
		// Exit then enter keeps each step's setup and teardown paired; an init may itself call
		// _ChangeState, as hit does for a miss.
		_ExitSlotState();
		m_State = state;
		_InitSlotState();
	}
	#endregion チェンジステート_END


	/*******************************************************************
	 * 状態遷移
	 ******************************************************************/
	public void ChangeState( int pos )
	{
		// Public entry that jumps straight to the braking step of reel 0, 1 or 2; any other pos is
		// ignored.
		ESlotState state = ESlotState.eSLOT_STATE_NONE;
		switch( pos )
		{
		case 0:		state = ESlotState.eSLOT_REEL1;		break;
		case 1:		state = ESlotState.eSLOT_REEL2;		break;
		case 2:		state = ESlotState.eSLOT_REEL3;		break;
		}
		
		if( state != ESlotState.eSLOT_STATE_NONE )
		{
			_ChangeState( state );	
		}
	}

	
	/*******************************************************************
	 * スロットステート初期化
	 ******************************************************************/
	#region スロットステート初期化_START
	private void _InitSlotState()
	{
		// Every step starts with its timer at zero.
		m_Frame = 0.0f;
		
		switch( m_State )
		{
		case ESlotState.eSLOT_WAIT:			_InitSlotStateWait();			break;
		case ESlotState.eSLOT_START:		_InitSlotStateStart();			break;
		case ESlotState.eSLOT_REEL1:		_InitSlotStateReel1();			break;
		case ESlotState.eSLOT_REEL2:		_InitSlotStateReel2();			break;
		case ESlotState.eSLOT_REEL3:		_InitSlotStateReel3();			break;
		case ESlotState.eSLOT_HIT:			_InitSlotStateHit();			break;
		case ESlotState.eSLOT_REEL_UP_777:	_InitSlotStateReelUp777();		break;
		case ESlotState.eSLOT_REEL3_777:	_InitSlotStateReel3777();		break;
		case ESlotState.eSLOT_HIT_777:		_InitSlotStateHit777();			break;
		case ESlotState.eSLOT_POP:			_InitSlotStatePop();			break;
		case ESlotState.eSLOT_MISS:			_InitSlotStateMiss();			break;
		}
	}
	#endregion スロットステート初期化_END

	/*******************************************************************
	 * スロットステート終了
	 ******************************************************************/
	#region スロットステート終了_START
	private void _ExitSlotState()
	{
		switch( m_State )
		{
		case ESlotState.eSLOT_WAIT:			_ExitSlotStateWait();			break;
		case ESlotState.eSLOT_START:		_ExitSlotStateStart();			break;
		case ESlotState.eSLOT_REEL1:		_ExitSlotStateReel1();			break;
		case ESlotState.eSLOT_REEL2:		_ExitSlotStateReel2();			break;
		case ESlotState.eSLOT_REEL3:		_ExitSlotStateReel3();			break;
		case ESlotState.eSLOT_HIT:			_ExitSlotStateHit();			break;
		case ESlotState.eSLOT_REEL_UP_777:	_ExitSlotStateReelUp777();		break;
		case ESlotState.eSLOT_REEL3_777:	_ExitSlotStateReel3777();		break;
		case ESlotState.eSLOT_HIT_777:		_ExitSlotStateHit777();			break;
		case ESlotState.eSLOT_POP:			_ExitSlotStatePop();			break;
		case ESlotState.eSLOT_MISS:			_ExitSlotStateMiss();			break;
		}
		// Leaves the state unset until the caller assigns the next step.
		m_State = ESlotState.eSLOT_STATE_NONE;
	}
	#endregion スロットステート終了
	
	/*******************************************************************
	 * スロットステート更新
	 ******************************************************************/
	#region スロットステート更新_START
	private void _UpdateSlotState()
	{
		// While slot pause is on nothing advances, including m_Frame, so timed steps resume where
		// they stopped.
		if( PauseManager.IsPause( PauseManager.EPAUSE_DETAIL.eDETAIL_SLOT ) == true )  return;	// ポーズチェック

		switch( m_State )
		{
		case ESlotState.eSLOT_WAIT:			_UpdateSLotStateWait();			break;
		case ESlotState.eSLOT_START:		_UpdateSlotStateStart();		break;
		case ESlotState.eSLOT_REEL1:		_UpdateSlotStateReel1();		break;
		case ESlotState.eSLOT_REEL2:		_UpdateSlotStateReel2();		break;
		case ESlotState.eSLOT_REEL3:		_UpdateSlotStateReel3();		break;
		case ESlotState.eSLOT_HIT:			_UpdateSlotStateHit();			break;
		case ESlotState.eSLOT_REEL_UP_777:	_UpdateSlotStateReelUp777();	break;
		case ESlotState.eSLOT_REEL3_777:	_UpdateSlotStateReel3777();		break;
		case ESlotState.eSLOT_HIT_777:		_UpdateSlotStateHit777();		break;
		case ESlotState.eSLOT_POP:			_UpdateSlotStatePop();			break;
		case ESlotState.eSLOT_MISS:			_UpdateSlotStateMiss();			break;
		}
		// Added after the step's update, so a change made inside it starts from 0 next frame.
		m_Frame += Time.deltaTime;
	}
	#endregion スロットステート更新_END
	

	
	//-------------------------------------------------------------------------------------
	/*******************************************************************
	 * ステート「待機」初期化
	 ******************************************************************/
	private void _InitSlotStateWait()
	{
	}

	/*******************************************************************
	 * ステート「待機」終了
	 ******************************************************************/
	private void _ExitSlotStateWait()
	{
	}

	/*******************************************************************
	 * ステート「待機」更新
	 ******************************************************************/
	private void _UpdateSLotStateWait()
	{
		// A stored spin starts the slot; the count itself is decremented only when the spin ends.
		if( m_PlayerData.slotNum > 0 )
		{
			_ChangeState( ESlotState.eSLOT_START );
		}

		// デバッグ
		if( DebugMenu.Instance() != null )
		{
			// The debug loop starts spins even with a count of zero.
			bool bLoop = (bool)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_GAME, DEBUG_SLOT_LOOP_NO );
			if( bLoop == true )
			{
				_ChangeState( ESlotState.eSLOT_START );
			}
		}
	}

	//--------------------------------------------------------------------------
	/*******************************************************************
	 * ステート「スロットスタート」初期化
	 ******************************************************************/
	private void _InitSlotStateStart()
	{
		// 音を鳴らす
		m_SlotRollingSE = GameObject.Find("sound_slotroll01");
		// An existing rolling sound object is reused so consecutive spins do not start a second
		// loop.
		if (m_SlotRollingSE == null)
		{
			m_SlotRollingSE = SoundCommon.PlaySound("sound_slotroll01", false);
		}

		// フィーバー情報
		if (DataManager.Instance().playerData.isFever)
		{
			// Records that this spin began in fever so a miss on it may end fever.
			m_IsFeverStart = true;
		}

		// ヒット絵柄決定
		// 前に止まっていた絵柄を指定しているか
		if( DataManager.Instance().questManager.slotHitType >= 0 )
		{
			// A saved hit type of 0 or more means a previous spin drew its result but did not
			// finish; its type and three pictures are restored so the outcome does not change.
			// _ClearSlotSaveData sets -1 when a spin completes.
			m_HitType = (ESlotHitType)DataManager.Instance().questManager.slotHitType;
			for( int i = 0; i < 3; i ++ )
			{
				m_aPictNumber[i] = (EPictType)DataManager.Instance().questManager.slotPictNumer[i];
			}
		}
		else
		{
			// Draws a new result and saves it to the quest manager.
			_DecideReel();
		}
		
		for( int i = 0; i < SLOT_REEL_NUM; i ++ )
		{
			// Every reel restarts at 10 degrees per frame; braking begins from this value.
			m_aReelSpeed[i] = 10.0f;
		}
		
		for( int i = 0; i < SLOT_REEL_NUM; i ++ )
		{
			m_HitReelPos[i] = false;
			// All reels count as rolling again for GetReelState and _UpdateSlotBrake.
			m_HitReelKeep[i] = EReelState.eTYPE_ROLLING;
		}
		
		m_AllHitEnd = false;
		m_ReelEffectEnd = false;
	}

	/*******************************************************************
	 * ステート「スロットスタート」終了
	 ******************************************************************/
	private void _ExitSlotStateStart()
	{
	}

	/*******************************************************************
	 * ステート「スロットスタート」更新
	 ******************************************************************/
	private void _UpdateSlotStateStart()
	{
		// リール回転
		for( int i = 0; i < SLOT_REEL_NUM; i ++ )
		{
			// All three reels turn freely at full speed during the start step.
			m_aReelAngle[i] += m_aReelSpeed[i];
			if( m_aReelAngle[i] > 360.0f )
			{
				m_aReelAngle[i] -= 360.0f;
			}
			
			Vector3 v = new Vector3( m_aReelAngle[i], 0.0f, 0.0f );
			Quaternion q = Quaternion.Euler( v );
			m_aReel[i].rotation = q;
		}
		
		// 一定時間後次のリールへ
		if( m_Frame >= 1.5f )
		{
			// After 1.5 seconds braking moves to reel 1.
			_ChangeState( ESlotState.eSLOT_REEL1 );
		}
	}

	//--------------------------------------------------------------------------
	/*******************************************************************
	 * ステート「リール1」初期化
	 ******************************************************************/
	private void _InitSlotStateReel1(){}
	/*******************************************************************
	 * ステート「リール1」終了
	 ******************************************************************/
	private void _ExitSlotStateReel1(){}
	
	/*******************************************************************
	 * ステート「リール1」更新
	 ******************************************************************/
	private void _UpdateSlotStateReel1()
	{
		// Reel 1 brakes until it lands; reels 2 and 3 keep turning meanwhile.
		if( _UpdateSlotBrake( 0 ) == true )
		{
			_ChangeState( ESlotState.eSLOT_REEL2 );
		}
	}

	//--------------------------------------------------------------------------
	/*******************************************************************
	 * ステート「リール2」初期化
	 ******************************************************************/
	private void _InitSlotStateReel2(){}
	/*******************************************************************
	 * ステート「リール2」終了
	 ******************************************************************/
	private void _ExitSlotStateReel2(){}
	
	/*******************************************************************
	 * ステート「リール2」更新
	 ******************************************************************/
	private void _UpdateSlotStateReel2()
	{
		// Reel 1 is no longer turned here, so it stays on the angle where it snapped.
		if( _UpdateSlotBrake( 1 ) == true )
		{
			_ChangeState( ESlotState.eSLOT_REEL3 );
		}
	}
	
	//--------------------------------------------------------------------------
	/*******************************************************************
	 * ステート「リール3」初期化
	 ******************************************************************/
	private void _InitSlotStateReel3(){}
	/*******************************************************************
	 * ステート「リール3」終了
	 ******************************************************************/
	private void _ExitSlotStateReel3(){}
	
	/*******************************************************************
	 * ステート「リール3」更新
	 ******************************************************************/
	private void _UpdateSlotStateReel3()
	{
		if( _UpdateSlotBrake( 2 ) == true )
		{
			// A seven result goes to the 777 hit step; reach and blank go to the normal hit step,
			// which turns them into a miss.
			if( m_HitType == ESlotHitType.eTYPE_SEVEN )
			{
				_ChangeState( ESlotState.eSLOT_HIT_777 );
			}
			else
			{
				_ChangeState( ESlotState.eSLOT_HIT );
			}
		}
	}
	//--------------------------------------------------------------------------
	/*******************************************************************
	 * ステート「ヒット」初期化
	 ******************************************************************/
	private void _InitSlotStateHit()
	{
		// スロットローリングの効果音を止める
		if (m_SlotRollingSE != null)
		{
			// Stops the rolling loop found or started by the start step.
			m_SlotRollingSE.audio.Stop();
			Destroy(m_SlotRollingSE);
			m_SlotRollingSE = null;
		}

		// A real hit plays the hit sound and spawns the flash and spark over each reel; the reward
		// is paid later when pop exits.
		if( m_HitType != ESlotHitType.eTYPE_BLANK && m_HitType != ESlotHitType.eTYPE_SEVEN_REACH )
		{
			SoundCommon.PlaySound( SE_SLOT_HIT, false );
			
			// 当たった時のエフェクトを再生
			for( int i = 0; i < SLOT_REEL_NUM; i ++ )
			{
				// Each effect sits 2 units above and 3.5 units in front of its reel.
				Vector3 pos = m_aReel[i].position;
				pos.y += REEL_POS_Y_OFFSET;
				pos.z += REEL_POS_Z_OFFSET;
				
				Instantiate( m_ReelFlash, pos, transform.rotation );
				Instantiate( m_ReelSpark, pos, transform.rotation );
			}
		}
		// ハズレかリーチだった場合
		else
		{
			// 残り回数を減らす
			m_PlayerData.slotNum --;
			// A miss uses up its spin here; the count is clamped at 0.
			if( m_PlayerData.slotNum <= 0 )
			{
				m_PlayerData.slotNum = 0;
			}

			// The spin is complete, so the saved result is dropped and the next spin draws anew.
			_ClearSlotSaveData();

			// Switching from inside init runs miss init next, which calls Fever(false).
			_ChangeState( ESlotState.eSLOT_MISS );
		}
	}
	/*******************************************************************
	 * ステート「ヒット」終了
	 ******************************************************************/
	private void _ExitSlotStateHit(){}
	
	/*******************************************************************
	 * ステート「ヒット」更新
	 ******************************************************************/
	private void _UpdateSlotStateHit()
	{
		// Hit effects get 2 seconds before the reward is paid.
		if( m_Frame >= 2.0f )
		{
			_ChangeState( ESlotState.eSLOT_POP );
		}
	}
	
	//--------------------------------------------------------------------------
	/*******************************************************************
	 * ステート「リールアップ777」初期化
	 ******************************************************************/
	private void _InitSlotStateReelUp777(){}
	/*******************************************************************
	 * ステート「リールアップ777」終了
	 ******************************************************************/
	private void _ExitSlotStateReelUp777(){}
	
	/*******************************************************************
	 * ステート「リールアップ777」更新
	 ******************************************************************/
	private void _UpdateSlotStateReelUp777()
	{
		// 左のリールを拡大
		float time = 5.0f;
		// rate follows (sin(2πt/5 − π/2) + 1) / 2, which is 0 at 0 seconds, 1 at 2.5 seconds and 0
		// again at 5 seconds.
		float rate = ( Mathf.Sin( m_Frame/time*2.0f*3.1415926f - 3.1415926f/2.0f ) + 1.0f )/2.0f;
		for( int i = 0; i < 2; i ++ )
		{
			// Reels 1 and 2 scale between 1.0 and 1.3 with rate, so they swell and return to
			// normal size over the 5 seconds while reel 3 keeps turning.
			float size = 1.0f*(1.0f - rate) + 1.3f*rate;
			Vector3 scale = m_aReel[i].localScale;
			scale.x = size;
			scale.y = size;
			scale.z = size;
			m_aReel[i].localScale = scale;
		}
		
		// 右のリール
		m_aReelAngle[2] += m_aReelSpeed[2];
		// Reel 3 turns at its unchanged speed.
		if( m_aReelAngle[2] > 360.0f )
		{
			m_aReelAngle[2] -= 360.0f;
		}
		
		Vector3 v = new Vector3( m_aReelAngle[2], 0.0f, 0.0f );
		Quaternion q = Quaternion.Euler( v );
		m_aReel[2].rotation = q;
		
		// 一定時間後次のリールへ
		if( m_Frame >= 5.0f )
		{
			// After 5 seconds reel 3 starts braking in its own step.
			_ChangeState( ESlotState.eSLOT_REEL3_777 );
		}
	}
	
	//--------------------------------------------------------------------------
	/*******************************************************************
	 * ステート「リール3_777」初期化
	 ******************************************************************/
	private void _InitSlotStateReel3777(){}
	/*******************************************************************
	 * ステート「リール3_777」終了
	 ******************************************************************/
	private void _ExitSlotStateReel3777(){}
	
	/*******************************************************************
	 * ステート「リール3_777」更新
	 ******************************************************************/
	private void _UpdateSlotStateReel3777()
	{
		// Reel 3 brakes and lands, then the 777 hit step follows.
		if( _UpdateSlotBrake( 2 ) == true )
		{
			_ChangeState( ESlotState.eSLOT_HIT_777 );
		}
	}
	
	//--------------------------------------------------------------------------
	/*******************************************************************
	 * ステート「ヒット_777」初期化
	 ******************************************************************/
	private void _InitSlotStateHit777()
	{
		// スロットローリングの効果音を止める
		if (m_SlotRollingSE != null)
		{
			m_SlotRollingSE.audio.Stop();
			Destroy(m_SlotRollingSE);
			m_SlotRollingSE = null;
		}

		// Besides the normal hit effects, a seven adds the 777 banner and two extra sounds.
		if( m_HitType != ESlotHitType.eTYPE_BLANK && m_HitType != ESlotHitType.eTYPE_SEVEN_REACH )
		{
			SoundCommon.PlaySound( SE_SLOT_HIT, false );
			
			// 当たった時のエフェクトを再生
			for( int i = 0; i < SLOT_REEL_NUM; i ++ )
			{
				Vector3 pos = m_aReel[i].position;
				pos.y += REEL_POS_Y_OFFSET;
				pos.z += REEL_POS_Z_OFFSET;
				
				Instantiate( m_ReelFlash, pos, transform.rotation );
				Instantiate( m_ReelSpark, pos, transform.rotation );
			}
			
			// テキスト表示
			GameObject obj = GameLoader.Instance().AssetLoadObject( "event/prefab/e_777get", PusherManager.Instance().panelVfx );
			// The animation sits on the child e_cb_clear_a of the loaded banner; that child
			// destroys itself when done.
			ObnerenAnimation anim = obj.transform.FindChild( "e_cb_clear_a" ).GetComponent<ObnerenAnimation>();
			anim.SetOwnDestroy();
		
			// サウンド再生
			SoundCommon.PlaySound( SE_777, false );
			SoundCommon.PlaySound( SE_777_YOKAN, false );
			
		}
	}
	/*******************************************************************
	 * ステート「ヒット_777」終了
	 ******************************************************************/
	private void _ExitSlotStateHit777(){}
	
	/*******************************************************************
	 * ステート「ヒット_777」更新
	 ******************************************************************/
	private void _UpdateSlotStateHit777()
	{
		// Like the normal hit, waits 2 seconds before pop.
		if( m_Frame >= 2.0f )
		{
			_ChangeState( ESlotState.eSLOT_POP );
		}
	}
	
	//--------------------------------------------------------------------------
	/*******************************************************************
	 * ステート「ポップ」初期化
	 ******************************************************************/
	private void _InitSlotStatePop(){}
	/*******************************************************************
	 * ステート「ポップ」終了
	 ******************************************************************/
	private void _ExitSlotStatePop()
	{
		// Leaving pop pays the reward and clears the saved result, so a hit counts only once the
		// spin is complete; the spin count drops by one and is clamped at 0.
		_PlaySkill();
		_ClearSlotSaveData();
		
		m_PlayerData.slotNum --;
		if( m_PlayerData.slotNum <= 0 )
		{
			m_PlayerData.slotNum = 0;
		}
	}
	
	/*******************************************************************
	 * ステート「ポップ」更新
	 ******************************************************************/
	private void _UpdateSlotStatePop()
	{
		// Pop lasts one frame; the change to wait triggers the pop exit above.
		_ChangeState( ESlotState.eSLOT_WAIT );
	}

	
	//--------------------------------------------------------------------------
	/*******************************************************************
	 * ステート「ミス」初期化
	 ******************************************************************/
	private void _InitSlotStateMiss()
	{
		// フィーバー終了
		Fever(false);
	}
	/*******************************************************************
	 * ステート「ミス」終了
	 ******************************************************************/
	private void _ExitSlotStateMiss(){}
	
	/*******************************************************************
	 * ステート「ミス」更新
	 ******************************************************************/
	private void _UpdateSlotStateMiss()
	{
		// ヒットまでの時間
		if( m_Frame >= 0.5f )
		{
			// A miss pauses for half a second before returning to wait.
			_ChangeState( ESlotState.eSLOT_WAIT );
		}		
	}
	
	//-------------------------------------------------------------------------------------
	/*******************************************************************
	 * 赤ランプ更新
	 ******************************************************************/
	private void _UpdateRedLamp()
	{
		// ランプで点灯状態を表示
		for( int i = 0; i < SLOT_LAMP_MAX; i ++ )
		{
			// Lamps 0 to slotNum − 1 are lit; e.g. slotNum 3 lights lamps 1 to 3 and turns off 4
			// and 5.
			if( i < m_PlayerData.slotNum )
			{
				m_aSlotLamp[ i ].SetActive( true );
			}
			else
			{
				m_aSlotLamp[ i ].SetActive( false );
			}
		}
	}
	/*******************************************************************
	 * スロットのリールブレーキ
	 ******************************************************************/
	private bool _UpdateSlotBrake( int index )
	{
		// Returns true on the frame the reel at index snaps to its target picture.
		bool bRet = false;
		
		// スロットブレーキがかかる
		m_aReelSpeed[index] *= 0.9f;
		// Speed is multiplied by 0.9 each frame with a floor of 3: from 10 it goes 9, 8.1, 7.29,
		// 6.56, then 5.90, below 6 on the fifth frame.
		if( m_aReelSpeed[index] < 3.0f )
		{
			m_aReelSpeed[index] = 3.0f;
		}
		
		// Reels before index are left alone, so reels already stopped keep their snapped angles.
		for( int i = index; i < SLOT_REEL_NUM; i ++ )
		{
			// The braking reel always turns; later reels turn only while marked rolling, and their
			// speed stays at 10 so they never reach the stop check here.
			if( i == index || EReelState.eTYPE_ROLLING == m_HitReelKeep[i] )
			{
				// 回す
				m_aReelAngle[i] += m_aReelSpeed[i];
				if( m_aReelAngle[i] > 360.0f )
				{
					m_aReelAngle[i] -= 360.0f;
				}
				
				// Landing is tested only after the reel has slowed below 6 degrees per frame.
				if( m_aReelSpeed[i] < 6.0f )
				{
					// 決められた絵柄のところで指定した速度になったら終了フラグを立てる。
					float angle = 360.0f/(float)EPictType.ePICT_NUM;
					// The window is one fifth of a picture, 3.6 degrees on either side of the
					// target; a step of at most 6 degrees cannot jump a 7.2-degree window.
					// Example: target KEY (5) is 90 degrees, so an angle of 88 lands.
					if( Mathf.Abs( m_aReelAngle[i] - ( angle * (int)m_aPictNumber[i] ) ) < angle/5.0f )
					{
						// Snaps exactly onto the picture so it faces front.
						m_aReelAngle[i] = angle * (int)m_aPictNumber[i];
						bRet = true;
					}
				}
	
				Vector3 v = new Vector3( m_aReelAngle[i] , 0.0f, 0.0f );
				Quaternion q = Quaternion.Euler( v );
				m_aReel[i].rotation = q;
			}
		}
		
		return bRet;
	}

	//--------------------------------------------------------------------------
	/*******************************************************************
	 * リール絵柄決定
	 ******************************************************************/
	private void _DecideReel()
	{
		// Picks the hit type for a spin, chooses the three reel pictures that show it, and saves
		// both to the quest manager for resuming.
		bool bHitDebug = false;
		
		// デバッグ設定
		if( DebugMenu.Instance() != null )
		{
			bHitDebug = (bool)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_GAME, DEBUG_SLOT_FORCE_HIT );
		}
		
		if( bHitDebug == true )
		{
			// The forced hit type is read as an int from the debug menu and cast, with no weighted
			// draw and no fever counter decrement.
			m_HitType = (ESlotHitType)(int)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_GAME, DEBUG_SLOT_FORCE_ITEM_NO );
		}
		else
		{
			// The active table is copied so the per-spin zeroing below never alters m_NormalWeight
			// or m_FeverWeight.
			int[] weight = new int[m_HitWeight.Length];
			for( int i = 0; i < weight.Length; i ++ )
			{
				weight[i] = m_HitWeight[i];
			}

			// フィーバースタートフラグが立っている場合は777を↓を出さない
			if (DataManager.Instance().playerData.feverRestNum > 0)
			{
				// With fever spins left, blank and reach cannot be drawn, and one fever spin is
				// used up.
				weight[(int)ESlotHitType.eTYPE_BLANK] = 0;
				weight[(int)ESlotHitType.eTYPE_SEVEN_REACH] = 0;
				DataManager.Instance().playerData.feverRestNum --;
			}

			// イベントクエスト以外
			if( DataManager.Instance().questManager.IsTreasureBoxDropEnable() == false )
			{
				// When treasure box drops are not enabled for the quest, all eight treasure hit
				// types get zero weight.
				weight[(int)ESlotHitType.eTYPE_TREASURE_UNIT_GREEN]	= 0;	// 宝箱類
				weight[(int)ESlotHitType.eTYPE_TREASURE_UNIT_RED]	= 0;	// 宝箱類
				weight[(int)ESlotHitType.eTYPE_TREASURE_UNIT_GOLD]	= 0;	// 宝箱類
				weight[(int)ESlotHitType.eTYPE_TREASURE_STAR_GREEN]	= 0;	// 宝箱類
				weight[(int)ESlotHitType.eTYPE_TREASURE_STAR_RED]	= 0;	// 宝箱類
				weight[(int)ESlotHitType.eTYPE_TREASURE_STAR_GOLD]	= 0;	// 宝箱類
				weight[(int)ESlotHitType.eTYPE_TREASURE_ITEM_GREEN]	= 0;	// 宝箱類
				weight[(int)ESlotHitType.eTYPE_TREASURE_ITEM_RED]	= 0;	// 宝箱類
			}

// 強制的に無くす
weight[ (int)ESlotHitType.eTYPE_COIN_DARK ] = 0;		// 闇コイン
// All five elemental coin types always get zero weight, so the weighted draw never picks them.
weight[ (int)ESlotHitType.eTYPE_COIN_FIRE ] = 0;		// 火コイン
weight[ (int)ESlotHitType.eTYPE_COIN_WATER ] = 0;		// 水コイン
weight[ (int)ESlotHitType.eTYPE_COIN_STAR ] = 0;		// 土コイン
weight[ (int)ESlotHitType.eTYPE_COIN_WIND ] = 0;		// 風コイン

			// max is the sum of the adjusted weights.
			int max = 0;
			for( int i = 0; i < weight.Length; i ++ )
			{
				max += weight[i];
			}
			// The int overload of Random.Range excludes the upper bound, so random is 0 to max −
			// 1; with max 0 it returns 0, no limit exceeds 0, and m_HitType keeps its previous
			// value.
			int random = Random.Range( 0, max );
			
			// Cumulative search: the first type whose running total exceeds random wins. Example
			// with weights blank 5, seven 1, coin 5 4: max 10, and random 5 fails at 5 but passes
			// at 6, giving seven; types with weight 0 are never picked.
			for( int i = 0; i < (int)ESlotHitType.eTYPE_NUM; i ++ )
			{
				int limit = 0;
				for( int j = 0; j < i+1; j ++ )
				{
					limit += weight[j];
				}
				
				if( random < limit )
				{
					m_HitType = (ESlotHitType)i;
					break;
				}
			}
		}
		
		// ヒット絵柄をロガーに保存する
		if( SlotLogger.Instance() != null )
		{
			// The logger counts every decided hit type, including forced ones.
			SlotLogger.Instance().CountUp( m_HitType );
		}
		
		// 使用する絵柄の決定
		for( int i = 0; i < m_aPictNumber.Length; i ++ )
		{
			// Pictures start as none; each case below fills all three.
			m_aPictNumber[i] = EPictType.ePICT_NONE;
		}
		
		switch( m_HitType )
		{
		// A blank needs three pictures that do not read as a win, drawn only among pictures that
		// _BrankPict does not reject.
		case ESlotHitType.eTYPE_BLANK:
			// ハズレ→ハズレを三つ決める
			do
			{
				// Redraws until the picture's hit type has a non-zero normal weight.
				m_aPictNumber[0] = (EPictType)Random.Range( 0, (int)EPictType.ePICT_NUM );
			} while( _BrankPict(m_aPictNumber[0]) );
			// 7はダメ
			if( m_aPictNumber[0] == EPictType.ePICT_SEVEN )
			{
				// If reel 1 shows a seven, reel 2 must not, so a blank never looks like the seven
				// reach.
				do
				{
					m_aPictNumber[1] = (EPictType)Random.Range( 0, (int)EPictType.ePICT_NUM );
				}
				while( m_aPictNumber[1] == EPictType.ePICT_SEVEN || _BrankPict(m_aPictNumber[1]) );
			}
			else
			{
				do
				{
					m_aPictNumber[1] = (EPictType)Random.Range( 0, (int)EPictType.ePICT_NUM );
				}
				while( _BrankPict(m_aPictNumber[1]) );
			}
			
			// Reel 3 is redrawn until the three pictures are not a matching line.
			bool bBlank = false;
			while( !bBlank )
			{
				// ハズレ図柄
				do
				{
					m_aPictNumber[2] = (EPictType)Random.Range( 0, (int)EPictType.ePICT_NUM );
				}
				while( _BrankPict(m_aPictNumber[2]) );
				// 当たり図柄に近いか
				switch( m_aPictNumber[2] )
				{
				// The three coin 5 variants count as one picture: reel 3 is accepted only if reel
				// 1 or reel 2 is outside the group. Example: COIN_5, COIN_5_2, COIN_5_3 is
				// rejected and redrawn, while COIN_5, KEY, COIN_5 is accepted.
				case EPictType.ePICT_COIN_5:
				case EPictType.ePICT_COIN_5_2:
				case EPictType.ePICT_COIN_5_3:
					// 最初と真ん中が条件に合わないので設定出来る
					if( ( m_aPictNumber[0] != EPictType.ePICT_COIN_5 && 
						  m_aPictNumber[0] != EPictType.ePICT_COIN_5_2 && m_aPictNumber[0] != EPictType.ePICT_COIN_5_3 ) || 
						( m_aPictNumber[1] != EPictType.ePICT_COIN_5 && 
						  m_aPictNumber[1] != EPictType.ePICT_COIN_5_2 && m_aPictNumber[1] != EPictType.ePICT_COIN_5_3 ) )
					{
						bBlank = true;
					}
					break;
				case EPictType.ePICT_COIN_25:
				case EPictType.ePICT_COIN_25_2:
					if( ( m_aPictNumber[0] != EPictType.ePICT_COIN_25 && m_aPictNumber[0] != EPictType.ePICT_COIN_25_2 ) || 
						( m_aPictNumber[1] != EPictType.ePICT_COIN_25 && m_aPictNumber[1] != EPictType.ePICT_COIN_25_2 ) )
					{
						bBlank = true;
					}
					break;
				case EPictType.ePICT_COIN_50:
				case EPictType.ePICT_COIN_50_2:
					if( ( m_aPictNumber[0] != EPictType.ePICT_COIN_50 && m_aPictNumber[0] != EPictType.ePICT_COIN_50_2 ) || 
						( m_aPictNumber[1] != EPictType.ePICT_COIN_50 && m_aPictNumber[1] != EPictType.ePICT_COIN_50_2 ) )
					{
						bBlank = true;
					}
					break;
				case EPictType.ePICT_COIN_BIG:
				case EPictType.ePICT_BIG_2:
					if( ( m_aPictNumber[0] != EPictType.ePICT_COIN_BIG && m_aPictNumber[0] != EPictType.ePICT_BIG_2 ) || 
						( m_aPictNumber[1] != EPictType.ePICT_COIN_BIG && m_aPictNumber[1] != EPictType.ePICT_BIG_2 ) )
					{
						bBlank = true;
					}
					break;
				// Pictures without variants are rejected only when all three reels are equal.
				default:
					if( m_aPictNumber[0] != m_aPictNumber[1] ||
						m_aPictNumber[0] != m_aPictNumber[2] )
					{
						bBlank = true;
					}
					break;
				}
			}
			break;
			
		// Three sevens; this type leads to the 777 hit step.
		case ESlotHitType.eTYPE_SEVEN:
			// 7揃い
			for( int i = 0; i < m_aPictNumber.Length; i ++ )
			{
				m_aPictNumber[i] = EPictType.ePICT_SEVEN;
			}
			break;
			
		case ESlotHitType.eTYPE_COIN_5:
			// 5コイン揃い（5コインは複数ある
			for( int i = 0; i < m_aPictNumber.Length; i ++ )
			{
				// Each reel independently gets one of the three coin 5 variants, one third each.
				int diceInt = Random.Range (0, 3);
				if (diceInt == 0) {
					m_aPictNumber[i] = EPictType.ePICT_COIN_5;
				} else if (diceInt == 1) {
					m_aPictNumber[i] = EPictType.ePICT_COIN_5_2;
				} else {
					m_aPictNumber[i] = EPictType.ePICT_COIN_5_3;
				}
			}
			break;
			
		case ESlotHitType.eTYPE_COIN_25:
			// 25コイン揃い
			for( int i = 0; i < m_aPictNumber.Length; i ++ )
			{
				// Each reel gets either coin 25 variant with equal chance.
				int diceInt = Random.Range (0, 2);
				if (diceInt == 0) {
					m_aPictNumber[i] = EPictType.ePICT_COIN_25;
				} else {
					m_aPictNumber[i] = EPictType.ePICT_COIN_25_2;
				}
			}
			break;
			
		case ESlotHitType.eTYPE_COIN_50:
			// 50コイン揃い
			for( int i = 0; i < m_aPictNumber.Length; i ++ )
			{
				// Each reel gets either coin 50 variant with equal chance.
				int diceInt = Random.Range (0, 2);
				if (diceInt == 0) {
					m_aPictNumber[i] = EPictType.ePICT_COIN_50;
				} else {
					m_aPictNumber[i] = EPictType.ePICT_COIN_50_2;
				}
			}
			break;
	
		// Both portion sizes show the same picture; the size is kept in m_HitType.
		case ESlotHitType.eTYPE_PORTION_S:
		case ESlotHitType.eTYPE_PORTION_L:
			// 骨揃い
			for( int i = 0; i < m_aPictNumber.Length; i ++ )
			{
				m_aPictNumber[i] = EPictType.ePICT_PORTION;
			}
			break;
			
		// All five coloured jems share one picture.
		case ESlotHitType.eTYPE_JEM_RED:
		case ESlotHitType.eTYPE_JEM_BLUE:
		case ESlotHitType.eTYPE_JEM_GREEN:
		case ESlotHitType.eTYPE_JEM_YELLOW:
		case ESlotHitType.eTYPE_JEM_BLACK:
			// ジェム揃い
			for( int i = 0; i < m_aPictNumber.Length; i ++ )
			{
				m_aPictNumber[i] = EPictType.ePICT_JEM;
			}
			break;
			
		case ESlotHitType.eTYPE_COIN_BIG:
			// 大コイン揃い
			for( int i = 0; i < m_aPictNumber.Length; i ++ )
			{
				m_aPictNumber[i] = EPictType.ePICT_COIN_BIG;
			}
			break;
			
		// All eight treasure types share the treasure picture.
		case ESlotHitType.eTYPE_TREASURE_UNIT_GREEN:
		case ESlotHitType.eTYPE_TREASURE_UNIT_RED:
		case ESlotHitType.eTYPE_TREASURE_UNIT_GOLD:
		case ESlotHitType.eTYPE_TREASURE_STAR_GREEN:
		case ESlotHitType.eTYPE_TREASURE_STAR_RED:
		case ESlotHitType.eTYPE_TREASURE_STAR_GOLD:
		case ESlotHitType.eTYPE_TREASURE_ITEM_GREEN:
		case ESlotHitType.eTYPE_TREASURE_ITEM_RED:
			// 宝箱揃い
			for( int i = 0; i < m_aPictNumber.Length; i ++ )
			{
				m_aPictNumber[i] = EPictType.ePICT_TREASURE;
			}
			break;
			
		// All three ball types share the roulette ball picture.
		case ESlotHitType.eTYPE_ROULETTE_BALL_MOON:
		case ESlotHitType.eTYPE_ROULETTE_BALL_EARTH:
		case ESlotHitType.eTYPE_ROULETTE_BALL_SUN:
			// ルーレットボール揃い
			for( int i = 0; i < m_aPictNumber.Length; i ++ )
			{
				m_aPictNumber[i] = EPictType.ePICT_ROULETTE_BALL;
			}
			break;
			
		// Apple and ambulance share the question picture.
		case ESlotHitType.eTYPE_APPLE:
		case ESlotHitType.eTYPE_AMBULANCE:
			// クエスチョン揃い
			for( int i = 0; i < m_aPictNumber.Length; i ++ )
			{
				m_aPictNumber[i] = EPictType.ePICT_QUESTION;
			}
			break;
			
		// Sword and shield share the shield picture.
		case ESlotHitType.eTYPE_SWORD:
		case ESlotHitType.eTYPE_SHEILD:
			// シールド揃い
			for( int i = 0; i < m_aPictNumber.Length; i ++ )
			{
				m_aPictNumber[i] = EPictType.ePICT_SHIELD;
			}
			break;
		case ESlotHitType.eTYPE_WATCH:
			// ウォッチ揃い
			for( int i = 0; i < m_aPictNumber.Length; i ++ )
			{
				m_aPictNumber[i] = EPictType.ePICT_WATCH;
			}
			break;
		case ESlotHitType.eTYPE_CROWN:
			// クラウン揃い
			for( int i = 0; i < m_aPictNumber.Length; i ++ )
			{
				m_aPictNumber[i] = EPictType.ePICT_CROWN;
			}
			break;
		case ESlotHitType.eTYPE_KEY:
			// キー揃い
			for( int i = 0; i < m_aPictNumber.Length; i ++ )
			{
				m_aPictNumber[i] = EPictType.ePICT_KEY;
			}
			break;
			
		// Both orb colours share the orb picture.
		case ESlotHitType.eTYPE_ORB_RED:
		case ESlotHitType.eTYPE_ORB_GREEN:
			// オーブ揃い
			for( int i = 0; i < m_aPictNumber.Length; i ++ )
			{
				m_aPictNumber[i] = EPictType.ePICT_ORB;
			}
			break;
			
		// Reach shows sevens on reels 1 and 2 and any other picture on reel 3; it goes through the
		// hit step to a miss.
		case ESlotHitType.eTYPE_SEVEN_REACH:
			// 777が揃う手前で終了
			m_aPictNumber[0] = EPictType.ePICT_SEVEN;
			m_aPictNumber[1] = EPictType.ePICT_SEVEN;
			int pict = 0;
			do
			{
				// Reel 3 is drawn from all 20 pictures except the seven, without the _BrankPict
				// filter used for blanks.
				pict = Random.Range( 0, (int)EPictType.ePICT_NUM );					
			}
			while( pict == (int)EPictType.ePICT_SEVEN );
			m_aPictNumber[2] = (EPictType)pict;
			break;

		// White jem shares the jem picture.
		case ESlotHitType.eTYPE_JEM_WHITE:
			// ジェム揃い
			for( int i = 0; i < m_aPictNumber.Length; i ++ )
			{
				m_aPictNumber[i] = EPictType.ePICT_JEM;
			}
			break;
		}
		
		// 絵柄情報保存
		DataManager.Instance().questManager.slotHitType = (int)m_HitType;
		// Saved until _ClearSlotSaveData runs at the end of the spin; _InitSlotStateStart reads
		// this back for a resumed spin.
		for( int i = 0; i < 3; i ++ )
		{
			DataManager.Instance().questManager.slotPictNumer[i] = (int)m_aPictNumber[i];
		}
	}
	
	//--------------------------------------------------------------------------
	/*******************************************************************
	 * リール絵柄によって出現するスキルの再生
	 ******************************************************************/
	private void _PlaySkill()
	{
		// Called once per completed hit, from the pop exit; blank and reach never reach it because
		// they take the miss path.
		PlayerData playerData = DataManager.Instance().playerData;
		DropBoxObject drop = DropBoxObject.Instance();
		
		// 発動処理
		switch( m_HitType )
		{
		// A seven adds 100 bonus coins and also calls DropBy777.
		case ESlotHitType.eTYPE_SEVEN:
			{
				// ボーナスコインを100枚追加
				playerData.AddBonusCoin( 100 );
				// コインをドロップさせる
				drop.DropBy777();
			}
			break;
			
		// Coin hits only add bonus coins: 5, 25 or 50.
		case ESlotHitType.eTYPE_COIN_5:
			// 5コインを出現させる
			playerData.AddBonusCoin( 5 );
			break;
			
		case ESlotHitType.eTYPE_COIN_25:
			// 25コインを出現させる
			playerData.AddBonusCoin( 25 );
			break;
			
		case ESlotHitType.eTYPE_COIN_50:
			// 50コインを出現させる
			playerData.AddBonusCoin( 50 );
			break;
			
		case ESlotHitType.eTYPE_COIN_FIRE:
			// All elemental coin types play the same voice and call DropAllColorCoin.
			SoundCommon.PlaySoundAsyncOnce( "sound_voice_elementalcoin", false );
			// 赤色のコインをドロップ
			drop.DropAllColorCoin();
			break;
			
		case ESlotHitType.eTYPE_COIN_WATER:
			SoundCommon.PlaySoundAsyncOnce( "sound_voice_elementalcoin", false );
			// 青色のコインをドロップ
			drop.DropAllColorCoin();
			break;
			
		case ESlotHitType.eTYPE_COIN_WIND:
			SoundCommon.PlaySoundAsyncOnce( "sound_voice_elementalcoin", false );
			// 水色のコインをドロップ
			drop.DropAllColorCoin();
			break;
			
		case ESlotHitType.eTYPE_COIN_STAR:
			SoundCommon.PlaySoundAsyncOnce( "sound_voice_elementalcoin", false );
			// 緑色のコインをドロップ
			drop.DropAllColorCoin();
			break;
			
		case ESlotHitType.eTYPE_COIN_DARK:
			SoundCommon.PlaySoundAsyncOnce( "sound_voice_elementalcoin", false );
			// 紫色のコインをドロップ
			drop.DropAllColorCoin();
			break;
			
		case ESlotHitType.eTYPE_PORTION_S:
			SoundCommon.PlaySoundAsyncOnce( "sound_voice_bsteak", false );
			// レアドロップ大きさ1.6倍 ポーション
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_PORTION_L, null, -1, 1.6f );
			break;
			
		case ESlotHitType.eTYPE_PORTION_L:
			SoundCommon.PlaySoundAsyncOnce( "sound_voice_bsteak", false );
			// レアドロップ大きさ1.6倍 ポーション
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_PORTION_L, null, -1, 1.6f );
			break;
			
		// Jem hits drop a jem of the same colour at 1.6 times size with the gem voice.
		case ESlotHitType.eTYPE_JEM_RED:
			SoundCommon.PlaySoundAsyncOnce( "sound_voice_gem", false );
			// レアドロップ大きさ1.6倍 赤ジェム
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_JEM_RED, null, -1, 1.6f );
			break;
			
		case ESlotHitType.eTYPE_JEM_BLUE:
			SoundCommon.PlaySoundAsyncOnce( "sound_voice_gem", false );
			// レアドロップ大きさ1.6倍 青ジェム
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_JEM_BLUE, null, -1, 1.6f );
			break;
			
		case ESlotHitType.eTYPE_JEM_GREEN:
			SoundCommon.PlaySoundAsyncOnce( "sound_voice_gem", false );
			// レアドロップ大きさ1.6倍 緑ジェム
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_JEM_GREEN, null, -1, 1.6f );
			break;
		case ESlotHitType.eTYPE_JEM_YELLOW:
			SoundCommon.PlaySoundAsyncOnce( "sound_voice_gem", false );
			// レアドロップ大きさ1.6倍 黄ジェム
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_JEM_YELLOW, null, -1, 1.6f );
			break;
			
		case ESlotHitType.eTYPE_JEM_BLACK:
			SoundCommon.PlaySoundAsyncOnce( "sound_voice_gem", false );
			// レアドロップ大きさ1.6倍 黒ジェム
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_JEM_BLACK, null, -1, 1.6f );
			break;
			
		// Big coin, treasure, ball, rescue, weapon, watch, crown, key and orb hits each call Drop
		// with a 1.6 size factor.
		case ESlotHitType.eTYPE_COIN_BIG:
			// レアドロップ大きさ1.6倍 大コイン
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_COIN_BIG, null, -1, 1.6f );
			break;

		case ESlotHitType.eTYPE_TREASURE_UNIT_GREEN:
			// レアドロップ大きさ1.6倍 宝箱
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_GREEN, null, -1, 1.6f );
			break;
			
		case ESlotHitType.eTYPE_TREASURE_UNIT_RED:
			// レアドロップ大きさ1.6倍 宝箱
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_RED, null, -1, 1.6f );
			break;
			
		case ESlotHitType.eTYPE_TREASURE_UNIT_GOLD:
			// レアドロップ大きさ1.6倍 宝箱
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_GOLD, null, -1, 1.6f );
			break;
			
		case ESlotHitType.eTYPE_TREASURE_STAR_GREEN:
			// レアドロップ大きさ1.6倍 宝箱 ☆玉出現
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_STAR_GREEN, null, -1, 1.6f );
			break;
			
		case ESlotHitType.eTYPE_TREASURE_STAR_RED:
			// レアドロップ大きさ1.6倍 宝箱 ☆玉出現
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_STAR_RED, null, -1, 1.6f );
			break;
			
		case ESlotHitType.eTYPE_TREASURE_STAR_GOLD:
			// レアドロップ大きさ1.6倍 宝箱 ☆玉出現
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_STAR_GOLD, null, -1, 1.6f );
			break;
			
		case ESlotHitType.eTYPE_TREASURE_ITEM_GREEN:
			// → 宝箱解除
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_ITEM_GREEN, null, -1, 1.6f );
			break;
			
		case ESlotHitType.eTYPE_TREASURE_ITEM_RED:
			// → 宝箱解除
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_ITEM_RED, null, -1, 1.6f );
			break;
			
		case ESlotHitType.eTYPE_ROULETTE_BALL_MOON:
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_ROULETTE_BALL_EARTH, null, -1, 1.6f );
			break;
			
		case ESlotHitType.eTYPE_ROULETTE_BALL_EARTH:
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_ROULETTE_BALL_EARTH, null, -1, 1.6f );
			break;
			
		case ESlotHitType.eTYPE_ROULETTE_BALL_SUN:
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_ROULETTE_BALL_EARTH, null, -1, 1.6f );
			break;
			
		case ESlotHitType.eTYPE_APPLE:
			SoundCommon.PlaySoundAsyncOnce( "sound_voice_ambulance", false );
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_AMBULANCE, null, -1, 1.6f );
			break;
			
		case ESlotHitType.eTYPE_AMBULANCE:
			SoundCommon.PlaySoundAsyncOnce( "sound_voice_ambulance", false );
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_AMBULANCE, null, -1, 1.6f );
			break;
			
		case ESlotHitType.eTYPE_SWORD:
			SoundCommon.PlaySoundAsyncOnce( "sound_voice_sword", false );
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_SWORD, null, -1, 1.6f );
			break;
			
		case ESlotHitType.eTYPE_SHEILD:
			SoundCommon.PlaySoundAsyncOnce( "sound_voice_sword", false );
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_SHIELD, null, -1, 1.6f );
			break;
			
		case ESlotHitType.eTYPE_WATCH:
			{
				SoundCommon.PlaySoundAsyncOnce( "sound_voice_quicktime", false );
				drop.Drop( DropObjectData.EDropType.eDROP_TYPE_WATCH, null, -1, 1.6f );
			}
			break;
			
		case ESlotHitType.eTYPE_CROWN:
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_CROWN, null, -1, 1.6f );
			break;
			
		case ESlotHitType.eTYPE_KEY:
			{
				// ランダム
				int no = Random.Range( 0, 7 );
				// Picks one of the seven values counting from eDROP_TYPE_JP_J by offset 0 to 6, so
				// those drop types must stay consecutive in DropObjectData.EDropType.
				int type = (int)DropObjectData.EDropType.eDROP_TYPE_JP_J + no;
				drop.Drop( (DropObjectData.EDropType)type, null, -1, 1.6f );
			}
			break;
			
		case ESlotHitType.eTYPE_ORB_RED:
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_ORB_RED, null, -1, 1.6f );
			break;
			
		case ESlotHitType.eTYPE_ORB_GREEN:
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_ORB_GREEN, null, -1, 1.6f );
			break;

		case ESlotHitType.eTYPE_JEM_WHITE:
			// レアドロップ大きさ1.6倍 白ジェム
			SoundCommon.PlaySoundAsyncOnce( "sound_voice_gem", false );
			drop.Drop( DropObjectData.EDropType.eDROP_TYPE_JEM_WHITE, null, -1, 1.6f );
			break;
		}
	}
	
	//--------------------------------------------------------------------------
	/*******************************************************************
	 * リール絵柄データ削除
	 ******************************************************************/
	private void _ClearSlotSaveData()
	{
		// −1 in the hit type and all three pictures marks no saved result, so the next spin draws
		// anew.
		DataManager.Instance().questManager.slotHitType = -1;
		for( int i = 0; i < 3; i ++ )
		{
			DataManager.Instance().questManager.slotPictNumer[i] = -1;
		}
	}

	/*******************************************************************
	 * 絵柄の解除処理
	 ******************************************************************/
	private void _UnlockCheck()
	{
		// Flags indexed by hit type; entries the debug menu does not set stay false.
		bool[] lockFrag = new bool[(int)ESlotHitType.eTYPE_NUM];
		bool isDebugFrag = false;
		// デバッグ時にロックしてみる
		if( DebugMenu.Instance() != null )
		{
			// When the debug lock switch is on, stage progress is ignored and only the ticked
			// types are locked.
			isDebugFrag = (bool)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_SLOT_LOCK, DEBUG_SET_LOCK );
			lockFrag[ (int)ESlotHitType.eTYPE_COIN_BIG ]		= (bool)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_SLOT_LOCK, DEBUG_LOCK_BIG_COIN );
			lockFrag[ (int)ESlotHitType.eTYPE_PORTION_S ]		= (bool)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_SLOT_LOCK, DEBUG_LOCK_MEAT );
			lockFrag[ (int)ESlotHitType.eTYPE_PORTION_L ]		= (bool)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_SLOT_LOCK, DEBUG_LOCK_MEAT );
			lockFrag[ (int)ESlotHitType.eTYPE_CROWN ]			= (bool)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_SLOT_LOCK, DEBUG_LOCK_CROWN );
			lockFrag[ (int)ESlotHitType.eTYPE_KEY ]				= (bool)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_SLOT_LOCK, DEBUG_LOCK_JACKPOT );
			lockFrag[ (int)ESlotHitType.eTYPE_APPLE ]			= (bool)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_SLOT_LOCK, DEBUG_LOCK_RESCUE );
			lockFrag[ (int)ESlotHitType.eTYPE_AMBULANCE ]		= (bool)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_SLOT_LOCK, DEBUG_LOCK_RESCUE );
			lockFrag[ (int)ESlotHitType.eTYPE_SHEILD ]			= (bool)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_SLOT_LOCK, DEBUG_LOCK_SHIELD );
			lockFrag[ (int)ESlotHitType.eTYPE_WATCH ]			= (bool)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_SLOT_LOCK, DEBUG_LOCK_WATCH );
			lockFrag[ (int)ESlotHitType.eTYPE_SWORD ]			= (bool)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_SLOT_LOCK, DEBUG_LOCK_SWORD );
		}

		// Each unlock row names a hit type and the stage that unlocks it.
		DatabaseSlotUnlock[] unlockDatas = DatabaseSlotUnlock.Load( "database/slot_unlock" );
		for( int i = 0; i < unlockDatas.Length; i ++ )
		{
			if( isDebugFrag == false )
			{
				// ステージ解除
				if( unlockDatas[i].unlockStageId > DataManager.Instance().playerData.latestStage )
				{
					// Rows whose unlock stage lies beyond the player's latest stage zero that type
					// in both tables; e.g. unlockStageId 12 with latestStage 10 removes it from
					// normal and fever draws.
					Instance().m_NormalWeight[ unlockDatas[i].hitId ] = 0;
					Instance().m_FeverWeight[ unlockDatas[i].hitId ] = 0;
				}
			}
			else
			{
				// デバック用ロック解除
				if( lockFrag[ unlockDatas[i].hitId ] == true )
				{
					// In debug mode a ticked type is zeroed in both tables whatever the stage.
					Instance().m_NormalWeight[ unlockDatas[i].hitId ] = 0;
					Instance().m_FeverWeight[ unlockDatas[i].hitId ] = 0;
				}
			}
		}
	}

	/*******************************************************************
	 * ブランクチェック
	 ******************************************************************/
	private bool _BrankPict( EPictType pictType )
	{
		// Returns true to reject a picture for a blank reel when its hit type has zero weight in
		// m_NormalWeight, so locked rewards do not appear as decoys; per-spin zeroing in
		// _DecideReel does not count here.
		bool bCheck = false;
		switch (pictType)
		{
			case EPictType.ePICT_COIN_BIG:
			case EPictType.ePICT_BIG_2:
				// Both big coin pictures follow the big coin weight; the coin variants share their
				// coin type's weight the same way.
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_COIN_BIG ]==0?true:false;
				break;
			case EPictType.ePICT_COIN_50:
			case EPictType.ePICT_COIN_50_2:
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_COIN_50 ]==0?true:false;
				break;
			case EPictType.ePICT_COIN_25:
			case EPictType.ePICT_COIN_25_2:
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_COIN_25 ]==0?true:false;
				break;
			case EPictType.ePICT_COIN_5:
			case EPictType.ePICT_COIN_5_3:
			case EPictType.ePICT_COIN_5_2:
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_COIN_5 ]==0?true:false;
				break;
			case EPictType.ePICT_ORB:
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_ORB_RED ]==0?true:false;
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_ORB_GREEN ]==0?true:false;
				break;
			case EPictType.ePICT_KEY:
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_KEY ]==0?true:false;
				break;
			case EPictType.ePICT_CROWN:
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_CROWN ]==0?true:false;
				break;
			case EPictType.ePICT_WATCH:
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_WATCH ]==0?true:false;
				break;
			case EPictType.ePICT_SHIELD:
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_SHEILD ]==0?true:false;
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_SWORD ]==0?true:false;
				break;
			case EPictType.ePICT_QUESTION:
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_APPLE ]==0?true:false;
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_AMBULANCE ]==0?true:false;
				break;
			case EPictType.ePICT_ROULETTE_BALL:
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_ROULETTE_BALL_SUN ]==0?true:false;
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_ROULETTE_BALL_MOON ]==0?true:false;
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_ROULETTE_BALL_EARTH ]==0?true:false;
				break;
			case EPictType.ePICT_TREASURE:
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_TREASURE_ITEM_RED ]==0?true:false;
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_TREASURE_ITEM_GREEN ]==0?true:false;
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_TREASURE_STAR_GOLD ]==0?true:false;
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_TREASURE_STAR_RED ]==0?true:false;
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_TREASURE_STAR_GREEN ]==0?true:false;
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_TREASURE_UNIT_GOLD ]==0?true:false;
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_TREASURE_UNIT_RED ]==0?true:false;
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_TREASURE_UNIT_GREEN ]==0?true:false;
				break;
			case EPictType.ePICT_JEM:
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_JEM_BLACK ]==0?true:false;
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_JEM_RED ]==0?true:false;
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_JEM_GREEN ]==0?true:false;
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_JEM_BLUE ]==0?true:false;
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_JEM_WHITE ]==0?true:false;
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_JEM_YELLOW ]==0?true:false;
				break;
			case EPictType.ePICT_PORTION:
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_PORTION_L ]==0?true:false;
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_PORTION_S ]==0?true:false;
				break;
			case EPictType.ePICT_SEVEN:
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_SEVEN ]==0?true:false;
				bCheck = m_NormalWeight[ (int)ESlotHitType.eTYPE_SEVEN_REACH ]==0?true:false;
				break;
		}

		// Every EPictType value has a case above, so the result always comes from a weight check.
		return bCheck;
	}
}
