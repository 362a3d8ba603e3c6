using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level environment: the gas left in the tank and its cost label.
/// </summary>
public class EnviorenmentalSettings : MonoBehaviour
{
    public Text gasCostText;

    public float TotalGasInTank;

    public float sunLightAtOffset;
}
