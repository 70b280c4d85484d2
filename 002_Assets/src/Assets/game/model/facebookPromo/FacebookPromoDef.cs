/*
 * Reads the list of awards granted for connecting, each node of connect_awards parsed by AwardDef.
 */
using Assets.game.model.shared.award;
using OEPFramework;

namespace Assets.game.model.facebookPromo
{
    public class FacebookPromoDef
    {
        public AwardDef[] connectAwards;

        public FacebookPromoDef(RawNode config)
        {
            connectAwards = config.GetArray("connect_awards", (conf) => new AwardDef(conf));
        }
    }
}
