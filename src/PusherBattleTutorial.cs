/*
 * Runs the scripted tutorial battle as a fixed, linear state machine. The constructor prepares
 * player data and finds the popup panel, Init hides some scene buttons, and Start enters the first
 * step; Update must then be called every frame. Each step has an init, an exit and an update
 * handler, reached through three parallel switches, and _ChangeState always runs the old step's
 * exit before the new step's init. A step advances when a window animation stops, on a Fire1 press
 * after the page has shown for 0.6 s, after a timer, when a dropped coin first hits, or when
 * outside code sets isGoNextState, coin or isPressCheck. Windows are loaded under one popup panel
 * and freed or hidden in exit handlers, while PauseManager pauses the game during reading and
 * releases it when the player has to act.
 */
using UnityEngine;

///////////////////////////////////////////////////////////////////////////////
//! @brief バトルチュートリアルクラス.
///////////////////////////////////////////////////////////////////////////////
public class PusherBattleTutorial
{
    #region Enum
    /// <summary>
    /// States in the order the tutorial runs them. Every update handler that changes state moves to
    /// the value declared right after its own, from eSTATE_COIN_WINDOW_POP_IN through to
    /// eSTATE_BATTLE, with no branches and no step reached twice. To add a step, insert a value
    /// here, add a case to all three switches with its init, exit and update handlers, and point
    /// the previous step's update at the new value.
    /// </summary>
    public enum ETutorialBattleState
    {
        /// <summary>
        /// Held before Start and, briefly, between _ExitState and the assignment in _ChangeState.
        /// None of the three switches has a case for it, so while it is current an Update call only
        /// advances m_Time.
        /// </summary>
        eSTATE_NONE = -1,                           //!< ステート：NONE.
        /// <summary>
        /// Most steps come in groups: a POP_IN step loads or shows a window and plays its scale_in
        /// clip, one or more TEXT steps wait for a Fire1 press, and a POP_OUT step plays scale_out
        /// and then destroys or hides the window in its exit handler.
        /// </summary>
        eSTATE_COIN_WINDOW_POP_IN = 0,              //!< ステート：コイン窓ポップイン.
        eSTATE_COIN_TEXT1,                          //!< ステート：コインテキスト１枚目.
        eSTATE_COIN_TEXT2,                          //!< ステート：コインテキスト２枚目.
        eSTATE_COIN_WINDOW_POP_OUT,                 //!< ステート：コイン窓ポップアウト.
        /// <summary>
        /// Six steps end only when outside code sets isGoNextState: COIN_SHOOT_WAIT,
        /// COIN_ATTACK_WAIT, SKILL_USE_WAIT, SKILL_FIN_WAIT, HP1_BOSS_ATTACK and
        /// HP1_CHANGE_CHARACTER. COIN_LAND_WAIT and SKULL_COIN_DROP instead end on the first hit
        /// reported by the DropObject of m_Coin.
        /// </summary>
        eSTATE_COIN_SHOOT_WAIT,                     //!< ステート：コインを打つまで待機.
        eSTATE_COIN_LAND_WAIT,                      //!< ステート：コインが置かれるまで待機.
        eSTATE_COIN_RESULT_WINDOW_POP_IN,           //!< ステート：コインダメージ解説窓ポップイン.
        eSTATE_COIN_RESULT_TEXT1,                   //!< ステート：コインダメージ解説テキスト１枚目.
        eSTATE_COIN_DROP_FRONT_TEXT1,               //!< ステート：コイン正面ドロップテキスト.
        eSTATE_COIN_DROP_SIDE_TEXT1,                //!< ステート：コイン側面ドロップテキスト１枚目.
        eSTATE_COIN_DROP_SIDE_TEXT2,                //!< ステート：コイン側面ドロップテキスト２枚目.
        eSTATE_COIN_DROP_WINDOW_POP_OUT,            //!< ステート：コイン窓ポップアウト.
        eSTATE_COIN_ATTACK_WAIT,                    //!< ステート：コイン攻撃待機.
        eSTATE_COIN_ATTACK_WINDOW_POP_IN,           //!< ステート：コインダメージ解説窓ポップイン.
        eSTATE_COIN_ATTACK_TEXT1,                   //!< ステート：コインダメージ解説１.
        eSTATE_COIN_ATTACK_TEXT2,                   //!< ステート：コインダメージ解説２.
        eSTATE_COIN_ATTACK_TEXT3,                   //!< ステート：コインダメージ解説３.
        eSTATE_COIN_ATTACK_TEXT4,                   //!< ステート：コインダメージ解説４.
        eSTATE_COIN_ATTACK_WINDOW_POP_OUT,          //!< ステート：コインダメージ解説窓ポップアウト.
        eSTATE_SLOT_TEXT_WINDOW_POP_IN,             //!< ステート：ポット解説窓ポップイン.
        eSTATE_SLOT_TEXT1,                          //!< ステート：ポット解説テキスト１.
        eSTATE_SLOT_TEXT2,                          //!< ステート：ポット解説テキスト２.
        eSTATE_SLOT_TEXT3,                          //!< ステート：ポット解説テキスト３.
        eSTATE_SLOT_TEXT4,                          //!< ステート：ポット解説テキスト４.
        eSTATE_SLOT_TEXT_WINDOW_POP_OUT,            //!< ステート：ポット解説窓ポップアウト.
        eSTATE_SLOT_REEL_WINDOW_POP_IN,             //!< ステート：リール解説窓ポップイン.
        eSTATE_SLOT_REEL1,                          //!< ステート：リール解説.
        eSTATE_SLOT_REEL_WINDOW_POP_OUT,            //!< ステート：リール解説窓ポップアウト.
        eSTATE_SLOT_OBJECT1_POP_IN,                 //!< ステート：ポットのリール解説窓ポップイン.
        eSTATE_SLOT_OBJECT1,                        //!< ステート：ポットのリール解説.
        eSTATE_SLOT_OBJECT1_POP_OUT,                //!< ステート：ポットのリール解説窓ポップアウト.
        eSTATE_SLOT_OBJECT2_POP_IN,                 //!< ステート：リール出現解説窓ポップイン.
        eSTATE_SLOT_OBJECT2,                        //!< ステート：リール出現解説.
        eSTATE_SLOT_OBJECT2_POP_OUT,                //!< ステート：リール出現解説窓ポップアウト.
        eSTATE_CHAIN1_POP_IN,                       //!< ステート：チェイン解説窓ポップイン.
        eSTATE_CHAIN1_TEXT1,                        //!< ステート：チェイン解説テキスト1枚目.
        eSTATE_CHAIN1_TEXT2,                        //!< ステート：チェイン解説テキスト2枚目.
        eSTATE_CHAIN1_POP_OUT,                      //!< ステート：チェイン解説窓ポップアウト.
        eSTATE_CHAIN2_POP_IN,                       //!< ステート：チェイン解説窓2ポップイン.
        eSTATE_CHAIN2_TEXT1,                        //!< ステート：チェイン解説テキスト2枚目.
        eSTATE_CHAIN2_POP_OUT,                      //!< ステート：チェイン解説窓2ポップアウト.
        eSTATE_SKILL1_POP_IN,                       //!< ステート：ポット解説窓ポップイン.
        eSTATE_SKILL1_TEXT1,                        //!< ステート：ポット解説テキスト1.
        eSTATE_SKILL1_POP_OUT,                      //!< ステート：ポット解説窓ポップアウト.
        eSTATE_SKILL2_POP_IN,                       //!< ステート：スキル解説窓ポップイン.
        eSTATE_SKILL2_TEXT1,                        //!< ステート：スキル指差し開始の解説1.
        eSTATE_SKILL2_POP_OUT,
        eSTATE_SKILL3_POP_IN,                       //!< ステート：スキル解説窓ポップイン.
        eSTATE_SKILL3_TEXT1,                        //!< ステート：スキル指差ししてくださいの解説1.
        eSTATE_SKILL3_POP_OUT,                      //!< ステート：スキル解説窓ポップアウト.
        /// <summary>
        /// These four steps bracket the player's first skill use. WAIT_IN fades in a dark
        /// background and a prompt, WAIT waits for isGoNextState while reflecting isPressCheck,
        /// WAIT_OUT fades both away, and FIN_WAIT waits for a second isGoNextState.
        /// </summary>
        eSTATE_SKILL_USE_WAIT_IN,                   //!< ステート：スキル開始まで待機イン.
        eSTATE_SKILL_USE_WAIT,                      //!< ステート：スキル開始まで待機.
        eSTATE_SKILL_USE_WAIT_OUT,                  //!< ステート：スキル開始まで待機アウト.
        eSTATE_SKILL_FIN_WAIT,                      //!< ステート：スキル終了まで待機.
        eSTATE_SKILL4_POP_IN,                       //!< ステート：スキル解説窓ポップイン.
        eSTATE_SKILL4_TEXT1,                        //!< ステート：スキル指差し開始の解説1.
        eSTATE_SKILL4_POP_OUT,
        eSTATE_SKULL_COIN_DROP_POP_IN,              //!< ステート：ドクロ落とすコインドロップ窓ポップイン.
        eSTATE_SKULL_COIN_DROP_TEXT1,               //!< ステート：ドクロコインドロップテキスト１枚目.
        eSTATE_SKULL_COIN_DROP_POP_OUT,             //!< ステート：ドクロ落とすコインドロップ窓ポップアウト.
        /// <summary>
        /// SKULL_COIN_DROP drops a coin from code and waits for its first hit. SKULL_COIN_WAIT then
        /// waits about one second of m_Time before the skull coin windows open.
        /// </summary>
        eSTATE_SKULL_COIN_DROP,                     //!< ステート：ドクロコインドロップ.
        eSTATE_SKULL_COIN_WAIT,                     //!< ステート：ドクロコインをおいてから解説まで少し待機.
        eSTATE_SKULL_COIN1_POP_IN,                  //!< ステート：ドクロコインの説明ポップイン.
        eSTATE_SKULL_COIN1_TEXT1,                   //!< ステート：ドクロコイン解説１.
        eSTATE_SKULL_COIN1_POP_OUT,                 //!< ステート：ドクロコインの説明ポップアウト.
        eSTATE_SKULL_COIN2_POP_IN,                  //!< ステート：ドクロコイン２の説明ポップイン.
        eSTATE_SKULL_COIN2_TEXT1,                   //!< ステート：ドクロコイン解説２.
        eSTATE_SKULL_COIN2_POP_OUT,                 //!< ステート：ドクロコイン２の説明ポップアウト.
        eSTATE_SKULL_COIN3_POP_IN,                  //!< ステート：ドクロコイン３の説明ポップイン.
        eSTATE_SKULL_COIN3_TEXT1,                   //!< ステート：ドクロコイン解説３.
        eSTATE_SKULL_COIN3_POP_OUT,                 //!< ステート：ドクロコイン３の説明ポップアウト.      
        /// <summary>
        /// The HP steps load the tutorial_m3_1 window three separate times, at HP1_POP_IN,
        /// HP1_TEXT2_POP_IN and HP1_TEXT3_POP_IN. Between those loads, HP1_BOSS_ATTACK and
        /// HP1_CHANGE_CHARACTER wait for outside code.
        /// </summary>
        eSTATE_HP1_POP_IN,                          //!< ステート：HP１解説ポップイン.
        eSTATE_HP1_TEXT1,                           //!< ステート：HP１テキスト１.
        eSTATE_HP1_TEXT1_POP_OUT,                   //!< ステート：HP１テキスト１ポップアウト.
        eSTATE_HP1_BOSS_ATTACK,                     //!< ステート：HP１テキスト２ボス攻撃.
        eSTATE_HP1_TEXT2_POP_IN,                    //!< ステート：HP１テキスト２ポップイン.
        eSTATE_HP1_TEXT2,                           //!< ステート：HP１テキスト２（１アクション後）.
        eSTATE_HP1_TEXT2_POP_OUT,                   //!< ステート：HP１テキスト２ポップアウト.
        eSTATE_HP1_CHANGE_CHARACTER,                //!< ステート：キャラ入れ替え.
        eSTATE_HP1_TEXT3_POP_IN,                    //!< ステート：HP１テキスト３ポップイン.
        eSTATE_HP1_TEXT3,                           //!< ステート：HP１テキスト３（１アクション後）.
        eSTATE_HP1_TEXT4,                           //!< ステート：HP１テキスト４.
        eSTATE_HP1_TEXT5,                           //!< ステート：HP１テキスト５.
        eSTATE_HP1_POP_OUT,                         //!< ステート：HP１テキストポップアウト.
        /// <summary>
        /// Final step. Its update handler is empty and nothing in this class leaves it, so once the
        /// tutorial reaches this step it stays here with the game unpaused and skull coin drops
        /// enabled.
        /// </summary>
        eSTATE_BATTLE,                              //!< ステート：バトル中.
        eSTATE_NUM
    }
    #endregion

    #region Const
    //! バトル用カードID
    public static readonly int[] BATTLE_CARD_IDS = 
    {
        101802,
        100203,
        102302,
        100501,
        102502,
        109203,
        110803,
    };
    /// <summary>
    /// Folder prefix for every tutorial prefab loaded in this class. Each load through GameLoader
    /// appends a prefab name, such as tutorial_d1_d6 or tutorial_m3_1, and parents the result under
    /// m_PopupPanel.
    /// </summary>
    const string PREFAB_PATH = "UI/prefab/parts/tutorial/";
    /// <summary>
    /// Sound key for the attention sign. Each PlaySound call stores its result in m_SoundSign, and
    /// a particular exit handler later stops and destroys it, sometimes several steps later.
    /// </summary>
    const string SE_TUTORIAL_SIGN   = "sound_se_tutorial_sign";
    #endregion

    /// <summary>
    /// Current step. Change it only through _ChangeState so that the old step's exit handler and
    /// the new step's init handler both run.
    /// </summary>
    ETutorialBattleState    m_State;            //!< ステート
    /// <summary>
    /// Seconds since the current step began. _InitState sets it to 0 and _UpdateState adds
    /// Time.deltaTime after each step update, so the frame that performs a transition already adds
    /// one delta to the new step's clock.
    /// </summary>
    float                   m_Time;             //!< ステート開始時間
    /// <summary>
    /// Parent for every loaded tutorial window. It is found by name in the constructor, so
    /// ui_pusher_popup must exist and be active in the scene before this object is created.
    /// </summary>
    Transform               m_PopupPanel;       //!< ポップアップ用のパネル
    /// <summary>
    /// Coin tutorial screen, alive from eSTATE_COIN_WINDOW_POP_IN until the exit of
    /// eSTATE_COIN_ATTACK_WINDOW_POP_OUT. The coin steps in between switch its touch arrow, drop
    /// areas and combo readout on and off.
    /// </summary>
    GameObject              m_CoinShootObj;     //!< コインチュートリアル画面
    /// <summary>
    /// Holds both chain windows, m1_45 and m1_6, from eSTATE_CHAIN1_POP_IN until the exit of
    /// eSTATE_CHAIN2_POP_OUT. The first window is hidden, not destroyed, because the second window
    /// lives in the same prefab.
    /// </summary>
    GameObject              m_ChainObj;         //!< チェインチュートリアル画面
    /// <summary>
    /// In this class it holds only the window for the three SKULL_COIN_DROP popup steps, loaded
    /// from tutorial_d3_7_13. That window is destroyed before the coin is dropped.
    /// </summary>
    GameObject              m_AttackObj;        //!< 攻撃チュートリアル画面
    /// <summary>
    /// Slot text window from tutorial_m1. Four pages are shown in its one label before the window
    /// is destroyed.
    /// </summary>
    GameObject              m_SlotTextObj;      //!< スロット説明文
    /// <summary>
    /// Reel window from tutorial_m1_1. Code sets no label text on it.
    /// </summary>
    GameObject              m_SlotReelObj;      //!< スロットリール文
    /// <summary>
    /// Window from tutorial_m1_2. It is shown for one page and destroyed on the exit of its pop-out
    /// step.
    /// </summary>
    GameObject              m_SlotObjectObj1;   //!< ポットの解説文書
    /// <summary>
    /// Window from tutorial_m1_3. It is the last slot window; the chain section starts after it is
    /// destroyed.
    /// </summary>
    GameObject              m_SlotObjectObj2;   //!< ポットの解説文章
    /// <summary>
    /// Loaded twice from tutorial_d3_7_13. The first copy carries the coin result, drop and combo
    /// texts; the second carries the first skill text. Each copy is destroyed on the exit of its
    /// own POP_OUT step.
    /// </summary>
    GameObject              m_SkillObj1;        //!< スキル説明
    /// <summary>
    /// Skill window from tutorial_m2. It lives only through the three SKILL2 steps.
    /// </summary>
    GameObject              m_SkillObj2;        //!< スキル説明
    /// <summary>
    /// Loaded twice from tutorial_m2_2: once for the SKILL3 popup and again, after that copy is
    /// destroyed, for the skill-use wait, where its label follows m_PressCheck every frame.
    /// </summary>
    GameObject              m_SkillObj3;        //!< スキル説明
    /// <summary>
    /// Another copy of tutorial_d3_7_13, used for the closing skill text after the skill has
    /// finished.
    /// </summary>
    GameObject              m_SkillObj4;        //!< スキル説明
    /// <summary>
    /// Dark fade background from tutorial_m2_3, present only from eSTATE_SKILL_USE_WAIT_IN to the
    /// exit of eSTATE_SKILL_USE_WAIT_OUT. The background's two TweenColorObneren components are
    /// read by index, fade-in first and fade-out second.
    /// </summary>
    GameObject              m_SkillBlackBack;   //!< スキル演出黒背景
    /// <summary>
    /// Shared by two prefabs in turn. It first holds the three-window tutorial_m3 for the skull
    /// coin texts, then tutorial_m3_1, which is loaded three separate times for the HP texts. Each
    /// copy is destroyed before the next load.
    /// </summary>
    GameObject              m_SkullCoinObj;     //!< ドクロ説明
    /// <summary>
    /// Outside code sets this through isGoNextState to end the wait steps. Those steps clear it
    /// when they begin, and the shoot wait clears it when it ends, so a value left over from one
    /// wait cannot end the next.
    /// </summary>
    bool                    m_IsGoNextState;    //!< 待機から次ステートへ移るかフラグ
    /// <summary>
    /// Drop object whose DropObject.isFirstHit ends the land wait and the skull coin drop. Outside
    /// code assigns the player's shot coin through the coin setter; _InitStateSkullCoinDrop
    /// replaces it with the skull coin.
    /// </summary>
    GameObject              m_Coin;             //!< コインドロップのコイン
    GameObject              m_PotManager;       //!< ポットマネージャー
    /// <summary>
    /// Outside code sets this through isPressCheck. During eSTATE_SKILL_USE_WAIT it chooses, every
    /// frame, which text appears and whether skill_sigh_a is shown.
    /// </summary>
    bool                    m_PressCheck;       //!< スキルボタンおしたかチェック
    /// <summary>
    /// The object returned by the latest SoundCommon.PlaySound call. Exit handlers destroy it
    /// without setting the field to null, but Unity's == treats a destroyed object as null, and the
    /// combo text step depends on that.
    /// </summary>
    GameObject              m_SoundSign;        //!< サウンドオブジェクト
    #region Property
    /// <summary>
    /// Lets outside code read the current step. It reads eSTATE_NONE until Start runs.
    /// </summary>
    public ETutorialBattleState state { get { return m_State; } }   //!< ステート取得用プロパティ.
    /// <summary>
    /// Outside code sets this to true when the awaited game event happens. Only the update handlers
    /// of the six wait steps read it, so a value set at any other time lasts only until the next
    /// wait step clears it.
    /// </summary>
    public bool isGoNextState { get { return m_IsGoNextState; } set { m_IsGoNextState = value; } }
    /// <summary>
    /// Write-only. Assign the shot coin before eSTATE_COIN_LAND_WAIT begins, because that step's
    /// update calls GetComponent on m_Coin every frame.
    /// </summary>
    public GameObject coin { set { m_Coin = value; } }
    /// <summary>
    /// Outside code reads and writes this; only eSTATE_SKILL_USE_WAIT uses it.
    /// </summary>
    public bool isPressCheck { get { return m_PressCheck; } set { m_PressCheck = value; } }
    #endregion


