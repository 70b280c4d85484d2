/*
 * Reads quest gold settings and a map of extra awards, where each key of extra_awards holds an
 * array of award nodes.
 */
using System.Collections.Generic;
using Assets.game.model.shared.award;
using OEPFramework;

namespace Assets.game.model.quests
{
    public class QuestsDef
    {
        public int awardGold;
        public int skipGold;
        public int skipGoldProgression;
        public Dictionary<string, AwardDef[]> extraAwards = new Dictionary<string, AwardDef[]>();

        public QuestsDef(RawNode config)
        {
            awardGold = config.GetInt("award_gold");
            skipGold = config.GetInt("skip_gold");
            skipGoldProgression = config.GetInt("skip_gold_progression");

            RawNode extraAwardsNode = config.GetNode("extra_awards");
            foreach (var entry in extraAwardsNode.dictionary)
            {
                var node = extraAwardsNode.GetNode(entry.Key);
                var list = node.array;
                // Each array element is parsed by index into a fixed-size array; the keys come
                // from a dictionary, so the Add below never meets a duplicate.
                var defs = new AwardDef[list.Count];
                for (int i = 0; i < defs.Length; i++)
                    defs[i] = new AwardDef(node.GetNode(i));
                extraAwards.Add(entry.Key, defs);
            }
        }
    }
}
