/*
 * Runs one party slot of a coin-pusher battle: the UI prefab with its HP gauge, number and status
 * icons, the 3D card on the table, queued coin attacks and active-skill effects. The constructor
 * loads and caches every child object, and Init syncs them with saved status. Each frame, Update
 * steps a state machine for waiting, card in/out, death, reborn, deck change, skill-ready and four
 * skill effects, then redraws HP and the skill frame. Unless paused, it also turns queued attack
 * parameters into attack animations and refreshes the damage, sword/shield, stun and status UI.
 * Battle state lives in PlayerData and QuestManager arrays indexed by the slot number. Every state
 * switch runs the old state's exit handler before the new state's init, and the attack skills deal
 * their damage inside those exit handlers.
 */
using System.Collections.Generic;
using UnityEngine;

public class PusherCharacter
{
	/// <summary>
	/// Child object names looked up under the loaded prefab with FindChild. The constructor
	/// dereferences each result at once, so a name missing from the prefab throws there.
	/// </summary>
	private const string PARENT_NAME = "pc_a";
	private const string ICON_NAME = "pusher_pc";
	private const string HP_GAUGE_NAME = "pusher_pc_gauge";
	private const string HP_RECOVER_NAME = "heal_num_pc_a";
	private const string CHARGE_ATTACK_NAME = "conbo_num_pc_a";
	private const string SKILL_ANIM_NAME = "skill_sigh_pc";
	private const string HP_NUM_NAME = "pusher_gage_hp_num";
	private const string DAMAGE1_NUM_NAME = "damage_num1_pc_a";
	private const string DAMAGE2_NUM_NAME = "damage_num2_pc_a";
	private const string DAMAGE3_NUM_NAME = "damage_num3_pc_a";
	private const string SKILL_SIGN_NAMEA = "skill_start_sigh";
	private const string STUN_UI = "stun_top";
	private const string SWORD_UI = "icon_sword";
	private const string SWHIELD_UI = "icon_shield";
	private const string STATUS_SIGN_UI = "status_sigh_pc";
	private const string POISON_EFFECT = "fx_boss_skl_poison";
	private const string TEMPTATION_EFFECT = "fx_boss_skl_temptation";

	/// <summary>
	/// Animation clip names. Each one must exist on the object it is played on: the root prefab,
	/// the table card, or a number object.
	/// </summary>
	private const string ANIM_DAMAGE = "pc_dmg_shake";
	private const string ANIM_DAMAGE_3D = "pc_dmg_shake_3d";
	private const string ANIM_CHANGE_IN = "pc_change_in";
	private const string ANIM_CHANGE_OUT = "pc_change_out";
	private const string ANIM_CARD_IN = "pc_card_in";
	private const string ANIM_CARD_OUT = "pc_card_out";
	private const string ANIM_GET_DROP_OBJ = "pc_coin_get_3d";
	private const string ANIM_GET_DROP_ATK_UP = "pc_coin_get_3d_atk_up";
	private const string ANIM_CHARGE_ATTACK = "combo_pc_atk_num";
	private const string ANIM_RECOVER_HP_NUM = "heal_num";
	private const string ANIM_DAMAGE_NUM = "damage_num_pc";
	private const string ANIM_SWORD_SHIELD = "combo_num";
	private const string ANIM_PC_SKILL_FRAME = "pc_card_skill_ready";
	private const string ANIM_TEMPTATION = "uia_skl_temptation";

	/// <summary>
	/// Prefab path for the combo coin sound, which PlayChargeAttackUI spawns with a raised pitch.
	/// The three SE names are passed to SoundCommon.PlaySound.
	/// </summary>
	private const string SOUND_COMBO_NAME = "sound/prefab/coin_fall_effect01";
	private const string SE_POISON = "sound_se_poison";
	private const string SE_DEAD_BOMB = "sound_dead";
    private const string SE_SKILL_HEAL = "sound_se_heal";
    
	/// <summary>
	/// Indexed by (int)EStatusSign, so the order must match the enum: five entries for values 0 to
	/// 4.
	/// </summary>
	private static readonly string[] STATUS_SIGN_SPRITE_NAME = {
					"atk_up", "atk_down", "def_up", "def_down", "doku" };
	/// <summary>
	/// Indexed by attribute - 1, so attribute values are expected to start at 1 and have at most
	/// five values.
	/// </summary>
	private static readonly string[] POISON_TEXTURE_NAME = {
					"ui_poison_fire", "ui_poison_water", "ui_poison_wood", "ui_poison_star", "ui_poison_dark" };
	/// <summary>
	/// Also indexed by the skill's attribute minus 1 when the skill attack effects choose their
	/// texture.
	/// </summary>
	public static readonly string[] SKILL_ATTR_TEX_NAME = {
					"ui_sk_atk_01", "ui_sk_atk_02", "ui_sk_atk_03", "ui_sk_atk_04", "ui_sk_atk_05"};
	/// <summary>
	/// The three damage number objects that PlayDamageNumUI cycles through. The array length sets
	/// the wrap point of m_DamageNo.
	/// </summary>
	public static readonly string[] DAMAGE_NUM_OBJECT_NAME = {
					DAMAGE1_NUM_NAME, DAMAGE2_NUM_NAME, DAMAGE3_NUM_NAME };
	/// <summary>
	/// Digit count for the heal number. Digit i is shown only when the value is at least 10^i, so
	/// at most five digit sprites ever appear.
	/// </summary>
	private const int RECOVER_DIGIT = 5;
	private const string SPRITE_COMMON_NAME = "num_";
	/// <summary>
	/// Seconds each status icon stays on screen before _UpdateStatusSign moves on to the next
	/// active status.
	/// </summary>
	private const float STATUS_CHANGE_TIME = 1.0f;
	private const int CHARGE_ATTACK_DIGIT = 5;
	private const float CHARGE_COUNTUP_FIX_TIME = 0.4f;
	private const int DAMAGE_DIGIT = 5;
	/// <summary>
	/// Minimum seconds spent in the death bomb state, even after the bomb particles have stopped.
	/// </summary>
	private const float DEAD_EFFECT_TIME = 2.0f;
	/// <summary>
	/// Full-width x scale of the HP gauge sprite. _UpdateHp multiplies it by the HP ratio, so half
	/// HP gives 42.
	/// </summary>
	private const float CHARGE_GAUGE_SIZE = 84.0f;
    private const float RECOVER_HP_OFFSET_X = 105.0f;	
	/// <summary>
	/// Pitch of the combo sound rises by 0.05 per combo above 1 and is capped at 1.5. Combo 5 gives
	/// 1.2, and any combo of 11 or more gives 1.5.
	/// </summary>
	private const float SOUND_COMBO_PITCH_UP = 0.05f;
	private const float SOUND_COMBO_PITCH_MAX = 1.5f;
	/// <summary>
	/// Delay in seconds between the start of the death bomb and the death sound.
	/// </summary>
	private const float BOMB_SE_START_TIME = 0.75f;
	/// <summary>
	/// Seconds the reborn state waits before it starts the card-in animation.
	/// </summary>
	private const float REBORN_CARD_IN_TIME = 0.5f;
	/// <summary>
	/// Pause category for PauseManager.IsPause in Update. It is also set as the pauseType of the
	/// skill attack effects, so both respond to the same pause.
	/// </summary>
	private const int PAUSE_TYPE = 254;

	/// <summary>
	/// States of this slot. eSTATE_NONE marks a slot with no card in play: it is set when card-out
	/// finds no living reserve, and PlayCardIn acts only from it. _ExitState also sets it briefly
	/// during every transition.
	/// </summary>
	public enum EPusherCharacterState
	{
		eSTATE_NONE = -1,
		eSTATE_WAIT = 0,
		eSTATE_CARD_IN,
		eSTATE_CARD_OUT_BOMB,
		eSTATE_CARD_OUT,
		eSTATE_CARD_REBORN,
		eSTATE_CARD_DECK_CHANGE,
		eSTATE_SKILL_WAIT_LOOP,
		eSTATE_SKILL_ATTR_ATTACK,
		eSTATE_SKILL_HEAL,
        eSTATE_SKILL_JIWA_HEAL,
        eSTATE_SKILL_BURST_ATTACK,
        eSTATE_SKILL_BLOODY_ATTACK,
		eSTATE_NUM
	}

	/// <summary>
	/// Values index STATUS_SIGN_SPRITE_NAME and the isStatus array in _UpdateStatusSign, and
	/// eSTATUS_NUM is their length. Only ATTACK_UP and DOKU are ever flagged here.
	/// </summary>
	public enum EStatusSign
	{
		eSTATUS_NONE = -1,
		eSTATUS_ATTACK_UP,
		eSTATUS_ATTACK_DOWN,
		eSTATUS_DEFENSE_UP,
		eSTATUS_DEFENSE_DOWN,
		eSTATUS_DOKU,
		eSTATUS_NUM,
	}

	/// <summary>
	/// Selects the material of the table card's skill frame. READY marks a skill usable now; WAIT
	/// marks a battle-only skill while no battle is running.
	/// </summary>
	public enum EStatusSkillSign
	{
		eSTATUS_SKILL_NONE = -1,
		eSTATUS_SKILL_WAIT,
		eSTATUS_SKILL_READY,
	}

	/// <summary>
	/// Receives the damage dealt by the attack skills in their exit handlers.
	/// </summary>
	private Player m_Player;
	/// <summary>
	/// Attack animations in flight. _UpdateAttack updates them and removes each one when it reports
	/// finished.
	/// </summary>
	private List<PusherCharacterAttack> m_Attack;
	/// <summary>
	/// Seconds since the last queued attack was consumed. Once it reaches m_AttackWaitLimitTime,
	/// the next queued parameter is taken.
	/// </summary>
	private float m_AttackWaitTime;
	private float m_AttackWaitLimitTime;
	/// <summary>
	/// Combo count-up fields: m_AttackNumPrev is the start value, m_AttackNum the target,
	/// m_AttackNumCurrent the value drawn, and m_AttackChargeTime the seconds elapsed since the
	/// target was set.
	/// </summary>
	private int m_AttackNum;
	private int m_AttackNumCurrent;
	private int m_AttackNumPrev;
	private float m_AttackChargeTime;
	
	/// <summary>
	/// Root of the loaded UI prefab. Its animation drives the card change in and out, and
	/// _UpdateStateCardIn and _UpdateStateCardOut wait on it.
	/// </summary>
	private GameObject m_Object;

	private int m_No;
	private GameObject m_ParentObject;
	private GameObject m_Icon;
	/// <summary>
	/// 3D card on the table, found by scene path. It holds the particle effects, the skill frame
	/// child and the card texture.
	/// </summary>
	private GameObject m_TableIcon;
	private GameObject m_HpGauge;
	private UILabel m_HpNumLabel;
	/// <summary>
	/// Last HP value drawn. The gauge and label are redrawn only when the HP differs from it.
	/// </summary>
	private int m_HpNumLabelValue;
	private EPusherCharacterState m_State;
	/// <summary>
	/// Seconds spent in the current state. _InitState resets it, and _UpdateState adds the frame
	/// time after each state update.
	/// </summary>
	private float m_Time;
	private ParticleSystem m_AttackUpEffect;
	private ParticleSystem m_DeadBomb;
	private ParticleSystem m_DeadBlack;
	/// <summary>
	/// While true, the card-out animations start at 10 seconds instead of 0. Init sets it for a
	/// card that is already dead, and the bomb state clears it before its own card-out.
	/// </summary>
	private bool m_DeadEnd;
	/// <summary>
	/// Countdown to the death sound during the bomb state; 0 means the sound has already played or
	/// is not due.
	/// </summary>
	private float m_BombSeTime;

	private CardData m_CardData;
	private DatabaseActiveSkill m_Skill;
	/// <summary>
	/// Skill effect objects this slot spawned. Each list is destroyed and cleared only after every
	/// effect in it reports stopped.
	/// </summary>
	private List<ObnerenAnimation> m_SkillAttackEffectList;
	private List<ObnerenAnimation> m_SkillHealEffectList;
	private ObnerenAnimation m_SkillChargeSign;
	private GameObject m_SkillAttackAtlasObj;
	/// <summary>
	/// When false, a charged skill does not switch the slot into the skill-ready loop.
	/// </summary>
	private bool m_IsSkillSignVisible;
	private EStatusSkillSign m_SkillStatus;

	/// <summary>
	/// True while the heal number animation is shown; _UpdateHpRecover hides the number when the
	/// clip ends.
	/// </summary>
	private bool m_Recover;
	private GameObject m_RecoverHPNum;
	private GameObject m_ChargeAttackUI;

	private ObnerenAnimation m_StatusSign;
	private EStatusSign m_Status;
	/// <summary>
	/// Countdown until the status icon rotates; 0 or below triggers the next pick.
	/// </summary>
	private float m_StatusSignTime;
	/// <summary>
	/// When false, an active poison neither shows the DOKU icon nor enters the icon rotation.
	/// </summary>
	private bool m_StatusPoisonVisible;
	private ObnerenAnimation m_PoisonEffect;
	private ObnerenAnimation m_TemptationEffect;

	private GameObject m_SwordUI;
	private GameObject m_ShieldUI;
	private GameObject m_StunUI;
	/// <summary>
	/// Set by StopStunUI to the fade tween's duration, so the stun icon stays up while it fades
	/// after the stun ends.
	/// </summary>
	private float m_StunChangeTime;

	/// <summary>
	/// One number atlas per attribute, indexed by attribute - 1, used for the combo and damage
	/// digits.
	/// </summary>
	private GameObject[] m_NumberAtlas;

	/// <summary>
	/// Index of the next damage number object to use: 0, 1 or 2.
	/// </summary>
	private int m_DamageNo;
	private GameObject m_DamageUI1;
	private GameObject m_DamageUI2;
	private GameObject m_DamageUI3;

// メンバプロパティ

	public DatabaseActiveSkill activeSkill{
		// Plain access to the cached active skill. _ChangeCharacter and ChangeStartingCharacter
		// replace it when the slot's card changes.
		get { return m_Skill; }
		set { m_Skill = value; }
	}

	/// <summary>
	/// Stored in PlayerData under the slot index, so the value belongs to the slot rather than to
	/// this object or to the card currently in it.
	/// </summary>
	public int slipStock{
		get { return DataManager.Instance().playerData.slipStock[m_No]; }
		set { DataManager.Instance().playerData.slipStock[m_No] = value; }
	}

	// ゲットのみ
	public UIPusherSkillButton skillButton {
		// Looks the component up on the icon on every access.
		get { return m_Icon.GetComponent<UIPusherSkillButton>(); }
	}
	
