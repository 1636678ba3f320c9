/*
 * Drives the on-screen display for one boss. The constructor loads the gauge panel, target marker,
 * status sign, sword effect and two damage-number prefabs under PusherManager's normal and VFX
 * panels, choosing each prefab by the boss's position type. The owner calls Update once per frame.
 * Each call ages the damage numbers and the sword effect and redraws HP when BossData.hp has
 * changed; when not paused it also fills one shared gauge with either a bomb countdown or the stun
 * timer and rotates the status-down sign. The Play methods start timed effects that Update later
 * advances and hides, and Destroy releases the loaded objects.
 */
using UnityEngine;

/// <summary>
/// Has no base class, so Unity never calls into it; the owner must drive Update. m_No indexes
/// BossManager's bossCharacterList and the boss data manager's bossDataList, so it must be valid in
/// both.
/// </summary>
public class UIBoss  
{
	// ステータスサイン種別
	public enum EStatusSign {
		/// <summary>
		/// The rotation in _UpdateStatusSign starts from the value after the current one, so -1
		/// makes the first search begin at attack-down (0).
		/// </summary>
		eSTATUS_NONE = -1,
		eSTATUS_ATTACK_DOWN = 0,
		eSTATUS_DEFENSE_DOWN = 1,
		eSTATUS_SPEED_DOWN = 2,
		eSTATUS_DOKU = 3,
		/// <summary>
		/// Count of real signs; it sizes the per-frame flag array and bounds the rotation index.
		/// </summary>
		eSTATUS_NUM = 4,
	}

	private const string	OBJECT_NAME = "ui_boss";
	/// <summary>
	/// x scale of the HP bar at full HP; _SetHpGauge multiplies it by hp/hpMax.
	/// </summary>
	private const float		HP_GAUGE_WIDTH = 139f;
	private const string	UI_DAMAGE_NUM_COMMON = "damage_num";
	private const string	UI_DAMAGE_NUM_TOP = "damage_num_enemy";
	private const string	UI_DAMEGE_NUM_ONE_TOP = "hit_dmg_num";
	private const string	UI_BOSS_GAUGE_TOP = "pusher_bsgauge";
	private const string	UI_BOSS_HP_GAUGE = "pusher_bsgage";
	private const string	UI_BOSS_DOWN_GAUGE = "pusher_bsgage_back";
	private const string	UI_BOSS_TARGET = "enemy_target";
	private const int		DAMAGE_DIGIT = 6;
	private const string	DAMAGE_SPRITE_COMMON_NAME = "num_";
	private const int		DAMAGE_ONE_NUM = 6;
	/// <summary>
	/// Children 0..3 of a single-hit number take digit positions 4 down to 1, computed as this
	/// value minus the child index.
	/// </summary>
	private const int		DAMAGE_ONE_INDEX_MAX = 4;
	/// <summary>
	/// Seconds each status sign stays up before _UpdateStatusSign moves to the next active one.
	/// </summary>
	private const float		STATUS_CHANGE_TIME = 1f;
	private const string	ICON_ANIMATION_IN_NAME = "bs_icon_in";
	private const string	ICON_ANIMATION_OUT_NAME = "bs_icon_out";
	private const string	GAUGE_ANIMATION_IN_NAME = "menu_list_from_right";
	private const string	GAUGE_ANIMATION_OUT_NAME = "menu_list_to_right";
	private const string	TARGET_ANIMATION_NAME = "enemy_target";
	private const string	ANIM_DAMAGE_SMALL = "damage_num_small";
	private const string	ANIM_DAMAGE_NORMAL = "damage_num_normal";
	private const string	ANIM_DAMAGE_BIG = "damage_num_big";
	/// <summary>
	/// x scale of the shared stun/bomb gauge when its ratio is 1; every fill ratio is capped at 1
	/// before it is multiplied by this.
	/// </summary>
	private const float		STUN_GAUGE_WIDTH = 139f;
	private const string	STUN_GAUGE = "stun_gage";
	private const string	STUN_SIGN = "stun";
	private const string	STUN_STAR = "stun_star";
	private const string	STATUS_SHIELD = "shield_icon";
	private const string	SPRITE_BS_COLOR = "bs_color";
	private const string	SPRITE_BS_HP_COLOR = "bs_hp_gage";
	private const string	SPRITE_BS_HP_COLOR_BASE = "bs_hp_gage";
	private const string	SPRITE_STUN_GAUGE = "bs_stun_gage";
	private const string	SPRITE_BOMB_GAUGE = "bs_bomb_gage";
	private const string	SPRITE_SKULL_GAUGE = "bs_skull_gage";

	// 敵データ
	public int no {
		get { return m_No; }
		set { m_No = value; }
	}

	private int				m_No = 0;
	private BossData		m_BossData;

	/// <summary>
	/// Last HP drawn; _UpdateHp compares it with BossData.hp so the bar is only rescaled when HP
	/// changes.
	/// </summary>
	private int				m_HpPoint;

	// ダメージ
    private float			m_DamageDispFrame;				// ダメージ表示時間
    private GameObject[]	m_aDamageNum = null;			// ダメージ数オブジェ

	/// <summary>
	/// Six single-hit slots used as a ring; each slot has its own countdown from 2.0 seconds.
	/// </summary>
	private float[]			m_DamageOneDispFrame;			// ダメージ１つ表示時間
    private GameObject[]	m_aDamageOneNum = null;			// ダメージ１つ数オブジェ
    /// <summary>
    /// Five number atlases, one per attribute, selected in PlayDamageOne by attribute value minus
    /// one.
    /// </summary>
    private GameObject[]	m_aDamageOneNumAtlas = null;	// ダメージ１つ数アトラス
	private ObnerenAnimation	m_StatusSign = null;
	private GameObject		m_UITop = null;				// ボスUITOP
	private GameObject		m_HpGauge = null;				// HPゲージ
	private GameObject		m_DownGauge = null;				// ダウンゲージ
	private GameObject    	m_TargetSign = null;			// ターゲットライン

