// Stand-in for the IronSource ad SDK: an ad service is not rebuilt. After init a rewarded video is
// available, and showing it raises the rewarded event at once; before init none is available.
using System;

public class IronSourcePlacement
{
}

public static class IronSourceEvents
{
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;

    internal static void RewardedVideoAdRewarded(IronSourcePlacement placement)
    {
        if (onRewardedVideoAdRewardedEvent != null)
            onRewardedVideoAdRewardedEvent(placement);
    }
}

public class IronSource
{
    public static IronSource Agent = new IronSource();
    bool initialized;

    public void setUserId(string userId)
    {
    }

    public void init(string appKey)
    {
        initialized = true;
    }

    public void onApplicationPause(bool isPaused)
    {
    }

    public bool isRewardedVideoAvailable()
    {
        return initialized;
    }

    public void showRewardedVideo()
    {
        if (initialized)
            IronSourceEvents.RewardedVideoAdRewarded(new IronSourcePlacement());
    }
}
