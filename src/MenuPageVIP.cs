/*
 * Unity component whose button handlers play a confirm sound, ask the menu manager for the shop or
 * my-page state, or request VIP data, and then destroy their own page object.
 */
using UnityEngine;


public class MenuPageVIP : MonoBehaviour {

	public const string VIP_POPUP_OBJECT = "vip/vip_confirm";
	public const string VIP_POPUP_BONUS_TIPS = "vip/vip_bounsTips";

	void Start()
	{

	}

	public void OnClickVIPToStoneIn()
	{
		SoundCommon.PlaySound("sound_sys_decide",false);
		MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_SHOP,13);
		UnityEngine.GameObject.Destroy( gameObject);
	}

	public void OnClickBack()
	{
		SoundCommon.PlaySound("sound_sys_decide",false);
		MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_MYPAGE,0);
		UnityEngine.GameObject.Destroy( gameObject);
	}

	public void OnClickToTopVIPDetail()
	{
		AppNetworkManager.Instance().RequestXmlVIPData(true);
		// Unlike the other handlers, this one plays no sound and requests no menu state itself.
		UnityEngine.GameObject.Destroy( gameObject);
	}
}
