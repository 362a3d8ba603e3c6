/*
 * Drives the paint shop in a booted garage where the player has bought the shop and a Volvo.
 * Brushes, patterns, decals, texts, gallery pictures and imports are applied by tapping the
 * screen, and the results are read back from the body's CwPaintableTexture. At maps a point on a
 * 1920 by 1080 screen onto the 256 by 256 skin, so each check compares the texel under a tapped
 * spot. The NativeGallery and NativeFilePicker paths are static, so they are set per test and
 * cleared in finally blocks. The last tests drive MyColourPicker on the body material and pay for
 * colours from cash.
 */
using System.IO;
using System.Linq;
using PaintCore;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PaintShopTests : GameTest
    {
        /// <summary>
        /// Grey is the untouched skin colour the tests expect. Red and Blue are the values the Red
        /// and Blue buttons are expected to paint.
        /// </summary>
        static readonly Color32 Grey = new Color32(204, 204, 204, 255), Red = new Color32(200, 30, 30, 255), Blue = new Color32(30, 80, 200, 255);

        /// <summary>A player who has bought the paint shop and a Volvo, with this cash left, in the paint menu; nothing picked from the gallery yet.</summary>
        void OpenThePaintShop(int cashLeft = 10000)
        {
            // imageToSave is static, so it is cleared first to keep a picture from an earlier test
            // from already counting as picked.
            GalImgPaintWorks.imageToSave = null;
            BootInGarage(65000 + cashLeft);
            BuyThePaintShop();
            Click("BuyVehiclesMenu");
            ShowVolvos();
            BuyTheShownVehicle();
            Click("PaintMenu");
        }

        /// <summary>
        /// Reads the body's current painted texture on every use, so it reflects the latest
        /// strokes.
        /// </summary>
        static Texture2D Skin { get { return GameObject.Find("tT380(Clone)/Body").GetComponent<CwPaintableTexture>().Current; } }

        /// <summary>The skin's colour under this point of the screen.</summary>
        static Color32 At(float x, float y) { return Skin.GetPixel((int)(x * 256 / 1920), (int)(y * 256 / 1080)); }

        static void Slide(string name, float value)
        {
            // Frames are run after setting the slider so the menu reacts before the next step.
            Start.Program.Slide(name, value);
            Host.Frames(Start.Program.FramesAfterInput);
        }

        string PickedPicture()
        {
            // A 2 by 1 picture, red on the left and blue on the right, is saved as a PNG in the
            // test's data folder so a pick or an import can load it by path.
            var picture = new Texture2D(2, 1);
            picture.SetPixel(0, 0, Color.red);
            picture.SetPixel(1, 0, Color.blue);
            string path = Path.Combine(DataFolder, "picked.png");
            File.WriteAllBytes(path, picture.EncodeToPNG());
            return path;
        }

        [Fact]
        public void TheSavedSkinIsInTheVehiclesFileAndShownAfterARestartWithoutTheStrokesAfterIt()
        {
            OpenThePaintShop();
            Click("Red");
            Tap(960, 540);
            Click("Save Skin");
            // The saved bytes are captured before the blue stroke. After the reboot the skin must
            // equal them, so the stroke made after saving is gone.
            byte[] saved = SaveLoadSystem.LoadVehicleFile("tT380").playerMadeBodySkinTexture;
            Click("Blue");
            Tap(960, 540);
            Assert.Equal(Blue, At(960, 540));

            Boot();
            Click("Pause");
            Click("Garage");
            Click("OwnedVehiclesMenu");
            Click("Volvo VNL 300");

            Assert.Equal(saved, Skin.EncodeToPNG());
            Assert.Equal(Red, At(960, 540));
            // Screen point (100, 100) maps to texel (13, 23), far from the stroke, so it stays
            // grey.
            Assert.Equal(Grey, At(100, 100));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AnImportNeedsAPickedImageWhichThenBecomesTheSkinAndTheSkinIsExportedAndCopiedToPhotos()
        {
            OpenThePaintShop();
            string exported = Path.Combine(DataFolder, "exported.png");
            NativeGallery.PickedFilePath = PickedPicture();
            NativeFilePicker.ExportedFilePath = exported;
            try
            {
                Click("Import Export");
                Click("Import Skin");
                // Importing with nothing picked shows this message and closes the import menu.
                Assert.Equal("You didn't pick an image!", TextOf("Canvas/PaintMenu/ProgressMessage"));
                Assert.False(Shown("Canvas/PaintMenu/ImportExportMenu"));

                Click("Gallery");
                Click("Slot 1");
                Click("Import Export");
                Click("Import Skin");
                // The 2 by 1 picture is stretched over the skin. Screen x 100 falls on texel 13 in
                // the red half, and x 1800 on texel 240 in the blue half.
                Assert.Equal(new Color32(255, 0, 0, 255), At(100, 540));
                Assert.Equal(new Color32(0, 0, 255, 255), At(1800, 540));

                Click("Export Skin");
                // Export writes the skin's exact PNG bytes to the picker's path and also places a
                // copy under the Gallery folder.
                Assert.Equal(Skin.EncodeToPNG(), File.ReadAllBytes(exported));
                Assert.True(File.Exists(Path.Combine(DataFolder, "Gallery", "PaintWorks_tT380__Skin", "PaintWorks_tT380__Skin.png")));
                Assert.Equal("Image copied to Photos!", TextOf("Canvas/PaintMenu/ProgressMessage"));
                Assert.Empty(Host.Errors);
            }
            finally
            {
                // Both static paths are cleared even if an assertion failed.
                NativeGallery.PickedFilePath = NativeFilePicker.ExportedFilePath = null;
            }
        }

        [Fact]
        public void TheColourBrushPaintsTheChosenColourWhereTheFingerIs()
        {
            OpenThePaintShop();
            Click("Blue");
            Tap(480, 270);
            Click("Red");
            Tap(1440, 810);

            // Screen (480, 270) maps to texel (64, 64) and (1440, 810) to (192, 192). The middle,
            // texel (128, 128), was never tapped and stays grey.
            Assert.Equal(Blue, At(480, 270));
            Assert.Equal(Red, At(1440, 810));
            Assert.Equal(Grey, At(960, 540));
        }

        [Fact]
        public void ThePatternBrushIsOnWithItsPatternOnceItsPanelOpens()
        {
            OpenThePaintShop();
            Click("Patterns");
            Click("Checks");
            Tap(960, 540);

            // Collects the distinct colours of the 16 by 16 texels from 120 to 135, around the
            // tapped middle at texel 128. A checked pattern must show both black and white there.
            var painted = Enumerable.Range(120, 16).SelectMany(x => Enumerable.Range(120, 16).Select(y => (Color32)Skin.GetPixel(x, y))).Distinct().ToList();
            Assert.Contains(new Color32(0, 0, 0, 255), painted);
            Assert.Contains(new Color32(255, 255, 255, 255), painted);
        }

        [Fact]
        public void AnAppliedDecalIsPaintedOnceInItsColourAtTheMiddleAndTheBrushGoesOff()
        {
            OpenThePaintShop();
            Click("Decals");
            Click("Circle");
            Click("Blue");
            Slide("DecalSize", 400);
            Click("Apply Decal");

            // With the size slid to 400, blue reaches screen x 1120 (texel 149) but not 1200
            // (texel 160). The decal brush is hidden after one application.
            Assert.Equal(Blue, At(960, 540));
            Assert.Equal(Blue, At(1120, 540));
            Assert.Equal(Grey, At(1200, 540));
            Assert.False(Shown("Canvas/PaintMenu/DecalsPanel/DecalBrush"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheTypedTextIsShownAndAppliedInItsColourAtItsAngle()
        {
            OpenThePaintShop();
            Click("Texts");
            Type("TextInput", "HI");
            Click("Red");
            Click("Bold");
            Slide("TextAngle", 90);
            Click("Apply Text");

            Assert.Equal("HI", TextOf("Canvas/PaintMenu/TextsPanel/DisplayText"));
            // Gathers every texel equal to Red. The check below turns the red box's height and
            // width back into screen pixels with the factors 1080/256 and 1920/256.
            var red = Enumerable.Range(0, 256).SelectMany(x => Enumerable.Range(0, 256).Select(y => (x, y))).Where(p => ((Color32)Skin.GetPixel(p.x, p.y)).Equals(Red)).ToList();
            Assert.NotEmpty(red);
            // Turned upright, the text is taller than it is wide on the screen.
            Assert.True((red.Max(p => p.y) - red.Min(p => p.y)) * 1080f / 256 > (red.Max(p => p.x) - red.Min(p => p.x)) * 1920f / 256);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void APickedGalleryImageIsAppliedAtTheMiddle()
        {
            OpenThePaintShop();
            NativeGallery.PickedFilePath = PickedPicture();
            try
            {
                Click("Gallery");
                Click("Slot 1");
                // Keeps the brush's texture from the first pick so it can be checked after the
                // second.
                Texture brushCopy = GameObject.Find("Canvas/PaintMenu/GalleryPanel/GalleryBrush").GetComponent<PaintIn3D.CwPaintDecal>().Graphic;
                Click("Apply Image");
                // Unity's == reports a destroyed object as null, which a plain null check would
                // not.
                Click("Slot 1");
                // The brush's copy of the first pick goes with the next.
                Assert.True(brushCopy == null);
            }
            finally
            {
                NativeGallery.PickedFilePath = null;
            }

            // The picture sits at the middle. Screen x 900 (texel 120) is red, 1020 (texel 136) is
            // blue, and 700 (texel 93) is outside it and grey.
            Assert.Equal(new Color32(255, 0, 0, 255), At(900, 540));
            Assert.Equal(new Color32(0, 0, 255, 255), At(1020, 540));
            Assert.Equal(Grey, At(700, 540));
            Assert.Empty(Host.Errors);
        }

        /// <summary>Opens the picker on the shown vehicle's body material, a paid colour change, as the attachment menus do.</summary>
        static Material OpenThePicker()
        {
            Material body = GameObject.Find("tT380(Clone)/Body").GetComponent<MeshRenderer>().sharedMaterial;
            // The true argument finds the picker while it is inactive, so it can be activated
            // before it is reset.
            var picker = Object.FindObjectOfType<MyColourPicker>(true);
            picker.gameObject.SetActive(true);
            picker.ResetTheColourPicker(body, 0, true, true, null, null);
            Host.Frames(Start.Program.FramesAfterInput);
            return body;
        }

        [Fact]
        public void APickedColourIsPaidForAndAppliedAndKeptAsAQuickColourWhileACancelledOneGoesBack()
        {
            OpenThePaintShop(2500);
            Material body = OpenThePicker();
            Tap(1150, 540);
            Slide("Hue", 0.6f);
            Slide("Gloss", 0.7f);
            Click("Apply Colour");
            Click("Pay");

            // The expected colour uses the slid hue 0.6 with saturation 0.975 and value 0.5. The
            // gloss slider's 0.7 is read back from _Metallic.
            Color32 picked = Color.HSVToRGB(0.6f, 0.975f, 0.5f);
            Assert.Equal(picked, (Color32)body.color);
            Assert.Equal(0.7f, body.GetFloat("_Metallic"));
            // Cash falling from 2500 to 500 means the colour cost 2000.
            Assert.Equal(500, MyGameManager.instance.playerCash);
            Assert.False(Shown("Canvas/ColourPicker"));

            OpenThePicker();
            Tap(800, 700);
            // A new tap changes the body at once as a preview, and Cancel puts back the paid
            // colour.
            Assert.NotEqual(picked, (Color32)body.color);
            Click("Cancel Colour");
            Assert.Equal(picked, (Color32)body.color);

            // The body is reset to white so that only Quick 1 can restore the kept colour and the
            // gloss slider.
            body.color = Color.white;
            OpenThePicker();
            Click("Quick 1");
            Assert.Equal(picked, (Color32)body.color);
            Assert.Equal(0.7f, GameObject.Find("Canvas/ColourPicker/GlossAndSmoothness/Gloss").GetComponent<UnityEngine.UI.Slider>().value);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AColourNotPaidForIsRefusedAndNotApplied()
        {
            // 1000 is below the 2000 a colour cost above, so Pay opens the reject popup, the cash
            // stays the same and Cancel leaves the body white.
            OpenThePaintShop(1000);
            Material body = OpenThePicker();
            Tap(1150, 540);
            Click("Apply Colour");
            Click("Pay");

            Assert.True(Shown("Canvas/RejectPurchaseMenu"));
            Assert.Equal(1000, MyGameManager.instance.playerCash);
            Click("Cancel Colour");
            Assert.Equal(Color.white, body.color);
        }
    }
}
