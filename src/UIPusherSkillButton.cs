/*
 * Skill button for one party character. Holding it longer than 0.1 s opens a popup with the
 * character's active skill name and description, placed from the left or right edge depending on
 * the slot. If the skill is usable at that moment, the popup is raised, an active sign shows and
 * the pointer position is recorded. Releasing after sliding more than 50 units at a positive angle
 * fires the skill, subject to the poison, JiwaHeal and ManeMane checks. The skill-button pause bit
 * blocks this unless isPauseIgnore is set, and characterNo must be set between Awake and Start.
 */
using UnityEngine;

public class UIPusherSkillButton : MonoBehaviour
{
    /// <summary>
    /// Slots 0 to 2 use the left popup prefab and offsets, and slots 3 and up use the right ones.
    /// </summary>
    private const int RIGHT_GROUP = 3;         // 右にパーティポップアップする境目

    // ポップアップするオフセット
    private const float OFFSET_X_L = 105f;     // 左
    private const float OFFSET_X_R = 105f;     // 右
    private const float OFFSET_Y = 40f;         // 上

    /// <summary>
    /// The release point must be farther than this from the point recorded when the popup opened
    /// for the skill to fire.
    /// </summary>
    private const float SKILL_ENABLE_MOVE_LENGTH = 50f;     // スキルボタンを押して斜め上に指をスライドし始めるまでの距離
    private const string SKILL_ACTIVE_SIGN_NAME = "skill_sigh";     // スキルボタンウインドウの中にある実行可能アラートオブジェクト名

    // [ member ]
    private int m_CharacterNo = -1;         // キャラ番号

    /// <summary>
    /// When set, Update, OnPress and OnClick ignore the skill-button pause bit of PauseManager.
    /// </summary>
    private bool m_IsPauseIgnore = false;       // ポーズ中無視フラグ
    /// <summary>
    /// Time.time when the hold began; 0 means no hold is being timed.
    /// </summary>
    private float m_TouchTime = 0;              // タッチ時間
    private GameObject m_PopupWindow = null;    // ポップアップウインドウ

    private GameObject m_SkillActivePopup = null;       // 実行可能表示ポップアップ

    private bool m_isPressed = false;                   // 汎用的に押下しているかどうか
    /// <summary>
    /// Set only when the popup opens with the skill usable, and cleared on every release, so one
    /// hold fires at most once.
    /// </summary>
    private bool m_isActiveSkillPress = false;          // アクティブスキルボタンを押しているかどうか
    private Vector3 m_SkillTouchStartPos;               // スキルボタンを押して移動始めの指の座標
    private Vector3 m_SkillTouchEndPos;                 // スキルボタンを押して移動を終了した時の指の座標

    // [ property ]
    public int characterNo { get { return m_CharacterNo; } set { m_CharacterNo = value; } }
    public bool isPauseIgnore { get { return m_IsPauseIgnore; } set { m_IsPauseIgnore = value; } }


    //-------------------------------------------------------
    // unity function
    //-------------------------------------------------------
    private void
    Awake()
    {
        m_CharacterNo = -1;         // キャラ番号
        m_IsPauseIgnore = false;       // ポーズ中無視フラグ
        m_TouchTime = 0;              // タッチ時間
        m_isPressed = false;
        m_isActiveSkillPress = false;
        // Both positions start as zero vectors, and Normalize leaves a zero vector at zero.
        m_SkillTouchStartPos.Normalize();
        m_SkillTouchEndPos.Normalize();
    }

