/*
 * Stand-in for the AppLovin SDK: the load calls make an interstitial or a rewarded video ready, a
 * show uses it up, prints one line and sends the SDK's events to the listener object's
 * onAppLovinEventReceived, the way the SDK messages the named Unity object.
 */
using UnityEngine;

public static class AppLovin
{
    static string listener;
    static bool interstitialLoaded, rewardedLoaded;

    public static void InitializeSdk() { }

    public static void SetUnityAdListener(string gameObjectName) { listener = gameObjectName; }

    public static void PreloadInterstitial() { interstitialLoaded = true; }

    public static bool HasPreloadedInterstitial() { return interstitialLoaded; }

    public static void ShowInterstitial()
    {
        if (!interstitialLoaded)
            return;
        interstitialLoaded = false;
        Debug.Log("[ad] AppLovin interstitial shown");
        Send("DISPLAYEDINTER");
        Send("HIDDENINTER");
    }

    public static void LoadRewardedInterstitial() { rewardedLoaded = true; }

    public static bool IsIncentInterstitialReady() { return rewardedLoaded; }

    public static void ShowRewardedInterstitial()
    {
        if (!rewardedLoaded)
            return;
        rewardedLoaded = false;
        Debug.Log("[ad] AppLovin rewarded video shown");
        Send("REWARDAPPROVEDINFO");
        Send("HIDDENREWARDED");
    }

    static void Send(string ev)
    {
        GameObject target = listener == null ? null : GameObject.Find(listener);
        if (target != null)
            target.SendMessage("onAppLovinEventReceived", ev);
    }
}
