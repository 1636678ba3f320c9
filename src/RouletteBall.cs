/*
 * Controls the roulette ball. It saves and restores the ball's local pose and rigidbody motion
 * through McPrefs, so a spin in progress carries over a reload. Reset moves it back to a start
 * marker. It plays fall and roll sounds on its first contact with the board. A ball that drops
 * below y = -100 is reported to RouletteManager as a forced hit.
 */
using UnityEngine;

public class RouletteBall : MonoBehaviour {
	// Static ---
	const string BOARD_NAME		= "planet_board_prefab";		// ボードのオブジェクト名(判定に使用する)
	const string SE_BALL_FALL	= "sound_se_planet_fall";		// ボールの落下音
	const string SE_BALL_ROLL	= "sound_se_planet_roll";		// ボールの転がり音

	//==========================================================
	// プロパティ
	//==========================================================
	// 板が揺れた際に落下音がなると少し違和感があるので止める為に使を使用する
	GameObject		m_SoundBallFall;
	GameObject		m_SoundBallRoll;
	/// <summary>
	/// Starts true in Awake and turns false on the first board contact, which also creates the fall
	/// sound, so both sounds start at most once per ball object.
	/// </summary>
	bool			m_IsFirst;						// 一度取得していたらfalseにする

	//==========================================================
	// publicメンバ関数
	//==========================================================
	//----------------------------------------------------------
	// @bref ロード
	//----------------------------------------------------------
	public void Load(){
		float[] list_pos = new float[3];
		for (int i = 0; i < 3; ++i)
		{
			// Keys are the prefix plus the component index, PgcBallPosition0 to PgcBallPosition2,
			// matching the keys Save builds with string + int. Missing keys read as 0.
			list_pos[i] = McPrefs.GetFloat("PgcBallPosition" + i.ToString(), 0f);
		}
		this.transform.localPosition = new Vector3(list_pos[0], list_pos[1], list_pos[2]);

		
		float[] list_rot = new float[4];
		for (int i = 0; i < 4; ++i)
		{
			list_rot[i] = McPrefs.GetFloat("PgcBallRotation" + i.ToString(), i == 3 ? 1f : 0f);
		}
		// If none of the keys are stored, w reads as 1 and the rotation is the identity.
		this.transform.localRotation = new Quaternion(list_rot[0], list_rot[1], list_rot[2], list_rot[3]);

		float[] list_vel = new float[3];
		for (int i = 0; i < 3; ++i)
		{
			list_vel[i] = McPrefs.GetFloat("PgcBallVelocity" + i.ToString(), 0f);
		}
		// The rigidbody's velocity and angular velocity are world-space values, while position and
		// rotation are restored as local values, matching what Save writes.
		this.rigidbody.velocity = new Vector3(list_vel[0], list_vel[1], list_vel[2]);

		float[] list_avel = new float[3];
		for (int i = 0; i < 3; ++i)
		{
			list_avel[i] = McPrefs.GetFloat("PgcBallAngleVelocity" + i.ToString(), 0f);
		}
		this.rigidbody.angularVelocity = new Vector3(list_avel[0], list_avel[1], list_avel[2]);
	}

	//----------------------------------------------------------
	// @bref セーブ
	//----------------------------------------------------------
	public void Save(){
		McPrefs.SetFloat("PgcBallPosition" + 0, this.transform.localPosition.x);
		McPrefs.SetFloat("PgcBallPosition" + 1, this.transform.localPosition.y);
		McPrefs.SetFloat("PgcBallPosition" + 2, this.transform.localPosition.z);

		McPrefs.SetFloat("PgcBallRotation" + 0, this.transform.localRotation.x);
		McPrefs.SetFloat("PgcBallRotation" + 1, this.transform.localRotation.y);
		McPrefs.SetFloat("PgcBallRotation" + 2, this.transform.localRotation.z);
		McPrefs.SetFloat("PgcBallRotation" + 3, this.transform.localRotation.w);

		McPrefs.SetFloat("PgcBallVelocity" + 0, this.rigidbody.velocity.x);
		McPrefs.SetFloat("PgcBallVelocity" + 1, this.rigidbody.velocity.y);
		McPrefs.SetFloat("PgcBallVelocity" + 2, this.rigidbody.velocity.z);

		McPrefs.SetFloat("PgcBallAngleVelocity" + 0, this.rigidbody.angularVelocity.x);
		McPrefs.SetFloat("PgcBallAngleVelocity" + 1, this.rigidbody.angularVelocity.y);
		McPrefs.SetFloat("PgcBallAngleVelocity" + 2, this.rigidbody.angularVelocity.z);
	}

	//--------------------
	// 創発のトコに移動
	public void Reset(){
		// Uses the world position and rotation of ball_position, unlike Load, which sets local
		// values. If the marker is missing, the ball is left untouched.
		GameObject ballObj = GameObject.Find("ball_position");
		if ( ballObj != null )
		{
			this.transform.position = ballObj.transform.position;
			this.transform.rotation = ballObj.transform.rotation;
			this.rigidbody.velocity = new Vector3(0f,0f,0f);
			this.rigidbody.angularVelocity = new Vector3(0f,0f,0f);
		}
	}

	//==========================================================
	// Unityメンバ関数
	//==========================================================
	//----------------------------------------------------------
	void Awake() {
		m_IsFirst			= true;
	}

	//----------------------------------------------------------
	// Use this for initialization
	void Start () {}
	
	//----------------------------------------------------------
	// Update is called once per frame
	void Update () {
		// Setting isHoleIn before calling ForceHit50 keeps this branch from running again on later
		// frames while the ball keeps falling.
		if( this.transform.position.y < -100f && !RouletteManager.Instance().isHoleIn) {
			RouletteManager.Instance().isHoleIn = true;
			RouletteManager.Instance().ForceHit50();
		}
	}

	//----------------------------------------------------------
	void OnCollisionEnter(Collision other) {
		if( other.gameObject.name == BOARD_NAME && m_IsFirst ) {
			if( m_SoundBallFall == null ){
				m_IsFirst		  = false;
				// SoundCommon.PlaySound returns the sound's object, and Play on its SoundBase then
				// starts the clip from time 0.
				m_SoundBallFall   = SoundCommon.PlaySound( SE_BALL_FALL, false );
				SoundBase   falls = m_SoundBallFall.GetComponent<SoundBase>();
				falls.Play();
			}
		
			if( m_SoundBallRoll == null ){
				m_SoundBallRoll   = SoundCommon.PlaySound( SE_BALL_ROLL, false );
				SoundBase   rolls = m_SoundBallRoll.GetComponent<SoundBase>();
				rolls.Play();
			}
		}
	}
}
