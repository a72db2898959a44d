namespace MailClient.UI.Forms;

public class PgpComposeProcess
{
}
