namespace MailClient.UI.Forms;

public class DesktopUIImportTarget
{
}
