namespace MailClient.UI.Forms;

/// <summary>
/// The split button of a compose window's sender and message-type choices: pressing it runs its
/// default action, its arrow opens the choices (such as the classification).
/// </summary>
public class MailType_SenderToolStripSplitButton2 : System.Windows.Forms.ToolStripSplitButton
{
}
