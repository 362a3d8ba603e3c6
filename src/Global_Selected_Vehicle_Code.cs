using UnityEngine;

/// <summary>
/// On the players' vehicles parent (tag "Truck_Players_Parent"): index of the second vehicle.
/// </summary>
public class Global_Selected_Vehicle_Code : MonoBehaviour
{
    public int _Second_Vehicle_index;
}
