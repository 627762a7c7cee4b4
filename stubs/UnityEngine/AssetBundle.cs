// Stand-in for UnityEngine.AssetBundle: no bundles are built here; unloading one destroys it.
namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        private AssetBundle()
        {
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            Destroy(this);
        }
    }
}
