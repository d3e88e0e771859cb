// Stand-ins for the ad SDKs the game calls (Chartboost, Heyzap and the AdMob banner plugin):
// they show no ad and log each call.
using UnityEngine;

namespace Chartboost
{
    public static class CBBinding
    {
        public static void init(string appId, string appSignature) => Debug.Log("Chartboost init: no ad shown");
    }
}

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;
    public static void start(string publisherId, int options) => Debug.Log("Heyzap start: no ad shown");
}

public static class HZInterstitialAd
{
    public static void show() => Debug.Log("Heyzap interstitial: no ad shown");
}

// The AdMob banner component on the shop's object tagged AdMob.
public class AdMobBanner : MonoBehaviour
{
    public bool shown = true;

    public virtual void HideBanner()
    {
        shown = false;
        Debug.Log("AdMob banner hidden");
    }
}
