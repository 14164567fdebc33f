// Stand-ins for the Chartboost, Heyzap and Leadbolt ad SDKs: each prints what it is asked to do,
// with its values; no ad is fetched or shown.
using UnityEngine;

namespace Chartboost
{
    public static class CBBinding
    {
        public static void init(string appId, string appSignature)
        {
            Engine.Log("Chartboost: init app " + appId + ", signature " + appSignature);
        }

        public static void showInterstitial(string location)
        {
            Engine.Log("Chartboost: interstitial shown at " + location);
        }
    }
}

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;

    public static void start(string publisherId, int options)
    {
        Engine.Log("Heyzap: start " + publisherId + ", options " + options);
    }
}

public static class HZInterstitialAd
{
    public static void show(string tag)
    {
        Engine.Log("Heyzap: interstitial shown, tag '" + tag + "'");
    }
}

public static class AdController
{
    public const int TYPE_DISPLAY = 1;
    private static string section;

    public static void initAdWithSectionId(string sectionId, int type)
    {
        section = sectionId;
        Engine.Log("Leadbolt: section " + sectionId + ", type " + type);
    }

    public static void loadAdToCache()
    {
        Engine.Log("Leadbolt: ad cached for section " + section);
    }

    public static void loadAd()
    {
        Engine.Log("Leadbolt: ad loaded for section " + section);
    }
}
