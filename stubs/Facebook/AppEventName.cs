// Stand-in for the Facebook SDK's AppEventName: the standard app event names used.
namespace Facebook.Unity
{
    public static class AppEventName
    {
        public const string UnlockedAchievement = "fb_mobile_achievement_unlocked";
    }
}
