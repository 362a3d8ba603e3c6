/*
 * Keeps eight serialized per-language string arrays whose contents are entered in the Unity
 * inspector, since the class has no methods.
 */
using UnityEngine;

public class DontDestObjTranslations : MonoBehaviour
{
    /// <summary>
    /// Private, yet serialized through the SerializeField attribute.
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
