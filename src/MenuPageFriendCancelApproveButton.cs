using UnityEngine;

/// <summary>
/// 承認取消ボタン用スクリプト.
/// </summary>
public class MenuPageFriendCancelApproveButton : MonoBehaviour
{
	/**
	 * インスタンスメソッド.
	 */

	/// <summary>OnClick.</summary>
	private void OnClick()
	{
		// デシション
		SoundCommon.PlaySound("sound_sys_decide", false);

		// 承認拒否ボタン押下
		MenuManager.Instance().friendPage.GoCancelApprove();
	}
}
