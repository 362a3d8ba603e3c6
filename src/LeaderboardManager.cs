/*
 * Fetches the top entries of a leaderboard through a native iOS function and hands them to a
 * caller's callback. LoadLeaderboard keeps the callback in one field, then either calls the native
 * side or, on any other platform, answers at once with an empty list.
 * OnNativeLeaderboardDataReceived parses the JSON reply and invokes the stored callback, so a
 * second request made before the reply replaces the first caller's callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using System.Runtime.InteropServices;
using UnityEngine.UI;
using UnityEngine.Networking;

public class LeaderboardManager : MonoBehaviour
{
    /// <summary>
    /// JsonUtility cannot read a bare JSON array, so the reply is parsed as an object that holds an
    /// entries list.
    /// </summary>
    [System.Serializable]
    private class LeaderboardWrapper
    {
        public List<LeaderboardEntry> entries;
    }

    private static LeaderboardManager _instance;
    private Action<List<LeaderboardEntry>> onLeaderboardLoaded;

    public static LeaderboardManager Instance
    {
        get { return _instance; }
        private set { _instance = value; }
    }

    [DllImport("__Internal")]
    private static extern void LoadTopLeaderboardScores(string leaderboardID);

    private void Awake()
    {
        Instance = this;
    }



    public void LoadLeaderboard(string leaderboardID, Action<List<LeaderboardEntry>> callback)
    {
        onLeaderboardLoaded = callback;

        // Only an iOS build has the native Game Center side; elsewhere there are no entries.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            LoadTopLeaderboardScores(leaderboardID);
        }
        else
        {
            onLeaderboardLoaded?.Invoke(new List<LeaderboardEntry>());
        }
    }

    public void OnNativeLeaderboardDataReceived(string payloadJson)
    {
        LeaderboardWrapper wrapper = JsonUtility.FromJson<LeaderboardWrapper>(payloadJson);

        onLeaderboardLoaded?.Invoke(wrapper.entries ?? new List<LeaderboardEntry>());
    }
}
