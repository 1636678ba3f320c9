/*
 * Moves TargetObject to PressedPosition while the pointer hovers over or presses this object, and
 * back to NormalPosition otherwise, in response to UI event messages.
 */
using UnityEngine;

/// <summary>
/// 押された時とホバー時にターゲットオブジェクトを３Dで動かす
/// </summary>
public class MoveObject : MonoBehaviour {

	public GameObject TargetObject;
	public Vector3 NormalPosition;					// ポジション初期値
	public Vector3 PressedPosition;					// ポジション変更後

	// ホバー時のポジションをセット
	void OnHover (bool isOver){
		if(isOver){
			TargetObject.transform.localPosition = PressedPosition;
		}else{
			TargetObject.transform.localPosition = NormalPosition;
		}
	}

	// 押下時のポジションをセット
	void OnPress (bool pressed){
		// Releasing restores NormalPosition even if the pointer is still hovering.
		if(pressed){ 
			TargetObject.transform.localPosition = PressedPosition;
		}else{
			TargetObject.transform.localPosition = NormalPosition;
		}
	}

}
