/*
 * Unity component holding Inspector-set battery values: price, total lifespan and starter torque.
 */
using UnityEngine;

public class MyBattery : MonoBehaviour
{
    public int Price;

    public float TotalLifeSpan;

    public float starterTorque;
}
