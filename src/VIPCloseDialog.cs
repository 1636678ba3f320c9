/*
 * Button handlers that close a VIP dialog and pass control to the shop state, the item state or a
 * VIP data request.
 */
using UnityEngine;

public class VIPCloseDialog : MonoBehaviour {
	
	//===========================================================================
	public VIPCloseDialog(){
	}
	
	public void CloseThisDialog() {
		MenuUtility.CloseDialog(gameObject, "");
		CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
		MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_SHOP, 13);
		// The object is destroyed here only when no scale_out clip is playing on its Animation.
		if(!this.animation.IsPlaying("scale_out")){
			Destroy(gameObject);
		}
	}

	public void OnClickToMail() {
		MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_ITEM, 29);
		Destroy(gameObject);
	}
	
	public void OnClickToTopVIPDetail() {
		AppNetworkManager.Instance().RequestXmlVIPData(true);
		Destroy(gameObject);
	}
}
