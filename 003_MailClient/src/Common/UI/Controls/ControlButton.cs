namespace MailClient.Common.UI.Controls;

public class ControlButton : System.Windows.Forms.Button
{
}
