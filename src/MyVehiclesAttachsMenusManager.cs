using UnityEngine;
using UnityEngine.UI;

public class MyVehiclesAttachsMenusManager : MonoBehaviour
{
    //the environment object holding the attachment libraries, read by the attachment menus
    public GameObject Activenv_container;

    //the buttons opening the wheels, truck exterior, truck interior and trailer exterior menus
    [SerializeField] private Button[] allAttachsMenusButts;

    //each menu is offered for the vehicle on display that it fits
    private void OnEnable()
    {
        GameObject currVehicle = CustomizationSceneManager.instance.currOnDisplayVehicle;
        bool itsATruck = currVehicle != null && currVehicle.GetComponent<VehicleProfiles>().vehicleType != MyGameManager.VehicleType.Trailer;
        allAttachsMenusButts[0].interactable = currVehicle != null;
        allAttachsMenusButts[1].interactable = itsATruck;
        allAttachsMenusButts[2].interactable = itsATruck;
        allAttachsMenusButts[3].interactable = currVehicle != null && !itsATruck;
    }
}
