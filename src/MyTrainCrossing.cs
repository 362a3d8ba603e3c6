/*
 * Runs one train past a level crossing. On Start it picks a random train and route, places and
 * enables the train, and closes the barriers. RotateThisDoorOrBarrier turns every barrier on one
 * local Euler axis for BarrierOperateDuration seconds, with the warning sound playing and the
 * driver object shown, and then starts OperateWarningBellsAndLights. That coroutine swings the
 * light object about Y while trainIsComing is set, then resets it, hides the driver and stops the
 * sound. When a "Train"-tagged collider leaves this trigger, the flag is cleared and the barriers
 * open, and the two coroutine handles let each new run stop the runs before it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyTrainCrossing : MonoBehaviour
{
    
    /// <summary>
    /// Set in Awake from connBarriers and used as the bound of the per-frame barrier loop.
    /// </summary>
    int ToatlBarriers;
    [SerializeField]
    Transform[] connBarriers;
    [SerializeField]
    float fullyOpenAxisValue;
    [SerializeField]
    float fullyCloseAxisValue;
    /// <summary>
    /// Bounds for the per-frame step clamp, set in Awake from the chosen axis.
    /// </summary>
    float minValueForClampUse;
    float maxValueForClampUse;

    // 0 == X, 1 == Y, 2 == Z
    public OperationAxiss operationAxis;
    /// <summary>
    /// Numeric form of operationAxis, set in Awake and used by the coroutine to pick which Euler
    /// component to change.
    /// </summary>
    int selectedOperationAxis;
    public enum OperationAxiss
    {
        X,
        Y,
        Z
    }

    [SerializeField]
    float BarrierOperateDuration;
    float ReqdBarrierOperateSpeed;

    /// <summary>
    /// Kept so a new barrier run can stop the one still running.
    /// </summary>
    Coroutine myBarrierCoroutine;
    /// <summary>
    /// Started at the end of a barrier run and stopped at the start of the next one.
    /// </summary>
    Coroutine myLightsCoroutine;
    /// <summary>
    /// Set by BringTheTrain and cleared by OnTriggerExit; the lights keep swinging only while it is
    /// true.
    /// </summary>
    bool trainIsComing = false;

    [SerializeField]
    GameObject myDriver;
    [SerializeField]
    GameObject covoyVehicleStopCollObj;

    [SerializeField]
    GameObject WarningLightsObj;
    /// <summary>
    /// Length in seconds of each timed phase of the lights: each light swing and the final hold.
    /// </summary>
    float warningLightsGap = 0.5f;

    [SerializeField]
    AudioSource WarningSound;

    [SerializeField]
    Transform[] AllTrains, RoutesStartWayPoints, RoutesEndWayPoints;
    Transform selectedTrain;
    /// <summary>
    /// Index 0 is the route start, index 1 its end; both stay at the origin until a train is
    /// brought, and both are drawn by OnDrawGizmos.
    /// </summary>
    Vector3[] selectedRoutePos = new Vector3[2];

    void Awake()
    {
        ToatlBarriers = connBarriers.Length;
        // Hidden until the barriers first move.
        myDriver.SetActive(false);

        // 0 == X, 1 == Y, 2 == Z
        if (operationAxis == OperationAxiss.X)
        {
            // On X the step clamp has a lower bound of 0, so a negative speed gives a step of 0
            // there.
            selectedOperationAxis = 0;
            minValueForClampUse = 0f;
            maxValueForClampUse = 360f;
        }
        else if (operationAxis == OperationAxiss.Y)
        {
            selectedOperationAxis = 1;
            minValueForClampUse = -360f;
            maxValueForClampUse = 360f;
        }
        else if (operationAxis == OperationAxiss.Z)
        {
            selectedOperationAxis = 2;
            minValueForClampUse = -360f;
            maxValueForClampUse = 360f;
        }

        // Degrees per second, added while closing. For example, open 0, closed 90 and duration 2
        // give 45°/s. A duration of zero divides by zero.
        ReqdBarrierOperateSpeed = (fullyCloseAxisValue - fullyOpenAxisValue) / BarrierOperateDuration;
    }

    void Start()
    {
        // The first train is sent as soon as the scene starts.
        BringTheTrain();
    }

    void OnTriggerExit(Collider other)
    {
        // Colliders with any other tag leave the crossing unchanged.
        if (other.tag == "Train")
        {
            // The train has gone by, so the lights stop swinging.
            trainIsComing = false;
            OpenTheBarriers();
        }
    }

    void CloseTheBarriers()
    {
        // Stopping the earlier run first keeps two runs from turning the barriers in the same
        // frame.
        if (myBarrierCoroutine != null)
        {
            StopCoroutine(myBarrierCoroutine);
        }
        myBarrierCoroutine = StartCoroutine(RotateThisDoorOrBarrier(true));
    }

    IEnumerator RotateThisDoorOrBarrier(bool closeTheBarriers)
    {
        // The lights of the run before stop here, so they neither fight this run's lights nor stop
        // its bell.
        if (myLightsCoroutine != null)
        {
            StopCoroutine(myLightsCoroutine);
        }
        // The sound starts on opening runs as well as closing ones.
        WarningSound.Play();
        myDriver.SetActive(true);
        float progress = 0;
        // Barriers move for BarrierOperateDuration seconds. After that, the light and bell
        // coroutine takes over.
        while (progress < 1)
        {
            // For example, a duration of 2 s at 60 frames per second adds about 0.0083 per frame,
            // so the loop lasts about 120 frames.
            progress += Time.deltaTime / BarrierOperateDuration;
            for (int i = 0; i < ToatlBarriers; i++)
            {
                // For example, 45°/s at a frame time of 0.02 s gives a step of 0.9°.
                float step = Mathf.Clamp(ReqdBarrierOperateSpeed * Time.deltaTime, minValueForClampUse, maxValueForClampUse);
                float signedStep = i == 0 ? step : -step;

                if (selectedOperationAxis == 0)
                {
                    if (closeTheBarriers)
                    {
                        // Each barrier is checked on its own every frame, and it stops moving once
                        // its angle is no longer below the close value.
                        if (connBarriers[i].localEulerAngles.x < fullyCloseAxisValue)
                        {
                            // Only the selected component changes; the other two are copied
                            // unchanged.
                            connBarriers[i].localEulerAngles = new Vector3(connBarriers[i].localEulerAngles.x + signedStep, connBarriers[i].localEulerAngles.y, connBarriers[i].localEulerAngles.z);
                        }
                    }
                    else
                    {
                        if (connBarriers[i].localEulerAngles.x > fullyOpenAxisValue)
                        {
                            connBarriers[i].localEulerAngles = new Vector3(connBarriers[i].localEulerAngles.x - signedStep, connBarriers[i].localEulerAngles.y, connBarriers[i].localEulerAngles.z);
                        }
                    }
                }
                else if (selectedOperationAxis == 1)
                {
                    if (closeTheBarriers)
                    {
                        if (connBarriers[i].localEulerAngles.y < fullyCloseAxisValue)
                        {
                            connBarriers[i].localEulerAngles = new Vector3(connBarriers[i].localEulerAngles.x, connBarriers[i].localEulerAngles.y + signedStep, connBarriers[i].localEulerAngles.z);
                        }
                    }
                    else
                    {
                        if (connBarriers[i].localEulerAngles.y > fullyOpenAxisValue)
                        {
                            connBarriers[i].localEulerAngles = new Vector3(connBarriers[i].localEulerAngles.x, connBarriers[i].localEulerAngles.y - signedStep, connBarriers[i].localEulerAngles.z);
                        }
                    }
                }
                else if (selectedOperationAxis == 2)
                {
                    if (closeTheBarriers)
                    {
                        if (connBarriers[i].localEulerAngles.z < fullyCloseAxisValue)
                        {
                            connBarriers[i].localEulerAngles = new Vector3(connBarriers[i].localEulerAngles.x, connBarriers[i].localEulerAngles.y, connBarriers[i].localEulerAngles.z + signedStep);
                        }
                    }
                    else
                    {
                        if (connBarriers[i].localEulerAngles.z > fullyOpenAxisValue)
                        {
                            connBarriers[i].localEulerAngles = new Vector3(connBarriers[i].localEulerAngles.x, connBarriers[i].localEulerAngles.y, connBarriers[i].localEulerAngles.z - signedStep);
                        }
                    }
                }
            }
            // One step per rendered frame.
            yield return null;
        }
        // Reached only if the run lasts its full duration; a run stopped by a newer one never
        // starts the lights.
        myLightsCoroutine = StartCoroutine(OperateWarningBellsAndLights());
    }

    IEnumerator OperateWarningBellsAndLights()
    {
        // The first swing lasts warningLightsGap seconds at 800°/s; for example, 0.5 s turns the
        // object about 400°.
        float progress = 0;
        while (progress < 1)
        {
            progress += Time.deltaTime / warningLightsGap;
            WarningLightsObj.transform.localEulerAngles = new Vector3(0f, WarningLightsObj.transform.localEulerAngles.y + (Time.deltaTime * 800f), 0f);
            yield return null;
        }
        // Alternates a forward and a back swing, and checks the flag between them so it can leave
        // after a forward swing.
        while (trainIsComing)
        {
            progress = 0;
            while (progress < 1)
            {
                progress += Time.deltaTime / warningLightsGap;
                WarningLightsObj.transform.localEulerAngles = new Vector3(0f, WarningLightsObj.transform.localEulerAngles.y + (Time.deltaTime * 800f), 0f);
                yield return null;
            }
            if (!trainIsComing)
            {
                break;
            }
            progress = 0;
            while (progress < 1)
            {
                progress += Time.deltaTime / warningLightsGap;
                WarningLightsObj.transform.localEulerAngles = new Vector3(0f, WarningLightsObj.transform.localEulerAngles.y - (Time.deltaTime * 800f), 0f);
                yield return null;
            }
        }
        // Final hold: the rotation is reset to zero every frame for warningLightsGap seconds.
        progress = 0;
        while (progress < 1)
        {
            progress += Time.deltaTime / warningLightsGap;
            WarningLightsObj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            yield return null;
        }
        // The driver is hidden and the bell stopped only here, after the hold.
        myDriver.SetActive(false);
        WarningSound.Stop();
    }


    /// <summary>
    /// Picks a train and a route, puts the train at the route's start and sends it to its end, and
    /// closes the barriers until the train has left the crossing.
    /// </summary>
    void BringTheTrain()
    {
        // The integer Random.Range excludes its maximum, so any index from 0 to Length - 1 can be
        // picked.
        selectedTrain = AllTrains[Random.Range(0, AllTrains.Length)];
        // The route is picked independently of the train.
        int selectedRoute = Random.Range(0, RoutesStartWayPoints.Length);
        selectedRoutePos[0] = RoutesStartWayPoints[selectedRoute].position;
        selectedRoutePos[1] = RoutesEndWayPoints[selectedRoute].position;
        selectedTrain.position = selectedRoutePos[0];
        // targetPos has to be set before the object is activated on the next line.
        selectedTrain.GetComponent<MyTrainScript>().targetPos = selectedRoutePos[1];
        selectedTrain.gameObject.SetActive(true);   //its OnEnable starts the motion

        // Set before the barriers close so the lights started after the closing run keep swinging.
        trainIsComing = true;
        CloseTheBarriers();
    }

    void OpenTheBarriers()
    {
        if (myBarrierCoroutine != null)
        {
            StopCoroutine(myBarrierCoroutine);
        }
        // Started when the train leaves the trigger; once it finishes, it restarts the lights for
        // the final swing and hold.
        myBarrierCoroutine = StartCoroutine(RotateThisDoorOrBarrier(false));
    }

    void OnDrawGizmos()
    {
        // In the Editor, draws a sphere at the route start and a cube at its end, both 0.5 above
        // the point.
        Gizmos.color = Color.black;
        for (int i = 0; i < selectedRoutePos.Length; i++)
        {
            if (i == 0)
            {
                Gizmos.DrawWireSphere(new Vector3(selectedRoutePos[i].x, selectedRoutePos[i].y + 0.5f, selectedRoutePos[i].z), 0.25f);
            }
            else
            {
                Gizmos.DrawWireCube(new Vector3(selectedRoutePos[i].x, selectedRoutePos[i].y + 0.5f, selectedRoutePos[i].z), new Vector3(0.5f, 0.5f, 0.5f));
            }
        }
    }
}
