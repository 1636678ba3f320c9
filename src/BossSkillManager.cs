/*
 * Queues boss skill events, plays each one through a cut-in, effect and finish sequence, and
 * decides which of a boss's three skill slots may fire. AddPlaySkill pushes an event into the
 * BossDataManager queue. Update starts the front event only while no state is active, and leaving
 * the cut-in state removes it from the queue, so events run one at a time in order.
 * _PlaySkillStart stores the enemy number, boss data and skill table index in fields that the
 * cut-in and every _Play* handler read. GetEnableSkillId, helped by _IsSkillEnableSpecial and
 * SetSkillNeedTurn, filters skills by timing, limits, charge and condition, while
 * EndBossSkillDefeat and EndBossSkillBattle wind down pusher and friction effects.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

//-----------------------------------.
//! シーンスキルの管理クラス.
//-----------------------------------.
public class BossSkillManager : MonoBehaviour
{

	//-----------------------------------.
	//! 定数.
	//-----------------------------------.
	//! スキルタイトル.
	private const int SKILL_TITLE = 0;
	//! スキル詳細.
	private const int SKILL_DETAIL = 0;
	//! スキルカットイン.
	private const string SE_SKILL_CUTIN = "sound_se_skill_cutin";
	//! スキルカットイン.
	private const string SE_SKILL_CUTIN3 = "sound_se_skill_cutin03";
	//! スキル全体攻撃SE.
	private const string SE_SKILL_ALL = "sound_se_skill_all";
	//! 毒SE.
	private const string SE_POISON = "sound_se_poison";
	//! ポーズ種別.
	private const int PAUSE_TYPE = 494;
	/// <summary>
	/// Holds five entries, so valid indexes run from 0 to 4.
	/// </summary>
	public static readonly string[] SKILL_ATTR_TEX_NAME = {
		"ui_sk_atk_01", "ui_sk_atk_02", "ui_sk_atk_03", "ui_sk_atk_04", "ui_sk_atk_05",
	};


	//-----------------------------------.
	//! 列挙型.
	//-----------------------------------.
	//! スキル条件.
	public enum EBossSkillCondition
	{
		/// <summary>
		/// Only ODDS, HP_PERCENT and DAMAGE_COUNT have branches in GetEnableSkillId; a NONE
		/// condition, or any other value, makes that method return -1 even after every earlier
		/// check has passed.
		/// </summary>
		eTYPE_CONDITION_NONE = -1,		//!< 無.
		/// <summary>
		/// ODDS rolls an integer from 0 to 99 against conditionParam2, so a value of 30 fires about
		/// 30 times in 100 checks; conditionParam1 is not read for this condition.
		/// </summary>
		eTYPE_CONDITION_ODDS,			//!< 確率.
		/// <summary>
		/// HP_PERCENT compares the boss's remaining HP, as a whole percentage, with conditionParam1
		/// and also needs a roll under conditionParam2.
		/// </summary>
		eTYPE_CONDITION_HP_PERCENT,		//!< HP固定値.
		/// <summary>
		/// DAMAGE_COUNT waits until bossData.damageCount reaches conditionParam1, then clears that
		/// counter and rolls against conditionParam2.
		/// </summary>
		eTYPE_CONDITION_DAMAGE_COUNT,	//!< ブロック破壊数.
		eTYPE_NUM,						//!< 列挙数.
	}
	//! スキルタイミング.
	public enum EBossSkillTiming
	{
		/// <summary>
		/// GetEnableSkillId rejects a skill unless the caller's timing equals the table entry's
		/// skillTiming exactly.
		/// </summary>
		eTYPE_TIMING_NONE = 0,			//!< 無.
		eTYPE_TIMING_ATTACK,			//!< 攻撃時.
		eTYPE_TIMING_DAMAGE,			//!< ダメージ時.
		eTYPE_TIMING_APPEAR,			//!< 敵の登場時.
		eTYPE_TIMING_LAUNCH,			//!< 敵の場に出ている時.
		eTYPE_NUM,						//!< 列挙数.
	}
	//! 演出状態.
	public enum EBossSkillState
	{
		/// <summary>
		/// NONE means idle: Update starts the next queued event only in this state, and _ExitState
		/// puts the manager here before any new state is entered.
		/// </summary>
		eSTATE_NONE = -1,			//!< なし.
		/// <summary>
		/// CUTIN pauses the game and shows the cut-in prefab; it lasts until that animation reports
		/// that it has stopped.
		/// </summary>
		eSTATE_CUTIN,				//!< カットイン.
		/// <summary>
		/// PLAY applies the skill's effect on entry and lasts a single Update before moving on to
		/// EFFECT.
		/// </summary>
		eSTATE_PLAY,				//!< スキル効果.
		/// <summary>
		/// EFFECT lifts the pause on entry and returns to NONE on its next Update.
		/// </summary>
		eSTATE_EFFECT,				//!< 演出終了.
	}
	//! スキル種別.
	public enum EBossSkillType
	{
		/// <summary>
		/// Table entries carry one of these values in skillType; _PlaySkill dispatches on it, and
		/// types with no case there, such as SLEEP or HEAL, change nothing.
		/// </summary>
		eBOSS_SKILL_NONE = 0,			//!< スキル無.
		/// <summary>
		/// The five element STUN_ entries are consecutive, and GetSkillAttribute and _PlaySkill map
		/// them to attributes, so their order must stay fixed.
		/// </summary>
		eBOSS_SKILL_STUN_FIRE,			//!< Lv1.Hi隅エレメントかく乱.
		eBOSS_SKILL_STUN_WATER,			//!< Lv2.水ブロックエレメントかく乱.
		eBOSS_SKILL_STUN_TREE,			//!< Lv3.Ki隅エレメントかく乱.
		eBOSS_SKILL_STUN_STAR,			//!< Lv4.Sei隅エレメントかく乱.
		eBOSS_SKILL_STUN_DARK,			//!< Lv5.闇ブロックエレメントかく乱.
		/// <summary>
		/// _PlaySkill turns STUN_FIGHTER to STUN_GOD into CommonDefine.EType values by offset from
		/// STUN_FIGHTER, so these eight must stay consecutive and in the same order as the matching
		/// EType entries.
		/// </summary>
		eBOSS_SKILL_STUN_FIGHTER,		//!< Lv6.剣士タイプを混乱させる.
		eBOSS_SKILL_STUN_HEALER,		//!< Lv6.僧侶タイプを混乱させる.
		eBOSS_SKILL_STUN_TRICKSTAR,		//!< Lv6.科学者タイプを混乱させる.
		eBOSS_SKILL_STUN_MAGICIAN,		//!< Lv6.魔術士タイプを混乱させる.
		eBOSS_SKILL_STUN_DRAGON,		//!< Lv6.竜戦士タイプを混乱させる.
		eBOSS_SKILL_STUN_MACHINE,		//!< Lv6.機械タイプを混乱させる.
		eBOSS_SKILL_STUN_MONSTER,		//!< Lv6.怪物タイプを混乱させる.
		eBOSS_SKILL_STUN_GOD,			//!< Lv6.神タイプを混乱させる.
		eBOSS_SKILL_STUN_ALL,			//!< Lv7.全員を混乱させる.
		eBOSS_SKILL_SLEEP,				//!< Lv8.ブロックを眠らせる.
		eBOSS_SKILL_SEAL_SKILL,			//!< Lv9.スキルを封印する.
		eBOSS_SKILL_CONFU,				//!< Lv10.ブロックを混乱させる.
		eBOSS_SKILL_WEAPON_BREAK,		//!< Lv11.武器を破壊する.
		/// <summary>
		/// SHORT_PUSHER, SLOW_PUSHER and FRICTION_UP each set a state flag in BossDataManager. That
		/// flag blocks reuse while it is not NONE, and EndBossSkillDefeat or EndBossSkillBattle
		/// winds it down.
		/// </summary>
		eBOSS_SKILL_SHORT_PUSHER,		//!< Lv12.押し出しが短くなってしまう.
		eBOSS_SKILL_SLOW_PUSHER,		//!< Lv13.押し出しが遅くなってしまう.
		eBOSS_SKILL_FRICTION_UP,		//!< Lv14.床がすべりやすくなってしまう.
		eBOSS_SKILL_BREAK_IRON,			//!< Lv15.盾を破壊する.
		eBOSS_SKILL_BREAK_SWORD,		//!< Lv16.剣を破壊する.
		eBOSS_SKILL_RIVIVE,				//!< Lv17.倒した敵モンスターを復活させる.
		eBOSS_SKILL_HP_DOWN,			//!< Lv18.キャラクターのHPを下げる.
		eBOSS_SKILL_COMBO_DOWN,			//!< Lv19.コンボ攻撃が受けたダメージの半分.
		eBOSS_SKILL_ATTACK_UP,			//!< Lv20.キャラクターの攻撃力を上げる.
		eBOSS_SKILL_DEFENCE_UP,			//!< Lv21.キャラクターの防御力を上げる.
		eBOSS_SKILL_DECK_CHANGE,		//!< Lv22.デッキ変化.
		eBOSS_SKILL_HEAL,				//!< Lv23.敵一体のHPを回復する.
		eBOSS_SKILL_ALL_HEAL,			//!< Lv24.敵全体のHPを回復する.
		eBOSS_SKILL_BIG_SKULL,			//!< Lv25.ビッグドクロ.
		eBOSS_SKILL_JIWA_HEAL,			//!< Lv26.自動回復機能が動作する.
		eBOSS_SKILL_WITH_HEAL,			//!< Lv27.キャラクターの回復量が下がる.
		eBOSS_SKILL_COVER,				//!< Lv28.かばってくれる.
		/// <summary>
		/// _PlaySkill maps the five POISON_ entries to attributes by offset from POISON_FIRE, so
		/// their order must match the attribute order that starts at eATTR_FIRE.
		/// </summary>
		eBOSS_SKILL_POISON_FIRE,		//!< Lv29.毒（炎）.
		eBOSS_SKILL_POISON_WATER,		//!< Lv30.毒（水）.
		eBOSS_SKILL_POISON_TREE,		//!< Lv31.毒（樹）.
		eBOSS_SKILL_POISON_STAR,		//!< Lv32.毒（星）.
		eBOSS_SKILL_POISON_DARK,		//!< Lv33.毒（闇）.
		eBOSS_SKILL_SHADOW,				//!< Lv34.シャドウ攻撃.
		eBOSS_SKILL_SMOKE,				//!< Lv35.煙幕.
		eBOSS_SKILL_COIN_CRIMP,			//!< Lv36.スコアブロック圧縮.
		eBOSS_SKILL_SEAL_HEAL,			//!< Lv37.回復ブロック圧縮.
		eBOSS_SKILL_QUAKE,				//!< Lv38.地震攻撃.
		eBOSS_SKILL_LITTLE_CHAKER,		//!< Lv39.小チョーカー発射.
		eBOSS_SKILL_LITTLE_COIN,		//!< Lv40.小さい大ドクロコイン発射.
		eBOSS_SKILL_STATUS_SHIELD,		//!< Lv41.ボス耐性付与.
		/// <summary>
		/// All five CHANGE_ types share one handler; the attribute applied comes from skillParam1,
		/// not from which of the five is used.
		/// </summary>
		eBOSS_SKILL_CHANGE_FIRE,		//!< Lv42.自分の属性を変える(炎属性).
		eBOSS_SKILL_CHANGE_WATER,		//!< Lv43.自分の属性を変える(水属性).
		eBOSS_SKILL_CHANGE_TREE,		//!< Lv44.自分の属性を変える(樹属性).
		eBOSS_SKILL_CHANGE_STAR,		//!< Lv45.自分の属性を変える(星属性).
		eBOSS_SKILL_CHANGE_DARK,		//!< Lv46.自分の属性を変える(闇属性).
		eBOSS_SKILL_BETRAY,				//!< Lv47.裏切る.
		eBOSS_SKILL_DEATH,				//!< Lv48.死.
		eBOSS_SKILL_BIG_BOMB,			//!< Lv49.ビッグボムドクロ.
		eBOSS_SKILL_JET_STREAM,			//!< Lv50.ジェット気流.
		eBOSS_SKILL_TEMPTATION_MEN,		//!< Lv51.男の誘惑.
		eBOSS_SKILL_TEMPTATION_WOMEN,	//!< Lv52.女の誘惑.
		eBOSS_SKILL_DEBIL_PRAY,			//!< Lv53.デビルの祈り.
		eBOSS_SKILL_NUM,				//!< スキル数.
	};

	//! スキルID (DatabaseBossSkill.skillId). The ids 1-60 follow EBossSkillType, as the debug
	//! menu's "BossSkillID[1-60]" input shows.
	public enum ESkillID
	{
		/// <summary>
		/// Each id is the numeric value of the named skill type, so it follows EBossSkillType if
		/// that enum is reordered.
		/// </summary>
		eSKILL_CHIP_SKULL_BIG	= (int)EBossSkillType.eBOSS_SKILL_BIG_SKULL,	//!< Lv25.ビッグドクロ.
		eSKILL_CHIP_BOMB_BIG	= (int)EBossSkillType.eBOSS_SKILL_BIG_BOMB,		//!< Lv49.ビッグボムドクロ.
	};

	//-----------------------------------.
	//! メンバ変数.
	//-----------------------------------.
	//! インスタンス.
	private static BossSkillManager m_Instance = null;
	//! プレイヤーデータにアクセスするためのインタフェース.
	static private PlayerData m_PlayerData;
	//! ボスデータの参照クラス.
	private BossData m_BossData;
	//! 演出状態.
	private BossSkillManager.EBossSkillState m_State;
	//! スキル種別.
	private BossSkillManager.EBossSkillType m_BossSkillType;
	//! スキル演出クラス.
	private ObnerenAnimation m_SkillEvent;
	//! スキル攻撃のアトラスオブジェクト.
	private GameObject m_SkillAttackAtlasObj;
	//! データベースボススキル情報.
	DatabaseBossSkill[] m_DatabaseBossSkill;
	//! 配列番号.
	private int m_SkillArrayIndex;
	//! 敵管理番号.
	private int m_EnemyNo;


	//-----------------------------------.
	//! @fn public static BossSkillManager Instance()
	//! @brief シングルトンパターン.
	//! @return m_Instance BossSkillManager クラスのインスタンス.
	//-----------------------------------.
	public static BossSkillManager Instance()
	{
		// The lookup repeats only until a component is found; if the named object is missing, null
		// is returned and the search runs again on the next call.
		if( m_Instance == null )
		{
			// GameObject.Find matches the exact name and only among active objects.
			GameObject gameObject = GameObject.Find( "boss_skill_manager" );
			if( gameObject != null )
			{
				m_Instance = gameObject.GetComponent<BossSkillManager>();
			}
		}

		return m_Instance;
	}

	//-----------------------------------.
	//! @fn private void Awake()
	//! @brief 初期化.
	//-----------------------------------.
	private void Awake()
	{
		// m_PlayerData is static, so each Awake overwrites the one value shared by all instances.
		m_PlayerData = DataManager.Instance().playerData;					//!< プレイヤーデータ.
		m_BossData = null;													//!< ボスデータ.
		m_State = BossSkillManager.EBossSkillState.eSTATE_NONE;				//!< 状態.
		m_BossSkillType = BossSkillManager.EBossSkillType.eBOSS_SKILL_NONE;	//!< スキル種別.
		m_SkillEvent = null;												//!< スキル演出.
		m_SkillAttackAtlasObj = null;										//!< スキル攻撃演出.
		// -1 marks that no skill table entry has been chosen yet; _PlaySkillStart sets it before
		// any handler reads it.
		m_SkillArrayIndex = -1;												//!< 配列番号.
		m_EnemyNo = -1;														//!< 敵の管理番号.
	}

	//-----------------------------------.
	//! @fn private void Update()
	//! @brief 更新処理.
	//-----------------------------------.
	private void Update()
	{
		BossDataManager bossDataManager = DataManager.Instance().bossDataManager;

		if( bossDataManager != null )
		{
			// The queue is polled every frame, but an event starts only while the state is NONE.
			// The entry stays queued during the cut-in and _ExitStateCutin removes it, so
			// GetEnemySkillEvent(0) keeps returning the event being shown.
			if( bossDataManager.GetEnemySkillEventNum() > 0 )
			{
				if( m_State == BossSkillManager.EBossSkillState.eSTATE_NONE )
				{
					BossDataManager.EnemySkillEvent skillEvent = bossDataManager.GetEnemySkillEvent(0);

					// This enters CUTIN at once, so the _UpdateState call below already runs the
					// cut-in update in the same frame.
					_PlaySkillStart(skillEvent.enemyNo, skillEvent.skillID);
				}
			}
		}

		// 状態処理.
		_UpdateState();
	}


	//-----------------------------------.
	//! @fn public void AddPlaySkill( int enemyNo, int skillID )
	//! @brief スキル情報を更新.
	//! @param enemyNo       : 敵管理番号.
	//! @param skillID       : スキルID.
	//-----------------------------------.
	public void AddPlaySkill( int enemyNo, int skillID ) {
		BossDataManager bossDataManager = DataManager.Instance().bossDataManager;
		// enemyNo indexes bossDataList directly and must be a valid slot.
		BossData bossData = bossDataManager.bossDataList[enemyNo];
		DatabaseBossSkill[] databaseBossSkill = bossDataManager.databaseBossSkill;

		if( skillID <= 0 && skillID > databaseBossSkill.Length ) {
			return;
		}

		// スキル情報を追加する.
		BossDataManager.EnemySkillEvent skillEvent = new BossDataManager.EnemySkillEvent();
		skillEvent.enemyNo = enemyNo;
		skillEvent.skillID = skillID;
		// Events are appended to the shared queue, and Update plays them later in arrival order.
		DataManager.Instance().bossDataManager.AddEnemySkillEvent(skillEvent);

		// 使用済みスキル情報を登録する.
		int	index = 0;
		index = skillID;
		// Recording the id at queue time lets EndBossSkillDefeat later find the pusher and
		// friction skills this boss used, and lets DeleteUseSkillID remove them.
		bossData.AddUseSkillID(index);
	}

	//-----------------------------------.
	//! @fn private void _PlaySkillStart( int enemyNo, int skillID )
	//! @brief スキル情報を更新.
	//! @param enemyNo       : 敵管理番号.
	//! @param skillID       : スキルID.
	//-----------------------------------.
	private void _PlaySkillStart( int enemyNo, int skillID )
	{
		m_EnemyNo = enemyNo;
		// The cut-in and every _Play* handler read these three fields later, so they must be set
		// before the state change below.
		m_BossData = DataManager.Instance().bossDataManager.bossDataList[enemyNo];
		m_DatabaseBossSkill = DataManager.Instance().bossDataManager.databaseBossSkill;

		// The loop has no break, so if several entries share the skill id, the last one wins; if
		// none matches, m_SkillArrayIndex keeps its previous value.
		for (int iLoop = 0; iLoop < m_DatabaseBossSkill.Length; iLoop++) {
			if (skillID == m_DatabaseBossSkill[iLoop].skillId) {
				m_SkillArrayIndex = iLoop;
			}
		}

		// _InitStatePlay later passes the type stored here to _PlaySkill.
		m_BossSkillType = m_DatabaseBossSkill[m_SkillArrayIndex].skillType;
	
		_ChangeState(EBossSkillState.eSTATE_CUTIN);
	}

	
	//-----------------------------------.
	//! @fn private void _ChangeState( BossSkillManager.EBossSkillState state )
	//! @brief スキル状態変更.
	//! @param state          : 演出状態.
	//-----------------------------------.
	private void _ChangeState( BossSkillManager.EBossSkillState state )
	{
		// Exit always runs first, and _ExitState resets m_State to NONE, so the old state's
		// cleanup runs once before the new state's init.
		_ExitState();
		m_State = state;
		_InitState();
	}

	//-----------------------------------.
	//! @fn private void _InitState()
	//! @brief スキル状態別初期化処理.
	//-----------------------------------.
	private void _InitState()
	{
		// States other than the three listed, including NONE, have no init step.
		switch (m_State)
		{
		case EBossSkillState.eSTATE_CUTIN:
			_InitStateCutin();
			break;
		case EBossSkillState.eSTATE_PLAY:
			_InitStatePlay();
			break;
		case EBossSkillState.eSTATE_EFFECT:
			_InitStateEffect();
			break;
		}
	}

	//-----------------------------------.
	//! @fn private void _UpdateState()
	//! @brief スキル状態別更新処理.
	//-----------------------------------.
	private void _UpdateState()
	{
		// With m_State at NONE nothing runs; this is the idle case between events.
		switch (m_State)
		{
		case EBossSkillState.eSTATE_CUTIN:
			_UpdateStateCutin();
			break;
		case EBossSkillState.eSTATE_PLAY:
			_UpdateStatePlay();
			break;
		case EBossSkillState.eSTATE_EFFECT:
			_UpdateStateEffect();
			break;
		}
	}

	//-----------------------------------.
	//! @fn private void _ExitState()
	//! @brief スキル状態別終了処理.
	//-----------------------------------.
	private void _ExitState()
	{
		 switch (m_State)
		{
		case EBossSkillState.eSTATE_CUTIN:
			_ExitStateCutin();
			break;
		case EBossSkillState.eSTATE_PLAY:
			_ExitStatePlay();
			break;
		case EBossSkillState.eSTATE_EFFECT:
			_ExitStateEffect();
			break;
		}

		// Because of this reset, _UpdateStateEffect can end a sequence by calling _ExitState
		// alone, and Update may then start the next event on the following frame.
		m_State = EBossSkillState.eSTATE_NONE;
	}

	//-----------------------------------.
	//! @fn private void _InitStateCutin()
	//! @brief 初期化.
	//-----------------------------------.
	private void _InitStateCutin()
	{
		// ポーズ.
		PauseManager.SetPause( true, 16 );

		// SE再生
		SoundCommon.PlaySound( SE_SKILL_CUTIN, false );
		// Both cut-in sounds start together, and neither loops.
		SoundCommon.PlaySound( SE_SKILL_CUTIN3, false );

		// スキルイベント作成
		m_SkillEvent = GameLoader.Instance().AssetLoadObject("event/prefab/skill_event_boss", PusherManager.Instance().panelPopup, null).GetComponent<ObnerenAnimation>();

		// アセットバンドルから指定された画像（カード）の取得
		int cardId = DataManager.Instance().bossDataManager.bossDataList[m_EnemyNo].databaseBoss.cardId;
		// The card id is zero-padded to six digits, so card 123 loads
		// "UI/material/card/image/card_m_000123"; the cast uses as, which gives null if the asset
		// is not a Material.
		Material mat = (LoadAssetBundle.Load( "UI/material/card/image/card_m_" + cardId.ToString("D6") )) as Material;

		// テクスチャをアトラスに設定
		UISprite cardSprite = m_SkillEvent.transform.FindChild("skill_char_a").GetChild(0).GetComponent<UISprite>();
		// The material is set on the atlas of the first child under skill_char_a, so it changes
		// the atlas object itself, which every sprite using that atlas draws from.
		cardSprite.atlas.spriteMaterial = mat;
		mat = null;

		// スキル名
		UILabel skillName = m_SkillEvent.transform.Find("skill_title_a/skl_name").GetComponent<UILabel>();
		// The name and detail text come from the table entry chosen in _PlaySkillStart through
		// m_SkillArrayIndex.
		skillName.text = m_DatabaseBossSkill[m_SkillArrayIndex].skillName;

		// スキル詳細
		UILabel skillDetail = m_SkillEvent.transform.Find("skill_title_a/skl_text").GetComponent<UILabel>();
		skillDetail.text = m_DatabaseBossSkill[m_SkillArrayIndex].skillDetail;

		m_SkillEvent.pauseType = PAUSE_TYPE;
		PauseManager.SetPause( true, 16 );
		m_SkillEvent.SetOwnDestroy();
	}

	//-----------------------------------.
	//! @fn private void _UpdateStateCutin()
	//! @brief 更新処理.
	//-----------------------------------.
	private void _UpdateStateCutin()
	{
		// Unity's null check also treats a destroyed object as missing. In that case, or while the
		// object is inactive, the manager stays in CUTIN.
		if( m_SkillEvent )
		{
			if( m_SkillEvent.gameObject.activeInHierarchy )
			{
				// The move to PLAY happens only once the cut-in animation reports that it has
				// stopped.
				if( m_SkillEvent.IsStopOwn( true, true ) )
				{
					_ChangeState( BossSkillManager.EBossSkillState.eSTATE_PLAY );
				}	
			}
		}
	}

	//-----------------------------------.
	//! @fn private void _ExitStateCutin()
	//! @brief 終了処理.
	//-----------------------------------.
	private void _ExitStateCutin()
	{
		// Removing the front queue entry here, rather than at start, keeps Update from starting
		// the same event twice while it is on screen.
		DataManager.Instance().bossDataManager.SubEnemySkillEvent(0);
	}

	//-----------------------------------.
	//! @fn private void _InitStatePlay()
	//! @brief 初期化.
	//-----------------------------------.
	private void _InitStatePlay()
	{
		// The effect is applied before EFFECT lifts the pause, and it runs once per event because
		// PLAY is entered once.
		_PlaySkill(m_BossSkillType, m_EnemyNo);

		_PlaySkillEffect();
	}

	//-----------------------------------.
	//! @fn private void _UpdateStatePlay()
	//! @brief 更新処理.
	//-----------------------------------.
	private void _UpdateStatePlay()
	{
		// PLAY has nothing to wait for, so it hands over to EFFECT on the first Update after
		// entry.
		_ChangeState( BossSkillManager.EBossSkillState.eSTATE_EFFECT );
	}

	//-----------------------------------.
	//! @fn private void _ExitStatePlay()
	//! @brief 終了処理.
	//-----------------------------------.
	private void _ExitStatePlay()
	{
		// Unity's null check covers both an unset and an already destroyed object, and clearing
		// the field stops a later exit from destroying it again.
		if( m_SkillAttackAtlasObj != null )
		{
			Destroy( m_SkillAttackAtlasObj );
			m_SkillAttackAtlasObj = null;
		}
	}

	//-----------------------------------.
	//! @fn private void _InitStateEffect()
	//! @brief 初期化処理.
	//-----------------------------------.
	private void _InitStateEffect()
	{
		// ポーズ.
		PauseManager.SetPause( false, 16 );
	}

	//-----------------------------------.
	//! @fn private void _UpdateStateEffect()
	//! @brief 更新処理.
	//-----------------------------------.
	private void _UpdateStateEffect()
	{
		// This calls _ExitState directly rather than _ChangeState, which leaves the manager in
		// NONE.
		_ExitState();
	}

	//-----------------------------------.
	//! @fn private void _ExitStateEffect()
	//! @brief 終了処理.
	//-----------------------------------.
	private void _ExitStateEffect()
	{
	}

	//-----------------------------------.
	//! @fn public static CommonDefine.EAttribute GetSkillAttribute( BossSkillManager.EBossSkillType type )
	//! @brief スキル属性取得.
	//! @param type       : スキル種別.
	//-----------------------------------.
	public static CommonDefine.EAttribute GetSkillAttribute( BossSkillManager.EBossSkillType type )
	{
		CommonDefine.EAttribute attr = CommonDefine.EAttribute.eATTR_NONE;
		switch( type )
		{
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_STUN_FIRE:
			attr = CommonDefine.EAttribute.eATTR_FIRE;
			break;
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_STUN_WATER:
			attr = CommonDefine.EAttribute.eATTR_WATER;
			break;
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_STUN_TREE:
			attr = CommonDefine.EAttribute.eATTR_TREE;
			break;
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_STUN_STAR:
			attr = CommonDefine.EAttribute.eATTR_STAR;
			break;
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_STUN_DARK:
			attr = CommonDefine.EAttribute.eATTR_DARK;
			break;
		// Any type other than the five element stuns, including NONE, yields FIRE, so the result
		// cannot tell a stun skill from any other skill.
		default:
			attr = CommonDefine.EAttribute.eATTR_FIRE;
			break;
		}

		return attr;
	}

	//-----------------------------------.
	//! @fn public int GetEnableSkillId( int bossSkillNo, BossSkillManager.EBossSkillTiming timing, int enemyNo, int debugSkill )
	//! @brief AI: 使用可能スキルを取得.
	//! @param bossSkillNo       : 0=スキル1,1=スキル2,2=スキル3.
	//! @param timing            : タイミング.
	//! @param enemyNo           : 敵管理番号.
	//! @param debugSkill        : デバッグ用スキルID.
	//-----------------------------------.
	public int GetEnableSkillId( int bossSkillNo, BossSkillManager.EBossSkillTiming timing, int enemyNo, int debugSkill = -1 )
	{
		// -1 is the "no skill" result that every rejection below returns; a successful result is
		// the table's skillId.
		int		index = -1;
		int		skillId = 0;
		int		cardSkillId = -1;
		BossSkillManager.EBossSkillType type = BossSkillManager.EBossSkillType.eBOSS_SKILL_NONE;
		BossData bossData = DataManager.Instance().bossDataManager.bossDataList[enemyNo];
		DatabaseBossSkill[] skillList = DataManager.Instance().bossDataManager.databaseBossSkill;
		BossSkillManager.EBossSkillCondition condition = BossSkillManager.EBossSkillCondition.eTYPE_CONDITION_NONE;

		// Slot 0, 1 or 2 picks skillId1, skillId2 or skillId3, and any other bossSkillNo leaves
		// cardSkillId at -1. The loop does not break, so the last matching table entry wins.
		for( int i = 0; i < skillList.Length; i++ ) {
			switch( bossSkillNo )
			{
			case 0:		cardSkillId = bossData.skillId1;	break;
			case 1:		cardSkillId = bossData.skillId2;	break;
			case 2:		cardSkillId = bossData.skillId3;	break;
			}
			if( cardSkillId == skillList[i].skillId ) {
				index = i;
				skillId = skillList[i].skillId;
				type = skillList[i].skillType;
			}
		}

		// Checks run in a fixed order: timing, special rules, use limit, active pusher or friction
		// effects, charge, then the random condition. The first failure returns -1.
		if( index < 0 ) {
			return -1;
		}

		// スキルがタイミングに合っているかチェック.
		if( timing != skillList[ index ].skillTiming ) {
			return -1;
		}

		// 特殊条件チェック.
		if( _IsSkillEnableSpecial( enemyNo, index ) == false ) {
			return -1;
		}

		// スキル使用回数を確認する.
		if( skillList[ index ].useSkillLimitNum > 0 && bossData.IsLimitSkill( skillId, skillList[ index ].useSkillLimitNum ) ) {
			// A useSkillLimitNum of 0 or below means there is no limit, and IsLimitSkill is not
			// consulted.
			return -1;
		}

		// フリクションブロック.
		if( type == EBossSkillType.eBOSS_SKILL_FRICTION_UP && DataManager.Instance().bossDataManager.frictionState != BossDataManager.EFrictionState.eFRICTION_STATE_NONE ) {
			// These three skills cannot stack: each is refused while its state flag is anything
			// but NONE, including END_WAIT.
			return -1;
		}
		// ショートプッシャー.
		if( type == EBossSkillType.eBOSS_SKILL_SHORT_PUSHER && DataManager.Instance().bossDataManager.shortPusherState != BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_NONE ) {
			return -1;
		}
		// スローダウンプッシャー.
		if( type == EBossSkillType.eBOSS_SKILL_SLOW_PUSHER && DataManager.Instance().bossDataManager.slowPusherState != BossDataManager.ESlowPusherState.eSLOW_PUSHER_STATE_NONE ) {
			return -1;
		}

			// スキル溜めチェック.
		if( skillList[ index ].skillNeedTurn > bossData.skillNeedTurn[ bossSkillNo ] ) {
			// The skill must be charged, meaning the stored skillNeedTurn for this slot has
			// reached the table's value. For example, with a table value of 3, a stored 2 is
			// refused and a stored 3 passes.
			return -1;
		}
		// 条件をチェック.
		condition = skillList[ index ].condition;
		switch( condition ) {
		case BossSkillManager.EBossSkillCondition.eTYPE_CONDITION_ODDS:
		{
			int rand;
			int odds;
			// Random.Range with int arguments excludes the max, so rand runs from 0 to 99; an odds
			// value of 100 always passes and 0 never does.
			rand = UnityEngine.Random.Range(0, 100);
			odds = skillList[ index ].conditionParam2;

			// Unlike the other two conditions, ODDS does not reset the slot's charge when it
			// fires.
			if( rand < odds ) {
				return skillId;
			}
		}
			break;
		case BossSkillManager.EBossSkillCondition.eTYPE_CONDITION_HP_PERCENT:
		{
			int 	condition_hp;
			int 	hp;
			int 	condition_odds;
			int 	odds;

			condition_hp = skillList[ index ].conditionParam1;
			// The percentage is an integer rounded down: hp 350 of hpMax 1000 gives 35, which
			// passes a conditionParam1 of 40 but not one of 30.
			hp = ( bossData.hp * 100 ) / bossData.hpMax;
			condition_odds = skillList[ index ].conditionParam2;
			odds = UnityEngine.Random.Range( 0, 100 );
			if( hp <= condition_hp && odds < condition_odds ) {
				// Zeroing the slot's charge means the skill must charge again before its next use.
				bossData.skillNeedTurn[ bossSkillNo ] = 0;
				return skillId;
			}
		}
			break;
		case BossSkillManager.EBossSkillCondition.eTYPE_CONDITION_DAMAGE_COUNT:
		{
			int 	damageCount;
			int 	odds;
			int 	rand;

			damageCount = skillList[ index ].conditionParam1;
			odds = skillList[ index ].conditionParam2;
			rand = UnityEngine.Random.Range(0, 100);
	
			// The damage counter is cleared once the threshold is reached even if the roll below
			// fails, so a failed roll needs a full new count.
			if( bossData.damageCount >= damageCount ) {
				bossData.damageCount = 0;
				if( rand < odds ) {
					bossData.skillNeedTurn[ bossSkillNo ] = 0;
					return skillId;
				}
			}
		}
			break;
		}

		return -1;
	}

	//-----------------------------------.
	//! @fn private void _PlaySkillEffect()
	//! @brief スキル再生演出.
	//-----------------------------------.
	private void _PlaySkillEffect()
	{

	}

	// ボスを撃破したときのスキルの終了処理.
	public void EndBossSkillDefeat( int enemyNo ) {
		// AddPlaySkill fills usedSkillIDList, so only skills this boss actually queued are wound
		// down.
		List<int> 							useSkillIDList = DataManager.Instance().bossDataManager.bossDataList[enemyNo].usedSkillIDList;
		BossSkillManager.EBossSkillType 	skillType;

		for( int i = 0; i < useSkillIDList.Count; i++ ) {
			DatabaseBossSkill[]				skillList = DataManager.Instance().bossDataManager.databaseBossSkill;

			skillType = BossSkillManager.EBossSkillType.eBOSS_SKILL_NONE;
			// Ids missing from the table leave skillType at NONE and match no case below.
			for( int j = 0; j < skillList.Length; j++ ) {
				if( skillList[ j ].skillId == useSkillIDList[ i ] ) {
					skillType = skillList[ j ].skillType;
					break;
				}
			}
			switch( skillType ) {
			// フリクションブロック.
			case BossSkillManager.EBossSkillType.eBOSS_SKILL_FRICTION_UP:
				// The flag becomes END_WAIT rather than NONE, and while it is END_WAIT,
				// GetEnableSkillId still refuses the matching skill.
				DataManager.Instance().bossDataManager.frictionState = BossDataManager.EFrictionState.eFRICTION_STATE_END_WAIT;
				break;
			// ショートプッシャー.
			case BossSkillManager.EBossSkillType.eBOSS_SKILL_SHORT_PUSHER:
				DataManager.Instance().bossDataManager.shortPusherState = BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_END_WAIT;
				break;
			// スローダウンプッシャー.
			case BossSkillManager.EBossSkillType.eBOSS_SKILL_SLOW_PUSHER:
				DataManager.Instance().bossDataManager.slowPusherState = BossDataManager.ESlowPusherState.eSLOW_PUSHER_STATE_END_WAIT;
				// This restores factors of 1.0 in place of the 0.5 and 0.0 that _PlaySlowPusher
				// passed.
				Pusher.Instance().SpeedUp( 1.0f, 1.0f );
				break;
			}
		}
	}

	//-----------------------------------.
	//! @fn public void EndBossSkillBattle()
	//! @brief バトル終了時スキルの終了処理.
	//-----------------------------------.
	public void EndBossSkillBattle()
	{
		// ショートプッシャー.
		DataManager.Instance().bossDataManager.shortPusherState = BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_NONE;
		// スローダウンプッシャー.
		DataManager.Instance().bossDataManager.slowPusherState = BossDataManager.ESlowPusherState.eSLOW_PUSHER_STATE_NONE;
		// Unlike EndBossSkillDefeat, this resets short and slow pusher to NONE without checking
		// which skills were used, while friction only goes to END_WAIT.
		Pusher.Instance().SpeedUp( 1.0f, 1.0f );
		// フリクションブロック.
		DataManager.Instance().bossDataManager.frictionState = BossDataManager.EFrictionState.eFRICTION_STATE_END_WAIT;
		// エフェクト停止.
		Pusher.Instance().effectObjFloor.SetActive( false );
		// Both Pusher effect objects are hidden, whichever skill turned them on.
		Pusher.Instance().effectObjPusher.SetActive( false );
	}

	//-----------------------------------.
	//! @fn private void _PlaySkill( BossSkillManager.EBossSkillType type, int enemyNo )
	//! @brief スキル再生.
	//! @param type       : スキル種別.
	//! @param enemyNo    : 敵管理番号.
	//-----------------------------------.
	private void _PlaySkill( BossSkillManager.EBossSkillType type, int enemyNo )
	{
		// Skill types without a case here fall through and change nothing.
		switch( type )
		{
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_STUN_FIRE:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_STUN_WATER:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_STUN_TREE:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_STUN_STAR:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_STUN_DARK:
			CommonDefine.EAttribute attribute;
			// The element stun types are converted by their raw numeric value, not by an offset as
			// the poison and type stuns are.
			attribute = (CommonDefine.EAttribute)type;
			_PlayStunAttribute( enemyNo, attribute );
			break;
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_STUN_FIGHTER:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_STUN_HEALER:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_STUN_TRICKSTAR:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_STUN_MAGICIAN:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_STUN_DRAGON:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_STUN_MACHINE:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_STUN_MONSTER:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_STUN_GOD:
			// Offset mapping: STUN_HEALER is one past STUN_FIGHTER, so it becomes the EType one
			// past eTYPE_FIGHTER.
			int	stunType = (int)(type) - (int)(BossSkillManager.EBossSkillType.eBOSS_SKILL_STUN_FIGHTER) + (int)(CommonDefine.EType.eTYPE_FIGHTER);
			_PlayStunType( enemyNo, (CommonDefine.EType)( stunType ) );
			break;
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_SEAL_SKILL:
			_PlaySealSkill( enemyNo );
			break;
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_SHORT_PUSHER:
			_PlayShortPusher();
			break;
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_SLOW_PUSHER:
			_PlaySlowPusher();
			break;
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_FRICTION_UP:
			_PlayFrictionUp();
			break;
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_BREAK_IRON:
			_PlayBreakIron( enemyNo );
			break;
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_BREAK_SWORD:
			_PlayBreakSword( enemyNo );
			break;
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_RIVIVE:
			_PlayRevive( enemyNo );
			break;
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_DECK_CHANGE:
			_PlayDeckChange( enemyNo );
			break;
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_BIG_SKULL:
			_PlayBigSkullCoin( enemyNo );
			break;
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_POISON_FIRE:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_POISON_WATER:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_POISON_TREE:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_POISON_STAR:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_POISON_DARK:
			// Same offset scheme: POISON_WATER is one past POISON_FIRE, so it becomes the
			// attribute one past eATTR_FIRE.
			CommonDefine.EAttribute poisonType = (CommonDefine.EAttribute)((int)type - (int)(BossSkillManager.EBossSkillType.eBOSS_SKILL_POISON_FIRE) + (int)(CommonDefine.EAttribute.eATTR_FIRE));
			_PlayPoison( enemyNo, poisonType );
			break;
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_SHADOW:
			_PlayShadow( enemyNo );
			break;
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_STATUS_SHIELD:
			_PlayStatusShield( enemyNo );
			break;
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_CHANGE_FIRE:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_CHANGE_WATER:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_CHANGE_TREE:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_CHANGE_STAR:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_CHANGE_DARK:
			// The handler reads the new attribute from skillParam1, so all five types behave alike
			// here.
			_PlayChangeAttribute( enemyNo );
			break;
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_DEATH:
			_PlayDeath( enemyNo );
			break;
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_BIG_BOMB:
			_PlayBigSkullBomb( enemyNo );
			break;
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_TEMPTATION_MEN:
			_PlayTemptationMen( enemyNo );
			break;
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_TEMPTATION_WOMEN:
			_PlayTemptationWomen( enemyNo );
			break;
		}

	}

	//-----------------------------------.
	//! @fn private void _PlayStunAttribute( int enemyNo, CommonDefine.EAttribute attribute )
	//! @brief 属性封じ再生.
	//! @param enemyNo           : 敵管理番号.
	//! @param attribute         : 属性種別.
	//-----------------------------------.
	private void _PlayStunAttribute( int enemyNo, CommonDefine.EAttribute attribute )
	{
		BossCharacter bossCharacter = BossManager.Instance().bossCharacterList[enemyNo];
		// The skillParam1 of the entry chosen in _PlaySkillStart is passed on as the stun value;
		// BossCharacter decides what it means.
		int value = m_DatabaseBossSkill[m_SkillArrayIndex].skillParam1;

		// If the list holds no character for this enemy, the effect is skipped without any
		// message.
		if( bossCharacter != null ) {
			bossCharacter.SkillStunAttribute( attribute, value );
		}
	}

	//-----------------------------------.
	//! @fn private void _PlayStunType( int enemyNo, CommonDefine.EType type )
	//! @brief 属性タイプ再生.
	//! @param enemyNo           : 敵管理番号.
	//! @param type              : タイプ種別.
	//-----------------------------------.
	private void _PlayStunType( int enemyNo, CommonDefine.EType type )
	{
		BossCharacter bossCharacter = BossManager.Instance().bossCharacterList[enemyNo];
		// This uses the same skillParam1 lookup as the element stun.
		int value = m_DatabaseBossSkill[m_SkillArrayIndex].skillParam1;

		if( bossCharacter != null ) {
			bossCharacter.SkillStunType( type, value );
		}
	}

	//-----------------------------------.
	//! @fn private void _PlaySealSkill( int enemyNo )
	//! @brief スキル封印.
	//! @param enemyNo           : 敵管理番号.
	//-----------------------------------.
	private void _PlaySealSkill( int enemyNo )
	{
		BossCharacter bossCharacter = BossManager.Instance().bossCharacterList[enemyNo];
		
		if( bossCharacter != null ) {
			bossCharacter.SkillSealSkill();
		}
	}

	//-----------------------------------.
	//! @fn private void _PlayBreakIron( int enemyNo )
	//! @brief シールド破壊.
	//! @param enemyNo           : 敵管理番号.
	//-----------------------------------.
	private void _PlayBreakIron( int enemyNo )
	{
		// The flag array has six slots, so shieldNum is expected to hold at most six entries.
		bool[] deckState = new bool[6];
		BossCharacter bossCharacter = BossManager.Instance().bossCharacterList[enemyNo];
		
		// Every shield count is set to zero, while the flags record which slots had at least one;
		// the flags, not the counts, go to the character.
		for( int i = 0; i < m_PlayerData.shieldNum.Length; i++ ) {
			if( m_PlayerData.shieldNum[i] > 0 ) {
				deckState[i] = true;
			} else {
				deckState[i] = false;
			}
			m_PlayerData.shieldNum[i] = 0;
		}
		if( bossCharacter != null ) {
			bossCharacter.SkillBreakIron( deckState );
		}
	}

	//-----------------------------------.
	//! @fn private void _PlayBreakSword( int enemyNo )
	//! @brief 剣破壊.
	//! @param enemyNo           : 敵管理番号.
	//-----------------------------------.
	private void _PlayBreakSword( int enemyNo )
	{
		// Same pattern as _PlayBreakIron, applied to swordNum.
		bool[] deckState = new bool[6];
		BossCharacter bossCharacter = BossManager.Instance().bossCharacterList[enemyNo];
		
		for( int i = 0; i < m_PlayerData.swordNum.Length; i++ ) {
			if( m_PlayerData.swordNum[i] > 0 ) {
				deckState[i] = true;
			} else {
				deckState[i] = false;
			}
			m_PlayerData.swordNum[i] = 0;
		}
		if( bossCharacter != null ) {
			bossCharacter.SkillBreakSword( deckState );
		}
	}
	
	//-----------------------------------.
	//! @fn private void _PlayShortPusher()
	//! @brief ショートプッシャー.
	//-----------------------------------.
	private void _PlayShortPusher()
	{
		// Setting the flag to PLAY blocks this skill in GetEnableSkillId until the flag is NONE
		// again.
		DataManager.Instance().bossDataManager.shortPusherState = BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_PLAY;
		Pusher.Instance().SetShort();
		Pusher.Instance().SetPusherEffect( false );
	}

	//-----------------------------------.
	//! @fn private void _PlaySlowPusher()
	//! @brief スローダウンプッシャー.
	//-----------------------------------.
	private void _PlaySlowPusher()
	{
		DataManager.Instance().bossDataManager.slowPusherState = BossDataManager.ESlowPusherState.eSLOW_PUSHER_STATE_PLAY;
		// The pusher is set to factors of 0.5 and 0.0; EndBossSkillDefeat and EndBossSkillBattle
		// later call SpeedUp(1.0f, 1.0f).
		Pusher.Instance().SpeedUp( 0.5f, 0.0f );
		Pusher.Instance().SetPusherEffect( false );
	}

	//-----------------------------------.
	//! @fn private void _PlayFrictionUp()
	//! @brief フリクションブロック.
	//-----------------------------------.
	private void _PlayFrictionUp()
	{
		DataManager.Instance().bossDataManager.frictionState = BossDataManager.EFrictionState.eFRICTION_STATE_PLAY;
		// The flag blocks a second FRICTION_UP while it is not NONE.
		Pusher.Instance().SetFrictionUp( 12.0f );
	}

	//-----------------------------------.
	//! @fn private void _PlayBigSkullCoin( int enemyNo )
	//! @brief ビッグスカル再生.
	//! @param enemyNo           : 敵管理番号.
	//-----------------------------------.
	private void _PlayBigSkullCoin( int enemyNo )
	{
		BossData bossData = DataManager.Instance().bossDataManager.bossDataList[enemyNo];
		BossData.EAttackType attackType;
		
		// The attack type is swapped only for the length of the Drop call and then put back, so
		// the drop sees BIG_SKULL while the boss keeps its regular attack type afterwards.
		attackType = bossData.currentAttack.attackType;
		bossData.currentAttack.attackType = BossData.EAttackType.eATTACK_TYPE_BIG_SKULL;
		DropBoxObject.Instance().Drop( DropObjectData.EDropType.eDROP_TYPE_BIG_SKULL, null, enemyNo, 1.6f );
		bossData.currentAttack.attackType = attackType;
	}

	//-----------------------------------.
	//! @fn private void _PlayDeath(int enemyNo)
	//! @brief 死.
	//! @param enemyNo           : 敵管理番号.
	//-----------------------------------.
	private void _PlayDeath( int enemyNo )
	{
		BossCharacter bossCharacter = BossManager.Instance().bossCharacterList[enemyNo];
		
		if( bossCharacter != null ) {
			bossCharacter.SkillDeath();
		}
	}

	//-----------------------------------.
	//! @fn private void _PlayBigSkullBomb( int enemyNo )
	//! @brief ビッグボムドクロ.
	//! @param enemyNo           : 敵管理番号.
	//-----------------------------------.
	private void _PlayBigSkullBomb( int enemyNo )
	{
		BossData bossData = DataManager.Instance().bossDataManager.bossDataList[enemyNo];
		BossData.EAttackType attackType;
		
		attackType = bossData.currentAttack.attackType;
		bossData.currentAttack.attackType = BossData.EAttackType.eATTACK_TYPE_BIG_BOMB;
		// Same swap-and-restore as _PlayBigSkullCoin, using the big bomb types.
		DropBoxObject.Instance().Drop( DropObjectData.EDropType.eDROP_TYPE_BIG_BOMB, null, enemyNo, 1.6f );
		bossData.currentAttack.attackType = attackType;
	}

	//-----------------------------------.
	//! @fn private void _PlayRevive( int enemyNo )
	//! @brief 倒したモンスターを復活させる.
	//! @param enemyNo           : 敵管理番号.
	//-----------------------------------.
	private void _PlayRevive( int enemyNo )
	{
		BossDataManager bossDataManager = DataManager.Instance().bossDataManager;
		BossCharacter bossCharacter = BossManager.Instance().bossCharacterList[enemyNo];
		// _IsSkillEnableSpecial allows this skill only when a teammate is down, so GetDeadEnemyNo
		// is expected to find one here.
		int	deadEnemyNo = -1;

		// 倒された敵を取得する.
		deadEnemyNo = bossDataManager.GetDeadEnemyNo( enemyNo );

		// 復活する.
		bossCharacter.SkillRevive( deadEnemyNo );
	}

	//-----------------------------------.
	//! @fn private void _PlayDeckChange( int enemyNo )
	//! @brief デッキ変化再生.
	//! @param enemyNo           : 敵管理番号.
	//-----------------------------------.
	private void _PlayDeckChange( int enemyNo )
	{
		BossData bossData = DataManager.Instance().bossDataManager.bossDataList[enemyNo];
		
		bossData.AddDeckAttackNum();
	}

	//-----------------------------------.
	//! @fn private void _PlayPoison( int enemyNo, CommonDefine.EAttribute attribute )
	//! @brief 毒再生.
	//! @param enemyNo           : 敵管理番号.
	//! @param attribute         : 属性種別.
	//-----------------------------------.
	private void _PlayPoison( int enemyNo, CommonDefine.EAttribute attribute )
	{
		// skillParam1 becomes each slot's attack value and skillParam2 its poison num.
		int attackRate = m_DatabaseBossSkill[m_SkillArrayIndex].skillParam1;
		int poisonNum = m_DatabaseBossSkill[m_SkillArrayIndex].skillParam2;

		// 回復ブロック回復量.
		m_PlayerData.ResetJiwaHealParameter();

		BossCharacter bossCharacter = BossManager.Instance().bossCharacterList[enemyNo];
		if( bossCharacter != null ) {
			bossCharacter.PlayPoisonEffect( attribute );
		}

		// The loop walks the active slots, using slot i for poisonParameter and the Player
		// character list and the slot's deck position for the death check.
		for( int i = 0; i < (int)( DeckData.EPositionType.eTYPE_ACTIVE_NUM ); i++ )
		{
			DeckData.EPositionType deckPosition;
			deckPosition = m_PlayerData.activeCardPosition[i];
			// Slots already poisoned keep their current poison, so a second cast does not refresh
			// or replace it.
			if( m_PlayerData.poisonParameter[i].num > 0 ) {
				continue;
			}
			if( m_PlayerData.IsDead( (int)( deckPosition ) ) ) {
				continue;
			}
			
			m_PlayerData.poisonParameter[i].attribute = attribute;
			m_PlayerData.poisonParameter[i].attackValue = attackRate;
			m_PlayerData.poisonParameter[i].num = poisonNum;
			// Every newly poisoned slot starts with an intervalTime of 10.0.
			m_PlayerData.poisonParameter[i].intervalTime = 10.0f;
			Player.Instance().character[i].statusPoisonVisible = false;
		}
		
		// The sound plays even when no slot was newly poisoned.
		SoundCommon.PlaySound( SE_POISON, false );
	}

	//-----------------------------------.
	//! @fn private void _PlayShadow( int enemyNo )
	//! @brief シャドウ攻撃再生.
	//! @param enemyNo           : 敵管理番号.
	//-----------------------------------.
	private void _PlayShadow( int enemyNo )
	{
		int count = m_DatabaseBossSkill[m_SkillArrayIndex].skillParam1;
		int rate = m_DatabaseBossSkill[m_SkillArrayIndex].skillParam2;
		
		BossCharacter bossCharacter = BossManager.Instance().bossCharacterList[enemyNo];
			
		if( bossCharacter != null ) {
			// count shadows are queued, each starting 0.25 later than the one before, so a count
			// of 3 gives start times 0, 0.25 and 0.5; a count of 0 or less adds none.
			for( int i = 0; i < count; i++ ) {
				BossCharacter.ShadowData shadowData = new BossCharacter.ShadowData();
				shadowData.startTime = 0.25f * i;
				// skillParam2 is a percentage, so 150 becomes an attack rate of 1.5.
				shadowData.attackRate = rate / 100.0f;
				bossCharacter.bossShadowAttack.Add( shadowData );
			}
		}
	}

	//-----------------------------------.
	//! @fn private void _PlayStatusShield( int enemyNo )
	//! @brief ボス耐性付与再生.
	//! @param enemyNo           : 敵管理番号.
	//-----------------------------------.
	private void _PlayStatusShield( int enemyNo )
	{
		BossCharacter bossCharacter = BossManager.Instance().bossCharacterList[enemyNo];
		int turn = m_DatabaseBossSkill[m_SkillArrayIndex].skillParam1;
		
		if( bossCharacter != null ) {
			// The turns are added to m_BossData, the boss set by _PlaySkillStart, and only when
			// the character exists.
			m_BossData.AddStatusShiledNum( turn );
			bossCharacter.SkillStatusShield();
		}
	}

	//-----------------------------------.
	//! @fn private void _PlayChangeAttribute( int enemyNo )
	//! @brief 自分の属性を変える.
	//! @param enemyNo           : 敵管理番号.
	//-----------------------------------.
	private void _PlayChangeAttribute( int enemyNo )
	{
		BossCharacter bossCharacter = BossManager.Instance().bossCharacterList[enemyNo];
		int attr = m_DatabaseBossSkill[m_SkillArrayIndex].skillParam1;

		if( bossCharacter != null ) {
			// skillParam1 is cast straight to an attribute value.
			bossCharacter.SkillChangeAttribute( (CommonDefine.EAttribute)( attr ) );
		}
	}

	//-----------------------------------.
	//! @fn private void _PlayTemptationMen( int enemyNo )
	//! @brief 男の誘惑.
	//! @param enemyNo           : 敵管理番号.
	//-----------------------------------.
	private void _PlayTemptationMen( int enemyNo )
	{
		BossCharacter bossCharacter = BossManager.Instance().bossCharacterList[enemyNo];
		int lifePer = m_DatabaseBossSkill[m_SkillArrayIndex].skillParam1;

		if( bossCharacter != null ) {
			// skillParam1 is passed as lifePer; the women variant below differs only in the sex
			// type.
			bossCharacter.SkillTemptation( DatabaseCard.ESexType.eSEX_MAN, lifePer );
		}
	}

	//-----------------------------------.
	//! @fn private void _PlayTemptationWomen( int enemyNo )
	//! @brief 女の誘惑.
	//! @param enemyNo           : 敵管理番号.
	//-----------------------------------.
	private void _PlayTemptationWomen( int enemyNo )
	{
		BossCharacter bossCharacter = BossManager.Instance().bossCharacterList[enemyNo];
		int lifePer = m_DatabaseBossSkill[m_SkillArrayIndex].skillParam1;
		
		if( bossCharacter != null ) {
			bossCharacter.SkillTemptation( DatabaseCard.ESexType.eSEX_WOMAN, lifePer );
		}
	}

	//-----------------------------------.
	//! @fn private bool _IsSkillEnableSpecial( int enemyNo, int arrayNo )
	//! @brief スキル実行可能かチェック.
	//! @param	enemyNo           : 敵管理番号.
	//! @param	arrayNo           : スキル配列番号.
	//! @return true(実行可能)false(実行不可).
	//-----------------------------------.
	private bool _IsSkillEnableSpecial( int enemyNo, int arrayNo )
	{
		BossData bossData;
		DatabaseBossSkill databaseBossSkill;
		// Skill types without a case below stay enabled.
		bool isEnable = true;
		
		bossData = DataManager.Instance().bossDataManager.bossDataList[enemyNo];
		databaseBossSkill = DataManager.Instance().bossDataManager.databaseBossSkill[arrayNo];
		switch( databaseBossSkill.skillType ) {
		//! Lv29-33.毒.
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_POISON_FIRE:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_POISON_WATER:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_POISON_TREE:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_POISON_STAR:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_POISON_DARK:
		{
			//! 生存者数.
			int aliveNum = 0;
			//! 自分の属性がかかっている人数.
			int myAttrNum = 0;
			
			for( int i = 0; i < (int)( DeckData.EPositionType.eTYPE_ACTIVE_NUM ); i++ )
			{
				DeckData.EPositionType deckPosition;
				deckPosition = m_PlayerData.activeCardPosition[i];
				int deckPositionNo = (int)( deckPosition );
				//! 死んでいたら探さない.
				if( m_PlayerData.IsDead( deckPositionNo ) ) {
					continue;
				}
				//! 生きている人数を数える.
				aliveNum++;

				// A slot counts here when it holds any poison, whatever its attribute.
				if( m_PlayerData.poisonParameter[i].num > 0 ) {
					myAttrNum++;
				}
			}
			//! 生存者と属性のかかっている人数が一緒.
			if( aliveNum == myAttrNum ) {
				// The skill is refused when every living slot is already poisoned; with no living
				// slot, both counts are 0, so it is refused then too. For example, 3 alive and 2
				// poisoned leaves it usable.
				isEnable = false;
			}
		}
			break;
		//! Lv.42	自分の属性を変える(炎属性).
		//! Lv.43	自分の属性を変える(水属性).
		//! Lv.44	自分の属性を変える(樹属性).
		//! Lv.45	自分の属性を変える(星属性).
		//! Lv.46	自分の属性を変える(闇属性).
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_CHANGE_FIRE:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_CHANGE_WATER:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_CHANGE_TREE:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_CHANGE_STAR:
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_CHANGE_DARK:
			int changeAttr = databaseBossSkill.skillParam1;
			//! 現在の属性と同じなら使えない.
			if( changeAttr == (int)( bossData.activeAttribute ) ) {
				// The skill is refused when skillParam1 already equals the boss's active
				// attribute.
				isEnable = false;
			}
			break;
		//! Lv.17	倒した敵モンスターを復活させる.
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_RIVIVE:
		{
			// Team types other than these three leave the skill enabled.
			switch( DataManager.Instance().bossDataManager.teamType ) {
			case BossDataManager.ETeamType.eTEAM_TYPE_ONE:
				//! 一人の時は味方がいないので復活スキル使用不可.
				isEnable = false;
				break;
			// With two bosses, the skill is refused if any other boss is ALIVE or DEAD_IN. The
			// team type's numeric value serves as the loop bound, and the caster's own slot is
			// skipped.
			case BossDataManager.ETeamType.eTEAM_TYPE_TWO:
				//! 仲間が生きていたら復活スキル使用不可.
				for( int i = 0; i < (int)( BossDataManager.ETeamType.eTEAM_TYPE_TWO ); i++ ) {
					if( i == enemyNo ) {
						continue;
					}
					if( BossManager.Instance().bossCharacterList[i].state == BossCharacter.EBossCharacterState.eSTATE_ALIVE
					  	|| BossManager.Instance().bossCharacterList[i].state == BossCharacter.EBossCharacterState.eSTATE_DEAD_IN ) {
						isEnable = false;
						break;
					}
				}
				break;
			case BossDataManager.ETeamType.eTEAM_TYPE_THREE:
			{
				bool	isDead = false;
				// With three bosses, the numeric value again bounds the loop, and at least one
				// other boss must be in DEAD_LOOP; DEAD_IN does not count.
				for( int i = 0; i < (int)( BossDataManager.ETeamType.eTEAM_TYPE_THREE ); i++ ) {
					if( i == enemyNo ) {
						continue;
					}
					//! 仲間が死んでいたら復活スキル使用可能.
					if( BossManager.Instance().bossCharacterList[i].state == BossCharacter.EBossCharacterState.eSTATE_DEAD_LOOP ) {
						isDead = true;
					}
				}
				//! 誰も死んでいなければ使用不可.
				if( !isDead ) {
					isEnable = false;
				}
				break;
			}
			}
			break;
		}
		//! Lv12.	押し出しが短くなってしまう.
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_SHORT_PUSHER:
			//! 強制ロングの時は使わない。
			if( m_PlayerData.isUseLongPusher || m_PlayerData.isWaitLongPusher ) {
				// The skill is refused while a long pusher is in use or waiting.
				isEnable = false;
			}
			break;
		//! Lv.22	デッキ変化.
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_DECK_CHANGE:
			//! 戦闘画面でデッキ変更できない場合は使わない.
			if( Player.Instance().IsChangeCharacterEnable() == false )  {
				isEnable = false;
			}
			break;
		//! Lv41.ボス耐性付与.
		case BossSkillManager.EBossSkillType.eBOSS_SKILL_STATUS_SHIELD:
			//! 有効回数が残っていたら使用不可.
			if( bossData.IsStatusShield() ) {
				// Only one shield at a time: the skill is refused while the boss still has shield
				// uses left.
				isEnable = false;
			}
			break;
		}

		return isEnable;
	}

	//-----------------------------------.
	//! @fn public void DeleteUseSkillID( int skillID )
	//! @brief 使用スキル情報から削除.
	//! @param skillID           : スキルID.
	//-----------------------------------.
	public void DeleteUseSkillID( int skillID )
	{
		BossDataManager bossDataManager = DataManager.Instance().bossDataManager;
	
		// Every boss slot below the team type's numeric value is scanned, not just one enemy.
		for( int i = 0; i < (int)( bossDataManager.teamType ); i++ )
		{
			BossData bossData = bossDataManager.bossDataList[i];

			// Scanning backwards keeps each removal from shifting entries not yet checked, so
			// every copy of the id is removed.
			for( int j = bossData.usedSkillIDList.Count - 1; j >= 0; j-- )
			{
				if( bossData.usedSkillIDList[j] == skillID )
				{
					bossDataManager.bossDataList[i].SubUseSkillID( j );
				}
			}
		}
	}

	//-----------------------------------.
	//! @fn public void SetSkillNeedTurn( int enemyNo, int arrayNo )
	//! @brief 必要ターンを設定.
	//! @param enemyNo           : 敵の管理番号.
	//! @param arrayNo           : スキル配列番号.
	//-----------------------------------.
	public void SetSkillNeedTurn( int enemyNo, int arrayNo )
	{
		BossData bossData = DataManager.Instance().bossDataManager.bossDataList[enemyNo];
		DatabaseBossSkill[] skillList = DataManager.Instance().bossDataManager.databaseBossSkill;

		// After a match, the stored charge equals the table requirement, which is exactly what the
		// charge check in GetEnableSkillId needs to pass; an arrayNo outside 0 to 2 changes
		// nothing.
		for( int i = 0; i < skillList.Length; i++ ) {
			switch( arrayNo ) {
			case 0:		if( bossData.skillId1 == skillList[ i ].skillId ) {
							bossData.skillNeedTurn[ arrayNo ] = skillList[ i ].skillNeedTurn;
						}
						break;
			case 1:		if( bossData.skillId2 == skillList[ i ].skillId ) {
							bossData.skillNeedTurn[ arrayNo ] = skillList[ i ].skillNeedTurn;
						}
						break;
			case 2:		if( bossData.skillId3 == skillList[ i ].skillId ) {
							bossData.skillNeedTurn[ arrayNo ] = skillList[ i ].skillNeedTurn;
						}
						break;
			}
		}
	}
};
