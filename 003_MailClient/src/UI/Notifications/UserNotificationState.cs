namespace MailClient.UI.Notifications;

public static class UserNotificationState
{
}
