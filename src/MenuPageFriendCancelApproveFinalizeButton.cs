using UnityEngine;

/// <summary>
/// 承認拒否ダイアログ用確認ボタンスクリプト.
/// </summary>
public class MenuPageFriendCancelApproveFinalizeButton : MonoBehaviour
{
	/**
	 * インスタンスメソッド.
	 */

	/// <summary>OnClick.</summary>
	private void OnClick()
	{
		// デシション
		SoundCommon.PlaySound("sound_sys_decide", false);

		// 承認拒否完了ボタン押下
		MenuManager.Instance().friendPage.GoCancelApproveFinalize();
	}
}
