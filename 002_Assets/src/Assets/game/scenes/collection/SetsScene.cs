/*
 * Builds the collection-sets screen: one panel per item set, showing its title, preview, owned
 * count, member items and the set's reward. The sets list and each panel are cached view models
 * whose contents are atoms that re-read account ownership and SetsInteractor state. The reward
 * slot shows the reward itself once the set is grabbed. Before that it shows a locked bonus whose
 * grab handler pays the reward, opens the grab screen and marks the set grabbed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.resources;
using DraneTro.Unity;
using Assets.game.logic.account;
using Assets.game.logic.analytics;
using Assets.game.logic.itemRepo;
using Assets.game.logic.itemsSetsRepo;
using Assets.game.model.item;
using Assets.game.model.itemSet;
using Assets.game.model.shared.award;
using Assets.game.scenes.interators;
using Assets.game.views.collection;
using Assets.game.views.sets;
using UnityEngine;
using DraneTro.Localization;

namespace Assets.game.scenes.collection
{
	class SetsScene : BaseItemCollectionScene<SetsView, ISetsViewModel>
	{
		readonly ItemSetsRepo m_itemSetsRepo = Locator.Resolve<ItemSetsRepo>();
		readonly SetsInteractor m_SetsInteractor = Locator.Resolve<SetsInteractor>();
		readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();
		readonly IAccount m_account = Locator.Resolve<IAccount>();
		readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
		readonly ResourcesService m_resources = Locator.Resolve<ResourcesService>();

		public override string analyticsName { get { return "CollectionScreen"; }}

		Action onChoice;

		public SetsScene(Action onChoice, Transform parent = null)
		{
			this.onChoice = onChoice;

			ISetsViewModel model = new SetsViewModel(CreateSetsListModel());

			SetHeader(new AppSceneBase.HeaderState() {
				back = false,
				energy = true, gold = true, ticket = true, 
				settings = true, footer = true
			});

			CreateView(Defines.UI.Sets, model, parent);
		}

		ICollectionViewModel CreateSetsListModel()
		{
			// Sort key: grabbed sets get 1000 and sink to the end, and collected but ungrabbed
			// sets get -1 and rise to the top. The rest sort by how many items are still missing,
			// e.g. a five-item set with three owned scores 2. OrderBy is stable, so ties keep the
			// repository order.
			return Cached(
				"SetsListModel", 
				() => new CollectionViewModel(
					new AtomPull<IHasKey[]>(() => m_itemSetsRepo.GetItemsSets()
						.OrderBy(set => m_SetsInteractor.IsGrabbed(set).value ? 1000 : m_SetsInteractor.IsCollected(set).value ? -1 : set.items.Length - set.items.Count(o => HasItemOfType(o)))
						.Select(set => CreateSetPanelModel(set))
						.ToArray()
					),
					SetsItemViewResolver.Instance
				)
			);
		}

		protected override void OnPause() {}

		/// <summary>
		/// Ownership lookup for one set entry, dispatched on its type; a type outside KNIFE, BOX
		/// and CHAR throws.
		/// </summary>
		bool HasItemOfType(ItemSetTypeDef set)
		{
			switch (set.type)
			{
			case ItemSetType.KNIFE:
				return m_account.HasKnife(set.key);
			case ItemSetType.BOX:
				return m_account.HasBox(set.key);
			case ItemSetType.CHAR:
				return m_account.HasCharacter(set.key);
			default:
				throw new ArgumentException();
			}
		}


		IHasKey CreateSetPanelModel(ItemSetDef itemSetDef)
		{
			// One panel model per set definition, cached so later pulls of the sets list reuse it.
			return Cached("SetsPanelModelsCache", itemSetDef, (def) => {
				// Counts the owned entries of the set; with 3 of 5 owned, revealedTitle below
				// reads 3/5.
				IAtom<int> revealedCount = Atom.Func<int>(() => def.items.Count(HasItemOfType));
				IAtom<int> totalCount = Atom.Func<int>(() => def.items.Length);

				// The items atom lists the member items, then one reward slot: the reward itself
				// when the set is grabbed, the locked bonus otherwise.
				return new SetsPanelViewModel(new Key("KNIVES SET " + def.key)) {
					title = Atom.Func<string>(() => Localization.Localize(def.name)),
					revealed = Atom.Func<bool>(() => m_SetsInteractor.IsGrabbed(def.key).value),
					revealedTitle = Atom.Func<string>(() => {
						return revealedCount.value + "/" + totalCount.value;
					}),
					preview = Atom.Func<Sprite>(() => m_resources.LoadSprite(def.preview)),
					items = Atom.Func<IHasKey[]>(() => def.items
						.Select(set => {

							// Each entry's key is resolved in the item repository for its type,
							// then turned into the same item row model the collection tabs use.
							switch (set.type)
							{
							case ItemSetType.KNIFE:
								return new KeyValuePair<ItemSetType, ItemDef>(set.type, m_itemRepo.GetKnife(set.key));
							case ItemSetType.BOX:
								return new KeyValuePair<ItemSetType, ItemDef>(set.type, m_itemRepo.GetBox(set.key));
							case ItemSetType.CHAR:
								return new KeyValuePair<ItemSetType, ItemDef>(set.type, m_itemRepo.GetCharacter(set.key));
							default:
								throw new ArgumentException();
							}

						})
						.Select(o => CreateItemViewModel(o.Key, o.Value))
						.Union(new [] {
						m_SetsInteractor.IsGrabbed(def.key).value ? CreateSetUnlockedAwardItemModel(def) : CreateSetLockedAwardItemModel(def)
					}).ToArray()
					)
				};
			});
		}

		IHasKey CreateItemViewModel(ItemSetType type, ItemDef item)
		{
			// The as casts give null for a created model that does not implement
			// ICollectionKnifeViewModel, and that null is what this method returns.
			ICollectionKnifeViewModel child = null;
			switch (type)
			{
			case ItemSetType.KNIFE:
				child = CreateKnife(item, onChoice) as ICollectionKnifeViewModel;
				break;
			case ItemSetType.BOX:
				child = CreateBox(item, onChoice) as ICollectionKnifeViewModel;
				break;
			case ItemSetType.CHAR:
				child = CreateCharacter(item, onChoice) as ICollectionKnifeViewModel;
				break;
			default:
				throw new ArgumentException("Unknown item set type " + type);	
			}
			return child;
		}

		IHasKey CreateSetUnlockedAwardItemModel(ItemSetDef def) {
			// Gold and ticket rewards become a fixed amount row keyed by type and amount. Item
			// rewards reuse the tab item model for the award key, and other types throw.
			switch (def.reward.type)
			{
			case AwardType.Gold:
			case AwardType.Ticket:
				return new CollectionCurrencyViewModel(new Key("CURRENCY BONUS type " + def.reward.type + " amount " + def.reward.amount)) {
					amount = Atom.Value(def.reward.amount),
					type = Atom.Value(AwardUtils.GetAwardTypeKey(def.reward.type)),
				};
			case AwardType.Knife:
				ItemDef knife = m_itemRepo.GetKnife(def.reward.awardKey);
				return CreateKnife(knife, onChoice);
			case AwardType.Box:
				ItemDef box = m_itemRepo.GetBox(def.reward.awardKey);
				return CreateBox(box, onChoice);
			case AwardType.Character:
				ItemDef character = m_itemRepo.GetCharacter(def.reward.awardKey);
				return CreateCharacter(character, onChoice);
			default:
				throw new ArgumentException("Unknown set award type " + def.reward.type );
			}
		}

		IHasKey CreateSetLockedAwardItemModel(ItemSetDef def) {
			return new CollectionBonusViewModel(new Key("LOCKED BONUS")) {
				revealed = Atom.Func<bool>(() => m_SetsInteractor.IsCollected(def.key).value),
				onGrabClick = () => {
					m_analytics.FirstInteraction("sets_grab_reward");
					Action addAward = () => m_account.AddAward(def.reward);
					Func<Future> openGrab = () => {
						string grab = Localization.Localize("YOUR_AWARD");
						return router.OpenGrab(grab, def.reward);
					};
					// Future.Value() starts an already-finished chain; each step is chained onto the
					// last, so they run in order.
					Future future = Future.Value();
					// Item rewards are added to the account before the grab screen opens. Gold and
					// ticket rewards open the grab screen first and are added when it completes.
					if (def.reward.type == AwardType.Box || def.reward.type == AwardType.Character || def.reward.type == AwardType.Knife) {
						future = future.Then(addAward).Then(openGrab);
					} else {
						future = future.Then(openGrab).WhenComplete(addAward);
					}
					// After the award steps, the set is marked grabbed and the grab is reported
					// with the account's grabbed-set count.
					future
								.Then(() => {
						m_account.GrabSet(def.key);
					})
								.Then(() => m_analytics.GrabCollectionReward(def.key, m_account.grabbedSets.value.Length))
								;
				},
				onInfoClick = () => {
					// Opens a localized alert that explains the set bonus.
					var title = Localization.Localize("COLLECTIONBONUS_TITLE");
					var desc = Localization.Localize("COLLECTIONBONUS_DESC");
					var okTitle = Localization.Localize("COLLECTIONBONUS_OK");
					router.Alert(title, desc, true, okTitle);
				}
			};
		}
	}


	class SetsItemViewResolver: IViewResolver
	{
		public static readonly IViewResolver Instance = new SetsItemViewResolver();

		public string Resolve(IHasKey model)
		{
			// Only set panels have a prefab here; anything else resolves to null.
			if (model is ISetsPanelViewModel) {
				return Defines.UI.SetsPanel;
			}
			return null;
		}
	}
}
