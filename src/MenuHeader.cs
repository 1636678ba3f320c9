/*
 * Drives the menu header and footer display from PlayerData. The constructor binds labels, bars,
 * footer badges and level digit sprites found by name in the scene, and Init snaps them to the
 * current values. Each Update call then steps the shown dia, coin and exp one unit toward the
 * player's real values, and eases stamina over about thirty calls. It also redraws footer badges
 * whose counts changed through SetBallonNum. The Is…AnimationEnd checks report when a shown value
 * has caught up.
 */
using UnityEngine;


public class MenuHeader
{
    private const string POPUP_PANEL_NAME = "Panel(POPUP)";
    private const int BAR_CHANGE_WAIT_FRAME = 5;
    /// <summary>
    /// Number of Update calls a stamina change is spread over; see the stamina counter in Update.
    /// </summary>
    private const float STAMINA_BAR_WAIT  = 30.0f;

    PlayerData m_PlayerData;
    int m_DialogObject;

    Transform m_StaminaBar;
    Transform m_ExpBar;
    
    UILabel m_UserNameLabel;
    UILabel m_LevelLabel;
    UILabel m_DiaLabel;
    UILabel m_CoinLabel;
    UILabel m_StaminaLabel;
    UILabel m_ExpLabel;
    UILabel m_RecoveryTimeLabel;

    /// <summary>
    /// Full-width x scales read at construction; each gauge is drawn as a fraction of these.
    /// </summary>
    float m_StaminaBarSize;
    float m_ExpBarSize;

    /// <summary>
    /// Values currently shown on the labels, stepped toward PlayerData by Update.
    /// </summary>
    int m_PrevStoneNum;
    int m_PrevCoinNum;
    int m_PrevStaminaNum;
    int m_PrevExpNum;

    /// <summary>
    /// Steps left in the running stamina animation, stored negative and counted up to zero; zero
    /// means no stamina animation is running.
    /// </summary>
    int m_PrevStaminaNumBar;
    /// <summary>
    /// Signed steps per stamina point, set when a stamina animation starts; both the label and the
    /// gauge divide by it.
    /// </summary>
    float m_StaminaBarWaitTime;


    UILabel[] m_BalloonLabel;
    /// <summary>
    /// Last count drawn for each footer badge; it starts at -1, so the first refresh draws every
    /// badge.
    /// </summary>
    int[] m_PrevNum;
    int[] m_BalloonNum;

    public enum EFooterButtonType
    {
        eTYPE_NONE = -1,
        eTYPE_MYPAGE,
        eTYPE_QUEST,
        eTYPE_DECK,
        eTYPE_SHOP,
        eTYPE_GACHA,
        eTYPE_FRIEND,
        eTYPE_NUM
    };

    //--------------------------------------------------
    // コンストラクタ

