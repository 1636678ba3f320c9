/*
 * Plays a one-shot cut-in effect showing up to ten character images and attack and coin
 * multipliers. The setters must run before Play, because their values are read when the effect
 * enters its playing state. Play starts an async asset bundle load. Each Update polls it, then
 * instantiates the prefab under the given parent, enables the matching character group and number
 * displays, and starts its animation. While playing, Update ramps the shown numbers up and fires
 * two sound effects once each; when the animation stops or is missing, it destroys the instance
 * and returns to idle.
 */
using UnityEngine;

public class StartTokkouEffect
{
	/// <summary>
	/// eNONE is idle; IsPlaying is true in both other states.
	/// </summary>
	public enum EState
	{
		eNONE,
		eLOADING,
		ePLAYING,
	}
	public const string OBJECT_NAME = "e_tokkou_start";

	/// <summary>
	/// Number of character slots; it is also used as the base-10 modulus when picking digit
	/// sprites.
	/// </summary>
	public const int		CHARA_MAX = 10;

	/// <summary>
	/// Rates are clamped to this range; a rate must reach 1.01 after adjustment to be shown.
	/// </summary>
	public const float		ATTACK_RATE_MIN = 1.0f;
	public const float		ATTACK_RATE_MAX = 100.99f;

	public const float		COIN_RATE_MIN = 1.0f;
	public const float		COIN_RATE_MAX = 100.99f;

	/// <summary>
	/// Window on the animation's own clock over which the shown number ramps from zero to full.
	/// </summary>
	public const float		ATTACK_ANIM_START_TIME = 2.50f;
	public const float		ATTACK_ANIM_END_TIME   = 2.75f;

	public const float		COIN_ANIM_START_TIME = 2.50f;
	public const float		COIN_ANIM_END_TIME   = 2.75f;

	/// <summary>
	/// Animation times at which the two sound effects fire, once each per play.
	/// </summary>
	public const float		SE1_START_TIME = 1.6666667f;
	public const float		SE2_START_TIME = 2.7f;
	
	private GameObject		m_ParentObj;
	private LoadRequest		m_LoadReq;
	private GameObject		m_RootObj;
	private ObnerenAnimation	m_Anim;
	private GameObject		m_AttackObj;
	private GameObject		m_CoinObj;
		
	private int				m_CharaCount;
	private int[]			m_CharaID;

	private bool			m_AttackRateValidFlag;
	private float			m_AttackRate;
	private bool			m_CoinRateValidFlag;
	private float			m_CoinRate;
	
	private bool			m_SE1Flag;
	private bool			m_SE2Flag;
	
	private EState			m_State;
	
	//================================================================
	// コンストラクタ・デストラクタ
	//================================================================
	public StartTokkouEffect()
	{
		m_ParentObj = null;
		m_LoadReq   = null;
		m_RootObj   = null;
		m_Anim      = null;
		m_AttackObj = null;
		m_CoinObj   = null;

		m_CharaCount = 0;
		m_CharaID	 = new int[CHARA_MAX];
		m_AttackRateValidFlag = false;
		m_AttackRate		  = 0.0f;
		m_CoinRateValidFlag = false;
		m_CoinRate		    = 0.0f;
		
		m_SE1Flag = false;
		m_SE2Flag = false;
		
		m_State = EState.eNONE;
	}
	
	/// <summary>
	/// Returning to eNONE makes Update ignore any pending load; the instance, if one was created,
	/// is destroyed.
	/// </summary>
	public void Destroy()
	{
		_ChangeState(EState.eNONE);
		
		if (m_RootObj != null) {
			GameObject.Destroy(m_RootObj);
			m_RootObj = null;
		}
	}
	
	//================================================================
	// セッター
	//================================================================
	public void		SetCharaCount( int count )
	{
		// Clamped to 1–10, so a count of 0 still shows one character and 15 shows ten.
		m_CharaCount = Utility.Clamp( count, 1, CHARA_MAX );
	}
	
	public void		SetCharaID( int index, int id )
	{
		// Out-of-range indices are ignored; unset slots keep ID 0.
		if ((0 <= index) && (index < CHARA_MAX)) {
			m_CharaID[index] = id;
		}
	}
	
