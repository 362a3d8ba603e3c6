using System;
using Il2CppDummyDll;
using UnityEngine;
using UnityEngine.UI;
using Touch = UnityEngine.InputSystem.EnhancedTouch.Touch;
using TouchPhase = UnityEngine.InputSystem.TouchPhase;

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
	/// Shown with the vehicle's top speed while the camera is at the report view.
	/// </summary>
	[SerializeField]
	private Text reportTopSpeedText;

	/// <summary>
	/// Takes a touch id so the UI check can be made for each finger separately.
	/// </summary>
	[Token(Token = "0x60004B3")]
	[Address(RVA = "0x1BDF8C0", Offset = "0x1BDB8C0", VA = "0x1BDF8C0")]
	private bool PointerOverUI(int TouchID)
	{
		return UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(TouchID);
	}

	[Token(Token = "0x60004B4")]
	[Address(RVA = "0x1BDF990", Offset = "0x1BDB990", VA = "0x1BDF990")]
	private void Awake()
	{
		ThisCamera = GetComponent<Camera>();
		// The garage camera turns and zooms unless a menu (the paint menu) locks it.
		allowRotation = true;
		allowPinchZoom = true;
		mySpecialRotCamTouchID = -1;
		_isFirstFrame = true;
		// The outside view starts at the distance the camera is placed from its target, before any
		// Start (the garage's free mode sets its own).
		MakeThisOutSideCamera(Vector3.Distance(transform.position, targetTransform.position + targetPositionOffset));
	}

	[Token(Token = "0x60004B5")]
	[Address(RVA = "0x1BDFA28", Offset = "0x1BDBA28", VA = "0x1BDFA28")]
	private void Start()
	{
		// The player's touch speed setting, as the driving camera reads it.
		myCamSpeed = PlayerPrefs.GetFloat("ThisGameCamSpeed", 2f);
	}

	[Token(Token = "0x60004B6")]
	[Address(RVA = "0x1BDFA2C", Offset = "0x1BDBA2C", VA = "0x1BDFA2C")]
	private void Update()
	{
		if (Touch.activeTouches.Count == 1 && allowRotation)
		{
			touch1 = Touch.activeTouches[0];
			// A drag that begins on a button or a menu never turns the camera.
			if (touch1.phase == TouchPhase.Began)
			{
				mySpecialRotCamTouchID = touch1.finger.index;
				CanRotateCamByTouch = !PointerOverUI(mySpecialRotCamTouchID);
			}
			if (CanRotateCamByTouch && touch1.finger.index == mySpecialRotCamTouchID)
			{
				MyRotateCameraByTouch(touch1);
			}
		}
		else if (Touch.activeTouches.Count >= 2 && allowPinchZoom)
		{
			touch1 = Touch.activeTouches[0];
			touch2 = Touch.activeTouches[1];
			MyZoomCamera(touch1, touch2);
		}
		else
		{
			mySpecialRotCamTouchID = -1;
			CanRotateCamByTouch = false;
			CanPinchZoomCam = false;
		}
	}

	[Token(Token = "0x60004B7")]
	[Address(RVA = "0x1BE0108", Offset = "0x1BDC108", VA = "0x1BE0108")]
	private void MyRotateCameraByTouch(Touch myTouch)
	{
		// Vertical drag turns the pitch, within its limits, and horizontal drag the yaw. At 50 fps and speed 2,
		// 10 px turn 2 degrees.
		_rot.x = ClampAngle(_rot.x - myTouch.delta.y * myCamSpeed * Time.deltaTime * 5f, verticalMinAngle, verticalMaxAngle);
		_rot.y += myTouch.delta.x * myCamSpeed * Time.deltaTime * 5f;
	}

	/// <summary>
	/// LateUpdate runs after every Update in the frame, so the target's position here already
	/// includes this frame's movement.
	/// </summary>
	[Token(Token = "0x60004B8")]
	[Address(RVA = "0x1BE03E4", Offset = "0x1BDC3E4", VA = "0x1BE03E4")]
	private void LateUpdate()
	{
		Quaternion orbitRot = Quaternion.Euler(_rot.x, _rot.y, 0f);
		_lookAtPosition = targetTransform.position + targetPositionOffset;

		// The cabin camera sits at the target and only turns; the outside one orbits it at currDistance.
		if (ItsCabinCam)
		{
			transform.position = _lookAtPosition;
			transform.rotation = orbitRot;
			return;
		}

		_newLookDir = orbitRot * Vector3.back * currDistance;
		_lookDir = _isFirstFrame ? _newLookDir : Vector3.SmoothDamp(_lookDir, _newLookDir, ref _lookDirVel, rotationSmoothing);
		_isFirstFrame = false;

		transform.position = _lookAtPosition + _lookDir;
		transform.LookAt(_lookAtPosition);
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
		_rot = new Vector2(initXRotation, initYRotation);
	}

	[Token(Token = "0x60004BB")]
	[Address(RVA = "0x1BE038C", Offset = "0x1BDC38C", VA = "0x1BE038C")]
	public float ClampAngle(float angle, float min, float max)
	{
		// The angle is clamped against its nearest turn: a 360 degree window centred on the range.
		float start = (min + max) * 0.5f - 180f;
		float floor = Mathf.FloorToInt((angle - start) / 360f) * 360f;

		return Mathf.Clamp(angle, min + floor, max + floor);
	}

	[Token(Token = "0x60004BC")]
	[Address(RVA = "0x1BE0224", Offset = "0x1BDC224", VA = "0x1BE0224")]
	private void MyZoomCamera(Touch touch1, Touch touch2)
	{
		currTouchDist = Vector2.Distance(touch1.screenPosition, touch2.screenPosition);

		// A new pinch starts from its own spread, unless a finger began on the UI.
		if (touch1.phase == TouchPhase.Began || touch2.phase == TouchPhase.Began)
		{
			prevTouchDist = currTouchDist;
			CanPinchZoomCam = !PointerOverUI(touch1.finger.index) && !PointerOverUI(touch2.finger.index);
		}

		// Spreading the fingers brings the camera closer: 100 px at speed 2 is 2 units.
		if (CanPinchZoomCam)
		{
			currDistance = Mathf.Clamp(currDistance - (currTouchDist - prevTouchDist) * myCamSpeed * 0.01f, minDistance, maxDistance);
		}
		prevTouchDist = currTouchDist;
	}

	/// <summary>
	/// Public switches between cabin and outside views; the outside one takes the orbit distance to
	/// use.
	/// </summary>
	[Token(Token = "0x60004BD")]
	[Address(RVA = "0x1BE07B8", Offset = "0x1BDC7B8", VA = "0x1BE07B8")]
	public void MakeThisCabinCamera()
	{
		ItsCabinCam = true;
	}

	[Token(Token = "0x60004BE")]
	[Address(RVA = "0x1BE07F8", Offset = "0x1BDC7F8", VA = "0x1BE07F8")]
	public void MakeThisOutSideCamera(float newDistance)
	{
		// The pinch zooms from half the distance to half as far again.
		ItsCabinCam = false;
		currDistance = newDistance;
		minDistance = newDistance * 0.5f;
		maxDistance = newDistance * 1.5f;
	}

	/// <summary>
	/// Looking at the vehicle brings the camera in to its closest; looking away takes it back to the farthest.
	/// </summary>
	public void SetCamToLookOrAwayFromVehicle(bool lookAtVehicle)
	{
		currDistance = lookAtVehicle ? minDistance : maxDistance;
	}

	/// <summary>
	/// The report view: the vehicle from its side, from the farthest, with its top speed shown.
	/// </summary>
	public void SetCamToReportPos(bool newStatus, int vehicleTopSpeed)
	{
		reportTopSpeedText.gameObject.SetActive(newStatus);
		reportTopSpeedText.text = vehicleTopSpeed + " KM/H";

		if (newStatus)
		{
			_rot = new Vector2(0f, initYRotation + 90f);
			currDistance = maxDistance;
		}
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
