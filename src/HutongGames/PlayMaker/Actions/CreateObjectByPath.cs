/*
 * A PlayMaker action that loads a GameObject through GameLoader by asset path. It can set the
 * object's world position and Euler rotation, stores it in an FSM variable and finishes in the
 * same frame.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.GameObject)]
	[Tooltip("Creates a Game Object, usually from a Prefab.")]
	public class CreateObjectByPath : FsmStateAction
	{
		[RequiredField]
		[Tooltip("GameObject to create by path.")]
		public string objectPath;
		
		[Tooltip("Position. If a Spawn Point is defined, this is used as a local offset from the Spawn Point position.")]
		public FsmVector3 position;

		[Tooltip("Rotation. NOTE: Overrides the rotation of the Spawn Point.")]
		public FsmVector3 rotation;
		
		[UIHint(UIHint.Variable)]
		[Tooltip("Optionally store the created object.")]
		public FsmGameObject storeObject;
		
		public override void Reset()
		{
			objectPath = null;
			// UseVariable makes these fields None by default, so the transform is left alone
			// unless they are set.
			position = new FsmVector3 { UseVariable = true };
			rotation = new FsmVector3 { UseVariable = true };		
			storeObject = null;
		}
		
		public override void OnEnter()
		{
			// Without a GameLoader the action finishes and stores nothing.
			if (!GameLoader.Instance()) {
				Finish();
				return;
			}
			
			GameObject obj = GameLoader.Instance().AssetLoadObject(this.objectPath, null, null);
			
			if (obj != null) {
				if (!position.IsNone) {
					obj.transform.position = position.Value;
				}
				if (!rotation.IsNone) {
					obj.transform.eulerAngles = rotation.Value;
				}
			}
			
			// The result is stored even when it is null.
			storeObject.Value = obj;
			
			Finish();
		}
	}
}
