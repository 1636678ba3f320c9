/*
 * Wraps the jackpot start animation object. A constructor reuses an object already in the scene
 * that has the effect's name, or loads the prefab under a popup panel. The methods then drive that
 * object's ObnerenAnimation. Callers construct, call Play, poll IsPlaying, and finally call Stop
 * or Delete. Play, Stop and IsPlaying need the object and its ObnerenAnimation to exist.
 */
using UnityEngine;

//----------------------------------------------------------
// @brief ジャックポット開始演出
//----------------------------------------------------------
public class JackpotStartEffect {
	//----------
	private const string	JACKPOT_EFFECT_NAME		= "jackpot_start";					// ジャックポット演出オブジェクト名
	private const string	SOCIAL_JACKPOT_EFFECT_NAME		= "social_jackpot_start";			// socialジャックポット演出オブジェクト名
	private const string	POPUP_PANEL_NAME		= "popup_Panel";					// ポップアップパネルオブジェクト名

	//==========================================================
	// プロパティ
	//==========================================================
	private GameObject m_EffectObject;

	//==========================================================
	// publicメンバ関数
	//==========================================================
	//----------------------------------------------------------
	// @brief コンストラクタ
	//----------------------------------------------------------
	public JackpotStartEffect()
	{
		if( m_EffectObject == null ){
			m_EffectObject = GameObject.Find( JACKPOT_EFFECT_NAME );
		
			// The panel is looked up even when the effect is found, but it is used only as the
			// parent of a newly loaded prefab, so loading needs popup_Panel to exist.
			GameObject panel = GameObject.Find( POPUP_PANEL_NAME );
	
			if( m_EffectObject == null ){
				m_EffectObject = GameLoader.Instance().AssetLoadObject(
					"UI/prefab/parts/jackpot/jackpot_start", panel.transform, JACKPOT_EFFECT_NAME );
			}
		}
	}
	
	//----------------------------------------------------------
	// @brief コンストラクタ
	//----------------------------------------------------------
	public JackpotStartEffect(GameObject panel, bool isSocialJackpot = false)
	{
		if( m_EffectObject == null ){
			string effectName = null;
			// The flag picks both the scene name searched for and the prefab file, because the
			// load path is the jackpot folder plus that same name.
			if( isSocialJackpot ){
				effectName = SOCIAL_JACKPOT_EFFECT_NAME;
			}else{
				effectName = JACKPOT_EFFECT_NAME;
			}
			
			m_EffectObject = GameObject.Find( effectName );

			if( m_EffectObject == null ){
				// This overload passes null as the third argument, where the parameterless
				// constructor passes the effect name.
				m_EffectObject = GameLoader.Instance().AssetLoadObject(
					"UI/prefab/parts/jackpot/" + effectName, panel.transform, null );
			}
		}
	}

    //----------------------------------------------------------
	// @brief デストラクタ
	//----------------------------------------------------------
	~JackpotStartEffect() {}

	//----------------------------------------------------------
	// @brief プロパティ取得
	//----------------------------------------------------------
	public GameObject effectObject {
		get{ return m_EffectObject; }
	}

	//----------------------------------------------------------
	// @brief エフェクトの実行中か
	//----------------------------------------------------------
	public bool IsPlaying()
	{
		// IsStopOwn is negated, so this is true while the animation is still running; it needs a
		// ObnerenAnimation on the effect object.
		return !m_EffectObject.GetComponent<ObnerenAnimation>().IsStopOwn( true, true );
	}

    //----------------------------------------------------------
	// @brief エフェクト開始
	//----------------------------------------------------------
	public void Play()
	{
		m_EffectObject.GetComponent<ObnerenAnimation>().PlayOwn( true, 0f );

		ObnerenAnimation	anim	= m_EffectObject.GetComponent<ObnerenAnimation>();

		anim.SetStopType( ObnerenAnimation.EStopType.eTYPE_DESTROY );
		anim.pauseType = 0;
	}

    //----------------------------------------------------------
	// @brief エフェクト停止
	//----------------------------------------------------------
	public void	Stop()
	{
		m_EffectObject.GetComponent<ObnerenAnimation>().StopOwn( true );
	}
	
	//----------------------------------------------------------
	// @brief エフェクト削除
	//----------------------------------------------------------
	public void	Delete()
	{
		// Unity defers the destruction to the end of the frame. Clearing the field means a later
		// Play, Stop or IsPlaying call on this wrapper throws a NullReferenceException, so Delete
		// must be the last call.
		GameObject.Destroy( m_EffectObject );
		m_EffectObject = null;
	}
}
