/*
 * Runs one enemy boss in a battle against the player's six card slots. It loads the boss card
 * model, starts and updates the boss's normal, deck and delayed attacks, and plays boss skill
 * effects through a small state machine. Each public Skill method changes the player or boss data
 * at once, marks the affected slots in m_SkillEffectOnOffList, and queues a state number on
 * BossData's skill wait list. _UpdateSkill starts the head of that queue only while the boss is
 * ALIVE and no skill effect object exists, so skills play one at a time. Every skill state's exit
 * destroys its effect, removes queue entry 0 and hands control back to ALIVE. The owner must call
 * Update every frame and Destroy when the boss is discarded.
 */
using JsonFx.Json;
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Derives from nothing, so Unity never calls Update here on its own; the owning code has to call
/// it.
/// </summary>
public class BossCharacter
{
	/// <summary>
	/// Checked in Update and copied onto the instant-death effect, so both stop and resume with the
	/// same pause channel.
	/// </summary>
	private const int PAUSE_TYPE = 254;

	/// <summary>
	/// Skill states are stored as ints in BossData's skill wait list and cast back in _UpdateSkill,
	/// so the order of these members must stay in step with the ints that callers queue.
	/// </summary>
	public enum EBossCharacterState : int
	{
		eSTATE_ALIVE,			// 生存
		eSTATE_DEAD_IN,			// 撃破（イン）
		eSTATE_DEAD_LOOP,		// 撃破（ループ）

		eSTATE_SKILL_STUN_ATTRIBUTE,		// スキル（カード封印（属性））
		eSTATE_SKILL_STUN_TYPE,				// スキル（カード封印（種族））
		eSTATE_SKILL_SEAL_SKILL,			// スキル（スキル封印）
		eSTATE_SKILL_CHANGE_ATTRIBUTE,		// スキル（属性変化）
		eSTATE_SKILL_REVIVE,				// スキル（復活）
		eSTATE_SKILL_BREAK_SWORD,			// スキル（剣折れ）
		eSTATE_SKILL_BREAK_IRON,			// スキル（金折れ）
		eSTATE_SKILL_DEATH,					// スキル（即死）
		eSTATE_SKILL_STATUS_SHIELD,			// スキル（ステータス盾）
		eSTATE_SKILL_TEMPTATION,			// スキル（魅力）

		eSTATE_NUM
	};

	/// <summary>
	/// Current state. _ChangeState is the normal way to change it, because it runs the old state's
	/// exit and the new state's init; the public state setter runs neither.
	/// </summary>
	private EBossCharacterState m_State;
	/// <summary>
	/// Seconds spent in the current state. _InitState zeroes it, and _UpdateState adds the frame's
	/// deltaTime after the state update runs. A state entered during an update therefore already
	/// shows one frame's delta on its first update.
	/// </summary>
	private float m_Time;

	/// <summary>
	/// Index of this boss in BossManager's UI and character lists, and the owner id passed to
	/// attacks, skill sealing and temptation.
	/// </summary>
	private int m_No;

	/// <summary>
	/// Card model loaded in the constructor. Leaving DEAD_IN hides it, and another boss's revive
	/// skill shows it again.
	/// </summary>
	private GameObject m_BaseEnemyObject;

	// ベースとなる敵ICON親
	private static readonly string[] ENEMY_OBJECT_NAME = new string[]
	{
		"en_card_1",
		"en_card_2l",
		"en_card_2r",
		"en_card_3l",
		"en_card_3r",
	};

	/// <summary>
	/// Pending single-target and all-target attacks. _UpdateAttack updates each one every frame and
	/// destroys and removes it once it reports finished.
	/// </summary>
	private List<BossCharacterAttack> m_BossAttack;
	/// <summary>
	/// Pending deck attacks, updated in _UpdateDeckAttack.
	/// </summary>
	private List<BossCharacterChangeDeckAttack> m_BossDeckAttack;
	/// <summary>
	/// Delayed attacks, each counting down startTime. Outside code adds to this list through
	/// bossShadowAttack.
	/// </summary>
	private List<ShadowData> m_BossShadowAttack;

	/// <summary>
	/// Boss state shared with the rest of the battle: HP, remaining attack counts, stun values,
	/// status shield count and the skill wait list.
	/// </summary>
	private BossData m_BossData;

	/// <summary>
	/// Set whenever an attack starts. It is cleared, and SetFrontUIVisible is called, once every
	/// attack count and attack list is empty.
	/// </summary>
	private bool m_FrontIconVisible;

	/// <summary>
	/// Child object under the card model that the constructor and SetFrontUIVisible look up by
	/// name.
	/// </summary>
	private const string UI_ENEMY_FRONT = "en_card";
	/// <summary>
	/// Legacy animation clip names played on the card model.
	/// </summary>
	private const string UI_ENEMY_DAMAGE_ANIM = "bs_dmg1";
	private const string UI_ENEMY_BOMB_ANIM = "bs_bomb_throw";

	/// <summary>
	/// Popup made only in DEAD_IN for the centre boss in boss mode, and destroyed when DEAD_IN
	/// exits.
	/// </summary>
	private GameObject m_BossSerif;

	// 自陣スキル
	private int m_PlaySkillId;

    //種族用
    private GameObject m_SkillEffect;
    private int m_SkillParam1;
	private int m_SkillParam2;
	/// <summary>
	/// One flag per player slot. The Skill methods fill it, and the skill init states read it to
	/// turn each slot's effect child on or off.
	/// </summary>
	private bool[] m_SkillEffectOnOffList;

	// 属性用
	private static readonly string[] ATTRIBUTE_CHANGE_SPRITE_NAME = new string[]
	{
		"color_red",
		"color_blue",
		"color_green",
		"color_yellow",
		"color_black",
	};

	/// <summary>
	/// Poison effect that runs outside the state machine. PlayPoisonEffect creates it, and
	/// _UpdateSkill polls it until its particles stop.
	/// </summary>
	private GameObject m_SkillPoisonEffect;
	/// <summary>
	/// Names passed as the third argument of AssetLoadObject together with the matching prefab
	/// path.
	/// </summary>
	private const string SKILL_ATTRIBUTE_STUN = "skill_color_stun";
	private const string SKILL_ATTRIBUTE_CHANGE = "skill_color_change";

	// 復活用
	private int m_SkillGeneralInt;
	/// <summary>
	/// Countdown for a delayed step inside the seal, death, status shield and temptation states; it
	/// is set to 0 once the step has run.
	/// </summary>
	private float m_SkillGeneralFloat;
	/// <summary>
	/// Names of the revive effect's children, indexed by enemy position 0 to 4. Every child except
	/// the revived boss's position is hidden.
	/// </summary>
	private static readonly string[] REVIVE_EFFECT_POS = new string[]
	{
		"bs1_top",		// 中
		"bs2l_top",		// 左
		"bs2r_top",		// 右
		"bs3l_top",		// 左
		"bs3r_top",		// 右
	};
	/// <summary>
	/// Revive effect prefab name, and the delay in seconds before the revived boss's model is shown
	/// again.
	/// </summary>
	private const string SKILL_REVIVE = "fx_boss_skl_reborn";
	private const float REVIVE_TIME = 0.5f;

	// 剣折れ/金折れ
	private GameObject m_SkillAttributeObject;
	/// <summary>
	/// Guard so that ChangeAttributeUI runs only once per attribute-change state.
	/// </summary>
	private bool m_SkillAttributeChange;
	private const string SKILL_BREAK_SWORD_IRON = "fx_boss_skl_ironbrake";
	/// <summary>
	/// Both break states end once m_Time goes past this many seconds.
	/// </summary>
	private const float BREAK_SWORD_IRON_TIME = 2.0f;

	// 即死
	private GameObject m_ShieldSign;
	/// <summary>
	/// Seconds left to show the shield sign. The death state waits until this reaches 0 before it
	/// ends.
	/// </summary>
	private float m_ShieldSignDispTime;
	/// <summary>
	/// Slash x position for each player slot 0 to 5, indexed by the chosen target slot; slot 2
	/// gives -52.
	/// </summary>
	private static readonly float[] DEATH_HIT_X = new float[]
	{
		-260.0f,
		-156.0f,
		-52.0f,
		52.0f,
		156.0f,
		260.0f,
	};

	private const string SKILL_DEATH_EFFECT = "skill_boss_nusihateia";
	/// <summary>
	/// Seconds from the start of the death state until the hit lands.
	/// </summary>
	private const float DEATH_HIT_TIME = 3.0f;

