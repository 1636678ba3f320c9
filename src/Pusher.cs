/*
 * Moves the coin table's pusher back and forth along z every physics step, following a sine of the
 * shared pusherFrame counter, and changes stroke length and speed for long, half-long, short, slow
 * and speed-up skills at fixed points of that wave. The public Set methods only write flags,
 * counters and states into PlayerData and BossDataManager; _UpdatePusher reads them and applies
 * each change at the next suitable phase crossing. It also scales the friction of the pusher's box
 * collider and the table floor's mesh collider. It fades and scrolls two effect objects made in
 * Start, one on the floor and one on the pusher. Awake must run before Start, and Start must run
 * before any Set method that touches the effect objects or the friction materials.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class Pusher : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		// The table is found first because the floor lookup below needs it, and every position
		// computed in _UpdatePusher takes its x and y from it.
		m_Table = GameObject.Find("table");
		
		// Looks up the object named by OBJECT_NAME, the same name Instance() searches for, so the
		// pusher effect can be parented under it.
		m_Pusher = GameObject.Find(OBJECT_NAME).gameObject;
		m_Floor = m_Table.transform.Find("floor").gameObject;
		
		// スキル管理オブジェ生成
		m_Obj_Floor = Instantiate(LoadAssetBundle.Load("model/prefab/skill/skill_floor01")) as GameObject;
		m_Obj_Pusher = Instantiate(LoadAssetBundle.Load("model/prefab/skill/skill_pusher01")) as GameObject;

		// Two textures are loaded once and swapped by the effect methods: m_ActiveTex for player
		// skills (SetFrictionDown, SetPusherEffect(true)) and m_BossTex for boss states
		// (SetFrictionUp, SetPusherEffect(false)).
		m_BossTex = LoadAssetBundle.Load("model/texture/skill_floor02") as Texture;
		m_ActiveTex = LoadAssetBundle.Load("model/texture/skill_floor01") as Texture;

		// Both effect objects carry a FloorBase whose changeColorTime, scrollTime and
		// changeColor_* values set the fade length, scroll period and target tint of their effect.
		m_FloorBase = m_Obj_Floor.GetComponent<FloorBase>();
		m_PusherBase = m_Obj_Pusher.GetComponent<FloorBase>();

		// 親子づけ
		m_Obj_Floor.transform.parent = m_Table.transform;
		// Parenting makes the pusher effect travel with the pusher as it moves, and keeps the
		// floor effect under the table.
		m_Obj_Pusher.transform.parent = m_Pusher.transform;

		// 座標をセットする
		m_Obj_Floor.transform.position = m_Table.transform.localPosition;
		m_Obj_Pusher.transform.position = m_Pusher.transform.localPosition;

		// The tint starts black, the same value the fade-in channels start from. Both effects are
		// then hidden until a skill shows them.
		m_SetColor = new Color(0.0f, 0.0f, 0.0f);
		m_Obj_Floor.renderer.material.SetColor("_TintColor", m_SetColor);
		m_Obj_Pusher.renderer.material.SetColor("_TintColor", m_SetColor);

		// 消しておく
		m_Obj_Floor.SetActive(false);
		m_Obj_Pusher.SetActive(false);

		// Must run after m_Floor is found above, because it reads the floor's mesh collider. It
		// records the base friction values that every later scaling multiplies.
		_InitStateFrictionDown();
		
		// One step runs here so the pusher starts at the position for the current pusherFrame, not
		// at its scene position. That step needs m_Table, found above.
		_UpdatePusher();
		// The transform is also set directly, because Rigidbody.MovePosition only takes effect in
		// the next physics step.
		transform.position = m_NowPos;
		
		// Boss pusher and friction states may already be PLAY when this object starts or is reset,
		// so their effects are shown again here. SetEffect repeats the same checks for outside
		// callers.
		if( DataManager.Instance().bossDataManager.shortPusherState == BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_PLAY ||
			 DataManager.Instance().bossDataManager.slowPusherState == BossDataManager.ESlowPusherState.eSLOW_PUSHER_STATE_PLAY )
		{
			SetPusherEffect(false);
		}

		if( DataManager.Instance().bossDataManager.frictionState == BossDataManager.EFrictionState.eFRICTION_STATE_PLAY )
		{
			// 摩擦
			SetFrictionUp(12.0f);
		}
	}
	
	/// <summary>
	/// Awake runs before Start, so the base position is taken from the scene placement before Start
	/// moves the pusher. m_BasePos.z stays the centre of every stroke.
	/// </summary>
	protected void Awake()
	{
		m_Table = null;
		m_Floor = null;
		
		m_BasePos = transform.position;
		m_NowPos = transform.position;
		
		m_OldSin = 0.0f;
		m_PusherPhysicMaterial = null;
		m_FloorPhysicMaterial = null;
		m_PusherDynamicFrictionInit= 0.0f;
		m_PusherStaticFritionInit= 0.0f;
		m_PusherDynamicFriction2Init= 0.0f;
		m_PusherStaticFriction2Init= 0.0f;
		m_FloorDynamicFrictionInit= 0.0f;
		m_FloorStaticFrictionInit= 0.0f;
		m_FloorDynamicFriction2Init= 0.0f;
		m_FloorStaticFriction2Init= 0.0f;
		
		// All skill state, counters and pusherFrame live in PlayerData and BossDataManager. This
		// component keeps no phase of its own apart from m_OldSin and m_OldCos.
		m_PlayerData = DataManager.Instance().playerData;
		m_BossDataManager = DataManager.Instance().bossDataManager;

		// スキル管理オブジェ
		m_Obj_Floor		= null;
		m_Obj_Pusher	= null;
	}
	
	void Update()
	{				
		// The pause check skips the whole friction update, so the friction timer and the floor
		// fade stop while paused.
		if(PauseManager.IsPause(PauseManager.PriNo.slide)) return;
		
		_UpdateFrictionDown();
	}
	
	/**
	 * 物理演算
	 */
	void FixedUpdate()
	{
		// While paused, pusherFrame does not advance and MovePosition is not called, so the pusher
		// holds still mid-stroke.
		if(PauseManager.IsPause(PauseManager.PriNo.slide)) return;
		
		_UpdatePusher();
	}
	
	protected void OnDestroy()
	{
		// Clearing the cached static lets Instance() search again for a new pusher object.
		m_Instance = null;
		// 念の為戻す
		_SetFriction();
	}
	
	/**
	 * 初期化
	 */
	public void Reset()
	{
		// Rebases the stroke on the current position and zeroes the stored phase values. The
		// upward sine and cosine crossings need a negative previous value, so neither can fire on
		// the first step after Start runs again.
		m_BasePos = transform.position;
		m_NowPos = transform.position;
		
		m_OldSin = 0.0f;
		m_OldCos = 0.0f;

		// Calls Start again, which repeats its lookups, the effect set-up and the friction
		// capture.
		Start();
	}

	/// <summary>
	/// Shows the boss effects for states already in PLAY. The argument false selects m_BossTex, and
	/// 12 is the friction multiplier used with Maximum combine.
	/// </summary>
	public void SetEffect()
	{
		//スローかショートの場合はエフェクトを出す
		BossDataManager bossData =  DataManager.Instance().bossDataManager;
		if( bossData.shortPusherState == BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_PLAY ||
		    bossData.slowPusherState == BossDataManager.ESlowPusherState.eSLOW_PUSHER_STATE_PLAY )
		{
			SetPusherEffect(false);
		}

		//摩擦
		if( bossData.frictionState == BossDataManager.EFrictionState.eFRICTION_STATE_PLAY )
		{
			SetFrictionUp(12.0f);
		}
	}

	/**
	 * ロングプッシャー
	 */
	public void SetLong()
	{
		// ショートプッシャーが動いていたら、終わりのタイミングを作る
		if( m_BossDataManager.shortPusherState == BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_PLAY ||
			m_BossDataManager.shortPusherState == BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_WAIT)
		{
			// A running or waiting short is sent to END_WAIT so it ends at the pusher's rearmost
			// point. _UpdatePusher will not start the long stroke while short is in END_WAIT.
			m_BossDataManager.shortPusherState = BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_END_WAIT;
		}

		// The long stroke is only queued here; it starts at the next upward zero crossing of the
		// sine. longPusherNum counts the strokes left, and each one decrements it when it ends.
		m_PlayerData.isWaitLongPusher = true;
		m_PlayerData.longPusherNum++;
	}

	/**
	 * ロングプッシャー (2分の1の引数を足す)
	 */
	public void SetHalfLong(int num)
	{
		// ショートプッシャーが動いていたら、終わりのタイミングを作る
		if( m_BossDataManager.shortPusherState == BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_PLAY ||
			m_BossDataManager.shortPusherState == BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_WAIT)
		{
			m_BossDataManager.shortPusherState = BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_END_WAIT;
		}

		// Half-long strokes are counted, not flagged. Each upward zero crossing uses one, but only
		// when no long stroke is waiting, because a waiting long takes priority.
		m_PlayerData.halfLongPusherNum += num;
	}
	
	/**
	 * ショート化
	 */
	public void SetShort()
	{
		// ハーフがあったら消しておく
		if( m_PlayerData.halfLongPusherNum != 0 )
		{
			// Setting a short drops every queued half-long stroke; a queued long stroke is kept.
			m_PlayerData.halfLongPusherNum = 0;
		}
		// WAIT holds until the next rearmost point, where _UpdatePusher switches it to PLAY and
		// shortens the stroke.
		m_BossDataManager.shortPusherState = BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_WAIT;
	}
	
	/**
	 * 速度変更
	 */
	public void SetHighSpeed(float speed, float time)
	{
		//スローが動いていたら終了する
		if( m_BossDataManager.slowPusherState == BossDataManager.ESlowPusherState.eSLOW_PUSHER_STATE_PLAY )
		{
			// Setting slow to NONE stops the half-speed check in _UpdatePusher, and the pusher
			// effect starts fading out over its changeColorTime.
			m_BossDataManager.slowPusherState = BossDataManager.ESlowPusherState.eSLOW_PUSHER_STATE_NONE;
			
			m_PusherEffectTime = m_PusherBase.changeColorTime;
			m_PusherEffectOut = true;
		}

		SpeedUp(speed, time);
	}

	/// <summary>
	/// speed scales Time.deltaTime in _UpdatePusher. time is a countdown in seconds, after which
	/// the scale returns to 1; a time of 0 or less is never counted down, so the scale stays until
	/// changed. For example, SpeedUp(2, 5) doubles the stroke rate for five seconds.
	/// </summary>
	public void SpeedUp(float speed, float time)
	{
		m_PlayerData.pusherSpeedScale		= speed;
		m_PlayerData.pusherSpeedChangeTime	= time;
	}

	/// <summary>
	/// distanceScele multiplies the stroke amplitude of 1.25, and timeScale multiplies how fast
	/// pusherFrame advances. For example, (6, 1/3) gives a stroke of ±7.5 that takes three times as
	/// long.
	/// </summary>
	public void DistanceUp(float distanceScele, float timeScale)
	{
		m_PlayerData.pusherDistanceScale		= distanceScele;
		m_PlayerData.pusherDistanceTimeScale	= timeScale;
	}
	
	/**
	 * プッシャー
	 */
	private void _UpdatePusher()
	{
		// This is the phase advance before the distance time scale is applied. Inside FixedUpdate,
		// Time.deltaTime is the fixed step, so at speed 1 and time scale 1 pusherFrame grows by
		// one fixed step per call.
		float deltatime = Time.deltaTime * m_PlayerData.pusherSpeedScale;
		
		// The phase is 1.7 × pusherFrame, so one full stroke takes 2π/1.7 ≈ 3.7 units of
		// pusherFrame, about 3.7 s at scale 1. Sine gives the position. Cosine crossing zero
		// upward marks phase 3π/2, where sine is −1 and the pusher is at its rearmost point.
		float nowSin = Mathf.Sin(1.7f * m_PlayerData.pusherFrame);
		float nowCos = Mathf.Cos(1.7f * m_PlayerData.pusherFrame);
		
		
// 位置修正
		Vector3 diffPos    = Vector3.zero;
		
		// ロングプッシャーのとき
		if(m_OldSin < 0.0f && nowSin >= 0.0f)
		{
			// The upward sine crossing is where the pusher passes its base z heading forward.
			// diffPos.z is 0 there for any amplitude, so switching to a long or half-long scale
			// here causes no jump.
			Transform coins = GameObject.Find("coins").transform;
			if( m_BossDataManager.shortPusherState != BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_END_WAIT )
			{
				if( m_PlayerData.isWaitLongPusher )
				{
					// A waiting long stroke wins over half-long. It sets amplitude 6 (±7.5) and
					// time scale 1/3, so one long stroke lasts about 11.1 s at speed 1.
					m_PlayerData.isWaitLongPusher = false;
					m_PlayerData.isUseLongPusher = true;
					
					DistanceUp( 6.0f, 1.0f / 3.0f );

					// Each child of the object named coins gets a small upward force; AddForce
					// also wakes a sleeping rigidbody.
					for(int i = 0; i < coins.childCount; i++)
					{
						coins.GetChild(i).rigidbody.AddForce(new Vector3(0.0f, 0.1f, 0.0f) );
					}
				}
				else if( m_PlayerData.halfLongPusherNum > 0 )
				{
					// One queued half stroke is used. Amplitude 2 (±2.5) with time scale 0.5 gives
					// a stroke of about 7.4 s at speed 1.
					m_PlayerData.halfLongPusherNum--;
					m_PlayerData.isUseHalfLongPusher = true;

					DistanceUp( 2.0f, 0.5f );
					
					for(int i = 0; i < coins.childCount; i++)
					{
						coins.GetChild(i).rigidbody.AddForce(new Vector3(0.0f, 0.1f, 0.0f) );
					}
				}

				if( m_PlayerData.isUseLongPusher ||
				   m_PlayerData.isUseHalfLongPusher )
				{
					// The approach sound starts at most once per stroke. The hit sound below
					// destroys it and clears the field, so the next stroke can start it again.
					if(m_SoundLongPusher == null)
					{
						m_SoundLongPusher = SoundCommon.PlaySound(SE_LONG_PUSHER, false);
						
						SoundBase sConpornent   = m_SoundLongPusher.GetComponent<SoundBase>();
						sConpornent.Play();
					}
				}
			}
		}
		// At the rearmost point a waiting short becomes PLAY. Time scale 1.5 shortens the period
		// to about 2.5 s at speed 1; the short formula does not read the distance scale of 0.2.
		if( m_OldCos < 0.0f && nowCos >= 0.0f && m_BossDataManager.shortPusherState == BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_WAIT)
		{
			m_BossDataManager.shortPusherState = BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_PLAY;
			DistanceUp( 0.2f, 1.5f );
			
			//スローが動いてないならスピードを初期化する
			if( m_BossDataManager.slowPusherState == BossDataManager.ESlowPusherState.eSLOW_PUSHER_STATE_NONE )
			{
				// Speed is reset only when no slow is running, so a slow's half speed survives the
				// switch to short.
				SpeedUp(1.0f, 0.0f);
			}
		}

		//タイミング(プッシャーの動き始め)
		if( m_BossDataManager.shortPusherState == BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_PLAY ||
		    m_BossDataManager.shortPusherState == BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_END_WAIT )
		{

			// During a short, a half-long stroke already in use keeps the half-long formula;
			// otherwise the short formula below is used.
			if( DataManager.Instance().playerData.isUseHalfLongPusher )
			{
				//ハーフロング
				diffPos.z  = 1.25f * m_PlayerData.pusherDistanceScale * nowSin;
				m_PlayerData.pusherFrame += deltatime * m_PlayerData.pusherDistanceTimeScale;
			}
			else
			{
				// Short stroke: 0.6·sin − 0.4 runs from −1.0 to 0.2, so z runs from −1.25 to 0.25.
				// At the rearmost point sin is −1 and z is −1.25, the same as the normal stroke at
				// scale 1, which is why short starts and ends there.
				float distanceScale = 0.6f * nowSin - 0.4f;
				diffPos.z  = 1.25f * distanceScale;
				m_PlayerData.pusherFrame += deltatime * m_PlayerData.pusherDistanceTimeScale;
			}
		}
		//問題文が出たらスピードを半分にする
		if( m_BossDataManager.slowPusherState == BossDataManager.ESlowPusherState.eSLOW_PUSHER_STATE_PLAY &&
		    m_PlayerData.pusherSpeedScale != 0.5f && m_PlayerData.pusherSpeedChangeTime != 0.0f)
		{
			// Half speed is applied with no countdown, so it stays until SpeedUp or SetHighSpeed
			// changes it. The condition fires only while a timed speed change is pending and the
			// scale is not already 0.5.
			Instance().SpeedUp(0.5f, 0.0f);
		}
		if( m_BossDataManager.shortPusherState != BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_PLAY &&
		    m_BossDataManager.shortPusherState != BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_END_WAIT )
		{
			//タイミング(プッシャー使ってない時は動いている)
		
			diffPos.z  = 1.25f * m_PlayerData.pusherDistanceScale * nowSin;
			// Normal stroke: z = 1.25 × pusherDistanceScale × sin. At scale 1 the pusher swings
			// from −1.25 to 1.25 about m_BasePos.z.
			m_PlayerData.pusherFrame += deltatime * m_PlayerData.pusherDistanceTimeScale;

			//値が入ってなかったら自動で入れる
			if( m_PlayerData.pusherDistanceScale < 1.0f ) 
			{
				// A distance scale below 1, such as the 0.2 left from a short, is replaced by the
				// value for the stroke in use: 6 for long, 2 for half-long, otherwise 1. diffPos
				// is already computed, so the new value takes effect on the next step.
				m_PlayerData.pusherDistanceScale = 1.0f;
				//ロングの時
				if( m_PlayerData.isUseLongPusher )
				{
					m_PlayerData.pusherDistanceScale = 6.0f;
				}
				//ハーフの時
				else if( m_PlayerData.isUseHalfLongPusher )
				{
					m_PlayerData.pusherDistanceScale = 2.0f;
				}
			}
			if( m_PlayerData.pusherDistanceTimeScale <= 0.0f ) 
			{
				// A zero or negative time scale would freeze pusherFrame, so it is restored the
				// same way: 1/3 for long, 0.5 for half-long, otherwise 1.
				m_PlayerData.pusherDistanceTimeScale = 1.0f;
				//ロングの時
				if( m_PlayerData.isUseLongPusher )
				{
					m_PlayerData.pusherDistanceTimeScale = 1.0f / 3.0f;
				}
				//ハーフの時
				else if(m_PlayerData.isUseHalfLongPusher)
				{
					m_PlayerData.pusherDistanceTimeScale = 0.5f;
				}
			}
		}
		// 100π is 50 full periods of the 1.7 phase. Subtracting 100π/1.7 from pusherFrame leaves
		// sine and cosine unchanged while keeping the float small.
		if( m_PlayerData.pusherFrame * 1.7f >= Mathf.PI * 100.0f)
		{
			m_PlayerData.pusherFrame -= Mathf.PI * 100.0f / 1.7f;
		}

		// x and y follow the table on every step. Only z moves, around the base z set in Awake or
		// Reset.
		Vector3 nowPos = new Vector3(m_Table.transform.position.x, m_Table.transform.position.y, m_BasePos.z) + diffPos;
		m_NowPos = nowPos;
		// MovePosition moves the rigidbody within the physics step instead of setting the
		// transform directly.
		rigidbody.MovePosition(nowPos);
		
		
		// 動作音
		if(m_PlayerData.isUseLongPusher  || m_PlayerData.isUseHalfLongPusher)
		{
			// The hit sound plays once near the front of a long or half-long stroke, while sine is
			// still rising and above 0.9, about 0.45 rad before the peak. The approach sound is
			// stopped at that moment.
			if(m_OldSin > 0.0f && nowSin > 0.0f && nowSin > m_OldSin && nowSin > 0.9f &&  m_SoundHitLongPusher == null)
			{
				m_SoundHitLongPusher = SoundCommon.PlaySound(SE_HIT_LONG_PUSHER, false);
				
				SoundBase sConpornent   = m_SoundHitLongPusher.GetComponent<SoundBase>();
				sConpornent.Play();
				
				GameObject.Destroy(m_SoundLongPusher);
				m_SoundLongPusher = null;
			}
		}
		// The downward sine crossing, where the pusher passes base z heading back, ends a long or
		// half-long stroke. Amplitude 1 is restored where z is 0, so there is no jump.
		if(m_OldSin >= 0.0f  && nowSin < 0.0f  && (m_PlayerData.isUseLongPusher || m_PlayerData.isUseHalfLongPusher))
		{
			// ロングプッシャーのとき
			if(m_PlayerData.isUseLongPusher)
			{
				m_PlayerData.isUseLongPusher = false;
				
				DistanceUp( 1.0f, 1.0f );
				// Each long stroke uses one count. If more remain, the next one starts at the next
				// upward crossing; otherwise the count is clamped to 0.
				--m_PlayerData.longPusherNum;
				if(m_PlayerData.longPusherNum > 0)
				{
					m_PlayerData.isWaitLongPusher = true;
				}
				else
				{
					m_PlayerData.longPusherNum = 0;
				}
			}
			// ハーフロングプッシャーのとき
			else if(m_PlayerData.isUseHalfLongPusher)
			{
				m_PlayerData.isUseHalfLongPusher = false;
				
				DistanceUp( 1.0f, 1.0f );
			}
		}

		// ショートプッシャーが終わる瞬間
		if( m_OldCos < 0.0f && nowCos >= 0.0f && m_BossDataManager.shortPusherState == BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_END_WAIT)
		{
			// Short ends at the rearmost point, where both formulas give z = −1.25, and the stroke
			// returns to distance scale 1 and time scale 1.
			DistanceUp( 1.0f, 1.0f );

			m_BossDataManager.shortPusherState = BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_NONE;

			//ショートの次にスローが動いてなかったらエフェクトを消す
			if( m_BossDataManager.slowPusherState == BossDataManager.ESlowPusherState.eSLOW_PUSHER_STATE_NONE )
			{
				//スローもショートもスキルが動いていないティーにエフェクトを終了する
				// かつスキルがアクティブ時↑
				m_PusherEffectTime = m_PusherBase.changeColorTime;
				// The pusher effect fades out only when neither short nor slow is running;
				// otherwise it stays shown for the slow.
				m_PusherEffectOut = true;
			}
		}
		
		// The countdown uses unscaled step time, so a speed change lasts its full seconds whatever
		// the speed scale.
		if( m_PlayerData.pusherSpeedChangeTime > 0.0f)
		{
			m_PlayerData.pusherSpeedChangeTime -= Time.deltaTime;
			if( m_PlayerData.pusherSpeedChangeTime <= 0.0f )
			{
				m_PlayerData.pusherSpeedScale = 1.0f;
			}
		}
		
		// The previous values are stored only after all crossing checks, so every check compares
		// this step with the one before.
		m_OldSin = nowSin;
		m_OldCos = nowCos;

		//ショート
		if( m_BossDataManager.shortPusherState == BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_PLAY )
		{
			// UV scroll offset y = elapsed / scrollTime, wrapping to 0; with scrollTime 2, an
			// elapsed time of 0.5 gives 0.25. Short and slow both add to this one timer, so with
			// both running it advances twice per step.
			m_UVScrollTime += Time.deltaTime;
			if( m_UVScrollTime >= m_PusherScrollTime )
			{
				m_UVScrollTime = 0.0f;
			}
			
			float setUV = (float)m_UVScrollTime / m_PusherScrollTime;
			Vector2 offset = new Vector2(0.0f, setUV);
			
			m_Obj_Pusher.renderer.material.mainTextureOffset = offset;

			// Holds the effect 2 units ahead in the pusher's local space.
			m_Obj_Pusher.transform.localPosition = new Vector3(0.0f, 0.0f, 2.0f);
		}

		//問題文出現時
		if( m_BossDataManager.slowPusherState == BossDataManager.ESlowPusherState.eSLOW_PUSHER_STATE_PLAY )
		{
			m_UVScrollTime += Time.deltaTime;
			if( m_UVScrollTime >= m_PusherScrollTime )
			{
				m_UVScrollTime = 0.0f;
			}
			
			float setUV = (float)m_UVScrollTime / m_PusherScrollTime;
			Vector2 offset = new Vector2(0.0f, setUV);
			
			m_Obj_Pusher.renderer.material.mainTextureOffset = offset;
			
			m_Obj_Pusher.transform.localPosition = new Vector3(0.0f, 0.0f, 2.0f);
		}

		//スローが終わる瞬間
		if( m_BossDataManager.slowPusherState == BossDataManager.ESlowPusherState.eSLOW_PUSHER_STATE_END_WAIT)
		{
			// The slow's END_WAIT is handled in a single step. It becomes NONE and, if no short is
			// running, the pusher effect starts fading out.
			m_BossDataManager.slowPusherState = BossDataManager.ESlowPusherState.eSLOW_PUSHER_STATE_NONE;
			if( m_BossDataManager.shortPusherState == BossDataManager.EShortPusherState.eSHORT_PUSHER_STATE_NONE )
			{
				//スローもショートもスキルが動いていないティーにエフェクトを終了する
				// かつスキルがアクティブ時↑
				m_PusherEffectTime = m_PusherBase.changeColorTime;
				m_PusherEffectOut = true;
			}
		}

		// The fade flags are checked every physics step. SetPusherEffect sets the fade-in flag,
		// and the end of short or slow sets the fade-out flag.
		if(m_PusherEffectIn)
		{
			_FeedInPusher();
		}
		if(m_PusherEffectOut)
		{
			_FeedOutPusher();
		}
	}

	/// <summary>
	/// isActiveSkill picks m_ActiveTex, otherwise m_BossTex. The effect is shown black and fades to
	/// the FloorBase target tint over changeColorTime. The color and timer fields set here are
	/// shared with the floor effect.
	/// </summary>
	public void SetPusherEffect(bool isActiveSkill)
	{
		if( isActiveSkill )
		{
			(m_Obj_Pusher.GetComponent<MeshRenderer>()).material.mainTexture = m_ActiveTex;
		}
		else
		{
			(m_Obj_Pusher.GetComponent<MeshRenderer>()).material.mainTexture = m_BossTex;
		}

		m_Obj_Pusher.SetActive(true);
		m_PusherEffectIn = true;
		m_BaseColor_R = 0.0f;
		m_BaseColor_G = 0.0f;
		m_BaseColor_B = 0.0f;
		m_UVScrollTime = 0.0f;
		m_ColorTime = 0.0f;
		
		m_PusherEffectTime = m_PusherBase.changeColorTime;
		
		m_PusherScrollTime = m_PusherBase.scrollTime;
		
		// Dividing by 255 maps a target value of 255 to a tint channel of 1.0.
		m_ChangeColor_R = m_PusherBase.changeColor_R / CHANGE_COLOR_PAR;
		m_ChangeColor_G = m_PusherBase.changeColor_G / CHANGE_COLOR_PAR;
		m_ChangeColor_B = m_PusherBase.changeColor_B / CHANGE_COLOR_PAR;


		m_Obj_Pusher.transform.position = m_Pusher.transform.localPosition;
	}

	/// <summary>
	/// Each channel rises as m_ColorTime / changeColorTime × target, clamped at the target; with
	/// changeColorTime 0.5 and a target of 1.0, 0.25 s in gives 0.5. A channel whose target is 0 is
	/// left unchanged.
	/// </summary>
	private void _FeedInPusher()
	{
		m_PusherEffectTime -= Time.deltaTime;
		if( m_PusherEffectTime <= 0.0f )
		{
			//時間切れ
			m_ColorTime = m_PusherBase.changeColorTime;
			
			m_PusherEffectTime = m_PusherBase.changeColorTime;
			m_BaseColor_R = m_ChangeColor_R;
			m_BaseColor_G = m_ChangeColor_G;
			m_BaseColor_B = m_ChangeColor_B;
			
			m_PusherEffectIn = false;
		}
		else
		{
			m_ColorTime += Time.deltaTime;
			
			// 赤色
			if(m_ChangeColor_R != 0)
			{
				if(m_BaseColor_R < m_ChangeColor_R)
				{
					m_BaseColor_R = m_ColorTime/m_PusherBase.changeColorTime * m_ChangeColor_R;
					// 基盤色より目的色が小さかったら
					if(m_BaseColor_R >= m_ChangeColor_R)
					{
						m_BaseColor_R = m_ChangeColor_R;
					}
				}
			}
			// 緑色
			if(m_ChangeColor_G != 0)
			{
				if(m_BaseColor_G < m_ChangeColor_G)
				{
					m_BaseColor_G = m_ColorTime/m_PusherBase.changeColorTime * m_ChangeColor_G;
					// 基盤色より目的色が小さかったら
					if(m_BaseColor_G >= m_ChangeColor_G)
					{
						m_BaseColor_G = m_ChangeColor_G;
					}
				}
			}
			// 青色
			if(m_ChangeColor_B != 0)
			{
				if(m_BaseColor_B < m_ChangeColor_B)
				{
					m_BaseColor_B = m_ColorTime/m_PusherBase.changeColorTime * m_ChangeColor_B;
					// 基盤色より目的色が小さかったら
					if(m_BaseColor_B >= m_ChangeColor_B)
					{
						m_BaseColor_B = m_ChangeColor_B;
					}
				}
			}
			
			m_SetColor = new Color(m_BaseColor_R, m_BaseColor_G, m_BaseColor_B);
			m_Obj_Pusher.renderer.material.SetColor("_TintColor", m_SetColor);
		}	
	}

	/// <summary>
	/// m_ColorTime counts down from where the fade-in left it, so each channel falls linearly to 0
	/// over changeColorTime. When the timer runs out, the effect is hidden.
	/// </summary>
	private void _FeedOutPusher()
	{
		m_PusherEffectTime -= Time.deltaTime;
		if( m_PusherEffectTime <= 0.0f )
		{
			// 時間切れだから非表示にする
			m_Obj_Pusher.SetActive(false);
			m_PusherEffectOut = false;
		}
		else
		{
			m_ColorTime -= Time.deltaTime;
			
			// 赤色
			if(m_ChangeColor_R != 0)
			{
				if(m_BaseColor_R > 0 )
				{
					m_BaseColor_R = m_ColorTime/m_PusherBase.changeColorTime * m_ChangeColor_R;
					// 基盤色よりマイナスになったら
					if(m_BaseColor_R <= 0)
					{
						m_BaseColor_R = 0.0f;
					}
				}
			}
			// 緑色
			if(m_ChangeColor_G != 0)
			{
				if(m_BaseColor_G > 0 )
				{
					m_BaseColor_G = m_ColorTime/m_PusherBase.changeColorTime * m_ChangeColor_G;
					// 基盤色よりマイナスになったら
					if(m_BaseColor_G <= 0)
					{
						m_BaseColor_G = 0.0f;
					}
				}
			}
			// 青色
			if(m_ChangeColor_B != 0)
			{
				if(m_BaseColor_B > 0)
				{
					m_BaseColor_B = m_ColorTime/m_PusherBase.changeColorTime * m_ChangeColor_B;
					// 基盤色よりマイナスになったら
					if(m_BaseColor_B <= 0)
					{
						m_BaseColor_B = 0.0f;
					}
				}
			}
			
			m_SetColor = new Color(m_BaseColor_R, m_BaseColor_G, m_BaseColor_B);
			m_Obj_Pusher.renderer.material.SetColor("_TintColor", m_SetColor);
		}
	}

	//摩擦

	private void _InitStateFrictionDown()
	{
		// The initial friction values are copied once from the collider materials. _SetFriction
		// always scales from these copies, so repeated calls do not compound.
		m_PusherPhysicMaterial	= GetComponent<BoxCollider>().material;
		m_PusherDynamicFrictionInit		= m_PusherPhysicMaterial.dynamicFriction;
		m_PusherStaticFritionInit		= m_PusherPhysicMaterial.staticFriction;
		m_PusherDynamicFriction2Init	= m_PusherPhysicMaterial.dynamicFriction2;
		m_PusherStaticFriction2Init		= m_PusherPhysicMaterial.staticFriction2;
		
		m_FloorPhysicMaterial	=  m_Floor.GetComponent<MeshCollider>().material;
		m_FloorDynamicFrictionInit	= m_FloorPhysicMaterial.dynamicFriction;
		m_FloorStaticFrictionInit	= m_FloorPhysicMaterial.staticFriction;
		m_FloorDynamicFriction2Init	= m_FloorPhysicMaterial.dynamicFriction2;
		m_FloorStaticFriction2Init	= m_FloorPhysicMaterial.staticFriction2;
		
		// A timed friction drop that is still running when this object starts is applied again at
		// 0.5 with Minimum combine.
		if( m_PlayerData.frictionChangeTime > 0.0f )
		{
			_SetFriction(0.5f, PhysicMaterialCombine.Minimum);
		}
	}
	
	// スケール
	private void _SetFriction([Optional, DefaultParameterValue(1.0f)] float scale, [Optional, DefaultParameterValue(PhysicMaterialCombine.Average)] PhysicMaterialCombine combine)
	{
		// With no arguments the defaults are scale 1 and Average combine, which restores the
		// captured values. For example, scale 12 on a base of 0.4 gives 4.8.
		m_PusherPhysicMaterial.dynamicFriction = m_PusherDynamicFrictionInit * scale;
		m_PusherPhysicMaterial.staticFriction = m_PusherStaticFritionInit * scale;
		m_PusherPhysicMaterial.dynamicFriction2 = m_PusherDynamicFriction2Init * scale;
		m_PusherPhysicMaterial.staticFriction2 = m_PusherStaticFriction2Init * scale;
		m_PusherPhysicMaterial.frictionCombine = combine;
		
		m_FloorPhysicMaterial.dynamicFriction = m_FloorDynamicFrictionInit * scale;
		m_FloorPhysicMaterial.staticFriction = m_FloorStaticFrictionInit * scale;
		m_FloorPhysicMaterial.dynamicFriction2 = m_FloorDynamicFriction2Init * scale;
		m_FloorPhysicMaterial.staticFriction2 = m_FloorStaticFriction2Init * scale;
		m_FloorPhysicMaterial.frictionCombine = combine;
	}
	
	/**
	 * 摩擦アップ　これは次の再摩擦ダウンをするまで戻らない
	 */
	public void SetFrictionUp(float scale)
	{
		// Maximum combine makes contacts use the higher of the two touching frictions. Setting
		// frictionChangeTime to 0 stops any timed drop from restoring friction later.
		_SetFriction(scale, PhysicMaterialCombine.Maximum);
		
		DataManager.Instance().playerData.frictionChangeTime = 0;
		
		(m_Obj_Floor.GetComponent<MeshRenderer>()).material.mainTexture = m_BossTex;
		// Shown with m_BossTex and faded in. There is no timer, so only SetFrictionDown or the
		// boss END_WAIT state restores friction.
		m_Obj_Floor.SetActive(true);
		m_FrictionDownIn = true;
		m_BaseColor_R = 0.0f;
		m_BaseColor_G = 0.0f;
		m_BaseColor_B = 0.0f;
		m_UVScrollTime = 0.0f;
		m_ColorTime = 0.0f;
		
		m_FrictionDownTime = m_FloorBase.changeColorTime;
		
		m_FrictionScrollTime = m_FloorBase.scrollTime;
		
		m_ChangeColor_R = m_FloorBase.changeColor_R / CHANGE_COLOR_PAR;
		m_ChangeColor_G = m_FloorBase.changeColor_G / CHANGE_COLOR_PAR;
		m_ChangeColor_B = m_FloorBase.changeColor_B / CHANGE_COLOR_PAR;

		m_Obj_Floor.transform.position = m_Table.transform.localPosition;
	}
	
	/**
	 * 摩擦ダウン　一定時間後に戻す
	 */
	public void SetFrictionDown(float changeScale, float time)
	{
		// A boss friction raise in PLAY is cancelled so the player's drop replaces it. Minimum
		// combine makes contacts use the lower friction.
		if(m_BossDataManager.frictionState == BossDataManager.EFrictionState.eFRICTION_STATE_PLAY )
		{
			// 無効化
			m_BossDataManager.frictionState  = BossDataManager.EFrictionState.eFRICTION_STATE_NONE;
		}
		_SetFriction(changeScale, PhysicMaterialCombine.Minimum);

		// These seconds are counted down in _UpdateFrictionDown, which restores friction and
		// starts the floor fade-out when they reach zero.
		DataManager.Instance().playerData.frictionChangeTime = time;
		
		(m_Obj_Floor.GetComponent<MeshRenderer>()).material.mainTexture = m_ActiveTex;
		
		m_Obj_Floor.SetActive(true);
		m_FrictionDownIn = true;
		m_BaseColor_R = 0.0f;
		m_BaseColor_G = 0.0f;
		m_BaseColor_B = 0.0f;
		m_UVScrollTime = 0.0f;
		m_ColorTime = 0.0f;

		m_FrictionDownTime = m_FloorBase.changeColorTime;
		
		m_FrictionScrollTime = m_FloorBase.scrollTime;
		
		m_ChangeColor_R = m_FloorBase.changeColor_R / CHANGE_COLOR_PAR;
		m_ChangeColor_G = m_FloorBase.changeColor_G / CHANGE_COLOR_PAR;
		m_ChangeColor_B = m_FloorBase.changeColor_B / CHANGE_COLOR_PAR;

		m_Obj_Floor.transform.position = m_Table.transform.localPosition;
	}
	
	private void _UpdateFrictionDown()
	{
		//スキル効果中
		if(m_PlayerData.frictionChangeTime > 0.0f)
		{
			// The countdown and the restore happen in the same step. At 0 or below, friction
			// returns to the base values and the fade-out starts, but the scroll below still runs
			// this step.
			m_PlayerData.frictionChangeTime -= Time.deltaTime;
			if(m_PlayerData.frictionChangeTime <= 0.0f)
			{
				m_FrictionDownOut = true;
				_SetFriction();
			}
			// A player drop scrolls the floor texture with a positive offset; the boss raise below
			// scrolls it the opposite way.
			m_UVScrollTime += Time.deltaTime;
			if(m_UVScrollTime >= m_FrictionScrollTime)
			{
				m_UVScrollTime = 0.0f;
			}
			
			float setUV = (float)m_UVScrollTime / m_FrictionScrollTime;
			Vector2 offset = new Vector2(0.0f, setUV);
			
			m_Obj_Floor.renderer.material.mainTextureOffset = offset;
		}

		//アクティブスキル
		if( m_BossDataManager.frictionState == BossDataManager.EFrictionState.eFRICTION_STATE_PLAY )
		{
			// The boss raise scroll uses a negative offset and shares m_UVScrollTime with the drop
			// scroll and the pusher scroll.
			m_UVScrollTime += Time.deltaTime;
			if( m_UVScrollTime >= m_FrictionScrollTime )
			{
				m_UVScrollTime = 0.0f;
			}

			float setUV = (float)m_UVScrollTime / m_FrictionScrollTime;
			Vector2 offset = new Vector2(0.0f, -setUV);
			
			m_Obj_Floor.renderer.material.mainTextureOffset = offset;
		}
 
		//スキルオフ
		if( m_BossDataManager.frictionState == BossDataManager.EFrictionState.eFRICTION_STATE_END_WAIT )
		{
			//上書き
			m_FrictionDownTime  = m_FloorBase.changeColorTime;
			// END_WAIT takes one step: the fade-out timer is set to a full changeColorTime, the
			// state returns to NONE and friction returns to its base values.
			m_FrictionDownOut   = true;
			m_BossDataManager.frictionState = BossDataManager.EFrictionState.eFRICTION_STATE_NONE;
			
			// 摩擦を戻す
			_SetFriction();
		}
		
		if(m_FrictionDownIn)
		{
			_FeedIn();
		}
		if(m_FrictionDownOut)
		{
			_FeedOut();
		}
	}
	
	/// <summary>
	/// Uses the same ramp as _FeedInPusher, but with the floor's FloorBase time and m_Obj_Floor.
	/// </summary>
	private void _FeedIn( bool bossSkill = false )
	{
		m_FrictionDownTime -= Time.deltaTime;
		if(m_FrictionDownTime <= 0.0f )
		{
			//時間切れ
			m_FrictionDownIn = false;
			
			m_ColorTime = m_FloorBase.changeColorTime;
			
			m_FrictionDownTime = m_FloorBase.changeColorTime;
			m_BaseColor_R = m_ChangeColor_R;
			m_BaseColor_G = m_ChangeColor_G;
			m_BaseColor_B = m_ChangeColor_B;
		}
		else
		{
			m_ColorTime += Time.deltaTime;

			// 赤色
			if(m_ChangeColor_R != 0.0f)
			{
				if(m_BaseColor_R < m_ChangeColor_R)
				{
					m_BaseColor_R = m_ColorTime/m_FloorBase.changeColorTime * m_ChangeColor_R;
					// 基盤色より目的色が小さかったら
					if(m_BaseColor_R >= m_ChangeColor_R)
					{
						m_BaseColor_R = m_ChangeColor_R;
					}
				}
			}
			// 緑色
			if(m_ChangeColor_G != 0.0f)
			{
				if(m_BaseColor_G < m_ChangeColor_G)
				{
					m_BaseColor_G = m_ColorTime/m_FloorBase.changeColorTime * m_ChangeColor_G;
					// 基盤色より目的色が小さかったら
					if(m_BaseColor_G >= m_ChangeColor_G)
					{
						m_BaseColor_G = m_ChangeColor_G;
					}
				}
			}
			// 青色
			if(m_ChangeColor_B != 0.0f)
			{
				if(m_BaseColor_B < m_ChangeColor_B)
				{
					m_BaseColor_B = m_ColorTime/m_FloorBase.changeColorTime * m_ChangeColor_B;
					// 基盤色より目的色が小さかったら
					if(m_BaseColor_B >= m_ChangeColor_B)
					{
						m_BaseColor_B = m_ChangeColor_B;
					}
				}
			}
			
			m_SetColor = new Color(m_BaseColor_R, m_BaseColor_G, m_BaseColor_B);
			m_Obj_Floor.renderer.material.SetColor("_TintColor", m_SetColor);
		}
	}
	
	/// <summary>
	/// Mirrors _FeedOutPusher for the floor effect, hiding m_Obj_Floor when m_FrictionDownTime runs
	/// out.
	/// </summary>
	private void _FeedOut()
	{
		m_FrictionDownTime -= Time.deltaTime;
		if( m_FrictionDownTime <= 0.0f )
		{
			// 時間切れだから非表示にする
			m_FrictionDownOut = false;
			m_Obj_Floor.SetActive(false);
		}
		else
		{
			m_ColorTime -= Time.deltaTime;
			
			// 赤色
			if(m_ChangeColor_R !=0)
			{
				if(m_BaseColor_R > 0 )
				{
					m_BaseColor_R = m_ColorTime/m_FloorBase.changeColorTime * m_ChangeColor_R;
					// 基盤色よりマイナスになったら
					if(m_BaseColor_R <= 0)
					{
						m_BaseColor_R = 0.0f;
					}
				}
			}
			// 緑色
			if(m_ChangeColor_G != 0.0f)
			{
				if(m_BaseColor_G > 0 )
				{
					m_BaseColor_G = m_ColorTime/m_FloorBase.changeColorTime * m_ChangeColor_G;
					// 基盤色よりマイナスになったら
					if(m_BaseColor_G <= 0)
					{
						m_BaseColor_G = 0.0f;
					}
				}
			}
			// 青色
			if(m_ChangeColor_B != 0.0f)
			{
				if(m_BaseColor_B > 0)
				{
					m_BaseColor_B = m_ColorTime/m_FloorBase.changeColorTime * m_ChangeColor_B;
					// 基盤色よりマイナスになったら
					if(m_BaseColor_B <= 0)
					{
						m_BaseColor_B = 0.0f;
					}
				}
			}
			
			m_SetColor = new Color(m_BaseColor_R, m_BaseColor_G, m_BaseColor_B);
			m_Obj_Floor.renderer.material.SetColor("_TintColor", m_SetColor);
		}
	}

	/// <summary>
	/// Finds the object named OBJECT_NAME on the first call and caches its Pusher. Returns null
	/// when no such object exists, and searches again after OnDestroy clears the cache.
	/// </summary>
	public static Pusher Instance()
	{
		if(m_Instance == null)
		{
			GameObject go = GameObject.Find(OBJECT_NAME);
			if(go != null)
			{
				m_Instance = go.GetComponent<Pusher>();
			}
		}
		return m_Instance;
	}
	
	// スキル管理オブジェ取得
	public GameObject	effectObjFloor{

		// Both effect objects stay null until Start has run.
		get{return m_Obj_Floor;}
	}
	public GameObject	effectObjPusher{
		get{return m_Obj_Pusher;}
	}



	/**
	 * 継承しない。staticでいく
	 * プリファブによるインスタンス生成は無しで使用する事を前提。
	 */
	private const string OBJECT_NAME		= "pusher";							// ゲーム内でのオブジェ名

	//サウンド	
	private const string SE_LONG_PUSHER = "sound_se_longpussher";
	private const string SE_HIT_LONG_PUSHER = "sound_se_longpussher_hit";

	/// <summary>
	/// Filled by Instance() and cleared in OnDestroy.
	/// </summary>
	private static Pusher m_Instance                  = null;		//唯一のインスタンス
	
	GameObject m_Table                              = null;
	GameObject m_Floor                              = null;
	GameObject m_Pusher                              = null;

	Vector3 m_BasePos                               = Vector3.zero;
	Vector3 m_NowPos                                = Vector3.zero;


	/// <summary>
	/// Sine and cosine from the previous step; the zero-crossing tests compare them with the
	/// current values.
	/// </summary>
	float m_OldSin			           				= 0.0f;
	float m_OldCos			           				= 0.0f;

	PhysicMaterial m_PusherPhysicMaterial				= null;
	PhysicMaterial m_FloorPhysicMaterial				= null;
	
	/// <summary>
	/// Base friction values captured in _InitStateFrictionDown and multiplied by _SetFriction.
	/// </summary>
	float m_PusherDynamicFrictionInit					= 0.0f;
	float m_PusherStaticFritionInit						= 0.0f;
	float m_PusherDynamicFriction2Init					= 0.0f;
	float m_PusherStaticFriction2Init					= 0.0f;
	float m_FloorDynamicFrictionInit					= 0.0f;
	float m_FloorStaticFrictionInit						= 0.0f;
	float m_FloorDynamicFriction2Init					= 0.0f;
	float m_FloorStaticFriction2Init					= 0.0f;

	PlayerData m_PlayerData 							= null;
	BossDataManager m_BossDataManager					= null;

	/// <summary>
	/// Sound objects returned by SoundCommon; the approach sound is destroyed when the hit sound
	/// starts.
	/// </summary>
	GameObject m_SoundLongPusher						= null;
	GameObject m_SoundHitLongPusher						= null;

	// effect View Obj
	GameObject	m_Obj_Floor		= null;
	GameObject	m_Obj_Pusher	= null;

	//画像設定
	Texture m_ActiveTex								= null;
	Texture m_BossTex								= null;

	/// <summary>
	/// Floor effect timer, used by both the fade-in and the fade-out.
	/// </summary>
	float m_FrictionDownTime 						= 0.0f;
	float m_FrictionScrollTime 						= 0.0f;
	bool m_FrictionDownIn	 						= false;
	bool m_FrictionDownOut	 						= false;
    /// <summary>
    /// Scroll timer and color ramp time, shared by the floor and pusher effects.
    /// </summary>
    float m_UVScrollTime							= 0.0f;
	float m_ColorTime								= 0.0f;
	
	FloorBase m_FloorBase							= null;	
	FloorBase m_PusherBase							= null;

	/// <summary>
	/// Current tint channels in the range 0 to 1, shared by both effects.
	/// </summary>
	float m_BaseColor_R								= 0.0f;
	float m_BaseColor_G								= 0.0f;
	float m_BaseColor_B								= 0.0f;
	
	float m_ChangeColor_R							= 0.0f;
	float m_ChangeColor_G							= 0.0f;
	float m_ChangeColor_B							= 0.0f;
	
	Color	m_SetColor								= Color.clear;


	/// <summary>
	/// Pusher effect timer, used by both the fade-in and the fade-out.
	/// </summary>
	float m_PusherEffectTime 						= 0.0f;
	float m_PusherScrollTime 						= 0.0f;
	bool m_PusherEffectIn	 						= false;
	bool m_PusherEffectOut	 						= false;
	
	/// <summary>
	/// Divisor that turns FloorBase color values into tint channels.
	/// </summary>
	private const float	CHANGE_COLOR_PAR			= 255.0f;
}
