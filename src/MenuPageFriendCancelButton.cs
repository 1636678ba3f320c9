/*
 * Row button for dissolving a friendship: it accepts clicks only while its UI-space height is
 * strictly between -320 and 240, and a click sends GoCancelFriend the row number taken from its
 * parent's name.
 */
using UnityEngine;
using System;

/// <summary>
/// 解消ボタン用スクリプト.
/// </summary>
public class MenuPageFriendCancelButton : MonoBehaviour
{
	/**
	 * フィールド.
	 */

	/// <summary>BoxCollider.</summary>
	private BoxCollider m_Collider = null;

	/// <summary>UIRoot.</summary>
	private Transform m_UIRoot = null;


	/**
	 * インスタンスメソッド.
	 */

	/// <summary>Awake.</summary>
	private void Awake()
	{
		// Collider 取得
		m_Collider = GetComponent<BoxCollider>();

		m_UIRoot = GameObject.Find("menu_UI Root (2D)").transform;
	}

	/// <summary>Update.</summary>
	private void Update()
	{
		// OUT枠判定
		float y = this.transform.position.y/m_UIRoot.localScale.y;
    	if (y < 240f && y > -320f) {
			m_Collider.enabled = true;
		} else {
			m_Collider.enabled = false;
		}
	}

	/// <summary>OnClick.</summary>
	private void OnClick()
	{
		// デシション
		SoundCommon.PlaySound("sound_sys_decide", false);

		// 名前抽出
		string name = this.gameObject.transform.parent.name;
		// A parent named "friend_table_12" yields "12" and so row 12; a non-digit suffix makes
		// Convert.ToInt32 throw.
		name = name.Substring( name.Length - 2, 2 );

		// 各解消ボタン押下処理
		MenuManager.Instance().friendPage.GoCancelFriend(Convert.ToInt32(name));
	}
}
