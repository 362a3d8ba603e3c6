using System.Collections;
using UnityEngine;

/// <summary>
/// Opens its door or barrier while the player or a player's vehicle is in its trigger and closes it
/// when the last one has left, moving or rotating it on one axis. A toll barrier charges the toll
/// each time it opens.
/// </summary>
public class MyOperateDoorsBarriers : MonoBehaviour
{
	/// <summary>
	/// Renaming a serialized field drops values already set in the Inspector.
	/// </summary>
	[SerializeField]
	private Transform ThisDoorOrBarrier;

	public MyOperateDoorsBarriers.OperationTypes operationType;

	private int selectedOperationType;

	public MyOperateDoorsBarriers.OperationAxiss operationAxis;

	private int selectedOperationAxis;

	[SerializeField]
	private float DoorOperateDuration;

	private float ReqdDoorOperateSpeed;

	[SerializeField]
	private float fullyOpenAxisValue;

	[SerializeField]
	private float fullyCloseAxisValue;

	private float minValueForClampUse;

	private float maxValueForClampUse;

	private float currAxisValue;

	[SerializeField]
	private GameObject myDriver;

	private Coroutine myCoroutine;

	private bool gotDriver;

	private int playerOrVehiclesCount;

	[Header("Leave Below Empty If Not Using Sound")]
	[SerializeField]
	private AudioSource DoorSound;

	[Header("Assign Below Only If its A Toll Barrier")]
	[SerializeField]
	private bool itsATollBarrier;

	private int TollChargeForThis;

	[SerializeField]
	private GameObject TollChargesMsgObj;

	private void Awake()
	{
		// x=0, y=1, z=2 and Movement=0, Rotation=1, as the enums are ordered
		selectedOperationType = (int)operationType;
		selectedOperationAxis = (int)operationAxis;
		ReqdDoorOperateSpeed = Mathf.Abs(fullyOpenAxisValue - fullyCloseAxisValue) / DoorOperateDuration;
		// The door stands closed in the scene; its axis value is kept here, as localEulerAngles reads back in 0-360.
		currAxisValue = fullyCloseAxisValue;
		if (itsATollBarrier)
		{
			TollChargeForThis = 50;		//charged each time the barrier opens
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("player") || other.CompareTag("PlayerVehicle"))
		{
			playerOrVehiclesCount += 1;
			if (!gotDriver)
			{
				gotDriver = true;
				if (itsATollBarrier)
				{
					MyGameManager.instance.AddRemoveCash(-TollChargeForThis);
					MyGameManager.instance.SavePlayerCashAndFile();
					TollChargesMsgObj.SetActive(true);
				}
				OperateThisDoorOrBarrier(fullyOpenAxisValue);
			}
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("player") || other.CompareTag("PlayerVehicle"))
		{
			playerOrVehiclesCount -= 1;
			// Closes only when the last player or vehicle has left.
			if (playerOrVehiclesCount <= 0)
			{
				playerOrVehiclesCount = 0;
				gotDriver = false;
				if (itsATollBarrier)
				{
					TollChargesMsgObj.SetActive(false);
				}
				OperateThisDoorOrBarrier(fullyCloseAxisValue);
			}
		}
	}

	private void OperateThisDoorOrBarrier(float targetAxisValue)
	{
		// A door reversed halfway turns back from where it is.
		if (myCoroutine != null)
		{
			StopCoroutine(myCoroutine);
		}
		myCoroutine = StartCoroutine(MoveOrRotateThisDoorOrBarrier(targetAxisValue));
	}

	private IEnumerator MoveOrRotateThisDoorOrBarrier(float targetAxisValue)
	{
		if (DoorSound != null)
		{
			DoorSound.Play();
		}
		while (currAxisValue != targetAxisValue)
		{
			currAxisValue = Mathf.MoveTowards(currAxisValue, targetAxisValue, ReqdDoorOperateSpeed * Time.deltaTime);
			if (selectedOperationType == 0)
			{
				Vector3 pos = ThisDoorOrBarrier.localPosition;
				pos[selectedOperationAxis] = currAxisValue;
				ThisDoorOrBarrier.localPosition = pos;
			}
			else
			{
				Vector3 eulers = ThisDoorOrBarrier.localEulerAngles;
				eulers[selectedOperationAxis] = currAxisValue;
				ThisDoorOrBarrier.localEulerAngles = eulers;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Unity saves the chosen member by its position, so reordering or inserting members changes
	/// what existing scenes select.
	/// </summary>
	public enum OperationTypes
	{
		Movement,
		Rotation
	}

	/// <summary>
	/// Same rule as above: keep member order stable.
	/// </summary>
	public enum OperationAxiss
	{
		X,
		Y,
		Z
	}
}
