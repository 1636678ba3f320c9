/*
 * Plays one boss attack against the player's cards as a small state machine driven by Update(). It
 * runs a start effect, then the boss card's attack animation, then hit effects with damage or
 * shield resolution, then a one-update end step. _ChangeState runs the old state's exit, then the
 * new state's init, and every init resets m_Time, which _UpdateState advances after each state
 * update. Damage is resolved once per targeted slot in _AttackFlow when the hit state begins,
 * using shared data from DataManager, Player and PusherManager. The owner polls IsFinish(), which
 * turns true once an exit leaves m_State at eSTATE_NONE, and calls Destroy() to remove any objects
 * that remain.
 */
using UnityEngine;
using System.Collections.Generic;

////////////////////////////////////////////////////////////////////////////////////
/**
*  BossCharacterAttack
*/
////////////////////////////////////////////////////////////////////////////////////
public class BossCharacterAttack
{
	/// <summary>
	/// States run in declared order START_EFFECT, MOVE, HIT_EFFECT, MOVE_END; NONE means finished,
	/// and no switch in this class handles eSTATE_NUM.
	/// </summary>
	private enum EAttackState{
		eSTATE_NONE = -1,

		eSTATE_START_EFFECT = 0,
		eSTATE_MOVE,
		eSTATE_HIT_EFFECT,
		eSTATE_MOVE_END,

		eSTATE_NUM,
	}

	///=====================================================
	/// <summary>
	/// 一時停止タイプ
	/// </summary>
	///=====================================================
	const int	PAUSE_TYPE = (1<<1)|(1<<2)|(1<<3)|(1<<4)|(1<<5)|(1<<6)|(1<<7)|(1<<9);
	/// <summary>
	/// PAUSE_TYPE sets bits 1 through 7 and bit 9, while this tutorial mask sets bits 1 through 7
	/// only; the chosen mask is written to each effect's pauseType.
	/// </summary>
	const int	PAUSE_TYPE_TUTORIAL = (0<<0)|(1<<1)|(1<<2)|(1<<3)|(1<<4)|(1<<5)|(1<<6)|(1<<7)|(0<<8);

	
	///=====================================================
	/// <summary>
	/// オブジェクトの削除名前
	/// </summary>
	///=====================================================
	const string	ATTACK_OBJECT_CHILD = "en_card_atk_a";

	// アニメーションデータ
	static public readonly string[] ATTACK_OBJECT_PARENT = new string[]{
	"en_card_1_atk", // CENTER
	"en_card_2l_atk",// LEFT
	"en_card_2r_atk",// RIGHT
	"en_card_3l_atk",// LEFT_LEFT
	"en_card_3r_atk",// RIGHT_RIGHT
	};

	/// <summary>
	/// Base clip names that _InitStateMove extends with a number, e.g. position 1 with attack slot
	/// 0 gives "bs2l_atk_pc1". This array, ATTACK_OBJECT_PARENT and ATTACK_EFFECT_NAME are all
	/// indexed by the same position type from GetEnemyPosTypeByNo, so all three must keep the same
	/// order and length.
	/// </summary>
	static public readonly string[] ATTACK_ANIM_NAME = new string[]{
	"bs1_atk_pc", // CENTER
	"bs2l_atk_pc",// LEFT
	"bs2r_atk_pc",// RIGHT
	"bs3l_atk_pc",// LEFT_LEFT
	"bs3r_atk_pc",// RIGHT_RIGHT
	};

	/// <summary>
	/// Start effect prefab names under the pusher VFX folder, one per boss position type.
	/// </summary>
	static public readonly string[] ATTACK_EFFECT_NAME = new string[]{
	"atk_bs_in_1", // CENTER
	"atk_bs_in_2l",// LEFT
	"atk_bs_in_2r",// RIGHT
	"atk_bs_in_3l",// LEFT_LEFT
	"atk_bs_in_3r",// RIGHT_RIGHT
	};

