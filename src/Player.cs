/*
 * Runs the six party characters of a pusher battle and the combo cycle that ties their attacks
 * together. Awake builds the characters, the pooled sound effects and the passive skill table;
 * Start links the quest data, the attack effects and each character, and Update advances them
 * every frame. Combo count and timer live in the shared quest manager: when the timer runs out,
 * _ComboFinish fixes the count and either starts StartChargeAttackAll in battle or adds progress
 * and sky speed outside it. StartChargeAttackAll visits the slots in order, ticks stun, buff and
 * temptation counters, picks targets against a scratch copy of boss HP and staggers the attacks
 * over time. The revive methods spawn a reborn effect and bring dead cards back.
 */
using UnityEngine;
using System;

//=========================================
// プレイヤークラス
//=========================================
public class Player : MonoBehaviour
{
	//=========================================
	// 定数
	//=========================================
	public const float PLAYER_X_OFFSET = 106.0f;
	public const float PLAYER_Y_OFFSET = -117.0f;
	/// <summary>
	/// Gap between staggered attacks in StartChargeAttackAll: the nth charged character waits
	/// ATTACK_WAIT_TIME*n, so the third one (attackSum 2) starts after 0.2 seconds.
	/// </summary>
	public const float ATTACK_WAIT_TIME = 0.1f;

	// 再生成の名前
	private const string REBORN_OBJECT = "pc_reborn";
	// オブジェクト名
	private const string OBJECT_NAME = "player";
	// ポーズ時のタイプ
	private const int PAUSE_TYPE = 766;
	// ダメージ音SEの数
	private const int DAMAGE_SE_MAX = 5;
	// 被弾音SEの数
	private const int HIT_DAMAGE_SE_MAX = 3;

	//=========================================
	// 定数
	//=========================================
	// 攻撃時の爆発のアニメーション
	public static readonly string[] ATTACK_OUT_EFFECT_SLASH_ANIM_NAME = new string[]
	{
		"uia_atk_out_slash1",
		"uia_atk_out_slash2",
		"uia_atk_out_slash3"
	};
	public static readonly string[] ATTACK_OUT_EFFECT_SPARK_ANIM_NAME = new string[]
	{
		"uia_atk_out_spark1",
		"uia_atk_out_spark2",
		"uia_atk_out_spark3"
	};
	// 攻撃時の爆発のアニメーション
	public static readonly string[] SKILL_OUT_EFFECT_HIT_ANIM_NAME = new string[]
	{
		"uia_skl_atk_hit1",
		"uia_skl_atk_hit2",
		"uia_skl_atk_hit3"
	};
	public static readonly string[] SKILL_OUT_EFFECT_PSN_ANIM_NAME = new string[]
	{
		"uia_skl_atk_psn1",
		"uia_skl_atk_psn2",
		"uia_skl_atk_psn3"
	};
	public static readonly string[] SKILL_OUT_EFFECT_SLASH_ANIM_NAME = new string[]
	{
		"uia_skl_atk_slash1",
		"uia_skl_atk_slash2",
		"uia_skl_atk_slash3"
	};

	//=========================================
	// フィールド
	//=========================================
	// インスタンス
	private static Player m_Instance = null;

	// 連打時のエフェクト
	// アサイン
	public GameObject m_UnderlineEff;

	// キャラのデータ
	private PusherCharacter[] m_Character;
	// スターダストスクイズ　攻撃
	private PusherPlayerSlipAttack m_Slip;
	// 攻撃エフェクトの参照
	private ObnerenAnimation m_AttackIn;
	private ObnerenAnimation m_AttackOut;
	/// <summary>
	/// Pool of DAMAGE_SE_MAX sound objects that Awake creates already stopped; PlayDamageSe replays
	/// them in turn with m_DamageSeIndex, so rapid hits reuse existing objects.
	/// </summary>
	private SoundBase[] m_DamageSe;
	private int m_DamageSeIndex;
	/// <summary>
	/// Same rotation as the damage pool, with HIT_DAMAGE_SE_MAX entries all loaded from the smash
	/// sound.
	/// </summary>
	private SoundBase[] m_HitDamageSe;
	private int m_HitDamageSeIndex;
	// クエストデータ参照
	private QuestManager m_QuestManager;
	// パッシブスキルデータの用意
	private DatabasePassiveSkill[] m_PassiveSkill;

