using UnityEngine;

/// <summary>
/// 承認完了ダイアログ用確認ボタンスクリプト.
/// </summary>
public class MenuPageFriendApproveFinalizeButton : MonoBehaviour
{
	/**
	 * インスタンスメソッド.
	 */

	/// <summary>OnClick.</summary>
	private void OnClick()
	{
		// デシション
		SoundCommon.PlaySound("sound_sys_decide", false);

		// 承認完了ボタン押下
		MenuManager.Instance().friendPage.GoApproveFinalize();
	}
}
