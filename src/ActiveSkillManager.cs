/*
 * Runs an active skill in three timed steps, driven from Update, and applies the skill's effect to
 * the board, the bosses or the party. Play() looks up the skill type for a table id, counts the
 * use and enters the effect state; this pauses the game under the active-skill mask and plays the
 * attack-in animation at the caster's slot. When that animation stops, the cut-in state loads the
 * skill event prefab and fills in the card image, name and text. When the cut-in stops, the play
 * state lifts the pause and dispatches to one _Play* method, and the next frame leaves the state
 * again. PlayAgain() skips the effect and cut-in steps and does not count a use.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActiveSkillManager : MonoBehaviour
{
	/// <summary>
	/// Pause type given to both the attack-in animation and the cut-in event, so both take part in
	/// the same pause handling.
	/// </summary>
	const int PAUSE_TYPE	= 238;
	const string SE_SKILL_CUTIN = "sound_se_skill_cutin";
	const string SE_SKILL_CUTIN3 = "sound_se_skill_cutin03";
	const string SE_SKILL_ALL = "sound_se_skill_all";
	const string SE_SKILL_HEAL = "sound_se_heal";
	const string SE_SKILL_ATTACK01 = "sound_se_skill_attack01";
	const string SE_SKILL_ATTACK02 = "sound_se_skill_attack02";
	const string SE_SKILL_CURE02 = "sound_skill_cure02";
	const string SE_SKILL_VANISH = "sound_se_whitefade";
	const string SE_STATUS_UP = "sound_se_status_up";
	const string SE_STATUS_DOWN = "sound_se_status_down";
	const string VOICE_SKILL_SWORD = "sound_voice_sword";
	const string VOICE_SKILL_BSTEAK = "sound_voice_bsteak";

	public enum EActiveSkillType
	{
		eSKILL_TYPE_NONE = 0,
		eSKILL_ATTACK_FIRE_LV1,
		eSKILL_ATTACK_FIRE_LV2,
		eSKILL_ATTACK_FIRE_LV3,
		eSKILL_ATTACK_WATER_LV1,
		eSKILL_ATTACK_WATER_LV2,
		eSKILL_ATTACK_WATER_LV3,
		eSKILL_ATTACK_TREE_LV1,
		eSKILL_ATTACK_TREE_LV2,
		eSKILL_ATTACK_TREE_LV3,
		eSKILL_ATTACK_STAR_LV1,
		eSKILL_ATTACK_STAR_LV2,
		eSKILL_ATTACK_STAR_LV3,
		eSKILL_ATTACK_DARK_LV1,
		eSKILL_ATTACK_DARK_LV2,
		eSKILL_ATTACK_DARK_LV3,
		eSKILL_SLIP_FIRE,
		eSKILL_SLIP_WATER,
		eSKILL_SLIP_TREE,
		eSKILL_SLIP_STAR,
		eSKILL_SLIP_DARK,
		eSKILL_HP_RECOVER_LV1,
		eSKILL_HP_RECOVER_LV2,
		eSKILL_HP_RECOVER_LV3,
		eSKILL_DEFENSE_DOWN_LV1,
		eSKILL_DEFENSE_DOWN_LV2,
		eSKILL_DEFENSE_DOWN_LV3,
		eSKILL_ATTACK_DOWN_LV1,
		eSKILL_ATTACK_DOWN_LV2,
		eSKILL_ATTACK_DOWN_LV3,
		eSKILL_SPEED_DOWN_LV1,
		eSKILL_SPEED_DOWN_LV2,
		eSKILL_SPEED_DOWN_LV3,
		eSKILL_HIGH_PUSHER,
		eSKILL_HALF_LONG_PUSHER,
		eSKILL_FRICTION_DOWN,
		eSKILL_SWORD_DANCE,
		eSKILL_IRON_WILL,
		eSKILL_MEAT_PARTY,
		eSKILL_FIRE_COIN,
		eSKILL_WATER_COIN,
		eSKILL_TREE_COIN,
		eSKILL_STAR_COIN,
		eSKILL_DARK_COIN,
		eSKILL_ACCELE_RELOAD,
		eSKILL_MULTI_SHOT,
		eSKILL_JIWA_HEAL,
		eSKILL_FLAMING_BURST_LV1,
		eSKILL_FLAMING_BURST_LV2,
		eSKILL_FLAMING_BURST_LV3,
		eSKILL_STREAM_BURST_LV1,
		eSKILL_STREAM_BURST_LV2,
		eSKILL_STREAM_BURST_LV3,
		eSKILL_GROUND_BURST_LV1,
		eSKILL_GROUND_BURST_LV2,
		eSKILL_GROUND_BURST_LV3,
		eSKILL_HOLY_BURST_LV1,
		eSKILL_HOLY_BURST_LV2,
		eSKILL_HOLY_BURST_LV3,
		eSKILL_EVIL_BURST_LV1,
		eSKILL_EVIL_BURST_LV2,
		eSKILL_EVIL_BURST_LV3,
		eSKILL_BLOODY_FIRE_LV1,
		eSKILL_BLOODY_FIRE_LV2,
		eSKILL_BLOODY_FIRE_LV3,
		eSKILL_BLOODY_AQUA_LV1,
		eSKILL_BLOODY_AQUA_LV2,
		eSKILL_BLOODY_AQUA_LV3,
		eSKILL_BLOODY_LEAF_LV1,
		eSKILL_BLOODY_LEAF_LV2,
		eSKILL_BLOODY_LEAF_LV3,
		eSKILL_BLOODY_SHINE_LV1,
		eSKILL_BLOODY_SHINE_LV2,
		eSKILL_BLOODY_SHINE_LV3,
		eSKILL_BLOODY_DARK_LV1,
		eSKILL_BLOODY_DARK_LV2,
		eSKILL_BLOODY_DARK_LV3,
		eSKILL_VANISH_BOMB,
		eSKILL_MANEMANE,
		eSKILL_NORMAL_COIN,
		eSKILL_ATTACK_UP_FIRE,
		eSKILL_ATTACK_UP_WATER,
		eSKILL_ATTACK_UP_TREE,
		eSKILL_ATTACK_UP_STAR,
		eSKILL_ATTACK_UP_DARK,
		eSKILL_ATTACK_UP_ALL,
		eSKILL_NUM,
	};

	/// <summary>
	/// One flag per skill type, indexed by (int)EActiveSkillType in enum order: 86 entries, for
	/// eSKILL_TYPE_NONE up to but not including eSKILL_NUM. The entry without a trailing comment
	/// sits at the index of eSKILL_NORMAL_COIN. Adding an enum value needs a matching entry at the
	/// same position, or every later index shifts.
	/// </summary>
	public static readonly bool[] USE_SKILL_NORAML = new bool[]
	{
		false,	//スキル無し
		false,	//攻撃スキルレベルアップ【炎（レベル１）】
		false,	//攻撃スキルレベルアップ【炎（レベル２）】
		false,	//攻撃スキルレベルアップ【炎（レベル３）】
		false,	//攻撃スキルレベルアップ【水（レベル１）】
		false,	//攻撃スキルレベルアップ【水（レベル２）】
		false,	//攻撃スキルレベルアップ【水（レベル３）】
		false,	//攻撃スキルレベルアップ【木（レベル１）】
		false,	//攻撃スキルレベルアップ【木（レベル２）】
		false,	//攻撃スキルレベルアップ【木（レベル３）】
		false,	//攻撃スキルレベルアップ【星（レベル１）】
		false,	//攻撃スキルレベルアップ【星（レベル２）】
		false,	//攻撃スキルレベルアップ【星（レベル３）】
		false,	//攻撃スキルレベルアップ【闇（レベル１）】
		false,	//攻撃スキルレベルアップ【闇（レベル２）】
		false,	//攻撃スキルレベルアップ【闇（レベル３）】
		false,	//スリップスキル【炎】
		false,	//スリップスキル【水】
		false,	//スリップスキル【木】
		false,	//スリップスキル【星】
		false,	//スリップスキル【闇】
		true,	//ＨＰ回復スキル（レベル１）
		true,	//ＨＰ回復スキル（レベル２）
		true,	//ＨＰ回復スキル（レベル３）
		false,	//物防ダウンスキル（レベル１）
		false,	//物防ダウンスキル（レベル２）
		false,	//物防ダウンスキル（レベル３）
		false,	//攻撃ダウンスキル（レベル１）
		false,	//攻撃ダウンスキル（レベル２）
		false,	//攻撃ダウンスキル（レベル３）
		false,	//速度ダウンスキル（レベル１）
		false,	//速度ダウンスキル（レベル２）
		false,	//速度ダウンスキル（レベル３）
		true,	//ハイ☆プッシャー
		true,	//ハーフロングプッシャー
		true,	//フリクションダウン
		true,	//剣乱舞
		true,	//鋼の意志
		true,	//肉パーティー
		true,	//炎コイン
		true,	//水コイン
		true,	//木コイン
		true,	//星コイン
		true,	//闇コイン
		true,	//加速リロード
		true,	//連射（マルチショット）
		true,	//えっ…医者！？（ジワ治療魔法）
		false,	//バーストスキル【炎】
		false,	//バーストスキル【炎】
		false,	//バーストスキル【炎】
		false,	//バーストスキル【水】
		false,	//バーストスキル【水】
		false,	//バーストスキル【水】
		false,	//バーストスキル【木】
		false,	//バーストスキル【木】
		false,	//バーストスキル【木】
		false,	//バーストスキル【星】
		false,	//バーストスキル【星】
		false,	//バーストスキル【星】
		false,	//バーストスキル【闇】
		false,	//バーストスキル【闇】
		false,	//バーストスキル【闇】
		false,	//ブラッドスキル【炎】
		false,	//ブラッドスキル【炎】
		false,	//ブラッドスキル【炎】
		false,	//ブラッドスキル【水】
		false,	//ブラッドスキル【水】
		false,	//ブラッドスキル【水】
		false,	//ブラッドスキル【木】
		false,	//ブラッドスキル【木】
		false,	//ブラッドスキル【木】
		false,	//ブラッドスキル【星】
		false,	//ブラッドスキル【星】
		false,	//ブラッドスキル【星】
		false,	//ブラッドスキル【闇】
		false,	//ブラッドスキル【闇】
		false,	//ブラッドスキル【闇】
		false,	//爆破魔法
		true,	//まねまね！？
		true,
		true,	//炎誕生日スキル
		true,	//水誕生日スキル
		true,	//木誕生日スキル
		true,	//星誕生日スキル
		true,	//闇誕生日スキル
		true,	//全体誕生日スキル
	};


	/// <summary>
	/// Cached component found by Instance(); it stays null until a scene object with the expected
	/// name exists.
	/// </summary>
	private static ActiveSkillManager m_Instance = null;
	
	/// <summary>
	/// Order of a normal run is EFFECT, then CUTIN, then PLAY, then back to NONE; eSTATE_NUM only
	/// counts the real states.
	/// </summary>
	public enum ESkillState
	{
		eSTATE_NONE = -1,
		eSTATE_EFFECT = 0,
		eSTATE_CUTIN,
		eSTATE_PLAY,
		eSTATE_NUM
	};

	/// <summary>
	/// Current step; _UpdateState reads it every frame, and _ChangeState is the only path that
	/// moves it to a real state.
	/// </summary>
	private ESkillState m_State;

	/// <summary>
	/// The cut-in event animation created in _InitStateCutIn; _UpdateStateCutIn polls it to know
	/// when the cut-in is over.
	/// </summary>
	private ObnerenAnimation m_SkillEvent = null;

	/// <summary>
	/// Skill type found for the id passed to Play or PlayAgain; _InitStatePlay dispatches on it and
	/// _ExitStatePlay checks it for the copy skill.
	/// </summary>
	private EActiveSkillType m_UseSkillType;
	/// <summary>
	/// Party slot of the caster; it positions the attack-in effect, selects the card shown in the
	/// cut-in and is passed to the skill methods.
	/// </summary>
	private int m_CharacterNo;

	/// <summary>
	/// Table id of the skill being run, or -1 after Awake until the first Play call.
	/// </summary>
	private int m_UseSkillId;

	/// <summary>
	/// Active skill that _PlayManeMane took off a character before lending it a copied skill;
	/// _ExitStatePlay puts it back.
	/// </summary>
	private DatabaseActiveSkill m_SkillTemp;

	/// <summary>
	/// 爆弾エフェクト。
	/// </summary>
	private GameObject[] m_VanishBombEffect;

	/// <summary>
	/// コインエフェクト。
	/// </summary>
	private GameObject[] m_VanishCoinEffect;

	/// <summary>
	/// 爆弾情報。
	/// </summary>
	private List<VanishBombInfo> m_VanishInfo;

	/// <summary>
	/// Read-only, so callers can see whether a skill is still running (anything but eSTATE_NONE).
	/// </summary>
	public ESkillState state
	{
		get{ return m_State; }
	}

	public GameObject[] vanishBombEffect{
		get{ return m_VanishBombEffect; }
		set{ m_VanishBombEffect = value; }
	}

	public GameObject[] vanishCoinEffect{
		get{ return m_VanishCoinEffect; }
		set{ m_VanishCoinEffect = value; }
	}

	public List<VanishBombInfo> vanishInfo{
		get{ return m_VanishInfo; }
		set{ m_VanishInfo = value; }
	}

	/// <summary>
	/// Entry for one removable drop collected by _PlayVanishBomb: no is the child index under the
	/// "coins" object at collection time, restTime the drop's countdown used for sorting.
	/// </summary>
	public struct VanishBombInfo
	{
		/// <summary>
		/// 種類。1が爆弾、2がコイン爆弾。
		/// </summary>
		public int type;
		/// <summary>
		/// 番号。
		/// </summary>
		public int no;
		/// <summary>
		/// 残り時間。
		/// </summary>
		public int restTime;
	};


	/// <summary>
	/// Finds the manager on first use by looking up the scene object by name. If the object is
	/// missing it returns null and tries again on the next call.
	/// </summary>
	public static ActiveSkillManager Instance()
	{
		if( m_Instance == null )
		{
			GameObject obj = GameObject.Find("active_skill_manager");
			if( obj != null )
			{
				m_Instance = obj.GetComponent<ActiveSkillManager>();
			}
		}
		return m_Instance;
	}
	
	/// <summary>
	/// Maps a skill type to its element for the attack, slip, burst and bloody families. Every
	/// other type, eSKILL_TYPE_NONE included, falls to the default and comes back as fire, so
	/// eATTR_NONE is never returned.
	/// </summary>
	public static CommonDefine.EAttribute GetSkillAttribute( EActiveSkillType type )
	{
		CommonDefine.EAttribute attr = CommonDefine.EAttribute.eATTR_NONE;

		switch(type)
		{
			//==============================
			// 炎。
			//==============================
		case EActiveSkillType.eSKILL_ATTACK_FIRE_LV1:
		case EActiveSkillType.eSKILL_ATTACK_FIRE_LV2:
		case EActiveSkillType.eSKILL_ATTACK_FIRE_LV3:
		case EActiveSkillType.eSKILL_SLIP_FIRE:
		case EActiveSkillType.eSKILL_FLAMING_BURST_LV1:
		case EActiveSkillType.eSKILL_FLAMING_BURST_LV2:
		case EActiveSkillType.eSKILL_FLAMING_BURST_LV3:
		case EActiveSkillType.eSKILL_BLOODY_FIRE_LV1:
		case EActiveSkillType.eSKILL_BLOODY_FIRE_LV2:
		case EActiveSkillType.eSKILL_BLOODY_FIRE_LV3:
			attr = CommonDefine.EAttribute.eATTR_FIRE;
			break;
			
			//==============================
			// 水。
			//==============================
		case EActiveSkillType.eSKILL_ATTACK_WATER_LV1:
		case EActiveSkillType.eSKILL_ATTACK_WATER_LV2:
		case EActiveSkillType.eSKILL_ATTACK_WATER_LV3:
		case EActiveSkillType.eSKILL_SLIP_WATER:
		case EActiveSkillType.eSKILL_STREAM_BURST_LV1:
		case EActiveSkillType.eSKILL_STREAM_BURST_LV2:
		case EActiveSkillType.eSKILL_STREAM_BURST_LV3:
		case EActiveSkillType.eSKILL_BLOODY_AQUA_LV1:
		case EActiveSkillType.eSKILL_BLOODY_AQUA_LV2:
		case EActiveSkillType.eSKILL_BLOODY_AQUA_LV3:
			attr = CommonDefine.EAttribute.eATTR_WATER;
			break;
			
			//==============================
			// 木。
			//==============================
		case EActiveSkillType.eSKILL_ATTACK_TREE_LV1:
		case EActiveSkillType.eSKILL_ATTACK_TREE_LV2:
		case EActiveSkillType.eSKILL_ATTACK_TREE_LV3:
		case EActiveSkillType.eSKILL_SLIP_TREE:
		case EActiveSkillType.eSKILL_GROUND_BURST_LV1:
		case EActiveSkillType.eSKILL_GROUND_BURST_LV2:
		case EActiveSkillType.eSKILL_GROUND_BURST_LV3:
		case EActiveSkillType.eSKILL_BLOODY_LEAF_LV1:
		case EActiveSkillType.eSKILL_BLOODY_LEAF_LV2:
		case EActiveSkillType.eSKILL_BLOODY_LEAF_LV3:
			attr = CommonDefine.EAttribute.eATTR_TREE;
			break;
			
			//==============================
			// 星。
			//==============================
		case EActiveSkillType.eSKILL_ATTACK_STAR_LV1:
		case EActiveSkillType.eSKILL_ATTACK_STAR_LV2:
		case EActiveSkillType.eSKILL_ATTACK_STAR_LV3:
		case EActiveSkillType.eSKILL_SLIP_STAR:
		case EActiveSkillType.eSKILL_HOLY_BURST_LV1:
		case EActiveSkillType.eSKILL_HOLY_BURST_LV2:
		case EActiveSkillType.eSKILL_HOLY_BURST_LV3:
		case EActiveSkillType.eSKILL_BLOODY_SHINE_LV1:
		case EActiveSkillType.eSKILL_BLOODY_SHINE_LV2:
		case EActiveSkillType.eSKILL_BLOODY_SHINE_LV3:
			attr = CommonDefine.EAttribute.eATTR_STAR;
			break;
			
			//==============================
			// 闇。
			//==============================
		case EActiveSkillType.eSKILL_ATTACK_DARK_LV1:
		case EActiveSkillType.eSKILL_ATTACK_DARK_LV2:
		case EActiveSkillType.eSKILL_ATTACK_DARK_LV3:
		case EActiveSkillType.eSKILL_SLIP_DARK:
		case EActiveSkillType.eSKILL_EVIL_BURST_LV1:
		case EActiveSkillType.eSKILL_EVIL_BURST_LV2:
		case EActiveSkillType.eSKILL_EVIL_BURST_LV3:
		case EActiveSkillType.eSKILL_BLOODY_DARK_LV1:
		case EActiveSkillType.eSKILL_BLOODY_DARK_LV2:
		case EActiveSkillType.eSKILL_BLOODY_DARK_LV3:
			attr = CommonDefine.EAttribute.eATTR_DARK;
			break;

		// Types with no element of their own land here; for example eSKILL_HP_RECOVER_LV2 returns
		// eATTR_FIRE.
		default:
			attr = CommonDefine.EAttribute.eATTR_FIRE;
			break;
		}

		return attr;
	}
	
	/// <summary>
	/// スキルレベルの取得。
	/// </summary>
	/// <returns>スキルレベル。</returns>
	/// <param name="type">タイプ。</param>
	public static int GetSkillLevel( EActiveSkillType type )
	{
		int level = 0;

		switch(type)
		{
			//==============================
			// Lv1スキル。
			//==============================
		case EActiveSkillType.eSKILL_ATTACK_FIRE_LV1:
		case EActiveSkillType.eSKILL_ATTACK_WATER_LV1:
		case EActiveSkillType.eSKILL_ATTACK_TREE_LV1:
		case EActiveSkillType.eSKILL_ATTACK_STAR_LV1:
		case EActiveSkillType.eSKILL_ATTACK_DARK_LV1:
		case EActiveSkillType.eSKILL_HP_RECOVER_LV1:
		case EActiveSkillType.eSKILL_DEFENSE_DOWN_LV1:
		case EActiveSkillType.eSKILL_ATTACK_DOWN_LV1:
		case EActiveSkillType.eSKILL_SPEED_DOWN_LV1:
		case EActiveSkillType.eSKILL_FLAMING_BURST_LV1:
		case EActiveSkillType.eSKILL_STREAM_BURST_LV1:
		case EActiveSkillType.eSKILL_GROUND_BURST_LV1:
		case EActiveSkillType.eSKILL_HOLY_BURST_LV1:
		case EActiveSkillType.eSKILL_EVIL_BURST_LV1:
		case EActiveSkillType.eSKILL_BLOODY_FIRE_LV1:
		case EActiveSkillType.eSKILL_BLOODY_AQUA_LV1:
		case EActiveSkillType.eSKILL_BLOODY_LEAF_LV1:
		case EActiveSkillType.eSKILL_BLOODY_SHINE_LV1:
		case EActiveSkillType.eSKILL_BLOODY_DARK_LV1:
			level = 1;
			break;
			//==============================
			// Lv2スキル。
			//==============================
		case EActiveSkillType.eSKILL_ATTACK_FIRE_LV2:
		case EActiveSkillType.eSKILL_ATTACK_WATER_LV2:
		case EActiveSkillType.eSKILL_ATTACK_TREE_LV2:
		case EActiveSkillType.eSKILL_ATTACK_STAR_LV2:
		case EActiveSkillType.eSKILL_ATTACK_DARK_LV2:
		case EActiveSkillType.eSKILL_HP_RECOVER_LV2:
		case EActiveSkillType.eSKILL_DEFENSE_DOWN_LV2:
		case EActiveSkillType.eSKILL_ATTACK_DOWN_LV2:
		case EActiveSkillType.eSKILL_SPEED_DOWN_LV2:
		case EActiveSkillType.eSKILL_FLAMING_BURST_LV2:
		case EActiveSkillType.eSKILL_STREAM_BURST_LV2:
		case EActiveSkillType.eSKILL_GROUND_BURST_LV2:
		case EActiveSkillType.eSKILL_HOLY_BURST_LV2:
		case EActiveSkillType.eSKILL_EVIL_BURST_LV2:
		case EActiveSkillType.eSKILL_BLOODY_FIRE_LV2:
		case EActiveSkillType.eSKILL_BLOODY_AQUA_LV2:
		case EActiveSkillType.eSKILL_BLOODY_LEAF_LV2:
		case EActiveSkillType.eSKILL_BLOODY_SHINE_LV2:
		case EActiveSkillType.eSKILL_BLOODY_DARK_LV2:
			level = 2;
			break;
			//==============================
			// Lv3スキル。
			//==============================
		case EActiveSkillType.eSKILL_ATTACK_FIRE_LV3:
		case EActiveSkillType.eSKILL_ATTACK_WATER_LV3:
		case EActiveSkillType.eSKILL_ATTACK_TREE_LV3:
		case EActiveSkillType.eSKILL_ATTACK_STAR_LV3:
		case EActiveSkillType.eSKILL_ATTACK_DARK_LV3:
		case EActiveSkillType.eSKILL_HP_RECOVER_LV3:
		case EActiveSkillType.eSKILL_DEFENSE_DOWN_LV3:
		case EActiveSkillType.eSKILL_ATTACK_DOWN_LV3:
		case EActiveSkillType.eSKILL_SPEED_DOWN_LV3:
		case EActiveSkillType.eSKILL_FLAMING_BURST_LV3:
		case EActiveSkillType.eSKILL_STREAM_BURST_LV3:
		case EActiveSkillType.eSKILL_GROUND_BURST_LV3:
		case EActiveSkillType.eSKILL_HOLY_BURST_LV3:
		case EActiveSkillType.eSKILL_EVIL_BURST_LV3:
		case EActiveSkillType.eSKILL_BLOODY_FIRE_LV3:
		case EActiveSkillType.eSKILL_BLOODY_AQUA_LV3:
		case EActiveSkillType.eSKILL_BLOODY_LEAF_LV3:
		case EActiveSkillType.eSKILL_BLOODY_SHINE_LV3:
		case EActiveSkillType.eSKILL_BLOODY_DARK_LV3:
			level = 3;
			break;

		default:
			level = 1;
			break;
		}

		return level;
	}

	/// <summary>
	/// Resets the state machine and sets up the effect slots and the drop list before any Start or
	/// Update runs. Each effect array has 10 slots, which _PlayVanishBomb fills by position in its
	/// sorted list.
	/// </summary>
	void Awake()
	{
		m_State = ESkillState.eSTATE_NONE;
		m_UseSkillType = EActiveSkillType.eSKILL_TYPE_NONE;
		m_UseSkillId = -1;
		m_CharacterNo = 0;
		m_SkillEvent = null;
		m_VanishBombEffect = new GameObject[10];
		m_VanishCoinEffect = new GameObject[10];
		m_VanishInfo = new List<VanishBombInfo>();
	}

	void Start ()
	{
	
	}
	
	/// <summary>
	/// The state machine only moves here, one step per frame, apart from the direct changes made by
	/// Play and PlayAgain.
	/// </summary>
	void Update ()
	{
		 _UpdateState();
	}

	/// <summary>
	/// スキル発動のリクエスト。
	/// </summary>
	/// <param name="id">カードIDではない。アクティブスキルテーブルのIDですので注意。</param>
	public void Play( int id, int characterNo = 0 )
	{
		DatabaseActiveSkill[] tabeldata = DataManager.Instance().playerData.databaseActiveSkill;
		for( int i = 0; i < tabeldata.Length; ++ i )
		{
			if( id == tabeldata[i].skillId )
			{
				m_UseSkillType = tabeldata[i].skillType;
				m_UseSkillId = id;
			}
		}
		m_CharacterNo = characterNo;
		// Entering EFFECT first runs the exit step of whatever state was current, so a new request
		// made during PLAY still restores a lent skill.
		_ChangeState( ESkillState.eSTATE_EFFECT );
		DataManager.Instance().playerData.activeSkillUseNum[characterNo] ++;
	}

	/// <summary>
	/// もう一度スキル発動。前回発動したスキルをもう一度発動する時に。
	/// </summary>
	/// <param name="id">カードIDではない。アクティブスキルテーブルのIDですので注意。</param>
	/// <param name="characterNo">Character no.</param>
	public void PlayAgain( int id, int characterNo = 0 )
	{
		DatabaseActiveSkill[] tabeldata = DataManager.Instance().playerData.databaseActiveSkill;
		for( int i = 0; i < tabeldata.Length; ++ i )
		{
			if( id == tabeldata[i].skillId )
			{
				m_UseSkillType = tabeldata[i].skillType;
				m_UseSkillId = id;
			}
		}
		m_CharacterNo = characterNo;
		_ChangeState( ESkillState.eSTATE_PLAY );
	}
	
	/// <summary>
	/// Exit must run before m_State is replaced, because _ExitState dispatches on the old value;
	/// init then runs for the new one.
	/// </summary>
	private void _ChangeState( ESkillState state )
	{
		_ExitState();
		m_State = state;
		_InitState();
	}

	private void _InitState()
	{
		switch(m_State)
		{
		case ESkillState.eSTATE_EFFECT:
			_InitStateEffect();
			break;
		case ESkillState.eSTATE_CUTIN:
			_InitStateCutIn();
			break;
		case ESkillState.eSTATE_PLAY:
			_InitStatePlay();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Always leaves m_State at NONE, so a state's exit step cannot run twice in a row through
	/// _ChangeState.
	/// </summary>
	private void _ExitState()
	{
		switch(m_State)
		{
		case ESkillState.eSTATE_EFFECT:
			_ExitStateEffect();
			break;
		case ESkillState.eSTATE_CUTIN:
			_ExitStateCutIn();
			break;
		case ESkillState.eSTATE_PLAY:
			_ExitStatePlay();
			break;
		default:
			break;
		}
		m_State = ESkillState.eSTATE_NONE;
	}

	private void _UpdateState()
	{
		switch(m_State)
		{
		case ESkillState.eSTATE_EFFECT:
			_UpdateStateEffect();
			break;
		case ESkillState.eSTATE_CUTIN:
			_UpdateStateCutIn();
			break;
		case ESkillState.eSTATE_PLAY:
			_UpdateStatePlay();
			break;
		default:
			break;
		}
	}


	/// <summary>
	/// Sets the active-skill pause and starts the attack-in animation at the caster's slot;
	/// _UpdateStateEffect waits for it to stop.
	/// </summary>
	void _InitStateEffect()
	{
		PauseManager.SetPause( true, (int)PauseManager.Mask.ACTIVE_SKILL );
		_PlaySkillEffect( m_CharacterNo );
	}
	void _ExitStateEffect(){}
	/// <summary>
	/// Polls the player's shared attack-in animation every frame and moves on to the cut-in once it
	/// reports stopped.
	/// </summary>
	void _UpdateStateEffect(){
		ObnerenAnimation anim = Player.Instance().attackIn;
		if( anim.IsStopOwn( true, true ) )
		{
				_ChangeState( ESkillState.eSTATE_CUTIN );
		}
	}


	/// <summary>
	/// Plays both cut-in sounds, creates the skill event under the popup panel, and fills it from
	/// the caster's active card and skill before pausing again. The card image path uses the card
	/// id padded to six digits, so id 1234 loads ".../card_m_001234".
	/// </summary>
	void _InitStateCutIn()
	{
		SoundCommon.PlaySound(SE_SKILL_CUTIN,false);
		SoundCommon.PlaySound(SE_SKILL_CUTIN3,false);
		GameObject obj = GameLoader.Instance().AssetLoadObject( "event/prefab/skill_event", PusherManager.Instance().panelPopup );
		m_SkillEvent = obj.GetComponent<ObnerenAnimation>();
		int cardId = DataManager.Instance().playerData.GetActiveCard(m_CharacterNo).databaseCard.cardId;
        Material icon = LoadAssetBundle.Load( "UI/material/card/image/card_m_" + cardId.ToString("D6")) as Material;
		// The material is set on the sprite's atlas rather than on the sprite, so the change
		// applies wherever that atlas is drawn.
		UISprite cardIcon = m_SkillEvent.transform.FindChild("skill_char_a").GetChild(0).GetComponent<UISprite>();
		cardIcon.atlas.spriteMaterial = icon;
		icon = null;
		// Name and text come from the character's current activeSkill, which may differ from the
		// skill found in the table by id.
		DatabaseActiveSkill skill = Player.Instance().character[m_CharacterNo].activeSkill;
		UILabel title = m_SkillEvent.transform.Find("skill_title_a/skl_name").GetComponent<UILabel>();
		title.text = skill.skillName;
		UILabel text = m_SkillEvent.transform.Find("skill_title_a/skl_text").GetComponent<UILabel>();
		text.text = skill.detail;
		m_SkillEvent.pauseType = PAUSE_TYPE;
		PauseManager.SetPause( true, (int)PauseManager.Mask.ACTIVE_SKILL );
		// The event is set to destroy itself, so _UpdateStateCutIn checks that the reference is
		// still alive before reading it.
		m_SkillEvent.SetOwnDestroy();
	}
	void _ExitStateCutIn(){}
	/// <summary>
	/// Moves on only while the event object still exists, is active in the hierarchy and its
	/// animation reports stopped; if it is destroyed or hidden first, the state stays CUTIN.
	/// </summary>
	void _UpdateStateCutIn(){
		if( m_SkillEvent && m_SkillEvent.gameObject.activeInHierarchy && m_SkillEvent.IsStopOwn(true,true) )
		{
			_ChangeState( ESkillState.eSTATE_PLAY );
		}
	}


	/// <summary>
	/// Lifts the active-skill pause before applying the skill, so drops and timers started by the
	/// skill run unpaused.
	/// </summary>
	void _InitStatePlay()
	{
		PauseManager.SetPause( false, (int)PauseManager.Mask.ACTIVE_SKILL );
		_PlaySkill( m_UseSkillType, m_CharacterNo, m_UseSkillId );
	}
	/// <summary>
	/// For the copy skill, writes m_SkillTemp back to the character in slot useOldSkillCharacterNo,
	/// undoing the swap made in _PlayManeMane. The slot is read from player data at exit time, not
	/// from the value used at the swap.
	/// </summary>
	void _ExitStatePlay()
	{
		//まねまねスキルの場合にスキルを返却
		int characterNo = DataManager.Instance().playerData.useOldSkillCharacterNo;
		if( m_UseSkillType == EActiveSkillType.eSKILL_MANEMANE )
		{
			Player.Instance().character[characterNo].activeSkill = m_SkillTemp;
		}
	}
	//なるべく早く消える用
	void _UpdateStatePlay()
	{
		_ExitState();
	}



	/// <summary>
	/// エフェクト演出中。
	/// </summary>
	/// <param name="characterNo">Character no.</param>
	private void _PlaySkillEffect( int characterNo )
	{
		ObnerenAnimation attackIn = Player.Instance().attackIn;
		Vector3 position = attackIn.transform.localPosition;
		position.x = 106.0f * characterNo;
		attackIn.transform.localPosition = position;
		attackIn.gameObject.SetActive( true );
		attackIn.gameObject.GetComponent<TweenColorObneren>().enabled = true;
		attackIn.PlayOwn(true, 0.0f );
		attackIn.pauseType = PAUSE_TYPE;
	}

	/// <summary>
	/// 内部由来でスキルの発動を呼ぶ。
	/// </summary>
	/// <param name="type">タイプ。</param>
	/// <param name="characterNo">Character no.</param>
	/// <param name="skillId">Skill identifier.</param>
	private void _PlaySkill(EActiveSkillType type, int characterNo = 0, int skillId = 0 )
	{
		// This runs before the dispatch, so the copy skill and the skill it calls back into both
		// pass through here.
		DataManager.Instance().playerData.SetManeManeParamter( type, characterNo, skillId );

		switch(type)
		{
			//==============================
			// 属性攻撃スキル。
			//==============================
			case EActiveSkillType.eSKILL_ATTACK_FIRE_LV1:
			case EActiveSkillType.eSKILL_ATTACK_FIRE_LV2:
			case EActiveSkillType.eSKILL_ATTACK_FIRE_LV3:
			case EActiveSkillType.eSKILL_ATTACK_WATER_LV1:
			case EActiveSkillType.eSKILL_ATTACK_WATER_LV2:
			case EActiveSkillType.eSKILL_ATTACK_WATER_LV3:
			case EActiveSkillType.eSKILL_ATTACK_TREE_LV1:
			case EActiveSkillType.eSKILL_ATTACK_TREE_LV2:
			case EActiveSkillType.eSKILL_ATTACK_TREE_LV3:
			case EActiveSkillType.eSKILL_ATTACK_STAR_LV1:
			case EActiveSkillType.eSKILL_ATTACK_STAR_LV2:
			case EActiveSkillType.eSKILL_ATTACK_STAR_LV3:
			case EActiveSkillType.eSKILL_ATTACK_DARK_LV1:
			case EActiveSkillType.eSKILL_ATTACK_DARK_LV2:
			case EActiveSkillType.eSKILL_ATTACK_DARK_LV3:
				_PlayAttack(characterNo);
				break;

			//==============================
			// スリップスキル。
			//==============================
			case EActiveSkillType.eSKILL_SLIP_FIRE:
			case EActiveSkillType.eSKILL_SLIP_WATER:
			case EActiveSkillType.eSKILL_SLIP_TREE:
			case EActiveSkillType.eSKILL_SLIP_STAR:
			case EActiveSkillType.eSKILL_SLIP_DARK:
				_PlaySlip(characterNo);
				break;

			//==============================
			// HP回復スキル。
			//==============================
			case EActiveSkillType.eSKILL_HP_RECOVER_LV1:
			case EActiveSkillType.eSKILL_HP_RECOVER_LV2:
			case EActiveSkillType.eSKILL_HP_RECOVER_LV3:
				_PlayHpRecover(characterNo);
				break;

			//==============================
			// 防御ダウンスキル。
			//==============================
			case EActiveSkillType.eSKILL_DEFENSE_DOWN_LV1:
			case EActiveSkillType.eSKILL_DEFENSE_DOWN_LV2:
			case EActiveSkillType.eSKILL_DEFENSE_DOWN_LV3:
				_PlayDefenseDown(characterNo);
				break;

			//==============================
			// 攻撃ダウンスキル。
			//==============================
			case EActiveSkillType.eSKILL_ATTACK_DOWN_LV1:
			case EActiveSkillType.eSKILL_ATTACK_DOWN_LV2:
			case EActiveSkillType.eSKILL_ATTACK_DOWN_LV3:
				_PlayAttackDown(characterNo);
				break;

			//==============================
			// スピードダウンスキル。
			//==============================
			case EActiveSkillType.eSKILL_SPEED_DOWN_LV1:
			case EActiveSkillType.eSKILL_SPEED_DOWN_LV2:
			case EActiveSkillType.eSKILL_SPEED_DOWN_LV3:
				_PlaySpeedDown(characterNo);
				break;

			//==============================
			// ハイ☆プッシャー。
			//==============================
			case EActiveSkillType.eSKILL_HIGH_PUSHER:
				_PlayHighPusher(characterNo);
				break;

			//==============================
			// ハーフロングプッシャー。
			//==============================
			case EActiveSkillType.eSKILL_HALF_LONG_PUSHER:
				_PlayHalfLongPusher(characterNo);
				break;

			//==============================
			// フリクションダウン。
			//==============================
			case EActiveSkillType.eSKILL_FRICTION_DOWN:
				_PlayFrictionDown(characterNo);
				break;

			//==============================
			// 剣乱舞。
			//==============================
			case EActiveSkillType.eSKILL_SWORD_DANCE:
				_PlaySwordDance(characterNo);
				break;

			//==============================
			// 鋼の意志。
			//==============================
			case EActiveSkillType.eSKILL_IRON_WILL:
				_PlayIronWill(characterNo);
				break;

			//==============================
			// 肉パーティー。
			//==============================
			case EActiveSkillType.eSKILL_MEAT_PARTY:
				_PlayMeatParty(characterNo);
				break;

			//==============================
			// コインくん。
			//==============================
			case EActiveSkillType.eSKILL_FIRE_COIN:
				_PlayFireCoin(characterNo);
				break;

			case EActiveSkillType.eSKILL_WATER_COIN:
				_PlayWaterCoin(characterNo);
				break;

			case EActiveSkillType.eSKILL_TREE_COIN:
				_PlayTreeCoin(characterNo);
				break;

			case EActiveSkillType.eSKILL_STAR_COIN:
				_PlayStarCoin(characterNo);
				break;

			case EActiveSkillType.eSKILL_DARK_COIN:
				_PlayDarkCoin(characterNo);
				break;

			//==============================
			// 加速リロード。
			//==============================
			case EActiveSkillType.eSKILL_ACCELE_RELOAD:
				_PlayAcceleReload(characterNo);
				break;

			//==============================
			// 連射（マルチショット）
			//==============================
			case EActiveSkillType.eSKILL_MULTI_SHOT:
				_PlayMultiShot(characterNo);
				break;

			//==============================
			// えっ…医者！？（ジワ治療魔法）
			//==============================
			case EActiveSkillType.eSKILL_JIWA_HEAL:
				_PlayJiwaHeal(characterNo);
				break;

			//==============================
			// バーストスキル。
			//==============================
			case EActiveSkillType.eSKILL_FLAMING_BURST_LV1:
			case EActiveSkillType.eSKILL_FLAMING_BURST_LV2:
			case EActiveSkillType.eSKILL_FLAMING_BURST_LV3:
			case EActiveSkillType.eSKILL_STREAM_BURST_LV1:
			case EActiveSkillType.eSKILL_STREAM_BURST_LV2:
			case EActiveSkillType.eSKILL_STREAM_BURST_LV3:
			case EActiveSkillType.eSKILL_GROUND_BURST_LV1:
			case EActiveSkillType.eSKILL_GROUND_BURST_LV2:
			case EActiveSkillType.eSKILL_GROUND_BURST_LV3:
			case EActiveSkillType.eSKILL_HOLY_BURST_LV1:
			case EActiveSkillType.eSKILL_HOLY_BURST_LV2:
			case EActiveSkillType.eSKILL_HOLY_BURST_LV3:
			case EActiveSkillType.eSKILL_EVIL_BURST_LV1:
			case EActiveSkillType.eSKILL_EVIL_BURST_LV2:
			case EActiveSkillType.eSKILL_EVIL_BURST_LV3:
				_PlayAttackBurst(characterNo);
				break;

			//==============================
			// ブラッドスキル。
			//==============================
			case EActiveSkillType.eSKILL_BLOODY_FIRE_LV1:
			case EActiveSkillType.eSKILL_BLOODY_FIRE_LV2:
			case EActiveSkillType.eSKILL_BLOODY_FIRE_LV3:
			case EActiveSkillType.eSKILL_BLOODY_AQUA_LV1:
			case EActiveSkillType.eSKILL_BLOODY_AQUA_LV2:
			case EActiveSkillType.eSKILL_BLOODY_AQUA_LV3:
			case EActiveSkillType.eSKILL_BLOODY_LEAF_LV1:
			case EActiveSkillType.eSKILL_BLOODY_LEAF_LV2:
			case EActiveSkillType.eSKILL_BLOODY_LEAF_LV3:
			case EActiveSkillType.eSKILL_BLOODY_SHINE_LV1:
			case EActiveSkillType.eSKILL_BLOODY_SHINE_LV2:
			case EActiveSkillType.eSKILL_BLOODY_SHINE_LV3:
			case EActiveSkillType.eSKILL_BLOODY_DARK_LV1:
			case EActiveSkillType.eSKILL_BLOODY_DARK_LV2:
			case EActiveSkillType.eSKILL_BLOODY_DARK_LV3:
				_PlayAttackBloody(characterNo);
				break;
				
			//==============================
			// 爆破魔法。
			//==============================
			case EActiveSkillType.eSKILL_VANISH_BOMB:
				_PlayVanishBomb(characterNo);
				break;

			//==============================
			// まねまね。
			//==============================
			case EActiveSkillType.eSKILL_MANEMANE:
				_PlayManeMane(characterNo);
				break;

			//==============================
			// ノーマルコイン。
			//==============================
			case EActiveSkillType.eSKILL_NORMAL_COIN:
				_PlayNormalCoin(characterNo);
				break;

			//==============================
			// 属性アタックアップ（誕生日）。
			//==============================
			case EActiveSkillType.eSKILL_ATTACK_UP_FIRE:
				_PlayAttackUpAttribute(characterNo, CommonDefine.EAttribute.eATTR_FIRE );
				break;
			case EActiveSkillType.eSKILL_ATTACK_UP_WATER:
				_PlayAttackUpAttribute(characterNo, CommonDefine.EAttribute.eATTR_WATER );
				break;
			case EActiveSkillType.eSKILL_ATTACK_UP_TREE:
				_PlayAttackUpAttribute(characterNo, CommonDefine.EAttribute.eATTR_TREE );
				break;
			case EActiveSkillType.eSKILL_ATTACK_UP_STAR:
				_PlayAttackUpAttribute(characterNo, CommonDefine.EAttribute.eATTR_STAR );
				break;
			case EActiveSkillType.eSKILL_ATTACK_UP_DARK:
				_PlayAttackUpAttribute(characterNo, CommonDefine.EAttribute.eATTR_DARK );
				break;

			//==============================
			// アタックアップ（全体誕生日）
			//==============================
			case EActiveSkillType.eSKILL_ATTACK_UP_ALL:
				_PlayAttackUpAll(characterNo);
				break;

			default:
				_PlayAttack(characterNo);
				break;
		}

		// Only the types listed here remove the caster's skill-list entry. Elemental attack, HP
		// recovery, burst and bloody skills, and any type that reached the default above, leave it
		// in place.
		switch( type )
		{
		case EActiveSkillType.eSKILL_SLIP_FIRE:
		case EActiveSkillType.eSKILL_SLIP_WATER:
		case EActiveSkillType.eSKILL_SLIP_TREE:
		case EActiveSkillType.eSKILL_SLIP_STAR:
		case EActiveSkillType.eSKILL_SLIP_DARK:
		case EActiveSkillType.eSKILL_DEFENSE_DOWN_LV1:
		case EActiveSkillType.eSKILL_DEFENSE_DOWN_LV2:
		case EActiveSkillType.eSKILL_DEFENSE_DOWN_LV3:
		case EActiveSkillType.eSKILL_ATTACK_DOWN_LV1:
		case EActiveSkillType.eSKILL_ATTACK_DOWN_LV2:
		case EActiveSkillType.eSKILL_ATTACK_DOWN_LV3:
		case EActiveSkillType.eSKILL_SPEED_DOWN_LV1:
		case EActiveSkillType.eSKILL_SPEED_DOWN_LV2:
		case EActiveSkillType.eSKILL_SPEED_DOWN_LV3:
		case EActiveSkillType.eSKILL_HIGH_PUSHER:
		case EActiveSkillType.eSKILL_HALF_LONG_PUSHER:
		case EActiveSkillType.eSKILL_FRICTION_DOWN:
		case EActiveSkillType.eSKILL_SWORD_DANCE:
		case EActiveSkillType.eSKILL_IRON_WILL:
		case EActiveSkillType.eSKILL_MEAT_PARTY:
		case EActiveSkillType.eSKILL_FIRE_COIN:
		case EActiveSkillType.eSKILL_WATER_COIN:
		case EActiveSkillType.eSKILL_TREE_COIN:
		case EActiveSkillType.eSKILL_STAR_COIN:
		case EActiveSkillType.eSKILL_DARK_COIN:
		case EActiveSkillType.eSKILL_ACCELE_RELOAD:
		case EActiveSkillType.eSKILL_MULTI_SHOT:
		case EActiveSkillType.eSKILL_JIWA_HEAL:
		case EActiveSkillType.eSKILL_VANISH_BOMB:
		case EActiveSkillType.eSKILL_MANEMANE:
		case EActiveSkillType.eSKILL_NORMAL_COIN:
		case EActiveSkillType.eSKILL_ATTACK_UP_FIRE:
		case EActiveSkillType.eSKILL_ATTACK_UP_WATER:
		case EActiveSkillType.eSKILL_ATTACK_UP_TREE:
		case EActiveSkillType.eSKILL_ATTACK_UP_STAR:
		case EActiveSkillType.eSKILL_ATTACK_UP_DARK:
		case EActiveSkillType.eSKILL_ATTACK_UP_ALL:
			DataManager.Instance().playerData.RemoveSkillList( characterNo );
			break;
		}
	}

	/// <summary>
	/// Works only when the caster slot holds a character. It plays the shared skill sound and
	/// leaves the damage to the character's own attribute attack.
	/// </summary>
	private void _PlayAttack(int characterNo)
	{
		//ピリィキャラクターの場合のみ処理を行う
		PusherCharacter character = Player.Instance().character[characterNo];
		if( character != null )
		{
			SoundCommon.PlaySound(SE_SKILL_ALL,false);
			character.SkillAttrAttack();
		}
	}

	/// <summary>
	/// Same guard and sound as _PlayAttack, but it calls the character's burst attack.
	/// </summary>
	private void _PlayAttackBurst(int characterNo)
	{
		//ピリィキャラクターの場合のみ処理を行う
		PusherCharacter character = Player.Instance().character[characterNo];
		if( character != null )
		{
			SoundCommon.PlaySound(SE_SKILL_ALL,false);
			character.SkillBurstAttack();
		}
	}

	/// <summary>
	/// Same guard and sound as _PlayAttack, but it calls the character's bloody attack.
	/// </summary>
	private void _PlayAttackBloody(int characterNo)
	{
		//ピリィキャラクターの場合のみ処理を行う
		PusherCharacter character = Player.Instance().character[characterNo];
		if( character != null )
		{
			SoundCommon.PlaySound(SE_SKILL_ALL,false);
			character.SkillBloodyAttack();
		}
	}

	/// <summary>
	/// Starts the poison state kept in player data: caster slot, turn count from param2, coin count
	/// reset to 0 and the skill's element. It then shows the poison sign on each boss that is
	/// neither dead nor shielded. The skill is read before the null check, so a caster card must
	/// exist even when the slot has no character.
	/// </summary>
	private void _PlaySlip(int characterNo)
	{
		//ピリィキャラクターの場合のみ処理を行う
		PusherCharacter character = Player.Instance().character[characterNo];
		DatabaseActiveSkill skill = DataManager.Instance().playerData.GetActiveCard(characterNo).GetActiveSkill();
		if( character != null )
		{
			DataManager.Instance().playerData.isUsePoisonSkill = true;
			DataManager.Instance().playerData.usePoisonActiveID = characterNo;
			DataManager.Instance().playerData.restPoisonTurn = skill.param2;
			DataManager.Instance().playerData.poisonCoinCount = 0;
			DataManager.Instance().playerData.poisonAttribute = (int)skill.attribute;

			// Loops over the UI list but reads bossCharacterList at the same index, so the two
			// lists must line up by index and the character list must be at least as long.
			for(int i = 0; i < BossManager.Instance().bossUIList.Count; ++ i)
			{
				//ボスが生存していて、シールド以外の場合、状態異常を掛ける。
				if(BossManager.Instance().bossCharacterList[i].bossData.IsDead())
				{
					continue;
				}
				if(BossManager.Instance().bossCharacterList[i].bossData.IsStatusShield())
				{
					continue;
				}
				UIBoss boss = BossManager.Instance().bossUIList[i];
				boss.PlayStatusSign( UIBoss.EStatusSign.eSTATUS_DOKU );
			}

		}

	}

	private void _PlayHpRecover(int characterNo)
	{
		//ピリィキャラクターの場合のみ回復処理を行う
		PusherCharacter character = Player.Instance().character[characterNo];
		if( character != null )
		{
			SoundCommon.PlaySound( SE_SKILL_HEAL, false );
			character.SkillHeal();
		}
	}

	/// <summary>
	/// Applies a defense-down of strength param1 for param2 to every living, unshielded boss in the
	/// data list, then shows the sign and plays the status-down sound and the attack-in effect
	/// again.
	/// </summary>
	private void _PlayDefenseDown(int characterNo)
	{
		DatabaseActiveSkill skill = DataManager.Instance().playerData.GetActiveCard(characterNo).GetActiveSkill();
		BossDataManager bossDataManager = DataManager.Instance().bossDataManager;
		for(int i = 0; i < bossDataManager.bossDataList.Count; ++ i)
		{
			//ボスが生存していて、シールド以外の場合、ダウンの状態異常を掛ける。
			if(bossDataManager.bossDataList[i].IsDead())
			{
				continue;
			}
			if(bossDataManager.bossDataList[i].IsStatusShield())
			{
				continue;
			}

			bossDataManager.bossDataList[i].AddDefenseDown( skill.param1, skill.param2 );
		}
		// The second loop walks the UI list but checks the data list at the same index, so both
		// must hold the bosses in the same order.
		for(int i = 0; i < BossManager.Instance().bossUIList.Count; ++ i)
		{
			//ボスが生存していて、シールド以外の場合、ダウンの状態異常を掛ける。
			if(bossDataManager.bossDataList[i].IsDead())
			{
				continue;
			}
			if(bossDataManager.bossDataList[i].IsStatusShield())
			{
				continue;
			}

			UIBoss boss = BossManager.Instance().bossUIList[i];
			boss.PlayStatusSign( UIBoss.EStatusSign.eSTATUS_DEFENSE_DOWN );
		}
		SoundCommon.PlaySound(SE_STATUS_DOWN,false);
		
		_PlaySkillEffect( characterNo );
	}

	/// <summary>
	/// Same pattern as _PlayDefenseDown with an attack-down debuff: param1 and param2 are passed on
	/// unchanged, and the same two lists must line up by index.
	/// </summary>
	private void _PlayAttackDown(int characterNo)
	{
		DatabaseActiveSkill skill = DataManager.Instance().playerData.GetActiveCard(characterNo).GetActiveSkill();
		BossDataManager bossDataManager = DataManager.Instance().bossDataManager;
		for(int i = 0; i < bossDataManager.bossDataList.Count; ++ i)
		{
			//ボスが生存していて、シールド以外の場合、ダウンの状態異常を掛ける。
			if(bossDataManager.bossDataList[i].IsDead())
			{
				continue;
			}
			if(bossDataManager.bossDataList[i].IsStatusShield())
			{
				continue;
			}
			
			bossDataManager.bossDataList[i].AddAttackDown( skill.param1, skill.param2 );
		}
		for(int i = 0; i < BossManager.Instance().bossUIList.Count; ++ i)
		{
			//ボスが生存していて、シールド以外の場合、ダウンの状態異常を掛ける。
			if(bossDataManager.bossDataList[i].IsDead())
			{
				continue;
			}
			if(bossDataManager.bossDataList[i].IsStatusShield())
			{
				continue;
			}

			UIBoss boss = BossManager.Instance().bossUIList[i];
			boss.PlayStatusSign( UIBoss.EStatusSign.eSTATUS_ATTACK_DOWN );
		}
		SoundCommon.PlaySound(SE_STATUS_DOWN,false);
		
		_PlaySkillEffect( characterNo );
	}

	/// <summary>
	/// Adds a speed-down to each living, unshielded boss. When that boss had no speed-down before,
	/// its skull bombs and skull coins already on the board also take the new value at once.
	/// </summary>
	private void _PlaySpeedDown(int characterNo)
	{
		DatabaseActiveSkill skill = DataManager.Instance().playerData.GetActiveCard(characterNo).GetActiveSkill();
		BossDataManager bossDataManager = DataManager.Instance().bossDataManager;
		for(int i = 0; i < bossDataManager.bossDataList.Count; ++ i)
		{
			BossData bossData = DataManager.Instance().bossDataManager.bossDataList[i];
			//ボスが生存していて、シールド以外の場合、ダウンの状態異常を掛ける。
			if(bossData.IsDead())
			{
				continue;
			}
			if(bossData.IsStatusShield())
			{
				continue;
			}

			// The count is read before AddSpeedDown, so the board drops are only adjusted when
			// this skill starts the first speed-down on that boss.
			int SpeedDownNum = bossData.GetSpeedDownNum();
			bossData.AddSpeedDown( skill.param1, skill.param2 );

			// Drops live as children of the scene object "coins"; the lookup runs once per boss
			// processed inside the loop.
			GameObject objCoin = GameObject.Find("coins");
			Transform transform = objCoin.transform;
			if(SpeedDownNum <= 0)
			{
				for(int j = 0;j < transform.childCount;j++)  
				{  
					Transform transform_children = transform.GetChild(j);
					if (transform_children.name == DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_BOMB]) {
						float count = transform_children.GetComponent<SkullBomb>().count;
						int controllerID = transform_children.GetComponent<SkullBomb>().controllerID;
						// Only drops still counting (count of 0 or more) and owned by boss index i
						// are changed. The first queued speed-down value is added to the count and
						// then removed from the boss, so it is used up by the first matching drop.
						if(count >= 0 && controllerID == i)
						{
							count += bossData.GetSpeedDown(0);
							transform_children.GetComponent<SkullBomb>().count = count;
							bossData.SubSpeedDown(0);
						}
					}
					if(transform_children.name == DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_SKULL])
					{
						int count = transform_children.GetComponent<SkullCoin>().count;
						int controllerID = transform_children.GetComponent<SkullCoin>().controllerID;
						if(count >= 0 && controllerID == i)
						{
							count += bossData.GetSpeedDown(0);
							transform_children.GetComponent<SkullCoin>().count = count;
							bossData.SubSpeedDown(0);
						}
					}
				}
			}
		}
		// The sign loop reads the boss character list, while the debuff loop above used the data
		// manager's list; both must describe the same bosses in the same order.
		for(int i = 0; i < BossManager.Instance().bossUIList.Count; ++ i)
		{
			//ボスが生存していて、シールド以外の場合、ダウンの状態異常を掛ける。
			if(BossManager.Instance().bossCharacterList[i].bossData.IsDead())
			{
				continue;
			}
			if(BossManager.Instance().bossCharacterList[i].bossData.IsStatusShield())
			{
				continue;
			}

			UIBoss boss = BossManager.Instance().bossUIList[i];
			boss.PlayStatusSign( UIBoss.EStatusSign.eSTATUS_SPEED_DOWN );
		}
		SoundCommon.PlaySound(SE_STATUS_DOWN,false);
		
		_PlaySkillEffect( characterNo );
	}

	/// <summary>
	/// Runs the pusher at double speed, with the skill's param1 as the second argument, then
	/// replays the attack-in effect.
	/// </summary>
	private void _PlayHighPusher( int characterNo )
	{
		const float HIGH_RATE = 2.0f;
		DatabaseActiveSkill skill = DataManager.Instance().playerData.GetActiveCard(characterNo).GetActiveSkill();
		Pusher.Instance().SetHighSpeed( HIGH_RATE, skill.param1 );
		_PlaySkillEffect( characterNo );
	}

	/// <summary>
	/// Hands param1 straight to the pusher's half-long mode, then replays the attack-in effect.
	/// </summary>
	private void _PlayHalfLongPusher( int characterNo )
	{
		DatabaseActiveSkill skill = DataManager.Instance().playerData.GetActiveCard(characterNo).GetActiveSkill();
		Pusher.Instance().SetHalfLong( skill.param1 );
		_PlaySkillEffect( characterNo );
	}

	private void _PlayFrictionDown( int characterNo )
	{
		const float FRICTION_RATE = 0.5f;
		DatabaseActiveSkill skill = DataManager.Instance().playerData.GetActiveCard(characterNo).GetActiveSkill();
		// The value passed on is the player's stored friction time plus param1: a stored 3 and a
		// param1 of 10 give 13, with friction scaled by 0.5.
		float changeTime = DataManager.Instance().playerData.frictionChangeTime + skill.param1;
		Pusher.Instance().SetFrictionDown( FRICTION_RATE, changeTime );
		_PlaySkillEffect( characterNo );
	}

	/// <summary>
	/// Drops param1 swords into the box, each with the same fixed arguments; a param1 of 0 or less
	/// drops nothing, though the voice still plays once.
	/// </summary>
	private void _PlaySwordDance( int characterNo )
	{
		DatabaseActiveSkill skill = DataManager.Instance().playerData.GetActiveCard(characterNo).GetActiveSkill();
		DropBoxObject handler = DropBoxObject.Instance();
		int dropNum = skill.param1;

		SoundCommon.PlaySoundAsyncOnce(VOICE_SKILL_SWORD,false);
		for( int i = 0; i < dropNum; ++ i )
		{
			handler.Drop( DropObjectData.EDropType.eDROP_TYPE_SWORD, null, -1, 1.6f );
		}
	}
	
	/// <summary>
	/// Same drop loop as _PlaySwordDance with shield drops and the same voice clip.
	/// </summary>
	private void _PlayIronWill( int characterNo )
	{
		DatabaseActiveSkill skill = DataManager.Instance().playerData.GetActiveCard(characterNo).GetActiveSkill();
		DropBoxObject handler = DropBoxObject.Instance();
		int dropNum = skill.param1;
		
		SoundCommon.PlaySoundAsyncOnce(VOICE_SKILL_SWORD,false);
		for( int i = 0; i < dropNum; ++ i )
		{
			handler.Drop( DropObjectData.EDropType.eDROP_TYPE_SHIELD, null, -1, 1.6f );
		}
	}
	
	/// <summary>
	/// Same drop loop with large potion drops and its own voice clip.
	/// </summary>
	private void _PlayMeatParty( int characterNo )
	{
		DatabaseActiveSkill skill = DataManager.Instance().playerData.GetActiveCard(characterNo).GetActiveSkill();
		DropBoxObject handler = DropBoxObject.Instance();
		int dropNum = skill.param1;
		
		SoundCommon.PlaySoundAsyncOnce(VOICE_SKILL_BSTEAK,false);
		for( int i = 0; i < dropNum; ++ i )
		{
		handler.Drop( DropObjectData.EDropType.eDROP_TYPE_PORTION_L, null, -1, 1.6f );
		}
	}

	/// <summary>
	/// Each coin skill hands param1 to the matching per-element counter in player data; the five
	/// methods differ only in the counter they call.
	/// </summary>
	private void _PlayFireCoin( int characterNo )
	{
		DatabaseActiveSkill skill = DataManager.Instance().playerData.GetActiveCard(characterNo).GetActiveSkill();
		int num = skill.param1;
		DataManager.Instance().playerData.AddSkillFireCoin( num );
	}
	private void _PlayWaterCoin( int characterNo )
	{
		DatabaseActiveSkill skill = DataManager.Instance().playerData.GetActiveCard(characterNo).GetActiveSkill();
		int num = skill.param1;
		DataManager.Instance().playerData.AddSkillWaterCoin( num );
	}
	private void _PlayTreeCoin( int characterNo )
	{
		DatabaseActiveSkill skill = DataManager.Instance().playerData.GetActiveCard(characterNo).GetActiveSkill();
		int num = skill.param1;
		DataManager.Instance().playerData.AddSkillTreeCoin( num );
	}
	private void _PlayStarCoin( int characterNo )
	{
		DatabaseActiveSkill skill = DataManager.Instance().playerData.GetActiveCard(characterNo).GetActiveSkill();
		int num = skill.param1;
		DataManager.Instance().playerData.AddSkillStarCoin( num );
	}
	private void _PlayDarkCoin( int characterNo )
	{
		DatabaseActiveSkill skill = DataManager.Instance().playerData.GetActiveCard(characterNo).GetActiveSkill();
		int num = skill.param1;
		DataManager.Instance().playerData.AddSkillDarkCoin( num );
	}

	/// <summary>
	/// アクセルリロードスキル。
	/// </summary>
	/// <param name="characterNo">Character no.</param>
	private void _PlayAcceleReload( int characterNo )
	{
		DatabaseActiveSkill skill = DataManager.Instance().playerData.GetActiveCard(characterNo).GetActiveSkill();
		float time = skill.param1;
		DataManager.Instance().playerData.AddAcceleReloadTime( time );
	}

	/// <summary>
	/// マルチショットスキル。
	/// </summary>
	/// <param name="characterNo">Character no.</param>
	private void _PlayMultiShot( int characterNo )
	{
		DatabaseActiveSkill skill = DataManager.Instance().playerData.GetActiveCard(characterNo).GetActiveSkill();
		int num = skill.param1;
		int turnNum = skill.param2;
		DataManager.Instance().playerData.AddMultiShot( num, turnNum );
	}

	/// <summary>
	/// ジワ治療魔法。
	/// </summary>
	/// <param name="characterNo">Character no.</param>
	private void _PlayJiwaHeal( int characterNo )
	{
		const int TURNNUM = 10;
		PusherCharacter character = Player.Instance().character[characterNo];
		if( character != null )
		{
			DataManager.Instance().playerData.isUseJiwaHealSkill     = true;
			DataManager.Instance().playerData.useJiwaHealActiveID    = characterNo;
			DataManager.Instance().playerData.restJiwaHealTurn       = TURNNUM;
			DataManager.Instance().playerData.jiwaHealCoinCount      = 0;
			for( int i = 0; i < 6; ++ i )
			{
				DataManager.Instance().playerData.ClearPoisonParameter( i );
				Player.Instance().character[i].StopPoisonEffect();
			}
		}
	}

	/// <summary>
	/// 爆破魔法。
	/// </summary>
	/// <param name="characterNo">Character no.</param>
	private void _PlayVanishBomb( int characterNo )
	{
		DatabaseActiveSkill skill = DataManager.Instance().playerData.GetActiveCard(characterNo).GetActiveSkill();
		int vanishNum = skill.param1;
		
		GameObject objCoin = GameObject.Find("coins");
		// With no drops under "coins" nothing happens: the list is not cleared and no sound plays.
		if(objCoin.transform.childCount > 0)
		{
			m_VanishInfo.Clear();
			int vanishCount = 0;
			
			// Child references are taken before any removal, so the indexes stored in
			// VanishBombInfo.no stay valid while drops are removed below.
			Transform[] children = new Transform[objCoin.transform.childCount];
			for(int i = 0; i < children.Length; ++ i )
			{
				children[i] = objCoin.transform.GetChild(i);
			}
			for(int i = 0; i < children.Length; ++ i )
			{
				if(children[i].name == DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_SKULL])
				{
					SkullCoin data = children[i].GetComponent<SkullCoin>();

					// Drops that report they cannot vanish are left out of the list, so they never
					// count toward param1.
					if(!data.IsSkullCoinVanishEnable())
					{
						continue;
					}
					
					VanishBombInfo info;
					info = new VanishBombInfo();
					info.type = 2;
					info.no = i;
					info.restTime = data.count;
					m_VanishInfo.Add(info);
				}
				else if(children[i].name == DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_BOMB])
				{
					SkullBomb data = children[i].GetComponent<SkullBomb>();

					if(!data.IsSkullBombVanishEnable())
					{
						continue;
					}
					
					VanishBombInfo info;
					info = new VanishBombInfo();
					info.type = 1;
					info.no = i;
					// Bomb countdowns are float and are truncated to int for sorting, so 2.9 sorts
					// as 2.
					info.restTime = (int)data.count;
					m_VanishInfo.Add(info);
				}
			}
			
			if( m_VanishInfo.Count > 0 )
			{
				// Ascending by remaining time; the subtraction gives a negative result when a ends
				// sooner.
				m_VanishInfo.Sort(delegate(VanishBombInfo a, VanishBombInfo b) {
					return a.restTime - b.restTime;
				});
			}
			
			// Loop index i is the position in the sorted list; it picks the effect slot and is
			// passed to the vanish call, while no picks the board object.
			for(int i = 0; i < m_VanishInfo.Count; ++ i)
			{
				if( vanishCount >= vanishNum)
				{
					break;
				}
				int no = m_VanishInfo[i].no;
				
				if(m_VanishInfo[i].type == 2)
				{
					if(children[no].name == DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_SKULL])
					{
						SkullCoin data = children[no].GetComponent<SkullCoin>();
						
						m_VanishCoinEffect[i] = GameLoader.Instance().AssetLoadObject( "effect/prefab/fx_skill_vanish", null );
						m_VanishCoinEffect[i].transform.position = data.transform.position;
						
						// A coin's red color object is destroyed and the field cleared before the
						// coin vanishes.
						if(data.redColor)
						{
							Object.Destroy( data.redColor );
							data.redColor = null;
						}
						data.SkullCoinVanish(i);
						
						if( m_VanishCoinEffect[i] )
						{
							EffectBase effect  = m_VanishCoinEffect[i].GetComponent<EffectBase>();
							effect.SetEndDestroy( true );
						}
						// 爆弾の除去したらカウントを減らす
						DataManager.Instance().bossDataManager.bossDataList[data.controllerID].ClearBlastCount(BossData.EAttackType.eATTACK_TYPE_COIN, data.dropNo );
					}
				}
				else if(m_VanishInfo[i].type == 1)
				{
					if(children[no].name == DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_BOMB])
					{
						SkullBomb data = children[no].GetComponent<SkullBomb>();
						
						m_VanishBombEffect[i] = GameLoader.Instance().AssetLoadObject( "effect/prefab/fx_skill_vanish", null );
						m_VanishBombEffect[i].transform.position = data.transform.position;
						
						data.SkullBombVanish(i);
						
						if( m_VanishBombEffect[i] )
						{
							EffectBase effect  = m_VanishBombEffect[i].GetComponent<EffectBase>();
							effect.SetEndDestroy( true );
						}
						// 爆弾の除去したらカウントを減らす
						DataManager.Instance().bossDataManager.bossDataList[data.controllerID].ClearBlastCount(BossData.EAttackType.eATTACK_TYPE_BOMB, data.dropNo );
					}
				}
				// Counted after each sorted entry is handled, so the sound below plays when at
				// least one entry was processed.
				vanishCount ++;
			}
			if(vanishCount > 0)
			{
				SoundCommon.PlaySound(SE_SKILL_VANISH,false);	//コインくんボム
			}
		}
	}

	/// <summary>
	/// まねまね！？
	/// </summary>
	/// <param name="characterNo">Character no.</param>
	private void _PlayManeMane( int characterNo )
	{
		EActiveSkillType type = DataManager.Instance().playerData.useOldSkillType;
		int characterNum = DataManager.Instance().playerData.useOldSkillCharacterNo;
		int id = DataManager.Instance().playerData.useOldSkillId;

		DatabaseActiveSkill skill = null;
		DatabaseActiveSkill[] tabeldata = DataManager.Instance().playerData.databaseActiveSkill;
		for( int i = 0; i < tabeldata.Length; ++ i )
		{
			if(tabeldata[i].skillId == id)
			{
				skill = tabeldata[i];
			}
		}
		
		m_SkillTemp = Player.Instance().character[characterNum].activeSkill;
		Player.Instance().character[characterNum].activeSkill = skill;

		// Calls back into _PlaySkill, which records the replayed skill and may remove that slot's
		// skill-list entry; this call's own removal then runs for the caster's slot after it
		// returns.
		_PlaySkill( type, characterNum, id );
	}


	/// <summary>
	/// ノーマルコイン。
	/// </summary>
	/// <param name="characterNo">Character no.</param>
	private void _PlayNormalCoin( int characterNo )
	{
		// Adds param1 bonus coins through player data.
		DatabaseActiveSkill skill = DataManager.Instance().playerData.GetActiveCard(characterNo).GetActiveSkill();
		int num = skill.param1;
		DataManager.Instance().playerData.AddBonusCoin( num );
	}

	/// <summary>
	/// スキルによって特定の属性アタックアップ（誕生日スキル用）
	/// </summary>
	/// <param name="characterNo">Character no.</param>
	/// <param name="attribute">Attribute.</param>
	private void _PlayAttackUpAttribute( int characterNo, CommonDefine.EAttribute attribute )
	{
		PlayerData playerData = DataManager.Instance().playerData;
		CardData cardData = playerData.GetActiveCard(characterNo);
		DatabaseActiveSkill skill = cardData.GetActiveSkill();
		int turnNum = skill.param1;
		int num = skill.param2;
		for(int i = 0; i < 6; ++ i)
		{
			if(Player.Instance().character[i].IsDead())
			{
				continue;
			}
			if(playerData.GetActiveCard(i).databaseCard.attribute != attribute)
			{
				continue;
			}

			for(int j = 0; j < num; ++ j)
			{
				DataManager.Instance().playerData.AddAttackUpList(i, turnNum);
			}
			Player.Instance().character[i].PlayStatusSign(PusherCharacter.EStatusSign.eSTATUS_ATTACK_UP);
			Player.Instance().character[i].PlayAttackUpEffect();
		}
		SoundCommon.PlaySound(SE_STATUS_UP,false);
	}

	/// <summary>
	/// スキルによって属性関わらず全体アタックアップ（誕生日スキル用）
	/// </summary>
	private void _PlayAttackUpAll( int characterNo )
	{
		CardData cardData = DataManager.Instance().playerData.GetActiveCard(characterNo);
		DatabaseActiveSkill skill = cardData.GetActiveSkill();
		int turnNum = skill.param1;
		int num = skill.param2;
		
		for(int i = 0; i < 6; ++ i)
		{
			if(Player.Instance().character[i].IsDead())
			{
				continue;
			}
			
			for(int j = 0; j < num; ++ j)
			{
				DataManager.Instance().playerData.AddAttackUpList(i, turnNum);
			}
			Player.Instance().character[i].PlayStatusSign(PusherCharacter.EStatusSign.eSTATUS_ATTACK_UP);
			Player.Instance().character[i].PlayAttackUpEffect();
		}
		SoundCommon.PlaySound(SE_STATUS_UP,false);
	}
}
