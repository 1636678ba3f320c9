/*
 * Plays a boss attack on one slot that deals no damage and can instead swap that slot's character
 * out of the deck, using the same state-machine pattern as BossCharacterAttack but without a start
 * effect. The constructor enters MOVE at once, loading the boss card's attack model and clip.
 * After HIT_EFFECT_START seconds of m_Time, HIT_EFFECT plays the slash effect on a living target
 * and, when Player allows it, resets that slot's character and takes its card out. Once every hit
 * effect has stopped, the state passes one update through MOVE_END. IsFinish() then reports true
 * at eSTATE_NONE, and Destroy() clears what remains.
 */
using UnityEngine;
using System.Collections.Generic;

////////////////////////////////////////////////////////////////////////////////////
/**
*  BossCharacterChangeDeckAttack
*/
////////////////////////////////////////////////////////////////////////////////////
public class BossCharacterChangeDeckAttack
{
	/// <summary>
	/// MOVE is the first state here and NONE means finished; no switch handles eSTATE_NUM.
	/// </summary>
	private enum EAttackState{
		eSTATE_NONE = -1,

		eSTATE_MOVE = 0,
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
	/// The tutorial mask is used only for the hit effect; the attack model always gets PAUSE_TYPE.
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
	/// Indexed by the same position type as ATTACK_OBJECT_PARENT, with the suffix (m_AttackNo + 1),
	/// e.g. "bs3r_atk_pc2" for position 4 and slot 1.
	/// </summary>
	static public readonly string[] ATTACK_ANIM_NAME = new string[]{
	"bs1_atk_pc", // CENTER
	"bs2l_atk_pc",// LEFT
	"bs2r_atk_pc",// RIGHT
	"bs3l_atk_pc",// LEFT_LEFT
	"bs3r_atk_pc",// RIGHT_RIGHT
	};

	/// <summary>
	/// Seconds MOVE waits on m_Time before the hit state begins.
	/// </summary>
	const float HIT_EFFECT_START = 1.16666f;


	///=====================================================
	/// <summary>
	/// メンバ変数
	/// </summary>
	///=====================================================
	private EAttackState	m_State = EAttackState.eSTATE_NONE; // 現在のステート
	/// <summary>
	/// Zeroed on every state entry and advanced after each state update, so a state entered during
	/// an update starts with that frame's deltaTime.
	/// </summary>
	private float			m_Time = 0;	

	// 表示オブジェクト
	private GameObject			m_AttackIcon		= null;
	private GameObject			m_AttackAnimObject	= null;

	// エフェクト
	private List<ObnerenAnimation>		m_HitEffect		= new List<ObnerenAnimation>();

	/// <summary>
	/// Slot index of the target; it selects its deck position and the clip suffix.
	/// </summary>
	private int				m_AttackNo;
	/// <summary>
	/// 攻撃対象の敵番号
	/// </summary>
	private int				m_EnemyNo = 0;
	private bool			m_IsAllAttack = false;

