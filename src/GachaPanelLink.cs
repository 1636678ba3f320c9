/*
 * Drives a link panel whose banner image is downloaded at run time. Awake finds the child objects
 * by name and puts them in a loading look. Load starts a WWW request, and Update polls it each
 * frame until it finishes or TIME_OUT seconds pass. _ChangeState disposes the request when leaving
 * eSTATE_LOAD. On entering eSTATE_WAIT it shows the banner halves if a texture arrived, then hides
 * the loading indicator. The SetData variants fill the two labels from a template and a deadline,
 * and set the status icon from the clear type.
 */
using UnityEngine;


public class GachaPanelLink : MonoBehaviour
{
	#region CONST

	/// <summary>
	/// Seconds a download may run in eSTATE_LOAD before Update stops waiting and moves to
	/// eSTATE_WAIT without a texture.
	/// </summary>
	public const float TIME_OUT = 10.0F;


	#endregion


    #region STATE

    /// <summary>
    /// eSTATE_LOAD means a request is live in m_WWW. eSTATE_WAIT means loading has ended, with or
    /// without success, and the panel is left as it is.
    /// </summary>
    public enum EState
    {
        eSTATE_NONE,
        eSTATE_LOAD,
        eSTATE_WAIT
    }
    /// <summary>
    /// Selects the panel template in _SetData. eTEXT_TYPE_NONE gives an empty panel text, while the
    /// limit text is still filled.
    /// </summary>
    public enum ETextType
    {
        eTEXT_TYPE_NONE,
        eTEXT_TYPE_NORMAL,
        eTEXT_TYPE_COMPLETE,
        eTEXT_TYPE_COUNT_ONLY,
    }


    #endregion


	#region MEMBER VALUE

	private GameObject m_CommonButtonObj;
	private GameObject m_ImageLeftObj;
	private GameObject m_ImageRightObj;
	private GameObject m_NowLoadingObj;
    private GameObject m_TextObj1;
	private GameObject m_TextObj2;
    private GameObject m_AchieveObj;

    private string m_Url;
    /// <summary>
    /// Exists only while in eSTATE_LOAD; _ChangeState creates it on entry, and disposes and clears
    /// it on exit.
    /// </summary>
    private WWW m_WWW;
    /// <summary>
    /// Stays null until a request finishes without error. Entering eSTATE_WAIT checks it to decide
    /// whether the banner is shown.
    /// </summary>
    private Texture m_Texture;

    private EState m_State;
    /// <summary>
    /// Seconds spent in the current state. Every state change resets it, and only eSTATE_LOAD
    /// advances it.
    /// </summary>
    private float m_StateTime;


    #endregion


    #region UNITY

    void Awake()
	{
		// Init calls SetActive on every object found here, so these lookups must come first.
		m_CommonButtonObj	= Utility.FindChild(gameObject, "legend_btn");
		m_ImageLeftObj		= Utility.FindChild(gameObject, "banner_l");
		m_ImageRightObj		= Utility.FindChild(gameObject, "banner_r");
		m_NowLoadingObj		= Utility.FindChild(gameObject, "f_nowloading");
		m_TextObj1			= Utility.FindChild(gameObject, "panel_text");
		m_TextObj2			= Utility.FindChild(gameObject, "limit_text");
        m_AchieveObj        = Utility.FindChild(gameObject, "status_icon");

        m_Url				= string.Empty;
        m_WWW				= null;
        m_Texture           = null;

        // Button and loading indicator on; banner halves, both labels and the status icon off.
        Init();

        m_State             = EState.eSTATE_NONE;
        m_StateTime         = 0.0F;
	}

    void OnDestroy()
    {
        // Leaving eSTATE_LOAD this way disposes a request that is still running when the object is
        // destroyed.
        _ChangeState(EState.eSTATE_NONE);
    }

