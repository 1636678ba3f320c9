/*
 * Starts share requests through the UniShareSample singleton and shows or closes a success or
 * failure dialog afterwards. Start stores the instance in the static ud field and hides the two
 * share buttons under its own transform. Each pop-up method finds a UI root by name, trying a
 * second name if the first is missing. It loads its dialog prefab there only while no cached
 * dialog exists, then points the dialog's buttons at this object. The close methods destroy the
 * cached dialog, so the next pop-up loads a fresh one.
 */
using UnityEngine;

public class UnishareDeliver : MonoBehaviour
{
    private const string SuceessDialogName = "share/level_share_complete";
    private const string FailDialogName = "share/level_share_fails";

    private GameObject m_popDialogSucceess = null;
    private GameObject m_popDialogFail = null;

    /// <summary>
    /// Set in Start to the latest instance that started; null before any has.
    /// </summary>
    public static UnishareDeliver ud;

    string taget = "result_UI Root (2D)";
    string tagetTest = "UI Root (2D)";

    void Start()
    {
        ud = this;
        ShowShareButtons(this.transform, false);
    }

    /// <summary>
    /// 新浪微博分享
    /// </summary>
    public void SinaWeiboShare()
    {

        UniShareSample.Instance.isQuest = true;
        UniShareSample.Instance.isInvite = false;
        UniShareSample.Instance.SinaWeiboShare();
    }
    //腾讯
    public void TencentWeiboShare()
    {
        UniShareSample.Instance.isQuest = true;
        UniShareSample.Instance.isInvite = false;
        UniShareSample.Instance.TencentWeiboShare();
    }

    //弹出一个通知成功的的视图
    /// <summary>
    /// 只能在结算处使用(以"result_UI Root (2D)为容器载体
    /// </summary>
    public void PopUpSuccessDialog()
    {

        GameObject uiRoot = GameObject.Find(taget);

        // If neither root exists, nothing is loaded, but a dialog cached earlier still gets its
        // buttons rewired below.
        if (!uiRoot)
        {
            uiRoot = GameObject.Find(tagetTest);
        }


        if (uiRoot)
        {
            Transform container = uiRoot.transform;

            if (!m_popDialogSucceess)
                m_popDialogSucceess = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/share/level_share_complete", container.transform, SuceessDialogName);
        }

        if (m_popDialogSucceess)
            m_popDialogSucceess.transform.FindChild("cancel_share").GetComponent<UIButtonMessage>().target = gameObject;
    }

    /// <summary>
    /// 弹出一个通知失败的视图
    /// 只能在结算处使用(以"result_UI Root (2D)为容器载体
    /// </summary>
    public void PopUpFailDialog()
    {

        GameObject uiRoot = GameObject.Find(taget);

        if (!uiRoot)
        {
            uiRoot = GameObject.Find(tagetTest);
        }
        if (uiRoot)
        {
            Transform container = uiRoot.transform;

            if (!m_popDialogFail)
                m_popDialogFail = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/share/level_share_fails", container.transform, FailDialogName);
        }

        // FindChild returns null for a missing child, so these lines throw if the prefab lacks it.
        if (m_popDialogFail)
            m_popDialogFail.transform.FindChild("cancel").GetComponent<UIButtonMessage>().target = gameObject;
        if (m_popDialogFail)
            m_popDialogFail.transform.FindChild("again_share").GetComponent<UIButtonMessage>().target = gameObject;
    }

    /// <summary>
    /// 关闭成功的对话框
    /// </summary>
    public void CloseSucceessDialog()
    {
        // Unity destroys the object at the end of the frame; after that the field tests false and
        // a later pop-up reloads it.
        if (m_popDialogSucceess)
            Destroy(m_popDialogSucceess);
    }

    /// <summary>
    /// 关闭分享失败的对话框
    /// </summary>
    public void CloseFailDialog()
    {
        if (m_popDialogFail)
            Destroy(m_popDialogFail);
    }

    /// <summary>
    /// true 显示新浪，腾讯分享按钮   false 不显示
    /// </summary>
    public void ShowShareButtons(Transform t, bool value)
    {
        // Both children must exist under t, or this throws.
        t.transform.FindChild("ShareS").gameObject.SetActive(value);
        t.transform.FindChild("ShareT").gameObject.SetActive(value);
    }

}
