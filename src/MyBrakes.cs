/*
 * Unity component holding Inspector-set brake values: price, total lifespan and maximum torque.
 */
using UnityEngine;

public class MyBrakes : MonoBehaviour
{
    public int Price;

    public float TotalLifeSpan;

    public float maxTorque;
}
