/*
 * Checks a first launch, where the profile menu comes before the language menu and the name and
 * choices are saved, and that a second start goes straight to the language menu. It also loads
 * scene 0 again to check that MySingletonScript's first instance survives and any new copy is
 * removed.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

namespace Tests
{
    public class FirstLaunchTests : GameTest
    {
        [Fact]
        public void NewPlayerFillsTheProfileThenChoosesALanguageAndTheNextStartSkipsTheProfile()
        {
            Boot();
            Assert.True(Shown("Canvas/EditPlayerProfileMenu"));
            Assert.False(Shown("Canvas/LanguageMenu"));

            Type("PlayerNameInput", "Ana");
            Click("SaveProfileButton");

            Assert.False(Shown("Canvas/EditPlayerProfileMenu"));
            Assert.True(Shown("Canvas/LanguageMenu"));
            // Saving the profile writes PlayerStatus.sav and only then opens the language menu,
            // with English usable and Spanish not.
            Assert.True(File.Exists(Path.Combine(DataFolder, "PlayerStatus.sav")));
            Assert.True(GameObject.Find("Canvas/LanguageMenu/English").GetComponent<Button>().interactable);
            Assert.False(GameObject.Find("Canvas/LanguageMenu/Spanish").GetComponent<Button>().interactable);

            Click("English");

            Assert.False(Shown("Canvas/LanguageMenu"));
            Assert.Equal("Ana", PlayerPrefs.GetString("mySavedPlayerName"));
            PlayerStatus saved = SaveLoadSystem.LoadPlayerStatus();
            Assert.Equal(1, saved.playerSelPlatformTypeIndexOnFirstTime);
            Assert.Equal(0, saved.playerLanguageSequence);

            // A second boot skips the profile but still shows the language menu.
            Boot();
            Assert.False(Shown("Canvas/EditPlayerProfileMenu"));
            Assert.True(Shown("Canvas/LanguageMenu"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheSingletonKeepsItsObjectAcrossASceneLoadAndTheNewCopyGoes()
        {
            Boot();
            MySingletonScript kept = MySingletonScript.instance;

            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
            // Two frames let the new scene's copy wake and be removed before the objects are
            // counted.
            Host.Frames(2);

            Assert.True(kept != null);
            Assert.Same(kept, Object.FindObjectOfType<MySingletonScript>());
            Assert.Single(Object.FindObjectsOfType<MySingletonScript>());
        }
    }
}
