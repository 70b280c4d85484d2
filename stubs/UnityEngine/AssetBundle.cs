// Stand-in for Unity's UnityEngine.AssetBundle: a bundle loaded from an existing file holds no assets and no scenes.
using System.IO;

namespace UnityEngine
{
    public partial class AssetBundle : Object
    {
        internal AssetBundle() { }

        public bool isStreamedSceneAssetBundle { get { return false; } }

        public static AssetBundle LoadFromFile(string path) { return File.Exists(path) ? new AssetBundle { name = Path.GetFileName(path) } : null; }

        public static AssetBundle LoadFromMemory(byte[] binary) { return binary != null && binary.Length > 0 ? new AssetBundle() : null; }

        public string[] GetAllScenePaths() { return new string[0]; }

        public string[] GetAllAssetNames() { return new string[0]; }

        public bool Contains(string name) { return false; }

        public Object LoadAsset(string name) { return null; }

        public T LoadAsset<T>(string name) where T : Object { return null; }

        public void Unload(bool unloadAllLoadedObjects) { DestroyCore(); }

        public static void UnloadAllAssetBundles(bool unloadAllObjects) { }
    }
}
