/*
 * Runs the jackpot scene as a per-frame state machine. Awake loads the UI, the models and the
 * chosen ball, Start either resumes or resets and picks the first state, and Update hands each
 * frame to the current state's update method. Every transition goes through _ChangeState, which
 * runs the old state's exit method, stores the new state and runs its init method, which also
 * zeroes m_Time. Play moves from the camera intro and ball drop, through an optional social
 * jackpot slot sequence, to a coin award, a server request and a fade back to the quest scene.
 * Save and Load keep the state, its elapsed time, the dropped hole name and the camera pose in
 * McPrefs, and the ball, roll and super roll save and load themselves.
 */
using UnityEngine;

/// <summary>
/// ジャックポットマネージャー
/// </summary>
public class JackPotManager : MonoBehaviour
{
    // オブジェクト名.
    private const string OBJECT_NAME = "jackpot_manager";
    // ヘッダの名前.
    private const string HEADER_NAME = "pgc_header";
    // カメラの動き.
    private const string JACKPOT_CAMERA_ANIM = "jackpot_01";
    // SJPがMaxまで行ったときのカメラの動き.
    private const string SJP_CAMERA_ANIM = "jackpot_02";
    // ファーストSJP.
    private const string FIRST_SJP_CAMERA_ANIM = "jackpot_03";

    // JPの番号.
    private const string JACKPOT_NUM_NAME = "jp_score_";
    // SJPの番号.
    private const string SOCIAL_JACKPOT_NUM_NAME = "sjp_score_";

    // SJP入場ボイス.
    private const string VOICE_SJPC_START = "sound_voice_sjpc_start";
    // SJP後ジングル.
    private const string SE_JINGLE_START = "sound_se_pgcchance_start";
    // SJPスロット止めるとき.
    private const string SE_SJP_STOP = "sound_se_SJP_stop";
    // JPジングル.
    private const string SE_JPC_HIT = "sound_jingle_JPC_hit";
    // SJPジングル.
    private const string SE_SJPC_HIT = "sound_jingle_SJPC_hit";

    // 数字の数.
    private const int FIGURE_NUM = 6;

    /// <summary>
    /// Filled by Instance(). Awake clears it, so the next Instance() call looks the component up
    /// again by object name instead of reusing an earlier one.
    /// </summary>
    private static JackPotManager m_Instance = null;
    /// <summary>
    /// States are saved as their int value, and Start compares them with &gt;= and &gt;. The member
    /// order is therefore part of the save format and of the social jackpot checks, so inserting or
    /// reordering members changes both.
    /// </summary>
    public enum EJackpotState
    {
        /// <summary>
        /// None of the init, exit or update switches has a case for this value. A machine left in
        /// this state does nothing each frame except advance m_Time.
        /// </summary>
        eSTATE_NONE = -1,
        eSTATE_JACKPOT_START = 0,
        eSTATE_BALL_IN,
        eSTATE_HOLE_IN,
        eSTATE_GET_JACKPOT,
        eSTATE_GO_SOCIAL_JACKPOT,
        eSTATE_SOCIAL_JACKPOT_START,
        eSTATE_SOCIAL_JACKPOT_SPEED_UP,
        eSTATE_SOCIAL_JACKPOT_LOOP,
        eSTATE_SOCIAL_JACKPOT_ERASE_BUTTON,
        eSTATE_SOCIAL_JACKPOT_SLOW_DOWN,
        eSTATE_SOCIAL_JACKPOT_STOP,
        eSTATE_GET_SOCIAL_JACKPOT,
        eSTATE_GET_COIN,
        eSTATE_NETWORK_WAIT,
        eSTATE_NETWORK_ERROR,
        eSTATE_BACK_TO_QUEST,

        eSTATE_NUM,
    }

    /// <summary>
    /// Awake indexes this with playerData.rouletteBallType. The chosen entry is both the prefab
    /// file name and the name given to the loaded ball, so a type outside 0..2 throws when the
    /// array is read.
    /// </summary>
    public static readonly string[] BALL_NAME =
    {
        "ball_JP_earth_prefab",
        "ball_JP_moon_prefab",
        "ball_JP_sun_prefab",
    };

    private EJackpotState m_State;          //状態
    private EJackpotState m_NextState;      //次の状態
    /// <summary>
    /// Each _InitState sets this to 0, and it grows by Time.deltaTime after each state update. Save
    /// writes it as the progress time.
    /// </summary>
    private float m_Time;                   //状態が始まってからの時間
    /// <summary>
    /// Only Load fills this, from the saved progress time. JACKPOT_START, and SOCIAL_JACKPOT_START
    /// when the value is nonzero, seek their camera clip to it and then set it to 0, so later
    /// entries play from the start.
    /// </summary>
    private float m_SaveTime;               //セーブされていた状態になるまでの時間

    private JackpotGetEffect m_GetJackpotEffect;
    private SocialJackpotStartEffect m_GoSocialJackpotEffect;
    private SocialJackpotDoorEffect m_SocialJackpotDoorEffect;
    private SocialJackpotButtonEffect m_SocialJackpotButtonEffect;
    private SocialJackpotEraseEffect m_SocialJackpotEraseEffect;
    private SocialJackpotRollingEffect m_SocialJackpotRollingEffect;
    private SocialJackpotStopEffect m_SocialJackpotStopEffect;
    private SocialJackpotGetEffect m_GetSocialJackpotEffect;
    private GetCoinEffect m_GetCoinEffect;

    private GameObject m_CameraObject;
    private JackPotSuperRoll m_SuperRoll;

    private GameObject m_StopButton;

    private GameObject m_BallObject;

    private bool m_IsHoleIn;                // 穴に落ちたか.
    private bool m_IsGoSocialJackpot;       // ソーシャルジャックポットに落ちたか.
    /// <summary>
    /// Picks the jingle in GET_COIN. The plain coin path out of HOLE_IN sets it true, and the coin
    /// path out of SOCIAL_JACKPOT_STOP sets it false. Every other route into GET_COIN leaves the
    /// earlier value, and Awake starts it false.
    /// </summary>
    private bool m_JackPot;                 // JP当たりならtrue.

    /// <summary>
    /// Start sets this when all jackpot lamps were lit, and Save and Load keep it as 1 or 0. While
    /// it is true, the social jackpot states use FIRST_SJP_CAMERA_ANIM in place of SJP_CAMERA_ANIM.
    /// </summary>
    private bool m_IsFirstSjpc;             // SJPcは初めて?

    /// <summary>
    /// When no hole object has been assigned, _InitHoleIn looks it up by m_DroppedHoleName. That
    /// name is what Save stores, so a resumed HOLE_IN state can find the hole again.
    /// </summary>
    private GameObject m_DroppedHoleObject; // 最後に落ちた穴.
    private string m_DroppedHoleName;       // 最後に落ちた穴の名前.
    private ParticleSystem m_DroppedParticle;   // 最後に落ちた穴のパーティクル.
    private ParticleSystem m_SjpParticle;       // SJPパーティクル.