	// スタン
	private GameObject		m_StunSign = null;				// スタン
	private GameObject		m_StunGauge = null;				// スタンゲージ
	private GameObject		m_StunStar = null;				// スタンの星
	
	// 剣
	private GameObject		m_SwordSign = null;				// 剣エフェクト
	private float			m_SwordDispFrame;				// 剣エフェクト再生

	// シールド
	private GameObject  	m_StatusShield = null;					// アイコン

	// -------------------------------------------------
    // Name : UIBoss
	// 詳細
	// -------------------------------------------------
	public UIBoss( int no, BossData bossData ) {
		// m_No and m_BossData must be set before _Initialize, which reads both to pick prefabs and
		// query stun and HP.
		m_No = no;
		m_BossData = bossData;

		// 初期化
		_Initialize();
	}

	// ダメージ追加用
	private int					m_Damage;
	/// <summary>
	/// Per slot, the starting value shown first and the final value it counts toward; _UpdateDamage
	/// blends between them.
	/// </summary>
	private int[]				m_DamageOneBase;
	private int[]				m_DamageOneResult;
	/// <summary>
	/// Per slot, seconds left in the 0.333-second count from base to result; its ratio to 0.333 is
	/// the blend weight.
	/// </summary>
	private float[]				m_DamageOneChangeFrame;
	/// <summary>
	/// Next ring slot to write; it wraps from 5 back to 0, so a seventh hit reuses the first slot.
	/// </summary>
	private int 				m_DamageOneIndex;
	/// <summary>
	/// True while a slot still has to count from base to result; cleared once the final value is
	/// fixed.
	/// </summary>
	private bool[]				m_DamageOneFlg;

	// ステータスサイン
	private EStatusSign			m_Status;
	/// <summary>
	/// Seconds the current sign has left; while it is above zero the rotation only counts down.
	/// </summary>
	private float				m_StatusSignTime;

	public GameObject uiTop {
		get { return m_UITop; }
	}
	public GameObject hpGauge {
		get { return m_HpGauge; }
	}

    // -------------------------------------------------
    // Name : _Initialize
	// 詳細 : 初期化
	// -------------------------------------------------
	private void _Initialize() {

		//------ HP -------
		m_HpPoint = 0;
			
		//------ Damage -------
		m_DamageDispFrame = 0.0f;
    
		// ダメージ１つ
		m_DamageOneDispFrame = new float[6];	// ダメージ表示時間
		m_DamageOneChangeFrame = new float[6];	// ダメージ表示時間
		for( int i = 0; i < 6; i++ ) {
			m_DamageOneDispFrame[i] = 0.0f;
			m_DamageOneChangeFrame[i] = 0.0f;
		}

		// Both panels are required here; every object loaded below is parented under one of them.
		Transform parentNormal	= PusherManager.Instance().panelNormal;
		Transform parentVfx	= PusherManager.Instance().panelVfx;

		// Used as an index into the five-entry name tables, so positionType must fall within 0..4.
		int posType = (int)m_BossData.positionType;

		// ステータス
		m_StatusSign = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/VFX/" + STATUS_SIGN_RESOURCE_NAME[posType], parentVfx ).GetComponent<ObnerenAnimation>();
		// The sign starts hidden and is shown either by PlayStatusSign or by the rotation in
		// _UpdateStatusSign.
		m_StatusSign.stopIgnoreLoop = false;
		m_StatusSign.gameObject.SetActive( false );

		// ソード
		m_SwordSign = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/VFX/fx_sword", parentVfx );
		m_SwordSign.SetActive( false );
		// 表示秒数
		m_SwordDispFrame = 0.0f;

		// ターゲット
		m_TargetSign = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/normal/enemy_target_" + POSITION_TYPE_NAME[posType], parentNormal );
		m_TargetSign.SetActive( false );

		//------ ゲージ系 -------
		m_UITop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/normal/" + UI_BOSS_GAUGE_TOP + POSITION_TYPE_NAME[posType], parentNormal );
		// These are children of m_UITop, so Destroy only nulls them after destroying the parent.
		m_HpGauge = m_UITop.transform.FindChild( UI_BOSS_HP_GAUGE ).gameObject;
		m_DownGauge = m_UITop.transform.FindChild( UI_BOSS_DOWN_GAUGE ).gameObject;

		//------ スタン -------
		m_StunSign	= ( m_UITop.transform.FindChild( STUN_SIGN ) ).gameObject;
		m_StunSign.SetActive( false );
		m_StunGauge	= ( m_UITop.transform.FindChild( STUN_GAUGE ) ).gameObject;
		m_StunGauge.SetActive( false );
		m_StunStar	= ( m_UITop.transform.FindChild( STUN_STAR ) ).gameObject;
		m_StunStar.SetActive( false );
		

		//------ ステータスのスプライト変更 -------
		m_StatusShield = (m_UITop.transform.FindChild(STATUS_SHIELD)).gameObject;
		// The icon shows only when the boss starts with at least one shield; zero or less hides it
		// and writes "x0" to its label.
		if ( m_BossData.statusShieldNum > 0 ) {
			SetStatusShieldVisible( true, m_BossData.statusShieldNum );
		} else {
			SetStatusShieldVisible( false, 0 );
		}

		//------ 属性 -------
		BossData bossData = m_BossData;
		// The attribute's enum value picks the sprite suffix, so attribute value 2 selects
		// "bs_color2".
		int attrNum = (int)bossData.activeAttribute;

		Transform trans = m_UITop.transform.FindChild( SPRITE_BS_COLOR );
		UISprite sprite = trans.GetComponent<UISprite>();
		if ( sprite != null ) {
			sprite.spriteName = SPRITE_BS_COLOR + attrNum.ToString();
		}
	
		// HPゲージ
		sprite = m_HpGauge.transform.GetComponent<UISprite>();
		if ( sprite != null ) {
			// Attribute value 1 uses the unsuffixed HP bar sprite; any other value appends its
			// number, so 3 gives "bs_hp_gage3".
			if ( attrNum == 1 ) {
				sprite.spriteName = SPRITE_BS_HP_COLOR;
			} else {
				sprite.spriteName = SPRITE_BS_HP_COLOR + attrNum.ToString();
			}
		}

		//------ ダメージ計算 -------
		m_Damage = 0;
		m_DamageOneBase = new int[6];
		m_DamageOneResult = new int[6];
		m_DamageOneFlg = new bool[6];
		for( int i = 0; i < 6; i++ ) {
			m_DamageOneBase[i] = 0;
			m_DamageOneResult[i] = 0;
			m_DamageOneFlg[i] = false;
		}
		m_DamageOneIndex = 0;

		m_Status = EStatusSign.eSTATUS_NONE;
		m_StatusSignTime = 0f;

		// HP初期化
		_InitHp();
	
		//-- ダメージ初期化
		_InitDamage();
		// -- スタンゲージ初期化
		_InitStun();

	}

