/*
 * Unity component holding an engine part's Inspector-set values: price, total lifespan, default
 * maximum power and two groups of audio clips, each group under its own Inspector header.
 */
using UnityEngine;

public class MyEngine : MonoBehaviour
{
    public int Price;

    public float TotalLifeSpan;

    [Header("Clips For PELLANOR Script :")]
    public float defaultMaxPower;

    public AudioClip engineStartClip;

    public AudioClip engineStopClip;

    public AudioClip turboFlutterClip;

    public AudioClip engineBrakeClip;

    [Header("Clips For RES2 Script :")]
    public AudioClip engineIdleClip;

    public AudioClip engineLowRPMClip;

    public AudioClip engineMedRPMClip;

    public AudioClip engineHighRPMClip;

    public AudioClip engineRevLimiterClip;
}
