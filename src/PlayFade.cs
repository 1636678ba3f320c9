/*
 * A component whose FadeIn and FadeOut forward m_FadeTime (0.5 by default) to the static Fade
 * class.
 */
using UnityEngine;

[AddComponentMenu("PlayMaker/Obneren/PlayFade")]
public class PlayFade : MonoBehaviour {
	public float	m_FadeTime = 0.5f; 
    public void FadeIn()
    {
		Fade.FadeIn(m_FadeTime);
    }
    public void FadeOut()
    {
		Fade.FadeOut(m_FadeTime);
    }
}
