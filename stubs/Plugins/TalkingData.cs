// Stand-in for the TalkingData game analytics SDK (TalkingDataGA, TDGAAccount, TDGAMission,
// TDGAVirtualCurrency, TDGAItem). Nothing is reported.
public static class TalkingDataGA
{
	public static void OnStart(string appId, string channelId) { }
	public static void OnEnd() { }
}

public class TDGAAccount
{
	public static TDGAAccount SetAccount(string accountId) { return new TDGAAccount(); }
	public void SetLevel(int level) { }
}

public static class TDGAMission
{
	public static void OnBegin(string missionId) { }
	public static void OnCompleted(string missionId) { }
	public static void OnFailed(string missionId, string cause) { }
}

public static class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType) { }
	public static void OnChargeSuccess(string orderId) { }
}

public static class TDGAItem
{
	public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency) { }
	public static void OnUse(string item, int itemNumber) { }
}
