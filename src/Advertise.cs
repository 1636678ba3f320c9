/*
 * Gives a static interface for an offer wall and a banner. Every query here reports not available,
 * not playing or no result, and the play, stop and Unity callback methods have empty bodies. Awake
 * resets the shared static state, and writeLog adds a class prefix to debug output.
 */
using UnityEngine;

// 広告管理クラス.
public class Advertise : MonoBehaviour
{
	public enum EState
	{
		eSTATE_NONE,
		eSTATE_OFFER_WALL,
	}

	public enum EBannerResult
	{
		eBANNER_RESULT_NONE,
		eBANNER_RESULT_STOP,
		eBANNER_RESULT_USER_CLOSE,
	}

	/// <summary>
	/// These are static, so they are shared by all instances, and each Awake sets them back to NONE
	/// and zero.
	/// </summary>
	public static Advertise.EState m_State;
	public static float m_StateTime;

	void Awake()
	{
		m_State = EState.eSTATE_NONE;
		m_StateTime = 0.0f;
	}

	void OnDisable()
	{
	}

	void OnDestroy()
	{
	}

	void Start()
	{
	}

	void Update()
	{
	}

	void OnApplicationPause( bool flag )
	{
	}

	public static bool CanPlayOfferWall()
	{
		return false;
	}

	// 広告の再生.
	public static void PlayOfferWall( string userID )
	{
	}

	// 再生中を取得.
	public static bool IsPlayingOfferWall()
	{
		return false;
	}

	// バナーの再生.
	public static void PlayBanner()
	{
	}

	// バナーが表示中か.
	public static bool IsPlayingBanner()
	{
		return false;
	}

	// バナーを停止.
	public static void StopBanner()
	{
	}

	/// <summary>
	/// This always returns NONE, so callers never see STOP or USER_CLOSE from this class.
	/// </summary>
	public static Advertise.EBannerResult GetBannerResult()
	{
		return Advertise.EBannerResult.eBANNER_RESULT_NONE;
	}

	public static void PlaySetGUID( string userID )
	{
	}

	private void writeLog( string log )
	{
		Debug.Log( "Advertise:" + log );
	}
}
