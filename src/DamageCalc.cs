/*
 * Computes the integer damage of one hit from attacker and defender stats, which are set through
 * the properties before Calc is called. Calc sums attack and passive, and defense and passive,
 * takes the level gap, and looks up an attribute multiplier offset and a strong/weak label, which
 * it stores in attrRatio and attrCompType for the caller to read afterwards. Player hits scale
 * attack by charge or skill, critical, attribute, sword, status and the quest's special rate, then
 * subtract a randomized, level-adjusted defense. Enemy hits skip defense and apply only status,
 * attribute and a small clamped percentage. Each Calc call draws one Unity random number, so
 * identical inputs can give different results.
 */
using UnityEngine;

public class DamageCalc {
	//---Const---
	private const int			DEFENSE_RAND_MIN							= -35;
	/// <summary>
	/// Random.Range with int arguments excludes its upper bound, so Calc passes DEFENSE_RAND_MAX+1
	/// to get -35..35, then scales it by 0.1 into a -3.5..3.5 percent swing.
	/// </summary>
	private const int			DEFENSE_RAND_MAX							= 35;
	
	/// <summary>
	/// These are clamp bounds, in percent, for the enemy-hit adjustment: a result of 5 means damage
	/// times 1.05.
	/// </summary>
	private const float			LV_RATIO_CORRECTION_MIN						= -5.0f;
	private const float			LV_RATIO_CORRECTION_MAX						= 5.0f;
	private const int			LV_RATIO_CORRECTION_BASE_VALUE				= 10;
	
	/// <summary>
	/// Each ratio is added to 1 before it multiplies attack, so +1.0 doubles an advantaged player
	/// hit, while ENEMY_ADVANTAGE_RATIO gives enemies only +25%.
	/// </summary>
	private const float			PLAYER_ADVANTAGE_RATIO						= 1.0f;
	private const float			PLAYER_DISADVANTAGE_RATIO					= -0.5f;
	private const float			PLAYER_DISADVANTAGE_RATIO2					= -0.2f;
	private const float			PLAYER_CRITICAL_BONUS						= 2.0f;
	private const float			PLAYER_CHARGE_BONUS							= 0.25f;
	/// <summary>
	/// This is a shared value: it caps the charge ratio, caps the player-side defense level ratio,
	/// and divides the level gap in the enemy formula (gap*2/10).
	/// </summary>
	private const float			PLAYER_CHARGE_RATIO_MAX						= 10.0f;
	
	private const float			DAMAGE_EFFECTT_SCALE						= 0.5f;
	private const float			LV_RATIO_REFLECT_SCALE						= 0.5f;
	
	private const float			ENEMY_ADVANTAGE_RATIO						= 0.25f;
	private const float			ENEMY_DISADVANTAGE_RATIO					= -0.5f;
	private const float			ENEMY_DISADVANTAGE_RATIO2					= -0.1f;
	
	/// <summary>
	/// Calc stores SMALL, NORMAL or BIG in attrCompType. NONE remains only until the first Calc,
	/// and NUM counts the three real values.
	/// </summary>
	public enum	EDamageAttributeCompare {
		eDAMAGE_ATTRIBUTE_COMPARE_NONE			= -1,
		eDAMAGE_ATTRIBUTE_COMPARE_SMALL			=  0,
		eDAMAGE_ATTRIBUTE_COMPARE_NORMAL		=  1,
		eDAMAGE_ATTRIBUTE_COMPARE_BIG			=  2,
		eDAMAGE_ATTRIBUTE_COMPARE_NUM			=  3,
	}
	
	//---Member---
	private bool							m_IsPlayerAttack;
	
	private int								m_Attack;
	private int								m_AttackLevel;
	private CommonDefine.EAttribute			m_AttackAttr;
	private int								m_AttackCombo;
	private float							m_AttackActive;
	private int								m_AttackPassive;
	private float							m_AttackSword;
	private float							m_AttackStatus;
	private int								m_AttackHitNum;
	private int								m_AttackChargeNum;
	
