using UnityEngine;
using PELLANOR.Common.Vehicles;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.EnhancedTouch;
using UnityEngine.UI;
using Touch = UnityEngine.InputSystem.EnhancedTouch.Touch;
using TouchPhase = UnityEngine.InputSystem.TouchPhase;


/// <summary>
/// Touch.activeTouches only works once EnhancedTouchSupport is enabled, and target and
/// targetTransform must be assigned because both are read every frame a touch is down.
/// </summary>
public class CameraTest : MonoBehaviour
{
    private Camera ThisCamera;

    /// <summary>
    /// distance is 4.5 minus 0.02 per pixel the two fingers have moved apart since the pinch began,
    /// never below 0.3: 100 px wider gives 2.5, 100 px closer gives 6.5, and 210 px or more stops
    /// at 0.3.
    /// </summary>
    private float distance, maxDistance, minDistance;
    [SerializeField] [Range(0, 1)] private float rotationSmoothing;
    [SerializeField] [Range(-90, 90)] private float verticalMaxAngle, verticalMinAngle;
    private float initXRotation, initYRotation;
    [SerializeField] private Vector3 targetPositionOffset;

    private bool useShake;  //this bool used to tell if we want to use or not camera look shaking with vehicle acceleration drops and hits (only in cabin view)
    [Header("Supply Below Only If Its Cabin Camera:")]
    [SerializeField] [Range(0, 1)] private float shakeMaxOffset;
    [SerializeField] [Range(0, 1)] private float shakeIntensity;
    [SerializeField] [Range(0, 1)] private float shakeSmoothing;
    [SerializeField] private Vector3 shakeAxisIntensity;


    [SerializeField] private Transform inCabCamPermanentPosPoint;
    [SerializeField] private Transform inCabCamFirstRotPoint;
    [SerializeField] private Transform inCabCamSecondRotPoint;
    private Vector3 inCabCamTargetPos;



    bool AdjustingSeat;

    Vector3 _lookDir, _newLookDir, _lookDirVel;  // _lookDirVel is an out parameter and is required
    Vector3 _lookAtPosition;
    Vector2 _rot;

    bool _isFirstFrame;

    /// <summary>
    /// _accelerationChangeVelocity is the SmoothDamp velocity for the camera position; like
    /// _lookDirVel it must live across frames because SmoothDamp updates it on every call.
    /// </summary>
    Vector3 _acceleration, _prevAcceleration, _accelerationChangeVelocity, _localAcceleration;
    Vector3 _newPositionOffset, _offsetChangeVelocity;
    Vector3 _positionOffset;



    /// <summary>
    /// currTouchDist holds the change from prevTouchDist, the finger spread captured when either
    /// finger began, not the raw spread.
    /// </summary>
    float currTouchDist, prevTouchDist;


    bool CanRotateCamByTouch = false;
    bool CanPinchZoomCam = false;



    int totalConnectedTrailersCount;

    [SerializeField] private Vehicle target;     //hit vehicle we need to follow
    [SerializeField] private Transform targetTransform;     //hit vehicle transform we need to follow

    

    float LastTouchTime;
    float touchRotateInterval = 0.25f; // Adjust this threshold as needed (in seconds)

    int mySpecialRotCamTouchID = -2;        // ID of the touch we detect



    //touch struct is stored in a variable
    Touch touch1;
    /// <summary>
    /// Keeps its last value while only one finger is down, because Update assigns it only when a
    /// second touch exists; the zoom reads it only then.
    /// </summary>
    Touch touch2;



    //private bool PointerOverUI(int TouchID)
    //
    //check if pointer is above user interface buttons and return result
    private bool PointerOverUI(int TouchID)
    {
        //check if touch over all ui game objects and return result
        return UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(TouchID);
    }//private bool PointerOverUI(int TouchID) end





    //private void Awake()
    //
    //Awake event thats run only once after game start
    private void Awake()
    {
        //store this camera component object
        ThisCamera = GetComponent<Camera>();
    }//private void Awake() END




