using UnityEngine;

/// <summary>
/// Runs the rewarded ads of the cash shop. currentlyRunningAdAction is -1 while no ad or purchase
/// is running.
/// </summary>
public class MyMonetizationManager : MonoBehaviour
{
    public static MyMonetizationManager instance;

    public int currentlyRunningAdAction = -1;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// MyIAPManager calls this from its own Awake, so the kept manager is the instance even when a
    /// scene's copy of it woke up later.
    /// </summary>
    public void ProceedFurtherWithAwake()
    {
        instance = this;
    }

    /// <summary>
    /// The cash shop's free cash ad; MyAdsManager hands the ended ad to MyIAPManager.RewardThePlayer
    /// (reward type 9, the ad action it marks), after which no ad is running.
    /// </summary>
    public void ShowRewardedAd()
    {
        MyGameManager.instance.myAdsMangScript.RequestingAd(9);

        currentlyRunningAdAction = -1;
    }
}