	// -------------------------------------------------
	// Name : Destroy
	// 詳細 : 解放
	// -------------------------------------------------
	public void Destroy() {
		// ダメージ解除
		if ( m_aDamageNum != null ) {
			// All six digits share one loaded prefab, so the first digit's parent is that prefab
			// root.
			if ( m_aDamageNum[0] != null ) {
				if( m_aDamageNum[0].transform.parent.gameObject != null ) {	// 親を殺せば自動的に使っているNGUIオブジェクトも解放される。
					GameObject.Destroy( m_aDamageNum[0].transform.parent.gameObject );
				}
			}
			for( int i = 0; i < m_aDamageNum.Length; i++ ) {
				m_aDamageNum[i] = null;
			}
		}

		// ダメージ１つ解除
		if ( m_aDamageOneNum != null ) {
			if ( m_aDamageOneNum[0] != null ) {
				if( m_aDamageOneNum[0].transform.parent.gameObject != null ) {	// 親を殺せば自動的に使っているNGUIオブジェクトも解放される。
					GameObject.Destroy( m_aDamageOneNum[0].transform.parent.gameObject );
				}
			}
			for( int i = 0; i < m_aDamageOneNum.Length; i++ ) {
				m_aDamageOneNum[i] = null;
			}
		}

		// ダメージ１つアトラス解放
		if ( m_aDamageOneNumAtlas != null ) {
			// The atlases were loaded one by one as separate objects, so each must be destroyed
			// separately.
			for( int i = 0; i < 5; i++ ) {
				if ( m_aDamageOneNumAtlas[i] != null ) {
					GameObject.Destroy( m_aDamageOneNumAtlas[i] );
				}
			}
		}
		
		// ステータスサイン解除
		if ( m_StatusSign != null ) {
			GameObject.Destroy( m_StatusSign.gameObject );
			m_StatusSign = null;
		}

		// 剣エフェクト
		if ( m_SwordSign != null ) {

			GameObject.Destroy( m_SwordSign );
			m_SwordSign = null;
		}
	
		// ターゲット解除
		if ( m_TargetSign != null ) {
			GameObject.Destroy( m_TargetSign );
			m_TargetSign = null;
		}
		// ゲージ解除
		if ( m_UITop != null ) {
			GameObject.Destroy( m_UITop );
			m_UITop = null;
		}

		// These are children of m_UITop, which is already destroyed above; only the references are
		// cleared.
		m_HpGauge = null;
		m_DownGauge = null;
		
		// スタンゲージ

		m_StunSign = null;
		m_StunGauge = null;
		m_StunStar = null;
	}

	// -------------------------------------------------
	// Name : Update
	// 詳細 : 更新
	// -------------------------------------------------
	public void Update() {

		// These three run even during pause, so damage numbers, the sword effect and the HP bar
		// keep moving while gameplay is paused.
		_UpdateDamage();
		_UpdateSwordSign();
		_UpdateHp();
		//================================================
		//ここから下はポーズ中は止まる
		//================================================
		if(PauseManager.IsPause(1022))
		{
			return;
		}
		
		// ボムゲージ
		_UpdateBombGauge();

		// スタン関係
		_UpdateStun();
		// ステータス関係
		_UpdateStatusSign();
	}

	// -------------------------------------------------
	// Name : PlayDamage
	// 詳細	: ダメージを追加 
	// -------------------------------------------------
    public void PlayDamage( int damage ) {

		// Kept for _UpdateDamage, which reveals digit slot i only when this is at least 10 to the
		// power i.
		m_Damage = damage;

		// 計算
		m_DamageDispFrame = 2.75f;

 		// Slot i gets the sprite for the digit at position i but stays hidden; _UpdateDamage
 		// reveals the higher slots over the next 0.25 seconds.
 		for( int i = 0; i < 6; i++ ) {
           	int number = Utility.GetDigitValue( damage, i );

           	if( m_aDamageNum[i] != null ) {
            	// テクスチャの変更
                UISprite sprite = m_aDamageNum[i].transform.GetChild(0).GetComponent<UISprite>();
                string numTemp = DAMAGE_SPRITE_COMMON_NAME + number.ToString();
                sprite.spriteName = numTemp;
				// 再生しない
				m_aDamageNum[i].SetActive( false );
			}
		}

		// １番目だけ再生する
		_PlayDamageAnimation( m_aDamageNum[0] );
	}