	private int								m_Defense;
	private int								m_DefenseLevel;
	private int								m_DefenseHp;
	private CommonDefine.EAttribute			m_DefenseAttr;
	private int								m_DefensePassive;
	private float							m_DefenseSheild;
	private float							m_DefenseStatus;
	
	private bool							m_IsCritical;
	private bool							m_IsAttackFix;
	
	private float							m_AttrRatio;
	private EDamageAttributeCompare			m_AttrCompType;
	
	//---Methode---
	public DamageCalc() {
		//Attack
		m_IsPlayerAttack		= true;
		// Levels, HP, combo, hit and charge counts start at 1, so an unconfigured player hit has
		// charge ratio 1.0 and a damage floor of 1. m_AttackActive is not set here and keeps its
		// default of 0.
		m_Attack				= 0;
		m_AttackLevel			= 1;
		m_AttackAttr			= CommonDefine.EAttribute.eATTR_NONE;
		m_AttackCombo			= 1;
		m_AttackPassive			= 0;
		m_AttackSword			= 0.0f;
		m_AttackStatus			= 0.0f;
		m_AttackHitNum			= 1;
		m_AttackChargeNum		= 1;
		
		//Defence
		m_Defense				= 0;
		m_DefenseLevel			= 1;
		m_DefenseHp				= 1;
		m_DefenseAttr			= CommonDefine.EAttribute.eATTR_NONE;
		m_DefensePassive		= 0;
		m_DefenseSheild			= 0.0f;
		m_DefenseStatus			= 0.0f;
		
		m_IsCritical			= false;
		m_IsAttackFix			= false;
		
		m_AttrRatio				= 0.0f;
		m_AttrCompType			= EDamageAttributeCompare.eDAMAGE_ATTRIBUTE_COMPARE_NONE;
	}
	
	//---Property---
	public bool	isPlayerAttack {
		get {
			return m_IsPlayerAttack;
		}
		set {
			m_IsPlayerAttack = value;
		}
	}
	
	public int	attack {
		get {
			return m_Attack;
		}
		set {
			m_Attack = value;
		}
	}
	
	public int 	attackLevel {
		get {
			return m_AttackLevel;
		}
		set {
			m_AttackLevel = value;
		}
	}
	
	public CommonDefine.EAttribute attackAttr {
		get {
			return m_AttackAttr;
		}
		set {
			m_AttackAttr = value;
		}
	}
	
	public int attackCombo {
		get {
			return m_AttackCombo;
		}
		set {
			m_AttackCombo = value;
		}
	}
	
	/// <summary>
	/// This is read only for player skill hits, where attack is multiplied by 1 plus this value.
	/// </summary>
	public float attackActive {
		get {
			return m_AttackActive;
		}
		set {
			m_AttackActive = value;
		}
	}
	
	public int attackPassive {
		get {
			return m_AttackPassive;
		}
		set {
			m_AttackPassive = value;
		}
	}
	
	public float attackSword {
		get {
			return m_AttackSword;
		}
		set {
			m_AttackSword = value;
		}
	}
	
	public float attackStatus {
		get {
			return m_AttackStatus;
		}
		set {
			m_AttackStatus = value;
		}
	}
	
	/// <summary>
	/// This also serves as the minimum damage of a player hit, applied after defense is subtracted.
	/// </summary>
	public int attackHitNum {
		get {
			return m_AttackHitNum;
		}
		set {
			m_AttackHitNum = value;
		}
	}
	
	/// <summary>
	/// Player non-skill hits feed this to _GetChargeRatio; a value of 1 means no bonus.
	/// </summary>
	public int attackChargeNum {
		get {
			return m_AttackChargeNum;
		}
		set {
			m_AttackChargeNum = value;
		}
	}
	
	//--
	public int defense {
		get {
			return m_Defense;
		}
		set {
			m_Defense = value;
		}
	}
	
	public int defenseLevel {
		get {
			return m_DefenseLevel;
		}
		set {
			m_DefenseLevel = value;
		}
	}
	
	public int defenseHp {
		get {
			return m_DefenseHp;
		}
		set {
			m_DefenseHp = value;
		}
	}
	
