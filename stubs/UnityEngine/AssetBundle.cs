// Stand-in for Unity's UnityEngine.AssetBundle: nothing builds bundles here, so one holds no scenes; unloading destroys it.
namespace UnityEngine
{
    public partial class AssetBundle : Object
    {
        internal AssetBundle() { }

        public string[] GetAllScenePaths() { return new string[0]; }

        /// <summary>A bundle for a file that exists (its content is not read), else null.</summary>
        public static AssetBundle LoadFromFile(string path) { return System.IO.File.Exists(path) ? new AssetBundle() : null; }

        public void Unload(bool unloadAllLoadedObjects) { DestroyCore(); }
    }
}
