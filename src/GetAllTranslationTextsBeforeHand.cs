/*
 * Collects UI Text components and copies their current strings into a parallel array, so
 * allReqdTextsForTranslation[i] and allReqdEnglishTexts[i] refer to the same Text. The scene-wide
 * search takes priority over the per-object search. With both flags off, only the English array is
 * resized to match a hand-filled Text array, and its entries stay null.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetAllTranslationTextsBeforeHand : MonoBehaviour //on some canvas or whatever
{
    public bool getAllTextsWithinThisObjectOnly = true;
    public bool getAllTextsFromThisScene = false;

    public Text[] allRawTextsFound; //will be the focus
    public Text[] allReqdTextsForTranslation; //itll  be the Texts on the canvas
    public string[] allReqdEnglishTexts;

    //to be run before serializing the game
    void Start()
    {
        if (getAllTextsFromThisScene)
        {
            getAllTextsWithinThisObjectOnly = false;

            allReqdEnglishTexts = new string[0];

            // FindObjectsOfTypeAll also returns inactive objects and loaded assets, not just
            // active scene objects.
            allRawTextsFound = Resources.FindObjectsOfTypeAll<Text>();

            allReqdTextsForTranslation = new Text[allRawTextsFound.Length];
            allReqdEnglishTexts = new string[allReqdTextsForTranslation.Length];

            for (int i = 0; i < allRawTextsFound.Length; i++)
            {
                allReqdTextsForTranslation[i] = allRawTextsFound[i];
                allReqdEnglishTexts[i] = allRawTextsFound[i].text;
            }

        }
        else if (getAllTextsWithinThisObjectOnly)
        {
            // Without an argument this skips inactive children but includes a Text on this object
            // itself.
            allRawTextsFound = GetComponentsInChildren<Text>();

            allReqdTextsForTranslation = new Text[allRawTextsFound.Length];
            allReqdEnglishTexts = new string[allReqdTextsForTranslation.Length];

            for (int i = 0; i < allRawTextsFound.Length; i++)
            {
                allReqdTextsForTranslation[i] = allRawTextsFound[i];
                allReqdEnglishTexts[i] = allRawTextsFound[i].text;
            }
        }
        else
        {
            allReqdEnglishTexts = new string[allReqdTextsForTranslation.Length];
        }
    }
}
