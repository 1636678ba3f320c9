/*
 * Attached to each dropped object, it freezes and restores the object's Rigidbody during pauses
 * and plays its drop and landing effects. Update saves the velocity and angular velocity and turns
 * off gravity while PauseManager reports this object's pause type. When the pause ends it puts
 * those values back. Start treats objects spawned above y 2 as still falling. The first qualifying
 * collision then plays the hit sound once, and heavy objects also shake the table.
 */
using UnityEngine;

public class DropObject : MonoBehaviour
{
	//-----------------------------------.
	// クラス変数
	private static int m_StartPauseType = 1022;

	//-----------------------------------.
	// メンバ変数
	
	// ポーズ用画面
	private Vector3		m_PauseVelocity;
	private Vector3		m_PauseAngle;
	private bool		m_IsPause;
	private int			m_PauseType;
	
	// 衝突SE
	public GameObject	m_DropStartSe;
	public GameObject	m_DropHitSe;
	/// <summary>
	/// Despite the name, true means no landing sound is pending, and OnCollisionEnter does nothing.
	/// </summary>
	private bool		m_IsFirstHit;
	private bool		m_IsPlayerCollisionHit;

	private int 		m_ControllerID;
	private bool		m_IsChackerHit;

	private Rigidbody	m_Rigidbody;

	//-----------------------------------.
	// 共通関数
	
	//------------------.
	// @brief	生成時に設定するポーズタイプ
	//
	public static int startPauseType {
		set { m_StartPauseType = value; }
		get { return m_StartPauseType; }
	}

	//-----------------------------------.
	// C#プロパティ

	public int pauseType {
		get { return m_PauseType; }
		set { m_PauseType = value; }
	}

	public bool isFirstHit {
		get { return m_IsFirstHit; }
		set { m_IsFirstHit = value; }
	}

	public bool isPlayerCollisionHit {
		get { return m_IsPlayerCollisionHit; }
		set { m_IsPlayerCollisionHit = value; }
	}

	public int controllerID {
		get { return m_ControllerID; }
		set { m_ControllerID = value; }
	}

	public bool isChacherHit {
		get { return m_IsChackerHit; }
		set { m_IsChackerHit = value; }
	}

	//-----------------------------------.
	// メンバ関数

	//---------------------------.
	// @note	MonoBehaviour

	//---------.
	// @brief	作成時
	//
	void Awake()
	{
		// ポーズ画面
		m_PauseVelocity = Vector3.zero;
		m_PauseAngle	= Vector3.zero;
		m_IsPause		= false;
		// The pause type is fixed at creation from the shared start value, though the pauseType
		// property can change it later.
		m_PauseType = m_StartPauseType;

		m_IsFirstHit	= true;
		m_IsPlayerCollisionHit = false;
		m_IsChackerHit = false;

		m_ControllerID	= -1;

		m_Rigidbody		= gameObject.GetComponent<Rigidbody>();
	}

	//---------.
	// @brief	初期化時
	//
	void Start()
	{
		DontDestroyOnLoad (gameObject);

		// Only objects that start above y 2 count as falling. They play the start sound now and
		// make the landing checks in OnCollisionEnter.
		if(this.transform.position.y > 2f) {
			m_IsFirstHit = false;
		}

		if( !m_IsFirstHit && m_DropStartSe )
		{
			Instantiate( m_DropStartSe );
		}
	} // void Start()
	
	//---------.
	// @brief	更新時
	//
	void Update()
	{
		// 停止中
		if( m_IsPause ) {
			// 現在ポーズか調べて自分を戻す
			if( !PauseManager.IsPause( m_PauseType ) ) {
				// 復帰させる
				m_Rigidbody.velocity = m_PauseVelocity;
				m_Rigidbody.angularVelocity = m_PauseAngle;
				m_Rigidbody.useGravity = true;
				
				m_IsPause = false;
			} else {
				m_Rigidbody.velocity = Vector3.zero;
				m_Rigidbody.angularVelocity = Vector3.zero;
				m_Rigidbody.useGravity = false;
			}
		} else {
			// ポーズフラグが立った
			if( PauseManager.IsPause( m_PauseType ) ) {
				// During the tutorial's falling-planet state the pause is ignored, and the object
				// keeps moving.
				if(null != PusherManager.Instance().questTutorial) {
					if(PusherQuestTutorial.ETutorialQuestState.eSTATE_FALL_PLANET == PusherManager.Instance().questTutorial.state) {
						return;
					}
				}

				// ポーズ値を保存
				m_PauseVelocity = m_Rigidbody.velocity;
				m_PauseAngle = m_Rigidbody.angularVelocity;

				// ポーズ!!
				m_Rigidbody.velocity = Vector3.zero;
				m_Rigidbody.angularVelocity = Vector3.zero;
				m_Rigidbody.useGravity = false;

				m_IsPause = true;
			}
		}
	}
	
	//---------.
	// @brief	なに系とあたった
	//
	void OnCollisionEnter( Collision collision )
	{
		// 最初にあたった
		if( !m_IsFirstHit ) {
			// Big coins and red treasure boxes make a sound only when the collision's relative y
			// velocity is at least 10. Every other object makes a sound on any collision.
			bool hitSE = false;	// 衝突音がなるかどうか

			// 大コインと赤い宝箱はある程度まで速度がでているときだけSEが鳴るように
			if( gameObject.name == DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_COIN_BIG]
			   || gameObject.name == DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_RED]
			   || gameObject.name == DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_STAR_RED]
			   || gameObject.name == DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_COIN_RED]
			   || gameObject.name == DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_ITEM_RED]
				)
			{
				float MIN_MOVE_VELOCITY = 10;		// これ以上速度でぶつかると鳴るSE
				if( MIN_MOVE_VELOCITY <= collision.relativeVelocity.y ) {		// y軸で速度計算
					hitSE = true;
					
				}
			} else {
				hitSE = true;
			}

			// SEがなるパターン
			if( hitSE )
			{
                // 重いときは振動するように変える(強さと時間は一緒)
                if (m_Rigidbody.mass >= 900f)
                {
                    // Objects with a mass of 900 or more vibrate the table. This can happen on
                    // each collision until the hit sound has played.
                    TableManager table = GameObject.Find("table").GetComponent<TableManager>();
                    table.StartVibrate();
                }							

				// 衝突音
				if( m_DropHitSe && !_IsSameObjectHit( collision.gameObject.name ) )
				{
					// The hit sound is skipped when the other object has the same name, and the
					// object stays in the falling state. After the sound plays once, later
					// collisions are ignored.
					Instantiate( m_DropHitSe );
					m_IsFirstHit = true;
				}
			}
		}
	} // void OnCollisionEnter( Collision collision )

	//-----------------------------------.
	// メンバ関数
	
	//------------------.
	// @brief	二回以上当たったかどうか
	//
	private bool _IsSameObjectHit( string hitName )
	{
		bool ret = false;

		// This is an exact, case-sensitive name match against the other collider's GameObject
		// name.
		if( gameObject.name.CompareTo( hitName ) == 0 ) {
			ret = true;
		}

		return ret;
	} // bool _IsSameObjectHit()
	
}
