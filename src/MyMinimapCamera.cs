/*
 * Keeps a singleton camera that renders into the first minimap render texture and follows a driver
 * transform. In the small view, the camera sits at the driver's position plus an offset every
 * frame. ChangeCamSettings switches to a wider orthographic full-screen view, in which the camera
 * glides toward the driver's x/z minus the offset at a fixed height. While the full-screen map is
 * shown and a flag on OnScreenMapOnKeyboard is set, the first touch that begins or moves inside
 * the big map rectangle is passed to that component.
 */
using UnityEngine;
using UnityEngine.InputSystem.OnScreen;

public class MyMinimapCamera : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other scripts can reach it from their Start.
	/// </summary>
	public static MyMinimapCamera instance;

	private Camera thisCam;
	private Transform thisCamT;

	[SerializeField] private RectTransform bigMapRectTransform;

	public RenderTexture[] miniMapRendTextures;

	[SerializeField] private float camMoveSpeed;

	[SerializeField] private Transform myDriverT;
	[SerializeField] private Vector3 myCamOffset;
	private bool showingFullScreenMap;

	[SerializeField] private float camYPosInBigScreenMap; 

	/// <summary>
	/// 2x2 rotation of world x/z offsets into the map view by the camera's yaw: x to the map's
	/// right, y to its top. The camera does not turn, so it is set once in Start.
	/// </summary>
	public struct RotationMatrix2D
	{
		public float xx, xy, yx, yy;
	}
	/// <summary>
	/// Filled in Start from the camera's yaw: xx=cos, xy=−sin, yx=sin, yy=cos, which is the
	/// identity for zero yaw.
	/// </summary>
	[HideInInspector] public RotationMatrix2D rotMatrix;

    public void Awake()
    {
		instance = this;
	}

    void Start()
	{
		thisCamT = transform;
		thisCam = GetComponent<Camera>();
		thisCam.targetTexture = miniMapRendTextures[0];
		// This places the camera at the full-screen spot, but showingFullScreenMap is false, so
		// the next Update snaps it to the driver-plus-offset spot.
		ResetCamPosForBigScreenMap();

		float yaw = thisCamT.eulerAngles.y * Mathf.Deg2Rad;
		rotMatrix = new RotationMatrix2D { xx = Mathf.Cos(yaw), xy = -Mathf.Sin(yaw), yx = Mathf.Sin(yaw), yy = Mathf.Cos(yaw) };
	}

	private bool PointerOverUI(int TouchID)
	{
		if (TouchID >= 0)
		{
			if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(TouchID))
			{
				return true;
			}
		}
		else
		{
			if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
			{
				return true;
			}
		}
		return false;
	}

	private bool PointerOnBigMapUI(Vector2 fingerTouchPos)
	{
		// Takes the screen position into the rect's local space and tests it against the rect's
		// bounds.
		Vector2 localFingerPos = bigMapRectTransform.InverseTransformPoint(fingerTouchPos);
		if (bigMapRectTransform.rect.Contains(localFingerPos))
		{
			return true;
		}
		return false;
	}

	public void Update()
	{
		if (myDriverT)
		{
			if (showingFullScreenMap)
			{
				// MoveTowards moves the camera at most camMoveSpeed × deltaTime per frame, so the
				// wide view trails the driver instead of snapping.
				thisCamT.position = Vector3.MoveTowards(thisCamT.position, new Vector3(myDriverT.position.x - myCamOffset.x, camYPosInBigScreenMap, myDriverT.position.z - myCamOffset.z), camMoveSpeed * Time.deltaTime);

				bool foundValidFirstTouch = false;
				if (OnScreenMapOnKeyboard.instance.fingerOnBigMapActionPerformed)
				{
					if (Input.touchCount > 0)
					{
						foreach (var touch in Input.touches)
						{
							// Once one touch has been accepted, later touches in the same frame
							// are ignored.
							if (!foundValidFirstTouch)
							{
								switch (touch.phase)
								{
									case UnityEngine.TouchPhase.Began:
										if (OnScreenMapOnKeyboard.instance.fingerOnBigMapActionPerformed)
										{
											if (PointerOnBigMapUI(touch.position))
											{
												foundValidFirstTouch = true;
												OnScreenMapOnKeyboard.instance.SetnewValsForBigScreenMap(touch.position);
											}
										}
										break;
									case UnityEngine.TouchPhase.Moved:
										if (OnScreenMapOnKeyboard.instance.fingerOnBigMapActionPerformed)
										{
											if (PointerOnBigMapUI(touch.position))
											{
												foundValidFirstTouch = true;
												OnScreenMapOnKeyboard.instance.SetnewValsForBigScreenMap(touch.position);
											}
										}
										else
										{
											foundValidFirstTouch = true;

											OnScreenMapOnKeyboard.instance.fingerOnBigMapActionPerformed = true;
										}
										break;
									case UnityEngine.TouchPhase.Stationary:
										if (!OnScreenMapOnKeyboard.instance.fingerOnBigMapActionPerformed)
										{
											foundValidFirstTouch = true;
										}
										break;
									case UnityEngine.TouchPhase.Ended:
										break;
									case UnityEngine.TouchPhase.Canceled:
										break;
									default:
										break;
								}
							}
						}
					}
				}
			}
			else
			{
				thisCamT.position = myDriverT.position + myCamOffset;
			}
		}
	}

	void ResetCamPosForBigScreenMap()
	{
		thisCamT.position = new Vector3(myDriverT.position.x - myCamOffset.x, camYPosInBigScreenMap, myDriverT.position.z - myCamOffset.z);
	}

	/// <summary>
	/// Uses orthographic size 75 for full screen and 15 for the minimap, so the full-screen view
	/// shows five times the width of ground. The full-screen view starts at its resting spot, while
	/// the minimap view snaps straight to the driver.
	/// </summary>
	public void ChangeCamSettings(bool goingToFullScreen)
	{
		if (goingToFullScreen)
		{
			thisCam.orthographicSize = 75;
			ResetCamPosForBigScreenMap();
			showingFullScreenMap = true;
			return;
		}

		thisCam.orthographicSize = 15;
		showingFullScreenMap = false;
		thisCamT.position = myDriverT.position + myCamOffset;

	}

}
