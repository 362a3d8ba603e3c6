using UnityEngine;

/// <summary>
/// The selected language, kept in the player record (playerLanguageSequence), which the
/// translation managers read.
/// </summary>
public class LangaugesManager : MonoBehaviour
{
    public static LangaugesManager instance;

    public enum Languages { English, Spanish, Indonesian, Turkish, Portuguese, French, German, Russian }

    public Languages SelectedLanguage
    {
        get { return (Languages)MyGameManager.instance.GetSelectedLanguage(); }
        // The settings menu passes the kept language again at each start; only a change is
        // saved, so a new player's own language choice is still waited for.
        set { if (value != SelectedLanguage) MyGameManager.instance.SaveNewPlayerLanguage((int)value); }
    }

    private void Awake()
    {
        instance = this;
    }
}