	/// <summary>
	/// Read by _UpdateSkillGauge before it enters the skill-ready loop.
	/// </summary>
	public bool isSkillSignVisible{
		get { return m_IsSkillSignVisible; }
		set { m_IsSkillSignVisible = value; }
	}

	public float attackWaitTime{
		get { return m_AttackWaitTime; }
		set { m_AttackWaitTime = value; }
	}

	public float attackWaitLimitTime{
		get { return m_AttackWaitLimitTime; }
		set { m_AttackWaitLimitTime = value; }
	}
	
	/// <summary>
	/// Number of attack animations still in flight.
	/// </summary>
	public int attackCount {
		get { return m_Attack.Count; }
	}
	
	/// <summary>
	/// Controls only the DOKU icon; poison damage ticks whatever its value.
	/// </summary>
	public bool statusPoisonVisible {
		get { return m_StatusPoisonVisible; }
		set { m_StatusPoisonVisible = value; }
	}
	
///// メンバ関数 /////

	// コンストラクタ
	public PusherCharacter( Player player, int no )
	{
		// The order of setup matters. The prefab is loaded under panelNormal by slot number (slot
		// 0 loads "pusher_pc1"), and its children are cached. The table card is found at
		// "table/pc_card/pc_card_" plus no + 1. The effects start hidden, and the slot's card and
		// skill are read from PlayerData. The constructor ends by applying the card texture and
		// entering WAIT.
		m_Player = player;
		m_Attack = new List<PusherCharacterAttack>();
		m_AttackWaitTime = 0.0f;
		// Default gap of 0.1 seconds between consumed attacks. Attack and Counter restore it, and
		// AddChargeAttack overrides it with the caller's value.
		m_AttackWaitLimitTime = 0.1f;
		m_AttackNum = 0;
		m_AttackNumCurrent = 0;
		m_AttackNumPrev = 0;
		m_AttackChargeTime = 0.0f;
		m_SkillAttackEffectList = new List<ObnerenAnimation>();
		m_SkillHealEffectList = new List<ObnerenAnimation>();
		m_SkillStatus = EStatusSkillSign.eSTATUS_SKILL_NONE;
		m_DamageNo = 0;
		m_StunChangeTime = 0.0f;
		
		string pathParent = ICON_NAME + (no + 1).ToString();
		m_Object = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/normal/" + pathParent,
															PusherManager.Instance().panelNormal, pathParent );
		m_ParentObject = m_Object.transform.FindChild(PARENT_NAME).gameObject;
		m_No = no;
		m_Icon = m_ParentObject.transform.FindChild(ICON_NAME).gameObject;
		
		// The table card must already exist in the scene. GameObject.Find returns null otherwise,
		// and the particle lookups below would then throw.
		string pathTable = "table/pc_card/pc_card_" + (no + 1).ToString();
		m_TableIcon = GameObject.Find(pathTable);
		m_AttackUpEffect = m_TableIcon.transform.FindChild("fx_atk_up").GetComponent<ParticleSystem>();
		m_AttackUpEffect.gameObject.SetActive(false);
		m_DeadBomb = m_TableIcon.transform.Find("fx_dead").GetComponent<ParticleSystem>();
		m_DeadBomb.gameObject.SetActive(false);
		m_DeadEnd = false;
		m_DeadBlack = m_TableIcon.transform.Find("fx_dead_black").GetComponent<ParticleSystem>();
		m_DeadBlack.gameObject.SetActive(false);
		m_BombSeTime = 0.0f;

		m_HpGauge = m_ParentObject.transform.FindChild(HP_GAUGE_NAME).gameObject;
		m_HpNumLabel = m_ParentObject.transform.FindChild(HP_NUM_NAME).GetComponent<UILabel>();
		// -1 cannot equal a non-negative HP, so the first _UpdateHp always draws the gauge and
		// label.
		m_HpNumLabelValue = -1;
		
		m_RecoverHPNum = m_ParentObject.transform.FindChild(HP_RECOVER_NAME).gameObject;
		m_ChargeAttackUI = m_ParentObject.transform.FindChild(CHARGE_ATTACK_NAME).gameObject;

		m_StatusSign = m_ParentObject.transform.FindChild(STATUS_SIGN_UI).GetComponent<ObnerenAnimation>();
		m_StatusSign.gameObject.SetActive(false);
		m_Status = EStatusSign.eSTATUS_NONE;
		m_StatusSignTime = 0.0f;
		m_StatusPoisonVisible = true;

		m_PoisonEffect = m_ParentObject.transform.FindChild(POISON_EFFECT).GetComponent<ObnerenAnimation>();
		m_PoisonEffect.gameObject.SetActive(false);
		m_TemptationEffect = m_ParentObject.transform.FindChild(TEMPTATION_EFFECT).GetComponent<ObnerenAnimation>();
		m_TemptationEffect.gameObject.SetActive(false);
		
		m_SwordUI = m_ParentObject.transform.FindChild(SWORD_UI).gameObject;
		m_SwordUI.SetActive(false);
		m_ShieldUI = m_ParentObject.transform.FindChild(SWHIELD_UI).gameObject;
		m_ShieldUI.SetActive(false);
		m_StunUI = m_ParentObject.transform.FindChild(STUN_UI).gameObject;
		m_StunUI.SetActive(false);

		m_DamageUI1 = m_ParentObject.transform.FindChild(DAMAGE_NUM_OBJECT_NAME[0]).gameObject;
		m_DamageUI2 = m_ParentObject.transform.FindChild(DAMAGE_NUM_OBJECT_NAME[1]).gameObject;
		m_DamageUI3 = m_ParentObject.transform.FindChild(DAMAGE_NUM_OBJECT_NAME[2]).gameObject;

		m_SkillChargeSign = m_ParentObject.transform.FindChild(SKILL_SIGN_NAMEA).GetComponent<ObnerenAnimation>();
		m_SkillChargeSign.SetStopType( ObnerenAnimation.EStopType.eTYPE_DISABLE );
		// Hides the table skill frame. It needs m_ParentObject and m_TableIcon, both assigned
		// above.
		_StopSkillSignAnimation();

		// Starting from NONE means the _ChangeState(WAIT) at the end of the constructor runs no
		// exit handler.
		m_State = EPusherCharacterState.eSTATE_NONE;
		m_Time = 0.0f;
		m_SkillAttackAtlasObj = null;
		PlayerData playerData = DataManager.Instance().playerData;
		m_CardData = playerData.GetActiveCard(m_No);
		m_Skill = m_CardData.GetActiveSkill();
		m_IsSkillSignVisible = true;
		
		UISprite hpSprite = m_HpGauge.GetComponent<UISprite>();
		hpSprite.spriteName = "pusher_pc_gauge_green";
		m_Recover = false;

		// Loads five number atlases, "hit_dmg_num1" to "hit_dmg_num5", into panelVfx. The count
		// reuses CHARGE_ATTACK_DIGIT, which is also five.
		int digit = CHARGE_ATTACK_DIGIT;
		m_NumberAtlas = new GameObject[digit];
		for( int i = 0; i < digit; i++ ){
			string path = "UI/atlas/common/hit_dmg_num" + (i + 1).ToString();
			m_NumberAtlas[i] = GameLoader.Instance().AssetLoadObject( path,
															PusherManager.Instance().panelVfx, null );
			m_NumberAtlas[i].SetActive( true );
		}

