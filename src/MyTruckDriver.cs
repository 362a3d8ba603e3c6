/*
 * Moves an on-foot driver's Rigidbody from two on-screen joysticks and opens a teleport menu from
 * a button. OnEnable copies the movement and look settings from the MyGameManager singleton into
 * private fields, and OnDisable writes them back, so the manager holds the values while this
 * driver is inactive. FixedUpdate moves and turns the body only while the MyVehicleInputController
 * on the same object is enabled and pauseMenuIsOpen is false. When another Driver-tagged object
 * from a different vehicle touches this one, that driver is flagged for the teleport and this one
 * is deactivated.
 */
using PELLANOR.Common.Vehicles;
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(CapsuleCollider))]
public class MyTruckDriver : MonoBehaviour
{
    [HideInInspector]
    public string DriverName;

    [SerializeField]
    private Rigidbody DriverRB;

    [SerializeField]
    private Transform DriverT;

    public GameObject DriverJoysticksObj;

    public MyJoystick MoveDriverJoystick;

    public MyJoystick RotateDriverJoystick;

    public AudioSource FootStepNoise;

    [SerializeField]
    private Button openTeleportMenuButton;

    [SerializeField]
    private GameObject teleportMenuObj;
    // ================ Driver Variables Start ================

    float moveSpeed;
    float rotateSpeed;
    float gravity;

    float maximumY;
    /// <summary>
    /// Upper bound, per horizontal axis, on the velocity change added in one physics step.
    /// </summary>
    float maxVelocityChange;
    float minimumY;
    float sensitivityX;
    float sensitivityY;
    float _rotationY;

    #region For Driver Enter And Exit From Vehicle

    /// <summary>
    /// The Vehicle on this same object, fetched in OnEnable; OnTriggerEnter compares it to tell
    /// this vehicle's drivers from drivers of other vehicles.
    /// </summary>
    PELLANOR.Common.Vehicles.Vehicle SelectedVehicle;

    float MinSpeedToEnterExit;

    [HideInInspector]
    public bool pauseMenuIsOpen;

    [HideInInspector]
    public bool teleportingDriverToCabin;

    #endregion

    MyVehicleInputController myVehicleInpContScript;

    [HideInInspector]
    public bool driverInTheChairLift;

    // ================ Driver Variables End ================
    private void Awake()
    {
        // Fetched in Awake; FixedUpdate and OpenTeleportDriverMenu both read this controller and
        // need it present on the same object.
        myVehicleInpContScript = GetComponent<MyVehicleInputController>();
        
        openTeleportMenuButton.onClick.AddListener(OpenTeleportDriverMenu);
    }

    private void OpenTeleportDriverMenu()
    {
        teleportMenuObj.SetActive(true);
        // Disabling the input controller also stops FixedUpdate from moving the driver, because
        // FixedUpdate checks this flag.
        myVehicleInpContScript.enabled = false;
        MyAppControllerScript.instance.mainMenuIsOpen = true;

        // Clears the selected city hub and marks the city menu closed while the teleport menu is
        // shown.
        MyAppControllerScript.instance.SetSelectedCityHubToNone();
        MyAppControllerScript.instance.cityMenuIsOpen = false;
    }

    #region DriverEnableDisable

    private void OnEnable()
    {
        SelectedVehicle = GetComponent<PELLANOR.Common.Vehicles.Vehicle>();

        MinSpeedToEnterExit = MyGameManager.instance.MinSpeedRequiredToEnterExitVehicle;
        moveSpeed = MyGameManager.instance.driverMoveSpeed;
        gravity = MyGameManager.instance.driverGravity;
        rotateSpeed = MyGameManager.instance.driverRotateSpeed;
        #region For Mouse Look Angle Clamp
        maximumY = MyGameManager.instance.maximumY;
        maxVelocityChange = MyGameManager.instance.maxVelocityChange;
        minimumY = MyGameManager.instance.minimumY;
        sensitivityX = MyGameManager.instance.sensitivityX;
        sensitivityY = MyGameManager.instance.sensitivityY;
        _rotationY = MyGameManager.instance.driver_rotationY;
        #endregion

    }
    private void OnDisable()
    {
        MyGameManager.instance.driverMoveSpeed = moveSpeed;
        MyGameManager.instance.driverRotateSpeed = rotateSpeed;
        MyGameManager.instance.driverGravity = gravity;
        #region For Mouse Look Angle Clamp
        MyGameManager.instance.maximumY = maximumY;
        MyGameManager.instance.maxVelocityChange = maxVelocityChange;
        MyGameManager.instance.minimumY = minimumY;
        MyGameManager.instance.sensitivityX = sensitivityX;
        MyGameManager.instance.sensitivityY = sensitivityY;
        MyGameManager.instance.driver_rotationY = _rotationY;
        #endregion
    }
    #endregion

