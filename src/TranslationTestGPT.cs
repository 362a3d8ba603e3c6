/*
 * Component holding one string array per language, filled in the Inspector, with no methods.
 */
using UnityEngine;
using TMPro;

public class TranslationTestGPT : MonoBehaviour
{
    /// <summary>
    /// Private without SerializeField, so Unity does not serialize it and it stays null unless code
    /// assigns it.
    /// </summary>
    private string[] englishStrings;

    [SerializeField] private string[] spanishStrings;
    [SerializeField] private string[] indonesianStrings;
    [SerializeField] private string[] turkishStrings;
    [SerializeField] private string[] portugeseStrings;
    [SerializeField] private string[] frenchStrings;
    [SerializeField] private string[] germanStrings;
    [SerializeField] private string[] russianStrings;}
