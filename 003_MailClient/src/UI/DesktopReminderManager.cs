namespace MailClient.UI;

public class DesktopReminderManager
{
}
