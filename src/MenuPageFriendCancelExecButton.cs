using UnityEngine;

/// <summary>
/// 解消実行ボタン用スクリプト.
/// </summary>
public class MenuPageFriendCancelExecButton : MonoBehaviour
{
	/**
	 * インスタンスメソッド.
	 */

	/// <summary>OnClick.</summary>
	private void OnClick()
	{
		// デシション
		SoundCommon.PlaySound("sound_sys_decide", false);

		// 解除実行ボタン押下
		MenuManager.Instance().friendPage.GoExecCancelFriend();
	}
}
