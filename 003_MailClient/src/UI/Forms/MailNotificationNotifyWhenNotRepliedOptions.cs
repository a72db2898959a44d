namespace MailClient.UI.Forms;

public class MailNotificationNotifyWhenNotRepliedOptions
{
}
