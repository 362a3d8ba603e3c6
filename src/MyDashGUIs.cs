/*
 * Drives one truck's dashboard from the shared input controller. Each frame, while this truck is
 * the active vehicle, Update switches the default display and the dash material textures whenever
 * the engine's running state differs from the display's active state, and on the first frame. It
 * then pushes gear, RPM, speed, fuel and temperature into whichever gauges are assigned. A
 * coroutine runs from OnEnable until OnDisable and copies the on-screen warning lamps to the dash
 * lamps. The controller is fetched in Awake, so its static instance must already be set by then.
 */
using UnityEngine;
using UnityEngine.UI;
using PELLANOR.VehiclePhysics2;
using System.Collections;
using PELLANOR.VehiclePhysics2.VehicleGUI;

public class MyDashGUIs : MonoBehaviour
{
    /// <summary>
    /// All gauge readings come through this controller; ThisVehicleScript is used only for the
    /// active-vehicle check and the engine's running state.
    /// </summary>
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

    /// <summary>
    /// Set in Start and cleared by the first Update that passes the active-vehicle check, so the
    /// display is synced once even if it already matches the engine.
    /// </summary>
    private bool FirstTime;

    private Coroutine warningLightsCoroutine;

    private void Awake()
    {
        myVehicleInputContScript = MyVehicleInputController.instance;
    }

    private void Start()
    {
        // The first Update shows the display as the engine stands.
        FirstTime = true;
    }

    private void Update()
    {
        // Only the dash of the truck being driven follows the controller.
        if (myVehicleInputContScript.GetReqdActiveVehicle(0) != ThisVehicleScript.transform)
        {
            return;
        }

        bool engineIsRunning = ThisVehicleScript.powertrain.engine.IsRunning;
        // DefaultDashDisplay.activeSelf serves as the record of the state last applied, so the
        // switch runs only on a change. For example, when the engine starts while the display is
        // off, EngineStarted runs once; on later frames activeSelf is true and matches, so nothing
        // runs.
        if (FirstTime || engineIsRunning != DefaultDashDisplay.activeSelf)
        {
            FirstTime = false;
            if (engineIsRunning)
            {
                EngineStarted();
            }
            else
            {
                EngineStopped();
            }
        }

        // Abs makes reversing show as a positive speed.
        float speed = Mathf.Abs(myVehicleInputContScript.GetCurrVehicleSpeed());
        // Every gauge is optional and unassigned ones are skipped, so a dash can use any mix of
        // analog, digital and splice gauges.
        if (digitalGearGauge) digitalGearGauge.stringValue = myVehicleInputContScript.GetCurrGearName();
        if (analogRpmGauge) analogRpmGauge.Value = myVehicleInputContScript.GetCurrEngineRPM();
        if (spliceRpmGauge) spliceRpmGauge.FillAmountPercentage = myVehicleInputContScript.GetCurrEngineRPMPercent();
        if (analogSpeedGauge) analogSpeedGauge.Value = speed;
        if (digitalSpeedGauge) digitalSpeedGauge.numericalValue = speed;
        // The analog and splice fuel gauges take a percentage, while the digital one shows the
        // fuel level itself.
        if (analogFuelGauge) analogFuelGauge.Value = myVehicleInputContScript.GetCurrFuelPercent();
        if (digitalFuelGauge) digitalFuelGauge.numericalValue = myVehicleInputContScript.GetCurrFuellevel();
        if (spliceFuelGauge) spliceFuelGauge.FillAmountPercentage = myVehicleInputContScript.GetCurrFuelPercent();
        if (analogEngineTempGauge) analogEngineTempGauge.Value = myVehicleInputContScript.GetCurrEngineTemp();
        if (digitalEngTempGauge) digitalEngTempGauge.numericalValue = myVehicleInputContScript.GetCurrEngineTemp();
        if (spliceEngTempGauge) spliceEngTempGauge.FillAmountPercentage = myVehicleInputContScript.GetCurrEngineTempPercent();
    }

    /// <summary>
    /// The display and the textures are always switched together, which keeps activeSelf a true
    /// record of both.
    /// </summary>
    private void EngineStarted()
    {
        DefaultDashDisplay.SetActive(true);
        currVFScript.ChangeDashGUIMatsTextures(true);
    }

    private void EngineStopped()
    {
        DefaultDashDisplay.SetActive(false);
        currVFScript.ChangeDashGUIMatsTextures(false);
    }

    private void OnEnable()
    {
        // The handle is kept so that OnDisable stops this run; each enable starts a fresh loop.
        warningLightsCoroutine = StartCoroutine(CheckWarningLights());
    }

    private void OnDisable()
    {
        StopCoroutine(warningLightsCoroutine);
    }

    private IEnumerator CheckWarningLights()
    {
        while (true)
        {
            // The dash's lamps follow the on-screen ones, and the temperature lamp takes the gauge's colour.
            if (myVehicleInputContScript.GetReqdActiveVehicle(0) == ThisVehicleScript.transform)
            {
                // Slot i reads the same slot of the controller's allOnScreenWarnLights, so that
                // array needs at least as many entries, in the same order.
                for (int i = 0; i < allDashWarnLights.Length; i++)
                {
                    allDashWarnLights[i].SetActive(myVehicleInputContScript.allOnScreenWarnLights[i].activeSelf);
                }
                HighEngTempLightImg.color = myVehicleInputContScript.GetEngineTempGuageColour();
            }
            // The loop never ends by itself; it goes on checking after each wait until OnDisable
            // stops it.
            yield return VForestConstants.GetMyWait(0.5f);
        }
    }
}
