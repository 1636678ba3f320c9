/*
 * Row greeting button: its collider takes clicks only while its UI-space height is strictly
 * between -320 and 240; a click passes the row number from the parent's name to GoGreeting and
 * masks input on the 2D camera layer.
 */
using UnityEngine;
using System;

/// <summary>
/// 挨拶ボタン用スクリプト.
/// </summary>
public class MenuPageFriendGreetingButton : MonoBehaviour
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
		// The last two characters become the row index, so "07" becomes 7, and a one-character
		// name makes Substring throw.
		name = name.Substring( name.Length - 2, 2 );

		// 各挨拶ボタン押下処理
		MenuManager.Instance().friendPage.GoGreeting(Convert.ToInt32(name));

		// Cameraに接続したUIのEvent受付不許可
		CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
	}
}
