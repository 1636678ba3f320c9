/*
 * Plays a card level-up presentation and moves it through a fixed series of display states. The
 * constructor reuses a scene object named OBJECT_NAME, or loads the prefab under the popup panel,
 * and then _Init sets up the card image, the gauge, the sound, the first state and its text. The
 * caller must call Update every frame: it waits for the animation to stop, then moves the gauge
 * one percent per call until the start level and percent reach the end values. After that the
 * state changes only through GoNextState, and _SetText rewrites the window text after each change.
 * m_StartExpPercent and m_StartLevel are the running counters that Update, _UpdateExpGauge and
 * GoNextState all read and change.
 */
using UnityEngine;

public class BuildupEffect {
    private const string FILE_PATH = "event/";
    private const string OBJECT_NAME = "e_cat_buildup";

    private const string POPUP_PANEL_NAME = "Panel(POPUP)";

    public enum EEffectState {
        eSTATE_NONE = -1,

        eSTATE_PLAY_EFFECT,
        eSTATE_GROW_EXP_GAGE,
        eSTATE_SUCCESS,
        eSTATE_GET_EXP,
        eSTATE_STATUS,
        eSTATE_MESSAGE,

        eSTATE_NUM,
    }

    public enum ESuccessType {
        eTYPE_NONE = -1,

        eTYPE_NORMAL,
        eTYPE_SUPER,
        eTYPE_HYPER,

        eTYPE_NUM,
    }

    private EEffectState m_State;
    private float m_Time;
    GameObject m_EffectObject;
    CardData m_ResultCardData;
    CardData m_OldCardData;
    int m_GetExp;
    ESuccessType m_SuccessType;
    int m_StartExpPercent;
    int m_StartLevel;
    int m_EndExpPercent;
    int m_EndLevel;

    GameObject m_LevelUpEffect;

    GameObject m_MaxText;
    GameObject m_ExpGauge;
    UILabel m_ExpLebel;
    float m_ExpGaugeSize;

    const int SUCCESS_NORMAL_TEXT = 130200;
    const int SUCCESS_SUPER_TEXT = 130201;
    const int SUCCESS_HYPER_TEXT = 130202;
    const int GET_EXP_TEXT_00 = 130203;
    const int GET_EXP_TEXT_01 = 130204;
    const int STATUS_ATK_TEXT = 130205;
    const int STATUS_HP_TEXT = 130207;
    const int STATUS_UP_TEXT = 130208;
    const int MESSAGE_NORMAL_LEVEL_UP = 130209;
    const int MESSAGE_SUPER_LEVEL_UP = 130210;
    const int MESSAGE_NORMAL = 130211;
    const int MESSAGE_SUPER = 130212;

    const string SE_LEVELUP = "sound_se_cardlevelup";
    const string SE_BUILDUP = "sound_jingle_kyouka01";

    public GameObject effectObject { get { return m_EffectObject; } }
    public EEffectState state { get { return m_State; } }

