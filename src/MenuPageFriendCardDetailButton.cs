/*
 * Card detail button: its collider is enabled only while its UI-space height lies strictly inside
 * TouchEnableArea, and a click opens GoDetail with the stored CardID and CardNo.
 */
using UnityEngine;

/// <summary>
/// 詳細ボタン用スクリプト.
/// </summary>
public class MenuPageFriendCardDetailButton : MonoBehaviour
{
	/**
	 * フィールド.
	 */

	/// <summary>BoxCollider.</summary>
	private BoxCollider m_Collider = null;

	/// <summary>UIRoot.</summary>
	private Transform m_UIRoot = null;

	/// <summary>押下可能範囲.</summary>
	public Vector2 TouchEnableArea = new Vector2( -320f, 260f );

	/// <summary>カードID.</summary>
	private int m_CardID = 0;
	/// <summary>
	/// Stored values are passed unchanged to GoDetail on click; both default to 0.
	/// </summary>
	public int CardID {
		get { return m_CardID; }
		set { m_CardID = value; }
	}

	/// <summary>所持カード番号.</summary>
	private int m_CardNo = 0;
	public int CardNo {
		get { return m_CardNo; }
		set { m_CardNo = value; }
	}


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
    	// TouchEnableArea.x is the lower bound and .y the upper, both exclusive; with the defaults
    	// the test is -320 < y < 260.
    	if (y < TouchEnableArea.y && y > TouchEnableArea.x) {
			m_Collider.enabled = true;
		} else {
			m_Collider.enabled = false;
		}
	}

	/// <summary>OnClick.</summary>
	private void OnClick()
	{
		// カード詳細表示
		MenuManager.Instance().friendPage.GoDetail(m_CardID, m_CardNo);
	}
}
