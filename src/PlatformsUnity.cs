/*
 * Bridges game code and the Android activity. Outgoing requests go through CallAndroidFunction,
 * which does nothing off Android, except payment, which calls the activity directly. Results come
 * back through public on... methods that take one string and store it in public fields. Other code
 * polls those fields: loginDidSuccessful and loginMsg for login, and paymentStateCode and
 * txtMessage for payment. Awake publishes the static Instance and starts SDK init, and PlayerStat
 * is a field-only class filled through JsonToClasses.
 */
using System;
using UnityEngine;
using JsonFx.Json;

public class PlatformsUnity:MonoBehaviour {
	/// <summary>
	/// Set in Awake; it is null before any Awake runs, and the last instance to wake replaces it.
	/// </summary>
	public static PlatformsUnity Instance;
	private const string SDK_JAVA_CLASS = "cn.uc.gamesdk.unity3d.UCGameSdk";
	public string gameNickName=string.Empty;
	public string login_id=string.Empty;
	public int result=-1;
	public string txtNumber=string.Empty;
	public string txtMessage=string.Empty;
	public string userName=string.Empty;
	public string game_user_id=string.Empty;
	public string login_passwd=string.Empty;
	public string mID=string.Empty;
	public string token=string.Empty;
	public string authCode=string.Empty;
	public bool loginDidSuccessful=false;
	public bool logoutDidSuccessful=false;
	public string loginMsg=string.Empty;
	public string logoutMsg=string.Empty;
	public string payFailString;
	public string orderNumer;
	public string accessToken;
	public string qihooUserId;
	public string notifyPaymentUrl;
	
	//登陆
	public int loginResult=-1;
	public string uID=string.Empty;
	public string nicename=string.Empty; //昵称
	public string sessionId=string.Empty;
	public string ticketId=string.Empty;
	public string loginSid=string.Empty;
	public static PlayerStat[] players;
	
	public string openid=string.Empty;
	public string pay_token=string.Empty;
	public string pf=string.Empty;
	public string pfkey=string.Empty;
	public string access_token=string.Empty;
	public string TokenUrl=string.Empty;
	public string SessionID=string.Empty;
	
	/// <summary>
	/// Instance is published before the SDK init call is made.
	/// </summary>
	void Awake(){
		Instance=this;
		DownjoyInitSDK();
	}
	
	// Use this for initialization
	void Start () {
	}
	
	public void DownjoyInitSDK(){
		string gameId = "YOUR_GAME_ID"; // 游戏ID
		string mchId = "YOUR_MERCHANT_ID"; // 商户ID
		string serverId = "1"; // 服务器ID
		string appId = "YOUR_APP_ID"; //应用ID
		string isLand = "1"; 
		string cpId = "YOUR_CP_ID";
		
		// The six strings are passed by position, so their order must match the parameters of the
		// activity's onInitSDK.
		CallAndroidFunction("onInitSDK", 
		                    gameId,
		                    mchId,
		                    serverId,
		                    appId,
		                    isLand,
		                    cpId);
		

	}
	
	/// <summary>
	/// Holds the last payment result as text: "0" from onPaymentSuccess, "-1" from every error,
	/// fail, cancel, close or request callback, and "-1000" after ResetPaymentStateCode.
	/// </summary>
	public string paymentStateCode;//0:SUCCESS -1:FAILED
	public void ResetPaymentStateCode(){
		// A marker meaning no result has arrived yet; IsPaymentStateCode returns false for it.
		paymentStateCode="-1000";
	}
	public bool IsPaymentStateCode(){
		// In the editor the code is forced to "-1", so the check returns true at once and reads as
		// a failure.
		if (Application.isEditor) {
			paymentStateCode="-1";
		}
		// True means a result has arrived, success or failure; callers read paymentStateCode to
		// tell which.
		if (paymentStateCode=="0"||paymentStateCode=="-1"||paymentStateCode=="99") {
			return true;
		} else {
			return false;
		}
	}
	/// <summary>
	/// Needs at least four arguments: args[3] is sent as the amount, args[2] as the product name
	/// and args[0] as extra info, while args[1] is not sent.
	/// </summary>
	public void CheckOut(params object[] args) {
		//支付
		SendJavaPaymentMsgDownJoy(args[3].ToString(),args[2].ToString(),args[0].ToString());
	}

	//UC
	public void SendJavaLoginMsgUC(bool enableGameAccount, string gameAccountTitle) {
		// Both values are passed as Java call arguments, so the activity's onSendLogin must take a
		// boolean and a string.
		CallAndroidFunction("onSendLogin", enableGameAccount, gameAccountTitle);
	}
	//WDJ
	public void SendJavaLoginMsgWDJ() {
		CallAndroidFunction("onLogin");
	}
	//TENCENT
	public void SendJavaLoginMsgTENCENT() {
		// Uses the same Java method name as SendJavaLoginMsgWDJ, but with one string argument.
		CallAndroidFunction("onLogin", "all");
	}
	public void SendJavaLoginMsg() {
		CallAndroidFunction("onSendLogin");
	}
	
