using UnityEngine;

/// <summary>
/// A vehicle's extra lights, trailer and fuel covers, and whether it is in a job deal.
/// </summary>
public class JobVehiclesExtraSettings : MonoBehaviour
{
    [HideInInspector]
    public bool OwnedVehicleInJobDealStatus;

    public GameObject[] extraLightsAndTrailerAndFuelCovers;

    public void DisableExtraLightsAndTrailerAndFuelCovers()
    {
        foreach (GameObject extraObj in extraLightsAndTrailerAndFuelCovers)
        {
            extraObj.SetActive(false);
        }
    }

    public void SetOwnedVehicleInJobDealStatus(bool newStatus)
    {
        OwnedVehicleInJobDealStatus = newStatus;
    }
}