    /// <summary>
    /// ボールの名前を取得.
    /// </summary>
    public string ballName
    {
        get
        {
            // Needs the ball object that Awake loads; the name read here is the BALL_NAME entry
            // Awake gave the ball.
            return m_BallObject.name;
        }
    }
    /// <summary>
    /// SJPボードに入ったか.
    /// </summary>
    public bool isGoSocialJackpot
    {
        set { m_IsGoSocialJackpot = value; }
        get { return m_IsGoSocialJackpot; }
    }
    /// <summary>
    /// 穴に落ちたか.
    /// </summary>
    public bool isHoleIn
    {
        set { m_IsHoleIn = true; }
        get { return m_IsHoleIn; }
    }
    /// <summary>
    /// 落ちた穴の格納.
    /// </summary>
    public GameObject droppedHoleObject
    {
        get { return m_DroppedHoleObject; }
        set { m_DroppedHoleObject = value; }
    }
    /// <summary>
    /// 落ちた穴名の格納.
    /// </summary>
    public string droppedHoleName
    {
        get { return m_DroppedHoleName; }
        set { m_DroppedHoleName = value; }
    }

    /// <summary>
    /// ジャックポットマネージャーの取得
    /// </summary>
    public static JackPotManager Instance()
    {
        // The lookup is lazy. It returns null while no object named jackpot_manager exists. If the
        // object exists but lacks this component, the cache also stays null, so the next call
        // searches again.
        if (m_Instance == null)
        {
            GameObject obj = GameObject.Find(OBJECT_NAME);
            if (obj != null)
            {
                m_Instance = obj.GetComponent<JackPotManager>();
            }
        }

        return m_Instance;
    }

    /// <summary>
    /// ゲームの続きから始める
    /// </summary>
    public void Load()
    {
        // The saved int is cast back to the enum without a range check, and a missing key gives 0,
        // which is eSTATE_JACKPOT_START. Only m_NextState is set here; the state changes once
        // something passes m_NextState to _ChangeState, as Start does.
        m_NextState = (EJackpotState)McPrefs.GetInt("JackpotStateId", 0);

        m_DroppedHoleName = McPrefs.GetString("JackpotDroppedHoleName", string.Empty);

        // This goes into m_SaveTime and not m_Time, because _InitState zeroes m_Time on entry. The
        // state's init method later uses the value to seek its camera animation.
        m_SaveTime = McPrefs.GetFloat("JackpotProgressTime", 0.0f);

        if(m_CameraObject == null)
        {
            m_CameraObject = GameObject.Find("Main Camera");
        }
        // カメラの位置,回転をロード.
        if(m_CameraObject != null)
        {
            // 位置.
            float[] pos = new float[3];
            for (int i = 0; i < 3; i++ )
            {
                pos[i] = McPrefs.GetFloat("JackpotCameraPosition" + i.ToString(), 0.0f);
            }
            m_CameraObject.transform.localPosition = new Vector3(pos[0], pos[1], pos[2]);
            // 回転.
            float[] qu = new float[4];
            for (int i = 0; i < 4; i++)
            {
                // The rotation parts default to (0, 0, 0, 1), the identity quaternion, so a
                // missing save leaves the camera unrotated. Missing position keys default to the
                // origin.
                qu[i] = McPrefs.GetFloat("JackpotCameraRotation" + i.ToString(), i == 3 ? 1.0f : 0.0f);
            }
            m_CameraObject.transform.localRotation = new Quaternion(qu[0], qu[1], qu[2], qu[3]);
        }
        // ボールのロード.
        if(m_BallObject != null)
        {
            JackPotBall ball = m_BallObject.GetComponent<JackPotBall>();
            ball.Load();
        }
        // ロールのロード.
        GameObject rollTop = GameObject.Find("jackpot_roll_top");
        if (rollTop != null)
        {
            JackPotRoll rollTopScript = rollTop.GetComponent<JackPotRoll>();
            rollTopScript.Load();
        }
        // スーパーロール.
        GameObject superRoll = GameObject.Find("jackpot_Superroll");
        if (superRoll != null)
        {
            JackPotSuperRoll superRollScript = superRoll.GetComponent<JackPotSuperRoll>();
            superRollScript.Load();
        }
        // "SJPc 初めて?".
        int sjpc = McPrefs.GetInt("JackpotFirstSjpc", 0);
        // Only a stored 1 counts as true; any other value, including a missing key, reads as
        // false.
        if (sjpc == 1)
        {
            m_IsFirstSjpc = true;
        }
        else
        {
            m_IsFirstSjpc = false;
        }
    }

    /// <summary>
    /// ゲームの進行状況を保存
    /// </summary>
    public void Save()
    {
        // Saves the current state, not m_NextState, with m_Time as the progress time. A later Load
        // can then resume this same state with its elapsed time held in m_SaveTime.
        McPrefs.SetInt("JackpotStateId", (int)m_State);

        McPrefs.SetString("JackpotDroppedHoleName", m_DroppedHoleName);

        McPrefs.SetFloat("JackpotProgressTime", m_Time);

        // カメラの位置,回転をセーブ.
        if (m_CameraObject == null)
        {
            m_CameraObject = GameObject.Find("Main Camera");
        }
        if (m_CameraObject != null)
        {
            // 位置.
            McPrefs.SetFloat("JackpotCameraPosition" + 0.ToString(), m_CameraObject.transform.localPosition.x);
            // The key suffixes 0 to 2 here and 0 to 3 below must match the loops in Load, which
            // rebuild the vector and the quaternion in x, y, z, w order.
            McPrefs.SetFloat("JackpotCameraPosition" + 1.ToString(), m_CameraObject.transform.localPosition.y);
            McPrefs.SetFloat("JackpotCameraPosition" + 2.ToString(), m_CameraObject.transform.localPosition.z);
            // 回転.
            McPrefs.SetFloat("JackpotCameraRotation" + 0.ToString(), m_CameraObject.transform.localRotation.x);
            McPrefs.SetFloat("JackpotCameraRotation" + 1.ToString(), m_CameraObject.transform.localRotation.y);
            McPrefs.SetFloat("JackpotCameraRotation" + 2.ToString(), m_CameraObject.transform.localRotation.z);
            McPrefs.SetFloat("JackpotCameraRotation" + 3.ToString(), m_CameraObject.transform.localRotation.w);
        }

        // ボールのセーブ.
        if (m_BallObject != null)
        {
            JackPotBall ball = m_BallObject.GetComponent<JackPotBall>();
            ball.Save();
        }

        GameObject rollTop = GameObject.Find("jackpot_roll_top");
        if (rollTop != null)
        {
            JackPotRoll rollTopScript = rollTop.GetComponent<JackPotRoll>();
            rollTopScript.Save();
        }
        // スーパーロール.
        GameObject superRoll = GameObject.Find("jackpot_Superroll");
        if (superRoll != null)
        {
            JackPotSuperRoll superRollScript = superRoll.GetComponent<JackPotSuperRoll>();
            superRollScript.Save();
        }
        // "SJPc 初めて?".
        if (m_IsFirstSjpc)
        {
            // Written as 1 or 0 because Load treats only 1 as true.
            McPrefs.SetInt("JackpotFirstSjpc", 1);
        }
        else
        {
            McPrefs.SetInt("JackpotFirstSjpc", 0);
        }
    }

