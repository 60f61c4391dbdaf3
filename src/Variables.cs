/*
 * Static identifier and key strings for the ad and analytics services, one set per store. The
 * class holds only these fields and has no behaviour of its own.
 */
using UnityEngine;

public class Variables : MonoBehaviour {

    public static string chartBoostID = "CHARTBOOST_APP_ID_IOS";
    public static string chartBoostSignature = "CHARTBOOST_APP_SIGNATURE_IOS";

    /// <summary>
    /// AdSettings keeps its own private copies of these Android and Amazon ad values and uses those
    /// rather than these fields.
    /// </summary>
    public static string chartBoostIDAndroid = "CHARTBOOST_APP_ID_ANDROID";
    public static string chartBoostSignatureAndroid = "CHARTBOOST_APP_SIGNATURE_ANDROID";

    public static string chartBoostIDAmazon = "CHARTBOOST_APP_ID_AMAZON";
    public static string chartBoostSignatureAmazon = "CHARTBOOST_APP_SIGNATURE_AMAZON";

    public static string flurryID = "FLURRY_API_KEY_IOS";
    /// <summary>
    /// AdSettings reads the Android and Amazon Flurry keys from here when it starts a session.
    /// </summary>
    public static string flurryIDAndroid = "FLURRY_API_KEY_ANDROID";
    public static string flurryIDAmazon = "FLURRY_API_KEY_AMAZON";

    public static string appStoreLink = "https://store.example/app/id0000000000";

    public static string cbIdTest = "CHARTBOOST_TEST_APP_ID";
    public static string cbSigTest = "CHARTBOOST_TEST_APP_SIGNATURE";

}
