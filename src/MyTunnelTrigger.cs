using UnityEngine;
using UnityEngine.Rendering.Universal;

/// <summary>
/// Inside a tunnel the shadows are drawn only near the vehicle; outside they are drawn as far as
/// before the vehicle entered.
/// </summary>
public class MyTunnelTrigger : MonoBehaviour
{
    int[] ShadowsDistanceValues = { 20, 35, 60, 85, 110 };     //as in the settings menu, the shortest for inside
    float shadowsDistanceOutside;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("PlayerVehicle"))
        {
            shadowsDistanceOutside = QualitySettings.shadowDistance;
            QualitySettings.shadowDistance = ShadowsDistanceValues[0];
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("PlayerVehicle"))
        {
            QualitySettings.shadowDistance = shadowsDistanceOutside;
        }
    }
}
