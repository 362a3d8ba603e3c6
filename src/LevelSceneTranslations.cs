/*
 * Unity component whose eight private string arrays, one for each language its field names list,
 * are serialized so they are filled in the Inspector.
 */
using UnityEngine;

public class LevelSceneTranslations : MonoBehaviour
{
    [SerializeField] private string[] englishStrings;

    [SerializeField] private string[] spanishStrings;

    [SerializeField] private string[] indonesianStrings;

    [SerializeField] private string[] turkishStrings;

    [SerializeField] private string[] portugueseStrings;

    [SerializeField] private string[] frenchStrings;

    [SerializeField] private string[] germanStrings;

    [SerializeField] private string[] russianStrings;
}
