/*
 * Wraps the jackpot-win animation. The constructor reuses a scene object named jackpot_get or, if
 * none exists, loads the prefab under popup_Panel. Play, Stop and IsPlaying forward to that
 * object's ObnerenAnimation component. Delete destroys the object and clears the reference, so no
 * other method may follow it.
 */
using UnityEngine;

//ジャックポット獲得演出
public class JackpotGetEffect
{
	//ジャックポット獲得演出名
	private const string JACKPOT_EFFECT_NAME = "jackpot_get";
    //ポップアップパネル名
    private const string POPUP_PANEL_NAME = "popup_Panel";

    //ジャックポット獲得演出オブジェクト
    private GameObject	m_EffectObject;
	
	//コンストラクタ
	public JackpotGetEffect()
	{
		//ジャックポット獲得演出オブジェクトのチェック
		if( m_EffectObject == null )
		{
			//ジャックポット獲得演出オブジェクトを探す
			m_EffectObject = GameObject.Find( JACKPOT_EFFECT_NAME );
		}
		//ジャックポット獲得演出オブジェクトのチェック
		if( m_EffectObject == null )
		{
			// Reached only when no existing object was found; popup_Panel must exist for the
			// loader call.
			GameObject popupPanelObject = GameObject.Find( POPUP_PANEL_NAME );
			//ジャックポット獲得演出オブジェクトを生成する
			m_EffectObject = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/jackpot/jackpot_get", popupPanelObject.transform, JACKPOT_EFFECT_NAME);
		}
	}

	//演出オブジェクト
	public GameObject effectObject{get{ return m_EffectObject; }}
	
	//デストラクタ
	~JackpotGetEffect()
	{
		//特になし
	}
	
	//通常ジャックポット演出を再生するかどうか
	public bool IsPlaying()
	{
		//停止中でなければ再生中とみなす
		if( m_EffectObject.GetComponent<ObnerenAnimation>().IsStopOwn(true,true) == false )
		{
			return true; 
		}
		//再生しない
		return false;
	}
	
	//通常ジャックポット演出を再生
	public void Play()
	{
		//通常ジャックポット演出の再生
		m_EffectObject.GetComponent<ObnerenAnimation>().PlayOwn(true);

		ObnerenAnimation player = m_EffectObject.GetComponent<ObnerenAnimation>();
		// Uses eTYPE_DESTROY where the button and rolling effects use eTYPE_NONE.
		player.SetStopType( ObnerenAnimation.EStopType.eTYPE_DESTROY );
		//停止方法の設定
		player.pauseType = 0;
	}
	public void Stop()
	{
		//通常ジャックポット演出を停止
		m_EffectObject.GetComponent<ObnerenAnimation>().StopOwn(true);
	}
	public void Delete()
	{
		//通常ジャックポット演出の削除
		MonoBehaviour.Destroy( m_EffectObject );
		// After this, every other method will hit a null reference.
		m_EffectObject = null;
	}
}