	// -------------------------------------------------
	// Name : PlayDamageOne
	// 詳細	: ダメージを１つ追加 
	// -------------------------------------------------
	public void PlayDamageOne( int damage, int damage_base, CommonDefine.EAttribute attribute, DamageCalc.EDamageAttributeCompare attrCompType, bool isCritical ) {

		// Each hit picks its atlas by attribute value minus one, so the attribute must be 1..5; 0
		// would give index -1.
		UIAtlas atlas = m_aDamageOneNumAtlas[ (int)attribute - 1 ].GetComponent<UIAtlas>();

		// Base is the first number shown and damage the final one; _UpdateDamage later blends from
		// one to the other in this slot.
		m_DamageOneBase[ m_DamageOneIndex ] = damage_base;
		m_DamageOneResult[ m_DamageOneIndex ] = damage;
		m_DamageOneFlg[ m_DamageOneIndex ] = true;

		// 計算 0.05f * 6 + 1.0 + 0.5 + 0.2
		m_DamageOneDispFrame[ m_DamageOneIndex ] = 2.0f;

		// This equals 1.5 minus 1.167, the window in which _UpdateDamage runs the count, so the
		// blend reaches the result as that window closes.
		m_DamageOneChangeFrame[ m_DamageOneIndex ] = 0.333f;

		// The critical mark's starting x per slot; each hidden leading digit then shifts it 12
		// units right.
		float[] DAMAGE_ONE_POS_X = {
			12.0f,
			 0.0f,
			16.0f,
			 6.0f,
			 0.0f,
			 2.0f,
		};

		// ここで場所をいろいろと調整する
		Vector3 vec = m_aDamageOneNum[ m_DamageOneIndex ].transform.GetChild(4).localPosition;
		vec.x = DAMAGE_ONE_POS_X[m_DamageOneIndex];

		// 表示するんだぜ
		int childLength = m_aDamageOneNum[m_DamageOneIndex].transform.childCount;
		// Every child is shown first, and then leading digits the value does not need are hidden
		// again.
		for( int childIndex = 0; childIndex < childLength; childIndex++ ) {
			m_aDamageOneNum[ m_DamageOneIndex ].transform.GetChild(childIndex).GetComponent<UISprite>().gameObject.SetActive( true );
		}

		// ダメージが小さいので場所を調整して不要なものは非表示にする
		if ( damage_base < 10000 ) {
			m_aDamageOneNum[ m_DamageOneIndex ].transform.GetChild(0).GetComponent<UISprite>().gameObject.SetActive( false );
			vec.x = vec.x + 12;
		}
		if ( damage_base < 1000 ) {
			m_aDamageOneNum[ m_DamageOneIndex ].transform.GetChild(1).GetComponent<UISprite>().gameObject.SetActive( false );
			vec.x = vec.x + 12;
		}
		if ( damage_base < 100 ) {
			m_aDamageOneNum[ m_DamageOneIndex ].transform.GetChild(2).GetComponent<UISprite>().gameObject.SetActive( false );
			vec.x = vec.x + 12;
		}
		if ( damage_base < 10 ) {
			m_aDamageOneNum[ m_DamageOneIndex ].transform.GetChild(3).GetComponent<UISprite>().gameObject.SetActive( false );
			vec.x = vec.x + 12;
		}

		m_aDamageOneNum[ m_DamageOneIndex ].transform.GetChild(4).localPosition = vec;
		// クリティカル
		m_aDamageOneNum[ m_DamageOneIndex ].transform.GetChild(4).GetComponent<UISprite>().gameObject.SetActive( isCritical );

		// Digit children 0..3 take positions 4 down to 1 from DAMAGE_ONE_INDEX_MAX minus i, and
		// child 5 takes position 0, so six children hold the five digit places plus the mark.
		for( int i = 0; i < 4; i++ ) {
			UISprite sprite = m_aDamageOneNum[ m_DamageOneIndex ].transform.GetChild(i).GetComponent<UISprite>();
			// Asset名
			sprite.atlas = atlas;
			// 切り分け
             sprite.spriteName = DAMAGE_SPRITE_COMMON_NAME + Utility.GetDigitValue( damage_base, DAMAGE_ONE_INDEX_MAX - i );
		}

		{
			// 切り分け
			UISprite sprite = m_aDamageOneNum[ m_DamageOneIndex ].transform.GetChild(5).GetComponent<UISprite>();
			// Asset名
			sprite.atlas = atlas;
			// 切り分け
             sprite.spriteName = DAMAGE_SPRITE_COMMON_NAME + Utility.GetDigitValue( damage_base, DAMAGE_ONE_NUM - DAMAGE_ONE_NUM );
		}

		// ダメージ１つ
		if ( attrCompType == DamageCalc.EDamageAttributeCompare.eDAMAGE_ATTRIBUTE_COMPARE_BIG ) {
			// 優勢
			_PlayDamageAnimation( m_aDamageOneNum[ m_DamageOneIndex ], ANIM_DAMAGE_BIG );
		} else if ( attrCompType == DamageCalc.EDamageAttributeCompare.eDAMAGE_ATTRIBUTE_COMPARE_SMALL ) {
			// 劣勢
			_PlayDamageAnimation( m_aDamageOneNum[ m_DamageOneIndex ], ANIM_DAMAGE_SMALL );
		} else {
			// その他
			_PlayDamageAnimation( m_aDamageOneNum[ m_DamageOneIndex ], null );
		}

		// Move to the next ring slot; after slot 5 it wraps to 0 and overwrites the oldest hit.
		m_DamageOneIndex += 1;
		if ( m_DamageOneIndex >= DAMAGE_ONE_NUM ) {
			m_DamageOneIndex = 0;
		}
	}

	// -------------------------------------------------
	// Name : SetHpGauge
	// 詳細	: HPゲージをセット
	// -------------------------------------------------
	public void SetHpGauge() {
		// HP初期化
		_InitHp();
	}

	// -------------------------------------------------
	// Name : PlayStatusSign
	// 詳細	: ステータスサイン表示
	// -------------------------------------------------
	private static readonly string[] STATUS_SIGN_SPRITE_NAME = {
		"atk_down",
		"def_down",
		"spd_down",
		"doku",
	};

	/// <summary>
	/// Indexed by the boss's position type, in the same order as POSITION_TYPE_NAME.
	/// </summary>
	private static readonly string[] STATUS_SIGN_RESOURCE_NAME = {
		"status_sigh_bs_1",
		"status_sigh_bs_2l",
		"status_sigh_bs_2r",
		"status_sigh_bs_3l",
		"status_sigh_bs_3r",
	};

	/// <summary>
	/// Suffixes appended to prefab paths, indexed by the position type cast to int.
	/// </summary>
	private static readonly string[] POSITION_TYPE_NAME = {
		"1",
		"2l",
		"2r",
		"3l",
		"3r",
	};



