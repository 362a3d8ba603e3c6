/*
 * Checks that the player's cash, name, photo and XP level show in both the pause menu and the
 * garage scene's main menu, and that they come back from saved data after a restart. Each test
 * changes state, boots again and reads the labels and images by their scene paths.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class CashAndProfileTests : GameTest
    {
        [Fact]
        public void TheRecordsCashShowsInBothScenesAndEveryChangeIsShownAndSaved()
        {
            BootAsNewPlayer("Ana");
            MyGameManager.instance.AddRemoveCash(1500);
            MyGameManager.instance.SavePlayerCashAndFile();

            Boot();
            Click("Pause");
            Assert.Equal("$1500", TextOf("Canvas/PauseMenu/PlayerCashText"));

            // No frame runs before the check, so setting the cash field updates the label by
            // itself; the save that follows is what the garage scene and the reloaded record show.
            MyGameManager.instance.playerCash -= 500;
            Assert.Equal("$1000", TextOf("Canvas/PauseMenu/PlayerCashText"));
            MyGameManager.instance.SavePlayerCashAndFile();

            Click("Garage");
            Assert.Equal("$1000", TextOf("Canvas/MainMenu/PlayerCashText"));
            Assert.Equal(1000, SaveLoadSystem.LoadPlayerStatus().playerCash);
        }

        [Fact]
        public void ThePickedPhotoAndTheNameShowInThePauseMenuAfterARestartAndACancelledPickChangesNothing()
        {
            // A unique name in the temp folder, so repeated or parallel runs never pick up each
            // other's file.
            string picked = Path.Combine(Path.GetTempPath(), "photo-" + System.Guid.NewGuid().ToString("N") + ".png");
            Boot();
            // A null picked path acts as a cancelled pick: the photo stays disabled and nothing is
            // written to the data folder.
            NativeGallery.PickedFilePath = null;
            Click("ProfilePhotoButton");
            Assert.False(GameObject.Find("Canvas/EditPlayerProfileMenu/ProfilePhoto").GetComponent<RawImage>().enabled);
            Assert.False(File.Exists(Path.Combine(DataFolder, "playerProfPhoto.png")));

            var texture = new Texture2D(40, 30);
            File.WriteAllBytes(picked, texture.EncodeToPNG());
            NativeGallery.PickedFilePath = picked;
            try
            {
                Click("ProfilePhotoButton");
            }
            finally
            {
                // The static pick and the temp file are reset even if the click throws, so no
                // later test picks the file up.
                NativeGallery.PickedFilePath = null;
                File.Delete(picked);
            }
            Type("PlayerNameInput", "Ana");
            Click("SaveProfileButton");
            Click("English");
            PlayerPrefs.SetInt("PlayerXP", 2300);

            Boot();
            Click("Pause");

            Assert.Equal("Ana", TextOf("Canvas/PauseMenu/PlayerNameText"));
            RawImage photo = GameObject.Find("Canvas/PauseMenu/ProfilePhotoFrame/ProfilePhoto").GetComponent<RawImage>();
            Assert.True(photo.enabled);
            // The picked image was 30 px high but comes back 512 high, so the saved photo is not
            // the picked file as it was.
            Assert.Equal(512, photo.texture.height);
            Assert.Equal("Level-0", TextOf("Canvas/PauseMenu/CurrXPLevelText"));
            Assert.Equal("300", TextOf("Canvas/PauseMenu/CurrProgressInTargetXPLevelText"));

            Click("Garage");
            Assert.Equal("Ana", TextOf("Canvas/MainMenu/ProfilePanel/PlayerNameText"));
            Assert.Equal(512, GameObject.Find("Canvas/MainMenu/ProfilePanel/ProfilePhoto").GetComponent<RawImage>().texture.height);
            Assert.Empty(Host.Errors);
        }
    }
}
