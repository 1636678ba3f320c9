/*
 * Shows the current pause value on screen while index 22 of the game debug menu is enabled, and
 * removes the display when it is turned off.
 */
using UnityEngine;

public class DebugPause : MonoBehaviour {

	// デバッグメニュー内のインデックス
	private const int DEBUG_PAUSE_DISP = 22;

	// 表示用
	private GameObject m_DispPauseObj;

	/* ---------------------------------------*
	 * 関数
	 -----------------------------------------*/
	//================================
    // 関数:起動
 	//--------------------------------
    void Awake () {
    }

	//================================
    // 関数:開始処理
 	//--------------------------------
    void Start () {
    }

	//================================
    // 関数:更新処理
 	//--------------------------------
    void Update () {
		// The unboxing cast throws if the menu entry does not hold a bool.
		bool isDisp				= (bool)DebugMenu.Instance().GetChildDebugValue(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_GAME, DEBUG_PAUSE_DISP);
		if(isDisp == true) {
			int pause			= PauseManager.GetPause();
			string str			= "pause value:" + pause.ToString();
			m_DispPauseObj		= DebugCommon.LogScreen(str, new Vector2(10.0f, 100.0f), 40, m_DispPauseObj);
		} else if(m_DispPauseObj != null) {
			// Runs only when an object exists, so once it has been destroyed and cleared, the off
			// state does nothing per frame.
			Destroy(m_DispPauseObj);
			m_DispPauseObj		= null;
		}
    }
}
