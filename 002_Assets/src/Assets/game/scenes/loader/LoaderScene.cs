/*
 * Shows a full-screen loading view while a caller's load action runs, feeding it progress and
 * messages and letting the action turn a cancel button on and off. The action receives
 * HandleProgress and a SceneLoadToken, and the token records a user's cancel. After the action
 * ends, Load runs the onCancel callback if a cancel was recorded, then hides the view.
 */
using System;
using Assets.game.views.loader;
using DraneTro.Async;
using DraneTro.Tweens;
using UnityEngine;
using Localization = DraneTro.Localization;

namespace Assets.game.scenes.loader
{
    class LoaderScene : SingleViewScene<LoaderView, LoaderViewModel>
    {
        private readonly SceneLoadToken m_token;
        private readonly Func<ProgressHandler, Future> m_onCancel;
        private IMutableAtom<float> m_progress;
        private IMutableAtom<string> m_message;
        private IMutableAtom<bool> m_isCancellable;
        private bool m_cancelled;

        public LoaderScene(Func<ProgressHandler, Future> onCancel)
        {
            m_onCancel = onCancel;
            // Token callbacks: the first records a cancel, while the second and third turn the
            // view's cancel button on and off.
            m_token = new SceneLoadToken(() => m_cancelled = true, () => m_isCancellable.value = true, () => m_isCancellable.value = false);

            m_progress = Atom.Value(0.0f);
            m_message = Atom.Value(string.Empty);
            m_isCancellable = Atom.Value(false);

            SetHeader(new HeaderState { back = false, gold = false, ticket = false, settings = false, footer = false });

            CreateView(Defines.UI.Loader, CreateLoaderViewModel());
        }

        public Future Load(Func<ProgressHandler, SceneLoadToken, Future> action)
        {  
            return Future.Value()
                .Then(() => view.Show())
                .Then(() => {
                    // The action runs alongside a 0.2 s delay, so this step takes at least that
                    // long even when the load finishes at once.
                    return Future.All(Future.Delayed(0.2f), action(HandleProgress, m_token));
                })
                .Then(() => {
                    if (m_cancelled)
                    {
                        // Progress resets to 0, with the default message, before onCancel runs;
                        // onCancel then reports its own progress through the same handler.
                        HandleProgress(0f, null);
                        return m_onCancel(HandleProgress);
                    }
                    else {
                        return Future.Value();
                    }
                })
                .Then(() => view.HideAndDrop());
        }

        private void HandleProgress(float progress, string message)
        {
            m_progress.value = progress;
            // A null or empty message shows the literal LOADING without localization; any other
            // message is treated as a localization key.
            var text = string.IsNullOrEmpty(message) ? "LOADING" : Localization.Localization.Localize(message);
            Debug.LogFormat("LOCALIZED MESSAGE {0}", text);
            m_message.value = text;
        }

        private LoaderViewModel CreateLoaderViewModel()
        {
            // Progress is shown as a rounded percentage; for example, 0.456 becomes 46.
            return new LoaderViewModel
            {
                progress = Atom.Func(() => Mathf.RoundToInt(m_progress.value * 100.0f)),
                message = m_message,
                isCancellable = m_isCancellable,
                onCancel = () => m_token.SetCancelled()
            };
        }
    }
}
