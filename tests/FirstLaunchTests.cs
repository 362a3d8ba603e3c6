using System.IO;
using UnityEngine;
using UnityEngine.UI;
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
            Assert.True(File.Exists(Path.Combine(DataFolder, "PlayerStatus.sav")));
            Assert.True(GameObject.Find("Canvas/LanguageMenu/English").GetComponent<Button>().interactable);
            Assert.False(GameObject.Find("Canvas/LanguageMenu/Spanish").GetComponent<Button>().interactable);

            Click("English");

            Assert.False(Shown("Canvas/LanguageMenu"));
            Assert.Equal("Ana", PlayerPrefs.GetString("mySavedPlayerName"));
            PlayerStatus saved = SaveLoadSystem.LoadPlayerStatus();
            Assert.Equal(1, saved.playerSelPlatformTypeIndexOnFirstTime);
            Assert.Equal(0, saved.playerLanguageSequence);

            Boot();
            Assert.False(Shown("Canvas/EditPlayerProfileMenu"));
            Assert.True(Shown("Canvas/LanguageMenu"));
        }
    }
}
