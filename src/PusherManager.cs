/*
 * Runs one pusher quest scene as a state machine, from the opening effects through monster and
 * boss battles, clear and treasure effects, continue, tips and the final scene load. Awake builds
 * the helpers (battle, continue, item, shop and at most one tutorial) and the UI, and Start
 * chooses the background, the BGM and the first state, depending on whether the quest is starting
 * fresh or already under way. Each frame, Update runs the current state's update handler and then
 * ticks the helpers. State changes go through _ChangeState, which calls the old state's exit
 * handler, stores the new state and calls its init handler. The roulette, jackpot and end states
 * fade out, save coins, start an async scene load and then park the machine in eSTATE_NONE, so no
 * handler runs until the scene is replaced.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PusherManager : MonoBehaviour
{
    /// <summary>
    /// Scene object name that Instance() searches for; this component must sit on an object with
    /// this exact name for the lookup to find it.
    /// </summary>
    private const string OBJECT_NAME ="pusher_manager";
    private const string UI_PROGRESS_BAR_NAME             = "ui_pusher_progress";
    private const string UI_MISSION_BOARD_NAME            = "ui_pusher_mission";
    private const string UI_5COLORS_SIGN                  = "5color_sigh_top";
    private const string UI_TIPS_TEXT_DIALOG              = "UI/prefab/parts/tips/tips_text_dialog";
    private const string UI_TIPS_ICON_DIALOG              = "UI/prefab/parts/tips/tips_icon_dialog";
    /// <summary>
    /// Prefix for tip icon materials; _InitStateGameTipsSub appends the image id as three digits,
    /// so image id 7 loads "UI/material/tips/tips_icon_007", and id 1 is the fallback when that
    /// load returns null.
    /// </summary>
    private const string UI_TIPS_ICON_MATERIAL            = "UI/material/tips/tips_icon_";
    private const string UI_SWORD_NAME                    = "icon_sword";
    private const string UI_SHIELD_NAME                   = "icon_shield";
    private const string READY_SE_NAME1                   = "sound_voice_ready";        //  「READY！」
    private const string READY_SE_NAME2                   = "sound_voice_set";          //  「Set!」
    private const string READY_SE_NAME3                   = "sound_voice_go";           //  「GO!!」
    private const string READY_SE_NAME4                   = "sound_voice_fight";        //  「FIGHT!!」
    private const string CLEAR_SE                         = "sound_voice_questclear";   //  「ミッションクリア」
    private const string GET_TREASURE_SE                  = "sound_voice_get_treasure"; //  「VOICE_GET_TREASUR」
    /// <summary>
    /// Physics step in seconds used while this scene is alive, giving 1 / 0.032 = 31.25 fixed
    /// updates per second; Start saves the previous value before applying it and OnDestroy puts it
    /// back.
    /// </summary>
    private const float  QUEST_FIXEDTIME                  = 0.032f;
    /// <summary>
    /// Both treasure timers count down in parallel in _UpdateStateGameQuestBonusTreasure, and the
    /// state only ends once both are at or below zero, so with 2 s and 0.4 s the treasure phase
    /// lasts about 2 s.
    /// </summary>
    private const float TREASURE_TIME                     = 2f;        //  宝箱獲得後、アイコン消去を開始するまでの時間
    private const float TREASURE_CLEAR_TIME               = 0.4f;      //  宝箱獲得後、アイコンが消去されるまでの時間
    private const int   SWORD_SHIELD_VIS_MAX              = 9;
    /// <summary>
    /// Lazily filled cache read by Instance(); it stays null until an object with OBJECT_NAME
    /// carrying this component has been found.
    /// </summary>
    private static PusherManager m_Instance               = null;
    
    public GameObject m_BombEffect;
    public GameObject m_BombSe;
    
    /// <summary>
    /// The three UI root transforms are looked up once in Awake and handed out through the
    /// panelNormal, panelPopup and panelVfx getters.
    /// </summary>
    private Transform m_PanelNormal           = null;
    private Transform m_PanelPopup            = null;
    private Transform m_PanelVfx              = null;
    
    /// <summary>
    /// Current state; it is eSTATE_NONE between an exit and an init, and it stays eSTATE_NONE after
    /// a scene load has been started.
    /// </summary>
    private ESceneState m_State                           = ESceneState.eSTATE_NONE;
    /// <summary>
    /// Seconds spent in the current state: _InitState sets it to zero and _UpdateState adds the
    /// frame time after each handler runs.
    /// </summary>
    private float       m_Time                            = 0.0f;
    /// <summary>
    /// Non-null once a scene load has begun; the roulette, jackpot and end updates require it to be
    /// null, so each of them starts only one load.
    /// </summary>
    private AsyncOperation m_AsyncOperation;
    private DataManager m_DataManager;

    //  開始時campのロードリクエスト
    private LoadRequest m_ReadyGoLoadReq                  = null;
    /// <summary>
    /// The ready animation instance; _UpdateStateReady waits for it alone before gameplay begins.
    /// </summary>
    private ObnerenAnimation m_ReadyGo                      = null;

    //  ミッション開始時campのロードリクエスト
    private bool m_MissionStartEnable                     = false;
    private LoadRequest m_MissionStartLoadReq             = null;
    private ObnerenAnimation m_MissionStart                 = null;

    //  ミッション完了時campのロードリクエスト
    private LoadRequest m_QuestClearLoadReq               = null;
    private ObnerenAnimation m_QuestClear                   = null;
    
    // ボーナスVFX用
    private LoadRequest m_BonusLoadReq                    = null;
    /// <summary>
    /// Treasure bonus animation; the treasure-in state waits for it to stop before icons are
    /// spawned.
    /// </summary>
    private ObnerenAnimation m_TreasureBonus                = null;
    
    // JackPat
    private bool m_IsGoJackpot    = false;
    
    //  ゲージ＆ミッションボード
    private GameObject m_QuestProgressBar                 = null;
    /// <summary>
    /// Both objects are created in Awake; the uiPusherProgress and uiPusherMission getters fetch
    /// their components from them on every access.
    /// </summary>
    private GameObject m_QuestMissionBoard                = null;
    
    // 5色ゲージサイン用
    private GameObject m_5ColorsSign                      = null;
    
    //  ミッション完遂アイコン用
    private GameObject m_dialog                           = null;
    /// <summary>
    /// Index into the filtered tip list; random in normal play, stepped by one per OK tap when the
    /// debug tips option is on.
    /// </summary>
    private int        m_TipsNo;
    
    // 剣と盾アイコン用
    private GameObject m_SwordCountObj                    = null;
    private GameObject m_ShieldCountObj                   = null;
    
    //  戦闘クラス
    private PusherBattle m_PusherBattle                   = null;

    //  コンティニュークラス
    private PusherContinue m_PusherContinue               = null;    //  コンティニュークラス
    
    //  アイテムクラス
    private PusherItem m_PusherItem                       = null;

    //  ショップクラス
    private PusherShop m_PusherShop                       = null;    //  ショップクラス

    //  チュートリアル
    private PusherBattleTutorial m_BattleTutorial         = null;
    /// <summary>
    /// At most one of the two tutorials exists, because Awake creates them for disjoint tutorial
    /// states.
    /// </summary>
    private PusherQuestTutorial  m_QuestTutorial          = null;
    
    //  計測用パラメータとか
    private float m_TreasureTime                          = 0.0f;
    private float m_TreasureClearTime                     = 0.0f;
    /// <summary>
    /// Time.fixedDeltaTime as it was before Start replaced it; OnDestroy restores it.
    /// </summary>
    private float m_FixedTimeOriginal                     = 0.0f;
    
    //  JackpotStart（既存のJackpotStartとは別のもの。コードが汚い……）
    private JackpotStartEffect m_GoJackpotEffect          = null;
    
    //  特攻開始演出クラス
    private float m_WaitTokkouTime                        = 0.0f;
    /// <summary>
    /// Built by _InitStateTokkou from the quest's special card list and destroyed on exit from that
    /// state.
    /// </summary>
    private StartTokkouEffect m_TokkouEffect              = null;

    //---------------------------------------
    // このインスタンスを取得
    public static PusherManager Instance()
    {
        // When the cache is empty the scene is searched by name; if nothing is found, null is
        // returned and the search is repeated on the next call.
        if( m_Instance == null )
        {
            GameObject manager = GameObject.Find( OBJECT_NAME );
            if ( manager != null )
                m_Instance = manager.GetComponent<PusherManager>();
        }
        return	m_Instance;
    }

    //  UIPanelNormalのgetter
    //---------------------------------------
    public Transform panelNormal
    {
        get{ return m_PanelNormal; }
    }

    //  UIPanelPopupのgetter
    //---------------------------------------
    public Transform panelPopup
    {
        get{ return m_PanelPopup; }
    }

    //  UIPanelVfxのgetter
    //---------------------------------------
    public Transform panelVfx
    {
        get{ return m_PanelVfx; }
    }
    
    //  ChainBonusゲージ
    //---------------------------------------
    public UIPusherProgress uiPusherProgress
    {
        get
        {
            // The component is fetched on every access rather than cached, so callers that use it
            // several times per frame repeat the lookup.
            return m_QuestProgressBar.GetComponent<UIPusherProgress>();
        }
    }
    
    //  ミッションボード
    //---------------------------------------
    public UIPusherMission uiPusherMission
    {
        get
        {
            return m_QuestMissionBoard.GetComponent<UIPusherMission>();
        }
    }
    
    //  5色サイン
    //---------------------------------------
    public GameObject ui5ColorsSign
    {
        get
        {
            return m_5ColorsSign;
        }
    }

    
    //---------------------------------------
    // 戦闘クラスのgetter
    public PusherBattle pusherBattle
    {
        get { return m_PusherBattle; }
    }

    //  コンティニュークラスのgetter
    //---------------------------------------
    public PusherContinue pusherContinue
    {
        get { return m_PusherContinue; }
    }    //  コンティニュークラスのgetter

    //  アイテムクラスのgetter
    //---------------------------------------
    public PusherItem pusherItem
    {
        get { return m_PusherItem; }
    }

    //  ショップクラスのgetter
    //---------------------------------------
    public PusherShop pusherShop
    {
        get { return m_PusherShop; }
    }

    //  戦闘チュートリアルクラスのgetter
    //---------------------------------------
    public PusherBattleTutorial battleTutorial
    {
        get
        {
            return m_BattleTutorial;
        }

        // Outside code can replace or clear the battle tutorial; Start and Update test it for null
        // before use.
        set
        {
            m_BattleTutorial = value;
        }
     }

    //  クエストチュートリアルクラスのgetter
    //---------------------------------------
    public PusherQuestTutorial questTutorial
    {
        get
        {
            return m_QuestTutorial;
        }
     }

    //---------------------------------------
    private void Awake()
    {
        // ResidentObject作成
        ResidentObject.Create();
        // Fills the static cache before the rest of setup so later Instance() calls find it
        // without a scene search, provided this object carries OBJECT_NAME.
        Instance();		
        // ステージアセットの事前読み込み
        LoadAssetBundle.PreLoadAssetsForQuest();
        
        //  子オブジェクトのキャッシュ
        m_PanelNormal       = GameObject.Find("ui_pusher").transform;
        // These panels must exist in the scene when Awake runs; GameObject.Find returns null for a
        // missing one and reading .transform on it throws.
        m_PanelPopup        = GameObject.Find("ui_pusher_popup").transform;
        m_PanelVfx          = GameObject.Find("ui_pusher_vfx").transform;

		// 状態
        m_State = ESceneState.eSTATE_NONE;
        m_Time = 0.0f;
        m_AsyncOperation = null;
        
        // データマネージャ取得
        m_DataManager = DataManager.Instance();
        
        // カットイン演出用リクエストの初期化
        m_ReadyGoLoadReq = null;
        m_ReadyGo = null;

        // ミッション開始演出用リクエストを初期化
        m_MissionStartEnable = false;
        m_MissionStartLoadReq = null;
        m_MissionStart = null;

        // ミッション完了演出用リクエストを初期化
        m_QuestClearLoadReq = null;
        m_QuestClear = null;
        
        // ボーナス用リクエスト初期化
        m_BonusLoadReq = null;
        m_TreasureBonus = null;
        
        // JackPot
        m_IsGoJackpot = false;
        
        // 宝箱演出用計測時間初期化
        m_TreasureTime      = 0.0f;
        m_TreasureClearTime = 0.0f;
        
        // 戦闘クラス初期化
        m_PusherBattle = new PusherBattle();

        // コンティニュークラスの初期化
        m_PusherContinue = new PusherContinue();

        // アイテムクラスの初期化
        m_PusherItem = new PusherItem();

        // ショップクラスの初期化
        m_PusherShop = new PusherShop();

        // 戦闘チュートリアルの初期化
        if( DataManager.Instance().tutorialManager != null )
        {
           // NONE or BATTLE tutorial states create the battle tutorial, MENU_QUEST or QUEST create
           // the quest tutorial; the two pairs do not overlap, so at most one tutorial object
           // exists.
           if( DataManager.Instance().tutorialManager.state == TutorialManager.ETutorialState.eSTATE_NONE ||
               DataManager.Instance().tutorialManager.state == TutorialManager.ETutorialState.eSTATE_BATTLE )
            {
                m_BattleTutorial = new PusherBattleTutorial();
            }

           if( DataManager.Instance().tutorialManager.state == TutorialManager.ETutorialState.eSTATE_MENU_QUEST ||
               DataManager.Instance().tutorialManager.state == TutorialManager.ETutorialState.eSTATE_QUEST )
            {
                m_QuestTutorial = new PusherQuestTutorial();
            }
        }

        //  UIの生成
        GameObject parent = GameObject.Find("ui_manager").transform.gameObject;
        // Gauge and mission board hang under ui_manager, while the 5-color sign goes under the
        // normal panel and is hidden until Play5ColorsSign shows it.
        m_QuestProgressBar = GameLoader.Instance().AssetLoadObject("script/UI/game_ui/pusher/ui_pusher_progress", parent.transform, null);
        m_QuestMissionBoard = GameLoader.Instance().AssetLoadObject("script/UI/game_ui/pusher/ui_pusher_mission", parent.transform, null);
        m_5ColorsSign       = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/normal/5color_sigh_top", m_PanelNormal, null);
        m_5ColorsSign.SetActive(false);

        m_WaitTokkouTime = 0.0f;
        m_TokkouEffect = null;
        
        // Clears the pause bits of mask 1022, the same mask the game and boss updates test before
        // they allow a move to roulette or jackpot.
        PauseManager.SetPause(false, 1022);
    }
    
    // 作成時のみ
    //---------------------------------------
    private void Start()
    {
        // マーキー
        MarqueeText marquee = GameObject.Find("clip_panel").GetComponent<MarqueeText>();
        // Puts the shared marquee text into its quest mode for this scene.
        marquee.SetMode(MarqueeText.EMarqueeTextMode.eMODE_QUEST);

        //  背景を差し替える
        DatabaseArea databaseArea = DataManager.Instance().questManager.questData.databaseArea;
        int bgModelId   = databaseArea.bgModelId;
        int bgTexId     = databaseArea.bgTexId;
        //  モデルを株逸れ話に置き換える
        GameObject skyObj   = Instantiate( LoadAssetBundle.Load("model/prefab/sky_" + bgModelId.ToString("D2") + "_prefab") ) as GameObject;
        Texture    skyTex   = LoadAssetBundle.Load("model/texture/BG"    + bgTexId.ToString("D5")) as Texture;
        skyObj.GetComponent<MeshRenderer>().material.mainTexture = skyTex;
        Transform parent = GameObject.Find("3d").transform;
        // The sky is parented under the "3d" root and renamed to "sky_prefab" so it carries a
        // fixed name instead of the instantiated clone name.
        skyObj.transform.parent = parent;
        
        skyObj.name = "sky_prefab";

        // 剣と盾UIの現在値
        m_SwordCountObj = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/normal/icon_sword", m_PanelNormal, UI_SWORD_NAME);
        // Both icons start hidden and are created with fixed names taken from UI_SWORD_NAME and
        // UI_SHIELD_NAME.
        m_SwordCountObj.SetActive(false);
        m_ShieldCountObj = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/normal/icon_shield", m_PanelNormal, UI_SHIELD_NAME);
        m_ShieldCountObj.SetActive(false);

        // 戦闘チュートリアル中だったら
        if( m_BattleTutorial != null && PotManager.Instance() != null )
            PotManager.Instance().gameObject.SetActive(false);
        
        // First entry into a quest that has not been quit takes this branch; otherwise the scene
        // is being entered with the quest already started, and the state is rebuilt from the
        // QuestManager flags.
        if( m_DataManager.questManager.isStart == false && m_DataManager.isQuestQuit == false )
        {
            // クエスト開始
            m_DataManager.questManager.isStart = true;
            
            // Pusher BGM開始
            if( m_DataManager.playerData.isFever == false )
            {
                // BGM choice: fever takes priority, then the event track for event quest areas,
                // otherwise the normal track, all started without a fade.
                if( QuestData.IsEventQuestArea(DataManager.Instance().questManager.questData.databaseStage.areaId) )
                    BgmPlayerPusher.Instance().Play( BgmPlayerPusher.EBgmType.eTYPE_EVENT_QUEST ,BgmPlayerPusher.EFadeType.eTYPE_NONE );
                else
                    BgmPlayerPusher.Instance().Play( BgmPlayerPusher.EBgmType.eTYPE_NORMAL    ,BgmPlayerPusher.EFadeType.eTYPE_NONE );
            }
            else
                BgmPlayerPusher.Instance().Play( BgmPlayerPusher.EBgmType.eTYPE_FEVER  ,BgmPlayerPusher.EFadeType.eTYPE_NONE );

            //  特攻演出が必要？
            bool wait_tokkou_required = false;
            // The tokkou intro is needed only when the special card list has at least one entry;
            // otherwise the wait and tokkou states are skipped and the ready load begins at once.
            QuestManager tokkou_questManager = DataManager.Instance().questManager;
            if ( tokkou_questManager != null )
            {
                //  特攻キャラいる？
                if ( 0 < tokkou_questManager.specialCardIDList.Count )
                {
                    wait_tokkou_required = true;
                }
            }

            //  待機描画処理へ
            if ( wait_tokkou_required )
            {
                _ChangeState(ESceneState.eSTATE_WAIT_TOKKOU);
            }
            //  待機とばして特攻演出処理へ
            else
            {
                _ChangeState(ESceneState.eSTATE_READY_LOAD);
            }
        }
        else
        {
            // Resume straight into the boss fight when progress has reached 1, the quest is a boss
            // quest, no monster patterns remain and the party still has HP; the gauge and mission
            // board are hidden for the fight.
            if(m_DataManager.questManager.GetProgressRate() >= 1.0f && m_DataManager.questManager.IsBossQuest() && m_DataManager.questManager.GetMonsterPatternIDNum() <= 0 && m_DataManager.playerData.GetTotalHp() > 0)
            {
                uiPusherProgress.SetActive( false );
                uiPusherMission.SetActive( false );
                _ChangeState( ESceneState.eSTATE_GAME_BOSS );
            }
            else
            {
                // Non-boss quests only hide the gauge UI while a battle or win/lose event is under
                // way, then restart the usual normal, event or fever BGM.
                if(!m_DataManager.questManager.IsBossQuest())
                {
                    if(m_DataManager.questManager.isBattle || m_DataManager.questManager.isBattleWinLooseEvent)
                    {
                        uiPusherProgress.SetActive( false );
                        uiPusherMission.SetActive( false );
                    }
                    if( m_DataManager.playerData.isFever == false )
                    {
                        if( QuestData.IsEventQuestArea(DataManager.Instance().questManager.questData.databaseStage.areaId) )
                            BgmPlayerPusher.Instance().Play( BgmPlayerPusher.EBgmType.eTYPE_EVENT_QUEST ,BgmPlayerPusher.EFadeType.eTYPE_NONE );
                        else
                            BgmPlayerPusher.Instance().Play( BgmPlayerPusher.EBgmType.eTYPE_NORMAL    ,BgmPlayerPusher.EFadeType.eTYPE_NONE );
                    }
                    else
                        BgmPlayerPusher.Instance().Play( BgmPlayerPusher.EBgmType.eTYPE_FEVER  ,BgmPlayerPusher.EFadeType.eTYPE_NONE );
                }
                else
                {
                    if(m_DataManager.questManager.isBattle || m_DataManager.questManager.isBattleWinLooseEvent)
                    {
                        uiPusherProgress.SetActive( false );
                        uiPusherMission.SetActive( false );
                    }
                    // A boss quest that still has monster patterns or progress below 1 has not
                    // reached its boss yet, so it uses the usual BGM; otherwise it cross-fades to
                    // the fever track or, unless IsMizukiQuest reports true, to the boss track.
                    if( m_DataManager.questManager.GetMonsterPatternIDNum() > 0 ||  m_DataManager.questManager.GetProgressRate() < 1.0f)
                    {
                        if( m_DataManager.playerData.isFever == false )
                        {
                            if( QuestData.IsEventQuestArea(DataManager.Instance().questManager.questData.databaseStage.areaId) )
                                BgmPlayerPusher.Instance().Play( BgmPlayerPusher.EBgmType.eTYPE_EVENT_QUEST ,BgmPlayerPusher.EFadeType.eTYPE_NONE );
                            else
                                BgmPlayerPusher.Instance().Play( BgmPlayerPusher.EBgmType.eTYPE_NORMAL    ,BgmPlayerPusher.EFadeType.eTYPE_NONE );
                        }
                        else
                            BgmPlayerPusher.Instance().Play( BgmPlayerPusher.EBgmType.eTYPE_FEVER  ,BgmPlayerPusher.EFadeType.eTYPE_NONE );
                    }
                    else
                    {
                        if( m_DataManager.playerData.isFever == true )
                        {
                            BgmPlayerPusher.Instance().Play( BgmPlayerPusher.EBgmType.eTYPE_FEVER   ,BgmPlayerPusher.EFadeType.eTYPE_CROSS_FADE );
                        }
                        else
                        {
                            //  水樹クエストはBGMが変わらないようにする
                            QuestManager questManager = DataManager.Instance().questManager;
                            if( questManager != null && questManager.IsMizukiQuest() )
                            {
                                BgmPlayerPusher.Instance().Play( BgmPlayerPusher.EBgmType.eTYPE_FEVER   ,BgmPlayerPusher.EFadeType.eTYPE_CROSS_FADE );
                            }
                            else
                            {
                                BgmPlayerPusher.Instance().Play( BgmPlayerPusher.EBgmType.eTYPE_BOSS   ,BgmPlayerPusher.EFadeType.eTYPE_CROSS_FADE );
                            }   
                        }   
                    }
                }
                
                // Every resume path except the direct boss case lands in the main game state,
                // whose init handles retire, zero HP and ongoing battles.
                _ChangeState( ESceneState.eSTATE_GAME );
            }
        }
        
        // チャージコインアイコン
        bool enableParticle = false;
        // Charge coins are set up with their particles turned off.
        m_DataManager.SetupCoins( enableParticle );
        
        if( m_BattleTutorial != null )
        {
            // The battle tutorial is initialized only after the first state has been entered, so
            // its setup runs after the state init above.
            m_BattleTutorial.Init();
        }
        
        Fade.FadeIn( 0.5f );

        // PusherのみtimeScalePause→時間をいじる
        m_FixedTimeOriginal = Time.fixedDeltaTime;
        Time.fixedDeltaTime = QUEST_FIXEDTIME;
        
        //  メインカメラタイプを応急処置
        if ( DebugMenu.Instance() != null )
        {
            GameObject mainCamera = GameObject.Find( "Main Camera" );
            if ( mainCamera != null )
            {
                DebugMenu.Instance().cameraDefPosX = mainCamera.transform.localPosition.x;
                DebugMenu.Instance().cameraDefPosY = mainCamera.transform.localPosition.y;
                DebugMenu.Instance().cameraDefPosZ = mainCamera.transform.localPosition.z;
                DebugMenu.Instance().cameraDefRotX = mainCamera.transform.localRotation.eulerAngles.x;
                DebugMenu.Instance().cameraDefRotY = mainCamera.transform.localRotation.eulerAngles.y;
                DebugMenu.Instance().cameraDefRotZ = mainCamera.transform.localRotation.eulerAngles.z;
            }
        }
    }
	
    //  終了時のみ一回
    //---------------------------------------
    void OnDestroy()
    {
        // チャージコインの内容を保存
        m_DataManager.SaveCoins();
        // Coins are saved before they are destroyed so their contents are stored while they still
        // exist.
        m_DataManager.DestroyCoins();

        // PusherのみtimeScalePause→時間をいじる
        Time.fixedDeltaTime = m_FixedTimeOriginal;
    }

    // Update is called once per frame
    //---------------------------------------
    private void Update()
    {
        // The state handler runs before the helpers, so a state change made this frame is already
        // in place when battle, continue, item, shop and tutorial updates run.
        _UpdateState();

        // 戦闘クラス更新
        m_PusherBattle.Update();

        // コンティニュークラス更新
        m_PusherContinue.Update();
        
        // アイテムクラス更新
        m_PusherItem.Update();

        // ショップクラス更新
        m_PusherShop.Update();

        // 戦闘チュートリアル
        if( m_BattleTutorial != null )
            m_BattleTutorial.Update();

        if( m_QuestTutorial != null )
            m_QuestTutorial.Update();
    }

    //---------------------------------------
    private void _GotoRouletteInternal()
    {
        // A negative request value is clamped to ball type 0, so for example -1 becomes 0 before
        // it is stored.
        int nextBallType = DataManager.Instance().playerData.GetRouletteRequestNextBallType();
        if( nextBallType < 0 )
        {
            nextBallType = 0;
        }
        DataManager.Instance().playerData.rouletteBallType = nextBallType;
   
        // The state change runs _InitStateGameRoulette, which sets the scene-transition pause and
        // starts the fade before the quest BGM is faded out here.
        _ChangeState( ESceneState.eSTATE_GAME_ROULETTE );
        Fade.FadeOut( 0.5f );

        // BGM
        GameObject gameObject = GameObject.Find("sound_bgm_quest");
        if( gameObject != null )
            gameObject.GetComponent<SoundBase>().FadeOutStart();

        // 要求を消す
        DataManager.Instance().playerData.RemoveRouletteRequestNext();
    }
    
    //---------------------------------------
    public void GotoJackPot()
    {
        // Only raises a flag; the move to the jackpot effect happens later in the game or boss
        // update, and only while pause mask 1022 is clear.
        m_IsGoJackpot = true;
    }

    //---------------------------------------
    private void _GotoJackpoInternal()
    {
        // The flag is cleared after the new state is entered, so a repeated request is needed to
        // trigger another jackpot.
        _ChangeState ( ESceneState.eSTATE_GAME_JACKPOT_EFFECT );
        m_IsGoJackpot = false;
    }
    
    //------------------------------------------------------
	public void Retire()
	{
        // Guarding against the current state stops a second call from re-running the retire exit
        // and init handlers.
        if(m_State != ESceneState.eSTATE_GAME_QUEST_RETIRE)
            _ChangeState( ESceneState.eSTATE_GAME_QUEST_RETIRE );
    }

    //  クエストオブジェクト発動
    //------------------------------------------------------
	public void EnterQuestObject()
	{
    }
		
    //------------------------------------------------------
	public bool IsExistBossObject()
	{
        // Always reports that no boss object exists.
        return false;
    }

    //---------------------------------------
    private void _ChangeState( ESceneState state )
    {
        // The exit handler sees the old state, and the init handler sees the new one; init
        // handlers such as _InitStateGame or _InitStateGameTips can call _ChangeState again, and
        // then the nested target is the state left in place.
        _ExitState();
        m_State = state;
        _InitState();
    }

    //---------------------------------------
    private void _InitState()
    {
        // Every init starts the state's elapsed time from zero.
        m_Time = 0.0f;
        switch( m_State ) {
	    case ESceneState.eSTATE_WAIT_TOKKOU:                 _InitStateWaitTokkou();             break;
	    case ESceneState.eSTATE_TOKKOU:                      _InitStateTokkou();                 break;
	    case ESceneState.eSTATE_READY_LOAD:                  _InitStateReadyLoad();              break;
	    case ESceneState.eSTATE_READY:                       _InitStateReady();                  break;
		case ESceneState.eSTATE_GAME:                        _InitStateGame();                   break;
		case ESceneState.eSTATE_GAME_BOSS:                   _InitStateGameBoss();               break;
		case ESceneState.eSTATE_GAME_QUEST_CLEAR_LOAD:       _InitStateGameQuestClearLoad();     break;
		case ESceneState.eSTATE_GAME_QUEST_CLEAR:            _InitStateGameQuestClear();         break;
		case ESceneState.eSTATE_GAME_QUEST_BONUS_LOAD:       _InitStateGameQuestBonusLoad();     break;
		case ESceneState.eSTATE_GAME_QUEST_BONUS_TREASURE_IN:_InitStateGameQuestBonusTreasureIn();break;
		case ESceneState.eSTATE_GAME_QUEST_BONUS_TREASURE:   _InitStateGameQuestBonusTreasure(); break;
		case ESceneState.eSTATE_GAME_QUEST_RETIRE:           _InitStateGameQuestRetire();        break;
		case ESceneState.eSTATE_GAME_ROULETTE:               _InitStateGameRoulette();           break;
		case ESceneState.eSTATE_GAME_JACKPOT_EFFECT:         _InitStateGameJackPotEffect();      break;
		case ESceneState.eSTATE_GAME_JACKPOT:                _InitStateGameJackPot();            break;
		case ESceneState.eSTATE_GAME_CONTINUE:               _InitStateContinue();               break;
		case ESceneState.eSTATE_GAME_TIPS:                   _InitStateGameTips();               break;
		case ESceneState.eSTATE_GAME_END:                    _InitStateGameEnd();                break;
        }        
    }
 
    //---------------------------------------
    private void _ExitState()
    {
        // eSTATE_NONE has no exit handler, so calling this when already idle only re-stores
        // eSTATE_NONE.
        switch( m_State ) {
        case ESceneState.eSTATE_WAIT_TOKKOU:                 _ExitStateWaitTokkou();             break;
        case ESceneState.eSTATE_TOKKOU:                      _ExitStateTokkou();                 break;
        case ESceneState.eSTATE_READY_LOAD:                  _ExitStateReadyLoad();              break;
        case ESceneState.eSTATE_READY:                       _ExitStateReady();                  break;
        case ESceneState.eSTATE_GAME:                        _ExitStateGame();                   break;
        case ESceneState.eSTATE_GAME_BOSS:                   _ExitStateGameBoss();               break;
        case ESceneState.eSTATE_GAME_QUEST_CLEAR_LOAD:       _ExitStateGameQuestClearLoad();     break;
        case ESceneState.eSTATE_GAME_QUEST_CLEAR:            _ExitStateGameQuestClear();         break;
        case ESceneState.eSTATE_GAME_QUEST_BONUS_LOAD:       _ExitStateGameQuestBonusLoad();     break;
        case ESceneState.eSTATE_GAME_QUEST_BONUS_TREASURE_IN:_ExitStateGameQuestBonusTreasureIn();break;
        case ESceneState.eSTATE_GAME_QUEST_BONUS_TREASURE:   _ExitStateGameQuestBonusTreasure(); break;
        case ESceneState.eSTATE_GAME_QUEST_RETIRE:           _ExitStateGameQuestRetire();        break;
        case ESceneState.eSTATE_GAME_ROULETTE:               _ExitStateGameRoulette();           break;
        case ESceneState.eSTATE_GAME_JACKPOT_EFFECT:         _ExitStateGameJackPotEffect();      break;
        case ESceneState.eSTATE_GAME_JACKPOT:                _ExitStateGameJackPot();            break;
        case ESceneState.eSTATE_GAME_CONTINUE:               _ExitStateContinue();               break;
		case ESceneState.eSTATE_GAME_TIPS:                   _ExitStateGameTips();               break;
		case ESceneState.eSTATE_GAME_END:                    _ExitStateGameEnd();                break;
        }
        
        // Leaving m_State at eSTATE_NONE here is what makes the roulette, jackpot and end updates
        // stop the machine after starting a scene load, because _UpdateState has no handler for
        // eSTATE_NONE.
        m_State = ESceneState.eSTATE_NONE;
    }
    
    //---------------------------------------
    private void _UpdateState()
    {
        switch( m_State ) {
        case ESceneState.eSTATE_WAIT_TOKKOU:                 _UpdateStateWaitTokkou();             break;
        case ESceneState.eSTATE_TOKKOU:                      _UpdateStateTokkou();                 break;
		case ESceneState.eSTATE_READY_LOAD:                  _UpdateStateReadyLoad();              break;
		case ESceneState.eSTATE_READY:                       _UpdateStateReady();                  break;
		case ESceneState.eSTATE_GAME:                        _UpdateStateGame();                   break;
		case ESceneState.eSTATE_GAME_BOSS:                   _UpdateStateGameBoss();               break;
		case ESceneState.eSTATE_GAME_QUEST_CLEAR_LOAD:       _UpdateStateGameQuestClearLoad();     break;
		case ESceneState.eSTATE_GAME_QUEST_CLEAR:            _UpdateStateGameQuestClear();         break;
		case ESceneState.eSTATE_GAME_QUEST_BONUS_LOAD:       _UpdateStateGameQuestBonusLoad();     break;
		case ESceneState.eSTATE_GAME_QUEST_BONUS_TREASURE_IN:_UpdateStateGameQuestBonusTreasureIn();break;
		case ESceneState.eSTATE_GAME_QUEST_BONUS_TREASURE:   _UpdateStateGameQuestBonusTreasure(); break;
		case ESceneState.eSTATE_GAME_QUEST_RETIRE:           _UpdateStateGameQuestRetire();        break;
		case ESceneState.eSTATE_GAME_ROULETTE:               _UpdateStateGameRoulette();           break;
		case ESceneState.eSTATE_GAME_JACKPOT_EFFECT:         _UpdateStateGameJackPotEffect();      break;
		case ESceneState.eSTATE_GAME_JACKPOT:                _UpdateStateGameJackPot();            break;
		case ESceneState.eSTATE_GAME_CONTINUE:               _UpdateStateContinue();               break;
		case ESceneState.eSTATE_GAME_TIPS:                   _UpdateStateGameTips();               break;
		case ESceneState.eSTATE_GAME_END:                    _UpdateStateGameEnd();                break;
        }
        
        // Time is added after the handler runs, so on the first update of a new state m_Time still
        // reads 0.
        m_Time += Time.deltaTime;
    }

    //---------------------------------------
    // 特効キャラが居た場合に使用する
    private void _InitStateWaitTokkou()
    {
        // Touch pause is turned on only if it is not already set, and it stays on through the
        // tokkou and ready-load states until _ExitStateReady clears it.
        if ( ! PauseManager.IsPause( (int)PauseManager.EPauseType.ePAUSE_TOUCH ) )
            PauseManager.SetPause(true, (int)PauseManager.EPauseType.ePAUSE_TOUCH );

        m_WaitTokkouTime = 0.0f;
    }

    //--------
    private void _ExitStateWaitTokkou()
    {
    }
    
    //--------
    private void _UpdateStateWaitTokkou()
    {
        //  待機フレーム加算
        m_WaitTokkouTime += Time.deltaTime;
        //  規定時間経過したら、特攻演出へ遷移
        if ( m_WaitTokkouTime >= 0.7f )
        {
            _ChangeState(ESceneState.eSTATE_TOKKOU);
        }
    }

    //---------------------------------------
    private void _InitStateTokkou()
    {
        QuestManager questManager = DataManager.Instance().questManager;
        if ( questManager != null )
        {
            // The effect gets the number of special cards, each card id by index, and the attack
            // and coin rates, and is then played under the popup panel.
            m_TokkouEffect = new StartTokkouEffect();
            m_TokkouEffect.SetCharaCount(questManager.specialCardIDList.Count);
            for(int cnv = 0; cnv < questManager.specialCardIDList.Count; cnv++)
            {
                m_TokkouEffect.SetCharaID(cnv, questManager.specialCardIDList[cnv]);
            }
            m_TokkouEffect.SetAttackRate( questManager.attackSpecialRate );
            m_TokkouEffect.SetCoinRate( questManager.coinSpecialRate );
            m_TokkouEffect.Play( GameObject.Find("ui_pusher_popup") );
        }
    }

    //---------------------------------------
    private void _ExitStateTokkou()
    {
        if ( m_TokkouEffect != null )
        {
            // The effect is destroyed when the state is left, so its objects do not outlive the
            // tokkou state.
            m_TokkouEffect.Destroy();
            m_TokkouEffect = null;
        }
    }
    
    //---------------------------------------
    private void _UpdateStateTokkou()
    {
        //  更新
        m_TokkouEffect.Update( Time.deltaTime );
        
        //  終了を受け取ったら次に遷移
        if ( ! m_TokkouEffect.IsPlaying() )
        {
            _ChangeState( ESceneState.eSTATE_READY_LOAD );
        }
    }

    //---------------------------------------
    private void _InitStateReadyLoad()
    {
        // Clears the requests and instances from any earlier pass and enables the mission start
        // effect by default before the tutorial check.
        m_ReadyGoLoadReq     = null;
        m_ReadyGo            = null;
        m_MissionStartEnable = true; 
        m_MissionStartLoadReq= null; 
        m_MissionStart       = null; 

        // 戦闘チュートリアルの時はミッション開始は無効
        if( DataManager.Instance().tutorialManager != null )
        {
            if( DataManager.Instance().tutorialManager.state == TutorialManager.ETutorialState.eSTATE_NONE ||
                DataManager.Instance().tutorialManager.state == TutorialManager.ETutorialState.eSTATE_BATTLE )
            {
                m_MissionStartEnable = false;
            }
        }

        // Both bundles load asynchronously and are polled by _UpdateStateReadyLoad; the mission
        // start bundle is requested only when enabled.
        m_ReadyGoLoadReq = LoadAssetBundle.LoadAsync( "event/prefab/e_ready_go" );		
        if( m_MissionStartEnable == true )
            m_MissionStartLoadReq = LoadAssetBundle.LoadAsync( "event/prefab/e_mission_start" );

		if ( ! PauseManager.IsPause( (int)PauseManager.EPauseType.ePAUSE_TOUCH ) )
			PauseManager.SetPause(true, (int)PauseManager.EPauseType.ePAUSE_TOUCH );
    }

    //---------------------------------------
    private void _ExitStateReadyLoad()
    {
    }

    //---------------------------------------
    private void _UpdateStateReadyLoad()
    {
        // A request that was never started is null and counts as finished, so with the mission
        // start disabled only the ready request is waited on.
        bool isLoadCompleate  = true;
        if( m_ReadyGoLoadReq != null && m_ReadyGoLoadReq.isDone == false )
            isLoadCompleate = false;
            
        if( m_MissionStartLoadReq != null && m_MissionStartLoadReq.isDone == false )
            isLoadCompleate = false;

        if( isLoadCompleate == true )
            _ChangeState( ESceneState.eSTATE_READY );
    }

    //---------------------------------------
    private void _InitStateReady()
    {
        Transform parent = GameObject.Find("ui_pusher_popup").transform;
        // The ready animation is instantiated from the loaded asset under the popup panel and set
        // to remove itself when it stops.
        m_ReadyGo = GameLoader.Instance().LoadObject( m_ReadyGoLoadReq.gameObject, parent ).GetComponent<ObnerenAnimation>();
        m_ReadyGo.pauseType = 1020;
        m_ReadyGo.SetOwnDestroy();

        // ミッション開始演出が有効な場合
        if( m_MissionStartLoadReq != null )
        {
            // ミッション開始演出
            m_MissionStart = GameLoader.Instance().LoadObject( m_MissionStartLoadReq.gameObject, Instance().panelVfx ).GetComponent<ObnerenAnimation>();
            GameObject windowTopObj = m_MissionStart.transform.Find("window_top").gameObject;
            
            // ミッションを取得
            QuestMissionData missionData = new QuestMissionData();
            QuestManager questManager = DataManager.Instance().questManager;
            for( int i=0; i<questManager.questData.missionData.Count; i++)
            {
                if( questManager.questData.missionData[i].databaseMission.id == questManager.currentMissionId )
                {
                    missionData = questManager.questData.missionData[i];
                    break;
                }
            }

            // ミッション開始演出文言
            if( windowTopObj != null )
            {
                string missionText = string.Empty;
                // Combo missions put param2 into the text's tag, time-limit missions put param3
                // and then param2 in that order, and any other type leaves the title empty.
                switch( missionData.databaseMission.missionType )
                {
                case DatabaseQuestMission.EMissionType.eTYPE_COMBO:      // コンボ数を変更
                    missionText = Utility.ConvertTagToString( TextData.GetTextByID( missionData.databaseMission.textId ), missionData.databaseMission.param2.ToString(), ETagType.eTAG_STRING );
                    break;

                case DatabaseQuestMission.EMissionType.eTYPE_TIME_LIMIT: // 時間制限の設定
                    missionText = Utility.ConvertTagToString( TextData.GetTextByID( missionData.databaseMission.textId ), missionData.databaseMission.param3.ToString(), ETagType.eTAG_STRING );
                    missionText = Utility.ConvertTagToString( missionText, missionData.databaseMission.param2.ToString(), ETagType.eTAG_STRING );
                    break;

                }
                windowTopObj.transform.Find("title").gameObject.GetComponent<UILabel>().text = missionText;
                
                GameObject starObj = windowTopObj.transform.Find("stars").gameObject;
                // Five star children are shown for indices below missionLevel; for missionLevel 3,
                // stars 0 to 2 are on and 3 and 4 are off.
                for( int i=0; i<5; i++ )
                {
                    // 星を範囲内か外か
                    if( i > missionData.databaseMission.missionLevel-1 )
                         starObj.transform.GetChild(i).gameObject.SetActive(false);
                    else
                         starObj.transform.GetChild(i).gameObject.SetActive(true);
                }
                
            }
            
            m_MissionStart.pauseType = 1020;
            m_MissionStart.SetOwnDestroy();
        }
        
        // セリフの再生
        int voiceType = UnityEngine.Random.Range(0,3);
        string filename = READY_SE_NAME2;
        if( voiceType == 1 )
            filename = READY_SE_NAME3;
        else if( voiceType == 2 )
            filename = READY_SE_NAME4;
            
        SoundCommon.PlaySoundAsyncOnce(filename);
    }

    //---------------------------------------
    private void _ExitStateReady()
    {
        // ポーズを解除する
		PauseManager.SetPause(false, (int)PauseManager.EPauseType.ePAUSE_TOUCH );

        // リクエスト情報の破棄
        m_ReadyGoLoadReq = null;
        m_ReadyGo = null;
        
        // リクエスト情報の破棄
        m_MissionStartLoadReq = null;
        m_MissionStart = null;
    }
    
    //---------------------------------------
    private void _UpdateStateReady()
    {
        // Only the ready animation is waited on; the mission start effect may still be playing
        // when the game state begins.
        if( m_ReadyGo.IsStopOwn() == true )
        {
            _ChangeState( ESceneState.eSTATE_GAME );
        }
    }

    //---------------------------------------
    private void _InitStateGame()
    {
        QuestManager questManager = DataManager.Instance().questManager;
        // A pending win/lose event marks the quest as in battle so the battle is set up below.
        if( questManager.isBattle == false && questManager.isBattleWinLooseEvent == true )
            questManager.isBattle = true;
            
        // A quest already flagged as retired goes straight to the retire state and skips the rest
        // of this init.
        if( DataManager.Instance().questManager.questState == QuestManager.EQuestState.eSTATE_RETIRE )
        {
            Retire();
            return;
        }
        
        // Entering with zero HP resumes the zero-HP battle, in monster mode with id 0 when monster
        // patterns remain or in boss mode with the stage's boss pattern, and then opens the
        // continue state.
        if( DataManager.Instance().playerData.GetTotalHp() <= 0 )
        {
            if( DataManager.Instance().questManager.GetMonsterPatternIDNum() > 0 )
                m_PusherBattle.ContinueBattleZeroHP(0, PusherBattle.EBattleMode.eMODE_MONSTER );
            else if( DataManager.Instance().questManager.IsBossQuest() )
            {
                int bossPatternID = DataManager.Instance().questManager.questData.databaseStage.bossPatternID;
                m_PusherBattle.ContinueBattleZeroHP(bossPatternID, PusherBattle.EBattleMode.eMODE_BOSS );
            }

            _ChangeState( ESceneState.eSTATE_GAME_CONTINUE );
        }
        
        if( DataManager.Instance().questManager.isBattle == true )
        {
            // An ongoing battle is set up again in monster mode with pattern id 0.
            m_PusherBattle.SetBattle( 0, PusherBattle.EBattleMode.eMODE_MONSTER );
        }
        
        if( m_QuestTutorial != null )
        {
            m_QuestTutorial.Start();
        }
    }
    
    //---------------------------------------
    private void _ExitStateGame()
    {
    }
    
    //---------------------------------------
    private void _UpdateStateGame()
    {
        //  問い合わせ中なら動作しない
        if( PauseManager.IsPause((int)PauseManager.EPauseType.ePAUSE_LOADING2) == true) // ロード中＋ロード完了状態保持
            return; 
		
		// ストップ中なら 
		int soundPauseMask = 1022;
		// Scene jumps are allowed only when pause mask 1022 is clear; a roulette request takes
		// priority over a jackpot request in the same frame.
		if( !PauseManager.IsPause( soundPauseMask ) )
        {		
    		// ルーレット移動
            if( m_DataManager.playerData.IsRouletteRequestNext() == true )
            {
                _GotoRouletteInternal(); 
                return;
            }
            else if ( m_IsGoJackpot == true )
            {
                _GotoJackpoInternal();
                return;
            }
        }

        // 使用スキルがあったら開放する
        if( DataManager.Instance().playerData.useSkillList.Count > 0 &&
            ActiveSkillManager.Instance().state == ActiveSkillManager.ESkillState.eSTATE_NONE )
        {
            Player.Instance().character[DataManager.Instance().playerData.useSkillList[0]].UseSkillAgain();
        }
        
        QuestManager questManager = DataManager.Instance().questManager;
        // ゲーム進行中にHPが0になったら
        if( questManager.isBattle == false && DataManager.Instance().playerData.GetTotalHp() <= 0 )
        {
            _ChangeState( ESceneState.eSTATE_GAME_CONTINUE );
            return;
        }
        
        // ボスイベント開始判定まで進んだら
        if( questManager.isBattle == false && questManager.isBattleWinLooseEvent == false )
        {
            if( m_QuestTutorial == null ||
               (m_QuestTutorial != null && m_QuestTutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_QUEST ) )
            {
                if( questManager.GetMonsterPatternIDNum() > 0 )
                {
                    // コンボリセット
                    questManager.ResetComboParameter();
                    // 攻撃カウンタリセット
                    m_DataManager.playerData.ClearBattleAttackParamActiveMember();
                    m_PusherBattle.SetBattle( questManager.GetMonsterPatternID(0), PusherBattle.EBattleMode.eMODE_MONSTER );
                }
            }
        }

        // ボス戦に入るかの判定
        if( questManager.isBattle == false &&
            questManager.GetMonsterPatternIDNum() <= 0 &&
            uiPusherProgress.gaugeRate >=  1.0f &&
            questManager.GetProgressRate() >= 1.0f )
        {
            // ボスクエストだったら
            if( questManager.IsBossQuest() == true )
            {
                if( questManager.isBattleWinLooseEvent == false )
                {
                    // コンボリセット
                    questManager.ResetComboParameter();
                    _ChangeState( ESceneState.eSTATE_GAME_BOSS );
                    return;
                }
            }
            else
            {
                // クエストクリア
                _ChangeState(ESceneState.eSTATE_GAME_QUEST_CLEAR_LOAD );
                return;
            }
        }
    }

    //---------------------------------------
    private void _InitStateGameBoss()
    {
        // The boss battle uses the stage's boss pattern id; a tips or win/lose flag forces
        // isBattle on first.
        int bossPatternID = DataManager.Instance().questManager.questData.databaseStage.bossPatternID;
        if( DataManager.Instance().questManager.isTips == true || DataManager.Instance().questManager.isBattleWinLooseEvent == true )
            DataManager.Instance().questManager.isBattle = true;
        m_PusherBattle.SetBattle( bossPatternID, PusherBattle.EBattleMode.eMODE_BOSS );

        // BGMの変更
        if( m_DataManager.playerData.isFever == true )
            BgmPlayerPusher.Instance().Play( BgmPlayerPusher.EBgmType.eTYPE_FEVER , BgmPlayerPusher.EFadeType.eTYPE_CROSS_FADE );
        else
        {
            //  水樹クエストはBGMが変わらないようにする
            QuestManager questManager = DataManager.Instance().questManager;
            if( questManager != null && questManager.IsMizukiQuest() )
            {
                BgmPlayerPusher.Instance().Play( BgmPlayerPusher.EBgmType.eTYPE_FEVER   ,BgmPlayerPusher.EFadeType.eTYPE_CROSS_FADE );
            }
            else
            {
                BgmPlayerPusher.Instance().Play( BgmPlayerPusher.EBgmType.eTYPE_BOSS   ,BgmPlayerPusher.EFadeType.eTYPE_CROSS_FADE );
            }   
        }   
             
        // The retire check comes after the battle and BGM have been set, so a retired quest still
        // goes through that setup before leaving.
        if( DataManager.Instance().questManager.questState == QuestManager.EQuestState.eSTATE_RETIRE )
        {
            Retire();
            return;
        }
    }
    
    //---------------------------------------
    private void _ExitStateGameBoss()
    {
        // 勝利状態ならステート変更
        if( DataManager.Instance().playerData.GetTotalHp() > 0 )
        {
            DataManager.Instance().questManager.questState = QuestManager.EQuestState.eSTATE_CLEAR;
        }
    }
    
    //---------------------------------------
    private void _UpdateStateGameBoss()
    {
        // 使用スキルがあったら開放する
        PlayerData playerData = DataManager.Instance().playerData;
        if( playerData.useSkillList.Count > 0 &&
            ActiveSkillManager.Instance().state == ActiveSkillManager.ESkillState.eSTATE_NONE )
        {
            Player.Instance().character[playerData.useSkillList[0]].UseSkillAgain();
        }
        
        // When the battle has ended, a surviving party goes to the treasure bonus if treasure
        // boxes lie among the coins, otherwise to tips; zero HP opens the continue dialog.
        if( DataManager.Instance().questManager.isBattle == false )
        {
            // 勝利状態なら
            if( DataManager.Instance().playerData.GetTotalHp() > 0 )
            {              
                
                if( _IsTreasureBox() == true )
                    _ChangeState( ESceneState.eSTATE_GAME_QUEST_BONUS_LOAD );
                else
                    _ChangeState( ESceneState.eSTATE_GAME_TIPS );

            }
            else
            {
                _ChangeState( ESceneState.eSTATE_GAME_CONTINUE );
            }
        }
        else
        {
        	// ストップ中なら 
    		int soundPauseMask = 1022;
    		if( !PauseManager.IsPause( soundPauseMask ) )
            {
        		// ルーレット移動
                if( playerData.IsRouletteRequestNext() == true )
                {
                    _GotoRouletteInternal();
                    return;
                }
                else if ( m_IsGoJackpot == true )
                {
                    _GotoJackpoInternal();
                    return;
                }
            }
        }
    }
    
    //---------------------------------------
    private void _InitStateGameQuestClearLoad()
    {
        // The loading pause is set before the clear effect bundle is requested and is left set
        // when this state is left.
        PauseManager.SetPause( true, (int)PauseManager.EPauseType.ePAUSE_LOADING1 );
        m_QuestClearLoadReq = LoadAssetBundle.LoadAsync( "event/prefab/e_quest_comp" );
    }
    
    //---------------------------------------
    private void _ExitStateGameQuestClearLoad()
    {
    }
    
    //---------------------------------------
    private void _UpdateStateGameQuestClearLoad()
    {
        // The clear effect bundle is polled each frame until it reports done.
        if( m_QuestClearLoadReq.isDone )
        {
            _ChangeState( ESceneState.eSTATE_GAME_QUEST_CLEAR );
        }
    }
    
    //---------------------------------------
    private void _InitStateGameQuestClear()
    {
        SoundCommon.PlaySoundAsyncOnce(CLEAR_SE);
        Transform parent = GameObject.Find("ui_pusher_popup").transform;
        // The clear animation is instantiated from the finished request under the popup panel, and
        // the request is then released.
        m_QuestClear = GameLoader.Instance().LoadObject( m_QuestClearLoadReq.gameObject, parent ).GetComponent<ObnerenAnimation>();
        m_QuestClearLoadReq = null;

        int pauseMask = 702;
        m_QuestClear.pauseType = pauseMask;
    }
    
    //---------------------------------------
    private void _ExitStateGameQuestClear()
    {
        // Marks the quest cleared whenever the clear state is left.
        m_DataManager.questManager.questState = QuestManager.EQuestState.eSTATE_CLEAR;
    }
    
    //---------------------------------------
    private void _UpdateStateGameQuestClear()
    {
        // Once the clear animation stops, the next step is the treasure bonus if treasure boxes
        // lie among the coins, otherwise the tips.
        if( m_QuestClear.IsStopOwn() == true )
        {
            if( _IsTreasureBox() == true )
                _ChangeState( ESceneState.eSTATE_GAME_QUEST_BONUS_LOAD );
            else
                _ChangeState( ESceneState.eSTATE_GAME_TIPS );
        }
    }

    //---------------------------------------
    private void _InitStateGameQuestBonusLoad()
    {
        // Sets the same loading pause as the clear load before the bonus effect bundle is
        // requested.
        PauseManager.SetPause( true, (int)PauseManager.EPauseType.ePAUSE_LOADING1 );
        m_BonusLoadReq = LoadAssetBundle.LoadAsync( "event/prefab/e_clear_bonus" );
    }
    
    //---------------------------------------
    private void _ExitStateGameQuestBonusLoad()
    {
    }

    //---------------------------------------
    private void _UpdateStateGameQuestBonusLoad()
    {
        if( m_BonusLoadReq.isDone )
        {
            _ChangeState( ESceneState.eSTATE_GAME_QUEST_BONUS_TREASURE_IN );
        }
    }

    //---------------------------------------
    private void _InitStateGameQuestBonusTreasureIn()
    {
        Transform parent = GameObject.Find("ui_pusher_popup").transform;
        // The bonus animation is built from the loaded request, which is then released; the
        // treasure-in state waits for the animation to stop.
        m_TreasureBonus = GameLoader.Instance().LoadObject( m_BonusLoadReq.gameObject, parent ).GetComponent<ObnerenAnimation>();
        m_BonusLoadReq = null;

        int pauseMask = 702;
        m_TreasureBonus.pauseType = pauseMask;
    }
    
    //---------------------------------------
    private void _ExitStateGameQuestBonusTreasureIn()
    {
    }
    
    //---------------------------------------
    private void _UpdateStateGameQuestBonusTreasureIn()
    {
        if( m_TreasureBonus.IsStopOwn() == true )
        {
            _ChangeState( ESceneState.eSTATE_GAME_QUEST_BONUS_TREASURE );
        }
    }
    
    //---------------------------------------
    private void _InitStateGameQuestBonusTreasure()
    {
        int pauseMask = 702;

        // Starts the 2 s phase timer and the 0.4 s icon removal timer together.
        m_TreasureTime      = TREASURE_TIME;
        m_TreasureClearTime = TREASURE_CLEAR_TIME;

        // ドロップアイテムを検出
        GameObject dropParent = GameObject.Find("coins");
        if (dropParent.transform.childCount > 0)
        {
            // Children of "coins" are copied into an array before any of them is checked.
            Transform[] child = new Transform[dropParent.transform.childCount];

            for (int i = 0; i < child.Length; ++i)
            {
                child[i] = dropParent.transform.GetChild(i);
            }

            for (int i=0;i<child.Length;i++)
            {
                // A child counts as a treasure box when its name equals one of the entries 14 to
                // 24 of DropObjectData.OBJECT_NAME, eleven names in all; the same list is used by
                // the update and by _IsTreasureBox.
                if( child[i].name == DropObjectData.OBJECT_NAME[14]     ||    // 剣宝箱
                    child[i].name == DropObjectData.OBJECT_NAME[15]     ||    // 盾宝箱
                    child[i].name == DropObjectData.OBJECT_NAME[16]     ||    // ハートのクローバー宝箱
                    child[i].name == DropObjectData.OBJECT_NAME[17]     ||    // ダイヤのクローバー宝箱
                    child[i].name == DropObjectData.OBJECT_NAME[18]     ||    // クラブのクローバー宝箱
                    child[i].name == DropObjectData.OBJECT_NAME[19]     ||    // ハートのスートジュエル宝箱
                    child[i].name == DropObjectData.OBJECT_NAME[20]     ||    // ダイヤのスートジュエル宝箱
                    child[i].name == DropObjectData.OBJECT_NAME[21]     ||    // クラブのスートジュエル宝箱
                    child[i].name == DropObjectData.OBJECT_NAME[22]     ||    // ハートのジョーカージュエル宝箱
                    child[i].name == DropObjectData.OBJECT_NAME[23]     ||    // ダイヤのジョーカージュエル宝箱
                    child[i].name == DropObjectData.OBJECT_NAME[24]      )    // クラブのジョーカージュエル宝箱
                {
                    // 消えるエフェクトを出す
                    GameObject effectObj = GameLoader.Instance().AssetLoadObject( "effect/prefab/fx_box_erace", null, "BoxEraceEffect"+ i );
                    // An erase effect is placed at the box's world position and named with the
                    // child index so each box gets its own effect; it passes ePAUSE_LOADING1, the
                    // type set by _InitStateGameQuestBonusLoad.
                    effectObj.transform.position = child[i].position;
                    effectObj.SetActive(true);
                    effectObj.GetComponent<EffectBase>().SetPauseIgnore((int)PauseManager.EPauseType.ePAUSE_LOADING1); 

                    Transform parent = Instance().panelVfx;
                    ObnerenAnimation treasureObj1 = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/VFX/drop_obj", parent, "GetTreasure"+i ).GetComponent<ObnerenAnimation>();
                    treasureObj1.PlayOwn( true, 0.7f );
                    
                    // 楽しげにふわふわと上がっていくように ＆ X座標をいじる	
                    GameObject cameraObj = GameObject.Find("Camera2D");
                    Camera cameraComp = cameraObj.GetComponent<Camera>();
               
                    Vector3 WorldPos = child[i].position;
                    // World position goes through the main camera to screen space, x is shifted by
                    // half the screen width, and the whole vector is scaled by Camera2D's
                    // orthographic size; with a width of 1080 a screen x of 700 becomes 160 before
                    // scaling, while y is not shifted.
                    Vector3 screenPos = Camera.main.WorldToScreenPoint( WorldPos );
                    
                    screenPos.x -= (Screen.width/2f);
                    screenPos *= cameraComp.orthographicSize;
                    
                    treasureObj1.transform.localPosition = screenPos;
                    
                    treasureObj1.pauseType = pauseMask;
                    // ドクロを非表示
                    treasureObj1.transform.Find("drop_skull_a").gameObject.SetActive(false);

                    // 文字変更
                    UISprite shineText1 = treasureObj1.transform.FindChild("drop_obj_a").FindChild("do_font_a").GetChild(0).GetComponent<UISprite>();
                    shineText1.spriteName = "f_get";
                    shineText1.MakePixelPerfect();
        
                    // アイコン非表示 
                    UISprite texIcon1 = treasureObj1.transform.FindChild("drop_obj_a").FindChild("do_icon_a").GetChild(0).GetComponent<UISprite>();
                    texIcon1.gameObject.SetActive(false);
                }
            }
        }
    }
    
    //---------------------------------------
    private void _ExitStateGameQuestBonusTreasure()
    {
    }
    
    //---------------------------------------
    private void _UpdateStateGameQuestBonusTreasure()
    {
        //  アイコンの消去は時間で独立させる
        if (m_TreasureClearTime > 0.0f)
        {
            m_TreasureClearTime -= Time.deltaTime;
            if (m_TreasureClearTime <= 0.0f)
            {
                // ドロップアイテムを検出
                GameObject dropParent = GameObject.Find("coins");
                if (dropParent.transform.childCount > 0)
                {
                    Transform[] child = new Transform[dropParent.transform.childCount];

                    for (int i = 0; i < child.Length; ++i)
                    {
                        child[i] = dropParent.transform.GetChild(i);
                    }

                    for (int i=0;i<child.Length;i++)
                    {
                        if( child[i].name == DropObjectData.OBJECT_NAME[14]     ||    // 剣宝箱
                            child[i].name == DropObjectData.OBJECT_NAME[15]     ||    // 盾宝箱
                            child[i].name == DropObjectData.OBJECT_NAME[16]     ||    // ハートのクローバー宝箱
                            child[i].name == DropObjectData.OBJECT_NAME[17]     ||    // ダイヤのクローバー宝箱
                            child[i].name == DropObjectData.OBJECT_NAME[18]     ||    // クラブのクローバー宝箱
                            child[i].name == DropObjectData.OBJECT_NAME[19]     ||    // ハートのスートジュエル宝箱
                            child[i].name == DropObjectData.OBJECT_NAME[20]     ||    // ダイヤのスートジュエル宝箱
                            child[i].name == DropObjectData.OBJECT_NAME[21]     ||    // クラブのスートジュエル宝箱
                            child[i].name == DropObjectData.OBJECT_NAME[22]     ||    // ハートのジョーカージュエル宝箱
                            child[i].name == DropObjectData.OBJECT_NAME[23]     ||    // ダイヤのジョーカージュエル宝箱
                            child[i].name == DropObjectData.OBJECT_NAME[24]      )    // クラブのジョーカージュエル宝箱
                        {
                            child[i].gameObject.SetActive( false );
                        }
                    }
                }
                
                m_TreasureClearTime = 0.0f;
                
                SoundCommon.PlaySoundAsyncOnce(GET_TREASURE_SE);
            }
        }

        //  演出時間は規定時間をセットする
        m_TreasureTime -= Time.deltaTime;
        // Tips start only when both timers have run out, so the longer 2 s timer decides when the
        // phase ends.
        if(m_TreasureTime <= 0.0f && m_TreasureClearTime <= 0.0f)
        {
            _ChangeState( ESceneState.eSTATE_GAME_TIPS );
        }
    }
    
    //---------------------------------------
    private void _InitStateGameQuestRetire()
    {
        // Retiring ends any battle and sets the loading pause; the next update moves on to tips.
        DataManager.Instance().questManager.isBattle = false;
        PauseManager.SetPause( true, (int)PauseManager.EPauseType.ePAUSE_LOADING1 );
	}
    
    //---------------------------------------
    private void _ExitStateGameQuestRetire()
    {
        // Setting the retire state on exit means the quest is already marked retired when the tips
        // init filters tips by the retire flag.
        m_DataManager.questManager.questState = QuestManager.EQuestState.eSTATE_RETIRE;
    }
    
    //---------------------------------------
    private void _UpdateStateGameQuestRetire()
    {
        _ChangeState( ESceneState.eSTATE_GAME_TIPS );
    }
    
    
    //---------------------------------------
    private void _InitStateGameRoulette()
    {
        // The scene-transition pause and a 0.5 s fade-out start together; the update waits for the
        // fade before loading.
        PauseManager.SetPause( true, (int)PauseManager.EPauseType.ePAUSE_SCENE_TRANS );
        Fade.FadeOut( 0.5f );
    }
    
    //---------------------------------------
    private void _ExitStateGameRoulette()
    {
    }
    
    //---------------------------------------
    private void _UpdateStateGameRoulette()
    {
        // After the fade-out finishes and before any load has begun, coins are saved, the roulette
        // scene is loaded and the machine is parked in eSTATE_NONE.
        if( Fade.IsFadeOutFinish() && m_AsyncOperation == null )
        {
            // チャージコインの内容を保存
            m_DataManager.SaveCoins();

            m_AsyncOperation = GameLoader.LoadAsync( "roulette" );
            _ExitState();
        }
    }

    //---------------------------------------
    private void _InitStateGameJackPotEffect()
    {
        PauseManager.SetPause( true, (int)PauseManager.EPauseType.ePAUSE_SCENE_TRANS );
        // The jackpot start effect is built on the popup panel; the update watches its
        // effectObject to know when it ends.
        m_GoJackpotEffect = new JackpotStartEffect( m_PanelPopup.gameObject, true );
        m_GoJackpotEffect.Play();
    }

    //---------------------------------------
    private void _ExitStateGameJackPotEffect()
    {
        if( m_GoJackpotEffect != null )
        {
            m_GoJackpotEffect.Delete();
            m_GoJackpotEffect = null;
        }
    }

    //---------------------------------------
    private void _UpdateStateGameJackPotEffect()
    {
        if( m_GoJackpotEffect.effectObject == null )// 演出終わり
        {
            // The jackpot state init sets the same pause and fade again before the jackpot scene
            // is loaded.
            _ChangeState( ESceneState.eSTATE_GAME_JACKPOT );
            Fade.FadeOut( 0.5f );
        }
    }

    //---------------------------------------
    private void _InitStateGameJackPot()
    {
        PauseManager.SetPause( true, (int)PauseManager.EPauseType.ePAUSE_SCENE_TRANS );
        Fade.FadeOut( 0.5f );
    }
    
    //---------------------------------------
    private void _ExitStateGameJackPot()
    {
    }
    
    //---------------------------------------
    private void _UpdateStateGameJackPot()
    {
        // After the fade-out finishes and before any load has begun, coins are saved, the jackpot
        // scene is loaded and the machine is parked in eSTATE_NONE.
        if( Fade.IsFadeOutFinish() && m_AsyncOperation == null )
        {
            // チャージコインの内容を保存
            m_DataManager.SaveCoins();

            m_AsyncOperation = GameLoader.LoadAsync( "jackpot" );
            _ExitState();
        }
    }

    //---------------------------------------
    private void _InitStateContinue()
    {
        // Opens the continue dialog; the update waits for it to close.
        m_PusherContinue.Open();
    }
    
    //---------------------------------------
    private void _ExitStateContinue()
    {
    }
    
    //---------------------------------------
    private void _UpdateStateContinue()
    {
        // After the dialog closes, a continue resumes the battle, clears the loading pause and
        // returns to the boss or game state by battle mode; declining marks the quest retired and
        // shows tips.
        if( m_PusherContinue.IsClose() == true )
        {
            if( m_PusherContinue.isContinue == true )
            {
                m_PusherBattle.Continue();
                
                PauseManager.SetPause( false, (int)PauseManager.EPauseType.ePAUSE_LOADING1 );
                
                if( m_PusherBattle.mode == PusherBattle.EBattleMode.eMODE_BOSS )
                    _ChangeState( ESceneState.eSTATE_GAME_BOSS );
                else
                    _ChangeState( ESceneState.eSTATE_GAME );
            }
            else
            {
                // リタイア
                m_DataManager.questManager.questState = QuestManager.EQuestState.eSTATE_RETIRE;
                _ChangeState( ESceneState.eSTATE_GAME_TIPS );
            }
        }
    }

    //---------------------------------------
    private void _InitStateGameTips()
    {
        // The dialog and index are reset before the first tip is built; when no tip matches, the
        // sub call has already switched to the end state, so the dialog animation setup is
        // skipped.
        m_dialog = null;
        m_TipsNo = 0;

        _InitStateGameTipsSub();

        // END時は処理しない
        if( m_State != ESceneState.eSTATE_GAME_END )
        {
            m_dialog.GetComponent<ObnerenAnimation>().SetStopType( ObnerenAnimation.EStopType.eTYPE_NONE );
            m_dialog.animation.Play("scale_in");
            m_dialog.GetComponent<ObnerenAnimation>().pauseType = 686;
        }
        // This is set after any nested switch to the end state, and _ExitStateGameEnd clears it
        // again.
        m_DataManager.questManager.isTips = true;
    }

    //---------------------------------------
    private void _InitStateGameTipsSub()
    {
        // チップスデータを取得して表示対象のデータ無ければスキップ
        List<DatabaseTips> tipsList = new List<DatabaseTips>();
        // The player's level selects tips, unless the debug tips option is on, in which case debug
        // value 2 replaces it.
        DatabaseTips[] fileTipsList = DatabaseTips.Load( "database/tips" );
        int levelID = DataManager.Instance().playerData.level;
        if( DebugMenu.Instance() != null && (bool)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_TIPS, 0 ) )
        {
            levelID = (int)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_TIPS, 2 );
        }
        // Entry 0 of the loaded table is skipped; an entry is kept when its quest id matches the
        // area's event id, its retire flag equals whether the quest was retired, and the level
        // lies in its inclusive range, so level 10 with min 5 and max 10 is kept.
        for( int i = 1; i < fileTipsList.Length; ++i ) // 1オリジンっすよ
        {
            if( fileTipsList[i].questId != QuestData.GetEventIdByAreaId( m_DataManager.questManager.questData.databaseArea.areaId ) ) // クエストID
                continue;
            if( fileTipsList[i].retire ^ ( m_DataManager.questManager.questState == QuestManager.EQuestState.eSTATE_RETIRE ) ) // リタイアフラグ
                continue;
            if( fileTipsList[i].minLevel > levelID
                || fileTipsList[i].maxLevel < levelID ) // プレイヤーのレベル
                continue;
            tipsList.Add( fileTipsList[i] );
        }
        // With no matching tip the end state is entered directly and no dialog is made.
        if( tipsList.Count == 0 )
        {
            // END
            _ChangeState( ESceneState.eSTATE_GAME_END );
            return;
        }
        // In debug mode the index steps through the list and wraps to 0 past the end; otherwise
        // one tip is picked at random from 0 to Count - 1.
        if( DebugMenu.Instance() != null && (bool)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_TIPS, 0 ) )
        {
            if( this.m_TipsNo >= tipsList.Count )
            {
                this.m_TipsNo = 0;
            }
        }
        else
        {
            this.m_TipsNo = UnityEngine.Random.Range( 0, tipsList.Count );
        }

        if( m_dialog != null ) UnityEngine.Object.Destroy( m_dialog );
        Transform parent = GameObject.Find("ui_pusher_popup").transform;
        // Text-and-image tips use the icon dialog with a material picked by the three-digit image
        // id, or icon 001 when that load returns null; other tips use the text-only dialog.
        if( tipsList[this.m_TipsNo].type == DatabaseTips.ETipsType.eTYPE_TEXTIMAGE )
        {
            m_dialog = GameLoader.Instance().AssetLoadObject( UI_TIPS_ICON_DIALOG, parent );
            string materialName = UI_TIPS_ICON_MATERIAL + tipsList[this.m_TipsNo].imageId.ToString("000");
            Material icon_material = LoadAssetBundle.Load( materialName ) as Material;
            if( icon_material == null )
            {
                icon_material = LoadAssetBundle.Load( UI_TIPS_ICON_MATERIAL + "001" ) as Material;
            }
            UITexture icon = m_dialog.transform.FindChild( "icon_image" ).GetComponent<UITexture>();
            icon.material = icon_material;
        }
        else
        {
            m_dialog = GameLoader.Instance().AssetLoadObject( UI_TIPS_TEXT_DIALOG, parent );            
        }
        // Both dialog types need "text_title" and "text" label children, filled from the tip's
        // caption and text ids.
        UILabel text_title = m_dialog.transform.FindChild( "text_title" ).GetComponent<UILabel>();
        text_title.text = TextData.GetTextByID( tipsList[this.m_TipsNo].captionId );
        UILabel text_body = m_dialog.transform.FindChild( "text" ).GetComponent<UILabel>();
        text_body.text = TextData.GetTextByID( tipsList[this.m_TipsNo].textId );
        tipsList.Clear();
        tipsList = null;
    }
    
    //---------------------------------------
    private void _ExitStateGameTips()
    {
    }
    
    //---------------------------------------
    private void _UpdateStateGameTips()
    {
        // The OK button is polled every frame; its tap is reset at once so one tap is handled only
        // once.
        CommonButton okBtn = m_dialog.transform.FindChild( "ok_btn" ).GetComponent<CommonButton>();
        if( okBtn.isTap )
        {
            okBtn.ResetTap();           
            SoundCommon.PlaySound( "sound_sys_decide" );
            // In debug mode each tap shows the next tip in place and the state does not change.
            if( DebugMenu.Instance() != null && (bool)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_TIPS, 0 ) )
            {
                ++this.m_TipsNo;
                _InitStateGameTipsSub();
                return;
            }
            // The dialog is set to destroy itself when its scale-out animation stops, while the
            // state moves on to the end at once.
            m_dialog.GetComponent<ObnerenAnimation>().SetStopType( ObnerenAnimation.EStopType.eTYPE_DESTROY );
            m_dialog.animation.Play("scale_out");
            _ChangeState( ESceneState.eSTATE_GAME_END );
        }
    }

    //---------------------------------------
    private void _InitStateGameEnd()
    {
        // Starts the fade-out, ends any boss skill battle and fades out the quest and fever BGM
        // objects that exist.
        Fade.FadeOut( 0.5f );
        BossSkillManager.Instance().EndBossSkillBattle();

        // Pusher BGMストップ
        GameObject gameObject = GameObject.Find("sound_bgm_quest");
        if( gameObject != null )
            gameObject.GetComponent<SoundBase>().FadeOutStart();
            
        GameObject feverObject = GameObject.Find("sound_bgm_fever");
        if( feverObject != null )
            feverObject.GetComponent<SoundBase>().FadeOutStart();
    }
    
    //---------------------------------------
    private void _ExitStateGameEnd()
    {
        // Clears the tips flag that _InitStateGameTips set.
        if( m_DataManager != null )
            m_DataManager.questManager.isTips = false;
    }
    
    //---------------------------------------
    private void _UpdateStateGameEnd()
    {
        //エフェクトが完了するまで処理しない
        if( Fade.IsFadeOutFinish() && m_AsyncOperation == null )
        {
            if(DataManager.Instance().tutorialManager != null && DataManager.Instance().tutorialManager.state == TutorialManager.ETutorialState.eSTATE_BATTLE)
            {
                m_AsyncOperation = GameLoader.LoadAsync( "opening" );
            }
            // 荒野以外
            else if(QuestData.IsNormalQuestArea(m_DataManager.questManager.questData.databaseArea.areaId) == false) 
            {
                // クエストイベントある
                if(DataManager.Instance().eventData.eventParam != null && 
                   DataManager.Instance().eventData.GetEventParam( EventData.EPlayType.eTYPE_QUEST_END ).Count > 0 &&
                   DataManager.Instance().questManager.questState == QuestManager.EQuestState.eSTATE_CLEAR ) 
                {
                    DataManager.Instance().eventData.playType = EventData.EPlayType.eTYPE_QUEST_END;
                    DataManager.Instance().eventData.nextSceneName = "game_result"; 
                    m_AsyncOperation = GameLoader.LoadAsync( "quest_event" );
                }
                // クエストイベントない
                else
                {
                    m_AsyncOperation = GameLoader.LoadAsync( "game_result" );
                }
            }
            // 荒野
            else
            {
                // 最新ステージの初回クリア
                if(DataManager.Instance().playerData.latestStage == DataManager.Instance().questManager.questData.databaseStage.stageId
                   && DataManager.Instance().eventData.eventParam != null && 
                   DataManager.Instance().eventData.GetEventParam( EventData.EPlayType.eTYPE_QUEST_END ).Count > 0 &&
                   DataManager.Instance().questManager.questState == QuestManager.EQuestState.eSTATE_CLEAR ) 
                {
                    DataManager.Instance().eventData.playType = EventData.EPlayType.eTYPE_QUEST_END;
                    DataManager.Instance().eventData.nextSceneName = "game_result"; 
                    m_AsyncOperation = GameLoader.LoadAsync( "quest_event" );
                }
                // クエストイベントない
                else
                {
                    m_AsyncOperation = GameLoader.LoadAsync( "game_result" );
                }
            }
           
            // Parks the machine in eSTATE_NONE so the end update is not run again while the next
            // scene loads.
            _ExitState();
        }
    }
    
    //  宝箱があるか調べる
    //------------------------------------------------------
    private bool _IsTreasureBox()
    {
        // Returns true when any child of "coins" has one of the treasure box names; an empty
        // "coins" object gives false.
        bool ret = false;
        
        
        // ドロップアイテムを検出
        GameObject dropParent = GameObject.Find("coins");
        if (dropParent.transform.childCount > 0)
        {
            Transform[] child = new Transform[dropParent.transform.childCount];

            for (int i = 0; i < child.Length; ++i)
            {
                child[i] = dropParent.transform.GetChild(i);
            }
            
            
            for (int i=0;i<child.Length;i++)
            {
                if( child[i].name == DropObjectData.OBJECT_NAME[14]     ||    // 剣宝箱
                    child[i].name == DropObjectData.OBJECT_NAME[15]     ||    // 盾宝箱
                    child[i].name == DropObjectData.OBJECT_NAME[16]     ||    // ハートのクローバー宝箱
                    child[i].name == DropObjectData.OBJECT_NAME[17]     ||    // ダイヤのクローバー宝箱
                    child[i].name == DropObjectData.OBJECT_NAME[18]     ||    // クラブのクローバー宝箱
                    child[i].name == DropObjectData.OBJECT_NAME[19]     ||    // ハートのスートジュエル宝箱
                    child[i].name == DropObjectData.OBJECT_NAME[20]     ||    // ダイヤのスートジュエル宝箱
                    child[i].name == DropObjectData.OBJECT_NAME[21]     ||    // クラブのスートジュエル宝箱
                    child[i].name == DropObjectData.OBJECT_NAME[22]     ||    // ハートのジョーカージュエル宝箱
                    child[i].name == DropObjectData.OBJECT_NAME[23]     ||    // ダイヤのジョーカージュエル宝箱
                    child[i].name == DropObjectData.OBJECT_NAME[24]      )    // クラブのジョーカージュエル宝箱
                {
                   ret = true;
                }
            }
        }
        
        return ret;
    }

    //------------------------------------------------------
    // 剣表示
    public void SetSwordCountVisible()
    {
    }


    //------------------------------------------------------
    // 盾表示
    public void SetShieldCountVisible()
    {
    }
    

    //------------------------------------------------------
    // 5色サイン マジックスタート用
    public void Play5ColorsSign()
    {
        // Activates the sign and plays its slide-in animation; nothing happens before Awake has
        // created it.
        if( m_5ColorsSign != null )
        {
            m_5ColorsSign.SetActive( true );
            m_5ColorsSign.animation.Play("menu_list_from_right");
        }
    }

    //------------------------------------------------------
    // 5色サイン マジック停止用
    public     void Stop5ColorsSign()
    {
        // The sign is activated here too so its slide-out animation can play; it stays active
        // afterwards.
        if( m_5ColorsSign != null )
        {
            m_5ColorsSign.SetActive( true );
            m_5ColorsSign.animation.Play("menu_list_to_right");
        }
    }
    
    /// <summary>
    /// Scene states; eSTATE_NONE is -1, the real states count up from 0, and eSTATE_NUM ends at 18.
    /// </summary>
    private enum ESceneState
    {
        eSTATE_NONE                 = -1,

        eSTATE_WAIT_TOKKOU,             //  特攻演出前待機状態
        eSTATE_TOKKOU,                  //  特攻演出
        eSTATE_READY_LOAD,              //  Ready開始前ロード
        eSTATE_READY,                   //  Ready
		eSTATE_GAME,                        // ゲーム
		eSTATE_GAME_BOSS,                   // ボス戦
		eSTATE_GAME_QUEST_CLEAR_LOAD,       // クエストクリアロード
		eSTATE_GAME_QUEST_CLEAR,            // クエストクリア
		eSTATE_GAME_QUEST_BONUS_LOAD,       // クエストボーナスロード
		eSTATE_GAME_QUEST_BONUS_TREASURE_IN,// クエストボーナス宝箱出現
		eSTATE_GAME_QUEST_BONUS_TREASURE,   // クエストボーナス宝箱獲得
		eSTATE_GAME_QUEST_RETIRE,           // クエストリタイア
		eSTATE_GAME_ROULETTE,               // 移動：ルーレット
		eSTATE_GAME_JACKPOT_EFFECT,         // Jackpot開始演出へ
		eSTATE_GAME_JACKPOT,                // 移動: JackPot
		eSTATE_GAME_CONTINUE,               // コンティニュー
		eSTATE_GAME_TIPS,                   // ヒント表示
		eSTATE_GAME_END,                    // ゲーム終了
		eSTATE_NUM,
    }
}
