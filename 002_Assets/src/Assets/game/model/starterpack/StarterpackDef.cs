/*
 * Reads starter pack offers into a dictionary keyed by each item's config key, and each item also
 * keeps that key itself.
 */
using System.Collections.Generic;
using Assets.game.model.shared.award;
using OEPFramework;

namespace Assets.game.model.starterpack
{
    public class StarterpackDef
    {
        public Dictionary<string, StarterpackItemDef> items;

        public StarterpackDef(RawNode config)
        {
            items = config.GetDictionary("items", (key, conf) => new StarterpackItemDef(key, conf));
        }
    }

    public class StarterpackItemDef
    {
        public readonly string key;
        public bool enabled;
        public string name;
        public AwardDef[] awards;
        public int intervalMinutes;
        public int intervalActiveMinutes;

        public StarterpackItemDef(string key, RawNode config)
        {
            this.key = key;
            // Offers are enabled unless the config says otherwise.
            this.enabled = config.GetBool("enabled", true);
            this.name = config.GetString("name", "");
            this.awards = config.GetArray("awards", (conf) => new AwardDef(conf));
            // Both intervals are kept as raw minute counts, unlike WeekBonusDef, which converts
            // its intervals to TimeSpan.
            this.intervalMinutes = config.GetInt("interval_minutes");
            this.intervalActiveMinutes = config.GetInt("interval_active_minutes");
        }
    }
}