    // Every physics update, you move the player's rigidbody
    private void FixedUpdate()
    {
        // With the controller disabled or a pause flagged, nothing here touches the body.
        if (myVehicleInpContScript.enabled == true && !pauseMenuIsOpen)
        {
            // Joystick x maps to local x and joystick y to local z, so the vector is flat until
            // TransformDirection turns it into world space for the facing.
            Vector3 targetVelocity = new(MoveDriverJoystick.inputVector.x, 0, MoveDriverJoystick.inputVector.y);

            if (targetVelocity.sqrMagnitude != 0)
            {
                if (!FootStepNoise.isPlaying)
                {
                    FootStepNoise.Play();
                }

                Quaternion desiredRot = Quaternion.LookRotation(DriverT.TransformDirection(targetVelocity));
                // Turns at most 540 degrees per second; at a 0.02 s fixed step that is 10.8
                // degrees per call.
                DriverT.rotation = Quaternion.RotateTowards(DriverT.rotation, desiredRot, 540 * Time.fixedDeltaTime);
                targetVelocity *= moveSpeed;

                Vector3 flatUpDir = new Vector3(DriverT.up.x, 0, DriverT.up.z);

                // Apply gravity
                DriverRB.AddForce(flatUpDir * gravity, ForceMode.Acceleration);

                // Apply a force that attempts to reach our target velocity
                Vector3 velocity = DriverRB.velocity;
                // Each axis is clamped: with a target x of 5, a current x of 1 and
                // maxVelocityChange of 2, the change of 4 becomes 2. Y is zeroed so this force
                // never alters vertical speed.
                Vector3 velocityChange = (targetVelocity - velocity);
                velocityChange.x = Mathf.Clamp(velocityChange.x, -maxVelocityChange, maxVelocityChange);
                velocityChange.z = Mathf.Clamp(velocityChange.z, -maxVelocityChange, maxVelocityChange);
                velocityChange.y = 0;
                DriverRB.AddForce(velocityChange, ForceMode.VelocityChange);
            }
            else
            {
                // Stop the footstep sound
                FootStepNoise.Stop();

                // The driver stands upright and keeps the way he faces.
                var step = 540 * Time.fixedDeltaTime;
                // With no input, the rotation eases at the same 540 degrees per second toward the
                // current facing with its pitch removed, and all linear and angular velocity is
                // cut so the driver stops at once.
                DriverT.rotation = Quaternion.RotateTowards(DriverT.rotation, Quaternion.LookRotation(new Vector3(DriverT.forward.x, 0, DriverT.forward.z)), step);
                DriverRB.angularVelocity = Vector3.zero;

                DriverRB.velocity = Vector3.zero;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Driver"))
        {
            // Acts only on a driver whose parent Vehicle differs from this driver's own; drivers
            // of the same vehicle are ignored.
            if (other.TryGetComponent(out MyTruckDriver otherDriver) && (other.GetComponentInParent<Vehicle>() != SelectedVehicle))
            {
                otherDriver.pauseMenuIsOpen = true;
                otherDriver.teleportingDriverToCabin = true;

                // Deactivating this object runs OnDisable, which writes the settings back to
                // MyGameManager.
                gameObject.SetActive(false);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Driver"))
        {
            if (other.TryGetComponent(out MyTruckDriver otherDriver))
            {
                // Only the pause flag is cleared; teleportingDriverToCabin stays set.
                otherDriver.pauseMenuIsOpen = false;
            }
        }
    }
}