	/// <summary>
	/// Seconds the MOVE state waits, measured by m_Time, before it switches to HIT_EFFECT.
	/// </summary>
	const float HIT_EFFECT_START = 1.16666f;

	/// <summary>
	/// Damage forced on each hit slot while the battle tutorial is in its HP1 boss-attack state; it
	/// replaces every other damage result, including the zero for a dead boss.
	/// </summary>
	const int TUTORIAL_DAMAGE = 9999;


	///=====================================================
	/// <summary>
	/// メンバ変数
	/// </summary>
	///=====================================================
	private EAttackState	m_State = EAttackState.eSTATE_NONE; // 現在のステート
	/// <summary>
	/// Seconds spent in the current state; zeroed by _InitState and increased by Time.deltaTime in
	/// _UpdateState.
	/// </summary>
	private float			m_Time = 0;	

	// 表示オブジェクト
	private GameObject			m_AttackIcon		= null;
	/// <summary>
	/// Child named ATTACK_OBJECT_CHILD found inside m_AttackIcon that carries the animation and
	/// card texture; it goes away with its parent, so Destroy() does not remove it separately.
	/// </summary>
	private GameObject			m_AttackAnimObject	= null;

	// エフェクト
	private ObnerenAnimation				m_StartEffect;
	/// <summary>
	/// One hit effect per slot that _AttackFlow processed; HIT_EFFECT waits until all of them have
	/// stopped.
	/// </summary>
	private List<ObnerenAnimation>		m_HitEffect		= new List<ObnerenAnimation>();
	/// <summary>
	/// Shield signs kept only for slots whose stored shield absorbed the hit.
	/// </summary>
	private List<GameObject>			m_ShieldSign	= new List<GameObject>();

	/// <summary>
	/// Target slot index for a single-target attack; it selects the entry of activeCardPosition and
	/// the clip suffix (m_AttackNo + 1).
	/// </summary>
	private int				m_AttackNo			= 0;
	/// <summary>
	/// Seconds left on the shield sign's color animation, set by the last shield hit; while it is
	/// above zero the HIT_EFFECT state cannot end.
	/// </summary>
	private float			m_ShieldSignDispTime = 0;
	/// <summary>
	/// 攻撃対象の敵番号
	/// </summary>
	private int				m_EnemyNo = 0;
	/// <summary>
	/// When true, every living slot of the six is hit and m_AttackNo is not used for targeting.
	/// </summary>
	private bool			m_IsAllAttack = false;
	/// <summary>
	/// 攻撃力倍率
	/// </summary>
	private float			m_AttackRate;

	///=====================================================
	/// <summary>
	/// デストラクタ
	/// </summary>
	///=====================================================
	~BossCharacterAttack()
	{
		// The finalizer only drops references and empties the lists; scene objects are removed by
		// Destroy() or by the state exits.
		m_AttackIcon = null;
		m_AttackAnimObject = null;
		m_HitEffect.Clear();
		m_ShieldSign.Clear();
	}
	///=====================================================
	/// <summary>
	/// コンストラクタ
	/// </summary>
	///=====================================================
	public BossCharacterAttack(int enemyNo, int attackNo, bool isAllAttack, float attackRate = 1)
	{	
		m_EnemyNo = enemyNo;
		m_AttackNo = attackNo;
		m_IsAllAttack = isAllAttack;
		m_AttackRate = attackRate;	

		// Starting from NONE means the _ChangeState below has no exit handler to run, and the
		// start effect is loaded inside the constructor.
		m_State = EAttackState.eSTATE_NONE;
		m_ShieldSignDispTime = 0;
		m_ShieldSign = new List<GameObject>();
		m_HitEffect = new List<ObnerenAnimation>();

		// スタートパフォーマンス
		this._ChangeState( EAttackState.eSTATE_START_EFFECT );
	}
	///=====================================================
	/// <summary>
	/// 更新
	/// </summary>
	///=====================================================
	public void Update()
	{
		// Nothing advances unless the owner calls this every frame.
		this._UpdateState();
	}
	///=====================================================
	/// <summary>
	/// 破棄
	/// </summary>
	///=====================================================
	public void Destroy()
	{
		// Removes every object still held, whatever the current state; entries are set to null so
		// a repeated call skips them.
		if (m_AttackIcon != null)
		{
			GameObject.Destroy(m_AttackIcon);
			m_AttackIcon = null;
		}
		if (m_StartEffect != null)
		{
			GameObject.Destroy(m_StartEffect.gameObject);
			m_StartEffect = null;
		}
		for (int i = 0; i < m_HitEffect.Count; ++i)
		{
			if (m_HitEffect[i] != null)
			{
				GameObject.Destroy(m_HitEffect[i].gameObject);
				m_HitEffect[i] = null;
			}
		}
		for (int i = 0; i < m_ShieldSign.Count; ++i)
		{
			if (m_ShieldSign[i] != null)
			{
				GameObject.Destroy(m_ShieldSign[i]);
				m_ShieldSign[i] = null;
			}
		}
	}

