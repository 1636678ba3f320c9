/*
 * Swings the pot back and forth along world X on a sine wave, and plays a shine effect with a
 * coin-fall sound on request. The single instance is found by scene object name and cached. Start
 * loads the hidden effect and locates pot_remover, and while the effect is visible, Update keeps
 * it on that object.
 */
using UnityEngine;

public class PotManager : MonoBehaviour
{
    // 定数一覧
    private const float MOVE_OFFSET = 3.5f; // 移動する値
    private const float TIME_OFFSET = 0.3f; // リフレッシュレート

    private const string SE_COIN_FALL = "coin_fall_effect01";

    private static PotManager m_Instance = null; // インスタンス変数

    public GameObject m_PotShineRes;   // 焼く演出
    public float m_OffsetX;            // X軸土台オフセット

    private float m_Frame;

    private ObnerenAnimation m_PotShine; // 焼く演出
    private Transform m_PotRemover;    // ポイント再取得タッチボックス

    // インスタンスを取得
    public static PotManager Instance()
    {
        // The lookup repeats on each call until it succeeds, so a missing object yields null
        // without being cached.
        if (m_Instance == null)
        {
            GameObject obj = GameObject.Find("pot_manager");
            if (obj != null)
            {
                m_Instance = obj.GetComponent<PotManager>();
            }
        }

        return m_Instance;
    }

    void Awake()
    {
        m_Frame = 0;
    }

    // Use this for initialization
    void Start()
    {
        m_PotShine = GameLoader.Instance().LoadObject(m_PotShineRes, null, m_PotShineRes.name).GetComponent<ObnerenAnimation>();
        m_PotShine.gameObject.SetActive(false);
        m_PotRemover = GameObject.Find("pot_remover").transform;
    }

    // Update is called once per frame
    void Update()
    {
        // While paused for this id, movement and m_Frame both stop, so the swing resumes at the
        // same phase.
        if (PauseManager.IsPause(1022))
        {
            return;
        }

        // 移動
        Vector3 newMovePos;
        // m_Frame counts seconds, so x swings between -3.5 and 3.5 around world x 0 with a period
        // of about 2π/0.3 ≈ 20.9 s. For example, m_Frame 5.24 gives sin(1.57) ≈ 1, so x is 3.5.
        newMovePos.x = MOVE_OFFSET * Mathf.Sin(m_Frame * TIME_OFFSET);
        newMovePos.y = 0.0f;
        newMovePos.z = 0.0f;
        Vector3 basePos = Vector3.zero;
        basePos.y = this.rigidbody.transform.position.y;
        basePos.z = this.rigidbody.transform.position.z;
        this.rigidbody.MovePosition(basePos + newMovePos);
        if (m_PotShine.gameObject.activeInHierarchy)
        {
            m_PotShine.transform.localPosition = m_PotRemover.position;
        }

        m_Frame += Time.deltaTime;
    }

    // 焼く演出再生
    public void PlayPotShine()
    {
        // The sound plays only while fewer than six objects tagged fall_coin exist. The effect is
        // shown and restarted from time 0 either way.
        if (GameObject.FindGameObjectsWithTag("fall_coin").Length < 6)
        {
            // SEを鳴らす
            SoundCommon.PlaySound(SE_COIN_FALL, false);
        }
        m_PotShine.gameObject.SetActive(true);
        m_PotShine.PauseOwn(false, true);
        m_PotShine.PlayOwn(true, 0.0f);
    }
}
