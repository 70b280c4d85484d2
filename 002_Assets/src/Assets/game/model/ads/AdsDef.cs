/*
 * Parses the ads configuration into plain objects. The root holds seven named placements, each
 * placement is an award array plus a list of actions, and each action reads its fields from
 * snake_case config keys. Nothing is validated or cross-checked here.
 */
using OEPFramework;

namespace Assets.game.model.ads
{
    public class AdsActionDef
    {
        public string name;
        public string type;
        public string comp;
        public string variable;
        public int value;
        public string afterUse;
        public string afterView;
        public int countPerInterval;
        public string serializeAs;
        public float percent;

        public AdsActionDef(RawNode config)
        {
            this.name = config.GetString("name", "");
            this.type = config.GetString("type", "");
            // comp, variable, after_use, after_view and serialize_as stay null when absent, while
            // name and type default to empty strings, so callers must test the former for null
            // rather than empty.
            this.comp = config.GetString("comp", null);
            this.variable = config.GetString("variable", null);
            this.value = config.GetInt("value");
            this.afterUse = config.GetString("after_use", null);
            this.afterView = config.GetString("after_view", null);
            // A missing count_per_interval means one per interval.
            this.countPerInterval = config.GetInt("count_per_interval", 1);
            this.serializeAs = config.GetString("serialize_as", null);
            this.percent = config.GetFloat("percent");
        }
    }

    public class AdsItemDef
    {
        public AdsActionDef[] actions;
        public int[] award;

        public AdsItemDef(RawNode config)
        {
            this.award = config.GetIntArray("award");
            // Each element node of actions is parsed by the AdsActionDef constructor.
            this.actions = config.GetArray("actions", (c) => new AdsActionDef(c));
        }
    }

    public class AdsDef
    {
        public AdsItemDef gameRewarded;
        public AdsItemDef gameReliveRewarded;
        public AdsItemDef rouletteRewarded;
        public AdsItemDef gameInterstitial;
        public AdsItemDef banner;
        public AdsItemDef collectionRewarded;
        public AdsItemDef dailybonusRewarded ;

        public AdsDef(RawNode config)
        {
            // Each field is filled from the node with the same snake_case name; for example,
            // gameReliveRewarded comes from game_relive_rewarded.
            gameRewarded = new AdsItemDef(config.GetNode("game_rewarded"));
            gameReliveRewarded = new AdsItemDef(config.GetNode("game_relive_rewarded"));
            rouletteRewarded = new AdsItemDef(config.GetNode("roulette_rewarded"));
            gameInterstitial = new AdsItemDef(config.GetNode("game_interstitial"));
            banner = new AdsItemDef(config.GetNode("banner"));
            collectionRewarded = new AdsItemDef(config.GetNode("collection_rewarded"));
            dailybonusRewarded = new AdsItemDef(config.GetNode("dailybonus_rewarded"));
        }
    }
}