	/// <summary>
	/// Reads through m_QuestManager, which is set in Start, so it is not usable before Start has
	/// run.
	/// </summary>
	public int comboDecideNum
	{
		get
		{
			return m_QuestManager.comboDecideNum;
		}
	}
	public PusherCharacter[] character
	{
		get
		{
			return m_Character;
		}
	}

	/// <summary>
	/// Goes to DataManager on every access rather than to the cached m_QuestManager, so it works
	/// before Start.
	/// </summary>
	public int attackPlayerNo
	{
		get
		{
			return DataManager.Instance().questManager.attackNo;
		}
		set
		{
			DataManager.Instance().questManager.attackNo = value;
		}
	}

	// スターダストスクイズ攻撃
	public PusherPlayerSlipAttack slip
	{
		get
		{
			return m_Slip;
		}
	}
	// 攻撃時のエフェクトの参照
	public ObnerenAnimation attackIn
	{
		get
		{
			return m_AttackIn;
		}
	}
	public ObnerenAnimation attackOut
	{
		get
		{
			return m_AttackOut;
		}
	}
	//パッシブスキルを一括で見れるように配列化
	public DatabasePassiveSkill[] passiveSkill
	{
		get
		{
			return m_PassiveSkill;
		}
	}

	//=========================================
	// メソッド
	//=========================================
	/// <summary>
	/// インスタンスを返す
	/// </summary>
	/// <returns>インスタンス</returns>
	public static Player Instance()
	{
		// Finds the object by name on first use and caches its component; if nothing is found it
		// returns null, and the next call searches again.
		if (m_Instance == null)
		{
			// プレイヤーオブジェクトの取得
			GameObject obj = GameObject.Find(OBJECT_NAME);
			if (obj != null)
			{
				m_Instance = obj.GetComponent<Player>();
			}
		}
		return m_Instance;
	}

	/// <summary>
	/// Awake
	/// </summary>
	private void Awake()
	{
		// スターダストスクイズ攻撃作成
		m_Slip = new PusherPlayerSlipAttack();

		// キャラのデータの作成
		m_Character = new PusherCharacter[6];
		PlayerData playerData = DataManager.Instance().playerData;
		for (int i = 0; i < 6; i++)
		{
			// Each character gets a back-reference to this component and its slot index 0 to 5.
			m_Character[i] = new PusherCharacter(this, i);
		}

		// ダメージ音のクリエイト
		m_DamageSe = new SoundBase[DAMAGE_SE_MAX];
		for(int i=0;i<DAMAGE_SE_MAX;i++)
		{
			int rand = UnityEngine.Random.Range(1,(HIT_DAMAGE_SE_MAX+1));
			string sePath = "sound_se_attack" + rand.ToString("D2");
			// PlaySound creates the sound object, which is stopped at once and has isEndDestroy
			// cleared so it stays alive to be replayed from the pool.
			GameObject soundLoad = SoundCommon.PlaySound(sePath, false);
			m_DamageSe[i] = soundLoad.GetComponent<SoundBase>();
			m_DamageSe[i].isEndDestroy = false;
			m_DamageSe[i].Stop();
		}
		m_DamageSeIndex = 0;

		// 被弾音のクリエイト
		m_HitDamageSe = new SoundBase[HIT_DAMAGE_SE_MAX];
		for(int i=0;i<HIT_DAMAGE_SE_MAX;i++)
		{
			GameObject soundLoad = SoundCommon.PlaySound("sound_se_smash", false);
			m_HitDamageSe[i] = soundLoad.GetComponent<SoundBase>();
			m_HitDamageSe[i].isEndDestroy = false;
			m_HitDamageSe[i].Stop();
		}
		m_HitDamageSeIndex = 0;

		//パッシブスキルを一括で見れるように配列化。無ければNULLが入る
		m_PassiveSkill = new DatabasePassiveSkill[6];
		// The loop index is cast to EEnablePassiveCard; slots with no enabled card stay null, and
		// Counter skips them.
		for(int i = 0; i < m_PassiveSkill.Length; i++){
			CardData cardData = playerData.GetEnablePassiveCard((PlayerData.EEnablePassiveCard)i);
			if(cardData != null){
				m_PassiveSkill[i] = cardData.GetPassiveSkill();
			}
		}
	}

