// Stand-in for the ads service that the game calls (banner, interstitial and rewarded-video ads).
// Ads are not rebuilt here: it shows none, and keeps and prints what it was asked. No rewarded
// video is ready unless a test's own call makes one ready.
using System;

public class AdsManager
{
    public static AdsManager Instance = new AdsManager();

    public bool bannerShown, topBannerHidden, videoReady;
    public int interstitials, rewardedVideos, levelQuits;

    void Asked(string what)
    {
        Console.WriteLine("ads: " + what);
    }

    public void showBanner()
    {
        bannerShown = true;
        Asked("banner shown");
    }

    public void HideBannner()
    {
        bannerShown = false;
        Asked("banner hidden");
    }

    public void HideBannnerTop()
    {
        topBannerHidden = true;
        Asked("top banner hidden");
    }

    public void ShowInterstitial()
    {
        interstitials++;
        Asked("interstitial");
    }

    public void ShowRewardedUnityADS()
    {
        rewardedVideos++;
        Asked("rewarded video");
    }

    public bool isRewardeVideoReady()
    {
        return videoReady;
    }

    public void levelQuit()
    {
        levelQuits++;
        Asked("level quit");
    }
}