    //! コンストラクタ.
    public PusherBattleTutorial()
    {
        // Prepares the player's quest data for the tutorial battle. Quest parameters are reset,
        // then, for each of the seven entries in BATTLE_CARD_IDS, active slot cnt is given
        // position type cnt. Slot 0 therefore gets position value 0 and slot 6 gets value 6; the
        // array's length is the only part of it this class reads.
        PlayerData data = DataManager.Instance().playerData;
        data.ResetQuestParam();
        for (int cnt = 0; cnt < PusherBattleTutorial.BATTLE_CARD_IDS.Length; cnt++)
        {
            data.activeCardPosition[cnt] = (DeckData.EPositionType)cnt;
        }
        // Starting in eSTATE_NONE means Update only counts time until Start enters the first step.
        m_State = ETutorialBattleState.eSTATE_NONE;
        m_Time = 0.0f;
        // GameObject.Find returns only active objects, so the popup panel must be active when this
        // object is constructed. Every window loaded later is parented under it.
        m_PopupPanel = GameObject.Find("ui_pusher_popup").transform;
        // All window, sound and coin references start empty. Each is filled by the init handler of
        // the step that first shows it, and most are set back to null in the exit handler that
        // destroys them.
        m_CoinShootObj = null;
        m_ChainObj = null;
        m_AttackObj = null;
        m_SlotTextObj = null;
        m_SlotReelObj = null;
        m_SlotObjectObj1 = null;
        m_SlotObjectObj2 = null;
        m_SkillObj1 = null;
        m_SkillObj2 = null;
        m_SkillObj3 = null;
        m_SkillObj4 = null;
        m_SkillBlackBack = null;
        m_SkullCoinObj = null;
        m_SoundSign = null;
        m_IsGoNextState = false;
        m_Coin = null;
        m_PressCheck = false;
    }
    //! デストラクタ.
    ~PusherBattleTutorial()
    {
    }


    //! 初期化.
    public void Init()
    {
        //! 特定のボタンを消す処理
        GameObject obj = GameObject.Find("Button_item");
        // Hides three scene buttons for the rest of the tutorial. Each is found by name and used
        // without a null check, so each must exist and be active when Init runs.
        obj.SetActive(false);
        obj = GameObject.Find("Button_shop");
        obj.SetActive(false);
        obj = GameObject.Find("menu_button");
        obj.SetActive(false);

        // Switches the marquee component on clip_panel to its eMODE_TUTORIAL_BOSS mode.
        MarqueeText text = GameObject.Find("clip_panel").GetComponent<MarqueeText>();
        text.SetMode(MarqueeText.EMarqueeTextMode.eMODE_TUTORIAL_BOSS);
    }

    //! 更新.
    public void Update()
    {
        // The owner should call this once per frame. All progress, including the 0.6 s page gate
        // and the one-second skull coin wait, depends on these calls, because m_Time grows only
        // inside _UpdateState.
        _UpdateState();
    }

    //! コイン演出開始
    public void Start()
    {
        // Marks the global tutorial manager as being in its battle phase before the first window
        // appears.
        DataManager.Instance().tutorialManager.state = TutorialManager.ETutorialState.eSTATE_BATTLE;

        // Skull coin drops stay off for the whole scripted sequence. _InitStateBattle turns them
        // back on when the tutorial reaches eSTATE_BATTLE.
        DropBoxObject.Instance().isDropSkullCoin = false;   //ドクロコインの敵が落とすかどうか
        // Enters the first step. From here each step chains to the next on its own.
        _ChangeState(ETutorialBattleState.eSTATE_COIN_WINDOW_POP_IN);
    }

