using UnityEngine;
using Xunit;

namespace Shop;

public class AdsTests : GameTest
{
    // The ads service as the app starts it: Start inits Tapdaq, checks the daily cap and loads the ads.
    static AdsManager Ads()
    {
        Tapdaq.AdManager.Reset();
        AdsManager ads = Make<AdsManager>();
        EngineHost.Run(1);
        return ads;
    }

    [Fact] // a rewarded ad rewards when it closes, counts toward the caps and is loaded again
    public void RewardedAdRewardsOnCloseCountsAndReloads()
    {
        AdsManager ads = Ads();
        int rewarded = 0;
        bool started = false;
        ads.ShowRewardedVideoAds(AdsId.moreTurns, () => rewarded++, null, () => started = true);
        Assert.True(started);
        RunSeconds(0.5f);
        Assert.Equal(1, rewarded);
        Assert.Equal(1, PlayerPrefs.GetInt("NUM_OF_TIME_SHOW_ADS_KEY"));
        Assert.Equal(1, ads.numOfTimeShowAdsInMatch3);
        Assert.True(ads.GetIsReady(AdsId.moreTurns));
    }

    [Fact] // a rewarded video that fails to show rewards on no later close; an interstitial's close is no rewarded view
    public void InterstitialCloseNeitherRewardsNorCounts()
    {
        AdsManager ads = Ads();
        int rewarded = 0;
        ads.ShowRewardedVideoAds(AdsId.moreTurns, () => rewarded++);
        Object.DestroyImmediate(GameObject.Find("TapdaqAd"));
        typeof(Tapdaq.TDCallbacks).GetMethod("RaiseError", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
            .Invoke(null, new object[] { new Tapdaq.TDAdEvent { adType = "REWARD_AD" } });
        GameConsts.IsReadyToShowVideoAds = true;
        ads.ShowFullScreen();
        RunSeconds(1f);
        Assert.False(GameConsts.IsReadyToShowVideoAds);
        Assert.Equal(0, rewarded);
        Assert.Equal(0, PlayerPrefs.GetInt("NUM_OF_TIME_SHOW_ADS_KEY"));
    }

    [Theory] // the daily cap of 12 holds until the saved next day comes; offline nothing is ready
    [InlineData(11, 1000, false, true)]
    [InlineData(12, 1000, false, false)]
    [InlineData(12, 0, false, true)]
    [InlineData(0, 1000, true, false)]
    public void DailyCapHoldsUntilTheNextDay(int shown, int nextDayIn, bool offline, bool ready)
    {
        PlayerPrefs.SetInt("NUM_OF_TIME_SHOW_ADS_KEY", shown);
        PlayerPrefs.SetInt("NEXT_TIME_AVAILABLE", GameUtils.getCurrentTimeSecondLocalTime() + nextDayIn);
        AdsManager ads = Ads();
        if (offline)
        {
            EngineHost.SetReachability(NetworkReachability.NotReachable);
        }
        Assert.Equal(ready, ads.GetIsReady(AdsId.moreTurns));
        Assert.Equal(nextDayIn == 0 ? 0 : shown, PlayerPrefs.GetInt("NUM_OF_TIME_SHOW_ADS_KEY"));
    }

    [Fact] // more-turns ads stop after three in a launch; the failure handler runs instead
    public void MoreTurnsAdsStopAfterThree()
    {
        AdsManager ads = Ads();
        int rewarded = 0;
        bool failed = false;
        for (int i = 0; i < 4; i++)
        {
            ads.ShowRewardedVideoAds(AdsId.moreTurns, () => rewarded++, () => failed = true);
            RunSeconds(0.5f);
        }
        Assert.Equal(3, rewarded);
        Assert.True(failed);
    }

    [Fact] // the cross-promo banner rotates 1, 2, 0 across launches; a click opens the game last shown
    public void CrossPromoRotatesAndOpensTheShownGame()
    {
        AdsManager ads = Ads();
        Sprite[] banners = { new Sprite(), new Sprite(), new Sprite() };
        ads.CrossPromoBanner = new System.Collections.Generic.List<Sprite>(banners);
        Assert.Same(banners[1], ads.GetCrossPromotion());
        Assert.Same(banners[2], ads.GetCrossPromotion());
        ads.ClickCrossPromotion();
        Assert.Same(banners[0], ads.GetCrossPromotion());
        Assert.Equal(0, PlayerPrefs.GetInt("LastCrossPromoBanner"));
        Assert.EndsWith("solitaire", Application.openedURLs[0]);
    }
}