	// カード封印
	private const float SEAL_SKILL_TIME = 1.0f;

	// 属性変化
	private const float ATTRIBUTE_CHANGE_TIME = 1.25f;

	// ステータス盾上書き
	private const float STATUS_SHIELD_ICON_TIME = 1.0f;
	/// <summary>
	/// The status shield state ends at this many seconds, counted from state start, once the icon
	/// step has run.
	/// </summary>
	private const float STATUS_SHIELD_PLAY_TIME = 2.5f;
	private const string SKILL_EFFECT_STATUS_SHIELD = "skill_boss_shield";
	/// <summary>
	/// Effect offset for each enemy position, indexed by positionType; its five entries match
	/// ENEMY_OBJECT_NAME.
	/// </summary>
	private static readonly float[] SKILL_EFFECT_OFFSET_X = new float[]
		{
			0.0f,
			-120.0f,
			120.0f,
			-216.0f,
			216.0f,
		};
	/// <summary>
	/// Y offsets for the same five positions; only the two outer positions move down.
	/// </summary>
	private static readonly float[] SKILL_EFFECT_OFFSET_Y = new float[]
		{
			0.0f,
			0.0f,
			0.0f,
			-10.0f,
			-10.0f,
		};

	/// <summary>
	/// A value type, so a List element can't be changed in place: it has to be read, changed and
	/// written back, as _UpdateShadowAttack does.
	/// </summary>
	public struct ShadowData
	{
		/// <summary>
		/// Seconds left before this delayed attack fires.
		/// </summary>
		public float startTime;
		/// <summary>
		/// Damage rate passed to Attack when the delay runs out.
		/// </summary>
		public float attackRate;
	}

	// 魅力
	private const float TEMPTATION_ICON_TIME = 0.5f;
	/// <summary>
	/// Temptation effect prefab name; the icon delay above is in seconds.
	/// </summary>
	private const string SKILL_EFFECT_TEMPTATION = "skill_boss_temptation";

	/// <summary>
	/// The setter writes m_State directly without running init or exit. The revive skill uses it to
	/// put another boss back to ALIVE.
	/// </summary>
	public BossCharacter.EBossCharacterState state
	{
		get
		{
			return this.m_State;
		}
		set
		{
			this.m_State = value;
		}
	}

	public int no
	{
		get
		{
			return this.m_No;
		}
		set
		{
			this.m_No = value;
		}
	}

	/// <summary>
	/// Returns the live list, not a copy, so callers can add delayed attacks to it.
	/// </summary>
	public List<BossCharacter.ShadowData> bossShadowAttack
	{
		get
		{
			return this.m_BossShadowAttack;
		}
	}

	public GameObject baseEnemyObject
	{
		get
		{
			return this.m_BaseEnemyObject;
		}
	}

	public BossData bossData
	{
		get
		{
			return this.m_BossData;
		}
	}

	/// <summary>
	/// -1 means no skill has been chosen. _UpdateAttack sets it while looking for a skill and
	/// resets it to -1 once the skill is queued.
	/// </summary>
	public int skillPlayId
	{
		get
		{
			return this.m_PlaySkillId;
		}
		set
		{
			this.m_PlaySkillId = value;
		}
	}

	// Use this for initialization
	public BossCharacter(int no, BossData bossData)
	{
		this.m_No = no;

		// Each boss keeps its own attack lists, so attacks are updated and destroyed per boss.
		this.m_BossAttack = new List<BossCharacterAttack>();		// 攻撃配列（※敵毎に持て）
		this.m_BossDeckAttack = new List<BossCharacterChangeDeckAttack>();		// 攻撃配列（※敵毎に持て）
		this.m_BossShadowAttack = new List<BossCharacter.ShadowData>();		// 影攻撃配列
		this.m_BossData = bossData;

		this.m_FrontIconVisible = false;

		this.m_Time = 0.0f;

		// The blast counter and timer for the defeat animation are declared further down.
		m_BlastNum = 0;
		m_BlastCountDown = 0.0f;

		m_BossSerif = null;
		m_PlaySkillId = -1;

		// positionType indexes ENEMY_OBJECT_NAME, so it must be 0 to 4.
		int etool_num = (int)bossData.positionType;
		m_BaseEnemyObject = GameLoader.Instance().AssetLoadObject("model/prefab/enemy_card/" + ENEMY_OBJECT_NAME[etool_num], null);
		int cardId = bossData.databaseBoss.cardId;
		// Puts the card illustration, found by the boss's card id, on the model's first material.
		m_BaseEnemyObject.renderer.materials[0].mainTexture = LoadAssetBundle.Load("UI/texture/illust/pc_" + cardId.ToString()) as Texture;

		// The front child starts hidden.
		GameObject uiFront = m_BaseEnemyObject.transform.Find(UI_ENEMY_FRONT).gameObject;
		if (uiFront != null)
		{
			uiFront.SetActive(false);
		}

        // カード封印
        m_SkillEffect = null;
        m_SkillParam1 = 0;
        m_SkillParam2 = 0;
        // Six entries, one for each player slot, matching the six-slot loops used elsewhere.
        m_SkillEffectOnOffList = new bool[6];

		// 属性変化
		m_SkillPoisonEffect = null;

		// 即死
		m_SkillGeneralInt = 0;
		m_SkillGeneralFloat = 0.0f;
		m_ShieldSign = null;
		m_ShieldSignDispTime = 0.0f;

		// ステータス盾上書き
		m_SkillAttributeObject = null;
		m_SkillAttributeChange = false;
	}

	// Update is called once per frame
	public void Update()
	{

		// The state machine advances before the pause check, so skill and defeat presentations
		// keep running while PAUSE_TYPE pauses attacks, stun decay and skill starts.
		_UpdateState();

		// 以下はポーズ中処理は無視する
		if (PauseManager.IsPause(PAUSE_TYPE))
		{
			return;
		}

		_UpdateAttack();
		_UpdateDeckAttack();
		// Runs after the normal attacks, so an Attack started here is first updated on the next
		// frame.
		_UpdateShadowAttack();

		// スタン
		_UpdateStun();

		// スキル
		_UpdateSkill();
	}

	public void Destroy()
	{
		// Calls Destroy on every pending attack; the list entries themselves stay.
		AttackDestroy();
		AttackDeckDestroy();

		if (m_BaseEnemyObject != null)
		{
			GameObject.Destroy(m_BaseEnemyObject);
			m_BaseEnemyObject = null;
		}
		if (m_SkillEffect != null)
		{
			GameObject.Destroy(m_SkillEffect);
			m_SkillEffect = null;
		}
		if (m_SkillPoisonEffect != null)
		{
			GameObject.Destroy(m_SkillPoisonEffect);
			m_SkillPoisonEffect = null;
		}
		if (m_ShieldSign != null)
		{
			GameObject.Destroy(m_ShieldSign);
			m_ShieldSign = null;
		}
	}

	// 攻撃
	public void Attack(float attackRate = 1.0f)
	{
		// 死亡していないプレイヤーのみカウント
		List<int> live_player = new List<int>();
		// Collects the slots whose character is neither dead nor moving a card in or out. Only
		// these can be targeted.
		for (int i = 0; i < 6; i++)
		{
			// インしているものは除く
			PusherCharacter character = Player.Instance().character[i];

			if (!character.IsDead() && !character.IsCardInOut())
			{
				int position = 0;
				position = i;

				live_player.Add(position);
			}
		}

		// No living slot means no attack is created.
		if (live_player.Count <= 0)
		{
			// 全滅してる！
			return;
		}

		// The int overload of Random.Range excludes the upper bound, so this picks from 0 to
		// Count-1.
		int randomIndex = UnityEngine.Random.Range(0, live_player.Count);

		if (PusherManager.Instance().battleTutorial != null
			&& PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_HP1_BOSS_ATTACK)
		{
			// In this tutorial step the fourth live slot is always chosen, which needs at least
			// four live slots.
			randomIndex = 3;
		}

		// Turns the list index into a slot number; with live slots {0, 2, 5}, index 1 gives slot
		// 2.
		int randomPossessionCardPosition = live_player[randomIndex];

		if (DebugMenu.Instance() != null)
		{
			// 対象選択デバッグが有効
			for (int i = 0; i < 6; i++)
			{
				// 対象のカードが死亡していなければ
				DeckData.EPositionType type = DataManager.Instance().playerData.activeCardPosition[i];
				// Debug value 2 + i*2 belongs to slot i (slot 1 reads value 4). The first flagged
				// slot whose card PlayerData reports as alive overrides the random target.
				if ((bool)DebugMenu.Instance().GetChildDebugValue(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_CONTROL_ENEMY, 2 + i * 2)
					&& !DataManager.Instance().playerData.IsDead((int)type))
				{
					randomPossessionCardPosition = i;
					break;
				}
			}
		}

		// Saves the chosen slot so other quest code can read which slot was attacked.
		DataManager.Instance().questManager.attackNo = randomPossessionCardPosition;

		bool isAllAttack = false;

		BossCharacterAttack attack = new BossCharacterAttack(m_No, randomPossessionCardPosition, isAllAttack, attackRate);


		m_BossAttack.Add(attack);
	}