    void Update()
    {
        switch (m_State)
        {
        case EState.eSTATE_LOAD:
            {
                bool judge = false;

                m_StateTime += Time.deltaTime;

                if (m_WWW != null)
                {
                    // A finished request ends loading whether or not it failed. Only an error-free
                    // one leaves a texture for eSTATE_WAIT to show.
                    if (m_WWW.isDone)
                    {
                        if (string.IsNullOrEmpty(m_WWW.error))
                        {
                            m_Texture = m_WWW.texture;
                        }
                        judge = true;
                    }
                    else if (TIME_OUT <= m_StateTime)
                    {
                        judge = true;
                    }
                }

                if (judge)
                {
                    _ChangeState(EState.eSTATE_WAIT);
                }
            }
            break;
        case EState.eSTATE_WAIT:
            {
            }
            break;
        }
    }


    #endregion


    #region PUBLIC METHOD

    /// <summary>
    /// Can be called again to restore the loading look. It does not touch m_State, so a running
    /// load continues.
    /// </summary>
    public void Init()
	{
		m_CommonButtonObj.SetActive( true );
		m_ImageLeftObj.SetActive( false );
		m_ImageRightObj.SetActive( false );
		m_NowLoadingObj.SetActive( true );
        m_TextObj1.SetActive(false);
		m_TextObj2.SetActive(false);
        m_AchieveObj.SetActive(false);
    }

	public void SetData(int point, int count, System.DateTime date, PanelButtonData.EClearType clearType)
    {
        _SetData(ETextType.eTEXT_TYPE_NORMAL, point, count, date, clearType);
    }

    public void SetDataComplete(System.DateTime date)
    {
        // Zero point and count are passed only to fill the shared signature, because the complete
        // template uses neither. eTYPE_COMPLETE makes the status icon appear.
        _SetData(ETextType.eTEXT_TYPE_COMPLETE, 0, 0, date, PanelButtonData.EClearType.eTYPE_COMPLETE);
    }

    public void SetDataCountOnly(int count, System.DateTime date, PanelButtonData.EClearType clearType)
    {
        _SetData(ETextType.eTEXT_TYPE_COUNT_ONLY, 0, count, date, clearType);
    }

    /// <summary>
    /// _ChangeState ignores a request for the state already held. A second Load during eSTATE_LOAD
    /// therefore stores the new url but keeps the running request.
    /// </summary>
    public void Load(string url)
    {
        m_Url = url;
        _ChangeState(EState.eSTATE_LOAD);
    }

    public CommonButton GetButton()
	{
		return m_CommonButtonObj.GetComponent<CommonButton>();
	}


	#endregion


    #region PRIVATE METHOD