	public CommonDefine.EAttribute defenseAttr {
		get {
			return m_DefenseAttr;
		}
		set {
			m_DefenseAttr = value;
		}
	}
	
	public int defensePassive {
		get {
			return m_DefensePassive;
		}
		set {
			m_DefensePassive = value;
		}
	}
	
	public float defenseShield {
		get {
			return m_DefenseSheild;
		}
		set {
			m_DefenseSheild = value;
		}
	}
	
	public float defenseStatus {
		get {
			return m_DefenseStatus;
		}
		set {
			m_DefenseStatus = value;
		}
	}
	
	//---
	public bool	isCritical {
		get {
			return m_IsCritical;
		}
		set {
			m_IsCritical = value;
		}
	}
	
	/// <summary>
	/// When set, a player hit uses raw m_Attack alone and skips passive, charge, critical,
	/// attribute, sword, status and special-rate factors. Enemy hits ignore this flag.
	/// </summary>
	public bool	isAttackFix {
		get {
			return m_IsAttackFix;
		}
		set {
			m_IsAttackFix = value;
		}
	}
	
	/// <summary>
	/// Calc writes this as output, but a call with attrRatioZero leaves it holding the value from
	/// an earlier call.
	/// </summary>
	public float attrRatio {
		get {
			return m_AttrRatio;
		}
		set {
			m_AttrRatio = value;
		}
	}
	
	public EDamageAttributeCompare attrCompType {
		get {
			return m_AttrCompType;
		}
		set {
			m_AttrCompType = value;
		}
	}
	
	//---
	public int	Calc(bool isSkill=false, bool attrRatioZero=false) {
		int		damage		= 0;
		
		int		atk			= 0;
		int		def			= 0;
		
		//レベル差計算
		float	levelGap	= ((float)m_AttackLevel) - ((float)m_DefenseLevel);
		
		//攻撃力算出
		atk = m_Attack + m_AttackPassive;
		
		//防御力算出
		def = m_Defense + m_DefensePassive;
		
		//属性補正
		float	attrRat		= _GetAttributeRatio(m_AttackAttr, m_DefenseAttr);
		// With attrRatioZero the attribute bonus is dropped from the damage, but attrCompType is
		// still updated.
		if ( attrRatioZero ) {
			attrRat = 0.0f;
		}
		else {
			attrRatio	= attrRat;
		}
		attrCompType = _GetAttributeCompType(m_AttackAttr, m_DefenseAttr);
		
		if ( m_IsPlayerAttack ) {
			//プレイヤーの攻撃時------------------------
			float	atkCork		= 0.0f;
			
			//攻撃力計算
			if ( !m_IsAttackFix ) {
				float	addRat		= 0.0f;
				
				if ( isSkill ) {
					atkCork = ((float)atk) * ( 1.0f + m_AttackActive );
				}
				else {
					if ( m_IsCritical ) {
						addRat = PLAYER_CRITICAL_BONUS;
					}
					
					// Charge and critical add rather than multiply. For example, attack 100 with
					// charge 3 (ratio 1.5) and a critical (+2.0) gives 350.
					atkCork = ((float)atk) * ( _GetChargeRatio(m_AttackChargeNum) + addRat );
				}
				
				// Continuing that example, a fire hit on tree (+1.0) with no sword, status or
				// special bonus gives (int)(350*2) = 700. The cast truncates toward zero.
				atk = (int)( atkCork * ( 1.0f + attrRat) * (1.0f + m_AttackSword) * (1.0f + m_AttackStatus) * _GetAttackSpecialRate() );
			}
			else {
				atk = m_Attack;
			}
			
			//防御力計算
			
			//レベル差補正と乱数を計算し
			//クリティカル時は無視
			//レベルによるダメージは敵からのみ
			
			float	randCalc	= Random.Range(DEFENSE_RAND_MIN, DEFENSE_RAND_MAX+1)*0.1f;
			// Defense correction is def/100 per level of gap and applies only when the attacker is
			// not above the defender; a higher-level attacker gets ratio 0.
			float	lvRatio		= ((float)def) / 100.0f;
			// A critical ignores defense completely, so damage equals the full computed attack,
			// within the clamps below.
			if ( m_IsCritical ) {
				def = 0;
			}
			else {
				if ( levelGap > 0 ) {
					lvRatio = 0.0f;
				}
				else if ( lvRatio > PLAYER_CHARGE_RATIO_MAX ) {
					lvRatio = PLAYER_CHARGE_RATIO_MAX;
				}
				// With levelGap at most 0 the correction raises defense. For example, def 500 at
				// levels 5 vs 15 gives lvRatio 5 and 500+50 = 550, which is then scaled by a
				// random 0.965..1.035 factor and the defender's status.
				def = (int)((((float)def) - (levelGap * lvRatio)) * (100.0f + randCalc) / 100.0f * (1.0f + m_DefenseStatus));
			}
			
			//防御力が上回る場合も１を保証
			damage = atk - def;
			// The floor is the hit count rather than 1, so a multi-hit attack never deals fewer
			// points than it has hits.
			damage = Mathf.Max(damage, m_AttackHitNum);
			damage = Mathf.Min(damage, 999999);
			
		}
		else {
			//敵時--------------------------------------
			//攻撃力
			float	atkCork		= (float)atk;

			//攻撃力計算
			atkCork = atkCork * ( 1.0f + m_AttackStatus ) * ( 1.0f + attrRat );
			
			//防御力計算
			//値が加算になるとプレイヤーとの差が開くので算出方式を変更(20170710)
			float	randCalc	= Random.Range(DEFENSE_RAND_MIN, DEFENSE_RAND_MAX+1)*0.1f;
			// Enemy hits never subtract defense. The random swing plus one fifth of the level gap
			// gives a percentage: gap 10 with random 3.5 gives 5.5.
			float	lvRatio		= randCalc + levelGap * 2.0f / PLAYER_CHARGE_RATIO_MAX;
			// After the -5..5 clamp, the 5.5 above becomes 5 and damage is atkCork*1.05. The
			// 999999 cap from the player branch is not applied here.
			lvRatio = Mathf.Max(LV_RATIO_CORRECTION_MIN, lvRatio);
			lvRatio = Mathf.Min(LV_RATIO_CORRECTION_MAX, lvRatio);
			damage = (int)(atkCork * ( 100.0f + lvRatio ) / 100.0f);
			// Enemy damage has a floor of 1, independent of attackHitNum.
			damage = Mathf.Max(damage, 1);
		}
		
		return damage;
	}
	
