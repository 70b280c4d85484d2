/*
 * Shows a single award and lets the player claim it. The view gets atoms for the amount text,
 * award type key, icon, title and selection state, plus grab and select actions. Selecting an item
 * award makes it the account's active box, knife or character and can also claim it. Claiming
 * plays a currency flight for gold, tickets or energy and then calls the supplied callback. The
 * store-grab theme plays while the scene is open.
 */
using System;
using Assets.game.logic.account;
using Assets.game.logic.itemRepo;
using Assets.game.model.item;
using Assets.game.model.shared.award;
using Assets.game.views.currencies;
using Assets.game.views.storeGrab;
using DraneTro.Async;
using DraneTro.Audio;
using DraneTro.Localization;
using DraneTro.resources;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.storeGrab
{
	class StoreGrabScene : SingleViewScene<StoreGrabView, IStoreGrabModel>
	{
		private readonly AwardDef m_def;
		private readonly Action m_onGrab;
		private bool m_grabbed;
		
		private readonly ResourcesService m_resources = Locator.Resolve<ResourcesService>();
		private readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();
		private readonly IAccount m_account = Locator.Resolve<IAccount>();
		private readonly AudioPlayer m_theme = Audio.GetPlayer(Defines.Audio.STORE_GRAB);

		public StoreGrabScene(string title, AwardDef def, Action onGrab, bool overlay)
		{
			m_def = def;
			m_onGrab = onGrab;

			SetHeader(new HeaderState {back = false, gold = false, ticket = false, settings = false, footer = false});
			
			// Overlay awards use the epic view for tickets and epic-rarity items and the plain
			// store view otherwise. Non-overlay awards use the quest view.
			var viewUrl = overlay ? (IsEpicAward(def) ? Defines.UI.StoreGrabEpic : Defines.UI.StoreGrab) : Defines.UI.QuestGrab;
			CreateView(viewUrl, new StoreGrabModel(
				Atom.Func<string>(() => { return Localization.Localize("AWARD_AMOUNT", "num", m_def.amount); }),
				Atom.Value<string>(m_def.type.GetAwardTypeKey()), 
				Atom.Func<Sprite>(() =>
				{
					// Only item awards have an icon; every other type yields a null sprite.
					switch (m_def.type)
					{
						case AwardType.Box:
						case AwardType.Knife:
						case AwardType.Character:
							return m_resources.LoadSprite(m_itemRepo.GetItem(m_def).icon);
					}

					return null;
				}),
				Atom.Value<string>(title),
				Atom.Func<SelectType>(() => 
				{
					var selected = false;
					// Currency awards cannot be selected. Item awards report Selected when they
					// match the account's active item of the same kind.
					switch (m_def.type)
					{
						case AwardType.Box:
							selected = m_account.activeBox.value == m_def.awardKey;
							break;
						case AwardType.Character:
							selected = m_account.activeCharacter.value == m_def.awardKey;
							break;
						case AwardType.Knife:
							selected = m_account.activeKnife.value == m_def.awardKey;
							break;
						default:
							return SelectType.Unselectable;
					}
					return selected ? SelectType.Selected : SelectType.CanSelect; 
				}),
				() => Grab(),
				() =>
				{
					switch (m_def.type)
					{
						case AwardType.Knife:
							m_account.ActivateKnife(m_def.awardKey);
							break;
						case AwardType.Character:
							m_account.ActivateCharacter(m_def.awardKey);
							break;
						case AwardType.Box:
							m_account.ActivateBox(m_def.awardKey);
							break;
					}

					// When the view sets grabOnSelect, choosing the item also claims it.
					if (view.grabOnSelect)
					{
						Grab();
					}
				}));
			
			m_theme.Play();
		}

		/// <summary>
		/// Tickets always count as epic; item awards count as epic only when their repo entry has
		/// Epic rarity.
		/// </summary>
		private bool IsEpicAward(AwardDef def)
		{
			if (def.type == AwardType.Ticket)
				return true;
			
			if(def.type == AwardType.Box || def.type == AwardType.Knife || def.type == AwardType.Character)
			{
				var item = m_itemRepo.GetItem(def);
				if (item.rarity == ItemRarity.Epic)
					return true;
			}

			return false;
		}

		protected override void OnDrop()
		{
			base.OnDrop();
			m_theme.Stop();
		}

		private void Grab()
		{
			// This guard limits the claim to once per scene, so m_onGrab never runs twice even if
			// both the grab and select actions fire.
			if (m_grabbed)
				return;

			m_grabbed = true;

			// Only currency awards animate; item awards go straight to the callback.
			switch (m_def.type)
			{
				case AwardType.Gold:
					context.SimulateCurrency("gold", m_def.amount, view.grabPoint, CurrencyPositionType.Legacy);
					break;
				case AwardType.Ticket:
					context.SimulateCurrency("ticket", m_def.amount, view.grabPoint, CurrencyPositionType.Legacy);
					break;
				case AwardType.Energy:
					context.SimulateCurrency("energy", m_def.amount, view.grabPoint, CurrencyPositionType.Legacy);
					break;
			}
			
			m_onGrab();
		}
	}
}
