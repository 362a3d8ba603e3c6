/// <summary>
/// The other half of JobCompletedMenu: storing the rewards and showing the result.
/// </summary>
public partial class JobCompletedMenu
{
    void AssignToPlayerPrefs()
    {
    }

    void ShowResult()
    {
    }
}
