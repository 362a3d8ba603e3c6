// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): a local platform whose player
// signs in at once and whose leaderboards are kept, best score per player, in files under
// Application.persistentDataPath/Leaderboards.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform active;
        public static ISocialPlatform Active { get { return active ?? (active = new Local()); } set { active = value; } }
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void LoadScores(string leaderboardID, Action<IScore[]> callback) { Active.LoadScores(leaderboardID, callback); }
        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { Active.LoadUsers(userIDs, callback); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile { string userName { get; } string id { get; } }
    public interface ILocalUser : IUserProfile { bool authenticated { get; } void Authenticate(Action<bool> callback); }

    public interface IScore
    {
        string leaderboardID { get; set; }
        long value { get; set; }
        string userID { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void LoadScores(string leaderboardID, Action<IScore[]> callback);
        void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
        void ShowLeaderboardUI();
    }

    public class UserProfile : IUserProfile
    {
        public string userName { get; internal set; }
        public string id { get; internal set; }
    }

    public class LocalUser : UserProfile, ILocalUser
    {
        public bool authenticated { get; internal set; }
        public void Authenticate(Action<bool> callback) { authenticated = true; callback?.Invoke(true); }
    }

    public class Score : IScore
    {
        public string leaderboardID { get; set; }
        public long value { get; set; }
        public string userID { get; internal set; }
    }

    /// <summary>The local platform: one player (LocalPlayerName, id "local-player"), scores in files.</summary>
    public class Local : ISocialPlatform
    {
        public static string LocalPlayerName = "Player";
        readonly LocalUser user = new LocalUser { id = "local-player" };
        public ILocalUser localUser { get { user.userName = LocalPlayerName; return user; } }

        static string BoardFile(string board)
        {
            string dir = Path.Combine(Application.persistentDataPath, "Leaderboards");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, "leaderboard_" + (string.IsNullOrEmpty(board) ? "default" : board) + ".txt");
        }

        /// <summary>Lines of the board: user id, user name, score; best first.</summary>
        protected static List<string[]> ReadBoard(string board)
        {
            string file = BoardFile(board);
            if (!File.Exists(file)) return new List<string[]>();
            return File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3).OrderByDescending(p => long.Parse(p[2])).ToList();
        }

        /// <summary>
        /// Only the best score per player is kept. Reporting 50 after 80 leaves 80 on the board but
        /// still refreshes the stored name and calls back with true.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated) { callback?.Invoke(false); return; }
            var rows = ReadBoard(board);
            var mine = rows.FirstOrDefault(r => r[0] == user.id);
            if (mine == null) rows.Add(new[] { user.id, localUser.userName, score.ToString() });
            else { mine[1] = localUser.userName; if (score > long.Parse(mine[2])) mine[2] = score.ToString(); }
            File.WriteAllLines(BoardFile(board), rows.Select(r => string.Join("\t", r)));
            callback?.Invoke(true);
        }

        protected static Score[] Scores(string board)
        {
            return ReadBoard(board).Select(r => new Score { leaderboardID = board, userID = r[0], value = long.Parse(r[2]) }).ToArray();
        }

        public void LoadScores(string leaderboardID, Action<IScore[]> callback) { callback?.Invoke(Scores(leaderboardID)); }

        /// <summary>Names are those last reported with the ids on any board; an unknown id is its own name.</summary>
        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            string dir = Path.Combine(Application.persistentDataPath, "Leaderboards");
            var names = new Dictionary<string, string>();
            if (Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir, "leaderboard_*.txt"))
                    foreach (string[] r in File.ReadAllLines(f).Select(l => l.Split('\t')).Where(p => p.Length == 3)) names[r[0]] = r[1];
            callback?.Invoke(userIDs.Select(id => (IUserProfile)new UserProfile { id = id, userName = names.TryGetValue(id, out var n) ? n : id }).ToArray());
        }

        public void ShowLeaderboardUI() { Debug.Log("Leaderboard UI shown"); }
    }
}