	public void		SetAttackRate( float rate )
	{
		// Clamps, then adds 0.001. For 1.15, (1.15 - 1) × 100 can come out just under 15 in float
		// and truncate to 14, while 1.151 gives 15.1, which becomes 15. A clamped 1.0 becomes
		// 1.001, below 1.01, so it is hidden.
		m_AttackRate = Mathf.Clamp( rate, ATTACK_RATE_MIN, ATTACK_RATE_MAX );
		m_AttackRate += 0.001f;
		m_AttackRateValidFlag = (ATTACK_RATE_MIN + 0.01f <= m_AttackRate) ? true : false;
	}

	public void		SetCoinRate( float rate )
	{
		// Same clamping, nudge and validity rule as the attack rate.
		m_CoinRate = Mathf.Clamp( rate, COIN_RATE_MIN, COIN_RATE_MAX );
		m_CoinRate += 0.001f;
		m_CoinRateValidFlag = (COIN_RATE_MIN + 0.01f <= m_CoinRate) ? true : false;
	}

	//================================================================
	// 操作
	//================================================================
	public void		Play( GameObject parentObj )
	{
		// Calling Play while already loading only replaces the parent, since _ChangeState ignores
		// a repeat of the current state.
		m_ParentObj = parentObj;
		
		_ChangeState(EState.eLOADING);
	}
	
	//================================================================
	// 取得
	//================================================================
	public bool		IsPlaying()
	{
		return (m_State != EState.eNONE) ? true : false;
	}
	
	//================================================================
	// 更新
	//================================================================
	public void		Update( float time )
	{
		switch (m_State) {
		case EState.eLOADING:
			// Waits for the asset bundle request; entering ePLAYING instantiates its object.
			if (m_LoadReq.isDone) {
				_ChangeState(EState.ePLAYING);
			}
			break;
		case EState.ePLAYING:
			{
				bool endFlag = false;
				
				if (m_Anim)
				{
					// A stopped or missing animation ends the effect.
					if (m_Anim.IsStopOwn()) {
						endFlag = true;
					}
					else
					{
						float t = m_Anim.time;
						float r;
						
						if (m_AttackRateValidFlag) {
							// Ramp factor r is 0 up to 2.5 s, then rises linearly to 1 at 2.75 s;
							// at t = 2.6, r = 0.1 / 0.25 = 0.4.
							if (t <= ATTACK_ANIM_START_TIME) {
								r = 0.0f;
							}
							else if (t < ATTACK_ANIM_END_TIME) {
								r = (t - ATTACK_ANIM_START_TIME) / (ATTACK_ANIM_END_TIME - ATTACK_ANIM_START_TIME);
							}
							else {
								r = 1.0f;
							}
							
							if (m_AttackObj) {
								// Shows the part above 1×, ramped: rate 2.001 at r = 0.4 gives
								// 0.4004, drawn as 40.
								_SetGBRate( m_AttackObj, (m_AttackRate - 1.0f) * r );
								_SetGBX( m_AttackObj, (m_AttackRate - 1.0f) * r );
							}
						}
						
						if (m_CoinRateValidFlag) {
							if (t <= COIN_ANIM_START_TIME) {
								r = 0.0f;
							}
							else if (t < COIN_ANIM_END_TIME) {
								r = (t - COIN_ANIM_START_TIME) / (COIN_ANIM_END_TIME - COIN_ANIM_START_TIME);
							}
							else {
								r = 1.0f;
							}
							
							if (m_CoinObj) {
								_SetGBRate( m_CoinObj, (m_CoinRate - 1.0f) * r );
								_SetGBX( m_CoinObj, (m_CoinRate - 1.0f) * r );
							}
						}
						
						// The sounds play only when at least one number is shown, and their flags
						// let each fire once per play.
						if (m_AttackRateValidFlag || m_CoinRateValidFlag)
						{
							if ((m_SE1Flag == false) && (SE1_START_TIME <= t)) {
								var se = SoundCommon.PlaySound( "sound_se_enemyskill02", false );
								if (se) {
									_SetVolume( se, 0.6f );
								}
								m_SE1Flag = true;
							}
							
							if ((m_SE2Flag == false) && (SE2_START_TIME <= t)) {
								var se = SoundCommon.PlaySound( "sound_se_boss_closeup", false );
								if (se) {
									_SetVolume( se, 0.8f );
								}
								m_SE2Flag = true;
							}
						}
					}
				}
				else {
					endFlag = true;
				}
				
				// Destroys the instance and returns to eNONE, after which IsPlaying is false.
				if (endFlag) {
					if (m_RootObj != null) {
						GameObject.Destroy(m_RootObj);
						m_RootObj = null;
					}
					_ChangeState(EState.eNONE);
				}
			}
			break;
		}
	}

