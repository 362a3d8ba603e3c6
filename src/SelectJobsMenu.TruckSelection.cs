/// <summary>
/// SelectJobsMenu: the vehicle type index of trailers and the truck selection
/// before a job is taken.
/// </summary>
public partial class SelectJobsMenu
{
    public static int trailerType = (int)MyGameManager.VehicleType.Trailer;

    /// <summary>
    /// The job is taken with the first of the trucks that suit it, or with the route's own truck
    /// when the player has none.
    /// </summary>
    void SelectReqdTruckAndThenTakeSelectedJob()
    {
        int[] suitableTrucksOrigIndexes = NetworkInterfaceNew.OnlineInstance.requiredTrucksForHighWayEnd;

        TakeSelectedJob(suitableTrucksOrigIndexes.Length > 0 ? suitableTrucksOrigIndexes[0] : -1);
    }
}
