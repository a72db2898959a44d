namespace MailClient.UI.Controls;

public class ControlButtonAutoSize : System.Windows.Forms.Button
{
}
