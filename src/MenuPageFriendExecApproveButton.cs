using UnityEngine;

/// <summary>
/// 承認実行ボタン用スクリプト.
/// </summary>
public class MenuPageFriendExecApproveButton : MonoBehaviour
{
	/**
	 * インスタンスメソッド.
	 */

	/// <summary>OnClick.</summary>
	private void OnClick()
	{
		// デシション
		SoundCommon.PlaySound("sound_sys_decide", false);

		// 承認ボタン押下
		MenuManager.Instance().friendPage.GoExecApprove();
	}
}
