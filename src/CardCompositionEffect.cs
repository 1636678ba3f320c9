/*
 * Plays a card-merge presentation: the base card is shown on the left, the material cards on the
 * right, and then the composition. Each constructor gets the effect object the same way as a scene
 * lookup or prefab load, stores the cards, and calls _Init to set the card images and lay out the
 * material group by count. Update must be called every frame: it adds up played time, moves
 * through the states, and pauses the animation at fixed times. It then waits in eSTATE_LEFT_STOP
 * or eSTATE_RIGHT_STOP until GoNextState resets the timer. No constructor sets m_State, so it
 * starts at its default of 0, which is eSTATE_LEFT_IN.
 */
using UnityEngine;

public class CardCompositionEffect {
    private const string FILE_PATH = "event/";
    private const string OBJECT_NAME = "e_card_modify";

    private const string POPUP_PANEL_NAME = "Panel(POPUP)";

    public enum EEffectState {
        eSTATE_NONE = -1,

        eSTATE_LEFT_IN,
        eSTATE_LEFT_LOOP,
        eSTATE_LEFT_STOP,
        eSTATE_RIGHT_IN,
        eSTATE_RIGHT_LOOP,
        eSTATE_RIGHT_STOP,
        eSTATE_COMPOSITION_IN,
        eSTATE_COMPOSITION_LOOP,

        eSTATE_NUM,
    }

    EEffectState m_State;
    float m_Time;
    CardData m_BaseCardData;
    CardData[] m_MaterialCardData;
    GameObject m_EffectObject;

    private const int MESSAGE_TEXT_LEFT = 130213;
    private const int MESSAGE_TEXT_RIGHT = 130214;
    private const int MATERIAL_CARD_NUM = 8;

    private const float LEFT_STOP_TIME = 1.06f;
    private const float CHANGE_TEXT_TIME = 0.5f;
    private const float RIGHT_STOP_TIME = 1.06f;

    private const float POS_X_NUM_1 = 0.0f;
    private const float POS_Y_NUM_1 = 0.0f;
    private const float POS_X_NUM_2 = -10.0f;
    private const float POS_Y_NUM_2 = 0.0f;
    private const float POS_X_NUM_3_4 = -10.0f;
    private const float POS_Y_NUM_3_4 = 100.0f;
    private const float POS_X_NUM_5_6 = -50.0f;
    private const float POS_Y_NUM_5_6 = 65.0f;
    private const float POS_X_NUM_7_8 = -60.0f;
    private const float POS_Y_NUM_7_8 = 50.0f;

    private const float SCALE_NUM_1 = 1.0f;
    private const float SCALE_NUM_2_4 = 0.8f;
    private const float SCALE_NUM_5_6 = 0.5f;
    private const float SCALE_NUM_7_8 = 0.4f;

    public CardCompositionEffect(CardData baseCardData, CardData materialCardData) {
        if (m_EffectObject == null) {
            m_EffectObject = GameObject.Find(OBJECT_NAME);
            if (m_EffectObject == null) {
                GameObject canvas = GameObject.Find(POPUP_PANEL_NAME);
                m_EffectObject = GameLoader.Instance().AssetLoadObject(FILE_PATH + "prefab/" + OBJECT_NAME, canvas.transform, OBJECT_NAME);
            }
        }

        // The single-material form fills all eight slots with new CardData objects and then puts
        // the material in slot 0. The other seven slots are hidden and left out of the count only
        // if a new CardData has a negative uniqueId.
        m_MaterialCardData = new CardData[MATERIAL_CARD_NUM];
        for (int i = 0; i < MATERIAL_CARD_NUM; i++) {
            m_MaterialCardData[i] = new CardData();
        }

        m_Time = 0.0f;
        m_BaseCardData = baseCardData;
        m_MaterialCardData[0] = materialCardData;

        _Init();
    }

