/*
 * Runs queued poison attacks against the bosses as a small state machine that advances on each
 * Update call. Update queues an entry through AddSlip during battle when the poison skill is on
 * and at least five poison coins are held, then starts the IN state whenever the queue is
 * non-empty. IN spawns a coloured effect over each living, unshielded boss; once every effect has
 * finished, the effects are destroyed and DAMAGE hits the same bosses using the front entry.
 * Leaving DAMAGE removes that entry, so each cycle uses up one entry.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

/// <summary>
/// プッシャー毒スキル攻撃管理クラス.
/// </summary>
public class PusherPlayerSlipAttack
{
    // 毒スキル発動音.
    readonly string SE_POISON = "sound_se_poison";

    // 状態.
    private enum ESlipAttackState
    {
        /// <summary>
        /// NONE is the idle state, and it is the only state in which Update queues or starts an
        /// attack.
        /// </summary>
        eSTATE_NONE     = 0,

        eSTATE_IN,
        eSTATE_DAMAGE,

        eSTATE_NUM
    };

    // 毒スキル演出用エフェクト名リスト.
    public static readonly string[] SKILL_POISON_EFFECT_NAME =
    {
        "poison_hit_bs_1",
        "poison_hit_bs_2l",
        "poison_hit_bs_2r",
        "poison_hit_bs_3l",
        "poison_hit_bs_3r",
    };

    // 毒スキル演出用テクスチャ名リスト.
    public static readonly string[] SKILL_POISON_TEX_NAME =
    {
        "ui_poison_fire",
        "ui_poison_water",
        "ui_poison_wood",
        "ui_poison_star",
        "ui_poison_dark"
    };

    // プレイヤー攻撃用テーブル.
    private struct SlipAttackParam
    {
        public CommonDefine.EAttribute attribute;
        public int characterNo;
    };

    /// <summary>
    /// Pending attacks. Index 0 is the attack in progress: IN reads its attribute, DAMAGE reads its
    /// character, and leaving DAMAGE removes it.
    /// </summary>
    private List<SlipAttackParam> m_SlipAttackStock;

    private ESlipAttackState m_State;
    /// <summary>
    /// Seconds spent in the current state; _InitState resets it and _UpdateState advances it.
    /// </summary>
    private float m_Time;

    /// <summary>
    /// Holds the "image_top_a" child of each spawned effect; cleanup destroys that child's parent,
    /// which is the spawned instance.
    /// </summary>
    private List<GameObject> m_SlipEffectObjectList;

    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public PusherPlayerSlipAttack()
	{
		// Starts idle with an empty queue and no effects.
		m_SlipAttackStock = new List<SlipAttackParam>();           

        m_State = ESlipAttackState.eSTATE_NONE;
        m_Time = 0.0f;

        m_SlipEffectObjectList = new List<GameObject>();
	}

	~PusherPlayerSlipAttack()
	{
	}

	/// <summary>
	/// 更新.
	/// </summary>
	public void Update()
	{
		if( m_State == ESlipAttackState.eSTATE_NONE )
		{
			if( m_SlipAttackStock.Count > 0 )
			{
				if( DataManager.Instance().questManager.isBattle == true )
				{
					_ChangeState(ESlipAttackState.eSTATE_IN);
				}
				else
				{
					// Outside battle, queued attacks are dropped without being played.
					m_SlipAttackStock.Clear();
				}
			}
			else 
			{
                QuestManager questManager = DataManager.Instance().questManager;
                PlayerData playerData = DataManager.Instance().playerData;

                // With, for example, 7 coins, one entry is queued, and AddSlip resets the count to
                // 0, so the next automatic attack needs five more coins.
                if ( questManager.isBattle &&
                     playerData.isUsePoisonSkill && 
                     playerData.poisonCoinCount >= 5)
                {
                    this.AddSlip(
                        (CommonDefine.EAttribute)playerData.poisonAttribute,
                        playerData.usePoisonActiveID);
				}
			}
		}

		// Runs even on a call that just changed state, so IN's first update happens in the same
		// call as its setup.
		_UpdateState();
	}

	public void AddSlip(CommonDefine.EAttribute attribute, int characterNo)
	{
		SlipAttackParam param;
		param.attribute = attribute;
		param.characterNo = characterNo;
		m_SlipAttackStock.Add(param);
        
        // Every queued attack, including one from an outside caller, uses up the coins and one
        // turn; for example, restPoisonTurn 1 becomes 0 and turns the skill off.
        DataManager.Instance().playerData.poisonCoinCount = 0;
        DataManager.Instance().playerData.restPoisonTurn--;

        if ( DataManager.Instance().playerData.restPoisonTurn <= 0 )
        {
            DataManager.Instance().playerData.isUsePoisonSkill = false;
        }
	}

	private void _ChangeState(ESlipAttackState state)
	{
		// The old state's exit step runs before the new state's setup.
		_ExitState();
		m_State = state;
		_InitState();
	}

	private void _InitState()
	{
		m_Time = 0.0f;

		switch( m_State )
		{
		case ESlipAttackState.eSTATE_IN:		_InitStateIn();		break;
		case ESlipAttackState.eSTATE_DAMAGE:	_InitStateDamage(); break;
		}
	}

	private void _ExitState()
	{
		switch( m_State )
		{
		case ESlipAttackState.eSTATE_IN:		_ExitStateIn();     break;
		case ESlipAttackState.eSTATE_DAMAGE:	_ExitStateDamage(); break;
		}

		// Falls back to NONE, so calling _ExitState on its own, as DAMAGE does, returns the
		// machine to idle.
		m_State = ESlipAttackState.eSTATE_NONE;
	}

	private void _UpdateState()
	{
		switch( m_State )
		{
		case ESlipAttackState.eSTATE_IN:		_UpdateStateIn();       break;
		case ESlipAttackState.eSTATE_DAMAGE:	_UpdateStateDamage();   break;
		}

		m_Time += Time.deltaTime;
	}

	private void _InitStateIn()
	{
		BossDataManager manager = DataManager.Instance().bossDataManager;

        int cnt = 0;
		for(int i=0; i<manager.bossDataList.Count; i++)
		{
			BossData bossData = manager.bossDataList[i];

            //死亡なら除外
            if (bossData.IsDead())
            {
                continue;
            }

            //シールド状態なら除外
            if ( bossData.IsStatusShield() )
            {
                continue;
            }

            // The boss position picks the effect prefab, so it must be 0 to 4 to index
            // SKILL_POISON_EFFECT_NAME.
            int effIndex = (int)bossData.positionType;

            // エフェクトインスタンス生成
            GameObject instanceEffect = GameLoader.Instance().AssetLoadObject(
                "UI/prefab/parts/pusher/VFX/" + SKILL_POISON_EFFECT_NAME[effIndex],
                PusherManager.Instance().panelVfx);

            // 子要素取得
            GameObject vein_a = instanceEffect.transform.FindChild("image_top_a").gameObject;
            
            // 対応する色のエフェクトに差し替え.
            CommonDefine.EAttribute attr = m_SlipAttackStock[0].attribute;
            // The attribute minus one indexes the texture list, so attributes 1 to 5 map onto its
            // five entries; for example, attribute 1 gives "ui_poison_fire".
            Texture tex = LoadAssetBundle.Load("UI/texture/pusher/" + SKILL_POISON_TEX_NAME[(int)attr-1]) as Texture;
            if ( tex )
            {
                UISprite poison_1 = vein_a.transform.FindChild("poison_1").GetComponent<UISprite>();
                UISprite poison_2 = vein_a.transform.FindChild("poison_2").GetComponent<UISprite>();
                UISprite poison_3 = vein_a.transform.FindChild("poison_3").GetComponent<UISprite>();
                UISprite poison_4 = vein_a.transform.FindChild("poison_4").GetComponent<UISprite>();
                UISprite poison_5 = vein_a.transform.FindChild("poison_c").GetComponent<UISprite>();
                // The texture is set on each sprite's atlas material, not on the sprite itself.
                poison_1.atlas.spriteMaterial.mainTexture = tex;
                poison_2.atlas.spriteMaterial.mainTexture = tex;
                poison_3.atlas.spriteMaterial.mainTexture = tex;
                poison_4.atlas.spriteMaterial.mainTexture = tex;
                poison_5.atlas.spriteMaterial.mainTexture = tex;

                // Starts the colour animation that _UpdateStateIn polls to tell when this effect
                // is done.
                MenuUtility.PlayColorObneren(vein_a, true);
            }

            ++cnt;

            m_SlipEffectObjectList.Add(vein_a); // エフェクト演出が終わったらインスタンスを削除する
        }

        //エフェクトを実行したなら
        if ( cnt > 0 )
        {
            // One sound per attack, played only if at least one effect was spawned.
            SoundCommon.PlaySound(SE_POISON, false); // 毒攻撃時の再生チーン
        }
    }

	private void _ExitStateIn()
	{
	}

	private void _UpdateStateIn()
	{
        int flag = 0;
        for (int i = 0; i < m_SlipEffectObjectList.Count; ++i)
        {
            if ( MenuUtility.IsPlayColorObneren(
                     m_SlipEffectObjectList[i], true) == false)
            {
                // Counts the effects whose animation is no longer playing.
                flag += 1;
            }
        }

        // 全エフェクトの再生が終わったなら
        if (flag == m_SlipEffectObjectList.Count)
        {
            // エフェクトインスタンス破棄
            for ( int i = 0; i < m_SlipEffectObjectList.Count; ++i )
            {
                // Destroys the whole spawned instance, not just the tracked child.
                GameObject.Destroy( m_SlipEffectObjectList[i].transform.parent.gameObject );

                // 参照解放
                m_SlipEffectObjectList[i] = null;
            }

            //除外
            m_SlipEffectObjectList.Clear();

            // With no eligible bosses the list is empty, so 0 equals 0 and DAMAGE begins within
            // the same call.
            _ChangeState( ESlipAttackState.eSTATE_DAMAGE );
        }
	}

	private void _InitStateDamage()
	{
		// Damage comes from the character stored in the front entry.
		int characterNo = m_SlipAttackStock[0].characterNo;
				
		DataManager manager					= DataManager.Instance();

        PlayerData playerData				= manager.playerData;
		CardData cardData					= playerData.GetActiveCard(characterNo);
		DatabaseActiveSkill databaseSkill	= cardData.GetActiveSkill();

		for(int i=0; i<manager.bossDataManager.bossDataList.Count; i++)
		{
			BossData bossData = DataManager.Instance().bossDataManager.bossDataList[i];
            // Uses the same index i, pairing each boss with the UI entry at that position.
            UIBoss uIBoss = BossManager.Instance().bossUIList[i];

			//死亡なら除外
			if ( bossData.IsDead() )
			{
				continue;
			}

            //シールド状態なら除外
            if ( bossData.IsStatusShield() )
            {
                continue;
            }

            // ダメージ計算.
		    DamageCalc calc = new DamageCalc();
    		calc.attack = cardData.attack;
			// For example, param1 150 gives -(1 - 1.5) = 0.5, while param1 80 gives -0.2.
			calc.attackActive		= -(1.0f - databaseSkill.param1/100.0f);
    		calc.attackLevel		= cardData.level;
    		calc.attackAttr 		= playerData.GetActiveCard(characterNo).databaseCard.attribute;
    		calc.attackPassive		= playerData.GetAttackPassive(characterNo);
            // 必中
            calc.isCritical = true;
    		calc.defenseAttr		= bossData.activeAttribute;
    		int damage = calc.Calc(true,false);

            //ダメージを与える
            bossData.SubHp(damage);

			BossManager.Instance().PlayUIEnemyDamage(i);

            uIBoss.PlayDamage(damage);

            QuestManager questManager = DataManager.Instance().questManager;
            // Keeps the largest single hit of the quest.
            if ( damage > questManager.damageMax )
            {
                questManager.damageMax = damage;
            }
		}
	}

	private void _ExitStateDamage()
	{
		// Removing the front entry moves the queue along; if more entries remain, the next idle
		// Update starts another cycle.
		m_SlipAttackStock.RemoveAt(0);
	}

	private void _UpdateStateDamage()
	{
		// DAMAGE lasts one update: damage is dealt on entry, and the next call leaves the state.
		_ExitState();
	}
}
