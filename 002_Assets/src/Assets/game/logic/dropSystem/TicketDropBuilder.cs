/*
 * Scriptable drop asset whose HasDrop always returns true. Build yields a ticket award with an
 * amount between m_minTicket and m_maxTicket, both inclusive.
 */
using DraneTro.DropSystem;
using UnityEngine;
using Assets.game.model.shared.award;

namespace Assets.game.logic.dropSystem
{
    [CreateAssetMenu(fileName = "Ticket", menuName = "DraneTro/Drop System/Game/Ticket Drop", order = 1000)]
    public sealed class TicketDropBuilder : DropBuilder
    {
        [SerializeField]
        private int m_minTicket = 1;
        [SerializeField]
        private int m_maxTicket = 1;

        public override bool HasDrop(IDropBuilderContext context)
        {
            return true;
        }
        public override object Build(IDropBuilderContext context)
        {
            if (!HasDrop(context))
                throw new NoDropException(name);

            // The + 1 makes m_maxTicket reachable through an exclusive upper bound. With the
            // defaults of 1 and 1, DropBuilderContext always returns 1.
            int amount = context.NextRandom(m_minTicket, m_maxTicket + 1);

            return AwardDef.NewTicketAward(amount);
        }
    }
}
