/*
 * Wraps the pgc_start animation the way JackpotStartEffect wraps its effect, but with only a
 * parameterless constructor. The constructor finds an object of that name in the scene, or loads
 * the prefab from the jackpot folder under popup_Panel. Play, IsPlaying, Stop and Delete then act
 * on its ObnerenAnimation.
 */
using UnityEngine;

//----------------------------------------------------------
// @brief ピングリゴロー開始演出
//----------------------------------------------------------
public class PgcStartEffect {
	//==========================================================
	// 定数
	//==========================================================
	private const string	START_EFFECT_NAME	= "pgc_start";			// 開始演出オブジェクト名
	private const string	POPUP_PANEL_NAME	= "popup_Panel";		// ポップアップパネルオブジェクト名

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
	public PgcStartEffect()
	{
		// m_EffectObject is a fresh field at this point, so this check passes on every
		// construction.
		if( m_EffectObject == null ){
			m_EffectObject = GameObject.Find( START_EFFECT_NAME );
		
			// popup_Panel is needed only when no pgc_start object is found, since it becomes the
			// parent of the loaded prefab.
			GameObject panel = GameObject.Find( POPUP_PANEL_NAME );
	
			if( m_EffectObject == null ){
				m_EffectObject = GameLoader.Instance().AssetLoadObject(
					"UI/prefab/parts/jackpot/pgc_start", panel.transform, START_EFFECT_NAME );
			}
		}
	}

    //----------------------------------------------------------
	// @brief デストラクタ
	//----------------------------------------------------------
	~PgcStartEffect() {}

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
		// True while the ObnerenAnimation has not stopped.
		return !m_EffectObject.GetComponent<ObnerenAnimation>().IsStopOwn( true, true );
	}

    //----------------------------------------------------------
	// @brief エフェクト開始
	//----------------------------------------------------------
	public void Play()
	{
		// GetComponent is called twice on the same object and both calls return the one
		// ObnerenAnimation, so the settings below go to the animation just started.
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
		// After this the wrapper holds null and cannot be played or queried again; a new
		// PgcStartEffect is needed to show the effect once more.
		GameObject.Destroy( m_EffectObject );
		m_EffectObject = null;
	}
}
