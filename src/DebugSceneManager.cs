/*
 * Runs the debug scene's startup as a small state machine: fade in, request version data from the
 * network, and try again on failure. Each change goes through _ChangeState, which runs the old
 * state's exit, stores the new state, then runs its init. Update runs only the current state's
 * update. Awake creates the resident objects before the first state begins, and Start asks the
 * loader for the debug scene object.
 */
using UnityEngine;

/// <summary>
/// デバックシーンマネージャー.
/// </summary>
public class DebugSceneManager : MonoBehaviour {
	//-------------------------------------------------------------
	// 変数.
	//-------------------------------------------------------------
	private EDebugSceneState m_State = EDebugSceneState.eSTATE_FADE;

	//-------------------------------------------------------------
	// MonoBehaviour メソッド.
	//-------------------------------------------------------------
	/// <summary>
	/// 初期化処理になる.
	/// </summary>
	void Awake() {
		// 常駐オブジェクト作成.
		ResidentObject.Create();

		// The field already holds eSTATE_FADE, so this runs the empty fade exit and then the fade
		// init.
		_ChangeState(EDebugSceneState.eSTATE_FADE);
	}

	void Start () {
		// Null arguments: the object is loaded with no callbacks.
		GameLoader.Instance().AssetLoadObject("_PERMANENT/script/common/debug_scene_object", null, null);
	}

	/// <summary>
	/// 更新処理.
	/// </summary>
	void Update() {
		_UpdateState();
	}

	//-------------------------------------------------------------
	// private メソッド.
	//-------------------------------------------------------------
	private void _ChangeState(EDebugSceneState state) {
		// Exit runs while m_State still holds the old state, and init runs after the new one is
		// stored; swapping these would run the wrong handlers.
		_ExitState();
		m_State	= state;
		_InitState();
	}

	private void _InitState() {
		// eSTATE_NONE and eSTATE_MAX have no handlers, so once eSTATE_NONE is reached the machine
		// stays idle.
		switch (m_State) {
		case EDebugSceneState.eSTATE_FADE:									_InitStateFade();					break;
		case EDebugSceneState.eSTATE_VERSION_NETWORK_WAIT:					_InitStateVersionNetworkWait();		break;
		case EDebugSceneState.eSTATE_VERSION_NETWORK_ERROR:					_InitStateVersionNetworkError();	break;
		}
	}
	
	private void _UpdateState() {
		switch (m_State) {
		case EDebugSceneState.eSTATE_FADE:									_UpdateStateFade();					break;
		case EDebugSceneState.eSTATE_VERSION_NETWORK_WAIT:					_UpdateStateVersionNetworkWait();	break;
		case EDebugSceneState.eSTATE_VERSION_NETWORK_ERROR:					_UpdateStateVersionNetworkError();	break;
		}
	}
	
	private void _ExitState() {
		switch (m_State) {
		case EDebugSceneState.eSTATE_FADE:									_ExitStateFade();					break;
		case EDebugSceneState.eSTATE_VERSION_NETWORK_WAIT:					_ExitStateVersionNetworkWait();		break;
		case EDebugSceneState.eSTATE_VERSION_NETWORK_ERROR:					_ExitStateVersionNetworkError();	break;
		}
	}
	
	private void _InitStateFade() {
		// Half-second fade in; _UpdateStateFade waits for it to end.
		Fade.FadeIn(0.5f);
	}
	
	private void _UpdateStateFade() {
		// Moves on only when no fade is running.
		if (!Fade.IsFade()) {
			_ChangeState(EDebugSceneState.eSTATE_VERSION_NETWORK_WAIT);
		}
	}
	
	private void _ExitStateFade() {
	}
	
	private void _InitStateVersionNetworkWait() {
		// The version request is sent once each time this state is entered.
		AppNetworkManager.Instance().RequestXmlVersionInitGame();
	}
	
	private void _UpdateStateVersionNetworkWait() {
		// Either version call type counts; other calls in progress are ignored.
		if(	AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_VERSION_INIT_GAME ) ||
			AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_TEXT_VERSION_INIT_GAME ) ) {
			
			// An OK result ends the sequence in eSTATE_NONE, and an NG result goes to the error
			// state; with neither, it keeps waiting.
			if ( AppNetworkManager.Instance().nextSequenceOK ) {
				// 通信完了したのでリセットしておく.
				AppNetworkManager.Instance().ResetValue();
				_ChangeState(EDebugSceneState.eSTATE_NONE);
			} else if ( AppNetworkManager.Instance().nextSequenceNG ) {
				// リトライさせるのでリセット.
				AppNetworkManager.Instance().ResetValue();
				// Values are reset first so the retry starts clean.
				_ChangeState(EDebugSceneState.eSTATE_VERSION_NETWORK_ERROR);
			}
		}
	}
	
	private void _ExitStateVersionNetworkWait() {
	}
	
	private void _InitStateVersionNetworkError() {
	}
	
	private void _UpdateStateVersionNetworkError() {
		// Goes straight back to waiting, whose init sends the request again on the very next
		// update, with no delay.
		_ChangeState(EDebugSceneState.eSTATE_VERSION_NETWORK_WAIT);
	}
	
	private void _ExitStateVersionNetworkError() {
	}

	//-------------------------------------------------------------
	// public Enum.
	//-------------------------------------------------------------
	public enum EDebugSceneState {
		/// <summary>
		/// With NONE at -1, FADE is 0, WAIT 1, ERROR 2 and MAX 3.
		/// </summary>
		eSTATE_NONE = -1,
		eSTATE_FADE,
		eSTATE_VERSION_NETWORK_WAIT,
		eSTATE_VERSION_NETWORK_ERROR,
		eSTATE_MAX,
	}

}
