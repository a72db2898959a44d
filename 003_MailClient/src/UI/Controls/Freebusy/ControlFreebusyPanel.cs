namespace MailClient.UI.Controls.Freebusy;

public class ControlFreebusyPanel : System.Windows.Forms.Panel
{
}
