namespace MailClient.UI.Notifications;

public class FormIMMessageNotification : System.Windows.Forms.Form
{
}
