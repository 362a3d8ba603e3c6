// Stand-in for Unity's Addressables: an AssetReference holds its prefab (set by the host); InstantiateAsync clones it
// with Object.Instantiate and completes at once; ReleaseInstance destroys the clone.
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.AddressableAssets
{
    [System.Serializable]
    public class AssetReference
    {
        public Object Asset;
        public AssetReference() { }
        public AssetReference(Object asset) { Asset = asset; }

        public AsyncOperationHandle<GameObject> InstantiateAsync(Vector3 position, Quaternion rotation, Transform parent = null)
        {
            var prefab = Asset as GameObject;
            if (prefab == null) return new AsyncOperationHandle<GameObject>(null, AsyncOperationStatus.Failed);
            var clone = parent != null ? Object.Instantiate(prefab, position, rotation, parent) : Object.Instantiate(prefab, position, rotation);
            return new AsyncOperationHandle<GameObject>(clone, AsyncOperationStatus.Succeeded);
        }
    }

    public static class Addressables
    {
        public static bool ReleaseInstance(GameObject instance)
        {
            if (instance == null) return false;
            Object.Destroy(instance);
            return true;
        }
    }
}
