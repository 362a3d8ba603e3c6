using UnityEngine;

/// <summary>
/// Inspector-set part data: integer price, float lifespan and maximum torque.
/// </summary>
public class MyBrakes : MyVehiclePart
{
    public float maxTorque;
}
