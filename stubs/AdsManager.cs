// Stand-in for the ad service. No ad is shown: a placement is logged, the banner is only marked
// shown, and a rewarded video credits at once.
using System;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public enum AdPlacement { MainMenu, Banner, RewardUnlockCar1, RewardProtection }

    public static event Action<int> OnAdCredited;

    public bool bannerShown;

    public void ShowAd(AdPlacement placement)
    {
        Debug.Log("Ad: " + placement);
        if (placement == AdPlacement.Banner) bannerShown = true;
        if (placement.ToString().StartsWith("Reward") && OnAdCredited != null) OnAdCredited(1);
    }

    public void HideBannerAd() { bannerShown = false; }
}