	public void AllAttack()
	{
		// 死亡していないプレイヤーのみカウント
		List<int> live_player = new List<int>();
		for (int i = 0; i < 6; i++)
		{
			// インしているものは除く
			PusherCharacter character = Player.Instance().character[i];

			if (!character.IsDead() && !character.IsCardInOut())
			{
				int position = 0;
				position = i;

				live_player.Add(position);
			}
		}
		if (live_player.Count <= 0)
		{
			// 全滅してる！
			return;
		}

		bool isAllAttack = true;
		// An all-target attack gets slot -1 and a fixed rate of 1.0. It is queued only if at least
		// one slot is alive.
		BossCharacterAttack attack = new BossCharacterAttack(m_No, -1, isAllAttack, 1.0f);

		m_BossAttack.Add(attack);
	}


	// 攻撃リストを全て消す
	public void AttackDestroy()
	{
		if (m_BossAttack != null)
		{
			for (int i = 0; i < m_BossAttack.Count; i++)
			{
				m_BossAttack[i].Destroy();
			}
		}
	}

	// 攻撃
	public void DeckAttack()
	{
		// 死亡していないプレイヤーのみカウント
		List<int> live_player = new List<int>();
		for (int i = 0; i < 6; i++)
		{
			// インしているものは除く
			PusherCharacter character = Player.Instance().character[i];

			if (!character.IsDead() && !character.IsCardInOut())
			{
				int position = 0;
				position = i;

                live_player.Add(position);
			}
		}
		if (live_player.Count <= 0)
		{
			// 全滅してる！
			return;
		}


		// Picks a random living slot as the deck attack's target, as Attack does, but without the
		// tutorial or debug overrides.
		int randomIndex = UnityEngine.Random.Range(0, live_player.Count);
		int randomPossessionCardPosition = live_player[randomIndex];

		BossCharacterChangeDeckAttack attack = new BossCharacterChangeDeckAttack(m_No, randomPossessionCardPosition);

		m_BossDeckAttack.Add(attack);
	}

	// 攻撃リストを全て消す
	public void AttackDeckDestroy()
	{
		if (m_BossDeckAttack != null)
		{
			for (int i = 0; i < m_BossDeckAttack.Count; i++)
			{
				m_BossDeckAttack[i].Destroy();
			}
		}
	}

	// 自陣スキル属性
	public void SkillStunAttribute(CommonDefine.EAttribute attribute, int stunTurns)
	{
		// A defeated boss ignores skill calls, so nothing is changed or queued.
		if (bossData.IsDead())
		{
			return;
		}

		PlayerData playerData = DataManager.Instance().playerData;
		int num = playerData.cardDataActive.Length;
		// Runs over the active card count, which must not exceed the six flag entries.
		for (int i = 0; i < num; i++)
		{
			// Cleared first so that flags left by an earlier skill never light up a slot this
			// time.
			m_SkillEffectOnOffList[i] = false;
			DeckData.EPositionType type = playerData.activeCardPosition[i];
			// IsDead takes the slot's deck position, while IsStun, GetActiveCard and AddStunTurns
			// take the slot index i.
			if (playerData.IsDead((int)type))
			{
				continue;
			}
			if (playerData.IsStun(i))
			{
				continue;
			}
			if (playerData.GetActiveCard(i).databaseCard.attribute != attribute)
			{
				continue;
			}

			m_SkillEffectOnOffList[i] = true;
			// The stun applies at once; the matching effect only plays later, when the queued
			// state starts.
			playerData.AddStunTurns(i, stunTurns);

		}

		m_SkillParam1 = (int)attribute;

		// Queues the state that shows the effect; _UpdateSkill starts it once the boss is ALIVE
		// with no effect playing.
		bossData.AddSkillWaitList((int)BossCharacter.EBossCharacterState.eSTATE_SKILL_STUN_ATTRIBUTE);
	}

	// 自陣スキル種類
	public void SkillStunType(CommonDefine.EType type, int stunTurns)
	{
		if (bossData.IsDead())
		{
			return;
		}

		PlayerData playerData = DataManager.Instance().playerData;
		int num = playerData.cardDataActive.Length;
		// Works like the attribute stun, except that cards are matched on their type.
		for (int i = 0; i < num; i++)
		{
			m_SkillEffectOnOffList[i] = false;
			DeckData.EPositionType type2 = playerData.activeCardPosition[i];
			if (playerData.IsDead((int)type2))
			{
				continue;
			}
            if (playerData.IsStun(i))
            {
                continue;
            }
			if (playerData.GetActiveCard(i).databaseCard.type != type)
			{
				continue;
			}

			m_SkillEffectOnOffList[i] = true;
			playerData.AddStunTurns(i, stunTurns);
		}

		m_SkillParam1 = (int)type;

		bossData.AddSkillWaitList((int)BossCharacter.EBossCharacterState.eSTATE_SKILL_STUN_TYPE);
	}

	// 自陣スキル確率（スキル封印）
	public void SkillSealSkill()
	{
		if (bossData.IsDead())
		{
			return;
		}
		
		// Records which boss applied the seal, so only this boss's StopSealSkill can lift it.
		DataManager.Instance().bossDataManager.sealSkillUseID = m_No;

		PlayerData playerData = DataManager.Instance().playerData;
		int num = playerData.cardDataActive.Length;
		for (int i = 0; i < num; i++)
		{
			m_SkillEffectOnOffList[i] = false;
			DeckData.EPositionType type2 = playerData.activeCardPosition[i];
			if (playerData.IsDead((int)type2))
			{
				continue;
			}
			// Every living slot is sealed, whatever its attribute or stun state.
			m_SkillEffectOnOffList[i] = true;
			playerData.sealSkill[i] = true;
		}

		bossData.AddSkillWaitList((int)BossCharacter.EBossCharacterState.eSTATE_SKILL_SEAL_SKILL);
	}

	// 自陣スキル属性変化
	public void SkillChangeAttribute(CommonDefine.EAttribute attribute)
	{
		if (bossData.IsDead())
		{
			return;
		}

		// The new attribute applies at once. The state's init reads it for the end sprite and
		// databaseBoss.attribute for the start sprite.
		bossData.activeAttribute = attribute;

		bossData.AddSkillWaitList((int)BossCharacter.EBossCharacterState.eSTATE_SKILL_CHANGE_ATTRIBUTE);
	}

	// 自陣スキル復活
	public void SkillRevive(int reviveNo)
	{
		if (bossData.IsDead())
		{
			return;
		}
		// Index of the boss to revive in BossDataManager and BossManager. The revive itself
		// happens when the queued state starts, not here.
		m_SkillReviveNo = reviveNo;

		bossData.AddSkillWaitList((int)BossCharacter.EBossCharacterState.eSTATE_SKILL_REVIVE);
	}

	// 自陣スキル剣折れ
	public void SkillBreakSword(bool[] onoffPlayer)
	{
		if (bossData.IsDead())
		{
			return;
		}

		// Copies the caller's flags; onoffPlayer must have at most six entries, and flags past its
		// length keep their earlier values.
		for (int i = 0; i < onoffPlayer.Length; i++)
		{
			m_SkillEffectOnOffList[i] = onoffPlayer[i];
		}

		bossData.AddSkillWaitList((int)BossCharacter.EBossCharacterState.eSTATE_SKILL_BREAK_SWORD);
	}

	// 自陣スキル金折れ
	public void SkillBreakIron(bool[] onoffPlayer)
	{
		if (bossData.IsDead())
		{
			return;
		}

		for (int i = 0; i < onoffPlayer.Length; i++)
		{
			m_SkillEffectOnOffList[i] = onoffPlayer[i];
		}

		bossData.AddSkillWaitList((int)BossCharacter.EBossCharacterState.eSTATE_SKILL_BREAK_IRON);
	}

