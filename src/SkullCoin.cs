/*
 * Drives one skull coin through a small state machine. While counting, it keeps a numeric label
 * and a cursor over the coin, showing the blast count stored in boss data for its controllerID and
 * dropNo. At zero, it shows a red or blue glow, and after a five-second fuse that pauses during
 * boss stun, it bursts into a bomb and may add a boss attack. Callers set controllerID and dropNo
 * before Start, since everything indexes boss data with them. Each state change runs the old
 * state's exit step, then the new state's init; a vanish skill can instead end the coin after a
 * short wait.
 */
using UnityEngine;

public class SkullCoin : MonoBehaviour
{
    ////////////////////////////////////////////////
    // 定数.
    ////////////////////////////////////////////////

    // スカルオブジェクト名.
    static private readonly string COUNT_NAME = "skull_count";
    static private readonly string COUNT_NAME_BIG = "skull_count_big";
    // カーソルオブジェクト名.
    static private readonly string CURSOR_NAME = "skull_cursor";

    // カウント0になったときのエフェクト.
    static private readonly string ZERO_RED_EFFECT = "fx_skull_colorchange";
    static private readonly string ZERO_BLUE_EFFECT = "fx_skull_stuncolor";

    // カウントの最大値.
    private const int COUNT_MAX = 2;
    // データ最大値.
    private const int DATA_MAX = 3;
    // アトラス.
    private const string RED_ATLAS = "font_skull_num";
    private const string BLUE_ATLAS = "font_stun";

    // 爆弾を見せない時間.
    private const float BOMB_HIDE_TIME = 0.5f;

    // カーソルスケール.
    private const float CURSOR_BIG_SIZE = 2;

    ////////////////////////////////////////////////
    // 内部で使う列挙型.
    ////////////////////////////////////////////////
    private enum ESkullCoinState
    {
        eSTATE_NONE = -1,     // 該当無し.
        eSTATE_COUNT = 0,    // カウント.
        eSTATE_TIME,          // タイム.
        eSTATE_VANISH,      // バニッシュ.
        eSTATE_NUM,
    }

    ////////////////////////////////////////////////
    // メンバ変数.
    ////////////////////////////////////////////////

    ESkullCoinState m_State;

    /// <summary>
    /// Seconds spent in the current state; _InitState resets it and _UpdateState advances it.
    /// </summary>
    float m_Time;

    // 爆弾.
    public GameObject m_Bomb;

    // スカル.
    private GameObject m_SkullCount;
    private GameObject m_Count1;
    private GameObject m_Count2;
    private GameObject m_Count3;

    // アトラス.
    private GameObject m_RedAtlas;
    private GameObject m_BlueAtlas;

    /// <summary>
    /// Digit sprites of the count label: indexes 0 and 1 hold the two-digit display and index 2 the
    /// single digit.
    /// </summary>
    private UISprite[] m_CountSprite;

    // データマネージャ.
    private DataManager m_DataManager;

    // カウンター.
    private int m_DropNo;			// ドロップ番号.

    /// <summary>
    /// Index into bossDataList and bossCharacterList; it is -1 until a caller assigns controllerID.
    /// </summary>
    private int m_ControllerID;

    // カーソル.
    private bool m_CursorVisible;
    private GameObject m_Cursor;

    private GameObject m_RedColor;
    private ParticleSystem m_RedParticle;

    private GameObject m_BlueColor;

    // 消滅エフェクト.
    private GameObject m_VanishEffect;
    /// <summary>
    /// Index into ActiveSkillManager's vanishCoinEffect, set by SkullCoinVanish.
    /// </summary>
    private int m_VanishNo;

    // カメラ.
    private Camera m_MainCamera;
    private Camera m_2dCamera;

    // 破壊してドロップ生成する回数のプロパティ.
    public int dropNo
    {
        get
        {
            return m_DropNo;
        }
        set
        {
            m_DropNo = value;
        }

    }

    // カウントのプロパティ.
    public int count
    {
        get
        {
            // Reads straight from boss data and caches nothing, so the value is whatever the boss
            // data currently holds for this controller and drop.
            return DataManager.Instance().bossDataManager.bossDataList[m_ControllerID].GetSkullBlastCount(m_DropNo);
        }
        set
        {
            DataManager.Instance().bossDataManager.bossDataList[m_ControllerID].SetSkullBlastCount(m_DropNo, value);
        }
    }

    // コントローラーIDプロパティ.
    public int controllerID
    {
        get
        {
            return m_ControllerID;
        }
        set
        {
            m_ControllerID = value;
        }
    }