	///=====================================================
	/// <summary>
	/// 終了判定
	/// </summary>
	///=====================================================
	public bool IsFinish()
	{
		// Every exit path ends here through _ExitState, including the early ones in START_EFFECT,
		// HIT_EFFECT and MOVE_END.
		if (this.m_State == EAttackState.eSTATE_NONE)
		{
			return true;
		}
		return false;
	}


	///=====================================================
	/// <summary>
	/// 変更ステート
	/// </summary>
	///=====================================================
	private void _ChangeState( EAttackState state )
	{
		// The exit handler runs on the old state before m_State changes; _ExitState briefly leaves
		// NONE until the assignment below.
		this._ExitState();

		this.m_State = state;

		this._InitState();
	}
	///=====================================================
	/// <summary>
	/// 初期化ステート
	/// </summary>
	///=====================================================
	private void _InitState()
	{
		this.m_Time = 0;

		switch( this.m_State )
		{
			case EAttackState.eSTATE_START_EFFECT: this._InitStateStartEffect(); break;
			case EAttackState.eSTATE_MOVE: this._InitStateMove(); break;
			case EAttackState.eSTATE_HIT_EFFECT: this._InitStateHitEffect(); break;
			case EAttackState.eSTATE_MOVE_END: this._InitStateMoveEnd(); break;
		}
	}
	///=====================================================
	/// <summary>
	/// 終了ステート
	/// </summary>
	///=====================================================
	private void _ExitState()
	{
		switch( this.m_State )
		{ 
			case EAttackState.eSTATE_START_EFFECT: this._ExitStateStartEffect(); break;
			case EAttackState.eSTATE_MOVE: this._ExitStateMove(); break;
			case EAttackState.eSTATE_HIT_EFFECT: this._ExitStateHitEffect(); break;
			case EAttackState.eSTATE_MOVE_END: this._ExitStateMoveEnd(); break;
		}
		// After this no case in _UpdateState matches, so calling _ExitState alone ends the attack.
		this.m_State = EAttackState.eSTATE_NONE;
	}
	///=====================================================
	/// <summary>
	/// 更新ステート
	/// </summary>
	///=====================================================
	private void _UpdateState()
	{
		switch( this.m_State )
		{
			case EAttackState.eSTATE_START_EFFECT: this._UpdateStateStartEffect(); break;
			case EAttackState.eSTATE_MOVE: this._UpdateStateMove(); break;
			case EAttackState.eSTATE_HIT_EFFECT: this._UpdateStateHitEffect(); break;
			case EAttackState.eSTATE_MOVE_END: this._UpdateStateMoveEnd(); break;
		}
		// Time is added after the state update, so a state entered during this update already
		// holds this frame's deltaTime at its first check. With deltaTime 0.5, MOVE entered this
		// way sees m_Time 0.5, 1.0 and 1.5 and switches on the third check.
		this.m_Time += Time.deltaTime;
	}




