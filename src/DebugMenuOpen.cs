using UnityEngine;

/// <summary>
/// デバッグメニュー用オープン.
/// </summary>
public class DebugMenuOpen : MonoBehaviour {
	//-------------------------------------------------------------
	// MonoBehaviour メソッド.
	//-------------------------------------------------------------
	/// <summary>
	/// この MonoBehaviour  がロードされた時に呼ばれます.
	/// </summary>
	void Awake() {
	}

	/// <summary>
	/// イベント：ボタンが押された.
	/// </summary>
	void OnClick() {
		DebugMenu debug_menu = DebugMenu.Instance();

		if (debug_menu) {
			// The open flag is flipped first, and the new value decides whether to open or close
			// the menu.
			debug_menu.isMenuOpen = !debug_menu.isMenuOpen;

			if (debug_menu.isMenuOpen) {
				debug_menu.OpenDebugMenu();
			} else {
				debug_menu.CloseDebugMenu();
			}
		}
	}
}
