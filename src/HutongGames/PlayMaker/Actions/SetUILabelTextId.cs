/*
 * A PlayMaker action that sets the UILabel text on a resolved object from TextData by numeric id.
 * It does this once, or each frame while everyFrame is set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.UI)]
	[Tooltip("Tests if a Game Object is visible.")]
	public class SetUILabelTextId : FsmStateAction
	{
		
		[RequiredField]
		[CheckForComponent(typeof(Renderer))]
		public FsmOwnerDefault gameObject;
		
		public int textId;

		public bool everyFrame;
		
		public override void Reset()
		{
			gameObject = null;
			textId = 0;
			everyFrame = false;
		}
		
		public override void OnEnter()
		{
			SetText();
		
			if (!everyFrame)
				Finish();
		}
		
		#region OnUpdate
		
		public override void OnUpdate()
		{
			SetText();
		}
		
		#endregion OnUpdate
		
		#region SetText
		
		private void SetText()
		{
			GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
						
			UILabel label = go.GetComponent<UILabel>();
			
			// A target without a UILabel is skipped. A target that does not resolve makes
			// GetComponent throw.
			if (label) {
				label.text = TextData.GetTextByID(this.textId);
			}
		}
		#endregion SetText
		
	}
}
