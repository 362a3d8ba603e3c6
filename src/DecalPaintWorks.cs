using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using PaintCore;
using PaintIn3D;

/// <summary>
/// Decal brush panel. Picking a decal sets the brush graphic and turns the brush on, and the
/// sliders drive its scale and angle. While this panel is enabled the adjustments object is hidden,
/// and it is shown again when the panel is disabled.
/// </summary>
public class DecalPaintWorks : MonoBehaviour
{

   // Here All The Decal Images Are Stored
   [Header("Paint Decals Items :" ), SerializeField] private Texture2D[] AllDecals;

   // Some Decal Buttons And Outlines For Switching
   [SerializeField] private Button[] DecalsButtons;
   [SerializeField] private Outline[] DecalsButtonsOutlines;

   // This Brush And Components
   [SerializeField] private GameObject ThisBrush;
   [SerializeField] private CwPaintDecal ThisBrushDecalScript;
   [SerializeField] private CwHitScreen ThisBrushHitScript;

   // Decal Adjustment Settings
   [SerializeField] private Slider RadiusSlider, AngleSlider;
   [SerializeField] private Button DecalsApplyButton;

   // Current Decal Index
   private int CurrDecalIndex;

   // Normal Colours
   private Color32[] DecalColours;

   // Some Colour Buttons And Outlines To Switch
   [SerializeField] private Button[] DecalColoursButtons;
   [SerializeField] private Outline[] DecalColButtsOutlines;

   // Current Decal Colour Index
   private int CurrDecalColourIndex;

   // Decal Adjustment Objects To Disable Or Enable
   [SerializeField] private GameObject AdjustmentsMenuObj;

   // Parent Skin Maker Menu Script For Calling Methods
   [SerializeField] private SkinMakerMenu MainSkinMakerMenuScript;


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

     // Get All The Decal Colours From The Game Manager's Normal Colours
     DecalColours = MyGameManager.instance.NormalColours;

     // Check For Radius Slider's Value Change
     RadiusSlider.onValueChanged.AddListener(delegate { ResizeMyDecal(); });

     // Check For Angle Slider's Value Change
     AngleSlider.onValueChanged.AddListener(delegate { RotateMyDecal(); });

     // Hit Screen Position Set
     ThisBrushHitScript.Position = new Vector2(Screen.width / 2, Screen.height / 2);
      // Check For Decal Apply Button's Click
      DecalsApplyButton.onClick.AddListener(ApplyMyDecal);

     // Check For Decal Buttons' Clicks
     for (int i = 0; i < DecalsButtons.Length; i++) {
     // Copy the loop variable so each listener keeps its own index; capturing i directly would
     // give every button the value it has after the loop ends.
     int NewIndex = i;
     DecalsButtons[i].onClick.AddListener(() => SetDecalBrush(NewIndex));
     }

     // Check For Decal Colour Buttons' Clicks
     for (int i = 0; i < DecalColoursButtons.Length; i++) {
     // Same copy as above, so each colour button passes its own index.
     int NewIndex = i;
     DecalColoursButtons[i].onClick.AddListener(() => SetDecalBrushColour(NewIndex));
     }

  }

  // Resize My Decal Function
  private void ResizeMyDecal() {

     // Set The Scale Of This Brush
     ThisBrushDecalScript.Scale = RadiusSlider.value;
  }

  // Rotate My Decal Function
  private void RotateMyDecal() {

     // Set The Angle Of This Brush
     ThisBrushDecalScript.Angle = AngleSlider.value;
  }

  // Apply My Decal Function
  private void ApplyMyDecal() {

     // Check If A Decal Is Being Shown
     if (ThisBrush.activeSelf) {

     // Paint The Decal Once Where It Is Shown
     ThisBrushHitScript.HitNow();

     // Reset This Brush
     ResetBrush();
     }
  }

  // Set Decal Brush Function
  private void SetDecalBrush(int NewDecalIndex) {

     // Set New Decal Index
     CurrDecalIndex = NewDecalIndex;

     // Iterate Through All The Decal
     for (int i = 0; i < AllDecals.Length; i++) {

     // Disable Highlight Button Of Previous One And Highlight New One
     DecalsButtonsOutlines[i].effectColor = new Color32(155, 155, 155, 255);
     // Each pass clears outline i and turns the chosen one back on, so after the loop only
     // CurrDecalIndex stays outlined and bright. DecalsButtonsOutlines needs at least as many
     // entries as AllDecals.
     DecalsButtonsOutlines[i].enabled = false;
     DecalsButtonsOutlines[CurrDecalIndex].enabled = true;
     DecalsButtonsOutlines[CurrDecalIndex].effectColor = new Color32(233, 233, 233, 255);
     }

     // Set The Decal's Texture
     ThisBrushDecalScript.Graphic = AllDecals[CurrDecalIndex];

     // Enable This Brush
     ThisBrush.SetActive(true);

  }

  // Set Decal Brush Colour Function
  private void SetDecalBrushColour(int NewColourIndex) {

     // Set New Colour Index
     CurrDecalColourIndex = NewColourIndex;

     // Iterate Through All The Colour Buttons
     for (int i = 0; i < DecalColours.Length; i++) {

     // Disable Highlight Buttons Of Previous One And Highlight New One
     DecalColButtsOutlines[i].enabled = false;
     // Same pattern: only the chosen colour's outline is left on, so DecalColButtsOutlines needs
     // at least as many entries as DecalColours.
     DecalColButtsOutlines[CurrDecalColourIndex].enabled = true;

     }

     // Set This Brushes Decal Material Colour
     ThisBrushDecalScript.Color = DecalColours[CurrDecalColourIndex];
  }

  // Reset Brush Function
  public void ResetBrush() {

     // Disable This Brush
     ThisBrush.SetActive(false);

     // Check If All The Horse Items Have Been Applied Or Not
     if (CustomizationSceneManager.AllSkinMakerItemsApplied)
     {
       // Adjust The Skin Maker Buy Menu Button's Lift State
       MainSkinMakerMenuScript.AdjustSkinMakerBuyMenuButtonsLiftState();
     }
  }

}
