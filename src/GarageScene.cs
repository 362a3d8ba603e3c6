using UnityEngine;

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

    public static void AddressableSceneLoad(string sceneName, float gasInTank, int playerCash)
    {
    }
}
