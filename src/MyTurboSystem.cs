using UnityEngine;

/// <summary>
/// Unity component holding a turbo's price, lifespan, default spool-up time and power-gain
/// multiplier.
/// </summary>
public class MyTurboSystem : MonoBehaviour
{
    public int Price;

    public float TotalLifeSpan;

    public float defaultTurboSpoolUpTime;

    public float defaultTurboPowerGainMultiplier;
}