    public BuildupEffect(CardData resultCardData, CardData oldCardData, int getExp, ESuccessType success = ESuccessType.eTYPE_NORMAL) {
        if (m_EffectObject == null) {
            // A matching object already in the scene is reused. The prefab is loaded only when
            // none is found, and in that case the popup panel must exist because its transform
            // becomes the parent.
            m_EffectObject = GameObject.Find(OBJECT_NAME);
            if (m_EffectObject == null) {
                GameObject canvas = GameObject.Find(POPUP_PANEL_NAME);
                m_EffectObject = GameLoader.Instance().AssetLoadObject(FILE_PATH + "prefab/" + OBJECT_NAME, canvas.transform, OBJECT_NAME);
            }
        }

        m_ResultCardData = resultCardData;
        m_OldCardData = oldCardData;
        m_GetExp = getExp;
        m_SuccessType = success;

        // _Init reads the card data and m_SuccessType, so these fields must be assigned before
        // this call.
        _Init();
    }
    ~BuildupEffect() {
    }
    void _Init() {
        // Right Cardの設定
        GameObject left = m_EffectObject.transform.Find("e_cat_f_a/e_cat_f_l").gameObject;
        left.SetActive(true);
        GameObject right1 = m_EffectObject.transform.Find("e_cat_f_a/e_cat_f_r1").gameObject;
        GameObject right2 = m_EffectObject.transform.Find("e_cat_f_a/e_cat_f_r2").gameObject;
        // For eTYPE_HYPER neither right-side object is touched, so both keep whatever active state
        // they already had.
        switch (m_SuccessType) {
        case ESuccessType.eTYPE_NORMAL:
            right1.SetActive(true);
            right2.SetActive(false);
            break;
        case ESuccessType.eTYPE_SUPER:
            right1.SetActive(false);
            right2.SetActive(true);
            break;
        }

        // カード素材画像の設定
        GameObject texture = m_EffectObject.transform.Find("e_cat_card_a").gameObject;
        m_ResultCardData.SetLargeCardImage(texture);

        // Progress is held as a level plus a percent within that level. The gauge animates from
        // the old card's pair to the result card's pair.
        m_StartExpPercent = m_OldCardData.GetExpPercent();
        m_StartLevel = m_OldCardData.level;
        m_EndExpPercent = m_ResultCardData.GetExpPercent();
        m_EndLevel = m_ResultCardData.level;

        // レベルアップエフェクトの設定
        m_LevelUpEffect = m_EffectObject.transform.Find("Level_UP_a").gameObject;
        m_LevelUpEffect.SetActive(false);

        // ゲージMAXテキストの設定
        m_MaxText = m_EffectObject.transform.Find("e_cat_card_a/exp_gauge/gauge_max").gameObject;
        m_MaxText.SetActive(false);
        // 経験値ゲージの設定
        m_ExpGauge = m_EffectObject.transform.Find("e_cat_card_a/exp_gauge/gauge_inner").gameObject;
        m_ExpLebel = m_EffectObject.transform.Find("e_cat_card_a/exp_gauge/gauge_text_count").GetComponent<UILabel>();
        // The prefab's x scale counts as the full (100%) width, and later sizes are fractions of
        // it. For example, 40% gives 0.4 times this saved value.
        m_ExpGaugeSize = m_ExpGauge.transform.localScale.x;
        // This first call draws the starting value and also advances the counter by one step.
        _UpdateExpGauge();

        // S.E.
        SoundCommon.PlaySoundAsyncOnce(SE_BUILDUP, false);

        // ステートの設定
        m_State = EEffectState.eSTATE_PLAY_EFFECT;

        // This runs after m_State is set, because _SetText picks its text from the current state.
        _SetText();
    }
    public void Update() {
        // Only the first two states do any work per frame. All later states wait for GoNextState.
        switch (m_State) {
        case EEffectState.eSTATE_PLAY_EFFECT:
            if (IsPlaying() == false) {
                m_State = EEffectState.eSTATE_GROW_EXP_GAGE;
            }
            break;

        case EEffectState.eSTATE_GROW_EXP_GAGE:
            // The gauge is done once the counter's level and percent both reach the end values.
            // _UpdateExpGauge still runs on the frame of the switch, so it draws the final value.
            if (m_StartLevel >= m_EndLevel) {
                if (m_StartExpPercent >= m_EndExpPercent) {
                    m_State = EEffectState.eSTATE_SUCCESS;
                }
            }
            _UpdateExpGauge();
            break;
        }
    }
    void _UpdateExpGauge() {
        // The current counter is drawn first and then advanced, so each call shows the value from
        // before the step.
        float per = (float)m_StartExpPercent / 100.0f;
        Vector3 size = m_ExpGauge.transform.localScale;
        size.x = m_ExpGaugeSize * per;
        m_ExpGauge.transform.localScale = size;

        m_ExpLebel.text = m_StartExpPercent.ToString("D");

        // Trace from level 3 at 98% to level 4 at 5%: the gauge draws 98, 99, 100, wraps to 0 at
        // level 4 with the level-up effect, then climbs 0 to 5. At that point Update switches to
        // eSTATE_SUCCESS.
        if (m_StartLevel >= m_EndLevel) {
            // Once the result card has its total max-level exp, the counter is pinned to 100
            // whatever the end percent is. MAX is shown and the book entry is marked, and this
            // repeats on every call made in that condition.
            if (m_ResultCardData.exp >= m_ResultCardData.GetTotalExpMaxLevel()) {
                m_StartExpPercent = 100;
                m_MaxText.SetActive(true);

                per = (float)m_StartExpPercent / 100.0f;
                size = m_ExpGauge.transform.localScale;
                size.x = m_ExpGaugeSize * per;
                m_ExpGauge.transform.localScale = size;

                m_ExpLebel.text = m_StartExpPercent.ToString("D");

                DataManager.Instance().bookData.SetGetTypeByCardId(m_ResultCardData.databaseCard.cardId, BookData.EGetType.eTYPE_LEVEL_MAX, true);
            } else {
                m_StartExpPercent++;
            }
        } else {
            // On a lower level, reaching 100 wraps the percent to 0, moves up one level, and plays
            // the level-up animation and sound.
            if (m_StartExpPercent >= 100) {
                m_StartExpPercent = 0;
                m_StartLevel++;
                m_LevelUpEffect.SetActive(true);
                m_LevelUpEffect.animation.Play();
                SoundCommon.PlaySound(SE_LEVELUP, false);
            } else {
                m_StartExpPercent++;
            }
        }
    }
    public void GoNextState(EEffectState state = EEffectState.eSTATE_NONE) {
        // An explicit target state skips the animation. The counters jump to the end values, the
        // gauge is redrawn once, and the text for the new state is shown.
        if (state != EEffectState.eSTATE_NONE) {
            m_StartExpPercent = m_EndExpPercent;
            m_StartLevel = m_EndLevel;
            _UpdateExpGauge();
            m_State = state;
            _SetText();
            return;
        }

        switch (m_State) {
        case EEffectState.eSTATE_PLAY_EFFECT:
            // The state is not left here; Update moves on only after the animation has stopped.
            break;

        case EEffectState.eSTATE_GROW_EXP_GAGE:
            // Snapping the counters to the end lets the next Update see them as equal and switch
            // to eSTATE_SUCCESS, drawing the final gauge. No text is set in this step.
            m_StartExpPercent = m_EndExpPercent;
            m_StartLevel = m_EndLevel;
            break;

        case EEffectState.eSTATE_SUCCESS:
            m_State = EEffectState.eSTATE_GET_EXP;
            _SetText();
            break;

        case EEffectState.eSTATE_GET_EXP:
            // The status screen with the HP and ATK gains is shown only when the level actually
            // changed; otherwise it goes straight to the closing message.
            if (m_ResultCardData.level != m_OldCardData.level) {
                m_State = EEffectState.eSTATE_STATUS;
            } else {
                m_State = EEffectState.eSTATE_MESSAGE;
            }
            _SetText();
            break;

        case EEffectState.eSTATE_STATUS:
            m_State = EEffectState.eSTATE_MESSAGE;
            _SetText();
            break;

        case EEffectState.eSTATE_MESSAGE:
            // 最後のステートなので何もしない
            break;
        }
    }
    void _SetText() {
        // States without a case here, such as the gauge and success states and the HYPER closing
        // message, pass null to SetText.
        string textMessage = null;
        switch (m_State) {
        case EEffectState.eSTATE_PLAY_EFFECT:
            switch (m_SuccessType) {
            case ESuccessType.eTYPE_NORMAL:
                textMessage = TextData.GetTextByID(SUCCESS_NORMAL_TEXT);
                break;
            case ESuccessType.eTYPE_SUPER:
                textMessage = TextData.GetTextByID(SUCCESS_SUPER_TEXT);
                break;
            case ESuccessType.eTYPE_HYPER:
                textMessage = TextData.GetTextByID(SUCCESS_HYPER_TEXT);
                break;
            }
            break;

        case EEffectState.eSTATE_GET_EXP:
            textMessage = m_ResultCardData.databaseCard.cardName + "\n"
                            + TextData.GetTextByID(GET_EXP_TEXT_00) + "\n" + m_GetExp.ToString("D") + TextData.GetTextByID(GET_EXP_TEXT_01);
            break;

        case EEffectState.eSTATE_STATUS:
            // The gains are result minus old. For example, HP 120 becoming 150 appends 30 after
            // the HP label and the "up" label.
            int hp = m_ResultCardData.hp - m_OldCardData.hp;
            int atk = m_ResultCardData.attack - m_OldCardData.attack;
            string hpMessage = TextData.GetTextByID(STATUS_HP_TEXT) + TextData.GetTextByID(STATUS_UP_TEXT) + hp.ToString("D");
            string atkMessage = TextData.GetTextByID(STATUS_ATK_TEXT) +  TextData.GetTextByID(STATUS_UP_TEXT) + atk.ToString("D");
            textMessage = hpMessage + "\n" + atkMessage;
            break;

        case EEffectState.eSTATE_MESSAGE:
            switch (m_SuccessType) {
            case ESuccessType.eTYPE_NORMAL:
                if (m_ResultCardData.level != m_OldCardData.level) {
                    textMessage = TextData.GetTextByID(MESSAGE_NORMAL_LEVEL_UP);
                } else {
                    textMessage = TextData.GetTextByID(MESSAGE_NORMAL);
                }
                break;
            case ESuccessType.eTYPE_SUPER:
                if (m_ResultCardData.level != m_OldCardData.level) {
                    textMessage = TextData.GetTextByID(MESSAGE_SUPER_LEVEL_UP);
                } else {
                    textMessage = TextData.GetTextByID(MESSAGE_SUPER);
                }
                break;
            case ESuccessType.eTYPE_HYPER:
                break;
            }
            break;
        }
        // Every state writes into this same window label, replacing the previous message.
        MenuUtility.SetText("e_cat_window_a/e_cat_text", textMessage, null);
    }
    public bool IsPlaying() {
        // Counts as playing until the ObnerenAnimation on the effect root reports itself stopped.
        // That component must be on the root object.
        return !m_EffectObject.GetComponent<ObnerenAnimation>().IsStopOwn(true, true);
    }
    public void Play(float time = 0.0f) {
        // The optional time is passed through as the start position, and the stop type is reset so
        // the animation is not held stopped.
        m_EffectObject.GetComponent<ObnerenAnimation>().PlayOwn(true, time);
        m_EffectObject.GetComponent<ObnerenAnimation>().SetStopType(ObnerenAnimation.EStopType.eTYPE_NONE);
    }
    public void Stop() {
        m_EffectObject.GetComponent<ObnerenAnimation>().StopOwn(true);
    }
    public void Pause(bool pause) {
        m_EffectObject.GetComponent<ObnerenAnimation>().PauseOwn(pause, true);
    }
    public void Delete() {
        // The object is destroyed even if it was found in the scene rather than loaded. After
        // this, no member that uses the effect object may be called.
        GameObject.Destroy(m_EffectObject);
        m_EffectObject = null;
    }
}
