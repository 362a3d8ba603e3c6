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
            // Each press opens the pump's menu, and only while there is a current truck.
            MyVehicleInputController.instance.ChangeNormalFuelMenuStatus(true);
        }
    }    //OpenNormalFuelMenu
}
