/*
 * Drives the gacha box-opening effect and times its sound effects. The constructor finds or loads
 * the effect object under the given popup panel, and SetBoxType swaps the box texture and shows
 * the stars and keys that match the box. The caller then passes the elapsed time to Update, which
 * compares it with fixed time marks and advances at most one state per call. _ChangeState plays
 * the new state's sound once on entry. Which key states are visited depends on the stored box
 * type, and eSTATE_SE_WHITE_FADE is the final state.
 */
using UnityEngine;

public class GachaGetEffect
{
	public enum EEffectState
	{
		eSTATE_NONE = - 1,
		eSTATE_START_EFFECT,							// ガチャスタート
		eSTATE_SE_MOVE,									// ボックスが移動する最後に効果音再生
		eSTATE_SE_KEY_LEFT,								// 左のカギが開く効果音再生
		eSTATE_SE_KEY_CENTER,							// 真中のカギが開く効果音再生(金箱以下なら呼ばれない)
		eSTATE_SE_KEY_RIGHT,							// 右のカギが開く効果音再生(銀箱以下なら呼ばれない)
		eSTATE_SE_OPEN,									// ボックスが空く最後に効果音再生
		eSTATE_SE_WHITE_FADE,							// 途中でホワイトフェードをかける

		eSTATE_NUM,
	}

	//=========================================================================
	// 定数定義
	//=========================================================================
	private const string FILE_PATH = "event/";
	
	// ゲームオブジェクト
	private const string OBJECT_NAME = "e_gacha_get";
	private const string TEXTURE_NAME = "te_gget_box";
	private const string POPUP_PANEL_NAME = "Panel(POPUP)";

	// 効果音を鳴らすタイミング(秒)
	private const float BOX_MOVE_TIME		= 0.91f;		// 箱が移動するまで
	private const float KEY_LEFT_TIME		= 2.24f;		// 左のカギ
	private const float KEY_CENTER_TIME		= 2.40f;		// 真中のカギ
	private const float KEY_RIGHT_TIME		= 2.56f;		// 右のカギ
	private const float BOX_OPEN_TIME		= 3.00f;		// 箱が開く。それ以降にWHITEのフェードがくる
	private const float WHITE_FADE_TIME		= 3.91f;		// 開けた箱からホワイトフェード開始

	private const string SE_BOX_MOVE = "sound_se_gacha_move";
	private const string SE_KEY_OPEN = "sound_se_gacha_key";
	private const string SE_BOX_OPEN = "sound_se_gacha_open";
	private const string SE_WHITE_FADE = "sound_se_whitefade";

	//=========================================================================
	// メンバ変数定義
	//=========================================================================
	private float m_Time;
	/// <summary>
	/// Not set in the constructor, so it starts at the enum default 0, which is
	/// eSTATE_START_EFFECT; the public setter lets a caller restart or jump the sequence.
	/// </summary>
	private EEffectState m_State;
	private CommonDefine.ETreasureBoxType m_BoxType;
	private GameObject m_EffectObject;

	//=========================================================================
	// プロパティ
	//=========================================================================
	public EEffectState state {
		get	{ return m_State; }
		set	{ m_State = value; }
	}

	public GameObject effectObject
	{
		get	{ return m_EffectObject; }
	}

	//=========================================================================
	// メンバ関数
	//=========================================================================
	// コンストラクタ
	public GachaGetEffect( CommonDefine.ETreasureBoxType boxType, string popupName = POPUP_PANEL_NAME )
	{
		m_BoxType = boxType;
		if( m_EffectObject == null )
		{
			m_EffectObject = GameObject.Find( OBJECT_NAME );
			if( m_EffectObject == null )
			{
				GameObject effectPanel = GameObject.Find( popupName );
				m_EffectObject = GameLoader.Instance().AssetLoadObject( FILE_PATH + "prefab/" + OBJECT_NAME, effectPanel.transform, OBJECT_NAME );
			}
		}
		SetBoxType( boxType );
	}

	~GachaGetEffect()
	{
	}

	// ボックスの種類の切り替え
	public void SetBoxType( CommonDefine.ETreasureBoxType boxType )
	{
		m_BoxType = boxType;
		UISprite box = m_EffectObject.transform.Find( "e_gg_box1_a/e_gg_box1" ).GetComponent< UISprite >();
		Material material = box.material;
		if( boxType != CommonDefine.ETreasureBoxType.eBOX_TYPE_NONE ) {
			// The texture name is TEXTURE_NAME plus the box type's integer value plus one, so a
			// value of 0 loads "event/texture/te_gget_box1". eBOX_TYPE_NONE keeps the material's
			// current texture.
			material.mainTexture = LoadAssetBundle.Load( FILE_PATH + "texture/" + TEXTURE_NAME + ( ( int )boxType + 1 ) ) as Texture;
		}

		UISprite leftStar = m_EffectObject.transform.Find( "e_gg_star_c_a/e_gg_star_c" ).GetComponent< UISprite >();
		UISprite rightStar = m_EffectObject.transform.Find( "e_gg_star_lr_a/e_gg_star_lr" ).GetComponent< UISprite >();
		GameObject leftKey = m_EffectObject.transform.Find( "e_gg_key_l_a" ).gameObject;
		GameObject rightKey = m_EffectObject.transform.Find( "e_gg_key_r_a" ).gameObject;
		// Green shows one small star and no keys, red one large star and the left key, and gold
		// and silver both stars and both keys. Other types leave the sprites as they were.
		switch( m_BoxType )
		{
		case CommonDefine.ETreasureBoxType.eBOX_TYPE_GREEN:
			leftStar.spriteName = "star_small";
			rightStar.gameObject.SetActive( false );
			leftKey.SetActive( false );
			rightKey.SetActive( false );
			break;
		case CommonDefine.ETreasureBoxType.eBOX_TYPE_RED:
			leftStar.spriteName = "star_large";
			rightStar.gameObject.SetActive( false );
			leftKey.SetActive( true );
			rightKey.SetActive( false );
			break;
		case CommonDefine.ETreasureBoxType.eBOX_TYPE_GOLD:
		case CommonDefine.ETreasureBoxType.eBOX_TYPE_SILVER:
			leftStar.spriteName = "star_large";
			rightStar.spriteName = "star_large";
			rightStar.gameObject.SetActive( true );
			leftKey.SetActive( true );
			rightKey.SetActive( true );
			break;
		}
	}

