using System;
using Il2CppDummyDll;
using UnityEngine;
using Touch = UnityEngine.InputSystem.EnhancedTouch.Touch;

/// <summary>
/// Orbit camera with two touch paths: one Touch turns it (MyRotateCameraByTouch) and a pair of
/// Touches changes its distance (MyZoomCamera).
/// </summary>
[Token(Token = "0x20000B7")]
public class MyGarageSceneCamera : MonoBehaviour
{
	/// <summary>
	/// Public but hidden from the Inspector, so these switches are meant to be set by other scripts
	/// at runtime, not in the scene.
	/// </summary>
	[Token(Token = "0x400058D")]
	[FieldOffset(Offset = "0x20")]
	[HideInInspector]
	public bool allowRotation;

	[Token(Token = "0x400058E")]
	[FieldOffset(Offset = "0x21")]
	[HideInInspector]
	public bool allowPinchZoom;

	[Token(Token = "0x400058F")]
	[FieldOffset(Offset = "0x24")]
	private float currTouchDist;

	[Token(Token = "0x4000590")]
	[FieldOffset(Offset = "0x28")]
	private float prevTouchDist;

	[Token(Token = "0x4000591")]
	[FieldOffset(Offset = "0x2C")]
	private bool CanRotateCamByTouch;

	[Token(Token = "0x4000592")]
	[FieldOffset(Offset = "0x2D")]
	private bool CanPinchZoomCam;

	[Token(Token = "0x4000593")]
	[FieldOffset(Offset = "0x30")]
	private int mySpecialRotCamTouchID;

	[Token(Token = "0x4000594")]
	[FieldOffset(Offset = "0x38")]
	private Touch touch1;

	[Token(Token = "0x4000595")]
	[FieldOffset(Offset = "0x50")]
	private Touch touch2;

	[Token(Token = "0x4000596")]
	[FieldOffset(Offset = "0x68")]
	private bool ItsCabinCam;

	[Token(Token = "0x4000597")]
	[FieldOffset(Offset = "0x70")]
	private Camera ThisCamera;

	[Token(Token = "0x4000598")]
	[FieldOffset(Offset = "0x78")]
	private float myCamSpeed;

	[Token(Token = "0x4000599")]
	[FieldOffset(Offset = "0x7C")]
	private float currDistance;

	[Token(Token = "0x400059A")]
	[FieldOffset(Offset = "0x80")]
	private float maxDistance;

	[Token(Token = "0x400059B")]
	[FieldOffset(Offset = "0x84")]
	private float minDistance;

	/// <summary>
	/// Range only limits the Inspector slider; values assigned from code are not clamped to 0..1 by
	/// it.
	/// </summary>
	[Token(Token = "0x400059C")]
	[FieldOffset(Offset = "0x88")]
	[SerializeField]
	[Range(0f, 1f)]
	private float rotationSmoothing;

	[Token(Token = "0x400059D")]
	[FieldOffset(Offset = "0x8C")]
	[SerializeField]
	[Range(-90f, 90f)]
	private float verticalMaxAngle;

	/// <summary>
	/// Both vertical limits share the -90..90 slider range, but nothing in the attributes keeps the
	/// minimum below the maximum.
	/// </summary>
	[Token(Token = "0x400059E")]
	[FieldOffset(Offset = "0x90")]
	[SerializeField]
	[Range(-90f, 90f)]
	private float verticalMinAngle;

	[Token(Token = "0x400059F")]
	[FieldOffset(Offset = "0x94")]
	[SerializeField]
	private float initXRotation;

	[Token(Token = "0x40005A0")]
	[FieldOffset(Offset = "0x98")]
	[SerializeField]
	private float initYRotation;

	[Token(Token = "0x40005A1")]
	[FieldOffset(Offset = "0x9C")]
	[SerializeField]
	private Vector3 targetPositionOffset;

	[Token(Token = "0x40005A2")]
	[FieldOffset(Offset = "0xA8")]
	[SerializeField]
	private Transform targetTransform;

	[Token(Token = "0x40005A3")]
	[FieldOffset(Offset = "0xB0")]
	private Vector3 _lookDir;

	[Token(Token = "0x40005A4")]
	[FieldOffset(Offset = "0xBC")]
	private Vector3 _newLookDir;

