using UnityEngine;

/// <summary>
/// On-screen steering wheel, one of the steering controls MyVehicleInputController selects.
/// </summary>
public class MySteeringWheel : MonoBehaviour
{
}
