/*
 * Shows or hides the "jackpot_btn" object: it is hidden in Awake, and each click flips it.
 */
using UnityEngine;

/// <summary>
/// デバッグボタン.
/// </summary>
public class DebugJackpotButton : MonoBehaviour {
	//=========================================================================
	// private 変数
	//=========================================================================
	private GameObject		m_JackpotObject;

	//=========================================================================
	// MonoBehaviour メソッド.
	//=========================================================================
	/// <summary>
	/// デバッグシーンのシーンに入ってきたら.
	/// </summary>
	void Awake () {
		// GameObject.Find only finds active objects, so "jackpot_btn" must be active when this
		// Awake runs or the next line throws.
		m_JackpotObject = GameObject.Find("jackpot_btn");
		m_JackpotObject.SetActive(false);
	}

	/// <summary>
	/// クリック：ジャックポット.
	/// </summary>
	void OnClick () {
		// Uses activeInHierarchy, so while a parent is inactive a click sets the object active
		// again.
		if (!m_JackpotObject.activeInHierarchy) {
			m_JackpotObject.SetActive(true);
		}
		else {
			m_JackpotObject.SetActive(false);
		}
	}
}
