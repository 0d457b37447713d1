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

    public static void ShowInterstitial() { Show(ref interstitialLoaded, "interstitial", "DISPLAYEDINTER", "HIDDENINTER"); }

    public static void LoadRewardedInterstitial() { rewardedLoaded = true; }

    public static bool IsIncentInterstitialReady() { return rewardedLoaded; }

    public static void ShowRewardedInterstitial() { Show(ref rewardedLoaded, "rewarded video", "REWARDAPPROVEDINFO", "HIDDENREWARDED"); }

    static void Show(ref bool loaded, string kind, params string[] events)
    {
        if (!loaded)
            return;
        loaded = false;
        Debug.Log("[ad] AppLovin " + kind + " shown");
        foreach (string ev in events)
            Send(ev);
    }

    static void Send(string ev)
    {
        GameObject target = listener == null ? null : GameObject.Find(listener);
        if (target != null)
            target.SendMessage("onAppLovinEventReceived", ev);
    }
}
