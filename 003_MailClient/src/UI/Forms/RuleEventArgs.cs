namespace MailClient.UI.Forms;

public class RuleEventArgs : EventArgs
{
}
