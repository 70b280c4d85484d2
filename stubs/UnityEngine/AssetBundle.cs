// Stand-in for Unity's UnityEngine.AssetBundle: nothing builds bundles here, so one holds no scenes; unloading destroys it.
namespace UnityEngine
{
    public partial class AssetBundle : Object
    {
        internal AssetBundle() { }

        public string[] GetAllScenePaths() { return new string[0]; }

        public void Unload(bool unloadAllLoadedObjects) { DestroyCore(); }
    }
}
