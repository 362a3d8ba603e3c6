/*
 * Lets the player type text, choose font, style, colour, size and angle, and paint it once as a
 * decal. Typing, or a font or style change, rebuilds a texture from the font's glyphs and hands it
 * to the decal brush, which is then shown; size, angle and colour go straight to the decal. Apply
 * fires one screen hit at the screen centre and hides the brush again. The adjustments menu is
 * hidden while this one is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using PaintIn3D;
using PaintCore;

public class TextPaintWorks : MonoBehaviour
{
	private void OnEnable()
	{
		//hide the adjustments while this menu is open
		AdjustmentsMenuObj.SetActive(false);
	}

	private void OnDisable()
	{
		AdjustmentsMenuObj.SetActive(true);
	}

	private void Start()
	{
		//the text colours are the game's normal colours
		TextColours = MyGameManager.instance.NormalColours;

		RadiusSlider.onValueChanged.AddListener(OnRadiusSliderChanged);
		AngleSlider.onValueChanged.AddListener(OnAngleSliderChanged);
		DisplayTextInpField.onValueChanged.AddListener(OnDisplayTextChanged);

		//the text is shown and painted at the middle of the screen
		ThisBrushHitScript.Position = new Vector2(Screen.width / 2, Screen.height / 2);
		TextApplyButton.onClick.AddListener(ApplyMyText);

		for (int i = 0; i < FontTypeButtons.Length; i++)
		{
			// Each lambda needs its own copy; capturing the shared loop variable would give every
			// button the final value, the array length.
			int NewIndex = i;
			FontTypeButtons[i].onClick.AddListener(() => SetTextBrushFontType(NewIndex));
		}

		for (int i = 0; i < FontStyleButtons.Length; i++)
		{
			int NewIndex = i;
			FontStyleButtons[i].onClick.AddListener(() => SetTextBrushFontStyle(NewIndex));
		}

		for (int i = 0; i < TextColoursButtons.Length; i++)
		{
			int NewIndex = i;
			TextColoursButtons[i].onClick.AddListener(() => SetTextBrushColour(NewIndex));
		}
	}

	/// <summary>
	/// Shows the typed text and makes it the brush's graphic: each character copied from the font's
	/// texture, white with the font's coverage as alpha, so the brush colour tints it.
	/// </summary>
	public void ChangeDisplayText()
	{
		DisplayText.text = DisplayTextInpField.text;

		// Empty text hides the brush, so Apply does nothing.
		if (DisplayText.text.Length == 0)
		{
			ResetBrush();
			return;
		}

		Font textFont = DisplayText.font;
		// Dynamic fonts only hold glyphs that were requested, so this must come before the
		// character info and atlas reads.
		textFont.RequestCharactersInTexture(DisplayText.text, DisplayText.fontSize, DisplayText.fontStyle);
		Texture2D fontTexture = (Texture2D)textFont.material.mainTexture;

		CharacterInfo[] textCharacters = new CharacterInfo[DisplayText.text.Length];
		int textWidth = 0;
		// Starting at 1 keeps the texture height at least one pixel.
		int textHeight = 1;
		// Width is the sum of advances, height the highest glyph top; advances 10 and 12 with tops
		// 14 and 9 give a 22 by 14 texture.
		for (int i = 0; i < textCharacters.Length; i++)
		{
			textFont.GetCharacterInfo(DisplayText.text[i], out textCharacters[i], DisplayText.fontSize, DisplayText.fontStyle);
			textWidth += textCharacters[i].advance;
			textHeight = Mathf.Max(textHeight, textCharacters[i].minY + textCharacters[i].glyphHeight);
		}

		// Max keeps the width at least 1 when every advance is zero.
		Texture2D textTexture = new Texture2D(Mathf.Max(1, textWidth), textHeight);
		// A fresh texture's pixels are not cleared, so an array of default colours makes the gaps
		// between glyphs transparent.
		textTexture.SetPixels(new Color[textTexture.width * textTexture.height]);
		int penX = 0;
		foreach (CharacterInfo character in textCharacters)
		{
			for (int y = 0; y < character.glyphHeight; y++)
			{
				for (int x = 0; x < character.glyphWidth; x++)
				{
					//the glyph's corners on the font texture give its pixel there, whichever way it is turned
					Vector2 fontPoint = character.uvBottomLeft + (character.uvBottomRight - character.uvBottomLeft) * ((x + 0.5f) / character.glyphWidth)
						+ (character.uvTopLeft - character.uvBottomLeft) * ((y + 0.5f) / character.glyphHeight);
					// The glyph is sampled at each pixel's centre, and only its alpha is kept as
					// coverage.
					float coverage = fontTexture.GetPixel((int)(fontPoint.x * fontTexture.width), (int)(fontPoint.y * fontTexture.height)).a;
					// Each glyph sits at the pen position plus its bearing, at its own height
					// above the baseline row.
					textTexture.SetPixel(penX + character.minX + x, character.minY + y, new Color(1f, 1f, 1f, coverage));
				}
			}
			penX += character.advance;
		}
		// Until Apply uploads the pixels, the decal would use the texture's old contents.
		textTexture.Apply();

		ThisBrushDecalScript.Graphic = textTexture;
		ThisBrush.SetActive(true);
	}

	private void ResizeMyText()
	{
		// The value is read from the slider itself, so the listener argument is not needed.
		ThisBrushDecalScript.Scale = RadiusSlider.value;
	}

	private void RotateMyText()
	{
		ThisBrushDecalScript.Angle = AngleSlider.value;
	}

	//paint the shown text once where it is shown
	private void ApplyMyText()
	{
		// The brush is only active after a non-empty text built its graphic.
		if (ThisBrush.activeSelf)
		{
			// Paints at the screen-centre position set in Start.
			ThisBrushHitScript.HitNow();

			ResetBrush();
		}
	}

	private void SetTextBrushFontType(int NewFontTypeIndex)
	{
		// Outlines, buttons and fonts share one order; the index starts at 0, the first entry.
		FontTypeButtonsOutlines[CurrFontTypeIndex].enabled = false;
		CurrFontTypeIndex = NewFontTypeIndex;
		FontTypeButtonsOutlines[CurrFontTypeIndex].enabled = true;

		DisplayText.font = FontTypes[CurrFontTypeIndex];
		// A new font changes the glyphs, so the texture is rebuilt.
		ChangeDisplayText();
	}

	//the style buttons are in FontStyle's order: normal, bold, italic, bold and italic
	private void SetTextBrushFontStyle(int NewFontStyleIndex)
	{
		FontStyleButtonsOutlines[CurrFontStyleIndex].enabled = false;
		CurrFontStyleIndex = NewFontStyleIndex;
		FontStyleButtonsOutlines[CurrFontStyleIndex].enabled = true;

		// The button index is cast straight to the enum, so it must stay within its four values.
		DisplayText.fontStyle = (FontStyle)CurrFontStyleIndex;
		ChangeDisplayText();
	}

	private void SetTextBrushColour(int NewColourIndex)
	{
		TextColButtsOutlines[CurrTextColourIndex].enabled = false;
		CurrTextColourIndex = NewColourIndex;
		TextColButtsOutlines[CurrTextColourIndex].enabled = true;

		// No rebuild is needed: the glyphs are white and the decal colour tints them.
		DisplayText.color = TextColours[CurrTextColourIndex];
		ThisBrushDecalScript.Color = TextColours[CurrTextColourIndex];
	}

	public void ResetBrush()
	{
		ThisBrush.SetActive(false);

		// The parent menu's buy buttons are only adjusted once the scene manager reports all skin
		// maker items applied.
		if (CustomizationSceneManager.AllSkinMakerItemsApplied)
		{
			ParentSkinMakerMenuScript.AdjustSkinMakerBuyMenuButtonsLiftState();
		}
	}

	private void OnRadiusSliderChanged(float value)
	{
		ResizeMyText();
	}

	private void OnAngleSliderChanged(float value)
	{
		RotateMyText();
	}

	private void OnDisplayTextChanged(string value)
	{
		ChangeDisplayText();
	}

	[SerializeField]
	[Header("Paint Text Items :")]
	private Font[] FontTypes;

	[SerializeField]
	private Button[] FontTypeButtons;

	[SerializeField]
	private Outline[] FontTypeButtonsOutlines;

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
	/// Filled in Start from the game manager and indexed in the colour buttons' order.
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
