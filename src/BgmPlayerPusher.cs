/*
 * Keeps one background music track for the pusher scene playing at a time and switches tracks with
 * fades. Callers get the component through Instance(), which finds the bgm_player object by name.
 * They then call Play with a track type and a fade kind, or Stop, which is Play with eTYPE_NONE.
 * Each switch keeps the outgoing sound object so a fade-out or cross-fade can act on it while the
 * new sound fades in. m_CurrentType keeps a request for the track already playing from restarting
 * it.
 */
using UnityEngine;

//----------------------------------------------------------
// @brief  プッシャーのBGM管理
//----------------------------------------------------------
public class BgmPlayerPusher : MonoBehaviour {
	
	//==========================================================
	// 型
	//==========================================================
	public enum EBgmType {
		eTYPE_NONE = -1,		// なし

		eTYPE_NORMAL,			// 通常
		eTYPE_EVENT_QUEST,		// クエスト
		eTYPE_BOSS,				// ボス

		eTYPE_FEVER,			// feverタイム

		eTYPE_NUM,				// 最大数
	};

	public enum EFadeType {
		eTYPE_NONE = -1,		// なし
		
		eTYPE_FADE_IN,			// フェードイン再生
		eTYPE_FADE_OUT,			// フェードアウト停止
		eTYPE_CROSS_FADE,		// クロスフェード
		
		eTYPE_NUM,				// 最大数
	};
	
	//==========================================================
	// 定数
	//==========================================================
	private const  string OBJECT_NAME	= "bgm_player";							// オブジェクト名

	/// <summary>
	/// Indexed by the integer value of EBgmType, so this order must match the enum: eTYPE_NORMAL
	/// (0) plays sound_bgm_quest and eTYPE_FEVER (3) plays sound_bgm_fever.
	/// </summary>
	private static readonly string[] BGM_NAME = {
		"sound_bgm_quest", "sound_bgm_quest02", "sound_bgm_boss",				// 再生するサウンド名
		"sound_bgm_fever"
	};
	
	//==========================================================
	// staticメンバ関数
	//==========================================================
	static private BgmPlayerPusher m_Instance = null;

	//==========================================================
	// プロパティ
	//==========================================================
	private GameObject		m_PrevBgm;					// 前回のBGM情報
	private GameObject		m_CurrentBgm;				// 現在のBGM情報
	private EBgmType		m_CurrentType; 				// 再生中のBGM


	//==========================================================
	// プロパティ
	//==========================================================	
	public GameObject		currentBgm { 				// 現在のBGMオブジェクト
		get { return m_CurrentBgm;			}
	}
	
	public EBgmType		currentType {					// 再生中のBGM
		get { return m_CurrentType;			}
	}

	//==========================================================
	// staticメンバ関数
	//==========================================================
	//----------------------------------------------------------
	public static BgmPlayerPusher Instance()
	{
		// The search runs only while nothing is cached. Unity's null check also reports a
		// destroyed component as null, so a replaced bgm_player object is found again. The result
		// is null if no object has that name or the object lacks this component.
		if( m_Instance == null ){
			GameObject playerObj = GameObject.Find( OBJECT_NAME );
			if( playerObj != null ){
				m_Instance = playerObj.GetComponent<BgmPlayerPusher>();
			}
		}
		return m_Instance;
	}
	
	//==========================================================
	// Unityメンバ関数
	//==========================================================
	//----------------------------------------------------------
	// @brief 起動
	//----------------------------------------------------------
	void Awake() {
		m_PrevBgm			= null;
		m_CurrentBgm		= null;
		m_CurrentType		= EBgmType.eTYPE_NONE;
	}
	
	//----------------------------------------------------------
	// @brief 開始
	//----------------------------------------------------------
	void Start () {}
	
	//----------------------------------------------------------
	// @brief 更新
	//----------------------------------------------------------
	void Update() {}
	

	//==========================================================
	// オーバーライド
	//==========================================================
	//----------------------------------------------------------
	// @brief 再生
	//----------------------------------------------------------
	public void Play( EBgmType type, EFadeType fadeType )
	{	
		// 再生中と同じなら中止
		if( m_CurrentType == type ){
			return;
		}

		// On eTYPE_NONE no new sound is created, so after this line both fields refer to the old
		// sound, and the fade cases below act on that one object.
		m_PrevBgm = m_CurrentBgm;

		if( type != EBgmType.eTYPE_NONE ){
			m_CurrentBgm = SoundCommon.PlaySound( BGM_NAME[(int)type], false );
		}
		
		// 再生タイプ保存
		m_CurrentType = type;
		
		// Example: Play(eTYPE_BOSS, eTYPE_CROSS_FADE) while eTYPE_NORMAL plays fades
		// sound_bgm_boss in and fades the quest track out with destroy set. A fade kind of
		// eTYPE_NONE starts no fade on either object.
		switch( fadeType ){
		case EFadeType.eTYPE_FADE_IN:
			m_CurrentBgm.GetComponent<SoundBase>().FadeInStart();
			break;
		case EFadeType.eTYPE_FADE_OUT:
			m_PrevBgm.GetComponent<SoundBase>().FadeOutStart( true );
			break;
		case EFadeType.eTYPE_CROSS_FADE:
			m_CurrentBgm.GetComponent<SoundBase>().FadeInStart();
			if( m_PrevBgm != null ){
				m_PrevBgm.GetComponent<SoundBase>().FadeOutStart( true );
			}
			break;
		}
		return;
	}
	
	//----------------------------------------------------------
	// @brief 再生停止
	//----------------------------------------------------------
	public void Stop( EFadeType fadeType )
	{
		Play( EBgmType.eTYPE_NONE, fadeType );
	}
};
