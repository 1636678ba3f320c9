using UnityEngine;

/// <summary>
/// 申請実行ボタン用スクリプト.
/// </summary>
public class MenuPageFriendExecApplyButton : MonoBehaviour
{
	/**
	 * インスタンスメソッド.
	 */

	/// <summary>OnClick.</summary>
	private void OnClick()
	{
		// Dialog Close.
		MenuUtility.CloseDialog(MenuManager.Instance().friendPage.dialogObject);
	}
}
