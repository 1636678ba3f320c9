/*
 * Holds login and payment results in static fields that this component's callback methods fill in.
 * Start publishes the instance through ipay, and a successful login hands control on to
 * TitleManager's platform login.
 */
using UnityEngine;

public class IPAYReceiver : MonoBehaviour
{
	public static int appId = 0;
	public static string appKey = "YOUR_APP_KEY";

	public static bool loginDidSuccessful;
	public static int loginResult = -1;
	public static string userName;
	public static string orderNumer;
	public static string game_user_id;
	public static string login_passwd;
	public static string paymentStateCode;

	public string payFailString;

	public static IPAYReceiver ipay;

	void Start()
	{
		ipay = this;
	}

	public void iPayGetPaymentStatusCode(string log)
	{
		paymentStateCode = log;
	}

	//決済ステータスコードのリセット
	public static void ResetPaymentStateCode()
	{
		// "-1000" is none of the codes IsPaymentStateCode accepts, so after a reset it returns
		// false until iPayGetPaymentStatusCode stores a new code.
		paymentStateCode = "-1000";
	}

	//決済ステータスコードが変更されたか(シートのExplainを参照->同時に２つ以上返却されたら判定が変わる)
	public static bool IsPaymentStateCode()
	{
		//0 Successful/ -1 Failed / OR / 99 pay_cancel / 
		if (paymentStateCode == "0" || paymentStateCode == "-1" || paymentStateCode == "99")
		{
			return true;
		}
		return false;
	}

	public void getStatusInitialized(string log)
	{

	}

	public void loginDidSuccessWithUserName(string log)
	{
		loginResult = -1;
		userName = log;
		loginDidSuccessful = true;
		TitleManager.Instance ().StartPlatformsLogin ();
	}

	public void loginDidFail(string log)
	{
		loginDidSuccessful = false;
	}

	public void loginDidCancel(string log)
	{
		loginDidSuccessful = false;
	}
}
