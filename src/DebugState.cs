using UnityEngine;

public class DebugState : MonoBehaviour {


	//--------------------
	public static DebugState ds;
	//-----------------------
	public UILabel label;
	public UILabel labels;

	void Start () {
		// The last instance to run Start replaces the static ds.
		ds = this;
	}
	
	void Update () {
	}
}
