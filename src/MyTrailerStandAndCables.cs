using PELLANOR.VehiclePhysics2.Modules.Trailer;
using UnityEngine;

/// <summary>
/// Holds the trailer stand and the cable links to the towing truck, with public actions to raise or
/// lower the stand and connect or disconnect the cables.
/// </summary>
public class MyTrailerStandAndCables : MonoBehaviour
{
	/// <summary>
	/// HideInInspector only hides the field from the Inspector. Unity still serializes it, so a
	/// value stored in the scene or prefab still loads.
	/// </summary>
	[HideInInspector]
	public bool autoOperationIsSelected;

	private TrailerModule parentTrailerModuleScript;

	private Transform TrailerStand;

	private AudioSource StandOperateSound;

	private Animation trailerStandLeverAnim;

	private float trailerStandReqdSpeed;

	private float trailerStandReqdTimeDuration;

	private float trailerStandAttachedYPos;

	private float trailerStandDetachedYPos;

	private Transform[] ConnPointsPosForTruckRealCables;

	private GameObject connTruckRealCablesObj;

	private SyvoVan.Rope[] connTruckRealCablesScript;

	private GameObject connTruckFakeCablesObj;

	private AudioSource connCablesSound;

	[HideInInspector]
	public bool connectedToSavedTrailerInStart;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void ConnectingTrailerOnAuto()
	{
	}

	private void DissConnectingTrailerOnAuto()
	{
	}

	public void RaiseTrailerStand()
	{
	}

	public void ConnectCables()
	{
	}

	public void LowerTrailerStand()
	{
	}

	public void DissConnectCables()
	{
	}
}
