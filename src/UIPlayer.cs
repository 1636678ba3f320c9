/*
 * Drives the player's damage and combo number displays. Init must run first, because PlayDamage
 * and PlayCombo index the digit objects it fills. PlayDamage sets every digit sprite and shows the
 * ones digit, then UpdateDamage reveals the higher digits one by one as its countdown runs and
 * hides them all when it ends. PlayCombo shows the combo digits and picks a grade, while
 * UpdateCombo watches the Player's combo time. When that time drops to zero, UpdateCombo shows the
 * grade banner and voice, then clears the combo display one second later.
 */
using UnityEngine;


/// <summary>
/// UIプレイヤークラス（仮）
/// </summary>
public class UIPlayer : MonoBehaviour
{
  private const string OBJECT_NAME = "ui_player";

  private const string RECOVER_NUM_COMMON = "heal_num_player";

  private const string RECOVER_NUM_TOP = "heal_num_player";

  private const int RECOVER_DIGIT = 5;

  private const string RECOVER_SPRITE_COMMON_NAME = "num_";

  private const string UI_DAMAGE_NUM_COMMON = "damage_num";

  private const string UI_DAMAGE_NUM_TOP = "damage_num_player";

  private const int DAMAGE_DIGIT = 6;

  private const string DAMAGE_SPRITE_COMMON_NAME = "num_";

  private const string COMBO_MSG = "font_hit_combo";

  private const string COMBO_NUM_COMMON = "combo_num";

  private const string COMBO_NUM_TOP = "combo_num";

  private const string COMBO_GRADE = "font_combo";

  private const int COMBO_DIGIT = 4;

  /// <summary>
  /// Parallel to COMBO_COUNT_LIST: both have 14 entries, and m_ComboGradeIndex selects the sprite
  /// name here.
  /// </summary>
  private readonly string[] COMBO_SPRITE_NAME = new string[]
  {
    "Not bad!",
    "Nice!",
    "Great!",
    "Excellent!",
    "Amazing!",
    "Spectacular!",
    "Fantastic!",
    "Mind-blowing!",
    "Transcendant!",
    "Heavenly!",
    "Goodlike!",
    "Earth-shattering!",
    "Cataclysmic!",
    "Apocalyptic!",
  };

  /// <summary>
  /// Ascending thresholds: grade i applies when the combo is at least entry i and below entry i+1.
  /// </summary>
  private readonly int[] COMBO_COUNT_LIST = new int[]{
    2,
    5,
    7,
    10,
    15,
    20,
    30,
    40,
    50,
    60,
    70,
    80,
    90,
    100,
  };

  /// <summary>
  /// Used both to test pause in Update and as the combo message's pauseType, so that message and
  /// UpdateCombo pause together.
  /// </summary>
  private const int PAUSE_TYPE = 766;

  private static UIPlayer m_Instance;

  /// <summary>
  /// Counts down in seconds by Time.deltaTime from 2.75; values at or below zero mean no damage is
  /// showing.
  /// </summary>
  private float m_DamageDispFrame;

  /// <summary>
  /// Index i holds the digit for position i and is shown only when the damage is at least 10^i.
  /// </summary>
  private GameObject[] m_aDamageNum;

  private float m_Damage;

  private ObnerenAnimation m_ComboMsg;

  private GameObject[] m_aComboNum;

  private ObnerenAnimation m_ComboGrade;

  private float m_ComboTimePre;

  private float m_ComboTimeGrade;

  /// <summary>
  /// Set to -1 when the combo is below the first threshold, which suppresses the grade banner and
  /// voice.
  /// </summary>
  private int m_ComboGradeIndex;

  private GameObject m_VfxBackBlack;

  /// <summary>
  /// インスタンス
  /// </summary>
  static UIPlayer() {
    m_Instance = null;
  }

  /// <summary>
  /// インスタンス取得
  /// </summary>
  public static UIPlayer Instance()
  {
    // インスタンスチェック
    if( m_Instance == null )
    {
      // プレイヤー
      GameObject l_Player = GameObject.Find( OBJECT_NAME );
      // If the object is missing, null is returned and the lookup is retried on the next call.
      if( l_Player != null )
      {
        m_Instance = l_Player.GetComponent<UIPlayer>();
      }
    }

    return m_Instance;

  } // UIPlayer Instance()

  /// <summary>
  /// 初期化
  /// </summary>
  void Awake()
  {
    // ダメージ表示
    m_DamageDispFrame = 0.0f;
    m_aDamageNum = new GameObject[DAMAGE_DIGIT];
    m_Damage = 0.0f;

    // コンボ
    m_ComboMsg = null;
    m_aComboNum = new GameObject[COMBO_DIGIT];
    m_ComboGrade = null;
    m_ComboTimePre = 0.0f;
    m_ComboTimeGrade = 0.0f;
    m_ComboGradeIndex = 0;

    m_VfxBackBlack = null;

  } // void Awake()
  void Start() {

  } // void Start()

