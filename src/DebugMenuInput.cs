/*
 * On click, opens the on-screen keyboard filled with the input's label text, using a number pad
 * for integer items and numbers with punctuation for the rest.
 */
using UnityEngine;

/// <summary>
/// デバッグメニュー用インプット.
/// </summary>
public class DebugMenuInput : MonoBehaviour {
	//-------------------------------------------------------------
	// MonoBehaviour メソッド.
	//-------------------------------------------------------------
	/// <summary>
	/// イベント：ボタンが押された.
	/// </summary>
	void OnClick() {
		// Without a debug menu instance, the click is ignored.
		DebugMenu debug_menu = DebugMenu.Instance();
		if (debug_menu == null) {
			return;
		}

		int parent_no = (int)debug_menu.selectParentType;
		int no = debug_menu.GetChildDebugNo(gameObject.name);
		// Looks up an object by this object's name, which returns the first active match, not
		// always this object.
		UIInput addUiInput = GameObject.Find(gameObject.name).GetComponent<UIInput>();
		if (addUiInput) {
			string txt = addUiInput.label.text;
			int length = txt.Length;
			// Drops the last character of the label text; for example "125x" becomes "125", and an
			// empty label makes Remove throw.
			txt = txt.Remove(length - 1 ,1);
			// The item's type is looked up by the parent type number and the child number.
			if (debug_menu.GetDebugChildObj(parent_no, no).itemType == DebugMenu.EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT) {
				TouchScreenKeyboard.Open (txt, TouchScreenKeyboardType.NumberPad);
			} else {
				TouchScreenKeyboard.Open (txt, TouchScreenKeyboardType.NumbersAndPunctuation);
			}
		}
	}
}
