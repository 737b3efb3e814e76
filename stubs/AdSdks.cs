// Stand-ins for the ad SDKs (Leadbolt, Heyzap, Chartboost): ad services are not rebuilt, so each
// request is only printed.
using System;

public static class AdController
{
    public const string TYPE_DISPLAY = "display";

    public static void initAdWithSectionId(string sectionId, string type) => Console.WriteLine($"Leadbolt: initAdWithSectionId({sectionId}, {type})");
    public static void loadAdToCache() => Console.WriteLine("Leadbolt: loadAdToCache");
    public static void loadAd() => Console.WriteLine("Leadbolt: loadAd");
}

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;

    public static void start(string publisherId, int options) => Console.WriteLine($"Heyzap: start({publisherId}, {options})");
}

public static class HZInterstitialAd
{
    public static void show(string tag) => Console.WriteLine($"Heyzap: show interstitial ({tag})");
}

namespace Chartboost
{
    public static class CBBinding
    {
        public static void init(string appId, string appSignature) => Console.WriteLine($"Chartboost: init({appId}, {appSignature})");
        public static void showInterstitial(string location) => Console.WriteLine($"Chartboost: showInterstitial({location})");
    }
}
