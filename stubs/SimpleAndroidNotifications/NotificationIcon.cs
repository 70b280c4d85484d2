// Stand-in for SimpleAndroidNotifications' NotificationIcon: the small icon of a notification.
// The game only passes default(NotificationIcon), the app's own icon.
namespace SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
    }
}
