using UnityEngine;

/// <summary>
/// Player's vehicle lists in the customization scene.
/// </summary>
public class PlayersMainController : MonoBehaviour
{
    public static PlayersMainController Instance;

    void Awake()
    {
        Instance = this;
    }

    public void RefreshUsedVehicles()
    {
    }
}
