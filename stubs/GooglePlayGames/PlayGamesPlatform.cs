// Stand-in for Google Play Games (GooglePlayGames, .BasicApi, .BasicApi.SavedGame): sign-in signs in the local player
// of the Social stand-in; saved games are files under Application.persistentDataPath/SavedGames; leaderboards are the
// Social stand-in's files. Callbacks run at once.
using System;
using System.IO;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        static PlayGamesPlatform instance;
        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

        readonly LocalSavedGameClient savedGames = new LocalSavedGameClient();
        public ISavedGameClient SavedGame { get { return savedGames; } }

        /// <summary>Makes this platform the one that Social reports scores to.</summary>
        public static PlayGamesPlatform Activate() { Social.Active = Instance; return Instance; }

        public bool IsAuthenticated() { return localUser.authenticated; }
        /// <summary>
        /// Reports Success whatever the local sign-in returns. Play Games can report an internal
        /// error or a cancellation.
        /// </summary>
        public void Authenticate(Action<SignInStatus> callback) { localUser.Authenticate(ok => callback?.Invoke(SignInStatus.Success)); }
        /// <summary>
        /// Here this does exactly what Authenticate does. In Play Games it can bring up the
        /// interactive sign-in.
        /// </summary>
        public void ManuallyAuthenticate(Action<SignInStatus> callback) { Authenticate(callback); }
        /// <summary>
        /// Only writes a log line. Play Games opens its leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI(string leaderboardId) { Debug.Log("Leaderboard UI shown: " + leaderboardId); }

        /// <summary>
        /// start, collection and timeSpan are ignored here. The rows are the first rowCount stored
        /// scores in stored order, whereas Play Games selects rows by those arguments.
        /// </summary>
        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            var all = Scores(leaderboardId);
            callback?.Invoke(new LeaderboardScoreData
            {
                Valid = IsAuthenticated(), Scores = all.Take(rowCount).ToArray<IScore>()
            });
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum SignInStatus { Success, InternalError, Canceled }
    public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }
    public enum LeaderboardStart { TopScores = 1, PlayerCentered = 2 }
    public enum LeaderboardCollection { Public = 1, Social = 2 }
    public enum LeaderboardTimeSpan { Daily = 1, Weekly = 2, AllTime = 3 }

    public class LeaderboardScoreData
    {
        public bool Valid { get; internal set; }
        public IScore[] Scores { get; internal set; }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { Success = 1, TimeoutError = -1, InternalError = -2, AuthenticationError = -3, BadInputError = -4 }
    public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged, UseManual, UseLastKnownGood, UseMostRecentlySaved }

    public interface ISavedGameMetadata
    {
        bool IsOpen { get; }
        string Filename { get; }
    }

    public struct SavedGameMetadataUpdate
    {
        public class Builder
        {
            /// <summary>
            /// Build gives an empty update, which CommitUpdate then ignores. In Play Games the
            /// update can change the description, cover image and played time.
            /// </summary>
            public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate(); }
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }

    class SavedGameMetadata : ISavedGameMetadata
    {
        public bool IsOpen { get; set; }
        public string Filename { get; set; }
    }

    /// <summary>Each saved game is a file; the player must be signed in; a new game reads as empty.</summary>
    class LocalSavedGameClient : ISavedGameClient
    {
        static string PathOf(string filename)
        {
            string dir = System.IO.Path.Combine(Application.persistentDataPath, "SavedGames");
            Directory.CreateDirectory(dir);
            return System.IO.Path.Combine(dir, filename);
        }

        static bool SignedIn { get { return PlayGamesPlatform.Instance.IsAuthenticated(); } }

        /// <summary>
        /// source and resolutionStrategy are ignored, and opening never reads the disk. Play Games
        /// opens a cloud save and settles conflicts by the strategy it is given.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!SignedIn) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
            if (string.IsNullOrEmpty(filename)) { callback(SavedGameRequestStatus.BadInputError, null); return; }
            callback(SavedGameRequestStatus.Success, new SavedGameMetadata { IsOpen = true, Filename = filename });
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            if (!SignedIn) { completedCallback(SavedGameRequestStatus.AuthenticationError, null); return; }
            if (metadata == null || !metadata.IsOpen) { completedCallback(SavedGameRequestStatus.BadInputError, null); return; }
            string file = PathOf(metadata.Filename);
            completedCallback(SavedGameRequestStatus.Success, File.Exists(file) ? File.ReadAllBytes(file) : new byte[0]);
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!SignedIn) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
            if (metadata == null || !metadata.IsOpen || updatedBinaryData == null) { callback(SavedGameRequestStatus.BadInputError, null); return; }
            File.WriteAllBytes(PathOf(metadata.Filename), updatedBinaryData);
            callback(SavedGameRequestStatus.Success, new SavedGameMetadata { Filename = metadata.Filename });
        }
    }
}
