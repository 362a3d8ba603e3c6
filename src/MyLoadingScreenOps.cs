using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loading screen operations on the loading message object.
/// </summary>
public static class MyLoadingScreenOps
{
    /// <summary>
    /// Shows the loading screen, loads the scene and yields until the load is done.
    /// </summary>
    public static IEnumerator WaitForThisLoadingScreenOps(this GameObject loadingScreen, int sceneToLoad, bool showLoadingScreen)
    {
        loadingScreen.SetActive(showLoadingScreen);
        AsyncOperation sceneLoading = SceneManager.LoadSceneAsync(sceneToLoad);
        while (!sceneLoading.isDone)
            yield return null;
    }
}
