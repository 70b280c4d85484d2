/*
 * Reads week bonus timing, type names and awards.
 */
using System;
using Assets.game.model.shared.award;
using OEPFramework;

namespace Assets.game.model.weekBonus
{
    public class WeekBonusDef
    {
        public TimeSpan firstInterval;
        public TimeSpan interval;
        public String[] types;
        public AwardDef[] awards;

        public WeekBonusDef(RawNode config)
        {
            // Config values are in seconds: an interval_first of 86400 gives a one-day TimeSpan.
            firstInterval = TimeSpan.FromSeconds(config.GetInt("interval_first"));
            interval = TimeSpan.FromSeconds(config.GetInt("interval"));
            types = config.GetStringArray("types");
            // Each awards node is parsed by AwardDef.
            awards = config.GetArray("awards", (c) => new AwardDef(c));
        }
    }
}
