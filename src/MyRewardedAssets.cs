using UnityEngine;

/// <summary>
/// Which way rewarded assets are given to the player.
/// </summary>
public class MyRewardedAssets : MonoBehaviour
{
    public static MyRewardedAssets instance;

    public enum RewardedOptions { DefaultReward, PlayerPrefkeyReward }

    public RewardedOptions ChosenRewardedOption;

    private void Awake()
    {
        instance = this;
    }
}
