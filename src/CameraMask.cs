/**
 * @file CameraMask.cs
 * 
 * @brief カメラマスククラス.
 */
using UnityEngine;

/*------------------------------------------------------------------------------

	クラス定義

------------------------------------------------------------------------------*/

/**
 * @brief カメラマスククラス.
 * 
 * メニュー以外からメニューを呼ぶとき、
 * メニューカメラにメニュー以外のカメラを映さないよう制御する.
 */
public class CameraMask : MonoBehaviour
{
/*------------------------------------------------------------------------------

	メンバ宣言

------------------------------------------------------------------------------*/
	/*
	 * @brief レイヤ一覧.
	 */
	public enum CameraLayerNo
	{
		/// <summary>
		/// Each value is used both as a layer bit position and, minus 9, as an index into
		/// m_CameraMaskNo, so the layers must stay consecutive from 9, matching CAMERA_LAYER_NUM.
		/// </summary>
		eCAMERA_LAYER_NO_2D		= 9,//2Dカメラ（レイヤは9以降）
		eCAMERA_LAYER_NO_VFX	= 10,
		eCAMERA_LAYER_NO_POPUP	= 11,
	}
    public const int CAMERA_LAYER_NUM = 3;          // マスクレイヤー数
    /// <summary>
    /// Each slot holds the Camera.allCameras index of the UICamera that was turned off for that
    /// layer, or -1 when none is recorded.
    /// </summary>
    private int[] m_CameraMaskNo;                     // マスクレイヤーのカメラ番号

/*------------------------------------------------------------------------------

	インスタンス

------------------------------------------------------------------------------*/	
	/*
	 * @fn CameraMask Instance()
	 * @brief インスタンス.
	 */
	private static CameraMask m_Instance = null;
	/// <summary>
	/// Looks up the component on the object named "camera_mask" on first use and caches it.
	/// </summary>
	public static CameraMask Instance()
	{
		if(m_Instance == null) {
			GameObject go = GameObject.Find("camera_mask");
			if(go != null) {
				m_Instance = go.GetComponent<CameraMask>();
			}
		}
		return m_Instance;
	}
	
/*------------------------------------------------------------------------------

	MonoBehavior

------------------------------------------------------------------------------*/
	/*
	 *	初期化.
	 */
	void Awake()
	{
		Instance();
		
		// マスクレイヤーのカメラ番号領域確保
		m_CameraMaskNo = new int[CAMERA_LAYER_NUM];
		for(int i = 0; i < CAMERA_LAYER_NUM; i++) {	
			// -1 marks a slot with no camera recorded.
			m_CameraMaskNo[i] = -1;
		}
			
	}
  	
/*------------------------------------------------------------------------------

	メンバ関数

------------------------------------------------------------------------------*/	
	/**
	 * @brief カメラ【全て】を映さも映すもない状態にする.
	 */
	public void CameraMaskAllOff()
	{
		if(m_CameraMaskNo == null) {
			return;
		}
		for(int i = 0; i < CAMERA_LAYER_NUM; i++) {
			// i = 0, 1, 2 maps to layers 9, 10, 11.
			int layerNo = 9 + i;
			
			CameraMaskOff((CameraMask.CameraLayerNo)(layerNo));
		}
	}
	
	/**
	 * @brief 全てのカメラに映るようにする.
	 */
	public void CameraMaskAllOn()
	{
		if(m_CameraMaskNo == null) {
			return;
		}

		for(int i = 0; i < CAMERA_LAYER_NUM; i++) {
			// Only layers with a recorded camera are restored.
			if(m_CameraMaskNo[i] >= 0) {
				int layerNo = 9 + i;
	
				CameraMaskOn((CameraMask.CameraLayerNo)(layerNo));
			}
		}
		
		CameraMaskClear();
	}

	/**
	 * @brief カメラマスク情報をクリア.
	 */
	public void CameraMaskClear()
	{
		if( m_CameraMaskNo == null ){
			return;
		}
		for(int i = 0; i < CAMERA_LAYER_NUM; i++) {
			m_CameraMaskNo[i] = -1;
		}
	} 	
	
	/**
	 * @brief レイヤー番号を取得して、カメラに映らないようにする.
	 * <PRE>
	 * ・登録されているカメラ番号を取り出して制御させる.
	 * </PRE>
	 * @param layerNo レイヤー番号.
	 */
	public void CameraMaskOff(CameraMask.CameraLayerNo layerNo)
	{
		if( null == Camera.allCameras ){
			return;
		}
		for(int i = 0; i < Camera.allCameras.Length; i++) {	// フレームが変わるとレイヤ数が変更するかもしれないので毎回ループ回数取得.
			Camera cam = Camera.allCameras[i];	
			UICamera test = cam.GetComponent<UICamera>();
			if (test)
			{
				// 影響を受けたくないレイヤー
				int uBitMask	= (int)Mathf.Pow(2,(int)layerNo);		// アンドをとりたいので、なんちゃってビットマスク取得	
				// The test is equality, so only a camera that culls exactly this one layer
				// matches. A camera that renders several layers is left alone.
				bool result		= (test.camera.cullingMask == uBitMask);// 指定されたレイヤーかどうかをビットマスクにて確認
	
				// 指定されたレイヤーだったら初期化しつつ、カメラ番号を含む
				if(result == true)
				{
                    // The camera's position in allCameras is stored for CameraMaskOn; if several
                    // cameras match, the last one wins.
                    m_CameraMaskNo[(int)layerNo - 9] = i;
					test.eventReceiverMask = 0;				
				}
			}
		}	
	}

	/**
	 * @brief レイヤー番号を取得して、カメラに映るようにする.
	 * <PRE>
	 * ・登録されているカメラ番号を取り出して制御させる.
	 * </PRE>
	 * @param layerNo レイヤー番号.
	 */
	public void CameraMaskOn(CameraMask.CameraLayerNo layerNo)
	{
		if( null == Camera.allCameras ){
			return;
		}

        // Example: POPUP (11) maps to slot 2.
        int index = (int)layerNo - 9;
        for(int i = 0; i < Camera.allCameras.Length; i++) {	// フレームが変わるとレイヤ数が変更するかもしれないので毎回ループ回数取得.
			Camera cam = Camera.allCameras[i];	
			UICamera test = cam.GetComponent<UICamera>();
			if (test)
			{
                // 指定されたカメラだったらイベント反映
                if (i == m_CameraMaskNo[index]) {
				    test.eventReceiverMask = (int)Mathf.Pow(2,(int)layerNo);
                    m_CameraMaskNo[index] = -1;
                }
			}
		}	
	}
}
