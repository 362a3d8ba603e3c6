using UnityEngine;

/// <summary>
/// Highway map touch controller; slows the vehicle down at a toll station.
/// </summary>
public class TountchController_InGameInUseForHighwayMap : MonoBehaviour
{
    public static TountchController_InGameInUseForHighwayMap instance;

    private void Awake()
    {
        instance = this;
    }

    public void TollStationVelocityReduction()
    {
    }
}
