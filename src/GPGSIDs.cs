public static class GPGSIds
{
    /// <summary>
    /// Being const, other assemblies that read it keep their old value until they are rebuilt.
    /// </summary>
    public const string leaderboard_truck_simulator_big_rigs = "YOUR_LEADERBOARD_ID"; // Truck Simulator - Big Rigs
}
