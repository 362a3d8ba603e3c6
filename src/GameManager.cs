using UnityEngine;

/// <summary>
/// Customization-scene state: the vehicle slots and which one is being upgraded.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public VehicleUpgradeScreen VehicleUpgradeScreenScript;

    void Awake()
    {
        Instance = this;
    }

    [System.Serializable]
    public class VehicleUpgradeScreen
    {
        public PlayerVehicleSlot[] playerVehicleSlots;
        public int VehicleToBeUpgraded;
    }

    [System.Serializable]
    public class PlayerVehicleSlot
    {
        public Transform slotsAssetManageParent;
    }
}
