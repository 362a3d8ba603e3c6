using UnityEngine;

/// <summary>
/// Holds the scene's reflection probe objects, switched with the shadows setting.
/// </summary>
public class ReferencesManager : MonoBehaviour
{
    public static ReferencesManager instance;

    public GameObject[] reflectionProbes;

    private void Awake()
    {
        instance = this;
    }
}
