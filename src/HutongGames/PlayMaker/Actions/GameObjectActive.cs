/*
 * A PlayMaker action that sets a resolved GameObject active or inactive. It does this once on
 * entering the state, or on every frame while everyFrame is set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.GameObject)]
	[Tooltip("Tests if a Game Object is visible.")]
	public class GameObjectActive : FsmStateAction
	{
		
		[RequiredField]
		[CheckForComponent(typeof(Renderer))]
		public FsmOwnerDefault gameObject;
		
		public bool active;
		
		/// <summary>
		/// When set and activating, this also calls Update at once on any UISprite attached to the
		/// object. Both branches call SetActive in the same way.
		/// </summary>
		public bool chidrenInclude; 

		public bool everyFrame;
		
		public override void Reset()
		{
			gameObject = null;
			active = false;
			chidrenInclude = false;
			everyFrame = false;
		}
		
		public override void OnEnter()
		{
			SetActive();
		
			if (!everyFrame)
				Finish();
		}
		
		#region OnUpdate
		
		public override void OnUpdate()
		{
			SetActive();
		}
		
		#endregion OnUpdate
		
		#region SetActive
		
		private void SetActive()
		{
			GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
			
			// An unresolved target is logged and skipped. The log message reads the name of the
			// configured GameObject.
			if (!go) {
				Debug.LogError("Not Found : " + gameObject.GameObject.Name);
				return;
			}

            if (chidrenInclude)
            {
				go.SetActive(active);
				
				if ((active) && (go.GetComponent<UISprite>() != null))
				{
					go.GetComponent<UISprite>().Update();
				}
			}
			else
			{
				go.SetActive(active);
			}
		}
		#endregion SetActive
		
	}
}
