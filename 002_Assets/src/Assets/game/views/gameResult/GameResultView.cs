/*
 * Result screen view. Awake binds the replay, take and double-take button arrays to the model's
 * handlers. DidModelSet seeds the star count and hides both canvas groups, and Render copies the
 * texts, backpack and flags. Update fades in the darken layer after 0.25 s and the background
 * after 4 s, each over 0.5 s. WillModelReset zeroes both timers so the next model replays the
 * sequence.
 */
using Assets.game.views.collection;
using DraneTro;
using DraneTro.Arch.View;
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.gameResult
{
      public sealed class GameResultView : UIAnimatedView<IGameResult>
      {
            //common
            [SerializeField, NotNull]
            GameObject m_doubleReadyRoot;
            [SerializeField, NotNull]
            GameObject m_defaultRoot;

            //showing delayed canvas group
            [Header("ShowDelayed")]
            public CanvasGroup m_backgroundContent;
            /// <summary>
            /// Fade length and start delay for the background content, in seconds. delayed and
            /// startDelayed are the running timers.
            /// </summary>
            float m_delayed = .5f;
            float m_startDelayed = 4f;
            float delayed = 0f;
            float startDelayed = 0f;

            //showing darken canvas group
            [Header("ShowDarken")]
            public CanvasGroup m_darkenContent;
            /// <summary>
            /// The same pair of values for the darken layer, which starts well before the
            /// background.
            /// </summary>
            float m_dark_delayed = .5f;
            float m_dark_startDelayed = 0.25f;
            float dark_delayed = 0f;
            float dark_startDelayed = 0f;

            //texts
            [Header("Texts")]
            public TMP_Text m_levelNumText;
            public TMP_Text m_starsReward;
            public TMP_Text m_doubleTakeAmountText;

            //custom
            [Header("Custom")]
            public DraneTro.Refs.IntReference m_starCount;
            public GameObject m_newRecordRoot;
            public CollectionHorizontalItemsView m_backpackView;

            //buttons
            [Header("Buttons")]
            [SerializeField, NotNull()]
            Button[] m_replayButtons;
            [SerializeField, NotNull()]
            Button[] m_takeButtons;
            [SerializeField, NotNull()]
            Button[] m_doubleTakeButtons;

            //external
            public Vector3 takePoint
            {
                  get
                  {
                        // Gives the position of the first take button active in the hierarchy, or
                        // Vector3.zero when none is active.
                        var btn = m_takeButtons.FirstOrDefault(o => o.gameObject.activeInHierarchy);
                        return btn?.transform.position ?? Vector3.zero;
                  }
            }

            public Vector3 doubleTakePoint
            {
                  get
                  {
                        var btn = m_doubleTakeButtons.FirstOrDefault(o => o.gameObject.activeInHierarchy);
                        return btn?.transform.position ?? Vector3.zero;
                  }
            }

            protected override void Awake()
            {
                  base.Awake();
                  // The lambdas read model when a button is pressed, so the binding made once in
                  // Awake follows later model changes. Clicks go through the shared debounce in
                  // ClickExtension.
                  m_takeButtons.Click(() => model.OnTake);
                  m_doubleTakeButtons.Click(() => model.OnDoubleTake);
                  m_replayButtons.Click(() => model.OnReplay);
            }

            protected override void DidModelSet()
            {
                  base.DidModelSet();
                  m_starCount.value = model.stars.value;
                  m_backgroundContent.alpha = 0f;
                  m_darkenContent.alpha = 0f;
            }

            void Update()
            {
                  // The timers advance every frame, even before a model is set. With deltaTime
                  // 0.1, three frames after the 4 s delay give delayed 0.3 and alpha 0.6. Clamping
                  // to m_delayed makes the last step land exactly on alpha 1, after which the
                  // branch stops running.
                  startDelayed += Time.deltaTime;
                  if (startDelayed >= m_startDelayed)
                  {
                        if (delayed < m_delayed)
                        {
                              delayed += Time.deltaTime;
                              if (delayed >= m_delayed) delayed = m_delayed;
                              m_backgroundContent.alpha = delayed / m_delayed;
                        }
                  }

                  dark_startDelayed += Time.deltaTime;
                  if (dark_startDelayed >= m_dark_startDelayed)
                  {
                        // Here alpha reaches 1 half a second after the 0.25 s delay, about 0.75 s
                        // after a reset.
                        if (dark_delayed < m_dark_delayed)
                        {
                              dark_delayed += Time.deltaTime;
                              if (dark_delayed >= m_dark_delayed) dark_delayed = m_dark_delayed;
                              m_darkenContent.alpha = dark_delayed / m_dark_delayed;
                        }
                  }
            }

            protected override void WillModelReset()
            {
                  base.WillModelReset();
                  // The timers must be zeroed along with the alphas. If delayed kept its end
                  // value, the fade branch would never run again and the layer would stay
                  // transparent.
                  m_backgroundContent.alpha = 0;
                  delayed = 0f;
                  startDelayed = 0f;
                  m_darkenContent.alpha = 0;
                  dark_delayed = 0f;
                  dark_startDelayed = 0f;
            }

            protected override void Render()
            {
                  base.Render();
                  m_backpackView.model = model.backpack;
                  m_levelNumText.text = model.levelNum.value;
                  m_starsReward.text = model.starsReward.value;
                  m_doubleTakeAmountText.text = model.doubleTakeReward.value;
                  var showDoubleTake = model.canDoubleTake.value;
                  // The two roots are exclusive. canDoubleTake shows the double-take layout and
                  // hides the default one, and false does the reverse.
                  m_doubleReadyRoot.SetActive(showDoubleTake);
                  m_defaultRoot.SetActive(!showDoubleTake);
                  m_newRecordRoot.SetActive(model.newRecord.value);
            }
      }
}
