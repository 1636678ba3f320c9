using UnityEngine;

/// <summary>
/// Dialog確認ボタン用スクリプト.
/// </summary>
public class MenuPageFriendCloseDialogOKButton : MonoBehaviour
{
	/**
	 * インスタンスメソッド.
	 */

	/// <summary>OnClick.</summary>
	private void OnClick()
	{
		// デシション
		SoundCommon.PlaySound("sound_sys_decide", false);

		// Dialog Close.
		MenuUtility.CloseDialog(MenuManager.Instance().friendPage.dialogObject);
		// Cameraに接続したUIのEvent受付許可
		CameraMask.Instance().CameraMaskAllOn();
	}
}
