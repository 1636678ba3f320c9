/*
 * Shows or hides the "event_btn" object: it is hidden in Awake, and each click flips it.
 */
using UnityEngine;

/// <summary>
/// デバッグボタン.
/// </summary>
public class DebugEventButton : MonoBehaviour {
	//=========================================================================
	// private 変数
	//=========================================================================
	private GameObject		m_EventObject;

	//=========================================================================
	// MonoBehaviour メソッド.
	//=========================================================================
	/// <summary>
	/// デバッグシーンのシーンに入ってきたら.
	/// </summary>
	void Awake () {
		// GameObject.Find only finds active objects, so "event_btn" must be active when this Awake
		// runs.
		m_EventObject = GameObject.Find("event_btn");
		m_EventObject.SetActive(false);
	}

	/// <summary>
	/// クリック：イベント.
	/// </summary>
	void OnClick () {
		// Checks activeInHierarchy, so while a parent is inactive each click sets the object
		// active again.
		if (!m_EventObject.activeInHierarchy) {
			m_EventObject.SetActive(true);
		}
		else {
			m_EventObject.SetActive(false);
		}
	}
}
