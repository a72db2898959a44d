namespace MailClient.UI.Forms;

public class ControlOptionButtonWithRecommended : System.Windows.Forms.Button
{
}
