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
        // A full run, closed to open or back, takes WindowClosingTime seconds.
        WindowClosingTime = 2;
        TotalDist = Mathf.Abs(FullOpenPos - FullClosePos);
        ReqdSpeed = TotalDist / WindowClosingTime;
        BiggerValue = Mathf.Max(FullOpenPos, FullClosePos);
        SmallerValue = Mathf.Min(FullOpenPos, FullClosePos);
        // 1 when the window opens toward the bigger value on its axis, -1 toward the smaller.
        Inverter = FullOpenPos > FullClosePos ? 1 : -1;
    }

    private void Update()
    {
        if (OpenTheWindow || CloseTheWindow)
        {
            MoveWindow();
        }
    }

    /// <summary>
    /// A step toward TargetPos; at it the window stops.
    /// </summary>
    private void MoveWindow()
    {
        Vector3 windowPos = MyWindow.localPosition;
        windowPos[AxisToMove] = Mathf.Clamp(Mathf.MoveTowards(windowPos[AxisToMove], TargetPos, ReqdSpeed * Time.deltaTime), SmallerValue, BiggerValue);
        MyWindow.localPosition = windowPos;

        // 0 closed to 1 fully open: outside sounds come in from -20 dB to full, and their low
        // pass opens from 5000 Hz to 22000 Hz.
        WindowOpenPercentage = (windowPos[AxisToMove] - FullClosePos) * Inverter / TotalDist;
        ReqdSoundAttenuation = Mathf.Lerp(-20f, 0f, WindowOpenPercentage);
        ReqdLowPassFrequency = Mathf.Lerp(5000f, 22000f, WindowOpenPercentage);

        if (windowPos[AxisToMove] == TargetPos)
        {
            StopWindow();
        }
    }

    public void OpenWindow()
    {
        OpenTheWindow = true;
        CloseTheWindow = false;
        TargetPos = FullOpenPos;
    }

    public void CloseWindow()
    {
        OpenTheWindow = false;
        CloseTheWindow = true;
        TargetPos = FullClosePos;
    }

    public void StopWindow()
    {
        OpenTheWindow = false;
        CloseTheWindow = false;
    }
}
