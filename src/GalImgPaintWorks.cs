using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using PaintCore;
using PaintIn3D;

/// <summary>
/// Gallery image panel with 16 slots. Slots are filled from the manager's gallery images or from
/// the device gallery through NativeGallery. Choosing a filled slot copies its sprite into the
/// decal brush graphic.
/// </summary>
public class GalImgPaintWorks : MonoBehaviour
{

   // Here All The Gallery Images Are Stored
   [Header("Gallery Images Items :" ), SerializeField] private Texture2D DefaultGalImgButtsTexture;
   private Texture2D[] AllGalleryImages;

   // The Picked Image To Import As A Whole Skin
   public static Texture2D imageToSave;

   // This Brush And Components
   [SerializeField] private GameObject ThisBrush;
   [SerializeField] private CwPaintDecal ThisBrushDecalScript;
   [SerializeField] private CwHitScreen ThisBrushHitScript;

   // Gallery Image Adjustment Settings
   [SerializeField] private Slider RadiusSlider, AngleSlider;
   [SerializeField] private Button[] GalImgsButtons;
   [SerializeField] private Outline[] GalImgsButtsOutlines;
   [SerializeField] private Image[] GalImgButtsImages;

   // Total Number Of Gallery Image Buttons
   private int TotalGalImgButtons;

   // Gallery Image Apply Button
   [SerializeField] private Button GalImgApplyButton;

   // Variables To Check If The Gallery Image For Buttons Is Filled
   private bool[] GalImgsButtonFilled;

   // Current Gallery Image Index
   private int CurrGalImgIndex;

   // Gallery Image Adjustment Objects To Disable Or Enable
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

     // Check For Radius Slider's Value Change
     RadiusSlider.onValueChanged.AddListener(delegate { ResizeMyGalImg(); });

     // Check For Angle Slider's Value Change
     AngleSlider.onValueChanged.AddListener(delegate { RotateMyGalImg(); });

     // Hit Screen Position Set
     ThisBrushHitScript.Position = new Vector2(Screen.width / 2, Screen.height / 2);

     // Check For Gallery Image Apply Button's Click
     GalImgApplyButton.onClick.AddListener(ApplyMyGalImg);



     // Get All Gallery Images From Folder
     AllGalleryImages = CustomizationSceneManager.instance.GetMyGalleryImages();


     // Set Total Gallery Image Buttons
     TotalGalImgButtons = 16;

     // Initialise Gallery Image Checker
     GalImgsButtonFilled = new bool[TotalGalImgButtons];

     // Check For Gallery Image Buttons' Clicks
     for (int i = 0; i < TotalGalImgButtons; i++) {
     int NewIndex = i;
     // GalImgsButtons, GalImgButtsImages and GalImgsButtsOutlines each need at least 16 entries,
     // because every loop here runs to TotalGalImgButtons.
     GalImgsButtons[i].onClick.AddListener(() => PickImage(NewIndex));
     }

     // Set Gallery Imagees To Default Buttons
     int TotalMenuImages = AllGalleryImages.Length;
     for (int i = 0; i < TotalMenuImages; i++) {

     // Check Whether I Should Stop The Loop Or Not
     if (i >= TotalGalImgButtons) {
       // Only the first 16 gallery images get a slot and any extra are ignored. With fewer than
       // 16, the remaining slots keep the sprite they had in the scene.
       break;
     }

     GalImgButtsImages[i].sprite = Sprite.Create(AllGalleryImages[i], new Rect(0.0f, 0.0f, AllGalleryImages[i].width, AllGalleryImages[i].height), new Vector2(0.5f, 0.5f), 100.0f);
     }