    /// <summary>
    /// 全てのパラメーターを初期化
    /// </summary>
    public void Reset()
    {
        // Clears both states, the hole name and both timers. The flags m_IsHoleIn,
        // m_IsGoSocialJackpot, m_JackPot and m_IsFirstSjpc stay as they are; Awake is where they
        // start false.
        m_State = EJackpotState.eSTATE_NONE;
        m_NextState = EJackpotState.eSTATE_NONE;
        m_DroppedHoleName = null;
        m_Time = 0.0f;
        m_SaveTime = 0.0f;
        // カメラ
        if (m_CameraObject == null)
        {
            m_CameraObject = GameObject.Find("Main Camera");
        }
        // カメラの位置,回転.
        if (m_CameraObject != null)
        {
            // Gives the camera a fixed starting pose, set directly rather than read from saved
            // keys.
            m_CameraObject.transform.localPosition = new Vector3(0, 3, 30);
            Vector3 qu = new Vector3(2, 180, 0);
            m_CameraObject.transform.localRotation = Quaternion.Euler(qu);
        }
        // ボール.
        if (m_BallObject != null)
        {
            // The ball, roll and super roll go back to their starting values through their own
            // Reset methods, and each is skipped when its object is missing.
            JackPotBall ball = m_BallObject.GetComponent<JackPotBall>();
            ball.Reset();
        }
        // ロール.
        GameObject rollTop = GameObject.Find("jackpot_roll_top");
        if (rollTop != null)
        {
            JackPotRoll rollTopScript = rollTop.GetComponent<JackPotRoll>();
            rollTopScript.Reset();
        }
        // スーパーロール.
        GameObject superRoll = GameObject.Find("jackpot_Superroll");
        if (superRoll != null)
        {
            JackPotSuperRoll superRollScript = superRoll.GetComponent<JackPotSuperRoll>();
            superRollScript.Reset();
        }
    }

    // アタッチされているScriptが有効になっているとき
    private void Awake()
    {
        ResidentObject.Create();

        // Puts every run-time field in a known starting state before Start decides whether to
        // resume or reset.
        m_Instance = null;
        m_State = EJackpotState.eSTATE_NONE;
        m_NextState = EJackpotState.eSTATE_NONE;
        m_Time = 0.0f;
        m_SaveTime = 0.0f;
        m_IsHoleIn = false;
        m_IsGoSocialJackpot = false;
        m_JackPot = false;
        m_IsFirstSjpc = false;

        // ヘッダの記述.
        GameObject obj = GameObject.Find("UI Root (2D)/Camera2D/Anchor/Panel");
        // These loads run in Awake, so they finish before Start does its name lookups, such as
        // jackpot_footer and the score digit objects.
        GameLoader.Instance().AssetLoadObject("UI/prefab/parts/jackpot/jackpot_footer", obj.transform, null);
        GameLoader.Instance().AssetLoadObject("UI/prefab/parts/jackpot/pgc_header", obj.transform, null);
        
        // モデルの記述.
        obj = GameObject.Find("3d/bg");
        // The background, object and super roll models go under 3d/bg. Start later looks up
        // jackpot_obj_prefab/fx_SJP by path, and the social jackpot states look up
        // jackpot_Superroll.
        GameLoader.Instance().AssetLoadObject("model/prefab/jackpot_bg_prefab", obj.transform, null);
        GameLoader.Instance().AssetLoadObject("model/prefab/jackpot_obj_prefab", obj.transform, null);
        GameLoader.Instance().AssetLoadObject("model/prefab/jackpot_Superroll", obj.transform, null);

        obj = GameObject.Find("jackpot_door_top");
        GameLoader.Instance().AssetLoadObject("model/prefab/jackpot_Ldoor_prefab", obj.transform, null);
        GameLoader.Instance().AssetLoadObject("model/prefab/jackpot_Rdoor_prefab", obj.transform, null);

        obj = GameObject.Find("jackpot_roll_top");
        GameLoader.Instance().AssetLoadObject("model/prefab/jackpot_roll_col_prefab", obj.transform, null);
        GameLoader.Instance().AssetLoadObject("model/prefab/jackpot_roll_prefab", obj.transform, null);
        
        // ボールの記述.
        string ballName = BALL_NAME[DataManager.Instance().playerData.rouletteBallType];
        m_BallObject = GameLoader.Instance().AssetLoadObject("model/prefab/" + ballName, null, ballName);
    }

    // 最初のフレームの前
    private void Start()
    {
        // Fills the static cache again by name lookup after Awake cleared it.
        Instance();

        // リセットするのかロードするのか.
        if ((DataManager.Instance().quitSceneName == "jackpot") && (DataManager.Instance().prevSceneName == "title"))
        {
            DataManager.Instance().jackpotData.Load();
        }
        else
        {
            Reset();
        }

        // ヘッダ作る.
        _MakeHeader();

        Fade.FadeIn(0.5f);

        // BGM流す.
        GameObject bgmObj = GameObject.Find("sound_bgm_pgc");
        // The BGM is started only when no object named sound_bgm_pgc exists, so a track that is
        // already present is not doubled.
        if (bgmObj == null)
        {
            bgmObj = SoundCommon.PlaySound("sound_bgm_pgc", false);
        }

        // jackpotLamp全部灯ったらSJPにする.
        PlayerData playerData = DataManager.Instance().playerData;
        // Starts true and turns false at the first unlit lamp, so an empty array also counts as
        // all lit. Example: lamps {true, true, true} are all cleared, the next state becomes
        // SOCIAL_JACKPOT_START and the first-time flag is set. This overrides any resumed state.
        bool jackpotLampAllTurnOn = true;
        for (int i = 0; i < playerData.jackpotLamp.Length; i++)
        {
            if (playerData.jackpotLamp[i] == false)
            {
                jackpotLampAllTurnOn = false;
                break;
            }
        }
        // 全て灯ってたら.
        if (jackpotLampAllTurnOn)
        {
            for (int i = 0; i < playerData.jackpotLamp.Length; i++)
            {
                playerData.jackpotLamp[i] = false;
            }

            // SJPの開始にする.
            m_NextState = EJackpotState.eSTATE_SOCIAL_JACKPOT_START;
            // "SJPcは初めて?"に入れる.
            m_IsFirstSjpc = true;
        }

        // パーティクル止める.
        m_SjpParticle = GameObject.Find("jackpot_obj_prefab/fx_SJP").GetComponent<ParticleSystem>();
        // Stopped at start; only GO_SOCIAL_JACKPOT plays it.
        m_SjpParticle.Stop();

        // SJPに入ったのならボールは表示しない.
        if ((m_NextState >= EJackpotState.eSTATE_GO_SOCIAL_JACKPOT) && (m_BallObject != null))
        {
            m_BallObject.SetActive(false);
        }
        // SJPの時のみSJP扉を開ける.
        if (m_NextState > EJackpotState.eSTATE_GO_SOCIAL_JACKPOT)
        {
            // フッタの取得.
            GameObject obfooter = GameObject.Find("jackpot_footer");
            obfooter.SetActive(false);

            m_SocialJackpotDoorEffect = new SocialJackpotDoorEffect();
            m_SocialJackpotDoorEffect.Play(1000.0f);
        }

        // 始めの状態に変更.
        if (m_NextState != EJackpotState.eSTATE_NONE)
        {
            // An eSTATE_NONE here means nothing was resumed or forced, so the intro state starts
            // instead. Changing from NONE runs no exit method.
            _ChangeState(m_NextState);
        }
        else
        {
            _ChangeState(EJackpotState.eSTATE_JACKPOT_START);
        }
    }