	// 自陣スキル即死
	public void SkillDeath()
	{
		if (bossData.IsDead())
		{
			return;
		}
		// すでに全員死んでる
		if (DataManager.Instance().playerData.GetTotalHp() <= 0)
		{
			return;
		}

		bossData.AddSkillWaitList((int)BossCharacter.EBossCharacterState.eSTATE_SKILL_DEATH);

	}

	public void SkillStatusShield()
	{
		if (bossData.IsDead())
		{
			return;
		}

		// Only queues the presentation. The shield count it shows is read from BossData when the
		// icon delay ends.
		bossData.AddSkillWaitList((int)BossCharacter.EBossCharacterState.eSTATE_SKILL_STATUS_SHIELD);

	}

	// 自陣スキル魅力
	public void SkillTemptation(DatabaseCard.ESexType sexType, int addNum)
	{
		if (bossData.IsDead())
		{
			return;
		}

		PlayerData playerData = DataManager.Instance().playerData;
		int num = playerData.cardDataActive.Length;
		for (int i = 0; i < num; i++)
		{
			m_SkillEffectOnOffList[i] = false;
			DeckData.EPositionType type = playerData.activeCardPosition[i];
			if (playerData.IsDead((int)type))
			{
				continue;
			}
			if (playerData.GetActiveCard(i).databaseCard.sexType != sexType)
			{
				continue;
			}
			// Slots that are already tempted are skipped, so their count is not raised again.
			if (playerData.IsTemptation(i))
			{
				continue;
			}
			m_SkillEffectOnOffList[i] = true;
			// Adds to the slot's temptation count and records this boss as its source.
			playerData.temptationNum[i] += addNum;
			// ID
			playerData.SetTemptationEnemyNo(i, m_No);
		}

		bossData.AddSkillWaitList((int)BossCharacter.EBossCharacterState.eSTATE_SKILL_TEMPTATION);
	}


	private void _ChangeState(BossCharacter.EBossCharacterState state)
	{
		// The exit runs while m_State still holds the old state, so the old state cleans up.
		// Changing to the same state runs that state's exit and init again.
		_ExitState();
		m_State = state;
		_InitState();
	}

	private void _InitState()	// ステートの初期化
	{
		m_Time = 0.0f;	// タイムを0に

		// eSTATE_NUM has no case, so entering it only resets the timer.
		switch (m_State)
		{
			case BossCharacter.EBossCharacterState.eSTATE_ALIVE:
				_InitStateAlive();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_DEAD_IN:
				_InitStateDeadIn();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_DEAD_LOOP:
				_InitStateDeadLoop();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_STUN_ATTRIBUTE:
				_InitStateSkillStunAttribute();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_STUN_TYPE:
                _InitStateSkillStunType();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_SEAL_SKILL:
                _InitStateSkillSealSkill();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_CHANGE_ATTRIBUTE:
				_InitStateSkillChangeAttribute();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_REVIVE:
				_InitStateSkillRevive();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_BREAK_SWORD:
				_InitStateSkillBreakSword();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_BREAK_IRON:
				_InitStateSkillBreakIron();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_DEATH:
				_InitStateSkillDeath();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_STATUS_SHIELD:
				_InitStateSkillStatusShield();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_TEMPTATION:
				_InitStateSkillTemptation();
				break;

		}
	}

	// 状態別アップデート
	private void _UpdateState()	// ステートの更新
	{
		switch (m_State)
		{
			case BossCharacter.EBossCharacterState.eSTATE_ALIVE:
				_UpdateStateAlive();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_DEAD_IN:
				_UpdateStateDeadIn();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_DEAD_LOOP:
				_UpdateStateDeadLoop();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_STUN_ATTRIBUTE:
				_UpdateStateSkillStunAttribute();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_STUN_TYPE:
				_UpdateStateSkillStunType();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_SEAL_SKILL:
				_UpdateStateSkillSealSkill();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_CHANGE_ATTRIBUTE:
				_UpdateStateSkillChangeAttribute();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_REVIVE:
				_UpdateStateSkillRevive();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_BREAK_SWORD:
				_UpdateStateSkillBreakSword();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_BREAK_IRON:
				_UpdateStateSkillBreakIron();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_DEATH:
				_UpdateStateSkillDeath();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_STATUS_SHIELD:
				_UpdateStateSkillStatusShield();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_TEMPTATION:
				_UpdateStateSkillTemptation();
				break;
		}

		// Runs after the state update, including after a transition made inside it.
		m_Time += Time.deltaTime;
	}

	private void _ExitState()	// ステートの終了処理
	{
		switch (m_State)
		{
			case BossCharacter.EBossCharacterState.eSTATE_ALIVE:
				_ExitStateAlive();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_DEAD_IN:
				_ExitStateDeadIn();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_DEAD_LOOP:
				_ExitStateDeadLoop();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_STUN_ATTRIBUTE:
				_ExitStateSkillStunAttribute();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_STUN_TYPE:
                _ExitStateSkillStunType();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_SEAL_SKILL:
                _ExitStateSkillSealSkill();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_CHANGE_ATTRIBUTE:
				_ExitStateSkillChangeAttribute();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_REVIVE:
				_ExitStateSkillRevive();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_BREAK_SWORD:
				_ExitStateSkillBreakSword();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_BREAK_IRON:
				_ExitStateSkillBreakIron();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_DEATH:
				_ExitStateSkillDeath();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_STATUS_SHIELD:
				_ExitStateSkillStatusShield();
				break;
			case BossCharacter.EBossCharacterState.eSTATE_SKILL_TEMPTATION:
				_ExitStateSkillTemptation();
				break;
		}
	}

	// 生存
	private void _InitStateAlive()
	{
	}

	private void _UpdateStateAlive()
	{
	}

	private void _ExitStateAlive()
	{

	}

	// 撃破（イン）
	private void _InitStateDeadIn()
	{
		PusherManager pusherManager = PusherManager.Instance();

		// A defeated boss drops its pending attacks straight away.
		AttackDestroy();
		AttackDeckDestroy();

		m_BlastNum = 0;
		// The first blast comes TIME_BLAST_EFFECT seconds after defeat.
		m_BlastCountDown = TIME_BLAST_EFFECT;

		// The farewell popup appears only for the centre boss in boss mode.
		if (pusherManager != null && pusherManager.pusherBattle.mode == PusherBattle.EBattleMode.eMODE_BOSS &&
			m_BossData.positionType == BossData.EEnemyPosition.eSTATE_ENEMY_POS_CENTER)
		{
			m_BossSerif = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/popup/boss_popup_window", PusherManager.Instance().panelPopup);
			
			Vector3 pos = m_BossSerif.transform.localPosition;
			pos.z = 200.0f;
			m_BossSerif.transform.localPosition = pos;
			UILabel label = m_BossSerif.transform.Find("window_top/text_inner").GetComponent<UILabel>();
			// Gets the popup text by an id built from the boss's database id.
			label.text = TextData.GetTextByID(240000 + m_BossData.databaseBoss.id);
			
		}
	}

	private void _UpdateStateDeadIn()
	{
		// Spawns BOMB_MAX blasts, one every TIME_BLAST_EFFECT seconds (at about 0.5, 1.0 … 2.5 s).
		// The frame after the fifth blast it moves to DEAD_LOOP.
		if (m_BlastNum < BOMB_MAX)
		{
			if (m_BlastCountDown > 0.0f)
			{
				m_BlastCountDown -= Time.deltaTime;
				if (m_BlastCountDown <= 0.0f)
				{
					GameObject obj = BossManager.Instance().bossUIList[m_No].uiTop;

					// Takes the boss UI position with y fixed at 190, scales it by the 2D camera's
					// orthographic size and adds half the screen size to get screen coordinates.
					// With size 1 on a 1280x720 screen, (120, 190) becomes (760, 550). Then it
					// projects that point into the world with the main camera at depth 31.
					Vector3 pos = obj.transform.localPosition;
					pos.y = 190.0f;
					Camera camera = GameObject.Find("Camera2D").GetComponent<Camera>();
					pos /= camera.orthographicSize;
					pos.x += Screen.width / 2.0f;
					pos.y += Screen.height / 2.0f;
					pos.z = 31.0f;
					Vector3 clickPosition = Camera.main.ScreenToWorldPoint(pos);

					// ランダム引数
					float randomRange = 3;

					// Scatters each blast up to 3 world units on each axis.
					float randomX = UnityEngine.Random.Range(-randomRange, randomRange);
					float randomY = UnityEngine.Random.Range(-randomRange, randomRange);

					clickPosition.x += randomX;
					clickPosition.y += randomY;

					GameObject newTiro = GameObject.Instantiate(PusherManager.Instance().m_BombEffect, clickPosition, obj.transform.rotation) as GameObject;
					newTiro.GetComponent<EffectBase>().SetPauseIgnore(768);

					m_BlastNum += 1;
					m_BlastCountDown = TIME_BLAST_EFFECT;

					// The blast sound is spawned as its own object for each blast.
					GameObject.Instantiate(PusherManager.Instance().m_BombSe);
				}
			}
		}
		else
		{
			_ChangeState(BossCharacter.EBossCharacterState.eSTATE_DEAD_LOOP);
		}
	}

