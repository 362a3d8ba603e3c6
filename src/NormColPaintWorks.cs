using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using PaintCore;
using PaintIn3D;

/// <summary>
/// Plain colour brush, a CwPaintSphere whose radius and opacity follow the sliders. Like the other
/// panels, it hides the adjustments object while enabled.
/// </summary>
public class NormColPaintWorks : MonoBehaviour
{

   // Here All The Normal Colours Are Stored
   [Header("Normal Colours Items :" )] private Color32[] NormalColours;

   // Some Colour Buttons And Outlines For Switching
   [SerializeField] private Button[] ColourButtons;
   [SerializeField] private Outline[] ButtonsOutlines;

   // This Brush And Components
   [SerializeField] private GameObject ThisBrush;
   [SerializeField] private CwPaintSphere ThisBrushScript;

   // Normal Colour Adjustment Settings
   [SerializeField] private Slider RadiusSlider, OpacitySlider;

   // Current Colour Index
   private int CurrColourIndex;

   // Adjustment Objects To Disable Or Enable
   [SerializeField] private GameObject AdjustmentsMenuObj;

   // Parent Skin Maker Menu Script For Calling Methods
   [SerializeField] private SkinMakerMenu ParentSkinMakerMenuScript;



  // On Enable Method
  private void OnEnable() {

     // Disable This Menu's Parent Menu's Object
     AdjustmentsMenuObj.SetActive(false);
  }

  // On Disable Method
  private void OnDisable() {

     // Enable This Menu's Parent Menu's Object
     AdjustmentsMenuObj.SetActive(true);
  }

  // Start Function
  private void Start() {

     // Get All The Normal Colours From The Game Manager
     NormalColours = MyGameManager.instance.NormalColours;

     // Highlight The Default Colour Button
     ColorBlock colourBlock = ColourButtons[0].colors;
     // Button 0 starts tinted because CurrColourIndex starts at 0, so the first SetUpBrush call
     // clears this button.
     colourBlock.colorMultiplier = 2;
     ColourButtons[0].colors = colourBlock;

     // Check For Colour Buttons' Clicks
     for (int i = 0; i < ColourButtons.Length; i++) {
     // Copy the index so each listener keeps its own value.
     int NewIndex = i;
     ColourButtons[i].onClick.AddListener(() => SetUpBrush(NewIndex));
     }

     // Check For This Menu's Sliders Value Changes
     RadiusSlider.onValueChanged.AddListener(delegate { SetBrushRadius(); });
     OpacitySlider.onValueChanged.AddListener(delegate { SetBrushOpacity(); });

  }

  // Set Brush Radius Function
  private void SetBrushRadius() {

     // Set Paint Brush's Radius To Slider's Value
     ThisBrushScript.Radius = RadiusSlider.value;
  }

  // Set Brush Opacity Function
  private void SetBrushOpacity() {

     // Set Paint Brush's Opacity To Slider's Value
     ThisBrushScript.Opacity = OpacitySlider.value;
  }

  // Sets Up The Brush Function
  private void SetUpBrush(int NewColourIndex) {

     // Disable Highlight Buttons Of Previous One
     ButtonsOutlines[CurrColourIndex].enabled = false;
     // The previous button must be reset before the index changes; in the other order the shared
     // default block would land on the new button and the old one would stay lit.
     ColourButtons[CurrColourIndex].colors = CustomizationSceneManager.DefaultColorBlock;

     // Set New Colour Index
     CurrColourIndex = NewColourIndex;

     // Highlight New One
     ButtonsOutlines[CurrColourIndex].enabled = true;
     // ColorBlock is a struct, so the edited copy has to be assigned back for the doubled tint to
     // show.
     ColorBlock colourBlock = ColourButtons[CurrColourIndex].colors;
     colourBlock.colorMultiplier = 2;
     ColourButtons[CurrColourIndex].colors = colourBlock;

     // Set This Paint Sphere Script's Tool To Paint, With The New Colour
     ThisBrushScript.Tool = CwPaintSphere.ToolType.Paint;
     ThisBrushScript.Color = NormalColours[CurrColourIndex];

     // Enable This Brush
     ThisBrush.SetActive(true);
  }

  // Reset Brush Function
  public void ResetBrush() {

     // Disable This Brush
     ThisBrush.SetActive(false);

     // Check If All The Horse Items Have Been Applied Or Not
     if (CustomizationSceneManager.AllSkinMakerItemsApplied)
     {
       // Adjust The Skin Maker Buy Menu Button's Lift State
       ParentSkinMakerMenuScript.AdjustSkinMakerBuyMenuButtonsLiftState();
     }
  }

}
