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
        set { MyGameManager.instance.SaveNewPlayerLanguage((int)value); }
    }

    private void Awake()
    {
        instance = this;
    }
}
