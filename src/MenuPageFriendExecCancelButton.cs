using UnityEngine;

/// <summary>
/// 解消実行ボタン用スクリプト.
/// </summary>
public class MenuPageFriendExecCancelButton : MonoBehaviour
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
