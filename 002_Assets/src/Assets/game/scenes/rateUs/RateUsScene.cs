/*
 * Shows a rate-us popup and reports the result through the given completer. Tapping rate completes
 * it with the selected star count, and cancelling completes it with null. The back action is
 * ignored until one of these two callbacks has run.
 */
using DraneTro.Async;
using Assets.game.views.rateUs;
using UnityEngine;

namespace Assets.game.scenes.rateUs
{
    internal class RateUsScene : SingleViewScene<RateUsView, RateUsViewModel>
    {
        private bool m_completed;
        /// <summary>
        /// This atom is shared with the view, which writes the selection into it. It holds null
        /// until stars are chosen.
        /// </summary>
        private IMutableAtom<int?> m_stars = Atom.Value<int?>();

        public RateUsScene(Completer<int?> completer)
        {
            SetHeader(new HeaderState {back = false, gold = false, ticket = false, settings = true});

            CreateView(Defines.UI.RateUs, new RateUsViewModel
            {
                stars = m_stars,
                onRateUsClick = () =>
                {
                    m_completed = true;
                    completer.Complete(m_stars.value);
                },
                onCancel = () =>
                {
                    m_completed = true;
                    completer.Complete(null);
                }
            });
        }

        protected override void OnBack()
        {
            // Back is swallowed until the completer has been completed, so the popup cannot close
            // without producing a result.
            if (!m_completed) return;

            base.OnBack();
        }
    }
}
