namespace MailClient.UI.Forms;

public class BackgroundTask
{
}
