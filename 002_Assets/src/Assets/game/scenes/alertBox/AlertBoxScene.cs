/*
 * Shows a single alert view with a title, a message and up to two buttons, and reports through an
 * optional callback which button, or the close action, ended it. The cancellable flag gates both
 * the view's close action and the back action until a button result has been delivered.
 */
using Assets.game.views.alertBox;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.scenes.alertBox
{
    class AlertBoxScene : SingleViewScene<AlertBoxView, IAlertBoxModel>
    {
        private bool m_cancellable;

        public AlertBoxScene(
            string title,
            string message,
            bool cancellable,
            string positive = null,
            string negative = null,
            AlertMode alertMode = AlertMode.Default,
            System.Action<AlertBoxButton> callback = null)
        {
            m_cancellable = cancellable;

            // Wraps the caller's callback so that every result first sets m_cancellable to true;
            // after one button press, neither close nor back is blocked any longer.
            var resultCallback = new System.Action<AlertBoxButton>(button =>
            {
                m_cancellable = true;
                if (callback != null) callback(button);
            });

            // Any mode other than Default picks the AlertBoxAds view.
            var viewName = alertMode == AlertMode.Default ? Defines.UI.AlertBox : Defines.UI.AlertBoxAds;

            CreateView(viewName, new AlertBoxModel
            {
                title = Atom.Value(title),
                message = Atom.Value(message),
                onClose = () =>
                {
                    if (m_cancellable) resultCallback(AlertBoxButton.Close);
                },
                positive = string.IsNullOrEmpty(positive) ? null : new AlertBoxButtonModel
                {
                    text = Atom.Value(positive),
                    onClick = () => resultCallback(AlertBoxButton.Positive)
                },
                negative = string.IsNullOrEmpty(negative) ? null : new AlertBoxButtonModel
                {
                    text = Atom.Value(negative),
                    onClick = () => resultCallback(AlertBoxButton.Negative)
                }
            });
        }

        protected override void OnBack()
        {
            if (m_cancellable) base.OnBack();
        }
    }
}
