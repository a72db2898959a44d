namespace MailClient.UI.Forms;

public class ControlGmailColorGridPicker
{
}
