/*
 * Publishes the most recently started instance through the static dnr. The F1 check in Update runs
 * no code.
 */
using UnityEngine;

public class DebugNetRequest : MonoBehaviour {


	//----------------------
	public static DebugNetRequest dnr;

	//----------------------
	public UILabel label;
	public UILabel labelID;

	void Start () {
		dnr = this;
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.F1)){
		}
	}
}