	//ComboNumからのダメージ率
	private	float	_GetComboRatio(int combo) {
		float	ratio = 0.0f;
		
		// The ratio rises piecewise: combo 1 gives 1.0, 11 gives 1.28, 30 and 31 both give 2.496,
		// 50 gives about 2.975, and above 50 it is a flat 3.0. Combos below 1 give less than 1.0.
		if( combo <= 11 ) {
			ratio = 1.0f + 0.028f * ( combo - 1 );
		}
		else if( combo <= 30 ) {
			ratio = 1.28f + 0.064f * ( combo - 11 );
		}
		else if( combo <= 50 ) {
			ratio = 2.496f + 0.0252f * ( combo - 31 );
		}
		else {
			ratio = 3.0f;
		}
		
		return ratio;
	}
	
	//ヒットチャージからのダメージ率
	private	float	_GetChargeRatio(int chargeNum) {
		float	ratio = 0.0f;
		
		// Each charge past the first adds 0.25, so 1 gives 1.0 and 5 gives 2.0. The cap of 10 is
		// reached at 37, and there is no lower bound, so 0 gives 0.75.
		ratio = 1.0f + (chargeNum - 1) * PLAYER_CHARGE_BONUS;
		if ( ratio > PLAYER_CHARGE_RATIO_MAX ) {
			ratio = PLAYER_CHARGE_RATIO_MAX;
		}
		
		return ratio;
	}
	
