/*
 * Holds one serialized string array per language, eight in all, filled in the Unity inspector
 * rather than set from code.
 */
using UnityEngine;

public class CustomizationSceneTranslations : MonoBehaviour
{
    /// <summary>
    /// SerializeField lets these private arrays be saved and edited.
    /// </summary>
    [SerializeField]
    private string[] englishStrings;
    [SerializeField]
    private string[] spanishStrings;
    [SerializeField]
    private string[] indonesianStrings;
    [SerializeField]
    private string[] turkishStrings;
    [SerializeField]
    private string[] portugeseStrings;
    [SerializeField]
    private string[] frenchStrings;
    [SerializeField]
    private string[] germanStrings;
    [SerializeField]
    private string[] russianStrings;
}
