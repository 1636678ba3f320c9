/*
 * A PlayMaker action that fills the scene objects card_image and serif_name_text with a card
 * texture and a name text, both chosen by cardId.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.UI)]
	[Tooltip("Set Serif Character Obneren Custom.")]
	public class SetSerifCharacter : FsmStateAction
	{
		public int cardId;

		public bool everyFrame;

		public override void Reset()
		{
			cardId = 0;
			everyFrame = false;
		}
		
		public override void OnEnter()
		{
			SetCharacter();
		
			if (!everyFrame)
				Finish();
		}
		
		#region OnUpdate
		
		public override void OnUpdate()
		{
			SetCharacter();
		}
		
		#endregion OnUpdate
		
		#region SetCharacter
		
		private void SetCharacter()
		{
			// Both objects must exist in the scene, or GetComponent throws.
			GameObject cardImageObj = GameObject.Find("card_image");
			GameObject characterNameObj = GameObject.Find("serif_name_text");

			// cardId is padded to six digits. For example, cardId 42 loads
			// UI/texture/card_s/pc_000042s.
			Texture tex = LoadAssetBundle.Load("UI/texture/card_s/pc_" + cardId.ToString("D6") + "s") as Texture;
			
			cardImageObj.GetComponent<UITexture>().mainTexture = tex;
			
			// The name text id is cardId offset by 31000000, so cardId 42 gives id 31000042.
			characterNameObj.GetComponent<UILabel>().text = TextData.GetTextByID(31000000 + cardId);
		}
		
		#endregion SetCharacter
		
	}
}
