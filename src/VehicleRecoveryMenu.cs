using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// RewardThePlayer is public and receives whether the full ad was watched.
/// </summary>
public class VehicleRecoveryMenu : MonoBehaviour
{
    public static VehicleRecoveryMenu instance;

    [SerializeField] private GameObject allGaragesButtsParentObj = null;

    [SerializeField] private Button buyRecoveryToNearestPointButt = null;
    [SerializeField] private Button freeRecoveryToNearestPointButt = null;
    [SerializeField] private Button[] buyRecoveryToSelectedGarageButts = null;
    [SerializeField] private Button[] freeRecoveryToSelectedGarageButts = null;
    [SerializeField] private Button closeThisMenuButton = null;

    [SerializeField] private GameObject rejectPurchaseMenu = null;

    [SerializeField] private Text[] allGaragesCapacityTexts = null;

    private int recoveryPrice = 19;

    private int recoveryDestinationType;
    private int selectedGarageForRecoveryIndex;

    private bool gotActiveJob;

    private void Awake()
    {
        // Each Awake overwrites the static reference, so the most recently awakened menu is the
        // one reached through instance.
        instance = this;

        // Start as Inactive
        allGaragesButtsParentObj.SetActive(false);
    }

    private void OnEnable()
    {
        Debug.LogWarning("Enable");
    }

    private int GetSelectedGarageAvailableRecoverySpacesCount(int selectedGarageIndex, int activeTruckOrigIndex, int activeTrailerOrigIndex)
    {
        return (0);
    }

    private void Start()
    {
    }

    private void CloseThisMenu()
    {
        // Restores normal game speed on close, whatever time scale was set while the menu was
        // open.
        Time.timeScale = 1;
    }

    private void BuyLocalPointRecovery()
    {
    }

    private void FreeLocalPointRecovery()
    {
    }

    private void RecoverVehiclesToLocalPointNow()
    {
    }

    private void BuySelectedGarageRecovery(int selectedgarageIndex)
    {
    }

    private void FreeSelectedGarageRecovery(int selectedgarageIndex)
    {
    }

    private void RecoverVehiclesToSelectedGarageNow()
    {
    }

    private void ShowAd()
    {
        MyGameManager.instance.myAdsMangScript.RequestingAd(3);
    }

    public void RewardThePlayer(bool watchedFullAd)
    {
    }

    private void RecoverVehiclesNow()
    {
    }
}