	private	float	_GetAttributeRatio(CommonDefine.EAttribute atkAttr, CommonDefine.EAttribute defAttr) {
		float			ratio		= 0.0f;
		
		// Fire, water and tree form a cycle (fire beats tree, tree beats water, water beats fire),
		// and star and dark beat each other. A cross between the two groups gets the small
		// penalty. Unlisted pairs, including eATTR_NONE and the same attribute, stay at 0.
		switch ( atkAttr ) {
		case CommonDefine.EAttribute.eATTR_FIRE:
			if ( defAttr == CommonDefine.EAttribute.eATTR_TREE ) {
				if ( m_IsPlayerAttack ) {
					ratio = PLAYER_ADVANTAGE_RATIO;
				}
				else {
					ratio = ENEMY_ADVANTAGE_RATIO;
				}
			}
			else if ( defAttr == CommonDefine.EAttribute.eATTR_WATER ) {
				if ( m_IsPlayerAttack ) {
					ratio = PLAYER_DISADVANTAGE_RATIO;
				}
				else {
					// Enemy hits at a disadvantage use the same -0.5 constant as player hits.
					ratio = PLAYER_DISADVANTAGE_RATIO;
				}
			}
			else if ( defAttr == CommonDefine.EAttribute.eATTR_STAR || defAttr == CommonDefine.EAttribute.eATTR_DARK ) {
				if ( m_IsPlayerAttack ) {
					ratio = PLAYER_DISADVANTAGE_RATIO2;
				}
				else {
					// The cross-group penalty is -0.2 for player hits and -0.1 for enemy hits.
					ratio = ENEMY_DISADVANTAGE_RATIO2;
				}
			}
			break;
		case CommonDefine.EAttribute.eATTR_WATER:
			if ( defAttr == CommonDefine.EAttribute.eATTR_FIRE ) {
				if ( m_IsPlayerAttack ) {
					ratio = PLAYER_ADVANTAGE_RATIO;
				}
				else {
					ratio = ENEMY_ADVANTAGE_RATIO;
				}
			}
			else if ( defAttr == CommonDefine.EAttribute.eATTR_TREE ) {
				if ( m_IsPlayerAttack ) {
					ratio = PLAYER_DISADVANTAGE_RATIO;
				}
				else {
					ratio = PLAYER_DISADVANTAGE_RATIO;
				}
			}
			else if ( defAttr == CommonDefine.EAttribute.eATTR_STAR || defAttr == CommonDefine.EAttribute.eATTR_DARK ) {
				if ( m_IsPlayerAttack ) {
					ratio = PLAYER_DISADVANTAGE_RATIO2;
				}
				else {
					ratio = ENEMY_DISADVANTAGE_RATIO2;
				}
			}
			break;
		case CommonDefine.EAttribute.eATTR_TREE:
			if ( defAttr == CommonDefine.EAttribute.eATTR_WATER ) {
				if ( m_IsPlayerAttack ) {
					ratio = PLAYER_ADVANTAGE_RATIO;
				}
				else {
					ratio = ENEMY_ADVANTAGE_RATIO;
				}
			}
			else if ( defAttr == CommonDefine.EAttribute.eATTR_FIRE ) {
				if ( m_IsPlayerAttack ) {
					ratio = PLAYER_DISADVANTAGE_RATIO;
				}
				else {
					ratio = PLAYER_DISADVANTAGE_RATIO;
				}
			}
			else if ( defAttr == CommonDefine.EAttribute.eATTR_STAR || defAttr == CommonDefine.EAttribute.eATTR_DARK ) {
				if ( m_IsPlayerAttack ) {
					ratio = PLAYER_DISADVANTAGE_RATIO2;
				}
				else {
					ratio = ENEMY_DISADVANTAGE_RATIO2;
				}
			}
			break;
		case CommonDefine.EAttribute.eATTR_STAR:
			if ( defAttr == CommonDefine.EAttribute.eATTR_DARK ) {
				if ( m_IsPlayerAttack ) {
					ratio = PLAYER_ADVANTAGE_RATIO;
				}
				else {
					ratio = ENEMY_ADVANTAGE_RATIO;
				}
			}
			else if ( defAttr == CommonDefine.EAttribute.eATTR_FIRE || defAttr == CommonDefine.EAttribute.eATTR_WATER || defAttr == CommonDefine.EAttribute.eATTR_TREE ) {
				if ( m_IsPlayerAttack ) {
					ratio = PLAYER_DISADVANTAGE_RATIO2;
				}
				else {
					ratio = ENEMY_DISADVANTAGE_RATIO2;
				}
			}
			break;
		case CommonDefine.EAttribute.eATTR_DARK:
			if ( defAttr == CommonDefine.EAttribute.eATTR_STAR ) {
				if ( m_IsPlayerAttack ) {
					ratio = PLAYER_ADVANTAGE_RATIO;
				}
				else {
					ratio = ENEMY_ADVANTAGE_RATIO;
				}
			}
			else if ( defAttr == CommonDefine.EAttribute.eATTR_FIRE || defAttr == CommonDefine.EAttribute.eATTR_WATER || defAttr == CommonDefine.EAttribute.eATTR_TREE ) {
				if ( m_IsPlayerAttack ) {
					ratio = PLAYER_DISADVANTAGE_RATIO2;
				}
				else {
					ratio = ENEMY_DISADVANTAGE_RATIO2;
				}
			}
			break;
		}
		
		return ratio;
	}
	
