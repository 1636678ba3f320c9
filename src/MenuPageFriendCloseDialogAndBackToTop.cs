/*
 * Closes the friend dialog, then goes to the admin screen with the decide sound when the friend
 * page holds any friend entries, or silently to the top screen when it holds none.
 */
using UnityEngine;

/// <summary>
/// Dialog表示終了後にトップに行く用スクリプト.
/// </summary>
public class MenuPageFriendCloseDialogAndBackToTop : MonoBehaviour
{
	/**
	 * フィールド.
	 */

	/// <summary>トップへのルートで開かれたFriendか.</summary>
	private bool m_route = false;
	

	/**
	 * インスタンスメソッド.
	 */

	/// <summary>OnClick.</summary>
	private void OnClick()
	{
		// Dialog Close.
		MenuUtility.CloseDialog(MenuManager.Instance().friendPage.dialogObject);

		// フレンド情報があれば管理画面、無ければトップへ
		if (MenuManager.Instance().friendPage.FriendInfo.Count > 0) {
			// デシジョンSE再生
			SoundCommon.PlaySound("sound_sys_decide", false);

			//Adminへ
			MenuManager.Instance().friendPage.GoAdmin();
		} else {
			m_route = true;
			// GoTop therefore always receives true.
			MenuManager.Instance().friendPage.GoTop(m_route);
		}
	}
}
