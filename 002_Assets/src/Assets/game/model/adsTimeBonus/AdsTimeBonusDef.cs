/*
 * Reads two award settings for the timed ads bonus, one under "first" and one under "default",
 * each with an interval in minutes, a minimum award and a roulette percentage.
 */
using OEPFramework;

namespace Assets.game.model.adsTimeBonus
{
    public class AdsTimeBonusDef
    {
        public AdsTimeBonusAwardDef firstAward;
        public AdsTimeBonusAwardDef defaultAward;

        public AdsTimeBonusDef(RawNode config)
        {
            firstAward = new AdsTimeBonusAwardDef(config.GetNode("first"));
            defaultAward = new AdsTimeBonusAwardDef(config.GetNode("default"));
        }
    }

    public class AdsTimeBonusAwardDef
    {
        public int intervalMinutes;
        public int awardMin;
        public float awardRoulettePercent;

        public AdsTimeBonusAwardDef(RawNode config)
        {
            // Minutes are kept as read; nothing here converts them to seconds or a TimeSpan.
            intervalMinutes = config.GetInt("interval_minutes");
            awardMin = config.GetInt("award_min");
            awardRoulettePercent = config.GetFloat("award_roulette_percent");
        }
    }
}
