using UnityEngine;

public class MyFuelPumpDetector : MonoBehaviour
{

    [SerializeField] private UnityEngine.UI.Button openNormalFuelMenuButton;

    private void Awake ()
    {
        openNormalFuelMenuButton.onClick.AddListener(OpenNormalFuelMenu);
        // MyFuelPumpMenu.instance is set in that menu's own Awake, so it must already have run.
        // The menu starts hidden until the player enters a zone.
        MyFuelPumpMenu.instance.gameObject.SetActive(false);
    }


    private void OnTriggerEnter(Collider other)
    {
        // The tag compare is case-sensitive, so the player must be tagged exactly "player".
        if (other.tag == "player")
        {
            MyFuelPumpMenu.instance.gameObject.SetActive(true);
        }
    }


    private void OnTriggerExit ( Collider other )
    {
        if ( other.tag == "player" )
        {
            // Walking away from the pump closes its menu.
            MyVehicleInputController.instance.ChangeNormalFuelMenuStatus(false);
        }
    }

    private void OpenNormalFuelMenu ()
    {
        Debug.Log("ok");
        if (MyVehicleInputController.instance.GetReqdActiveVehicle(0))
        {
            // Each press moves the current car 0.2 units along world X, and only while driving.
            Vector3 offset = new Vector3(0.2f, 0f, 0f);
            MyVehicleInputController.instance.GetReqdActiveVehicle(0).position
            = MyVehicleInputController.instance.GetReqdActiveVehicle(0).position + offset;
        }
    }    //OpenNormalFuelMenu
}
