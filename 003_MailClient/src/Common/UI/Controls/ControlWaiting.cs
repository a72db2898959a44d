namespace MailClient.Common.UI.Controls;

public class ControlWaiting : System.Windows.Forms.Control
{
}