	///=====================================================
	/// <summary>
	/// スタートエフェクト
	/// </summary>
	///=====================================================
	private void _InitStateStartEffect()
	{
		// The position type of the boss selects the start effect prefab; the same lookup later
		// picks the attack model and clip.
		int pos = (int)DataManager.Instance().bossDataManager.GetEnemyPosTypeByNo(m_EnemyNo);
		// Loaded under panelVfx and held here until _ExitStateStartEffect or Destroy() removes it.
		m_StartEffect = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/VFX/"+ATTACK_EFFECT_NAME[pos], PusherManager.Instance().panelVfx).GetComponent<ObnerenAnimation>();
		// 一時停止タイプの設定
		if( PusherManager.Instance().battleTutorial != null && PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_HP1_BOSS_ATTACK )
		{
			m_StartEffect.pauseType = PAUSE_TYPE_TUTORIAL;
		}
		else
		{
			m_StartEffect.pauseType = PAUSE_TYPE;
		}
		m_StartEffect.SetStopType( ObnerenAnimation.EStopType.eTYPE_NONE );
	}
	///=====================================================
	/// <summary>
	/// スタートエフェクト
	/// </summary>
	///=====================================================
	private void _ExitStateStartEffect()
	{
		if (m_StartEffect != null)
		{
			GameObject.Destroy(m_StartEffect.gameObject);
			m_StartEffect = null;
		}
	}
	///=====================================================
	/// <summary>
	/// スタートエフェクト
	/// </summary>
	///=====================================================
	private void _UpdateStateStartEffect()
	{	
		// A missing start effect ends the whole attack instead of moving on, so no animation or
		// damage happens.
		if( m_StartEffect == null )
		{
			this._ExitState();
		}else if (m_StartEffect.IsStopOwn(true, true))
		{
			// MOVE is entered only after the start effect reports that it has stopped.
			this._ChangeState( EAttackState.eSTATE_MOVE );
		}
	}

	/// <summary>
	/// 移動開始
	/// </summary>
	private void _InitStateMove()
    {
        // 表示を消す
        BossManager.Instance().SetUIFrontEnemyVisible(m_EnemyNo, false);

        // 攻撃時のキャラのポジションでアニメーションを再生する
        int pos_type = (int)DataManager.Instance().bossDataManager.GetEnemyPosTypeByNo(m_EnemyNo);
        // The front enemy UI for this boss is hidden just above, and the attack model prefab is
        // chosen by position type.
        m_AttackIcon = GameLoader.Instance().AssetLoadObject("model/prefab/enemy_card/" + BossCharacterAttack.ATTACK_OBJECT_PARENT[pos_type]);
		m_AttackAnimObject = m_AttackIcon.transform.Find(ATTACK_OBJECT_CHILD).gameObject;
		// 一時停止タイプの設定
		if( PusherManager.Instance().battleTutorial != null && PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_HP1_BOSS_ATTACK )
		{
			m_AttackAnimObject.GetComponent<ObnerenAnimation>().pauseType = PAUSE_TYPE_TUTORIAL;
		}
		else
		{
			m_AttackAnimObject.GetComponent<ObnerenAnimation>().pauseType = PAUSE_TYPE;
		}
        if (m_AttackAnimObject != null)
        {
            // ボスデッキに設定されている絵柄に変更する
            int pictureId = DataManager.Instance().bossDataManager.bossDataList[m_EnemyNo].databaseBoss.cardId;
            // The card illustration id from the boss's database entry names the texture placed on
            // the model's first material.
            m_AttackAnimObject.renderer.materials[0].mainTexture = LoadAssetBundle.Load("UI/texture/illust/pc_" + pictureId) as Texture;
            m_AttackAnimObject.animation.enabled = true;

			string attackAnimName;
			if (m_IsAllAttack)
			{
				// All-slot attacks always use the suffix 3, e.g. "bs1_atk_pc3" for the center
				// position.
				attackAnimName = ATTACK_ANIM_NAME[pos_type] + 3;
			}
			else
			{
				attackAnimName = ATTACK_ANIM_NAME[pos_type] + (m_AttackNo +1);
			}
			m_AttackAnimObject.animation.Play(attackAnimName);
            // Sets the clip time to 0 after Play so playback starts from the beginning.
            m_AttackAnimObject.animation[attackAnimName].time = 0;
        }	
	}
	
