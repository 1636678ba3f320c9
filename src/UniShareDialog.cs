/*
 * Holds share-dialog settings, such as an image URL, Weibo texts and dialog resource names, on a
 * component that publishes itself as a static instance in Start. Instance returns null until Start
 * runs.
 */
using UnityEngine;
using UniShare;

public class UniShareDialog : MonoBehaviour
{
	
	string imgUrl = "http://images.example/d/file/games/2013-07-18/6bf69f0e8fffc45b7518e0e905bf0e7b.jpg";
	

	public string[] weiboTexts;
 
	bool shouldStopTimer = false;
	const string ShareDialogName = "share/get_card_share";
	const string SuceessDialogName = "share/get_card_share_complete";
	const string FailDialogName = "share/get_card_share_fails";
	string template;
	const string _templateInviteFriends = "";
	string templateInviteFriends;
	
	private static UniShareDialog m_instance=null;
	public static UniShareDialog Instance{
		get{return m_instance;}
	}

	// Use this for initialization
	void Start ()
	{
		m_instance = this;
	}
	


}
