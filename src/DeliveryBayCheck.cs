using System.Collections.Generic;
using UnityEngine;

public class DeliveryBayCheck : MonoBehaviour
{
	/// <summary>
	/// The bay's place in the record is its garage and its order among the garage's bays. Its record
	/// string is "taken*bayType*vehicleIndex*names": taken is 1 while a vehicle stands in the bay, and
	/// names are the names of the vehicles and the driver in it, joined by ',' (0 for none).
	/// </summary>
	private void Awake()
	{
		thisDelBayNamesRecord = new List<string>();
		ThisBayIndex = transform.GetSiblingIndex();

		string[] thisBayInfo = MyGameManager.instance.playerRecordFile.delBaysInfoListFromOrig[thisBayGarageindex][ThisBayIndex].Split('*');

		if (thisBayInfo[3] != "0")
		{
			thisDelBayNamesRecord.AddRange(thisBayInfo[3].Split(','));
		}

		MyTruckDriver myDriverScript = FindObjectOfType<MyTruckDriver>();
		gotDriver = myDriverScript != null && thisDelBayNamesRecord.Contains(myDriverScript.DriverName);
	}

	/// <summary>
	/// Unity calls these only if one collider is a trigger and at least one side has a Rigidbody.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		VehicleProfiles vehicleProfScript = other.attachedRigidbody != null ? other.attachedRigidbody.GetComponent<VehicleProfiles>() : null;
		MyTruckDriver driverScript = other.GetComponentInParent<MyTruckDriver>();

		if (vehicleProfScript != null)
		{
			AddVehicleOrDriverToRecord(vehicleProfScript.SaveLoadName);
		}
		else if (driverScript != null)
		{
			gotDriver = true;
			AddVehicleOrDriverToRecord(driverScript.DriverName);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		VehicleProfiles vehicleProfScript = other.attachedRigidbody != null ? other.attachedRigidbody.GetComponent<VehicleProfiles>() : null;
		MyTruckDriver driverScript = other.GetComponentInParent<MyTruckDriver>();

		if (vehicleProfScript != null)
		{
			RemoveVehicleOrDriverFromRecord(vehicleProfScript.SaveLoadName);
		}
		else if (driverScript != null)
		{
			gotDriver = false;
			RemoveVehicleOrDriverFromRecord(driverScript.DriverName);
		}
	}

	public void AddVehicleOrDriverToRecord(string nameToAdd)
	{
		if (!thisDelBayNamesRecord.Contains(nameToAdd))
		{
			thisDelBayNamesRecord.Add(nameToAdd);
		}

		SaveTheUpdatedRecord();
	}

	public void RemoveVehicleOrDriverFromRecord(string nameToRemove)
	{
		thisDelBayNamesRecord.Remove(nameToRemove);

		SaveTheUpdatedRecord();
	}

	private void SaveTheUpdatedRecord()
	{
		PlayerStatus playerRecordFile = MyGameManager.instance.playerRecordFile;
		string[] thisBayInfo = playerRecordFile.delBaysInfoListFromOrig[thisBayGarageindex][ThisBayIndex].Split('*');

		// The driver's name is one of the names; the bay is taken when a vehicle's is too.
		bool gotVehicle = thisDelBayNamesRecord.Count > (gotDriver ? 1 : 0);

		playerRecordFile.delBaysInfoListFromOrig[thisBayGarageindex][ThisBayIndex] = (gotVehicle ? "1" : "0") + "*" + thisBayInfo[1] + "*" + thisBayInfo[2] + "*"
			+ (thisDelBayNamesRecord.Count > 0 ? string.Join(",", thisDelBayNamesRecord) : "0");

		SaveLoadSystem.SaveRecordForGame(playerRecordFile);
	}

	public int thisBayGarageindex;

	private int ThisBayIndex;

	/// <summary>
	/// Not serialized, so it is null until created in code.
	/// </summary>
	private List<string> thisDelBayNamesRecord;

	private bool gotDriver;
}
