namespace MailClient.IM;

public class FormIMProfile : System.Windows.Forms.Form
{
}
