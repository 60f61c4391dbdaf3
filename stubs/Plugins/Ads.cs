// Stand-ins for ChartBoost (ads) and Flurry (analytics): each call logs one line saying what would
// have been shown or recorded.
using UnityEngine;

public static class ChartBoostAndroid
{
	public static void init(string appId, string appSignature) => Debug.Log("[ads] ChartBoost started for " + appId);
	public static void onStart() => Debug.Log("[ads] ChartBoost session resumed");
	public static void cacheMoreApps() => Debug.Log("[ads] ChartBoost would cache the more-apps page");
	public static void showMoreApps() => Debug.Log("[ads] ChartBoost would show the more-apps page");
	public static void showInterstitial(string location) => Debug.Log("[ads] ChartBoost would show an interstitial at " + location);
	public static void cacheInterstitial(string location) => Debug.Log("[ads] ChartBoost would cache an interstitial for " + location);
}

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey) => Debug.Log("[analytics] Flurry would record a session for " + apiKey);
}
