using UnityEngine;

/// <summary>
/// 削除ボタン用スクリプト.
/// </summary>
public class MenuPageFriendCancelFriendButton : MonoBehaviour
{
	/**
	 * インスタンスメソッド.
	 */

	/// <summary>OnClick.</summary>
	private void OnClick()
	{
		// 解除ボタン押下
		MenuManager.Instance().friendPage.GoCancel();
	}
}
