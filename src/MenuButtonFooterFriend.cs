/*
 * Handles taps on the friend footer button: unless a network request is in progress, it requests
 * the friend menu state, or passes the tap to the friend page when that screen is already shown.
 */
using UnityEngine;

public class MenuButtonFooterFriend : MonoBehaviour
{
    private void OnClick()
    {
        if (AppNetworkManager.Instance().connectionWWW) return;

        if (MenuManager.Instance().state != MenuManager.EMenuState.eSTATE_FRIEND)
        {
            if (MenuManager.Instance().nextState != MenuManager.EMenuState.eSTATE_FRIEND)
            {
                SoundCommon.PlaySound("sound_sys_decide");
            }
            MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_FRIEND);
        }
        else
        {
            MenuManager.Instance().friendPage.TapFooterButton();
        }
    }
}