		_SetCardVisual();
		_ChangeState(EPusherCharacterState.eSTATE_WAIT);
	}
	
	// デストラクタ
	~PusherCharacter()
	{
	}
	
	// 初期化
	public void Init()
	{
		// Must be called after construction, once battle data is ready. It passes the slot index
		// to the skill button, then restores the combo UI and the seal, temptation, death,
		// attack-up and poison visuals from saved PlayerData.
		m_Icon.GetComponent<UIPusherSkillButton>().characterNo= m_No;

		_InitRecover();
		
		_InitChargeAttack();
		
		PlayerData playerData = DataManager.Instance().playerData;
		if( playerData.sealSkill[m_No] ){
			SetSealSkillIcon(true);
		}

		if( playerData.IsTemptation(m_No) ){
			PlayTemptationEffect();
		}
		
		DeckData.EPositionType positionType = playerData.activeCardPosition[m_No];
		int hp = playerData.GetHp((int)positionType);
		// The card is already dead at load. The bomb is skipped, and m_DeadEnd makes the card-out
		// animations start at their 10-second mark.
		if( hp <= 0 ){
			m_DeadEnd = true;
			_ChangeState(EPusherCharacterState.eSTATE_CARD_OUT);
		}
		
		if( playerData.IsAttackUp(m_No) ){
			PlayStatusSign(EStatusSign.eSTATUS_ATTACK_UP);
			PlayAttackUpEffect();
		}
		
		if( playerData.poisonParameter[m_No].num > 0 && m_StatusPoisonVisible ){
			PlayStatusSign(EStatusSign.eSTATUS_DOKU);
		}
	}
	
	// 更新処理
	public void Update()
	{
		// Without a quest there is no battle data to read, so the whole update is skipped.
		if( DataManager.Instance().questManager == null ){
			return;
		}

		// State, HP and skill gauge update even while paused, so deaths and skill readiness still
		// take effect. The HP check runs after the state update, so a death seen here starts its
		// bomb state in this frame and plays it from the next one.
		_UpdateState();
		_UpdateHp();
		_UpdateSkillGauge();

		// The steps below stop while the pause is active, including the attack queue, the poison
		// ticks and the icon rotations.
		if( PauseManager.IsPause( PAUSE_TYPE ) ){
			return;
		}

		_UpdateAttack();
		_UpdateHpRecover();
		_UpdateDamageUI();
		_UpdateSwordShieldUI();
		_UpdateStunUI();
		_UpdateStatusSign();
	}

	/// <summary>
	/// Queues one coin attack for this slot, and only while a battle is running. animNo cycles
	/// through 0, 1 and 2 with the combo count, so combo 7 gives 1. The target is the boss
	/// currently selected in BossDataManager.
	/// </summary>
	public void Attack( bool isStun = false )
	{
		if( DataManager.Instance().questManager.isBattle ){
			m_AttackWaitLimitTime = 0.1f;
			
			int comboNum = DataManager.Instance().questManager.comboNum;
			PlayerData.BattleAttackParam param;
			param.animNo = comboNum % 3;
			param.comboNum = comboNum;
			param.isStun = isStun;
			param.hitNum = 1;
			param.attackScale = 0;
			param.chargeAttack = 0;
			param.chargeNum = 1;
			param.targetNo = DataManager.Instance().bossDataManager.targetNo;
			DataManager.Instance().playerData.AddBattleAttackParam( m_No, param );
		}
	}

	/// <summary>
	/// Starts the all-enemy attribute attack. Its damage is applied when the state exits.
	/// </summary>
	public void SkillAttrAttack()
	{
		_ChangeState( EPusherCharacterState.eSTATE_SKILL_ATTR_ATTACK );
	}

	/// <summary>
	/// Heals at once in the state's init, then waits for the heal effects to finish.
	/// </summary>
	public void SkillHeal()
	{
		_ChangeState( EPusherCharacterState.eSTATE_SKILL_HEAL );
	}

    /// <summary>
    /// Heals every living slot in the state's init and counts down the remaining turns.
    /// </summary>
    public void SkillJiwaHeal()
    {
        _ChangeState(EPusherCharacterState.eSTATE_SKILL_JIWA_HEAL);
    }

    /// <summary>
    /// Like the attribute attack, but the damage formula also uses the card's attack, passive and
    /// attack-up values.
    /// </summary>
    public void SkillBurstAttack()
    {
        _ChangeState(EPusherCharacterState.eSTATE_SKILL_BURST_ATTACK);
    }

    /// <summary>
    /// Single-target attack whose exit also heals the party by a share of the damage dealt.
    /// </summary>
    public void SkillBloodyAttack()
    {
        _ChangeState(EPusherCharacterState.eSTATE_SKILL_BLOODY_ATTACK);
    }

	/// <summary>
	/// Queues a counter attack. It uses animNo 3, a combo of 1 and the caller's attackScale, always
	/// on the current boss target.
	/// </summary>
	public void Counter( int attackScale )
	{
		if( DataManager.Instance().questManager.isBattle ){
			m_AttackWaitLimitTime = 0.1f;
			
			PlayerData.BattleAttackParam param;
			param.animNo = 3;
			param.comboNum = 1;
			param.isStun = false;
			param.hitNum = 1;
			param.attackScale = attackScale;
			param.chargeAttack = 0;
			param.chargeNum = 1;
			param.targetNo = DataManager.Instance().bossDataManager.targetNo;
			DataManager.Instance().playerData.AddBattleAttackParam( m_No, param );
		}
	}
	
	/// <summary>
	/// Also true for an instant during every transition, because _ExitState sets NONE before the
	/// new state is stored.
	/// </summary>
	public bool IsNone()
	{
		if( m_State == EPusherCharacterState.eSTATE_NONE ){
			return true;
		}
		return false;
	}

	public bool IsWait()
	{
		if( m_State == EPusherCharacterState.eSTATE_WAIT ){
			return true;
		}
		return false;
	}

	/// <summary>
	/// True for every card animation state, including reborn and deck change. Callers use it to
	/// skip effects while the card is moving.
	/// </summary>
	public bool IsCardInOut()
	{
		if( m_State == EPusherCharacterState.eSTATE_CARD_IN ||
			m_State == EPusherCharacterState.eSTATE_CARD_OUT_BOMB ||
			m_State == EPusherCharacterState.eSTATE_CARD_OUT ||
			m_State == EPusherCharacterState.eSTATE_CARD_REBORN ||
			m_State == EPusherCharacterState.eSTATE_CARD_DECK_CHANGE ){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Enables the color tween and plays the skill-charge sign on the UI prefab, separate from the
	/// table skill frame.
	/// </summary>
	public void PlaySkillChargeSign()
	{
		m_SkillChargeSign.gameObject.SetActive( true );
		m_SkillChargeSign.GetComponent<TweenColorObneren>().enabled = true;
		m_SkillChargeSign.PlayOwn( true );
	}

	public bool IsSkillWait()
	{
		if( m_State == EPusherCharacterState.eSTATE_SKILL_WAIT_LOOP ){
			return true;
		}
		return false;
	}

	public bool IsHeal()
	{
		if( m_State == EPusherCharacterState.eSTATE_SKILL_HEAL ){
			return true;
		}
		return false;
	}

	public bool IsJiwaHeal()
	{
		if (m_State == EPusherCharacterState.eSTATE_SKILL_JIWA_HEAL)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sums the icon's local position and the root prefab's local position. m_ParentObject's own
	/// local offset is not part of the sum.
	/// </summary>
	public Vector3 GetIconPosition()
	{
		Vector3 position = m_Icon.transform.localPosition + m_Object.transform.localPosition;
		return position;
	}
	
	/// <summary>
	/// A dead slot never qualifies. For MANEMANE, the battle rule is checked against the last used
	/// skill type when one is recorded. A skill not marked usable outside battle fails while battle
	/// attacks are disabled, unless battleCheck is false. After that, the debug flag or a full
	/// charge makes it usable.
	/// </summary>
	public bool IsEnableSkill( bool battleCheck = true )
	{
		ActiveSkillManager.EActiveSkillType skillType = m_Skill.skillType;
		PusherBattle pusherBattle = PusherManager.Instance().pusherBattle;
		if( IsDead() ){
			return false;
		}
		if( skillType == ActiveSkillManager.EActiveSkillType.eSKILL_MANEMANE ){
			ActiveSkillManager.EActiveSkillType skillType2 = skillType;
			if( DataManager.Instance().playerData.useOldSkillType != ActiveSkillManager.EActiveSkillType.eSKILL_TYPE_NONE ){
				skillType2 = DataManager.Instance().playerData.useOldSkillType;
			}
			if( !ActiveSkillManager.USE_SKILL_NORAML[ (int)skillType2 ] &&
				battleCheck &&
				!pusherBattle.IsAttackEnable() ){
				return false;
			}
		} else if( !ActiveSkillManager.USE_SKILL_NORAML[ (int)skillType ] &&
					battleCheck &&
					!pusherBattle.IsAttackEnable() ){
			return false;
		}

		// The debug override comes after the death and battle checks, so it cannot revive a dead
		// slot's skill.
		if( _IsDebugSkillEnable() ){
			return true;
		}
		if( m_CardData.skillCharge >= m_CardData.GetSkillChargeMax() ){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Does not look at the skill charge. It needs a living slot and the WAIT state, and outside a
	/// battle it needs a skill marked usable there (with the same MANEMANE lookup as
	/// IsEnableSkill).
	/// </summary>
	public bool IsEnableSkillAgain()
	{
		ActiveSkillManager.EActiveSkillType skillType = m_Skill.skillType;
		if( IsDead() ){
			return false;
		}
		if( skillType == ActiveSkillManager.EActiveSkillType.eSKILL_MANEMANE ){
			ActiveSkillManager.EActiveSkillType skillType2 = skillType;
			if( DataManager.Instance().playerData.useOldSkillType != ActiveSkillManager.EActiveSkillType.eSKILL_TYPE_NONE ){
				skillType2 = DataManager.Instance().playerData.useOldSkillType;
			}
			if( !DataManager.Instance().questManager.isBattle &&
				!ActiveSkillManager.USE_SKILL_NORAML[ (int)skillType2 ] ){
				return false;
			}
		} else if( !DataManager.Instance().questManager.isBattle &&
					!ActiveSkillManager.USE_SKILL_NORAML[ (int)skillType ] ){
			return false;
		}
		if( m_State != EPusherCharacterState.eSTATE_WAIT ){
			return false;
		}
		return true;
	}

	/// <summary>
	/// Plays the skill through ActiveSkillManager, then empties the charge and returns to WAIT.
	/// Leaving the skill-ready loop this way hides the table skill frame.
	/// </summary>
	public void UseSkill()
	{
		if( IsEnableSkill() ){
			ActiveSkillManager.Instance().Play( m_Skill.skillId, m_No );
			m_CardData.ResetSkillCharge();
			_ChangeState(EPusherCharacterState.eSTATE_WAIT);
		}
	}

	public void UseSkillAgain()
	{
		if( IsEnableSkillAgain() ){
			ActiveSkillManager.Instance().PlayAgain( m_Skill.skillId, m_No );
		}
	}

	/// <summary>
	/// These helpers read and write the per-slot count in PlayerData through the slipStock
	/// property.
	/// </summary>
	public void AddSlipStock(int stock)
	{ 
		slipStock += stock;
	}

	public void SubSlipStock()
	{ 
		slipStock -= 1;
	}

	public void ResetSlipStock()
	{
		slipStock = 0;
	}

	/// <summary>
	/// Checks each of the six passive card slots for a BLOOD passive. Each one triggers when a roll
	/// of 0 to 99 is below param1, and then heals damage * param2 / 100, at least 1. With damage
	/// 250 and param2 10 that adds 25; with damage 5 it adds 1. The total is applied once, and only
	/// to a living slot.
	/// </summary>
	public void PassiveSkillBlood( int damage )
	{ 
		PlayerData playerData = DataManager.Instance().playerData;
		int heal = 0;
		for( int no = 0; no < 6; no++ ){
			CardData cardData = playerData.GetEnablePassiveCard( (PlayerData.EEnablePassiveCard)no );
			if( cardData != null && cardData.databaseCard.cardId > 0 ){
				DatabasePassiveSkill passiveSkill = cardData.GetPassiveSkill();
				if( passiveSkill != null && passiveSkill.skillType == PassiveSkillManager.EPassiveSkillType.eSKILL_BLOOD ){
					int rnd = Random.Range( 0, 100 );
					if( rnd < passiveSkill.param1 ){
						int value = (damage * passiveSkill.param2) / 100;
						if( value <= 0 ){
							value = 1;
						}
						heal += value;
					}
				}
			}
		}
		DeckData.EPositionType positionType = playerData.activeCardPosition[m_No];
		if( heal > 0 && !IsDead() ){
			playerData.AddHp( (int)positionType, heal );
			// The heal number is shown through the Player's character list at this slot index.
			Player.Instance().character[m_No].PlayRecover( heal );
		}
	}
	
	// カードビジュアル設定
	private void _SetCardVisual()
	{
		// Loads the card material "card_s_" plus the card id padded to six digits (id 123 gives
		// "000123"). It sets the material on the UI icon and the same texture on the table card.
		// With no card, the table card is hidden instead.
		if( m_CardData != null ){
			string icon_path = "UI/material/card_s/card_s_";
			icon_path += m_CardData.databaseCard.cardId.ToString("D6");
			Material mat = LoadAssetBundle.Load(icon_path) as Material;
			UITexture uiTexutre = m_Icon.GetComponent<UITexture>();
			uiTexutre.material = mat;
			m_TableIcon.renderer.material.mainTexture = mat.mainTexture;
		} else {
			m_TableIcon.SetActive( false );
		}
	}
	
	// HPの更新
	private void _UpdateHp()
	{
		PlayerData playerData = DataManager.Instance().playerData;
		DeckData.EPositionType positionType = playerData.activeCardPosition[m_No];
		int hp = playerData.GetHp((int)positionType);
		if( m_HpNumLabelValue != hp ){
			// HP over max, capped at 1 so overhealing does not widen the gauge. With 300 of 600 HP
			// the x scale is 0.5 * 84 = 42.
			float ratio = (float)hp / (float)playerData.GetHpMax((int)positionType);
			ratio = Mathf.Min( ratio, 1.0f );
			Vector3 scale = m_HpGauge.transform.localScale;
			scale.x = ratio * CHARGE_GAUGE_SIZE;
			m_HpGauge.transform.localScale = scale;
			m_HpNumLabel.text = hp.ToString();
			m_HpNumLabelValue = hp;
		}

		// プレイヤーのHPが0ならチェンジして次のキャラクターを表示する
		if( hp <= 0 ){
			// Runs every frame while HP is zero or less. The reset repeats each time, but
			// _UseCardOut changes state only from WAIT or the skill loop, so the bomb starts once
			// and a death during another state waits for the slot to return to WAIT.
			ResetParameterAndVisibleUI();
			_UseCardOut();
		}
	}
	
	// スキルのゲージ更新
	private void _UpdateSkillGauge()
	{
		// A dead slot keeps its current skill frame.
		if( IsDead() ){
			return;
		}

		// While stunned, a slot in the skill loop drops its frame and is set straight to WAIT
		// without running the exit and init handlers; the gauge logic then stops for this frame.
		if( DataManager.Instance().playerData.IsStun(m_No) ){
			if (IsSkillWait()) {
				_StopSkillSignAnimation();
				m_State = EPusherCharacterState.eSTATE_WAIT;
			}
			return;
		}
		
		// Uses IsEnableSkill(false), so the frame lights up even while battle attacks are
		// disabled. In the loop, a battle-only skill switches its frame material between WAIT and
		// READY as the battle starts or ends.
		if( IsEnableSkill( false ) && m_IsSkillSignVisible ){	// スキルがチャージされたら
			if( m_State == EPusherCharacterState.eSTATE_WAIT ){	// Waitのときにスキルがたまったら
				_ChangeState(EPusherCharacterState.eSTATE_SKILL_WAIT_LOOP);
			} else if( m_State == EPusherCharacterState.eSTATE_SKILL_WAIT_LOOP ){
				ActiveSkillManager.EActiveSkillType skillType = m_Skill.skillType;
				if( !ActiveSkillManager.USE_SKILL_NORAML[ (int)skillType ] ){
					if( !DataManager.Instance().questManager.isBattle &&
						m_SkillStatus == EStatusSkillSign.eSTATUS_SKILL_READY ){
						m_SkillStatus = EStatusSkillSign.eSTATUS_SKILL_WAIT;
						_ChangeSkillSignMaterial( m_SkillStatus );
					} else if( DataManager.Instance().questManager.isBattle &&
								m_SkillStatus == EStatusSkillSign.eSTATUS_SKILL_WAIT ){
						m_SkillStatus = EStatusSkillSign.eSTATUS_SKILL_READY;
						_ChangeSkillSignMaterial( m_SkillStatus );
					}
				}
			}
		} else {
			// The loop is left only when the charge has really fallen below max and the debug
			// override is off. A charged skill whose sign has been hidden therefore stays in the
			// loop.
			if(!_IsDebugSkillEnable() && m_State == EPusherCharacterState.eSTATE_SKILL_WAIT_LOOP &&
				m_CardData.skillCharge < m_CardData.GetSkillChargeMax()){
				_ChangeState(EPusherCharacterState.eSTATE_WAIT);
			}
		}
	}
	
	// 攻撃の更新処理
	private void _UpdateAttack()
	{
		// While a tutorial is running, attacks are processed only in its battle and
		// coin-attack-wait states. In other tutorial states even the wait timer stops.
		if( PusherManager.Instance().battleTutorial != null &&
			PusherManager.Instance().battleTutorial.state != PusherBattleTutorial.ETutorialBattleState.eSTATE_BATTLE &&
			PusherManager.Instance().battleTutorial.state != PusherBattleTutorial.ETutorialBattleState.eSTATE_COIN_ATTACK_WAIT ){
			return;
		}

		for( int i = 0; i < m_Attack.Count; i++ ){
			m_Attack[i].Update();
			if( m_Attack[i].IsFinish() ){
				// After RemoveAt the next element moves into index i and is skipped until the next
				// frame.
				m_Attack.RemoveAt( i );
				// In the tutorial coin-attack-wait state, the frame ends as soon as one attack
				// finishes, so nothing new is taken from the queue.
				if( PusherManager.Instance().battleTutorial != null &&
					PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_COIN_ATTACK_WAIT ){
					return;
				}
			}
		}

		// Takes the head of this slot's queue once the wait has elapsed. The head is removed even
		// when attacks are disabled, or when the tutorial already has an attack in flight, so such
		// attacks are dropped, not delayed. The wait and the count-up fields then reset.
		if( m_AttackWaitTime >= m_AttackWaitLimitTime ){
			PlayerData playerData = DataManager.Instance().playerData;
			int count = playerData.GetBattleAttackParamLength( m_No );
			if( count > 0 ){
				bool isAttackEnable = PusherManager.Instance().pusherBattle.IsAttackEnable();
				PlayerData.BattleAttackParam param = playerData.GetBattleAttackParam( m_No, 0 );
				if( isAttackEnable ){
					if( PusherManager.Instance().battleTutorial != null &&
						PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_COIN_ATTACK_WAIT ){
						if( m_Attack.Count == 0 ){
							BossData.EEnemyPosition targetPos = DataManager.Instance().bossDataManager.GetEnemyPosTypeByNo( param.targetNo );
							PusherCharacterAttack attack = new PusherCharacterAttack( m_Icon, m_No,
								param.animNo, param.comboNum, param.isStun, param.hitNum,
								param.attackScale, targetPos, param.chargeAttack, param.chargeNum );
							m_Attack.Add( attack );
						}
					} else {
						BossData.EEnemyPosition targetPos = BossData.EEnemyPosition.eSTATE_ENEMY_POS_NONE;
						// A negative targetNo leaves the target position as NONE. The tutorial
						// branch above looks up the position without this check.
						if( param.targetNo >= 0 ){
							targetPos = DataManager.Instance().bossDataManager.GetEnemyPosTypeByNo( param.targetNo );
						}
						PusherCharacterAttack attack = new PusherCharacterAttack( m_Icon, m_No,
							param.animNo, param.comboNum, param.isStun, param.hitNum, param.attackScale,
							targetPos, param.chargeAttack, param.chargeNum );
						m_Attack.Add( attack );
					}
				}
				playerData.RemoveBattleAttackParam( m_No, param );
				m_AttackWaitTime = 0.0f;
				m_AttackNum = 0;
				m_AttackNumCurrent = 0;
				m_AttackNumPrev = 0;
				m_AttackChargeTime = 0.0f;
			}
		} else {
			m_AttackWaitTime += Time.deltaTime;
		}
		
		// The combo count-up eases from m_AttackNumPrev to m_AttackNum over 0.85 seconds. With
		// prev 10, target 30 and 0.425 seconds elapsed, the ratio is 0.5 and the label shows 20.
		// After a reset both values are 0, so every digit is hidden.
		if( DataManager.Instance().questManager.GetAttackChargeNum( m_No ) > 0 ){
			float ratio = Mathf.Min( 1.0f, m_AttackChargeTime / 0.85f );
			m_AttackNumCurrent = (int)((float)(m_AttackNum - m_AttackNumPrev) * ratio) + m_AttackNumPrev;
			_SetChargeAttackLabel( m_AttackNumCurrent );
			m_AttackChargeTime += Time.deltaTime;
		}
	}
	
	// HP回復の更新
	private void _UpdateHpRecover()
	{
		// Hides the heal number once its animation has stopped, until the next PlayRecover.
		if( m_Recover ){
			if( m_RecoverHPNum.animation.isPlaying == false ){
				m_RecoverHPNum.animation.Stop();
				m_RecoverHPNum.SetActive( false );
				m_Recover = false;
			}
		}
	}
	
	// ダメージ数字の更新
	private void _UpdateDamageUI()
	{
		// Each damage number object is hidden once its animation stops, so PlayDamageNumUI can
		// reuse it.
		if( m_DamageUI1 != null ){
			if( m_DamageUI1.activeInHierarchy && m_DamageUI1.animation.isPlaying == false ){
				m_DamageUI1.SetActive( false );
			}
		}
		if( m_DamageUI2 != null ){
			if( m_DamageUI2.activeInHierarchy && m_DamageUI2.animation.isPlaying == false ){
				m_DamageUI2.SetActive( false );
			}
		}
		if( m_DamageUI3 != null ){
			if( m_DamageUI3.activeInHierarchy && m_DamageUI3.animation.isPlaying == false ){
				m_DamageUI3.SetActive( false );
			}
		}
	}
	
	// ソードとシールドの更新
	private void _UpdateSwordShieldUI()
	{
		PlayerData playerData = DataManager.Instance().playerData;
		// The sword and shield icons restart their clip only when they turn on, so a count that
		// stays above 0 does not replay the animation every frame.
		if( playerData.swordNum[m_No] > 0 ){
			if( m_SwordUI.activeInHierarchy == false ){
				m_SwordUI.SetActive(true);
				m_SwordUI.animation.Play(ANIM_SWORD_SHIELD);
				m_SwordUI.animation[ANIM_SWORD_SHIELD].time = 0f;
			}
		} else {
			if( m_SwordUI.activeInHierarchy ){
				m_SwordUI.SetActive(false);
			}
		}
		
		if( playerData.shieldNum[m_No] > 0 ){
			if( m_ShieldUI.activeInHierarchy == false ){
				m_ShieldUI.SetActive(true);
				m_ShieldUI.animation.Play(ANIM_SWORD_SHIELD);
				m_ShieldUI.animation[ANIM_SWORD_SHIELD].time = 0f;
			}
		} else {
			if( m_ShieldUI.activeInHierarchy ){
				m_ShieldUI.SetActive(false);
			}
		}
	}
	
	// スタンUIの更新
	private void _UpdateStunUI()
	{
		// Reads the component list by index: the second TweenColorObneren is played when the stun
		// icon appears, and the first is the fade that StopStunUI plays. When the stun ends, the
		// icon hides after the fade countdown if StopStunUI started one, and at once otherwise.
		if( DataManager.Instance().playerData.IsStun(m_No) ){
			if (m_StunUI != null && m_StunUI.activeInHierarchy == false) {
				m_StunUI.SetActive(true);
				TweenColorObneren widget = m_StunUI.GetComponents<TweenColorObneren>()[1];
				widget.enabled = true;
				widget.SetTime(0f);
				widget.Play(true);
			}
		} else {
			if (m_StunUI != null && m_StunUI.activeInHierarchy) {
				if (m_StunChangeTime > 0.0f) {
					m_StunChangeTime -= Time.deltaTime;
					if (m_StunChangeTime <= 0.0f) {
						m_StunUI.SetActive(false);
					}
				} else {
					m_StunUI.SetActive(false);
				}
			}
		}
	}
	
	// ステータスアイコンの更新
	private void _UpdateStatusSign()
	{
		PlayerData playerData = DataManager.Instance().playerData;
		DeckData.EPositionType positionType = playerData.activeCardPosition[m_No];
		// 毒
		if( playerData.poisonParameter[m_No].num > 0 && playerData.poisonParameter[m_No].intervalTime > 0.0f && !IsDead() ){
			playerData.poisonParameter[m_No].intervalTime -= Time.deltaTime;
			if( playerData.poisonParameter[m_No].intervalTime <= 0.0f ){
				CommonDefine.EAttribute attribute = playerData.poisonParameter[m_No].attribute;
				int attackValue = playerData.poisonParameter[m_No].attackValue;
				int damage = _CalcPoisonDamage( attribute, attackValue );
				if( IsDead() == false ){
					PlayDamageNumUI( damage, attribute );
					playerData.SubHp( (int)positionType, damage );
					
					_PlayPoisonEffect( playerData.poisonParameter[m_No].attribute );
					
					// SEを鳴らす
					SoundCommon.PlaySound(SE_POISON, false);
				}
				playerData.poisonParameter[m_No].intervalTime = 10.0f;
				playerData.poisonParameter[m_No].num--;
				if( playerData.poisonParameter[m_No].num <= 0 ){
					playerData.ClearPoisonParameter(m_No);
				}
			}
		}

		// Flags the statuses that are active this frame: attack up, and poison when its icon is
		// allowed.
		bool[] isStatus = new bool[(int)EStatusSign.eSTATUS_NUM];
		for( int i = 0; i < isStatus.Length; i++ ){
			isStatus[i] = false;
		}

		if( playerData.IsAttackUp(m_No) ){
			isStatus[(int)EStatusSign.eSTATUS_ATTACK_UP] = true;
		}
		if( playerData.poisonParameter[m_No].num > 0 && m_StatusPoisonVisible ){
			isStatus[(int)EStatusSign.eSTATUS_DOKU] = true;
		}

		// ステータスの変化	
		if( m_StatusSignTime <= 0.0f ){
			int i = 0;
			int no = (int)m_Status;
			EStatusSign change = EStatusSign.eSTATUS_NONE;
			for( i = 0; i < (int)EStatusSign.eSTATUS_NUM; i++ ){
				no = no + 1;
				if( no >= (int)EStatusSign.eSTATUS_NUM ){
					no = 0;
				}
				if( isStatus[no] ){
					change = (EStatusSign)no;
					break;
				}
			}
			
			m_Status = change;
			if( m_Status != EStatusSign.eSTATUS_NONE ){
				UISprite uiSprite = m_StatusSign.transform.GetChild(0).GetComponent<UISprite>();
				string spriteName = STATUS_SIGN_SPRITE_NAME[(int)m_Status];
				uiSprite.spriteName = spriteName;
				
				m_StatusSign.gameObject.SetActive( true );
				m_StatusSignTime = STATUS_CHANGE_TIME;
			} else {
				m_StatusSign.gameObject.SetActive( false );
			}
		} else {
			m_StatusSignTime -= Time.deltaTime;
		}
	}
	
	// ステート遷移
	private void _ChangeState( EPusherCharacterState state )
	{
		// The only path that runs exit and init handlers. The exit runs while m_State still holds
		// the old state, and the init sees the new one.
		_ExitState();
		
		m_State = state;
		
		_InitState();
	}
	
	// ステートの初期化
	private void _InitState()
	{
		// Resets m_Time before dispatching, so every state measures its time from its own init.
		m_Time = 0.0f;
		switch( m_State ){
			case EPusherCharacterState.eSTATE_WAIT:
				_InitStateWait();
				break;
				
			case EPusherCharacterState.eSTATE_CARD_IN:
				_InitStateCardIn();
				break;
				
			case EPusherCharacterState.eSTATE_CARD_OUT_BOMB:
				_InitStateCardOutBomb();
				break;
			
			case EPusherCharacterState.eSTATE_CARD_OUT:
				_InitStateCardOut();
				break;
			
			case EPusherCharacterState.eSTATE_CARD_REBORN:
				_InitStateCardReborn();
				break;
				
			case EPusherCharacterState.eSTATE_CARD_DECK_CHANGE:
				_InitStateCardDeckChange();
				break;
				
			case EPusherCharacterState.eSTATE_SKILL_WAIT_LOOP:
				_InitStateSkillWaitLoop();
				break;
				
			case EPusherCharacterState.eSTATE_SKILL_ATTR_ATTACK:
				_InitStateSkillAttrAttack();
				break;
				
			case EPusherCharacterState.eSTATE_SKILL_HEAL:
				_InitStateSkillHeal();
				break;

            case EPusherCharacterState.eSTATE_SKILL_JIWA_HEAL:
                _InitStateSkillJiwaHeal();
                break;

            case EPusherCharacterState.eSTATE_SKILL_BURST_ATTACK:
                _InitStateSkillBurstAttack();
                break;

            case EPusherCharacterState.eSTATE_SKILL_BLOODY_ATTACK:
                _InitStateSkillBloodyAttack();
                break;
        }
	}
	
	// ステートの終了処理
	private void _ExitState()
	{
		// States with no case, such as NONE, run no exit code. The final NONE is overwritten at
		// once by _ChangeState.
		switch( m_State ){
			case EPusherCharacterState.eSTATE_WAIT:
				_ExitStateWait();
				break;
				
			case EPusherCharacterState.eSTATE_CARD_IN:
				_ExitStateCardIn();
				break;
			
			case EPusherCharacterState.eSTATE_CARD_OUT_BOMB:
				_ExitStateCardOutBomb();
				break;
			
			case EPusherCharacterState.eSTATE_CARD_OUT:
				_ExitStateCardOut();
				break;
			
			case EPusherCharacterState.eSTATE_CARD_REBORN:
				_ExitStateCardReborn();
				break;
				
			case EPusherCharacterState.eSTATE_CARD_DECK_CHANGE:
				_ExitStateCardDeckChange();
				break;
				
			case EPusherCharacterState.eSTATE_SKILL_WAIT_LOOP:
				_ExitStateSkillWaitLoop();
				break;
				
			case EPusherCharacterState.eSTATE_SKILL_ATTR_ATTACK:
				_ExitStateSkillAttrAttack();
				break;
				
			case EPusherCharacterState.eSTATE_SKILL_HEAL:
				_ExitStateSkillHeal();
				break;

            case EPusherCharacterState.eSTATE_SKILL_JIWA_HEAL:
                _ExitStateSkillJiwaHeal();
                break;
				
			case EPusherCharacterState.eSTATE_SKILL_BURST_ATTACK:
                _ExitStateSkillBurstAttack();
                break;
				
			case EPusherCharacterState.eSTATE_SKILL_BLOODY_ATTACK:
                _ExitStateSkillBloodyAttack();
                break;
		}
		m_State = EPusherCharacterState.eSTATE_NONE;
	}
	
	// ステートの更新
	private void _UpdateState()
	{
		switch( m_State ){
			case EPusherCharacterState.eSTATE_WAIT:
				_UpdateStateWait();
				break;
				
			case EPusherCharacterState.eSTATE_CARD_IN:
				_UpdateStateCardIn();
				break;
			
			case EPusherCharacterState.eSTATE_CARD_OUT_BOMB:
				_UpdateStateCardOutBomb();
				break;
			
			case EPusherCharacterState.eSTATE_CARD_OUT:
				_UpdateStateCardOut();
				break;
			
			case EPusherCharacterState.eSTATE_CARD_REBORN:
				_UpdateStateCardReborn();
				break;
				
			case EPusherCharacterState.eSTATE_CARD_DECK_CHANGE:
				_UpdateStateCardDeckChange();
				break;
				
			case EPusherCharacterState.eSTATE_SKILL_WAIT_LOOP:
				_UpdateStateSkillWaitLoop();
				break;
				
			case EPusherCharacterState.eSTATE_SKILL_ATTR_ATTACK:
				_UpdateStateSkillAttrAttack();
				break;
				
			case EPusherCharacterState.eSTATE_SKILL_HEAL:
				_UpdateStateSkillHeal();
				break;

            case EPusherCharacterState.eSTATE_SKILL_JIWA_HEAL:
                _UpdateStateSkillJiwaHeal();
                break;

            case EPusherCharacterState.eSTATE_SKILL_BURST_ATTACK:
                _UpdateStateSkillBurstAttack();
                break;

            case EPusherCharacterState.eSTATE_SKILL_BLOODY_ATTACK:
                _UpdateStateSkillBloodyAttack();
                break;
		}
		
		// Added after the handler runs, so a handler sees 0 on its first frame. REBORN therefore
		// moves on after at least 0.5 seconds of whole frames.
		m_Time += Time.deltaTime;
	}
	
	private void _InitStateWait()
	{
	}

	private void _ExitStateWait()
	{
	}

	private void _UpdateStateWait()
	{
		// Also destroys the heal effects that the bloody attack spawns on exit, because that state
		// hands over to WAIT. The list is cleared only after every effect has stopped.
		if( m_SkillHealEffectList.Count > 0 ){
			int count = 0;
			for( int i = 0; i < m_SkillHealEffectList.Count; i++ ){
				if( m_SkillHealEffectList[i].IsStopOwn() ){
					count++;
				}
			}
			if( count == m_SkillHealEffectList.Count ){
				for( int i = 0; i < count; i++ ){
					GameObject.Destroy( m_SkillHealEffectList[i].gameObject );
				}
				m_SkillHealEffectList.Clear();
			}
		}
	}

	private void _InitStateCardIn()
	{
		// Hides the black death particles left from card-out before the new card slides in.
		if( m_DeadBlack != null ){
			m_DeadBlack.gameObject.SetActive( false );
		}
		_PlayCardInAnim();
	}

	private void _ExitStateCardIn()
	{
	}

	/// <summary>
	/// Waits for both the UI and table card animations to stop, then returns to WAIT.
	/// </summary>
	private void _UpdateStateCardIn()
	{
		if( m_Object.animation.isPlaying == false && m_TableIcon.animation.isPlaying == false ){
			_ChangeState(EPusherCharacterState.eSTATE_WAIT);
		}
	}

	/// <summary>
	/// Clears this slot's combo and charge data, empties the skill charge and ends any temptation.
	/// It then plays the bomb and black particles from the start and schedules the death sound 0.75
	/// seconds later.
	/// </summary>
	private void _InitStateCardOutBomb()
	{
		QuestManager questManager = DataManager.Instance().questManager;
		questManager.ClearChargeAttackValue( m_No );
		questManager.ClearAttackChargeNum( m_No );

		PlayerData playerData = DataManager.Instance().playerData;
		if( playerData.GetActiveCard(m_No) != null ){
			playerData.GetActiveCard(m_No).ResetSkillCharge();
		}
		StopChargeAttackUI();

		if( playerData.IsTemptation(m_No) ){
			playerData.ClearTemptationNum(m_No);
			playerData.ClearTemptationEnemyNo(m_No);
			StopTemptationEffect();
		}

		m_DeadBomb.gameObject.SetActive(true);
		m_DeadBomb.time = 0.0f;
		m_DeadBomb.Play();
		m_DeadBlack.gameObject.SetActive(true);
		m_DeadBlack.time = 0.0f;
		m_DeadBlack.Play();
		
		m_BombSeTime = BOMB_SE_START_TIME;
	}

	/// <summary>
	/// Hides only the bomb. The black particles stay until card-out finishes.
	/// </summary>
	private void _ExitStateCardOutBomb()
	{
		m_DeadBomb.gameObject.SetActive(false);
	}

	/// <summary>
	/// Plays the death sound once. It then waits until the bomb particles stop and at least 2
	/// seconds have passed, and clears m_DeadEnd so card-out plays its animation from the start.
	/// </summary>
	private void _UpdateStateCardOutBomb()
	{
		if( m_BombSeTime > 0.0f ){
			m_BombSeTime -= Time.deltaTime;
			if( m_BombSeTime <= 0.0f ){
				SoundCommon.PlaySound(SE_DEAD_BOMB, false);
				m_BombSeTime = 0.0f;
			}
		}
		
		if( m_DeadBomb.isPlaying == false && m_Time >= DEAD_EFFECT_TIME ){
			m_DeadEnd = false;
			_ChangeState(EPusherCharacterState.eSTATE_CARD_OUT);
		}
	}

	/// <summary>
	/// Does the same cleanup as the bomb init, then plays the card-out animations.
	/// </summary>
	private void _InitStateCardOut()
	{
		QuestManager questManager = DataManager.Instance().questManager;
		questManager.ClearChargeAttackValue( m_No );
		questManager.ClearAttackChargeNum( m_No );
		
		PlayerData playerData = DataManager.Instance().playerData;
		if( playerData.GetActiveCard(m_No) != null ){
			playerData.GetActiveCard(m_No).ResetSkillCharge();
		}
		StopChargeAttackUI();
		
		_PlayCardOutAnim();
	}

	private void _ExitStateCardOut()
	{
	}

	/// <summary>
	/// Once both animations stop, the black particles are hidden. Tutorial HP1 states hold the slot
	/// here and the check repeats each frame. Otherwise a living reserve takes the slot and slides
	/// in, and with no reserve left the slot goes to NONE.
	/// </summary>
	private void _UpdateStateCardOut()
	{
		if( m_Object.animation.isPlaying == false && m_TableIcon.animation.isPlaying == false ){
			if( m_DeadBlack != null ){
				m_DeadBlack.gameObject.SetActive(false);
			}

			if (PusherManager.Instance().battleTutorial != null)
			{
				if (PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_HP1_BOSS_ATTACK ||
					PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_HP1_TEXT2_POP_IN ||
					PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_HP1_TEXT2 ||
					PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_HP1_TEXT2_POP_OUT)
				{
					return;
				}
			}

			// 交代できるならさせる
			if( _ChangeCharacter() ){
				if( PusherManager.Instance().battleTutorial != null &&
					PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_HP1_CHANGE_CHARACTER ){
					PusherManager.Instance().battleTutorial.isGoNextState = true;
				}
				_ChangeState(EPusherCharacterState.eSTATE_CARD_IN);
			} else {
				_ChangeState(EPusherCharacterState.eSTATE_NONE);
			}
		}
	}


	/// <summary>
	/// Reborn has no setup of its own; it only waits REBORN_CARD_IN_TIME before card-in.
	/// </summary>
	private void _InitStateCardReborn()
	{
	}
	
	private void _ExitStateCardReborn()
	{
	}
	
	private void _UpdateStateCardReborn()
	{
		if( m_Time >= REBORN_CARD_IN_TIME ){
			_ChangeState( EPusherCharacterState.eSTATE_CARD_IN );
		}
	}
	
	/// <summary>
	/// Clears the combo data but, unlike card-out, keeps the skill charge, then plays the card-out
	/// animations.
	/// </summary>
	private void _InitStateCardDeckChange()
	{
		QuestManager questManager = DataManager.Instance().questManager;
		questManager.ClearChargeAttackValue( m_No );
		questManager.ClearAttackChargeNum( m_No );
		StopChargeAttackUI();

		_PlayCardOutAnim();
	}

	private void _ExitStateCardDeckChange()
	{
	}

	/// <summary>
	/// Ends like card-out but without the tutorial hold: the next living reserve slides in, or the
	/// slot goes to NONE.
	/// </summary>
	private void _UpdateStateCardDeckChange()
	{
		if( m_Object.animation.isPlaying == false && m_TableIcon.animation.isPlaying == false ){
			if( m_DeadBlack != null ){
				m_DeadBlack.gameObject.SetActive(false);
			}
			
			// 交代できるならさせる
			if( _ChangeCharacter() ){
				_ChangeState(EPusherCharacterState.eSTATE_CARD_IN);
			} else {
				_ChangeState(EPusherCharacterState.eSTATE_NONE);
			}
		}
	}
	
	// 全体攻撃演出再生
	private void _PlayAttackEventAllEnemy()
	{
		// Spawns one attack effect per living boss, placed by the boss's position type, and all of
		// them share one freshly instantiated atlas. Each iteration assigns a new additive
		// material to that shared atlas. Clips are chosen by skill level - 1, so levels start at
		// 1. If every boss is dead the list stays empty, and the update leaves the state on its
		// first frame.
		BossDataManager bossDataManager = DataManager.Instance().bossDataManager;
		m_SkillAttackAtlasObj = GameObject.Instantiate( LoadAssetBundle.Load( "UI/atlas/pusher/skl_attack" ) ) as GameObject;
		for( int i = 0; i < bossDataManager.bossDataList.Count; i++ ){
			BossData bossData = bossDataManager.bossDataList[i];
			if( bossData.IsDead() ){
				continue;
			}
			
			string path = "UI/prefab/parts/pusher/VFX/skill_atk";
			GameObject prefab = GameLoader.Instance().AssetLoadObject(path, PusherManager.Instance().panelVfx, null);
			ObnerenAnimation anim = prefab.GetComponent<ObnerenAnimation>();
			
			Vector3 pos = anim.transform.localPosition;
			pos.x = BossDataManager.X_POS_OFFSET[(int)bossData.positionType];
			pos.y = BossDataManager.Y_POS_OFFSET[(int)bossData.positionType];
			anim.transform.localPosition = pos;
			
			CommonDefine.EAttribute attr = ActiveSkillManager.GetSkillAttribute( m_Skill.skillType );
			string tex_path = "UI/texture/pusher/skill/" + SKILL_ATTR_TEX_NAME[(int)attr - 1];
			Texture tex = LoadAssetBundle.Load( tex_path ) as Texture;
			if( tex ){
				UISprite sprite1 = anim.transform.Find("skl_atk_hit_a").GetChild(0).GetComponent<UISprite>();
				UISprite sprite2 = anim.transform.Find("skl_atk_psn_a").GetChild(0).GetComponent<UISprite>();
				UISprite sprite3 = anim.transform.Find("skl_atk_slash_a").GetChild(0).GetComponent<UISprite>();
				Material mat = new Material( Shader.Find( "Mobile/Particles/Additive" ) );
				UIAtlas atlas = m_SkillAttackAtlasObj.GetComponent<UIAtlas>();
				atlas.spriteMaterial = mat;
				mat.mainTexture = tex;
				atlas.spriteMaterial.mainTexture = tex;
				sprite1.atlas = atlas;
				sprite2.atlas = atlas;
				sprite3.atlas = atlas;
				sprite1.spriteName = "hit";
				sprite2.spriteName = "rainbow";
			}
				
			int level = ActiveSkillManager.GetSkillLevel( m_Skill.skillType );
			anim.transform.Find("skl_atk_hit_a").animation.Play( Player.SKILL_OUT_EFFECT_HIT_ANIM_NAME[level - 1] );
			anim.transform.Find("skl_atk_psn_a").animation.Play( Player.SKILL_OUT_EFFECT_PSN_ANIM_NAME[level - 1] );
			anim.transform.Find("skl_atk_slash_a").animation.Play( Player.SKILL_OUT_EFFECT_SLASH_ANIM_NAME[level - 1] );

			anim.pauseType = PAUSE_TYPE;
			m_SkillAttackEffectList.Add( anim );
		}
		UIPlayer.Instance().SetVisibleBackBlack( true );
	}
	
	// 単体攻撃演出再生
	private void _PlayAttackEventTargetEnemy()
	{
		// The target index is used with BossManager's character list to read the boss's position
		// type.
		int targetEnemy = DataManager.Instance().bossDataManager.targetNo;
		// キャラクタの位置から敵のY座標を割り出す
		int posType = (int)BossManager.Instance().bossCharacterList[targetEnemy].bossData.positionType;
		
		string path = "UI/prefab/parts/pusher/VFX/skill_atk";
		GameObject prefab = GameLoader.Instance().AssetLoadObject(path, PusherManager.Instance().panelVfx, null);
		ObnerenAnimation anim = prefab.GetComponent<ObnerenAnimation>();

		Vector3 pos = anim.transform.localPosition;
		pos.x = BossDataManager.X_POS_OFFSET[posType];
		pos.y = BossDataManager.Y_POS_OFFSET[posType];
		anim.transform.localPosition = pos;

		CommonDefine.EAttribute attr = ActiveSkillManager.GetSkillAttribute( m_Skill.skillType );
		string tex_path = "UI/texture/pusher/skill/" + SKILL_ATTR_TEX_NAME[(int)attr - 1];
		Texture tex = LoadAssetBundle.Load( tex_path ) as Texture;
		if( tex ){
			UISprite sprite1 = anim.transform.Find("skl_atk_hit_a").GetChild(0).GetComponent<UISprite>();
			UISprite sprite2 = anim.transform.Find("skl_atk_psn_a").GetChild(0).GetComponent<UISprite>();
			UISprite sprite3 = anim.transform.Find("skl_atk_slash_a").GetChild(0).GetComponent<UISprite>();
			Material mat = new Material( Shader.Find( "Mobile/Particles/Additive" ) );
			// Here the atlas is instantiated only when the attribute texture loads, unlike the
			// all-enemy version, which always creates it.
			m_SkillAttackAtlasObj = GameObject.Instantiate( LoadAssetBundle.Load( "UI/atlas/pusher/skl_attack" ) ) as GameObject;
			UIAtlas atlas = m_SkillAttackAtlasObj.GetComponent<UIAtlas>();
			atlas.spriteMaterial = mat;
			mat.mainTexture = tex;
			atlas.spriteMaterial.mainTexture = tex;
			sprite1.atlas = atlas;
			sprite2.atlas = atlas;
			sprite3.atlas = atlas;
			sprite1.spriteName = "hit";
			sprite2.spriteName = "rainbow";
		}
			
		int level = ActiveSkillManager.GetSkillLevel( m_Skill.skillType );
		anim.transform.Find("skl_atk_hit_a").animation.Play( Player.SKILL_OUT_EFFECT_HIT_ANIM_NAME[level - 1] );
		anim.transform.Find("skl_atk_psn_a").animation.Play( Player.SKILL_OUT_EFFECT_PSN_ANIM_NAME[level - 1] );
		anim.transform.Find("skl_atk_slash_a").animation.Play( Player.SKILL_OUT_EFFECT_SLASH_ANIM_NAME[level - 1] );

		anim.pauseType = PAUSE_TYPE;
		m_SkillAttackEffectList.Add( anim );
		UIPlayer.Instance().SetVisibleBackBlack( true );
	}
	
	/// <summary>
	/// Only plays the effects. The damage waits for _ExitStateSkillAttrAttack.
	/// </summary>
	private void _InitStateSkillAttrAttack()
	{
		_PlayAttackEventAllEnemy();
	}

	/// <summary>
	/// Deals the damage when the state ends, so any transition out of it, including
	/// DeckChangeCardOut or CardReborn mid-effect, deals it. For each living boss the attack is the
	/// skill's param1 with the card's level and attribute. The first defense-down entry lowers the
	/// defense and is then used up.
	/// </summary>
	private void _ExitStateSkillAttrAttack()
	{
        //攻撃力
        BossDataManager bossDataManager = DataManager.Instance().bossDataManager;
		for( int i = 0; i < bossDataManager.bossDataList.Count; i++ ){
			BossData bossData = bossDataManager.bossDataList[i];
            CardData mineCard = this.m_CardData;
			
			if( bossData.IsDead() ){
				continue;
			}
			
			DamageCalc damageCalc = new DamageCalc();
			damageCalc.isAttackFix = false;
			damageCalc.attack = m_Skill.param1;
			damageCalc.attackLevel = mineCard.level;
			damageCalc.attackAttr = mineCard.databaseCard.attribute;
			damageCalc.attackHitNum = 1;
			damageCalc.defense = bossData.defense;
			damageCalc.defenseLevel = bossData.level;
			damageCalc.defenseHp = bossData.hpMax;
			if( bossData.GetDefenseDownNum() > 0 ){
				damageCalc.defenseStatus -= bossData.GetDefenseDown(0);
			}
			damageCalc.defenseAttr = bossData.activeAttribute;
            int damage = damageCalc.Calc();
			m_Player.AttackDamage( damage , i );

			// キャラの防御力ダウンを消費
			if( bossData.GetDefenseDownNum() > 0 ){
				bossData.SubDefenseDown(0);
			}
		}
		
		// オブジェクトを削除する
		if( m_SkillAttackAtlasObj != null ){
			GameObject.Destroy( m_SkillAttackAtlasObj );
			m_SkillAttackAtlasObj = null;
		}

		// The dark backdrop is turned off only if no other slot is in an attack skill state. Every
		// state except attribute, burst and bloody attack counts as idle here.
		bool b = true;
		for( int i = 0; i < 6; i++ ){
			if( i == m_No ){
				continue;
			}
			if( Player.Instance().character[i] != null &&
				!Player.Instance().character[i].IsNone() &&
				!Player.Instance().character[i].IsWait() &&
				!Player.Instance().character[i].IsCardInOut() &&
				!Player.Instance().character[i].IsSkillWait() &&
				!Player.Instance().character[i].IsHeal() &&
				!Player.Instance().character[i].IsJiwaHeal() ){
				b = false;
			}
		}
		if( b ){
			UIPlayer.Instance().SetVisibleBackBlack( false );
		}
		
		if( PusherManager.Instance().battleTutorial != null &&
			PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_SKILL_FIN_WAIT ){
			PusherManager.Instance().battleTutorial.isGoNextState = true;
		}
		// Removes this slot's entry from PlayerData's skill list once the attack has resolved.
		DataManager.Instance().playerData.RemoveSkillList( m_No );	// スキルバトルタスク削除
	}
	
	private void _UpdateStateSkillAttrAttack()
	{
		// 攻撃演出再生終了
		int count = 0;
		for( int i = 0; i < m_SkillAttackEffectList.Count; i++ ){
			if( m_SkillAttackEffectList[i].IsStopOwn( true, true ) ){
				count++;
			}
		}
		
		if( count == m_SkillAttackEffectList.Count ){
			for( int i = 0; i < m_SkillAttackEffectList.Count; i++ ){
				GameObject.Destroy( m_SkillAttackEffectList[i].gameObject );
				m_SkillAttackEffectList[i] = null;
			}
			m_SkillAttackEffectList.Clear();
			_ChangeState(EPusherCharacterState.eSTATE_WAIT);
		}
	}
	
	/// <summary>
	/// Hides the table skill frame whenever the loop is left through _ChangeState.
	/// </summary>
	private void _ExitStateSkillWaitLoop()
	{
		_StopSkillSignAnimation();
	}
	
	private void _InitStateSkillWaitLoop()
	{
		// A battle-only skill shows the WAIT material outside a battle and READY inside one. Every
		// other skill shows READY.
		ActiveSkillManager.EActiveSkillType skillType = m_Skill.skillType;
		if( !ActiveSkillManager.USE_SKILL_NORAML[ (int)skillType ] ){
			if( !DataManager.Instance().questManager.isBattle ){
				m_SkillStatus = EStatusSkillSign.eSTATUS_SKILL_WAIT;
			} else {
				m_SkillStatus = EStatusSkillSign.eSTATUS_SKILL_READY;
			}
		} else {
			m_SkillStatus = EStatusSkillSign.eSTATUS_SKILL_READY;
		}
		_PlaySkillSignAnimation();
	}
	
	private void _UpdateStateSkillWaitLoop()
	{
	}
	
	private void _InitStateSkillHeal()
	{
		// param1 is the heal amount and param2 an attribute filter, where 0 or less heals every
		// living slot. Each healed slot gets an effect at x = 106 * slot (slot 3 is at 318) and
		// its own heal number. The skill entry is removed here, not on exit.
		int healValue = m_Skill.param1;
		int healAttribute = m_Skill.param2;
		for( int i = 0; i < 6; i++ ){
			PlayerData playerData = DataManager.Instance().playerData;
			DeckData.EPositionType positionType = playerData.activeCardPosition[i];
			if( DataManager.Instance().playerData.IsDead( (int)positionType ) ){
				continue;
			}
			// vallue == 0なら属性関係なく回復
			if( healAttribute > 0 ){
				CommonDefine.EAttribute healCardAttribute = DataManager.Instance().playerData.GetActiveCard(i).databaseCard.attribute;
				if( healAttribute != (int)healCardAttribute ){
					continue;
				}
			}
			
			string path = "UI/prefab/parts/pusher/VFX/skill_heal";
			GameObject prefab = GameLoader.Instance().AssetLoadObject(path, PusherManager.Instance().panelVfx, null);
			ObnerenAnimation anim = prefab.GetComponent<ObnerenAnimation>();
			Vector3 pos = anim.transform.localPosition;
			pos.x = 106.0f * i;
			anim.transform.localPosition = pos;
			m_SkillHealEffectList.Add( anim );
			
			DataManager.Instance().playerData.AddHp( (int)positionType, healValue );
			Player.Instance().character[i].PlayRecover( healValue );
		}
		DataManager.Instance().playerData.RemoveSkillList( m_No );	// スキルバトルタスク削除
	}
	
	private void _ExitStateSkillHeal()
	{
	}
	
	/// <summary>
	/// Waits for every heal effect to stop, then destroys them and returns to WAIT. If nobody was
	/// healed, the list is empty and this happens on the first frame.
	/// </summary>
	private void _UpdateStateSkillHeal()
	{
		// 回復演出再生終了
		int count = 0;
		for( int i = 0; i < m_SkillHealEffectList.Count; i++ ){
			if( m_SkillHealEffectList[i].IsStopOwn() ){
				count++;
			}
		}
		if( count == m_SkillHealEffectList.Count ){
			for( int i = 0; i < count; i++ ){
				GameObject.Destroy( m_SkillHealEffectList[i].gameObject );
			}
			m_SkillHealEffectList.Clear();
			_ChangeState(EPusherCharacterState.eSTATE_WAIT);
		}
	}

	private void _InitStateSkillJiwaHeal()
	{
		// Heal = param2 + max HP * param1 / 100, truncated, with max HP read using the slot number
		// as the index. With param1 10, param2 50 and max HP 800 the heal is 130. Every living
		// slot is healed, the coin count resets, and the parameters reset when the last turn is
		// used.
		PlayerData playerData = DataManager.Instance().playerData;

		int hpMax = playerData.GetHpMax(m_No);
		float ratio = m_Skill.param1 / 100.0f;
		int healValue = (int)(m_Skill.param2 + hpMax * ratio);
		for (int i = 0; i < 6; i++)
		{
			DeckData.EPositionType positionType = playerData.activeCardPosition[i];
			if (DataManager.Instance().playerData.IsDead((int)positionType))
			{
				continue;
			}

			string path = "UI/prefab/parts/pusher/VFX/skill_heal";
			GameObject prefab = GameLoader.Instance().AssetLoadObject(path, PusherManager.Instance().panelVfx, null);
			ObnerenAnimation anim = prefab.GetComponent<ObnerenAnimation>();
			Vector3 pos = anim.transform.localPosition;
			pos.x = 106.0f * i;
			anim.transform.localPosition = pos;
			m_SkillHealEffectList.Add(anim);

			DataManager.Instance().playerData.AddHp((int)positionType, healValue);
			Player.Instance().character[i].PlayRecover(healValue);
		}
		SoundCommon.PlaySound(SE_SKILL_HEAL, false);

		playerData.jiwaHealCoinCount = 0;
		playerData.restJiwaHealTurn--;
		if (playerData.restJiwaHealTurn <= 0)
		{
			playerData.ResetJiwaHealParameter();
		}
	}

	private void _ExitStateSkillJiwaHeal()
	{
	}

	/// <summary>
	/// Same cleanup as the normal heal: it returns to WAIT once every effect has stopped.
	/// </summary>
	private void _UpdateStateSkillJiwaHeal()
	{
		// 回復演出再生終了
		int count = 0;
		for (int i = 0; i < m_SkillHealEffectList.Count; i++)
		{
			if (m_SkillHealEffectList[i].IsStopOwn())
			{
				count++;
			}
		}
		if (count == m_SkillHealEffectList.Count)
		{
			for (int i = 0; i < count; i++)
			{
				GameObject.Destroy(m_SkillHealEffectList[i].gameObject);
			}
			m_SkillHealEffectList.Clear();
			_ChangeState(EPusherCharacterState.eSTATE_WAIT);
		}
	}

    /// <summary>
    /// Same effects as the attribute attack; the damage is applied on exit.
    /// </summary>
    private void _InitStateSkillBurstAttack()
    {
        _PlayAttackEventAllEnemy();
    }

    /// <summary>
    /// Differs from the attribute attack only in its damage inputs. It uses the card's attack with
    /// param1 as the active bonus, the passive attack, and the attack-up percent divided by 100 (30
    /// becomes 0.3).
    /// </summary>
    private void _ExitStateSkillBurstAttack()
    {
        //攻撃力
        BossDataManager bossDataManager = DataManager.Instance().bossDataManager;
        for (int i = 0; i < bossDataManager.bossDataList.Count; i++)
        {
            BossData bossData = bossDataManager.bossDataList[i];
            CardData mineCard = this.m_CardData;

            if (bossData.IsDead())
            {
                continue;
            }

            DamageCalc damageCalc = new DamageCalc();
            damageCalc.isAttackFix = false;
            damageCalc.attack = m_CardData.attack;
            damageCalc.attackActive = m_Skill.param1;
            damageCalc.attackLevel = mineCard.level;
            damageCalc.attackAttr = mineCard.databaseCard.attribute;
            damageCalc.attackHitNum = 1;
            damageCalc.attackPassive = DataManager.Instance().playerData.GetAttackPassive(m_No);
            float attackStatus = 0.0f;
            PlayerData playerData = DataManager.Instance().playerData;
            if (playerData.IsAttackUp(m_No))
            {
                attackStatus = playerData.GetAttackUp(m_No);
            }
            damageCalc.attackStatus = attackStatus / 100.0f;
            damageCalc.defense = bossData.defense;
            damageCalc.defenseLevel = bossData.level;
            damageCalc.defenseHp = bossData.hpMax;
            if (bossData.GetDefenseDownNum() > 0)
            {
                damageCalc.defenseStatus -= bossData.GetDefenseDown(0);
            }
            damageCalc.defenseAttr = bossData.activeAttribute;
            int damage = damageCalc.Calc();
            m_Player.AttackDamage(damage, i);

            // キャラの防御力ダウンを消費
            if (bossData.GetDefenseDownNum() > 0)
            {
                bossData.SubDefenseDown(0);
            }
        }

        // オブジェクトを削除する
        if (m_SkillAttackAtlasObj != null)
        {
            GameObject.Destroy(m_SkillAttackAtlasObj);
            m_SkillAttackAtlasObj = null;
        }

        bool b = true;
        for (int i = 0; i < 6; i++)
        {
            if (i == m_No)
            {
                continue;
            }
            if (Player.Instance().character[i] != null &&
                !Player.Instance().character[i].IsNone() &&
                !Player.Instance().character[i].IsWait() &&
                !Player.Instance().character[i].IsCardInOut() &&
                !Player.Instance().character[i].IsSkillWait() &&
				!Player.Instance().character[i].IsHeal() &&
                !Player.Instance().character[i].IsJiwaHeal())
            {
                b = false;
            }
        }
        if (b)
        {
            UIPlayer.Instance().SetVisibleBackBlack(false);
        }

        if (PusherManager.Instance().battleTutorial != null &&
            PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_SKILL_FIN_WAIT)
        {
            PusherManager.Instance().battleTutorial.isGoNextState = true;
        }
        DataManager.Instance().playerData.RemoveSkillList(m_No);	// スキルバトルタスク削除
    }

    /// <summary>
    /// Returns to WAIT, which triggers the damaging exit, once every attack effect has stopped.
    /// </summary>
    private void _UpdateStateSkillBurstAttack()
    {
        // 攻撃演出再生終了
        int count = 0;
        for (int i = 0; i < m_SkillAttackEffectList.Count; i++)
        {
            if (m_SkillAttackEffectList[i].IsStopOwn(true, true))
            {
                count++;
            }
        }

        if (count == m_SkillAttackEffectList.Count)
        {
            for (int i = 0; i < m_SkillAttackEffectList.Count; i++)
            {
                GameObject.Destroy(m_SkillAttackEffectList[i].gameObject);
                m_SkillAttackEffectList[i] = null;
            }
            m_SkillAttackEffectList.Clear();
            _ChangeState(EPusherCharacterState.eSTATE_WAIT);
        }
    }

    /// <summary>
    /// Plays a single effect on the current target.
    /// </summary>
    private void _InitStateSkillBloodyAttack()
    {
		_PlayAttackEventTargetEnemy();
    }

    /// <summary>
    /// Hits only the current target. Then, if the party has HP left, every living slot heals damage
    /// * param2 / 100, truncated; 400 damage at 25 heals 100. These heal effects go into the heal
    /// list and are destroyed by _UpdateStateWait.
    /// </summary>
    private void _ExitStateSkillBloodyAttack()
    {
        //攻撃力
        int targetEnemy = DataManager.Instance().bossDataManager.targetNo;
        BossData bossData = DataManager.Instance().bossDataManager.bossDataList[targetEnemy];
        CardData mineCard = this.m_CardData;

        DamageCalc damageCalc = new DamageCalc();
        damageCalc.isAttackFix = false;
        damageCalc.attack = m_Skill.param1;
        damageCalc.attackLevel = mineCard.level;
        damageCalc.attackAttr = mineCard.databaseCard.attribute;
        damageCalc.attackHitNum = 1;
        damageCalc.defense = bossData.defense;
        damageCalc.defenseLevel = bossData.level;
        damageCalc.defenseHp = bossData.hpMax;
        if (bossData.GetDefenseDownNum() > 0)
        {
            damageCalc.defenseStatus -= bossData.GetDefenseDown(0);
        }
        damageCalc.defenseAttr = bossData.activeAttribute;
        int damage = damageCalc.Calc();
        m_Player.AttackDamage(damage, targetEnemy);

        float healValue = (float)damage * ((float)m_Skill.param2 / 100.0f);

        // キャラの防御力ダウンを消費
        if (bossData.GetDefenseDownNum() > 0)
        {
            bossData.SubDefenseDown(0);
        }

        // オブジェクトを削除する
        if (m_SkillAttackAtlasObj != null)
        {
            GameObject.Destroy(m_SkillAttackAtlasObj);
            m_SkillAttackAtlasObj = null;
        }

        bool b = true;
        for (int i = 0; i < 6; i++)
        {
            if (i == m_No)
            {
                continue;
            }
            if (Player.Instance().character[i] != null &&
                !Player.Instance().character[i].IsNone() &&
                !Player.Instance().character[i].IsWait() &&
                !Player.Instance().character[i].IsCardInOut() &&
                !Player.Instance().character[i].IsSkillWait() &&
				!Player.Instance().character[i].IsHeal() &&
                !Player.Instance().character[i].IsJiwaHeal())
            {
                b = false;
            }
        }
        if (b)
        {
            UIPlayer.Instance().SetVisibleBackBlack(false);
        }

        if (PusherManager.Instance().battleTutorial != null &&
            PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_SKILL_FIN_WAIT)
        {
            PusherManager.Instance().battleTutorial.isGoNextState = true;
        }

		if (DataManager.Instance().playerData.GetTotalHp() > 0)
		{
			for (int i = 0; i < 6; i++)
			{
				PlayerData playerData = DataManager.Instance().playerData;
				DeckData.EPositionType positionType = playerData.activeCardPosition[i];
				if (DataManager.Instance().playerData.IsDead((int)positionType))
				{
					continue;
				}

				string path = "UI/prefab/parts/pusher/VFX/skill_heal";
				GameObject prefab = GameLoader.Instance().AssetLoadObject(path, PusherManager.Instance().panelVfx, null);
				ObnerenAnimation anim = prefab.GetComponent<ObnerenAnimation>();
				Vector3 pos = anim.transform.localPosition;
				pos.x = 106.0f * i;
				anim.transform.localPosition = pos;
				m_SkillHealEffectList.Add(anim);

				DataManager.Instance().playerData.AddHp((int)positionType, (int)healValue);
				Player.Instance().character[i].PlayRecover((int)healValue);
			}

			// 回復のSEを再生
			SoundCommon.PlaySound(SE_SKILL_HEAL, false);
		}
        DataManager.Instance().playerData.RemoveSkillList(m_No);  // スキルバトルタスク削除
    }

    /// <summary>
    /// Returns to WAIT, which triggers the damaging and healing exit, once every attack effect has
    /// stopped.
    /// </summary>
    private void _UpdateStateSkillBloodyAttack()
    {
        // 攻撃演出再生終了
        int count = 0;
        for (int i = 0; i < m_SkillAttackEffectList.Count; i++)
        {
            if (m_SkillAttackEffectList[i].IsStopOwn(true, true))
            {
                count++;
            }
        }

        if (count == m_SkillAttackEffectList.Count)
        {
            for (int i = 0; i < m_SkillAttackEffectList.Count; i++)
            {
                GameObject.Destroy(m_SkillAttackEffectList[i].gameObject);
                m_SkillAttackEffectList[i] = null;
            }
            m_SkillAttackEffectList.Clear();
            _ChangeState(EPusherCharacterState.eSTATE_WAIT);
        }
    }
	
	/// <summary>
	/// The frame child is "pc_card_" plus (slot + 1) * 10, so slot 2 uses "pc_card_30". The shared
	/// frame time is read before play and written back after, so every slot's frame animation stays
	/// in step.
	/// </summary>
	private void _PlaySkillSignAnimation()
	{
		if( m_ParentObject != null ){
			GameObject skillObj = m_TableIcon.transform.Find("pc_card_" + ((m_No + 1) * 10).ToString()).gameObject;
			if( skillObj != null ){
				float frame = Player.Instance().GetSkillFrameAnimationTime();
				skillObj.animation.Play();
				skillObj.SetActive(true);
				if( m_SkillStatus == EStatusSkillSign.eSTATUS_SKILL_READY ){
					Material mat = LoadAssetBundle.Load("model/Materials/pc_card/card_skill_ready") as Material;
					skillObj.GetComponent<MeshRenderer>().material = mat;
				} else if( m_SkillStatus == EStatusSkillSign.eSTATUS_SKILL_WAIT ){
					Material mat = LoadAssetBundle.Load("model/Materials/pc_card/card_skill_wait") as Material;
					skillObj.GetComponent<MeshRenderer>().material = mat;
				}
				Player.Instance().SetSkillFrameAnimationTime( frame );
			}
		}
	}
	
	/// <summary>
	/// Hides the skill frame child named as in _PlaySkillSignAnimation.
	/// </summary>
	private void _StopSkillSignAnimation()
	{
		if( m_ParentObject != null ){
			GameObject skillObj = m_TableIcon.transform.Find("pc_card_" + ((m_No + 1) * 10).ToString()).gameObject;
			if( skillObj != null ){
				skillObj.SetActive(false);
			}
		}
	}
	
	// カードインアニメーション再生
	private void _PlayCardInAnim()
	{
		// Restarts the change-in clip on the UI prefab and the card-in clip on the table card from
		// time 0.
		if( m_Object != null ){
			m_Object.animation.Play(ANIM_CHANGE_IN);
			m_Object.animation.enabled = true;
			m_Object.animation[ANIM_CHANGE_IN].time = 0f;
		}
		if( m_TableIcon != null ){
			m_TableIcon.animation.Play(ANIM_CARD_IN);
			m_TableIcon.animation.enabled = true;
			m_TableIcon.animation[ANIM_CARD_IN].time = 0f;
		}
	}
	
	// カードアウトアニメーション再生
	private void _PlayCardOutAnim()
	{
		// With m_DeadEnd set, both clips start at 10 seconds, so a clip no longer than that shows
		// its end pose at once.
		if( m_Object != null ){
			m_Object.animation.Play(ANIM_CHANGE_OUT);
			m_Object.animation.enabled = true;
			if( m_DeadEnd ){
				m_Object.animation[ANIM_CHANGE_OUT].time = 10f;
			} else {
				m_Object.animation[ANIM_CHANGE_OUT].time = 0f;
			}
		}
		if( m_TableIcon != null ){
			m_TableIcon.animation.Play(ANIM_CARD_OUT);
			m_TableIcon.animation.enabled = true;
			if( m_DeadEnd ){
				m_TableIcon.animation[ANIM_CARD_OUT].time = 10f;
			} else {
				m_TableIcon.animation[ANIM_CARD_OUT].time = 0f;
			}
		}
	}
	
	// ダメージアニメーション再生
	public void PlayDamageAnim()
	{
		// Plays the damage shake on the UI parent and on the table card, restarting both from time
		// 0.
		if( m_ParentObject != null ){
			m_ParentObject.animation.Play(ANIM_DAMAGE);
			m_ParentObject.animation.enabled = true;
			m_ParentObject.animation[ANIM_DAMAGE].time = 0f;
		}
		if( m_TableIcon != null ){
			m_TableIcon.animation.Play(ANIM_DAMAGE_3D);
			m_TableIcon.animation.enabled = true;
			m_TableIcon.animation[ANIM_DAMAGE_3D].time = 0f;
		}
	}
	
	// 落下物取得アニメーション再生
	public void PlayGetDropObjectAnim( bool attackUp = false)
	{
		// Skipped for a dead, stunned or moving card, and while the table card is already playing
		// any clip, so a running clip is never cut off.
		if( IsDead() ){
			return;
		}
		
		if( DataManager.Instance().playerData.IsStun(m_No) ){
			return;
		}

		if( IsCardInOut() ){
			return;
		}

		if( !m_TableIcon.animation.isPlaying && m_TableIcon != null ){
			string anim_name = ANIM_GET_DROP_OBJ;
			if( attackUp ){
				anim_name = ANIM_GET_DROP_ATK_UP;
			}
			m_TableIcon.animation.Play(anim_name);
			m_TableIcon.animation.enabled = true;
			m_TableIcon.animation[anim_name].time = 0f;
		}
	}
	
	// デバッグメニューから強制でスキルを打つフラグ取得
	private bool _IsDebugSkillEnable()
	{
		// Returns true only when the debug menu exists and its game skill option is on.
		bool isDebugSkillEnable = false;
		
		if( DebugMenu.Instance() ){
			bool isSkillDebug = (bool)DebugMenu.Instance().GetChildDebugValue(
	 										DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_GAME,
	 										(int)DebugMenu.EDebugChildGameType.eDEBUG_CHILD_TYPE_SKILL);
			if( isSkillDebug ){
				isDebugSkillEnable = true;
			}
		}
		
		return isDebugSkillEnable;
	}

	// HP0時の処理
	private void _UseCardOut()
	{
		// Only WAIT and the skill loop start the death bomb. From any other state, _UpdateHp keeps
		// calling this until the slot returns to WAIT.
		if( m_State == EPusherCharacterState.eSTATE_SKILL_WAIT_LOOP ){
			_ChangeState( EPusherCharacterState.eSTATE_CARD_OUT_BOMB );
		} else if( m_State == EPusherCharacterState.eSTATE_WAIT ){
			_ChangeState( EPusherCharacterState.eSTATE_CARD_OUT_BOMB );
		}
	}

	// デッキ変更時、カードチェンジを行う
	public void DeckChangeCardOut()
	{
		// Switches state from any state, so an attack skill still in progress deals its damage on
		// exit.
		_ChangeState( EPusherCharacterState.eSTATE_CARD_DECK_CHANGE );
	}
	
	private void _InitRecover()
	{
	}
	
	// ぷらす回復値の表示アニメーションを再生
	public void PlayRecover( int recover )
	{
		// Shown only for a living slot. Child "num_5" holds the lowest digit and "num_1" the
		// highest, and digit i appears when the value is at least 10^i. A heal of 305 shows three
		// digits and hides two; a heal of 0 shows none.
		if( IsDead() ){
			return;
		}
		
		if( m_RecoverHPNum != null ){
			m_Recover = true;
			m_RecoverHPNum.SetActive(true);

			GameObject top = m_RecoverHPNum.transform.FindChild("num_top").gameObject;
			for( int i = 0; i < RECOVER_DIGIT; i++ ){
				int divValue = 1;
				for( int j = 0; j < i; j++ ){
					divValue *= 10;
				}
				GameObject parentObj = top.transform.FindChild(SPRITE_COMMON_NAME + (RECOVER_DIGIT - i)).gameObject;
				if( recover >= divValue ){
					parentObj.SetActive(true);
					UISprite spirte = parentObj.GetComponent<UISprite>();
					int value = Utility.GetDigitValue(recover, i);
					string path = SPRITE_COMMON_NAME + value;
					if( spirte.spriteName != path ){
						spirte.spriteName = path;
					}
				} else {
					parentObj.SetActive(false);
				}
			}

			m_RecoverHPNum.animation.Play(ANIM_RECOVER_HP_NUM);
			m_RecoverHPNum.animation[ANIM_RECOVER_HP_NUM].time = 0.0f;
		}
	}
	
	// コンボ数の表示を開始
	public void PlayChargeAttackUI( int chargeAttack )
	{
		// Sets each digit's atlas by the card's attribute. The count-up then restarts from the
		// currently shown value toward the new total, and _UpdateAttack advances it. Coin sounds
		// that have finished are destroyed, and a new pitched one spawns only if fewer than six
		// were found.
		if( m_ChargeAttackUI != null ){
			m_ChargeAttackUI.SetActive(true);
			
			GameObject top = m_ChargeAttackUI.transform.FindChild("num_top").gameObject;
			for( int i = 0; i < CHARGE_ATTACK_DIGIT; i++ ){
				int divValue = 1;
				for( int j = 0; j < i; j++ ){
					divValue *= 10;
				}
				GameObject parentObj = top.transform.FindChild(SPRITE_COMMON_NAME + (CHARGE_ATTACK_DIGIT - i)).gameObject;
				UISprite spirte = parentObj.GetComponent<UISprite>();
				int attribute = (int)m_CardData.databaseCard.attribute;
				spirte.atlas = m_NumberAtlas[attribute - 1].GetComponent<UIAtlas>();
			}
			
			m_AttackNumPrev = m_AttackNumCurrent;
			m_AttackNum = chargeAttack;
			m_AttackChargeTime = 0.0f;
			_SetChargeAttackLabel( m_AttackNumCurrent );
			
			m_ChargeAttackUI.animation.Play(ANIM_CHARGE_ATTACK);
			m_ChargeAttackUI.animation[ANIM_CHARGE_ATTACK].time = 0.0f;
			
			// SEを生成
			int count = GameObject.FindGameObjectsWithTag("fall_coin").Length;
			for( int i=0 ; i<count ; i++ ){
				GameObject obj = GameObject.FindGameObjectsWithTag("fall_coin")[i];
				if( obj != null ){
					SoundBase soundBase = obj.GetComponent<SoundBase>();
					if( !soundBase.audio.isPlaying ){
						GameObject.Destroy( soundBase.gameObject );
					}
				}
			}
			if( count < 6 ){
				GameObject sound = GameLoader.Instance().AssetLoadObject( SOUND_COMBO_NAME, null, null  );

				int comboNum = DataManager.Instance().questManager.comboNum;
				float upValue = SOUND_COMBO_PITCH_UP;
				// 1.0 plus 0.05 per combo above 1, capped at 1.5. Combo 5 gives 1.2, and a combo
				// of 0 gives 0.95.
				float pitch = Mathf.Min( SOUND_COMBO_PITCH_MAX, 1.0f + (comboNum - 1) * upValue );
				sound.GetComponent<AudioSource>().pitch = pitch;
			}
		}
	}
	
	// コンボ数の値をセットする
	private void _SetChargeAttackLabel( int chargeAttack )
	{
		// Uses the same digit layout as PlayRecover, with the digit sprites drawn from the atlas
		// chosen in PlayChargeAttackUI.
		GameObject top = m_ChargeAttackUI.transform.FindChild("num_top").gameObject;
		for( int i = 0; i < CHARGE_ATTACK_DIGIT; i++ ){
			int divValue = 1;
			for( int j = 0; j < i; j++ ){
				divValue *= 10;
			}
			GameObject parentObj = top.transform.FindChild(SPRITE_COMMON_NAME + (CHARGE_ATTACK_DIGIT - i)).gameObject;
			if( chargeAttack >= divValue ){
				parentObj.SetActive(true);
				UISprite spirte = parentObj.GetComponent<UISprite>();
				int value = Utility.GetDigitValue(chargeAttack, i);
				string path = SPRITE_COMMON_NAME + value;
				if( spirte.spriteName != path ){
					spirte.spriteName = path;
				}
			} else {
				parentObj.SetActive(false);
			}
		}
	}
	
	// コンボ数の表示を停止
	public void StopChargeAttackUI()
	{
		// Zeroes the count-up fields as well, so the next PlayChargeAttackUI counts up from 0.
		if( m_ChargeAttackUI != null ){
			m_ChargeAttackUI.SetActive(false);
		}
		m_AttackNum = 0;
		m_AttackNumCurrent = 0;
		m_AttackNumPrev = 0;
		m_AttackChargeTime = 0.0f;
	}
	
	/// <summary>
	/// Restores the combo display from the quest's saved value when a slot is initialized.
	/// </summary>
	private void _InitChargeAttack()
	{
		QuestManager questManager = DataManager.Instance().questManager;
		int chargeAttack = questManager.GetChargeAttackValue(m_No);
		if( chargeAttack > 0 ){
			PlayChargeAttackUI( chargeAttack );
		} else {
			StopChargeAttackUI();
		}
	}
	
	/// <summary>
	/// Has no effect unless the slot is empty (NONE).
	/// </summary>
	public void PlayCardIn()
	{
		if( m_State == EPusherCharacterState.eSTATE_NONE ){
			_ChangeState(EPusherCharacterState.eSTATE_CARD_IN);
		}
	}

	public void AddChargeAttack( int hitNum, int targetEnemyNo, float attackWaitLimitTime, int attackScale )
	{	// チャージ攻撃地点で出てくる拡散コインを拾ったときに呼ばれる関数
		QuestManager questManager = DataManager.Instance().questManager;
		if( IsDead() ){
			return;
		}
		
		if( !PusherManager.Instance().pusherBattle.IsAttackEnable() ){
			return;
		}
		
		// The queued attack takes the quest's current charge value and count. The caller's wait
		// limit sets how long the queue waits before taking it.
		int chargeAttackValue = questManager.GetChargeAttackValue( m_No );
		int chargeAttackNum = questManager.attackChargeNum[m_No];
		
		// Attackを実行するとすぐに減るので、0で開始。
		m_AttackWaitTime = 0;
		m_AttackWaitLimitTime = attackWaitLimitTime;
		
		PlayerData.BattleAttackParam param;
		param.animNo = 0;
		param.comboNum = 1;		// ダミーでいいや。
		param.isStun = true;
		param.hitNum = hitNum;
		param.attackScale = attackScale;

		param.chargeAttack = chargeAttackValue;
		param.chargeNum = chargeAttackNum;
		param.targetNo = targetEnemyNo;
		DataManager.Instance().playerData.AddBattleAttackParam( m_No, param );
	}
	
	// キャラクタ交代
	private bool _ChangeCharacter()
	{
		// Takes the first living reserve among positions 6 to 9. Reserves after it shift down one
		// place, and the outgoing position goes to index 9. With reserves [A, B, C, D] and A dead,
		// the slot takes B and the reserves become [A, C, D, outgoing]. The positions are already
		// swapped even when the new card turns out to be null.
		PlayerData playerData = DataManager.Instance().playerData;
		DeckData.EPositionType changeActiveCardPosType = playerData.activeCardPosition[m_No];
		int changeNo = -1;
		
		for( int i = 6; i < 10; i++ ){
			if( playerData.IsDead( (int)playerData.activeCardPosition[i] ) == false ){
				changeNo = i;
				break;
			}
		}
		
		// 控えがいない、みんな瀕死！！
		if( changeNo < 0 ){
			return false;
		}

		// 交代開始
		playerData.activeCardPosition[m_No] = playerData.activeCardPosition[changeNo];
		
		for( int i = changeNo; i < 10; i++ ){
			if( i == 9 ){
				playerData.activeCardPosition[i] = changeActiveCardPosType;
			} else {
				playerData.activeCardPosition[i] = playerData.activeCardPosition[i + 1];
			}
		}
		
		m_CardData = playerData.GetActiveCard(m_No);
		if( m_CardData == null ){
			return false;
		}
		m_Skill = m_CardData.GetActiveSkill();
		
		_SetCardVisual();
		return true;
	}
	
	// 敵のHPを減らす前の算出結果を取得
	public int PreCalcEnemyDamage( int targetEnemy, int attackValue, int hitNum )
	{
		// Previews damage without touching boss HP or using up defense-down. It counts one more
		// hit than hitNum, uses a combo of 1, and takes the slot's current charge count and
		// passive attack.
		int damage = 0;
		
		DataManager dm = DataManager.Instance();
		PlayerData playerData = dm.playerData;
		BossData bossData = dm.bossDataManager.bossDataList[targetEnemy];
		
		DamageCalc damageCalc = new DamageCalc();
		int chargeAttack = (int)( attackValue * 1.0f );
		damageCalc.attack = chargeAttack;
		damageCalc.attackLevel = playerData.GetActiveCard(m_No).level;
		damageCalc.attackAttr = playerData.GetActiveCard(m_No).databaseCard.attribute;
		damageCalc.attackCombo = 1;
		damageCalc.attackHitNum = hitNum + 1;
		damageCalc.attackChargeNum = DataManager.Instance().questManager.attackChargeNum[m_No];
		damageCalc.attackPassive = playerData.GetAttackPassive(m_No);
		damageCalc.defense = bossData.defense;
		damageCalc.defenseLevel = bossData.level;
		damageCalc.defenseHp = bossData.hpMax;
		if( bossData.GetDefenseDownNum() > 0 ){
			damageCalc.defenseStatus -= bossData.GetDefenseDown(0);
		}
		damageCalc.defenseAttr = bossData.activeAttribute;
		damage = damageCalc.Calc( false );
		
		return damage;
	}
	
	// ダメージNUMの表示
	public void PlayDamageNumUI( int damageValue, CommonDefine.EAttribute attribute )
	{
		// Cycles through the three damage objects. Four quick hits use objects 1, 2 and 3, and the
		// fourth restarts object 1's animation. Digits use the attribute's atlas and the same
		// layout as the heal number.
		GameObject object2 = null;
		
		switch( m_DamageNo ){
			case 0:
				object2 = m_DamageUI1;
				break;
			case 1:
				object2 = m_DamageUI2;
				break;
			case 2:
				object2 = m_DamageUI3;
				break;
		}
		
		GameObject top = object2.transform.FindChild("num_top").gameObject;
		for( int i = 0; i < DAMAGE_DIGIT; i++ ){
			int divValue = 1;
			for( int j = 0; j < i; j++ ){
				divValue *= 10;
			}
			GameObject parentObj = top.transform.FindChild(SPRITE_COMMON_NAME + (DAMAGE_DIGIT - i)).gameObject;
			if( damageValue >= divValue ){
				parentObj.SetActive(true);
				UISprite spirte = parentObj.GetComponent<UISprite>();
				spirte.atlas = m_NumberAtlas[(int)attribute - 1].GetComponent<UIAtlas>();
				int value = Utility.GetDigitValue(damageValue, i);
				string path = SPRITE_COMMON_NAME + value;
				if( spirte.spriteName != path ){
					spirte.spriteName = path;
				}
			} else {
				parentObj.SetActive(false);
			}
		}
		
		object2.SetActive( true );
		object2.animation.Play(ANIM_DAMAGE_NUM);
		object2.animation.enabled = true;
		object2.animation[ANIM_DAMAGE_NUM].time = 0f;
		m_DamageNo++;
		if( m_DamageNo >= DAMAGE_NUM_OBJECT_NAME.Length ){
			m_DamageNo = 0;
		}
	}

	/// <summary>
	/// Plays the fade tween (the first component) from the start and times the countdown to it.
	/// Does nothing when the icon is not shown.
	/// </summary>
	public void StopStunUI()
	{
		if (m_StunUI != null && m_StunUI.activeInHierarchy) {
			TweenColorObneren widget = m_StunUI.GetComponents<TweenColorObneren>()[0];
			widget.enabled = true;
			widget.SetTime(0f);
			widget.Play(true);
			m_StunChangeTime = widget.duration;
		}

	}
	
	/// <summary>
	/// Starts the reborn state from whatever state the slot is in.
	/// </summary>
	public void CardReborn()
	{
		_ChangeState( EPusherCharacterState.eSTATE_CARD_REBORN );
	}

	// 戦闘開始時にリーダーカードに入れ替える必要があるかをチェック
	public void ChangeStartingCharacter()
	{
		// Puts the card whose position equals the slot number back into this slot, searching all
		// ten entries. If slot 0 holds position 3 and index 7 holds position 0, the two entries
		// are swapped.
		PlayerData playerData = DataManager.Instance().playerData;
		DeckData.EPositionType positionType = playerData.activeCardPosition[m_No];
		if( (int)positionType != m_No ){
			int changeNo = -1;
			for( int i = 0; i < 10; i++ ){
				if( (int)playerData.activeCardPosition[i] == m_No ){
					changeNo = i;
					break;
				}
			}
			if( changeNo >= 0 ){
				playerData.activeCardPosition[m_No] = playerData.activeCardPosition[changeNo];
				playerData.activeCardPosition[changeNo] = positionType;
				m_CardData = playerData.GetActiveCard(m_No);
				if( m_CardData != null ){
					m_Skill = m_CardData.GetActiveSkill();
				}
				_SetCardVisual();
			}
		}
	}
	
	// 状態異常アイコンの表示
	public void PlayStatusSign( EStatusSign status )
	{
		// Acts only while the icon is hidden. Once it is shown, _UpdateStatusSign's rotation
		// decides what it displays.
		if( m_StatusSign.gameObject.activeInHierarchy == false ){
			m_StatusSign.gameObject.SetActive( true );
			m_StatusSign.stopIgnoreLoop = false;
			m_StatusSign.PlayOwn( true );
			m_Status = status;
			m_StatusSignTime = STATUS_CHANGE_TIME;
			
			UISprite uiSprite = m_StatusSign.transform.GetChild(0).GetComponent<UISprite>();
			string spriteName = STATUS_SIGN_SPRITE_NAME[(int)m_Status];
			uiSprite.spriteName = spriteName;
		}
	}
	
	// 毒のダメージ算出
	private int _CalcPoisonDamage( CommonDefine.EAttribute attribute, int attackValue )
	{
		// The poison's attribute attacks this slot card's attribute as a non-player, critical hit.
		int damage = 0;
		DamageCalc damageCalc = new DamageCalc();
		damageCalc.attack = attackValue;
		damageCalc.attackAttr = attribute;
		damageCalc.isCritical = true;
		damageCalc.isPlayerAttack = false;
		damageCalc.defenseAttr = DataManager.Instance().playerData.GetActiveCard(m_No).databaseCard.attribute;
		damage = damageCalc.Calc();
		return damage;
	}
	
	// 毒属性の演出再生
	private void _PlayPoisonEffect( CommonDefine.EAttribute attribute )
	{
		// Swaps the texture on the poison sprite's atlas material to match the poison attribute,
		// then plays the effect.
		if( m_PoisonEffect != null ){
			string path = "UI/texture/pusher/" + POISON_TEXTURE_NAME[(int)attribute - 1];
			Texture tex = LoadAssetBundle.Load( path ) as Texture;
			UISprite uiSprite = m_PoisonEffect.gameObject.transform.GetChild(0).GetComponent<UISprite>();
			uiSprite.atlas.spriteMaterial.mainTexture = tex;
			
			m_PoisonEffect.gameObject.GetComponent<TweenColorObneren>().enabled = true;
			m_PoisonEffect.gameObject.SetActive( true );
			m_PoisonEffect.PlayOwn( true );
		}
	}
	
	public void StopPoisonEffect()
	{
		if( m_PoisonEffect != null ){
			m_PoisonEffect.gameObject.SetActive( false );
		}
	}
	
	// 誘惑演出の再生
	public void PlayTemptationEffect()
	{
		// Needs two TweenColorObneren components on the "heart" child: the first plays when the
		// effect starts and the second when it stops.
		if( m_TemptationEffect != null ){
			m_TemptationEffect.gameObject.SetActive( true );
			m_TemptationEffect.stopIgnoreLoop = false;
			m_TemptationEffect.pauseChild = false;
			m_TemptationEffect.PlayOwn( false );
			
			TweenColorObneren[] widgets = m_TemptationEffect.transform.FindChild( "heart" ).GetComponents<TweenColorObneren>();
			widgets[0].enabled = true;
			widgets[1].enabled = false;
			widgets[0].ResetWidget();
			widgets[0].SetTime( 0.0f );
			widgets[0].Play( true );
		}
	}
	
	/// <summary>
	/// Plays the second heart tween but leaves the effect object active.
	/// </summary>
	public void StopTemptationEffect()
	{
		if( m_TemptationEffect != null ){
			TweenColorObneren[] widgets = m_TemptationEffect.transform.FindChild( "heart" ).GetComponents<TweenColorObneren>();
			widgets[0].enabled = false;
			widgets[1].enabled = true;
			widgets[1].ResetWidget();
			widgets[1].SetTime( 0.0f );
			widgets[1].Play( true );
		}
	}
	
	// コマ送りの値を取得する
	public float GetSkillFrameAnimationTime()
	{
		// Returns 0 when the frame is hidden. _PlaySkillSignAnimation uses this value, through
		// Player, to keep the slots in step.
		float frame = 0.0f;
		if( m_ParentObject != null ){
			GameObject skillObj = m_TableIcon.transform.Find("pc_card_" + ((m_No + 1) * 10).ToString()).gameObject;
			if( skillObj.activeInHierarchy ){
				frame = skillObj.animation[ANIM_PC_SKILL_FRAME].time;
			}
		}
		return frame;
	}

	// コマ送りの値をセットする
	public void SetSkillFrameAnimationTime( float animationFrame )
	{
		// Writes the time only to a visible frame, and starts its clip from that time.
		if( m_ParentObject != null ){
			GameObject skillObj = m_TableIcon.transform.Find("pc_card_" + ((m_No + 1) * 10).ToString()).gameObject;
			if( skillObj.activeInHierarchy ){
				skillObj.animation[ANIM_PC_SKILL_FRAME].time = animationFrame;
				skillObj.animation.Play(ANIM_PC_SKILL_FRAME);
			}
		}
	}

	/// <summary>
	/// Loads the material for the given status. For any other value the name stays empty.
	/// </summary>
	private void _ChangeSkillSignMaterial( EStatusSkillSign changeStatus )
	{
		string materialName = string.Empty;
		if( changeStatus == EStatusSkillSign.eSTATUS_SKILL_WAIT ){
			materialName = "card_skill_wait";
		} else if( changeStatus == EStatusSkillSign.eSTATUS_SKILL_READY ){
			materialName = "card_skill_ready";
		}

		if( m_ParentObject != null ){
			GameObject skillObj = m_TableIcon.transform.Find("pc_card_" + ((m_No + 1) * 10).ToString()).gameObject;
			if( skillObj != null ){
				Material mat = LoadAssetBundle.Load( "model/Materials/pc_card/" + materialName ) as Material;
				skillObj.GetComponent<MeshRenderer>().material = mat;
			}
		}
	}
	
	// スキル封印アイコンの表示切替
	public void SetSealSkillIcon( bool visible )
	{
		// Shows or hides the seal mark on the table card.
		if( m_TableIcon != null ){
			GameObject sealObj = m_TableIcon.transform.Find("skill_impossible").gameObject;
			if( sealObj != null ){
				sealObj.SetActive( visible );
			}
		}
	}
	
	// 自分のHPが0になっているか取得
	public bool IsDead()
	{
		// Judged by the deck position now assigned to this slot, so the answer changes after a
		// card swap.
		bool isDead = false;
		DeckData.EPositionType positionType = DataManager.Instance().playerData.activeCardPosition[m_No];
		if( DataManager.Instance().playerData.IsDead( (int)positionType ) ){
			isDead = true;
		}
		return isDead;
	}

	// 攻撃力アップの演出再生	
	public void PlayAttackUpEffect()
	{
		// Starts only when the effect is inactive, so repeated calls do not restart it.
		if( m_AttackUpEffect.gameObject != null && !m_AttackUpEffect.gameObject.activeInHierarchy ){
			m_AttackUpEffect.gameObject.SetActive(true);
			m_AttackUpEffect.time = 0.0f;
			m_AttackUpEffect.Play();
		}
	}
	
	// 攻撃力アップの演出終了	
	public void StopAttackUpEffect()
	{
		// Hides the attack-up particles if they are showing.
		if( m_AttackUpEffect.gameObject != null && m_AttackUpEffect.gameObject.activeInHierarchy ){
			m_AttackUpEffect.gameObject.SetActive(false);
		}
	}
	
	// パラメータとUI表示状態の初期化（死んだときとか使う）
	public void ResetParameterAndVisibleUI()
	{
		// Clears this slot's sword, shield, stun, seal, poison, temptation and attack-up data in
		// PlayerData and hides their visuals. _UpdateHp calls it every frame while the HP is zero
		// or less.
		PlayerData playerData = DataManager.Instance().playerData;
		playerData.swordNum[m_No] = 0;
		playerData.shieldNum[m_No] = 0;
		playerData.ClearStunTurns(m_No);
		playerData.sealSkill[m_No] = false;
		SetSealSkillIcon( false );
		playerData.ClearPoisonParameter(m_No);
		StopPoisonEffect();
		if( playerData.IsTemptation(m_No) ){
			playerData.ClearTemptationNum(m_No);
			playerData.ClearTemptationEnemyNo(m_No);
			StopTemptationEffect();
		}
		playerData.ClearAttackUpList(m_No);
		StopAttackUpEffect();
	}
}
