/*
 * Wraps the sjp_end particle effect. The constructor reuses a scene object of that name or loads
 * its prefab under popup_Panel. Play, Stop and IsPlaying each walk every direct child and act on
 * its ParticleSystem, so every child needs one. Delete destroys the object and clears the
 * reference, after which no other method can be used.
 */
using UnityEngine;

//ソーシャルジャックポット終了演出
public class SocialJackpotStopEffect
{
	//ソーシャルジャックポット終了演出名
	private const string JACKPOT_EFFECT_NAME = "sjp_end";
    //ポップアップパネル名
    private const string POPUP_PANEL_NAME = "popup_Panel";

    //ソーシャルジャックポット終了演出オブジェクト
    private GameObject	m_EffectObject;
	
	//コンストラクタ
	public SocialJackpotStopEffect()
	{
		//ソーシャルジャックポット終了演出オブジェクトのチェック
		if( m_EffectObject == null )
		{
			//ソーシャルジャックポット終了演出オブジェクトを探す
			m_EffectObject = GameObject.Find( JACKPOT_EFFECT_NAME );
		}
		//ソーシャルジャックポット終了演出オブジェクトのチェック
		if( m_EffectObject == null )
		{
            // Reached only when no object was found; the prefab is parented under popup_Panel.
            GameObject uiPanelObject = GameObject.Find(POPUP_PANEL_NAME);
			//ソーシャルジャックポット終了演出オブジェクトを生成する
            m_EffectObject = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/jackpot/sjp_end", uiPanelObject.transform, JACKPOT_EFFECT_NAME);
		}
	}

	//演出オブジェクト
	public GameObject effectObject{get{ return m_EffectObject; }}
	
	//デストラクタ
	~SocialJackpotStopEffect()
	{
		//特になし
	}
	
	//ソーシャルジャックポット終了演出を再生するかどうか
	public bool IsPlaying()
	{
		int childCount = m_EffectObject.transform.childCount;
		for( int i=0; i<childCount; ++i )
		{
			Transform childTransform = m_EffectObject.transform.GetChild(i);
			ParticleSystem particle = childTransform.GetComponent<ParticleSystem>();
			
			// Returns true as soon as any child is playing; an object with no children counts as
			// not playing.
			if( particle.isPlaying )
			{
				return true;
			}
		}
		
		//再生しない
		return false;
	}
	
	//ソーシャルジャックポット終了演出を再生
	public void Play()
	{
		//ソーシャルジャックポット終了演出の再生
		int childCount = m_EffectObject.transform.childCount;
		for( int i=0; i<childCount; ++i )
		{
			Transform childTransform = m_EffectObject.transform.GetChild(i);
			ParticleSystem particle = childTransform.GetComponent<ParticleSystem>();

            // Each child system is started on its own.
            particle.Play();
		}
    }
	public void Stop()
	{
		//ソーシャルジャックポット終了演出を停止
		int childCount = m_EffectObject.transform.childCount;
		for( int i=0; i<childCount; ++i )
		{
			Transform childTransform = m_EffectObject.transform.GetChild(i);
			ParticleSystem particle = childTransform.GetComponent<ParticleSystem>();

            particle.Stop();
        }
	}
	public void Delete()
	{
		//ソーシャルジャックポット終了演出の削除
		MonoBehaviour.Destroy( m_EffectObject );
		// Clears the reference so the destroyed object is not reused.
		m_EffectObject = null;
	}
}
