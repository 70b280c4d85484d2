/*
 * Scriptable drop asset whose HasDrop always returns true. Build yields gold equal to a random
 * fraction of the spin gold fee, limited to a fixed minimum and maximum. Build casts the context
 * to DropBuilderContext to read the fee.
 */
using DraneTro.DropSystem;
using UnityEngine;
using Assets.game.model.shared.award;

namespace Assets.game.logic.dropSystem
{
    [CreateAssetMenu(fileName = "Gold", menuName = "DraneTro/Drop System/Game/Gold Drop (Roulette percent)", order = 1000)]
    public sealed class RoulettePercentGoldDropBuilder : DropBuilder
    {
        [SerializeField]
        private float m_minPercent;
        [SerializeField]
        private float m_maxPercent;
        [SerializeField]
        private int m_clampMinGold;
        [SerializeField]
        private int m_clampMaxGold;

        public override bool HasDrop(IDropBuilderContext context) { return true; }

        public override object Build(IDropBuilderContext context)
        {
            if (!HasDrop(context))
                throw new NoDropException(name);

            DropBuilderContext ctx = (DropBuilderContext) context;
            // The float overload includes both ends, so m_maxPercent itself can be drawn.
            var percent = context.NextRandom(m_minPercent, m_maxPercent);
            var fee = ctx.GetRouletteGoldFee();
            // For example, a fee of 300 and a percent of 0.25 give 75. Clamping to 50..100 keeps
            // 75, while a percent of 0.1 gives 30, which is raised to 50.
            var amount = Mathf.Clamp((int) (fee * percent), m_clampMinGold, m_clampMaxGold);

            return AwardDef.NewGoldAward(amount);
        }
    }
}
