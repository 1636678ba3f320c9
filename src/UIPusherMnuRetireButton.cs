/*
 * Handles the yes and no buttons of the retire prompt on press-down. With no callback set, yes
 * plays a sound, retires and closes the menu, and no plays a sound and returns to the top menu. A
 * set callback replaces both of these actions.
 */
using UnityEngine;

public class UIPusherMnuRetireButton : MonoBehaviour {
    public const string RETIRE_YES_NAME = "yes_button";
    public const string RETIRE_NO_NAME = "no_button";

    private UIPusherMenu m_Menu;
    private System.Action m_Callback;

    /// <summary>
    /// Write-only. Awake clears the field, so a callback must be assigned after Awake has run.
    /// </summary>
    public System.Action callback { set { m_Callback = value; } }
    // Use this for initialization
    void Awake() {
        m_Menu = UIPusherMenu.Instance();

        m_Callback = null;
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
            // When a callback is set it runs for either button, and the button's name is ignored.
            if ( null == m_Callback ) {
                switch (name) {
                case RETIRE_YES_NAME:
                    SoundCommon.PlaySound("sound_sys_decide", false);
                    PusherManager.Instance().Retire();
                    m_Menu.CloseMenu();
                    break;
                case RETIRE_NO_NAME:
                    SoundCommon.PlaySound("sound_sys_cancel", false);
                    m_Menu.RequestNextMenu(UIPusherMenu.EPusherMenuType.eTYPE_TOP);
                    break;
                }
            } else {
                m_Callback();
            }

        }
    }

    /// クリック時処理
    void OnClick() {
    }
}
