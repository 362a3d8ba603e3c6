using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu of one city on the jobs map.
/// </summary>
public class CityMenu : MonoBehaviour
{
    public void SelectThisJob(Button jobTicketButton, bool newStatus)
    {
    }
}