	private void _ExitStateDeadIn()
	{
		// Leaving DEAD_IN hides the model, plays the UI out animation and removes the popup.
		if (m_BaseEnemyObject != null)
		{
			m_BaseEnemyObject.SetActive(false);
		}
		BossManager.Instance().bossUIList[m_No].AnimationOut();

		if (m_BossSerif != null)
		{
			GameObject.Destroy(m_BossSerif);
			m_BossSerif = null;
		}
	}

	// 撃破（ループ）
	private void _InitStateDeadLoop()
	{

	}

	private void _UpdateStateDeadLoop()
	{

	}

	private void _ExitStateDeadLoop()
	{

	}

	// スキル（カード封印（属性））
	private void _InitStateSkillStunAttribute()
	{
		// Loads the stun effect and plays its animation from the start.
		m_SkillEffect = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/VFX/skill_color_stun", PusherManager.Instance().panelVfx, SKILL_ATTRIBUTE_STUN);
		ObnerenAnimation obnerenAnimation = m_SkillEffect.GetComponent<ObnerenAnimation>();
		obnerenAnimation.PlayOwn(true, 0.0f);

		PlayerData playerData = DataManager.Instance().playerData;
		int num = playerData.cardDataActive.Length;
		for (int i = 0; i < num; i++)
		{
			// Slot i uses the child named pc(i+1)_top, so slot 0 uses pc1_top.
			string skillEffectName = "pc" + (i + 1).ToString() + "_top";
			GameObject skillEffect = m_SkillEffect.transform.FindChild(skillEffectName).gameObject;
			if (m_SkillEffectOnOffList[i])
			{
				skillEffect.SetActive(true);
			}
			else
			{
				skillEffect.SetActive(false);
			}
		}
	}

	private void _UpdateStateSkillStunAttribute()
	{
		// m_SkillEffect is created in init and kept until exit, so it exists for every update of
		// this state.
		TweenColorObneren tweenColorObneren = m_SkillEffect.GetComponent<TweenColorObneren>();
		// The state lasts as long as the effect's TweenColorObneren duration, measured from state
		// start.
		if (m_Time >= tweenColorObneren.duration)
		{
			_ChangeState(BossCharacter.EBossCharacterState.eSTATE_ALIVE);
		}
	}

	private void _ExitStateSkillStunAttribute()
	{
		GameObject.Destroy(m_SkillEffect);
		m_SkillEffect = null;

		// Removes queue entry 0. That is the entry that started this state, because _UpdateSkill
		// always starts entry 0.
		m_BossData.SubSkillWaitList(0);

	}
	
	// スキル（カード封印（種族））
	private void _InitStateSkillStunType()
	{
		// Uses the same stun prefab and slot children as the attribute stun.
		m_SkillEffect = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/VFX/skill_color_stun", PusherManager.Instance().panelVfx, SKILL_ATTRIBUTE_STUN);
		ObnerenAnimation obnerenAnimation = m_SkillEffect.GetComponent<ObnerenAnimation>();
        obnerenAnimation.PlayOwn(true, 0.0f);

		PlayerData playerData = DataManager.Instance().playerData;
		int num = playerData.cardDataActive.Length;
		for (int i = 0; i < num; i++)
		{
			string skillEffectName = "pc" + (i + 1).ToString() + "_top";
			GameObject skillEffect = m_SkillEffect.transform.FindChild(skillEffectName).gameObject;
			if (m_SkillEffectOnOffList[i])
			{
				skillEffect.SetActive(true);
			}
			else
			{
				skillEffect.SetActive(false);
			}
		}
	}

	private void _UpdateStateSkillStunType()
	{
		// Ends when the effect's tween duration has passed since the state started.
		TweenColorObneren tweenColorObneren = m_SkillEffect.GetComponent<TweenColorObneren>();
		if (m_Time >= tweenColorObneren.duration)
		{
			_ChangeState(BossCharacter.EBossCharacterState.eSTATE_ALIVE);
		}
	}

	private void _ExitStateSkillStunType()
	{
		GameObject.Destroy(m_SkillEffect);
		m_SkillEffect = null;

		m_BossData.SubSkillWaitList(0);

	}

	// スキル（スキル封印）
	private void _InitStateSkillSealSkill()
	{
		m_SkillEffect = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/VFX/skill_color_stun", PusherManager.Instance().panelVfx, SKILL_ATTRIBUTE_STUN);
		ObnerenAnimation obnerenAnimation = m_SkillEffect.GetComponent<ObnerenAnimation>();
		obnerenAnimation.PlayOwn(true, 0.0f);

		PlayerData playerData = DataManager.Instance().playerData;
		int num = playerData.cardDataActive.Length;
		for (int i = 0; i < num; i++)
		{
			string skillEffectName = "pc" + (i + 1).ToString() + "_top";
			GameObject skillEffect = m_SkillEffect.transform.FindChild(skillEffectName).gameObject;
			if (m_SkillEffectOnOffList[i])
			{
				skillEffect.SetActive(true);
			}
			else
			{
				skillEffect.SetActive(false);
			}
		}

		// The seal icons appear SEAL_SKILL_TIME seconds after the state starts.
		m_SkillGeneralFloat = SEAL_SKILL_TIME;
	}

	private void _UpdateStateSkillSealSkill()
	{
		if (m_SkillGeneralFloat > 0.0f)
		{
			m_SkillGeneralFloat -= Time.deltaTime;
			if (m_SkillGeneralFloat <= 0.0f)
			{
				// Shows the seal icon on every slot flagged when the skill was cast.
				for (int i = 0; i < m_SkillEffectOnOffList.Length; i++)
				{
					if (m_SkillEffectOnOffList[i])
					{
						Player.Instance().character[i].SetSealSkillIcon(true);
					}
				}

				m_SkillGeneralFloat = 0.0f;
			}
		}

		TweenColorObneren tweenColorObneren = m_SkillEffect.GetComponent<TweenColorObneren>();
		// Both the tween and the icon delay must be finished before the state ends.
		if (m_Time >= tweenColorObneren.duration && (m_SkillGeneralFloat <= 0.0f))
		{
			_ChangeState(BossCharacter.EBossCharacterState.eSTATE_ALIVE);
		}
	}

	private void _ExitStateSkillSealSkill()
	{
		GameObject.Destroy(m_SkillEffect);
		m_SkillEffect = null;

		m_BossData.SubSkillWaitList(0);

	}

	// スキル（属性変化）
	private void _InitStateSkillChangeAttribute()
	{
		// Reset so that the UI attribute switch runs once in this state.
		m_SkillAttributeChange = false;
		m_SkillEffect = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/VFX/skill_color_change", PusherManager.Instance().panelVfx, SKILL_ATTRIBUTE_CHANGE);

		Vector3 pos = m_SkillEffect.transform.localPosition;
		// Places the effect over this boss's position, using the same offset tables as the status
		// shield.
		pos.x = SKILL_EFFECT_OFFSET_X[(int)bossData.positionType];
		pos.y = SKILL_EFFECT_OFFSET_Y[(int)bossData.positionType];
		m_SkillEffect.transform.localPosition = pos;

		GameObject attributeObject = m_SkillEffect.transform.Find("color_top/color_start_a").gameObject;
		UISprite attributeSprite = attributeObject.transform.GetChild(0).GetComponent<UISprite>();
		// The attribute value minus 1 indexes the sprite names, so values 1 to 5 map to the five
		// entries; a value of 1 picks "color_red".
		attributeSprite.spriteName = ATTRIBUTE_CHANGE_SPRITE_NAME[(int)bossData.databaseBoss.attribute - 1];

		// The end sprite object is kept because its animation decides when the state ends.
		m_SkillAttributeObject = m_SkillEffect.transform.Find("color_top/color_end_a").gameObject;
		UISprite attributeSprite2 = m_SkillAttributeObject.transform.GetChild(0).GetComponent<UISprite>();
		attributeSprite2.spriteName = ATTRIBUTE_CHANGE_SPRITE_NAME[(int)bossData.activeAttribute - 1];
	}