  void OnDestroy() {
  } // void OnDestroy()
  /// <summary>
  /// 更新
  /// </summary>
  void Update()
  {
    // ダメージ更新
    UpdateDamage();

    // Damage digits keep animating during this pause type; only the combo logic stops.
    if (PauseManager.IsPause(PAUSE_TYPE) == true) {
      return;
    }
    // コンボ更新
    UpdateCombo();
  }

  public void PlayDamage(int damage, int attackNo)
  {
    m_Damage = (float)damage;

    // Must match the 2.75 start used in UpdateDamage's reveal schedule.
    m_DamageDispFrame = 2.75f;


    {
      // Moves the shared parent of all digits sideways by 106 per attack number, so attackNo 2
      // gives x = 212.
      Vector3 l_Pos = m_aDamageNum[0].transform.parent.localPosition;
      l_Pos.x = 106.0f * attackNo;
      l_Pos.z = -200.0f;
      m_aDamageNum[0].transform.parent.localPosition = l_Pos;
    }

    // スプライト変更
    for( int i = 0; i < DAMAGE_DIGIT; i++ )
    {
      // 数値取得
      int l_SprNo = Utility.GetDigitValue( damage, i );

      // スプライト
      UISprite l_UISprite = m_aDamageNum[i].transform.GetChild( 0 ).GetComponent<UISprite>();
      string l_Name = DAMAGE_SPRITE_COMMON_NAME + l_SprNo;
      l_UISprite.spriteName = l_Name;

      // 非表示
      m_aDamageNum[i].SetActive( false );
    }

    // 表示
    PlayDamageAnimation( m_aDamageNum[0] );

  } // void PlayDamage()

