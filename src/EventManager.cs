/*
 * Plays a queued list of event prefabs one after another under a named layer object, then restores
 * hidden children and faded-out BGM. Callers reset with InitializeEventParameter, queue entries
 * with AddEventParameter, optionally hide a layer's children and fade out BGM, then call PlayEvent
 * and poll IsEventFinished. PlayEvent enters PLAY_IN, which loads the first entry, and the next
 * Update moves to PLAY_LOOP. That state destroys each event object once its PlayMaker FSM reaches
 * "finish" or if it has none, loads the next entry, and enters PLAY_OUT when the list is used up.
 * PLAY_OUT restores state and stays until PlayEvent is called again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// イベント管理
/// </summary>
public class EventManager : MonoBehaviour {
	// オブジェクト名
	const string	OBJECT_NAME				= "event_manager";
	// プレハブパス
	const string	PREFAB_PATH				= "event/playmaker_object/";
	// イベントオブジェクト名ヘッダ
	const string	EVENT_NAME_HEADER		= "event_";

	// パネル消去が完了したイベントID
	public const int EVENT_ID_PANEL_COMPLETE = 900;



	// 単体アクセス (Singleton)
	private static EventManager	m_Instance = null;

	// イベント状態
	public enum EEventState {
		/// <summary>
		/// NONE is the state after Awake; none of the state handlers act on it.
		/// </summary>
		eEVENT_STATE_NONE		= -1,
		eEVENT_STATE_PLAY_IN,
		eEVENT_STATE_PLAY_LOOP,
		eEVENT_STATE_PLAY_OUT,

		eEVENT_STATE_NUM
	}
	private EEventState				m_State;			// 状態
	/// <summary>
	/// Reset to 0 on each state entry and advanced after each state update.
	/// </summary>
	private float					m_Time;				// 状態内時間

	private GameObject				m_EventObj;			// イベントオブジェクト
	private PlayMakerFSM			m_Fsm;				// イベントのFSM
	/// <summary>
	/// Position in m_EventParam of the next entry to load. PlayEvent resets it to 0, and each load
	/// attempt that reaches the asset loader advances it, whether it succeeds or fails.
	/// </summary>
	private int						m_NextIndex;		// 次のインデックス
	private string					m_LayerObjName;		// レイヤー名
	// イベント情報
	private EventData				m_EventData;									// イベントデータ
	private List<EventData.EventParam> m_EventParam;								// イベントパラメータ

	// 子オブジェクト表示状態
	private List<bool>				m_ChildObjectVisible;
	private string					m_HideChildLayerName;

	// BGM
	private string					m_BGMName;



	/// <summary>
	/// インスタンス取得
	/// </summary>
	public static EventManager Instance() {
		if( m_Instance == null ) {							// 未取得なら
			GameObject	go = GameObject.Find( OBJECT_NAME );	// オブジェクトを探す
			if( go != null ) {
				m_Instance = go.GetComponent< EventManager >();	// コンポーネント保持
			}
		}
		return m_Instance;									// インスタンスを返す
	}

	/// <summary>
	/// 破棄された時に呼ばれる
	/// </summary>
	void OnDestroy() {}

	/// <summary>
	/// 初期化
	/// </summary>
	void Awake () {
		m_State			= EEventState.eEVENT_STATE_NONE;
		m_EventObj		= null;
		m_Fsm			= null;
		m_NextIndex		= 0;
		m_LayerObjName	= string.Empty;

		m_EventData		= null;
		m_EventParam	= null;

		m_ChildObjectVisible	= new List<bool>();
		m_HideChildLayerName	= string.Empty;

		m_BGMName		= string.Empty;
	}

	/// <summary>
	/// 処理前更新
	/// </summary>
	void Start () {
		// 参照取得
		Instance();
		// The public parameter and play methods use this data, so they depend on Start having run.
		m_EventData			= DataManager.Instance().eventData;
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	void Update () {
		_UpdateState();		// 状態別処理
	}



	/// <summary>
	/// イベントパラメータの初期化
	/// </summary>
	public void InitializeEventParameter() {
		// イベントIDパラメータの初期化
		m_EventData.InitEventParam();
		// Clearing the saved flags and names stops a later PLAY_OUT from restoring children or BGM
		// from an earlier event.
		m_ChildObjectVisible.Clear();
		m_HideChildLayerName	= string.Empty;
		m_BGMName				= string.Empty;
	}

	/// <summary>
	/// イベントIDパラメータの追加
	/// </summary>
	/// <param name="eventID">イベントID</param>
	/// <param name="sceneID">シーンID</param>
	/// <param name="type">再生タイプ</param>
	public void AddEventParameter( int eventID, int sceneID, EventData.EPlayType type ) {
		m_EventData.AddEventParam( eventID, sceneID, (int)type );
	}

	/// <summary>
	/// 指定したオブジェクトの子オブジェクトを非表示にする
	/// </summary>
	/// <param name="layerObjectName"></param>
	public void HideChildObject( string layerObjectName ) {
		// Flags are appended rather than replaced, so the list matches this layer's children only
		// if InitializeEventParameter cleared it first.
		GameObject	layerObj	= GameObject.Find( layerObjectName );
		if( layerObj != null ) {
			m_HideChildLayerName	= layerObjectName;

			for( int i = 0; i < layerObj.transform.childCount; i ++ ) {
				bool isVisible	= false;
				if( layerObj.transform.GetChild( i ).gameObject.activeInHierarchy == true ) {
					isVisible	= true;
				} else {
					isVisible	= false;
				}
				m_ChildObjectVisible.Add( isVisible );
				layerObj.transform.GetChild( i ).gameObject.SetActive( false );
			}
		}
	}

	/// <summary>
	/// BGMのフェードアウトを開始する
	/// </summary>
	/// <param name="bgmName"></param>
	public void FadeOutBGM( string bgmName ) {
		// The name is kept only when an active BGM object was found, so PLAY_OUT fades in only BGM
		// that was faded out here.
		GameObject	bgmObj = GameObject.Find( bgmName );
		if( bgmObj != null && bgmObj.activeInHierarchy == true ) {
			m_BGMName	= bgmName;
			SoundBase	bgm	= bgmObj.GetComponent< SoundBase >();
			bgm.FadeOutStart( false );
		}
	}



	/// <summary>
	/// 再生
	/// </summary>
	/// <param name="playType">再生タイプ</param>
	/// <param name="layerObjName">レイヤー名</param>
	public void PlayEvent( EventData.EPlayType playType, string layerObjName ) {
		// Switching to PLAY_IN runs _InitStatePlayIn within this call, so the first entry is
		// loaded before PlayEvent returns.
		m_NextIndex				= 0;
		m_LayerObjName			= layerObjName;
		m_EventData.playType	= playType;
		_ChangeState( EEventState.eEVENT_STATE_PLAY_IN );
	}

	/// <summary>
	/// 再生中確認
	/// </summary>
	/// <returns>イベント実行が終了しているかどうか</returns>
	public bool IsEventFinished() {
		// True from entering PLAY_OUT until the next PlayEvent; in NONE it reports false.
		bool ret	= false;
		if( m_State == EEventState.eEVENT_STATE_PLAY_OUT ) {
			ret	= true;
		}
		return ret;
	}



	/// @name	常駐
	/// @{
	/// <summary>
	/// 状態変更開始
	/// </summary>
	/// <param name="state">新しい状態</param>
	void _ChangeState( EEventState state ) {
		// Exit runs on the old state, then init on the new one. An init may itself call
		// _ChangeState, as PLAY_IN does when a load fails.
		_ExitState();				// 現在の状態の終了処理
		m_State = state;			// 状態を変更
		_InitState();				// 新しい状態の初期化処理
	}

	/// <summary>
	/// 状態別 開始
	/// </summary>
	void _InitState() {
		m_Time = 0.0f;					// 状態内でのカウントをリセット
		switch( m_State ) {
			case EEventState.eEVENT_STATE_PLAY_IN:
				_InitStatePlayIn();
				break;
			case EEventState.eEVENT_STATE_PLAY_LOOP:
				_InitStatePlayLoop();
				break;
			case EEventState.eEVENT_STATE_PLAY_OUT:
				_InitStatePlayOut();
				break;
		}
	}

	/// <summary>
	/// 状態別 更新
	/// </summary>
	void _UpdateState() {
		switch( m_State ) {
			case EEventState.eEVENT_STATE_PLAY_IN:
				_UpdateStatePlayIn();
				break;
			case EEventState.eEVENT_STATE_PLAY_LOOP:
				_UpdateStatePlayLoop();
				break;
			case EEventState.eEVENT_STATE_PLAY_OUT:
				_UpdateStatePlayOut();
				break;
		}
		// Time is added after the handler runs, so a handler sees the time since entry without the
		// current frame.
		m_Time += Time.deltaTime;	// 状態内でのカウント加算
	}

	/// <summary>
	/// 状態別 終了
	/// </summary>
	void _ExitState() {
		switch( m_State ) {
			case EEventState.eEVENT_STATE_PLAY_IN:
				_ExitStatePlayIn();
				break;
			case EEventState.eEVENT_STATE_PLAY_LOOP:
				_ExitStatePlayLoop();
				break;
			case EEventState.eEVENT_STATE_PLAY_OUT:
				_ExitStatePlayOut();
				break;
		}
	}
	/// @}

	/// @name	イベント再生開始
	void _InitStatePlayIn() {
		// Entry 0 is resolved to a name. If an object with that name already exists, it becomes
		// the current object and the index is not advanced.
		m_EventParam	= m_EventData.GetEventParam( m_EventData.playType );

		// 再生対象のゲームオブジェクトを読み込み
		string	playObjName	= _GetObjectName( m_EventParam[ m_NextIndex ].eventID, m_EventParam[ m_NextIndex ].effectID );
		// 再生中ならここまで
		m_EventObj			= GameObject.Find( playObjName );
		if( m_EventObj != null ) {
			return;
		}

		Transform	parentTrans	= GameObject.Find( m_LayerObjName ).transform;
		m_EventObj				= GameLoader.Instance().AssetLoadObject( PREFAB_PATH + playObjName, parentTrans, null );
		// If the first load fails, playback jumps straight to PLAY_OUT and skips any remaining
		// entries.
		if( m_EventObj == null ) {
			m_NextIndex	++;
			_ChangeState( EEventState.eEVENT_STATE_PLAY_OUT );
			return;
		}
		m_Fsm			= m_EventObj.transform.GetComponent< PlayMakerFSM >();
		if( m_Fsm != null ) {
			// The FSM is stopped right after loading.
			m_Fsm.Fsm.Stop();
		}

		m_NextIndex		++;
	}
	/// @}

	/// @name	イベント開始
	void _UpdateStatePlayIn() {
		// PLAY_IN lasts a single Update before the loop begins.
		_ChangeState( EEventState.eEVENT_STATE_PLAY_LOOP );
	}
	/// @}

	/// @name	イベント開始
	void _ExitStatePlayIn() {}
	/// @}

	/// @name	イベント再生待ち
	void _InitStatePlayLoop() {}
	/// @}

	/// @name	イベント再生待ち
	void _UpdateStatePlayLoop() {
		// Each frame does one thing: wait for or destroy the current object, load the next entry,
		// or finish. A failed load here skips only that entry, unlike in PLAY_IN.
		if( m_EventObj != null ) {
			// フラグ確認
			bool	endFlag	= false;
			if( ( m_Fsm != null ) && ( m_Fsm.ActiveStateName == "finish" ) ) {
				endFlag	= true;
			}
			if( endFlag == true || m_Fsm == null ) {
				UnityEngine.Object.Destroy( m_Fsm );
				m_Fsm			= null;
				UnityEngine.Object.Destroy( m_EventObj );
				m_EventObj		= null;
			}
		} else if( m_NextIndex < m_EventParam.Count ){	
			// 再生対象のゲームオブジェクトを読み込み
			string	playObjName	= _GetObjectName( m_EventParam[ m_NextIndex ].eventID, m_EventParam[ m_NextIndex ].effectID );
			// 再生中ならここまで
			m_EventObj			= GameObject.Find( playObjName );
			if( m_EventObj != null ) {
				return;
			}

			Transform	parentTrans	= GameObject.Find( m_LayerObjName ).transform;
			m_EventObj				= GameLoader.Instance().AssetLoadObject( PREFAB_PATH + playObjName, parentTrans, null );
			if( m_EventObj == null ) {
				m_NextIndex	++;
				return;
			}
			m_Fsm			= m_EventObj.transform.GetComponent< PlayMakerFSM >();
			if( m_Fsm != null ) {
				m_Fsm.Fsm.Stop();
			}

			m_NextIndex		++;
		} else {
			_ChangeState( EEventState.eEVENT_STATE_PLAY_OUT );
		}
	}
	/// @}

	/// @name	イベント再生待ち終了
	void _ExitStatePlayLoop() {}
	/// @}



	/// @name	イベント回収開始
	void _InitStatePlayOut() {
		// 子オブジェクト状態をリセット
		_ResetChildObjectVisible();

		// BGMのフェードインを開始
		_ResetBGMFadeIn();
	}
	/// @}

	/// @name	イベント回収開始
	void _UpdateStatePlayOut() {}
	/// @}

	/// @name	イベント回収開始
	void _ExitStatePlayOut() {}
	/// @}



	/// <summary>
	/// 子オブジェクト状態の解除
	/// </summary>
	void _ResetChildObjectVisible() {
		// Only children that were recorded as visible are reactivated; children that were already
		// hidden stay as they are.
		if( ( m_ChildObjectVisible.Count > 0 ) && ( string.IsNullOrEmpty( m_HideChildLayerName ) == false ) ) {
			GameObject	layerObj	= GameObject.Find( m_HideChildLayerName );
			if( layerObj != null ) {
				for( int i = 0; i < layerObj.transform.childCount; i ++ ) {
					if( m_ChildObjectVisible[ i ] == true ) {
						layerObj.transform.GetChild( i ).gameObject.SetActive( true );
					}
				}
			}
		}
	}

	/// <summary>
	/// BGMのフェードインを開始
	/// </summary>
	void _ResetBGMFadeIn() {
		// Fades in only when FadeOutBGM recorded a name since the last InitializeEventParameter.
		if( string.IsNullOrEmpty( m_BGMName ) == false ) {
			GameObject	bgmObj	= GameObject.Find( m_BGMName );
			if( bgmObj != null ) {
				SoundBase	bgm	= bgmObj.GetComponent< SoundBase >();
				bgm.FadeInStart();
			}
		}
	}

	/// <summary>
	/// オブジェクト名変換
	/// </summary>
	string _GetObjectName( int eventID, int sceneID ) {
		// Example: eventID 5 and 12 give "event_005_012"; D3 pads to at least three digits.
		// Callers pass each entry's effectID as the second argument.
		string	ret	= EVENT_NAME_HEADER + eventID.ToString( "D3" ) + "_" + sceneID.ToString( "D3" );
		return ret;
	}
}
