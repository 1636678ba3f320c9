/*
 * Row hold button: its collider accepts clicks only while its UI-space height is strictly between
 * -320 and 240, and a click sends GoPending the row number from the parent's name, then masks
 * input on the 2D camera layer.
 */
using UnityEngine;
using System;

/// <summary>
/// 保留ボタン用スクリプト.
/// </summary>
public class MenuPageFriendPendingButton : MonoBehaviour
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
    	// At world y -0.9 and root scale 0.0025 the height is -360, below -320, so the collider is
    	// disabled.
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
		name = name.Substring( name.Length - 2, 2 );

		// 各申請ボタン押下処理
		MenuManager.Instance().friendPage.GoPending(Convert.ToInt32(name));

		// Cameraに接続したUIのEvent受付不許可
		CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
	}
}