    /// <summary>
    /// Exit work for the old state runs before m_State changes, and entry work runs after.
    /// eSTATE_WAIT therefore sees the texture that Update stored just before calling here.
    /// </summary>
    private void _ChangeState(EState state)
    {
        if (m_State != state)
        {
            switch (m_State)
            {
            case EState.eSTATE_LOAD:
                {
                    if (m_WWW != null)
                    {
                        m_WWW.Dispose();
                        m_WWW = null;
                    }
                }
                break;
            }

            m_State = state;
            m_StateTime = 0.0F;

            switch (m_State)
            {
            case EState.eSTATE_LOAD:
                {
                    m_WWW = new WWW(m_Url);
                    // Clearing the texture keeps an earlier load's image from counting as this
                    // load's result.
                    m_Texture = null;
                }
                break;
            case EState.eSTATE_WAIT:
                {
                    // Only the left banner's material receives the texture, but both halves are
                    // activated. With no texture, both stay hidden.
                    if (m_Texture != null)
                    {
                        m_ImageLeftObj.GetComponent<UISprite>().material.mainTexture = m_Texture;
                        m_ImageLeftObj.SetActive(true);
                        m_ImageRightObj.SetActive(true);
                    }
                    m_NowLoadingObj.SetActive(false);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Maps each weekday to its one-character Japanese name. Any other value gives an empty string.
    /// </summary>
    private static string _GetDayOfWeekText(System.DayOfWeek dayOfWeek)
    {
        switch (dayOfWeek)
        {
        case System.DayOfWeek.Sunday:    return "日";
        case System.DayOfWeek.Monday:    return "月";
        case System.DayOfWeek.Tuesday:   return "火";
        case System.DayOfWeek.Wednesday: return "水";
        case System.DayOfWeek.Thursday:  return "木";
        case System.DayOfWeek.Friday:    return "金";
        case System.DayOfWeek.Saturday:  return "土";
        default: return string.Empty;
        }
    }

    private void _SetData(ETextType textType, int point, int count, System.DateTime date, PanelButtonData.EClearType clearType)
    {
        //---------------
        // 表示文字列作成
        //---------------
        string strPoint     = string.Format("{0,3:D}", point);
        // strPoint above is right-aligned to three characters: 7 becomes "  7", and 1234 stays
        // "1234". The count is written unpadded.
        string strCount     = count.ToString();
        string strMonth     = date.Month.ToString();
        string strDay       = date.Day.ToString();
        string strDayOfWeek = _GetDayOfWeekText(date.DayOfWeek);
        string strHour      = date.Hour.ToString();
        // Minutes are zero-padded and hours are not, so hour 9 and minute 5 end the limit text
        // with "9時05分".
        string strMinute    = date.Minute.ToString("D2");
        string strPanelText;
        // The [rrggbb] tags are UILabel colour codes. The numbers are shown red and the text after
        // them black.
        switch (textType)
        {
        case ETextType.eTEXT_TYPE_NORMAL:    strPanelText = "あと[ff0000]__POINT__点[000000]で[ff0000]__COUNT__枚目[000000]のパネルオープン!!!"; break;
        case ETextType.eTEXT_TYPE_COMPLETE:  strPanelText = "コンプリート!!!おめでとう!!!"; break;
        case ETextType.eTEXT_TYPE_COUNT_ONLY:strPanelText = "[ff0000]__COUNT__枚目[000000]のパネルを開こう！"; break;
        default:                             strPanelText = string.Empty; break;
        }
        // Every placeholder is replaced in both strings, so either template may use any of them. A
        // token a template lacks leaves it unchanged.
        strPanelText = strPanelText.Replace("__POINT__"        , strPoint);
        strPanelText = strPanelText.Replace("__COUNT__"        , strCount);
        strPanelText = strPanelText.Replace("__MONTH__"        , strMonth);
        strPanelText = strPanelText.Replace("__DAY__"          , strDay);
        strPanelText = strPanelText.Replace("__DAY_OF_WEEK__"  , strDayOfWeek);
        strPanelText = strPanelText.Replace("__HOUR__"         , strHour);
        strPanelText = strPanelText.Replace("__MINUTE__"       , strMinute);
        // The limit line is always built from date, whichever text type was chosen.
        string strLimitText = "開催期限：～__MONTH__月__DAY__日(__DAY_OF_WEEK__) __HOUR__時__MINUTE__分";
        strLimitText = strLimitText.Replace("__POINT__"        , strPoint);
        strLimitText = strLimitText.Replace("__COUNT__"        , strCount);
        strLimitText = strLimitText.Replace("__MONTH__"        , strMonth);
        strLimitText = strLimitText.Replace("__DAY__"          , strDay);
        strLimitText = strLimitText.Replace("__DAY_OF_WEEK__"  , strDayOfWeek);
        strLimitText = strLimitText.Replace("__HOUR__"         , strHour);
        strLimitText = strLimitText.Replace("__MINUTE__" 	   , strMinute);

        m_TextObj1.GetComponent<UILabel>().text = strPanelText;
        m_TextObj1.SetActive(true);

        m_TextObj2.GetComponent<UILabel>().text = strLimitText;
        m_TextObj2.SetActive(true);

        // Only these three clear types show the status icon, using the sprite name from
        // PanelButtonData. Any other value hides it, removing an icon set by an earlier call.
        switch (clearType)
        {
        case PanelButtonData.EClearType.eTYPE_NEW:
        case PanelButtonData.EClearType.eTYPE_ACHIEVED:
        case PanelButtonData.EClearType.eTYPE_COMPLETE:
            {
                string spriteName = PanelButtonData.GetSpriteName(clearType);
                m_AchieveObj.GetComponent<UISprite>().spriteName = spriteName;
                m_AchieveObj.SetActive(true);
            }
            break;
        default:
            {
                m_AchieveObj.SetActive(false);
            }
            break;
        }
    }

    #endregion
}
