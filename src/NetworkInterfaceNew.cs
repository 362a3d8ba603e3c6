using UnityEngine;

/// <summary>
/// Online side of the job menus: server (community) jobs and the job taken from the cloud menu.
/// </summary>
public class NetworkInterfaceNew : MonoBehaviour
{
    public static NetworkInterfaceNew OnlineInstance;

    public int[] requiredTrucksForHighWayEnd;

    public GameObject activeCommunityServerJobRef;

    public bool isNowWorkingJumbleJobs;

    private void Awake()
    {
        OnlineInstance = this;
    }

    public void AssignSelectedJobSeqWhileTakingJob(int[] selectedJobSeq)
    {
    }
}
