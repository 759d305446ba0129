// Ad stand-ins: plain replacements for the ad services, which are not rebuilt here. Each call prints
// one line that says what it was asked to show or load.
using System;

/// <summary>
/// Stand-in for the banner and interstitial ads.
/// </summary>
public static class AdsManager
{
    public static void ShowBanner()
    {
        Console.WriteLine("ad: banner shown");
    }

    public static void ShowAdmobInterstitial()
    {
        Console.WriteLine("ad: AdMob interstitial shown");
    }

    public static void ShowHeyzapInterstitial()
    {
        Console.WriteLine("ad: Heyzap interstitial shown");
    }
}

/// <summary>
/// Stand-in for Leadbolt's ad controller.
/// </summary>
public static class AdController
{
    public const string TYPE_DISPLAY = "display";

    public static void initAdWithSectionId(string sectionId, string type)
    {
        Console.WriteLine("Leadbolt: init section " + sectionId + ", type " + type);
    }

    public static void loadAdToCache()
    {
        Console.WriteLine("Leadbolt: ad loaded to cache");
    }

    public static void loadAd()
    {
        Console.WriteLine("Leadbolt: ad loaded");
    }
}
