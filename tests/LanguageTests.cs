/*
 * Drives a new player's game through the pause and settings menus and picks Spanish from the
 * language dropdown, then checks that the title translates at once, that the choice is saved and
 * that a fresh boot opens in Spanish.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LanguageTests : GameTest
    {
        [Fact]
        public void ChoosingALanguageInTheSettingsTranslatesTheShownTextsAndIsKeptForTheNextStart()
        {
            BootAsNewPlayer("Ana");
            Click("Pause");
            Click("SettingsMenuButton");
            Assert.Equal("Settings", TextOf("Canvas/SettingsMenu/Title"));

            Select("LanguageDropdown", "Spanish");

            Assert.Equal("Ajustes", TextOf("Canvas/SettingsMenu/Title"));
            // In the saved player status, Spanish is stored as language sequence 1.
            Assert.Equal(1, SaveLoadSystem.LoadPlayerStatus().playerLanguageSequence);

            Boot();
            Assert.Equal("Seleccionar idioma", TextOf("Canvas/LanguageMenu/Title"));
            Assert.Empty(Host.Errors);
        }
    }
}
