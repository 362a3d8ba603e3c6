using UnityEngine;
using UnityEngine.Rendering.Universal;

public class MyTunnelTrigger : MonoBehaviour
{
    int[] ShadowsDistanceValues;
}
