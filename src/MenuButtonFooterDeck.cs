/*
 * Handles taps on the deck footer button by requesting the deck top menu state. At the tutorial's
 * deck-tap step it makes that request, flags the tutorial to advance, and returns before the
 * network-busy check.
 */
using UnityEngine;

public class MenuButtonFooterDeck : MonoBehaviour
{
    private void OnClick()
    {
		if( MenuManager.Instance().menuTutorial != null )
		{
			SoundCommon.PlaySound("sound_sys_decide");

			if( MenuManager.Instance().menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_DECK_TAP_WAIT )
			{
				MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_DECK_TOP );
				MenuManager.Instance().menuTutorial.isGoNextState = true;
				return;
			}
		} 

        if (AppNetworkManager.Instance().connectionWWW) return;

        if (MenuManager.Instance().state != MenuManager.EMenuState.eSTATE_DECK_TOP)
        {
            // The sound plays only when deck top isn't already pending, so repeated taps during
            // the transition re-request silently.
            if (MenuManager.Instance().nextState != MenuManager.EMenuState.eSTATE_DECK_TOP)
            {
                SoundCommon.PlaySound("sound_sys_decide");
            }
            MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_DECK_TOP);
        }
    }
}
