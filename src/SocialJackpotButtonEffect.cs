/*
 * Wraps the social jackpot button animation. The constructor reuses a scene object named sjp_start
 * or, if none exists, loads its prefab under the UI panel found by hierarchy path. Play, Stop and
 * IsPlaying forward to the object's ObnerenAnimation component. Delete destroys the object and
 * clears the reference, after which no other method can be used.
 */
using UnityEngine;

//ソーシャルジャックポットボタン演出
public class SocialJackpotButtonEffect
{
	//ソーシャルジャックポットボタン演出名
	private const string JACKPOT_EFFECT_NAME = "sjp_start";
    //UIパネル名
    private const string UI_PANEL_NAME = "UI Root (2D)/Camera2D/Anchor/Panel";

    //ソーシャルジャックポットボタン演出オブジェクト
    private GameObject	m_EffectObject;
	
	//コンストラクタ
	public SocialJackpotButtonEffect()
	{
		//ソーシャルジャックポットボタン演出オブジェクトのチェック
		if( m_EffectObject == null )
		{
			//ソーシャルジャックポットボタン演出オブジェクトを探す
			m_EffectObject = GameObject.Find( JACKPOT_EFFECT_NAME );
		}
		//ソーシャルジャックポットボタン演出オブジェクトのチェック
		if( m_EffectObject == null )
		{
			// Found by full hierarchy path, so renaming any object along that path breaks the
			// lookup.
			GameObject uiPanelObject = GameObject.Find( UI_PANEL_NAME );
			//ソーシャルジャックポットボタン演出オブジェクトを生成する
			m_EffectObject = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/jackpot/sjp_start", uiPanelObject.transform, JACKPOT_EFFECT_NAME);
		}
	}

	//演出オブジェクト
	public GameObject effectObject{get{ return m_EffectObject; }}
	
	//デストラクタ
	~SocialJackpotButtonEffect()
	{
		//特になし
	}
	
	//ソーシャルジャックポットボタン演出を再生するかどうか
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
	
	//ソーシャルジャックポットボタン演出を再生
	public void Play()
	{
		//ソーシャルジャックポットボタン演出の再生
		m_EffectObject.GetComponent<ObnerenAnimation>().PlayOwn(true);
        
        ObnerenAnimation player = m_EffectObject.GetComponent<ObnerenAnimation>();
        // Uses eTYPE_NONE where the get and start effects use eTYPE_DESTROY.
        player.SetStopType( ObnerenAnimation.EStopType.eTYPE_NONE );
        //停止方法の設定
        player.pauseType = 0;
	}
	public void Stop()
	{
		//ソーシャルジャックポットボタン演出を停止
		m_EffectObject.GetComponent<ObnerenAnimation>().StopOwn(true);
	}
	public void Delete()
	{
		//ソーシャルジャックポットボタン演出の削除
		MonoBehaviour.Destroy( m_EffectObject );
		// Once this is cleared, Play, Stop and IsPlaying all hit a null reference.
		m_EffectObject = null;
	}
}