	private void _UpdateStateSkillChangeAttribute()
	{
		// At ATTRIBUTE_CHANGE_TIME seconds the boss UI switches once to the new attribute.
		if (m_Time >= ATTRIBUTE_CHANGE_TIME && !m_SkillAttributeChange)
		{
			m_SkillAttributeChange = true;
			BossManager.Instance().bossUIList[m_No].ChangeAttributeUI(bossData.activeAttribute);
		}

		// The state ends once the end sprite's legacy animation stops playing.
		if (m_SkillAttributeObject != null && !m_SkillAttributeObject.animation.isPlaying)
		{
			_ChangeState(BossCharacter.EBossCharacterState.eSTATE_ALIVE);
		}
	}

	private void _ExitStateSkillChangeAttribute()
	{
		if (m_SkillEffect != null)
		{
			GameObject.Destroy(m_SkillEffect);
			m_SkillEffect = null;
		}

		m_BossData.SubSkillWaitList(0);
	}

	// スキル（復活）
	private void _InitStateSkillRevive()
	{
		// changePos stays 0 for any team type or boss index the switch below does not cover.
		int changePos = 0;
		m_SkillEffect = GameLoader.Instance().AssetLoadObject("effect/prefab/fx_boss_skl_reborn", PusherManager.Instance().panelVfx, SKILL_REVIVE);

		BossDataManager bossDataManager = DataManager.Instance().bossDataManager;
		BossManager bossManager = BossManager.Instance();

		// 復活
		bossDataManager.bossDataList[m_SkillReviveNo].hp = bossDataManager.bossDataList[m_SkillReviveNo].hpMax;
		bossManager.bossUIList[m_SkillReviveNo].AnimationIn();
		bossManager.bossUIList[m_SkillReviveNo].uiTop.SetActive(true);
		bossManager.bossCharacterList[m_SkillReviveNo].state = BossCharacter.EBossCharacterState.eSTATE_ALIVE;

		// Turns the revived boss index and team size into an effect child. A single boss uses 0;
		// with two, index 0→1 and 1→2; with three, 0→3, 1→0 and 2→4.
		switch (bossDataManager.teamType)
		{
			case BossDataManager.ETeamType.eTEAM_TYPE_ONE:
				changePos = 0;
				break;
			case BossDataManager.ETeamType.eTEAM_TYPE_TWO:
				if (m_SkillReviveNo == 0)
				{
					changePos = 1;
				}
				else if(m_SkillReviveNo == 1)
				{
					changePos = 2;
				}
				break;
			case BossDataManager.ETeamType.eTEAM_TYPE_THREE:
				if (m_SkillReviveNo == 0)
				{
					changePos = 3;
				}
				else if (m_SkillReviveNo == 1)
				{
					changePos = 0;
				}
				else if (m_SkillReviveNo == 2)
				{
					changePos = 4;
				}
				break;
		}

		// Hides every position child except changePos, so EEnemyPosition's max must not exceed
		// REVIVE_EFFECT_POS's five entries.
		for (int i = 0; i < (int)BossData.EEnemyPosition.eSTATE_ENEMY_POS_MAX; i++)
		{
			if (i == changePos)
			{
				continue;
			}

			m_SkillEffect.transform.FindChild(REVIVE_EFFECT_POS[i]).gameObject.SetActive(false);
		}
	}

	private void _UpdateStateSkillRevive()
	{

		// From REVIVE_TIME on, the revived boss's model is set active every frame, and the end
		// check only starts after this delay.
		if (m_Time >= REVIVE_TIME)
		{
			BossManager bossManager = BossManager.Instance();

			// 復活
			bossManager.bossCharacterList[m_SkillReviveNo].baseEnemyObject.SetActive(true);

			TweenColorObneren tweenColorObneren = m_SkillEffect.GetComponent<TweenColorObneren>();
			if (m_Time >= tweenColorObneren.duration)
			{
				_ChangeState(BossCharacter.EBossCharacterState.eSTATE_ALIVE);
			}
		}
	}

	private void _ExitStateSkillRevive()
	{
		if (m_SkillEffect != null)
		{
			GameObject.Destroy(m_SkillEffect);
			m_SkillEffect = null;
		}

		m_BossData.SubSkillWaitList(0);
	}

	// スキル（剣折れ）
	private void _InitStateSkillBreakSword()
	{
		m_SkillEffect = GameLoader.Instance().AssetLoadObject("effect/prefab/fx_boss_skl_ironbrake", PusherManager.Instance().panelVfx, SKILL_BREAK_SWORD_IRON);

		// Needs children pc1 to pc6 in the prefab, one for each flag.
		for (int i = 0; i < m_SkillEffectOnOffList.Length; i++)
		{
			GameObject player = m_SkillEffect.transform.Find("pc" + (i + 1).ToString()).gameObject;
			if (m_SkillEffectOnOffList[i])
			{
				player.SetActive(true);
			}
			else
			{
				player.SetActive(false);
			}
		}
	}

	private void _UpdateStateSkillBreakSword()
	{
		// Uses a strict comparison, so the state ends on the first frame past two seconds.
		if (m_Time > BREAK_SWORD_IRON_TIME)
		{
			_ChangeState(BossCharacter.EBossCharacterState.eSTATE_ALIVE);
		}
	}

	private void _ExitStateSkillBreakSword()
	{
		if (m_SkillEffect != null)
		{
			GameObject.Destroy(m_SkillEffect);
			m_SkillEffect = null;
		}

		m_BossData.SubSkillWaitList(0);
	}

	// スキル（金折れ）
	private void _InitStateSkillBreakIron()
	{
		m_SkillEffect = GameLoader.Instance().AssetLoadObject("effect/prefab/fx_boss_skl_ironbrake", PusherManager.Instance().panelVfx, SKILL_BREAK_SWORD_IRON);
		
		// Same prefab and slot toggling as the sword break.
		for (int i = 0; i < m_SkillEffectOnOffList.Length; i++)
		{
			GameObject player = m_SkillEffect.transform.Find("pc" + (i + 1).ToString()).gameObject;
			if (m_SkillEffectOnOffList[i])
			{
				player.SetActive(true);
			}
			else
			{
				player.SetActive(false);
			}
		}
	}

	private void _UpdateStateSkillBreakIron()
	{
		if (m_Time > BREAK_SWORD_IRON_TIME)
		{
			_ChangeState(BossCharacter.EBossCharacterState.eSTATE_ALIVE);
		}
	}

	private void _ExitStateSkillBreakIron()
	{
		if (m_SkillEffect != null)
		{
			GameObject.Destroy(m_SkillEffect);
			m_SkillEffect = null;
		}

		m_BossData.SubSkillWaitList(0);
	}

	// スキル（即死）
	private void _InitStateSkillDeath()
	{
		m_SkillEffect = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/VFX/skill_boss_nusihateia", PusherManager.Instance().panelVfx, SKILL_DEATH_EFFECT);

		// The hit lands DEATH_HIT_TIME seconds after the state starts.
		m_SkillGeneralFloat = DEATH_HIT_TIME;

		List<int> live_player = new List<int>();
		// Unlike Attack, liveness here comes only from PlayerData, so slots that are moving a card
		// in or out can also be chosen.
		for (int i = 0; i < 6; i++)
		{
			PlayerData playerData = DataManager.Instance().playerData;
			DeckData.EPositionType type = playerData.activeCardPosition[i];
			if (playerData.IsDead((int)type))
			{
				continue;
			}

			live_player.Add(i);
		}

		// Random.Range(0, 0) returns 0, and the guard below keeps the target at slot 0 when nobody
		// is alive.
		int randomIndex = UnityEngine.Random.Range(0, live_player.Count);
		m_SkillGeneralInt = 0;
		if (live_player.Count > 0)
		{
			m_SkillGeneralInt = live_player[randomIndex];
		}

		if (m_SkillEffect != null)
		{
			ObnerenAnimation obnerenAnimation = m_SkillEffect.GetComponent<ObnerenAnimation>();
			// Lets the slash animation stop and resume with this class's pause channel.
			obnerenAnimation.pauseType = PAUSE_TYPE;

			// 位置変更
			Vector3 pos = m_SkillEffect.transform.FindChild("slash_top").localPosition;
			// Moves the slash over the chosen slot using DEATH_HIT_X.
			pos.x = DEATH_HIT_X[m_SkillGeneralInt];
			m_SkillEffect.transform.FindChild("slash_top").localPosition = pos;
		}
	}

