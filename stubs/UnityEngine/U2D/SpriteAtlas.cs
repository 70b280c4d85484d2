// Stand-in for Unity's UnityEngine.U2D.SpriteAtlas: every sprite asked for is a blank placeholder named after it.
using System.Collections.Generic;

namespace UnityEngine.U2D
{
    public partial class SpriteAtlas : Object
    {
        private readonly Dictionary<string, Sprite> m_sprites = new Dictionary<string, Sprite>();

        public Sprite GetSprite(string name)
        {
            Sprite sprite;
            if (!m_sprites.TryGetValue(name, out sprite) || sprite == null)
                m_sprites[name] = sprite = new Sprite { name = name };
            return sprite;
        }
    }
}
