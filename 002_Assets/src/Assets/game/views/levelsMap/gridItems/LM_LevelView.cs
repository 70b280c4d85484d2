using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Tweens;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.levelsMap.gridItems
{
    /// <summary>
    /// Level view item in the level map scene.
    /// </summary>
    public sealed class LM_LevelView : KeyedUIView<ILMLevel>
    {
        /// <summary>
        /// Number of the level text.
        /// </summary>
        public TMP_Text m_numText;

        /// <summary>
        /// Text with the time in which the level was completed.
        /// </summary>
        public TMP_Text m_timeText;

        /// <summary>
        /// List of stars on a level view.
        /// </summary>
        public ImageSet[] m_stars;

        /// <summary>
        /// Background of view.
        /// </summary>
        public ImageSet m_background;

        /// <summary>
        /// View in the locked state of the level.
        /// </summary>
        public GameObject m_lock;

        /// <summary>
        /// Level Button.
        /// </summary>
        public Button m_button;

        /// <summary>
        /// Appearance animation of the level.
        /// </summary>
        private TweenBase m_tween;

        /// <summary>
        /// Connection click and button.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            m_button.Click(() => model.OnClick);
        }

        /// <summary>
        /// Display the level view.
        /// </summary>
        /// <returns>Future of the animation function when it finishes.</returns>
        public override Future Show()
        {
            // The staggered reveal runs only on the first render; later shows use the base
            // behaviour.
            if (ViewContext.FirstRender)
            {
                var index  = ViewContext.ChildIndex;
                // Delay grows with row plus column in a 3-wide grid, giving a diagonal wave; index
                // 4 is row 1, column 1, so 0.07 × 2 = 0.14 s.
                var delay = 0.07f * ((index / 3) + (index % 3));
                // The tile is hidden until its delay ends, then turned back on.
                gameObject.SetActive(false);
                var tween = Tween.delay(
                                        delay,
                                        onComplete : () => gameObject.SetActive(true));

                // Passing m_tween by reference lets a new start replace the tile's stored tween.
                return gameObject.StartTweenAsFuture(tween, ref m_tween);
            }

            return base.Show();
        }

        /// <summary>
        /// UI Element rendering logic.
        /// </summary>
        protected override void Render()
        {
            base.Render();

            m_numText.text = model.num.value;
            m_timeText.text = model.time.value;

            var isLocked = !model.unlocked.value;

            int stars = model.stars.value;

            for (int i = 0; i < m_stars.Length; i++)
            {
                // Locked levels show every star as locked; otherwise star i is lit when i + 1 is
                // at most the count, so 2 stars light the first two.
                m_stars[i].SetImage(isLocked ? "locked" : i + 1 <= stars ? "normal" : "disabled");
            }

            m_background.SetImage(isLocked ? "locked" : "normal");

            m_lock.SetActive(isLocked);
        }
    }
}
