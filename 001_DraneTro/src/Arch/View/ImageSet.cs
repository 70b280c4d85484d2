using System;
using UnityEngine;
using UnityEngine.UI;

namespace DraneTro.Arch.View
{
    /// <summary>
    /// Picks the sprite of an image by name from a list set up on the prefab.
    /// </summary>
    public class ImageSet : MonoBehaviour
    {
        [Serializable]
        public class Entry
        {
            public string key;
            public Sprite sprite;
        }

        public Image m_image;
        public Entry[] m_images = new Entry[0];

        /// <summary>
        /// A key with no entry leaves the image as it is.
        /// </summary>
        public void SetImage(string key)
        {
            foreach (var entry in m_images)
            {
                if (entry.key == key)
                {
                    m_image.sprite = entry.sprite;
                    return;
                }
            }
        }
    }
}
