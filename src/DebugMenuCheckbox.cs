/*
 * Passes a checkbox click on to a handler picked by the debug menu's selected parent type, with
 * the child number that the menu maps from this object's name. Only the enemy-control handler
 * acts: child 17 shows or hides the boss pattern log to match the checkbox.
 */
using UnityEngine;

/// <summary>
/// デバッグメニュー用チェックボックス.
/// </summary>
public class DebugMenuCheckbox : MonoBehaviour {
	//-------------------------------------------------------------
	// MonoBehaviour メソッド.
	//-------------------------------------------------------------
	/// <summary>
	/// イベント：ボタンが押された.
	/// </summary>
	void OnClick() {
		DebugMenu debug_menu = DebugMenu.Instance();
		// Without a debug menu instance, the click is ignored.
		if (debug_menu == null) {
			return;
		}

		// The GameObject's name is the key the menu turns into a child number.
		int no = debug_menu.GetChildDebugNo(gameObject.name);
		_ChildDebugMenuCheckBox(no);
	}

	//-------------------------------------------------------------
	// private メソッド.
	//-------------------------------------------------------------
	private void _ChildDebugMenuCheckBox(int no) {
		// Parent types not listed here do nothing.
		switch (DebugMenu.Instance().selectParentType) {
			case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_GAME:			_ChildDebugMenuCheckBoxGame(no);			break;
			case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_CARD:			_ChildDebugMenuCheckBoxCard(no);			break;
			case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NEW_CARD:		_ChildDebugMenuCheckBoxNewCard(no);			break;
			case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_ITEM:			_ChildDebugMenuCheckBoxItem(no);			break;
			case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_DECK:			_ChildDebugMenuCheckBoxDeck(no);			break;
			case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_CONTROL_ENEMY:	_ChildDebugMenuControlEnemy(no);			break;
		}
	}

	/// <summary>
	/// Game, card, new card, item and deck clicks are accepted but do nothing.
	/// </summary>
	private void _ChildDebugMenuCheckBoxGame(int no) {
	}

	private void _ChildDebugMenuCheckBoxCard(int no) {
	}

	private void _ChildDebugMenuCheckBoxNewCard(int no) {
	}

	private void _ChildDebugMenuCheckBoxItem(int no) {
	}

	private void _ChildDebugMenuCheckBoxDeck(int no) {
	}

	private void _ChildDebugMenuControlEnemy(int no) {
		// Reads the checkbox on this same object; its isChecked is the new visibility.
		UICheckbox check_box = gameObject.GetComponent<UICheckbox>();
		switch (no) {
		// Only child number 17 is handled; any other number is ignored.
		case 17:
			if (DebugMenu.Instance() != null) {
				DebugMenu.Instance().SetLogBossPatternVisible(check_box.isChecked);
			}
			break;
		}
	}
}
