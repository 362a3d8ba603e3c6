/*
 * Drives the in-truck functions panel: a main button that toggles a panel, sub-menu buttons that
 * keep one sub-panel open at a time, and two held buttons that work the active truck's cab window
 * every frame. OnEnable takes the active truck's vehicle-functions component each time the object
 * is shown. Update acts on that component and does nothing while no truck is active. Closing the
 * main menu also closes the open sub menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleFuncsMenusManager : MonoBehaviour
{
    [SerializeField] private Button mainMenuButt = null;
    [SerializeField] private GameObject mainMenuObj = null;

    [SerializeField] private Button[] allSubMenuButts = null;
    [SerializeField] private GameObject[] allSubMenuObjs = null;
    /// <summary>
    /// Index of the sub menu opened last. It starts at 0, so the first close check looks at sub
    /// menu 0, and the activeSelf test handles it whether or not that menu is open.
    /// </summary>
    private int currSubMenuIndex;

    [SerializeField] private MyMobileInputButton[] cabWindowsButts = null;
    private MyVehicleFunctions currTruckVFScript;

    private Color disabledColor;
    private Color enabledColor;

    private void OnEnable()
    {
        mainMenuButt.interactable = true;

        // Slot 0 is the truck. A null result clears the cached script, and CheckCabWindow then
        // skips its work.
        Transform activeTruck = MyVehicleInputController.instance.GetReqdActiveVehicle(0);

        if (activeTruck)
        {
            currTruckVFScript = activeTruck.GetComponent<MyVehicleFunctions>();
        }
        else
        {
            currTruckVFScript = null;
        }
    }

    private void Awake()
    {
        enabledColor = allSubMenuButts[0].image.color;
        disabledColor = allSubMenuButts[0].colors.disabledColor;

        mainMenuButt.onClick.AddListener(OpenOrCloseMainMenu);

        for (int i = 0; i < allSubMenuButts.Length; i++)
        {
            int newButtIndex = i;
            // Each button index opens the sub-menu object at the same index, so the two arrays
            // must line up.
            allSubMenuButts[i].onClick.AddListener(delegate { OpenNewSubMenu(newButtIndex); });
        }
    }

    private void OpenOrCloseMainMenu()
    {
        if (mainMenuObj.activeSelf)
        {
            ClosePrevSubMenu();
            mainMenuObj.SetActive(false);
        }
        else
        {
            mainMenuObj.SetActive(true);
        }
    }

    private void OpenNewSubMenu(int newSubMenuIndex)
    {
        ClosePrevSubMenu();

        // Update Prev Sub Menu Info
        currSubMenuIndex = newSubMenuIndex;

        // Open New Sub Menu
        allSubMenuObjs[newSubMenuIndex].SetActive(true);
    }

    private void ClosePrevSubMenu()
    {
        // Check if there is an Open Menu
        if (allSubMenuObjs[currSubMenuIndex].activeSelf)
        {
            allSubMenuObjs[currSubMenuIndex].SetActive(false);
        }
    }

    private void Update()
    {
        CheckCabWindow();
    }

    /// <summary>
    /// The cab window goes up while the first window button is held and down while the second
    /// is; let go, it stops where it is.
    /// </summary>
    private void CheckCabWindow()
    {
        if (currTruckVFScript == null)
        {
            return;
        }

        // This is looked up every frame under the truck, so a truck must have one in its children
        // or the calls below throw.
        InteriorWindow cabWindow = currTruckVFScript.GetComponentInChildren<InteriorWindow>();
        if (cabWindowsButts[0].isPressed)
        {
            cabWindow.CloseWindow();
        }
        else if (cabWindowsButts[1].isPressed)
        {
            cabWindow.OpenWindow();
        }
        else
        {
            cabWindow.StopWindow();
        }
    }
}
