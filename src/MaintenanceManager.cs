/*
 * Runs a maintenance dialog through a per-frame state machine. Start loads the dialog prefab under
 * fadePanel and hides it. OpenMaintenanceWindow fades the dialog in, and while it loops the
 * remaining-time line is rebuilt every frame from restSecond. FinishMaintenanceWindow then shows
 * an ok button, and a tap or CloseMaintenanceWindow fades the dialog out and hides it. Every
 * transition goes through _ChangeState, which runs the old state's exit and then the new state's
 * init. Callers poll the Is... methods to follow progress, and must set title and info before each
 * open because closing clears them.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// Instance() finds this component by looking up a scene object by name; the component does not
/// register itself.
/// </summary>
public class MaintenanceManager : MonoBehaviour
{
    /// <summary>
    /// Instance() looks up the scene object by this exact name, so renaming that object breaks the
    /// lookup.
    /// </summary>
    private const string OBJECT_NAME = "maintenance_dialog";
    private const string UI_RESOURCE_NAME = "maintenance_text";
    private const int TEXT_ID_REST_INFO = 120004;                   // 残り
    private const int TEXT_ID_REST_HOUR = 120007;                   // 時間
    private const int TEXT_ID_REST_MIN = 120008;                    // 分
	/// <summary>
	/// Filled lazily by Instance() and by Start; Awake does not set it.
	/// </summary>
	private static MaintenanceManager m_Instance = null;
    
    // 状態管理.
    private enum EMaintenanceState
    {
        /// <summary>
        /// NONE is the start state and the value _ResetValue writes; OpenMaintenanceWindow is
        /// accepted only from NONE or CLOSED.
        /// </summary>
        eSTATE_MAINTENANCE_NONE = -1,
        eSTATE_MAINTENANCE_TEXT_IN = 0,
        eSTATE_MAINTENANCE_TEXT_LOOP,
        eSTATE_MAINTENANCE_TEXT_FINISH,
        eSTATE_MAINTENANCE_TEXT_OUT,
        /// <summary>
        /// Reached once the fade-out finishes; from here the dialog can be opened again.
        /// </summary>
        eSTATE_MAINTENANCE_CLOSED,
        eSTATE_MAINTENANCE_MAX,
    };
    private EMaintenanceState m_State = EMaintenanceState.eSTATE_MAINTENANCE_NONE;
    /// <summary>
    /// Seconds spent in the current state: _InitState zeroes it and _UpdateState adds
    /// Time.deltaTime after each state update.
    /// </summary>
    private float m_Time = 0.0f;
    
    private GameObject m_WindowObj = null;              // 表示オブジェクト
    /// <summary>
    /// Read only by _UpdateInfoText. It is not counted down here, so callers must keep it current,
    /// and _ResetValue leaves it unchanged.
    /// </summary>
    private int m_RestSecond = 0;                       // 残り時間（秒）
    private string m_TitleString = "";                  // 題名文
    private string m_InfoString = "";                   // メッセージ文
    
    
    // メンバー入出力処理系.
    public int restSecond { get { return m_RestSecond; } set { m_RestSecond = value; } }
    /// <summary>
    /// Title is copied into its label once on open, while info is re-read every frame during LOOP;
    /// closing clears both.
    /// </summary>
    public string titleString { get { return m_TitleString; } set { m_TitleString = value; } }
    public string infoString { get { return m_InfoString; } set { m_InfoString = value; } }

    
// メソッド.
    // 
    // インスタンス取得.
    public static MaintenanceManager Instance() 
	{
		// The scene is searched only while the cache is empty; if no object has that name, null is
		// returned and the search repeats on the next call.
		if( null == m_Instance)
		{
	        GameObject findObject = GameObject.Find(OBJECT_NAME);
			if (findObject != null)
			{
        		m_Instance = findObject.GetComponent<MaintenanceManager>();
			}
		}
		return m_Instance;
    }
    
    // デストラクタ相当.
    ~MaintenanceManager() { }
    
    // 初期化.
 	private void Awake()
 	{
 		// Sets the state to NONE and empties title and info before anything can call
 		// OpenMaintenanceWindow.
 		this._ResetValue ();
 	}
    
    // 開始.
    private void Start()
    {
		// Fills the static cache so that later Instance() calls skip the scene search.
		Instance ();
        // UI配置
        Transform fadePanelTransform = GameObject.Find("fadePanel").transform;
        // Requires a scene object named fadePanel, because .transform on a failed Find throws. The
        // dialog is parented there and stays inactive until TEXT_IN shows it.
        m_WindowObj = GameLoader.Instance().AssetLoadObject("_PERMANENT/UI/prefab/maintenance_text", fadePanelTransform, UI_RESOURCE_NAME);
        m_WindowObj.SetActive(false);
    }
    
    // 更新.
    private void Update()
    {        
        // Only the current state's update runs each frame; NONE and CLOSED have no handler, so
        // nothing happens while idle.
        this._UpdateState ();
    }
    
    // メンテナンス表示.
    public bool OpenMaintenanceWindow()
    {
        // The flag ends true only when the open was accepted from NONE or CLOSED; a second call
        // while the dialog is showing returns false and changes nothing.
        bool _failedFlag = false;
       if (m_State == EMaintenanceState.eSTATE_MAINTENANCE_NONE
        || m_State == EMaintenanceState.eSTATE_MAINTENANCE_CLOSED)
        {
            // m_WindowObj is not checked here, so Start must already have run: the TEXT_IN init
            // uses the window without a null check.
            _ChangeState(EMaintenanceState.eSTATE_MAINTENANCE_TEXT_IN);
            _failedFlag = true;
        }
        return _failedFlag;
    }
    
    // テキスト変更をして表示りスタート.
    public void RestartMaintenanceWindow()
    {
        // Goes from FINISH back to LOOP: the ok button is hidden again and the per-frame text
        // refresh resumes, so new infoString or restSecond values appear.
        if (m_WindowObj != null
        && m_State == EMaintenanceState.eSTATE_MAINTENANCE_TEXT_FINISH)
        {
            _ChangeState(EMaintenanceState.eSTATE_MAINTENANCE_TEXT_LOOP);
        }
    }
    
    // 表示したテキストを切ります.
    public void FinishMaintenanceWindow()
    {
        // Finish準備へ.
        if (m_WindowObj != null
        && m_State == EMaintenanceState.eSTATE_MAINTENANCE_TEXT_LOOP)
        {
            // Entering FINISH stops the per-frame refresh, so the label keeps its last text while
            // the ok button is shown.
            _ChangeState(EMaintenanceState.eSTATE_MAINTENANCE_TEXT_FINISH);
        }
    }
    
    // メンテナンスを閉じます.
    public void CloseMaintenanceWindow()
    {
        // Accepted only from FINISH and ignored from IN or LOOP, so callers must call
        // FinishMaintenanceWindow first.
        if (m_WindowObj != null
        && m_State == EMaintenanceState.eSTATE_MAINTENANCE_TEXT_FINISH)
        {
            _ChangeState(EMaintenanceState.eSTATE_MAINTENANCE_TEXT_OUT);
        }
    }

    // メンテナンス表示中か.
    public bool IsMaintenanceWindowOpen()
    {
        // True for IN, LOOP and FINISH once the window is loaded; OUT counts as not open even
        // though the fade-out is still playing.
        bool _failedFlag = false;
        if (m_WindowObj != null)
        {
            if (m_State == EMaintenanceState.eSTATE_MAINTENANCE_TEXT_IN
            || m_State == EMaintenanceState.eSTATE_MAINTENANCE_TEXT_LOOP
            || m_State == EMaintenanceState.eSTATE_MAINTENANCE_TEXT_FINISH)
            {
                _failedFlag = true;
            }
        }
        return _failedFlag;
    }
    
    // オブジェクトがない.
    public bool IsMaintenanceWindowNone()
    {
        // True before the first open; after a close the state stays CLOSED rather than NONE.
        return m_State == EMaintenanceState.eSTATE_MAINTENANCE_NONE;
    }
    
    // テキストを表示しきりました.
    public bool IsMaintenanceWindowFinish()
    {
        return m_State == EMaintenanceState.eSTATE_MAINTENANCE_TEXT_FINISH;
    }

    // テキストをしまいました.
    public bool IsMaintenanceWindowClosed()
    {
        // Becomes true when the fade-out tween completes and stays true until the next open.
        return m_State == EMaintenanceState.eSTATE_MAINTENANCE_CLOSED;
    }
    // =============================================================================
    // 内部メソッド.
    // =============================================================================    
    #region================ステート処理===============
    // ステート変更.
    private void _ChangeState(EMaintenanceState state)
    {
        // Order matters: the exit handler runs against the old state before m_State changes, and
        // init then sees the new state.
        _ExitState ();
        m_State = state;
        _InitState ();
    }
    
    // ステート初期化.
    private void _InitState()
    {
        // Zeroed on every transition, including transitions made from inside a state's update.
        // NONE and CLOSED have no init handler.
        m_Time = 0.0f;
        switch (m_State)
        {
            case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_IN: _InitStateMaintenanceTextIn();break;
            case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_LOOP: _InitStateMaintenanceTextLoop();break;
            case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_FINISH: _InitStateMaintenanceTextFinish();break;
            case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_OUT: _InitStateMaintenanceTextOut();break;
        }
    }
    
    // ステート更新.
    private void _UpdateState()
    {
        switch (m_State)
        {
            case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_IN: _UpdateStateMaintenanceTextIn();break;
            case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_LOOP: _UpdateStateMaintenanceTextLoop();break;
            case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_FINISH: _UpdateStateMaintenanceTextFinish();break;
            case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_OUT: _UpdateStateMaintenanceTextOut();break;
        }
        // Added after the state update, so a state entered during this frame already holds one
        // frame's delta.
        m_Time += Time.deltaTime;
    }
    
    // ステート廃棄.
    private void _ExitState()
    {
        switch (m_State)
        {
            case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_IN: _ExitStateMaintenanceTextIn();break;
            case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_LOOP: _ExitStateMaintenanceTextLoop();break;
            case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_FINISH: _ExitStateMaintenanceTextFinish();break;
            case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_OUT: _ExitStateMaintenanceTextOut();break;
        }
    }
    
    // TEXT_IN:Init.
    private void _InitStateMaintenanceTextIn()
    {
        // 表示ON.
        m_WindowObj.SetActive(true);
        
        // 題名表示.
        UILabel titleText = m_WindowObj.transform.Find("title").GetComponent<UILabel>();
        // Written once on entry, so changing titleString during LOOP does not update the label.
        titleText.text = m_TitleString;
        
        // okボタン表示OFF.
        GameObject okBtn = m_WindowObj.transform.Find("ok_btn").gameObject;
        // The ok button stays hidden until FINISH enables it.
        okBtn.SetActive (false);
        
        // TEXT表示更新.
        this._UpdateInfoText ();
        
        // 強制表示.
        TweenColorObneren[] acMacles = m_WindowObj.GetComponents<TweenColorObneren>();
        // Needs at least two TweenColorObneren components on the window, taken in component order:
        // index 0 fades in here and index 1 fades out in TEXT_OUT.
        ObnerenAnimation windowObneren = m_WindowObj.GetComponent<ObnerenAnimation>();
        windowObneren.pauseType = 0;
        windowObneren.SetStopType(ObnerenAnimation.EStopType.eTYPE_NONE);
        TweenColorObneren acObneren = acMacles[0];
        acObneren.SetTime(0f);
        acObneren.Play(true);
    }

    // TEXT_IN:Update
    private void _UpdateStateMaintenanceTextIn()
    {
        // シーンイン演出が終了したら次へ
        TweenColorObneren[] acMacles = m_WindowObj.GetComponents<TweenColorObneren>();
        TweenColorObneren acObneren = acMacles[0];
        // A tweenFactor of 1 marks the end of the fade-in; the tween is disabled and the state
        // moves to LOOP on that same frame.
        if (acObneren.tweenFactor >= 1.0f)
        {
            acObneren.enabled = false;
            _ChangeState(EMaintenanceState.eSTATE_MAINTENANCE_TEXT_LOOP);
        }
    }

    // TEXT_IN:Exit
    private void _ExitStateMaintenanceTextIn()
    {
    }

    // TEXT_LOOP:Init.
    private void _InitStateMaintenanceTextLoop()
    {
        // okボタン表示OFF.
        GameObject okBtn = m_WindowObj.transform.Find("ok_btn").gameObject;
        // Needed when LOOP is re-entered from FINISH through RestartMaintenanceWindow, because the
        // button was visible there.
        okBtn.SetActive (false);
    }

    // TEXT_LOOP:Update
    private void _UpdateStateMaintenanceTextLoop()
    {
        // Rebuilds the label every frame, so changes to restSecond or infoString show up on the
        // next frame.
        this._UpdateInfoText();
    }

    // TEXT_LOOP:Exit
    private void _ExitStateMaintenanceTextLoop()
    {
    }

    // TEXT_FINISH:Init.
    private void _InitStateMaintenanceTextFinish()
    {
        // okボタン表示ON.
        GameObject okBtn = m_WindowObj.transform.Find("ok_btn").gameObject;
        okBtn.SetActive (true);
    }

    // TEXT_FINISH:Update
    private void _UpdateStateMaintenanceTextFinish()
    {
        // okボタンが押されたか.
        CommonButton okBtn = m_WindowObj.transform.Find("ok_btn").GetComponent<CommonButton>();
        // Polled every frame. ResetTap clears the tap so that one press closes only once, and
        // CloseMaintenanceWindow moves the state on to TEXT_OUT.
        if (okBtn.isTap) 
        {
            okBtn.ResetTap();
            CloseMaintenanceWindow();
        }
    }

    // TEXT_FINISH:Exit
    private void _ExitStateMaintenanceTextFinish()
    {
    }

    // TEXT_OUT:Init.
    private void _InitStateMaintenanceTextOut()
    {
        TweenColorObneren[] acMacles = m_WindowObj.GetComponents<TweenColorObneren>();
        // Enables and plays the second tween, the fade-out; its tweenFactor is then polled in the
        // update.
        acMacles[1].enabled = true;
        acMacles[1].Play(true);
    }

    // TEXT_OUT:Update
    private void _UpdateStateMaintenanceTextOut()
    {
        TweenColorObneren[] acMacles = m_WindowObj.GetComponents<TweenColorObneren>();
        if (acMacles[1].tweenFactor >= 1.0f)
        {
            // The change to CLOSED runs the OUT exit first, which hides the window and clears
            // title and info.
            _ChangeState(EMaintenanceState.eSTATE_MAINTENANCE_CLOSED);
        }
    }

    // TEXT_OUT:Exit
    private void _ExitStateMaintenanceTextOut()
    {
        // 表示オフ.
        m_WindowObj.SetActive(false);
        
        // 更新.
        this._ResetValue ();
    }
    #endregion
    
    // メッセージ表示処理更新.
    private void _UpdateInfoText()
    {
        // Also called from the TEXT_IN init; it does nothing before the window is loaded.
        if (this.m_WindowObj != null) 
        {
            UILabel infoText = m_WindowObj.transform.Find("scroll_panel/scroll_grid/text").GetComponent<UILabel>();
            string messageStr = string.Empty;
            // 残り表示.
            {
                // Worked example: 3725 seconds gives restHour 1 and restMin 125/60+1 = 3, shown as
                // 01 and 03.
                int restHour = m_RestSecond/3600;
				// Minutes are rounded up by one, so 3599 seconds gives 0 hours and 60 minutes,
				// which the next line turns into 1 hour and 0 minutes.
				int restMin = (m_RestSecond - (restHour*3600))/60+1;     // 60秒以下になる場合が無いように +1
				if(restMin>=60){restHour+=1;restMin=0;}
				// With negative seconds, -30 gives restHour 0 because integer division truncates
				// toward zero, and restMin 1, which is forced here to 0.
				if(m_RestSecond<0){restMin=0;}

				// ログインタイムエラー時はメッセージがいらない
				if(restHour>24){
					// Above 24 hours only the info text is shown; for example 90000 seconds gives
					// restHour 25. Exactly 86400 seconds gives 24 hours and 1 minute, which is
					// still shown.
					messageStr = "";
				}else{

                //時間系メッセージ挿入.
                string infoMessage = TextData.GetTextByID(TEXT_ID_REST_INFO);
                // When the looked-up text contains the marker string, a fallback decoded from a
                // fixed UTF-8 byte table replaces it; the hour and minute units repeat this
                // pattern.
                if (infoMessage.Contains("?????")) 
                {
                    byte[] byteArray = new byte[] { 0xe8, 0xbf, 0x98, 0xe5, 0x89, 0xa9 };
                    infoMessage = Encoding.UTF8.GetString(byteArray, 0, byteArray.Length);//还剩
                }
                
                string hourMessage = TextData.GetTextByID(TEXT_ID_REST_HOUR);
                if (hourMessage.Contains("?????")) 
                {
                    byte[] byteArray = new byte[] { 0xe6, 0x97, 0xb6, 0xe9, 0x97, 0xb4 };
                    hourMessage = Encoding.UTF8.GetString(byteArray, 0, byteArray.Length);//时间
                }
                
                string minMessage = TextData.GetTextByID(TEXT_ID_REST_MIN);
                if (minMessage.Contains("?????")) 
                {
                    byte[] byteArray = new byte[] { 0xe5, 0x88, 0x86 };
                    minMessage = Encoding.UTF8.GetString(byteArray, 0, byteArray.Length);//分
                }
                
                // D2 pads each number to at least two digits, so 5 becomes 05. The bracketed hex
                // tags set the label colour around the time part, and two newlines separate it
                // from the info text.
                messageStr = string.Empty
                           + infoMessage + " [ff047d]" + restHour.ToString("D2") + hourMessage + restMin.ToString("D2") + minMessage + "[362e2b]"
                           + "\n\n";
				}
            }
            // The info text is appended whether or not the time line is present.
            infoText.text = messageStr + m_InfoString;
        }
    }
    
    // 残り時間をゼロで表示.
    public void SetRestTimeZero()
    {
        // Writes the label only once. During LOOP the next frame's _UpdateInfoText overwrites it,
        // so the zero display lasts only outside LOOP, for example in FINISH.
        if (this.m_WindowObj != null) 
        {
            UILabel infoText = m_WindowObj.transform.Find("scroll_panel/scroll_grid/text").GetComponent<UILabel>();
            string messageStr = string.Empty;
            // 残り表示.
            {
                // Printed without D2 and without the hour unit, so the line reads the info word,
                // then 0, then the minute unit.
                int restHour = 0;

                //時間系メッセージ挿入.
                string infoMessage = TextData.GetTextByID(TEXT_ID_REST_INFO);
                if (infoMessage.Contains("?????")) 
                {
                    byte[] byteArray = new byte[] { 0xe8, 0xbf, 0x98, 0xe5, 0x89, 0xa9 };
                    infoMessage = Encoding.UTF8.GetString(byteArray, 0, byteArray.Length);//还剩
                }                
                string minMessage = TextData.GetTextByID(TEXT_ID_REST_MIN);
                if (minMessage.Contains("?????")) 
                {
                    byte[] byteArray = new byte[] { 0xe5, 0x88, 0x86 };
                    minMessage = Encoding.UTF8.GetString(byteArray, 0, byteArray.Length);//分
                }
                
                messageStr = string.Empty
                           + infoMessage + " [ff047d]" + restHour + minMessage + "[362e2b]"
                           + "\n\n"
                           ;
            }
            infoText.text = messageStr + m_InfoString;
        }
	}
    
    
    // 内部利用値リセット.
    private void _ResetValue()
    {
        // When this runs from the OUT exit, _ChangeState then writes CLOSED over this NONE, so
        // after a close the state is CLOSED.
        m_State = EMaintenanceState.eSTATE_MAINTENANCE_NONE;
        m_Time = 0.0f;      // 現在時刻.
        // Title and info are cleared so that each open needs them set again; restSecond is not
        // reset.
        m_TitleString = string.Empty;
        m_InfoString = string.Empty;
    }
}
