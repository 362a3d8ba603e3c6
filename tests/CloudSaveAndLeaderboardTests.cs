/*
 * Tests the pause menu's cloud save and leaderboard screens: saving and loading a game, the
 * messages shown when there is no connection or nothing saved, and submitting XP or a test score
 * and reading the top-ten rows. The reachability flag and Social's private static field are set
 * directly, the latter so that sign-in starts as on a new launch. The last test drives
 * LeaderboardManager directly with native JSON.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CloudSaveAndLeaderboardTests : GameTest
    {
        const string CloudMenu = "Canvas/PauseMenu/CloudSaveLoadMenu";

        [Fact]
        public void AGameSavedToTheCloudComesBackAfterTheLocalRecordChanged()
        {
            BootAsNewPlayer("Ana");
            MyGameManager.instance.AddRemoveCash(700);
            MyGameManager.instance.SavePlayerCashAndFile();
            Click("Pause");
            Click("CloudSaveButton");
            Click("SaveToCloudButton");
            Assert.True(Shown(CloudMenu + "/SuccessText"));
            Assert.Equal("Your game is saved to the cloud.", TextOf(CloudMenu + "/StatusText"));

            // After the save, the cash rises to 1000 and the name pref changes; loading must bring
            // back 700 and the saved name, both in the labels and in the local record.
            MyGameManager.instance.AddRemoveCash(300);
            MyGameManager.instance.SavePlayerCashAndFile();
            PlayerPrefs.SetString("mySavedPlayerName", "Bo");
            Click("LoadFromCloudButton");
            Click("Pause");

            Assert.Equal("$700", TextOf("Canvas/PauseMenu/PlayerCashText"));
            Assert.Equal("Ana", TextOf("Canvas/PauseMenu/PlayerNameText"));
            Assert.Equal(700, SaveLoadSystem.LoadPlayerStatus().playerCash);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void WithNoInternetTheAttemptFailsWithItsMessageAndALoadWithNothingSavedKeepsTheGame()
        {
            BootAsNewPlayer("Ana");
            Click("Pause");
            Click("CloudSaveButton");
            // Reachability is static, so it is put back in finally whatever the click does.
            Application.internetReachability = NetworkReachability.NotReachable;
            try
            {
                Click("SaveToCloudButton");
            }
            finally
            {
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            }
            Assert.True(Shown(CloudMenu + "/FailedText"));
            Assert.False(Shown(CloudMenu + "/SuccessText"));
            Assert.Equal("No internet connection! Connect to the internet and try again.", TextOf(CloudMenu + "/StatusText"));
            // A failed save writes no CloudFile under SavedGames.
            Assert.False(File.Exists(Path.Combine(DataFolder, "SavedGames", "CloudFile")));

            MyGameManager before = MyGameManager.instance;
            Click("LoadFromCloudButton");
            // Loading with nothing saved keeps the same manager instance, shows its message and
            // leaves the save button showing.
            Assert.Same(before, MyGameManager.instance);
            Assert.Equal("No saved game could be loaded from the cloud.", TextOf(CloudMenu + "/StatusText"));
            Assert.True(Shown(CloudMenu + "/SaveLoadButtons/SaveToCloudButton"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ThePlayersXPGoesToTheLeaderboardAndShowsAmongTheTopTen()
        {
            BootAsNewPlayer("Ana");
            PlayerPrefs.SetInt("PlayerXP", 2300);
            Click("Pause");
            Click("CloudSaveButton");
            Click("SubmitXPButton");
            Click("TopTenButton");

            // The top row is named Player, not with the profile name, and holds the submitted 2300
            // XP; the second row's name is empty.
            Assert.Equal("Player", TextOf(CloudMenu + "/Leaderboard/Rank1/Name"));
            Assert.Equal("2300", TextOf(CloudMenu + "/Leaderboard/Rank1/XP"));
            Assert.Equal("", TextOf(CloudMenu + "/Leaderboard/Rank2/Name"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ThePlayerIsSignedInFromTheStartSoClosingTheCashShopSubmitsTheXPBeforeTheCloudMenuWasOpened()
        {
            // A new start of the app: no one is signed in yet.
            typeof(Social).GetField("active", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            BootAsNewPlayer("Ana");
            PlayerPrefs.SetInt("PlayerXP", 1200);
            Click("Pause");
            Click("BuyCashButton");
            // Only the cash shop is opened and closed here, yet the leaderboard later shows 1200,
            // so closing the shop is what submits the XP.
            Click("CloseCashShopButton");

            Click("Pause");
            Click("CloudSaveButton");
            Click("TopTenButton");
            Assert.Equal("1200", TextOf(CloudMenu + "/Leaderboard/Rank1/XP"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ATestScoreMustBeANumber()
        {
            BootAsNewPlayer("Ana");
            Click("Pause");
            Click("CloudSaveButton");
            Type("TestScoreInput", "lots");
            // A score that is not a number submits nothing, so the top row's XP stays empty.
            Click("SubmitTestScoreButton");
            Click("TopTenButton");
            Assert.Equal("", TextOf(CloudMenu + "/Leaderboard/Rank1/XP"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheIOSLeaderboardReadsTheNativeDataIntoEntriesAndElsewhereHasNone()
        {
            Boot();
            var manager = (LeaderboardManager)new GameObject("Leaderboard").AddComponent(typeof(LeaderboardManager));
            List<LeaderboardEntry> entries = null;
            // Off iOS the callback runs at once with an empty list, and the new component becomes
            // LeaderboardManager.Instance.
            manager.LoadLeaderboard("board", loaded => entries = loaded);
            Assert.Same(manager, LeaderboardManager.Instance);
            Assert.Empty(entries);

            // The native JSON is read into the entries: 3000000000 is beyond int range, so the
            // score must hold it as a long, and the ranks come through as given.
            manager.OnNativeLeaderboardDataReceived("{\"entries\":[{\"userName\":\"Ana\",\"score\":3000000000,\"rank\":1},{\"userName\":\"Bo\",\"score\":40,\"rank\":2}]}");
            Assert.Equal(2, entries.Count);
            Assert.Equal("Ana", entries[0].userName);
            Assert.Equal(3000000000L, entries[0].score);
            Assert.Equal(2, entries[1].rank);
        }
    }
}
