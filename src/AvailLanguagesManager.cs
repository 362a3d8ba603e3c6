using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The languages the game offers: their names in the language dropdown's order, and the index of
/// the one in use.
/// </summary>
public class AvailLanguagesManager : MonoBehaviour
{
    public static AvailLanguagesManager instance;

    public static string[] currAvailLangsArr = new string[9];

    public int currAvaiLangIndex;

    private void Awake()
    {
        instance = this;
    }

    public void SetCurrLanguageTextOnDropDownWithCallbackFunc(Dropdown dropDownToSet, string[] englishTexts, string[] spanishTexts, string[] indonesianTexts,
        string[] turkishTexts, string[] portugeseTexts, string[] frenchTexts, string[] germanTexts, string[] russianTexts)
    {
    }
}
