/*
 * Drives one character's attack on the pusher board. The constructor spawns an attack icon prefab
 * and plays its flight animation toward an enemy position. When no enemy position is given, it
 * flies toward a randomly chosen living ally instead. The owner calls Update each frame and polls
 * IsFinish, while a small state machine goes from move to hit effect to none, and each state's
 * exit handler destroys the objects it created. An enemy hit rolls passive criticals, adds stun,
 * applies damage through DamageCalc and updates boss HP, the boss attack pattern, combo totals and
 * boss skills. An ally hit resolves shield, iron guard or damage against the player's card, with
 * all shared state kept in the DataManager, PlayerData, BossManager and Player singletons.
 */
using UnityEngine;
using System.Collections.Generic;

public class PusherCharacterAttack
{
	/// <summary>
	/// Animation number that marks a counter attack; _IsCounter compares m_AnimNo to it, and
	/// counters play the large first slash and spark whatever the combo count.
	/// </summary>
	public const int COUNTER_ANIM_NO = 3;

	/// <summary>
	/// Pause type given to the icon animation and to the ally hit effect; the enemy hit effect uses
	/// 254 instead.
	/// </summary>
	private const int PAUSE_TYPE = 766;

	/// <summary>
	/// Seconds of move time after which an enemy-bound icon counts as arrived even if its animation
	/// has not reported stopping; ally-bound attacks wait ATTACK_FRIEND_HIT_TIME instead.
	/// </summary>
	private const float ATTACK_HIT_TIME = 0.583f;
	private const float ATTACK_FRIEND_HIT_TIME = 0.833f;

	// Use this for initialization
	public PusherCharacterAttack( GameObject icon, int characterNo, int animNo, int comboNum, bool isStun, int hitNum, int attackScale, BossData.EEnemyPosition targetEnemyPos, int chargeAttack, int chargeNum )
	{
		// AttackIcon
		m_AttackIcon = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/normal/atk_pc"+(characterNo+1).ToString() , PusherManager.Instance().panelNormal );
		// The prefab is picked per character (characterNo 0 loads atk_pc1), and its pc_card
		// texture takes the caller's icon material so the flying card shows the same art.
		m_AttackIcon.transform.Find( "pc_card" ).GetComponent<UITexture>().material = icon.GetComponent<UITexture>().material;

		// IsStopOwn on this component is one of the two arrival conditions checked in
		// _UpdateStateMove.
		m_AttackAnimation = m_AttackIcon.GetComponent<ObnerenAnimation>();
		m_AttackAnimation.SetStopType( ObnerenAnimation.EStopType.eTYPE_NONE );
		m_AttackAnimation.pauseType = PAUSE_TYPE;

		// -1 means the attack targets an enemy. Only a missing enemy position turns it into an
		// ally attack, and _CalcTargetFriendNo falls back to slot 0 when no ally qualifies, so on
		// that path the value is never -1.
		m_TargetFriendNo = -1;
		if( targetEnemyPos == BossData.EEnemyPosition.eSTATE_ENEMY_POS_NONE )
		{
			m_TargetFriendNo = _CalcTargetFriendNo();
		}

		Animation anim = m_AttackIcon.GetComponent<Animation>();
		string animName = null;
		// 攻撃ID_弱否
		animName = "atk_pc"+(characterNo+1).ToString()+"_";

		// The clip name is the character prefix plus a target suffix. For example, characterNo 0
		// aimed at 2L plays "atk_pc1_2l", and aimed at ally slot 2 plays "atk_pc1_to_pc3";
		// positions not listed leave only the prefix.
		switch( targetEnemyPos )
		{
		case BossData.EEnemyPosition.eSTATE_ENEMY_POS_NONE:
			{
				animName += "to_pc"+(m_TargetFriendNo+1).ToString();
			}break;
		case BossData.EEnemyPosition.eSTATE_ENEMY_POS_CENTER:
			{
				animName += "1";
			}break;
		case BossData.EEnemyPosition.eSTATE_ENEMY_POS_2L:
			{
				animName += "2l";
			}break;
		case BossData.EEnemyPosition.eSTATE_ENEMY_POS_2R:
			{
				animName += "2r";
			}break;
		case BossData.EEnemyPosition.eSTATE_ENEMY_POS_3L:
			{
				animName += "3l";
			}break;
		case BossData.EEnemyPosition.eSTATE_ENEMY_POS_3R:
			{
				animName += "3r";
			}break;
		}
		anim.Play( animName );

		// These values feed the damage, stun and effect choices made later when the hit-effect
		// state starts.
		m_CharacterNo 	= characterNo;
		m_AnimNo 		= animNo;
		m_ComboNum 		= comboNum;
		m_IsStun 		= isStun;
		m_HitNum 		= hitNum;
		m_AttackScale 	= attackScale;
		m_ChargeAttack 	= chargeAttack;
		m_ChargeNum 	= chargeNum;

		m_AttackMoveTime = 0;
		m_ShieldSign = null;
		m_ShieldSignDispTime = 0;

		// The position is kept as an int for the hit-effect offset switch. The enemy number
		// resolved from it indexes bossDataList, bossUIList and the per-enemy arrays.
		m_TargetEnemyPos = (int)targetEnemyPos;
		m_TargetEnemyNo = DataManager.Instance().bossDataManager.GetEnemyNoByEnemyPos( targetEnemyPos );

		m_PlaySkillId = -1;

		m_State = EAttackState.eSTATE_NONE;
		// m_State is set to none first, so this transition runs no exit handler and only
		// initialises the move state.
		_ChangeState( EAttackState.eSTATE_MOVE );
	}

