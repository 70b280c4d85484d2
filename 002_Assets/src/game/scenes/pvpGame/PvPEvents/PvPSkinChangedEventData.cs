using System.Collections.Generic;
using System.Linq;
using Assets._GetOverIt.Content._Programmers.Scripts.Character;

namespace game.scenes.pvpGame.PvPEvents
{
    /// <summary>
    /// A character's outfit as parallel lists of slot and item name, sent as [ViewId, int[] slots,
    /// string[] items]; the slots go as their numbers, which every build must share.
    /// </summary>
    public class PvPSkinChangedEventData : IPhotonEventData<PvPSkinChangedEventData>
    {
        public int ViewId;
        public List<SkinType> SkinTypes = new List<SkinType>();
        public List<string> SkinItems = new List<string>();

        public object[] ToEventData()
        {
            return new object[] { ViewId, SkinTypes.Select(x => (int) x).ToArray(), SkinItems.ToArray() };
        }

        public PvPSkinChangedEventData FromEventData(object[] eventData)
        {
            return new PvPSkinChangedEventData
            {
                ViewId = (int) eventData[0],
                SkinTypes = ((int[]) eventData[1]).Select(x => (SkinType) x).ToList(),
                SkinItems = ((string[]) eventData[2]).ToList()
            };
        }
    }
}
