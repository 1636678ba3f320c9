/*
 * Forwards header menu button clicks to the menu page's MenuButton.
 */
using UnityEngine;

public class MenuHeaderButton : MonoBehaviour
{
    void OnClick()
    {
        MenuManager.Instance().menuPage.MenuButton();
    }
}
