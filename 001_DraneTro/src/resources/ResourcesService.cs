/*
 * Finds sprites in a fixed set of sprite atlases and loads typed assets from Resources through a
 * per-path cache.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

namespace DraneTro.resources
{
    public class ResourcesService
    {
        private readonly SpriteAtlas[] m_atlases;
        private Dictionary<string, Object> m_cache = new Dictionary<string, Object>();

        public ResourcesService(SpriteAtlas[] atlases)
        {
            m_atlases = atlases;
        }

        /// <summary>
        /// Atlases are searched in array order, so the first one holding the name wins. If no atlas
        /// has it, a warning is logged and null is returned.
        /// </summary>
        public Sprite LoadSprite(string name)
        {
            // load sprite only from atlases
            foreach (var atlas in m_atlases)
            {
                var sprite = atlas.GetSprite(name);
                if (sprite) return sprite;
            }

            Debug.LogWarningFormat("Sprite with name '{0}' not exists", name);
            return null;
        }

        private T Load<T>(string path) where T : Object
        {
            // The cache is keyed by path alone and also keeps null results. A missing asset is
            // never retried, and asking for the same path as another type fails the check below.
            if (!m_cache.TryGetValue(path, out Object asset))
            {
                asset = Resources.Load<T>(path);
                m_cache.Add(path, asset);
            }

            if (!(asset is T))
            {
                Debug.LogErrorFormat("Resources: Loaded of of type {0} at path, but expected type is {1}", 
                    asset == null ? "[null]" : asset.GetType().Name, typeof(T).Name);
                return null;
            }
            return asset as T;
        }
    }
}
