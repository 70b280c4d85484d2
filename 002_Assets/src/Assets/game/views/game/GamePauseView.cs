/*
 * Pause overlay that binds a backpack collection view and wires the options, resume, exit and
 * replay buttons to actions on GamePauseViewModel; Render hands the backpack model to its child
 * view.
 */
using Assets.game.views.collection;
using Assets.game.views.store.items;
using DraneTro.Arch.View;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 649
namespace Assets.game.views.game
{
    public sealed class GamePauseView : UIAnimatedView<GamePauseViewModel>
    {
        // Children Views
        public CollectionHorizontalItemsView m_backpackView;

        // Buttons
        public Button m_controlButtonOptions;
        public Button m_resumeButton;
        public Button m_exitButton;
        public Button m_replayButton;

        protected override void Awake()
        {
            base.Awake();

            // The lambdas read model and its actions only when they run, not here.
            m_resumeButton.Click(() => model.onResume);
            m_exitButton.Click(() => model.onExit);
            m_replayButton.Click(() => model.onReplay);
            m_controlButtonOptions.Click(() => model.onOptions);
        }

        protected override void Render()
        {
            base.Render();
            m_backpackView.model = model.backpack;
        }
    }
}