	// ステートチェンジ
	private void _ChangeState( EEffectState state )
	{
		// The state is stored before the sound plays, and sounds play only here, so each state's
		// sound plays once per entry; eSTATE_START_EFFECT has none.
		m_State = state;
		switch( m_State )
		{
		case EEffectState.eSTATE_SE_MOVE:
			SoundCommon.PlaySound( SE_BOX_MOVE, false );
			break;
		case EEffectState.eSTATE_SE_KEY_LEFT:
		case EEffectState.eSTATE_SE_KEY_CENTER:
		case EEffectState.eSTATE_SE_KEY_RIGHT:
			SoundCommon.PlaySound( SE_KEY_OPEN, false );
			break;
		case EEffectState.eSTATE_SE_OPEN:
			SoundCommon.PlaySound( SE_BOX_OPEN, false );
			break;
		case EEffectState.eSTATE_SE_WHITE_FADE:
			SoundCommon.PlaySound( SE_WHITE_FADE, false );
			break;
		}
	}

	// 経過時間による更新
	public void Update( float time )
	{
		// Each call moves at most one state even if time has passed several marks, so after a long
		// frame the remaining steps catch up on later calls, each playing its sound.
		m_Time = time;
		switch( m_State )
		{
		case EEffectState.eSTATE_START_EFFECT:		// ガチャスタート
			if( m_Time > BOX_MOVE_TIME ) {
				_ChangeState( EEffectState.eSTATE_SE_MOVE );
			}
			break;
		case EEffectState.eSTATE_SE_MOVE:			// ボックスが移動する
			if( m_Time > KEY_LEFT_TIME ) {
				_ChangeState( EEffectState.eSTATE_SE_KEY_LEFT );
			}
			break;
		case EEffectState.eSTATE_SE_KEY_LEFT:		// 左のカギが開く効果音再生
			// Green boxes go straight from the left key to opening at BOX_OPEN_TIME, skipping both
			// later key sounds. Example: a green box stays here at 2.5 s and moves to
			// eSTATE_SE_OPEN at 3.01 s.
			if( m_BoxType == CommonDefine.ETreasureBoxType.eBOX_TYPE_GREEN ) {
				if( m_Time > BOX_OPEN_TIME ) {
					_ChangeState( EEffectState.eSTATE_SE_OPEN );
				}
			}
			else {
				if( m_Time > KEY_CENTER_TIME ) {
					_ChangeState( EEffectState.eSTATE_SE_KEY_CENTER );
				}
			}
			break;
		case EEffectState.eSTATE_SE_KEY_CENTER:		// 真中のカギが開く効果音再生(金箱以下なら呼ばれない)
			// Red boxes open after the centre key; gold, silver and other non-green types also
			// pass through the right key at KEY_RIGHT_TIME. Example: a gold box in this state at
			// 2.6 s moves to eSTATE_SE_KEY_RIGHT.
			if( m_BoxType == CommonDefine.ETreasureBoxType.eBOX_TYPE_RED ) {
				if( m_Time > BOX_OPEN_TIME ) {
					_ChangeState( EEffectState.eSTATE_SE_OPEN );
				}
			}
			else {
				if( m_Time > KEY_RIGHT_TIME ) {
					_ChangeState( EEffectState.eSTATE_SE_KEY_RIGHT );
				}
			}
			break;
		case EEffectState.eSTATE_SE_KEY_RIGHT:		// 右のカギが開く効果音再生(銀箱以下なら呼ばれない)
			if( m_Time > BOX_OPEN_TIME ) {
				_ChangeState( EEffectState.eSTATE_SE_OPEN );
			}
			break;
		case EEffectState.eSTATE_SE_OPEN:			// ボックスが空く
			// eSTATE_SE_WHITE_FADE has no case, so it ends the sequence and later calls change
			// nothing.
			if( m_Time > WHITE_FADE_TIME ) {
				_ChangeState( EEffectState.eSTATE_SE_WHITE_FADE );
			}
			break;
		}
	}

	// 再生中かを取得
	public bool IsPlaying()
	{
		return ( !m_EffectObject.GetComponent< ObnerenAnimation >().IsStopOwn( true, true ) );
	}

	// 再生する
	public void Play()
	{
		m_EffectObject.GetComponent< ObnerenAnimation >().PlayOwn( true, 0.0f );
		ObnerenAnimation animation = m_EffectObject.GetComponent< ObnerenAnimation >();
		// Unlike CatEffect and EvolutionEffect, the stop type here is eTYPE_DESTROY.
		animation.SetStopType( ObnerenAnimation.EStopType.eTYPE_DESTROY );
	}

	// 再生を止める
	public void Stop()
	{
		m_EffectObject.GetComponent< ObnerenAnimation >().StopOwn( true );
	}

	// ゲームオブジェクトを削除
	public void Delete()
	{
		MonoBehaviour.Destroy( m_EffectObject );
		m_EffectObject = null;
	}
}