    public MenuHeader()
    {
        m_PlayerData = DataManager.Instance().playerData;

        // ヘッダーの小物たちを取得
        GameObject _headerfooter = GameObject.Find("headerfooter");

        // These child names must match the scene hierarchy under headerfooter.
        m_DiaLabel = _headerfooter.transform.Find("current_dia").gameObject.GetComponent<UILabel>();
        m_CoinLabel = _headerfooter.transform.Find("current_coin").gameObject.GetComponent<UILabel>();
        m_StaminaLabel = _headerfooter.transform.Find("current_stamina").gameObject.GetComponent<UILabel>();
        m_ExpLabel = _headerfooter.transform.Find("current_exp").gameObject.GetComponent<UILabel>();

        // ジャックポット
        MarqueeText _marqueeText = GameObject.Find("jackpot_label_window").GetComponent<MarqueeText>();
        _marqueeText.SetMode( MarqueeText.EMarqueeTextMode.eMODE_MENU );

        m_StaminaBar = _headerfooter.transform.Find("stamina_bar").transform;
        m_ExpBar = _headerfooter.transform.Find("exp_bar").transform;

        // Stores the bars' full widths before any gauge scaling is applied.
        m_StaminaBarSize = m_StaminaBar.transform.localScale.x;
        m_ExpBarSize = m_ExpBar.transform.localScale.x;

        m_PrevStoneNum = 0;
        m_PrevCoinNum = 0;
        m_PrevStaminaNum = 0;
        m_PrevExpNum = 0;

        m_StaminaBarWaitTime = 1.0f;
        m_PrevStaminaNumBar = 0;



        // フッターのポイントの数
        m_BalloonLabel = new UILabel[(int)EFooterButtonType.eTYPE_NUM];
        m_PrevNum = new int[(int)EFooterButtonType.eTYPE_NUM];
        m_BalloonNum = new int[(int)EFooterButtonType.eTYPE_NUM];
        for (int i = 0; i < (int)EFooterButtonType.eTYPE_NUM; i++)
        {
            // The badge for enum value i reads footer_btn(i+1), so MYPAGE maps to footer_btn01 and
            // FRIEND to footer_btn06.
            m_BalloonLabel[i] = GameObject.Find("footer_btn" + (i + 1).ToString("00") + "_balloon/balloon_num").GetComponent<UILabel>();
            m_PrevNum[i] = -1;
            m_BalloonNum[i] = 0;
        }

        // レベルテキスト
        int _playerLv = m_PlayerData.level;
        // The level is drawn with the digit sprites num100, num010 and num001, and sprites a
        // shorter level doesn't need are hidden.
        if (_playerLv < 10)
        {
            _headerfooter.transform.Find("level_num/num001").gameObject.SetActive(false);
            _headerfooter.transform.Find("level_num/num010").gameObject.SetActive(false);
            UISprite _numSprite = _headerfooter.transform.Find("level_num/num100").GetComponent<UISprite>();
            // A single-digit level is shown by num100 alone.
            _numSprite.spriteName = "num_" + _playerLv.ToString();
        }
        else if (_playerLv < 100)
        {
            _headerfooter.transform.Find("level_num/num001").gameObject.SetActive(false);
            // Here i = 1 and 2 give _digit 10 and 100, so num010 gets digit index 0 and num100
            // gets digit index 1.
            for (int i = 1; i < 3; ++i)
            {
                int _digit = 1;
                for (int j = 0; j < i; ++j)
                {
                    _digit *= 10;
                }
                int _digitValue = Utility.GetDigitValue(_playerLv, i - 1);
                UISprite _numSprite = _headerfooter.transform.Find("level_num/num" + _digit.ToString("D3")).GetComponent<UISprite>();
                _numSprite.spriteName = "num_" + _digitValue.ToString();
            }
        }
        else
        {
            // Three digits: num001, num010 and num100 get digit indices 0, 1 and 2.
            for (int i = 0; i < 3; ++i)
            {
                int _digit = 1;
                for (int j = 0; j < i; ++j)
                {
                    _digit *= 10;
                }
                int _digitValue = Utility.GetDigitValue(_playerLv, i);
                UISprite _numSprite = _headerfooter.transform.Find("level_num/num" + _digit.ToString("D3")).GetComponent<UISprite>();
                _numSprite.spriteName = "num_" + _digitValue.ToString();
            }
        }
    }

    /// <summary>
    /// Setting a previous value makes later Update calls count the label from it toward the
    /// player's real value.
    /// </summary>
    public int prevStoneNum
    {
        get { return m_PrevStoneNum; }
        set { m_PrevStoneNum = value; }
    }

    public int prevCoinNum
    {
        get { return m_PrevCoinNum; }
        set { m_PrevCoinNum = value; }
    }
    public int prevStaminaNum
    {
        get { return m_PrevStaminaNum; }
        set { m_PrevStaminaNum = value; }
    }
    public int prevExpNum
    {
        get { return m_PrevExpNum; }
        set { m_PrevExpNum = value; }
    }
    
    /// <summary>
    /// Exposes the live array, so callers can change badge counts without SetBallonNum.
    /// </summary>
    public int[] balloonNum
    {
        get { return m_BalloonNum; }
    }

    //--------------------------------------------------
    // デストラクタ

    ~MenuHeader()
    {

    }

    //--------------------------------------------------
    // 初期化

