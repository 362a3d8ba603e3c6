/*
 * Recovery menu that moves the active truck, and its trailer if it has one, either to the nearest
 * city teleport point or into an owned garage, paid in cash or by a watched ad. Each destination
 * button stores the destination kind and the garage in fields. Later the cash path, or
 * RewardThePlayer after the ad, reads those fields in RecoverVehiclesNow, so they must be set
 * before either path runs. OnEnable refreshes garage capacities. Closing sets the time scale back
 * to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class VehicleRecoveryMenu : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the instance that wakes last is the one kept. RewardThePlayer is public so
    /// code outside this class can report the ad result to it.
    /// </summary>
    public static VehicleRecoveryMenu instance;

    [SerializeField] private GameObject allGaragesButtsParentObj = null;

    [SerializeField] private Button buyRecoveryToNearestPointButt = null;
    [SerializeField] private Button freeRecoveryToNearestPointButt = null;
    [SerializeField] private Button[] buyRecoveryToSelectedGarageButts = null;
    [SerializeField] private Button[] freeRecoveryToSelectedGarageButts = null;
    [SerializeField] private Button closeThisMenuButton = null;

    [SerializeField] private GameObject rejectPurchaseMenu = null;

    [SerializeField] private Text[] allGaragesCapacityTexts = null;

    [SerializeField] private int recoveryPrice = 19;

    /// <summary>
    /// 0 means the nearest teleport point and 1 means the garage in selectedGarageForRecoveryIndex.
    /// RecoverVehiclesNow branches on this value.
    /// </summary>
    private int recoveryDestinationType;
    private int selectedGarageForRecoveryIndex;

    private bool gotActiveJob;

    private void Awake()
    {
        instance = this;

        // Start as Inactive
        allGaragesButtsParentObj.SetActive(false);
    }

    private void OnEnable()
    {
        Debug.LogWarning("Enable");

        // During a job its vehicles go to the nearest point only; otherwise each garage is
        // offered while it has room for the truck and its trailer.
        gotActiveJob = MyGameManager.instance.playerRecordFile.activeJobValues != null;
        allGaragesButtsParentObj.SetActive(!gotActiveJob);

        for (int i = 0; i < allGaragesCapacityTexts.Length; i++)
        {
            // Slot 0 is the truck and slot 1 is the trailer. The count method treats a trailer
            // index of -1 as a truck with no trailer.
            int spacesCount = GetSelectedGarageAvailableRecoverySpacesCount(i, MyVehicleInputController.instance.GetReqdActiveVehicleOrigIndex(0),
                MyVehicleInputController.instance.GetReqdActiveVehicleOrigIndex(1));

            allGaragesCapacityTexts[i].text = spacesCount.ToString();
            // A garage that is not owned or has no fitting bays shows 0, and both of its buttons
            // are turned off.
            buyRecoveryToSelectedGarageButts[i].interactable = spacesCount > 0;
            freeRecoveryToSelectedGarageButts[i].interactable = spacesCount > 0;
        }
    }

    /// <summary>
    /// The empty bays of an owned garage that the truck can take, as many as its trailer can take
    /// too when it has one (-1: none); 0 for a garage the player does not own.
    /// </summary>
    private int GetSelectedGarageAvailableRecoverySpacesCount(int selectedGarageIndex, int activeTruckOrigIndex, int activeTrailerOrigIndex)
    {
        PlayerStatus playerRecordFile = MyGameManager.instance.playerRecordFile;

        if (playerRecordFile.assettTypesIDOwnedStatus[4][selectedGarageIndex] != 1)
        {
            return (0);
        }

        int[] emptyBaysCount = new int[2];

        for (int j = 0; j < playerRecordFile.delBaysInfoListFromOrig[selectedGarageIndex].Length; j++)
        {
            // Each bay record is split on '*'. Field 0 equal to "0" marks the bay as empty, and
            // field 1 is the type index the bay is counted under. For example, records "0*0",
            // "0*1" and "1*0" give one empty bay in each of the two counts.
            string[] bayInfo = playerRecordFile.delBaysInfoListFromOrig[selectedGarageIndex][j].Split('*');

            if (bayInfo[0] == "0")
            {
                emptyBaysCount[int.Parse(bayInfo[1])]++;
            }
        }

        // With a trailer the smaller count wins, because both vehicles need a bay. For example, 3
        // truck bays and 1 trailer bay give 1.
        return (activeTrailerOrigIndex == -1 ? emptyBaysCount[(int)MyGameManager.VehicleType.Truck]
            : Mathf.Min(emptyBaysCount[(int)MyGameManager.VehicleType.Truck], emptyBaysCount[(int)MyGameManager.VehicleType.Trailer]));
    }

    private void Start()
    {
        buyRecoveryToNearestPointButt.onClick.AddListener(BuyLocalPointRecovery);
        freeRecoveryToNearestPointButt.onClick.AddListener(FreeLocalPointRecovery);

        for (int i = 0; i < buyRecoveryToSelectedGarageButts.Length; i++)
        {
            // Each listener keeps its own garage index.
            int newButtIndex = i;
            buyRecoveryToSelectedGarageButts[i].onClick.AddListener(delegate { BuySelectedGarageRecovery(newButtIndex); });
            freeRecoveryToSelectedGarageButts[i].onClick.AddListener(delegate { FreeSelectedGarageRecovery(newButtIndex); });
        }

        closeThisMenuButton.onClick.AddListener(CloseThisMenu);
    }

    private void CloseThisMenu()
    {
        // Sets game speed back to normal when the menu goes away, whether from the close button or
        // after a recovery.
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    private void BuyLocalPointRecovery()
    {
        recoveryDestinationType = 0;
        BuyRecoveryIfEnoughCash();
    }

    private void FreeLocalPointRecovery()
    {
        recoveryDestinationType = 0;
        ShowAd();
    }

    /// <summary>
    /// The truck goes to the city teleport point nearest to it, its trailer with it as coupled.
    /// </summary>
    private void RecoverVehiclesToLocalPointNow()
    {
        Transform truckT = MyVehicleInputController.instance.GetReqdActiveVehicle(0);
        // Starts with the first point and keeps the closest one by straight-line distance. On a
        // tie the earlier point stays.
        Transform nearestPoint = MyGameManager.instance.allCitiesTeleportPoints[0];

        for (int i = 1; i < MyGameManager.instance.allCitiesTeleportPoints.Length; i++)
        {
            if (Vector3.Distance(truckT.position, MyGameManager.instance.allCitiesTeleportPoints[i].position) < Vector3.Distance(truckT.position, nearestPoint.position))
            {
                nearestPoint = MyGameManager.instance.allCitiesTeleportPoints[i];
            }
        }

        Transform trailerT = MyVehicleInputController.instance.GetReqdActiveVehicle(1);

        if (trailerT != null)
        {
            // The trailer's pose is taken relative to the truck before the truck moves, then
            // rebuilt from the truck's new pose, so the coupling keeps its shape. For example, a
            // trailer 8 units behind the truck ends up 8 units behind the teleport point, turned
            // the same way.
            Vector3 trailerLocalPos = truckT.InverseTransformPoint(trailerT.position);
            Quaternion trailerLocalRot = Quaternion.Inverse(truckT.rotation) * trailerT.rotation;

            PlaceVehicleAtPoint(truckT, nearestPoint.position, nearestPoint.rotation);
            PlaceVehicleAtPoint(trailerT, truckT.TransformPoint(trailerLocalPos), truckT.rotation * trailerLocalRot);
        }
        else
        {
            PlaceVehicleAtPoint(truckT, nearestPoint.position, nearestPoint.rotation);
        }
    }

    private void BuySelectedGarageRecovery(int selectedgarageIndex)
    {
        recoveryDestinationType = 1;
        selectedGarageForRecoveryIndex = selectedgarageIndex;
        BuyRecoveryIfEnoughCash();
    }

    private void FreeSelectedGarageRecovery(int selectedgarageIndex)
    {
        recoveryDestinationType = 1;
        selectedGarageForRecoveryIndex = selectedgarageIndex;
        ShowAd();
    }

    /// <summary>
    /// The truck and its trailer each go to an empty bay of their own type in the garage.
    /// </summary>
    private void RecoverVehiclesToSelectedGarageNow()
    {
        for (int v = 0; v < 2; v++)
        {
            Transform vehicleT = MyVehicleInputController.instance.GetReqdActiveVehicle(v);

            if (vehicleT != null)
            {
                // The slot number v is passed as the bay type. The result is used as the child
                // index under the garage's bay holder.
                int bayIndex = MyGameManager.instance.CheckIfThereIsAtLeastOneReqdTypeEmptyDelBayInSelectedGarage(selectedGarageForRecoveryIndex, v);
                Transform bayT = MyGameManager.instance.allGaragesDelBayPointsHolders[selectedGarageForRecoveryIndex].GetChild(bayIndex);

                PlaceVehicleAtPoint(vehicleT, bayT.position, bayT.rotation);
            }
        }
    }

    private void BuyRecoveryIfEnoughCash()
    {
        if (MyGameManager.instance.playerRecordFile.playerCash >= recoveryPrice)
        {
            // The cash is taken and saved before the vehicles move.
            MyGameManager.instance.AddRemoveCash(-recoveryPrice);
            MyGameManager.instance.SavePlayerCashAndFile();
            RecoverVehiclesNow();
        }
        else
        {
            rejectPurchaseMenu.SetActive(true);
        }
    }

    private void PlaceVehicleAtPoint(Transform vehicleT, Vector3 newPos, Quaternion newRot)
    {
        // Velocities are set to zero after the move so the vehicle does not keep its old speed at
        // the new spot. The vehicle needs a Rigidbody, or these lines throw.
        Rigidbody vehicleRB = vehicleT.GetComponent<Rigidbody>();

        vehicleT.SetPositionAndRotation(newPos, newRot);
        vehicleRB.velocity = Vector3.zero;
        vehicleRB.angularVelocity = Vector3.zero;
    }

    private void ShowAd()
    {
        // No recovery happens here. It runs later, and only if RewardThePlayer receives true.
        MyGameManager.instance.myAdsMangScript.RequestingAd(3);
    }

    public void RewardThePlayer(bool watchedFullAd)
    {
        // If the ad is not watched in full, the menu stays open and nothing is charged.
        if (watchedFullAd)
        {
            RecoverVehiclesNow();
        }
    }

    private void RecoverVehiclesNow()
    {
        if (recoveryDestinationType == 0)
        {
            RecoverVehiclesToLocalPointNow();
        }
        else
        {
            RecoverVehiclesToSelectedGarageNow();
        }

        // Closing here covers both the paid and the ad-rewarded recovery.
        CloseThisMenu();
    }
}
