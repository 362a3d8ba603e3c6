using System.Collections.Generic;
using UnityEngine;

public class DeliveryBayCheck : MonoBehaviour
{
	private void Awake()
	{
	}

	/// <summary>
	/// Unity calls these only if one collider is a trigger and at least one side has a Rigidbody.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
	}

	private void OnTriggerExit(Collider other)
	{
	}

	public void AddVehicleOrDriverToRecord(string nameToAdd)
	{
	}

	public void RemoveVehicleOrDriverFromRecord(string nameToRemove)
	{
	}

	private void SaveTheUpdatedRecord()
	{
	}

	public int thisBayGarageindex;

	private int ThisBayIndex;

	/// <summary>
	/// Not serialized, so it is null until created in code.
	/// </summary>
	private List<string> thisDelBayNamesRecord;

	private bool gotDriver;
}
