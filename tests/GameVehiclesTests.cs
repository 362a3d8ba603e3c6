using UnityEngine;
using Xunit;

namespace Tests
{
    public class GameVehiclesTests : GameTest
    {
        [Fact]
        public void ATruckPaintedAndFittedOutInTheGarageIsTheLevelsTruckAndShowsItsLooksThere()
        {
            Boot();
            MyGameManager.instance.AddRemoveCash(50000);
            MyGameManager.instance.playerRecordFile.purchasedSkinMaker = true;
            MyGameManager.instance.SavePlayerCashAndFile();
            Click("Pause");
            Click("Garage");
            Click("BuyVehiclesMenu");
            ShowVolvos();
            BuyTheShownVehicle();
            Click("PaintMenu");
            Click("Red");
            Start.Program.Tap(960, 540);
            Host.Frames(Start.Program.FramesAfterInput);
            Click("Save Skin");
            Click("AttachmentsMenuButton");
            Click("Wheels");
            Click("Rims");
            Click("Chrome Rims");
            Click("Buy Rims");
            Click("Install Rims");

            // The garage's first Volvo (tT380) is the level's truck: its file gives it the rims and the skin.
            BootAndEnterTheTruck();
            Assert.True(Shown("SemiTruck_PeterBilt579/Wheels/Chromerims"));
            Assert.False(Shown("SemiTruck_PeterBilt579/Wheels/Steelrims"));
            var skin = (Texture2D)GameObject.Find("SemiTruck_PeterBilt579/Body").GetComponent<Renderer>().sharedMaterials[0].mainTexture;
            Assert.Equal(new Color32(200, 30, 30, 255), (Color32)skin.GetPixel(128, 128));
            Assert.Empty(Host.Errors);
        }
    }
}
