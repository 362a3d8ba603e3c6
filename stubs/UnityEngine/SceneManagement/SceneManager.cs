// Stand-in for Unity's UnityEngine.SceneManagement: a load destroys what is not kept across scenes at the end of
// the frame and calls the host's builder for the new scene.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get { return buildIndex >= 0 && buildIndex < Host.SceneNames.Length ? Host.SceneNames[buildIndex] : "Scene" + buildIndex; } }
        public bool IsValid() { return true; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { buildIndex = Host.ActiveScene }; }
        public static void LoadScene(int sceneBuildIndex) { Host.RequestScene(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { Host.RequestScene(IndexOf(sceneName)); }
        /// <summary>
        /// The mode is ignored, so Additive loads like Single and replaces the scene, unlike Unity,
        /// where an additive load keeps the current scene.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(sceneBuildIndex); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Async(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Async(IndexOf(sceneName)); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return Async(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Async(IndexOf(sceneName)); }

        static int IndexOf(string sceneName)
        {
            int i = Array.IndexOf(Host.SceneNames, sceneName);
            if (i < 0) throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            return i;
        }

        static AsyncOperation Async(int index)
        {
            var op = new AsyncOperation();
            Host.RequestScene(index, op);
            return op;
        }

    }
}
