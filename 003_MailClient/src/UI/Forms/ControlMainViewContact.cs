namespace MailClient.UI.Forms;

public class ControlMainViewContact
{
}
