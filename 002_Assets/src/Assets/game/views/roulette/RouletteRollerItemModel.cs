/*
 * Plain data for one roulette cell: atoms for the amount text, rarity, sprite and a type string
 * that decides how the cell is drawn.
 */
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.roulette
{
    public class RouletteRollerItemModel : IRouletteRollerItemModel
    {
        public IAtom<string> amount { get; set; }
        public IAtom<string> itemRarity { get; set; }
        public IAtom<Sprite> itemSprite { get; set; }
        public IAtom<string> type { get; set; }
    }
}
