/*
 * Handles taps on the gacha footer button, requesting the gacha menu state, or forwarding the tap
 * to the gacha page when already there. During the tutorial it plays the decide sound first.
 */
using UnityEngine;

public class MenuButtonFooterGacha : MonoBehaviour
{
    private void OnClick()
    {
		if( MenuManager.Instance().menuTutorial != null ) 
		{
			SoundCommon.PlaySound("sound_sys_decide");

			// At this tutorial step the request is made and the tutorial is flagged to advance,
			// skipping the network-busy check below.
			if( MenuManager.Instance().menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_GACHA_TEXT2 ) 
			{
				MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_GACHA );
				MenuManager.Instance().menuTutorial.isGoNextState = true;
				return;
			}
		}

        if (AppNetworkManager.Instance().connectionWWW) return;

        if (MenuManager.Instance().state != MenuManager.EMenuState.eSTATE_GACHA)
        {
            if (MenuManager.Instance().nextState != MenuManager.EMenuState.eSTATE_GACHA)
            {
                SoundCommon.PlaySound("sound_sys_decide");
            }
            MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_GACHA);
        }
        else
        {
            MenuManager.Instance().gachaPage.TapFooterButton();
        }
    }
}
