/*
 * Scrolls the sky material's texture horizontally without end. On Speedup, it also runs a timed
 * burst of scroll speed together with a camera shake. Speedup sets the remaining time and speed
 * tier that Update reads, and Update stops the shake when that time runs out.
 */
using UnityEngine;

public class Sky : MonoBehaviour
{
	////////////////////////////////////////////////
	// 定数.
	////////////////////////////////////////////////
	static private readonly string OBJECT_NAME = "sky_prefab";

	////////////////////////////////////////////////
	// 内部で使用する列挙定義.
	////////////////////////////////////////////////
	public enum EScrollSpeed
	{
		eSCROLL_SPEED_S = 0,
		eSCROLL_SPEED_M,
		eSCROLL_SPEED_L,

		eSCROLL_SPEED_NUM
	}

	////////////////////////////////////////////////
	// メンバ変数.
	////////////////////////////////////////////////
	private static Sky m_Instance = null;	//	シングルトン.

	// スクロール用の時間加算値.
	private float m_Time;
	// スクロールスピードアップ残り時間.
	private float m_SpeedupTime;

	private EScrollSpeed m_ScrollSpeed;



	// シングルトンインスタンス取得.
	public static Sky Instance()
	{
		// Looked up once and cached; returns null while no object named sky_prefab exists, and
		// later calls retry the lookup.
		if( null == m_Instance )
		{
			GameObject obj = GameObject.Find(OBJECT_NAME );
			if( null != obj )
			{
				m_Instance = obj.GetComponent<Sky>();
			}
		}
		return m_Instance;
	}

	private void Awake()
	{
		m_Time = 0.0f;
		m_SpeedupTime = 0.0f;

		m_ScrollSpeed = EScrollSpeed.eSCROLL_SPEED_S;
	}

	// Use this for initialization
	private void Start()
	{
	}
	
	// Update is called once per frame
	private void Update()
	{
		if( 0 < m_SpeedupTime )
		{
			float sub = 0.0f;

			// 減速中.
			if( m_SpeedupTime > ( 0.5f + GameParam.SPEED_MAX_TIME[ (int)m_ScrollSpeed ] ) )
			{
				// 減速時間.
				float down = 1.0f - ( ( m_SpeedupTime - ( 0.5f + GameParam.SPEED_MAX_TIME[ (int)m_ScrollSpeed ] )  ) / GameParam.SPEED_MAX_TIME[ (int)m_ScrollSpeed ] );

				// With SPEED_MAX_TIME M = 2 and rate R, Speedup sets 3 s. From 3 to 2.5 s left,
				// the factor climbs from 0.75R to R; from 2.5 to 2 s it holds R; below 2 s it
				// falls as remaining/M toward 0. M must not be zero.
				sub = GameParam.SCROLL_SPEED_UP_RATE[ (int)m_ScrollSpeed ] * down;

			}
			// 最高速度で一定時間.
			else if( m_SpeedupTime > GameParam.SPEED_MAX_TIME[ (int)m_ScrollSpeed ] )
			{
				sub = GameParam.SCROLL_SPEED_UP_RATE[ (int)m_ScrollSpeed ];
			}
			// 加速中.
			else
			{
				float up = m_SpeedupTime / GameParam.SPEED_MAX_TIME[ (int)m_ScrollSpeed ];

				sub = GameParam.SCROLL_SPEED_UP_RATE[ (int)m_ScrollSpeed ] * up;
				
			}

			// During a burst, the scroll advances at sub per second instead of the normal 1.
			m_Time += Time.deltaTime * sub;

			m_SpeedupTime -= Time.deltaTime;
			if( 0.0f >= m_SpeedupTime )
			{
				// Stops the shake started in Speedup once the burst time is used up.
				PusherCameraRoot.Instance().Stop();
			}
		}
		else
		{
			m_Time += Time.deltaTime;
		}

		// The offset is 0.01 texture widths per unit of m_Time, so normal scrolling moves one
		// width every 100 s.
		float offset = 0.01f * m_Time;

		renderer.material.mainTextureOffset = new Vector2( offset, 0.0f );
	}


	// 加速.
	public void Speedup( EScrollSpeed scrollSpeed )
	{
		// A new Speedup restarts the burst even if one is running; the enum value is cast to
		// EShakeType, so both enums must keep the same order.
		m_SpeedupTime = GameParam.SPEED_MAX_TIME[(int)scrollSpeed] + 1.0f;
		m_ScrollSpeed = scrollSpeed;

		PusherCameraRoot.Instance().Play( (PusherCameraRoot.EShakeType)scrollSpeed );
	}
}
