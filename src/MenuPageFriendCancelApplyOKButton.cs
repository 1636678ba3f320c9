using UnityEngine;

/// <summary>
/// 申請取消Dialog用確認ボタンスクリプト.
/// </summary>
public class MenuPageFriendCancelApplyOKButton : MonoBehaviour
{
	/**
	 * インスタンスメソッド.
	 */

	/// <summary>OnClick.</summary>
	private void OnClick()
	{
		// デシション
		SoundCommon.PlaySound("sound_sys_decide", false);

		// 確認ボタン押下
		MenuManager.Instance().friendPage.GoCancelApplyOK();
	}
}
