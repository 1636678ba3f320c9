// Stand-in for the GREE Ads Reward SDK. Nothing is sent.
public static class GreeAdsReward
{
	public static void setAppInfo(string appId, string appKey, bool isDebug) { }
	public static void sendAction(string campaignId, string advertisement, string url) { }
}
