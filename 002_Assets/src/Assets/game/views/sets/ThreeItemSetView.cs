/*
 * Places a set's item models into four fixed slots (three item parents and a reward parent)
 * through a pooled keyed view mapper. DidModelSet builds a parent chooser that cycles through the
 * slots and a prefab chooser keyed on model type, and creates the mapper only once. Render passes
 * the model's items to the mapper and pins each view's anchors to the top-left.
 */
using DraneTro.Arch.View;
using DraneTro.Arch.View.Mappers;
using DraneTro.Async;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Assets.game.views.collection;

namespace Assets.game.views.sets {
	public class ThreeItemSetView : UIView<ISetsPanelViewModel> {
		[SerializeField]
		private Transform firstItemParent;
		[SerializeField]
		private Transform secondItemParent;
		[SerializeField]
		private Transform thirdItemParent;
		[SerializeField]
		private Transform rewardParent;
		[SerializeField]
		private CollectionKnifeView itenPrefab;
		[SerializeField]
		private CollectionBonusView bonusPrefab;
		[SerializeField]
		private CollectionCurrencyView currencyPrefab;

		private PooledKeyedViewMapper itemViews;

		protected override void DidModelSet() {
			base.DidModelSet();

			// Slot counter captured by the closure. Each call advances it and wraps from 4 back to
			// 0, so a fifth item goes to the first parent again. The mapper keeps the handlers
			// from the first call, so later model sets do not reset this counter.
			byte index = 0;

			Func<Transform> parentHandler = () => {
				Transform parent = null;
				switch(index) {
					case 0:
						parent = firstItemParent; break;
					case 1:
						parent = secondItemParent; break;
					case 2:
						parent = thirdItemParent; break;
					case 3:
						parent = rewardParent; break;
				}

				index++;
				if(index == 4) index = 0;

				return parent;
			};

			// Chooses the prefab by the model's interface type; a model matching none of the three
			// throws.
			Func<IHasKey, IView<IHasKey>> viewHandler = (model) => {
				if(model is ICollectionKnifeViewModel)
					return itenPrefab;
				else if (model is ICollectionBonusViewModel)
					return bonusPrefab;
				else if (model is ICollectionCurrencyViewModel)
					return currencyPrefab;
				else
					throw new ArgumentNullException();
			};

			// Created on the first DidModelSet and reused for every later model.
			if (itemViews == null)
				itemViews = new PooledKeyedViewMapper(viewHandler, parentHandler, false);
		}

		protected override void Render() {
			base.Render();

			itemViews.Render(model.items.value, (view, m) => {
				// Anchors at (0,1) make each view's anchored position relative to its parent's
				// top-left corner.
				view.rectTransform.anchorMin = view.rectTransform.anchorMax = new Vector2(0, 1);
			});
		}

		public float GetSizeVertical() {
			return rectTransform.rect.size.y;
		}
	}
}