	/// <summary>
	/// Start
	/// </summary>
	private void Start()
	{
		// クエストデータの参照セット
		m_QuestManager = DataManager.Instance().questManager;

		// 画面下UIの参照セット
		UIPlayer.Instance().Init();

		// 攻撃エフェクトアニメの参照のセット
		Transform parentVfx = PusherManager.Instance().panelVfx;
		// 殴り込みエフェクト
		m_AttackIn = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/VFX/atk_pc_in", parentVfx, null).GetComponent<ObnerenAnimation>();
		// 殴りエフェクト
		m_AttackOut = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/VFX/atk_pc_out", parentVfx, null).GetComponent<ObnerenAnimation>();

		// The effects stay hidden until a character plays them.
		m_AttackIn.gameObject.SetActive(false);
		m_AttackOut.gameObject.SetActive(false);

		// The effects get the same pause type that Update checks, so pausing that type freezes
		// them together with the combo timer.
		int pauseType = PAUSE_TYPE;
		m_AttackIn.pauseType = pauseType;
		m_AttackOut.pauseType = pauseType;

		// キャラの各種参照のセット
		for (int i = 0; i < m_Character.Length; i++)
		{
			if (m_Character[i] != null)
			{
				// Runs in Start, after the UI and effect references above exist, which Init may
				// rely on.
				m_Character[i].Init();
			}
		}
	}

	/// <summary>
	/// Update
	/// </summary>
	private void Update()
	{
		// お世話キャラの更新
		for (int i = 0; i < m_Character.Length; i++)
		{
			if (m_Character[i] != null)
			{
				m_Character[i].Update();

				// コイン攻撃演出用のチュートリアル中は攻撃を行わない
				if( PusherManager.Instance().battleTutorial != null ){
					// In the coin-attack-wait tutorial step, the first character with attackCount
					// above 0 ends Update at once: later slots are not updated this frame, and the
					// combo timer and slip attack are skipped.
					if( PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_COIN_ATTACK_WAIT ){
						if( m_Character[i].attackCount > 0 ){
							// 本来は一文字ずつチャカポコしていって、１文字終了したところでこの動作に入るが
							// 自動でチャカポコが行われていないのでここで抜ける
							return;
						}
					}
				}
			}
		}

		//ポーズ中は各種計算を行わない
		if (PauseManager.IsPause(PAUSE_TYPE))
		{
			// The pause check comes after the character loop, so characters keep updating while
			// paused and only the combo timer and slip attack stop.
			return;
		}

		// スタダスト攻撃の更新
		_UpdateCombo();

		// スターダストスクイズ攻撃更新
		m_Slip.Update();
	}

	/// <summary>
	/// コンボ数加算
	/// </summary>
	public void AddCombo()
	{
		// In the coin-attack-wait tutorial step only the first combo counts: comboNum goes 0 to 1,
		// then further calls return early.
		if( PusherManager.Instance().battleTutorial != null ){
			// コイン演出中のコンボ加算はできない
			if( PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_COIN_ATTACK_WAIT ){
				if( m_QuestManager.comboNum > 0 ){
					return;
				}
			}
		}

		m_QuestManager.comboNum++;	//通常コンボ数加算
	}

	/// <summary>
	/// コンボ数加算（通常）
	/// </summary>
	public void AddCombo(int _add)
	{
		if( PusherManager.Instance().battleTutorial != null ){
			// コイン演出中のコンボ加算はできない
			if( PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_COIN_ATTACK_WAIT ){
				if( m_QuestManager.comboNum > 0 ){
					return;
				}
			}
		}

		// From 0 the whole amount is still added, e.g. 0 + 5 gives 5; after that the tutorial
		// check blocks further adds.
		m_QuestManager.comboNum += _add;	//通常コンボ数加算
	}

	/// <summary>
	/// コンボ数取得
	/// </summary>
	public int GetCombo()
	{
		return m_QuestManager.comboNum;
	}

	/// <summary>
	/// コンボ残り時間取得
	/// </summary>
	public float GetComboTime()
	{
		return m_QuestManager.comboTime;
	}

