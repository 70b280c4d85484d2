/*
 * Data for NoEnergyView: timer and count strings, three purchase offers and a close callback; each
 * offer holds reward and price strings and a buy callback.
 */
using System;
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.noEnergy
{
    public class NoEnergy
    {
        public Mem<string> energyTime;
        public Mem<string> energyCount;
        public Mem<NoEnergyPurchase> adPurchase;
        public Mem<NoEnergyPurchase> goldPurchase;
        public Mem<NoEnergyPurchase> ticketPurchase;
        public Action onClose;
    }

    public class NoEnergyPurchase
    {
        public Mem<string> reward;
        public Mem<string> price;
        public Action onBuy;
    }
}
