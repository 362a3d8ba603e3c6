using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The garage scene, loaded through Addressables with the gas in the tank and the player's cash.
/// </summary>
public class GarageScene : MonoBehaviour
{
    public static GarageScene instance;

    public GameObject CachedSaveSiteObj_Loader;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The loader stands in the current scene, with the save site object it hides, until the
    /// scene load replaces them.
    /// </summary>
    public static void AddressableSceneLoad(string sceneName, float gasInTank, int playerCash)
    {
        new GameObject("GarageSceneLoader").AddComponent<GarageScene>().CachedSaveSiteObj_Loader = new GameObject("CachedSaveSiteObj_Loader");
        MyGameManager.onFreeModeCustomizationScene = false;   //the garage opened from the road is the career one

        SceneManager.LoadScene(sceneName);
    }
}
