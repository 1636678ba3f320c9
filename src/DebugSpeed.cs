/*
 * Debug controls: Switch cycles Time.timeScale, ChangeAdd rewrites server URLs from the address
 * label, and ChangeButton toggles two objects against a third.
 */
using UnityEngine;

public class DebugSpeed : MonoBehaviour {


	//-----------------------------
	public UILabel labelUI;
	public UILabel address;
	public GameObject eventbutton;
	public GameObject changebutton;
	public GameObject addlable;

	//-----------------------------
	private int idx;

	/////////////////////////////

	void Switch(){
		// idx steps from 0 to 4 and then wraps, giving scales 1, 2, 3, 5 and 0.5 before returning
		// to 1. The first call sets 1.
		switch(idx){
		case 0:
			Time.timeScale = 1;
			labelUI.text ="Speed *1";
			break;
		case 1:
			Time.timeScale = 2;
			labelUI.text ="Speed *2";
			break;

		case 2:
			Time.timeScale = 3;
			labelUI.text ="Speed *3";
			break;

		case 3:
			Time.timeScale = 5;
			labelUI.text ="Speed *5";
			break;

		case 4:
			Time.timeScale = 0.5f;
			labelUI.text ="Speed *0.5";
			break;
		}

		idx++;
		if(idx > 4) idx = 0;
	}

	void Update () {
	}

	void ChangeAdd(){
		if(address.text != null){
			// Only entries 5, 6 and 7 are rewritten, and the address text is inserted unchanged
			// between the scheme and /xmlrpc.
			for(int i = 5 ; i<8 ; i++){
				AppNetworkCommon.SERVER_ACCESS_URL_NAME[i] = "http://"+address.text+"/xmlrpc";
			}
		}

	}

	void ChangeButton(){
		// activeInHierarchy is also false when a parent is inactive, and that sends control into
		// the show branch.
		if(changebutton.activeInHierarchy == false){
			changebutton.SetActive(true);
			addlable.SetActive(true);
			eventbutton.SetActive(false);
		}
		else{
			changebutton.SetActive(false);
			addlable.SetActive(false);
			eventbutton.SetActive(true);
		}


	}

	//----------------------------
}
