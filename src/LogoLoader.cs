/*
 * Shows a splash logo, then loads the next scene. Start runs a coroutine that waits 1.5 seconds,
 * sets the logo sprite under Camera/Anchor/Panel, waits 3 seconds more and loads build index 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LogoLoader : MonoBehaviour {
	
 void Start () {

        StartCoroutine(loadScene());
	}
    IEnumerator loadScene()
    {
        yield return new WaitForSeconds(1.5f);

        AlviRoSplash();
        yield return new WaitForSeconds(3);
        Application.LoadLevel(1);
     }

    /// <summary>
    /// Sets the Camera child's background to black before swapping the logo sprite.
    /// </summary>
    void UCSplash()
    {
		Transform logo = transform.FindChild("Camera/Anchor/Panel/logo");   
        Transform parentCam = transform.FindChild("Camera");

        parentCam.camera.backgroundColor = Color.black;

	    UISprite logoUI = logo.GetComponent<UISprite>();
	    logoUI.spriteName = "UC_640x960" ; 
     }
    void AlviRoSplash()
    {
		Transform logo = transform.FindChild("Camera/Anchor/Panel/logo");

        UISprite logoUI = logo.GetComponent<UISprite>();
        logoUI.spriteName = "alviro";
    }
	 
	// Update is called once per frame
	void Update () {
	 
	}
}
