using UnityEngine;

/// <summary>
/// Inspector-set part data: integer price, float lifespan and starter torque.
/// </summary>
public class MyBattery : MyVehiclePart
{
    public float starterTorque;
}
