// Stand-in for Unity's UnityEngine.UI.SpriteState: the sprite a Selectable shows while pressed.
using System;

namespace UnityEngine.UI
{
    [Serializable]
    public partial struct SpriteState
    {
        public Sprite pressedSprite;
    }
}