    public CardCompositionEffect(CardData baseCardData, CardData[] materialCardData) {
        if (m_EffectObject == null) {
            m_EffectObject = GameObject.Find(OBJECT_NAME);
            if (m_EffectObject == null) {
                GameObject canvas = GameObject.Find(POPUP_PANEL_NAME);
                m_EffectObject = GameLoader.Instance().AssetLoadObject(FILE_PATH + "prefab/" + OBJECT_NAME, canvas.transform, OBJECT_NAME);
            }
        }

        m_Time = 0.0f;
        m_BaseCardData = baseCardData;
        // The array is stored as given. Every element must be non-null, and each index needs a
        // matching child in the prefab (see _Init).
        m_MaterialCardData = materialCardData;

        _Init();
    }
    ~CardCompositionEffect() {
    }

    public EEffectState state { get { return m_State; } }
    public GameObject effectObject { get { return m_EffectObject; } }
    void _Init() {
        GameObject baseCard = m_EffectObject.transform.Find("e_cm_hand_l_a/e_cm_card_l_a").gameObject;
        m_BaseCardData.SetLargeCardImage(baseCard);

        // Each index i is looked up as child e_cm_card_r_a_i. If that child is missing, Find
        // returns null and .gameObject throws. Empty slots still get the image set and are then
        // hidden.
        for (int i = 0; i < m_MaterialCardData.Length; i++) {
            GameObject materialCard = m_EffectObject.transform.Find("e_cm_hand_r_a/e_cm_card_r_top/e_cm_card_r_a_" + i.ToString("D")).gameObject;
            m_MaterialCardData[i].SetLargeCardImage(materialCard);
            if (m_MaterialCardData[i].uniqueId < 0) {
                materialCard.SetActive(false);
            }
        }

        GameObject materialCards = m_EffectObject.transform.Find("e_cm_hand_r_a/e_cm_card_r_top").gameObject;
        // Layout depends on the material count. For example, 3 materials fall into the "4 or
        // fewer" branch: position (-10, 100) and scale 0.8. A count of 0 uses the single-card
        // layout, and a count above 8 matches no branch, so the transform is left unchanged.
        if (_GetMaterialCardNum() <= 1) {
            materialCards.transform.localPosition = new Vector3(POS_X_NUM_1, POS_Y_NUM_1, 0.0f);
            materialCards.transform.localScale = new Vector3(SCALE_NUM_1, SCALE_NUM_1, 1.0f);
        } else if (_GetMaterialCardNum() <= 2) {
            materialCards.transform.localPosition = new Vector3(POS_X_NUM_2, POS_Y_NUM_2, 0.0f);
            materialCards.transform.localScale = new Vector3(SCALE_NUM_2_4, SCALE_NUM_2_4, 1.0f);
        } else if (_GetMaterialCardNum() <= 4) {
            materialCards.transform.localPosition = new Vector3(POS_X_NUM_3_4, POS_Y_NUM_3_4, 0.0f);
            materialCards.transform.localScale = new Vector3(SCALE_NUM_2_4, SCALE_NUM_2_4, 1.0f);
        } else if (_GetMaterialCardNum() <= 6) {
            materialCards.transform.localPosition = new Vector3(POS_X_NUM_5_6, POS_Y_NUM_5_6, 0.0f);
            materialCards.transform.localScale = new Vector3(SCALE_NUM_5_6, SCALE_NUM_5_6, 1.0f);
        } else if (_GetMaterialCardNum() <= 8) {
            materialCards.transform.localPosition = new Vector3(POS_X_NUM_7_8, POS_Y_NUM_7_8, 0.0f);
            materialCards.transform.localScale = new Vector3(SCALE_NUM_7_8, SCALE_NUM_7_8, 1.0f);
        }
    }
    public void Update() {
        // m_Time grows only while IsPlaying is true, so the stop times below are measured against
        // that accumulated time.
        if (IsPlaying()) {
            m_Time += Time.deltaTime;
        }
        switch (m_State) {
        case EEffectState.eSTATE_LEFT_IN:
            // This runs once, on the first Update: it shows the left-side message and starts the
            // animation.
            MenuUtility.SetText("e_cm_window_a/e_cm_text", TextData.GetTextByID(MESSAGE_TEXT_LEFT), null);
            Play();
            m_State = EEffectState.eSTATE_LEFT_LOOP;
            break;

        case EEffectState.eSTATE_LEFT_LOOP:
            // At 1.06 s of accumulated time the animation is paused, and the effect waits for
            // GoNextState.
            if (m_Time >= LEFT_STOP_TIME) {
                Pause(true);
                m_State = EEffectState.eSTATE_LEFT_STOP;
            }
            break;

        case EEffectState.eSTATE_RIGHT_IN:
            Pause(false);
            m_State = EEffectState.eSTATE_RIGHT_LOOP;
            break;

        case EEffectState.eSTATE_RIGHT_LOOP:
            // Once 0.5 s has passed, the right-side message is set again on every frame until the
            // pause at 1.06 s.
            if (m_Time >= CHANGE_TEXT_TIME) {
                MenuUtility.SetText("e_cm_window_a/e_cm_text", TextData.GetTextByID(MESSAGE_TEXT_RIGHT), null);
            }
            if (m_Time >= RIGHT_STOP_TIME) {
                Pause(true);
                m_State = EEffectState.eSTATE_RIGHT_STOP;
            }
            break;

        case EEffectState.eSTATE_COMPOSITION_IN:
            // The final phase resumes the animation and stays in eSTATE_COMPOSITION_LOOP; no
            // transition in this class leaves it.
            Pause(false);
            m_State = EEffectState.eSTATE_COMPOSITION_LOOP;
            break;
        }
    }
    public void GoNextState() {
        // Only the two stop states react. Calls in any other state are ignored. Resetting m_Time
        // makes the next phase count its times from zero.
        switch (m_State) {
        case EEffectState.eSTATE_LEFT_STOP:
            m_Time = 0.0f;
            m_State = EEffectState.eSTATE_RIGHT_IN;
            break;

        case EEffectState.eSTATE_RIGHT_STOP:
            m_Time = 0.0f;
            m_State = EEffectState.eSTATE_COMPOSITION_IN;
            break;
        }
    }
    int _GetMaterialCardNum() {
        // Counts the leading used entries and stops at the first negative uniqueId. For example,
        // ids 5, 9, -1, 7 give 2, and an empty array gives 0.
        int num = m_MaterialCardData.Length;
        for (int i = 0; i < m_MaterialCardData.Length; i++) {
            if (m_MaterialCardData[i].uniqueId < 0) {
                num = i;
                break;
            }
        }
        return num;
    }
    public bool IsPlaying() {
        return !m_EffectObject.GetComponent<ObnerenAnimation>().IsStopOwn(true, true);
    }
    public void Play() {
        m_EffectObject.GetComponent<ObnerenAnimation>().PlayOwn(true, 0.0f);
        m_EffectObject.GetComponent<ObnerenAnimation>().SetStopType(ObnerenAnimation.EStopType.eTYPE_NONE);
    }
    public void Stop() {
        m_EffectObject.GetComponent<ObnerenAnimation>().StopOwn(true);
    }
    public void Pause(bool pause) {
        m_EffectObject.GetComponent<ObnerenAnimation>().PauseOwn(pause, true);
        // Both pausing and resuming turn on the TweenColorObneren on the skip_Button child, if
        // that child exists.
        Transform t = m_EffectObject.transform.FindChild("skip_Button");

        if(t != null){
	        t.GetComponent<TweenColorObneren>().enabled = true;
	    }
    }
    public void Delete() {
        // The object is destroyed even if it was found in the scene rather than loaded. After
        // this, no member that uses the effect object may be called.
        GameObject.Destroy(m_EffectObject);
        m_EffectObject = null;
    }
}
