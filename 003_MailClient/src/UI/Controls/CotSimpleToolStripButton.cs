namespace MailClient.UI.Controls;

public class CotSimpleToolStripButton
{
}
