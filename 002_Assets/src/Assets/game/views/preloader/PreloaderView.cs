/*
 * Preloader screen that switches between a loading panel and an auth panel. The loading panel has
 * an eased progress slider; the auth panel has play and auth buttons. ShowAuth stores a one-shot
 * callback: the play button answers it with false and the auth button with true. ShowLoading hides
 * the auth panel. SetAds toggles an ads lock overlay, and every panel switch hides that overlay
 * again.
 */
using DraneTro.Arch.View;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.preloader
{
    using System;

    public sealed class PreloaderView : UIAnimatedView<IPreloaderViewModel>
    {
        public Slider m_progress;
        public float m_progressSpeed = 200f;
        public TMPro.TMP_Text m_versionText;
        public string m_versionFormat = "v{0}";
        
        public UnityEngine.GameObject m_loadingRoot;
        public UnityEngine.GameObject m_authRoot;
        
        public UnityEngine.UI.Button m_playButton;
        public UnityEngine.UI.Button m_authButton;

        public UnityEngine.GameObject m_adsLock;
 
        /// <summary>
        /// The callback is cleared after the first press of either button, so later taps do nothing
        /// until ShowAuth supplies a new one.
        /// </summary>
        private Action<bool> m_callback;
        
        protected override void Awake()
        {
            base.Awake();

            m_playButton.onClick.AddListener(() =>
            {
                if (m_callback != null)
                {
                    m_callback(false);
                    m_callback = null;
                }
            });
            
            m_authButton.onClick.AddListener(() =>
            {
                if (m_callback != null)
                {
                    m_callback(true);
                    m_callback = null;
                }
            });
        }
        
        protected override void DidModelSet()
        {
            base.DidModelSet();

            m_versionText.text = string.Format(m_versionFormat, Application.version);
        }

        private void Update()
        {
            if (model == null) return;

            // Unlike LoaderView, the slider moves both up and down toward model.progress, at no
            // more than m_progressSpeed per second.
            m_progress.value = Mathf.MoveTowards(m_progress.value, model.progress.value, m_progressSpeed * Time.deltaTime);
        }

        public void ShowAuth(Action<bool> callback)
        {
            m_callback = callback;
            SetAuth(true);
        }

        public void ShowLoading()
        {
            SetAuth(false);
        }

        private void SetAuth(bool showAuth)
        {
            m_authRoot.SetActive(showAuth);
            m_loadingRoot.SetActive(!showAuth);
            
            // Every panel switch clears the ads lock, so SetAds(true) must be called after
            // ShowAuth or ShowLoading for the lock to stay visible.
            m_adsLock.SetActive(false);
        }

        public void SetAds(bool visible)
        {
            m_adsLock.SetActive(visible);
        }
    }
}
