using UnityEngine;

/// <summary>
/// Day and night curves of the scene object "_DynamicDayNightSystem", sampled by the hour of the
/// game day (RainManager reads them).
/// </summary>
public class DynamicDayAndNightSystem : MonoBehaviour
{
    public AnimationCurve lightIntensity;
    public AnimationCurve reflectionIntensityMultiplier;
}