    private void
    Start()
    {
        // ポップアップO/N切り替えのためのオブジェクトをCreate
        // 左側の場合
        if (m_CharacterNo < RIGHT_GROUP)
        {
            // Awake resets m_CharacterNo to -1 and this choice depends on it, so the slot must be
            // assigned before Start runs.
            m_PopupWindow = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/VFX/skill_popup_window",
                PusherManager.Instance().panelPopup);
        }
        // 右側の場合
        else
        {
            m_PopupWindow = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/VFX/skill_popup_window_r",
                PusherManager.Instance().panelPopup);
        }

        // The sign is found while the popup is still active, then both are hidden.
        m_SkillActivePopup = m_PopupWindow.transform.FindChild(SKILL_ACTIVE_SIGN_NAME).gameObject;

        // 最終的にポップアップ非表示にする
        m_PopupWindow.SetActive(false);

        // 大きさ+位置にスキルボタンのものをそのまま渡す
        m_PopupWindow.transform.position = this.transform.parent.position;

        m_SkillActivePopup.SetActive(false);
    }
    
    // アプリケーションの中断状態が変わった時
    private void OnApplicationPause(bool pause)
    {
        // ポーズから「レジューム」したとき
        if( pause == false && m_isPressed )
        {
            // 押下解除したものと思い込ませる
            OnPress(false);
        }
    }

    // マウスがオーバーしたのを検知
    private void
    OnHover(bool isOver)
    {


    }

    // マウスが押された・離れたのを検知
    private void
    OnPress(bool isPressed)
    {
        // Pressing fills the popup with the skill's name and description; releasing evaluates the
        // slide.
        m_isPressed = isPressed;

        if (m_isPressed && m_CharacterNo != -1)
        {
            PusherCharacter player = Player.Instance().character[m_CharacterNo];

            // タイトル設定
            MenuUtility.SetText("window_top/text_title", player.activeSkill.skillName, m_PopupWindow);
            MenuUtility.SetText("window_top/text_inner", player.activeSkill.detail, m_PopupWindow);
        }
        else
        {
            // 以下アクティブスキルボタンを押してポーズ中でなく、
            // スキルボタンを押して移動を開始している場合のみ
            if (m_isActiveSkillPress)
            {
                // A release counts only when pause is ignored or the skill-button pause bit is
                // clear.
                if (m_IsPauseIgnore || !PauseManager.IsPause(PauseManager.EPauseBitType.ePAUSE_BIT_SKILL_BUTTON))
                {
                    // 移動を終了したので、指を離した座標を取得
                    m_SkillTouchEndPos = Input.mousePosition;
                    float MoveX = m_SkillTouchEndPos.x - m_SkillTouchStartPos.x;
                    float MoveY = m_SkillTouchEndPos.y - m_SkillTouchStartPos.y;
                    // Atan2 is positive when the slide has an upward part, and also for a purely
                    // leftward one. A slide from (100,100) to (130,150) is about 58.3 units long
                    // at about 1.03 radians, so the skill fires.
                    float MoveLength = Mathf.Sqrt(MoveX * MoveX + MoveY * MoveY);

                    float Radian = Mathf.Atan2(MoveY, MoveX);
                    
                    // 十分斜め上に移動されている場合はスキルを発動する
                    if( MoveLength > SKILL_ENABLE_MOVE_LENGTH && Radian > 0 )
                    {
                        // After firing, a battle tutorial that is waiting for skill use is told to
                        // advance.
                        this._PlaySkill();

                        if (PusherManager.Instance().battleTutorial != null)
                        {
                            if (PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_SKILL_USE_WAIT)
                            {
                                PusherManager.Instance().battleTutorial.isGoNextState = true;
                            }
                        }
                    }
                }
            }

            // 連続で移動して発動ができるのを防ぐためにここで無効フラグは立てる
            m_isActiveSkillPress = false;

            // ゼロベクトル化
            m_SkillTouchStartPos.Normalize();
            m_SkillTouchEndPos.Normalize();
        }
    }

    /// <summary>
    /// While the button is held and not paused, the first frame stamps the time, and after more
    /// than 0.1 s the popup opens once, since the open popup stops this branch from running again.
    /// When the button is not held, the timer resets and the popup closes.
    /// </summary>
    private void
    Update()
    {
        // ポーズチェック
        if (m_isPressed)
        {
            if (!m_IsPauseIgnore && PauseManager.IsPause(PauseManager.EPauseBitType.ePAUSE_BIT_SKILL_BUTTON))
            {
                return;
            }

            if (m_CharacterNo != -1 && !m_PopupWindow.activeSelf)
            {

                if (m_TouchTime == 0f)
                {
                    m_TouchTime = Time.time;
                }
                else if (Time.time - m_TouchTime > 0.1f)
                {
                    if (PusherManager.Instance().battleTutorial != null)
                    {
                        if (PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_SKILL_USE_WAIT)
                        {
                            // チュートリアル用
                            PusherManager.Instance().battleTutorial.isPressCheck = true;
                        }
                    }
                    // 0.1秒以上で長押ししたものと判断する

                    // ここでプレイヤー情報を取得して
                    PlayerData playerData = DataManager.Instance().playerData;
                    PusherCharacter player = Player.Instance().character[m_CharacterNo];

                    // enable 状況を設定
                    float offsetY_enable = 0;
                    // The skill counts as usable when it is enabled, the character is not stunned
                    // and the skill is not sealed. The popup is then raised by OFFSET_Y, the sign
                    // is shown and the slide is armed from the current pointer position.
                    if (player.IsEnableSkill() && !playerData.IsStun(m_CharacterNo) && !playerData.sealSkill[m_CharacterNo])
                    {
                        offsetY_enable = OFFSET_Y;

                        m_SkillActivePopup.SetActive(true);

                        // ポップアップがしている間は実行可能
                        m_isActiveSkillPress = true;

                        // 押された直後の指の座標を取得
                        m_SkillTouchStartPos = Input.mousePosition;
                    }
                    else
                    {
                        m_SkillActivePopup.SetActive(false);
                    }


                    // 左側の場合
                    if (m_CharacterNo < RIGHT_GROUP)
                    {
                        Vector3 popupPos = transform.parent.transform.localPosition;
                        // Left popups sit 105 units per slot from x = 0, so slot 2 gives 210.
                        popupPos.x = OFFSET_X_L * m_CharacterNo;
                        popupPos.y += offsetY_enable;
                        m_PopupWindow.transform.localPosition = popupPos;
                    }

                    // 右側の場合
                    else
                    {
                        Vector3 popupPos = transform.parent.transform.localPosition;
                        // Right popups count back from slot 5: slot 3 gives -210, and slot 5 gives
                        // 0.
                        popupPos.x = -OFFSET_X_R * System.Math.Abs(5 - m_CharacterNo);
                        popupPos.y += offsetY_enable;
                        m_PopupWindow.transform.localPosition = popupPos;
                    }

                    m_PopupWindow.SetActive(true);

                    // スキル発動ボタンが押されていたら自動発動を切る
                    DropBox.Instance().StopKeepTouchCoinParameterMultiAll();
                }
            }
        }
        else
        {
            m_TouchTime = 0;

            if (m_PopupWindow.activeSelf)
            {
                m_PopupWindow.SetActive(false);
            }
        }
    }

    private void
    OnClick()
    {
        // Clears the tutorial press flag first; then, unless paused, resets the hold timer and
        // closes the popup.
        if (PusherManager.Instance().battleTutorial != null)
        {
            if (PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_SKILL_USE_WAIT)
            {
                // チュートリアル用
                PusherManager.Instance().battleTutorial.isPressCheck = false;
            }
        }

        // ポーズチェック
        if (!m_IsPauseIgnore && PauseManager.IsPause(PauseManager.EPauseBitType.ePAUSE_BIT_SKILL_BUTTON))
        {
            return;
        }

        m_TouchTime = 0;

        // ポップアップが表示されているならこの時点でボタンを押されたとして処理する
        if (m_PopupWindow.activeSelf)
        {
            m_PopupWindow.SetActive(false);
        }
    }

    //-------------------------------------------------------
    // local function 
    //-------------------------------------------------------
    // スキル発動
    private void
    _PlaySkill()
    {
        // Does nothing for slot -1 or a disabled skill; blocked types play the error sound, and
        // otherwise the skill runs and is recorded in the player data.
        if (m_CharacterNo != -1)
        {
            PusherCharacter player = Player.Instance().character[m_CharacterNo];

            // スキルが使用できるとき 
            if (player.IsEnableSkill())
            {
                PlayerData playerData = DataManager.Instance().playerData;

                // && binds tighter than ||, so either the poison pair or the JiwaHeal pair blocks
                // the skill.
                if (playerData.isUsePoisonSkill && player.activeSkill.IsPoisonType() ||
                    playerData.isUseJiwaHealSkill && player.activeSkill.IsJiwaHealType())
                {
                    SoundCommon.PlaySound("sound_sys_error");
                }
                else if (playerData.IsNotEnableManeMane() && player.activeSkill.IsManeManeType())
                {
                    SoundCommon.PlaySound("sound_sys_error");
                }
                else
                {
                    // スキル発動
                    Player.Instance().character[m_CharacterNo].UseSkill();

                    // ゲームデータ格納
                    DataManager.Instance().playerData.AddUseSkillList(m_CharacterNo);
                }
            }
        }
    }


    // スキルウィンドウを非表示にする
    public void
    HideSkillWindow()
    {
        // ボタンを押し続けられないようにフラグを折っておく
        m_isPressed = false;
        // With m_isPressed cleared, the next Update takes the not-held branch and closes the
        // popup.
        m_isActiveSkillPress = false;
        m_SkillTouchStartPos.Normalize();
        m_SkillTouchEndPos.Normalize();

    }

    // 全てのスキルボタンのポップアップウィンドウを非表示にする
    static public void
    HideSkillWindowAll()
    {
        // Skips missing characters and buttons, and does nothing when no Player instance exists.
        Player player = Player.Instance();

        if (player != null)
        {
            for (int i = 0; i < player.character.Length; ++i)
            {
                PusherCharacter pc = player.character[i];

                if (pc != null)
                {
                    UIPusherSkillButton userSkillButton = pc.skillButton;

                    if (userSkillButton != null)
                    {
                        userSkillButton.HideSkillWindow();
                    }
                }
            }
        }
    }
}
