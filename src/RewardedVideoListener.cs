using UnityEngine;

public class RewardedVideoListener : MonoBehaviour {

    public static RewardedVideoListener Instance;

    public IronSourceInitializer ironSourceInitializer;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void ShowAd()
    {
        ironSourceInitializer.showRewardedVideo();
    }
}
