using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PELLANOR.VehiclePhysics2;

public class MyNewCityStartBarriers : MonoBehaviour
{
    #region Assigned Via Inspector ...

    //ADDED FOR THIS ScriptS FUNCTIONALITY ...     to be explained in this region ...
    public enum ThisPointType
    {
        WeightStation_NoBarriers,
        TollStation_GotBarriers
    }
    public ThisPointType thisPointType;
    //to show some message of loading? as player is not driving truck at truck parking area?
    [SerializeField]
    private GameObject loadingMsg;          //either used in tollStation or weightStation
    
    [SerializeField]
    private int nextSceneToLoad;            //to load new scene ...

    #region Next Scene Spawn Position ...
    [SerializeField]
    private Transform newSceneToLoadPosRotPoint;
    #endregion Next Scene Spawn Position ...

    #endregion Assigned Via Inspector ...

    #region Local Variables ...

    [SerializeField]
    private Transform ThisDoorOrBarrier;

    public enum OperationAxiss
    {
        X,
        Y,
        Z
    }
    public OperationAxiss operationAxis;
    private int selectedOperationAxis;      //this is actually used instead of enum ... x=0, y=1, z=2 ...
    
    [SerializeField]
    private float DoorOperateDuration;      //set to 2 seconds for both opening and closing ...
    private float ReqdDoorOperateSpeed;     //TotalNeedToOpen/DoorOperateDuration
    
    [Tooltip("Set fullyOpenAxisValue to 90 [TollStation] & 180 [WeightStation]")]
    [SerializeField]
    private float fullyOpenAxisValue;
    
    [Tooltip("Set fullyCloseAxisValue to 0 in all cases")]
    [SerializeField]
    private float fullyCloseAxisValue;

    private float minValueForClampUse;
    private float maxValueForClampUse;

    private Coroutine myBarrierCoroutine;       //to chk if earlier coroutine is still running and stop it, before starting new one ...


    //These operations will only be done, when little more than truck's usual speed ...
    private int VehiclesCount;
    [SerializeField]
    private GameObject stopVehicleMsg;
    private Coroutine myStopCoroutine;
    #endregion Local Variables ...

    #region Barriers Operation ...
    private void Awake()
    {
        selectedOperationAxis = (int)operationAxis;     //the opening below takes its first step now, before Start ...
        if (thisPointType == ThisPointType.WeightStation_NoBarriers && ThisDoorOrBarrier != null)
        {
            OpenBarrierForStart();
        }
    }

    /// <summary>
    /// Fn called when non-vehicle player starts game in new city, as barriers are shown as closed in beginning ... so opening its barriers ...
    /// </summary>
    private void OpenBarrierForStart()
    {
        StartCoroutine(RotateThisDoorOrBarrier(fullyOpenAxisValue));
    }

    private void Start()
    {
        selectedOperationAxis = new int();
        selectedOperationAxis = (int)operationAxis;
        ReqdDoorOperateSpeed = (fullyOpenAxisValue - fullyCloseAxisValue) / DoorOperateDuration;
    }

    IEnumerator CloseBarrierForStart()
    {
        yield return new WaitForSeconds(1f);
        StartCoroutine(RotateThisDoorOrBarrier(fullyCloseAxisValue));
    }
    #endregion Barriers Operation ...

