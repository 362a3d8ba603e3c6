/*
 * Unity component holding a gearbox's price, lifespan, final gear ratio and gearingProfile float
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyGearBox : MonoBehaviour
{
    public int Price;

    public float TotalLifeSpan;

    public float finalGearRatio;

    public List<float> gearingProfile;
}
