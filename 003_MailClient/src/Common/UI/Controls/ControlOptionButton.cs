namespace MailClient.Common.UI.Controls;

public class ControlOptionButton : System.Windows.Forms.Button
{
}
