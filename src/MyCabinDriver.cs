/*
 * Moves the on-foot driver inside the cab with two on-screen joysticks, acting on its Rigidbody in
 * each physics step. Awake borrows the joysticks and their parent object from MyTruckDriver and
 * the footstep AudioSource from SettingsMenu, then sets fixed speeds and limits; OnDisable hides
 * that joystick object again. Each FixedUpdate switches the footstep sound from the move stick and
 * casts a ray down. Only when that ray hits farther than the body-to-feet collider offset does it
 * steer velocity, turn the yaw, add gravity and cap vertical speed. Entering or leaving a
 * SleeperBed trigger switches the sleep menu button on or off.
 */
using UnityEngine;


public class MyCabinDriver : MonoBehaviour
{
    private Rigidbody DriverRB;
    private Transform DriverT;
    private GameObject DriverJoysticksObj;
    private MyJoystick MoveDriverJoystick;
    private MyJoystick RotateDriverJoystick;
    private AudioSource FootStepNoise;
    private float MoveSpeed;
    private float RotateSpeed;
    private float gravity;
    private float maximumY;
    private float maxVelocityChange;
    private float minimumY;
    private float sensitivityX;
    private float sensitivityY;
    private float _rotationY;
    private bool initialSetupDone;


    /// <summary>
    /// The references come from the on-foot driver (MyTruckDriver) and the settings menu, found
    /// even while it is closed.
    /// </summary>
    private void Awake() //so this script (object) is ready before the CabinCameraChanger.cs script's Start() occurs.
    {
        DriverT = transform;
        MyTruckDriver truckDriverScript = FindObjectOfType<MyTruckDriver>(true);
        DriverJoysticksObj = truckDriverScript.DriverJoysticksObj; 
        MoveDriverJoystick = truckDriverScript.MoveDriverJoystick;
        RotateDriverJoystick = truckDriverScript.RotateDriverJoystick;
        FootStepNoise = FindObjectOfType<SettingsMenu>(true).FootStepNoiseObj.GetComponent<AudioSource>();

        GetReqdValues();

        initialSetupDone = true;
    }

    /// <summary>
    /// Fixed tuning values. RotateSpeed is applied in degrees per physics step, and vertical speed
    /// is held between minimumY and maximumY (±60).
    /// </summary>
    private void GetReqdValues()
    {
        MoveSpeed = 3;
        RotateSpeed = 15;
        gravity = 10;
        maximumY = 60;
        maxVelocityChange = 10;
        minimumY = -60;
        sensitivityX = 15;
        sensitivityY = 15;
    }

    private void OnEnable()
    {
        if (initialSetupDone == false)
        return;
    }

    private void OnDisable()
    {
        if (initialSetupDone == false)
        return;

        DriverJoysticksObj.SetActive(false);
    }

    private void FixedUpdate()
    {
        var moveInputMagnitude = new Vector3(MoveDriverJoystick.InputVector.x,
                                            MoveDriverJoystick.InputVector.y,
                                            MoveDriverJoystick.InputVector.z).magnitude;

        // A stick length at or below 0.05 counts as idle, so a resting stick silences the
        // footsteps.
        if (moveInputMagnitude > 0.05f)
        {
            FootStepNoise.enabled = true;
        }
        else
        {
            FootStepNoise.enabled = false;
        }

        Vector3 moveDir = Vector3.zero;
        Ray ray;
        RaycastHit hit;

        // Starts one unit above the driver along its up axis and casts straight down in world
        // space, with no length limit.
        ray = new Ray(DriverT.position + DriverT.up, Vector3.down);


        // If the ray misses or hits within the offset, this step adds no movement, turn, gravity
        // or cap; only the footstep switch above still runs.
        if (Physics.Raycast(ray, out hit) && hit.distance > DriverT.GetChild(1).localPosition.y - DriverT.GetChild(0).localPosition.y) ///(1:BodyCollider, 0:FeetCollider)
        {
            moveDir = DriverT.forward * MoveDriverJoystick.InputVector.z +
                               DriverT.right * MoveDriverJoystick.InputVector.x;


            Vector3 targetVelocity = moveDir * MoveSpeed;

            //Get rb's velocity, convert in local space, zero the vertical axis velocity, and convert back to world space.
            var velocity = DriverT.InverseTransformDirection(DriverT.GetComponent<Rigidbody>().velocity);
            // Zeroing local y leaves vertical motion to gravity and the caps below, so only the
            // horizontal gap to the target is corrected.
            velocity.y = 0;
            velocity = DriverT.TransformDirection(velocity);
            //Calculate the difference between current velocity and desired velocity.
            var velocityChange = targetVelocity - velocity;
            // Limits each step's change to maxVelocityChange times the step. For example, 10 ×
            // 0.02 s gives 0.2 units per second, so reaching full speed 3 takes about 15 steps.
            velocityChange = Vector3.ClampMagnitude(velocityChange, maxVelocityChange * Time.deltaTime);
            //Add the force over one time step to directly change the velocity.
            DriverT.GetComponent<Rigidbody>().AddForce(velocityChange, ForceMode.VelocityChange);

            // Normalizing makes any sideways push turn at the full rate: an x of 0.1 alone becomes
            // 1, giving 15 degrees per step.
            Vector3 RotateDirectionInput = new Vector3(RotateDriverJoystick.InputVector.x,
                                                       RotateDriverJoystick.InputVector.y,
                                                       RotateDriverJoystick.InputVector.z).normalized;


            // Rotate it to match the input vector
            DriverT.eulerAngles += new Vector3(0, RotateDirectionInput.x * RotateSpeed, 0);

            // Keeps only the yaw, so the driver stays upright.
            DriverT.eulerAngles = new Vector3(0, DriverT.eulerAngles.y, 0);


            // The physics. Add gravity.
            DriverT.GetComponent<Rigidbody>().AddForce(new Vector3(0, -gravity, 0));


            // Cap velocity
            if (DriverT.GetComponent<Rigidbody>().velocity.y > maximumY)
            {
                DriverT.GetComponent<Rigidbody>().velocity = new Vector3(DriverT.GetComponent<Rigidbody>().velocity.x, maximumY, DriverT.GetComponent<Rigidbody>().velocity.z);
            }
            if (DriverT.GetComponent<Rigidbody>().velocity.y < minimumY)
            {
                DriverT.GetComponent<Rigidbody>().velocity = new Vector3(DriverT.GetComponent<Rigidbody>().velocity.x, minimumY, DriverT.GetComponent<Rigidbody>().velocity.z);
            }
        }
    }

    // At the sleeper bed the driver may go to sleep.
    private void OnTriggerEnter(Collider other)
    {
        // Only the SleeperBed tag matters here; the exit handler below turns the button off again.
        if (other.CompareTag("SleeperBed"))
        {
            DriverStaminaAndSleepMenu.instance.ChangeOpenConfirmSleepMenuButtonStatus(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("SleeperBed"))
        {
            DriverStaminaAndSleepMenu.instance.ChangeOpenConfirmSleepMenuButtonStatus(false);
        }
    }
}
