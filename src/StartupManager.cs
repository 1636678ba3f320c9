/*
 * Startup step: fixes the frame rate at 60 and, if no AssetBundleLoader exists, loads one and
 * waits for its permanent assets. It then creates the resident objects and starts loading the
 * title scene.
 */
using UnityEngine;
using System.Collections;

public class StartupManager : MonoBehaviour {
	IEnumerator Start()
	{
		Application.targetFrameRate = 60;

		if( !GameObject.Find("AssetBundleLoader") ){
			Instantiate( Resources.Load("AssetBundleLoader") );
			LoadAssetBundle.Instance.name = "AssetBundleLoader";
			yield return StartCoroutine( LoadAssetBundle.Instance.LoadParmanentAssetAndroid() );
		}
		ResidentObject.Create();
		GameLoader.LoadAsync( "title" );
	}

	// Update is called once per frame
	void Update () {
	}
}
