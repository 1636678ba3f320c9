/*
 * Drives the progress bar shown at the top of a pusher quest. Each frame it eases the displayed
 * gauge toward the quest manager's progress rate, stretches the gauge and slides the ship marker
 * with it, and places checkpoint boxes at fractions i/(checkPointNum+1) along the bar, the last
 * one being the goal box with the boss icon. When the gauge crosses a checkpoint, it decides that
 * checkpoint's drop, stores it in the quest manager's dropItemId array, triggers the drop and
 * moves the coin countdown window to the next box. Outside the battle tutorial, a cat banner plays
 * at most once for each of the 25, 50 and 75 percent marks. Awake builds the box arrays that the
 * per-frame methods index, and the displayed gauge value is kept in the quest manager rather than
 * in this component.
 */
using UnityEngine;

//------------------------------------------------------------------------------------
// クエスト中に上部にある進捗バーのUI
//------------------------------------------------------------------------------------
public class UIPusherProgress : MonoBehaviour
{
    // 猫が横から来る進捗度のパターン
    private enum ECatComeState
    {
        /// <summary>
        /// NONE is -1 so that it compares below every reached state; the checks in _CatCome rely on
        /// m_CatState &lt; eCAT_COME_25 being true before any banner has played.
        /// </summary>
        eCAT_COME_NONE = -1,    // 猫登場なし   pusher_num_image

        eCAT_COME_25 = 0,       // 25%到達      25percent
        eCAT_COME_50 = 1,       // 50%到達      50percent
        eCAT_COME_75 = 2,       // 75%到達      75percent
        eCAT_COME_100 = 3,      // 100%到達     100percent

        eCAT_COME_NUM = 4,
    }

    /// <summary>
    /// Instance() finds the component by this object name, so the object carrying it must have this
    /// name.
    /// </summary>
    private const string OBJECT_NAME = "ui_pusher_progress";        // 実行時オブジェクト名
    private const string PROGRESS_TOP_NAME = "pusher_progress_top";     // top名前
    private const string PROGRESS_GAUGE_NAMAE = "progress_bar_gauge";   // 進捗度名前
    private const string PROGRESS_SHIP = "progress_ship";               // 進捗度オブジェクト名
    private const string PROGRESS_QUESTION = "progress_question";       // 進捗度オブジェクト名
    private const string PROGRESS_CAT = "progress_cat";                 // 進捗度オブジェクト名
    private const string MISSION_BOARD = "pusher_mission_window";        // ミッション説明ボード名

    private const string TOP_ANIMATION_IN = "menu_list_from_right";     // Topアニメーション名(IN)
    private const string TOP_ANIMATION_OUT = "menu_list_to_right";      // Topアニメーション名(OUT)

    private const string SPRITE_DEFAULT_NAME = "q01";       // スプライトデフォルト名

    /// <summary>
    /// The ship x is a linear blend of these two values by gaugeRate: at 0.5 it sits at -100 + 103
    /// = 3.
    /// </summary>
    private const float SHIP_INIT_POS_X = -200f;                        // progress_shipポジションX(初期値)
    private const float SHIP_END_POS_X = +206f;         // progress_shipポジションX(終端値)

    /// <summary>
    /// Box x is a linear blend of these two ends by (index+1)/(checkPointNum+1), so the goal box
    /// lands on the right end.
    /// </summary>
    private const float EVENT_BOX_INIT_X = -208f;           // [?] BoxのX座標最初
    private const float EVENT_BOX_END_X = 208f; 			// [?] BoxのX座標終わり

    // [ member ]
    private static UIPusherProgress m_Instance = null;
    private QuestManager m_QuestManager;                    // クエスト管理

    private GameObject m_Top = null;            // top
    private Transform m_Gauge = null;           // ゲージ
    private Transform m_Ship = null;            // 船
    /// <summary>
    /// The three box arrays have checkPointNum+1 entries: indices below checkPointNum are
    /// checkpoints, and index checkPointNum is the goal box.
    /// </summary>
    private Transform[] m_EventBox = null;      // [?]ボックス類
    private UISprite[] m_EventBoxSprite = null; // [?]ボックス類
    private UISpriteAnimation[] m_EventBoxAnimation = null; // [?]ボックス類
    private GameObject m_Cat = null;            // 横から来る猫
    /// <summary>
    /// Full-width x scale of the gauge as set in the prefab, read in Awake before any update
    /// shrinks it.
    /// </summary>
    private float m_GaugeScaleX = 0f;           // ゲージの大きさ比率

