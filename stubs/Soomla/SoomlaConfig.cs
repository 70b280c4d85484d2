// Stand-in for Soomla's Soomla.SoomlaConfig: the settings the game gives Traceback.
namespace Soomla
{
    public class SoomlaConfig
    {
        public bool TestMode { get; set; }
        public string UserId { get; set; }
        public bool CollectAdvertisingId { get; set; }
        public bool ValidateVersions { get; set; }
        public bool SendAttributionData { get; set; }
    }
}
