namespace MailClient.UI.Controls;

public class ControlSearchHeader : System.Windows.Forms.ContainerControl
{
}
