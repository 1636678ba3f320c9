using UnityEngine;

/// <summary>
/// 申請取消ダイアログ用報告ボタンスクリプト.
/// </summary>
public class MenuPageFriendCancelApplyFinalizeButton : MonoBehaviour
{
	/**
	 * インスタンスメソッド.
	 */

	/// <summary>OnClick.</summary>
	private void OnClick()
	{
		// デシション
		SoundCommon.PlaySound("sound_sys_decide", false);

		// 報告ボタン押下
		MenuManager.Instance().friendPage.GoCancelApplyFinalize();

		// Cameraに接続したUIのEvent受付許可
		CameraMask.Instance().CameraMaskAllOn();
	}
}
