/*
 * A component whose only working method, SetLabel, writes the given text into its label.
 */
using UnityEngine;

public class DebugLoginData : MonoBehaviour {

	//----------------------------
	public UILabel label;

	void Start () {
	}
	
	private void SetLabel(string value){
		label.text = value;
	}

	void L(){
	}
	
	void Update () {
	}
}
