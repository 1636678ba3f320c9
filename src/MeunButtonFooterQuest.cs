/*
 * Handles taps on the quest footer button, requesting the quest menu state or forwarding the tap
 * to the quest page when already shown. Clicks are dropped while a network request is in progress.
 */
using UnityEngine;

public class MeunButtonFooterQuest : MonoBehaviour
{
    void OnClick()
    {
		if( MenuManager.Instance().menuTutorial != null )
		{
			SoundCommon.PlaySound("sound_sys_decide");

			if( MenuManager.Instance().menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_QUEST_TEXT3 )
			{
				// At this tutorial step it requests quest with the extra argument 10, sets area
				// data 2, then flags the tutorial to advance, bypassing the network check.
				MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_QUEST, 10 );
				MenuManager.Instance().questPage.SetAreaData( 2 );
				MenuManager.Instance().menuTutorial.isGoNextState = true;
				return;
			}
		}

        if (AppNetworkManager.Instance().connectionWWW) return;

        if (MenuManager.Instance().state != MenuManager.EMenuState.eSTATE_QUEST)
        {
            if (MenuManager.Instance().nextState != MenuManager.EMenuState.eSTATE_QUEST)
            {
                SoundCommon.PlaySound("sound_sys_decide");
            }
            MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_QUEST);
        }
        else
        {
            MenuManager.Instance().questPage.TapFooterButton();
        }
    }
}
