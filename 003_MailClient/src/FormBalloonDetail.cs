namespace MailClient;

public class FormBalloonDetail : System.Windows.Forms.Form
{
}
