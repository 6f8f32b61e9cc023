using UnityEngine;

/// <summary>
/// Rewarded video buttons. Each shows the rewarded video and, once it is watched, raises its event
/// for the managers of the loaded scene.
/// </summary>
public class RewardedVideoHelper : MonoBehaviour
{
    public delegate void RewardEvent();
    public static event RewardEvent onRewardCoinsEvent, onClearLevel, onRewardHealth, onRewardExtraTime;
    public static int rewardedVideoAd = 0;

    public void RewardCoins()
    {
        ConsoliAds.Instance.ShowRewardedVideo(rewardedVideoAd, () => { if (onRewardCoinsEvent != null) onRewardCoinsEvent(); });
    }
    public void ClearLevel()
    {
        ConsoliAds.Instance.ShowRewardedVideo(rewardedVideoAd, () => { if (onClearLevel != null) onClearLevel(); });
    }
    public void RewardHealth()
    {
        ConsoliAds.Instance.ShowRewardedVideo(rewardedVideoAd, () => { if (onRewardHealth != null) onRewardHealth(); });
    }
    public void RewardExtraTime()
    {
        ConsoliAds.Instance.ShowRewardedVideo(rewardedVideoAd, () => { if (onRewardExtraTime != null) onRewardExtraTime(); });
    }
}
