using UnityEngine;

/// <summary>
/// A vehicle's extra lights, trailer and fuel covers, and whether it is in a job deal.
/// </summary>
public class JobVehiclesExtraSettings : MonoBehaviour
{
    [HideInInspector]
    public bool OwnedVehicleInJobDealStatus;

    public void DisableExtraLightsAndTrailerAndFuelCovers()
    {
    }

    public void SetOwnedVehicleInJobDealStatus(bool newStatus)
    {
        OwnedVehicleInJobDealStatus = newStatus;
    }
}
