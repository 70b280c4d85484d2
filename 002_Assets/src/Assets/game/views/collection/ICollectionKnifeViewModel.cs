/*
 * Keyed knife cell: a sprite, a rarity, a KnifeState, price and requirement texts, and a tap
 * action.
 */
using System;
using DraneTro.Async;
using DraneTro.Arch.View;
using UnityEngine;

namespace Assets.game.views.collection
{
	public interface ICollectionKnifeViewModel : IHasKey
	{
		IAtom<Sprite> sprite { get; }
		IAtom<string> rarity { get; }
		IAtom<KnifeState> state { get; }
		IAtom<string> price { get; }
		IAtom<string> requirement { get; }
		Action onTap { get; }
	}
}
