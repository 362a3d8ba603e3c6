/*
 * Drives a freshly booted game through its UI and simulated collider touches to check three
 * things: the tutorial's name saving and slide paging, a zone that hides its objects while the
 * tagged player is inside, and the canvas text collector's pairing of texts with their English.
 * Each test clicks or types, then advances frames so timed changes can finish before it asserts on
 * player prefs, active objects and component fields.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class TutorialAndComponentsTests : GameTest
    {
        [Fact]
        public void TheTutorialRefusesAnEmptyNameSavesATypedOneAndPagesToItsLastSlide()
        {
            Boot();
            Type("TutorialNameInput", "");
            Click("SaveNameButton");
            // An empty name must leave no key at all, so the check uses HasKey rather than
            // comparing against a stored value.
            Assert.False(PlayerPrefs.HasKey("mySavedPlayerName"));
            Type("TutorialNameInput", "Bo");
            Click("SaveNameButton");
            Assert.Equal("Bo", PlayerPrefs.GetString("mySavedPlayerName"));

            Click("NextSlideButton");
            // 120 frames give the slide change time to finish before visibility is checked.
            Host.Frames(120);
            Assert.False(Shown("Canvas/TutorialMenu/WelcomeSlide"));
            Assert.True(Shown("Canvas/TutorialMenu/DriveSlide"));
            Click("NextSlideButton");
            Host.Frames(120);

            Assert.True(Shown("Canvas/TutorialMenu/DeliverSlide"));
            Assert.False(GameObject.Find("Canvas/TutorialMenu/NextSlideButton").GetComponent<Button>().interactable);
            Click("TutorialDoneButton");
            Assert.True(MyReferencesManager.instance.ReAssigningReferencesNeeded);
            Click("CloseTutorialButton");
            Assert.False(Shown("Canvas/TutorialMenu"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AZoneHidesItsObjectsWhileThePlayerIsInsideAndNoOtherColliderCounts()
        {
            Boot();
            GameObject lamp = GameObject.Find("StreetLamp");
            Touch("Driver", "CityZone", "Enter");
            Assert.False(lamp.activeSelf);
            Touch("Driver", "CityZone", "Exit");
            Assert.True(lamp.activeSelf);

            // Retagging the same driver shows that the tag alone decides whether the zone reacts.
            GameObject.Find("Driver").tag = "Untagged";
            Touch("Driver", "CityZone", "Enter");
            Assert.True(lamp.activeSelf);
        }

        [Fact]
        public void TheTextCollectorKeepsTheCanvasTextsWithTheirEnglish()
        {
            Boot();
            var collector = GameObject.Find("Canvas").GetComponent<GetAllTranslationTextsBeforeHand>();
            Assert.Contains("Player Profile", collector.allReqdEnglishTexts);
            // Equal lengths keep each text paired by index with its English.
            Assert.Equal(collector.allReqdTextsForTranslation.Length, collector.allReqdEnglishTexts.Length);
        }
    }
}