    private ECatComeState m_CatState = ECatComeState.eCAT_COME_NONE;    // 猫がどの状態まで来たか
    /// <summary>
    /// Number of checkpoints already passed, which is also the index of the box showing the coin
    /// countdown. It runs from 0 to checkPointNum+1, where checkPointNum+1 means the goal is
    /// reached and no countdown is shown.
    /// </summary>
    private int m_CheckPointState = 0;


    // [ property ]
    public GameObject top { get { return m_Top; } }                     // トップ

    // ゲージの比率(0.0 ～ 1.0)
    public float gaugeRate
    {
        // The eased display value lives in the quest manager. Awake rebuilds the cat and
        // checkpoint state from it, and _UpdateGauge reads and writes it through this property.
        get { return (DataManager.Instance().questManager.progressGaugeRatio); }
        set { DataManager.Instance().questManager.progressGaugeRatio = value; }
    }

    // [?]Boxに設定するスプライトを設定
    public void
    SetEventBoxSpriteName(int i, string spriteName)
    {
        // Valid indices run from 0 to checkPointNum, the last being the goal box; larger indices
        // are ignored.
        int num = m_QuestManager.questData.databaseStage.checkPointNum;
        if (i < num + 1)
        {
            m_EventBoxSprite[i].spriteName = spriteName;
        }
    }

    //-------------------------------------------------------
    // unity function
    //-------------------------------------------------------
    // instance取得
    public static UIPusherProgress
   Instance()
    {
        // The lookup is lazy and cached; if no object with the name exists, null is returned and
        // the search repeats on the next call.
        if (m_Instance == null)
        {
            GameObject obj = GameObject.Find(OBJECT_NAME);

            if (obj != null)
            {
                m_Instance = obj.GetComponent<UIPusherProgress>();
            }
        }

        return (m_Instance);
    }

