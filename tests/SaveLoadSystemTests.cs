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
            Host.Reset(DataFolder);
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
        public void CashIsFormattedAsDollarsAndDigitsOnly()
        {
            Assert.Equal("$1234567", SaveLoadSystem.GetFormattedStringFromInt(1234567));
        }
    }
}