	///=====================================================
	/// <summary>
	/// デストラクタ
	/// </summary>
	///=====================================================
	~BossCharacterChangeDeckAttack()
	{
		// Only drops references; loaded objects are removed by Destroy() or _ExitStateMoveEnd.
		m_AttackIcon = null;
		m_AttackAnimObject = null;
		m_HitEffect.Clear();
	}
	///=====================================================
	/// <summary>
	/// コンストラクタ
	/// </summary>
	///=====================================================
	public BossCharacterChangeDeckAttack(int enemyNo, int attackNo)
	{
		m_EnemyNo = enemyNo;
		m_AttackNo = attackNo;

		// With NONE set, the _ChangeState below has no exit to run and loads the attack model
		// inside the constructor.
		m_State = EAttackState.eSTATE_NONE;
		m_HitEffect = new List<ObnerenAnimation>();

		// 移動パフォーマンス
		this._ChangeState( EAttackState.eSTATE_MOVE );
	}
	///=====================================================
	/// <summary>
	/// 更新
	/// </summary>
	///=====================================================
	public void Update()
	{
		this._UpdateState();
	}
	///=====================================================
	/// <summary>
	/// 破棄
	/// </summary>
	///=====================================================
	public void Destroy()
	{
		// Removes whatever the state exits have not, in any state; nulled entries are skipped on a
		// repeated call.
		if (m_AttackIcon != null)
		{
			GameObject.Destroy(m_AttackIcon);
			m_AttackIcon = null;
		}
		for (int i = 0; i < m_HitEffect.Count; ++i)
		{
			if (m_HitEffect[i] != null)
			{
				GameObject.Destroy(m_HitEffect[i].gameObject);
				m_HitEffect[i] = null;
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
		// Every path ends here, including the early exit from HIT_EFFECT when no hit effect was
		// created.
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
		// The old state's exit runs before the new state's init.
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
			case EAttackState.eSTATE_MOVE: this._ExitStateMove(); break;
			case EAttackState.eSTATE_HIT_EFFECT: this._ExitStateHitEffect(); break;
			case EAttackState.eSTATE_MOVE_END: this._ExitStateMoveEnd(); break;
		}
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
			case EAttackState.eSTATE_MOVE: this._UpdateStateMove(); break;
			case EAttackState.eSTATE_HIT_EFFECT: this._UpdateStateHitEffect(); break;
			case EAttackState.eSTATE_MOVE_END: this._UpdateStateMoveEnd(); break;
		}
		this.m_Time += Time.deltaTime;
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
        // The boss's front UI is hidden just above, and the model prefab is chosen by position
        // type.
        m_AttackIcon = GameLoader.Instance().AssetLoadObject("model/prefab/enemy_card/" + BossCharacterChangeDeckAttack.ATTACK_OBJECT_PARENT[pos_type]);
		m_AttackAnimObject = m_AttackIcon.transform.Find(ATTACK_OBJECT_CHILD).gameObject;
		// Always the non-tutorial mask, even during the tutorial.
		m_AttackAnimObject.GetComponent<ObnerenAnimation>().pauseType = PAUSE_TYPE;
        if (m_AttackAnimObject != null)
        {
            // ボスデッキに設定されている絵柄に変更する
            int pictureId = DataManager.Instance().bossDataManager.bossDataList[m_EnemyNo].databaseBoss.cardId;
            // The boss's card illustration becomes the texture of the model's first material.
            m_AttackAnimObject.renderer.materials[0].mainTexture = LoadAssetBundle.Load("UI/texture/illust/pc_" + pictureId) as Texture;
            m_AttackAnimObject.animation.enabled = true;

			string attackAnimName;
			attackAnimName = ATTACK_ANIM_NAME[pos_type] + (m_AttackNo +1);
			
			m_AttackAnimObject.animation.Play(attackAnimName);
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
		// The slot is mapped to a deck position to test whether the target is dead; a dead target
		// adds no hit effect, so HIT_EFFECT ends the attack at its first update.
		DeckData.EPositionType pos = DataManager.Instance().playerData.activeCardPosition[m_AttackNo];

		if( ! DataManager.Instance().playerData.IsDead(((int)pos)))
		{	// 死んでいなければ 攻撃
			this._AttackChangeDeck(m_AttackNo);
		}
	}
	/// <summary>
	/// ヒットエフェクト再生終了
	/// </summary>
	protected void _ExitStateHitEffect()
	{
		// Hit effects are destroyed on leaving, both toward MOVE_END and on the early exit.
		for (int i = 0; i < m_HitEffect.Count; ++i)
		{
			if (m_HitEffect[i] != null)
			{
				GameObject.Destroy(m_HitEffect[i].gameObject);
				m_HitEffect[i] = null;
			}
		}
	}
	/// <summary>
	/// ヒットエフェクト再生中
	/// </summary>
	protected void _UpdateStateHitEffect()
	{
		// エフェクトが終了していたら移動するほうに移行する
		if (m_HitEffect.Count <= 0)
		{
			// ヒットエフェクトのかすりが出ていないので終了させる
			this._ExitState();
		}
		else
		{
			// The state moves on only when every hit effect reports that it has stopped.
			bool isFinishHit = true;
			for (int i = 0; i < m_HitEffect.Count; ++i)
			{
				if (!m_HitEffect[i].IsStopOwn(true,true))
				{
					isFinishHit = false;
				}
			}

			if (isFinishHit)
			{
				// Only this path runs _ExitStateMoveEnd and destroys m_AttackIcon; the empty-list
				// exit leaves it for Destroy().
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
		// 攻撃用のキャラ表示を消す
		GameObject.Destroy(m_AttackIcon);
		m_AttackIcon = null;
	}
	/// <summary>
	/// 移動終了
	/// </summary>
	protected void _UpdateStateMoveEnd()
	{
		// Both branches exit, so MOVE_END lasts exactly one update.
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
	private void _AttackChangeDeck(int attackNo)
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
		// The hit effect is offset 106 per slot from its prefab position, e.g. slot 1 moves it 106
		// to the right.
		pos.x += attackNo * 106;
		a_hit.transform.localPosition = pos;// [106 * キャラ番号] だけずらし
		a_hit.gameObject.SetActive(true);
		a_hit.PlayOwn();
		a_hit.transform.Find("atk_bs_slash_a").animation.Play("uia_atk_out_slash1");
		a_hit.transform.Find("atk_pc_spark_a").animation.Play("uia_atk_out_spark1");
		// Tracked so HIT_EFFECT waits for it to stop and its exit destroys it.
		m_HitEffect.Add(a_hit);
		a_hit = null;
		
		// The swap happens in the same call that starts the hit effect, and only when Player
		// reports a change is allowed; the slot's character is reset before DeckChangeCardOut
		// runs.
		if (Player.Instance().IsChangeCharacterEnable())
		{
			Player.Instance().character[attackNo].ResetParameterAndVisibleUI();
			Player.Instance().character[attackNo].DeckChangeCardOut();
		}
	}
	
}