    /// <summary>
    /// Awake loads the bar, builds and positions the boxes, then restores cat and checkpoint state
    /// from the stored gauge value; Update uses the arrays and m_GaugeScaleX set here from the
    /// first frame.
    /// </summary>
    private void
   Awake()
    {
        // メンバ変数初期化
        m_QuestManager = DataManager.Instance().questManager;

        // Loads the top prefab under the normal panel of PusherManager, named PROGRESS_TOP_NAME.
        m_Top = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/normal/pusher_progress_top", PusherManager.Instance().panelNormal, PROGRESS_TOP_NAME);


        // 開始前はアニメーションしないようにする
        var ma = m_Top.GetComponent<ObnerenAnimation>();
        // Holds the bar's own animation until AnimationIn clears the stop type and plays it.
        ma.StopOwn(true);
        int type = 766;
        ma.pauseType = type;


        // 各オブジェクト捜索
        m_Gauge = m_Top.transform.FindChild(PROGRESS_GAUGE_NAMAE);  // ゲージ取得

        m_Ship = m_Top.transform.FindChild(PROGRESS_SHIP);          // 船取得

        m_GaugeScaleX = m_Gauge.transform.localScale.x;             // ゲージ取得

        //---------------------------------------------------------
        // [?]ボックス生成 + 配置
        //---------------------------------------------------------
        Transform obj_q = m_Top.transform.FindChild(PROGRESS_QUESTION);

        // With num checkpoints there are num+1 boxes, the extra one being the goal.
        int num = m_QuestManager.questData.databaseStage.checkPointNum;       // 総個数

        m_EventBox = new Transform[num + 1];
        m_EventBoxSprite = new UISprite[num + 1];
        m_EventBoxAnimation = new UISpriteAnimation[num + 1];

        // Box 0 is the template inside the prefab. Later boxes are copies of it, made after it has
        // been positioned and set up, and each copy is repositioned and reassigned below.
        for (int count = 0; count < num + 1; count++)
        {
            if (count == 0) // 先頭はインナースクリプトで直接取得した方が早い
            {
                m_EventBox[count] = obj_q;
            }
        	else		// prefab生成
        	{
                // box生成
                GameObject tmp = GameLoader.Instance().LoadObject(obj_q.gameObject, m_Top.transform);

                m_EventBox[count] = tmp.transform;
            }

            // 位置調整
            Vector3 localPosition = m_EventBox[count].localPosition;

            // With num = 3 the rates are 0.25, 0.5, 0.75 and 1.0, giving x = -104, 0, 104 and 208.
            float rate = (float)(count + 1) / (num + 1);

        	localPosition.x = EVENT_BOX_INIT_X * (1f - rate) + EVENT_BOX_END_X * rate;
			
			m_EventBox[count].localPosition = localPosition;


            // 有効化
            m_EventBox[count].gameObject.SetActive(true);


            // 最後はポイントボスマークに変える
            if (count == num)
            {
                // Only the goal box gets the boss icon; it is skipped by the count < num branch
                // below, so nothing here replaces the icon.
                m_EventBox[count].Find("question_image").GetComponent<UISprite>().spriteName = "boss_icon";
            }

            // スプライトを変数に格納
            m_EventBoxSprite[count] = m_EventBox[count].Find("question_image").GetComponent<UISprite>();
            m_EventBoxAnimation[count] = m_EventBox[count].Find("question_image").GetComponent<UISpriteAnimation>();
            // A frame rate of 0 freezes the box until _CatCome starts it at 10 when its checkpoint
            // is crossed.
            m_EventBoxAnimation[count].framesPerSecond = 0;
            
            // 取得できるものがわかっているなら?は最初から表示
            if (count < num)
            {
                // A positive id means a drop is already recorded for this checkpoint, so its type
                // picks the icon; otherwise the default sprite is shown.
                int itemId = DataManager.Instance().questManager.dropItemId[count];

                if (itemId > 0)
                {
                    DatabaseQuestDrop questData = DataManager.Instance().questManager.questData.GetQuestDropData(itemId);
                    m_EventBoxSprite[count].spriteName = _GetEventBoxSpriteName(questData.type);
                }
                else
                {
                    m_EventBoxSprite[count].spriteName = SPRITE_DEFAULT_NAME;
                }
            }
        }


        // 猫オブジェクト取得
        m_Cat = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/normal/progress_cat", PusherManager.Instance().panelNormal);
        m_Cat.SetActive(false);


        // 猫状態初期化(現在クエストがどこまで進んでいるのかを取得し、猫が横から登場したかチェック)
        float progressGauge = gaugeRate;

        // Restores the banner state from the stored gauge so that marks already passed do not
        // replay; a stored 0.6 gives eCAT_COME_50.
        if (progressGauge >= 1.0f)
        {
            m_CatState = ECatComeState.eCAT_COME_100;
        }
        else if (progressGauge >= 0.75f)
        {
            m_CatState = ECatComeState.eCAT_COME_75;
        }
        else if (progressGauge >= 0.50f)
        {
            m_CatState = ECatComeState.eCAT_COME_50;
        }
        else if (progressGauge >= 0.25f)
        {
            m_CatState = ECatComeState.eCAT_COME_25;
        }
        else
        {
            m_CatState = ECatComeState.eCAT_COME_NONE;
        }

        // 次の区画に行くまでのコインを設定
        m_CheckPointState = num;        // とりあえずゴール地点

        // A full gauge means the goal is reached, which is one past the last box index.
        if (progressGauge >= 1.0f)
        {
            m_CheckPointState = num + 1;
        }

        // Finds the first checkpoint the gauge has not reached. With num = 3 and a gauge of 0.3, i
        // = 1 (0.25) is passed and i = 2 (0.5) is not, so the state is 1. Between 0.75 and 1.0 no
        // break happens and the state stays num.
        for (int i = 1; i < num + 1; ++i)
        {
            float rate = (float)i / (num + 1);

            if (gaugeRate < rate)
            {
                m_CheckPointState = i - 1;
                break;
            }
        }

        // [?]ボックス非表示
        for (int i = 0; i < m_EventBox.Length; ++i)
        {
            // Only the box at m_CheckPointState keeps its countdown window; at num+1 every window
            // is hidden.
            if (i != m_CheckPointState)
            {
                m_EventBox[i].Find("next_window").gameObject.SetActive(false);
            }
        }

        // 9命状態での再登場時は強制退場させる
        if (DataManager.Instance().playerData.GetTotalHp() <= 0)
        {
            // With total HP at or below 0 the bar slides out right away.
            AnimationOut();
        }

    }

