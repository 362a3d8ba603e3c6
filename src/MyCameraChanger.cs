using UnityEngine;
using UnityEngine.Events;
using PELLANOR.VehiclePhysics2;
using PELLANOR.VehiclePhysics2.Cameras;

/// <summary>
/// Cycles through the child cameras of this object and points the vehicle's camera origins at the
/// active one.
/// </summary>
public class MyCameraChanger : MonoBehaviour //This script is attached to the "MyMainCamerasList" object
{
    public UnityEvent camhHasChanged;

    [SerializeField] private VehicleController parentVCScript;
    [HideInInspector] public int currentCameraIndex = 0;
    private int totalCameras;

    [SerializeField] private GameObject InteriorItemsObj;
    [SerializeField] private Camera[] MyCameras;

    //NOTE: The look speed for movement all depends of the "rotate look speed" of the original camera, so choose one should i want to equalize them all so that they look the same.

    public MyVehicleCamera GetInCabinCamScript()
    {
        // Index 9 must be the in-cab camera carrying MyVehicleCamera, the same index
        // ChangeCameraSettings leaves alone.
        return MyCameras[9].gameObject.GetComponent<MyVehicleCamera>();
    }


    void Start()
    {
        // Cycling counts children, so MyCameras needs an entry for every child index.
        totalCameras = transform.childCount;
    }

    public void DisableAllCameras(int driverNewPosStatus)
    {
        for (int i = 0; i < totalCameras; i++)
        {
            if (transform.GetChild(i).gameObject.activeInHierarchy == true)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The value 99 means advance to the next camera and wrap to 0 after the last. Any other value
    /// is used as is and must be a valid child index.
    /// </summary>
    public void EnableNextOrSelectedCamera(int SelectedCamIndex = 99) //This will allow me to choose which camera, when needed.
    {
        if (SelectedCamIndex == 99)
        {
            currentCameraIndex++;

            if (currentCameraIndex >= totalCameras)
                currentCameraIndex = 0;
        }
        else
            currentCameraIndex = SelectedCamIndex;

        // This only activates the chosen camera. Others stay on unless DisableAllCameras ran
        // first.
        transform.GetChild(currentCameraIndex).gameObject.SetActive(true);
        ChangeCameraSettings();
    }

    /// <summary>
    /// Back to the in-cab camera (index 9) with every other camera off.
    /// </summary>
    public void ReturnToDriverSeat()
    {
        DisableAllCameras(0);
        EnableNextOrSelectedCamera(9);
    }

    private void ChangeCameraSettings()
    {
        if (currentCameraIndex != 9) //Don't change whiile in ThirdPersonInCab
        {
            // Requires at least two side and two top camera origins on the vehicle controller.
            parentVCScript.sideCameraOrigins[0].cameraObject = MyCameras[currentCameraIndex];
            parentVCScript.sideCameraOrigins[1].cameraObject = MyCameras[currentCameraIndex];
            parentVCScript.topCameraOrigins[1].cameraObject = MyCameras[currentCameraIndex];

            parentVCScript.sideCameraOrigins[0].cameraFixed = true;
            parentVCScript.sideCameraOrigins[1].cameraFixed = true;
        }

        // Listeners are notified on every change, including a switch to index 9.
        camhHasChanged.Invoke();
    }
}