     // Iterate Through All The Gallery Image Buttons And Fill If Gallery Images Already Available
     for (int j = 0; j < TotalGalImgButtons; j++) {
     // A slot with a gallery image and a sprite is filled from AllGalleryImages[j]; a slot past the
     // gallery images keeps its scene sprite, unfilled.
     if (j < TotalMenuImages && ! (GalImgButtsImages[j].sprite == null)) {

       // If Gallery Image Not Filled, Fill Gallery Images
       if (! GalImgsButtonFilled[j]) {


         // Set Gallery Image
         Texture2D MainGalImg = AllGalleryImages[j];

         // Pick Selected Gallery Image
         Sprite MyGalImage = Sprite.Create(MainGalImg, new Rect(0.0f, 0.0f, MainGalImg.width, MainGalImg.height), new Vector2(0.5f, 0.5f), 100.0f);


         // Set Button Sprite
         GalImgButtsImages[j].sprite = MyGalImage;


         // Set Gallery Image Opaque
         Color NewColor = GalImgButtsImages[j].color;
         // Alpha is forced to 1 so the picture shows fully even if the slot's Image starts
         // transparent.
         NewColor.a = 1; // set alpha value
         GalImgButtsImages[j].color = NewColor;


         // Lastly Change Colour Of Button
         ColorBlock colourBlock = GalImgsButtons[j].colors;
         // ColorBlock is a struct, so it is copied, edited and assigned back; editing the copy
         // alone would change nothing. A multiplier of 2 doubles the tint colours, which marks the
         // slot as filled.
         colourBlock.colorMultiplier = 2;
         GalImgsButtons[j].colors = colourBlock;

         // Change This Gallery Image Button Filled To True
         GalImgsButtonFilled[j] = true;

      }

     }


     }

  }

  // Resize My Gallery Image Function
  private void ResizeMyGalImg() {

     // Set The Scale Of This Brush
     ThisBrushDecalScript.Scale = RadiusSlider.value;
  }

  // Rotate My Gallery Image Function
  private void RotateMyGalImg() {

     // Set The Angle Of This Brush
     ThisBrushDecalScript.Angle = AngleSlider.value;
  }

  // Apply My Gallery Image Function
  private void ApplyMyGalImg() {

     // Check If A Gallery Image Is Being Shown
     if (ThisBrush.activeSelf) {

     // Paint The Gallery Image Once Where It Is Shown
     ThisBrushHitScript.HitNow();

     // Reset This Brush
     ResetBrush();
     }
  }

  // Set Gallery Image Brush Function
  private void SetGalImgBrush(int NewGalImgIndex) {

     // Set New Gallery Image Index
     CurrGalImgIndex = NewGalImgIndex;

     // Iterate Through All The No. Of Gallery Images
     for (int i = 0; i < TotalGalImgButtons; i++) {

     // Disable Highlight Button Of Previous One And Highlight New One
     GalImgsButtsOutlines[i].effectColor = new Color32(155, 155, 155, 255);
     // Clear every outline, then relight the chosen one, so only CurrGalImgIndex ends up
     // highlighted.
     GalImgsButtsOutlines[i].enabled = false;
     GalImgsButtsOutlines[CurrGalImgIndex].enabled = true;
     GalImgsButtsOutlines[CurrGalImgIndex].effectColor = new Color32(233, 233, 233, 255);
     }

     // Get Main Decal From The Sprite Image
     Sprite MainGalImgSprite = GalImgButtsImages[CurrGalImgIndex].sprite;
     // Copies the sprite's texture area into a new texture that becomes the brush graphic. For
     // example, a 1024x768 image gives a 1024x768 copy. GetPixels needs the source texture to be
     // readable.
     Texture2D MainGalImgTexture = new Texture2D((int) MainGalImgSprite.rect.width, (int) MainGalImgSprite.rect.height);
     MainGalImgTexture.SetPixels(MainGalImgSprite.texture.GetPixels((int) MainGalImgSprite.textureRect.x, (int) MainGalImgSprite.textureRect.y, (int) MainGalImgSprite.textureRect.width, (int) MainGalImgSprite.textureRect.height));
     // Apply uploads the copied pixels; without it the brush would get the blank new texture.
     MainGalImgTexture.Apply();

     // Destroy The Brush's Previous Copy, Then Set The Decal's Texture
     Destroy(ThisBrushDecalScript.Graphic);
     ThisBrushDecalScript.Graphic = MainGalImgTexture;

     // Enable This Brush
     ThisBrush.SetActive(true);

  }

  // Pick Image Function
  private void PickImage(int NewButtonIndex) {

     // Largest Size Allowed For The Picked Image
     int maxSize = 8192;

     // Disable Highlight Button Of Previous One And Highlight New One
     GalImgsButtsOutlines[NewButtonIndex].effectColor = new Color32(155, 155, 155, 255);
     // Disabling and enabling in the same call leaves this outline on with the bright colour.
     // Outlines of other slots are not touched here.
     GalImgsButtsOutlines[NewButtonIndex].enabled = false;
     GalImgsButtsOutlines[NewButtonIndex].enabled = true;
     GalImgsButtsOutlines[NewButtonIndex].effectColor = new Color32(233, 233, 233, 255);

     // An empty slot opens the device picker. A filled slot skips the picker and reuses its
     // sprite.
     if (! GalImgsButtonFilled[NewButtonIndex]) {

         // Check If We Can Open Our Gallery
         if (!NativeGallery.IsMediaPickerBusy())
         {
          // Open Native Gallery
          NativeGallery.GetImageFromGallery((path) =>
          {
             // The path is null when the user cancels, and then the slot stays empty and unmarked.
             // Loaded images are capped at 8192 pixels per side.
             if (path != null)
             {

                 // Create Texture From The Selected Path Within The Largest Size Allowed
                 Texture2D MainGalImg = NativeGallery.LoadImageAtPath(path, maxSize, false, false, true);

                 // Keep It As The Picked Image, For Importing As A Whole Skin
                 imageToSave = MainGalImg;

                 // Convert Texture To Sprite
                 Sprite MyGalImage = Sprite.Create(MainGalImg, new Rect(0.0f, 0.0f, MainGalImg.width, MainGalImg.height), new Vector2(0.5f, 0.5f), 50.0f);

                 // Set The Sprite To This Button's Image
                 GalImgButtsImages[NewButtonIndex].sprite = MyGalImage;

                 // The sprite built above uses this texture, so the slot shows the compressed
                 // image.
                 MainGalImg.Compress(true);

                 // Set Gallery Image Opaque
                 Color NewColor = GalImgButtsImages[NewButtonIndex].color;
                 NewColor.a = 1; // set alpha value
                 GalImgButtsImages[NewButtonIndex].color = NewColor;


                 // Lastly Change Colour Of Button
                 ColorBlock colourBlock = GalImgsButtons[NewButtonIndex].colors;
                 colourBlock.colorMultiplier = 2;
                 GalImgsButtons[NewButtonIndex].colors = colourBlock;

                 // Change This Gallery Image Button Filled To True
                 GalImgsButtonFilled[NewButtonIndex] = true;

                 // Apply Gallery Image Immediately
                 SetGalImgBrush(NewButtonIndex);

             }

          }, "image/*");

         }
         else
         {
           // While the picker is busy, a prompt is shown and the slot is left unchanged.
           CustomizationSceneManager.instance.AndroidInfoMessageScript.GetFromGalleryPrompt("Process Is Currently Running, Please Try Again Later.");

           return;
         }

     }
     else {

     // Destroy Gallery Images Procedural Texture
     DestroyProceduralTextures();

     // Disable Outline Of That Button
     GalImgsButtsOutlines[NewButtonIndex].enabled = false;

     // Apply This Gallery Image Immediately
     SetGalImgBrush(NewButtonIndex);

     }
  }

  // Try Again, In case couldn't pick for android
  private void TryAgainForAndroid() {

     // The coroutine runs on this component, so it stops if this object is deactivated.
     StartCoroutine(CustomizationSceneManager.instance.DelayedSetUpCustomSkinsForAndroid());
  }

  // Fill Or Apply Gallery Image Function
  private void FillOrApplyGalImg(int NewButtIndex) {

     // Check If This Decal Button's Image Has Not Been Filled
     if (! GalImgsButtonFilled[NewButtIndex]) {

     // Fill This Gallery Image Button's Image With Default One
     Texture2D MainDefGalImg = DefaultGalImgButtsTexture;

     // Convert Texture To Sprite
     Sprite MyDefGalImage = Sprite.Create(MainDefGalImg, new Rect(0.0f, 0.0f, MainDefGalImg.width, MainDefGalImg.height), new Vector2(0.5f, 0.5f), 100.0f);

     // Set The Sprite To This Button's Image
     GalImgButtsImages[NewButtIndex].sprite = MyDefGalImage;

     // Set Gallery Image Opaque
     Color NewColor = GalImgButtsImages[NewButtIndex].color;
     // The slot is marked filled before onClick is invoked, so the invoked PickImage takes the
     // filled branch and uses the default image as the brush instead of opening the gallery.
     NewColor.a = 1; // set alpha value
     GalImgButtsImages[NewButtIndex].color = NewColor;


     // Lastly Change Colour Of Button
     ColorBlock colourBlock = GalImgsButtons[NewButtIndex].colors;
     colourBlock.colorMultiplier = 2;
     GalImgsButtons[NewButtIndex].colors = colourBlock;

     // Change This Gallery Image Button Filled To True
     GalImgsButtonFilled[NewButtIndex] = true;

     // Invoke Click For This Button
     GalImgsButtons[NewButtIndex].onClick.Invoke();
     }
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

  // Destroy Procedural Textures
  public void DestroyProceduralTextures() {

     // Destroy All Procedural Textures First
     for (int i = 0; i < TotalGalImgButtons; i++) {
     // Only textures that are not readable are destroyed; readable ones stay alive.
     if (!(GalImgButtsImages[i].sprite == null)) {

      // Set Procedurally Created Texture
      Sprite MainSprite = GalImgButtsImages[i].sprite;

      // Check If I've To Destroy This Procedural Texture Or Not
      if (! MainSprite.texture.isReadable) {
        Destroy(MainSprite.texture);
      }
     }
     }

  }

}
