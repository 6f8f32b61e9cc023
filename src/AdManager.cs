/// <summary>
/// Shows the game's full-screen ads: an interstitial between scenes, a video ad on back presses.
/// </summary>
public static class AdManager
{
    public static void Ads()
    {
        ConsoliAds.Instance.ShowInterstitial(0);
    }
    public static void VideoAds()
    {
        ConsoliAds.Instance.ShowVideoAd(0);
    }
}
