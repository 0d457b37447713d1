/*
 * Checks ad behaviour through the "[ad]" lines that the ad calls print to the captured console. It
 * covers blocks kept across relaunches, interstitial rotation and spacing, rewarded callbacks and
 * quitting on close.
 */
using System;
using UnityEngine;
using Xunit;

// The ads.
public class AdsTests : SceneTest {
    AdsManager ads { get { return AdsManager.Instance; } }

    /// <summary>
    /// Returns what was printed since the previous call and empties the buffer, so each check sees
    /// only the output of the latest steps.
    /// </summary>
    string Shown() {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    [Fact]
    public void DisabledAdsStayAwayForTheirPeriodAcrossStarts() {
        Assert.Contains("[ad] AdMob banner shown at Bottom", Shown());
        Click(() => ads.DisableAds(AdsManager.AdType.Banner, AdsManager.PeriodType.Day));
        Click(() => ads.DisableAds(AdsManager.AdType.Interstitial, AdsManager.PeriodType.Session));
        Assert.Contains("[ad] AdMob banner hidden", Shown());
        ads.ShowInterstitial();
        Assert.DoesNotContain("[ad]", Shown());
        // The saved time lies a day ahead, and the lower bound allows for the time spent before
        // this check.
        Assert.InRange((DateTime.Parse(PlayerPrefs.GetString("AdsManager_DisableAd_Time_Banner")) - DateTime.Now).TotalHours, 23.9, 24);

        // Launch keeps PlayerPrefs, like a restart does, so the day block still holds while the
        // session block has ended.
        Launch();
        Assert.DoesNotContain("banner", Shown());
        ads.ShowInterstitial(); // disabled for the last session only
        Assert.Contains("[ad] AppLovin interstitial shown", Shown());

        Click(() => ads.DisableAds(AdsManager.AdType.Interstitial, AdsManager.PeriodType.Week));
        Launch();
        ads.ShowInterstitial();
        Assert.DoesNotContain("[ad]", Shown());
        Click(() => ads.EnabledAds(AdsManager.AdType.Interstitial));
        ads.ShowInterstitial();
        Assert.Contains("[ad] AppLovin interstitial shown", Shown());
    }

    [Fact]
    public void InterstitialsTakeTurnsAtMostOnceInTwoSeconds() {
        Shown();
        // Null means the fourth pass shows no ad, and the fifth starts the turn again.
        string[] expected = { "AppLovin interstitial", "Unity Ads video", "AdMob interstitial", null, "AppLovin interstitial" };
        foreach(string ad in expected) {
            ads.ShowInterstitial();
            ads.ShowInterstitial(); // within 2 s: nothing
            string shown = Shown();
            // Two pieces after splitting on the marker mean exactly one ad line.
            Assert.True(ad == null ? !shown.Contains("[ad]") : shown.Split("[ad]").Length == 2 && shown.Contains(ad), shown);
            // 2.1 s is 63 frames, just past the two-second spacing.
            Seconds(2.1f);
        }
    }

    [Fact]
    public void RewardedVideoCallsBackWhenItFinishesAndIsReloaded() {
        int calls = 0;
        Shown();
        ads.ShowRewardedVideo(() => calls++);
        ads.ShowRewardedVideo(() => calls++);
        Assert.Equal(2, calls);
        Assert.Equal(2, Shown().Split("[ad] AppLovin rewarded video shown").Length - 1);
    }

    [Fact]
    public void WithExitAdsTheGameQuitsWhenAnAdCloses() {
        bool quit = false;
        Action onQuit = () => quit = true;
        // Removed in finally so that a failed check leaves no handler attached.
        Application.quitting += onQuit;
        try {
            ads.exitAds = true;
            ads.ShowInterstitial(); // AppLovin's close event doesn't quit
            Assert.False(quit);
            Seconds(2.1f);
            ads.ShowInterstitial();
            Assert.True(quit);
        } finally {
            Application.quitting -= onQuit;
        }
    }
}
