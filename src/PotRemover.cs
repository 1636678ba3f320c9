/*
 * Maps the entering object's X to the nearest entry of the inherited EFFECT_PLAY_POS_X and passes
 * that index to _RemoveObject. Anything not named ship_border_prefab also plays the pot shine, is
 * destroyed, and adds to the slot count.
 */
using UnityEngine;

public class PotRemover : PointRemover
{
    // メンバ変数
    private SlotManager m_SlotManager;

    protected override void Awake()
    {
        base.Awake();
        m_SlotManager = SlotManager.Instance();
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    // ポイント再取得
    void OnTriggerEnter(Collider other)
    {
        Vector3 worldPoint = other.transform.position;
        Vector3 screenPoint = Camera.main.WorldToScreenPoint(worldPoint);
        // Screen X is shifted so the screen centre is 0, then scaled by the Camera2D orthographic
        // size to match the table.
        screenPoint.x -= Screen.width / 2.0f;
        Camera camera        = GameObject.Find("Camera2D").GetComponent<Camera>();
        screenPoint         *= camera.orthographicSize;
        float smaller        = 10000.0f;
        int pushIndex        = 0;
        for (int i = 0; i < EFFECT_PLAY_POS_X.Length; ++i)
        {
            float diff = EFFECT_PLAY_POS_X[i] - screenPoint.x;
            // Because the comparison uses <=, a tie goes to the later index. For example, entries
            // -100 and 100 with x 0 pick index 1.
            if (Mathf.Abs(diff) <= smaller)
            {
                smaller   = Mathf.Abs(diff);
                pushIndex = i;
            }
        }
        _RemoveObject(other, pushIndex);

        if (other.name != "ship_border_prefab") {
            PotManager.Instance().PlayPotShine();
            Destroy(other.gameObject);
            m_SlotManager.AddSlotNum();
        }
    }
}
