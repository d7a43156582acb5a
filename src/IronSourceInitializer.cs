/*
 * Connects the scene to the IronSource ad SDK: Start subscribes to the reward event and
 * initializes the agent, showRewardedVideo plays an ad only when one is ready, and each reward
 * adds resources through stats.
 */
using UnityEngine;
public class IronSourceInitializer : MonoBehaviour
{
    public Stats stats;
    void Start ()
    {
        // The handler is added on every Start and removed when this component is destroyed.
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSource.Agent.setUserId (string.Empty);
        IronSource.Agent.init ("YOUR_IRONSOURCE_APP_KEY");
    }
    void Update ()
    {
    }
    void OnDestroy ()
    {
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
    }
    void OnApplicationPause(bool isPaused) {       
        // Passes each pause and resume on to the SDK.
        IronSource.Agent.onApplicationPause(isPaused);
    }

    public void showRewardedVideo ()
    {
        if (IronSource.Agent.isRewardedVideoAvailable ()) {

            IronSource.Agent.showRewardedVideo ();
            Debug.Log ("Rewarded Video Available...Now Showing...");
        } else {
            Debug.Log ("Rewarded Video Not Available...");
        }
    }

    //Rewarded Video
    void RewardedVideoAdRewardedEvent (IronSourcePlacement placement)
    {
        // stats is used without a null check, so it must be assigned before any reward fires.
        stats.AddResources (0, 0, 2, 0, 0, 0, 0);

        Debug.Log ("Video Ad Complete User should be Rewarded...");
    }
}
