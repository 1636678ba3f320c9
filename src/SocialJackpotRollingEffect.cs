/*
 * Wraps the social jackpot rolling animation. The constructor reuses a scene object named
 * sjp_rolling or, if none exists, loads its prefab under the UI panel found by hierarchy path.
 * Play, Stop and IsPlaying forward to the object's ObnerenAnimation component. Delete destroys the
 * object and clears the reference, after which no other method can be used.
 */
using UnityEngine;

//ソーシャルジャックポットロール演出
public class SocialJackpotRollingEffect
{
	//ソーシャルジャックポットロール演出名
	private const string JACKPOT_EFFECT_NAME = "sjp_rolling";
    //UIパネル名
    private const string UI_PANEL_NAME = "UI Root (2D)/Camera2D/Anchor/Panel";

    //ソーシャルジャックポットロール演出オブジェクト
    private GameObject	m_EffectObject;
	
	//コンストラクタ
	public SocialJackpotRollingEffect()
	{
		//ソーシャルジャックポットロール演出オブジェクトのチェック
		if( m_EffectObject == null )
		{
			//ソーシャルジャックポットロール演出オブジェクトを探す
			m_EffectObject = GameObject.Find( JACKPOT_EFFECT_NAME );
		}
		//ソーシャルジャックポットロール演出オブジェクトのチェック
		if( m_EffectObject == null )
		{
			// Found by full hierarchy path, so renaming any object along that path breaks the
			// lookup.
			GameObject uiPanelObject = GameObject.Find( UI_PANEL_NAME );
			//ソーシャルジャックポットロール演出オブジェクトを生成する
			m_EffectObject = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/jackpot/sjp_rolling", uiPanelObject.transform, JACKPOT_EFFECT_NAME);
		}
	}

	//演出オブジェクト
	public GameObject effectObject{get{ return m_EffectObject; }}
	
	//デストラクタ
	~SocialJackpotRollingEffect()
	{
		//特になし
	}
	
	//ソーシャルジャックポットロール演出を再生するかどうか
	public bool IsPlaying()
	{
		//停止中でなければ再生中とみなす
		if( m_EffectObject.GetComponent<ObnerenAnimation>().IsStopOwn(true,true) == false )
		{
			// Counts as playing whenever the animation does not report itself stopped.
			return true; 
		}
		//再生しない
		return false;
	}
	
	//ソーシャルジャックポットロール演出を再生
	public void Play()
	{
		//ソーシャルジャックポットロール演出の再生
		m_EffectObject.GetComponent<ObnerenAnimation>().PlayOwn(true);
        
        ObnerenAnimation player = m_EffectObject.GetComponent<ObnerenAnimation>();
        // Uses eTYPE_NONE, as the button effect does, instead of eTYPE_DESTROY.
        player.SetStopType( ObnerenAnimation.EStopType.eTYPE_NONE );
        //停止方法の設定
        player.pauseType = 0;
	}
	public void Stop()
	{
		//ソーシャルジャックポットロール演出を停止
		m_EffectObject.GetComponent<ObnerenAnimation>().StopOwn(true);
	}
	public void Delete()
	{
		//ソーシャルジャックポットロール演出の削除
		MonoBehaviour.Destroy( m_EffectObject );
		// Play, Stop and IsPlaying will throw after this.
		m_EffectObject = null;
	}
}
