namespace MailClient.UI.Forms;

public class ImporterJob
{
}