	/// <summary>
	/// 移動終了
	/// </summary>
	private void _ExitStateMove() { }
	
	/// <summary>
	/// 移動中
	/// </summary>
	private void _UpdateStateMove()
	{
		// ヒットエフェクトの開始時間までは待機
		if (this.m_Time >= HIT_EFFECT_START)
		{
			this._ChangeState(EAttackState.eSTATE_HIT_EFFECT);
		}
	}

	/// <summary>
	/// ヒットエフェクト再生開始
	/// </summary>
	private void _InitStateHitEffect()
	{
		if (m_IsAllAttack)
		{
			// 6つ分のエフェクト出す
			for (int i = 0; i < 6; ++i)
			{
				// activeCardPosition maps slot index i to a deck position; HP is read by deck
				// position, but _AttackFlow receives the slot index.
				DeckData.EPositionType pos = DataManager.Instance().playerData.activeCardPosition[i];
				int hp = DataManager.Instance().playerData.GetHp((int)pos);
				// Slots with zero or negative HP get no hit effect, no damage and no shield check.
				if (hp <= 0)
				{
					continue;
				}
				this._AttackFlow(i);
			}
		}
		else
		{
			// The single target is tested with IsDead rather than HP; a dead target leaves
			// m_HitEffect empty, so the next HIT_EFFECT update ends the attack.
			DeckData.EPositionType pos = DataManager.Instance().playerData.activeCardPosition[m_AttackNo];
			// 死んでいなければ 攻撃
			if( ! DataManager.Instance().playerData.IsDead(((int)pos)))
			{	
				this._AttackFlow(m_AttackNo);
			}
		}

	}
	/// <summary>
	/// ヒットエフェクト再生終了
	/// </summary>
	protected void _ExitStateHitEffect()
	{
		// Each _AttackFlow call read the bigBomb and bigSkull flags when this state began;
		// clearing them here applies their fixed damage to every slot hit by this one attack and
		// then stops it.
		BossData a_data = DataManager.Instance().bossDataManager.bossDataList[m_EnemyNo];
		// ボスのスキルで発動するものを開放
		if( a_data.bigBomb )
		{
			a_data.bigBomb = false;
		}
		if( a_data.bigSkull )
		{
			a_data.bigSkull = false;
		}

		// Hit effects and shield signs are destroyed on leaving this state, whether the next state
		// is MOVE_END or NONE.
		for (int i = 0; i < m_HitEffect.Count; ++i)
		{
			if (m_HitEffect[i] != null)
			{
				GameObject.Destroy(m_HitEffect[i].gameObject);
				m_HitEffect[i] = null;
			}
		}
		for (int i = 0; i < m_ShieldSign.Count; ++i)
		{
			if (m_ShieldSign[i] != null)
			{
				GameObject.Destroy(m_ShieldSign[i]);
				m_ShieldSign[i] = null;
			}
		}
	}
	/// <summary>
	/// ヒットエフェクト再生中
	/// </summary>
	protected void _UpdateStateHitEffect()
	{
		// All signs share one timer set by the last shield hit; it is counted down inside this
		// loop, and the sign being visited when it reaches zero is hidden.
		if (m_ShieldSign.Count > 0)
		{
			for (int i = 0; i < m_ShieldSign.Count; ++i)
			{
				if (m_ShieldSignDispTime > 0)
				{
					m_ShieldSignDispTime -= Time.deltaTime;
					if (m_ShieldSignDispTime <= 0)
					{ 
						if( m_ShieldSign[i] != null )
						{
							m_ShieldSign[i].SetActive(false);
						}
						m_ShieldSignDispTime = 0;
					}
				}
			}
		}

		// エフェクトが終了していたら移動するほうに移行する
		if (m_HitEffect.Count <= 0)
		{
			// ヒットエフェクトのかすりが出ていないので終了させる
			this._ExitState();
		}
		else
		{
			// Null entries count as finished; any running hit effect or a positive shield timer
			// keeps the state alive.
			bool isFinishHit = true;
			for (int i = 0; i < m_HitEffect.Count; ++i)
			{
				if (m_HitEffect[i] != null && !m_HitEffect[i].IsStopOwn(true,true))
				{
					isFinishHit = false;
				}
			}

			if (m_ShieldSignDispTime > 0)
			{
				isFinishHit = false;
			}

			if (isFinishHit)
			{
				// Only this path reaches _ExitStateMoveEnd; the empty-list exit above leaves
				// m_AttackIcon for Destroy() to remove.
				this._ChangeState(EAttackState.eSTATE_MOVE_END);
			}
		}

	}
	/// <summary>
	/// 移動終了開始
	/// </summary>
	protected void _InitStateMoveEnd()
	{	
	}
	/// <summary>
	/// 移動終了終了
	/// </summary>
	protected void _ExitStateMoveEnd()
	{
		if( PusherManager.Instance().battleTutorial != null && PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_HP1_BOSS_ATTACK )
		{
			// When the attack ends during the tutorial's HP1 boss-attack state, the tutorial is
			// told to advance.
			PusherManager.Instance().battleTutorial.isGoNextState = true;
		}

		// 攻撃用のキャラ表示を消す
		GameObject.Destroy(m_AttackIcon);
		m_AttackIcon = null;
	}
	/// <summary>
	/// 移動終了
	/// </summary>
	protected void _UpdateStateMoveEnd()
	{
		// Both branches call _ExitState, so MOVE_END lasts exactly one update whatever the
		// animation is doing.
		if (m_AttackAnimObject != null && !m_AttackAnimObject.animation.isPlaying)
		{
			this._ExitState();
		}
		else
		{
			// エフェクト終了したと同時にバトルに戻ってしまい演出的に引っかかりがあったので
			// アニメーションを全部待たずに終了で対応
			this._ExitState();
		}
	}

