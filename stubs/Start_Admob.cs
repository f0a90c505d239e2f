// Stand-in for the ad service: says whether a reward video is loaded and, when one is shown, grants
// the reward as the service's callback would.
using UnityEngine;

public class Start_Admob
{
    public static Start_Admob Instance { get; } = new Start_Admob();
    public bool reward_video_is_loaded = true;

    public bool RewardVideoIsLoaded() => reward_video_is_loaded;

    public void ShowRewardVideo()
    {
        Debug.Log("Ads: reward video shown");
        ScoreController.instance.GiveRewardToPlayer();
    }
}
