// Stand-in for the ConsoliAds ad SDK (an ad service, not rebuilt): every ad is ready, each show
// call prints what it shows, and a rewarded video is watched to the end at once.
using System;

namespace ConsoliDLL { }

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();

    public void ShowBanner(int sceneIndex)
    {
        Console.WriteLine("ConsoliAds: banner shown");
    }

    public void ShowInterstitial(int sceneIndex)
    {
        Console.WriteLine("ConsoliAds: interstitial shown");
    }

    public void ShowVideoAd(int sceneIndex)
    {
        Console.WriteLine("ConsoliAds: video ad shown");
    }

    public bool IsRewardedVideoAvailable(int sceneIndex)
    {
        return true;
    }

    public void ShowRewardedVideo(int sceneIndex, Action onCompleted)
    {
        Console.WriteLine("ConsoliAds: rewarded video watched");
        onCompleted();
    }
}
