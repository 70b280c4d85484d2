/*
 * Scriptable drop asset whose HasDrop always returns true. Build yields an energy award with an
 * amount between m_minEnergy and m_maxEnergy, both inclusive.
 */
using DraneTro.DropSystem;
using UnityEngine;
using Assets.game.model.shared.award;

namespace Assets.game.logic.dropSystem
{
    [CreateAssetMenu(fileName = "Energy", menuName = "DraneTro/Drop System/Game/Energy Drop", order = 1000)]
    public sealed class EnergyDropBuilder : DropBuilder
    {
        [SerializeField]
        private int m_minEnergy = 1;
        [SerializeField]
        private int m_maxEnergy = 1;

        public override bool HasDrop(IDropBuilderContext context)
        {
            return true;
        }
        public override object Build(IDropBuilderContext context)
        {
            if (!HasDrop(context))
                throw new NoDropException(name);

            // The + 1 makes the maximum reachable through an exclusive upper bound. With min 1 and
            // max 3, DropBuilderContext returns 1, 2 or 3.
            int amount = context.NextRandom(m_minEnergy, m_maxEnergy + 1);

            return AwardDef.NewEnergyAward(amount);
        }
    }
}
