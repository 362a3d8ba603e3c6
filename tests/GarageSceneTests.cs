/*
 * Checks that the pause menu's Garage button makes GarageArea the active scene with its scene
 * manager and main menu up, hides the pause menu, and leaves exactly one MySingletonScript after
 * the load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class GarageSceneTests : GameTest
    {
        [Fact]
        public void ThePauseMenusGarageButtonLoadsTheGarageSceneWithItsMenus()
        {
            Boot();
            Click("Pause");
            Assert.True(Shown("Canvas/PauseMenu"));

            Click("Garage");

            Assert.Equal("GarageArea", SceneManager.GetActiveScene().name);
            Assert.NotNull(CustomizationSceneManager.instance);
            Assert.True(Shown("Canvas/MainMenu/BuyVehiclesMenuButton"));
            Assert.False(Shown("Canvas/PauseMenu"));
            Assert.Single(Object.FindObjectsOfType<MySingletonScript>());
        }
    }
}