  /// <summary>
  /// コンボを再生
  /// </summary>
  public void PlayCombo( int combo )
  {
    // シートロード
    if( m_ComboMsg == null )
    {
      // コンボメッセージ
      m_ComboMsg = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/normal/font_hit_combo", PusherManager.Instance().panelNormal, null ).GetComponent<ObnerenAnimation>();
      // A freshly loaded message plays on its own; an existing one is replayed only during the
      // grade phase, when a new combo begins before teardown.
      m_ComboMsg.SetStopType(ObnerenAnimation.EStopType.eTYPE_NONE);
      m_ComboMsg.pauseType = PAUSE_TYPE;
    }
    else
    {
      // 継続中
      if( m_ComboTimeGrade > 0.0f )
      {
        m_ComboMsg.PlayOwn( true, 0.0f );
      }
    }

    // コンボ表示
    for( int i = 0; i < COMBO_DIGIT; i++ )
    {
      // val becomes 10^i, so leading zeros stay hidden: for combo 42, digits 0 and 1 show and
      // digit 2 (val 100) is hidden.
      int val = 1;
      for( int j = 0; j < i; j++ )
      {
        val *= 10;
      }
      if( combo >= val )
      {
        // スプライト
        UISprite l_UISprite = m_aComboNum[i].transform.GetChild( 0 ).GetComponent<UISprite>();

        // 数値取得
        int l_SprNo = Utility.GetDigitValue( combo, i );

        // 算出
        string l_Name = DAMAGE_SPRITE_COMMON_NAME + l_SprNo;

        // 表示変更時
        if( m_aComboNum[i].activeInHierarchy == false ||
            l_UISprite.spriteName != l_Name )
        {
          m_aComboNum[i].SetActive( true );

          l_UISprite.spriteName = l_Name;

          // アニメ再生
          Animation l_Animation = m_aComboNum[i].GetComponent<Animation>();
          foreach( AnimationState l_State in l_Animation )
          {
            l_State.time = 0.0f;
          }
          l_Animation.Play();
        }
      }
      else
      {
        if (m_aComboNum[i] != null)
        {
          m_aComboNum[i].SetActive( false );
        }
      }
    }

    // Finds the first threshold above the combo: combo 1 stops at i=0, giving -1; combo 12 stops
    // at i=4 (15), giving 3; combo 100 or more falls through to the last index, 13.
    for (int i = 0; i < COMBO_COUNT_LIST.Length; i++) {
      if (combo < COMBO_COUNT_LIST[i]) {
        m_ComboGradeIndex = i - 1;

        break;
      }
      else if (i == COMBO_COUNT_LIST.Length - 1) {
        m_ComboGradeIndex = i;
        break;
      }
    }

  } // void PlayCombo()
  /// <summary>
  /// Damage digits are reloaded on every call, while combo digits load only once.
  /// </summary>
  public void Init()
  {
    // ダメージ表示
    InitDamage();

    // コンボ表示
    InitCombo();
  }
  private void InitDamage()
  {
    var l_parent = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/normal/damage_num_player", PusherManager.Instance().panelVfx, UI_DAMAGE_NUM_TOP );

    for( int i = 0; i < DAMAGE_DIGIT; i++ )
    {
      // Children are numbered from the top, so index 0 maps to "damage_num6" and index 5 to
      // "damage_num1".
      string name = UI_DAMAGE_NUM_COMMON + ( DAMAGE_DIGIT - i );
      m_aDamageNum[i] = l_parent.transform.FindChild( name ).gameObject;
      m_aDamageNum[i].SetActive( false );
    }
  }
  private void InitCombo()
  {
    // Guards against loading a second combo prefab, but the combo counters are reset on every
    // Init.
    if( m_aComboNum[0] == null )
    {
      var l_parent = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/normal/combo_num", PusherManager.Instance().panelNormal, COMBO_NUM_TOP );
      for( int i = 0; i < COMBO_DIGIT; i++ )
      {
        string name = COMBO_NUM_COMMON + ( COMBO_DIGIT - i );
        m_aComboNum[i] = l_parent.transform.FindChild( name ).gameObject;
        m_aComboNum[i].SetActive( false );
      }
    }
    m_ComboTimePre = 0.0f;
    m_ComboTimeGrade = 0.0f;
    m_ComboGradeIndex = 0;

  }
  #region Update
  private void UpdateDamage()
  {
    // ダメージ
    if( m_DamageDispFrame > 0f )
    {
      m_DamageDispFrame -= Time.deltaTime;

      for( int i = 1; i < DAMAGE_DIGIT; i++ )
      {
        // Digit i appears once the timer falls below 2.75 - 0.05·i, about 0.05 s after the
        // previous digit; digit 3 appears at 2.60 s left, and only if the damage is at least 1000.
        if( m_DamageDispFrame < ( 2.75f - 0.05f * i ) && m_aDamageNum[i].activeInHierarchy == false )
        {
          int val = 1;
          for( int j = 0; j < i; j++ )
          {
            val *= 10;
          }

          if( m_Damage >= val )
          {
            PlayDamageAnimation( m_aDamageNum[i] );
          }
        }
      }

      // When the countdown ends, every digit is hidden, including ones never revealed.
      if( m_DamageDispFrame <= 0f )
      {
        for( int m = 0; m < DAMAGE_DIGIT; m++ )
        {
          m_aDamageNum[m].SetActive( false );
        }
      }
    }
  } // void UpdateDamage()
  private void UpdateCombo()
  {
    // A positive combo time means a combo is still running.
    float l_ComboTime = Player.Instance().GetComboTime();

    // 継続中
    if( l_ComboTime > 0.0f )
    {
      if( m_ComboMsg != null )
      {
        // メッセージが終わると、一時停止
        Animation anim = m_ComboMsg.transform.GetChild( 0 ).GetComponent<Animation>();
        if( anim != null &&
            anim.isPlaying == false )
        {
          m_ComboMsg.PauseOwn( true, true );
        }
      }

      // 演出は、解除
      m_ComboTimeGrade = 0.0f;
    }

    // ランキング
    if( l_ComboTime <= 0.0f )
    {
      // 終了時
      if( m_ComboTimePre > 0.0f )
      {
        // Starts a one-second grade phase, after which the combo display is torn down.
        m_ComboTimeGrade = 1.0f;

        m_ComboGrade = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/normal/font_combo", PusherManager.Instance().panelNormal, COMBO_GRADE ).GetComponent<ObnerenAnimation>();
        m_ComboGrade.SetOwnDestroy();

        // The banner stays hidden for combos below the first threshold (index -1).
        m_ComboGrade.gameObject.SetActive(false);

        if (m_ComboGradeIndex >= 0) {
          m_ComboGrade.gameObject.SetActive(true);

          UISprite lSprite = m_ComboGrade.transform.GetChild(0).GetChild(0).GetComponent<UISlicedSprite>();

          lSprite.spriteName = COMBO_SPRITE_NAME[m_ComboGradeIndex];

          // The voice clip uses the 1-based grade, padded to two digits: index 3 plays
          // "sound_voice_combo_04".
          SoundCommon.PlaySoundAsyncOnce("sound_voice_combo_" + (m_ComboGradeIndex + 1).ToString("D2"), false);
        }
      }

      // ランキング中
      if( m_ComboTimeGrade > 0.0f )
      {
        m_ComboTimeGrade -= Time.deltaTime;

        // 終了時
        if( m_ComboTimeGrade <= 0.0f )
        {
          if(m_ComboMsg!=null)
          {
            m_ComboMsg.PauseOwn( false, true );
            m_ComboMsg.SetOwnDestroy();
          }
          m_ComboMsg = null;

          for( int i = 0; i < COMBO_DIGIT; i++ )
          {
            m_aComboNum[i].SetActive( false );
          }
        }
      }
    }

    // 前回
    m_ComboTimePre = l_ComboTime;
  } // void UpdateCombo()
  #endregion
  private void PlayDamageAnimation( GameObject obj )
  {
    obj.SetActive( true );
    Animation l_Animation = obj.GetComponent<Animation>();
    l_Animation.Play();
  }
  /// <summary>
  /// 背景を暗めるスプライトの表示・非表示
  /// </summary>
  public void SetVisibleBackBlack( bool visible ){
    // Loaded lazily once; if loading returns null, the call does nothing and loading is retried
    // next time.
    if( m_VfxBackBlack == null)
    {
      m_VfxBackBlack = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/VFX/skill_back_black", PusherManager.Instance().panelVfx, null );
    }
    if( m_VfxBackBlack != null )
    {
        m_VfxBackBlack.SetActive( visible );
    }
  }

}
