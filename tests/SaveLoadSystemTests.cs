/*
 * Round-trips the player record through the save system and restores a whole save from the byte
 * copy used for cloud storage. The first test checks that a missing file still yields a usable
 * record and that nested arrays, lists and vectors survive a save. The second packs the record,
 * one vehicle file and three preference keys into one byte array, wipes them all, restores them
 * from the bytes, and expects the scene to reload with a new game manager that reads the restored
 * record.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SaveLoadSystemTests : GameTest
    {
        [Fact]
        public void TheRecordComesBackWithItsJaggedArraysAndNestedLists()
        {
            Boot();
            // With the file deleted, LoadPlayerStatus gives null, while LoadRecordForGame still
            // returns a new record. That record has a null truck index list, and its three-entry
            // job status list is what the later length check sees after saving.
            SaveLoadSystem.DeletePlayerStatus();
            Assert.Null(SaveLoadSystem.LoadPlayerStatus());

            PlayerStatus record = SaveLoadSystem.LoadRecordForGame();
            Assert.Null(record.allOrigTrucksIndexes);
            record.playerCash = 1250;
            record.currXtraTrPos = new List<float[][]> { new[] { new[] { 1f, 2f, 3f }, new[] { 4f } } };
            record.delBaysInfoListFromOrig = new[] { new[] { "0*1*0*0", "free*0*x*Truck1" } };
            record.allLevelsTempPrices = new[] { new Vector3(1f, 2f, 3f) };
            SaveLoadSystem.SaveRecordForGame(record);

            PlayerStatus loaded = SaveLoadSystem.LoadRecordForGame();
            Assert.Equal(1250, loaded.playerCash);
            Assert.Equal(4f, loaded.currXtraTrPos[0][1][0]);
            Assert.Equal("free*0*x*Truck1", loaded.delBaysInfoListFromOrig[0][1]);
            Assert.Equal(new Vector3(1f, 2f, 3f), loaded.allLevelsTempPrices[0]);
            Assert.Equal(3, loaded.jobStatusList.Length);

            SaveLoadSystem.DeletePlayerStatus();
            Assert.Null(SaveLoadSystem.LoadPlayerStatus());
        }

        [Fact]
        public void ACloudCopyBringsBackTheRecordTheVehicleFilesAndThePrefsAndReloadsTheScene()
        {
            Boot();
            PlayerStatus record = SaveLoadSystem.LoadRecordForGame();
            record.playerCash = 700;
            SaveLoadSystem.SaveRecordForGame(record);
            SaveLoadSystem.SaveVehicleFile(new VehicleStatus { saveLoadName = "tT380", playerBuyPrice = 9000 });
            PlayerPrefs.SetInt("PlayerXP", 42);
            PlayerPrefs.SetFloat("ThisGameCamSpeed", 1.5f);
            PlayerPrefs.SetString("mySavedPlayerName", "Ana");

            // The copy is taken before anything is deleted, so everything restored below can only
            // come from these bytes.
            byte[] cloudCopy = SaveLoadSystem.GetByteArrayFromClass();
            SaveLoadSystem.DeletePlayerStatus();
            SaveLoadSystem.DeleteVehicleFile("tT380");
            foreach (string key in new[] { "PlayerXP", "ThisGameCamSpeed", "mySavedPlayerName" }) PlayerPrefs.DeleteKey(key);

            SaveLoadSystem.ConvertByteArrayToDiskAndReloadScene(cloudCopy);
            // The manager is read before a frame passes because the reload only takes effect on
            // the next frame. The NotSame check below therefore proves that a new instance was
            // created.
            MyGameManager before = MyGameManager.instance;
            Host.Frames(1);

            Assert.Equal(700, SaveLoadSystem.LoadPlayerStatus().playerCash);
            Assert.Equal(9000, SaveLoadSystem.LoadVehicleFile("tT380").playerBuyPrice);
            Assert.Equal(42, PlayerPrefs.GetInt("PlayerXP"));
            Assert.Equal(1.5f, PlayerPrefs.GetFloat("ThisGameCamSpeed"));
            Assert.Equal("Ana", PlayerPrefs.GetString("mySavedPlayerName"));
            Assert.NotSame(before, MyGameManager.instance);
            Assert.Equal(700, MyGameManager.instance.playerRecordFile.playerCash);
        }
    }
}