    #region private methods
    //! ステート遷移.
    void _ChangeState(ETutorialBattleState state)
    {
        // 現在のステート終了処理
        _ExitState();

        // The order matters. _ExitState runs while m_State still names the old step and then sets
        // it to eSTATE_NONE, and the new value is stored before _InitState dispatches on it. Calls
        // come from inside update handlers, and each of those handlers returns right after calling
        // this, so no old-step code runs once the new step is active.
        m_State = state;

        // 新しいステートの開始時処理
        _InitState();
    }
    //! ステート初期化処理.
    void _InitState()
    {
        // The step clock is reset before the new step's init handler runs, so every page gate and
        // timer measures from this transition.
        m_Time = 0.0f;

        switch (m_State)
        {
        // Each case only forwards to its init handler. A value missing from this switch would
        // enter with no setup, and its update handler would then read windows that were never
        // loaded.
        case ETutorialBattleState.eSTATE_COIN_WINDOW_POP_IN:            //!< ステート：コイン窓ポップイン.
            _InitStateCoinWindowPopIn();
            break;
        case ETutorialBattleState.eSTATE_COIN_TEXT1:                    //!< ステート：コインテキスト１枚目.
            _InitStateCoinText1();
            break;
        case ETutorialBattleState.eSTATE_COIN_TEXT2:                    //!< ステート：コインテキスト2枚目.
            _InitStateCoinText2();
            break;
        case ETutorialBattleState.eSTATE_COIN_WINDOW_POP_OUT:           //!< ステート：コイン窓ポップアウト.
            _InitStateCoinWindowPopOut();
            break;
        case ETutorialBattleState.eSTATE_COIN_SHOOT_WAIT:               //!< ステート：コインを打つまで待機.
            _InitStateCoinShootWait();
            break;
        case ETutorialBattleState.eSTATE_COIN_LAND_WAIT:                //!< ステート：コインを打って着弾するまで待機.
            _InitStateCoinLandWait();
            break;
        case ETutorialBattleState.eSTATE_COIN_RESULT_WINDOW_POP_IN:     //!< ステート：コイン結果窓ポップイン.
            _InitStateCoinResultWindowPopIn();
            break;
        case ETutorialBattleState.eSTATE_COIN_RESULT_TEXT1:             //!< ステート：コインリザルトテキスト1.
            _InitStateCoinResultText1();
            break;
        case ETutorialBattleState.eSTATE_COIN_DROP_FRONT_TEXT1:         //!< ステート：コイン正面ドロップテキスト１.
            _InitStateCoinDropFrontText1();
            break;
        case ETutorialBattleState.eSTATE_COIN_DROP_SIDE_TEXT1:          //!< ステート：コイン側面ドロップテキスト１.
            _InitStateCoinDropSideText1();
            break;
        case ETutorialBattleState.eSTATE_COIN_DROP_SIDE_TEXT2:          //!< ステート：コイン側面ドロップテキスト２.
            _InitStateCoinDropSideText2();
            break;
        case ETutorialBattleState.eSTATE_COIN_DROP_WINDOW_POP_OUT:      //!< ステート：コイン結果窓ポップアウト.
            _InitStateCoinDropWindowPopOut();
            break;
        case ETutorialBattleState.eSTATE_COIN_ATTACK_WAIT:              //!< ステート：コインを扱った攻撃まで待機.
            _InitStateCoinAttackWait();
            break;
        case ETutorialBattleState.eSTATE_COIN_ATTACK_WINDOW_POP_IN:     //!< ステート：コインダメージ解説窓ポップイン.
            _InitStateCoinAttackWindowPopIn();
            break;
        case ETutorialBattleState.eSTATE_COIN_ATTACK_TEXT1:             //!< ステート：コインダメージ解説１.
            _InitStateCoinAttackText1();
            break;
        case ETutorialBattleState.eSTATE_COIN_ATTACK_TEXT2:             //!< ステート：コインダメージ解説２.
            _InitStateCoinAttackText2();
            break;
        case ETutorialBattleState.eSTATE_COIN_ATTACK_TEXT3:             //!< ステート：コインダメージ解説３.
            _InitStateCoinAttackText3();
            break;
        case ETutorialBattleState.eSTATE_COIN_ATTACK_TEXT4:             //!< ステート：コインダメージ解説４.
            _InitStateCoinAttackText4();
            break;
        case ETutorialBattleState.eSTATE_COIN_ATTACK_WINDOW_POP_OUT:    //!< ステート：コインダメージ解説窓ポップアウト.
            _InitStateCoinAttackWindowPopOut();
            break;
        case ETutorialBattleState.eSTATE_SLOT_TEXT_WINDOW_POP_IN:       //!< ステート：ポット解説窓ポップイン.
            _InitStateSlotTextWindowPopIn();
            break;
        case ETutorialBattleState.eSTATE_SLOT_TEXT1:                    //!< ステート：ポット解説テキスト１.
            _InitStateSlotText1();
            break;
        case ETutorialBattleState.eSTATE_SLOT_TEXT2:                    //!< ステート：ポット解説テキスト２.
            _InitStateSlotText2();
            break;
        case ETutorialBattleState.eSTATE_SLOT_TEXT3:                    //!< ステート：ポット解説テキスト３.
            _InitStateSlotText3();
            break;
        case ETutorialBattleState.eSTATE_SLOT_TEXT4:                    //!< ステート：ポット解説テキスト４.
            _InitStateSlotText4();
            break;
        case ETutorialBattleState.eSTATE_SLOT_TEXT_WINDOW_POP_OUT:      //!< ステート：ポット解説窓ポップアウト.
            _InitStateSlotTextWindowPopOut();
            break;
        case ETutorialBattleState.eSTATE_SLOT_REEL_WINDOW_POP_IN:       //!< ステート：リール解説窓ポップイン.
            _InitStateSlotReelWindowPopIn();
            break;
        case ETutorialBattleState.eSTATE_SLOT_REEL1:                    //!< ステート：リール解説.
            _InitStateSlotReel1();
            break;
        case ETutorialBattleState.eSTATE_SLOT_REEL_WINDOW_POP_OUT:      //!< ステート：リール解説窓ポップアウト.
            _InitStateSlotReelWindowPopOut();
            break;
        case ETutorialBattleState.eSTATE_SLOT_OBJECT1_POP_IN:           //!< ステート：ポットのリール解説窓ポップイン.
            _InitStateSlotObject1PopIn();
            break;
        case ETutorialBattleState.eSTATE_SLOT_OBJECT1:                  //!< ステート：ポットのリール解説.
            _InitStateSlotObject1();
            break;
        case ETutorialBattleState.eSTATE_SLOT_OBJECT1_POP_OUT:          //!< ステート：ポットのリール解説窓ポップアウト.
            _InitStateSlotObject1PopOut();
            break;
        case ETutorialBattleState.eSTATE_SLOT_OBJECT2_POP_IN:           //!< ステート：リール出現解説窓ポップイン.
            _InitStateSlotObject2PopIn();
            break;
        case ETutorialBattleState.eSTATE_SLOT_OBJECT2:                  //!< ステート：リール出現解説.
            _InitStateSlotObject2();
            break;
        case ETutorialBattleState.eSTATE_SLOT_OBJECT2_POP_OUT:          //!< ステート：リール出現解説窓ポップアウト.
            _InitStateSlotObject2PopOut();
            break;
        case ETutorialBattleState.eSTATE_CHAIN1_POP_IN:                 //!< ステート：チェイン解説1窓ポップイン.
            _InitStateChain1PopIn();
            break;
        case ETutorialBattleState.eSTATE_CHAIN1_TEXT1:                  //!< ステート：チェイン解説テキスト1.
            _InitStateChain1Text1();
            break;
        case ETutorialBattleState.eSTATE_CHAIN1_TEXT2:                  //!< ステート：チェイン解説テキスト2.
            _InitStateChain1Text2();
            break;
        case ETutorialBattleState.eSTATE_CHAIN1_POP_OUT:                //!< ステート：チェイン解説窓ポップアウト.
            _InitStateChain1PopOut();
            break;
        case ETutorialBattleState.eSTATE_CHAIN2_POP_IN:                 //!< ステート：チェイン解説2窓ポップイン.
            _InitStateChain2PopIn();
            break;
        case ETutorialBattleState.eSTATE_CHAIN2_TEXT1:                  //!< ステート：チェイン解説テキスト2.
            _InitStateChain2Text1();
            break;
        case ETutorialBattleState.eSTATE_CHAIN2_POP_OUT:                //!< ステート：チェイン解説2窓ポップアウト.
            _InitStateChain2PopOut();
            break;
        case ETutorialBattleState.eSTATE_SKILL1_POP_IN:                 //!< ステート：スキル解説1窓ポップイン.
            _InitStateSkill1PopIn();
            break;
        case ETutorialBattleState.eSTATE_SKILL1_TEXT1:                  //!< ステート：スキル解説テキスト1.
            _InitStateSkill1Text1();
            break;
        case ETutorialBattleState.eSTATE_SKILL1_POP_OUT:                //!< ステート：スキル解説窓ポップアウト.
            _InitStateSkill1PopOut();
            break;
        case ETutorialBattleState.eSTATE_SKILL2_POP_IN:                 //!<  ステート：スキル指差し開始の解説1の窓ポップイン.
            _InitStateSkill2PopIn();
            break;
        case ETutorialBattleState.eSTATE_SKILL2_TEXT1:                  //!< ステート：スキル指差し開始の解説1.
            _InitStateSkill2Text1();
            break;
        case ETutorialBattleState.eSTATE_SKILL2_POP_OUT:                //!< ステート：スキル指差し開始の解説1窓ポップアウト.
            _InitStateSkill2PopOut();
            break;
        case ETutorialBattleState.eSTATE_SKILL3_POP_IN:                 //!<  ステート：スキル指差ししてくださいの解説1の窓ポップイン.
            _InitStateSkill3PopIn();
            break;
        case ETutorialBattleState.eSTATE_SKILL3_TEXT1:                  //!< ステート：スキル指差ししてくださいの解説1.
            _InitStateSkill3Text1();
            break;
        case ETutorialBattleState.eSTATE_SKILL3_POP_OUT:                //!< ステート：スキル指差ししてくださいの解説1窓ポップアウト.
            _InitStateSkill3PopOut();
            break;
        case ETutorialBattleState.eSTATE_SKILL_USE_WAIT_IN:             //!< ステート：スキル開始まで待機インアニメーション.
            _InitStateSkillUseWaitIn();
            break;
        case ETutorialBattleState.eSTATE_SKILL_USE_WAIT:                //!< ステート：スキル開始まで待機.
            _InitStateSkillUseWait();
            break;
        case ETutorialBattleState.eSTATE_SKILL_USE_WAIT_OUT:            //!< ステート：スキル開始まで待機アウトアニメーション.
            _InitStateSkillUseWaitOut();
            break;
        case ETutorialBattleState.eSTATE_SKILL_FIN_WAIT:                //!< ステート：スキル終了まで待機.
            _InitStateSkillFinWait();
            break;
        case ETutorialBattleState.eSTATE_SKILL4_POP_IN:                 //!< ステート：スキル解説4窓ポップイン.
            _InitStateSkill4PopIn();
            break;
        case ETutorialBattleState.eSTATE_SKILL4_TEXT1:                  //!< ステート：スキル解説テキスト4.
            _InitStateSkill4Text1();
            break;
        case ETutorialBattleState.eSTATE_SKILL4_POP_OUT:                //!< ステート：スキル解説4窓ポップアウト.
            _InitStateSkill4PopOut();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN_DROP_POP_IN:        //!< ステート：ドクロ本体コインドロップのポップイン.
            _InitStateSkullCoinDropPopIn();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN_DROP_TEXT1:         //!< ステート：ドクロ本体コインドロップのテキスト１.
            _InitStateSkullCoinDropText1();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN_DROP_POP_OUT:       //!< ステート：ドクロ本体コインドロップのポップアウト.
            _InitStateSkullCoinDropPopOut();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN_DROP:               //!< ステート：ドクロ本体コインドロップ.
            _InitStateSkullCoinDrop();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN_WAIT:               //!< ステート：ドクロ本体コインドロップまで待機.
            _InitStateSkullCoinWait();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN1_POP_IN:            //!< ステート：ドクロコイン説明のポップイン.
            _InitStateSkullCoin1PopIn();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN1_TEXT1:             //!< ステート：ドクロコイン説明のテキスト１.
            _InitStateSkullCoin1Text1();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN1_POP_OUT:           //!< ステート：ドクロコイン説明のポップアウト.
            _InitStateSkullCoin1PopOut();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN2_POP_IN:            //!< ステート：ドクロコイン説明のポップイン.
            _InitStateSkullCoin2PopIn();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN2_TEXT1:             //!< ステート：ドクロコイン説明のテキスト２.
            _InitStateSkullCoin2Text1();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN2_POP_OUT:           //!< ステート：ドクロコイン説明のポップアウト.
            _InitStateSkullCoin2PopOut();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN3_POP_IN:            //!< ステート：ドクロコイン説明のポップイン.
            _InitStateSkullCoin3PopIn();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN3_TEXT1:             //!< ステート：ドクロコイン説明のテキスト1.
            _InitStateSkullCoin3Text1();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN3_POP_OUT:           //!< ステート：ドクロコイン説明のポップアウト.
            _InitStateSkullCoin3PopOut();
            break;
        case ETutorialBattleState.eSTATE_HP1_POP_IN:                    //!< ステート：HP１解説ポップイン.
            _InitStateHp1PopIn();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT1:                     //!< ステート：HP１テキスト１.
            _InitStateHp1Text1();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT1_POP_OUT:             //!< ステート：HP１テキストポップアウト.
            _InitStateHp1Text1PopOut();
            break;
        case ETutorialBattleState.eSTATE_HP1_BOSS_ATTACK:               //!< ステート：HP１テキスト２ボス攻撃.
            _InitStateHp1BossAttack();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT2_POP_IN:              //!< ステート：HP１テキスト２ポップイン.
            _InitStateHp1Text2PopIn();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT2:                     //!< ステート：HP１テキスト２（１アクション後）.
            _InitStateHp1Text2();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT2_POP_OUT:             //!< ステート：HP１テキスト２ポップアウト.
            _InitStateHp1Text2PopOut();
            break;
        case ETutorialBattleState.eSTATE_HP1_CHANGE_CHARACTER:          //!< ステート：キャラ入れ替え.
            _InitStateHp1ChangeCharacter();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT3_POP_IN:              //!< ステート：HP１テキスト３ポップイン.
            _InitStateHp1Text3PopIn();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT3:                     //!< ステート：HP１テキスト３（１アクション後）.
            _InitStateHp1Text3();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT4:                     //!< ステート：HP１テキスト４.
            _InitStateHp1Text4();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT5:                     //!< ステート：HP１テキスト５.
            _InitStateHp1Text5();
            break;
        case ETutorialBattleState.eSTATE_HP1_POP_OUT:                   //!< ステート：HP１テキストポップアウト.
            _InitStateHp1PopOut();
            break;
        case ETutorialBattleState.eSTATE_BATTLE:                        //!< ステート：バトル中.
            _InitStateBattle();
            break;
        }
        return;
    }
    //! ステート終了処理.
    void _ExitState()
    {
        switch (m_State)
        {
        // Dispatches on the outgoing step. Exit handlers destroy or hide finished windows and stop
        // sign sounds, so a step without its case here would leave those objects alive.
        case ETutorialBattleState.eSTATE_COIN_WINDOW_POP_IN:            //!< ステート：コイン窓ポップイン.
            _ExitStateCoinWindowPopIn();
            break;
        case ETutorialBattleState.eSTATE_COIN_TEXT1:                    //!< ステート：コインテキスト1.
            _ExitStateCoinText1();
            break;
        case ETutorialBattleState.eSTATE_COIN_TEXT2:                    //!< ステート：コインテキスト2.
            _ExitStateCoinText2();
            break;
        case ETutorialBattleState.eSTATE_COIN_WINDOW_POP_OUT:           //!< ステート：コイン窓ポップアウト.
            _ExitStateCoinWindowPopOut();
            break;
        case ETutorialBattleState.eSTATE_COIN_SHOOT_WAIT:               //!< ステート：コインを打つまで待機.
            _ExitStateCoinShootWait();
            break;
        case ETutorialBattleState.eSTATE_COIN_LAND_WAIT:                //!< ステート：コインが着弾するまで待機.
            _ExitStateCoinLandWait();
            break;
        case ETutorialBattleState.eSTATE_COIN_RESULT_WINDOW_POP_IN:     //!< ステート：コイン結果窓ポップイン.
            _ExitStateCoinResultWindowPopIn();
            break;
        case ETutorialBattleState.eSTATE_COIN_RESULT_TEXT1:             //!< ステート：コイン結果テキスト1.
            _ExitStateCoinResultText1();
            break;
        case ETutorialBattleState.eSTATE_COIN_DROP_FRONT_TEXT1:         //!< ステート：コイン正面ドロップテキスト１.
            _ExitStateCoinDropFrontText1();
            break;
        case ETutorialBattleState.eSTATE_COIN_DROP_SIDE_TEXT1:          //!< ステート：コイン側面ドロップテキスト１.
            _ExitStateCoinDropSideText1();
            break;
        case ETutorialBattleState.eSTATE_COIN_DROP_SIDE_TEXT2:          //!< ステート：コイン側面ドロップテキスト２.
            _ExitStateCoinDropSideText2();
            break;
        case ETutorialBattleState.eSTATE_COIN_DROP_WINDOW_POP_OUT:      //!< ステート：コイン結果窓ポップアウト.
            _ExitStateCoinDropWindowPopOut();
            break;
        case ETutorialBattleState.eSTATE_COIN_ATTACK_WAIT:              //!< ステート：コインを扱った攻撃まで待機.
            _ExitStateCoinAttackWait();
            break;
        case ETutorialBattleState.eSTATE_COIN_ATTACK_WINDOW_POP_IN:     //!< ステート：コインダメージ解説窓ポップイン.
            _ExitStateCoinAttackWindowPopIn();
            break;
        case ETutorialBattleState.eSTATE_COIN_ATTACK_TEXT1:             //!< ステート：コインダメージ解説１.
            _ExitStateCoinAttackText1();
            break;
        case ETutorialBattleState.eSTATE_COIN_ATTACK_TEXT2:             //!< ステート：コインダメージ解説２.
            _ExitStateCoinAttackText2();
            break;
        case ETutorialBattleState.eSTATE_COIN_ATTACK_TEXT3:             //!< ステート：コインダメージ解説３.
            _ExitStateCoinAttackText3();
            break;
        case ETutorialBattleState.eSTATE_COIN_ATTACK_TEXT4:             //!< ステート：コインダメージ解説４.
            _ExitStateCoinAttackText4();
            break;
        case ETutorialBattleState.eSTATE_COIN_ATTACK_WINDOW_POP_OUT:    //!< ステート：コインダメージ解説窓ポップアウト.
            _ExitStateCoinAttackWindowPopOut();
            break;
        case ETutorialBattleState.eSTATE_SLOT_TEXT_WINDOW_POP_IN:       //!< ステート：ポット解説窓ポップイン.
            _ExitStateSlotTextWindowPopIn();
            break;
        case ETutorialBattleState.eSTATE_SLOT_TEXT1:                    //!< ステート：ポット解説テキスト１.
            _ExitStateSlotText1();
            break;
        case ETutorialBattleState.eSTATE_SLOT_TEXT2:                    //!< ステート：ポット解説テキスト２.
            _ExitStateSlotText2();
            break;
        case ETutorialBattleState.eSTATE_SLOT_TEXT3:                    //!< ステート：ポット解説テキスト３.
            _ExitStateSlotText3();
            break;
        case ETutorialBattleState.eSTATE_SLOT_TEXT4:                    //!< ステート：ポット解説テキスト４.
            _ExitStateSlotText4();
            break;
        case ETutorialBattleState.eSTATE_SLOT_TEXT_WINDOW_POP_OUT:      //!< ステート：ポット解説窓ポップアウト.
            _ExitStateSlotTextWindowPopOut();
            break;
        case ETutorialBattleState.eSTATE_SLOT_REEL_WINDOW_POP_IN:       //!< ステート：リール解説窓ポップイン.
            _ExitStateSlotReelWindowPopIn();
            break;
        case ETutorialBattleState.eSTATE_SLOT_REEL1:                    //!< ステート：リール解説.
            _ExitStateSlotReel1();
            break;
        case ETutorialBattleState.eSTATE_SLOT_REEL_WINDOW_POP_OUT:      //!< ステート：リール解説窓ポップアウト.
            _ExitStateSlotReelWindowPopOut();
            break;
        case ETutorialBattleState.eSTATE_SLOT_OBJECT1_POP_IN:           //!< ステート：ポットのリール解説窓ポップイン.
            _ExitStateSlotObject1PopIn();
            break;
        case ETutorialBattleState.eSTATE_SLOT_OBJECT1:                  //!< ステート：ポットのリール解説.
            _ExitStateSlotObject1();
            break;
        case ETutorialBattleState.eSTATE_SLOT_OBJECT1_POP_OUT:          //!< ステート：ポットのリール解説窓ポップアウト.
            _ExitStateSlotObject1PopOut();
            break;
        case ETutorialBattleState.eSTATE_SLOT_OBJECT2_POP_IN:           //!< ステート：リール出現解説窓ポップイン.
            _ExitStateSlotObject2PopIn();
            break;
        case ETutorialBattleState.eSTATE_SLOT_OBJECT2:                  //!< ステート：リール出現解説.
            _ExitStateSlotObject2();
            break;
        case ETutorialBattleState.eSTATE_SLOT_OBJECT2_POP_OUT:          //!< ステート：リール出現解説窓ポップアウト.
            _ExitStateSlotObject2PopOut();
            break;
        case ETutorialBattleState.eSTATE_CHAIN1_POP_IN:                 //!< ステート：チェイン解説1窓ポップイン.
            _ExitStateChain1PopIn();
            break;
        case ETutorialBattleState.eSTATE_CHAIN1_TEXT1:                  //!< ステート：チェイン解説テキスト1.
            _ExitStateChain1Text1();
            break;
        case ETutorialBattleState.eSTATE_CHAIN1_TEXT2:                  //!< ステート：チェイン解説テキスト2.
            _ExitStateChain1Text2();
            break;
        case ETutorialBattleState.eSTATE_CHAIN1_POP_OUT:                //!< ステート：チェイン解説窓ポップアウト.
            _ExitStateChain1PopOut();
            break;
        case ETutorialBattleState.eSTATE_CHAIN2_POP_IN:                 //!< ステート：チェイン解説2窓ポップイン.
            _ExitStateChain2PopIn();
            break;
        case ETutorialBattleState.eSTATE_CHAIN2_TEXT1:                  //!< ステート：チェイン解説テキスト2.
            _ExitStateChain2Text1();
            break;
        case ETutorialBattleState.eSTATE_CHAIN2_POP_OUT:                //!< ステート：チェイン解説2窓ポップアウト.
            _ExitStateChain2PopOut();
            break;
        case ETutorialBattleState.eSTATE_SKILL1_POP_IN:                 //!< ステート：スキル解説1窓ポップイン.
            _ExitStateSkill1PopIn();
            break;
        case ETutorialBattleState.eSTATE_SKILL1_TEXT1:                  //!< ステート：スキル解説テキスト1.
            _ExitStateSkill1Text1();
            break;
        case ETutorialBattleState.eSTATE_SKILL1_POP_OUT:                //!< ステート：スキル解説窓ポップアウト.
            _ExitStateSkill1PopOut();
            break;
        case ETutorialBattleState.eSTATE_SKILL2_POP_IN:                 //!< ステート：スキル指差し開始の解説1の窓ポップイン.
            _ExitStateSkill2PopIn();
            break;
        case ETutorialBattleState.eSTATE_SKILL2_TEXT1:                  //!< ステート：スキル指差し開始の解説1.
            _ExitStateSkill2Text1();
            break;
        case ETutorialBattleState.eSTATE_SKILL2_POP_OUT:                //!< ステート：スキル指差し開始の解説1窓ポップアウト.
            _ExitStateSkill2PopOut();
            break;
        case ETutorialBattleState.eSTATE_SKILL3_POP_IN:                 //!< ステート：スキル指差ししてくださいの解説1の窓ポップイン.
            _ExitStateSkill3PopIn();
            break;
        case ETutorialBattleState.eSTATE_SKILL3_TEXT1:                  //!< ステート：スキル指差ししてくださいの解説1.
            _ExitStateSkill3Text1();
            break;
        case ETutorialBattleState.eSTATE_SKILL3_POP_OUT:                //!< ステート：スキル指差ししてくださいの解説1窓ポップアウト.
            _ExitStateSkill3PopOut();
            break;
        case ETutorialBattleState.eSTATE_SKILL_USE_WAIT_IN:             //!< ステート：スキル指差し開始で待機インアニメーション.
            _ExitStateSkillUseWaitIn();
            break;
        case ETutorialBattleState.eSTATE_SKILL_USE_WAIT:                //!< ステート：スキル指差し開始で待機.
            _ExitStateSkillUseWait();
            break;
        case ETutorialBattleState.eSTATE_SKILL_USE_WAIT_OUT:            //!< ステート：スキル指差し開始で待機アウトアニメーション.
            _ExitStateSkillUseWaitOut();
            break;
        case ETutorialBattleState.eSTATE_SKILL_FIN_WAIT:                //!< ステート：スキル終了まで待機.
            _ExitStateSkillFinWait();
            break;
        case ETutorialBattleState.eSTATE_SKILL4_POP_IN:                 //!< ステート：スキル解説4窓ポップイン.
            _ExitStateSkill4PopIn();
            break;
        case ETutorialBattleState.eSTATE_SKILL4_TEXT1:                  //!< ステート：スキル解説テキスト4.
            _ExitStateSkill4Text1();
            break;
        case ETutorialBattleState.eSTATE_SKILL4_POP_OUT:                //!< ステート：スキル解説4窓ポップアウト.
            _ExitStateSkill4PopOut();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN_DROP_POP_IN:        //!< ステート：ドクロ本体コインドロップのポップイン.
            _ExitStateSkullCoinDropPopIn();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN_DROP_TEXT1:         //!< ステート：ドクロ本体コインドロップのテキスト１.
            _ExitStateSkullCoinDropText1();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN_DROP_POP_OUT:       //!< ステート：ドクロ本体コインドロップのポップアウト.
            _ExitStateSkullCoinDropPopOut();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN_DROP:               //!< ステート：ドクロ本体コインドロップ.
            _ExitStateSkullCoinDrop();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN_WAIT:               //!< ステート：ドクロ本体コインドロップまで待機.
            _ExitStateSkullCoinWait();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN1_POP_IN:            //!< ステート：ドクロコイン説明のポップイン.
            _ExitStateSkullCoin1PopIn();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN1_TEXT1:             //!< ステート：ドクロコイン説明のテキスト１.
            _ExitStateSkullCoin1Text1();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN1_POP_OUT:           //!< ステート：ドクロコイン説明のポップアウト.
            _ExitStateSkullCoin1PopOut();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN2_POP_IN:            //!< ステート：ドクロコイン説明のポップイン.
            _ExitStateSkullCoin2PopIn();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN2_TEXT1:             //!< ステート：ドクロコイン説明のテキスト２.
            _ExitStateSkullCoin2Text1();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN2_POP_OUT:           //!< ステート：ドクロコイン説明のポップアウト.
            _ExitStateSkullCoin2PopOut();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN3_POP_IN:            //!< ステート：ドクロコイン説明のポップイン.
            _ExitStateSkullCoin3PopIn();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN3_TEXT1:             //!< ステート：ドクロコイン説明のテキスト1.
            _ExitStateSkullCoin3Text1();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN3_POP_OUT:           //!< ステート：ドクロコイン説明のポップアウト.   
            _ExitStateSkullCoin3PopOut();
            break;
        case ETutorialBattleState.eSTATE_HP1_POP_IN:                    //!< ステート：HP１解説ポップイン.
            _ExitStateHp1PopIn();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT1:                     //!< ステート：HP１テキスト１.
            _ExitStateHp1Text1();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT1_POP_OUT:             //!< ステート：HP１テキストポップアウト.
            _ExitStateHp1Text1PopOut();
            break;
        case ETutorialBattleState.eSTATE_HP1_BOSS_ATTACK:               //!< ステート：HP１テキスト２ボス攻撃.
            _ExitStateHp1BossAttack();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT2_POP_IN:              //!< ステート：HP１テキスト２ポップイン.
            _ExitStateHp1Text2PopIn();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT2:                     //!< ステート：HP１テキスト２（１アクション後）.
            _ExitStateHp1Text2();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT2_POP_OUT:             //!< ステート：HP１テキスト２ポップアウト.
            _ExitStateHp1Text2PopOut();
            break;
        case ETutorialBattleState.eSTATE_HP1_CHANGE_CHARACTER:          //!< ステート：キャラ入れ替え.
            _ExitStateHp1ChangeCharacter();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT3_POP_IN:              //!< ステート：HP１テキスト３ポップイン.
            _ExitStateHp1Text3PopIn();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT3:                     //!< ステート：HP１テキスト３（１アクション後）.
            _ExitStateHp1Text3();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT4:                     //!< ステート：HP１テキスト４.
            _ExitStateHp1Text4();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT5:                     //!< ステート：HP１テキスト５.
            _ExitStateHp1Text5();
            break;
        case ETutorialBattleState.eSTATE_HP1_POP_OUT:                   //!< ステート：HP１テキストポップアウト.
            _ExitStateHp1PopOut();
            break;
        case ETutorialBattleState.eSTATE_BATTLE:                        //!< ステート：バトル中.
            _ExitStateBattle();
            break;
        }
        // Leaves the machine in eSTATE_NONE between the exit and init handlers; _ChangeState
        // overwrites it straight away.
        m_State = ETutorialBattleState.eSTATE_NONE;
        return;
    }
    //! ステート更新処理.
    void _UpdateState()
    {
        switch (m_State)
        {
        // Only update handlers call _ChangeState after Start, so a value missing from this switch
        // would stop the tutorial at that step for good.
        case ETutorialBattleState.eSTATE_COIN_WINDOW_POP_IN:            //!< ステート：コイン窓ポップイン.
            _UpdateStateCoinWindowPopIn();
            break;
        case ETutorialBattleState.eSTATE_COIN_TEXT1:                    //!< ステート：コインテキスト１枚目.
            _UpdateStateCoinText1();
            break;
        case ETutorialBattleState.eSTATE_COIN_TEXT2:                    //!< ステート：コインテキスト２枚目.
            _UpdateStateCoinText2();
            break;
        case ETutorialBattleState.eSTATE_COIN_WINDOW_POP_OUT:           //!< ステート：コイン窓ポップアウト.
            _UpdateStateCoinWindowPopOut();
            break;
        case ETutorialBattleState.eSTATE_COIN_SHOOT_WAIT:               //!< ステート：コインを打つまで待機.
            _UpdateStateCoinShootWait();
            break;
        case ETutorialBattleState.eSTATE_COIN_LAND_WAIT:                //!< ステート：コインが着弾するまで待機.
            _UpdateStateCoinLandWait();
            break;
        case ETutorialBattleState.eSTATE_COIN_RESULT_WINDOW_POP_IN:     //!< ステート：コインダメージ解説窓ポップイン.
            _UpdateStateCoinResultWindowPopIn();
            break;
        case ETutorialBattleState.eSTATE_COIN_RESULT_TEXT1:             //!< ステート：コインダメージ解説テキスト１枚目.
            _UpdateStateCoinResultText1();
            break;
        case ETutorialBattleState.eSTATE_COIN_DROP_FRONT_TEXT1:         //!< ステート：コイン正面ドロップテキスト１.
            _UpdateStateCoinDropFrontText1();
            break;
        case ETutorialBattleState.eSTATE_COIN_DROP_SIDE_TEXT1:          //!< ステート：コイン側面ドロップテキスト１.
            _UpdateStateCoinDropSideText1();
            break;
        case ETutorialBattleState.eSTATE_COIN_DROP_SIDE_TEXT2:          //!< ステート：コイン側面ドロップテキスト２.
            _UpdateStateCoinDropSideText2();
            break;
        case ETutorialBattleState.eSTATE_COIN_DROP_WINDOW_POP_OUT:      //!< ステート：コインダメージ解説窓ポップアウト.
            _UpdateStateCoinDropWindowPopOut();
            break;
        case ETutorialBattleState.eSTATE_COIN_ATTACK_WAIT:              //!< ステート：コインを扱った攻撃まで待機.
            _UpdateStateCoinAttackWait();
            break;
        case ETutorialBattleState.eSTATE_COIN_ATTACK_WINDOW_POP_IN:     //!< ステート：コインを扱った攻撃表示窓ポップイン.
            _UpdateStateCoinAttackWindowPopIn();
            break;
        case ETutorialBattleState.eSTATE_COIN_ATTACK_TEXT1:             //!< ステート：コインを扱った攻撃表示窓テキスト1（コンボについて）.
            _UpdateStateCoinAttackText1();
            break;
        case ETutorialBattleState.eSTATE_COIN_ATTACK_TEXT2:             //!< ステート：コインを扱った攻撃表示窓テキスト2（コンボについて）.
            _UpdateStateCoinAttackText2();
            break;
        case ETutorialBattleState.eSTATE_COIN_ATTACK_TEXT3:             //!< ステート：コインを扱った攻撃表示窓テキスト3（コンボについて）.
            _UpdateStateCoinAttackText3();
            break;
        case ETutorialBattleState.eSTATE_COIN_ATTACK_TEXT4:             //!< ステート：コインを扱った攻撃表示窓テキスト4（コンボについて）.
            _UpdateStateCoinAttackText4();
            break;
        case ETutorialBattleState.eSTATE_COIN_ATTACK_WINDOW_POP_OUT:    //!< ステート：コインを扱った攻撃表示窓ポップアウト.
            _UpdateStateCoinAttackWindowPopOut();
            break;
        case ETutorialBattleState.eSTATE_SLOT_TEXT_WINDOW_POP_IN:       //!< ステート：ポット解説窓ポップイン.
            _UpdateStateSlotTextWindowPopIn();
            break;
        case ETutorialBattleState.eSTATE_SLOT_TEXT1:                    //!< ステート：ポット解説テキスト１.
            _UpdateStateSlotText1();
            break;
        case ETutorialBattleState.eSTATE_SLOT_TEXT2:                    //!< ステート：ポット解説テキスト２.
            _UpdateStateSlotText2();
            break;
        case ETutorialBattleState.eSTATE_SLOT_TEXT3:                    //!< ステート：ポット解説テキスト３.
            _UpdateStateSlotText3();
            break;
        case ETutorialBattleState.eSTATE_SLOT_TEXT4:                    //!< ステート：ポット解説テキスト４.
            _UpdateStateSlotText4();
            break;
        case ETutorialBattleState.eSTATE_SLOT_TEXT_WINDOW_POP_OUT:      //!< ステート：ポット解説窓ポップアウト.
            _UpdateStateSlotTextWindowPopOut();
            break;
        case ETutorialBattleState.eSTATE_SLOT_REEL_WINDOW_POP_IN:       //!< ステート：リール解説窓ポップイン.
            _UpdateStateSlotReelWindowPopIn();
            break;
        case ETutorialBattleState.eSTATE_SLOT_REEL1:                    //!< ステート：リール解説.
            _UpdateStateSlotReel1();
            break;
        case ETutorialBattleState.eSTATE_SLOT_REEL_WINDOW_POP_OUT:      //!< ステート：リール解説窓ポップアウト.
            _UpdateStateSlotReelWindowPopOut();
            break;
        case ETutorialBattleState.eSTATE_SLOT_OBJECT1_POP_IN:           //!< ステート：ポットのリール解説窓ポップイン.
            _UpdateStateSlotObject1PopIn();
            break;
        case ETutorialBattleState.eSTATE_SLOT_OBJECT1:                  //!< ステート：ポットのリール解説.
            _UpdateStateSlotObject1();
            break;
        case ETutorialBattleState.eSTATE_SLOT_OBJECT1_POP_OUT:          //!< ステート：ポットのリール解説窓ポップアウト.
            _UpdateStateSlotObject1PopOut();
            break;
        case ETutorialBattleState.eSTATE_SLOT_OBJECT2_POP_IN:           //!< ステート：リール出現解説窓ポップイン.
            _UpdateStateSlotObject2PopIn();
            break;
        case ETutorialBattleState.eSTATE_SLOT_OBJECT2:                  //!< ステート：リール出現解説.
            _UpdateStateSlotObject2();
            break;
        case ETutorialBattleState.eSTATE_SLOT_OBJECT2_POP_OUT:          //!< ステート：リール出現解説窓ポップアウト.
            _UpdateStateSlotObject2PopOut();
            break;
        case ETutorialBattleState.eSTATE_CHAIN1_POP_IN:                 //!< ステート：チェイン解説1窓ポップイン.
            _UpdateStateChain1PopIn();
            break;
        case ETutorialBattleState.eSTATE_CHAIN1_TEXT1:                  //!< ステート：チェイン解説テキスト1.
            _UpdateStateChain1Text1();
            break;
        case ETutorialBattleState.eSTATE_CHAIN1_TEXT2:                  //!< ステート：チェイン解説テキスト2.
            _UpdateStateChain1Text2();
            break;
        case ETutorialBattleState.eSTATE_CHAIN1_POP_OUT:                //!< ステート：チェイン解説窓ポップアウト.
            _UpdateStateChain1PopOut();
            break;
        case ETutorialBattleState.eSTATE_CHAIN2_POP_IN:                 //!< ステート：チェイン解説2窓ポップイン.
            _UpdateStateChain2PopIn();
            break;
        case ETutorialBattleState.eSTATE_CHAIN2_TEXT1:                  //!< ステート：チェイン解説テキスト2.
            _UpdateStateChain2Text1();
            break;
        case ETutorialBattleState.eSTATE_CHAIN2_POP_OUT:                //!< ステート：チェイン解説2窓ポップアウト.
            _UpdateStateChain2PopOut();
            break;
        case ETutorialBattleState.eSTATE_SKILL1_POP_IN:                 //!< ステート：スキル解説1窓ポップイン.
            _UpdateStateSkill1PopIn();
            break;
        case ETutorialBattleState.eSTATE_SKILL1_TEXT1:                  //!< ステート：スキル解説テキスト1.
            _UpdateStateSkill1Text1();
            break;
        case ETutorialBattleState.eSTATE_SKILL1_POP_OUT:                //!< ステート：スキル解説窓ポップアウト.
            _UpdateStateSkill1PopOut();
            break;
        case ETutorialBattleState.eSTATE_SKILL2_POP_IN:                 //!< ステート：スキル指差し開始一回目1窓ポップイン.
            _UpdateStateSkill2PopIn();
            break;
        case ETutorialBattleState.eSTATE_SKILL2_TEXT1:                  //!< ステート：スキル指差し開始一回目1.
            _UpdateStateSkill2Text1();
            break;
        case ETutorialBattleState.eSTATE_SKILL2_POP_OUT:                //!< ステート：スキル指差し開始一回目1窓ポップアウト.
            _UpdateStateSkill2PopOut();
            break;
        case ETutorialBattleState.eSTATE_SKILL3_POP_IN:                 //!< ステート：スキル指差しして下さいの解説1窓ポップイン.
            _UpdateStateSkill3PopIn();
            break;
        case ETutorialBattleState.eSTATE_SKILL3_TEXT1:                  //!< ステート：スキル指差しして下さいの解説1.
            _UpdateStateSkillt3Text1();
            break;
        case ETutorialBattleState.eSTATE_SKILL3_POP_OUT:                //!< ステート：スキル指差しして下さいの解説1窓ポップアウト.
            _UpdateStateSkill3PopOut();
            break;
        case ETutorialBattleState.eSTATE_SKILL_USE_WAIT_IN:             //!< ステート：スキル指差し開始で待機インアニメーション.
            _UpdateStateSkillUseWaitIn();
            break;
        case ETutorialBattleState.eSTATE_SKILL_USE_WAIT:                //!< ステート：スキル指差し開始で待機.
            _UpdateStateSkillUseWait();
            break;
        case ETutorialBattleState.eSTATE_SKILL_USE_WAIT_OUT:            //!< ステート：スキル指差し開始で待機アウトアニメーション.
            _UpdateStateSkillUseWaitOut();
            break;
        case ETutorialBattleState.eSTATE_SKILL_FIN_WAIT:                //!< ステート：スキル終了まで待機.
            _UpdateStateSkillFinWait();
            break;
        case ETutorialBattleState.eSTATE_SKILL4_POP_IN:                 //!< ステート：スキル解説4窓ポップイン.
            _UpdateStateSkill4PopIn();
            break;
        case ETutorialBattleState.eSTATE_SKILL4_TEXT1:                  //!< ステート：スキル解説テキスト4.
            _UpdateStateSkill4Text1();
            break;
        case ETutorialBattleState.eSTATE_SKILL4_POP_OUT:                //!< ステート：スキル解説4窓ポップアウト.
            _UpdateStateSkill4PopOut();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN_DROP_POP_IN:        //!< ステート：ドクロ本体コインドロップボタンのポップイン.
            _UpdateStateSkullCoinDropPopIn();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN_DROP_TEXT1:         //!< ステート：ドクロ本体コインドロップボタンのテキスト１.
            _UpdateStateSkullCoinDropText1();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN_DROP_POP_OUT:       //!< ステート：ドクロ本体コインドロップのポップアウト.
            _UpdateStateSkullCoinDropPopOut();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN_DROP:               //!< ステート：ドクロ本体コインドロップ.
            _UpdateStateSkullCoinDrop();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN_WAIT:               //!< ステート：ドクロ本体コインドロップまで待機.
            _UpdateStateSkullCoinWait();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN1_POP_IN:            //!< ステート：ドクロコイン説明ポップイン.
            _UpdateStateSkullCoin1PopIn();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN1_TEXT1:             //!< ステート：ドクロコイン説明テキスト１.
            _UpdateStateSkullCoin1Text1();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN1_POP_OUT:           //!< ステート：ドクロコイン説明ポップアウト.
            _UpdateStateSkullCoin1PopOut();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN2_POP_IN:            //!< ステート：ドクロコイン説明ポップイン.
            _UpdateStateSkullCoin2PopIn();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN2_TEXT1:             //!< ステート：ドクロコイン説明テキスト２.
            _UpdateStateSkullCoin2Text1();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN2_POP_OUT:           //!< ステート：ドクロコイン説明ポップアウト.
            _UpdateStateSkullCOin2PopOut();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN3_POP_IN:            //!< ステート：ドクロコイン説明ポップイン.
            _UpdateStateSkullCoin3PopIn();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN3_TEXT1:             //!< ステート：ドクロコイン説明テキスト3.
            _UpdateStateSkullCoin3Text1();
            break;
        case ETutorialBattleState.eSTATE_SKULL_COIN3_POP_OUT:           //!< ステート：ドクロコイン説明ポップアウト.
            _UpdateStateSkullCOin3PopOut();
            break;
        case ETutorialBattleState.eSTATE_HP1_POP_IN:                    //!< ステート：HP１解説ポップイン.
            _UpdateStateHp1PopIn();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT1:                     //!< ステート：HP１テキスト１.
            _UpdateStateHp1Text1();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT1_POP_OUT:             //!< ステート：HP１テキストポップアウト.
            _UpdateStateHp1Text1PopOut();
            break;
        case ETutorialBattleState.eSTATE_HP1_BOSS_ATTACK:               //!< ステート：HP１テキスト２ボス攻撃.
            _UpdateStateHp1BossAttack();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT2_POP_IN:              //!< ステート：HP１テキスト２ポップイン.
            _UpdateStateHp1Text2PopIn();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT2:                     //!< ステート：HP１テキスト２（１アクション後）.
            _UpdateStateHp1Text2();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT2_POP_OUT:             //!< ステート：HP１テキスト２ポップアウト.
            _UpdateStateHp1Text2PopOut();
            break;
        case ETutorialBattleState.eSTATE_HP1_CHANGE_CHARACTER:          //!< ステート：キャラ入れ替え.
            _UpdateStateHp1ChangeCharacter();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT3_POP_IN:              //!< ステート：HP１テキスト３ポップイン.
            _UpdateStateHp1Text3PopIn();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT3:                     //!< ステート：HP１テキスト３（１アクション後）.
            _UpdateStateHp1Text3();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT4:                     //!< ステート：HP１テキスト４.
            _UpdateStateHp1Text4();
            break;
        case ETutorialBattleState.eSTATE_HP1_TEXT5:                     //!< ステート：HP１テキスト５.
            _UpdateStateHp1Text5();
            break;
        case ETutorialBattleState.eSTATE_HP1_POP_OUT:                   //!< ステート：HP１テキストポップアウト.
            _UpdateStateHp1PopOut();
            break;
        case ETutorialBattleState.eSTATE_BATTLE:                        //!< ステート：バトル中.
            _UpdateStateBattle();
            break;
        }
        // This runs after any transition made above, so it adds to the new step's clock. At 60
        // fps, a transition sets m_Time to 0, this line makes it about 0.0167, and each later
        // frame adds the same. A check of m_Time > 0.6f therefore first passes about 36 frames
        // into the step.
        m_Time += Time.deltaTime;
        return;
    }

