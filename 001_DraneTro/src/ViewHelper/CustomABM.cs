/*
 * Lazily created singleton, configured through chained setters and then fed bundle names.
 * AddToDownloadQueue starts a single Work coroutine on Engine, which handles the queue in order.
 * The busy flag stops a second coroutine from starting while the first one runs, and the handlers
 * are read anew for each bundle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DraneTro.Unity;
using UnityEngine;
using UnityEngine.Networking;

namespace DraneTro.ViewHelper
{
    /// <summary>
    /// Downloads asset bundles one at a time from a base URL into a cache folder under the persistent
    /// data path, retrying a failed download after the retry interval; reports progress, errors and
    /// each loaded bundle. A cached bundle is loaded without downloading.
    /// </summary>
    public class CustomABM
    {
        private static CustomABM s_instance;

        /// <summary>
        /// The instance is made on first use, so CachedBundleExist looks under the singleton's
        /// current cache path.
        /// </summary>
        public static CustomABM Instance { get { return s_instance ?? (s_instance = new CustomABM()); } }

        private readonly Queue<string> m_queue = new Queue<string>();
        private string m_url = string.Empty;
        private string m_cachePath = "Bundles";
        /// <summary>
        /// The interval is in seconds and is waited in real time, so the game's time scale does not
        /// stretch it.
        /// </summary>
        private int m_retryInterval = 5;
        private bool m_busy;
        private Action<string> m_onError;
        private Action<AssetBundle> m_onComplete;
        private Action<string, float> m_onUpdate;

        public static bool CachedBundleExist(string bundle)
        {
            return File.Exists(Instance.CacheFile(bundle));
        }

        /// <summary>
        /// Bundle names are appended directly to this URL, so it needs its own trailing separator.
        /// </summary>
        public CustomABM SetBundlesUrl(string url) { m_url = url; return this; }

        public CustomABM SetRetryInterval(int seconds) { m_retryInterval = seconds; return this; }

        public CustomABM SetCachePath(string path) { m_cachePath = path; return this; }

        public CustomABM OnError(Action<string> handler) { m_onError = handler; return this; }

        public CustomABM OnComplete(Action<AssetBundle> handler) { m_onComplete = handler; return this; }

        public CustomABM OnUpdate(Action<string, float> handler) { m_onUpdate = handler; return this; }

        public void AddToDownloadQueue(string bundle)
        {
            m_queue.Enqueue(bundle);
            // A running coroutine picks up the new name, because it loops until the queue is
            // empty.
            if (m_busy) return;
            m_busy = true;
            Engine.StartCoroutine(Work());
        }

        private string CacheFile(string bundle)
        {
            // With the default path, bundle "ui" maps to persistentDataPath/Bundles/ui.
            return Path.Combine(Application.persistentDataPath, m_cachePath, bundle);
        }

        private IEnumerator Work()
        {
            while (m_queue.Count > 0)
            {
                // The name is peeked rather than dequeued, so it stays at the head until loaded. A
                // failed download is retried under the same name, and the later names wait behind
                // it.
                var bundle = m_queue.Peek();
                var file = CacheFile(bundle);
                if (!File.Exists(file))
                {
                    var request = UnityWebRequest.Get(m_url + bundle);
                    var operation = request.SendWebRequest();
                    while (!operation.isDone)
                    {
                        if (m_onUpdate != null) m_onUpdate(bundle, operation.progress);
                        yield return null;
                    }
                    if (request.isNetworkError || request.isHttpError)
                    {
                        if (m_onError != null) m_onError(bundle + ": " + (request.isNetworkError ? request.error : "HTTP " + request.responseCode));
                        // After the wait, continue retries the same head bundle; no retry limit
                        // applies.
                        yield return new WaitForSecondsRealtime(m_retryInterval);
                        continue;
                    }
                    // Missing parent folders are created; existing ones are left as they are.
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.WriteAllBytes(file, request.downloadHandler.data);
                }
                m_queue.Dequeue();
                // Progress 1 is reported for cached bundles too, since they skip the download.
                if (m_onUpdate != null) m_onUpdate(bundle, 1f);
                if (m_onComplete != null) m_onComplete(AssetBundle.LoadFromFile(file));
            }
            // Cleared only once the queue is empty, so the next AddToDownloadQueue starts a fresh
            // coroutine.
            m_busy = false;
        }
    }
}
