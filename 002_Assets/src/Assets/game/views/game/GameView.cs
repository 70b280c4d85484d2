/*
 * Main in-game HUD that binds the chest, gold and joystick child views from IGameViewModel,
 * forwards settings, backpack and jump clicks to model actions, and exposes the children through
 * properties. Timer and star values are pulled every frame from functions set through SetTime and
 * SetStars. The star label is rewritten only when the count changes. Setting a model shows the
 * gold view, and resetting it hides the gold view and clears both functions. SetHeaderVisible
 * fades the header's alpha and returns a Future for the fade.
 */
using System;
using Assets.game.views.collection;
using Assets.game.views.currencies;
using Assets.game.views.settings;
using Assets.game.views.store.items;
using DraneTro;
using DraneTro.Arch.View;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DraneTro.Async;
using DraneTro.Tweens;

namespace Assets.game.views.game
{
    public sealed class GameView : UIAnimatedView<IGameViewModel>
    {
        // Buttons
        public Button m_settingsButton;
        public Button m_chestButton;
        public Button m_jumpButton;

        // Children views
        public GameChestView m_chestView;
        public GameQueryView m_queryView;
        public CurrencyView m_goldView;

        // Objects
        public CanvasGroup m_header;
        public GameJoystickView m_joystickView;
        public GameObject m_tutorialMoveFinger;

        // Timer
        [Header("Timer")]
        public Slider m_timeSlider;

        // Stars
        public TMP_Text m_stars;

        public CurrencyView gold
        {
            get { return m_goldView; }
        }

        public IGameChestView chest
        {
            get { return m_chestView; }
        }

        public IGameQueryView query
        {
            get { return m_queryView; }
        }

        public IGameJoystickView joystick
        {
            get { return m_joystickView; }
        }

        /// <summary>
        /// Runs when a model is assigned; paired with WillModelReset below.
        /// </summary>
        protected override void DidModelSet()
        {
            base.DidModelSet();
            m_goldView.Show();
        }

        protected override void WillModelReset()
        {
            base.WillModelReset();
            m_goldView.Hide();
            // Clearing the functions stops Update from polling the outgoing model's data.
            m_starsFunc = null;
            m_timeFunc = null;
        }

        protected override void Render()
        {
            base.Render();
            m_goldView.model = model.gold;
            m_chestView.model = model.chest;
            // The query view has no data model of its own; its text comes from
            // GameQueryView.Show(int).
            m_queryView.model = new object();

            m_joystickView.model = model.joystick;
        }

        protected override void Awake()
        {
            base.Awake();

            // Model is read at click time, so each click uses whichever model is current.
            m_settingsButton.onClick.AddListener(() => model.onSettingsClick.TryInvoke());
            m_chestButton.onClick.AddListener(() => model.onBackpackClick.TryInvoke());
            m_jumpButton.onClick.AddListener(() => model.onJump.TryInvoke());
        }

        //Default m_timeFunc and m_starsFunc are null to force Set() call from outside and fix error on GameView.Update()
        private Func<float> m_timeFunc;
        private Func<int> m_starsFunc;

        /// <summary>
        /// Last star count written to the label; null means nothing has been written yet.
        /// </summary>
        private int? m_prevStars;

        private void Update()
        {
            if (m_timeFunc != null)
            {
                // Polled each frame, so the slider follows the function without push events.
                m_timeSlider.value = m_timeFunc.Invoke();
            }

            if (m_starsFunc != null)
            {
                int stars = m_starsFunc.Invoke();
                // Avoids building a new string every frame when the count is unchanged.
                if (m_prevStars == null || m_prevStars.Value != stars)
                {
                    m_prevStars = stars;
                    m_stars.text = stars.ToString();
                }
            }
        }

        public bool isTutorialMoveFingerActive
        {
            get { return m_tutorialMoveFinger.activeSelf; }
        }

        public void SetTutorialMoveFingerActive(bool active)
        {
            m_tutorialMoveFinger.SetActive(active);
        }

        public void SetCanJump(bool value)
        {
            m_jumpButton.interactable = value;
        }

        public void SetTime(Func<float> func)
        {
            m_timeFunc = func;
        }

        public void SetStars(Func<int> func)
        {
            m_starsFunc = func;
        }


        TweenBase m_headerTween = Tween.idle();

        public Future SetHeaderVisible(bool visible)
        {
            // Fades from the current alpha rather than from 0 or 1, so a fade started partway
            // continues from where the header is; the duration is 0.2.
            TweenEasing tween = Tween.fromTo(m_header.alpha, visible ? 1.0f : 0.0f, 0.2f, null, v => m_header.alpha = v);
            // m_headerTween is passed by reference so the call can read and replace the tween kept
            // for the header.
            return gameObject.StartTweenAsFuture(tween, ref m_headerTween);
        }
    }
}