	/// <summary>
	/// コンボ残り時間設定
	/// </summary>
	public void SetComboTime(float time)
	{
		// _UpdateCombo only counts down a positive time, so setting 0 stops the timer without
		// finishing the combo.
		m_QuestManager.comboTime = time;
	}

	/// <summary>
	/// チェインコンボ加算
	/// </summary>
	public void AddChain()
	{
		m_QuestManager.chainNum++;
	}

	/// <summary>
	/// キャラ攻撃
	/// </summary>
	/// <param name="getPlayerNo">プレイヤーの順番</param>
	public void AddAttack(int getPlayerNo, bool isStun=false)
	{
		//自分の担当キャラのみ攻撃
		if (DataManager.Instance().questManager.isBattle){
			// Outside battle the request is dropped.
			m_Character[getPlayerNo].Attack(isStun);
		}
	}

	/// <summary>
	/// カウンター反撃
	/// </summary>
	public void Counter()
	{
		if ( !DataManager.Instance().questManager.isBattle )
		{
			return;
		}

		// Slots are checked in order and only the first counter skill whose roll succeeds fires.
		// Random.Range(0, 100) yields 0 to 99, so param1 30 succeeds on rolls 0 to 29, 30 times in
		// 100. The counter is made by the character at attackPlayerNo, using param2.
		for (int i = 0; i < m_PassiveSkill.Length;i++ )
		{
			if (m_PassiveSkill[i] != null && m_PassiveSkill[i].skillType == PassiveSkillManager.EPassiveSkillType.eSKILL_COUNTER)
			{
				int random = UnityEngine.Random.Range(0, 100);
				if (random < m_PassiveSkill[i].param1)
				{
					m_Character[attackPlayerNo].Counter(m_PassiveSkill[i].param2);
					break;
				}
			}
		}
	}

	/// <summary>
	/// 敵にダメージを与える
	/// </summary>
	/// <param name="damage">ダメージ</param>
	/// <param name="targetNo">対象</param>
	public void AttackDamage(int damage, int targetNo = 0)
	{
		// Applies the damage to the boss's HP, plays both damage UIs for that target, and records
		// the largest single hit so far in the quest data.
		QuestManager questMgr = DataManager.Instance().questManager;
		BossData bossData = DataManager.Instance().bossDataManager.bossDataList[targetNo];
		bossData.SubHp( damage );
		BossManager.Instance().PlayUIEnemyDamage(targetNo);

		UIBoss bossUI = BossManager.Instance().bossUIList[targetNo];
		bossUI.PlayDamage( damage );

		// 最大ダメージの更新
		if (damage > questMgr.damageMax) {
			questMgr.damageMax = damage;
		}
	}

