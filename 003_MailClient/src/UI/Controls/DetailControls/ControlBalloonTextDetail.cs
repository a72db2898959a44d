namespace MailClient.UI.Controls.DetailControls;

public class ControlBalloonTextDetail : System.Windows.Forms.Control
{
}
