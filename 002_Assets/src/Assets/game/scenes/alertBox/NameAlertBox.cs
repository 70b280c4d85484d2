/*
 * Popup for entering a user name. An AlertInputBoxView gets localized texts and an input atom tied
 * to IAccount; the atom reads the current user name and passes written values through
 * ValidateUserName. The positive button stores the input with SetUserName, while the negative one
 * changes nothing; both then run the optional callback.
 */
using Assets.game.logic.account;
using Assets.game.views.alertBox;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;

namespace Assets.game.scenes.alertBox
{
    internal class NameAlertBox : SingleViewScene<AlertInputBoxView, IAlertInputBoxModel>
    {
        private readonly IAccount m_account = Locator.Resolve<IAccount>();

        private IMutableAtom<string> m_input;

        public NameAlertBox(System.Action callback = null)
        {
            // One delegate serves both reads and writes: a request carrying a value yields
            // ValidateUserName of that value, and an empty request yields the account's userName.
            m_input = Atom.New<string>(request =>
            {
                if (request.hasValue)
                    return m_account.ValidateUserName(request.value);

                return m_account.userName.value;
            });

            CreateView(Defines.UI.AlertInputBox, new AlertInputBoxModel
            {
                title = Atom.Func(() => StaticImport.L("USERNAME_POPUP_TITLE")),
                message = Atom.Func(() => StaticImport.L("USERNAME_POPUP_MESSAGE")),
                subMessage = Atom.Func(() => StaticImport.L("USERNAME_POPUP_SUBMESSAGE")),
                input = m_input,
                positive = new AlertBoxButtonModel
                {
                    text = Atom.Func(() => StaticImport.L("USERNAME_POPUP_OK")),
                    onClick = () =>
                    {
                        m_account.SetUserName(m_input.value);
                        callback?.Invoke();
                    },
                },
                negative = new AlertBoxButtonModel
                {
                    text = Atom.Func(() => StaticImport.L("USERNAME_POPUP_NO")),
                    onClick = () =>
                    {
                        callback?.Invoke();
                    },
                },
            });
        }

        /// <summary>
        /// The body is empty, so a back action does nothing in this scene.
        /// </summary>
        protected override void OnBack()
        {
        }
    }
}
