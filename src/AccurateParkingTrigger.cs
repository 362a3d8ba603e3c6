using UnityEngine;
using PELLANOR.VehiclePhysics2;

public class AccurateParkingTrigger : MonoBehaviour
{
	private void Start()
	{
	}

	/// <summary>
	/// Called on every physics step while the collider overlaps, not once on entry.
	/// </summary>
	private void OnTriggerStay(Collider other)
	{
	}

	/// <summary>
	/// This always returns false.
	/// </summary>
	private bool WholeVehicleIsInsideParkMark(Collider other)
	{
		return default(bool);
	}

	private void OnTriggerExit(Collider other)
	{
	}

	public void FinishThisTaskNow()
	{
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

	/// <summary>
	/// Bounds is a struct, so it has zero size at the origin until assigned.
	/// </summary>
	private Bounds thisParkingCheckBounds;
}
