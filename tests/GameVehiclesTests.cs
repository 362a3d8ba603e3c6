/*
 * Buys and paints a truck in the garage, then boots into the truck to check that the level's truck
 * wears the saved red skin.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GameVehiclesTests : GameTest
    {
        [Fact]
        public void ATruckPaintedInTheGarageIsTheLevelsTruckAndShowsItsSkinThere()
        {
            BootInGarage(65000);
            BuyThePaintShop();
            Click("BuyVehiclesMenu");
            ShowVolvos();
            BuyTheShownVehicle();
            Click("PaintMenu");
            Click("Red");
            Tap(960, 540);
            Click("Save Skin");

            // The garage's first Volvo (tT380) is the level's truck: its file gives it the skin.
            BootAndEnterTheTruck();
            var skin = (Texture2D)GameObject.Find("SemiTruck_PeterBilt579/Body").GetComponent<Renderer>().sharedMaterials[0].mainTexture;
            // The pixel at 128,128 of the body texture must be exactly the paint colour.
            Assert.Equal(new Color32(200, 30, 30, 255), (Color32)skin.GetPixel(128, 128));
            Assert.Empty(Host.Errors);
        }
    }
}
