/*
 * Wraps either an async AssetBundleRequest or an object that is already loaded, so callers can
 * poll isDone and read asset or gameObject the same way in both cases.
 */
using System;
using UnityEngine;

// Request情報ラップクラス.
public class LoadRequest
{
	
/////////////////////////////////////////////////////////
// Public メソッド
/////////////////////////////////////////////////////////
	
	// コンストラクタ.
	public LoadRequest( AssetBundleRequest req ) 
	{
		m_Request = req;
		m_Object = null;
	}
	
	// コンストラクタ 非Async版.
	public LoadRequest( UnityEngine.Object obj )
	{
		m_Request = null;
		m_Object = obj;
	}
	
	// Asset取得.
	public UnityEngine.Object asset {
		get {
			// When a request is present, the asset is always read from it and m_Object is ignored.
			if( m_Request != null ) {
				return m_Request.asset;
			}
			return m_Object;
		}
	}
	
	// GameObject.
	public GameObject gameObject {
		get {
			// This is null when the asset is not a GameObject, or while an async request has not
			// finished.
			return asset as GameObject;
		}
	}
	
	// ロード完了しているか？.
	public bool isDone {
		get {
			if( m_Request != null ) {
				return m_Request.isDone;
			}
			return true;	// 非Async版は常に完了.
		}
	}
	
/////////////////////////////////////////////////////////
// メンバ変数
/////////////////////////////////////////////////////////
	
	private AssetBundleRequest	m_Request;	// 情報.
	private UnityEngine.Object	m_Object;	// ローカルで読んだObject.
}
