namespace MailClient.Common.UI;

public class ReminderItem
{
}