	private void _UpdateStateSkillDeath()
	{
		if (m_SkillGeneralFloat > 0.0f)
		{
			m_SkillGeneralFloat -= Time.deltaTime;
			if (m_SkillGeneralFloat <= 0.0f)
			{
				PlayerData playerData = DataManager.Instance().playerData;
				DeckData.EPositionType type = playerData.activeCardPosition[m_SkillGeneralInt];
				// Target and boss are checked again when the hit lands, since either may have died
				// during the delay.
				if (!playerData.IsDead((int)type) && !m_BossData.IsDead())
				{
					// A shield blocks the hit: it loads fx_shield(slot+1), so slot 0 gets
					// fx_shield1, plays its colour tween, keeps it visible for the tween's length
					// and uses up one shield.
					if (playerData.shieldNum[m_SkillGeneralInt] > 0)
					{
						int resultPos = (m_SkillGeneralInt + 1);
						string shield = "fx_shield" + resultPos.ToString();
						m_ShieldSign = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/VFX/" + shield, PusherManager.Instance().panelVfx);
						m_ShieldSign.SetActive(true);
						GameObject sign = m_ShieldSign.transform.FindChild("shield_image").gameObject;
						MenuUtility.PlayColorObneren(sign, true);

						m_ShieldSignDispTime = MenuUtility.GetColorObnerenDurationTime(sign, true);

						// シールド消費
						playerData.shieldNum[m_SkillGeneralInt]--;
						Player.Instance().PlayShieldGuardSe();
					}
					else
					{
						// ダメージ
						int hp = playerData.GetHp((int)type);
						playerData.SubHp((int)type, hp);
					}
				}

				m_SkillGeneralFloat = 0.0f;
			}
		}

		// Hides the shield sign once its display time runs out.
		if (m_ShieldSign != null)
		{
			if (m_ShieldSignDispTime > 0.0f)
			{
				m_ShieldSignDispTime -= Time.deltaTime;
				if (m_ShieldSignDispTime <= 0.0f)
				{
					m_ShieldSign.SetActive(false);
					m_ShieldSignDispTime = 0.0f;
				}
			}
		}

		ObnerenAnimation obnerenAnimation = m_SkillEffect.GetComponent<ObnerenAnimation>();
		// Ends when the slash animation has stopped and any shield sign has finished showing.
		if ((obnerenAnimation.IsStopOwn(true, true)) && (m_ShieldSignDispTime <= 0.0f))
        {
			_ChangeState(BossCharacter.EBossCharacterState.eSTATE_ALIVE);
        }
	}

	private void _ExitStateSkillDeath()
	{
		// The shared target and timer are reset so the next skill state starts clean.
		m_SkillGeneralInt = 0;
		m_SkillGeneralFloat = 0.0f;

		if (m_SkillEffect != null)
		{
			GameObject.Destroy(m_SkillEffect);
			m_SkillEffect = null;
		}
		if (m_ShieldSign != null)
		{
			GameObject.Destroy(m_ShieldSign);
			m_ShieldSign = null;
		}

		m_BossData.SubSkillWaitList(0);
	}

	// スキル（ステータス盾）
	private void _InitStateSkillStatusShield()
	{
		m_SkillEffect = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/VFX/skill_boss_shield", PusherManager.Instance().panelVfx, SKILL_EFFECT_STATUS_SHIELD);

		Vector3 pos = m_SkillEffect.transform.localPosition;
		pos.x = SKILL_EFFECT_OFFSET_X[(int)bossData.positionType];
		pos.y = SKILL_EFFECT_OFFSET_Y[(int)bossData.positionType];
		m_SkillEffect.transform.localPosition = pos;

		// The shield icon appears STATUS_SHIELD_ICON_TIME seconds after the state starts.
		m_SkillGeneralFloat = STATUS_SHIELD_ICON_TIME;
	}

	private void _UpdateStateSkillStatusShield()
	{
		if (m_SkillGeneralFloat > 0.0f)
		{
			m_SkillGeneralFloat -= Time.deltaTime;
			if (m_SkillGeneralFloat <= 0.0f)
			{
				// Shows the boss's current shield count on its UI and resets BossData's down list
				// at that moment.
				BossManager.Instance().bossUIList[m_No].SetStatusShieldVisible(true, m_BossData.statusShieldNum);
				m_BossData.ResetDownList();
				m_SkillGeneralFloat = 0.0f;
			}
		}

		// Ends after STATUS_SHIELD_PLAY_TIME seconds, once the icon step has run.
		if (m_Time >= STATUS_SHIELD_PLAY_TIME && (m_SkillGeneralFloat <= 0.0f))
		{
			_ChangeState(BossCharacter.EBossCharacterState.eSTATE_ALIVE);
		}
	}

	private void _ExitStateSkillStatusShield()
	{
		m_SkillGeneralFloat = 0.0f;

		if (m_SkillEffect != null)
		{
			GameObject.Destroy(m_SkillEffect);
			m_SkillEffect = null;
		}

		m_BossData.SubSkillWaitList(0);
	}

	// スキル（魅力）
	private void _InitStateSkillTemptation()
	{
		m_SkillEffect = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/VFX/skill_boss_temptation", PusherManager.Instance().panelVfx, SKILL_EFFECT_TEMPTATION);

		// Player-side effects start TEMPTATION_ICON_TIME seconds after the state starts.
		m_SkillGeneralFloat = TEMPTATION_ICON_TIME;

		SoundCommon.PlaySound(SE_TEMPTATION_2);
	}

	private const string SE_TEMPTATION_1 = "sound_se_enemyskill05";
	private const string SE_TEMPTATION_2 = "sound_se_enemyskill04";

	private void _UpdateStateSkillTemptation()
	{
		// When the delay ends, every slot that is tempted plays its effect, including slots
		// tempted by earlier skills.
		if (m_SkillGeneralFloat > 0.0f)
		{
			m_SkillGeneralFloat -= Time.deltaTime;
			if (m_SkillGeneralFloat <= 0.0f)
			{
				m_SkillGeneralFloat = 0.0f;

				for (int i = 0; i < 6; i++)
				{
					if (DataManager.Instance().playerData.IsTemptation(i))
					{
						Player.Instance().character[i].PlayTemptationEffect();
					}
				}
			}
		}

		// The effect's first two children must carry particle systems. The state ends when both
		// have stopped and the delay is over.
		ParticleSystem starParticle = m_SkillEffect.transform.GetChild(0).GetComponent<ParticleSystem>();
		ParticleSystem questionParticle = m_SkillEffect.transform.GetChild(1).GetComponent<ParticleSystem>();

		if ((starParticle.isPlaying == false && questionParticle.isPlaying == false) && m_SkillGeneralFloat <= 0.0f)
		{
			_ChangeState(BossCharacter.EBossCharacterState.eSTATE_ALIVE);
		}
	}

	private void _ExitStateSkillTemptation()
	{
		if (m_SkillEffect != null)
		{
			GameObject.Destroy(m_SkillEffect);
			m_SkillEffect = null;
		}

		m_BossData.SubSkillWaitList(0);
	}

	// スタンしているか
	public bool IsStun()
	{
		// The boss counts as stunned while BossData's stunTime is above 0.
		if (m_BossData.stunTime > 0.0f)
		{
			return true;
		}
		return false;
	}

	// スタンポイント増加
	public void AddStunPoint(float point)
	{
		// When BossData reports that the stun has been triggered, the boss is marked stunned, the
		// stun sound plays and its status shield count is cleared and hidden.
		if (m_BossData.AddStunPoint(point))
		{
			BossManager.Instance().SetStun(m_No, true);
			SoundCommon.PlaySound("sound_se_stun");

			// スタン処理
			m_BossData.statusShieldNum = 0;
			BossManager.Instance().bossUIList[m_No].SetStatusShieldVisible(false, 0);
		}
	}

	/// <summary>
	/// Number of blasts in the defeat animation and the seconds between them.
	/// </summary>
	private const int BOMB_MAX = 5;
	private const float TIME_BLAST_EFFECT = 0.5f;       // BOMBエフェクト

	private int m_BlastNum;
	private float m_BlastCountDown;

