/*
 * Starts the campaign-tracking SDK for the current platform. On iOS it calls a native function
 * that takes no arguments; on Android it forwards the app key to a method on the current activity.
 */
#define debug
using UnityEngine;
using System.Runtime.InteropServices;

public class TalkingDataCampaign{
	[DllImport ("__Internal")]
	private static extern void  _activiatedWithAppKey();

	public TalkingDataCampaign(){
	}
	

	public static void TDCPAActiviatedWithAppKey(string appKey) {
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			_activiatedWithAppKey();
		}else if (Application.platform == RuntimePlatform.Android){
			CallAndroidFunction("OnInitTalkingData",appKey);	
		}
	}

	/// <summary>
	/// Gets the running activity from UnityPlayer's static currentActivity and calls the named Java
	/// method on it with args. The using blocks dispose both Java handles afterwards.
	/// </summary>
	private static void CallAndroidFunction(string strFunctionName, params object[] args) { 
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{ 
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
			{ 
				jo.Call (strFunctionName,args);
			}
		}
	}
	

	
}