    //! ステート：コイン窓ポップインの初期化
    void _InitStateCoinWindowPopIn()
    {
        // コインチュートリアル表示オブジェクト生成
        m_CoinShootObj = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_d1_d6", m_PopupPanel);

        // それぞれのアニメーションやギミックを停止させておく。
        m_CoinShootObj.transform.Find("d2_s3_area_touch").gameObject.SetActive(false);
        // All guide overlays and combo readouts start hidden, and later steps switch them on one
        // at a time. d2_s3_area_touch appears in eSTATE_COIN_TEXT2, d4_area_front and d5_area_side
        // during the drop pages, and the two combo objects in eSTATE_COIN_ATTACK_WINDOW_POP_IN.
        // Nothing in this class shows d6_1_hit_dmg_num again.
        m_CoinShootObj.transform.Find("d4_area_front").gameObject.SetActive(false);
        m_CoinShootObj.transform.Find("d5_area_side").gameObject.SetActive(false);
        m_CoinShootObj.transform.Find("d6_combo_num").gameObject.SetActive(false);
        m_CoinShootObj.transform.Find("d6_font_hit_combo").gameObject.SetActive(false);
        m_CoinShootObj.transform.Find("d6_1_hit_dmg_num").gameObject.SetActive(false);

        // コイン説明窓
        GameObject obj = m_CoinShootObj.transform.Find("d12456_window_a").gameObject;
        // The update handler waits for this window's scale_in clip to stop. The label gets the
        // same text ID that eSTATE_COIN_TEXT1 writes again when it begins.
        obj.animation.Play("scale_in");
        Transform trans = obj.transform.Find("text");
        trans.GetComponent<UILabel>().text = TextData.GetTextByID(211001);

        // コインの当たり判定をオフに。
        GameObject collider = GameObject.Find("pusher_bsgauge1");
        // Disables the BoxCollider on pusher_bsgauge1 for the rest of the tutorial; nothing in
        // this class enables it again.
        collider.GetComponent<BoxCollider>().enabled = false;
        // The game stays paused while the coin window is read. eSTATE_COIN_SHOOT_WAIT unpauses it
        // so the player can shoot.
        PauseManager.SetPause(true);
    }
    //! ステート：コイン窓ポップインの終了処理
    void _ExitStateCoinWindowPopIn()
    {
    }
    //! ステート：コイン窓ポップインの更新
    void _UpdateStateCoinWindowPopIn()
    {
        // Moves on once the legacy Animation on the coin window no longer reports a playing clip,
        // which is when scale_in has finished.
        if (m_CoinShootObj.transform.Find("d12456_window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_COIN_TEXT1);
        }
    }

    //! ステート：コインテキストの初期化
    void _InitStateCoinText1()
    {
        // The first page writes the text already shown during the pop-in, so the label is correct
        // when the step begins.
        GameObject obj = m_CoinShootObj.transform.Find("d12456_window_a").gameObject;
        Transform trans = obj.transform.Find("text");
        trans.GetComponent<UILabel>().text = TextData.GetTextByID(211001);
    }
    //! ステート：コインテキストの終了処理
    void _ExitStateCoinText1()
    {
    }
    //! ステート：コインテキストの更新
    void _UpdateStateCoinText1()
    {
        // Page gate used by every text step. GetButtonDown is true only on the frame Fire1 goes
        // down, and presses in a page's first 0.6 s are ignored, so two quick presses cannot skip
        // two pages. A press that arrives too early is lost and must be repeated.
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_COIN_TEXT2);
        }
    }
    //! ステート：コインテキストの初期化
    void _InitStateCoinText2()
    {
        // The second page replaces the text in the same label and shows the touch-area arrow that
        // was hidden at pop-in. The sign sound started here keeps playing through the pop-out and
        // the shoot, until the exit of eSTATE_COIN_LAND_WAIT.
        GameObject obj = m_CoinShootObj.transform.Find("d12456_window_a").gameObject;
        Transform trans = obj.transform.Find("text");
        trans.GetComponent<UILabel>().text = TextData.GetTextByID(211002);
        //! SRコインの矢印表示
        m_CoinShootObj.transform.Find("d2_s3_area_touch").gameObject.SetActive(true);
        //! サウンド再生
        m_SoundSign = SoundCommon.PlaySound(SE_TUTORIAL_SIGN, false);

    }
    //! ステート：コインテキスト２の終了処理
    void _ExitStateCoinText2()
    {
    }
    //! ステート：コインテキスト２の更新
    void _UpdateStateCoinText2()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_COIN_WINDOW_POP_OUT);
        }
    }
    //! ステート：コイン窓ポップアウトの初期化
    void _InitStateCoinWindowPopOut()
    {
        // Plays scale_out on the coin window, but m_CoinShootObj stays loaded because its arrow,
        // drop areas and combo readout are still needed.
        GameObject obj = m_CoinShootObj.transform.Find("d12456_window_a").gameObject;
        obj.animation.Play("scale_out");
    }
    //! ステート：コイン窓ポップアウトの終了処理
    void _ExitStateCoinWindowPopOut()
    {
    }
    //! ステート：コイン窓ポップアウトの処理
    void _UpdateStateCoinWindowPopOut()
    {
        // Waits for scale_out to finish before control passes to the player.
        if (m_CoinShootObj.transform.Find("d12456_window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_COIN_SHOOT_WAIT);
        }
    }
    //! ステート：コインを打つまで待機の初期化
    void _InitStateCoinShootWait()
    {
        // Unpausing lets the game run so the player can shoot a coin. The flag is not cleared
        // here, so this step depends on m_IsGoNextState still being false from construction.
        PauseManager.SetPause(false);
    }
    //! ステート：コインを打つまで待機の終了処理
    void _ExitStateCoinShootWait()
    {
        // Clearing the flag on exit leaves it false for the land wait and later steps;
        // eSTATE_COIN_ATTACK_WAIT clears it again on entry.
        m_IsGoNextState = false;
    }
    //! ステート：コインを打つまで待機の処理
    void _UpdateStateCoinShootWait()
    {
        // Outside code sets isGoNextState when the shot happens. The coin setter must have
        // provided m_Coin by then, because the next step reads it on its first update.
        if (m_IsGoNextState)
        {
            _ChangeState(ETutorialBattleState.eSTATE_COIN_LAND_WAIT);
        }
    }
    //! ステート：コインが着弾するまで待機の初期化
    void _InitStateCoinLandWait()
    {
    }
    //! ステート：コインが着弾するまで待機の終了処理
    void _ExitStateCoinLandWait()
    {
        // Stops and destroys the sign sound started in eSTATE_COIN_TEXT2. The field is not set to
        // null, but once Unity finishes destroying the object it compares equal to null.
        if (m_SoundSign != null)
        {
            m_SoundSign.audio.Stop();
            GameObject.Destroy(m_SoundSign);
        }
    }
    //! ステート：コインが着弾するまで待機の処理
    void _UpdateStateCoinLandWait()
    {
        // Polls the coin's DropObject every frame and moves on at its first hit. A coin that never
        // hits keeps the tutorial in this step, with the game unpaused.
        if (m_Coin.GetComponent<DropObject>().isFirstHit)
        {
            _ChangeState(ETutorialBattleState.eSTATE_COIN_RESULT_WINDOW_POP_IN);
        }
    }
    //! ステート：コイン結果窓ポップインの初期化
    void _InitStateCoinResultWindowPopIn()
    {
        //説明オブジェクト本体生成しスキル説明の最初の状態に設定
        m_SkillObj1 = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_d3_7_13", m_PopupPanel);

        //アニメーション再生と説明文の設定
        m_SkillObj1.transform.Find("window_a").animation.Play("scale_in");
        // The first copy of tutorial_d3_7_13 in m_SkillObj1 opens with the result text. The same
        // copy later carries the drop and combo pages and is destroyed only at the exit of
        // eSTATE_COIN_ATTACK_WINDOW_POP_OUT.
        m_SkillObj1.transform.Find("window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(211003);
        //! コインを打った結果が表示されたので、SRコインの矢印を消す。
        m_CoinShootObj.transform.Find("d2_s3_area_touch").gameObject.SetActive(false);
        // Pauses again for reading after the shot; eSTATE_COIN_ATTACK_WAIT lifts the pause.
        PauseManager.SetPause(true);
    }
    //! ステート：コイン結果窓ポップインの終了処理
    void _ExitStateCoinResultWindowPopIn()
    {
    }
    //! ステート：コイン結果窓ポップインの更新
    void _UpdateStateCoinResultWindowPopIn()
    {
        if (m_CoinShootObj.transform.Find("d12456_window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_COIN_RESULT_TEXT1);
        }
    }
    //! ステート：コイン結果リザルトテキスト1への遷移
    void _InitStateCoinResultText1()
    {
    }
    //! ステート：コイン結果リザルトテキスト1の終了処理
    void _ExitStateCoinResultText1()
    {
    }
    //! ステート：コイン結果リザルトテキスト1の更新
    void _UpdateStateCoinResultText1()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_COIN_DROP_FRONT_TEXT1);
        }
    }
    //! ステート：コイン正面ドロップテキスト１の初期化
    void _InitStateCoinDropFrontText1()
    {
        //各コインドロップエリアを表示する
        m_CoinShootObj.transform.Find("d4_area_front").gameObject.SetActive(true);
        // Shows the front drop area and replaces the window text. The sign started here is stopped
        // in this step's own exit, so it lasts for this one page.
        m_SkillObj1.transform.Find("window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(211004);
        //! サウンド再生
        m_SoundSign = SoundCommon.PlaySound(SE_TUTORIAL_SIGN, false);
    }
    //! ステート：コイン正面ドロップテキスト１の終了処理
    void _ExitStateCoinDropFrontText1()
    {
        // Same stop-and-destroy pattern as the land wait. The null check covers the case where no
        // sound object is stored.
        if (m_SoundSign != null)
        {
            m_SoundSign.audio.Stop();
            GameObject.Destroy(m_SoundSign);
        }
    }
    //! ステート：コイン正面ドロップテキスト１の更新
    void _UpdateStateCoinDropFrontText1()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_COIN_DROP_SIDE_TEXT1);
        }
    }
    //! ステート：コイン結果側面ドロップテキスト１の初期化
    void _InitStateCoinDropSideText1()
    {
        // Swaps the front drop area for the side area and starts a new sign. That sign runs across
        // both side pages and is stopped at the exit of eSTATE_COIN_DROP_SIDE_TEXT2.
        m_SkillObj1.transform.Find("window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(211130);
        m_CoinShootObj.transform.Find("d4_area_front").gameObject.SetActive(false);
        m_CoinShootObj.transform.Find("d5_area_side").gameObject.SetActive(true);
        //! サウンド再生
        m_SoundSign = SoundCommon.PlaySound(SE_TUTORIAL_SIGN, false);
    }
    //! ステート：コイン結果側面ドロップテキスト１の終了処理
    void _ExitStateCoinDropSideText1()
    {
    }
    //! ステート：コイン結果側面ドロップテキスト１の更新
    void _UpdateStateCoinDropSideText1()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_COIN_DROP_SIDE_TEXT2);
        }
    }
    //! ステート：コイン結果側面ドロップテキスト２の初期化
    void _InitStateCoinDropSideText2()
    {
        // The second side page changes only the label; the side area and the sign from the
        // previous page stay on.
        m_SkillObj1.transform.Find("window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(211124);
    }
    //! ステート：コイン結果側面ドロップテキスト２の終了処理
    void _ExitStateCoinDropSideText2()
    {
        // Stops the sign from eSTATE_COIN_DROP_SIDE_TEXT1. After Unity destroys it, the field
        // compares equal to null, which lets eSTATE_COIN_ATTACK_TEXT1 start a fresh sign.
        if (m_SoundSign != null)
        {
            m_SoundSign.audio.Stop();
            GameObject.Destroy(m_SoundSign);
        }
    }
    //! ステート：コイン結果側面ドロップテキスト２の更新
    void _UpdateStateCoinDropSideText2()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_COIN_DROP_WINDOW_POP_OUT);
        }
    }
    //! ステート：コイン説明窓ポップアウト終了時の消去
    void _InitStateCoinDropWindowPopOut()
    {
        // Closes the result window and hides the side area. m_SkillObj1 stays loaded so the same
        // window can pop in again for the combo pages.
        m_SkillObj1.transform.Find("window_a").animation.Play("scale_out");
        m_CoinShootObj.transform.Find("d5_area_side").gameObject.SetActive(false);
    }
    //! ステート：コイン説明窓ポップアウト終了時の終了処理
    void _ExitStateCoinDropWindowPopOut()
    {
    }
    //! ステート：コイン説明窓ポップアウト終了時の消去
    void _UpdateStateCoinDropWindowPopOut()
    {
        if (m_CoinShootObj.transform.Find("d12456_window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_COIN_ATTACK_WAIT);
        }
    }
    //! ステート：コイン攻撃待機の初期化
    void _InitStateCoinAttackWait()
    {
        // Clears any earlier flag so that only a report made during this step moves on, then
        // unpauses the game so it runs until outside code reports the attack through
        // isGoNextState.
        m_IsGoNextState = false;
        PauseManager.SetPause(false);
    }
    //! ステート：コイン攻撃待機の終了処理
    void _ExitStateCoinAttackWait()
    {
    }
    //! ステート：コイン攻撃待機の更新
    void _UpdateStateCoinAttackWait()
    {
        if (m_IsGoNextState)
        {
            _ChangeState(ETutorialBattleState.eSTATE_COIN_ATTACK_WINDOW_POP_IN);
        }
    }
    //! ステート：コインを扱った攻撃表示窓ポップインの初期化
    void _InitStateCoinAttackWindowPopIn()
    {
        //コンボ説明画面表示
        m_SkillObj1.transform.Find("window_a").animation.Play("scale_in");
        // Reopens the same m_SkillObj1 window used for the result pages, now with the first combo
        // text.
        m_SkillObj1.transform.Find("window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(211006);
        //数値表示の切り替え用に実際のずがーんの表示演出オブジェクトを表示
        m_CoinShootObj.transform.Find("d6_combo_num").gameObject.SetActive(true);
        // Shows the combo readout beside the window; the loop below then hides some of its digit
        // objects.
        m_CoinShootObj.transform.Find("d6_font_hit_combo").gameObject.SetActive(true);
        // Reads the combo count from the quest manager once, when the window opens; this step does
        // not refresh it.
        int iCombo = DataManager.Instance().questManager.comboNum;
        // Four digit objects, combo_num1 to combo_num4, are paired with GetDigitValue positions 3
        // down to 0. Iteration 0 checks combo_num1 against position 3, and iteration 3 checks
        // combo_num4 against position 0. An object is hidden when its value is 0, and nothing here
        // shows one again.
        int iKeta = 4;
        for (int iCnt = 0; iCnt < iKeta; iCnt++)
        {
            GameObject obj = m_CoinShootObj.transform.Find("d6_combo_num/combo_num" + (iCnt + 1).ToString()).gameObject;
            int value = Utility.GetDigitValue(iCombo, iKeta - (iCnt + 1));
            if (value == 0)
            {
                obj.SetActive(false);
            }
        }
        // Pauses again while the combo pages are read. The game then stays paused through the
        // slot, chain and skill explanations, until eSTATE_SKULL_COIN_DROP unpauses it.
        PauseManager.SetPause(true);
    }
    //! ステート：コインを扱った攻撃表示窓ポップインの終了処理
    void _ExitStateCoinAttackWindowPopIn()
    {
    }
    //! ステート：コインを扱った攻撃表示窓ポップインの更新
    void _UpdateStateCoinAttackWindowPopIn()
    {
        if (m_CoinShootObj.transform.Find("d12456_window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_COIN_ATTACK_TEXT1);
        }
    }
    //! ステート：コインを扱った攻撃表示窓テキスト1（コンボについて）の初期化
    void _InitStateCoinAttackText1()
    {
    }
    //! ステート：コインを扱った攻撃表示窓テキスト1（コンボについて）の終了処理
    void _ExitStateCoinAttackText1()
    {
    }
    //! ステート：コインを扱った攻撃表示窓テキスト1（コンボについて）の更新
    void _UpdateStateCoinAttackText1()
    {
        // Looks up the font_hit Animation under d6_font_hit_combo every frame. The sign sound for
        // the combo pages starts here rather than in an init handler, once that animation has
        // stopped playing.
        UnityEngine.Animation animation = m_CoinShootObj.transform.Find("d6_font_hit_combo").FindChild("font_hit").GetComponent<Animation>();

        // The sign from the side drop pages was destroyed several steps earlier, so the field
        // compares equal to null here. Once the new sign is stored, this check fails and the sound
        // starts only once; it plays until the exit of eSTATE_COIN_ATTACK_TEXT4. If Fire1 advances
        // the page before font_hit stops, no sign plays for the combo pages.
        if (m_SoundSign == null)
        {
            if (animation.isPlaying == false)
            {
                //! サウンド再生
                m_SoundSign = SoundCommon.PlaySound(SE_TUTORIAL_SIGN, false);
            }
        }
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_COIN_ATTACK_TEXT2);
        }
    }
    //! ステート：コインを扱った攻撃表示窓テキスト2（コンボについて）の初期化
    void _InitStateCoinAttackText2()
    {
        // Combo pages 2 to 4 only swap the text in m_SkillObj1's label; the combo readout stays on
        // screen beside it.
        m_SkillObj1.transform.Find("window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(211007);
    }
    //! ステート：コインを扱った攻撃表示窓テキスト2（コンボについて）の終了処理
    void _ExitStateCoinAttackText2()
    {
    }
    //! ステート：コインを扱った攻撃表示窓テキスト2（コンボについて）の更新
    void _UpdateStateCoinAttackText2()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_COIN_ATTACK_TEXT3);
        }
    }
    //! ステート：コインを扱った攻撃表示窓テキスト3（コンボについて）の初期化
    void _InitStateCoinAttackText3()
    {
        m_SkillObj1.transform.Find("window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(211131);
    }
    //! ステート：コインを扱った攻撃表示窓テキスト3（コンボについて）の終了処理
    void _ExitStateCoinAttackText3()
    {
    }
    //! ステート：コインを扱った攻撃表示窓テキスト3（コンボについて）の更新
    void _UpdateStateCoinAttackText3()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_COIN_ATTACK_TEXT4);
        }
    }
    //! ステート：コインを扱った攻撃表示窓テキスト4（コンボについて）の初期化
    void _InitStateCoinAttackText4()
    {
        m_SkillObj1.transform.Find("window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(211054);
    }
    //! ステート：コインを扱った攻撃表示窓テキスト4（コンボについて）の終了処理
    void _ExitStateCoinAttackText4()
    {
        // Stops the sign started by the combo text update, if one was started.
        if (m_SoundSign != null)
        {
            m_SoundSign.audio.Stop();
            GameObject.Destroy(m_SoundSign);
        }
    }
    //! ステート：コインを扱った攻撃表示窓テキスト4（コンボについて）の更新
    void _UpdateStateCoinAttackText4()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_COIN_ATTACK_WINDOW_POP_OUT);
        }
    }
    //! ステート：コインを扱った攻撃表示窓ポップアウトの初期化
    void _InitStateCoinAttackWindowPopOut()
    {
        // Closes the combo window. The coin screen and this window are destroyed together when
        // this step exits.
        m_SkillObj1.transform.Find("window_a").animation.Play("scale_out");
    }
    //! ステート：コインを扱った攻撃表示窓ポップアウトの終了処理
    void _ExitStateCoinAttackWindowPopOut()
    {
        //! コインを扱った攻撃チュートリアル（数字）を消す
        GameObject.Destroy(m_CoinShootObj);
        // Destroying m_CoinShootObj also removes its children: the touch arrow, the drop areas and
        // the combo readout. The field is set to null because the coin screen is not used again.
        m_CoinShootObj = null;
        //! スキル赤の説明オブジェクトを消去する
        GameObject.Destroy(m_SkillObj1);
        // m_SkillObj1 is loaded again from the same prefab in eSTATE_SKILL1_POP_IN.
        m_SkillObj1 = null;
    }
    //! ステート：コインを扱った攻撃表示窓ポップアウトの更新
    void _UpdateStateCoinAttackWindowPopOut()
    {
        if (m_CoinShootObj.transform.Find("d12456_window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SLOT_TEXT_WINDOW_POP_IN);
        }
    }
    //! ステート：ポット解説窓ポップインの初期化
    void _InitStateSlotTextWindowPopIn()
    {
        //スロットチュートリアル表示オブジェクト生成
        m_SlotTextObj = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_m1", m_PopupPanel);

        //アニメーションを再生させる
        m_SlotTextObj.transform.Find("m1_window_2_a").animation.Play("scale_in");
        // The slot window shows its first text while it pops in, and pages 2 to 4 overwrite the
        // same label. The sign started below plays across all four slot pages and stops at the
        // exit of eSTATE_SLOT_TEXT4.
        m_SlotTextObj.transform.Find("m1_window_2_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(211008);
        // If a PotManager instance exists, its GameObject is made active here; with no instance,
        // the step goes on without it.
        if (PotManager.Instance() != null)
        {
            PotManager.Instance().gameObject.SetActive(true);
        }
        //! サウンド再生
        m_SoundSign = SoundCommon.PlaySound(SE_TUTORIAL_SIGN, false);
    }
    //! ステート：ポット解説窓ポップインの終了処理
    void _ExitStateSlotTextWindowPopIn()
    {
    }
    //! ステート：ポット解説窓ポップインの更新
    void _UpdateStateSlotTextWindowPopIn()
    {
        if (m_SlotTextObj.transform.Find("m1_window_2_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SLOT_TEXT1);
        }
    }
    //! ステート：ポット解説テキスト１の初期化
    void _InitStateSlotText1()
    {
    }
    //! ステート：ポット解説テキスト１の終了処理
    void _ExitStateSlotText1()
    {
    }
    //! ステート：ポット解説テキスト１の更新
    void _UpdateStateSlotText1()
    {
        // The first slot page shows the text set during the pop-in; each of the next three gated
        // presses advances one page.
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_SLOT_TEXT2);
        }
    }
    //! ステート：ポット解説テキスト２の初期化
    void _InitStateSlotText2()
    {
        // Text IDs come from TextData; the slot pages differ only in the ID written into the same
        // label.
        m_SlotTextObj.transform.Find("m1_window_2_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(173151);
    }
    //! ステート：ポット解説テキスト２の終了処理
    void _ExitStateSlotText2()
    {
    }
    //! ステート：ポット解説テキスト２の更新
    void _UpdateStateSlotText2()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_SLOT_TEXT3);
        }
    }

    //! ステート：ポット解説テキスト３の初期化
    void _InitStateSlotText3()
    {
        m_SlotTextObj.transform.Find("m1_window_2_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(211055);
    }
    //! ステート：ポット解説テキスト３の終了処理
    void _ExitStateSlotText3()
    {
    }
    //! ステート：ポット解説テキスト３の更新
    void _UpdateStateSlotText3()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_SLOT_TEXT4);
        }
    }
    //! ステート：ポット解説テキスト４の初期化
    void _InitStateSlotText4()
    {
        m_SlotTextObj.transform.Find("m1_window_2_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(211056);
    }
    //! ステート：ポット解説テキスト４の終了処理
    void _ExitStateSlotText4()
    {
        // Ends the sign started at the slot pop-in, which has played across all four slot pages.
        if (m_SoundSign != null)
        {
            m_SoundSign.audio.Stop();
            GameObject.Destroy(m_SoundSign);
        }
    }
    //! ステート：ポット解説テキスト４の更新
    void _UpdateStateSlotText4()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_SLOT_TEXT_WINDOW_POP_OUT);
        }
    }
    //! ステート：ポット解説窓ポップアウトの初期化
    void _InitStateSlotTextWindowPopOut()
    {
        m_SlotTextObj.transform.Find("m1_window_2_a").animation.Play("scale_out");
    }
    //! ステート：ポット解説窓ポップアウトの終了処理
    void _ExitStateSlotTextWindowPopOut()
    {
        //! スロットチュートリアル（テキスト）を消す
        GameObject.Destroy(m_SlotTextObj);
        // The slot text window is freed once its scale_out has finished; the reel window that
        // follows comes from another prefab.
        m_SlotTextObj = null;
    }
    //! ステート：ポット解説窓ポップアウトの更新
    void _UpdateStateSlotTextWindowPopOut()
    {
        // m_SlotTextObj can be read here because it is destroyed only in this step's exit, which
        // runs inside _ChangeState after this check has passed.
        if (m_SlotTextObj.transform.Find("m1_window_2_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SLOT_REEL_WINDOW_POP_IN);
        }
    }
    //! ステート：リール解説窓ポップインの初期化
    void _InitStateSlotReelWindowPopIn()
    {
        // The reel window from tutorial_m1_1 goes through pop-in, one gated page and pop-out. Code
        // sets no label text on it.
        m_SlotReelObj = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_m1_1", m_PopupPanel);

        m_SlotReelObj.transform.Find("window_a").animation.Play("scale_in");
    }
    //! ステート：リール解説窓ポップインの終了処理
    void _ExitStateSlotReelWindowPopIn()
    {

    }
    //! ステート：リール解説窓ポップインの更新
    void _UpdateStateSlotReelWindowPopIn()
    {
        if (m_SlotReelObj.transform.Find("window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SLOT_REEL1);
        }
    }
    //! ステート：リール解説テキスト１の初期化
    void _InitStateSlotReel1()
    {
    }
    //! ステート：リール解説テキスト１の終了処理
    void _ExitStateSlotReel1()
    {
    }
    //! ステート：リール解説テキスト１の更新
    void _UpdateStateSlotReel1()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_SLOT_REEL_WINDOW_POP_OUT);
        }
    }
    //! ステート：リール解説窓ポップアウトの初期化
    void _InitStateSlotReelWindowPopOut()
    {
        m_SlotReelObj.transform.Find("window_a").animation.Play("scale_out");
    }
    //! ステート：リール解説窓ポップアウトの終了処理
    void _ExitStateSlotReelWindowPopOut()
    {
        //! スロットチュートリアル（テキスト）を消す
        GameObject.Destroy(m_SlotReelObj);
        // Frees the reel window before the next slot window is loaded, so only one slot window is
        // alive at a time.
        m_SlotReelObj = null;
    }
    //! ステート：リール解説窓ポップアウトの更新
    void _UpdateStateSlotReelWindowPopOut()
    {
        if (m_SlotReelObj.transform.Find("window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SLOT_OBJECT1_POP_IN);
        }
    }
    //! ステート：ポットのリール解説窓ポップインの初期化
    void _InitStateSlotObject1PopIn()
    {
        // Same pop-in, one-page, pop-out cycle as the reel window, using tutorial_m1_2 with no
        // label text set in code.
        m_SlotObjectObj1 = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_m1_2", m_PopupPanel);

        m_SlotObjectObj1.transform.Find("window_a").animation.Play("scale_in");
    }
    //! ステート：ポットのリール解説窓ポップインの終了処理
    void _ExitStateSlotObject1PopIn()
    {
    }
    //! ステート：ポットのリール解説窓ポップインの更新
    void _UpdateStateSlotObject1PopIn()
    {
        if (m_SlotObjectObj1.transform.Find("window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SLOT_OBJECT1);
        }
    }
    //! ステート：ポットのリール解説の初期化
    void _InitStateSlotObject1()
    {
    }
    //! ステート：ポットのリール解説の終了処理
    void _ExitStateSlotObject1()
    {
    }
    //! ステート：ポットのリール解説の更新
    void _UpdateStateSlotObject1()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_SLOT_OBJECT1_POP_OUT);
        }
    }
    //! ステート：ポットのリール解説窓ポップアウトの初期化
    void _InitStateSlotObject1PopOut()
    {
        m_SlotObjectObj1.transform.Find("window_a").animation.Play("scale_out");
    }
    //! ステート：ポットのリール解説窓ポップアウトの終了処理
    void _ExitStateSlotObject1PopOut()
    {
        //! スロットチュートリアル（テキスト）を消す
        GameObject.Destroy(m_SlotObjectObj1);
        m_SlotObjectObj1 = null;
    }
    //! ステート：ポットのリール解説窓ポップアウトの更新
    void _UpdateStateSlotObject1PopOut()
    {
        if (m_SlotObjectObj1.transform.Find("window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SLOT_OBJECT2_POP_IN);
        }
    }
    //! ステート：リール出現解説窓ポップインの初期化
    void _InitStateSlotObject2PopIn()
    {
        // Third and last slot window, from tutorial_m1_3. Once its pop-out exit destroys it, the
        // chain section starts.
        m_SlotObjectObj2 = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_m1_3", m_PopupPanel);

        m_SlotObjectObj2.transform.Find("window_a").animation.Play("scale_in");
    }
    //! ステート：リール出現解説窓ポップインの終了処理
    void _ExitStateSlotObject2PopIn()
    {
    }
    //! ステート：リール出現解説窓ポップインの更新
    void _UpdateStateSlotObject2PopIn()
    {
        if (m_SlotObjectObj2.transform.Find("window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SLOT_OBJECT2);
        }
    }
    //! ステート：リール出現解説の初期化
    void _InitStateSlotObject2()
    {
    }
    //! ステート：リール出現解説の終了処理
    void _ExitStateSlotObject2()
    {
    }
    //! ステート：リール出現解説の更新
    void _UpdateStateSlotObject2()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_SLOT_OBJECT2_POP_OUT);
        }
    }
    //! ステート：リール出現解説窓ポップアウトの初期化
    void _InitStateSlotObject2PopOut()
    {
        m_SlotObjectObj2.transform.Find("window_a").animation.Play("scale_out");
    }
    //! ステート：リール出現解説窓ポップアウトの終了処理
    void _ExitStateSlotObject2PopOut()
    {
        //! スロットチュートリアル（テキスト）を消す
        GameObject.Destroy(m_SlotObjectObj2);
        m_SlotObjectObj2 = null;
    }
    //! ステート：リール出現解説窓ポップアウトの更新
    void _UpdateStateSlotObject2PopOut()
    {
        if (m_SlotObjectObj2.transform.Find("window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_CHAIN1_POP_IN);
        }
    }
    //! ステート：チェインの説明1の窓ポップインの初期化
    void _InitStateChain1PopIn()
    {
        //チェイン説明
        m_ChainObj = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_m1_456", m_PopupPanel);

        //6チェインを隠して4,5チェインを表示
        m_ChainObj.transform.Find("m1_6").gameObject.SetActive(false);
        // Both chain windows live in one prefab. m1_6 is hidden above and m1_45 is shown and
        // scaled in first; each window then animates on its own.
        GameObject obj = m_ChainObj.transform.Find("m1_45").gameObject;
        obj.SetActive(true);
        obj.animation.Play("scale_in");
        // First chain page; eSTATE_CHAIN1_TEXT2 replaces the text in this same text01 label.
        obj.transform.Find("text01").GetComponent<UILabel>().text = TextData.GetTextByID(211057);
    }
    //! ステート：チェインの説明1の窓ポップインの終了処理
    void _ExitStateChain1PopIn()
    {
    }
    //! ステート：チェインの説明1の窓ポップインの更新
    void _UpdateStateChain1PopIn()
    {
        if (m_ChainObj.transform.Find("m1_45").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_CHAIN1_TEXT1);
        }
    }
    //! ステート：チェインの説明文1の初期化
    void _InitStateChain1Text1()
    {

    }
    //! ステート：チェインの説明文1の終了処理
    void _ExitStateChain1Text1()
    {
    }
    //! ステート：チェインの説明文1の更新
    void _UpdateStateChain1Text1()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_CHAIN1_TEXT2);
        }
    }
    //! ステート：チェインの説明文2の初期化
    void _InitStateChain1Text2()
    {
        // The second chain page only changes text01 of m1_45; the window stays open.
        GameObject obj = m_ChainObj.transform.Find("m1_45").gameObject;
        obj.transform.Find("text01").GetComponent<UILabel>().text = TextData.GetTextByID(211058);
    }
    //! ステート：チェインの説明文2の終了処理
    void _ExitStateChain1Text2()
    {
    }
    //! ステート：チェインの説明文2の更新
    void _UpdateStateChain1Text2()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_CHAIN1_POP_OUT);
        }
    }
    //! ステート：チェインの説明1の窓ポップアウトの初期化
    void _InitStateChain1PopOut()
    {
        GameObject obj = m_ChainObj.transform.Find("m1_45").gameObject;
        obj.animation.Play("scale_out");
    }
    //! ステート：チェインの説明1の窓ポップアウトの終了処理
    void _ExitStateChain1PopOut()
    {
        // Hides only m1_45. The prefab stays loaded because m1_6 is shown next from the same
        // object.
        m_ChainObj.transform.Find("m1_45").gameObject.SetActive(false);
    }
    //! ステート：チェインの説明1の窓ポップアウトの更新
    void _UpdateStateChain1PopOut()
    {
        if (m_ChainObj.transform.Find("m1_45").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_CHAIN2_POP_IN);
        }
    }
    //! ステート：チェインの説明2の窓ポップインの初期化
    void _InitStateChain2PopIn()
    {
        // The second chain window was inactive since pop-in of the first, so it is activated
        // before its scale_in plays. Two labels are filled at once and read as a single page.
        GameObject obj = m_ChainObj.transform.Find("m1_6").gameObject;
        obj.SetActive(true);
        obj.animation.Play("scale_in");
        obj.transform.Find("text01").GetComponent<UILabel>().text = TextData.GetTextByID(211059);
        obj.transform.Find("text02").GetComponent<UILabel>().text = TextData.GetTextByID(211060);
    }
    //! ステート：チェインの説明2の窓ポップインの終了処理
    void _ExitStateChain2PopIn()
    {
    }
    //! ステート：チェインの説明2の窓ポップインの更新
    void _UpdateStateChain2PopIn()
    {
        if (m_ChainObj.transform.Find("m1_6").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_CHAIN2_TEXT1);
        }
    }
    //! ステート：チェインの説明文2-1の初期化
    void _InitStateChain2Text1()
    {

    }
    //! ステート：チェインの説明文2-1の終了処理
    void _ExitStateChain2Text1()
    {
    }
    //! ステート：チェインの説明文2-1の更新
    void _UpdateStateChain2Text1()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_CHAIN2_POP_OUT);
        }
    }
    //! ステート：チェインの説明2の窓ポップアウトの初期化
    void _InitStateChain2PopOut()
    {
        GameObject obj = m_ChainObj.transform.Find("m1_6").gameObject;
        obj.animation.Play("scale_out");
    }
    //! ステート：チェインの説明2の窓ポップアウトの終了処理
    void _ExitStateChain2PopOut()
    {
        //! チェインチュートリアルのobjを消す
        GameObject.Destroy(m_ChainObj);
        // Frees the whole chain prefab, both windows included.
        m_ChainObj = null;
    }
    //! ステート：チェインの説明2の窓ポップアウトの更新
    void _UpdateStateChain2PopOut()
    {
        if (m_ChainObj.transform.Find("m1_6").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKILL1_POP_IN);
        }
    }
    //! ステート：スキル解説の説明1の窓ポップインの初期化
    void _InitStateSkill1PopIn()
    {
        // Second copy of tutorial_d3_7_13 in m_SkillObj1; the first copy was destroyed when the
        // coin section ended.
        m_SkillObj1 = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_d3_7_13", m_PopupPanel);

        m_SkillObj1.transform.Find("window_a").animation.Play("scale_in");
        m_SkillObj1.transform.Find("window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(211010);
    }
    //! ステート：スキル解説の説明1の窓ポップインの終了処理
    void _ExitStateSkill1PopIn()
    {
    }
    //! ステート：スキル解説の説明1の窓ポップインの更新
    void _UpdateStateSkill1PopIn()
    {
        if (m_SkillObj1.transform.Find("window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKILL1_TEXT1);
        }
    }
    //! ステート：スキル解説の説明文1の初期化
    void _InitStateSkill1Text1()
    {

    }
    //! ステート：スキル解説の説明文1の終了処理
    void _ExitStateSkill1Text1()
    {
    }
    //! ステート：スキル解説の説明文1の更新
    void _UpdateStateSkill1Text1()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKILL1_POP_OUT);
        }
    }
    //! ステート：スキル解説1の窓ポップアウトの初期化
    void _InitStateSkill1PopOut()
    {
        m_SkillObj1.transform.Find("window_a").animation.Play("scale_out");
    }
    //! ステート：スキル解説1の窓ポップアウトの終了処理
    void _ExitStateSkill1PopOut()
    {
        //! スキルチュートリアルの解説1（テキスト）を消す
        GameObject.Destroy(m_SkillObj1);
        m_SkillObj1 = null;
    }
    //! ステート：スキル解説1の窓ポップアウトの更新
    void _UpdateStateSkill1PopOut()
    {
        if (m_SkillObj1.transform.Find("window_a").animation.isPlaying == true)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKILL2_POP_IN);
        }
    }
    //! ステート：スキルの説明1-1の窓ポップインの初期化
    void _InitStateSkill2PopIn()
    {
        // Skill window from tutorial_m2. Its label is text1 inside m2_1window_a, not the text
        // label used by the other prefabs.
        m_SkillObj2 = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_m2", m_PopupPanel);

        m_SkillObj2.transform.Find("m2_1window_a").animation.Play("scale_in");
        m_SkillObj2.transform.Find("m2_1window_a/text1").GetComponent<UILabel>().text = TextData.GetTextByID(211135);
    }
    //! ステート：スキルの説明1-1の窓ポップインの終了処理
    void _ExitStateSkill2PopIn()
    {
    }
    //! ステート：スキルの説明1の窓ポップインの更新
    void _UpdateStateSkill2PopIn()
    {
        if (m_SkillObj2.transform.Find("m2_1window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKILL2_TEXT1);
        }
    }

    //! ステート：スキル指差し開始の初期化
    void _InitStateSkill2Text1()
    {
    }
    //! ステート：スキル指差し開始の終了処理
    void _ExitStateSkill2Text1()
    {
    }
    //! ステート：スキル指差し開始の更新
    void _UpdateStateSkill2Text1()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKILL2_POP_OUT);
        }
    }
    //! ステート：スキルの説明1-1の窓ポップアウトの初期化
    void _InitStateSkill2PopOut()
    {
        m_SkillObj2.transform.Find("m2_1window_a").animation.Play("scale_out");
    }
    //! ステート：スキルの説明1-1の窓ポップアウトの終了処理
    void _ExitStateSkill2PopOut()
    {
        //! スキルチュートリアルの説明2（テキスト）を消す
        GameObject.Destroy(m_SkillObj2);
        m_SkillObj2 = null;
    }
    //! ステート：スキルの説明1-1の窓ポップアウトの更新
    void _UpdateStateSkill2PopOut()
    {
        if (m_SkillObj2.transform.Find("m2_1window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKILL3_POP_IN);
        }
    }
    //! ステート：スキルの説明2の窓ポップインの初期化
    void _InitStateSkill3PopIn()
    {
        // First copy of tutorial_m2_2 in m_SkillObj3. It is destroyed at the exit of
        // eSTATE_SKILL3_POP_OUT and loaded again in eSTATE_SKILL_USE_WAIT_IN.
        m_SkillObj3 = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_m2_2", m_PopupPanel);

        m_SkillObj3.transform.Find("m2_2_window_a").animation.Play("scale_in");
        m_SkillObj3.transform.Find("m2_2_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(211136);
        // While the window pops in, skillCharge of active cards 0 to 5 is set to each card's
        // GetSkillChargeMax(), so those cards are fully charged before the player is asked to use
        // a skill.
        PlayerData playerData = DataManager.Instance().playerData;
        for (int i = 0; i < 6; i++)
        {
            playerData.GetActiveCard(i).skillCharge = playerData.GetActiveCard(i).GetSkillChargeMax();
        }
    }
    //! ステート：スキルの説明2の窓ポップインの終了処理
    void _ExitStateSkill3PopIn()
    {
    }
    //! ステート：スキルの説明2の窓ポップインの更新
    void _UpdateStateSkill3PopIn()
    {
        if (m_SkillObj3.transform.Find("m2_2_window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKILL3_TEXT1);
        }
    }
    //! ステート：スキル指差ししてくださいの初期化
    void _InitStateSkill3Text1()
    {
    }
    //! ステート：スキル指差ししてくださいの終了処理
    void _ExitStateSkill3Text1()
    {
    }
    //! ステート：スキル指差ししてくださいの更新
    void _UpdateStateSkillt3Text1()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKILL3_POP_OUT);
        }
    }
    //! ステート：スキルの説明2の窓ポップアウトの初期化
    void _InitStateSkill3PopOut()
    {
        m_SkillObj3.transform.Find("m2_2_window_a").animation.Play("scale_out");
    }
    //! ステート：スキルの説明2の窓ポップアウトの終了処理
    void _ExitStateSkill3PopOut()
    {
        //! スキルチュートリアルの説明4（テキスト）を消す
        GameObject.Destroy(m_SkillObj3);
        m_SkillObj3 = null;
    }
    //! ステート：スキルの説明2の窓ポップアウトの更新
    void _UpdateStateSkill3PopOut()
    {
        if (m_SkillObj3.transform.Find("m2_2_window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKILL_USE_WAIT_IN);
        }
    }
    //! ステート：スキル開始まで待機インアニメーションの初期化
    void _InitStateSkillUseWaitIn()
    {
        //スキル演出開始前の黒背景
        m_SkillBlackBack = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_m2_3", m_PopupPanel);
        // The background needs two TweenColorObneren components on the prefab, in this order: [0]
        // fades in and [1] fades out. [1] is disabled so it cannot run during the fade-in.
        TweenColorObneren[] tweens = m_SkillBlackBack.GetComponents<TweenColorObneren>();
        // Starts the fade-in tween. _UpdateStateSkillUseWaitIn waits until that tween's
        // tweenFactor reaches 1.
        tweens[0].Play(true);
        tweens[1].enabled = false;

        // Hides character 0's skill sign while the dark background is up; the exit of
        // eSTATE_SKILL_USE_WAIT_OUT shows it again.
        Player.Instance().character[0].isSkillSignVisible = false;
        //スキル説明窓を再生成してアニメーション再生
        m_SkillObj3 = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_m2_2", m_PopupPanel);

        // m_SkillObj3 was destroyed at the exit of eSTATE_SKILL3_POP_OUT, so a fresh copy is
        // loaded here. Its text starts as the message that the wait step shows while m_PressCheck
        // is false.
        m_SkillObj3.transform.Find("m2_2_window_a").animation.Play("scale_in");
        m_SkillObj3.transform.Find("m2_2_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(211127);

    }
    //! ステート：スキル開始まで待機インアニメーションの終了処理
    void _ExitStateSkillUseWaitIn()
    {
    }
    //! ステート：スキル開始まで待機インアニメーションの更新
    void _UpdateStateSkillUseWaitIn()
    {
        // Both conditions must hold, the background fade at 1 and the window's scale_in finished,
        // so whichever ends last decides the transition frame.
        TweenColorObneren[] tweens = m_SkillBlackBack.GetComponents<TweenColorObneren>();
        if (tweens[0].tweenFactor >= 1f)
        {
            if (m_SkillObj3.transform.Find("m2_2_window_a").animation.isPlaying == false)
            {
                _ChangeState(ETutorialBattleState.eSTATE_SKILL_USE_WAIT);
            }
        }
    }

    //! ステート：スキル開始まで待機の初期化
    void _InitStateSkillUseWait()
    {
        // Both flags start false, so the prompt is shown and only an isGoNextState set during this
        // step moves on. The game is still paused from eSTATE_COIN_ATTACK_WINDOW_POP_IN.
        m_PressCheck = false;
        m_IsGoNextState = false;
        // Sets isPauseIgnore on character 2's skill button for this step only. The exit handler
        // clears it before the fade-out begins.
        Player.Instance().character[2].skillButton.isPauseIgnore = true;
    }
    //! ステート：スキル開始まで待機の終了処理
    void _ExitStateSkillUseWait()
    {
        Player.Instance().character[2].skillButton.isPauseIgnore = false;
    }
    //! ステート：スキル開始まで待機の処理
    void _UpdateStateSkillUseWait()
    {
        // Checked every frame. While m_PressCheck is true, skill_sigh_a is hidden and text 211128
        // is shown; otherwise the sign and text 211127 return, so clearing isPressCheck from
        // outside brings the prompt back.
        if (m_PressCheck)
        {
            //! ステート：スキルが開始した
            m_SkillBlackBack.transform.Find("skill_sigh_a").gameObject.SetActive(false);
            m_SkillObj3.transform.Find("m2_2_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(211128);
        }
        else
        {
            m_SkillBlackBack.transform.Find("skill_sigh_a").gameObject.SetActive(true);
            m_SkillObj3.transform.Find("m2_2_window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(211127);
        }
        // Only isGoNextState ends this step; m_PressCheck changes what is shown but never the
        // step.
        if (m_IsGoNextState)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKILL_USE_WAIT_OUT);
        }
    }

    //! ステート：スキル開始まで待機アウトアニメーションの初期化
    void _InitStateSkillUseWaitOut()
    {
        // Swaps the tweens. The fade-in is disabled, and the fade-out, kept disabled since the
        // wait began, is enabled, reset and played; the update handler then waits for its
        // tweenFactor to reach 1.
        TweenColorObneren[] tweens = m_SkillBlackBack.GetComponents<TweenColorObneren>();
        tweens[0].enabled = false;
        tweens[1].enabled = true;
        tweens[1].Reset();
        tweens[1].Play(true);
        m_SkillObj3.transform.Find("m2_2_window_a").animation.Play("scale_out");
    }
    //! ステート：スキル開始まで待機アウトアニメーションの終了処理
    void _ExitStateSkillUseWaitOut()
    {
        // Frees the background and the skill window together and gives character 0 its skill sign
        // back. No later step uses either field.
        GameObject.Destroy(m_SkillBlackBack);
        m_SkillBlackBack = null;
        Player.Instance().character[0].isSkillSignVisible = true;
        GameObject.Destroy(m_SkillObj3);
        m_SkillObj3 = null;
    }
    //! ステート：スキル開始まで待機アウトアニメーションの更新
    void _UpdateStateSkillUseWaitOut()
    {
        // Same double condition as the fade-in step, now on the fade-out tween and the window's
        // scale_out.
        TweenColorObneren[] tweens = m_SkillBlackBack.GetComponents<TweenColorObneren>();
        if (tweens[1].tweenFactor >= 1f)
        {
            if (m_SkillObj3.transform.Find("m2_2_window_a").animation.isPlaying == false)
            {

                _ChangeState(ETutorialBattleState.eSTATE_SKILL_FIN_WAIT);
            }
        }
    }
    //! ステート：スキル終了まで待機の初期化
    void _InitStateSkillFinWait()
    {
        // Clears the flag that ended eSTATE_SKILL_USE_WAIT, so a second isGoNextState report is
        // needed before the closing skill text appears.
        m_IsGoNextState = false;
    }
    //! ステート：スキル終了まで待機の終了処理
    void _ExitStateSkillFinWait()
    {
    }
    //! ステート：スキル終了まで待機の処理
    void _UpdateStateSkillFinWait()
    {
        if (m_IsGoNextState)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKILL4_POP_IN);
        }
    }
    //! ステート：スキルの説明3-1の窓ポップインの初期化
    void _InitStateSkill4PopIn()
    {
        // Third copy of tutorial_d3_7_13, kept in its own field and destroyed at the exit of
        // eSTATE_SKILL4_POP_OUT.
        m_SkillObj4 = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_d3_7_13", m_PopupPanel);

        m_SkillObj4.transform.Find("window_a").animation.Play("scale_in");
        m_SkillObj4.transform.Find("window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(211063);
    }
    //! ステート：スキルの説明3-1の窓ポップインの終了処理
    void _ExitStateSkill4PopIn()
    {
    }
    //! ステート：スキルの説明3-1の窓ポップインの更新
    void _UpdateStateSkill4PopIn()
    {
        if (m_SkillObj4.transform.Find("window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKILL4_TEXT1);
        }
    }
    //! ステート：スキル解説の説明文4の初期化
    void _InitStateSkill4Text1()
    {

    }
    //! ステート：スキル解説の説明文4の終了処理
    void _ExitStateSkill4Text1()
    {
    }
    //! ステート：スキル解説の説明文4の更新
    void _UpdateStateSkill4Text1()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKILL4_POP_OUT);
        }
    }
    //! ステート：スキル解説4の窓ポップアウトの初期化
    void _InitStateSkill4PopOut()
    {
        m_SkillObj4.transform.Find("window_a").animation.Play("scale_out");
    }
    //! ステート：スキル解説4の窓ポップアウトの終了処理
    void _ExitStateSkill4PopOut()
    {
        //! スキルチュートリアルの解説4（テキスト）を消す
        GameObject.Destroy(m_SkillObj4);
        m_SkillObj4 = null;
    }
    //! ステート：スキル解説4の窓ポップアウトの更新
    void _UpdateStateSkill4PopOut()
    {
        if (m_SkillObj4.transform.Find("window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKULL_COIN_DROP_POP_IN);
        }
    }
    //! ステート：ドクロ本体コインドロップボタンの初期化
    void _InitStateSkullCoinDropPopIn()
    {
        //! ドクロ本体から降ってくるコインの解説
        m_AttackObj = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_d3_7_13", m_PopupPanel);

        // m_AttackObj holds this window, another copy of tutorial_d3_7_13. Its pop-out exit
        // destroys it before the coin is dropped.
        m_AttackObj.transform.Find("window_a").animation.Play("scale_in");
        m_AttackObj.transform.Find("window_a/text").GetComponent<UILabel>().text = TextData.GetTextByID(211012);
    }
    //! ステート：ドクロ本体コインドロップボタンの終了処理
    void _ExitStateSkullCoinDropPopIn()
    {
    }
    //! ステート：ドクロ本体コインドロップボタンの更新
    void _UpdateStateSkullCoinDropPopIn()
    {
        if (m_AttackObj.transform.Find("window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKULL_COIN_DROP_TEXT1);
        }
    }
    //! ステート：ドクロ本体コインドロップテキストの初期化
    void _InitStateSkullCoinDropText1()
    {
    }
    //! ステート：ドクロ本体コインドロップテキストの終了処理
    void _ExitStateSkullCoinDropText1()
    {
    }
    //! ステート：ドクロ本体コインドロップテキストの更新
    void _UpdateStateSkullCoinDropText1()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKULL_COIN_DROP_POP_OUT);
        }
    }
    //! ステート：ドクロ本体コインドロップボタンのポップアウトの初期化
    void _InitStateSkullCoinDropPopOut()
    {
        m_AttackObj.transform.Find("window_a").animation.Play("scale_out");
    }
    //! ステート：ドクロ本体コインドロップボタンのポップアウトの終了処理
    void _ExitStateSkullCoinDropPopOut()
    {
        //! ドクロコインの解説
        GameObject.Destroy(m_AttackObj);
        // The window is freed before eSTATE_SKULL_COIN_DROP begins, so nothing covers the screen
        // while the coin falls.
        m_AttackObj = null;
    }
    //! ステート：ドクロ本体コインドロップボタンのポップアウトの更新
    void _UpdateStateSkullCoinDropPopOut()
    {
        if (m_AttackObj.transform.Find("window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKULL_COIN_DROP);
        }
    }
    //! ステート：ドクロ本体コインドロップの初期化
    void _InitStateSkullCoinDrop()
    {
        // Sets the DropBox pause flag, turns all camera masks off and unpauses the game so the
        // coin below can fall. eSTATE_SKULL_COIN1_POP_IN reverses all three settings.
        DropBox.Instance().pause = true;
        CameraMask.Instance().CameraMaskAllOff();
        PauseManager.SetPause(false);
        //! ドクロを倒す用のコインをランダム方向で降らせる。
        m_Coin = DropBoxObject.Instance().Drop(DropObjectData.EDropType.eDROP_TYPE_SKULL, null, 0, 1.6f);
    }
    //! ステート：ドクロ本体コインドロップの終了処理
    void _ExitStateSkullCoinDrop()
    {
    }
    //! ステート：ドクロ本体コインドロップの更新
    void _UpdateStateSkullCoinDrop()
    {
        // m_Coin now holds the coin returned by Drop, replacing the player's shot coin. The step
        // waits, with no time limit, for this coin's first hit.
        if (m_Coin.GetComponent<DropObject>().isFirstHit)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKULL_COIN_WAIT);
        }
    }
    //! ステート：ドクロ本体コインドロップまで待機の初期化
    void _InitStateSkullCoinWait()
    {
    }
    //! ステート：ドクロ本体コインドロップまで待機の終了処理
    void _ExitStateSkullCoinWait()
    {
    }
    //! ステート：ドクロ本体コインドロップまで待機の更新
    void _UpdateStateSkullCoinWait()
    {
        //! 待機 1秒程度待つ
        if (m_Time >= 1f)
        {
            // m_Time already includes the delta from the hit frame, so at 60 fps the m_Time >= 1f
            // check passes on about the 60th frame after the hit.
            _ChangeState(ETutorialBattleState.eSTATE_SKULL_COIN1_POP_IN);
        }
    }
    //! ステート：ドクロ本体コインドロップの説明1の初期化
    void _InitStateSkullCoin1PopIn()
    {
        //ドクロ落とすコインの説明
        m_SkullCoinObj = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_m3", m_PopupPanel);

        //アニメーション再生と説明文の設定
        m_SkullCoinObj.transform.Find("m3_window_a").animation.Play("scale_in");
        // The tutorial_m3 prefab holds three windows shown in turn. Only m3_window_a is visible at
        // first; the other two are hidden here and switched on by the SKULL_COIN2 and SKULL_COIN3
        // pop-ins.
        m_SkullCoinObj.transform.Find("m3_window_a/text2").GetComponent<UILabel>().text = TextData.GetTextByID(211013);
        //! 最初みせない
        m_SkullCoinObj.transform.Find("m3_01window_a").gameObject.SetActive(false);
        m_SkullCoinObj.transform.Find("m3_02window_a").gameObject.SetActive(false);

        //! ドロップボックスのポーズを解除
        DropBox.Instance().pause = false;
        // Undoes the drop step's settings: the DropBox pause flag is cleared, camera masks are
        // turned back on and the game is paused for reading. It stays paused until eSTATE_BATTLE.
        CameraMask.Instance().CameraMaskAllOn();
        PauseManager.SetPause(true);
    }
    //! ステート：ドクロ本体コインドロップの説明1の終了処理
    void _ExitStateSkullCoin1PopIn()
    {
    }
    //! ステート：ドクロ本体コインドロップの説明1の更新
    void _UpdateStateSkullCoin1PopIn()
    {
        //! poppin->text1
        if (m_SkullCoinObj.transform.Find("m3_window_a").animation.isPlaying == true)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKULL_COIN1_TEXT1);
        }
    }
    //! ステート：ドクロ本体コインドロップの説明テキスト１の初期化
    void _InitStateSkullCoin1Text1()
    {
    }
    //! ステート：ドクロ本体コインドロップの説明テキスト１の終了処理
    void _ExitStateSkullCoin1Text1()
    {
    }
    //! ステート：ドクロ本体コインドロップの説明テキスト１の更新
    void _UpdateStateSkullCoin1Text1()
    {
        //! text1 -> popout
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKULL_COIN1_POP_OUT);
        }

    }
    //! ステート：ドクロ本体コインドロップの説明1の窓ポップアウトの初期化
    void _InitStateSkullCoin1PopOut()
    {
        m_SkullCoinObj.transform.Find("m3_window_a").animation.Play("scale_out");
    }
    //! ステート：ドクロ本体コインドロップの説明1の窓ポップアウトの終了処理
    void _ExitStateSkullCoin1PopOut()
    {
        // Hides m3_window_a instead of destroying it, because the next two windows are children of
        // the same m_SkullCoinObj.
        m_SkullCoinObj.transform.Find("m3_window_a").gameObject.SetActive(false);
    }
    //! ステート：ドクロ本体コインドロップの説明1の窓ポップアウトの更新
    void _UpdateStateSkullCoin1PopOut()
    {
        //! popout -> popin2
        if (m_SkullCoinObj.transform.Find("m3_window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKULL_COIN2_POP_IN);
        }

    }
    //! ステート：ドクロ本体コインドロップの説明2の初期化
    void _InitStateSkullCoin2PopIn()
    {
        // The second window was hidden at the first pop-in, so it is activated before its scale_in
        // plays.
        m_SkullCoinObj.transform.Find("m3_01window_a").gameObject.SetActive(true);
        m_SkullCoinObj.transform.Find("m3_01window_a").animation.Play("scale_in");
        m_SkullCoinObj.transform.Find("m3_01window_a/text2").GetComponent<UILabel>().text = TextData.GetTextByID(211065);
    }
    //! ステート：ドクロ本体コインドロップの説明2の終了処理
    void _ExitStateSkullCoin2PopIn()
    {
    }
    //! ステート：ドクロ本体コインドロップの説明2の更新
    void _UpdateStateSkullCoin2PopIn()
    {
        //! poppin->text2
        if (m_SkullCoinObj.transform.Find("m3_01window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKULL_COIN2_TEXT1);
        }

    }
    //! ステート：ドクロ本体コインドロップの説明テキスト2の初期化
    void _InitStateSkullCoin2Text1()
    {

    }
    //! ステート：ドクロ本体コインドロップの説明テキスト2の終了処理
    void _ExitStateSkullCoin2Text1()
    {
    }
    //! ステート：ドクロ本体コインドロップの説明テキスト2の更新
    void _UpdateStateSkullCoin2Text1()
    {
        //! text2 -> popout
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKULL_COIN2_POP_OUT);
        }

    }
    //! ステート：ドクロ本体コインドロップの説明2の窓ポップアウトの初期化
    void _InitStateSkullCoin2PopOut()
    {
        m_SkullCoinObj.transform.Find("m3_01window_a").animation.Play("scale_out");
    }
    //! ステート：ドクロ本体コインドロップの説明2の窓ポップアウトの終了処理
    void _ExitStateSkullCoin2PopOut()
    {
        // Hides the second window; the third, from the same prefab, is shown next.
        m_SkullCoinObj.transform.Find("m3_01window_a").gameObject.SetActive(false);
    }
    //! ステート：ドクロ本体コインドロップの説明2の窓ポップアウトの更新
    void _UpdateStateSkullCOin2PopOut()
    {
        //! popout -> popin3
        if (m_SkullCoinObj.transform.Find("m3_01window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKULL_COIN3_POP_IN);
        }

    }
    //! ステート：ドクロ本体コインドロップの説明3の初期化
    void _InitStateSkullCoin3PopIn()
    {
        // Last of the three skull coin windows. After it pops out, the exit handler destroys the
        // whole tutorial_m3 prefab.
        m_SkullCoinObj.transform.Find("m3_02window_a").gameObject.SetActive(true);
        m_SkullCoinObj.transform.Find("m3_02window_a").animation.Play("scale_in");
        m_SkullCoinObj.transform.Find("m3_02window_a/text2").GetComponent<UILabel>().text = TextData.GetTextByID(211066);
    }
    //! ステート：ドクロ本体コインドロップの説明3の終了処理
    void _ExitStateSkullCoin3PopIn()
    {
    }
    //! ステート：ドクロ本体コインドロップの説明3の更新
    void _UpdateStateSkullCoin3PopIn()
    {
        //! poppin->text3
        if (m_SkullCoinObj.transform.Find("m3_02window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKULL_COIN3_TEXT1);
        }

    }
    //! ステート：ドクロ本体コインドロップの説明テキスト3の初期化
    void _InitStateSkullCoin3Text1()
    {

    }
    //! ステート：ドクロ本体コインドロップの説明テキスト3の終了処理
    void _ExitStateSkullCoin3Text1()
    {
    }
    //! ステート：ドクロ本体コインドロップの説明テキスト3の更新
    void _UpdateStateSkullCoin3Text1()
    {
        //! text3 -> popout
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_SKULL_COIN3_POP_OUT);
        }

    }
    //! ステート：ドクロ本体コインドロップの説明3の窓ポップアウトの初期化
    void _InitStateSkullCoin3PopOut()
    {
        m_SkullCoinObj.transform.Find("m3_02window_a").animation.Play("scale_out");
    }
    //! ステート：ドクロ本体コインドロップの説明3の窓ポップアウトの終了処理
    void _ExitStateSkullCoin3PopOut()
    {
        //! ドクロコイン説明Objectを消す
        GameObject.Destroy(m_SkullCoinObj);
        // The field is reused straight away by the HP explanation, which loads tutorial_m3_1 into
        // it.
        m_SkullCoinObj = null;
    }
    //! ステート：ドクロ本体コインドロップの説明3の窓ポップアウトの更新
    void _UpdateStateSkullCOin3PopOut()
    {
        //! popout -> HP解説
        if (m_SkullCoinObj.transform.Find("m3_02window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_HP1_POP_IN);
        }
    }
    //! ステート：HP解説ポップインの初期化
    void _InitStateHp1PopIn()
    {
        //HP説明
        m_SkullCoinObj = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_m3_1", m_PopupPanel);

        //それぞれ文字の差し替えを行うべし
        m_SkullCoinObj.transform.Find("m3_1_window_a/text1").GetComponent<UILabel>().text = TextData.GetTextByID(211137);
        // The sign started here is stopped at the exit of eSTATE_HP1_TEXT1, so it covers only this
        // first HP page.
        m_SoundSign = SoundCommon.PlaySound(SE_TUTORIAL_SIGN, false);
    }
    //! ステート：HP解説ポップインの終了処理
    void _ExitStateHp1PopIn()
    {
    }
    //! ステート：HP解説ポップインの更新
    void _UpdateStateHp1PopIn()
    {
        if (m_SkullCoinObj.transform.Find("m3_1_window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_HP1_TEXT1);
        }
    }
    //! ステート：HP１テキスト１の初期化
    void _InitStateHp1Text1()
    {
    }
    //! ステート：HP１テキスト１の終了処理
    void _ExitStateHp1Text1()
    {
        if (m_SoundSign != null)
        {
            m_SoundSign.audio.Stop();
            GameObject.Destroy(m_SoundSign);
        }
    }
    //! ステート：HP１テキスト１の更新
    void _UpdateStateHp1Text1()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_HP1_TEXT1_POP_OUT);
        }

    }
    //! ステート：HP１テキストポップアウトの初期化
    void _InitStateHp1Text1PopOut()
    {
        // Closes the first HP window. Its exit destroys this copy, and a fresh tutorial_m3_1 is
        // loaded after the boss attack.
        m_SkullCoinObj.transform.Find("m3_1_window_a").animation.Play("scale_out");
    }
    //! ステート：HP１テキストポップアウトの終了処理
    void _ExitStateHp1Text1PopOut()
    {
        // HPチュートリアルは消せ
        GameObject.Destroy(m_SkullCoinObj);
        m_SkullCoinObj = null;
    }
    //! ステート：HP１テキストポッアウトの更新
    void _UpdateStateHp1Text1PopOut()
    {
        //! text1 ->　ボス攻撃
        if (m_SkullCoinObj.transform.Find("m3_1_window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_HP1_BOSS_ATTACK);
        }
    }
    //! ステート：HP１テキスト２ボス攻撃の初期化
    void _InitStateHp1BossAttack()
    {
        // Clears the flag, then calls AddAttackNum on the first entry of bossDataList. The step
        // then waits for isGoNextState from outside code while the game is still paused from
        // eSTATE_SKULL_COIN1_POP_IN.
        m_IsGoNextState = false;
        BossData boss = DataManager.Instance().bossDataManager.bossDataList[0];
        boss.AddAttackNum();
    }
    //! ステート：HP１テキスト２ボス攻撃の終了処理
    void _ExitStateHp1BossAttack()
    {

    }
    //! ステート：HP１テキスト２ボス攻撃の更新
    void _UpdateStateHp1BossAttack()
    {
        if (m_IsGoNextState == true)
        {
            _ChangeState(ETutorialBattleState.eSTATE_HP1_TEXT2_POP_IN);
        }
    }
    //! ステート：HP解説ポップインの初期化
    void _InitStateHp1Text2PopIn()
    {
        //HP説明
        m_SkullCoinObj = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_m3_1", m_PopupPanel);

        //アニメーション再生
        m_SkullCoinObj.transform.Find("m3_1_window_a").animation.Play("scale_in");

        //それぞれ文字の差し替えを行うべし
        m_SkullCoinObj.transform.Find("m3_1_window_a/text1").GetComponent<UILabel>().text = TextData.GetTextByID(211125);
        //! サウンド再生
        m_SoundSign = SoundCommon.PlaySound(SE_TUTORIAL_SIGN, false);
    }
    //! ステート：HP解説ポップインの終了処理
    void _ExitStateHp1Text2PopIn()
    {
    }
    //! ステート：HP解説ポップインの更新
    void _UpdateStateHp1Text2PopIn()
    {
        //! ポップイン -> Text２
        if (m_SkullCoinObj.transform.Find("m3_1_window_a").animation.isPlaying == false)
        {
            // The sign started when this window was loaded is not stopped on this page. It keeps
            // playing through the character change and the later HP pages until the exit of
            // eSTATE_HP1_TEXT5.
            _ChangeState(ETutorialBattleState.eSTATE_HP1_TEXT2);
        }
    }
    //! ステート：HP１テキスト２の初期化
    void _InitStateHp1Text2()
    {

    }
    //! ステート：HP１テキスト２の終了処理
    void _ExitStateHp1Text2()
    {
    }
    //! ステート：HP１テキスト２の更新
    void _UpdateStateHp1Text2()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_HP1_TEXT2_POP_OUT);
        }

    }
    //! ステート：HP１テキスト２ポップアウトの初期化
    void _InitStateHp1Text2PopOut()
    {
        m_SkullCoinObj.transform.Find("m3_1_window_a").animation.Play("scale_out");
    }
    //! ステート：HP１テキスト２ポップアウトの終了処理
    void _ExitStateHp1Text2PopOut()
    {
        //! HPチュートリアル — テキスト２　は消せ
        GameObject.Destroy(m_SkullCoinObj);
        // The second tutorial_m3_1 copy is destroyed here; the third is loaded after the character
        // change.
        m_SkullCoinObj = null;
    }
    //! ステート：HP１テキスト２ポップアウトの更新
    void _UpdateStateHp1Text2PopOut()
    {
        //! Text２ - >　デフォキャラ
        if (m_SkullCoinObj.transform.Find("m3_1_window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_HP1_CHANGE_CHARACTER);
        }
    }
    //! ステート：デフォキャラ入れ替えの初期化
    void _InitStateHp1ChangeCharacter()
    {
        //! キャラ入れ替えの瞬間を待つ
        m_IsGoNextState = false;
    }
    //! ステート：デフォキャラ入れ替えの終了処理
    void _ExitStateHp1ChangeCharacter()
    {

    }
    //! ステート：デフォキャラ入れ替えの更新
    void _UpdateStateHp1ChangeCharacter()
    {
        //　入れ替わった後に解説
        if (m_IsGoNextState == true)
        {
            // Waits for outside code to report the character swap through isGoNextState, which was
            // cleared when this step began.
            _ChangeState(ETutorialBattleState.eSTATE_HP1_TEXT3_POP_IN);
        }
    }
    //! ステート：HP解説ポップインの初期化
    void _InitStateHp1Text3PopIn()
    {
        //HP説明
        m_SkullCoinObj = GameLoader.Instance().AssetLoadObject(PREFAB_PATH + "tutorial_m3_1", m_PopupPanel);

        //アニメーション再生
        m_SkullCoinObj.transform.Find("m3_1_window_a").animation.Play("scale_in");

        //それぞれ文字の差し替えを行うべし
        m_SkullCoinObj.transform.Find("m3_1_window_a/text1").GetComponent<UILabel>().text = TextData.GetTextByID(211126);
    }
    //! ステート：HP解説ポップインの終了処理
    void _ExitStateHp1Text3PopIn()
    {
    }
    //! ステート：HP解説ポップインの更新
    void _UpdateStateHp1Text3PopIn()
    {
        //! ポップイン -> Text３
        if (m_SkullCoinObj.transform.Find("m3_1_window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_HP1_TEXT3);
        }
    }
    //! ステート：HP１テキスト３の初期化
    void _InitStateHp1Text3()
    {

    }
    //! ステート：HP１テキスト３の終了処理
    void _ExitStateHp1Text3()
    {
    }
    //! ステート：HP１テキスト３の更新
    void _UpdateStateHp1Text3()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_HP1_TEXT4);
        }

    }
    //! ステート：HP１テキスト４の初期化
    void _InitStateHp1Text4()
    {
        // Pages 4 and 5 reuse the third HP window, only replacing the text in text1.
        m_SkullCoinObj.transform.Find("m3_1_window_a/text1").GetComponent<UILabel>().text = TextData.GetTextByID(211067);
    }
    //! ステート：HP１テキスト４の終了処理
    void _ExitStateHp1Text4()
    {
    }
    //! ステート：HP１テキスト４の更新
    void _UpdateStateHp1Text4()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_HP1_TEXT5);
        }

    }
    //! ステート：HP１テキスト５の初期化
    void _InitStateHp1Text5()
    {
        m_SkullCoinObj.transform.Find("m3_1_window_a/text1").GetComponent<UILabel>().text = TextData.GetTextByID(211068);
    }
    //! ステート：HP１テキスト５の終了処理
    void _ExitStateHp1Text5()
    {
        // Stops the sign started in eSTATE_HP1_TEXT2_POP_IN, which has played since that window
        // opened.
        if (m_SoundSign != null)
        {
            m_SoundSign.audio.Stop();
            GameObject.Destroy(m_SoundSign);
        }
    }
    //! ステート：HP１テキスト５の更新
    void _UpdateStateHp1Text5()
    {
        if (Input.GetButtonDown("Fire1") && (m_Time > 0.6f))
        {
            _ChangeState(ETutorialBattleState.eSTATE_HP1_POP_OUT);
        }

    }
    //! ステート：HP解説ポップアウトの初期化
    void _InitStateHp1PopOut()
    {
        m_SkullCoinObj.transform.Find("m3_1_window_a").animation.Play("scale_out");
    }
    //! ステート：HP解説ポップアウトの終了処理
    void _ExitStateHp1PopOut()
    {
        // HPチュートリアルは消せ
        GameObject.Destroy(m_SkullCoinObj);
        // Frees the last tutorial window. From here on, none of the window fields points to a live
        // object.
        m_SkullCoinObj = null;
    }
    //! ステート：HP解説ポッアウトの更新
    void _UpdateStateHp1PopOut()
    {
        if (m_SkullCoinObj.transform.Find("m3_1_window_a").animation.isPlaying == false)
        {
            _ChangeState(ETutorialBattleState.eSTATE_BATTLE);
        }
    }
    //! ステート：バトル中の初期化
    void _InitStateBattle()
    {
        // Returns the battle to normal play. The game is unpaused for the first time since
        // eSTATE_SKULL_COIN1_POP_IN, and skull coin drops, turned off in Start, are turned back
        // on.
        PauseManager.SetPause(false);
        DropBoxObject.Instance().isDropSkullCoin = true;    //! ドクロ落とすようにした
    }
    //! ステート：バトル中の終了処理
    void _ExitStateBattle()
    {
    }
    //! ステート：バトル中の更新
    void _UpdateStateBattle()
    {
    }
    #endregion
}
