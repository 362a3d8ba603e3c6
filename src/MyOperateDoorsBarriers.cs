using UnityEngine;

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