	public void PlayStatusSign( EStatusSign status ) {

		// A sign that is already showing is left alone, so a second call during the rotation does
		// not reset it; the cast to int below requires a real sign, not eSTATUS_NONE.
		if ( m_StatusSign.gameObject.activeInHierarchy == false )
		{
			// ステータスのサインを表示する
			m_StatusSign.gameObject.SetActive( true );
			m_StatusSign.PlayOwn(true);
			m_Status = status;
			// Holds this sign for one second before _UpdateStatusSign's rotation may replace it.
			m_StatusSignTime = 1.0f;

			UISprite sprite = m_StatusSign.transform.GetChild(0).GetComponent<UISprite>();
			sprite.spriteName = STATUS_SIGN_SPRITE_NAME[ (int)m_Status ];
		}
	}

	// -------------------------------------------------
	// Name : StopStatusSignAll
	// 詳細	: ステータスサインやめ
	// -------------------------------------------------
	public void StopStatusSignAll() {
		// Only hides the sign; m_Status and its timer stay as they are, so the next unpaused
		// update may show it again.
		m_StatusSign.gameObject.SetActive( false );
	}

	// -------------------------------------------------
	// Name : AnimationIn
	// 詳細	: ボスUIイン
	// -------------------------------------------------
	public void AnimationIn() {
		// ObnerenAnimation
		MenuUtility.PlayColorObneren( m_UITop, true );
	}

	// -------------------------------------------------
	// Name : AnimationOut
	// 詳細	: ボスUIアウト
	// -------------------------------------------------
	public void AnimationOut() {
		// ObnerenAnimation
		MenuUtility.PlayColorObneren( m_UITop, false );
	}

	// -------------------------------------------------
	// Name : SetVisibleStunStar
	// 詳細	: スタンの星表示切り替え
	// -------------------------------------------------
	public void SetVisibleStunStar( bool visible ) {
		// The sign and the star are switched together, and each is checked for null so this still
		// works after Destroy.
		if ( m_StunSign != null ) {
			m_StunSign.SetActive( visible );
		}
		if ( m_StunStar != null ) {
			m_StunStar.SetActive( visible );
		}
	}

    // -------------------------------------------------
    // Name : _InitHp
	// 詳細 : HPの初期化
	// -------------------------------------------------
	private void _InitHp() {
	    // Stores the current HP before drawing, so _UpdateHp sees no change on the next frame.
	    m_HpPoint = m_BossData.hp;
		_SetHpGauge();
	}

    // -------------------------------------------------
    // Name : _InitDamage
	// 詳細 : ダメージ初期化
	// -------------------------------------------------
    private void _InitDamage() {

		int posType = (int)m_BossData.positionType;

		// One prefab holds all six combo digits; its children are found by name below.
		GameObject prefab_damage_num = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/VFX/damage_num_enemy_" + POSITION_TYPE_NAME[posType], PusherManager.Instance().panelVfx );

   	    m_aDamageNum = new GameObject[6];
       	for( int i = 0; i < 6; i++ ) {
			// Slot i is looked up as "damage_num" followed by 6 minus i, so slot 0 is damage_num6
			// and slot 5 is damage_num1.
			string number  = UI_DAMAGE_NUM_COMMON + ( 6 - i ).ToString();

           	m_aDamageNum[i] = prefab_damage_num.transform.FindChild( number ).gameObject;

			// 無効にしておく
			m_aDamageNum[i].SetActive( false );
		}

		GameObject prefab_damage_one_num = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/VFX/hit_dmg_num_" + POSITION_TYPE_NAME[posType], PusherManager.Instance().panelVfx );

   	    m_aDamageOneNum = new GameObject[6];
       	for( int i = 0; i < 6; i++ ) {
			// Slot i maps to "hit_num_pc" plus i+1 plus "_a", so slot 0 is hit_num_pc1_a.
			string number  = "hit_num_pc" + ( i + 1 ).ToString() + "_a";

           	m_aDamageOneNum[i] = prefab_damage_one_num.transform.Find( number ).gameObject;

			// 無効にしておく
			m_aDamageOneNum[i].SetActive( false );
		}
		// アトラス
   	    m_aDamageOneNumAtlas = new GameObject[5];
       	for( int i = 0; i < 5; i++ ) {
           	string name = "UI/atlas/common/hit_dmg_num" + ( i + 1).ToString();
			// The atlases are loaded as hidden objects, and PlayDamageOne reads their UIAtlas
			// component.
			m_aDamageOneNumAtlas[i] = GameLoader.Instance().AssetLoadObject( name, PusherManager.Instance().panelVfx );
			// 無効にしておく
			m_aDamageOneNumAtlas[i].SetActive( false );
		}
	}

    // -------------------------------------------------
    // Name : _InitStun
	// 詳細 : スタン初期化 
	// -------------------------------------------------
	private void _InitStun() {
		
		// A boss that is already stunned when its UI is built shows its star and stun sign at
		// once.
		if ( BossManager.Instance().bossCharacterList[ m_No ].IsStun() )
		{
			// 星を表示する
			SetVisibleStunStar( true );
		}

		// スタン
		BossData bossData = m_BossData;
		// If stun is visible, the gauge shows elapsed stun time while the boss is stunned and
		// gathered stun points otherwise. For example, 30 points of 120 gives 0.25 and a scale of
		// 34.75.
		if ( bossData.IsStunVisible() )
		{
			// ゲージを表示する
			m_StunGauge.SetActive( true );
			// ☆スタンゲージ
			if ( BossManager.Instance().bossCharacterList[ m_No ].IsStun() )
			{
				// スプライト変更
				float stunMax = bossData.GetStunTimeMax();
				float now = bossData.stunTime;

				float percent = (float)now / (float)stunMax;
				// Capped so that overshooting values never stretch the gauge past its full width.
				percent = Mathf.Min( percent, 1.0f );

				// 長さの変更
				{
					Vector3 scale = m_StunGauge.transform.localScale;
					scale.x =  STUN_GAUGE_WIDTH * percent;
					m_StunGauge.transform.localScale = scale;
				}

			} else {
				// スプライト変更
				float stunMax = bossData.GetStunPointMax();
				float now = bossData.stunPoint;

				float percent = (float)now / (float)stunMax;
				percent = Mathf.Min( percent, 1.0f );

				// 長さの変更
				{
					Vector3 scale = m_StunGauge.transform.localScale;
					scale.x =  STUN_GAUGE_WIDTH * percent;
					m_StunGauge.transform.localScale = scale;
				}
			}
		}
		else
		{
			// ゲージを非表示にする
			m_StunGauge.SetActive( false );
		}
	}

