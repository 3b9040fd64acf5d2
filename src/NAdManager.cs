using System;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

/// <summary>
/// Shows the AdMob banner and interstitial, both skipped once ads were removed, and Unity's
/// rewarded video, whose reward is given only when the video was watched to its end.
/// </summary>
public class NAdManager : MonoBehaviour
{
    public static NAdManager Instance;
    public string bannerId;
    public string interstitialId;
    public string rewardedPlacement = "rewardedVideo";

    void Awake()
    {
        Instance = this;
    }

    public void ShowAdmobBanner()
    {
        if (IAPController.Singleton.isRemoveAds)
        {
            return;
        }
        BannerView bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowAds()
    {
        if (IAPController.Singleton.isRemoveAds)
        {
            return;
        }
        InterstitialAd interstitial = new InterstitialAd(interstitialId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    public void ShowAdRewardUnity(Action callBack)
    {
        Advertisement.Show(rewardedPlacement, new ShowOptions
        {
            resultCallback = result =>
            {
                if (result == ShowResult.Finished)
                {
                    callBack();
                }
            }
        });
    }
}
