/*
 * Controls the push_effect particle group, which it only looks up by name. Play, Stop and
 * IsPlaying each walk every direct child of that object and act on its ParticleSystem, so every
 * child needs one. Unlike the other effect wrappers it never loads a prefab, so if push_effect is
 * not in the scene the reference stays null.
 */
using UnityEngine;

//ソーシャルジャックポットロール消去演出
public class SocialJackpotEraseEffect
{
	//ソーシャルジャックポットロール消去演出名
	private const string JACKPOT_EFFECT_NAME = "push_effect";

    //ソーシャルジャックポットロール消去演出オブジェクト
	private GameObject	m_EffectObject;
	
	//コンストラクタ
	public SocialJackpotEraseEffect()
	{
		//ソーシャルジャックポットロール消去演出オブジェクトのチェック
		if( m_EffectObject == null )
		{
			//ソーシャルジャックポットロール消去演出オブジェクトを探す
			m_EffectObject = GameObject.Find( JACKPOT_EFFECT_NAME );
		}
	}

	//演出オブジェクト
	public GameObject effectObject{get{ return m_EffectObject; }}
	
	//デストラクタ
	~SocialJackpotEraseEffect()
	{
		//特になし
	}
	
	//ソーシャルジャックポットロール消去演出を再生するかどうか
	public bool IsPlaying()
	{
		// Returns true as soon as any child is playing; an object with no children counts as not
		// playing.
		int childCount = m_EffectObject.transform.childCount;
		for( int i=0; i<childCount; ++i )
		{
			Transform childTransform = m_EffectObject.transform.GetChild(i);
			ParticleSystem particle = childTransform.GetComponent<ParticleSystem>();
			
			if( particle.isPlaying )
			{
				return true;
			}
		}
		
		//再生しない
		return false;
	}
	
	//ソーシャルジャックポットロール消去演出を再生
	public void Play()
	{
		//ソーシャルジャックポットロール消去演出の再生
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
		//ソーシャルジャックポットロール消去演出を停止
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
		//ソーシャルジャックポットロール消去演出の削除
		MonoBehaviour.Destroy( m_EffectObject );
		// Clears the reference so the destroyed object is not reused.
		m_EffectObject = null;
	}
}
