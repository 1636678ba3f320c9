/*
 * Spins the roulette board about the world y axis at m_RotationSpeed degrees per second and scales
 * that speed by m_Attenuation every frame. It also saves and restores the board's rotation and
 * speed through McPrefs.
 */
using UnityEngine;

public class RouletteBoard : MonoBehaviour {
	//==========================================================
	// プロパティ(パブリック)
	//==========================================================
	public float	m_RotationSpeed;
	public float	m_Attenuation;

	//==========================================================
	// プロパティ
	//==========================================================
	public float rotationSpeed {			// 回転速度
		get { return m_RotationSpeed; }
		set { m_RotationSpeed = value; }
	}

	//==========================================================
	// publicメンバ関数
	//==========================================================
	//----------------------------------------------------------
	// @bref ロード
	//----------------------------------------------------------
	public void Load(){
		float[] list_rot = new float[4];
		for (int i = 0; i < 4; ++i)
		{
			list_rot[i] = McPrefs.GetFloat("PgcBoardRotation" + i.ToString(), i == 3 ? 1f : 0f);
		}
		// If nothing is saved, w reads as 1, which gives the identity rotation.
		this.transform.localRotation = new Quaternion(list_rot[0], list_rot[1], list_rot[2], list_rot[3]);

		// A missing key gives speed 0, so a board with no saved state stands still, whereas Awake
		// and Reset give 100.
		m_RotationSpeed = McPrefs.GetFloat ("PgcBoardSpeed".ToString (), 0f);
	}

	//----------------------------------------------------------
	// @bref セーブ
	//----------------------------------------------------------
	public void Save(){
		McPrefs.SetFloat("PgcBoardRotation" + 0, this.transform.localRotation.x);
		McPrefs.SetFloat("PgcBoardRotation" + 1, this.transform.localRotation.y);
		McPrefs.SetFloat("PgcBoardRotation" + 2, this.transform.localRotation.z);
		McPrefs.SetFloat("PgcBoardRotation" + 3, this.transform.localRotation.w);

		McPrefs.SetFloat("PgcBoardSpeed", m_RotationSpeed);
	}

	//--------------------
	// 創発のトコに移動
	public void Reset(){
		// This writes Quaternion.identity.
		this.transform.localRotation = Quaternion.identity;
		m_RotationSpeed = 100f;
	}

	//==========================================================
	// Unityメンバ関数
	//==========================================================
	//----------------------------------------------------------
	void Awake() {
		// Awake overwrites both public fields, so values set in the Inspector are replaced; an
		// attenuation of 1.0 keeps the speed constant.
		m_RotationSpeed		= 100;
		m_Attenuation       = 1.0f;

	}

	//----------------------------------------------------------
	void Start () {
	}
	
	//----------------------------------------------------------
	void Update () {
		Vector3 rot = transform.rotation.eulerAngles;
		// Example: at speed 100 and 60 frames per second the board turns about 1.67 degrees per
		// frame. The attenuation is applied per frame, not per second, so with a value below 1 the
		// slowdown depends on frame rate.
		rot.y += m_RotationSpeed * Time.deltaTime;
		transform.rotation = Quaternion.Euler(rot);
		m_RotationSpeed *= m_Attenuation;
	}
}
