using UnityEngine;

/// <summary>
/// Light scattering effects; RainManager plays a fog scatter where a thunder strikes.
/// </summary>
public class BetterScatters : MonoBehaviour
{
    public static BetterScatters instance;

    [SerializeField]
    private ParticleSystem fogScatterParticles;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The fog scatter is played at the given point, spread as wide as its intensity.
    /// </summary>
    public void PlayFogScatter(Vector3 scatterPos, float scatterIntensity)
    {
        fogScatterParticles.transform.position = scatterPos;
        fogScatterParticles.transform.localScale = Vector3.one * scatterIntensity;
        fogScatterParticles.Play();
    }
}
