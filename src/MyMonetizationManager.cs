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

    public void ProceedFurtherWithAwake()
    {
    }

    public void ShowRewardedAd()
    {
    }
}
