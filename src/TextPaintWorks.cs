using UnityEngine;
using UnityEngine.UI;
using PaintIn3D;
using PaintCore;

public class TextPaintWorks : MonoBehaviour
{
	/// <summary>
	/// Unity calls OnEnable each time the object becomes active, and before Start on the first
	/// activation.
	/// </summary>
	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void Start()
	{
	}

	public void ChangeDisplayText()
	{
	}

	private void ResizeMyText()
	{
	}

	private void RotateMyText()
	{
	}

	private void ApplyMyText()
	{
	}

	private void SetTextBrushFontType(int NewFontTypeIndex)
	{
	}

	private void SetTextBrushFontStyle(int NewFontStyleIndex)
	{
	}

	private void SetTextBrushColour(int NewColourIndex)
	{
	}

	public void ResetBrush()
	{
	}

	/// <summary>
	/// The signature matches Slider.onValueChanged, which passes the new slider value as a float.
	/// </summary>
	private void OnRadiusSliderChanged(float value)
	{
	}

	private void OnAngleSliderChanged(float value)
	{
	}

	/// <summary>
	/// The signature matches InputField.onValueChanged, which passes the whole current text, not
	/// just one typed character.
	/// </summary>
	private void OnDisplayTextChanged(string value)
	{
	}

	[SerializeField]
	[Header("Paint Text Items :")]
	private Font[] FontTypes;

	[SerializeField]
	private Button[] FontTypeButtons;

	[SerializeField]
	private Outline[] FontTypeButtonsOutlines;

	/// <summary>
	/// An int field, so it starts at 0 until assigned.
	/// </summary>
	private int CurrFontTypeIndex;

	[SerializeField]
	private Button[] FontStyleButtons;

	[SerializeField]
	private Outline[] FontStyleButtonsOutlines;

	private int CurrFontStyleIndex;

	[SerializeField]
	private GameObject DisplayTextGO;

	[SerializeField]
	private Text DisplayText;

	[SerializeField]
	private InputField DisplayTextInpField;

	[SerializeField]
	private GameObject ThisBrush;

	[SerializeField]
	private CwPaintDecal ThisBrushDecalScript;

	[SerializeField]
	private CwHitScreen ThisBrushHitScript;

	[SerializeField]
	private Slider RadiusSlider;

	[SerializeField]
	private Slider AngleSlider;

	[SerializeField]
	private Button TextApplyButton;

	/// <summary>
	/// Private without SerializeField, so the inspector cannot fill it and it stays null until set
	/// in code.
	/// </summary>
	private Color32[] TextColours;

	[SerializeField]
	private Button[] TextColoursButtons;

	[SerializeField]
	private Outline[] TextColButtsOutlines;

	private int CurrTextColourIndex;

	[SerializeField]
	private GameObject AdjustmentsMenuObj;

	[SerializeField]
	private SkinMakerMenu ParentSkinMakerMenuScript;
}
