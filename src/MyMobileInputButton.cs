using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Extends Button, so normal button behaviour stays; down, up and exit override Button's handlers,
/// and OnDrag is added because Button has no drag handler.
/// </summary>
public class MyMobileInputButton : Button, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler, IPointerExitHandler, IPointerEnterHandler, IDragHandler
{
	public bool hasBeenClicked;

	/// <summary>
	/// Hidden from the Inspector; set at runtime, not in the scene.
	/// </summary>
	[HideInInspector]
	public float PedalValue;

	[HideInInspector]
	public Image PedalFillColorImage;

	private Vector2 MyTouchPos;

	[HideInInspector]
	public bool isPressed;

	private float fullPedalY;

	private float screenHeightScale;

	private void LateUpdate()
	{
		// A click is seen by the other scripts' Update of the frame that follows it, and only then.
		hasBeenClicked = false;
	}

	public override void OnPointerDown(PointerEventData eventData)
	{
		base.OnPointerDown(eventData);
		isPressed = true;
		hasBeenClicked = true;
		MyTouchPos = eventData.position;
	}

	protected override void Start()
	{
		base.Start();
		// The pedal's fill is the first image among the children, this button's own left out.
		foreach (Image childImage in GetComponentsInChildren<Image>(true))
		{
			if (childImage.gameObject != gameObject)
			{
				PedalFillColorImage = childImage;
				break;
			}
		}
		MyScreenResolutionSetting();
	}

	public void MyScreenResolutionSetting()
	{
		// The pedal is down all the way with the finger a third of the screen up, at any resolution.
		screenHeightScale = Screen.height / 1080f;
		fullPedalY = 360f * screenHeightScale;
	}

	private void Update()
	{
		if (isPressed)
		{
			PedalValue = Mathf.Clamp01(MyTouchPos.y / fullPedalY);
		}
		PedalFillColorImage.fillAmount = PedalValue;
	}

	/// <summary>
	/// Unity sends OnDrag to the object the press began on, so it keeps arriving even after the
	/// finger leaves the button.
	/// </summary>
	public void OnDrag(PointerEventData eventData)
	{
		MyTouchPos = eventData.position;
	}

	public override void OnPointerUp(PointerEventData eventData)
	{
		base.OnPointerUp(eventData);
		isPressed = false;
		PedalValue = 0f;
	}

	/// <summary>
	/// Fires when a held finger slides off the button without any release, a separate path from
	/// OnPointerUp.
	/// </summary>
	public override void OnPointerExit(PointerEventData eventData)
	{
		base.OnPointerExit(eventData);
		isPressed = false;
		PedalValue = 0f;
	}
}
