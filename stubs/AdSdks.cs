// Stand-ins for the two ad SDKs: ads are a service that is not rebuilt here. There is no ad server
// or network, so the SDK's network call fails and each request is only reported.
using UnityEngine;

namespace GssAdSdk
{
    public abstract class GSSNetworkHandlerDelegate : MonoBehaviour
    {
        public abstract void NetworkCallFailure(string errorMsg);
        public abstract void NetworkCallSuccess(string data);
    }

    public class NetworkHandler
    {
        readonly GSSNetworkHandlerDelegate handlerDelegate;

        public NetworkHandler(GSSNetworkHandlerDelegate handlerDelegate)
        {
            this.handlerDelegate = handlerDelegate;
        }

        internal void Request() => handlerDelegate.NetworkCallFailure("no network");
    }

    public static class TenlogixAds
    {
        public static bool tenlogixAdsSdk_initialized;

        public static void setConfig(bool testMode, string packageName, string appName, string version, NetworkHandler handler)
        {
            Debug.Log("ads config " + packageName + " " + version);
            handler.Request();
        }

        public static void init(string data)
        {
            tenlogixAdsSdk_initialized = true;
            Debug.Log("ads initialized" + (data == null ? " without data" : ""));
        }

        public static void getInterestitial(string placement) => Debug.Log("interstitial " + placement);

        public static void onApplicationQuit() => Debug.Log("ads quit");
    }

    public static class AdNetworkID_Android
    {
        public const string PACKAGE_NAME = "com.hg.crazy.bull.simulation";
        public const string MORE_APPS_URL = "https://play.google.com/store/apps/developer?id=examplegamestudio";
    }

    public static class Utils
    {
        public static bool isInternetConnected() => false;
    }
}

namespace PelderixAdSdk
{
    public static class MelrovikAds
    {
        public static void getInterestitial(string placement) => Debug.Log("interstitial " + placement);
    }
}
