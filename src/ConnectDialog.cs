//===============================================
// ConnectDialog
//===============================================
using UnityEngine;

/// <summary>
/// Drives a connection-status popup as a state machine. ConnectStart shows the popup with an
/// in-animation and a blinking label. ConnectFail and ConnectOriginal put a message and an OK
/// button on it. ConnectEnd plays the out-animation, and Update settles the state once that
/// animation stops. Callers poll the Is* methods to follow the progress.
/// </summary>
public class ConnectDialog : MonoBehaviour
{
	private static ConnectDialog				m_Instance = null;
	private GameObject							m_ConnectDialogPrefab;
	private UILabel								m_ConnectDialogLabel;
	private ConnectDialog.EConnectState			m_ConnectState;
	/// <summary>
	/// The state before the last Connect* call. When the out-animation ends, Update reads it to
	/// choose between going back to NONE and parking in FINISH.
	/// </summary>
	private ConnectDialog.EConnectState			m_ConnectOldState;
	/// <summary>
	/// Set to FINISH only after a FAIL or ORIGINAL message has closed. Only Reset and ResetError
	/// set it back to NONE.
	/// </summary>
	private ConnectDialog.EConnectState			m_OriginalState;
	/// <summary>
	/// Set by ConnectFail and ConnectOriginal. When true at close, ResetError runs instead of
	/// Reset, so both error flags stay readable after the popup is gone.
	/// </summary>
	private bool								m_ErrorMessage;
	private bool								m_ErrorTitle;      
	private GameObject							m_OKButtonObject;

	/// <summary>
	/// True only when idle. IsConnecting returns exactly the opposite.
	/// </summary>
	public bool IsEnable()
	{
		return m_ConnectState == ConnectDialog.EConnectState.eCONNECT_STATE_NONE;
	}

	public bool IsStart()
	{
		return m_ConnectState == ConnectDialog.EConnectState.eCONNECT_STATE_START;
	}

	public bool IsEnd()
	{
		return m_ConnectState == ConnectDialog.EConnectState.eCONNECT_STATE_END;
	}

	public bool IsWindowClosed()
	{
		return m_ConnectState == ConnectDialog.EConnectState.eCONNECT_STATE_FINISH;
	}

	public bool IsOriginalNone()
	{
		return m_OriginalState == ConnectDialog.EConnectState.eCONNECT_STATE_NONE;
	}

	public bool IsOriginalClosed()
	{
		return m_OriginalState == ConnectDialog.EConnectState.eCONNECT_STATE_FINISH;
	}

	public bool IsErrorMessage()
	{
		return m_ErrorMessage;
	}
	
	public bool IsErrorTitle()
	{
		return m_ErrorTitle;
	}

	public bool IsConnecting()
	{
		return !(m_ConnectState == ConnectDialog.EConnectState.eCONNECT_STATE_NONE);
	}

	public void ShowDialog( bool visible )
	{
		if (m_ConnectDialogPrefab) {
			m_ConnectDialogPrefab.SetActive(visible);
		}
	}
	
	public bool IsUIAnimEnd() 
	{
		// A missing prefab counts as finished, so the END state can still move on.
		if (m_ConnectDialogPrefab == null) {
			return true;
		}

		return ! m_ConnectDialogPrefab.GetComponent<Animation>().isPlaying;
	}

	public static ConnectDialog Instance()
	{
		// Looks the object up by scene name and caches it. This returns null if no such object
		// exists, and later calls try again.
		if (m_Instance == null) {
			GameObject obj = GameObject.Find("connect_dialog");
			if (obj != null) {
				m_Instance = obj.GetComponent<ConnectDialog>();
			}
		}
		return m_Instance;
	}

	const float FIX_VISIBLE_TIME = 3.0f;

	/// <summary>
	/// Seconds between label toggles in START. One on-off cycle therefore takes 0.8 s.
	/// </summary>
	const float		BLINK_TIME = 0.4f;

	const string	UI_RESOURCE_NAME		 = "connect_w_a";
	const string	UI_CONNECT_LABEL		 = "text_title";
	const string	UI_ANIMATION_IN			 = "uia_connect_w_in";
	const string	UI_ANIMATION_OUT		 = "uia_connect_w_out";
	const string	OBJECT_NAME				 = "connect_dialog";
	
	private enum EConnectState
	{
		eCONNECT_STATE_NONE = 0,
		eCONNECT_STATE_START = 1,
		eCONNECT_STATE_CONNECTING = 2,
		eCONNECT_STATE_ORIGINAL = 3,
		eCONNECT_STATE_SUCCESS = 4,
		eCONNECT_STATE_FAIL = 5,
		eCONNECT_STATE_END = 6,
		eCONNECT_STATE_FINISH = 7,
		eCONNECT_STATE_PAUSE = 8,
		eCONNECT_STATE_MAX
	};