	// 攻撃の処理
	private void _AttackFlow(int attackNo)
	{
		// ヒットエフェクト
		ObnerenAnimation a_hit =  GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/VFX/atk_bs_out", PusherManager.Instance().panelVfx).GetComponent<ObnerenAnimation>();		
		// 一時停止タイプの設定
		if( PusherManager.Instance().battleTutorial != null && PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_HP1_BOSS_ATTACK )
		{
			a_hit.pauseType = PAUSE_TYPE_TUTORIAL;
		}
		else
		{
			a_hit.pauseType = PAUSE_TYPE;
		}
		a_hit.SetStopType( ObnerenAnimation.EStopType.eTYPE_NONE );

		// prefabから当たりエフェクトの生成
		Vector3 pos = a_hit.transform.localPosition;
		// The hit effect is shifted from its prefab position by 106 per slot, e.g. slot 2 moves it
		// 212 to the right.
		pos.x += attackNo * 106;
		a_hit.transform.localPosition = pos;// [106 * キャラ番号] だけずらし
		a_hit.gameObject.SetActive(true);
		a_hit.PlayOwn();
		a_hit.transform.Find("atk_bs_slash_a").animation.Play("uia_atk_out_slash1");
		a_hit.transform.Find("atk_pc_spark_a").animation.Play("uia_atk_out_spark1");
		// Added to m_HitEffect so that HIT_EFFECT waits for it and its exit destroys it.
		m_HitEffect.Add(a_hit);
		a_hit = null;


		// 防御力１がついているか

		int number = attackNo + 1;
		// Shield prefabs are numbered from 1, so slot 0 loads "fx_shield1".
		string fx_shield_name = "fx_shield" + number;
		GameObject a_shield_sign = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/VFX/" + fx_shield_name, PusherManager.Instance().panelVfx);
		// The shield sign is always loaded but only shown and tracked when a stored shield is
		// used; otherwise it is destroyed.
		a_shield_sign.SetActive(false);

		PlayerData a_data = DataManager.Instance().playerData;

		// Resolution order: a stored shield on this slot is used first and one is spent, otherwise
		// a successful iron roll blocks the hit, otherwise damage is computed. The six passive
		// slots are checked in order, the first successful iron roll stops the loop, and the roll
		// is made even when a stored shield is used.
		bool a_shield_flg = false;
		for (int slot = 0; slot < 6; ++slot)
		{
			CardData card_data = a_data.GetEnablePassiveCard((PlayerData.EEnablePassiveCard)slot);
			
			if (card_data != null && card_data.databaseCard.cardId > 0)
			{
				// パッシブスキル
				DatabasePassiveSkill skill = card_data.GetPassiveSkill();
						
				if (skill != null && skill.skillType == PassiveSkillManager.EPassiveSkillType.eSKILL_IRON)
				{
					// Random.Range with int arguments gives 0 to 99, so a skill with param1 30
					// succeeds on 30 of the 100 values.
					int a_skill_ran = Random.Range(0, 100);

					if (a_skill_ran < skill.param1)
					{
						a_shield_flg = true;
						break;
					}
				}
			}
		}


		// アイアン発動
		if (a_data.shieldNum[attackNo] > 0)
		{
			//ダメージエフェクト
			ObnerenAnimation a_damage = Player.Instance().attackIn;

			//座標調整
			Vector3 pos_iron = a_damage.transform.localPosition;
			//キャラ位置分ずらす
			pos_iron.x = 106 * attackNo;
			//セット
			a_damage.transform.localPosition = pos_iron;
			// Unlike the hit effect, the guard effect's x is set outright, e.g. slot 3 puts it at
			// 318 whatever its previous position.
			a_damage.gameObject.SetActive(true);
			a_damage.GetComponent<TweenColorObneren>().enabled = true;
			a_damage.PlayOwn();

			//アイアンのデータ減らす
			a_data.shieldNum[attackNo]--;

			a_shield_sign.SetActive(true);

			GameObject a_obj = a_shield_sign.transform.FindChild("shield_image").gameObject;
			this.m_ShieldSign.Add(a_shield_sign);//a_shield_signを入れる
			MenuUtility.PlayColorObneren(a_obj, true);
			// The color animation's length becomes the shield timer that keeps HIT_EFFECT alive; a
			// later shield hit in the same attack overwrites it.
			this.m_ShieldSignDispTime = MenuUtility.GetColorObnerenDurationTime(a_obj);
			
			// 盾で受けた時の音をトリガー
			Player.Instance().PlayShieldGuardSe();
		}
		else if(a_shield_flg)
		{
			//攻撃表示
			ObnerenAnimation a_damage;
			a_damage = Player.Instance().attackIn;

			//座標調整
			Vector3 _pos = a_damage.transform.localPosition;
			//キャラ位置分ずらす
			_pos.x = 106 * attackNo;
			//セット
			GameObject.Destroy(a_shield_sign);
			// No damage is dealt and no stored shield is spent on this path; only the guard effect
			// plays.
			a_damage.transform.localPosition = _pos;
			a_damage.gameObject.SetActive(true);
			a_damage.GetComponent<TweenColorObneren>().enabled = true;
			a_damage.PlayOwn();
			
		}
		else
		{
			// Builds the damage input from the boss's stats and the card in this slot, with
			// attackCombo fixed at 1.
			DamageCalc calc_magic = new DamageCalc();
			BossData a_boss_data_magic = DataManager.Instance().bossDataManager.bossDataList[m_EnemyNo];
			GameObject.Destroy(a_shield_sign);
			calc_magic.isPlayerAttack = false;
			calc_magic.attack = a_boss_data_magic.attack;						// 攻撃力
			calc_magic.attackLevel = a_boss_data_magic.level;					// 攻撃側のレベル
			calc_magic.attackAttr = a_boss_data_magic.activeAttribute;			// 攻撃側の属性
			calc_magic.attackCombo = 1;									// 攻撃側のコンボ数
			if(a_boss_data_magic.GetAttackDownNum() > 0)						// 攻撃側の攻撃力ダウン
			{
				// Only the first attack-down entry (index 0) is subtracted, and only when at least
				// one exists.
				calc_magic.attackStatus -= a_boss_data_magic.GetAttackDown(0); // パッシブダウンした分
			}
			calc_magic.defense = a_data.GetActiveCard(attackNo).defense;// 防御力
			calc_magic.defenseLevel = a_data.GetActiveCard(attackNo).level;// 防御側のレベル
			calc_magic.defenseAttr  = a_data.GetActiveCard(attackNo).databaseCard.attribute; // 防御側の属性
			calc_magic.defensePassive = a_data.GetDefensePassive(attackNo); // 防御側のパッシブ
			calc_magic.defenseHp = a_data.GetHpMaxAll(); // 防御側のHP
			// The result is scaled by m_AttackRate and truncated toward zero, e.g. 101 at rate 0.5
			// gives 50.
			int dama = calc_magic.Calc(false, false);
			// 攻撃力倍率
			dama = (int)(dama*m_AttackRate);
			
			// ボスの特殊攻撃のダメージだった場合
			var bossDataManager = DataManager.Instance().bossDataManager;
			// bigSkull is checked first, so when both flags are set the skull value wins; either
			// flag replaces the computed and scaled damage with skillParam2.
			if (a_boss_data_magic.bigSkull)
			{
				// 骸骨のスキルが発動
				var index = -1;
				// The loop has no break, so the last entry with the matching skillId is the one
				// used.
				for (int i = 0; i < bossDataManager.databaseBossSkill.Length; i++)
				{
					if(bossDataManager.databaseBossSkill[i].skillId == 32)
					{
						index = i;
					}
				}
				
				dama = bossDataManager.databaseBossSkill[index].skillParam2;
			}
			else if (a_boss_data_magic.bigBomb)
			{
				// 天界の上位のスキルが発動
				var index = -1;
				for (int i = 0; i < bossDataManager.databaseBossSkill.Length; i++)
				{
					if(bossDataManager.databaseBossSkill[i].skillId == 56)
					{
						index = i;
					}
				}
				dama = bossDataManager.databaseBossSkill[index].skillParam2;
			}

			// 既に死んでいたら0ダメージにする
			if (a_boss_data_magic.hp <= 0)
			{
				// A boss at zero HP or below deals no damage, though the tutorial check below
				// still overrides this.
				dama = 0;
			}

			// チュートリアル用ダメージは必ず9999入る
			if( PusherManager.Instance().battleTutorial != null && PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_HP1_BOSS_ATTACK )
			{
				dama = TUTORIAL_DAMAGE;
			}
				
			// HPを減らす
			DeckData.EPositionType deckPos = DataManager.Instance().playerData.activeCardPosition[attackNo];
			// HP is reduced at the deck position mapped from the slot, while the damage number and
			// animation use the slot index.
			DataManager.Instance().playerData.SubHp((int)deckPos, dama);
			// ダメージ数表示
			CommonDefine.EAttribute attr =  DataManager.Instance().bossDataManager.GetEnemyAttributeByNo( m_EnemyNo );
			Player.Instance().character[attackNo].PlayDamageNumUI(dama, attr);
			//ダメージ受けた時の音
			Player.Instance().PlayDamageSe();
			//反撃数表示
			Player.Instance().Counter();
			// ダメージモーション
			Player.Instance().character[attackNo].PlayDamageAnim();
		}
		
	}
	
}
