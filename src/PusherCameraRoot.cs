/*
 * Plays one of three camera shake clips on the object named camera_root, which is reached through
 * a lazily cached singleton. Awake stops all clips, Play rewinds and starts the chosen clip while
 * disabling the other clip states, and Stop halts playback.
 */
using UnityEngine;

public class PusherCameraRoot : MonoBehaviour
{
	//アニメーションのタイプ
	public enum EShakeType
	{
		eSHAKE_NONE = -1,
		eSHAKE_S,
		eSHAKE_M,
		eSHAKE_L,
		eSHAKE_NUM
	}

	private const string OBJECT_NAME = "camera_root";
	public static readonly string[] ANIMATION_NAME = { "ship_01", "ship_02", "ship_03" };

	//static
	public static PusherCameraRoot m_Instance = null;

	private Animation m_Animation;

	public static PusherCameraRoot Instance()
	{
		if (m_Instance == null)
		{
			GameObject obj = GameObject.Find(OBJECT_NAME);
			if (obj != null)
			{
				m_Instance = obj.GetComponent<PusherCameraRoot>();
			}
		}
		return m_Instance;		
	}

	void Awake () 
	{
		m_Animation = GetComponent<Animation>( );

		//とりあえずアニメーションは全部止めとく
		m_Animation.Stop();
	}

	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// The enum value is used as an index into ANIMATION_NAME: eSHAKE_M (1) restarts "ship_02" at
	/// time 0 and speed 1, while eSHAKE_NONE (-1) or eSHAKE_NUM (3) match no index, so every clip
	/// state is disabled and nothing plays.
	/// </summary>
	public void Play(EShakeType shakeType)
	{
		//アニメーションコンポーネントは有効にしておく
		m_Animation.enabled = true;

		//指定したアニメーションだけ再生し、その他は可能な限り止める
		for( int i = 0; i < ANIMATION_NAME.Length; i++ )
		{
			if( i == (int)shakeType )
			{
				m_Animation[ ANIMATION_NAME[ i ] ].time = 0.0f;
				m_Animation[ ANIMATION_NAME[ i ] ].enabled = true;
				m_Animation[ ANIMATION_NAME[ i ] ].speed = 1.0f;//必ず1.0で動くようにしちゃいましょう
				m_Animation.Play( ANIMATION_NAME[ i ] );
			}
			else
			{
				m_Animation[ ANIMATION_NAME[ i ] ].enabled = false;
			}
		}
	}

	public void Stop()
	{
		m_Animation.Stop();
	}
}
