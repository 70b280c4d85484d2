using System.Collections.Generic;
using UnityEngine;

namespace DraneTro.Pools
{
    /// <summary>
    /// Reuses instances per prefab: a recycled instance waits, inactive, until Instantiate asks
    /// for the same prefab again.
    /// </summary>
    public static class GameObjectPool
    {
        private static readonly Dictionary<GameObject, GameObject> s_prefabOf = new Dictionary<GameObject, GameObject>();
        private static readonly Dictionary<GameObject, Stack<GameObject>> s_free = new Dictionary<GameObject, Stack<GameObject>>();
        private static GameObject s_holder;

        /// <summary>
        /// A pooled instance of the prefab is moved under the parent and gets the prefab's active
        /// state; without one a new instance is made.
        /// </summary>
        public static GameObject Instantiate(GameObject prefab, Transform parent, bool worldPositionStays)
        {
            Stack<GameObject> free;
            if (s_free.TryGetValue(prefab, out free))
            {
                while (free.Count > 0)
                {
                    var pooled = free.Pop();
                    // Pooled instances may have been destroyed meanwhile, e.g. by a scene load.
                    if (pooled == null) continue;

                    pooled.transform.SetParent(parent, worldPositionStays);
                    pooled.SetActive(prefab.activeSelf);
                    return pooled;
                }
            }

            var instance = Object.Instantiate(prefab, parent, worldPositionStays);
            s_prefabOf[instance] = prefab;
            return instance;
        }

        /// <summary>
        /// Deactivates the instance and keeps it for reuse; an object that did not come from
        /// Instantiate is destroyed instead.
        /// </summary>
        public static void Recycle(GameObject gameObject, bool worldPositionStays)
        {
            GameObject prefab;
            if (!s_prefabOf.TryGetValue(gameObject, out prefab))
            {
                Object.Destroy(gameObject);
                return;
            }

            if (s_holder == null)
            {
                s_holder = new GameObject("GameObjectPool");
                s_holder.SetActive(false);
                Object.DontDestroyOnLoad(s_holder);
            }

            gameObject.SetActive(false);
            gameObject.transform.SetParent(s_holder.transform, worldPositionStays);

            Stack<GameObject> free;
            if (!s_free.TryGetValue(prefab, out free))
                s_free.Add(prefab, free = new Stack<GameObject>());
            free.Push(gameObject);
        }
    }
}