    //private void Update()
    //
    //update event thats run every frame depending on fps
    private void Update()
    {
        //chek if at least one touch exits and camera is not in seatadjustment state
        if (Touch.activeTouches.Count >= 1 && !AdjustingSeat)
        {
            //store first user touch and second user touch
            touch1 = Touch.activeTouches[0];

            //2nd touch is stored only if it exists if not it ha ienmpty data in it. adn some other functions dont accept it that way so its neccesary to set empty data to it (to prevent errors in code)
            if (Touch.activeTouches.Count > 1)
                touch2 = Touch.activeTouches[1];


            //save the connected trailers count
            totalConnectedTrailersCount = target.totalConnectedTrailers;



            //do stufs that must happen with more than one touch. (such as zoom in or zoom out)
            if (Touch.activeTouches.Count > 1)
                MyZoomCamera(touch1, touch2);


            // Rotation runs only while this flag is true; it is cleared whenever no touch is
            // active or the seat is being adjusted.
            if(CanRotateCamByTouch)
                MyRotateCameraByTouch(touch1);

            // A first finger that lands off the UI turns the camera from its next frame on.
            if (touch1.phase == TouchPhase.Began)
                CanRotateCamByTouch = !PointerOverUI(touch1.finger.index);
        }
        else
        {
            //if no touches, reset touchs ids to 0 or initial states
            mySpecialRotCamTouchID = -2;

            CanRotateCamByTouch = false;
            CanPinchZoomCam = false;
        }//if (Touch.activeTouches.Count >= 1 && !AdjustingSeat) end
    }//private void Update() end






    //private void ResetCamRot()
    //
    //resets rotation estimation vector3 to initial state
    private void ResetCamRot()
    {
        //reset rotation estimator
        _rot = new Vector2(0, 0);
    }//private void ResetCamRot() end





    //private void MyRotateCameraByTouch(Touch myTouch)
    //
    //Rotate camera with touch. (dragging the screen)
    private void MyRotateCameraByTouch(Touch myTouch)
    {
        // Capture the delta position
        Vector2 deltaPosition = myTouch.delta;


        // Once a frame is applied, frames within touchRotateInterval after it are dropped along
        // with their delta, so a steady drag rotates about four times a second.
        if (Time.time - LastTouchTime <= touchRotateInterval)
        {
            return;
        }


        //save the last touch time
        LastTouchTime = Time.time;




        // Estimate the rotation based on the horizontal and vertical delta positions
        _rot.x -= deltaPosition.y * rotationSmoothing * Time.deltaTime * 50;
        // Vertical drag drives pitch and horizontal drag drives yaw. Time.deltaTime times 50 is 1
        // at 50 fps, so 10 px at rotationSmoothing 0.5 adds 5 degrees. _rot itself is never
        // clamped, so dragging past a limit must be undone before the camera turns back.
        _rot.y += deltaPosition.x * rotationSmoothing * Time.deltaTime * 50;



        //set the camera rotation bu using new calculation
        transform.localRotation = Quaternion.Euler(ClampAngle(_rot.x, verticalMinAngle, verticalMaxAngle), ClampAngle(_rot.y, -240, 240), 0.0f);
    }//private void MyRotateCameraByTouch(Touch myTouch) END








    //LateUpdate event thats run every frame after Update
    private void LateUpdate()
    {
        // return if touch count is 0
        if (Touch.activeTouches.Count <= 0)
            return;


        //look pos estimation based on target transform rotation
        _newLookDir = target.transform.right * 1 + target.transform.up * 0.3f;

        //velocity set into look dir 
        _lookDir = Vector3.SmoothDamp(_lookDir, _newLookDir, ref _lookDirVel, 0.05f);

        // get look position
        _lookAtPosition = targetTransform.position + _lookDir * 0.075f;





        // Calculate the new position of the camera
        Vector3 newPosition = _lookAtPosition + target.transform.TransformVector(targetPositionOffset);

        // Use SmoothDamp to smoothly interpolate the current position to the new position, also responds to acceleration drops and hits
        Vector3 finalPos = Vector3.SmoothDamp(transform.position, newPosition, ref _accelerationChangeVelocity, 0.05f);


        if (shakeMaxOffset > 0)
        {
            // Apply the final position to the camera ussing transform world direction after smothing motions
            transform.position = targetTransform.position + target.transform.TransformVector(targetPositionOffset);
            transform.Translate(finalPos - transform.position, Space.World);
        }
        else
        {
            //apply the final position to the camera serie using simple transform because as it seem cameralook is using absolute positioning and man cant shake it (as result it must follow model using extrapolation
            transform.position = finalPos;
        }
    }//private void LateUpdate() END





