/*
 * Shows or hides the "roulette_btn" object: it is hidden in Awake, and each click flips it.
 */
using UnityEngine;

/// <summary>
/// デバッグボタン.
/// </summary>
public class DebugRouletteButton : MonoBehaviour {
	//=========================================================================
	// private 変数
	//=========================================================================
	private GameObject		m_RouletteObject;

	//=========================================================================
	// MonoBehaviour メソッド.
	//=========================================================================
	/// <summary>
	/// デバッグシーンのシーンに入ってきたら.
	/// </summary>
	void Awake () {
		// GameObject.Find only finds active objects, so "roulette_btn" must be active when this
		// Awake runs or the next line throws.
		m_RouletteObject = GameObject.Find("roulette_btn");
		m_RouletteObject.SetActive(false);
	}

	/// <summary>
	/// クリック：ルーレット.
	/// </summary>
	void OnClick () {
		// Uses activeInHierarchy, so while a parent is inactive a click sets the object active
		// again.
		if (!m_RouletteObject.activeInHierarchy) {
			m_RouletteObject.SetActive(true);
		}
		else {
			m_RouletteObject.SetActive(false);
		}
	}
}