	//================================================================
	// 変更
	//================================================================
	private void _ChangeState( EState state )
	{
		// Entry actions run only on a real state change.
		if (state != m_State)
		{
			m_State = state;

			switch (m_State) {
			case EState.eLOADING:
				m_LoadReq = LoadAssetBundle.LoadAsync( "event/prefab/e_tokkou_start" );
				break;
			case EState.ePLAYING:
				// The prefab is instantiated under the parent passed to Play, and the load request
				// is released afterwards.
				m_RootObj = GameLoader.Instance().LoadObject( m_LoadReq.gameObject, m_ParentObj.transform, null );
				m_LoadReq = null;
		
				if (m_RootObj)
				{
					string[]	tagList  = { "character01",  "character02",  "character03",  "character04_05",  "character06_10" };
					// Group i covers counts countList[i] to countList[i+1] - 1, giving 1, 2, 3,
					// 4–5 and 6–10; the trailing 11 bounds the last group. A count of 7 enables
					// character06_10 with seven of its ten slots.
					int[]		countList = { 1, 2, 3, 4, 6, 11 };
				
					for (int i = 0;i < tagList.Length;i++) {
						var obj = Utility.FindChild( m_RootObj, tagList[i] );
						if (obj) {
							int cntMin = countList[i];
							int cntMax = countList[i+1]-1;
							
							if ((cntMin <= m_CharaCount) && (m_CharaCount <= cntMax)) {
								obj.SetActive( true );
								_SetGBChara( obj, cntMax, m_CharaCount );
							}
							else {
								obj.SetActive( false );
							}
						}
					}			
					
					// The title, number and thunder objects for each rate are shown only when that
					// rate is valid.
					GameObject obj0 = Utility.FindChild( m_RootObj, "f_atk_title" );
					if (obj0) {
						if (m_AttackRateValidFlag) {
							obj0.SetActive( true );
						}
						else {
							obj0.SetActive( false );
						}
					}
				
					m_AttackObj = Utility.FindChild( m_RootObj, "f_atk_num" );
					if (m_AttackObj) {
						if (m_AttackRateValidFlag) {
							m_AttackObj.SetActive( true );
							_SetGBRate( m_AttackObj, 0.0f );
							// Digits start at zero and ramp up in Update, while the x objects are
							// first chosen from the full rate.
							_SetGBX( m_AttackObj, m_AttackRate );
						}
						else {
							m_AttackObj.SetActive( false );
						}
					}
					
					GameObject obj1 = Utility.FindChild( m_RootObj, "fx_thunder1" );
					if (obj1) {
						if (m_AttackRateValidFlag) {
							obj1.SetActive( true );
						}
						else {
							obj1.SetActive( false );
						}
					}
		
					GameObject obj2 = Utility.FindChild( m_RootObj, "f_coin_title" );
					if (obj2) {
						if (m_CoinRateValidFlag) {
							obj2.SetActive( true );
						}
						else {
							obj2.SetActive( false );
						}
					}
				
					m_CoinObj = Utility.FindChild( m_RootObj, "f_coin_num" );
					if (m_CoinObj) {
						if (m_CoinRateValidFlag) {
							m_CoinObj.SetActive( true );
							_SetGBRate( m_CoinObj, 0.0f );
							_SetGBX( m_CoinObj, m_CoinRate );
						}
						else {
							m_CoinObj.SetActive( false );
						}
					}
					
					GameObject obj3 = Utility.FindChild( m_RootObj, "fx_thunder2" );
					if (obj3) {
						if (m_CoinRateValidFlag) {
							obj3.SetActive( true );
						}
						else {
							obj3.SetActive( false );
						}
					}

					GameObject objf = Utility.FindChild( m_RootObj, "skip_btn" );
					if (objf) {
						objf.SetActive( false );
					}

					m_Anim = m_RootObj.GetComponent<ObnerenAnimation>();
					if (m_Anim)
					{
						m_Anim.pauseType = 1020;
						m_Anim.PlayOwn( true );
					}
				}

				// The cut-in sound plays on entering ePLAYING even if the prefab failed to
				// instantiate.
				SoundCommon.PlaySound( "sound_se_skill_cutin03", false );
				
				// Resetting the flags lets each play fire both sound effects again.
				m_SE1Flag = false;
				m_SE2Flag = false;
				break;
			}
		}
	}
	
