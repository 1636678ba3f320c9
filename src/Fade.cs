/*
 * Fades a full-screen UITexture in or out by driving its alpha each frame. Awake caches the
 * texture in static fields, so the static FadeIn, FadeOut and query calls all act on that one
 * shared instance and need Awake to have run first. FadeIn and FadeOut set the starting alpha and
 * reset the timer. Update then ramps alpha linearly over the given time, snaps it to the final
 * value, and clears the fading flag.
 */
using UnityEngine;

//==============================================================
/** @brief	フェード */
//==============================================================
public class Fade : MonoBehaviour
{
	enum EFadeType
	{
		eFADE_IN,
		eFADE_OUT,

		eFADE_TYPE_NUM,
	};

	//=============================================
	// Translation Method
	//=============================================
	void Awake( )
	{
		m_Tex = gameObject.GetComponent< UITexture >( );
		DebugCommon.Assert( m_Tex != null );
		m_FadeType = EFadeType.eFADE_IN;
		m_FadeTime = 0.0f;
		m_FadeTimeMax = 0.0f;
		m_IsFade = false;
	}
	void Start (){}
	void Update( )
	{
		// With a zero duration, as right after Awake, this branch is skipped and the end state is
		// applied at once, which also avoids dividing by zero.
		if( m_FadeTime < m_FadeTimeMax )
		{
			switch( m_FadeType )
			{
			case EFadeType.eFADE_IN:
				{
					// For example, with a time of 0.5 and 0.25 elapsed, alpha is 1 − 0.25/0.5 =
					// 0.5. Alpha is set before the time is advanced, so it never quite reaches the
					// end value here; the else branch snaps it.
					float alpha = 1.0f - ( m_FadeTime / m_FadeTimeMax );
					m_Tex.alpha = alpha;
				} break;
			case EFadeType.eFADE_OUT:
				{
					float alpha = ( m_FadeTime / m_FadeTimeMax );
					m_Tex.alpha = alpha;
				} break;
			}

			m_FadeTime += Time.deltaTime;
		}
		else
		{
			switch( m_FadeType )
			{
			case EFadeType.eFADE_IN:
				{
					//	フェードインの場合はもう必要ないので消しておく
					if( m_Tex.enabled == true )
					{
						m_Tex.alpha = 0f;
						m_Tex.enabled = false;
					}
				} break;
			case EFadeType.eFADE_OUT:
				{
					m_Tex.alpha = 1.0f;
				} break;
			}
			m_IsFade = false;
		}
	}
	
	//=============================================
	// Method
	//=============================================

	/**
	* FadeIn処理
	*/
	public static void FadeIn( float time = 0.5f )
	{
		m_Tex.enabled = true;
		m_Tex.alpha = 1.0f;
		m_FadeType = EFadeType.eFADE_IN;
		m_FadeTimeMax = time;
		m_FadeTime = 0.0f;
		m_IsFade = true;

	}
	public static void FadeOut( float time = 0.5f )
	{
		m_Tex.enabled = true;
		m_Tex.alpha = 0.0f;
		m_FadeType = EFadeType.eFADE_OUT;
		m_FadeTimeMax = time;
		m_FadeTime = 0.0f;
		m_IsFade = true;

	}
	public static bool IsFade( ) { return m_IsFade; }


	/**
	 *	フェードイン判定
	 *	フェードイン完了状態判定
	*/
	public static bool IsFadeInFinish( ) 
	{
		// These read alpha rather than the timer, so they only become true after Update has
		// snapped alpha to its end value, which happens once the elapsed time reaches the
		// duration.
		if( m_Tex.alpha <= 0f )
		{
			return true;
		}
		return false;
    }

	/**
	* フェードアウト完了状態判定
	*/
	public static bool IsFadeOutFinish( ) 
	{
		if( m_Tex.alpha >= 1f )
		{
			return true;
		}
		return false;
    }

	//=============================================
	// Member Variable
	//=============================================
	private static UITexture m_Tex;
	private static EFadeType m_FadeType;
	private static float m_FadeTime;
	private static float m_FadeTimeMax;
	private static bool m_IsFade = false;
}
