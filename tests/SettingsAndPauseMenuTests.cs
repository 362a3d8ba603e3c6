/*
 * Drives the pause and settings menus through the UI as a player would, then checks the effects on
 * quality, bloom, frame rate, time scale and saved preferences. Each test boots as a new player,
 * opens Pause and then Settings, picks a tab and changes dropdowns or sliders. The first test
 * reboots to prove that the choices were stored and applied again. The last test seeds the record
 * before a reboot, so the profile menu counts from the saved file.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class SettingsAndPauseMenuTests : GameTest
    {
        /// <summary>
        /// Reads the Bloom override from the first Volume found, inactive objects included, so a
        /// test can see whether the Off choice reached the renderer.
        /// </summary>
        static Bloom SceneBloom()
        {
            Object.FindObjectOfType<UnityEngine.Rendering.Volume>(true).profile.TryGet(out Bloom bloom);
            return bloom;
        }

        [Fact]
        public void EverySettingIsAppliedAndKeptOverARestart()
        {
            BootAsNewPlayer("Ana");
            Click("Pause");
            Click("Settings");
            Click("Graphics");
            Select("GraphicsQuality", "High");
            Select("ShadowsDistance", "85 m");
            Select("Bloom", "Off");
            Select("TargetFPSRate", "30");
            Click("CameraTab");
            Select("CamRotWithSteering", "On");
            Start.Program.Slide("CamSpeed", 3.5f);
            Click("Traffic");
            Select("TrafficDensity", "High");
            Select("Pedestrians", "Off");
            Click("Controls");
            Start.Program.Slide("ControlsTransparency", 0.5f);
            Click("CloseSettingsButton");
            Click("Close");

            // A reboot rebuilds the scene, so every value below must come from what the menus
            // stored. High maps to quality level 2, the 85 m choice to a shadow distance of 85,
            // High traffic to a minimum of 30 vehicles, and the controls slider to the
            // DrivingButtons group's alpha.
            Boot();
            Assert.Equal(2, QualitySettings.qualityLevel);
            Assert.Equal(85f, QualitySettings.shadowDistance);
            Assert.False(SceneBloom().active);
            Assert.Equal(30, Application.targetFrameRate);
            Assert.Equal(1, PlayerPrefs.GetInt("RotateCamByControl"));
            Assert.Equal(3.5f, PlayerPrefs.GetFloat("ThisGameCamSpeed"));
            Assert.Equal(30, SettingVehicleCountIntegrated_Instance.instance.minVehCount);
            Assert.False(Shown("Pedestrians"));
            Assert.Equal(0.5f, System.Array.Find(Object.FindObjectsOfType<CanvasGroup>(true), g => g.name == "DrivingButtons").alpha);
            Click("Pause");
            Click("Settings");
            Click("Traffic");
            // The dropdown must show High again, so the stored choice is written back into the
            // menu as well as applied to traffic.
            Dropdown traffic = GameObject.Find("Canvas/SettingsMenu/TrafficSettings/TrafficDensity").GetComponent<Dropdown>();
            Assert.Equal("High", traffic.options[traffic.value].text);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheChosenTabIsDrawnInTheEnabledColourAndShowsOnlyItsSettings()
        {
            BootAsNewPlayer("Ana");
            Click("Pause");
            Click("Settings");
            Click("CameraTab");

            Color32 camera = GameObject.Find("Canvas/SettingsMenu/CameraTab").GetComponent<Button>().colors.normalColor;
            Color32 controls = GameObject.Find("Canvas/SettingsMenu/ControlsTab").GetComponent<Button>().colors.normalColor;
            // The chosen tab is opaque white and the other tab has alpha 125, so only the alpha
            // tells them apart.
            Assert.Equal(new Color32(255, 255, 255, 255), camera);
            Assert.Equal(new Color32(255, 255, 255, 125), controls);
            Assert.True(Shown("Canvas/SettingsMenu/CameraSettings"));
            Assert.False(Shown("Canvas/SettingsMenu/ControlsSettings"));
        }

        [Fact]
        public void TheHighestFrameRateIsTheScreensAndARateAboveItIsLoweredUnlessTheScreenIsUnknown()
        {
            Resolution screen = Screen.currentResolution;
            try
            {
                BootAsNewPlayer("Ana");
                Click("Pause");
                Click("Settings");
                Click("Graphics");
                Select("TargetFPSRate", "Max");
                // On the host's default screen, Max resolves to 60, and a request for 144 is
                // lowered to that same 60.
                Assert.Equal(60, Application.targetFrameRate);
                Select("TargetFPSRate", "144");
                Assert.Equal(60, Application.targetFrameRate);

                // This resolution sets only a 75 Hz refresh rate and leaves width and height at
                // zero, which the test treats as an unknown screen. A request for 90 is then kept
                // even though it is above 75, and Max gives -1, Unity's value for the platform
                // default.
                Screen.currentResolution = new Resolution { refreshRateRatio = new RefreshRate { numerator = 75, denominator = 1 } };
                Select("TargetFPSRate", "90");
                Assert.Equal(90, Application.targetFrameRate);
                Select("TargetFPSRate", "Max");
                Assert.Equal(-1, Application.targetFrameRate);
            }
            finally
            {
                // The real resolution is put back even if an assertion fails, because other tests
                // read the same static Screen state.
                Screen.currentResolution = screen;
            }
        }

        [Fact]
        public void PauseStopsTheTimeItsMenusOpenOverItAndCloseResumes()
        {
            BootAsNewPlayer("Ana");
            Click("Pause");
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(PauseMenu.PauseManager.PauseState.Paused, PauseMenu.mPauseManager.pauseState);

            Click("Profile");
            Assert.True(Shown("Canvas/PauseMenu/PlayerProfileMenu"));
            Click("Close Profile");
            Click("Settings");
            Click("CloseSettingsButton");
            Click("Cloud Save");
            Assert.True(Shown("Canvas/PauseMenu/CloudSaveLoadMenu"));
            Click("Close Cloud");
            // Each sub-menu closes back onto the pause menu, and time stays stopped until the
            // pause menu's own Close is pressed.
            Assert.True(Shown("Canvas/PauseMenu"));
            Assert.Equal(0f, Time.timeScale);

            Click("Close");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(PauseMenu.PauseManager.PauseState.Normal, PauseMenu.mPauseManager.pauseState);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheProfileMenuCountsTheVehiclesAndAssetsOwnedAtTheStart()
        {
            BootAsNewPlayer("Ana");
            // One bought asset plus two original trucks in the saved record give the count of 3.
            // Saving and then rebooting makes the profile menu read them from the file.
            MyGameManager.instance.JustBoughtAnAssett(4, 0);
            MyGameManager.instance.playerRecordFile.allOrigTrucksIndexes = new System.Collections.Generic.List<int> { 0, 2 };
            MyGameManager.instance.SavePlayerCashAndFile();

            Boot();
            Click("Pause");
            Click("Profile");
            Assert.Equal("3", TextOf("Canvas/PauseMenu/PlayerProfileMenu/VehiclesAndAssettsCountText"));
        }
    }
}