    #region ALL ABOUT TRUCK'S ENTRY IN END TRIGGER ...

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("PlayerVehicle"))      //need to verify it actually has vehController ...
        {
            
            VehicleController activeTruckScript = other.GetComponent<VehicleController>();
            if (activeTruckScript != null)
            {
                if (MyReferencesManager.instance.AssigningReferences.LocalcamerasAt3ndPerson)
                {
                    VehiclesManager vehicleMangScript =
                        TouchController.Instance.currentVehicle.
                        GetComponent<VehiclesManager>();

                    #region If Player Drove Truck ON ...
                    if (vehicleMangScript.vehicleOnAndRunning)
                    {
                        if (thisPointType == ThisPointType.WeightStation_NoBarriers)
                        {
                            //Only at HIGHWAY TOLLSTATIONS AND WEIGHT STATIONS, PLAY LOADING SCREEN ...
                            //this initiates new scene loading process ...
                            StartCoroutine(LoadNewScene(activeTruckScript));            //sending truck to save its data to playerpref ...
                        }
                        else if (thisPointType == ThisPointType.TollStation_GotBarriers)
                        {
                            //Only at HIGHWAY TOLLSTATIONS AND WEIGHT STATIONS, PLAY LOADING SCREEN ...
                            //this initiates new scene loading process ...

                            //Ops at tollStations done only if rigidbody velocity magnitude is more than 1f
                            if (activeTruckScript.Speed > 1f)
                            {
                                VehicleController truckController =
                                    MyReferencesManager.instance.ThisVehicleController;

                                VehiclesCount =
                                    truckController.GetComponent<SettingVehicleCountIntegrated>().VehiclesCount;

                                if (myStopCoroutine != null)
                                {
                                    StopCoroutine(myStopCoroutine);
                                }
                                myStopCoroutine = StartCoroutine(CheckIfVehicleStopped());
                            }
                        }
                    }
                    #endregion If Player Drove Truck ON ... 

                    #region If Player Didnt Drove Truck ON ...
                    else if (!vehicleMangScript.vehicleOnAndRunningButNotBecauseof3DTouchStick)
                    {
                        if (thisPointType == ThisPointType.WeightStation_NoBarriers)
                        {
                            StartCoroutine(LoadNewScene(activeTruckScript));            //sending truck to save its data to playerpref ...
                        }
                    }
                    #endregion If Player Didnt Drove Truck ON ...

                    #region Troubleshooting ... COMMENTED IN PUBLISHED BUILD ...
#if UNITY_EDITOR
                    //just for trouble shooting ...
                    else
                    {
                          Debug.Log("1..great! but entered and not passed any if condition, hope it was intended!!");
                    }
                    //just for trouble shooting ...
#endif
                    #endregion Troubleshooting ... COMMENTED IN PUBLISHED BUILD ...

                }
            }
        }
    }

    /// <summary>
    /// Fn to chk if truck speed is zero and load loading screen ...
    /// </summary>
    /// <returns></returns>
    IEnumerator CheckIfVehicleStopped()
    {
        float count;
        if (VehiclesCount > 5)      //for getting only one traffic car, besides player...
        {
            count = 50f;            //to test, set to 0.5 ...
        }
        else
        {
            count = 350f;
        }
        while (count > 0f)
        {
            VehicleController truckController =
                            MyReferencesManager.instance.ThisVehicleController;
            if (truckController.Speed <= 0.1f)
            {
                VehicleController newActiveTruckScript;
                //added these too as when tollstation hit at higher speed than 30 kmph, when driving car or even truck, 1st one
                //was found in highway mesh, truck, but not found in new Scene, car ...
                if (MyReferencesManager.instance.AssigningReferences.drivingTruck)
                {
                    newActiveTruckScript = MyReferencesManager.instance.TruckController;
                    if (newActiveTruckScript != null)
                    {
                        yield return StartCoroutine(LoadNewScene(newActiveTruckScript));
                        break;
                    }
                }
                if (MyReferencesManager.instance.AssigningReferences.drivingCar)
                {
                    newActiveTruckScript = MyReferencesManager.instance.CarController;
                    if (newActiveTruckScript != null)
                    {
                        yield return StartCoroutine(LoadNewScene(newActiveTruckScript));
                        break;
                    }
                }
            }
            count--;
            yield return null;
        }
    }

    /// <summary>
    /// Fn to show loading screen and yield until it gets completed, which calls Fn to load scene ...
    /// </summary>
    /// <param name="activeTruckScript">sending truck to save its data to playerpref</param>
    /// <returns></returns>
    IEnumerator LoadNewScene(VehicleController activeTruckScript)
    {
        if (thisPointType == ThisPointType.WeightStation_NoBarriers)
        {
            if(ThisDoorOrBarrier != null)
            {
                yield return StartCoroutine(RotateThisDoorOrBarrier(fullyOpenAxisValue));
            }
        }
        else if (thisPointType == ThisPointType.TollStation_GotBarriers)
        {
            NewCitySoundTriggers.instance.BackSoundStepPlayed = false;      //to play again on scene load as back sound ... while being at tollstation ...
            TountchController_InGameInUseForHighwayMap.instance.TollStationVelocityReduction();
        }
        if (loadingMsg != null)
        {
            yield return StartCoroutine(loadingMsg.WaitForThisLoadingScreenOps(nextSceneToLoad, true));      //equipment point to next scene ...
        }
        //SaveTruckData here ...
        if (MyReferencesManager.instance.AssigningReferences.saveInfoAtStartPoints)
        {
            yield return StartCoroutine(activeTruckScript.SaveTruckLastDataAndStatus());
        }
    }


    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("PlayerVehicle"))
        {
            if (thisPointType == ThisPointType.TollStation_GotBarriers)
            {
                VehicleController activeTruckScript = other.GetComponent<VehicleController>();
                if (activeTruckScript != null)
                {
                    if (MyReferencesManager.instance.AssigningReferences.LocalcamerasAt3ndPerson)
                    {
                        VehiclesManager vehicleMangScript =
                            TouchController.Instance.currentVehicle.
                            GetComponent<VehiclesManager>();

                        //toll station barriers close wali jagah hai ...
                        if (vehicleMangScript.vehicleOnAndRunning)
                        {
                            StartCoroutine(CloseBarrierForStart());            //to close barriers ...
                        }
                        else if (!vehicleMangScript.vehicleOnAndRunningButNotBecauseof3DTouchStick)
                        {
                            StartCoroutine(CloseBarrierForStart());            //to close barriers ...
                        }
                    }
                }
            }
        }
    }
    #endregion ALL ABOUT TRUCK'S ENTRY IN END TRIGGER ...

    #region Opening And Closing Toll Bars ...
    IEnumerator RotateThisDoorOrBarrier(float targetAxisValue)
    {
        //To Make User Happy When He Has Enoyed Travelling Enough, and takes a break for toll station and harmonises the traffic and
        //all road frictions created him by hitting other vehicles, pushing). any r=trigger enabled vehicle please ...
        if (thisPointType == ThisPointType.TollStation_GotBarriers)
        {
            MyHandBrakeAssistant.instance.IncreaseHandBrakeAssistentLevel();
        }

        #region Operation Calculation ... 
        float startAxisValue;

        #region Ops needed to Open Barriers ...
        if (targetAxisValue == fullyOpenAxisValue)
        {
            startAxisValue = fullyCloseAxisValue;
            //defining clamp assisting variables ...
            minValueForClampUse = Mathf.Min(targetAxisValue, fullyCloseAxisValue);
            maxValueForClampUse = Mathf.Max(targetAxisValue, fullyCloseAxisValue);
        }
        #endregion Ops needed to Open Barriers ...


        #region Ops needed to Close Barriers ...
        else
        {
            startAxisValue = fullyOpenAxisValue;
            //defining clamp assisting variables ...
            minValueForClampUse = Mathf.Min(targetAxisValue, fullyOpenAxisValue);
            maxValueForClampUse = Mathf.Max(targetAxisValue, fullyOpenAxisValue);
        }
        #endregion Ops needed to Close Barriers ...


        #region Rotation af tollbar ...
        Quaternion Rotation;
        float operationalPercent;
        float runningTimeOperation;
        runningTimeOperation = 0f;
        while (runningTimeOperation <= DoorOperateDuration)     //check otherwise ...
        {
            Rotation = ThisDoorOrBarrier.localRotation;
            Vector3 eulers = Rotation.eulerAngles;

            //Operation ...
            operationalPercent = DoorOperateDuration > 0f ? (runningTimeOperation / DoorOperateDuration) : 1f;

            eulers[selectedOperationAxis] =
                Mathf.Lerp(startAxisValue, targetAxisValue, operationalPercent);
            //Operation ...

            //Clamping Rotation Variable For Rotation Op ... clamping as its called different times ...
            eulers[selectedOperationAxis] =
                Mathf.Clamp(eulers[selectedOperationAxis], minValueForClampUse, maxValueForClampUse);

            Rotation = Quaternion.Euler(eulers);
            ThisDoorOrBarrier.localRotation = Rotation;

            runningTimeOperation += Time.deltaTime;
            yield return null;
        }
        Vector3 finalEulers = ThisDoorOrBarrier.localEulerAngles;
        finalEulers[selectedOperationAxis] = targetAxisValue;
        ThisDoorOrBarrier.localEulerAngles = finalEulers;
        #endregion Rotation af tollbar ...

        #endregion Operation Calculation ...
    }
    #endregion Opening And Closing Toll Bars ...
}
