/*
 * Wraps the social jackpot win animation. The constructor reuses a scene object named
 * social_jackpot_get or, if none exists, loads the prefab under popup_Panel. Play, Stop and
 * IsPlaying forward to that object's ObnerenAnimation component. Delete destroys the object and
 * clears the reference, so no other method may follow it.
 */
using UnityEngine;

//ソーシャルジャックポット獲得演出
public class SocialJackpotGetEffect
{
	//ソーシャルジャックポット獲得演出名
	private const string JACKPOT_EFFECT_NAME = "social_jackpot_get";
    //ポップアップパネル名
    private const string POPUP_PANEL_NAME = "popup_Panel";

    //ソーシャルジャックポット獲得演出オブジェクト
    private GameObject	m_EffectObject;
	
	//コンストラクタ
	public SocialJackpotGetEffect()
	{
		//ソーシャルジャックポット獲得演出オブジェクトのチェック
		if( m_EffectObject == null )
		{
			//ソーシャルジャックポット獲得演出オブジェクトを探す
			m_EffectObject = GameObject.Find( JACKPOT_EFFECT_NAME );
		}
		//ソーシャルジャックポット獲得演出オブジェクトのチェック
		if( m_EffectObject == null )
		{
			// Runs only when no object was found; popup_Panel must exist for the loader call.
			GameObject popupPanelObject = GameObject.Find( POPUP_PANEL_NAME );
			//ソーシャルジャックポット獲得演出オブジェクトを生成する
			m_EffectObject = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/jackpot/social_jackpot_get", popupPanelObject.transform, JACKPOT_EFFECT_NAME);
		}
	}

	//演出オブジェクト
	public GameObject effectObject{get{ return m_EffectObject; }}
	
	//デストラクタ
	~SocialJackpotGetEffect()
	{
		//特になし
	}
	
	//ソーシャルジャックポット獲得演出を再生するかどうか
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
	
	//ソーシャルジャックポット獲得演出を再生
	public void Play()
	{
		//ソーシャルジャックポット獲得演出の再生
		m_EffectObject.GetComponent<ObnerenAnimation>().PlayOwn(true);
        
        ObnerenAnimation player = m_EffectObject.GetComponent<ObnerenAnimation>();
        // Uses eTYPE_DESTROY, the stop type the jackpot win and start effects also set.
        player.SetStopType( ObnerenAnimation.EStopType.eTYPE_DESTROY );
        //停止方法の設定
        player.pauseType = 0;
	}
	public void Stop()
	{
		//ソーシャルジャックポット獲得演出を停止
		m_EffectObject.GetComponent<ObnerenAnimation>().StopOwn(true);
	}
	public void Delete()
	{
		//ソーシャルジャックポット獲得演出の削除
		MonoBehaviour.Destroy( m_EffectObject );
		// Play, Stop and IsPlaying will throw after this.
		m_EffectObject = null;
	}
}