	private float					m_BlinkTime = 0.0f;

	void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{
		Instance();

		// Requires a scene object named fadePanel; without it, reading .transform throws. The
		// popup is loaded under that object.
		Transform _FadeTransform = GameObject.Find("fadePanel").transform;

		m_ConnectDialogPrefab = GameLoader.Instance().AssetLoadObject("_PERMANENT/UI/prefab/"+UI_RESOURCE_NAME, _FadeTransform, UI_RESOURCE_NAME);
		// The loaded prefab must have children named text_title and ok_btn.
		m_ConnectDialogLabel = m_ConnectDialogPrefab.transform.FindChild(UI_CONNECT_LABEL).GetComponent<UILabel>();
		m_OKButtonObject = m_ConnectDialogPrefab.transform.FindChild("ok_btn").gameObject;
		m_OKButtonObject.SetActive( false );

		// Starts idle and hidden, with no error flags set.
		Reset();
	}

	
	// Update is called once per frame
	void Update() 
	{
		switch (m_ConnectState){
		case ConnectDialog.EConnectState.eCONNECT_STATE_START:
			{
			m_BlinkTime -= Time.deltaTime;

			// ConnectStart sets the timer to BLINK_TIME, so the first toggle comes 0.4 s after the
			// popup opens.
			if (m_BlinkTime <= 0.0) {
				m_BlinkTime = BLINK_TIME;
				m_ConnectDialogLabel.enabled = (m_ConnectDialogLabel.enabled) ? false : true;
			}
			}
			break;
		case ConnectDialog.EConnectState.eCONNECT_STATE_ORIGINAL:
		case ConnectDialog.EConnectState.eCONNECT_STATE_FAIL:
			{
			if( m_OKButtonObject.activeInHierarchy )
			{
				CommonButton _Button = m_ConnectDialogPrefab.transform.FindChild("ok_btn").GetComponent<CommonButton>();
				// The tap is latched on the button. ResetTap clears it, so each tap calls
				// ConnectEnd once.
				if( _Button.isTap )
				{
					_Button.ResetTap();

					SoundCommon.PlaySound( "sound_sys_decide", false );

					// ConnectEnd records ORIGINAL or FAIL as the old state, which the END case
					// then checks.
					ConnectEnd();
				}
			}

			if( Utility.PushBackButton() )
			{
			}
			}
			break;
		case ConnectDialog.EConnectState.eCONNECT_STATE_END:
				// Waits for the out-animation. After ConnectFail followed by ConnectEnd, the state
				// returns to NONE and m_OriginalState becomes FINISH. After ConnectStart followed
				// by ConnectEnd, the state becomes FINISH and stays there until Reset.
				if (IsUIAnimEnd()) {
					if (_StepToNextState(m_ConnectOldState)) {
						if( m_ErrorMessage == true ){
							ResetError();
						}
						else{
							Reset();
						}
						m_OriginalState = ConnectDialog.EConnectState.eCONNECT_STATE_FINISH;
					}
					else{
						m_ConnectState = ConnectDialog.EConnectState.eCONNECT_STATE_FINISH;
					}
				}
				break;
		case ConnectDialog.EConnectState.eCONNECT_STATE_FINISH:
			break;
		case ConnectDialog.EConnectState.eCONNECT_STATE_PAUSE:
			break;
		}
	}

	void OnDestroy()
	{
		m_ConnectDialogPrefab = null;
		m_ConnectDialogLabel = null;
	}
	
	public void Reset()
	{
		
		m_ConnectState = ConnectDialog.EConnectState.eCONNECT_STATE_NONE;
		m_ConnectOldState = ConnectDialog.EConnectState.eCONNECT_STATE_NONE;
		m_OriginalState = ConnectDialog.EConnectState.eCONNECT_STATE_NONE;
		ShowDialog( false );
		m_BlinkTime = 0f;

		m_ErrorMessage = false;
		m_ErrorTitle = false;
	}

	/// <summary>
	/// Same as Reset, except that m_ErrorMessage and m_ErrorTitle are kept.
	/// </summary>
	public void ResetError()
	{
		m_ConnectState = ConnectDialog.EConnectState.eCONNECT_STATE_NONE;
		m_ConnectOldState = ConnectDialog.EConnectState.eCONNECT_STATE_NONE;
		m_OriginalState = ConnectDialog.EConnectState.eCONNECT_STATE_NONE;
		ShowDialog( false );
		m_BlinkTime = 0f;
	}
	
