/*
 * Shows whether the job vehicle has parked inside its marker: the marker material starts red,
 * turns green and finishes the parent task while the vehicle's collider, or an extra trailer's,
 * sits wholly inside the mark moving slower than 0.5, and turns red again whenever any collider
 * leaves the trigger.
 */
using UnityEngine;
using PELLANOR.VehiclePhysics2;

public class AccurateParkingTrigger : MonoBehaviour
{
	private void Start()
	{
		// The mark's world-space bounds are read once here, so moving the mark afterwards does not
		// move the check area.
		thisParkingCheckBounds = ThisAccuParkingColl.bounds;
		ParkingMarkerMat.color = Color.red;
	}

	private void OnTriggerStay(Collider other)
	{
		// The job vehicle's own parking collider, or an extra trailer's, stopped inside the mark.
		bool itsTheJobVehicle = (other.attachedRigidbody != null && other.attachedRigidbody.GetComponent<VehicleController>() == JobVehicleVCScript)
			|| System.Array.IndexOf(xtraTrailersParkingColl, other) != -1;

		if (itsTheJobVehicle && WholeVehicleIsInsideParkMark(other) && other.attachedRigidbody.velocity.magnitude < 0.5f)
		{
			ParkingMarkerMat.color = Color.green;
			FinishThisTaskNow();
		}
	}

	/// <summary>
	/// Both corners of the vehicle's parking collider lie inside the mark.
	/// </summary>
	private bool WholeVehicleIsInsideParkMark(Collider other)
	{
		// Both boxes are axis-aligned, so holding both corners holds the whole box; a vehicle half
		// over the line fails.
		return thisParkingCheckBounds.Contains(other.bounds.min) && thisParkingCheckBounds.Contains(other.bounds.max);
	}

	private void OnTriggerExit(Collider other)
	{
		ParkingMarkerMat.color = Color.red;
	}

	public void FinishThisTaskNow()
	{
		parentTaskScript.FinishTaskWhileParkingPerfect();
	}

	[SerializeField]
	private JobTask parentTaskScript;

	[SerializeField]
	private Collider ThisAccuParkingColl;

	public Material ParkingMarkerMat;

	[HideInInspector]
	public VehicleController JobVehicleVCScript;

	[HideInInspector]
	public Collider[] xtraTrailersParkingColl;

	private Bounds thisParkingCheckBounds;
}
