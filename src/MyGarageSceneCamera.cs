using System;
using UnityEngine;
using UnityEngine.UI;
using Touch = UnityEngine.InputSystem.EnhancedTouch.Touch;
using TouchPhase = UnityEngine.InputSystem.TouchPhase;

/// <summary>
/// Orbit camera with two touch paths: one Touch turns it (MyRotateCameraByTouch) and a pair of
/// Touches changes its distance (MyZoomCamera).
/// </summary>
public class MyGarageSceneCamera : MonoBehaviour
{
	/// <summary>
	/// Public but hidden from the Inspector, so these switches are meant to be set by other scripts
	/// at runtime, not in the scene.
	/// </summary>
	[HideInInspector]
	public bool allowRotation;

	[HideInInspector]
	public bool allowPinchZoom;

	private float currTouchDist;

	private float prevTouchDist;

	private bool CanRotateCamByTouch;

	private bool CanPinchZoomCam;

	private int mySpecialRotCamTouchID;

	private Touch touch1;

	private Touch touch2;

	private bool ItsCabinCam;

	private Camera ThisCamera;

	private float myCamSpeed;

	private float currDistance;

	private float maxDistance;

	private float minDistance;

	/// <summary>
	/// Range only limits the Inspector slider; values assigned from code are not clamped to 0..1 by
	/// it.
	/// </summary>
	[SerializeField]
	[Range(0f, 1f)]
	private float rotationSmoothing;

	[SerializeField]
	[Range(-90f, 90f)]
	private float verticalMaxAngle;

	/// <summary>
	/// Both vertical limits share the -90..90 slider range, but nothing in the attributes keeps the
	/// minimum below the maximum.
	/// </summary>
	[SerializeField]
	[Range(-90f, 90f)]
	private float verticalMinAngle;

	[SerializeField]
	private float initXRotation;

	[SerializeField]
	private float initYRotation;

	[SerializeField]
	private Vector3 targetPositionOffset;

	[SerializeField]
	private Transform targetTransform;

	private Vector3 _lookDir;

	private Vector3 _newLookDir;

	private Vector3 _lookDirVel;

	private Vector3 _lookAtPosition;

	private Vector2 _rot;

	private bool _isFirstFrame;

	/// <summary>
	/// Shown with the vehicle's top speed while the camera is at the report view.
	/// </summary>
	[SerializeField]
	private Text reportTopSpeedText;

	/// <summary>
	/// Takes a touch id so the UI check can be made for each finger separately.
	/// </summary>
	private bool PointerOverUI(int TouchID)
	{
		return UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(TouchID);
	}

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

	private void Start()
	{
		// The player's touch speed setting, as the driving camera reads it.
		myCamSpeed = PlayerPrefs.GetFloat("ThisGameCamSpeed", 2f);
	}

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
	public void OnDrawGizmosSelected()
	{
	}

	/// <summary>
	/// Runs on every enable, and before Start on the first one.
	/// </summary>
	private void OnEnable()
	{
		_rot = new Vector2(initXRotation, initYRotation);
	}

	public float ClampAngle(float angle, float min, float max)
	{
		// The angle is clamped against its nearest turn: a 360 degree window centred on the range.
		float start = (min + max) * 0.5f - 180f;
		float floor = Mathf.FloorToInt((angle - start) / 360f) * 360f;

		return Mathf.Clamp(angle, min + floor, max + floor);
	}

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
	public void MakeThisCabinCamera()
	{
		ItsCabinCam = true;
	}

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