	/// <summary>
	/// Boss index stored by SkillRevive and read by the revive state.
	/// </summary>
	private int m_SkillReviveNo;

	private void _UpdateAttack()
	{
		// Attack
		if (m_BossData.restAttackNum > 0)
		{
			m_FrontIconVisible = true;

			// A pending all-target flag is used up by a single all-target attack.
			if (m_BossData.isAllAttack)
			{
				AllAttack();
				m_BossData.restAttackNum--;
				m_BossData.isAllAttack = false;
			}
			else
			{
				// BOSSプレイ
				BossSkillManager.EBossSkillTiming timing = BossSkillManager.EBossSkillTiming.eTYPE_TIMING_ATTACK;
				// Looks through skill slots 0 to 2 for the first skill enabled at attack timing. A
				// skill found there replaces the normal attack.
				for (int i = 0; i < 3; i++)
				{
					m_PlaySkillId = BossSkillManager.Instance().GetEnableSkillId(i, timing, m_No);
					if (m_PlaySkillId >= 0)
					{
						break;
					}
				}

				if (m_PlaySkillId >= 0)
				{
					// プレイ開始
					BossSkillManager.Instance().AddPlaySkill(m_No, m_PlaySkillId);
					m_BossData.restAttackNum--;
					// Reset to the "no skill" value once the skill is queued with
					// BossSkillManager.
					m_PlaySkillId = -1;
				}
				else
				{
					Attack();
					m_BossData.restAttackNum--;
				}
			}
		}

		for (int i = 0; i < m_BossAttack.Count; i++)
		{
			m_BossAttack[i].Update();

			// Finished attacks are destroyed and then removed from the list.
			if (m_BossAttack[i].IsFinish())
			{
				m_BossAttack[i].Destroy();
				m_BossAttack.RemoveAt(i);
			}
		}

		// Attack中
		if (m_FrontIconVisible
			&& m_BossData.restAttackNum <= 0
			&& m_BossAttack.Count <= 0
			&& m_BossDeckAttack.Count <= 0)
		{
			// Runs once after every attack count and list has emptied.
			m_FrontIconVisible = false;
			SetFrontUIVisible(true);
		}
	}

	private void _UpdateDeckAttack()
	{
		// Attack
		if (m_BossData.restDeckAttackNum > 0)
		{
			// Starts at most one deck attack per frame.
			m_FrontIconVisible = true;

			DeckAttack();
			m_BossData.restDeckAttackNum--;
		}

		for (int i = 0; i < m_BossDeckAttack.Count; i++)
		{
			m_BossDeckAttack[i].Update();

			if (m_BossDeckAttack[i].IsFinish())
			{
				// Finished deck attacks are only removed from the list.
				m_BossDeckAttack.RemoveAt(i);
			}
		}
	}

	private void _UpdateShadowAttack()
	{
		for (int i = 0; i < m_BossShadowAttack.Count; i++)
		{
			// Counts the delay down by copying the struct, changing it and writing it back into
			// the list.
			ShadowData data;
			data.startTime = m_BossShadowAttack[i].startTime;
			data.attackRate = m_BossShadowAttack[i].attackRate;
			data.startTime -= Time.deltaTime;

			m_BossShadowAttack[i] = data;

			// When the delay runs out, it fires a normal attack with the stored rate and drops the
			// entry.
			if (m_BossShadowAttack[i].startTime <= 0.0f)
			{
				m_FrontIconVisible = true;

				Attack(m_BossShadowAttack[i].attackRate);
				m_BossShadowAttack.RemoveAt(i);
			}
		}
	}

	private void _UpdateStun()
	{
		// Stun points fall by stunDecSpeed per second; at 10 per second and a 0.016 s frame that
		// is 0.16.
		float subPoint = m_BossData.databaseBoss.stunDecSpeed * Time.deltaTime;
		m_BossData.SubStunPoint(subPoint);

		// When SubStunTime reports that the stun has ended, BossManager is told the boss is no
		// longer stunned.
		if (m_BossData.SubStunTime(Time.deltaTime))
		{
			BossManager.Instance().SetStun(m_No, false);
		}
	}

	public void PlayDamageMotion()
	{
		// Plays only while the model is active in the hierarchy.
		if (m_BaseEnemyObject != null && m_BaseEnemyObject.activeInHierarchy)
		{
			m_BaseEnemyObject.animation.enabled = true;
			m_BaseEnemyObject.animation.Play(UI_ENEMY_DAMAGE_ANIM);
			// Rewinds the clip so that repeated hits restart it from the beginning.
			m_BaseEnemyObject.animation[UI_ENEMY_DAMAGE_ANIM].time = 0.0f;
		}
	}

	public void PlayThrowBombMotion()
	{
		if (m_BaseEnemyObject != null && m_BaseEnemyObject.activeInHierarchy)
		{
			m_BaseEnemyObject.animation.enabled = true;
			m_BaseEnemyObject.animation.Play(UI_ENEMY_BOMB_ANIM);
			// Rewound for the same reason as the damage motion.
			m_BaseEnemyObject.animation[UI_ENEMY_BOMB_ANIM].time = 0.0f;
		}
	}

	public void SetFrontUIVisible(bool visible)
	{
		if (m_BaseEnemyObject != null)
		{
			GameObject uiFront = m_BaseEnemyObject.transform.Find(UI_ENEMY_FRONT).gameObject;
			uiFront.SetActive(false);
		}
	}

	// 倒された
	public void SetDefeatEnemy()
	{
		// The current state's exit runs first, so a skill effect still playing is destroyed and
		// its queue entry removed.
		_ChangeState(BossCharacter.EBossCharacterState.eSTATE_DEAD_IN);
	}

	private void _UpdateSkill()
	{
		// ベースボス処理
		if (m_BossData.GetSkillWaitListCount() > 0 && m_State == BossCharacter.EBossCharacterState.eSTATE_ALIVE
			&& m_SkillEffect == null)
		{
			// Starts the oldest queued skill only while the boss is ALIVE and no skill effect
			// exists, so queued skills play one after another.
			BossCharacter.EBossCharacterState state = (BossCharacter.EBossCharacterState)m_BossData.GetSkillWaitList(0);
			_ChangeState(state);
		}

		if (m_SkillPoisonEffect != null)
		{
			ParticleSystem singleParticle = m_SkillPoisonEffect.transform.GetChild(0).GetComponent<ParticleSystem>();

			// When the poison effect's first particle system stops, the effect is removed and
			// every living poisoned slot shows the poison sign.
			if (singleParticle.isPlaying == false)
			{
				GameObject.Destroy(m_SkillPoisonEffect);
				m_SkillPoisonEffect = null;

				for (int i = 0; i < 6; i++)
				{
					PlayerData playerData = DataManager.Instance().playerData;
					DeckData.EPositionType type = playerData.activeCardPosition[i];
					if (playerData.IsDead((int)type))
					{
						continue;
					}
					if (playerData.poisonParameter[i].num > 0)
					{
						Player.Instance().character[i].statusPoisonVisible = true;
						Player.Instance().character[i].PlayStatusSign(PusherCharacter.EStatusSign.eSTATUS_DOKU);
					}
				}
			}
		}
	}

	/// <summary>
	/// Indexed by attribute minus 1, like the attribute sprite names.
	/// </summary>
	private static readonly string[] POISON_START_EFFECT_NAME = new string[]
	{
		"skill_boss_poison_fire",
		"skill_boss_poison_water",
		"skill_boss_poison_tree",
		"skill_boss_poison_shine",
		"skill_boss_poison_dark",
	};

	public void PlayPoisonEffect(CommonDefine.EAttribute attribute)
	{
		// Only one poison effect exists at a time; calls made while one is playing are ignored.
		if (m_SkillPoisonEffect == null)
		{
			m_SkillPoisonEffect = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/VFX/" + POISON_START_EFFECT_NAME[(int)attribute - 1],
				PusherManager.Instance().panelVfx, POISON_START_EFFECT_NAME[(int)attribute - 1]);
		}
	}

	public void StopSealSkill()
	{
		// Only the boss that applied the seal can lift it. It then clears the seal and its icon on
		// all six slots.
		if (m_No == DataManager.Instance().bossDataManager.sealSkillUseID)
		{
			DataManager.Instance().bossDataManager.sealSkillUseID = -1;
			
			for (int i = 0; i < 6; i++)
			{
				PlayerData playerData = DataManager.Instance().playerData;
				playerData.sealSkill[i] = false;
				Player.Instance().character[i].SetSealSkillIcon(false);
			}
		}
	}
}
