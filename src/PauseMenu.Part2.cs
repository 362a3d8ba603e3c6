/// <summary>
/// The other half of PauseMenu: the pause state other scripts read, and the profile stats.
/// </summary>
public partial class PauseMenu
{
    public static PauseManager mPauseManager = new PauseManager();

    public class PauseManager
    {
        public enum PauseState { Normal, Paused }

        public PauseState pauseState;
    }

    void UpdateNextXPLevelStuff()
    {
    }

    void RefreshProfileStats()
    {
    }
}
