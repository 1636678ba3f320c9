// Stand-in for the Prime31 Android plug-ins: Etcetera (native alerts and progress dialogs) and
// Google In-App Billing. No dialog is shown and billing answers unpaid: no event is raised on its own.
// The static methods named like the events are what the native side would call; only a test calls them.
using System;

public static class EtceteraAndroid
{
	public static void showAlert(string title, string message, string positiveButton) { }
	public static void showAlert(string title, string message, string positiveButton, string negativeButton) { }
	public static void showProgressDialog(string title, string message) { }
	public static void hideProgressDialog() { }
}

public static class EtceteraAndroidManager
{
	// Carries the label of the pressed button.
	public static event Action<string> alertButtonClickedEvent;

	public static void alertButtonClicked(string button) { if (alertButtonClickedEvent != null) alertButtonClickedEvent(button); }
}

public class GooglePurchase
{
	public string originalJson;
	public string signature;
}

public static class GoogleIAB
{
	public static void init(string publicKey) { }
	public static void unbindService() { }
	public static void queryInventory(string[] skus) { }
	public static void purchaseProduct(string sku) { }
	public static void consumeProduct(string sku) { }
	public static void enableLogging(bool shouldEnable) { }
	public static void setAutoVerifySignatures(bool shouldVerify) { }
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	public static void billingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	public static void billingNotSupported(string error) { if (billingNotSupportedEvent != null) billingNotSupportedEvent(error); }
	public static void purchaseSucceeded(GooglePurchase purchase) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase); }
	public static void purchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
	public static void consumePurchaseSucceeded(GooglePurchase purchase) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase); }
	public static void consumePurchaseFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }
}
