using UnityEngine;
using UnityEngine.UI;
using PELLANOR.VehiclePhysics2;
using System.Collections;
using PELLANOR.VehiclePhysics2.VehicleGUI;

/// <summary>
/// Gauge fields are optional. Only the gauge kinds this dashboard has are assigned, and the rest
/// stay null.
/// </summary>
public class MyDashGUIs : MonoBehaviour
{
    private MyVehicleInputController myVehicleInputContScript;

    [SerializeField]
    private VehicleController ThisVehicleScript;

    [SerializeField]
    private MyVehicleFunctions currVFScript;

    [SerializeField]
    private GameObject DefaultDashDisplay;

    [SerializeField]
    private GameObject[] allDashWarnLights;

    [SerializeField]
    private Image HighEngTempLightImg;

    [SerializeField]
    private DigitalGauge digitalGearGauge;

    [Header(" Guages - Assign Only The Ones Using In All Below")]
    [SerializeField]
    private AnalogGauge analogRpmGauge;

    [SerializeField]
    private MySpliceGuage spliceRpmGauge;

    [Header(" Speed Guages")]
    [SerializeField]
    private AnalogGauge analogSpeedGauge;

    [SerializeField]
    private DigitalGauge digitalSpeedGauge;

    [Header(" Fuel Guages")]
    [SerializeField]
    private AnalogGauge analogFuelGauge;

    [SerializeField]
    private DigitalGauge digitalFuelGauge;

    [SerializeField]
    private MySpliceGuage spliceFuelGauge;

    [Header(" Engine Temp Guages")]
    [SerializeField]
    private AnalogGauge analogEngineTempGauge;

    [SerializeField]
    private DigitalGauge digitalEngTempGauge;

    [SerializeField]
    private MySpliceGuage spliceEngTempGauge;

    [Header(" Battery Guages")]
    [SerializeField]
    private AnalogGauge AnalogBatteryGauge;

    private bool FirstTime;

    /// <summary>
    /// Disabling only this component does not stop a running coroutine, so the handle is kept to
    /// stop it explicitly.
    /// </summary>
    private Coroutine warningLightsCoroutine;

    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void EngineStarted()
    {
    }

    private void EngineStopped()
    {
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private IEnumerator CheckWarningLights()
    {
        return null;
    }
}
