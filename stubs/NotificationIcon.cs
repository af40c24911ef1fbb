// Stand-in for the notification plug-in's icon enum, as NotificationParams names it.
namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { }
}