    // -------------------------------------------------
    // Name : _UpdateHp
	// 詳細 : HP更新
	// -------------------------------------------------
	private void _UpdateHp() {
        // Compares with the cached value rather than redrawing each frame; _SetHpGauge reads
        // BossData.hp itself.
        int hpPoint = m_BossData.hp;

        // HP更新
        if ( m_HpPoint != hpPoint ) {
            _SetHpGauge();

            // HPの保存
            m_HpPoint = hpPoint;
        }
    }

    // -------------------------------------------------
    // Name : _UpdateDamage
	// 詳細 : ダメージ更新
	// -------------------------------------------------
    private void _UpdateDamage() {
		// ダメージ更新
       	if( m_DamageDispFrame > 0.0f ) {
            // Digit i is due once 0.05 times i seconds have passed, for example digit 3 after 0.15
            // seconds; the activeInHierarchy check keeps each digit from restarting on later
            // frames.
            m_DamageDispFrame -= Time.deltaTime;
       	    for( int i = 1; i < 6; i++ ) {
				if ( ( m_DamageDispFrame < ( 2.75f - ( 0.05f * (float)i ) ) ) && ( m_aDamageNum[ i ].activeInHierarchy == false ) ) {
					
					// 再生
					int	value = 1;

					// Builds 10 to the power i, so with m_Damage 4200 digits 1 to 3 appear and
					// digits 4 and 5 stay hidden.
					for( int j = 0; j < i; j++ ) {
						value = value * 10;
					}

					if ( m_Damage >= value ) {
						// 再生
						_PlayDamageAnimation( m_aDamageNum[ i ] );
					}
				}
       	    }
		
			// Every digit, slot 0 included, is hidden together once the 2.75 seconds have passed.
			if ( m_DamageDispFrame <= 0.0f ) {
	            for( int i = 0; i < 6; i++ ) {
	                m_aDamageNum[i].SetActive(false);
	            }
			}
        }

		// ダメージ１つ更新
        for( int i = 0; i < 6; i++ ) {
        	// Each slot ages on its own; it shows base for its first 0.5 seconds, then counts
        	// toward the result.
        	if( m_DamageOneDispFrame[i] > 0.0f ) {
            	m_DamageOneDispFrame[i] -= Time.deltaTime;

				if ( m_DamageOneFlg[i] ) {
					// 一瞬で変わるのを防ぐため
					if ( m_DamageOneDispFrame[i] <= 1.5f ) {
						// １つの変わる時間を減少
						m_DamageOneChangeFrame[i] -= Time.deltaTime;
						if ( m_DamageOneChangeFrame[i] <= 0.0f ) {
							m_DamageOneChangeFrame[i] = 0.0f;
						}

						// この変更中だけダメージ再設定
						float[] DAMAGE_ONE_POS_X = {
							12.0f,
							 0.0f,
							16.0f,
							 6.0f,
							 0.0f,
							 2.0f,
						};

						// ここで場所をいろいろと調整する
						Vector3 vec = m_aDamageOneNum[ i ].transform.GetChild(4).localPosition;
						vec.x = DAMAGE_ONE_POS_X[i];

						// ダメージの変化
						float change = m_DamageOneChangeFrame[i] / 0.333f;
						int setDamage = (int)( m_DamageOneBase[i] * change + m_DamageOneResult[i] * ( 1.0f - change ) );
						// After about 0.833 seconds the final value is fixed and the flag is
						// cleared, so later frames skip this rewrite.
						if ( m_DamageOneDispFrame[i] < 1.167f ) {
							m_DamageOneFlg[i] = false;
							setDamage = m_DamageOneResult[i];
						}

						// 表示するんだぜ
						int childLength = m_aDamageOneNum[i].transform.childCount;
						for( int childIndex = 0; childIndex < childLength; childIndex++ ) {
							// クリティカル表示(4番目)は PlayDamageOne で設定した状態のまま
							if ( childIndex == 4 ) { continue; }
							m_aDamageOneNum[ i ].transform.GetChild(childIndex).GetComponent<UISprite>().gameObject.SetActive( true );
						}

						// ダメージが小さいので場所を調整して不要なものは非表示にする
						if ( setDamage < 10000 ) {
							m_aDamageOneNum[ i ].transform.GetChild(0).GetComponent<UISprite>().gameObject.SetActive( false );
							vec.x = vec.x + 12;
						}
						if ( setDamage < 1000 ) {
							m_aDamageOneNum[ i ].transform.GetChild(1).GetComponent<UISprite>().gameObject.SetActive( false );
							vec.x = vec.x + 12;
						}
						if ( setDamage < 100 ) {
							m_aDamageOneNum[ i ].transform.GetChild(2).GetComponent<UISprite>().gameObject.SetActive( false );
							vec.x = vec.x + 12;
						}
						if ( setDamage < 10 ) {
							m_aDamageOneNum[ i ].transform.GetChild(3).GetComponent<UISprite>().gameObject.SetActive( false );
							vec.x = vec.x + 12;
						}

						// Only sprite names change here; the atlas chosen in PlayDamageOne stays
						// in place.
						for( int j = 0; j < 4; j++ ) {
							UISprite sprite = m_aDamageOneNum[ i ].transform.GetChild(j).GetComponent<UISprite>();
							// 切り分け
				            sprite.spriteName = DAMAGE_SPRITE_COMMON_NAME + Utility.GetDigitValue( setDamage, DAMAGE_ONE_INDEX_MAX - j );
						}

						{
							// 切り分け
							UISprite sprite = m_aDamageOneNum[ i ].transform.GetChild(5).GetComponent<UISprite>();
							// 切り分け
				            sprite.spriteName = DAMAGE_SPRITE_COMMON_NAME + Utility.GetDigitValue( setDamage, DAMAGE_ONE_NUM - DAMAGE_ONE_NUM );
						}
					}
				}

            	// The slot is hidden after 2 seconds. The flag and buffers are kept until
            	// PlayDamageOne reuses the slot.
            	if( m_DamageOneDispFrame[i] <= 0.0f ) {
					// 非表示にする
                    m_aDamageOneNum[i].SetActive(false);
              	}
           	}
        }
    }