    // 状態が変わった直後のアップデートの前
    private void Update()
    {
        _UpdateState();
    }

    /// <summary>
    /// 状態遷移
    /// </summary>
    /// <param name="state">遷移する状態</param>
    private void _ChangeState(EJackpotState state)
    {
        // Exit runs while m_State still holds the old state, and init runs after the new state is
        // stored. This lets each exit method tear down its own effect before the next state builds
        // one.
        _ExitState();
        m_State = state;
        _InitState();
    }

    /// <summary>
    /// 状態ごとに初期化する
    /// </summary>
    private void _InitState()
    {
        // Zeroing here means every entry restarts the timers that JACKPOT_START, BALL_IN and
        // SOCIAL_JACKPOT_LOOP check. That includes entering NETWORK_WAIT again from NETWORK_ERROR.
        m_Time = 0.0f;
        switch (m_State)
        {
            case EJackpotState.eSTATE_JACKPOT_START:
                _InitJackpotStart();
                break;
            case EJackpotState.eSTATE_BALL_IN:
                _InitBallIn();
                break;
            case EJackpotState.eSTATE_HOLE_IN:
                _InitHoleIn();
                break;
            case EJackpotState.eSTATE_GET_JACKPOT:
                _InitGetJackpot();
                break;
            case EJackpotState.eSTATE_GO_SOCIAL_JACKPOT:
                _InitGoSocialJackpot();
                break;
            case EJackpotState.eSTATE_SOCIAL_JACKPOT_START:
                _InitSocialJackpotStart();
                break;
            case EJackpotState.eSTATE_SOCIAL_JACKPOT_SPEED_UP:
                _InitSocialJackpotSpeedUp();
                break;
            case EJackpotState.eSTATE_SOCIAL_JACKPOT_LOOP:
                _InitSocialJackpotLoop();
                break;
            case EJackpotState.eSTATE_SOCIAL_JACKPOT_ERASE_BUTTON:
                _InitSocialJackpotEraseButton();
                break;
            case EJackpotState.eSTATE_SOCIAL_JACKPOT_SLOW_DOWN:
                _InitSocialJackpotSlowDown();
                break;
            case EJackpotState.eSTATE_SOCIAL_JACKPOT_STOP:
                _InitSocialJackpotStop();
                break;
            case EJackpotState.eSTATE_GET_SOCIAL_JACKPOT:
                _InitGetSocialJackpot();
                break;
            case EJackpotState.eSTATE_GET_COIN:
                _InitGetCoin();
                break;
            case EJackpotState.eSTATE_NETWORK_WAIT:
                _InitStateNetworkWait();
                break;
            case EJackpotState.eSTATE_NETWORK_ERROR:
                _InitStateNetworkError();
                break;
            case EJackpotState.eSTATE_BACK_TO_QUEST:
                _InitStateBackToQuest();
                break;
        }
    }

    /// <summary>
    /// 状態終了時の処理
    /// </summary>
    private void _ExitState()
    {
        switch (m_State)
        {
            case EJackpotState.eSTATE_JACKPOT_START:
                _ExitJackpotStart();
                break;
            case EJackpotState.eSTATE_BALL_IN:
                _ExitBallIn();
                break;
            case EJackpotState.eSTATE_HOLE_IN:
                _ExitHoleIn();
                break;
            case EJackpotState.eSTATE_GET_JACKPOT:
                _ExitGetJackpot();
                break;
            case EJackpotState.eSTATE_GO_SOCIAL_JACKPOT:
                _ExitGoSocialJackpot();
                break;
            case EJackpotState.eSTATE_SOCIAL_JACKPOT_START:
                _ExitSocialJackpotStart();
                break;
            case EJackpotState.eSTATE_SOCIAL_JACKPOT_SPEED_UP:
                _ExitSocialJackpotSpeedUp();
                break;
            case EJackpotState.eSTATE_SOCIAL_JACKPOT_LOOP:
                _ExitSocialJackpotLoop();
                break;
            case EJackpotState.eSTATE_SOCIAL_JACKPOT_ERASE_BUTTON:
                _ExitSocialJackpotEraseButton();
                break;
            case EJackpotState.eSTATE_SOCIAL_JACKPOT_SLOW_DOWN:
                _ExitSocialJackpotSlowDown();
                break;
            case EJackpotState.eSTATE_SOCIAL_JACKPOT_STOP:
                _ExitSocialJackpotStop();
                break;
            case EJackpotState.eSTATE_GET_SOCIAL_JACKPOT:
                _ExitGetSocialJackpot();
                break;
            case EJackpotState.eSTATE_GET_COIN:
                _ExitGetCoin();
                break;
            case EJackpotState.eSTATE_NETWORK_WAIT:
                _ExitStateNetworkWait();
                break;
            case EJackpotState.eSTATE_NETWORK_ERROR:
                _ExitStateNetworkError();
                break;
            case EJackpotState.eSTATE_BACK_TO_QUEST:
                _ExitStateBackToQuest();
                break;
        }
    }

