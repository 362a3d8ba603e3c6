/*
 * Drives a pattern brush from a row of pattern buttons and two sliders, writing each choice
 * straight to the CwPaintSphere and keeping it in PlayerPrefs. OnEnable restores the saved radius,
 * opacity and pattern, or defaults. Start wires the buttons and sliders. SetPatternBrush and
 * ResetBrush are the only places that change the brush texture and the highlight outlines, and a
 * saved pattern index of -1 means no pattern is picked.
 */
using UnityEngine;
using UnityEngine.UI;
using PaintIn3D;

public class PatternPaintworks : MonoBehaviour
{
    [Header("Paint Patterns Items :")]
    [SerializeField] private Texture2D[] AllPatterns;
    [SerializeField] private Button[] PatternsButtons;
    /// <summary>
    /// Read with the same index as AllPatterns, so it must hold at least as many entries as
    /// AllPatterns.
    /// </summary>
    [SerializeField] private Outline[] ButtonsOutlines;

    [SerializeField] private GameObject ThisBrush;
    [SerializeField] private CwPaintSphere ThisBrushScript;

    [SerializeField] private Slider RadiusSlider;
    [SerializeField] private Slider OpacitySlider;

    private int CurrPatternIndex;

    [SerializeField] private GameObject AdjustmentsMenuObj;

    [SerializeField] private SkinMakerMenu ParentSkinMakerMenuScript;

    private void OnEnable()
    {
        // Only the radius key is checked; the opacity and pattern keys are read without their own
        // check, and GetFloat and GetInt return 0 for any that are absent.
        if(PlayerPrefs.HasKey("PaintMenu_PatternPaintworks_RadiusSlider"))
        {
            RadiusSlider.value = PlayerPrefs.GetFloat("PaintMenu_PatternPaintworks_RadiusSlider");
            OpacitySlider.value = PlayerPrefs.GetFloat("PaintMenu_PatternPaintworks_OpacitySlider");

            // After ResetBrush the saved index is -1, which matches no pattern, so every outline
            // is turned off and the brush object is left as it was.
            SetPatternBrush(PlayerPrefs.GetInt("PaintMenu_PatternPaintworks_CurrPattern"));
        }
        else
        {
            RadiusSlider.value = 50f;
            OpacitySlider.value = 50f;

            SetPatternBrush(0);
        }

        // On the first enable this runs before Start adds the slider listeners, so the brush
        // values are copied here directly.
        ThisBrushScript.Radius = RadiusSlider.value;
        ThisBrushScript.Opacity = OpacitySlider.value;
    }

    private void OnDisable()
    {
        PlayerPrefs.Save();
    }

    private void Start()
    {
        for (int i = 0; i < (PatternsButtons.Length); i++)
        {
            // Copy so each listener keeps its own index; capturing i would give every button the
            // final loop value.
            int NewIndex = i;

            PatternsButtons[i].onClick.AddListener(delegate {
                SetPatternBrush(NewIndex);
            });
        }

        RadiusSlider.onValueChanged.AddListener(delegate {
            PatternBrushRadius();
        });

        OpacitySlider.onValueChanged.AddListener(delegate {
            PatternBrushOpacity();
        });
    }

    private void PatternBrushRadius()
    {
        ThisBrushScript.Radius = RadiusSlider.value;

        PlayerPrefs.SetFloat("PaintMenu_PatternPaintworks_RadiusSlider", RadiusSlider.value);
        PlayerPrefs.Save();
    }

    private void PatternBrushOpacity()
    {
        ThisBrushScript.Opacity = OpacitySlider.value;

        PlayerPrefs.SetFloat("PaintMenu_PatternPaintworks_OpacitySlider", OpacitySlider.value);
        PlayerPrefs.Save();
    }

    private void SetPatternBrush(int NewPatternIndex)
    {
        for (int i = 0; i < (AllPatterns.Length); i++)
        {
            if (i == NewPatternIndex)
            {
                ThisBrushScript.Texture = AllPatterns[i];

                CurrPatternIndex = NewPatternIndex;

                PlayerPrefs.SetInt("PaintMenu_PatternPaintworks_CurrPattern", CurrPatternIndex);
                PlayerPrefs.Save();

                ButtonsOutlines[i].enabled = true;

                ThisBrush.SetActive(true);
            }
            else
            {
                ButtonsOutlines[i].enabled = false;
            }
        }
    }

    public void ResetBrush()
    {
        for (int i = 0; i < (AllPatterns.Length); i++)
        {
            ButtonsOutlines[i].enabled = false;
        }

        ThisBrushScript.Texture = null;
        ThisBrush.SetActive(false);

        CurrPatternIndex = -1;

        PlayerPrefs.SetInt("PaintMenu_PatternPaintworks_CurrPattern", CurrPatternIndex);
        PlayerPrefs.Save();
    }
}