	[Token(Token = "0x40005A5")]
	[FieldOffset(Offset = "0xC8")]
	private Vector3 _lookDirVel;

	[Token(Token = "0x40005A6")]
	[FieldOffset(Offset = "0xD4")]
	private Vector3 _lookAtPosition;

	[Token(Token = "0x40005A7")]
	[FieldOffset(Offset = "0xE0")]
	private Vector2 _rot;

	[Token(Token = "0x40005A8")]
	[FieldOffset(Offset = "0xE8")]
	private bool _isFirstFrame;

	/// <summary>
	/// Takes a touch id so the UI check can be made for each finger separately.
	/// </summary>
	[Token(Token = "0x60004B3")]
	[Address(RVA = "0x1BDF8C0", Offset = "0x1BDB8C0", VA = "0x1BDF8C0")]
	private bool PointerOverUI(int TouchID)
	{
		return default(bool);
	}

	[Token(Token = "0x60004B4")]
	[Address(RVA = "0x1BDF990", Offset = "0x1BDB990", VA = "0x1BDF990")]
	private void Awake()
	{
	}

	[Token(Token = "0x60004B5")]
	[Address(RVA = "0x1BDFA28", Offset = "0x1BDBA28", VA = "0x1BDFA28")]
	private void Start()
	{
	}

	[Token(Token = "0x60004B6")]
	[Address(RVA = "0x1BDFA2C", Offset = "0x1BDBA2C", VA = "0x1BDFA2C")]
	private void Update()
	{
	}

	[Token(Token = "0x60004B7")]
	[Address(RVA = "0x1BE0108", Offset = "0x1BDC108", VA = "0x1BE0108")]
	private void MyRotateCameraByTouch(Touch myTouch)
	{
	}

	/// <summary>
	/// LateUpdate runs after every Update in the frame, so the target's position here already
	/// includes this frame's movement.
	/// </summary>
	[Token(Token = "0x60004B8")]
	[Address(RVA = "0x1BE03E4", Offset = "0x1BDC3E4", VA = "0x1BE03E4")]
	private void LateUpdate()
	{
	}

	/// <summary>
	/// Unity calls this only in the editor, and only while the object is selected.
	/// </summary>
	[Token(Token = "0x60004B9")]
	[Address(RVA = "0x1BE0770", Offset = "0x1BDC770", VA = "0x1BE0770")]
	public void OnDrawGizmosSelected()
	{
	}

	/// <summary>
	/// Runs on every enable, and before Start on the first one.
	/// </summary>
	[Token(Token = "0x60004BA")]
	[Address(RVA = "0x1BE07AC", Offset = "0x1BDC7AC", VA = "0x1BE07AC")]
	private void OnEnable()
	{
	}

	[Token(Token = "0x60004BB")]
	[Address(RVA = "0x1BE038C", Offset = "0x1BDC38C", VA = "0x1BE038C")]
	public float ClampAngle(float angle, float min, float max)
	{
		return default(float);
	}

	[Token(Token = "0x60004BC")]
	[Address(RVA = "0x1BE0224", Offset = "0x1BDC224", VA = "0x1BE0224")]
	private void MyZoomCamera(Touch touch1, Touch touch2)
	{
	}

	/// <summary>
	/// Public switches between cabin and outside views; the outside one takes the orbit distance to
	/// use.
	/// </summary>
	[Token(Token = "0x60004BD")]
	[Address(RVA = "0x1BE07B8", Offset = "0x1BDC7B8", VA = "0x1BE07B8")]
	public void MakeThisCabinCamera()
	{
	}

	[Token(Token = "0x60004BE")]
	[Address(RVA = "0x1BE07F8", Offset = "0x1BDC7F8", VA = "0x1BE07F8")]
	public void MakeThisOutSideCamera(float newDistance)
	{
	}

	public void SetCamToLookOrAwayFromVehicle(bool lookAtVehicle)
	{
	}

	public void SetCamToReportPos(bool newStatus, int vehicleTopSpeed)
	{
	}

	public enum CamRotDirecType
	{
		X_Pos
	}

	public void RotateCameraAroundFunct(CamRotDirecType rotDirection, float rotSpeed)
	{
		allowRotation = true;
	}

	public void DisableCameraRotation()
	{
		allowRotation = false;
	}
}