    /// <summary>
    /// 状態ごとに更新する
    /// </summary>
    private void _UpdateState()
    {
        switch (m_State)
        {
            case EJackpotState.eSTATE_JACKPOT_START:
                _UpdateJackpotStart();
                break;
            case EJackpotState.eSTATE_BALL_IN:
                _UpdateBallIn();
                break;
            case EJackpotState.eSTATE_HOLE_IN:
                _UpdateHoleIn();
                break;
            case EJackpotState.eSTATE_GET_JACKPOT:
                _UpdateGetJackpot();
                break;
            case EJackpotState.eSTATE_GO_SOCIAL_JACKPOT:
                _UpdateGoSocialJackpot();
                break;
            case EJackpotState.eSTATE_SOCIAL_JACKPOT_START:
                _UpdateSocialJackpotStart();
                break;
            case EJackpotState.eSTATE_SOCIAL_JACKPOT_SPEED_UP:
                _UpdateSocialJackpotSpeedUp();
                break;
            case EJackpotState.eSTATE_SOCIAL_JACKPOT_LOOP:
                _UpdateSocialJackpotLoop();
                break;
            case EJackpotState.eSTATE_SOCIAL_JACKPOT_ERASE_BUTTON:
                _UpdateSocialJackpotEraseButton();
                break;
            case EJackpotState.eSTATE_SOCIAL_JACKPOT_SLOW_DOWN:
                _UpdateSocialJackpotSlowDown();
                break;
            case EJackpotState.eSTATE_SOCIAL_JACKPOT_STOP:
                _UpdateSocialJackpotStop();
                break;
            case EJackpotState.eSTATE_GET_SOCIAL_JACKPOT:
                _UpdateGetSocialJackpot();
                break;
            case EJackpotState.eSTATE_GET_COIN:
                _UpdateGetCoin();
                break;
            case EJackpotState.eSTATE_NETWORK_WAIT:
                _UpdateStateNetworkWait();
                break;
            case EJackpotState.eSTATE_NETWORK_ERROR:
                _UpdateStateNetworkError();
                break;
            case EJackpotState.eSTATE_BACK_TO_QUEST:
                _UpdateStateBackToQuest();
                break;
        }
        // Runs after the state update, including after any transition in that update. Example: at
        // 60 fps, a state entered during a frame begins the next frame with m_Time at about
        // 0.0167.
        m_Time += Time.deltaTime;
    }

    /// <summary>
    /// 状態が「ジャックポット開始」の初期化処理
    /// </summary>
    private void _InitJackpotStart()
    {
        // ジャックポットを始めるカメラの動き.
        if (m_CameraObject != null)
        {
            // アニメーション開始.
            m_CameraObject.animation.Play(JACKPOT_CAMERA_ANIM);
            // アニメーションの途中から始めるために、セーブしていた時間を与える.
            m_CameraObject.animation[JACKPOT_CAMERA_ANIM].time = m_SaveTime;
            // アニメーションを始める.
            m_CameraObject.animation.Sample();
            // セーブしていた時間を0にする.
            m_SaveTime = 0.0f;
        }
        // The ball stays hidden during the intro camera move; BALL_IN shows it.
        m_BallObject.SetActive(false);
    }

    /// <summary>
    /// 状態が「ジャックポット開始」の終了時処理
    /// </summary>
    private void _ExitJackpotStart()
    {

    }

    /// <summary>
    /// 状態が「ジャックポット開始」の更新処理
    /// </summary>
    private void _UpdateJackpotStart()
    {
        // Example: on the first update where m_Time is above 2.5, say 2.51, the state moves to
        // BALL_IN.
        if (m_Time > 2.5f)
        {
            _ChangeState(EJackpotState.eSTATE_BALL_IN);
        }
    }

    /// <summary>
    /// 状態が「ボールイン」の初期化処理
    /// </summary>
    private void _InitBallIn()
    {
        m_BallObject.SetActive(true);
    }

    /// <summary>
    /// 状態が「ボールイン」の終了時処理
    /// </summary>
    private void _ExitBallIn()
    {

    }

    /// <summary>
    /// 状態が「ボールイン」の更新処理
    /// </summary>
    private void _UpdateBallIn()
    {
        // Both checks can run in one frame. If the ball went in, the change to HOLE_IN zeroes
        // m_Time, so the 300-second check below fails and HOLE_IN wins.
        if (m_IsHoleIn)
        {
            _ChangeState(EJackpotState.eSTATE_HOLE_IN);
        }

        // 5分経ったら、
        if (m_Time >= 300.0f)
        {
            // The timeout awards the first bonus coin amount. m_JackPot is not changed here, so
            // GET_COIN's jingle follows whatever value it already held.
            DataManager.Instance().jackpotData.SetGetCoinNum(GameParam.JACKPOT_BONUS_COIN_NUM[0]);
            _ChangeState(EJackpotState.eSTATE_GET_COIN);
        }
    }

