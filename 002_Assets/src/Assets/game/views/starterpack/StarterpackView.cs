/*
 * Starter pack popup. The buy button calls the model's onBuy through the debounced Click helper,
 * and Render shows the price text.
 */
using DraneTro.Arch.View;
using DraneTro.Async;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.starterpack
{
      public class StarterpackView : UIAnimatedView<IStarterpackViewModel>
      {
            public Button m_buyButton;
            public TMP_Text m_priceText;

            protected override void Awake()
            {
                  base.Awake();
                  // onBuy is read at click time, so it follows whichever model is set when the
                  // button is pressed.
                  m_buyButton.Click(() => model.onBuy);
            }

            protected override void Render()
            {
                  base.Render();
                  m_priceText.text = model.price.value;
            }
      }

      public class StarterpackViewModel : IStarterpackViewModel
      {
            public IAtom<string> price { get; set; }
            public Action onBuy { get; private set; }

            /// <summary>
            /// onBuy is fixed at construction, while price stays settable.
            /// </summary>
            public StarterpackViewModel(IAtom<string> price, Action onBuy)
            {
                  this.price = price;
                  this.onBuy = onBuy;
            }
      }
}
