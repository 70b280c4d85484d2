namespace game.scenes.pvpGame.PvPEvents
{
    /// <summary>
    /// The name a character shows, sent by its owner as [Nickname, UserId, ViewId].
    /// </summary>
    public class PvPNicknameChangedEventData : IPhotonEventData<PvPNicknameChangedEventData>
    {
        public string Nickname;
        public string UserId;
        public int ViewId;

        public object[] ToEventData()
        {
            return new object[] { Nickname, UserId, ViewId };
        }

        public PvPNicknameChangedEventData FromEventData(object[] eventData)
        {
            return new PvPNicknameChangedEventData
            {
                Nickname = (string) eventData[0],
                UserId = (string) eventData[1],
                ViewId = (int) eventData[2]
            };
        }
    }
}
