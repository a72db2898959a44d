namespace MailClient.UI.Notifications;

public class TrayIconShowInfo
{
}
