using UnityEngine;

/// <summary>
/// A part of a vehicle sold in the parts shop: its price, and the mileage it lasts.
/// </summary>
public class MyVehiclePart : MonoBehaviour
{
    public int Price;

    public float TotalLifeSpan;
}
