namespace MailClient.UI.Controls.DetailControls;

public class ControlBalloonDetail : System.Windows.Forms.Form
{
}
