using UnityEngine;

/// <summary>
/// Selection options of one vehicle in the garage scene.
/// </summary>
public class OneVehicleSelectionOptions : MonoBehaviour
{
    public int reqTruckTypeForLinkedTrailersIndex;
}
