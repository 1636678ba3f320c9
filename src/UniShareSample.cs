/*
 * Posts a randomly chosen message and picture to Sina or Tencent Weibo, and asks for authorization
 * first when the account is not bound. Start registers the same result and authorization handlers
 * on both services. isT records which service the last share targeted, so onOauthReturn and
 * ShareAgain go back to it. After a successful post, the isQuest and isInvite flags decide whether
 * quest completion or an invite is reported to the server.
 */
using UnityEngine;
using UniShare;
using UniShare.GUITool;

public class UniShareSample : MonoBehaviour {
	int shareTextID=32221601;
	private static UniShareSample m_instance=null;
	public static UniShareSample Instance{
		get{return m_instance;}
	}
	
	public bool isQuest = false;
	public bool isInvite=false;

	bool isT = false;
	bool shouldStopTimer = false;
	int m_index;
	string m_weibo;
	string m_picPath;

    void Start () {
        m_instance = this;
        isQuest = false;
		isInvite=false;
        SinaWeibo.instance.OnCallBack += onUpdateReturn;

        //tencent weibo
        TencentWeibo.instance.OnCallBack += onUpdateReturn;
        //auth
        SinaWeibo.instance.OnOauthCallBack += onOauthReturn;
        TencentWeibo.instance.OnOauthCallBack += onOauthReturn;
    }
	
	/// <summary>
	/// Reuses the message and picture from the previous share instead of drawing new ones, then
	/// closes the failure dialog.
	/// </summary>
	public void ShareAgain(){
		if (isT==false) {
			if (SinaWeibo.instance.IsBinded) {
				SinaWeibo.instance.ShareWithImage (m_weibo, m_picPath);
			} else {
				SinaWeibo.instance.Authorize ();
			}
		} else {
			if (TencentWeibo.instance.IsBinded) {
				TencentWeibo.instance.ShareWithImage (m_weibo, m_picPath);
			} else {
				TencentWeibo.instance.Authorize ();
			}
		}

		UnishareDeliver.ud.CloseFailDialog ();
	}

	public void SinaWeiboShare(){
		RandomizeWeibo();
        if (SinaWeibo.instance.IsBinded)
        {
			SinaWeibo.instance.ShareWithImage(m_weibo, m_picPath);
        }
        else
        {
            SinaWeibo.instance.Authorize();
        }
		isT = false;
	}

	public void TencentWeiboShare(){

		RandomizeWeibo();
		if (TencentWeibo.instance.IsBinded)
		{
			TencentWeibo.instance.ShareWithImage(m_weibo, m_picPath);
		}
		else
		{
			TencentWeibo.instance.Authorize();
		}
		isT = true;
	}

	// resume from Authorization
	public void onOauthReturn()
	{
		// A fresh message and picture are drawn here, so the post made after authorization can
		// differ from the one first chosen.
		RandomizeWeibo();
		if (isT) {
			TencentWeibo.instance.ShareWithImage (m_weibo, m_picPath);
		} else {
			SinaWeibo.instance.ShareWithImage (m_weibo, m_picPath);
		}
	}
	
	private void RequestXmlWeiboQuestSuceess()
	{
		if (isQuest)
			AppNetworkManager.Instance().RequestXmlWeiboQuestSuceess();
	}

	// 提交内容的返回
	public void onUpdateReturn(UniShare.ResponseResult res)
	{
		shouldStopTimer = true;
		string log = res.returnType.ToString();
		if (res.returnType == ReturnType.ACTION_SUCCEED) {
			RequestXmlWeiboQuestSuceess();
			if(isInvite==true){
				AppNetworkManager.Instance().RequestXmlShareInvite();
				MenuManager.Instance().friendPage.OpenMessageShare(); 
			}
		}
        if (!string.IsNullOrEmpty(res.description))
        {
            if (res.description.Length > 100)
            {
                log += res.description.Substring(0, 100);
            }
            else
            {
                log += res.description;
            }
        }
        Debug.Log(res.returnType.ToString());
        Debug.Log(res.description);
	}

	private void RandomizeWeibo()
	{
		// With integer arguments, Random.Range excludes the upper bound, so m_index is 0 to 4.
		// That gives text IDs 32221601 to 32221605 and pictures 1.jpg to 5.jpg.
		m_index = Random.Range(0, 5);
		m_weibo = weibo();
		m_picPath = picPath();
	}
	private string weibo(){
        // The player's invite ID replaces the '*' marker, so 'Join*now' becomes 'Join' + ID +
        // 'now'. A text without '*' makes strs[1] throw IndexOutOfRangeException.
        string[] strs = TextData.GetTextByID(shareTextID + m_index).Split('*');
        return strs[0] + DataManager.Instance().playerData.inviteId + strs[1];
	}

	private string picPath(){
		return "http://media.example/weibo/"+(m_index+1).ToString()+".jpg";
	}
	 
	
}
