/*
 * Sends a press on a top-menu button to the shared UIPusherMenu, choosing the action by the
 * button's GameObject name. Three buttons request a submenu and the close button closes the menu.
 * It acts on press-down, and names outside the four constants do nothing.
 */
using UnityEngine;

public class UIPusherMenuTopButton : MonoBehaviour {
    private const string MENU_OPTION_NAME = "menu_option_button";
    private const string MENU_GET_NAME = "menu_get_button";
    private const string MENU_RETIRE_NAME = "menu_retire_button";
    private const string MENU_CLOSE_NAME = "menu_close_button";

    private UIPusherMenu m_Menu;

	// Use this for initialization
    void Awake() {
        // The menu instance is cached in Awake, so UIPusherMenu.Instance() must already be usable
        // when this button is created.
        m_Menu = UIPusherMenu.Instance();
    }

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}

    /// ホバー時処理
    void OnHover(bool isOver) {
    }

    /// プレス時処理
    void OnPress(bool isPressed) {
        if (isPressed == true) {        	
        switch (name) {
        case MENU_OPTION_NAME:
                m_Menu.RequestNextMenu(UIPusherMenu.EPusherMenuType.eTYPE_OPTION);
				break;
		case MENU_GET_NAME:
				m_Menu.RequestNextMenu(UIPusherMenu.EPusherMenuType.eTYPE_GET);
				break;
		case MENU_RETIRE_NAME:
				m_Menu.RequestNextMenu(UIPusherMenu.EPusherMenuType.eTYPE_RETIRE);
                break;
        case MENU_CLOSE_NAME:
                m_Menu.CloseMenu();
                break;
            }
        }
    }

    /// クリック時処理
    void OnClick() {
    }
}
