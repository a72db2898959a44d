namespace MailClient.UI.Forms;

public class ActionType
{
}
