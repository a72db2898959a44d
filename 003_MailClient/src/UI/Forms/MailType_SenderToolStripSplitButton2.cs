namespace MailClient.UI.Forms;

public class MailType_SenderToolStripSplitButton2
{
}
