using UnityEngine;

public class LookAtCam : MonoBehaviour
{
	private void Awake()
	{
	}

	private void Start()
	{
	}

	/// <summary>
	/// Runs every frame while enabled.
	/// </summary>
	private void Update()
	{
	}

	private void GetActiveCamera()
	{
	}

	private Transform LookAtCameraT;

	private GameObject LookAtCameraGO;

	private Transform ThisObject;

	private bool itsNormalLevel;
}
