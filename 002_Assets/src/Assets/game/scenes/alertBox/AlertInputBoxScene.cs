/*
 * Shows an alert view with a title, a message, a sub-message, an editable text field and up to two
 * buttons. The field is backed by one mutable atom that is handed to the view, so a button press
 * reads whatever text the atom holds at that moment.
 */
using Assets.game.views.alertBox;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.scenes.alertBox
{
    class AlertInputBoxScene : SingleViewScene<AlertInputBoxView, IAlertInputBoxModel>
    {
        private IMutableAtom<string> m_input;

        public AlertInputBoxScene(
            string title,
            string message,
            string subMessage,
            string input,
            string positive = null,
            string negative = null,
            System.Action<string> callback = null)
        {
            m_input = Atom.Value(input);

            // A null or empty button label leaves that button's model null.
            CreateView(Defines.UI.AlertInputBox, new AlertInputBoxModel
            {
                title = Atom.Value(title),
                message = Atom.Value(message),
                subMessage = Atom.Value(subMessage),
                input = m_input,
                positive = string.IsNullOrEmpty(positive) ? null : new AlertBoxButtonModel
                {
                    text = Atom.Value(positive),
                    onClick = () =>
                    {
                        if (callback != null) callback(m_input.value);
                    }
                },
                negative = string.IsNullOrEmpty(negative) ? null : new AlertBoxButtonModel
                {
                    text = Atom.Value(negative),
                    onClick = () =>
                    {
                        // Both buttons call the callback with the same argument, the current field
                        // text.
                        if (callback != null) callback(m_input.value);
                    }
                }
            });
        }

        /// <summary>
        /// Left empty, so the back action does nothing while this dialog is shown.
        /// </summary>
        protected override void OnBack()
        {
        }
    }
}
