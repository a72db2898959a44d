namespace MailClient.UI.Forms;

public class ControlMainViewNote
{
}
