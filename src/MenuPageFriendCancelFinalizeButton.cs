using UnityEngine;

/// <summary>
/// 解消ダイアログ用報告ボタンスクリプト.
/// </summary>
public class MenuPageFriendCancelFinalizeButton : MonoBehaviour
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
		MenuManager.Instance().friendPage.GoCancelFinalize();
	}
}
