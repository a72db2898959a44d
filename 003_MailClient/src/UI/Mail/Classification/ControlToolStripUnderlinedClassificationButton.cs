namespace MailClient.UI.Mail.Classification;

public class ControlToolStripUnderlinedClassificationButton : System.Windows.Forms.ToolStrip
{
}