	//================================================================
	// ユーティリティ
	//================================================================
	private static void _SetVolume( GameObject obj, float volume )
	{
		// Objects without an AudioSource are left alone.
		var snd = obj.GetComponent<AudioSource>();
		if (snd) {
			snd.volume = volume;
		}
	}
	
	private void _SetGBChara( GameObject root, int max, int count )
	{
		// Enables char1 to char(max) for the first count slots and hides the rest. Each shown slot
		// loads card material card_m_<ID> and assigns it to its sprite's atlas, skipping any
		// missing piece.
		for (int i = 0;i < max;i++) {
			var obj = Utility.FindChild( root, "char" + (i+1));
			if (obj) {
				if( i < count ) {
					obj.SetActive( true );
					Material material = LoadAssetBundle.Load( "UI/material/card/image/card_m_" + m_CharaID[i] ) as Material;
					if( material != null )
					{
						UISprite sprite = obj.GetComponent<UISprite>();
						if( sprite != null )
						{
							UIAtlas atlas	= sprite.atlas;
							if( atlas != null )
							{
								atlas.spriteMaterial = material;
							}
						}
					}
				}
				else {
					obj.SetActive( false );
				}
			}
		}
	}
		
	private void _SetGBRate( GameObject root, float rate )
	{
		// Draws the value as up to four digits: rate 1.501 becomes 150.1, so num01 shows 0, num02
		// shows 5, num03 shows 1 and num04 is hidden. num01 is always shown, and higher digits
		// appear only at 10, 100 or 1000. Clamping keeps the ramped value below 10000.
		rate *= 100.0f;
		
		var obj0 = Utility.FindChild( root, "num01" );
		if (obj0)
		{
			obj0.SetActive( true );
			var sprite = obj0.GetComponent<UISprite>();
			if (sprite) {
				sprite = obj0.GetComponent<UISprite>();
				if (sprite) {
					int num = (int)rate % CHARA_MAX;
					sprite.spriteName = "num" + num;
				}
			}
		}
	
		var obj1 = Utility.FindChild( root, "num02" );
		if (obj1)
		{
			if (10.0f <= rate) {
				obj1.SetActive( true );
				var sprite = obj1.GetComponent<UISprite>();
				if (sprite) {
					int num = (int)(rate * 0.1f) % CHARA_MAX;
					sprite.spriteName = "num" + num;
				}
			}
			else {
				obj1.SetActive( false );
			}
		}
	
		var obj2 = Utility.FindChild( root, "num03" );
		if (obj2)
		{
			if (100.0f <= rate) {
				obj2.SetActive( true );
				var sprite = obj2.GetComponent<UISprite>();
				if (sprite) {
					int num = (int)(rate * 0.01f) % CHARA_MAX;
					sprite.spriteName = "num" + num;
				}
			}
			else {
				obj2.SetActive( false );
			}
		}
		
		var obj3 = Utility.FindChild( root, "num04" );
		if (obj3)
		{
			if (1000.0f <= rate) {
				obj3.SetActive( true );
				var sprite = obj3.GetComponent<UISprite>();
				if (sprite) {
					int num = (int)(rate * 0.001f) % CHARA_MAX;
					sprite.spriteName = "num" + num;
				}
			}
			else {
				obj3.SetActive( false );
			}
		}
	}

	private void _SetGBX( GameObject root, float rate )
	{
		// Enables one of x1, x2 or x3 by whether the scaled value is below 100, below 1000, or
		// 1000 and above; 0.4004 scales to 40.04 and picks x1.
		rate *= 100.0f;
		
		var obj0 = Utility.FindChild( root, "x1" );
		if (obj0) {
			obj0.SetActive( (rate < 100.0f) ? true : false );
		}
		
		var obj1 = Utility.FindChild( root, "x2" );
		if (obj1) {
			obj1.SetActive( ((100.0f <= rate) && (rate < 1000.0f)) ? true : false );
		}
		
		var obj2 = Utility.FindChild( root, "x3" );
		if (obj2) {
			obj2.SetActive( (1000.0f <= rate) ? true : false );
		}
	}
}
