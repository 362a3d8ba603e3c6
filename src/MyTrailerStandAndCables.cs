using System.Collections;
using PELLANOR.VehiclePhysics2;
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
		// Sits directly under the trailer's VehicleController, with the stand and its lever, the
		// real cables (ropes, off until connected) and the fake coiled ones as its children.
		parentTrailerModuleScript = transform.parent.GetComponent<VehicleController>().modules.trailer;
		TrailerStand = transform.Find("TrailerStand");
		StandOperateSound = TrailerStand.GetComponent<AudioSource>();
		trailerStandLeverAnim = transform.Find("TrailerStandLever").GetComponent<Animation>();
		connTruckRealCablesObj = transform.Find("RealCables").gameObject;
		connTruckRealCablesScript = connTruckRealCablesObj.GetComponentsInChildren<SyvoVan.Rope>(true);
		connTruckFakeCablesObj = transform.Find("FakeCables").gameObject;
		connCablesSound = GetComponent<AudioSource>();

		// The stand stands down as the trailer is built; raised, it is half a metre up, a stroke
		// taking two seconds either way.
		trailerStandDetachedYPos = TrailerStand.localPosition.y;
		trailerStandAttachedYPos = trailerStandDetachedYPos + 0.5f;
		trailerStandReqdTimeDuration = 2f;
		trailerStandReqdSpeed = (trailerStandAttachedYPos - trailerStandDetachedYPos) / trailerStandReqdTimeDuration;
	}

	private void Start()
	{
		parentTrailerModuleScript.onAttach.AddListener(ConnectingTrailerOnAuto);
		parentTrailerModuleScript.onDetach.AddListener(DissConnectingTrailerOnAuto);
	}

	private void ConnectingTrailerOnAuto()
	{
		if (autoOperationIsSelected)
		{
			RaiseTrailerStand();
			ConnectCables();
		}
	}

	private void DissConnectingTrailerOnAuto()
	{
		if (autoOperationIsSelected)
		{
			DissConnectCables();
			LowerTrailerStand();
		}
	}

	public void RaiseTrailerStand()
	{
		OperateTrailerStand(trailerStandAttachedYPos);
	}

	/// <summary>
	/// The real cables' ends go to the towing truck's cable points, one a cable, in order.
	/// </summary>
	public void ConnectCables()
	{
		Transform truckCablesPoints = parentTrailerModuleScript.connectedVehicle.transform.Find("--> TrailerCablesConnPoints");
		ConnPointsPosForTruckRealCables = new Transform[truckCablesPoints.childCount];
		for (int i = 0; i < ConnPointsPosForTruckRealCables.Length; i++)
		{
			ConnPointsPosForTruckRealCables[i] = truckCablesPoints.GetChild(i);
			connTruckRealCablesScript[i].endPoint = ConnPointsPosForTruckRealCables[i];
		}

		connTruckFakeCablesObj.SetActive(false);
		connTruckRealCablesObj.SetActive(true);
		connCablesSound.Play();
	}

	public void LowerTrailerStand()
	{
		OperateTrailerStand(trailerStandDetachedYPos);
	}

	public void DissConnectCables()
	{
		for (int i = 0; i < connTruckRealCablesScript.Length; i++)
		{
			connTruckRealCablesScript[i].endPoint = null;
		}

		connTruckRealCablesObj.SetActive(false);
		connTruckFakeCablesObj.SetActive(true);
		connCablesSound.Play();
	}

	private void OperateTrailerStand(float newYPos)
	{
		StandOperateSound.Play();
		trailerStandLeverAnim.Play();
		StopAllCoroutines();
		StartCoroutine(MoveTrailerStand(newYPos));
	}

	/// <summary>
	/// Coroutine: the stand goes to its new height at its speed, a frame at a time.
	/// </summary>
	private IEnumerator MoveTrailerStand(float newYPos)
	{
		while (TrailerStand.localPosition.y != newYPos)
		{
			Vector3 standPos = TrailerStand.localPosition;
			standPos.y = Mathf.MoveTowards(standPos.y, newYPos, trailerStandReqdSpeed * Time.deltaTime);
			TrailerStand.localPosition = standPos;
			yield return null;
		}
	}
}