	public void ConnectStart()
	{
		m_ConnectOldState = m_ConnectState;
		m_ConnectState = ConnectDialog.EConnectState.eCONNECT_STATE_START;
		
		m_BlinkTime = BLINK_TIME;
		ShowDialog( true );
		
		// The prefab needs an Animation component that holds the in-clip.
		m_ConnectDialogPrefab.animation.Play( UI_ANIMATION_IN );

		byte[]	messageBuff = new byte[]{ 0xE9, 0x80, 0x9A, 0xE4, 0xBF, 0xA1, 0xE4, 0xB8, 0xAD };
		// The label text is decoded from a UTF-8 byte sequence on each call.
		m_ConnectDialogLabel.text = System.Text.Encoding.UTF8.GetString(messageBuff);
		m_OKButtonObject.SetActive( false );
	}

	/// <summary>
	/// Does not show the popup or play any animation, so it is only visible if something shown it
	/// earlier, such as ConnectStart.
	/// </summary>
	public void ConnectFail()
	{
		m_ConnectOldState = m_ConnectState;
		m_ConnectState = ConnectDialog.EConnectState.eCONNECT_STATE_FAIL;
		m_ErrorMessage = true;
		m_ErrorTitle = false;

		// The blink may have left the label disabled, so it is forced back on.
		m_ConnectDialogLabel.enabled = true;

		byte[]	messageBuff = new byte[]{ 0xE6, 0x97, 0xA0, 0xE6, 0xB3, 0x95, 0xE8, 0xBF, 0x9E, 0xE6, 0x8E, 0xA5 };
		byte[]	messageBuff2 = new byte[]{ 0xE8, 0xAF, 0xB7, 0xE7, 0xA1, 0xAE, 0xE8, 0xAE, 0xA4, 0xE4, 0xBF, 0xA1, 0xE5, 0x8F, 0xB7, 0xE7, 0x8A, 0xB6, 0xE5, 0x86, 0xB5 };
		m_ConnectDialogLabel.text = System.Text.Encoding.UTF8.GetString(messageBuff) + "\n"+ System.Text.Encoding.UTF8.GetString(messageBuff2);
		m_OKButtonObject.SetActive( true );
	}
	
	public void ConnectEnd()
	{
		m_ConnectOldState = m_ConnectState;
		m_ConnectState = ConnectDialog.EConnectState.eCONNECT_STATE_END;
		
		m_ConnectDialogLabel.enabled = true;
		
		ShowDialog( true );
		m_ConnectDialogPrefab.animation.Play( UI_ANIMATION_OUT );
		m_OKButtonObject.SetActive( false );
	}

	/// <summary>
	/// When okVisible is false, the button is left as it is rather than hidden. Like ConnectFail,
	/// this does not show the popup.
	/// </summary>
	public void ConnectOriginal( string originalString,bool error,bool okVisible=true,bool title=false )
	{
		m_ConnectOldState = m_ConnectState;
		m_ConnectState = ConnectDialog.EConnectState.eCONNECT_STATE_ORIGINAL;
		
		m_ErrorMessage = error;
		m_ErrorTitle = title;
		m_ConnectDialogLabel.enabled = true;
		m_ConnectDialogLabel.text = originalString;
		if( okVisible ){
			m_OKButtonObject.SetActive( true );
		}
	}

	/// <summary>
	/// Update does nothing while paused. The state holds until another Connect* call or a Reset.
	/// </summary>
	public void ConnectPause()
	{
		m_ConnectOldState = m_ConnectState;
		m_ConnectState = ConnectDialog.EConnectState.eCONNECT_STATE_PAUSE;
		m_OKButtonObject.SetActive( false );
	}

	/// <summary>
	/// Returns true only for FAIL and ORIGINAL. These are the closes that reset the popup to idle.
	/// </summary>
	private bool _StepToNextState( ConnectDialog.EConnectState oldState )
	{
		bool stateChanged = false;
		switch (oldState) {
		case ConnectDialog.EConnectState.eCONNECT_STATE_FAIL :
		{
			stateChanged = true;
		}
			break;
		case ConnectDialog.EConnectState.eCONNECT_STATE_ORIGINAL :
		{
			stateChanged = true;
		}
			break;
		default:
			{
			}
			break;
		}
		return stateChanged;
	}
	
	public bool IsConnectWindowOK()
	{
		// True when idle and either no message has closed yet or one has. A START then END
		// sequence leaves the state at FINISH, so this stays false until Reset.
		return IsEnable() && ( IsOriginalNone() || IsOriginalClosed() );
	}
}
