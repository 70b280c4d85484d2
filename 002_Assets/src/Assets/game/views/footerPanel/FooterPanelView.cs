/*
 * Drives the footer bar: five buttons forward clicks to a footer model, and texts and notification
 * badges follow the model's atoms on each render. A highlight rect slides under the selected
 * button. Start sizes the highlight once layout is done, OnScroll picks a button by index and
 * starts a coroutine that eases the highlight toward it. FooterPanelModel turns each button click
 * into an action that its owner assigns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.footerPanel
{
    public sealed class FooterPanelView : UIAnimatedView<IFooterPaneModel>
    {
        [Header("Buttons")]
        public Button m_rouletteButton;

        public Button m_playButton;
        public Button m_collectionButton;
        public Button m_shopButton;
        public Button m_SetsButton;

        [Header("Texts")]
        public TMP_Text m_newSets;

        public TMP_Text m_spinCount;

        [Header("Notifications")]
        public GameObject[] m_newSetsGroup;

        public GameObject[] m_spinAnimRoot;
        public GameObject[] m_storeNewBonusGroup;

        public RectTransform Toggle;
        /// <summary>
        /// Filled in Awake in a fixed order that OnScroll indexes into: 0 shop, 1 sets, 2 play, 3
        /// collection, 4 roulette.
        /// </summary>
        private List<RectTransform> buttonList = new List<RectTransform>();
        /// <summary>
        /// The highlight move that is running now, kept so that a new target can stop it.
        /// </summary>
        private Coroutine m_toggleRoutine;

        protected override void Awake()
        {
            base.Awake();
            buttonList.Add(m_shopButton.transform as RectTransform);
            buttonList.Add(m_SetsButton.transform as RectTransform);
            buttonList.Add(m_playButton.transform as RectTransform);
            buttonList.Add(m_collectionButton.transform as RectTransform);
            buttonList.Add(m_rouletteButton.transform as RectTransform);

            m_rouletteButton.Click(() => model.OnRouletteClick);
            m_collectionButton.Click(() => model.OnCollectionClick);
            m_shopButton.Click(() => model.OnShopClick);
            m_SetsButton.Click(() => model.OnSetsClick);
            m_playButton.Click(() => model.OnPlayClick);
        }

        protected override void Start()
        {
            base.Start();
            StartCoroutine(YieldWidthButton());
        }

        IEnumerator YieldWidthButton()
        {
            // Waiting until the end of the frame lets layout give the play button its final rect
            // before its size is copied to the highlight.
            yield return new WaitForEndOfFrame();
            var rect = m_playButton.GetComponent<RectTransform>();
            var newSize = new Vector2(rect.rect.width, rect.rect.height);
            Toggle.sizeDelta = newSize;
        }

        public void OnScroll(int? index)
        {
            // A null index hides the highlight; an index outside 0 to 4 keeps it visible but
            // leaves it where it is.
            Toggle.gameObject.SetActive(index.HasValue);
            if (!index.HasValue) return;
            if (index >= 0 && index < buttonList.Count)
                ToggleMoveTo(buttonList[index.Value]);
        }

        protected override void Render()
        {
            base.Render();

            m_newSets.text = model.newSets.value;

            for (var index = 0; index < m_newSetsGroup.Length; index++)
            {
                // The group shows only while the text is non-empty; null or an empty string hides
                // every object in it.
                m_newSetsGroup[index].SetActive(!string.IsNullOrEmpty(model.newSets.value));
            }


            m_spinCount.text = model.canSpin.value;

            for (var index = 0; index < m_spinAnimRoot.Length; index++)
            {
                m_spinAnimRoot[index].SetActive(!string.IsNullOrEmpty(model.canSpin.value));
            }

            for (var index = 0; index < m_storeNewBonusGroup.Length; index++)
            {
                m_storeNewBonusGroup[index].SetActive(model.newBonus.value);
            }
        }


        private void ToggleMoveTo(RectTransform rect)
        {
            // Stopping the previous move first keeps two coroutines from pulling the highlight
            // toward different buttons.
            if (m_toggleRoutine != null)
                StopCoroutine(m_toggleRoutine);
            m_toggleRoutine = StartCoroutine(toggleMoveTo(rect));
        }

        IEnumerator toggleMoveTo(RectTransform rect)
        {
            while (rect.localPosition != Toggle.localPosition)
            {
                // Only x is taken from the target; the highlight keeps its own y and z.
                var newpos = new Vector3(rect.localPosition.x, Toggle.localPosition.y, Toggle.localPosition.z);
                var velocity = 20.0f;
                // Each frame covers a fraction of the remaining gap, which gives an ease-out: at a
                // smoothed delta of 0.016 seconds the factor is 20 * 0.016 = 0.32, about a third
                // of the distance.
                Toggle.localPosition =
                    Vector3.Lerp(Toggle.localPosition, newpos, velocity * Time.smoothDeltaTime);
                yield return null;
            }
        }
    }

    /// <summary>
    /// The click methods invoke whichever actions the owner assigned, through TryInvoke.
    /// </summary>
    public class FooterPanelModel : IFooterPaneModel
    {
        /// <summary>
        /// An empty value in either text atom hides the matching notification objects in the view.
        /// </summary>
        public IAtom<string> newSets { get; set; }
        public IAtom<string> canSpin { get; set; }
        public IAtom<bool> newBonus { get; set; }

        public Action onCollectionClick { get; set; }
        public Action onRouletteClick { get; set; }
        public Action onShopClick { get; set; }
        public Action onSetsClick { get; set; }
        public Action onPlayClick { get; set; }

        public void OnRouletteClick()
        {
            onRouletteClick.TryInvoke();
        }

        public void OnCollectionClick()
        {
            onCollectionClick.TryInvoke();
        }

        public void OnShopClick()
        {
            onShopClick.TryInvoke();
        }

        public void OnSetsClick()
        {
            onSetsClick.TryInvoke();
        }

        public void OnPlayClick()
        {
            onPlayClick.TryInvoke();
        }
    }
}