    // カーソル表示・非表示プロパティ.
    public bool cursorVisible
    {
        get
        {
            return m_CursorVisible;
        }
        set
        {
            // Unlike SetCursorVisible, this only stores the flag; an existing cursor object is not
            // shown or hidden.
            m_CursorVisible = value;
        }
    }

    public GameObject redColor
    {
        get
        {
            return m_RedColor;
        }
        set
        {
            m_RedColor = value;
        }
    }

    private void Awake()
    {
        m_State = ESkullCoinState.eSTATE_NONE;

        m_Time = 0.0f;

        m_SkullCount = null;
        m_Count1 = null;
        m_Count2 = null;
        m_Count3 = null;

        m_RedAtlas = null;
        m_BlueAtlas = null;

        m_CountSprite = new UISprite[DATA_MAX];

        // -1 marks the drop number as not yet assigned.
        m_DropNo = -1;
        m_ControllerID = -1;

        m_CursorVisible = false;
        m_Cursor = null;
        m_RedColor = null;
        m_RedParticle = null;
        m_BlueColor = null;

        m_VanishEffect = null;
        m_VanishNo = -1;

        // バトル画面以外で生成された場合は破壊する.
        if (!DataManager.Instance().questManager.isBattle)
        {
            // Outside battle, the coin removes itself as soon as it is created.
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    // Use this for initialization
    private void Start()
    {
        Transform parent = PusherManager.Instance().panelNormal;

        // The big variant is recognised only by this exact object name; the same test picks its
        // cursor scale, attack type, burst vibration and attack kind.
        if (gameObject.name == "obj_skull_coin_big")
        {
            m_SkullCount = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/VFX/" + COUNT_NAME_BIG, parent, COUNT_NAME_BIG);
        }
        else
        {
            m_SkullCount = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/VFX/" + COUNT_NAME, parent, COUNT_NAME);
        }
        // Kept hidden until the first count-state update has positioned it.
        m_SkullCount.SetActive(false);

        m_Count1 = m_SkullCount.transform.FindChild("skull_count1").gameObject;
        m_Count2= m_SkullCount.transform.FindChild("skull_count2").gameObject;
        m_Count3 = m_SkullCount.transform.FindChild("skull_count3").gameObject;

        m_CountSprite[0] = m_Count1.GetComponent<UISprite>();
        m_CountSprite[1] = m_Count2.GetComponent<UISprite>();
        m_CountSprite[2] = m_Count3.GetComponent<UISprite>();

        //アトラス.
        m_RedAtlas = GameLoader.Instance().AssetLoadObject("UI/atlas/common/font_skull_num", PusherManager.Instance().panelNormal, RED_ATLAS);
        m_RedAtlas.SetActive(true);
        m_BlueAtlas = GameLoader.Instance().AssetLoadObject("UI/atlas/common/font_stun", PusherManager.Instance().panelNormal, BLUE_ATLAS);
        m_BlueAtlas.SetActive(true);

        // スタンしていたら表示の値を青にする.
        if((BossManager.Instance() != null) && BossManager.Instance().bossCharacterList[this.controllerID].IsStun())
        {
            // A coin that appears while its boss is already stunned starts with blue digits; later
            // switches come through ChangeStunCountAtlas.
            m_Count1.GetComponent<UISprite>().atlas = m_BlueAtlas.GetComponent<UIAtlas>();
            m_Count2.GetComponent<UISprite>().atlas = m_BlueAtlas.GetComponent<UIAtlas>();
            m_Count3.GetComponent<UISprite>().atlas = m_BlueAtlas.GetComponent<UIAtlas>();
        }

        // カーソルを作成.
        m_Cursor = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/VFX/" + CURSOR_NAME, null, CURSOR_NAME);
        if(gameObject.name == "obj_skull_coin_big")
        {
            // Only the first child is enlarged, doubling x and y while z stays as loaded.
            Vector3 cursorScale = m_Cursor.transform.GetChild(0).localScale;
            cursorScale.x *= CURSOR_BIG_SIZE;
            cursorScale.y *= CURSOR_BIG_SIZE;

            m_Cursor.transform.GetChild(0).localScale = cursorScale;
        }
        // Applies any visibility set through cursorVisible or SetCursorVisible before the cursor
        // existed.
        m_Cursor.SetActive(m_CursorVisible);

        m_MainCamera = Camera.main;
        // Needs an object named Camera2D with a Camera; its orthographic size scales the label
        // position in _UpdateStateCount.
        m_2dCamera = GameObject.Find("Camera2D").GetComponent<Camera>();

        // m_State is still NONE here, so the exit step runs nothing before the count state starts.
        _ChangeState(ESkullCoinState.eSTATE_COUNT);
    }

    private void OnDestroy()
    {
        // Releases every object this coin loaded, whatever state it ended in.
        Object.Destroy(m_SkullCount);
        Object.Destroy(m_Cursor);
        Object.Destroy(m_RedColor);
        Object.Destroy(m_BlueColor);
        Object.Destroy(m_VanishEffect);

        Object.Destroy(m_RedAtlas);
        Object.Destroy(m_BlueAtlas);
    }

    // Update is called once per frame
    private void Update()
    {
        //	pause check
        if (PauseManager.IsPause(1022))
        {
            // While paused, neither the state update nor the timer advances.
            return;
        }

        _UpdateState();
    }

    // ボムの数を更新.
    public void SetBombCount()
    {
        int SkullBlastCount = DataManager.Instance().bossDataManager.bossDataList[m_ControllerID].GetSkullBlastCount(m_DropNo);
        // A negative count leaves the label as it was.
        if (SkullBlastCount < 0)
        {
            return;
        }

        // Counts of 10 or more use sprites 0 and 1 and hide sprite 2; single digits show only
        // sprite 2.
        if (SkullBlastCount >= 10)
        {
            m_Count1.SetActive(true);
            m_Count2.SetActive(true);
            m_Count3.SetActive(false);

            for (int i = 0; i < COUNT_MAX; ++i)
            {
                // For i = 0 this asks for digit position 1, and for i = 1 position 0, so sprite 0
                // gets the higher position.
                int digit = Utility.GetDigitValue(SkullBlastCount, COUNT_MAX - (i+1));

                m_CountSprite[i].spriteName = "num_" + digit;
            }
        }
        else
        {
            m_Count1.SetActive(false);
            m_Count2.SetActive(false);
            m_Count3.SetActive(true);

            m_CountSprite[2].spriteName = "num_" + SkullBlastCount;
        }
  
    }


    // ステート変更.
    private void _ChangeState(ESkullCoinState state)
    {
        //	破棄して初期化
        _ExitState();

        m_State = state;

        _InitState();
    }

    // 各ステートの初期化用関数.
    private void _InitState()
    {
        // Every state starts its fuse or wait from zero.
        m_Time = 0.0f;

        switch (m_State)
        {
            case ESkullCoinState.eSTATE_COUNT:	_InitStateCount();	break;
            case ESkullCoinState.eSTATE_TIME:	_InitStateTime();	break;
            case ESkullCoinState.eSTATE_VANISH:	_InitStateVanish();	break;
        }
    }

    // 各ステートの破棄用関数.
    private void _ExitState()
    {
        switch (m_State)
        {
            case ESkullCoinState.eSTATE_COUNT:	_ExitStateCount();	break;
            case ESkullCoinState.eSTATE_TIME:	_ExitStateTime();	break;
            case ESkullCoinState.eSTATE_VANISH:	_ExitStateVanish();	break;
        }
        // Exiting leaves the state as NONE, so a second _ExitState call has no further effect.
        m_State = ESkullCoinState.eSTATE_NONE;
    }

    // 各ステートの更新.
    private void _UpdateState()
    {
        switch (m_State)
        {
            case ESkullCoinState.eSTATE_COUNT:	_UpdateStateCount();	break;
            case ESkullCoinState.eSTATE_TIME:	_UpdateStateTime();		break;
            case ESkullCoinState.eSTATE_VANISH:	_UpdateStateVanish();	break;
        }

        // スタン中はスカルのタイマーを止める.
        if (m_State == ESkullCoinState.eSTATE_TIME && BossManager.Instance() != null && BossManager.Instance().bossCharacterList[m_ControllerID].IsStun())
        {
            // Stun freezes only the time state's fuse; the count and vanish states keep timing.
            return;
        }

        // 全ステートで加算.
        m_Time += Time.deltaTime;
    }

    //--------------ステートカウント-------------
    // ステートカウントの初期化.
    private void _InitStateCount()
    {

    }

    // ステートカウントの破棄.
    private void _ExitStateCount()
    {
        if(gameObject.name == "obj_skull_coin_big")
        {
            // Leaving the count state clears this drop's blast count in boss data, under the
            // big-skull or coin attack type chosen by object name.
            DataManager.Instance().bossDataManager.bossDataList[m_ControllerID].ClearBlastCount(BossData.EAttackType.eATTACK_TYPE_BIG_SKULL, m_DropNo);
        }
        else
        {
            DataManager.Instance().bossDataManager.bossDataList[m_ControllerID].ClearBlastCount(BossData.EAttackType.eATTACK_TYPE_COIN, m_DropNo);
        }

        // The label and cursor are only needed while counting; m_SkullCount keeps its reference
        // here.
        Object.Destroy(m_SkullCount);
        Object.Destroy(m_Cursor);
        m_Cursor = null;
    }

    // ステートカウントの更新.
    private void _UpdateStateCount()
    {
        if(m_SkullCount != null)
        {
            if(m_SkullCount.activeInHierarchy == false)
            {
                m_SkullCount.SetActive(true);
            }
        }

        Vector3 coin_position = this.transform.position;
        // Converts the coin's world position to pixels relative to the screen centre, shifts it 18
        // left and 30 up, then scales by the 2D camera's orthographic size. For example, on a
        // 1280x720 screen a coin at pixel (700, 400) becomes (60, 40), then (42, 70), and with
        // size 1 stays (42, 70).
        Vector3 screen_position = m_MainCamera.WorldToScreenPoint(coin_position);
        screen_position.x -= Screen.width / 2.0f;
        screen_position.y -= Screen.height / 2.0f;

        screen_position.x -= 18;
        screen_position.y += 30;

        screen_position *= m_2dCamera.orthographicSize;

        m_SkullCount.transform.localPosition = screen_position;

        if (m_Cursor != null)
        {
            m_Cursor.transform.position = this.transform.position;
        }

        // Refreshes the digits every frame because the count lives in boss data and can change
        // from outside.
        SetBombCount();

        // カウントが0になったらステートをタイムへ.
        if (DataManager.Instance().bossDataManager.bossDataList[m_ControllerID].GetSkullBlastCount(m_DropNo) <= 0)
        {
            // A count of zero or below is drawn first, then the coin enters the time state in the
            // same frame.
            _ChangeState(ESkullCoinState.eSTATE_TIME);
        }
    }

    //--------------ステートタイム-------------
    // ステートタイムの初期化.
    private void _InitStateTime()
    {
        // Both glows are loaded together so ChangeStunCountAtlas can switch between them during
        // the fuse.
        m_RedColor = GameLoader.Instance().AssetLoadObject("effect/prefab/"+ZERO_RED_EFFECT, null,null);
        m_BlueColor = GameLoader.Instance().AssetLoadObject("effect/prefab/"+ZERO_BLUE_EFFECT, null,null);

        // Red shows only when a BossManager exists and its boss is not stunned; otherwise blue
        // shows.
        if (BossManager.Instance() && !BossManager.Instance().bossCharacterList[m_ControllerID].IsStun())
        {
            m_RedColor.SetActive(true);
            m_BlueColor.SetActive(false);
        }
        else
        {
            m_RedColor.SetActive(false);
            m_BlueColor.SetActive(true);
        }

        if(m_RedColor)
        {
            EffectBase redEffect = m_RedColor.GetComponent<EffectBase>();
            // Keeps the red effect from destroying itself when it finishes, leaving its removal to
            // _ExitStateTime.
            redEffect.SetEndDestroy(false);
        }


        m_RedParticle = m_RedColor.GetComponent<ParticleSystem>();
        // The red particle loops at ten times speed for the whole fuse.
        m_RedParticle.loop = true;
        m_RedParticle.playbackSpeed = 10.0f;
    }

    // ステートタイムの破棄.
    private void _ExitStateTime()
    {
        Object.Destroy(m_RedColor);
        m_RedColor = null;

        Object.Destroy(m_BlueColor);
        m_BlueColor = null;

    }

    // ステートタイムの更新.
    private void _UpdateStateTime()
    {
        // Both glows follow the coin whether visible or not, so a stun switch shows the other one
        // in place.
        m_RedColor.transform.position = this.transform.position;
        m_BlueColor.transform.position = this.transform.position;

        // 画面下で消滅.
        if (this.transform.position.y >= -1 && m_Time >= 5.0f)
        {
            // Bursts once the coin is at y -1 or higher and five unstunned seconds have passed. An
            // attack is added only if the boss is not stunned at that moment, and big coins also
            // set bigSkull.
            if (BossManager.Instance() && !BossManager.Instance().bossCharacterList[m_ControllerID].IsStun())
            {
                if (gameObject.name == "obj_skull_coin_big")
                {
                    DataManager.Instance().bossDataManager.bossDataList[m_ControllerID].bigSkull = true;
                    DataManager.Instance().bossDataManager.bossDataList[m_ControllerID].AddAttackNum(true);
                }
                else
                {
                    DataManager.Instance().bossDataManager.bossDataList[m_ControllerID].AddAttackNum(false);
                }
            }

            // Bursting runs the time state's exit step, which destroys both glows.
            SkullCoinBurst(false);

            return;
        }        
    }

    //--------------ステートバニッシュ-------------
    // ステートバニッシュの初期化.
    private void _InitStateVanish()
    {

    }

    // ステートバニッシュの破棄.
    private void _ExitStateVanish()
    {
        // Reached through _ExitState from _UpdateStateVanish, or from _ChangeState or
        // SkullCoinBurst while the coin is vanishing.
        Object.Destroy(this.gameObject);
    }

    // ステートバニッシュの更新.
    private void _UpdateStateVanish()
    {
        // The vanish effect belongs to ActiveSkillManager; this coin only moves it along with
        // itself.
        ActiveSkillManager.Instance().vanishCoinEffect[m_VanishNo].transform.position = this.transform.position;

        // エフェクトの時間分待った後、自身を破棄する.
        if (m_Time >= BOMB_HIDE_TIME)
        {
            // After BOMB_HIDE_TIME, 0.5 s, exiting destroys the coin and sets the state to NONE,
            // so this update does not run again.
            _ExitState();
        }
    }

    //-------------関数-------------

    // ドクロコインの爆発.
    public void SkullCoinBurst(bool bForce = false)
    {
        // Destroy is deferred to the end of the frame, so the rest of this method still reads this
        // coin's transform and name.
        Object.Destroy(this.gameObject);

        GameObject obj;
        obj = Instantiate(m_Bomb, this.transform.position, this.transform.rotation) as GameObject;

        if (bForce == true)
        {
            // A forced burst's bomb ignores the pause mask 256 and causes no table vibration, even
            // for a big coin.
            obj.GetComponent<EffectBase>().SetPauseIgnore(256);
        }
        else if (gameObject.name == "obj_skull_coin_big")
        {
            // Needs an object named table with a TableManager.
            TableManager tableManage = GameObject.Find("table").GetComponent<TableManager>();
            tableManage.StartVibrate();
        }

        // Runs the current state's exit step; bursting straight from the count state, for example,
        // clears the blast count.
        _ExitState();
    }

    // ドクロコインのバニッシュ.
    public void SkullCoinVanish(int no)
    {
        // Changing state runs the current exit step first, so a coin still counting has its blast
        // count cleared and its label and cursor destroyed; check IsSkullCoinVanishEnable before
        // calling.
        m_VanishNo = no;
        _ChangeState(ESkullCoinState.eSTATE_VANISH);
    }

    // 本コインがバニッシュ可能な状態かどうか.
    public bool IsSkullCoinVanishEnable()
    {
        // Only counting or fuse coins can vanish; a coin that is already vanishing or has exited
        // cannot.
        return ((m_State == ESkullCoinState.eSTATE_COUNT) || (m_State == ESkullCoinState.eSTATE_TIME));
    }

    // カーソル表示非表示.
    public void SetCursorVisible(bool visible)
    {
        // The flag is kept even with no cursor so Start can apply it later.
        m_CursorVisible = visible;

        if (m_Cursor != null)
        {
            m_Cursor.SetActive(visible);
        }
    }

    // スタン関連でカウントの色を変更.
    public void ChangeStunCountAtlas(bool change)
    {
        if(change)
        {
            // Each part is checked because the digits exist only after Start and the glows only
            // during the time state; missing parts are skipped.
            if(m_Count1 != null && m_Count2 != null && m_Count3 != null && m_BlueAtlas != null)
            {
                m_Count1.GetComponent<UISprite>().atlas = m_BlueAtlas.GetComponent<UIAtlas>();
                m_Count2.GetComponent<UISprite>().atlas = m_BlueAtlas.GetComponent<UIAtlas>();
                m_Count3.GetComponent<UISprite>().atlas = m_BlueAtlas.GetComponent<UIAtlas>();
            }

            if(m_RedColor != null && m_BlueColor != null)
            {
                m_RedColor.SetActive(false);
                m_BlueColor.SetActive(true);
            }
        }
        else
        {
            if(m_Count1 != null && m_Count2 != null && m_Count3 != null && m_RedAtlas != null)
            {
                m_Count1.GetComponent<UISprite>().atlas = m_RedAtlas.GetComponent<UIAtlas>();
                m_Count2.GetComponent<UISprite>().atlas = m_RedAtlas.GetComponent<UIAtlas>();
                m_Count3.GetComponent<UISprite>().atlas = m_RedAtlas.GetComponent<UIAtlas>();
            }

            if(m_RedColor != null && m_BlueColor != null)
            {
                m_RedColor.SetActive(true);
                m_BlueColor.SetActive(false);
            }
        }
    }
}