    private void
   Start()
    {
        // ペット紹介時にリセットする
        if (DataManager.Instance().tutorialManager != null)
        {
            // The bar is hidden while the tutorial manager reports state NONE or BATTLE.
            if (DataManager.Instance().tutorialManager.state == TutorialManager.ETutorialState.eSTATE_NONE ||
                DataManager.Instance().tutorialManager.state == TutorialManager.ETutorialState.eSTATE_BATTLE)
            {
                m_Top.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The order matters. The gauge is eased first so _CatCome sees this frame's value, and the
    /// checkpoint and drop ids it updates are then shown by _UpdateEventBox and the countdown in
    /// the same frame.
    /// </summary>
    private void
    Update()
    {

        // Nothing is updated while the data manager has no quest manager.
        if(DataManager.Instance().questManager == null)
        {
            return;
        }

        // ゲージ更新
        _UpdateGauge();

        // 猫が横から来る
        _CatCome();

        // [?]ボックスを取得できるものに変化させる
        _UpdateEventBox();

        // 次のチェックポイントまでのコイン更新
        SetNextCheckPointCoinNum();
    }

    //-------------------------------------------------------	
    // menber function
    //-------------------------------------------------------	
    // アクティブ化　or　非アクティブ化
    public void
    SetActive(bool active)
    {
        // Toggles only the bar; the cat banner is a separate object.
        m_Top.SetActive(active);
    }

    public void
    AnimationIn()
    {
        m_Top.SetActive(true);

        // Clears the stop type and restarts the bar's own animation, which Awake stopped, before
        // the slide-in clip plays.
        var ma = m_Top.GetComponent<ObnerenAnimation>();
        ma.SetStopType(ObnerenAnimation.EStopType.eTYPE_NONE);
        ma.PlayOwn(true);

        var anim = m_Top.GetComponent<Animation>();
        anim.Play(TOP_ANIMATION_IN);
    }

    public void
    AnimationOut()
    {
        var anim = m_Top.GetComponent<Animation>();
        // The Animation component is enabled and the out clip is rewound to 0, so it plays from
        // the start even if it ran before.
        anim.enabled = true;

        anim[TOP_ANIMATION_OUT].time = 0f;

        anim.Play(TOP_ANIMATION_OUT);
    }

    // 次のチェックポイントまでのコインを更新
    public void
    SetNextCheckPointCoinNum()
    {
        // Past the goal there is no countdown, and this check also keeps the index below within
        // the array.
        if (m_CheckPointState >= DataManager.Instance().questManager.questData.databaseStage.checkPointNum + 1)
        {
            return;
        }

        int restCoin = _GetNextCheckPointRestCoin();


        // [?]ボックスのチェックポイント用オブジェクトを取得
        Transform nextWindow = m_EventBox[m_CheckPointState];

        // Three places are drawn on children named through ToString("D3"): coin_num001,
        // coin_num010 and coin_num100 for offsets 1, 10 and 100.
        for (int i = 0; i < 3; ++i)
        {
            // オブジェクト名取得
            int offset = 1;
            for (int j = 0; j < i; j++)
            {
                offset *= 10;
            }

            Transform numObj = nextWindow.Find("next_window/coin_num" + offset.ToString("D3"));

            // 指定した端数が存在しないなら非表示
            if( restCoin >= offset || i == 0 )
            {
                // Leading places are hidden while the ones place stays shown: 42 shows two places,
                // and 0 shows one.
                numObj.gameObject.SetActive(true);
                numObj.GetComponent<UISprite>().spriteName =
                    "num_" + Utility.GetDigitValue(restCoin, i);
            }
    		else
    		{
                numObj.gameObject.SetActive(false);
    		}
        }
    }

    //-------------------------------------------------------
    // local function 
    //-------------------------------------------------------
    private void
    _UpdateGauge()
    {
        // Eases the stored gauge toward GetProgressRate, then redraws the gauge width and the ship
        // position from it.
        Vector3 gaugeData = m_Gauge.localScale;

        // 次の値を取得(この値に向けてゲージが伸びていく)
        float progressGauge = DataManager.Instance().questManager.GetProgressRate();

        // 0.01 = 1秒でなめらかに行く
        if (progressGauge - gaugeRate > 0.01f)
        {
            // The gauge rises by at most 0.01 per frame, so going from 0 to 0.5 takes 50 frames;
            // when the target is lower or within 0.01, the gauge jumps straight to it.
            gaugeRate += 0.01f;
        }
        else
        {
            gaugeRate = progressGauge;
        }

        // Gauge width is the rate times the full prefab scale, so a rate of 0.5 halves it.
        gaugeData.x = gaugeRate * m_GaugeScaleX;

        m_Gauge.localScale = gaugeData;


        // 船位送移動
        Vector3 shipPos = m_Ship.localPosition;

        // A rate of 0 puts the ship at -200 and a rate of 1 at +206.
        shipPos.x = SHIP_INIT_POS_X * (1f - (gaugeRate)) + SHIP_END_POS_X * gaugeRate;
        
        m_Ship.localPosition = shipPos;
    }

    // 猫が横から来る
    private void
    _CatCome()
    {
        // Snapshot of the state before this frame, used below to move the countdown window when
        // the state changes.
        int nowState = m_CheckPointState;   // 今のチェックポイント(猫がどこまで到達しているか)

        // ゴール地点に来たら頭打ち
        if (gaugeRate >= 1.0f)
        {

            // 最後のボスだけなら進まない
            if (!DataManager.Instance().questManager.IsBossQuest())
            {
                // For a quest that is not a boss quest, reaching the goal decides a drop with
                // GetQuestDropMonsterNo, stores it at the goal index and triggers it; the state
                // check makes this happen once.
                int num = m_QuestManager.questData.databaseStage.checkPointNum;

                if (m_CheckPointState < num + 1)
                {
                    m_CheckPointState = num + 1;

                    DataManager.Instance().questManager.dropItemId[num] = DataManager.Instance().questManager.questData.GetQuestDropMonsterNo();

                    int dropItemId = DataManager.Instance().questManager.dropItemId[num];

                    _DropEventBox(dropItemId);
                }
            // 最後がボスなら
            }
            else
            {
                // For a boss quest the state only moves past the goal, and no drop is made.
                int num = m_QuestManager.questData.databaseStage.checkPointNum;

                if (m_CheckPointState < num + 1)
                {
                    m_CheckPointState = num + 1;
                }
            }

        }
        else
        {
            // 該当するチェックポイント座標を探す
            int num = m_QuestManager.questData.databaseStage.checkPointNum;       // 総個数

            bool isEvent = false;

            // Scanning from the highest fraction down finds the highest checkpoint the gauge has
            // reached, and the state check keeps a crossing from being handled twice. With num =
            // 3, a gauge of 0.5 and state 1, 0.75 fails and 0.5 passes, so the state becomes 2.
            for (int i = num; i > 0; i--)
            {
                float eventRate = 0.0f;

                // 割合計算
                eventRate = (float)i / (num + 1);

                // 合っており、かつ現在状態より前にあるなら（差分がでてしまった場合）
                if (gaugeRate >= eventRate && m_CheckPointState < i)
                {
                    m_CheckPointState = i;
                    isEvent = true;
                    break;
                }
            }


            // 何かしらのイベントを取得
            if (isEvent)
            {
                // アドレスをずらす
                int checkpoint = m_CheckPointState - 1;


                // チェインピンチアニメーション
                m_EventBoxAnimation[checkpoint].enabled = true;
                // State i means i checkpoints passed, so the crossed box is index i-1; its
                // animation starts at 10 frames per second.
                m_EventBoxAnimation[checkpoint].framesPerSecond = 10;


                // During the quest tutorial the first three checkpoints get fixed ids; later
                // checkpoints keep whatever id is already stored.
                if (PusherManager.Instance().questTutorial != null)
                {
                    switch (checkpoint)
                    {
                        case 0:
                            DataManager.Instance().questManager.dropItemId[checkpoint] = 2;
                            break;
                        case 1:
                            DataManager.Instance().questManager.dropItemId[checkpoint] = 3;
                            break;
                        case 2:
                            DataManager.Instance().questManager.dropItemId[checkpoint] = 3;
                            break;
                    }
                }
                else
                {
                    // 宝箱ドロップ成立時
                    if (DataManager.Instance().questManager.IsTreasureBoxDropEnable() == true)
                    {
                        // Outside the tutorial, IsTreasureBoxDropEnable chooses between the id of
                        // GetQuestDropData(-1) and GetQuestDropMonsterNo.
                        DataManager.Instance().questManager.dropItemId[checkpoint] =
                        DataManager.Instance().questManager.questData.GetQuestDropData(-1).id;
                    }
                    // 失敗時
                    else
                    {
                        DataManager.Instance().questManager.dropItemId[checkpoint] =
                            DataManager.Instance().questManager.questData.GetQuestDropMonsterNo();
                    }
                }


                // The stored id is read back and turned into the actual drop.
                int dropItemId = DataManager.Instance().questManager.dropItemId[checkpoint];

                _DropEventBox(dropItemId);
            }
        }
        
        // [?]ボックスを非表示へ変更
        if (m_CheckPointState != nowState)
        {
            // The countdown window moves from the old box to the new one, unless the new state is
            // past the goal.
            m_EventBox[nowState].Find("next_window").gameObject.SetActive(false);

            // 区画内ならば
            if (m_CheckPointState < DataManager.Instance().questManager.questData.databaseStage.checkPointNum + 1)
            {
                m_EventBox[m_CheckPointState].Find("next_window").gameObject.SetActive(true);
            }
        }

        // 猫登場
        if (PusherManager.Instance().battleTutorial == null)
        {
            // The banners are skipped during the battle tutorial. Thresholds are tested from the
            // highest down and m_CatState only rises, so each banner plays at most once; a jump
            // from 0.2 to 0.8 plays only the 75 percent banner.
            if (gaugeRate >= 0.75f)
            {
                if (m_CatState < ECatComeState.eCAT_COME_75)
                {
                    m_CatState = ECatComeState.eCAT_COME_75;

                    m_Cat.SetActive(true);

                    m_Cat.transform.FindChild("num_image").GetComponent<UISprite>().spriteName = "75percent";

                    m_Cat.GetComponent<Animation>().Play();
                }
            }
            else if (gaugeRate >= 0.50f)
            {
                if (m_CatState < ECatComeState.eCAT_COME_50)
                {
                    m_CatState = ECatComeState.eCAT_COME_50;

                    m_Cat.SetActive(true);

                    m_Cat.transform.FindChild("num_image").GetComponent<UISprite>().spriteName = "50percent";

                    m_Cat.GetComponent<Animation>().Play();
                }
            }
            else if (gaugeRate >= 0.25f)
            {
                if (m_CatState < ECatComeState.eCAT_COME_25)
                {
                    m_CatState = ECatComeState.eCAT_COME_25;

                    m_Cat.SetActive(true);

                    m_Cat.transform.FindChild("num_image").GetComponent<UISprite>().spriteName = "25percent";

                    m_Cat.GetComponent<Animation>().Play();
                }
            }
        }
    }

    // [?]ボックスを取得できるものに変化させる
    private void
    _UpdateEventBox()
    {
        // For each checkpoint box except the goal, once its sprite reads "q11", the animation is
        // frozen and the sprite is replaced by the icon for its stored drop type.
        int num = m_QuestManager.questData.databaseStage.checkPointNum;

        for (int i = 0; i < num; i++)
        {
            // 初期の?と現在状況が差分がある場合は取得した「もの」に変更する
            if (m_EventBoxSprite[i].spriteName == "q11")
            {
                m_EventBoxAnimation[i].framesPerSecond = 0;
                
                DatabaseQuestDrop questData = DataManager.Instance().questManager.questData.GetQuestDropData(DataManager.Instance().questManager.dropItemId[i]);
                m_EventBoxSprite[i].spriteName = _GetEventBoxSpriteName(questData.type);
            }

        }
    }

    // [?]ボックスを取得できるものに変化させる
    private void
    _DropEventBox(int dropItemId)
    {
        // Maps the drop type to a drop call; types with no case do nothing.
        DatabaseQuestDrop questData;
        questData = DataManager.Instance().questManager.questData.GetQuestDropData(dropItemId);

        // 変化させる
        switch (questData.type)
        {
            case DatabaseQuestDrop.EItemType.eITEM_CARD:

                // オッズに応じて宝箱をドロップさせる
                if( questData.odds > 500 )
                {
                    // Card drops use the green box when odds exceed 500 and the red box otherwise.
                    DropBoxObject.Instance().Drop(
                        DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_GREEN,
                        null,
                        -1,
                        1.6f);
                }
        		else
        		{
                    DropBoxObject.Instance().Drop(
                        DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_RED,
                        null,
                        -1,
                        1.6f);
        		}

                break;

            case DatabaseQuestDrop.EItemType.eITEM_STAR:

                DropBoxObject.Instance().Drop(
                    DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_STAR_GREEN,
                    null,
                    -1,
                    1.6f);
                break;

            case DatabaseQuestDrop.EItemType.eITEM_COIN:

                DropBoxObject.Instance().Drop(
                    DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_COIN_GREEN,
                    null,
                    -1,
                    1.6f);
                break;

            case DatabaseQuestDrop.EItemType.eITEM_MONSTER:

                // Monster drops add a monster pattern through the quest manager instead of
                // dropping a box.
                DataManager.Instance().questManager.AddMonsterPatternID(questData.param);
                break;

            case DatabaseQuestDrop.EItemType.eITEM_ITEM_GREEN:

                DropBoxObject.Instance().Drop(
                    DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_ITEM_GREEN,
                    null,
                    -1,
                    1.6f);
                break;

            case DatabaseQuestDrop.EItemType.eITEM_ITEM_RED:

                DropBoxObject.Instance().Drop(
                    DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_ITEM_RED,
                    null,
                    -1,
                    1.6f);
                break;
        }
    }

    // ドロップするものからスプライト名取得
    private string
    _GetEventBoxSpriteName(DatabaseQuestDrop.EItemType type)
    {
        // Monster drops show the boss icon, the other listed types show the box icon, and any
        // other type shows the default sprite.
        string spriteName = string.Empty;

        switch (type)
        {
            case DatabaseQuestDrop.EItemType.eITEM_CARD:

                spriteName = "box_icon";

                break;

            case DatabaseQuestDrop.EItemType.eITEM_STAR:

                spriteName = "box_icon";

                break;

            case DatabaseQuestDrop.EItemType.eITEM_COIN:

                spriteName = "box_icon";

                break;

            case DatabaseQuestDrop.EItemType.eITEM_MONSTER:

                spriteName = "boss_icon";

                break;

            case DatabaseQuestDrop.EItemType.eITEM_ITEM_GREEN:

                spriteName = "box_icon";

                break;

            case DatabaseQuestDrop.EItemType.eITEM_ITEM_RED:

                spriteName = "box_icon";

                break;

            default:
                spriteName = SPRITE_DEFAULT_NAME;
                break;
        }

        return spriteName;
    }

    // 次のチェックポイントまでのコイン数を取得
    private int
    _GetNextCheckPointRestCoin()
    {
        // Computes the coins still needed to reach the next unreached checkpoint, never less than
        // 0.
        int num = 0;

        // 次のチャックポイント地点を探ってからのコイン出力
        int num2 = m_QuestManager.questData.databaseStage.checkPointNum;
        // Stays 1.0 when every checkpoint fraction is reached, so the target becomes the full
        // stage coin count.
        float rate = 1.0f;
        for (int i = 1; i < num2 + 1; i++)
        {
            float eventRate = 0.0f;

            // 割合計算
            eventRate = (float)i / (num2 + 1);

            if (gaugeRate < eventRate)
            {
                rate = eventRate;
                break;
            }
        }

        int coin = m_QuestManager.questData.databaseStage.coin;

        // The target is rounded with +0.5, then progress and comboNum are subtracted, and a
        // negative result becomes 0. With coin 200, num 3 and a gauge of 0.3 the target is 0.5 ×
        // 200 = 100; progress 40 and comboNum 5 leave 55.
        num = (int)(rate * coin + 0.5f) - m_QuestManager.progress - m_QuestManager.comboNum;

        if (num < 0)
        {
            num = 0;
        }

        return num;
    }

}