	private	EDamageAttributeCompare	_GetAttributeCompType(CommonDefine.EAttribute atkAttr, CommonDefine.EAttribute defAttr) {
		// NORMAL is the default and also covers cross-group pairs, even though _GetAttributeRatio
		// gives them a penalty. Only the elemental cycle and star vs dark produce BIG or SMALL.
		EDamageAttributeCompare		type		= EDamageAttributeCompare.eDAMAGE_ATTRIBUTE_COMPARE_NORMAL;
		
		switch ( atkAttr ) {
		case CommonDefine.EAttribute.eATTR_FIRE:
			if ( defAttr == CommonDefine.EAttribute.eATTR_TREE ) {
				type = EDamageAttributeCompare.eDAMAGE_ATTRIBUTE_COMPARE_BIG;
			}
			else if ( defAttr == CommonDefine.EAttribute.eATTR_WATER ) {
				type = EDamageAttributeCompare.eDAMAGE_ATTRIBUTE_COMPARE_SMALL;
			}
			break;
		case CommonDefine.EAttribute.eATTR_WATER:
			if ( defAttr == CommonDefine.EAttribute.eATTR_FIRE ) {
				type = EDamageAttributeCompare.eDAMAGE_ATTRIBUTE_COMPARE_BIG;
			}
			else if ( defAttr == CommonDefine.EAttribute.eATTR_TREE ) {
				type = EDamageAttributeCompare.eDAMAGE_ATTRIBUTE_COMPARE_SMALL;
			}
			break;
		case CommonDefine.EAttribute.eATTR_TREE:
			if ( defAttr == CommonDefine.EAttribute.eATTR_WATER ) {
				type = EDamageAttributeCompare.eDAMAGE_ATTRIBUTE_COMPARE_BIG;
			}
			else if ( defAttr == CommonDefine.EAttribute.eATTR_FIRE ) {
				type = EDamageAttributeCompare.eDAMAGE_ATTRIBUTE_COMPARE_SMALL;
			}
			break;
		case CommonDefine.EAttribute.eATTR_STAR:
			if ( defAttr == CommonDefine.EAttribute.eATTR_DARK ) {
				type = EDamageAttributeCompare.eDAMAGE_ATTRIBUTE_COMPARE_BIG;
			}
			break;
		case CommonDefine.EAttribute.eATTR_DARK:
			if ( defAttr == CommonDefine.EAttribute.eATTR_STAR ) {
				type = EDamageAttributeCompare.eDAMAGE_ATTRIBUTE_COMPARE_BIG;
			}
			break;
		}
		
		return type;
	}
	
	private float _GetAttackSpecialRate() {
		float rate = 1;
		// Without a questManager the rate stays 1, which leaves player attack unscaled.
		if (DataManager.Instance().questManager != null) {
			rate = DataManager.Instance().questManager.attackSpecialRate;
		}
		return rate;
	}
}
