using UnityEngine;

public class LookAtCam : MonoBehaviour
{
	private void Awake()
	{
		ThisObject = transform;
	}

	/// <summary>
	/// The driving level is the one with a vehicle input controller; there the object faces the
	/// vehicle's active camera, elsewhere (the garage) the main camera.
	/// </summary>
	private void Start()
	{
		itsNormalLevel = FindObjectOfType<MyVehicleInputController>() != null;
		GetActiveCamera();
	}

	/// <summary>
	/// Runs every frame while enabled. A switched-off camera is replaced by the active one first.
	/// </summary>
	private void Update()
	{
		if (!LookAtCameraGO || !LookAtCameraGO.activeInHierarchy)
		{
			GetActiveCamera();
		}
		ThisObject.LookAt(LookAtCameraT);
	}

	private void GetActiveCamera()
	{
		if (itsNormalLevel)
		{
			MyCameraChanger camChanger = FindObjectOfType<MyVehicleInputController>().currCamChangerScript;
			LookAtCameraT = camChanger.transform.GetChild(camChanger.currentCameraIndex);
		}
		else
		{
			LookAtCameraT = Camera.main.transform;
		}
		LookAtCameraGO = LookAtCameraT.gameObject;
	}

	private Transform LookAtCameraT;

	private GameObject LookAtCameraGO;

	private Transform ThisObject;

	private bool itsNormalLevel;
}
