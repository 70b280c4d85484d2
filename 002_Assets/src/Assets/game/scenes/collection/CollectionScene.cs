/*
 * Builds the customization screen's three item tabs (knives, characters, boxes) and the
 * tab-selection state, then hands them to the view. Each tab's rows come from two derived atoms
 * built in the constructor: items the account owns, and items the repository marks visible in the
 * collection that the account lacks. The per-tab view models are cached by name, and the base
 * scene turns each definition into an item model. Buying an item through any tab calls the
 * onChoice callback once the purchase future completes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.resources;
using DraneTro.Unity;
using Assets.game.logic.account;
using Assets.game.logic.analytics;
using Assets.game.logic.itemRepo;
using Assets.game.model.item;
using Assets.game.model.shared.award;
using Assets.game.views.collection;
using Assets.game.logic.itemsSetsRepo;
using Assets.game.scenes.interators;
using Assets.game.model.itemSet;
using UnityEngine;

namespace Assets.game.scenes.collection
{
	class CollectionScene : BaseItemCollectionScene<CollectionView, ICollection>
	{
		readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();
		readonly IAccount m_account = Locator.Resolve<IAccount>();
		readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();

		IAtom<IEnumerable<ItemDef>> m_revealedKnives;
		IAtom<IEnumerable<ItemDef>> m_hiddenKnives;

		IAtom<IEnumerable<ItemDef>> m_revealedCharacters;
		IAtom<IEnumerable<ItemDef>> m_hiddenCharacters;

		IAtom<IEnumerable<ItemDef>> m_revealedBoxes;
		IAtom<IEnumerable<ItemDef>> m_hiddenBoxes;

		public override string analyticsName { get { return "CustomizationScreen"; }}
		Action onChoice;

		public CollectionScene(Action onChoice, Transform parent = null)
		{
			this.onChoice = onChoice;
			// Owned knife keys are walked in reverse of the account's order and mapped to
			// definitions, so with owned keys [a, b] the owned part of the tab reads b, a.
			m_revealedKnives = Atom.Func(() => m_account.knives.value.Reverse().Select(o => m_itemRepo.GetKnife(o)));
			// The negated ownership check keeps this list disjoint from the owned one. An item
			// with visibleInCollection false appears only when the account owns it.
			m_hiddenKnives = Atom.Func(() => m_itemRepo.GetKnives().Where(o => o.visibleInCollection).Where(o => !m_account.HasKnife(o.key)));

			m_revealedCharacters = Atom.Func(() => m_account.characters.value.Reverse().Select(o => m_itemRepo.GetCharacter(o)));
			m_hiddenCharacters = Atom.Func(() => m_itemRepo.GetCharacters().Where(o => o.visibleInCollection).Where(o => !m_account.HasCharacter(o.key)));

			m_revealedBoxes = Atom.Func(() => m_account.boxes.value.Reverse().Select(o => m_itemRepo.GetBox(o)));
			m_hiddenBoxes = Atom.Func(() => m_itemRepo.GetBoxes().Where(o => o.visibleInCollection).Where(o => !m_account.HasBox(o.key)));

			SetHeader(new AppSceneBase.HeaderState() {
				back = false,
				energy = true, gold = true, ticket = true, 
				settings = true, footer = true
			});

			CreateView(Defines.UI.Collection, CreateCollectionModel(), parent);
		}

		protected override Future TryToBuyItem(ItemDef def, AwardDef award, Action onClick)
		{
			// onChoice runs when the base purchase future completes, so the owner of the scene can
			// react to the buy.
			return base.TryToBuyItem(def, award, onClick).WhenComplete(() => onChoice.Invoke());
		}

		ICollection CreateCollectionModel()
		{
			return new Collection(
				CreateKnives(),
				CreateCharacters(),
				CreateBoxes(),
				new AtomPullWithRequest<int>(
					next => {
						if (next.hasValue) {
							m_analytics.FirstInteraction("collection_tab_" + next.value);
						}
						return next.GetValueOrDefault();
					}
				)
			);
		}

		ICollectionViewModel CreateKnives()
		{
			// Cached under a fixed name, so repeated calls reuse one view model. Its pull lambda
			// lists owned knives before unowned ones, Union drops any repeated definition, and
			// each row is built with onChoice attached.
			return Cached(
				"Knives", 
				() => new CollectionViewModel(
					new AtomPull<IHasKey[]>(() => m_revealedKnives.value.Union(m_hiddenKnives.value).Select(def => CreateKnife(def, onChoice)).ToArray()),
					CollectionItemViewResolver.Instance
				)
			);
		}

		protected override void OnPause() {}

		ICollectionViewModel CreateCharacters()
		{
			// Same scheme as the knife tab, cached under Characters.
			return Cached(
				"Characters", 
				() => new CollectionViewModel(
					new AtomPull<IHasKey[]>(() => m_revealedCharacters.value.Union(m_hiddenCharacters.value).Select(def => CreateCharacter(def, onChoice)).ToArray()),
					CollectionItemViewResolver.Instance
				)
			);
		}

		ICollectionViewModel CreateBoxes()
		{
			return Cached(
				"Boxes", 
				() => new CollectionViewModel(
					new AtomPull<IHasKey[]>(() => m_revealedBoxes.value.Union(m_hiddenBoxes.value).Select(def => CreateBox(def, onChoice)).ToArray()),
					CollectionItemViewResolver.Instance
				)
			);
		}
	}


	class CollectionItemViewResolver: IViewResolver
	{
		public static readonly IViewResolver Instance = new CollectionItemViewResolver();

		/// <summary>
		/// Maps a row model to its UI prefab id by interface: knife-style item rows, currency rows
		/// and bonus rows; any other model resolves to null.
		/// </summary>
		public string Resolve(IHasKey model)
		{
			if (model is ICollectionKnifeViewModel) {
				return Defines.UI.CollectionItem;
			} else if (model is ICollectionCurrencyViewModel) {
				return Defines.UI.CollectionCurrency;
			}
			else if(model is ICollectionBonusViewModel)
			{
				return Defines.UI.CollectionReward;
			}

			return null;
		}
	}
}
