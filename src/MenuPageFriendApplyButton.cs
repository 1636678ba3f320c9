/*
 * Row apply button: each frame it keeps its BoxCollider enabled only while its UI-space height
 * lies strictly between -240 and 130, and on click sends GoApply the row number from its parent's
 * name.
 */
using UnityEngine;
using System;

/// <summary>
/// 申請ボタン用スクリプト.
/// </summary>
public class MenuPageFriendApplyButton : MonoBehaviour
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
    	if (y < 130f && y > -240f) {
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
		// Takes the last two characters, so a parent named "friend_table_07" yields 7; the name
		// must end in two digits.
		name = name.Substring( name.Length - 2, 2 );

		// 各申請ボタン押下処理
		MenuManager.Instance().friendPage.GoApply(Convert.ToInt32(name));
	}
}
