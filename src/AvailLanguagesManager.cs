using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The languages the game offers: their names in the language dropdown's order, and the index of
/// the one in use.
/// </summary>
public class AvailLanguagesManager : MonoBehaviour
{
    public static AvailLanguagesManager instance;

    public static string[] currAvailLangsArr = new string[9] { "English", "Spanish", "Indonesian", "Turkish", "Portuguese", "French", "German", "Russian", "" };

    public int currAvaiLangIndex;

    private void Awake()
    {
        instance = this;
    }

    public void SetCurrLanguageTextOnDropDownWithCallbackFunc(Dropdown dropDownToSet, string[] englishTexts, string[] spanishTexts, string[] indonesianTexts,
        string[] turkishTexts, string[] portugeseTexts, string[] frenchTexts, string[] germanTexts, string[] russianTexts)
    {
        // The language index in use is the Languages order, so the arrays are taken in that order.
        string[] currLangTexts = new string[][] { englishTexts, spanishTexts, indonesianTexts, turkishTexts, portugeseTexts, frenchTexts, germanTexts, russianTexts }[currAvaiLangIndex];

        for (int i = 0; i < dropDownToSet.options.Count; i++)
        {
            dropDownToSet.options[i].text = currLangTexts[i];
        }

        dropDownToSet.RefreshShownValue();
    }
}
