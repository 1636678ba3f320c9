using UnityEngine;

/// <summary>
/// Dialog閉じるボタン用スクリプト.
/// </summary>
public class MenuPageFriendCloseDialogButton : MonoBehaviour
{
	/**
	 * インスタンスメソッド.
	 */

	/// <summary>OnClick.</summary>
	private void OnClick()
	{
		// キャンセルSE再生
		SoundCommon.PlaySound("sound_sys_cancel", false);

		// Dialog Close.
		MenuUtility.CloseDialog(MenuManager.Instance().friendPage.dialogObject);
		// Cameraに接続したUIのEvent受付許可
		CameraMask.Instance().CameraMaskAllOn();
	}
}
