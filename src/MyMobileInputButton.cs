using Il2CppDummyDll;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Extends Button, so normal button behaviour stays; down, up and exit override Button's handlers,
/// and OnDrag is added because Button has no drag handler.
/// </summary>
[Token(Token = "0x20000BC")]
public class MyMobileInputButton : Button, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler, IPointerExitHandler, IPointerEnterHandler, IDragHandler
{
	[Token(Token = "0x40005BB")]
	[FieldOffset(Offset = "0x108")]
	public bool hasBeenClicked;

	/// <summary>
	/// Hidden from the Inspector; set at runtime, not in the scene.
	/// </summary>
	[Token(Token = "0x40005BC")]
	[FieldOffset(Offset = "0x10C")]
	[HideInInspector]
	public float PedalValue;

	[Token(Token = "0x40005BD")]
	[FieldOffset(Offset = "0x110")]
	[HideInInspector]
	public Image PedalFillColorImage;

	[Token(Token = "0x40005BE")]
	[FieldOffset(Offset = "0x118")]
	private Vector2 MyTouchPos;

	[Token(Token = "0x40005BF")]
	[FieldOffset(Offset = "0x120")]
	[HideInInspector]
	public bool isPressed;

	[Token(Token = "0x40005C0")]
	[FieldOffset(Offset = "0x124")]
	private float fullPedalY;

	[Token(Token = "0x40005C1")]
	[FieldOffset(Offset = "0x128")]
	private float screenHeightScale;

	[Token(Token = "0x60004DA")]
	[Address(RVA = "0x1BE2390", Offset = "0x1BDE390", VA = "0x1BE2390")]
	private void LateUpdate()
	{
		// A click is seen by the other scripts' Update of the frame that follows it, and only then.
		hasBeenClicked = false;
	}

	[Token(Token = "0x60004DB")]
	[Address(RVA = "0x1BE2394", Offset = "0x1BDE394", VA = "0x1BE2394", Slot = "32")]
	public override void OnPointerDown(PointerEventData eventData)
	{
		base.OnPointerDown(eventData);
		isPressed = true;
		hasBeenClicked = true;
		MyTouchPos = eventData.position;
	}

	[Token(Token = "0x60004DC")]
	[Address(RVA = "0x1BE23D4", Offset = "0x1BDE3D4", VA = "0x1BE23D4", Slot = "6")]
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

	[Token(Token = "0x60004DD")]
	[Address(RVA = "0x1BE2474", Offset = "0x1BDE474", VA = "0x1BE2474")]
	public void MyScreenResolutionSetting()
	{
		// The pedal is down all the way with the finger a third of the screen up, at any resolution.
		screenHeightScale = Screen.height / 1080f;
		fullPedalY = 360f * screenHeightScale;
	}

	[Token(Token = "0x60004DE")]
	[Address(RVA = "0x1BE2514", Offset = "0x1BDE514", VA = "0x1BE2514")]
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
	[Token(Token = "0x60004DF")]
	[Address(RVA = "0x1BE25C8", Offset = "0x1BDE5C8", VA = "0x1BE25C8", Slot = "43")]
	public void OnDrag(PointerEventData eventData)
	{
		MyTouchPos = eventData.position;
	}

	[Token(Token = "0x60004E0")]
	[Address(RVA = "0x1BE25E8", Offset = "0x1BDE5E8", VA = "0x1BE25E8", Slot = "33")]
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
	[Token(Token = "0x60004E1")]
	[Address(RVA = "0x1BE2604", Offset = "0x1BDE604", VA = "0x1BE2604", Slot = "35")]
	public override void OnPointerExit(PointerEventData eventData)
	{
		base.OnPointerExit(eventData);
		isPressed = false;
		PedalValue = 0f;
	}
}