    /// <summary>
    /// 状態が「ホールイン」の初期化処理
    /// </summary>
    private void _InitHoleIn()
    {
        if (m_DroppedHoleObject == null)
        {
            // On a resumed HOLE_IN, no hole object has been assigned, so the saved name is used to
            // find it.
            m_DroppedHoleObject = GameObject.Find(m_DroppedHoleName);
        }
        m_DroppedHoleObject.SetActive(true);
        // The particle comes from the hole's first child. HOLE_IN ends only after this particle
        // stops playing.
        m_DroppedParticle = m_DroppedHoleObject.transform.GetChild(0).GetComponent<ParticleSystem>();
        m_DroppedParticle.Play();
    }
    /// <summary>
    /// 状態が「ホールイン」の終了時処理
    /// </summary>
    private void _ExitHoleIn()
    {

    }
    /// <summary>
    /// 状態が「ホールイン」の更新処理
    /// </summary>
    private void _UpdateHoleIn()
    {
        if (!m_DroppedParticle.isPlaying)
        {
            // The social jackpot board takes priority. Otherwise a JACKPOT type awards jackpotNum
            // cut down to an int, so 1500.9 becomes 1500. Any other type goes to GET_COIN with
            // m_JackPot set true and does not set a coin count here.
            if (m_IsGoSocialJackpot)
            {
                _ChangeState(EJackpotState.eSTATE_GO_SOCIAL_JACKPOT);
            }
            else if (DataManager.Instance().jackpotData.getJackpotType == JackpotData.EGetJackpotType.eTYPE_JACKPOT)
            {
                DataManager.Instance().jackpotData.SetGetCoinNum((int)DataManager.Instance().jackpotData.jackpotNum);
                _ChangeState(EJackpotState.eSTATE_GET_JACKPOT);
            }
            else
            {
                m_JackPot = true;
                _ChangeState(EJackpotState.eSTATE_GET_COIN);
            }
        }
    }
    /// <summary>
    /// 状態が「ジャックポット獲得」の初期化処理
    /// </summary>
    private void _InitGetJackpot()
    {
        m_GetJackpotEffect = new JackpotGetEffect();
        m_GetJackpotEffect.Play();
    }
    /// <summary>
    /// 状態が「ジャックポット獲得」の終了時処理
    /// </summary>
    private void _ExitGetJackpot()
    {
        // The null check lets exit run even when init did not create an effect. Clearing the field
        // afterward leaves no reference to the deleted effect.
        if (m_GetJackpotEffect != null)
        {
            m_GetJackpotEffect.Delete();
            m_GetJackpotEffect = null;
        }
    }
    /// <summary>
    /// 状態が「ジャックポット獲得」の更新処理
    /// </summary>
    private void _UpdateGetJackpot()
    {
        // GET_JACKPOT ends once the effect no longer has an effect object; the exit method then
        // deletes the effect.
        if (m_GetJackpotEffect.effectObject == null)
        {
            _ChangeState(EJackpotState.eSTATE_GET_COIN);
        }
    }
    /// <summary>
    /// 状態が「ソーシャルジャックポット突入」の初期化処理
    /// </summary>
    private void _InitGoSocialJackpot()
    {
        // For the first social jackpot, Sample applies the clip's pose at once and Stop leaves it
        // not playing. The camera is posed, but the clip does not run until SOCIAL_JACKPOT_START
        // plays it.
        if (m_IsFirstSjpc)
        {
            m_CameraObject.animation.Play(FIRST_SJP_CAMERA_ANIM);
            m_CameraObject.animation.Sample();
            m_CameraObject.animation.Stop();
        }

        m_GoSocialJackpotEffect = new SocialJackpotStartEffect();
        m_GoSocialJackpotEffect.Play();

        // ボイス.
        SoundCommon.PlaySoundAsyncOnce(VOICE_SJPC_START, false);
        // ジングル.
        SoundCommon.PlaySound(SE_JINGLE_START, false);

        // SJPパーティクルスタート.
        m_SjpParticle.Play();
    }
    /// <summary>
    /// 状態が「ソーシャルジャックポット突入」の終了時処理
    /// </summary>
    private void _ExitGoSocialJackpot()
    {
        if (m_GoSocialJackpotEffect != null)
        {
            m_GoSocialJackpotEffect.Delete();
            m_GoSocialJackpotEffect = null;
        }
    }
    /// <summary>
    /// 状態が「ソーシャルジャックポット突入」の更新処理
    /// </summary>
    private void _UpdateGoSocialJackpot()
    {
        // Each frame drives the start effect until its object is gone, then moves to
        // SOCIAL_JACKPOT_START; the exit method deletes the effect.
        if (m_GoSocialJackpotEffect.effectObject == null)
        {
            _ChangeState(EJackpotState.eSTATE_SOCIAL_JACKPOT_START);
        }
        else
        {
            m_GoSocialJackpotEffect.Update();
        }
    }
    /// <summary>
    /// 状態が「ソーシャルジャックポット開始」の初期化処理
    /// </summary>
    private void _InitSocialJackpotStart()
    {
        // The resume branch runs only with a camera and a nonzero saved time. It seeks the camera
        // clip chosen by the first-time flag to that time. A fresh entry plays the clip from its
        // start instead.
        if ((m_CameraObject != null) && (m_SaveTime != 0.0f))
        {
            if (m_IsFirstSjpc)
            {
                m_CameraObject.animation.Play(FIRST_SJP_CAMERA_ANIM);
                m_CameraObject.animation[FIRST_SJP_CAMERA_ANIM].time = m_SaveTime;
            }
            else
            {
                m_CameraObject.animation.Play(SJP_CAMERA_ANIM);
                m_CameraObject.animation[SJP_CAMERA_ANIM].time = m_SaveTime;
            }
            m_CameraObject.animation.Sample();
            m_SaveTime = 0.0f;
            m_SocialJackpotDoorEffect = new SocialJackpotDoorEffect();
            m_SocialJackpotDoorEffect.Play(m_SaveTime);
        }
        else
        {
            if (m_IsFirstSjpc)
            {
                m_CameraObject.animation.Play(FIRST_SJP_CAMERA_ANIM);
            }
            else
            {
                m_CameraObject.animation.Play(SJP_CAMERA_ANIM);
            }
            m_SocialJackpotDoorEffect = new SocialJackpotDoorEffect();
            m_SocialJackpotDoorEffect.Play(0.0f);
        }
    }
    /// <summary>
    /// 状態が「ソーシャルジャックポット開始」の終了時処理
    /// </summary>
    private void _ExitSocialJackpotStart()
    {

    }
    /// <summary>
    /// 状態が「ソーシャルジャックポット開始」の更新処理
    /// </summary>
    private void _UpdateSocialJackpotStart()
    {
        // The door effect is advanced with the state's elapsed time. The state ends when the
        // camera animation stops, whichever clip was played.
        m_SocialJackpotDoorEffect.Update(m_Time);
        if (!m_CameraObject.animation.isPlaying)
        {
            _ChangeState(EJackpotState.eSTATE_SOCIAL_JACKPOT_SPEED_UP);
        }
    }
    /// <summary>
    /// 状態が「ソーシャルジャックポットスピードアップ」の初期化処理
    /// </summary>
    private void _InitSocialJackpotSpeedUp()
    {
        m_SocialJackpotRollingEffect = new SocialJackpotRollingEffect();
        m_SocialJackpotRollingEffect.Play();
        // The super roll reference is set here and reused by SLOW_DOWN.
        m_SuperRoll = GameObject.Find("jackpot_Superroll").GetComponent<JackPotSuperRoll>();
        m_SuperRoll.InitSpeedUp();
    }
    /// <summary>
    /// 状態が「ソーシャルジャックポットスピードアップ」の終了時処理
    /// </summary>
    private void _ExitSocialJackpotSpeedUp()
    {

    }
    /// <summary>
    /// 状態が「ソーシャルジャックポットスピードアップ」の更新処理
    /// </summary>
    private void _UpdateSocialJackpotSpeedUp()
    {
        m_SuperRoll.UpdateSpeedUp();
        // Speed-up runs once per frame until the super roll reports maximum speed.
        if (m_SuperRoll.IsMaxSpeed())
        {
            _ChangeState(EJackpotState.eSTATE_SOCIAL_JACKPOT_LOOP);
        }
    }
    /// <summary>
    /// 状態が「ソーシャルジャックポットループ開始」の初期化処理
    /// </summary>
    private void _InitSocialJackpotLoop()
    {
        m_SocialJackpotButtonEffect = new SocialJackpotButtonEffect();
        m_SocialJackpotButtonEffect.Play();
        // The erase effect is created now but stopped, so ERASE_BUTTON only has to play it.
        m_SocialJackpotEraseEffect = new SocialJackpotEraseEffect();
        m_SocialJackpotEraseEffect.Stop();
        // 見つからないバグが発生するので、FindChildを使用する.
        m_StopButton = m_SocialJackpotButtonEffect.effectObject.transform.FindChild("stop_btn").gameObject;
    }
    /// <summary>
    /// 状態が「ソーシャルジャックポットループ開始」の終了時処理
    /// </summary>
    private void _ExitSocialJackpotLoop()
    {

    }
    /// <summary>
    /// 状態が「ソーシャルジャックポットループ開始」の更新処理
    /// </summary>
    private void _UpdateSocialJackpotLoop()
    {
        // The component is fetched each frame. When it is missing, only the 180-second timeout
        // below can end the loop.
        CommonButton stopBtn = m_StopButton.GetComponent<CommonButton>();
        if (stopBtn != null)
        {
            if (stopBtn.isTap)
            {
                // The tap flag is cleared before the state changes, so the same tap is not seen
                // again.
                stopBtn.ResetTap();
                // ボイス的な.
                SoundCommon.PlaySound(SE_SJP_STOP, false);
                m_StopButton.SetActive(false);
                GameObject rainbow = m_SocialJackpotButtonEffect.effectObject.transform.FindChild("rainbow_cursor").gameObject;
                rainbow.SetActive(false);
                _ChangeState(EJackpotState.eSTATE_SOCIAL_JACKPOT_ERASE_BUTTON);
            }
        }

        // After 180 seconds the button and cursor are hidden as for a tap, but without the stop
        // sound. If a tap and the timeout fall in one frame, the tap's transition zeroes m_Time,
        // so only one change happens.
        if (m_Time > 180.0f)
        {
            m_StopButton.SetActive(false);
            GameObject rainbow = m_SocialJackpotButtonEffect.effectObject.transform.FindChild("rainbow_cursor").gameObject;
            rainbow.SetActive(false);
            _ChangeState(EJackpotState.eSTATE_SOCIAL_JACKPOT_ERASE_BUTTON);
        }
    }
    /// <summary>
    /// 状態が「ストップボタン消去開始」の初期化処理
    /// </summary>
    private void _InitSocialJackpotEraseButton()
    {
        // The erase effect plays only when a button effect exists. Resuming straight into this
        // state leaves the button effect unset, and the update then moves directly to SLOW_DOWN.
        if (m_SocialJackpotButtonEffect != null)
        {
            m_SocialJackpotEraseEffect.Play();
        }
    }
    /// <summary>
    /// 状態が「ストップボタン消去開始」の終了時処理
    /// </summary>
    private void _ExitSocialJackpotEraseButton()
    {

    }
    /// <summary>
    /// 状態が「ストップボタン消去開始」の更新処理
    /// </summary>
    private void _UpdateSocialJackpotEraseButton()
    {
        if (m_SocialJackpotButtonEffect != null)
        {
            // The button effect is stopped and deleted only once the erase animation has finished.
            if (!m_SocialJackpotEraseEffect.IsPlaying())
            {
                m_SocialJackpotButtonEffect.Stop();
                m_SocialJackpotButtonEffect.Delete();
                _ChangeState(EJackpotState.eSTATE_SOCIAL_JACKPOT_SLOW_DOWN);
            }
        }
        else
        {
            _ChangeState(EJackpotState.eSTATE_SOCIAL_JACKPOT_SLOW_DOWN);
        }
    }
    /// <summary>
    /// 状態が「ソーシャルジャックポットスピードダウン」の初期化処理
    /// </summary>
    private void _InitSocialJackpotSlowDown()
    {
        // Resuming at SLOW_DOWN skips SPEED_UP, which normally sets m_SuperRoll, so the super roll
        // is looked up here.
        if (m_SuperRoll == null)
        {
            m_SuperRoll = GameObject.Find("jackpot_Superroll").GetComponent<JackPotSuperRoll>();
        }
        m_SuperRoll.InitSlowDown();
    }
    /// <summary>
    /// 状態が「ソーシャルジャックポットスピードダウン」の終了時処理
    /// </summary>
    private void _ExitSocialJackpotSlowDown()
    {

    }
    /// <summary>
    /// 状態が「ソーシャルジャックポットスピードダウン」の更新処理
    /// </summary>
    private void _UpdateSocialJackpotSlowDown()
    {
        m_SuperRoll.UpdateSlowDown();
        // Slow-down runs once per frame until the super roll reports the slot has stopped.
        if (m_SuperRoll.IsStopSlot())
        {
            _ChangeState(EJackpotState.eSTATE_SOCIAL_JACKPOT_STOP);
        }
    }
    /// <summary>
    /// 状態が「ストップ開始」の初期化処理
    /// </summary>
    private void _InitSocialJackpotStop()
    {
        m_SocialJackpotStopEffect = new SocialJackpotStopEffect();
        m_SocialJackpotStopEffect.Play();
    }
    /// <summary>
    /// 状態が「ストップ開始」の終了時処理
    /// </summary>
    private void _ExitSocialJackpotStop()
    {

    }
    /// <summary>
    /// 状態が「ストップ開始」の更新処理
    /// </summary>
    private void _UpdateSocialJackpotStop()
    {
        // After the stop effect ends, the jackpot type picks the reward. A SOCIAL_JACKPOT type
        // awards socialJackpotNum and a JACKPOT type awards jackpotNum, each cut down to an int.
        if (!m_SocialJackpotStopEffect.IsPlaying())
        {
            if (DataManager.Instance().jackpotData.getJackpotType == JackpotData.EGetJackpotType.eTYPE_SOCIAL_JACKPOT)
            {
                DataManager.Instance().jackpotData.SetGetCoinNum((int)DataManager.Instance().jackpotData.socialJackpotNum);
                _ChangeState(EJackpotState.eSTATE_GET_SOCIAL_JACKPOT);
            }
            else if (DataManager.Instance().jackpotData.getJackpotType == JackpotData.EGetJackpotType.eTYPE_JACKPOT)
            {
                DataManager.Instance().jackpotData.SetGetCoinNum((int)DataManager.Instance().jackpotData.jackpotNum);
                _ChangeState(EJackpotState.eSTATE_GET_JACKPOT);
            }
            else
            {
                // This path sets no coin count, so GET_COIN shows whatever getCoinNum already
                // holds. Setting m_JackPot false selects the SJPC jingle.
                m_JackPot = false;
                _ChangeState(EJackpotState.eSTATE_GET_COIN);
            }
        }
    }
    /// <summary>
    /// 状態が「ソーシャルジャックポット獲得」の初期化処理
    /// </summary>
    private void _InitGetSocialJackpot()
    {
        m_GetSocialJackpotEffect = new SocialJackpotGetEffect();
        m_GetSocialJackpotEffect.Play();
    }
    /// <summary>
    /// 状態が「ソーシャルジャックポット獲得」の終了時処理
    /// </summary>
    private void _ExitGetSocialJackpot()
    {
        if (m_GetSocialJackpotEffect != null)
        {
            m_GetSocialJackpotEffect.Delete();
            m_GetSocialJackpotEffect = null;
        }
    }
    /// <summary>
    /// 状態が「ソーシャルジャックポット獲得」の更新処理
    /// </summary>
    private void _UpdateGetSocialJackpot()
    {
        if (m_GetSocialJackpotEffect.effectObject == null)
        {
            _ChangeState(EJackpotState.eSTATE_GET_COIN);
        }
    }
    /// <summary>
    /// 状態が「コイン獲得」の初期化処理
    /// </summary>
    private void _InitGetCoin()
    {
        if(m_JackPot)
        {
            SoundCommon.PlaySoundAsyncOnce(SE_JPC_HIT, false);
        }
        else
        {
            SoundCommon.PlaySoundAsyncOnce(SE_SJPC_HIT, false);
        }
        // The coin count comes from whichever state led here.
        m_GetCoinEffect = new GetCoinEffect(DataManager.Instance().jackpotData.getCoinNum);
        m_GetCoinEffect.Play();
    }
    /// <summary>
    /// 状態が「コイン獲得」の終了時処理
    /// </summary>
    private void _ExitGetCoin()
    {
        if (m_GetCoinEffect != null)
        {
            m_GetCoinEffect.Delete();
            m_GetCoinEffect = null;
        }
    }
    /// <summary>
    /// 状態が「コイン獲得」の更新処理
    /// </summary>
    private void _UpdateGetCoin()
    {
        if (m_GetCoinEffect.effectObject == null)
        {
            // jack potの時はクエスト結果をとりにいく.
            if (DataManager.Instance().jackpotData.getJackpotType != JackpotData.EGetJackpotType.eTYPE_NONE)
            {
                _ChangeState(EJackpotState.eSTATE_NETWORK_WAIT);
            }
            else
            {
                _ChangeState(EJackpotState.eSTATE_BACK_TO_QUEST);
            }
        }
    }
    /// <summary>
    /// 状態が「通信中」の初期化処理
    /// </summary>
    private void _InitStateNetworkWait()
    {
        // Sends the quest jackpot request. The update method also calls this directly to resend
        // after a request error.
        AppNetworkManager.Instance().RequestXmlQuestJackPot();
    }
    /// <summary>
    /// 状態が「通信中」の終了時処理
    /// </summary>
    private void _ExitStateNetworkWait()
    {

    }
    /// <summary>
    /// 状態が「通信中」の更新処理
    /// </summary>
    private void _UpdateStateNetworkWait()
    {
        // The OK and NG flags are read only when the last call type is the quest jackpot request.
        // ResetValue runs before each transition, so those flags do not carry into the next
        // request.
        if (AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_QUEST_JACKPOT))
        {
            if (AppNetworkManager.Instance().nextSequenceOK)
            {
                AppNetworkManager.Instance().ResetValue();
                _ChangeState(EJackpotState.eSTATE_BACK_TO_QUEST);
            }
            else if (AppNetworkManager.Instance().nextSequenceNG)
            {
                AppNetworkManager.Instance().ResetValue();
                // NETWORK_ERROR moves back to NETWORK_WAIT on its first update, and that init
                // sends the request again. An NG answer is therefore retried on the next frame.
                _ChangeState(EJackpotState.eSTATE_NETWORK_ERROR);
            }
        }
        // リクエストエラー時
        if (AppNetworkManager.Instance().requestXmlError)
        {
            // After a request error, the code waits until no fade is running, then resets and
            // resends. It calls the init method directly rather than _ChangeState, so m_Time keeps
            // counting and no exit or init pair runs.
            if (!Fade.IsFade())
            {
                AppNetworkManager.Instance().ResetValue();
                _InitStateNetworkWait();
            }
        }
    }
    /// <summary>
    /// 状態が「ネットワークエラー」の初期化処理
    /// </summary>
    private void _InitStateNetworkError()
    {

    }
    /// <summary>
    /// 状態が「ネットワークエラー」の終了時処理
    /// </summary>
    private void _ExitStateNetworkError()
    {

    }
    /// <summary>
    /// 状態が「ネットワークエラー」の更新処理
    /// </summary>
    private void _UpdateStateNetworkError()
    {
        // NetworkWaitへ移行.
        _ChangeState(EJackpotState.eSTATE_NETWORK_WAIT);
    }

    /// <summary>
    /// 状態が「クエストに戻る」の初期化処理
    /// </summary>
    private void _InitStateBackToQuest()
    {
        // The screen fade-out and the BGM fade start only when no fade is already running. The
        // update method waits for the fade-out to finish.
        if (Fade.IsFade() == false)
        {
            Fade.FadeOut(0.5f);
            GameObject bgmObj = GameObject.Find("sound_bgm_pgc");
            if (bgmObj != null)
            {
                bgmObj.GetComponent<SoundBase>().FadeOutStart(false);
            }
        }
    }
    /// <summary>
    /// 状態が「クエストに戻る」の終了時処理
    /// </summary>
    private void _ExitStateBackToQuest()
    {
        // データの削除.
        DataManager.Instance().jackpotData.Reset();
        // Runs when BACK_TO_QUEST changes to NONE. The jackpot data is saved right after its
        // Reset, so what is stored matches the reset data before the quest scene load starts.
        DataManager.Instance().jackpotData.Save();

        // クエスト画面へ戻る.
        GameLoader.LoadAsync("coinsaga");

        // BGMを消す.
        GameObject bgmObj = GameObject.Find("sound_bgm_pgc");
        // The BGM object, whose fade began in init, is destroyed here.
        if(bgmObj)
        {
            Destroy(bgmObj);
            bgmObj = null;
        }
    }
    /// <summary>
    /// 状態が「クエストに戻る」の更新処理
    /// </summary>
    private void _UpdateStateBackToQuest()
    {
        if (Fade.IsFadeOutFinish())
        {
            // Changing to NONE runs the exit method above. Since NONE has no update case, the
            // machine then stays idle until the new scene takes over.
            _ChangeState(EJackpotState.eSTATE_NONE);
        }
    }

    /// <summary>
    /// ヘッダの作成.
    /// </summary>
    private void _MakeHeader()
    {
        // 数値の格納.
        _SetNumber(JACKPOT_NUM_NAME, (int)(DataManager.Instance().jackpotData.jackpotNum * 100f));
        // Both amounts are multiplied by 100 and cut down to an int before being split into
        // digits. Example: 1234.567 becomes 123456.
        _SetNumber(SOCIAL_JACKPOT_NUM_NAME, (int)(DataManager.Instance().jackpotData.socialJackpotNum * 100f));
    }

    /// <summary>
    /// 数字の設定.
    /// </summary>
    private void _SetNumber(string fileName, int num)
    {
        for (int i = 0; i < FIGURE_NUM; i++)
        {
            // Each digit object is found by name: for i = 2 the path is fileName + "num03/num03".
            // Its sprite becomes "nums" plus the digit from Utility.GetDigitValue(num, i), so a
            // digit of 7 gives "nums7".
            UISprite numSprite = GameObject.Find(fileName + "num" + (i + 1).ToString("00") + "/num" + (i + 1).ToString("00")).GetComponent<UISprite>();
            int value = Utility.GetDigitValue(num, i);
            numSprite.spriteName = "nums" + value.ToString("D");
        }
        // 数字を消す.
        GameObject m_Object = null;
        // Hides digits from the top: a zero at index 5 hides num06 and comma2. If index 4 is also
        // zero, num05 is hidden, and if index 3 is zero too, num04 is hidden. num01 to num03
        // always stay visible, and this method only hides objects, never shows them again.
        if (Utility.GetDigitValue(num, FIGURE_NUM - 1) == 0)
        {
            m_Object = GameObject.Find(fileName + "num06");
            m_Object.SetActive(false);
            GameObject comma = GameObject.Find(fileName + "comma/comma2");
            comma.SetActive(false);
            if (Utility.GetDigitValue(num, FIGURE_NUM - 2) == 0)
            {
                m_Object = GameObject.Find(fileName + "num05");
                m_Object.SetActive(false);
                if (Utility.GetDigitValue(num, FIGURE_NUM - 3) == 0)
                {
                    m_Object = GameObject.Find(fileName + "num04");
                    m_Object.SetActive(false);
                }
            }
        }
    }
}
