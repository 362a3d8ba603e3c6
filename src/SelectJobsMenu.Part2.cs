/// <summary>
/// The other half of SelectJobsMenu: the vehicle type index of trailers and the truck selection
/// before a job is taken.
/// </summary>
public partial class SelectJobsMenu
{
    public static int trailerType = (int)MyGameManager.VehicleType.Trailer;

    void SelectReqdTruckAndThenTakeSelectedJob()
    {
    }
}
