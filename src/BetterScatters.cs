using UnityEngine;

/// <summary>
/// Light scattering effects; RainManager plays a fog scatter where a thunder strikes.
/// </summary>
public class BetterScatters : MonoBehaviour
{
    public static BetterScatters instance;

    private void Awake()
    {
        instance = this;
    }

    public void PlayFogScatter(Vector3 scatterPos, float scatterIntensity)
    {
    }
}