    public void Init()
    {
        // Snaps every shown value to the player's current data, so no counting animation follows.
        m_PrevStoneNum = m_PlayerData.dia;
        m_PrevCoinNum = m_PlayerData.coin;
        m_PrevStaminaNum = m_PlayerData.stamina;
        m_PrevExpNum = m_PlayerData.exp;

        m_DiaLabel.text = m_PlayerData.dia.ToString("D");
        m_CoinLabel.text = m_PlayerData.coin.ToString("D");
        m_StaminaLabel.text = m_PlayerData.stamina + "/" + m_PlayerData.GetStaminaMax().ToString("D");

        if (m_PlayerData.level < m_PlayerData.levelMax)
        {
            m_ExpLabel.text = m_PlayerData.exp + "/" + m_PlayerData.GetNextExp().ToString("D");
        }
        else
        {
            // At max level the exp label shows fixed text instead of a count.
            m_ExpLabel.text = TextData.GetTextByID(110046);
        }

        _UpdateStaminaGauge();
        _UpdateExpGauge();
    }


    //--------------------------------------------------
    // 更新

    public void Update()
    {
        // 石の更新
        if (m_PlayerData.dia != m_PrevStoneNum)
        {
            // Moves one unit per call, so a change of 500 takes 500 Update calls to finish
            // counting.
            if (m_PlayerData.dia > m_PrevStoneNum)
            {
                m_PrevStoneNum++;
            }
            else
            {
                m_PrevStoneNum--;
            }
            m_DiaLabel.text = m_PrevStoneNum.ToString("D");
        }

        // コインの更新
        if (m_PlayerData.coin != m_PrevCoinNum)
        {
            if (m_PlayerData.coin > m_PrevCoinNum)
            {
                m_PrevCoinNum++;
            }
            else
            {
                m_PrevCoinNum--;
            }
            m_CoinLabel.text = m_PrevCoinNum.ToString("D");
        }

        // スタミナの更新
        if (m_PlayerData.stamina != m_PrevStaminaNum)
        {
            // A new difference starts an animation. Stamina falling from 50 to 40 gives wait 30 /
            // 10 = 3 and counter floor(-10 × 3) = -30. A rise from 40 to 50 gives wait -3 and
            // again -30.
            if (m_PrevStaminaNumBar == 0)
            {
                m_StaminaBarWaitTime = STAMINA_BAR_WAIT/(m_PrevStaminaNum - m_PlayerData.stamina);
                m_PrevStaminaNumBar = Mathf.FloorToInt((m_PlayerData.stamina - m_PrevStaminaNum)*m_StaminaBarWaitTime);
            }
            else
            {
                // Steps the counter toward zero; at zero the shown value is committed, and the
                // next difference starts a fresh animation.
                if (m_PrevStaminaNumBar > 0)
                {
                    m_PrevStaminaNumBar--;
                }
                else
                {
                    m_PrevStaminaNumBar++;
                }
                
                if (m_PrevStaminaNumBar == 0)
                {
                    m_PrevStaminaNum = m_PlayerData.stamina;
                }
            }

            // Interpolates the shown stamina: in the 50→40 example, counter -30 gives 40 + 30/3 =
            // 50 and counter -15 gives 45.
            m_StaminaLabel.text = (Mathf.FloorToInt(m_PlayerData.stamina - m_PrevStaminaNumBar/m_StaminaBarWaitTime)).ToString() + "/" + m_PlayerData.GetStaminaMax().ToString("D");

			_UpdateStaminaGauge();
        }

        // 経験値の更新
        if (m_PlayerData.exp != m_PrevExpNum)
        {
            // Below max level exp counts one per call; at max level it snaps to the real value and
            // shows the fixed text.
            if (m_PlayerData.level < m_PlayerData.levelMax)
            {
                if (m_PlayerData.exp > m_PrevExpNum)
                {
                    m_PrevExpNum++;
                }
                else
                {
                    m_PrevExpNum--;
                }
                m_ExpLabel.text = m_PrevExpNum + "/" + m_PlayerData.GetNextExp().ToString("D"); ;
            }
            else
            {
                m_PrevExpNum = m_PlayerData.exp;
                m_ExpLabel.text = TextData.GetTextByID(110046);
            }

			_UpdateExpGauge();
        }


        _UpdateBalloonNum();
    }