	/// <summary>
	/// The finalizer only drops references; game objects are destroyed by the state exit handlers.
	/// </summary>
	~PusherCharacterAttack()
	{
		m_AttackIcon = null;

		m_AttackAnimation 	= null;
		m_HitEffect			= null;
	}

	/// <summary>
	/// The owner must call this once per frame; the attack only advances through it.
	/// </summary>
	public void					Update()
	{
		_UpdateState();
	}

	/// <summary>
	/// True once the state machine reaches none, either after a non-battle move or after the hit
	/// effect has ended.
	/// </summary>
	public bool					IsFinish()
	{
		if( m_State == EAttackState.eSTATE_NONE )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Applies a normal hit to the target enemy. Attack is the active card's attack scaled by
	/// (100+m_AttackScale)/100; for example, 1000 attack with scale 50 gives 1.5 and 1500.
	/// </summary>
	private void				_AttackDamage( bool isCritical )
	{
		DataManager d 			= DataManager.Instance();
		PlayerData playerData 	= d.playerData;
		QuestManager questManager = d.questManager;
		BossData bossData 		= DataManager.Instance().bossDataManager.bossDataList[m_TargetEnemyNo];
		UIBoss uiBoss = BossManager.Instance().bossUIList[m_TargetEnemyNo];

		DamageCalc damageCalc 	= new DamageCalc();
		float scale 			= (100+m_AttackScale)/100.0f;
		int attack 				= (int)( playerData.GetActiveCard( m_CharacterNo ).attack * scale );
		// Attack
		damageCalc.attack = attack;
		damageCalc.attackLevel = playerData.GetActiveCard( m_CharacterNo ).level;
		damageCalc.attackAttr = playerData.GetActiveCard( m_CharacterNo ).databaseCard.attribute;
		damageCalc.attackCombo = m_ComboNum;
		damageCalc.attackHitNum = m_HitNum;
		// チャージ
		damageCalc.attackChargeNum = m_ChargeNum;
		// パッシブスキル
		damageCalc.attackPassive = playerData.GetAttackPassive( m_CharacterNo );

		// Defense
		if( playerData.swordNum[m_CharacterNo] > 0 )
		{
			// A remaining sword overrides the passive critical roll. It forces zero defense and a
			// critical, and uses up one sword from this character's count.
			damageCalc.defense 		= 0;
			damageCalc.isCritical 	= true;
			playerData.swordNum[m_CharacterNo]--;
			uiBoss.PlaySwordSign();

			// ダメージSE
			Player.Instance().PlayHitDamageSe();
		}
		else if( isCritical == true )
		{
			// A passive critical also zeroes defense, but it uses up nothing.
			damageCalc.isCritical 	= true;
			damageCalc.defense 		= 0;

			// ダメージSE
			Player.Instance().PlayHitDamageSe();
		}
		else
		{
			// Only a non-critical hit uses the boss's defense, level and max HP. An active
			// defense-down lowers defenseStatus by its first entry.
			damageCalc.defense 			= bossData.defense;
			damageCalc.defenseLevel 	= bossData.level;
			damageCalc.defenseHp 		= bossData.hpMax;
			if( bossData.GetDefenseDownNum() > 0 )
			{
				damageCalc.defenseStatus -= bossData.GetDefenseDown(0);
			}

			// ダメージSE
			Player.Instance().PlayDamageSe();
		}
		damageCalc.defenseAttr 		= bossData.activeAttribute;
		// Calc runs twice on the same inputs, differing only in the second argument. damageNum is
		// only passed to the UI, while realDamageNum is what is taken from HP, recorded and added
		// to totals.
		int damageNum 				= damageCalc.Calc( false, true );
		int realDamageNum 			= damageCalc.Calc( false, false );

		// 減算
		bossData.SubHp( realDamageNum );
		// The first defense-down entry is used up after every hit, including sword and critical
		// hits that ignored it.
		if( bossData.GetDefenseDownNum() > 0 )
		{
			bossData.SubDefenseDown(0);
		}

		// damageMax keeps the largest single hit of the quest.
		if( realDamageNum > questManager.damageMax )
		{
			questManager.damageMax 	= realDamageNum;
		}

		// Bossの行動変更
		DatabaseBossAttack bestAttack = null;
		// Picks the boss attack for the HP ratio after damage. Among attacks whose restHpRatio is
		// at or above the current ratio, the smallest restHpRatio wins. For example, hp 300 of
		// 1000 gives 30; with thresholds 50, 40 and 25, the 25 is excluded and 40 is chosen.
		for( int i=0; i<bossData.databaseBossAttack.Length; i++ )
		{
			if( bossData.databaseBossAttack[i] != null )
			{
				// Integer percent: hp*100 is computed before dividing, so the result is truncated.
				int hpRatio = (int)((bossData.hp*100)/bossData.hpMax);
				if( hpRatio <= bossData.databaseBossAttack[i].restHpRatio )
				{
					if( ( bestAttack == null ) || ( bestAttack.restHpRatio > bossData.databaseBossAttack[i].restHpRatio ) )
					{
						bestAttack = bossData.databaseBossAttack[i];
					}
				}
			}
		}

		// When no threshold matches, the current attack is passed back, so ChangeCurrentAttack
		// keeps it.
		if( bestAttack == null )
		{
			bestAttack = bossData.currentAttack;
		}
		bossData.ChangeCurrentAttack( bestAttack );

		// After the UI plays, realDamageNum goes to the attacker's PassiveSkillBlood and into
		// damageComboTotal. _ExitStateHitEffect shows and clears that total for charge attacks.
		BossManager.Instance().PlayUIEnemyDamage( m_TargetEnemyNo );
		uiBoss.PlayDamageOne( realDamageNum,
		                      damageNum,
		                      playerData.GetActiveCard( m_CharacterNo ).databaseCard.attribute,
		                      damageCalc.attrCompType,
		                      damageCalc.isCritical
		                      ); // subNumにdamageNumを入れないと、スキルヒットエフェクトなどが消えないので注意。
		// PassiveSkill
		Player.Instance().character[m_CharacterNo].PassiveSkillBlood( realDamageNum );

		// Combo敵に入れる
		d.questManager.damageComboTotal[m_TargetEnemyNo] += realDamageNum;
	}

	/// <summary>
	/// Charge variant of _AttackDamage. Attack is the stored m_ChargeAttack, unscaled, and
	/// m_AttackScale reaches DamageCalc as attackStatus instead (50 becomes 0.5). Defense, HP, boss
	/// attack choice and UI follow the same steps.
	/// </summary>
	private void				_AttackChargeDamage( bool isCritical )
	{
		DataManager d 			= DataManager.Instance();
		PlayerData playerData 	= d.playerData;
		BossData bossData 		= DataManager.Instance().bossDataManager.bossDataList[m_TargetEnemyNo];
		QuestManager questManager = d.questManager;
		UIBoss uiBoss 			= BossManager.Instance().bossUIList[m_TargetEnemyNo];

		DamageCalc damageCalc 	= new DamageCalc();
		int attack 			= m_ChargeAttack;
		// Attack
		damageCalc.attack = attack;
		damageCalc.attackLevel = playerData.GetActiveCard( m_CharacterNo ).level;
		damageCalc.attackAttr = playerData.GetActiveCard( m_CharacterNo ).databaseCard.attribute;
		damageCalc.attackCombo = m_ComboNum;
		damageCalc.attackHitNum = m_HitNum;
		// チャージ
		damageCalc.attackChargeNum = m_ChargeNum;
		// パッシブスキル
		damageCalc.attackPassive = playerData.GetAttackPassive( m_CharacterNo );
		damageCalc.attackChargeNum = m_ChargeNum;
		damageCalc.attackStatus = m_AttackScale/100.0f;

		// Defense
		if( playerData.swordNum[m_CharacterNo] > 0 )
		{
			damageCalc.defense 		= 0;
			damageCalc.isCritical 	= true;
			playerData.swordNum[m_CharacterNo]--;
			uiBoss.PlaySwordSign();

			// ダメージSE
			Player.Instance().PlayHitDamageSe();
		}
		else if( isCritical == true )
		{
			damageCalc.isCritical 	= true;
			damageCalc.defense 		= 0;

			// ダメージSE
			Player.Instance().PlayHitDamageSe();
		}
		else
		{
			damageCalc.defense 			= bossData.defense;
			damageCalc.defenseLevel 	= bossData.level;
			damageCalc.defenseHp 		= bossData.hpMax;
			if( bossData.GetDefenseDownNum() > 0 )
			{
				damageCalc.defenseStatus -= bossData.GetDefenseDown(0);
			}

			// ダメージSE
			Player.Instance().PlayDamageSe();
		}
		damageCalc.defenseAttr 		= bossData.activeAttribute;
		int damageNum 				= damageCalc.Calc( false, true );
		int realDamageNum 			= damageCalc.Calc( false, false );

		// 減算
		bossData.SubHp( realDamageNum );
		if( bossData.GetDefenseDownNum() > 0 )
		{
			bossData.SubDefenseDown(0);
		}

		if( realDamageNum > questManager.damageMax )
		{
			questManager.damageMax 	= realDamageNum;
		}

		// Bossの行動変更
		DatabaseBossAttack bestAttack = null;
		for( int i=0; i<bossData.databaseBossAttack.Length; i++ )
		{
			if( bossData.databaseBossAttack[i] != null )
			{
				int hpRatio = (int)((bossData.hp*100)/bossData.hpMax);
				if( hpRatio <= bossData.databaseBossAttack[i].restHpRatio )
				{
					if( ( bestAttack == null ) || ( bestAttack.restHpRatio > bossData.databaseBossAttack[i].restHpRatio ) )
					{
						bestAttack = bossData.databaseBossAttack[i];
					}
				}
			}
		}

		if( bestAttack == null )
		{
			bestAttack = bossData.currentAttack;
		}
		bossData.ChangeCurrentAttack( bestAttack );

		BossManager.Instance().PlayUIEnemyDamage( m_TargetEnemyNo );
		uiBoss.PlayDamageOne( realDamageNum,
		                      damageNum,
		                      playerData.GetActiveCard( m_CharacterNo ).databaseCard.attribute,
		                      damageCalc.attrCompType,
		                      damageCalc.isCritical
		                      ); // subNumにdamageNumを入れないと、スキルヒットエフェクトなどが消えないので注意。
		// PassiveSkill
		Player.Instance().character[m_CharacterNo].PassiveSkillBlood( realDamageNum );

		// Combo敵に入れる
		d.questManager.damageComboTotal[m_TargetEnemyNo] += realDamageNum;
	}

	#region ステートマシン
	/// <summary>
	/// Every transition runs the old state's exit handler, then initialises the new state. Exit
	/// sets the state to none, so a handler that calls _ExitState directly also ends the attack.
	/// </summary>
	private void				_ChangeState( EAttackState state )
	{
		_ExitState();

		m_State = state;

		_InitState();
	}

	private void				_InitState()
	{
		// m_Time counts time spent in the current state and restarts on every transition.
		m_Time = 0;
		switch( m_State )
		{
		case EAttackState.eSTATE_MOVE:		{ _InitStateMove(); 		}break;
		case EAttackState.eSTATE_HIT_EFFECT:{ _InitStateHitEffect(); 	}break;
		}
	}

	private void 				_ExitState()
	{
		switch( m_State )
		{
		case EAttackState.eSTATE_MOVE:		{ _ExitStateMove(); 		}break;
		case EAttackState.eSTATE_HIT_EFFECT:{ _ExitStateHitEffect(); 	}break;
		}

		m_State = EAttackState.eSTATE_NONE;
	}

	private void 				_UpdateState()
	{
		switch( m_State )
		{
		case EAttackState.eSTATE_MOVE:		{ _UpdateStateMove(); 		}break;
		case EAttackState.eSTATE_HIT_EFFECT:{ _UpdateStateHitEffect(); 	}break;
		}
		// Time is added after the state handler runs, so a state's first update sees zero.
		m_Time += Time.deltaTime;
	}

	private void				_InitStateMove()
	{
		m_AttackMoveTime = 0;
	}
	/// <summary>
	/// Leaving the move state destroys the flying icon, whether the next state is hit effect or
	/// none.
	/// </summary>
	private void 				_ExitStateMove()
	{
		Object.Destroy( m_AttackIcon );
		m_AttackIcon 		= null;
	}
	private void 				_UpdateStateMove()
	{
		// Move time stops advancing while PauseManager reports this pause type as active, so the
		// timed arrival waits during pauses.
		if( PauseManager.IsPause( 1022 ) == false )
		{
			m_AttackMoveTime += Time.deltaTime;
		}

		// Arrival happens when the icon animation stops or when move time passes the hit time:
		// 0.583 s toward an enemy, 0.833 s toward an ally.
		float hitTime = ATTACK_HIT_TIME;
		if( _IsAttackFriend() == true )
		{
			hitTime = ATTACK_FRIEND_HIT_TIME;
		}

		// おすドン
		if( m_AttackAnimation.IsStopOwn() == true
		   || m_AttackMoveTime > hitTime
		   )
		{
			m_AttackMoveTime = 0;

			// Outside battle no damage is dealt. The attack ends straight from the move state,
			// after advancing the battle tutorial if it is waiting for a coin attack.
			if( DataManager.Instance().questManager.isBattle == false )
			{
				if( PusherManager.Instance().battleTutorial != null
				   && PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_COIN_ATTACK_WAIT )
				{
					PusherManager.Instance().battleTutorial.isGoNextState = true;
				}
				_ChangeState( EAttackState.eSTATE_NONE );
			}
			else
			{
				_ChangeState( EAttackState.eSTATE_HIT_EFFECT );
			}
		}
	}

	/// <summary>
	/// Resolves the hit when the state begins. Ally attacks go to _AttackFriendHitEffect; enemy
	/// attacks spawn the hit effect, roll criticals, add stun and apply damage, in that order.
	/// </summary>
	private void				_InitStateHitEffect()
	{
		// 攻撃相手が誰であるか
		if( _IsAttackFriend() == true )
		{
			_AttackFriendHitEffect();
		}
		else
		{
			// Horizontal offset per enemy position; center and any other position keep 0.
			float posX = 0.0f;
			switch( m_TargetEnemyPos )
			{
			case (int)BossData.EEnemyPosition.eSTATE_ENEMY_POS_2L:
				{
					posX = -100;
				}break;
			case (int)BossData.EEnemyPosition.eSTATE_ENEMY_POS_2R:
				{
					posX =  100;
				}break;
			case (int)BossData.EEnemyPosition.eSTATE_ENEMY_POS_3L:
				{
					posX = -225;
				}break;
			case (int)BossData.EEnemyPosition.eSTATE_ENEMY_POS_3R:
				{
					posX =  225;
				}break;
			}

			m_HitEffect = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/VFX/hit_vfx_pc_to_bs" , PusherManager.Instance().panelVfx ).GetComponent<ObnerenAnimation>();

			Vector3 pos = m_HitEffect.transform.localPosition;
			pos.x = posX;
			m_HitEffect.transform.localPosition = pos;

			m_HitEffect.pauseType = 254;

			// Slash sprite per attacker attribute; attributes not listed leave the name null.
			string slashSpriteName = null;
			// SliceVFx
			switch( DataManager.Instance().playerData.GetActiveCard( m_CharacterNo ).databaseCard.attribute )
			{
			case CommonDefine.EAttribute.eATTR_FIRE:
				{
					slashSpriteName = "out_slash_fire";
				}break;
			case CommonDefine.EAttribute.eATTR_WATER:
				{
					slashSpriteName = "out_slash_water";
				}break;
			case CommonDefine.EAttribute.eATTR_TREE:
				{
					slashSpriteName = "out_slash_wood";
				}break;
			case CommonDefine.EAttribute.eATTR_STAR:
				{
					slashSpriteName = "out_slash_star";
				}break;
			case CommonDefine.EAttribute.eATTR_DARK:
				{
					slashSpriteName = "out_slash_dark";
				}break;
			}

			UISprite sprite = m_HitEffect.transform.FindChild( "atk_pc_slash_a" ).GetChild(0).GetComponent<UISprite>(); // slash
			sprite.spriteName = slashSpriteName;

			m_HitEffect.PlayOwn();

			// 両方アニメションさせて、片方を停止する
			Animation slashAnimation = m_HitEffect.transform.FindChild( "atk_pc_slash_a" ).GetComponent<Animation>();
			Animation sparkAnimation = m_HitEffect.transform.FindChild( "atk_pc_spark_a" ).GetComponent<Animation>();

			// 連続
			int comboDecideNum = Player.Instance().comboDecideNum;
			// Effect size follows comboDecideNum: below 11 is small, 11 to 21 is medium, and 22
			// and up is large. For example, 15 with m_AnimNo 1 plays "hit_slash_bs2_m". Counters
			// skip this and use the large first slash.
			if( _IsCounter() == false )
			{
				if( comboDecideNum < 11 )
				{
					slashAnimation.Play("hit_slash_bs"+(m_AnimNo+1).ToString()+"_s");
					sparkAnimation.Play("hit_spark_bs_s");
				}
				else if( comboDecideNum < 22 )
				{
					slashAnimation.Play("hit_slash_bs"+(m_AnimNo+1).ToString()+"_m");
					sparkAnimation.Play("hit_spark_bs_m");
				}
				else
				{
					slashAnimation.Play("hit_slash_bs"+(m_AnimNo+1).ToString()+"_l");
					sparkAnimation.Play("hit_spark_bs_l");
				}
			}
			else
			{
				slashAnimation.Play("hit_slash_bs1_l");
				sparkAnimation.Play("hit_spark_bs_l");
			}

			// CritialHitFlg
			bool isCriticalHit = false;
			// PassiveSkill
			PlayerData playerData = DataManager.Instance().playerData;

			// Checks the six enabled passive slots. A critical passive succeeds when
			// Random.Range(0,100) is below param1, so param1 30 gives a 30 percent chance, and the
			// loop stops at the first success.
			for( int no=0; no<6; no++ )
			{
				CardData card = playerData.GetEnablePassiveCard( (PlayerData.EEnablePassiveCard)no );
				// Empty slots and cards whose id is zero or negative are skipped.
				if( card == null || card.databaseCard.cardId <= 0 )
				{
					continue;
				}

				DatabasePassiveSkill skill = card.GetPassiveSkill();
				if( skill == null )
				{
					continue;
				}

				if( skill.skillType == PassiveSkillManager.EPassiveSkillType.eSKILL_CRITICAL )
				{
					int rand = Random.Range( 0, 100 );
					if( rand < skill.param1 )
					{
						isCriticalHit = true;
						break;
					}
				}
			}

			// Stun is only added when the attack stuns, the boss is still alive and m_HitNum is
			// exactly 1. At least one hit is counted even when attackTargetNum is zero.
			if( m_IsStun == true
			   && DataManager.Instance().bossDataManager.bossDataList[m_TargetEnemyNo].hp > 0
			   && m_HitNum == 1
			   )
			{
				int stunHitNum = Mathf.Max( playerData.attackTargetNum[m_TargetEnemyNo], 1 );

				StunCalc stunCalc = new StunCalc();
				stunCalc.comboNum 		= m_ComboNum;
				stunCalc.hitNum 		= stunHitNum;
				stunCalc.isCritical 	= isCriticalHit;
				stunCalc.stunNum 		= DataManager.Instance().bossDataManager.bossDataList[m_TargetEnemyNo].stunNum;
				float gauge = stunCalc.Calc();

				BossManager.Instance().bossCharacterList[m_TargetEnemyNo].AddStunPoint( gauge );
			}

			// 攻撃被弾加算
			DataManager.Instance().bossDataManager.bossDataList[m_TargetEnemyNo].damageCount++;

			// A positive charge attack value selects the charge formula; zero or less uses the
			// normal one.
			if( m_ChargeAttack > 0 )
			{
				_AttackChargeDamage( isCriticalHit );
			}
			else
			{
				_AttackDamage( isCriticalHit ); // 一応CheckDead()が終いにあるので封印
			}
		}
    }
	/// <summary>
	/// The ally branch removes the shield sign and hit effect. The enemy branch settles the pending
	/// attack count, combo damage display, tutorial step and boss skill.
	/// </summary>
	private void				_ExitStateHitEffect()
	{
		// 攻撃相手が誰であるか
		if( _IsAttackFriend() == true )
		{
			// ここでシールド解除
			Object.Destroy( m_ShieldSign );
			m_ShieldSign = null;

			if( m_HitEffect != null )
			{
				Object.Destroy( m_HitEffect.gameObject );
			}
			m_HitEffect = null;
		}
		else
		{
			PlayerData p 			= DataManager.Instance().playerData;
			// attackTargetNum counts pending attacks on this enemy. When it reaches zero it is
			// clamped there, and for charge attacks the stored combo damage is shown once if the
			// boss lives, then reset.
			p.attackTargetNum[m_TargetEnemyNo] -= 1;
			// 貯めておいた、ダメージ合計数値を表示させる
			int damageTotal = DataManager.Instance().questManager.damageComboTotal[m_TargetEnemyNo];
			BossData bossData = DataManager.Instance().bossDataManager.bossDataList[m_TargetEnemyNo];
			if( p.attackTargetNum[m_TargetEnemyNo] <= 0 )
			{
				p.attackTargetNum[m_TargetEnemyNo] = 0;
				// チャージ攻撃時にはDamage表示させる
				if( m_ChargeAttack > 0 )
				{
					UIBoss uiBoss = BossManager.Instance().bossUIList[m_TargetEnemyNo];
					// まだ生きている場合
					if( bossData.hp > 0 )
					{
						uiBoss.PlayDamage( damageTotal );
					}
					DataManager.Instance().questManager.damageComboTotal[m_TargetEnemyNo] = 0;
				}
			}

			// In the enemy branch the effect is always created by _InitStateHitEffect, so it is
			// destroyed without a null check.
			Object.Destroy( m_HitEffect.gameObject );
			m_HitEffect = null;

			// Chargeチュートリアル（ここ以降にBossAttackが入ったら、そちらに設定）
			if( PusherManager.Instance().battleTutorial != null
			   && PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_COIN_ATTACK_WAIT )
			{
				PusherManager.Instance().battleTutorial.isGoNextState = true;
			}

			// BossSkill
			BossSkillManager.EBossSkillTiming timing = BossSkillManager.EBossSkillTiming.eTYPE_TIMING_DAMAGE;
			// Tries priorities 0, 1 and 2 in order and keeps the first non-negative skill id.
			for( int priority=0; priority<3; priority++ )
			{
				m_PlaySkillId = BossSkillManager.Instance().GetEnableSkillId( priority, timing, m_TargetEnemyNo, -1 );
				
				// 最優先で取得したものはOK
				if( m_PlaySkillId >= 0 )
				{
					break;
				}
			}
			
			// The skill is queued only when the boss is alive and not stunned; otherwise
			// m_PlaySkillId keeps the id it found.
			if( m_PlaySkillId >= 0
			   && bossData.hp > 0 // 連撃で死んでもSKILLを再生しようとするので、ここで防ぐ
			   && bossData.stunTime <= 0
			   )
			{
				BossSkillManager.Instance().AddPlaySkill( m_TargetEnemyNo, m_PlaySkillId );
				m_PlaySkillId = -1;
			}
		}
	}
	/// <summary>
	/// Counts the shield sign time down and hides the sign at zero. The state ends once the hit
	/// effect has stopped and the sign time is over, or right away when no hit effect exists
	/// because the ally target was already dead.
	/// </summary>
	private void				_UpdateStateHitEffect()
	{
		if( m_ShieldSignDispTime > 0 )
		{
			m_ShieldSignDispTime -= Time.deltaTime;

			if( m_ShieldSignDispTime <= 0 )
			{
				if( m_ShieldSign != null )
				{
					m_ShieldSign.SetActive( false );
				}
				m_ShieldSignDispTime = 0;
			}
		}

		if( m_HitEffect == null )
		{
			_ExitState();
		}
		else if( m_HitEffect.IsStopOwn() == true
				&& m_ShieldSignDispTime <= 0
				)
		{
			_ExitState();
		}
	}
	#endregion

	#region カウンター
	private bool				_IsCounter()
	{
		if( m_AnimNo == COUNTER_ANIM_NO )
		{
			return true;
		}
		return false;
	}
	#endregion

	#region 味方への攻撃
	// 味方へ攻撃があるかどうか確認し、あれば攻撃ターゲット味方番号を返す（-1は攻撃しない）
	// ここは作ってみて思ったが、Bossのスキルを入れれば、もっと汎用弁論にできそうだ。
	private int					_CalcTargetFriendNo()
	{
		// Slot 0 is the fallback when no ally qualifies.
		int targetNo = 0;

		List< int> targetCardNo = new List<int>();
		// Collects slots 0 to 5 whose character is not dead and whose IsCardInOut is false, then
		// picks one uniformly. The int Random.Range excludes its upper bound, so every collected
		// index can be picked.
		for( int i=0; i<6; i++ )
		{
			PusherCharacter p = Player.Instance().character[i];
			// 倒れていないとき
			if( p.IsDead() == false
			   && p.IsCardInOut() == false
			   )
			{
				int useNo = 0;
				useNo = i;
				targetCardNo.Add( useNo );
			}
		}

		if( targetCardNo.Count > 0 )
		{
			int rand = Random.Range( 0, targetCardNo.Count );
			targetNo = targetCardNo[rand];
		}
		return targetNo;
	}
	private bool				_IsAttackFriend()
	{
		return ( m_TargetFriendNo >= 0 )? true : false;
	}
	/// <summary>
	/// If the target died in the meantime, returns without any effect, leaving m_HitEffect null so
	/// _UpdateStateHitEffect ends the attack on the next frame.
	/// </summary>
	private void				_AttackFriendHitEffect()
	{
		if( Player.Instance().character[m_TargetFriendNo].IsDead() == true )
		{
			return;
		}

		PlayerData player 		= DataManager.Instance().playerData;

		// 効果を出す
		m_HitEffect = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/VFX/atk_bs_out" , PusherManager.Instance().panelVfx ).GetComponent<ObnerenAnimation>();
		m_HitEffect.pauseType = PAUSE_TYPE;
		m_HitEffect.SetStopType( ObnerenAnimation.EStopType.eTYPE_NONE );

		// 位置の設定 x=106
		Vector3 pos = m_HitEffect.transform.localPosition;
		// Shifts the effect by 106 per slot from the prefab's own position; for example, slot 2
		// adds 212.
		pos.x += (m_TargetFriendNo*106);
		m_HitEffect.transform.localPosition = pos;

		// 表示
		m_HitEffect.gameObject.SetActive( true );
		m_HitEffect.PlayOwn();

		// Slash
		m_HitEffect.transform.Find("atk_bs_slash_a").animation.Play( "uia_atk_out_slash1" ); // resetの名前で
		// spark
		m_HitEffect.transform.Find("atk_pc_spark_a").animation.Play( "uia_atk_out_spark1" );

		// CritialHit
		bool isCriticalHit = false;
		// Shield
		bool isShield = false;

		// PassiveSkillを判定
		for( int no=0; no<6; no++ )
		{
			// Unlike the enemy path, every slot is checked with no early exit, and iron and
			// critical are rolled independently for each passive.
			CardData card = player.GetEnablePassiveCard( (PlayerData.EEnablePassiveCard)no );
			if( card == null || card.databaseCard.cardId <= 0 )
			{
				continue;
			}

			DatabasePassiveSkill skill = card.GetPassiveSkill();
			if( skill == null )
			{
				continue;
			}

			if( skill.skillType == PassiveSkillManager.EPassiveSkillType.eSKILL_IRON )
			{
				int rand = Random.Range( 0, 100 );
				if( rand < skill.param1 )
				{
					isShield = true;
				}
			}
			if( skill.skillType == PassiveSkillManager.EPassiveSkillType.eSKILL_CRITICAL )
			{
				int rand = Random.Range( 0, 100 );
				if( rand < skill.param1 )
				{
					isCriticalHit = true;
				}
			}
		}

		// シールドが残っているなら、設定
		if( player.shieldNum[m_TargetFriendNo] > 0 )
		{
			// EffectShield
			ObnerenAnimation m_ShieldEffect = Player.Instance().attackIn;

			// A stored shield takes priority. The shared attackIn effect is set to x = 106 per
			// slot, one shield is used up, and no damage is dealt.
			Vector3 pos2 = m_ShieldEffect.transform.localPosition;
			pos2.x = 106 * m_TargetFriendNo;
			m_ShieldEffect.transform.localPosition = pos2;

			m_ShieldEffect.gameObject.SetActive( true );
			m_ShieldEffect.GetComponent<TweenColorObneren>().enabled = true;
			m_ShieldEffect.PlayOwn();

			// Damage無し
			// Shield
			player.shieldNum[m_TargetFriendNo]--;

			int usePcNo = m_TargetFriendNo+1;
			string name = "fx_shield" + usePcNo.ToString();
			m_ShieldSign = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/VFX/"+name , PusherManager.Instance().panelVfx );
			m_ShieldSign.SetActive( true );
			GameObject obj = m_ShieldSign.transform.FindChild( "shield_image" ).gameObject;
			MenuUtility.PlayColorObneren( obj, true );
			// The color tween duration of the shield image becomes m_ShieldSignDispTime, which
			// keeps the hit-effect state running until it runs out.
			m_ShieldSignDispTime = MenuUtility.GetColorObnerenDurationTime( obj, true );

			// シールドSE
			Player.Instance().PlayShieldGuardSe();
		}
		// Iron
		else if( isShield == true )
		{
			// EffectShield
			ObnerenAnimation m_ShieldEffect = Player.Instance().attackIn;

			// Iron guard blocks the damage like a shield, but it uses up no shield count.
			Vector3 pos2 = m_ShieldEffect.transform.localPosition;
			pos2.x = 106 * m_TargetFriendNo;
			m_ShieldEffect.transform.localPosition = pos2;

			m_ShieldEffect.gameObject.SetActive( true );
			m_ShieldEffect.GetComponent<TweenColorObneren>().enabled = true;
			m_ShieldEffect.PlayOwn();

			// Damage無し
			int usePcNo = m_TargetFriendNo+1;
			string name = "fx_shield" + usePcNo.ToString();
			m_ShieldSign = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/VFX/"+name , PusherManager.Instance().panelVfx );
			m_ShieldSign.SetActive( true );
			GameObject obj = m_ShieldSign.transform.FindChild( "shield_image" ).gameObject;
			MenuUtility.PlayColorObneren( obj, true );
			m_ShieldSignDispTime = MenuUtility.GetColorObnerenDurationTime( obj, true );

			// シールドSE
			Player.Instance().PlayShieldGuardSe();
		}
		// ダメージ
		else
		{
			#region 攻撃
			DamageCalc damageCalc 	= new DamageCalc();
			// Ally damage uses the stored charge attack value, unscaled, with attackStatus from
			// m_AttackScale. A sword forces a critical and zero defense and uses up one sword. The
			// defending attribute is the target ally's card.
			int attack 				= m_ChargeAttack;
			// Attack
			damageCalc.attack = attack;
			damageCalc.attackLevel = player.GetActiveCard( m_CharacterNo ).level;
			damageCalc.attackAttr = player.GetActiveCard( m_CharacterNo ).databaseCard.attribute;
			damageCalc.attackCombo = m_ComboNum;
			damageCalc.attackHitNum = m_HitNum;
			// チャージ
			damageCalc.attackChargeNum = m_ChargeNum;
			// パッシブスキル
			damageCalc.attackPassive = player.GetAttackPassive( m_CharacterNo );
			damageCalc.attackChargeNum = m_ChargeNum;
			damageCalc.attackStatus = m_AttackScale/100.0f;

			// Defense
			if( player.swordNum[m_CharacterNo] > 0 )
			{
				damageCalc.defense 		= 0;
				damageCalc.isCritical 	= true;
				player.swordNum[m_CharacterNo]--;
			}
			else if( isCriticalHit == true )
			{
				damageCalc.isCritical 	= true;
				damageCalc.defense 		= 0;
			}

			damageCalc.defenseAttr 		= player.GetActiveCard( m_TargetFriendNo ).databaseCard.attribute;
			int realDamageNum 			= damageCalc.Calc( false, false );

			// 減算
			DeckData.EPositionType cardPos = player.activeCardPosition[m_TargetFriendNo];
			// HP is subtracted at the target card's deck position from activeCardPosition, not at
			// the slot index.
			player.SubHp( (int)cardPos, realDamageNum );

			CommonDefine.EAttribute attr = player.GetActiveCard( m_CharacterNo ).databaseCard.attribute;

			// The damage number is shown in the attacker's attribute.
			Player.Instance().character[m_TargetFriendNo].PlayDamageNumUI( realDamageNum, attr );

			// 駒を直接AnimationをPlay
			Player.Instance().PlayDamageSe();
			Player.Instance().character[m_TargetFriendNo].PlayDamageAnim();

			#endregion
		}
	}
	#endregion

	#region 値
	/// <summary>
	/// None (-1) doubles as the finished state checked by IsFinish; eSTATE_NUM is the count of real
	/// states.
	/// </summary>
	private enum EAttackState
	{
		eSTATE_NONE					= -1,

		eSTATE_MOVE					= 0,	// 移動
		eSTATE_HIT_EFFECT			= 1,	// ダメージ＆当たり効果

		eSTATE_NUM,
	}
	private EAttackState 		m_State;
	private float 				m_Time;

	private GameObject 			m_AttackIcon;

	private ObnerenAnimation		m_AttackAnimation;
	/// <summary>
	/// Either the enemy hit effect or the ally hit effect; it stays null when the ally target was
	/// dead at hit time.
	/// </summary>
	private ObnerenAnimation 		m_HitEffect;

	// キャラ番号
	private int					m_CharacterNo;
	// アニメ番号
	private int					m_AnimNo;
	// Combo
	private int					m_ComboNum;
	// Stun
	private bool				m_IsStun;
	// 回数
	private int					m_HitNum;
	// 攻撃判定倍率
	private int					m_AttackScale;
	// 攻撃の移動にかかる時間
	private float 				m_AttackMoveTime;
	// 敵の番号(posと両方保持)
	private int					m_TargetEnemyNo;
	/// <summary>
	/// Raw value of BossData.EEnemyPosition, matched by casting in _InitStateHitEffect.
	/// </summary>
	private int					m_TargetEnemyPos;

	// チャージ攻撃
	private int					m_ChargeAttack;
	private int					m_ChargeNum;

	// 攻撃対象が誰か　-1は敵のため
	private int					m_TargetFriendNo;

	// プレイするスキル
	int							m_PlaySkillId;

	// 攻撃を受け止める効果
	private GameObject			m_ShieldSign;
	/// <summary>
	/// Seconds left before the shield sign is hidden; while above zero the hit-effect state does
	/// not end.
	/// </summary>
	private float 				m_ShieldSignDispTime;
	#endregion
}
