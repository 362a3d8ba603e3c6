using UnityEngine;

/// <summary>
/// Holds the selected language.
/// </summary>
public class LangaugesManager : MonoBehaviour
{
    public static LangaugesManager instance;

    public enum Languages { English, Spanish, Indonesian, Turkish, Portuguese, French, German, Russian }

    public Languages SelectedLanguage;

    private void Awake()
    {
        instance = this;
    }
}
