/*
 * Starts the ad and analytics sessions with either the Android or the Amazon credentials. It shows
 * one startup interstitial per app run, because isStartup is static and is cleared after the first
 * Initialize. ShowChartBoostAd is gated by the static showingAd flag, and only Initialize sets
 * that flag to true.
 */
using UnityEngine;

public class AdSettings : MonoBehaviour {
    public static bool showingAd;
    /// <summary>
    /// Static, so the value survives scene reloads; later AdSettings instances skip the startup ad.
    /// </summary>
    static bool isStartup = true;


    private string chartBoostIDAndroid = "CHARTBOOST_APP_ID_ANDROID";
    private string chartBoostSignatureAndroid = "CHARTBOOST_APP_SIGNATURE_ANDROID";

    private string chartBoostIDAmazon = "CHARTBOOST_APP_ID_AMAZON";
    private string chartBoostSignatureAmazon = "CHARTBOOST_APP_SIGNATURE_AMAZON";
    // Use this for initialization
    void Start() {
        Initialize();
    }
    void Initialize() {
        // Any AndroidApi value other than Android takes the Amazon branch.
        if (PluginPrefabScript.AndroidApi == PluginPrefabScript.AndroidAPIType.Android) {
            ChartBoostAndroid.init(chartBoostIDAndroid, chartBoostSignatureAndroid);
            FlurryAndroid.onStartSession(Variables.flurryIDAndroid);
        }
        else{
            ChartBoostAndroid.init(chartBoostIDAmazon, chartBoostSignatureAmazon);
            FlurryAndroid.onStartSession(Variables.flurryIDAmazon);
        }
        ChartBoostAndroid.onStart();
        ChartBoostAndroid.cacheMoreApps();
        if (isStartup) {
            print("Initialize");
            showingAd = true;
            ShowChartBoostAd("Initialize");
            isStartup = false;
        }
    }

    public static void ShowChartBoostAd(string hook) {
        // The flag is cleared before showing, so a second call before anything sets it again only
        // logs. After showing, the same hook is cached for the next show.
        if (showingAd) {
            showingAd = false;
            ChartBoostAndroid.showInterstitial(hook);
            ChartBoostAndroid.cacheInterstitial(hook);
        }
        else
            Debug.Log("showing Ad already");
    }
    public static void ShowMoreGames() {
        ChartBoostAndroid.onStart();
        ChartBoostAndroid.cacheMoreApps();
        ChartBoostAndroid.showMoreApps();
    }
}