	// -------------------------------------------------
	// Name : _UpdateBombGauge
	// 詳細	: ボムゲージ更新
	// -------------------------------------------------
	private void _UpdateBombGauge() {
		BossData bossData = m_BossData;

		// ☆スタンゲージ
		if ( ! BossManager.Instance().bossCharacterList[ m_No ].IsStun() )
		{
			float numMax = 0.0f;
			float num = 0.0f;

			string resourceName = SPRITE_BOMB_GAUGE;

			// Both pre-types show what remains of the countdown. With attackPreParam 10 and
			// dropTime 4 the ratio is 0.6 and the scale is 83.4; other pre-types leave both values
			// at 0.
			switch ( bossData.currentAttack.attackPreType )
			{
			case BossData.EAttackPreType.eATTACK_PRE_TYPE_TIME:
				numMax = bossData.currentAttack.attackPreParam;
				num = numMax - bossData.dropTime;

				// Coin attacks use the skull sprite; every other attack keeps the bomb sprite.
				if ( ( bossData.currentAttack.attackType == BossData.EAttackType.eATTACK_TYPE_COIN ) || 
					( bossData.currentAttack.attackType == BossData.EAttackType.eATTACK_TYPE_COIN_LOOP ) ) {
					resourceName = SPRITE_SKULL_GAUGE;
				}
				break;

			case BossData.EAttackPreType.eATTACK_PRE_TYPE_COIN_NUM:
				numMax = bossData.currentAttack.attackPreParam;
				num = numMax - bossData.dropCount;

				if ( ( bossData.currentAttack.attackType == BossData.EAttackType.eATTACK_TYPE_COIN ) || 
					( bossData.currentAttack.attackType == BossData.EAttackType.eATTACK_TYPE_COIN_LOOP ) ) {
					resourceName = SPRITE_SKULL_GAUGE;
				}
				break;
			}

			// スプライト変更
			float stunMax = numMax;
			float now = num;

			float percent = (float)now / (float)stunMax;
			percent = Mathf.Min( percent, 1.0f );

			// 長さの変更
			{
				Vector3 scale = m_StunGauge.transform.localScale;
				scale.x =  STUN_GAUGE_WIDTH * percent;
				m_StunGauge.transform.localScale = scale;
			}
			// 画像の差し替え
			m_StunGauge.GetComponent<UISprite>().spriteName = resourceName;

			// Shown every unpaused frame while not stunned, even if _InitStun hid it because stun
			// was not visible.
			m_StunGauge.SetActive( true );
		}
	}

    // -------------------------------------------------
    // Name : _UpdateStun
	// 詳細 : スタン関係の更新
	// -------------------------------------------------
    private void _UpdateStun() {
		BossData bossData = m_BossData;

		// ☆スタンゲージ
		if ( BossManager.Instance().bossCharacterList[ m_No ].IsStun() )
		{
			// スプライト変更
			float stunMax = bossData.GetStunTimeMax();
			// Fills by elapsed stun time over its maximum and switches to the stun sprite,
			// replacing the bomb sprite set while the boss was not stunned.
			float now = bossData.stunTime;

			float percent = (float)now / (float)stunMax;
			percent = Mathf.Min( percent, 1.0f );

			// 長さの変更
			{
				Vector3 scale = m_StunGauge.transform.localScale;
				scale.x =  STUN_GAUGE_WIDTH * percent;
				m_StunGauge.transform.localScale = scale;
			}

			// 画像の差し替え
			m_StunGauge.GetComponent<UISprite>().spriteName = SPRITE_STUN_GAUGE;

			m_StunGauge.SetActive( true );
		}
	}

    // -------------------------------------------------
    // Name : _UpdateStatusSign
	// 詳細 : ステータスサイン
	// -------------------------------------------------
	private void _UpdateStatusSign() {

		// Rebuilt every frame from the boss's current state, so a debuff that ends drops out of
		// the next rotation.
		bool[] statusSignFlg = new bool[ (int)EStatusSign.eSTATUS_NUM ];
		for( int i = 0; i < statusSignFlg.Length; i++ ) {
			statusSignFlg[i] = false;
		}

		BossData bossData = m_BossData;
		PlayerData playerData = DataManager.Instance().playerData;

		// 数字だけで処理する
		if ( bossData.GetAttackDownNum() > 0 ) {
			statusSignFlg[0] = true;
		}
		if ( bossData.GetDefenseDownNum() > 0 ) {
			statusSignFlg[1] = true;
		}
		if ( bossData.GetSpeedDownNum() > 0 ) {
			statusSignFlg[2] = true;
		}


		// 毒状態にあるか
		if ( ( playerData.isUsePoisonSkill == true ) 
		  && ( ! DataManager.Instance().bossDataManager.bossDataList[ m_No ].IsDead() )
		  && ( ! DataManager.Instance().bossDataManager.bossDataList[ m_No ].IsStatusShield() ) )		//	ボス無敵時
		{
			statusSignFlg[3] = true;
		}

		if ( m_StatusSignTime <= 0.0f ) {

			// Starts after the current sign and wraps around. With defense-down (1) showing and
			// flags 0 and 3 set, index 2 is skipped and poison (3) is picked; with nothing set the
			// result is eSTATUS_NONE.
			int offset = (int)m_Status;
			EStatusSign status = EStatusSign.eSTATUS_NONE;
			for( int i = 0; i < (int)EStatusSign.eSTATUS_NUM; i++ ) {
				// 表現順は決まっているので、今表示しているメンバの次から探索
				offset++;
				if ( offset >= (int)EStatusSign.eSTATUS_NUM ) {
					offset = 0;
				}
				if ( statusSignFlg[offset] == true ) {
					// 表示すべき
					status = (EStatusSign)offset;
					break;
				}
			}
			m_Status = status;

			if ( m_Status != EStatusSign.eSTATUS_NONE ) {
				string name = STATUS_SIGN_SPRITE_NAME[(int)m_Status];
				UISprite sprite = m_StatusSign.transform.GetChild(0).GetComponent<UISprite>();
				sprite.spriteName = name;
				m_StatusSign.gameObject.SetActive( true );
				m_StatusSignTime = STATUS_CHANGE_TIME;
			} else {
				// No active status: the animation is stopped and the sign is hidden, and the next
				// unpaused frame searches again at once because the timer is still at or below
				// zero.
				m_StatusSign.StopOwn(true);
				m_StatusSign.gameObject.SetActive( false );
			}
		} else {
			m_StatusSignTime -= Time.deltaTime;
		}
	}
	
