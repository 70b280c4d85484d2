/*
 * Toggles a button between its own sprites and an alternate normal and pressed pair. Swap(true)
 * saves the button's current image sprite and pressed sprite, then applies m_normal and m_pressed.
 * Swap(false) restores the saved pair.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.roulette
{
    public sealed class RouletteAdButtonSpriteSwap : MonoBehaviour
    {
        public Button m_button;
        public Sprite m_normal;
        public Sprite m_pressed;

        /// <summary>
        /// m_state starts false, so a first Swap(false) changes nothing.
        /// </summary>
        private bool m_state;
        private Sprite m_defaultNormal;
        private Sprite m_defaultPressed;

        public void Swap(bool state)
        {
            // Repeated calls with the same state return here, so the defaults are captured only on
            // a false-to-true change and never overwritten by the alternate sprites.
            if (state == m_state)
                return;

            m_state = state;
            
            if (state)
            {
                m_defaultNormal = m_button.image.sprite;
                m_defaultPressed = m_button.spriteState.pressedSprite;
                m_button.image.sprite = m_normal;
                // SpriteState is a struct, so it is copied, edited and assigned back to the
                // button.
                var spriteState = m_button.spriteState;
                spriteState.pressedSprite = m_pressed;
                m_button.spriteState = spriteState;
            }
            else
            {
                m_button.image.sprite = m_defaultNormal;
                var spriteState = m_button.spriteState;
                spriteState.pressedSprite = m_defaultPressed;
                m_button.spriteState = spriteState;
            }
        }
    }
}
