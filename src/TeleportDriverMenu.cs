using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each garage button maps by array index to the garage with the same index.
/// </summary>
public class TeleportDriverMenu : MonoBehaviour
{
    [SerializeField] private Button[] allTeleportToGarageButts = null;
    [SerializeField] private Button closeThisMenuButton = null;

    private void Awake()
    {
        for (int i = 0; i < allTeleportToGarageButts.Length; i++)
        {
            // Copy the loop index so each listener keeps its own garage index; capturing i itself
            // would give every button the final loop value.
            int newButtIndex = i;
            allTeleportToGarageButts[i].onClick.AddListener(delegate { TeleportDriverToSelectedGarage(newButtIndex); });
        }

        closeThisMenuButton.onClick.AddListener(CloseThisMenu);
    }

    private void OnEnable()
    {
        for (int i = 0; i < allTeleportToGarageButts.Length; i++)
        {
            // Rechecked on every enable so garages unlocked since the last opening become
            // selectable.
            if (GameplayManager.mainMenusManagerScript.CheckIfSelectedGarageIsActiveOrNot(i))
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
        // Runs stage 1 and then stage 2 before the garage flag is set and the garage selection
        // click is simulated.
        GameplayManager.instance.GotoStage(1);
        GameplayManager.instance.GotoStage(2);

        GameplayManager.mainMenusManagerScript.SetIfPlayerIsGarage(true, selectedGarageIndex);

        // Simulate Garage Menu Chooser Click
        GameplayManager.mainMenusManagerScript.garageMenuChecker.garagesManager.DoSelectNewGarage(true);
    }

    private void CloseThisMenu()
    {
        GameplayManager.mainMenusManagerScript.GotoMenu(3);
    }
}