	// -------------------------------------------------
	// Name : _SetHpGauge
	// 詳細	: HPゲージの登録
	// -------------------------------------------------
	private void _SetHpGauge() {
    	BossData bossData = m_BossData;

		int hp = bossData.hp;
		int hpMax = bossData.hpMax;

		float hpPercent = (float)hp / (float)hpMax;
        // For example, 500 of 1000 HP gives a width of 69.5; only x is changed, and the y and z
        // scale are kept.
        float width = HP_GAUGE_WIDTH * hpPercent;

		// 長さの変更
		{
			Transform trans = m_HpGauge.transform;
			float y = trans.localScale.y;
			float z = trans.localScale.z;
			trans.localScale = new Vector3( width, y, z );
		}
	}

    // -------------------------------------------------
    // Name : _PlayDamageAnimation
	// 詳細 : ダメージのアニメーションの再生
	// -------------------------------------------------
	private void _PlayDamageAnimation( GameObject obj, string anmName = null ) {

		// Activated before Play so that the Animation component can run on a live object.
		obj.SetActive( true );

		// アニメーション開始
		Animation anm = obj.GetComponent<Animation>();
		if ( anmName == null ) {
			anm.Play();
		} else {
			anm.Play( anmName );
		}
	}

	// ------------------------------------
	// ソードエフェクト
	// ------------------------------------

	// 再生
	public void PlaySwordSign() {
		m_SwordSign.SetActive( true );

		// Only the sword_image child is moved; its x depends on the boss position, and the default
		// case keeps the prefab's x.
		GameObject swordImage = m_SwordSign.transform.Find( "sword_image" ).gameObject;
		// 座標変える
		Vector3 vec = swordImage.transform.localPosition;

		// 位置によって変更
		switch( m_BossData.positionType ) {
		case BossData.EEnemyPosition.eSTATE_ENEMY_POS_2L:
			vec.x = -120;
			break;
		case BossData.EEnemyPosition.eSTATE_ENEMY_POS_2R:
			vec.x = 120;
			break;
		case BossData.EEnemyPosition.eSTATE_ENEMY_POS_3L:
			vec.x = -216;
			break;
		case BossData.EEnemyPosition.eSTATE_ENEMY_POS_3R:
			vec.x = 216;
			break;
		default:
			break;
		}

		swordImage.transform.localPosition = vec;

		MenuUtility.PlayColorObneren( swordImage, true );
		// The fade duration becomes the display time, and _UpdateSwordSign hides the effect once
		// it runs out.
		m_SwordDispFrame = MenuUtility.GetColorObnerenDurationTime( swordImage, true );
	}

	// 更新
	private void _UpdateSwordSign() {
		if ( m_SwordDispFrame > 0.0f ) {
			m_SwordDispFrame -= Time.deltaTime;
			// Clamped at zero so the countdown stays idle until the next PlaySwordSign.
			if ( m_SwordDispFrame <= 0.0f ) {
				m_SwordDispFrame = 0;
				// 再生　とめとく
				m_SwordSign.SetActive( false );
			}
		}
	}

	// -------------------------------------------------
	// Name : SetTargetSignVisible
	// 詳細 : ターゲットの表示のセット
	// -------------------------------------------------
	public void SetTargetSignVisible( bool visible ) {
		m_TargetSign.SetActive( visible );
		if( visible ){
			// Rewinding to time 0 after Play makes the marker animation start from the beginning
			// each time it is shown.
			m_TargetSign.animation.Play( "enemy_target" );
			m_TargetSign.animation.enabled = true;
			m_TargetSign.animation[ "enemy_target" ].time = 0;
		}
	}

	// 属性を変更
	public void ChangeAttributeUI( CommonDefine.EAttribute attribute ) {
		Transform trans = m_UITop.transform.FindChild( SPRITE_BS_COLOR );
		UISprite sprite = trans.GetComponent<UISprite>();
		if ( sprite != null ) {
			sprite.spriteName = SPRITE_BS_COLOR + ((int)attribute).ToString();
		}
	
		// HPゲージ
		sprite = m_HpGauge.transform.GetComponent<UISprite>();
		if ( sprite != null ) {
			// Matches _Initialize: the fire attribute gets the unsuffixed HP sprite, and every
			// other attribute appends its number.
			if ( attribute == CommonDefine.EAttribute.eATTR_FIRE ) {
				sprite.spriteName = SPRITE_BS_HP_COLOR;
			} else {
				sprite.spriteName = SPRITE_BS_HP_COLOR + ((int)attribute).ToString();
			}
		}
	}

	public void SetStatusShieldVisible( bool visible, int shieldNum = 0 ) {
		if ( m_StatusShield != null ) {
			m_StatusShield.SetActive( visible );
			// The label is written even when hiding, so a count of 3 reads "x3" and the default
			// gives "x0".
			string str = "x" + shieldNum;
			( m_StatusShield.transform.FindChild( "shield_num" ) ).GetComponent<UILabel>().text = str;
		}
	}
}
