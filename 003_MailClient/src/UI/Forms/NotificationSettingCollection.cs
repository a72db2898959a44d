namespace MailClient.UI.Forms;

public class NotificationSettingCollection
{
}
