/*
 * Holds debug switches for slot hits and for releasing all stages. They sit on a scene object that
 * is reached through a cached static lookup.
 */
using UnityEngine;

public class DebugParam : MonoBehaviour {

	/* ---------------------------------------*
	 * 定数
	 -----------------------------------------*/
	// ゲームオブジェクト名
	private const string OBJECT_NAME = "debug_param";

	/* ---------------------------------------*
	 * 変数
	 -----------------------------------------*/
	// インスタンス
	private static DebugParam m_Instance	= null;

	// slotがhitする
	public bool m_SlotHit;

	// hitする場合の種類
	public int m_SlotHitType;

	// 全ステージ解放しますか？
	public bool m_IsReleaseAllStage;

	/* ---------------------------------------*
	 * プロパティ
	 -----------------------------------------*/
	//================================
	// プロパティ:slotがhitする
	//--------------------------------
	public bool slotHit {
		get { return m_SlotHit; }
	}

	//================================
	// プロパティ:hitする場合の種類
	//--------------------------------
	public int slotHitType {
		get { return m_SlotHitType; }
	}

	//================================
	// プロパティ:全ステージ開放しますか？
	//--------------------------------
	public bool isReleaseAllStage {
		set { m_IsReleaseAllStage	= value; }
		get { return m_IsReleaseAllStage; }
	}

	/* ---------------------------------------*
	 * 関数
	 -----------------------------------------*/
	//================================
	// 関数:インスタンス
	//--------------------------------
	public static DebugParam Instance() {
		// Searches only while nothing is cached, so a missing object or component returns null,
		// and the search repeats on the next call.
		if(m_Instance == null) {
		    GameObject findObj = GameObject.Find(OBJECT_NAME);
		    if(findObj != null) {
		        m_Instance = findObj.GetComponent<DebugParam>();
		    }
		}

		return m_Instance;
	}

	//================================
	// 関数:最初に呼ばれる
	//--------------------------------
	private void Awake() {
		// Awake overwrites any values serialized into these public fields, so every session starts
		// with slot hits off, hit type -1 and stages locked. After that, only isReleaseAllStage
		// has a property setter.
		m_SlotHit			= false;
		m_SlotHitType		= -1;
		m_IsReleaseAllStage	= false;
	}
}
