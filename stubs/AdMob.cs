// Stand-in for the AdMob ads plugin: there is no ad network here. It prints each call and serves
// blank ads: a banner created raises receivedAdEvent, an interstitial requested raises
// interstitialReceivedAdEvent.
using System;

public enum AdMobBanner { SmartBanner }

public enum AdMobLocation { BottomCenter }

public static class AdMob
{
    public static event Action receivedAdEvent;
    public static event Action<string> failedToReceiveAdEvent;
    public static event Action interstitialReceivedAdEvent;
    public static event Action<string> interstitialFailedToReceiveAdEvent;

    public static void init(string bannerUnitId, string tabletBannerUnitId) =>
        Console.WriteLine($"AdMob: init {bannerUnitId} {tabletBannerUnitId}");

    public static void requestInterstital(string interstitialUnitId, string tabletInterstitialUnitId)
    {
        Console.WriteLine($"AdMob: interstitial requested {interstitialUnitId} {tabletInterstitialUnitId}");
        interstitialReceivedAdEvent?.Invoke();
    }

    public static void displayInterstital() => Console.WriteLine("AdMob: interstitial shown");

    public static void createBanner(AdMobBanner type, AdMobLocation placement)
    {
        Console.WriteLine($"AdMob: banner {type} placed at {placement}");
        receivedAdEvent?.Invoke();
    }

    public static void destroyBanner() => Console.WriteLine("AdMob: banner removed");
}
