/*
 * Handles taps on the shop footer button, requesting the shop menu state when another screen is
 * shown, and ignoring taps while a network request is in progress.
 */
using UnityEngine;

public class MenuButtonFooterShop : MonoBehaviour
{
    private void OnClick()
    {
        if (AppNetworkManager.Instance().connectionWWW) return;

        if (MenuManager.Instance().state != MenuManager.EMenuState.eSTATE_SHOP)
        {
            if (MenuManager.Instance().nextState != MenuManager.EMenuState.eSTATE_SHOP)
            {
                SoundCommon.PlaySound("sound_sys_decide");
            }
            MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_SHOP);
        }
        else
        {
            // Already on the shop: a page index above zero re-requests the shop state with sound,
            // while at index zero the tap goes to the shop page instead.
            if (MenuManager.Instance().shopPage.pageStateIndex > 0)
            {
                SoundCommon.PlaySound("sound_sys_decide");
                MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_SHOP);
            }
            else
            {
                MenuManager.Instance().shopPage.TapFooterButton();
            }
        }
    }
}
