/*
 * Reacts when the ball named by JackPotManager collides with this hole. It plays a fall sound on
 * this hole's first such hit. If no hole has been entered yet, it sets JackPotManager's hole-in
 * state.
 */
using UnityEngine;

public class JackPotSuperTrigger : MonoBehaviour
{
	private const string SE_BALL_FALL = "sound_se_planet_fall02";
	private bool		m_IsFirst;	// 落とし穴に入った最初かどうか

	private void Awake()
	{
		m_IsFirst = true;
	}

	void Start()
    {
		GameObject hole		= transform.GetChild( 0 ).gameObject;
		ParticleSystem hpart= hole.GetComponent<ParticleSystem>();
		hpart.Stop();
	}
	
	void Update()
    {

	}

	void OnCollisionEnter(Collision collision)
	{
		if( collision.transform.name == JackPotManager.Instance().ballName )
		{
			if( m_IsFirst == true )
			{
				m_IsFirst	= false;
				
				// 効果音の再生要求
				SoundCommon.PlaySound( SE_BALL_FALL, false );
			}
			
			// isHoleIn lives on the shared JackPotManager, so only the first hole entered counts
			// up the logger and records itself as droppedHoleObject.
			if( JackPotManager.Instance().isHoleIn == false )
			{
				if( JpcLogger.Instance() != null )
				{
					JpcLogger.Instance().CountUp( 11 );
				}
				
				JackPotManager.Instance().isHoleIn	 			= true;
				JackPotManager.Instance().isGoSocialJackpot 	= true;
				JackPotManager.Instance().droppedHoleObject 	= this.gameObject; // 玉が落ちた穴
			}
		}
	}
}
