namespace MailClient.UI.Forms;

public class BaseAccountUtils
{
}
