namespace game.scenes.pvpGame.PvPEvents
{
    /// <summary>
    /// A bot's AI model and whether it runs, sent by the bot's owner as [ViewId, BotAiId, IsActive].
    /// </summary>
    public class PvPBotModelEventData : IPhotonEventData<PvPBotModelEventData>
    {
        public int ViewId;
        public int BotAiId;
        public bool IsActive;

        public object[] ToEventData()
        {
            return new object[] { ViewId, BotAiId, IsActive };
        }

        public PvPBotModelEventData FromEventData(object[] eventData)
        {
            return new PvPBotModelEventData
            {
                ViewId = (int) eventData[0],
                BotAiId = (int) eventData[1],
                IsActive = (bool) eventData[2]
            };
        }
    }
}
