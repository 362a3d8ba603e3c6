/*
 * Serializable record of one leaderboard row: user name, score and rank.
 */
using System;

[Serializable]
public class LeaderboardEntry
{
    public string userName;

    public long score;

    public int rank;
}
