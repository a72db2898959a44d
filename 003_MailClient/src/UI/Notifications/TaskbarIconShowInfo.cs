namespace MailClient.UI.Notifications;

public class TaskbarIconShowInfo
{
}
