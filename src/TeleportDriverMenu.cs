/*
 * Menu that moves the driver on foot to one of the player's garages. Awake wires each garage
 * button to its own index and wires the close button. OnEnable runs each time the menu is shown
 * and lets only owned garages be picked. A pick moves the driver and then closes the menu through
 * the same path as the close button.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeleportDriverMenu : MonoBehaviour
{
    [SerializeField] private Button[] allTeleportToGarageButts = null;
    [SerializeField] private Button closeThisMenuButton = null;

    private void Awake()
    {
        for (int i = 0; i < allTeleportToGarageButts.Length; i++)
        {
            // A C# for loop shares one variable across passes, so each pass copies it to keep its
            // own index for the listener.
            int newButtIndex = i;
            allTeleportToGarageButts[i].onClick.AddListener(delegate { TeleportDriverToSelectedGarage(newButtIndex); });
        }

        closeThisMenuButton.onClick.AddListener(CloseThisMenu);
    }

    private void OnEnable()
    {
        for (int i = 0; i < allTeleportToGarageButts.Length; i++)
        {
            // Row 4 of the ownership table is read by button index. 1 marks an owned garage, and
            // any other value disables the button.
            if (MyGameManager.instance.playerRecordFile.assettTypesIDOwnedStatus[4][i] == 1)
            {
                allTeleportToGarageButts[i].interactable = true;
            }
            else
            {
                allTeleportToGarageButts[i].interactable = false;
            }
        }
    }

    private void TeleportDriverToSelectedGarage(int selectedGarageIndex)
    {
        // The driver on foot lands at the garage's driver point.
        Transform garageDriverPoint = MyGameManager.instance.allGaragesDriverDefPosRotPoints[selectedGarageIndex];
        // FindObjectOfType takes the first driver it finds, so one must exist in the scene.
        FindObjectOfType<MyTruckDriver>().transform.SetPositionAndRotation(garageDriverPoint.position, garageDriverPoint.rotation);

        CloseThisMenu();
    }

    private void CloseThisMenu()
    {
        // Undoes what MyTruckDriver did when it opened this menu.
        gameObject.SetActive(false);
        MyVehicleInputController.instance.enabled = true;
        MyAppControllerScript.instance.mainMenuIsOpen = false;
    }
}