	/// <summary>
	/// キャラが全員待機中なのか
	/// </summary>
	/// <returns>キャラが全員待機中なのか</returns>
	public bool IsAllCharacterWait()
	{
		// Null slots count as waiting, so the result is true when no character is busy.
		for (int i = 0; i < m_Character.Length; i++)
		{
			if (m_Character[i] != null && m_Character[i].IsWait() == false)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// ダメージ音の再生
	/// </summary>
	public void PlayDamageSe()
	{
		// Ring buffer over indices 0 to 4: after index 4 it wraps to 0, so the sixth call replays
		// the first object.
		m_DamageSe[m_DamageSeIndex].Play();
		m_DamageSeIndex++;
		if(m_DamageSeIndex >= DAMAGE_SE_MAX){
			m_DamageSeIndex = 0;
		}
	}

	/// <summary>
	/// 被弾音の再生
	/// </summary>
	public void PlayHitDamageSe()
	{
		m_HitDamageSe[m_HitDamageSeIndex].Play();
		m_HitDamageSeIndex++;
		if(m_HitDamageSeIndex >= HIT_DAMAGE_SE_MAX){
			m_HitDamageSeIndex = 0;
		}
	}

	/// <summary>
	/// 盾防御の音を再生
	/// </summary>
	public void PlayShieldGuardSe()
	{
		// Not pooled; a new sound object is created on each call.
		SoundCommon.PlaySound("sound_se_guard", false);
	}

	/// <summary>
	/// コンボ管理
	/// </summary>
	private void _UpdateCombo()
	{
		// During the coin-attack-wait tutorial step the combo is finished and the timer zeroed on
		// every frame.
		if( PusherManager.Instance().battleTutorial != null ){
			if( PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_COIN_ATTACK_WAIT ){
				// コイン攻撃チャカポコ演出中は常にコンボを切る
				_ComboFinish();
				m_QuestManager.comboTime = 0.0f;

				return;
			}
		}
		// コンボ時間の更新
		if (m_QuestManager.comboTime > 0.0f)
		{
			// Counts down by frame time. For example, 0.05 with frames of 0.016 leaves 0.002 after
			// three frames and goes below zero on the fourth, which finishes the combo.
			m_QuestManager.comboTime -= Time.deltaTime;
			if (m_QuestManager.comboTime <= 0.0f)
			{
				// 時間切れでコンボを確定する
				_ComboFinish();

				m_QuestManager.comboTime = 0.0f;
			}
		}
	}

	/// <summary>
	/// コンボが終了した時の処理
	/// </summary>
	private void _ComboFinish()
	{
		//コンボの確定処理を行う
		m_QuestManager.comboDecideNum = m_QuestManager.comboNum;	//通常コンボ

		//更新された場合最大コンボ内容を更新する。
		if (m_QuestManager.comboDecideNum > m_QuestManager.comboMax)
		{
			// comboMax keeps the best finished combo of the quest.
			m_QuestManager.comboMax = m_QuestManager.comboDecideNum;
		}

		// 25コンボ以上でボーナスジェムを追加しておく
		ComboBonusBattleFinishDrop();

		//コンボカウンターリセット処理
		m_QuestManager.comboNum = 0;
		m_QuestManager.chainNum = 0;


		// From here the code uses comboDecideNum, because comboNum has just been zeroed.
		if (m_QuestManager.isBattle)
		{
			// バトル中コンボの与ダメージカウントをリセットする
			for (int i = 0; i < m_QuestManager.damageComboTotal.Length; i++) {
				// Per-enemy combo damage totals are cleared before the new round of attacks
				// starts.
				m_QuestManager.damageComboTotal[i] = 0;
			}

			// 全員で攻撃する
			StartChargeAttackAll();
		}else{	//バトル中で無ければ加速処理と進行度の増加を行う

			// プログレスバーの増加
			m_QuestManager.AddProgress(m_QuestManager.comboDecideNum);

			// 加速度変更
			Sky.EScrollSpeed speed = Sky.EScrollSpeed.eSCROLL_SPEED_S;
			// Thresholds: 0 to 10 keeps S, 11 to 21 gives M, 22 or more gives L; for example, a
			// combo of 15 selects M.
			if (m_QuestManager.comboDecideNum >= 22)
			{
				speed = Sky.EScrollSpeed.eSCROLL_SPEED_L;
			}
			else if (m_QuestManager.comboDecideNum >= 11)
			{
				speed = Sky.EScrollSpeed.eSCROLL_SPEED_M;
			}
			Sky.Instance().Speedup(speed);
		}
	}

	/// <summary>
	/// Reads comboNum, so _ComboFinish calls it before zeroing the count; 25 or more drops one
	/// bonus gem and 24 drops none.
	/// </summary>
	public void ComboBonusBattleFinishDrop()
	{
		if (m_QuestManager.comboNum >= 25) {
			//25コンボ以上ならジェムを一つ落とす
			DropBoxObject.Instance().AddBonusJem (1);
		}
	}

	/// <summary>
	/// Shows the accumulated combo damage for one enemy, if any, then clears it; outside battle it
	/// does nothing.
	/// </summary>
	public void ComboDamageBattleFinish(int enemyNo)
	{
		if (m_QuestManager.isBattle)
		{
			if (m_QuestManager.damageComboTotal[enemyNo] > 0 ) {
				// ダメージ表示
				BossManager.Instance().bossUIList[enemyNo].PlayDamage(m_QuestManager.damageComboTotal[enemyNo]);
			}
			m_QuestManager.damageComboTotal[enemyNo] = 0;
		}
	}

	/// <summary>
	/// 全員同時攻撃開始(選択中の敵が倒れたら次の敵を対象にする)
	/// </summary>
	public void StartChargeAttackAll()
	{
		// Counts charged characters in slot order and serves both as the stagger multiplier and as
		// the flag for the boss turn step at the end.
		int attackSum = 0;
		PlayerData playerData = DataManager.Instance().playerData;
		BossDataManager bossDataMgr = DataManager.Instance().bossDataManager;

		int bossDataCount = bossDataMgr.bossDataList.Count;
		// Predicted damage is taken from this copy, so real boss HP is untouched while targets are
		// chosen.
		int[] attackTargetBossHpTemp = new int[bossDataCount];	// 一時的なHPを入れておくもの

		// 現在のターゲットIDを受け取っておく
		int bossTargetNumTemp =  DataManager.Instance().bossDataManager.targetNo;
		// An out-of-range target ends the call before any stun, charge or boss counter is touched.
		if (0 > bossTargetNumTemp || bossTargetNumTemp >= bossDataCount) {
			return;
		}


		for (int i = 0; i < bossDataCount; i++)
		{
			attackTargetBossHpTemp[i] = bossDataMgr.bossDataList[i].hp;

			// この一連の攻撃での攻撃数を消去する
			playerData.attackTargetNum[i] = 0;
		}

		//仲間全員の攻撃を、攻撃間隔ATTACK_WAIT_TIMEで一人ずつターゲットを選びながら行っていく
		for (int i = 0; i < 6; i++)
		{
			//スタンターンを減算する
			int stunTurnBefore = playerData.GetStunTurns(i);
			// Stun ticks down for every slot on each call, whether or not that character has a
			// charge.
			playerData.SubStunTurns(i, 1);
			int stunTurnAfter = playerData.GetStunTurns(i);

			// 以前はスタンしていたのに、スタンが切れたときにはエフェクトを止める
			if (stunTurnBefore > 0 && stunTurnAfter <= 0) {
				m_Character[i].StopStunUI();
			}

			// 攻撃が溜まっていてスタンしていない場合のみ攻撃
			if (m_QuestManager.GetAttackChargeNum(i) > 0) {
				if (!playerData.IsStun(i))
				{

					if (m_Character[i] != null)
					{
						// 魅了状態なら対象選択をしない
						if (playerData.IsTemptation(i))
						{
						}else{
							// 選択されている対象が生きていればダメージを仮計算、死んでいたら次の対象を探す
							if (attackTargetBossHpTemp[bossTargetNumTemp] > 0)
							{
								// Later characters see the reduced HP. For example, with two
								// bosses and target 0 at 100, a first hit predicted at 120 leaves
								// -20; the next character takes the else branch and moves to boss
								// 1 if it is alive. No prediction is subtracted for that character
								// in this pass.
								attackTargetBossHpTemp[bossTargetNumTemp] -= m_Character[i].PreCalcEnemyDamage(bossTargetNumTemp, m_QuestManager.GetChargeAttackValue(i), playerData.attackTargetNum[bossTargetNumTemp]);
							}
							else
							{
								// 攻撃対象を切り替えます(攻撃対象のモンスターが死んでいた場合のみ変更する)
								switch( bossDataMgr.teamType ){
								// Two-boss teams prefer boss 0, then boss 1; if both are down the
								// target stays unchanged.
								case BossDataManager.ETeamType.eTEAM_TYPE_TWO:
									if( bossTargetNumTemp != 0 && attackTargetBossHpTemp[0] > 0 ){ 
										bossTargetNumTemp = 0; // 0番が生きていればそちらへ
									}
									else if( attackTargetBossHpTemp[1] > 0 ){ 
										bossTargetNumTemp = 1; // 1番が生きていればそちらへ
									}
									break;
								// Three-boss teams try boss 0, then boss 2, then boss 1, each only
								// when it is not already the target.
								case BossDataManager.ETeamType.eTEAM_TYPE_THREE:
									if( bossTargetNumTemp != 0 && attackTargetBossHpTemp[0] > 0 ){ 
										bossTargetNumTemp = 0; // 0番が生きていればそちらへ
									}
									else if( bossTargetNumTemp != 2 && attackTargetBossHpTemp[2] > 0 ){ 
										bossTargetNumTemp = 2; // 2番が生きていればそちらへ
									}
									else if( bossTargetNumTemp != 1 && attackTargetBossHpTemp[1] > 0 ){ 
										bossTargetNumTemp = 1; // 1番が生きていればそちらへ
									}
									break;
								}
							}

							//魅了ではないので死んでる可能性が有る
							// 同時攻撃支援で使う用に最大数を記録してはおく
							playerData.attackTargetNum[bossTargetNumTemp] += 1;
						}

						// 攻撃力アップバフ値の取得及び攻撃力アップの効果を切る
						int attackUp = 0;
						// Each attack uses up one attack-up entry, and the buff effect stops once
						// none remain.
						if( playerData.IsAttackUp( i ) ){
							attackUp = playerData.GetAttackUp( i );
							playerData.SubAttackUpList( i );
							if( playerData.GetAttackUpNum( i ) <= 0 ){
								character[i].StopAttackUpEffect();
							}
						}

						// A tempted character attacks with count 1 and target -1, and its
						// temptation turns tick down by one.
						if( playerData.IsTemptation(i) ){
							// 攻撃する
							m_Character[i].AddChargeAttack(1, -1, ATTACK_WAIT_TIME*attackSum, attackUp );

							playerData.temptationNum[i]--;		//魅了中のターンを減少
							if( playerData.temptationNum[i] <= 0 ){
								character[i].StopTemptationEffect();
							}
						}else{
							// 攻撃する
							m_Character[i].AddChargeAttack( playerData.attackTargetNum[bossTargetNumTemp], bossTargetNumTemp, ATTACK_WAIT_TIME*attackSum, attackUp );
						}
					}
				}
				// This sits outside the stun check, so stunned characters with a charge also take
				// a delay slot.
				attackSum++;
			}

			// Runs for every slot, charged or not, so all charge buttons are reset.
			if ( m_Character[i] != null) {
				// ここで活性化してたボタンを戻してます。
				m_Character[i].StopChargeAttackUI();
			}

			// Charge values are cleared for every slot, including stunned ones whose charge went
			// unused.
			m_QuestManager.ClearChargeAttackValue (i);	//攻撃可能値を減らす
			m_QuestManager.ClearAttackChargeNum (i);	//充填された攻撃値を0にする
		}

		// 一人でも攻撃していたら味方の行動終了のカウントを処理する
		if (attackSum > 0) {
			// Boss turn counters advance only when at least one character had a charge this round.
			for (int i = 0; i < bossDataCount; i++) {
				// Skips indices that the UI list does not cover, so both lists can be read safely
				// below.
				if (i >= bossDataMgr.bossDataList.Count || i >= BossManager.Instance ().bossUIList.Count) {
					continue;
				}
				BossData bossData = bossDataMgr.bossDataList[i];
				UIBoss bossUI = BossManager.Instance ().bossUIList [i];

				// 死んでいる奴はスキップ
				if (bossData.IsDead ()) {
					continue;
				}

				// 状態異常ガードターン減算
				if (bossData.statusShieldNum > 0) {
					// The status shield wears off by one per round; at zero the icon is hidden,
					// otherwise it shows the remaining count.
					bossData.statusShieldNum--;
					if (bossData.statusShieldNum <= 0) {
						bossUI.SetStatusShieldVisible (false);
					} else {
						bossUI.SetStatusShieldVisible (true, bossData.statusShieldNum);
					}
				}

				// スキル使用ターン加算
				for (int j = 0; j < 3; j++) {
					// Each of the three skill counters grows by one per round for every boss that
					// is still alive.
					bossData.skillNeedTurn [j]++;
				}
			}
		}
	}


	/// <summary>
	/// 指定キャラを救急車で復活させる
	/// </summary>
	/// <param name="playerNo">対象キャラ</param>
	public void ReviveByAmbulance( int playerNo )
	{
		// 復活エフェクトアニメの参照のセット
		Transform parentVfx = PusherManager.Instance().panelVfx;
		ObnerenAnimation attackRebirth = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/VFX/pc_reborn", parentVfx, null).GetComponent<ObnerenAnimation>();

		// 対象以外を非表示に
		for (int i = 0; i < 6; i++){
			if (i != playerNo ){
				// The effect prefab holds pc1_top to pc6_top children, named from the 0-based slot
				// plus one; all but the revived slot are hidden.
				GameObject root = attackRebirth.gameObject.transform.FindChild( "pc"+(i+1).ToString()+"_top" ).gameObject;
				if( root != null ){
					root.SetActive( false );
				}
			}
		}

		attackRebirth.PlayOwn(true);
		attackRebirth.SetOwnDestroy();

		PlayerData playerData = DataManager.Instance().playerData;
		// character[] is indexed by slot, while IsDead and HpRecover take the deck position mapped
		// from that slot.
		DeckData.EPositionType pos = playerData.activeCardPosition[playerNo];
		if( DataManager.Instance().playerData.IsDead((int)pos) ){
			// 全回復させて
			DataManager.Instance().playerData.HpRecover((int)pos);
			character[playerNo].CardReborn();
		}
	}

	/// <summary>
	/// 全キャラを復活させる
	/// </summary>
	public void ReviveByCrown(  )
	{
		// 復活エフェクトアニメの参照のセット
		Transform parentVfx = PusherManager.Instance().panelVfx;
		ObnerenAnimation attackRebirth = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/VFX/pc_reborn", parentVfx, null).GetComponent<ObnerenAnimation>();
		attackRebirth.PlayOwn(true);
		attackRebirth.SetOwnDestroy();

		// お世話キャラ全てを復活させる
		PlayerData playerData = DataManager.Instance().playerData;
		for (int i = 0; i < 6; i++)
		{
			DeckData.EPositionType type = playerData.activeCardPosition[i]; 
			if( DataManager.Instance().playerData.IsDead((int)type) ){
				Instance().character[i].CardReborn();
			}
		}
		// Recovery runs after the loop, so the IsDead checks above see the state from before any
		// HP is restored.
		playerData.HpAllRecover();
	}


	/// <summary>
	/// パッシブスキルカードのデータの順番を戻す
	/// </summary>
	public void ResetPassiveCardPosition()
	{
		PlayerData playerData = DataManager.Instance().playerData;
		// お世話キャラ以外を順番に戻しておく
		for (int i = 6; i < 10; i++)
		{
			// For slots 6 to 9, a slot holding another position is swapped with the slot that
			// holds its own number. With a cycle 6→7, 7→8, 8→6, step i=6 swaps with slot 8, giving
			// [6]=6 and [8]=7; step i=7 swaps with slot 8, leaving every slot at its own position.
			DeckData.EPositionType pos1 = playerData.activeCardPosition[i];
			if ((int)pos1 != i)
			{
				// スワップ対象番号が見つからない時は-1のまま
				int swapNo = -1;
				for (int j = 6; j < 10; j++)
				{
					// カード入れ替わってたら
					if ((int)playerData.activeCardPosition[j] == i)
					{
						// 入れ替わった先をスワップ先に
						swapNo = j;
						break;
					}
				}

				// If the position is not found in slots 6 to 9, the entry is left as it is.
				if( swapNo >= 0 ){
					// カードを入れ替える
					playerData.activeCardPosition[i] = playerData.activeCardPosition[swapNo];
					playerData.activeCardPosition[swapNo] = pos1;
				}
			}
		}
	}

	#region //バトルでスキルを使ったときの時間更新用メソッド
	/// <summary>
	/// Returns the first positive skill frame time in slot order, or 0 when no character has one.
	/// </summary>
	public float GetSkillFrameAnimationTime(){
		float result = 0;
		for(int i = 0; i < 6; i++){
			if(character[i].GetSkillFrameAnimationTime() > 0.0f){
				result = character[i].GetSkillFrameAnimationTime();
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// The same time is written to all six characters so their skill frames stay in step.
	/// </summary>
	public void SetSkillFrameAnimationTime(float animationFrame){
		for(int i = 0; i < 6; i++){
			character[i].SetSkillFrameAnimationTime(animationFrame);
		}
	}
	#endregion


	// お世話キャラのスワップ可能かのチェック
	public bool IsChangeCharacterEnable()
	{
		bool result = true;

		PlayerData playerData = DataManager.Instance().playerData;

		// パッシブスキルキャラが全員死んでるかのチェック
		// 生きてる奴が居た時点で0以上になる
		int enableNo = -1;
		// Checks only slots 6 to 9; the swap is allowed as soon as one of those cards is alive.
		for (int i = 6; i < 10; i++)
		{
			if( playerData.IsDead((int)playerData.activeCardPosition[i]) == false ){
				enableNo = i;
				break;
			}
		}

		// 交代可能パッシブスキルキャラが居ない
		if( enableNo < 0 ){
			result = false;
		}
		return result;
	}
}
