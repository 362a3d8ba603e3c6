using UnityEngine;

/// <summary>
/// One button of the owned-vehicles list; its content's children are the name text and the icons.
/// </summary>
public class MyOwnedVehicleButton : MonoBehaviour
{
    public GameObject buttonContent;
}
