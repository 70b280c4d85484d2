/*
 * Tracks asset bundle work that a caller advances by calling Update repeatedly. Once a subclass
 * reports its download finished, AssetBundleDownloadOperation runs FinishDownload and latches
 * done. LoadedAssetBundle holds a loaded bundle with a reference count.
 * AssetBundleLoadAssetOperationSimulation is complete from the start and returns an object given
 * to its constructor.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace AssetBundles
{
    public abstract class AssetBundleDownloadOperation : AssetBundleLoadOperation
    {
        private bool done;

        protected abstract bool downloadIsDone
        {
            get;
        }
        protected abstract void FinishDownload();

        public override bool Update()
        {
            // The done check means FinishDownload runs at most once, even if downloadIsDone stays
            // true on later calls.
            if (!done && downloadIsDone)
            {
                FinishDownload();
                done = true;
            }

            // True tells the caller to keep calling Update, and false means the download has been
            // finished.
            return !done;
        }

        public override bool IsDone()
        {
            return done;
        }

        public abstract string GetSourceURL();
        public string assetBundleName { get; private set; }
        public LoadedAssetBundle assetBundle { get; protected set; }

        public AssetBundleDownloadOperation(string assetBundleName)
        {
            this.assetBundleName = assetBundleName;
        }
    }

    public class LoadedAssetBundle
    {
        public AssetBundle m_AssetBundle;
        /// <summary>
        /// This starts at 1 for the holder that created the bundle, and OnUnload does not read it.
        /// </summary>
        public int m_ReferencedCount;
        
        internal event Action unload;
        internal void OnUnload()
        {
            // Passing false unloads the bundle while leaving objects already loaded from it alive,
            // and only then are unload listeners notified.
            m_AssetBundle.Unload(false);
            if (unload != null)
                unload();
        }

        public LoadedAssetBundle(AssetBundle assetBundle)
        {
            m_AssetBundle = assetBundle;
            m_ReferencedCount = 1;
        }
    }
    public class AssetBundleLoadAssetOperationSimulation : AssetBundleLoadAssetOperation
    {
        private Object m_SimulatedObject;

        public override AssetBundleLoadState state
        {
            get { return AssetBundleLoadState.Completed; }
        }

        public override float progress
        {
            get { return 1.0f; }
        }

        public override string error
        {
            get { return null; }
        }

        public AssetBundleLoadAssetOperationSimulation(Object simulatedObject)
        {
            m_SimulatedObject = simulatedObject;
        }

        public override T GetAsset<T>()
        {
            // The as cast gives null when the stored object is not a T.
            return m_SimulatedObject as T;
        }

        public override bool Update()
        {
            return false;
        }

        public override bool IsDone()
        {
            return true;
        }
    }
    public abstract class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
    {
        public abstract T GetAsset<T>() where T : UnityEngine.Object;
    }    
}
