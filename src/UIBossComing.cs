/*
 * Shows the boss-coming banner and keeps the menu button disabled while it plays. Start disables
 * the button, and Update watches the banner's ObnerenAnimation; once the banner is active and its
 * animation reports stopped, Update hides it and calls Stop, which stops the animation and
 * re-enables the button. Play restarts the animation from time zero.
 */
using UnityEngine;

public class UIBossComing : MonoBehaviour {
  private const string BOSS_COMING_TOP_NAME = "e_boss_coming";

  private const float ANIMATION_TIME = 8.6f;

  private Transform m_Top;

  private float m_Time;

  private ObnerenAnimation m_Animation;

  // Use this for initialization
  void Awake()
  {
      m_Top = GameObject.Find(BOSS_COMING_TOP_NAME).transform;

      m_Time = 0.0f;

      m_Animation = GetComponent<ObnerenAnimation>();
  }

  private void Start() {
    UIPusherMenuButton l_UIPusherMenuButton = GameObject.Find("menu_button").GetComponent<UIPusherMenuButton>();

    l_UIPusherMenuButton.SetEnable(false);
  } // void Start()

  // Update is called once per frame
  void Update()
  {
      // The active check makes this fire only once per showing, since the banner is deactivated
      // right here before Stop runs.
      if( m_Top.gameObject.activeInHierarchy && m_Animation.IsStop(m_Top, true, true) == true )
      {
          m_Top.gameObject.SetActive(false);

          Stop();
      } // if

      m_Time += Time.deltaTime;
  }

  public void Play()
  {
    m_Animation.Play(m_Top, true, 0.0f);
  } // void Play()

  public void Stop()
  {
    m_Animation.Stop(m_Top, true);

    UIPusherMenuButton l_UIPusherMenuButton = GameObject.Find("menu_button").GetComponent<UIPusherMenuButton>();

    l_UIPusherMenuButton.SetEnable(true);
  } // void Stop()

  public void SetEnable(bool enable) {
    m_Top.gameObject.SetActive(enable);
  }
}
