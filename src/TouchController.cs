using UnityEngine;

/// <summary>
/// Touch driving controller: holds the vehicle the player currently controls (MyNewCityStartBarriers
/// reads its VehiclesManager).
/// </summary>
public class TouchController : MonoBehaviour
{
    public static TouchController Instance;

    public GameObject currentVehicle;

    private void Awake()
    {
        Instance = this;
    }
}
