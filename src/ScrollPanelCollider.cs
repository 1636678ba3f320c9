/*
 * Keeps a separate box collider aligned with a scrolling UIPanel on the same object. Awake records
 * the collider's starting center and the panel's clip range, and Update offsets the center against
 * the panel's movement. Reset and SetColliderPos move the panel and set its clip range from the
 * saved value. Awake and Update do nothing while m_ColliderTrans is unset.
 */
using UnityEngine;

/// <summary>
/// UIPanelが動いたかを判定するためのScript
/// </summary>
public class ScrollPanelCollider : MonoBehaviour {
	
	public Transform m_ColliderTrans;	// コライダーオブジェクトのTransform
	public Transform m_GridTrans;		// グリッドTransform

	BoxCollider m_Collider;				// ボックスコライダー
	Vector3 m_BasicPosition;			// コライドオブジェクトの基本座標
	Vector4 m_BasicClipRange;			// パネルの表示領域の初期値

	/*
	===========================================================================
	│
	│	パブリック関数
	│
	===========================================================================
	*/
	// ===============================================================
	// ※初期化処理
	// ---------------------------------------------------------------
	void Awake(){

		// Smashコライダーの座標を取得
		if( m_ColliderTrans != null ){
			m_Collider = m_ColliderTrans.GetComponent<BoxCollider>();
			m_BasicPosition = m_Collider.center;

			// パネルのクリップ範囲の初期値を取得
			UIPanel panel = this.GetComponent<UIPanel>();
			m_BasicClipRange = panel.clipRange;
		}
	}

	// ===============================================================
	// ※フレーム毎の処理
	// ---------------------------------------------------------------
	void Update(){

		// パネルが移動したらSmashコライダーも連動して動かす
		if( m_ColliderTrans != null ){
			// コライダーの座標を計算する
			float colaPosY = m_BasicPosition.y - this.transform.localPosition.y/m_ColliderTrans.localScale.y;
			// This is the same formula as MenuCoopSelect.UpdateColliderPos, divided by the
			// collider object's y scale: a base y of 0, a panel y of 60 and a scale of 2 give a
			// center y of -30.
			m_Collider.center = new Vector3( m_BasicPosition.x, colaPosY, m_BasicPosition.z );
		}
	}

	// ===============================================================
	// ※UIGridの座標を初期値に戻す処理
	// ---------------------------------------------------------------
	public void Reset(){
		
		if( m_GridTrans != null ){
			UIGrid grid = m_GridTrans.GetComponent<UIGrid>();
			// The grid is laid out again before the panel returns to the origin and to its saved
			// clip range.
			grid.Reposition();

			// パネルの座標を初期化
			this.transform.localPosition = new Vector3( 0, 0, 0 );

			// パネルのクリップ範囲を初期化
			UIPanel panel = this.GetComponent<UIPanel>();
			panel.clipRange = m_BasicClipRange;			
		}
	}

	// ===============================================================
	// ※UIGridの座標を設定値に合わせる処理
	// ---------------------------------------------------------------
	public void SetColliderPos( Vector3 pos ){

		this.transform.localPosition = pos;
		
		// クリップ範囲を設定値に合わせる
		UIPanel panel = this.GetComponent<UIPanel>();
		// The clip y moves opposite to the panel: a panel y of 100 with a saved clip y of 0 gives
		// a clip y of -100. Clip x is set to pos.x rather than offset from the saved x.
		panel.clipRange = new Vector4( pos.x, -pos.y + m_BasicClipRange.y, m_BasicClipRange.z, m_BasicClipRange.w );
	}
}
