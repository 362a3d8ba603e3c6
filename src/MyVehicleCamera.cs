/*
 * Drives a vehicle follow camera, or a cabin camera when the object's name contains "Cabin_Cam",
 * from touch drags, pinches and steering input. Update turns touches or steering into the yaw and
 * pitch pair _rot and into the zoom limits. LateUpdate builds the pose from _rot, the vehicle's
 * smoothed acceleration, its heading and any hitched trailer's roll, then adds cabin shake when
 * its conditions hold. OnEnable turns touch and steering control off, reapplies the saved camera
 * speed after 1.2 seconds and re-reads the player's control choices after three. ConnectingTrailer
 * and DisConnectingTrailer move the followed transform when a trailer is hitched or unhitched.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.InputSystem.EnhancedTouch;

using Touch = UnityEngine.InputSystem.EnhancedTouch.Touch;
using TouchPhase = UnityEngine.InputSystem.TouchPhase;
using PELLANOR.Common.Vehicles;
using PELLANOR.VehiclePhysics2.Modules.Trailer;
using PELLANOR.VehiclePhysics2;

public class MyVehicleCamera : MonoBehaviour
{
  
    /// <summary>
    /// Multiplier for touch-drag rotation, read from the saved or global camera speed in Start and
    /// ChangeCamSpeed.
    /// </summary>
    private float myTouchSpeedSliderValue;
    /// <summary>
    /// Set in AssignValues from the object's name; it selects the cabin paths in angle reset,
    /// steering rotation and shake.
    /// </summary>
    private bool ItsCabinCam;

    // Cam Positions:
    private Camera ThisCamera;

    private float distance; // Distance between camera and target.
    private float maxDistance; // Maximum distance when scroll 3rd person zoom is applied.
    private float minDistance; // Minimum distance when scroll 3rd person zoom is applied.

    [Range(0,1)] [SerializeField] private float rotationSmoothing; // How smoothly the camera moves toward its target position.

    [Range(-90, 90)] [SerializeField] private float verticalMaxAngle; // Upper bound of the camera rotation on the yz plane (looking up/down).
    [Range(-90, 90)] [SerializeField] private float verticalMinAngle; // Lower bound of the camera rotation on the yz plane (looking up/down).

    /// <summary>
    /// Angles that _rot returns to on reset, taken from localEulerAngles x and y in AssignValues.
    /// </summary>
    private float initXRotation;
    private float initYRotation;
    [SerializeField] private Vector3 targetPositionOffset;

    // Camera Shake Code: 
    private bool useShake = true;
    
    [Header("Supply Below Only If Its Cabin Camera:")]
    [Range (0,1)]
    [SerializeField] private float shakeMaxOffset;
    [Range (0,1)]
    [SerializeField] private float shakeIntensity;
    [Range (0,1)]
    [SerializeField] private float shakeSmoothing;
    [SerializeField] private Vector3 shakeAxisIntensity;

    [SerializeField] private Transform inCabCamPermanentPosPoint;
    /// <summary>
    /// For a cabin camera, inCabCamFirstRotPoint's local angles become the reset angles in
    /// AssignValues.
    /// </summary>
    [SerializeField] private Transform inCabCamFirstRotPoint;
    [SerializeField] private Transform inCabCamSecondRotPoint;
    /// <summary>
    /// Cabin angle to return to, where Vector3.zero means none. ResetCamRot applies it once and
    /// clears it, and steering eases toward it only while it is set.
    /// </summary>
    private Vector3 inCabCamTargetPos;

    private bool AdjustingSeat;

    // Vehicle Orientation Followers:
    private Vector3 _lookDir, _newLookDir, _lookDirVel;
    private Vector3 _lookAtPosition;
    /// <summary>
    /// x feeds the yaw (Euler y) and y feeds the pitch (Euler x) of the rotation LateUpdate builds.
    /// </summary>
    private Vector2 _rot;

    // Vehicle Acceleration Followers:
    private bool _isFirstFrame = true;
    /// <summary>
    /// Smoothing state for the acceleration-driven sway. _isFirstFrame seeds _prevAcceleration so
    /// the first SmoothDamp has a real starting value.
    /// </summary>
    private Vector3 _acceleration, _prevAcceleration, _accelerationChangeVelocity;
    private Vector3 _localAcceleration;
    private Vector3 _newPositionOffset, _offsetChangeVelocity;
    private Vector3 _positionOffset;
    
    private float currTouchDist, prevTouchDist;

    private bool CanRotateCamByTouch;
    private bool CanPinchZoomCam;

    private int totalConnectedTrailersCount;
    
    private Vehicle target;
    private Transform targetTransform;  
    
    private VehicleController ParentVCScript;
    private VehicleProfiles parentVPScript;
    private TrailerHitchModule ConnectTrailerScript;

    private float LastTouchTime;
    private readonly float DoubleTapThreshold = 0.3f;
    /// <summary>
    /// Set to -1 in AssignValues; a cabin camera resets its angles only while this is -1.
    /// </summary>
    private int mySpecialRotCamTouchID;
    private bool allowRotationWithSteering;
    /// <summary>
    /// Set to 0 in AssignValues; steering rotation uses it as the angle that splits its two clamped
    /// ranges.
    /// </summary>
    private float ConnTrailerCamDistance;
    
    /// <summary>
    /// Shared by the two scans in Update: touch1 is the rotating finger and touch2 is the second
    /// finger for pinch.
    /// </summary>
    private Touch touch1, touch2;
    /// <summary>
    /// True when the given finger index is over a UI object in the current EventSystem, so presses
    /// on UI do not turn or zoom the camera.
    /// </summary>
    private bool PointerOverUI(int TouchID)
    {
        bool isOverUI = false;
        if(EventSystem.current.IsPointerOverGameObject(TouchID))
        {
            isOverUI = true;
        }
        return isOverUI;
    }
    /// <summary>
    /// Touch and pinch control stay off until ChangeIntCamRotWithsSteeringStatus turns them on
    /// after enable.
    /// </summary>
    private void Awake()
    {
        totalConnectedTrailersCount = 0;

        CanRotateCamByTouch = false;
        CanPinchZoomCam = false;

        // Touch.activeTouches works only once the Input System's enhanced touch is on.
        EnhancedTouchSupport.Enable();
    }
    private void Start() {
        ThisCamera = GetComponent<Camera>();
        // The saved speed is also what ChangeCamSpeed applies later.
        if(PlayerPrefs.HasKey("ThisGameCamSpeed"))
            myTouchSpeedSliderValue = GlobalVariables.ThisGameCamSpeed = PlayerPrefs.GetFloat("ThisGameCamSpeed");
        // Camera speed is depending on the direct player slider controls.
        AssignValues();
    }

    void AssignValues()
    {
        // The VehicleController sits on this camera's grandparent, and its Vehicle becomes the
        // followed target.
        ParentVCScript = transform.parent.parent.GetComponent<VehicleController>();

        ItsCabinCam = gameObject.name.Contains("Cabin_Cam");

        target = ParentVCScript.Vehicle;

        parentVPScript = ParentVCScript.transform.GetComponent<VehicleProfiles>();
        // Only a trailer already hitched here is found; later hitches arrive through
        // ConnectingTrailer.
        if (parentVPScript.ConnectedTrailer)
        {
            ConnectTrailerScript = parentVPScript.ConnectedTrailer.GetComponentInChildren<TrailerHitchModule>();
        }
        
        // distance follows maxDistance, which LateUpdate also copies every frame and pinch zoom
        // changes.
        distance = maxDistance;

        // A cabin camera takes its reset angles from the first rotation point; any other camera
        // keeps its own starting local angles.
        if (ItsCabinCam)
        {
            initXRotation = inCabCamFirstRotPoint.localEulerAngles.x;
            initYRotation = inCabCamFirstRotPoint.localEulerAngles.y;
        }
        else
        {
            initXRotation = transform.localEulerAngles.x;
            initYRotation = transform.localEulerAngles.y;
        }

        LastTouchTime = 0;
        mySpecialRotCamTouchID = -1;
        allowRotationWithSteering = false;
        ConnTrailerCamDistance = 0;
        AdjustingSeat = false;
    }

    void Update()
    {
        // Nothing moves until AssignValues has found a target vehicle.
        if (!target)
            return;
        // The first active touch not over UI rotates, a second one with it zooms, and at most ten
        // touches are scanned.
        if(CanRotateCamByTouch || CanPinchZoomCam)
        {
            bool touchHandled = false;
            for (int i = 0; i < 10; i++)
            {
                if (i >= UnityEngine.InputSystem.EnhancedTouch.Touch.activeTouches.Count)
                    break;
                touch1 = UnityEngine.InputSystem.EnhancedTouch.Touch.activeTouches[i];

                // A touch over UI is passed over, so the next finger can become the rotating one.
                if (!PointerOverUI(touch1.finger.index))
                {
                    Debug.Log("Touch ID No 1: " + touch1.finger.index);

                    // When a touch starts with rotation enabled, the double-tap timer is cleared.
                    if (touch1.phase == UnityEngine.InputSystem.TouchPhase.Began)
                    {
                        if (CanRotateCamByTouch)
                        {
                            LastTouchTime = 0;                        
                        }

                    }
                    else if (touch1.phase == UnityEngine.InputSystem.TouchPhase.Moved 
                                    || touch1.phase == 
                                            UnityEngine.InputSystem.TouchPhase.Stationary)
                    {
                        if (CanRotateCamByTouch &&
                            !PointerOverUI(touch1.finger.index))
                        {
                            MyRotateCameraByTouch(touch1);
                        }
                    }
                    // The first finger not over UI ends the scan whatever its phase, so only one
                    // finger rotates the camera.
                    touchHandled = true;
                    break;
                }
            }
            if (touchHandled)
            {
                // The second scan looks for another finger, compared by finger index and also not
                // over UI; only the first such finger pairs with touch1 for zoom.
                for (int i = 0; i < 10; i++)
                {
                    if (i >= UnityEngine.InputSystem.EnhancedTouch.Touch.activeTouches.Count)
                        break;
                    touch2 = UnityEngine.InputSystem.EnhancedTouch.Touch.activeTouches[i];
                    if (touch2.finger.index != touch1.finger.index && !PointerOverUI(touch2.finger.index))
                    {
                        if (CanPinchZoomCam)
                        {
                            MyZoomCamera(touch1, touch2);
                        }
                        break;
                    }

                }
            }
        }
        else if (GlobalVariables.DeviceHasTouch
                    && !Global.VehiContActionEnabled 
                                    && !Global.IsWashingNow)
        {
            // This runs on a touch device with touch control off and no vehicle action or wash in
            // progress. A UI object still selected after all fingers lift gets a pointer-up
            // through its EventTrigger and is deselected, so a held button does not stay pressed.
            if (Input.touchCount == 0
                 && EventSystem.current.currentSelectedGameObject != null)
            {
                if(EventSystem.current.currentSelectedGameObject.GetComponent<EventTrigger>())
                    EventSystem.current.currentSelectedGameObject.GetComponent<EventTrigger>().OnPointerUp(new PointerEventData(null));

                EventSystem.current.SetSelectedGameObject(null);
            }
        }
        // Steering turns the camera only while touch rotation is off.
        if (!CanRotateCamByTouch && allowRotationWithSteering)
        {
            RotateCameraBySteering();
        }
    }
    void ResetCamRot()
    {
        if (ItsCabinCam)
        {
            if (mySpecialRotCamTouchID == -1)
            {
                // A set target angle is applied once and cleared, so the next reset falls back to
                // the initial angles.
                if (inCabCamTargetPos != Vector3.zero)
                {
                    _rot.x = inCabCamTargetPos.x;
                    _rot.y = inCabCamTargetPos.y; 
                    inCabCamTargetPos = Vector3.zero;
                }
                else
                {
                    _rot.x = initXRotation;
                    _rot.y = initYRotation;                    
                }
            }
          
        }
        else
        {
            _rot.x = initXRotation;
            _rot.y = initYRotation;            
        }
    }
    /// <summary>
    /// Drag pixels times speed times 0.01 give degrees. At speed 2, a 50 px horizontal drag adds 1
    /// degree of yaw, and dragging up lowers the pitch value.
    /// </summary>
    void MyRotateCameraByTouch(Touch myTouch)
    {
        _rot.x += myTouch.delta.x * myTouchSpeedSliderValue * 0.01f;
        _rot.y -= myTouch.delta.y * myTouchSpeedSliderValue * 0.01f;
    }

    void RotateCameraBySteering()
    {
        if (ItsCabinCam)
        {
            // Cabin camera: yaw eases toward the target angle minus the steering value, at a rate
            // of Time.deltaTime per frame, and only while a target angle is set.
            if (ParentVCScript && ParentVCScript.Input && inCabCamTargetPos != Vector3.zero)
            {                
                _rot.x = Mathf.Lerp(_rot.x, inCabCamTargetPos.x - ParentVCScript.Input.Steering,
                                             Time.deltaTime);
            }
        }
        else
        {
            if (ParentVCScript && ParentVCScript.Input)
            {
                // Steering at or above 0.5 lowers _rot.x by steering × deltaTime within
                // [ConnTrailerCamDistance, verticalMaxAngle], but only when _rot.x is already on
                // that side. For example, steering 1 with a 0.02 s frame moves 10 to 9.98. Below
                // 0.5 the same step applies within [verticalMinAngle, ConnTrailerCamDistance].
                if(ParentVCScript.Input.Steering >= 0.5f)
                {
                    if (_rot.x >= ConnTrailerCamDistance)
                    {
                        _rot.x = Mathf.Clamp(_rot.x - ParentVCScript.Input.Steering
                                * Time.deltaTime, ConnTrailerCamDistance, verticalMaxAngle);
                    }                     
                }
                else
                {
                    if (_rot.x <= ConnTrailerCamDistance)
                    {
                        _rot.x = Mathf.Clamp(_rot.x - ParentVCScript.Input.Steering
                                * Time.deltaTime, verticalMinAngle, ConnTrailerCamDistance);
                    }                     
                }
            }

        }
        
    }

    void LateUpdate()
    {
        if (!target)
            return;

        // Field of view widens with speed: |speed| 12 gives 52 degrees, and any speed of 30 or
        // more reaches the 70 cap.
        ThisCamera.fieldOfView = Mathf.Clamp((Mathf.Abs(target.speed)) + 40, 40, 70);

        // This runs every frame, even while paused. While neither touch nor steering turns the
        // camera, its _rot is set back to the initial angles each frame; otherwise the turn
        // added in Update is kept.
        if (!CanRotateCamByTouch && !allowRotationWithSteering)
            ResetCamRot();

        // Paused frames stop here, after the reset, so neither the pose nor the shake changes.
        if (PauseMenu.mPauseManager.pauseState != PauseMenu.PauseManager.PauseState.Normal)
            return;

        // The look-at blend uses unscaled time, so its pace ignores time scaling; the other
        // smoothing steps use scaled time.
        var deltaTime = Time.unscaledDeltaTime;
        distance = maxDistance; // Keeping Camera At Max Dist

        // The followed point is the target transform's position plus targetPositionOffset in the
        // target's local axes.
        var targetPosition = targetTransform.position + (targetTransform.rotation * targetPositionOffset);
        var targetRotation = Quaternion.Euler(_rot.y, _rot.x, 0);

        if (_isFirstFrame) // Do not perform averaging as prevAcceleration has not been assigned a correct value.
        {
            _acceleration = target.localAcceleration;
            _accelerationChangeVelocity = Vector3.zero;
            _prevAcceleration = _acceleration;
            _isFirstFrame = false;
            
            // With a smooth time of 0, SmoothDamp moves the camera essentially straight to the
            // target point on the first frame.
            ThisCamera.transform.position = Vector3.SmoothDamp(ThisCamera.transform.position, targetPosition, ref _lookDirVel, 0);
        }
        else
        {

            // Get acceleration in local space and smooth it out.

            if (ParentVCScript == null)
            {
                // Fetched again from the grandparent if the reference was lost.
                ParentVCScript = transform.parent.parent.GetComponent<VehicleController>();
            }
            // A child vehicle's camera follows its parent vehicle's acceleration.
            if (ParentVCScript.childVehicle)
            {
                _acceleration = ParentVCScript.ParentVehicle.localAcceleration;
            }
            else
            {
                _acceleration = target.localAcceleration;
            }

            if(parentVPScript.ConnectedTrailer)
            {
                Vector3 AccelLocal = targetTransform.InverseTransformDirection(_acceleration);
                float OverallTrailersTiltAngle;
                // The trailer tilt comes from the trailer parent's VehicleController divided by
                // 60, or else from the trailer's own local z angle divided by 270. Tilt 30 and
                // angle 135 both give 0.5.
                if(parentVPScript.ConnectedTrailer.parent)
                {
                    OverallTrailersTiltAngle = parentVPScript.ConnectedTrailer.parent.GetComponent<VehicleController>().CurrentTrailerTilt/60f;
                }
                else
                {
                    OverallTrailersTiltAngle = parentVPScript.ConnectedTrailer.localEulerAngles.z/270f;
                }
                 
                // Zero components stay zero, so tilt adds only to axes that already move. For
                // example, x 0.2 with tilt 0.5 becomes 0.7, and after the 0.35 scale it is 0.245,
                // against the 0.25 scale used without a trailer.
                _acceleration = new Vector3{
                                    x = (AccelLocal.x == 0)? 0
                                    : AccelLocal.x + OverallTrailersTiltAngle,
                                    y = (AccelLocal.y == 0)? 0 : AccelLocal.y,
                                    z = (AccelLocal.z == 0)? 0
                                    : AccelLocal.z + OverallTrailersTiltAngle,
                };
                
                _acceleration *= 0.35f;
            }
            else
            {
                _acceleration = targetTransform.InverseTransformDirection(_acceleration) * 0.25f;
            }            
            
            // Eases from last frame's value over 0.05 s to damp jitter; _prevAcceleration is
            // stored below for the next frame.
            _acceleration = Vector3.SmoothDamp( _prevAcceleration,_acceleration, ref _accelerationChangeVelocity, 0.05f);
            _localAcceleration = _acceleration;

            // Calculate and smooth out velocity to determine position offset.
            _newPositionOffset = Vector3.Lerp(-_acceleration, _acceleration, 0.5f);
            _positionOffset = Vector3.SmoothDamp(_positionOffset, _newPositionOffset * distance,
                ref _offsetChangeVelocity,0.05f);

            // Vehicle Look Direction:
            _newLookDir = Vector3.Lerp(-_acceleration, _acceleration, 5);
            // Vector3.Lerp clamps t to 1, so _newLookDir equals _acceleration, and _lookDir eases
            // toward it scaled by maxDistance.
            _lookDir = Vector3.SmoothDamp(_lookDir, _newLookDir * (maxDistance), ref _lookDirVel,
                                                            Time.deltaTime * 10);

            _prevAcceleration = _acceleration;
            // The look-at point slerps toward the target point shifted by the look direction
            // (weighted by rotationSmoothing) plus the position offset, at 10 × unscaled delta per
            // frame.
            _lookAtPosition = Vector3.Slerp(_lookAtPosition,
                targetPosition + (_lookDir * rotationSmoothing
                + _positionOffset), 10 * deltaTime);

            var parentForward = Vector3.forward;
            if (ParentVCScript.childVehicle && ParentVCScript.ParentVehicle)
                parentForward = ParentVCScript.ParentVehicle.forwardVector;

            // A child vehicle moving faster than 1 and facing within about 49 degrees of its
            // parent (dot above 0.65) takes the parent's forward as its heading; otherwise it uses
            // its own.
            var fwDir = (ParentVCScript.childVehicle && ParentVCScript.childVehicle.speed > 1
                            &&
                            Vector3.Dot(parentForward, 
                                                target.forwardVector) > 0.65f)
                            ? parentForward : target.forwardVector;

            // The heading's yaw in degrees, the turn about world up that the rotation below reads.
            float lookYaw = targetRotation.SafeLookRotation(fwDir).eulerAngles.y;

            // Camera Tiltness when Trailer tilts, but the vehicle remains horizontally fixed:
            float camZRot = ((ConnectTrailerScript) &&
                (target.roadNormal == Vector3.up ||
                    (ParentVCScript.childVehicle && ParentVCScript.childVehicle.speed > 1
                        && Vector3.Dot(ParentVCScript.ParentVehicle.forwardVector, 
                                                target.forwardVector) > 0.65f)))
                                                ? ConnectTrailerScript.transform.localEulerAngles.z
                                                : Quaternion.SlerpUnclamped(targetRotation,
                                                 Quaternion.AngleAxis(lookYaw, Vector3.up),
                                                ConnectTrailerScript
                                                ? 4 :  6).eulerAngles.z;
                                                

            // SlerpUnclamped with t 4 (trailer hitched) or 6 extrapolates from the touch rotation
            // past the heading yaw. The local roll is then replaced by camZRot. camZRot is the
            // hitch module's local z when a trailer is hitched and either the road normal is
            // exactly up or the aligned child case holds; otherwise it is the extrapolated
            // rotation's own roll.
            ThisCamera.transform.rotation = Quaternion.SlerpUnclamped(targetRotation,
                                                 Quaternion.AngleAxis(lookYaw, Vector3.up),
                                                ConnectTrailerScript
                                                ? 4 :  6);

            var camLocalEulerAngles = ThisCamera.transform.localEulerAngles;

            camLocalEulerAngles.z = camZRot;
            ThisCamera.transform.localEulerAngles = camLocalEulerAngles;

            // The camera sits distance along (1,1,1) in world space from the look-at point, so
            // distance 2 adds 2 to each axis.
            ThisCamera.transform.position = _lookAtPosition + (Vector3.one * distance);
        }

        // Shake
        if (useShake
            && ParentVCScript.CamShakeIsEnabled 
                && Global.ActiveVehicleIndex != GameObject.FindWithTag("Truck_Players_Parent").
                    GetComponent<Global_Selected_Vehicle_Code>()._Second_Vehicle_index
                         && ItsCabinCam
                         && PauseMenu.mPauseManager.pauseState == PauseMenu.PauseManager.PauseState.Normal)
        {
            // Shake needs the setting on, a cabin camera, an unpaused game and an active vehicle
            // index other than the second selected index. The second localScale component found
            // supplies the x scale that multiplies the intensity.
            localScale[] allScalers = FindObjectsOfType<localScale>();
            var shakeVelocity = targetTransform.InverseTransformDirection(_acceleration); // transforms world direction of vehicle accel into local. This way, the shake will only offset locally to the vehicle.
            shakeVelocity.y = 0; // no vertical camera movement for shake because it looked bad
            var intensity = shakeIntensity * (ItsCabinCam? allScalers[1].transform.localScale.x : 1); // multiple initial shake offset intensity

            // Local acceleration, flattened vertically, is scaled per axis by shakeAxisIntensity,
            // then by shakeMaxOffset and the intensity.
            shakeVelocity = Vector3.Scale(shakeVelocity, shakeAxisIntensity) * shakeMaxOffset * intensity; //Scale by local scale and vector axis intensity

            var shakeOffset = Vector3.Slerp(Vector3.zero, shakeVelocity, 0.5f);
            // Only x is clamped, to ±shakeMaxOffset, before the offset is scaled by distance.
            shakeOffset.x = Mathf.Clamp(shakeOffset.x, -shakeMaxOffset, shakeMaxOffset);

            ThisCamera.transform.position += shakeOffset * distance;
        }
        else
        {
           
            // ThisCamera is this object's own Camera, so without shake the camera's local position
            // returns to the parent's origin, replacing the position set above.
            transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// On first enable OnEnable runs before Start, so Start is called here to have ThisCamera and
    /// the target ready; Unity still calls Start afterwards. targetTransform then follows the
    /// current target, or the controller's vehicle when none is set.
    /// </summary>
    void OnEnable()
    {
        CanRotateCamByTouch = false;
        CanPinchZoomCam = false;
        if(!ThisCamera)
            Start();
        if (target == null)
        {
            targetTransform = ParentVCScript.Vehicle.transform;
        }
        else if (targetTransform == null || targetTransform != target.transform)
        {
            targetTransform = target.transform;
        }
        Invoke("ChangeIntCamRotWithsSteeringStatus", 3);
        Invoke("ChangeCamSpeed",1.2f);
    }

    /// <summary>
    /// The bounds are swapped when the camera is upside down, judged by its up axis against world
    /// up.
    /// </summary>
    public float ClampAngle(float angle, float min, float max)
    {
        if (Vector3.Dot(transform.up, Vector3.up) >= 0f)
        {
            return Mathf.Clamp(angle, min, max);
        }
        else
        {
            return Mathf.Clamp(angle, max, min);
        }
    }

    public void AdjustingSeatStatus(bool SeatAdjustmentStatus)
    {
        AdjustingSeat = SeatAdjustmentStatus;
    }
    /// <summary>
    /// Each finger's previous position is its current position minus this frame's delta, and the
    /// change in spread moves both distance limits within 0 to 8.5. Spreading from 200 to 260 px
    /// over 0.02 s lowers maxDistance by 1.2, bringing the camera closer.
    /// </summary>
    void MyZoomCamera(Touch touch1, Touch touch2)
    {
        Vector2 touch1PrevPos = 
                    touch1.screenPosition - touch1.delta;
        Vector2 touch2PrevPos = 
                    touch2.screenPosition - touch2.delta;

        prevTouchDist = (touch1PrevPos - touch2PrevPos).magnitude;
        currTouchDist = (touch1.screenPosition - 
                            touch2.screenPosition).magnitude;

        float differenceTouchDist = prevTouchDist - currTouchDist;
        maxDistance = Mathf.Clamp(maxDistance + 
            differenceTouchDist * Time.deltaTime,
          0, 8.5f);
        minDistance = Mathf.Clamp(minDistance + 
                differenceTouchDist * Time.deltaTime, 0, 8.5f);
    }

    /// <summary>
    /// Speeds above 0.1 become the drag multiplier and reset the speed level to 0. A speed of
    /// exactly 0 with a level below 1 gets the default 2 and level 1. Any other value leaves the
    /// multiplier unchanged.
    /// </summary>
    void ChangeCamSpeed()
    {
        if(GlobalVariables.ThisGameCamSpeed != 0
            && GlobalVariables.ThisGameCamSpeed > 0.1f)
        {
            myTouchSpeedSliderValue = GlobalVariables.ThisGameCamSpeed;
            if (GlobalVariables.MyGameCamSpeedLevel != 0)
            {
                GlobalVariables.MyGameCamSpeedLevel = 0;
            }
        }
        else if(GlobalVariables.ThisGameCamSpeed == 0
            && GlobalVariables.MyGameCamSpeedLevel < 1)
        {
            GlobalVariables.ThisGameCamSpeed = 2f;
            GlobalVariables.MyGameCamSpeedLevel = 1;
            myTouchSpeedSliderValue = GlobalVariables.ThisGameCamSpeed;
            GlobalVariables.IsCheckingCPUHackGameCamSpeed = false;
        }
    }

    /// <summary>
    /// Steering rotation is on when RotateCamByControl is 1, touch rotation follows the global
    /// setting, and pinch zoom is on unless DonotPinchZoomCam is nonzero.
    /// </summary>
    void ChangeIntCamRotWithsSteeringStatus()
    {
        allowRotationWithSteering = PlayerPrefs.GetInt("RotateCamByControl", 0) == 1;
        CanRotateCamByTouch = GlobalVariables.RotateCamByTouch == 1;
        CanPinchZoomCam = PlayerPrefs.GetInt("DonotPinchZoomCam", 0) == 0;
    }
    void ConnectingTrailer()
    {
        // Counts the hitch and makes the new trailer's hitch module both the followed transform
        // and the source of roll in LateUpdate.
        totalConnectedTrailersCount += 1;
        Debug.Log("Its Child Cam, with A Connected Trailer: " + parentVPScript);
        // The trailer hitched now, which AssignValues found only if it was connected at start.
        ConnectTrailerScript = parentVPScript.ConnectedTrailer.GetComponentInChildren<TrailerHitchModule>();
        targetTransform = ConnectTrailerScript.transform;
    }

    void DisConnectingTrailer()
    {
        // Following returns to the controller's vehicle if it still exists.
        totalConnectedTrailersCount -= 1;
        if(ParentVCScript.Vehicle)
            targetTransform = ParentVCScript.Vehicle.transform;
    }

    void SetGlobalTouchID(int touchID)
    {
        GlobalVariables.TouchID = touchID;
    }

    /// <summary>
    /// Adds to the global camera speed and saves it, dropping level 2 to 1. The drag multiplier
    /// picks up the new value only when ChangeCamSpeed or Start next runs.
    /// </summary>
    void AddToCamSpeed(float amount)
    {
        GlobalVariables.ThisGameCamSpeed += amount;
        if (GlobalVariables.MyGameCamSpeedLevel == 2)
        {
            GlobalVariables.MyGameCamSpeedLevel = 1;
        }
        PlayerPrefs.SetFloat("ThisGameCamSpeed", GlobalVariables.ThisGameCamSpeed);
    }

}
