// Stand-in for the Supersonic rewarded-video SDK. A plain local stand-in (no network, no ads):
// init succeeds, there is never a video to show, and nothing is credited on its own.
using System;
using System.Collections.Generic;

public static class Supersonic
{
    public static void init() { }

    public static void initRewardedVideo(string appKey, string userId)
    {
        SupersonicEvents.RaiseInitSuccess();
    }

    public static void showRewardedVideo()
    {
        SupersonicEvents.RaiseShowFail("no video");
    }
}

public static class SupersonicEvents
{
    public static event Action<Dictionary<string, object>> onRVInitSuccessEvent;
    public static event Action<string> onRVInitFailEvent;
    public static event Action onRVNoMoreOffersEvent;
    public static event Action<int> onRVAdCreditedEvent;
    public static event Action onRVDidCloseEvent;
    public static event Action<string> onRVShowFailEvent;
    public static event Action onRVWillOpenEvent;

    internal static void RaiseInitSuccess() { if (onRVInitSuccessEvent != null) onRVInitSuccessEvent(new Dictionary<string, object>()); }
    internal static void RaiseShowFail(string description) { if (onRVShowFailEvent != null) onRVShowFailEvent(description); }

    // For tests only: the game never calls this, so no video is credited on its own.
    public static void RaiseAdCredited(int amount)
    {
        if (onRVAdCreditedEvent != null) onRVAdCreditedEvent(amount);
    }
}
