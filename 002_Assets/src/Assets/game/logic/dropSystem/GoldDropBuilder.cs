/*
 * Scriptable drop asset whose HasDrop always returns true. Build yields a gold award with an
 * amount between m_minGold and m_maxGold, both inclusive.
 */
using DraneTro.DropSystem;
using Assets.game.model.shared.award;
using UnityEngine;

namespace Assets.game.logic.dropSystem
{
    [CreateAssetMenu(fileName = "Gold", menuName = "DraneTro/Drop System/Game/Gold Drop", order = 1000)]
    public sealed class GoldDropBuilder : DropBuilder
    {
        [SerializeField]
        private int m_minGold;
        [SerializeField]
        private int m_maxGold;

        public override bool HasDrop(IDropBuilderContext context) { return true; }

        public override object Build(IDropBuilderContext context)
        {
            if (!HasDrop(context))
                throw new NoDropException(name);

            // With DropBuilderContext the upper bound is exclusive, so min 10 and max 20 gives
            // values from 10 to 20.
            var amount = context.NextRandom(m_minGold, m_maxGold + 1);

            return AwardDef.NewGoldAward(amount);
        }
    }
}