    private void _UpdateStaminaGauge()
    {
        int _max = m_PlayerData.staminaMax;
        // Uses the same interpolated value as the label, over the max. Counter -30, wait 3 and
        // stamina 40 give (120 + 30) / (max × 3) = 50 / max. With the counter at zero it is just
        // stamina / max.
        float _scale = (m_PlayerData.stamina * m_StaminaBarWaitTime - m_PrevStaminaNumBar) / (_max * m_StaminaBarWaitTime);
        Vector3 _localScale = m_StaminaBar.localScale;
        _localScale.x = m_StaminaBarSize * _scale;
        m_StaminaBar.localScale = _localScale;
    }

    private void _UpdateExpGauge()
    {
        if (m_PlayerData.level < m_PlayerData.levelMax)
        {
            int _next = m_PlayerData.GetNextExp();
            // The width follows the real exp, not the counting label, so the bar reaches its final
            // size on the first call of a change.
            float _scale = (float)m_PlayerData.exp / (float)_next;
            Vector3 _localScale = m_ExpBar.localScale;
            _localScale.x = m_ExpBarSize * _scale;
            m_ExpBar.localScale = _localScale;
        }
        else
        {
            // At max level the bar keeps whatever scale it already has.
            m_ExpBar.localScale = m_ExpBar.localScale;
        }
    }

    /// <summary>
    /// Only stores the count; the badge redraws on the next Update.
    /// </summary>
    public void SetBallonNum(int num, EFooterButtonType type)
    {
        m_BalloonNum[(int)type] = num;
    }

    private void _UpdateBalloonNum()
    {
        for (int i = 0; i < (int)EFooterButtonType.eTYPE_NUM; i++)
        {
            // Unchanged badges are skipped, so labels are rewritten only when a count changes.
            if (m_PrevNum[i] != m_BalloonNum[i])
            {
                m_PrevNum[i] = m_BalloonNum[i];

                if (m_BalloonNum[i] > 0)
                {
                    m_BalloonLabel[i].text = m_BalloonNum[i].ToString("D");

                    // Only the my-page and gacha badges cap at "99+" above 99; other badges show
                    // the full number.
                    if (i == (int)EFooterButtonType.eTYPE_MYPAGE || i == (int)EFooterButtonType.eTYPE_GACHA)
                    {
                        if (m_BalloonNum[i] > 99)
                        {
                            m_BalloonLabel[i].text = "99+";
                        }
                    }

                    m_BalloonLabel[i].transform.parent.gameObject.SetActive(true);
                }
                else
                {
                    // A zero or negative count hides the badge's parent object.
                    m_BalloonLabel[i].transform.parent.gameObject.SetActive(false);
                }
            }
        }
    }
	
	public bool IsStoneBarAnimationEnd()
	{
		return (m_PlayerData.dia == m_PrevStoneNum) ? true : false;
	}
	
	public bool IsCoinBarAnimationEnd()
	{
		return (m_PlayerData.coin == m_PrevCoinNum) ? true : false;
	}
	
	/// <summary>
	/// True only after the whole stamina animation ends, since m_PrevStaminaNum is committed when
	/// the counter reaches zero.
	/// </summary>
	public bool IsStaminaBarAnimationEnd()
	{
		return (m_PlayerData.stamina == m_PrevStaminaNum) ? true : false;
	}
	
	public bool IsExpBarAnimationEnd()
	{
		return (m_PlayerData.exp == m_PrevExpNum) ? true : false;
	}
	
	public void UpdateStaminaTextAndBar()
	{
		// Shows the real stamina at once without counting; if a stamina animation is running, the
		// gauge still uses its counter.
		m_StaminaLabel.text = (m_PlayerData.stamina).ToString() + "/" + m_PlayerData.GetStaminaMax().ToString("D");
		_UpdateStaminaGauge();
	}
}