    //OnEnable event that run each time this object becomes active
    private void OnEnable()
    {
        //reset look direction estimator on enabling
        ResetCamRot();
    }//private void OnEnable() END






    //public float ClampAngle(float angle, float min, float max)
    //
    ////Clam angles between numbers. use to limit rotation to prevent over rotation for looking angles
    public float ClampAngle(float angle, float min, float max)
    {
        // Centres a 360 degree window on the middle of the range so an angle is clamped against
        // its nearest equivalent: for min -30 and max 60, start is -165; 400 gives floor 360 and
        // stays inside 330 to 420, while 100 gives floor 0 and clamps to 60.
        float start = (min + max) * 0.5f - 180;
        // FloorToInt rounds toward negative infinity, so angles below start shift down a full turn
        // rather than toward zero.
        float floor = Mathf.FloorToInt((angle - start) / 360) * 360;

        return Mathf.Clamp(angle, min + floor, max + floor);
    }//public float ClampAngle(float angle, float min, float max) END






    // void AdjustingSeatStatus(bool SeatAdjustmentStatus)
    //
    // temporarly changes targeting point and rotation point of main camera by seat adjuster
    public void AdjustingSeatStatus(bool SeatAdjustmentStatus)
    {
        //set state
        AdjustingSeat = SeatAdjustmentStatus;
    }//void AdjustingSeatStatus(bool SeatAdjustmentStatus) END







    //private void MyZoomCamera(Touch touch1, Touch touch2)
    //
    //zooms camera if user touches screen with two fingers
    private void MyZoomCamera(Touch touch1, Touch touch2)
    {
        //check if either finger just got touched in current frame so we know we need to create starting zoom values for current touch
        if(touch1.phase == TouchPhase.Began || touch2.phase == TouchPhase.Began)
        {
            // Calculate the distance between the two initial touch positions
            prevTouchDist = Vector2.Distance(touch1.screenPosition, touch2.screenPosition);

            //now do a checenk again but need to make sure 2nd touch if it one fingeer counds we dont assign 0 values to it prematurly. only assign 0 value
            //if all above conditions are met and its certaen 2nd touch already resided
            if (Touch.activeTouches.Count > 1)//need to make seure its second touch touchcount is not 0
            {
                //advanced check here to see if it a string touch
                if(touch2.phase == TouchPhase.Began)
                {
                    // Calculate the distance between the two initial touch positions
                    prevTouchDist = Vector2.Distance(touch1.screenPosition, touch2.screenPosition);
                }//if (touch2.phase == TouchPhase.Began) END
            }//if (Touch.activeTouches.Count > 1) END
        }//if(touch1.phase == TouchPhase.Began) END






        // Calculate the current distance between the two touch points
        currTouchDist = Vector2.Distance(touch1.screenPosition, touch2.screenPosition) - prevTouchDist;

        //zoom distance 
        distance = 4.5f - (currTouchDist * 0.02f);

        //clamp distance inside rigidbody characters coliders rotation
        if (distance < 0.3f)
            distance = 0.3f;




        //adjust disatcne of camera zoom along the target's own forward (LateUpdate turns this local offset with the target)
        targetPositionOffset = Vector3.up / 80 + Vector3.forward * (distance / 100);
    }//private void MyZoomCamera(Touch touch1, Touch touch2) END




}//public class CameraTest : MonoBehaviour END
