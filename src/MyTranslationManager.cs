/*
 * Fills a set of menu Text objects with the strings of one language, where the string at index i
 * of each language array belongs to the Text at index i. Awake first writes English, then builds
 * the language table and applies the language the game manager reports. SelectNewLanguage is
 * public, so it can be run again after that choice changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyTranslationManager : MonoBehaviour
{
    [SerializeField] private Text[] allMenusTextsObjs = null;

    [SerializeField] private string[] englishStrings = null;
    [SerializeField] private string[] spanishStrings = null;
    [SerializeField] private string[] indonesianStrings = null;
    [SerializeField] private string[] turkishStrings = null;
    [SerializeField] private string[] portugeseStrings = null;
    [SerializeField] private string[] frenchStrings = null;
    [SerializeField] private string[] germanStrings = null;
    [SerializeField] private string[] russianStrings = null;
    private string[][] allLanguagesStrings;

    private bool initialArraySetupDone;

    private void Awake()
    {
        for (int i = 0; i < allMenusTextsObjs.Length; i++)
        {
            allMenusTextsObjs[i].text = englishStrings[i];
        }

        SortOutTheArray();

        SelectNewLanguage();
    }

    private void SortOutTheArray()
    {
        // The position in this table is the language index: 0 is English and 7 is Russian, so the
        // value from GetSelectedLanguage picks a row by this order.
        allLanguagesStrings = new string[][] { englishStrings, spanishStrings, indonesianStrings, turkishStrings, portugeseStrings, frenchStrings, germanStrings, russianStrings };
    }

    public void SelectNewLanguage()
    {
        int selectedLanguage = MyGameManager.instance.GetSelectedLanguage();

        string[] chosenLanguageArray = allLanguagesStrings[selectedLanguage];

        // Each language array needs at least as many strings as there are Text objects, or this
        // loop throws.
        for (int i = 0; i < allMenusTextsObjs.Length; i++)
        {
            allMenusTextsObjs[i].text = chosenLanguageArray[i];
        }
    }
}
