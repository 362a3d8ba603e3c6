using UnityEngine;

public class MyVehiclesAttachsMenusManager : MonoBehaviour
{
    //the environment object holding the attachment libraries, read by the attachment menus
    public GameObject Activenv_container;
}
