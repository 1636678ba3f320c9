using UnityEngine;

/// <summary>
/// 全員に申請実行ボタン用スクリプト.
/// </summary>
public class MenuPageFriendExecApplyAllButton : MonoBehaviour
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
		// 一斉申請ボタン押下
		MenuManager.Instance().friendPage.GoExecApplyAll();
	}
}
