/*
 * Runs the ready/go opening. Awake finds the object "e_ready_go" and the ObnerenAnimation on this
 * object, and Start disables the menu button. Update waits until the animation reports that object
 * stopped while it is active, then hides it and calls Stop, which re-enables the menu button.
 */
using UnityEngine;

/*==========================================================================================
描画用リディなんとかのクラス
============================================================================================*/
public class UIReadyGo : MonoBehaviour
{
    private const string READY_GO_TOP_NAME = "e_ready_go";

    private Transform m_Top;
    // セリフオブジェクト
    private ObnerenAnimation m_Animation = null;

    private void
    Awake()
    {
        this.m_Top = GameObject.Find(READY_GO_TOP_NAME).transform;
        this.m_Animation = GetComponent<ObnerenAnimation>();
    }

    // Use this for initialization
    void
    Start()
    {
        // クエスト開始演出時はメニューボタンを非アクティブにしておく
        UIPusherMenuButton menuButton = GameObject.Find("menu_button").GetComponent<UIPusherMenuButton>();
        menuButton.SetEnable(false);
    }

    // Update is called once per frame
    void
    Update()
    {
        // フェードオープンアニメが終了したら
        if (m_Top.gameObject.activeInHierarchy &&
            m_Animation.IsStop(m_Top))
        {
            // Hiding the object makes the activeInHierarchy check fail afterwards, so Stop runs
            // once per play.
            m_Top.gameObject.SetActive(false);

            // 戦闘の準備を進める
            Stop();
        }
    }

    // 皆駆動
    public void
    Play()
    {
        m_Animation.Play(m_Top);
    }

    // 皆停止
    public void
    Stop()
    {
        m_Animation.Stop(m_Top);

        // 全オブジェクト行動
        UIPusherMenuButton menuButton = GameObject.Find("menu_button").GetComponent<UIPusherMenuButton>();
        menuButton.SetEnable(true);
    }

    // 機能自体を有効にする
    public void
    SetEnable(bool enable)
    {
        m_Top.gameObject.SetActive(enable);
    }
}
