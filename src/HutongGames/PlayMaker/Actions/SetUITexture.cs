/*
 * A PlayMaker action that assigns a texture to the UITexture on a resolved object and then
 * finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.UI)]
	[Tooltip("Sets the Texture used by the UITexture Component attached to a Game Object.")]
	public class SetUITexture : FsmStateAction
	{

		[RequiredField]
		[CheckForComponent(typeof(Renderer))]
		public FsmOwnerDefault gameObject;
		
		public Texture texture;

		public override void Reset()
		{
			gameObject = null;
			texture = null;
		}
		
		public override void OnEnter()
		{
			SetTexture();
			
			Finish();
		}
		
		private void SetTexture()
		{
			GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);

			UITexture tex = go.GetComponent<UITexture>();
			
			if (tex) {
				tex.mainTexture = this.texture;
				
				// Switching the object off and on fires OnDisable and OnEnable on its components
				// after the texture is swapped.
				go.SetActive(false);
				go.SetActive(true);
			}
		}
	}
}
