/*
 * Writes the frame rate, 1 / Time.deltaTime, to the attached GUIText each frame; a deltaTime of
 * 0.02 gives 50.
 */
using UnityEngine;

public class GetFps : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
		float fps	= 1.0f / Time.deltaTime;
		guiText.text = fps.ToString();
	}
}