	private void SendJavaLogoutMsg() {
		// txtNumber is prefixed to a fixed label in txtMessage before the call.
		txtMessage=txtNumber+"SendJavaLogoutMsg";
		CallAndroidFunction("onSendLogout"); 
	}
	
	
	private void SendJavaGetUserInfoMsg() {
		CallAndroidFunction("onGetUserInfo");
	}

	public static T[] JsonToClasses<T>(string json) where T: class {
		// Expects a JSON array, whose public fields, such as PlayerStat's, are filled by name.
		T[] tList = JsonReader.Deserialize<T[]>(json);
		return tList;
	}
	
	public void onLoginSuccess(string msg) {
		loginDidSuccessful=true;
		// Every success resets loginResult to -1.
		loginResult = -1;
		
		string strMID="mid-";
		// Example: mid-123-username-bob-nickname-B-token-xyz yields mID 123, userName bob and
		// token xyz, and the nickname part is not stored. If a marker is missing, IndexOf returns
		// -1 and Substring throws.
		int startIndex_MID=msg.IndexOf(strMID)+strMID.Length;
		int length_MID=msg.IndexOf("-username-")-startIndex_MID;
		string valMID=msg.Substring(startIndex_MID,length_MID);
		mID=valMID;
		
		string strUserName="-username-";
		int startIndex_UserName=msg.IndexOf(strUserName)+strUserName.Length;
		int length_UserName=msg.IndexOf("-nickname-")-startIndex_UserName;
		string valUserName=msg.Substring(startIndex_UserName,length_UserName);
		userName=valUserName;
		
		string strToken="-token-";
		int startIndex_Token=msg.IndexOf(strToken)+strToken.Length;
		// The token runs to the end of the message, so it must come last.
		int length_Token=msg.Length-startIndex_Token;
		string valToken=msg.Substring(startIndex_Token,length_Token);
		token=valToken;
		
		// Parsing finishes before TitleManager starts the platform login, so mID, userName and
		// token are already set when it runs.
		TitleManager.Instance().StartPlatformsLogin();
	}
	
	//Downjoy
	public void onPaymentSuccess(string msg) {
		// This is the only callback that sets "0".
		paymentStateCode="0";
		txtMessage=msg;
	}
	
	//支付
	public void SendJavaPaymentMsgDownJoy(string strmoney,string productName, string extInfo) {
		// Unlike CallAndroidFunction, this makes no platform check, and the three strings go to
		// the activity's onPayment in this order.
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				jo.Call ("onPayment",
				         strmoney,
				         productName,
				         extInfo);
			}
		}
	}
	
	public void onLoginFail(string msg) {
		loginDidSuccessful=false;
		loginMsg=msg;
	}
	public void onLoginCancel(string msg) {
		loginDidSuccessful=false;
		loginMsg=msg;
	}
	public void onEnterShop(string msg) {
		txtMessage=msg;
	}
	public void onExitShop(string msg) {
		txtMessage=msg;
	}
	public void onLoginError(string msg) {
		loginDidSuccessful=false;
		loginMsg=msg;
	}
	
	public void onLogoutError(string msg) {
		logoutDidSuccessful=false;
		loginMsg=msg;
	}
	public void onLogoutSuccess(string msg) {
		logoutDidSuccessful=true;
		loginMsg=msg;
	}
	

	public void onPaymentError(string msg) {
		// Every failure-type payment callback sets "-1", so callers cannot tell error, fail,
		// cancel or close apart by the code; the message stays in txtMessage.
		paymentStateCode="-1";
		txtMessage=msg;
	}
	public void onPaymentFail(string msg) {
		paymentStateCode="-1";
		txtMessage=msg;
	}
	public void onPaymentCancel(string msg) {
		paymentStateCode="-1";
		txtMessage=msg;
	}
	public void onPaymentFailed(string msg) {
		paymentStateCode="-1";
		txtMessage=msg;
	}
	
	
	public void onPaymentCanceled(string msg) {
		paymentStateCode="-1";
		txtMessage=msg;
	}
	public void onPaymentClosed(string msg) {
		paymentStateCode="-1";
		txtMessage=msg;
	}
	public void onPaymentRequest(string msg) {
		paymentStateCode="-1";
		txtMessage=msg;
	}
	
	
	
	private void CallAndroidFunction(string strFunctionName,params object[] args) {
		// Returns silently on other platforms, so init, login, logout and user-info requests do
		// nothing in the editor.
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}
		
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				// Calls the named method on UnityPlayer's current activity; the using blocks
				// dispose the Java references after each call.
				jo.Call(strFunctionName, args); 
			}
		}
		
	}
	public void onTyGameExit(string msg) {
		txtMessage=msg;
		// Stores the message and then hands control to TitleManager's quit callback.
		TitleManager.Instance()._ND91QuitCallBack();
	}
}
#region json用
/// <summary>
/// Field names match the JSON keys, and each field starts as an empty string.
/// </summary>
public class PlayerStat
{
	public string auth_time = string.Empty;
	public string ret = string.Empty;
	public string pay_token = string.Empty;
	public string pf = string.Empty;
	public string sendinstall = string.Empty;
	public string page_type = string.Empty;
	public string openid = string.Empty;
	public string expires_in = string.Empty;
	public string pfkey = string.Empty;
	public string access_token = string.Empty;
}
#endregion
