using UnityEngine;

/// <summary>
/// Besides moving the window, this exposes sound attenuation and low-pass values as public fields
/// that audio code can read.
/// </summary>
public class InteriorWindow : MonoBehaviour
{
    [SerializeField]
    private Transform MyWindow;

    [SerializeField]
    private float FullClosePos;

    [SerializeField]
    private float FullOpenPos;

    [SerializeField]
    private int AxisToMove;

    [SerializeField]
    private float TargetPos;

    private int WindowClosingTime;

    private float ReqdSpeed;

    private float TotalDist;

    /// <summary>
    /// Public so other scripts can read how far the window is open.
    /// </summary>
    public float WindowOpenPercentage;

    public float ReqdSoundAttenuation;

    private float ReqdSoundSpeed;

    public float ReqdLowPassFrequency;

    private float ReqdLowPassSpeed;

    private bool OpenTheWindow;

    private bool CloseTheWindow;

    private float BiggerValue;

    private float SmallerValue;

    private int Inverter;

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void MoveWindow()
    {
    }

    public void OpenWindow()
    {
    }

    public void CloseWindow()
    {
    }

    public void StopWindow()
    {
    }
}
